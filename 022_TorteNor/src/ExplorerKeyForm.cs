using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.WinControls;

namespace TorteNor
{
    /// <summary>
    /// Key of the images the Explorer tab shows for folders and its commands, named as on the
    /// ribbon.
    /// </summary>
    public class ExplorerKeyForm : AdvancedForm
    {
        private IContainer components;
        private AdvancedPictureBox advancedPictureBox1;
        private AdvancedLabel advancedLabel1;
        private AdvancedPictureBox advancedPictureBox2;
        private AdvancedLabel advancedLabel2;
        private AdvancedPictureBox advancedPictureBox3;
        private AdvancedLabel advancedLabel3;
        private AdvancedPictureBox advancedPictureBox4;
        private AdvancedLabel advancedLabel4;
        private AdvancedPictureBox advancedPictureBox5;
        private AdvancedLabel advancedLabel5;
        private AdvancedPictureBox advancedPictureBox6;
        private AdvancedLabel advancedLabel6;
        private AdvancedPictureBox advancedPictureBox7;
        private AdvancedLabel advancedLabel7;
        private AdvancedPictureBox advancedPictureBox8;
        private AdvancedLabel advancedLabel8;
        private AdvancedPictureBox advancedPictureBox9;
        private AdvancedLabel advancedLabel9;
        private AdvancedPictureBox advancedPictureBox10;
        private AdvancedLabel advancedLabel10;
        private AdvancedPictureBox advancedPictureBox11;
        private AdvancedLabel advancedLabel11;
        private AdvancedButton butClose;

        /// <summary>
        /// Constructor
        /// </summary>
        public ExplorerKeyForm()
        {
            InitializeComponent();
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
            this.advancedPictureBox1 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedPictureBox2 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedLabel2 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedPictureBox3 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedLabel3 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedPictureBox4 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedLabel4 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedPictureBox5 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedLabel5 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedPictureBox6 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedLabel6 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedPictureBox7 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedLabel7 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedPictureBox8 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedLabel8 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedPictureBox9 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedLabel9 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedPictureBox10 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedLabel10 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedPictureBox11 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedLabel11 = new TORTALIX.WinControls.AdvancedLabel();
            this.butClose = new TORTALIX.WinControls.AdvancedButton();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox11)).BeginInit();
            this.SuspendLayout();
            // 
            // advancedPictureBox1
            // 
            this.advancedPictureBox1.Image = global::TorteNor.Properties.Resources.RedFolder16;
            this.advancedPictureBox1.Location = new System.Drawing.Point(12, 12);
            this.advancedPictureBox1.Name = "advancedPictureBox1";
            this.advancedPictureBox1.Size = new System.Drawing.Size(16, 16);
            this.advancedPictureBox1.TabIndex = 2;
            this.advancedPictureBox1.TabStop = false;
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.AutoSize = true;
            this.advancedLabel1.Location = new System.Drawing.Point(40, 14);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(150, 13);
            this.advancedLabel1.TabIndex = 3;
            this.advancedLabel1.Text = "Found in Left";
            // 
            // advancedPictureBox2
            // 
            this.advancedPictureBox2.Image = global::TorteNor.Properties.Resources.GreenFolder16;
            this.advancedPictureBox2.Location = new System.Drawing.Point(12, 36);
            this.advancedPictureBox2.Name = "advancedPictureBox2";
            this.advancedPictureBox2.Size = new System.Drawing.Size(16, 16);
            this.advancedPictureBox2.TabIndex = 4;
            this.advancedPictureBox2.TabStop = false;
            // 
            // advancedLabel2
            // 
            this.advancedLabel2.AutoSize = true;
            this.advancedLabel2.Location = new System.Drawing.Point(40, 38);
            this.advancedLabel2.Name = "advancedLabel2";
            this.advancedLabel2.Size = new System.Drawing.Size(150, 13);
            this.advancedLabel2.TabIndex = 5;
            this.advancedLabel2.Text = "Found in Right";
            // 
            // advancedPictureBox3
            // 
            this.advancedPictureBox3.Image = global::TorteNor.Properties.Resources.Folder16;
            this.advancedPictureBox3.Location = new System.Drawing.Point(12, 60);
            this.advancedPictureBox3.Name = "advancedPictureBox3";
            this.advancedPictureBox3.Size = new System.Drawing.Size(16, 16);
            this.advancedPictureBox3.TabIndex = 6;
            this.advancedPictureBox3.TabStop = false;
            // 
            // advancedLabel3
            // 
            this.advancedLabel3.AutoSize = true;
            this.advancedLabel3.Location = new System.Drawing.Point(40, 62);
            this.advancedLabel3.Name = "advancedLabel3";
            this.advancedLabel3.Size = new System.Drawing.Size(150, 13);
            this.advancedLabel3.TabIndex = 7;
            this.advancedLabel3.Text = "Found in Both";
            // 
            // advancedPictureBox4
            // 
            this.advancedPictureBox4.Image = global::TorteNor.Properties.Resources.Cut16;
            this.advancedPictureBox4.Location = new System.Drawing.Point(12, 84);
            this.advancedPictureBox4.Name = "advancedPictureBox4";
            this.advancedPictureBox4.Size = new System.Drawing.Size(16, 16);
            this.advancedPictureBox4.TabIndex = 8;
            this.advancedPictureBox4.TabStop = false;
            // 
            // advancedLabel4
            // 
            this.advancedLabel4.AutoSize = true;
            this.advancedLabel4.Location = new System.Drawing.Point(40, 86);
            this.advancedLabel4.Name = "advancedLabel4";
            this.advancedLabel4.Size = new System.Drawing.Size(150, 13);
            this.advancedLabel4.TabIndex = 9;
            this.advancedLabel4.Text = "Cut";
            // 
            // advancedPictureBox5
            // 
            this.advancedPictureBox5.Image = global::TorteNor.Properties.Resources.Copy16;
            this.advancedPictureBox5.Location = new System.Drawing.Point(12, 108);
            this.advancedPictureBox5.Name = "advancedPictureBox5";
            this.advancedPictureBox5.Size = new System.Drawing.Size(16, 16);
            this.advancedPictureBox5.TabIndex = 10;
            this.advancedPictureBox5.TabStop = false;
            // 
            // advancedLabel5
            // 
            this.advancedLabel5.AutoSize = true;
            this.advancedLabel5.Location = new System.Drawing.Point(40, 110);
            this.advancedLabel5.Name = "advancedLabel5";
            this.advancedLabel5.Size = new System.Drawing.Size(150, 13);
            this.advancedLabel5.TabIndex = 11;
            this.advancedLabel5.Text = "Copy";
            // 
            // advancedPictureBox6
            // 
            this.advancedPictureBox6.Image = global::TorteNor.Properties.Resources.Paste16;
            this.advancedPictureBox6.Location = new System.Drawing.Point(12, 132);
            this.advancedPictureBox6.Name = "advancedPictureBox6";
            this.advancedPictureBox6.Size = new System.Drawing.Size(16, 16);
            this.advancedPictureBox6.TabIndex = 12;
            this.advancedPictureBox6.TabStop = false;
            // 
            // advancedLabel6
            // 
            this.advancedLabel6.AutoSize = true;
            this.advancedLabel6.Location = new System.Drawing.Point(40, 134);
            this.advancedLabel6.Name = "advancedLabel6";
            this.advancedLabel6.Size = new System.Drawing.Size(150, 13);
            this.advancedLabel6.TabIndex = 13;
            this.advancedLabel6.Text = "Paste";
            // 
            // advancedPictureBox7
            // 
            this.advancedPictureBox7.Image = global::TorteNor.Properties.Resources.FolderAdd16;
            this.advancedPictureBox7.Location = new System.Drawing.Point(12, 156);
            this.advancedPictureBox7.Name = "advancedPictureBox7";
            this.advancedPictureBox7.Size = new System.Drawing.Size(16, 16);
            this.advancedPictureBox7.TabIndex = 14;
            this.advancedPictureBox7.TabStop = false;
            // 
            // advancedLabel7
            // 
            this.advancedLabel7.AutoSize = true;
            this.advancedLabel7.Location = new System.Drawing.Point(40, 158);
            this.advancedLabel7.Name = "advancedLabel7";
            this.advancedLabel7.Size = new System.Drawing.Size(150, 13);
            this.advancedLabel7.TabIndex = 15;
            this.advancedLabel7.Text = "Add Folder";
            // 
            // advancedPictureBox8
            // 
            this.advancedPictureBox8.Image = global::TorteNor.Properties.Resources.Delete16;
            this.advancedPictureBox8.Location = new System.Drawing.Point(12, 180);
            this.advancedPictureBox8.Name = "advancedPictureBox8";
            this.advancedPictureBox8.Size = new System.Drawing.Size(16, 16);
            this.advancedPictureBox8.TabIndex = 16;
            this.advancedPictureBox8.TabStop = false;
            // 
            // advancedLabel8
            // 
            this.advancedLabel8.AutoSize = true;
            this.advancedLabel8.Location = new System.Drawing.Point(40, 182);
            this.advancedLabel8.Name = "advancedLabel8";
            this.advancedLabel8.Size = new System.Drawing.Size(150, 13);
            this.advancedLabel8.TabIndex = 17;
            this.advancedLabel8.Text = "Delete";
            // 
            // advancedPictureBox9
            // 
            this.advancedPictureBox9.Image = global::TorteNor.Properties.Resources.Rename16;
            this.advancedPictureBox9.Location = new System.Drawing.Point(12, 204);
            this.advancedPictureBox9.Name = "advancedPictureBox9";
            this.advancedPictureBox9.Size = new System.Drawing.Size(16, 16);
            this.advancedPictureBox9.TabIndex = 18;
            this.advancedPictureBox9.TabStop = false;
            // 
            // advancedLabel9
            // 
            this.advancedLabel9.AutoSize = true;
            this.advancedLabel9.Location = new System.Drawing.Point(40, 206);
            this.advancedLabel9.Name = "advancedLabel9";
            this.advancedLabel9.Size = new System.Drawing.Size(150, 13);
            this.advancedLabel9.TabIndex = 19;
            this.advancedLabel9.Text = "Rename";
            // 
            // advancedPictureBox10
            // 
            this.advancedPictureBox10.Image = global::TorteNor.Properties.Resources.FolderUp16;
            this.advancedPictureBox10.Location = new System.Drawing.Point(12, 228);
            this.advancedPictureBox10.Name = "advancedPictureBox10";
            this.advancedPictureBox10.Size = new System.Drawing.Size(16, 16);
            this.advancedPictureBox10.TabIndex = 20;
            this.advancedPictureBox10.TabStop = false;
            // 
            // advancedLabel10
            // 
            this.advancedLabel10.AutoSize = true;
            this.advancedLabel10.Location = new System.Drawing.Point(40, 230);
            this.advancedLabel10.Name = "advancedLabel10";
            this.advancedLabel10.Size = new System.Drawing.Size(150, 13);
            this.advancedLabel10.TabIndex = 21;
            this.advancedLabel10.Text = "Up One Folder";
            // 
            // advancedPictureBox11
            // 
            this.advancedPictureBox11.Image = global::TorteNor.Properties.Resources.Exclaim16;
            this.advancedPictureBox11.Location = new System.Drawing.Point(12, 252);
            this.advancedPictureBox11.Name = "advancedPictureBox11";
            this.advancedPictureBox11.Size = new System.Drawing.Size(16, 16);
            this.advancedPictureBox11.TabIndex = 22;
            this.advancedPictureBox11.TabStop = false;
            // 
            // advancedLabel11
            // 
            this.advancedLabel11.AutoSize = true;
            this.advancedLabel11.Location = new System.Drawing.Point(40, 254);
            this.advancedLabel11.Name = "advancedLabel11";
            this.advancedLabel11.Size = new System.Drawing.Size(150, 13);
            this.advancedLabel11.TabIndex = 23;
            this.advancedLabel11.Text = "Mark Special Attention";
            // 
            // butClose
            // 
            this.butClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butClose.Location = new System.Drawing.Point(157, 288);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(75, 23);
            this.butClose.TabIndex = 0;
            this.butClose.Text = "&Close";
            // 
            // ExplorerKeyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.butClose;
            this.ClientSize = new System.Drawing.Size(244, 323);
            this.Controls.Add(this.butClose);
            this.Controls.Add(this.advancedPictureBox11);
            this.Controls.Add(this.advancedLabel11);
            this.Controls.Add(this.advancedPictureBox10);
            this.Controls.Add(this.advancedLabel10);
            this.Controls.Add(this.advancedPictureBox9);
            this.Controls.Add(this.advancedLabel9);
            this.Controls.Add(this.advancedPictureBox8);
            this.Controls.Add(this.advancedLabel8);
            this.Controls.Add(this.advancedPictureBox7);
            this.Controls.Add(this.advancedLabel7);
            this.Controls.Add(this.advancedPictureBox6);
            this.Controls.Add(this.advancedLabel6);
            this.Controls.Add(this.advancedPictureBox5);
            this.Controls.Add(this.advancedLabel5);
            this.Controls.Add(this.advancedPictureBox4);
            this.Controls.Add(this.advancedLabel4);
            this.Controls.Add(this.advancedPictureBox3);
            this.Controls.Add(this.advancedLabel3);
            this.Controls.Add(this.advancedPictureBox2);
            this.Controls.Add(this.advancedLabel2);
            this.Controls.Add(this.advancedPictureBox1);
            this.Controls.Add(this.advancedLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExplorerKeyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Explorer Key";
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox11)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
