namespace TORTALIX.WinControls
{
    partial class PromptForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private AdvancedPictureBox pbMain;
        private AdvancedButton butOk;
        private AdvancedButton butCancel;
        private AdvancedCheckBox chkShow;
        private AdvancedButton butHelp;
        private AdvancedTextBox txtMessage;
        private AdvancedButton butNo;
        private AdvancedPanel advancedPanel1;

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
            this.pbMain = new AdvancedPictureBox();
            this.butOk = new AdvancedButton();
            this.butCancel = new AdvancedButton();
            this.chkShow = new AdvancedCheckBox();
            this.butHelp = new AdvancedButton();
            this.txtMessage = new AdvancedTextBox();
            this.butNo = new AdvancedButton();
            this.advancedPanel1 = new AdvancedPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pbMain)).BeginInit();
            this.SuspendLayout();
            // 
            // pbMain
            // 
            this.pbMain.BackColor = System.Drawing.SystemColors.Window;
            this.pbMain.Image = TORTALIX.WinControls.Images.Info72;
            this.pbMain.InitialImage = null;
            this.pbMain.Location = new System.Drawing.Point(12, 12);
            this.pbMain.Name = "pbMain";
            this.pbMain.Size = new System.Drawing.Size(72, 72);
            this.pbMain.TabIndex = 0;
            this.pbMain.TabStop = false;
            // 
            // butOk
            // 
            this.butOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOk.Location = new System.Drawing.Point(9, 134);
            this.butOk.Name = "butOk";
            this.butOk.Size = new System.Drawing.Size(75, 23);
            this.butOk.TabIndex = 2;
            this.butOk.TabStop = false;
            this.butOk.Text = "OK";
            this.butOk.Visible = false;
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(171, 134);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 4;
            this.butCancel.TabStop = false;
            this.butCancel.Text = "Cancel";
            this.butCancel.Visible = false;
            // 
            // chkShow
            // 
            this.chkShow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkShow.AutoSize = true;
            this.chkShow.BackColor = System.Drawing.SystemColors.Window;
            this.chkShow.Location = new System.Drawing.Point(12, 100);
            this.chkShow.Name = "chkShow";
            this.chkShow.Size = new System.Drawing.Size(201, 17);
            this.chkShow.TabIndex = 1;
            this.chkShow.TabStop = false;
            this.chkShow.Text = "Don\'t show this information box again";
            this.chkShow.UseVisualStyleBackColor = false;
            this.chkShow.Visible = false;
            // 
            // butHelp
            // 
            this.butHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butHelp.Location = new System.Drawing.Point(252, 134);
            this.butHelp.Name = "butHelp";
            this.butHelp.Size = new System.Drawing.Size(75, 23);
            this.butHelp.TabIndex = 5;
            this.butHelp.TabStop = false;
            this.butHelp.Text = "Help";
            this.butHelp.Visible = false;
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // txtMessage
            // 
            this.txtMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMessage.BackColor = System.Drawing.SystemColors.Window;
            this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMessage.Location = new System.Drawing.Point(90, 12);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.Size = new System.Drawing.Size(234, 72);
            this.txtMessage.TabIndex = 0;
            this.txtMessage.TabStop = false;
            // 
            // butNo
            // 
            this.butNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.butNo.Location = new System.Drawing.Point(90, 134);
            this.butNo.Name = "butNo";
            this.butNo.Size = new System.Drawing.Size(75, 23);
            this.butNo.TabIndex = 3;
            this.butNo.TabStop = false;
            this.butNo.Text = "No";
            this.butNo.Visible = false;
            // 
            // advancedPanel1
            // 
            this.advancedPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedPanel1.BackColor = System.Drawing.SystemColors.Window;
            this.advancedPanel1.Location = new System.Drawing.Point(0, 0);
            this.advancedPanel1.Name = "advancedPanel1";
            this.advancedPanel1.Size = new System.Drawing.Size(338, 124);
            this.advancedPanel1.TabIndex = 6;
            // 
            // PromptForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(336, 171);
            this.Controls.Add(this.butNo);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.butHelp);
            this.Controls.Add(this.chkShow);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.pbMain);
            this.Controls.Add(this.advancedPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PromptForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PromptForm";
            this.TransparencyKey = System.Drawing.SystemColors.Info;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PromptForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pbMain)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
