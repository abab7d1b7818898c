/*
 * Edits the connection settings of a Pilvio file system: access key, secret key, SSL flag, bucket
 * and top-level folder. Settings flow from the edited file system (FS) into the controls when the
 * form is shown. Connecting builds a separate test instance (_TestFS) from the controls, fills the
 * bucket list, and hands that instance to the folder tree. The form's enabled state is keyed off
 * that shared field. On validation the values from _TestFS, not from FS, are written back to FS.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TORTALIX.General;
using TORTALIX.WinControls;
using TORTALIX.WinTree;
using LorneTor;

namespace TorteNor
{
	public class FileSystemPilvioForm : FileSystemBaseForm
	{
		#region VS designer variables (do not modify this block)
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
			private TORTALIX.WinControls.AdvancedButton butPilvio;
		    private TORTALIX.WinControls.AdvancedLabel advancedLabel1;
		    private TORTALIX.WinControls.AdvancedLabel labBucketLocation;
		    private TORTALIX.WinControls.AdvancedCheckBox chkUseSSL;
		    private TORTALIX.WinControls.AdvancedLabel labUseSSL;
		    private TORTALIX.WinControls.AdvancedLabel advancedLabel2;
		    private TORTALIX.WinControls.AdvancedLabel labRegion;
		    private TORTALIX.WinControls.AdvancedComboBox cmbRegion;
		    private System.ComponentModel.IContainer components;

         #endregion

 		public FileSystemPilvioForm() : base()
		{
			InitializeComponent();

			labBucketLocation.Text = string.Empty;
		}

        /// <summary>
        /// Casts the base form's FileSystem, so an InvalidCastException is thrown if this form is
        /// given any other file system type.
        /// </summary>
        public TORTALIX.AWS.FileSystemPilvio FS
        {
            get { return (TORTALIX.AWS.FileSystemPilvio)FileSystem; }
        }

		private TORTALIX.AWS.FileSystemPilvio _TestFS;
		/// <summary>
		/// Set while the bucket list is being refilled, so cmbBucket_SelectedIndexChanged ignores
		/// the selection changes caused by clearing and repopulating the combo.
		/// </summary>
		private bool _Connecting;

		protected override void OnShowing(AdvancedFormShowingEventArgs e)
		{
			base.OnShowing (e);

		    FS.CheckRootForLocation();

		    txtAccessKey.Text = FS.ConnectionUserName;
			txtSecretAccessKey.Text = FS.ConnectionPassword;
		    chkUseSSL.Checked = FS.UseSSL;
		    dePath.DirectoryName = FS.RootDirectory;

            SetOptions();

			// A stored access key means the settings were saved before, so it reconnects straight
			// away. Any error message is discarded rather than shown.
			if (txtAccessKey.Text != string.Empty)
			{
				string Msg;
				Connect(out Msg);
			}
		}

		protected override void OnShown (EventArgs e)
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
			base.OnSetOptions ();

			// The bucket combo is usable only after a successful connection, and the folder editor
			// only once a bucket is chosen.
			labBucketName.Enabled = cmbBucket.Enabled = _TestFS != null;
			labFolder.Enabled = dePath.Enabled = cmbBucket.Enabled && cmbBucket.Text != string.Empty;
		}

		protected override bool OnValid()
		{
			if (!ValidControls())
				return false;
			// If not yet connected, it connects now and shows any error. On success _TestFS is
			// non-null for the copies below.
			if (_TestFS == null && !this.ConnectInteractive())
				return false;

		    // Credentials come from the last successful connection. Text typed into the key boxes
		    // after connecting is not saved unless Connect runs again.
		    FS.ConnectionUserName = _TestFS.ConnectionUserName;
		    FS.ConnectionPassword = _TestFS.ConnectionPassword;
            FS.UseSSL = _TestFS.UseSSL;

            // Stored as "Pilvio:bucket:folder". The bucket comes from the connection that passed
            // testing, not from the combo text, so the bucket and folder that are saved are the
            // ones the tree browsed.
            FS.RootDirectory = "Pilvio:" + _TestFS.Bucket + @":" + dePath.DirectoryName;
			return true;
		}

		private bool Connect(out string ErrorMessage)
		{
			CloseConnection();
			ErrorMessage = "";
			if (!ValidControls())
				return false;

			_TestFS = new TORTALIX.AWS.FileSystemPilvio();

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

					// Update bucket list
					string CurrentBucket = cmbBucket.Text;
					// On the first connect the combo is empty, so the bucket saved in FS is
					// preselected instead.
					if (CurrentBucket == "")
						CurrentBucket = FS.Bucket;

					cmbBucket.Items.Clear();
					foreach (string LBucket in _TestFS.ListBuckets())
						cmbBucket.Items.Add(LBucket);

					cmbBucket.Text = CurrentBucket;
					// If the text matched no listed bucket, the selection stays at -1 and the
					// first bucket is picked.
					if (cmbBucket.Items.Count > 0 && cmbBucket.SelectedIndex < 0)
						cmbBucket.SelectedIndex = 0;
				}
				finally
				{
					_Connecting = false;
					TORTALIX.General.AppStatus.BusyOff();
				}
			}
			catch(Exception E)
			{
				try
				{
					// Clears _TestFS and disables the bucket and folder controls. Errors from that
					// cleanup are swallowed so the original error message is returned.
					CloseConnection();
					_TestFS = null;
					SetOptions();
				}
				catch
				{}
				ErrorMessage = E.Message;
				return false;
			}

			// Successful connection, now fetch the bucket location
			_TestFS.Bucket = cmbBucket.Text;
			// The folder tree browses through the test connection, so folders listed belong to the
			// selected bucket.
			dePath.FileSystem = _TestFS;
			ShowBucketLocation();

			SetOptions();
			return true;
		}
		
		private void CloseConnection()
		{
			// Close errors are ignored; _TestFS is nulled regardless, which disables the dependent
			// controls via SetOptions.
			if (_TestFS != null)
			{
				try
				{
					if (_TestFS.Connected)
						_TestFS.CloseConnection();
				}
				catch
				{}
			}
			_TestFS = null;
			SetOptions();
		}

		private bool ConnectInteractive()
		{
			string ErrorMessage;
			if (!Connect(out ErrorMessage))
			{
				TORTALIX.WinControls.Prompt.Error(ErrorMessage);
				return false;
			}

			return true;
		}

		private void butConnect_Click(object sender, EventArgs e)
		{
			if (!ValidControls())
				return;
			ConnectInteractive();
		}

		private void cmbBucket_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_Connecting)
				return;

			_TestFS.Bucket = cmbBucket.Text;
			ShowBucketLocation();
			// A folder from the previous bucket would not match the new one, so the path is
			// cleared.
			dePath.DirectoryName = "";
		}

		private void butPilvio_Click(object sender, EventArgs e)
		{
			TORTALIX.General.FileTools.RunFile("https://cloud.pilvio.com/");
		}

		private void ShowBucketLocation()
		{
			labBucketLocation.Text = "Bucket location: " + _TestFS.BucketLocation;
		}

	    private void chkUseSSL_CheckedChanged(object sender, EventArgs e)
	    {
            // Dropping the test connection forces a reconnect with the new SSL setting, either
            // through Connect or through OnValid.
            CloseConnection();
	    }

        private void lnkPrivacyPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FileTools.RunFile(ProgramInfo.PrivacyPolicyURL);
        }

	    protected override void Dispose(bool disposing)
		{
			if(disposing )
			{
				if(components!=null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region VS designer generated code - do not modify
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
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
		    this.butPilvio = new TORTALIX.WinControls.AdvancedButton();
		    this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
		    this.labBucketLocation = new TORTALIX.WinControls.AdvancedLabel();
		    this.chkUseSSL = new TORTALIX.WinControls.AdvancedCheckBox();
		    this.labUseSSL = new TORTALIX.WinControls.AdvancedLabel();
		    this.advancedLabel2 = new TORTALIX.WinControls.AdvancedLabel();
		    this.labRegion = new TORTALIX.WinControls.AdvancedLabel();
		    this.cmbRegion = new TORTALIX.WinControls.AdvancedComboBox();
		    this.SuspendLayout();
		    // 
		    // labAccessKey
		    // 
		    this.labAccessKey.AutoSize = true;
		    this.labAccessKey.Location = new System.Drawing.Point(40, 18);
		    this.labAccessKey.Name = "labAccessKey";
		    this.labAccessKey.Size = new System.Drawing.Size(62, 13);
		    this.labAccessKey.TabIndex = 0;
		    this.labAccessKey.Text = "Access key:";
		    // 
		    // labSecretAccessKey
		    // 
		    this.labSecretAccessKey.AutoSize = true;
		    this.labSecretAccessKey.Location = new System.Drawing.Point(7, 44);
		    this.labSecretAccessKey.Name = "labSecretAccessKey";
		    this.labSecretAccessKey.Size = new System.Drawing.Size(95, 13);
		    this.labSecretAccessKey.TabIndex = 1;
		    this.labSecretAccessKey.Text = "Secret access key:";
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
		    this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Text = "Click on the Connect button to test the connection, view the buckets available to" +
		        " the user, and allow you to select the folder";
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
		    this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Text = "Select the top level folder that you want to sync with:";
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
		    this.labFolder.Text = "Folder:";
		    // 
		    // labBucketName
		    // 
		    this.labBucketName.AutoSize = true;
		    this.labBucketName.Location = new System.Drawing.Point(32, 186);
		    this.labBucketName.Name = "labBucketName";
		    this.labBucketName.Size = new System.Drawing.Size(70, 13);
		    this.labBucketName.TabIndex = 38;
		    this.labBucketName.Text = "Bucket Name:";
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
		    this.labSelectTheAmazonS3BucketThatYouWantToWorkWith.Size = new System.Drawing.Size(246, 13);
		    this.labSelectTheAmazonS3BucketThatYouWantToWorkWith.TabIndex = 39;
		    this.labSelectTheAmazonS3BucketThatYouWantToWorkWith.Text = "Select the Amazon S3 bucket that you want to work with:";
		    // 
		    // butPilvio
		    // 
		    this.butPilvio.Location = new System.Drawing.Point(502, 47);
		    this.butPilvio.Name = "butPilvio";
		    this.butPilvio.Size = new System.Drawing.Size(114, 23);
		    this.butPilvio.TabIndex = 40;
		    this.butPilvio.Text = "s3.mywebdavcloud.com";
		    this.butPilvio.Click += new System.EventHandler(this.butPilvio_Click);
		    // 
		    // advancedLabel1
		    // 
		    this.advancedLabel1.Location = new System.Drawing.Point(386, 9);
		    this.advancedLabel1.Name = "advancedLabel1";
		    this.advancedLabel1.Size = new System.Drawing.Size(314, 57);
		    this.advancedLabel1.TabIndex = 41;
		    this.advancedLabel1.Text = "This file system can be used to sync/backup to your free online storage at https:" +
		        "//console.jotta.cloud/s3. Note that if you are not a subscriber, the bandwidth i" +
		        "s limited.";
		    // 
		    // labBucketLocation
		    // 
		    this.labBucketLocation.AutoSize = true;
		    this.labBucketLocation.Location = new System.Drawing.Point(380, 186);
		    this.labBucketLocation.Name = "labBucketLocation";
		    this.labBucketLocation.Size = new System.Drawing.Size(82, 13);
		    this.labBucketLocation.TabIndex = 42;
		    this.labBucketLocation.Text = "Bucket location:";
		    // 
		    // chkUseSSL
		    // 
		    this.chkUseSSL.AutoSize = true;
		    this.chkUseSSL.Location = new System.Drawing.Point(108, 92);
		    this.chkUseSSL.Name = "chkUseSSL";
		    this.chkUseSSL.Size = new System.Drawing.Size(15, 14);
		    this.chkUseSSL.TabIndex = 2;
		    this.chkUseSSL.Visible = false;
		    this.chkUseSSL.CheckedChanged += new System.EventHandler(this.chkUseSSL_CheckedChanged);
		    // 
		    // labUseSSL
		    // 
		    this.labUseSSL.AutoSize = true;
		    this.labUseSSL.Location = new System.Drawing.Point(53, 92);
		    this.labUseSSL.Name = "labUseSSL";
		    this.labUseSSL.Size = new System.Drawing.Size(49, 13);
		    this.labUseSSL.TabIndex = 43;
		    this.labUseSSL.Text = "Use SSL:";
		    this.labUseSSL.Visible = false;
		    // 
		    // advancedLabel2
		    // 
		    this.advancedLabel2.AutoSize = true;
		    this.advancedLabel2.Location = new System.Drawing.Point(128, 92);
		    this.advancedLabel2.Name = "advancedLabel2";
		    this.advancedLabel2.Size = new System.Drawing.Size(341, 13);
		    this.advancedLabel2.TabIndex = 44;
		    this.advancedLabel2.Text = "For compliance with government regulations, de-selecting SSL is not recommcommcom" +
		        "";
		    this.advancedLabel2.Visible = false;
		    // 
		    // labRegion
		    // 
		    this.labRegion.AutoSize = true;
		    this.labRegion.Location = new System.Drawing.Point(61, 69);
		    this.labRegion.Name = "labRegion";
		    this.labRegion.Size = new System.Drawing.Size(41, 13);
		    this.labRegion.TabIndex = 45;
		    this.labRegion.Text = "Region:";
		    this.labRegion.Visible = false;
		    // 
		    // cmbRegion
		    // 
		    this.cmbRegion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		    this.cmbRegion.Items.AddRange(new object[] {
            "Standard - eu-west-1 (Ireland)",
            "East Coast - us-east-1 (Virginia)",
            "Test - us-east-1 (Virginia)"});
		    this.cmbRegion.Location = new System.Drawing.Point(108, 65);
		    this.cmbRegion.Name = "cmbRegion";
		    this.cmbRegion.Size = new System.Drawing.Size(121, 21);
		    this.cmbRegion.TabIndex = 2;
		    this.cmbRegion.Visible = false;
		    // 
		    // FileSystemPilvioForm
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.BackColor = System.Drawing.SystemColors.Window;
		    this.ClientSize = new System.Drawing.Size(712, 283);
		    this.Controls.Add(this.cmbRegion);
		    this.Controls.Add(this.labRegion);
		    this.Controls.Add(this.advancedLabel2);
		    this.Controls.Add(this.labUseSSL);
		    this.Controls.Add(this.chkUseSSL);
		    this.Controls.Add(this.labBucketLocation);
		    this.Controls.Add(this.butPilvio);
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
		    this.Name = "FileSystemPilvioForm";
		    this.Text = "FileSystemPilvioForm";
		    this.ResumeLayout(false);
		    this.PerformLayout();

		}
		#endregion
	}
}
