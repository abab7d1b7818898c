namespace TORTALIX.Company
{
  partial class AboutForm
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
      TORTALIX.General.ShapeAttributes shapeAttributes1 = new TORTALIX.General.ShapeAttributes();
      this.labProductName = new TORTALIX.WinControls.AdvancedLabel();
      this.labVersion = new TORTALIX.WinControls.AdvancedLabel();
      this.labCopyright = new TORTALIX.WinControls.AdvancedLabel();
      this.butOk = new TORTALIX.WinControls.AdvancedButton();
      this.labCompanyName = new TORTALIX.WinControls.AdvancedLabel();
      this.lnkWebSite = new TORTALIX.WinControls.AdvancedLinkLabel();
      this.lnkSupportEmail = new TORTALIX.WinControls.AdvancedLinkLabel();
      this.labLicense = new TORTALIX.WinControls.AdvancedLabel();
      this.advancedShape1 = new TORTALIX.WinControls.AdvancedShape();
      this.labDetails = new TORTALIX.WinControls.AdvancedLabel();
      this.butBuyNow = new TORTALIX.WinControls.AdvancedButton();
      this.butRegister = new TORTALIX.WinControls.AdvancedButton();
      this.pbLogo = new TORTALIX.WinControls.AdvancedPictureBox();
      this.pbIcon = new TORTALIX.WinControls.AdvancedPictureBox();
      this.labLoading = new TORTALIX.WinControls.AdvancedLabel();
      this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
      this.lnkLicenseAgreement = new TORTALIX.WinControls.AdvancedLinkLabel();
      this.butSystemInfo = new TORTALIX.WinControls.AdvancedButton();
      this.lnkPrivacyPolicy = new TORTALIX.WinControls.AdvancedLinkLabel();
      ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).BeginInit();
      this.SuspendLayout();
      // 
      // labProductName
      // 
      this.labProductName.AutoSize = true;
      this.labProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labProductName.Location = new System.Drawing.Point(126, 9);
      this.labProductName.Name = "labProductName";
      this.labProductName.Size = new System.Drawing.Size(167, 29);
      this.labProductName.TabIndex = 2;
      this.labProductName.Text = "Product Name";
      // 
      // labVersion
      // 
      this.labVersion.AutoSize = true;
      this.labVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labVersion.Location = new System.Drawing.Point(130, 45);
      this.labVersion.Name = "labVersion";
      this.labVersion.Size = new System.Drawing.Size(48, 15);
      this.labVersion.TabIndex = 3;
      this.labVersion.Text = "Version";
      // 
      // labCopyright
      // 
      this.labCopyright.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.labCopyright.Location = new System.Drawing.Point(12, 353);
      this.labCopyright.Name = "labCopyright";
      this.labCopyright.Size = new System.Drawing.Size(367, 23);
      this.labCopyright.TabIndex = 4;
      this.labCopyright.Text = "Copyright";
      this.labCopyright.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // butOk
      // 
      this.butOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.butOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.butOk.Location = new System.Drawing.Point(304, 375);
      this.butOk.Name = "butOk";
      this.butOk.Size = new System.Drawing.Size(75, 23);
      this.butOk.TabIndex = 5;
      this.butOk.Text = "OK";
      this.butOk.Click += new System.EventHandler(this.butOk_Click);
      // 
      // labCompanyName
      // 
      this.labCompanyName.AutoSize = true;
      this.labCompanyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labCompanyName.Location = new System.Drawing.Point(126, 200);
      this.labCompanyName.Name = "labCompanyName";
      this.labCompanyName.Size = new System.Drawing.Size(158, 29);
      this.labCompanyName.TabIndex = 6;
      this.labCompanyName.Text = "TORTALIX Software";
      // 
      // lnkWebSite
      // 
      this.lnkWebSite.AutoSize = true;
      this.lnkWebSite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lnkWebSite.Location = new System.Drawing.Point(130, 240);
      this.lnkWebSite.Name = "lnkWebSite";
      this.lnkWebSite.Size = new System.Drawing.Size(61, 16);
      this.lnkWebSite.TabIndex = 7;
      this.lnkWebSite.TabStop = true;
      this.lnkWebSite.Text = "Web site";
      this.lnkWebSite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkWebSite_LinkClicked);
      // 
      // lnkSupportEmail
      // 
      this.lnkSupportEmail.AutoSize = true;
      this.lnkSupportEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lnkSupportEmail.Location = new System.Drawing.Point(130, 269);
      this.lnkSupportEmail.Name = "lnkSupportEmail";
      this.lnkSupportEmail.Size = new System.Drawing.Size(91, 16);
      this.lnkSupportEmail.TabIndex = 8;
      this.lnkSupportEmail.TabStop = true;
      this.lnkSupportEmail.Text = "Support email";
      this.lnkSupportEmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSupportEmail_LinkClicked);
      // 
      // labLicense
      // 
      this.labLicense.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.labLicense.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labLicense.Location = new System.Drawing.Point(130, 75);
      this.labLicense.Name = "labLicense";
      this.labLicense.Size = new System.Drawing.Size(249, 64);
      this.labLicense.TabIndex = 9;
      this.labLicense.Text = "License";
      // 
      // advancedShape1
      // 
      this.advancedShape1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.advancedShape1.Location = new System.Drawing.Point(12, 181);
      this.advancedShape1.Name = "advancedShape1";
      shapeAttributes1.Shape = TORTALIX.General.ShapeType.LineTop;
      this.advancedShape1.ShapeAttributes = shapeAttributes1;
      this.advancedShape1.Size = new System.Drawing.Size(367, 19);
      this.advancedShape1.TabIndex = 10;
      this.advancedShape1.Text = "advancedShape1";
      // 
      // labDetails
      // 
      this.labDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.labDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labDetails.Location = new System.Drawing.Point(130, 143);
      this.labDetails.Name = "labDetails";
      this.labDetails.Size = new System.Drawing.Size(249, 35);
      this.labDetails.TabIndex = 11;
      this.labDetails.Text = "Details";
      // 
      // butBuyNow
      // 
      this.butBuyNow.Location = new System.Drawing.Point(12, 116);
      this.butBuyNow.Name = "butBuyNow";
      this.butBuyNow.Size = new System.Drawing.Size(96, 23);
      this.butBuyNow.TabIndex = 12;
      this.butBuyNow.Text = "Get License";
      this.butBuyNow.Click += new System.EventHandler(this.butBuyNow_Click);
      // 
      // butRegister
      // 
      this.butRegister.Image = global::TORTALIX.Company.Properties.Resources.License16;
      this.butRegister.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.butRegister.Location = new System.Drawing.Point(12, 145);
      this.butRegister.Name = "butRegister";
      this.butRegister.Size = new System.Drawing.Size(96, 23);
      this.butRegister.TabIndex = 13;
      this.butRegister.Text = "Register";
      this.butRegister.Click += new System.EventHandler(this.butRegister_Click);
      // 
      // pbLogo
      // 
      this.pbLogo.AutoZoomIfLarger = false;
      this.pbLogo.Image = global::TORTALIX.Company.Properties.Resources.Logo96;
      this.pbLogo.Location = new System.Drawing.Point(12, 200);
      this.pbLogo.Name = "pbLogo";
      this.pbLogo.Size = new System.Drawing.Size(96, 96);
      this.pbLogo.TabIndex = 1;
      this.pbLogo.TabStop = false;
      // 
      // pbIcon
      // 
      this.pbIcon.AutoZoomIfLarger = false;
      this.pbIcon.Image = null;
      this.pbIcon.Location = new System.Drawing.Point(12, 12);
      this.pbIcon.Name = "pbIcon";
      this.pbIcon.Size = new System.Drawing.Size(96, 96);
      this.pbIcon.TabIndex = 0;
      this.pbIcon.TabStop = false;
      // 
      // labLoading
      // 
      this.labLoading.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.labLoading.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labLoading.Location = new System.Drawing.Point(12, 378);
      this.labLoading.Name = "labLoading";
      this.labLoading.Size = new System.Drawing.Size(367, 23);
      this.labLoading.TabIndex = 14;
      this.labLoading.Text = "Loading ...";
      this.labLoading.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // advancedLabel1
      // 
      this.advancedLabel1.AutoSize = true;
      this.advancedLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.advancedLabel1.Location = new System.Drawing.Point(20, 308);
      this.advancedLabel1.Name = "advancedLabel1";
      this.advancedLabel1.Size = new System.Drawing.Size(250, 13);
      this.advancedLabel1.TabIndex = 15;
      this.advancedLabel1.Text = "By using this software you must accept the";
      // 
      // lnkLicenseAgreement
      // 
      this.lnkLicenseAgreement.AutoSize = true;
      this.lnkLicenseAgreement.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lnkLicenseAgreement.Location = new System.Drawing.Point(270, 307);
      this.lnkLicenseAgreement.Name = "lnkLicenseAgreement";
      this.lnkLicenseAgreement.Size = new System.Drawing.Size(93, 13);
      this.lnkLicenseAgreement.TabIndex = 16;
      this.lnkLicenseAgreement.TabStop = true;
      this.lnkLicenseAgreement.Text = "license agreement";
      this.lnkLicenseAgreement.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLicenseAgreement_LinkClicked);
      // 
      // butSystemInfo
      // 
      this.butSystemInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.butSystemInfo.Location = new System.Drawing.Point(12, 375);
      this.butSystemInfo.Name = "butSystemInfo";
      this.butSystemInfo.Size = new System.Drawing.Size(96, 23);
      this.butSystemInfo.TabIndex = 17;
      this.butSystemInfo.Text = "System info";
      this.butSystemInfo.Click += new System.EventHandler(this.butSystemInfo_Click);
      this.butSystemInfo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.butSystemInfo_MouseUp);
      // 
      // lnkPrivacyPolicy
      // 
      this.lnkPrivacyPolicy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lnkPrivacyPolicy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lnkPrivacyPolicy.Location = new System.Drawing.Point(12, 330);
      this.lnkPrivacyPolicy.Name = "lnkPrivacyPolicy";
      this.lnkPrivacyPolicy.Size = new System.Drawing.Size(367, 19);
      this.lnkPrivacyPolicy.TabIndex = 18;
      this.lnkPrivacyPolicy.TabStop = true;
      this.lnkPrivacyPolicy.Text = "Privacy policy";
      this.lnkPrivacyPolicy.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.lnkPrivacyPolicy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPrivacyPolicy_LinkClicked);
      // 
      // AboutForm
      // 
      this.AcceptButton = this.butOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.CancelButton = this.butOk;
      this.ClientSize = new System.Drawing.Size(391, 410);
      this.Controls.Add(this.lnkPrivacyPolicy);
      this.Controls.Add(this.butSystemInfo);
      this.Controls.Add(this.lnkLicenseAgreement);
      this.Controls.Add(this.advancedLabel1);
      this.Controls.Add(this.labLoading);
      this.Controls.Add(this.butRegister);
      this.Controls.Add(this.butBuyNow);
      this.Controls.Add(this.labDetails);
      this.Controls.Add(this.advancedShape1);
      this.Controls.Add(this.labLicense);
      this.Controls.Add(this.lnkSupportEmail);
      this.Controls.Add(this.lnkWebSite);
      this.Controls.Add(this.labCompanyName);
      this.Controls.Add(this.butOk);
      this.Controls.Add(this.labCopyright);
      this.Controls.Add(this.labVersion);
      this.Controls.Add(this.labProductName);
      this.Controls.Add(this.pbLogo);
      this.Controls.Add(this.pbIcon);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Location = new System.Drawing.Point(0, 0);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AboutForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "About";
      ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private TORTALIX.WinControls.AdvancedPictureBox pbIcon;
    private TORTALIX.WinControls.AdvancedPictureBox pbLogo;
    private TORTALIX.WinControls.AdvancedLabel labProductName;
    private TORTALIX.WinControls.AdvancedLabel labVersion;
    private TORTALIX.WinControls.AdvancedLabel labCopyright;
    private TORTALIX.WinControls.AdvancedButton butOk;
    private TORTALIX.WinControls.AdvancedLabel labCompanyName;
    private TORTALIX.WinControls.AdvancedLinkLabel lnkWebSite;
    private TORTALIX.WinControls.AdvancedLinkLabel lnkSupportEmail;
    private TORTALIX.WinControls.AdvancedLabel labLicense;
    private TORTALIX.WinControls.AdvancedShape advancedShape1;
    private TORTALIX.WinControls.AdvancedLabel labDetails;
    private TORTALIX.WinControls.AdvancedButton butBuyNow;
    private TORTALIX.WinControls.AdvancedButton butRegister;
    private TORTALIX.WinControls.AdvancedLabel labLoading;
    private TORTALIX.WinControls.AdvancedLabel advancedLabel1;
    private TORTALIX.WinControls.AdvancedLinkLabel lnkLicenseAgreement;
    private TORTALIX.WinControls.AdvancedButton butSystemInfo;
    private TORTALIX.WinControls.AdvancedLinkLabel lnkPrivacyPolicy;
  }
}
