using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TORTALIX.General;
using TORTALIX.WinControls;

namespace TorteNor {
	//=================================================================
	/// <summary>
	/// Asks for the new volume label of a drive.
	/// </summary>
	public class VolumeNameForm : AdvancedForm {
		public VolumeNameForm(){

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		//================================================
		public string DriveLetter {
			get {
				return txtDriveLetter.Text;
			}

			set {
				txtDriveLetter.Text = value;
			}
		}
		//================================================
		public string VolumeName {
			get {
				return txtVolumeName.Text;
			}

			set {
				txtVolumeName.Text = value;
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

		private AdvancedLabel labDriveLetter;
		private AdvancedTextBox txtDriveLetter;
		private AdvancedLabel labVolumeName;
		private AdvancedTextBox txtVolumeName;
		private AdvancedButton butOk;
		private AdvancedButton butCancel;

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labDriveLetter = new TORTALIX.WinControls.AdvancedLabel();
			this.txtDriveLetter = new TORTALIX.WinControls.AdvancedTextBox();
			this.labVolumeName = new TORTALIX.WinControls.AdvancedLabel();
			this.txtVolumeName = new TORTALIX.WinControls.AdvancedTextBox();
			this.butOk = new TORTALIX.WinControls.AdvancedButton();
			this.butCancel = new TORTALIX.WinControls.AdvancedButton();
			this.SuspendLayout();
			// 
			// labDriveLetter
			// 
			this.labDriveLetter.AutoSize = true;
			this.labDriveLetter.Location = new System.Drawing.Point(13, 24);
			this.labDriveLetter.Name = "labDriveLetter";
			this.labDriveLetter.Size = new System.Drawing.Size(70, 13);
			this.labDriveLetter.TabIndex = 0;
			this.labDriveLetter.Text = "Drive";
			// 
			// txtDriveLetter
			// 
			this.txtDriveLetter.Location = new System.Drawing.Point(112, 20);
			this.txtDriveLetter.Name = "txtDriveLetter";
			this.txtDriveLetter.ReadOnly = true;
			this.txtDriveLetter.TabStop = false;
			this.txtDriveLetter.Size = new System.Drawing.Size(249, 20);
			this.txtDriveLetter.TabIndex = 1;
			// 
			// labVolumeName
			// 
			this.labVolumeName.AutoSize = true;
			this.labVolumeName.Location = new System.Drawing.Point(13, 50);
			this.labVolumeName.Name = "labVolumeName";
			this.labVolumeName.Size = new System.Drawing.Size(70, 13);
			this.labVolumeName.TabIndex = 2;
			this.labVolumeName.Text = "Volume name";
			// 
			// txtVolumeName
			// 
			this.txtVolumeName.Location = new System.Drawing.Point(112, 46);
			this.txtVolumeName.Name = "txtVolumeName";
			this.txtVolumeName.Size = new System.Drawing.Size(249, 20);
			this.txtVolumeName.TabIndex = 3;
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
			// VolumeNameForm
			// 
			this.AcceptButton = this.butOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(373, 127);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.txtDriveLetter);
			this.Controls.Add(this.labDriveLetter);
			this.Controls.Add(this.txtVolumeName);
			this.Controls.Add(this.labVolumeName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(0, 0);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VolumeNameForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Volume Name";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
