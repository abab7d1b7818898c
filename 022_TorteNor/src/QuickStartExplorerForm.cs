/*
 * Shows a fixed-size dialog of getting-started tips for the Explorer interface. The constructor
 * reads the QuickStartExplorer flag from the caller's options into an inverted "do not show"
 * checkbox. Only the Close button handler writes the checkbox back to the options. Two links open
 * the command key dialog modally, and the Help button opens the topic chosen in the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using TORTALIX.WinControls;

namespace TorteNor
{
    /// <summary>
    /// Quick start dialog for Explorer interface
    /// </summary>
    public class QuickStartExplorerForm : AdvancedForm
    {
        /// <summary>
        /// Options supplied by the caller; QuickStartExplorer is read in the constructor and
        /// written back in butClose_Click.
        /// </summary>
        private LorneTor.SyncOptions _SyncOptions;

        private IContainer components;
        private AdvancedLabel labDesc;
        private AdvancedLabel labExplorer;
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
        private AdvancedCheckBox chkNoShow;
        private AdvancedPictureBox advancedPictureBox5;
        private AdvancedPictureBox advancedPictureBox6;
        private AdvancedPictureBox advancedPictureBox7;
        private AdvancedPictureBox advancedPictureBox9;
        private AdvancedPictureBox advancedPictureBox11;
        private AdvancedPictureBox advancedPictureBox12;
        private AdvancedLabel advancedLabel5;
        private AdvancedLinkLabel lnkKey;
        private AdvancedLinkLabel lnkKey2;
        private AdvancedButton butHelp;

        /// <summary>
        /// Constructor
        /// </summary>
        public QuickStartExplorerForm(LorneTor.SyncOptions SyncOptions)
        {
            InitializeComponent();

            // Set here so butHelp_Click can pass it to HelpTools.ShowTopic.
            HelpTopicId = (int)LorneTor.BHTopics.QuickStartPopupExplorer;

            _SyncOptions = SyncOptions;

            // The checkbox is the inverse of the flag: QuickStartExplorer true means the tips are
            // shown, so the box starts unticked.
            chkNoShow.Checked = !_SyncOptions.QuickStartExplorer;
        }

        private void butClose_Click(object sender, EventArgs e)
        {
            // Inverts back, so a ticked box stores false and the tips stay hidden next time.
            _SyncOptions.QuickStartExplorer = !chkNoShow.Checked;

            this.Close();
        }

        /// <summary>
        /// Both key links call this; the using block disposes the modal form once ShowDialog
        /// returns.
        /// </summary>
        private void ShowKey()
        {
            // Show explorer key form
            using (ExplorerKeyForm f = new ExplorerKeyForm())
            {
                f.ShowDialog();
            }

        }

        private void lnkKey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowKey();
        }

        private void lnkKey2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowKey();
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

        /// <summary>
        /// Designer layout; lnkKey and lnkKey2 both lead to ShowKey, and butClose is the only
        /// control that saves the checkbox state.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickStartExplorerForm));
            this.labDesc = new TORTALIX.WinControls.AdvancedLabel();
            this.labExplorer = new TORTALIX.WinControls.AdvancedLabel();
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
            this.chkNoShow = new TORTALIX.WinControls.AdvancedCheckBox();
            this.advancedPictureBox5 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedPictureBox6 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedPictureBox7 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedPictureBox9 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedPictureBox11 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedPictureBox12 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedLabel5 = new TORTALIX.WinControls.AdvancedLabel();
            this.lnkKey = new TORTALIX.WinControls.AdvancedLinkLabel();
            this.lnkKey2 = new TORTALIX.WinControls.AdvancedLinkLabel();
            this.butHelp = new TORTALIX.WinControls.AdvancedButton();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox4)).BeginInit();
            this.panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox12)).BeginInit();
            this.SuspendLayout();
            // 
            // labDesc
            // 
            this.labDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labDesc.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.labDesc.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labDesc.Location = new System.Drawing.Point(94, 9);
            this.labDesc.Name = "labDesc";
            this.labDesc.Size = new System.Drawing.Size(406, 33);
            this.labDesc.TabIndex = 14;
            this.labDesc.Text = "Below is a recommended list of steps to help understand how to use the Explorer i" +
    "nterface.";
            // 
            // labExplorer
            // 
            this.labExplorer.AutoSize = true;
            this.labExplorer.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            this.labExplorer.Location = new System.Drawing.Point(12, 9);
            this.labExplorer.Name = "labExplorer";
            this.labExplorer.Size = new System.Drawing.Size(66, 16);
            this.labExplorer.TabIndex = 13;
            this.labExplorer.Text = "Explorer";
            // 
            // advancedPictureBox1
            // 
            this.advancedPictureBox1.Image = global::TorteNor.Properties.Resources.Copy16;
            this.advancedPictureBox1.Location = new System.Drawing.Point(27, 107);
            this.advancedPictureBox1.Name = "advancedPictureBox1";
            this.advancedPictureBox1.Size = new System.Drawing.Size(16, 16);
            this.advancedPictureBox1.TabIndex = 16;
            this.advancedPictureBox1.TabStop = false;
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel1.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.advancedLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.advancedLabel1.Location = new System.Drawing.Point(94, 102);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(406, 58);
            this.advancedLabel1.TabIndex = 17;
            this.advancedLabel1.Text = "Select either two files or two folders to sync and click <b>Copy</b> to copy the " +
    "selected left item to the right or <b>Paste</b> to copy the selected right item " +
    "to the left.";
            // 
            // advancedPictureBox2
            // 
            this.advancedPictureBox2.Image = global::TorteNor.Properties.Resources.SyncPlan32;
            this.advancedPictureBox2.Location = new System.Drawing.Point(27, 255);
            this.advancedPictureBox2.Name = "advancedPictureBox2";
            this.advancedPictureBox2.Size = new System.Drawing.Size(32, 32);
            this.advancedPictureBox2.TabIndex = 18;
            this.advancedPictureBox2.TabStop = false;
            // 
            // advancedLabel2
            // 
            this.advancedLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel2.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.advancedLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.advancedLabel2.Location = new System.Drawing.Point(94, 240);
            this.advancedLabel2.Name = "advancedLabel2";
            this.advancedLabel2.Size = new System.Drawing.Size(418, 68);
            this.advancedLabel2.TabIndex = 19;
            this.advancedLabel2.Text = resources.GetString("advancedLabel2.Text");
            // 
            // advancedPictureBox3
            // 
            this.advancedPictureBox3.Image = global::TorteNor.Properties.Resources.SyncNow32;
            this.advancedPictureBox3.Location = new System.Drawing.Point(27, 345);
            this.advancedPictureBox3.Name = "advancedPictureBox3";
            this.advancedPictureBox3.Size = new System.Drawing.Size(32, 32);
            this.advancedPictureBox3.TabIndex = 20;
            this.advancedPictureBox3.TabStop = false;
            // 
            // advancedLabel3
            // 
            this.advancedLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel3.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.advancedLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.advancedLabel3.Location = new System.Drawing.Point(94, 340);
            this.advancedLabel3.Name = "advancedLabel3";
            this.advancedLabel3.Size = new System.Drawing.Size(406, 58);
            this.advancedLabel3.TabIndex = 21;
            this.advancedLabel3.Text = "After selecting where items are synced, click <b>Sync Now</b> to jump to Sync page" +
    " (shown on the 'Sync Now' tab) to sync more items, including groups of files and" +
    " folders.";
            // 
            // advancedPictureBox4
            // 
            this.advancedPictureBox4.Image = global::TorteNor.Properties.Resources.CheckBoxTick13;
            this.advancedPictureBox4.Location = new System.Drawing.Point(27, 186);
            this.advancedPictureBox4.Name = "advancedPictureBox4";
            this.advancedPictureBox4.Size = new System.Drawing.Size(13, 13);
            this.advancedPictureBox4.TabIndex = 22;
            this.advancedPictureBox4.TabStop = false;
            // 
            // advancedLabel4
            // 
            this.advancedLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel4.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.advancedLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.advancedLabel4.Location = new System.Drawing.Point(94, 175);
            this.advancedLabel4.Name = "advancedLabel4";
            this.advancedLabel4.Size = new System.Drawing.Size(406, 43);
            this.advancedLabel4.TabIndex = 23;
            this.advancedLabel4.Text = "You can sync items between directories visible in the left and right panes by sel" +
    "ecting a file or folder and clicking Copy or Paste depending on the required dir" +
    "ection.";
            // 
            // panelEx1
            // 
            this.panelEx1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelEx1.Controls.Add(this.labExplorer);
            this.panelEx1.Controls.Add(this.labDesc);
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
            this.panelEx1.TabIndex = 24;
            // 
            // butClose
            // 
            this.butClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butClose.Location = new System.Drawing.Point(344, 419);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(75, 23);
            this.butClose.TabIndex = 25;
            this.butClose.Text = "&Close";
            this.butClose.Click += new System.EventHandler(this.butClose_Click);
            // 
            // chkNoShow
            // 
            this.chkNoShow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkNoShow.AutoSize = true;
            this.chkNoShow.Location = new System.Drawing.Point(12, 425);
            this.chkNoShow.Name = "chkNoShow";
            this.chkNoShow.Size = new System.Drawing.Size(208, 17);
            this.chkNoShow.TabIndex = 26;
            this.chkNoShow.Text = "Do Not Show These Tips When &Page Opens";
            // 
            // advancedPictureBox5
            // 
            this.advancedPictureBox5.Image = global::TorteNor.Properties.Resources.Paste16;
            this.advancedPictureBox5.Location = new System.Drawing.Point(49, 107);
            this.advancedPictureBox5.Name = "advancedPictureBox5";
            this.advancedPictureBox5.Size = new System.Drawing.Size(16, 16);
            this.advancedPictureBox5.TabIndex = 27;
            this.advancedPictureBox5.TabStop = false;
            // 
            // advancedPictureBox6
            // 
            this.advancedPictureBox6.Image = global::TorteNor.Properties.Resources.Delete16;
            this.advancedPictureBox6.Location = new System.Drawing.Point(27, 129);
            this.advancedPictureBox6.Name = "advancedPictureBox6";
            this.advancedPictureBox6.Size = new System.Drawing.Size(16, 16);
            this.advancedPictureBox6.TabIndex = 28;
            this.advancedPictureBox6.TabStop = false;
            // 
            // advancedPictureBox7
            // 
            this.advancedPictureBox7.Image = global::TorteNor.Properties.Resources.Rename16;
            this.advancedPictureBox7.Location = new System.Drawing.Point(49, 129);
            this.advancedPictureBox7.Name = "advancedPictureBox7";
            this.advancedPictureBox7.Size = new System.Drawing.Size(16, 16);
            this.advancedPictureBox7.TabIndex = 29;
            this.advancedPictureBox7.TabStop = false;
            // 
            // advancedPictureBox9
            // 
            this.advancedPictureBox9.Image = global::TorteNor.Properties.Resources.CheckBoxCross13;
            this.advancedPictureBox9.Location = new System.Drawing.Point(52, 186);
            this.advancedPictureBox9.Name = "advancedPictureBox9";
            this.advancedPictureBox9.Size = new System.Drawing.Size(13, 13);
            this.advancedPictureBox9.TabIndex = 31;
            this.advancedPictureBox9.TabStop = false;
            // 
            // advancedPictureBox11
            // 
            this.advancedPictureBox11.Image = global::TorteNor.Properties.Resources.File16;
            this.advancedPictureBox11.Location = new System.Drawing.Point(49, 60);
            this.advancedPictureBox11.Name = "advancedPictureBox11";
            this.advancedPictureBox11.Size = new System.Drawing.Size(16, 16);
            this.advancedPictureBox11.TabIndex = 37;
            this.advancedPictureBox11.TabStop = false;
            // 
            // advancedPictureBox12
            // 
            this.advancedPictureBox12.Image = global::TorteNor.Properties.Resources.Folder16;
            this.advancedPictureBox12.Location = new System.Drawing.Point(27, 60);
            this.advancedPictureBox12.Name = "advancedPictureBox12";
            this.advancedPictureBox12.Size = new System.Drawing.Size(16, 16);
            this.advancedPictureBox12.TabIndex = 38;
            this.advancedPictureBox12.TabStop = false;
            // 
            // advancedLabel5
            // 
            this.advancedLabel5.AutoSize = true;
            this.advancedLabel5.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.advancedLabel5.Location = new System.Drawing.Point(94, 63);
            this.advancedLabel5.Name = "advancedLabel5";
            this.advancedLabel5.Size = new System.Drawing.Size(205, 16);
            this.advancedLabel5.TabIndex = 39;
            this.advancedLabel5.Text = "Use <b>Enter</b> Key to Navigate Folders";
            // 
            // lnkKey
            // 
            this.lnkKey.AutoSize = true;
            this.lnkKey.Font = new System.Drawing.Font("Verdana", 9F);
            this.lnkKey.Location = new System.Drawing.Point(305, 61);
            this.lnkKey.Name = "lnkKey";
            this.lnkKey.Size = new System.Drawing.Size(185, 15);
            this.lnkKey.TabIndex = 40;
            this.lnkKey.TabStop = true;
            this.lnkKey.Text = "Show key of Explorer commands";
            this.lnkKey.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkKey_LinkClicked);
            // 
            // lnkKey2
            // 
            this.lnkKey2.AutoSize = true;
            this.lnkKey2.Font = new System.Drawing.Font("Verdana", 9F);
            this.lnkKey2.Location = new System.Drawing.Point(212, 190);
            this.lnkKey2.Name = "lnkKey2";
            this.lnkKey2.Size = new System.Drawing.Size(185, 15);
            this.lnkKey2.TabIndex = 41;
            this.lnkKey2.TabStop = true;
            this.lnkKey2.Text = "Show key of Explorer commands";
            this.lnkKey2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkKey2_LinkClicked);
            // 
            // butHelp
            // 
            this.butHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butHelp.Location = new System.Drawing.Point(425, 419);
            this.butHelp.Name = "butHelp";
            this.butHelp.Size = new System.Drawing.Size(75, 23);
            this.butHelp.TabIndex = 42;
            this.butHelp.Text = "Help";
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // QuickStartExplorerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(512, 454);
            this.Controls.Add(this.butHelp);
            this.Controls.Add(this.lnkKey2);
            this.Controls.Add(this.lnkKey);
            this.Controls.Add(this.advancedLabel5);
            this.Controls.Add(this.advancedPictureBox12);
            this.Controls.Add(this.advancedPictureBox11);
            this.Controls.Add(this.advancedPictureBox9);
            this.Controls.Add(this.advancedPictureBox7);
            this.Controls.Add(this.advancedPictureBox6);
            this.Controls.Add(this.advancedPictureBox5);
            this.Controls.Add(this.chkNoShow);
            this.Controls.Add(this.butClose);
            this.Controls.Add(this.advancedLabel4);
            this.Controls.Add(this.advancedPictureBox4);
            this.Controls.Add(this.advancedLabel3);
            this.Controls.Add(this.advancedPictureBox3);
            this.Controls.Add(this.advancedLabel2);
            this.Controls.Add(this.advancedPictureBox2);
            this.Controls.Add(this.advancedLabel1);
            this.Controls.Add(this.advancedPictureBox1);
            this.Controls.Add(this.panelEx1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QuickStartExplorerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Getting Started with Explorer";
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox4)).EndInit();
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox12)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
