/*
 * Main ribbon window that embeds five sub-forms (home, explorer, sync plan, history, report) in
 * one panel and switches between them when a ribbon tab is selected. The constructor loads the
 * option stores, applies the color style, embeds the sub-forms, selects the home tab and starts a
 * new project. OnShown then reads the command line switches and either creates a pair, opens a
 * project file or offers the start-up dialog. The XxxChanged methods refresh a sub-form at once if
 * its tab is selected, and otherwise set a flag that the tab-change handler acts on when that tab
 * is next chosen. Closing asks to save the project, closes the work files and the project, and
 * saves any option store that changed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TORTALIX.General;
using TORTALIX.WinControls;
using TORTALIX.DotNetBar;
using DevComponents.DotNetBar;
using TORTALIX.DiffApp;
using LorneTor;
using TORTALIX.Company;
using TORTALIX.TextEditor;
using TORTALIX.RevisionArchiveApp;
using TORTALIX.ArchiveCommon;

namespace TorteNor
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public partial class MainForm : AdvancedRibbonForm
	{
	// Private Data Members ***************************************************
		private DevComponents.DotNetBar.RibbonControl RibbonControl;
		private DevComponents.DotNetBar.RibbonPanel rpHome;
		private DevComponents.DotNetBar.RibbonBar rbProject;
		private DevComponents.DotNetBar.RibbonTabItem rtHome;
		private DevComponents.DotNetBar.Office2007StartButton office2007StartButton;
		private DevComponents.DotNetBar.ItemContainer itemContainer1;
		private DevComponents.DotNetBar.ItemContainer itemContainer2;
		private DevComponents.DotNetBar.ItemContainer itemContainer3;
		private DevComponents.DotNetBar.ButtonItem butNewProjectStart;
		private DevComponents.DotNetBar.ButtonItem butOpenStart;
		private DevComponents.DotNetBar.ButtonItem butSaveStart;
		private DevComponents.DotNetBar.GalleryContainer gcFileHistory;
		private DevComponents.DotNetBar.LabelItem labelItem8;
		private DevComponents.DotNetBar.ItemContainer itemContainer4;
		private DevComponents.DotNetBar.ButtonItem butOptionsStart;
		private DevComponents.DotNetBar.ButtonItem butExitStart;
		private DevComponents.DotNetBar.QatCustomizeItem qatCustomizeItem1;
		private DevComponents.DotNetBar.ButtonItem butNewProject;
		private DevComponents.DotNetBar.ButtonItem butOpen;
		private DevComponents.DotNetBar.ButtonItem butSave;
		private DevComponents.DotNetBar.ButtonItem butSave2;
		private DevComponents.DotNetBar.ButtonItem butSaveAs;
		private DevComponents.DotNetBar.RibbonBar rbMisc;
		private DevComponents.DotNetBar.ButtonItem butTools;
		private DevComponents.DotNetBar.ButtonItem butHelp;
		private DevComponents.DotNetBar.ButtonItem butAbout;
		private DevComponents.DotNetBar.ButtonItem butManual;
		private DevComponents.DotNetBar.ButtonItem butSupport;
		private DevComponents.DotNetBar.Bar bar1;
		private TORTALIX.WinControls.AdvancedPanel panelMain;
		private DevComponents.DotNetBar.ButtonItem butOptions;
		private DevComponents.DotNetBar.ButtonItem butSystemInfo;
		private DevComponents.DotNetBar.ButtonItem butClose;
		private DevComponents.DotNetBar.ButtonItem butResetHintDialogs;
		private DevComponents.DotNetBar.ButtonItem butSuvey;
		private DevComponents.DotNetBar.RibbonPanel rpExplorer;
		private DevComponents.DotNetBar.RibbonTabItem rtExplorer;
		private DevComponents.DotNetBar.RibbonPanel rpHistory;
		private DevComponents.DotNetBar.RibbonPanel rpSyncPlan;
		private DevComponents.DotNetBar.RibbonTabItem rtHistory;
		private TORTALIX.WinControls.AdvancedPanel pnlMain;
		private DevComponents.DotNetBar.RibbonBar rbSyncPairs;
		private DevComponents.DotNetBar.ButtonItem butAddSyncPair;
		private DevComponents.DotNetBar.ButtonItem butSaveAsStart;
		private DevComponents.DotNetBar.ButtonItem butProjectSettings;
		private DevComponents.DotNetBar.ButtonItem butSyncPairSettings;
		private DevComponents.DotNetBar.RibbonBar rbSync;
		private DevComponents.DotNetBar.ButtonItem butSyncPlanStartAll;
		private DevComponents.DotNetBar.LabelItem labStatus;
		private DevComponents.DotNetBar.RibbonTabItem rtSyncPlan;
		private DevComponents.DotNetBar.ButtonItem butDeleteSyncPair;
		private DevComponents.DotNetBar.RibbonBar rbHomeSync;
		private DevComponents.DotNetBar.ButtonItem butHomeSync;
		private DevComponents.DotNetBar.ButtonItem butHomeSyncPlan;
		private DevComponents.DotNetBar.RibbonBar rbExplorerSync;
		private DevComponents.DotNetBar.ButtonItem butHomeSyncPlan2;
		private DevComponents.DotNetBar.ButtonItem butHomeSyncPlanSelected;
		private DevComponents.DotNetBar.ButtonItem butHomeSync2;
		private DevComponents.DotNetBar.ButtonItem butHomeSyncSelected;
		private DevComponents.DotNetBar.ButtonItem butExplorerSyncPlan;
		private DevComponents.DotNetBar.ButtonItem butExplorerSyncPlan2;
		private DevComponents.DotNetBar.ButtonItem butExplorerSyncPlanSelected;
		private DevComponents.DotNetBar.ButtonItem butExplorerSync;
		private DevComponents.DotNetBar.ButtonItem butExplorerSync2;
		private DevComponents.DotNetBar.ButtonItem butExplorerSyncSelected;
		private DevComponents.DotNetBar.RibbonPanel rpReport;
		private DevComponents.DotNetBar.RibbonTabItem rtReport;
		private DevComponents.DotNetBar.ButtonItem butSyncPlanRefresh;
		private DevComponents.DotNetBar.RibbonBar rbModifyPlan;
		private DevComponents.DotNetBar.ButtonItem butPlanRemove;
		private DevComponents.DotNetBar.ButtonItem butPlanRemovePerm;
		private DevComponents.DotNetBar.ButtonItem butTransferDirection;
		private DevComponents.DotNetBar.ButtonItem butMarkDelete;
		private DevComponents.DotNetBar.RibbonBar rbFileOp;
		private DevComponents.DotNetBar.ButtonItem butCut;
		private DevComponents.DotNetBar.ButtonItem butCopy;
		private DevComponents.DotNetBar.ButtonItem butPaste;
		private DevComponents.DotNetBar.RibbonBar rbPlanInfo;
		private DevComponents.DotNetBar.ButtonItem butPlanFileInfo;
		private DevComponents.DotNetBar.ButtonItem butPlanDiff;
		private DevComponents.DotNetBar.ButtonItem butExplore;
		private DevComponents.DotNetBar.ButtonItem butPlanOpenFile;
		private DevComponents.DotNetBar.ButtonItem butExplorerDelete;
		private DevComponents.DotNetBar.ButtonItem butRename;
		private DevComponents.DotNetBar.RibbonBar rbFolders;
		private DevComponents.DotNetBar.ButtonItem butExplorerRefresh;
		private DevComponents.DotNetBar.ButtonItem butUpFolder;
		private DevComponents.DotNetBar.RibbonBar rbExplorerInfo;
		private DevComponents.DotNetBar.ButtonItem butExploreFileInfo;
		private DevComponents.DotNetBar.ButtonItem butExploreDiff;
		private DevComponents.DotNetBar.ButtonItem butExploreOpenFile;
		private DevComponents.DotNetBar.RibbonBar rbPlanView;
		private DevComponents.DotNetBar.ButtonItem butPlanViewTree;
		private DevComponents.DotNetBar.ButtonItem butPlanViewList;
		private DevComponents.DotNetBar.ButtonItem butColorScheme;
		private DevComponents.DotNetBar.ButtonItem butColorSchemeBlue;
		private DevComponents.DotNetBar.ButtonItem butColorSchemeBlack;
		private DevComponents.DotNetBar.ButtonItem butColorSchemeSilver;
		private DevComponents.DotNetBar.ButtonItem butStyleWindows7Blue;
		private DevComponents.DotNetBar.ButtonItem butColorSchemeOffice2007Blue;
		private DevComponents.DotNetBar.ButtonItem butColorSchemeOffice2007Black;
		private DevComponents.DotNetBar.ButtonItem butColorSchemeOffice2007Silver;
		private System.Windows.Forms.Timer TimerAnimate;
		private DevComponents.DotNetBar.ButtonItem butSyncPlanStartAll2;
		private DevComponents.DotNetBar.ButtonItem butSyncPlanStartSelected;
		private DevComponents.DotNetBar.ButtonItem butHomeSyncPlanCustom2;
		private DevComponents.DotNetBar.ButtonItem butHomeSyncPlanCustomSelected;
		private DevComponents.DotNetBar.ButtonItem butExplorerSyncPlanCustom2;
		private DevComponents.DotNetBar.ButtonItem butExplorerSyncPlanCustomSelected;
		private SuperTooltip sttMain;
		private DevComponents.DotNetBar.ButtonItem butHomeSyncPlanCustom;
		private DevComponents.DotNetBar.ItemContainer itemContainer5;
		private DevComponents.DotNetBar.ButtonItem butAddFolder;
		private DevComponents.DotNetBar.ItemContainer itemContainer6;
		private DevComponents.DotNetBar.ButtonItem butSyncPairsRefresh;
		private DevComponents.DotNetBar.ButtonItem butQuickStart;
		private DevComponents.DotNetBar.ButtonItem butExplorerSyncPlanCustom;
		private DevComponents.DotNetBar.ButtonItem butAddSyncPair2;
		private DevComponents.DotNetBar.ButtonItem butImportPair;
		private DevComponents.DotNetBar.ButtonItem butCopyPair;
		private DevComponents.DotNetBar.ButtonItem butStampEqual;
		private ButtonItem butTransferDirectionSwap;
		private ButtonItem butTransferDirectionLeft;
		private ButtonItem butTransferDirectionRight;
		private RibbonBar rbExplorerArchive;
		private ButtonItem butExplorerViewArchive;
		private RibbonBar rbHistoryArchive;
		private ButtonItem butHistoryViewArchive;
		private ButtonItem butHistoryUndo;
		private RibbonBar rbReport;
		private ButtonItem butReportSave;
		private ButtonItem butReportNextError;
		private ButtonItem butReportPrevError;
		private ButtonItem butMakeCmdLine;
		private ButtonItem butSchedule;
		private ButtonItem butForum;
		private ButtonItem butPlanFind;
		private LabelItem labelItem1;
		private ButtonItem butQFRight;
		private ButtonItem butQFLeft;
		private ButtonItem butQFBoth;
		private ButtonItem butQFNone;
		private DevComponents.Editors.ComboItem comboItem1;
		private DevComponents.Editors.ComboItem comboItem2;
		private DevComponents.Editors.ComboItem comboItem3;
		private DevComponents.Editors.ComboItem comboItem4;
		private ButtonItem butQFDel;
		private DevComponents.Editors.ComboItem comboItem5;
		private DevComponents.Editors.ComboItem comboItem6;
		private DevComponents.Editors.ComboItem comboItem7;
		private ButtonItem butQFOlder;
		private ButtonItem butAdvancedFind;
		private ButtonItem butFindRight;
		private DevComponents.Editors.ComboItem comboItem8;
		private DevComponents.Editors.ComboItem comboItem9;
		private DevComponents.Editors.ComboItem comboItem10;
		private ButtonItem butFindLeft;
		private ButtonItem butFindBoth;
		private ButtonItem butFindDel;
		private ButtonItem butFindNone;
		private ButtonItem butFindOlder;
		private ButtonItem butFindSide;
		private CheckBoxItem rbFindSideAny;
		private CheckBoxItem rbFindSideLeft;
		private CheckBoxItem rbFindSideRight;
		private ButtonItem butSearchAction;
		private CheckBoxItem rbSearchActionNext;
		private CheckBoxItem rbSearchActionAll;
		private CheckBoxItem rbSearchActionPlan;
		private CheckBoxItem rbFindSideBoth;
		private ButtonItem butFindFiles;
		private CheckBoxItem rbFindFilesAny;
		private CheckBoxItem rbFindFilesFiles;
		private CheckBoxItem rbFindFilesDirs;
		private LabelItem labelItem3;
		private LabelItem labelItem4;
		private ButtonItem buttonItem1;
		private LabelItem labelItem2;
		private ButtonItem butFullReport;
		private ButtonItem butSummaryReport;
		private RibbonBar rbHistoryArchiveMaintenance;
		private ButtonItem butHistoryArchiveIntegrity;
		private ButtonItem butHistoryArchivePurge;
		private ButtonItem butToolsAdvanced;
		private ButtonItem butViewEventLog;
		private ButtonItem butEmailEventLog;
		private ButtonItem butQFFileName;
		private ButtonItem butQFDiff;
		private ButtonItem butAddQuickFolders;
		private ButtonItem butTraceLog;
		private StyleManager styleManager;
		private ButtonItem butStyleOffice2013;
		private ButtonItem butStyleGlass;
		private ButtonItem butExploreOpenApp;
		private ButtonItem butExploreOpenText;
		private ButtonItem butPlanOpenFileApp;
		private ButtonItem butPlanOpenFileText;
		private ButtonItem butExplorerCache;
		private ButtonItem butExplorerCacheAll;
		private ButtonItem butExplorerCacheLeft;
		private ButtonItem butExplorerCacheRight;
		private ButtonItem butQFSpecialAttention;
		private ButtonItem butFindSpecialAttention;
		private ButtonItem butPlanConfirmSpecialAttention;
		private ButtonItem butExploreSpecialAttention;
		private ButtonItem butPrivacyPolicy;
		private ButtonItem butVersionNotes;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Set to true in FormShown after the command line switches have been read and before any
		/// project is created or opened from the command line.
		/// </summary>
		private bool _Initialized = false;
		/// <summary>
		/// Closed in OnShown if one was assigned.
		/// </summary>
		private AboutForm _SplashForm;
		/// <summary>
		/// The sub-form of the selected tab, assigned in RibbonControl_SelectedRibbonTabChanged.
		/// AppStatusAppReady uses it without a null check.
		/// </summary>
		private SubForm _CurrentForm;

		/// <summary>
		/// All five sub-forms are created by field initializers, so they exist before the
		/// constructor body embeds them with SetupSubForm.
		/// </summary>
		private HomeForm _HomeForm = new HomeForm();
		private ExplorerForm _ExplorerForm = new ExplorerForm();
		private SyncPlanForm _SyncPlanForm = new SyncPlanForm();
		private HistoryForm _HistoryForm = new HistoryForm();
		private ReportForm _ReportForm = new ReportForm();

		/// <summary>
		/// Pending-refresh flags, one per sub-form: set when a change is reported while that tab is
		/// hidden, cleared once the sub-form has been refreshed.
		/// </summary>
		private bool _HomeChanged;
		private bool _ExplorerChanged;
		private bool _SyncPlanChanged;
		private bool _HistoryChanged;
		private bool _ReportChanged;
		/// <summary>
		/// Starts true; a command line switch read in FormShown turns it off.
		/// </summary>
		private bool _CreateReport = true;

		private bool _CheckingSyncPairs;
		private BackgroundProcess _PairCheckProcess;
		private SyncPair _CurrentSyncPair;
		/// <summary>
		/// Remembered search settings start with no text, case ignored and regular expressions off,
		/// for both the plain and the diff search.
		/// </summary>
		private string _LastSearchText = string.Empty;
		private bool _LastIgnoreCase = true;
		private bool _LastUseRegularExpressions;
		private string _LastDiffSearchText = string.Empty;
		private bool _LastDiffIgnoreCase = true;
		private bool _LastDiffUseRegularExpressions;
		private bool _Aborted;
		private CopyData _CopyData;
	// ************************************************************************

		public MainForm()
		{
			// Must run first, because every following line uses items created by the designer
			// code.
			InitializeComponent();
			// The cache button is hidden whatever the designer sets.
			butExplorerCache.Visible = false;
			HelpTopicId = 19;

			// The static AppStatus events drive the status label and the status display of the
			// current sub-form.
			AppStatus.MessageChange +=AppStatusMessageChange;
			AppStatus.AppBusy += AppStatusAppBusy;
			AppStatus.AppReady += AppStatusAppReady;

			// The user only gets an information prompt when the snapshot database conversion event
			// is raised.
			SyncProject.SnapshotDatabaseConvert += SyncProject_SnapshotDatabaseConvert;

			// The schedule button is shown only when this is not the standalone version.
			butSchedule.Visible = ! ProgramInfo.StandaloneVersion;

			rbHomeSync.RecalcLayout();

			// Each non-home tab panel gets its own bar holding clones of the Tools, Help and About
			// buttons; the home panel is not passed, so it keeps the designer originals.
			CopyCommonButtons(rpExplorer);
			CopyCommonButtons(rpSyncPlan);
			CopyCommonButtons(rpHistory);
			CopyCommonButtons(rpReport);

			// The stores are loaded before the color style is read, because Options reads straight
			// from SyncOptionsStore.
			SyncOptionsStore.LoadOptions();
			FilePatternOptions.OptionsStore.Load(true);
			ArchiveCommonOptionsStore.LoadOptions();

		  // Enum.Parse throws if the stored scheme name is not an eStyle member, for example a
		  // misspelled name, and then Metro is used instead.
		  try
			{
				ColorStyle = (eStyle)Enum.Parse(typeof(eStyle), Options.ColorScheme);
			}
			catch (Exception) 
			{ 
				ColorStyle = eStyle.Metro; 
			}
			EnableGlass = Options.ColorSchemeGlass;
			// The glass button's check state mirrors the glass setting just applied.
			butStyleGlass.Checked = EnableGlass;
			FillFileHistoryMenu();

			// All five sub-forms are embedded before ShowHome selects the home tab, so the
			// tab-change handler finds them in the panel and can bring one to the front.
			SetupSubForm(HomeForm);
			SetupSubForm(ExplorerForm);
			SetupSubForm(SyncPlanForm);
			SetupSubForm(HistoryForm);
			SetupSubForm(ReportForm);
			ShowHome();

			// The file system UI classes are registered before NewProject runs.
			FileSystemsUI.RegisterClasses();

			// A new project is in place before OnShown processes the command line.
			NewProject();
		}

		private void SyncProject_SnapshotDatabaseConvert(object sender, EventArgs e)
		{
			// The message shown comes from the resource class LRes.
			Prompt.Info(LRes.MainFormArch059);
		}

		/// <summary>
		/// Shows static messages.
		/// </summary>
		private void AppStatusMessageChange(object sender, MessageChangeEventArgs e)
		{
			labStatus.Text = e.Message;
		}

		private void AppStatusAppBusy(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Refreshes the status display of the current form.
		/// </summary>
		private void AppStatusAppReady(object sender, EventArgs e)
		{
			// Lets the visible sub-form redraw its own status once the application is no longer
			// busy.
			CurrentForm.ShowStatus();
		}

		/// <summary>
		/// Wrapper for label display
		/// </summary>
		/// <param name="Message"></param>
		internal void SetStatusMessage(string Message)
		{
			// Does the same as AppStatusMessageChange, but can be called directly by sub-forms.
			labStatus.Text = Message;
		}

		/// <summary>
		/// Copies the general buttons to the new ribbon panel.
		/// </summary>
		private void CopyCommonButtons(RibbonPanel DestinationRibbonPanel)
		{
			// The new bar takes its license key from rbHomeSync and its caption from the
			// resources.
			RibbonBar rb = new RibbonBar();
			rb.LicenseKey = rbHomeSync.LicenseKey;
			rb.Text = LRes.MainFormArch020;
			ButtonItem but;

			// Clones are added rather than the originals, so each panel holds its own Tools, Help
			// and About items, in that order.
			but = (ButtonItem)butTools.Clone();
			rb.Items.Add(but);
			but = (ButtonItem)butHelp.Clone();
			rb.Items.Add(but);
			but = (ButtonItem)butAbout.Clone();
			rb.Items.Add(but);

			rb.Left = Width;
			DestinationRibbonPanel.Controls.Add(rb);
			// Repaints the panel so the added bar becomes visible.
			DestinationRibbonPanel.Invalidate();
		}

	// Public Properties ******************************************************
		/// <summary>
		/// Returns the current options.
		/// </summary>
		public SyncOptions Options
		{
			get
			{
				// Reads through to the store each time, so it reflects the options LoadOptions
				// last loaded.
				return SyncOptionsStore.Options;
			}
		}
	// ************************************************************************

		protected override void OnShown(EventArgs e)
		{
			// The base handler runs first, then the splash form is closed before any prompt or
			// dialog appears.
			base.OnShown(e);

			// Close the splash form
			if (SplashForm != null)
				SplashForm.Close();

			// Any exception from FormShown is recorded in WinExceptionHandler.StoredException and
			// then rethrown with throw, which keeps its stack trace.
			try
			{
				FormShown();
			}
			catch (Exception ex)
			{
				WinExceptionHandler.StoredException = ex;
				throw;
			}
		}

		private void FormShown()
		{
			// Beta builds warn at every start; the text is built from the product name, version
			// and company name.
			if (ProgramInfo.BetaVersion)
			{
				Prompt.Warning(LRes.MainFormArch056 + SystemInfo.ProductName + LRes.MainFormArch057 + SystemInfo.ApplicationVersion + Environment.NewLine + Environment.NewLine + LRes.MainFormArch040 + SystemInfo.CompanyName + LRes.Period, true);
			}

			// The no-GUI switch minimizes the window; it also suppresses QuickStartHome below and
			// the survey request when the form closes.
			if (CommandLine.SwitchExists(LRes.ArchSwitchNoGUI))
				WindowState = FormWindowState.Minimized;
			// This switch turns off the use of snapshots for the project store.
			if (CommandLine.SwitchExists(LRes.MainFormArch001))
				SyncProjectStore.UsingSnapshot = false;
			// This switch clears _CreateReport.
			if (CommandLine.SwitchExists(LRes.MainFormArch002))
				_CreateReport = false;

			var args = CommandLine.GetParameterArray();

			_Initialized = true;

			// Precedence: the new-pair switch comes first, then the first positional argument as a
			// project file, and only without either of them the upgrade offer and start-up form.
			// For example, with arguments "a" and "b" and no new-pair switch, only "a" is opened
			// and "b" is ignored.
			if (CommandLine.SwitchExists(LRes.MainFormArch003))
			{
				NewProjectNewPair(CommandLine.SwitchExists(LRes.MainFormArch004), CommandLine.SwitchValue(LRes.MainFormArch005), CommandLine.SwitchValue(LRes.MainFormArch006));
			}
			else if (args.Length > 0)
			{
				if (OpenProjectFile(args[0]))
				{
					// Runs only if the file was opened successfully.
					AfterOpenProjectFile();
				}
			}
			else
			{
				TORTALIXLicense.UpgradeOffer();
				// The start-up form is offered only when the option is on; the file history menu
				// is filled again after it closes.
				if (Options.ShowStartUpForm)
				{
					ShowStartUpForm();
					FillFileHistoryMenu();
				}
			}

			if (!CommandLine.SwitchExists(LRes.ArchSwitchNoGUI))
			{
				// Quick start runs only in GUI mode and only while the home tab is still selected.
				if (HomeShowing)
					QuickStartHome();
			}
		}

		/// <summary>
		/// Asks the user to select a file to open.
		/// </summary>
		private void ShowStartUpForm()
		{
			// The dialog is shown again after any action that does not succeed, such as a failed
			// open; each pass creates and disposes a fresh StartUpForm.
			bool Okay = false;
			while (!Okay)
			{
				using (StartUpForm frm = new StartUpForm())
				{
					if (frm.ShowDialog() == DialogResult.OK)
					{
						switch (frm.ResultAction)
						{
							case StartUpFormAction.New:
								Okay = NewProjectNewPair();
								break;
							case StartUpFormAction.OpenExisting:
								Okay = OpenProjectFileDialog();
								break;
							case StartUpFormAction.OpenFromHistory:
								if (OpenProjectFile(frm.SelectedFileName))
								{
									AfterOpenProjectFile();
									Okay = true;
								}
								break;
							default:
								// Any action value not handled by the cases above throws.
								throw new Exception(LRes.MainFormArch007);
						}
					}
					else
						break;
				}
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// The base handler runs first; if it or an event handler already cancelled the close,
			// nothing else is done.
			base.OnClosing(e);

			if (e.Cancel)
				return;

			// If CheckSaveProject returns false, the close is cancelled and the form stays open.
			if (!CheckSaveProject())
			{
				e.Cancel = true;
				return;
			}

			// Exceptions from closing the work files are swallowed so that closing continues.
			try
			{
				WorkFiles.CloseWorkFiles();
			}
			catch
			{
				// Just in case some of the temp files are in use.
			}


			// The project is closed first; then each of the three option stores is saved only if
			// its Changed flag is set.
			SyncProjectStore.CloseProject();

			if (SyncOptionsStore.Changed)
				SyncOptionsStore.SaveOptions();
			if (FilePatternOptions.OptionsStore.Changed)
				FilePatternOptions.OptionsStore.Save();
			if (ArchiveCommonOptionsStore.Changed)
				ArchiveCommonOptionsStore.SaveOptions();

			// The survey request is skipped in no-GUI mode.
			if (! CommandLine.SwitchExists(LRes.ArchSwitchNoGUI))
				Survey.CheckRequestSurvey();
		}

		private void butClose_Click(object sender, EventArgs e)
		{
			// Ignored while the application is busy; closing the project here means replacing it
			// with a new one.
			if (AppStatus.Busy)
				return;
			NewProject();
		}

		private void butExitStart_Click(object sender, EventArgs e)
		{
			// Ignored while busy; Close goes through OnClosing, which may still cancel.
			if (AppStatus.Busy)
				return;
			Close();
		}

	// Properties *************************************************************
		[Browsable(false)]
		public AboutForm SplashForm
		{
			get
			{
				return _SplashForm;
			}
			set
			{
				_SplashForm = value;
			}
		}

		internal SubForm CurrentForm
		{
			get { return _CurrentForm; }
			set { _CurrentForm = value; }
		}

		internal HomeForm HomeForm
		{
			get { return _HomeForm; }
			// The setter only stores the reference; it does not call SetupSubForm, and the same
			// holds for the other sub-form setters.
			set { _HomeForm = value; }
		}

		internal ExplorerForm ExplorerForm
		{
			get { return _ExplorerForm; }
			set { _ExplorerForm = value; }
		}

		internal SyncPlanForm SyncPlanForm
		{
			get { return _SyncPlanForm; }
			set { _SyncPlanForm = value; }
		}

		internal HistoryForm HistoryForm
		{
			get { return _HistoryForm; }
			set { _HistoryForm = value; }
		}

		internal ReportForm ReportForm
		{
			get { return _ReportForm; }
			set { _ReportForm = value; }
		}
	// ************************************************************************

		/// <summary>
		/// Prepares a window created to use as a SubForm
		/// </summary>
		private void SetupSubForm(SubForm Form)
		{
			// The sub-form gets a back reference to this window.
			Form.MainForm = this;
			// TopLevel must be false, because Windows Forms throws when a top-level form is added
			// to another control's Controls collection.
			Form.TopLevel = false;
			Form.FormBorderStyle = FormBorderStyle.None;
			// Every sub-form fills the whole panel, so they lie stacked and BringToFront in the
			// tab-change handler decides which one is visible.
			Form.Dock = DockStyle.Fill;
			pnlMain.Controls.Add(Form);
			Form.Show();
		}

		/// <summary>
		/// Informs the form that the project data has changed
		/// </summary>
		internal void HomeChanged()
		{
			// Refreshes at once only if the tab is visible; otherwise the flag defers the refresh
			// to the next switch to this tab.
			if (HomeShowing)
			{
				HomeForm.InitDisplay();
				_HomeChanged = false;
			}
			else
				_HomeChanged = true;
		}

		/// <summary>
		/// Informs the form that the project data has changed
		/// </summary>
		internal void ExplorerChanged()
		{
			if (ExplorerShowing)
			{
				// The explorer is refreshed with RefreshView(false), where the other sub-forms use
				// InitDisplay.
				ExplorerForm.RefreshView(false);
				_ExplorerChanged = false;
			}
			else
				_ExplorerChanged = true;
		}

		/// <summary>
		/// Informs the form that the project data has changed
		/// </summary>
		internal void SyncPlanChanged()
		{
			if (SyncPlanShowing)
			{
				SyncPlanForm.InitDisplay();
				_SyncPlanChanged = false;
			}
			else
				_SyncPlanChanged = true;
		}

		/// <summary>
		/// Informs the form that the project data has changed
		/// </summary>
		internal void HistoryChanged()
		{
			if (HistoryShowing)
			{
				HistoryForm.InitDisplay();
				_HistoryChanged = false;
			}
			else
				_HistoryChanged = true;
		}

		/// <summary>
		/// Informs the form that the project data has changed
		/// </summary>
		internal void ReportChanged()
		{
			if (ReportShowing)
			{
				ReportForm.InitDisplay();
				_ReportChanged = false;
			}
			else
				_ReportChanged = true;
		}

		/// <summary>
		/// Decides when to reinitialize the form part of the display
		/// </summary>
		private void RibbonControl_SelectedRibbonTabChanged(object sender, EventArgs e)
		{
			// The find shortcuts are removed on every tab change and added back only for the sync
			// plan tab, so F3 and Ctrl+F work only there.
			butPlanFind.Shortcuts.Clear();
			butQFFileName.Shortcuts.Clear();

			if (RibbonControl.SelectedRibbonTabItem == rtHome)
			{
				// Only the home tab returns early when its form is already current; the other tabs
				// repeat SwitchedTo each time they are selected.
				if (CurrentForm == HomeForm)
					return;
				CurrentForm = HomeForm;
				HomeForm.BringToFront();
				HomeForm.SwitchedTo();
				// A pending change is applied now: HomeChanged sees the home tab selected,
				// refreshes the form and clears the flag.
				if (_HomeChanged)
					HomeChanged();
				// Quick start runs for the home, explorer and history tabs but not for the sync
				// plan or report tabs.
				QuickStartHome();
			}
			else if (RibbonControl.SelectedRibbonTabItem == rtExplorer)
			{
				CurrentForm = ExplorerForm;
				ExplorerForm.BringToFront();
				ExplorerForm.SwitchedTo();
				if (_ExplorerChanged)
					ExplorerChanged();
				QuickStartExplorer();
			}
			else if (RibbonControl.SelectedRibbonTabItem == rtSyncPlan)
			{
				CurrentForm = SyncPlanForm;
				SyncPlanForm.BringToFront();
				SyncPlanForm.SwitchedTo();
				if (_SyncPlanChanged)
					SyncPlanChanged();
				butPlanFind.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F3);
				butQFFileName.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlF);
			}
			else if (RibbonControl.SelectedRibbonTabItem == rtHistory)
			{
				CurrentForm = HistoryForm;
				HistoryForm.BringToFront();
				HistoryForm.SwitchedTo();
				if (_HistoryChanged)
					HistoryChanged();
				QuickStartHistory();
			}
			else if (RibbonControl.SelectedRibbonTabItem == rtReport)
			{
				CurrentForm = ReportForm;
				ReportForm.BringToFront();
				ReportForm.SwitchedTo();
				if (_ReportChanged)
					ReportChanged();
			}
		}

		/// <summary>
		/// Show the home form
		/// </summary>
		internal void ShowHome()
		{
			RibbonControl.SelectedRibbonTabItem = rtHome;
		}

		/// <summary>
		/// Show the explorer form
		/// </summary>
		internal void ShowExplorer()
		{
			RibbonControl.SelectedRibbonTabItem = rtExplorer;
		}

		/// <summary>
		/// Show the sync plan form
		/// </summary>
		internal void ShowSyncPlan(bool SkipAutoCreatePlan)
		{
			// The flag is set only for the tab switch that the next assignment triggers, and
			// finally resets it even if the switch throws, so later switches create the plan
			// automatically again.
			SyncPlanForm.SkipAutoCreatPlan = SkipAutoCreatePlan;
			try
			{
				RibbonControl.SelectedRibbonTabItem = rtSyncPlan;
			}
			finally
			{
				SyncPlanForm.SkipAutoCreatPlan = false;
			}
		}
		/// <summary>
		/// Show the sync plan form
		/// </summary>
		internal void ShowSyncPlan()
		{
			// The default is to let the sync plan form create the plan automatically.
			ShowSyncPlan(false);
		}

		/// <summary>
		/// Show the sync History form
		/// </summary>
		internal void ShowHistory()
		{
			RibbonControl.SelectedRibbonTabItem = rtHistory;
		}

		/// <summary>
		/// Show the report form
		/// </summary>
		internal void ShowReport()
		{
			RibbonControl.SelectedRibbonTabItem = rtReport;
		}

		public bool HomeShowing
		{
			get
			{
				// Each of these checks compares the selected tab item by reference with the tab
				// field it stands for.
				return (RibbonControl.SelectedRibbonTabItem == rtHome);
			}
		}

		public bool ExplorerShowing
		{
			get
			{
				return (RibbonControl.SelectedRibbonTabItem == rtExplorer);
			}
		}

		public bool SyncPlanShowing
		{
			get
			{
				return (RibbonControl.SelectedRibbonTabItem == rtSyncPlan);
			}
		}

		public bool HistoryShowing
		{
			get
			{
				return (RibbonControl.SelectedRibbonTabItem == rtHistory);
			}
		}
	}
}
