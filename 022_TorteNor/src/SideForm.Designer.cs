namespace TorteNor
{
  partial class SideForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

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

    private void InitializeComponent()
    {
      this.butLeft = new TORTALIX.DotNetBar.AdvancedButtonX();
      this.butBoth = new TORTALIX.DotNetBar.AdvancedButtonX();
      this.butRight = new TORTALIX.DotNetBar.AdvancedButtonX();
      this.butCancel = new TORTALIX.DotNetBar.AdvancedButtonX();
      this.labLeftPath = new TORTALIX.WinControls.AdvancedLabel();
      this.labRightPath = new TORTALIX.WinControls.AdvancedLabel();
      this.labPrompt = new TORTALIX.WinControls.AdvancedLabel();
      this.SuspendLayout();
      // 
      // butLeft
      // 
      this.butLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.butLeft.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
      this.butLeft.Image = global::TorteNor.Properties.Resources.OpenRed32;
      this.butLeft.Location = new System.Drawing.Point(12, 38);
      this.butLeft.Name = "butLeft";
      this.butLeft.Size = new System.Drawing.Size(106, 46);
      this.butLeft.TabIndex = 1;
      this.butLeft.Text = "Left";
      this.butLeft.MouseLeave += new System.EventHandler(this.butLeft_MouseLeave);
      this.butLeft.MouseMove += new System.Windows.Forms.MouseEventHandler(this.butLeft_MouseMove);
      this.butLeft.Click += new System.EventHandler(this.butLeft_Click);
      // 
      // butBoth
      // 
      this.butBoth.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.butBoth.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
      this.butBoth.Image = global::TorteNor.Properties.Resources.Open32;
      this.butBoth.Location = new System.Drawing.Point(151, 38);
      this.butBoth.Name = "butBoth";
      this.butBoth.Size = new System.Drawing.Size(106, 46);
      this.butBoth.TabIndex = 2;
      this.butBoth.Text = "Both";
      this.butBoth.MouseLeave += new System.EventHandler(this.butBoth_MouseLeave);
      this.butBoth.MouseMove += new System.Windows.Forms.MouseEventHandler(this.butBoth_MouseMove);
      this.butBoth.Click += new System.EventHandler(this.butBoth_Click);
      // 
      // butRight
      // 
      this.butRight.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.butRight.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
      this.butRight.Image = global::TorteNor.Properties.Resources.OpenGreen32;
      this.butRight.Location = new System.Drawing.Point(287, 38);
      this.butRight.Name = "butRight";
      this.butRight.Size = new System.Drawing.Size(106, 46);
      this.butRight.TabIndex = 3;
      this.butRight.Text = "Right";
      this.butRight.MouseLeave += new System.EventHandler(this.butRight_MouseLeave);
      this.butRight.MouseMove += new System.Windows.Forms.MouseEventHandler(this.butRight_MouseMove);
      this.butRight.Click += new System.EventHandler(this.butRight_Click);
      // 
      // butCancel
      // 
      this.butCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.butCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
      this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.butCancel.Image = global::TorteNor.Properties.Resources.Cancel32;
      this.butCancel.Location = new System.Drawing.Point(424, 38);
      this.butCancel.Name = "butCancel";
      this.butCancel.Size = new System.Drawing.Size(106, 46);
      this.butCancel.TabIndex = 4;
      this.butCancel.Text = "Cancel";
      // 
      // labLeftPath
      // 
      this.labLeftPath.AutoSize = true;
      this.labLeftPath.ForeColor = System.Drawing.Color.Red;
      this.labLeftPath.Location = new System.Drawing.Point(12, 105);
      this.labLeftPath.Name = "labLeftPath";
      this.labLeftPath.Size = new System.Drawing.Size(47, 13);
      this.labLeftPath.TabIndex = 5;
      this.labLeftPath.Text = "Left path";
      // 
      // labRightPath
      // 
      this.labRightPath.AutoSize = true;
      this.labRightPath.ForeColor = System.Drawing.Color.Green;
      this.labRightPath.Location = new System.Drawing.Point(12, 135);
      this.labRightPath.Name = "labRightPath";
      this.labRightPath.Size = new System.Drawing.Size(54, 13);
      this.labRightPath.TabIndex = 6;
      this.labRightPath.Text = "Right path";
      // 
      // labPrompt
      // 
      this.labPrompt.AutoSize = true;
      this.labPrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labPrompt.Location = new System.Drawing.Point(12, 9);
      this.labPrompt.Name = "labPrompt";
      this.labPrompt.Size = new System.Drawing.Size(159, 13);
      this.labPrompt.TabIndex = 7;
      this.labPrompt.Text = "Select the side to use";
      // 
      // SideForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.butCancel;
      this.ClientSize = new System.Drawing.Size(542, 166);
      this.Controls.Add(this.labPrompt);
      this.Controls.Add(this.labRightPath);
      this.Controls.Add(this.labLeftPath);
      this.Controls.Add(this.butCancel);
      this.Controls.Add(this.butRight);
      this.Controls.Add(this.butBoth);
      this.Controls.Add(this.butLeft);
      this.Location = new System.Drawing.Point(0, 0);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SideForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Select Side";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private TORTALIX.DotNetBar.AdvancedButtonX butLeft;
    private TORTALIX.DotNetBar.AdvancedButtonX butBoth;
    private TORTALIX.DotNetBar.AdvancedButtonX butRight;
    private TORTALIX.DotNetBar.AdvancedButtonX butCancel;
    private TORTALIX.WinControls.AdvancedLabel labLeftPath;
    private TORTALIX.WinControls.AdvancedLabel labRightPath;
    private TORTALIX.WinControls.AdvancedLabel labPrompt;
  }
}
