/*
 * Lets the user enter Amazon S3 credentials and an SSL choice, test them, and pick a bucket and a
 * top-level folder. Credentials are tried on a separate test file system held in _TestFS; it fills
 * the bucket list and serves as the folder picker's file system. SetOptions enables the bucket and
 * folder controls according to whether that test connection exists. Only OnValid copies the tested
 * settings and the combined root path into the form's FS.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TORTALIX.General;
using TORTALIX.WinControls;

namespace TorteNor
{
	public class FileSystemAmazonS3Form : FileSystemBaseForm
	{
		/// <summary>
		/// Test connection built from the typed values. It is non-null only after a successful
		/// Connect, and every failure or SSL change resets it to null.
		/// </summary>
		private TORTALIX.AWS.FileSystemAmazonS3 _TestFS;
		/// <summary>
		/// True while Connect refills cmbBucket, so the selection changes this causes are ignored
		/// by cmbBucket_SelectedIndexChanged.
		/// </summary>
		private bool _Connecting;

		#region designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private TORTALIX.WinControls.AdvancedLabel labAccessKey;
		private TORTALIX.WinControls.AdvancedLabel labSecretAccessKey;
		private TORTALIX.WinControls.AdvancedTextBox txtAccessKey;
		private TORTALIX.WinControls.AdvancedTextBox txtSecretAccessKey;
		private TORTALIX.WinControls.AdvancedLabel labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith;
		private TORTALIX.WinControls.AdvancedButton butConnect;
		private TORTALIX.WinControls.AdvancedLabel labSelectTheTopLevelFolderThatYouWantToSyncWith;
		private TORTALIX.WinTree.GFSDirEdit dePath;
		private TORTALIX.WinControls.AdvancedLabel labFolder;
		private TORTALIX.WinControls.AdvancedLabel labBucketName;
		private TORTALIX.WinControls.AdvancedComboBox cmbBucket;
		private TORTALIX.WinControls.AdvancedLabel labSelectTheAmazonS3BucketThatYouWantToWorkWith;
		private TORTALIX.WinControls.AdvancedButton butAmazonAWSConsole;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel1;
		private TORTALIX.WinControls.AdvancedLabel labBucketLocation;
		private TORTALIX.WinControls.AdvancedCheckBox chkUseSSL;
		private TORTALIX.WinControls.AdvancedLabel labUseSSL;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel2;
		#endregion

		public FileSystemAmazonS3Form()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Clears the designer's placeholder text until a bucket location is known.
			labBucketLocation.Text = string.Empty;
		}

		/// <summary>
		/// Casts the base file system, so the base must hold a FileSystemAmazonS3 or the cast
		/// throws.
		/// </summary>
		public TORTALIX.AWS.FileSystemAmazonS3 FS
		{
			get 
			{ 
				return (TORTALIX.AWS.FileSystemAmazonS3)base.FileSystem;			
			}
		}

		/// <summary>
		/// Setting chkUseSSL.Checked can fire chkUseSSL_CheckedChanged, which drops any test
		/// connection, so the automatic Connect comes after it. That connect discards its error
		/// message, so a failure leaves the bucket and folder disabled without a prompt.
		/// </summary>
		protected override void OnShowing(TORTALIX.WinControls.AdvancedFormShowingEventArgs e)
		{
			base.OnShowing (e);
			// Check if the old Root setting is valid
			FS.CheckRootForLocation();

			txtAccessKey.Text = FS.ConnectionUserName;
			txtSecretAccessKey.Text = FS.ConnectionPassword;
			chkUseSSL.Checked = FS.UseSSL;
			dePath.DirectoryName = FS.RootDirectory;

			SetOptions();

			if (txtAccessKey.Text != string.Empty)
			{
				string ErrorMessage;
				Connect(out ErrorMessage);
			}
		}
		protected override void OnShown(EventArgs e)
		{
			base.OnShown (e);
			txtAccessKey.Focus();
		}
		protected override void OnFocusFirstControl()
		{
			base.OnFocusFirstControl ();
			txtAccessKey.Focus();
		}
		protected override void OnSetOptions()
		{
			base.OnSetOptions();

			// The bucket list unlocks only after a successful Connect, and the folder picker only
			// once a bucket name is shown.
			labBucketName.Enabled = cmbBucket.Enabled = _TestFS != null;
			labFolder.Enabled = dePath.Enabled = cmbBucket.Enabled && cmbBucket.Text != String.Empty;

		}
		protected override bool OnValid()
		{
			if (!ValidControls())
			{
				return false;
			}

			// If there was never a successful connect, or an SSL change dropped it, OK reconnects
			// and shows any error, which keeps the form open.
			if (_TestFS == null)
			{
				if (!ConnectInteractive())
				{
					return false;
				}
			}
			FS.ConnectionUserName = _TestFS.ConnectionUserName;
			FS.ConnectionPassword = _TestFS.ConnectionPassword;
			FS.UseSSL = _TestFS.UseSSL;
			// For example, bucket "photos" and folder "img/raw" give "AS3:photos:img/raw".
			FS.RootDirectory = "AS3:" + _TestFS.Bucket + ":" + dePath.DirectoryName;
			return true;
		}


		/// <summary>
		/// Returns false with ErrorMessage set on a failed connect. An empty ErrorMessage together
		/// with false means the controls did not validate.
		/// </summary>
		private bool Connect(out string ErrorMessage)
		{
			CloseConnection();
			ErrorMessage = "";

			if (!ValidControls())
			{
				return false;
			}

			_TestFS = new TORTALIX.AWS.FileSystemAmazonS3();
			_TestFS.ConnectionUserName = txtAccessKey.Text;
			_TestFS.ConnectionPassword = txtSecretAccessKey.Text;
			_TestFS.UseSSL = chkUseSSL.Checked;

			try
			{
				TORTALIX.General.AppStatus.BusyOn("Connecting...");
				_Connecting = true;
				try
				{
					_TestFS.OpenConnection();

					// Keeps the user's bucket across reconnects, and falls back to the saved
					// bucket the first time.
					string ExistingBucket = cmbBucket.Text;
					if (ExistingBucket == string.Empty)
					{
						// first time in ?
						ExistingBucket = FS.Bucket;
					}

					cmbBucket.Items.Clear();
					foreach (string Bucket in _TestFS.ListBuckets())
					{
						cmbBucket.Items.Add(Bucket);
					}

					cmbBucket.Text = ExistingBucket;

					// If the restored name matched no listed bucket, nothing is selected, so the
					// first bucket is chosen.
					if (cmbBucket.Items.Count > 0 && cmbBucket.SelectedIndex < 0)
					{
						cmbBucket.SelectedIndex = 0;
					}
				}
				finally
				{
					// Runs on success and on failure, so the busy indicator is always turned off.
					_Connecting = false;
					TORTALIX.General.AppStatus.BusyOff();
				}


			}
			catch (Exception ex)
			{
				// Errors from closing are swallowed so the message returned is the one from the
				// original failure.
				try
				{
					_TestFS.CloseConnection();
					_TestFS = null;
					SetOptions();
				}
				catch
				{
				}

				ErrorMessage = ex.Message;
				return false;
			}
			// These steps run only after the bucket list loaded, so dePath browses the newly
			// tested connection.
			_TestFS.Bucket = cmbBucket.Text;
			dePath.FileSystem = _TestFS;
			ShowBucketLocation();
			SetOptions();
			return true;
		}

		/// <summary>
		/// Ignores errors while closing and always leaves _TestFS null with the controls refreshed.
		/// </summary>
		private void CloseConnection()
		{
			if (_TestFS != null)
			{
				try
				{
					if (_TestFS.Connected)
					{
						_TestFS.CloseConnection();
					}
				}
				catch
				{
				}
			}
			_TestFS = null;
			SetOptions();
		}

		/// <summary>
		/// Reports a failed Connect to the user in an error prompt.
		/// </summary>
		private bool ConnectInteractive()
		{
			string ErrorMessage;

			if (!Connect(out ErrorMessage))
			{
				Prompt.Error(ErrorMessage);
				return false;
			}

			return true;
		}

		private void butConnect_Click(object sender, System.EventArgs e)
		{
			if (!ValidControls())
			{
				return;
			}

			ConnectInteractive();
		}

		private void cmbBucket_SelectedIndexChanged(
			object sender, System.EventArgs e)
		{
			if (_Connecting)
			{
				return;
			}
			_TestFS.Bucket = cmbBucket.Text;
			ShowBucketLocation();

			// The folder chosen before belonged to the previous bucket, so it is cleared.
			dePath.DirectoryName = "";
		}

		private void butAmazonAWSConsole_Click(object sender, EventArgs e)
		{
			TORTALIX.General.FileTools.RunFile("AmazonS3CloudBrowser.exe");
		}

		private void ShowBucketLocation()
		{
			labBucketLocation.Text = ("Bucket's Location : " + _TestFS.BucketLocation);
		}
		/// <summary>
		/// A changed SSL setting makes the tested connection stale, so it is dropped and must be
		/// made again.
		/// </summary>
		private void chkUseSSL_CheckedChanged(object sender, EventArgs e)
		{
			CloseConnection();
		}

		private void lnkPrivacyPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			TORTALIX.General.FileTools.RunFile(ProgramInfo.PrivacyPolicyURL);
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.labAccessKey = new TORTALIX.WinControls.AdvancedLabel();
			this.labSecretAccessKey = new TORTALIX.WinControls.AdvancedLabel();
			this.txtAccessKey = new TORTALIX.WinControls.AdvancedTextBox();
			this.txtSecretAccessKey = new TORTALIX.WinControls.AdvancedTextBox();
			this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith = new TORTALIX.WinControls.AdvancedLabel();
			this.butConnect = new TORTALIX.WinControls.AdvancedButton();
			this.labSelectTheTopLevelFolderThatYouWantToSyncWith = new TORTALIX.WinControls.AdvancedLabel();
			this.dePath = new TORTALIX.WinTree.GFSDirEdit();
			this.labFolder = new TORTALIX.WinControls.AdvancedLabel();
			this.labBucketName = new TORTALIX.WinControls.AdvancedLabel();
			this.cmbBucket = new TORTALIX.WinControls.AdvancedComboBox();
			this.labSelectTheAmazonS3BucketThatYouWantToWorkWith = new TORTALIX.WinControls.AdvancedLabel();
			this.butAmazonAWSConsole = new TORTALIX.WinControls.AdvancedButton();
			this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
			this.labBucketLocation = new TORTALIX.WinControls.AdvancedLabel();
			this.chkUseSSL = new TORTALIX.WinControls.AdvancedCheckBox();
			this.labUseSSL = new TORTALIX.WinControls.AdvancedLabel();
			this.advancedLabel2 = new TORTALIX.WinControls.AdvancedLabel();
			this.SuspendLayout();
			// 
			// labAccessKey
			// 
			this.labAccessKey.AutoSize = true;
			this.labAccessKey.Location = new System.Drawing.Point(40, 18);
			this.labAccessKey.Name = "labAccessKey";
			this.labAccessKey.Size = new System.Drawing.Size(62, 13);
			this.labAccessKey.TabIndex = 0;
			this.labAccessKey.Text = "Access Key";
			// 
			// labSecretAccessKey
			// 
			this.labSecretAccessKey.AutoSize = true;
			this.labSecretAccessKey.Location = new System.Drawing.Point(7, 44);
			this.labSecretAccessKey.Name = "labSecretAccessKey";
			this.labSecretAccessKey.Size = new System.Drawing.Size(95, 13);
			this.labSecretAccessKey.TabIndex = 1;
			this.labSecretAccessKey.Text = "Secret Access Key";
			// 
			// txtAccessKey
			// 
			this.txtAccessKey.Location = new System.Drawing.Point(108, 14);
			this.txtAccessKey.Name = "txtAccessKey";
			this.txtAccessKey.Required = true;
			this.txtAccessKey.Size = new System.Drawing.Size(253, 20);
			this.txtAccessKey.TabIndex = 0;
			// 
			// txtSecretAccessKey
			// 
			this.txtSecretAccessKey.Location = new System.Drawing.Point(108, 40);
			this.txtSecretAccessKey.Name = "txtSecretAccessKey";
			this.txtSecretAccessKey.PasswordChar = '*';
			this.txtSecretAccessKey.Required = true;
			this.txtSecretAccessKey.Size = new System.Drawing.Size(253, 20);
			this.txtSecretAccessKey.TabIndex = 1;
			// 
			// labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith
			// 
			this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.AutoSize = true;
			this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Location = new System.Drawing.Point(108, 106);
			this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Name = "labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith";
			this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Size = new System.Drawing.Size(461, 13);
			this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.TabIndex = 34;
			this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Text = "You can also select a bucket where to create the folder by entering the full pat" +
				"h e.g. BucketName/Image";
			// 
			// butConnect
			// 
			this.butConnect.Location = new System.Drawing.Point(108, 122);
			this.butConnect.Name = "butConnect";
			this.butConnect.Size = new System.Drawing.Size(75, 23);
			this.butConnect.TabIndex = 3;
			this.butConnect.Text = "Connect";
			this.butConnect.Click += new System.EventHandler(this.butConnect_Click);
			// 
			// labSelectTheTopLevelFolderThatYouWantToSyncWith
			// 
			this.labSelectTheTopLevelFolderThatYouWantToSyncWith.AutoSize = true;
			this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Location = new System.Drawing.Point(108, 225);
			this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Name = "labSelectTheTopLevelFolderThatYouWantToSyncWith";
			this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Size = new System.Drawing.Size(253, 13);
			this.labSelectTheTopLevelFolderThatYouWantToSyncWith.TabIndex = 37;
			this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Text = "Select the top level folder that you want to sync with";
			// 
			// dePath
			// 
			this.dePath.BackColor = System.Drawing.SystemColors.Window;
			this.dePath.FileSystem = null;
			this.dePath.Location = new System.Drawing.Point(108, 244);
			this.dePath.Name = "dePath";
			this.dePath.Required = true;
			this.dePath.Size = new System.Drawing.Size(488, 20);
			this.dePath.TabIndex = 5;
			this.dePath.TextBackColor = System.Drawing.SystemColors.Window;
			this.dePath.TextForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// labFolder
			// 
			this.labFolder.AutoSize = true;
			this.labFolder.Location = new System.Drawing.Point(66, 248);
			this.labFolder.Name = "labFolder";
			this.labFolder.Size = new System.Drawing.Size(36, 13);
			this.labFolder.TabIndex = 36;
			this.labFolder.Text = "Folder";
			// 
			// labBucketName
			// 
			this.labBucketName.AutoSize = true;
			this.labBucketName.Location = new System.Drawing.Point(32, 186);
			this.labBucketName.Name = "labBucketName";
			this.labBucketName.Size = new System.Drawing.Size(70, 13);
			this.labBucketName.TabIndex = 38;
			this.labBucketName.Text = "Bucket Name";
			// 
			// cmbBucket
			// 
			this.cmbBucket.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBucket.Location = new System.Drawing.Point(108, 182);
			this.cmbBucket.Name = "cmbBucket";
			this.cmbBucket.Required = true;
			this.cmbBucket.Size = new System.Drawing.Size(253, 21);
			this.cmbBucket.TabIndex = 4;
			this.cmbBucket.SelectedIndexChanged += new System.EventHandler(this.cmbBucket_SelectedIndexChanged);
			// 
			// labSelectTheAmazonS3BucketThatYouWantToWorkWith
			// 
			this.labSelectTheAmazonS3BucketThatYouWantToWorkWith.AutoSize = true;
			this.labSelectTheAmazonS3BucketThatYouWantToWorkWith.Location = new System.Drawing.Point(108, 163);
			this.labSelectTheAmazonS3BucketThatYouWantToWorkWith.Name = "labSelectTheAmazonS3BucketThatYouWantToWorkWith";
			this.labSelectTheAmazonS3BucketThatYouWantToWorkWith.Size = new System.Drawing.Size(275, 13);
			this.labSelectTheAmazonS3BucketThatYouWantToWorkWith.TabIndex = 39;
			this.labSelectTheAmazonS3BucketThatYouWantToWorkWith.Text = "Select the Amazon S3 bucket that you want to work with";
			// 
			// butAmazonAWSConsole
			// 
			this.butAmazonAWSConsole.Location = new System.Drawing.Point(471, 53);
			this.butAmazonAWSConsole.Name = "butAmazonAWSConsole";
			this.butAmazonAWSConsole.Size = new System.Drawing.Size(144, 23);
			this.butAmazonAWSConsole.TabIndex = 40;
			this.butAmazonAWSConsole.Text = "Amazon S3 Cloud Browser";
			this.butAmazonAWSConsole.Click += new System.EventHandler(this.butAmazonAWSConsole_Click);
			// 
			// advancedLabel1
			// 
			this.advancedLabel1.Location = new System.Drawing.Point(386, 9);
			this.advancedLabel1.Name = "advancedLabel1";
			this.advancedLabel1.Size = new System.Drawing.Size(314, 57);
			this.advancedLabel1.TabIndex = 41;
			this.advancedLabel1.Text = "Use the Amazon S3 Cloud Browser to upload files to a remote cloud folder, or to c" +
				"reate metadata information on the remote cloud files.";
			// 
			// labBucketLocation
			// 
			this.labBucketLocation.AutoSize = true;
			this.labBucketLocation.Location = new System.Drawing.Point(380, 186);
			this.labBucketLocation.Name = "labBucketLocation";
			this.labBucketLocation.Size = new System.Drawing.Size(82, 13);
			this.labBucketLocation.TabIndex = 42;
			this.labBucketLocation.Text = "Bucket : Location";
			// 
			// chkUseSSL
			// 
			this.chkUseSSL.AutoSize = true;
			this.chkUseSSL.Location = new System.Drawing.Point(108, 75);
			this.chkUseSSL.Name = "chkUseSSL";
			this.chkUseSSL.Size = new System.Drawing.Size(15, 14);
			this.chkUseSSL.TabIndex = 2;
			this.chkUseSSL.CheckedChanged += new System.EventHandler(this.chkUseSSL_CheckedChanged);
			// 
			// labUseSSL
			// 
			this.labUseSSL.AutoSize = true;
			this.labUseSSL.Location = new System.Drawing.Point(53, 75);
			this.labUseSSL.Name = "labUseSSL";
			this.labUseSSL.Size = new System.Drawing.Size(49, 13);
			this.labUseSSL.TabIndex = 43;
			this.labUseSSL.Text = "Use SSL";
			// 
			// advancedLabel2
			// 
			this.advancedLabel2.AutoSize = true;
			this.advancedLabel2.Location = new System.Drawing.Point(128, 75);
			this.advancedLabel2.Name = "advancedLabel2";
			this.advancedLabel2.Size = new System.Drawing.Size(341, 13);
			this.advancedLabel2.TabIndex = 44;
			this.advancedLabel2.Text = "If you check \'Use SSL\', be sure to have additional SSL support installed on your " +
				"machine.";
			// 
			// FileSystemAmazonS3Form
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(712, 283);
			this.Controls.Add(this.advancedLabel2);
			this.Controls.Add(this.labUseSSL);
			this.Controls.Add(this.chkUseSSL);
			this.Controls.Add(this.labBucketLocation);
			this.Controls.Add(this.butAmazonAWSConsole);
			this.Controls.Add(this.advancedLabel1);
			this.Controls.Add(this.labSelectTheAmazonS3BucketThatYouWantToWorkWith);
			this.Controls.Add(this.cmbBucket);
			this.Controls.Add(this.labBucketName);
			this.Controls.Add(this.labSelectTheTopLevelFolderThatYouWantToSyncWith);
			this.Controls.Add(this.dePath);
			this.Controls.Add(this.labFolder);
			this.Controls.Add(this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith);
			this.Controls.Add(this.butConnect);
			this.Controls.Add(this.txtSecretAccessKey);
			this.Controls.Add(this.txtAccessKey);
			this.Controls.Add(this.labSecretAccessKey);
			this.Controls.Add(this.labAccessKey);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FileSystemAmazonS3Form";
			this.Text = "FileSystemAmazonS3Form";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
