/*
 * Holds search criteria for sync tree nodes and tests one node against them in Matches. Action,
 * Delete and SpecialAttention form a first group that is always OR-combined. Side, Directory,
 * OlderDate, the file name text and the diff text are then combined with that result by AND or OR,
 * depending on LogicAnd. The file-name pattern is lowercased or compiled into a Regex on first use
 * and cached. Any setter that affects the pattern clears that cache, so the next match rebuilds
 * it.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using TORTALIX.General;
using LorneTor;

namespace TorteNor
{
    public class SyncTreeFindCriteria
    {
        /// <summary>
        /// Every constructor sets Side to None and IgnoreCase to true, so no side filter applies
        /// and text matching ignores case unless changed.
        /// </summary>
        public SyncTreeFindCriteria()
        {
            _Side = Side.None;
            _IgnoreCase = true;
        }

        /// <summary>
        /// A single action is wrapped in a one-element array so Matches handles it like an action
        /// list.
        /// </summary>
        public SyncTreeFindCriteria(SyncActionType Action)
        {
            _Side = Side.None;
            _IgnoreCase = true;
            _Actions = new SyncActionType[] {Action};
        }

        public SyncTreeFindCriteria(SyncActionType[] Actions)
        {
            _Side = Side.None;
            _IgnoreCase = true;
            _Actions = Actions;
        }

        public SyncTreeFindCriteria(bool Delete)
        {
            _Side = Side.None;
            _IgnoreCase = true;
            _Delete = Delete;
        }

        // If null or empty then is not process
        private SyncActionType[] _Actions;

        // If null then is not process
        private bool? _Delete;

        // If null then is not process
        private bool? _SpecialAttention;

        // if default (None) then is not process
        private Side _Side;

        // If null then is not process
        private bool? _Directory;

        // If null then is not process
        private bool? _OlderDate;

        // If null then is not process
        private string _FileNameContains;

        // If null then is not process
        private string _DiffChangesContain;

        /// <summary>
        /// Applies to the file name test and is passed to the diff search.
        /// </summary>
        private bool _IgnoreCase;

        private bool _UseRegularExpressions;

        /// <summary>
        /// False by default, so the second group of criteria is OR-combined unless this is set.
        /// </summary>
        private bool _LogicAnd;

        /// <summary>
        /// This caches FileNameContains, lowercased when IgnoreCase is set. Null means it must be
        /// rebuilt before use.
        /// </summary>
        private string _FileNameContainsPrepared;

        /// <summary>
        /// Built only when UseRegularExpressions is set; it is rebuilt together with the prepared
        /// text.
        /// </summary>
        private Regex _FileNameContainsExpression;

        public SyncActionType[] Actions
        {
            get
            {
                return this._Actions;
            }
            set
            {
                this._Actions = value;
            }
        }

        public bool? Delete
        {
            get
            {
                return this._Delete;
            }
            set
            {
                this._Delete = value;
            }
        }

        public bool? SpecialAttention
        {
            get
            {
                return this._SpecialAttention;
            }
            set
            {
                this._SpecialAttention = value;
            }
        }

        public Side Side
        {
            get
            {
                return this._Side;
            }
            set
            {
                this._Side = value;
            }
        }

        public bool? Directory
        {
            get
            {
                return this._Directory;
            }
            set
            {
                this._Directory = value;
            }
        }

        public bool? OlderDate
        {
            get
            {
                return this._OlderDate;
            }
            set
            {
                this._OlderDate = value;
            }
        }

        public string FileNameContains
        {
            get
            {
                return this._FileNameContains;
            }
            set
            {
                this._FileNameContains = value;
                // Clearing the cache makes the next FileNameMatches rebuild the prepared text and
                // regex from the new value.
                ClearPrepared();
            }
        }

        public string DiffChangesContain
        {
            get
            {
                return this._DiffChangesContain;
            }
            set
            {
                this._DiffChangesContain = value;
                ClearPrepared();
            }
        }

        public bool IgnoreCase
        {
            get
            {
                return this._IgnoreCase;
            }
            set
            {
                this._IgnoreCase = value;
                ClearPrepared();
            }
        }

        public bool UseRegularExpressions
        {
            get
            {
                return this._UseRegularExpressions;
            }
            set
            {
                this._UseRegularExpressions = value;
                ClearPrepared();
            }
        }

        public bool LogicAnd
        {
            get
            {
                return this._LogicAnd;
            }
            set
            {
                this._LogicAnd = value;
            }
        }

        /// <summary>
        /// Both caches are reset together because PreCheckFileNameContains rebuilds them only when
        /// the prepared text is null.
        /// </summary>
        private void ClearPrepared()
        {
            this._FileNameContainsPrepared = null;
            this._FileNameContainsExpression = null;
        }

        /// <summary>
        /// Returns false when no criterion is set. Example with LogicAnd true, Delete = true and
        /// Directory = false: a deleted file matches, a deleted folder fails, and an undeleted file
        /// fails at the first group. With LogicAnd false, the undeleted file matches through
        /// Directory.
        /// </summary>
        public bool Matches(Side PrimarySide, GenericFileSystem LeftFileSystem, GenericFileSystem RightFileSystem, SyncTransforms Transforms, SyncTree Node)
        {
            // Three states: null means no criterion has been evaluated yet, and true or false
            // holds the result so far.
            bool? _True = null;

            // Actions and Delete and SpecialAttention use OR logic only
            if (Actions != null && Actions.Length > 0 || Delete != null || SpecialAttention != null)
            {
                // Once any first-group criterion is set, the result starts false and becomes true
                // if any one of them matches.
                _True = false;

                if (Actions != null && Actions.Length > 0)
                {
                    // Evaluates to true when a single same value is found from the list
                    foreach (SyncActionType Act1 in Actions)
                    {
                        // A node marked for deletion never matches by action, in line with the
                        // action cell, which shows Delete for such nodes.
                        if (!Node.Value.Delete && Node.Value.Action == Act1)
                        {
                            _True = true;
                            break;
                        }
                    }
                }
                // Delete matches in both directions: Delete = false selects nodes not marked for
                // deletion.
                if (Delete != null && Node.Value.Delete == Delete)
                {
                    _True = true;
                }

                if (this.SpecialAttention != null && Node.Value.SpecialAttention == this.SpecialAttention)
                {
                    _True = true;
                }
            }

            // Evaluate all other critera
            if (LogicAnd) // AND
            {
                // In AND mode each set criterion runs only while the result is not false, and it
                // overwrites the result. The first failure therefore stops all later checks,
                // including the diff search.
                if (Side != Side.None &&
                   !(_True == false))
                {
                    _True = Node.Value.Item.Side == Side;
                }

                if (Directory != null &&
                   !(_True == false))
                {
                    _True = Node.Value.Item.Directory == Directory.Value;
                }

                if (OlderDate != null &&
                   !(_True == false))
                {
                    _True = Node.Value.OlderDate == OlderDate.Value;
                }

                if (FileNameContains != null &&
                   !(_True == false))
                {
                    _True = FileNameMatches(PrimarySide, Node);
                }

                // The diff search runs only for files present on both sides. For other nodes this
                // criterion is skipped and leaves the result unchanged, so it neither excludes nor
                // selects them.
                if (DiffChangesContain != null &&
                   !(_True == false) &&
                    Node.Value.Item.File &&
                    Node.Value.Item.HasBoth)
                {
                    _True = DiffTools.SearchDiff(LeftFileSystem, RightFileSystem, Transforms, Node.LeftPath(), Node.RightPath(), DiffChangesContain, IgnoreCase, UseRegularExpressions);
                }
            }
            else // OR
            {
                // In OR mode each set criterion runs only until one has made the result true, so
                // later checks are skipped after a match.
                if (Side != Side.None &&
                   !(_True == true))
                {
                    _True = Node.Value.Item.Side == Side;
                }

                if (Directory != null &&
                   !(_True == true))
                {
                    _True = Node.Value.Item.Directory == Directory.Value;
                }
                if (OlderDate != null &&
                   !(_True == true))
                {
                    _True = Node.Value.OlderDate == OlderDate.Value;
                }

                if (FileNameContains != null &&
                   !(_True == true))
                {
                    _True = FileNameMatches(PrimarySide, Node);
                }

                if (DiffChangesContain != null &&
                   !(_True == true) &&
                    Node.Value.Item.File &&
                    Node.Value.Item.HasBoth)
                {
                    _True = DiffTools.SearchDiff(LeftFileSystem, RightFileSystem, Transforms, Node.LeftPath(), Node.RightPath(), DiffChangesContain, IgnoreCase, UseRegularExpressions);
                }
            }

            // No criterion set, or only a diff criterion on a node it does not apply to, counts as
            // no match.
            if (_True == null)
            {
                _True = false;
            }

            return (bool)_True;
        }

        /// <summary>
        /// Example: FileNameContains "Report" with IgnoreCase lowers both sides, so "MyREPORT.txt"
        /// becomes "myreport.txt", which contains "report", and the node matches.
        /// </summary>
        private bool FileNameMatches(Side PrimarySide, SyncTree Node)
        {
            PreCheckFileNameContains();

            string FileName = Node.Value.Item.GetFileName(PrimarySide);
            if (UseRegularExpressions)
            {
                // Regex mode uses IsMatch, so the pattern can match anywhere in the name unless it
                // is anchored.
                return this._FileNameContainsExpression.IsMatch(FileName);
            }
            else if (IgnoreCase)
            {
                return FileName.ToLower().Contains(this._FileNameContainsPrepared);
            }
            // Reached only when IgnoreCase is off, so the prepared text is the pattern unchanged
            // and the comparison is case-sensitive.
            return FileName.Contains(this._FileNameContainsPrepared);
        }

        private bool PreCheckFileNameContains()
        {
            // The cache is built once per pattern or option change; the setters that affect it set
            // the prepared text to null.
            if (this._FileNameContainsPrepared == null)
            {
                // Handle Ignore Case
                if (IgnoreCase)
                {
                    this._FileNameContainsPrepared = this.FileNameContains.ToLower();
                }
                else
                {
                    this._FileNameContainsPrepared = FileNameContains;
                }

                if (UseRegularExpressions)
                {
                    // The regex is built from the original pattern and gets its case handling from
                    // RegexOptions, not from the lowercased copy. An invalid pattern throws here,
                    // on the first match attempt.
                    this._FileNameContainsExpression = new Regex(this.FileNameContains, IgnoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
                }
            }
            return true;
        }
    }
}
