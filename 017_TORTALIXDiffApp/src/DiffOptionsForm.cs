/*
 * Shows a modal options dialog for the diff program. Values come from two settings objects: the
 * DiffOptions store passed to the constructor and the shared FilePatternOptions store. When the
 * form is shown, LoadOptions copies both into the controls. When OK is pressed, SaveOptions writes
 * the control values back, but only after the active page passes validation. The item panel on the
 * left switches between six pages, and each switch first validates the page being left. Reset
 * restores the store's defaults and reloads the controls. The add-in page only forwards clicks to
 * VSAddIn install calls.
 */
using TORTALIX.Company;
using TORTALIX.General;
using TORTALIX.WinControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace TORTALIX.DiffApp
{
	/// <summary>
	/// Inherits from AdvancedForm, which supplies HelpTopicId and ValidControls. Nothing is written
	/// to the settings until SaveOptions or ResetOptions runs, so Cancel leaves both stores as they
	/// were.
	/// </summary>
	public class DiffOptionsForm : AdvancedForm
	{
		/// <summary>
		/// Set once by the constructor and never null after it returns. Every Options read goes
		/// through this store's Settings.
		/// </summary>
		private SettingsStore<DiffOptions> _OptionsStore;

		/// <summary>
		/// InitializeComponent runs before the null check, so the controls already exist even when
		/// the constructor throws for a missing store. HelpTopicId is the value later handed to
		/// HelpTools.ShowTopic by the Help button.
		/// </summary>
		public DiffOptionsForm(SettingsStore<DiffOptions> OptionsStore)
		{
			InitializeComponent();
			HelpTopicId = 7;
			if (OptionsStore == null)
				throw new Exception("You must pass the OptionsStore");
			else
				_OptionsStore = OptionsStore;
		}

		/// <summary>
		/// Controls are filled here, not in the constructor, so they show the store's contents at
		/// the moment the dialog first appears.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			LoadOptions();
		}

		/// <summary>
		/// Re-reads _OptionsStore.Settings on every access instead of caching it. After
		/// ResetOptions, the next read returns whatever object the store holds at that point.
		/// </summary>
		private DiffOptions Options
		{
			get { return _OptionsStore.Settings; }
		}

		/// <summary>
		/// Comes from the static FilePatternOptions.OptionsStore, not from the store passed to the
		/// constructor. Pattern edits saved here therefore land in that shared settings object.
		/// </summary>
		private FilePatternOptions PatternOptions
		{
			get { return FilePatternOptions.OptionsStore.Settings; }
		}

		/// <summary>
		/// Copies every setting into its control. This is the inverse of SaveOptions, so a setting
		/// added to one method must also be added to the other.
		/// </summary>
		private void LoadOptions()
		{
			chkShowStartUpForm.Checked = Options.ShowStartUpForm;
			numMaxFileHistory.Value = Options.MaxFileHistory;
			// Joins the tab stops with ", " and then cuts the last two characters. For example,
			// {4, 8} becomes "4, 8, " and then "4, 8". An empty array leaves the length at 0, so
			// nothing is cut and the text box is empty.
			StringBuilder ts = new StringBuilder();
			foreach (int t in Options.TabStops)
				ts.Append(t + ", ");
			if (ts.Length > 0)
				ts.Length -= 2;
			txtTabStops.Text = ts.ToString();
			chkAutoChangeEncoding.Checked = Options.AutoChangeEncoding;

			chkShowFirstDiff.Checked = Options.ShowFirstDiff;
			chkExpandTabs.Checked = Options.ExpandTabs;
			chkTrimSpace.Checked = Options.TrimSpace;
			chkIgnoreSpace.Checked = Options.IgnoreSpace;
			chkIgnoreCase.Checked = Options.IgnoreCase;
			chkCompareDiffLines.Checked = Options.CompareDiffLines;
			chkShowNavigatorStrip.Checked = Options.ShowNavigatorStrip;
			numContextLines.Value = Options.ContextLines;
			// Fills the combo from the ByteDumpNumberBase enum and selects the current value.
			// SaveOptions casts SelectedIndex back to the enum, so the item order must match the
			// enum's numeric values.
			cmbBinaryView.LoadEnums(typeof(ByteDumpNumberBase), Options.BinaryView);
			numBinaryColumns.Value = Options.BinaryColumns;

			chkConvertRtfFilesToText.Checked = Options.ConvertRtfFilesToText;
			txtRtfPatterns.Text = PatternOptions.RtfFilePatterns;
			chkConvertWordFilesToText.Checked = Options.ConvertWordFilesToText;
			txtOldWordPatterns.Text = PatternOptions.OldWordDocumentPatterns;
			txtNewWordPatterns.Text = PatternOptions.NewWordDocumentPatterns;
			numMaxParagraphWidth.Value = Options.MaxParagraphWidth;
			chkConvertExcelFilesToText.Checked = Options.ConvertExcelFilesToText;
			txtOldExcelPatterns.Text = PatternOptions.OldExcelDocumentPatterns;
			txtNewExcelPatterns.Text = PatternOptions.NewExcelDocumentPatterns;
			numMaxTableColWidth.Value = Options.MaxTableColWidth;
			chkConvertPdfFilesToText.Checked = Options.ConvertPdfFilesToText;
			txtPdfPatterns.Text = PatternOptions.PdfFilePatterns;
			chkCompareImagesVisually.Checked = Options.CompareImagesVisually;
			txtGraphicPatterns.Text = PatternOptions.GraphicFilePatterns;

			txtCSharp.Text = PatternOptions.CSharpFilePatterns;
			txtC.Text = PatternOptions.CFilePatterns;
			txtCBuilder.Text = PatternOptions.CBuilderFilePatterns;
			txtDelphiSource.Text = PatternOptions.DelphiSourceFilePatterns;
			txtDelphiForm.Text = PatternOptions.DelphiFormFilePatterns;
			txtSQL.Text = PatternOptions.SQLFilePatterns;
			txtBatchFile.Text = PatternOptions.BatchFilePatterns;
			txtHtml.Text = PatternOptions.HtmlFilePatterns;
			txtXml.Text = PatternOptions.XmlFilePatterns;
			txtIniFile.Text = PatternOptions.IniFilePatterns;
			txtVBScript.Text = PatternOptions.VBScriptFilePatterns;
			txtVBNet.Text = PatternOptions.VBNetFilePatterns;
			txtJScript.Text = PatternOptions.JScriptFilePatterns;

			// Clone gives each font button its own Font object rather than the instance held in
			// Options.
			butFontScreenFixed.SelectedFont = (Font)Options.FontScreenFixed.Clone();
			butFontScreenProportional.SelectedFont = (Font)Options.FontScreenProportional.Clone();
			butFontPrinterFixed.SelectedFont = (Font)Options.FontPrinterFixed.Clone();
			butFontPrinterProportional.SelectedFont = (Font)Options.FontPrinterProportional.Clone();

			cmbColorScreenChangedLine.SelectedColor = Options.ColorScreenChangedLine;
			cmbColorScreenChanged1Line.SelectedColor = Options.ColorScreenChanged1Line;
			cmbColorScreenChanged2Line.SelectedColor = Options.ColorScreenChanged2Line;
			cmbColorScreenChangedChar.SelectedColor = Options.ColorScreenChangedChar;
			cmbColorScreenEmpty.SelectedColor = Options.ColorScreenEmpty;
			cmbColorPrintChangedLine.SelectedColor = Options.ColorPrintChangedLine;
			cmbColorPrintChanged1Line.SelectedColor = Options.ColorPrintChanged1Line;
			cmbColorPrintChanged2Line.SelectedColor = Options.ColorPrintChanged2Line;
			cmbColorPrintChangedChar.SelectedColor = Options.ColorPrintChangedChar;
			cmbColorPrintEmpty.SelectedColor = Options.ColorPrintEmpty;

			// Each Visual Studio button is enabled from its VSAddIn flag. This happens only here,
			// so the buttons are not refreshed after an install click.
			butVisualStudio2012.Enabled = VSAddIn.CanInstall2012;
			butVisualStudio2013.Enabled = VSAddIn.CanInstall2013;
			butVisualStudio2015.Enabled = VSAddIn.CanInstall2015;
			butVisualStudio2017.Enabled = VSAddIn.CanInstall2017;
			butVisualStudio2019.Enabled = VSAddIn.CanInstall2019;
			butVisualStudio2022.Enabled = VSAddIn.CanInstall2022;
		}

		/// <summary>
		/// Writes the control values back into Options and PatternOptions. Callers validate the
		/// active page first, as butOk_Click does.
		/// </summary>
		private void SaveOptions()
		{
			Options.ShowStartUpForm = chkShowStartUpForm.Checked;
			Options.MaxFileHistory = (int)numMaxFileHistory.Value;
			List<int> ts = new List<int>();
			// Splits on commas and drops empty pieces, so "4,,8" gives two entries.
			foreach (string s in txtTabStops.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				// Each entry is trimmed, parsed and cast to int. A value is kept only if it is
				// positive and strictly greater than the last kept value, so the list stays
				// ascending with no duplicates. For example, "4, 8, 6, 12, 0" keeps 4, 8 and 12,
				// while 6 and 0 are dropped.
				int i = (int)StrTools.ParseInteger(s.Trim());
				if (i > 0)
					if (ts.Count == 0 || (i > ts[ts.Count - 1]))
						ts.Add(i);
			}
			// If nothing valid was entered, a single tab stop of 4 is stored, so TabStops is never
			// left empty.
			if (ts.Count == 0)
				Options.TabStops = new int[] { 4 };
			else
				Options.TabStops = ts.ToArray();
			Options.AutoChangeEncoding = chkAutoChangeEncoding.Checked;

			Options.ShowFirstDiff = chkShowFirstDiff.Checked;
			Options.ExpandTabs = chkExpandTabs.Checked;
			Options.TrimSpace = chkTrimSpace.Checked;
			Options.IgnoreSpace = chkIgnoreSpace.Checked;
			Options.IgnoreCase = chkIgnoreCase.Checked;
			Options.CompareDiffLines = chkCompareDiffLines.Checked;
			Options.ShowNavigatorStrip = chkShowNavigatorStrip.Checked;
			Options.ContextLines = (int)numContextLines.Value;
			// The selected index is cast straight to the enum. This relies on the item order set
			// up by LoadEnums in LoadOptions.
			Options.BinaryView = (ByteDumpNumberBase)cmbBinaryView.SelectedIndex;
			Options.BinaryColumns = (int)numBinaryColumns.Value;

			Options.ConvertRtfFilesToText = chkConvertRtfFilesToText.Checked;
			PatternOptions.RtfFilePatterns = txtRtfPatterns.Text;
			Options.ConvertWordFilesToText = chkConvertWordFilesToText.Checked;
			PatternOptions.OldWordDocumentPatterns = txtOldWordPatterns.Text;
			PatternOptions.NewWordDocumentPatterns = txtNewWordPatterns.Text;
			Options.MaxParagraphWidth = (int)numMaxParagraphWidth.Value;
			Options.ConvertExcelFilesToText = chkConvertExcelFilesToText.Checked;
			PatternOptions.OldExcelDocumentPatterns = txtOldExcelPatterns.Text;
			PatternOptions.NewExcelDocumentPatterns = txtNewExcelPatterns.Text;
			Options.MaxTableColWidth = (int)numMaxTableColWidth.Value;
			Options.ConvertPdfFilesToText = chkConvertPdfFilesToText.Checked;
			PatternOptions.PdfFilePatterns = txtPdfPatterns.Text;
			Options.CompareImagesVisually = chkCompareImagesVisually.Checked;
			PatternOptions.GraphicFilePatterns = txtGraphicPatterns.Text;

			PatternOptions.CSharpFilePatterns = txtCSharp.Text;
			PatternOptions.CFilePatterns = txtC.Text;
			PatternOptions.CBuilderFilePatterns = txtCBuilder.Text;
			PatternOptions.DelphiSourceFilePatterns = txtDelphiSource.Text;
			PatternOptions.DelphiFormFilePatterns = txtDelphiForm.Text;
			PatternOptions.SQLFilePatterns = txtSQL.Text;
			PatternOptions.BatchFilePatterns = txtBatchFile.Text;
			PatternOptions.HtmlFilePatterns = txtHtml.Text;
			PatternOptions.XmlFilePatterns = txtXml.Text;
			PatternOptions.IniFilePatterns = txtIniFile.Text;
			PatternOptions.VBScriptFilePatterns = txtVBScript.Text;
			PatternOptions.VBNetFilePatterns = txtVBNet.Text;
			PatternOptions.JScriptFilePatterns = txtJScript.Text;

			// Stores whatever Font object each button holds now; no copy is made here.
			Options.FontScreenFixed = butFontScreenFixed.SelectedFont;
			Options.FontScreenProportional = butFontScreenProportional.SelectedFont;
			Options.FontPrinterFixed = butFontPrinterFixed.SelectedFont;
			Options.FontPrinterProportional = butFontPrinterProportional.SelectedFont;

			Options.ColorScreenChangedLine = cmbColorScreenChangedLine.SelectedColor;
			Options.ColorScreenChanged1Line = cmbColorScreenChanged1Line.SelectedColor;
			Options.ColorScreenChanged2Line = cmbColorScreenChanged2Line.SelectedColor;
			Options.ColorScreenChangedChar = cmbColorScreenChangedChar.SelectedColor;
			Options.ColorScreenEmpty = cmbColorScreenEmpty.SelectedColor;
			Options.ColorPrintChangedLine = cmbColorPrintChangedLine.SelectedColor;
			Options.ColorPrintChanged1Line = cmbColorPrintChanged1Line.SelectedColor;
			Options.ColorPrintChanged2Line = cmbColorPrintChanged2Line.SelectedColor;
			Options.ColorPrintChangedChar = cmbColorPrintChangedChar.SelectedColor;
			Options.ColorPrintEmpty = cmbColorPrintEmpty.SelectedColor;
		}

		/// <summary>
		/// Resets the store and then reloads the controls from it. Any edits still in the controls
		/// are overwritten with the reset values.
		/// </summary>
		private void ResetOptions()
		{
			_OptionsStore.Reset(true);
			LoadOptions();
		}

		/// <summary>
		/// Every item in ipMain is cast to ButtonItem. All six items added in InitializeComponent
		/// are ButtonItems; any other item type added to the panel would make the cast throw.
		/// </summary>
		private void UnCheckButtons()
		{
			foreach (object o in ipMain.Items)
				((DevComponents.DotNetBar.ButtonItem)o).Checked = false;
		}

		/// <summary>
		/// Does nothing while AppStatus.Busy is set, or while the current page fails validation.
		/// This keeps the user on a page until its controls are valid. The checked button and the
		/// active page are changed together so they stay in sync.
		/// </summary>
		private void butGeneral_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy)
				return;
			if (!ValidPage())
				return;
			UnCheckButtons();
			butGeneral.Checked = true;
			pgGeneral.Activate();
		}

		private void butDiff_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy)
				return;
			if (!ValidPage())
				return;
			UnCheckButtons();
			butDiff.Checked = true;
			pgDiff.Activate();
		}

		private void butConversions_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy)
				return;
			if (!ValidPage())
				return;
			UnCheckButtons();
			butConversions.Checked = true;
			pgConversions.Activate();
		}

		/// <summary>
		/// Unlike the first three navigation handlers, this one and the next two do not check
		/// AppStatus.Busy before switching.
		/// </summary>
		private void butFilePatterns_Click(object sender, System.EventArgs e)
		{
			if (!ValidPage())
				return;
			UnCheckButtons();
			butFilePatterns.Checked = true;
			pgFilePatterns.Activate();
		}

		private void butColors_Click(object sender, EventArgs e)
		{
			if (!ValidPage())
				return;
			UnCheckButtons();
			butColors.Checked = true;
			pgColors.Activate();
		}

		private void butAddIns_Click(object sender, EventArgs e)
		{
			if (!ValidPage())
				return;
			UnCheckButtons();
			butAddIns.Checked = true;
			pgAddIns.Activate();
		}

		/// <summary>
		/// Validates only the controls on the page currently shown in pgsMain. Pages left earlier
		/// passed validation when they were left, because every switch calls this first.
		/// </summary>
		private bool ValidPage()
		{
			return ValidControls(pgsMain.ActivePage);
		}

		/// <summary>
		/// If validation fails, the dialog stays open and nothing is saved. Setting DialogResult to
		/// OK closes the modal dialog after SaveOptions has written the values.
		/// </summary>
		private void butOk_Click(object sender, EventArgs e)
		{
			if (!ValidPage())
				return;
			SaveOptions();
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The confirmation defaults to false, so declining changes nothing. On confirmation the
		/// defaults are already in the store after ResetOptions, so the dialog closes with OK
		/// without calling SaveOptions. Unsaved control edits are discarded.
		/// </summary>
		private void butResetToDefaults_Click(object sender, EventArgs e)
		{
			if (!Prompt.Confirm("Do you want to reset the options to the defaults?", false))
				return;
			ResetOptions();
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Uses the HelpTopicId set in the constructor.
		/// </summary>
		private void butHelp_Click(object sender, System.EventArgs e)
		{
			HelpTools.ShowTopic(this, HelpTopicId);
		}

		/// <summary>
		/// Each of the six install handlers only calls the matching VSAddIn method; no options are
		/// read or saved.
		/// </summary>
		private void butVisualStudio2012_Click(object sender, EventArgs e)
		{
			VSAddIn.Install2012();
		}

		private void butVisualStudio2013_Click(object sender, EventArgs e)
		{
			VSAddIn.Install2013();
		}

		private void butVisualStudio2015_Click(object sender, EventArgs e)
		{
			VSAddIn.Install2015();
		}

		private void butVisualStudio2017_Click(object sender, EventArgs e)
		{
			VSAddIn.Install2017();
		}

		private void butVisualStudio2019_Click(object sender, EventArgs e)
		{
			VSAddIn.Install2019();
		}

		private void butVisualStudio2022_Click(object sender, EventArgs e)
		{
			VSAddIn.Install2022();
		}

		#region InitializeComponent
		/// <summary>
		/// Disposes the components container when disposing is true and it is not null, then lets
		/// the base form dispose the controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.ipMain = new DevComponents.DotNetBar.ItemPanel();
			this.butGeneral = new DevComponents.DotNetBar.ButtonItem();
			this.butDiff = new DevComponents.DotNetBar.ButtonItem();
			this.butConversions = new DevComponents.DotNetBar.ButtonItem();
			this.butFilePatterns = new DevComponents.DotNetBar.ButtonItem();
			this.butColors = new DevComponents.DotNetBar.ButtonItem();
			this.butAddIns = new DevComponents.DotNetBar.ButtonItem();
			this.advancedPictureBox1 = new TORTALIX.WinControls.AdvancedPictureBox();
			this.pgsMain = new TORTALIX.WinControls.AdvancedPages();
			this.pgConversions = new TORTALIX.WinControls.AdvancedPage();
			this.txtRtfPatterns = new TORTALIX.WinControls.AdvancedTextBox();
			this.advancedLabel13 = new TORTALIX.WinControls.AdvancedLabel();
			this.chkConvertRtfFilesToText = new TORTALIX.WinControls.AdvancedCheckBox();
			this.txtPdfPatterns = new TORTALIX.WinControls.AdvancedTextBox();
			this.advancedLabel12 = new TORTALIX.WinControls.AdvancedLabel();
			this.chkConvertPdfFilesToText = new TORTALIX.WinControls.AdvancedCheckBox();
			this.advancedLabel11 = new TORTALIX.WinControls.AdvancedLabel();
			this.advancedLabel10 = new TORTALIX.WinControls.AdvancedLabel();
			this.numMaxTableColWidth = new TORTALIX.WinControls.AdvancedNumericUpDown();
			this.numMaxParagraphWidth = new TORTALIX.WinControls.AdvancedNumericUpDown();
			this.advancedLabel9 = new TORTALIX.WinControls.AdvancedLabel();
			this.advancedLabel8 = new TORTALIX.WinControls.AdvancedLabel();
			this.txtNewExcelPatterns = new TORTALIX.WinControls.AdvancedTextBox();
			this.txtOldExcelPatterns = new TORTALIX.WinControls.AdvancedTextBox();
			this.advancedLabel6 = new TORTALIX.WinControls.AdvancedLabel();
			this.advancedLabel7 = new TORTALIX.WinControls.AdvancedLabel();
			this.chkConvertExcelFilesToText = new TORTALIX.WinControls.AdvancedCheckBox();
			this.txtGraphicPatterns = new TORTALIX.WinControls.AdvancedTextBox();
			this.txtNewWordPatterns = new TORTALIX.WinControls.AdvancedTextBox();
			this.txtOldWordPatterns = new TORTALIX.WinControls.AdvancedTextBox();
			this.labGraphicFilePatterns = new TORTALIX.WinControls.AdvancedLabel();
			this.labWord2007DocumentFlePatterns = new TORTALIX.WinControls.AdvancedLabel();
			this.labWordDocumentFilePatterns = new TORTALIX.WinControls.AdvancedLabel();
			this.chkCompareImagesVisually = new TORTALIX.WinControls.AdvancedCheckBox();
			this.chkConvertWordFilesToText = new TORTALIX.WinControls.AdvancedCheckBox();
			this.pgDiff = new TORTALIX.WinControls.AdvancedPage();
			this.chkExpandTabs = new TORTALIX.WinControls.AdvancedCheckBox();
			this.chkShowNavigatorStrip = new TORTALIX.WinControls.AdvancedCheckBox();
			this.labNumberOfContextLines = new TORTALIX.WinControls.AdvancedLabel();
			this.numContextLines = new TORTALIX.WinControls.AdvancedNumericUpDown();
			this.chkShowFirstDiff = new TORTALIX.WinControls.AdvancedCheckBox();
			this.labBinaryVewNoOfColumns = new TORTALIX.WinControls.AdvancedLabel();
			this.numBinaryColumns = new TORTALIX.WinControls.AdvancedNumericUpDown();
			this.cmbBinaryView = new TORTALIX.WinControls.AdvancedComboBox();
			this.labBinaryViewNumberBase = new TORTALIX.WinControls.AdvancedLabel();
			this.chkCompareDiffLines = new TORTALIX.WinControls.AdvancedCheckBox();
			this.chkIgnoreCase = new TORTALIX.WinControls.AdvancedCheckBox();
			this.chkIgnoreSpace = new TORTALIX.WinControls.AdvancedCheckBox();
			this.chkTrimSpace = new TORTALIX.WinControls.AdvancedCheckBox();
			this.pgGeneral = new TORTALIX.WinControls.AdvancedPage();
			this.chkAutoChangeEncoding = new TORTALIX.WinControls.AdvancedCheckBox();
			this.txtTabStops = new TORTALIX.WinControls.AdvancedTextBox();
			this.labTabStops = new TORTALIX.WinControls.AdvancedLabel();
			this.chkShowStartUpForm = new TORTALIX.WinControls.AdvancedCheckBox();
			this.labMaxFilesInHistory = new TORTALIX.WinControls.AdvancedLabel();
			this.numMaxFileHistory = new TORTALIX.WinControls.AdvancedNumericUpDown();
			this.pgAddIns = new TORTALIX.WinControls.AdvancedPage();
			this.butVisualStudio2022 = new TORTALIX.WinControls.AdvancedButton();
			this.butVisualStudio2019 = new TORTALIX.WinControls.AdvancedButton();
			this.butVisualStudio2013 = new TORTALIX.WinControls.AdvancedButton();
			this.butVisualStudio2012 = new TORTALIX.WinControls.AdvancedButton();
			this.butVisualStudio2017 = new TORTALIX.WinControls.AdvancedButton();
			this.butVisualStudio2015 = new TORTALIX.WinControls.AdvancedButton();
			this.advancedLabel16 = new TORTALIX.WinControls.AdvancedLabel();
			this.advancedLabel15 = new TORTALIX.WinControls.AdvancedLabel();
			this.pgColors = new TORTALIX.WinControls.AdvancedPage();
			this.labProportionalFonts = new TORTALIX.WinControls.AdvancedLabel();
			this.butFontPrinterProportional = new TORTALIX.WinControls.AdvancedFontButton();
			this.butFontScreenProportional = new TORTALIX.WinControls.AdvancedFontButton();
			this.labPrinterFont = new TORTALIX.WinControls.AdvancedLabel();
			this.labScreenFont = new TORTALIX.WinControls.AdvancedLabel();
			this.butFontPrinterFixed = new TORTALIX.WinControls.AdvancedFontButton();
			this.butFontScreenFixed = new TORTALIX.WinControls.AdvancedFontButton();
			this.labFixedFonts = new TORTALIX.WinControls.AdvancedLabel();
			this.cmbColorPrintChangedChar = new TORTALIX.WinControls.AdvancedColorComboBox();
			this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
			this.cmbColorScreenChangedChar = new TORTALIX.WinControls.AdvancedColorComboBox();
			this.cmbColorPrintEmpty = new TORTALIX.WinControls.AdvancedColorComboBox();
			this.cmbColorPrintChangedLine = new TORTALIX.WinControls.AdvancedColorComboBox();
			this.cmbColorPrintChanged2Line = new TORTALIX.WinControls.AdvancedColorComboBox();
			this.cmbColorPrintChanged1Line = new TORTALIX.WinControls.AdvancedColorComboBox();
			this.labPrinterColors = new TORTALIX.WinControls.AdvancedLabel();
			this.labChangedCharacters = new TORTALIX.WinControls.AdvancedLabel();
			this.labLinesChanged = new TORTALIX.WinControls.AdvancedLabel();
			this.labLinesAddedOnRight = new TORTALIX.WinControls.AdvancedLabel();
			this.cmbColorScreenEmpty = new TORTALIX.WinControls.AdvancedColorComboBox();
			this.cmbColorScreenChangedLine = new TORTALIX.WinControls.AdvancedColorComboBox();
			this.cmbColorScreenChanged2Line = new TORTALIX.WinControls.AdvancedColorComboBox();
			this.labScreenColors = new TORTALIX.WinControls.AdvancedLabel();
			this.labLinesAddedOnLeft = new TORTALIX.WinControls.AdvancedLabel();
			this.cmbColorScreenChanged1Line = new TORTALIX.WinControls.AdvancedColorComboBox();
			this.pgFilePatterns = new TORTALIX.WinControls.AdvancedPage();
			this.labJScript = new TORTALIX.WinControls.AdvancedLabel();
			this.labVBNet = new TORTALIX.WinControls.AdvancedLabel();
			this.labVBScript = new TORTALIX.WinControls.AdvancedLabel();
			this.labIniFile = new TORTALIX.WinControls.AdvancedLabel();
			this.labXml = new TORTALIX.WinControls.AdvancedLabel();
			this.advancedLabel5 = new TORTALIX.WinControls.AdvancedLabel();
			this.labBatchFile = new TORTALIX.WinControls.AdvancedLabel();
			this.labSQL = new TORTALIX.WinControls.AdvancedLabel();
			this.advancedLabel4 = new TORTALIX.WinControls.AdvancedLabel();
			this.labCBuilder = new TORTALIX.WinControls.AdvancedLabel();
			this.advancedLabel3 = new TORTALIX.WinControls.AdvancedLabel();
			this.labC = new TORTALIX.WinControls.AdvancedLabel();
			this.txtJScript = new TORTALIX.WinControls.AdvancedTextBox();
			this.txtVBNet = new TORTALIX.WinControls.AdvancedTextBox();
			this.txtXml = new TORTALIX.WinControls.AdvancedTextBox();
			this.txtHtml = new TORTALIX.WinControls.AdvancedTextBox();
			this.txtIniFile = new TORTALIX.WinControls.AdvancedTextBox();
			this.txtVBScript = new TORTALIX.WinControls.AdvancedTextBox();
			this.txtBatchFile = new TORTALIX.WinControls.AdvancedTextBox();
			this.txtSQL = new TORTALIX.WinControls.AdvancedTextBox();
			this.txtDelphiForm = new TORTALIX.WinControls.AdvancedTextBox();
			this.txtDelphiSource = new TORTALIX.WinControls.AdvancedTextBox();
			this.txtCBuilder = new TORTALIX.WinControls.AdvancedTextBox();
			this.txtC = new TORTALIX.WinControls.AdvancedTextBox();
			this.labDelphiSource = new TORTALIX.WinControls.AdvancedLabel();
			this.txtCSharp = new TORTALIX.WinControls.AdvancedTextBox();
			this.advancedLabel2 = new TORTALIX.WinControls.AdvancedLabel();
			this.butOk = new TORTALIX.WinControls.AdvancedButton();
			this.butCancel = new TORTALIX.WinControls.AdvancedButton();
			this.butResetToDefaults = new TORTALIX.WinControls.AdvancedButton();
			this.butHelp = new TORTALIX.WinControls.AdvancedButton();
			((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pgsMain)).BeginInit();
			this.pgsMain.SuspendLayout();
			this.pgConversions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMaxTableColWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numMaxParagraphWidth)).BeginInit();
			this.pgDiff.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numContextLines)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numBinaryColumns)).BeginInit();
			this.pgGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMaxFileHistory)).BeginInit();
			this.pgAddIns.SuspendLayout();
			this.pgColors.SuspendLayout();
			this.pgFilePatterns.SuspendLayout();
			this.SuspendLayout();
			// 
			// ipMain
			// 
			this.ipMain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)); 
			// 
			// 
			// 
			this.ipMain.BackgroundStyle.BackColor = System.Drawing.Color.White;
			this.ipMain.BackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBackground2;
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
            this.butDiff,
            this.butConversions,
            this.butFilePatterns,
            this.butColors,
            this.butAddIns});
			this.ipMain.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.ipMain.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
			this.ipMain.Location = new System.Drawing.Point(0, 135);
			this.ipMain.Name = "ipMain";
			this.ipMain.Size = new System.Drawing.Size(139, 277);
			this.ipMain.TabIndex = 0;
			this.ipMain.Text = "itemPanel1";
			// 
			// butGeneral
			// 
			this.butGeneral.Checked = true;
			this.butGeneral.Name = "butGeneral";
			this.butGeneral.Text = "General";
			this.butGeneral.Click += new System.EventHandler(this.butGeneral_Click);
			// 
			// butDiff
			// 
			this.butDiff.Name = "butDiff";
			this.butDiff.Text = "Diff";
			this.butDiff.Click += new System.EventHandler(this.butDiff_Click);
			// 
			// butConversions
			// 
			this.butConversions.Name = "butConversions";
			this.butConversions.Text = "File conversions";
			this.butConversions.Click += new System.EventHandler(this.butConversions_Click);
			// 
			// butFilePatterns
			// 
			this.butFilePatterns.Name = "butFilePatterns";
			this.butFilePatterns.Text = "File patterns";
			this.butFilePatterns.Click += new System.EventHandler(this.butFilePatterns_Click);
			// 
			// butColors
			// 
			this.butColors.Name = "butColors";
			this.butColors.Text = "Fonts && colors";
			this.butColors.Click += new System.EventHandler(this.butColors_Click);
			// 
			// butAddIns
			// 
			this.butAddIns.Name = "butAddIns";
			this.butAddIns.Text = "Add ins";
			this.butAddIns.Click += new System.EventHandler(this.butAddIns_Click);
			// 
			// advancedPictureBox1
			// 
			this.advancedPictureBox1.AutoZoomIfLarger = false;
			this.advancedPictureBox1.Image = global::TORTALIX.DiffApp.Properties.Resources.Options128;
			this.advancedPictureBox1.Location = new System.Drawing.Point(0, 0);
			this.advancedPictureBox1.Name = "advancedPictureBox1";
			this.advancedPictureBox1.Size = new System.Drawing.Size(139, 134);
			this.advancedPictureBox1.TabIndex = 1;
			this.advancedPictureBox1.TabStop = false;
			// 
			// pgsMain
			// 
			this.pgsMain.ActivePage = this.pgGeneral;
			this.pgsMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pgsMain.BackColor = System.Drawing.SystemColors.Window;
			this.pgsMain.Controls.Add(this.pgAddIns);
			this.pgsMain.Controls.Add(this.pgConversions);
			this.pgsMain.Controls.Add(this.pgDiff);
			this.pgsMain.Controls.Add(this.pgGeneral);
			this.pgsMain.Controls.Add(this.pgColors);
			this.pgsMain.Controls.Add(this.pgFilePatterns);
			this.pgsMain.DescriptionLabel = null;
			this.pgsMain.KeepHistory = true;
			this.pgsMain.Location = new System.Drawing.Point(140, 0);
			this.pgsMain.Name = "pgsMain";
			this.pgsMain.Pages.Add(this.pgGeneral);
			this.pgsMain.Pages.Add(this.pgDiff);
			this.pgsMain.Pages.Add(this.pgConversions);
			this.pgsMain.Pages.Add(this.pgFilePatterns);
			this.pgsMain.Pages.Add(this.pgColors);
			this.pgsMain.Pages.Add(this.pgAddIns);
			this.pgsMain.Size = new System.Drawing.Size(453, 412);
			this.pgsMain.TabIndex = 2;
			this.pgsMain.TabStop = false;
			this.pgsMain.Text = "advancedPages1";
			this.pgsMain.TitleLabel = null;
			this.pgsMain.WizardBackButton = null;
			this.pgsMain.WizardNextButton = null;
			// 
			// pgConversions
			// 
			this.pgConversions.AdvancedImageButton = null;
			this.pgConversions.Controls.Add(this.txtRtfPatterns);
			this.pgConversions.Controls.Add(this.advancedLabel13);
			this.pgConversions.Controls.Add(this.chkConvertRtfFilesToText);
			this.pgConversions.Controls.Add(this.txtPdfPatterns);
			this.pgConversions.Controls.Add(this.advancedLabel12);
			this.pgConversions.Controls.Add(this.chkConvertPdfFilesToText);
			this.pgConversions.Controls.Add(this.advancedLabel11);
			this.pgConversions.Controls.Add(this.advancedLabel10);
			this.pgConversions.Controls.Add(this.numMaxTableColWidth);
			this.pgConversions.Controls.Add(this.numMaxParagraphWidth);
			this.pgConversions.Controls.Add(this.advancedLabel9);
			this.pgConversions.Controls.Add(this.advancedLabel8);
			this.pgConversions.Controls.Add(this.txtNewExcelPatterns);
			this.pgConversions.Controls.Add(this.txtOldExcelPatterns);
			this.pgConversions.Controls.Add(this.advancedLabel6);
			this.pgConversions.Controls.Add(this.advancedLabel7);
			this.pgConversions.Controls.Add(this.chkConvertExcelFilesToText);
			this.pgConversions.Controls.Add(this.txtGraphicPatterns);
			this.pgConversions.Controls.Add(this.txtNewWordPatterns);
			this.pgConversions.Controls.Add(this.txtOldWordPatterns);
			this.pgConversions.Controls.Add(this.labGraphicFilePatterns);
			this.pgConversions.Controls.Add(this.labWord2007DocumentFlePatterns);
			this.pgConversions.Controls.Add(this.labWordDocumentFilePatterns);
			this.pgConversions.Controls.Add(this.chkCompareImagesVisually);
			this.pgConversions.Controls.Add(this.chkConvertWordFilesToText);
			this.pgConversions.Location = new System.Drawing.Point(0, 0);
			this.pgConversions.Name = "pgConversions";
			this.pgConversions.Size = new System.Drawing.Size(453, 412);
			this.pgConversions.TabIndex = 1;
			this.pgConversions.ToolButton = null;
			// 
			// txtRtfPatterns
			// 
			this.txtRtfPatterns.Location = new System.Drawing.Point(192, 36);
			this.txtRtfPatterns.Name = "txtRtfPatterns";
			this.txtRtfPatterns.Size = new System.Drawing.Size(250, 20);
			this.txtRtfPatterns.TabIndex = 1;
			// 
			// advancedLabel13
			// 
			this.advancedLabel13.AutoSize = true;
			this.advancedLabel13.Location = new System.Drawing.Point(97, 40);
			this.advancedLabel13.Name = "advancedLabel13";
			this.advancedLabel13.Size = new System.Drawing.Size(85, 13);
			this.advancedLabel13.TabIndex = 39;
			this.advancedLabel13.Text = "RTF file patterns";
			// 
			// chkConvertRtfFilesToText
			// 
			this.chkConvertRtfFilesToText.AutoSize = true;
			this.chkConvertRtfFilesToText.Location = new System.Drawing.Point(17, 12);
			this.chkConvertRtfFilesToText.Name = "chkConvertRtfFilesToText";
			this.chkConvertRtfFilesToText.Size = new System.Drawing.Size(174, 17);
			this.chkConvertRtfFilesToText.TabIndex = 0;
			this.chkConvertRtfFilesToText.Text = "Convert RTF documents to text";
			// 
			// txtPdfPatterns
			// 
			this.txtPdfPatterns.Location = new System.Drawing.Point(192, 311);
			this.txtPdfPatterns.Name = "txtPdfPatterns";
			this.txtPdfPatterns.Size = new System.Drawing.Size(250, 20);
			this.txtPdfPatterns.TabIndex = 11;
			// 
			// advancedLabel12
			// 
			this.advancedLabel12.AutoSize = true;
			this.advancedLabel12.Location = new System.Drawing.Point(97, 315);
			this.advancedLabel12.Name = "advancedLabel12";
			this.advancedLabel12.Size = new System.Drawing.Size(85, 13);
			this.advancedLabel12.TabIndex = 36;
			this.advancedLabel12.Text = "PDF file patterns";
			// 
			// chkConvertPdfFilesToText
			// 
			this.chkConvertPdfFilesToText.AutoSize = true;
			this.chkConvertPdfFilesToText.Location = new System.Drawing.Point(17, 291);
			this.chkConvertPdfFilesToText.Name = "chkConvertPdfFilesToText";
			this.chkConvertPdfFilesToText.Size = new System.Drawing.Size(174, 17);
			this.chkConvertPdfFilesToText.TabIndex = 10;
			this.chkConvertPdfFilesToText.Text = "Convert PDF documents to text";
			// 
			// advancedLabel11
			// 
			this.advancedLabel11.AutoSize = true;
			this.advancedLabel11.Location = new System.Drawing.Point(273, 256);
			this.advancedLabel11.Name = "advancedLabel11";
			this.advancedLabel11.Size = new System.Drawing.Size(71, 13);
			this.advancedLabel11.TabIndex = 15;
			this.advancedLabel11.Text = "Zero for none";
			// 
			// advancedLabel10
			// 
			this.advancedLabel10.AutoSize = true;
			this.advancedLabel10.Location = new System.Drawing.Point(273, 151);
			this.advancedLabel10.Name = "advancedLabel10";
			this.advancedLabel10.Size = new System.Drawing.Size(71, 13);
			this.advancedLabel10.TabIndex = 14;
			this.advancedLabel10.Text = "Zero for none";
			// 
			// numMaxTableColWidth
			// 
			this.numMaxTableColWidth.Location = new System.Drawing.Point(192, 252);
			this.numMaxTableColWidth.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			this.numMaxTableColWidth.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.numMaxTableColWidth.Name = "numMaxTableColWidth";
			this.numMaxTableColWidth.Size = new System.Drawing.Size(66, 20);
			this.numMaxTableColWidth.TabIndex = 9;
			this.numMaxTableColWidth.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// numMaxParagraphWidth
			// 
			this.numMaxParagraphWidth.Location = new System.Drawing.Point(192, 147);
			this.numMaxParagraphWidth.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			this.numMaxParagraphWidth.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.numMaxParagraphWidth.Name = "numMaxParagraphWidth";
			this.numMaxParagraphWidth.Size = new System.Drawing.Size(66, 20);
			this.numMaxParagraphWidth.TabIndex = 5;
			this.numMaxParagraphWidth.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// advancedLabel9
			// 
			this.advancedLabel9.AutoSize = true;
			this.advancedLabel9.Location = new System.Drawing.Point(64, 256);
			this.advancedLabel9.Name = "advancedLabel9";
			this.advancedLabel9.Size = new System.Drawing.Size(118, 13);
			this.advancedLabel9.TabIndex = 11;
			this.advancedLabel9.Text = "Max table column width";
			// 
			// advancedLabel8
			// 
			this.advancedLabel8.AutoSize = true;
			this.advancedLabel8.Location = new System.Drawing.Point(76, 151);
			this.advancedLabel8.Name = "advancedLabel8";
			this.advancedLabel8.Size = new System.Drawing.Size(106, 13);
			this.advancedLabel8.TabIndex = 10;
			this.advancedLabel8.Text = "Max paragraph width";
			// 
			// txtNewExcelPatterns
			// 
			this.txtNewExcelPatterns.Location = new System.Drawing.Point(192, 226);
			this.txtNewExcelPatterns.Name = "txtNewExcelPatterns";
			this.txtNewExcelPatterns.Size = new System.Drawing.Size(250, 20);
			this.txtNewExcelPatterns.TabIndex = 8;
			// 
			// txtOldExcelPatterns
			// 
			this.txtOldExcelPatterns.Location = new System.Drawing.Point(192, 200);
			this.txtOldExcelPatterns.Name = "txtOldExcelPatterns";
			this.txtOldExcelPatterns.Size = new System.Drawing.Size(250, 20);
			this.txtOldExcelPatterns.TabIndex = 7;
			// 
			// advancedLabel6
			// 
			this.advancedLabel6.AutoSize = true;
			this.advancedLabel6.Location = new System.Drawing.Point(59, 230);
			this.advancedLabel6.Name = "advancedLabel6";
			this.advancedLabel6.Size = new System.Drawing.Size(123, 13);
			this.advancedLabel6.TabIndex = 9;
			this.advancedLabel6.Text = "Excel 2007+ file patterns";
			// 
			// advancedLabel7
			// 
			this.advancedLabel7.AutoSize = true;
			this.advancedLabel7.Location = new System.Drawing.Point(92, 204);
			this.advancedLabel7.Name = "advancedLabel7";
			this.advancedLabel7.Size = new System.Drawing.Size(90, 13);
			this.advancedLabel7.TabIndex = 8;
			this.advancedLabel7.Text = "Excel file patterns";
			// 
			// chkConvertExcelFilesToText
			// 
			this.chkConvertExcelFilesToText.AutoSize = true;
			this.chkConvertExcelFilesToText.Location = new System.Drawing.Point(17, 176);
			this.chkConvertExcelFilesToText.Name = "chkConvertExcelFilesToText";
			this.chkConvertExcelFilesToText.Size = new System.Drawing.Size(236, 17);
			this.chkConvertExcelFilesToText.TabIndex = 6;
			this.chkConvertExcelFilesToText.Text = "Convert Microsoft Excel spreadsheets to text";
			// 
			// txtGraphicPatterns
			// 
			this.txtGraphicPatterns.Location = new System.Drawing.Point(192, 363);
			this.txtGraphicPatterns.Name = "txtGraphicPatterns";
			this.txtGraphicPatterns.Size = new System.Drawing.Size(250, 20);
			this.txtGraphicPatterns.TabIndex = 13;
			// 
			// txtNewWordPatterns
			// 
			this.txtNewWordPatterns.Location = new System.Drawing.Point(192, 121);
			this.txtNewWordPatterns.Name = "txtNewWordPatterns";
			this.txtNewWordPatterns.Size = new System.Drawing.Size(250, 20);
			this.txtNewWordPatterns.TabIndex = 4;
			// 
			// txtOldWordPatterns
			// 
			this.txtOldWordPatterns.Location = new System.Drawing.Point(192, 95);
			this.txtOldWordPatterns.Name = "txtOldWordPatterns";
			this.txtOldWordPatterns.Size = new System.Drawing.Size(250, 20);
			this.txtOldWordPatterns.TabIndex = 3;
			// 
			// labGraphicFilePatterns
			// 
			this.labGraphicFilePatterns.AutoSize = true;
			this.labGraphicFilePatterns.Location = new System.Drawing.Point(81, 367);
			this.labGraphicFilePatterns.Name = "labGraphicFilePatterns";
			this.labGraphicFilePatterns.Size = new System.Drawing.Size(101, 13);
			this.labGraphicFilePatterns.TabIndex = 4;
			this.labGraphicFilePatterns.Text = "Graphic file patterns";
			// 
			// labWord2007DocumentFlePatterns
			// 
			this.labWord2007DocumentFlePatterns.AutoSize = true;
			this.labWord2007DocumentFlePatterns.Location = new System.Drawing.Point(11, 125);
			this.labWord2007DocumentFlePatterns.Name = "labWord2007DocumentFlePatterns";
			this.labWord2007DocumentFlePatterns.Size = new System.Drawing.Size(171, 13);
			this.labWord2007DocumentFlePatterns.TabIndex = 3;
			this.labWord2007DocumentFlePatterns.Text = "Word 2007+ document fle patterns";
			// 
			// labWordDocumentFilePatterns
			// 
			this.labWordDocumentFilePatterns.AutoSize = true;
			this.labWordDocumentFilePatterns.Location = new System.Drawing.Point(42, 99);
			this.labWordDocumentFilePatterns.Name = "labWordDocumentFilePatterns";
			this.labWordDocumentFilePatterns.Size = new System.Drawing.Size(140, 13);
			this.labWordDocumentFilePatterns.TabIndex = 2;
			this.labWordDocumentFilePatterns.Text = "Word document file patterns";
			// 
			// chkCompareImagesVisually
			// 
			this.chkCompareImagesVisually.AutoSize = true;
			this.chkCompareImagesVisually.Location = new System.Drawing.Point(17, 341);
			this.chkCompareImagesVisually.Name = "chkCompareImagesVisually";
			this.chkCompareImagesVisually.Size = new System.Drawing.Size(157, 17);
			this.chkCompareImagesVisually.TabIndex = 12;
			this.chkCompareImagesVisually.Text = "Compare image files visually";
			// 
			// chkConvertWordFilesToText
			// 
			this.chkConvertWordFilesToText.AutoSize = true;
			this.chkConvertWordFilesToText.Location = new System.Drawing.Point(17, 71);
			this.chkConvertWordFilesToText.Name = "chkConvertWordFilesToText";
			this.chkConvertWordFilesToText.Size = new System.Drawing.Size(225, 17);
			this.chkConvertWordFilesToText.TabIndex = 2;
			this.chkConvertWordFilesToText.Text = "Convert Microsoft Word documents to text";
			// 
			// pgDiff
			// 
			this.pgDiff.AdvancedImageButton = null;
			this.pgDiff.Controls.Add(this.chkExpandTabs);
			this.pgDiff.Controls.Add(this.chkShowNavigatorStrip);
			this.pgDiff.Controls.Add(this.labNumberOfContextLines);
			this.pgDiff.Controls.Add(this.numContextLines);
			this.pgDiff.Controls.Add(this.chkShowFirstDiff);
			this.pgDiff.Controls.Add(this.labBinaryVewNoOfColumns);
			this.pgDiff.Controls.Add(this.numBinaryColumns);
			this.pgDiff.Controls.Add(this.cmbBinaryView);
			this.pgDiff.Controls.Add(this.labBinaryViewNumberBase);
			this.pgDiff.Controls.Add(this.chkCompareDiffLines);
			this.pgDiff.Controls.Add(this.chkIgnoreCase);
			this.pgDiff.Controls.Add(this.chkIgnoreSpace);
			this.pgDiff.Controls.Add(this.chkTrimSpace);
			this.pgDiff.Location = new System.Drawing.Point(0, 0);
			this.pgDiff.Name = "pgDiff";
			this.pgDiff.Size = new System.Drawing.Size(453, 412);
			this.pgDiff.TabIndex = 0;
			this.pgDiff.ToolButton = null;
			// 
			// chkExpandTabs
			// 
			this.chkExpandTabs.AutoSize = true;
			this.chkExpandTabs.Location = new System.Drawing.Point(21, 49);
			this.chkExpandTabs.Name = "chkExpandTabs";
			this.chkExpandTabs.Size = new System.Drawing.Size(215, 17);
			this.chkExpandTabs.TabIndex = 1;
			this.chkExpandTabs.Text = "Expand tabs to spaces when comparing";
			// 
			// chkShowNavigatorStrip
			// 
			this.chkShowNavigatorStrip.AutoSize = true;
			this.chkShowNavigatorStrip.Location = new System.Drawing.Point(21, 173);
			this.chkShowNavigatorStrip.Name = "chkShowNavigatorStrip";
			this.chkShowNavigatorStrip.Size = new System.Drawing.Size(166, 17);
			this.chkShowNavigatorStrip.TabIndex = 6;
			this.chkShowNavigatorStrip.Text = "Show changes navigator strip";
			// 
			// labNumberOfContextLines
			// 
			this.labNumberOfContextLines.AutoSize = true;
			this.labNumberOfContextLines.Location = new System.Drawing.Point(27, 209);
			this.labNumberOfContextLines.Name = "labNumberOfContextLines";
			this.labNumberOfContextLines.Size = new System.Drawing.Size(118, 13);
			this.labNumberOfContextLines.TabIndex = 9;
			this.labNumberOfContextLines.Text = "Number of context lines";
			// 
			// numContextLines
			// 
			this.numContextLines.Location = new System.Drawing.Point(151, 205);
			this.numContextLines.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.numContextLines.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numContextLines.Name = "numContextLines";
			this.numContextLines.Size = new System.Drawing.Size(61, 20);
			this.numContextLines.TabIndex = 7;
			this.numContextLines.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// chkShowFirstDiff
			// 
			this.chkShowFirstDiff.AutoSize = true;
			this.chkShowFirstDiff.Location = new System.Drawing.Point(21, 17);
			this.chkShowFirstDiff.Name = "chkShowFirstDiff";
			this.chkShowFirstDiff.Size = new System.Drawing.Size(179, 17);
			this.chkShowFirstDiff.TabIndex = 0;
			this.chkShowFirstDiff.Text = "Go to first difference on file open";
			// 
			// labBinaryVewNoOfColumns
			// 
			this.labBinaryVewNoOfColumns.AutoSize = true;
			this.labBinaryVewNoOfColumns.Location = new System.Drawing.Point(15, 278);
			this.labBinaryVewNoOfColumns.Name = "labBinaryVewNoOfColumns";
			this.labBinaryVewNoOfColumns.Size = new System.Drawing.Size(130, 13);
			this.labBinaryVewNoOfColumns.TabIndex = 7;
			this.labBinaryVewNoOfColumns.Text = "Binary view no of columns";
			// 
			// numBinaryColumns
			// 
			this.numBinaryColumns.Location = new System.Drawing.Point(151, 274);
			this.numBinaryColumns.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.numBinaryColumns.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.numBinaryColumns.Name = "numBinaryColumns";
			this.numBinaryColumns.Size = new System.Drawing.Size(61, 20);
			this.numBinaryColumns.TabIndex = 9;
			this.numBinaryColumns.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			// 
			// cmbBinaryView
			// 
			this.cmbBinaryView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBinaryView.InitiallySelectFirstItem = true;
			this.cmbBinaryView.Location = new System.Drawing.Point(151, 240);
			this.cmbBinaryView.Name = "cmbBinaryView";
			this.cmbBinaryView.Size = new System.Drawing.Size(121, 21);
			this.cmbBinaryView.TabIndex = 8;
			// 
			// labBinaryViewNumberBase
			// 
			this.labBinaryViewNumberBase.AutoSize = true;
			this.labBinaryViewNumberBase.Location = new System.Drawing.Point(20, 244);
			this.labBinaryViewNumberBase.Name = "labBinaryViewNumberBase";
			this.labBinaryViewNumberBase.Size = new System.Drawing.Size(125, 13);
			this.labBinaryViewNumberBase.TabIndex = 4;
			this.labBinaryViewNumberBase.Text = "Binary view number base";
			// 
			// chkCompareDiffLines
			// 
			this.chkCompareDiffLines.AutoSize = true;
			this.chkCompareDiffLines.Location = new System.Drawing.Point(21, 150);
			this.chkCompareDiffLines.Name = "chkCompareDiffLines";
			this.chkCompareDiffLines.Size = new System.Drawing.Size(274, 17);
			this.chkCompareDiffLines.TabIndex = 5;
			this.chkCompareDiffLines.Text = "Highlight the characters that have changed on a line";
			// 
			// chkIgnoreCase
			// 
			this.chkIgnoreCase.AutoSize = true;
			this.chkIgnoreCase.Location = new System.Drawing.Point(21, 118);
			this.chkIgnoreCase.Name = "chkIgnoreCase";
			this.chkIgnoreCase.Size = new System.Drawing.Size(211, 17);
			this.chkIgnoreCase.TabIndex = 4;
			this.chkIgnoreCase.Text = "Ignore character case when comparing";
			// 
			// chkIgnoreSpace
			// 
			this.chkIgnoreSpace.AutoSize = true;
			this.chkIgnoreSpace.Location = new System.Drawing.Point(21, 95);
			this.chkIgnoreSpace.Name = "chkIgnoreSpace";
			this.chkIgnoreSpace.Size = new System.Drawing.Size(187, 17);
			this.chkIgnoreSpace.TabIndex = 3;
			this.chkIgnoreSpace.Text = "Ignore all spaces when comparing";
			// 
			// chkTrimSpace
			// 
			this.chkTrimSpace.AutoSize = true;
			this.chkTrimSpace.Location = new System.Drawing.Point(21, 72);
			this.chkTrimSpace.Name = "chkTrimSpace";
			this.chkTrimSpace.Size = new System.Drawing.Size(265, 17);
			this.chkTrimSpace.TabIndex = 2;
			this.chkTrimSpace.Text = "Ignore leading and trailing spaces when comparing";
			// 
			// pgGeneral
			// 
			this.pgGeneral.AdvancedImageButton = null;
			this.pgGeneral.Controls.Add(this.chkAutoChangeEncoding);
			this.pgGeneral.Controls.Add(this.txtTabStops);
			this.pgGeneral.Controls.Add(this.labTabStops);
			this.pgGeneral.Controls.Add(this.chkShowStartUpForm);
			this.pgGeneral.Controls.Add(this.labMaxFilesInHistory);
			this.pgGeneral.Controls.Add(this.numMaxFileHistory);
			this.pgGeneral.Location = new System.Drawing.Point(0, 0);
			this.pgGeneral.Name = "pgGeneral";
			this.pgGeneral.Size = new System.Drawing.Size(453, 412);
			this.pgGeneral.TabIndex = 3;
			this.pgGeneral.ToolButton = null;
			// 
			// chkAutoChangeEncoding
			// 
			this.chkAutoChangeEncoding.AutoSize = true;
			this.chkAutoChangeEncoding.Location = new System.Drawing.Point(17, 180);
			this.chkAutoChangeEncoding.Name = "chkAutoChangeEncoding";
			this.chkAutoChangeEncoding.Size = new System.Drawing.Size(240, 17);
			this.chkAutoChangeEncoding.TabIndex = 6;
			this.chkAutoChangeEncoding.Text = "Change text encoding if needed when saving";
			// 
			// txtTabStops
			// 
			this.txtTabStops.Location = new System.Drawing.Point(115, 117);
			this.txtTabStops.Name = "txtTabStops";
			this.txtTabStops.Size = new System.Drawing.Size(187, 20);
			this.txtTabStops.TabIndex = 5;
			// 
			// labTabStops
			// 
			this.labTabStops.AutoSize = true;
			this.labTabStops.Location = new System.Drawing.Point(55, 121);
			this.labTabStops.Name = "labTabStops";
			this.labTabStops.Size = new System.Drawing.Size(54, 13);
			this.labTabStops.TabIndex = 4;
			this.labTabStops.Text = "Tab stops";
			// 
			// chkShowStartUpForm
			// 
			this.chkShowStartUpForm.AutoSize = true;
			this.chkShowStartUpForm.Location = new System.Drawing.Point(17, 21);
			this.chkShowStartUpForm.Name = "chkShowStartUpForm";
			this.chkShowStartUpForm.Size = new System.Drawing.Size(180, 17);
			this.chkShowStartUpForm.TabIndex = 1;
			this.chkShowStartUpForm.Text = "Show welcome screen at startup";
			// 
			// labMaxFilesInHistory
			// 
			this.labMaxFilesInHistory.AutoSize = true;
			this.labMaxFilesInHistory.Location = new System.Drawing.Point(17, 67);
			this.labMaxFilesInHistory.Name = "labMaxFilesInHistory";
			this.labMaxFilesInHistory.Size = new System.Drawing.Size(92, 13);
			this.labMaxFilesInHistory.TabIndex = 3;
			this.labMaxFilesInHistory.Text = "Max files in history";
			// 
			// numMaxFileHistory
			// 
			this.numMaxFileHistory.Location = new System.Drawing.Point(115, 63);
			this.numMaxFileHistory.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.numMaxFileHistory.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numMaxFileHistory.Name = "numMaxFileHistory";
			this.numMaxFileHistory.Size = new System.Drawing.Size(59, 20);
			this.numMaxFileHistory.TabIndex = 2;
			this.numMaxFileHistory.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// pgAddIns
			// 
			this.pgAddIns.AdvancedImageButton = null;
			this.pgAddIns.Controls.Add(this.butVisualStudio2022);
			this.pgAddIns.Controls.Add(this.butVisualStudio2019);
			this.pgAddIns.Controls.Add(this.butVisualStudio2013);
			this.pgAddIns.Controls.Add(this.butVisualStudio2012);
			this.pgAddIns.Controls.Add(this.butVisualStudio2017);
			this.pgAddIns.Controls.Add(this.butVisualStudio2015);
			this.pgAddIns.Controls.Add(this.advancedLabel16);
			this.pgAddIns.Controls.Add(this.advancedLabel15);
			this.pgAddIns.Location = new System.Drawing.Point(0, 0);
			this.pgAddIns.Name = "pgAddIns";
			this.pgAddIns.Size = new System.Drawing.Size(453, 412);
			this.pgAddIns.TabIndex = 5;
			this.pgAddIns.ToolButton = null;
			// 
			// butVisualStudio2019
			// 
			this.butVisualStudio2019.Location = new System.Drawing.Point(165, 227);
			this.butVisualStudio2019.Name = "butVisualStudio2019";
			this.butVisualStudio2019.Size = new System.Drawing.Size(115, 23);
			this.butVisualStudio2019.TabIndex = 26;
			this.butVisualStudio2019.Text = "Visual Studio 2019";
			this.butVisualStudio2019.ToolTipText = "Install extension into Visual Studio 2019";
			this.butVisualStudio2019.Click += new System.EventHandler(this.butVisualStudio2019_Click);
			// 
			// butVisualStudio2013
			// 
			this.butVisualStudio2013.Location = new System.Drawing.Point(165, 140);
			this.butVisualStudio2013.Name = "butVisualStudio2013";
			this.butVisualStudio2013.Size = new System.Drawing.Size(115, 23);
			this.butVisualStudio2013.TabIndex = 23;
			this.butVisualStudio2013.Text = "Visual Studio 2013";
			this.butVisualStudio2013.ToolTipText = "Install extension into Visual Studio 2013";
			this.butVisualStudio2013.Click += new System.EventHandler(this.butVisualStudio2013_Click);
			// 
			// butVisualStudio2012
			// 
			this.butVisualStudio2012.Location = new System.Drawing.Point(165, 111);
			this.butVisualStudio2012.Name = "butVisualStudio2012";
			this.butVisualStudio2012.Size = new System.Drawing.Size(115, 23);
			this.butVisualStudio2012.TabIndex = 22;
			this.butVisualStudio2012.Text = "Visual Studio 2012";
			this.butVisualStudio2012.ToolTipText = "Install extension into Visual Studio 2012";
			this.butVisualStudio2012.Click += new System.EventHandler(this.butVisualStudio2012_Click);
			// 
			// butVisualStudio2017
			// 
			this.butVisualStudio2017.Location = new System.Drawing.Point(165, 198);
			this.butVisualStudio2017.Name = "butVisualStudio2017";
			this.butVisualStudio2017.Size = new System.Drawing.Size(115, 23);
			this.butVisualStudio2017.TabIndex = 25;
			this.butVisualStudio2017.Text = "Visual Studio 2017";
			this.butVisualStudio2017.ToolTipText = "Install extension into Visual Studio 2017";
			this.butVisualStudio2017.Click += new System.EventHandler(this.butVisualStudio2017_Click);
			// 
			// butVisualStudio2015
			// 
			this.butVisualStudio2015.Location = new System.Drawing.Point(165, 169);
			this.butVisualStudio2015.Name = "butVisualStudio2015";
			this.butVisualStudio2015.Size = new System.Drawing.Size(115, 23);
			this.butVisualStudio2015.TabIndex = 24;
			this.butVisualStudio2015.Text = "Visual Studio 2015";
			this.butVisualStudio2015.ToolTipText = "Install extension into Visual Studio 2015";
			this.butVisualStudio2015.Click += new System.EventHandler(this.butVisualStudio2015_Click);
			// 
			// advancedLabel16
			// 
			this.advancedLabel16.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.advancedLabel16.Location = new System.Drawing.Point(13, 68);
			this.advancedLabel16.Name = "advancedLabel16";
			this.advancedLabel16.Size = new System.Drawing.Size(437, 40);
			this.advancedLabel16.TabIndex = 21;
			this.advancedLabel16.Text = "Click the buttons below to install the add ins you require.  You may need to rest" +
    "art the other software that the add in is installed in before it becomes availab" +
    "le.";
			// 
			// advancedLabel15
			// 
			this.advancedLabel15.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.advancedLabel15.Location = new System.Drawing.Point(13, 9);
			this.advancedLabel15.Name = "advancedLabel15";
			this.advancedLabel15.Size = new System.Drawing.Size(437, 40);
			this.advancedLabel15.TabIndex = 20;
			this.advancedLabel15.Text = "TORTALIX Diff can be integrated into some environments as an add in, allowing you to s" +
    "tart searches more easily.";
			// 
			// pgColors
			// 
			this.pgColors.AdvancedImageButton = null;
			this.pgColors.Controls.Add(this.labProportionalFonts);
			this.pgColors.Controls.Add(this.butFontPrinterProportional);
			this.pgColors.Controls.Add(this.butFontScreenProportional);
			this.pgColors.Controls.Add(this.labPrinterFont);
			this.pgColors.Controls.Add(this.labScreenFont);
			this.pgColors.Controls.Add(this.butFontPrinterFixed);
			this.pgColors.Controls.Add(this.butFontScreenFixed);
			this.pgColors.Controls.Add(this.labFixedFonts);
			this.pgColors.Controls.Add(this.cmbColorPrintChangedChar);
			this.pgColors.Controls.Add(this.advancedLabel1);
			this.pgColors.Controls.Add(this.cmbColorScreenChangedChar);
			this.pgColors.Controls.Add(this.cmbColorPrintEmpty);
			this.pgColors.Controls.Add(this.cmbColorPrintChangedLine);
			this.pgColors.Controls.Add(this.cmbColorPrintChanged2Line);
			this.pgColors.Controls.Add(this.cmbColorPrintChanged1Line);
			this.pgColors.Controls.Add(this.labPrinterColors);
			this.pgColors.Controls.Add(this.labChangedCharacters);
			this.pgColors.Controls.Add(this.labLinesChanged);
			this.pgColors.Controls.Add(this.labLinesAddedOnRight);
			this.pgColors.Controls.Add(this.cmbColorScreenEmpty);
			this.pgColors.Controls.Add(this.cmbColorScreenChangedLine);
			this.pgColors.Controls.Add(this.cmbColorScreenChanged2Line);
			this.pgColors.Controls.Add(this.labScreenColors);
			this.pgColors.Controls.Add(this.labLinesAddedOnLeft);
			this.pgColors.Controls.Add(this.cmbColorScreenChanged1Line);
			this.pgColors.Location = new System.Drawing.Point(0, 0);
			this.pgColors.Name = "pgColors";
			this.pgColors.Size = new System.Drawing.Size(453, 412);
			this.pgColors.TabIndex = 2;
			this.pgColors.ToolButton = null;
			// 
			// labProportionalFonts
			// 
			this.labProportionalFonts.AutoSize = true;
			this.labProportionalFonts.Location = new System.Drawing.Point(23, 72);
			this.labProportionalFonts.Name = "labProportionalFonts";
			this.labProportionalFonts.Size = new System.Drawing.Size(89, 13);
			this.labProportionalFonts.TabIndex = 25;
			this.labProportionalFonts.Text = "Proportional fonts";
			// 
			// butFontPrinterProportional
			// 
			this.butFontPrinterProportional.AllowScriptChange = false;
			this.butFontPrinterProportional.Location = new System.Drawing.Point(286, 67);
			this.butFontPrinterProportional.Name = "butFontPrinterProportional";
			this.butFontPrinterProportional.SelectedFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butFontPrinterProportional.ShowColor = false;
			this.butFontPrinterProportional.ShowEffects = false;
			this.butFontPrinterProportional.Size = new System.Drawing.Size(155, 23);
			this.butFontPrinterProportional.TabIndex = 3;
			this.butFontPrinterProportional.Text = "FontPrinter";
			// 
			// butFontScreenProportional
			// 
			this.butFontScreenProportional.AllowScriptChange = false;
			this.butFontScreenProportional.Location = new System.Drawing.Point(118, 67);
			this.butFontScreenProportional.Name = "butFontScreenProportional";
			this.butFontScreenProportional.SelectedFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butFontScreenProportional.ShowColor = false;
			this.butFontScreenProportional.ShowEffects = false;
			this.butFontScreenProportional.Size = new System.Drawing.Size(155, 23);
			this.butFontScreenProportional.TabIndex = 2;
			this.butFontScreenProportional.Text = "FontScreen";
			// 
			// labPrinterFont
			// 
			this.labPrinterFont.AutoSize = true;
			this.labPrinterFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labPrinterFont.Location = new System.Drawing.Point(289, 17);
			this.labPrinterFont.Name = "labPrinterFont";
			this.labPrinterFont.Size = new System.Drawing.Size(70, 13);
			this.labPrinterFont.TabIndex = 22;
			this.labPrinterFont.Text = "Printer font";
			// 
			// labScreenFont
			// 
			this.labScreenFont.AutoSize = true;
			this.labScreenFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labScreenFont.Location = new System.Drawing.Point(118, 17);
			this.labScreenFont.Name = "labScreenFont";
			this.labScreenFont.Size = new System.Drawing.Size(73, 13);
			this.labScreenFont.TabIndex = 21;
			this.labScreenFont.Text = "Screen font";
			// 
			// butFontPrinterFixed
			// 
			this.butFontPrinterFixed.AllowScriptChange = false;
			this.butFontPrinterFixed.FixedPitchOnly = true;
			this.butFontPrinterFixed.Location = new System.Drawing.Point(286, 38);
			this.butFontPrinterFixed.Name = "butFontPrinterFixed";
			this.butFontPrinterFixed.SelectedFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butFontPrinterFixed.ShowColor = false;
			this.butFontPrinterFixed.ShowEffects = false;
			this.butFontPrinterFixed.Size = new System.Drawing.Size(155, 23);
			this.butFontPrinterFixed.TabIndex = 1;
			this.butFontPrinterFixed.Text = "FontPrinter";
			// 
			// butFontScreenFixed
			// 
			this.butFontScreenFixed.AllowScriptChange = false;
			this.butFontScreenFixed.FixedPitchOnly = true;
			this.butFontScreenFixed.Location = new System.Drawing.Point(118, 38);
			this.butFontScreenFixed.Name = "butFontScreenFixed";
			this.butFontScreenFixed.SelectedFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butFontScreenFixed.ShowColor = false;
			this.butFontScreenFixed.ShowEffects = false;
			this.butFontScreenFixed.Size = new System.Drawing.Size(155, 23);
			this.butFontScreenFixed.TabIndex = 0;
			this.butFontScreenFixed.Text = "FontScreen";
			// 
			// labFixedFonts
			// 
			this.labFixedFonts.AutoSize = true;
			this.labFixedFonts.Location = new System.Drawing.Point(54, 43);
			this.labFixedFonts.Name = "labFixedFonts";
			this.labFixedFonts.Size = new System.Drawing.Size(58, 13);
			this.labFixedFonts.TabIndex = 20;
			this.labFixedFonts.Text = "Fixed fonts";
			// 
			// cmbColorPrintChangedChar
			// 
			this.cmbColorPrintChangedChar.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbColorPrintChangedChar.Location = new System.Drawing.Point(286, 222);
			this.cmbColorPrintChangedChar.Name = "cmbColorPrintChangedChar";
			this.cmbColorPrintChangedChar.Size = new System.Drawing.Size(155, 21);
			this.cmbColorPrintChangedChar.TabIndex = 11;
			// 
			// advancedLabel1
			// 
			this.advancedLabel1.AutoSize = true;
			this.advancedLabel1.Location = new System.Drawing.Point(22, 253);
			this.advancedLabel1.Name = "advancedLabel1";
			this.advancedLabel1.Size = new System.Drawing.Size(90, 13);
			this.advancedLabel1.TabIndex = 17;
			this.advancedLabel1.Text = "Non existant lines";
			// 
			// cmbColorScreenChangedChar
			// 
			this.cmbColorScreenChangedChar.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbColorScreenChangedChar.Location = new System.Drawing.Point(118, 222);
			this.cmbColorScreenChangedChar.Name = "cmbColorScreenChangedChar";
			this.cmbColorScreenChangedChar.Size = new System.Drawing.Size(155, 21);
			this.cmbColorScreenChangedChar.TabIndex = 10;
			// 
			// cmbColorPrintEmpty
			// 
			this.cmbColorPrintEmpty.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbColorPrintEmpty.Location = new System.Drawing.Point(286, 249);
			this.cmbColorPrintEmpty.Name = "cmbColorPrintEmpty";
			this.cmbColorPrintEmpty.Size = new System.Drawing.Size(155, 21);
			this.cmbColorPrintEmpty.TabIndex = 13;
			// 
			// cmbColorPrintChangedLine
			// 
			this.cmbColorPrintChangedLine.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbColorPrintChangedLine.Location = new System.Drawing.Point(286, 195);
			this.cmbColorPrintChangedLine.Name = "cmbColorPrintChangedLine";
			this.cmbColorPrintChangedLine.Size = new System.Drawing.Size(155, 21);
			this.cmbColorPrintChangedLine.TabIndex = 9;
			// 
			// cmbColorPrintChanged2Line
			// 
			this.cmbColorPrintChanged2Line.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbColorPrintChanged2Line.Location = new System.Drawing.Point(286, 168);
			this.cmbColorPrintChanged2Line.Name = "cmbColorPrintChanged2Line";
			this.cmbColorPrintChanged2Line.Size = new System.Drawing.Size(155, 21);
			this.cmbColorPrintChanged2Line.TabIndex = 7;
			// 
			// cmbColorPrintChanged1Line
			// 
			this.cmbColorPrintChanged1Line.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbColorPrintChanged1Line.Location = new System.Drawing.Point(286, 141);
			this.cmbColorPrintChanged1Line.Name = "cmbColorPrintChanged1Line";
			this.cmbColorPrintChanged1Line.Size = new System.Drawing.Size(155, 21);
			this.cmbColorPrintChanged1Line.TabIndex = 5;
			// 
			// labPrinterColors
			// 
			this.labPrinterColors.AutoSize = true;
			this.labPrinterColors.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labPrinterColors.Location = new System.Drawing.Point(286, 118);
			this.labPrinterColors.Name = "labPrinterColors";
			this.labPrinterColors.Size = new System.Drawing.Size(82, 13);
			this.labPrinterColors.TabIndex = 11;
			this.labPrinterColors.Text = "Printer colors";
			// 
			// labChangedCharacters
			// 
			this.labChangedCharacters.AutoSize = true;
			this.labChangedCharacters.Location = new System.Drawing.Point(9, 226);
			this.labChangedCharacters.Name = "labChangedCharacters";
			this.labChangedCharacters.Size = new System.Drawing.Size(103, 13);
			this.labChangedCharacters.TabIndex = 8;
			this.labChangedCharacters.Text = "Changed characters";
			// 
			// labLinesChanged
			// 
			this.labLinesChanged.AutoSize = true;
			this.labLinesChanged.Location = new System.Drawing.Point(35, 199);
			this.labLinesChanged.Name = "labLinesChanged";
			this.labLinesChanged.Size = new System.Drawing.Size(77, 13);
			this.labLinesChanged.TabIndex = 7;
			this.labLinesChanged.Text = "Lines changed";
			// 
			// labLinesAddedOnRight
			// 
			this.labLinesAddedOnRight.AutoSize = true;
			this.labLinesAddedOnRight.Location = new System.Drawing.Point(9, 172);
			this.labLinesAddedOnRight.Name = "labLinesAddedOnRight";
			this.labLinesAddedOnRight.Size = new System.Drawing.Size(103, 13);
			this.labLinesAddedOnRight.TabIndex = 6;
			this.labLinesAddedOnRight.Text = "Lines added on right";
			// 
			// cmbColorScreenEmpty
			// 
			this.cmbColorScreenEmpty.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbColorScreenEmpty.Location = new System.Drawing.Point(118, 249);
			this.cmbColorScreenEmpty.Name = "cmbColorScreenEmpty";
			this.cmbColorScreenEmpty.Size = new System.Drawing.Size(155, 21);
			this.cmbColorScreenEmpty.TabIndex = 12;
			// 
			// cmbColorScreenChangedLine
			// 
			this.cmbColorScreenChangedLine.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbColorScreenChangedLine.Location = new System.Drawing.Point(118, 195);
			this.cmbColorScreenChangedLine.Name = "cmbColorScreenChangedLine";
			this.cmbColorScreenChangedLine.Size = new System.Drawing.Size(155, 21);
			this.cmbColorScreenChangedLine.TabIndex = 8;
			// 
			// cmbColorScreenChanged2Line
			// 
			this.cmbColorScreenChanged2Line.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbColorScreenChanged2Line.Location = new System.Drawing.Point(118, 168);
			this.cmbColorScreenChanged2Line.Name = "cmbColorScreenChanged2Line";
			this.cmbColorScreenChanged2Line.Size = new System.Drawing.Size(155, 21);
			this.cmbColorScreenChanged2Line.TabIndex = 6;
			// 
			// labScreenColors
			// 
			this.labScreenColors.AutoSize = true;
			this.labScreenColors.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labScreenColors.Location = new System.Drawing.Point(115, 118);
			this.labScreenColors.Name = "labScreenColors";
			this.labScreenColors.Size = new System.Drawing.Size(85, 13);
			this.labScreenColors.TabIndex = 2;
			this.labScreenColors.Text = "Screen colors";
			// 
			// labLinesAddedOnLeft
			// 
			this.labLinesAddedOnLeft.AutoSize = true;
			this.labLinesAddedOnLeft.Location = new System.Drawing.Point(15, 145);
			this.labLinesAddedOnLeft.Name = "labLinesAddedOnLeft";
			this.labLinesAddedOnLeft.Size = new System.Drawing.Size(97, 13);
			this.labLinesAddedOnLeft.TabIndex = 1;
			this.labLinesAddedOnLeft.Text = "Lines added on left";
			// 
			// cmbColorScreenChanged1Line
			// 
			this.cmbColorScreenChanged1Line.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbColorScreenChanged1Line.Location = new System.Drawing.Point(118, 141);
			this.cmbColorScreenChanged1Line.Name = "cmbColorScreenChanged1Line";
			this.cmbColorScreenChanged1Line.Size = new System.Drawing.Size(155, 21);
			this.cmbColorScreenChanged1Line.TabIndex = 4;
			// 
			// pgFilePatterns
			// 
			this.pgFilePatterns.AdvancedImageButton = null;
			this.pgFilePatterns.Controls.Add(this.labJScript);
			this.pgFilePatterns.Controls.Add(this.labVBNet);
			this.pgFilePatterns.Controls.Add(this.labVBScript);
			this.pgFilePatterns.Controls.Add(this.labIniFile);
			this.pgFilePatterns.Controls.Add(this.labXml);
			this.pgFilePatterns.Controls.Add(this.advancedLabel5);
			this.pgFilePatterns.Controls.Add(this.labBatchFile);
			this.pgFilePatterns.Controls.Add(this.labSQL);
			this.pgFilePatterns.Controls.Add(this.advancedLabel4);
			this.pgFilePatterns.Controls.Add(this.labCBuilder);
			this.pgFilePatterns.Controls.Add(this.advancedLabel3);
			this.pgFilePatterns.Controls.Add(this.labC);
			this.pgFilePatterns.Controls.Add(this.txtJScript);
			this.pgFilePatterns.Controls.Add(this.txtVBNet);
			this.pgFilePatterns.Controls.Add(this.txtXml);
			this.pgFilePatterns.Controls.Add(this.txtHtml);
			this.pgFilePatterns.Controls.Add(this.txtIniFile);
			this.pgFilePatterns.Controls.Add(this.txtVBScript);
			this.pgFilePatterns.Controls.Add(this.txtBatchFile);
			this.pgFilePatterns.Controls.Add(this.txtSQL);
			this.pgFilePatterns.Controls.Add(this.txtDelphiForm);
			this.pgFilePatterns.Controls.Add(this.txtDelphiSource);
			this.pgFilePatterns.Controls.Add(this.txtCBuilder);
			this.pgFilePatterns.Controls.Add(this.txtC);
			this.pgFilePatterns.Controls.Add(this.labDelphiSource);
			this.pgFilePatterns.Controls.Add(this.txtCSharp);
			this.pgFilePatterns.Controls.Add(this.advancedLabel2);
			this.pgFilePatterns.Location = new System.Drawing.Point(0, 0);
			this.pgFilePatterns.Name = "pgFilePatterns";
			this.pgFilePatterns.Size = new System.Drawing.Size(453, 412);
			this.pgFilePatterns.TabIndex = 4;
			this.pgFilePatterns.ToolButton = null;
			// 
			// labJScript
			// 
			this.labJScript.AutoSize = true;
			this.labJScript.Location = new System.Drawing.Point(250, 193);
			this.labJScript.Name = "labJScript";
			this.labJScript.Size = new System.Drawing.Size(42, 13);
			this.labJScript.TabIndex = 30;
			this.labJScript.Text = "J Script";
			// 
			// labVBNet
			// 
			this.labVBNet.AutoSize = true;
			this.labVBNet.Location = new System.Drawing.Point(248, 167);
			this.labVBNet.Name = "labVBNet";
			this.labVBNet.Size = new System.Drawing.Size(44, 13);
			this.labVBNet.TabIndex = 29;
			this.labVBNet.Text = "VB .Net";
			// 
			// labVBScript
			// 
			this.labVBScript.AutoSize = true;
			this.labVBScript.Location = new System.Drawing.Point(241, 141);
			this.labVBScript.Name = "labVBScript";
			this.labVBScript.Size = new System.Drawing.Size(51, 13);
			this.labVBScript.TabIndex = 28;
			this.labVBScript.Text = "VB Script";
			// 
			// labIniFile
			// 
			this.labIniFile.AutoSize = true;
			this.labIniFile.Location = new System.Drawing.Point(258, 115);
			this.labIniFile.Name = "labIniFile";
			this.labIniFile.Size = new System.Drawing.Size(34, 13);
			this.labIniFile.TabIndex = 27;
			this.labIniFile.Text = "Ini file";
			// 
			// labXml
			// 
			this.labXml.AutoSize = true;
			this.labXml.Location = new System.Drawing.Point(268, 89);
			this.labXml.Name = "labXml";
			this.labXml.Size = new System.Drawing.Size(24, 13);
			this.labXml.TabIndex = 26;
			this.labXml.Text = "Xml";
			// 
			// advancedLabel5
			// 
			this.advancedLabel5.AutoSize = true;
			this.advancedLabel5.Location = new System.Drawing.Point(264, 63);
			this.advancedLabel5.Name = "advancedLabel5";
			this.advancedLabel5.Size = new System.Drawing.Size(28, 13);
			this.advancedLabel5.TabIndex = 25;
			this.advancedLabel5.Text = "Html";
			// 
			// labBatchFile
			// 
			this.labBatchFile.AutoSize = true;
			this.labBatchFile.Location = new System.Drawing.Point(27, 219);
			this.labBatchFile.Name = "labBatchFile";
			this.labBatchFile.Size = new System.Drawing.Size(51, 13);
			this.labBatchFile.TabIndex = 24;
			this.labBatchFile.Text = "Batch file";
			// 
			// labSQL
			// 
			this.labSQL.AutoSize = true;
			this.labSQL.Location = new System.Drawing.Point(50, 193);
			this.labSQL.Name = "labSQL";
			this.labSQL.Size = new System.Drawing.Size(28, 13);
			this.labSQL.TabIndex = 23;
			this.labSQL.Text = "SQL";
			// 
			// advancedLabel4
			// 
			this.advancedLabel4.AutoSize = true;
			this.advancedLabel4.Location = new System.Drawing.Point(18, 167);
			this.advancedLabel4.Name = "advancedLabel4";
			this.advancedLabel4.Size = new System.Drawing.Size(60, 13);
			this.advancedLabel4.TabIndex = 22;
			this.advancedLabel4.Text = "Delphi form";
			// 
			// labCBuilder
			// 
			this.labCBuilder.AutoSize = true;
			this.labCBuilder.Location = new System.Drawing.Point(29, 115);
			this.labCBuilder.Name = "labCBuilder";
			this.labCBuilder.Size = new System.Drawing.Size(49, 13);
			this.labCBuilder.TabIndex = 21;
			this.labCBuilder.Text = "C Builder";
			// 
			// advancedLabel3
			// 
			this.advancedLabel3.AutoSize = true;
			this.advancedLabel3.Location = new System.Drawing.Point(64, 89);
			this.advancedLabel3.Name = "advancedLabel3";
			this.advancedLabel3.Size = new System.Drawing.Size(14, 13);
			this.advancedLabel3.TabIndex = 20;
			this.advancedLabel3.Text = "C";
			// 
			// labC
			// 
			this.labC.AutoSize = true;
			this.labC.Location = new System.Drawing.Point(57, 63);
			this.labC.Name = "labC";
			this.labC.Size = new System.Drawing.Size(21, 13);
			this.labC.TabIndex = 19;
			this.labC.Text = "C#";
			// 
			// txtJScript
			// 
			this.txtJScript.Location = new System.Drawing.Point(298, 189);
			this.txtJScript.Name = "txtJScript";
			this.txtJScript.Size = new System.Drawing.Size(144, 20);
			this.txtJScript.TabIndex = 12;
			// 
			// txtVBNet
			// 
			this.txtVBNet.Location = new System.Drawing.Point(298, 163);
			this.txtVBNet.Name = "txtVBNet";
			this.txtVBNet.Size = new System.Drawing.Size(144, 20);
			this.txtVBNet.TabIndex = 11;
			// 
			// txtXml
			// 
			this.txtXml.Location = new System.Drawing.Point(298, 84);
			this.txtXml.Name = "txtXml";
			this.txtXml.Size = new System.Drawing.Size(144, 20);
			this.txtXml.TabIndex = 8;
			// 
			// txtHtml
			// 
			this.txtHtml.Location = new System.Drawing.Point(298, 59);
			this.txtHtml.Name = "txtHtml";
			this.txtHtml.Size = new System.Drawing.Size(144, 20);
			this.txtHtml.TabIndex = 7;
			// 
			// txtIniFile
			// 
			this.txtIniFile.Location = new System.Drawing.Point(298, 110);
			this.txtIniFile.Name = "txtIniFile";
			this.txtIniFile.Size = new System.Drawing.Size(144, 20);
			this.txtIniFile.TabIndex = 9;
			// 
			// txtVBScript
			// 
			this.txtVBScript.Location = new System.Drawing.Point(298, 137);
			this.txtVBScript.Name = "txtVBScript";
			this.txtVBScript.Size = new System.Drawing.Size(144, 20);
			this.txtVBScript.TabIndex = 10;
			// 
			// txtBatchFile
			// 
			this.txtBatchFile.Location = new System.Drawing.Point(84, 215);
			this.txtBatchFile.Name = "txtBatchFile";
			this.txtBatchFile.Size = new System.Drawing.Size(144, 20);
			this.txtBatchFile.TabIndex = 6;
			// 
			// txtSQL
			// 
			this.txtSQL.Location = new System.Drawing.Point(84, 189);
			this.txtSQL.Name = "txtSQL";
			this.txtSQL.Size = new System.Drawing.Size(144, 20);
			this.txtSQL.TabIndex = 5;
			// 
			// txtDelphiForm
			// 
			this.txtDelphiForm.Location = new System.Drawing.Point(84, 163);
			this.txtDelphiForm.Name = "txtDelphiForm";
			this.txtDelphiForm.Size = new System.Drawing.Size(144, 20);
			this.txtDelphiForm.TabIndex = 4;
			// 
			// txtDelphiSource
			// 
			this.txtDelphiSource.Location = new System.Drawing.Point(84, 137);
			this.txtDelphiSource.Name = "txtDelphiSource";
			this.txtDelphiSource.Size = new System.Drawing.Size(144, 20);
			this.txtDelphiSource.TabIndex = 3;
			// 
			// txtCBuilder
			// 
			this.txtCBuilder.Location = new System.Drawing.Point(84, 111);
			this.txtCBuilder.Name = "txtCBuilder";
			this.txtCBuilder.Size = new System.Drawing.Size(144, 20);
			this.txtCBuilder.TabIndex = 2;
			// 
			// txtC
			// 
			this.txtC.Location = new System.Drawing.Point(84, 85);
			this.txtC.Name = "txtC";
			this.txtC.Size = new System.Drawing.Size(144, 20);
			this.txtC.TabIndex = 1;
			// 
			// labDelphiSource
			// 
			this.labDelphiSource.AutoSize = true;
			this.labDelphiSource.Location = new System.Drawing.Point(6, 141);
			this.labDelphiSource.Name = "labDelphiSource";
			this.labDelphiSource.Size = new System.Drawing.Size(72, 13);
			this.labDelphiSource.TabIndex = 5;
			this.labDelphiSource.Text = "Delphi source";
			// 
			// txtCSharp
			// 
			this.txtCSharp.Location = new System.Drawing.Point(84, 59);
			this.txtCSharp.Name = "txtCSharp";
			this.txtCSharp.Size = new System.Drawing.Size(144, 20);
			this.txtCSharp.TabIndex = 0;
			// 
			// advancedLabel2
			// 
			this.advancedLabel2.AutoSize = true;
			this.advancedLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.advancedLabel2.Location = new System.Drawing.Point(18, 20);
			this.advancedLabel2.Name = "advancedLabel2";
			this.advancedLabel2.Size = new System.Drawing.Size(390, 13);
			this.advancedLabel2.TabIndex = 3;
			this.advancedLabel2.Text = "Language file patterns, separate multiple patterns with a semi colon";
			// 
			// butOk
			// 
			this.butOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butOk.Location = new System.Drawing.Point(344, 428);
			this.butOk.Name = "butOk";
			this.butOk.Size = new System.Drawing.Size(75, 23);
			this.butOk.TabIndex = 3;
			this.butOk.Text = "OK";
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(425, 428);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 4;
			this.butCancel.Text = "Cancel";
			// 
			// butResetToDefaults
			// 
			this.butResetToDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butResetToDefaults.Location = new System.Drawing.Point(12, 428);
			this.butResetToDefaults.Name = "butResetToDefaults";
			this.butResetToDefaults.Size = new System.Drawing.Size(114, 23);
			this.butResetToDefaults.TabIndex = 5;
			this.butResetToDefaults.Text = "Reset to defaults";
			this.butResetToDefaults.Visible = false;
			this.butResetToDefaults.Click += new System.EventHandler(this.butResetToDefaults_Click);
			// 
			// butHelp
			// 
			this.butHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butHelp.Location = new System.Drawing.Point(506, 428);
			this.butHelp.Name = "butHelp";
			this.butHelp.Size = new System.Drawing.Size(75, 23);
			this.butHelp.TabIndex = 6;
			this.butHelp.Text = "Help";
			this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
			// 
			// butVisualStudio2022
			// 
			this.butVisualStudio2022.Location = new System.Drawing.Point(165, 256);
			this.butVisualStudio2022.Name = "butVisualStudio2022";
			this.butVisualStudio2022.Size = new System.Drawing.Size(115, 23);
			this.butVisualStudio2022.TabIndex = 27;
			this.butVisualStudio2022.Text = "Visual Studio 2022";
			this.butVisualStudio2022.ToolTipText = "Install extension into Visual Studio 2022";
			this.butVisualStudio2022.Click += new System.EventHandler(this.butVisualStudio2022_Click);
			// 
			// DiffOptionsForm
			// 
			this.AcceptButton = this.butOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(594, 463);
			this.Controls.Add(this.butHelp);
			this.Controls.Add(this.butResetToDefaults);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.pgsMain);
			this.Controls.Add(this.advancedPictureBox1);
			this.Controls.Add(this.ipMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(0, 0);
			this.MaximizeBox = false;
			this.Name = "DiffOptionsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pgsMain)).EndInit();
			this.pgsMain.ResumeLayout(false);
			this.pgConversions.ResumeLayout(false);
			this.pgConversions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMaxTableColWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numMaxParagraphWidth)).EndInit();
			this.pgDiff.ResumeLayout(false);
			this.pgDiff.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numContextLines)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numBinaryColumns)).EndInit();
			this.pgGeneral.ResumeLayout(false);
			this.pgGeneral.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMaxFileHistory)).EndInit();
			this.pgAddIns.ResumeLayout(false);
			this.pgColors.ResumeLayout(false);
			this.pgColors.PerformLayout();
			this.pgFilePatterns.ResumeLayout(false);
			this.pgFilePatterns.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the six navigation ButtonItems that UnCheckButtons iterates and casts.
        /// </summary>
        private DevComponents.DotNetBar.ItemPanel ipMain;
		private DevComponents.DotNetBar.ButtonItem butDiff;
		private DevComponents.DotNetBar.ButtonItem butColors;
        private TORTALIX.WinControls.AdvancedPictureBox advancedPictureBox1;
		/// <summary>
		/// Its ActivePage is the page that ValidPage validates and that the navigation handlers
		/// change.
		/// </summary>
		private TORTALIX.WinControls.AdvancedPages pgsMain;
		private TORTALIX.WinControls.AdvancedButton butOk;
		private TORTALIX.WinControls.AdvancedButton butCancel;
		private TORTALIX.WinControls.AdvancedPage pgDiff;
		private TORTALIX.WinControls.AdvancedCheckBox chkTrimSpace;
		private TORTALIX.WinControls.AdvancedCheckBox chkIgnoreSpace;
		private TORTALIX.WinControls.AdvancedCheckBox chkIgnoreCase;
		private TORTALIX.WinControls.AdvancedCheckBox chkCompareDiffLines;
        private TORTALIX.WinControls.AdvancedLabel labBinaryVewNoOfColumns;
		private TORTALIX.WinControls.AdvancedNumericUpDown numBinaryColumns;
		/// <summary>
		/// Filled by LoadEnums in LoadOptions; its SelectedIndex is read back as a
		/// ByteDumpNumberBase.
		/// </summary>
		private TORTALIX.WinControls.AdvancedComboBox cmbBinaryView;
		private TORTALIX.WinControls.AdvancedLabel labBinaryViewNumberBase;
        private DevComponents.DotNetBar.ButtonItem butConversions;
		private TORTALIX.WinControls.AdvancedPage pgColors;
		private TORTALIX.WinControls.AdvancedPage pgConversions;
		private TORTALIX.WinControls.AdvancedCheckBox chkConvertWordFilesToText;
		private TORTALIX.WinControls.AdvancedCheckBox chkCompareImagesVisually;
		private TORTALIX.WinControls.AdvancedLabel labLinesAddedOnLeft;
		private TORTALIX.WinControls.AdvancedColorComboBox cmbColorScreenChanged1Line;
		private TORTALIX.WinControls.AdvancedLabel labChangedCharacters;
		private TORTALIX.WinControls.AdvancedLabel labLinesChanged;
		private TORTALIX.WinControls.AdvancedLabel labLinesAddedOnRight;
        private TORTALIX.WinControls.AdvancedColorComboBox cmbColorScreenEmpty;
        private TORTALIX.WinControls.AdvancedColorComboBox cmbColorScreenChangedLine;
        private TORTALIX.WinControls.AdvancedColorComboBox cmbColorScreenChanged2Line;
		private TORTALIX.WinControls.AdvancedLabel labScreenColors;
        private TORTALIX.WinControls.AdvancedColorComboBox cmbColorPrintEmpty;
        private TORTALIX.WinControls.AdvancedColorComboBox cmbColorPrintChangedLine;
        private TORTALIX.WinControls.AdvancedColorComboBox cmbColorPrintChanged2Line;
        private TORTALIX.WinControls.AdvancedColorComboBox cmbColorPrintChanged1Line;
		private TORTALIX.WinControls.AdvancedLabel labPrinterColors;
        private DevComponents.DotNetBar.ButtonItem butGeneral;
        private TORTALIX.WinControls.AdvancedPage pgGeneral;
        private TORTALIX.WinControls.AdvancedLabel labMaxFilesInHistory;
		private TORTALIX.WinControls.AdvancedNumericUpDown numMaxFileHistory;
        private TORTALIX.WinControls.AdvancedCheckBox chkShowFirstDiff;
		private TORTALIX.WinControls.AdvancedLabel labNumberOfContextLines;
		private TORTALIX.WinControls.AdvancedNumericUpDown numContextLines;
		private TORTALIX.WinControls.AdvancedCheckBox chkShowStartUpForm;
        private TORTALIX.WinControls.AdvancedColorComboBox cmbColorPrintChangedChar;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel1;
        private TORTALIX.WinControls.AdvancedColorComboBox cmbColorScreenChangedChar;
		/// <summary>
		/// Wired to butResetToDefaults_Click. InitializeComponent sets it to Visible = false.
		/// </summary>
		private TORTALIX.WinControls.AdvancedButton butResetToDefaults;
		private TORTALIX.WinControls.AdvancedCheckBox chkShowNavigatorStrip;
        private DevComponents.DotNetBar.ButtonItem butFilePatterns;
        private TORTALIX.WinControls.AdvancedPage pgFilePatterns;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel2;
        private TORTALIX.WinControls.AdvancedTextBox txtHtml;
        private TORTALIX.WinControls.AdvancedTextBox txtIniFile;
        private TORTALIX.WinControls.AdvancedTextBox txtVBScript;
        private TORTALIX.WinControls.AdvancedTextBox txtBatchFile;
        private TORTALIX.WinControls.AdvancedTextBox txtSQL;
        private TORTALIX.WinControls.AdvancedTextBox txtDelphiForm;
        private TORTALIX.WinControls.AdvancedTextBox txtDelphiSource;
        private TORTALIX.WinControls.AdvancedTextBox txtCBuilder;
        private TORTALIX.WinControls.AdvancedTextBox txtC;
        private TORTALIX.WinControls.AdvancedLabel labDelphiSource;
        private TORTALIX.WinControls.AdvancedTextBox txtCSharp;
        private TORTALIX.WinControls.AdvancedTextBox txtJScript;
        private TORTALIX.WinControls.AdvancedTextBox txtVBNet;
        private TORTALIX.WinControls.AdvancedTextBox txtXml;
        private TORTALIX.WinControls.AdvancedLabel labC;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel3;
        private TORTALIX.WinControls.AdvancedLabel labCBuilder;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel4;
        private TORTALIX.WinControls.AdvancedLabel labSQL;
        private TORTALIX.WinControls.AdvancedLabel labJScript;
        private TORTALIX.WinControls.AdvancedLabel labVBNet;
        private TORTALIX.WinControls.AdvancedLabel labVBScript;
        private TORTALIX.WinControls.AdvancedLabel labIniFile;
        private TORTALIX.WinControls.AdvancedLabel labXml;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel5;
        private TORTALIX.WinControls.AdvancedLabel labBatchFile;
        /// <summary>
        /// Holds the comma-separated tab stops that LoadOptions writes and SaveOptions parses.
        /// </summary>
        private TORTALIX.WinControls.AdvancedTextBox txtTabStops;
        private TORTALIX.WinControls.AdvancedLabel labTabStops;
        private TORTALIX.WinControls.AdvancedTextBox txtGraphicPatterns;
        private TORTALIX.WinControls.AdvancedTextBox txtNewWordPatterns;
        private TORTALIX.WinControls.AdvancedTextBox txtOldWordPatterns;
        private TORTALIX.WinControls.AdvancedLabel labGraphicFilePatterns;
        private TORTALIX.WinControls.AdvancedLabel labWord2007DocumentFlePatterns;
        private TORTALIX.WinControls.AdvancedLabel labWordDocumentFilePatterns;
		private TORTALIX.WinControls.AdvancedButton butHelp;
		private TORTALIX.WinControls.AdvancedLabel labFixedFonts;
		private TORTALIX.WinControls.AdvancedFontButton butFontPrinterFixed;
		private TORTALIX.WinControls.AdvancedFontButton butFontScreenFixed;
		private TORTALIX.WinControls.AdvancedLabel labPrinterFont;
		private TORTALIX.WinControls.AdvancedLabel labScreenFont;
		private TORTALIX.WinControls.AdvancedLabel labProportionalFonts;
		private TORTALIX.WinControls.AdvancedFontButton butFontPrinterProportional;
		private TORTALIX.WinControls.AdvancedFontButton butFontScreenProportional;
		private TORTALIX.WinControls.AdvancedCheckBox chkExpandTabs;
		private TORTALIX.WinControls.AdvancedTextBox txtNewExcelPatterns;
		private TORTALIX.WinControls.AdvancedTextBox txtOldExcelPatterns;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel6;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel7;
		private TORTALIX.WinControls.AdvancedCheckBox chkConvertExcelFilesToText;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel9;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel8;
		private TORTALIX.WinControls.AdvancedNumericUpDown numMaxTableColWidth;
		private TORTALIX.WinControls.AdvancedNumericUpDown numMaxParagraphWidth;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel10;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel11;
		private TORTALIX.WinControls.AdvancedCheckBox chkAutoChangeEncoding;
		private TORTALIX.WinControls.AdvancedTextBox txtPdfPatterns;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel12;
		private TORTALIX.WinControls.AdvancedCheckBox chkConvertPdfFilesToText;
		private DevComponents.DotNetBar.ButtonItem butAddIns;
		private TORTALIX.WinControls.AdvancedPage pgAddIns;
		private TORTALIX.WinControls.AdvancedButton butVisualStudio2019;
		private TORTALIX.WinControls.AdvancedButton butVisualStudio2013;
		private TORTALIX.WinControls.AdvancedButton butVisualStudio2012;
		private TORTALIX.WinControls.AdvancedButton butVisualStudio2017;
		private TORTALIX.WinControls.AdvancedButton butVisualStudio2015;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel16;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel15;
		private TORTALIX.WinControls.AdvancedTextBox txtRtfPatterns;
		private TORTALIX.WinControls.AdvancedLabel advancedLabel13;
		private TORTALIX.WinControls.AdvancedCheckBox chkConvertRtfFilesToText;
		/// <summary>
		/// Declared last but placed on pgAddIns with the other Visual Studio install buttons.
		/// </summary>
		private TORTALIX.WinControls.AdvancedButton butVisualStudio2022;
		#endregion
	}
}
