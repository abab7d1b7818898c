namespace TorteNor
{
  partial class FilePatternsForm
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
      this.labFolderExcludePatterns = new TORTALIX.WinControls.AdvancedLabel();
      this.labFileExcludePatterns = new TORTALIX.WinControls.AdvancedLabel();
      this.labFolderIncludePatterns = new TORTALIX.WinControls.AdvancedLabel();
      this.labFileIncludePatterns = new TORTALIX.WinControls.AdvancedLabel();
      this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
      this.txtFolderExcludePatterns = new TORTALIX.WinControls.AdvancedTextBox();
      this.txtFileExcludePatterns = new TORTALIX.WinControls.AdvancedTextBox();
      this.txtFolderIncludePatterns = new TORTALIX.WinControls.AdvancedTextBox();
      this.txtFileIncludePatterns = new TORTALIX.WinControls.AdvancedTextBox();
      this.butOk = new TORTALIX.WinControls.AdvancedButton();
      this.butCancel = new TORTALIX.WinControls.AdvancedButton();
      this.butHelp = new TORTALIX.WinControls.AdvancedButton();
      this.chkIncludeHiddenItems = new TORTALIX.WinControls.AdvancedCheckBox();
      this.chkIncludeSystemItems = new TORTALIX.WinControls.AdvancedCheckBox();
      this.chkOnlyItemsReadyForArchiving = new TORTALIX.WinControls.AdvancedCheckBox();
      this.SuspendLayout();
      // 
      // labFolderExcludePatterns
      // 
      this.labFolderExcludePatterns.AutoSize = true;
      this.labFolderExcludePatterns.Location = new System.Drawing.Point(333, 201);
      this.labFolderExcludePatterns.Name = "labFolderExcludePatterns";
      this.labFolderExcludePatterns.Size = new System.Drawing.Size(117, 13);
      this.labFolderExcludePatterns.TabIndex = 17;
      this.labFolderExcludePatterns.Text = "Folder exclude patterns";
      // 
      // labFileExcludePatterns
      // 
      this.labFileExcludePatterns.AutoSize = true;
      this.labFileExcludePatterns.Location = new System.Drawing.Point(12, 201);
      this.labFileExcludePatterns.Name = "labFileExcludePatterns";
      this.labFileExcludePatterns.Size = new System.Drawing.Size(104, 13);
      this.labFileExcludePatterns.TabIndex = 16;
      this.labFileExcludePatterns.Text = "File exclude patterns";
      // 
      // labFolderIncludePatterns
      // 
      this.labFolderIncludePatterns.AutoSize = true;
      this.labFolderIncludePatterns.Location = new System.Drawing.Point(333, 47);
      this.labFolderIncludePatterns.Name = "labFolderIncludePatterns";
      this.labFolderIncludePatterns.Size = new System.Drawing.Size(114, 13);
      this.labFolderIncludePatterns.TabIndex = 15;
      this.labFolderIncludePatterns.Text = "Folder include patterns";
      // 
      // labFileIncludePatterns
      // 
      this.labFileIncludePatterns.AutoSize = true;
      this.labFileIncludePatterns.Location = new System.Drawing.Point(12, 47);
      this.labFileIncludePatterns.Name = "labFileIncludePatterns";
      this.labFileIncludePatterns.Size = new System.Drawing.Size(101, 13);
      this.labFileIncludePatterns.TabIndex = 14;
      this.labFileIncludePatterns.Text = "File include patterns";
      // 
      // advancedLabel1
      // 
      this.advancedLabel1.Location = new System.Drawing.Point(12, 9);
      this.advancedLabel1.Name = "advancedLabel1";
      this.advancedLabel1.Size = new System.Drawing.Size(581, 36);
      this.advancedLabel1.TabIndex = 13;
      this.advancedLabel1.Text = "Enter one pattern per line.";
      // 
      // txtFolderExcludePatterns
      // 
      this.txtFolderExcludePatterns.AcceptsReturn = true;
      this.txtFolderExcludePatterns.Location = new System.Drawing.Point(333, 217);
      this.txtFolderExcludePatterns.Multiline = true;
      this.txtFolderExcludePatterns.Name = "txtFolderExcludePatterns";
      this.txtFolderExcludePatterns.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.txtFolderExcludePatterns.Size = new System.Drawing.Size(260, 115);
      this.txtFolderExcludePatterns.TabIndex = 3;
      // 
      // txtFileExcludePatterns
      // 
      this.txtFileExcludePatterns.AcceptsReturn = true;
      this.txtFileExcludePatterns.Location = new System.Drawing.Point(12, 217);
      this.txtFileExcludePatterns.Multiline = true;
      this.txtFileExcludePatterns.Name = "txtFileExcludePatterns";
      this.txtFileExcludePatterns.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.txtFileExcludePatterns.Size = new System.Drawing.Size(260, 115);
      this.txtFileExcludePatterns.TabIndex = 2;
      // 
      // txtFolderIncludePatterns
      // 
      this.txtFolderIncludePatterns.AcceptsReturn = true;
      this.txtFolderIncludePatterns.Location = new System.Drawing.Point(333, 63);
      this.txtFolderIncludePatterns.Multiline = true;
      this.txtFolderIncludePatterns.Name = "txtFolderIncludePatterns";
      this.txtFolderIncludePatterns.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.txtFolderIncludePatterns.Size = new System.Drawing.Size(260, 115);
      this.txtFolderIncludePatterns.TabIndex = 1;
      // 
      // txtFileIncludePatterns
      // 
      this.txtFileIncludePatterns.AcceptsReturn = true;
      this.txtFileIncludePatterns.Location = new System.Drawing.Point(12, 63);
      this.txtFileIncludePatterns.Multiline = true;
      this.txtFileIncludePatterns.Name = "txtFileIncludePatterns";
      this.txtFileIncludePatterns.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.txtFileIncludePatterns.Size = new System.Drawing.Size(260, 115);
      this.txtFileIncludePatterns.TabIndex = 0;
      // 
      // butOk
      // 
      this.butOk.Location = new System.Drawing.Point(359, 383);
      this.butOk.Name = "butOk";
      this.butOk.Size = new System.Drawing.Size(75, 23);
      this.butOk.TabIndex = 7;
      this.butOk.Text = "OK";
      this.butOk.Click += new System.EventHandler(this.butOk_Click);
      // 
      // butCancel
      // 
      this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.butCancel.Location = new System.Drawing.Point(440, 383);
      this.butCancel.Name = "butCancel";
      this.butCancel.Size = new System.Drawing.Size(75, 23);
      this.butCancel.TabIndex = 8;
      this.butCancel.Text = "Cancel";
      // 
      // butHelp
      // 
      this.butHelp.Location = new System.Drawing.Point(521, 383);
      this.butHelp.Name = "butHelp";
      this.butHelp.Size = new System.Drawing.Size(75, 23);
      this.butHelp.TabIndex = 9;
      this.butHelp.Text = "Help";
      this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
      // 
      // chkIncludeHiddenItems
      // 
      this.chkIncludeHiddenItems.AutoSize = true;
      this.chkIncludeHiddenItems.Location = new System.Drawing.Point(12, 350);
      this.chkIncludeHiddenItems.Name = "chkIncludeHiddenItems";
      this.chkIncludeHiddenItems.Size = new System.Drawing.Size(123, 17);
      this.chkIncludeHiddenItems.TabIndex = 4;
      this.chkIncludeHiddenItems.Text = "Include hidden items";
      // 
      // chkIncludeSystemItems
      // 
      this.chkIncludeSystemItems.AutoSize = true;
      this.chkIncludeSystemItems.Location = new System.Drawing.Point(149, 350);
      this.chkIncludeSystemItems.Name = "chkIncludeSystemItems";
      this.chkIncludeSystemItems.Size = new System.Drawing.Size(123, 17);
      this.chkIncludeSystemItems.TabIndex = 5;
      this.chkIncludeSystemItems.Text = "Include system items";
      // 
      // chkOnlyItemsReadyForArchiving
      // 
      this.chkOnlyItemsReadyForArchiving.AutoSize = true;
      this.chkOnlyItemsReadyForArchiving.Location = new System.Drawing.Point(333, 350);
      this.chkOnlyItemsReadyForArchiving.Name = "chkOnlyItemsReadyForArchiving";
      this.chkOnlyItemsReadyForArchiving.Size = new System.Drawing.Size(253, 17);
      this.chkOnlyItemsReadyForArchiving.TabIndex = 6;
      this.chkOnlyItemsReadyForArchiving.Text = "Only items ready for archiving";
      // 
      // FilePatternsForm
      // 
      this.AcceptButton = this.butOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.butCancel;
      this.ClientSize = new System.Drawing.Size(608, 418);
      this.Controls.Add(this.chkOnlyItemsReadyForArchiving);
      this.Controls.Add(this.chkIncludeSystemItems);
      this.Controls.Add(this.chkIncludeHiddenItems);
      this.Controls.Add(this.butHelp);
      this.Controls.Add(this.butCancel);
      this.Controls.Add(this.butOk);
      this.Controls.Add(this.labFolderExcludePatterns);
      this.Controls.Add(this.labFileExcludePatterns);
      this.Controls.Add(this.labFolderIncludePatterns);
      this.Controls.Add(this.labFileIncludePatterns);
      this.Controls.Add(this.advancedLabel1);
      this.Controls.Add(this.txtFolderExcludePatterns);
      this.Controls.Add(this.txtFileExcludePatterns);
      this.Controls.Add(this.txtFolderIncludePatterns);
      this.Controls.Add(this.txtFileIncludePatterns);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Location = new System.Drawing.Point(0, 0);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FilePatternsForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "File Patterns";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private TORTALIX.WinControls.AdvancedLabel labFolderExcludePatterns;
    private TORTALIX.WinControls.AdvancedLabel labFileExcludePatterns;
    private TORTALIX.WinControls.AdvancedLabel labFolderIncludePatterns;
    private TORTALIX.WinControls.AdvancedLabel labFileIncludePatterns;
    private TORTALIX.WinControls.AdvancedLabel advancedLabel1;
    private TORTALIX.WinControls.AdvancedTextBox txtFolderExcludePatterns;
    private TORTALIX.WinControls.AdvancedTextBox txtFileExcludePatterns;
    private TORTALIX.WinControls.AdvancedTextBox txtFolderIncludePatterns;
    private TORTALIX.WinControls.AdvancedTextBox txtFileIncludePatterns;
    private TORTALIX.WinControls.AdvancedButton butOk;
    private TORTALIX.WinControls.AdvancedButton butCancel;
    private TORTALIX.WinControls.AdvancedButton butHelp;
    private TORTALIX.WinControls.AdvancedCheckBox chkIncludeHiddenItems;
    private TORTALIX.WinControls.AdvancedCheckBox chkIncludeSystemItems;
    private TORTALIX.WinControls.AdvancedCheckBox chkOnlyItemsReadyForArchiving;
  }
}
