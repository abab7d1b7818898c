/*
 * Main window of the revision archive viewer. It loads an archive file into a tree of revisions,
 * with index 0 as the newest, and runs the ribbon, menu and link commands against it. Most writes,
 * extracts, diffs and checks build a fresh RevisionArchive on the same file through
 * NewRevisionArchiveInstance. Afterwards RefreshArchive re-opens the file so the tree and the
 * stored last-write time catch up. Before and again after the dialogs of most commands,
 * ArchiveChanged compares that stored time with the file on disk; if another writer touched the
 * archive, it re-reads it and the command aborts. Most click handlers return at once while
 * AppStatus is busy, and long steps wrap BusyOn/BusyOff in try/finally; in add-in mode the host
 * passes a start file and may take over restores through the Undo event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TORTALIX.General;
using TORTALIX.Company;
using TORTALIX.WinControls;
using TORTALIX.DotNetBar;
using TORTALIX.DiffApp;
using System.Drawing;
using TORTALIX.RevisionArchiveApp.Properties;
using TORTALIX.ArchiveCommon;
using Infralution.Controls.VirtualTree;

namespace TORTALIX.RevisionArchiveApp
{
    // =====================================================================================
    public partial class RevisionArchiveForm: AdvancedRibbonForm
    {
        /// <summary>
        /// Set colour scheme to apply to this window
        /// </summary>
        private DevComponents.DotNetBar.StyleManager _StyleManager;

        // ---------------------------------------------------------------------------------
        private bool _AddIn = false;
        /// <summary>
        /// Splash window set from outside through SplashForm; OnShown closes it once this form is
        /// first displayed.
        /// </summary>
        private AboutForm _SplashForm;

        /// <summary>
        /// File name (storage name) to replace when adding a file to the archive
        /// </summary>
        private string _ReplacementFileName = string.Empty;
        private string _FileName = string.Empty;
        /// <summary>
        /// Archive path handed to Show(string) or ShowDialog(string); OnShown opens it only in
        /// add-in mode, where the command line is not read.
        /// </summary>
        private string _StartFileName = string.Empty;

        // ---------------------------------------------------------------------------------
        private SettingsStore<RevisionArchiveOptions>
            _OptionsStore = new SettingsStore<RevisionArchiveOptions>(
                SettingsStoreLocation.UserApplicationLevel,
                "TORTALIX Revision Archive", 
                "TORTALIXRevisionArchive", 
                "RevisionArchiveOptions.xml"
                );

        /// <summary>
        /// Archive shown in the tree; null means nothing is open, which is what ArchiveIsOpen and
        /// the command guards test. Writes go through separate instances from
        /// NewRevisionArchiveInstance, and this one is replaced each time OpenArchive re-reads the
        /// file.
        /// </summary>
        private RevisionArchive _Archive = null;
        /// <summary>
        /// Last-write time of the archive file recorded by OpenArchive; ArchiveChanged compares the
        /// file's current time against it to detect writes made since the tree was loaded.
        /// </summary>
        private DateTime _ArchiveModifiedDate;

        // ---------------------------------------------------------------------------------
        public RevisionArchiveForm(bool AddIn)
        {
            // Stored before Initialize runs, because Initialize reads AddIn to decide whether a
            // style manager is created and the color-scheme menu stays visible.
            _AddIn = AddIn;

            Initialize();
        }
        // ---------------------------------------------------------------------------------
        public RevisionArchiveForm()
        {
            // Stand-alone mode: _AddIn keeps its false default, so the color schemes are enabled
            // and OnShown reads the command line.
            Initialize();
        }
        // ---------------------------------------------------------------------------------
        public void Initialize()
        {
            InitializeComponent();

            // ShowHelp passes this id to HelpTools.ShowTopic, so both the Help button and Read
            // manual open the same topic.
            this.HelpTopicId = 102;

            labStatus.Text = string.Empty;

            // The tree's expand and collapse glyphs are made from bitmap resources by turning each
            // into an icon handle.
            vtRevisions.ExpandIcon = Icon.FromHandle(Resources.TreeExpandVista16.GetHicon());
            vtRevisions.CollapseIcon = Icon.FromHandle(Resources.TreeCollapseVista16.GetHicon());
            vtRevisions.RowEvenStyle.BackColor = System.Drawing.Color.WhiteSmoke;

            TORTALIXLicense.FillSystemInfo();
            // Options are loaded here, before the code below reads Options.ColorScheme,
            // Options.ColorSchemeGlass and the file history.
            _OptionsStore.Load(true);
            ArchiveCommonOptionsStore.LoadOptions();

            // In add-in mode no StyleManager is created, so the ColorStyle property and
            // butStyleGlass_Click would have none to use; hiding the color-scheme menu, which
            // holds the glass item too, keeps those paths out of reach.
            if (AddIn)
            {
                butColorScheme.Visible = false;
            }
            else
            {
                _StyleManager = new DevComponents.DotNetBar.StyleManager(this.components);
                _StyleManager.ManagerStyle = DevComponents.DotNetBar.eStyle.Office2010Blue;
                try
                {
                    // The scheme is saved as the enum member's name and Enum.Parse turns it back;
                    // an empty or unknown name throws and falls back to Office2013. Assigning
                    // ColorStyle also saves the value and ticks the matching menu item.
                    ColorStyle = (DevComponents.DotNetBar.eStyle)Enum.Parse(typeof(DevComponents.DotNetBar.eStyle), Options.ColorScheme);
                }
                catch (Exception)
                {
                    ColorStyle = DevComponents.DotNetBar.eStyle.Office2013;
                }
            }

            // Glass is applied in both modes; the chained assignment sets EnableGlass first and
            // copies the result to the menu check.
            butStyleGlass.Checked = this.EnableGlass = Options.ColorSchemeGlass;

            this.Text = "TORTALIX Revision Archive";

            // Both run before any archive is open: the history gallery is built from saved options
            // and the header panel is cleared to its empty state.
            FillFileHistoryMenu();
            SetupHeaderPanel();

            // AppStatus is used as a static type, so this subscription would outlive the form;
            // OnClosed removes it. Each status message is copied to the status bar label.
            AppStatus.MessageChange += new AppStatus.MessageChangeEventHandler(AppStatusMessageChange);
        }
        // ---------------------------------------------------------------------------------
        private void AppStatusMessageChange(object sender, MessageChangeEventArgs e)
        {
            labStatus.Text = e.Message;
        }
        // ---------------------------------------------------------------------------------
        public RevisionArchiveOptions Options
        {
            // Live settings object of _OptionsStore; edits made through it reach disk only where
            // the code calls _OptionsStore.Save after checking Changed.
            get { return _OptionsStore.Settings; }
        }
        // ---------------------------------------------------------------------------------
        public ArchiveCommonOptions ArchiveOptions
        {
            // Options held by the static ArchiveCommonOptionsStore; NewRevisionArchiveInstance
            // copies the zip settings from here into each instance it builds, and Purge reads
            // ManualPurge.
            get { return ArchiveCommonOptionsStore.Options; }
        }
        // ---------------------------------------------------------------------------------
        public string FileName
        {
            get
            {
                return _FileName;
            }
        }
        // ---------------------------------------------------------------------------------
        public void Show(string FileName)
        {
            // Only the path is kept here; OnShown opens it later, and only when AddIn is true.
            _StartFileName = FileName;
            
            base.Show();
        }
        // ---------------------------------------------------------------------------------
        public DialogResult ShowDialog(string FileName)
        {
            // Modal version of Show(string); the result is whatever DialogResult the form closes
            // with.
            _StartFileName = FileName;
            
            return base.ShowDialog();
        }
        // ---------------------------------------------------------------------------------
        protected override void OnShown(EventArgs e)
        {
            // Runs when the window first appears and decides what to open: in add-in mode only the
            // start path, otherwise the command-line switch and arguments.
            base.OnShown(e);

            if (SplashForm != null)
            {
                SplashForm.Close();
            }

            // Sets the pin button image to match the current TopMost value.
            ShowStayOnTop();

            if (AddIn)
            {
                if (_StartFileName != string.Empty)
                {
                    try
                    {
                        OpenArchive(_StartFileName);
                    }
                    catch(Exception f)
                    {
                        // A start archive that fails to read is reported, and the window closes
                        // instead of staying empty.
                        WinExceptionHandler.ShowException(f);
                        this.Close();
                    }
                }
            }
            else
            {
                // The NoOpen and NoClear switches hide the open and new-archive commands; both
                // property setters also re-lay out the Archive ribbon bar.
                OpenArchiveOption = !CommandLine.SwitchExists("NoOpen");
                NewOption = !CommandLine.SwitchExists("NoClear");

                if (ProgramInfo.BetaVersion)
                {
                    Prompt.Warning("This is a beta version of " + SystemInfo.ProductName + " v" + SystemInfo.ApplicationVersion + Environment.NewLine + Environment.NewLine +
                                "You must backup files before testing them with this software.  Please report all bugs to " + SystemInfo.CompanyName + "."
                                , true);
                }

                // IF FIND ARCHIVE SWITCH
                if (CommandLine.SwitchExists("OpenArchiveForFile"))
                {
                    // OpenArchiveForFile takes the path of an ordinary file, and
                    // ArchivePath.FindArchiveForFile maps it to its archive; a null result reports
                    // the error and closes the window without opening anything.
                    string FileName = CommandLine.SwitchValue("OpenArchiveForFile");
                    string ArchiveFileName = ArchivePath.FindArchiveForFile(FileName);
                    
                    if (ArchiveFileName == null)
                    {
                        TORTALIX.WinControls.Prompt.Error("Cannot find archive for file: " + Environment.NewLine + FileName);
                        this.Close();
                        return;
                    }
                    else
                    {
                        OpenArchive(ArchiveFileName);
                    }
                }

                // LOAD A FILE IF GIVEN
                string[] FileNames = CommandLine.GetParameterArray();
                // The first plain command-line argument is opened as an archive; if
                // OpenArchiveForFile already opened one, this later call replaces it. Any further
                // arguments are ignored.
                if (FileNames.Length > 0)
                {
                    OpenArchive(FileNames[0]);
                }
            }
        }
        // ---------------------------------------------------------------------------------
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // On close, pending changes in both option stores are written, the temp folder of
            // opened revisions is removed, and the survey check runs only outside add-in mode.
            base.OnClosing(e);

            if (_OptionsStore.Changed)
            {
                _OptionsStore.Save();
            }

            if (ArchiveCommonOptionsStore.Changed)
            {
                ArchiveCommonOptionsStore.SaveOptions();
            }

            // If the folder is still present after the attempt, DeleteTempDir keeps its path in
            // _TempDir.
            DeleteTempDir();

            if (!AddIn)
            {
                TORTALIX.Company.Survey.CheckRequestSurvey();
            }
        }
        // ---------------------------------------------------------------------------------
        protected override void OnClosed(EventArgs e)
        {
            // Removing a newly built delegate works because delegates with the same target and
            // method compare equal, so this takes off the handler added in Initialize.
            AppStatus.MessageChange -= new AppStatus.MessageChangeEventHandler(AppStatusMessageChange);

            base.OnClosed(e);
        }
        // ---------------------------------------------------------------------------------
        [Browsable(false)]
        public bool AddIn
        {
            get { return _AddIn; }
        }

        // ---------------------------------------------------------------------------------
        [Browsable(false)]
        public AboutForm SplashForm
        {
            get { return _SplashForm; }
            set { _SplashForm = value; }
        }
        // ---------------------------------------------------------------------------------
        [Browsable(false)]
        public bool OpenArchiveOption 
        {
            get
            {
                // Reports butOpen's visibility; the setter keeps butOpen, butOpenStart and the
                // recent-archives gallery in step, so one button stands for all three.
                return butOpen.Visible;
            }

            set
            {
                butOpen.Visible = butOpenStart.Visible = 
                    gcFileHistory.Visible = value;
            
                // RecalcLayout re-packs the ribbon bar around the buttons just hidden or shown.
                rbArchive.RecalcLayout();
                rbArchive.Parent.PerformLayout(); // Needed to force repaint to work
            }
        }
        // ---------------------------------------------------------------------------------
        [Browsable(false)]
        public bool NewOption
        {
            get
            {
                return butNew.Visible;
            }

            set
            {
                // The ribbon button and the File menu button are toggled together so they always
                // agree; the getter reads butNew alone.
                butNew.Visible = butNewStart.Visible = value;

                rbArchive.RecalcLayout();
                rbArchive.Parent.PerformLayout(); // Needed to force repaint to work
            }
        }
        // ---------------------------------------------------------------------------------
        public string ReplacementFileName
        {
            get
            {
                return _ReplacementFileName;
            }

            set
            {
                // When not empty, this path replaces the revision's stored file name as the
                // default in AddRevision, ExtractRevision, ExtractMultipleRevisions,
                // UndoToRevision and the disk-compare branch of ProduceDiff.
                _ReplacementFileName = value;
            }
        }

        // ---------------------------------------------------------------------------------
        protected override void OnSetOptions()
        {
            // Each command is enabled purely on whether an archive is loaded. Every ribbon button
            // and its context-menu twin share one chained assignment, so the two always agree.
            base.OnSetOptions();

            // ------------
            butRefresh.Enabled =  ArchiveIsOpen;
            butPurge.Enabled = ArchiveIsOpen;

            // ------------
            butAdd.Enabled = ArchiveIsOpen;

            butExtract.Enabled =
            butExtractSingle.Enabled =
            butExtractMulti.Enabled =
            miExtract.Enabled =
            miExtractMulti.Enabled =
                ArchiveIsOpen;

            butOpenRevision.Enabled =
            miOpenRevision.Enabled =
            miOpenTextEditor.Enabled =
                ArchiveIsOpen;

            butUndo.Enabled =
            miUndo.Enabled =
                ArchiveIsOpen;

            butDelete.Enabled =
            miDelete.Enabled =
                ArchiveIsOpen;

            butFind.Enabled =
            butFindRevisions.Enabled =
            butFindDiffs.Enabled =
                ArchiveIsOpen;

            butDiff.Enabled =
            butDiff2.Enabled =
            butDiffFile.Enabled =
            miDiff.Enabled =
            miDiffFile.Enabled =
                ArchiveIsOpen;

            butDescription.Enabled =
            miDescription.Enabled =
                ArchiveIsOpen;

            // ------------
            butIntegrityCheck.Enabled = ArchiveIsOpen;
        }

        // =================================================================== SECTION ====
        #region Archive

        // ---------------------------------------------------------------------------------
        private void Clear()
        {
            // Closes the archive in the view only. Dropping _Archive first makes UpdateTitle
            // remove the path, SetupHeaderPanel hide every link and SetOptions disable the
            // commands; the file on disk is untouched.
            _Archive = null;
            UpdateTitle();
            SetupHeaderPanel();
            vtRevisions.DataSource = null;
            SetOptions();
        }
        // ---------------------------------------------------------------------------------
        private void butOnTop_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ToggleStayOnTop();
        }
        // ---------------------------------------------------------------------------------
        private void ToggleStayOnTop()
        {
            // Flips TopMost and refreshes the pin image; ShowDiff copies TopMost to the diff
            // window so it can stay above this one.
            this.TopMost = !this.TopMost;
            ShowStayOnTop();
        }
        // ---------------------------------------------------------------------------------
        private void ShowStayOnTop()
        {
            if (this.TopMost)
            {
                this.butOnTop.Image = Resources.Pinned16;
            }
            else
            {
                this.butOnTop.Image = Resources.Pin16;
            }
        }
        // ---------------------------------------------------------------------------------
        private void OpenArchiveDialog()
        {
            // Lets the user pick an existing .aja file; cancelling returns without touching the
            // current archive.
            OpenFileDialog Dialog = new OpenFileDialog();

            Dialog.Title = "Open revision archive";
            Dialog.CheckFileExists = true;
            Dialog.CheckPathExists = true;
            Dialog.DefaultExt = "aja";
            Dialog.Filter = "Archive files (*.aja)|*.aja|All files (*.*)|*.*";

            if (Dialog.ShowDialog() != DialogResult.OK) return;

            OpenArchive(Dialog.FileName);
        }
        // ---------------------------------------------------------------------------------
        public bool ArchiveIsOpen
        {
            get { return _Archive != null; }
        }
        // ---------------------------------------------------------------------------------
        private bool OpenArchive(string FileName)
        {
            // A missing file is reported and gives false, which RefreshArchive relies on to stop.
            // Read errors are not caught here: _Archive is reset to null and the exception goes on
            // to the caller.
            if (!FileExists(FileName))
            {
                Prompt.Error("Archive file does not exist:" + Environment.NewLine + FileName);
                return false;
            }

            AppStatus.BusyOn("Reading archive");
            try
            {
                // The timestamp is taken before reading, so ArchiveChanged later compares against
                // the file as it was when this read began.
                _ArchiveModifiedDate = FileTools.GetFileInfo(FileName, true).LastWriteTimeLocal;

                try
                {
                    // The new instance is assigned before ReadArchive, so UpdateTitle and
                    // UpdateFilesOpenHistory already see the new path; the history therefore keeps
                    // the file even if the read that follows throws.
                    _Archive = NewRevisionArchiveInstance(FileName);
                    UpdateTitle();
                    UpdateFilesOpenHistory();
                    _Archive.ReadArchive();
                    vtRevisions.DataSource = _Archive.Revisions;
                    // Expanding the root's children opens every revision row, so the description
                    // rows from vtRevisions_GetChildren show at once.
                    vtRevisions.RootRow.ExpandChildren(true);
                    // Selects the newest revision; this indexes [0], so an archive must hold at
                    // least one revision to load.
                    SelectedRevision = _Archive.Revisions[0];
                    SetupHeaderPanel();
                }
                catch
                {
                    // Puts the form back into the no-archive state before rethrowing, so the
                    // SetOptions call in finally disables the archive commands.
                    _Archive = null;
                    throw;
                }
            }
            finally
            {
                AppStatus.BusyOff();
                SetOptions();
            }

            return true;
        }
        // ---------------------------------------------------------------------------------
        private void UpdateFilesOpenHistory()
        {
            // Adds the path to the saved recent list and rebuilds the gallery; the list reaches
            // disk when _OptionsStore is next saved, at the latest in OnClosing.
            _OptionsStore.Settings.AddFileToHistory(_Archive.ArchiveFileName);
            FillFileHistoryMenu();
        }
        // ---------------------------------------------------------------------------------
        private void UpdateTitle()
        {
            string Title;

            // Add-in mode uses a fixed name rather than SystemInfo.ProductName; with an archive
            // open, its path is appended after a colon.
            if (AddIn)
            {
                Title = "TORTALIX Revision Archive";
            }
            else
            {
                Title = SystemInfo.ProductName;
            }

            if (_Archive != null)
            {
                Title = Title + ": " + _Archive.ArchiveFileName;
            }

            this.Text = Title;
        }

        // ---------------------------------------------------------------------------------
        private List<AdvancedLinkLabel> _DiffLinks;
        // ---------------------------------------------------------------------------------
        private int _ChangedTodayIndex = -1;
        // ---------------------------------------------------------------------------------
        private int _ChangedWeekIndex = -1;
        // ---------------------------------------------------------------------------------
        private int _ChangedMonthIndex = -1;
        // ---------------------------------------------------------------------------------
        private int _ChangedYearIndex = -1;
        // ---------------------------------------------------------------------------------
        private void SetupHeaderPanel()
        {
            // The link list is built once; its order is the left-to-right order in which visible
            // links are packed at the end of this method.
            if(_DiffLinks == null)
            {
                _DiffLinks = new List<AdvancedLinkLabel>();
                _DiffLinks.Add(lnkDiffToLatestFile);
                _DiffLinks.Add(lnkDiffLatestChange);
                _DiffLinks.Add(lnkWhatChangedToday);
                _DiffLinks.Add(lnkWhatChangedThisWeek);
                _DiffLinks.Add(lnkWhatChangedThisMonth);
                _DiffLinks.Add(lnkWhatChangedThisYear);
            }


            // Everything is reset first, so an empty archive, or none, leaves the header blank
            // with all links hidden and every period index at -1.
            labLatestFile.Text = string.Empty;
            labArchiveSize.Text = string.Empty;

            lnkDiffToLatestFile.Visible = false;
            lnkDiffLatestChange.Visible = false;
            lnkWhatChangedToday.Visible = false;
            lnkWhatChangedThisWeek.Visible = false;
            lnkWhatChangedThisMonth.Visible = false;
            lnkWhatChangedThisYear.Visible = false;

            _ChangedTodayIndex = -1;
            _ChangedWeekIndex = -1;
            _ChangedMonthIndex = -1;
            _ChangedYearIndex = -1;

            if (_Archive == null) return;
            if (_Archive.Revisions.Count == 0) return;

            // Sizes come from the archive file and the newest revision; FileToday is null when the
            // newest revision's file is no longer on disk.
            long ArchiveFileSize = FileTools.GetFileInfo(_Archive.ArchiveFileName, true).Size;
            long LatestRevisionFileSize = _Archive.Revisions[0].FileSize;
            FileInfoCache FileToday = FileTools.TryGetFileInfo(_Archive.Revisions[0].FileName, true);
            
            labLatestFile.Text = "Latest file: " + _Archive.Revisions[0].FileName;
            labArchiveSize.Text = "Archive size " + FileTools.BytesToDispStr(ArchiveFileSize) + " (" + MathTools.PercentageOf(LatestRevisionFileSize, ArchiveFileSize) + "% of the latest file size)";
            
            List<AdvancedLinkLabel> Links = new List<AdvancedLinkLabel>();

            // Diff to latest file shows only when the file on disk exists and its write stamp
            // differs from the one stored with the newest revision, meaning the disk copy has
            // edits that are not in the archive.
            lnkDiffToLatestFile.Visible = (FileToday != null && !FileTools.EqualFileStamp(FileToday.LastWriteTimeUtc, _Archive.Revisions[0].FileModifiedUtc));
            // Latest change needs a second revision to compare against.
            lnkDiffLatestChange.Visible = _Archive.Revisions.Count > 1;

            // ToDate is the date of the file's latest state: the disk file's write date if it
            // exists, otherwise the newest revision's stored date. A period link is considered
            // only when this date falls in the current period.
            DateTime ToDate = FileToday == null ? _Archive.Revisions[0].FileModifiedUtc.Date : FileToday.LastWriteTimeUtc.Date;

            DateTime TodayDate = DateTime.Today;

            // Revisions run newest first, so each index takes the first revision whose file date
            // lies outside the current period, and the -1 test stops older ones replacing it.
            // Example: ToDate is today, revisions 0 and 1 were modified today and revision 2 the
            // day before, so _ChangedTodayIndex becomes 2.
            foreach(RevisionArchiveItem Revision in _Archive.Revisions)
            {
                if (_ChangedTodayIndex == -1 &&  ToDate == TodayDate)
                {
                    var FileModified = Revision.FileModifiedUtc;

                    if (FileModified.Date != TodayDate)
                    {
                        _ChangedTodayIndex = Revision.Index;
                    }
                }

                // The week test compares the WeekOfYear numbers, and the month and year tests
                // below compare the Month and Year fields, each against today's date.
                if (_ChangedWeekIndex == -1 && DateTools.WeekOfYear(ToDate, false) == DateTools.WeekOfYear(TodayDate, false))
                {
                    var FileModified = Revision.FileModifiedUtc;

                    if (DateTools.WeekOfYear(FileModified.Date, false) != DateTools.WeekOfYear(TodayDate, false))
                    {
                        _ChangedWeekIndex = Revision.Index;
                    }
                }

                if (_ChangedMonthIndex == -1 && ToDate.Month == TodayDate.Month)
                {
                    var FileModified = Revision.FileModifiedUtc.Date;

                    if (FileModified.Month != TodayDate.Month)
                    {
                        _ChangedMonthIndex = Revision.Index;
                    }
                }

                if (_ChangedYearIndex == -1 && ToDate.Year == TodayDate.Year)
                {
                    var FileModified = Revision.FileModifiedUtc.Date;

                    if (FileModified.Year != TodayDate.Year)
                    {
                        _ChangedYearIndex = Revision.Index;
                    }
                }
            }

            // A link stays hidden when every revision lies inside its period, because there is no
            // older state to compare with.
            lnkWhatChangedToday.Visible = _ChangedTodayIndex > -1;
            lnkWhatChangedThisWeek.Visible = _ChangedWeekIndex > -1;
            lnkWhatChangedThisMonth.Visible = _ChangedMonthIndex > -1;
            lnkWhatChangedThisYear.Visible = _ChangedYearIndex > -1;

            // Visible links are packed left to right from the first link's designer position with
            // a 5 pixel gap. Example: starting at 4 with widths 79 and 75, the first link sits at
            // 4 and the next at 88.
            int Left = lnkDiffToLatestFile.Left;

            foreach(AdvancedLinkLabel Link in _DiffLinks)
            {
                if (Link.Visible)
                {
                    Link.Left = Left;
                    Left = Left + Link.Width + 5;
                }
            }
        }
        // ---------------------------------------------------------------------------------
        private void NewArchive()
        {
            // First of a chain of overloads, each asking for one more input: the file to store,
            // the archive path, the description, then the creation itself. Cancelling any dialog
            // ends the chain with nothing created.
            OpenFileDialog Dialog = new OpenFileDialog();

            Dialog.Title = "Select file to put into new archive";
            Dialog.CheckFileExists = true;
            Dialog.CheckPathExists = true;
            Dialog.Filter = "All files (*.*)|*.*";

            if (Dialog.ShowDialog() != DialogResult.OK) return;

            NewArchive(Dialog.FileName);
        }
        // ---------------------------------------------------------------------------------
        private void NewArchive(string AddFileName)
        {
            // SELECT FILE
            SaveFileDialog FileDialog = new SaveFileDialog();

            FileDialog.Title = "New revision archive";
            // The archive name defaults to the chosen file's full path plus .aja, so it lands
            // beside the file; OverwritePrompt makes the user confirm replacing an existing
            // archive.
            FileDialog.FileName = AddFileName + ".aja";
            FileDialog.DefaultExt = "aja";
            FileDialog.Filter = "Archive files (*.aja)|*.aja|All files (*.*)|*.*";
            FileDialog.OverwritePrompt = true;

            if (FileDialog.ShowDialog() != DialogResult.OK) return;

            NewArchive(FileDialog.FileName, AddFileName);
        }
        // ---------------------------------------------------------------------------------
        private void NewArchive(string ArchiveFileName, string AddFileName)
        {
            // ASK USER FOR A DESCRIPTION
            DescriptionForm DescriptionForm = new DescriptionForm();

            if (DescriptionForm.ShowDialog() != DialogResult.OK) return;

            NewArchive(ArchiveFileName, AddFileName, DescriptionForm.Description);
        }
        // ---------------------------------------------------------------------------------
        private void NewArchive(string ArchiveFileName, string AddFileName, string Description)
        {
            // Creates the archive by adding the first file to a fresh instance. Any existing file
            // at the path is deleted first so the archive starts with this single revision; the
            // save dialog's overwrite prompt is the only confirmation.
            AppStatus.BusyOn("Creating archive");

            try
            {
                // DELETE FILE IF THERE ALREADY IS ONE THERE
                FileTools.DeleteFile(ArchiveFileName);

                RevisionArchive Archive = NewRevisionArchiveInstance(ArchiveFileName);
                Archive.AddFile(AddFileName, Description);
            }
            finally
            {
                AppStatus.BusyOff();
            }

            // Called after the finally block has cleared the busy state; OpenArchive sets its own
            // busy message and loads the new archive into the tree.
            OpenArchive(ArchiveFileName);
        }
        // ---------------------------------------------------------------------------------
        private void AddRevision()
        {
            // Returns early when no archive is loaded, or when the file changed on disk, in which
            // case ArchiveChanged has already re-read it.
            if (!ArchiveIsOpen) return;

            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (ArchiveChanged())
            {
                return;
            }

            // SELECT FILE
            OpenFileDialog FileDialog = new OpenFileDialog();

            FileDialog.Title = "Select file to add to archive";
            FileDialog.CheckFileExists = true;
            FileDialog.CheckPathExists = true;
            FileDialog.Filter = "All files (*.*)|*.*";

            // The file dialog defaults to ReplacementFileName when set, otherwise to the newest
            // revision's stored path.
            if(ReplacementFileName != string.Empty)
            {
                FileDialog.FileName = ReplacementFileName;
            }
            else
            {
                FileDialog.FileName = _Archive.Revisions[0].FileName;
            }

            if (FileDialog.ShowDialog() != DialogResult.OK) return;

            AddRevision(FileDialog.FileName);
        }
        // ---------------------------------------------------------------------------------
        private void AddRevision(string AddFileName)
        {
            // ASK USER FOR A DESCRIPTION
            DescriptionForm DescriptionForm = new DescriptionForm();

            if (DescriptionForm.ShowDialog() != DialogResult.OK) return;

            AddRevision(AddFileName, DescriptionForm.Description);
        }
        // ---------------------------------------------------------------------------------
        private void AddRevision(string AddFileName, string Description)
        {
            if (!ArchiveIsOpen) return;

            RevisionArchive Archive = NewRevisionArchiveInstance(_Archive.ArchiveFileName);

            // StoreUnchangedFiles is turned on only when a description was entered. ArchiveUpdated
            // then reports whether AddFile changed the archive; when it did not, the user is told
            // the file matched the latest revision.
            Archive.StoreUnchangedFiles = Description != string.Empty;

            AppStatus.BusyOn("Adding revision");
            try
            {
                Archive.AddFile(AddFileName, Description);
            }
            finally
            {
                AppStatus.BusyOff();
            }

            if (!Archive.ArchiveUpdated)
            {
                Prompt.Info("The archive was not changed because the file you tried to add has not changed since the latest revision");
                return;
            }

            // Re-reading also resets _ArchiveModifiedDate, so this form's own write does not trip
            // ArchiveChanged on the next command.
            RefreshArchive();
        }
        // ---------------------------------------------------------------------------------
        private void ExtractRevision()
        {
            // Works on SelectedRevision, the tree's single SelectedItem.
            ExtractRevision(SelectedRevision.Index);
        }
        // ---------------------------------------------------------------------------------
        private void ExtractRevision(int RevisionNo)
        {
            // ArchiveChanged runs before the dialogs and again after them, because another process
            // can write the archive while the user is in a dialog.
            if (!ArchiveIsOpen) return;

            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (ArchiveChanged())
            {
                return;
            }

            // SELECT FILE TO SAVE TO
            Prompt.Info("You will now be asked to select a file name to extract into.  " +
                "This defaults to the original file name so you must change it if you " +
                "don't want to overwrite the original file.", true);

            // GET FILE TO STORE TO
            SaveFileDialog Dialog = new SaveFileDialog();

            Dialog.Title = "Extract file from archive to";
            Dialog.OverwritePrompt = true;

            if (ReplacementFileName != string.Empty)
            {
                Dialog.FileName = ReplacementFileName;
            }
            else
            {
                // By default the target is the revision's original path, which is why the prompt
                // above warns about overwriting.
                Dialog.FileName = _Archive.Revisions[RevisionNo].FileName;
            }

            Dialog.Filter = "All files (*.*)|*.*";
            Dialog.OverwritePrompt = true;
            if (Dialog.ShowDialog() != DialogResult.OK) return;

            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (ArchiveChanged())
            {
                return;
            }

            ExtractRevision(RevisionNo, Dialog.FileName);

            // The testimonial request comes only after the extraction call has returned without
            // throwing.
            SavedMe.AskForTestimonial();
        }
        // ---------------------------------------------------------------------------------
        private void ExtractRevision(int RevisionNo, string OutputFileName)
        {
            // Shared worker for extract, undo, open and multi-extract: it writes one revision to
            // OutputFileName through a fresh instance, under its own busy message.
            if (!ArchiveIsOpen) return;

            AppStatus.BusyOn("Extracting revision");
            try
            {
                RevisionArchive Archive = NewRevisionArchiveInstance(_Archive.ArchiveFileName);
                Archive.ExtractFile(OutputFileName, RevisionNo);
            }
            finally
            {
                AppStatus.BusyOff();
            }
        }
        // ---------------------------------------------------------------------------------
        private void ExtractMultipleRevisions()
        {
            if (!ArchiveIsOpen) return;

            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (ArchiveChanged())
            {
                return;
            }

            // ORDER REVISIONS BY TIME
            List<RevisionArchiveItem> Revisions = new List<RevisionArchiveItem>(GetSelectedRevisions());

            // SELECT FILE TO SAVE TO
            Prompt.Info("You will now be asked to select a file name to extract into.  " +
                "The selected " + Revisions.Count.ToString() + " revisions will be extracted using this file name plus the revision number." + 
                Environment.NewLine + Environment.NewLine + "WARNING: If files exist with the same names they will be overwritten", true);

            SaveFileDialog Dialog = new SaveFileDialog();

            Dialog.Title = "Extract file from archive to";
            Dialog.OverwritePrompt = true;

            if (ReplacementFileName != string.Empty)
            {
                Dialog.FileName = ReplacementFileName;
            }
            else
            {
                // The default name is the stored path of the first revision in the selection
                // order.
                Dialog.FileName = Revisions[0].FileName;
            }

            Dialog.Filter = "All files (*.*)|*.*";
            // This later false assignment is the one that applies, so the dialog does not ask
            // about the chosen name; the numbered files are written without asking, as the prompt
            // above warned.
            Dialog.OverwritePrompt = false;
            if (Dialog.ShowDialog() != DialogResult.OK) return;

            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (ArchiveChanged())
            {
                return;
            }

            // The suffix width comes from the total revision count, so the numbers sort as text.
            // Example: 120 revisions give 3 digits, and the revision with IndexFromBottom 6 gets
            // _007, the same number the Revision column shows.
            int NumDigits = _Archive.Revisions.Count.ToString().Length;

            foreach (RevisionArchiveItem Revision in Revisions)
            {
                ExtractRevision(Revision.Index, FileTools.FileNameAddSuffix(Dialog.FileName, "_" + (Revision.IndexFromBottom + 1).ToString("D" + NumDigits)));
            }
        }
        // ---------------------------------------------------------------------------------
        private void UndoToRevision()
        {
            UndoToRevision(SelectedRevision.Index);
        }
        // ---------------------------------------------------------------------------------
        private void UndoToRevision(int RevisionNo)
        {
            if (!ArchiveIsOpen) return;

            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (ArchiveChanged())
            {
                return;
            }

            // FIND IF FILE EXISTS
            string FileName;
            // The target path is read before any deletion, while RevisionNo still points at the
            // chosen revision.
            if(ReplacementFileName != string.Empty)
            {
                FileName = ReplacementFileName;
            }
            else
            {
                FileName = _Archive.Revisions[RevisionNo].FileName;
            }

            // CONFIRM UNDO
            if (RevisionNo == 0)
            {
                // Index 0 needs one confirmation since nothing is deleted; a higher index also
                // warns that RevisionNo newer revisions go. Example: undoing to index 3 deletes
                // indexes 0 to 2.
                if (!Prompt.Confirm("Are you sure you want to undo to the latest revision and save it to the file?:" + Environment.NewLine + FileName))
                {
                    return;
                }
            }
            else
            {
                if (!Prompt.Confirm("Are you sure you want to undo to the selected revision and save it to the file?:" + Environment.NewLine + FileName +
                    Environment.NewLine + Environment.NewLine + "WARNING: All revisions (" + RevisionNo.ToString() + ") above this will be deleted." +  Environment.NewLine + Environment.NewLine +
                    "If you do not want to delete any revisions or you want to save somewhere else then you should use the extract option instead."))
                {
                    return;
                }
            }

            // A second confirmation appears only when the target file already exists.
            if (FileTools.FileExists(FileName))
            {
                if (!Prompt.Confirm("You have choosen to overwrite the original file with a historic version from the archive:" + Environment.NewLine + FileName +
                    Environment.NewLine + Environment.NewLine + "If you just want to view it then it might be better to save it somewhere else.  " +
                    Environment.NewLine + Environment.NewLine + "Are you sure you want to overwrite the original file?"))
                {
                    return;
                }
            }

            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (ArchiveChanged())
            {
                return;
            }

            // DELETE THE NEW REVISIONS IF THERE ARE ANY
            if (RevisionNo > 0)
            {
                // DeleteRevisionRange(0, RevisionNo - 1) removes every revision newer than the
                // chosen one, so after the refresh it sits at index 0, which is why the event
                // arguments and the extraction below use 0.
                AppStatus.BusyOn("Deleting revisions");
                try
                {
                    RevisionArchive Archive = NewRevisionArchiveInstance(_Archive.ArchiveFileName);
                    Archive.DeleteRevisionRange(0, RevisionNo - 1);
                }
                finally
                {
                    AppStatus.BusyOff();
                }
            }

            // If the archive file has gone missing, the refresh reports it and the undo stops
            // before anything is written.
            if(!RefreshArchive())
            {
                return;
            }

            RevisionArchiveFormUndoEventArgs UndoEventArgs = new RevisionArchiveFormUndoEventArgs(_Archive.ArchiveFileName, 0);

            // An Undo handler may restore the file itself; when it does, the extraction below is
            // skipped.
            OnUndo(UndoEventArgs);

            if(UndoEventArgs.Handled)
            {
                return;
            }

            // EXTRACT CURRENT ONE & SAVE TO THE FILE
            ExtractRevision(0, FileName);

            SavedMe.AskForTestimonial();
        }
        // ---------------------------------------------------------------------------------
        protected virtual void OnUndo(RevisionArchiveFormUndoEventArgs e)
        {
            // A handler that returns a result has done the restore itself; a failed one tells why.
            RevisionArchiveOperationResult Result = Undo != null ? Undo(this, e) : null;
            // With several handlers attached, the delegate call returns only the last handler's
            // result; null leaves Handled false, so UndoToRevision extracts the file itself.
            if (Result == null) return;
            e.Handled = true;
            // Handled is set whether or not the handler succeeded, so a failure is only reported
            // and no extraction follows.
            if (!Result.Success) Prompt.Error(Result.Message);
        }
        // ---------------------------------------------------------------------------------
        public delegate RevisionArchiveOperationResult UndoEventHandler(object Sender, RevisionArchiveFormUndoEventArgs e);
        // ---------------------------------------------------------------------------------
        public event UndoEventHandler Undo;
        // ---------------------------------------------------------------------------------
        private string _TempDir;
        // ---------------------------------------------------------------------------------
        private string GetTempDir()
        {
            // Created on first use and kept for the life of the form, so every opened revision
            // lands in this one folder.
            if (_TempDir != null)
            {
                return _TempDir;
            }

            _TempDir = FileTools.MakeTempDir(null);

            return _TempDir;
        }
        // ---------------------------------------------------------------------------------
        private void DeleteTempDir()
        {
            // _TempDir is cleared only when the folder is really gone, so after a failed delete
            // the same path is tried again on the next call.
            if (_TempDir == null) return;

            FileTools.DeleteTempDir(_TempDir);

            if (!FileTools.DirectoryExists(_TempDir))
            {
                _TempDir = null;
            }
        }
        // ---------------------------------------------------------------------------------
        private void OpenRevision()
        {
            OpenRevision(SelectedRevision.Index);
        }
        // ---------------------------------------------------------------------------------
        private void OpenRevision(int RevisionNo)
        {
            if (!ArchiveIsOpen) return;

            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (ArchiveChanged())
            {
                return;
            }

            string OriginalFileName = _Archive.Revisions[RevisionNo].FileName;

            // This confirmation passes an OptionalDialogStoreType, the kind of optional prompt
            // ResetHintDialogs can bring back; the warning below appears only for names that match
            // Options.OpenWarnPatterns.
            if (!Prompt.Confirm("You have choosen to extract the selected file revision into a temp file " +
                "and open it with the Windows default associated program.  Continue?"
                , true, true, OptionalDialogStoreType.Ok)) 
            {
                return;
            }

            if (Options.OpenWarnPatterns != string.Empty)
            {
                // ASK IF SURE
                if (FileTools.FilePatternsMatch(Options.OpenWarnPatterns, OriginalFileName))
                {
                    if (!Prompt.Confirm("Do you want to open a temp copy of file using the Windows default program?:" + Environment.NewLine + OriginalFileName +
                        Environment.NewLine + Environment.NewLine + "WARNING: If this is an executable type file it will run.", false))
                    {
                        return;
                    }
                }
            }

            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (ArchiveChanged())
            {
                return;
            }

            // The temp copy keeps the original file name, so the program is chosen by its
            // extension; revisions of the same file therefore share one temp path.
            AppStatus.BusyOn("Opening revision");
            try
            {
                // CREATE TEMP DIRECTORY
                string TempDir = GetTempDir();

                // CREATE TEMP FILE NAME
                string OutputFileName = FileTools.CombinePath(TempDir, FileTools.GetFileName(OriginalFileName));

                // EXTRACT FILE
                ExtractRevision(RevisionNo, OutputFileName);

                // OPEN FILE
                FileTools.RunFile(OutputFileName);
            }
            finally
            {
                AppStatus.BusyOff();
            }
        }
        // ---------------------------------------------------------------------------------
        private void OpenRevisionTextEditor()
        {
            OpenRevisionTextEditor(SelectedRevision.Index);
        }
        // ---------------------------------------------------------------------------------
        private void OpenRevisionTextEditor(int RevisionNo)
        {
            if (!ArchiveIsOpen) return;

            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (ArchiveChanged())
            {
                return;
            }

            string OriginalFileName = _Archive.Revisions[RevisionNo].FileName;

            Prompt.Info("You have choosen to extract the selected file revision into a " +
                "temp file and open it with your chosen text editor.", true);

            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (ArchiveChanged())
            {
                return;
            }

            // Extraction and launch share one busy period and use the same temp folder as
            // OpenRevision.
            AppStatus.BusyOn("Opening revision in text editor");
            try
            {
                // CREATE TEMP DIRECTORY
                string TempDir = GetTempDir();

                // CREATE TEMP FILE NAME
                string OutputFileName = FileTools.CombinePath(TempDir, FileTools.GetFileName(OriginalFileName));

                // EXTRACT FILE
                ExtractRevision(RevisionNo, OutputFileName);

                // OPEN FILE
                if (Options.TextEditorProgramParams.Trim() == string.Empty)
                {
                    // An empty parameter string is replaced with a quoted %1 and written into
                    // Options, so this default is saved with the other settings.
                    Options.TextEditorProgramParams = @"""%1""";
                }

                // Every %1 is replaced with the temp path; for example parameters -r "%1" pass -r
                // followed by the quoted path to Options.TextEditorProgram.
                FileTools.RunProgram(Options.TextEditorProgram, Options.TextEditorProgramParams.Replace("%1", OutputFileName), null, false, false);
            }
            finally
            {
                AppStatus.BusyOff();
            }
        }
        // ---------------------------------------------------------------------------------
        private void DeleteRevisions()
        {
            // Confirms once, then deletes every selected revision by index, sorted ascending.
            if (!Prompt.Confirm("Are you sure you want to delete the selected revisions?"))
            {
                return;
            }

            DeleteRevisions(GetSelectedRevisionsIndexes());
        }
        // ---------------------------------------------------------------------------------
        private void DeleteRevision(int RevisionNo)
        {
            // Single-index wrapper over DeleteRevisions(int[]); it asks nothing unless this is the
            // last revision left.
            DeleteRevisions(new int[] { RevisionNo });
        }
        // ---------------------------------------------------------------------------------
        private void DeleteRevisions(int[] RevisionNos)
        {
            if (!ArchiveIsOpen) return;

            // As many indexes as revisions means the whole archive goes, so a second confirmation
            // warns that the viewer will close.
            if (RevisionNos.Length == _Archive.Revisions.Count)
            {
                if (!Prompt.Confirm("You have chosen to delete all revisions so this will delete the " +
                    "whole archive and close this viewer.  Do you want to continue?"))
                {
                    return;
                }
            }

            // AM I ALLOWED TO ARCHIVE THIS DELETE REVISION
            if (ArchiveChanged()) return;

            AppStatus.BusyOn("Deleting revisions");
            try
            {
                RevisionArchive Archive = NewRevisionArchiveInstance(_Archive.ArchiveFileName);
                Archive.DeleteRevisions(RevisionNos);
            }
            finally
            {
                AppStatus.BusyOff();
            }

            // Deleting every revision removes the archive file itself; the form then closes, since
            // there is nothing left to reopen.
            if (!FileTools.FileExists(_Archive.ArchiveFileName))
            {
                this.Close();
            }
            else
            {
                RefreshArchive();
            }
        }
        // ---------------------------------------------------------------------------------
        private void EditRevisionDescription()
        {
            EditRevisionDescription(SelectedRevision.Index);
        }
        // ---------------------------------------------------------------------------------
        private void EditRevisionDescription(int RevisionNo)
        {
            if (!ArchiveIsOpen) return;

            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (ArchiveChanged()) return;

            // ASK USER FOR A DESCRIPTION
            DescriptionForm DescriptionForm = new DescriptionForm();

            // The dialog starts with the current text, so the user edits it rather than retypes
            // it.
            DescriptionForm.Description = _Archive.Revisions[RevisionNo].Description;

            if (DescriptionForm.ShowDialog() != DialogResult.OK) return;

            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (ArchiveChanged()) return;

            EditRevisionDescription(RevisionNo, DescriptionForm.Description);
        }
        // ---------------------------------------------------------------------------------
        private void EditRevisionDescription(int RevisionNo, string Description)
        {
            if (!ArchiveIsOpen) return;

            AppStatus.BusyOn("Setting revision description");
            try
            {
                RevisionArchive Archive = NewRevisionArchiveInstance(_Archive.ArchiveFileName);
                Archive.SetRevisionDescription(RevisionNo, Description);

                // When SetRevisionDescription reports no update, returning inside the try still
                // runs BusyOff in finally and skips the refresh.
                if (!Archive.ArchiveUpdated)
                {
                    return;
                }
            }
            finally
            {
                AppStatus.BusyOff();
            }

            // KeepPosition true leaves the edited revision selected after the re-read.
            RefreshArchive(true);
        }
        // ---------------------------------------------------------------------------------
        private void ProduceDiff(bool UseDefaultFile = false)
        {
            if (!ArchiveIsOpen)
            {
                return;
            }

            // Indexes are sorted ascending and index 0 is the newest, so the last entry is the
            // oldest selected revision and goes on the left. Example: selecting indexes 4 and 1
            // diffs 4 on the left against 1 on the right; a single selection gives the same index
            // twice, which compares it with a file on disk.
            int[] RevisionNos = GetSelectedRevisionsIndexes();

            int OldRevisionNo = RevisionNos[0];
            int NewRevisionNo = RevisionNos[RevisionNos.Length - 1];

            ProduceDiff(NewRevisionNo, OldRevisionNo, UseDefaultFile);
        }
        // ---------------------------------------------------------------------------------
        private string _LeftDiffComment;
        /// <summary>
        /// Comments and read-only flags live in fields because the Diff event hands WorkArchiveDiff
        /// only the two file names; ShowDiff reads them from here.
        /// </summary>
        private string _RightDiffComment;
        // ---------------------------------------------------------------------------------
        private bool _LeftDiffReadOnly;
        private bool _RightDiffReadOnly;
        // ---------------------------------------------------------------------------------
        private void ProduceDiff(int LeftIndex, int RightIndex, bool UseDefaultFile = false)
        {
            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (ArchiveChanged())
            {
                return;
            }

            string DefaultDiffFile = null;

            // A separate instance produces the diff; in the disk branch it reads the archive
            // itself so its Revisions[0] is current.
            RevisionArchive Archive = NewRevisionArchiveInstance(_Archive.ArchiveFileName);

            // Labels use the number shown in the Revision column, IndexFromBottom + 1.
            _LeftDiffComment = "Revision " + (_Archive.Revisions[LeftIndex].IndexFromBottom + 1).ToString();

            if(LeftIndex == RightIndex)
            {
                // If they are both the same option then we show a diff to what is on the disk
                // if you've chosen to use the default file or we prompt the user to select one
                // as the right hand side
                _RightDiffComment = "Current file from disk";
                // Only the disk side is left writable in the viewer.
                _LeftDiffReadOnly = true;
                _RightDiffReadOnly = false;

                Archive.ReadArchive();

                if ( Archive.Revisions.Count == 0)
                {
                    return;
                }

                // SELECT FILE
                OpenFileDialog Dialog = new OpenFileDialog();

                Dialog.Title = "Select file to compare against";

                if (ReplacementFileName != string.Empty)
                {
                    Dialog.FileName = ReplacementFileName;
                }
                else
                {
                    Dialog.FileName = Archive.Revisions[0].FileName;
                }

                // With UseDefaultFile the dialog is skipped when the default file exists and shown
                // after a notice when it does not; without it the user always picks the file.
                if (UseDefaultFile)
                {
                    if (FileTools.FileExists(Dialog.FileName) == false)
                    {
                        Prompt.Info("Existing file to compare against does not exist:" + Environment.NewLine + Dialog.FileName + 
                            Environment.NewLine + Environment.NewLine + "You will need to select a file to compare against.", true);

                        if (Dialog.ShowDialog() != DialogResult.OK) return;
                    }
                }
                else
                {
                    if (Dialog.ShowDialog() != DialogResult.OK) return;
                }

                DefaultDiffFile = Dialog.FileName;
            }  
            else
            {
                // This means were going to diff two revisions so this should tell you it is read only
                _RightDiffComment = "Revision " + (_Archive.Revisions[RightIndex].IndexFromBottom + 1).ToString();
                _LeftDiffReadOnly = true;
                _RightDiffReadOnly = true;
            }

            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (ArchiveChanged())
            {
                return;
            }


            // Pending option changes are written before the diff window opens.
            if (_OptionsStore.Changed)
            {
                _OptionsStore.Save();
            }

            // WorkArchiveDiff is attached only for this call and detached in finally, even when
            // CreateDiff throws.
            Archive.Diff += new RevisionArchive.DiffEventHandler(WorkArchiveDiff);

            try
            {
                // ShowDiffLatestFileOnLeft swaps the labels and read-only flags along with the
                // argument order, so each label stays with its file. Example: with indexes 4 and
                // 1, revision 1 then goes on the left.
                if (Options.ShowDiffLatestFileOnLeft)
                {
                    ObjectTools.Swap(ref _LeftDiffComment, ref _RightDiffComment);
                    ObjectTools.Swap(ref _LeftDiffReadOnly, ref _RightDiffReadOnly);

                    if (LeftIndex != RightIndex)
                    {
                        Archive.CreateDiff(RightIndex, LeftIndex);
                    }
                    else
                    {
                        Archive.CreateDiff(DefaultDiffFile, LeftIndex);
                    }
                }
                else
                {
                    if (LeftIndex != RightIndex)
                    {
                        Archive.CreateDiff(LeftIndex, RightIndex);
                    }
                    else
                    {
                        Archive.CreateDiff(LeftIndex, DefaultDiffFile);
                    }
                }

            }
            finally
            {
                Archive.Diff -= new RevisionArchive.DiffEventHandler(WorkArchiveDiff);
            }
        }
        // ---------------------------------------------------------------------------------
        private void ProduceDiff(int Index)
        {
            ProduceDiff(Index, Index, true);
        }
        // ---------------------------------------------------------------------------------
        private void WorkArchiveDiff(object sender, RevisionArchiveDiffEventArgs e)
        {
            // Either flag being false means one side is a disk file, so the editing hint is shown
            // before the viewer opens.
            if(!_LeftDiffReadOnly || !_RightDiffReadOnly)
            {
                Prompt.Info("You are comparing against a file on disk.  If it is a text " +
                    "file you will be able to edit it and copy individual changes from " +
                    "the other side if you need to.", true);
            }

            ShowDiff(e.FileName1, e.FileName2);
        }
        // ---------------------------------------------------------------------------------
        private void ShowDiff(string LeftFileName, string RightFileName)
        {
            // A configured alternative diff program replaces the built-in viewer; in that case the
            // comments and read-only flags are not used.
            if (!string.IsNullOrEmpty(Options.AlternativeDiff))
            {
                ShowAlternativeDiff(LeftFileName, RightFileName);
                return;
            }

            // OPEN TORTALIX DIFF WINDOW
            AppStatus.BusyOn("Opening diff viewer");
            DiffForm DiffForm;
            try
            {
                // The busy state covers only building the viewer, not the time the modal dialog
                // stays open.
                DiffForm = new DiffForm(true);
            }
            finally
            {
                AppStatus.BusyOff();
            }

            // using disposes the viewer once its modal dialog closes; OpenFilesOption and
            // ClearOption are turned off before it is shown.
            using (DiffForm)
            {
                DiffForm.OpenFilesOption = false;
                DiffForm.ClearOption = false;
                DiffForm.TopMost = this.TopMost;
                DiffForm.ShowDialog(LeftFileName, RightFileName, DiffFiles.FileType.AutoDetect, DiffFiles.FileType.AutoDetect, _LeftDiffComment, _RightDiffComment, _LeftDiffReadOnly, _RightDiffReadOnly);
            }
        }
        // ---------------------------------------------------------------------------------
        private void ShowAlternativeDiff(string LeftFileName, string RightFileName)
        {
            // Both paths are wrapped in double quotes so paths with spaces stay whole; the program
            // receives left then right.
            FileTools.RunProgram(Options.AlternativeDiff, "\"" + LeftFileName + "\" \"" + RightFileName + "\"", null, true, false);
        }
        // ---------------------------------------------------------------------------------
        private void lnkDiffToLatestFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Selecting only the newest revision makes ProduceDiff compare it with the file on
            // disk.
            vtRevisions.SelectedItem = _Archive.Revisions[0];
            ProduceDiff(true);
        }

        // ---------------------------------------------------------------------------------
        private void lnkDiffLatestChange_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // With the disk file present, revision 1 is compared with the disk file, which holds
            // the latest state; without it, selecting revisions 1 and 0 diffs the top two
            // revisions.
            if (FileTools.FileExists(_Archive.Revisions[0].FileName))
            {
                vtRevisions.SelectedItems = new List<RevisionArchiveItem>() { _Archive.Revisions[1] };
                ProduceDiff(true);
            }
            else
            {
                vtRevisions.SelectedItems = new List<RevisionArchiveItem>() { _Archive.Revisions[1], _Archive.Revisions[0] };
                ProduceDiff(true);
            }
        }
        // ---------------------------------------------------------------------------------
        private void lnkWhatChangedToday_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The same pattern serves every period link: with the tracked file missing, the
            // period's first older revision is diffed against revision 0, otherwise against the
            // file on disk. The index comes from the last SetupHeaderPanel run.
            FileInfoCache Info = FileTools.TryGetFileInfo(_Archive.Revisions[0].FileName, true);

            if (Info == null)
            {
                vtRevisions.SelectedItems = new List<RevisionArchiveItem>() { _Archive.Revisions[_ChangedTodayIndex], _Archive.Revisions[0] };
            }
            else
            {
                vtRevisions.SelectedItem = _Archive.Revisions[_ChangedTodayIndex];
            }


            ProduceDiff(true);
        }
        // ---------------------------------------------------------------------------------
        private void lnkWhatChangedThisWeek_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // As for today, but with the index found by the week test.
            FileInfoCache Info = FileTools.TryGetFileInfo(_Archive.Revisions[0].FileName, true);

            if (Info == null)
            {
                vtRevisions.SelectedItems = new List<RevisionArchiveItem>() { _Archive.Revisions[_ChangedWeekIndex], _Archive.Revisions[0] };
            }
            else
            {
                vtRevisions.SelectedItem = _Archive.Revisions[_ChangedWeekIndex];
            }

            ProduceDiff(true);
        }
        // ---------------------------------------------------------------------------------
        private void lnkWhatChangedThisMonth_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // As for today, but with the index found by the month test.
            FileInfoCache Info = FileTools.TryGetFileInfo(_Archive.Revisions[0].FileName, true);

            if (Info == null)
            {
                vtRevisions.SelectedItems = new List<RevisionArchiveItem>() { _Archive.Revisions[_ChangedMonthIndex], _Archive.Revisions[0] };
            }
            else
            {
                vtRevisions.SelectedItem = _Archive.Revisions[_ChangedMonthIndex];
            }

            ProduceDiff(true);
        }
        // ---------------------------------------------------------------------------------
        private void lnkWhatChangedThisYear_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // As for today, but with the index found by the year test.
            FileInfoCache Info = FileTools.TryGetFileInfo(_Archive.Revisions[0].FileName, true);

            if (Info == null)
            {
                vtRevisions.SelectedItems = new List<RevisionArchiveItem>() { _Archive.Revisions[_ChangedYearIndex], _Archive.Revisions[0] };
            }
            else
            {
                vtRevisions.SelectedItem = _Archive.Revisions[_ChangedYearIndex];
            }

            ProduceDiff(true);
        }

        // ---------------------------------------------------------------------------------
        private void IntegrityCheck()
        {
            if (!ArchiveIsOpen) return;

            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (ArchiveChanged()) return;

            AppStatus.BusyOn("Checking archive integrity");
            string ErrorString;
            bool OK;
            try
            {
                RevisionArchive Archive = NewRevisionArchiveInstance(_Archive.ArchiveFileName);
                OK = Archive.IntegrityCheck(out ErrorString);

                // When the check names a failing revision, its displayed number, IndexFromBottom +
                // 1, is put in front of the message.
                if (Archive.ErrorRevision != null)
                {
                    ErrorString = "Revision " + (Archive.ErrorRevision.IndexFromBottom + 1).ToString() + ": " + ErrorString;
                }
            }
            finally
            {
                AppStatus.BusyOff();
            }

            if (OK)
            {
                Prompt.Info("Archive is ok");
            }
            else
            {
                Prompt.Error(ErrorString);
            }
        }
        // ---------------------------------------------------------------------------------
        private void Purge()
        {
            if (!ArchiveIsOpen) return;

            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (ArchiveChanged()) return;

            // ASK USER FOR OPTIONS
            PurgeForm Form = new PurgeForm(ArchiveOptions.ManualPurge);

            // The purge form works on ArchiveOptions.ManualPurge; after OK those shared options
            // are saved before the purge runs with them.
            if (Form.ShowDialog() != DialogResult.OK) return;

            // DO PURGE
            AppStatus.BusyOn("Saving options");
            try
            {
                ArchiveCommonOptionsStore.SaveOptions();
            }
            finally
            {
                AppStatus.BusyOff();
            }

            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (ArchiveChanged()) return;

            int ChangeCount = 0;

            AppStatus.BusyOn("Purging revisions");
            try
            {
                // PurgeArchive works on the file path directly and returns how many revisions it
                // removed.
                ChangeCount = PurgeArchive.Purge(_Archive.ArchiveFileName, ArchiveOptions.ManualPurge);
            }
            finally
            {
                AppStatus.BusyOff();
            }

            // A purge that removes every revision deletes the archive file, so the form closes
            // instead of refreshing.
            if (!FileExists(_Archive.ArchiveFileName))
            {
                Prompt.Info("The purge has deleted all " + ChangeCount.ToString() + " revisions so the whole archive has been deleted");
                this.Close();
            }
            else
            {
                RefreshArchive();
                Prompt.Info(ChangeCount.ToString() + " revisions were deleted");
            }
        }
        // ---------------------------------------------------------------------------------
        private void FindRevisions()
        {
            if (!ArchiveIsOpen) return;

            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (ArchiveChanged()) return;

            // using disposes the search dialog once the search has finished.
            using (TextSearchForm Form = new TextSearchForm())
            {
                Form.Description = "Search each revision for the specified text";

                // GET SEARCH TEXT
                if (Form.ShowDialog() != DialogResult.OK) return;

                // AM I ALLOWED TO ARCHIVE THIS CHANGE
                if (ArchiveChanged()) return;

                AppStatus.BusyOn("Finding revisions");
                try
                {
                    // FIND
                    FindRevisions(Form.SearchText, Form.IgnoreCase, Form.UseRegularExpressions);
                }
                finally
                {
                    AppStatus.BusyOff();
                }
            }
        }

        // ---------------------------------------------------------------------------------
        private void FindRevisions(string SearchText, bool IgnoreCase, bool UseRegularExpressions)
        {
            // SearchRevisions runs on the displayed instance and marks matches through
            // SearchMatch, which vtRevisions_GetCellData paints dark green.
            if (!_Archive.SearchRevisions(SearchText, IgnoreCase, UseRegularExpressions))
            {
                Prompt.Info("No match was found", true);
                return;
            }

            // Assigning the data source again makes the tree reload its rows so the marked ones
            // are drawn green; the selection returns to the newest revision.
            vtRevisions.DataSource = _Archive.Revisions;

            SelectedRevision = _Archive.Revisions[0];

            Prompt.Info("Revisions that contain the matching text " +
                "have been highlighted in green", true);
        }
        // ---------------------------------------------------------------------------------
        private void FindDiffs()
        {
            if (!ArchiveIsOpen) return;

            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (ArchiveChanged()) return;

            using (TextSearchForm Form = new TextSearchForm())
            {
                Form.Description = "Search the differences between each revision for the specified text";

                // GET SEARCH TEXT
                if (Form.ShowDialog() != DialogResult.OK) return;

                // AM I ALLOWED TO ARCHIVE THIS CHANGE
                if (ArchiveChanged()) return;

                AppStatus.BusyOn("Finding revisions");
                try
                {
                    // FIND
                    FindDiffs(Form.SearchText, Form.IgnoreCase, Form.UseRegularExpressions);
                }
                finally
                {
                    AppStatus.BusyOff();
                }
            }
        }
        // ---------------------------------------------------------------------------------
        private void FindDiffs(string SearchText, bool IgnoreCase, bool UseRegularExpressions)
        {
            // Same flow as FindRevisions, but SearchDiffChanges marks revisions by the text of the
            // differences between neighbouring revisions.
            if (!_Archive.SearchDiffChanges(SearchText, IgnoreCase, UseRegularExpressions))
            {
                Prompt.Info("No match was found", true);
                return;
            }

            vtRevisions.DataSource = _Archive.Revisions;

            SelectedRevision = _Archive.Revisions[0];

            Prompt.Info("Where the diff text between the revisions has a match the top revision " +
                "has been highlighted in green", true);
        }
        // ---------------------------------------------------------------------------------
        public bool RefreshArchive(bool KeepPosition)
        {
            if (!ArchiveIsOpen) return false;

            // The selected index is taken before the re-read, because OpenArchive moves the
            // selection to revision 0. Example: with index 5 selected and only 4 revisions left,
            // the selection stays on 0.
            int Index = SelectedRevision.Index;

            // False means the archive file is missing; read errors arrive as exceptions.
            if (!OpenArchive(_Archive.ArchiveFileName)) return false;

            if (KeepPosition && Index < _Archive.Revisions.Count)
            {
                SelectedRevision = _Archive.Revisions[Index];
            }

            return true;
        }
        // ---------------------------------------------------------------------------------
        public bool RefreshArchive()
        {
            return RefreshArchive(false);
        }
        // ---------------------------------------------------------------------------------
        private bool ArchiveChanged()
        {
            // AM I ALLOWED TO ARCHIVE THIS CHANGE
            if (FileTools.GetFileInfo(_Archive.ArchiveFileName, true).LastWriteTimeLocal == _ArchiveModifiedDate)
            {
                // Equal times mean no write since the last read. On a difference the archive is
                // re-read with the selection kept, and true tells the caller to abort; the re-read
                // stores the new time, so a retried command passes.
                return false;
            }

            Prompt.Info("The modified date of the archive has changed.  Re-reading " +
                "the archive.  Please try the operation again.");

            RefreshArchive(true);

            return true;
        }
        // ---------------------------------------------------------------------------------
        private RevisionArchive NewRevisionArchiveInstance(string ArchiveFileName)
        {
            // Each worker instance gets the current zip settings from the shared options, so a
            // change in the options dialog applies to the next write without reopening.
            RevisionArchive Archive = new RevisionArchive(ArchiveFileName);

            Archive.ZipContents = ArchiveOptions.ZipContents;
            Archive.ZipExcludePatterns = ArchiveOptions.ZipExcludePatterns;

            return Archive;
        }
        // ---------------------------------------------------------------------------------
        private bool FileExists(string FileName)
        {
            // Shows a busy message while FileTools.FileExists runs; finally clears it even when
            // the check throws.
            AppStatus.BusyOn("Finding file");
            try
            {
                return FileTools.FileExists(FileName);
            }
            finally
            {
                AppStatus.BusyOff();
            }
        }
        // ---------------------------------------------------------------------------------
        private void FillFileHistoryMenu()
        {
            // Sub-item 0 is the Recent Archives label from the designer, so everything after it is
            // removed and rebuilt from FilesHistory in stored order.
            while (gcFileHistory.SubItems.Count > 1)
            {
                gcFileHistory.SubItems.RemoveAt(1);
            }

            foreach (string FileName in _OptionsStore.Settings.FilesHistory)
            {
                DevComponents.DotNetBar.ButtonItem Button = new DevComponents.DotNetBar.ButtonItem();
                // The full path serves as text and tooltip; FilesHistoryItemButtonClick opens
                // whatever the text holds.
                Button.Text = Button.Tooltip = FileName;
                Button.Click += new EventHandler(FilesHistoryItemButtonClick);
                Button.CanCustomize = false;
                gcFileHistory.SubItems.Add(Button);
            }
        }
        // ---------------------------------------------------------------------------------
        private void FilesHistoryItemButtonClick(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            DevComponents.DotNetBar.ButtonItem Button = (DevComponents.DotNetBar.ButtonItem)sender;

            OpenArchive(Button.Text);
        }
        #endregion
        // =================================================================== SECTION ====
        #region Logo/Meta
        // ---------------------------------------------------------------------------------
        private void ShowAbout(bool Splash)
        {
            // Modal About window; the Splash flag is passed through to AboutForm.
            AboutForm AboutForm = new AboutForm();

            AboutForm.ProgramIcon = Resources.TORTALIXRevisionArchive96;
            AboutForm.Splash = Splash;

            AboutForm.ShowDialog();
        }
        // ---------------------------------------------------------------------------------
        private void ShowAbout()
        {
            ShowAbout(false);
        }
        // ---------------------------------------------------------------------------------
        private void butAbout_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ShowAbout();
        }
        #endregion
        // =================================================================== SECTION ====
        #region Meta
        // ---------------------------------------------------------------------------------
        private void ShowOptions()
        {
            // The options form edits _OptionsStore directly; after OK both stores are saved if
            // changed and SetOptions refreshes the commands, while a cancelled dialog saves
            // nothing here.
            RevisionArchiveOptionsForm OptionsForm = new RevisionArchiveOptionsForm(_OptionsStore);

            if (OptionsForm.ShowDialog() != DialogResult.OK) return;

            if (_OptionsStore.Changed)
            {
                _OptionsStore.Save();
            }

            if (ArchiveCommonOptionsStore.Changed)
            {
                ArchiveCommonOptionsStore.SaveOptions();
            }

            SetOptions();
        }
        // ---------------------------------------------------------------------------------
        private void ShowSystemInfo()
        {
            Prompt.Info(SystemInfo.ToString());
        }
        // ---------------------------------------------------------------------------------
        private void butOptions_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ShowOptions();
        }
        // ---------------------------------------------------------------------------------
        private void butTools_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ShowOptions();
        }
        // ---------------------------------------------------------------------------------
        private void butSystemInfo_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ShowSystemInfo();
        }
        // ---------------------------------------------------------------------------------
        private void ShowHelp()
        {
            HelpTools.ShowTopic(this, this.HelpTopicId);
        }
        // ---------------------------------------------------------------------------------
        private void butHelp_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ShowHelp();
        }
        // ---------------------------------------------------------------------------------
        private void butManual_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ShowHelp();
        }
        // ---------------------------------------------------------------------------------
        private void Forum()
        {
            FileTools.RunFile(ProgramInfo.Forum);
        }
        // ---------------------------------------------------------------------------------
        private void butForum_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            Forum();
        }
        // ---------------------------------------------------------------------------------
        private void butClose_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            // CLOSE IF IN ADD IN MODE, OTHERWISE CLOSE ARCHIVE
            if (AddIn)
            {
                // Add-in mode closes the window; stand-alone mode only clears the archive and
                // stays open, and sttMain_BeforeTooltipDisplay words the tooltip to match.
                this.Close();
            }
            else
            {
                Clear();
            }
        }
        // ---------------------------------------------------------------------------------
        private void butExitStart_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            this.Close();
        }
        // ---------------------------------------------------------------------------------
        private void butSupport_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            TORTALIX.Company.Support.StartEmail();
        }
        // ---------------------------------------------------------------------------------
        private void ResetHintDialogs()
        {
            // After confirmation, OptionalDialogTools brings back every optional prompt the user
            // had switched off.
            if (!Prompt.Confirm("All optional dialogs that have been turned off will be reset so they are shown again.  " 
                + Environment.NewLine + Environment.NewLine + "Do you want to continue?"))
            {
                return;
            }

            OptionalDialogTools.ResetDialogs();
        }
        // ---------------------------------------------------------------------------------
        private void butResetHintDialogs_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ResetHintDialogs();
        }
        // ---------------------------------------------------------------------------------
        private void butSuvey_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            Survey.AnswerSurvey();
        }

        // ---------------------------------------------------------------------------------
        public DevComponents.DotNetBar.eStyle ColorStyle
        {
            get
            {
                // Valid only outside add-in mode, where Initialize created _StyleManager.
                return _StyleManager.ManagerStyle;
            }
            set
            {
                _StyleManager.ManagerStyle = value;
                // Stored as the enum member's name, the same text Initialize parses back with
                // Enum.Parse.
                Options.ColorScheme = value.ToString();

                if (_OptionsStore.Changed)
                {
                    _OptionsStore.Save();
                }

                // CLEAR CHECKS
                this.butColorSchemeBlack.Checked = false;
                this.butColorSchemeBlue.Checked = false;
                this.butColorSchemeSilver.Checked = false;
                this.butStyleOffice2013.Checked = false;
                this.butStyleWindows7Blue.Checked = false;
                this.butColorSchemeOffice2007Black.Checked = false;
                this.butColorSchemeOffice2007Blue.Checked = false;
                this.butColorSchemeOffice2007Silver.Checked = false;

                // SET REQUIRED CHECKS
                switch (value)
                {
                    // butStyleGlass is a separate toggle, so the clearing above leaves it out and
                    // no case here sets it.
                    case DevComponents.DotNetBar.eStyle.Office2010Black:
                        this.butColorSchemeBlack.Checked = true;
                        break;

                    case DevComponents.DotNetBar.eStyle.Office2010Blue:
                        this.butColorSchemeBlue.Checked = true;
                        break;

                    case DevComponents.DotNetBar.eStyle.Office2010Silver:
                        this.butColorSchemeSilver.Checked = true;
                        break;

                    case DevComponents.DotNetBar.eStyle.Office2013:
                        this.butStyleOffice2013.Checked = true;
                        break;

                    case DevComponents.DotNetBar.eStyle.Windows7Blue:
                        this.butStyleWindows7Blue.Checked = true;
                        break;

                    case DevComponents.DotNetBar.eStyle.Office2007Black:
                        this.butColorSchemeOffice2007Black.Checked = true;
                        break;

                    case DevComponents.DotNetBar.eStyle.Office2007Blue:
                        this.butColorSchemeOffice2007Blue.Checked = true;
                        break;

                    case DevComponents.DotNetBar.eStyle.Office2007Silver:
                        this.butColorSchemeOffice2007Silver.Checked = true;
                        break;
                }
            }
        }
        // ---------------------------------------------------------------------------------
        private void butColorSchemeBlue_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            // Each scheme item only assigns ColorStyle, whose setter applies the style, saves it
            // and ticks this item.
            ColorStyle = DevComponents.DotNetBar.eStyle.Office2010Blue;
        }
        // ---------------------------------------------------------------------------------
        private void butColorSchemeBlack_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ColorStyle = DevComponents.DotNetBar.eStyle.Office2010Black;
        }
        // ---------------------------------------------------------------------------------
        private void butColorSchemeSilver_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ColorStyle = DevComponents.DotNetBar.eStyle.Office2010Silver;
        }
        // ---------------------------------------------------------------------------------
        private void butStyleOffice2013_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ColorStyle = DevComponents.DotNetBar.eStyle.Office2013;
        }
        // ---------------------------------------------------------------------------------
        private void butStyleWindows7Blue_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ColorStyle = DevComponents.DotNetBar.eStyle.Windows7Blue;
        }
        // ---------------------------------------------------------------------------------
        private void butColorSchemeOffice2007Blue_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ColorStyle = DevComponents.DotNetBar.eStyle.Office2007Blue;
        }
        // ---------------------------------------------------------------------------------
        private void butColorSchemeOffice2007Black_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ColorStyle = DevComponents.DotNetBar.eStyle.Office2007Black;
        }
        // ---------------------------------------------------------------------------------
        private void butColorSchemeOffice2007Silver_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ColorStyle = DevComponents.DotNetBar.eStyle.Office2007Silver;
        }
        // ---------------------------------------------------------------------------------
        private void butStyleGlass_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            // The menu check is the toggle state; EnableGlass follows it, and the result is saved
            // to Options.ColorSchemeGlass below.
            this.butStyleGlass.Checked = !this.butStyleGlass.Checked;
            this.EnableGlass = this.butStyleGlass.Checked;

            if (this.EnableGlass)
            {
                // GLASS NEEDS RIBBON STUFF TO BE SET FOR IT TO TAKE EFFECT
                DevComponents.DotNetBar.eStyle Style = _StyleManager.ManagerStyle;
                // Assigning Office2013 and then the saved style again makes the style manager
                // apply the scheme anew with glass on.
                _StyleManager.ManagerStyle = DevComponents.DotNetBar.eStyle.Office2013;
                _StyleManager.ManagerStyle = Style;
            }

            Options.ColorSchemeGlass = this.EnableGlass;

            if (_OptionsStore.Changed)
            {
                _OptionsStore.Save();
            }
        }
        #endregion
        // =================================================================== SECTION ====
        #region Ribbon

        // ---------------------------------------------------------------------------------
        private void butNew_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            // The ribbon and File menu versions of each command call the same method, and each
            // handler checks AppStatus.Busy first, so a click during a long step does nothing.
            NewArchive();
        }
        // ---------------------------------------------------------------------------------
        private void butNewStart_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            NewArchive();
        }
        // ---------------------------------------------------------------------------------
        private void butOpen_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            OpenArchiveDialog();
        }
        // ---------------------------------------------------------------------------------
        private void butOpenStart_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            OpenArchiveDialog();
        }
        // ---------------------------------------------------------------------------------
        private void butRefresh_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            // The refresh keeps the current selection.
            RefreshArchive(true);
        }
        // ---------------------------------------------------------------------------------
        private void butPurge_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            Purge();
        }
        // ---------------------------------------------------------------------------------
        private void butAdd_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            AddRevision();
        }
        // ---------------------------------------------------------------------------------
        private void butExtract_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ExtractRevision();
        }
        // ---------------------------------------------------------------------------------
        private void butExtractSingle_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ExtractRevision();
        }
        // ---------------------------------------------------------------------------------
        private void butExtractMulti_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ExtractMultipleRevisions();
        }
        // ---------------------------------------------------------------------------------
        private void miExtract_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ExtractRevision();
        }
        // ---------------------------------------------------------------------------------
        private void miExtractMulti_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ExtractMultipleRevisions();
        }
        // ---------------------------------------------------------------------------------
        private void butOpenRevision_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            OpenRevision();
        }
        // ---------------------------------------------------------------------------------
        private void miOpenRevision_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            OpenRevision();
        }
        // ---------------------------------------------------------------------------------
        private void butUndo_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            UndoToRevision();
        }
        // ---------------------------------------------------------------------------------
        private void miUndo_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            UndoToRevision();
        }
        // ---------------------------------------------------------------------------------
        private void butDescription_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            EditRevisionDescription();
        }
        // ---------------------------------------------------------------------------------
        private void miDescription_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            EditRevisionDescription();
        }
        // ---------------------------------------------------------------------------------
        private void butDiff_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            // Diff buttons pass UseDefaultFile, so with one revision selected the tracked file on
            // disk is used without a dialog whenever it exists.
            ProduceDiff(true);
        }
        // ---------------------------------------------------------------------------------
        private void butDiff2_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ProduceDiff(true);
        }
        // ---------------------------------------------------------------------------------
        private void miDiff_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            ProduceDiff(true);
        }
        // ---------------------------------------------------------------------------------
        private void miDiffFile_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            // NOTE YOU CANT DO MULTI DIFF WITH DIFF FILE AS THE FILENAME FIELD WILL
            // KEEP CHANGING LETTING GET A LIST OF FILENAMES, THROUGH ERRORS WHEN YOU 
            // GET BACK TO THE DIFF
            foreach (RevisionArchiveItem Revision in GetSelectedRevisions())
            {
                // Breaking after the first item narrows the selection to one revision, and
                // ProduceDiff() with its default false then always asks which file to compare.
                SelectedRevision = Revision;
                break;
            }

            ProduceDiff();
        }
        // ---------------------------------------------------------------------------------
        private void butDiffFile_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            // NOTE YOU CANT DO MULTI DIFF WITH DIFF FILE AS THE FILENAME FIELD WILL
            // KEEP CHANGING LETTING GET A LIST OF FILENAMES, THROUGH ERRORS WHEN YOU 
            // GET BACK TO THE DIFF
            foreach (RevisionArchiveItem Revision in GetSelectedRevisions())
            {
                // As in miDiffFile_Click, only the first selected revision is kept, so the user is
                // always asked for the file.
                SelectedRevision = Revision;
                break;
            }

            ProduceDiff();
        }
        // ---------------------------------------------------------------------------------
        private void butDelete_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            DeleteRevisions();
        }
        // ---------------------------------------------------------------------------------
        private void miDelete_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            DeleteRevisions();
        }
        // ---------------------------------------------------------------------------------
        private void butFind_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            // The main Find button searches revision contents, the same as Find text in revisions.
            FindRevisions();
        }
        // ---------------------------------------------------------------------------------
        private void butFindRevisions_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            FindRevisions();
        }
        // ---------------------------------------------------------------------------------
        private void butFindDiffs_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            FindDiffs();
        }
        #endregion
        // =================================================================== SECTION ====
        #region Revisions tree

        // ---------------------------------------------------------------------------------
        private RevisionArchiveItem SelectedRevision
        {
            get
            {
                // Casts the tree's SelectedItem; setting it replaces the selection with that one
                // revision.
                return (RevisionArchiveItem)vtRevisions.SelectedItem;
            }

            set
            {
                vtRevisions.SelectedItem = value;
            }
        }
        // ---------------------------------------------------------------------------------
        private IEnumerable<RevisionArchiveItem> GetSelectedRevisions()
        {
            // Yields the selected revisions lazily, in the tree's row order.
            foreach (RevisionArchiveItem Revision in vtRevisions.GetSelectedItemsInOrder(false, false))
            {
                yield return Revision;
            }
        }
        // ---------------------------------------------------------------------------------
        private int[] GetSelectedRevisionsIndexes()
        {
            // Indexes are sorted ascending, newest first, which ProduceDiff relies on to put the
            // oldest selected revision on the left.
            List<int> Indexes = new List<int>();
            foreach (RevisionArchiveItem Revision in GetSelectedRevisions())
            {
                Indexes.Add(Revision.Index);
            }

            Indexes.Sort();

            return Indexes.ToArray();
        }
        // ---------------------------------------------------------------------------------
        private void vtRevisions_GetCellData(object sender, GetCellDataEventArgs e)
        {
            // Level 1 rows are revisions and level 2 rows are their descriptions; both carry the
            // same RevisionArchiveItem.
            RevisionArchiveItem Revision = (RevisionArchiveItem)e.Row.Item;

            // dont use switch or it wont work
            if (e.Row.Level == 1)
            {
                // Column objects are not compile-time constants, so a switch cannot test them and
                // an if/else chain is used.
                if (e.Column == tcRevision)
                {
                    e.CellData.Value = (Revision.IndexFromBottom + 1).ToString();
                }
                else if (e.Column == tcAdded)
                {
                    e.CellData.Value = Revision.Added.ToString();
                }
                else if (e.Column == tcModified)
                {
                    e.CellData.Value = Revision.FileModified.ToString();
                }
                else if (e.Column == tcSize)
                {
                    e.CellData.Value = Revision.FileSizeDisplay;
                }
                else if (e.Column == tcFileName)
                {
                    e.CellData.Value = Revision.FileName;
                }
            }
            else if (e.Row.Level == 2)
            {
                // Each column of a description row receives the description text, and WordWrap is
                // switched on in that column's shared cell style.
                e.CellData.Value = Revision.Description;
                e.Column.CellStyle.WordWrap = true;
            }

            // PUT ON TOP AFTER OTHERS
            if (Revision.SearchMatch)
            {
                // The styles are copied before the colour changes, so the shared even and odd
                // styles keep their own colour.
                e.CellData.EvenStyle = new Infralution.Controls.Style(e.CellData.EvenStyle) { ForeColor = System.Drawing.Color.DarkGreen };
                e.CellData.OddStyle = new Infralution.Controls.Style(e.CellData.OddStyle) { ForeColor = System.Drawing.Color.DarkGreen };
            }
        }
        // ---------------------------------------------------------------------------------
        private void vtRevisions_GetChildren(object sender, GetChildrenEventArgs e)
        {
            // Level 0 lists all revisions; a revision gets a child only when it has a description,
            // and that child is the same item, which GetCellData shows at level 2.
            if (e.Row.Level == 0)
            {
                // LEVEL 0 - GRANDFATHER ROW (WHICH IS IGNORED) - REPRESENTS ALL REVISIONS
                e.Children = _Archive.Revisions;
            }
            else if (e.Row.Level == 1)
            {
                // LEVEL 1 - REV ROWS
                RevisionArchiveItem Revision = (RevisionArchiveItem)e.Row.Item;

                // SHOW DESCRIPTION IF ANY ROW......
                if (Revision.Description != string.Empty)
                {
                    List<RevisionArchiveItem> Children = new List<RevisionArchiveItem>();
                    Children.Add(Revision);
                    e.Children = Children;
                }
            }
        }
        // ---------------------------------------------------------------------------------
        private void vtRevisions_GetRowData(object sender, GetRowDataEventArgs e)
        {
            // ONLY GRANDFATHER ROW HAS NO ITEM
            if (e.Row.Item == null) return;

            RevisionArchiveItem Revision = (RevisionArchiveItem)e.Row.Item;

            if (e.Row.Level == 1)
            {
                // LEVEL 1 - REV ROWS

                e.RowData.Icon = FileTools.FileExtensionIcon16(FileTools.GetFileExt(Revision.FileName));
            }
            else if (e.Row.Level == 2)
            {
                // LEVEL 2 - DESCRIPTION ROW
                if (Revision.Description != string.Empty)
                {
                    // AutoFitHeight lets a wrapped description grow the row to its full height.
                    e.RowData.AutoFitHeight = true;
                }
            }
        }
        // ---------------------------------------------------------------------------------
        private void vtRevisions_SelectionChanged(object sender, EventArgs e)
        {
            SetOptions();
        }
        // ---------------------------------------------------------------------------------
        private void vtRevisions_Enter(object sender, EventArgs e)
        {
            SetOptions();
        }
        // ---------------------------------------------------------------------------------
        private void vtRevisions_DeleteItem(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;
            // The tree's delete event follows the same confirmation path as the Delete button.
            DeleteRevisions();
        }
        // ---------------------------------------------------------------------------------
        private void butIntegrityCheck_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            IntegrityCheck();
        }
        // ---------------------------------------------------------------------------------
        private void butOpenAssociated_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            OpenRevision();
        }
        // ---------------------------------------------------------------------------------
        private void butOpenTextEditor_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            OpenRevisionTextEditor();
        }
        // ---------------------------------------------------------------------------------
        private void miOpenTextEditor_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy) return;

            OpenRevisionTextEditor();
        }
        // ---------------------------------------------------------------------------------
        private void vtRevisions_ViewItem(object sender, EventArgs e)
        {
            // Activating a description row edits it; a revision row opens a temp copy with the
            // associated program.
            if (vtRevisions.SelectedRow.Level == 2)
            {
                EditRevisionDescription();
            }
            else
            {
                OpenRevision();
            }
        }
        #endregion
        // =================================================================== SECTION ====
        #region miscelanous

        // ---------------------------------------------------------------------------------
        private void sttMain_BeforeTooltipDisplay(object sender, DevComponents.DotNetBar.SuperTooltipEventArgs e)
        {
            // butClose's tooltip text is chosen each time it is shown, matching the two behaviours
            // of butClose_Click.
            if (e.Source == butClose)
            {
                if (AddIn)
                {
                    e.TooltipInfo.BodyText = "Close this application";
                }
                else
                {
                    e.TooltipInfo.BodyText = "Close the archive";
                }
            }
        }
        // ---------------------------------------------------------------------------------
        private void office2007StartButton_PopupOpen(object sender, DevComponents.DotNetBar.PopupOpenEventArgs e)
        {
            if (AppStatus.Busy)
            {
                // Cancelling the File menu while busy keeps its new, open and recent-archive
                // buttons out of reach until the current step ends.
                e.Cancel = true;
            }
        }

        // ---------------------------------------------------------------------------------
        private void butVersionNotes_Click(object sender, EventArgs e)
        {
            HelpTools.ShowTopic(this, 6);
        }
        // ---------------------------------------------------------------------------------
        private void butPrivacyPolicy_Click(object sender, EventArgs e)
        {
            // Hands the policy address to FileTools.RunFile, the same call Forum uses for its
            // address.
            FileTools.RunFile(ProgramInfo.PrivacyPolicyURL);
        }
        #endregion

        // ---------------------------------------------------------------------------------
    }
}
