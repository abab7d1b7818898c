/*
 * Holds one pair's part of a sync plan. This covers the SyncPair and a copy of its Id, the sync
 * logic chosen for this run, preparation times, the built tree and the statistics gathered while
 * building it. Viewed and Modified are plain flags that this code never sets. The two message
 * builders format this pair's infection findings in the same layout as the plan-wide versions in
 * SyncPlan. Unlike those versions, they add no pair heading and leave no cached flag set.
 */
using System;
using System.Text;
using System.Windows.Forms;
using TORTALIX.General;
using ValvaZo;

namespace LorneTor
{
    public class SyncPlanPair
    {
        private SyncPair _SyncPair;
        private SyncLogic _SyncLogic;
        /// <summary>
        /// The Guid is copied at construction, so it stays available even if the SyncPair reference
        /// is later not at hand.
        /// </summary>
        private Guid _SyncPairId;
        // Information collected while preparing the tree
        private DateTime _PrepStarted;
        private DateTime _PrepEnded;

        private SyncTree _SyncTree;

        /// <summary>
        /// Created here and handed to the tree creator by SyncPlanCreator, which fills it while
        /// building the tree.
        /// </summary>
        private SyncPlanStats _Stats = new SyncPlanStats();

        private bool _Viewed;
        private bool _Modified;

        /// <summary>
        /// A null CustomSyncLogic falls back to the pair's own logic. A null SyncPair throws at the
        /// Id read.
        /// </summary>
        public SyncPlanPair(SyncPair SyncPair, SyncLogic CustomSyncLogic)
        {
            _SyncPair = SyncPair;
            _SyncPairId = SyncPair.Id;
            if (CustomSyncLogic != null) {
                _SyncLogic = CustomSyncLogic;
            }
            else {
                _SyncLogic = SyncPair.SyncLogic;
            }
        }

        public SyncPair SyncPair
        {
            get { return _SyncPair; }
        }

        public SyncLogic SyncLogic
        {
            get { return _SyncLogic; }
            set { _SyncLogic = value; }
        }

        public Guid SyncPairId
        {
            get { return _SyncPairId; }
        }

        public DateTime PrepStarted
        {
            get { return _PrepStarted; }
            set { _PrepStarted = value; }
        }

        public DateTime PrepEnded
        {
            get { return _PrepEnded; }
            set { _PrepEnded = value; }
        }

        /// <summary>
        /// Negative while PrepEnded is still at its default value.
        /// </summary>
        public TimeSpan PrepTimeTaken
        {
            get {
                return PrepEnded - PrepStarted;
            }
        }

        public SyncTree SyncTree
        {
            get { return _SyncTree; }
            set { _SyncTree = value; }
        }

        public SyncPlanStats Stats
        {
            get { return _Stats; }
            set { _Stats = value; }
        }

        public bool Viewed
        {
            get { return _Viewed; }
            set { _Viewed = value; }
        }

        public bool Modified
        {
            get { return _Modified; }
            set { _Modified = value; }
        }

        public string InfectionDetectionControlFileErrors(bool OnReport = false)
        {
            // Only a null list returns null; an empty non-null list still yields the header and
            // footer with no error lines.
            if (this.Stats.InfectionDetectionControlFileErrors == null) {
                return null;
            }

            string Prefix = "";
            string Suffix = "";
            if (OnReport) {
                Prefix = "*** ";
                Suffix = " ***";
            }

            StringBuilder Errors = new StringBuilder();
            foreach (string Error in this.Stats.InfectionDetectionControlFileErrors) {
                Errors.AppendLine(Prefix + Error + Suffix);
            }

            Errors.AppendLine();
            Errors.AppendLine(Prefix + "To alter this check look at the infection detection settings in the sync pair settings." + Suffix);
            if (OnReport) {
                Errors.AppendLine();
                Errors.AppendLine(Prefix + "If this was an automatic sync it has been aborted and you will need to run the sync manually." + Suffix);
            }
            // Reverse-order inserts at position 0 give: title, blank line, explanation, blank
            // line, errors, footer.
            Errors.Insert(0, "\r\n");
            Errors.Insert(0, Prefix + "You have chosen to check for possible file infections by checking some control files and the following files have changed:" + Suffix + "\r\n");
            Errors.Insert(0, Prefix + "POSSIBLE INFECTION" + Suffix + "\r\n\r\n");

            return Errors.ToString();
        }

        /// <summary>
        /// Left is checked before right; returns null when neither side has a finding. No cached
        /// state is changed here, unlike SyncPlan.ManyExtChanged.
        /// </summary>
        public string ManyExtChanged(bool OnReport = false)
        {
            string Prefix = "";
            string Suffix = "";
            if (OnReport) {
                Prefix = "*** ";
                Suffix = " ***";
            }

            StringBuilder Errors = new StringBuilder();
            string Error = this.Stats.ManyExtChanged(this.SyncPair, Side.Left);
            if (Error != null) {
                Errors.AppendLine(Prefix + Error + Suffix);
            }

            Error = this.Stats.ManyExtChanged(this.SyncPair, Side.Right);
            if (Error != null) {
                Errors.AppendLine(Prefix + Error + Suffix);
            }

            if (Errors.Length == 0) {
                return null;
            }

            Errors.AppendLine();
            Errors.AppendLine(Prefix + "This could mean files of that type have been infected and you should check them" + Suffix);
            Errors.AppendLine();
            Errors.AppendLine(Prefix + "To alter this check look at the infection detection settings in the sync pair settings." + Suffix);
            if (OnReport) {
                Errors.AppendLine();
                Errors.AppendLine(Prefix + "If this was an automatic sync it has been aborted and you will need to run the sync manually." + Suffix);
            }
            // The same reverse-order insertion places the title first, then the explanation, then
            // the findings.
            Errors.Insert(0, "\r\n");
            Errors.Insert(0, Prefix + "You have chosen to check for possible file infections by counting files changed or deleted and files for the following file extensions have changed or been deleted more than the percentage specified:" + Suffix + "\r\n");
            Errors.Insert(0, Prefix + "POSSIBLE INFECTION" + Suffix + "\r\n\r\n");

            return Errors.ToString();
        }

    }
}
