using System;
using System.Windows.Forms;
using TORTALIX.WinControls;

namespace TORTALIX.RevisionArchiveApp
{
    /// <summary>
    /// Asks for the text description of a revision, when a revision is added or its description
    /// is edited. An empty description is allowed.
    /// </summary>
    public class DescriptionForm : AdvancedForm
    {
        private AdvancedLabel labDescription;
        private AdvancedTextBox txtDescription;
        private AdvancedButton butOk;
        private AdvancedButton butCancel;
        private AdvancedButton butHelp;

        // ---------------------------------------------------------------------------------
        public DescriptionForm()
        {
            InitializeComponent();

            HelpTopicId = RevisionArchiveHelpTopics.RevisionDescription;
        }
        // ---------------------------------------------------------------------------------
        public string Description
        {
            get { return txtDescription.Text; }
            set { txtDescription.Text = value; }
        }
        // ---------------------------------------------------------------------------------
        private void butOk_Click(object sender, EventArgs e)
        {
            if (!ValidControls()) return;

            DialogResult = DialogResult.OK;
        }
        // ---------------------------------------------------------------------------------
        private void butHelp_Click(object sender, EventArgs e)
        {
            HelpTools.ShowTopic(this, HelpTopicId);
        }

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.labDescription = new TORTALIX.WinControls.AdvancedLabel();
            this.txtDescription = new TORTALIX.WinControls.AdvancedTextBox();
            this.butOk = new TORTALIX.WinControls.AdvancedButton();
            this.butCancel = new TORTALIX.WinControls.AdvancedButton();
            this.butHelp = new TORTALIX.WinControls.AdvancedButton();
            this.SuspendLayout();
            // 
            // labDescription
            // 
            this.labDescription.AutoSize = true;
            this.labDescription.Location = new System.Drawing.Point(12, 9);
            this.labDescription.Name = "labDescription";
            this.labDescription.Size = new System.Drawing.Size(60, 13);
            this.labDescription.TabIndex = 4;
            this.labDescription.Text = "Description";
            // 
            // txtDescription
            // 
            this.txtDescription.AcceptsReturn = true;
            this.txtDescription.Location = new System.Drawing.Point(12, 28);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescription.Size = new System.Drawing.Size(410, 120);
            this.txtDescription.TabIndex = 0;
            // 
            // butOk
            // 
            this.butOk.Location = new System.Drawing.Point(185, 160);
            this.butOk.Name = "butOk";
            this.butOk.Size = new System.Drawing.Size(75, 23);
            this.butOk.TabIndex = 1;
            this.butOk.Text = "OK";
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(266, 160);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 2;
            this.butCancel.Text = "Cancel";
            // 
            // butHelp
            // 
            this.butHelp.Location = new System.Drawing.Point(347, 160);
            this.butHelp.Name = "butHelp";
            this.butHelp.Size = new System.Drawing.Size(75, 23);
            this.butHelp.TabIndex = 3;
            this.butHelp.Text = "Help";
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // DescriptionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(434, 195);
            this.Controls.Add(this.labDescription);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DescriptionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Revision description";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
