/*
 * Handles the main form's ribbon and keyboard commands for the options, help, logs, quick-start
 * dialogs, about box, colour styles and animation, plus opening, showing properties of and
 * deleting files and folders in a sync pair. Most handlers first return when AppStatus.Busy is
 * set, so no dialog or file action starts while an operation is running. Options are held in the
 * stores and saved right after a dialog only when their Changed flag is set. File actions work out
 * a Side (Left, Right or Both), ask the user through SideForm when it is still undetermined, and
 * then act on each chosen side's location.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using TORTALIX.General;
using TORTALIX.WinControls;
using TORTALIX.DotNetBar;
using LorneTor;
using TORTALIX.Company;

namespace TorteNor
{
	public partial class MainForm : AdvancedRibbonForm
	{
		/// <summary>
		/// Runs the sync plan for the selected items only when no other operation is in progress.
		/// </summary>
		private void butSyncPlanStartSelected_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			SyncPlanForm.RunSyncSelected();
		}

		/// <summary>
		/// Shows the options dialog and returns without saving anything if it is not closed with
		/// OK. Each of the three stores is saved only when its Changed flag is set. The current
		/// form's SetOptions is called only when the sync options changed, because the early return
		/// skips it when only the file-pattern or archive options changed.
		/// </summary>
		private void ShowOptions()
		{
			SyncOptionsForm Form = new SyncOptionsForm();
			if (Form.ShowDialog() != DialogResult.OK) return;

			if (FilePatternOptions.OptionsStore.Changed) FilePatternOptions.OptionsStore.Save();

			if (TORTALIX.ArchiveCommon.ArchiveCommonOptionsStore.Changed)
				TORTALIX.ArchiveCommon.ArchiveCommonOptionsStore.SaveOptions();

			if (!SyncOptionsStore.Changed) return;
			SyncOptionsStore.SaveOptions();
			CurrentForm.SetOptions();
		}

		/// <summary>
		/// The Tools and Options buttons share ShowOptions, so both open the same dialog.
		/// </summary>
		private void butTools_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			ShowOptions();
		}

		private void butOptions_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			ShowOptions();
		}

		private void ShowSystemInfo()
		{
			Prompt.Info(SystemInfo.ToString());
		}

		/// <summary>
		/// Unlike most handlers here, this one has no busy check, so system info can be shown while
		/// an operation runs.
		/// </summary>
		private void butSystemInfo_Click(object sender, EventArgs e)
		{
			ShowSystemInfo();
		}

		private void butViewEventLog_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			Logging.ViewEventLog();
		}

		private void butEmailEventLog_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			Support.EmailEventLog();
		}

		private void butTraceLog_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			ShowTraceNames();
		}

		private void ShowTraceNames()
		{
			using (TraceNamesForm Form = new TraceNamesForm())
			{
				Form.ShowDialog();
			}
		}

		/// <summary>
		/// Picks the help topic from whichever tab flag is checked first, in the order home,
		/// explorer, sync plan, history, report. If none of the flags is set, no help is shown.
		/// </summary>
		private void ShowHelp()
		{
			if (HomeShowing)
			{
				HelpTools.ShowTopic(this, HelpTopics.HomeTab);
				return;
			}

			if (ExplorerShowing)
			{
				HelpTools.ShowTopic(this, HelpTopics.ExplorerTab);
				return;
			}

			if (SyncPlanShowing)
			{
				HelpTools.ShowTopic(this, HelpTopics.SyncPlanTab);
				return;
			}

			if (HistoryShowing)
			{
				HelpTools.ShowTopic(this, HelpTopics.HistoryTab);
				return;
			}

			if (ReportShowing)
			{
				HelpTools.ShowTopic(this, HelpTopics.ReportTab);
				return;
			}
		}

		private void butHelp_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			ShowHelp();
		}

		private void butManual_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			ShowHelp();
		}

		private void Forum()
		{
			FileTools.RunFile(ProgramInfo.Forum);
		}

		private void butForum_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			Forum();
		}

		private void butSupport_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			Support.StartEmail();
		}

		/// <summary>
		/// The options are saved unconditionally after the reset, not only when Changed is set.
		/// Answering No leaves the dialogs and quick-start flags untouched.
		/// </summary>
		private void ResetHintDialogs()
		{
			if (!Prompt.Confirm("Reset (show again) all the hint/how-to dialogs?" + Environment.NewLine + Environment.NewLine + "Click Yes to show them again.")) return;
			OptionalDialogTools.ResetDialogs();
			Options.ResetQuickStart();
			SyncOptionsStore.SaveOptions();
		}

		private void butResetHintDialogs_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			ResetHintDialogs();
		}

		private void butSuvey_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			Survey.AnswerSurvey();
		}

		/// <summary>
		/// Matches CurrentForm by reference against each tab form and calls the Show variant, which
		/// ignores the per-tab QuickStart option so the user can always reopen the guide. If
		/// CurrentForm matches none of the five forms, nothing is shown.
		/// </summary>
		internal void ShowQuickStart()
		{
			if (AppStatus.Busy) return;

			if (object.ReferenceEquals(CurrentForm, HomeForm))
			{
				ShowQuickStartHome();
				return;
			}

			if (object.ReferenceEquals(CurrentForm, ExplorerForm))
			{
				ShowQuickStartExplorer();
				return;
			}

			if (object.ReferenceEquals(CurrentForm, SyncPlanForm))
			{
				ShowQuickStartSyncPlan();
				return;
			}

			if (object.ReferenceEquals(CurrentForm, HistoryForm))
			{
				ShowQuickStartHistory();
				return;
			}

			if (object.ReferenceEquals(CurrentForm, ReportForm))
			{
				ShowQuickStartReport();
				return;
			}
		}

		/// <summary>
		/// This is the automatic variant. It shows the home guide only when nothing is busy, the
		/// form has finished initialising, and Options.QuickStartHome is still true. The explorer,
		/// sync plan, history and report variants below follow the same three checks.
		/// </summary>
		private void QuickStartHome()
		{
			if (AppStatus.Busy) return;
			if (!_Initialized) return;

			if (!Options.QuickStartHome) return;

			ShowQuickStartHome();
		}

		/// <summary>
		/// The dialog receives Options, so it can change settings such as the quick-start flag.
		/// Options are saved afterwards only when the store reports a change. The four Show methods
		/// below for the other tabs work the same way.
		/// </summary>
		private void ShowQuickStartHome()
		{
			if (!_Initialized) return;

			QuickStartHomeForm Form = new QuickStartHomeForm(Options);
			Form.ShowDialog();

			if (SyncOptionsStore.Changed) SyncOptionsStore.SaveOptions();
		}

		private void QuickStartExplorer()
		{
			if (AppStatus.Busy) return;
			if (!_Initialized) return;

			if (!Options.QuickStartExplorer) return;

			ShowQuickStartExplorer();
		}

		private void ShowQuickStartExplorer()
		{
			if (!_Initialized) return;

			QuickStartExplorerForm Form = new QuickStartExplorerForm(Options);
			Form.ShowDialog();

			if (SyncOptionsStore.Changed) SyncOptionsStore.SaveOptions();
		}

		internal void QuickStartSyncPlan()
		{
			if (AppStatus.Busy) return;
			if (!_Initialized) return;

			if (!Options.QuickStartSyncPlan) return;

			ShowQuickStartSyncPlan();
		}

		private void ShowQuickStartSyncPlan()
		{
			if (!_Initialized) return;

			QuickStartSyncPlanForm Form = new QuickStartSyncPlanForm(Options);
			Form.ShowDialog();

			if (SyncOptionsStore.Changed) SyncOptionsStore.SaveOptions();
		}

		private void QuickStartHistory()
		{
			if (AppStatus.Busy) return;
			if (!_Initialized) return;

			if (!Options.QuickStartHistory) return;

			ShowQuickStartHistory();
		}

		private void ShowQuickStartHistory()
		{
			if (!_Initialized) return;
			QuickStartHistoryForm Form = new QuickStartHistoryForm(Options);
			Form.ShowDialog();

			if (SyncOptionsStore.Changed) SyncOptionsStore.SaveOptions();
		}

		internal void QuickStartReport()
		{
			if (AppStatus.Busy) return;
			if (!_Initialized) return;

			if (!Options.QuickStartReport) return;

			ShowQuickStartReport();
		}

		private void ShowQuickStartReport()
		{
			if (!_Initialized) return;

			QuickStartReportForm Form = new QuickStartReportForm(Options);
			Form.ShowDialog();

			if (SyncOptionsStore.Changed) SyncOptionsStore.SaveOptions();
		}

		private void butQuickStart_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			ShowQuickStart();
		}

		/// <summary>
		/// Once the about box closes, a true result from RefreshLicensed causes the sync pairs to
		/// be reloaded. SetOptions on the current form runs in every case, whether or not the
		/// licence state changed. Splash is passed through to the dialog unchanged.
		/// </summary>
		private void ShowAbout(bool Splash)
		{
			using (AboutForm Form = new AboutForm())
			{
				Form.ProgramIcon = Properties.Resources.TorteNor96;
				Form.Splash = Splash;
				Form.ShowDialog();
			}

			if (FileSystems.RefreshLicensed())
			{
				RefreshSyncPairs();
			}

			CurrentForm.SetOptions();
		}

		private void ShowAbout()
		{
			ShowAbout(false);
		}

		private void butAbout_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			ShowAbout();
		}

		/// <summary>
		/// Escape is handled before any busy check, so it can reach a running operation. It sets
		/// _Aborted, tells the sync plan and explorer forms to abort, and rewrites the status text:
		/// for example "Copying..." becomes "Copying, aborting...". A message without "..." is left
		/// as it is. Ctrl+T opens the trace names dialog, but only when nothing is busy.
		/// </summary>
		private void MainForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				_Aborted = true;
				AppStatus.Message = AppStatus.Message.Replace("...", ", aborting...");
				SyncPlanForm.Abort();
				ExplorerForm.Abort();
				return;
			}

			if (e.KeyCode == Keys.T && e.Control)
			{
				if (AppStatus.Busy) return;
				ShowTraceNames();
			}

		}

		/// <summary>
		/// Reads the style from the style manager. Setting it applies the style, stores the style
		/// name in Options.ColorScheme, and saves the options if that changed anything. All eight
		/// style buttons are then cleared and only the button matching the new value is checked. A
		/// style missing from the switch leaves every button unchecked.
		/// </summary>
		public eStyle ColorStyle
		{
			get { return styleManager.ManagerStyle; }
			set
			{
				styleManager.ManagerStyle = value;
				Options.ColorScheme = value.ToString();
				if (SyncOptionsStore.Changed) SyncOptionsStore.SaveOptions();

				butColorSchemeBlack.Checked = false;
				butColorSchemeBlue.Checked = false;
				butColorSchemeSilver.Checked = false;
				butStyleOffice2013.Checked = false;
				butStyleWindows7Blue.Checked = false;
				butColorSchemeOffice2007Black.Checked = false;
				butColorSchemeOffice2007Blue.Checked = false;
				butColorSchemeOffice2007Silver.Checked = false;
				switch (value)
				{
					case eStyle.Office2010Black:
						butColorSchemeBlack.Checked = true;
						break;
					case eStyle.Office2010Blue:
						butColorSchemeBlue.Checked = true;
						break;
					case eStyle.Office2010Silver:
						butColorSchemeSilver.Checked = true;
						break;
					case eStyle.Metro:
						butStyleOffice2013.Checked = true;
						break;
					case eStyle.Windows7Blue:
						butStyleWindows7Blue.Checked = true;
						break;
					case eStyle.Office2007Black:
						butColorSchemeOffice2007Black.Checked = true;
						break;
					case eStyle.Office2007Blue:
						butColorSchemeOffice2007Blue.Checked = true;
						break;
					case eStyle.Office2007Silver:
						butColorSchemeOffice2007Silver.Checked = true;
						break;
				}
			}
		}

		private void butColorSchemeBlue_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			ColorStyle = eStyle.Office2010Blue;
		}

		private void butColorSchemeBlack_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			ColorStyle = eStyle.Office2010Black;
		}

		private void butColorSchemeSilver_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			ColorStyle = eStyle.Office2010Silver;
		}

		private void butStyleOffice2013_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			ColorStyle = eStyle.Metro;
		}

		private void butStyleWindows7Blue_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			ColorStyle = eStyle.Windows7Blue;
		}

		private void butColorSchemeOffice2007Blue_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			ColorStyle = eStyle.Office2007Blue;
		}

		private void butColorSchemeOffice2007Black_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			ColorStyle = eStyle.Office2007Black;
		}

		private void butColorSchemeOffice2007Silver_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			ColorStyle = eStyle.Office2007Silver;
		}

		/// <summary>
		/// Flips the glass button and copies its new state into EnableGlass. When glass is turned
		/// on, ManagerStyle is switched to Metro and straight back, so the current style is
		/// assigned again after EnableGlass changes. The setting is stored in
		/// Options.ColorSchemeGlass and saved if it changed.
		/// </summary>
		private void butStyleGlass_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy) return;
			butStyleGlass.Checked = !butStyleGlass.Checked;
			EnableGlass = butStyleGlass.Checked;

			if (EnableGlass)
			{
				eStyle OldStyle = styleManager.ManagerStyle;
				styleManager.ManagerStyle = eStyle.Metro;
				styleManager.ManagerStyle = OldStyle;
			}

			Options.ColorSchemeGlass = EnableGlass;
			if (SyncOptionsStore.Changed) SyncOptionsStore.SaveOptions();
		}

		/// <summary>
		/// Both Start and Stop repaint the current form once, so the change shows at once rather
		/// than on the next tick.
		/// </summary>
		internal void StartAnimating()
		{
			CurrentForm.Animate();
			TimerAnimate.Start();
		}

		internal void StopAnimating()
		{
			CurrentForm.Animate();
			TimerAnimate.Stop();
		}

		/// <summary>
		/// Each tick moves the shared status image index in DrawSyncPair forward one step, then
		/// repaints, which makes the status icons cycle.
		/// </summary>
		private void TimerAnimate_Tick(object sender, EventArgs e)
		{
			DrawSyncPair.IncStatusImageIndex();
			CurrentForm.Animate();
		}

		/// <summary>
		/// A Side value of 0 means the item's side is not yet decided, so the user is asked which
		/// file to inspect. Cancelling shows nothing. Both shows the properties for the left file
		/// and then the right one. Any other value, such as None, reaches the default case and
		/// throws.
		/// </summary>
		internal void ShowFileProperties(SyncPair SyncPair, string LeftFileName, string RightFileName, DualDirectoryListItem Item)
		{
			Side Side = Item.Side;
			if (Side == 0)
			{
				SideForm Form = new SideForm();
				Form.Prompt = "Which file properties do you want to view?";
				Form.LeftPath = LeftFileName;
				Form.RightPath = RightFileName;
				if (Form.ShowDialog() != DialogResult.OK) return;
				Side = Form.SideSelected;
			}

			switch (Side)
			{
				case Side.Both:
					ShowFileProperties(SyncPair.LeftSyncLocation.FileSystem, LeftFileName);
					ShowFileProperties(SyncPair.RightSyncLocation.FileSystem, RightFileName);
					break;
				case Side.Left:
					ShowFileProperties(SyncPair.LeftSyncLocation.FileSystem, LeftFileName);
					break;
				case Side.Right:
					ShowFileProperties(SyncPair.RightSyncLocation.FileSystem, RightFileName);
					break;
				default:
					throw new Exception("Missing code for Side.");
			}
		}

		/// <summary>
		/// Finds the type info for the file system's runtime type. When no properties viewer type
		/// is registered for it, an information message is shown instead. Otherwise the viewer is
		/// created through its parameterless constructor and shown for the given file.
		/// </summary>
		private void ShowFileProperties(GenericFileSystem FileSystem, string FileName)
		{
			FileSystemTypeInfo Info = FileSystems.GetFileSystemTypeInfo(FileSystem.GetType());
			if (Info.ShowFilePropertiesType == null)
			{
				Prompt.Info("Showing of file properties for " + Info.Description + " is not supported yet.");
				return;
			}
			ShowFilePropertiesBase SFP = (ShowFilePropertiesBase)Activator.CreateInstance(Info.ShowFilePropertiesType);
			SFP.Show(FileSystem, FileName);
		}

		/// <summary>
		/// Directories go to OpenFolder and files go to OpenFile. Only the file path uses
		/// UsingTextEditor.
		/// </summary>
		internal void OpenItem(SyncPair SyncPair, string LeftFileName, string RightFileName, DualDirectoryListItem Item, bool UsingTextEditor = false)
		{
			if (Item.Directory)
			{
				OpenFolder(SyncPair, LeftFileName, RightFileName, Item);
			}
			else
			{
				OpenFile(SyncPair, LeftFileName, RightFileName, Item, UsingTextEditor);
			}
		}

		/// <summary>
		/// CheckSide.Allowed narrows Item.Side to the sides whose file system is FileSystemWindows.
		/// For example, if only the left location is Windows, then at most Left remains. When no
		/// side is allowed, the method returns without any message. A result of 0 still needs the
		/// user to choose.
		/// </summary>
		private void OpenFolder(SyncPair SyncPair, string LeftFileName, string RightFileName, DualDirectoryListItem Item)
		{
			Side Side = CheckSide.Allowed(Item.Side, SyncPair.LeftSyncLocation.FileSystem is FileSystemWindows, SyncPair.RightSyncLocation.FileSystem is FileSystemWindows);
			if (Side == Side.None) return;
			if (Side == 0)
			{
				SideForm Form = new SideForm();
				Form.Prompt = "Which folder do you want to open?";
				Form.LeftPath = LeftFileName;
				Form.RightPath = RightFileName;
				if (Form.ShowDialog() != DialogResult.OK) return;
				Side = Form.SideSelected;
			}

			switch (Side)
			{
				case Side.Both:
					FileTools.RunFile(LeftFileName);
					FileTools.RunFile(RightFileName);
					break;
				case Side.Left:
					FileTools.RunFile(LeftFileName);
					break;
				case Side.Right:
					FileTools.RunFile(RightFileName);
					break;
				default:
					throw new Exception("Missing code for Side.");
			}
		}

		/// <summary>
		/// Sides are allowed only where the file system supports work files. The unsafe-file prompt
		/// runs once, after the side is chosen and before any work file is opened, and declining it
		/// opens nothing. Each chosen side is first turned into a work file through WorkFiles,
		/// using the pair's transforms and that side's last write time. The path that comes back is
		/// what gets opened.
		/// </summary>
		private void OpenFile(SyncPair SyncPair, string LeftFileName, string RightFileName, DualDirectoryListItem Item, bool UsingTextEditor = false)
		{
			Side Side = CheckSide.Allowed(Item.Side, SyncPair.LeftSyncLocation.FileSystem.WorkFilesSupported(), SyncPair.RightSyncLocation.FileSystem.WorkFilesSupported());
			if (Side == Side.None) return;
			if (Side == 0)
			{
				SideForm Form = new SideForm();
				Form.Prompt = "Which file do you want to open?";
				Form.LeftPath = LeftFileName;
				Form.RightPath = RightFileName;
				if (Form.ShowDialog() != DialogResult.OK) return;
				Side = Form.SideSelected;
			}

			if (!CheckWarnOpenFile(LeftFileName)) return;

			switch (Side)
			{
				case Side.Both:
					OpenFile(WorkFiles.OpenLeftWorkFile(SyncPair.LeftSyncLocation.FileSystem, SyncPair.SyncTransforms, LeftFileName, Item.LeftInfo.LastWriteTimeUtc), UsingTextEditor);
					OpenFile(WorkFiles.OpenRightWorkFile(SyncPair.RightSyncLocation.FileSystem, SyncPair.SyncTransforms, RightFileName, Item.RightInfo.LastWriteTimeUtc), UsingTextEditor);
					break;
				case Side.Left:
					OpenFile(WorkFiles.OpenLeftWorkFile(SyncPair.LeftSyncLocation.FileSystem, SyncPair.SyncTransforms, LeftFileName, Item.LeftInfo.LastWriteTimeUtc), UsingTextEditor);
					break;
				case Side.Right:
					OpenFile(WorkFiles.OpenRightWorkFile(SyncPair.RightSyncLocation.FileSystem, SyncPair.SyncTransforms, RightFileName, Item.RightInfo.LastWriteTimeUtc), UsingTextEditor);
					break;
				default:
					throw new Exception("Missing code for Side.");
			}
		}

		/// <summary>
		/// Opens the given path either with the configured text editor or with the shell's default
		/// handler through FileTools.RunFile.
		/// </summary>
		private void OpenFile(string FileName, bool UsingTextEditor = false)
		{
			if (UsingTextEditor)
			{
				OpenFileInTextEditor(FileName);
			}
			else
			{
				FileTools.RunFile(FileName);
			}
		}

		private void OpenFileInTextEditor(string FileName)
		{
			// Busy is switched off in the finally block, so a failure to start the editor does not
			// leave the application stuck as busy.
			AppStatus.BusyOn("Opening file in text editor...");
			try
			{
				// Every %1 in the configured parameters is replaced by the work file path. For
				// example, "-n %1" with C:\w\a.txt becomes "-n C:\w\a.txt".
				FileTools.RunProgram(Options.TextEditorProgram, Options.TextEditorProgramParams.Replace("%1", FileName), null, false, false);
			}
			finally
			{
				AppStatus.BusyOff();
			}
		}

		/// <summary>
		/// Returns true without asking when the name matches none of the OpenWarnPatterns.
		/// Otherwise the user's answer to the confirmation decides the result.
		/// </summary>
		private bool CheckWarnOpenFile(string FileName)
		{
			if (!FileTools.FilePatternsMatch(Options.OpenWarnPatterns, FileName)) return true;
			return Prompt.Confirm("The file '" + FileName + "' might be unsafe to open?" + Environment.NewLine + Environment.NewLine + "Do you want to open it anyway?", false);
		}

		/// <summary>
		/// The user always chooses a side and then confirms before anything is deleted.
		/// ClearCopyData runs before deletion starts. The checked-file entry for the combined
		/// folder name is removed only when both sides are deleted. The finally block clears busy
		/// and then calls ExplorerChanged, so the explorer is refreshed even after an exception.
		/// </summary>
		internal void DeleteFolder(SyncPair SyncPair, string CombinedFolderName, string LeftFolderName, string RightFolderName)
		{
			SideForm Form = new SideForm();
			Form.Prompt = "Delete which folder?";
			Form.LeftPath = LeftFolderName;
			Form.RightPath = RightFolderName;
			if (Form.ShowDialog() != DialogResult.OK) return;

			if (!Prompt.Confirm("Delete ALL " + Form.SelectedText + "?" + Environment.NewLine + Environment.NewLine + "WARNING! No backup files will be created.\r\n\r\nClick Yes to delete.", false)) return;

			ClearCopyData();
			AppStatus.BusyOn("Deleting folder(s)...");
			try
			{
				switch (Form.SideSelected)
				{
					case Side.Both:
						DeleteFolderOperation(SyncPair.LeftSyncLocation, Form.LeftPath);
						DeleteFolderOperation(SyncPair.RightSyncLocation, Form.RightPath);
						SyncPair.DeleteCheckedFile(CombinedFolderName);
						break;
					case Side.Left:
						DeleteFolderOperation(SyncPair.LeftSyncLocation, Form.LeftPath);
						break;
					case Side.Right:
						DeleteFolderOperation(SyncPair.RightSyncLocation, Form.RightPath);
						break;
					default:
						throw new Exception("Missing code for Side.");
				}
			}
			finally
			{
				AppStatus.BusyOff();
				ExplorerChanged();
			}
		}

		/// <summary>
		/// Deletes from a single known location without a side dialog, and always removes the
		/// combined folder's checked-file entry after the deletion. As in the overload above, busy
		/// is cleared and the explorer is refreshed even if the deletion throws.
		/// </summary>
		internal void DeleteFolder(SyncPair SyncPair, string CombinedFolderName, SyncLocation SyncLocation, string FolderName)
		{
			if (!Prompt.Confirm("Delete ALL " + FolderName + "?" + Environment.NewLine + Environment.NewLine + "WARNING! No backup files will be created.\r\n\r\nClick Yes to delete.", false)) return;

			ClearCopyData();
			AppStatus.BusyOn("Deleting folder(s)...");
			try
			{
				DeleteFolderOperation(SyncLocation, FolderName);
				SyncPair.DeleteCheckedFile(CombinedFolderName);
			}
			finally
			{
				AppStatus.BusyOff();
				ExplorerChanged();
			}
		}
	}
}
