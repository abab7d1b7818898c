/*
 * Modal dialog that edits the shared SyncProject held by SyncProjectStore.Project across six
 * pages: general, Sync Now, emailing, archiving, history and security. The caller sets
 * InitialSection and CanSetPassword after construction, and OnShown then copies the project into
 * the controls with LoadSettings and opens the chosen page through ShowSection. Each navigation
 * button validates the active page before switching. OK validates again, confirms any password
 * change, copies the controls back with SaveSettings and closes with DialogResult.OK. Cancel
 * closes without calling SaveSettings, and the _PasswordChanged flag, raised by edits to the
 * password box, decides whether password validation and warnings run at all.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TORTALIX.WinControls;
using TORTALIX.General;
using LorneTor;

namespace TorteNor
{
public class ProjectSettingsForm : AdvancedForm
{
	// fields
	private System.ComponentModel.IContainer components = null;
	private AdvancedLabel labTitle;
	private AdvancedTextBox txtTitle;
	private TORTALIX.WinControls.AdvancedButton butOk;
	private TORTALIX.WinControls.AdvancedButton butCancel;
	private DevComponents.DotNetBar.ButtonItem butGeneral;
	private DevComponents.DotNetBar.ButtonItem butEmailing;
	private TORTALIX.WinControls.AdvancedPages pgsMain;
	private AdvancedPage pgGeneral;
	private AdvancedPage pgEmailing;
	private AdvancedTextBox txtEmailRecipients;
	private AdvancedTextBox txtEmailFromName;
	private AdvancedTextBox txtEmailFromAddress;
	private AdvancedTextBox txtEmailPassword;
	private AdvancedTextBox txtEmailUser;
	private AdvancedCheckBox chkEmailLogon;
	private AdvancedNumericUpDown numEmailPort;
	private AdvancedTextBox txtEmailSMTPServer;
	private AdvancedCheckBox chkEmailReportsErrors;
	private AdvancedCheckBox chkEmailReports;
	private AdvancedLabel advancedLabel1;
	private AdvancedLabel labPort;
	private AdvancedLabel labSMTPEmailServer;
	private AdvancedLabel advancedLabel2;
	private AdvancedLabel labPassword;
	private AdvancedLabel labUserName;
	private AdvancedLabel labFromName;
	private AdvancedLabel labFromEmailAddress;
	private AdvancedLabel advancedLabel3;
	private AdvancedLabel labRecipients;
	private AdvancedButton butSendTestEmail;
	private AdvancedLabel advancedLabel4;
	private DevComponents.DotNetBar.ButtonItem butArchiving;
	private AdvancedPage pgArchiving;
	private AdvancedCheckBox chkArchivingOn;
	private AdvancedLabel labArchiveBaseFolder;
	private AdvancedDirEdit deArchiveBaseDir;
	private AdvancedLabel advancedLabel6;
	private AdvancedLabel advancedLabel7;
	private AdvancedLabel labDefBaseFolder;
	private AdvancedLabel labDefaultBaseFolderLab;
	private AdvancedLabel advancedLabel8;
	private AdvancedCheckBox chkCreatePlanOnOpen;
	private DevComponents.DotNetBar.ButtonItem butSyncNow;
	private AdvancedPage pgSyncNow;
	private AdvancedPictureBox advancedPictureBox3;
	private AdvancedCheckBox chkAllowSyncNow;
	private AdvancedLabel advancedLabel5;
    private AdvancedCheckBox chkSyncNowStopAttention;
	private AdvancedCheckBox chkSyncNowAskDelete;
	private AdvancedLabel labSyncNow3;
	private AdvancedLabel labSyncNow1;
	private AdvancedLabel labSyncNow2;
	private AdvancedCheckBox chkSyncNowConfirmOlder;
	private AdvancedLabel labSyncNow4;
	private TORTALIX.WinControls.AdvancedButton butHelp;
	private AdvancedLinkLabel lnkReadMoreAboutTheArchivingSystem;
	private AdvancedCheckBox chkEmailFullReport;
    private AdvancedLabel labTheEmailBodyShowsASummaryReport;
	private AdvancedCheckBox chkEmailSSL;
	private DevComponents.DotNetBar.ButtonItem butHistory;
	private AdvancedPage pgHistory;
	private AdvancedNumericUpDown numMaxHistoryRuns;
	private AdvancedLabel labMaxNumberOfPreviousSyncRunsOnHistoryTab;
	private AdvancedButton butUseGmail;
	private AdvancedLabel advancedLabel9;
	private AdvancedCheckBox chkNoSync;
    private AdvancedPictureBox advancedPictureBox1;
    private DevComponents.DotNetBar.ItemPanel ipMain;
    private DevComponents.DotNetBar.ButtonItem butSecurity;
    private AdvancedPage pgSecurity;
    private AdvancedLabel advancedLabel10;
    private AdvancedLabel advancedLabel11;
    private AdvancedTextBox txtPassword;
    private AdvancedTextBox txtConfirmPassword;
    private AdvancedLabel labConfirmPassword;
	
	public ProjectSettingsForm()
	{
		InitializeComponent();

		// Help file
		HelpTopicId = 37; // project settings
	}
	
	/// <summary>
	/// Loading here rather than in the constructor means CanSetPassword and InitialSection, which
	/// can only be set after construction, are already in place when the controls are filled and
	/// the first page is chosen.
	/// </summary>
	protected override void OnShown(EventArgs e)
	{
		base.OnShown (e);

		LoadSettings();

		// The designer leaves the Sync Now page active while the General button is checked; this
		// call brings the checked button and the visible page into line.
		ShowSection( InitialSection );
		
	}
	
	// properties
	public SyncProject Settings
	{
		// Returns the store's current project object, so SaveSettings writes straight into the
		// shared project and nothing is buffered on the form.
		get
		{
			return SyncProjectStore.Project;
		}
	}

	//
	// InitialSection
	//
	private ProjectSettingsFormSection _InitialSection;
	/// <summary>
	/// Read once by OnShown; a value that ShowSection does not handle makes it throw.
	/// </summary>
	public ProjectSettingsFormSection InitialSection
	{
		get { return _InitialSection; }
		set { _InitialSection = value; }
	}
	

	// private methods
	private void LoadSettings()
	{
		// Controls are filled page by page in the same order that SaveSettings reads them back.
		txtTitle.Text = Settings.Title;
		chkCreatePlanOnOpen.Checked = Settings.CreatePlanOnOpen;
		chkNoSync.Checked = Settings.NoSync;

		chkAllowSyncNow.Checked = Settings.AllowSyncNow;
		chkSyncNowConfirmOlder.Checked = Settings.SyncNowConfirmOlder;
		chkSyncNowAskDelete.Checked = Settings.SyncNowAskDelete;
		chkSyncNowStopAttention.Checked = Settings.SyncNowStopAttention;

		chkEmailReports.Checked = Settings.EmailReports;
		chkEmailReportsErrors.Checked = Settings.EmailReportsErrors;
		chkEmailFullReport.Checked = Settings.EmailFullReport;
		txtEmailSMTPServer.Text = Settings.EmailSMTPServer;
		numEmailPort.Value = Settings.EmailPort;
		chkEmailLogon.Checked = Settings.EmailLogon;
		chkEmailSSL.Checked = Settings.EmailSSL;
		txtEmailUser.Text = Settings.EmailUser;
		txtEmailPassword.Text = Settings.EmailPassword;
		txtEmailFromAddress.Text = Settings.EmailFromAddress;
		txtEmailFromName.Text = Settings.EmailFromName;
		txtEmailRecipients.Lines = Settings.EmailRecipients;

		chkArchivingOn.Checked = Settings.ArchivingOn;
		// This label shows the application-wide default archive folder for reference, while
		// deArchiveBaseDir holds the project's own value, which is the only one saved.
		labDefBaseFolder.Text = TORTALIX.ArchiveCommon.ArchiveCommonOptionsStore.Options.ArchiveBaseDir;
		deArchiveBaseDir.Text = Settings.ArchiveBaseDir;

		numMaxHistoryRuns.Value = Settings.MaxHistoryRuns;

        //
        // Security
        //
        txtPassword.Text = Settings.Password;
        // Both password boxes stay disabled unless the caller allowed password changes before the
        // form was shown.
        txtPassword.Enabled = CanSetPassword;
        txtConfirmPassword.Enabled = CanSetPassword;
        // Setting txtPassword.Text above raises TextChanged, which sets the flag, so it is cleared
        // here; otherwise every open would count as a password change and trigger the OK warnings.
        _PasswordChanged = false;
	}
	
	/// <summary>
	/// Mirror of LoadSettings. The numeric boxes hold decimals, so port and history count are cast
	/// to int, and the password is written back whether or not it was edited.
	/// </summary>
	private void SaveSettings()
	{
		Settings.Title = txtTitle.Text;
		Settings.CreatePlanOnOpen = chkCreatePlanOnOpen.Checked;
		Settings.NoSync = chkNoSync.Checked;

		Settings.AllowSyncNow = chkAllowSyncNow.Checked;
		Settings.SyncNowConfirmOlder = chkSyncNowConfirmOlder.Checked;
		Settings.SyncNowAskDelete = chkSyncNowAskDelete.Checked;
		Settings.SyncNowStopAttention = chkSyncNowStopAttention.Checked;

		Settings.EmailReports = chkEmailReports.Checked;
		Settings.EmailReportsErrors = chkEmailReportsErrors.Checked;
		Settings.EmailFullReport = chkEmailFullReport.Checked;
		Settings.EmailSMTPServer = txtEmailSMTPServer.Text;
		Settings.EmailPort = (int)numEmailPort.Value;
		Settings.EmailLogon = chkEmailLogon.Checked;
		Settings.EmailSSL = chkEmailSSL.Checked;
		Settings.EmailUser = txtEmailUser.Text;
		Settings.EmailPassword = txtEmailPassword.Text;
		Settings.EmailFromAddress = txtEmailFromAddress.Text;
		Settings.EmailFromName = txtEmailFromName.Text;
		Settings.EmailRecipients = txtEmailRecipients.Lines;

		Settings.ArchivingOn = chkArchivingOn.Checked;
		Settings.ArchiveBaseDir = deArchiveBaseDir.Text;

		Settings.MaxHistoryRuns = (int)numMaxHistoryRuns.Value;

        //
        // Security
        //
        Settings.Password = txtPassword.Text;
		
	}

	/// <summary>
	/// The Sync Now sub-options and their notes are enabled only while ad-hoc syncing is ticked.
	/// The sender, server and recipient fields become required, and the test button is enabled,
	/// only while summary emails are ticked.
	/// </summary>
	protected override void OnSetOptions()
	{
		base.OnSetOptions();

		chkSyncNowAskDelete.Enabled = chkSyncNowStopAttention.Enabled = chkAllowSyncNow.Checked;
		chkSyncNowConfirmOlder.Enabled = labSyncNow1.Enabled = labSyncNow2.Enabled = labSyncNow3.Enabled = labSyncNow4.Enabled = chkAllowSyncNow.Checked;

		txtEmailSMTPServer.Required = txtEmailFromAddress.Required = txtEmailFromName.Required = txtEmailRecipients.Required = butSendTestEmail.Enabled = chkEmailReports.Checked;
	}

	/// <summary>
	/// Only the controls on the visible page are checked, so each page is validated as it is left
	/// or when OK is pressed.
	/// </summary>
	private bool ValidPage()
	{
		return ValidControls(pgsMain.ActivePage);
	}

 	/// <summary>
 	/// Validation or any password prompt answered with anything but Yes returns early, leaving the
 	/// dialog open with nothing saved.
 	/// </summary>
 	private void butOk_Click(object sender, System.EventArgs e)
	{
		if (!ValidPage())
			return;

        // The warnings below run only if the password box was edited after loading.
        if (_PasswordChanged)
        {
            string WarningString = "TorteNor";
			//
			// Password was changed - warn user before proceding
			//
			if (string.IsNullOrEmpty(txtPassword.Text))
			{
				// A blank password gets this warning whether or not the project is currently
				// encrypted.
				if  (Prompt.Confirm
				(
					"All files/directories in this project currently have a secure password applied.\r\n\r\n" +
					"If you do not select a password, when " + WarningString + " is next opened," +
					"files/directories will be encrypted with a null password (ie. default for all files/directories).\r\n\r\n" +
					"Are you sure you don't want to use a password? :",
					false
				)
				== false)
				{
					//
					// User did not answer Yes
					//
					return;
				}
			}
			else
			{
				// A non-blank password gets one of two warnings, chosen by whether the project is
				// already encrypted.
				if (Settings.Encrypted)
				{
					//
					// Password is being changed - warn user that the old password will be replaced
					//
					if  (Prompt.Confirm
					(
						"All files/directories in this project currently have a secure password applied.\r\n\r\n" +
						"By changing the password, when " + WarningString + " is next opened, the old password will be used " +
						"to decrypt the files/directories before the new password is applied.\r\n\r\n" +
						"Are you sure you want to change the password? :",
						false
					)
					== false)
					{
						//
						// User did not answer Yes
						//
						return;
					}
				}
				else
				{
					//
					// Password is being applied to no password file
					//
					if  (Prompt.Confirm
					(
						"Files/directories in this project are currently NOT encrypted with a password.\r\n\r\n" +
						"By selecting a password, when " + WarningString + " is next opened, unencrypted " +
						"files/directories will have the new password applied.\r\n\r\n" +
						"Are you sure you want to use a password? :",
						false
					)
					== false)
					{
						//
						// User did not answer Yes
						//
						return;
					}
				}
			}
        }
		//
		// Save
		//
		SaveSettings();
		
		// Setting DialogResult on a modal form closes it and returns OK to the caller.
		DialogResult = DialogResult.OK;
	}
	
	/// <summary>
	/// The foreach casts every item in ipMain to ButtonItem, so adding any other item type to that
	/// panel would make this throw.
	/// </summary>
	private void ShowSection(ProjectSettingsFormSection Section)
	{
		//
		// Clear all the buttons
		//
		foreach (DevComponents.DotNetBar.ButtonItem Button in ipMain.Items)
			Button.Checked = false;
		//
		// Show the relevant page
		//
		switch (Section)
		{
			case (ProjectSettingsFormSection.General):
				butGeneral.Checked = true;
				pgGeneral.Activate();
				break;
			case (ProjectSettingsFormSection.SyncNow):
				butSyncNow.Checked = true;
				pgSyncNow.Activate();
				break;
			case (ProjectSettingsFormSection.Emailing):
				butEmailing.Checked = true;
				pgEmailing.Activate();
				break;
			case (ProjectSettingsFormSection.Archiving):
				butArchiving.Checked = true;
				pgArchiving.Activate();
				break;
			case (ProjectSettingsFormSection.History):
				butHistory.Checked = true;
				pgHistory.Activate();
				break;
			case (ProjectSettingsFormSection.Security):
				butSecurity.Checked = true;
				pgSecurity.Activate();
				break;

			default:
				// Any section without a case here, including one newly added to the enum, fails
				// loudly instead of showing a stale page.
				throw new Exception("Invalid section.");
		}
	}
	
	/// <summary>
	/// This handler and the five that follow refuse to switch while the application is busy or
	/// while the current page fails validation, so the user cannot leave a page with invalid input.
	/// </summary>
	private void butGeneral_Click(object sender, System.EventArgs e)
	{
		if (AppStatus.Busy)
			return;

		if (!ValidPage())
			return;

		ShowSection(ProjectSettingsFormSection.General);
	}

	private void butSyncNow_Click(object sender, System.EventArgs e)
	{
		if (AppStatus.Busy)
			return;

		if (!ValidPage())
			return;

		ShowSection(ProjectSettingsFormSection.SyncNow);
	}

	private void butEmailing_Click(object sender, System.EventArgs e)
	{
		if (AppStatus.Busy)
			return;

		if (!ValidPage())
			return;

		ShowSection(ProjectSettingsFormSection.Emailing);
	}

	private void butArchiving_Click(object sender, System.EventArgs e)
	{
		if (AppStatus.Busy)
			return;

		if (!ValidPage())
			return;

		ShowSection(ProjectSettingsFormSection.Archiving);
	}
	
	private void butHistory_Click(object sender, System.EventArgs e)
	{
		if (AppStatus.Busy)
			return;

		if (!ValidPage())
			return;

		ShowSection(ProjectSettingsFormSection.History);
	}
	
	private void butSecurity_Click(object sender, System.EventArgs e)
	{
		if (AppStatus.Busy)
			return;

		if (!ValidPage())
			return;

		ShowSection(ProjectSettingsFormSection.Security);
	}

	/// <summary>
	/// Sends one message built from the unsaved values on screen, so the settings can be tried
	/// before pressing OK.
	/// </summary>
	private void butSendTestEmail_Click(object sender, System.EventArgs e)
	{
		if (AppStatus.Busy)
			return;

		if (!ValidPage())
			return;

		//
		// Load the settings into an Email object
		//
		TORTALIX.General.Email EmailMessage = new TORTALIX.General.Email(SendViaType.SMTP);

		// Nothing is written to the project; the Email object is discarded after sending.
		EmailMessage.Host = txtEmailSMTPServer.Text;
		EmailMessage.Port = (int)numEmailPort.Value;
		EmailMessage.SMTPAuthenticationRequired = chkEmailLogon.Checked;
		EmailMessage.UserName = txtEmailUser.Text;
		EmailMessage.Password = txtEmailPassword.Text;
		EmailMessage.SMTPEnableSSL = chkEmailSSL.Checked;
		// MailAddress throws on a blank or malformed address. The error is turned into the
		// failure prompt.
		try
		{
			EmailMessage.FromAddress = new System.Net.Mail.MailAddress(txtEmailFromAddress.Text, txtEmailFromName.Text);

			foreach (string EmailAddress in txtEmailRecipients.Lines)
			{
				// Blank lines are skipped, so recipients typed as a, an empty line, then b give
				// exactly two addresses.
				if (EmailAddress.Trim() == "")
					continue;

				EmailMessage.Recipients.Add(new System.Net.Mail.MailAddress(EmailAddress));
			}
		}
		catch (Exception ex)
		{
			Prompt.Error("Failed to send the message." + Environment.NewLine + ex.Message);
			return;
		}

		EmailMessage.Subject = EmailMessage.Body = "Test message";
		
		try
		{
			// BusyOff sits in the finally so the busy state is cleared even when Send throws; the
			// outer catch then shows the error.
			AppStatus.BusyOn("Sending...");
			try
			{
				EmailMessage.Send();
			}
			finally
			{
				AppStatus.BusyOff();
			}
		}
		catch (Exception ex)
		{
			Prompt.Error("Failed to send the message." + Environment.NewLine + ex.Message);
			return;
		}

		// Reached only when neither address building nor sending threw.
		Prompt.Info("The email was sent.");
	}

	/// <summary>
	/// Recomputes the required and enabled states whenever summary emails are switched on or off.
	/// </summary>
	private void chkEmailReports_CheckedChanged(object sender, System.EventArgs e)
	{
		SetOptions();
	}

	/// <summary>
	/// Recomputes which Sync Now sub-options are enabled.
	/// </summary>
	private void chkAllowSyncNow_CheckedChanged(object sender, System.EventArgs e)
	{
		SetOptions();
	}

	private void butHelp_Click(object sender, System.EventArgs e)
	{
		HelpTools.ShowTopic(this, HelpTopicId);
	}

	private void lnkReadMoreAboutTheArchivingSystem_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
	{
		HelpTools.ShowTopic(this, 52);	// archiving settings (help)	
	}

	/// <summary>
	/// Fills the SMTP fields only when the account dialog returns OK; cancelling leaves the email
	/// page untouched.
	/// </summary>
	private void butUseGmail_Click(object sender, System.EventArgs e)
	{
		using (GmailForm Form = new GmailForm())
		{
			if (Form.ShowDialog() != DialogResult.OK)
				return;
			
			//
			// Copy the data in to the form
			//
			txtEmailSMTPServer.Text = "smtp.gmail.com";
			numEmailPort.Value = 587;
			// The account name serves as both the logon user and the sender address.
			txtEmailUser.Text = txtEmailFromAddress.Text = Form.GmailAccount;
			txtEmailPassword.Text = Form.AccountPassword;
			chkEmailLogon.Checked = true;
			chkEmailSSL.Checked = true;			
		}

		// The sender name is the one sender field the account dialog does not fill, so focus moves
		// there.
		txtEmailFromName.Focus();
	}

    //
    // Password Validations etc....
    //
	private void txtPassword_Validation(object Sender, TORTALIX.General.ValidationEventArgs e)
	{
		string TooWeakDescription;

		// No check runs for an untouched or blank password, because blank means no password and
		// the OK prompt covers that case.
		if (!_PasswordChanged)
			return;

        if (string.IsNullOrEmpty(txtPassword.Text))
            return;
		
		// A weak password sets only a warning message with a question, so the user can keep it; a
		// mismatch below sets an error message instead.
		if (PasswordTools.ValidatePasswordForLogonName(null, txtPassword.Text, out TooWeakDescription, 8) == false)
		{
			e.WarningMessage= "The password is too weak - \"" + TooWeakDescription + "\"." + Environment.NewLine + Environment.NewLine + "Do you want to use it anyway?";
		}
	}

	
	/// <summary>
	/// Compares the confirmation with the password only after the password was edited and is
	/// non-blank, so clearing the password needs no confirmation.
	/// </summary>
	private void txtConfirmPassword_Validation(object Sender, TORTALIX.General.ValidationEventArgs e)
	{
		if (_PasswordChanged == false)
			return;
		
        if (string.IsNullOrEmpty(txtPassword.Text))
            return;

		if (txtConfirmPassword.Text != txtPassword.Text)
		{
			e.ErrorMessage = "The passwords do not match.";
		}
	}

	/// <summary>
	/// Must be set before the form is shown, since LoadSettings reads it in OnShown to enable the
	/// password boxes.
	/// </summary>
	bool _CanSetPassword;
	public bool CanSetPassword
	{
		get { return _CanSetPassword; }
		set { _CanSetPassword = value; }
	}

	/// <summary>
	/// Read-only to callers; it tells them whether the password box was edited during this session.
	/// </summary>
	bool _PasswordChanged;
	public bool PasswordChanged
	{
		get { return _PasswordChanged; }
	}
	
	/// <summary>
	/// Fires for typed edits and for code that sets Text, which is why LoadSettings clears the flag
	/// after filling the box.
	/// </summary>
	private void txtPassword_TextChanged(object sender, System.EventArgs e)
	{
		_PasswordChanged = true;	
	}

	#region Component Designer generated code
	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		// Only the designer's component container is disposed here; the controls themselves are
		// disposed by the base form.
		if ( disposing )
		{
			if (components != null) 
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}


	/// <summary>
	/// Builds the controls for the six pages. The panel items and the page list are added in the
	/// same order as the ShowSection cases, and the active page set here is replaced by ShowSection
	/// in OnShown.
	/// </summary>
	private void InitializeComponent()
	{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectSettingsForm));
            this.labTitle = new TORTALIX.WinControls.AdvancedLabel();
            this.txtTitle = new TORTALIX.WinControls.AdvancedTextBox();
            this.butOk = new TORTALIX.WinControls.AdvancedButton();
            this.butCancel = new TORTALIX.WinControls.AdvancedButton();
            this.advancedPictureBox1 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.ipMain = new DevComponents.DotNetBar.ItemPanel();
            this.butGeneral = new DevComponents.DotNetBar.ButtonItem();
            this.butSyncNow = new DevComponents.DotNetBar.ButtonItem();
            this.butEmailing = new DevComponents.DotNetBar.ButtonItem();
            this.butArchiving = new DevComponents.DotNetBar.ButtonItem();
            this.butHistory = new DevComponents.DotNetBar.ButtonItem();
            this.butSecurity = new DevComponents.DotNetBar.ButtonItem();
            this.pgsMain = new TORTALIX.WinControls.AdvancedPages();
            this.pgGeneral = new TORTALIX.WinControls.AdvancedPage();
            this.advancedLabel9 = new TORTALIX.WinControls.AdvancedLabel();
            this.chkNoSync = new TORTALIX.WinControls.AdvancedCheckBox();
            this.advancedLabel8 = new TORTALIX.WinControls.AdvancedLabel();
            this.chkCreatePlanOnOpen = new TORTALIX.WinControls.AdvancedCheckBox();
            this.advancedLabel4 = new TORTALIX.WinControls.AdvancedLabel();
            this.pgSecurity = new TORTALIX.WinControls.AdvancedPage();
            this.txtConfirmPassword = new TORTALIX.WinControls.AdvancedTextBox();
            this.labConfirmPassword = new TORTALIX.WinControls.AdvancedLabel();
            this.txtPassword = new TORTALIX.WinControls.AdvancedTextBox();
            this.advancedLabel11 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel10 = new TORTALIX.WinControls.AdvancedLabel();
            this.pgArchiving = new TORTALIX.WinControls.AdvancedPage();
            this.lnkReadMoreAboutTheArchivingSystem = new TORTALIX.WinControls.AdvancedLinkLabel();
            this.labDefBaseFolder = new TORTALIX.WinControls.AdvancedLabel();
            this.labDefaultBaseFolderLab = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel7 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel6 = new TORTALIX.WinControls.AdvancedLabel();
            this.labArchiveBaseFolder = new TORTALIX.WinControls.AdvancedLabel();
            this.deArchiveBaseDir = new TORTALIX.WinControls.AdvancedDirEdit();
            this.chkArchivingOn = new TORTALIX.WinControls.AdvancedCheckBox();
            this.pgHistory = new TORTALIX.WinControls.AdvancedPage();
            this.numMaxHistoryRuns = new TORTALIX.WinControls.AdvancedNumericUpDown();
            this.labMaxNumberOfPreviousSyncRunsOnHistoryTab = new TORTALIX.WinControls.AdvancedLabel();
            this.pgEmailing = new TORTALIX.WinControls.AdvancedPage();
            this.butUseGmail = new TORTALIX.WinControls.AdvancedButton();
            this.chkEmailSSL = new TORTALIX.WinControls.AdvancedCheckBox();
            this.labTheEmailBodyShowsASummaryReport = new TORTALIX.WinControls.AdvancedLabel();
            this.chkEmailFullReport = new TORTALIX.WinControls.AdvancedCheckBox();
            this.butSendTestEmail = new TORTALIX.WinControls.AdvancedButton();
            this.labRecipients = new TORTALIX.WinControls.AdvancedLabel();
            this.labFromName = new TORTALIX.WinControls.AdvancedLabel();
            this.labFromEmailAddress = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel3 = new TORTALIX.WinControls.AdvancedLabel();
            this.labPassword = new TORTALIX.WinControls.AdvancedLabel();
            this.labUserName = new TORTALIX.WinControls.AdvancedLabel();
            this.labPort = new TORTALIX.WinControls.AdvancedLabel();
            this.labSMTPEmailServer = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel2 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
            this.txtEmailRecipients = new TORTALIX.WinControls.AdvancedTextBox();
            this.txtEmailFromName = new TORTALIX.WinControls.AdvancedTextBox();
            this.txtEmailFromAddress = new TORTALIX.WinControls.AdvancedTextBox();
            this.txtEmailPassword = new TORTALIX.WinControls.AdvancedTextBox();
            this.txtEmailUser = new TORTALIX.WinControls.AdvancedTextBox();
            this.chkEmailLogon = new TORTALIX.WinControls.AdvancedCheckBox();
            this.numEmailPort = new TORTALIX.WinControls.AdvancedNumericUpDown();
            this.txtEmailSMTPServer = new TORTALIX.WinControls.AdvancedTextBox();
            this.chkEmailReportsErrors = new TORTALIX.WinControls.AdvancedCheckBox();
            this.chkEmailReports = new TORTALIX.WinControls.AdvancedCheckBox();
            this.pgSyncNow = new TORTALIX.WinControls.AdvancedPage();
            this.labSyncNow4 = new TORTALIX.WinControls.AdvancedLabel();
            this.chkSyncNowConfirmOlder = new TORTALIX.WinControls.AdvancedCheckBox();
            this.labSyncNow3 = new TORTALIX.WinControls.AdvancedLabel();
            this.labSyncNow1 = new TORTALIX.WinControls.AdvancedLabel();
            this.labSyncNow2 = new TORTALIX.WinControls.AdvancedLabel();
            this.chkSyncNowStopAttention = new TORTALIX.WinControls.AdvancedCheckBox();
            this.chkSyncNowAskDelete = new TORTALIX.WinControls.AdvancedCheckBox();
            this.advancedPictureBox3 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.chkAllowSyncNow = new TORTALIX.WinControls.AdvancedCheckBox();
            this.advancedLabel5 = new TORTALIX.WinControls.AdvancedLabel();
            this.butHelp = new TORTALIX.WinControls.AdvancedButton();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pgsMain)).BeginInit();
            this.pgsMain.SuspendLayout();
            this.pgGeneral.SuspendLayout();
            this.pgSecurity.SuspendLayout();
            this.pgArchiving.SuspendLayout();
            this.pgHistory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxHistoryRuns)).BeginInit();
            this.pgEmailing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEmailPort)).BeginInit();
            this.pgSyncNow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // labTitle
            // 
            this.labTitle.AutoSize = true;
            this.labTitle.Location = new System.Drawing.Point(24, 48);
            this.labTitle.Name = "labTitle";
            this.labTitle.Size = new System.Drawing.Size(59, 13);
            this.labTitle.TabIndex = 0;
            this.labTitle.Text = "Project title";
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(89, 44);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(312, 20);
            this.txtTitle.TabIndex = 0;
            // 
            // butOk
            // 
            this.butOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butOk.Location = new System.Drawing.Point(368, 353);
            this.butOk.Name = "butOk";
            this.butOk.Size = new System.Drawing.Size(75, 23);
            this.butOk.TabIndex = 2;
            this.butOk.Text = "OK";
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(449, 353);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 3;
            this.butCancel.Text = "Cancel";
            // 
            // advancedPictureBox1
            // 
            this.advancedPictureBox1.AutoZoomIfLarger = false;
            this.advancedPictureBox1.Image = global::TorteNor.Properties.Resources.Settings128;
            this.advancedPictureBox1.Location = new System.Drawing.Point(0, 0);
            this.advancedPictureBox1.Name = "advancedPictureBox1";
            this.advancedPictureBox1.Size = new System.Drawing.Size(139, 134);
            this.advancedPictureBox1.TabIndex = 4;
            this.advancedPictureBox1.TabStop = false;
            // 
            // ipMain
            // 
            this.ipMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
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
            this.ipMain.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butGeneral,
            this.butSyncNow,
            this.butEmailing,
            this.butArchiving,
            this.butHistory,
            this.butSecurity});
            this.ipMain.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.ipMain.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.ipMain.Location = new System.Drawing.Point(0, 135);
            this.ipMain.Name = "ipMain";
            this.ipMain.Size = new System.Drawing.Size(139, 205);
            this.ipMain.TabIndex = 5;
            this.ipMain.Text = "itemPanel1";
            // 
            // butGeneral
            // 
            this.butGeneral.Checked = true;
            this.butGeneral.Name = "butGeneral";
            this.butGeneral.Text = "General";
            this.butGeneral.Click += new System.EventHandler(this.butGeneral_Click);
            // 
            // butSyncNow
            // 
            this.butSyncNow.Name = "butSyncNow";
            this.butSyncNow.Text = "Sync Now";
            this.butSyncNow.Click += new System.EventHandler(this.butSyncNow_Click);
            // 
            // butEmailing
            // 
            this.butEmailing.Name = "butEmailing";
            this.butEmailing.Text = "Emailing";
            this.butEmailing.Click += new System.EventHandler(this.butEmailing_Click);
            // 
            // butArchiving
            // 
            this.butArchiving.Name = "butArchiving";
            this.butArchiving.Text = "Archiving";
            this.butArchiving.Click += new System.EventHandler(this.butArchiving_Click);
            // 
            // butHistory
            // 
            this.butHistory.Name = "butHistory";
            this.butHistory.Text = "History";
            this.butHistory.Click += new System.EventHandler(this.butHistory_Click);
            // 
            // butSecurity
            // 
            this.butSecurity.Name = "butSecurity";
            this.butSecurity.Text = "Security";
            this.butSecurity.Click += new System.EventHandler(this.butSecurity_Click);
            // 
            // pgsMain
            // 
            this.pgsMain.ActivePage = this.pgSyncNow;
            this.pgsMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this.pgsMain.BackColor = System.Drawing.SystemColors.Window;
            this.pgsMain.Controls.Add(this.pgSyncNow);
            this.pgsMain.Controls.Add(this.pgGeneral);
            this.pgsMain.Controls.Add(this.pgSecurity);
            this.pgsMain.Controls.Add(this.pgArchiving);
            this.pgsMain.Controls.Add(this.pgHistory);
            this.pgsMain.Controls.Add(this.pgEmailing);
            this.pgsMain.DescriptionLabel = null;
            this.pgsMain.KeepHistory = true;
            this.pgsMain.Location = new System.Drawing.Point(140, 0);
            this.pgsMain.Name = "pgsMain";
            this.pgsMain.Pages.Add(this.pgGeneral);
            this.pgsMain.Pages.Add(this.pgSyncNow);
            this.pgsMain.Pages.Add(this.pgEmailing);
            this.pgsMain.Pages.Add(this.pgArchiving);
            this.pgsMain.Pages.Add(this.pgHistory);
            this.pgsMain.Pages.Add(this.pgSecurity);
            this.pgsMain.Size = new System.Drawing.Size(477, 340);
            this.pgsMain.TabIndex = 6;
            this.pgsMain.TabStop = false;
            this.pgsMain.Text = "Page 1 of 1";
            this.pgsMain.TitleLabel = null;
            this.pgsMain.WizardBackButton = null;
            this.pgsMain.WizardNextButton = null;
            // 
            // pgGeneral
            // 
            this.pgGeneral.AdvancedImageButton = null;
            this.pgGeneral.Controls.Add(this.advancedLabel9);
            this.pgGeneral.Controls.Add(this.chkNoSync);
            this.pgGeneral.Controls.Add(this.advancedLabel8);
            this.pgGeneral.Controls.Add(this.chkCreatePlanOnOpen);
            this.pgGeneral.Controls.Add(this.advancedLabel4);
            this.pgGeneral.Controls.Add(this.labTitle);
            this.pgGeneral.Controls.Add(this.txtTitle);
            this.pgGeneral.Location = new System.Drawing.Point(0, 0);
            this.pgGeneral.Name = "pgGeneral";
            this.pgGeneral.Size = new System.Drawing.Size(477, 340);
            this.pgGeneral.TabIndex = 0;
            this.pgGeneral.ToolButton = null;
            // 
            // advancedLabel9
            // 
            this.advancedLabel9.Location = new System.Drawing.Point(12, 221);
            this.advancedLabel9.Name = "advancedLabel9";
            this.advancedLabel9.Size = new System.Drawing.Size(453, 35);
            this.advancedLabel9.TabIndex = 25;
            this.advancedLabel9.Text = "Ticking this option will mean all options on the \"Sync Now\" tab are ignored and pr" +
                "ojects will ONLY re-plan on the next run";
            // 
            // chkNoSync
            // 
            this.chkNoSync.AutoSize = true;
            this.chkNoSync.Location = new System.Drawing.Point(86, 262);
            this.chkNoSync.Name = "chkNoSync";
            this.chkNoSync.Size = new System.Drawing.Size(150, 17);
            this.chkNoSync.TabIndex = 24;
            this.chkNoSync.Text = "Always re-plan only (NoSync)";
            // 
            // advancedLabel8
            // 
            this.advancedLabel8.Location = new System.Drawing.Point(12, 118);
            this.advancedLabel8.Name = "advancedLabel8";
            this.advancedLabel8.Size = new System.Drawing.Size(453, 19);
            this.advancedLabel8.TabIndex = 23;
            this.advancedLabel8.Text = "This will check a plan every time the file is opened";
            // 
            // chkCreatePlanOnOpen
            // 
            this.chkCreatePlanOnOpen.AutoSize = true;
            this.chkCreatePlanOnOpen.Location = new System.Drawing.Point(86, 155);
            this.chkCreatePlanOnOpen.Name = "chkCreatePlanOnOpen";
            this.chkCreatePlanOnOpen.Size = new System.Drawing.Size(228, 17);
            this.chkCreatePlanOnOpen.TabIndex = 1;
            this.chkCreatePlanOnOpen.Text = "Check plan on run (only valid plans will run)";
            // 
            // advancedLabel4
            // 
            this.advancedLabel4.AutoSize = true;
            this.advancedLabel4.Location = new System.Drawing.Point(12, 9);
            this.advancedLabel4.Name = "advancedLabel4";
            this.advancedLabel4.Size = new System.Drawing.Size(315, 13);
            this.advancedLabel4.TabIndex = 2;
            this.advancedLabel4.Text = "This tab is for general settings relating to this project only";
            // 
            // pgSecurity
            // 
            this.pgSecurity.AdvancedImageButton = null;
            this.pgSecurity.Controls.Add(this.txtConfirmPassword);
            this.pgSecurity.Controls.Add(this.labConfirmPassword);
            this.pgSecurity.Controls.Add(this.txtPassword);
            this.pgSecurity.Controls.Add(this.advancedLabel11);
            this.pgSecurity.Controls.Add(this.advancedLabel10);
            this.pgSecurity.Location = new System.Drawing.Point(0, 0);
            this.pgSecurity.Name = "pgSecurity";
            this.pgSecurity.Size = new System.Drawing.Size(477, 340);
            this.pgSecurity.TabIndex = 5;
            this.pgSecurity.ToolButton = null;
            // 
            // txtConfirmPassword
            // 
            this.txtConfirmPassword.Location = new System.Drawing.Point(204, 133);
            this.txtConfirmPassword.Name = "txtConfirmPassword";
            this.txtConfirmPassword.PasswordChar = '*';
            this.txtConfirmPassword.Size = new System.Drawing.Size(177, 20);
            this.txtConfirmPassword.TabIndex = 16;
            this.txtConfirmPassword.Validation += new TORTALIX.General.ValidationEventHandler(this.txtConfirmPassword_Validation);
            // 
            // labConfirmPassword
            // 
            this.labConfirmPassword.AutoSize = true;
            this.labConfirmPassword.Location = new System.Drawing.Point(108, 137);
            this.labConfirmPassword.Name = "labConfirmPassword";
            this.labConfirmPassword.Size = new System.Drawing.Size(90, 13);
            this.labConfirmPassword.TabIndex = 15;
            this.labConfirmPassword.Text = "Confirm password";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(204, 100);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(177, 20);
            this.txtPassword.TabIndex = 14;
            this.txtPassword.Validation += new TORTALIX.General.ValidationEventHandler(this.txtPassword_Validation);
            this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
            // 
            // advancedLabel11
            // 
            this.advancedLabel11.AutoSize = true;
            this.advancedLabel11.Location = new System.Drawing.Point(45, 104);
            this.advancedLabel11.Name = "advancedLabel11";
            this.advancedLabel11.Size = new System.Drawing.Size(153, 13);
            this.advancedLabel11.TabIndex = 13;
            this.advancedLabel11.Text = "Decryption/encryption password";
            // 
            // advancedLabel10
            // 
            this.advancedLabel10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel10.Location = new System.Drawing.Point(5, 9);
            this.advancedLabel10.Name = "advancedLabel10";
            this.advancedLabel10.Size = new System.Drawing.Size(460, 67);
            this.advancedLabel10.TabIndex = 12;
            this.advancedLabel10.Text = "Each project can optionally use an encryption (and decryption) password to protec" +
                "t all data belonging to that project.\r\n\r\nIf no password is to be used then lea" +
                "ve the following fields blank.";
            // 
            // pgArchiving
            // 
            this.pgArchiving.AdvancedImageButton = null;
            this.pgArchiving.Controls.Add(this.lnkReadMoreAboutTheArchivingSystem);
            this.pgArchiving.Controls.Add(this.labDefBaseFolder);
            this.pgArchiving.Controls.Add(this.labDefaultBaseFolderLab);
            this.pgArchiving.Controls.Add(this.advancedLabel7);
            this.pgArchiving.Controls.Add(this.advancedLabel6);
            this.pgArchiving.Controls.Add(this.labArchiveBaseFolder);
            this.pgArchiving.Controls.Add(this.deArchiveBaseDir);
            this.pgArchiving.Controls.Add(this.chkArchivingOn);
            this.pgArchiving.Location = new System.Drawing.Point(0, 0);
            this.pgArchiving.Name = "pgArchiving";
            this.pgArchiving.Size = new System.Drawing.Size(477, 340);
            this.pgArchiving.TabIndex = 2;
            this.pgArchiving.ToolButton = null;
            // 
            // lnkReadMoreAboutTheArchivingSystem
            // 
            this.lnkReadMoreAboutTheArchivingSystem.AutoSize = true;
            this.lnkReadMoreAboutTheArchivingSystem.Location = new System.Drawing.Point(123, 301);
            this.lnkReadMoreAboutTheArchivingSystem.Name = "lnkReadMoreAboutTheArchivingSystem";
            this.lnkReadMoreAboutTheArchivingSystem.Size = new System.Drawing.Size(188, 13);
            this.lnkReadMoreAboutTheArchivingSystem.TabIndex = 15;
            this.lnkReadMoreAboutTheArchivingSystem.TabStop = true;
            this.lnkReadMoreAboutTheArchivingSystem.Text = "Read more about the archiving system...";
            this.lnkReadMoreAboutTheArchivingSystem.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkReadMoreAboutTheArchivingSystem_LinkClicked);
            // 
            // labDefBaseFolder
            // 
            this.labDefBaseFolder.AutoSize = true;
            this.labDefBaseFolder.Location = new System.Drawing.Point(123, 220);
            this.labDefBaseFolder.Name = "labDefBaseFolder";
            this.labDefBaseFolder.Size = new System.Drawing.Size(96, 13);
            this.labDefBaseFolder.TabIndex = 14;
            this.labDefBaseFolder.Text = "<default label link>";
            // 
            // labDefaultBaseFolderLab
            // 
            this.labDefaultBaseFolderLab.AutoSize = true;
            this.labDefaultBaseFolderLab.Location = new System.Drawing.Point(19, 220);
            this.labDefaultBaseFolderLab.Name = "labDefaultBaseFolderLab";
            this.labDefaultBaseFolderLab.Size = new System.Drawing.Size(96, 13);
            this.labDefaultBaseFolderLab.TabIndex = 13;
            this.labDefaultBaseFolderLab.Text = "<default label link>";
            // 
            // advancedLabel7
            // 
            this.advancedLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel7.Location = new System.Drawing.Point(5, 164);
            this.advancedLabel7.Name = "advancedLabel7";
            this.advancedLabel7.Size = new System.Drawing.Size(460, 46);
            this.advancedLabel7.TabIndex = 12;
            this.advancedLabel7.Text = "When making a backup - the whole directory strucure will be duplicated beneath th" +
                "e archive base folder you select (see below).\r\n\r\nWhen syncing it will archive o" +
                "ld versions or deleted items (optional)";
            // 
            // advancedLabel6
            // 
            this.advancedLabel6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel6.Location = new System.Drawing.Point(5, 9);
            this.advancedLabel6.Name = "advancedLabel6";
            this.advancedLabel6.Size = new System.Drawing.Size(460, 67);
            this.advancedLabel6.TabIndex = 11;
            this.advancedLabel6.Text = "The Archiving system has been designed to keep an extra copy of files/directories" +
                " at times throughout their life of sync\'ing.\r\n\r\nThese can be archived to CD et" +
                "c.. in case they are needed at some time in the future.";
            // 
            // labArchiveBaseFolder
            // 
            this.labArchiveBaseFolder.AutoSize = true;
            this.labArchiveBaseFolder.Location = new System.Drawing.Point(19, 253);
            this.labArchiveBaseFolder.Name = "labArchiveBaseFolder";
            this.labArchiveBaseFolder.Size = new System.Drawing.Size(98, 13);
            this.labArchiveBaseFolder.TabIndex = 3;
            this.labArchiveBaseFolder.Text = "Archive Base Folder";
            // 
            // deArchiveBaseDir
            // 
            this.deArchiveBaseDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.deArchiveBaseDir.BackColor = System.Drawing.SystemColors.Window;
            this.deArchiveBaseDir.Location = new System.Drawing.Point(123, 249);
            this.deArchiveBaseDir.Name = "deArchiveBaseDir";
            this.deArchiveBaseDir.Size = new System.Drawing.Size(342, 20);
            this.deArchiveBaseDir.TabIndex = 2;
            this.deArchiveBaseDir.TextBackColor = System.Drawing.SystemColors.Window;
            this.deArchiveBaseDir.TextForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // chkArchivingOn
            // 
            this.chkArchivingOn.AutoSize = true;
            this.chkArchivingOn.Location = new System.Drawing.Point(130, 91);
            this.chkArchivingOn.Name = "chkArchivingOn";
            this.chkArchivingOn.Size = new System.Drawing.Size(91, 17);
            this.chkArchivingOn.TabIndex = 0;
            this.chkArchivingOn.Text = "Archiving On";
            // 
            // pgHistory
            // 
            this.pgHistory.AdvancedImageButton = null;
            this.pgHistory.Controls.Add(this.numMaxHistoryRuns);
            this.pgHistory.Controls.Add(this.labMaxNumberOfPreviousSyncRunsOnHistoryTab);
            this.pgHistory.Location = new System.Drawing.Point(0, 0);
            this.pgHistory.Name = "pgHistory";
            this.pgHistory.Size = new System.Drawing.Size(477, 340);
            this.pgHistory.TabIndex = 4;
            this.pgHistory.ToolButton = null;
            // 
            // numMaxHistoryRuns
            // 
            this.numMaxHistoryRuns.Location = new System.Drawing.Point(268, 32);
            this.numMaxHistoryRuns.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numMaxHistoryRuns.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMaxHistoryRuns.Name = "numMaxHistoryRuns";
            this.numMaxHistoryRuns.Size = new System.Drawing.Size(65, 20);
            this.numMaxHistoryRuns.TabIndex = 1;
            this.numMaxHistoryRuns.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labMaxNumberOfPreviousSyncRunsOnHistoryTab
            // 
            this.labMaxNumberOfPreviousSyncRunsOnHistoryTab.AutoSize = true;
            this.labMaxNumberOfPreviousSyncRunsOnHistoryTab.Location = new System.Drawing.Point(28, 36);
            this.labMaxNumberOfPreviousSyncRunsOnHistoryTab.Name = "labMaxNumberOfPreviousSyncRunsOnHistoryTab";
            this.labMaxNumberOfPreviousSyncRunsOnHistoryTab.Size = new System.Drawing.Size(234, 13);
            this.labMaxNumberOfPreviousSyncRunsOnHistoryTab.TabIndex = 0;
            this.labMaxNumberOfPreviousSyncRunsOnHistoryTab.Text = "Max number of previous sync runs on history tab";
            // 
            // pgEmailing
            // 
            this.pgEmailing.AdvancedImageButton = null;
            this.pgEmailing.Controls.Add(this.butUseGmail);
            this.pgEmailing.Controls.Add(this.chkEmailSSL);
            this.pgEmailing.Controls.Add(this.labTheEmailBodyShowsASummaryReport);
            this.pgEmailing.Controls.Add(this.chkEmailFullReport);
            this.pgEmailing.Controls.Add(this.butSendTestEmail);
            this.pgEmailing.Controls.Add(this.labRecipients);
            this.pgEmailing.Controls.Add(this.labFromName);
            this.pgEmailing.Controls.Add(this.labFromEmailAddress);
            this.pgEmailing.Controls.Add(this.advancedLabel3);
            this.pgEmailing.Controls.Add(this.labPassword);
            this.pgEmailing.Controls.Add(this.labUserName);
            this.pgEmailing.Controls.Add(this.labPort);
            this.pgEmailing.Controls.Add(this.labSMTPEmailServer);
            this.pgEmailing.Controls.Add(this.advancedLabel2);
            this.pgEmailing.Controls.Add(this.advancedLabel1);
            this.pgEmailing.Controls.Add(this.txtEmailRecipients);
            this.pgEmailing.Controls.Add(this.txtEmailFromName);
            this.pgEmailing.Controls.Add(this.txtEmailFromAddress);
            this.pgEmailing.Controls.Add(this.txtEmailPassword);
            this.pgEmailing.Controls.Add(this.txtEmailUser);
            this.pgEmailing.Controls.Add(this.chkEmailLogon);
            this.pgEmailing.Controls.Add(this.numEmailPort);
            this.pgEmailing.Controls.Add(this.txtEmailSMTPServer);
            this.pgEmailing.Controls.Add(this.chkEmailReportsErrors);
            this.pgEmailing.Controls.Add(this.chkEmailReports);
            this.pgEmailing.Location = new System.Drawing.Point(0, 0);
            this.pgEmailing.Name = "pgEmailing";
            this.pgEmailing.Size = new System.Drawing.Size(477, 340);
            this.pgEmailing.TabIndex = 1;
            this.pgEmailing.ToolButton = null;
            // 
            // butUseGmail
            // 
            this.butUseGmail.Location = new System.Drawing.Point(374, 207);
            this.butUseGmail.Name = "butUseGmail";
            this.butUseGmail.Size = new System.Drawing.Size(91, 23);
            this.butUseGmail.TabIndex = 23;
            this.butUseGmail.Text = "Use GMail...";
            this.butUseGmail.Click += new System.EventHandler(this.butUseGmail_Click);
            // 
            // chkEmailSSL
            // 
            this.chkEmailSSL.AutoSize = true;
            this.chkEmailSSL.Location = new System.Drawing.Point(335, 141);
            this.chkEmailSSL.Name = "chkEmailSSL";
            this.chkEmailSSL.Size = new System.Drawing.Size(68, 17);
            this.chkEmailSSL.TabIndex = 6;
            this.chkEmailSSL.Text = "Use SSL";
            // 
            // labTheEmailBodyShowsASummaryReport
            // 
            this.labTheEmailBodyShowsASummaryReport.AutoSize = true;
            this.labTheEmailBodyShowsASummaryReport.Location = new System.Drawing.Point(200, 31);
            this.labTheEmailBodyShowsASummaryReport.Name = "labTheEmailBodyShowsASummaryReport";
            this.labTheEmailBodyShowsASummaryReport.Size = new System.Drawing.Size(195, 13);
            this.labTheEmailBodyShowsASummaryReport.TabIndex = 22;
            this.labTheEmailBodyShowsASummaryReport.Text = "The email body shows a summary report.";
            // 
            // chkEmailFullReport
            // 
            this.chkEmailFullReport.AutoSize = true;
            this.chkEmailFullReport.Location = new System.Drawing.Point(200, 54);
            this.chkEmailFullReport.Name = "chkEmailFullReport";
            this.chkEmailFullReport.Size = new System.Drawing.Size(177, 17);
            this.chkEmailFullReport.TabIndex = 2;
            this.chkEmailFullReport.Text = "Email message includes full report";
            // 
            // butSendTestEmail
            // 
            this.butSendTestEmail.Location = new System.Drawing.Point(374, 311);
            this.butSendTestEmail.Name = "butSendTestEmail";
            this.butSendTestEmail.Size = new System.Drawing.Size(91, 23);
            this.butSendTestEmail.TabIndex = 12;
            this.butSendTestEmail.Text = "Send Test Email";
            this.butSendTestEmail.Click += new System.EventHandler(this.butSendTestEmail_Click);
            // 
            // labRecipients
            // 
            this.labRecipients.Location = new System.Drawing.Point(5, 263);
            this.labRecipients.Name = "labRecipients";
            this.labRecipients.Size = new System.Drawing.Size(114, 44);
            this.labRecipients.TabIndex = 19;
            this.labRecipients.Text = "Recipient Email Addresses (One per line)";
            this.labRecipients.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labFromName
            // 
            this.labFromName.AutoSize = true;
            this.labFromName.Location = new System.Drawing.Point(60, 240);
            this.labFromName.Name = "labFromName";
            this.labFromName.Size = new System.Drawing.Size(59, 13);
            this.labFromName.TabIndex = 18;
            this.labFromName.Text = "Sender User";
            // 
            // labFromEmailAddress
            // 
            this.labFromEmailAddress.AutoSize = true;
            this.labFromEmailAddress.Location = new System.Drawing.Point(22, 214);
            this.labFromEmailAddress.Name = "labFromEmailAddress";
            this.labFromEmailAddress.Size = new System.Drawing.Size(97, 13);
            this.labFromEmailAddress.TabIndex = 17;
            this.labFromEmailAddress.Text = "Sender email address";
            // 
            // advancedLabel3
            // 
            this.advancedLabel3.AutoSize = true;
            this.advancedLabel3.Location = new System.Drawing.Point(124, 194);
            this.advancedLabel3.Name = "advancedLabel3";
            this.advancedLabel3.Size = new System.Drawing.Size(227, 13);
            this.advancedLabel3.TabIndex = 16;
            this.advancedLabel3.Text = "This email will appear to come from the following";
            // 
            // labPassword
            // 
            this.labPassword.AutoSize = true;
            this.labPassword.Location = new System.Drawing.Point(276, 168);
            this.labPassword.Name = "labPassword";
            this.labPassword.Size = new System.Drawing.Size(53, 13);
            this.labPassword.TabIndex = 15;
            this.labPassword.Text = "Password";
            // 
            // labUserName
            // 
            this.labUserName.AutoSize = true;
            this.labUserName.Location = new System.Drawing.Point(61, 168);
            this.labUserName.Name = "labUserName";
            this.labUserName.Size = new System.Drawing.Size(58, 13);
            this.labUserName.TabIndex = 14;
            this.labUserName.Text = "User Name";
            // 
            // labPort
            // 
            this.labPort.AutoSize = true;
            this.labPort.Location = new System.Drawing.Point(358, 111);
            this.labPort.Name = "labPort";
            this.labPort.Size = new System.Drawing.Size(26, 13);
            this.labPort.TabIndex = 13;
            this.labPort.Text = "Port";
            // 
            // labSMTPEmailServer
            // 
            this.labSMTPEmailServer.AutoSize = true;
            this.labSMTPEmailServer.Location = new System.Drawing.Point(23, 111);
            this.labSMTPEmailServer.Name = "labSMTPEmailServer";
            this.labSMTPEmailServer.Size = new System.Drawing.Size(96, 13);
            this.labSMTPEmailServer.TabIndex = 12;
            this.labSMTPEmailServer.Text = "SMTP Email Server";
            // 
            // advancedLabel2
            // 
            this.advancedLabel2.AutoSize = true;
            this.advancedLabel2.Location = new System.Drawing.Point(125, 91);
            this.advancedLabel2.Name = "advancedLabel2";
            this.advancedLabel2.Size = new System.Drawing.Size(199, 13);
            this.advancedLabel2.TabIndex = 11;
            this.advancedLabel2.Text = "To use GMail, see below for special settings";
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel1.Location = new System.Drawing.Point(5, 9);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(460, 23);
            this.advancedLabel1.TabIndex = 10;
            this.advancedLabel1.Text = "Email settings for this project only";
            // 
            // txtEmailRecipients
            // 
            this.txtEmailRecipients.AcceptsReturn = true;
            this.txtEmailRecipients.Location = new System.Drawing.Point(125, 263);
            this.txtEmailRecipients.Multiline = true;
            this.txtEmailRecipients.Name = "txtEmailRecipients";
            this.txtEmailRecipients.Size = new System.Drawing.Size(227, 71);
            this.txtEmailRecipients.TabIndex = 11;
            // 
            // txtEmailFromName
            // 
            this.txtEmailFromName.Location = new System.Drawing.Point(125, 236);
            this.txtEmailFromName.Name = "txtEmailFromName";
            this.txtEmailFromName.Size = new System.Drawing.Size(226, 20);
            this.txtEmailFromName.TabIndex = 10;
            // 
            // txtEmailFromAddress
            // 
            this.txtEmailFromAddress.Location = new System.Drawing.Point(125, 210);
            this.txtEmailFromAddress.Name = "txtEmailFromAddress";
            this.txtEmailFromAddress.Size = new System.Drawing.Size(227, 20);
            this.txtEmailFromAddress.TabIndex = 9;
            // 
            // txtEmailPassword
            // 
            this.txtEmailPassword.Location = new System.Drawing.Point(335, 164);
            this.txtEmailPassword.Name = "txtEmailPassword";
            this.txtEmailPassword.PasswordChar = '●';
            this.txtEmailPassword.Size = new System.Drawing.Size(100, 20);
            this.txtEmailPassword.TabIndex = 8;
            this.txtEmailPassword.UseSystemPasswordChar = true;
            // 
            // txtEmailUser
            // 
            this.txtEmailUser.Location = new System.Drawing.Point(125, 164);
            this.txtEmailUser.Name = "txtEmailUser";
            this.txtEmailUser.Size = new System.Drawing.Size(126, 20);
            this.txtEmailUser.TabIndex = 7;
            // 
            // chkEmailLogon
            // 
            this.chkEmailLogon.AutoSize = true;
            this.chkEmailLogon.Location = new System.Drawing.Point(125, 141);
            this.chkEmailLogon.Name = "chkEmailLogon";
            this.chkEmailLogon.Size = new System.Drawing.Size(202, 17);
            this.chkEmailLogon.TabIndex = 5;
            this.chkEmailLogon.Text = "SMTP email server requires me to logon";
            // 
            // numEmailPort
            // 
            this.numEmailPort.Location = new System.Drawing.Point(390, 107);
            this.numEmailPort.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numEmailPort.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numEmailPort.Name = "numEmailPort";
            this.numEmailPort.Size = new System.Drawing.Size(63, 20);
            this.numEmailPort.TabIndex = 4;
            this.numEmailPort.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // txtEmailSMTPServer
            // 
            this.txtEmailSMTPServer.Location = new System.Drawing.Point(125, 107);
            this.txtEmailSMTPServer.Name = "txtEmailSMTPServer";
            this.txtEmailSMTPServer.Size = new System.Drawing.Size(227, 20);
            this.txtEmailSMTPServer.TabIndex = 3;
            // 
            // chkEmailReportsErrors
            // 
            this.chkEmailReportsErrors.AutoSize = true;
            this.chkEmailReportsErrors.Location = new System.Drawing.Point(17, 54);
            this.chkEmailReportsErrors.Name = "chkEmailReportsErrors";
            this.chkEmailReportsErrors.Size = new System.Drawing.Size(155, 17);
            this.chkEmailReportsErrors.TabIndex = 1;
            this.chkEmailReportsErrors.Text = "Email message on errors";
            // 
            // chkEmailReports
            // 
            this.chkEmailReports.AutoSize = true;
            this.chkEmailReports.Location = new System.Drawing.Point(17, 31);
            this.chkEmailReports.Name = "chkEmailReports";
            this.chkEmailReports.Size = new System.Drawing.Size(157, 17);
            this.chkEmailReports.TabIndex = 0;
            this.chkEmailReports.Text = "Email message on summary";
            this.chkEmailReports.CheckedChanged += new System.EventHandler(this.chkEmailReports_CheckedChanged);
            // 
            // pgSyncNow
            // 
            this.pgSyncNow.AdvancedImageButton = null;
            this.pgSyncNow.Controls.Add(this.labSyncNow4);
            this.pgSyncNow.Controls.Add(this.chkSyncNowConfirmOlder);
            this.pgSyncNow.Controls.Add(this.labSyncNow3);
            this.pgSyncNow.Controls.Add(this.labSyncNow1);
            this.pgSyncNow.Controls.Add(this.labSyncNow2);
            this.pgSyncNow.Controls.Add(this.chkSyncNowStopAttention);
            this.pgSyncNow.Controls.Add(this.chkSyncNowAskDelete);
            this.pgSyncNow.Controls.Add(this.advancedPictureBox3);
            this.pgSyncNow.Controls.Add(this.chkAllowSyncNow);
            this.pgSyncNow.Controls.Add(this.advancedLabel5);
            this.pgSyncNow.Location = new System.Drawing.Point(0, 0);
            this.pgSyncNow.Name = "pgSyncNow";
            this.pgSyncNow.Size = new System.Drawing.Size(477, 340);
            this.pgSyncNow.TabIndex = 3;
            this.pgSyncNow.ToolButton = null;
            // 
            // labSyncNow4
            // 
            this.labSyncNow4.AutoSize = true;
            this.labSyncNow4.Location = new System.Drawing.Point(104, 197);
            this.labSyncNow4.Name = "labSyncNow4";
            this.labSyncNow4.Size = new System.Drawing.Size(86, 13);
            this.labSyncNow4.TabIndex = 31;
            this.labSyncNow4.Text = "(Only under my)";
            // 
            // chkSyncNowConfirmOlder
            // 
            this.chkSyncNowConfirmOlder.AutoSize = true;
            this.chkSyncNowConfirmOlder.Location = new System.Drawing.Point(86, 180);
            this.chkSyncNowConfirmOlder.Name = "chkSyncNowConfirmOlder";
            this.chkSyncNowConfirmOlder.Size = new System.Drawing.Size(346, 17);
            this.chkSyncNowConfirmOlder.TabIndex = 1;
            this.chkSyncNowConfirmOlder.Text = "Confirm sync according to SIZE and MODIFIED DATE/TIME";
            // 
            // labSyncNow3
            // 
            this.labSyncNow3.AutoSize = true;
            this.labSyncNow3.Location = new System.Drawing.Point(104, 310);
            this.labSyncNow3.Name = "labSyncNow3";
            this.labSyncNow3.Size = new System.Drawing.Size(344, 13);
            this.labSyncNow3.TabIndex = 29;
            this.labSyncNow3.Text = "(To ignore a particular item type just delete its plan entry in tree)";
            // 
            // labSyncNow1
            // 
            this.labSyncNow1.Location = new System.Drawing.Point(12, 133);
            this.labSyncNow1.Name = "labSyncNow1";
            this.labSyncNow1.Size = new System.Drawing.Size(453, 35);
            this.labSyncNow1.TabIndex = 28;
            this.labSyncNow1.Text = "If ticked - after simulating a project - the user will be shown the results immed" +
                "iately to affect changes without actually syncing.";
            // 
            // labSyncNow2
            // 
            this.labSyncNow2.AutoSize = true;
            this.labSyncNow2.Location = new System.Drawing.Point(104, 290);
            this.labSyncNow2.Name = "labSyncNow2";
            this.labSyncNow2.Size = new System.Drawing.Size(343, 13);
            this.labSyncNow2.TabIndex = 27;
            this.labSyncNow2.Text = "(If unticked - the only way to prevent an item from syncing will be a plan)";
            // 
            // chkSyncNowStopAttention
            // 
            this.chkSyncNowStopAttention.AutoSize = true;
            this.chkSyncNowStopAttention.Location = new System.Drawing.Point(86, 270);
            this.chkSyncNowStopAttention.Name = "chkSyncNowStopAttention";
            this.chkSyncNowStopAttention.Size = new System.Drawing.Size(342, 17);
            this.chkSyncNowStopAttention.TabIndex = 3;
            this.chkSyncNowStopAttention.Text = "offer to stop a project syncing if user presses a key or moves the mouse";
            // 
            // chkSyncNowAskDelete
            // 
            this.chkSyncNowAskDelete.AutoSize = true;
            this.chkSyncNowAskDelete.Location = new System.Drawing.Point(86, 231);
            this.chkSyncNowAskDelete.Name = "chkSyncNowAskDelete";
            this.chkSyncNowAskDelete.Size = new System.Drawing.Size(312, 17);
            this.chkSyncNowAskDelete.TabIndex = 2;
            this.chkSyncNowAskDelete.Text = "ask before deleting items which need deleting on other PCs";
            // 
            // advancedPictureBox3
            // 
            this.advancedPictureBox3.AutoZoomIfLarger = false;
            this.advancedPictureBox3.Image = global::TorteNor.Properties.Resources.SyncNow32;
            this.advancedPictureBox3.Location = new System.Drawing.Point(39, 64);
            this.advancedPictureBox3.Name = "advancedPictureBox3";
            this.advancedPictureBox3.Size = new System.Drawing.Size(32, 32);
            this.advancedPictureBox3.TabIndex = 24;
            this.advancedPictureBox3.TabStop = false;
            // 
            // chkAllowSyncNow
            // 
            this.chkAllowSyncNow.AutoSize = true;
            this.chkAllowSyncNow.Location = new System.Drawing.Point(86, 72);
            this.chkAllowSyncNow.Name = "chkAllowSyncNow";
            this.chkAllowSyncNow.Size = new System.Drawing.Size(346, 17);
            this.chkAllowSyncNow.TabIndex = 0;
            this.chkAllowSyncNow.Text = "Enable ad-hoc syncing (without a plan) - selective \"Sync Now\"";
            this.chkAllowSyncNow.CheckedChanged += new System.EventHandler(this.chkAllowSyncNow_CheckedChanged);
            // 
            // advancedLabel5
            // 
            this.advancedLabel5.Location = new System.Drawing.Point(12, 9);
            this.advancedLabel5.Name = "advancedLabel5";
            this.advancedLabel5.Size = new System.Drawing.Size(453, 39);
            this.advancedLabel5.TabIndex = 23;
            this.advancedLabel5.Text = "Only items which you check will be sync\'ed when \"Sync Now\" is pressed from the m" +
                "ain window.\r\n\r\nThis implies that if this is unticked there is no way to prevent" +
                " an item from sync\'ing.";
            // 
            // butHelp
            // 
            this.butHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butHelp.Location = new System.Drawing.Point(530, 353);
            this.butHelp.Name = "butHelp";
            this.butHelp.Size = new System.Drawing.Size(75, 23);
            this.butHelp.TabIndex = 7;
            this.butHelp.Text = "Help";
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // ProjectSettingsForm
            // 
            this.AcceptButton = this.butOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(617, 388);
            this.Controls.Add(this.butHelp);
            this.Controls.Add(this.pgsMain);
            this.Controls.Add(this.ipMain);
            this.Controls.Add(this.advancedPictureBox1);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ProjectSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Project settings - {Project Title}";
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pgsMain)).EndInit();
            this.pgsMain.ResumeLayout(false);
            this.pgGeneral.ResumeLayout(false);
            this.pgGeneral.PerformLayout();
            this.pgSecurity.ResumeLayout(false);
            this.pgSecurity.PerformLayout();
            this.pgArchiving.ResumeLayout(false);
            this.pgArchiving.PerformLayout();
            this.pgHistory.ResumeLayout(false);
            this.pgHistory.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxHistoryRuns)).EndInit();
            this.pgEmailing.ResumeLayout(false);
            this.pgEmailing.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEmailPort)).EndInit();
            this.pgSyncNow.ResumeLayout(false);
            this.pgSyncNow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox3)).EndInit();
            this.ResumeLayout(false);

	}
	#endregion
	
}
}
