  /*
   * Edits an EncryptTransformer with three checkboxes and two password pairs, one for file content
   * and one shared by file and folder names. SetupScreen copies the transformer's settings into
   * the controls. Each checkbox change calls SetOptions, and the OnSetOptions override enables a
   * password pair only while an option that uses it is checked. The Validation handlers report
   * length and mismatch errors only for pairs in use. SetupTransformerAndValidate rejects the case
   * where nothing is checked and asks the user to confirm weak or shared passwords. Only after all
   * of that does it write the flags and passwords back to Transformer.
   */
  using System;
  using System.Text;
  using System.IO;
  using System.Windows.Forms;
  using System.ComponentModel;
  using TORTALIX.General;
  using TORTALIX.WinControls;
  using TORTALIX.Cloud;

  namespace TorteNor
  {

  /// <summary>Screen for setting up a <see cref="LorneTor.EncryptTransformer" /></summary>
  public class TransformEncryptForm : TransformSetupBaseForm
  {
    private TORTALIX.WinControls.AdvancedLabel labTest;
    private TORTALIX.WinControls.AdvancedLabel labConfirmPassword;
    private TORTALIX.WinControls.AdvancedTextBox txtPassword;
    private TORTALIX.WinControls.AdvancedTextBox txtConfirmPassword;
    private TORTALIX.WinControls.AdvancedCheckBox chkEncryptFileContent;
    private TORTALIX.WinControls.AdvancedCheckBox chkEncryptFileNames;
    private TORTALIX.WinControls.AdvancedCheckBox chkEncryptDirNames;
    private TORTALIX.WinControls.AdvancedLabel advancedLabel1;
    private TORTALIX.WinControls.AdvancedLabel advancedLabel2;
    private TORTALIX.WinControls.AdvancedTextBox txtConfirmNamePassword;
    private TORTALIX.WinControls.AdvancedTextBox txtNamePassword;
    private TORTALIX.WinControls.AdvancedLabel advancedLabel3;
    private TORTALIX.WinControls.AdvancedLabel advancedLabel4;
    private TORTALIX.WinControls.AdvancedLabel advancedLabel5;

    /// <summary>Required designer variable.</summary>
    private System.ComponentModel.IContainer components;

    public TransformEncryptForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Casts the base's SyncTransformer on every access, so the form works only when the
    /// transformer it was given is an EncryptTransformer.
    /// </summary>
    public LorneTor.EncryptTransformer Transformer { get { return (LorneTor.EncryptTransformer)SyncTransformer; } }

    protected override void SetupScreen()
    {
      txtPassword.Text = Transformer.Password;
      // The confirm boxes start with the stored value, so an unchanged password passes the match
      // checks without retyping.
      txtConfirmPassword.Text = Transformer.Password;
      txtNamePassword.Text = Transformer.NamePassword;
      txtConfirmNamePassword.Text = Transformer.NamePassword;
      chkEncryptFileContent.Checked = Transformer.EncryptFileContent;
      chkEncryptFileNames.Checked = Transformer.EncryptFileNames;
      chkEncryptDirNames.Checked = Transformer.EncryptDirNames;
    }

    protected override void OnSetOptions()
    {
      base.OnSetOptions();
      txtPassword.Enabled = txtConfirmPassword.Enabled = chkEncryptFileContent.Checked;
      // One name password serves both file names and folder names, so this pair is enabled when
      // either box is checked.
      txtNamePassword.Enabled = txtConfirmNamePassword.Enabled = chkEncryptFileNames.Checked || chkEncryptDirNames.Checked;
    }

    private void txtPassword_Validation(object Sender, ValidationEventArgs e)
    {
      // Requires at least 8 characters, and only while content encryption is on; for example,
      // "abc1234" (7 characters) fails.
      if (chkEncryptFileContent.Checked && txtPassword.Text.Length < 8)
        e.ErrorMessage = "Password must be at least 8 characters";
    }

    private void txtConfirmPassword_Validation(object Sender, ValidationEventArgs e)
    {
      if (chkEncryptFileContent.Checked && txtConfirmPassword.Text != txtPassword.Text)
        e.ErrorMessage = "Passwords must match";
    }

    private void txtNamePassword_Validation(object Sender, ValidationEventArgs e)
    {
      // The name checks are skipped when neither name option is checked, since that pair is then
      // disabled.
      if (chkEncryptFileNames.Checked || chkEncryptDirNames.Checked)
      {
        if (txtNamePassword.Text.Length < 8)
          e.ErrorMessage = "Password must be at least 8 characters";
      }
    }

    private void txtConfirmNamePassword_Validation(object Sender, ValidationEventArgs e)
    {
      if (chkEncryptFileNames.Checked || chkEncryptDirNames.Checked)
      {
        if (txtConfirmNamePassword.Text != txtNamePassword.Text)
          e.ErrorMessage = "Passwords must match";
      }
    }

    /// <summary>React to whether encrypt content is checked or not</summary>
    private void chkEncryptFileContent_CheckedChanged(object sender, EventArgs e)
    {
      SetOptions();
    }

    private void chkEncryptFileNames_CheckedChanged(object sender, EventArgs e)
    {
      SetOptions();
    }

    private void chkEncryptDirNames_CheckedChanged(object sender, EventArgs e)
    {
      SetOptions();
    }

    protected override bool SetupTransformerAndValidate()
    {
      // With nothing checked the transformer would do nothing, so the form refuses to save.
      if (!chkEncryptFileContent.Checked && !chkEncryptFileNames.Checked && !chkEncryptDirNames.Checked)
      {
        TORTALIX.WinControls.Prompt.Error("You must choose at least one option for encryption");
        return false;
      }

      // validate passwords
      string Message;
      if (chkEncryptFileContent.Checked)
      {
        // The strength check runs only when the text differs from the stored Password, so
        // reopening a form with an already accepted password does not prompt again. Confirm
        // defaults to false, and a refusal aborts the save.
        if (Transformer.Password != txtPassword.Text && !TORTALIX.General.PasswordTools.ValidatePasswordForLogonName(null, txtPassword.Text, out Message, 8) && !TORTALIX.WinControls.Prompt.Confirm($"File encryption {Message}{Environment.NewLine}{Environment.NewLine}Do you want to continue with this password?", false))
          return false;
      }

      if (chkEncryptFileNames.Checked || chkEncryptDirNames.Checked)
      {
        if (Transformer.NamePassword != txtNamePassword.Text && !TORTALIX.General.PasswordTools.ValidatePasswordForLogonName(null, txtNamePassword.Text, out Message, 8) && !TORTALIX.WinControls.Prompt.Confirm($"Name encryption {Message}{Environment.NewLine}{Environment.NewLine}Do you want to continue with this password?", false))
          return false;
      }

      if (chkEncryptFileContent.Checked)
      {
        if (chkEncryptFileNames.Checked || chkEncryptDirNames.Checked)
        {
          // This prompt appears only when content and names are both encrypted and both passwords
          // are the same text.
          if (txtPassword.Text == txtNamePassword.Text && !TORTALIX.WinControls.Prompt.Confirm($"The content and name password are the same. This is insecure if something has a known file name or structure, because adds more known plaintext to attack the password with.{Environment.NewLine}{Environment.NewLine}Do you want to continue with the same password?", false))
            return false;
        }
      }

      // The flags are written only after every prompt has passed, so an aborted save leaves the
      // transformer unchanged.
      Transformer.EncryptFileContent = chkEncryptFileContent.Checked;
      Transformer.EncryptFileNames = chkEncryptFileNames.Checked;
      Transformer.EncryptDirNames = chkEncryptDirNames.Checked;

      // Passwords for unchecked options are not overwritten; for example, unchecking content
      // encryption keeps the old Password on the transformer.
      if (Transformer.EncryptFileContent)
        Transformer.Password = txtPassword.Text;

      if (Transformer.EncryptFileNames || Transformer.EncryptDirNames)
        Transformer.NamePassword = txtNamePassword.Text;

      return true;
    }

    #region Component Designer generated code
    /// <summary>Clean up any resources being used.</summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>Required method for Designer support</summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransformEncryptForm));
      this.labTest = new TORTALIX.WinControls.AdvancedLabel();
      this.labConfirmPassword = new TORTALIX.WinControls.AdvancedLabel();
      this.txtPassword = new TORTALIX.WinControls.AdvancedTextBox();
      this.txtConfirmPassword = new TORTALIX.WinControls.AdvancedTextBox();
      this.chkEncryptFileContent = new TORTALIX.WinControls.AdvancedCheckBox();
      this.chkEncryptFileNames = new TORTALIX.WinControls.AdvancedCheckBox();
      this.chkEncryptDirNames = new TORTALIX.WinControls.AdvancedCheckBox();
      this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
      this.advancedLabel2 = new TORTALIX.WinControls.AdvancedLabel();
      this.txtConfirmNamePassword = new TORTALIX.WinControls.AdvancedTextBox();
      this.txtNamePassword = new TORTALIX.WinControls.AdvancedTextBox();
      this.advancedLabel3 = new TORTALIX.WinControls.AdvancedLabel();
      this.advancedLabel4 = new TORTALIX.WinControls.AdvancedLabel();
      this.advancedLabel5 = new TORTALIX.WinControls.AdvancedLabel();
      this.SuspendLayout();
      // 
      // labTest
      // 
      this.labTest.AutoSize = true;
      this.labTest.Location = new System.Drawing.Point(28, 168);
      this.labTest.Name = "labTest";
      this.labTest.Size = new System.Drawing.Size(144, 13);
      this.labTest.TabIndex = 0;
      this.labTest.Text = "File content password:";
      // 
      // labConfirmPassword
      // 
      this.labConfirmPassword.AutoSize = true;
      this.labConfirmPassword.Location = new System.Drawing.Point(82, 203);
      this.labConfirmPassword.Name = "labConfirmPassword";
      this.labConfirmPassword.Size = new System.Drawing.Size(90, 13);
      this.labConfirmPassword.TabIndex = 1;
      this.labConfirmPassword.Text = "Confirm password:";
      // 
      // txtPassword
      // 
      this.txtPassword.Location = new System.Drawing.Point(178, 164);
      this.txtPassword.Name = "txtPassword";
      this.txtPassword.PasswordChar = '*';
      this.txtPassword.Required = true;
      this.txtPassword.Size = new System.Drawing.Size(177, 20);
      this.txtPassword.TabIndex = 2;
      this.txtPassword.Validation += new TORTALIX.General.ValidationEventHandler(this.txtPassword_Validation);
      // 
      // txtConfirmPassword
      // 
      this.txtConfirmPassword.Location = new System.Drawing.Point(178, 199);
      this.txtConfirmPassword.Name = "txtConfirmPassword";
      this.txtConfirmPassword.PasswordChar = '*';
      this.txtConfirmPassword.Required = true;
      this.txtConfirmPassword.Size = new System.Drawing.Size(177, 20);
      this.txtConfirmPassword.TabIndex = 3;
      this.txtConfirmPassword.Validation += new TORTALIX.General.ValidationEventHandler(this.txtConfirmPassword_Validation);
      // 
      // chkEncryptFileContent
      // 
      this.chkEncryptFileContent.AutoSize = true;
      this.chkEncryptFileContent.Location = new System.Drawing.Point(178, 141);
      this.chkEncryptFileContent.Name = "chkEncryptFileContent";
      this.chkEncryptFileContent.Size = new System.Drawing.Size(117, 17);
      this.chkEncryptFileContent.TabIndex = 4;
      this.chkEncryptFileContent.Text = "Encrypt file content";
      this.chkEncryptFileContent.CheckedChanged += new System.EventHandler(this.chkEncryptFileContent_CheckedChanged);
      // 
      // chkEncryptFileNames
      // 
      this.chkEncryptFileNames.AutoSize = true;
      this.chkEncryptFileNames.Location = new System.Drawing.Point(545, 118);
      this.chkEncryptFileNames.Name = "chkEncryptFileNames";
      this.chkEncryptFileNames.Size = new System.Drawing.Size(112, 17);
      this.chkEncryptFileNames.TabIndex = 5;
      this.chkEncryptFileNames.Text = "Encrypt file names";
      this.chkEncryptFileNames.CheckedChanged += new System.EventHandler(this.chkEncryptFileNames_CheckedChanged);
      // 
      // chkEncryptDirNames
      // 
      this.chkEncryptDirNames.AutoSize = true;
      this.chkEncryptDirNames.Location = new System.Drawing.Point(545, 141);
      this.chkEncryptDirNames.Name = "chkEncryptDirNames";
      this.chkEncryptDirNames.Size = new System.Drawing.Size(125, 17);
      this.chkEncryptDirNames.TabIndex = 6;
      this.chkEncryptDirNames.Text = "Encrypt folder names";
      this.chkEncryptDirNames.CheckedChanged += new System.EventHandler(this.chkEncryptDirNames_CheckedChanged);
      // 
      // advancedLabel1
      // 
      this.advancedLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.advancedLabel1.Location = new System.Drawing.Point(12, 9);
      this.advancedLabel1.Name = "advancedLabel1";
      this.advancedLabel1.Size = new System.Drawing.Size(710, 23);
      this.advancedLabel1.TabIndex = 7;
      this.advancedLabel1.Text = "Encrypts the content and/or the names of files and folders as they are written to the destination.";
      // 
      // advancedLabel2
      // 
      this.advancedLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.advancedLabel2.ForeColor = System.Drawing.Color.Red;
      this.advancedLabel2.Location = new System.Drawing.Point(12, 44);
      this.advancedLabel2.Name = "advancedLabel2";
      this.advancedLabel2.Size = new System.Drawing.Size(710, 35);
      this.advancedLabel2.TabIndex = 8;
      this.advancedLabel2.Text = resources.GetString("advancedLabel2.Text");
      // 
      // txtConfirmNamePassword
      // 
      this.txtConfirmNamePassword.Location = new System.Drawing.Point(545, 199);
      this.txtConfirmNamePassword.Name = "txtConfirmNamePassword";
      this.txtConfirmNamePassword.PasswordChar = '*';
      this.txtConfirmNamePassword.Required = true;
      this.txtConfirmNamePassword.Size = new System.Drawing.Size(177, 20);
      this.txtConfirmNamePassword.TabIndex = 12;
      this.txtConfirmNamePassword.Validation += new TORTALIX.General.ValidationEventHandler(this.txtConfirmNamePassword_Validation);
      // 
      // txtNamePassword
      // 
      this.txtNamePassword.Location = new System.Drawing.Point(545, 164);
      this.txtNamePassword.Name = "txtNamePassword";
      this.txtNamePassword.PasswordChar = '*';
      this.txtNamePassword.Required = true;
      this.txtNamePassword.Size = new System.Drawing.Size(177, 20);
      this.txtNamePassword.TabIndex = 11;
      this.txtNamePassword.Validation += new TORTALIX.General.ValidationEventHandler(this.txtNamePassword_Validation);
      // 
      // advancedLabel3
      // 
      this.advancedLabel3.AutoSize = true;
      this.advancedLabel3.Location = new System.Drawing.Point(449, 203);
      this.advancedLabel3.Name = "advancedLabel3";
      this.advancedLabel3.Size = new System.Drawing.Size(90, 13);
      this.advancedLabel3.TabIndex = 10;
      this.advancedLabel3.Text = "Confirm password:";
      // 
      // advancedLabel4
      // 
      this.advancedLabel4.AutoSize = true;
      this.advancedLabel4.Location = new System.Drawing.Point(399, 168);
      this.advancedLabel4.Name = "advancedLabel4";
      this.advancedLabel4.Size = new System.Drawing.Size(140, 13);
      this.advancedLabel4.TabIndex = 9;
      this.advancedLabel4.Text = "File and folder name password:";
      // 
      // advancedLabel5
      // 
      this.advancedLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.advancedLabel5.ForeColor = System.Drawing.Color.Red;
      this.advancedLabel5.Location = new System.Drawing.Point(12, 79);
      this.advancedLabel5.Name = "advancedLabel5";
      this.advancedLabel5.Size = new System.Drawing.Size(710, 35);
      this.advancedLabel5.TabIndex = 13;
      this.advancedLabel5.Text = "If the passwords are lost there is no way to recover the encrypted files.";
      // 
      // TransformEncryptForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.ClientSize = new System.Drawing.Size(734, 266);
      this.Controls.Add(this.advancedLabel5);
      this.Controls.Add(this.txtConfirmNamePassword);
      this.Controls.Add(this.txtNamePassword);
      this.Controls.Add(this.advancedLabel3);
      this.Controls.Add(this.advancedLabel4);
      this.Controls.Add(this.advancedLabel2);
      this.Controls.Add(this.advancedLabel1);
      this.Controls.Add(this.chkEncryptDirNames);
      this.Controls.Add(this.chkEncryptFileNames);
      this.Controls.Add(this.chkEncryptFileContent);
      this.Controls.Add(this.txtConfirmPassword);
      this.Controls.Add(this.txtPassword);
      this.Controls.Add(this.labConfirmPassword);
      this.Controls.Add(this.labTest);
      this.Location = new System.Drawing.Point(0, 0);
      this.Name = "TransformEncryptForm";
      this.Text = "Encrypt Transform";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }

  }
