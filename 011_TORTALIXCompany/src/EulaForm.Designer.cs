namespace TORTALIX.Company
{
    partial class EulaForm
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
            this.labLicense = new TORTALIX.WinControls.AdvancedTextBox();
            this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
            this.rbAccept = new TORTALIX.WinControls.AdvancedRadioButton();
            this.rbNotAccept = new TORTALIX.WinControls.AdvancedRadioButton();
            this.butOk = new TORTALIX.WinControls.AdvancedButton();
            this.SuspendLayout();
            // 
            // labLicense
            // 
            this.labLicense.BackColor = System.Drawing.SystemColors.Window;
            this.labLicense.Location = new System.Drawing.Point(12, 37);
            this.labLicense.Multiline = true;
            this.labLicense.Name = "labLicense";
            this.labLicense.ReadOnly = true;
            this.labLicense.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.labLicense.Size = new System.Drawing.Size(417, 296);
            this.labLicense.TabIndex = 0;
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.AutoSize = true;
            this.advancedLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel1.Location = new System.Drawing.Point(12, 9);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(411, 13);
            this.advancedLabel1.TabIndex = 1;
            this.advancedLabel1.Text = "By using this software you must accept the following license agreement";
            // 
            // rbAccept
            // 
            this.rbAccept.AutoSize = true;
            this.rbAccept.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbAccept.Location = new System.Drawing.Point(12, 353);
            this.rbAccept.Name = "rbAccept";
            this.rbAccept.Size = new System.Drawing.Size(287, 17);
            this.rbAccept.TabIndex = 1;
            this.rbAccept.Text = "I have read and accept the license agreement";
            this.rbAccept.Click += new System.EventHandler(this.rbAccept_Click);
            // 
            // rbNotAccept
            // 
            this.rbNotAccept.AutoSize = true;
            this.rbNotAccept.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbNotAccept.Location = new System.Drawing.Point(12, 381);
            this.rbNotAccept.Name = "rbNotAccept";
            this.rbNotAccept.Size = new System.Drawing.Size(241, 17);
            this.rbNotAccept.TabIndex = 2;
            this.rbNotAccept.Text = "I do not accept the license agreement";
            this.rbNotAccept.Click += new System.EventHandler(this.rbNotAccept_Click);
            // 
            // butOk
            // 
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOk.Enabled = false;
            this.butOk.Location = new System.Drawing.Point(354, 375);
            this.butOk.Name = "butOk";
            this.butOk.Size = new System.Drawing.Size(75, 23);
            this.butOk.TabIndex = 3;
            this.butOk.Text = "OK";
            // 
            // EulaForm
            // 
            this.AcceptButton = this.butOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(441, 410);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.rbNotAccept);
            this.Controls.Add(this.rbAccept);
            this.Controls.Add(this.advancedLabel1);
            this.Controls.Add(this.labLicense);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.Name = "EulaForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "License Agreement";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TORTALIX.WinControls.AdvancedTextBox labLicense;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel1;
        private TORTALIX.WinControls.AdvancedRadioButton rbAccept;
        private TORTALIX.WinControls.AdvancedRadioButton rbNotAccept;
        private TORTALIX.WinControls.AdvancedButton butOk;
    }
}
