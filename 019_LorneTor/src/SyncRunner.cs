/*
 * Runs a sync plan: one chosen pair, optionally limited to selected items, or every pair in order.
 * For each pair it adds a SyncRunPair record to a SyncRun and hands the work to a SyncTreeRunner.
 * From that runner's progress and item-finished events it updates the record, its own running
 * totals and up to two reports. _Run, _PlanPair and _RunPair are set only while RunSyncProcess
 * runs, so the handlers can reach them. Cancellation flows both ways between Progress handlers and
 * the tree runner, and after each pair, cached file systems have their invalidated paths relisted.
 */
using TORTALIX.General;
using TORTALIX.Database;
using TORTALIX.ArchiveCommon;
using System;
using System.Collections.Generic;

namespace LorneTor
{
    public class SyncRunner
    {
        private SyncRun _Run;

        private SyncPlan _Plan;

        private SyncPlanPair _PlanPair;

        private SyncRunPair _RunPair;

        /// <summary>
        /// Passed to each SyncTreeRunner as its UsingSnapshot setting, and defaults to true.
        /// </summary>
        private bool _UsingSnapshot=true;
        private PurgeOptions _AutoPurge;

        /// <summary>
        /// Refuses to construct when the plan's project has NoSync set or the NoSync command-line
        /// switch is present, so no runner can exist for such a plan.
        /// </summary>
        public SyncRunner(SyncPlan Plan, PurgeOptions AutoPurge)
        {
            if (Plan.Project.NoSync || CommandLine.SwitchExists("NoSync"))
            {
                throw new Exception("Sync is not allowed");
            }
            _Plan = Plan;
            _AutoPurge = AutoPurge;
        }

        public bool UsingSnapshot
        {
            get
            {
                return _UsingSnapshot;
            }

            set
            {
                _UsingSnapshot = value;
            }
        }

        private bool _Aborted;

        public bool Aborted
        {
            get
            {
                return _Aborted;
            }
        }

        /// <summary>
        /// Only sets the flag, and work stops where callers check Aborted, such as between pairs
        /// and in the tree runner's progress handler.
        /// </summary>
        private void Abort()
        {
            _Aborted = true;
        }

        private AbortReason _AbortReason;

        public AbortReason AbortReason
        {
            get
            {
                return _AbortReason;
            }
        }

        private bool _AccessDeniedErrorsOccurred;

        public bool AccessDeniedErrorsOccurred
        {
            get
            {
                return _AccessDeniedErrorsOccurred;
            }
        }

        private bool _CreateReport = true;

        public bool CreateReport
        {
            get
            {
                return _CreateReport;
            }
            set
            {
                _CreateReport = value;
            }
        }

        private bool _CreateSummaryReport;

        public bool CreateSummaryReport
        {
            get
            {
                return _CreateSummaryReport;
            }
            set
            {
                _CreateSummaryReport = value;
            }
        }

        private string _ReportHeader;

        public string ReportHeader
        {
            get
            {
                return _ReportHeader;
            }
            set
            {
                _ReportHeader = value;
            }
        }

        private string _ReportOutputFileName;

        public string ReportOutputFileName
        {
            get
            {
                return _ReportOutputFileName;
            }
            set
            {
                _ReportOutputFileName = value;
            }
        }

        private string _SummaryReportOutputFileName;

        public string SummaryReportOutputFileName
        {
            get
            {
                return _SummaryReportOutputFileName;
            }
            set
            {
                _SummaryReportOutputFileName = value;
            }
        }


        private SyncReport _Report;

        public SyncReport Report
        {
            get
            {
                return _Report;
            }
        }

        private SyncReport _SummaryReport;

        public SyncReport SummaryReport
        {
            get
            {
                return _SummaryReport;
            }
        }

        /// <summary>
        /// Relays lines added to the main report to subscribers of ReportLineAdded; the summary
        /// report is never wired to this handler.
        /// </summary>
        private void ReportReportLineAdded(object sender, SyncReportLineAddedEventArgs e)
        {
            OnReportLineAdded(e);
        }

        /// <summary>
        /// Raises Progress with the message, and if any handler sets Cancel, the whole run is
        /// marked aborted.
        /// </summary>
        private void NotifyProgess(string Message)
        {
            SyncJobProgressEventArgs e = new SyncJobProgressEventArgs(Message);
            OnProgress(e);
            if (e.Cancel)
            {
                Abort();
            }
        }

        public delegate void ProgressEventHandler(object Sender, SyncJobProgressEventArgs e);
        protected virtual void OnProgress(SyncJobProgressEventArgs e)
        {
            if (Progress!=null)
            {
                Progress(this, e);
            }
        }
        public event ProgressEventHandler Progress;

        public delegate void SyncJobItemFinishedEventHandler(object Sender, SyncJobItemFinishedEventArgs e);
        protected virtual void OnItemFinished(SyncJobItemFinishedEventArgs e)
        {
            if (ItemFinished != null)
            {
                ItemFinished(this, e);
            }
        }
        public event SyncJobItemFinishedEventHandler ItemFinished;


        public delegate void LineAddedEventHandler(object Sender, SyncReportLineAddedEventArgs e);
        protected virtual void OnReportLineAdded(SyncReportLineAddedEventArgs e)
        {
            if (ReportLineAdded != null)
            {
                ReportLineAdded(this, e);
            }
        }
        public event LineAddedEventHandler ReportLineAdded;

        /// <summary>
        /// When set, RunSyncProcess runs only this pair, which must belong to the plan; when null,
        /// every pair in the plan is run.
        /// </summary>
        private SyncPlanPair _SyncPlanPair;

        public SyncPlanPair SyncPlanPair
        {
            get
            {
                return _SyncPlanPair;
            }
            set
            {
                _SyncPlanPair = value;
            }
        }

        /// <summary>
        /// Passed to each SyncTreeRunner. When a single pair is chosen, the progress totals are
        /// also computed from these items instead of from the pair's stats.
        /// </summary>
        private List<SyncTree> _SelectedItems;

        public List<SyncTree> SelectedItems
        {
            get
            {
                return _SelectedItems;
            }
            set
            {
                _SelectedItems = value;
            }
        }

        public SyncRun RunSync()
        {
            return RunSyncProcess();
        }

        /// <summary>
        /// Resets the abort and access-denied flags, starts the reports, computes the progress
        /// totals, runs the pair or pairs and returns the SyncRun with its pair records. Nested
        /// finally blocks clear the current-pair fields, close the reports' output files and call
        /// SleepNormal even when a pair throws. Report end sections are written only on normal
        /// completion.
        /// </summary>
        public SyncRun RunSyncProcess()
        {
            // A pair outside the plan is rejected before any report or state is touched.
            if (this.SyncPlanPair!=null)
            {
                if (!_Plan.Pairs.Contains(this.SyncPlanPair))
                {
                    throw new Exception("SyncPlanPair is not in Plan");
                }
            }

            Logging.WriteLine("Start", "RunSyncPlan");

            _Aborted = false;

            _AccessDeniedErrorsOccurred = false;

            SyncRun Run = new SyncRun();
            Run.RunStarted = DateTime.Now;

            // The header text, if any, is added to each report before its SyncRunStart call.
            if (CreateReport)
            {
                _Report = new SyncReport();
                this.Report.OutputFileName = ReportOutputFileName;
                this.Report.LineAdded += new SyncReport.LineAddedEventHandler(ReportReportLineAdded);

                if (ReportHeader != null)
                {
                    this.Report.AddText(ReportHeader);
                }

                this.Report.SyncRunStart(Run);
            }

            if (CreateSummaryReport)
            {
                _SummaryReport = new SyncReport();
                this.SummaryReport.Summary = true;
                this.SummaryReport.OutputFileName = SummaryReportOutputFileName;
                if (ReportHeader != null)
                {
                    this.SummaryReport.AddText(ReportHeader);
                }
                this.SummaryReport.SyncRunStart(Run);
            }

            // Paired with SleepNormal in the outermost finally, so it is undone whether the run
            // returns or throws.
            WinTools.SleepPrevent();
            try
            {
                try
                {
                    if (SyncPlanPair != null)
                    {
                        // With no selection, the pair's precomputed stats are used; with a
                        // selection, the totals are summed item by item through
                        // SyncPlanStats.IncTotals.
                        if (SelectedItems == null)
                        {
                            _TotalItems = this.SyncPlanPair.Stats.TotalItems;
                            _TotalItemsSize = this.SyncPlanPair.Stats.TotalFilesSize;
                            _TotalItemsProgressSize = _TotalItemsSize;
                        }
                        else
                        {
                            SyncPlanStats Stats = new SyncPlanStats();
                            foreach (SyncTree Item in SelectedItems)
                            {
                                Stats.IncTotals(Item);
                            }
                            _TotalItems = Stats.TotalItems;
                            _TotalItemsSize = Stats.TotalFilesSize;
                            _TotalItemsProgressSize = _TotalItemsSize;
                        }

                        // With verification, each file's bytes count twice toward progress, once
                        // for the copy and once for the verify, matching the double increment in
                        // TreeRunnerItemFinished. A 100 MB pair thus gets a progress total of 200
                        // MB while TotalItemsSize stays at 100 MB.
                        if (SyncPlanPair.SyncLogic.VerifyAfterCopy)
                        {
                            _TotalItemsProgressSize *= 2;
                        }
                    }
                    else
                    {
                        // For the whole plan, item and size totals come from the plan, while the
                        // progress total is summed per pair, so each pair's VerifyAfterCopy
                        // setting doubles only its own bytes.
                        _TotalItems = _Plan.TotalItems;
                        _TotalItemsSize = _Plan.TotalFilesSize;
                        _TotalItemsProgressSize = 0;

                        foreach (SyncPlanPair PlanPair in _Plan.Pairs)
                        {
                            _TotalItemsProgressSize += PlanPair.Stats.TotalFilesSize;
                            if (PlanPair.SyncLogic.VerifyAfterCopy)
                            {
                                _TotalItemsProgressSize += PlanPair.Stats.TotalFilesSize;
                            }
                        }
                    }

                    // The counters are zeroed after the totals are set, so a runner reused for
                    // another run counts from zero again.
                    _ItemsProcessed = 0;
                    _ItemsFailed = 0;
                    _ItemsProcessedSize = 0;
                    _ItemsProcessedProgressSize = 0;

                    try
                    {
                        // Must be set before any pair runs, because RunSyncPair adds each pair
                        // record to _Run.Pairs and the item handler passes _Run on in
                        // ItemFinished.
                        _Run = Run;

                        if (SyncPlanPair != null)
                        {
                            RunSyncPair(SyncPlanPair);

                            UpdateInvalidatedCache(SyncPlanPair);
                        }
                        else
                        {
                            foreach (SyncPlanPair PlanPair in _Plan.Pairs)
                            {
                                RunSyncPair(PlanPair);

                                // Cache relisting also runs for a pair that aborted, before the
                                // abort check skips the remaining pairs.
                                UpdateInvalidatedCache(PlanPair);

                                if (Aborted)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Cleared even when a pair throws, so no later call sees a finished run's
                        // pair, and VSSService.Stop is called on every exit from the pair loop.
                        _PlanPair = null;
                        _RunPair = null;
                        _Run = null;

                        VSSService.Stop();
                    }

                    // Reached only if no pair threw; otherwise RunEnded stays unset and no
                    // SyncRunEnd is written to either report.
                    Run.RunEnded = DateTime.Now;

                    if (this.CreateReport)
                    {
                        this.Report.SyncRunEnd(Run, Aborted, AbortReason);
                    }

                    if (this.CreateSummaryReport)
                    {
                        this.SummaryReport.SyncRunEnd(Run, Aborted, AbortReason);
                    }
                }
                finally
                {
                    if (CreateReport)
                    {
                        this.Report.CloseOutputFile();

                        // Unsubscribing with a new delegate works because delegates with the same
                        // target and method compare equal.
                        this.Report.LineAdded -= new SyncReport.LineAddedEventHandler(ReportReportLineAdded);
                    }

                    if (CreateSummaryReport)
                    {
                        this.SummaryReport.CloseOutputFile();
                    }
                }
            }
            finally
            {
                WinTools.SleepNormal();
            }

            Logging.WriteLine("End", "RunSyncPlan");

            return Run;
        }

        /// <summary>
        /// Each side of the pair is handled on its own, and only when its file system reports
        /// UsingCache.
        /// </summary>
        private void UpdateInvalidatedCache(SyncPlanPair PlanPair)
        {
            if (PlanPair.SyncPair.LeftSyncLocation.FileSystem.UsingCache)
            {
                UpdateInvalidatedCache(PlanPair.SyncPair.LeftSyncLocation.FileSystem);
            }
            if (PlanPair.SyncPair.RightSyncLocation.FileSystem.UsingCache)
            {
                UpdateInvalidatedCache(PlanPair.SyncPair.RightSyncLocation.FileSystem);
            }
        }

        /// <summary>
        /// Takes the first path in the sorted set, lists it and everything below it, then removes
        /// it, repeating until the set is empty. A fresh enumerator is taken on each pass because
        /// removing from the set invalidates the previous one.
        /// </summary>
        private void UpdateInvalidatedCache(GenericFileSystem FileSystem)
        {
            while (FileSystem.Cache.InvalidatedPaths.Count > 0)
            {
                SortedSet<string>.Enumerator path = FileSystem.Cache.InvalidatedPaths.GetEnumerator();
                path.MoveNext();
                this.CacheAllFileSystem(FileSystem, path.Current);
                FileSystem.Cache.InvalidatedPaths.Remove(path.Current);
            }

            FileSystem.Cache.ClearInvalidatedPaths();
        }

        /// <summary>
        /// Recursively lists DirPath and each subdirectory found. The listings are discarded, so
        /// the only effect is whatever DirectoryGetList does for each directory visited.
        /// </summary>
        private void CacheAllFileSystem(GenericFileSystem FileSystem, string DirPath)
        {
            foreach (DirectoryListItem listItem in FileSystem.DirectoryGetList(DirPath))
            {
                if (listItem.Info.Directory)
                {
                    CacheAllFileSystem(FileSystem, FileTools.CombinePath(DirPath, listItem.FileName));
                }
            }
        }

        /// <summary>
        /// Creates the pair record and exposes it and the plan pair through _RunPair and _PlanPair
        /// for the event handlers. It then runs a SyncTreeRunner whose result becomes the record's
        /// HistoryTree. The pair's status is Synchronizing only during RunSync and, with the
        /// handlers unsubscribed, is reset even if RunSync throws; in that case RunEnded is not set
        /// and the exception propagates.
        /// </summary>
        private void RunSyncPair(SyncPlanPair PlanPair)
        {
            Logging.WriteLine("Start pair " + PlanPair.SyncPair.Description, "RunSyncPlan");

            SyncRunPair RunPair = new SyncRunPair(PlanPair);

            _RunPair = RunPair;

            _Run.Pairs.Add(RunPair);

            _PlanPair = PlanPair;

            RunPair.RunStarted = DateTime.Now;

            // ItemsChecked is taken from the plan's stats, not counted during the run.
            RunPair.ItemsChecked = PlanPair.Stats.ItemsChecked;

            if (CreateReport)
            {
                this.Report.SyncRunPairStart(_PlanPair.SyncPair, _RunPair);
            }

            if (CreateSummaryReport)
            {
                this.SummaryReport.SyncRunPairStart(_PlanPair.SyncPair, _RunPair);
            }

            _PlanPair.SyncPair.Status = SyncPairStatus.Synchronizing;

            SyncTreeRunner TreeRunner = new SyncTreeRunner(RunPair, _PlanPair, _AutoPurge);
            TreeRunner.UsingSnapshot = UsingSnapshot;
            TreeRunner.SelectedItems = SelectedItems;

            TreeRunner.Progress += new SyncTreeRunner.ProgressEventHandler(TreeRunnerProgress);
            TreeRunner.ItemExtraInfo += new SyncTreeRunner.SyncItemExtraInfoEventHandler(TreeRunnerItemExtraInfo);
            TreeRunner.ItemFinished += new SyncTreeRunner.SyncItemFinishedEventHandler(TreeRunnerItemFinished);

            try
            {
                RunPair.HistoryTree = TreeRunner.RunSync();
            }
            finally
            {
                TreeRunner.ItemFinished -= new SyncTreeRunner.SyncItemFinishedEventHandler(TreeRunnerItemFinished);
                TreeRunner.ItemExtraInfo -= new SyncTreeRunner.SyncItemExtraInfoEventHandler(TreeRunnerItemExtraInfo);
                TreeRunner.Progress -= new SyncTreeRunner.ProgressEventHandler(TreeRunnerProgress);
                _PlanPair.SyncPair.Status = SyncPairStatus.None;
            }

            // Access-denied errors stick across pairs: once set for one pair, the flag stays true
            // for the rest of the run.
            if (TreeRunner.AccessDeniedErrorsOccurred)
            {
                _AccessDeniedErrorsOccurred = true;
            }

            // An aborted tree runner aborts the whole run and supplies the reason passed to
            // SyncRunEnd.
            if (TreeRunner.Aborted)
            {
                Abort();
                _AbortReason = TreeRunner.AbortReason;
            }

            RunPair.RunEnded = DateTime.Now;

            Logging.WriteLine("End pair " + PlanPair.SyncPair.Description, "RunSyncPlan");
        }

        /// <summary>
        /// Stores the bytes of the item in flight, so ItemsProcessedSize and
        /// ItemsProcessedProgressSize include partial progress between item completions. If the run
        /// is aborted, by this message's handlers or earlier, the tree runner is told to cancel.
        /// </summary>
        private void TreeRunnerProgress(object sender, SyncTreeRunnerProgressEventArgs e)
        {
            _BytesBeingProcessed = e.BytesProcessed;
            _BytesBeingProcessedProgress = e.BytesProcessedProgress;

            NotifyProgess(e.Message);
            if (Aborted)
            {
                e.Cancel = true;
            }
        }

        private void TreeRunnerItemExtraInfo(object sender, SyncItemInfoEventArgs e)
        {
            if (CreateReport)
            {
                Report.SyncRunFileExtraInfo(_PlanPair.SyncPair, _RunPair, e.Item, e.Message, false);
            }
        }

        /// <summary>
        /// Updates the runner totals and pair counters for one finished item, then raises
        /// ItemFinished and writes the item to both reports. A succeeded item that will be moved
        /// adds to no count, an in-progress item that will be moved counts as a success, and any
        /// other non-succeeded result counts as a failure.
        /// </summary>
        private void TreeRunnerItemFinished(object sender, SyncItemInfoEventArgs e)
        {
            bool IncBytesSize = true;
            if (e.Item.Value.Result==SyncResult.Succeeded)
            {
                if(e.Item.Value.WillBeMoved)
                {
                    IncBytesSize = false;
                }
            }

            // For a counted item, the in-flight bytes go back to zero because the item's full size
            // is now in the processed total. With VerifyAfterCopy, a 4 MB file adds 4 MB to
            // ItemsProcessedSize and 8 MB to the progress size.
            if (IncBytesSize)
            {
                _BytesBeingProcessed = 0;
                _BytesBeingProcessedProgress = 0;
                this._ItemsProcessedSize += e.Item.Value.PrimarySize;

                this._ItemsProcessedProgressSize += e.Item.Value.PrimarySize;
                if (this._PlanPair.SyncLogic.VerifyAfterCopy)
                {
                    this._ItemsProcessedProgressSize += e.Item.Value.PrimarySize;
                }

                _ItemsProcessed++;
            }

            if (e.Item.Value.Result == SyncResult.Succeeded || (e.Item.Value.WillBeMoved && e.Item.Value.Result==SyncResult.InProgress))
            {
                if (IncBytesSize)
                {
                    if (e.Item.Value.Delete)
                    {
                        _RunPair.ItemsDeleted++;
                        _RunPair.ItemsDeletedSize += e.Item.Value.PrimarySize;
                    }
                    else
                    {
                        _RunPair.ItemsTransferred++;

                        // Only items to be copied without StampWillBeCopied add bytes; the others
                        // still count as transferred but add no size.
                        if (e.Item.Value.WillBeCopied && !e.Item.Value.StampWillBeCopied)
                        {
                            _RunPair.ItemsTransferredSize += e.Item.Value.PrimarySize;
                        }
                    }
                }
            }
            else
            {
                // Failures update both the pair record and the runner-wide _ItemsFailed, and they
                // also count in ItemsProcessed because IncBytesSize stays true for them.
                _RunPair.ItemsFailed++;
                _RunPair.ItemsFailedSize += e.Item.Value.PrimarySize;
                _ItemsFailed++;
            }

            OnItemFinished(new SyncJobItemFinishedEventArgs(_Run, _PlanPair.SyncPair, e.Item));

            if (CreateReport)
            {
                Report.SyncRunFile(_PlanPair.SyncPair, _RunPair, e.Item);
            }

            if (CreateSummaryReport)
            {
                SummaryReport.SyncRunFile(_PlanPair.SyncPair, _RunPair, e.Item);
            }
        }


        /// <summary>
        /// The totals are set at the start of each RunSyncProcess and stay fixed during the run.
        /// </summary>
        private int _TotalItems;

        public int TotalItems
        {
            get
            {
                return _TotalItems;
            }
        }

        private int _ItemsProcessed;

        public int ItemsProcessed
        {
            get
            {
                return _ItemsProcessed;
            }
        }

        private int _ItemsFailed;

        public int ItemsFailed
        {
            get
            {
                return _ItemsFailed;
            }
        }

        public int ItemsPercentComplete
        {
            get
            {
                return MathTools.PercentageOf(TotalItems, ItemsProcessed);
            }
        }

        private long _TotalItemsSize;

        public long TotalItemsSize
        {
            get
            {
                return _TotalItemsSize;
            }
        }

        private long _TotalItemsProgressSize;

        public long TotalItemsProgressSize
        {
            get
            {
                return _TotalItemsProgressSize;
            }
        }


        private long _ItemsProcessedSize;

        public long ItemsProcessedSize
        {
            get
            {
                return _ItemsProcessedSize + _BytesBeingProcessed;
            }
        }

        private long _ItemsProcessedProgressSize;

        public long ItemsProcessedProgressSize
        {
            get
            {
                return _ItemsProcessedProgressSize + _BytesBeingProcessedProgress;
            }
        }

        private long _BytesBeingProcessed;

        private long _BytesBeingProcessedProgress;

        /// <summary>
        /// Measures plain bytes, while ItemsSizeProgressPercentComplete uses the totals in which
        /// verified pairs count twice.
        /// </summary>
        public int ItemsSizePercentComplete
        {
            get
            {
                return MathTools.PercentageOf(TotalItemsSize, ItemsProcessedSize);
            }
        }

        public int ItemsSizeProgressPercentComplete
        {
            get
            {
                return MathTools.PercentageOf(TotalItemsProgressSize, ItemsProcessedProgressSize);
            }
        }

    }
}
