using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TORTALIX.General;
using TORTALIX.WinControls;

namespace TorteNor {
	//=================================================================
	/// <summary>
	/// Asks for the new name of a file or folder.
	/// </summary>
	public class RenameForm : AdvancedForm {
		public RenameForm(){

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Same character rules as a new folder name.
			txtName.StripChars = txtName.InvalidChars = txtName.IgnoreChars = FileTools.InvalidFileNameChars();
		}
		//================================================
		public string FileName {
			get {
				return txtName.Text;
			}

			set {
				txtName.Text = value;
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

		private AdvancedLabel labName;
		private AdvancedTextBox txtName;
		private AdvancedButton butOk;
		private AdvancedButton butCancel;

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labName = new TORTALIX.WinControls.AdvancedLabel();
			this.txtName = new TORTALIX.WinControls.AdvancedTextBox();
			this.butOk = new TORTALIX.WinControls.AdvancedButton();
			this.butCancel = new TORTALIX.WinControls.AdvancedButton();
			this.SuspendLayout();
			// 
			// labName
			// 
			this.labName.AutoSize = true;
			this.labName.Location = new System.Drawing.Point(13, 24);
			this.labName.Name = "labName";
			this.labName.Size = new System.Drawing.Size(70, 13);
			this.labName.TabIndex = 0;
			this.labName.Text = "New name";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(112, 20);
			this.txtName.Name = "txtName";
			this.txtName.Required = true;
			this.txtName.Size = new System.Drawing.Size(249, 20);
			this.txtName.TabIndex = 1;
			// 
			// butOk
			// 
			this.butOk.Location = new System.Drawing.Point(205, 66);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(75, 23);
			this.butOk.TabIndex = 2;
			this.butOk.Text = "Ok";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(286, 66);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 3;
			this.butCancel.Text = "Cancel";
			// 
			// RenameForm
			// 
			this.AcceptButton = this.butOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(373, 101);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.labName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(0, 0);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RenameForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rename";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
