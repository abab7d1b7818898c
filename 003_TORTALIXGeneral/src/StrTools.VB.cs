/*
 * DiffLine holds one line of a diff: its text, line number, change state, the character ranges
 * that changed, and indicator flags. Ranges are added one at a time with AddCharRange.
 * ChangedCharRangesInRange clips those ranges to a window of columns. When tab stops are given, it
 * first turns the positions into tab-expanded columns with
 * StrTools.CharacterPositionsExpandingTabs and caches them inside each range.
 * ClearExpandedTabPositions resets that cache to -1 so the next call computes it again.
 * SetIndicator ORs flags into the line until ClearIndicators zeroes them.
 */
using System;
using System.Collections.Generic;

namespace TORTALIX.General
{
    public class DiffLine
    {
        private string _Text;
        private DiffLineState _State;
        private int _LineNo;
        /// <summary>
        /// Stays null until the first AddCharRange call.
        /// </summary>
        private List<ChangedCharRange> _ChangedCharRanges;
        private Indicator _Indicators;

        internal DiffLine(string Text, int LineNo, DiffLineState State)
        {
            _Text = Text;
            _State = State;
            _LineNo = LineNo;
        }

        public string Text
        {
            get { return _Text; }
            internal set { _Text = value; }
        }

        public DiffLineState State
        {
            get { return _State; }
            internal set { _State = value; }
        }

        /// <summary>
        /// Same and Edited both count as unchanged here.
        /// </summary>
        public bool HasChanges
        {
            get { return State == DiffLineState.Changed || State == DiffLineState.InsertedDeleted || State == DiffLineState.Empty; }
        }

        public int LineNo
        {
            get { return _LineNo; }
            internal set { _LineNo = value; }
        }

        /// <summary>
        /// Returns a new array of struct copies, so changing its items does not affect the ranges
        /// stored in the line.
        /// </summary>
        public ChangedCharRange[] ChangedCharRanges
        {
            get { return _ChangedCharRanges.ToArray(); }
        }

        internal void AddCharRange(int Start, int End)
        {
            if (_ChangedCharRanges == null)
            {
                _ChangedCharRanges = new List<ChangedCharRange>();
            }
            _ChangedCharRanges.Add(new ChangedCharRange(Start, End));
        }

        /// <summary>
        /// Each item is a struct copy, so it must be written back into the list, or the reset would
        /// be lost.
        /// </summary>
        internal void ClearExpandedTabPositions()
        {
            if (_ChangedCharRanges == null) return;
            for (int i = 0; i < _ChangedCharRanges.Count; i++)
            {
                var item = _ChangedCharRanges[i];
                item.StartAfterExpandingTabs = -1;
                item.EndAfterExpandingTabs = -1;
                _ChangedCharRanges[i] = item;
            }
        }

        /// <summary>
        /// Returns null when the line is not Changed, has no ranges, or has no range inside the
        /// window. Otherwise it returns each overlapping range trimmed to the window. For example,
        /// range 3..10 with window 5..8 gives 5..8. With tab stops, all positions are tab-expanded
        /// columns.
        /// </summary>
        public ChangedCharRange[] ChangedCharRangesInRange(int StartIndex, int EndIndex, int[] TabStops)
        {
            if (State != DiffLineState.Changed)
            {
                return null;
            }

            List<ChangedCharRange> ChangedCharRanges = new List<ChangedCharRange>();

            if (_ChangedCharRanges == null)
            {
                return null;
            }

            if (TabStops != null)
            {
                if (_ChangedCharRanges.Count > 0)
                {
                    // Only the first range is checked as the cache marker, because the loop below
                    // fills every range together.
                    if (_ChangedCharRanges[0].StartAfterExpandingTabs == -1)
                    {
                        //Ensure that we have some chars at the end to prevent an error.
                        int[] PositionsAfterExpandingTabs = StrTools.CharacterPositionsExpandingTabs(Text + " ", TabStops);
                        for (int i = 0; i < _ChangedCharRanges.Count; i++)
                        {
                            var item = _ChangedCharRanges[i];
                            // Start and End are indexes into Text, looked up in the per-character
                            // column table.
                            item.StartAfterExpandingTabs = PositionsAfterExpandingTabs[item.Start];
                            // A tab spans several columns. The end is taken as one before the next
                            // character's column, so the whole tab width is covered. For example,
                            // a tab at column 2 whose next character lands at column 8 ends at 7.
                            if (Text[item.End] == '\t')
                            {
                                item.EndAfterExpandingTabs = PositionsAfterExpandingTabs[item.End + 1] - 1;
                            }
                            else
                            {
                                item.EndAfterExpandingTabs = PositionsAfterExpandingTabs[item.End];
                            }
                            // Write the modified struct copy back so the cached columns persist.
                            _ChangedCharRanges[i] = item;
                        }
                    }
                }
            }

            foreach (ChangedCharRange Range in _ChangedCharRanges)
            {
                int RangeStart, RangeEnd;

                if (TabStops != null)
                {
                    RangeStart = Range.StartAfterExpandingTabs;
                    RangeEnd = Range.EndAfterExpandingTabs;
                }
                else
                {
                    RangeStart = Range.Start;
                    RangeEnd = Range.End;
                }

                // The range overlaps when it starts inside the window, ends inside it, or spans
                // across it.
                if ((RangeStart >= StartIndex && RangeStart <= EndIndex) || (RangeEnd >= StartIndex && RangeEnd <= EndIndex) || (RangeStart < StartIndex && RangeEnd > EndIndex))
                {
                    ChangedCharRanges.Add(new ChangedCharRange(Math.Max(RangeStart, StartIndex), Math.Min(RangeEnd, EndIndex)));
                }

                // Ranges are walked in stored order. Once one reaches the window end, any later
                // ones are taken to lie beyond it.
                if (RangeEnd >= EndIndex)
                {
                    break;
                }
            }
            if (ChangedCharRanges.Count == 0)
            {
                return null;
            }
            else
            {
                return ChangedCharRanges.ToArray();
            }
        }

        /// <summary>
        /// Works in raw character indexes, with no tab expansion.
        /// </summary>
        public ChangedCharRange[] ChangedCharRangesInRange(int StartIndex, int EndIndex)
        {
            return ChangedCharRangesInRange(StartIndex, EndIndex, null);
        }

        public Indicator Indicators
        {
            get { return _Indicators; }
        }

        internal void SetIndicator(Indicator Indicator)
        {
            // Flags accumulate, and only ClearIndicators removes them.
            _Indicators |= Indicator;
        }

        internal void ClearIndicators()
        {
            _Indicators = 0;
        }

        public bool StartOfChanges
        {
            get { return (Indicators & Indicator.StartOfChanges) != 0; }
        }

        public bool EndOfChanges
        {
            get { return (Indicators & Indicator.EndOfChanges) != 0; }
        }

        public bool StartOfContextDiff
        {
            get { return (Indicators & Indicator.StartOfContextDiff) != 0; }
        }

        public bool EndofContextDiff
        {
            get { return (Indicators & Indicator.EndofContextDiff) != 0; }
        }

        // A range of characters that represent a change
        public struct ChangedCharRange
        {
            private int _Start;
            private int _End;
            private int _StartAfterExpandingTabs;
            private int _EndAfterExpandingTabs;

            /// <summary>
            /// -1 marks tab-expanded positions as not yet computed. ChangedCharRangesInRange tests
            /// for this value.
            /// </summary>
            internal ChangedCharRange(int Start, int End)
            {
                _Start = Start;
                _End = End;
                _StartAfterExpandingTabs = -1;
                _EndAfterExpandingTabs = -1;
            }

            public int Start
            {
                get { return _Start; }
            }

            public int End
            {
                get { return _End; }
            }

            public int StartAfterExpandingTabs
            {
                get { return _StartAfterExpandingTabs; }
                internal set { _StartAfterExpandingTabs = value; }
            }

            public int EndAfterExpandingTabs
            {
                get { return _EndAfterExpandingTabs; }
                internal set { _EndAfterExpandingTabs = value; }
            }
        }

        // Represents the 'change state' of a line of text
        public enum DiffLineState
        {
            Same,
            Changed,
            InsertedDeleted,
            Empty,
            Edited
        }

        // Bit flags representing indicators that are applied to DiffLines
        [Flags()]
        public enum Indicator
        {
            /// <summary>
            /// Powers of two, so the flags can be combined in one Indicator value and tested with a
            /// bitwise AND.
            /// </summary>
            StartOfChanges = 1,
            EndOfChanges = 2,
            StartOfContextDiff = 4,
            EndofContextDiff = 8
        }
    }

}
