/*
 * Edits one side of a sync pair in a dialog. On showing, it clones the caller's SyncLocation into
 * a working copy and fills the combo with every available file system type. Selecting a type
 * creates that type's setup form and embeds it in pnlFileSystem. OK validates the embedded form,
 * copies its file system's connection details into the working copy, rejects a location equal to
 * the other side and checks that it is reachable. Only then does it write the working copy back
 * and save the per-type custom settings.
 */
#region

using TORTALIX.Company;
using TORTALIX.General;
using TORTALIX.WinControls;
using LorneTor;
using DevComponents.DotNetBar;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace TorteNor;

public class SyncLocationForm : AdvancedForm
{
    /// <summary>
    /// True while OnShowing fills the combo, so SelectedIndexChanged keeps the stored image instead
    /// of replacing it with the type's default image.
    /// </summary>
    private bool _SettingUp;
    private IContainer components;
    private AdvancedPictureBox pbImage;
    private AdvancedLabel labLocationType;
    private AdvancedImageComboBox cmbFileSystem;
    private AdvancedButton butOk;
    private AdvancedButton butCancel;
    private AdvancedPanel pnlFileSystem;
    private AdvancedLabel labIntro;
    private AdvancedButton butChangeImage;
    private AdvancedLabel labTitle;
    private AdvancedPanel pnlMain;
    private AdvancedButton butBack;
    private AdvancedButton butHelp;
    private bool _WizardMode;
    /// <summary>
    /// Working clone that all edits go to; Cancel and Back close without touching _SyncLocation.
    /// </summary>
    private SyncLocation _WorkSyncLocation;
    private SyncLocation _SyncLocation;
    private SyncLocation _OtherSyncLocation;
    private SyncLocationImageType _ImageType;
    private bool _LeftSide;
    private FileSystemTypeInfo _FileSystemTypeInfo;
    private Type _FileSystemType;
    private AdvancedCheckBox chkUseCachingByDefault;
    private bool _GoBack;
    private SuperTooltip sttMain;
    private AdvancedLinkLabel lnkPrivacyPolicy;

    public SyncLocationForm()
    {
        // The combo falls back to index 0 and every handler indexes AvailableTypes, so at least
        // one type must exist.
        if (FileSystems.AvailableTypes.Count == 0) throw new Exception("There are no available file system types at this point.");

        InitializeComponent();
        // Though hidden, its Checked value is still loaded from UseCacheByDefault in OnShowing and
        // read by butOk_Click, so a stored true value still runs the caching checks.
        chkUseCachingByDefault.Visible = false;
        HelpTopicId = 36;
    }

    protected override void OnShowing(AdvancedFormShowingEventArgs e)
    {
        // SyncLocation, and LeftSide for the image and texts, must be set before the dialog is
        // shown.
        if (SyncLocation == null) throw new Exception("Cannot setup unspecified sync location.");

        _WorkSyncLocation = (SyncLocation)_SyncLocation.Clone();

        base.OnShowing(e);
        _SettingUp = true;
        try
        {
            Text = "Set " + SideText + " Location";
            labTitle.Text = "Set " + SideText + " Location";
            labIntro.Text =
                "Select the type of the " + SideText + " location, select an image to represent it, and then provide the location details." + ColorText +
                " files will be displayed on the left.";
            ImageType = _WorkSyncLocation.ImageType;
            // Combo item i is added in the same order as AvailableTypes[i]; the GetImage and
            // SelectedIndexChanged handlers rely on that mapping.
            foreach (FileSystemTypeInfo info in FileSystems.AvailableTypes)
            {
                cmbFileSystem.Items.Add(info.Description);

                // Setting SelectedIndex here fires SelectedIndexChanged, which embeds the matching
                // setup form; if nothing matches, index 0 is selected and embedded instead.
                if (_WorkSyncLocation.FileSystemClass != null && _WorkSyncLocation.FileSystemClass == info.ClassType)
                    cmbFileSystem.SelectedIndex = cmbFileSystem.Items.Count - 1;
            }
            if (cmbFileSystem.SelectedIndex < 0) cmbFileSystem.SelectedIndex = 0;
            chkUseCachingByDefault.Checked = _WorkSyncLocation.UseCacheByDefault;
        }
        finally
        {
            _SettingUp = false;
        }
    }

    private void cmbFileSystem_GetImage(object Sender, AdvancedImageComboBoxGetImageEventArgs e)
    {
        e.Image = SyncLocationImage.GetFileSystemImage(FileSystems.AvailableTypes[e.Index].ClassType);
    }

    protected override void OnShown(EventArgs e)
    {
        // Mono's ShowDialog disables every open form, and the embedded form is open since OnShowing
        // showed it; it is enabled again here unless its type is unlicensed.
        FileSystemForm.Enabled = _FileSystemTypeInfo.Licensed;
        base.OnShown(e);
        FileSystemForm.FocusFirstControl();
    }

    /// <summary>
    /// Only switches the Back button's visibility and the OK caption between "Next" and "OK".
    /// </summary>
    public bool WizardMode
    {
        get => _WizardMode;

        set
        {
            _WizardMode = value;
            if (_WizardMode)
            {
                butBack.Visible = true;
                butOk.Text = "Next";
            }
            else
            {
                butBack.Visible = false;
                butOk.Text = "OK";
            }
        }
    }

    public SyncLocation SyncLocation
    {
        get => _SyncLocation;
        set => _SyncLocation = value;
    }

    public SyncLocation OtherSyncLocation
    {
        get => _OtherSyncLocation;
        set => _OtherSyncLocation = value;
    }

    private SyncLocationImageType ImageType
    {
        get => _ImageType;
        set
        {
            _ImageType = value;
            pbImage.Image = SyncLocationImage.GetImage(_ImageType, SyncPairImageSize.Large, LeftSide);
        }
    }

    public bool LeftSide
    {
        get => _LeftSide;
        set => _LeftSide = value;
    }

    /// <summary>
    /// Shares LeftSide's field, so setting either one sets the other.
    /// </summary>
    public bool RightSide
    {
        get => !LeftSide;
        set => LeftSide = !value;
    }

    private string SideText => LeftSide ? "Left" : "Right";

    private string ColorText => LeftSide ? "Blue" : "Red";

    private Type FileSystemType
    {
        get => _FileSystemType;
        set
        {
            // Reselecting the current type keeps the existing embedded form and whatever was typed
            // into it.
            if (_FileSystemType == value) return;

            _FileSystemType = value;

            // _FileSystemTypeInfo must be assigned before FileSystemForm is set, because the
            // setter reads its TypeName and Licensed.
            _FileSystemTypeInfo = FileSystems.GetFileSystemTypeInfo(value);
            if (_FileSystemTypeInfo.SetupFormType == null)
                throw new Exception("Missing setup form type for " + _FileSystemType);

            FileSystemForm = (FileSystemBaseForm)Activator.CreateInstance(_FileSystemTypeInfo.SetupFormType);
        }
    }

    private void cmbFileSystem_SelectedIndexChanged(object sender, EventArgs e)
    {
        FileSystemType = FileSystems.AvailableTypes[cmbFileSystem.SelectedIndex].ClassType;
        // After setup, picking a different type resets the image to that type's default image.
        if (!_SettingUp) ImageType = FileSystems.AvailableTypes[cmbFileSystem.SelectedIndex].DefaultImageType;
    }

    private FileSystemBaseForm FileSystemForm
    {
        get
        {
            // The embedded setup form is always the panel's only child, or absent.
            if (pnlFileSystem.Controls.Count == 0) return null;

            return (FileSystemBaseForm)pnlFileSystem.Controls[0];
        }
        set
        {
            // When replacing a form, the recursive call with null closes and removes the old one,
            // and execution then continues to embed the new one.
            if (FileSystemForm != null)
            {
                if (value == null)
                {
                    FileSystemForm.Close();
                    pnlFileSystem.Controls.Clear();
                    return;
                }
                    
                FileSystemForm = null;
            }

            // A Form must stop being top-level before it can be hosted as a child control of the
            // panel.
            value.TopLevel = false;
            value.FormBorderStyle = FormBorderStyle.None;
            value.Dock = DockStyle.Fill;
            value.LeftSide = LeftSide;
            pnlFileSystem.Controls.Add(value);
            // FileSystemClass is updated first so that CreateFileSystemInstance builds an instance
            // of the newly chosen type.
            _WorkSyncLocation.FileSystemClass = FileSystemType;
            value.FileSystem = _WorkSyncLocation.CreateFileSystemInstance();
            value.TimeStampAfterCopy = _WorkSyncLocation.TimeStampAfterCopy;
            // The getter already returns value here because it was just added to the panel.
            FileSystemForm.CustomSettings = SyncOptionsStore.Options.GetSettingsForFileSystem(_FileSystemTypeInfo.TypeName);
            value.Show();
            value.FocusFirstControl();

            // An unlicensed type leaves the form and OK disabled and returns before OK is
            // re-enabled; OnShown applies the same Licensed flag again.
            if (!_FileSystemTypeInfo.Licensed)
            {
                value.Enabled = false;
                butOk.Enabled = false;

                if (TORTALIXLicense.FreeLicense) FreeEditionPrompts.UnlicensedLocation();
                else ModulesUI.ShowError("This file system has not been licensed: " + _FileSystemTypeInfo.Description);

                return;
            }

            // Re-enables OK after switching away from an unlicensed type.
            butOk.Enabled = true;
        }
    }

    private void butOk_Click(object sender, EventArgs e)
    {
        // Each failed check returns and leaves the dialog open with the user's entries intact.
        if (!ValidControls()) return;
        if (!FileSystemForm.Valid()) return;

        if (chkUseCachingByDefault.Checked && !ModulesUI.CacheAllowedOrShowError()) return;

        if (chkUseCachingByDefault.Checked)
            Prompt.Info("Caching may only be used if the same location is not used with different location settings.",
                true);

        // Finished runs before the file system's properties are read, so those values reflect the
        // form's final state.
        FileSystemForm.Finished();

        _WorkSyncLocation.ImageType = ImageType;
        _WorkSyncLocation.FileSystemClass = FileSystemType;
        _WorkSyncLocation.Path = FileSystemForm.FileSystem.RootDirectory;
        _WorkSyncLocation.TopLevelRoot = FileSystemForm.FileSystem.TopLevelRootDirectory;
        _WorkSyncLocation.UserName = FileSystemForm.FileSystem.ConnectionUserName;
        _WorkSyncLocation.Password = FileSystemForm.FileSystem.ConnectionPassword;
        _WorkSyncLocation.TimeDifferenceToLocalTime = FileSystemForm.FileSystem.TimeDifferenceToLocalTime;
        _WorkSyncLocation.CustomSettings = FileSystemForm.FileSystem.GetCustomConnectionDetails();
        _WorkSyncLocation.VolatileInfo.CustomSettings = FileSystemForm.FileSystem.GetCustomConnectionDetailsVolatile();
        _WorkSyncLocation.TimeStampAfterCopy = FileSystemForm.TimeStampAfterCopy;
        _WorkSyncLocation.UseCacheByDefault = chkUseCachingByDefault.Checked;

        // The comparison ignores case, so "C:\Data" on one side and "c:\data" on the other are
        // rejected as the same location.
        if (OtherSyncLocation != null &&
            _WorkSyncLocation.FileSystem.UniqueLocation.ToLower() ==
            OtherSyncLocation.FileSystem.UniqueLocation.ToLower())
        {
            Prompt.Error("Left and right may not be the same location.");
            return;
        }

        // BusyOff sits in finally so that an exception from CheckStatus does not leave the busy
        // state on.
        AppStatus.BusyOn("Checking Location...");
        SyncLocationStatus Status;
        try
        {
            Status = _WorkSyncLocation.CheckStatus();
        }
        finally
        {
            AppStatus.BusyOff();
        }

        // Only NotAvailable blocks acceptance; any other status lets the location through.
        if (Status == SyncLocationStatus.NotAvailable)
        {
            Prompt.Error(_WorkSyncLocation.ConnectError);
            return;
        }

        // The caller's SyncLocation is changed only once the location has been accepted.
        _WorkSyncLocation.CopyTo(SyncLocation);

        // Custom settings are stored under the type's name and are written to disk only when the
        // store reports a change.
        SyncOptionsStore.Options.SetSettingsForFileSystem(_FileSystemTypeInfo.TypeName, FileSystemForm.CustomSettings);
        if ((SyncOptionsStore.Changed)) SyncOptionsStore.SaveOptions();

        DialogResult = DialogResult.OK;
    }

    private void ChooseImage()
    {
        var ImageForm = new LocationImageForm(LeftSide);
        ImageForm.ImageType = ImageType;
        // Cancelling the image dialog keeps the current image.
        if (ImageForm.ShowDialog() != DialogResult.OK) return;

        ImageType = ImageForm.ImageType;
    }

    private void butChangeImage_Click(object sender, EventArgs e)
    {
        if (AppStatus.Busy) return;
        ChooseImage();
    }

    private void pbImage_Click(object sender, EventArgs e)
    {
        ChooseImage();
    }

    public bool GoBack
    {
        get => _GoBack;

        set => _GoBack = value;
    }

    /// <summary>
    /// Back also closes with DialogResult.OK but skips CopyTo, so callers must check GoBack to tell
    /// it apart from an accepted location.
    /// </summary>
    private void butBack_Click(object sender, EventArgs e)
    {
        GoBack = true;
        DialogResult = DialogResult.OK;
    }

    private void butHelp_Click(object sender, EventArgs e)
    {
        HelpTools.ShowTopic(this, HelpTopicId);
    }

    private void lnkPrivacyPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        FileTools.RunFile(ProgramInfo.PrivacyPolicyURL);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// butCancel carries DialogResult.Cancel and is the CancelButton, so Cancel closes the dialog
    /// without running butOk_Click; pnlFileSystem is the host for the embedded setup form.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncLocationForm));
        pbImage = new TORTALIX.WinControls.AdvancedPictureBox();
        labLocationType = new TORTALIX.WinControls.AdvancedLabel();
        cmbFileSystem = new TORTALIX.WinControls.AdvancedImageComboBox();
        butOk = new TORTALIX.WinControls.AdvancedButton();
        butCancel = new TORTALIX.WinControls.AdvancedButton();
        pnlFileSystem = new TORTALIX.WinControls.AdvancedPanel();
        labIntro = new TORTALIX.WinControls.AdvancedLabel();
        butChangeImage = new TORTALIX.WinControls.AdvancedButton();
        labTitle = new TORTALIX.WinControls.AdvancedLabel();
        pnlMain = new TORTALIX.WinControls.AdvancedPanel();
        butBack = new TORTALIX.WinControls.AdvancedButton();
        butHelp = new TORTALIX.WinControls.AdvancedButton();
        chkUseCachingByDefault = new TORTALIX.WinControls.AdvancedCheckBox();
        sttMain = new DevComponents.DotNetBar.SuperTooltip();
        lnkPrivacyPolicy = new TORTALIX.WinControls.AdvancedLinkLabel();
        ((System.ComponentModel.ISupportInitialize)(pbImage)).BeginInit();
        pnlMain.SuspendLayout();
        this.SuspendLayout();
        // 
        // pbImage
        // 
        pbImage.AutoZoomIfLarger = false;
        pbImage.BackColor = System.Drawing.SystemColors.Window;
        pbImage.Cursor = System.Windows.Forms.Cursors.Hand;
        pbImage.Image = ((System.Drawing.Image)(TorteNor.Properties.Resources.OpenRed96));
        pbImage.Location = new System.Drawing.Point(12, 12);
        pbImage.Name = "pbImage";
        pbImage.Size = new System.Drawing.Size(96, 96);
        pbImage.TabIndex = 0;
        pbImage.TabStop = false;
        pbImage.Click += new System.EventHandler(pbImage_Click);
        // 
        // labLocationType
        // 
        labLocationType.AutoSize = true;
        labLocationType.BackColor = System.Drawing.SystemColors.Window;
        labLocationType.Location = new System.Drawing.Point(41, 148);
        labLocationType.Name = "labLocationType";
        labLocationType.Size = new System.Drawing.Size(71, 13);
        labLocationType.TabIndex = 1;
        labLocationType.Text = "Location type:";
        // 
        // cmbFileSystem
        // 
        cmbFileSystem.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        cmbFileSystem.ItemHeight = 32;
        cmbFileSystem.Location = new System.Drawing.Point(120, 135);
        cmbFileSystem.Name = "cmbFileSystem";
        cmbFileSystem.Size = new System.Drawing.Size(287, 38);
        cmbFileSystem.TabIndex = 0;
        cmbFileSystem.GetImage += new TORTALIX.WinControls.AdvancedImageComboBox.GetImageEventHandler(cmbFileSystem_GetImage);
        cmbFileSystem.SelectedIndexChanged += new System.EventHandler(cmbFileSystem_SelectedIndexChanged);
        // 
        // butOk
        // 
        butOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        butOk.Location = new System.Drawing.Point(533, 488);
        butOk.Name = "butOk";
        butOk.Size = new System.Drawing.Size(75, 23);
        butOk.TabIndex = 3;
        butOk.Text = "OK";
        butOk.Click += new System.EventHandler(butOk_Click);
        // 
        // butCancel
        // 
        butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        butCancel.Location = new System.Drawing.Point(614, 488);
        butCancel.Name = "butCancel";
        butCancel.Size = new System.Drawing.Size(75, 23);
        butCancel.TabIndex = 4;
        butCancel.Text = "Cancel";
        // 
        // pnlFileSystem
        // 
        pnlFileSystem.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        pnlFileSystem.Location = new System.Drawing.Point(12, 191);
        pnlFileSystem.Name = "pnlFileSystem";
        pnlFileSystem.Size = new System.Drawing.Size(758, 278);
        pnlFileSystem.TabIndex = 1;
        // 
        // labIntro
        // 
        labIntro.BackColor = System.Drawing.SystemColors.Window;
        labIntro.Location = new System.Drawing.Point(120, 37);
        labIntro.Name = "labIntro";
        labIntro.Size = new System.Drawing.Size(462, 45);
        labIntro.TabIndex = 4;
        labIntro.Text = "Select the type of the Left? location, select an image to represent it, and then pr" +
            "ovide the location details.";
        // 
        // butChangeImage
        // 
        butChangeImage.Location = new System.Drawing.Point(120, 85);
        butChangeImage.Name = "butChangeImage";
        butChangeImage.Size = new System.Drawing.Size(113, 23);
        butChangeImage.TabIndex = 5;
        butChangeImage.Text = "Change &Image...";
        butChangeImage.Click += new System.EventHandler(butChangeImage_Click);
        // 
        // labTitle
        // 
        labTitle.AutoSize = true;
        labTitle.BackColor = System.Drawing.SystemColors.Window;
        labTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        labTitle.Location = new System.Drawing.Point(120, 12);
        labTitle.Name = "labTitle";
        labTitle.Size = new System.Drawing.Size(199, 15);
        labTitle.TabIndex = 6;
        labTitle.Text = "Set Left? Sync Location";
        // 
        // pnlMain
        // 
        pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        pnlMain.BackColor = System.Drawing.SystemColors.Window;
        pnlMain.Controls.Add(lnkPrivacyPolicy);
        pnlMain.Controls.Add(cmbFileSystem);
        pnlMain.Location = new System.Drawing.Point(0, 0);
        pnlMain.Name = "pnlMain";
        pnlMain.Size = new System.Drawing.Size(784, 475);
        pnlMain.TabIndex = 7;
        // 
        // butBack
        // 
        butBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        butBack.Location = new System.Drawing.Point(452, 488);
        butBack.Name = "butBack";
        butBack.Size = new System.Drawing.Size(75, 23);
        butBack.TabIndex = 2;
        butBack.Text = "Back";
        butBack.Visible = false;
        butBack.Click += new System.EventHandler(butBack_Click);
        // 
        // butHelp
        // 
        butHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        butHelp.Location = new System.Drawing.Point(695, 488);
        butHelp.Name = "butHelp";
        butHelp.Size = new System.Drawing.Size(75, 23);
        butHelp.TabIndex = 8;
        butHelp.Text = "Help";
        butHelp.Click += new System.EventHandler(butHelp_Click);
        // 
        // chkUseCachingByDefault
        // 
        chkUseCachingByDefault.AutoSize = true;
        chkUseCachingByDefault.Location = new System.Drawing.Point(12, 491);
        chkUseCachingByDefault.Name = "chkUseCachingByDefault";
        chkUseCachingByDefault.Size = new System.Drawing.Size(333, 17);
        sttMain.SetSuperTooltip(chkUseCachingByDefault, new DevComponents.DotNetBar.SuperTooltipInfo("Use caching", "", "Opens and preserves the locations so that this program runs faster, without needi" +
            "ng to reconnect everytime.", null, null, DevComponents.DotNetBar.eTooltipColor.Yellow, true, false, new System.Drawing.Size(0, 0)));
        chkUseCachingByDefault.TabIndex = 9;
        chkUseCachingByDefault.Text = "Use caching by default (recommended only if exclusive access to this location)";
        // 
        // sttMain
        // 
        sttMain.CheckTooltipPosition = false;
        sttMain.DefaultTooltipSettings = new DevComponents.DotNetBar.SuperTooltipInfo("", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray);
        sttMain.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
        sttMain.PositionBelowControl = false;
        // 
        // lnkPrivacyPolicy
        // 
        lnkPrivacyPolicy.AutoSize = true;
        lnkPrivacyPolicy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lnkPrivacyPolicy.Location = new System.Drawing.Point(452, 148);
        lnkPrivacyPolicy.Name = "lnkPrivacyPolicy";
        lnkPrivacyPolicy.Size = new System.Drawing.Size(72, 13);
        lnkPrivacyPolicy.TabIndex = 65;
        lnkPrivacyPolicy.TabStop = true;
        lnkPrivacyPolicy.Text = "Privacy Policy";
        lnkPrivacyPolicy.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        lnkPrivacyPolicy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(lnkPrivacyPolicy_LinkClicked);
        // 
        // SyncLocationForm
        // 
        this.AcceptButton = butOk;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.CancelButton = butCancel;
        this.ClientSize = new System.Drawing.Size(782, 523);
        this.Controls.Add(chkUseCachingByDefault);
        this.Controls.Add(butHelp);
        this.Controls.Add(butBack);
        this.Controls.Add(labTitle);
        this.Controls.Add(butChangeImage);
        this.Controls.Add(labIntro);
        this.Controls.Add(pnlFileSystem);
        this.Controls.Add(butCancel);
        this.Controls.Add(butOk);
        this.Controls.Add(labLocationType);
        this.Controls.Add(pbImage);
        this.Controls.Add(pnlMain);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Location = new System.Drawing.Point(0, 0);
        this.MaximizeBox = false;
        this.Name = "SyncLocationForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Select Left? Location";
        ((System.ComponentModel.ISupportInitialize)(pbImage)).EndInit();
        pnlMain.ResumeLayout(false);
        pnlMain.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
}
