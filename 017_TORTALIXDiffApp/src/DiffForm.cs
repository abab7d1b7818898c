/*
 * The main comparison window. It takes start-up files from the ShowDialog overloads (add-in mode)
 * or from the command line, runs them through OpenFiles, and drives the DiffEditor control from
 * ribbon buttons, the Start menu, the history gallery and keyboard shortcuts. Most commands follow
 * one pattern: ignore the request while AppStatus is busy, wrap the editor call in BusyOn/BusyOff,
 * refresh the change indicator, then call SetOptions so the OnSetOptions override recomputes
 * button states and status text from the editor. Clear, open, history open and close go through
 * CheckSave first, so unsaved edits can abort them. Settings live in _OptionsStore and are saved
 * when Changed is true, either at once (syntax, color scheme, glass) or when the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using QWhale.Syntax.Schemes;
using TORTALIX.Company;
using TORTALIX.DiffApp.Properties;
using TORTALIX.DotNetBar;
using TORTALIX.General;
using FileType = TORTALIX.General.DiffFiles.FileType;
using static TORTALIX.General.StreamTools;
using TORTALIX.PrintPreview;
using TORTALIX.WinControls;
using TORTALIX.WinDiff;

namespace TORTALIX.DiffApp
{
    public partial class DiffForm : AdvancedRibbonForm
    {
        /// <summary>
        /// Per-user settings kept in an XML file. Initialize loads it before any setting is read.
        /// Every save in this form is guarded by Changed, so untouched settings are not rewritten.
        /// </summary>
        SettingsStore<DiffOptions> _OptionsStore = new SettingsStore<DiffOptions>(SettingsStoreLocation.UserApplicationLevel, "TORTALIX Diff", "TORTALIXDiff", "DiffOptions.xml");
        /// <summary>
        /// Created only outside add-in mode. ColorStyle and the glass toggle both read and write
        /// it.
        /// </summary>
        StyleManager _StyleManager;
        /// <summary>
        /// Current left and right paths. Empty means that side is new text with no file:
        /// SetupFileInfo shows it as "&lt;New file&gt;", and the save routines turn a save into a
        /// Save As dialog.
        /// </summary>
        private string _FileName1 = string.Empty;
        private string _FileName2 = string.Empty;
        /// <summary>
        /// Start-up request stored by the ShowDialog overloads and read only by OnShown in add-in
        /// mode. The two-name overload leaves the types, descriptions and read-only flags at their
        /// existing values.
        /// </summary>
        private string _StartFileName1 = string.Empty;
        private string _StartFileName2 = string.Empty;
        private FileType _StartFile1Type;
        private FileType _StartFile2Type;
        private string _StartDescription1 = string.Empty;
        private string _StartDescription2 = string.Empty;
        private bool _StartReadOnly1;
        private bool _StartReadOnly2;
        private bool _AddIn;
        /// <summary>
        /// Set by the caller before the form is shown. OnShown closes it once the main window
        /// appears.
        /// </summary>
        private AboutForm _SplashForm;
        /// <summary>
        /// Re-entrancy guard. While true, SetupLanguageSyntax returns at once, so changing the
        /// combos or the checkbox from code does not feed back into the editor or the stored
        /// settings.
        /// </summary>
        private bool _SettingUpLanguageSyntax = false;
        /// <summary>
        /// Read-only attribute of the file on disk, filled by SetupFileInfo. This differs from
        /// DiffEditor.ReadOnlyLeft, which is the mode the caller asked for. When true, plain Save
        /// is disabled and the save handlers reroute to Save As.
        /// </summary>
        private bool _File1ReadOnly = false;
        private bool _File2ReadOnly = false;
        /// <summary>
        /// Vertical distance between the description row and the file-name row, measured once from
        /// the designer layout. With the designer values (Top 21 and Top 2) it is 19.
        /// ShowDescriptions moves every info label by this amount.
        /// </summary>
        private int _DescriptionOffset = 0;
        /// <summary>
        /// Exposed through LeftWasSaved and RightWasSaved, so a caller of ShowDialog can find out
        /// whether a side was written during the session.
        /// </summary>
        private bool _LeftWasSaved = false;
        private bool _RightWasSaved = false;
        /// <summary>
        /// Makes the edit hint appear once per session. ResetHintDialogs clears it so the hint can
        /// appear again.
        /// </summary>
        private bool _DoneEditWarning = false;

        /// <summary>
        /// Stores the add-in flag before Initialize runs, because Initialize reads AddIn to decide
        /// whether to create a StyleManager.
        /// </summary>
        public DiffForm(bool AddIn) {
            _AddIn = AddIn;
            Initialize();
        }

        public DiffForm() {
            Initialize();
        }

        /// <summary>
        /// Builds the controls and applies the stored settings. The order matters:
        /// InitializeComponent must run first so the controls exist, both option stores must load
        /// before any setting is read, and SetDiffEditorOptions runs before the toggle buttons copy
        /// their checked state back from the editor.
        /// </summary>
        public void Initialize() {
            InitializeComponent();
            // ShowHelp opens this topic id.
            HelpTopicId = (int)DiffHelpTopics.MainWindow;
            TORTALIXLicense.FillSystemInfo();
            _OptionsStore.Load(true);

            // Shared file-pattern settings. They are saved on close, or after the options dialog
            // if they changed.
            FilePatternOptions.OptionsStore.Load(true);
            // In add-in mode no StyleManager is created and the color-scheme menu is hidden. Any
            // later use of ColorStyle depends on this branch not having been taken.
            if (AddIn) {
                butColorScheme.Visible = false; // Disable style change if running as a shell extension
            }else {
                _StyleManager = new StyleManager(components);
                _StyleManager.ManagerStyle = eStyle.Office2010Blue;
                try {
                    // The stored scheme name is parsed as an eStyle value. An empty or unknown
                    // name throws and falls back to Office2013. Going through the ColorStyle
                    // setter also writes the name back, saves if it changed, and ticks the
                    // matching menu button. For example, "Office2010Black" ticks
                    // butColorSchemeBlack.
                    ColorStyle = (eStyle)Enum.Parse(typeof(eStyle), _OptionsStore.Settings.ColorScheme);
                }catch (Exception) {
                    ColorStyle = eStyle.Office2013;
                }
            }

            // Glass state goes from the settings to both the base form and its menu tick in one
            // assignment chain.
            butStyleGlass.Checked = this.EnableGlass = _OptionsStore.Settings.ColorSchemeGlass;

            // Must be measured here, while the descriptions are still in their designer positions
            // and before ShowDescriptions has moved anything. Taken later, the offset could come
            // out as zero or doubled.
            _DescriptionOffset = labFileName1.Top - labDescription1.Top;

            Text = "TORTALIX Diff";
            // Pushes every comparison, font and color option onto the editor. The toggle buttons
            // below then mirror the editor's resulting values.
            SetDiffEditorOptions();
            butShowFixedFonts.Checked = _OptionsStore.Settings.ShowFixedFonts;
            DiffEditor.ShowLineNumbers = _OptionsStore.Settings.ShowLineNumbers;
            butLineNumbers.Checked = DiffEditor.ShowLineNumbers;
            DiffEditor.LinkHorizontalScroll = _OptionsStore.Settings.LinkHorizontalScroll;
            butLinkHorizontalScroll.Checked = DiffEditor.LinkHorizontalScroll;

            // Builds the Start-menu "Recent Diffs" gallery from the stored history.
            FillFileHistoryMenu();

            // Setup syntax languages combo
            _SettingUpLanguageSyntax = true;
            // Fills both combos with "None" at index 0, meaning no parser, followed by every
            // Languages name except Custom. The guard is raised around this block so the
            // SelectedIndex and Checked changes do not call SetupLanguageSyntax half-way through,
            // and the finally clears it even if filling throws.
            try {
                cmbLangLeft.Items.Add("None");
                cmbLangRight.Items.Add("None");
                cmbLangLeft.SelectedIndex = 0;
                cmbLangRight.SelectedIndex = 0;
                foreach (string Name in Enum.GetNames(typeof(Languages)))
                    if (Name != Languages.Custom.ToString()) {
                        cmbLangLeft.Items.Add(Name);
                        cmbLangRight.Items.Add(Name);
                    }
                // Restores the highlighting checkbox. The guard keeps this from immediately being
                // saved back.
                chkSyntax.Checked = _OptionsStore.Settings.SyntaxHighlighting;
            } finally {
                _SettingUpLanguageSyntax = false;
            }

            // Routes AppStatus messages to the status-bar label. OnClosed removes the handler, so
            // a closed form is no longer called.
            AppStatus.MessageChange += AppStatusMessageChange;
        }

        /// <summary>
        /// Shows each status message in the ribbon status bar as it changes.
        /// </summary>
        void AppStatusMessageChange(object sender, MessageChangeEventArgs e) {
            labStatus.Text = e.Message;
        }

        public string LeftFileName {
            get { return _FileName1; }
        }

        public string RightFileName {
            get { return _FileName2; }
        }

        /// <summary>
        /// Records the start-up request and opens the form modally. Nothing is opened here; OnShown
        /// reads these fields in add-in mode.
        /// </summary>
        public DialogResult ShowDialog(string FileName1, string FileName2, FileType File1Type, FileType File2Type, string Description1, string Description2, bool ReadOnly1, bool ReadOnly2) {
            _StartFileName1 = FileName1;
            _StartFileName2 = FileName2;
            _StartFile1Type = File1Type;
            _StartFile2Type = File2Type;
            _StartDescription1 = Description1;
            _StartDescription2 = Description2;
            _StartReadOnly1 = ReadOnly1;
            _StartReadOnly2 = ReadOnly2;
            return ShowDialog();
        }

        /// <summary>
        /// Records only the two names. OnShown opens them directly when the second is given,
        /// otherwise it shows the open dialog prefilled with the first.
        /// </summary>
        public DialogResult ShowDialog(string FileName1, string FileName2) {
            _StartFileName1 = FileName1;
            _StartFileName2 = FileName2;
            return ShowDialog();
        }

        /// <summary>
        /// Show Stay on Top on title and open the requested files
        /// </summary>
        protected override void OnShown(EventArgs e) {
            // Runs after the window is visible, so any prompt or dialog here has the main window
            // behind it.
            base.OnShown(e);
            // Resets the editor and the info labels. At start-up nothing needs saving, so the
            // CheckSave inside Clear passes through.
            Clear();
            if (SplashForm != null) {
                SplashForm.Close();
            }
            ShowStayOnTop();
            // In add-in mode a second name means both files open directly. With only a first name,
            // the open dialog appears prefilled, and cancelling it closes the form. With neither
            // name, the form stays empty.
            if (AddIn) {
                if (!string.IsNullOrEmpty(_StartFileName2)) {
                    OpenFiles(
                        _StartFileName1, _StartFileName2, _StartFile1Type, _StartFile2Type, _StartDescription1, _StartDescription2, _StartReadOnly1, _StartReadOnly2
                      );
                }else {
                    if (!string.IsNullOrEmpty(_StartFileName1) &&
                      !OpenFilesDialog(_StartFileName1)
                    ) {
                        Close(); // Cancelled from open file dialog
                    }
                }
            }else {
                // The NoOpen and NoClear switches hide the open and clear commands, through the
                // property setters below.
                OpenFilesOption = !CommandLine.SwitchExists("NoOpen");
                ClearOption = !CommandLine.SwitchExists("NoClear");

                if (ProgramInfo.BetaVersion) {
                    Prompt.Warning("This is a beta version of " + SystemInfo.ProductName + " v" + SystemInfo.ApplicationVersion + Environment.NewLine + Environment.NewLine +
                      "You must backup files before testing them with this software.  Please report all bugs to " + SystemInfo.CompanyName + "."
                    , true);
                }

                TORTALIXLicense.UpgradeOffer();

                // Start-up precedence: the TextLeft/TextRight switches win, then two positional
                // parameters open directly (with optional description and read-only switches),
                // then one parameter prefills the open dialog, and otherwise the start-up form
                // appears if the setting allows it.
                string[] Params = CommandLine.GetParameterArray();
                if (CommandLine.SwitchExists("TextLeft") || CommandLine.SwitchExists("TextRight")) {
                    InitWithText();
                }else if (Params.Length > 1) {
                    OpenFiles(Params[0], Params[1], CommandLine.SwitchValue("DescriptionLeft"), CommandLine.SwitchValue("DescriptionRight"),
                      CommandLine.SwitchExists("ReadOnlyLeft"), CommandLine.SwitchExists("ReadOnlyRight")
                    );
                }else if (Params.Length == 1) {
                    OpenFilesDialog(Params[0]);
                }else if (_OptionsStore.Settings.ShowStartUpForm) {
                    if (new StartUpForm(this, _OptionsStore).ShowDialog() == DialogResult.OK) {
                        OpenFilesDialog();
                    }
                    // The start-up form receives the options store and can change the history, so
                    // the gallery is rebuilt either way.
                    FillFileHistoryMenu(); // In case they deleted some
                }
            }
        }

        /// <summary>
        /// Check to see if we can exit and save options
        /// </summary>
        protected override void OnClosing(CancelEventArgs e) {
            // CheckSave may cancel the close if the user cancels a save prompt. The option stores
            // are saved even then, so settings changed during the session survive a cancelled
            // close.
            base.OnClosing(e);
            if (!CheckSave()) {
                e.Cancel = true;
            }
            if (_OptionsStore.Changed) {
                _OptionsStore.Save();
            }
            if (FilePatternOptions.OptionsStore.Changed) {
                FilePatternOptions.OptionsStore.Save();
            }
            // The survey check runs only for the standalone application.
            if (!AddIn) {
                Survey.CheckRequestSurvey();
            }
        }

        protected override void OnClosed(EventArgs e) {
            // Balances the subscription made in Initialize.
            AppStatus.MessageChange -= AppStatusMessageChange;
            base.OnClosed(e);
        }

        [Browsable(false)]
        public bool AddIn {
            get { return _AddIn; }
        }

        [Browsable(false)]
        public AboutForm SplashForm {
            get { return _SplashForm; }
            set { _SplashForm = value; }
        }

        /// <summary>
        /// The getter reads butOpen. The setter shows or hides the ribbon button, the Start-menu
        /// button and the history gallery together, then re-lays out the ribbon bar so hidden
        /// buttons leave no gap.
        /// </summary>
        [Browsable(false)]
        public bool OpenFilesOption {
            get { return butOpen.Visible; }
            set { butOpenStart.Visible = butOpen.Visible = gcFileHistory.Visible = value; rbFiles.RecalcLayout(); rbFiles.Parent.PerformLayout(); }
        }

        [Browsable(false)]
        public bool ClearOption {
            // Same pattern as OpenFilesOption, for the two clear buttons. OpenFiles also reads it
            // on failure to choose between clearing and closing.
            get { return butClear.Visible; }
            set { butClear.Visible = butClearStart.Visible = value; rbFiles.RecalcLayout(); rbFiles.Parent.PerformLayout(); }
        }

        #region Internal methods ===============================================================

        /// <summary>
        /// Recomputes layout, button states and status text from the current editor state. The rest
        /// of this class triggers it through SetOptions after nearly every state change.
        /// </summary>
        protected override void OnSetOptions() {
            base.OnSetOptions();

            // Each row of info labels is split around the editor's centre line with a gap of one
            // character width.
            int CharWidth = StandardCharWidth;
            SetFileInfoLabelsPos(CharWidth, labDescription1, labDescription2, null);
            SetFileInfoLabelsPos(CharWidth, labFileName1, labFileName2, labFileSymbol);
            SetFileInfoLabelsPos(CharWidth, labDate1, labDate2, labDateSymbol);
            SetFileInfoLabelsPos(CharWidth, labSize1, labSize2, labSizeSymbol);
            SetFileInfoLabelsPos(CharWidth, labStatus1, labStatus2, null);

            // Buttons

            butSaveLeft2.Enabled = DiffEditor.NeedsSavingLeft && !_File1ReadOnly;
            butSaveAsLeft.Enabled = butSaveLeft.Enabled = butSaveLeftStart.Enabled = DiffEditor.NeedsSavingLeft;

            butSaveRight2.Enabled = DiffEditor.NeedsSavingRight && !_File2ReadOnly;
            butSaveAsRight.Enabled = butSaveRight.Enabled = butSaveRightStart.Enabled = DiffEditor.NeedsSavingRight;

            // Re-compare is possible only while the editor reports it. This is how edits made
            // after a comparison become usable.
            butCompare.Enabled = DiffEditor.CanReCompare;

            // The three outline buttons act as one group and are enabled together.
            butFullText.Enabled = DiffEditor.CanChangeOutline;
            butContextDiff.Enabled = DiffEditor.CanChangeOutline;
            butDiffOnly.Enabled = DiffEditor.CanChangeOutline;

            butPrintPreview.Enabled = butPrintStart.Enabled = DiffEditor.CanPrint;

            // Navigation and copy buttons follow the same editor flags that the Ctrl+N/P/R/L
            // shortcuts test in OnKeyDown.
            butNext.Enabled = DiffEditor.CanFindChanges;
            butPrevious.Enabled = DiffEditor.CanFindChanges;
            butCopyRight.Enabled = DiffEditor.CanCopyChangesLeftToRight;
            butCopyLeft.Enabled = DiffEditor.CanCopyChangesRightToLeft;
            butUndoCopy.Enabled = DiffEditor.CanUndoCopyChanges;

            // File status fields
            StringBuilder FileInfo = new StringBuilder();
            FileInfo.Append(DiffEditor.FileTypeDescription1);
            FileInfo.Append(" file");
            if (DiffEditor.CurrentEncoding1 != null) {
                FileInfo.Append(" (");
                FileInfo.Append(DiffEditor.CurrentEncoding1.BodyName);
                if (DiffEditor.CurrentEncoding1 is System.Text.UTF8Encoding && DiffEditor.CurrentEncodingBOM1) {
                    FileInfo.Append("-BOM");
                }
                FileInfo.Append(")");
            }
            // "readonly" appears if either the editor's read-only mode or the file's own attribute
            // is set.
            if (DiffEditor.IsReadOnlyLeft || _File1ReadOnly) {
                FileInfo.Append(", readonly");
            }
            if (DiffEditor.NeedsSavingLeft) {
                FileInfo.Append(", modified");
            }
            labStatus1.Text = FileInfo.ToString();

            // The right side repeats the same construction with the side-2 editor properties.
            FileInfo = new StringBuilder();
            FileInfo.Append(DiffEditor.FileTypeDescription2);
            FileInfo.Append(" file");
            if (DiffEditor.CurrentEncoding2 != null) {
                FileInfo.Append(" (");
                FileInfo.Append(DiffEditor.CurrentEncoding2.BodyName);
                if (DiffEditor.CurrentEncoding2 is System.Text.UTF8Encoding && DiffEditor.CurrentEncodingBOM2) {
                    FileInfo.Append("-BOM");
                }
                FileInfo.Append(")");
            }
            if (DiffEditor.IsReadOnlyRight || _File2ReadOnly) {
                FileInfo.Append(", readonly");
            }
            if (DiffEditor.NeedsSavingRight) {
                FileInfo.Append(", modified");
            }
            labStatus2.Text = FileInfo.ToString();
        }

        /// <summary>
        /// Set color scheme and other pertinent option
        /// </summary>
        private void SetDiffEditorOptions() {
            // Copies the whole settings object onto the editor inside a busy block, so ribbon
            // clicks are ignored while it applies. It runs at start-up and after the options
            // dialog saves changes.
            AppStatus.BusyOn("Updating settings");
            try {
                DiffEditor.ShowPositionStrip = _OptionsStore.Settings.ShowNavigatorStrip;

                // Tab stops and encoding handling affect how files are read and shown. They take
                // effect on the next comparison.
                DiffEditor.TabStops = _OptionsStore.Settings.TabStops;
                DiffEditor.AutoChangeEncoding = _OptionsStore.Settings.AutoChangeEncoding;

                // Comparison rules that change which lines count as different. A re-compare is
                // needed to see their effect on text already loaded.
                DiffEditor.ExpandTabsWhenComparing = _OptionsStore.Settings.ExpandTabs;
                DiffEditor.TrimSpace = _OptionsStore.Settings.TrimSpace;
                DiffEditor.IgnoreSpace = _OptionsStore.Settings.IgnoreSpace;
                DiffEditor.IgnoreCase = _OptionsStore.Settings.IgnoreCase;
                DiffEditor.CompareDiffLines = _OptionsStore.Settings.CompareDiffLines;
                DiffEditor.ContextLines = _OptionsStore.Settings.ContextLines;

                // Binary display layout and the conversions applied to document formats before
                // they are compared as text.
                DiffEditor.BinaryView = _OptionsStore.Settings.BinaryView;
                DiffEditor.BinaryColumns = _OptionsStore.Settings.BinaryColumns;

                DiffEditor.ConvertRtfFilesToText = _OptionsStore.Settings.ConvertRtfFilesToText;
                DiffEditor.ConvertWordFilesToText = _OptionsStore.Settings.ConvertWordFilesToText;
                DiffEditor.ConvertExcelFilesToText = _OptionsStore.Settings.ConvertExcelFilesToText;
                DiffEditor.ConvertPdfFilesToText = _OptionsStore.Settings.ConvertPdfFilesToText;
                DiffEditor.MaxParagraphWidth = _OptionsStore.Settings.MaxParagraphWidth;
                DiffEditor.MaxTableColWidth = _OptionsStore.Settings.MaxTableColWidth;

                DiffEditor.CompareImagesVisually = _OptionsStore.Settings.CompareImagesVisually;

                // Screen fonts and printer fonts are kept apart, for both the fixed and
                // proportional choices. ShowFixedFonts picks which pair is used.
                DiffEditor.ShowFixedFonts = _OptionsStore.Settings.ShowFixedFonts;
                DiffEditor.FontScreenFixed = _OptionsStore.Settings.FontScreenFixed;
                DiffEditor.FontPrinterFixed = _OptionsStore.Settings.FontPrinterFixed;
                DiffEditor.FontScreenProportional = _OptionsStore.Settings.FontScreenProportional;
                DiffEditor.FontPrinterProportional = _OptionsStore.Settings.FontPrinterProportional;

                // Highlight colors, again kept separate for screen and print.
                DiffEditor.ColorScreenChangedLine = _OptionsStore.Settings.ColorScreenChangedLine;
                DiffEditor.ColorScreenChanged1Line = _OptionsStore.Settings.ColorScreenChanged1Line;
                DiffEditor.ColorScreenChanged2Line = _OptionsStore.Settings.ColorScreenChanged2Line;
                DiffEditor.ColorScreenChangedChar = _OptionsStore.Settings.ColorScreenChangedChar;
                DiffEditor.ColorScreenEmpty = _OptionsStore.Settings.ColorScreenEmpty;

                DiffEditor.ColorPrintChangedLine = _OptionsStore.Settings.ColorPrintChangedLine;
                DiffEditor.ColorPrintChanged1Line = _OptionsStore.Settings.ColorPrintChanged1Line;
                DiffEditor.ColorPrintChanged2Line = _OptionsStore.Settings.ColorPrintChanged2Line;
                DiffEditor.ColorPrintChangedChar = _OptionsStore.Settings.ColorPrintChangedChar;
                DiffEditor.ColorPrintEmpty = _OptionsStore.Settings.ColorPrintEmpty;
            } finally {
                AppStatus.BusyOff();
            }
            // Repaints the editor and its child controls so new fonts and colors show without
            // waiting for another event.
            DiffEditor.Invalidate(true);
        }

        /// <summary>
        /// Places a left label, a right label and an optional centre symbol around the editor's
        /// midpoint. Example with an editor 974 wide and a CharWidth of 7: mid is 487, the left
        /// label is 0..480, the right label starts at 494 and runs to the panel edge, and a 19-wide
        /// symbol is placed at 487 - 9 = 478.
        /// </summary>
        private void SetFileInfoLabelsPos(int CharWidth, AdvancedLabel Label1, AdvancedLabel Label2, AdvancedLabel SymbolLabel) {
            int mid = DiffEditor.Width / 2;
            Label1.Left = 0;
            Label1.Width = mid - CharWidth;
            Label2.Left = mid + CharWidth;
            Label2.Width = panelInfo.Width - Label2.Left;
            if (SymbolLabel != null)
                SymbolLabel.Left = mid -
                  SymbolLabel.Width / 2;
        }

        /// <summary>
        /// Sets the "&lt;&gt;" or "=" file symbol and the Changes ribbon title from the editor's
        /// last comparison, for example "Changes: 3".
        /// </summary>
        private void ShowChangeIndicator() {
            if (DiffEditor.Changes) {
                labFileSymbol.Text = "<>";
                rbChanges.Text = "Changes: " + DiffEditor.ChangeCount.ToString();
            }else {
                labFileSymbol.Text = "=";
                rbChanges.Text = "Changes: None";
            }
        }

        /// <summary>
        /// Opens a new pair through the open-files dialog. It runs CheckSave first. An empty
        /// argument falls back to the current name for that side. It returns false if a save prompt
        /// or the dialog is cancelled, and true once OpenFiles has been called, even if OpenFiles
        /// then reports a missing file.
        /// </summary>
        public bool OpenFilesDialog(string NewFileName1, string NewFileName2) {
            if (!CheckSave()) {
                return false;
            }
            OpenFilesForm Dialog = new OpenFilesForm();
            if (NewFileName1 == string.Empty) {
                Dialog.FileName1 = _FileName1;
            }else {
                Dialog.FileName1 = NewFileName1;
            }
            if (NewFileName2 == string.Empty) {
                Dialog.FileName2 = _FileName2;
            }else {
                Dialog.FileName2 = NewFileName2;
            }
            if (Dialog.ShowDialog() != DialogResult.OK) {
                return false;
            }
            // A binary compare forces both types to Binary, which makes OpenFiles skip
            // auto-detection and go straight to the byte pre-check. Otherwise both types are
            // AutoDetect. The start offset and length from the dialog are passed on in both cases.
            if (Dialog.BinaryCompare) {
                OpenFiles(
                  Dialog.FileName1, Dialog.FileName2, FileType.Binary, FileType.Binary, Dialog.StartAt, Dialog.Length
                );
            }else {
                OpenFiles(
                  Dialog.FileName1, Dialog.FileName2, Dialog.StartAt, Dialog.Length
                );
            }
            return true;
        }

        public bool OpenFilesDialog(string NewFileName1) {
            return OpenFilesDialog(NewFileName1, string.Empty);
        }

        public bool OpenFilesDialog() {
            return OpenFilesDialog(string.Empty, string.Empty);
        }

        /// <summary>
        /// Update history with current FileName1 and FileName2 values
        /// </summary>
        private void UpdateFilesHistory() {
            // Adds the current pair to the stored history, then rebuilds the gallery so it
            // reflects the change at once.
            _OptionsStore.Settings.AddFilesToHistory(_FileName1, _FileName2);
            FillFileHistoryMenu();
        }

        /// <summary>
        /// Checks that a file exists while the status bar shows a busy message, since the check can
        /// take noticeable time.
        /// </summary>
        private bool FileExists(string FileName) {
            AppStatus.BusyOn("Finding file");
            try {
                return FileTools.FileExists(FileName);
            } finally {
                AppStatus.BusyOff();
            }
        }

        /// <summary>
        /// Asks the editor whether either file looks binary, reporting each side through the out
        /// flags. OpenFiles uses those flags to retype only the affected side.
        /// </summary>
        private bool FilesAutoDetectedAsBinary(string FileName1, string FileName2, FileType File1Type, FileType File2Type, out bool File1AutoDetectedAsBinary, out bool File2AutoDetectedAsBinary) {
            AppStatus.BusyOn("Checking files");
            try {
                return DiffEditor.FilesAutoDetectedAsBinary(FileName1, FileName2, File1Type, File2Type, out File1AutoDetectedAsBinary, out File2AutoDetectedAsBinary);
            } finally {
                AppStatus.BusyOff();
            }
        }

        /// <summary>
        /// Compares two texts taken from temporary files named by the TextLeft and TextRight
        /// switches, then deletes those files. Each delete swallows its own failure, so a locked
        /// file does not stop the other delete or the rest of the set-up.
        /// </summary>
        private void InitWithText() {
            bool NoChanges = false;
            AppStatus.BusyOn("Loading text");
            try {
                NoChanges = DiffEditor.CompareTextFromFiles(CommandLine.SwitchValue("TextLeft"), CommandLine.SwitchValue("TextRight"));
                // Descriptions are set before SetupFileInfo, which decides from them whether the
                // description row is shown.
                labDescription1.Text = CommandLine.SwitchValue("DescriptionLeft");
                labDescription2.Text = CommandLine.SwitchValue("DescriptionRight");
                SetupFileInfo();
                ShowLanguageSyntaxAfterOpen();
                try {
                    if (CommandLine.SwitchExists("TextLeft")) {
                        FileTools.DeleteFile(CommandLine.SwitchValue("TextLeft"));
                    }
                } catch {
                }
                try {
                    if (CommandLine.SwitchExists("TextRight")) {
                        FileTools.DeleteFile(CommandLine.SwitchValue("TextRight"));
                    }
                } catch {
                }
            } finally {
                AppStatus.BusyOff();
            }

            SetOptions();
            if (NoChanges && !DiffEditor.Changes) { // Changes and No Changes might both be true so check both!
                Prompt.Info("Text is the same");
            }
        }
        #endregion

        #region Public methods =================================================================

        /// <summary>
        /// Open different files again for comparison
        /// </summary>
        public void OpenFiles(string FileName1, string FileName2, FileType File1Type, FileType File2Type, string Description1, string Description2, bool ReadOnly1, bool ReadOnly2, long StartAt = 0, long Length = 0) {
            // Main open path. It validates both paths, resets the window without a save prompt
            // (callers run CheckSave first), records names and history, fills the info labels,
            // then resolves binary handling before comparing. The editor stays disabled while
            // prompts are open. On any exception it clears, or closes if clearing is hidden, and
            // rethrows.
            if (!FileExists(FileName1)) {
                Prompt.Error("File \"" + FileName1 + "\" does not exist");
                return;
            }
            if (!FileExists(FileName2)) {
                Prompt.Error("File \"" + FileName2 + "\" does not exist");
                return;
            }
            ClearInternal();
            DiffEditor.Enabled = false;
            _FileName1 = FileName1;
            _FileName2 = FileName2;
            // History is updated before the comparison, so a pair whose comparison fails or is
            // declined still appears in Recent Diffs.
            UpdateFilesHistory();
            labDescription1.Text = Description1;
            labDescription2.Text = Description2;
            DiffEditor.ReadOnlyLeft = ReadOnly1;
            DiffEditor.ReadOnlyRight = ReadOnly2;
            SetupFileInfo();
            // The equality symbol is blanked until the comparison result is known.
            labFileSymbol.Text = string.Empty;
            SetOptions();
            try {
                // With both types Binary, the byte pre-check decides. A false return means
                // identical files or a declined dump, and the method returns without comparing.
                if (File1Type == FileType.Binary && File2Type == FileType.Binary) {
                    if (!BinaryPreDiff(FileName1, FileName2)) {
                        return;
                    }
                }else {
                    bool File1AutoDetectedAsBinary;
                    bool File2AutoDetectedAsBinary;
                    // With any auto-detected type, a file that looks binary triggers a question.
                    // Yes runs the byte pre-check. No replaces only the side or sides detected as
                    // binary with Text, leaving the other side's type unchanged.
                    if (FilesAutoDetectedAsBinary(FileName1, FileName2, File1Type, File2Type, out File1AutoDetectedAsBinary, out File2AutoDetectedAsBinary)) {
                        if (Prompt.Confirm("At least one of the files looks like a binary file.  Do you want them treated as binary files?")) {
                            if (!BinaryPreDiff(FileName1, FileName2)) {
                                return;
                            }
                        }else {
                            if (File1AutoDetectedAsBinary) { // Changed type from binary
                                File1Type = FileType.Text;
                            }
                            if (File2AutoDetectedAsBinary) { // Changed type from binary
                                File2Type = FileType.Text;
                            }
                        }
                    }
                }
                // Re-enabled just before the real comparison, after all prompts are done.
                DiffEditor.Enabled = true;
                AppStatus.BusyOn("Comparing files");
                try {
                    DiffEditor.CompareFiles(_FileName1, _FileName2, File1Type, File2Type, StartAt, Length);
                    ShowChangeIndicator();
                } finally {
                    AppStatus.BusyOff();
                }
            } catch {
                // A failed comparison must not leave half-loaded state behind. The window is
                // cleared when Clear is available, otherwise it closes, and then the exception
                // goes on to the caller.
                if (ClearOption) {
                    Clear();
                }else {
                    Close();
                }
                throw;
            }
            // Refreshes the buttons again now that comparison results exist, then reflects the
            // detected syntax language into the combos.
            SetOptions();
            ShowLanguageSyntaxAfterOpen();
            // Reports identical files. When a document was converted to text, the message warns
            // that native formatting may still differ. Otherwise, with the setting on, it jumps to
            // the first change.
            if (!DiffEditor.Changes) {
                if (DiffEditor.FileWasConverted) {
                    Prompt.Info("Files are the same when represented as text." + Environment.NewLine + Environment.NewLine +
                      "One or more of these files have been converted to text so they could still be different in their native form (e.g. including formatting, fonts, colors, graphics etc");
                }else {
                    Prompt.Info("Files are the same");
                }
            }else if (_OptionsStore.Settings.ShowFirstDiff && DiffEditor.CanFindChanges) {
                FirstChange();
            }
        }

        /// <summary>
        /// Overload for a caller-chosen type on each side, with no descriptions and editable sides.
        /// </summary>
        public void OpenFiles(string FileName1, string FileName2, FileType File1Type, FileType File2Type, long StartAt = 0, long Length = 0) {
            OpenFiles(FileName1, FileName2, File1Type, File2Type, string.Empty, string.Empty, false, false, StartAt, Length);
        }

        /// <summary>
        /// Overload that lets the editor auto-detect both types while still taking descriptions and
        /// read-only flags.
        /// </summary>
        public void OpenFiles(string FileName1, string FileName2, string Description1, string Description2, bool ReadOnly1, bool ReadOnly2, long StartAt = 0, long Length = 0) {
            OpenFiles(FileName1, FileName2, FileType.AutoDetect, FileType.AutoDetect, Description1, Description2, ReadOnly1, ReadOnly2, StartAt, Length);
        }

        /// <summary>
        /// Simplest overload, used for history entries and the open dialog: auto-detect, no
        /// descriptions, both sides editable.
        /// </summary>
        public void OpenFiles(string FileName1, string FileName2, long StartAt = 0, long Length = 0) {
            OpenFiles(FileName1, FileName2, FileType.AutoDetect, FileType.AutoDetect, string.Empty, string.Empty, false, false, StartAt, Length);
        }

        /// <summary>
        /// Byte-level pre-check for binary files. The code treats -1 from FileTools.CompareFiles as
        /// identical files and any other value as the position of the first differing byte.
        /// Example: 1024 leads to "differ at byte position 1024". It returns true only when the
        /// files differ and the user agrees to the potentially slow dump.
        /// </summary>
        private bool BinaryPreDiff(string FileName1, string FileName2) {
            // The status lines read "Binary file" before any comparison happens.
            DiffEditor.FileTypeDescription1 = DiffEditor.FileTypeDescription2 = "Binary";
            SetOptions();
            long Index = FileTools.CompareFiles(FileName1, FileName2, false);
            if (Index == -1) {
                labFileSymbol.Text = "=";
                SetOptions();
                Prompt.Info("Binary files are the same");
                return false;
            }
            labFileSymbol.Text = "<>";
            SetOptions();
            if (!Prompt.Confirm("Binary files differ at byte position " + Index.ToString() + "." + Environment.NewLine + Environment.NewLine +
              "A binary diff byte dump can be displayed but it might take a long time.  Do you want to show the byte dump?"
            , false)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies the combo and checkbox choices to the editor. A side gets a parser only when
        /// highlighting is checked and its combo is not "None". The combo text is parsed back as a
        /// Languages name, which works because the combos were filled from those names. The
        /// checkbox state is saved at once.
        /// </summary>
        private void SetupLanguageSyntax() {
            if (_SettingUpLanguageSyntax) {
                return;
            }
            _SettingUpLanguageSyntax = true;
            try {
                DiffEditor.LanguageParserLeft = chkSyntax.Checked && cmbLangLeft.SelectedItem.ToString() != "None";
                if (DiffEditor.LanguageParserLeft) {
                    DiffEditor.LanguageLeft = (Languages)Enum.Parse(typeof(Languages), cmbLangLeft.SelectedItem.ToString());
                }

                DiffEditor.LanguageParserRight = chkSyntax.Checked && cmbLangRight.SelectedItem.ToString() != "None";
                if (DiffEditor.LanguageParserRight) {
                    DiffEditor.LanguageRight = (Languages)Enum.Parse(typeof(Languages), cmbLangRight.SelectedItem.ToString());
                }

                _OptionsStore.Settings.SyntaxHighlighting = chkSyntax.Checked;
                if (_OptionsStore.Changed) {
                    _OptionsStore.Save();
                }
            } finally {
                _SettingUpLanguageSyntax = false;
            }
        }

        /// <summary>
        /// Copies the editor's language, which may have been detected from the file, into the
        /// combos under the guard so nothing is written back. If highlighting is unchecked it then
        /// switches both parsers off, so the combos still show the detected language while no
        /// highlighting is drawn.
        /// </summary>
        private void ShowLanguageSyntaxAfterOpen() {
            _SettingUpLanguageSyntax = true;
            try {
                if (!DiffEditor.LanguageParserLeft) {
                    cmbLangLeft.SelectedItem = "None";
                }else {
                    cmbLangLeft.SelectedItem = DiffEditor.LanguageLeft.ToString();
                }
                if (!DiffEditor.LanguageParserRight) {
                    cmbLangRight.SelectedItem = "None";
                }else {
                    cmbLangRight.SelectedItem = DiffEditor.LanguageRight.ToString();
                }

                if (!chkSyntax.Checked) {
                    DiffEditor.LanguageParserLeft = false;
                    DiffEditor.LanguageParserRight = false;
                }
            } finally {
                _SettingUpLanguageSyntax = false;
            }
        }

        /// <summary>
        /// Rebuilds the history gallery. Item 0 is the "Recent Diffs" title from the designer and
        /// is kept. Each stored entry becomes a button whose text and tooltip hold the full entry.
        /// </summary>
        private void FillFileHistoryMenu() {
            while (gcFileHistory.SubItems.Count > 1) { // Don't remove the title
                gcFileHistory.SubItems.RemoveAt(1);   // Remove after the title
            }
            foreach (string History in _OptionsStore.Settings.FilesHistory) {
                ButtonItem Item = new ButtonItem();
                Item.Text = Item.Tooltip = History;
                Item.Click += new EventHandler(FilesHistoryItemButtonClick);
                Item.CanCustomize = false;
                gcFileHistory.SubItems.Add(Item);
            }
        }

        /// <summary>
        /// Opens a history entry. Clicks are ignored while busy, and CheckSave can abort the open.
        /// </summary>
        void FilesHistoryItemButtonClick(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            if (!CheckSave()) {
                return;
            }
            ButtonItem Item = (ButtonItem)sender;
            // The entry is split on ';'. The first piece is the left file and the second the
            // right; both open with auto-detected types.
            string[] FileNames = Item.Text.Split(';');
            OpenFiles(FileNames[0], FileNames[1]);
        }

        /// <summary>
        /// Public reset used by the Clear buttons and at start-up. It asks to save unsaved edits,
        /// then clears and refreshes the buttons.
        /// </summary>
        public void Clear() {
            if (!CheckSave()) {
                return;
            }
            ClearInternal();
            SetOptions();
        }

        /// <summary>
        /// Reset without a save prompt, shared by Clear and OpenFiles. It re-enables the editor,
        /// empties both names and descriptions, drops read-only mode, and lets SetupFileInfo hide
        /// the now-empty description row.
        /// </summary>
        private void ClearInternal() {
            AppStatus.BusyOn("Clearing");
            try {
                DiffEditor.Enabled = true;
                DiffEditor.Clear();
                _FileName1 = string.Empty;
                _FileName2 = string.Empty;
                DiffEditor.ReadOnlyLeft = false;
                DiffEditor.ReadOnlyRight = false;
                labDescription1.Text = string.Empty;
                labDescription2.Text = string.Empty;
                SetupFileInfo();
            } finally {
                AppStatus.BusyOff();
            }
        }

        /// <summary>
        /// Shows or hides the description row, moving every other info label and the panel height
        /// by the stored offset. It is not idempotent: calling it twice with the same value moves
        /// things twice. That is why SetupFileInfo calls it only when visibility has to change.
        /// Example with offset 19: hiding moves labFileName1 from 21 to 2 and shrinks the panel
        /// from 94 to 75.
        /// </summary>
        private void ShowDescriptions(bool Show) {
            labDescription1.Visible = Show;
            labDescription2.Visible = Show;
            int Offset;
            if (Show) {
                Offset = _DescriptionOffset;
            }else {
                Offset = 0 - _DescriptionOffset;
            }
            labFileName1.Top += Offset;
            labFileName2.Top += Offset;
            labFileSymbol.Top += Offset;
            labDate1.Top += Offset;
            labDate2.Top += Offset;
            labDateSymbol.Top += Offset;
            labSize1.Top += Offset;
            labSize2.Top += Offset;
            labSizeSymbol.Top += Offset;
            labStatus1.Top += Offset;
            labStatus2.Top += Offset;
            panelInfo.Height += Offset;
        }

        /// <summary>
        /// Fills the name, date, size and comparison-symbol labels for both sides from disk. It
        /// also records each file's read-only attribute. An empty name gives the "&lt;New file&gt;"
        /// placeholder and blank detail labels.
        /// </summary>
        private void SetupFileInfo() {
            // Toggles the description row only when its current visibility disagrees with whether
            // either description has text.
            if (labDescription1.Visible) {
                if (labDescription1.Text == string.Empty && labDescription2.Text == string.Empty) {
                    ShowDescriptions(false);
                }
            }else {
                if (labDescription1.Text != string.Empty || labDescription2.Text != string.Empty) {
                    ShowDescriptions(true);
                }
            }

            // These stay null for a side with no file. The symbol branch below runs only when both
            // names are set, so it never reads a null info object.
            FileInfoCache M1Info = null;
            FileInfoCache M2Info = null;
            if (_FileName1 == string.Empty) {
                labFileName1.Text = "<New file>";
                labDate1.Text = string.Empty;
                labSize1.Text = string.Empty;
                labStatus1.Text = string.Empty;
                _File1ReadOnly = false;
            }else {
                labFileName1.Text = _FileName1;
                M1Info = FileTools.GetFileInfo(_FileName1, true);
                _File1ReadOnly = M1Info.ReadOnly;
                labDate1.Text = "File last changed " + M1Info.LastWriteTimeLocal.ToString();
                labSize1.Text = "File size in bytes " + M1Info.Size.ToString("#,0");
            }
            if (_FileName2 == string.Empty) {
                labFileName2.Text = "<New file>";
                labDate2.Text = string.Empty;
                labSize2.Text = string.Empty;
                labStatus2.Text = string.Empty;
                _File2ReadOnly = false;
            }else {
                labFileName2.Text = _FileName2;
                M2Info = FileTools.GetFileInfo(_FileName2, true);
                _File2ReadOnly = M2Info.ReadOnly;
                // Right-side text is mirrored, value first, because the left labels are
                // right-aligned toward the centre symbols.
                labDate2.Text = M2Info.LastWriteTimeLocal.ToString() + " File last changed";
                labSize2.Text = M2Info.Size.ToString("#,0") + " File size in bytes";
            }
            if (_FileName1 == string.Empty || _FileName2 == string.Empty) {
                labFileSymbol.Text = string.Empty;
                labDateSymbol.Text = string.Empty;
                labSizeSymbol.Text = string.Empty;
                // The ribbon title loses its change count whenever one side has no file.
                rbChanges.Text = "Changes";
            }else {
                // Milliseconds are stripped so that times equal to the second compare as "=". For
                // example, 10:00:00.250 and 10:00:00.900 both give "=". Sizes compare directly, so
                // 1,024 against 2,048 gives "<".
                labDateSymbol.Text = SetSymbol(DateTools.StripMilliseconds(M1Info.LastWriteTimeLocal), DateTools.StripMilliseconds(M2Info.LastWriteTimeLocal));
                labSizeSymbol.Text = SetSymbol(M1Info.Size, M2Info.Size);
            }
        }

        /// <summary>
        /// Maps a CompareTo result to "&lt;", "=" or "&gt;". Any result other than -1, 0 or 1
        /// throws.
        /// </summary>
        private string SetSymbol(IComparable Value1, IComparable Value2) {
            switch (Value1.CompareTo(Value2)) {
                case -1: return "<";
                case 0: return "=";
                case 1: return ">";
                default: throw new Exception("Invalid compare result");
            }
        }

        /// <summary>
        /// Builds page headers from the on-screen info labels: four lines per side and three symbol
        /// lines in the centre. When either description is set, it goes above each side and a blank
        /// line is added to the centre so the symbols stay level with their rows.
        /// </summary>
        private PrintDocument SetupPrint() {
            DiffEditor.PrintCenterHeaderWidth = 50;
            DiffEditor.PrintPageHeaderLine = SystemInfo.ProductName + " - " + ProgramInfo.CopyrightMessage + " - " + ProgramInfo.CompanyWebSite;
            DiffEditor.PrintLeftHeaderText = labFileName1.Text + Environment.NewLine + labDate1.Text + Environment.NewLine + labSize1.Text + Environment.NewLine + labStatus1.Text;
            DiffEditor.PrintRightHeaderText = labFileName2.Text + Environment.NewLine + labDate2.Text + Environment.NewLine + labSize2.Text + Environment.NewLine + labStatus2.Text;
            DiffEditor.PrintCenterHeaderText = labFileSymbol.Text + Environment.NewLine + labDateSymbol.Text + Environment.NewLine + labSizeSymbol.Text;
            if (labDescription1.Text != string.Empty || labDescription2.Text != string.Empty) {
                DiffEditor.PrintLeftHeaderText = labDescription1.Text + Environment.NewLine + DiffEditor.PrintLeftHeaderText;
                DiffEditor.PrintRightHeaderText = labDescription2.Text + Environment.NewLine + DiffEditor.PrintRightHeaderText;
                DiffEditor.PrintCenterHeaderText = Environment.NewLine + DiffEditor.PrintCenterHeaderText; ;
            }
            DiffEditor.PrintLeftHeaderAlignment = WinDiff.DiffEditor.PrintAlignment.Right;
            DiffEditor.PrintCenterHeaderAlignment = WinDiff.DiffEditor.PrintAlignment.Center;
            // The editor produces the document. Only its name is set here, and it is used by the
            // print dialog and the spooler.
            PrintDocument Document = DiffEditor.Print();
            Document.DocumentName = "Compare " + _FileName1 + " against " + _FileName2;
            return Document;
        }

        /// <summary>
        /// Shows the preview with the application's icon. The using block disposes the dialog
        /// afterwards.
        /// </summary>
        private void PrintPreview() {
            using (PrintPreviewForm Dialog = new PrintPreviewForm()) {
                Dialog.OfficeStartButtonImage = office2007StartButton.Image;
                Dialog.PrintDocument = SetupPrint();
                Dialog.ShowDialog();
            }
        }

        private void Print() {
            timerPrint.Enabled = true; // just to close Office start menu before doing the print
        }

        /// <summary>
        /// Fires once: the timer disables itself first, then builds the document and prints only if
        /// the print dialog returns OK.
        /// </summary>
        private void timerPrint_Tick(object sender, EventArgs e) {
            timerPrint.Enabled = false;
            PrintDocument Document = SetupPrint();
            PrintDialog Dialog = new PrintDialog();
            Dialog.UseEXDialog = true;
            Dialog.Document = Document;
            if (Dialog.ShowDialog() != DialogResult.OK) {
                return;
            }
            Document.Print();
        }

        /// <summary>
        /// Re-runs the comparison on the current, possibly edited, text in both panes. It blanks
        /// the symbol during the work, refreshes the indicator and buttons afterwards, and reports
        /// identical text the same way OpenFiles does.
        /// </summary>
        private void ReCompare() {
            AppStatus.BusyOn("Comparing text");
            try {
                labFileSymbol.Text = string.Empty;
                DiffEditor.ReCompare();
                ShowChangeIndicator();
            } finally {
                AppStatus.BusyOff();
            }
            SetOptions();
            if (!DiffEditor.Changes) {
                if (DiffEditor.FileWasConverted) {
                    Prompt.Info("Files are the same when represented as text." + Environment.NewLine + Environment.NewLine +
                      "One or more of these files have been converted to text so they could still be different in their native form (e.g. including formatting, fonts, colors, graphics etc");
                }else {
                    Prompt.Info("Files are the same");
                }
            }
        }

        /// <summary>
        /// Navigation wrappers around the editor's goto calls, each shown as busy so repeated
        /// clicks are ignored while the search runs.
        /// </summary>
        private void FirstChange() {
            AppStatus.BusyOn("Finding first change");
            try {
                DiffEditor.GotoFirstChange();
            } finally {
                AppStatus.BusyOff();
            }
        }

        private void LastChange() {
            AppStatus.BusyOn("Finding last change");
            try {
                DiffEditor.GotoLastChange();
            } finally {
                AppStatus.BusyOff();
            }
        }

        private void NextChange() {
            AppStatus.BusyOn("Finding next change");
            try {
                DiffEditor.GotoNextChange();
            } finally {
                AppStatus.BusyOff();
            }
        }

        private void PreviousChange() {
            AppStatus.BusyOn("Finding previous change");
            try {
                DiffEditor.GotoPreviousChange();
            } finally {
                AppStatus.BusyOff();
            }
        }

        /// <summary>
        /// Copies the current difference to the right pane. The indicator is refreshed inside the
        /// busy block and the buttons afterwards, so the count and the undo button reflect the
        /// copy.
        /// </summary>
        private void CopyRight() {
            AppStatus.BusyOn("Copying changes");
            try {
                DiffEditor.CopyChangesLeftToRight();
                ShowChangeIndicator();
            } finally {
                AppStatus.BusyOff();
            }
            SetOptions();
        }

        private void CopyLeft() {
            AppStatus.BusyOn("Copying changes");
            try {
                DiffEditor.CopyChangesRightToLeft();
                ShowChangeIndicator();
            } finally {
                AppStatus.BusyOff();
            }
            SetOptions();
        }

        /// <summary>
        /// Reverts the last copy and refreshes the indicator and buttons just as the copy did.
        /// </summary>
        private void UndoCopy() {
            AppStatus.BusyOn("Undoing changes");
            try {
                DiffEditor.UndoCopyChanges();
                ShowChangeIndicator();
            } finally {
                AppStatus.BusyOff();
            }
            SetOptions();
        }

        /// <summary>
        /// Makes the three outline buttons behave as radio buttons, checking only the one that
        /// matches the mode, then applies the mode to the editor.
        /// </summary>
        private void SetOutlineMode(WinDiff.DiffEditor.OutlineMode Mode) {
            AppStatus.BusyOn("Setting up view");
            try {
                butFullText.Checked = Mode == WinDiff.DiffEditor.OutlineMode.None;
                butContextDiff.Checked = Mode == WinDiff.DiffEditor.OutlineMode.Context;
                butDiffOnly.Checked = Mode == WinDiff.DiffEditor.OutlineMode.Changes;
                DiffEditor.Outline = Mode;
            } finally {
                AppStatus.BusyOff();
            }
        }
        #endregion

        #region Save ===========================================================================

        /// <summary>
        /// Asks about each modified side in turn, left first. A false return tells the caller to
        /// abort. Cancel returns false at once, so the right side is never asked. For an unnamed
        /// side, Yes opens Save As, and cancelling that dialog also returns false. For a named
        /// side, Yes saves in place and the result is not checked. No skips saving that side.
        /// </summary>
        public bool CheckSave() {
            DialogResult Result;
            if (DiffEditor.NeedsSavingLeft) {
                if (_FileName1 == string.Empty) {
                    Result = Prompt.ConfirmWithCancel("The left file has not been saved.  Do you want to save it now?", true);
                    if (Result != DialogResult.Cancel) {
                        if (Result == DialogResult.Yes) {
                            if (!SaveLeftNew())
                                return false;
                        }
                        // Else don't save
                    }else {
                        return false;
                    }
                }else {
                    Result = Prompt.ConfirmWithCancel("The left file \"" + _FileName1 + "\" has not been saved.  Do you want to save it now?", true);
                    if (Result != DialogResult.Cancel) {
                        if (Result == DialogResult.Yes) {
                            SaveLeft();
                        }
                        // Else don't save
                    }else {
                        return false;
                    }
                }
            }
            if (DiffEditor.NeedsSavingRight) {
                if (_FileName2 == string.Empty) {
                    Result = Prompt.ConfirmWithCancel("The right file has not been saved.  Do you want to save it now?", true);
                    if (Result != DialogResult.Cancel) {
                        if (Result == DialogResult.Yes) {
                            if (!SaveRightNew())
                                return false;
                        }
                        // Else don't save
                    }else {
                        return false;
                    }
                }else {
                    Result = Prompt.ConfirmWithCancel("The right file \"" + _FileName2 + "\" has not been saved.  Do you want to save it now?", true);
                    if (Result != DialogResult.Cancel) {
                        if (Result == DialogResult.Yes) {
                            SaveRight();
                        }
                        // Else don't save
                    }else {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Saves the left pane in place, or goes through Save As when it has no name.
        /// BeforeSaveLeft fires inside the busy block just before the write. SetupFileInfo then
        /// refreshes the date and size. SavedLeft fires last, after the flag is set, so handlers
        /// can read LeftWasSaved.
        /// </summary>
        private void SaveLeft() {
            if (_FileName1 == string.Empty) {
                SaveLeftNew();
                return;
            }
            AppStatus.BusyOn("Saving " + _FileName1);
            try {
                OnBeforeSaveLeft();
                DiffEditor.SaveLeft(_FileName1, null, false);
                SetupFileInfo();
            } finally {
                AppStatus.BusyOff();
            }
            SetOptions();
            _LeftWasSaved = true;
            OnSavedLeft();
        }

        /// <summary>
        /// Right-side counterpart of SaveLeft, with the matching events and flag.
        /// </summary>
        private void SaveRight() {
            if (_FileName2 == string.Empty) {
                SaveRightNew();
                return;
            }
            AppStatus.BusyOn("Saving " + _FileName2);
            try {
                OnBeforeSaveRight();
                DiffEditor.SaveRight(_FileName2, null, false);
                SetupFileInfo();
            } finally {
                AppStatus.BusyOff();
            }
            SetOptions();
            _RightWasSaved = true;
            OnSavedRight();
        }

        public bool LeftWasSaved {
            get { return _LeftWasSaved; }
        }

        public bool RightWasSaved {
            get { return _RightWasSaved; }
        }

        /// <summary>
        /// Raises BeforeSaveLeft when subscribers exist. It is virtual so a subclass can add
        /// behaviour around the event.
        /// </summary>
        protected virtual void OnBeforeSaveLeft() {
            if (BeforeSaveLeft != null) {
                BeforeSaveLeft(this, new EventArgs());
            }
        }

        public event EventHandler BeforeSaveLeft;

        protected virtual void OnBeforeSaveRight() {
            if (BeforeSaveRight != null) {
                BeforeSaveRight(this, new EventArgs());
            }
        }

        public event EventHandler BeforeSaveRight;

        protected virtual void OnSavedLeft() {
            if (SavedLeft != null) {
                SavedLeft(this, new EventArgs());
            }
        }

        public event EventHandler SavedLeft;

        protected virtual void OnSavedRight() {
            if (SavedRight != null) {
                SavedRight(this, new EventArgs());
            }
        }

        public event EventHandler SavedRight;

        /// <summary>
        /// Asks for a new left path. Returns false only when the dialog is cancelled. The name is
        /// changed and added to history before SaveLeft runs, so SaveLeft then takes its named path
        /// instead of calling back here.
        /// </summary>
        private bool SaveLeftNew() {
            SaveFileDialog Dialog = new SaveFileDialog();
            Dialog.Title = "Save Left File As";
            if (Dialog.ShowDialog() != DialogResult.OK) {
                return false;
            }
            _FileName1 = Dialog.FileName;
            UpdateFilesHistory();
            SaveLeft();
            return true;
        }

        /// <summary>
        /// Right-side counterpart of SaveLeftNew.
        /// </summary>
        private bool SaveRightNew() {
            SaveFileDialog Dialog = new SaveFileDialog();
            Dialog.Title = "Save Right File As";
            if (Dialog.ShowDialog() != DialogResult.OK) {
                return false;
            }
            _FileName2 = Dialog.FileName;
            UpdateFilesHistory();
            SaveRight();
            return true;
        }
        #endregion

        #region Stay on top ====================================================================

        private void butOnTop_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            ToggleStayOnTop();
        }

        /// <summary>
        /// Flips TopMost and updates the pin icon so it matches.
        /// </summary>
        private void ToggleStayOnTop() {
            TopMost = !TopMost;
            ShowStayOnTop();
        }

        /// <summary>
        /// The pinned icon shows while the window stays on top, the plain pin otherwise.
        /// </summary>
        private void ShowStayOnTop() {
            if (TopMost) {
                butOnTop.Image = Resources.Pinned16;
            }else {
                butOnTop.Image = Resources.Pin16;
            }
        }

        #endregion

        #region About and Options ==============================================================

        /// <summary>
        /// Shows the about box modally. The same form works as a splash when Splash is set.
        /// </summary>
        private void ShowAbout(bool Splash) {
            AboutForm Dialog = new AboutForm();
            Dialog.ProgramIcon = Resources.TORTALIXDiff96;
            Dialog.Splash = Splash;
            Dialog.ShowDialog();
        }

        private void ShowAbout() {
            ShowAbout(false);
        }

        private void butAbout_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            ShowAbout();
        }

        /// <summary>
        /// Opens the options dialog on the shared store. After OK, each changed store is saved, and
        /// the editor settings are re-applied only if the main store changed. The buttons are
        /// refreshed either way.
        /// </summary>
        private void ShowOptions() {
            DiffOptionsForm Dialog = new DiffOptionsForm(_OptionsStore);
            if (Dialog.ShowDialog() != DialogResult.OK)
                return;
            if (FilePatternOptions.OptionsStore.Changed) {
                FilePatternOptions.OptionsStore.Save();
            }
            if (_OptionsStore.Changed) {
                _OptionsStore.Save();
                SetDiffEditorOptions();
            }
            SetOptions();
        }

        private void ShowSystemInfo() {
            Prompt.Info(SystemInfo.ToString());
        }

        private void butOptions_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            ShowOptions();
        }

        /// <summary>
        /// The Tools split button's main part opens the same options dialog as its Options
        /// sub-item.
        /// </summary>
        private void butTools_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            ShowOptions();
        }

        private void butSystemInfo_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            ShowSystemInfo();
        }

        #endregion

        #region Help ===========================================================================

        /// <summary>
        /// Opens help on the topic set in Initialize.
        /// </summary>
        private void ShowHelp() {
            HelpTools.ShowTopic(this, HelpTopicId);
        }

        private void butHelp_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            ShowHelp();
        }

        private void butManual_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            ShowHelp();
        }

        private void Forum() {
            FileTools.RunFile(ProgramInfo.Forum);
        }

        private void butForum_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            Forum();
        }

        #endregion

        #region Ribbon events ==================================================================

        /// <summary>
        /// Ribbon and Start-menu handlers share this shape: do nothing while AppStatus is busy,
        /// otherwise run the matching command.
        /// </summary>
        private void butOpen_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            OpenFilesDialog();
        }

        private void butCompare_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            ReCompare();
        }

        private void butNext_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            NextChange();
        }

        private void butPrevious_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            PreviousChange();
        }

        private void butPrint_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            Print();
        }

        private void butPrintPreview_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            PrintPreview();
        }

        /// <summary>
        /// Called by the editor whenever its state changes. It is not busy-guarded because the
        /// editor raises it, not the user.
        /// </summary>
        private void DiffEditor_StateChanged(object sender, EventArgs e) {
            SetOptions();
        }

        private void butCopyRight_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            CopyRight();
        }

        private void butCopyLeft_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            CopyLeft();
        }

        private void butUndoCopy_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            UndoCopy();
        }

        private void butClear_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            Clear();
        }

        /// <summary>
        /// A file that is read-only on disk cannot be saved in place, so Save becomes Save As. The
        /// Start-menu and sub-item saves share this handler.
        /// </summary>
        private void butSaveLeft_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            if (_File1ReadOnly) {
                SaveLeftNew();
                return;
            }
            SaveLeft();
        }

        private void butSaveAsLeft_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            SaveLeftNew();
        }

        private void butSaveRight_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            if (_File2ReadOnly) {
                SaveRightNew();
                return;
            }
            SaveRight();
        }

        private void butSaveAsRight_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            SaveRightNew();
        }

        private void butFullText_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            SetOutlineMode(WinDiff.DiffEditor.OutlineMode.None);
        }

        private void butContextDiff_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            SetOutlineMode(WinDiff.DiffEditor.OutlineMode.Context);
        }

        private void butDiffOnly_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            SetOutlineMode(WinDiff.DiffEditor.OutlineMode.Changes);
        }

        /// <summary>
        /// Flips the setting, then mirrors it to the editor and the button. It is written to disk
        /// on close or after the options dialog, not here.
        /// </summary>
        private void butShowFixedFonts_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            _OptionsStore.Settings.ShowFixedFonts = !_OptionsStore.Settings.ShowFixedFonts;
            DiffEditor.ShowFixedFonts = _OptionsStore.Settings.ShowFixedFonts;
            butShowFixedFonts.Checked = _OptionsStore.Settings.ShowFixedFonts;
        }

        /// <summary>
        /// Same pattern as the fixed-font toggle, for line numbers.
        /// </summary>
        private void butLineNumbers_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            _OptionsStore.Settings.ShowLineNumbers = !_OptionsStore.Settings.ShowLineNumbers;
            DiffEditor.ShowLineNumbers = _OptionsStore.Settings.ShowLineNumbers;
            butLineNumbers.Checked = _OptionsStore.Settings.ShowLineNumbers;
        }

        /// <summary>
        /// Same pattern again, for linking the horizontal scroll of the two panes.
        /// </summary>
        private void butLinkHorizontalScroll_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            _OptionsStore.Settings.LinkHorizontalScroll = !_OptionsStore.Settings.LinkHorizontalScroll;
            DiffEditor.LinkHorizontalScroll = _OptionsStore.Settings.LinkHorizontalScroll;
            butLinkHorizontalScroll.Checked = _OptionsStore.Settings.LinkHorizontalScroll;
        }

        /// <summary>
        /// Any language or checkbox change re-applies syntax settings. During programmatic updates
        /// the guard makes these calls return at once.
        /// </summary>
        private void cmbLangLeft_SelectedIndexChanged(object sender, EventArgs e) {
            SetupLanguageSyntax();
        }

        private void cmbLangRight_SelectedIndexChanged(object sender, EventArgs e) {
            SetupLanguageSyntax();
        }

        private void chkSyntax_CheckedChanged(object sender, CheckBoxChangeEventArgs e) {
            SetupLanguageSyntax();
        }

        /// <summary>
        /// Both close commands go through Close, so OnClosing still runs CheckSave and saves the
        /// options.
        /// </summary>
        private void butClose_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            Close();
        }

        private void butExitStart_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            Close();
        }
        #endregion

        private void butSupport_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            Support.StartEmail();
        }

        /// <summary>
        /// After the user confirms, restores every suppressed optional dialog and also re-arms this
        /// form's one-time edit warning.
        /// </summary>
        private void ResetHintDialogs() {
            if (!Prompt.Confirm("All optional dialogs that have been turned off will be reset so they are shown again.  " + Environment.NewLine + Environment.NewLine + "Do you want to continue?"))
                return;
            OptionalDialogTools.ResetDialogs();
            _DoneEditWarning = false;
        }

        private void butResetHintDialogs_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            ResetHintDialogs();
        }

        private void butSuvey_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            Survey.AnswerSurvey();
        }

        /// <summary>
        /// Reminds the user once that edited text must be re-compared before its results can be
        /// printed or used. The flag blocks repeats until ResetHintDialogs clears it.
        /// </summary>
        private void EditWarning() {
            if (_DoneEditWarning) {
                return;
            }
            Prompt.Info("You are editing some text.  Please remember to click the Compare button to re-compare when you are finished so the diff results can be updated.  " + Environment.NewLine + Environment.NewLine +
              "You will not be able to print or work with the diff results until you re-compare."
            , true);
            _DoneEditWarning = true;
        }

        private void DiffEditor_AfterEdit(object sender, EventArgs e) {
            EditWarning();
        }

        /// <summary>
        /// The setter applies the style, saves its name if it changed, then clears all eight scheme
        /// ticks and ticks the one matching the new value. A style outside those eight leaves none
        /// ticked. Glass is handled separately.
        /// </summary>
        public eStyle ColorStyle {
            get { return _StyleManager.ManagerStyle; }
            set {
                _StyleManager.ManagerStyle = value;
                _OptionsStore.Settings.ColorScheme = value.ToString();
                if (_OptionsStore.Changed) {
                    _OptionsStore.Save();
                }
                butColorSchemeBlack.Checked = false;
                butColorSchemeBlue.Checked = false;
                butColorSchemeSilver.Checked = false;
                butStyleOffice2013.Checked = false;
                butStyleWindows7Blue.Checked = false;
                butColorSchemeOffice2007Black.Checked = false;
                butColorSchemeOffice2007Blue.Checked = false;
                butColorSchemeOffice2007Silver.Checked = false;
                switch (value) {
                    case eStyle.Office2010Black:
                        butColorSchemeBlack.Checked = true;
                        break;
                    case eStyle.Office2010Blue:
                        butColorSchemeBlue.Checked = true;
                        break;
                    case eStyle.Office2010Silver:
                        butColorSchemeSilver.Checked = true;
                        break;
                    case eStyle.Office2013:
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

        /// <summary>
        /// Each scheme menu item just sets ColorStyle, which does the persisting and the tick
        /// updates.
        /// </summary>
        private void butColorSchemeBlue_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            ColorStyle = eStyle.Office2010Blue;
        }

        private void butColorSchemeBlack_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            ColorStyle = eStyle.Office2010Black;
        }

        private void butColorSchemeSilver_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            ColorStyle = eStyle.Office2010Silver;
        }

        private void butStyleOffice2013_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            ColorStyle = eStyle.Office2013;
        }

        private void butStyleWindows7Blue_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            ColorStyle = eStyle.Windows7Blue;
        }

        private void butColorSchemeOffice2007Blue_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            ColorStyle = eStyle.Office2007Blue;
        }

        private void butColorSchemeOffice2007Black_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            ColorStyle = eStyle.Office2007Black;
        }

        private void butColorSchemeOffice2007Silver_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            ColorStyle = eStyle.Office2007Silver;
        }

        /// <summary>
        /// Toggles glass and saves it. When turning glass on, the current style is switched to
        /// Office2013 and back, so the style manager applies the same style again with glass
        /// enabled.
        /// </summary>
        private void butStyleGlass_Click(object sender, EventArgs e) {
            if (AppStatus.Busy) {
                return;
            }
            butStyleGlass.Checked = !butStyleGlass.Checked;
            EnableGlass = butStyleGlass.Checked;
            if (EnableGlass) {
                var Prev = _StyleManager.ManagerStyle;
                _StyleManager.ManagerStyle = eStyle.Office2013;
                _StyleManager.ManagerStyle = Prev;
            }
            _OptionsStore.Settings.ColorSchemeGlass = EnableGlass;
            if (_OptionsStore.Changed) {
                _OptionsStore.Save();
            }
        }

        /// <summary>
        /// Add file names to the tooltips that show when you hover over the save items
        /// </summary>
        private void sttMain_BeforeTooltipDisplay(object sender, SuperTooltipEventArgs e) {
            // Rewrites the save tooltips just before they appear so they name the current file. An
            // unnamed side shows only the heading line.
            if (e.Source == butSaveLeft) {
                e.TooltipInfo.BodyText = "Save left file" + Environment.NewLine + _FileName1;
            }else if (e.Source == butSaveLeft2) {
                e.TooltipInfo.BodyText = "Save left file" + Environment.NewLine + _FileName1;
            }else if (e.Source == butSaveRight) {
                e.TooltipInfo.BodyText = "Save right file" + Environment.NewLine + _FileName2;
            }else if (e.Source == butSaveRight2) {
                e.TooltipInfo.BodyText = "Save right file" + Environment.NewLine + _FileName2;
            }
        }

        private void office2007StartButton_PopupOpen(object sender, DevComponents.DotNetBar.PopupOpenEventArgs e) {
            // Blocks the Start menu from opening while a busy operation is running.
            if (AppStatus.Busy)
                e.Cancel = true;
        }



        /// <summary>
        /// Keyboard shortcuts, which the form receives ahead of the editor because the designer
        /// sets KeyPreview. F5 re-compares. Ctrl+S saves the focused side only when that side is
        /// modified, using Save As for read-only files. Ctrl+N, P, R and L check the same editor
        /// flags as their buttons. Only F5 and a performed Ctrl+S mark the key handled, and the
        /// base handler runs every time.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e) {
            if (!AppStatus.Busy) {
                if (e.KeyCode == Keys.F5) {
                    ReCompare();
                    e.Handled = true;
                } else if (e.Control && e.KeyCode == Keys.S) {
                    if (DiffEditor.LeftEditorFocused) {
                        if (DiffEditor.NeedsSavingLeft) {
                            if (_File1ReadOnly) {
                                SaveLeftNew();
                            } else {
                                SaveLeft();
                            }
                            e.Handled = true;
                        }
                    } else if (DiffEditor.RightEditorFocused) {
                        if (DiffEditor.NeedsSavingRight) {
                            if (_File2ReadOnly) {
                                SaveRightNew();
                            } else {
                                SaveRight();
                            }
                            e.Handled = true;
                        }
                    }
                } else if (e.Control && e.KeyCode == Keys.N) {
                    if (DiffEditor.CanFindChanges) {
                        NextChange();
                    }
                } else if (e.Control && e.KeyCode == Keys.P) {
                    if (DiffEditor.CanFindChanges) {
                        PreviousChange();
                    }
                } else if (e.Control && e.KeyCode == Keys.R) {
                    if (DiffEditor.CanCopyChangesLeftToRight) {
                        CopyRight();
                    }
                } else if (e.Control && e.KeyCode == Keys.L) {
                    if (DiffEditor.CanCopyChangesRightToLeft) {
                        CopyLeft();
                    }
                }
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Opens the version-notes help topic. Unlike the other help commands, it has no busy
        /// check.
        /// </summary>
        private void butVersionNotes_Click(object sender, EventArgs e) {
            HelpTools.ShowTopic(this, (int)DiffHelpTopics.VersionNotes);
        }

        /// <summary>
        /// Opens the privacy policy address through the shell.
        /// </summary>
        private void butPrivacyPolicy_Click(object sender, EventArgs e) {
            FileTools.RunFile(ProgramInfo.PrivacyPolicyURL);
        }
    }
}
