namespace TorteNor
{
  partial class FileSystemMSGraphForm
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
      if(disposing && (components != null))
      {
        components.Dispose();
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileSystemMSGraphForm));
      this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith = new TORTALIX.WinControls.AdvancedLabel();
      this.butConnect = new TORTALIX.WinControls.AdvancedButton();
      this.labSelectTheTopLevelFolderThatYouWantToSyncWith = new TORTALIX.WinControls.AdvancedLabel();
      this.dePath = new TORTALIX.WinTree.GFSDirEdit();
      this.labFolder = new TORTALIX.WinControls.AdvancedLabel();
      this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
      this.butSkyDrive = new TORTALIX.WinControls.AdvancedButton();
      this.butResetConnection = new TORTALIX.WinControls.AdvancedButton();
      this.advancedLabel2 = new TORTALIX.WinControls.AdvancedLabel();
      this.labConnectedMSLiveAccountDetails = new TORTALIX.WinControls.AdvancedLabel();
      this.labUserId = new TORTALIX.WinControls.AdvancedLabel();
      this.advancedLabel3 = new TORTALIX.WinControls.AdvancedLabel();
      this.cmbDrive = new TORTALIX.WinControls.AdvancedComboBox();
      this.labDrive = new TORTALIX.WinControls.AdvancedLabel();
      this.SuspendLayout();
      // 
      // labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith
      // 
      this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.AutoSize = true;
      this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Location = new System.Drawing.Point(108, 81);
      this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Name = "labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith" +
          "";
      this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Size = new System.Drawing.Size(518, 13);
      this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.TabIndex = 34;
      this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Text = "You must connect to your Microsoft account before you may continue";
      // 
      // butConnect
      // 
      this.butConnect.Location = new System.Drawing.Point(108, 97);
      this.butConnect.Name = "butConnect";
      this.butConnect.Size = new System.Drawing.Size(75, 23);
      this.butConnect.TabIndex = 1;
      this.butConnect.Text = "Connect";
      this.butConnect.Click += new System.EventHandler(this.butConnect_Click);
      // 
      // labSelectTheTopLevelFolderThatYouWantToSyncWith
      // 
      this.labSelectTheTopLevelFolderThatYouWantToSyncWith.AutoSize = true;
      this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Location = new System.Drawing.Point(108, 231);
      this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Name = "labSelectTheTopLevelFolderThatYouWantToSyncWith";
      this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Size = new System.Drawing.Size(253, 13);
      this.labSelectTheTopLevelFolderThatYouWantToSyncWith.TabIndex = 37;
      this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Text = "Select the top-level folder that you want to sync with.";
      // 
      // dePath
      // 
      this.dePath.BackColor = System.Drawing.SystemColors.Window;
      this.dePath.FileSystem = null;
      this.dePath.Location = new System.Drawing.Point(108, 250);
      this.dePath.Name = "dePath";
      this.dePath.Required = true;
      this.dePath.Size = new System.Drawing.Size(488, 20);
      this.dePath.TabIndex = 4;
      this.dePath.TextBackColor = System.Drawing.SystemColors.Window;
      this.dePath.TextForeColor = System.Drawing.SystemColors.WindowText;
      // 
      // labFolder
      // 
      this.labFolder.AutoSize = true;
      this.labFolder.Location = new System.Drawing.Point(66, 254);
      this.labFolder.Name = "labFolder";
      this.labFolder.Size = new System.Drawing.Size(36, 13);
      this.labFolder.TabIndex = 36;
      this.labFolder.Text = "Folder";
      // 
      // advancedLabel1
      // 
      this.advancedLabel1.Location = new System.Drawing.Point(108, 9);
      this.advancedLabel1.Name = "advancedLabel1";
      this.advancedLabel1.Size = new System.Drawing.Size(565, 41);
      this.advancedLabel1.TabIndex = 41;
      this.advancedLabel1.Text = "If you want TORTALIX Sync to open a separate browser to Microsoft, then press the button" +
          ".  You can use either a Microsoft Account address or a Microsoft 365 account addr" +
          "ess.";
      // 
      // butSkyDrive
      // 
      this.butSkyDrive.Location = new System.Drawing.Point(108, 42);
      this.butSkyDrive.Name = "butSkyDrive";
      this.butSkyDrive.Size = new System.Drawing.Size(75, 23);
      this.butSkyDrive.TabIndex = 0;
      this.butSkyDrive.Text = "&Open";
      this.butSkyDrive.Click += new System.EventHandler(this.butSkyDrive_Click);
      // 
      // butResetConnection
      // 
      this.butResetConnection.Location = new System.Drawing.Point(108, 165);
      this.butResetConnection.Name = "butResetConnection";
      this.butResetConnection.Size = new System.Drawing.Size(110, 23);
      this.butResetConnection.TabIndex = 2;
      this.butResetConnection.Text = "Reset Connection";
      this.butResetConnection.Click += new System.EventHandler(this.butResetConnection_Click);
      // 
      // advancedLabel2
      // 
      this.advancedLabel2.Location = new System.Drawing.Point(108, 134);
      this.advancedLabel2.Name = "advancedLabel2";
      this.advancedLabel2.Size = new System.Drawing.Size(565, 28);
      this.advancedLabel2.TabIndex = 44;
      this.advancedLabel2.Text = resources.GetString("advancedLabel2.Text");
      // 
      // labConnectedMSLiveAccountDetails
      // 
      this.labConnectedMSLiveAccountDetails.AutoSize = true;
      this.labConnectedMSLiveAccountDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labConnectedMSLiveAccountDetails.Location = new System.Drawing.Point(202, 100);
      this.labConnectedMSLiveAccountDetails.Name = "labConnectedMSLiveAccountDetails";
      this.labConnectedMSLiveAccountDetails.Size = new System.Drawing.Size(159, 13);
      this.labConnectedMSLiveAccountDetails.TabIndex = 45;
      this.labConnectedMSLiveAccountDetails.Text = "Connected Microsoft Account";
      // 
      // labUserId
      // 
      this.labUserId.AutoSize = true;
      this.labUserId.Location = new System.Drawing.Point(249, 116);
      this.labUserId.Name = "labUserId";
      this.labUserId.Size = new System.Drawing.Size(41, 13);
      this.labUserId.TabIndex = 46;
      this.labUserId.Text = "UserId:";
      // 
      // advancedLabel3
      // 
      this.advancedLabel3.AutoSize = true;
      this.advancedLabel3.Location = new System.Drawing.Point(202, 116);
      this.advancedLabel3.Name = "advancedLabel3";
      this.advancedLabel3.Size = new System.Drawing.Size(41, 13);
      this.advancedLabel3.TabIndex = 48;
      this.advancedLabel3.Text = "UserId:";
      // 
      // cmbDrive
      // 
      this.cmbDrive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbDrive.Location = new System.Drawing.Point(108, 200);
      this.cmbDrive.Name = "cmbDrive";
      this.cmbDrive.Required = true;
      this.cmbDrive.Size = new System.Drawing.Size(253, 21);
      this.cmbDrive.TabIndex = 3;
      this.cmbDrive.SelectedIndexChanged += new System.EventHandler(this.cmbDrive_SelectedIndexChanged);
      // 
      // labDrive
      // 
      this.labDrive.AutoSize = true;
      this.labDrive.Location = new System.Drawing.Point(70, 204);
      this.labDrive.Name = "labDrive";
      this.labDrive.Size = new System.Drawing.Size(32, 13);
      this.labDrive.TabIndex = 50;
      this.labDrive.Text = "Drive";
      // 
      // FileSystemMSGraphForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.ClientSize = new System.Drawing.Size(712, 283);
      this.Controls.Add(this.cmbDrive);
      this.Controls.Add(this.labDrive);
      this.Controls.Add(this.advancedLabel3);
      this.Controls.Add(this.labUserId);
      this.Controls.Add(this.labConnectedMSLiveAccountDetails);
      this.Controls.Add(this.advancedLabel2);
      this.Controls.Add(this.butResetConnection);
      this.Controls.Add(this.butSkyDrive);
      this.Controls.Add(this.advancedLabel1);
      this.Controls.Add(this.labSelectTheTopLevelFolderThatYouWantToSyncWith);
      this.Controls.Add(this.dePath);
      this.Controls.Add(this.labFolder);
      this.Controls.Add(this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith);
      this.Controls.Add(this.butConnect);
      this.Location = new System.Drawing.Point(0, 0);
      this.Name = "FileSystemMSGraphForm";
      this.Text = "FileSystemMSGraphForm";
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
    private TORTALIX.WinControls.AdvancedLabel labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith;
    private TORTALIX.WinControls.AdvancedButton butConnect;
    private TORTALIX.WinControls.AdvancedLabel labSelectTheTopLevelFolderThatYouWantToSyncWith;
    private TORTALIX.WinTree.GFSDirEdit dePath;
    private TORTALIX.WinControls.AdvancedLabel labFolder;
    private TORTALIX.WinControls.AdvancedLabel advancedLabel1;
    private TORTALIX.WinControls.AdvancedButton butSkyDrive;
    private TORTALIX.WinControls.AdvancedButton butResetConnection;
    private TORTALIX.WinControls.AdvancedLabel advancedLabel2;
    private TORTALIX.WinControls.AdvancedLabel labConnectedMSLiveAccountDetails;
    private TORTALIX.WinControls.AdvancedLabel labUserId;
    private TORTALIX.WinControls.AdvancedLabel advancedLabel3;
    private TORTALIX.WinControls.AdvancedComboBox cmbDrive;
    private TORTALIX.WinControls.AdvancedLabel labDrive;
  }
}
