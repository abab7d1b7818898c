/*
 * Builds and tests the connection settings for a remote file server, then saves them to the form's
 * file system object. OnShowing copies the stored settings from FS into the controls and connects
 * at once when a host is set. Each connection attempt builds a separate test server object from
 * the controls. The folder picker is enabled and bound to that test server only while the
 * connection is open. Editing the host, user name, password, port or SSL setting drops the test
 * connection. OnValid reconnects if needed and copies the values that worked back into FS.
 */
namespace TorteNor;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.General;
using TORTALIX.WinControls;
using LorneTor;
using TORTALIX.WinTree;
using ValvaZo;

/// <summary>
/// Holds a test server in _TestFS that is separate from the base FileSystem, so that failed or
/// abandoned attempts never change the saved settings.
/// </summary>
public class FileSystemTORTALIXForm : FileSystemBaseForm
{
	//-----------------------------------------------------------
	
	FileSystemTORTALIXFileServer _TestFS;
	/// <summary>
	/// Top-level root from FS, replaced by the value the server reports after each successful
	/// connect and passed to the next test server.
	/// </summary>
	string _TopLevelRoot;
	/// <summary>
	/// Buffer sizes are kept here, edited only through the advanced dialog and written to FS only
	/// in OnValid.
	/// </summary>
	int _SendBufferSize;
	int _ReceiveBufferSize;

	//-----------------------------------------------------------
	
	private IContainer components = null;
	private AdvancedLabel labPassword;
	private AdvancedLabel labUserName;
	private AdvancedLabel labPort;
	private AdvancedTextBox txtPassword;
	private AdvancedTextBox txtUserName;
	private AdvancedNumericUpDown numPort;
	private AdvancedTextBox txtHost;
	private AdvancedLabel labHost;
	private AdvancedLabel labFolder;
	/// <summary>
	/// Folder picker whose FileSystem is set to the connected test server, so browsing goes through
	/// that connection.
	/// </summary>
	private GFSDirEdit dePath;
	private AdvancedButton butConnect;
	private AdvancedLabel labSelectTheTopLevelFolderThatYouWantToSyncWith;
	private AdvancedLabel labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith;
	private AdvancedButton butAdvancedOptions;
	private AdvancedCheckBox chkUseSSL;
	private AdvancedLabel labHostPrefix;
	private AdvancedCheckBox chkEncryptedCalls;
	private AdvancedTextBox txtEncryptedCallsPassword;
	private AdvancedLabel labServerDescription;
	private AdvancedLabel labServerNotes;
	private AdvancedCheckBox chkZip;
	private AdvancedCheckBox chkDelta;
	private AdvancedLabel labUseTheseForSlowNetworks;

	//===========================================================
	
	/// <summary>		
	/// Creates the dialog.
	/// </summary>
	
	public FileSystemTORTALIXForm()
	{
		InitializeComponent();
		
		// Clears the designer placeholder text so both labels stay blank until a connection fills
		// them.
		labServerDescription.Text = "";
		labServerNotes.Text = "";
	}
	
	//-----------------------------------------------------------
	/// <summary>
	/// Gets the file system FileSystemTORTALIXFileServer object.
	/// </summary>
	
	public FileSystemTORTALIXFileServer FS
	{
		// Casts the base FileSystem, so it throws InvalidCastException if the base holds another
		// type.
		get { return (FileSystemTORTALIXFileServer)FileSystem; }
	}
	
	//-----------------------------------------------------------
	
	protected override void OnShowing(AdvancedFormShowingEventArgs e)
	{
	 // MUST be log in because the folder control does a login when it is clicked on
	 
		base.OnShowing(e);
		
		FS.CheckRootForHostName();
		
		// Each assignment below fires that control's change handler, which calls CloseConnection.
		// Nothing is connected yet, so this only refreshes the options.
		txtHost.Text = FS.ConnectionHost;
		numPort.Value = FS.ConnectionPort;
		chkUseSSL.Checked = FS.ConnectionUseSSL;
		chkEncryptedCalls.Checked = FS.ConnectionEncryptedCalls;
		txtEncryptedCallsPassword.Text = FS.ConnectionEncryptedCallsPassword;
		chkZip.Checked = FS.ZipFilesForTransfer;
		chkDelta.Checked = FS.AllowBlockDeltasIfFileExists;
		txtUserName.Text = FS.ConnectionUserName;
		txtPassword.Text = FS.ConnectionPassword;
		
		// Read before Connect below, because Connect passes this root to the test server.
		_TopLevelRoot = FS.TopLevelRootDirectory;
		dePath.DirectoryName = FS.RootDirectory;
		
		_SendBufferSize = FS.SendBufferSize;
		_ReceiveBufferSize = FS.ReceiveBufferSize;
		
		SetOptions();
		
		// Connects silently on open: the error message is discarded, and a failure just leaves the
		// folder picker disabled.
		if (txtHost.Text != "")
		{
			string ErrorMessage;
			Connect(out ErrorMessage);
		}
	}

	//-----------------------------------------------------------
	
	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		
		txtHost.Focus();
	}
	
	//-----------------------------------------------------------
	
	protected override void OnFocusFirstControl()
	{
		base.OnFocusFirstControl();
			
		txtHost.Focus();
	}
	
	//-----------------------------------------------------------
		
	protected override void OnSetOptions()
	{
		base.OnSetOptions();
		
		// The folder controls are enabled only while a test connection exists, because the picker
		// browses through it.
		labFolder.Enabled = dePath.Enabled = _TestFS != null;
			
		if (chkUseSSL.Checked)
			labHostPrefix.Text = "https://";
		else
			labHostPrefix.Text = "http://";

		// The encryption password can be edited only when encrypted calls are on; its validation
		// checks the same condition.
		txtEncryptedCallsPassword.Enabled = chkEncryptedCalls.Checked;
	}
	
	//-----------------------------------------------------------
	/// <summary>
	/// Perform validation of user input.
	/// </summary>
	/// <returns>True if the input is valid.</returns>
	
	protected override bool OnValid()
	{
		if (!ValidControls())
			return false;
			
		if (_TestFS == null)
		{
			// With no open test connection, connects now and shows any error, so the dialog cannot
			// close on untested settings.
			if (!ConnectInteractive())
				return false;
		}
				
		// Runs again after a connect, when the folder picker has been enabled and bound to the
		// test server.
		if (!ValidControls())
			return false;
			
	 // The connect test worked so copy the information to the file system to use
	
		FS.ConnectionHost = _TestFS.ConnectionHost;
		// Host, port, SSL, user name and password are taken from the test server that connected,
		// while encryption, zip and delta are read straight from the controls.
		FS.ConnectionPort = _TestFS.ConnectionPort;
		FS.ConnectionUseSSL = _TestFS.ConnectionUseSSL;
		FS.ConnectionEncryptedCalls = chkEncryptedCalls.Checked;
		FS.ConnectionEncryptedCallsPassword = txtEncryptedCallsPassword.Text;
		FS.ZipFilesForTransfer = chkZip.Checked; 
		FS.AllowBlockDeltasIfFileExists = chkDelta.Checked;
		FS.ConnectionUserName = _TestFS.ConnectionUserName;
		FS.ConnectionPassword = _TestFS.ConnectionPassword;
		
		FS.TopLevelRootDirectory = _TestFS.TopLevelRootDirectory;
		// The root is built from the host and the chosen folder. For example, host "srv" and
		// folder "docs" give "TORTALIX:srv:docs".
		FS.RootDirectory = "TORTALIX:" + FS.ConnectionHost + ":"
			+ dePath.DirectoryName;
		FS.SendBufferSize = _SendBufferSize;
		FS.ReceiveBufferSize = _ReceiveBufferSize;
		
		return true;
	}
	
	//-----------------------------------------------------------
	
	bool Connect(out string ErrorMessage)
	{
	 // Close the past connection and connect again to verfiy the information
		
		CloseConnection();
		
		// Set first so the caller always gets a string, which stays empty on success and on a
		// validation failure.
		ErrorMessage = "";
		
		if (!ValidControls())
			return false;
			
		_TestFS = new FileSystemTORTALIXFileServer();
		_TestFS.ConnectionHost = txtHost.Text;
		_TestFS.ConnectionPort = (int)numPort.Value;
		_TestFS.ConnectionUseSSL = chkUseSSL.Checked;
		_TestFS.ConnectionEncryptedCalls = chkEncryptedCalls.Checked;
		_TestFS.ConnectionEncryptedCallsPassword = txtEncryptedCallsPassword.Text;
		_TestFS.ConnectionUserName = txtUserName.Text;
		_TestFS.ConnectionPassword = txtPassword.Text;
		
		// Passes the stored root only when a folder is already entered; otherwise the new test
		// server keeps its own initial value.
		if (dePath.Text != "")
			_TestFS.TopLevelRootDirectory = _TopLevelRoot;
		
		try
		{
			// The inner finally turns the busy state off whether OpenConnection succeeds or
			// throws, before the outer catch cleans up.
			AppStatus.BusyOn("Connecting to Verify");
			
			try
			{
				labServerDescription.Text = "";
				labServerNotes.Text = "";
				
				_TestFS.OpenConnection();
				
				labServerDescription.Text = _TestFS.ServerDescription;
				labServerNotes.Text = _TestFS.ServerNotes;
				
				// Keeps the root reported by the server for the next Connect and for OnValid.
				_TopLevelRoot = _TestFS.TopLevelRootDirectory;
			}
			finally
			{
				AppStatus.BusyOff();
			}
		}
		catch (Exception Ex)
		{
			// Errors during cleanup are swallowed so that the message from the original exception
			// is the one returned.
			try
			{
				_TestFS.CloseConnection();
				_TestFS = null;
				SetOptions();
			}
			catch
			{
			 // do nothing
			}
		
			ErrorMessage = Ex.Message;
			
			return false;
		}
		
		// The picker is bound only after a successful open, so it never browses through an
		// unconnected server.
		dePath.FileSystem = _TestFS;
		
		SetOptions();
		
		return true;

	}
	
	//-----------------------------------------------------------

	void CloseConnection()
	{
		// Closes only an open connection and ignores close errors. Afterwards _TestFS is always
		// null and the options are refreshed, which disables the folder controls.
		if (_TestFS != null)
		{
			try
			{
				if (_TestFS.Connected)
					_TestFS.CloseConnection();
			}
			catch
			{
			 // do nothing
			}
		}
		
		_TestFS = null;
		SetOptions();
	}
	
	//-----------------------------------------------------------
	
	bool ConnectInteractive()
	{
		string ErrorMessage;
		if (!Connect(out ErrorMessage))
		{
			// Shows the error text from Connect, which is empty when control validation failed.
			Prompt.Error(ErrorMessage);
			
			return false;
		}
		
		return true;
	}

	//-----------------------------------------------------------
	
	void butConnect_Click(object sender, EventArgs e)
	{
		if (!ValidControls())
			return;
	
		ConnectInteractive();
	}
	
	//-----------------------------------------------------------
	
	void txtHost_TextChanged(object sender, EventArgs e)
	{
		// Any change to a connection field discards the tested connection, so OnValid must
		// reconnect with the new values.
		CloseConnection();
	}
	
	//-----------------------------------------------------------
	
	void txtUserName_TextChanged(object sender, EventArgs e)
	{
		CloseConnection();
	}
	
	//-----------------------------------------------------------
	
	void txtPassword_TextChanged(object sender, EventArgs e)
	{
		CloseConnection();
	}
	
	//-----------------------------------------------------------
	
	void numPort_ValueChanged(object sender, EventArgs e)
	{
		CloseConnection();
	}
	
	//-----------------------------------------------------------
	
	void chkUseSSL_CheckedChanged(object sender, EventArgs e)
	{
		CloseConnection();
	}
	
	//-----------------------------------------------------------
	
	void butAdvancedOptions_Click(object sender, EventArgs e)
	{
		// The dialog edits copies of the buffer sizes; cancelling leaves the stored values
		// unchanged.
		using (FileSystemFTPAdvancedForm Dialog = new FileSystemFTPAdvancedForm())
		{
			Dialog.SendBufferSize = _SendBufferSize;
			Dialog.ReceiveBufferSize = _ReceiveBufferSize;
			
			if (Dialog.ShowDialog() != DialogResult.OK)
				return;
				
			_SendBufferSize = Dialog.SendBufferSize;
			_ReceiveBufferSize = Dialog.ReceiveBufferSize;
		}
	}
	
	//-----------------------------------------------------------
	
	private void dePath_Validation(object Sender, ValidationEventArgs e)
	{
		// Rejects names shorter than two characters, so a single "/" fails as well as an empty
		// name.
		if (dePath.DirectoryName.Length < 2)
			e.ErrorMessage = "The directory name cannot be blank";
	}
	
	//-----------------------------------------------------------

	private void chkEncryptedCalls_CheckedChanged(object sender, EventArgs e)
	{
		// Only refreshes the enabled state; unlike SSL, toggling encryption does not drop the test
		// connection.
		SetOptions();
	}
	
	//-----------------------------------------------------------
	
	private void txtEncryptedCallsPassword_Validation(object Sender, ValidationEventArgs e)
	{
		// Whitespace counts as empty, so "   " fails when encryption is on, and any value passes
		// when it is off.
		if (chkEncryptedCalls.Checked && string.IsNullOrWhiteSpace(txtEncryptedCallsPassword.Text))
			e.ErrorMessage = "The password cannot be empty if encrypted handshake is turned on. Check the encrypted calls password if this is a connect one time sync or the encrypt outbound calls password in the Config file if this is a service or task scheduled sync.";
	}
	
	//-----------------------------------------------------------
	
	private void lnkPrivacyPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		FileTools.RunFile(ProgramInfo.PrivacyPolicyURL);
	}

	//--------------------------------------------------------
	
	protected override void Dispose(bool disposing)
	{
		// Disposes only the designer container; the controls are disposed by the base class
		// through its Controls collection.
		if (disposing && (components != null))
			components.Dispose();

		base.Dispose(disposing);
	}
	
	//-----------------------------------------------------------
	
	private void InitializeComponent()
	{
		labPassword = new AdvancedLabel();
		labUserName = new AdvancedLabel();
		labPort = new AdvancedLabel();
		txtPassword = new AdvancedTextBox();
		txtUserName = new AdvancedTextBox();
		numPort = new AdvancedNumericUpDown();
		txtHost = new AdvancedTextBox();
		labHost = new AdvancedLabel();
		labFolder = new AdvancedLabel();
		dePath = new GFSDirEdit();
		butConnect = new AdvancedButton();
		labSelectTheTopLevelFolderThatYouWantToSyncWith = new AdvancedLabel();
		labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith = new AdvancedLabel();
		butAdvancedOptions = new AdvancedButton();
		chkUseSSL = new AdvancedCheckBox();
		labHostPrefix = new AdvancedLabel();
		chkEncryptedCalls = new AdvancedCheckBox();
		txtEncryptedCallsPassword = new AdvancedTextBox();
		labServerDescription = new AdvancedLabel();
		labServerNotes = new AdvancedLabel();
		chkZip = new AdvancedCheckBox();
		chkDelta = new AdvancedCheckBox();
		labUseTheseForSlowNetworks = new AdvancedLabel();
		((ISupportInitialize)(numPort)).BeginInit();
		SuspendLayout();
		// 
		// labPassword
		// 
		labPassword.AutoSize = true;
		labPassword.Location = new Point(253, 42);
		labPassword.Name = "labPassword";
		labPassword.Size = new Size(53, 13);
		labPassword.TabIndex = 22;
		labPassword.Text = "&Password:";
		// 
		// labUserName
		// 
		labUserName.AutoSize = true;
		labUserName.Location = new Point(44, 44);
		labUserName.Name = "labUserName";
		labUserName.Size = new Size(58, 13);
		labUserName.TabIndex = 21;
		labUserName.Text = "Username:";
		// 
		// labPort
		// 
		labPort.AutoSize = true;
		labPort.Location = new Point(456, 13);
		labPort.Name = "labPort";
		labPort.Size = new Size(26, 13);
		labPort.TabIndex = 20;
		labPort.Text = "Port:";
		// 
		// txtPassword
		// 
		txtPassword.Location = new Point(312, 38);
		txtPassword.Name = "txtPassword";
		txtPassword.PasswordChar = '*';
		txtPassword.Size = new Size(126, 20);
		txtPassword.TabIndex = 3;
		txtPassword.TextChanged += txtPassword_TextChanged;
		// 
		// txtUserName
		// 
		txtUserName.Location = new Point(108, 40);
		txtUserName.Name = "txtUserName";
		txtUserName.Required = true;
		txtUserName.Size = new Size(126, 20);
		txtUserName.TabIndex = 2;
		txtUserName.TextChanged += txtUserName_TextChanged;
		// 
		// numPort
		// 
		numPort.Location = new Point(488, 9);
		numPort.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
		numPort.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
		numPort.Name = "numPort";
		numPort.Size = new Size(63, 20);
		numPort.TabIndex = 1;
		numPort.Value = new decimal(new int[] { 0, 0, 0, 0 });
		numPort.ValueChanged += numPort_ValueChanged;
		// 
		// txtHost
		// 
		txtHost.BackColor = SystemColors.Window;
		txtHost.Location = new Point(108, 9);
		txtHost.Name = "txtHost";
		txtHost.Required = true;
		txtHost.Size = new Size(330, 20);
		txtHost.TabIndex = 0;
		txtHost.TextChanged += txtHost_TextChanged;
		// 
		// labHost
		// 
		labHost.AutoSize = true;
		labHost.Location = new Point(4, 13);
		labHost.Name = "labHost";
		labHost.Size = new Size(58, 13);
		labHost.TabIndex = 23;
		labHost.Text = "Host Name:";
		// 
		// labFolder
		// 
		labFolder.AutoSize = true;
		labFolder.Location = new Point(66, 256);
		labFolder.Name = "labFolder";
		labFolder.Size = new Size(36, 13);
		labFolder.TabIndex = 24;
		labFolder.Text = "Folder:";
		// 
		// dePath
		// 
		dePath.BackColor = SystemColors.Window;
		dePath.FileSystem = null;
		dePath.Location = new Point(108, 252);
		dePath.Name = "dePath";
		dePath.Required = true;
		dePath.Size = new Size(488, 20);
		dePath.TabIndex = 10;
		dePath.TextBackColor = SystemColors.Window;
		dePath.TextForeColor = SystemColors.WindowText;
		dePath.Validation += dePath_Validation;
		// 
		// butConnect
		// 
		butConnect.Location = new Point(108, 169);
		butConnect.Name = "butConnect";
		butConnect.Size = new Size(75, 23);
		butConnect.TabIndex = 9;
		butConnect.Text = "C&onnect";
		butConnect.Click += butConnect_Click;
		// 
		// labSelectTheTopLevelFolderThatYouWantToSyncWith
		// 
		labSelectTheTopLevelFolderThatYouWantToSyncWith.AutoSize = true;
		labSelectTheTopLevelFolderThatYouWantToSyncWith.Location = new Point(108, 233);
		labSelectTheTopLevelFolderThatYouWantToSyncWith.Name = "labSelectTheTopLevelFolderThatYouWantToSyncWith";
		labSelectTheTopLevelFolderThatYouWantToSyncWith.Size = new Size(253, 13);
		labSelectTheTopLevelFolderThatYouWantToSyncWith.TabIndex = 30;
		labSelectTheTopLevelFolderThatYouWantToSyncWith.Text = "Select the top level folder that you want to sync with";
		// 
		// labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith
		// 
		labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.AutoSize = true;
		labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Location = new Point(108, 146);
		labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Name = "labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith";
		labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Size = new Size(461, 13);
		labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.TabIndex = 32;
		labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Text = "Click on the connect button to test the connection and allow you to select the folder to sync with";
		// 
		// butAdvancedOptions
		// 
		butAdvancedOptions.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		butAdvancedOptions.Location = new Point(570, 248);
		butAdvancedOptions.Name = "butAdvancedOptions";
		butAdvancedOptions.Size = new Size(130, 23);
		butAdvancedOptions.TabIndex = 9;
		butAdvancedOptions.Text = "Adv&anced Options";
		butAdvancedOptions.Visible = false;
		butAdvancedOptions.Click += butAdvancedOptions_Click;
		// 
		// chkUseSSL
		// 
		chkUseSSL.AutoSize = true;
		chkUseSSL.Location = new Point(488, 43);
		chkUseSSL.Name = "chkUseSSL";
		chkUseSSL.Size = new Size(167, 17);
		chkUseSSL.TabIndex = 4;
		chkUseSSL.Text = "Use Secure Connection (SSL)";
		chkUseSSL.CheckedChanged += chkUseSSL_CheckedChanged;
		// 
		// labHostPrefix
		// 
		labHostPrefix.Location = new Point(59, 13);
		labHostPrefix.Name = "labHostPrefix";
		labHostPrefix.Size = new Size(45, 13);
		labHostPrefix.TabIndex = 33;
		labHostPrefix.Text = "https://";
		labHostPrefix.TextAlign = ContentAlignment.TopRight;
		// 
		// chkEncryptedCalls
		// 
		chkEncryptedCalls.AutoSize = true;
		chkEncryptedCalls.Location = new Point(108, 81);
		chkEncryptedCalls.Name = "chkEncryptedCalls";
		chkEncryptedCalls.Size = new Size(169, 17);
		chkEncryptedCalls.TabIndex = 5;
		chkEncryptedCalls.Text = "Encrypt Outbound Calls (TORTALIX)";
		chkEncryptedCalls.CheckedChanged += chkEncryptedCalls_CheckedChanged;
		// 
		// txtEncryptedCallsPassword
		// 
		txtEncryptedCallsPassword.Location = new Point(108, 104);
		txtEncryptedCallsPassword.Name = "txtEncryptedCallsPassword";
		txtEncryptedCallsPassword.PasswordChar = '*';
		txtEncryptedCallsPassword.Size = new Size(126, 20);
		txtEncryptedCallsPassword.TabIndex = 6;
		txtEncryptedCallsPassword.Validation += txtEncryptedCallsPassword_Validation;
		// 
		// labServerDescription
		// 
		labServerDescription.AutoSize = true;
		labServerDescription.Location = new Point(189, 169);
		labServerDescription.Name = "labServerDescription";
		labServerDescription.Size = new Size(91, 13);
		labServerDescription.TabIndex = 34;
		labServerDescription.Text = "Server Description";
		// 
		// labServerNotes
		// 
		labServerNotes.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		labServerNotes.Location = new Point(189, 192);
		labServerNotes.Name = "labServerNotes";
		labServerNotes.Size = new Size(511, 41);
		labServerNotes.TabIndex = 35;
		labServerNotes.Text = "Server Notes";
		// 
		// chkZip
		// 
		chkZip.AutoSize = true;
		chkZip.Location = new Point(488, 107);
		chkZip.Name = "chkZip";
		chkZip.Size = new Size(93, 17);
		chkZip.TabIndex = 7;
		chkZip.Text = "&Zip files";
		// 
		// chkDelta
		// 
		chkDelta.AutoSize = true;
		chkDelta.Location = new Point(587, 107);
		chkDelta.Name = "chkDelta";
		chkDelta.Size = new Size(78, 17);
		chkDelta.TabIndex = 8;
		chkDelta.Text = "&Deltas On ";
		// 
		// labUseTheseForSlowNetworks
		// 
		labUseTheseForSlowNetworks.AutoSize = true;
		labUseTheseForSlowNetworks.Location = new Point(488, 85);
		labUseTheseForSlowNetworks.Name = "labUseTheseForSlowNetworks";
		labUseTheseForSlowNetworks.Size = new Size(172, 13);
		labUseTheseForSlowNetworks.TabIndex = 38;
		labUseTheseForSlowNetworks.Text = "Use these for slow networks only:";
		// 
		// FileSystemTORTALIXForm
		// 
		AutoScaleDimensions = new SizeF(6F, 13F);
		AutoScaleMode = AutoScaleMode.Font;
		BackColor = SystemColors.Window;
		ClientSize = new Size(712, 283);
		Controls.Add(labUseTheseForSlowNetworks);
		Controls.Add(chkDelta);
		Controls.Add(chkZip);
		Controls.Add(labServerNotes);
		Controls.Add(labServerDescription);
		Controls.Add(txtEncryptedCallsPassword);
		Controls.Add(chkEncryptedCalls);
		Controls.Add(labHostPrefix);
		Controls.Add(chkUseSSL);
		Controls.Add(butAdvancedOptions);
		Controls.Add(labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith);
		Controls.Add(labSelectTheTopLevelFolderThatYouWantToSyncWith);
		Controls.Add(butConnect);
		Controls.Add(dePath);
		Controls.Add(labFolder);
		Controls.Add(labHost);
		Controls.Add(labPassword);
		Controls.Add(labUserName);
		Controls.Add(labPort);
		Controls.Add(txtPassword);
		Controls.Add(txtUserName);
		Controls.Add(numPort);
		Controls.Add(txtHost);
		Location = new Point(0, 0);
		Name = "FileSystemTORTALIXForm";
		Text = "FileSystemTORTALIXForm";
		((ISupportInitialize)(numPort)).EndInit();
		ResumeLayout(false);
		PerformLayout();

	}

}
