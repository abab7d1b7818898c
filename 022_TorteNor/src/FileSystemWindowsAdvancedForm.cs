/*
 * Shows a dialog that edits one flag, exposed as TimeStampAfterCopy and stored directly in the
 * checkbox. A caller sets the property, shows the dialog and reads the property back after an OK
 * result. The Cancel button closes the dialog with Cancel through its designer-set DialogResult.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.WinControls;

namespace TorteNor
{
	public class FileSystemWindowsAdvancedForm : AdvancedForm
	{
		private System.ComponentModel.IContainer components;
		private TORTALIX.WinControls.AdvancedCheckBox chkTimeStampAfterCopy;
		private TORTALIX.WinControls.AdvancedButton butOk;
		private TORTALIX.WinControls.AdvancedButton butCancel;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel1;

		public FileSystemWindowsAdvancedForm()
		{
			InitializeComponent();
		}

		public bool TimeStampAfterCopy
		{
			get { return chkTimeStampAfterCopy.Checked; }
			set { chkTimeStampAfterCopy.Checked = value; }
		}

		/// <summary>
		/// Closes with OK only when ValidControls passes, so a failed check keeps the dialog open.
		/// </summary>
		private void butOk_Click(object sender, EventArgs e)
		{
			if (!ValidControls())
			{
				return;
			}

			DialogResult = DialogResult.OK;
		}

		#region designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed;
		/// otherwise, false.</param>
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




		private void InitializeComponent()
		{
			this.chkTimeStampAfterCopy = new TORTALIX.WinControls.AdvancedCheckBox();
			this.butOk = new TORTALIX.WinControls.AdvancedButton();
			this.butCancel = new TORTALIX.WinControls.AdvancedButton();
			this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
			this.SuspendLayout();
			// 
			// chkTimeStampAfterCopy
			// 
			this.chkTimeStampAfterCopy.AutoSize = true;
			this.chkTimeStampAfterCopy.Location = new System.Drawing.Point(20, 72);
			this.chkTimeStampAfterCopy.Name = "chkTimeStampAfterCopy";
			this.chkTimeStampAfterCopy.Size = new System.Drawing.Size(161, 17);
			this.chkTimeStampAfterCopy.TabIndex = 0;
			this.chkTimeStampAfterCopy.Text = "Timestamp after every copy";
			// 
			// butOk
			// 
			this.butOk.Location = new System.Drawing.Point(246, 159);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(75, 23);
			this.butOk.TabIndex = 1;
			this.butOk.Text = "OK";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(327, 159);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 2;
			this.butCancel.Text = "Cancel";
			// 
			// advancedLabel1
			// 
			this.advancedLabel1.Location = new System.Drawing.Point(16, 14);
			this.advancedLabel1.Name = "advancedLabel1";
			this.advancedLabel1.Size = new System.Drawing.Size(386, 55);
			this.advancedLabel1.TabIndex = 3;
			this.advancedLabel1.Text = "Time stamping after each copy is optional if you are copying from local folders " +
				"but is required if you are copying to User related folders.";
			// 
			// FileSystemWindowsAdvancedForm
			// 
			this.AcceptButton = this.butOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(414, 194);
			this.Controls.Add(this.advancedLabel1);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.chkTimeStampAfterCopy);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(0, 0);
			this.MaximizeBox = false;
			this.Name = "FileSystemWindowsAdvancedForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FileSystem Advanced Settings";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
