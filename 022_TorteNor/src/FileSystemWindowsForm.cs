/*
 * Lets the user pick a Windows folder for one side of a backup, either by plain path or, for a
 * drive with a volume label, by a volume-name path that still resolves if the drive letter
 * changes. OnShowing loads the saved path, the use-VSS setting and up to 20 recent folders.
 * Editing the path runs dePath_TextChanged, which sets DriveLetter; its setter reads the drive's
 * label and sets PossibleRemovableDrive, which picks the radio button. OnValid writes the choice
 * back to FS, and OnFinished saves the recent-folder list to CustomSettings.
 */
namespace TorteNor
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using System.IO;
  using DevComponents.DotNetBar;
  
  using TORTALIX.General;
  using TORTALIX.WinControls;
  using LorneTor;

  /// <summary>
  /// Prompt user for Windows File System settings
  /// </summary>
  public class FileSystemWindowsForm : FileSystemBaseForm
  {
    private List<string> _RecentDirs;

    private string      _DriveLetter;
    private bool        _PossibleRemovableDrive;
    
    private System.ComponentModel.IContainer components;
    private AdvancedDirEdit               dePath;
    private AdvancedLabel                 labFolder;
    private AdvancedRadioButton           rbVolume;
    private AdvancedRadioButton           rbDrive;
    private AdvancedTextBox               txtVolume;
    private AdvancedLabel                 labDriveOptions;
    private AdvancedButton                butChangeVolume;
    private AdvancedLabel                 labDrive;
    private AdvancedLabel                 labVolume;
    private AdvancedButton                butAdvanced;
    private ItemPanel                     itemPanel1;
    private LabelItem                     labelItem1;
    private ButtonItem                    butMyDocuments;
    private ButtonItem                    butMyMusic;
    private ButtonItem                    butMyPictures;
    private ButtonItem                    butRecent;
    private ButtonItem                    butMyVideos;
    private AdvancedCheckBox              chkVSS;

    /// <summary>
    /// Initializes a new instance of FileSystemWindows
    /// </summary>
    public FileSystemWindowsForm()
    {
      // Required for Windows Form Designer support
      InitializeComponent();

      // The private field is seeded true and the property then set false, so the setter sees a
      // change and runs, disabling the volume controls and checking rbDrive. DriveLetter changes
      // from null to empty, so its setter also runs and hides the drive-label controls.
      _RecentDirs             = new List<string>();
      DriveLetter             = string.Empty;
      _PossibleRemovableDrive = true;
      PossibleRemovableDrive  = false;
    }

    /// <summary>
    /// Specific Windows File System object
    /// </summary>
    public FileSystemWindows FS
    {
      get { return (FileSystemWindows)FileSystem; }
    }

    /// <summary>
    /// FileSystemBaseForm override
    /// </summary>
    /// <param name="e"></param>
    protected override void OnShowing(AdvancedFormShowingEventArgs e)
    {
      base.OnShowing(e);

      if (LeftSide) { // source side
        labFolder.Text = "Local Folder";
      } else { // destination side
        labFolder.Text = "Recovery Folder";
      }

      chkVSS.Checked = FS.UseVSS;

      // Load recent directories
      for (int i=0; i<20; i++) {
        // Keys are RecentDir0 to RecentDir19; missing numbers are skipped, and butRecent is
        // enabled only when at least one is found.
        if (CustomSettings.ContainsKey("RecentDir" + i.ToString())) {
          _RecentDirs.Add(CustomSettings["RecentDir" + i.ToString()]);

          ButtonItem butDir = new ButtonItem();
          butDir.Text = _RecentDirs[_RecentDirs.Count-1];
          butDir.Click += new EventHandler(RecentDirClick);

          butRecent.SubItems.Add(butDir);
          butRecent.Enabled = true;
        }
      }

      if (FS.RootDirectory == null) FS.RootDirectory = string.Empty;

      // Extract the volume name
      string rootDir = string.Empty;
      string volName = string.Empty;
      AppStatus.BusyOn("Obtaining Volume Information");
      try {
        // Setting dePath.Text below fires dePath_TextChanged, which may check rbVolume; the later
        // check of rbDrive for an empty volume name must come after it to win.
        rootDir = FileTools.SubstitueVolumeName(FS.RootDirectory, out volName);
      } finally {
        AppStatus.BusyOff();
      }

      // Ignore Volume Error
      if (rootDir.StartsWith(FileTools.VolumeError)) {
        // On a volume lookup failure the path is cleared, so the user has to choose again.
        Prompt.Info("Could not locate volume '" + volName + "'.  Please select a new location.", false);
        rootDir = string.Empty;
      }

      txtVolume.Text = volName;
      dePath.Text    = rootDir;
      if (volName == string.Empty) rbDrive.Checked = true;
    }

    /// <summary>
    /// AdvanceForm override
    /// </summary>
    /// <param name="e"></param>
    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      dePath.Focus(); // get focus on dir path
    }
    
    /// <summary>
    /// FileSystemBaseForm override
    /// </summary>
    protected override void OnFocusFirstControl()
    {
      base.OnFocusFirstControl();

      dePath.Focus();
    }

    /// <summary>
    /// FileSystemBaseForm override
    /// </summary>
    /// <returns></returns>
    protected override bool OnValid()
    {
      if (!ValidControls()) return false; // message handled

      // Checked before anything is written to FS, so a rejected form leaves FS unchanged.
      if (chkVSS.Checked && !Modules.VSSAllowed) {
        Prompt.Error("Please use Diff 3.4.0 or later.");
        return false;
      }

      FS.UseVSS = chkVSS.Checked;

      string local = dePath.DirectoryName;

      if (PossibleRemovableDrive && rbVolume.Checked) {
        // The volume form is used only when the drive had a label and rbVolume is chosen. Right is
        // passed Length-2, so for "E:\Photos" (9 chars) it gets 7, the length of the part after
        // "E:"; the root becomes VolumeStart, the label, "/" and that part.
        FS.RootDirectory = FileTools.VolumeStart + txtVolume.Text + "/" + StrTools.Right(local,local.Length-2);
      } else {
        FS.RootDirectory = local;
      }

      return true;
    }

    /// <summary>
    /// FileSystemBaseForm override
    /// </summary>
    protected override void OnFinished()
    {
      base.OnFinished();

      // Matching ignores case, so "d:\b" replaces a stored "D:\B"; the chosen path is then put
      // first with its own casing, giving most-recent-first order.
      string currentDir  = dePath.DirectoryName.ToLower();

      // Remove existing directory that matches new one
      for (int i=0; i<_RecentDirs.Count; i++) {
        if (_RecentDirs[i].ToLower() == currentDir) {
          _RecentDirs.RemoveAt(i);
          break;
        }
      }

      _RecentDirs.Insert(0, dePath.DirectoryName);

      // Remove anything over 20
      while (_RecentDirs.Count > 20) _RecentDirs.RemoveAt(_RecentDirs.Count-1);

      // Move recent directories to settings
      CustomSettings.Clear();
      // The settings are cleared and rewritten so keys run RecentDir0 upward with no gaps,
      // matching the 20 keys OnShowing reads.
      for (int i=0; i<_RecentDirs.Count; i++) {
        CustomSettings.Add("RecentDir" + i.ToString(), _RecentDirs[i]);
      }
    }

    private void dePath_TextChanged(object sender, EventArgs e)
    {
      string dir = dePath.Text.Trim();
      // Only a path that GetPathType reports as a drive path yields a letter, the first character
      // of GetFileDrive; any other path clears it.
      if (FileTools.GetPathType(dir) == FileTools.DirPathType.Drive) {
        DriveLetter = FileTools.GetFileDrive(dir)[0].ToString();
      } else {
        DriveLetter = string.Empty;
      }

      // VSS can be ticked only for a drive-letter path, and is unticked otherwise so OnValid never
      // saves it for such a path.
      chkVSS.Enabled = DriveLetter != string.Empty;
      if (!chkVSS.Enabled) chkVSS.Checked = false;
    }

    /// <summary>
    /// Drive letter for removable drive change
    /// </summary>
    public string DriveLetter
    {
      get { return _DriveLetter; }

      set {
        // Setting the same value again does nothing, so the drive is not queried on every
        // keystroke within the same drive.
        if (_DriveLetter == value) return;

        _DriveLetter = value;

        bool showControls = _DriveLetter != string.Empty;
        labDriveOptions.Visible  = labVolume.Visible = labDrive.Visible = rbVolume.Visible = rbDrive.Visible = butChangeVolume.Visible = txtVolume.Visible = showControls;

        // Clear possible removable drive by default
        if (_DriveLetter == string.Empty) {
          PossibleRemovableDrive = false;
          return;
        }

        // Determine if we are dealing with a removable drive
        AppStatus.BusyOn("Getting Drive Info");
        try {
          DriveInfo di = new DriveInfo(_DriveLetter);
          txtVolume.Text = di.VolumeLabel;
          // A drive counts as possibly removable only when it has a non-empty label; a failed
          // DriveInfo lookup is treated as no label.
          PossibleRemovableDrive = txtVolume.Text != string.Empty;
        } catch {
          txtVolume.Text = string.Empty;
          PossibleRemovableDrive = false;
        } finally {
          AppStatus.BusyOff();
        }

        // With no label, the button offers to create one through butChangeVolume_Click.
        if (txtVolume.Text == string.Empty) {
          butChangeVolume.Text = "Create Volume";
        } else {
          butChangeVolume.Text = "Change Volume";
        }
      }
    }

    private bool PossibleRemovableDrive
    {
      get { return _PossibleRemovableDrive; }

      set {
        if (_PossibleRemovableDrive == value) return;

        _PossibleRemovableDrive = value;

        rbVolume.Enabled = _PossibleRemovableDrive;
        txtVolume.Enabled = _PossibleRemovableDrive;

        // Drive "A" always gets rbDrive checked even when it has a label; every other labelled
        // drive defaults to rbVolume.
        if (_PossibleRemovableDrive && _DriveLetter != "A") {
          rbVolume.Checked = true;
        } else {
          rbDrive.Checked = true;
        }
      }
    }

    private void butChangeVolume_Click(object sender, EventArgs e)
    {
      VolumeNameForm dlg = new VolumeNameForm();
      dlg.DriveLetter = DriveLetter;
      dlg.VolumeName  = txtVolume.Text;
      // Cancelling leaves the drive label and the form unchanged.
      if (dlg.ShowDialog() != DialogResult.OK) return;

      AppStatus.BusyOn("Changing Volume Label");
      try {
        // There is no catch here, so if setting the label throws, BusyOff still runs but the text
        // box and radio buttons are not updated.
        DriveInfo di = new DriveInfo(DriveLetter);
        di.VolumeLabel = dlg.VolumeName;
      } finally {
        AppStatus.BusyOff();
      }
      txtVolume.Text       = dlg.VolumeName;
      butChangeVolume.Text = "Change Volume";

      // The drive now has a label, so the volume option is enabled and, except for drive "A",
      // selected.
      PossibleRemovableDrive = true;
    }

    private void butAdvanced_Click(object sender, EventArgs e)
    {
      using (FileSystemWindowsAdvancedForm dlg = new FileSystemWindowsAdvancedForm()) {
        // The setting is passed in and copied back only when the dialog returns OK.
        dlg.TimeStampAfterCopy = TimeStampAfterCopy;

        if (dlg.ShowDialog() != DialogResult.OK) return;

        TimeStampAfterCopy = dlg.TimeStampAfterCopy;
      }
    }

    private void butMyDocuments_Click(object sender, EventArgs e)
    {
      // Shortcut clicks are ignored while a busy operation is running.
      if (AppStatus.Busy) return;
            
      dePath.DirectoryName = SystemInfo.MyDocumentsFolder;
    }

    private void butMyMusic_Click(object sender, EventArgs e)
    {
      if (AppStatus.Busy) return;
            
      dePath.DirectoryName = SystemInfo.MyMusicFolder;
    }

    private void butMyPictures_Click(object sender, EventArgs e)
    {
      if (AppStatus.Busy) return;
      
      dePath.DirectoryName = SystemInfo.MyPicturesFolder;
    }

    private void butMyVideos_Click(object sender, EventArgs e)
    {
      if (AppStatus.Busy) return;
            
      dePath.DirectoryName = SystemInfo.MyVideosFolder;
    }

    private void RecentDirClick(object sender, EventArgs e)
    {
      if (AppStatus.Busy) return;

      // Each recent-folder button's text is the full path it was created from in OnShowing.
      dePath.DirectoryName = ((ButtonItem)sender).Text;
    }

    private void lnkPrivacyPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      FileTools.RunFile(ProgramInfo.PrivacyPolicyURL);
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only the designer container is disposed here; the base class handles the rest.
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: rbVolume starts checked and the drive-label controls visible, but the
    /// constructor resets both, and butAdvanced starts hidden.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileSystemWindowsForm));
      this.dePath = new TORTALIX.WinControls.AdvancedDirEdit();
      this.labFolder = new TORTALIX.WinControls.AdvancedLabel();
      this.rbVolume = new TORTALIX.WinControls.AdvancedRadioButton();
      this.rbDrive = new TORTALIX.WinControls.AdvancedRadioButton();
      this.txtVolume = new TORTALIX.WinControls.AdvancedTextBox();
      this.labDriveOptions = new TORTALIX.WinControls.AdvancedLabel();
      this.butChangeVolume = new TORTALIX.WinControls.AdvancedButton();
      this.labDrive = new TORTALIX.WinControls.AdvancedLabel();
      this.labVolume = new TORTALIX.WinControls.AdvancedLabel();
      this.butAdvanced = new TORTALIX.WinControls.AdvancedButton();
      this.itemPanel1 = new DevComponents.DotNetBar.ItemPanel();
      this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
      this.butMyDocuments = new DevComponents.DotNetBar.ButtonItem();
      this.butMyMusic = new DevComponents.DotNetBar.ButtonItem();
      this.butMyPictures = new DevComponents.DotNetBar.ButtonItem();
      this.butMyVideos = new DevComponents.DotNetBar.ButtonItem();
      this.butRecent = new DevComponents.DotNetBar.ButtonItem();
      this.chkVSS = new TORTALIX.WinControls.AdvancedCheckBox();
      this.SuspendLayout();
      // 
      // dePath
      // 
      this.dePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.dePath.BackColor = System.Drawing.SystemColors.Window;
      this.dePath.Location = new System.Drawing.Point(108, 12);
      this.dePath.Name = "dePath";
      this.dePath.Required = true;
      this.dePath.Size = new System.Drawing.Size(455, 20);
      this.dePath.TabIndex = 0;
      this.dePath.TextBackColor = System.Drawing.SystemColors.Window;
      this.dePath.TextForeColor = System.Drawing.SystemColors.WindowText;
      this.dePath.TextChanged += new System.EventHandler(this.dePath_TextChanged);
      // 
      // labFolder
      // 
      this.labFolder.Location = new System.Drawing.Point(2, 16);
      this.labFolder.Name = "labFolder";
      this.labFolder.Size = new System.Drawing.Size(100, 16);
      this.labFolder.TabIndex = 1;
      this.labFolder.Text = "Backup Folder";
      this.labFolder.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // rbVolume
      // 
      this.rbVolume.AutoSize = true;
      this.rbVolume.Checked = true;
      this.rbVolume.Location = new System.Drawing.Point(108, 246);
      this.rbVolume.Name = "rbVolume";
      this.rbVolume.Size = new System.Drawing.Size(191, 17);
      this.rbVolume.TabIndex = 3;
      this.rbVolume.TabStop = true;
      this.rbVolume.Text = "Use Volume Name (Recommended)";
      // 
      // rbDrive
      // 
      this.rbDrive.AutoSize = true;
      this.rbDrive.Location = new System.Drawing.Point(108, 140);
      this.rbDrive.Name = "rbDrive";
      this.rbDrive.Size = new System.Drawing.Size(148, 17);
      this.rbDrive.TabIndex = 2;
      this.rbDrive.Text = "Use Drive Letter (Unsafe)";
      // 
      // txtVolume
      // 
      this.txtVolume.BackColor = System.Drawing.SystemColors.Window;
      this.txtVolume.Location = new System.Drawing.Point(305, 244);
      this.txtVolume.Name = "txtVolume";
      this.txtVolume.ReadOnly = true;
      this.txtVolume.Size = new System.Drawing.Size(112, 20);
      this.txtVolume.TabIndex = 4;
      // 
      // labDriveOptions
      // 
      this.labDriveOptions.AutoSize = true;
      this.labDriveOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labDriveOptions.Location = new System.Drawing.Point(108, 87);
      this.labDriveOptions.Name = "labDriveOptions";
      this.labDriveOptions.Size = new System.Drawing.Size(109, 13);
      this.labDriveOptions.TabIndex = 5;
      this.labDriveOptions.Text = "Drive Label Options";
      // 
      // butChangeVolume
      // 
      this.butChangeVolume.Location = new System.Drawing.Point(432, 243);
      this.butChangeVolume.Name = "butChangeVolume";
      this.butChangeVolume.Size = new System.Drawing.Size(131, 23);
      this.butChangeVolume.TabIndex = 5;
      this.butChangeVolume.Text = "Change Volume";
      this.butChangeVolume.ToolTipText = "New volume name for this removable drive";
      this.butChangeVolume.Click += new System.EventHandler(this.butChangeVolume_Click);
      // 
      // labDrive
      // 
      this.labDrive.Location = new System.Drawing.Point(108, 116);
      this.labDrive.Name = "labDrive";
      this.labDrive.Size = new System.Drawing.Size(484, 21);
      this.labDrive.TabIndex = 6;
      this.labDrive.Text = "This method works even if you delete and recreate the volume.  You may reassign " + 
          "the drive letter freely.";
      // 
      // labVolume
      // 
      this.labVolume.Location = new System.Drawing.Point(108, 187);
      this.labVolume.Name = "labVolume";
      this.labVolume.Size = new System.Drawing.Size(446, 42);
      this.labVolume.TabIndex = 7;
      this.labVolume.Text = resources.GetString("labVolume.Text");
      // 
      // butAdvanced
      // 
      this.butAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.butAdvanced.Location = new System.Drawing.Point(590, 248);
      this.butAdvanced.Name = "butAdvanced";
      this.butAdvanced.Size = new System.Drawing.Size(110, 23);
      this.butAdvanced.TabIndex = 6;
      this.butAdvanced.Text = "Advanced";
      this.butAdvanced.Visible = false;
      this.butAdvanced.Click += new System.EventHandler(this.butAdvanced_Click);
      // 
      // itemPanel1
      // 
      this.itemPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.itemPanel1.BackgroundStyle.BackColor = System.Drawing.Color.White;
      this.itemPanel1.BackgroundStyle.BorderBottomWidth = 1;
      this.itemPanel1.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
      this.itemPanel1.BackgroundStyle.BorderLeftWidth = 1;
      this.itemPanel1.BackgroundStyle.BorderRightWidth = 1;
      this.itemPanel1.BackgroundStyle.BorderTopWidth = 1;
      this.itemPanel1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.itemPanel1.BackgroundStyle.PaddingBottom = 1;
      this.itemPanel1.BackgroundStyle.PaddingLeft = 1;
      this.itemPanel1.BackgroundStyle.PaddingRight = 1;
      this.itemPanel1.BackgroundStyle.PaddingTop = 1;
      this.itemPanel1.ContainerControlProcessDialogKey = true;
      this.itemPanel1.DragDropSupport = true;
      this.itemPanel1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem1,
            this.butMyDocuments,
            this.butMyMusic,
            this.butMyPictures,
            this.butMyVideos,
            this.butRecent});
      this.itemPanel1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
      this.itemPanel1.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
      this.itemPanel1.Location = new System.Drawing.Point(581, 12);
      this.itemPanel1.Name = "itemPanel1";
      this.itemPanel1.Size = new System.Drawing.Size(119, 138);
      this.itemPanel1.TabIndex = 9;
      this.itemPanel1.Text = "itemContainer1";
      // 
      // labelItem1
      // 
      this.labelItem1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelItem1.Name = "labelItem1";
      this.labelItem1.Text = "Choose Folders";
      // 
      // butMyDocuments
      // 
      this.butMyDocuments.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
      this.butMyDocuments.Image = global::TorteNor.Properties.Resources.MyDocs16;
      this.butMyDocuments.Name = "butMyDocuments";
      this.butMyDocuments.Text = "  My Doc&uments";
      this.butMyDocuments.Click += new System.EventHandler(this.butMyDocuments_Click);
      // 
      // butMyMusic
      // 
      this.butMyMusic.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
      this.butMyMusic.Image = global::TorteNor.Properties.Resources.MyMusic16;
      this.butMyMusic.Name = "butMyMusic";
      this.butMyMusic.Text = "  My M&usic";
      this.butMyMusic.Click += new System.EventHandler(this.butMyMusic_Click);
      // 
      // butMyPictures
      // 
      this.butMyPictures.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
      this.butMyPictures.Image = global::TorteNor.Properties.Resources.MyPictures16;
      this.butMyPictures.Name = "butMyPictures";
      this.butMyPictures.Text = "   My Pi&ctures";
      this.butMyPictures.Click += new System.EventHandler(this.butMyPictures_Click);
      // 
      // butMyVideos
      // 
      this.butMyVideos.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
      this.butMyVideos.Image = global::TorteNor.Properties.Resources.MyVideos16;
      this.butMyVideos.Name = "butMyVideos";
      this.butMyVideos.Text = "   My Vid&eos";
      this.butMyVideos.Click += new System.EventHandler(this.butMyVideos_Click);
      // 
      // butRecent
      // 
      this.butRecent.AutoExpandOnClick = true;
      this.butRecent.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
      this.butRecent.Enabled = false;
      this.butRecent.Image = global::TorteNor.Properties.Resources.MyDocs16;
      this.butRecent.Name = "butRecent";
      this.butRecent.Text = "&Recent Folders";
      // 
      // chkVSS
      // 
      this.chkVSS.AutoSize = true;
      this.chkVSS.Location = new System.Drawing.Point(108, 47);
      this.chkVSS.Name = "chkVSS";
      this.chkVSS.Size = new System.Drawing.Size(457, 17);
      this.chkVSS.TabIndex = 1;
      this.chkVSS.Text = "Use Volume Shadow Service (VSS) to create a snapshot copy of the drive before bac" +
    "kup (recommended)";
      // 
      // FileSystemWindowsForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.ClientSize = new System.Drawing.Size(712, 283);
      this.Controls.Add(this.chkVSS);
      this.Controls.Add(this.itemPanel1);
      this.Controls.Add(this.butAdvanced);
      this.Controls.Add(this.labVolume);
      this.Controls.Add(this.labDrive);
      this.Controls.Add(this.butChangeVolume);
      this.Controls.Add(this.labDriveOptions);
      this.Controls.Add(this.txtVolume);
      this.Controls.Add(this.rbDrive);
      this.Controls.Add(this.rbVolume);
      this.Controls.Add(this.labFolder);
      this.Controls.Add(this.dePath);
      this.Location = new System.Drawing.Point(0, 0);
      this.Name = "FileSystemWindowsForm";
      this.Text = "FileSystemWindowsForm";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
