namespace TorteNor
{
    partial class StartUpForm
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

        private void InitializeComponent()
        {
            this.butOpenExistingFilesToCompare = new TORTALIX.DotNetBar.AdvancedButtonX();
            this.butClear = new TORTALIX.DotNetBar.AdvancedButtonX();
            this.ipRecent = new DevComponents.DotNetBar.ItemPanel();
            this.labHowWouldYouLikeToStart = new TORTALIX.WinControls.AdvancedLabel();
            this.labToOpenARecentDiffClickOnTheFilesBelow = new TORTALIX.WinControls.AdvancedLabel();
            this.chkNoShow = new TORTALIX.WinControls.AdvancedCheckBox();
            this.butClearFilesHistory = new TORTALIX.WinControls.AdvancedButton();
            this.butHelp = new TORTALIX.WinControls.AdvancedButton();
            this.SuspendLayout();
            // 
            // butOpenExistingFilesToCompare
            // 
            this.butOpenExistingFilesToCompare.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.butOpenExistingFilesToCompare.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.butOpenExistingFilesToCompare.Image = global::TorteNor.Properties.Resources.Open32;
            this.butOpenExistingFilesToCompare.Location = new System.Drawing.Point(12, 35);
            this.butOpenExistingFilesToCompare.Name = "butOpenExistingFilesToCompare";
            this.butOpenExistingFilesToCompare.Size = new System.Drawing.Size(470, 46);
            this.butOpenExistingFilesToCompare.TabIndex = 0;
            this.butOpenExistingFilesToCompare.Text = "Open existing files to compare";
            this.butOpenExistingFilesToCompare.Click += new System.EventHandler(this.butOpenExistingFilesToCompare_Click);
            // 
            // butClear
            // 
            this.butClear.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.butClear.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.butClear.Image = global::TorteNor.Properties.Resources.Clear32;
            this.butClear.Location = new System.Drawing.Point(12, 87);
            this.butClear.Name = "butClear";
            this.butClear.Size = new System.Drawing.Size(470, 46);
            this.butClear.TabIndex = 1;
            this.butClear.Text = "Start new";
            this.butClear.Click += new System.EventHandler(this.butClear_Click);
            // 
            // ipRecent
            // 
            this.ipRecent.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.ipRecent.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ipRecent.BackgroundStyle.BorderBottomWidth = 1;
            this.ipRecent.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(127, 157, 185);
            this.ipRecent.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ipRecent.BackgroundStyle.BorderLeftWidth = 1;
            this.ipRecent.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ipRecent.BackgroundStyle.BorderRightWidth = 1;
            this.ipRecent.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ipRecent.BackgroundStyle.BorderTopWidth = 1;
            this.ipRecent.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ipRecent.BackgroundStyle.PaddingBottom = 1;
            this.ipRecent.BackgroundStyle.PaddingLeft = 1;
            this.ipRecent.BackgroundStyle.PaddingRight = 1;
            this.ipRecent.BackgroundStyle.PaddingTop = 1;
            this.ipRecent.ContainerControlProcessDialogKey = true;
            this.ipRecent.DragDropSupport = true;
            this.ipRecent.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.ipRecent.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.ipRecent.Location = new System.Drawing.Point(12, 169);
            this.ipRecent.Name = "ipRecent";
            this.ipRecent.Size = new System.Drawing.Size(470, 262);
            this.ipRecent.TabIndex = 2;
            this.ipRecent.Text = "";
            // 
            // labHowWouldYouLikeToStart
            // 
            this.labHowWouldYouLikeToStart.AutoSize = true;
            this.labHowWouldYouLikeToStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labHowWouldYouLikeToStart.Location = new System.Drawing.Point(12, 9);
            this.labHowWouldYouLikeToStart.Name = "labHowWouldYouLikeToStart";
            this.labHowWouldYouLikeToStart.Size = new System.Drawing.Size(168, 13);
            this.labHowWouldYouLikeToStart.TabIndex = 3;
            this.labHowWouldYouLikeToStart.Text = "How would you like to start?";
            // 
            // labToOpenARecentDiffClickOnTheFilesBelow
            // 
            this.labToOpenARecentDiffClickOnTheFilesBelow.AutoSize = true;
            this.labToOpenARecentDiffClickOnTheFilesBelow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labToOpenARecentDiffClickOnTheFilesBelow.Location = new System.Drawing.Point(12, 153);
            this.labToOpenARecentDiffClickOnTheFilesBelow.Name = "labToOpenARecentDiffClickOnTheFilesBelow";
            this.labToOpenARecentDiffClickOnTheFilesBelow.Size = new System.Drawing.Size(278, 13);
            this.labToOpenARecentDiffClickOnTheFilesBelow.TabIndex = 4;
            this.labToOpenARecentDiffClickOnTheFilesBelow.Text = "To open a recent diff, click on the files below:";
            // 
            // chkNoShow
            // 
            this.chkNoShow.AutoSize = true;
            this.chkNoShow.Location = new System.Drawing.Point(12, 450);
            this.chkNoShow.Name = "chkNoShow";
            this.chkNoShow.Size = new System.Drawing.Size(207, 17);
            this.chkNoShow.TabIndex = 5;
            this.chkNoShow.Text = "Do not show this window again";
            // 
            // butClearFilesHistory
            // 
            this.butClearFilesHistory.Location = new System.Drawing.Point(230, 444);
            this.butClearFilesHistory.Name = "butClearFilesHistory";
            this.butClearFilesHistory.Size = new System.Drawing.Size(171, 23);
            this.butClearFilesHistory.TabIndex = 6;
            this.butClearFilesHistory.Text = "Clear files history";
            this.butClearFilesHistory.Click += new System.EventHandler(this.butClearFilesHistory_Click);
            // 
            // butHelp
            // 
            this.butHelp.Location = new System.Drawing.Point(407, 444);
            this.butHelp.Name = "butHelp";
            this.butHelp.Size = new System.Drawing.Size(75, 23);
            this.butHelp.TabIndex = 7;
            this.butHelp.Text = "Help";
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // StartUpForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 477);
            this.Controls.Add(this.butHelp);
            this.Controls.Add(this.butClearFilesHistory);
            this.Controls.Add(this.chkNoShow);
            this.Controls.Add(this.labToOpenARecentDiffClickOnTheFilesBelow);
            this.Controls.Add(this.labHowWouldYouLikeToStart);
            this.Controls.Add(this.ipRecent);
            this.Controls.Add(this.butClear);
            this.Controls.Add(this.butOpenExistingFilesToCompare);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.Name = "StartUpForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Start";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private TORTALIX.DotNetBar.AdvancedButtonX butOpenExistingFilesToCompare;
        private TORTALIX.DotNetBar.AdvancedButtonX butClear;
        private DevComponents.DotNetBar.ItemPanel ipRecent;
        private TORTALIX.WinControls.AdvancedLabel labHowWouldYouLikeToStart;
        private TORTALIX.WinControls.AdvancedLabel labToOpenARecentDiffClickOnTheFilesBelow;
        private TORTALIX.WinControls.AdvancedCheckBox chkNoShow;
        private TORTALIX.WinControls.AdvancedButton butClearFilesHistory;
        private TORTALIX.WinControls.AdvancedButton butHelp;
    }
}
