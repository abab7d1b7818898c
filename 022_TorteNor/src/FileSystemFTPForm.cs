/*
 * Edits the FTP connection settings of the base form's file system object, using a separate trial
 * connection to check them before they are saved. OnShowing copies the stored settings into the
 * controls and, if a host is set, tries a silent connection. Connect builds _TestFS from the
 * current control values. While _TestFS exists, the folder and time-difference controls are
 * enabled, and any change to host, port, user, password, mode or protocol discards it. OnValid
 * connects if needed, then writes the trial connection's values and the other control values back
 * to FS. The time-difference check uploads a temporary file and compares the server's timestamp
 * with the local clock.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TORTALIX.WinControls;
using TORTALIX.General;
using TORTALIX.FTP;
using System.Drawing;

namespace TorteNor
{
    public class FileSystemFTPForm : FileSystemBaseForm
    {
        /// <summary>
        /// Trial connection built from the controls. Null means not connected, which keeps the
        /// folder and time controls disabled and makes OnValid connect first.
        /// </summary>
        private TORTALIX.FTP.FileSystemFTP _TestFS;
        /// <summary>
        /// Top-level root carried from one trial connection to the next, and refreshed from the
        /// server after each successful open.
        /// </summary>
        private string _TopLevelRoot;
        /// <summary>
        /// Buffer sizes are held here, not on FS, so that cancelling the form leaves FS unchanged.
        /// OnValid copies them across.
        /// </summary>
        private int _SendBufferSize;
        private int _ReceiveBufferSize;
        private System.ComponentModel.IContainer components;
        private AdvancedLabel labPassword;
        private AdvancedLabel labUserName;
        private AdvancedLabel labPort;
        private AdvancedTextBox txtPassword;
        private AdvancedTextBox txtUserName;
        private AdvancedNumericUpDown numPort;
        private AdvancedTextBox txtHost;
        private AdvancedLabel labHost;
        private AdvancedLabel labFolder;
        private TORTALIX.WinTree.GFSDirEdit dePath;
        private AdvancedButton butConnect;
        private AdvancedLabel labTimeDifference;
        private AdvancedTimeEdit teTimeDifference;
        private AdvancedButton butCheckTimeDifference;
        private AdvancedLabel labSelectTheTopLevelFolderThatYouWantToSyncWith;
        private AdvancedLabel labEnterTheTimeDifferenceToLocalTimeOrUseTheCheckTimeDifferenceButtonToSendATempFileToWorkOutTheDifferenceForYou;
        private AdvancedLabel labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith;
        private AdvancedComboBox cmbTimeDifference;
        private AdvancedLabel labMode;
        private AdvancedComboBox cmbMode;
        private AdvancedCheckBox chkOldDatesNoTime;
        private AdvancedButton butAdvancedOptions;
        private AdvancedLabel labProtocol;
        private AdvancedComboBox cmbProtocol;

        public FileSystemFTPForm()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Casts the base form's FileSystem, so this form works only with a FileSystemFTP instance.
        /// </summary>
        public FileSystemFTP FS
        {
            get { return (FileSystemFTP)this.FileSystem; }
        }

        /// <summary>
        /// Setting the control values below fires their change handlers, which call
        /// CloseConnection. That is harmless because no trial connection exists yet, and the
        /// Connect at the end establishes one.
        /// </summary>
        protected override void OnShowing(AdvancedFormShowingEventArgs e)
        {
            base.OnShowing(e);

            FS.CheckRootForHostName();
            txtHost.Text = FS.ConnectionHost;
            numPort.Value = (decimal)FS.ConnectionPort;
            if (FS.PassiveMode)
            {
                // The cmbMode items are "Active" at index 0 and "Passive" at index 1.
                cmbMode.SelectedIndex = 1;
            }
            else
            {
                cmbMode.SelectedIndex = 0;
            }
            // The order of the cmbProtocol items must match the FTPProtocol values, since the enum
            // and the index are cast to each other.
            cmbProtocol.SelectedIndex = (int)FS.ConnectionProtocol;
            txtUserName.Text = FS.ConnectionUserName;
            txtPassword.Text = FS.ConnectionPassword;
            _TopLevelRoot = FS.TopLevelRootDirectory;
            dePath.DirectoryName = FS.RootDirectory;
            // The editor holds only a magnitude and cmbTimeDifference holds the sign. For example,
            // -02:30 is shown as 02:30 with index 1, "to the left of local time".
            if (FS.TimeDifferenceToLocalTime < TimeSpan.Zero)
            {
                teTimeDifference.Value = TimeSpan.Zero - FS.TimeDifferenceToLocalTime;
                cmbTimeDifference.SelectedIndex = 1;
            }
            else
            {
                teTimeDifference.Value = FS.TimeDifferenceToLocalTime;
                cmbTimeDifference.SelectedIndex = 0;
            }
            chkOldDatesNoTime.Checked = FS.OldDatesNoTime;
            _SendBufferSize = FS.SendBufferSize;
            _ReceiveBufferSize = FS.ReceiveBufferSize;
            SetOptions();
            // Silent connect: the error message is discarded, and on failure the folder and time
            // controls simply stay disabled.
            if (txtHost.Text != string.Empty)
            {
                string ErrorMessage;
                Connect(out ErrorMessage);
            }
        }
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            txtHost.Focus();
        }

        protected override void OnFocusFirstControl()
        {
            base.OnFocusFirstControl();
            txtHost.Focus();
        }

        protected override void OnSetOptions()
        {
            base.OnSetOptions();
            // The folder and time-difference controls depend on a live trial connection, because
            // browsing folders and checking the time both use _TestFS.
            labFolder.Enabled = dePath.Enabled = labTimeDifference.Enabled = teTimeDifference.Enabled = cmbTimeDifference.Enabled = butCheckTimeDifference.Enabled = _TestFS != null;
        }

        /// <summary>
        /// Runs in order: validate the controls, make sure a trial connection exists (showing any
        /// error), then copy everything to FS. If the connection fails, FS is left untouched.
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
            // The connection values come from _TestFS. They match the controls, because any edit
            // to those controls discards _TestFS.
            FS.ConnectionHost = _TestFS.ConnectionHost;
            FS.ConnectionPort = _TestFS.ConnectionPort;
            FS.ConnectionProtocol = (FTPProtocol)cmbProtocol.SelectedIndex;
            FS.PassiveMode = cmbMode.SelectedIndex == 1;
            FS.ConnectionUserName = _TestFS.ConnectionUserName;
            FS.ConnectionPassword = _TestFS.ConnectionPassword;
            FS.TopLevelRootDirectory = _TestFS.TopLevelRootDirectory;
            // Encodes the host into the root path. For example, host "h" with folder "/p" gives
            // "FTP:h:/p".
            FS.RootDirectory = "FTP:" + FS.ConnectionHost + ":" + dePath.DirectoryName;
            // Restores the sign from the direction combo, so 01:15 with index 1 is stored as
            // -01:15.
            if (cmbTimeDifference.SelectedIndex == 1)
            {
                FS.TimeDifferenceToLocalTime = TimeSpan.Zero - teTimeDifference.Value;
            }
            else
            {
                FS.TimeDifferenceToLocalTime = teTimeDifference.Value;
            }
            FS.OldDatesNoTime = chkOldDatesNoTime.Checked;
            FS.SendBufferSize = _SendBufferSize;
            FS.ReceiveBufferSize = _ReceiveBufferSize;
            return true;
        }

        /// <summary>
        /// Always discards the previous trial connection first, so a failed attempt leaves _TestFS
        /// null and the dependent controls disabled.
        /// </summary>
        private bool Connect(out string ErrorMessage)
        {
            CloseConnection();
            ErrorMessage = "";

            if (!this.ValidControls())
            {
                return false;
            }

            _TestFS = new FileSystemFTP();
            _TestFS.ConnectionHost = txtHost.Text;
            _TestFS.ConnectionPort = (int)numPort.Value;
            _TestFS.ConnectionProtocol = (FTPProtocol)cmbProtocol.SelectedIndex;
            _TestFS.PassiveMode = cmbMode.SelectedIndex == 1;
            _TestFS.ConnectionUserName = txtUserName.Text;
            _TestFS.ConnectionPassword = txtPassword.Text;
            // The stored top-level root is passed on only when a folder is entered. Otherwise the
            // new object keeps its own default.
            if (dePath.Text != string.Empty)
            {
                _TestFS.TopLevelRootDirectory = _TopLevelRoot;
            }
            _TestFS.AllowInvalidRootWhenConnecting = true;
            try
            {
                AppStatus.BusyOn("Connecting to FTP server...");
                try
                {
                    _TestFS.OpenConnection();
                    // Keeps the top-level root the server reports after opening, for the next
                    // connection and for OnValid.
                    _TopLevelRoot = _TestFS.TopLevelRootDirectory;
                }
                finally
                {
                    AppStatus.BusyOff();
                }
            }
            catch (Exception E)
            {
                // Errors raised during cleanup are swallowed, so the caller receives the original
                // connection error message.
                try
                {
                    _TestFS.CloseConnection();
                    _TestFS = null;
                    SetOptions();
                }
                catch
                {
                }
                ErrorMessage = E.Message;
                return false;
            }
            // Lets the folder picker browse the server through the trial connection.
            dePath.FileSystem = _TestFS;
            SetOptions();
            return true;
        }

        /// <summary>
        /// Close errors are ignored. The reference is cleared and the options refreshed in every
        /// case.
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
                catch { }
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

        /// <summary>
        /// Checks the controls before the attempt. Connect checks them again.
        /// </summary>
        private void butConnect_Click(object sender, System.EventArgs e)
        {
            if (!ValidControls())
            {
                return;
            }
            ConnectInteractive();
        }

        /// <summary>
        /// Each connection-defining control discards the trial connection when edited. The chosen
        /// folder then cannot be browsed or saved until the user reconnects.
        /// </summary>
        private void txtHost_TextChanged(object sender, System.EventArgs e)
        {
            CloseConnection();
        }

        private void txtUserName_TextChanged(object sender, System.EventArgs e)
        {
            CloseConnection();
        }

        private void txtPassword_TextChanged(object sender, System.EventArgs e)
        {
            CloseConnection();
        }

        private void numPort_ValueChanged(object sender, System.EventArgs e)
        {
            CloseConnection();
        }

        private void cmbMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            CloseConnection();
        }

        private void cmbProtocol_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            CloseConnection();
        }

        /// <summary>
        /// Uploads an empty temporary file under a new GUID name into the chosen folder, lists that
        /// name back, and takes the difference between its LastWriteTimeLocal and DateTime.Now. It
        /// then sets the sign combo and rounds the magnitude to the nearest quarter hour.
        /// </summary>
        private void butCheckTimeDifference_Click(object sender, System.EventArgs e)
        {
            string TempFilename = FileTools.MakeTempFile();
            try
            {
                string FileName = System.Guid.NewGuid().ToString();
                string RemoteFilename = FileTools.CombinePath(dePath.DirectoryName, FileName);
                try
                {
                    AppStatus.BusyOn("Uploading temp file to calculate time difference...");
                    try
                    {
                        _TestFS.Upload(TempFilename, RemoteFilename);
                    }
                    finally
                    {
                        AppStatus.BusyOff();
                    }
                }
                catch (Exception E)
                {
                    // On upload failure the method returns. The outer finally still deletes the
                    // local temporary file.
                    Prompt.Error("Error while trying to uploading temp file to calculate time difference" + Environment.NewLine + Environment.NewLine + "Exception details="+Environment.NewLine+ExceptionHandler.ExceptionMessages(E));
                    return;
                }
                AppStatus.BusyOn("Reading temp file to calculate time difference...");
                try
                {
                    try
                    {
                        // Only the first listed item is used. If nothing is listed, the controls
                        // keep their previous values and the message below reports those.
                        foreach (TORTALIX.General.DirectoryListItem Item in _TestFS.DirectoryGetList(dePath.DirectoryName, FileName))
                        {
                            TimeSpan Diff = Item.Info.LastWriteTimeLocal - DateTime.Now;
                            if (Diff < TimeSpan.Zero)
                            {
                                Diff = TimeSpan.Zero - Diff;
                                cmbTimeDifference.SelectedIndex = 1;
                            }
                            else
                            {
                                cmbTimeDifference.SelectedIndex = 0;
                            }
                            // Only the Hours and Minutes components are read. For example, a
                            // server 2h53m ahead gives 02:53, and minutes of 52 or more round up
                            // to 03:00 with index 0. A server 1h20m behind gives 01:20, and
                            // minutes from 7 to 21 become 15, giving 01:15 with index 1.
                            int Hours = Diff.Hours;
                            int Minutes = Diff.Minutes;
                            if (Minutes < 7)
                            {
                                Minutes = 0;
                            }
                            else if (Minutes < 22)
                            {
                                Minutes = 15;
                            }
                            else if (Minutes < 37)
                            {
                                Minutes = 30;
                            }
                            else if (Minutes < 52)
                            {
                                Minutes = 45;
                            }
                            else
                            {
                                Minutes = 0;
                                Hours++;
                            }
                            teTimeDifference.Value = new TimeSpan(Hours, Minutes, 0);
                            break;
                        }
                    }
                    finally
                    {
                        // The remote temporary file is deleted even if the listing throws.
                        _TestFS.DeleteFile(RemoteFilename, true);
                    }
                }
                finally
                {
                    AppStatus.BusyOff();
                }
            }
            finally
            {
                FileTools.DeleteFile(TempFilename);
            }
            // Reports the result using the value and direction that are now shown in the controls.
            if (teTimeDifference.Value == TimeSpan.Zero)
            {
                TORTALIX.WinControls.Prompt.Info("The time difference between this computer and this FTP server appears to be the same, i.e. zero.");
            }
            else
            {
                TORTALIX.WinControls.Prompt.Info("The time difference between this computer and this FTP server appears to be " + teTimeDifference.Value.ToString() + " " + cmbTimeDifference.Text);
            }
        }

        /// <summary>
        /// The new buffer sizes are kept only if the dialog returns OK, and reach FS only when
        /// OnValid runs.
        /// </summary>
        private void butAdvancedOptions_Click(object sender, System.EventArgs e)
        {
            using (FileSystemFTPAdvancedForm Form = new FileSystemFTPAdvancedForm())
            {
                Form.SendBufferSize = _SendBufferSize;
                Form.ReceiveBufferSize = _ReceiveBufferSize;
                if (Form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _SendBufferSize = Form.SendBufferSize;
                    _ReceiveBufferSize = Form.ReceiveBufferSize;
                }
            }
        }

        private void lnkPrivacyPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FileTools.RunFile(ProgramInfo.PrivacyPolicyURL);
        }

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

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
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
            dePath = new TORTALIX.WinTree.GFSDirEdit();
            butConnect = new AdvancedButton();
            labTimeDifference = new AdvancedLabel();
            teTimeDifference = new AdvancedTimeEdit();
            butCheckTimeDifference = new AdvancedButton();
            labSelectTheTopLevelFolderThatYouWantToSyncWith = new AdvancedLabel();
            labEnterTheTimeDifferenceToLocalTimeOrUseTheCheckTimeDifferenceButtonToSendATempFileToWorkOutTheDifferenceForYou = new AdvancedLabel();
            labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith = new AdvancedLabel();
            cmbTimeDifference = new AdvancedComboBox();
            labMode = new AdvancedLabel();
            cmbMode = new AdvancedComboBox();
            chkOldDatesNoTime = new AdvancedCheckBox();
            butAdvancedOptions = new AdvancedButton();
            labProtocol = new AdvancedLabel();
            cmbProtocol = new AdvancedComboBox();
            ((System.ComponentModel.ISupportInitialize)numPort).BeginInit();
            SuspendLayout();
            // 
            // labPassword
            // 
            labPassword.AutoSize = true;
            labPassword.Location = new System.Drawing.Point(235, 44);
            labPassword.Name = "labPassword";
            labPassword.Size = new System.Drawing.Size(53, 13);
            labPassword.TabIndex = 22;
            labPassword.Text = "Pass&word";
            // 
            // labUserName
            // 
            labUserName.AutoSize = true;
            labUserName.Location = new System.Drawing.Point(26, 44);
            labUserName.Name = "labUserName";
            labUserName.Size = new System.Drawing.Size(58, 13);
            labUserName.TabIndex = 21;
            labUserName.Text = "&User name";
            // 
            // labPort
            // 
            labPort.AutoSize = true;
            labPort.Location = new System.Drawing.Point(456, 13);
            labPort.Name = "labPort";
            labPort.Size = new System.Drawing.Size(26, 13);
            labPort.TabIndex = 20;
            labPort.Text = "&Port";
            // 
            // txtPassword
            // 
            txtPassword.Location = new System.Drawing.Point(294, 40);
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new System.Drawing.Size(126, 20);
            txtPassword.TabIndex = 2;
            txtPassword.TextChanged += new System.EventHandler(txtPassword_TextChanged);
            // 
            // txtUserName
            // 
            txtUserName.Location = new System.Drawing.Point(90, 40);
            txtUserName.Name = "txtUserName";
            txtUserName.Required = true;
            txtUserName.Size = new System.Drawing.Size(126, 20);
            txtUserName.TabIndex = 1;
            txtUserName.TextChanged += new System.EventHandler(txtUserName_TextChanged);
            // 
            // numPort
            // 
            numPort.Location = new System.Drawing.Point(488, 9);
            numPort.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            numPort.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            numPort.Name = "numPort";
            numPort.Size = new System.Drawing.Size(63, 20);
            numPort.TabIndex = 3;
            numPort.Value = new decimal(new int[] { 0, 0, 0, 0 });
            numPort.ValueChanged += new System.EventHandler(numPort_ValueChanged);
            // 
            // txtHost
            // 
            txtHost.BackColor = SystemColors.Window;
            txtHost.Location = new System.Drawing.Point(90, 9);
            txtHost.Name = "txtHost";
            txtHost.Required = true;
            txtHost.Size = new System.Drawing.Size(330, 20);
            txtHost.TabIndex = 0;
            txtHost.TextChanged += new System.EventHandler(txtHost_TextChanged);
            // 
            // labHost
            // 
            labHost.AutoSize = true;
            labHost.Location = new System.Drawing.Point(55, 13);
            labHost.Name = "labHost";
            labHost.Size = new System.Drawing.Size(29, 13);
            labHost.TabIndex = 23;
            labHost.Text = "&Host";
            // 
            // labFolder
            // 
            labFolder.AutoSize = true;
            labFolder.Location = new System.Drawing.Point(48, 158);
            labFolder.Name = "labFolder";
            labFolder.Size = new System.Drawing.Size(36, 13);
            labFolder.TabIndex = 24;
            labFolder.Text = "&Folder";
            // 
            // dePath
            // 
            dePath.BackColor = SystemColors.Window;
            dePath.FileSystem = null;
            dePath.Location = new System.Drawing.Point(90, 154);
            dePath.Name = "dePath";
            dePath.Required = true;
            dePath.Size = new System.Drawing.Size(488, 20);
            dePath.TabIndex = 7;
            dePath.TextBackColor = SystemColors.Window;
            dePath.TextForeColor = SystemColors.WindowText;
            // 
            // butConnect
            // 
            butConnect.Location = new System.Drawing.Point(90, 94);
            butConnect.Name = "butConnect";
            butConnect.Size = new System.Drawing.Size(75, 23);
            butConnect.TabIndex = 6;
            butConnect.Text = "&Connect";
            butConnect.Click += new System.EventHandler(butConnect_Click);
            // 
            // labTimeDifference
            // 
            labTimeDifference.AutoSize = true;
            labTimeDifference.Location = new System.Drawing.Point(4, 228);
            labTimeDifference.Name = "labTimeDifference";
            labTimeDifference.Size = new System.Drawing.Size(80, 13);
            labTimeDifference.TabIndex = 27;
            labTimeDifference.Text = "Time Difference";
            // 
            // teTimeDifference
            // 
            teTimeDifference.Format = TimeFormat.HoursMinutesSeconds;
            teTimeDifference.Location = new System.Drawing.Point(90, 224);
            teTimeDifference.MaxValue = TimeSpan.Parse("23:59:59");
            teTimeDifference.Name = "teTimeDifference";
            teTimeDifference.NegativeColor = System.Drawing.Color.Empty;
            teTimeDifference.Size = new System.Drawing.Size(50, 20);
            teTimeDifference.TabIndex = 8;
            teTimeDifference.Text = "00:00";
            teTimeDifference.Value = TimeSpan.Parse("23:59:59");
            // 
            // butCheckTimeDifference
            // 
            butCheckTimeDifference.Location = new System.Drawing.Point(285, 223);
            butCheckTimeDifference.Name = "butCheckTimeDifference";
            butCheckTimeDifference.Size = new System.Drawing.Size(132, 23);
            butCheckTimeDifference.TabIndex = 10;
            butCheckTimeDifference.Text = "Check Time Difference";
            butCheckTimeDifference.Click += new System.EventHandler(butCheckTimeDifference_Click);
            // 
            // labSelectTheTopLevelFolderThatYouWantToSyncWith
            // 
            labSelectTheTopLevelFolderThatYouWantToSyncWith.AutoSize = true;
            labSelectTheTopLevelFolderThatYouWantToSyncWith.Location = new System.Drawing.Point(90, 135);
            labSelectTheTopLevelFolderThatYouWantToSyncWith.Name = "labSelectTheTopLevelFolderThatYouWantToSyncWith";
            labSelectTheTopLevelFolderThatYouWantToSyncWith.Size = new System.Drawing.Size(253, 13);
            labSelectTheTopLevelFolderThatYouWantToSyncWith.TabIndex = 30;
            labSelectTheTopLevelFolderThatYouWantToSyncWith.Text = "Select the top level folder that you want to sync with.";
            // 
            // labEnterTheTimeDifferenceToLocalTimeOrUseTheCheckTimeDifferenceButtonToSendATempFileToWorkOutTheDifferenceForYou
            // 
            labEnterTheTimeDifferenceToLocalTimeOrUseTheCheckTimeDifferenceButtonToSendATempFileToWorkOutTheDifferenceForYou.Location = new System.Drawing.Point(90, 191);
            labEnterTheTimeDifferenceToLocalTimeOrUseTheCheckTimeDifferenceButtonToSendATempFileToWorkOutTheDifferenceForYou.Name = "labEnterTheTimeDifferenceToLocalTimeOrUseTheCheckTimeDifferenceButtonToSendATempFileToWorkOutTheDifferenceForYou";
            labEnterTheTimeDifferenceToLocalTimeOrUseTheCheckTimeDifferenceButtonToSendATempFileToWorkOutTheDifferenceForYou.Size = new System.Drawing.Size(488, 31);
            labEnterTheTimeDifferenceToLocalTimeOrUseTheCheckTimeDifferenceButtonToSendATempFileToWorkOutTheDifferenceForYou.TabIndex = 31;
            labEnterTheTimeDifferenceToLocalTimeOrUseTheCheckTimeDifferenceButtonToSendATempFileToWorkOutTheDifferenceForYou.Text = "Enter the time difference to local time or use the \'Check Time Difference\' button " +
                "to send a temp file to work out the difference for you. Incorrect time settings w" +
                "ill result in the application being unable to check the files on the FTP server.";
            // 
            // labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith
            // 
            labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.AutoSize = true;
            labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Location = new System.Drawing.Point(90, 72);
            labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Name = "labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith";
            labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Size = new System.Drawing.Size(461, 13);
            labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.TabIndex = 32;
            labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Text = "Click on the Connect button to test the connection and allow you to select the fol" +
                "der to sync with near the bottom of the screen.";
            // 
            // cmbTimeDifference
            // 
            cmbTimeDifference.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbTimeDifference.Items.AddRange(new object[] { "to the right of local time", "to the left of local time" });
            cmbTimeDifference.Location = new System.Drawing.Point(146, 224);
            cmbTimeDifference.Name = "cmbTimeDifference";
            cmbTimeDifference.Size = new System.Drawing.Size(121, 21);
            cmbTimeDifference.TabIndex = 9;
            // 
            // labMode
            // 
            labMode.AutoSize = true;
            labMode.Location = new System.Drawing.Point(570, 13);
            labMode.Name = "labMode";
            labMode.Size = new System.Drawing.Size(34, 13);
            labMode.TabIndex = 33;
            labMode.Text = "Mode";
            // 
            // cmbMode
            // 
            cmbMode.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbMode.Items.AddRange(new object[] { "Active", "Passive" });
            cmbMode.Location = new System.Drawing.Point(610, 8);
            cmbMode.Name = "cmbMode";
            cmbMode.Size = new System.Drawing.Size(90, 21);
            cmbMode.TabIndex = 4;
            cmbMode.SelectedIndexChanged += new System.EventHandler(cmbMode_SelectedIndexChanged);
            // 
            // chkOldDatesNoTime
            // 
            chkOldDatesNoTime.AutoSize = true;
            chkOldDatesNoTime.Location = new System.Drawing.Point(90, 262);
            chkOldDatesNoTime.Name = "chkOldDatesNoTime";
            chkOldDatesNoTime.Size = new System.Drawing.Size(308, 17);
            chkOldDatesNoTime.TabIndex = 11;
            chkOldDatesNoTime.Text = "When file or folder modified date older than one year, do not show time.";
            // 
            // butAdvancedOptions
            // 
            butAdvancedOptions.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            butAdvancedOptions.Location = new System.Drawing.Point(570, 248);
            butAdvancedOptions.Name = "butAdvancedOptions";
            butAdvancedOptions.Size = new System.Drawing.Size(130, 23);
            butAdvancedOptions.TabIndex = 12;
            butAdvancedOptions.Text = "&Advanced options";
            butAdvancedOptions.Click += new System.EventHandler(butAdvancedOptions_Click);
            // 
            // labProtocol
            // 
            labProtocol.AutoSize = true;
            labProtocol.Location = new System.Drawing.Point(436, 44);
            labProtocol.Name = "labProtocol";
            labProtocol.Size = new System.Drawing.Size(46, 13);
            labProtocol.TabIndex = 36;
            labProtocol.Text = "&Protocol";
            // 
            // cmbProtocol
            // 
            cmbProtocol.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbProtocol.Items.AddRange(new object[] { "(FTP) File Transfer Protocol", "(SFTP) SSH File Transfer Protocol", "(FTPS Explicit) File Transfer Protocol with SSL Security (required)", "(FTPS Implicit) File Transfer Protocol with SSL Security (required)" });
            cmbProtocol.Location = new System.Drawing.Point(488, 39);
            cmbProtocol.Name = "cmbProtocol";
            cmbProtocol.Size = new System.Drawing.Size(212, 21);
            cmbProtocol.TabIndex = 5;
            cmbProtocol.SelectedIndexChanged += new System.EventHandler(cmbProtocol_SelectedIndexChanged);
            // 
            // FileSystemFTPForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            ClientSize = new System.Drawing.Size(712, 283);
            Controls.Add(cmbProtocol);
            Controls.Add(labProtocol);
            Controls.Add(butAdvancedOptions);
            Controls.Add(chkOldDatesNoTime);
            Controls.Add(cmbMode);
            Controls.Add(labMode);
            Controls.Add(cmbTimeDifference);
            Controls.Add(labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith);
            Controls.Add(labSelectTheTopLevelFolderThatYouWantToSyncWith);
            Controls.Add(butCheckTimeDifference);
            Controls.Add(teTimeDifference);
            Controls.Add(labTimeDifference);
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
            Controls.Add(labEnterTheTimeDifferenceToLocalTimeOrUseTheCheckTimeDifferenceButtonToSendATempFileToWorkOutTheDifferenceForYou);
            Location = new System.Drawing.Point(0, 0);
            Name = "FileSystemFTPForm";
            Text = "FileSystemFTPForm";
            ((System.ComponentModel.ISupportInitialize)numPort).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
