/*
 * Handles the main ribbon form's project lifecycle and command wiring. It creates, opens, imports,
 * saves and closes sync projects, and keeps the ribbon's enabled and checked states in step with
 * the current project and child forms. It checks sync pair locations through a background process,
 * and it drives command-line runs after a project is opened. All project data is read through
 * SyncProjectStore. AppStatus.Busy and _CheckingSyncPairs are shared flags that gate the buttons
 * and handlers. Callers must run CheckSaveProject before anything that clears the project, and
 * AfterOpenProjectFile must follow a successful OpenProjectFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using TORTALIX.AWS;
using TORTALIX.Company;
using TORTALIX.DiffApp;
using TORTALIX.DotNetBar;
using TORTALIX.General;
using TORTALIX.GoogleCloud;
using TORTALIX.WinControls;
using TORTALIX.WinTree;
using LorneTor;
using DevComponents.DotNetBar;

namespace TorteNor
{
	public partial class MainForm : AdvancedRibbonForm
	{
        /// <summary>
        /// True only while the report ribbon tab is the selected tab.
        /// </summary>
        public bool ReportShowing { get => RibbonControl.SelectedRibbonTabItem == rtReport; }

        /// <summary>
        /// Recomputes the Enabled and Checked state of the ribbon controls from the project, the
        /// child forms and the background-work flags. It has to run again after any change to
        /// these, or the ribbon shows stale states.
        /// </summary>
        protected override void OnSetOptions()
        {
            base.OnSetOptions();

            // Main ribbon tabs

            rtExplorer.Enabled = Project.SyncPairs.HavePairsCanSync &&
                         !_CheckingSyncPairs && !SyncPlanForm.CreatePlanInProgress && !SyncPlanForm.SyncRunInProgress;
            // The plan tab stays enabled while a plan is being created, unlike explorer and
            // history, but is locked during a sync run.
            rtSyncPlan.Enabled = Project.SyncPairs.HavePairsCanSync &&
                                !_CheckingSyncPairs && !SyncPlanForm.SyncRunInProgress;
            // History and report need at least one pair of any kind, not necessarily a pair that
            // can sync.
            rtHistory.Enabled = Project.SyncPairs.Count > 0 &&
                                !_CheckingSyncPairs && !SyncPlanForm.CreatePlanInProgress && !SyncPlanForm.SyncRunInProgress;
            // The report tab stays usable during a sync run but not while a plan is being created.
            rtReport.Enabled = Project.SyncPairs.Count > 0 &&
                                !_CheckingSyncPairs && !SyncPlanForm.CreatePlanInProgress;

            // Start menu 

            butSaveStart.Enabled = SyncProjectStore.Changed;

            // Quick Access Toolbar

            butSave.Enabled = SyncProjectStore.Changed;

            // Home ribbon tab

            butSave2.Enabled = SyncProjectStore.Changed;

            // Home tab - sync it

            rbHomeSync.Enabled = Project.SyncPairs.Count > 0;
            // Sync-now needs the project to allow it, and it is also blocked by the project's
            // NoSync setting.
            butHomeSync.Enabled = Project.AllowSyncNow && !Project.NoSync;

            // Home tab - sync pairs

            butSyncPairSettings.Enabled = CurrentSyncPair != null;
            // Delete and copy act on CurrentSyncPair, so they are disabled when no pair is
            // selected.
            butDeleteSyncPair.Enabled = CurrentSyncPair != null;
            butCopyPair.Enabled = CurrentSyncPair != null;

            // Explorer tab

            butExplorerSync.Enabled = Project.AllowSyncNow && !Project.NoSync;
            // Going up is impossible with no selected directory or when that directory is already
            // the root.
            butUpFolder.Enabled = ExplorerForm.SelectedDir != null && !ExplorerForm.SelectedDir.IsRoot;
            butExploreFileInfo.Enabled = butExploreSpecialAttention.Enabled = ExplorerForm.HaveSelectedDirOrFile;
            // Diff needs a selected item that is a file present on both sides of the pair
            // (HasBoth).
            butExploreDiff.Enabled = ExplorerForm.HaveSelectedFiles && ExplorerForm.SelectedFile.File && ExplorerForm.SelectedFile.HasBoth;
            butExploreOpenFile.Enabled = butExploreOpenApp.Enabled = ExplorerForm.HaveItemToOpen;
            butExploreOpenText.Enabled = ExplorerForm.HaveSelectedFile && ExplorerForm.SelectedFile.File;
            butExplorerDelete.Enabled = butRename.Enabled = butCut.Enabled = butCopy.Enabled = ExplorerForm.HaveSelectedDirOrFile;
            // Paste depends on copy data being available for the pair shown in the explorer.
            butPaste.Enabled = HaveFilesToPaste(ExplorerForm.SyncPair);
            butExplorerViewArchive.Enabled = ExplorerForm.HaveSelectedFileOnly;

            // Explorer Status bar cache buttons

            if (ExplorerForm.SyncPair != null)
            {
                // These buttons mirror each side's UseCache flag. They are updated only when the
                // explorer has a pair, and otherwise keep their previous Checked state.
                butExplorerCacheLeft.Checked = ExplorerForm.SyncPair.LeftSyncLocation.UseCache;
                butExplorerCacheRight.Checked = ExplorerForm.SyncPair.RightSyncLocation.UseCache;
                // The combined cache button is checked only when both sides use the cache.
                butExplorerCache.Checked = ExplorerForm.SyncPair.LeftSyncLocation.UseCache &&
                                           ExplorerForm.SyncPair.RightSyncLocation.UseCache;
            }

            // Caching all needs a pair with at least one caching side.
            butExplorerCacheAll.Enabled = ExplorerForm.SyncPair != null &&
                                     (ExplorerForm.SyncPair.LeftSyncLocation.UseCache || ExplorerForm.SyncPair.RightSyncLocation.UseCache);

            // Plan tab

            butPlanFileInfo.Enabled = SyncPlanForm.HaveSelectedFiles;
            butPlanDiff.Enabled = SyncPlanForm.HaveSelectedFiles && SyncPlanForm.SelectedFile.Value.Item.File &&
                                    SyncPlanForm.SelectedFile.Value.Item.HasBoth;
            // Checking for null first, with && short-circuiting, keeps SelectedFile.Value from
            // being read when nothing is selected.
            butPlanOpenFile.Enabled = SyncPlanForm.SelectedFile != null;
            butPlanOpenFileApp.Enabled = SyncPlanForm.SelectedFile != null;
            // Opening as text is limited to files, not directories.
            butPlanOpenFileText.Enabled = SyncPlanForm.SelectedFile != null && SyncPlanForm.SelectedFile.Value.Item.File;
            butExplore.Enabled = SyncPlanForm.HaveSelectedFiles;
            butPlanRemove.Enabled = butPlanRemovePerm.Enabled = SyncPlanForm.HaveSelectedFiles;
            butPlanConfirmSpecialAttention.Enabled = SyncPlanForm.HaveSelectedFilesWithSpecialAttention;
            butMarkDelete.Enabled = SyncPlanForm.HaveSelectedFilesWithAction;
            butTransferDirection.Enabled = SyncPlanForm.HaveSelectedFilesCanSetDirection;
            butStampEqual.Enabled = SyncPlanForm.HaveSelectedFilesCanStampEqual;
            // Start-all needs planned files to sync, and start-selected needs a selection carrying
            // an action; NoSync blocks both.
            butSyncPlanStartAll.Enabled = SyncPlanForm.HaveFilesToSync && !Project.NoSync;
            butSyncPlanStartSelected.Enabled = SyncPlanForm.HaveSelectedFilesWithAction && !Project.NoSync;

            // History tab

            butHistoryViewArchive.Enabled = HistoryForm.HaveSelectedFileOnly;
            // Undo is offered only for a selected file that has an archived copy.
            butHistoryUndo.Enabled = HistoryForm.HaveSelectedFileArchived;

            // Report tab

            butReportNextError.Enabled = butReportPrevError.Enabled = ReportForm.StatsVisible && ReportForm.ItemsFailed > 0;
        }

        /// <summary>
        /// Read-only view of the _CreateReport field.
        /// </summary>
        public bool CreateReport { get => _CreateReport;}

        #region Office 2007 Start Button

        /// <summary>
        /// Cancelling the start menu popup while busy keeps its commands out of reach during a long
        /// operation.
        /// </summary>
        private void office2007StartButton_PopupOpen(object sender, DevComponents.DotNetBar.PopupOpenEventArgs e)
        {
            if (AppStatus.Busy)
                e.Cancel = true;
        }
        #endregion
        #region Project Open/Save/Settings

        /// <summary>Current project</summary>
        internal SyncProject Project
        {
            // Always reads the store's project, so the form keeps no reference of its own that
            // could go stale after a new or opened project.
            get
            {
                return SyncProjectStore.Project;
            }
        }
        /// <summary>Current project file name or empty if using Untitled project</summary>
        private string ProjectFileName
        {
            get
            {
                return SyncProjectStore.ProjectFileName;
            }
            // Writes the name through to the store and refreshes the caption so the title always
            // shows the current file.
            set
            {
                SyncProjectStore.ProjectFileName = value;
                UpdateTitle();
            }
        }

        /// <summary>
        /// Puts the product, project title and file name into the window caption.
        /// </summary>
        private void UpdateTitle()
        {
            this.Text = ProjectTitleAndFileName;
        }
        public string ProjectTitleAndFileName
        {
            get
            {
                // For product "P" and title "T", an empty file name gives "P - T [Untitled]" and a
                // file "a.prj" gives "P - T [File: a.prj]".
                string Result = SystemInfo.ProductName + " - " + Project.Title + " [";
                // Only an empty string counts as untitled; any other value, null included, takes
                // the File: branch.
                if (ProjectFileName == string.Empty)
                    Result += "Untitled]";
                else
                    Result = Result + "File: " + ProjectFileName + "]";
                return Result;
            }
        }

        /// <summary>
        /// Shows the settings dialog with password editing enabled. On cancel it returns without
        /// touching the title or ribbon. A changed password is saved at once through SaveProject,
        /// which asks for a file name if the project was never saved.
        /// </summary>
        private void ShowProjectSettings()
        {
            using (ProjectSettingsForm ProjectSettingsForm = new ProjectSettingsForm())
            {
                ProjectSettingsForm.CanSetPassword = true;
                if (ProjectSettingsForm.ShowDialog() != DialogResult.OK)
                    return;
                if (ProjectSettingsForm.PasswordChanged)
                    SaveProject();
            }
            // The title may have changed in the dialog, so the caption and ribbon are refreshed
            // after it closes.
            UpdateTitle();
            CurrentForm.SetOptions();
        }

        private void butProjectSettings_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            ShowProjectSettings();
        }
        #endregion
        #region New project

        /// <summary>
        /// Returns false when the user cancels the save prompt. The pair wizard opens if the option
        /// asks for it or a left path is given; a right path alone does not trigger it. Otherwise
        /// the result is an empty new project.
        /// </summary>
        internal bool NewProjectNewPair(bool UseQuickFolders, string LeftPath, string RightPath)
        {
            if (!NewProject())
                return false;
            if (Options.UseNewPairWizard || LeftPath != string.Empty)
                return HomeForm.NewSyncPair(UseQuickFolders, LeftPath, RightPath);
            else
                return true;
        }

        /// <summary>
        /// Convenience overload with no preset paths.
        /// </summary>
        internal bool NewProjectNewPair(bool UseQuickFolders)
        {
            return NewProjectNewPair(UseQuickFolders, string.Empty, string.Empty);
        }

        /// <summary>
        /// Convenience overload with no quick folders and no preset paths.
        /// </summary>
        internal bool NewProjectNewPair()
        {
            return NewProjectNewPair(false, string.Empty, string.Empty);
        }

        /// <summary>
        /// Offers to save unsaved changes before Clear discards the current project, and returns
        /// false if the user cancels. The home view is shown before clearing.
        /// </summary>
        internal bool NewProject()
        {
            if (!CheckSaveProject())
                return false;
            ShowHome();
            Clear();
            return true;
        }

        /// <summary>
        /// Replaces the current project with a new empty one and resets every child view and the
        /// copy data while the busy indicator is on. The ribbon is refreshed only after BusyOff so
        /// that the final states take the cleared project into account.
        /// </summary>
        private void Clear()
        {
            AppStatus.BusyOn("Creating new project...");
            try
            {
                // The old project is closed before the store creates the new one.
                SyncProjectStore.CloseProject();
                SyncProjectStore.NewProject();

                butSchedule.Checked = false;

                UpdateTitle();
                HomeForm.Clear();
                ExplorerForm.Clear();
                SyncPlanForm.Clear();
                HistoryForm.Clear();
                ReportForm.Clear();
                // Copy data belongs to the old project and would otherwise stay pasteable.
                ClearCopyData();

                // Errors while closing the work files are swallowed so that the reset and BusyOff
                // still complete.
                try
                {
                    WorkFiles.CloseWorkFiles();
                }
                catch
                {
                }
            }
            finally
            {
                AppStatus.BusyOff();
            }

            CurrentForm.SetOptions();
        }

        /// <summary>
        /// Start-menu and ribbon New buttons behave the same way.
        /// </summary>
        private void butNewProjectStart_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            NewProjectNewPair();
        }

        private void butNewProject_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            NewProjectNewPair();
        }

        #endregion
        #region Open project

        /// <summary>
        /// Returns true whenever the user picks a file, even if opening it later fails. It returns
        /// false when the save prompt or the file dialog is cancelled.
        /// </summary>
        private bool OpenProjectFileDialog()
        {
            if (!CheckSaveProject())
                return false;
            // First let user choose project dialog

            var dlg = new OpenFileDialog();

            dlg.Title = Text;
            // Both the current and the old project formats are offered in one dialog.
            dlg.Filter = Parameters.ProjectFilter + "|" + Parameters.OldProjectFilter;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The old format is chosen by a case-insensitive extension match. It is imported
                // into a freshly cleared project and skips AfterOpenProjectFile. The current
                // format runs the post-open steps only when opening succeeds.
                if (FileTools.GetFileExt(dlg.FileName).ToLower() == Parameters.OldProjectExt)
                {
                    Clear();
                    ImportOldProject(dlg.FileName);
                }
                else if (OpenProjectFile(dlg.FileName))
                    AfterOpenProjectFile();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Callers must call CheckSaveProject first, because this clears the current project. A
        /// missing file is rejected before clearing, so the current project survives. After Clear,
        /// a cancelled password dialog or a failed open leaves an empty project.
        /// </summary>
        internal bool OpenProjectFile(string FileName)
        {
            string Password = null;

            bool Result = false;

            // Existence is checked before Clear so that a bad path keeps the current project
            // intact.
            if (!FileExists(FileName))
            {
                Prompt.Error("Project file " + FileName + " do not exist!");
                return false;
            }
            Clear();
            ShowHome();

            // Encrypted files need a password before the store can read them; plain files pass a
            // null password.
            if (EncryptFile.IsEncryptedFile(FileName)) // Need to  confirm password to open project
            {
                using (PasswordForm PasswordForm = new PasswordForm())
                {
                    if (PasswordForm.ShowDialog() != DialogResult.OK)
                        return false;
                    Password = PasswordForm.Password;
                }
            }

            AppStatus.BusyOn("Opening project " + FileName);
            try
            {
                Result = SyncProjectStore.OpenProject(FileName, Password);
            }
            finally
            {
                AppStatus.BusyOff();
            }
            // Falls back to a new empty project so that Project is never left in a half-opened
            // state.
            if (!Result) // Opening project failed
            {
                SyncProjectStore.NewProject();
                Prompt.Error("Could not open project file.");
                return false;
            }

            // Title, recent-file history and schedule state are updated only after a successful
            // open.
            AppStatus.BusyOn("Opening project " + FileName);
            try
            {
                UpdateTitle();
                UpdateFilesOpenHistory();
                // The schedule button reflects whether this project already has a scheduled task.
                butSchedule.Checked = Schedule.ProjectIsScheduled(Project);
            }
            finally
            {
                AppStatus.BusyOff();
            }

            CurrentForm.SetOptions();
            HomeChanged();

            return true;
        }

        /// <summary>
        /// Runs after a successful open. It checks pair locations, then acts on command-line
        /// switches: the start switch plans and syncs all pairs at once, unless NoSync is set.
        /// Otherwise a plan is made when the project or the plan switch asks for one. A report file
        /// is then written if requested. The shutdown switch closes the form; otherwise an upgrade
        /// offer is shown.
        /// </summary>
        private void AfterOpenProjectFile()
        {
            SyncPair[] SyncPairs = null;

            // A null array sends CheckSyncPairs down its all-enabled-pairs branch.
            CheckSyncPairs(SyncPairs);

            if (CommandLine.SwitchExists(Parameters.CommandLineStartSwitch) && !Project.NoSync)    // Run project right away
            {
                SyncPair[] TmpSyncPairs = Project.SyncPairs.ToArray(true);
                // With no pairs the failure is recorded for unattended runs, and the error dialog
                // appears only when the shutdown switch is absent.
                if (TmpSyncPairs.Length == 0)
                {
                    FailCmdLineOperation("There are no sync pairs in this project!");
                    if (!CommandLine.SwitchExists(Parameters.CommandLineShutDown))
                        Prompt.Error("There are no sync pairs in this project!");
                    return;
                }
                // Unattended runs with the shutdown switch abort on detected infection instead of
                // asking for confirmation.
                DetectInfectionAction DetectInfectionAction = DetectInfectionAction.Confirm;
                if (CommandLine.SwitchExists(Parameters.CommandLineShutDown))
                    DetectInfectionAction = DetectInfectionAction.Abort;
                if (SyncPlanForm.CreatePlan(TmpSyncPairs, String.Empty, false, DetectInfectionAction))
                    StartSyncAllOnPlan(false,
                                       CommandLine.SwitchExists(Parameters.CommandLineScheduleClearPreserveSwitch),
                                       false, CommandLine.SwitchExists(Parameters.CommandLineNoArchiveSwitch),
                                       CommandLine.SwitchExists(Parameters.CommandLineNoSkipSwitch),
                                       !CommandLine.SwitchExists(Parameters.CommandLineShutDown)
                        );
            }
            else if (Project.CreatePlanOnOpen || CommandLine.SwitchExists(Parameters.CommandLinePlanSwitch))
            {
                // The plan is built only when at least one pair can sync after the location check.
                if (Project.SyncPairs.HavePairsCanSync)
                    CreateSyncPlanAll(false, !CommandLine.SwitchExists(Parameters.CommandLineShutDown));
            }
            if (CommandLine.SwitchExists(Parameters.CommandLineReportSwitch))
                ReportForm.SaveReport(FileTools.SubstituteStandardVariables(CommandLine.SwitchValue(Parameters.CommandLineReportSwitch)));
            if (CommandLine.SwitchExists(Parameters.CommandLineShutDown))
                Close();
            else
                TORTALIXLicense.UpgradeOffer();
        }
        #endregion
        #region FailCmdLineOperation called from anywhere when a command line operation failed for what ever reason 

        /// <summary>
        /// Records a failed command-line operation when a project exists. It sends the report
        /// header and message by email if the project enables email reports. If the report switch
        /// is present, it writes the header and message to the report path, replacing any existing
        /// file. With no project it does nothing.
        /// </summary>
        internal void FailCmdLineOperation(string ErrorMessage)
        {
            if (SyncProjectStore.Project != null)
            {
                if (SyncProjectStore.Project.EmailReports)
                    SyncProjectStore.Project.SendEmailReport("Sync operation failed!", SyncProjectStore.MakeReportHeader() + Environment.NewLine + ErrorMessage);

                if (CommandLine.SwitchExists(Parameters.CommandLineReportSwitch))
                    using (StreamWriter ReportFile = new StreamWriter(FileTools.SubstituteStandardVariables(CommandLine.SwitchValue(Parameters.CommandLineReportSwitch))))
                    {
                        ReportFile.WriteLine(SyncProjectStore.MakeReportHeader());
                        ReportFile.WriteLine(ErrorMessage);
                    }
            }
        }
        #endregion
        #region Open project menu

        private void butOpen_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            OpenProjectFileDialog();
        }

        private void butOpenStart_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            OpenProjectFileDialog();
        }

        /// <summary>
        /// Adds the current file to the stored history, then rebuilds the menu from that history.
        /// </summary>
        private void UpdateFilesOpenHistory()
        {
            Options.AddFileToHistory(ProjectFileName);
            FillFileHistoryMenu();
        }

        /// <summary>
        /// Keeps the busy indicator on during the check; finally turns it off even if the check
        /// throws.
        /// </summary>
        internal bool FileExists(string FileName)
        {
            AppStatus.BusyOn("Checking if file exists");
            try
            {
                return FileTools.FileExists(FileName);
            }
            finally
            {
                AppStatus.BusyOff();
            }
        }

        /// <summary>
        /// The first sub item is kept and every later one is rebuilt from Options.FilesHistory.
        /// Each button's text is the full file path, which the click handler opens.
        /// </summary>
        private void FillFileHistoryMenu()
        {
            while (gcFileHistory.SubItems.Count > 1)
                gcFileHistory.SubItems.RemoveAt(1);

            foreach (string FileName in Options.FilesHistory)
            {
                ButtonItem bi = new ButtonItem();
                bi.Text = bi.Tooltip = FileName;
                bi.Click += FilesHistoryItemButtonClick;
                bi.CanCustomize = false;
                gcFileHistory.SubItems.Add(bi);
            }
        }

        private void FilesHistoryItemButtonClick(Object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            // Runs before OpenProjectFile, because opening clears the current project.
            if (!CheckSaveProject())
                return;
            ButtonItem bi = (ButtonItem)sender;
            if (OpenProjectFile(bi.Text))
                AfterOpenProjectFile();
        }
        #endregion
        #region Close project

        /// <summary>
        /// Ask if user wants to save project if changed 
        /// </summary>
        internal bool CheckSaveProject()
        {
            // Returns true when there is no project, no changes, or the user answers No, in which
            // case the changes are dropped. Cancel returns false.
            if (SyncProjectStore.Project == null)
                return true;
            if (SyncProjectStore.Changed)
            {
                DialogResult DialogResult;
                // A never-saved project has no file, so Yes needs Save As, and cancelling that
                // dialog aborts the whole operation.
                if (SyncProjectStore.HaveNewProject)
                {
                    DialogResult = Prompt.ConfirmWithCancel("You have unsaved changes. Do you want to save this project?", true);
                    if (DialogResult != DialogResult.Cancel)
                    {
                        if (DialogResult == DialogResult.Yes)
                            if (!SaveProjectAs())
                                return false;
                    }
                    else
                        return false;
                }
                else
                {
                    DialogResult = Prompt.ConfirmWithCancel("You have unsaved changes to project " + ProjectFileName +
                                                            ". Do you want to save the changes?", true);
                    if (DialogResult != DialogResult.Cancel)
                    {
                        // For a saved project, Yes overwrites its file; this branch continues
                        // whatever SaveProject does.
                        if (DialogResult == DialogResult.Yes)
                            SaveProject();
                    }
                    else
                        return false;
                }
            }
            return true;
        }
        #endregion
        #region Save Project

        /// <summary>
        /// Save current project. If project is new ask for a new file name.
        /// </summary>
        private void SaveProject()
        {
            // A never-saved project has no file name, so it goes through Save As instead, and the
            // dialog result is ignored.
            if (SyncProjectStore.HaveNewProject)
            {
                SaveProjectAs();
                return;
            }
            AppStatus.BusyOn("Saving project to file " + ProjectFileName);
            try
            {
                SyncProjectStore.SaveProject();
            }
            finally
            {
                AppStatus.BusyOff();
            }
            // Refreshing the ribbon turns off the save buttons tied to SyncProjectStore.Changed.
            CurrentForm.SetOptions();
        }

        private bool SaveProjectAs()
        {

            // First let user choose project file dialog
            var dlg = new SaveFileDialog();

            dlg.Title = Text;
            dlg.Filter = Parameters.ProjectFilter;
            if (dlg.ShowDialog() != DialogResult.OK)
                return false;

            // The comparison ignores case, so "C:\P.prj" and "c:\p.PRJ" count as the same file and
            // are refused. An untitled project has an empty name and never matches.
            if (ProjectFileName.ToLower() == dlg.FileName.ToLower())
            {
                Prompt.Error("'Save as' in same file is not allowed!");
                return false;
            }

            AppStatus.BusyOn("Saving project to file " + dlg.FileName);
            try
            {
                SyncProjectStore.SaveProjectAs(dlg.FileName);
            }
            finally
            {
                AppStatus.BusyOff();
            }

            // After saving, the caption, ribbon and recent-file history are refreshed.
            UpdateTitle();
            CurrentForm.SetOptions();
            UpdateFilesOpenHistory();

            return true;
        }

        /// <summary>
        /// Save buttons on the start menu, quick access toolbar and home tab all share SaveProject.
        /// </summary>
        private void butSaveStart_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            SaveProject();
        }

        private void butSave_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            SaveProject();
        }

        private void butSave2_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            SaveProject();
        }

        /// <summary>
        /// Both Save As buttons share SaveProjectAs and ignore its result.
        /// </summary>
        private void butSaveAsStart_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            SaveProjectAs();
        }

        private void butSaveAs_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            SaveProjectAs();
        }
        #endregion
        #region Check all file sync pair locations


        /// <summary>Check if these locations have correct paths/connections</summary>
        /// <param name="SyncPairs">Pairs to check; all enabled pairs when none are given</param>
        internal void CheckSyncPairs(params SyncPair[] SyncPairs)
        {
            // Setting the flag and refreshing the ribbon first disables the project tabs for the
            // whole check; finally clears the flag in every case. Explicitly given pairs are
            // checked whether or not they are enabled. With none given, only enabled pairs are
            // checked and disabled ones are marked disabled. Each checked pair's cache is cleared.
            _CheckingSyncPairs = true;
            CurrentForm.SetOptions();
            AppStatus.BusyOn("Checking directories and FTP paths...");
            try
            {
                var Locations = new List<SyncLocation>();
                if (SyncPairs != null && SyncPairs.Length > 0)
                {
                    foreach (var Pair in SyncPairs)
                    {
                        Pair.ClearCache();
                        Locations.Add(Pair.LeftSyncLocation);
                        Locations.Add(Pair.RightSyncLocation);
                    }
                }
                else
                {
                    foreach (SyncPair Pair in Project.SyncPairs) // Check enabled pairs, mark the others disabled
                    {
                        if (Pair.Enabled)
                        {
                            Pair.ClearCache();
                            Locations.Add(Pair.LeftSyncLocation);
                            Locations.Add(Pair.RightSyncLocation);
                        }
                        else
                        {
                            Pair.LeftSyncLocation.SetStatusToDisbabled();
                            Pair.RightSyncLocation.SetStatusToDisbabled();
                        }
                    }
                }
                // Statuses are reset to unknown and the home view is redrawn before the background
                // work, so each location shows as pending until it is checked.
                foreach (SyncLocation Location in Locations)
                    Location.ResetStatusToUnknown();

                HomeForm.RefreshDisplay();

                // A new background process is created for each call, with the collected locations
                // as its input.
                _PairCheckProcess = new BackgroundProcess();
                _PairCheckProcess.ThreadName = "Check paths";
                _PairCheckProcess.DoWork += PairCheckProcessDoWork;
                _PairCheckProcess.StatusChange += PairCheckProcessStatusChange;
                _PairCheckProcess.RunAndWait(this, Locations);

                // Pairs that failed the check are taken out of the sync plan so that they cannot
                // be synced from a stale plan.
                foreach (SyncPair SyncPair in Project.SyncPairs) // Remove all pairs that cannot sync from the plan
                    if (!SyncPair.CanSync)
                        SyncPlanForm.RemovePairFromPlan(SyncPair);
            }
            finally
            {
                _CheckingSyncPairs = false;
                AppStatus.BusyOff();
                CurrentForm.SetOptions();
            }
        }

        /// <summary>
        /// Worker handler. It checks each location in turn and reports only those whose status
        /// changed. On cancel it stops after the current location, leaving the rest at unknown.
        /// </summary>
        private void PairCheckProcessDoWork(object sender, BackgroundProcessDoWorkEventArgs e)
        {
            var Locations = (List<SyncLocation>)e.Input;
            foreach (var Location in Locations)
            {
                var OldStatus = Location.Status;
                Location.CheckStatus();
                if (Location.Status != OldStatus)
                    _PairCheckProcess.ReportStatusChange(Location);
                if (_PairCheckProcess.CancelProcess)
                    return;
            }
        }

        /// <summary>
        /// Each reported status change redraws the home view.
        /// </summary>
        private void PairCheckProcessStatusChange(object sender, BackgroundProcessStatusChangeEventArgs e)
        {
            HomeForm.RefreshDisplay();
        }
        #endregion
        #region Running sync and updating view

        /// <summary>
        /// Plain wrapper around _CurrentSyncPair; it drives the pair buttons in OnSetOptions.
        /// </summary>
        internal SyncPair CurrentSyncPair
        {
            get
            {
                return _CurrentSyncPair;
            }
            set
            {
                _CurrentSyncPair = value;
            }
        }

        /// <summary>
        /// Shows the home view, re-checks all enabled pairs, then notifies the home and explorer
        /// views.
        /// </summary>
        private void RefreshSyncPairs()
        {
            ShowHome();
            CheckSyncPairs(null);
            HomeChanged();
            ExplorerChanged();
        }

        private void butSyncPairsRefresh_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            RefreshSyncPairs();
        }

        private void butAddSyncPair_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            ShowHome();
            HomeForm.NewSyncPair(false);
        }

        private void butAddSyncPair2_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            ShowHome();
            HomeForm.NewSyncPair(false);
        }

        /// <summary>
        /// Opens the pair wizard in quick-folder mode; unlike the other add buttons it does not
        /// switch to the home view.
        /// </summary>
        private void butAddQuickFolders_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            HomeForm.NewSyncPair(true);
        }

        private void butCopyPair_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            HomeForm.CopySyncPair();
        }

        private void butSyncPairSettings_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            ShowHome();
            HomeForm.EditSyncPair();
        }

        private void butDeleteSyncPair_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            ShowHome();
            HomeForm.DeleteSyncPair();
        }

        private void butExplorerRefresh_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            ExplorerForm.RefreshView(true);
        }

        private void butUpFolder_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            ExplorerForm.UpFolder();
        }

        /// <summary>
        /// The new state comes from the combined button's checked state. If both sides were cached,
        /// both are turned off; otherwise both are turned on. For example, left on and right off
        /// shows unchecked, so both become cached. The hint appears whenever caching ends up on.
        /// </summary>
        private void butExplorerCache_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            if (!ModulesUI.CacheAllowedOrShowError())
                return;
            ExplorerForm.SyncPair.LeftSyncLocation.UseCache = !butExplorerCache.Checked;
            ExplorerForm.SyncPair.RightSyncLocation.UseCache = !butExplorerCache.Checked;
            ExplorerChanged();
            if (ExplorerForm.SyncPair.LeftSyncLocation.UseCache || ExplorerForm.SyncPair.RightSyncLocation.UseCache)
                TurnedOnCachingHint();
        }

        /// <summary>
        /// Flips only the left side's cache, and shows the hint when it becomes on.
        /// </summary>
        private void butExplorerCacheLeft_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            if (!ModulesUI.CacheAllowedOrShowError())
                return;
            ExplorerForm.SyncPair.LeftSyncLocation.UseCache = !ExplorerForm.SyncPair.LeftSyncLocation.UseCache;
            ExplorerChanged();
            if (ExplorerForm.SyncPair.LeftSyncLocation.UseCache)
                TurnedOnCachingHint();
        }

        /// <summary>
        /// Flips only the right side's cache, and shows the hint when it becomes on.
        /// </summary>
        private void butExplorerCacheRight_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            if (!ModulesUI.CacheAllowedOrShowError())
                return;
            ExplorerForm.SyncPair.RightSyncLocation.UseCache = !ExplorerForm.SyncPair.RightSyncLocation.UseCache;
            ExplorerChanged();
            if (ExplorerForm.SyncPair.RightSyncLocation.UseCache)
                TurnedOnCachingHint();
        }

        /// <summary>
        /// Shows two info prompts: the slowdown warning, then the module's caching description.
        /// </summary>
        private void TurnedOnCachingHint()
        {
            Prompt.Info("Caching is turned ON and it may slow down operations. The current directory is being cached...", true);
            Prompt.Info(ModulesUI.CachingDescription, true);
        }

        /// <summary>
        /// Caching all has no module check here, unlike the per-side toggles.
        /// </summary>
        private void butExplorerCacheAll_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            ExplorerForm.CacheAll();
        }

        private void butExploreFileInfo_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            ExplorerForm.ShowFileInfo();
        }

        private void butExploreDiff_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            ExplorerForm.DiffView();
        }

        /// <summary>
        /// Open and open-with-app both pass false; only the text button passes true.
        /// </summary>
        private void butExploreOpenFile_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            ExplorerForm.OpenSelectedItem(false);
        }

        private void butExploreOpenApp_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            ExplorerForm.OpenSelectedItem(false);
        }

        private void butExploreOpenText_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            ExplorerForm.OpenSelectedItem(true);
        }

        private void butExploreSpecialAttention_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            ExplorerForm.FlagSpecialAttention();
        }

        /// <summary>
        /// Creates a folder through the explorer in its current location.
        /// </summary>
        private void butAddFolder_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            ExplorerForm.NewFolder();
        }
        #endregion
	}
}
