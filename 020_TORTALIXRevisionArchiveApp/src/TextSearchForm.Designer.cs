using TORTALIX.WinControls;

namespace TORTALIX.RevisionArchiveApp
    {
    partial class TextSearchForm
        {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private AdvancedLabel labSearchText;
        private AdvancedCheckBox chkIgnoreCase;
        private AdvancedCheckBox chkUseRegularExpressions;
        private AdvancedButton butOk;
        private AdvancedButton butCancel;
        private AdvancedTextBox txtSearchText;
        private AdvancedLabel labDescription;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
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
            this.labSearchText.Location = new System.Drawing.Point(25, 83);
            this.labSearchText.Name = "labSearchText";
            this.labSearchText.Size = new System.Drawing.Size(61, 13);
            this.labSearchText.TabIndex = 1;
            this.labSearchText.Text = "Search text";
            // 
            // chkIgnoreCase
            // 
            this.chkIgnoreCase.AutoSize = true;
            this.chkIgnoreCase.Checked = true;
            this.chkIgnoreCase.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIgnoreCase.Location = new System.Drawing.Point(92, 119);
            this.chkIgnoreCase.Name = "chkIgnoreCase";
            this.chkIgnoreCase.Size = new System.Drawing.Size(82, 17);
            this.chkIgnoreCase.TabIndex = 1;
            this.chkIgnoreCase.Text = "Ignore case";
            // 
            // chkUseRegularExpressions
            // 
            this.chkUseRegularExpressions.AutoSize = true;
            this.chkUseRegularExpressions.Location = new System.Drawing.Point(92, 142);
            this.chkUseRegularExpressions.Name = "chkUseRegularExpressions";
            this.chkUseRegularExpressions.Size = new System.Drawing.Size(138, 17);
            this.chkUseRegularExpressions.TabIndex = 2;
            this.chkUseRegularExpressions.Text = "Use regular expressions";
            // 
            // butOk
            // 
            this.butOk.Location = new System.Drawing.Point(187, 181);
            this.butOk.Name = "butOk";
            this.butOk.Size = new System.Drawing.Size(75, 23);
            this.butOk.TabIndex = 3;
            this.butOk.Text = "OK";
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(268, 181);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 4;
            this.butCancel.Text = "Cancel";
            // 
            // txtSearchText
            // 
            this.txtSearchText.Location = new System.Drawing.Point(92, 79);
            this.txtSearchText.Name = "txtSearchText";
            this.txtSearchText.Required = true;
            this.txtSearchText.Size = new System.Drawing.Size(213, 20);
            this.txtSearchText.TabIndex = 0;
            // 
            // labDescription
            // 
            this.labDescription.Location = new System.Drawing.Point(12, 9);
            this.labDescription.Name = "labDescription";
            this.labDescription.Size = new System.Drawing.Size(331, 49);
            this.labDescription.TabIndex = 5;
            this.labDescription.Text = "Description";
            // 
            // TextSearchForm
            // 
            this.AcceptButton = this.butOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(355, 220);
            this.Controls.Add(this.labDescription);
            this.Controls.Add(this.txtSearchText);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.chkUseRegularExpressions);
            this.Controls.Add(this.chkIgnoreCase);
            this.Controls.Add(this.labSearchText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimizeBox = false;
            this.Name = "TextSearchForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Find file name";
            this.ResumeLayout(false);
            this.PerformLayout();

            }

        #endregion
        }
    }
