/*
 * Builds a plain-text report of a sync plan creation or a sync run, one line at a time, either in
 * memory or streamed to a UTF-8 file when OutputFileName is set. A caller opens with SyncPlanStart
 * or SyncRunStart, passes items through SyncPlanFile, SyncRunFile or SyncRunFileExtraInfo, and
 * closes with SyncPlanEnd or SyncRunEnd. Pair and folder headings are written only when the
 * incoming pair or parent folder differs from the one last seen, and the previous pair's footer is
 * written first. Every line goes through AddLine, which counts it and batches text for the
 * LineAdded event, delaying time-saving lines so listeners are not notified for each file row.
 */
using System;
using System.Drawing;
using System.Text;
using System.IO;
using TORTALIX.General;

namespace LorneTor
{
    /// <summary>
    /// Contains a sync report
    /// </summary>
    public class SyncReport
    {
        public SyncReport() : base()
        {
            // Clear creates the buffer, so without this call AddLine in memory mode would fail on
            // a null _Lines. It resets only the text and the count, not the open pair, the folder,
            // the pending event text or the output file.
            Clear();
        }

        /// <summary>
        /// Counts every line added, whether it went to memory or to the output file.
        /// </summary>
        public int LineCount
        {
            get { return _LineCount; }
        }

        public void Clear()
        {
            _Lines = new StringBuilder();
            _LineCount = 0;
        }

        public string Text
        {
            // Holds only the lines added while OutputFileName was null; in file mode nothing is
            // kept here.
            get { return _Lines.ToString(); }
        }

        /// <summary>
        /// In summary mode SyncRunFile and SyncRunFileExtraInfo drop items whose result is not
        /// Failed. SyncPlanFile does not check this flag; the start methods use it only to pick the
        /// heading.
        /// </summary>
        public bool Summary
        {
            get { return _Summary; }
            set { _Summary = value; }
        }

        /// <summary>
        /// A delegate which can be used to handle the LineAdded event
        /// </summary>
        public delegate void LineAddedEventHandler(object Sender, SyncReportLineAddedEventArgs e);

        /// <summary>
        /// Raises the LineAdded event
        /// </summary>
        protected virtual void OnLineAdded(SyncReportLineAddedEventArgs e)
        {
            (LineAdded)?.Invoke(this, e);
        }

        /// <summary>
        /// An event raised when a line gets added
        /// </summary>
        public event LineAddedEventHandler LineAdded;

        /// <summary>
        /// Goes through the non-time-saving AddLine, so LineAdded fires at once and carries any
        /// lines still waiting in the batch.
        /// </summary>
        internal void AddText(string Text)
        {
            AddLine(Text);
        }

        /// <summary>
        /// Writes the report heading only; pair output starts later, when the first item of a pair
        /// arrives.
        /// </summary>
        internal void SyncPlanStart(SyncPlan Plan)
        {
            if (Summary)
            {
                AddLine("SUMMARY REPORT");
            }
            else
            {
                AddLine("FULL REPORT");
            }
            AddLine("Synchronize plan creation");
            AddLine("Started at: " + Plan.PrepStarted.ToString());
        }

        internal void SyncRunStart(SyncRun Run)
        {
            if (Summary)
            {
                AddLine("SUMMARY REPORT");
            }
            else
            {
                AddLine("FULL REPORT");
            }
            AddLine("Synchronize run");
            AddLine("Started at: " + Run.RunStarted.ToString());
        }

        /// <summary>
        /// Closes the open pair first, so the last pair's footer comes before the plan-wide totals.
        /// Only the four abort reasons below are accepted when Aborted is true; any other value
        /// throws.
        /// </summary>
        internal void SyncPlanEnd(SyncPlan Plan, bool Aborted, AbortReason AbortReason)
        {
            SyncPlanPairEnd();
            if (Aborted)
            {
                AddLine();
                switch (AbortReason)
                {
                    case AbortReason.UserCancelled:
                        AddLine("*** Synchronize plan creation aborted by user ***");
                        break;
                    case AbortReason.LostConnection:
                        AddLine("*** Synchronize plan creation aborted because connection to a sync location was lost ***");
                        break;
                    case AbortReason.LicenseExceeded:
                        AddLine("*** Synchronize plan creation stopped here because there was more items than your license allows ***");
                        break;
                    case AbortReason.OutOfMemory:
                        AddLine("*** Synchronize plan creation stopped here because there is not enough memory to add any more items ***");
                        break;
                    default:
                        throw new Exception("Invalid AbortReason");
                }
            }
            AddLine();
            // The count lines after the first two are written only when non-zero, so a plan with
            // nothing to delete has no delete line.
            AddLine("Plan creation ended at: " + Plan.PrepEnded.ToString() + " time taken: " + DateTools.TimeSpanDispStr(Plan.PrepTimeTaken, true));
            AddLine("Total items checked: " + Plan.TotalItemsChecked.ToString());
            AddLine("Total items to sync: " + Plan.TotalItems.ToString());
            if (Plan.TotalItemsToTransfer > 0)
            {
                AddLine("Total items to transfer: " + Plan.TotalItemsToTransfer.ToString());
            }
            if (Plan.TotalItemsToDelete > 0)
            {
                AddLine("Total items to delete: " + Plan.TotalItemsToDelete.ToString());
            }
            if (Plan.TotalFilesModifiedOnBothSides > 0)
            {
                AddLine("Total files modified on both sides: " + Plan.TotalFilesModifiedOnBothSides.ToString());
            }
            if (Plan.TotalFilesUnknown > 0)
            {
                AddLine("Total files with unknown action: " + Plan.TotalFilesUnknown.ToString());
            }
            // Write few quick warnings if appropriate
            if (Plan.Pairs.Count > 1)
            {
                // These warnings repeat the per-pair ones from SyncPlanPairEnd, so they are only
                // added when the plan has more than one pair. A null return means there is nothing
                // to report.
                string License;
                License = Plan.InfectionDetectionControlFileErrors(true);
                if (License != null)
                {
                    AddLine();
                    AddLine(License);
                }
                License = Plan.ManyExtChanged(true);
                if (License != null)
                {
                    AddLine();
                    AddLine(License);
                }
            }
        }

        /// <summary>
        /// Closes the open run pair before the run totals. A run accepts only UserCancelled and
        /// LostConnection as abort reasons; any other value throws.
        /// </summary>
        internal void SyncRunEnd(SyncRun Run, bool Aborted, AbortReason AbortReason)
        {
            SyncRunPairEnd();
            if (Aborted)
            {
                AddLine();
                switch (AbortReason)
                {
                    case AbortReason.UserCancelled:
                        AddLine("*** Synchronize run aborted by user ***");
                        break;
                    case AbortReason.LostConnection:
                        AddLine("*** Synchronize run aborted because connection to a sync location was lost ***");
                        break;
                    default:
                        throw new Exception("Invalid AbortReason");
                }
            }
            AddLine();
            AddLine("Sync run ended at: " + Run.RunEnded.ToString() + " time taken: " + DateTools.TimeSpanDispStr(Run.RunTimeTaken, true));
            AddLine("Total items checked: " + Run.ItemsChecked.ToString());
            AddLine("Total items synchronized: " + Run.ItemsSuccessful.ToString());
            if (Run.ItemsTransferred > 0)
            {
                // Shows count, formatted byte size and a KB-per-second figure based on
                // SyncRun.BytesPerSecond.
                AddLine("Total items transferred: " + Run.ItemsTransferred.ToString() + "    Size: " + FileTools.BytesToDispStr(Run.ItemsTransferredSize) + "    KB per second: " + FileTools.BytesToKBStr(Run.BytesPerSecond));
            }
            if (Run.ItemsDeleted > 0)
            {
                AddLine("Total items deleted: " + Run.ItemsDeleted.ToString());
            }
            if (Run.ItemsFailed > 0)
            {
                AddLine("Total items failed: " + Run.ItemsFailed.ToString());
            }
        }

        /// <summary>
        /// Writes the previous pair's footer first, then records this pair in the shared fields
        /// that SyncPlanFile compares against and SyncPlanPairEnd reads.
        /// </summary>
        internal void SyncPlanPairStart(SyncPair Pair, SyncPlanPair PlanPair)
        {
            SyncPlanPairEnd();
            _SyncPair = Pair;
            _SyncPlanPair = PlanPair;
            AddLine();
            AddLine("Sync pair: " + _SyncPair.Description);
            AddLine("Started at: " + PlanPair.PrepStarted.ToString());
            AddLine("Left side: " + _SyncPair.LeftSyncLocation.Path);
            AddLine("Right side: " + _SyncPair.RightSyncLocation.Path);
            AddLine();
            // write out the sync logic
            AddLines(PlanPair.SyncLogic.ToString());
            if (Pair.HaveTransforms)
            {
                AddLines(Pair.SyncTransforms.ToString());
            }
        }

        /// <summary>
        /// Does for a run pair what SyncPlanPairStart does for a plan pair, storing RunPair for
        /// SyncRunPairEnd to read.
        /// </summary>
        internal void SyncRunPairStart(SyncPair Pair, SyncRunPair RunPair)
        {
            SyncRunPairEnd();
            _SyncPair = Pair;
            _SyncRunPair = RunPair;
            AddLine();
            AddLine("Sync pair: " + _SyncPair.Description);
            AddLine("Started at: " + RunPair.RunStarted.ToString());
            AddLine("Left side: " + _SyncPair.LeftSyncLocation.Path);
            AddLine("Right side: " + _SyncPair.RightSyncLocation.Path);
            AddLine();
            // write out the sync logic
            AddLines(RunPair.SyncLogic.ToString());
            if (Pair.HaveTransforms)
            {
                AddLines(Pair.SyncTransforms.ToString());
            }
        }

        /// <summary>
        /// Does nothing when no pair is open, so it can be called before every pair start and again
        /// at plan end. It reads _SyncPlanPair, so the open pair must have been started by
        /// SyncPlanPairStart.
        /// </summary>
        private void SyncPlanPairEnd()
        {
            if (_SyncPair == null) return;
            AddLine();
            AddLine("Sync pair ended at: " + _SyncPlanPair.PrepEnded.ToString() + " time taken: " + DateTools.TimeSpanDispStr(_SyncPlanPair.PrepTimeTaken, true));
            AddLine("Total items checked: " + _SyncPlanPair.Stats.ItemsChecked.ToString());
            AddLine("Total items to sync: " + _SyncPlanPair.Stats.TotalItems.ToString());
            if (_SyncPlanPair.Stats.TotalItemsToTransfer > 0)
            {
                AddLine("Total items to transfer: " + _SyncPlanPair.Stats.TotalItemsToTransfer.ToString());
            }
            if (_SyncPlanPair.Stats.TotalItemsToDelete > 0)
            {
                AddLine("Total items to delete: " + _SyncPlanPair.Stats.TotalItemsToDelete.ToString());
            }
            if (_SyncPlanPair.Stats.TotalFilesModifiedOnBothSides > 0)
            {
                AddLine("Total files modified on both sides: " + _SyncPlanPair.Stats.TotalFilesModifiedOnBothSides.ToString());
            }
            if (_SyncPlanPair.Stats.TotalFilesUnknown > 0)
            {
                AddLine("Total files with unknown action: " + _SyncPlanPair.Stats.TotalFilesUnknown.ToString());
            }
            string License = _SyncPlanPair.InfectionDetectionControlFileErrors(true);
            if (License != null)
            {
                AddLine();
                AddLine(License);
            }
            License = _SyncPlanPair.ManyExtChanged(true);
            if (License != null)
            {
                AddLine();
                AddLine(License);
            }
            AddLine();
            // After the 100-dash separator the pair fields are cleared, so a second end call
            // writes nothing.
            AddLine(StrTools.Repeat("-", 100));
            _SyncPair = null;
            _SyncPlanPair = null;
        }

        private void SyncRunPairEnd()
        {
            // Same guard as the plan version; this one reads _SyncRunPair, which only
            // SyncRunPairStart sets.
            if (_SyncPair == null) return;
            AddLine();
            AddLine("Sync pair ended at: " + _SyncRunPair.RunEnded.ToString() + " time taken: " + DateTools.TimeSpanDispStr(_SyncRunPair.RunTimeTaken, true));
            AddLine("Total items checked: " + _SyncRunPair.ItemsChecked.ToString());
            AddLine("Total items synchronized: " + _SyncRunPair.ItemsSuccessful.ToString());
            if (_SyncRunPair.ItemsTransferred > 0)
            {
                AddLine("Total items transferred: " + _SyncRunPair.ItemsTransferred.ToString() + "    Size: " + FileTools.BytesToDispStr(_SyncRunPair.ItemsTransferredSize) + "    KB per second: " + FileTools.BytesToKBStr(_SyncRunPair.BytesPerSecond));
            }
            if (_SyncRunPair.ItemsDeleted > 0)
            {
                AddLine("Total items deleted: " + _SyncRunPair.ItemsDeleted.ToString());
            }
            if (_SyncRunPair.ItemsFailed > 0)
            {
                AddLine("Total items failed: " + _SyncRunPair.ItemsFailed.ToString());
            }
            AddLine();
            AddLine(StrTools.Repeat("-", 100));
            _SyncPair = null;
            _SyncRunPair = null;
        }

        /// <summary>
        /// Stores the parent so later items in the same folder skip this heading. Items directly
        /// under the root get an empty relative folder, so the heading shows just the two location
        /// paths. The relative path is taken from the pair's primary file-name side.
        /// </summary>
        private void NewFolder(SyncPair SyncPair, SyncTree File)
        {
            _LastParent = (SyncTree)File.Parent;
            string Folder = string.Empty;
            if (!File.Parent.IsRoot)
            {
                Folder = ((SyncTree)File.Parent).FilePath(SyncPair.PrimaryFileNameSide, false);
            }
            AddLine();
            AddLine(FileTools.CombinePath(SyncPair.LeftSyncLocation.Path, Folder) + " & " + FileTools.CombinePath(SyncPair.RightSyncLocation.Path, Folder));
            AddColumnHeadings();
        }

        /// <summary>
        /// Every planned item is written; the order of checks makes the pair heading come before
        /// the folder heading, and both come before the file row.
        /// </summary>
        internal void SyncPlanFile(SyncPair SyncPair, SyncPlanPair PlanPair, SyncTree File)
        {
            // Check whether a new pair
            if (SyncPair != _SyncPair)
            {
                SyncPlanPairStart(SyncPair, PlanPair);
            }
            // Check whether a new directory
            if (File.Parent != _LastParent)
            {
                NewFolder(SyncPair, File);
            }
            AddFile(SyncPair.PrimaryFileNameSide, File);
        }

        internal void SyncRunFile(SyncPair SyncPair, SyncRunPair RunPair, SyncTree File)
        {
            // The summary filter runs before the pair and folder checks, so in summary mode a pair
            // or folder with no failed items gets no heading at all.
            if ((Summary) && (File.Value.Result != SyncResult.Failed))
                return;
            // Check whether a new pair
            if (SyncPair != _SyncPair)
            {
                SyncRunPairStart(SyncPair, RunPair);
            }
            // Check whether a new directory
            if (File.Parent != _LastParent)
            {
                NewFolder(SyncPair, File);
            }
            AddFile(SyncPair.PrimaryFileNameSide, File);
        }

        /// <summary>
        /// Writes a free-form message in the current pair and folder instead of a file row. It is
        /// skipped in summary mode unless the item failed, and by default it is batched like a file
        /// row.
        /// </summary>
        internal void SyncRunFileExtraInfo(SyncPair SyncPair, SyncRunPair RunPair, SyncTree File, string Message, bool TimeSaving = true)
        {
            if ((Summary) && (File.Value.Result != SyncResult.Failed))
                return;
            // Check whether a new pair
            if (SyncPair != _SyncPair)
            {
                SyncRunPairStart(SyncPair, RunPair);
            }
            // Check whether a new directory
            if (File.Parent != _LastParent)
            {
                NewFolder(SyncPair, File);
            }
            AddLine(Message, TimeSaving);
        }

        private void AddColumnHeadings()
        {
            // Column widths match AddFile: a 3-character action, a 39-character name, two
            // 19-character times and two 16-character sizes.
            AddLine("Act File name                               Left modified         Right modified             Left size         Right size  Archive");
        }

        /// <summary>
        /// Builds one fixed-width row. The action marker comes first, then the name, left and right
        /// modified times with the comparison sign between them, left and right sizes with their
        /// sign, and the archive state. Long names and error lines follow as extra lines.
        /// </summary>
        private void AddFile(Side PrimarySide, SyncTree File)
        {
            StringBuilder Line = new StringBuilder();
            SyncActionType Act = File.Value.Action;
            // The Delete flag overrides whatever action is set, so such items always show DEL.
            if (File.Value.Delete)
            {
                Act = SyncActionType.Delete;
            }
            switch (Act)
            {
                case SyncActionType.Unknown:
                    Line.Append(" ? ");
                    break;
                case SyncActionType.ModifiedOnBothSides:
                    Line.Append("<->");
                    break;
                case SyncActionType.CopyLeftToRight:
                    Line.Append("-->");
                    break;
                case SyncActionType.CopyRightToLeft:
                    Line.Append("<--");
                    break;
                case SyncActionType.MoveLeftToRight:
                    Line.Append("M->");
                    break;
                case SyncActionType.MoveRightToLeft:
                    Line.Append("<-M");
                    break;
                case SyncActionType.MoveLeftToRightDeleteStage:
                    Line.Append("DL ");
                    break;
                case SyncActionType.MoveRightToLeftDeleteStage:
                    Line.Append("DR ");
                    break;
                case SyncActionType.StampLeftToRight:
                    Line.Append("T->");
                    break;
                case SyncActionType.StampRightToLeft:
                    Line.Append("<-T");
                    break;
                case SyncActionType.Delete:
                    Line.Append("DEL");
                    break;
                default:
                    throw new Exception("Invalid Action");
            }
            Line.Append(" ");
            string FileName = File.Value.Item.GetFileName(PrimarySide);
            // Directories get a trailing separator, added only if the name lacks one.
            if (File.Value.Item.Directory)
            {
                if (!FileName.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    FileName += Path.DirectorySeparatorChar.ToString();
                }
            }
            Line.Append(StrTools.LeftJustify(FileName, NameColWidth, ' '));
            Line.Append(" ");
            Line.Append(StrTools.LeftJustify(File.Value.Item.LeftLastWriteTimeLocalDisplay, 19, ' '));
            Line.Append(" ");
            Line.Append(File.Value.Item.LastWriteTimeSign);
            Line.Append(" ");
            Line.Append(StrTools.LeftJustify(File.Value.Item.RightLastWriteTimeLocalDisplay, 19, ' '));
            Line.Append(" ");
            Line.Append(StrTools.RightJustify(File.Value.Item.LeftSizeDisplay, 16, ' '));
            Line.Append(" ");
            Line.Append(File.Value.Item.SizeSign);
            Line.Append(" ");
            Line.Append(StrTools.RightJustify(File.Value.Item.RightSizeDisplay, 16, ' '));
            Line.Append("  ");
            // Off and No both print "No"; None, and any value not listed, leaves the column empty.
            switch (File.Value.Archive)
            {
                case SyncArchiveType.Off:
                    Line.Append("No");
                    break;
                case SyncArchiveType.NoPatternMatch:
                    Line.Append("No pattern match");
                    break;
                case SyncArchiveType.No:
                    Line.Append("No");
                    break;
                case SyncArchiveType.Yes:
                    Line.Append("Yes");
                    break;
                case SyncArchiveType.None:
                    break;
            }
            // File rows are time-saving, so during a busy run they are batched into fewer
            // LineAdded events.
            AddLine(Line.ToString(), true);
            // If the file name is still too wide
            while (FileName.Length > NameColWidth)
            {
                FileName = StrTools.Right(FileName, FileName.Length - NameColWidth);
                AddLine("    " + StrTools.LeftJustify(FileName, NameColWidth, ' '), true);
            }
            // The error line follows the row and any name continuation lines.
            if (File.Value.Result == SyncResult.Failed)
            {
                AddLine("*** Error: " + File.Value.ErrorMessage + " ***", true);
            }
        }

        /// <summary>
        /// Shared by the padding and by the wrap loop in AddFile; it must stay in step with the
        /// heading in AddColumnHeadings.
        /// </summary>
        const int NameColWidth = 39;

        /// <summary>
        /// Every line is counted and stored, then added to _AddedLines, which is newline-joined. A
        /// time-saving line that arrives before _NextAdd stops there, so its text stays pending.
        /// Otherwise LineAdded gets all pending text with the current pair, the next allowed time
        /// moves one second ahead, and the batch is emptied. For example, three file rows within a
        /// second of the last event wait, and a following heading line sends all four in one event.
        /// Pending lines are sent only with a later line that is not held back.
        /// </summary>
        private void AddLine(string Text, bool TimeSaving)
        {
            _LineCount++;
            if (OutputFileName != null)
            {
                WriteLine(Text);
            }
            else
            {
                _Lines.AppendLine(Text);
            }
            if (_AddedLines.Length > 0)
            {
                _AddedLines.AppendLine();
            }
            _AddedLines.Append(Text);
            if ((TimeSaving) && (DateTime.Now < _NextAdd))
                return;
            this.OnLineAdded(new SyncReportLineAddedEventArgs(_SyncPair, _AddedLines.ToString()));
            _NextAdd = DateTime.Now.AddMilliseconds(1000);
            _AddedLines.Length = 0;
        }

        private void AddLine(string Text)
        {
            AddLine(Text, false);
        }

        private void AddLine()
        {
            AddLine(string.Empty);
        }

        /// <summary>
        /// Splits on Environment.NewLine and keeps empty entries, so text ending in a newline also
        /// adds one blank line.
        /// </summary>
        private void AddLines(string Text)
        {
            foreach (string Line in Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None))
            {
                AddLine(Line);
            }
        }

        /// <summary>
        /// When set, lines go to this file instead of Text; the file is opened on the first line
        /// written after that.
        /// </summary>
        public string OutputFileName
        {
            get { return _OutputFileName; }
            set { _OutputFileName = value; }
        }

        private void WriteLine(string Text)
        {
            if (_OutputWriter == null)
            {
                OpenOutputFile();
            }
            _OutputWriter.WriteLine(Text);
        }

        /// <summary>
        /// FileMode.Create replaces any existing file, and FileShare.None keeps it exclusive while
        /// open.
        /// </summary>
        private void OpenOutputFile()
        {
            CloseOutputFile();
            _OutputWriter = new StreamWriter(FileTools.NewFileStream(OutputFileName, FileMode.Create, FileAccess.Write, FileShare.None, false, 0), System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// The owner must call this to flush and release the file. If a line is added after
        /// closing, WriteLine opens the file again with FileMode.Create, which replaces what was
        /// written.
        /// </summary>
        public void CloseOutputFile()
        {
            if (_OutputWriter == null) return;
            _OutputWriter.Close();
            _OutputWriter = null;
        }

        private StringBuilder _Lines;
        private int _LineCount;
        private bool _Summary;
        /// <summary>
        /// The pair currently open in the report; null outside a pair. It decides whether the end
        /// methods write a footer.
        /// </summary>
        private SyncPair _SyncPair;
        private SyncPlanPair _SyncPlanPair;
        private SyncRunPair _SyncRunPair;
        /// <summary>
        /// Parent of the last item written; a different parent triggers a new folder heading.
        /// </summary>
        private SyncTree _LastParent;
        private string _OutputFileName;
        private StreamWriter _OutputWriter;
        /// <summary>
        /// Text waiting to be sent through LineAdded.
        /// </summary>
        private StringBuilder _AddedLines = new StringBuilder();
        /// <summary>
        /// Starting at construction time lets the first time-saving line raise the event at once.
        /// </summary>
        private DateTime _NextAdd = DateTime.Now;
    }

    /// <summary>
    /// LineAdded event arguments
    /// </summary>
    public class SyncReportLineAddedEventArgs : EventArgs
    {
        /// <summary>
        /// SyncPair is the pair open when the event fired and is null for lines outside a pair.
        /// Line may hold several newline-joined lines.
        /// </summary>
        public SyncReportLineAddedEventArgs(SyncPair SyncPair, string Line)
        {
            _SyncPair = SyncPair;
            _Line = Line;
        }

        /// <summary>
        /// Gets the sync pair, if available
        /// </summary>
        public SyncPair SyncPair
        {
            get { return _SyncPair; }
        }

        /// <summary>
        /// Gets added line
        /// </summary>
        public string Line
        {
            get { return _Line; }
        }

        private SyncPair _SyncPair;
        private string _Line;
    }
}
