/*
 * Runs a wizard that sets up a Windows Task Scheduler task for the sync project held in
 * LorneTor.SyncProjectStore. The pages run Start, Archiving, Emailing, Login, then Scheduled.
 * Archiving and Emailing show and edit project settings, and leaving Login moving forwards creates
 * the task with the entered credentials. If the project is already scheduled, the form opens
 * straight on the Scheduled summary page. The private _NewTask flag links OnShowing, the Login
 * page and error cleanup, so a failed attempt only removes a task that this run created.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;

namespace TorteNor
{
	public partial class ScheduleWizardForm : TORTALIX.WinControls.AdvancedForm
	{
		/// <summary>
		/// True until a task is known to exist, either found on showing or created on the Login
		/// page; only then may a failed create delete the task.
		/// </summary>
		private bool _NewTask;
		/// <summary>
		/// Set by the Sync Plan button so the caller can read CreateSyncPlan after the dialog
		/// closes with OK.
		/// </summary>
		private bool _CreateSyncPlan;

		public ScheduleWizardForm()
		{
			_NewTask = true;

			//Required for Windows Form Designer support
			InitializeComponent();
			HelpTopicId = 40;
		}

		protected override void OnShowing(TORTALIX.WinControls.AdvancedFormShowingEventArgs e)
		{
			base.OnShowing(e);

			// An existing schedule skips the wizard; Back and Next are hidden because the summary
			// page has no next or previous step.
			if (Schedule.ProjectIsScheduled(Project))
			{
				//already scheduled, show summary
				_NewTask = false;
				pgsWizard.ActivePage = pgScheduled;
				ShowSummary();

				//hide wizard buttons
				butNext.Visible = false;
				butBack.Visible = false;
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
		}

		#region  Project

		private LorneTor.SyncProject Project
		{
			get { return LorneTor.SyncProjectStore.Project; }
		}

		#endregion

		#region  CreateSyncPlan

		public bool CreateSyncPlan
		{
			get { return _CreateSyncPlan; }
			set { _CreateSyncPlan = value; }
		}

		private void butSyncPlan_Click(object sender, EventArgs e)
		{
			_CreateSyncPlan = true;
			this.DialogResult = DialogResult.OK;
		}

		#endregion

		#region  pgArchiving

		private void pgArchiving_PageInit(object Sender, TORTALIX.WinControls.AdvancedPageInitEventArgs e)
		{
			ShowArchiving();
		}

		private void ShowArchiving()
		{
			// working out if archiving is setup isn't very simple, for now just use archiving mode

			if (Project.ArchivingOn)
				labArchiving.Text = "Versions of your backup archive will be saved to the archive location.";
			else
				labArchiving.Text = "Versions of your backup archive will be written over each time.";
		}

		private void butSetupArchiving_Click(object sender, EventArgs e)
		{
			// The label is refreshed only when settings are accepted with OK, since a cancelled
			// dialog leaves ArchivingOn unchanged.
			using (ProjectSettingsForm F = new ProjectSettingsForm())
			{
				F.InitialSection = ProjectSettingsFormSection.Archiving;
				if (F.ShowDialog() != DialogResult.OK)
					return;
			}
			ShowArchiving();
		}

		#endregion

		#region  pgEmailing

		private void pgEmailing_PageInit(object Sender, TORTALIX.WinControls.AdvancedPageInitEventArgs e)
		{
			ShowEmailing();
		}

		private void ShowEmailing()
		{
			if (Project.EmailReports)
				labEmailing.Text = "The report will be emailed to the recipients specified in the email setup.";
			else
				labEmailing.Text = "The report will not be emailed.";
		}

		private void butSetupEmailing_Click(object sender, EventArgs e)
		{
			using (ProjectSettingsForm F = new ProjectSettingsForm())
			{
				F.InitialSection = ProjectSettingsFormSection.Emailing;
				if (F.ShowDialog() != DialogResult.OK)
					return;
			}
			ShowEmailing();
		}

		#endregion

		#region  pgLogin

		private void pgLogin_PageInit(object Sender, TORTALIX.WinControls.AdvancedPageInitEventArgs e)
		{
			//set user name
			if (txtUserName.Text == string.Empty)
				txtUserName.Text = TORTALIX.General.SystemInfo.WindowsUserDomainName + "\\" + TORTALIX.General.SystemInfo.WindowsUserName;
		}

		private void pgLogin_PageLeave(object Sender, TORTALIX.WinControls.AdvancedPageLeaveEventArgs e)
		{
			try
			{
				TORTALIX.General.AppStatus.BusyOn("Scheduling...");
				// The inner finally clears the busy state even when scheduling throws, before the
				// outer catch shows its prompt.
				try
				{
					Schedule.CreateProjectSchedule(Project, LorneTor.SyncProjectStore.ProjectFileName, feReport.FileName, txtUserName.Text, txtPassword.Text);
				}
				finally
				{
					TORTALIX.General.AppStatus.BusyOff();
				}
			}
			catch (Exception X)
			{
				//need to delete task but use a try because operation could have failed because task has not been created yet
				if (_NewTask)
				{
					try
					{
						Schedule.DeleteProjectTask(Project);
					}
					catch
					{
					}
				}

				TORTALIX.WinControls.Prompt.Error("Schedule Failed." + Environment.NewLine + Environment.NewLine + "This may be because an incorrect user name or password were entered." + X.Message);
				// Keeps the user on the Login page to correct the name or password and retry.
				e.AllowLeavePage = false;
				return;
			}

			TORTALIX.WinControls.Prompt.Info("Schedule Created" + Environment.NewLine + Environment.NewLine + "Next, the task in Windows Task Scheduler will open. " + Environment.NewLine + Environment.NewLine + "Add triggers and setup the task in the Task Scheduler as you see fit - for example start times and repeat intervals/durations.");

			//open task in windows scheduler to edit triggers
			EditSchedule();

			TORTALIX.WinControls.Prompt.Info("Switch back to this window when you have finished in Task Scheduler.");

			// After a successful create, any later failure in this session, for example after Run
			// Wizard Again, no longer deletes the task.
			_NewTask = false;
		}

		#endregion

		#region  pgScheduled

		private void pgScheduled_PageInit(object Sender, TORTALIX.WinControls.AdvancedPageInitEventArgs e)
		{
			butNext.Visible = false;
			butBack.Visible = false;
		}

		private void ShowSummary()
		{
			TORTALIX.General.AppStatus.BusyOn("Getting details of scheduled task ...");
			try
			{
				// Clearing first stops repeated refreshes, such as after each edit, from
				// duplicating lines.
				lbTriggers.Items.Clear();
				string[] S = Schedule.ProjectScheduleSummary(Project);
				lbTriggers.Items.AddRange(S);
			}
			finally
			{
				TORTALIX.General.AppStatus.BusyOff();
			}
		}

		private void EditSchedule()
		{
			Schedule.ShowProjectTask(Project);
			// Runs after ShowProjectTask returns, so the list picks up any trigger changes made in
			// Task Scheduler.
			ShowSummary();
		}

		private void butEditSchedule_Click(object sender, EventArgs e)
		{
			EditSchedule();
		}

		private void butDeleteSchedule_Click(object sender, EventArgs e)
		{
			if (!TORTALIX.WinControls.Prompt.Confirm("Are you sure you want to delete the scheduled task for this sync project?", false))
				return;

			Schedule.DeleteProjectTask(Project);
			// Deletion closes the form with OK, not Cancel, so the caller sees that the schedule
			// changed.
			this.DialogResult = DialogResult.OK;
		}

		private void butRunWizardAgain_Click(object sender, EventArgs e)
		{
			butNext.Visible = true;
			butBack.Visible = true;

			pgsWizard.ActivatePage(pgStart);
			// History is cleared after moving to Start, so Back cannot lead back to the summary
			// page.
			pgsWizard.ClearHistory();
		}

		#endregion

		private void butClose_Click(object sender, EventArgs e)
		{
			//special close button for scheduled, here it is treated as a next
			if (pgsWizard.ActivePage == pgScheduled)
				this.DialogResult = DialogResult.OK;
			else
				this.DialogResult = DialogResult.Cancel;
		}

		private void butHelp_Click(object sender, EventArgs e)
		{
			TORTALIX.WinControls.HelpTools.ShowTopic(this, HelpTopicId);
		}
	}
}
