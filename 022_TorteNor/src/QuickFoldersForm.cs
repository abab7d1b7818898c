/*
 * Dialog that collects a left and a right Windows folder for a new sync pair and adds the pair to
 * the given project once both folders check out. Shortcut buttons for the user's special folders
 * and a menu of up to 20 recent folders fill whichever path box last had focus. The recent list is
 * loaded from the Windows file-system settings when the form is shown and saved back on each OK.
 * After the dialog closes with OK, the caller reads SyncPair, CreatePlanNow and UseFullScreen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TORTALIX.General;
using TORTALIX.WinControls;
using LorneTor;
using DevComponents.DotNetBar;
using System.Drawing;

namespace TorteNor
{
	/// <summary>
	/// Quick selection of the left and right folders of a new sync pair
	/// that is added to a SyncProject.
	/// </summary>
	public class QuickFoldersForm :AdvancedForm
	{

		private SyncProject _Project;
		private bool _NewProject;
		private FileSystemWindows _LeftFS = new FileSystemWindows();
		private FileSystemWindows _RightF = new FileSystemWindows();
		/// <summary>
		/// Most recent first and capped at 20 by AddRecentDir; each entry is also the text of a
		/// menu item under butRecent.
		/// </summary>
		private List<string> _RecentDirs = new List<string>();
		/// <summary>
		/// Stays false until the right box gets focus, so shortcuts fill the left box by default.
		/// </summary>
		private bool _RightFolderSelected;
		private SyncPair _SyncPair;
		private bool _CreatePlanNow;
		private bool _UseFullScreen;

		#region " Windows Form Designer generated code "

		private IContainer components;
		private AdvancedDirEdit deLeftDir;
		private AdvancedDirEdit deRightDir;
		private AdvancedLabel labLeftSideFolder;
		private AdvancedLabel labRightSideFolder;
		private AdvancedButton butUseFullScreen;
		private AdvancedButton butOk;
		private AdvancedButton butCancel;
		private AdvancedLabel advancedLabel1;
		private AdvancedLabel advancedLabel2;
		private ItemPanel ipQuickSelection;
		private LabelItem labelItem1;
		private ButtonItem butMyDocuments;
		private ButtonItem butMyMusic;
		private ButtonItem butMyPictures;
		private ButtonItem butMyVideos;
		private ButtonItem butRecent;
		private AdvancedButton butHelp;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.deLeftDir = new AdvancedDirEdit();
			this.deRightDir = new AdvancedDirEdit();
			this.labLeftSideFolder = new AdvancedLabel();
			this.labRightSideFolder = new AdvancedLabel();
			this.butUseFullScreen = new AdvancedButton();
			this.butOk = new AdvancedButton();
			this.butCancel = new AdvancedButton();
			this.advancedLabel1 = new AdvancedLabel();
			this.advancedLabel2 = new AdvancedLabel();
			this.ipQuickSelection = new ItemPanel();
			this.labelItem1 = new LabelItem();
			this.butMyDocuments = new ButtonItem();
			this.butMyMusic = new ButtonItem();
			this.butMyPictures = new ButtonItem();
			this.butMyVideos = new ButtonItem();
			this.butRecent = new ButtonItem();
			this.butHelp = new AdvancedButton();
			this.SuspendLayout();
			// 
			// deLeftDir
			// 
			this.deLeftDir.BackColor = SystemColors.Window;
			this.deLeftDir.Location = new Point(118, 55);
			this.deLeftDir.Name = ProtectedStrings.Get(17748);
			this.deLeftDir.Required = true;
			this.deLeftDir.Size = new Size(455, 20);
			this.deLeftDir.TabIndex = 0;
			this.deLeftDir.TextBackColor = SystemColors.Window;
			this.deLeftDir.TextForeColor = SystemColors.WindowText;
			this.deLeftDir.Enter += new EventHandler(this.deLeftDir_Enter);
			// 
			// deRightDir
			// 
			this.deRightDir.BackColor = SystemColors.Window;
			this.deRightDir.Location = new Point(117, 97);
			this.deRightDir.Name = ProtectedStrings.Get(17770);
			this.deRightDir.Required = true;
			this.deRightDir.Size = new Size(456, 20);
			this.deRightDir.TabIndex = 1;
			this.deRightDir.TextBackColor = SystemColors.Window;
			this.deRightDir.TextForeColor = SystemColors.WindowText;
			this.deRightDir.Enter += new EventHandler(this.deRightDir_Enter);
			// 
			// labLeftSideFolder
			// 
			this.labLeftSideFolder.AutoSize = true;
			this.labLeftSideFolder.Location = new Point(35, 59);
			this.labLeftSideFolder.Name = ProtectedStrings.Get(17794);
			this.labLeftSideFolder.Size = new Size(76, 13);
			this.labLeftSideFolder.TabIndex = 2;
			this.labLeftSideFolder.Text = ProtectedStrings.Get(12572);
			// 
			// labRightSideFolder
			// 
			this.labRightSideFolder.AutoSize = true;
			this.labRightSideFolder.Location = new Point(28, 101);
			this.labRightSideFolder.Name = ProtectedStrings.Get(17832);
			this.labRightSideFolder.Size = new Size(83, 13);
			this.labRightSideFolder.TabIndex = 3;
			this.labRightSideFolder.Text = ProtectedStrings.Get(12608);
			// 
			// butUseFullScreen
			// 
			this.butUseFullScreen.Location = new Point(12, 234);
			this.butUseFullScreen.Name = ProtectedStrings.Get(17872);
			this.butUseFullScreen.Size = new Size(117, 23);
			this.butUseFullScreen.TabIndex = 4;
			this.butUseFullScreen.Text = ProtectedStrings.Get(17908);
			this.butUseFullScreen.Click += new EventHandler(this.butUseFullScreen_Click);
			// 
			// butOk
			// 
			this.butOk.Location = new Point(461, 234);
			this.butOk.Name = ProtectedStrings.Get(596);
			this.butOk.Size = new Size(75, 23);
			this.butOk.TabIndex = 5;
			this.butOk.Text = ProtectedStrings.Get(610);
			this.butOk.Click += new EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = DialogResult.Cancel;
			this.butCancel.Location = new Point(542, 234);
			this.butCancel.Name = ProtectedStrings.Get(558);
			this.butCancel.Size = new Size(75, 23);
			this.butCancel.TabIndex = 6;
			this.butCancel.Text = ProtectedStrings.Get(580);
			// 
			// advancedLabel1
			// 
			this.advancedLabel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.advancedLabel1.Location = new Point(12, 9);
			this.advancedLabel1.Name = ProtectedStrings.Get(2554);
			this.advancedLabel1.Size = new Size(686, 43);
			this.advancedLabel1.TabIndex = 7;
			this.advancedLabel1.Text = ProtectedStrings.Get(17942);
			// 
			// advancedLabel2
			// 
			this.advancedLabel2.Location = new Point(11, 180);
			this.advancedLabel2.Name = ProtectedStrings.Get(3016);
			this.advancedLabel2.Size = new Size(278, 49);
			this.advancedLabel2.TabIndex = 8;
			this.advancedLabel2.Text = ProtectedStrings.Get(18304);
			// 
			// ipQuickSelection
			// 
			this.ipQuickSelection.BackgroundStyle.BackColor = Color.White;
			this.ipQuickSelection.BackgroundStyle.BorderBottomWidth = 1;
			this.ipQuickSelection.BackgroundStyle.BorderColor = Color.FromArgb(127, 157, 185);
			this.ipQuickSelection.BackgroundStyle.BorderLeftWidth = 1;
			this.ipQuickSelection.BackgroundStyle.BorderRightWidth = 1;
			this.ipQuickSelection.BackgroundStyle.BorderTopWidth = 1;
			this.ipQuickSelection.BackgroundStyle.PaddingBottom = 1;
			this.ipQuickSelection.BackgroundStyle.PaddingLeft = 1;
			this.ipQuickSelection.BackgroundStyle.PaddingRight = 1;
			this.ipQuickSelection.BackgroundStyle.PaddingTop = 1;
			this.ipQuickSelection.Items.AddRange(new BaseItem[] {
				this.labelItem1,
				this.butMyDocuments,
				this.butMyMusic,
				this.butMyPictures,
				this.butMyVideos,
				this.butRecent});
			this.ipQuickSelection.LayoutOrientation = eOrientation.Vertical;
			this.ipQuickSelection.Location = new Point(581, 77);
			this.ipQuickSelection.Name = ProtectedStrings.Get(13872);
			this.ipQuickSelection.Size = new Size(119, 138);
			this.ipQuickSelection.TabIndex = 10;
			this.ipQuickSelection.Text = ProtectedStrings.Get(13872);
			// 
			// labelItem1
			// 
			this.labelItem1.Font = new Font(ProtectedStrings.Get(7338), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelItem1.Name = ProtectedStrings.Get(13908);
			this.labelItem1.Text = ProtectedStrings.Get(13932);
			// 
			// butMyDocuments
			// 
			this.butMyDocuments.ButtonStyle = eButtonStyle.ImageAndText;
			this.butMyDocuments.Image = TorteNor.Properties.Resources.MyDocs16;
			this.butMyDocuments.ImagePaddingHorizontal = 8;
			this.butMyDocuments.Name = ProtectedStrings.Get(13972);
			this.butMyDocuments.Text = ProtectedStrings.Get(14004);
			this.butMyDocuments.Click += new EventHandler(this.butMyDocuments_Click);
			// 
			// butMyMusic
			// 
			this.butMyMusic.ButtonStyle = eButtonStyle.ImageAndText;
			this.butMyMusic.Image = TorteNor.Properties.Resources.MyMusic16;
			this.butMyMusic.ImagePaddingHorizontal = 8;
			this.butMyMusic.Name = ProtectedStrings.Get(14032);
			this.butMyMusic.Text = ProtectedStrings.Get(14056);
			this.butMyMusic.Click += new EventHandler(this.butMyMusic_Click);
			// 
			// butMyPictures
			// 
			this.butMyPictures.ButtonStyle = eButtonStyle.ImageAndText;
			this.butMyPictures.Image = TorteNor.Properties.Resources.MyPictures16;
			this.butMyPictures.ImagePaddingHorizontal = 8;
			this.butMyPictures.Name = ProtectedStrings.Get(14076);
			this.butMyPictures.Text = ProtectedStrings.Get(14106);
			this.butMyPictures.Click += new EventHandler(this.butMyPictures_Click);
			// 
			// butMyVideos
			// 
			this.butMyVideos.ButtonStyle = eButtonStyle.ImageAndText;
			this.butMyVideos.Image = TorteNor.Properties.Resources.MyVideos16;
			this.butMyVideos.ImagePaddingHorizontal = 8;
			this.butMyVideos.Name = ProtectedStrings.Get(14132);
			this.butMyVideos.Text = ProtectedStrings.Get(14158);
			this.butMyVideos.Click += new EventHandler(this.butMyVideos_Click);
			// 
			// butRecent
			// 
			this.butRecent.AutoExpandOnClick = true;
			this.butRecent.ButtonStyle = eButtonStyle.ImageAndText;
			this.butRecent.Enabled = false;
			this.butRecent.Image = TorteNor.Properties.Resources.MyDocs16;
			this.butRecent.ImagePaddingHorizontal = 8;
			this.butRecent.Name = ProtectedStrings.Get(14180);
			this.butRecent.Text = ProtectedStrings.Get(14202);
			// 
			// butHelp
			// 
			this.butHelp.Location = new Point(623, 234);
			this.butHelp.Name = ProtectedStrings.Get(528);
			this.butHelp.Size = new Size(75, 23);
			this.butHelp.TabIndex = 11;
			this.butHelp.Text = ProtectedStrings.Get(546);
			this.butHelp.Click += new EventHandler(this.butHelp_Click);
			// 
			// QuickFoldersForm
			// 
			this.AcceptButton = this.butOk;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Window;
			this.CancelButton = this.butCancel;
			this.ClientSize = new Size(710, 269);
			this.Controls.Add(this.butHelp);
			this.Controls.Add(this.ipQuickSelection);
			this.Controls.Add(this.advancedLabel2);
			this.Controls.Add(this.advancedLabel1);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.butUseFullScreen);
			this.Controls.Add(this.labRightSideFolder);
			this.Controls.Add(this.labLeftSideFolder);
			this.Controls.Add(this.deRightDir);
			this.Controls.Add(this.deLeftDir);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Location = new Point(0, 0);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = ProtectedStrings.Get(18596);
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = ProtectedStrings.Get(18632);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// The paths only prefill the boxes; the project is changed only by butOk_Click.
		/// </summary>
		public QuickFoldersForm(SyncProject Project, bool NewProject, string LeftPath, string RightPath)
		{
			InitializeComponent();
			HelpTopicId = 65;
			_Project = Project;
			_NewProject = NewProject;
			this.deLeftDir.DirectoryName = LeftPath;
			this.deRightDir.DirectoryName = RightPath;
		}

		protected override void OnShowing(AdvancedFormShowingEventArgs e)
		{
			base.OnShowing(e);

			Dictionary<string, string> strc = SyncOptionsStore.Options.GetSettingsForFileSystem(FileSystems.GetFileSystemTypeInfo(typeof(FileSystemWindows)).TypeName);
			// Keys are the stored prefix plus 0 to 19; missing indexes are skipped, so the menu
			// closes any gaps, and it stays disabled if no key is found.
			for (int i = 0; i < 20; i++) {
				if (strc.ContainsKey(ProtectedStrings.Get(12646) + i.ToString())) {
					_RecentDirs.Add(strc[ProtectedStrings.Get(12646) + i.ToString()]);

					ButtonItem tx = new ButtonItem();
					tx.Text = _RecentDirs[_RecentDirs.Count - 1];
					tx.Click += new EventHandler(RecentDirClick);

					butRecent.SubItems.Add(tx);
					butRecent.Enabled = true;
				}
			}
		}

		private void deLeftDir_Enter(object sender, EventArgs e)
		{
			_RightFolderSelected = false;
		}

		private void deRightDir_Enter(object sender, EventArgs e)
		{
			_RightFolderSelected = true;
		}

		/// <summary>
		/// Like the other shortcut handlers, this ignores clicks while the application is busy.
		/// </summary>
		private void butMyDocuments_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy)
				return;
			if (_RightFolderSelected)
				this.deRightDir.DirectoryName = SystemInfo.MyDocumentsFolder;
			else
				this.deLeftDir.DirectoryName = SystemInfo.MyDocumentsFolder;
		}

		private void butMyMusic_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy)
				return;
			if (_RightFolderSelected)
				this.deRightDir.DirectoryName = SystemInfo.MyMusicFolder;
			else
				this.deLeftDir.DirectoryName = SystemInfo.MyMusicFolder;
		}

		private void butMyPictures_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy)
				return;
			if (_RightFolderSelected)
				this.deRightDir.DirectoryName = SystemInfo.MyPicturesFolder;
			else
				this.deLeftDir.DirectoryName = SystemInfo.MyPicturesFolder;
		}

		private void butMyVideos_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy)
				return;
			if (_RightFolderSelected)
				this.deRightDir.DirectoryName = SystemInfo.MyVideosFolder;
			else
				this.deLeftDir.DirectoryName = SystemInfo.MyVideosFolder;
		}

		private void RecentDirClick(object sender, EventArgs e)
		{
			if (AppStatus.Busy)
				return;
			// The menu item's text is the stored path itself, so it is copied into the box
			// unchanged.
			if (_RightFolderSelected)
				this.deRightDir.DirectoryName = ((ButtonItem)sender).Text;
			else
			this.deLeftDir.DirectoryName = ((ButtonItem)sender).Text;
		}

		private void butOk_Click(object sender, EventArgs e)
		{
			if (!ValidControls())
				return;

			// The comparison ignores case, so "C:\Data" and "c:\data" are rejected, but "C:\Data\"
			// differs from "C:\Data" and passes.
			if (deLeftDir.DirectoryName.ToLower() == deRightDir.DirectoryName.ToLower()) {
				Prompt.Error(ProtectedStrings.Get(17180));
				return;
			}

			// Both paths are recorded before the availability checks, so a folder that later fails
			// is still stored; the right path is added second and ends up first in the list.
			AddRecentDir(this.deLeftDir.DirectoryName);
			AddRecentDir(this.deRightDir.DirectoryName);

			_SyncPair = new SyncPair();
			// The pair is added to the project only after both locations pass the check.
			_SyncPair.LeftSyncLocation.FileSystemClass = typeof(FileSystemWindows);
			_SyncPair.LeftSyncLocation.Path = this.deLeftDir.DirectoryName;
			_SyncPair.RightSyncLocation.FileSystemClass = typeof(FileSystemWindows);
			_SyncPair.RightSyncLocation.Path = this.deRightDir.DirectoryName;
			// This runs before CheckStatus, so a path rewritten to a volume label is the one that
			// gets checked.
			CheckTrackVolume(_SyncPair.LeftSyncLocation);
			CheckTrackVolume(_SyncPair.RightSyncLocation);

			// The try/finally keeps BusyOff paired with BusyOn even if CheckStatus throws.
			AppStatus.BusyOn(ProtectedStrings.Get(17274));
			SyncLocationStatus _LocationStatus;
			try {
				_LocationStatus = _SyncPair.LeftSyncLocation.CheckStatus();
			} finally {
				AppStatus.BusyOff();
			}
			if (_LocationStatus == SyncLocationStatus.NotAvailable) {
				Prompt.Error(_SyncPair.LeftSyncLocation.ConnectError);
				return;
			}

			AppStatus.BusyOn(ProtectedStrings.Get(17274));
			try {
				_LocationStatus = _SyncPair.RightSyncLocation.CheckStatus();
			} finally {
				AppStatus.BusyOff();
			}
			if (_LocationStatus == SyncLocationStatus.NotAvailable) {
				Prompt.Error(_SyncPair.RightSyncLocation.ConnectError);
				return;
			}

			// Asked only for new projects; otherwise CreatePlanNow keeps its default of false.
			if (_NewProject)
				_CreatePlanNow = Prompt.Confirm(ProtectedStrings.Get(17312));

			_Project.SyncPairs.Add(_SyncPair);
			// Setting DialogResult closes the modal dialog; every earlier return leaves it open.
			DialogResult = DialogResult.OK;

		}

		private void butUseFullScreen_Click(object sender, EventArgs e)
		{
			// Closes with OK without adding any pair to the project; the caller tells this case
			// apart through UseFullScreen.
			_UseFullScreen = true;
			DialogResult = DialogResult.OK;
		}

		#endregion

		#region " Properties "
		public SyncPair SyncPair {
			get { return _SyncPair; }
		}

		public bool CreatePlanNow {
			get { return _CreatePlanNow; }
		}

		public bool UseFullScreen {
			get { return _UseFullScreen; }
		}

		#endregion

		#region " Recent directories handling "
		/// <summary>
		/// Removes the first entry that matches ignoring case and inserts the new path at the
		/// front, keeping the spelling just given. For example, [A, B, C] plus "b" gives [b, A, C].
		/// It then rewrites every key from index 0 upward.
		/// </summary>
		private void AddRecentDir(string DirPath)
		{
			string _C = DirPath.ToLower();
			for (int i = 0; i < _RecentDirs.Count; i++) {
				if (_RecentDirs[i].ToLower() == _C) {
					_RecentDirs.RemoveAt(i);
					break;
				}
			}
			_RecentDirs.Insert(0, DirPath);
			// Trimming from the end drops the oldest entries, for example the 21st after an
			// insert.
			while (_RecentDirs.Count > 20)
				_RecentDirs.RemoveAt(_RecentDirs.Count - 1);
			Dictionary<string, string> strc = new Dictionary<string, string>();
			strc.Clear();
			for (int i = 0; i < _RecentDirs.Count; i++) {
				strc.Add(ProtectedStrings.Get(12646) + i.ToString(), _RecentDirs[i]);
			}
			SyncOptionsStore.Options.SetSettingsForFileSystem(FileSystems.GetFileSystemTypeInfo(typeof(FileSystemWindows)).TypeName, strc);

		}

		#endregion


		private void butHelp_Click(System.Object sender, System.EventArgs e)
		{
			HelpTools.ShowTopic(this, HelpTopicId);
		}

		/// <summary>
		/// Changes Location.Path in place, and only after the user confirms.
		/// </summary>
		private void CheckTrackVolume(SyncLocation Location)
		{
			// Asks whether a path on a drive letter should be stored
			// by the volume label of that drive instead.
			string _Path = Location.Path;
			string _TrackLetter;
			// Only paths of the drive-letter type are handled; the first character of the drive
			// part is used as the letter.
			if (FileTools.GetPathType(_Path) == FileTools.DirPathType.Drive) {
				_TrackLetter = FileTools.GetFileDrive(_Path)[0].ToString();
			} else
				return;
			if (_TrackLetter == ProtectedStrings.Get(13182))
				return;
			System.IO.DriveInfo _Info = new System.IO.DriveInfo(_TrackLetter);
			// A drive that is not ready, or that has an empty label, leaves the path unchanged.
			if (!_Info.IsReady)
				return;
			string _VolName = _Info.VolumeLabel;
			if (_VolName == string.Empty)
				return;
			if (!Prompt.Confirm(ProtectedStrings.Get(17438) + System.Environment.NewLine + System.Environment.NewLine + _Path + System.Environment.NewLine + System.Environment.NewLine + ProtectedStrings.Get(17626), true))
				return;
			// Drops the first two characters (letter and colon) and keeps the rest, so "D:\Photos"
			// becomes the prefix, the label, the separator and then "\Photos".
			Location.Path = ProtectedStrings.Get(13064) + _VolName + ProtectedStrings.Get(1160) + StrTools.Right(_Path, _Path.Length - 2);
		}

	}

}
