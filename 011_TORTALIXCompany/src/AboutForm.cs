using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TORTALIX.General;
using TORTALIX.WinControls;

namespace TORTALIX.Company
{
  public partial class AboutForm : AdvancedForm
  {
    /// <summary>
    /// Backing field for Splash. The visibility changes only happen in the Splash setter, so a form
    /// whose Splash is never set keeps the designer's visibility.
    /// </summary>
    private bool _Splash;

    public AboutForm()
    {
      InitializeComponent();

      labProductName.Text = Application.ProductName;
      
      labVersion.Text = "Version " + SystemInfo.ApplicationVersion;
      // The suffixes are appended in this order. For example, version 2.1 marked beta and
      // portable, with a created date, gives "Version 2.1 beta    <date>  (portable)".
      if (ProgramInfo.BetaVersion) { labVersion.Text += " beta"; }

      if (ProgramInfo.CreatedDate != null) { labVersion.Text += "    " + DateTools.ToString((DateTime)ProgramInfo.CreatedDate); }

      if (ProgramInfo.StandaloneVersion) { labVersion.Text += "  (portable)"; }

      labCopyright.Text = ProgramInfo.CopyrightMessage;

      lnkWebSite.Text = ProgramInfo.CompanyWebSite;

      lnkSupportEmail.Text = ProgramInfo.SupportEmail;

      SetupLicenseDetails();
    }

    /// <summary>
    /// Every call first hides labDetails and resets the font to regular. This matters because the
    /// method runs again after registration, and a previous bold message or details text must not
    /// carry over.
    /// </summary>
    private void SetupLicenseDetails()
    {
      labDetails.Visible = false;

      labLicense.Font = new Font(labLicense.Font, FontStyle.Regular);

      // The test-build and protection checks come before any license check, so they override
      // whatever license state exists.
      if (TORTALIXLicense.TestVersion)
      {
        labLicense.Text = "Test version - DO NOT DISTRIBUTE";
        labLicense.ForeColor = Color.Red;
        labLicense.Font = new Font(labLicense.Font, FontStyle.Bold);
        return;
      }

      if (!TORTALIXLicense.Protected)
      {
        labLicense.Text = "Not protected with .NET Reactor - DO NOT DISTRIBUTE";
        labLicense.ForeColor = Color.Red;
        labLicense.Font = new Font(labLicense.Font, FontStyle.Bold);
        return;
      }

      if (TORTALIXLicense.FreeApplication)
      {
        labLicense.Text = string.Empty;
        return;
      }

      // For a licensed copy, expiry, software date, server use and other reasons are checked in
      // that order. The first failing check sets the red message and returns.
      if (TORTALIXLicense.Licensed)
      {
        if (TORTALIXLicense.LicenseExpired)
        {
          labLicense.Text = "Your license has expired.  To use the full version of this software you must get a license.";
          labLicense.ForeColor = Color.Red;
          labLicense.Font = new Font(labLicense.Font, FontStyle.Bold);
          return;
        }

        if (TORTALIXLicense.LicenseNoLongerValidForSoftwareCreatedDate)
        {
          labLicense.Text = "Your license is not valid for this newer software.  You must either update your license or run a release created before " + DateTools.ToString((DateTime)TORTALIXLicense.LicenseSoftwareUpToDate);
          labLicense.ForeColor = Color.Red;
          labLicense.Font = new Font(labLicense.Font, FontStyle.Bold);
          return;
        }

        if (TORTALIXLicense.LicenseInvalidForServer)
        {
          labLicense.Text = "Your license does not permit you to use this software on a server.  Please see the TORTALIX Software web site to upgrade to a server license.";
          labLicense.ForeColor = Color.Red;
          labLicense.Font = new Font(labLicense.Font, FontStyle.Bold);
          return;
        }

        // The out message from the license check becomes the first part of the shown text.
        if (TORTALIXLicense.LicenseInvalidForOtherReason(out string errorMessage))
        {
          labLicense.Text = errorMessage + "  Please see the TORTALIX Software web site to obtain the correct license.";
          labLicense.ForeColor = Color.Red;
          labLicense.Font = new Font(labLicense.Font, FontStyle.Bold);
          return;
        }


        // It's a genuine license
        labLicense.Text = "Licensed to: " + TORTALIXLicense.LicenseName;

        // Each optional part stays empty unless its value is present. For example, 5 users with
        // modules "A B" and an expiry date gives "Users: 5 Modules: A B Expiry: <date>". The up-to
        // date, if present, goes on a second line.
        string expiryText = string.Empty;
        if (TORTALIXLicense.LicenseExpiryDate != null) { expiryText = " Expiry: " + DateTools.ToString((DateTime)TORTALIXLicense.LicenseExpiryDate); }

        string modulesText = string.Empty;
        if (TORTALIXLicense.LicenseModules != string.Empty) { modulesText = " Modules: " + TORTALIXLicense.LicenseModules; }

        string softwareUpToDateText = string.Empty;
        if (TORTALIXLicense.LicenseSoftwareUpToDate != null) { softwareUpToDateText = "\r\nRun software created up to: " + DateTools.ToString((DateTime)TORTALIXLicense.LicenseSoftwareUpToDate); }

        labLicense.ForeColor = SystemColors.ControlText;
        labDetails.Visible = true;
        labDetails.Text = "Users: " + TORTALIXLicense.LicenseUsers.ToString() + modulesText + expiryText + softwareUpToDateText;
        return;
      }

      // It's an unlicensed trial version
      if (TORTALIXLicense.TrialExpired)
      {
        labLicense.Text = "Your trial run period has expired.  To use the full version of this software you must get a license.";
        labLicense.ForeColor = Color.Red;
        labLicense.Font = new Font(labLicense.Font, FontStyle.Bold);
        return;
      }

      // The trial message is orange but not bold, because the font was reset to regular at the
      // start.
      labLicense.Text = "You have " + TORTALIXLicense.TrialDaysLeft + " days left of your trial period.  To use the full version of this software you must get a license.";
      labLicense.ForeColor = Color.Orange;
    }


    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);

      // Splash mode never offers an upgrade. When UpgradeOffer returns true, the dialog closes as
      // soon as it is shown.
      if (!Splash)
      {
        if (TORTALIXLicense.UpgradeOffer())
        {
          Close();
        }
      }
    }

    public Image ProgramIcon
    {
      get => pbIcon.Image;
      set => pbIcon.Image = value;
    }

    /// <summary>
    /// The value is derived from the window title, so it reads true whenever the title is anything
    /// other than exactly "About".
    /// </summary>
    public bool ShowAsAppMainForm
    {
      get => Text != "About";
      set
      {
        if (value)
        {
          Text = Application.ProductName;
        }
        else
        {
          Text = "About";
        }
      }
    }

    [Browsable(false)]
    public bool Splash
    {
      get => _Splash;
      set
      {
        _Splash = value;

        // The buy and register buttons are hidden while in splash mode and for free applications.
        butBuyNow.Visible = butRegister.Visible = !_Splash & !TORTALIXLicense.FreeApplication;

        butOk.Visible = !_Splash;
        // ShowAsAppMainForm is read at this moment, so set it before Splash or this button's
        // visibility will be stale.
        butSystemInfo.Visible = !_Splash & !ShowAsAppMainForm;

        labLoading.Visible = _Splash;
      }
    }

    
    private void butRegister_Click(object sender, EventArgs e)
    {
      bool success = TORTALIXLicense.SelectLicenseToRegister();
      // If registration is cancelled or fails, the form and its license text stay unchanged.
      if (!success) { return; }

      SetupLicenseDetails();

      if (ProgramInfo.LicensedURL != null)
      {
        try
        {
          // The license name is URL-escaped, and a null name is sent as empty. Any failure to open
          // the URL is ignored, so the form still closes.
          FileTools.RunFile(ProgramInfo.LicensedURL + "?licname=" + Uri.EscapeDataString(TORTALIXLicense.LicenseName ?? string.Empty) + "&d=" + TORTALIXLicense.TrialDaysLeft);
        }
        catch { }
      }

      Close();
    }


    private void butBuyNow_Click(object sender, EventArgs e)
    {
      Sales.BuyNow();
    }



    private void lnkSupportEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      Support.StartEmail();
    }


    private void lnkWebSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      FileTools.RunFile(ProgramInfo.CompanyWebSite);
    }


    private void lnkLicenseAgreement_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      new EulaForm(false).ShowDialog();
    }


    private void butOk_Click(object sender, EventArgs e)
    {
      Close();
    }


    private void butSystemInfo_Click(object sender, EventArgs e)
    {
      // Shows the full SystemInfo text in an information prompt.
      Prompt.Info(SystemInfo.ToString());
    }

    private void butSystemInfo_MouseUp(object sender, MouseEventArgs e)
    {
    }

    private void lnkPrivacyPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      FileTools.RunFile(ProgramInfo.PrivacyPolicyURL);
    }
  }
}
