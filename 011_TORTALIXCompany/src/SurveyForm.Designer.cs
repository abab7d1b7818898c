namespace TORTALIX.Company
{
    partial class SurveyForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labIntro = new TORTALIX.WinControls.AdvancedLabel();
            this.txtComments = new TORTALIX.WinControls.AdvancedTextBox();
            this.butSend = new TORTALIX.WinControls.AdvancedButton();
            this.butCancel = new TORTALIX.WinControls.AdvancedButton();
            this.SuspendLayout();
            // 
            // labIntro
            // 
            this.labIntro.Location = new System.Drawing.Point(12, 9);
            this.labIntro.Name = "labIntro";
            this.labIntro.Size = new System.Drawing.Size(417, 32);
            this.labIntro.TabIndex = 0;
            this.labIntro.Text = "Please tell us what you use $Product for and what would make it more useful to you.";
            // 
            // txtComments
            // 
            this.txtComments.Location = new System.Drawing.Point(12, 44);
            this.txtComments.Multiline = true;
            this.txtComments.Name = "txtComments";
            this.txtComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtComments.Size = new System.Drawing.Size(417, 200);
            this.txtComments.TabIndex = 1;
            // 
            // butSend
            // 
            this.butSend.Location = new System.Drawing.Point(273, 254);
            this.butSend.Name = "butSend";
            this.butSend.Size = new System.Drawing.Size(75, 23);
            this.butSend.TabIndex = 2;
            this.butSend.Text = "&Send";
            this.butSend.Click += new System.EventHandler(this.butSend_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(354, 254);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 3;
            this.butCancel.Text = "Cancel";
            // 
            // SurveyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(441, 289);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butSend);
            this.Controls.Add(this.txtComments);
            this.Controls.Add(this.labIntro);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "SurveyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Survey";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TORTALIX.WinControls.AdvancedLabel labIntro;
        private TORTALIX.WinControls.AdvancedTextBox txtComments;
        private TORTALIX.WinControls.AdvancedButton butSend;
        private TORTALIX.WinControls.AdvancedButton butCancel;
    }
}
