namespace TorteNor
{
  partial class FileSystemFTPAdvancedForm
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

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.labSendBufferSize = new TORTALIX.WinControls.AdvancedLabel();
      this.numSendBufferSize = new TORTALIX.WinControls.AdvancedNumericUpDown();
      this.labReceiveBufferSize = new TORTALIX.WinControls.AdvancedLabel();
      this.numReceiveBufferSize = new TORTALIX.WinControls.AdvancedNumericUpDown();
      this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
      this.butOK = new TORTALIX.WinControls.AdvancedButton();
      this.butCancel = new TORTALIX.WinControls.AdvancedButton();
      ((System.ComponentModel.ISupportInitialize)(this.numSendBufferSize)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numReceiveBufferSize)).BeginInit();
      this.SuspendLayout();
      // 
      // labSendBufferSize
      // 
      this.labSendBufferSize.AutoSize = true;
      this.labSendBufferSize.Location = new System.Drawing.Point(90, 57);
      this.labSendBufferSize.Name = "labSendBufferSize";
      this.labSendBufferSize.Size = new System.Drawing.Size(83, 13);
      this.labSendBufferSize.TabIndex = 38;
      this.labSendBufferSize.Text = "Send Buffer Size";
      // 
      // numSendBufferSize
      // 
      this.numSendBufferSize.Location = new System.Drawing.Point(179, 53);
      this.numSendBufferSize.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
      this.numSendBufferSize.Minimum = new decimal(new int[] {
            256,
            0,
            0,
            0});
      this.numSendBufferSize.Name = "numSendBufferSize";
      this.numSendBufferSize.Size = new System.Drawing.Size(79, 20);
      this.numSendBufferSize.TabIndex = 37;
      this.numSendBufferSize.Value = new decimal(new int[] {
            4096,
            0,
            0,
            0});
      // 
      // labReceiveBufferSize
      // 
      this.labReceiveBufferSize.AutoSize = true;
      this.labReceiveBufferSize.Location = new System.Drawing.Point(75, 92);
      this.labReceiveBufferSize.Name = "labReceiveBufferSize";
      this.labReceiveBufferSize.Size = new System.Drawing.Size(98, 13);
      this.labReceiveBufferSize.TabIndex = 40;
      this.labReceiveBufferSize.Text = "Receive Buffer Size";
      // 
      // numReceiveBufferSize
      // 
      this.numReceiveBufferSize.Location = new System.Drawing.Point(179, 88);
      this.numReceiveBufferSize.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
      this.numReceiveBufferSize.Minimum = new decimal(new int[] {
            256,
            0,
            0,
            0});
      this.numReceiveBufferSize.Name = "numReceiveBufferSize";
      this.numReceiveBufferSize.Size = new System.Drawing.Size(79, 20);
      this.numReceiveBufferSize.TabIndex = 39;
      this.numReceiveBufferSize.Value = new decimal(new int[] {
            4096,
            0,
            0,
            0});
      // 
      // advancedLabel1
      // 
      this.advancedLabel1.Location = new System.Drawing.Point(10, 12);
      this.advancedLabel1.Name = "advancedLabel1";
      this.advancedLabel1.Size = new System.Drawing.Size(391, 32);
      this.advancedLabel1.TabIndex = 41;
      this.advancedLabel1.Text = "Send and receive buffer size are only used for FTP connections and affect the data" +
          "-chunk size that is transferred between us and the server.";
      // 
      // butOK
      // 
      this.butOK.Location = new System.Drawing.Point(257, 171);
      this.butOK.Name = "butOK";
      this.butOK.Size = new System.Drawing.Size(75, 23);
      this.butOK.TabIndex = 42;
      this.butOK.Text = "OK";
      this.butOK.Click += new System.EventHandler(this.butOK_Click);
      // 
      // butCancel
      // 
      this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.butCancel.Location = new System.Drawing.Point(338, 171);
      this.butCancel.Name = "butCancel";
      this.butCancel.Size = new System.Drawing.Size(75, 23);
      this.butCancel.TabIndex = 43;
      this.butCancel.Text = "Cancel";
      // 
      // FileSystemFTPAdvancedForm
      // 
      this.AcceptButton = this.butOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.CancelButton = this.butCancel;
      this.ClientSize = new System.Drawing.Size(425, 206);
      this.Controls.Add(this.butCancel);
      this.Controls.Add(this.butOK);
      this.Controls.Add(this.advancedLabel1);
      this.Controls.Add(this.labReceiveBufferSize);
      this.Controls.Add(this.numReceiveBufferSize);
      this.Controls.Add(this.labSendBufferSize);
      this.Controls.Add(this.numSendBufferSize);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "FileSystemFTPAdvancedForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "FTP Advanced Options";
      ((System.ComponentModel.ISupportInitialize)(this.numSendBufferSize)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numReceiveBufferSize)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
    private TORTALIX.WinControls.AdvancedLabel labSendBufferSize;
    private TORTALIX.WinControls.AdvancedNumericUpDown numSendBufferSize;
    private TORTALIX.WinControls.AdvancedLabel labReceiveBufferSize;
    private TORTALIX.WinControls.AdvancedNumericUpDown numReceiveBufferSize;
    private TORTALIX.WinControls.AdvancedLabel advancedLabel1;
    private TORTALIX.WinControls.AdvancedButton butOK;
    private TORTALIX.WinControls.AdvancedButton butCancel;
  }
}
