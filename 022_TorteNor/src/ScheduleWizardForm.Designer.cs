#pragma warning disable 1591

namespace TorteNor
{
	partial class ScheduleWizardForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region  Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduleWizardForm));
            this.pgsWizard = new TORTALIX.WinControls.AdvancedPages();
            this.pgStart = new TORTALIX.WinControls.AdvancedPage();
            this.advancedLabel3 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel2 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
            this.butSyncPlan = new TORTALIX.WinControls.AdvancedButton();
            this.labScheduleYourSyncJobToRunAutomatically = new TORTALIX.WinControls.AdvancedLabel();
            this.pgLogin = new TORTALIX.WinControls.AdvancedPage();
            this.advancedLabel10 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel11 = new TORTALIX.WinControls.AdvancedLabel();
            this.txtPassword = new TORTALIX.WinControls.AdvancedTextBox();
            this.txtUserName = new TORTALIX.WinControls.AdvancedTextBox();
            this.labPassword = new TORTALIX.WinControls.AdvancedLabel();
            this.labWindowsUserAccountName = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel9 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel6 = new TORTALIX.WinControls.AdvancedLabel();
            this.pgEmailing = new TORTALIX.WinControls.AdvancedPage();
            this.advancedLabel4 = new TORTALIX.WinControls.AdvancedLabel();
            this.feReport = new TORTALIX.WinControls.AdvancedFileEdit();
            this.labReportFileName = new TORTALIX.WinControls.AdvancedLabel();
            this.labEmailing = new TORTALIX.WinControls.AdvancedLabel();
            this.butSetupEmailing = new TORTALIX.WinControls.AdvancedButton();
            this.advancedLabel8 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel5 = new TORTALIX.WinControls.AdvancedLabel();
            this.pgArchiving = new TORTALIX.WinControls.AdvancedPage();
            this.butSetupArchiving = new TORTALIX.WinControls.AdvancedButton();
            this.labArchiving = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel7 = new TORTALIX.WinControls.AdvancedLabel();
            this.labBackupArchive = new TORTALIX.WinControls.AdvancedLabel();
            this.pgScheduled = new TORTALIX.WinControls.AdvancedPage();
            this.labToSetupOptionsAgainSuchAsUserAccount = new TORTALIX.WinControls.AdvancedLabel();
            this.labToCancelTheScheduledSync = new TORTALIX.WinControls.AdvancedLabel();
            this.labToChangesScheduledTimesEtc = new TORTALIX.WinControls.AdvancedLabel();
            this.butRunWizardAgain = new TORTALIX.WinControls.AdvancedButton();
            this.butDeleteSchedule = new TORTALIX.WinControls.AdvancedButton();
            this.butEditSchedule = new TORTALIX.WinControls.AdvancedButton();
            this.lbTriggers = new TORTALIX.WinControls.AdvancedListBox();
            this.advancedLabel13 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel12 = new TORTALIX.WinControls.AdvancedLabel();
            this.butBack = new TORTALIX.WinControls.AdvancedButton();
            this.butNext = new TORTALIX.WinControls.AdvancedButton();
            this.butClose = new TORTALIX.WinControls.AdvancedButton();
            this.advancedPictureBox1 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.ipMain = new DevComponents.DotNetBar.ItemPanel();
            this.butHelp = new TORTALIX.WinControls.AdvancedButton();
            ((System.ComponentModel.ISupportInitialize)(this.pgsWizard)).BeginInit();
            this.pgsWizard.SuspendLayout();
            this.pgStart.SuspendLayout();
            this.pgLogin.SuspendLayout();
            this.pgEmailing.SuspendLayout();
            this.pgArchiving.SuspendLayout();
            this.pgScheduled.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pgsWizard
            // 
            this.pgsWizard.ActivePage = this.pgStart;
            this.pgsWizard.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pgsWizard.BackColor = System.Drawing.SystemColors.Window;
            this.pgsWizard.CheckInitPage = TORTALIX.WinControls.CheckInitPageType.MovingForwards;
            this.pgsWizard.CheckLeavePage = TORTALIX.WinControls.CheckLeavePageType.MovingForwards;
            this.pgsWizard.Controls.Add(this.pgStart);
            this.pgsWizard.Controls.Add(this.pgLogin);
            this.pgsWizard.Controls.Add(this.pgEmailing);
            this.pgsWizard.Controls.Add(this.pgArchiving);
            this.pgsWizard.Controls.Add(this.pgScheduled);
            this.pgsWizard.DescriptionLabel = null;
            this.pgsWizard.KeepHistory = true;
            this.pgsWizard.Location = new System.Drawing.Point(138, 0);
            this.pgsWizard.Name = "pgsWizard";
            this.pgsWizard.Pages.Add(this.pgStart);
            this.pgsWizard.Pages.Add(this.pgArchiving);
            this.pgsWizard.Pages.Add(this.pgEmailing);
            this.pgsWizard.Pages.Add(this.pgLogin);
            this.pgsWizard.Pages.Add(this.pgScheduled);
            this.pgsWizard.Size = new System.Drawing.Size(457, 269);
            this.pgsWizard.TabIndex = 0;
            this.pgsWizard.TabStop = false;
            this.pgsWizard.Text = "Schedule Wizard";
            this.pgsWizard.TitleLabel = null;
            this.pgsWizard.WizardBackButton = this.butBack;
            this.pgsWizard.WizardNextButton = this.butNext;
            // 
            // pgStart
            // 
            this.pgStart.AdvancedImageButton = null;
            this.pgStart.Controls.Add(this.advancedLabel3);
            this.pgStart.Controls.Add(this.advancedLabel2);
            this.pgStart.Controls.Add(this.advancedLabel1);
            this.pgStart.Controls.Add(this.butSyncPlan);
            this.pgStart.Controls.Add(this.labScheduleYourSyncJobToRunAutomatically);
            this.pgStart.Location = new System.Drawing.Point(0, 0);
            this.pgStart.Name = "pgStart";
            this.pgStart.Size = new System.Drawing.Size(457, 269);
            this.pgStart.TabIndex = 0;
            this.pgStart.ToolButton = null;
            // 
            // advancedLabel3
            // 
            this.advancedLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel3.Location = new System.Drawing.Point(10, 239);
            this.advancedLabel3.Name = "advancedLabel3";
            this.advancedLabel3.Size = new System.Drawing.Size(434, 23);
            this.advancedLabel3.TabIndex = 4;
            this.advancedLabel3.Text = "Continue for the next screen.";
            // 
            // advancedLabel2
            // 
            this.advancedLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel2.Location = new System.Drawing.Point(10, 88);
            this.advancedLabel2.Name = "advancedLabel2";
            this.advancedLabel2.Size = new System.Drawing.Size(434, 62);
            this.advancedLabel2.TabIndex = 3;
            this.advancedLabel2.Text = "This wizard will help you setup a schedule for your sync project, to run automatic" +
                "ally at times you specify.";
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel1.Location = new System.Drawing.Point(10, 37);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(434, 38);
            this.advancedLabel1.TabIndex = 2;
            this.advancedLabel1.Text = "Choose to setup a schedule to automatically run a Sync Plan, or the entire contro" +
                "lled sync (where it finds a plan to run when there are changes on your source/cl" +
                "ient location).";
            // 
            // butSyncPlan
            // 
            this.butSyncPlan.Image = global::TorteNor.Properties.Resources.SyncPlan32;
            this.butSyncPlan.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.butSyncPlan.Location = new System.Drawing.Point(204, 150);
            this.butSyncPlan.Name = "butSyncPlan";
            this.butSyncPlan.Size = new System.Drawing.Size(49, 70);
            this.butSyncPlan.TabIndex = 1;
            this.butSyncPlan.Text = "Sync Plan";
            this.butSyncPlan.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.butSyncPlan.Click += new System.EventHandler(this.butSyncPlan_Click);
            // 
            // labScheduleYourSyncJobToRunAutomatically
            // 
            this.labScheduleYourSyncJobToRunAutomatically.AutoSize = true;
            this.labScheduleYourSyncJobToRunAutomatically.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labScheduleYourSyncJobToRunAutomatically.Location = new System.Drawing.Point(101, 9);
            this.labScheduleYourSyncJobToRunAutomatically.Name = "labScheduleYourSyncJobToRunAutomatically";
            this.labScheduleYourSyncJobToRunAutomatically.Size = new System.Drawing.Size(254, 13);
            this.labScheduleYourSyncJobToRunAutomatically.TabIndex = 0;
            this.labScheduleYourSyncJobToRunAutomatically.Text = "Schedule your Sync Job to Run Automatically";
            // 
            // pgLogin
            // 
            this.pgLogin.AdvancedImageButton = null;
            this.pgLogin.Controls.Add(this.advancedLabel10);
            this.pgLogin.Controls.Add(this.advancedLabel11);
            this.pgLogin.Controls.Add(this.txtPassword);
            this.pgLogin.Controls.Add(this.txtUserName);
            this.pgLogin.Controls.Add(this.labPassword);
            this.pgLogin.Controls.Add(this.labWindowsUserAccountName);
            this.pgLogin.Controls.Add(this.advancedLabel9);
            this.pgLogin.Controls.Add(this.advancedLabel6);
            this.pgLogin.Location = new System.Drawing.Point(0, 0);
            this.pgLogin.Name = "pgLogin";
            this.pgLogin.Size = new System.Drawing.Size(457, 269);
            this.pgLogin.TabIndex = 3;
            this.pgLogin.ToolButton = null;
            this.pgLogin.PageInit += new TORTALIX.WinControls.AdvancedPage.AdvancedPageInitEventHandler(this.pgLogin_PageInit);
            this.pgLogin.PageLeave += new TORTALIX.WinControls.AdvancedPage.AdvancedPageLeaveEventHandler(this.pgLogin_PageLeave);
            // 
            // advancedLabel10
            // 
            this.advancedLabel10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel10.Location = new System.Drawing.Point(10, 227);
            this.advancedLabel10.Name = "advancedLabel10";
            this.advancedLabel10.Size = new System.Drawing.Size(434, 38);
            this.advancedLabel10.TabIndex = 11;
            this.advancedLabel10.Text = "Next, the task in Windows Task Scheduler will open. Just add your required trigge" +
                "rs and set other settings as required.";
            // 
            // advancedLabel11
            // 
            this.advancedLabel11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel11.Location = new System.Drawing.Point(10, 93);
            this.advancedLabel11.Name = "advancedLabel11";
            this.advancedLabel11.Size = new System.Drawing.Size(434, 38);
            this.advancedLabel11.TabIndex = 10;
            this.advancedLabel11.Text = "If you have chosen a Windows user account for the sync to run under in program se" +
                "ttings, you will need to enter the password of that account below. Otherwise th" +
                "e sync task will run under your Windows account.";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(178, 176);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '●';
            this.txtPassword.Required = true;
            this.txtPassword.Size = new System.Drawing.Size(147, 20);
            this.txtPassword.TabIndex = 9;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(178, 148);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Required = true;
            this.txtUserName.Size = new System.Drawing.Size(147, 20);
            this.txtUserName.TabIndex = 8;
            // 
            // labPassword
            // 
            this.labPassword.AutoSize = true;
            this.labPassword.Location = new System.Drawing.Point(119, 180);
            this.labPassword.Name = "labPassword";
            this.labPassword.Size = new System.Drawing.Size(53, 13);
            this.labPassword.TabIndex = 6;
            this.labPassword.Text = "Password";
            // 
            // labWindowsUserAccountName
            // 
            this.labWindowsUserAccountName.AutoSize = true;
            this.labWindowsUserAccountName.Location = new System.Drawing.Point(27, 152);
            this.labWindowsUserAccountName.Name = "labWindowsUserAccountName";
            this.labWindowsUserAccountName.Size = new System.Drawing.Size(145, 13);
            this.labWindowsUserAccountName.TabIndex = 5;
            this.labWindowsUserAccountName.Text = "Windows User Account Name";
            // 
            // advancedLabel9
            // 
            this.advancedLabel9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel9.Location = new System.Drawing.Point(10, 37);
            this.advancedLabel9.Name = "advancedLabel9";
            this.advancedLabel9.Size = new System.Drawing.Size(434, 46);
            this.advancedLabel9.TabIndex = 4;
            this.advancedLabel9.Text = "The schedule will be created with Windows Task Scheduler. You will need to confir" +
                "m your Windows username and password to enable this.";
            // 
            // advancedLabel6
            // 
            this.advancedLabel6.AutoSize = true;
            this.advancedLabel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel6.Location = new System.Drawing.Point(170, 9);
            this.advancedLabel6.Name = "advancedLabel6";
            this.advancedLabel6.Size = new System.Drawing.Size(117, 13);
            this.advancedLabel6.TabIndex = 1;
            this.advancedLabel6.Text = "Windows User Login";
            // 
            // pgEmailing
            // 
            this.pgEmailing.AdvancedImageButton = null;
            this.pgEmailing.Controls.Add(this.advancedLabel4);
            this.pgEmailing.Controls.Add(this.feReport);
            this.pgEmailing.Controls.Add(this.labReportFileName);
            this.pgEmailing.Controls.Add(this.labEmailing);
            this.pgEmailing.Controls.Add(this.butSetupEmailing);
            this.pgEmailing.Controls.Add(this.advancedLabel8);
            this.pgEmailing.Controls.Add(this.advancedLabel5);
            this.pgEmailing.Location = new System.Drawing.Point(0, 0);
            this.pgEmailing.Name = "pgEmailing";
            this.pgEmailing.Size = new System.Drawing.Size(457, 269);
            this.pgEmailing.TabIndex = 2;
            this.pgEmailing.ToolButton = null;
            this.pgEmailing.PageInit += new TORTALIX.WinControls.AdvancedPage.AdvancedPageInitEventHandler(this.pgEmailing_PageInit);
            // 
            // advancedLabel4
            // 
            this.advancedLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel4.Location = new System.Drawing.Point(10, 181);
            this.advancedLabel4.Name = "advancedLabel4";
            this.advancedLabel4.Size = new System.Drawing.Size(434, 23);
            this.advancedLabel4.TabIndex = 9;
            this.advancedLabel4.Text = "You can optionally save the report to a file in addition to/instead of emailing." +
                "";
            // 
            // feReport
            // 
            this.feReport.ActionType = TORTALIX.WinControls.FileEditActionType.Save;
            this.feReport.BackColor = System.Drawing.SystemColors.Window;
            this.feReport.DefaultExtension = "html";
            this.feReport.FileName = "";
            this.feReport.Filter = "HTML (*.html)|*.html|All Files (*.*)|*.*";
            this.feReport.Location = new System.Drawing.Point(100, 220);
            this.feReport.Name = "feReport";
            this.feReport.Size = new System.Drawing.Size(295, 20);
            this.feReport.TabIndex = 8;
            this.feReport.TextBackColor = System.Drawing.SystemColors.Window;
            this.feReport.TextForeColor = System.Drawing.SystemColors.WindowText;
            this.feReport.Title = "Save Sync Report To A File As ...";
            // 
            // labReportFileName
            // 
            this.labReportFileName.AutoSize = true;
            this.labReportFileName.Location = new System.Drawing.Point(10, 224);
            this.labReportFileName.Name = "labReportFileName";
            this.labReportFileName.Size = new System.Drawing.Size(84, 13);
            this.labReportFileName.TabIndex = 7;
            this.labReportFileName.Text = "Report file name";
            // 
            // labEmailing
            // 
            this.labEmailing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labEmailing.Location = new System.Drawing.Point(10, 75);
            this.labEmailing.Name = "labEmailing";
            this.labEmailing.Size = new System.Drawing.Size(434, 33);
            this.labEmailing.TabIndex = 6;
            this.labEmailing.Text = "labEmailing";
            // 
            // butSetupEmailing
            // 
            this.butSetupEmailing.Location = new System.Drawing.Point(156, 111);
            this.butSetupEmailing.Name = "butSetupEmailing";
            this.butSetupEmailing.Size = new System.Drawing.Size(144, 23);
            this.butSetupEmailing.TabIndex = 5;
            this.butSetupEmailing.Text = "Setup Emailing...";
            this.butSetupEmailing.Click += new System.EventHandler(this.butSetupEmailing_Click);
            // 
            // advancedLabel8
            // 
            this.advancedLabel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel8.Location = new System.Drawing.Point(10, 37);
            this.advancedLabel8.Name = "advancedLabel8";
            this.advancedLabel8.Size = new System.Drawing.Size(434, 38);
            this.advancedLabel8.TabIndex = 4;
            this.advancedLabel8.Text = "When the Sync Plan is run (i.e. the sync has completed), the program will automati" +
                "cally email a report.";
            // 
            // advancedLabel5
            // 
            this.advancedLabel5.AutoSize = true;
            this.advancedLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel5.Location = new System.Drawing.Point(177, 9);
            this.advancedLabel5.Name = "advancedLabel5";
            this.advancedLabel5.Size = new System.Drawing.Size(102, 13);
            this.advancedLabel5.TabIndex = 1;
            this.advancedLabel5.Text = "Email For Checking";
            // 
            // pgArchiving
            // 
            this.pgArchiving.AdvancedImageButton = null;
            this.pgArchiving.Controls.Add(this.butSetupArchiving);
            this.pgArchiving.Controls.Add(this.labArchiving);
            this.pgArchiving.Controls.Add(this.advancedLabel7);
            this.pgArchiving.Controls.Add(this.labBackupArchive);
            this.pgArchiving.Location = new System.Drawing.Point(0, 0);
            this.pgArchiving.Name = "pgArchiving";
            this.pgArchiving.Size = new System.Drawing.Size(457, 269);
            this.pgArchiving.TabIndex = 1;
            this.pgArchiving.ToolButton = null;
            this.pgArchiving.PageInit += new TORTALIX.WinControls.AdvancedPage.AdvancedPageInitEventHandler(this.pgArchiving_PageInit);
            // 
            // butSetupArchiving
            // 
            this.butSetupArchiving.Location = new System.Drawing.Point(138, 159);
            this.butSetupArchiving.Name = "butSetupArchiving";
            this.butSetupArchiving.Size = new System.Drawing.Size(144, 23);
            this.butSetupArchiving.TabIndex = 6;
            this.butSetupArchiving.Text = "Setup Archiving/Backup...";
            this.butSetupArchiving.Click += new System.EventHandler(this.butSetupArchiving_Click);
            // 
            // labArchiving
            // 
            this.labArchiving.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labArchiving.Location = new System.Drawing.Point(10, 107);
            this.labArchiving.Name = "labArchiving";
            this.labArchiving.Size = new System.Drawing.Size(434, 37);
            this.labArchiving.TabIndex = 4;
            this.labArchiving.Text = "Versions of your archive...";
            // 
            // advancedLabel7
            // 
            this.advancedLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel7.Location = new System.Drawing.Point(10, 37);
            this.advancedLabel7.Name = "advancedLabel7";
            this.advancedLabel7.Size = new System.Drawing.Size(434, 57);
            this.advancedLabel7.TabIndex = 3;
            this.advancedLabel7.Text = "You can make versions of your archive (i.e. specify archiving versions) so that " +
                "different versions of your source/master files are saved to the archive, enabli" +
                "ng you to restore to a previous time if things have gone wrong.";
            // 
            // labBackupArchive
            // 
            this.labBackupArchive.AutoSize = true;
            this.labBackupArchive.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labBackupArchive.Location = new System.Drawing.Point(180, 9);
            this.labBackupArchive.Name = "labBackupArchive";
            this.labBackupArchive.Size = new System.Drawing.Size(96, 13);
            this.labBackupArchive.TabIndex = 1;
            this.labBackupArchive.Text = "Backup Archive";
            // 
            // pgScheduled
            // 
            this.pgScheduled.AdvancedImageButton = null;
            this.pgScheduled.Controls.Add(this.labToSetupOptionsAgainSuchAsUserAccount);
            this.pgScheduled.Controls.Add(this.labToCancelTheScheduledSync);
            this.pgScheduled.Controls.Add(this.labToChangesScheduledTimesEtc);
            this.pgScheduled.Controls.Add(this.butRunWizardAgain);
            this.pgScheduled.Controls.Add(this.butDeleteSchedule);
            this.pgScheduled.Controls.Add(this.butEditSchedule);
            this.pgScheduled.Controls.Add(this.lbTriggers);
            this.pgScheduled.Controls.Add(this.advancedLabel13);
            this.pgScheduled.Controls.Add(this.advancedLabel12);
            this.pgScheduled.Location = new System.Drawing.Point(0, 0);
            this.pgScheduled.Name = "pgScheduled";
            this.pgScheduled.Size = new System.Drawing.Size(457, 269);
            this.pgScheduled.TabIndex = 4;
            this.pgScheduled.ToolButton = null;
            this.pgScheduled.PageInit += new TORTALIX.WinControls.AdvancedPage.AdvancedPageInitEventHandler(this.pgScheduled_PageInit);
            // 
            // labToSetupOptionsAgainSuchAsUserAccount
            // 
            this.labToSetupOptionsAgainSuchAsUserAccount.AutoSize = true;
            this.labToSetupOptionsAgainSuchAsUserAccount.Location = new System.Drawing.Point(115, 233);
            this.labToSetupOptionsAgainSuchAsUserAccount.Name = "labToSetupOptionsAgainSuchAsUserAccount";
            this.labToSetupOptionsAgainSuchAsUserAccount.Size = new System.Drawing.Size(220, 13);
            this.labToSetupOptionsAgainSuchAsUserAccount.TabIndex = 12;
            this.labToSetupOptionsAgainSuchAsUserAccount.Text = "to setup options again (such as user account etc).";
            // 
            // labToCancelTheScheduledSync
            // 
            this.labToCancelTheScheduledSync.AutoSize = true;
            this.labToCancelTheScheduledSync.Location = new System.Drawing.Point(115, 192);
            this.labToCancelTheScheduledSync.Name = "labToCancelTheScheduledSync";
            this.labToCancelTheScheduledSync.Size = new System.Drawing.Size(150, 13);
            this.labToCancelTheScheduledSync.TabIndex = 11;
            this.labToCancelTheScheduledSync.Text = "to cancel the scheduled sync.";
            // 
            // labToChangesScheduledTimesEtc
            // 
            this.labToChangesScheduledTimesEtc.AutoSize = true;
            this.labToChangesScheduledTimesEtc.Location = new System.Drawing.Point(115, 149);
            this.labToChangesScheduledTimesEtc.Name = "labToChangesScheduledTimesEtc";
            this.labToChangesScheduledTimesEtc.Size = new System.Drawing.Size(161, 13);
            this.labToChangesScheduledTimesEtc.TabIndex = 10;
            this.labToChangesScheduledTimesEtc.Text = "to change scheduled times, etc.";
            // 
            // butRunWizardAgain
            // 
            this.butRunWizardAgain.Location = new System.Drawing.Point(10, 228);
            this.butRunWizardAgain.Name = "butRunWizardAgain";
            this.butRunWizardAgain.Size = new System.Drawing.Size(99, 23);
            this.butRunWizardAgain.TabIndex = 9;
            this.butRunWizardAgain.Text = "Run Wizard Again";
            this.butRunWizardAgain.Click += new System.EventHandler(this.butRunWizardAgain_Click);
            // 
            // butDeleteSchedule
            // 
            this.butDeleteSchedule.Location = new System.Drawing.Point(10, 187);
            this.butDeleteSchedule.Name = "butDeleteSchedule";
            this.butDeleteSchedule.Size = new System.Drawing.Size(99, 23);
            this.butDeleteSchedule.TabIndex = 8;
            this.butDeleteSchedule.Text = "Delete Schedule";
            this.butDeleteSchedule.Click += new System.EventHandler(this.butDeleteSchedule_Click);
            // 
            // butEditSchedule
            // 
            this.butEditSchedule.Location = new System.Drawing.Point(10, 144);
            this.butEditSchedule.Name = "butEditSchedule";
            this.butEditSchedule.Size = new System.Drawing.Size(99, 23);
            this.butEditSchedule.TabIndex = 7;
            this.butEditSchedule.Text = "Edit Schedule...";
            this.butEditSchedule.Click += new System.EventHandler(this.butEditSchedule_Click);
            // 
            // lbTriggers
            // 
            this.lbTriggers.Location = new System.Drawing.Point(10, 59);
            this.lbTriggers.Name = "lbTriggers";
            this.lbTriggers.Size = new System.Drawing.Size(434, 69);
            this.lbTriggers.TabIndex = 6;
            // 
            // advancedLabel13
            // 
            this.advancedLabel13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel13.Location = new System.Drawing.Point(10, 37);
            this.advancedLabel13.Name = "advancedLabel13";
            this.advancedLabel13.Size = new System.Drawing.Size(434, 19);
            this.advancedLabel13.TabIndex = 5;
            this.advancedLabel13.Text = "The Sync Project is currently scheduled ...";
            // 
            // advancedLabel12
            // 
            this.advancedLabel12.AutoSize = true;
            this.advancedLabel12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel12.Location = new System.Drawing.Point(163, 9);
            this.advancedLabel12.Name = "advancedLabel12";
            this.advancedLabel12.Size = new System.Drawing.Size(138, 13);
            this.advancedLabel12.TabIndex = 2;
            this.advancedLabel12.Text = "Schedule Already Setup";
            // 
            // butBack
            // 
            this.butBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butBack.Location = new System.Drawing.Point(264, 283);
            this.butBack.Name = "butBack";
            this.butBack.Size = new System.Drawing.Size(75, 23);
            this.butBack.TabIndex = 1;
            this.butBack.Text = "< &Back";
            // 
            // butNext
            // 
            this.butNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butNext.Location = new System.Drawing.Point(345, 283);
            this.butNext.Name = "butNext";
            this.butNext.Size = new System.Drawing.Size(75, 23);
            this.butNext.TabIndex = 2;
            this.butNext.Text = "&Next >";
            // 
            // butClose
            // 
            this.butClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butClose.Location = new System.Drawing.Point(426, 283);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(75, 23);
            this.butClose.TabIndex = 3;
            this.butClose.Text = "&Cancel";
            this.butClose.Click += new System.EventHandler(this.butClose_Click);
            // 
            // advancedPictureBox1
            // 
            this.advancedPictureBox1.Image = global::TorteNor.Properties.Resources.Schedule128;
            this.advancedPictureBox1.Location = new System.Drawing.Point(0, 0);
            this.advancedPictureBox1.Name = "advancedPictureBox1";
            this.advancedPictureBox1.Size = new System.Drawing.Size(139, 134);
            this.advancedPictureBox1.TabIndex = 5;
            this.advancedPictureBox1.TabStop = false;
            // 
            // ipMain
            // 
            this.ipMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // 
            // 
            this.ipMain.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.ipMain.BackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.ipMain.BackgroundStyle.BackColorGradientAngle = 90;
            this.ipMain.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ipMain.BackgroundStyle.BorderBottomWidth = 1;
            this.ipMain.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.ipMain.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ipMain.BackgroundStyle.BorderLeftWidth = 1;
            this.ipMain.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ipMain.BackgroundStyle.BorderRightWidth = 1;
            this.ipMain.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ipMain.BackgroundStyle.BorderTopWidth = 1;
            this.ipMain.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ipMain.BackgroundStyle.PaddingBottom = 1;
            this.ipMain.BackgroundStyle.PaddingLeft = 1;
            this.ipMain.BackgroundStyle.PaddingRight = 1;
            this.ipMain.BackgroundStyle.PaddingTop = 1;
            this.ipMain.ContainerControlProcessDialogKey = true;
            this.ipMain.DragDropSupport = true;
            this.ipMain.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.ipMain.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.ipMain.Location = new System.Drawing.Point(0, 134);
            this.ipMain.Name = "ipMain";
            this.ipMain.Size = new System.Drawing.Size(139, 135);
            this.ipMain.TabIndex = 6;
            this.ipMain.Text = "itemPanel1";
            // 
            // butHelp
            // 
            this.butHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butHelp.Location = new System.Drawing.Point(507, 283);
            this.butHelp.Name = "butHelp";
            this.butHelp.Size = new System.Drawing.Size(75, 23);
            this.butHelp.TabIndex = 7;
            this.butHelp.Text = "&Help";
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // ScheduleWizardForm
            // 
            this.AcceptButton = this.butNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butClose;
            this.ClientSize = new System.Drawing.Size(594, 318);
            this.Controls.Add(this.butHelp);
            this.Controls.Add(this.ipMain);
            this.Controls.Add(this.advancedPictureBox1);
            this.Controls.Add(this.butClose);
            this.Controls.Add(this.butNext);
            this.Controls.Add(this.butBack);
            this.Controls.Add(this.pgsWizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScheduleWizardForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Schedule Setup Wizard";
            ((System.ComponentModel.ISupportInitialize)(this.pgsWizard)).EndInit();
            this.pgsWizard.ResumeLayout(false);
            this.pgStart.ResumeLayout(false);
            this.pgStart.PerformLayout();
            this.pgLogin.ResumeLayout(false);
            this.pgLogin.PerformLayout();
            this.pgEmailing.ResumeLayout(false);
            this.pgEmailing.PerformLayout();
            this.pgArchiving.ResumeLayout(false);
            this.pgArchiving.PerformLayout();
            this.pgScheduled.ResumeLayout(false);
            this.pgScheduled.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox1)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion


		private TORTALIX.WinControls.AdvancedPages pgsWizard;
		private TORTALIX.WinControls.AdvancedButton butBack;
		private TORTALIX.WinControls.AdvancedButton butNext;
		private TORTALIX.WinControls.AdvancedButton butClose;
		private TORTALIX.WinControls.AdvancedPictureBox advancedPictureBox1;
		private DevComponents.DotNetBar.ItemPanel ipMain;
		private TORTALIX.WinControls.AdvancedPage pgStart;
		private TORTALIX.WinControls.AdvancedPage pgLogin;
		private TORTALIX.WinControls.AdvancedPage pgEmailing;
		private TORTALIX.WinControls.AdvancedPage pgArchiving;
		private TORTALIX.WinControls.AdvancedLabel labScheduleYourSyncJobToRunAutomatically;
		private TORTALIX.WinControls.AdvancedButton butSyncPlan;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel1;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel2;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel3;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel9;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel6;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel8;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel5;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel7;
		private TORTALIX.WinControls.AdvancedLabel labBackupArchive;
		private TORTALIX.WinControls.AdvancedLabel labArchiving;
		private TORTALIX.WinControls.AdvancedButton butSetupArchiving;
		private TORTALIX.WinControls.AdvancedButton butSetupEmailing;
		private TORTALIX.WinControls.AdvancedFileEdit feReport;
		private TORTALIX.WinControls.AdvancedLabel labReportFileName;
		private TORTALIX.WinControls.AdvancedLabel labEmailing;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel4;
		private TORTALIX.WinControls.AdvancedLabel labPassword;
		private TORTALIX.WinControls.AdvancedLabel labWindowsUserAccountName;
		private TORTALIX.WinControls.AdvancedTextBox txtPassword;
		private TORTALIX.WinControls.AdvancedTextBox txtUserName;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel11;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel10;
		private TORTALIX.WinControls.AdvancedPage pgScheduled;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel12;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel13;
		private TORTALIX.WinControls.AdvancedListBox lbTriggers;
		private TORTALIX.WinControls.AdvancedButton butRunWizardAgain;
		private TORTALIX.WinControls.AdvancedButton butDeleteSchedule;
		private TORTALIX.WinControls.AdvancedButton butEditSchedule;
		private TORTALIX.WinControls.AdvancedLabel labToSetupOptionsAgainSuchAsUserAccount;
		private TORTALIX.WinControls.AdvancedLabel labToCancelTheScheduledSync;
		private TORTALIX.WinControls.AdvancedLabel labToChangesScheduledTimesEtc;
		private TORTALIX.WinControls.AdvancedButton butHelp;
	}
}

#pragma warning restore 1591
