/*
 * Modal dialog that collects two file paths, a forced-binary flag and a start/length range, and
 * exposes each one as a property that reads or writes its control directly. The OK handler lets
 * the dialog close with OK only when the base form's control validation passes and the two paths
 * differ, ignoring case. Cancel closes through the DialogResult the designer sets on the Cancel
 * button. Callers set the properties before showing the dialog and read them back after an OK
 * result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TORTALIX.WinControls;

namespace TORTALIX.DiffApp
{
	public class OpenFilesForm : AdvancedForm
	{
		public OpenFilesForm()
		{
			InitializeComponent();
			HelpTopicId = 9;
		}

		public string FileName1
		{
			get { return feFile1.Text; }
			set { feFile1.Text = value; }
		}

		public string FileName2
		{
			get { return feFile2.Text; }
			set { feFile2.Text = value; }
		}

		public bool BinaryCompare
		{
			get { return chkBinaryCompare.Checked; }
			set { chkBinaryCompare.Checked = value; }
		}

		public long StartAt
		{
			// The control holds a decimal, which is cast to long. Setting a value outside the
			// control's Minimum or Maximum makes NumericUpDown throw ArgumentOutOfRangeException.
			get { return (long)this.numStartAt.Value; }
			set { this.numStartAt.Value = value; }
		}

		public long Length
		{
			get { return (long)this.numLength.Value; }
			set { this.numLength.Value = value; }
		}

		private void butOk_Click( object sender, EventArgs e )
		{
			if (!ValidControls())
				return;

			// Both paths are lowercased, so "A.txt" and "a.TXT" count as the same file and are
			// rejected.
			if (feFile1.Text.ToLower() == feFile2.Text.ToLower())
			{
				Prompt.Error("You cannot enter the same file name twice");
				return;
			}

			// Setting DialogResult closes the modal dialog. After any early return above, the
			// dialog stays open so the user can correct the input.
			DialogResult = DialogResult.OK;
		}
		private void butHelp_Click(object sender, EventArgs e)
		{
			HelpTools.ShowTopic(this, HelpTopicId);
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.advancedPictureBox1 = new TORTALIX.WinControls.AdvancedPictureBox();
			this.labFile1 = new TORTALIX.WinControls.AdvancedLabel();
			this.labFile2 = new TORTALIX.WinControls.AdvancedLabel();
			this.feFile1 = new TORTALIX.WinControls.AdvancedFileEdit();
			this.feFile2 = new TORTALIX.WinControls.AdvancedFileEdit();
			this.butOk = new TORTALIX.WinControls.AdvancedButton();
			this.butCancel = new TORTALIX.WinControls.AdvancedButton();
			this.chkBinaryCompare = new TORTALIX.WinControls.AdvancedCheckBox();
			this.butHelp = new TORTALIX.WinControls.AdvancedButton();
			this.labStartAt = new TORTALIX.WinControls.AdvancedLabel();
			this.labLength = new TORTALIX.WinControls.AdvancedLabel();
			this.numStartAt = new System.Windows.Forms.NumericUpDown();
			this.numLength = new TORTALIX.WinControls.AdvancedNumericUpDown();
			this.labRangeInLinesForTextFilesOrBytesForBinaryFilesZeroToIgnore = new TORTALIX.WinControls.AdvancedLabel();
			((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numStartAt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numLength)).BeginInit();
			this.SuspendLayout();
			// 
			// advancedPictureBox1
			// 
			this.advancedPictureBox1.AutoZoomIfLarger = false;
			this.advancedPictureBox1.Image = global::TORTALIX.DiffApp.Properties.Resources.Open128;
			this.advancedPictureBox1.Location = new System.Drawing.Point(12, 12);
			this.advancedPictureBox1.Name = "advancedPictureBox1";
			this.advancedPictureBox1.Size = new System.Drawing.Size(110, 136);
			this.advancedPictureBox1.TabIndex = 0;
			this.advancedPictureBox1.TabStop = false;
			// 
			// labFile1
			// 
			this.labFile1.AutoSize = true;
			this.labFile1.Location = new System.Drawing.Point(144, 17);
			this.labFile1.Name = "labFile1";
			this.labFile1.Size = new System.Drawing.Size(32, 13);
			this.labFile1.TabIndex = 1;
			this.labFile1.Text = "File 1";
			// 
			// labFile2
			// 
			this.labFile2.AutoSize = true;
			this.labFile2.Location = new System.Drawing.Point(144, 51);
			this.labFile2.Name = "labFile2";
			this.labFile2.Size = new System.Drawing.Size(32, 13);
			this.labFile2.TabIndex = 2;
			this.labFile2.Text = "File 2";
			// 
			// feFile1
			// 
			this.feFile1.BackColor = System.Drawing.SystemColors.Window;
			this.feFile1.FileName = "";
			this.feFile1.Location = new System.Drawing.Point(182, 13);
			this.feFile1.Name = "feFile1";
			this.feFile1.Required = true;
			this.feFile1.Size = new System.Drawing.Size(289, 20);
			this.feFile1.TabIndex = 0;
			this.feFile1.TextBackColor = System.Drawing.SystemColors.Window;
			this.feFile1.TextForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// feFile2
			// 
			this.feFile2.BackColor = System.Drawing.SystemColors.Window;
			this.feFile2.FileName = "";
			this.feFile2.Location = new System.Drawing.Point(182, 47);
			this.feFile2.Name = "feFile2";
			this.feFile2.Required = true;
			this.feFile2.Size = new System.Drawing.Size(289, 20);
			this.feFile2.TabIndex = 1;
			this.feFile2.TextBackColor = System.Drawing.SystemColors.Window;
			this.feFile2.TextForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// butOk
			// 
			this.butOk.Location = new System.Drawing.Point(253, 167);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(75, 23);
			this.butOk.TabIndex = 5;
			this.butOk.Text = "OK";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(334, 167);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 6;
			this.butCancel.Text = "Cancel";
			// 
			// chkBinaryCompare
			// 
			this.chkBinaryCompare.AutoSize = true;
			this.chkBinaryCompare.Location = new System.Drawing.Point(182, 83);
			this.chkBinaryCompare.Name = "chkBinaryCompare";
			this.chkBinaryCompare.Size = new System.Drawing.Size(128, 17);
			this.chkBinaryCompare.TabIndex = 2;
			this.chkBinaryCompare.Text = "Force binary compare";
			// 
			// butHelp
			// 
			this.butHelp.Location = new System.Drawing.Point(415, 167);
			this.butHelp.Name = "butHelp";
			this.butHelp.Size = new System.Drawing.Size(75, 23);
			this.butHelp.TabIndex = 7;
			this.butHelp.Text = "Help";
			this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
			// 
			// labStartAt
			// 
			this.labStartAt.AutoSize = true;
			this.labStartAt.Location = new System.Drawing.Point(135, 131);
			this.labStartAt.Name = "labStartAt";
			this.labStartAt.Size = new System.Drawing.Size(41, 13);
			this.labStartAt.TabIndex = 6;
			this.labStartAt.Text = "Start at";
			// 
			// labLength
			// 
			this.labLength.AutoSize = true;
			this.labLength.Location = new System.Drawing.Point(338, 131);
			this.labLength.Name = "labLength";
			this.labLength.Size = new System.Drawing.Size(40, 13);
			this.labLength.TabIndex = 7;
			this.labLength.Text = "Length";
			// 
			// numStartAt
			// 
			this.numStartAt.Location = new System.Drawing.Point(182, 127);
			this.numStartAt.Maximum = new decimal(new int[] {
			-469762049,
			-590869294,
			5421010,
			0});
			this.numStartAt.Name = "numStartAt";
			this.numStartAt.Size = new System.Drawing.Size(119, 20);
			this.numStartAt.TabIndex = 3;
			// 
			// numLength
			// 
			this.numLength.Location = new System.Drawing.Point(384, 128);
			this.numLength.Maximum = new decimal(new int[] {
			-469762049,
			-590869294,
			5421010,
			0});
			this.numLength.Minimum = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.numLength.Name = "numLength";
			this.numLength.Size = new System.Drawing.Size(87, 20);
			this.numLength.TabIndex = 4;
			this.numLength.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			// 
			// labRangeInLinesForTextFilesOrBytesForBinaryFilesZeroToIgnore
			// 
			this.labRangeInLinesForTextFilesOrBytesForBinaryFilesZeroToIgnore.AutoSize = true;
			this.labRangeInLinesForTextFilesOrBytesForBinaryFilesZeroToIgnore.Location = new System.Drawing.Point(180, 109);
			this.labRangeInLinesForTextFilesOrBytesForBinaryFilesZeroToIgnore.Name = "labRangeInLinesForTextFilesOrBytesForBinaryFilesZeroToIgnore";
			this.labRangeInLinesForTextFilesOrBytesForBinaryFilesZeroToIgnore.Size = new System.Drawing.Size(310, 13);
			this.labRangeInLinesForTextFilesOrBytesForBinaryFilesZeroToIgnore.TabIndex = 10;
			this.labRangeInLinesForTextFilesOrBytesForBinaryFilesZeroToIgnore.Text = "Range in lines for text files or bytes for binary files (zero to ignore)";
			// 
			// OpenFilesForm
			// 
			this.AcceptButton = this.butOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(502, 202);
			this.Controls.Add(this.labRangeInLinesForTextFilesOrBytesForBinaryFilesZeroToIgnore);
			this.Controls.Add(this.numLength);
			this.Controls.Add(this.numStartAt);
			this.Controls.Add(this.labLength);
			this.Controls.Add(this.labStartAt);
			this.Controls.Add(this.butHelp);
			this.Controls.Add(this.chkBinaryCompare);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.feFile2);
			this.Controls.Add(this.feFile1);
			this.Controls.Add(this.labFile2);
			this.Controls.Add(this.labFile1);
			this.Controls.Add(this.advancedPictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(0, 0);
			this.MaximizeBox = false;
			this.Name = "OpenFilesForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Files to Compare";
			((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numStartAt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numLength)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private TORTALIX.WinControls.AdvancedPictureBox advancedPictureBox1;
		private TORTALIX.WinControls.AdvancedLabel labFile1;
		private TORTALIX.WinControls.AdvancedLabel labFile2;
		private TORTALIX.WinControls.AdvancedFileEdit feFile1;
		private TORTALIX.WinControls.AdvancedFileEdit feFile2;
		private TORTALIX.WinControls.AdvancedButton butOk;
		private TORTALIX.WinControls.AdvancedButton butCancel;
		private TORTALIX.WinControls.AdvancedCheckBox chkBinaryCompare;
		private TORTALIX.WinControls.AdvancedButton butHelp;
		private TORTALIX.WinControls.AdvancedLabel labStartAt;
		private TORTALIX.WinControls.AdvancedLabel labLength;
		private System.Windows.Forms.NumericUpDown numStartAt;
		private TORTALIX.WinControls.AdvancedNumericUpDown numLength;
		private TORTALIX.WinControls.AdvancedLabel labRangeInLinesForTextFilesOrBytesForBinaryFilesZeroToIgnore;

		#endregion
	}
}
