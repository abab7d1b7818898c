using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TORTALIX.General;
using TORTALIX.WinControls;

namespace TorteNor {
	//=================================================================
	/// <summary>
	/// Asks for the password of an encrypted project file.
	/// </summary>
	public class PasswordForm : AdvancedForm {
		public PasswordForm(){

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		//================================================
		public string Password {
			get {
				return txtPassword.Text;
			}

			set {
				txtPassword.Text = value;
			}
		}
		//========================================
		private void butOk_Click(object sender, System.EventArgs e) {
			// An empty password keeps the dialog open; butOk is the AcceptButton.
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

		private AdvancedLabel labPassword;
		private AdvancedTextBox txtPassword;
		private AdvancedButton butOk;
		private AdvancedButton butCancel;

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labPassword = new TORTALIX.WinControls.AdvancedLabel();
			this.txtPassword = new TORTALIX.WinControls.AdvancedTextBox();
			this.butOk = new TORTALIX.WinControls.AdvancedButton();
			this.butCancel = new TORTALIX.WinControls.AdvancedButton();
			this.SuspendLayout();
			// 
			// labPassword
			// 
			this.labPassword.AutoSize = true;
			this.labPassword.Location = new System.Drawing.Point(13, 24);
			this.labPassword.Name = "labPassword";
			this.labPassword.Size = new System.Drawing.Size(53, 13);
			this.labPassword.TabIndex = 0;
			this.labPassword.Text = "Password";
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(92, 20);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Required = true;
			this.txtPassword.Size = new System.Drawing.Size(249, 20);
			this.txtPassword.TabIndex = 1;
			// 
			// butOk
			// 
			this.butOk.Location = new System.Drawing.Point(185, 66);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(75, 23);
			this.butOk.TabIndex = 2;
			this.butOk.Text = "Ok";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(266, 66);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 3;
			this.butCancel.Text = "Cancel";
			// 
			// PasswordForm
			// 
			this.AcceptButton = this.butOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(353, 101);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.labPassword);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(0, 0);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PasswordForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Password";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
