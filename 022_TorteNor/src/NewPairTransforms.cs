/*
 * Builds a modal dialog for the advanced settings of a new sync pair: which side the process
 * affects, whether to zip, whether to encrypt, and an encryption password. Ticking the encrypt box
 * runs OnSetOptions, which shows or hides the password controls and marks them required. On OK,
 * butOK_Click checks the side, the form's control validation and password strength before it sets
 * DialogResult. The Side, Zip, Encrypt and Password properties read and write the controls
 * directly, so callers can preset them before showing the dialog and read them back after OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TORTALIX.WinControls;
using TORTALIX.General;
using LorneTor;

namespace TorteNor
{
	public class NewPairTransforms : AdvancedForm
	{
		private System.ComponentModel.Container components = null;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel1;
		private TORTALIX.WinControls.AdvancedRadioButton rbLeftSide;
		private TORTALIX.WinControls.AdvancedRadioButton rbRightSide;
		private TORTALIX.WinControls.AdvancedLabel labProcessWillAffectFilesOn;
		private TORTALIX.WinControls.AdvancedCheckBox chkZipTheFiles;
		private TORTALIX.WinControls.AdvancedCheckBox chkEncryptTheFiles;
		private TORTALIX.WinControls.AdvancedLabel labEncryptWarning;
		private TORTALIX.WinControls.AdvancedTextBox txtConfirmPassword;
		private TORTALIX.WinControls.AdvancedTextBox txtPassword;
		private TORTALIX.WinControls.AdvancedLabel labConfirmPassword;
		private TORTALIX.WinControls.AdvancedLabel labPassword;
		private TORTALIX.WinControls.AdvancedButton butOK;
		private TORTALIX.WinControls.AdvancedButton butCancel;
		
		public NewPairTransforms()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			Prompt.Info("Below are some advanced attributes you can set for this new sync pair.  If you are unsure on what these attributes do, please press Cancel and proceed with creating the new pair as normal.", true);
		}
		protected override void OnSetOptions()
		{
			base.OnSetOptions();
			// Every property in this chained assignment takes the checkbox value, so the warning,
			// the labels and the password boxes are shown and marked required only while
			// encryption is ticked.
			labEncryptWarning.Visible =
			labPassword.Visible = txtPassword.Visible =
			labConfirmPassword.Visible = txtConfirmPassword.Visible = 
			txtPassword.Required = txtConfirmPassword.Required = chkEncryptTheFiles.Checked;
		}
		public Side Side
		{
			get
			{
				// If neither radio button is checked, this reports Right; butOK_Click refuses that
				// state, so after OK the value reflects a real choice.
				if (rbLeftSide.Checked)
				{
					return Side.Left;
				}
				return Side.Right;
			}
			set
			{
				// Values other than Left or Right leave both radio buttons as they were.
				switch (value)
				{
					case Side.Left:
						rbLeftSide.Checked = true;
						break;
					case Side.Right:
						rbRightSide.Checked = true;
						break;
				}
			}
		}
		public bool Zip
		{
			get
			{
				return chkZipTheFiles.Checked;
			}
			set
			{
				chkZipTheFiles.Checked = value;
			}
		}
		public bool Encrypt
		{
			get
			{
				return chkEncryptTheFiles.Checked;
			}
			set
			{
				chkEncryptTheFiles.Checked = value;
			}
		}
		public string Password
		{
			get
			{
				return txtPassword.Text;
			}
			set
			{
				// Both boxes get the value, so a preset password already passes the match check in
				// txtConfirmPassword_Validation.
				txtPassword.Text = value;
				txtConfirmPassword.Text = value;
			}
		}

		private void chkEncryptTheFiles_CheckedChanged(object sender, EventArgs e)
		{
			// Re-runs the options refresh so the password controls appear or hide as soon as the
			// box is toggled.
			SetOptions();
		}
		private void txtPassword_Validation(object Sender, ValidationEventArgs e)
		{
			// The length rule only applies while encrypting. For example, a 7-character entry sets
			// the error and an 8-character one passes.
			if ((chkEncryptTheFiles.Checked == true) && (txtPassword.Text.Length < 8))
			{
				e.ErrorMessage = "Your password must be at least 8 characters, please enter a longer password.";
			}
		}
		private void txtConfirmPassword_Validation(object Sender, ValidationEventArgs e)
		{
			if ((chkEncryptTheFiles.Checked == true) && (txtConfirmPassword.Text != txtPassword.Text))
			{
				e.ErrorMessage = "Password and confirm password entries must match.";
			}
		}
		private void butOK_Click(object sender, EventArgs e)
		{
			// The designer checks neither radio button, so the user must pick a side unless Side
			// was set beforehand.
			if ((rbLeftSide.Checked == false) && (rbRightSide.Checked == false))
			{
				Prompt.Error("You must indicate on which side the process will affect files, please select Left or Right side.");
				return;
			}

			// A false result keeps the dialog open with no further prompts.
			if (ValidControls() == false)
			{
				return;
			}

			string Requirements;

			if (chkEncryptTheFiles.Checked)
			{
				// A password that fails the rule check with minimum length 8 can still be kept.
				// The user sees the Requirements text and leaves the dialog open only by declining
				// the confirmation.
				if ((PasswordTools.ValidatePasswordForLogonName(null,
					txtPassword.Text, out Requirements, 8) == false) &&
					(Prompt.Confirm("This password is a bit weak:\r\n\r\nPassword Validation Errors:\r\n\r\n" +
					Requirements + "\r\n\r\n" + Environment.NewLine + Environment.NewLine +
					"Are you sure this the password you want to use? (Please note, you always can modify this)", false) == false))
				{
					return;
				}
			}

			// This notice appears only when the pair will be transformed, meaning zipped,
			// encrypted or both.
			if ((chkZipTheFiles.Checked) || (chkEncryptTheFiles.Checked))
			{
				Prompt.Info("The first thing that is going to happen is that the pair you are currently in will become blank.  The files you indicated have been moved "+
					"but your current pair will only have the paths set.  Then if this does not look right please verify that the you want to select Manual video in the lower left hand corner of each pair.", true);
			}
			// butOK has no preset DialogResult, so this assignment alone closes the dialog, and
			// every earlier return keeps it open.
			DialogResult = DialogResult.OK;
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewPairTransforms));
			this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
			this.rbLeftSide = new TORTALIX.WinControls.AdvancedRadioButton();
			this.rbRightSide = new TORTALIX.WinControls.AdvancedRadioButton();
			this.labProcessWillAffectFilesOn = new TORTALIX.WinControls.AdvancedLabel();
			this.chkZipTheFiles = new TORTALIX.WinControls.AdvancedCheckBox();
			this.chkEncryptTheFiles = new TORTALIX.WinControls.AdvancedCheckBox();
			this.labEncryptWarning = new TORTALIX.WinControls.AdvancedLabel();
			this.txtConfirmPassword = new TORTALIX.WinControls.AdvancedTextBox();
			this.txtPassword = new TORTALIX.WinControls.AdvancedTextBox();
			this.labConfirmPassword = new TORTALIX.WinControls.AdvancedLabel();
			this.labPassword = new TORTALIX.WinControls.AdvancedLabel();
			this.butOK = new TORTALIX.WinControls.AdvancedButton();
			this.butCancel = new TORTALIX.WinControls.AdvancedButton();
			this.SuspendLayout();
			// 
			// advancedLabel1
			// 
			this.advancedLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.advancedLabel1.Location = new System.Drawing.Point(12, 9);
			this.advancedLabel1.Name = "advancedLabel1";
			this.advancedLabel1.Size = new System.Drawing.Size(502, 32);
			this.advancedLabel1.TabIndex = 0;
			this.advancedLabel1.Text = "Below are some advanced attributes you can set for this new sync pair.  If you ar" +
				"e unsure on what these attributes do, please press Cancel and proceed with creat" +
				"ing the new pair as normal.";
			// 
			// rbLeftSide
			// 
			this.rbLeftSide.AutoSize = true;
			this.rbLeftSide.Location = new System.Drawing.Point(162, 62);
			this.rbLeftSide.Name = "rbLeftSide";
			this.rbLeftSide.Size = new System.Drawing.Size(65, 17);
			this.rbLeftSide.TabIndex = 1;
			this.rbLeftSide.Text = "Left Side";
			// 
			// rbRightSide
			// 
			this.rbRightSide.AutoSize = true;
			this.rbRightSide.Location = new System.Drawing.Point(248, 62);
			this.rbRightSide.Name = "rbRightSide";
			this.rbRightSide.Size = new System.Drawing.Size(72, 17);
			this.rbRightSide.TabIndex = 2;
			this.rbRightSide.Text = "Right Side";
			// 
			// labProcessWillAffectFilesOn
			// 
			this.labProcessWillAffectFilesOn.AutoSize = true;
			this.labProcessWillAffectFilesOn.Location = new System.Drawing.Point(12, 64);
			this.labProcessWillAffectFilesOn.Name = "labProcessWillAffectFilesOn";
			this.labProcessWillAffectFilesOn.Size = new System.Drawing.Size(128, 13);
			this.labProcessWillAffectFilesOn.TabIndex = 3;
			this.labProcessWillAffectFilesOn.Text = "The process will affect files on:";
			// 
			// chkZipTheFiles
			// 
			this.chkZipTheFiles.AutoSize = true;
			this.chkZipTheFiles.Location = new System.Drawing.Point(162, 106);
			this.chkZipTheFiles.Name = "chkZipTheFiles";
			this.chkZipTheFiles.Size = new System.Drawing.Size(80, 17);
			this.chkZipTheFiles.TabIndex = 4;
			this.chkZipTheFiles.Text = "Zip the files";
			// 
			// chkEncryptTheFiles
			// 
			this.chkEncryptTheFiles.AutoSize = true;
			this.chkEncryptTheFiles.Location = new System.Drawing.Point(162, 129);
			this.chkEncryptTheFiles.Name = "chkEncryptTheFiles";
			this.chkEncryptTheFiles.Size = new System.Drawing.Size(101, 17);
			this.chkEncryptTheFiles.TabIndex = 5;
			this.chkEncryptTheFiles.Text = "Encrypt the files";
			this.chkEncryptTheFiles.CheckedChanged += new System.EventHandler(this.chkEncryptTheFiles_CheckedChanged);
			// 
			// labEncryptWarning
			// 
			this.labEncryptWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labEncryptWarning.ForeColor = System.Drawing.Color.Red;
			this.labEncryptWarning.Location = new System.Drawing.Point(12, 170);
			this.labEncryptWarning.Name = "labEncryptWarning";
			this.labEncryptWarning.Size = new System.Drawing.Size(502, 53);
			this.labEncryptWarning.TabIndex = 13;
			this.labEncryptWarning.Text = resources.GetString("labEncryptWarning.Text");
			// 
			// txtConfirmPassword
			// 
			this.txtConfirmPassword.Location = new System.Drawing.Point(162, 261);
			this.txtConfirmPassword.Name = "txtConfirmPassword";
			this.txtConfirmPassword.PasswordChar = '*';
			this.txtConfirmPassword.Required = true;
			this.txtConfirmPassword.Size = new System.Drawing.Size(210, 20);
			this.txtConfirmPassword.TabIndex = 12;
			this.txtConfirmPassword.Validation += new TORTALIX.General.ValidationEventHandler(this.txtConfirmPassword_Validation);
			// 
			// txtPassword
			// 
			this.txtPassword.BackColor = System.Drawing.SystemColors.Window;
			this.txtPassword.Location = new System.Drawing.Point(162, 226);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Required = true;
			this.txtPassword.Size = new System.Drawing.Size(210, 20);
			this.txtPassword.TabIndex = 11;
			this.txtPassword.Validation += new TORTALIX.General.ValidationEventHandler(this.txtPassword_Validation);
			// 
			// labConfirmPassword
			// 
			this.labConfirmPassword.AutoSize = true;
			this.labConfirmPassword.Location = new System.Drawing.Point(66, 265);
			this.labConfirmPassword.Name = "labConfirmPassword";
			this.labConfirmPassword.Size = new System.Drawing.Size(90, 13);
			this.labConfirmPassword.TabIndex = 10;
			this.labConfirmPassword.Text = "Confirm password:";
			// 
			// labPassword
			// 
			this.labPassword.AutoSize = true;
			this.labPassword.Location = new System.Drawing.Point(51, 230);
			this.labPassword.Name = "labPassword";
			this.labPassword.Size = new System.Drawing.Size(105, 13);
			this.labPassword.TabIndex = 9;
			this.labPassword.Text = "Encryption password:";
			// 
			// butOK
			// 
			this.butOK.Location = new System.Drawing.Point(358, 321);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(75, 23);
			this.butOK.TabIndex = 14;
			this.butOK.Text = "OK";
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(439, 321);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 15;
			this.butCancel.Text = "Cancel";
			// 
			// NewPairTransforms
			// 
			this.AcceptButton = this.butOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(526, 356);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.labEncryptWarning);
			this.Controls.Add(this.txtConfirmPassword);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.labConfirmPassword);
			this.Controls.Add(this.labPassword);
			this.Controls.Add(this.chkEncryptTheFiles);
			this.Controls.Add(this.chkZipTheFiles);
			this.Controls.Add(this.labProcessWillAffectFilesOn);
			this.Controls.Add(this.rbRightSide);
			this.Controls.Add(this.rbLeftSide);
			this.Controls.Add(this.advancedLabel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(0, 0);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewPairTransforms";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Sync Pair Advanced Settings";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
