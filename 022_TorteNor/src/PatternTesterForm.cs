using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using TORTALIX.General;
using TORTALIX.WinControls;

namespace TorteNor {
	//=================================================================
	/// <summary>
	/// Edits a list of special attention patterns and tests a path against it, the way the sync
	/// plan matches them: a path ending in the separator is a folder and is tested against the
	/// folder patterns, any other path against the file patterns.
	/// </summary>
	public class PatternTesterForm : AdvancedForm {
		private bool _IsIncludePatterns;

		public PatternTesterForm(){

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		//================================================
		public string Patterns {
			get {
				return txtPatterns.Text;
			}

			set {
				txtPatterns.Text = value;
			}
		}
		//================================================
		/// <summary>
		/// Only names the list being tested; matching is the same for both lists.
		/// </summary>
		public bool IsIncludePatterns {
			get {
				return _IsIncludePatterns;
			}

			set {
				_IsIncludePatterns = value;
				labPatterns.Text = value ? "Include patterns" : "Exclude patterns";
			}
		}
		//================================================
		/// <summary>
		/// True when the path matches one of the patterns of its kind.
		/// </summary>
		public static bool PathMatches(string Patterns, string TestPath) {
			bool IsDir = TestPath.EndsWith(Path.DirectorySeparatorChar.ToString());
			string KindPatterns = FileTools.ParseFilePatternsIntoString(Patterns, IsDir, !IsDir);
			if(string.IsNullOrEmpty(KindPatterns)) {
				return false;
			}
			return FileTools.PathPatternsMatch(KindPatterns, TestPath);
		}
		//========================================
		private void butTest_Click(object sender, System.EventArgs e) {
			if(txtTestPath.Text == string.Empty) {
				labResult.Text = string.Empty;
				return;
			}
			labResult.Text = PathMatches(txtPatterns.Text, txtTestPath.Text) ? "Match" : "No match";
		}
		//========================================
		private void butOk_Click(object sender, System.EventArgs e) {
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

		private AdvancedLabel labPatterns;
		private AdvancedTextBox txtPatterns;
		private AdvancedLabel labTestPath;
		private AdvancedTextBox txtTestPath;
		private AdvancedButton butTest;
		private AdvancedLabel labResult;
		private AdvancedButton butOk;
		private AdvancedButton butCancel;

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labPatterns = new TORTALIX.WinControls.AdvancedLabel();
			this.txtPatterns = new TORTALIX.WinControls.AdvancedTextBox();
			this.labTestPath = new TORTALIX.WinControls.AdvancedLabel();
			this.txtTestPath = new TORTALIX.WinControls.AdvancedTextBox();
			this.butTest = new TORTALIX.WinControls.AdvancedButton();
			this.labResult = new TORTALIX.WinControls.AdvancedLabel();
			this.butOk = new TORTALIX.WinControls.AdvancedButton();
			this.butCancel = new TORTALIX.WinControls.AdvancedButton();
			this.SuspendLayout();
			// 
			// labPatterns
			// 
			this.labPatterns.AutoSize = true;
			this.labPatterns.Location = new System.Drawing.Point(13, 13);
			this.labPatterns.Name = "labPatterns";
			this.labPatterns.Size = new System.Drawing.Size(45, 13);
			this.labPatterns.TabIndex = 0;
			this.labPatterns.Text = "Patterns";
			// 
			// txtPatterns
			// 
			this.txtPatterns.AcceptsReturn = true;
			this.txtPatterns.Location = new System.Drawing.Point(16, 32);
			this.txtPatterns.Multiline = true;
			this.txtPatterns.Name = "txtPatterns";
			this.txtPatterns.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtPatterns.Size = new System.Drawing.Size(425, 130);
			this.txtPatterns.TabIndex = 1;
			// 
			// labTestPath
			// 
			this.labTestPath.AutoSize = true;
			this.labTestPath.Location = new System.Drawing.Point(13, 178);
			this.labTestPath.Name = "labTestPath";
			this.labTestPath.Size = new System.Drawing.Size(29, 13);
			this.labTestPath.TabIndex = 2;
			this.labTestPath.Text = "Path";
			// 
			// txtTestPath
			// 
			this.txtTestPath.Location = new System.Drawing.Point(60, 175);
			this.txtTestPath.Name = "txtTestPath";
			this.txtTestPath.Size = new System.Drawing.Size(300, 20);
			this.txtTestPath.TabIndex = 3;
			// 
			// butTest
			// 
			this.butTest.Location = new System.Drawing.Point(366, 173);
			this.butTest.Name = "butTest";
			this.butTest.Size = new System.Drawing.Size(75, 23);
			this.butTest.TabIndex = 4;
			this.butTest.Text = "Test";
			this.butTest.Click += new System.EventHandler(this.butTest_Click);
			// 
			// labResult
			// 
			this.labResult.AutoSize = true;
			this.labResult.Location = new System.Drawing.Point(57, 204);
			this.labResult.Name = "labResult";
			this.labResult.Size = new System.Drawing.Size(0, 13);
			this.labResult.TabIndex = 5;
			// 
			// butOk
			// 
			this.butOk.Location = new System.Drawing.Point(285, 232);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(75, 23);
			this.butOk.TabIndex = 6;
			this.butOk.Text = "Ok";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(366, 232);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 7;
			this.butCancel.Text = "Cancel";
			// 
			// PatternTesterForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(453, 267);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.labResult);
			this.Controls.Add(this.butTest);
			this.Controls.Add(this.txtTestPath);
			this.Controls.Add(this.labTestPath);
			this.Controls.Add(this.txtPatterns);
			this.Controls.Add(this.labPatterns);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(0, 0);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PatternTesterForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Pattern Tester";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
