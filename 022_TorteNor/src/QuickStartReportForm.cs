using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using TORTALIX.WinControls;

namespace TorteNor
{
    /// <summary>
    /// Quick start dialog for the Report tab: the tab's main commands as the ribbon shows them
    /// </summary>
    public class QuickStartReportForm : AdvancedForm
    {
        private LorneTor.SyncOptions _SyncOptions;

        private IContainer components;
        private AdvancedLabel labTitle;
        private AdvancedPictureBox advancedPictureBox1;
        private AdvancedLabel advancedLabel1;
        private AdvancedPictureBox advancedPictureBox2;
        private AdvancedLabel advancedLabel2;
        private AdvancedPictureBox advancedPictureBox3;
        private AdvancedLabel advancedLabel3;
        private AdvancedPictureBox advancedPictureBox4;
        private AdvancedLabel advancedLabel4;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private AdvancedButton butClose;
        private AdvancedCheckBox chkShow;
        private AdvancedButton butHelp;

        /// <summary>
        /// Constructor
        /// </summary>
        public QuickStartReportForm(LorneTor.SyncOptions SyncOptions)
        {
            InitializeComponent();

            HelpTopicId = HelpTopics.ReportTab;

            _SyncOptions = SyncOptions;

            chkShow.Checked = _SyncOptions.QuickStartReport;
        }

        private void butClose_Click(object sender, EventArgs e)
        {
            // The choice goes into the options object passed to the constructor; the caller saves
            // the options when they changed.
            _SyncOptions.QuickStartReport = chkShow.Checked;

            this.Close();
        }

        private void butHelp_Click(object sender, EventArgs e)
        {
            HelpTools.ShowTopic(this, HelpTopicId);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.labTitle = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedPictureBox1 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedPictureBox2 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedLabel2 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedPictureBox3 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedLabel3 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedPictureBox4 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedLabel4 = new TORTALIX.WinControls.AdvancedLabel();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.butClose = new TORTALIX.WinControls.AdvancedButton();
            this.chkShow = new TORTALIX.WinControls.AdvancedCheckBox();
            this.butHelp = new TORTALIX.WinControls.AdvancedButton();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox4)).BeginInit();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labTitle
            // 
            this.labTitle.AutoSize = true;
            this.labTitle.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            this.labTitle.Location = new System.Drawing.Point(12, 9);
            this.labTitle.Name = "labTitle";
            this.labTitle.Size = new System.Drawing.Size(66, 16);
            this.labTitle.TabIndex = 10;
            this.labTitle.Text = "Report";
            // 
            // advancedPictureBox1
            // 
            this.advancedPictureBox1.Image = global::TorteNor.Properties.Resources.ReportFull32;
            this.advancedPictureBox1.Location = new System.Drawing.Point(27, 67);
            this.advancedPictureBox1.Name = "advancedPictureBox1";
            this.advancedPictureBox1.Size = new System.Drawing.Size(32, 32);
            this.advancedPictureBox1.TabIndex = 12;
            this.advancedPictureBox1.TabStop = false;
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.AutoSize = true;
            this.advancedLabel1.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.advancedLabel1.Location = new System.Drawing.Point(94, 75);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(200, 16);
            this.advancedLabel1.TabIndex = 13;
            this.advancedLabel1.Text = "Full Report";
            // 
            // advancedPictureBox2
            // 
            this.advancedPictureBox2.Image = global::TorteNor.Properties.Resources.ReportSummary32;
            this.advancedPictureBox2.Location = new System.Drawing.Point(27, 112);
            this.advancedPictureBox2.Name = "advancedPictureBox2";
            this.advancedPictureBox2.Size = new System.Drawing.Size(32, 32);
            this.advancedPictureBox2.TabIndex = 14;
            this.advancedPictureBox2.TabStop = false;
            // 
            // advancedLabel2
            // 
            this.advancedLabel2.AutoSize = true;
            this.advancedLabel2.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.advancedLabel2.Location = new System.Drawing.Point(94, 120);
            this.advancedLabel2.Name = "advancedLabel2";
            this.advancedLabel2.Size = new System.Drawing.Size(200, 16);
            this.advancedLabel2.TabIndex = 15;
            this.advancedLabel2.Text = "Summary Report";
            // 
            // advancedPictureBox3
            // 
            this.advancedPictureBox3.Image = global::TorteNor.Properties.Resources.NextChange32;
            this.advancedPictureBox3.Location = new System.Drawing.Point(27, 157);
            this.advancedPictureBox3.Name = "advancedPictureBox3";
            this.advancedPictureBox3.Size = new System.Drawing.Size(32, 32);
            this.advancedPictureBox3.TabIndex = 16;
            this.advancedPictureBox3.TabStop = false;
            // 
            // advancedLabel3
            // 
            this.advancedLabel3.AutoSize = true;
            this.advancedLabel3.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.advancedLabel3.Location = new System.Drawing.Point(94, 165);
            this.advancedLabel3.Name = "advancedLabel3";
            this.advancedLabel3.Size = new System.Drawing.Size(200, 16);
            this.advancedLabel3.TabIndex = 17;
            this.advancedLabel3.Text = "Next Error";
            // 
            // advancedPictureBox4
            // 
            this.advancedPictureBox4.Image = global::TorteNor.Properties.Resources.Save32;
            this.advancedPictureBox4.Location = new System.Drawing.Point(27, 202);
            this.advancedPictureBox4.Name = "advancedPictureBox4";
            this.advancedPictureBox4.Size = new System.Drawing.Size(32, 32);
            this.advancedPictureBox4.TabIndex = 18;
            this.advancedPictureBox4.TabStop = false;
            // 
            // advancedLabel4
            // 
            this.advancedLabel4.AutoSize = true;
            this.advancedLabel4.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.advancedLabel4.Location = new System.Drawing.Point(94, 210);
            this.advancedLabel4.Name = "advancedLabel4";
            this.advancedLabel4.Size = new System.Drawing.Size(200, 16);
            this.advancedLabel4.TabIndex = 19;
            this.advancedLabel4.Text = "Save Report";
            // 
            // panelEx1
            // 
            this.panelEx1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelEx1.Controls.Add(this.labTitle);
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(513, 51);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 1;
            // 
            // butClose
            // 
            this.butClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butClose.Location = new System.Drawing.Point(344, 267);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(75, 23);
            this.butClose.TabIndex = 2;
            this.butClose.Text = "&Close";
            this.butClose.Click += new System.EventHandler(this.butClose_Click);
            // 
            // chkShow
            // 
            this.chkShow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkShow.AutoSize = true;
            this.chkShow.Location = new System.Drawing.Point(12, 273);
            this.chkShow.Name = "chkShow";
            this.chkShow.Size = new System.Drawing.Size(208, 17);
            this.chkShow.TabIndex = 3;
            this.chkShow.Text = "Show These Tips When &Page Opens";
            // 
            // butHelp
            // 
            this.butHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butHelp.Location = new System.Drawing.Point(425, 267);
            this.butHelp.Name = "butHelp";
            this.butHelp.Size = new System.Drawing.Size(75, 23);
            this.butHelp.TabIndex = 4;
            this.butHelp.Text = "Help";
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // QuickStartReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(512, 302);
            this.Controls.Add(this.butHelp);
            this.Controls.Add(this.chkShow);
            this.Controls.Add(this.butClose);
            this.Controls.Add(this.advancedPictureBox4);
            this.Controls.Add(this.advancedLabel4);
            this.Controls.Add(this.advancedPictureBox3);
            this.Controls.Add(this.advancedLabel3);
            this.Controls.Add(this.advancedPictureBox2);
            this.Controls.Add(this.advancedLabel2);
            this.Controls.Add(this.advancedPictureBox1);
            this.Controls.Add(this.advancedLabel1);
            this.Controls.Add(this.panelEx1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QuickStartReportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Getting Started with Report";
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox4)).EndInit();
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
