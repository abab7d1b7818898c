using System;
using System.ComponentModel;
using System.Windows.Forms;
using TORTALIX.WinTree;
using TORTALIX.WinControls;
using System.Drawing;
using TORTALIX.General;

namespace TorteNor {
	partial class FileSystemBackblazeB2Form : FileSystemBaseForm {
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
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
            this.labAccessKey = new TORTALIX.WinControls.AdvancedLabel();
            this.labSecretAccessKey = new TORTALIX.WinControls.AdvancedLabel();
            this.txtAccountId = new TORTALIX.WinControls.AdvancedTextBox();
            this.txtAppKey = new TORTALIX.WinControls.AdvancedTextBox();
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith = new TORTALIX.WinControls.AdvancedLabel();
            this.butConnect = new TORTALIX.WinControls.AdvancedButton();
            this.labSelectTheTopLevelFolderThatYouWantToSyncWith = new TORTALIX.WinControls.AdvancedLabel();
            this.dePath = new TORTALIX.WinTree.GFSDirEdit();
            this.labFolder = new TORTALIX.WinControls.AdvancedLabel();
            this.labBucketName = new TORTALIX.WinControls.AdvancedLabel();
            this.cmbBucket = new TORTALIX.WinControls.AdvancedComboBox();
            this.labSelectTheBackblazeB2BucketThatYouWantToWorkWith = new TORTALIX.WinControls.AdvancedLabel();
            this.butAmazonAWSConsole = new TORTALIX.WinControls.AdvancedButton();
            this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
            this.chkUseSSL = new TORTALIX.WinControls.AdvancedCheckBox();
            this.labUseSSL = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel2 = new TORTALIX.WinControls.AdvancedLabel();
            this.SuspendLayout();
            // 
            // labAccessKey
            // 
            this.labAccessKey.AutoSize = true;
            this.labAccessKey.Location = new System.Drawing.Point(67, 18);
            this.labAccessKey.Name = "labAccessKey";
            this.labAccessKey.Size = new System.Drawing.Size(35, 13);
            this.labAccessKey.TabIndex = 0;
            this.labAccessKey.Text = "Id:";
            // 
            // labSecretAccessKey
            // 
            this.labSecretAccessKey.AutoSize = true;
            this.labSecretAccessKey.Location = new System.Drawing.Point(26, 44);
            this.labSecretAccessKey.Name = "labSecretAccessKey";
            this.labSecretAccessKey.Size = new System.Drawing.Size(76, 13);
            this.labSecretAccessKey.TabIndex = 1;
            this.labSecretAccessKey.Text = "Application key:";
            // 
            // txtAccountId
            // 
            this.txtAccountId.Location = new System.Drawing.Point(108, 14);
            this.txtAccountId.Name = "txtAccountId";
            this.txtAccountId.Required = true;
            this.txtAccountId.Size = new System.Drawing.Size(253, 20);
            this.txtAccountId.TabIndex = 0;
            // 
            // txtAppKey
            // 
            this.txtAppKey.Location = new System.Drawing.Point(108, 40);
            this.txtAppKey.Name = "txtAppKey";
            this.txtAppKey.PasswordChar = '*';
            this.txtAppKey.Required = true;
            this.txtAppKey.Size = new System.Drawing.Size(253, 20);
            this.txtAppKey.TabIndex = 1;
            // 
            // labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith
            // 
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.AutoSize = true;
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Location = new System.Drawing.Point(108, 106);
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Name = "labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith";
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Size = new System.Drawing.Size(461, 13);
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.TabIndex = 34;
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Text = "To connect to the account and select an existing bucket, enter the Bucket ID and" +
    " Application key above, and click the Connect button.";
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
            this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Text = "Select the top-level folder that you want to sync with";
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
            // labSelectTheBackblazeB2BucketThatYouWantToWorkWith
            // 
            this.labSelectTheBackblazeB2BucketThatYouWantToWorkWith.AutoSize = true;
            this.labSelectTheBackblazeB2BucketThatYouWantToWorkWith.Location = new System.Drawing.Point(108, 163);
            this.labSelectTheBackblazeB2BucketThatYouWantToWorkWith.Name = "labSelectTheBackblazeB2BucketThatYouWantToWorkWith";
            this.labSelectTheBackblazeB2BucketThatYouWantToWorkWith.Size = new System.Drawing.Size(287, 13);
            this.labSelectTheBackblazeB2BucketThatYouWantToWorkWith.TabIndex = 39;
            this.labSelectTheBackblazeB2BucketThatYouWantToWorkWith.Text = "Select the Backblaze B2 bucket that you want to work with";
            // 
            // butAmazonAWSConsole
            // 
            this.butAmazonAWSConsole.Location = new System.Drawing.Point(471, 53);
            this.butAmazonAWSConsole.Name = "butAmazonAWSConsole";
            this.butAmazonAWSConsole.Size = new System.Drawing.Size(144, 23);
            this.butAmazonAWSConsole.TabIndex = 40;
            this.butAmazonAWSConsole.Text = "Backblaze B2 Console";
            this.butAmazonAWSConsole.Click += new System.EventHandler(this.butWeb_Click);
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.Location = new System.Drawing.Point(386, 9);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(314, 57);
            this.advancedLabel1.TabIndex = 41;
            this.advancedLabel1.Text = "After creating a new application key, use that Id as the \"Id\" here, \r\nand use th" +
    "e applicationKey as the \"application key\"";
            // 
            // chkUseSSL
            // 
            this.chkUseSSL.AutoSize = true;
            this.chkUseSSL.Location = new System.Drawing.Point(108, 75);
            this.chkUseSSL.Name = "chkUseSSL";
            this.chkUseSSL.Size = new System.Drawing.Size(15, 14);
            this.chkUseSSL.TabIndex = 2;
            this.chkUseSSL.Visible = false;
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
            this.labUseSSL.Visible = false;
            // 
            // advancedLabel2
            // 
            this.advancedLabel2.AutoSize = true;
            this.advancedLabel2.Location = new System.Drawing.Point(128, 75);
            this.advancedLabel2.Name = "advancedLabel2";
            this.advancedLabel2.Size = new System.Drawing.Size(341, 13);
            this.advancedLabel2.TabIndex = 44;
            this.advancedLabel2.Text = ":(;doneInsert;)::(;step=0;chmItemID=32;hideItemID=\"\".NET\"\";\"URLLink\";;\"Etiquetta di" +
    " commento\";1;):Allow insecure connections: all data will pass between the comput" +
    "ers in the open; no secure channel will be created.:(;/@wf=a1b{)";
            this.advancedLabel2.Visible = false;
            // 
            // FileSystemBackblazeB2Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(712, 283);
            this.Controls.Add(this.advancedLabel2);
            this.Controls.Add(this.labUseSSL);
            this.Controls.Add(this.chkUseSSL);
            this.Controls.Add(this.butAmazonAWSConsole);
            this.Controls.Add(this.advancedLabel1);
            this.Controls.Add(this.labSelectTheBackblazeB2BucketThatYouWantToWorkWith);
            this.Controls.Add(this.cmbBucket);
            this.Controls.Add(this.labBucketName);
            this.Controls.Add(this.labSelectTheTopLevelFolderThatYouWantToSyncWith);
            this.Controls.Add(this.dePath);
            this.Controls.Add(this.labFolder);
            this.Controls.Add(this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith);
            this.Controls.Add(this.butConnect);
            this.Controls.Add(this.txtAppKey);
            this.Controls.Add(this.txtAccountId);
            this.Controls.Add(this.labSecretAccessKey);
            this.Controls.Add(this.labAccessKey);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FileSystemBackblazeB2Form";
            this.Text = "FileSystemBackblazeB2Form";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

		private AdvancedLabel labAccessKey;
		private AdvancedLabel labSecretAccessKey;
		private AdvancedTextBox txtAccountId;
		private AdvancedTextBox txtAppKey;
		private AdvancedLabel labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith;
		private AdvancedButton butConnect;
		private AdvancedLabel labSelectTheTopLevelFolderThatYouWantToSyncWith;
		private GFSDirEdit dePath;
		private AdvancedLabel labFolder;
		private AdvancedLabel labBucketName;
		private AdvancedComboBox cmbBucket;
		private AdvancedLabel labSelectTheBackblazeB2BucketThatYouWantToWorkWith;
		private AdvancedButton butAmazonAWSConsole;
		private AdvancedLabel advancedLabel1;
		private AdvancedCheckBox chkUseSSL;
		private AdvancedLabel labUseSSL;
		private AdvancedLabel advancedLabel2;
	}
}
