/*
 * Edits one sync pair in a modal dialog through a separate working SyncPair. When the form is
 * first shown, LoadSettings clones the passed pair's locations, logic, transforms and
 * infection-detection control files into that working copy and fills the page controls. The
 * location, logic, transform, image and file-selector dialogs then change only the working copy. A
 * vertical button panel switches between nine pages, and each switch first validates the page
 * being left. On OK, Accept checks both paths, their distinctness and the file systems for each
 * configured direction. It then validates every control and writes everything back through
 * SaveSettings. SetOptions, through OnSetOptions, recomputes button states after each edit or
 * selection change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.General;
using TORTALIX.WinControls;
using LorneTor;
using Infralution.Controls.VirtualTree;

namespace TorteNor
	{
	/// <summary>
	/// Form to edit a sync pair.
	/// </summary>
	public class SyncPairForm : AdvancedForm
		{
		#region Private Fields

		/// <summary>
		/// Working copy that the sub-dialogs and both trees change. LoadSettings fills it with
		/// clones, so leaving through Cancel leaves the passed pair's locations, logic, transforms
		/// and control files as they were.
		/// </summary>
		private SyncPair _DummySyncPair = new SyncPair();
		/// <summary>
		/// Path supplied by the caller. When it is not empty, LoadSettings replaces the cloned left
		/// location's file system class and path with it.
		/// </summary>
		private string _LeftPath;
		/// <summary>
		/// Right-side counterpart of _LeftPath, applied the same way to the right working location.
		/// </summary>
		private string _RightPath;
		/// <summary>
		/// The constructor rejects null. SaveSettings writes into this same object, and the
		/// SyncPair property returns it.
		/// </summary>
		private SyncPair _SyncPair; //The passed in sync pair.
		private bool _NewSetup;
		/// <summary>
		/// Container created by InitializeComponent and released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private AdvancedButton butOk;
		private AdvancedButton butCancel;
		private SyncPairDisplay SyncPairDisplay;
		/// <summary>
		/// Vertical panel holding the nine page buttons. UnCheckButtons clears every ButtonItem in
		/// it before a page handler checks its own button.
		/// </summary>
		private DevComponents.DotNetBar.ItemPanel ipMain;
		private DevComponents.DotNetBar.ButtonItem butGeneral;
		private DevComponents.DotNetBar.ButtonItem butFilePatterns;
		private DevComponents.DotNetBar.ButtonItem butArchiving;
		/// <summary>
		/// Page container holding the nine pages. ValidPage validates only its ActivePage before a
		/// switch.
		/// </summary>
		private AdvancedPages pgsMain;
		private AdvancedPage pgGeneral;
		private AdvancedTextBox txtDescription;
		private AdvancedLabel labDescription;
		private AdvancedCheckBox chkEnabled;
		private AdvancedButton butChooseLeftLocation;
		private AdvancedButton butChooseRightLocation;
		private DevComponents.DotNetBar.ButtonItem butTimeStamps;
		private AdvancedPage pgArchiving;
		private AdvancedPage pgFilePatterns;
		private AdvancedPage pgTimeStamps;
		private AdvancedButton butChooseSyncLogic;
		private AdvancedLabel labFolderExcludePatterns;
		private AdvancedLabel labFileExcludePatterns;
		private AdvancedLabel labFolderIncludePatterns;
		private AdvancedLabel labFileIncludePatterns;
		private AdvancedLabel advancedLabel1;
		private AdvancedTextBox txtFolderExcludePatterns;
		private AdvancedTextBox txtFileExcludePatterns;
		private AdvancedTextBox txtFolderIncludePatterns;
		private AdvancedTextBox txtFileIncludePatterns;
		private AdvancedLabel advancedLabel2;
		private AdvancedLabel advancedLabel3;
		private AdvancedLabel advancedLabel4;
		private AdvancedCheckBox chkAllowAnHourDifference;
		private AdvancedLabel labSecondsDifferent;
		private AdvancedLabel labAllowFileModificationStampsToBe;
		/// <summary>
		/// Designer range is 0 to 100 seconds. SaveSettings truncates the decimal value to int.
		/// </summary>
		private AdvancedNumericUpDown neAllowSecondsDifference;
		private AdvancedLabel advancedLabel5;
		private DevComponents.DotNetBar.ButtonItem butVerify;
		private AdvancedPage pgVerify;
		private AdvancedCheckBox chkVerifyAfterCopy;
		private AdvancedLabel advancedLabel6;
		private AdvancedLabel labArchiveBaseFolder;
		private AdvancedDirEdit deArchiveBaseDir;
		private AdvancedCheckBox chkArchivingOn;
		private AdvancedLabel advancedLabel7;
		private AdvancedLabel advancedLabel8;
		private AdvancedLabel labDefBaseFolder;
		private AdvancedLabel labDefaultBaseFolderLab;
		private AdvancedButton butHelp;
		private AdvancedCheckBox chkIncludeSystemItems;
		private AdvancedCheckBox chkIncludeHiddenItems;
		private AdvancedCheckBox chkOnlyItemsReadyForArchiving;
		private DevComponents.DotNetBar.ButtonItem butDateRange;
		private AdvancedPage pgDateRange;
		private AdvancedCheckBox chkDateRangeRelative;
		private AdvancedLabel labOrSpecificDateRange;
		private AdvancedLabel labRelativeDateRange;
		/// <summary>
		/// SelectedIndex is cast directly to and from TimePeriodType, so the position of each item
		/// must match that enum's numeric values.
		/// </summary>
		private AdvancedComboBox cmbDateRangeType;
		/// <summary>
		/// Designer range is 1 to 1000, so a stored DateRangeNo must lie in that range when
		/// LoadSettings assigns it.
		/// </summary>
		private AdvancedNumericUpDown numDateRangeNo;
		private AdvancedDateTimeEdit dteDateRangeEndDate;
		private AdvancedCheckBox chkDateRangeEnd;
		private AdvancedDateTimeEdit dteDateRangeStartDate;
		private AdvancedCheckBox chkDateRangeStart;
		private AdvancedLabel labAgo;
		private DevComponents.DotNetBar.ButtonItem butTransforms;
		private AdvancedPage pgTransforms;
		/// <summary>
		/// Flat tree of the working copy's transforms. GetChildren supplies its rows and
		/// GetCellData its cells, and its selection feeds SelectedTransform.
		/// </summary>
		private TORTALIX.WinTree.AdvancedVirtualTree vtTransforms;
		private Column tcSequence;
		private Column tcTransformer;
		private Column tcActionLeftToRight;
		private Column tcActionRightToLeft;
		private AdvancedLabel labPrimaryTransformDirection;
		private AdvancedButton butTransformMoveDown;
		private AdvancedButton butTransformMoveUp;
		private AdvancedButton butTransformDelete;
		private AdvancedButton butTransformEdit;
		private AdvancedButton butTransformAdd;
		private AdvancedPictureBox pbTransformDirection;
		private AdvancedLabel labTransformSequence;
		private AdvancedLabel advancedLabel10;
		private AdvancedLabel advancedLabel9;
		private AdvancedLabel advancedLabel11;
		private AdvancedButton butTransformTest;
		private DevComponents.DotNetBar.ButtonItem butInfectionDetection;
		private AdvancedPage pgInfectionDetection;
		private AdvancedLabel advancedLabel12;
		/// <summary>
		/// Percentage threshold with a designer range of 1 to 100.
		/// </summary>
		private AdvancedNumericUpDown numDetectInfectedFilesPercentChanged;
		/// <summary>
		/// Minimum file count with a designer range of 1 to 1,000,000.
		/// </summary>
		private AdvancedNumericUpDown numDetectInfectedFilesMinCount;
		private AdvancedCheckBox chkDetectInfectedFiles;
		private AdvancedLabel advancedLabel14;
		private AdvancedLabel advancedLabel13;
		private AdvancedLabel advancedLabel15;
		private AdvancedButton butAddFile;
		private AdvancedCheckBox chkDetectInfectedFilesControl;
		private AdvancedLabel advancedLabel18;
		/// <summary>
		/// Flat tree of the working copy's infection-detection control files. Its selection feeds
		/// SelectedControlFile and the enabled state of Delete.
		/// </summary>
		private TORTALIX.WinTree.AdvancedVirtualTree vtControlFiles;
		private Column tcSide;
		private Column tcFilename;
		private Column tcSize;
		private Column tcChecksum;
		private AdvancedButton butDeleteFile;
		private AdvancedButton butUpdateFiles;
		private DevComponents.DotNetBar.ButtonItem butSpecialAttention;
		private AdvancedPage pgSpecialAttention;
		private AdvancedLabel advancedLabel16;
		private AdvancedButton butHelpPatternTesterEx;
		private AdvancedButton butHelpPatternTester;
		private AdvancedLabel advancedLabel17;
		private AdvancedLabel labIncludePatterns;
		private AdvancedTextBox txtSpecialAttentionExcludePatterns;
		private AdvancedTextBox txtSpecialAttentionIncludePatterns;
		private AdvancedTextBox txtSpecialAttentionFiles;
		private AdvancedLabel advancedLabel19;
		#endregion

		#region Construction and Destruction
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public SyncPairForm(SyncPair SyncPair, bool NewSetup, string LeftPath, string RightPath)
			{
		
			// Arguments are only stored here. Nothing reads them until OnShown calls LoadSettings,
			// so the caller can finish preparing the pair after construction.
			_SyncPair = SyncPair;
			_NewSetup = NewSetup;
			_LeftPath = LeftPath;
			_RightPath = RightPath;
			InitializeComponent();
			//
			//Set the help topic.
			//
			HelpTopicId = 35;
			//
			//Is the sync pair null?
			//
			if (SyncPair == null)
				{
				// The check runs after the controls are built. Every later method dereferences
				// SyncPair without testing for null, so it must be caught here.
				throw new Exception("Calling code must create sync pair.");
				}
			}
		#endregion

		#region Event Handling
		/// <summary>
		///  Override to load the data and set the options.
		/// </summary>
		protected override void OnShown(
			EventArgs e)
			{
			//
			//call the base method.
			//
			base.OnShown(e);
			//
			//Load the settings.
			//
			LoadSettings();
			//
			//set options
			//
			SetOptions();
			}
		#endregion

		#region Public Properties
		/// <summary>
		/// Returns the edited sync pair.
		/// </summary>
		public SyncPair SyncPair
			{
			get
				{
				// Returns the object the caller passed in. After OK it may share its location,
				// logic, transform and control-file objects with the working copy, because
				// SaveSettings hands those over by reference.
				return _SyncPair;
				}
			}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Override to deal with setting page options.
		/// </summary>
		protected override void OnSetOptions()
			{
			//
			//call the base method.
			//
			base.OnSetOptions();
			//
			//locations
			//
			bool LocationsSet = _DummySyncPair.LeftSyncLocation.Path != string.Empty && _DummySyncPair.RightSyncLocation.Path != string.Empty;
			//
			//sync logic
			//
			butChooseSyncLogic.Enabled = LocationsSet;
			//
			//archiving
			//
			chkArchivingOn.Enabled = labArchiveBaseFolder.Enabled = deArchiveBaseDir.Enabled =
					SyncPair.Project.ArchivingOn;
			//
			//transforms
			//
			butTransformEdit.Enabled =
			butTransformDelete.Enabled = SelectedTransform != null;
			//
			//move up
			//
			butTransformMoveUp.Enabled = SelectedTransform != null && _DummySyncPair.SyncTransforms.IndexOf(SelectedTransform) > 0;
			//
			//move down
			//
			butTransformMoveDown.Enabled = SelectedTransform != null && _DummySyncPair.SyncTransforms.IndexOf(SelectedTransform) < _DummySyncPair.SyncTransforms.Count - 1;
			//
			//infection control file
			//
			butDeleteFile.Enabled = SelectedControlFile != null;
			// Update is enabled only while the working copy holds at least one control file. Move
			// Up and Move Down above are driven by list position; for example, with three
			// transforms and the third selected, IndexOf gives 2, so Up is on (2 > 0) and Down is
			// off (2 < 2 fails).
			butUpdateFiles.Enabled = _DummySyncPair.InfectionDetectionControlFiles.Count > 0;
			}
		#endregion

		#region Private Methods
		/// <summary>
		/// Loads tbe initial values.
		/// </summary>
		private void LoadSettings()
			{
			//
			//locations
			//
			_DummySyncPair.LeftSyncLocation = (SyncLocation)SyncPair.LeftSyncLocation.Clone();
			// Each side gets its own clone, so SyncLocationForm and the image dialogs change these
			// objects rather than the caller's.
			_DummySyncPair.RightSyncLocation = (SyncLocation)SyncPair.RightSyncLocation.Clone();
			//
			_DummySyncPair.SyncLogic = (SyncLogic)SyncPair.SyncLogic.Clone();
			//
			//transforms
			//
			foreach (SyncTransform SyncTransform in SyncPair.SyncTransforms)
				{
				// Transforms are cloned one by one into the working list, so TransformForm edits
				// and list reordering stay in the working copy until SaveSettings.
				_DummySyncPair.SyncTransforms.Add((SyncTransform)SyncTransform.Clone());
				}
			// The direction is copied as a value. RefreshTranformsDisplay throws unless it is
			// LeftToRight or RightToLeft.
			_DummySyncPair.SyncTransforms.SequenceDirection = SyncPair.SyncTransforms.SequenceDirection;
			//
			//infection detection control files
			//
			foreach (InfectionDetectionControlFile InfectionDetectionControlFile in SyncPair.InfectionDetectionControlFiles)
				{
				// Control files are cloned the same way, so Update and Add work on copies.
				_DummySyncPair.InfectionDetectionControlFiles.Add((InfectionDetectionControlFile)InfectionDetectionControlFile.Clone());
				}
			//
			_DummySyncPair.Changed = false; //Change flag rest by clones.
			//
			//update locations are specified
			//
			if (_LeftPath != string.Empty)
				{
				// The file system class is set before the path, replacing whatever file system the
				// cloned location had. An empty _LeftPath leaves the cloned location as it was.
				_DummySyncPair.LeftSyncLocation.FileSystemClass = typeof(FileSystemWindows);
				_DummySyncPair.LeftSyncLocation.Path = _LeftPath;
				}
			if (_RightPath != string.Empty)
				{
				// Mirrors the left case, for the right path.
				_DummySyncPair.RightSyncLocation.FileSystemClass = typeof(FileSystemWindows);
				_DummySyncPair.RightSyncLocation.Path = _RightPath;
				}
			//
			//set the display sync pair.
			//
			SyncPairDisplay.SyncPair = _DummySyncPair;
			//
			//General
			//
			txtDescription.Text = SyncPair.Description;
			// The General, Verify, File Patterns, Date Range and Time Stamps controls are filled
			// from the passed pair and its logic, not from the working copy. The working logic
			// only reaches the File Patterns controls after ChooseSyncLogic.
			chkEnabled.Checked = SyncPair.Enabled;
			//
			//Verify
			//
			chkVerifyAfterCopy.Checked = SyncPair.SyncLogic.VerifyAfterCopy;
			//
			//File patterns
			//
			txtFileIncludePatterns.Lines = SyncPair.SyncLogic.FileIncludePatterns;
			// String arrays map one pattern per text-box line. SaveSettings and ChooseSyncLogic
			// read them back through Lines the same way.
			txtFileExcludePatterns.Lines = SyncPair.SyncLogic.FileExcludePatterns;
			txtFolderIncludePatterns.Lines = SyncPair.SyncLogic.FolderIncludePatterns;
			txtFolderExcludePatterns.Lines = SyncPair.SyncLogic.FolderExcludePatterns;
			chkIncludeHiddenItems.Checked = SyncPair.SyncLogic.IncludeHiddenFiles;
			chkIncludeSystemItems.Checked = SyncPair.SyncLogic.IncludeSystemFiles;
			chkOnlyItemsReadyForArchiving.Checked = SyncPair.SyncLogic.OnlyItemsReadyForArchiving;
			//
			//Date range
			//
			chkDateRangeRelative.Checked = SyncPair.SyncLogic.DateRangeRelative;
			numDateRangeNo.Value = SyncPair.SyncLogic.DateRangeNo;
			// The enum value is used directly as a list index, so a value of 3 selects the fourth
			// item.
			cmbDateRangeType.SelectedIndex = (int)SyncPair.SyncLogic.DateRangeType;
			//
			chkDateRangeStart.Checked = SyncPair.SyncLogic.DateRangeStart;
			// The picker receives the stored date even when its check box is clear, so the date
			// survives a save unless the picker is emptied.
			dteDateRangeStartDate.Value = SyncPair.SyncLogic.DateRangeStartDate;
			//
			chkDateRangeEnd.Checked = SyncPair.SyncLogic.DateRangeEnd;
			dteDateRangeEndDate.Value = SyncPair.SyncLogic.DateRangeEndDate;
			//
			//Time Stamps
			//
			chkAllowAnHourDifference.Checked = SyncPair.SyncLogic.AllowAnHourDifference;
			// A stored value must lie in the control's 0 to 100 range.
			neAllowSecondsDifference.Value = SyncPair.SyncLogic.AllowSecondsDifference;
			//
			//archiving
			//
			chkArchivingOn.Checked = SyncPair.ArchivingOn;
			//
			//The default base dir is either the project's or the global options.
			//
			if(SyncPair.Project.ArchiveBaseDir != string.Empty)
				{
				// The label is display only and is never saved. Only the pair's own folder in
				// deArchiveBaseDir is written back.
				labDefBaseFolder.Text = SyncPair.Project.ArchiveBaseDir;
				}
			else
				{
				labDefBaseFolder.Text = TORTALIX.ArchiveCommon.ArchiveCommonOptionsStore.Options.ArchiveBaseDir;
				}
			// The pair-specific archive folder. SaveSettings writes back whatever text the control
			// holds, including an empty string.
			deArchiveBaseDir.Text = SyncPair.ArchiveBaseDir;
			//
			//Transforms
			//
			vtTransforms.DataSource = _DummySyncPair.SyncTransforms;
			// The tree is bound to the working list before the refresh. The refresh then draws the
			// direction arrow, sets the sequence label and finishes with SetOptions.
			RefreshTranformsDisplay();
			//
			//Infection Detection.
			//
			chkDetectInfectedFiles.Checked = SyncPair.DetectInfectedFiles;
			// Values must fall within the designer ranges of 1 to 1,000,000 and 1 to 100.
			numDetectInfectedFilesMinCount.Value = SyncPair.DetectInfectedFilesMinCount;
			numDetectInfectedFilesPercentChanged.Value = SyncPair.DetectInfectedFilesPercentChanged;
			chkDetectInfectedFilesControl.Checked = SyncPair.DetectInfectedFilesControl;
			vtControlFiles.DataSource = SyncPair.InfectionDetectionControlFiles;
			//
			//special attention
			//
			txtSpecialAttentionIncludePatterns.Text = SyncPair.SpecialAttentionIncludePatterns;
			txtSpecialAttentionExcludePatterns.Text = SyncPair.SpecialAttentionExcludePatterns;
			// Special-attention fields are kept as whole multi-line strings, unlike the file
			// patterns, which travel as line arrays.
			txtSpecialAttentionFiles.Text = SyncPair.SpecialAttentionFiles;
			}

		/// <summary>
		/// Saves the setting values.
		/// </summary>
		private void SaveSettings()
			{
			//
			//locations
			//
			if (_DummySyncPair.Changed)
				{
				// The working copy's objects are handed over by reference rather than cloned
				// again. From here on the pair and the working copy share these locations, the
				// logic and the transform and control-file objects.
				SyncPair.LeftSyncLocation = _DummySyncPair.LeftSyncLocation;
				SyncPair.RightSyncLocation = _DummySyncPair.RightSyncLocation;
				//
				//set the location to use the cache on entry if required.
				//
				if (SyncPair.LeftSyncLocation.UseCacheByDefault)
					{
					// A location flagged UseCacheByDefault is switched to use the cache. A
					// location without that flag keeps its existing UseCache value.
					SyncPair.LeftSyncLocation.UseCache = true;
					}
				if (SyncPair.RightSyncLocation.UseCacheByDefault)
					{
					SyncPair.RightSyncLocation.UseCache = true;
					}
				//
				//sync logic
				//
				SyncPair.SyncLogic = _DummySyncPair.SyncLogic;
				//
				//transforms
				//
				SyncPair.SyncTransforms.Clear();
				// The pair's list is cleared and refilled in the working order. That order is the
				// sequence shown as 1, 2, 3 in the tree.
				foreach (SyncTransform SyncTransform in _DummySyncPair.SyncTransforms)
					{
					SyncPair.SyncTransforms.Add(SyncTransform);
					}
				// The direction is copied after the list is rebuilt, so both order and direction
				// come from the working copy.
				SyncPair.SyncTransforms.SequenceDirection = _DummySyncPair.SyncTransforms.SequenceDirection;
				//
				//infection detection control files
				//
				SyncPair.InfectionDetectionControlFiles.Clear();
				// Control files are replaced the same way, including any that Update removed or
				// re-measured.
				foreach (InfectionDetectionControlFile InfectionDetectionControlFile in _DummySyncPair.InfectionDetectionControlFiles)
					{
					SyncPair.InfectionDetectionControlFiles.Add(InfectionDetectionControlFile);
					}
				}
			//
			//General
			//
			SyncPair.Description = txtDescription.Text;
			// From here on, values come straight from the controls and are written whether or not
			// the change flag was set. Description, enable state and the options below are
			// therefore saved even when no location or logic was touched.
			SyncPair.Enabled = chkEnabled.Checked;
			//
			//verify
			//
			SyncPair.SyncLogic.VerifyAfterCopy = chkVerifyAfterCopy.Checked;
			//
			//file patterns
			//
			SyncPair.SyncLogic.FileIncludePatterns = txtFileIncludePatterns.Lines;
			// These writes go to SyncPair.SyncLogic. That is the working copy's logic object if
			// the block above ran, and the pair's own logic otherwise.
			SyncPair.SyncLogic.FileExcludePatterns = txtFileExcludePatterns.Lines;
			SyncPair.SyncLogic.FolderIncludePatterns = txtFolderIncludePatterns.Lines;
			SyncPair.SyncLogic.FolderExcludePatterns = txtFolderExcludePatterns.Lines;
			SyncPair.SyncLogic.IncludeHiddenFiles = chkIncludeHiddenItems.Checked;
			SyncPair.SyncLogic.IncludeSystemFiles = chkIncludeSystemItems.Checked;
			SyncPair.SyncLogic.OnlyItemsReadyForArchiving = chkOnlyItemsReadyForArchiving.Checked;
			//
			//date range
			//
			SyncPair.SyncLogic.DateRangeRelative = chkDateRangeRelative.Checked;
			SyncPair.SyncLogic.DateRangeNo = (int)numDateRangeNo.Value;
			// The combo position is converted back to the enum, the reverse of the cast in
			// LoadSettings.
			SyncPair.SyncLogic.DateRangeType = (TimePeriodType)cmbDateRangeType.SelectedIndex;

			SyncPair.SyncLogic.DateRangeStart = chkDateRangeStart.Checked;
			// A date is written only when the picker holds one. An empty picker leaves the stored
			// date unchanged, while the Start flag on the line above is still saved.
			if(dteDateRangeStartDate.Value.HasValue)
				{
				SyncPair.SyncLogic.DateRangeStartDate = dteDateRangeStartDate.Value.Value;
				}
			SyncPair.SyncLogic.DateRangeEnd = chkDateRangeEnd.Checked;
			if(dteDateRangeEndDate.Value.HasValue)
				{
				// The end date follows the same rule: it is kept unchanged when the picker is
				// empty.
				SyncPair.SyncLogic.DateRangeEndDate = dteDateRangeEndDate.Value.Value;
				}
			//
			//Time Stamps
			//
			SyncPair.SyncLogic.AllowAnHourDifference = chkAllowAnHourDifference.Checked;
			// Decimal values from the numeric controls are truncated to int.
			SyncPair.SyncLogic.AllowSecondsDifference = (int)neAllowSecondsDifference.Value;
			//
			//Archiving
			//
			SyncPair.ArchivingOn = chkArchivingOn.Checked;
			// An empty text is stored as an empty folder. The label on the Archiving page shows
			// the project or global default.
			SyncPair.ArchiveBaseDir = deArchiveBaseDir.Text;
			//
			//Infection Detection
			//
			SyncPair.DetectInfectedFiles = chkDetectInfectedFiles.Checked;
			SyncPair.DetectInfectedFilesMinCount = (int)numDetectInfectedFilesMinCount.Value;
			SyncPair.DetectInfectedFilesPercentChanged = (int)numDetectInfectedFilesPercentChanged.Value;
			// The control-system flag is saved separately from the control-file list, which the
			// change-flag block above handles.
			SyncPair.DetectInfectedFilesControl = chkDetectInfectedFilesControl.Checked;
			//
			//special attention
			//
			SyncPair.SpecialAttentionIncludePatterns = txtSpecialAttentionIncludePatterns.Text;
			SyncPair.SpecialAttentionExcludePatterns = txtSpecialAttentionExcludePatterns.Text;
			// Stored as the raw multi-line text of each box.
			SyncPair.SpecialAttentionFiles = txtSpecialAttentionFiles.Text;
			}
		/// <summary>
		/// Invokes a dialog so the user 
		/// can choose the left dir.
		/// </summary>
		/// <returns>True if a location was set.</returns>
		private bool ChooseLeftLocation()
			{
			//
			//set up dialog
			//
			SyncLocationForm SyncLocationForm = new SyncLocationForm();
			// The working copy's left location object is passed to the dialog. Only an OK result
			// leads to the redraw and option refresh below.
			SyncLocationForm.SyncLocation = _DummySyncPair.LeftSyncLocation;
			SyncLocationForm.LeftSide = true;
			//
			//show dialog
			//
			if (SyncLocationForm.ShowDialog() != DialogResult.OK)
				{
				// Any result other than OK returns false. Accept ignores the value and returns
				// either way.
				return(false);
				}
			//
			//Refresh the display and set options to refresh buttons.
			//
			SyncPairDisplay.Invalidate();
			// Invalidate redraws the pair display from the working copy. SetOptions re-tests
			// whether both paths are set, which controls the Choose Sync Logic button.
			SetOptions();
			return(true);
			}

		/// <summary>
		/// Invokes a dialog so the user 
		/// can choose the right dir.
		/// </summary>
		/// <returns>True if a location was set.</returns>
		private bool ChooseRightLocation()
			{
			//
			//set up dialog
			//
			SyncLocationForm SyncLocationForm = new SyncLocationForm();
			// Same flow as ChooseLeftLocation, but for the right working location, with the dialog
			// told it edits the right side.
			SyncLocationForm.SyncLocation = _DummySyncPair.RightSyncLocation;
			SyncLocationForm.RightSide = true;
			//
			//show dialog
			//
			if (SyncLocationForm.ShowDialog() != DialogResult.OK)
				{
				return(false);
				}
			//
			//Refresh the display and set options to refresh buttons.
			//
			SyncPairDisplay.Invalidate();
			// Redraws and refreshes button states so a newly set right path can enable Choose Sync
			// Logic.
			SetOptions();
			return(true);
			}

		/// <summary>
		/// Wired to the Choose Left Folder button. The success result is not used.
		/// </summary>
		private void butChooseLeftLocation_Click(
			object sender,
			EventArgs e)
			{
			//
			//Invoke a dialog so the user can choose the left dir.
			//
			ChooseLeftLocation();
			}

		//
		//Event handler for the right dir browse
		//
		private void butChooseRightLocation_Click(
			object sender,
			EventArgs e)
			{
			//
			//Invoke a dialog so the user can choose the right dir.
			//
			ChooseRightLocation();
			}

		/// <summary>
		/// The OK button has no DialogResult of its own, unlike Cancel, so the form stays open
		/// until Accept sets DialogResult after every check passes.
		/// </summary>
		private void butOk_Click(
			object sender,
			EventArgs e)
			{
			//
			//validate
			//
			Accept();
			}

		/// <summary>
		/// Accepts the edits if the settings are valid.
		/// </summary>
		private void Accept()
			{
			//
			//Are the locations set up?
			//
			if (_DummySyncPair.LeftSyncLocation.Path == string.Empty)
				{
				//
				//Raise an error message.
				//
				Prompt.Error("Before editing the sync pair settings, the folders that are synchronized need to be defined. The current left hand folder is invalid.");
				//
				//Invoke a dialog so the user can choose the left dir.
				//
				ChooseLeftLocation();
				// After the error and the location dialog, Accept stops without re-checking. The
				// user must press OK again, and every check then runs from the start.
				return;
				}
			// Reached only when the left path is set, so at most one missing side is reported per
			// press.
			if (_DummySyncPair.RightSyncLocation.Path == string.Empty)
				{
				//
				//Raise an error message.
				//
				Prompt.Error("Before editing the sync pair settings, the folders that are synchronized need to be defined. The current right hand folder is invalid.");
				//
				//Invoke a dialog so the user can choose the right dir.
				//
				ChooseRightLocation();
				return;
				}
			//
			//check that the locations are distinct
			//
			if(_DummySyncPair.LeftSyncLocation.FileSystem.UniqueLocation.ToLower() == _DummySyncPair.RightSyncLocation.FileSystem.UniqueLocation.ToLower())
				{
				//
				//Raise an error message.
				//
				Prompt.Error("You cannot sync a folder with itself.");
				// Both sides' UniqueLocation values are compared lower-cased. For example,
				// "C:\Data" and "c:\data" count as the same folder and are refused.
				return;
				}
			//
			//check that if the sync directions are set that the locations are both set up
			//
			if(_DummySyncPair.SyncLogic.SyncDirection == SyncDirectionType.Both || _DummySyncPair.SyncLogic.SyncDirection == SyncDirectionType.LeftToRight)
				{
				// Both and LeftToRight each require the left-to-right capability. A pair set to
				// Both passes only if this check and the right-to-left one below both succeed.
				if(!_DummySyncPair.CanSyncInDirection(SyncDirectionType.LeftToRight))
					{
					//
					//Raise an error message.
					//
					Prompt.Error("You cannot sync from left to right because the required file system is not properly set up.");
					return;
					}
				}
			if(_DummySyncPair.SyncLogic.SyncDirection == SyncDirectionType.Both || _DummySyncPair.SyncLogic.SyncDirection == SyncDirectionType.RightToLeft)
				{
				// Both and RightToLeft require the reverse capability, checked the same way.
				if(!_DummySyncPair.CanSyncInDirection(SyncDirectionType.RightToLeft))
					{
					//
					//Raise an error message.
					//
					Prompt.Error("You cannot sync from right to left because the required file system is not properly set up.");
					return;
					}
				}
			//
			//Confirm the editted settings.
			//
			if (!ValidControls())
				{
				// Control validation runs only after the location checks pass. A failure returns
				// with the form still open and nothing saved.
				return;
				}
			//
			//Check the file locations for validity.
			//
			AppStatus.BusyOn("Checking file locations.");
			// BusyOff sits in finally, so the busy state clears even if CheckStatus throws. An
			// exception still leaves Accept before SaveSettings, so nothing is saved.
			try
				{
				// Location status is checked only when the working copy is flagged as changed.
				// Unchanged locations are not re-examined.
				if (_DummySyncPair.Changed)
					{
					_DummySyncPair.LeftSyncLocation.CheckStatus();
					_DummySyncPair.RightSyncLocation.CheckStatus();
					}
				}
			finally
				{
				AppStatus.BusyOff();
				}
			//
			//save the settings
			//
			SaveSettings();
			//
			//Close the form.
			//
			this.DialogResult = DialogResult.OK;
			}
		//
		//Unchecks all buttons.
		//
		private void UnCheckButtons()
			{
			// Items in the panel that are not ButtonItems are skipped by the as-cast.
			foreach(DevComponents.DotNetBar.BaseItem BaseItem in ipMain.Items)
				{
				DevComponents.DotNetBar.ButtonItem ButtonItem = BaseItem as DevComponents.DotNetBar.ButtonItem;
				if(ButtonItem != null)
					{
					ButtonItem.Checked = false;
					}
				}
			}
		//
		//Checks the user as validated the page.
		//
		private bool ValidPage()
			{
			// Validates only the controls on the active page. A page switch is refused while that
			// page holds an invalid entry.
			return(ValidControls(pgsMain.ActivePage));
			}

		//
		//event handling for the general button click
		//
		private void butGeneral_Click(
			object sender,
			EventArgs e)
			{
			//
			//if busy then quit
			//
			if (AppStatus.Busy)
				{
				// While the application is busy the click is ignored. The eight other page
				// handlers below follow the same order: busy test, validation, uncheck all, check
				// own button, activate page.
				return;
				}
			//
			//validate the current page
			//
			if (!ValidPage())
				{
				// On failed validation the current button stays checked and the current page stays
				// active.
				return;
				}
			//
			//unselect the buttons
			//
			UnCheckButtons();
			//
			//select the button and activate the tab
			//
			butGeneral.Checked = true;
			pgGeneral.Activate();
			}
		//
		//event handling for the time stamps button click
		//
		private void butTimeStamps_Click(
			object sender,
			EventArgs e)
			{
			//
			//if busy then quit
			//
			if (AppStatus.Busy)
				{
				return;
				}
			//
			//validate the current page
			//
			if (!ValidPage())
				{
				return;
				}
			//
			//unselect the buttons
			//
			UnCheckButtons();
			//
			//select the button and activate the tab
			//
			butTimeStamps.Checked = true;
			// Checking the button before activating the page keeps the panel and the page
			// container in step.
			pgTimeStamps.Activate();
			}
		//
		//event handling for the verify button click
		//
		private void butVerify_Click(
			object sender,
			EventArgs e)
			{
			//
			//if busy then quit
			//
			if (AppStatus.Busy)
				{
				return;
				}
			//
			//validate the current page
			//
			if (!ValidPage())
				{
				return;
				}
			//
			//unselect the buttons
			//
			UnCheckButtons();
			//
			//select the button and activate the tab
			//
			butVerify.Checked = true;
			pgVerify.Activate();
			}
		//
		//event handling for the file patterns button click
		//
		private void butFilePatterns_Click(
			object sender,
			EventArgs e)
			{
			//
			//if busy then quit
			//
			if (AppStatus.Busy)
				{
				return;
				}
			//
			//validate the current page
			//
			if (!ValidPage())
				{
				return;
				}
			//
			//unselect the buttons
			//
			UnCheckButtons();
			//
			//select the button and activate the tab
			//
			butFilePatterns.Checked = true;
			// Shows the patterns that SaveSettings reads back through the text boxes' Lines.
			pgFilePatterns.Activate();
			}
		//
		//event handling for the date range button click
		//
		private void butDateRange_Click(
			object sender,
			EventArgs e)
			{
			//
			//if busy then quit
			//
			if (AppStatus.Busy)
				{
				return;
				}
			//
			//validate the current page
			//
			if (!ValidPage())
				{
				return;
				}
			//
			//unselect the buttons
			//
			UnCheckButtons();
			//
			//select the button and activate the tab
			//
			butDateRange.Checked = true;
			// The Date Range page's check boxes are kept mutually exclusive by the CheckedChanged
			// handlers further down.
			pgDateRange.Activate();
			}
		//
		//event handling for the archiving button click
		//
		private void butArchiving_Click(
			object sender,
			EventArgs e)
			{
			//
			//if busy then quit
			//
			if (AppStatus.Busy)
				{
				return;
				}
			//
			//validate the current page
			//
			if (!ValidPage())
				{
				return;
				}
			//
			//unselect the buttons
			//
			UnCheckButtons();
			//
			//select the button and activate the tab
			//
			butArchiving.Checked = true;
			// Archiving controls here are enabled or disabled by OnSetOptions from the project's
			// ArchivingOn value.
			pgArchiving.Activate();
			}
		//
		//event handling for the transform button click
		//
		private void butTransforms_Click(
			object sender,
			EventArgs e)
			{
			//
			//if busy then quit
			//
			if (AppStatus.Busy)
				{
				return;
				}
			//
			//validate the current page
			//
			if (!ValidPage())
				{
				return;
				}
			//
			//unselect the buttons
			//
			UnCheckButtons();
			//
			//select the button and activate the tab
			//
			butTransforms.Checked = true;
			// Transform buttons on this page depend on SelectedTransform, which SetOptions
			// re-reads.
			pgTransforms.Activate();
			}
		//
		//event handling for the infection detection button click
		//
		private void butInfectionDetection_Click(
			object sender,
			EventArgs e)
			{
			//
			//if busy then quit
			//
			if (AppStatus.Busy)
				{
				return;
				}
			//
			//validate the current page
			//
			if (!ValidPage())
				{
				return;
				}
			//
			//unselect the buttons
			//
			UnCheckButtons();
			//
			//select the button and activate the tab
			//
			butInfectionDetection.Checked = true;
			// The control-file tree on this page is fed from the working copy's list.
			pgInfectionDetection.Activate();
			}
		//
		//event handling for the special attention button click
		//
		private void butSpecialAttention_Click(
			object sender,
			EventArgs e)
			{
			//
			//if busy then quit
			//
			if (AppStatus.Busy)
				{
				return;
				}
			//
			//validate the current page
			//
			if (!ValidPage())
				{
				return;
				}
			//
			//unselect the buttons
			//
			UnCheckButtons();
			//
			//select the button and activate the tab
			//
			butSpecialAttention.Checked = true;
			// The page is activated before the module check, so it appears even if the check shows
			// an error. The check's result is not used here.
			pgSpecialAttention.Activate();
			//
			//is the page allowed?
			//
			ModulesUI.SpecialAttentionAllowedOrShowError();
			}
		//
		//Raises the sync logic form.
		//
		private bool ChooseSyncLogic()
			{
			//
			//get the editted values for file and folder patterns and date range that may be used
			//
			_DummySyncPair.SyncLogic.FileIncludePatterns = txtFileIncludePatterns.Lines;
			// The File Patterns page's current values are pushed into the working logic first, so
			// SyncLogicForm sees unsaved edits made on that page.
			_DummySyncPair.SyncLogic.FileExcludePatterns = txtFileExcludePatterns.Lines;
			_DummySyncPair.SyncLogic.FolderIncludePatterns = txtFolderIncludePatterns.Lines;
			_DummySyncPair.SyncLogic.FolderExcludePatterns = txtFolderExcludePatterns.Lines;
			_DummySyncPair.SyncLogic.IncludeHiddenFiles = chkIncludeHiddenItems.Checked;
			_DummySyncPair.SyncLogic.IncludeSystemFiles = chkIncludeSystemItems.Checked;
			_DummySyncPair.SyncLogic.OnlyItemsReadyForArchiving = chkOnlyItemsReadyForArchiving.Checked;
			//
			//create a form
			//
			using (SyncLogicForm SyncLogicForm = new SyncLogicForm())
				{
				//
				//set the sync pair in the form and show it.
				//
				SyncLogicForm.SyncPair = _DummySyncPair;
				// The dialog receives the whole working copy. Its SyncLogic result replaces the
				// working logic only on OK.
				if (SyncLogicForm.ShowDialog() != DialogResult.OK)
					{
					// On Cancel the text boxes are not refreshed and keep the values just pushed
					// into the working logic.
					return (false);
					}
				//
				//set new logic and update display
				//
				_DummySyncPair.SyncLogic = SyncLogicForm.SyncLogic;
				// Redraws the pair display, which shows the logic.
				SyncPairDisplay.Invalidate();
				}
			//
			//refresh the display of the file and folder patterns and date range
			//
			txtFileIncludePatterns.Lines = _DummySyncPair.SyncLogic.FileIncludePatterns;
			// Reading back from the new logic makes pattern and attribute edits made inside
			// SyncLogicForm appear on the File Patterns page.
			txtFileExcludePatterns.Lines = _DummySyncPair.SyncLogic.FileExcludePatterns;
			txtFolderIncludePatterns.Lines = _DummySyncPair.SyncLogic.FolderIncludePatterns;
			txtFolderExcludePatterns.Lines = _DummySyncPair.SyncLogic.FolderExcludePatterns;
			chkIncludeHiddenItems.Checked = _DummySyncPair.SyncLogic.IncludeHiddenFiles;
			chkIncludeSystemItems.Checked = _DummySyncPair.SyncLogic.IncludeSystemFiles;
			chkOnlyItemsReadyForArchiving.Checked = _DummySyncPair.SyncLogic.OnlyItemsReadyForArchiving;
			//
			//return success
			//
			return(true);
			}
		/// <summary>
		/// Invokes the dialog so the user 
		/// can choose the logic.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void butChooseSyncLogic_Click(
			object sender,
			EventArgs e)
			{
			//
			//create a form
			//
			ChooseSyncLogic();
			}

		/// <summary>
		/// Raised when the left image of the pair display is clicked. The chosen image type is
		/// stored on the working left location only on OK.
		/// </summary>
		private void SyncPairDisplay_LeftImageClick(
			object sender,
			EventArgs e)
			{
			//
			//create a form
			//
			LocationImageForm LocationImageForm = new LocationImageForm(true);
			// Pre-selects the location's current image type, so OK without a change keeps it.
			LocationImageForm.ImageType = _DummySyncPair.LeftSyncLocation.ImageType;
			if (LocationImageForm.ShowDialog() != DialogResult.OK)
				{
				return;
				}
			//
			//get and display choice
			//
			_DummySyncPair.LeftSyncLocation.ImageType = LocationImageForm.ImageType;
			SyncPairDisplay.Invalidate();
			}

		/// <summary>
		/// Right-image counterpart. The dialog is built with false instead of true, and the result
		/// goes to the working right location.
		/// </summary>
		private void SyncPairDisplay_RightImageClick(
			object sender,
			EventArgs e)
			{
			//
			//create a form
			//
			LocationImageForm LocationImageForm = new LocationImageForm(false);
			LocationImageForm.ImageType = _DummySyncPair.RightSyncLocation.ImageType;
			if (LocationImageForm.ShowDialog() != DialogResult.OK)
				{
				return;
				}
			//
			//get and display choice
			//
			_DummySyncPair.RightSyncLocation.ImageType = LocationImageForm.ImageType;
			SyncPairDisplay.Invalidate();
			}

		private void butHelp_Click(
			object sender,
			EventArgs e)
			{
			// Uses the topic number set in the constructor.
			HelpTools.ShowTopic(this, HelpTopicId);
			}

		#region Date Ranges

		/// <summary>
		/// Keeps the relative and the fixed date ranges exclusive: checking Relative clears Start
		/// and End.
		/// </summary>
		private void chkDateRangeRelative_CheckedChanged(
			object sender,
			EventArgs e)
			{
			//
			//if relative is checked, then uncheck start and end
			//
			if (chkDateRangeRelative.Checked)
				{
				// Clearing Start and End fires their handlers, but each acts only when its own box
				// becomes checked, so nothing cascades. For example, with Start ticked, ticking
				// Relative clears Start and Start's handler does nothing.
				chkDateRangeStart.Checked = false;
				chkDateRangeEnd.Checked = false;
				}
			}

		private void chkDateRangeStart_CheckedChanged(
			object sender,
			EventArgs e)
			{
			//
			//if start is checked then uncheck relative
			//
			if (chkDateRangeStart.Checked)
				{
				// Checking a fixed start clears the relative option. End is left as it was.
				chkDateRangeRelative.Checked = false;
				}
			}

		private void chkDateRangeEnd_CheckedChanged(
			object sender,
			EventArgs e)
			{
			//
			//if end is checked, then uncheck relative
			//
			if (chkDateRangeEnd.Checked)
				{
				// Checking a fixed end clears the relative option. Start is left as it was.
				chkDateRangeRelative.Checked = false;
				}
			}
		#endregion

		#region Transforms
		/// <summary>
		/// Refresh the display after an edit
		/// </summary>
		internal void RefreshTranformsDisplay()
			{
			//
			//refresh the display
			//
			SyncPairDisplay.Invalidate();
			//
			//show the sequence label
			//
			switch (_DummySyncPair.SyncTransforms.SequenceDirection)
				{
				// Only the two single directions are valid here. Both, or any other value, reaches
				// the default and throws.
				case SyncDirectionType.LeftToRight:
					pbTransformDirection.Image = Properties.Resources.ArrowSyncRight;
					break;
				case SyncDirectionType.RightToLeft:
					pbTransformDirection.Image = Properties.Resources.ArrowSyncLeft;
					break;
				default:
					throw (new Exception("Invalid sequence direction."));
				}
			//
			//show the sequence info
			//
			System.Text.StringBuilder SequenceDesc = new System.Text.StringBuilder();
			// Counts the transforms from 1 in list order to build the sequence text.
			int i = 0;
			foreach (SyncTransform SyncTransform in _DummySyncPair.SyncTransforms)
				{
				i++;
				if (_DummySyncPair.SyncTransforms.SequenceDirection == SyncDirectionType.LeftToRight)
					{
					// LeftToRight appends and RightToLeft prepends. Three transforms give "1 -> 2
					// -> 3 -> " or "3 -> 2 -> 1 -> ".
					SequenceDesc.Append(i.ToString() + " -> ");
					}
				else
					{
					SequenceDesc.Insert(0, i.ToString() + " -> ");
					}
				}
			//
			//shorten the test
			//
			if (SequenceDesc.Length > 0)
				{
				// Removes the last three characters, so "1 -> 2 -> 3 -> " becomes "1 -> 2 -> 3 ".
				// With no transforms the builder is empty and the label is cleared.
				SequenceDesc.Length -= 3;
				}
			//
			//show the text
			//
			labTransformSequence.Text = SequenceDesc.ToString();
			//
			//update the display
			//
			vtTransforms.UpdateRows();
			//
			//update the buttons
			//
			SetOptions();
			}
		/// <summary>
		/// Returns the focused transform.
		/// </summary>
		private SyncTransform FocusedTransform
			{
			get
				{
				// The focus row can differ from the selection. This property reads the focus row
				// and returns null when there is none.
				if (vtTransforms.FocusRow == null)
					{
					return (null);
					}
				else
					{
					return ((SyncTransform)(vtTransforms.FocusRow.Item));
					}
				}
			}
		/// <summary>
		/// Allows setting of the selected transform.
		/// </summary>
		internal SyncTransform SelectedTransform
			{
			get
				{
				// Null when nothing is selected. OnSetOptions relies on that to disable Edit,
				// Delete and both move buttons.
				return ((SyncTransform)vtTransforms.SelectedItem);
				}
			set
				{
				// Setting it selects the given transform's row in the tree.
				vtTransforms.SelectedItem = value;
				}
			}

		private void vtTransforms_CellDoubleClick(
			object sender,
			EventArgs e)
			{
			//
			//exit if app busy
			//
			if (AppStatus.Busy)
				{
				// A double-click while busy is ignored. Otherwise the selected transform is edited
				// as if Edit were pressed.
				return;
				}
			//
			//edit
			//
			EditTransform();
			}

		/// <summary>
		/// Raised by the tree's delete request. It goes through the same confirmation as the Delete
		/// button.
		/// </summary>
		private void vtTransforms_DeleteItem(
			object sender,
			EventArgs e)
			{
			//
			//delete
			//
			DeleteTransform();
			}

		/// <summary>
		/// Entering the tree refreshes button states so they match its current selection.
		/// </summary>
		private void vtTransforms_Enter(
			object sender,
			EventArgs e)
			{
			//
			//set options
			//
			SetOptions();
			}

		private void vtTransforms_GetCellData(
			object sender,
			GetCellDataEventArgs e)
			{
			//
			//get item
			//
			SyncTransform SyncTransform = (SyncTransform)e.Row.Item;
			//
			//sequence
			//
			if (e.Column == tcSequence)
				{
				// Shows the 1-based list position, so the first transform shows 1. It is computed
				// per cell, so rows renumber after a move once UpdateRows runs.
				e.CellData.Value = _DummySyncPair.SyncTransforms.IndexOf(SyncTransform) + 1;
				return;
				}
			//
			//transformer description
			//
			if (e.Column == tcTransformer)
				{
				// The column shows the transformer's description.
				e.CellData.Value = SyncTransform.SyncTransformer.Description;
				return;
				}
			//
			//action left to right
			//
			if (e.Column == tcActionLeftToRight)
				{
				// The same transform describes its action once for each direction, filling the two
				// action columns.
				e.CellData.Value = SyncTransform.ActionDescription(SyncDirectionType.LeftToRight);
				return;
				}
			//
			//action right to left
			//
			if (e.Column == tcActionRightToLeft)
				{
				e.CellData.Value = SyncTransform.ActionDescription(SyncDirectionType.RightToLeft);
				return;
				}
			}

		private void vtTransforms_GetChildren(
			object sender,
			GetChildrenEventArgs e)
			{
			//
			//exit if not the root node.
			//
			if (e.Row.Level != 0)
				{
				// Only the hidden root row (level 0) has children, so the transforms form a flat
				// list with no nested rows.
				return;
				}
			//
			//get the transforms
			//
			e.Children = _DummySyncPair.SyncTransforms;
			}

		/// <summary>
		/// Left empty, so rows use the tree's default appearance.
		/// </summary>
		private void vtTransforms_GetRowData(
			object sender,
			GetRowDataEventArgs e)
			{
			}

		/// <summary>
		/// Each selection change refreshes the button states.
		/// </summary>
		private void vtTransforms_SelectionChanged(
			object sender,
			EventArgs e)
			{
			//
			//set the options
			//
			SetOptions();
			}

		private void butTransformTest_Click(
			object sender,
			EventArgs e)
			{
			// The instructions are shown before the file dialog, so the user knows which file to
			// pick.
			Prompt.Info("First select a test file that corresponds to one of the locations involved in the transform sequences. Then the test file will be transformed as it needs to be for a synchronization and the result will be shown.", true);
			//
			//set up the test file dialog
			//
			OpenFileDialog OpenFileDialog = new OpenFileDialog()
				{
				Title = "Select the test file",
				Filter = "All Files (*.*)|*.*",
				};
			//
			//get the file
			//
			if (OpenFileDialog.ShowDialog() != DialogResult.OK)
				{
				// Cancelling the file dialog ends the test without running it.
				return;
				}
			//
			//test the transforms
			//
			string TransformsString;
			// Test returns success or failure and fills TransformsString either way. The text is
			// shown under whichever message applies.
			if (_DummySyncPair.SyncTransforms.Test(OpenFileDialog.FileName, out TransformsString))
				{
				Prompt.Info("Test transform successful." + Environment.NewLine + Environment.NewLine + TransformsString);
				}
			else
				{
				Prompt.Error("Test transform not successful." + Environment.NewLine + Environment.NewLine + TransformsString);
				}
			}
		/// <summary>
		/// Wired to Add; the work is done in AddTransform.
		/// </summary>
		private void butTransformAdd_Click(
			object sender,
			EventArgs e)
			{
			//
			//add a transform
			//
			AddTransform();
			}
		private void butTransformEdit_Click(
			object sender,
			EventArgs e)
			{
			//
			//edit
			//
			EditTransform();
			}
		private void butTransformDelete_Click(
			object sender,
			EventArgs e)
			{
			//
			//delete
			//
			DeleteTransform();
			}
		private void butTransformMoveUp_Click(
			object sender,
			EventArgs e)
			{
			//
			//move the transform
			//
			MoveTransformUp();
			}
		private void butTransformMoveDown_Click(
			object sender,
			EventArgs e)
			{
			//
			//move the transform
			//
			MoveTransformDown();
			}
		/// <summary>
		/// Adds a transform to the end of the sequence.
		/// </summary>
		private void AddTransform()
			{
			//
			//check that we have transforms available
			//
			if (!ModulesUI.TransformsAllowedOrShowError())
				{
				// The module check runs before the type dialog. EditTransform repeats it.
				return;
				}
			SyncTransform SyncTransform;
			//
			//select the type of transformer
			//
			using (SelectTransformForm SelectTransformForm = new SelectTransformForm())
				{
				if (SelectTransformForm.ShowDialog() != DialogResult.OK)
					{
					return;
					}
				//
				//create a new transform of the type selected.
				//
				SyncTransform = new SyncTransform();
				// The new transform receives only its transformer class here. All other settings
				// come from TransformForm.
				SyncTransform.SyncTransformerClass = SelectTransformForm.SelectedTransformType;
				}
			//
			//edit
			//
			if (!EditTransform(SyncTransform))
				{
				// The transform is added to the working list only after the edit dialog returns
				// OK. Cancelling discards the new object.
				return;
				}
			//
			//add
			//
			_DummySyncPair.SyncTransforms.Add(SyncTransform);
			//
			//Update the display.
			//
			RefreshTranformsDisplay();
			}

		/// <summary>
		/// Edits the passed in transform, after checking that 
		/// transforms are avaiable for use.
		/// Note: The passed in transform is referenced and so
		/// the dialog can modify it.
		/// </summary>
		private bool EditTransform(SyncTransform SyncTransform)
			{
			//
			//check that we have transforms available
			//
			if (!ModulesUI.TransformsAllowedOrShowError())
				{
				// The availability check also guards edits of existing transforms, so an edit is
				// refused when transforms are not allowed.
				return (false);
				}
			//
			//invoke a dialog to edit the transform
			//create a form
			//
			using (TransformForm TransformForm = new TransformForm())
				{
				//
				//set the sync pair
				//
				TransformForm.SyncPair = _DummySyncPair;
				//
				//and the transform to edit
				//
				TransformForm.SyncTransform = SyncTransform;
				//
				//show it
				//
				if (TransformForm.ShowDialog() != DialogResult.OK)
					{
					// Cancel returns false without a refresh. Changes the dialog may already have
					// made to the passed object are not undone here.
					return (false);
					}
				}
			//
			//refresh
			//
			RefreshTranformsDisplay();
			//
			//success
			//
			return(true);
			}
		/// <summary>
		/// Edits the selected transform.
		/// </summary>
		private void EditTransform()
			{
			//
			//edit the selected transform
			//
			EditTransform(SelectedTransform);
			}
		/// <summary>
		/// Deletes the selected transform.
		/// </summary>
		private void DeleteTransform()
			{
			//
			//confirm delete
			//
			if (!Prompt.Confirm("Are you sure you want to delete the (" + SelectedTransform.SyncTransformer.Description + ") transform?"))
				{
				return;
				}
			//
			//delete the transform
			//
			_DummySyncPair.SyncTransforms.Remove(SelectedTransform);
			//
			//refresh
			//
			RefreshTranformsDisplay();
			}
		/// <summary>
		/// Moves the selected transform.
		/// </summary>
		private void MoveTransformUp()
			{
			//
			//move the selected transform up
			//
			SyncTransform TransformToMove = SelectedTransform;
			// Move Up is enabled only when the index is above 0, so Index - 1 is never negative.
			// For example, index 2 of three is removed and reinserted at 1, swapping it with its
			// predecessor.
			int Index = _DummySyncPair.SyncTransforms.IndexOf(TransformToMove);
			_DummySyncPair.SyncTransforms.RemoveAt(Index);
			_DummySyncPair.SyncTransforms.Insert(Index - 1, TransformToMove);
			//
			//refresh
			//
			RefreshTranformsDisplay();
			}
		/// <summary>
		/// Moves the selected transform.
		/// </summary>
		private void MoveTransformDown()
			{
			//
			//move the selected transform down
			//
			SyncTransform TransformToMove = SelectedTransform;
			// Move Down is enabled only when the index is below Count - 1. For example, index 1 of
			// three is removed, leaving two, and inserted at 2, which is the end.
			int Index = _DummySyncPair.SyncTransforms.IndexOf(TransformToMove);
			_DummySyncPair.SyncTransforms.RemoveAt(Index);
			_DummySyncPair.SyncTransforms.Insert(Index + 1, TransformToMove);
			//
			//refresh
			//
			RefreshTranformsDisplay();
			}

		/// <summary>
		/// Clicking the direction arrow reverses the transform sequence direction.
		/// </summary>
		private void pbTransformDirection_Click(
			object sender,
			EventArgs e)
			{
			//
			//swap, but first check not busy
			//
			if (AppStatus.Busy)
				{
				return;
				}
			// The swap runs only when not busy, then refreshes the arrow, label and buttons.
			SwapTransformDirection();
			}

		/// <summary>
		/// Reverses the direction of the transform sequence.
		/// </summary>
		private void SwapTransformDirection()
			{
			//
			//swap
			//
			if (_DummySyncPair.SyncTransforms.SequenceDirection == SyncDirectionType.LeftToRight)
				{
				// Any value other than LeftToRight becomes LeftToRight. This keeps the direction
				// within the two values RefreshTranformsDisplay accepts.
				_DummySyncPair.SyncTransforms.SequenceDirection = SyncDirectionType.RightToLeft;
				}
			else
				{
				_DummySyncPair.SyncTransforms.SequenceDirection = SyncDirectionType.LeftToRight;
				}
			//
			//refresh
			//
			RefreshTranformsDisplay();
			}

		#endregion

		#region Infection Detection
		/// <summary>
		/// Called after every change to the control-file list, so the tree and the Delete and
		/// Update buttons stay current.
		/// </summary>
		internal void RefreshControlFilesDisplay()
			{
			//
			//update the display
			//
			vtControlFiles.UpdateRows();
			//
			//update the buttons
			//
			SetOptions();
			}

		/// <summary>
		/// Adds one control-file record for each file chosen in the file selector, which is given
		/// the working copy.
		/// </summary>
		private void butAddFile_Click(
			object sender,
			EventArgs e)
			{
			//
			//invoke the file selector for files to be chosen.
			//
			using (FileSelectorForm FileSelectorForm = new FileSelectorForm(_DummySyncPair))
				{
				// Cancelling the selector adds nothing.
				if (FileSelectorForm.ShowDialog() != DialogResult.OK)
					{
					return;
					}
				//
				//deal with each file.
				//
				foreach (DualDirectoryListItem DirectoryListItem in FileSelectorForm.SelectedFiles)
					{
					//
					//create a record
					//
					InfectionDetectionControlFile InfectionDetectionControlFile = new InfectionDetectionControlFile();
					// The name is the selected relative folder joined with the item's name on the
					// pair's primary side, stored relative to the location root. The checksum
					// paths below join the location path back on.
					InfectionDetectionControlFile.FileName = FileTools.CombinePath(FileSelectorForm.SelectedRelativeCombinedDirPath, DirectoryListItem.GetFileName(SyncPair.PrimaryFileNameSide));
					//
					InfectionDetectionControlFile.Side = DirectoryListItem.Side;
					// A file present on both sides must be pinned to one. The side dialog refuses
					// Both.
					if (InfectionDetectionControlFile.Side == Side.Both)
						{
						using (SideForm SideForm = new SideForm())
							{
							SideForm.Prompt = "Select the side:";
							SideForm.LeftPath = FileTools.CombinePath(FileSelectorForm.SelectedRelativeCombinedDirPath, DirectoryListItem.LeftFileName);
							SideForm.RightPath = FileTools.CombinePath(FileSelectorForm.SelectedRelativeCombinedDirPath, DirectoryListItem.RightFileName);
							SideForm.AllowBoth = false;
							if(SideForm.ShowDialog() != DialogResult.OK)
								{
								// Cancelling the side choice leaves the whole handler. Files
								// already added earlier in this loop stay in the list.
								return;
								}
							InfectionDetectionControlFile.Side = SideForm.SideSelected;
							}
						}
					//
					//File size and checksum
					//
					switch (InfectionDetectionControlFile.Side)
						{
						// Only Left and Right set size and checksum. Any other side leaves both at
						// their defaults.
						case Side.Left:
							InfectionDetectionControlFile.FileSize = DirectoryListItem.LeftSize;
							// The checksum is read through the working copy's location, so a
							// location just changed in this dialog is the one read.
							InfectionDetectionControlFile.FileCrc32 = _DummySyncPair.LeftSyncLocation.FileSystem.GetFileCrc32(FileTools.CombinePath(_DummySyncPair.LeftSyncLocation.Path, InfectionDetectionControlFile.FileName));
							break;
						case Side.Right:
							InfectionDetectionControlFile.FileSize = DirectoryListItem.RightSize;
							// Right-side counterpart: size from the listing, checksum read through
							// the working right location's file system.
							InfectionDetectionControlFile.FileCrc32 = _DummySyncPair.RightSyncLocation.FileSystem.GetFileCrc32(FileTools.CombinePath(_DummySyncPair.RightSyncLocation.Path, InfectionDetectionControlFile.FileName));
							break;
						}
					//
					//add it to the list
					//
					_DummySyncPair.InfectionDetectionControlFiles.Add(InfectionDetectionControlFile);
					//
					//refresh display
					//
					RefreshControlFilesDisplay();
					}
				}
			}

		private void vtControlFiles_DeleteItem(
			object sender,
			EventArgs e)
			{
			//
			//delete
			//
			DeleteControlFile();
			}
		/// <summary>
		/// Returns the focused item.
		/// </summary>
		private InfectionDetectionControlFile FocusedControlFile
			{
			// Reads the focus row, null when there is none; the selection can differ from it.
			get
				{
				if (vtControlFiles.FocusRow == null)
					{
					return (null);
					}
				else
					{
					return ((InfectionDetectionControlFile)(vtControlFiles.FocusRow.Item));
					}
				}
			}
		/// <summary>
		/// Allows setting of the selected item (rather than the focused item).
		/// </summary>
		internal InfectionDetectionControlFile SelectedControlFile
			{
			get
				{
				// Null when nothing is selected. OnSetOptions enables Delete only when it is not
				// null.
				return ((InfectionDetectionControlFile)vtControlFiles.SelectedItem);
				}
			set
				{
				vtControlFiles.SelectedItem = value;
				}
			}
		private void vtControlFiles_GetCellData(
			object sender,
			GetCellDataEventArgs e)
			{
			//
			//get item
			//
			InfectionDetectionControlFile InfectionDetectionControlFile = (InfectionDetectionControlFile)e.Row.Item;
			//
			//side
			//
			if (e.Column == tcSide)
				{
				// Side is shown as its enum value. Size goes through BytesToDispStr, and the
				// checksum is shown as the raw number.
				e.CellData.Value = InfectionDetectionControlFile.Side;
				return;
				}
			//
			//path
			//
			if (e.Column == tcFilename)
				{
				e.CellData.Value = InfectionDetectionControlFile.FileName;
				return;
				}
			//
			//file size
			//
			if (e.Column == tcSize)
				{
				e.CellData.Value = FileTools.BytesToDispStr(InfectionDetectionControlFile.FileSize);
				return;
				}
			//
			//checksum
			//
			if (e.Column == tcChecksum)
				{
				e.CellData.Value = InfectionDetectionControlFile.FileCrc32;
				return;
				}
			}

		private void vtControlFiles_GetChildren(
			object sender,
			GetChildrenEventArgs e)
			{
			//
			//exit if not the root node.
			//
			if (e.Row.Level != 0)
				{
				// Only the hidden root has children, so control files appear as a flat list.
				return;
				}
			//
			//get the control files
			//
			e.Children = _DummySyncPair.InfectionDetectionControlFiles;
			}
		/// <summary>
		/// Left empty, so rows use the tree's default appearance.
		/// </summary>
		private void vtControlFiles_GetRowData(
			object sender,
			GetRowDataEventArgs e)
			{
			}

		/// <summary>
		/// Each selection change refreshes the button states.
		/// </summary>
		private void vtControlFiles_SelectionChanged(
			object sender,
			EventArgs e)
			{
			//
			//update buttons
			//
			SetOptions();
			}

		private void butDeleteFile_Click(
			object sender,
			EventArgs e)
			{
			//
			//delete
			//
			DeleteControlFile();
			}

		/// <summary>
		/// Re-reads the size and checksum of every control file from the working locations and
		/// removes missing files if the user agrees.
		/// </summary>
		private void butUpdateFiles_Click(
			object sender,
			EventArgs e)
			{
			//
			//confirm
			//
			if (!Prompt.Confirm("Are you sure you want to update the files?"))
				{
				// Declining the confirmation changes nothing.
				return;
				}
			//
			//collect the names of the adjusted files
			//
			System.Text.StringBuilder Updates = new System.Text.StringBuilder();
			//
			//update each file
			//
			foreach (InfectionDetectionControlFile InfectionDetectionControlFile in new List<InfectionDetectionControlFile>(_DummySyncPair.InfectionDetectionControlFiles))
				{
				//
				//update file size and start crc32
				//
				FileInfoCache FileInfo = null;
				// The checksum stays 0 while a file is missing. The loop walks a copy of the list,
				// so removing an entry from the working list inside it does not disturb the
				// iteration.
				uint FileCrc32 = 0;
				// A side other than Left or Right leaves FileInfo null, so such entries go down
				// the missing-file branch.
				switch (InfectionDetectionControlFile.Side)
					{
					case Side.Left:
						FileInfo = _DummySyncPair.LeftSyncLocation.FileSystem.TryGetFileInfo(FileTools.CombinePath(_DummySyncPair.LeftSyncLocation.Path, InfectionDetectionControlFile.FileName));
						if(FileInfo != null)
							{
							// Existence is tested and the checksum is read on the working
							// location.
							FileCrc32 = _DummySyncPair.LeftSyncLocation.FileSystem.GetFileCrc32(FileTools.CombinePath(_DummySyncPair.LeftSyncLocation.Path, InfectionDetectionControlFile.FileName));
							}
						break;
					case Side.Right:
						FileInfo = _DummySyncPair.RightSyncLocation.FileSystem.TryGetFileInfo(FileTools.CombinePath(_DummySyncPair.RightSyncLocation.Path, InfectionDetectionControlFile.FileName));
						if(FileInfo != null)
							{
							FileCrc32 = _DummySyncPair.RightSyncLocation.FileSystem.GetFileCrc32(FileTools.CombinePath(_DummySyncPair.RightSyncLocation.Path, InfectionDetectionControlFile.FileName));
							}
						break;
					}
				//
				//check the file exists
				//if not then delete it.
				//
				if (FileInfo == null)
					{
					// The entry is removed only if the user agrees. Either way the loop moves on
					// without touching its stored size or checksum.
					if(Prompt.Confirm("The file (" + InfectionDetectionControlFile.FileName + ") no longer exists at this location. Should it be removed from the Infection Detection Control files.", false))
						{
						_DummySyncPair.InfectionDetectionControlFiles.Remove(InfectionDetectionControlFile);
						}
					continue;
					}
				//
				//otherwise the file is found and size and checksum adjusted
				//
				bool FileChanged = false;
				// Size and checksum are compared separately, and either difference marks the file
				// as adjusted. For example, an unchanged size with a new checksum still lists the
				// name.
				if(InfectionDetectionControlFile.FileSize != FileInfo.Size)
					{
					InfectionDetectionControlFile.FileSize = FileInfo.Size;
					FileChanged = true;
					}
				if(InfectionDetectionControlFile.FileCrc32 != FileCrc32)
					{
					InfectionDetectionControlFile.FileCrc32 = FileCrc32;
					FileChanged = true;
					}
				if (FileChanged)
					{
					// One file name per line in the summary shown once the loop ends.
					Updates.AppendLine(InfectionDetectionControlFile.FileName);
					}
				}
			//
			//refresh
			//
			RefreshControlFilesDisplay();
			//
			//inform user
			//
			if(Updates.Length > 0)
				{
				// Shown only when at least one stored size or checksum was replaced. Removed files
				// are not listed.
				Prompt.Info("The following files were found to require adjustments:\r\n" + Updates.ToString() + "\r\nAdjustments were automatically made so that future checks will be against the new requirements.");
				}
			else
				{
				Prompt.Info("No files required adjustments.");
				}
			}
		/// <summary>
		/// Deletes the selected control file.
		/// </summary>
		private void DeleteControlFile()
			{
			//
			//confirm delete
			//
			if (!Prompt.Confirm("Are you sure you want to delete the (" + SelectedControlFile.FileName + ") file from the Infection Detection Control files?"))
				{
				// Cancelling leaves the list unchanged. Otherwise the selected record is removed
				// from the working copy and the tree refreshed.
				return;
				}
			//
			//delete the control file
			//
			_DummySyncPair.InfectionDetectionControlFiles.Remove(SelectedControlFile);
			//
			//refresh
			//
			RefreshControlFilesDisplay();
			}
		#endregion

		#region Special Attention
		/// <summary>
		/// Help on using the include pattern tester.
		/// </summary>
		private void butHelpPatternTester_Click(
			object sender,
			EventArgs e)
			{
			//
			//invoke a form
			//
			using (PatternTesterForm PatternTesterForm = new PatternTesterForm())
				{
				//
				//set existing patterns
				//
				PatternTesterForm.Patterns = txtSpecialAttentionIncludePatterns.Text;
				// The same tester form serves both boxes. IsIncludePatterns tells it which kind it
				// is testing, and only OK writes the edited patterns back.
				PatternTesterForm.IsIncludePatterns = true;

				if (PatternTesterForm.ShowDialog() != DialogResult.OK)
					{
					return;
					}
				//
				//record changed
				//
				txtSpecialAttentionIncludePatterns.Text = PatternTesterForm.Patterns;
				}
			}
		/// <summary>
		/// Help on using the exclude pattern tester.
		/// </summary>
		private void butHelpPatternTesterEx_Click(
			object sender,
			EventArgs e)
			{
			//
			//invoke a form
			//
			using (PatternTesterForm PatternTesterForm = new PatternTesterForm())
				{
				//
				//set existing patterns
				//
				PatternTesterForm.Patterns = txtSpecialAttentionExcludePatterns.Text;
				// Exclude-pattern counterpart: the tester edits the exclude box's text and writes
				// it back only on OK.
				PatternTesterForm.IsIncludePatterns = false;

				if (PatternTesterForm.ShowDialog() != DialogResult.OK)
					{
					return;
					}
				//
				//record changed
				//
				txtSpecialAttentionExcludePatterns.Text = PatternTesterForm.Patterns;
				}
			}
		#endregion

		#endregion

		#region Windows Form Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
			{
			// Components are released only on the disposing path. The base class is always called.
			if (disposing && (components != null))
				{
				components.Dispose();
				}
			base.Dispose(disposing);
			}

		#region Designer Code
		/// <summary>
		/// Builds the layout, sets the numeric ranges used above and wires every event handler in
		/// this class. It registers nine panel buttons and nine pages, with General checked and
		/// active, and sets OK as the accept button and Cancel as the cancel button.
		/// </summary>
		private void InitializeComponent()
			{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncPairForm));
			this.butOk = new TORTALIX.WinControls.AdvancedButton();
			this.butCancel = new TORTALIX.WinControls.AdvancedButton();
			this.ipMain = new DevComponents.DotNetBar.ItemPanel();
			this.butGeneral = new DevComponents.DotNetBar.ButtonItem();
			this.butFilePatterns = new DevComponents.DotNetBar.ButtonItem();
			this.butDateRange = new DevComponents.DotNetBar.ButtonItem();
			this.butVerify = new DevComponents.DotNetBar.ButtonItem();
			this.butTimeStamps = new DevComponents.DotNetBar.ButtonItem();
			this.butArchiving = new DevComponents.DotNetBar.ButtonItem();
			this.butTransforms = new DevComponents.DotNetBar.ButtonItem();
			this.butInfectionDetection = new DevComponents.DotNetBar.ButtonItem();
			this.butSpecialAttention = new DevComponents.DotNetBar.ButtonItem();
			this.pgsMain = new TORTALIX.WinControls.AdvancedPages();
			this.pgGeneral = new TORTALIX.WinControls.AdvancedPage();
			this.advancedLabel3 = new TORTALIX.WinControls.AdvancedLabel();
			this.advancedLabel2 = new TORTALIX.WinControls.AdvancedLabel();
			this.chkEnabled = new TORTALIX.WinControls.AdvancedCheckBox();
			this.txtDescription = new TORTALIX.WinControls.AdvancedTextBox();
			this.labDescription = new TORTALIX.WinControls.AdvancedLabel();
			this.pgSpecialAttention = new TORTALIX.WinControls.AdvancedPage();
			this.txtSpecialAttentionFiles = new TORTALIX.WinControls.AdvancedTextBox();
			this.advancedLabel19 = new TORTALIX.WinControls.AdvancedLabel();
			this.butHelpPatternTesterEx = new TORTALIX.WinControls.AdvancedButton();
			this.butHelpPatternTester = new TORTALIX.WinControls.AdvancedButton();
			this.advancedLabel17 = new TORTALIX.WinControls.AdvancedLabel();
			this.labIncludePatterns = new TORTALIX.WinControls.AdvancedLabel();
			this.txtSpecialAttentionExcludePatterns = new TORTALIX.WinControls.AdvancedTextBox();
			this.txtSpecialAttentionIncludePatterns = new TORTALIX.WinControls.AdvancedTextBox();
			this.advancedLabel16 = new TORTALIX.WinControls.AdvancedLabel();
			this.pgInfectionDetection = new TORTALIX.WinControls.AdvancedPage();
			this.butUpdateFiles = new TORTALIX.WinControls.AdvancedButton();
			this.butDeleteFile = new TORTALIX.WinControls.AdvancedButton();
			this.vtControlFiles = new TORTALIX.WinTree.AdvancedVirtualTree();
			this.tcSide = new Infralution.Controls.VirtualTree.Column();
			this.tcFilename = new Infralution.Controls.VirtualTree.Column();
			this.tcSize = new Infralution.Controls.VirtualTree.Column();
			this.tcChecksum = new Infralution.Controls.VirtualTree.Column();
			this.butAddFile = new TORTALIX.WinControls.AdvancedButton();
			this.advancedLabel18 = new TORTALIX.WinControls.AdvancedLabel();
			this.chkDetectInfectedFilesControl = new TORTALIX.WinControls.AdvancedCheckBox();
			this.advancedLabel15 = new TORTALIX.WinControls.AdvancedLabel();
			this.advancedLabel14 = new TORTALIX.WinControls.AdvancedLabel();
			this.advancedLabel13 = new TORTALIX.WinControls.AdvancedLabel();
			this.numDetectInfectedFilesPercentChanged = new TORTALIX.WinControls.AdvancedNumericUpDown();
			this.numDetectInfectedFilesMinCount = new TORTALIX.WinControls.AdvancedNumericUpDown();
			this.chkDetectInfectedFiles = new TORTALIX.WinControls.AdvancedCheckBox();
			this.advancedLabel12 = new TORTALIX.WinControls.AdvancedLabel();
			this.pgTransforms = new TORTALIX.WinControls.AdvancedPage();
			this.butTransformTest = new TORTALIX.WinControls.AdvancedButton();
			this.advancedLabel11 = new TORTALIX.WinControls.AdvancedLabel();
			this.labTransformSequence = new TORTALIX.WinControls.AdvancedLabel();
			this.advancedLabel10 = new TORTALIX.WinControls.AdvancedLabel();
			this.advancedLabel9 = new TORTALIX.WinControls.AdvancedLabel();
			this.pbTransformDirection = new TORTALIX.WinControls.AdvancedPictureBox();
			this.butTransformMoveDown = new TORTALIX.WinControls.AdvancedButton();
			this.butTransformMoveUp = new TORTALIX.WinControls.AdvancedButton();
			this.butTransformDelete = new TORTALIX.WinControls.AdvancedButton();
			this.butTransformEdit = new TORTALIX.WinControls.AdvancedButton();
			this.butTransformAdd = new TORTALIX.WinControls.AdvancedButton();
			this.labPrimaryTransformDirection = new TORTALIX.WinControls.AdvancedLabel();
			this.vtTransforms = new TORTALIX.WinTree.AdvancedVirtualTree();
			this.tcSequence = new Infralution.Controls.VirtualTree.Column();
			this.tcTransformer = new Infralution.Controls.VirtualTree.Column();
			this.tcActionLeftToRight = new Infralution.Controls.VirtualTree.Column();
			this.tcActionRightToLeft = new Infralution.Controls.VirtualTree.Column();
			this.pgArchiving = new TORTALIX.WinControls.AdvancedPage();
			this.labDefBaseFolder = new TORTALIX.WinControls.AdvancedLabel();
			this.labDefaultBaseFolderLab = new TORTALIX.WinControls.AdvancedLabel();
			this.advancedLabel8 = new TORTALIX.WinControls.AdvancedLabel();
			this.advancedLabel7 = new TORTALIX.WinControls.AdvancedLabel();
			this.labArchiveBaseFolder = new TORTALIX.WinControls.AdvancedLabel();
			this.deArchiveBaseDir = new TORTALIX.WinControls.AdvancedDirEdit();
			this.chkArchivingOn = new TORTALIX.WinControls.AdvancedCheckBox();
			this.pgTimeStamps = new TORTALIX.WinControls.AdvancedPage();
			this.advancedLabel5 = new TORTALIX.WinControls.AdvancedLabel();
			this.neAllowSecondsDifference = new TORTALIX.WinControls.AdvancedNumericUpDown();
			this.labSecondsDifferent = new TORTALIX.WinControls.AdvancedLabel();
			this.labAllowFileModificationStampsToBe = new TORTALIX.WinControls.AdvancedLabel();
			this.chkAllowAnHourDifference = new TORTALIX.WinControls.AdvancedCheckBox();
			this.advancedLabel4 = new TORTALIX.WinControls.AdvancedLabel();
			this.pgFilePatterns = new TORTALIX.WinControls.AdvancedPage();
			this.chkOnlyItemsReadyForArchiving = new TORTALIX.WinControls.AdvancedCheckBox();
			this.chkIncludeSystemItems = new TORTALIX.WinControls.AdvancedCheckBox();
			this.chkIncludeHiddenItems = new TORTALIX.WinControls.AdvancedCheckBox();
			this.labFolderExcludePatterns = new TORTALIX.WinControls.AdvancedLabel();
			this.labFileExcludePatterns = new TORTALIX.WinControls.AdvancedLabel();
			this.labFolderIncludePatterns = new TORTALIX.WinControls.AdvancedLabel();
			this.labFileIncludePatterns = new TORTALIX.WinControls.AdvancedLabel();
			this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
			this.txtFolderExcludePatterns = new TORTALIX.WinControls.AdvancedTextBox();
			this.txtFileExcludePatterns = new TORTALIX.WinControls.AdvancedTextBox();
			this.txtFolderIncludePatterns = new TORTALIX.WinControls.AdvancedTextBox();
			this.txtFileIncludePatterns = new TORTALIX.WinControls.AdvancedTextBox();
			this.pgDateRange = new TORTALIX.WinControls.AdvancedPage();
			this.labAgo = new TORTALIX.WinControls.AdvancedLabel();
			this.dteDateRangeEndDate = new TORTALIX.WinControls.AdvancedDateTimeEdit();
			this.chkDateRangeEnd = new TORTALIX.WinControls.AdvancedCheckBox();
			this.dteDateRangeStartDate = new TORTALIX.WinControls.AdvancedDateTimeEdit();
			this.chkDateRangeStart = new TORTALIX.WinControls.AdvancedCheckBox();
			this.cmbDateRangeType = new TORTALIX.WinControls.AdvancedComboBox();
			this.numDateRangeNo = new TORTALIX.WinControls.AdvancedNumericUpDown();
			this.chkDateRangeRelative = new TORTALIX.WinControls.AdvancedCheckBox();
			this.labOrSpecificDateRange = new TORTALIX.WinControls.AdvancedLabel();
			this.labRelativeDateRange = new TORTALIX.WinControls.AdvancedLabel();
			this.pgVerify = new TORTALIX.WinControls.AdvancedPage();
			this.advancedLabel6 = new TORTALIX.WinControls.AdvancedLabel();
			this.chkVerifyAfterCopy = new TORTALIX.WinControls.AdvancedCheckBox();
			this.butChooseLeftLocation = new TORTALIX.WinControls.AdvancedButton();
			this.butChooseRightLocation = new TORTALIX.WinControls.AdvancedButton();
			this.butChooseSyncLogic = new TORTALIX.WinControls.AdvancedButton();
			this.butHelp = new TORTALIX.WinControls.AdvancedButton();
			this.SyncPairDisplay = new TorteNor.SyncPairDisplay();
			((System.ComponentModel.ISupportInitialize)(this.pgsMain)).BeginInit();
			this.pgsMain.SuspendLayout();
			this.pgGeneral.SuspendLayout();
			this.pgSpecialAttention.SuspendLayout();
			this.pgInfectionDetection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.vtControlFiles)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDetectInfectedFilesPercentChanged)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDetectInfectedFilesMinCount)).BeginInit();
			this.pgTransforms.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbTransformDirection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vtTransforms)).BeginInit();
			this.pgArchiving.SuspendLayout();
			this.pgTimeStamps.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.neAllowSecondsDifference)).BeginInit();
			this.pgFilePatterns.SuspendLayout();
			this.pgDateRange.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDateRangeNo)).BeginInit();
			this.pgVerify.SuspendLayout();
			this.SuspendLayout();
			// 
			// butOk
			// 
			this.butOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butOk.Location = new System.Drawing.Point(495, 483);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(75, 23);
			this.butOk.TabIndex = 6;
			this.butOk.Text = "&OK";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(576, 483);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 7;
			this.butCancel.Text = "&Cancel";
			// 
			// ipMain
			// 
			this.ipMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			// 
			// 
			// 
			this.ipMain.BackgroundStyle.BackColor = System.Drawing.Color.White;
			this.ipMain.BackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.ipMain.BackgroundStyle.BackColorGradientAngle = 90;
			this.ipMain.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.ipMain.BackgroundStyle.BorderBottomWidth = 1;
			this.ipMain.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
			this.ipMain.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.ipMain.BackgroundStyle.BorderLeftWidth = 1;
			this.ipMain.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.ipMain.BackgroundStyle.BorderRightWidth = 1;
			this.ipMain.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.ipMain.BackgroundStyle.BorderTopWidth = 1;
			this.ipMain.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ipMain.BackgroundStyle.PaddingBottom = 1;
			this.ipMain.BackgroundStyle.PaddingLeft = 1;
			this.ipMain.BackgroundStyle.PaddingRight = 1;
			this.ipMain.BackgroundStyle.PaddingTop = 1;
			this.ipMain.ContainerControlProcessDialogKey = true;
			this.ipMain.DragDropSupport = true;
			this.ipMain.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butGeneral,
            this.butFilePatterns,
            this.butDateRange,
            this.butVerify,
            this.butTimeStamps,
            this.butArchiving,
            this.butTransforms,
            this.butInfectionDetection,
            this.butSpecialAttention});
			this.ipMain.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.ipMain.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.ipMain.Location = new System.Drawing.Point(0, 135);
			this.ipMain.Name = "ipMain";
			this.ipMain.Size = new System.Drawing.Size(139, 335);
			this.ipMain.TabIndex = 15;
			this.ipMain.Text = "ipMain";
			// 
			// butGeneral
			// 
			this.butGeneral.Checked = true;
			this.butGeneral.Name = "butGeneral";
			this.butGeneral.Text = "General";
			this.butGeneral.Click += new System.EventHandler(this.butGeneral_Click);
			// 
			// butFilePatterns
			// 
			this.butFilePatterns.Name = "butFilePatterns";
			this.butFilePatterns.Text = "File Patterns";
			this.butFilePatterns.Click += new System.EventHandler(this.butFilePatterns_Click);
			// 
			// butDateRange
			// 
			this.butDateRange.Name = "butDateRange";
			this.butDateRange.Text = "Date Range";
			this.butDateRange.Click += new System.EventHandler(this.butDateRange_Click);
			// 
			// butVerify
			// 
			this.butVerify.Name = "butVerify";
			this.butVerify.Text = "Verify";
			this.butVerify.Click += new System.EventHandler(this.butVerify_Click);
			// 
			// butTimeStamps
			// 
			this.butTimeStamps.Name = "butTimeStamps";
			this.butTimeStamps.Text = "Time Stamps";
			this.butTimeStamps.Click += new System.EventHandler(this.butTimeStamps_Click);
			// 
			// butArchiving
			// 
			this.butArchiving.Name = "butArchiving";
			this.butArchiving.Text = "Archiving";
			this.butArchiving.Click += new System.EventHandler(this.butArchiving_Click);
			// 
			// butTransforms
			// 
			this.butTransforms.Name = "butTransforms";
			this.butTransforms.Text = "Transforms";
			this.butTransforms.Click += new System.EventHandler(this.butTransforms_Click);
			// 
			// butInfectionDetection
			// 
			this.butInfectionDetection.Name = "butInfectionDetection";
			this.butInfectionDetection.Text = "Infection Detection";
			this.butInfectionDetection.Click += new System.EventHandler(this.butInfectionDetection_Click);
			// 
			// butSpecialAttention
			// 
			this.butSpecialAttention.Name = "butSpecialAttention";
			this.butSpecialAttention.Text = "Special Attention";
			this.butSpecialAttention.Click += new System.EventHandler(this.butSpecialAttention_Click);
			// 
			// pgsMain
			// 
			this.pgsMain.ActivePage = this.pgGeneral;
			this.pgsMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pgsMain.BackColor = System.Drawing.SystemColors.Window;
			this.pgsMain.Controls.Add(this.pgSpecialAttention);
			this.pgsMain.Controls.Add(this.pgInfectionDetection);
			this.pgsMain.Controls.Add(this.pgTransforms);
			this.pgsMain.Controls.Add(this.pgArchiving);
			this.pgsMain.Controls.Add(this.pgTimeStamps);
			this.pgsMain.Controls.Add(this.pgGeneral);
			this.pgsMain.Controls.Add(this.pgFilePatterns);
			this.pgsMain.Controls.Add(this.pgDateRange);
			this.pgsMain.Controls.Add(this.pgVerify);
			this.pgsMain.DescriptionLabel = null;
			this.pgsMain.KeepHistory = true;
			this.pgsMain.Location = new System.Drawing.Point(140, 135);
			this.pgsMain.Name = "pgsMain";
			this.pgsMain.Pages.Add(this.pgGeneral);
			this.pgsMain.Pages.Add(this.pgFilePatterns);
			this.pgsMain.Pages.Add(this.pgDateRange);
			this.pgsMain.Pages.Add(this.pgVerify);
			this.pgsMain.Pages.Add(this.pgTimeStamps);
			this.pgsMain.Pages.Add(this.pgArchiving);
			this.pgsMain.Pages.Add(this.pgTransforms);
			this.pgsMain.Pages.Add(this.pgInfectionDetection);
			this.pgsMain.Pages.Add(this.pgSpecialAttention);
			this.pgsMain.Size = new System.Drawing.Size(604, 335);
			this.pgsMain.TabIndex = 16;
			this.pgsMain.TabStop = false;
			this.pgsMain.Text = "advancedPages1";
			this.pgsMain.TitleLabel = null;
			this.pgsMain.WizardBackButton = null;
			this.pgsMain.WizardNextButton = null;
			// 
			// pgGeneral
			// 
			this.pgGeneral.AdvancedImageButton = null;
			this.pgGeneral.Controls.Add(this.advancedLabel3);
			this.pgGeneral.Controls.Add(this.advancedLabel2);
			this.pgGeneral.Controls.Add(this.chkEnabled);
			this.pgGeneral.Controls.Add(this.txtDescription);
			this.pgGeneral.Controls.Add(this.labDescription);
			this.pgGeneral.Location = new System.Drawing.Point(0, 0);
			this.pgGeneral.Name = "pgGeneral";
			this.pgGeneral.Size = new System.Drawing.Size(604, 335);
			this.pgGeneral.TabIndex = 0;
			this.pgGeneral.ToolButton = null;
			// 
			// advancedLabel3
			// 
			this.advancedLabel3.Location = new System.Drawing.Point(11, 149);
			this.advancedLabel3.Name = "advancedLabel3";
			this.advancedLabel3.Size = new System.Drawing.Size(581, 36);
			this.advancedLabel3.TabIndex = 11;
			this.advancedLabel3.Text = "If the pair is enabled then when syncing it will be synced. You may wish to disab" +
    "le some sync pairs that require human intervention since these cannot be synced " +
    "or verified automatically.";
			// 
			// advancedLabel2
			// 
			this.advancedLabel2.Location = new System.Drawing.Point(11, 9);
			this.advancedLabel2.Name = "advancedLabel2";
			this.advancedLabel2.Size = new System.Drawing.Size(581, 36);
			this.advancedLabel2.TabIndex = 10;
			this.advancedLabel2.Text = "The description is helpful in identifying the pair to be synced and also in descr" +
    "ibing the folder behaviours.";
			// 
			// chkEnabled
			// 
			this.chkEnabled.AutoSize = true;
			this.chkEnabled.Location = new System.Drawing.Point(105, 188);
			this.chkEnabled.Name = "chkEnabled";
			this.chkEnabled.Size = new System.Drawing.Size(142, 17);
			this.chkEnabled.TabIndex = 1;
			this.chkEnabled.Text = "Enable when synchronizing";
			// 
			// txtDescription
			// 
			this.txtDescription.Location = new System.Drawing.Point(105, 66);
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Size = new System.Drawing.Size(487, 20);
			this.txtDescription.TabIndex = 0;
			// 
			// labDescription
			// 
			this.labDescription.AutoSize = true;
			this.labDescription.Location = new System.Drawing.Point(39, 70);
			this.labDescription.Name = "labDescription";
			this.labDescription.Size = new System.Drawing.Size(60, 13);
			this.labDescription.TabIndex = 1;
			this.labDescription.Text = "&Description";
			// 
			// pgSpecialAttention
			// 
			this.pgSpecialAttention.AdvancedImageButton = null;
			this.pgSpecialAttention.Controls.Add(this.txtSpecialAttentionFiles);
			this.pgSpecialAttention.Controls.Add(this.advancedLabel19);
			this.pgSpecialAttention.Controls.Add(this.butHelpPatternTesterEx);
			this.pgSpecialAttention.Controls.Add(this.butHelpPatternTester);
			this.pgSpecialAttention.Controls.Add(this.advancedLabel17);
			this.pgSpecialAttention.Controls.Add(this.labIncludePatterns);
			this.pgSpecialAttention.Controls.Add(this.txtSpecialAttentionExcludePatterns);
			this.pgSpecialAttention.Controls.Add(this.txtSpecialAttentionIncludePatterns);
			this.pgSpecialAttention.Controls.Add(this.advancedLabel16);
			this.pgSpecialAttention.Location = new System.Drawing.Point(0, 0);
			this.pgSpecialAttention.Name = "pgSpecialAttention";
			this.pgSpecialAttention.Size = new System.Drawing.Size(604, 335);
			this.pgSpecialAttention.TabIndex = 9;
			this.pgSpecialAttention.ToolButton = null;
			// 
			// txtSpecialAttentionFiles
			// 
			this.txtSpecialAttentionFiles.AcceptsReturn = true;
			this.txtSpecialAttentionFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtSpecialAttentionFiles.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtSpecialAttentionFiles.Location = new System.Drawing.Point(11, 247);
			this.txtSpecialAttentionFiles.Multiline = true;
			this.txtSpecialAttentionFiles.Name = "txtSpecialAttentionFiles";
			this.txtSpecialAttentionFiles.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtSpecialAttentionFiles.Size = new System.Drawing.Size(477, 85);
			this.txtSpecialAttentionFiles.TabIndex = 4;
			// 
			// advancedLabel19
			// 
			this.advancedLabel19.AutoSize = true;
			this.advancedLabel19.Location = new System.Drawing.Point(11, 229);
			this.advancedLabel19.Name = "advancedLabel19";
			this.advancedLabel19.Size = new System.Drawing.Size(546, 13);
			this.advancedLabel19.TabIndex = 22;
			this.advancedLabel19.Text = "The full path to files that require special attention when changed, one per line." +
    "";
			// 
			// butHelpPatternTesterEx
			// 
			this.butHelpPatternTesterEx.Location = new System.Drawing.Point(494, 165);
			this.butHelpPatternTesterEx.Name = "butHelpPatternTesterEx";
			this.butHelpPatternTesterEx.Size = new System.Drawing.Size(98, 53);
			this.butHelpPatternTesterEx.TabIndex = 3;
			this.butHelpPatternTesterEx.Text = "Pattern &Tester...";
			this.butHelpPatternTesterEx.Click += new System.EventHandler(this.butHelpPatternTesterEx_Click);
			// 
			// butHelpPatternTester
			// 
			this.butHelpPatternTester.Location = new System.Drawing.Point(494, 72);
			this.butHelpPatternTester.Name = "butHelpPatternTester";
			this.butHelpPatternTester.Size = new System.Drawing.Size(98, 53);
			this.butHelpPatternTester.TabIndex = 1;
			this.butHelpPatternTester.Text = "Pattern &Tester...";
			this.butHelpPatternTester.Click += new System.EventHandler(this.butHelpPatternTester_Click);
			// 
			// advancedLabel17
			// 
			this.advancedLabel17.AutoSize = true;
			this.advancedLabel17.Location = new System.Drawing.Point(11, 149);
			this.advancedLabel17.Name = "advancedLabel17";
			this.advancedLabel17.Size = new System.Drawing.Size(86, 13);
			this.advancedLabel17.TabIndex = 17;
			this.advancedLabel17.Text = "E&xclude Patterns";
			// 
			// labIncludePatterns
			// 
			this.labIncludePatterns.AutoSize = true;
			this.labIncludePatterns.Location = new System.Drawing.Point(11, 56);
			this.labIncludePatterns.Name = "labIncludePatterns";
			this.labIncludePatterns.Size = new System.Drawing.Size(83, 13);
			this.labIncludePatterns.TabIndex = 16;
			this.labIncludePatterns.Text = "I&nclude Patterns";
			// 
			// txtSpecialAttentionExcludePatterns
			// 
			this.txtSpecialAttentionExcludePatterns.AcceptsReturn = true;
			this.txtSpecialAttentionExcludePatterns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtSpecialAttentionExcludePatterns.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtSpecialAttentionExcludePatterns.Location = new System.Drawing.Point(11, 165);
			this.txtSpecialAttentionExcludePatterns.Multiline = true;
			this.txtSpecialAttentionExcludePatterns.Name = "txtSpecialAttentionExcludePatterns";
			this.txtSpecialAttentionExcludePatterns.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtSpecialAttentionExcludePatterns.Size = new System.Drawing.Size(477, 53);
			this.txtSpecialAttentionExcludePatterns.TabIndex = 2;
			// 
			// txtSpecialAttentionIncludePatterns
			// 
			this.txtSpecialAttentionIncludePatterns.AcceptsReturn = true;
			this.txtSpecialAttentionIncludePatterns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtSpecialAttentionIncludePatterns.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtSpecialAttentionIncludePatterns.Location = new System.Drawing.Point(11, 72);
			this.txtSpecialAttentionIncludePatterns.Multiline = true;
			this.txtSpecialAttentionIncludePatterns.Name = "txtSpecialAttentionIncludePatterns";
			this.txtSpecialAttentionIncludePatterns.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtSpecialAttentionIncludePatterns.Size = new System.Drawing.Size(477, 63);
			this.txtSpecialAttentionIncludePatterns.TabIndex = 0;
			// 
			// advancedLabel16
			// 
			this.advancedLabel16.Location = new System.Drawing.Point(11, 9);
			this.advancedLabel16.Name = "advancedLabel16";
			this.advancedLabel16.Size = new System.Drawing.Size(581, 48);
			this.advancedLabel16.TabIndex = 13;
			this.advancedLabel16.Text = resources.GetString("advancedLabel16.Text");
			// 
			// pgInfectionDetection
			// 
			this.pgInfectionDetection.AdvancedImageButton = null;
			this.pgInfectionDetection.Controls.Add(this.butUpdateFiles);
			this.pgInfectionDetection.Controls.Add(this.butDeleteFile);
			this.pgInfectionDetection.Controls.Add(this.vtControlFiles);
			this.pgInfectionDetection.Controls.Add(this.butAddFile);
			this.pgInfectionDetection.Controls.Add(this.advancedLabel18);
			this.pgInfectionDetection.Controls.Add(this.chkDetectInfectedFilesControl);
			this.pgInfectionDetection.Controls.Add(this.advancedLabel15);
			this.pgInfectionDetection.Controls.Add(this.advancedLabel14);
			this.pgInfectionDetection.Controls.Add(this.advancedLabel13);
			this.pgInfectionDetection.Controls.Add(this.numDetectInfectedFilesPercentChanged);
			this.pgInfectionDetection.Controls.Add(this.numDetectInfectedFilesMinCount);
			this.pgInfectionDetection.Controls.Add(this.chkDetectInfectedFiles);
			this.pgInfectionDetection.Controls.Add(this.advancedLabel12);
			this.pgInfectionDetection.Location = new System.Drawing.Point(0, 0);
			this.pgInfectionDetection.Name = "pgInfectionDetection";
			this.pgInfectionDetection.Size = new System.Drawing.Size(604, 335);
			this.pgInfectionDetection.TabIndex = 8;
			this.pgInfectionDetection.ToolButton = null;
			// 
			// butUpdateFiles
			// 
			this.butUpdateFiles.Location = new System.Drawing.Point(517, 286);
			this.butUpdateFiles.Name = "butUpdateFiles";
			this.butUpdateFiles.Size = new System.Drawing.Size(75, 23);
			this.butUpdateFiles.TabIndex = 29;
			this.butUpdateFiles.Text = "Update";
			this.butUpdateFiles.ToolTipText = "Updates the sizes and checksums in the files.";
			this.butUpdateFiles.Click += new System.EventHandler(this.butUpdateFiles_Click);
			// 
			// butDeleteFile
			// 
			this.butDeleteFile.Location = new System.Drawing.Point(517, 257);
			this.butDeleteFile.Name = "butDeleteFile";
			this.butDeleteFile.Size = new System.Drawing.Size(75, 23);
			this.butDeleteFile.TabIndex = 28;
			this.butDeleteFile.Text = "Delete...";
			this.butDeleteFile.Click += new System.EventHandler(this.butDeleteFile_Click);
			// 
			// vtControlFiles
			// 
			this.vtControlFiles.AllowDrop = true;
			this.vtControlFiles.AllowMultiSelect = false;
			this.vtControlFiles.Columns.Add(this.tcSide);
			this.vtControlFiles.Columns.Add(this.tcFilename);
			this.vtControlFiles.Columns.Add(this.tcSize);
			this.vtControlFiles.Columns.Add(this.tcChecksum);
			this.vtControlFiles.Location = new System.Drawing.Point(15, 228);
			this.vtControlFiles.Name = "vtControlFiles";
			this.vtControlFiles.ShowRootRow = false;
			this.vtControlFiles.Size = new System.Drawing.Size(481, 93);
			this.vtControlFiles.StyleTemplate = Infralution.Controls.VirtualTree.StyleTemplate.Vista;
			this.vtControlFiles.SuppressBindingExceptions = false;
			this.vtControlFiles.TabIndex = 27;
			this.vtControlFiles.DeleteItem += new System.EventHandler(this.vtControlFiles_DeleteItem);
			this.vtControlFiles.GetRowData += new Infralution.Controls.VirtualTree.GetRowDataHandler(this.vtControlFiles_GetRowData);
			this.vtControlFiles.GetCellData += new Infralution.Controls.VirtualTree.GetCellDataHandler(this.vtControlFiles_GetCellData);
			this.vtControlFiles.GetChildren += new Infralution.Controls.VirtualTree.GetChildrenHandler(this.vtControlFiles_GetChildren);
			this.vtControlFiles.SelectionChanged += new System.EventHandler(this.vtControlFiles_SelectionChanged);
			// 
			// tcSide
			// 
			this.tcSide.Caption = "Side";
			this.tcSide.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
			this.tcSide.Name = "tcSide";
			this.tcSide.Sortable = false;
			this.tcSide.Width = 60;
			// 
			// tcFilename
			// 
			this.tcFilename.Caption = "File";
			this.tcFilename.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
			this.tcFilename.Name = "tcFilename";
			this.tcFilename.Sortable = false;
			this.tcFilename.Width = 220;
			// 
			// tcSize
			// 
			this.tcSize.Caption = "Size";
			this.tcSize.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
			this.tcSize.Name = "tcSize";
			this.tcSize.Sortable = false;
			this.tcSize.Width = 80;
			// 
			// tcChecksum
			// 
			this.tcChecksum.Caption = "Checksum";
			this.tcChecksum.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
			this.tcChecksum.HeaderStyle.VertAlignment = System.Drawing.StringAlignment.Center;
			this.tcChecksum.Name = "tcChecksum";
			this.tcChecksum.Sortable = false;
			this.tcChecksum.Width = 80;
			// 
			// butAddFile
			// 
			this.butAddFile.Location = new System.Drawing.Point(517, 228);
			this.butAddFile.Name = "butAddFile";
			this.butAddFile.Size = new System.Drawing.Size(75, 23);
			this.butAddFile.TabIndex = 22;
			this.butAddFile.Text = "Add...";
			this.butAddFile.Click += new System.EventHandler(this.butAddFile_Click);
			// 
			// advancedLabel18
			// 
			this.advancedLabel18.AutoSize = true;
			this.advancedLabel18.Location = new System.Drawing.Point(45, 209);
			this.advancedLabel18.Name = "advancedLabel18";
			this.advancedLabel18.Size = new System.Drawing.Size(386, 13);
			this.advancedLabel18.TabIndex = 26;
			this.advancedLabel18.Text = "&Files selected below are also required to be present on the other side for syncin" +
    "g:";
			// 
			// chkDetectInfectedFilesControl
			// 
			this.chkDetectInfectedFilesControl.AutoSize = true;
			this.chkDetectInfectedFilesControl.Location = new System.Drawing.Point(28, 186);
			this.chkDetectInfectedFilesControl.Name = "chkDetectInfectedFilesControl";
			this.chkDetectInfectedFilesControl.Size = new System.Drawing.Size(220, 17);
			this.chkDetectInfectedFilesControl.TabIndex = 24;
			this.chkDetectInfectedFilesControl.Text = "&Control System (stop if control files missing)";
			// 
			// advancedLabel15
			// 
			this.advancedLabel15.AutoSize = true;
			this.advancedLabel15.Location = new System.Drawing.Point(470, 154);
			this.advancedLabel15.Name = "advancedLabel15";
			this.advancedLabel15.Size = new System.Drawing.Size(15, 13);
			this.advancedLabel15.TabIndex = 21;
			this.advancedLabel15.Text = "%";
			// 
			// advancedLabel14
			// 
			this.advancedLabel14.AutoSize = true;
			this.advancedLabel14.Location = new System.Drawing.Point(72, 154);
			this.advancedLabel14.Name = "advancedLabel14";
			this.advancedLabel14.Size = new System.Drawing.Size(333, 13);
			this.advancedLabel14.TabIndex = 20;
			this.advancedLabel14.Text = "AND amount in each side has changed by at least this percentage:";
			// 
			// advancedLabel13
			// 
			this.advancedLabel13.AutoSize = true;
			this.advancedLabel13.Location = new System.Drawing.Point(96, 124);
			this.advancedLabel13.Name = "advancedLabel13";
			this.advancedLabel13.Size = new System.Drawing.Size(309, 13);
			this.advancedLabel13.TabIndex = 19;
			this.advancedLabel13.Text = "AND total number of files in left or right sides is at least:";
			// 
			// numDetectInfectedFilesPercentChanged
			// 
			this.numDetectInfectedFilesPercentChanged.Location = new System.Drawing.Point(409, 150);
			this.numDetectInfectedFilesPercentChanged.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.numDetectInfectedFilesPercentChanged.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numDetectInfectedFilesPercentChanged.Name = "numDetectInfectedFilesPercentChanged";
			this.numDetectInfectedFilesPercentChanged.Size = new System.Drawing.Size(55, 20);
			this.numDetectInfectedFilesPercentChanged.TabIndex = 18;
			this.numDetectInfectedFilesPercentChanged.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// numDetectInfectedFilesMinCount
			// 
			this.numDetectInfectedFilesMinCount.Location = new System.Drawing.Point(409, 120);
			this.numDetectInfectedFilesMinCount.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
			this.numDetectInfectedFilesMinCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numDetectInfectedFilesMinCount.Name = "numDetectInfectedFilesMinCount";
			this.numDetectInfectedFilesMinCount.Size = new System.Drawing.Size(55, 20);
			this.numDetectInfectedFilesMinCount.TabIndex = 17;
			this.numDetectInfectedFilesMinCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// chkDetectInfectedFiles
			// 
			this.chkDetectInfectedFiles.AutoSize = true;
			this.chkDetectInfectedFiles.Location = new System.Drawing.Point(28, 91);
			this.chkDetectInfectedFiles.Name = "chkDetectInfectedFiles";
			this.chkDetectInfectedFiles.Size = new System.Drawing.Size(555, 17);
			this.chkDetectInfectedFiles.TabIndex = 16;
			this.chkDetectInfectedFiles.Text = "&Stop if number of files in the left, right or both sides has fallen below a minim" +
    "um value:";
			// 
			// advancedLabel12
			// 
			this.advancedLabel12.Location = new System.Drawing.Point(11, 9);
			this.advancedLabel12.Name = "advancedLabel12";
			this.advancedLabel12.Size = new System.Drawing.Size(581, 65);
			this.advancedLabel12.TabIndex = 12;
			this.advancedLabel12.Text = resources.GetString("advancedLabel12.Text");
			// 
			// pgTransforms
			// 
			this.pgTransforms.AdvancedImageButton = null;
			this.pgTransforms.Controls.Add(this.butTransformTest);
			this.pgTransforms.Controls.Add(this.advancedLabel11);
			this.pgTransforms.Controls.Add(this.labTransformSequence);
			this.pgTransforms.Controls.Add(this.advancedLabel10);
			this.pgTransforms.Controls.Add(this.advancedLabel9);
			this.pgTransforms.Controls.Add(this.pbTransformDirection);
			this.pgTransforms.Controls.Add(this.butTransformMoveDown);
			this.pgTransforms.Controls.Add(this.butTransformMoveUp);
			this.pgTransforms.Controls.Add(this.butTransformDelete);
			this.pgTransforms.Controls.Add(this.butTransformEdit);
			this.pgTransforms.Controls.Add(this.butTransformAdd);
			this.pgTransforms.Controls.Add(this.labPrimaryTransformDirection);
			this.pgTransforms.Controls.Add(this.vtTransforms);
			this.pgTransforms.Location = new System.Drawing.Point(0, 0);
			this.pgTransforms.Name = "pgTransforms";
			this.pgTransforms.Size = new System.Drawing.Size(604, 335);
			this.pgTransforms.TabIndex = 7;
			this.pgTransforms.ToolButton = null;
			// 
			// butTransformTest
			// 
			this.butTransformTest.Location = new System.Drawing.Point(517, 57);
			this.butTransformTest.Name = "butTransformTest";
			this.butTransformTest.Size = new System.Drawing.Size(75, 23);
			this.butTransformTest.TabIndex = 2;
			this.butTransformTest.Text = "&Test";
			this.butTransformTest.Click += new System.EventHandler(this.butTransformTest_Click);
			// 
			// advancedLabel11
			// 
			this.advancedLabel11.Location = new System.Drawing.Point(11, 9);
			this.advancedLabel11.Name = "advancedLabel11";
			this.advancedLabel11.Size = new System.Drawing.Size(581, 36);
			this.advancedLabel11.TabIndex = 24;
			this.advancedLabel11.Text = "Transformers transform files being synchronized to the required format for the ot" +
    "her side.";
			// 
			// labTransformSequence
			// 
			this.labTransformSequence.Location = new System.Drawing.Point(77, 89);
			this.labTransformSequence.Name = "labTransformSequence";
			this.labTransformSequence.Size = new System.Drawing.Size(317, 13);
			this.labTransformSequence.TabIndex = 23;
			this.labTransformSequence.Text = "1 -> 2";
			this.labTransformSequence.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// advancedLabel10
			// 
			this.advancedLabel10.AutoSize = true;
			this.advancedLabel10.Location = new System.Drawing.Point(15, 89);
			this.advancedLabel10.Name = "advancedLabel10";
			this.advancedLabel10.Size = new System.Drawing.Size(56, 13);
			this.advancedLabel10.TabIndex = 22;
			this.advancedLabel10.Text = "Sequence";
			// 
			// advancedLabel9
			// 
			this.advancedLabel9.AutoSize = true;
			this.advancedLabel9.Location = new System.Drawing.Point(319, 60);
			this.advancedLabel9.Name = "advancedLabel9";
			this.advancedLabel9.Size = new System.Drawing.Size(115, 13);
			this.advancedLabel9.TabIndex = 21;
			this.advancedLabel9.Text = "&Click arrow to reverse:";
			// 
			// pbTransformDirection
			// 
			this.pbTransformDirection.AutoZoomIfLarger = false;
			this.pbTransformDirection.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbTransformDirection.Image = global::TorteNor.Properties.Resources.ArrowSyncRight;
			this.pbTransformDirection.Location = new System.Drawing.Point(183, 51);
			this.pbTransformDirection.Name = "pbTransformDirection";
			this.pbTransformDirection.Size = new System.Drawing.Size(100, 30);
			this.pbTransformDirection.TabIndex = 20;
			this.pbTransformDirection.TabStop = false;
			this.pbTransformDirection.Click += new System.EventHandler(this.pbTransformDirection_Click);
			// 
			// butTransformMoveDown
			// 
			this.butTransformMoveDown.Location = new System.Drawing.Point(517, 231);
			this.butTransformMoveDown.Name = "butTransformMoveDown";
			this.butTransformMoveDown.Size = new System.Drawing.Size(75, 23);
			this.butTransformMoveDown.TabIndex = 7;
			this.butTransformMoveDown.Text = "Move Do&wn";
			this.butTransformMoveDown.Click += new System.EventHandler(this.butTransformMoveDown_Click);
			// 
			// butTransformMoveUp
			// 
			this.butTransformMoveUp.Location = new System.Drawing.Point(517, 202);
			this.butTransformMoveUp.Name = "butTransformMoveUp";
			this.butTransformMoveUp.Size = new System.Drawing.Size(75, 23);
			this.butTransformMoveUp.TabIndex = 6;
			this.butTransformMoveUp.Text = "Move &Up";
			this.butTransformMoveUp.Click += new System.EventHandler(this.butTransformMoveUp_Click);
			// 
			// butTransformDelete
			// 
			this.butTransformDelete.Location = new System.Drawing.Point(517, 173);
			this.butTransformDelete.Name = "butTransformDelete";
			this.butTransformDelete.Size = new System.Drawing.Size(75, 23);
			this.butTransformDelete.TabIndex = 5;
			this.butTransformDelete.Text = "&Delete...";
			this.butTransformDelete.Click += new System.EventHandler(this.butTransformDelete_Click);
			// 
			// butTransformEdit
			// 
			this.butTransformEdit.Location = new System.Drawing.Point(517, 144);
			this.butTransformEdit.Name = "butTransformEdit";
			this.butTransformEdit.Size = new System.Drawing.Size(75, 23);
			this.butTransformEdit.TabIndex = 4;
			this.butTransformEdit.Text = "&Edit...";
			this.butTransformEdit.Click += new System.EventHandler(this.butTransformEdit_Click);
			// 
			// butTransformAdd
			// 
			this.butTransformAdd.Location = new System.Drawing.Point(517, 115);
			this.butTransformAdd.Name = "butTransformAdd";
			this.butTransformAdd.Size = new System.Drawing.Size(75, 23);
			this.butTransformAdd.TabIndex = 3;
			this.butTransformAdd.Text = "&Add...";
			this.butTransformAdd.Click += new System.EventHandler(this.butTransformAdd_Click);
			// 
			// labPrimaryTransformDirection
			// 
			this.labPrimaryTransformDirection.AutoSize = true;
			this.labPrimaryTransformDirection.Location = new System.Drawing.Point(15, 60);
			this.labPrimaryTransformDirection.Name = "labPrimaryTransformDirection";
			this.labPrimaryTransformDirection.Size = new System.Drawing.Size(130, 13);
			this.labPrimaryTransformDirection.TabIndex = 2;
			this.labPrimaryTransformDirection.Text = "Primary Transfer Direction:";
			// 
			// vtTransforms
			// 
			this.vtTransforms.AllowDrop = true;
			this.vtTransforms.AllowMultiSelect = false;
			this.vtTransforms.Columns.Add(this.tcSequence);
			this.vtTransforms.Columns.Add(this.tcTransformer);
			this.vtTransforms.Columns.Add(this.tcActionLeftToRight);
			this.vtTransforms.Columns.Add(this.tcActionRightToLeft);
			this.vtTransforms.Location = new System.Drawing.Point(15, 115);
			this.vtTransforms.Name = "vtTransforms";
			this.vtTransforms.ShowRootRow = false;
			this.vtTransforms.Size = new System.Drawing.Size(481, 206);
			this.vtTransforms.StyleTemplate = Infralution.Controls.VirtualTree.StyleTemplate.Vista;
			this.vtTransforms.SuppressBindingExceptions = false;
			this.vtTransforms.TabIndex = 1;
			this.vtTransforms.DeleteItem += new System.EventHandler(this.vtTransforms_DeleteItem);
			this.vtTransforms.GetRowData += new Infralution.Controls.VirtualTree.GetRowDataHandler(this.vtTransforms_GetRowData);
			this.vtTransforms.GetCellData += new Infralution.Controls.VirtualTree.GetCellDataHandler(this.vtTransforms_GetCellData);
			this.vtTransforms.GetChildren += new Infralution.Controls.VirtualTree.GetChildrenHandler(this.vtTransforms_GetChildren);
			this.vtTransforms.SelectionChanged += new System.EventHandler(this.vtTransforms_SelectionChanged);
			this.vtTransforms.CellDoubleClick += new System.EventHandler(this.vtTransforms_CellDoubleClick);
			this.vtTransforms.Enter += new System.EventHandler(this.vtTransforms_Enter);
			// 
			// tcSequence
			// 
			this.tcSequence.Caption = "Sequence";
			this.tcSequence.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
			this.tcSequence.Name = "tcSequence";
			this.tcSequence.Width = 60;
			// 
			// tcTransformer
			// 
			this.tcTransformer.Caption = "Transformer";
			this.tcTransformer.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
			this.tcTransformer.Name = "tcTransformer";
			this.tcTransformer.Width = 150;
			// 
			// tcActionLeftToRight
			// 
			this.tcActionLeftToRight.Caption = "Action Left to Right";
			this.tcActionLeftToRight.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
			this.tcActionLeftToRight.Name = "tcActionLeftToRight";
			this.tcActionLeftToRight.Width = 120;
			// 
			// tcActionRightToLeft
			// 
			this.tcActionRightToLeft.Caption = "Action Right to Left";
			this.tcActionRightToLeft.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
			this.tcActionRightToLeft.HeaderStyle.VertAlignment = System.Drawing.StringAlignment.Center;
			this.tcActionRightToLeft.Name = "tcActionRightToLeft";
			this.tcActionRightToLeft.Width = 120;
			// 
			// pgArchiving
			// 
			this.pgArchiving.AdvancedImageButton = null;
			this.pgArchiving.Controls.Add(this.labDefBaseFolder);
			this.pgArchiving.Controls.Add(this.labDefaultBaseFolderLab);
			this.pgArchiving.Controls.Add(this.advancedLabel8);
			this.pgArchiving.Controls.Add(this.advancedLabel7);
			this.pgArchiving.Controls.Add(this.labArchiveBaseFolder);
			this.pgArchiving.Controls.Add(this.deArchiveBaseDir);
			this.pgArchiving.Controls.Add(this.chkArchivingOn);
			this.pgArchiving.Location = new System.Drawing.Point(0, 0);
			this.pgArchiving.Name = "pgArchiving";
			this.pgArchiving.Size = new System.Drawing.Size(604, 335);
			this.pgArchiving.TabIndex = 4;
			this.pgArchiving.ToolButton = null;
			// 
			// labDefBaseFolder
			// 
			this.labDefBaseFolder.AutoSize = true;
			this.labDefBaseFolder.Location = new System.Drawing.Point(176, 151);
			this.labDefBaseFolder.Name = "labDefBaseFolder";
			this.labDefBaseFolder.Size = new System.Drawing.Size(96, 13);
			this.labDefBaseFolder.TabIndex = 16;
			this.labDefBaseFolder.Text = "<Default Base Dir>";
			// 
			// labDefaultBaseFolderLab
			// 
			this.labDefaultBaseFolderLab.AutoSize = true;
			this.labDefaultBaseFolderLab.Location = new System.Drawing.Point(72, 151);
			this.labDefaultBaseFolderLab.Name = "labDefaultBaseFolderLab";
			this.labDefaultBaseFolderLab.Size = new System.Drawing.Size(96, 13);
			this.labDefaultBaseFolderLab.TabIndex = 15;
			this.labDefaultBaseFolderLab.Text = "<Default Base Dir>";
			// 
			// advancedLabel8
			// 
			this.advancedLabel8.Location = new System.Drawing.Point(11, 106);
			this.advancedLabel8.Name = "advancedLabel8";
			this.advancedLabel8.Size = new System.Drawing.Size(581, 36);
			this.advancedLabel8.TabIndex = 12;
			this.advancedLabel8.Text = "If checked, then if the selected sync logic allows archiving, files moved, deleted" +
    " etc. will be copied first to the base folder.";
			// 
			// advancedLabel7
			// 
			this.advancedLabel7.Location = new System.Drawing.Point(11, 9);
			this.advancedLabel7.Name = "advancedLabel7";
			this.advancedLabel7.Size = new System.Drawing.Size(581, 36);
			this.advancedLabel7.TabIndex = 11;
			this.advancedLabel7.Text = "Archiving copies files that will be modified or removed to a specified base folde" +
    "r. ";
			// 
			// labArchiveBaseFolder
			// 
			this.labArchiveBaseFolder.AutoSize = true;
			this.labArchiveBaseFolder.Location = new System.Drawing.Point(72, 181);
			this.labArchiveBaseFolder.Name = "labArchiveBaseFolder";
			this.labArchiveBaseFolder.Size = new System.Drawing.Size(98, 13);
			this.labArchiveBaseFolder.TabIndex = 6;
			this.labArchiveBaseFolder.Text = "&Archive Base Folder";
			// 
			// deArchiveBaseDir
			// 
			this.deArchiveBaseDir.BackColor = System.Drawing.SystemColors.Window;
			this.deArchiveBaseDir.Location = new System.Drawing.Point(176, 177);
			this.deArchiveBaseDir.Name = "deArchiveBaseDir";
			this.deArchiveBaseDir.Size = new System.Drawing.Size(416, 20);
			this.deArchiveBaseDir.TabIndex = 5;
			this.deArchiveBaseDir.TextBackColor = System.Drawing.SystemColors.Window;
			this.deArchiveBaseDir.TextForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// chkArchivingOn
			// 
			this.chkArchivingOn.AutoSize = true;
			this.chkArchivingOn.Location = new System.Drawing.Point(176, 61);
			this.chkArchivingOn.Name = "chkArchivingOn";
			this.chkArchivingOn.Size = new System.Drawing.Size(91, 17);
			this.chkArchivingOn.TabIndex = 4;
			this.chkArchivingOn.Text = "&Archiving On";
			// 
			// pgTimeStamps
			// 
			this.pgTimeStamps.AdvancedImageButton = null;
			this.pgTimeStamps.Controls.Add(this.advancedLabel5);
			this.pgTimeStamps.Controls.Add(this.neAllowSecondsDifference);
			this.pgTimeStamps.Controls.Add(this.labSecondsDifferent);
			this.pgTimeStamps.Controls.Add(this.labAllowFileModificationStampsToBe);
			this.pgTimeStamps.Controls.Add(this.chkAllowAnHourDifference);
			this.pgTimeStamps.Controls.Add(this.advancedLabel4);
			this.pgTimeStamps.Location = new System.Drawing.Point(0, 0);
			this.pgTimeStamps.Name = "pgTimeStamps";
			this.pgTimeStamps.Size = new System.Drawing.Size(604, 335);
			this.pgTimeStamps.TabIndex = 2;
			this.pgTimeStamps.ToolButton = null;
			// 
			// advancedLabel5
			// 
			this.advancedLabel5.Location = new System.Drawing.Point(11, 156);
			this.advancedLabel5.Name = "advancedLabel5";
			this.advancedLabel5.Size = new System.Drawing.Size(581, 36);
			this.advancedLabel5.TabIndex = 16;
			this.advancedLabel5.Text = "If you have located files on a device that does not allow the time zone to be set" +
    ", then set this time difference so that sync will not try to synchronize files wh" +
    "ose times differ only by this amount.";
			// 
			// neAllowSecondsDifference
			// 
			this.neAllowSecondsDifference.Location = new System.Drawing.Point(217, 202);
			this.neAllowSecondsDifference.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.neAllowSecondsDifference.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.neAllowSecondsDifference.Name = "neAllowSecondsDifference";
			this.neAllowSecondsDifference.Size = new System.Drawing.Size(52, 20);
			this.neAllowSecondsDifference.TabIndex = 1;
			this.neAllowSecondsDifference.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// labSecondsDifferent
			// 
			this.labSecondsDifferent.AutoSize = true;
			this.labSecondsDifferent.Location = new System.Drawing.Point(275, 206);
			this.labSecondsDifferent.Name = "labSecondsDifferent";
			this.labSecondsDifferent.Size = new System.Drawing.Size(88, 13);
			this.labSecondsDifferent.TabIndex = 14;
			this.labSecondsDifferent.Text = "seconds differ range";
			// 
			// labAllowFileModificationStampsToBe
			// 
			this.labAllowFileModificationStampsToBe.AutoSize = true;
			this.labAllowFileModificationStampsToBe.Location = new System.Drawing.Point(41, 206);
			this.labAllowFileModificationStampsToBe.Name = "labAllowFileModificationStampsToBe";
			this.labAllowFileModificationStampsToBe.Size = new System.Drawing.Size(170, 13);
			this.labAllowFileModificationStampsToBe.TabIndex = 13;
			this.labAllowFileModificationStampsToBe.Text = "&Allow file modification stamps to be";
			// 
			// chkAllowAnHourDifference
			// 
			this.chkAllowAnHourDifference.AutoSize = true;
			this.chkAllowAnHourDifference.Location = new System.Drawing.Point(41, 63);
			this.chkAllowAnHourDifference.Name = "chkAllowAnHourDifference";
			this.chkAllowAnHourDifference.Size = new System.Drawing.Size(277, 17);
			this.chkAllowAnHourDifference.TabIndex = 0;
			this.chkAllowAnHourDifference.Text = "Filter for time zone changes allowing files to differ by &an hour";
			// 
			// advancedLabel4
			// 
			this.advancedLabel4.Location = new System.Drawing.Point(11, 9);
			this.advancedLabel4.Name = "advancedLabel4";
			this.advancedLabel4.Size = new System.Drawing.Size(581, 36);
			this.advancedLabel4.TabIndex = 11;
			this.advancedLabel4.Text = resources.GetString("advancedLabel4.Text");
			// 
			// pgFilePatterns
			// 
			this.pgFilePatterns.AdvancedImageButton = null;
			this.pgFilePatterns.Controls.Add(this.chkOnlyItemsReadyForArchiving);
			this.pgFilePatterns.Controls.Add(this.chkIncludeSystemItems);
			this.pgFilePatterns.Controls.Add(this.chkIncludeHiddenItems);
			this.pgFilePatterns.Controls.Add(this.labFolderExcludePatterns);
			this.pgFilePatterns.Controls.Add(this.labFileExcludePatterns);
			this.pgFilePatterns.Controls.Add(this.labFolderIncludePatterns);
			this.pgFilePatterns.Controls.Add(this.labFileIncludePatterns);
			this.pgFilePatterns.Controls.Add(this.advancedLabel1);
			this.pgFilePatterns.Controls.Add(this.txtFolderExcludePatterns);
			this.pgFilePatterns.Controls.Add(this.txtFileExcludePatterns);
			this.pgFilePatterns.Controls.Add(this.txtFolderIncludePatterns);
			this.pgFilePatterns.Controls.Add(this.txtFileIncludePatterns);
			this.pgFilePatterns.Location = new System.Drawing.Point(0, 0);
			this.pgFilePatterns.Name = "pgFilePatterns";
			this.pgFilePatterns.Size = new System.Drawing.Size(604, 335);
			this.pgFilePatterns.TabIndex = 3;
			this.pgFilePatterns.ToolButton = null;
			// 
			// chkOnlyItemsReadyForArchiving
			// 
			this.chkOnlyItemsReadyForArchiving.AutoSize = true;
			this.chkOnlyItemsReadyForArchiving.Location = new System.Drawing.Point(332, 306);
			this.chkOnlyItemsReadyForArchiving.Name = "chkOnlyItemsReadyForArchiving";
			this.chkOnlyItemsReadyForArchiving.Size = new System.Drawing.Size(253, 17);
			this.chkOnlyItemsReadyForArchiving.TabIndex = 11;
			this.chkOnlyItemsReadyForArchiving.Text = "&Do not sync if either side is not ready for archiving";
			// 
			// chkIncludeSystemItems
			// 
			this.chkIncludeSystemItems.AutoSize = true;
			this.chkIncludeSystemItems.Location = new System.Drawing.Point(148, 306);
			this.chkIncludeSystemItems.Name = "chkIncludeSystemItems";
			this.chkIncludeSystemItems.Size = new System.Drawing.Size(123, 17);
			this.chkIncludeSystemItems.TabIndex = 10;
			this.chkIncludeSystemItems.Text = "Include Sys&tem Items";
			// 
			// chkIncludeHiddenItems
			// 
			this.chkIncludeHiddenItems.AutoSize = true;
			this.chkIncludeHiddenItems.Location = new System.Drawing.Point(11, 306);
			this.chkIncludeHiddenItems.Name = "chkIncludeHiddenItems";
			this.chkIncludeHiddenItems.Size = new System.Drawing.Size(123, 17);
			this.chkIncludeHiddenItems.TabIndex = 9;
			this.chkIncludeHiddenItems.Text = "Include &Hidden Items";
			// 
			// labFolderExcludePatterns
			// 
			this.labFolderExcludePatterns.AutoSize = true;
			this.labFolderExcludePatterns.Location = new System.Drawing.Point(332, 174);
			this.labFolderExcludePatterns.Name = "labFolderExcludePatterns";
			this.labFolderExcludePatterns.Size = new System.Drawing.Size(117, 13);
			this.labFolderExcludePatterns.TabIndex = 8;
			this.labFolderExcludePatterns.Text = "Folder &Exclude Patterns";
			// 
			// labFileExcludePatterns
			// 
			this.labFileExcludePatterns.AutoSize = true;
			this.labFileExcludePatterns.Location = new System.Drawing.Point(11, 174);
			this.labFileExcludePatterns.Name = "labFileExcludePatterns";
			this.labFileExcludePatterns.Size = new System.Drawing.Size(104, 13);
			this.labFileExcludePatterns.TabIndex = 7;
			this.labFileExcludePatterns.Text = "File &Exclude Patterns";
			// 
			// labFolderIncludePatterns
			// 
			this.labFolderIncludePatterns.AutoSize = true;
			this.labFolderIncludePatterns.Location = new System.Drawing.Point(332, 47);
			this.labFolderIncludePatterns.Name = "labFolderIncludePatterns";
			this.labFolderIncludePatterns.Size = new System.Drawing.Size(114, 13);
			this.labFolderIncludePatterns.TabIndex = 6;
			this.labFolderIncludePatterns.Text = "Folder &Include Patterns";
			// 
			// labFileIncludePatterns
			// 
			this.labFileIncludePatterns.AutoSize = true;
			this.labFileIncludePatterns.Location = new System.Drawing.Point(11, 47);
			this.labFileIncludePatterns.Name = "labFileIncludePatterns";
			this.labFileIncludePatterns.Size = new System.Drawing.Size(101, 13);
			this.labFileIncludePatterns.TabIndex = 5;
			this.labFileIncludePatterns.Text = "File &Include Patterns";
			// 
			// advancedLabel1
			// 
			this.advancedLabel1.Location = new System.Drawing.Point(11, 9);
			this.advancedLabel1.Name = "advancedLabel1";
			this.advancedLabel1.Size = new System.Drawing.Size(581, 36);
			this.advancedLabel1.TabIndex = 4;
			this.advancedLabel1.Text = "Files of folders are included or excluded for synchronization according to the i" +
    "nclude and exclude patterns. If there are no exclude patterns then no files or f" +
    "olders are excluded.";
			// 
			// txtFolderExcludePatterns
			// 
			this.txtFolderExcludePatterns.AcceptsReturn = true;
			this.txtFolderExcludePatterns.Location = new System.Drawing.Point(332, 190);
			this.txtFolderExcludePatterns.Multiline = true;
			this.txtFolderExcludePatterns.Name = "txtFolderExcludePatterns";
			this.txtFolderExcludePatterns.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtFolderExcludePatterns.Size = new System.Drawing.Size(260, 100);
			this.txtFolderExcludePatterns.TabIndex = 3;
			// 
			// txtFileExcludePatterns
			// 
			this.txtFileExcludePatterns.AcceptsReturn = true;
			this.txtFileExcludePatterns.Location = new System.Drawing.Point(11, 190);
			this.txtFileExcludePatterns.Multiline = true;
			this.txtFileExcludePatterns.Name = "txtFileExcludePatterns";
			this.txtFileExcludePatterns.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtFileExcludePatterns.Size = new System.Drawing.Size(260, 100);
			this.txtFileExcludePatterns.TabIndex = 2;
			// 
			// txtFolderIncludePatterns
			// 
			this.txtFolderIncludePatterns.AcceptsReturn = true;
			this.txtFolderIncludePatterns.Location = new System.Drawing.Point(332, 63);
			this.txtFolderIncludePatterns.Multiline = true;
			this.txtFolderIncludePatterns.Name = "txtFolderIncludePatterns";
			this.txtFolderIncludePatterns.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtFolderIncludePatterns.Size = new System.Drawing.Size(260, 104);
			this.txtFolderIncludePatterns.TabIndex = 1;
			// 
			// txtFileIncludePatterns
			// 
			this.txtFileIncludePatterns.AcceptsReturn = true;
			this.txtFileIncludePatterns.Location = new System.Drawing.Point(11, 63);
			this.txtFileIncludePatterns.Multiline = true;
			this.txtFileIncludePatterns.Name = "txtFileIncludePatterns";
			this.txtFileIncludePatterns.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtFileIncludePatterns.Size = new System.Drawing.Size(260, 104);
			this.txtFileIncludePatterns.TabIndex = 0;
			// 
			// pgDateRange
			// 
			this.pgDateRange.AdvancedImageButton = null;
			this.pgDateRange.Controls.Add(this.labAgo);
			this.pgDateRange.Controls.Add(this.dteDateRangeEndDate);
			this.pgDateRange.Controls.Add(this.chkDateRangeEnd);
			this.pgDateRange.Controls.Add(this.dteDateRangeStartDate);
			this.pgDateRange.Controls.Add(this.chkDateRangeStart);
			this.pgDateRange.Controls.Add(this.cmbDateRangeType);
			this.pgDateRange.Controls.Add(this.numDateRangeNo);
			this.pgDateRange.Controls.Add(this.chkDateRangeRelative);
			this.pgDateRange.Controls.Add(this.labOrSpecificDateRange);
			this.pgDateRange.Controls.Add(this.labRelativeDateRange);
			this.pgDateRange.Location = new System.Drawing.Point(0, 0);
			this.pgDateRange.Name = "pgDateRange";
			this.pgDateRange.Size = new System.Drawing.Size(604, 335);
			this.pgDateRange.TabIndex = 6;
			this.pgDateRange.ToolButton = null;
			// 
			// labAgo
			// 
			this.labAgo.AutoSize = true;
			this.labAgo.Location = new System.Drawing.Point(400, 49);
			this.labAgo.Name = "labAgo";
			this.labAgo.Size = new System.Drawing.Size(25, 13);
			this.labAgo.TabIndex = 9;
			this.labAgo.Text = "ago";
			// 
			// dteDateRangeEndDate
			// 
			this.dteDateRangeEndDate.Location = new System.Drawing.Point(183, 155);
			this.dteDateRangeEndDate.Name = "dteDateRangeEndDate";
			this.dteDateRangeEndDate.Size = new System.Drawing.Size(155, 20);
			this.dteDateRangeEndDate.TabIndex = 8;
			// 
			// chkDateRangeEnd
			// 
			this.chkDateRangeEnd.AutoSize = true;
			this.chkDateRangeEnd.Location = new System.Drawing.Point(37, 157);
			this.chkDateRangeEnd.Name = "chkDateRangeEnd";
			this.chkDateRangeEnd.Size = new System.Drawing.Size(126, 17);
			this.chkDateRangeEnd.TabIndex = 7;
			this.chkDateRangeEnd.Text = "Include files modified:";
			this.chkDateRangeEnd.CheckedChanged += new System.EventHandler(this.chkDateRangeEnd_CheckedChanged);
			// 
			// dteDateRangeStartDate
			// 
			this.dteDateRangeStartDate.Location = new System.Drawing.Point(183, 119);
			this.dteDateRangeStartDate.Name = "dteDateRangeStartDate";
			this.dteDateRangeStartDate.Size = new System.Drawing.Size(155, 20);
			this.dteDateRangeStartDate.TabIndex = 6;
			// 
			// chkDateRangeStart
			// 
			this.chkDateRangeStart.AutoSize = true;
			this.chkDateRangeStart.Location = new System.Drawing.Point(37, 122);
			this.chkDateRangeStart.Name = "chkDateRangeStart";
			this.chkDateRangeStart.Size = new System.Drawing.Size(117, 17);
			this.chkDateRangeStart.TabIndex = 5;
			this.chkDateRangeStart.Text = "Include files after:";
			this.chkDateRangeStart.CheckedChanged += new System.EventHandler(this.chkDateRangeStart_CheckedChanged);
			// 
			// cmbDateRangeType
			// 
			this.cmbDateRangeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDateRangeType.Items.AddRange(new object[] {
            "Seconds",
            "Minutes",
            "Weeks",
            "Days",
            "Hours",
            "Months",
            "Years"});
			this.cmbDateRangeType.Location = new System.Drawing.Point(299, 46);
			this.cmbDateRangeType.Name = "cmbDateRangeType";
			this.cmbDateRangeType.Size = new System.Drawing.Size(92, 21);
			this.cmbDateRangeType.TabIndex = 4;
			// 
			// numDateRangeNo
			// 
			this.numDateRangeNo.Location = new System.Drawing.Point(229, 46);
			this.numDateRangeNo.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.numDateRangeNo.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numDateRangeNo.Name = "numDateRangeNo";
			this.numDateRangeNo.Size = new System.Drawing.Size(64, 20);
			this.numDateRangeNo.TabIndex = 3;
			this.numDateRangeNo.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// chkDateRangeRelative
			// 
			this.chkDateRangeRelative.AutoSize = true;
			this.chkDateRangeRelative.Location = new System.Drawing.Point(37, 49);
			this.chkDateRangeRelative.Name = "chkDateRangeRelative";
			this.chkDateRangeRelative.Size = new System.Drawing.Size(186, 17);
			this.chkDateRangeRelative.TabIndex = 2;
			this.chkDateRangeRelative.Text = "Include files modified during last:";
			this.chkDateRangeRelative.CheckedChanged += new System.EventHandler(this.chkDateRangeRelative_CheckedChanged);
			// 
			// labOrSpecificDateRange
			// 
			this.labOrSpecificDateRange.AutoSize = true;
			this.labOrSpecificDateRange.Location = new System.Drawing.Point(28, 97);
			this.labOrSpecificDateRange.Name = "labOrSpecificDateRange";
			this.labOrSpecificDateRange.Size = new System.Drawing.Size(109, 13);
			this.labOrSpecificDateRange.TabIndex = 1;
			this.labOrSpecificDateRange.Text = "or, for a specific range:";
			// 
			// labRelativeDateRange
			// 
			this.labRelativeDateRange.AutoSize = true;
			this.labRelativeDateRange.Location = new System.Drawing.Point(37, 23);
			this.labRelativeDateRange.Name = "labRelativeDateRange";
			this.labRelativeDateRange.Size = new System.Drawing.Size(100, 13);
			this.labRelativeDateRange.TabIndex = 0;
			this.labRelativeDateRange.Text = "For a relative range:";
			// 
			// pgVerify
			// 
			this.pgVerify.AdvancedImageButton = null;
			this.pgVerify.Controls.Add(this.advancedLabel6);
			this.pgVerify.Controls.Add(this.chkVerifyAfterCopy);
			this.pgVerify.Location = new System.Drawing.Point(0, 0);
			this.pgVerify.Name = "pgVerify";
			this.pgVerify.Size = new System.Drawing.Size(604, 335);
			this.pgVerify.TabIndex = 5;
			this.pgVerify.ToolButton = null;
			// 
			// advancedLabel6
			// 
			this.advancedLabel6.AutoSize = true;
			this.advancedLabel6.Location = new System.Drawing.Point(18, 14);
			this.advancedLabel6.Name = "advancedLabel6";
			this.advancedLabel6.Size = new System.Drawing.Size(479, 13);
			this.advancedLabel6.TabIndex = 1;
			this.advancedLabel6.Text = "Sync can verify that a copy has been successful by checking the copied file against" +
    " the original.";
			// 
			// chkVerifyAfterCopy
			// 
			this.chkVerifyAfterCopy.AutoSize = true;
			this.chkVerifyAfterCopy.Location = new System.Drawing.Point(18, 51);
			this.chkVerifyAfterCopy.Name = "chkVerifyAfterCopy";
			this.chkVerifyAfterCopy.Size = new System.Drawing.Size(118, 17);
			this.chkVerifyAfterCopy.TabIndex = 0;
			this.chkVerifyAfterCopy.Text = "Verify after &Copy";
			// 
			// butChooseLeftLocation
			// 
			this.butChooseLeftLocation.Location = new System.Drawing.Point(12, 106);
			this.butChooseLeftLocation.Name = "butChooseLeftLocation";
			this.butChooseLeftLocation.Size = new System.Drawing.Size(107, 23);
			this.butChooseLeftLocation.TabIndex = 14;
			this.butChooseLeftLocation.Text = "Choose Left Folder...";
			this.butChooseLeftLocation.Click += new System.EventHandler(this.butChooseLeftLocation_Click);
			// 
			// butChooseRightLocation
			// 
			this.butChooseRightLocation.Location = new System.Drawing.Point(617, 104);
			this.butChooseRightLocation.Name = "butChooseRightLocation";
			this.butChooseRightLocation.Size = new System.Drawing.Size(115, 23);
			this.butChooseRightLocation.TabIndex = 17;
			this.butChooseRightLocation.Text = "Choose Right Folder...";
			this.butChooseRightLocation.Click += new System.EventHandler(this.butChooseRightLocation_Click);
			// 
			// butChooseSyncLogic
			// 
			this.butChooseSyncLogic.Location = new System.Drawing.Point(309, 104);
			this.butChooseSyncLogic.Name = "butChooseSyncLogic";
			this.butChooseSyncLogic.Size = new System.Drawing.Size(126, 23);
			this.butChooseSyncLogic.TabIndex = 18;
			this.butChooseSyncLogic.Text = "Choose Sync Logic...";
			this.butChooseSyncLogic.Click += new System.EventHandler(this.butChooseSyncLogic_Click);
			// 
			// butHelp
			// 
			this.butHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butHelp.Location = new System.Drawing.Point(657, 483);
			this.butHelp.Name = "butHelp";
			this.butHelp.Size = new System.Drawing.Size(75, 23);
			this.butHelp.TabIndex = 19;
			this.butHelp.Text = "&Help";
			this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
			// 
			// SyncPairDisplay
			// 
			this.SyncPairDisplay.AllowImageClick = true;
			this.SyncPairDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.SyncPairDisplay.BackColor = System.Drawing.SystemColors.Window;
			this.SyncPairDisplay.CustomSyncLogic = null;
			this.SyncPairDisplay.ImageSize = LorneTor.SyncPairImageSize.Large;
			this.SyncPairDisplay.LeftFileName = "";
			this.SyncPairDisplay.Location = new System.Drawing.Point(0, 0);
			this.SyncPairDisplay.MultiplePairs = false;
			this.SyncPairDisplay.Name = "SyncPairDisplay";
			this.SyncPairDisplay.RightFileName = "";
			this.SyncPairDisplay.ShowDescription = true;
			this.SyncPairDisplay.ShowLogic = true;
			this.SyncPairDisplay.ShowStatus = false;
			this.SyncPairDisplay.Size = new System.Drawing.Size(744, 134);
			this.SyncPairDisplay.SyncPair = null;
			this.SyncPairDisplay.TabIndex = 9;
			this.SyncPairDisplay.Text = "syncPairDisplay1";
			this.SyncPairDisplay.LeftImageClick += new System.EventHandler(this.SyncPairDisplay_LeftImageClick);
			this.SyncPairDisplay.RightImageClick += new System.EventHandler(this.SyncPairDisplay_RightImageClick);
			// 
			// SyncPairForm
			// 
			this.AcceptButton = this.butOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(744, 518);
			this.Controls.Add(this.butHelp);
			this.Controls.Add(this.butChooseSyncLogic);
			this.Controls.Add(this.butChooseRightLocation);
			this.Controls.Add(this.butChooseLeftLocation);
			this.Controls.Add(this.pgsMain);
			this.Controls.Add(this.ipMain);
			this.Controls.Add(this.SyncPairDisplay);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(0, 0);
			this.MaximizeBox = false;
			this.Name = "SyncPairForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Sync Pair";
			((System.ComponentModel.ISupportInitialize)(this.pgsMain)).EndInit();
			this.pgsMain.ResumeLayout(false);
			this.pgGeneral.ResumeLayout(false);
			this.pgGeneral.PerformLayout();
			this.pgSpecialAttention.ResumeLayout(false);
			this.pgSpecialAttention.PerformLayout();
			this.pgInfectionDetection.ResumeLayout(false);
			this.pgInfectionDetection.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.vtControlFiles)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDetectInfectedFilesPercentChanged)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDetectInfectedFilesMinCount)).EndInit();
			this.pgTransforms.ResumeLayout(false);
			this.pgTransforms.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbTransformDirection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vtTransforms)).EndInit();
			this.pgArchiving.ResumeLayout(false);
			this.pgArchiving.PerformLayout();
			this.pgTimeStamps.ResumeLayout(false);
			this.pgTimeStamps.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.neAllowSecondsDifference)).EndInit();
			this.pgFilePatterns.ResumeLayout(false);
			this.pgFilePatterns.PerformLayout();
			this.pgDateRange.ResumeLayout(false);
			this.pgDateRange.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDateRangeNo)).EndInit();
			this.pgVerify.ResumeLayout(false);
			this.pgVerify.PerformLayout();
			this.ResumeLayout(false);

			}
		#endregion

		#endregion
		}
	}
