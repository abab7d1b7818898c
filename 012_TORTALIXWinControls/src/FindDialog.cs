/*
 * Holds the find options and the last match in static fields, so every FindDialog instance and
 * every caller share one set of each. OnLoad copies the stored text, case and regex options into
 * the controls, and OK copies all options back. Callers then call FindText on their own text and
 * read FoundStart and FoundLength when it returns true.
 */
using System;
using System.Text.RegularExpressions;

namespace TORTALIX.WinControls
    {
    public partial class FindDialog : AdvancedForm
        {
        private static string _SearchText    = String.Empty;
        private static bool   _CaseSensitive = false;
        private static bool   _Forwards      = true;
        private static bool   _RegularExpressions;
        /// <summary>
        /// FoundStart and FoundLength change only when FindText returns true, so after a failed
        /// search they still describe the previous match.
        /// </summary>
        private static int    _FoundStart;
        private static int    _FoundLength;

        public static string SearchText
            {
            get {return _SearchText;}
            set {_SearchText = value;}
            }

        public static bool CaseSensitive
            {
            get {return _CaseSensitive;}
            set {_CaseSensitive = value;}
            }

        public static bool Forwards
            {
            get {return _Forwards;}
            set {_Forwards = value;}
            }

        public static bool RegularExpressions
            {
            get {return _RegularExpressions;}
            set {_RegularExpressions = value;}
            }

        public static bool FindText(string SearchIn, int StartPos)
            {
            if (RegularExpressions)
                {
                var RegexOptions = System.Text.RegularExpressions.RegexOptions.Multiline;
                if (!CaseSensitive) RegexOptions |= System.Text.RegularExpressions.RegexOptions.IgnoreCase;
                if (!Forwards)      RegexOptions |= System.Text.RegularExpressions.RegexOptions.RightToLeft;    // Search from right to left

                int StartPosition;
                int Length;
                // A forward search matches against the tail of SearchIn from StartPos on, and a
                // backward search matches against the head up to and including StartPos, where
                // RightToLeft takes the match nearest its end. For "abcabc" and pattern "a",
                // StartPos 2 forward searches "cabc", and StartPos 4 backward searches "abcab".
                if (Forwards)
                    {
                    StartPosition = StartPos;
                    Length        = SearchIn.Length - StartPos;
                    }
                else
                    {
                    StartPosition = 0;
                    Length        = StartPos + 1;
                    }
                Match m = Regex.Match(SearchIn.Substring(StartPosition, Length), SearchText, RegexOptions);
                if (m.Success)
                    {
                    // Only the forward substring is offset, so StartPos is added back: "cabc"
                    // matches at 1, giving 3. The backward substring starts at 0, so its index is
                    // used as it is.
                    if (Forwards)
                        _FoundStart = m.Index + StartPos;
                    else
                        _FoundStart = m.Index;                    
                    _FoundLength = m.Length;
                    return true;
                    }
                else
                    return false;
                }
            else
                {
                StringComparison StringComparison;
                if (CaseSensitive)
                    StringComparison = StringComparison.Ordinal;
                else //Case insensitive
                    StringComparison = StringComparison.OrdinalIgnoreCase;

                int index;
                if (Forwards)
                    index = SearchIn.IndexOf(SearchText, StartPos, StringComparison);
                else
                    index = SearchIn.LastIndexOf(SearchText, StartPos, StringComparison);

                if (index < 0)
                    return false;

                _FoundStart  = index;
                _FoundLength = SearchText.Length;
                return true;
                }
            }

        public static int FoundStart
            {
            get {return _FoundStart;}
            }

        public static int FoundLength
            {
            get {return _FoundLength;}
            }

        protected override void OnLoad(EventArgs e)
            {
            base.OnLoad(e);
            // Forwards is not copied here, so its box shows the designer default of checked each
            // time the dialog opens.
            textFind.Text                 = _SearchText;
            chkCaseSensitive.Checked      = _CaseSensitive;
            chkRegularExpressions.Checked = _RegularExpressions;
            }

        private void butOk_Click(object sender, EventArgs e)
            {
            // When ValidControls reports a problem, this returns before any option is stored or
            // DialogResult is set, so the dialog stays open.
            if (!ValidControls())
                return;
            _SearchText          = textFind.Text;
            _CaseSensitive       = chkCaseSensitive.Checked;
            _Forwards            = chkForwards.Checked;
            _RegularExpressions  = chkRegularExpressions.Checked;
            DialogResult         = System.Windows.Forms.DialogResult.OK;
            }
        }
    }
