/*
 * Windows Forms page that edits the connection settings of a Wasabi file system held by the base
 * form. When shown, it copies the stored settings into the controls and, if an access key is
 * present, tries a silent test connection. Connect builds a separate test instance, _TestFS, from
 * the controls, opens it and fills the bucket list. Whether _TestFS is null decides if the bucket
 * and folder controls are enabled, and changing the region or SSL setting discards it. OnValid
 * needs a successful test and copies the tested values back into FS.
 */
using System;

namespace TorteNor
{
    // ---------------------------------------------------------------------------
    public class FileSystemWasabiForm : FileSystemBaseForm
    {
        #region Declarations

        // ------------------------------------------------------------------------
        private TORTALIX.AWS.FileSystemWasabi _TestFS;
        /// <summary>
        /// Set while Connect clears and refills the bucket list, so cmbBucket_SelectedIndexChanged
        /// ignores the selection changes that refill causes and does not reset the chosen folder.
        /// </summary>
        private bool _Connecting = false;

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
    private TORTALIX.WinControls.AdvancedButton butWasabi;
    private TORTALIX.WinControls.AdvancedLabel advancedLabel1;
    private TORTALIX.WinControls.AdvancedLabel labBucketLocation;
    private TORTALIX.WinControls.AdvancedCheckBox chkUseSSL;
    private TORTALIX.WinControls.AdvancedLabel labUseSSL;
    private TORTALIX.WinControls.AdvancedLabel advancedLabel2;
    private TORTALIX.WinControls.AdvancedLabel labRegion;
    private TORTALIX.WinControls.AdvancedComboBox cmbRegion;
        #endregion

        // ------------------------------------------------------------------------
        #region Life Cycle

        // --------------------------------------------------------------------
        public FileSystemWasabiForm()
        {
            InitializeComponent();
            // Clears the placeholder text set by the designer; the label shows a location only
            // after ShowBucketLocation runs on a successful connection.
            this.labBucketLocation.Text = string.Empty;
        }

        // ------------------------------------------------------------------------
        public TORTALIX.AWS.FileSystemWasabi FS
        {
            // The cast throws InvalidCastException if the base FileSystem is a different type.
            get { return ((TORTALIX.AWS.FileSystemWasabi)FileSystem); }
        }

        #endregion

        // ------------------------------------------------------------------------
        #region AdvancedForm Overrides

        // --------------------------------------------------------------------
        protected override void OnShowing(TORTALIX.WinControls.AdvancedFormShowingEventArgs e)
        {
            base.OnShowing(e);

            FS.CheckRootForLocation();

            txtAccessKey.Text = FS.ConnectionUserName;
            this.txtSecretAccessKey.Text = FS.ConnectionPassword;
            // The combo item order must match the WasabiRegion enum, since the index is cast
            // directly; for example, index 0 selects "US: East-1". Setting SelectedIndex here,
            // like setting Checked on the next line, can raise a change handler that calls
            // CloseConnection.
            this.cmbRegion.SelectedIndex = (int)FS.Region;
            this.chkUseSSL.Checked = FS.UseSSL;
            dePath.DirectoryName = FS.RootDirectory;

            SetOptions();

            // A silent attempt whose error message is discarded. On failure the bucket and folder
            // controls simply stay disabled until the user presses Connect.
            if (txtAccessKey.Text != String.Empty)
            {
                string ErrorMessage;
                Connect(out ErrorMessage);
            }
        }

        // --------------------------------------------------------------------
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            txtAccessKey.Focus();
        }

        // --------------------------------------------------------------------
        protected override void OnFocusFirstControl()
        {
            base.OnFocusFirstControl();
            txtAccessKey.Focus();
        }

        // --------------------------------------------------------------------
        protected override void OnSetOptions()
        {
            base.OnSetOptions();

            // Bucket controls work only while a test connection exists. The folder picker also
            // needs a bucket name, because it browses through _TestFS inside that bucket.
            labBucketName.Enabled = cmbBucket.Enabled = _TestFS != null;
            labFolder.Enabled = dePath.Enabled = cmbBucket.Enabled && cmbBucket.Text != String.Empty;
        }

        // --------------------------------------------------------------------
        protected override bool OnValid()
        {
            if (ValidControls() == false)
                return false;

            // If there is no live test connection, one is made now and any error is shown to the
            // user. A failure blocks the save.
            if (_TestFS == null)
                if (ConnectInteractive() == false)
                    return false;

            // Credentials and SSL come from the tested instance rather than the text boxes, so the
            // values saved are the ones that connected. Region is read from the combo, but any
            // region change drops the connection, so the two agree here.
            FS.ConnectionUserName = _TestFS.ConnectionUserName;
            FS.ConnectionPassword = _TestFS.ConnectionPassword;
            FS.Region = (TORTALIX.AWS.WasabiRegion)cmbRegion.SelectedIndex;
            FS.UseSSL = this._TestFS.UseSSL;

            // Builds the root path from the bucket and folder. For example, bucket "photos" and
            // folder "\backup" give "Wasabi:photos:\backup".
            FS.RootDirectory = "Wasabi:" + _TestFS.Bucket + @":" + dePath.DirectoryName;

            return true;
        }

        // ------------------------------------------------------------------------
        private bool Connect(out string ErrorMessage)
        {
            // Any earlier test instance is discarded first, so a failed attempt never leaves an
            // older connection enabling the bucket controls.
            CloseConnection();
            ErrorMessage = "";

            // Returns false with an empty ErrorMessage when the controls fail validation.
            if (ValidControls() == false)
                return false;

            _TestFS = new TORTALIX.AWS.FileSystemWasabi();

            _TestFS.ConnectionUserName = this.txtAccessKey.Text;
            _TestFS.ConnectionPassword = txtSecretAccessKey.Text;
            _TestFS.Region = (TORTALIX.AWS.WasabiRegion)this.cmbRegion.SelectedIndex;
            _TestFS.UseSSL = this.chkUseSSL.Checked;

            try
            {
                TORTALIX.General.AppStatus.BusyOn("Testing connection");

                this._Connecting = true;
                try
                {
                    _TestFS.OpenConnection();

                    // Keeps the current bucket choice across the refill. If none is chosen, it
                    // falls back to the bucket saved in FS.
                    string BucketName = cmbBucket.Text;
                    if (BucketName == String.Empty)
                        BucketName = FS.Bucket;

                    cmbBucket.Items.Clear();
                    foreach (string sBucket in _TestFS.ListBuckets())
                        cmbBucket.Items.Add(sBucket);

                    cmbBucket.Text = BucketName;
                    // If the remembered name is not among the listed buckets, nothing is selected,
                    // so the first bucket is taken instead.
                    if ((cmbBucket.Items.Count > 0) && (cmbBucket.SelectedIndex < 0))
                        cmbBucket.SelectedIndex = 0;
                }
                finally
                {
                    // Runs even when opening or listing throws, so the busy state and the
                    // _Connecting flag are always cleared before the catch below runs.
                    _Connecting = false;
                    TORTALIX.General.AppStatus.BusyOff();
                }
            }
            catch (System.Exception ex)
            {
                // On error close the connection but ignore errors when closing.
                try
                {
                    // The connection may be half open after a failure, so a close is attempted and
                    // its own errors are swallowed. This keeps the original exception's message
                    // for the caller.
                    _TestFS.CloseConnection();
                }
                catch { }
                _TestFS = null;
                SetOptions();

                ErrorMessage = ex.Message;
                return false;
            }

            // The folder picker browses through the test instance, not FS, so folders are listed
            // with the credentials just tested.
            _TestFS.Bucket = cmbBucket.Text;
            dePath.FileSystem = _TestFS;
            ShowBucketLocation();
            SetOptions();
            return true;
        }

        // ------------------------------------------------------------------------
        private void CloseConnection()
        {
            if (_TestFS != null)
            {
                // Ignore errors when closing.
                try
                {
                    // Only an open connection is closed, and _TestFS is nulled either way.
                    // SetOptions then disables the bucket and folder controls.
                    if (_TestFS.Connected)
                        _TestFS.CloseConnection();
                }
                catch { }
            }
            _TestFS = null;
            this.SetOptions();
        }

        // ------------------------------------------------------------------------
        private bool ConnectInteractive()
        {
            string ErrorMessage;
            if (Connect(out ErrorMessage) == false)
            {
                TORTALIX.WinControls.Prompt.Error(ErrorMessage);
                return false;
            }
            return true;
        }

        // ------------------------------------------------------------------------
        private void butConnect_Click(object sender, EventArgs e)
        {
            if (ValidControls() == false)
                return;

            // The result is not needed here, because ConnectInteractive already shows any error
            // and Connect refreshes the control states.
            ConnectInteractive();
        }

        // ------------------------------------------------------------------------
        private void cmbBucket_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection changes made while Connect repopulates the list are ignored. Connect sets
            // the bucket itself once the list is final.
            if (_Connecting)
                return;

            _TestFS.Bucket = cmbBucket.Text;
            ShowBucketLocation();

            // A folder chosen in the previous bucket has no meaning in the new one, so the picker
            // is reset to the bucket root.
            dePath.DirectoryName = "\\";
        }

        // ------------------------------------------------------------------------
        private void butWasabi_Click(object sender, EventArgs e)
        {
            TORTALIX.General.FileTools.RunFile("https://wasabi.com");
        }

        // ------------------------------------------------------------------------
        private void ShowBucketLocation()
        {
            // Reads the location from the test instance, so it is only valid after a successful
            // Connect has assigned the bucket.
            this.labBucketLocation.Text = "Location: " + _TestFS.BucketLocation;
        }

        // ------------------------------------------------------------------------
        private void chkUseSSL_CheckedChanged(object sender, EventArgs e)
        {
            // A change in the SSL setting makes the tested connection stale, so the user must
            // connect again before choosing a bucket or folder.
            CloseConnection();
        }

        // ------------------------------------------------------------------------
        private void cmbRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the region makes the tested connection stale. The user must connect again
            // before picking a bucket.
            CloseConnection();
        }

        // ------------------------------------------------------------------------
        private void lnkPrivacyPolicy_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            TORTALIX.General.FileTools.RunFile(TORTALIX.General.ProgramInfo.PrivacyPolicyURL);
        }

        #endregion

        // ------------------------------------------------------------------------
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases designer-managed components before the base form disposes its own
            // resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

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
            this.butWasabi = new TORTALIX.WinControls.AdvancedButton();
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
            this.labAccessKey.Text = "Access Key:";
            // 
            // labSecretAccessKey
            // 
            this.labSecretAccessKey.AutoSize = true;
            this.labSecretAccessKey.Location = new System.Drawing.Point(7, 44);
            this.labSecretAccessKey.Name = "labSecretAccessKey";
            this.labSecretAccessKey.Size = new System.Drawing.Size(95, 13);
            this.labSecretAccessKey.TabIndex = 1;
            this.labSecretAccessKey.Text = "Secret Access Key:";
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
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Text = "Click on the \'Connect\' button to test the connection and allow you to select the f" +
    "older to sync with.";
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
            this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Text = "Select the folder that you want to sync with:";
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
            this.labSelectTheAmazonS3BucketThatYouWantToWorkWith.Size = new System.Drawing.Size(257, 13);
            this.labSelectTheAmazonS3BucketThatYouWantToWorkWith.TabIndex = 39;
            this.labSelectTheAmazonS3BucketThatYouWantToWorkWith.Text = "Select the Wasabi bucket that you want to work with:";
            // 
            // butWasabi
            // 
            this.butWasabi.Location = new System.Drawing.Point(502, 47);
            this.butWasabi.Name = "butWasabi";
            this.butWasabi.Size = new System.Drawing.Size(114, 23);
            this.butWasabi.TabIndex = 40;
            this.butWasabi.Text = "More about Wasabi";
            this.butWasabi.Click += new System.EventHandler(this.butWasabi_Click);
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.Location = new System.Drawing.Point(386, 9);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(314, 57);
            this.advancedLabel1.TabIndex = 41;
            this.advancedLabel1.Text = "Syncing to Wasabi cloud storage. To use Wasabi you must first create an account by" +
    " going to the Wasabi website and subscribing to their service.";
            // 
            // labBucketLocation
            // 
            this.labBucketLocation.AutoSize = true;
            this.labBucketLocation.Location = new System.Drawing.Point(380, 186);
            this.labBucketLocation.Name = "labBucketLocation";
            this.labBucketLocation.Size = new System.Drawing.Size(82, 13);
            this.labBucketLocation.TabIndex = 42;
            this.labBucketLocation.Text = "BucketLocation";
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
            this.advancedLabel2.Text = "Use SSL (https:). Not recommended. May not support in some old environments.";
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
            // 
            // cmbRegion
            // 
            this.cmbRegion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRegion.Items.AddRange(new object[] {
            "US: East-1 (us-east-1)",
            "US: East-2 (us-east-2)",
            "US: Central-1 (us-central-1)",
            "US: West-1 (us-west-1) - Oregon",
            "Canada: Toronto (ca-central-1)",
            "European Union: Amsterdam (eu-central-1)",
            "Europe: Frankfurt (eu-central-2)",
            "Europe: GB (eu-west-1)",
            "Europe: France (eu-west-2)",
            "Asia: Tokyo (ap-northeast-1)",
            "Asia: Osaka (ap-northeast-2)",
            "Asia: Singapore (ap-southeast-1)",
            "Asia: Sydney (ap-southeast-2)"});
            this.cmbRegion.Location = new System.Drawing.Point(108, 65);
            this.cmbRegion.Name = "cmbRegion";
            this.cmbRegion.Size = new System.Drawing.Size(121, 21);
            this.cmbRegion.TabIndex = 2;
            this.cmbRegion.SelectedIndexChanged += new System.EventHandler(this.cmbRegion_SelectedIndexChanged);
            // 
            // FileSystemS3FormOld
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
            this.Controls.Add(this.butWasabi);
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
            this.Name = "FileSystemS3FormOld";
            this.Text = "FileSystemS3FormOld";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
