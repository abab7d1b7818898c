/*
 * A settings form for a Google Drive file system. It copies the stored account email and access
 * data from the FileSystem held by the base form, opens a separate test connection with them, and
 * writes the account, access data and chosen root folder back only in OnValid. OnShowing loads the
 * stored values and reconnects without prompting when an email is stored. Connect replaces the
 * test connection, and OnSetOptions enables the folder picker only while that test connection
 * exists.
 */
using TORTALIX.WinControls;
using System;
using System.ComponentModel;

namespace TorteNor
{
    public partial class FileSystemGoogleDriveForm : FileSystemBaseForm
    {
        /// <summary>
        /// The test connection that Connect creates. It is null whenever no connection is open;
        /// while it is set, the folder picker is enabled and OnValid does not reconnect.
        /// </summary>
        private LorneTor.FileSystemGoogleDriveTorteNor _TestFS = null;
        /// <summary>
        /// This field and _AccessData hold working copies of the credentials. They are replaced by
        /// the values the connection reports, and reach FS only in OnValid.
        /// </summary>
        private string _UserEmail;
        private string _AccessData;
        private bool _Connecting = false;
        private System.ComponentModel.IContainer components;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel4;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel3;
        private TORTALIX.WinControls.AdvancedLabel labName;
        private TORTALIX.WinControls.AdvancedLabel labUserId;
        private TORTALIX.WinControls.AdvancedLabel labConnectedMSLiveAccountDetails;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel2;
        private TORTALIX.WinControls.AdvancedButton butResetConnection;
        private TORTALIX.WinControls.AdvancedButton butGoogleDrive;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel1;
        private TORTALIX.WinControls.AdvancedLabel labSelectTheTopLevelFolderThatYouWantToSyncWith;
        private TORTALIX.WinTree.GFSDirEdit dePath;
        private TORTALIX.WinControls.AdvancedLabel labFolder;
        private TORTALIX.WinControls.AdvancedLabel labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith;
        private TORTALIX.WinControls.AdvancedButton butConnect;

        public FileSystemGoogleDriveForm()
        {
            Util.SetEnglish();

            InitializeComponent();
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException if the base form holds a file system of
        /// another type.
        /// </summary>
        public LorneTor.FileSystemGoogleDriveTorteNor FS
        {
            get
            {
                return (LorneTor.FileSystemGoogleDriveTorteNor)base.FileSystem;
            }
        }

        /// <summary>
        /// _TestFS is still null when SetOptions runs, so the folder picker starts disabled. A
        /// silent reconnect failure shows no message and leaves the picker disabled.
        /// </summary>
        protected override void OnShowing(AdvancedFormShowingEventArgs e)
        {
            base.OnShowing(e);

            FS.CheckRootForLocation();

            _UserEmail = FS.ConnectionUserName;
            _AccessData = FS.AccessData;

            labUserId.Text = _UserEmail;
            labName.Text = string.Empty;

            dePath.DirectoryName = FS.RootDirectory;

            this.SetOptions();

            if (!String.IsNullOrEmpty(_UserEmail))
            {
                string errStr;
                this.Connect(out errStr);
            }

        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

        }

        protected override void OnFocusFirstControl()
        {
            base.OnFocusFirstControl();

        }

        protected override void OnSetOptions()
        {
            base.OnSetOptions();

            // Both controls follow the same condition: enabled only while a test connection
            // exists.
            labFolder.Enabled = dePath.Enabled = _TestFS != null;
        }

        /// <summary>
        /// If no test connection exists, the user is prompted to connect, and a failed connection
        /// returns false so nothing is saved.
        /// </summary>
        protected override bool OnValid()
        {
            if (!ValidControls())
            {
                return false;
            }

            if (_TestFS == null)
            {
                if (!ConnectInteractive())
                {
                    return false;
                }
            }

            FS.ConnectionUserName = _UserEmail;
            FS.AccessData = _AccessData;
            // Saved as "GDrive:" + email + ":" + folder. For example, account user and folder /Docs
            // give "GDrive:user:/Docs".
            FS.RootDirectory = "GDrive:" + _UserEmail + ":" + dePath.DirectoryName;

            return true;
        }

        /// <summary>
        /// CloseConnection runs first, so any earlier connection is dropped and the picker disabled
        /// before a new attempt. The preset "Error" is the message returned when ValidControls
        /// fails.
        /// </summary>
        private bool Connect(out string ErrorMessage)
        {
            CloseConnection();

            ErrorMessage = "Error";

            if (!ValidControls())
            {
                return false;
            }

            _TestFS = new LorneTor.FileSystemGoogleDriveTorteNor();

            _TestFS.ConnectionUserName = _UserEmail;
            _TestFS.AccessData = _AccessData;

            // The inner finally clears the busy state even when OpenConnection throws. The outer
            // catch then drops the half-open connection, ignores errors from closing it, and
            // returns the exception's message.
            try
            {
                TORTALIX.General.AppStatus.BusyOn(FStr.lblgooglelogin);
                _Connecting = true;
                try
                {
                    _TestFS.OpenConnection();

                    // The email and access data reported by the connection replace the values
                    // passed in, so OnValid saves what the last successful connection returned.
                    _UserEmail = _TestFS.UserEmail;
                    _AccessData = _TestFS.AccessData;

                    labUserId.Text = _UserEmail;
                    labName.Text = _TestFS.UserName;

                }
                finally
                {
                    _Connecting = false;
                    TORTALIX.General.AppStatus.BusyOff();
                }

            }
            catch (Exception ex)
            {
                try
                {
                    _TestFS.CloseConnection();
                    _TestFS = null;
                    this.SetOptions();
                }
                catch
                { }

                ErrorMessage = ex.Message;

                return false;
            }

            // The folder picker is given the file system only after a successful connection.
            dePath.FileSystem = _TestFS;

            this.SetOptions();

            return true;
        }

        /// <summary>
        /// Closes the connection only if it reports being connected and ignores errors from
        /// closing. The field is cleared and options are refreshed in every case.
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
                { }
            }

            _TestFS = null;

            this.SetOptions();
        }

        /// <summary>
        /// Shows the login instructions before connecting, and reports a failure in an error
        /// prompt.
        /// </summary>
        private bool ConnectInteractive()
        {
            TORTALIX.WinControls.Prompt.Info(FStr.msggooglelogin + Environment.NewLine + Environment.NewLine + FStr.msggoogleauthcode + Environment.NewLine + Environment.NewLine + FStr.msggoogleauthcode2, true);

            string msg;
            if (!this.Connect(out msg))
            {

                TORTALIX.WinControls.Prompt.Error(msg);

                return false;
            }

            return true;
        }

        private void butConnect_Click(object sender, EventArgs e)
        {
            this.ConnectInteractive();
        }

        private void butGoogleDrive_Click(object sender, EventArgs e)
        {
            TORTALIX.General.FileTools.RunFile("https://drive.google.com/");
        }

        /// <summary>
        /// Clearing both fields makes the next connection start without the cached credentials. FS
        /// keeps its old values until OnValid succeeds.
        /// </summary>
        private void butResetConnection_Click(object sender, EventArgs e)
        {
            _UserEmail = null;
            _AccessData = null;
            labUserId.Text = _UserEmail;
            labName.Text = string.Empty;
            this.ConnectInteractive();
        }

        private void lnkPrivacyPolicy_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            TORTALIX.General.FileTools.RunFile(TORTALIX.General.ProgramInfo.PrivacyPolicyURL);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// dePath starts with no file system; Connect assigns one after a successful connection.
        /// </summary>
        private void InitializeComponent()
        {
            this.advancedLabel4 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel3 = new TORTALIX.WinControls.AdvancedLabel();
            this.labName = new TORTALIX.WinControls.AdvancedLabel();
            this.labUserId = new TORTALIX.WinControls.AdvancedLabel();
            this.labConnectedMSLiveAccountDetails = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel2 = new TORTALIX.WinControls.AdvancedLabel();
            this.butResetConnection = new TORTALIX.WinControls.AdvancedButton();
            this.butGoogleDrive = new TORTALIX.WinControls.AdvancedButton();
            this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
            this.labSelectTheTopLevelFolderThatYouWantToSyncWith = new TORTALIX.WinControls.AdvancedLabel();
            this.dePath = new TORTALIX.WinTree.GFSDirEdit();
            this.labFolder = new TORTALIX.WinControls.AdvancedLabel();
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith = new TORTALIX.WinControls.AdvancedLabel();
            this.butConnect = new TORTALIX.WinControls.AdvancedButton();
            this.SuspendLayout();
            //
            // advancedLabel4
            //
            this.advancedLabel4.AutoSize = true;
            this.advancedLabel4.Location = new System.Drawing.Point(202, 132);
            this.advancedLabel4.Name = "advancedLabel4";
            this.advancedLabel4.Size = new System.Drawing.Size(35, 13);
            this.advancedLabel4.TabIndex = 63;
            this.advancedLabel4.Text = "label6";
            //
            // advancedLabel3
            //
            this.advancedLabel3.AutoSize = true;
            this.advancedLabel3.Location = new System.Drawing.Point(202, 116);
            this.advancedLabel3.Name = "advancedLabel3";
            this.advancedLabel3.Size = new System.Drawing.Size(41, 13);
            this.advancedLabel3.TabIndex = 62;
            this.advancedLabel3.Text = "label5";
            //
            // labName
            //
            this.labName.AutoSize = true;
            this.labName.Location = new System.Drawing.Point(249, 132);
            this.labName.Name = "labName";
            this.labName.Size = new System.Drawing.Size(35, 13);
            this.labName.TabIndex = 61;
            this.labName.Text = "label6";
            //
            // labUserId
            //
            this.labUserId.AutoSize = true;
            this.labUserId.Location = new System.Drawing.Point(249, 116);
            this.labUserId.Name = "labUserId";
            this.labUserId.Size = new System.Drawing.Size(41, 13);
            this.labUserId.TabIndex = 60;
            this.labUserId.Text = "label5";
            //
            // labConnectedMSLiveAccountDetails
            //
            this.labConnectedMSLiveAccountDetails.AutoSize = true;
            this.labConnectedMSLiveAccountDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labConnectedMSLiveAccountDetails.Location = new System.Drawing.Point(202, 100);
            this.labConnectedMSLiveAccountDetails.Name = "labConnectedMSLiveAccountDetails";
            this.labConnectedMSLiveAccountDetails.Size = new System.Drawing.Size(235, 13);
            this.labConnectedMSLiveAccountDetails.TabIndex = 59;
            this.labConnectedMSLiveAccountDetails.Text = "Connected Google account (email and user name)";
            //
            // advancedLabel2
            //
            this.advancedLabel2.Location = new System.Drawing.Point(108, 156);
            this.advancedLabel2.Name = "advancedLabel2";
            this.advancedLabel2.Size = new System.Drawing.Size(565, 28);
            this.advancedLabel2.TabIndex = 58;
            this.advancedLabel2.Text = "TO CHANGE THE ACCOUNT, USE \"CLEAR CACHED CREDENTIALS\" TO START A NEW SESSION";
            //
            // butResetConnection
            //
            this.butResetConnection.Location = new System.Drawing.Point(108, 187);
            this.butResetConnection.Name = "butResetConnection";
            this.butResetConnection.Size = new System.Drawing.Size(110, 23);
            this.butResetConnection.TabIndex = 52;
            this.butResetConnection.Text = "Clear Cached Credentials";
            this.butResetConnection.Click += new System.EventHandler(this.butResetConnection_Click);
            //
            // butGoogleDrive
            //
            this.butGoogleDrive.Location = new System.Drawing.Point(108, 42);
            this.butGoogleDrive.Name = "butGoogleDrive";
            this.butGoogleDrive.Size = new System.Drawing.Size(75, 23);
            this.butGoogleDrive.TabIndex = 50;
            this.butGoogleDrive.Text = "Google Drive";
            this.butGoogleDrive.Click += new System.EventHandler(this.butGoogleDrive_Click);
            //
            // advancedLabel1
            //
            this.advancedLabel1.Location = new System.Drawing.Point(108, 9);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(565, 41);
            this.advancedLabel1.TabIndex = 57;
            this.advancedLabel1.Text = "TorteNor REQUIRES EXPLICIT DIRECTORY (FOLDER) AUTHORIZATION AND WILL ONLY HAVE ACC" +
    "ESS TO THAT/THOSE DIRECTORY(S) AND IT\'S SUBDIRECTORIES. YOU CAN REVOKE ACCESS ON" +
    " THE GOOGLE DRIVE PAGE.";
            //
            // labSelectTheTopLevelFolderThatYouWantToSyncWith
            //
            this.labSelectTheTopLevelFolderThatYouWantToSyncWith.AutoSize = true;
            this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Location = new System.Drawing.Point(108, 225);
            this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Name = "labSelectTheTopLevelFolderThatYouWantToSyncWith";
            this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Size = new System.Drawing.Size(253, 13);
            this.labSelectTheTopLevelFolderThatYouWantToSyncWith.TabIndex = 56;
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
            this.dePath.TabIndex = 53;
            this.dePath.TextBackColor = System.Drawing.SystemColors.Window;
            this.dePath.TextForeColor = System.Drawing.SystemColors.WindowText;
            //
            // labFolder
            //
            this.labFolder.AutoSize = true;
            this.labFolder.Location = new System.Drawing.Point(66, 248);
            this.labFolder.Name = "labFolder";
            this.labFolder.Size = new System.Drawing.Size(36, 13);
            this.labFolder.TabIndex = 55;
            this.labFolder.Text = "Folder";
            //
            // labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith
            //
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.AutoSize = true;
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Location = new System.Drawing.Point(108, 81);
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Name = "labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith";
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Size = new System.Drawing.Size(533, 13);
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.TabIndex = 54;
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Text = "CLICK ON THE CONNECT BUTTON TO TEST THE CONNECTION AND ALLOW YOU TO SELECT THE FO" +
    "LDER TO SYNC WITH";
            //
            // butConnect
            //
            this.butConnect.Location = new System.Drawing.Point(108, 97);
            this.butConnect.Name = "butConnect";
            this.butConnect.Size = new System.Drawing.Size(75, 23);
            this.butConnect.TabIndex = 51;
            this.butConnect.Text = "Connect";
            this.butConnect.Click += new System.EventHandler(this.butConnect_Click);
            //
            // FileSystemGoogleDriveForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(712, 283);
            this.Controls.Add(this.advancedLabel4);
            this.Controls.Add(this.advancedLabel3);
            this.Controls.Add(this.labName);
            this.Controls.Add(this.labUserId);
            this.Controls.Add(this.labConnectedMSLiveAccountDetails);
            this.Controls.Add(this.advancedLabel2);
            this.Controls.Add(this.butResetConnection);
            this.Controls.Add(this.butGoogleDrive);
            this.Controls.Add(this.advancedLabel1);
            this.Controls.Add(this.labSelectTheTopLevelFolderThatYouWantToSyncWith);
            this.Controls.Add(this.dePath);
            this.Controls.Add(this.labFolder);
            this.Controls.Add(this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith);
            this.Controls.Add(this.butConnect);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FileSystemGoogleDriveForm";
            this.Text = "FileSystemGoogleDriveForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
