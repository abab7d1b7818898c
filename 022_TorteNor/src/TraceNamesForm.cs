using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TORTALIX.General;
using TORTALIX.WinControls;

namespace TorteNor {
	//=================================================================
	/// <summary>
	/// Edits the trace names written to the event log, separated by commas.
	/// </summary>
	public class TraceNamesForm : AdvancedForm {
		public TraceNamesForm(){

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			txtTraceNames.Text = Logging.TraceNamesString;
		}
		//========================================
		private void butOk_Click(object sender, System.EventArgs e) {
			// On failure DialogResult stays unset and the dialog stays open.
			if(!ValidControls()) {
				return;
			}
			Logging.TraceNamesString = txtTraceNames.Text;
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

		private AdvancedLabel labTraceNames;
		private AdvancedTextBox txtTraceNames;
		private AdvancedButton butOk;
		private AdvancedButton butCancel;

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labTraceNames = new TORTALIX.WinControls.AdvancedLabel();
			this.txtTraceNames = new TORTALIX.WinControls.AdvancedTextBox();
			this.butOk = new TORTALIX.WinControls.AdvancedButton();
			this.butCancel = new TORTALIX.WinControls.AdvancedButton();
			this.SuspendLayout();
			// 
			// labTraceNames
			// 
			this.labTraceNames.AutoSize = true;
			this.labTraceNames.Location = new System.Drawing.Point(13, 24);
			this.labTraceNames.Name = "labTraceNames";
			this.labTraceNames.Size = new System.Drawing.Size(70, 13);
			this.labTraceNames.TabIndex = 0;
			this.labTraceNames.Text = "Trace names";
			// 
			// txtTraceNames
			// 
			this.txtTraceNames.Location = new System.Drawing.Point(112, 20);
			this.txtTraceNames.Name = "txtTraceNames";
			this.txtTraceNames.Size = new System.Drawing.Size(249, 20);
			this.txtTraceNames.TabIndex = 1;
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
			// TraceNamesForm
			// 
			this.AcceptButton = this.butOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(373, 101);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.txtTraceNames);
			this.Controls.Add(this.labTraceNames);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(0, 0);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TraceNamesForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Trace Names";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
