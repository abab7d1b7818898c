/*
 * A small modal dialog that asks for a new folder name and returns it through FileName. The name
 * box is required and rejects characters that are not allowed in file names. OK closes the dialog
 * only after the controls pass validation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TORTALIX.General;
using TORTALIX.WinControls;

namespace TorteNor {
	//=================================================================
	public class NewFolderForm : AdvancedForm {
		public NewFolderForm(){

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// One character set serves three purposes at once: it is stripped from the text,
			// flagged as invalid and ignored on input.
			txtName.StripChars = txtName.InvalidChars = txtName.IgnoreChars = FileTools.InvalidFileNameChars();
		}
		//================================================
		public string FileName {
			get {
				// Returns the text exactly as entered, after the control has applied its character
				// filtering.
				return txtName.Text;
			}

			set {
				txtName.Text = value;
			}
		}
		//========================================
		private void butOk_Click(object sender, System.EventArgs e) {
			// Leaves the dialog open when validation fails, for example when the required name is
			// empty.
			if(!ValidControls()) {
				return;
			}
			// Setting DialogResult on a modal form closes it and returns OK to the caller.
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

		private AdvancedLabel labEnterNewFolderName;
		private AdvancedTextBox txtName;
		private AdvancedButton butOk;
		private AdvancedButton butCancel;

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labEnterNewFolderName = new TORTALIX.WinControls.AdvancedLabel();
			this.txtName = new TORTALIX.WinControls.AdvancedTextBox();
			this.butOk = new TORTALIX.WinControls.AdvancedButton();
			this.butCancel = new TORTALIX.WinControls.AdvancedButton();
			this.SuspendLayout();
			// 
			// labEnterNewFolderName
			// 
			this.labEnterNewFolderName.AutoSize = true;
			this.labEnterNewFolderName.Location = new System.Drawing.Point(13, 24);
			this.labEnterNewFolderName.Name = "labEnterNewFolderName";
			this.labEnterNewFolderName.Size = new System.Drawing.Size(113, 13);
			this.labEnterNewFolderName.TabIndex = 0;
			this.labEnterNewFolderName.Text = "Enter new folder name:";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(132, 20);
			this.txtName.Name = "txtName";
			this.txtName.Required = true;
			this.txtName.Size = new System.Drawing.Size(249, 20);
			this.txtName.TabIndex = 1;
			// 
			// butOk
			// 
			this.butOk.Location = new System.Drawing.Point(225, 86);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(75, 23);
			this.butOk.TabIndex = 2;
			this.butOk.Text = "Ok";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(306, 86);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 3;
			this.butCancel.Text = "Cancel";
			// 
			// NewFolderForm
			// 
			this.AcceptButton = this.butOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(393, 121);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.labEnterNewFolderName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "NewFolderForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Create New Folder";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
