/*
 * Shows the sync history of the current project in two linked trees and lets the user view or undo
 * archived changes for one file. The upper tree (vtJobs) lists each run in History.Runs. Selecting
 * a run fills the pairs combo with the run's pairs that still exist in the project. Choosing a
 * pair binds that pair's history tree to the lower tree (vtHistory). ViewArchive and Undo both
 * work from the file row selected there, with paths built from the pair's left and right
 * locations. The form keeps the chosen run pair, the bound history tree and the tooltip text in
 * fields; each of them is set only by the steps described.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.General;
using TORTALIX.WinControls;
using LorneTor;

namespace TorteNor
{
    public class HistoryForm : SubForm
    {
        /// <summary>
        /// Run-specific record for the pair chosen in the combo. It is looked up in SelectedRun.Pairs
        /// by matching the chosen pair, so pairs skipped in the combo do not shift it.
        /// </summary>
        SyncRunPair _RunPair;
        /// <summary>
        /// History tree taken from _RunPair and bound to vtHistory by InitHistoryTree; it may be
        /// null when the run pair holds no tree.
        /// </summary>
        HistoryTree _HistoryTree;

        /// <summary>
        /// True only while this form's own ShowTooltip call is running;
        /// sttList_BeforeTooltipDisplay cancels any tooltip shown while it is false.
        /// </summary>
        bool _ShowListToolTip;
        /// <summary>
        /// Header text for the next list tooltip, written just before ShowTooltip and read back in
        /// sttList_BeforeTooltipDisplay.
        /// </summary>
        string _ListToolTipTitle;
        string _ListToolTipText;

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public HistoryForm()
        {
            // Both strings are set before InitializeComponent so the tooltip handler never reads a
            // null header or body.
            _ListToolTipTitle = String.Empty;
            _ListToolTipText = String.Empty;
            InitializeComponent();

            vtHistory.RowEvenStyle.BackColor = Color.WhiteSmoke;
            vtJobs.RowEvenStyle.BackColor = Color.WhiteSmoke;
            // The expand and collapse icons are made from bitmap resources through their icon
            // handles.
            vtHistory.ExpandIcon = Icon.FromHandle(Properties.Resources.TreeExpandVista16.GetHicon());
            vtHistory.CollapseIcon = Icon.FromHandle(Properties.Resources.TreeCollapseVista16.GetHicon());
            // The combo's highlight gradient ends on the same colour as a selected history row.
            cmbPairs.GradientEndColor = vtHistory.RowSelectedStyle.GradientColor;
        }
        #endregion

        /// <summary>
        /// Each access reads MainForm.Project again, so after a project switch this form sees the
        /// new project.
        /// </summary>
        private SyncProject Project { get { return MainForm.Project; } }

        #region SyncPairs
        private SyncPairs SyncPairs { get { return Project.SyncPairs; } }

        /// <summary>
        /// Get the selected pair.
        /// </summary>
        public SyncPair SyncPair
        {
            // The selected pair lives only in the combo; reading or writing this property goes
            // straight through to cmbPairs.SelectedSyncPair.
            get { return cmbPairs.SelectedSyncPair; }
            set { cmbPairs.SelectedSyncPair = value; }
        }
        #endregion

        /// <summary>
        /// The sync history of the project.
        /// </summary>
        internal SyncHistory History { get { return Project.History; } }

        #region Overrides
        /// <summary>
        /// Clear the contents of the form.
        /// </summary>
        public override void Clear()
        {
            // Unbinds both trees and drops the cached run pair and history tree, so no data from
            // the old project is drawn or used by Undo afterwards.
            base.Clear();
            vtJobs.DataSource = null;
            cmbPairs.SyncPairs = null;
            vtHistory.DataSource = null;
            _RunPair = null;
            _HistoryTree = null;
        }

        /// <summary>
        /// Fill in the form as it is shown.
        /// </summary>
        protected override void OnSwitchedTo()
        {
            // The runs are reloaded each time the form is shown, so a run finished while another
            // form was active shows up here.
            base.OnSwitchedTo();
            ListRuns();
            vtJobs.Focus();
        }

        /// <summary>
        /// Set the options as they may have changed.
        /// </summary>
        protected override void OnSetOptions()
        {
            base.OnSetOptions();
            // View Archive is enabled only when a history row is selected and that row is a file
            // rather than a folder.
            miViewArchive.Enabled = SelectedFile != null && SelectedFile.Value.Item.File;
        }

        public override void ShowStatus()
        {
            base.ShowStatus();
            // After the base status, the status bar is overwritten with the selected file's path,
            // or cleared when nothing is selected.
            ShowSelectedFile();
        }

        #endregion

        #region Runs and Jobs
        #region List
        /// <summary>
        /// Get the list of Runs and display the jobs for the first one.
        /// </summary>
        private void ListRuns()
        {
            // Busy is switched off in the finally block even if binding or filling the combo
            // throws.
            AppStatus.BusyOn("Retrieving History...");
            try
            {
                // The jobs tree gets its runs from vtJobs_GetChildren, which returns History.Runs
                // for the root row.
                vtJobs.DataSource = History.Runs;
                // With runs present the first one is selected; FillPairsCombo runs here as well as
                // from vtJobs_SelectionChanged, and with no runs it clears the combo and returns
                // because SelectedRun is null.
                if (History.Runs.Count > 0)
                    SelectedRun = History.Runs[0];
                FillPairsCombo();
            }
            finally { AppStatus.BusyOff(); }
        }

        /// <summary>
        /// Redraws the job rows with fresh values from vtJobs_GetCellData and then refreshes the
        /// form options.
        /// </summary>
        private void RefreshJobsDisplay()
        {
            vtJobs.UpdateRows();
            SetOptions();
        }
        #endregion

        #region Selection
        /// <summary>
        /// Run on the focused row, which can differ from the selected run; null when no row has
        /// focus.
        /// </summary>
        private SyncRun FocusedRun
        {
            get
            {
                if (vtJobs.FocusRow == null)
                    return null;
                else
                    return (SyncRun)vtJobs.FocusRow.Item;
            }
        }

        /// <summary>
        /// Run selected in vtJobs; vtJobs is single-select, so this is the one run whose pairs the
        /// combo shows.
        /// </summary>
        private SyncRun SelectedRun
        {
            get
            {
                return (SyncRun)vtJobs.SelectedItem;
            }
            set { vtJobs.SelectedItem = value; }
        }
        #endregion

        #region Job events
        /// <summary>
        /// Get the cell data for the job tree.
        /// </summary>
        private void vtJobs_GetCellData(object sender, Infralution.Controls.VirtualTree.GetCellDataEventArgs e)
        {
            // Each row item is a SyncRun, the only item type vtJobs_GetChildren hands to the tree.
            SyncRun sync = (SyncRun)e.Row.Item;
            if (e.Column == tcJobStarted)
                e.CellData.Value = sync.RunStarted.ToString();
            else if (e.Column == tcJobEnded)
                e.CellData.Value = sync.RunEnded.ToString();
            else if (e.Column == tcTimeTaken)
                e.CellData.Value = sync.RunTimeTakenDisplay;
            else if (e.Column == tcNoPairs)
                e.CellData.Value = sync.Pairs.Count;
            else if (e.Column == tcNoFiles)
                e.CellData.Value = sync.ItemsSuccessful;
            else if (e.Column == tcTransferredSize)
                e.CellData.Value = FileTools.BytesToDispStr(sync.ItemsTransferredSize);
            else if (e.Column == tcKBPerSecond)
                e.CellData.Value = FileTools.BytesToKBStr((long)sync.BytesPerSecond);
        }

        /// <summary>
        /// Get the children of a job.
        /// </summary>
        private void vtJobs_GetChildren(object sender, Infralution.Controls.VirtualTree.GetChildrenEventArgs e)
        {
            // Only the root row has children, so every run is one flat top-level row (the root row
            // itself is hidden by ShowRootRow = false).
            if (e.Row.Level != 0)
                return;
            e.Children = History.Runs;
        }

        /// <summary>
        /// Get the row data for a job.
        /// </summary>
        private void vtJobs_GetRowData(object sender, Infralution.Controls.VirtualTree.GetRowDataEventArgs e)
        {
            if (e.Row.Item == null)
                return;
            _ = (SyncRun)e.Row.Item;
        }

        /// <summary>
        /// User selected different job entry, get the pairs for it.
        /// </summary>
        private void vtJobs_SelectionChanged(object sender, EventArgs e)
        {
            FillPairsCombo();
        }

        /// <summary>
        /// Reset the combo display
        /// </summary>
        private void FillPairsCombo()
        {
            // The combo is emptied first so that a missing run or a run without known pairs leaves
            // it blank.
            cmbPairs.SyncPairs = null;

            if (SelectedRun == null)
                return;

            List<SyncPair> pairs = new List<SyncPair>();
            List<SyncRunPair> runPairs = new List<SyncRunPair>();
            foreach (SyncRunPair runPair in SelectedRun.Pairs)
            {
                // Run pairs whose id no longer maps to a pair in the project are skipped, so the
                // combo can hold fewer entries than the run has pairs; for example a run with
                // three pairs, one since removed, gives a combo of two.
                SyncPair syncPair = SyncPairs.PairById(runPair.SyncPairId);
                if (syncPair != null)
                {
                    pairs.Add(syncPair);
                    runPairs.Add(runPair);
                }
            }
            cmbPairs.SyncPairs = pairs;
            // The combo receives both lists so it can draw run data beside each pair. The run
            // pairs are the ones kept above, index for index with the combo's pairs.
            cmbPairs.SyncRunPairs = runPairs;

            if (pairs.Count > 0)
            {
                // The first pair is chosen and its run record is looked up at once, so _RunPair
                // matches the combo right after filling.
                SyncPair = pairs[0];
                _RunPair = RunPairFor(SyncPair);
            }
            else
            {
                _RunPair = null;
                // With no known pairs the history tree is unbound, so rows from an earlier run are
                // not left on show.
                this.vtHistory.DataSource = null;
            }
        }
        #endregion

        #region Pair Combo box events
        /// <summary>
        /// User changed the pair selection, get the history tree for it.
        /// </summary>
        private void cmbPairs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The run pair is found by the chosen pair, as combo indexes may not match the run's
            // pairs.
            _RunPair = RunPairFor(SyncPair);
            // Needs a non-null _RunPair, since InitHistoryTree reads its HistoryTree straight
            // away.
            InitHistoryTree();
        }

        /// <summary>
        /// Walks SelectedRun.Pairs and returns the first run pair whose id resolves, through the
        /// project's pairs, to the given pair compared with ==; returns null when none does. A
        /// selected run is required, because SelectedRun.Pairs is read without a check.
        /// </summary>
        private SyncRunPair RunPairFor(SyncPair syncPair)
        {
            foreach (SyncRunPair runPair in SelectedRun.Pairs)
            {
                if (SyncPairs.PairById(runPair.SyncPairId) == syncPair)
                    return runPair;
            }
            return null;
        }
        #endregion

        #region History Tree
        /// <summary>
        /// Initialise the history tree for a particular pair.
        /// </summary>
        private void InitHistoryTree()
        {
            // Busy is cleared in finally, and SetOptions runs after it so the options are
            // refreshed once the tree is bound.
            AppStatus.BusyOn("Building History tree...");
            try
            {
                _HistoryTree = _RunPair.HistoryTree;
                // The primary side is set on the tree before binding; vtHistory_GetCellData reads
                // the same PrimaryFileNameSide from the pair to choose the name shown.
                vtHistory.PrimarySide = SyncPair.PrimaryFileNameSide;
                vtHistory.DataSource = _HistoryTree;
                // ExpandChildren is called only when a tree exists, so a run pair without history
                // leaves an empty, unbound tree.
                if (_HistoryTree != null)
                    vtHistory.RootRow.ExpandChildren(true);
            }
            finally { AppStatus.BusyOff(); }
            SetOptions();
        }

        /// <summary>
        /// Refresh the display to show any changes in selection.
        /// </summary>
        private void RefreshSyncDisplay()
        {
            // Redraws the history rows with current cell data and refreshes options, as after a
            // selection change.
            vtHistory.UpdateRows();
            SetOptions();
        }
        #endregion

        #region Selection
        /// <summary>
        /// History item on the focused row of vtHistory, or null when no row has focus.
        /// </summary>
        private HistoryTree FocusedFile
        {
            get
            {
                if (vtHistory.FocusRow == null)
                    return null;
                else
                    return (HistoryTree)vtHistory.FocusRow.Item;
            }
        }

        /// <summary>
        /// Selected history item; the Undo, ViewArchive, status and path members all read this one
        /// row.
        /// </summary>
        private HistoryTree SelectedFile
        {
            get { return (HistoryTree)vtHistory.SelectedItem; }
            set { vtHistory.SelectedItem = value; }
        }

        /// <summary>
        /// Yields each selected history item in turn, cast to HistoryTree, without copying the
        /// selection into a list.
        /// </summary>
        private IEnumerable<HistoryTree> GetSelectedFiles()
        {
            foreach (HistoryTree fi in vtHistory.SelectedItems)
                yield return fi;
        }

        public int SelectedFilesCount { get { return vtHistory.SelectedItems.Count; } }

        /// <summary>
        /// True only when a row is selected and it is a file; a folder row or no selection gives
        /// false.
        /// </summary>
        public bool HaveSelectedFileOnly
        {
            get
            {
                HistoryTree hi = SelectedFile;
                if (hi == null)
                    return false;
                return (hi.Value.Item.File);
            }
        }

        /// <summary>
        /// Both flags are bools, so &amp; gives the same result as &amp;&amp;; true only for a
        /// selected file row that was archived.
        /// </summary>
        public bool HaveSelectedFileArchived
        {
            get
            {
                HistoryTree hi = SelectedFile;
                if (hi == null)
                    return false;
                return (hi.Value.Item.File & hi.Value.Archived);
            }
        }

        /// <summary>
        /// Full left path: the left location's root directory joined with the selected item's left
        /// path; a selected row is required.
        /// </summary>
        private string SelectedLeftFileName
        {
            get
            {
                return FileTools.CombinePath(SyncPair.LeftSyncLocation.FileSystem.RootDirectory, SelectedFile.LeftPath(false));
            }
        }

        /// <summary>
        /// Full right path, built the same way from the right location's root and the item's right
        /// path.
        /// </summary>
        private string SelectedRightFileName
        {
            get
            {
                return FileTools.CombinePath(SyncPair.RightSyncLocation.FileSystem.RootDirectory, SelectedFile.RightPath(false));
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Get the cell data for a cell.
        /// </summary>
        private void vtHistory_GetCellData(object sender, Infralution.Controls.VirtualTree.GetCellDataEventArgs e)
        {
            // Every row item is a HistoryTree node; the columns read the node's recorded action,
            // archived flag and item details.
            HistoryTree hi = (HistoryTree)e.Row.Item;

            if (e.Column == tcName)
                e.CellData.Value = hi.Value.Item.GetFileName(SyncPair.PrimaryFileNameSide);
            else if (e.Column == tcAction)
            {
                e.CellData.Value = hi.Value.Action;
                // The action and archived cells are always allowed to show a tooltip;
                // vtHistory_BeforeShowToolTip supplies the text.
                e.CellData.AlwaysDisplayToolTip = true;
            }
            else if (e.Column == tcLeftModified)
                e.CellData.Value = hi.Value.Item.LeftLastWriteTimeLocalDisplay;
            else if (e.Column == tcModifiedSign)
                e.CellData.Value = hi.Value.Item.LastWriteTimeSign;
            else if (e.Column == tcRightModified)
                e.CellData.Value = hi.Value.Item.RightLastWriteTimeLocalDisplay;
            else if (e.Column == tcLeftSize)
                e.CellData.Value = hi.Value.Item.LeftSizeDisplay;
            else if (e.Column == tcSizeSign)
                e.CellData.Value = hi.Value.Item.SizeSign;
            else if (e.Column == tcRightSize)
                e.CellData.Value = hi.Value.Item.RightSizeDisplay;
            else if (e.Column == tcArchived)
            {
                e.CellData.Value = hi.Value.Archived;
                e.CellData.AlwaysDisplayToolTip = true;
            }
        }

        /// <summary>
        /// Get the parent of a file/folder item.
        /// </summary>
        private void vtHistory_GetParent(object sender, Infralution.Controls.VirtualTree.GetParentEventArgs e)
        {
            HistoryTree hi = (HistoryTree)e.Item;
            // Parent and child links come straight from the HistoryTree nodes, so the tree's shape
            // matches the history data.
            e.Parent = hi.Parent;
        }

        /// <summary>
        /// Get the children of a folder item.
        /// </summary>
        private void vtHistory_GetChildren(object sender, Infralution.Controls.VirtualTree.GetChildrenEventArgs e)
        {
            HistoryTree hi = (HistoryTree)e.Row.Item;
            e.Children = hi.Children;
        }


        /// <summary>
        /// Get the row data for a row.
        /// </summary>
        private void vtHistory_GetRowData(object sender, Infralution.Controls.VirtualTree.GetRowDataEventArgs e)
        {
        }

        /// <summary>
        /// Selection changed in the rows, reset status bar etc.
        /// </summary>
        private void vtHistory_SelectionChanged(object sender, EventArgs e)
        {
            // A new selection changes which menu items apply, so the options are refreshed each
            // time.
            SetOptions();
        }
        #endregion

        /// <summary>
        /// Show tooltip for the action or archived fields.
        /// </summary>
        private void vtHistory_BeforeShowToolTip(object Sender, TORTALIX.WinTree.AdvancedVirtualTreeBeforeShowToolTipEventArgs e)
        {
            // Nothing is shown for an empty hover or for columns other than action and archived.
            HistoryTree hi = (HistoryTree)vtHistory.HoveredItem;
            if (hi != null)
            {
                if (vtHistory.HoveredColumn == tcAction)
                {
                    // Rows with no action get no action tooltip.
                    if (hi.Value.Action != SyncActionType.None)
                    {
                        _ShowListToolTip = true;
                        try
                        {
                            // The tooltip is placed 10 pixels right of and below the cursor.
                            Point p = Cursor.Position;
                            p.Offset(new Point(10, 10));
                            _ListToolTipTitle = "Action";
                            _ListToolTipText = hi.Value.ActionNotes;
                            // The flag is set just before this call and reset in finally, so only
                            // this call can get past the cancel check in
                            // sttList_BeforeTooltipDisplay.
                            sttList.ShowTooltip(vtHistory, p);
                        }
                        finally { _ShowListToolTip = false; }
                    }
                }
                else if (vtHistory.HoveredColumn == tcArchived)
                {
                    string s = hi.Value.ArchivedNotes;
                    // An archived tooltip is shown only when there are archive notes, that is when
                    // the notes are not the empty string.
                    if (s != String.Empty)
                    {
                        _ShowListToolTip = true;
                        try
                        {
                            Point p = Cursor.Position;
                            p.Offset(new Point(10, 10));
                            _ListToolTipTitle = "Archived";
                            _ListToolTipText = s;
                            sttList.ShowTooltip(vtHistory, p);
                        }
                        finally { _ShowListToolTip = false; }
                    }
                }
            }
            // The tree's own tooltip is always suppressed; any tooltip comes from sttList above.
            e.CanShowToolTip = false;
        }

        /// <summary>
        /// Hide list items tooltip.
        /// </summary>
        private void vtHistory_BeforeHideToolTip(object sender, EventArgs e)
        {
            // Hides the list tooltip whenever the tree would hide its own.
            sttList.HideTooltip();
        }

        #region Status
        /// <summary>
        /// Show the selected file in the status bar.
        /// </summary>
        private void ShowSelectedFile()
        {
            // The path is given for the pair's primary name side, matching the name column in the
            // history tree.
            if (SelectedFile != null)
                MainForm.SetStatusMessage(SelectedFile.FilePath(SyncPair.PrimaryFileNameSide, false));
            else
                MainForm.SetStatusMessage(String.Empty);
        }
        #endregion

        /// <summary>
        /// Initialise the tooltip.
        /// </summary>
        private void sttList_BeforeTooltipDisplay(object sender, DevComponents.DotNetBar.SuperTooltipEventArgs e)
        {
            // Tooltips not started by vtHistory_BeforeShowToolTip are cancelled; the header and
            // body are still filled from the stored fields.
            if (!_ShowListToolTip)
                e.Cancel = true;
            e.TooltipInfo.HeaderText = _ListToolTipTitle;
            e.TooltipInfo.BodyText = _ListToolTipText;
        }
        #endregion

        #region Operations
        #region View Archive
        /// <summary>
        /// Does nothing without a selected file row. A file present on both sides makes the user
        /// pick one side, with both-sides not offered, and cancelling the dialog ends the call; the
        /// chosen side's full path is then passed to MainForm.ViewArchive with true for left and
        /// false for right.
        /// </summary>
        internal void ViewArchive()
        {
            HistoryTree hi = SelectedFile;
            if (hi == null)
                return;
            if (!hi.Value.Item.File)
                return;

            Side side = hi.Value.Item.Side;
            // Get side to use
            if (side == Side.Both)
            {
                SideForm frm = new SideForm();
                frm.Prompt = "Which side to view archive?";
                frm.LeftPath = SelectedLeftFileName;
                frm.RightPath = SelectedRightFileName;
                frm.AllowBoth = false;
                if (frm.ShowDialog() != DialogResult.OK)
                    return;
                side = frm.SideSelected;
            }

            switch (side)
            {
                case Side.Left:
                    MainForm.ViewArchive(SyncPair, true, SelectedLeftFileName);
                    break;
                case Side.Right:
                    MainForm.ViewArchive(SyncPair, false, SelectedRightFileName);
                    break;
                // Any side other than Left or Right reaching this point throws.
                default: throw new Exception("Unknown side for view archive!");
            }
        }
        #endregion

        #region Undo
        /// <summary>
        /// Restores the selected archived file from its revision archive on the side or sides that
        /// the recorded action overwrote or deleted. Each step can end the call: no file row, not
        /// archived, no connection, archive missing, revision not found, or the user declining;
        /// nothing is extracted until every check has passed and the user has confirmed.
        /// </summary>
        internal void Undo()
        {
            HistoryTree hi = SelectedFile;
            if (hi == null)
                return;
            if (!hi.Value.Item.File)
                return;
            if (!hi.Value.Archived)
                return;

            // Left is restored when right was copied over left, or when a delete hit the left side
            // or both sides; right follows the mirror rule. For example, Delete with Side.Both
            // sets both, CopyLeftToRight sets right only, and any other action sets neither and
            // throws.
            bool useLeft = (hi.Value.Action == SyncActionType.CopyRightToLeft ||
                (hi.Value.Action == SyncActionType.Delete &&
                (hi.Value.Item.Side == Side.Left || hi.Value.Item.Side == Side.Both)));
            bool useRight = (hi.Value.Action == SyncActionType.CopyLeftToRight ||
                (hi.Value.Action == SyncActionType.Delete &&
                (hi.Value.Item.Side == Side.Right || hi.Value.Item.Side == Side.Both)));

            if (!useLeft && !useRight)
                throw new Exception("Undo not supported for action");

            // Archive settings are initialised before any archive file name is built below.
            SyncPair.InitFileSystemArchiveSettings();

            string leftFileName = SelectedLeftFileName;
            string rightFileName = SelectedRightFileName;
            GenericFileSystem leftFileSystem = SyncPair.LeftSyncLocation.FileSystem;
            GenericFileSystem rightFileSystem = SyncPair.RightSyncLocation.FileSystem;

            // Both archive names and archives are built even when only one side will be used; only
            // the sides in use are read.
            string leftArchiveName = leftFileSystem.GetArchiveFileName(leftFileName);
            string rightArchiveName = rightFileSystem.GetArchiveFileName(rightFileName);

            RevisionArchive leftArchive = new RevisionArchive(leftArchiveName);
            RevisionArchive rightArchive = new RevisionArchive(rightArchiveName);

            // The item's recorded last-write times are the stamps looked for among the archive's
            // revisions.
            DateTime leftOriginal = hi.Value.Item.LeftInfo.LastWriteTimeLocal;
            DateTime rightOriginal = hi.Value.Item.RightInfo.LastWriteTimeLocal;

            // Try to connect
            if (useLeft && !leftFileSystem.Connected)
            {
                Prompt.Error("Failed to connect to left source.");
                return;
            }

            if (useRight && !rightFileSystem.Connected)
            {
                Prompt.Error("Failed to connect to right source.");
                return;
            }

            // -1 marks that no archived revision with the matching stamp has been found yet.
            int leftIndex = -1;
            int rightIndex = -1;

            // MainForm.FileExists checks the archive file itself, not the synced file.
            if (useLeft && !MainForm.FileExists(leftArchiveName))
            {
                Prompt.Error("Archive for file\r\n\r\n    " + leftFileName + "\r\n\r\nnot found.\r\n\r\nArchived file:\r\n\r\n    " + leftArchiveName);
                return;
            }

            if (useRight && !MainForm.FileExists(rightArchiveName))
            {
                Prompt.Error("Archive for file\r\n\r\n    " + rightFileName + "\r\n\r\nnot found.\r\n\r\nArchived file:\r\n\r\n    " + rightArchiveName);
                return;
            }

            if (useLeft)
            {
                AppStatus.BusyOn("Scanning left archive...");
                try
                {
                    // Find the left modified time in archive
                    leftArchive.ReadArchive();
                    // The loop has no break, so when several revisions match the stamp the last
                    // one in Revisions order wins.
                    foreach (RevisionArchiveItem ri in leftArchive.Revisions)
                    {
                        if (FileTools.EqualFileStamp(ri.FileModified, leftOriginal))
                            leftIndex = ri.Index;
                    }
                }
                finally { AppStatus.BusyOff(); }
            }

            if (useRight)
            {
                AppStatus.BusyOn("Scanning right archive...");
                try
                {
                    // Find the right modified time in archive
                    rightArchive.ReadArchive();
                    foreach (RevisionArchiveItem ri in rightArchive.Revisions)
                    {
                        if (FileTools.EqualFileStamp(ri.FileModified, rightOriginal))
                            rightIndex = ri.Index;
                    }
                }
                finally { AppStatus.BusyOff(); }
            }

            // A missing left revision ends the undo when only left was wanted; when right is also
            // wanted the user may go on with right only. For example, Delete on both sides with a
            // right match but no left match asks "Undo for the right file only?" and, on yes,
            // clears useLeft.
            if (useLeft && leftIndex == -1)
            {
                if (!useRight)
                {
                    Prompt.Error("Overwritten time " + leftOriginal.ToString() + " not found in left archive.\r\n\r\nThe file may have been manually modified. Undo not possible.");
                    return;
                }

                if (Prompt.Confirm("Overwritten time " + leftOriginal.ToString() + " not found in left archive.\r\n\r\nThe file may have been manually modified. Undo not possible.\r\n\r\nUndo for the right file only?"))
                    useLeft = false;
                else
                    return;
            }

            // Same handling for a missing right revision; by now useLeft may already have been
            // cleared above.
            if (useRight && rightIndex == -1)
            {
                if (!useLeft)
                {
                    Prompt.Error("Overwritten time " + rightOriginal.ToString() + " not found in right archive.\r\n\r\nThe file may have been manually modified. Undo not possible.");
                    return;
                }

                if (Prompt.Confirm("Overwritten time " + rightOriginal.ToString() + " not found in right archive.\r\n\r\nThe file may have been manually modified. Undo not possible.\r\n\r\nUndo for the left file only?"))
                    useRight = false;
                else
                    return;
            }

            // The final confirmation lists exactly the files still marked for undo.
            if (useLeft && useRight)
            {
                if (!Prompt.Confirm("Undo the following files?\r\n" + leftFileName + "\r\n" + rightFileName + "\r\n\r\nThis operation cannot be undone.", false))
                    return;
            }
            else if (useLeft)
            {
                if (!Prompt.Confirm("Undo the following file?\r\n" + leftFileName + "\r\n\r\nThis operation cannot be undone.", false))
                    return;
            }
            else if (useRight)
            {
                if (!Prompt.Confirm("Undo the following file?\r\n" + rightFileName + "\r\n\r\nThis operation cannot be undone.", false))
                    return;
            }

            if (useLeft)
            {
                AppStatus.BusyOn("Extracting left file...");
                try
                {
                    // Extracts the revision found at leftIndex over the left file; busy is cleared
                    // even if extraction throws.
                    leftFileSystem.ExtractArchive(leftFileName, leftIndex);
                }
                finally { AppStatus.BusyOff(); }
                // The explorer is told of the change after each extracted file.
                MainForm.ExplorerChanged();
            }

            if (useRight)
            {
                AppStatus.BusyOn("Extracting right file...");
                try
                {
                    rightFileSystem.ExtractArchive(rightFileName, rightIndex);
                }
                finally { AppStatus.BusyOff(); }
                MainForm.ExplorerChanged();
            }
            // Reached only after every chosen side has been extracted.
            Prompt.Info("Undo completed.", true);
        }
        #endregion
        #endregion

        #region Menu events
        /// <summary>
        /// Display the archive for the selected file.
        /// </summary>
        private void miViewArchive_Click(object sender, EventArgs e)
        {
            // No operation starts while a busy section is open.
            if (AppStatus.Busy)
                return;
            ViewArchive();
        }

        /// <summary>
        /// Undo the sync operation on the selected file.
        /// </summary>
        private void miUndo_Click(object sender, EventArgs e)
        {
            // Same busy guard as View Archive, so an undo never starts during a scan or
            // extraction.
            if (AppStatus.Busy)
                return;
            Undo();
        }
        #endregion

        /// <summary>
        /// Show the quick start help.
        /// </summary>
        private void lnkQuickStartGuide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the quick start guide through the main form.
            MainForm.ShowQuickStart();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components held in the designer container are disposed only on an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the tree, combo, tooltip, menu and link events to the
        /// handlers above. vtJobs is single-select, which SelectedRun relies on, and vtHistory's
        /// context menu carries the View Archive and Undo items.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vtHistory = new TorteNor.HistoryDisplayTree();
            this.tcName = new Infralution.Controls.VirtualTree.Column();
            this.tcAction = new Infralution.Controls.VirtualTree.Column();
            this.tcLeftModified = new Infralution.Controls.VirtualTree.Column();
            this.tcModifiedSign = new Infralution.Controls.VirtualTree.Column();
            this.tcRightModified = new Infralution.Controls.VirtualTree.Column();
            this.tcLeftSize = new Infralution.Controls.VirtualTree.Column();
            this.tcSizeSign = new Infralution.Controls.VirtualTree.Column();
            this.tcRightSize = new Infralution.Controls.VirtualTree.Column();
            this.tcArchived = new Infralution.Controls.VirtualTree.Column();
            this.cmsFile = new TORTALIX.WinControls.AdvancedContextMenuStrip();
            this.miViewArchive = new System.Windows.Forms.ToolStripMenuItem();
            this.miUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.cmbPairs = new TorteNor.SyncPairsComboBox();
            this.labHistory = new TORTALIX.WinControls.AdvancedLabel();
            this.vtJobs = new TORTALIX.WinTree.AdvancedVirtualTree();
            this.tcJobStarted = new Infralution.Controls.VirtualTree.Column();
            this.tcJobEnded = new Infralution.Controls.VirtualTree.Column();
            this.tcTimeTaken = new Infralution.Controls.VirtualTree.Column();
            this.tcNoPairs = new Infralution.Controls.VirtualTree.Column();
            this.tcNoFiles = new Infralution.Controls.VirtualTree.Column();
            this.tcTransferredSize = new Infralution.Controls.VirtualTree.Column();
            this.tcKBPerSecond = new Infralution.Controls.VirtualTree.Column();
            this.splMain = new TORTALIX.WinControls.AdvancedSplitContainer();
            this.labDesc = new TORTALIX.WinControls.AdvancedLabel();
            this.sttList = new DevComponents.DotNetBar.SuperTooltip();
            this.lnkQuickStartGuide = new TORTALIX.WinControls.AdvancedLinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.vtHistory)).BeginInit();
            this.cmsFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vtJobs)).BeginInit();
            this.splMain.Panel1.SuspendLayout();
            this.splMain.Panel2.SuspendLayout();
            this.splMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // vtHistory
            // 
            this.vtHistory.AllowDrop = true;
            this.vtHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vtHistory.Columns.Add(this.tcName);
            this.vtHistory.Columns.Add(this.tcAction);
            this.vtHistory.Columns.Add(this.tcLeftModified);
            this.vtHistory.Columns.Add(this.tcModifiedSign);
            this.vtHistory.Columns.Add(this.tcRightModified);
            this.vtHistory.Columns.Add(this.tcLeftSize);
            this.vtHistory.Columns.Add(this.tcSizeSign);
            this.vtHistory.Columns.Add(this.tcRightSize);
            this.vtHistory.Columns.Add(this.tcArchived);
            this.vtHistory.ContextMenuStrip = this.cmsFile;
            this.vtHistory.Location = new System.Drawing.Point(0, 60);
            this.vtHistory.Name = "vtHistory";
            this.vtHistory.SaveColumnDetails = true;
            this.vtHistory.Size = new System.Drawing.Size(774, 272);
            this.vtHistory.StyleTemplate = Infralution.Controls.VirtualTree.StyleTemplate.Vista;
            this.sttList.SetSuperTooltip(this.vtHistory, new DevComponents.DotNetBar.SuperTooltipInfo("", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
            this.vtHistory.SuppressBindingExceptions = false;
            this.vtHistory.TabIndex = 11;
            this.vtHistory.BeforeShowToolTip += new TORTALIX.WinTree.AdvancedVirtualTree.BeforeShowToolTipEventHandler(this.vtHistory_BeforeShowToolTip);
            this.vtHistory.BeforeHideToolTip += new System.EventHandler(this.vtHistory_BeforeHideToolTip);
            this.vtHistory.GetRowData += new Infralution.Controls.VirtualTree.GetRowDataHandler(this.vtHistory_GetRowData);
            this.vtHistory.GetCellData += new Infralution.Controls.VirtualTree.GetCellDataHandler(this.vtHistory_GetCellData);
            this.vtHistory.GetChildren += new Infralution.Controls.VirtualTree.GetChildrenHandler(this.vtHistory_GetChildren);
            this.vtHistory.GetParent += new Infralution.Controls.VirtualTree.GetParentHandler(this.vtHistory_GetParent);
            this.vtHistory.SelectionChanged += new System.EventHandler(this.vtHistory_SelectionChanged);
            // 
            // tcName
            // 
            this.tcName.Caption = "";
            this.tcName.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
            this.tcName.Movable = false;
            this.tcName.Name = "tcName";
            this.tcName.Sortable = false;
            this.tcName.Width = 200;
            // 
            // tcAction
            // 
            this.tcAction.Caption = "Action";
            this.tcAction.Movable = false;
            this.tcAction.Name = "tcAction";
            this.tcAction.Sortable = false;
            this.tcAction.Width = 50;
            // 
            // tcLeftModified
            // 
            this.tcLeftModified.Caption = "";
            this.tcLeftModified.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
            this.tcLeftModified.Movable = false;
            this.tcLeftModified.Name = "tcLeftModified";
            this.tcLeftModified.Sortable = false;
            this.tcLeftModified.Width = 120;
            // 
            // tcModifiedSign
            // 
            this.tcModifiedSign.Caption = "";
            this.tcModifiedSign.CellStyle.HorzAlignment = System.Drawing.StringAlignment.Center;
            this.tcModifiedSign.Movable = false;
            this.tcModifiedSign.Name = "tcModifiedSign";
            this.tcModifiedSign.Sortable = false;
            this.tcModifiedSign.Width = 30;
            // 
            // tcRightModified
            // 
            this.tcRightModified.Caption = "";
            this.tcRightModified.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
            this.tcRightModified.Movable = false;
            this.tcRightModified.Name = "tcRightModified";
            this.tcRightModified.Sortable = false;
            this.tcRightModified.Width = 120;
            // 
            // tcLeftSize
            // 
            this.tcLeftSize.Caption = "";
            this.tcLeftSize.CellStyle.HorzAlignment = System.Drawing.StringAlignment.Far;
            this.tcLeftSize.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Far;
            this.tcLeftSize.Movable = false;
            this.tcLeftSize.Name = "tcLeftSize";
            this.tcLeftSize.Sortable = false;
            // 
            // tcSizeSign
            // 
            this.tcSizeSign.Caption = "";
            this.tcSizeSign.CellStyle.HorzAlignment = System.Drawing.StringAlignment.Center;
            this.tcSizeSign.Movable = false;
            this.tcSizeSign.Name = "tcSizeSign";
            this.tcSizeSign.Sortable = false;
            this.tcSizeSign.Width = 30;
            // 
            // tcRightSize
            // 
            this.tcRightSize.Caption = "";
            this.tcRightSize.CellStyle.HorzAlignment = System.Drawing.StringAlignment.Far;
            this.tcRightSize.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Far;
            this.tcRightSize.Movable = false;
            this.tcRightSize.Name = "tcRightSize";
            this.tcRightSize.Sortable = false;
            // 
            // tcArchived
            // 
            this.tcArchived.Caption = "Archived";
            this.tcArchived.CellStyle.HorzAlignment = System.Drawing.StringAlignment.Center;
            this.tcArchived.Movable = false;
            this.tcArchived.Name = "tcArchived";
            this.tcArchived.Sortable = false;
            this.tcArchived.Width = 50;
            // 
            // cmsFile
            // 
            this.cmsFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miViewArchive,
            this.miUndo});
            this.cmsFile.Name = "cmsFile";
            this.cmsFile.Size = new System.Drawing.Size(167, 48);
            // 
            // miViewArchive
            // 
            this.miViewArchive.Image = global::TorteNor.Properties.Resources.ViewArchive16;
            this.miViewArchive.Name = "miViewArchive";
            this.miViewArchive.Size = new System.Drawing.Size(166, 22);
            this.miViewArchive.Text = "";
            this.miViewArchive.Click += new System.EventHandler(this.miViewArchive_Click);
            // 
            // miUndo
            // 
            this.miUndo.Image = global::TorteNor.Properties.Resources.Undo16;
            this.miUndo.Name = "miUndo";
            this.miUndo.Size = new System.Drawing.Size(166, 22);
            this.miUndo.Text = "";
            this.miUndo.Click += new System.EventHandler(this.miUndo_Click);
            // 
            // cmbPairs
            // 
            this.cmbPairs.CustomSyncLogic = null;
            this.cmbPairs.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmbPairs.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbPairs.DropDownHeight = 500;
            this.cmbPairs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPairs.IntegralHeight = false;
            this.cmbPairs.ItemHeight = 48;
            this.cmbPairs.Location = new System.Drawing.Point(0, 0);
            this.cmbPairs.Name = "cmbPairs";
            this.cmbPairs.SelectedSyncPair = null;
            this.cmbPairs.Size = new System.Drawing.Size(774, 54);
            this.cmbPairs.SyncPairs = null;
            this.cmbPairs.SyncRunPairs = null;
            this.cmbPairs.TabIndex = 10;
            this.cmbPairs.SelectedIndexChanged += new System.EventHandler(this.cmbPairs_SelectedIndexChanged);
            // 
            // labHistory
            // 
            this.labHistory.AutoSize = true;
            this.labHistory.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labHistory.Location = new System.Drawing.Point(4, 9);
            this.labHistory.Name = "labHistory";
            this.labHistory.Size = new System.Drawing.Size(57, 16);
            this.labHistory.TabIndex = 9;
            this.labHistory.Text = "";
            // 
            // vtJobs
            // 
            this.vtJobs.AllowDrop = true;
            this.vtJobs.AllowMultiSelect = false;
            this.vtJobs.Columns.Add(this.tcJobStarted);
            this.vtJobs.Columns.Add(this.tcJobEnded);
            this.vtJobs.Columns.Add(this.tcTimeTaken);
            this.vtJobs.Columns.Add(this.tcNoPairs);
            this.vtJobs.Columns.Add(this.tcNoFiles);
            this.vtJobs.Columns.Add(this.tcTransferredSize);
            this.vtJobs.Columns.Add(this.tcKBPerSecond);
            this.vtJobs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vtJobs.Location = new System.Drawing.Point(0, 0);
            this.vtJobs.Name = "vtJobs";
            this.vtJobs.SaveColumnDetails = true;
            this.vtJobs.ShowRootRow = false;
            this.vtJobs.Size = new System.Drawing.Size(774, 175);
            this.vtJobs.StyleTemplate = Infralution.Controls.VirtualTree.StyleTemplate.Vista;
            this.vtJobs.SuppressBindingExceptions = false;
            this.vtJobs.TabIndex = 12;
            this.vtJobs.GetRowData += new Infralution.Controls.VirtualTree.GetRowDataHandler(this.vtJobs_GetRowData);
            this.vtJobs.GetCellData += new Infralution.Controls.VirtualTree.GetCellDataHandler(this.vtJobs_GetCellData);
            this.vtJobs.GetChildren += new Infralution.Controls.VirtualTree.GetChildrenHandler(this.vtJobs_GetChildren);
            this.vtJobs.SelectionChanged += new System.EventHandler(this.vtJobs_SelectionChanged);
            // 
            // tcJobStarted
            // 
            this.tcJobStarted.Caption = "";
            this.tcJobStarted.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
            this.tcJobStarted.Movable = false;
            this.tcJobStarted.Name = "tcJobStarted";
            this.tcJobStarted.Sortable = false;
            this.tcJobStarted.Width = 150;
            // 
            // tcJobEnded
            // 
            this.tcJobEnded.Caption = "";
            this.tcJobEnded.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
            this.tcJobEnded.Movable = false;
            this.tcJobEnded.Name = "tcJobEnded";
            this.tcJobEnded.Sortable = false;
            this.tcJobEnded.Width = 150;
            // 
            // tcTimeTaken
            // 
            this.tcTimeTaken.Caption = "";
            this.tcTimeTaken.CellStyle.HorzAlignment = System.Drawing.StringAlignment.Far;
            this.tcTimeTaken.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Far;
            this.tcTimeTaken.Movable = false;
            this.tcTimeTaken.Name = "tcTimeTaken";
            this.tcTimeTaken.Sortable = false;
            this.tcTimeTaken.Width = 80;
            // 
            // tcNoPairs
            // 
            this.tcNoPairs.Caption = "";
            this.tcNoPairs.CellStyle.HorzAlignment = System.Drawing.StringAlignment.Far;
            this.tcNoPairs.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Far;
            this.tcNoPairs.Movable = false;
            this.tcNoPairs.Name = "tcNoPairs";
            this.tcNoPairs.Sortable = false;
            // 
            // tcNoFiles
            // 
            this.tcNoFiles.Caption = "";
            this.tcNoFiles.CellStyle.HorzAlignment = System.Drawing.StringAlignment.Far;
            this.tcNoFiles.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Far;
            this.tcNoFiles.Movable = false;
            this.tcNoFiles.Name = "tcNoFiles";
            this.tcNoFiles.Sortable = false;
            this.tcNoFiles.Width = 150;
            // 
            // tcTransferredSize
            // 
            this.tcTransferredSize.Caption = "";
            this.tcTransferredSize.CellStyle.HorzAlignment = System.Drawing.StringAlignment.Far;
            this.tcTransferredSize.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Far;
            this.tcTransferredSize.Name = "tcTransferredSize";
            this.tcTransferredSize.Width = 150;
            // 
            // tcKBPerSecond
            // 
            this.tcKBPerSecond.Caption = "";
            this.tcKBPerSecond.CellStyle.HorzAlignment = System.Drawing.StringAlignment.Far;
            this.tcKBPerSecond.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Far;
            this.tcKBPerSecond.Name = "tcKBPerSecond";
            // 
            // splMain
            // 
            this.splMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splMain.Location = new System.Drawing.Point(4, 35);
            this.splMain.Name = "splMain";
            this.splMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splMain.Panel1
            // 
            this.splMain.Panel1.Controls.Add(this.vtJobs);
            // 
            // splMain.Panel2
            // 
            this.splMain.Panel2.Controls.Add(this.vtHistory);
            this.splMain.Panel2.Controls.Add(this.cmbPairs);
            this.splMain.Size = new System.Drawing.Size(774, 511);
            this.splMain.SplitterDistance = 175;
            this.splMain.TabIndex = 13;
            // 
            // labDesc
            // 
            this.labDesc.AutoSize = true;
            this.labDesc.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDesc.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labDesc.Location = new System.Drawing.Point(67, 9);
            this.labDesc.Name = "labDesc";
            this.labDesc.Size = new System.Drawing.Size(120, 16);
            this.labDesc.TabIndex = 14;
            this.labDesc.Text = "";
            // 
            // sttList
            // 
            this.sttList.CheckTooltipPosition = false;
            this.sttList.DefaultTooltipSettings = new DevComponents.DotNetBar.SuperTooltipInfo("", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray);
            this.sttList.IgnoreFormActiveState = true;
            this.sttList.LicenseKey = "YOUR-LICENSE-KEY";
            this.sttList.PositionBelowControl = false;
            this.sttList.BeforeTooltipDisplay += new DevComponents.DotNetBar.SuperTooltipEventHandler(this.sttList_BeforeTooltipDisplay);
            // 
            // lnkQuickStartGuide
            // 
            this.lnkQuickStartGuide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lnkQuickStartGuide.AutoSize = true;
            this.lnkQuickStartGuide.Location = new System.Drawing.Point(691, 12);
            this.lnkQuickStartGuide.Name = "lnkQuickStartGuide";
            this.lnkQuickStartGuide.Size = new System.Drawing.Size(87, 13);
            this.lnkQuickStartGuide.TabIndex = 22;
            this.lnkQuickStartGuide.TabStop = true;
            this.lnkQuickStartGuide.Text = "";
            this.lnkQuickStartGuide.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkQuickStartGuide_LinkClicked);
            // 
            // HistoryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(782, 555);
            this.Controls.Add(this.lnkQuickStartGuide);
            this.Controls.Add(this.labDesc);
            this.Controls.Add(this.labHistory);
            this.Controls.Add(this.splMain);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "HistoryForm";
            this.Text = "HistoryForm";
            ((System.ComponentModel.ISupportInitialize)(this.vtHistory)).EndInit();
            this.cmsFile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vtJobs)).EndInit();
            this.splMain.Panel1.ResumeLayout(false);
            this.splMain.Panel2.ResumeLayout(false);
            this.splMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Lower tree showing the chosen run pair's history of files and folders.
        /// </summary>
        private HistoryDisplayTree vtHistory;
        private Infralution.Controls.VirtualTree.Column tcName;
        private Infralution.Controls.VirtualTree.Column tcAction;
        private Infralution.Controls.VirtualTree.Column tcLeftModified;
        private Infralution.Controls.VirtualTree.Column tcModifiedSign;
        private Infralution.Controls.VirtualTree.Column tcRightModified;
        private Infralution.Controls.VirtualTree.Column tcLeftSize;
        private Infralution.Controls.VirtualTree.Column tcSizeSign;
        private Infralution.Controls.VirtualTree.Column tcRightSize;
        /// <summary>
        /// Owner-drawn pairs combo fed with matching pair and run pair lists by FillPairsCombo.
        /// </summary>
        private SyncPairsComboBox cmbPairs;
        private TORTALIX.WinControls.AdvancedLabel labHistory;
        /// <summary>
        /// Upper tree listing the runs in the project history.
        /// </summary>
        private TORTALIX.WinTree.AdvancedVirtualTree vtJobs;
        private Infralution.Controls.VirtualTree.Column tcJobStarted;
        private Infralution.Controls.VirtualTree.Column tcJobEnded;
        private Infralution.Controls.VirtualTree.Column tcTimeTaken;
        private Infralution.Controls.VirtualTree.Column tcNoFiles;
        private TORTALIX.WinControls.AdvancedSplitContainer splMain;
        private TORTALIX.WinControls.AdvancedLabel labDesc;
        private Infralution.Controls.VirtualTree.Column tcArchived;
        /// <summary>
        /// Shared tooltip for the history tree's action and archived cells.
        /// </summary>
        private DevComponents.DotNetBar.SuperTooltip sttList;
        private TORTALIX.WinControls.AdvancedContextMenuStrip cmsFile;
        private System.Windows.Forms.ToolStripMenuItem miViewArchive;
        private System.Windows.Forms.ToolStripMenuItem miUndo;
        private TORTALIX.WinControls.AdvancedLinkLabel lnkQuickStartGuide;
        private Infralution.Controls.VirtualTree.Column tcNoPairs;
        private Infralution.Controls.VirtualTree.Column tcTransferredSize;
        private Infralution.Controls.VirtualTree.Column tcKBPerSecond;
        #endregion
    }
}
