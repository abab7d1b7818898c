using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.WinControls;

namespace TorteNor
{
    /// <summary>
    /// Quick start dialog of one ribbon tab: the tab's main commands as the ribbon shows them (image
    /// and text), and whether the dialog shows when the tab opens. The Home, Sync Plan, History and
    /// Report dialogs differ only in what they pass here.
    /// </summary>
    public class QuickStartTabForm : AdvancedForm
    {
        private readonly Action<bool> _SetShow;

        private IContainer components;
        private AdvancedLabel labTitle;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private AdvancedButton butClose;
        private AdvancedCheckBox chkShow;
        private AdvancedButton butHelp;

        /// <summary>
        /// Commands holds the image and text of each command, top to bottom. SetShow stores the
        /// check box's choice in the options on Close; the caller saves the options when they changed.
        /// </summary>
        protected QuickStartTabForm(string Title, int HelpTopic, bool Show, Action<bool> SetShow, params Tuple<Image, string>[] Commands)
        {
            InitializeComponent();

            this.labTitle.Text = Title;
            this.Text = "Getting Started with " + Title;
            HelpTopicId = HelpTopic;
            _SetShow = SetShow;
            chkShow.Checked = Show;

            // One row of 45 pixels per command, below the title panel.
            for (int i = 0; i < Commands.Length; i++)
            {
                AdvancedPictureBox Picture = new AdvancedPictureBox();
                Picture.Image = Commands[i].Item1;
                Picture.Location = new Point(27, 67 + 45 * i);
                Picture.Size = new Size(32, 32);
                Picture.TabStop = false;

                AdvancedLabel Label = new AdvancedLabel();
                Label.AutoSize = true;
                Label.Font = new Font("Verdana", 9.75F);
                Label.Location = new Point(94, 75 + 45 * i);
                Label.Size = new Size(200, 16);
                Label.Text = Commands[i].Item2;

                this.Controls.Add(Picture);
                this.Controls.Add(Label);
            }
            this.ClientSize = new Size(512, 122 + 45 * Commands.Length);
        }

        protected static Tuple<Image, string> Command(Image Image, string Text)
        {
            return Tuple.Create(Image, Text);
        }

        private void butClose_Click(object sender, EventArgs e)
        {
            _SetShow(chkShow.Checked);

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
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.butClose = new TORTALIX.WinControls.AdvancedButton();
            this.chkShow = new TORTALIX.WinControls.AdvancedCheckBox();
            this.butHelp = new TORTALIX.WinControls.AdvancedButton();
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
            this.butClose.Location = new System.Drawing.Point(344, 312);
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
            this.chkShow.Location = new System.Drawing.Point(12, 318);
            this.chkShow.Name = "chkShow";
            this.chkShow.Size = new System.Drawing.Size(208, 17);
            this.chkShow.TabIndex = 3;
            this.chkShow.Text = "Show These Tips When &Page Opens";
            // 
            // butHelp
            // 
            this.butHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butHelp.Location = new System.Drawing.Point(425, 312);
            this.butHelp.Name = "butHelp";
            this.butHelp.Size = new System.Drawing.Size(75, 23);
            this.butHelp.TabIndex = 4;
            this.butHelp.Text = "Help";
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // QuickStartTabForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(512, 347);
            this.Controls.Add(this.butHelp);
            this.Controls.Add(this.chkShow);
            this.Controls.Add(this.butClose);
            this.Controls.Add(this.panelEx1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QuickStartTabForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
