/*
 * Handles ribbon button events for the report view, importing sync pairs, scheduling, building a
 * command line and opening help pages. Most handlers return at once while AppStatus.Busy is set,
 * so none of them starts while another operation is running. The report buttons pass their work to
 * ReportForm. The import paths add each SyncPair to HomeForm and then call CheckSyncPairs. Archive
 * integrity errors are appended to the report as they are raised.
 */
#region Using

using System;
using System.IO;
using System.Windows.Forms;

using DevComponents.Editors;
using DevComponents.DotNetBar;

using TORTALIX.General;
using TORTALIX.ArchiveCommon;
using TORTALIX.DotNetBar;
using TORTALIX.WinControls;

using TORTALIX.Cloud;
using TORTALIX.Company;
using TORTALIX.GoogleCloud;
using TORTALIX.AWS;

using LorneTor;

#endregion

namespace TorteNor
{
    public partial class MainForm : AdvancedRibbonForm
    {
        #region Archive check errors

        /// <summary>
        /// Writes the file name on one line and the indented error message on the next, with an
        /// extra line break after it. Application.DoEvents lets the form process pending messages,
        /// so the report can repaint while the check keeps raising errors.
        /// </summary>
        private void ArchivesCheckError(object sender, CheckArchivesIntegrityErrorEventArgs e)
        {
            ReportForm.AddText(e.FileName);
            ReportForm.AddText("     " + e.ErrorMessage + Environment.NewLine);
            Application.DoEvents();
        }

        #endregion

        private void butHistoryArchivePurge_Click (object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
        }

        /// <summary>
        /// Imports an old-format project file into the current Project and adds the resulting pair
        /// to the home view. It then warns which old settings were not carried over and rechecks
        /// the pairs.
        /// </summary>
        private void ImportOldProject(string FileName)
        {
            SyncPair sp = Import.ImportOldProject(FileName, Project);

            HomeForm.AddSyncPair(sp);

            Prompt.Warning("Sync pair imported.  Please check setings as old program allowed more free options." + Environment.NewLine +
                           Environment.NewLine + "Not imported..." + Environment.NewLine +
                            "- Busy Indicators" + Environment.NewLine + "- Sync for..." + Environment.NewLine + "- Move Deleted (deleted store)" + Environment.NewLine + Environment.NewLine +
                            "Ensure sync order is as expected.");

            // This runs after the pair is added, so the check sees the new pair.
            CheckSyncPairs();
        }

        private void butImportPair_Click (object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;

            // The free edition is blocked only when the project already has at least one pair. An
            // empty project can still import a file that holds several pairs.
            if (Project.SyncPairs.Count > 0 && TORTALIXLicense.FreeLicense)
            {
                FreeEditionPrompts.MutipleSyncPairs();
                return;
            }

            OpenFileDialog of = new OpenFileDialog();
            of.Title = "Import Sync File";
            of.Filter = FileFilters.SyncFile + "|" + FileFilters.AllFiles;
            if (of.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            // The extension is lowercased before the comparison, so an upper-case extension still
            // takes the old-format path.
            if (FileTools.GetFileExt(of.FileName).ToLower() == Parameters.OldProjectExt)
            {
                // Unlike ImportOldProject above, this call passes null instead of Project.
                SyncPair sp = Import.ImportOldProject(of.FileName, null);

                HomeForm.AddSyncPair(sp);

                Prompt.Warning("Sync pair imported.  Please check setings as old program allowed more free options." + Environment.NewLine +
                               Environment.NewLine + "Not imported..." + Environment.NewLine +
                                "- Busy Indicators" + Environment.NewLine + "- Sync for..." + Environment.NewLine + "- Move Deleted (deleted store)" +
                                Environment.NewLine + Environment.NewLine + "Ensure sync order is as expected.");
            }
            else
            {
                SyncPair[] sps = Import.ImportCurrentProjectFormat(of.FileName);
                // A null result means there is nothing to add, and the method returns without
                // calling CheckSyncPairs.
                if (sps == null)
                    return;

                foreach(SyncPair sp in sps)
                {
                    HomeForm.AddSyncPair(sp);
                }
            }

            CheckSyncPairs();
        }

        /// <summary>
        /// Replaces the tooltip body just before it is shown, but only for three buttons; any other
        /// source keeps its existing text. For the two sync buttons, the text depends on
        /// Project.AllowSyncNow.
        /// </summary>
        private void sttMain_BeforeTooltipDisplay (object sender, SuperTooltipEventArgs e)
        {
            if (e.Source == butHomeSync)
            {
                if (Project.AllowSyncNow)
                    e.TooltipInfo.BodyText = "Synchronize this project through the selected option below." + Environment.NewLine + Environment.NewLine +
                                        "You can hold Shift to override Confirm To Sync option for this sync only.";
                else
                    e.TooltipInfo.BodyText = "Synchronization options are reserved for the Home tab." + Environment.NewLine + Environment.NewLine +
                                        "Switch to the Home tab to synchronize this project.";
                return;
            }

            if (e.Source == butExplorerSync)
            {
                if (Project.AllowSyncNow)
                    e.TooltipInfo.BodyText = "Open this project in Explorer behaviour, which tries to match files in the same location on the two paths with the " +
                                        "same name, size and date.  Possible matches are for user adjudication, and suppressed otherwise." + Environment.NewLine + Environment.NewLine +
                                        "You can hold Shift to override Confirm To Sync option for this sync only.";
                else
                    e.TooltipInfo.BodyText = "Synchronization options are reserved for the Home tab." + Environment.NewLine + Environment.NewLine +
                                        "Switch to the Home tab to synchronize this project.";
                return;
            }

            // The plan-find tooltip is replaced only when AutoExpandOnClick is off, and the text
            // ties that state to read-only mode.
            if (e.Source == butPlanFind && !butPlanFind.AutoExpandOnClick)
            {
                e.TooltipInfo.BodyText = "Read Only mode is current active for this project, which disables creation of Plans.";
                return;
            }
        }

        private void butReportSave_Click (object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;

            ReportForm.SaveReport();
        }

        private void butReportNextError_Click (object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;

            ReportForm.FindNextError();
        }

        private void butReportPrevError_Click (object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;

            ReportForm.FindPrevError();
        }

        /// <summary>
        /// Unchecks the summary button and checks the full button, so exactly one stays checked,
        /// and keeps ReportForm.SummaryMode in step with them. Being internal, it skips the busy
        /// check that the click handler does.
        /// </summary>
        internal void ReportFullView()
        {
            butFullReport.Checked = true;
            butSummaryReport.Checked = false;
            ReportForm.SummaryMode = false;
        }

        internal void ReportSummaryView()
        {
            butFullReport.Checked = false;
            butSummaryReport.Checked = true;
            ReportForm.SummaryMode = true;
        }

        private void butFullReport_Click (object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;

            ReportFullView();
        }

        private void butSummaryReport_Click (object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;

            ReportSummaryView();
        }

        /// <summary>
        /// Rejects a new, unsaved project with an info message before the command-line dialog is
        /// opened.
        /// </summary>
        private void butMakeCmdLine_Click (object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;

            if (SyncProjectStore.HaveNewProject)
            {
                Prompt.Info("A new project cannot create any useful output, please use a saved project.");
                return;
            }

            // The using block disposes the dialog once it has closed.
            using (MakeCmdLineForm MakeCmdLineForm = new MakeCmdLineForm())
                MakeCmdLineForm.ShowDialog();
        }

        /// <summary>
        /// The gates run in order: busy, free licence, then unsaved project. An unsaved project
        /// must be saved first, and a declined or failed save ends the handler.
        /// </summary>
        private void butSchedule_Click (object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;

            if (TORTALIXLicense.FreeLicense)
            {
                FreeEditionPrompts.Sheduler();
                return;
            }

            if (SyncProjectStore.HaveNewProject)
            {
                if (Prompt.Confirm("To add to schedule, project needs to be saved first.  Do you wish to save?", false))
                {
                    if (!SaveProjectAs())
                        return;
                }
                else
                    return;
            }

            using (ScheduleWizardForm ScheduleWizardForm = new ScheduleWizardForm())
            {
                // On cancel, CurrentForm.SetOptions is called instead of SetOptions, and the
                // schedule button state is left unchanged.
                if (ScheduleWizardForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    CurrentForm.SetOptions();
                    return;
                }

                SetOptions();

                // When the wizard asks for a sync plan, CreateSyncPlanAll runs and the method
                // returns before butSchedule.Checked is refreshed.
                if (ScheduleWizardForm.CreateSyncPlan)
                {
                    CreateSyncPlanAll(false, true);
                    return;
                }
            }

            // Sets the button's checked state from whether the project is now scheduled.
            butSchedule.Checked = Schedule.ProjectIsScheduled(Project);
        }

        /// <summary>
        /// Opens the privacy policy address through FileTools.RunFile. Unlike most handlers here,
        /// it has no busy check.
        /// </summary>
        private void butPrivacyPolicy_Click (object sender, EventArgs e)
        {
            FileTools.RunFile(ProgramInfo.PrivacyPolicyURL);
        }
        private void butVersionNotes_Click(object sender, EventArgs e)
        {
            HelpTools.ShowTopic(this, HelpTopics.VersionNotes);
        }

        /// <summary>
        /// Designer components are released only when disposing is true, that is, on an explicit
        /// Dispose rather than from a finalizer. Base cleanup always runs afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
    }
}
