/*
 * Runs a sync plan through a BackgroundProcess and then brings the plan form up to date. RunSync
 * prepares the report form and starts the process. The process's DoWork handler builds a
 * SyncRunner, and the runner's Progress, ItemFinished and ReportLineAdded events are wrapped in
 * SyncRunAnnounce objects and sent through ReportStatusChange to SyncRunProcessStatusChange. That
 * handler updates progress and report text and feeds the abort flag back to the process. After the
 * run, RunSync may send an email report, resets disk space, saves a snapshot, removes succeeded
 * items from the plan and refreshes the display, then reports any exception, failures or abort
 * reason.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using TORTALIX.General;
using TORTALIX.WinControls;
using LorneTor;

namespace TorteNor
{
    public partial class SyncPlanForm : SubForm
    {
        /// <summary>
        /// A null SyncPlanPair is treated as a run over all pairs, as the disk-space reset below
        /// shows. Interactive decides whether result prompts are shown at the end.
        /// </summary>
        private void RunSync(SyncPlanPair SyncPlanPair,
                             List<SyncTree> SelectedItems,
                             bool Interactive)
        {
            // The flag is set before the first SetOptions call and cleared before the last one, so
            // the two calls see the running and finished states.
            _SyncRunInProgress = true;
            if (!MainForm.HomeShowing)
                MainForm.ShowReport();

            SetOptions();

            SyncRun SyncRun = null;
            SyncReport Report = null;
            SyncReport SummaryReport = null;
            Exception Exc = null;
            bool AccessDeniedErrorsOccurred = false;
            int ItemsFailed;
            AppStatus.BusyOn(SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT);
            try
            {
                // The abort state is reset for this run. UserCancelled is only a default and is
                // overwritten when the process returns a result.
                _Aborted = false;
                _AbortReason = AbortReason.UserCancelled;
                MainForm.ReportForm.Clear();
                MainForm.ReportForm.CustomSyncLogic = _CustomSyncLogic;
                MainForm.ReportForm.StatsVisible = true;

                // Create the sync background process.
                _SyncRunProcess = new BackgroundProcess();
                _SyncRunProcess.ThreadName = SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT;
                // Both handlers are detached in the inner finally block before the field is set to
                // null, so the process keeps no references to this form after the run.
                _SyncRunProcess.DoWork      += new BackgroundProcess.DoWorkEventHandler(SyncRunProcessDoWork);
                _SyncRunProcess.StatusChange += new BackgroundProcess.StatusChangeEventHandler(SyncRunProcessStatusChange);

                MainForm.StartAnimating();
                MainForm.ShowProgressUnknown = false;
                MainForm.ShowProgressBar = true;
                try
                {
                        // Create the process input
                    SyncRunProcessInput SyncRunProcessInput = new SyncRunProcessInput();
                    SyncRunProcessInput.SyncProject = Project;
                    SyncRunProcessInput.SyncPlan = _SyncPlan;
                    SyncRunProcessInput.SyncPlanPair = SyncPlanPair;
                    SyncRunProcessInput.SelectedItems = SelectedItems;

                        // Run the background process.
                    try
                    {
                        // Exceptions from the run are stored in Exc rather than raised here. This
                        // lets the email, cleanup, history and report steps still run, and the
                        // exception is thrown again after the outer finally block.
                        SyncRunProcessResult Result = (SyncRunProcessResult)_SyncRunProcess.RunAndWait(MainForm,
                                                            SyncRunProcessInput);
                        // When no result comes back, SyncRun, Report and SummaryReport stay null
                        // and the abort state keeps its defaults.
                        if (Result != null)
                        {
                            SyncRun = Result.SyncRun;
                            Report = Result.Report;
                            SummaryReport = Result.SummaryReport;
                            _Aborted = Result.Aborted;
                            _AbortReason = Result.AbortReason;
                            AccessDeniedErrorsOccurred = Result.AccessDeniedErrorsOccurred;
                        }
                    }
                    catch (Exception e)
                    {
                        Exc = e;
                    }

                    // Send email report
                    if (Project.EmailReports)
                    {
                        // An exception takes priority, then failed items. A success email is sent
                        // only when EmailReportsErrors is off. The subject starts with the aborted
                        // prefix only for aborted runs. For example, an aborted run with 3
                        // failures gets REPORT_ABORTED_SUBJECT followed by "3" and
                        // REPORT_FAILED_ITEMS_SUBJECT.
                        AppStatus.SetMessage(SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT, false);
                        string Subject = string.Empty;
                        if (Aborted)
                            Subject = SyncTypeConstants.REPORT_ABORTED_SUBJECT;

                        if (Exc != null)
                        {
                            Project.SendEmailReport(SyncTypeConstants.REPORT_EXCEPTION_SUBJECT,
										   SyncProjectStore.MakeReportHeader()
                                         + Environment.NewLine
                                         + ExceptionHandler.FullDebugText(Exc),
                                            WorkFiles.ReportWorkFileName);
                        }
                        else if (SyncRun.ItemsFailed > 0)
                        {
                            Project.SendEmailReport(Subject + SyncRun.ItemsFailed.ToString()
                                             + SyncTypeConstants.REPORT_FAILED_ITEMS_SUBJECT,
                                            SummaryReport.Text,
                                            WorkFiles.ReportWorkFileName);
                        }
                        else if (!Project.EmailReportsErrors)
                        {
                            Project.SendEmailReport(Subject + SyncRun.ItemsSuccessful.ToString()
                                          + SyncTypeConstants.REPORT_ITEMS_SUCCESSFUL_SUBJECT,
                                            SummaryReport.Text,
                                            WorkFiles.ReportWorkFileName);
                        }
                    }
                }
                finally
                {
                    // End the background process.
                    MainForm.StopAnimating();
                    MainForm.ShowProgressBar = false;
                    MainForm.ReportForm.SyncPair = null; // Clear so status bar is "clear"
                    _SyncRunProcess.DoWork      -= new BackgroundProcess.DoWorkEventHandler(SyncRunProcessDoWork);
                    _SyncRunProcess.StatusChange-= new BackgroundProcess.StatusChangeEventHandler(SyncRunProcessStatusChange);
                    // _SyncRunProcess is non-null only during a run, and SyncRunProgress,
                    // SyncRunItemFinished and SyncRunReportLineAdded all use it.
                    _SyncRunProcess = null;

                        // Recalc disk spaces that might have changed after sync.
                    if (SyncPlanPair != null)
                    {
                            // Do just the one disk spaces
                        SyncPlanPair.SyncPair.LeftSyncLocation.ResetDiskSpace();
                        SyncPlanPair.SyncPair.RightSyncLocation.ResetDiskSpace();
                    }
                    else
                    {
                            // Do all the disk spaces.
                        foreach (SyncPair SyncPair in cmbPairs.SyncPairs)
                        {
                            SyncPair.LeftSyncLocation.ResetDiskSpace();
                            SyncPair.RightSyncLocation.ResetDiskSpace();
                        }
                    }

                    MainForm.HomeChanged();
                    MainForm.ExplorerChanged();
                    AppStatus.SetMessage(SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT, false);
                    // The snapshot is saved before RemoveSuccessfulItems changes the plan tree.
                    SyncProjectStore.SaveWorkingSnapshot();
                    AppStatus.SetMessage(SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT, false);
                    // Succeeded items are removed before RefreshPlanDisplay, so the refreshed
                    // display shows only the work that remains.
                    RemoveSuccessfulItems();

                    RefreshPlanDisplay();
                }
			
                AppStatus.SetMessage(SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT, false);

                // Sync history is updated only when the process returned a run object.
                if (SyncRun != null)
                    SyncProjectStore.UpdateProjectSyncHistory(SyncRun);

                if (SummaryReport != null)
                    MainForm.ReportForm.AddSummaryText(SummaryReport.Text);
                MainForm.ReportForm.TruncateMessage();
            }
            finally
            {
                _SyncRunInProgress = false;
                AppStatus.BusyOff();
                SetOptions();
            }

            // The stored exception is thrown again only after the finally block has turned off the
            // busy state and restored the options.
            if (Exc != null)
                throw Exc;

            string ErrorMsg = string.Empty;

            ItemsFailed = SyncRun.ItemsFailed;
            if (ItemsFailed > 0)
            {
                // For example, 4 failed items give two newlines, "4", fixed text, two more
                // newlines, and a final fixed text.
                ErrorMsg = Environment.NewLine
                         + Environment.NewLine
						 + ItemsFailed.ToString()
                         + SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT
                         + Environment.NewLine
                         + Environment.NewLine
                         + SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT;
            }
            // None and UserCancelled add no text, LostConnection adds its own; any other reason
            // (the plan-only LicenseExceeded and OutOfMemory) reaches the default branch and throws.
            switch (AbortReason)
            {
                case AbortReason.None:
                case AbortReason.UserCancelled:
                    break;
                case AbortReason.LostConnection:
					// A lost connection puts its own message in front of any failed-items text
					// that was already built.
					ErrorMsg = Environment.NewLine
					         + Environment.NewLine
			                 + SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT
			                 + Environment.NewLine
					         + ErrorMsg;
                    break;
                default:
                    throw new Exception(SyncTypeConstants.ABORT_REASON_EXCEPTION);
            }
            // A non-interactive run shows no prompts. Its outcome is visible only in the report,
            // the email and the sync history.
            if (Interactive)
            {
                if (Aborted)
                    Prompt.Info(SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT + ErrorMsg);
                else
                    Prompt.Info(SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT + ErrorMsg, true);

                if (MainForm.ReportShowing)
                    MainForm.QuickStartReport();

                // When any access-denied error occurred, the user is offered a help topic, which
                // opens only if they confirm.
                if (AccessDeniedErrorsOccurred)
                {
                    if (Prompt.Confirm(SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT, true, true,
                                   OptionalDialogStoreType.Cancel, false))
						HelpTools.ShowTopic(this, HelpTopics.AccessDeniedError);
                }
            }
        }

        /// <summary>
        /// Builds the SyncRunner from the input plan, the AutoPurge option and the report settings,
        /// subscribes to its events, and copies its outcome into a SyncRunProcessResult. The
        /// finally block unsubscribes and sets _SyncRunner to null, so the field refers to a runner
        /// only while a run is in progress.
        /// </summary>
        private void SyncRunProcessDoWork(object sender, BackgroundProcessDoWorkEventArgs e)
        {
            SyncRunProcessInput Input = (SyncRunProcessInput)e.Input;
            _SyncRunner = new SyncRunner(Input.SyncPlan, MainForm.Options.AutoPurge);
            _SyncRunner.UsingSnapshot = SyncProjectStore.UsingSnapshot;
            _SyncRunner.CreateReport = MainForm.CreateReport;
            _SyncRunner.CreateSummaryReport = MainForm.CreateReport;
            _SyncRunner.ReportHeader = SyncProjectStore.MakeReportHeader();
            _SyncRunner.ReportOutputFileName = WorkFiles.ReportWorkFileName;

            _SyncRunner.SyncPlanPair = Input.SyncPlanPair;
            _SyncRunner.SelectedItems = Input.SelectedItems;

            _SyncRunner.Progress        += new SyncRunner.ProgressEventHandler(SyncRunProgress);
            _SyncRunner.ItemFinished    += new SyncRunner.SyncJobItemFinishedEventHandler(SyncRunItemFinished);
            _SyncRunner.ReportLineAdded += new SyncRunner.LineAddedEventHandler(SyncRunReportLineAdded);

            SyncPlanForm.SyncRunProcessResult Result = new SyncPlanForm.SyncRunProcessResult();
            try
            {
                Result.SyncRun = _SyncRunner.RunSync();
                Result.Report = _SyncRunner.Report;
                Result.SummaryReport = _SyncRunner.SummaryReport;
                Result.Aborted = _SyncRunner.Aborted;
                Result.AbortReason = _SyncRunner.AbortReason;
                Result.AccessDeniedErrorsOccurred = _SyncRunner.AccessDeniedErrorsOccurred;
            }
            finally
            {
                _SyncRunner.ItemFinished   -= new SyncRunner.SyncJobItemFinishedEventHandler(SyncRunItemFinished);
                _SyncRunner.Progress       -= new SyncRunner.ProgressEventHandler(SyncRunProgress);
                _SyncRunner.ReportLineAdded-= new SyncRunner.LineAddedEventHandler(SyncRunReportLineAdded);

                _SyncRunner = null;
            }

            // This line is reached only when RunSync returns. If it throws, no result is set and
            // the exception leaves this handler.
            e.Result = Result;
        }

        /// <summary>
        /// Every announcement updates the progress display before its type-specific handling. An
        /// unknown announcement type throws.
        /// </summary>
        private void SyncRunProcessStatusChange(object sender, BackgroundProcessStatusChangeEventArgs e)
        {
            SyncRunAnnounce SyncRunAnnounce = (SyncRunAnnounce)e.StatusData;
            MainForm.ReportForm.ShowProgress(SyncRunAnnounce.ItemsProcessed,
											 SyncRunAnnounce.TotalItems,
											 SyncRunAnnounce.ItemsProcessedSize,
											 SyncRunAnnounce.TotalItemsSize,
											 SyncRunAnnounce.ItemsFailed,
											 SyncRunAnnounce.ItemsSizeProgressPercentComplete);

            switch (SyncRunAnnounce.AnnounceType)
            {
                case SyncRunAnnounceType.ProgressMessage :
                    SyncJobProgressEventArgs SyncJobProgressEventArgs = (SyncJobProgressEventArgs)SyncRunAnnounce.EventArgs;
                    // The prefix text differs while an abort is pending, so the status line shows
                    // that the run is stopping.
                    if (Aborted)
                        AppStatus.Message = SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT + SyncJobProgressEventArgs.Message;
                    else
                        AppStatus.Message = SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT + SyncJobProgressEventArgs.Message;
                    break;
                // Item-finished announcements need nothing beyond the progress update above.
                case SyncRunAnnounceType.ItemFinished :
                    SyncJobItemFinishedEventArgs SyncJobItemFinishedEventArgs = (SyncJobItemFinishedEventArgs)SyncRunAnnounce.EventArgs;
                    break;
                case SyncRunAnnounceType.ReportLineAdded :
                    SyncReportLineAddedEventArgs SyncReportLineAddedEventArgs = (SyncReportLineAddedEventArgs)SyncRunAnnounce.EventArgs;
                    // The pair is set before the line is added, so the report form links the line
                    // to the pair that produced it.
                    MainForm.ReportForm.SyncPair = SyncReportLineAddedEventArgs.SyncPair;
                    MainForm.ReportForm.AddText(SyncReportLineAddedEventArgs.Line);
                    break;
                default :
                    throw new Exception(SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT);
            }

            // After every announcement, e.CanceProcess is set from the form's Aborted flag.
            e.CanceProcess = Aborted;
        }

        private void SyncRunProgress(object sender, SyncJobProgressEventArgs e)
        {
            _SyncRunProcess.ReportStatusChange(new SyncRunAnnounce(_SyncRunner,
                                                                   SyncRunAnnounceType.ProgressMessage,
                                                                   e),
                                                SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT); // Message is handled by receiving process
            // Only progress events pass cancellation back to the runner. They copy the process's
            // CancelProcess state into e.Cancel.
            e.Cancel = _SyncRunProcess.CancelProcess;
        }

        private void SyncRunItemFinished(object sender, SyncJobItemFinishedEventArgs e)
        {
            // Item completion is forwarded without any cancellation check.
            _SyncRunProcess.ReportStatusChange(new SyncRunAnnounce(_SyncRunner,
                                                                   SyncRunAnnounceType.ItemFinished,
                                                                   e));
        }

        private void SyncRunReportLineAdded(object sender, SyncReportLineAddedEventArgs e)
        {
            // Report lines are forwarded in the same way and are handled in
            // SyncRunProcessStatusChange, where they are appended to the report form.
            _SyncRunProcess.ReportStatusChange(new SyncRunAnnounce(_SyncRunner,
                                                                   SyncRunAnnounceType.ReportLineAdded,
                                                                   e));
        }

        /// <summary>
        /// Removes succeeded items from every pair and clears the form when no pair has anything
        /// left.
        /// </summary>
        private void RemoveSuccessfulItems()
        {
            bool PlanIsEmpty = true;
            foreach (SyncPlanPair PlanPair in _SyncPlan.Pairs)
            {
                // The loop never stops early, so every pair is pruned even after one pair is found
                // to be non-empty.
                if (!RemovePlanPairSuccessfulItems(PlanPair))
                    PlanIsEmpty = false;
            }
            if (PlanIsEmpty)
                Clear();
        }

        private bool RemovePlanPairSuccessfulItems(SyncPlanPair PlanPair)
        {
            // The nodes are visited in the order AllChildrenBackwards returns them.
            foreach (SyncTree Node in PlanPair.SyncTree.AllChildrenBackwards())
            {
                // Only nodes that succeeded and had a real action are touched. Failed nodes and
                // nodes with no action stay in the plan.
                if ((Node.Value.Result == SyncResult.Succeeded) && (Node.Value.Action != SyncActionType.None))
                {
                    if (Node.Value.Item.Directory)
                    {
                        // A succeeded directory that still has children stays in the tree. Its
                        // totals are subtracted, its action is cleared, it is taken out of the
                        // file list, and the empty side's info is copied from the existing side.
                        // For example, a directory present only on the left gets RightInfo =
                        // LeftInfo.
                        if (Node.HasChildren)
                        {
                            PlanPair.Stats.DecTotals(Node);
                            Node.Value.Action = SyncActionType.None;
                            if (_ListFiles != null)
                                _ListFiles.Remove(Node);
                        
                            if (Node.Value.Item.HasLeft)
                                Node.Value.Item.RightInfo = Node.Value.Item.LeftInfo;
                            else
                                Node.Value.Item.LeftInfo = Node.Value.Item.RightInfo;
                        }
                        else
                            RemoveFile(PlanPair, Node);
                    }
                    else
                        RemoveFile(PlanPair, Node);
                }
            }

            // Returns true when the pair's tree has no children left, which RemoveSuccessfulItems
            // treats as an empty pair.
            return (!PlanPair.SyncTree.HasChildren);
        }

    }
}
