/*
 * A modal dialog that gathers a search string with ignore-case and regular-expression options.
 * Callers set Description and any defaults through the properties, show the dialog, and read the
 * same properties back after it returns OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TORTALIX.General;
using TORTALIX.WinControls;


namespace TorteNor
{
	
	public class TextSearchForm : AdvancedForm
	{                            
		private IContainer components;
		private AdvancedLabel labSearchText;
		private AdvancedCheckBox chkIgnoreCase;
		private AdvancedCheckBox chkUseRegularExpressions;
		private AdvancedButton butOk;
		private AdvancedButton butCancel;
		private AdvancedTextBox txtSearchText;
		private AdvancedLabel labDescription;

		public TextSearchForm()
		{
			InitializeComponent();
		}

		public string Description
		{
			get
			{
				return this.labDescription.Text;
			}
			set
			{
				this.labDescription.Text = value;
			}
		}

		public string SearchText
		{
			get
			{
				return this.txtSearchText.Text;
			}
			set
			{
				this.txtSearchText.Text = value;
			}
		}

		/// <summary>
		/// Starts as true, because InitializeComponent checks this box.
		/// </summary>
		public bool IgnoreCase
		{
			get
			{
				return this.chkIgnoreCase.Checked;
			}
			set
			{
				this.chkIgnoreCase.Checked = value;
			}
		}

		public bool UseRegularExpressions
		{
			get
			{
				return this.chkUseRegularExpressions.Checked;
			}
			set
			{
				this.chkUseRegularExpressions.Checked = value;
			}
		}
		
		/// <summary>
		/// Sets DialogResult to OK only when ValidControls returns true, so the dialog stays open
		/// on invalid input. Cancel never passes through here, because butCancel carries
		/// DialogResult.Cancel and is the CancelButton.
		/// </summary>
		private void butOk_Click(object sender, System.EventArgs e)
		{
			if(!ValidControls())
				return;

			DialogResult = DialogResult.OK;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.labSearchText = new AdvancedLabel();
			this.chkIgnoreCase = new AdvancedCheckBox();
			this.chkUseRegularExpressions = new AdvancedCheckBox();
			this.butOk = new AdvancedButton();
			this.butCancel = new AdvancedButton();
			this.txtSearchText = new AdvancedTextBox();
			this.labDescription = new AdvancedLabel();
			this.SuspendLayout();
			// 
			// labSearchText
			// 
			this.labSearchText.AutoSize = true;
			this.labSearchText.Location = new Point(25, 83);
			this.labSearchText.Name = nameof(labSearchText);
			this.labSearchText.Size = new Size(61, 13);
			this.labSearchText.TabIndex = 1;
			// 
			// chkIgnoreCase
			// 
			this.chkIgnoreCase.AutoSize = true;
			this.chkIgnoreCase.Checked = true;
			this.chkIgnoreCase.CheckState = CheckState.Checked;
			this.chkIgnoreCase.Location = new Point(92, 119);
			this.chkIgnoreCase.Name = nameof(chkIgnoreCase);
			this.chkIgnoreCase.Size = new Size(82, 17);
			this.chkIgnoreCase.TabIndex = 1;
			// 
			// chkUseRegularExpressions
			// 
			this.chkUseRegularExpressions.AutoSize = true;
			this.chkUseRegularExpressions.Location = new Point(92, 142);
			this.chkUseRegularExpressions.Name = nameof(chkUseRegularExpressions);
			this.chkUseRegularExpressions.Size = new Size(138, 17);
			this.chkUseRegularExpressions.TabIndex = 2;
			// 
			// butOk
			// 
			this.butOk.Location = new Point(187, 181);
			this.butOk.Name = nameof(butOk);
			this.butOk.Size = new Size(75, 23);
			this.butOk.TabIndex = 3;
			this.butOk.Click += new EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = DialogResult.Cancel;
			this.butCancel.Location = new Point(268, 181);
			this.butCancel.Name = nameof(butCancel);
			this.butCancel.Size = new Size(75, 23);
			this.butCancel.TabIndex = 4;
			// 
			// txtSearchText
			// 
			this.txtSearchText.Location = new Point(92, 79);
			this.txtSearchText.Name = nameof(txtSearchText);
			this.txtSearchText.Required = true;
			this.txtSearchText.Size = new Size(213, 20);
			this.txtSearchText.TabIndex = 0;
			// 
			// labDescription
			// 
			this.labDescription.Location = new Point(12, 9);
			this.labDescription.Name = nameof(labDescription);
			this.labDescription.Size = new Size(331, 49);
			this.labDescription.TabIndex = 5;
			// 
			// TextSearchForm
			// 
			this.AcceptButton = this.butOk;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new Size(355, 220);
			this.Controls.Add(this.labDescription);
			this.Controls.Add(this.txtSearchText);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.chkUseRegularExpressions);
			this.Controls.Add(this.chkIgnoreCase);
			this.Controls.Add(this.labSearchText);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Location = new Point(0, 0);
			this.MinimizeBox = false;
			this.Name = nameof(TextSearchForm);
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
