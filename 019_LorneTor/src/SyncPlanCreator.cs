/*
 * Builds a SyncPlan by running a SyncTreeCreator for each given pair in turn, optionally writing a
 * full report and a summary report as it goes. Each tree creator's progress and item-added events
 * are relayed through this class's own events. A Progress handler that sets Cancel ends the run
 * with UserCancelled, and an abort inside a tree creator is copied along with that creator's
 * reason. While a pair is being processed, the _SyncPlan, _SyncPair and _SyncPlanPair fields hold
 * the current context, so relayed item events can be tagged. Set the options and report properties
 * before calling Create; the computer is kept from sleeping for the duration.
 */
using System;
using System.Collections.Generic;
using TORTALIX.General;
using ValvaZo;

namespace LorneTor
{
    public class SyncPlanCreator
    {
        public delegate void ProgressEventHandler(object Sender, SyncJobProgressEventArgs e);
        public delegate void ItemAddedEventHandler(object Sender, SyncJobItemAddedEventArgs e);
        public delegate void LineAddedEventHandler(object Sender, SyncReportLineAddedEventArgs e);

        private SyncOptions _SyncOptions;
        private SyncProject _Project;
        /// <summary>
        /// Fixed at construction and processed in array order. A null array throws on .Length
        /// before the emptiness check runs.
        /// </summary>
        private SyncPair[] _SyncPairs;

        /// <summary>
        /// Copied to each tree creator as it is built; defaults to true.
        /// </summary>
        private bool _UsingSnapshot = true;

        /// <summary>
        /// Reset at the start of each Create and set either by a cancelled progress notification or
        /// by a tree creator abort. _AbortReason is set alongside it.
        /// </summary>
        private bool _Aborted;
        private AbortReason _AbortReason;

        /// <summary>
        /// Callers fill this before Create; its contents are appended to every pair's tree creator.
        /// </summary>
        private List<string> _IgnoreFileNames = new List<string>();

        private bool _CreateReport = true;
        private bool _CreateSummaryReport;

        /// <summary>
        /// Passed to each tree creator; defaults to true.
        /// </summary>
        private bool _SelectedFilesOverrideCheckedStatus = true;

        private string _ReportHeader;

        private string _ReportOutputFileName;
        private string _SummaryReportOutputFileName;

        private SyncReport _Report;
        private SyncReport _SummaryReport;

        /// <summary>
        /// Context of the pair currently being processed, read by TreeCreatorItemAdded. Cleared
        /// after the pair loop only when it finishes without an exception.
        /// </summary>
        private SyncPlan _SyncPlan;
        private SyncPair _SyncPair;
        private SyncPlanPair _SyncPlanPair;

        /// <summary>
        /// The pairs array must hold at least one pair; SyncOptions is stored before that check.
        /// </summary>
        public SyncPlanCreator(SyncOptions SyncOptions, SyncProject Project, SyncPair[] SyncPairs)
        {
            _SyncOptions = SyncOptions;
            if (SyncPairs.Length == 0) {
                throw (new Exception("At least one sync pair must be provided"));
            }
            _Project = Project;
            _SyncPairs = SyncPairs;
        }

        public bool UsingSnapshot
        {
            get { return _UsingSnapshot; }
            set { _UsingSnapshot = value; }
        }

        public bool Aborted
        {
            get { return _Aborted; }
        }

        private void Abort()
        {
            _Aborted = true;
        }

        public AbortReason AbortReason { get { return _AbortReason; } }

        public bool CreateReport
        {
            get { return _CreateReport; }
            set { _CreateReport = value; }
        }

        public bool CreateSummaryReport
        {
            get { return _CreateSummaryReport; }
            set { _CreateSummaryReport = value; }
        }

        public string ReportHeader
        {
            get { return _ReportHeader; }
            set { _ReportHeader = value; }
        }

        public string ReportOutputFileName
        {
            get { return _ReportOutputFileName; }
            set { _ReportOutputFileName = value; }
        }

        public string SummaryReportOutputFileName
        {
            get { return _SummaryReportOutputFileName; }
            set { _SummaryReportOutputFileName = value; }
        }

        public SyncReport Report
        {
            get { return _Report; }
        }

        public SyncReport SummaryReport
        {
            get { return _SummaryReport; }
        }

        /// <summary>
        /// Only the full report is hooked to this relay; summary report lines raise no
        /// ReportLineAdded.
        /// </summary>
        private void ReportReportLineAdded(Object sender, SyncReportLineAddedEventArgs e)
        {
            this.OnReportLineAdded(e);
        }

        /// <summary>
        /// A fresh args object is used each time, so Cancel starts false. The abort takes effect
        /// only where callers check Aborted afterwards.
        /// </summary>
        private void NotifyProgess(string Message)
        {
            SyncJobProgressEventArgs e = new SyncJobProgressEventArgs(Message);
            this.OnProgress(e);
            if (e.Cancel) {
                Abort();
                _AbortReason = AbortReason.UserCancelled;
            }
        }

        protected virtual void OnProgress(SyncJobProgressEventArgs e)
        {
            // With no subscribers nothing is raised, so Cancel stays false and the run cannot be
            // cancelled this way.
            if (this.Progress != null) {
                this.Progress(this, e);
            }
        }

        public event ProgressEventHandler Progress;

        protected virtual void OnItemAdded(SyncJobItemAddedEventArgs e)
        {
            if (this.ItemAdded != null) {
                this.ItemAdded(this, e);
            }
        }

        public event ItemAddedEventHandler ItemAdded;

        protected virtual void OnReportLineAdded(SyncReportLineAddedEventArgs e)
        {
            if (this.ReportLineAdded != null) {
                this.ReportLineAdded(this, e);
            }
        }

        public event LineAddedEventHandler ReportLineAdded;

        public List<string> IgnoreFileNames
        {
            get { return _IgnoreFileNames; }
        }

        public bool SelectedFilesOverrideCheckedStatus
        {
            get { return _SelectedFilesOverrideCheckedStatus; }
            set { _SelectedFilesOverrideCheckedStatus = value; }
        }

        public SyncPlan Create(SyncLogic CustomSyncLogic, string StartPath, string[] SelectedFiles)
        {
            Logging.WriteLine("Start", "CreateSyncPlan");

            // Reset so the same creator can run Create again after an earlier abort.
            _Aborted = false;

            SyncPlan SyncPlan = new SyncPlan();
            _SyncPlan = SyncPlan;
            SyncPlan.Project = _Project;

            SyncPlan.PrepStarted = DateTime.Now;

            if (this.CreateReport) {
                // A new report object is made on each call, so hooking LineAdded here adds exactly
                // one handler per report.
                _Report = new SyncReport();

                this.Report.OutputFileName = ReportOutputFileName;
                this.Report.LineAdded += new SyncReport.LineAddedEventHandler(ReportReportLineAdded);

                if (ReportHeader != null) {
                    this.Report.AddText(ReportHeader);
                }
                this.Report.SyncPlanStart(SyncPlan);
            }

            if (this.CreateSummaryReport) {
                _SummaryReport = new SyncReport();
                this.SummaryReport.Summary = true;

                this.SummaryReport.OutputFileName = SummaryReportOutputFileName;

                if (ReportHeader != null) {
                    this.SummaryReport.AddText(ReportHeader);
                }
                this.SummaryReport.SyncPlanStart(SyncPlan);
            }

            // Paired with SleepNormal in the outermost finally, so normal sleep is restored even
            // when planning throws.
            WinTools.SleepPrevent();   // Don't allow the computer to go to sleep
            try {
                try {

                    foreach (SyncPair SyncPair in _SyncPairs) {
                        // Progress is raised before the abort check, so a cancel from this very
                        // notification skips the pair entirely and adds no plan pair for it.
                        NotifyProgess("Preparing sync list for " + SyncPair.Description);

                        if (this.Aborted) {
                            break;
                        }

                        Logging.WriteLine("Start pair " + SyncPair.Description, "CreateSyncPlan");

                        _SyncPair = SyncPair;

                        SyncPlanPair SyncPlanPair = new SyncPlanPair(_SyncPair, CustomSyncLogic);
                        _SyncPlanPair = SyncPlanPair;

                        // The plan pair is added before its tree is built and before any abort is
                        // known.
                        SyncPlan.Pairs.Add(SyncPlanPair);
                        SyncPlanPair.PrepStarted = DateTime.Now;

                        if (this.CreateReport) {
                            this.Report.SyncPlanPairStart(_SyncPair, _SyncPlanPair);
                        }

                        if (this.CreateSummaryReport) {
                            this.SummaryReport.SyncPlanPairStart(_SyncPair, _SyncPlanPair);
                        }

                        _SyncPair.Status = SyncPairStatus.PreparingPlan;
                        SyncTreeCreator TreeCreator = new SyncTreeCreator(_SyncOptions, _SyncPair);
                        TreeCreator.UsingSnapshot = this.UsingSnapshot;
                        TreeCreator.IgnoreFileNames.AddRange(this.IgnoreFileNames);
                        TreeCreator.SelectedFilesOverrideCheckedStatus = this.SelectedFilesOverrideCheckedStatus;

                        // Shares the plan pair's Stats object, so the counts gathered during tree
                        // building land directly in the plan.
                        TreeCreator.Stats = SyncPlanPair.Stats;

                        // Handlers are removed in the finally below, so the tree creator holds no
                        // reference back to this object after the pair is done.
                        TreeCreator.Progress += TreeCreatorProgress;
                        TreeCreator.ItemAdded += TreeCreatorItemAdded;

                        try {
                            // SyncPlanPair.SyncLogic is the custom logic when one was given,
                            // otherwise the pair's own logic.
                            SyncPlanPair.SyncTree = TreeCreator.Create(SyncPlanPair.PrepStarted, SyncPlanPair.SyncLogic, StartPath, SelectedFiles);

                            if (this.CreateReport) {
                                // A cancel raised by this notification does not stop report
                                // writing for this pair; it stops the run at the next pair's abort
                                // check.
                                NotifyProgess("Creating report");

                                // Only items with an action are written to the full report.
                                foreach (SyncTree Item in SyncPlanPair.SyncTree.AllChildren()) {
                                    if (Item.Value.Action != SyncActionType.None) {
                                        this.Report.SyncPlanFile(_SyncPair, _SyncPlanPair, Item);
                                    }
                                }
                            }
                        }
                        finally {
                            TreeCreator.Progress -= TreeCreatorProgress;
                            TreeCreator.ItemAdded -= TreeCreatorItemAdded;
                            // Status is reset even when tree creation throws.
                            _SyncPair.Status = SyncPairStatus.None;
                        }

                        SyncPlanPair.PrepEnded = DateTime.Now;

                        Logging.WriteLine("End pair " + SyncPair.Description, "CreateSyncPlan");

                        // The tree creator's abort reason is copied here. A cancel seen at the top
                        // of the loop has already set UserCancelled.
                        if (TreeCreator.Aborted) {
                            // Overwrites any reason already set, so the tree creator's own reason
                            // wins.
                            this.Abort();
                            _AbortReason = TreeCreator.AbortReason;
                            break;
                        }

                    }

                    // Clearing the context means item events raised after the loop would carry
                    // nulls; this point is skipped when an exception escapes the loop.
                    _SyncPair = null;
                    _SyncPlanPair = null;
                    _SyncPlan = null;

                    SyncPlan.PrepEnded = DateTime.Now;

                    if (this.CreateReport) {
                        // The end sections are written only on normal completion. On an exception,
                        // the finally below still closes the output files.
                        this.Report.SyncPlanEnd(SyncPlan, this.Aborted, this.AbortReason);
                    }

                    if (this.CreateSummaryReport) {
                        this.SummaryReport.SyncPlanEnd(SyncPlan, this.Aborted, this.AbortReason);
                    }
                }
                finally {
                    if (this.CreateReport) {
                        // Runs even on an exception, so report files are never left open by this
                        // method.
                        this.Report.CloseOutputFile();
                    }

                    if (this.CreateSummaryReport) {
                        this.SummaryReport.CloseOutputFile();
                    }
                }
            }

            finally {
                WinTools.SleepNormal();
            }

            Logging.WriteLine("End", "CreateSyncPlan");

            return SyncPlan;
        }

        /// <summary>
        /// Uses the pairs' own sync logic.
        /// </summary>
        public SyncPlan Create(string StartPath, string[] SelectedFiles)
        {
            return Create(null, StartPath, SelectedFiles);
        }

        public SyncPlan Create(string StartPath)
        {
            return Create(null, StartPath, null);
        }

        public SyncPlan Create()
        {
            // An empty start path and a null selection are passed on to each tree creator; the
            // pairs' own sync logic is used.
            return this.Create(null, "", null);
        }

        /// <summary>
        /// Relays the message outward. Cancel is set whenever this creator is aborted, including an
        /// abort from an earlier notification. For example, when a handler cancels here,
        /// NotifyProgess marks the run as aborted, e.Cancel becomes true, and the tree creator is
        /// told to stop.
        /// </summary>
        private void TreeCreatorProgress(Object sender, SyncTreeCreatorProgressEventArgs e)
        {
            this.NotifyProgess(e.Message);
            if (this.Aborted) {
                e.Cancel = true;
            }
        }

        private void TreeCreatorItemAdded(Object sender, SyncTreeItemAddedEventArgs e)
        {
            // Tags the item with the plan and plan pair currently being processed, taken from the
            // context fields.
            this.OnItemAdded(new SyncJobItemAddedEventArgs(_SyncPlan, _SyncPlanPair, e.Item));
        }

    }

    /// <summary>
    /// Carries one tree item added during planning, together with the plan and plan pair it belongs
    /// to.
    /// </summary>
    public class SyncJobItemAddedEventArgs : EventArgs
    {
        private SyncPlan _SyncPlan;
        private SyncPlanPair _SyncPlanPair;
        private SyncTree _Item;

        public SyncJobItemAddedEventArgs(SyncPlan SyncPlan, SyncPlanPair SyncPlanPair, SyncTree Item)
        {
            _SyncPlan = SyncPlan;
            _SyncPlanPair = SyncPlanPair;
            _Item = Item;
        }

        public SyncPlan SyncPlan
        {
            get { return _SyncPlan; }
            set { _SyncPlan = value; }
        }

        public SyncPlanPair SyncPlanPair
        {
            get { return _SyncPlanPair; }
            set { _SyncPlanPair = value; }
        }

        public SyncTree Item
        {
            get { return _Item; }
            set { _Item = value; }
        }
    }

    /// <summary>
    /// Carries a progress message; any handler may set Cancel, and the value left after all
    /// handlers have run is what the creator reads.
    /// </summary>
    public class SyncJobProgressEventArgs : EventArgs
    {
        private string _Message;

        private bool _Cancel;

        public SyncJobProgressEventArgs(string Message)
        {
            _Message = Message;
        }

        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        public bool Cancel
        {
            get { return _Cancel; }
            set { _Cancel = value; }
        }
    }
}
