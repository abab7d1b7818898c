/*
 * Builds a sync plan for one or more sync pairs on a background process, then shows it in a tree
 * view and a flat, sortable list view, and lets the user remove or confirm planned items.
 * CreatePlan starts the process with the pairs, and CreatePlanProcessDoWork runs a SyncPlanCreator
 * on them. The creator's progress, item and report-line events are wrapped as CreatePlanAnnounce
 * objects and passed back through ReportStatusChange. CreatePlanProcessStatusChange unpacks them
 * to update the status text, the report form and the display. Form state such as _SyncPlan,
 * _SyncTree, _ListFiles, _Aborted and _CreatePlanProcess is shared between these steps, so the
 * process field must stay set while the creator can still raise events.
 */
using TORTALIX.DiffApp;
using TORTALIX.General;
using TORTALIX.WinControls;
using TORTALIX.WinTree;
using ValvaZo;
using TorteNor;
using LorneTor;
using Infralution.Controls.VirtualTree;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Forms;

namespace TorteNor
{
    public partial class SyncPlanForm : SubForm
    {
        #region Event Handlers

        /// <summary>
        /// Only the root row (level zero) is given children, and it gets the whole _ListFiles
        /// collection, so the list view stays flat with no nested rows.
        /// </summary>
        private void vtSyncList_GetChildren(object sender, GetChildrenEventArgs e)
        {
            if (e.Row.Level != 0) return;
            e.Children = _ListFiles;
        }

        private void vtSyncList_IncrementalSearch(object Sender, AdvancedVirtualTreeIncrementalSearchEventArgs e)
        {
            // The search starts from the focused row; with no focused row nothing is found.
            SyncTree File = FocusedListFile; if (File == null) return;
            // A one-character search starts at the next file, so pressing the same letter again
            // steps through the matches. Longer text re-tests the current file first, so it stays
            // found while the user keeps typing.
            if (e.SearchText.Length == 1) File = NextFile(File);
            var f = File;
            // NextFile wraps to the start, and the loop stops once it comes back to its starting
            // file, so each file is tested at most once. With files [a, b, c], b focused and a
            // one-character search, the files are tested in the order c, a, b.
            do
            {
                // Only the file name on the primary side is lowercased; the search text is
                // compared exactly as it was typed.
                if (f.Value.Item.GetFileName(SyncPair.PrimaryFileNameSide).ToLower().StartsWith(e.SearchText))
                {
                    e.FoundItem = f;
                    return;
                }
                f = NextFile(f);
            } while (f != File);
        }

        private SyncTree NextFile(SyncTree File)
        {
            // IndexOf gives -1 for a file that is not in the list, so i becomes 0 and the first
            // file is returned. From the last index, i equals Count and the search wraps to index
            // 0.
            int i = _ListFiles.IndexOf(File) + 1;
            if (i < _ListFiles.Count) File = _ListFiles[i];
            else File = _ListFiles[0];
            return File;
        }

        private void vtSyncList_SortColumnChanged(object sender, EventArgs e)
        {
            SortFiles();
        }

        private void SortFiles()
        {
           // A null list means no plan display has been built yet, so there is nothing to sort.
           if (_ListFiles == null) return;
            _ListFiles.Sort(SortFiles);
        }

        /// <summary>
        /// Comparison used by List.Sort, chosen by the list view's current sort column and then
        /// reversed for descending order.
        /// </summary>
        private int SortFiles(SyncTree Item1, SyncTree Item2)
        {
            DualDirectoryListItem li1 = Item1.Value.Item;
            DualDirectoryListItem li2 = Item2.Value.Item;
            Int32 Result = 0;
            // The Action column is tested before the directory rule, so sorting by action mixes
            // folders and files. Every other column puts directories ahead of files and uses the
            // column compare only between two items of the same kind.
            if (vtSyncList.SortColumn == tcListAction)
            {
                Result = Item1.Value.ActionSortValue.CompareTo(Item2.Value.ActionSortValue);
            }
            else if (li1.Directory && !li2.Directory)
            {
                // Because Result is negated for descending order at the end, directories come last
                // when the sort is descending.
                Result = -1;
            }
            else if (!li1.Directory && li2.Directory)
            {
                Result = 1;
            }
            else if (vtSyncList.SortColumn == tcListName)
            {
                Result = li1.CompareFileName(li2);
            }
            else if (vtSyncList.SortColumn == tcListExt)
            {
                Result = li1.CompareExtension(li2);
            }
            else if (vtSyncList.SortColumn == tcListAction)
            {
                Result = Item1.Value.ActionSortValue.CompareTo(Item2.Value.ActionSortValue);
            }
            else if (vtSyncList.SortColumn == tcListPath)
            {
                // Paths are compared using the path on the pair's primary file-name side.
                Result = Item1.FilePath(SyncPair.PrimaryFileNameSide, false).CompareExact(Item2.FilePath(SyncPair.PrimaryFileNameSide, false));
            }
            else if (vtSyncList.SortColumn == tcListLeftModified)
            {
                Result = li1.CompareLeftLastWriteTime(li2);
            }
            else if (vtSyncList.SortColumn == tcListModifiedSign)
            {
                Result = li1.CompareLastWriteTimeSign(li2);
            }
            else if (vtSyncList.SortColumn == tcListRightModified)
            {
                Result = li1.CompareRightLastWriteTime(li2);
            }
            else if (vtSyncList.SortColumn == tcListLeftSize)
            {
                Result = li1.CompareLeftSize(li2);
            }
            else if (vtSyncList.SortColumn == tcListSizeSign)
            {
                Result = li1.CompareSizeSign(li2);
            }
            else if (vtSyncList.SortColumn == tcListRightSize)
            {
                Result = li1.CompareRightSize(li2);
            }
            else if (vtSyncList.SortColumn == tcListArchive)
            {
                Result = Item1.Value.Archive.CompareTo(Item2.Value.Archive);
            }
            else if (vtSyncList.SortColumn == tcListErrorMessage)
            {
                Result = Item1.Value.CompareErrorMessage(Item2.Value);
            }
            else throw new Exception("Unknown column");
            // The ascending result is reversed for descending order; for example, a comparison of
            // 1 becomes -1.
            if (vtSyncList.SortColumn.SortDirection == ListSortDirection.Descending) Result = 0 - Result;
            return Result;
        }

        private void vtSyncList_SelectionChanged(object sender, EventArgs e)
        {
            // The tree view's selection is kept equal to the list view's, so commands that act on
            // selected items see the same set in either view.
            vtSyncTree.SelectedItems = vtSyncList.SelectedItems;
        }

        private void vtSyncList_FocusRowChanged(object sender, EventArgs e)
        {
        }

        private void vtSyncList_DeleteItem(object sender, EventArgs e)
        {
            RemoveSelectedItems();
        }

        private void vtSyncList_ViewItem(object sender, EventArgs e)
        {
            OpenItem(false);
        }
        #endregion

        #region Methods

        #region CreatePlan

        /// <summary>
        /// Returns true on success or when the licence limit was reached, and false on a lost
        /// connection or any other abort. It throws if a plan is already being created or if no
        /// pairs are given. Both checks run before Clear, so the current plan is left untouched
        /// when they fail.
        /// </summary>
        internal bool CreatePlan(SyncPair[] SyncPairs, string StartPath, bool Interactive, DetectInfectionAction DetectInfectionAction, SyncLogic CustomSyncLogic = null, string[] SelectedFiles = null)
        {
            if (CreatePlanInProgress) throw new Exception("Create plan is already in progress");
            if (SyncPairs.Length == 0) throw new Exception("Can not create plan, no sync pairs selected");

            // SetOptions runs with the in-progress flag set and again in the outer finally block
            // after the flag is cleared, so anything it derives from the flag is refreshed both
            // ways.
            Clear();
            _CreatePlanInProgress = true;
            SetOptions();
            try
            {
                _Aborted = false;
                AppStatus.BusyOn("Capturing changes ...");
                try
                {
                    // The project store's snapshot is taken under a busy indicator that is
                    // switched off even if the capture throws.
                    LorneTor.SyncProjectStore.StartWithWorkingSnapshot();
                }
                finally
                {
                    AppStatus.BusyOff();
                }

                MainForm.SyncPlanTreeView();
                _StartPath = StartPath;
                _CustomSyncLogic = CustomSyncLogic;
                _SelectedFiles = SelectedFiles;

                MainForm.ReportForm.Clear();
                MainForm.ReportForm.CustomSyncLogic = _CustomSyncLogic;

                cmbPairs.SyncPairs = new List<SyncPair>(SyncPairs);
                cmbPairs.CustomSyncLogic = CustomSyncLogic;

                // The first pair becomes the current pair whose items are drawn as they arrive;
                // items from other pairs only refresh the statistics (see PlanCreatorItemAdded).
                SyncPair = SyncPairs[0];

                AppStatus.BusyOn("Creating sync plan ...");
                try
                {
                    _Aborted = false;
                    // The default abort reason is replaced by the worker's result once RunAndWait
                    // returns.
                    _AbortReason = AbortReason.UserCancelled;
                    _CreatePlanProcess = new BackgroundProcess()
                    {
                        ThreadName = "CreatePlanProcess",
                    };
                    // The handlers are attached before the run and detached in the finally block,
                    // so repeated calls do not stack duplicate handlers on a process.
                    _CreatePlanProcess.DoWork += CreatePlanProcessDoWork;
                    _CreatePlanProcess.StatusChange += CreatePlanProcessStatusChange;

                    SyncReport Report = null;
                    SyncReport SummaryReport = null;

                    MainForm.StartAnimating();
                    MainForm.ShowProgressUnknown = true;
                    MainForm.ShowProgressBar = true;
                    try
                    {
                        SyncPlanProcessResult Result;
                        try
                        {
                            // SyncPairs reaches CreatePlanProcessDoWork as e.Input, and the
                            // SyncPlanProcessResult it stores in e.Result comes back here.
                            Result = (SyncPlanProcessResult)_CreatePlanProcess.RunAndWait(MainForm, SyncPairs);
                        }
                        catch (Exception)
                        {
                            // Clearing the plan on failure makes the outer finally block return to
                            // the home view.
                            _SyncPlan = null;
                            throw;
                        }
                        // _SyncPlan may already have been set from the first added item during the
                        // run; here it is replaced by the finished plan.
                        _SyncPlan = Result.SyncPlan;
                        _Aborted = Result.Aborted;
                        _AbortReason = Result.AbortReason;
                        Report = Result.Report;
                        SummaryReport = Result.SummaryReport;
                    }
                    finally
                    {
                        MainForm.StopAnimating();
                        MainForm.ShowProgressBar = false;
                        MainForm.ReportForm.SyncPair = null;
                        _CreatePlanProcess.DoWork -= CreatePlanProcessDoWork;
                        _CreatePlanProcess.StatusChange -= CreatePlanProcessStatusChange;
                        // PlanCreatorProgress and the other forwarders use _CreatePlanProcess, so
                        // it is cleared only after RunAndWait has returned.
                        _CreatePlanProcess = null;
                    }

                    // The first pair's tree is displayed to match the pair selected above.
                    _SyncTree = _SyncPlan.Pairs[0].SyncTree;
                    InitDisplay();
                    vtSyncTree.RootRow.ExpandChildren(true);

                    MainForm.ReportForm.LoadFromFile(Report.OutputFileName, Report.LineCount);
                    MainForm.ReportForm.AddSummaryText(SummaryReport.Text);
                    MainForm.ReportForm.TruncateMessage();
                }
                finally
                {
                    AppStatus.BusyOff();
                }
            }
            finally
            {
                _CreatePlanInProgress = false;
                SetOptions();
                // The explorer is told about changes at most once, and only when a location on
                // either side of any pair is using a cache.
                foreach(var SyncPair in SyncPairs)
                    if (SyncPair.LeftSyncLocation.FileSystem.UsingCache || SyncPair.RightSyncLocation.FileSystem.UsingCache)
                    {
                        MainForm.ExplorerChanged();
                        break;
                    }
                if (_SyncPlan == null) MainForm.ShowHome();
            }
            if (Aborted)
            {
                // After an abort, trailing pairs are dropped from the pair selector until it
                // matches the pairs in the plan. For example, five selected pairs with two planned
                // leaves two.
                while (cmbPairs.SyncPairs.Count > _SyncPlan.Pairs.Count)
                    cmbPairs.RemoveSyncPair(cmbPairs.SyncPairs[cmbPairs.SyncPairs.Count - 1]);

                switch (AbortReason)
                {
                    case AbortReason.UserCancelled:
                        Prompt.Info("Planning was cancelled by user"); break;
                    case AbortReason.LostConnection: 
                        // A lost connection returns false at once and skips the ransomware checks.
                        // With the runonce command-line switch the operation fails without a
                        // prompt; otherwise the form is cleared and the home view is shown.
                        if (CommandLine.SwitchExists("runonce"))
                            MainForm.FailCmdLineOperation("Can not establish a connection to the file server");
                        else
                        {
                            if (Interactive) Prompt.Error("Can not establish a connection to the file server");
                            Clear();
                            MainForm.ShowHome();
                            MainForm.CheckSyncPairs();
                        }
                        return false;
                    // A licence-limit abort still counts as success in the return value below.
                    case AbortReason.LicenseExceeded: if (Interactive) FreeEditionPrompts.MaxItemsExceeded(); break;
                    case AbortReason.OutOfMemory:
                        Prompt.Info("Sync aborted because there is not enough memory to load the file list diff in this folder.");
                        break;
                    default: throw new Exception("Unknown abort reason");
                }
            }
            else if (Interactive)
            {
                if (HaveFilesToSync)
                    Prompt.Info("Sync planning has completed. " + Environment.NewLine + Environment.NewLine + "A total of " + OptionalDialogTools.NonStaticText(_SyncPlan.TotalItems.ToString()) + " files and folders were analysed in " + OptionalDialogTools.NonStaticText(cmbPairs.SyncPairs.Count.ToString()) + " sync pairs.", true);
                else Prompt.Info("Both folders are already up to date", true);
            }
            // A non-null string means the control-file check found a problem. Abort silently marks
            // the plan aborted, Confirm aborts only if the user declines, and Warn only shows the
            // message.
            string ControlFile = _SyncPlan.InfectionDetectionControlFileErrors(false);
            if (ControlFile!=null)
            {
                switch (DetectInfectionAction)
                {
                    case DetectInfectionAction.Abort: _Aborted = true; break;
                    case DetectInfectionAction.Confirm:
                        if (!Prompt.Confirm(ControlFile + "This can happen if one or more files in the folder are infected with ransomware.  Continue synchronising files anyway?", false, false, OptionalDialogStoreType.AnswerGiven, true)) _Aborted = true;
                        break;
                    case DetectInfectionAction.Warn:
                        Prompt.Warning(ControlFile);
                        break;
                    default: throw new Exception("Unknown ransomware detection action");
                }
            }

            // The same three actions apply when many extensions changed within a directory, which
            // can also flag the plan as aborted after it was built.
            string DirectoryExtChange = _SyncPlan.ManyExtChanged(false);
            if (DirectoryExtChange!=null)
            {
                switch (DetectInfectionAction)
                {
                    case DetectInfectionAction.Abort: _Aborted = true; break;
                    case DetectInfectionAction.Confirm:
                        if (!Prompt.Confirm(DirectoryExtChange + "This can happen if one or more files in the folder are infected with ransomware.  Continue synchronising files anyway?", false, false, OptionalDialogStoreType.AnswerGiven, true)) _Aborted = true;
                        break;
                    case DetectInfectionAction.Warn:
                        Prompt.Warning(DirectoryExtChange);
                        break;
                    default: throw new Exception("Unknown ransomware detection action");
                }
            }

            if (Interactive) MainForm.QuickStartSyncPlan();

            // An abort set by the ransomware checks makes this false unless the abort reason is
            // still LicenseExceeded.
            return !Aborted || AbortReason == AbortReason.LicenseExceeded;
        }

        /// <summary>
        /// Shows the message from SyncArchive and returns false when the archive base directories
        /// of the given pairs fail the check.
        /// </summary>
        internal bool CheckArchiveBaseDirs(SyncPair[] SyncPairs)
        {
            string Message;
            if (!SyncArchive.CheckArchiveBaseDirs(Project, SyncPairs, out Message))
            {
                Prompt.Error(Message);
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Re-plans only the pairs that can sync, reusing the start path, custom logic and selected
        /// files from the last CreatePlan call. It always runs interactively and only warns on
        /// suspected infection.
        /// </summary>
        internal void RefreshPlan()
        {
            List<SyncPair> Pairs = new List<SyncPair>();
            foreach (SyncPair SyncPair in cmbPairs.SyncPairs)
                if (SyncPair.CanSync) Pairs.Add(SyncPair);
            if (Pairs.Count == 0) { Prompt.Error("No pairs to compare"); return; }
            CreatePlan(Pairs.ToArray(), _StartPath, true, DetectInfectionAction.Warn, _CustomSyncLogic, _SelectedFiles);
        }

        #region Create plan background process

        private void CreatePlanProcessDoWork(object sender, BackgroundProcessDoWorkEventArgs e)
        {
            // Runs inside the background process; e.Input is the pair array passed to RunAndWait.
            SyncPair[] SyncPairs = (SyncPair[])e.Input;
            SyncPlanCreator SyncPlanCreator = new SyncPlanCreator(MainForm.Options, Project, SyncPairs);
            SyncPlanCreator.UsingSnapshot = SyncProjectStore.UsingSnapshot;
            // Both the full report and the summary report follow the single MainForm.CreateReport
            // setting.
            SyncPlanCreator.CreateReport = MainForm.CreateReport;
            SyncPlanCreator.CreateSummaryReport = MainForm.CreateReport;
            SyncPlanCreator.ReportHeader = SyncProjectStore.MakeReportHeader();
            SyncPlanCreator.ReportOutputFileName = WorkFiles.ReportWorkFileName;
            // Files that the project store reports as in use are added to the creator's ignore
            // list so they are not planned.
            SyncPlanCreator.IgnoreFileNames.AddRange(SyncProjectStore.FilesInUse());
            SyncPlanCreator.Progress += PlanCreatorProgress;
            SyncPlanCreator.ItemAdded += PlanCreatorItemAdded;
            SyncPlanCreator.ReportLineAdded += PlanCreatorReportLineAdded;
            SyncPlanProcessResult Result = new SyncPlanProcessResult();
            // If Create throws, the handlers are still removed and e.Result is never set, so the
            // exception reaches CreatePlan's catch block.
            try
            {
                Result.SyncPlan = SyncPlanCreator.Create(_CustomSyncLogic, _StartPath, _SelectedFiles);
                Result.Report = SyncPlanCreator.Report;
                Result.SummaryReport = SyncPlanCreator.SummaryReport;
                Result.Aborted = SyncPlanCreator.Aborted;
                Result.AbortReason = SyncPlanCreator.AbortReason;
            }
            finally
            {
                SyncPlanCreator.Progress -= PlanCreatorProgress;
                SyncPlanCreator.ItemAdded -= PlanCreatorItemAdded;
                SyncPlanCreator.ReportLineAdded -= PlanCreatorReportLineAdded;
            }
            e.Result = Result;
        }

        /// <summary>
        /// Unpacks each announcement queued by the forwarders below. It ends by setting the
        /// process's cancel flag from Aborted, which PlanCreatorProgress copies into the creator's
        /// Cancel to stop planning.
        /// </summary>
        private void CreatePlanProcessStatusChange(object sender, BackgroundProcessStatusChangeEventArgs e)
        {
            CreatePlanAnnounce Announce = (CreatePlanAnnounce)e.StatusData;
            switch (Announce.AnnounceType)
            {
                case CreatePlanAnnounceType.ProgressMessage:
                    var ea = (SyncJobProgressEventArgs)Announce.EventArgs;
                    // Once aborted, progress messages are shown with an "Aborting" prefix while
                    // the creator winds down.
                    if (Aborted) AppStatus.Message = "Aborting: " + ea.Message;
                    else AppStatus.Message = "Processing: " + ea.Message;
                    break;
                case CreatePlanAnnounceType.ItemAdded:
                    var eb = (SyncJobItemAddedEventArgs)Announce.EventArgs;
                    PlanCreatorItemAdded(eb);
                    break;
                case CreatePlanAnnounceType.ReportLineAdded:
                    var ec = (SyncReportLineAddedEventArgs)Announce.EventArgs;
                    // The report form's pair is set before the line is added, so each line is
                    // attributed to the pair that produced it.
                    this.MainForm.ReportForm.SyncPair = ec.SyncPair;
                    this.MainForm.ReportForm.AddText(ec.Line);
                    break;
                default: throw new Exception("Unknown CreatePlanAnnounceType");
            }
            e.CanceProcess = Aborted;
        }

        private void PlanCreatorProgress(object sender, SyncJobProgressEventArgs e)
        {
            _CreatePlanProcess.ReportStatusChange(new CreatePlanAnnounce(CreatePlanAnnounceType.ProgressMessage, e), "Processing: " + e.Message);
            // The cancel state is copied back on every progress event, so cancellation takes
            // effect at the creator's next progress report.
            e.Cancel = _CreatePlanProcess.CancelProcess;
        }

        private void PlanCreatorItemAdded(object sender, SyncJobItemAddedEventArgs e)
        {
            _CreatePlanProcess.ReportStatusChange(new CreatePlanAnnounce(CreatePlanAnnounceType.ItemAdded, e), "Adding items to treeview.");
        }

        private void PlanCreatorReportLineAdded(object sender, SyncReportLineAddedEventArgs e)
        {
            _CreatePlanProcess.ReportStatusChange(new CreatePlanAnnounce(CreatePlanAnnounceType.ReportLineAdded, e));
        }

        /// <summary>
        /// The first item to arrive sets _SyncPlan before the final result is known. Items from
        /// other pairs only refresh the statistics. The first item of the current pair builds the
        /// display from its tree root, and later items just refresh it.
        /// </summary>
        private void PlanCreatorItemAdded(SyncJobItemAddedEventArgs e)
        {
            if (_SyncPlan == null) _SyncPlan = e.SyncPlan;
            if (e.SyncPlanPair.SyncPair != SyncPair)
            {
                ShowStats();
                return;
            }

            if (_SyncTree == null)
            {
                _SyncTree = (SyncTree)e.Item.Root;
                InitDisplay();
            }
            else RefreshPlanDisplay();
        }
        #endregion

        /// <summary>
        /// Without Permanently, items are dropped from the plan only. With it, each item's path is
        /// also unchecked in the sync pair, so it stays excluded from later plans. Nothing happens
        /// when nothing is selected or the user cancels.
        /// </summary>
        internal void RemoveSelectedItems(bool Permanently = false)
        {
            Int32 Count = SelectedFilesCount;
            if (Count == 0) return; 
            if (Permanently)
            {
                if (!Prompt.Confirm("TORTALIX Sync will remove " + OptionalDialogTools.NonStaticText(Count.ToString()) + " items from the copy plan.  This will also close the right and left list views and show the list of items in this plan."
                                    + Environment.NewLine + Environment.NewLine + "Press Cancel to exit without making changes.", false)) return;
            }
            else if (!Prompt.Confirm("TORTALIX Sync will remove " + OptionalDialogTools.NonStaticText(Count.ToString()) + " items that you selected from the copy plan temporarily.  This will also close the right and left list views and show the list of items in this plan."
                                    + Environment.NewLine + Environment.NewLine + "Press Cancel to exit without making changes.", false, true, OptionalDialogStoreType.Ok, false)) return;
            // The plan pair is marked modified before any items are removed.
            _SyncPlanPair.Modified = true;
            AppStatus.BusyOn("Removing selected items ...");
            try
            {
                foreach (var File in GetSelectedFilesInOrder(false))
                {
                    if (Permanently)
                    {
                        // The path unchecked in the pair is the item's primary-side path joined to
                        // the path from RootForm.CombinePath.
                        SyncPair.SetUnChecked(FileTools.CombinePath(RootForm.CombinePath, File.FilePath(SyncPair.PrimaryFileNameSide, false)));
                        this.MainForm.ExplorerChanged();
                    }
                    RemoveFile(_SyncPlanPair, File);
                }
            }
            finally
            {
                AppStatus.BusyOff();
            }
            RefreshPlanDisplay();
        }

        /// <summary>
        /// Only items whose action is not None are subtracted from the statistics and removed from
        /// the flat list, both for the item itself and for each descendant. This happens before the
        /// node is deleted, while its children can still be listed.
        /// </summary>
        private void RemoveFile(SyncPlanPair PlanPair, SyncTree File)
        {
            if (File.Value.Action != SyncActionType.None)
            {
                PlanPair.Stats.DecTotals(File);
                if (_ListFiles != null) _ListFiles.Remove(File);
            }
            foreach (SyncTree Child in File.AllChildren())
                if (Child.Value.Action != SyncActionType.None)
                {
                    PlanPair.Stats.DecTotals(Child);
                    if (_ListFiles != null) _ListFiles.Remove(Child);
                }

            File.Delete(false);
        }

        /// <summary>
        /// Clears the special-attention mark on the selected items that have it and leaves the
        /// other selected items as they are.
        /// </summary>
        internal void ConfirmSelectedItems()
        {
            Int32 Count = SelectedFilesCount;
            if (Count == 0) return;

            AppStatus.BusyOn("Confirming selected items ...");
            try
            {
                foreach (var File in GetSelectedFilesInOrder(true))
                    if (File.Value.SpecialAttention)
                    {
                        // The totals are decremented while the flag is still set and incremented
                        // after it is cleared, so any part of the totals that depends on the flag
                        // moves to the new category instead of being counted twice.
                        _SyncPlanPair.Stats.DecTotals(File);
                        File.Value.SpecialAttention = false;
                        _SyncPlanPair.Stats.IncTotals(File);
                    }
            }
            finally
            {
                AppStatus.BusyOff();
            }
            RefreshPlanDisplay();
        }
        #endregion
    }
}
