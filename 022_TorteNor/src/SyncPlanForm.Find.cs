/*
 * Finds, selects and acts on items of a sync plan that is shown either as a tree or as a flat
 * list. Find turns a find type and the advanced options into a SyncTreeFindCriteria, then either
 * selects the next match in this pair, selects all matches, or moves on through the other sync
 * pairs. The last search is kept so FindAgain can replay it. The searches share the form's Aborted
 * flag and busy status, and each starts from the current SelectedFile or SelectedListFile. The
 * other methods back context-menu commands: file info, diff, explorer, copying paths to the
 * clipboard, and copying one side's items to a folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

using TORTALIX.DiffApp;
using TORTALIX.General;
using TORTALIX.WinControls;
using ValvaZo;
using LorneTor;

namespace TorteNor
{
    public partial class SyncPlanForm : SubForm
    {
        /// <summary>
        /// Runs the search across all pairs and tells the user the result. A cancel is reported
        /// before not-found, so an aborted search never shows the not-found message.
        /// </summary>
        internal void SelectNextMatchInAllPairsInteractive(SyncTreeFindCriteria Criteria)
        {
            var Found = SelectNextMatchInAllPairs(Criteria);
            // Aborted is checked first because an aborted search also returns false.
            if (Aborted) { Prompt.Info(Lang.MsgSearchCanceled); return; }
            if (!Found) { Prompt.Info(Lang.MsgFileNotFound, true); }

        }

        /// <summary>
        /// Looks for the next match after the current selection in the active view, without
        /// wrapping. If there is none, it probes each other pair in turn, starting with the pair
        /// after the current one and wrapping to index 0. It stops when it comes back to the
        /// current pair. Returns true as soon as some pair holds a match; the busy status is always
        /// turned off in the finally block.
        /// </summary>
        internal bool SelectNextMatchInAllPairs(SyncTreeFindCriteria Criteria)
        {
            // The Aborted flag is reset here so that a cancel from an earlier operation cannot
            // stop this search at once.
            _Aborted = false;
            AppStatus.BusyOn(Lang.MsgSearchingPair);
            try
            {
                bool Found;
                if (_ShowingTree)
                {
                    // Wrap is false, so this only looks at items after the current selection.
                    // Items before it are reached again only by cycling through the other pairs
                    // and back.
                    Found = SelectNextMatchInTree(Criteria, false);
                }
                else
                {
                    Found = SelectNextMatchInList(Criteria, false);
                }
                if (Found) return (true);
                // With one pair or none (no plan) there is nowhere else to look.
                if ((cmbPairs.SyncPairs == null) || (cmbPairs.SyncPairs.Count < 2)) return (false);
                // The pair currently shown marks where the cycle ends. Example with pairs P0, P1
                // and P2 while P1 is shown: the loop probes P2, then P0, then reaches P1 and
                // returns false.
                var SyncPlanPair = _SyncPlanPair;
                var PairIndex = cmbPairs.SyncPairs.IndexOf(SyncPlanPair.SyncPair);
                while (!Aborted)
                {
                    PairIndex++;
                    if (PairIndex >= cmbPairs.SyncPairs.Count) PairIndex = 0;
                    SyncPlanPair = _SyncPlan.GetPlanPair(cmbPairs.SyncPairs[PairIndex]);
                    if (SyncPlanPair == _SyncPlanPair) return (false);
                    // Each other pair is probed from its root (CurrentNode is null), without
                    // changing what is displayed. This call only decides whether that pair holds a
                    // match at all.
                    if (FindNextMatchInTree(SyncPlanPair.SyncPair.PrimaryFileNameSide, SyncPlanPair.SyncPair.LeftSyncLocation.FileSystem, SyncPlanPair.SyncPair.RightSyncLocation.FileSystem,
                        SyncPlanPair.SyncTree, null, Criteria, false) != null)
                    {
                        // Only a pair known to hold a match becomes the selected pair. The
                        // selection is then cleared so the view search below starts from the
                        // beginning of that pair.
                        cmbPairs.SelectedIndex = PairIndex;
                        if (_ShowingTree)
                        {
                            SelectedFile = null;
                            Found = SelectNextMatchInTree(Criteria, false);
                        }
                        else
                        {
                            SelectedListFile = null;
                            Found = SelectNextMatchInList(Criteria, false);
                        }
                        // Returns true even though the Found value from the view search just above
                        // is not checked.
                        return (true);
                    }
                }
            }
            finally { AppStatus.BusyOff(); }
            // Reached only when Aborted ends the while loop.
            return (false);
        }

        /// <summary>
        /// Selects every match of the criteria in the current pair's active view. The user is told
        /// when the count is zero, and that includes a search that was aborted before it found
        /// anything.
        /// </summary>
        internal void SelectAllMatches(SyncTreeFindCriteria Criteria)
        {
            var N = 0;
            _Aborted = false;
            AppStatus.BusyOn(Lang.MsgSearchingPair);
            try
            {
                if (_ShowingTree)
                {
                    N = SelectAllMatchesInTree(Criteria);
                }
                else
                {
                    N = SelectAllMatchesInList(Criteria);
                }
            }
            finally { AppStatus.BusyOff(); }
            if (N == 0)
            {
                Prompt.Info(Lang.MsgNoFilesFound, true);
            }
        }

        /// <summary>
        /// Searches the tree onward from SelectedFile. A hit becomes the new selection; with no hit
        /// the selection stays as it was.
        /// </summary>
        private bool SelectNextMatchInTree(SyncTreeFindCriteria Criteria, bool Wrap)
        {
            // With no tree loaded (no plan, or no pair) there is nothing to find.
            if (_SyncTree == null) return (false);
            var Node = FindNextMatchInTree(SyncPair.PrimaryFileNameSide, SyncPair.LeftSyncLocation.FileSystem, SyncPair.RightSyncLocation.FileSystem,
                _SyncTree, SelectedFile, Criteria, Wrap);
            if (Node != null)
            {
                SelectedFile = Node;
            }
            return (Node != null);
        }

        /// <summary>
        /// Walks the nodes in the order NextNode(true) gives and returns the first node that
        /// matches, or null. When CurrentNode is null, the walk starts at the root, which is also
        /// used as the stop marker. Otherwise it starts after CurrentNode and never tests
        /// CurrentNode itself. With Wrap, the walk goes from the end back to the root and stops on
        /// reaching CurrentNode. Without Wrap, it stops at the end.
        /// </summary>
        private SyncTree FindNextMatchInTree(Side PrimarySide, GenericFileSystem LeftFileSystem, GenericFileSystem RightFileSystem, SyncTree Tree,
            SyncTree CurrentNode, SyncTreeFindCriteria Criteria, bool Wrap)
        {
            SyncTree Node = null;
            if (CurrentNode == null)
            {
                Node = Tree;
                CurrentNode = Node;
            }
            else
            {
                Node = (SyncTree)CurrentNode.NextNode(true);
                if (Node == null)
                {
                    if (Wrap)
                    {
                        // When wrapping from the last node, the restart is the node after the
                        // root, so the root is not tested in this first step.
                        Node = (SyncTree)Tree.NextNode(true);
                        // If the node after the root is the current node, there is nothing else to
                        // test.
                        if (Node == CurrentNode) return (null);
                    }
                }
            }
            if (Node == null) return (null);
            for (; (Node != null) && (!Aborted); )
            {
                if (Criteria.Matches(PrimarySide, LeftFileSystem, RightFileSystem, SyncPair.SyncTransforms, Node)) return (Node);
                Node = (SyncTree)Node.NextNode(true);
                if (Node == null)
                {
                    if (Wrap)
                    {
                        // The wrap goes back to the root itself, so the root is tested here.
                        // Example with nodes R, A, B and A selected: B is tested, then R, then A
                        // is reached and the walk returns null.
                        Node = Tree;
                    }
                }
                // This is the stop check for a full cycle. It only triggers with Wrap, or when the
                // root was the start marker.
                if (Node == CurrentNode) return (null);
            }
            return (null);
        }

        /// <summary>
        /// Collects all matches in the current tree. The first match becomes the focused
        /// SelectedFile and the whole set becomes the tree control's selection. Returns the number
        /// of matches.
        /// </summary>
        private int SelectAllMatchesInTree(SyncTreeFindCriteria Criteria)
        {
            if (_SyncTree == null) return (0);
            var L = new List<SyncTree>(
                FindAllInTree(SyncPair.PrimaryFileNameSide, SyncPair.LeftSyncLocation.FileSystem, SyncPair.RightSyncLocation.FileSystem,
                _SyncTree, Criteria));
            if (L.Count > 0)
            {
                SelectedFile = L[0];
                vtSyncTree.SelectedItems = L;
            }
            return (L.Count);
        }

        /// <summary>
        /// A lazy iterator: nodes are tested only as the caller enumerates. The do-while tests the
        /// root before moving on. Aborted is checked after each step, so the node being tested when
        /// the cancel arrives is still included if it matches.
        /// </summary>
        private IEnumerable<SyncTree> FindAllInTree(Side PrimarySide, GenericFileSystem LeftFileSystem, GenericFileSystem RightFileSystem, SyncTree Tree,
             SyncTreeFindCriteria Criteria)
        {
            var Node = Tree;
            do
            {
                if (Criteria.Matches(PrimarySide, LeftFileSystem, RightFileSystem, SyncPair.SyncTransforms, Node)) yield return (Node);
                Node = (SyncTree)Node.NextNode(true);
            } while ((Node != null) && (!Aborted));
        }

        /// <summary>
        /// List-view counterpart of SelectNextMatchInTree. It checks _SyncTree for null but
        /// searches _ListFiles, starting after SelectedListFile.
        /// </summary>
        private bool SelectNextMatchInList(SyncTreeFindCriteria Criteria, bool Wrap)
        {
            if (_SyncTree == null) return (false);
            var Node = FindNextMatchInList(SyncPair.PrimaryFileNameSide, SyncPair.LeftSyncLocation.FileSystem, SyncPair.RightSyncLocation.FileSystem,
                _ListFiles, SelectedListFile, Criteria, Wrap);
            if (Node != null)
            {
                SelectedListFile = Node;
            }
            return (Node != null);
        }

        private SyncTree FindNextMatchInList(Side PrimarySide, GenericFileSystem LeftFileSystem, GenericFileSystem RightFileSystem,
            List<SyncTree> List, SyncTree CurrentItem, SyncTreeFindCriteria Criteria, bool Wrap)
        {
            // IndexOf gives -1 when CurrentItem is null or not in the list, which makes the index
            // search start at item 0.
            var Pos = FindNextMatchInList(PrimarySide, LeftFileSystem, RightFileSystem, List, List.IndexOf(CurrentItem), Criteria, Wrap);
            if (Pos < 0) return (null);
            return (List[Pos]);
        }

        /// <summary>
        /// Returns the index of the next match after CurrentIndex, or -1 if there is none. An index
        /// of -1 means start at 0, and 0 then acts as the stop marker. Example with 3 items,
        /// CurrentIndex 1 and Wrap: items 2 and 0 are tested, and the search stops on reaching 1.
        /// </summary>
        private int FindNextMatchInList(Side PrimarySide, GenericFileSystem LeftFileSystem, GenericFileSystem RightFileSystem,
            List<SyncTree> List, int CurrentIndex, SyncTreeFindCriteria Criteria, bool Wrap)
        {
            if (List.Count == 0) return (-1);
            var Pos = -1;
            if (CurrentIndex == -1)
            {
                Pos = 0;
                CurrentIndex = 0;
            }
            else
            {
                Pos = CurrentIndex + 1;
                // Without Wrap, Pos stays at List.Count here. The loop below then does not run and
                // the method returns -1.
                if (Pos >= List.Count)
                {
                    if (Wrap)
                    {
                        Pos = 0;
                        // With a single item that is already current, wrapping would land on it
                        // again, so there is nothing to find.
                        if (Pos == CurrentIndex) return (-1);
                    }
                }
            }
            if (Pos == -1) return (-1);
            for (; (Pos < List.Count) && (!Aborted); )
            {
                if (Criteria.Matches(PrimarySide, LeftFileSystem, RightFileSystem, SyncPair.SyncTransforms, List[Pos])) return (Pos);
                Pos++;
                if (Pos >= List.Count)
                {
                    if (Wrap)
                    {
                        Pos = 0;
                    }
                }
                // Stops after one full cycle and leaves CurrentIndex itself untested. When the
                // start was -1, reaching index 0 again means every item has been tested.
                if (Pos == CurrentIndex) return (-1);
            }
            return (-1);
        }

        /// <summary>
        /// List-view counterpart of SelectAllMatchesInTree. The first match becomes
        /// SelectedListFile and all matches become the list control's selection.
        /// </summary>
        private int SelectAllMatchesInList(SyncTreeFindCriteria Criteria)
        {
            if (_SyncTree == null) return (0);
            var L = new List<SyncTree>(
                FindAllInList(SyncPair.PrimaryFileNameSide, SyncPair.LeftSyncLocation.FileSystem, SyncPair.RightSyncLocation.FileSystem,
                _ListFiles, Criteria));
            if (L.Count > 0)
            {
                SelectedListFile = L[0];
                vtSyncList.SelectedItems = L;
            }
            return (L.Count);
        }

        /// <summary>
        /// Lazily yields the matching list items in list order. Aborted is checked after each item
        /// has been tested.
        /// </summary>
        private IEnumerable<SyncTree> FindAllInList(Side PrimarySide, GenericFileSystem LeftFileSystem, GenericFileSystem RightFileSystem,
            List<SyncTree> List, SyncTreeFindCriteria Criteria)
        {
            foreach (var M in List)
            {
                if (Criteria.Matches(PrimarySide, LeftFileSystem, RightFileSystem, SyncPair.SyncTransforms, M)) yield return (M);
                if (Aborted) yield break;
            }
        }

        /// <summary>
        /// The scope that Find applies after it has built the criteria.
        /// </summary>
        public FindAction FindAction
        {
            get { return _FindAction; }
            set { _FindAction = value; }
        }

        /// <summary>
        /// Copied into Criteria.Side only for advanced searches.
        /// </summary>
        public Side FindSide
        {
            get { return _FindSide; }
            set { _FindSide = value; }
        }

        /// <summary>
        /// Copied as it is into Criteria.Directory only for advanced searches.
        /// </summary>
        public bool? FindDirectory
        {
            get { return _FindDirectory; }
            set { _FindDirectory = value; }
        }

        /// <summary>
        /// Builds the criteria for FindType, runs the search chosen by FindAction, then stores the
        /// parameters for FindAgain. Text, IgnoreCase and UseRegularExpressions take effect only
        /// for the file-name and diff-text types. An unknown type throws before any search, and the
        /// stored values are left unchanged.
        /// </summary>
        internal void Find(FindType FindType, string Text, bool IgnoreCase, bool UseRegularExpressions)
        {
            var Criteria = new SyncTreeFindCriteria();
            switch (FindType)
            {
                case FindType.LeftToRight:
                    // Each direction covers copy, stamp and move actions that go the same way.
                    Criteria.Actions = new SyncActionType[] { SyncActionType.CopyLeftToRight, SyncActionType.StampLeftToRight, SyncActionType.MoveLeftToRight };
                    break;
                case FindType.RightToLeft:
                    Criteria.Actions = new SyncActionType[] { SyncActionType.CopyRightToLeft, SyncActionType.StampRightToLeft, SyncActionType.MoveRightToLeft };
                    break;
                case FindType.ModifiedOnBothSides:
                    Criteria.Actions = new SyncActionType[] { SyncActionType.ModifiedOnBothSides };
                    break;
                case FindType.Delete:
                    Criteria.Delete = true;
                    break;
                case FindType.SpecialAttention:
                    Criteria.SpecialAttention = true;
                    break;
                case FindType.Unknown:
                    Criteria.Actions = new SyncActionType[] { SyncActionType.Unknown };
                    break;
                case FindType.OlderOverNewer:
                    Criteria.OlderDate = true;
                    break;
                case FindType.FileNameContains:
                    Criteria.FileNameContains = Text;
                    Criteria.IgnoreCase = IgnoreCase;
                    Criteria.UseRegularExpressions = UseRegularExpressions;
                    break;
                case FindType.DiffTextContains:
                    Criteria.DiffChangesContain = Text;
                    Criteria.IgnoreCase = IgnoreCase;
                    Criteria.UseRegularExpressions = UseRegularExpressions;
                    break;
                case FindType.Advanced:
                    // Advanced searches set LogicAnd and combine several options chosen on the
                    // main form.
                    Criteria.LogicAnd = true;
                    Criteria.Side = FindSide;
                    Criteria.Directory = FindDirectory;
                    var L = new List<SyncActionType>();
                    // The "left" option collects actions that write to the left side, which are
                    // the right-to-left ones. The "right" option does the reverse.
                    if (MainForm.FindLeftSelectedOption)
                    {
                        L.Add(SyncActionType.CopyRightToLeft);
                        L.Add(SyncActionType.StampRightToLeft);
                        L.Add(SyncActionType.MoveRightToLeft);
                    }
                    if (MainForm.FindRightSelectedOption)
                    {
                        L.Add(SyncActionType.CopyLeftToRight);
                        L.Add(SyncActionType.StampLeftToRight);
                        L.Add(SyncActionType.MoveLeftToRight);
                    }
                    if (MainForm.FindBothSelectedOption)
                    {
                        L.Add(SyncActionType.ModifiedOnBothSides);
                    }
                    if (MainForm.FindUnknownSelectedOption)
                    {
                        L.Add(SyncActionType.Unknown);
                    }
                    // If none of the four options is set, Actions becomes an empty array rather
                    // than null.
                    Criteria.Actions = L.ToArray();

                    if (MainForm.FindDelSelectedOption)
                    {
                        Criteria.Delete = true;
                    }
                    if (MainForm.FindSpecialAttentionSelectedOption)
                    {
                        Criteria.SpecialAttention = true;
                    }
                    if (MainForm.FindOlderSelectedOption)
                    {
                        Criteria.OlderDate = true;
                    }
                    break;
                default: throw new Exception(Lang.MsgUnknownFindType);
            }
            // A FindAction value other than these three builds the criteria but runs no search.
            switch (FindAction)
            {
                case FindAction.NextThisSyncPair:
                    SelectNextMatch(Criteria);
                    break;
                case FindAction.SelectAllThisSyncPair:
                    SelectAllMatches(Criteria);
                    break;
                case FindAction.NextAllSyncPairs:
                    SelectNextMatchInAllPairsInteractive(Criteria);
                    break;
            }
            // Still None only before the first find that got past the type switch, so this prompt
            // appears once, after that first search.
            if (_LastFindType == FindType.None)
            {
                Prompt.Info(Lang.MsgEndSearchRestarted + Environment.NewLine + Environment.NewLine + Lang.MsgPressF3ToSearchAgain, true);
            }
            _LastFindType = FindType;
            _LastFindText = Text;
            _LastFindIgnoreCase = IgnoreCase;
            _LastFindUseRegularExpressions = UseRegularExpressions;
        }

        /// <summary>
        /// Shortcut for types that need no text: the text is null, case is ignored and regular
        /// expressions are off.
        /// </summary>
        internal void Find(FindType FindType)
        {
            Find(FindType, null, true, false);
        }

        /// <summary>
        /// Repeats the last find exactly. Calling it before any find passes FindType.None, which
        /// reaches the default case of the switch.
        /// </summary>
        internal void FindAgain()
        {
            // FindAction is read again inside Find, so a repeat uses the current scope, not the
            // scope of the original search.
            Find(_LastFindType, _LastFindText, _LastFindIgnoreCase, _LastFindUseRegularExpressions);
        }

        /// <summary>
        /// Makes the selected pair current on the main form before showing the explorer, then
        /// navigates to the selected item's path on the primary file-name side.
        /// </summary>
        internal void Explore()
        {
            if (SelectedFile == null) return;
            MainForm.CurrentSyncPair = SyncPair;
            MainForm.ShowExplorer();
            MainForm.ExplorerForm.GoToPath(SelectedFile.FilePath(SyncPair.PrimaryFileNameSide, false));
        }

        internal void ShowFileInfo()
        {
            if (SelectedFile == null) return;
            // Opens a modal info dialog for the selected item, using the selected combined, left
            // and right names.
            var sif = new FileInfoForm(SyncPair, SelectedCombinedPath, SelectedLeftFileName, SelectedRightFileName, SelectedFile.Value.Item, SyncPair.PrimaryFileNameSide);
            sif.ShowDialog();
        }

        /// <summary>
        /// Shows a diff only for a selected file that is not a directory and exists on both sides.
        /// Afterwards, each side the diff tool reports as changed gets its file info reloaded, and
        /// then the plan display is refreshed.
        /// </summary>
        internal void DiffView()
        {
            if (SelectedFile == null) return;
            if (SelectedFile.Value.Item.Directory) return;
            if (!SelectedFile.Value.Item.HasBoth) return;
            // Assigning the selection to itself runs the SelectedFile setter again before the
            // selected names below are read.
            SelectedFile = SelectedFile;
            Boolean LeftChanged;
            Boolean RightChanged;
            DiffTools.ShowDiff(
                SyncPair, MainForm.Options, SyncPair.LeftSyncLocation.FileSystem, SyncPair.RightSyncLocation.FileSystem, SyncPair.SyncTransforms,
                SelectedPrimaryFileName, SelectedLeftFileName, SelectedRightFileName,
                SelectedFile.Value.Item.LeftInfo.LastWriteTimeUtc, SelectedFile.Value.Item.RightInfo.LastWriteTimeUtc, out LeftChanged, out RightChanged);
            if (LeftChanged)
            {
                // The stored info for this side is replaced with a fresh read of the file.
                SelectedFile.Value.Item.LeftInfo = SyncPair.LeftSyncLocation.FileSystem.TryGetFileInfo(SelectedLeftFileName);
            }
            if (RightChanged)
            {
                SelectedFile.Value.Item.RightInfo = SyncPair.RightSyncLocation.FileSystem.TryGetFileInfo(SelectedRightFileName);
            }
            if (LeftChanged || RightChanged)
            {
                // The display is refreshed only when at least one side changed.
                RefreshPlanDisplay();
                Prompt.Info(Lang.MsgFilesSynchronized, true);
            }
        }

        /// <summary>
        /// Passes the selected item to the main form to open, in a text editor when UsingTextEditor
        /// is true.
        /// </summary>
        internal void OpenItem(bool UsingTextEditor = false)
        {
            if (SelectedFile == null) return;
            MainForm.OpenItem(SyncPair, SelectedLeftFileName, SelectedRightFileName, SelectedFile.Value.Item, UsingTextEditor);
        }

        #region File info

        /// <summary>
        /// Like every menu handler here, it does nothing while AppStatus.Busy is set, so a command
        /// cannot start during a running search or copy.
        /// </summary>
        private void miInfo_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;
            ShowFileInfo();
        }

        #endregion

        #region Open missing directories, diff, external app

        private void miDiff_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;
            DiffView();
        }

        private void miExplore_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;
            Explore();
        }

        private void miOpen_Click(object sender, EventArgs e)
        {

        }

        private void miOpenApp_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;
            OpenItem();
        }

        private void miOpenText_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;
            OpenItem(true);
        }

        #endregion

        #region Change options

        private void miTransferDirection_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;
            ChangeTransferDirection(ChangeDirectionType.Swap);
        }

        private void miStampAsEqual_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;
            MarkItemsToStampEqual();
        }

        private void miMarkForDeletion_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;
            MarkItemsForDeletion();
        }

        private void miMoveItem_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;
            MarkItemsToMove();
        }

        private void miRemove_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;
            RemoveSelectedItems(false);
        }

        private void miRemovePermanently_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;
            RemoveSelectedItems(true);
        }

        private void miConfirmSpecialAttention_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;
            ConfirmSelectedItems();
        }

        #endregion

        #region Synchronize selected

        private void miSyncSelected_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;
            RunSyncSelected();
        }

        #endregion

        #region Copy path

        /// <summary>
        /// Puts the full paths of the selected items on the clipboard, one per line, taken from a
        /// single side. If the selection spans both sides, the user picks a side, and cancelling
        /// that dialog copies nothing.
        /// </summary>
        private void CopySelectedPath()
        {
            var L = new List<SyncTree>();

            // With nothing selected, GetFilesSide returns None. No dialog is shown and the side
            // switch below throws.
            foreach (var F in GetSelectedFiles()) L.Add(F);
            Side Side = GetFilesSide(L.ToArray());

            if (Side == Side.Both)
            {
                using (var Form = new SideForm())
                {
                    Form.Prompt = Lang.MsgWhatPathToCopy;
                    Form.AllowBoth = false;
                    // For a single item both full names are shown; for several items only the
                    // count is shown, for example "(3)".
                    if (L.Count == 1)
                    {
                        Form.LeftPath = SelectedLeftFileName;
                        Form.RightPath = SelectedRightFileName;
                    }
                    else
                    {
                        Form.LeftPath = "(" + L.Count.ToString() + ")";
                        Form.RightPath = "(" + L.Count.ToString() + ")";
                    }
                    if (Form.ShowDialog() != DialogResult.OK) return;
                    Side = Form.SideSelected;
                }
            }

            // Remove skipped files
            for (var I = L.Count - 1; I >= 0; I--)
            {
                // The loop runs backwards so that RemoveAt does not shift items that have not been
                // visited yet. Items missing on the chosen side are dropped.
                switch (Side)
                {
                    case Side.Left:
                        if (!L[I].Value.Item.HasLeft) L.RemoveAt(I);
                        break;
                    case Side.Right:
                        if (!L[I].Value.Item.HasRight) L.RemoveAt(I);
                        break;
                    default:
                        throw new Exception(Lang.MsgNoSyncSide);
                }
            }

            GenericFileSystem FileSystem;
            switch (Side)
            {
                case Side.Left:
                    FileSystem = SyncPair.LeftSyncLocation.FileSystem;
                    break;
                case Side.Right:
                    FileSystem = SyncPair.RightSyncLocation.FileSystem;
                    break;
                default:
                    throw new Exception(Lang.MsgNoSyncSide);
            }

            var sb = new StringBuilder();
            foreach (var F in L)
            {
                if (sb.Length > 0) sb.Append(Environment.NewLine);
                // Each relative path is joined to the chosen side's root directory.
                sb.Append(TORTALIX.General.FileTools.CombinePath(FileSystem.RootDirectory, F.FilePath(SyncPair.PrimaryFileNameSide, false)));
                // Directories get a trailing backslash so they can be told apart from files in the
                // copied text.
                if (F.Value.Item.Directory) sb.Append(@"\");
            }
            Clipboard.SetText(sb.ToString());
        }

        private void miCopyPath_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;
            CopySelectedPath();
        }

        #endregion

        #region Copy to alt location

        /// <summary>
        /// Folds the sides of the given items into one value. Both is returned as soon as one item
        /// is on both sides, or once items are found on the left and on the right. An empty array
        /// gives None, and any other side value throws. Example: Left, Left, Right gives Left,
        /// Left, then Both, and the loop stops.
        /// </summary>
        private Side GetFilesSide(SyncTree[] Files)
        {
            Side Side = Side.None;
            AppStatus.BusyOn(Lang.MsgDetermingWhichSideToCopy);
            try
            {

            foreach (var F in Files)
            {
                switch (F.Value.Item.Side)
                {
                    case Side.Both:
                        // An item that is on both sides settles the result; the break below ends
                        // the loop.
                        Side = F.Value.Item.Side;
                        break;
                    case Side.Left:
                        if (Side == Side.Right) Side = Side.Both;
                        else Side = F.Value.Item.Side;
                        break;
                    case Side.Right:
                        if (Side == Side.Left) Side = Side.Both;
                        else Side = F.Value.Item.Side;
                        break;
                    default:
                        throw new Exception(Lang.MsgNoSyncSide);
                }
                if (Side == Side.Both) break;
            }

            }
            finally { AppStatus.BusyOff(); };
            return (Side);
        }

        /// <summary>
        /// Copies the selected items from one side into a folder the user picks. The order is:
        /// resolve the side, choose the folder, drop items missing on that side, confirm, then copy
        /// under the busy status until done or aborted.
        /// </summary>
        private void CopySelectedFileToAltLocation()
        {
            var L = new List<SyncTree>();

            foreach (var F in GetSelectedFiles()) L.Add(F);
            Side Side = GetFilesSide(L.ToArray());

            if (Side == Side.Both)
            {
                using (var Form = new SideForm())
                {
                    Form.Prompt = Lang.MsgSelectSideToCopyToAlt;
                    Form.AllowBoth = false;
                    if (L.Count == 1)
                    {
                        Form.LeftPath = SelectedLeftFileName;
                        Form.RightPath = SelectedRightFileName;
                    }
                    else
                    {
                        Form.LeftPath = "(" + L.Count.ToString() + ")";
                        Form.RightPath = "(" + L.Count.ToString() + ")";
                    }
                    if (Form.ShowDialog() != DialogResult.OK) return;
                    Side = Form.SideSelected;
                }
            }

            string DestinationPath;
            // Cancelling the folder dialog ends the command before anything is changed.
            using (var fbd = new FolderBrowserDialog())
            {
                fbd.Description = Lang.MsgSelectFolderTocopySelectedTo;
                fbd.ShowNewFolderButton = true;
                if (fbd.ShowDialog() != DialogResult.OK) return;
                DestinationPath = fbd.SelectedPath;
            }

            // Remove skipped files
            for (var I = L.Count - 1; I >= 0; I--)
            {
                switch (Side)
                {
                    case Side.Left:
                        if (!L[I].Value.Item.HasLeft) L.RemoveAt(I);
                        break;
                    case Side.Right:
                        if (!L[I].Value.Item.HasRight) L.RemoveAt(I);
                        break;
                    default:
                        throw new Exception(Lang.MsgNoSyncSide);
                }
            }

            // Confirm
            if (!Prompt.Confirm(
                Lang.MsgCopy + L.Count.ToString() + Lang.MsgItemCopied + DestinationPath + Lang.MsgQuestionMark + Environment.NewLine + Environment.NewLine +
                Lang.MsgThisWillOverwriteFilesInTheDestinationPath + Environment.NewLine + Environment.NewLine +
                Lang.MsgContinue, false))
            { return; }

            GenericFileSystem FileSystem;
            switch (Side)
            {
                case Side.Left:
                    FileSystem = SyncPair.LeftSyncLocation.FileSystem;
                    break;
                case Side.Right:
                    FileSystem = SyncPair.RightSyncLocation.FileSystem;
                    break;
                default:
                    throw new Exception(Lang.MsgNoSyncSide);
            }

            // Reset before copying so that only a cancel during this loop stops it.
            _Aborted = false;
            AppStatus.BusyOn(Lang.MsgCopyingTxt);
            try
            {
                // A local file system rooted at the chosen folder receives the copies under the
                // same relative paths they have in the pair.
                using (var fsw = new FileSystemWindows())
                {
                    fsw.RootDirectory = DestinationPath;
                    foreach (var F in L)
                    {
                        var RelativePath = F.FilePath(SyncPair.PrimaryFileNameSide, false);
                        AppStatus.Message = Lang.MsgCopyingTxt + RelativePath;
                        // Aborted is checked after the status text is updated and before the item
                        // is copied. Items copied before the cancel remain in the destination.
                        if (_Aborted) break;
                        if (F.Value.Item.Directory)
                        {
                            // Directories are created in the destination rather than transferred.
                            fsw.CreateDirectory(TORTALIX.General.FileTools.CombinePath(fsw.RootDirectory, RelativePath));
                        }
                        else
                        {
                            FileSystem.TransferFileToAnotherFileSystem(
                                TORTALIX.General.FileTools.CombinePath(FileSystem.RootDirectory, RelativePath),
                                TORTALIX.General.FileTools.CombinePath(fsw.RootDirectory, RelativePath),
                                fsw, true, true);
                        }
                    }
                }
            }
            finally { AppStatus.BusyOff(); }
            // The outcome is reported only after the busy status has been turned off by the
            // finally block.
            if (_Aborted)
            {
                Prompt.Info(Lang.MsgProcessCanceled);
            }
            else
            {
                Prompt.Info(Lang.MsgFilesCopied);
            }
        }

        /// <summary>
        /// Starts the copy to another location, unless another operation is still running.
        /// </summary>
        private void miCopyAlt_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;
            CopySelectedFileToAltLocation();
        }

        #endregion
    }
}
