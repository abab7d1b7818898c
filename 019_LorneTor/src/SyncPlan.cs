/*
 * Holds the outcome of planning a sync: the project, one SyncPlanPair per pair processed in order,
 * and start and end times of the preparation. Every Total property walks Pairs and sums that
 * pair's Stats on each read; nothing is cached. TotalFilesOlderDate leaves out pairs where either
 * side's file system reports unreliable file-time setting. Two builders turn per-pair infection
 * findings into one warning text, or null when there is nothing to report. PossibleInfection
 * caches whether either builder found anything the first time it is read.
 */
using System;
using System.Text;
using System.Windows.Forms;
using TORTALIX.General;
using ValvaZo;
using System.Collections.Generic;

namespace LorneTor
{
    public class SyncPlan
    {
        private SyncProject _Project;
        /// <summary>
        /// SyncPlanCreator appends one entry per pair it starts. An entry is appended before that
        /// pair's tree is built, so a pair whose tree creation aborted still appears here.
        /// </summary>
        private List<SyncPlanPair> _Pairs = new List<SyncPlanPair>();

        private DateTime _PrepStarted;
        private DateTime _PrepEnded;

        /// <summary>
        /// Null means not yet worked out. It is filled by the PossibleInfection getter, and
        /// ManyExtChanged also forces it to true whenever it finds something.
        /// </summary>
        private bool? _PossibleInfection;

        public SyncProject Project
        {
            get { return _Project; }
            set { _Project = value; }
        }

        public List<SyncPlanPair> Pairs
        {
            get { return _Pairs; }
            set { _Pairs = value; }
        }

        /// <summary>
        /// Matches on the SyncPair instance stored in each plan pair and returns the first match,
        /// or null when the pair was not part of this plan.
        /// </summary>
        public SyncPlanPair GetPlanPair(SyncPair SyncPair)
        {
            foreach (SyncPlanPair PlanPair in this.Pairs)
            {
                if (PlanPair.SyncPair == SyncPair)
                {
                    return PlanPair;
                }
            }
            return null;
        }

        public DateTime PrepStarted
        {
            get { return _PrepStarted; }
            set {_PrepStarted = value;}
        }

        public DateTime PrepEnded
        {
            get { return _PrepEnded; }
            set { _PrepEnded = value; }
        }

        /// <summary>
        /// Only meaningful once both times are set; while PrepEnded is still default(DateTime) the
        /// result is negative.
        /// </summary>
        public TimeSpan PrepTimeTaken
        {
            get {
                return PrepEnded - PrepStarted;
            }
        }

        /// <summary>
        /// Recomputed on every read by walking all plan pairs; an empty plan gives 0.
        /// </summary>
        public int TotalDirsChecked
        {
            get {
                int TotalDirs = 0;
                foreach (SyncPlanPair PlanPair in this.Pairs) {
                    TotalDirs += PlanPair.Stats.DirsChecked;
                }
                return TotalDirs;
            }
        }

        public int TotalFilesChecked
        {
            get {
                int TotalFiles = 0;
                foreach (SyncPlanPair PlanPair in this.Pairs) {
                    TotalFiles += PlanPair.Stats.FilesChecked;
                }
                return TotalFiles;
            }
        }

        public int TotalItemsChecked
        {
            get {
                int TotalItems = 0;
                foreach (SyncPlanPair PlanPair in this.Pairs) {
                    TotalItems += PlanPair.Stats.ItemsChecked;
                }
                return TotalItems;
            }
        }

        public int TotalItemsRightToLeft
        {
            get {
                int TotalItems = 0;
                foreach (SyncPlanPair PlanPair in this.Pairs) {
                    TotalItems += PlanPair.Stats.TotalItemsRightToLeft;
                }
                return TotalItems;
            }
        }

        /// <summary>
        /// Byte sizes are accumulated in Int64, so totals beyond the int range across several pairs
        /// do not wrap.
        /// </summary>
        public Int64 TotalFilesRightToLeftSize
        {
            get {
                Int64 TotalSize = 0;
                foreach (SyncPlanPair PlanPair in this.Pairs) {
                    TotalSize += PlanPair.Stats.TotalFilesRightToLeftSize;
                }
                return TotalSize;
            }
        }

        public int TotalItemsLeftToRight
        {
            get {
                int TotalItems = 0;
                foreach (SyncPlanPair PlanPair in this.Pairs) {
                    TotalItems += PlanPair.Stats.TotalItemsLeftToRight;
                }
                return TotalItems;
            }
        }

        public Int64 TotalFilesLeftToRightSize
        {
            get {
                Int64 TotalSize = 0;
                foreach (SyncPlanPair PlanPair in this.Pairs) {
                    TotalSize += PlanPair.Stats.TotalFilesLeftToRightSize;
                }
                return TotalSize;
            }
        }

        public int TotalItemsToTransfer
        {
            get {
                int TotalItems = 0;
                foreach (SyncPlanPair PlanPair in this.Pairs) {
                    TotalItems += PlanPair.Stats.TotalItemsToTransfer;
                }
                return TotalItems;
            }
        }

        public int TotalItemsToDelete
        {
            get {
                int TotalItems = 0;
                foreach (SyncPlanPair PlanPair in this.Pairs) {
                    TotalItems += PlanPair.Stats.TotalItemsToDelete;
                }
                return TotalItems;
            }
        }

        public Int64 TotalFilesToDeleteSize
        {
            get {
                Int64 TotalSize = 0;
                foreach (SyncPlanPair PlanPair in this.Pairs) {
                    TotalSize += PlanPair.Stats.TotalFilesToDeleteSize;
                }
                return TotalSize;
            }
        }

        public int TotalFilesModifiedOnBothSides
        {
            get {
                int TotalFiles = 0;
                foreach (SyncPlanPair PlanPair in this.Pairs) {
                    TotalFiles += PlanPair.Stats.TotalFilesModifiedOnBothSides;
                }
                return TotalFiles;
            }
        }

        public Int64 TotalFilesModifiedOnBothSidesSize
        {
            get {
                Int64 TotalSize = 0;
                foreach (SyncPlanPair PlanPair in this.Pairs) {
                    TotalSize += PlanPair.Stats.TotalFilesModifiedOnBothSidesSize;
                }
                return TotalSize;
            }
        }

        public int TotalFilesOlderDate
        {
            get {
                int TotalFiles = 0;
                foreach (SyncPlanPair PlanPair in this.Pairs) {
                    // We don't report this if either the left or right system set file times are unreliable because
                    // if there is a time difference due to us not being allowed to set the file times will make
                    // the report look odd
                    if (PlanPair.SyncPair.LeftSyncLocation.FileSystem.SetFileTimesIsUnreliable || PlanPair.SyncPair.RightSyncLocation.FileSystem.SetFileTimesIsUnreliable) {
                        continue;
                    }
                    // For example, with two pairs reporting 3 and 5 older files, where the second
                    // pair's right file system has unreliable times, the result is 3.
                    TotalFiles += PlanPair.Stats.TotalFilesOlderDate;
                }
                return TotalFiles;
            }
        }

        public int TotalItemsSpecialAttention
        {
            get {
                int TotalItems = 0;
                foreach (SyncPlanPair PlanPair in this.Pairs) {
                    TotalItems += PlanPair.Stats.TotalItemsSpecialAttention;
                }
                return TotalItems;
            }
        }

        public int TotalFilesUnknown
        {
            get {
                int TotalFiles = 0;
                foreach (SyncPlanPair PlanPair in this.Pairs) {
                    TotalFiles += PlanPair.Stats.TotalFilesUnknown;
                }
                return TotalFiles;
            }
        }

        public Int64 TotalFilesUnknownSize
        {
            get {
                Int64 TotalSize = 0;
                foreach (SyncPlanPair PlanPair in this.Pairs) {
                    TotalSize += PlanPair.Stats.TotalFilesUnknownSize;
                }
                return TotalSize;
            }
        }

        public int TotalItems
        {
            get {
                int TotalItems = 0;
                foreach (SyncPlanPair PlanPair in this.Pairs) {
                    TotalItems += PlanPair.Stats.TotalItems;
                }
                return TotalItems;
            }
        }

        public Int64 TotalFilesSize
        {
            get {
                Int64 TotalSize = 0;
                foreach (SyncPlanPair PlanPair in this.Pairs) {
                    TotalSize += PlanPair.Stats.TotalFilesSize;
                }
                return TotalSize;
            }
        }

        /// <summary>
        /// The value is computed once and then held, so later changes to the stats are not
        /// reflected. Because of the short-circuit ||, ManyExtChanged is not run when control-file
        /// errors already exist. Once true, it stays true.
        /// </summary>
        public bool PossibleInfection
        {
            get {
                if (_PossibleInfection == null) {
                    _PossibleInfection = this.InfectionDetectionControlFileErrors() != null ||
                                         this.ManyExtChanged() != null;
                }
                return (bool)_PossibleInfection;
            }
        }

        /// <summary>
        /// Returns null when no plan pair has control-file errors. OnReport wraps every line in
        /// "*** " and " ***" and adds the note about an aborted automatic sync.
        /// </summary>
        public string InfectionDetectionControlFileErrors(bool OnReport = false)
        {
            string Prefix = "";
            string Suffix = "";
            if (OnReport) {
                Prefix = "*** ";
                Suffix = " ***";
            }

            StringBuilder Errors = new StringBuilder();
            foreach (SyncPlanPair PlanPair in Pairs) {
                if (PlanPair.Stats.InfectionDetectionControlFileErrors != null) {
                    // A blank line separates one pair's block from the previous pair's block.
                    if (Errors.Length > 0) {
                        Errors.AppendLine();
                    }

                    // The heading shows whenever the plan has more than one pair, even if only one
                    // of them has errors; it uses the SyncPair's string form.
                    if (Pairs.Count > 1) {
                        Errors.AppendLine(Prefix + PlanPair.SyncPair + Suffix);
                    }

                    foreach (string Error in PlanPair.Stats.InfectionDetectionControlFileErrors) {
                        Errors.AppendLine(Prefix + Error + Suffix);
                    }
                }
            }

            // An empty builder means no pair had errors. This holds because headings are only
            // written for pairs that have errors.
            if (Errors.Length == 0) {
                return null;
            }

            Errors.AppendLine();
            Errors.AppendLine(Prefix + "To alter this check look at the infection detection settings in the sync pair settings." + Suffix);
            if (OnReport) {
                Errors.AppendLine();
                Errors.AppendLine(Prefix + "If this was an automatic sync it has been aborted and you will need to run the sync manually." + Suffix);
            }
            // Inserts at position 0 go in reverse order, so the text reads: title, blank line,
            // explanation, blank line, then the error lines and footer.
            Errors.Insert(0, "\r\n");
            Errors.Insert(0, Prefix + "You have chosen to check for possible file infections by checking some control files and the following files have changed:" + Suffix + "\r\n");
            Errors.Insert(0, Prefix + "POSSIBLE INFECTION" + Suffix + "\r\n\r\n");

            return Errors.ToString();
        }

        /// <summary>
        /// Checks both sides of every pair; each non-null finding becomes one line, left side
        /// before right side.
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
            foreach (SyncPlanPair PlanPair in Pairs) {
                string Error = PlanPair.Stats.ManyExtChanged(PlanPair.SyncPair, Side.Left);
                if (Error != null) {
                    Errors.AppendLine(Prefix + Error + Suffix);
                }

                Error = PlanPair.Stats.ManyExtChanged(PlanPair.SyncPair, Side.Right);
                if (Error != null) {
                    Errors.AppendLine(Prefix + Error + Suffix);
                }
            }

            if (Errors.Length == 0) {
                return null;
            }

            // Calling this directly also fixes PossibleInfection at true, even if that property
            // was never read. A call that finds nothing leaves the cached value as it was.
            _PossibleInfection = true;

            Errors.AppendLine();
            Errors.AppendLine(Prefix + "This could mean files of that type have been infected and you should check them." + Suffix);
            Errors.AppendLine();
            Errors.AppendLine(Prefix + "To alter this check look at the infection detection settings in the sync pair settings." + Suffix);
            if (OnReport) {
                Errors.AppendLine();
                Errors.AppendLine(Prefix + "If this was an automatic sync it has been aborted and you will need to run the sync manually." + Suffix);
            }
            // Same reverse-order insertion as the control-file builder, giving title, blank line,
            // explanation, blank line, findings.
            Errors.Insert(0, "\r\n");
            Errors.Insert(0, Prefix + "You have chosen to check for possible file infections by counting files changed or deleted and files for the following file extensions have changed or been deleted more than the percentage specified:" + Suffix + "\r\n");
            Errors.Insert(0, Prefix + "POSSIBLE INFECTION" + Suffix + "\r\n\r\n");

            return Errors.ToString();
        }

    }
}
