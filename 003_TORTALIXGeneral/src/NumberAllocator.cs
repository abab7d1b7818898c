/*
 * Matches two sides of non-negative, fixed-width amount vectors against each other and reports
 * each match through the NumberAllocated event. Callers fill LeftItems and RightItems, then call
 * Allocate, which runs up to three phases in order: exact one-to-one matches, one left item
 * against a set of right items that sums to it, and piecewise allocation of column-wise minimums.
 * Matched items are removed and partly used ones are reduced in place, so after Allocate the two
 * collections hold only the unallocated remainders. Running totals of each side shrink as each
 * event fires, and a final balance check compares them with what is left.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
namespace TORTALIX.General
{
    /// <summary>
    /// Allows allocation of numbers (amounts) to other numbers (usually allocated to a tax code)
    /// </summary>
    public class NumberAllocator<T>
    {
        #region Constructor
        /// <summary>
        /// Columns fixes the width of every amounts vector; both item collections enforce it on
        /// insert and the running totals are built with it, and it is set only here.
        /// </summary>
        public NumberAllocator(int Columns)
        {
            if (Columns < 1)
            {
                throw new Exception("Columns must be 1 or more");
            }
            _LeftItems = new NumberAllocatorItems<T>(Columns);
            _RightItems = new NumberAllocatorItems<T>(Columns);
            _Columns = Columns;
        }
        #endregion
        #region "Class Variables"
        /// <summary>
        /// Phase switches read by Allocate; the exact, total and partial phases are all on by
        /// default.
        /// </summary>
        private bool _MatchExactly = true;
        private bool _MatchTotal = true;
        private bool _MatchPartial = true;
        /// <summary>
        /// Side rules used only by AllocatePartial; if both are false while MatchPartial is on and
        /// both sides have items, Allocate throws.
        /// </summary>
        private bool _AllowLeftPartialMatches = true;
        private bool _AllowRightPartialMatches = true;
        /// <summary>
        /// Cap on how many right items one total match may combine, and the wall-clock budget for
        /// the whole total phase (5 seconds by default), measured from _StartedFind.
        /// </summary>
        private int _MaxItemsToCompareForTotal = 10;
        private TimeSpan _MaxTimeForTotalMatching = new TimeSpan(0, 0, 5);
        private int _Columns;
        /// <summary>
        /// When true, a total match raises one event per matched right item instead of one event
        /// for the whole group.
        /// </summary>
        private bool _SplitTotalEvents;
        private NumberAllocatorItems<T> _LeftItems;
        private NumberAllocatorItems<T> _RightItems;
        /// <summary>
        /// Scratch lists for the event being built; CallNumberAllocatedEvent hands them to handlers
        /// and then empties them, so they hold entries only between a match and its event.
        /// </summary>
        private List<NumberAllocatorItem<T>> _LeftItemsAllocated = new List<NumberAllocatorItem<T>>();
        private List<NumberAllocatorItem<T>> _RightItemsAllocated = new List<NumberAllocatorItem<T>>();
        /// <summary>
        /// Set by Abort; each phase checks it inside its loops and returns early, and Allocate then
        /// skips the remaining phases.
        /// </summary>
        private bool _Aborted;
        /// <summary>
        /// Sum of each side's amounts at the start of Allocate, reduced by every allocated amount
        /// as events fire; SelfCheck relies on this to show nothing was lost or counted twice. Null
        /// outside Allocate.
        /// </summary>
        private AllocatorNumbers _LeftTotal;
        private AllocatorNumbers _RightTotal;
        /// <summary>
        /// Start time of the total phase, shared by AllocateTotal and every recursive
        /// FindTotalMatch call, so the time budget covers the whole phase rather than each left
        /// item.
        /// </summary>
        private DateTime _StartedFind;
        #endregion
        #region Properties
        public bool MatchExactly
        {
            get
            {
                return _MatchExactly;
            }
            set
            {
                _MatchExactly = value;
            }
        }
        public bool MatchTotal
        {
            get
            {
                return _MatchTotal;
            }
            set
            {
                _MatchTotal = value;
            }
        }
        public bool MatchPartial
        {
            get
            {
                return _MatchPartial;
            }
            set
            {
                _MatchPartial = value;
            }
        }
        public bool AllowLeftPartialMatches
        {
            get
            {
                return _AllowLeftPartialMatches;
            }
            set
            {
                _AllowLeftPartialMatches = value;
            }
        }
        public bool AllowRightPartialMatches
        {
            get
            {
                return _AllowRightPartialMatches;
            }
            set
            {
                _AllowRightPartialMatches = value;
            }
        }
        public bool SplitTotalEvents
        {
            get
            {
                return _SplitTotalEvents;
            }
            set
            {
                _SplitTotalEvents = value;
            }
        }
        public int MaxItemsToCompareForTotal
        {
            get
            {
                return _MaxItemsToCompareForTotal;
            }
            set
            {
                // At 1 the depth limit in FindTotalMatch would allow only single right items, and
                // those match only when equal to the left item, as in the exact phase.
                if (value < 2)
                {
                    throw new Exception("MaxItemsToCompareForTotal cannot be less than 2");
                }
                _MaxItemsToCompareForTotal = value;
            }
        }
        public TimeSpan MaxTimeForTotalMatching
        {
            get
            {
                return _MaxTimeForTotalMatching;
            }
            set
            {
                _MaxTimeForTotalMatching = value;
            }
        }
        public NumberAllocatorItems<T> LeftItems
        {
            get
            {
                return _LeftItems;
            }
        }
        public NumberAllocatorItems<T> RightItems
        {
            get
            {
                return _RightItems;
            }
        }
        #endregion
        #region Methods
        #region AddLeftItem
        public void AddLeftItem(T ID, AllocatorNumbers Numbers, object ExtraInfo)
        {
            // The caller's AllocatorNumbers instance is stored as is, so partial and split-total
            // allocation later reduce that same object in place.
            LeftItems.Add(new NumberAllocatorItem<T>(ID, Numbers, ExtraInfo));
        }
        public void AddLeftItem(T ID, AllocatorNumbers Numbers)
        {
            AddLeftItem(ID, Numbers, null);
        }
        #endregion
        #region AddRightItem
        public void AddRightItem(T ID, AllocatorNumbers Numbers, object ExtraInfo)
        {
            RightItems.Add(new NumberAllocatorItem<T>(ID, Numbers, ExtraInfo));
        }
        public void AddRightItem(T ID, AllocatorNumbers Numbers)
        {
            AddRightItem(ID, Numbers, null);
        }
        #endregion
        #region Clear
        public void Clear()
        {
            // Discards both sides; the running totals need no reset because they exist only during
            // Allocate.
            LeftItems.Clear();
            RightItems.Clear();
            ClearAllocated();
        }
        private void ClearAllocated()
        {
            _LeftItemsAllocated.Clear();
            _RightItemsAllocated.Clear();
        }
        #endregion
        private void Abort()
        {
            _Aborted = true;
        }
        #region Allocate
        public void Allocate()
        {
            // Reset at the start of each run so an abort in an earlier run does not stop this one;
            // the scratch lists are emptied for the same reason.
            _Aborted = false;
            ClearAllocated();
            try
            {
                // Totals are built from the items as they stand now, so a second Allocate call
                // works on the remainders left by the first.
                _LeftTotal = new AllocatorNumbers(_Columns);
                _RightTotal = new AllocatorNumbers(_Columns);
                foreach (NumberAllocatorItem<T> Item in LeftItems)
                {
                    _LeftTotal.Add(Item.Numbers);
                }
                foreach (NumberAllocatorItem<T> Item in RightItems)
                {
                    _RightTotal.Add(Item.Numbers);
                }
                // Each phase needs items on both sides; the counts are checked again before every
                // phase because earlier phases remove matched items.
                if (LeftItems.Count > 0 && RightItems.Count > 0 && MatchExactly)
                {
                    AllocateExact();
                }
                if (!_Aborted && LeftItems.Count > 0 && RightItems.Count > 0 && MatchTotal)
                {
                    AllocateTotal();
                }
                if (!_Aborted && LeftItems.Count > 0 && RightItems.Count > 0 && MatchPartial)
                {
                    AllocatePartial();
                }
                // Reached only when nothing before it threw, including after an abort, and before
                // the finally block nulls the totals it reads.
                SelfCheck();
            }
            finally
            {
                // Runs even when a phase, an event handler or SelfCheck throws, so scratch lists
                // and totals never carry over into the next run.
                ClearAllocated();
                _LeftTotal = null;
                _RightTotal = null;
            }
        }
        #endregion
        #region SelfCheck
        /// <summary>
        /// Try to find a programming error and throw...
        /// </summary>
        private void SelfCheck()
        {
            // Works on a clone so the running total is not changed. Example with one column: left
            // total 100 at the start, events allocated 60, remaining items 30 and 10; 100 - 60 -
            // 30 - 10 = 0, so it passes. IsZero only tests for values above zero.
            AllocatorNumbers SelfCheck = (AllocatorNumbers)_LeftTotal.Clone();
            foreach (NumberAllocatorItem<T> Item in LeftItems)
            {
                SelfCheck.Subtract(Item.Numbers);
            }
            if (!SelfCheck.IsZero)
            {
                throw new Exception("NumberAllocator left side out of balance by " + SelfCheck);
            }
            SelfCheck = (AllocatorNumbers)_RightTotal.Clone();
            foreach (NumberAllocatorItem<T> Item in RightItems)
            {
                SelfCheck.Subtract(Item.Numbers);
            }
            if (!SelfCheck.IsZero)
            {
                throw new Exception("NumberAllocator right side out of balance by " + SelfCheck);
            }
        }
        #endregion
        #region AllocateExact
        /// <summary>
        /// Allocate only exact matches
        /// </summary>
        private void AllocateExact()
        {
            // Pairs each left item with the first right item equal to it in every column, raising
            // one Exact event per pair. Example: left [(5),(7)], right [(7),(5)]: left 0 meets
            // right 1 and both go; the old left 1 is now at index 0 and pairs with the remaining
            // right item.
            int Left = 0;
            int Right = 0;
            while (Left < LeftItems.Count)
            {
                Right = 0;
                bool Match = false;
                while (Right < RightItems.Count && !Match)
                {
                    if (LeftItems[Left].Numbers.Equals(RightItems[Right].Numbers))
                    {
                        Match = true;
                        // The entries are queued before the event call, which subtracts them from
                        // the totals, and the items are removed only after it.
                        _LeftItemsAllocated.Add(LeftItems[Left]);
                        _RightItemsAllocated.Add(RightItems[Right]);
                        CallNumberAllocatedEvent(NumberAllocatedMatchType.Exact);
                        // Left is not advanced after a removal because the next left item has
                        // moved into this index; Match ends the inner loop so that item starts
                        // again from right index 0.
                        LeftItems.RemoveAt(Left);
                        RightItems.RemoveAt(Right);
                    }
                    else
                    {
                        Right++;
                    }
                    if (_Aborted)
                    {
                        return;
                    }
                }
                if (!Match)
                {
                    Left++;
                }
            }
        }
        #endregion
        #region AllocateTotal
        /// <summary>
        /// Allocate totals
        /// </summary>
        private void AllocateTotal()
        {
            // For each left item, looks for a set of right items whose amounts add up exactly to
            // it, trying a greedy pass first and an exhaustive search only if that fails.
            int Left = 0;
            _StartedFind = DateTime.Now;
            while (Left < LeftItems.Count)
            {
                List<int> MatchIndexes = new List<int>();
                bool Match = false;
                // Skips the search when even all remaining right amounts together cannot cover
                // this item in every column.
                if (_RightTotal.GreaterThanEqual(LeftItems[Left].Numbers))
                {
                    #region Try simple match
                    // Clones are passed because both searches subtract from the total they are
                    // given.
                    if (SimpleTotalMatch((AllocatorNumbers)LeftItems[Left].Numbers.Clone(), MatchIndexes))
                    {
                        Match = true;
                    }
                    #endregion
                    #region Else try exhaustive match
                    else
                    {
                        // A failed greedy pass leaves its picks in the list, so they must be
                        // cleared before the exhaustive search appends its own.
                        MatchIndexes.Clear();
                        if (FindTotalMatch((AllocatorNumbers)LeftItems[Left].Numbers.Clone(), MatchIndexes, 0, 0))
                        {
                            Match = true;
                        }
                    }
                    #endregion
                }
                if (Match)
                {
                    if (SplitTotalEvents)
                    {
                        foreach (int Index in MatchIndexes)
                        {
                            // Split mode reduces the left item by each right item in turn and
                            // reports that slice; the LeftAmountsRemaining passed is the left
                            // item's own amounts object, which goes on changing as later slices
                            // are taken and ends at zero.
                            LeftItems[Left].Numbers.Subtract(RightItems[Index].Numbers);
                            // A new left entry carries the right item's amounts so each event's
                            // two sides cancel out against the totals.
                            _LeftItemsAllocated.Add(new NumberAllocatorItem<T>(LeftItems[Left].ID, RightItems[Index].Numbers, LeftItems[Left].ExtraInfo));
                            _RightItemsAllocated.Add(RightItems[Index]);
                            CallNumberAllocatedEvent(NumberAllocatedMatchType.Total, LeftItems[Left].Numbers, new AllocatorNumbers(_Columns));
                        }
                    }
                    else
                    {
                        // Unsplit mode reports the whole left item together with all matched right
                        // items in one Total event.
                        _LeftItemsAllocated.Add(LeftItems[Left]);
                        foreach (int Index in MatchIndexes)
                        {
                            _RightItemsAllocated.Add(RightItems[Index]);
                        }
                        CallNumberAllocatedEvent(NumberAllocatedMatchType.Total);
                    }
                    // MatchIndexes is ascending, so removing from the end keeps the earlier
                    // indexes valid; for example [1,3] removes 3 first, then 1.
                    LeftItems.RemoveAt(Left);
                    for (int Index = MatchIndexes.Count - 1; Index >= 0; Index--)
                    {
                        RightItems.RemoveAt(MatchIndexes[Index]);
                    }
                }
                else
                {
                    Left++;
                }
                // Nothing more can match once the right side is empty.
                if (RightItems.Count == 0)
                {
                    break;
                }
                // Past the time budget the phase stops without an abort, so Allocate still runs
                // the partial phase on what is left.
                if (DateTime.Now - _StartedFind > MaxTimeForTotalMatching)
                {
                    break;
                }
                if (_Aborted)
                {
                    return;
                }
            }
        }
        #region SimpleTotalMatch
        private bool SimpleTotalMatch(AllocatorNumbers Total, List<int> MatchIndexes)
        {
            // Greedy pass in right-item order: takes every item that still fits in the remaining
            // total and succeeds once it reaches zero. Example with one column: total 10, right
            // [6,5,4] takes 6 (4 left), skips 5, takes 4 and returns [0,2]; with right [6,5,5] it
            // takes 6, then nothing fits, so it fails.
            for (int Index = 0; Index < RightItems.Count; Index++)
            {
                if (Total.GreaterThanEqual(RightItems[Index].Numbers))
                {
                    MatchIndexes.Add(Index);
                    Total.Subtract(RightItems[Index].Numbers);
                    if (Total.IsZero)
                    {
                        return true;
                    }
                }
                if (_Aborted)
                {
                    return false;
                }
            }
            return false;
        }
        #endregion
        #region FindTotalMatch
        private bool FindTotalMatch(AllocatorNumbers Total, List<int> MatchIndexes, int Depth, int Start)
        {
            // Depth-first search over sets of right items from Start onward, in ascending index
            // order so each set is tried once. With total 10 and right [6,5,5]: index 0 leaves 4
            // and no later item fits; index 1 leaves 5, the call at index 2 reaches zero and adds
            // 2, and the caller puts 1 in front, giving [1,2].
            for (int Index = Start; Index < RightItems.Count; Index++)
            {
                if (Total.GreaterThanEqual(RightItems[Index].Numbers))
                {
                    // Each branch subtracts from its own copy so trying and abandoning an item
                    // leaves the caller's remaining total intact.
                    AllocatorNumbers NewTotal = (AllocatorNumbers)Total.Clone();
                    NewTotal.Subtract(RightItems[Index].Numbers);
                    if (NewTotal.IsZero)
                    {
                        MatchIndexes.Add(Index);
                        return true;
                    }
                    else if (Depth < MaxItemsToCompareForTotal - 1)
                    {
                        // Depth counts the items taken before this one, so with the default limit
                        // of 10 at most 10 right items can form one match.
                        if (FindTotalMatch(NewTotal, MatchIndexes, Depth + 1, Index + 1))
                        {
                            // Inserting at the front as the recursion unwinds keeps MatchIndexes
                            // ascending, which the removal loop in AllocateTotal depends on.
                            MatchIndexes.Insert(0, Index);
                            return true;
                        }
                    }
                }
                if (_Aborted)
                {
                    return false;
                }
                // A timeout makes every level return false, so the whole search reports no match.
                if (DateTime.Now - _StartedFind > MaxTimeForTotalMatching)
                {
                    return false;
                }
            }
            return false;
        }
        #endregion
        #endregion
        #region AllocatePartial
        /// <summary>
        /// Allocate partially
        /// </summary>
        private void AllocatePartial()
        {
            if (!AllowLeftPartialMatches && !AllowRightPartialMatches)
            {
                throw new Exception("You cannot do partial matching unless you allow partial matching on at least one side");
            }
            // Hands out the column-wise overlap between a left item and each right item until the
            // left item is used up, removing items that reach zero. Example with one column: left
            // (10), right [(4),(8)]: 4 is allocated, leaving left 6 and removing that right item;
            // (8) moves to index 0, 6 is allocated, the left item reaches zero and is removed, and
            // the right item keeps 2.
            int Left = 0;
            int Right = 0;
            while (Left < LeftItems.Count)
            {
                Right = 0;
                while (Right < RightItems.Count && !LeftItems[Left].Numbers.IsZero)
                {
                    // Min is taken per column, so (5,0) against (3,7) gives (3,0); an all-zero
                    // result means the two items share no amount and the pair is skipped.
                    AllocatorNumbers MinAmounts = LeftItems[Left].Numbers.Min(RightItems[Right].Numbers);
                    if (!MinAmounts.IsZero)
                    {
                        bool Match = true;
                        // With left partials off, the left item must be used up in one step,
                        // meaning no larger than the right item in any column; the right-side rule
                        // mirrors this.
                        if (!AllowLeftPartialMatches && !LeftItems[Left].Numbers.Equals(MinAmounts))
                        {
                            Match = false;
                        }
                        if (Match && !AllowRightPartialMatches && !RightItems[Right].Numbers.Equals(MinAmounts))
                        {
                            Match = false;
                        }
                        if (Match)
                        {
                            _LeftItemsAllocated.Add(new NumberAllocatorItem<T>(LeftItems[Left].ID, MinAmounts, LeftItems[Left].ExtraInfo));
                            _RightItemsAllocated.Add(new NumberAllocatorItem<T>(RightItems[Right].ID, MinAmounts, RightItems[Right].ExtraInfo));
                            // Both items are reduced in place, which also changes the
                            // AllocatorNumbers objects the caller supplied.
                            LeftItems[Left].Numbers.Subtract(MinAmounts);
                            RightItems[Right].Numbers.Subtract(MinAmounts);
                            // Reports the amounts still left on both items after this slice.
                            CallNumberAllocatedEvent(NumberAllocatedMatchType.Partial, LeftItems[Left].Numbers, RightItems[Right].Numbers);
                            // Right is not advanced after a removal because the next item has
                            // moved into this index. If neither item reached zero, the same pair
                            // comes round again, its minimum is now all zero, and the loop moves
                            // on.
                            if (RightItems[Right].Numbers.IsZero)
                            {
                                RightItems.RemoveAt(Right);
                            }
                        }
                        else
                        {
                            Right++;
                        }
                    }
                    else
                    {
                        Right++;
                    }
                    if (_Aborted)
                    {
                        return;
                    }
                }
                // Only a used-up left item is removed; otherwise it keeps its remainder for the
                // caller.
                if (LeftItems[Left].Numbers.IsZero)
                {
                    LeftItems.RemoveAt(Left);
                }
                else
                {
                    Left++;
                }
            }
        }
        #endregion
        #endregion
        #region Events
        #region NumberAllocatedEventHandler
        public delegate void NumberAllocatedEventHandler(object Sender, NumberAllocatedEventArgs<T> e);
        public event NumberAllocatedEventHandler NumberAllocated;
        #endregion
        #region Event Handlers
        #region CallNumberAllocatedEvent
        private void CallNumberAllocatedEvent(NumberAllocatedMatchType MatchType, AllocatorNumbers LeftAmountsRemaining, AllocatorNumbers RightAmountsRemaining)
        {
            // Subtracting each queued entry here is what keeps _LeftTotal and _RightTotal in step
            // with the items for SelfCheck.
            foreach (NumberAllocatorItem<T> Item in _LeftItemsAllocated)
            {
                _LeftTotal.Subtract(Item.Numbers);
            }
            foreach (NumberAllocatorItem<T> Item in _RightItemsAllocated)
            {
                _RightTotal.Subtract(Item.Numbers);
            }
            // The args hold the scratch lists themselves, which ClearAllocated empties once
            // handlers return; a handler that needs the items later must copy them.
            OnNumberAllocated(new NumberAllocatedEventArgs<T>(MatchType, _LeftItemsAllocated, _RightItemsAllocated, LeftAmountsRemaining, RightAmountsRemaining));
            ClearAllocated();
        }
        private void CallNumberAllocatedEvent(NumberAllocatedMatchType MatchType)
        {
            // Exact and unsplit total matches use up both sides, so both remainders are reported
            // as zero vectors of the configured width.
            CallNumberAllocatedEvent(MatchType, new AllocatorNumbers(_Columns), new AllocatorNumbers(_Columns));
        }
        #endregion
        #endregion
        #region OnNumberAllocated
        protected virtual void OnNumberAllocated(NumberAllocatedEventArgs<T> e)
        {
            // With no subscribers, matches are still made and items removed; only the reports are
            // dropped.
            if (NumberAllocated != null)
            {
                NumberAllocated(this, e);
            }
        }
        #endregion
        #endregion
    }
    #region NumberAllocatorItems
    /// <summary>
    /// A collection of NumberAllocatorItem
    /// </summary>
    public class NumberAllocatorItems<T> : Collection<NumberAllocatorItem<T>>
    {
        #region Constructor
        public NumberAllocatorItems(int Columns)
        {
            _Columns = Columns;
        }
        #endregion
        #region "Class Variables"
        private int _Columns;
        #endregion
        #region Methods
        protected override void InsertItem(int index, NumberAllocatorItem<T> item)
        {
            // Add goes through InsertItem, so every item on either side has the configured width,
            // is not all zero and has no negative column.
            if (item.Numbers.Count != _Columns)
            {
                throw new Exception("Numbers count must match Columns: " + _Columns.ToString());
            }
            if (item.Numbers.IsZero)
            {
                throw new Exception("Cannot add numbers of all zero");
            }
            foreach (decimal Value in item.Numbers)
            {
                if (Value < 0)
                {
                    throw new Exception("Input number cannot be negative");
                }
            }
            base.InsertItem(index, item);
        }
        #endregion
    }
    #endregion
    #region NumberAllocatorItem
    /// <summary>
    /// An item added to the NumberAllocator
    /// </summary>
    public class NumberAllocatorItem<T>
    {
        #region Constructors
        public NumberAllocatorItem(T ID, AllocatorNumbers Numbers, object ExtraInfo)
        {
            _ID = ID;
            _Numbers = Numbers;
            _ExtraInfo = ExtraInfo;
        }
        public NumberAllocatorItem(T ID, AllocatorNumbers Numbers)
        {
            _ID = ID;
            _Numbers = Numbers;
        }
        #endregion
        #region "Class Variables"
        private T _ID;
        private AllocatorNumbers _Numbers;
        private object _ExtraInfo;
        #endregion
        #region Properties
        public T ID
        {
            get
            {
                return _ID;
            }
        }
        public AllocatorNumbers Numbers
        {
            get
            {
                return _Numbers;
            }
        }
        public object ExtraInfo
        {
            get
            {
                return _ExtraInfo;
            }
        }
        #endregion
        public override string ToString()
        {
            return ID.ToString() + ": " + Numbers.ToString();
        }
    }
    #endregion
    #region AllocatorNumbers
    /// <summary>
    /// One set of numbers in the NumberAllocatorItem
    /// </summary>
    public class AllocatorNumbers : Collection<decimal>, ICloneable
    {
        #region Constructors
        public AllocatorNumbers()
        {
        }
        /// <summary>
        /// Builds a vector of the given width filled with zeros, used for empty remainders and
        /// running totals.
        /// </summary>
        public AllocatorNumbers(int ZeroNumbers)
        {
            for (int Number = 0; Number < ZeroNumbers; Number++)
            {
                Add(0);
            }
        }
        #endregion
        #region Properties
        public bool IsZero
        {
            get
            {
                // An empty vector counts as zero, and values below zero are not counted as nonzero
                // here.
                foreach (decimal Value in this)
                {
                    if (Value > 0)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        #endregion
        public override bool Equals(object obj)
        {
            if (!(obj is AllocatorNumbers))
            {
                // Anything that is not an AllocatorNumbers falls back to the base comparison.
                return base.Equals(obj);
            }
            return EqualTo((AllocatorNumbers)obj);
        }
        public bool EqualTo(AllocatorNumbers NumbersToCompare)
        {
            // Columns are compared up to this vector's Count; the other vector must be at least as
            // wide.
            for (int Index = 0; Index < Count; Index++)
            {
                if (this[Index] != NumbersToCompare[Index])
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// These comparisons hold only when true in every column, so two vectors such as (5,1) and
        /// (1,5) can be neither greater nor less than each other.
        /// </summary>
        public bool GreaterThan(AllocatorNumbers NumbersToCompare)
        {
            for (int Index = 0; Index < Count; Index++)
            {
                if (this[Index] <= NumbersToCompare[Index])
                {
                    return false;
                }
            }
            return true;
        }
        public bool GreaterThanEqual(AllocatorNumbers NumbersToCompare)
        {
            for (int Index = 0; Index < Count; Index++)
            {
                if (this[Index] < NumbersToCompare[Index])
                {
                    return false;
                }
            }
            return true;
        }
        public bool LessThan(AllocatorNumbers NumbersToCompare)
        {
            for (int Index = 0; Index < Count; Index++)
            {
                if (this[Index] >= NumbersToCompare[Index])
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Adds column by column in place; used to build the running totals.
        /// </summary>
        public void Add(AllocatorNumbers NumbersToAdd)
        {
            for (int Index = 0; Index < Count; Index++)
            {
                this[Index] += NumbersToAdd[Index];
            }
        }
        public void Subtract(AllocatorNumbers NumbersToSubtract)
        {
            for (int Index = 0; Index < Count; Index++)
            {
                this[Index] -= NumbersToSubtract[Index];
            }
        }
        public AllocatorNumbers Min(AllocatorNumbers OtherNumbers)
        {
            // Returns a new vector and leaves both inputs unchanged.
            AllocatorNumbers MinAmounts = new AllocatorNumbers();
            for (int Index = 0; Index < Count; Index++)
            {
                MinAmounts.Add(Math.Min(this[Index], OtherNumbers[Index]));
            }
            return MinAmounts;
        }
        public override string ToString()
        {
            StringBuilder ToString = new StringBuilder();
            foreach (decimal Value in this)
            {
                ToString.Append(Value.ToString() + ",");
            }
            if (ToString.Length > 0)
            {
                // Drops the trailing comma, so (1,2.5) prints as 1,2.5 and an empty vector as an
                // empty string.
                ToString.Length--;
            }
            return ToString.ToString();
        }
        public object Clone()
        {
            // Copies every value into a new vector, so changing the clone does not affect the
            // original.
            AllocatorNumbers NewNumbers = new AllocatorNumbers();
            foreach (decimal Value in this)
            {
                NewNumbers.Add(Value);
            }
            return NewNumbers;
        }
    }
    #endregion
    #region NumberAllocatedEventArgs
    public class NumberAllocatedEventArgs<T> : EventArgs
    {
        #region "Class Variables"
        private NumberAllocatedMatchType _MatchType;
        private List<NumberAllocatorItem<T>> _LeftItems;
        private List<NumberAllocatorItem<T>> _RightItems;
        private AllocatorNumbers _LeftAmountsRemaining;
        private AllocatorNumbers _RightAmountsRemaining;
        #endregion
        #region Constructor
        /// <summary>
        /// The args keep references to the lists and vectors passed in, not copies.
        /// </summary>
        public NumberAllocatedEventArgs(NumberAllocatedMatchType MatchType, List<NumberAllocatorItem<T>> LeftItems, List<NumberAllocatorItem<T>> RightItems, AllocatorNumbers LeftAmountsRemaining, AllocatorNumbers RightAmountsRemaining)
        {
            _MatchType = MatchType;
            _LeftItems = LeftItems;
            _RightItems = RightItems;
            _LeftAmountsRemaining = LeftAmountsRemaining;
            _RightAmountsRemaining = RightAmountsRemaining;
        }
        #endregion
        #region Properties
        public NumberAllocatedMatchType MatchType
        {
            get
            {
                return _MatchType;
            }
        }
        public List<NumberAllocatorItem<T>> LeftItems
        {
            get
            {
                return _LeftItems;
            }
        }
        public List<NumberAllocatorItem<T>> RightItems
        {
            get
            {
                return _RightItems;
            }
        }
        public AllocatorNumbers LeftAmountsRemaining
        {
            get
            {
                return _LeftAmountsRemaining;
            }
        }
        public AllocatorNumbers RightAmountsRemaining
        {
            get
            {
                return _RightAmountsRemaining;
            }
        }
        #endregion
    }
    #endregion
}
