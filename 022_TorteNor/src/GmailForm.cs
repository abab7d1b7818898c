using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TORTALIX.General;
using TORTALIX.WinControls;

namespace TorteNor {
	//=================================================================
	/// <summary>
	/// Asks for the Gmail account and its password used to send e-mail reports.
	/// </summary>
	public class GmailForm : AdvancedForm {
		public GmailForm(){

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		//================================================
		public string GmailAccount {
			get {
				return txtGmailAccount.Text;
			}

			set {
				txtGmailAccount.Text = value;
			}
		}
		//================================================
		public string AccountPassword {
			get {
				return txtAccountPassword.Text;
			}

			set {
				txtAccountPassword.Text = value;
			}
		}
		//========================================
		private void butOk_Click(object sender, System.EventArgs e) {
			// On failure DialogResult stays unset and the dialog stays open.
			if(!ValidControls()) {
				return;
			}
			this.DialogResult = DialogResult.OK;
		}
		//=====================================================================
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		private System.ComponentModel.IContainer components;

		private AdvancedLabel labGmailAccount;
		private AdvancedTextBox txtGmailAccount;
		private AdvancedLabel labAccountPassword;
		private AdvancedTextBox txtAccountPassword;
		private AdvancedButton butOk;
		private AdvancedButton butCancel;

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labGmailAccount = new TORTALIX.WinControls.AdvancedLabel();
			this.txtGmailAccount = new TORTALIX.WinControls.AdvancedTextBox();
			this.labAccountPassword = new TORTALIX.WinControls.AdvancedLabel();
			this.txtAccountPassword = new TORTALIX.WinControls.AdvancedTextBox();
			this.butOk = new TORTALIX.WinControls.AdvancedButton();
			this.butCancel = new TORTALIX.WinControls.AdvancedButton();
			this.SuspendLayout();
			// 
			// labGmailAccount
			// 
			this.labGmailAccount.AutoSize = true;
			this.labGmailAccount.Location = new System.Drawing.Point(13, 24);
			this.labGmailAccount.Name = "labGmailAccount";
			this.labGmailAccount.Size = new System.Drawing.Size(70, 13);
			this.labGmailAccount.TabIndex = 0;
			this.labGmailAccount.Text = "Gmail account";
			// 
			// txtGmailAccount
			// 
			this.txtGmailAccount.Location = new System.Drawing.Point(112, 20);
			this.txtGmailAccount.Name = "txtGmailAccount";
			this.txtGmailAccount.Required = true;
			this.txtGmailAccount.Size = new System.Drawing.Size(249, 20);
			this.txtGmailAccount.TabIndex = 1;
			// 
			// labAccountPassword
			// 
			this.labAccountPassword.AutoSize = true;
			this.labAccountPassword.Location = new System.Drawing.Point(13, 50);
			this.labAccountPassword.Name = "labAccountPassword";
			this.labAccountPassword.Size = new System.Drawing.Size(70, 13);
			this.labAccountPassword.TabIndex = 2;
			this.labAccountPassword.Text = "Password";
			// 
			// txtAccountPassword
			// 
			this.txtAccountPassword.Location = new System.Drawing.Point(112, 46);
			this.txtAccountPassword.Name = "txtAccountPassword";
			this.txtAccountPassword.PasswordChar = '*';
			this.txtAccountPassword.Required = true;
			this.txtAccountPassword.Size = new System.Drawing.Size(249, 20);
			this.txtAccountPassword.TabIndex = 3;
			// 
			// butOk
			// 
			this.butOk.Location = new System.Drawing.Point(205, 92);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(75, 23);
			this.butOk.TabIndex = 4;
			this.butOk.Text = "Ok";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(286, 92);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 5;
			this.butCancel.Text = "Cancel";
			// 
			// GmailForm
			// 
			this.AcceptButton = this.butOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(373, 127);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.txtGmailAccount);
			this.Controls.Add(this.labGmailAccount);
			this.Controls.Add(this.txtAccountPassword);
			this.Controls.Add(this.labAccountPassword);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(0, 0);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GmailForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Gmail";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
