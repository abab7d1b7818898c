/*
 * Dialog for editing application options across seven pages, chosen from a vertical button list on
 * the left. Each time the form is shown, LoadOptions copies values from three shared option
 * objects into the controls. Only the OK button calls SaveOptions, which writes the controls back
 * into those same objects, so Cancel or closing the window leaves them untouched. Every page
 * switch, and OK, first validates the active page and stops if that fails. ASCII file patterns are
 * stored as one semicolon-separated string but edited one per line, so load and save convert
 * between the two forms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using TORTALIX.WinControls;
using TORTALIX.General;
using TORTALIX.Company;
using LorneTor;
using TORTALIX.ArchiveCommon;
using System.Windows.Forms.VisualStyles;

namespace TorteNor
{
    public class SyncOptionsForm : AdvancedForm
    {
        private IContainer components;
        /// <summary>
        /// Side list holding the seven ButtonItems that select pages; UnCheckButtons relies on
        /// every item in it being a ButtonItem.
        /// </summary>
        private DevComponents.DotNetBar.ItemPanel ipMain;
        private DevComponents.DotNetBar.ButtonItem butOpeningFiles;
        private AdvancedPictureBox advancedPictureBox1;
        /// <summary>
        /// Page container whose ActivePage is the page validated before any switch or save.
        /// </summary>
        private AdvancedPages pgsMain;
        private AdvancedPage pgOpeningFiles;
        private AdvancedButton butOk;
        private AdvancedButton butCancel;
        private DevComponents.DotNetBar.ButtonItem butGeneral;
        private AdvancedPage pgGeneral;
        private AdvancedLabel labMaxFilesInHistory;
        private AdvancedNumericUpDown numMaxFileHistory;
        private AdvancedLabel advancedLabel6;
        private AdvancedCheckBox chkShowStartUpForm;
        private AdvancedButton butResetToDefaults;
        private AdvancedTextBox txtOpenWarnPatterns;
        private AdvancedLabel advancedLabel7;
        private DevComponents.DotNetBar.ButtonItem butFTP;
        private AdvancedPage pgFTP;
        private AdvancedTextBox txtAsciiPatterns;
        private AdvancedLabel advancedLabel1;
        private DevComponents.DotNetBar.ButtonItem butArchiving;
        private DevComponents.DotNetBar.ButtonItem butArchiveFilePatterns;
        private DevComponents.DotNetBar.ButtonItem butArchiveAutoPurge;
        private AdvancedPage pgArchiveAutoPurge;
        private AdvancedPage pgArchiveFilePatterns;
        private AdvancedPage pgArchiving;
        private AdvancedLabel advancedLabel5;
        private AdvancedLabel advancedLabel4;
        private AdvancedLabel advancedLabel3;
        private AdvancedLabel advancedLabel2;
        private AdvancedTextBox txtZipExcludePatterns;
        private AdvancedLabel labExcludePatterns;
        private AdvancedCheckBox chkZipContents;
        private AdvancedLabel labArchiveBaseFolder;
        private AdvancedDirEdit deArchiveBaseDir;
        private AdvancedLabel labFileExcludePatterns;
        private AdvancedLabel labFileIncludePatterns;
        private AdvancedTextBox txtArchiveExcludePatterns;
        private AdvancedTextBox txtArchiveIncludePatterns;
        private AdvancedLabel label12;
        private NumericUpDown numPurgeMinRev;
        private AdvancedLabel label11;
        private AdvancedCheckBox chkPurgeDelOldDesc;
        private AdvancedLabel label10;
        private AdvancedComboBox cmbPurgeDelOldType;
        private NumericUpDown numPurgeDelOldNo;
        private AdvancedCheckBox chkPurgeDelOld;
        private AdvancedLabel advancedLabel8;
        private AdvancedLabel advancedLabel9;
        private AdvancedLabel advancedLabel10;
        private AdvancedComboBox cmbHomePairDoubleClick;
        private AdvancedLabel advancedLabel11;
        private AdvancedButton butHelp;
        private AdvancedCheckBox chkUseNewPairWizard;
        private DevComponents.DotNetBar.ButtonItem butInfectionDetection;
        private AdvancedPage pgInfectionDetection;
        private AdvancedCheckBox chkDetectInfectedFiles;
        private AdvancedLabel advancedLabel12;
        private AdvancedLabel advancedLabel13;
        private AdvancedNumericUpDown numDetectInfectedFilesPercentChanged;
        private AdvancedNumericUpDown numDetectInfectedFilesMinCount;
        private AdvancedLabel advancedLabel14;
        private AdvancedLabel advancedLabel15;
        private AdvancedLabel advancedLabel16;
        private AdvancedFileEdit feTextEditorProgram;
        private AdvancedTextBox txtTextEditorProgramParams;
        private AdvancedLabel labParameters;
        private AdvancedLabel labProgram;
        private AdvancedLabel advancedLabel17;

        public SyncOptionsForm()
        {
            InitializeComponent();
            // Topic number passed to HelpTools.ShowTopic by butHelp_Click.
            HelpTopicId = 20;
        }

        /// <summary>
        /// Options are loaded after the base Shown handling, so the controls show the store values
        /// current at the moment the form appears.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            LoadOptions();
        }

        /// <summary>
        /// These properties fetch the shared objects from their stores on each use; the form keeps
        /// no copy, so every assignment in SaveOptions goes straight into the shared object.
        /// </summary>
        private SyncOptions Options { get { return SyncOptionsStore.Options; } }
        private FilePatternOptions PatternOptions { get { return FilePatternOptions.OptionsStore.Settings; } }
        private ArchiveCommonOptions ArchiveOptions { get { return ArchiveCommonOptionsStore.Options; } }

        /// <summary>
        /// A NumericUpDown throws if given a value outside its Minimum and Maximum, and a ComboBox
        /// throws for an index past its items. Stored values must fit the ranges set in
        /// InitializeComponent: file history 1 to 100, infection count 1 to 1000000, percent 1 to
        /// 100, purge age at least 1.
        /// </summary>
        private void LoadOptions()
        {
            chkShowStartUpForm.Checked = Options.ShowStartUpForm;
            chkUseNewPairWizard.Checked = Options.UseNewPairWizard;
            numMaxFileHistory.Value = Options.MaxFileHistory;
            // The enum value is used directly as the item index, so the enum order must match the
            // item order: Edit Settings, Open Folders, Compare Folders, Synchronise.
            cmbHomePairDoubleClick.SelectedIndex = (int)Options.HomePairDoubleClick;
            deArchiveBaseDir.Text = ArchiveOptions.ArchiveBaseDir;
            chkZipContents.Checked = ArchiveOptions.ZipContents;
            txtZipExcludePatterns.Text = ArchiveOptions.ZipExcludePatterns;
            // The pattern arrays map one element per text line, with no trimming or filtering.
            txtArchiveIncludePatterns.Lines = Options.ArchiveIncludePatterns;
            txtArchiveExcludePatterns.Lines = Options.ArchiveExcludePatterns;
            chkPurgeDelOld.Checked = Options.AutoPurge.DeleteOld;
            numPurgeDelOldNo.Value = Options.AutoPurge.DeleteOldNo;
            cmbPurgeDelOldType.SelectedIndex = (int)Options.AutoPurge.DeleteOldType;
            chkPurgeDelOldDesc.Checked = Options.AutoPurge.DeleteOldDesc;
            numPurgeMinRev.Value = Options.AutoPurge.MinRevisions;
            txtOpenWarnPatterns.Text = Options.OpenWarnPatterns;
            feTextEditorProgram.FileName = Options.TextEditorProgram;
            txtTextEditorProgramParams.Text = Options.TextEditorProgramParams;
            // Example: "*.txt; *.htm;;*.css" splits into "*.txt", " *.htm" and "*.css". The empty
            // entry is dropped and each entry is trimmed and put on its own line.
            string[] w = PatternOptions.AsciiTextFilePatterns.Split(new string[] { ";" },
                    StringSplitOptions.RemoveEmptyEntries);
            StringBuilder s = new StringBuilder();
            foreach (string v in w)
            {
                s.AppendLine(v.Trim());

            }
            txtAsciiPatterns.Text = s.ToString();
            chkDetectInfectedFiles.Checked = Options.DetectInfectedFiles;
            numDetectInfectedFilesMinCount.Value = Options.DetectInfectedFilesMinCount;
            numDetectInfectedFilesPercentChanged.Value = Options.DetectInfectedFilesPercentChanged;
        }

        /// <summary>
        /// Every value is written back unconditionally, including ones on pages the user never
        /// opened; those still hold what LoadOptions put there.
        /// </summary>
        private void SaveOptions()
        {
            Options.ShowStartUpForm = chkShowStartUpForm.Checked;
            Options.UseNewPairWizard = chkUseNewPairWizard.Checked;
            // Decimal to int is exact here because the up-down controls keep the default of zero
            // decimal places.
            Options.MaxFileHistory = (int)numMaxFileHistory.Value;
            Options.HomePairDoubleClick = (HomePairDoubleClick)cmbHomePairDoubleClick.SelectedIndex;
            Options.OpenWarnPatterns = txtOpenWarnPatterns.Text;
            Options.TextEditorProgram = feTextEditorProgram.FileName;
            Options.TextEditorProgramParams = txtTextEditorProgramParams.Text;
            ArchiveOptions.ArchiveBaseDir = deArchiveBaseDir.Text;
            ArchiveOptions.ZipContents = chkZipContents.Checked;
            ArchiveOptions.ZipExcludePatterns = txtZipExcludePatterns.Text;
            // Lines includes blank lines, so an empty line typed in the box is stored as an empty
            // pattern.
            Options.ArchiveIncludePatterns = txtArchiveIncludePatterns.Lines;
            Options.ArchiveExcludePatterns = txtArchiveExcludePatterns.Lines;
            Options.AutoPurge.DeleteOld = chkPurgeDelOld.Checked;
            Options.AutoPurge.DeleteOldNo = (int)numPurgeDelOldNo.Value;
            Options.AutoPurge.DeleteOldType = (DeleteOldType)cmbPurgeDelOldType.SelectedIndex;
            Options.AutoPurge.DeleteOldDesc = chkPurgeDelOldDesc.Checked;
            Options.AutoPurge.MinRevisions = (int)numPurgeMinRev.Value;
            StringBuilder s = new StringBuilder();
            // Example: lines "*.txt", "" and " *.htm " build "*.txt;*.htm;". The trailing
            // semicolon is then trimmed to give "*.txt;*.htm", and all blank lines give an empty
            // string.
            foreach (string v in txtAsciiPatterns.Lines)
            {
                if (v.Trim() != String.Empty)
                {
                    s.Append(v.Trim() + ";");
                }
            }
            PatternOptions.AsciiTextFilePatterns = s.ToString().Trim(new char[] { ';' });
            Options.DetectInfectedFiles = chkDetectInfectedFiles.Checked;
            Options.DetectInfectedFilesMinCount = (int)numDetectInfectedFilesMinCount.Value;
            Options.DetectInfectedFilesPercentChanged = (int)numDetectInfectedFilesPercentChanged.Value;
        }

        private void ResetOptions()
        {
            throw new Exception("No default settings are available yet.");
        }

        /// <summary>
        /// The foreach casts each item to ButtonItem, so adding any other item type to ipMain would
        /// throw here.
        /// </summary>
        private void UnCheckButtons()
        {
            foreach (DevComponents.DotNetBar.ButtonItem v in ipMain.Items)
            {
                v.Checked = false;
            }
        }

        /// <summary>
        /// Returns false when ValidControls rejects the active page; callers then leave the current
        /// page and buttons as they are.
        /// </summary>
        private bool ValidPage()
        {
            return ValidControls(pgsMain.ActivePage);
        }

        /// <summary>
        /// Each page button follows the same order: validate the page being left, clear every
        /// button, check its own button, then activate its page. This keeps exactly one button
        /// checked and in step with the shown page. All but this one also ignore the click while
        /// AppStatus.Busy is true.
        /// </summary>
        private void butGeneral_Click(object sender, EventArgs e)
        {
            if (!ValidPage())
            {
                return;
            }
            UnCheckButtons();
            butGeneral.Checked = true;
            pgGeneral.Activate();
        }

        private void butOpeningFiles_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
            {
                return;
            }
            if (!ValidPage())
            {
                return;
            }
            UnCheckButtons();
            butOpeningFiles.Checked = true;
            pgOpeningFiles.Activate();
        }

        private void butArchiving_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
            {
                return;
            }
            if (!ValidPage())
            {
                return;
            }
            UnCheckButtons();
            butArchiving.Checked = true;
            pgArchiving.Activate();
        }

        private void butArchiveFilePatterns_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
            {
                return;
            }
            if (!ValidPage())
            {
                return;
            }
            UnCheckButtons();
            butArchiveFilePatterns.Checked = true;
            pgArchiveFilePatterns.Activate();
        }

        private void butArchiveAutoPurge_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
            {
                return;
            }
            if (!ValidPage())
            {
                return;
            }
            UnCheckButtons();
            butArchiveAutoPurge.Checked = true;
            pgArchiveAutoPurge.Activate();
        }

        private void butFTP_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
            {
                return;
            }
            if (!ValidPage())
            {
                return;
            }
            UnCheckButtons();
            butFTP.Checked = true;
            pgFTP.Activate();
        }

        private void butInfectionDetection_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
            {
                return;
            }
            if (!ValidPage())
            {
                return;
            }
            UnCheckButtons();
            butInfectionDetection.Checked = true;
            pgInfectionDetection.Activate();
        }

        /// <summary>
        /// Only the active page is validated before saving. Setting DialogResult closes the modal
        /// dialog and reports OK to the caller.
        /// </summary>
        private void butOk_Click(object sender, EventArgs e)
        {
            if (!ValidPage())
            {
                return;
            }
            SaveOptions();
            DialogResult = DialogResult.OK;
        }

        private void butResetToDefaults_Click(object sender, EventArgs e)
        {
            if (!Prompt.Confirm("Are you sure you want to reset options to defaults? (not supported yet)", false))
            {
                return;
            }
            ResetOptions();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Opens the help topic set in the constructor, with this form as owner.
        /// </summary>
        private void butHelp_Click(object sender, EventArgs e)
        {
            HelpTools.ShowTopic(this, HelpTopicId);
        }

        /// <summary>
        /// Disposes the designer component container, if one was created, before the base form
        /// releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out every control and page. The Pages order matches the button order in
        /// ipMain. butCancel carries DialogResult.Cancel and is the CancelButton, so Escape closes
        /// the form without reaching SaveOptions. AcceptButton is butOk, so Enter goes through the
        /// same validation as clicking OK.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncOptionsForm));
            this.ipMain = new DevComponents.DotNetBar.ItemPanel();
            this.butGeneral = new DevComponents.DotNetBar.ButtonItem();
            this.butOpeningFiles = new DevComponents.DotNetBar.ButtonItem();
            this.butArchiving = new DevComponents.DotNetBar.ButtonItem();
            this.butArchiveFilePatterns = new DevComponents.DotNetBar.ButtonItem();
            this.butArchiveAutoPurge = new DevComponents.DotNetBar.ButtonItem();
            this.butFTP = new DevComponents.DotNetBar.ButtonItem();
            this.butInfectionDetection = new DevComponents.DotNetBar.ButtonItem();
            this.advancedPictureBox1 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.pgsMain = new TORTALIX.WinControls.AdvancedPages();
            this.pgGeneral = new TORTALIX.WinControls.AdvancedPage();
            this.chkUseNewPairWizard = new TORTALIX.WinControls.AdvancedCheckBox();
            this.cmbHomePairDoubleClick = new TORTALIX.WinControls.AdvancedComboBox();
            this.advancedLabel11 = new TORTALIX.WinControls.AdvancedLabel();
            this.chkShowStartUpForm = new TORTALIX.WinControls.AdvancedCheckBox();
            this.labMaxFilesInHistory = new TORTALIX.WinControls.AdvancedLabel();
            this.numMaxFileHistory = new TORTALIX.WinControls.AdvancedNumericUpDown();
            this.pgInfectionDetection = new TORTALIX.WinControls.AdvancedPage();
            this.advancedLabel16 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel15 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel14 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel13 = new TORTALIX.WinControls.AdvancedLabel();
            this.numDetectInfectedFilesPercentChanged = new TORTALIX.WinControls.AdvancedNumericUpDown();
            this.numDetectInfectedFilesMinCount = new TORTALIX.WinControls.AdvancedNumericUpDown();
            this.chkDetectInfectedFiles = new TORTALIX.WinControls.AdvancedCheckBox();
            this.advancedLabel12 = new TORTALIX.WinControls.AdvancedLabel();
            this.pgOpeningFiles = new TORTALIX.WinControls.AdvancedPage();
            this.feTextEditorProgram = new TORTALIX.WinControls.AdvancedFileEdit();
            this.txtTextEditorProgramParams = new TORTALIX.WinControls.AdvancedTextBox();
            this.labParameters = new TORTALIX.WinControls.AdvancedLabel();
            this.labProgram = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel17 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel6 = new TORTALIX.WinControls.AdvancedLabel();
            this.txtOpenWarnPatterns = new TORTALIX.WinControls.AdvancedTextBox();
            this.pgArchiving = new TORTALIX.WinControls.AdvancedPage();
            this.advancedLabel5 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel4 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel3 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel2 = new TORTALIX.WinControls.AdvancedLabel();
            this.txtZipExcludePatterns = new TORTALIX.WinControls.AdvancedTextBox();
            this.labExcludePatterns = new TORTALIX.WinControls.AdvancedLabel();
            this.chkZipContents = new TORTALIX.WinControls.AdvancedCheckBox();
            this.labArchiveBaseFolder = new TORTALIX.WinControls.AdvancedLabel();
            this.deArchiveBaseDir = new TORTALIX.WinControls.AdvancedDirEdit();
            this.pgArchiveFilePatterns = new TORTALIX.WinControls.AdvancedPage();
            this.advancedLabel7 = new TORTALIX.WinControls.AdvancedLabel();
            this.labFileExcludePatterns = new TORTALIX.WinControls.AdvancedLabel();
            this.labFileIncludePatterns = new TORTALIX.WinControls.AdvancedLabel();
            this.txtArchiveExcludePatterns = new TORTALIX.WinControls.AdvancedTextBox();
            this.txtArchiveIncludePatterns = new TORTALIX.WinControls.AdvancedTextBox();
            this.pgArchiveAutoPurge = new TORTALIX.WinControls.AdvancedPage();
            this.advancedLabel10 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel9 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel8 = new TORTALIX.WinControls.AdvancedLabel();
            this.label12 = new TORTALIX.WinControls.AdvancedLabel();
            this.numPurgeMinRev = new System.Windows.Forms.NumericUpDown();
            this.label11 = new TORTALIX.WinControls.AdvancedLabel();
            this.chkPurgeDelOldDesc = new TORTALIX.WinControls.AdvancedCheckBox();
            this.label10 = new TORTALIX.WinControls.AdvancedLabel();
            this.cmbPurgeDelOldType = new TORTALIX.WinControls.AdvancedComboBox();
            this.numPurgeDelOldNo = new System.Windows.Forms.NumericUpDown();
            this.chkPurgeDelOld = new TORTALIX.WinControls.AdvancedCheckBox();
            this.pgFTP = new TORTALIX.WinControls.AdvancedPage();
            this.txtAsciiPatterns = new TORTALIX.WinControls.AdvancedTextBox();
            this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
            this.butOk = new TORTALIX.WinControls.AdvancedButton();
            this.butCancel = new TORTALIX.WinControls.AdvancedButton();
            this.butResetToDefaults = new TORTALIX.WinControls.AdvancedButton();
            this.butHelp = new TORTALIX.WinControls.AdvancedButton();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pgsMain)).BeginInit();
            this.pgsMain.SuspendLayout();
            this.pgGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxFileHistory)).BeginInit();
            this.pgInfectionDetection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDetectInfectedFilesPercentChanged)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDetectInfectedFilesMinCount)).BeginInit();
            this.pgOpeningFiles.SuspendLayout();
            this.pgArchiving.SuspendLayout();
            this.pgArchiveFilePatterns.SuspendLayout();
            this.pgArchiveAutoPurge.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPurgeMinRev)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPurgeDelOldNo)).BeginInit();
            this.pgFTP.SuspendLayout();
            this.SuspendLayout();
            // 
            // ipMain
            // 
            this.ipMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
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
            this.butOpeningFiles,
            this.butArchiving,
            this.butArchiveFilePatterns,
            this.butArchiveAutoPurge,
            this.butFTP,
            this.butInfectionDetection});
            this.ipMain.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.ipMain.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.ipMain.Location = new System.Drawing.Point(0, 135);
            this.ipMain.Name = "ipMain";
            this.ipMain.Size = new System.Drawing.Size(139, 203);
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
            // butOpeningFiles
            // 
            this.butOpeningFiles.Name = "butOpeningFiles";
            this.butOpeningFiles.Text = "Opening Files";
            this.butOpeningFiles.Click += new System.EventHandler(this.butOpeningFiles_Click);
            // 
            // butArchiving
            // 
            this.butArchiving.Name = "butArchiving";
            this.butArchiving.Text = "Archiving";
            this.butArchiving.Click += new System.EventHandler(this.butArchiving_Click);
            // 
            // butArchiveFilePatterns
            // 
            this.butArchiveFilePatterns.Name = "butArchiveFilePatterns";
            this.butArchiveFilePatterns.Text = "Archive File Patterns";
            this.butArchiveFilePatterns.Click += new System.EventHandler(this.butArchiveFilePatterns_Click);
            // 
            // butArchiveAutoPurge
            // 
            this.butArchiveAutoPurge.Name = "butArchiveAutoPurge";
            this.butArchiveAutoPurge.Text = "Archive Auto Purge";
            this.butArchiveAutoPurge.Click += new System.EventHandler(this.butArchiveAutoPurge_Click);
            // 
            // butFTP
            // 
            this.butFTP.Name = "butFTP";
            this.butFTP.Text = "FTP";
            this.butFTP.Click += new System.EventHandler(this.butFTP_Click);
            // 
            // butInfectionDetection
            // 
            this.butInfectionDetection.Name = "butInfectionDetection";
            this.butInfectionDetection.Text = "Infection Detection";
            this.butInfectionDetection.Click += new System.EventHandler(this.butInfectionDetection_Click);
            // 
            // advancedPictureBox1
            // 
            this.advancedPictureBox1.AutoZoomIfLarger = false;
            this.advancedPictureBox1.Image = global::TorteNor.Properties.Resources.Options128;
            this.advancedPictureBox1.Location = new System.Drawing.Point(0, 0);
            this.advancedPictureBox1.Name = "advancedPictureBox1";
            this.advancedPictureBox1.Size = new System.Drawing.Size(139, 134);
            this.advancedPictureBox1.TabIndex = 1;
            this.advancedPictureBox1.TabStop = false;
            // 
            // pgsMain
            // 
            this.pgsMain.ActivePage = this.pgOpeningFiles;
            this.pgsMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pgsMain.BackColor = System.Drawing.SystemColors.Window;
            this.pgsMain.Controls.Add(this.pgOpeningFiles);
            this.pgsMain.Controls.Add(this.pgArchiving);
            this.pgsMain.Controls.Add(this.pgInfectionDetection);
            this.pgsMain.Controls.Add(this.pgGeneral);
            this.pgsMain.Controls.Add(this.pgArchiveFilePatterns);
            this.pgsMain.Controls.Add(this.pgArchiveAutoPurge);
            this.pgsMain.Controls.Add(this.pgFTP);
            this.pgsMain.DescriptionLabel = null;
            this.pgsMain.KeepHistory = true;
            this.pgsMain.Location = new System.Drawing.Point(140, 0);
            this.pgsMain.Name = "pgsMain";
            this.pgsMain.Pages.Add(this.pgGeneral);
            this.pgsMain.Pages.Add(this.pgOpeningFiles);
            this.pgsMain.Pages.Add(this.pgArchiving);
            this.pgsMain.Pages.Add(this.pgArchiveFilePatterns);
            this.pgsMain.Pages.Add(this.pgArchiveAutoPurge);
            this.pgsMain.Pages.Add(this.pgFTP);
            this.pgsMain.Pages.Add(this.pgInfectionDetection);
            this.pgsMain.Size = new System.Drawing.Size(604, 338);
            this.pgsMain.TabIndex = 2;
            this.pgsMain.TabStop = false;
            this.pgsMain.Text = "advancedPages1";
            this.pgsMain.TitleLabel = null;
            this.pgsMain.WizardBackButton = null;
            this.pgsMain.WizardNextButton = null;
            // 
            // pgGeneral
            // 
            this.pgGeneral.AdvancedImageButton = null;
            this.pgGeneral.Controls.Add(this.chkUseNewPairWizard);
            this.pgGeneral.Controls.Add(this.cmbHomePairDoubleClick);
            this.pgGeneral.Controls.Add(this.advancedLabel11);
            this.pgGeneral.Controls.Add(this.chkShowStartUpForm);
            this.pgGeneral.Controls.Add(this.labMaxFilesInHistory);
            this.pgGeneral.Controls.Add(this.numMaxFileHistory);
            this.pgGeneral.Location = new System.Drawing.Point(0, 0);
            this.pgGeneral.Name = "pgGeneral";
            this.pgGeneral.Size = new System.Drawing.Size(604, 338);
            this.pgGeneral.TabIndex = 3;
            this.pgGeneral.ToolButton = null;
            // 
            // chkUseNewPairWizard
            // 
            this.chkUseNewPairWizard.AutoSize = true;
            this.chkUseNewPairWizard.Location = new System.Drawing.Point(17, 64);
            this.chkUseNewPairWizard.Name = "chkUseNewPairWizard";
            this.chkUseNewPairWizard.Size = new System.Drawing.Size(339, 17);
            this.chkUseNewPairWizard.TabIndex = 1;
            this.chkUseNewPairWizard.Text = "Use New Pair Wizard (beta only, not available in release version)";
            // 
            // cmbHomePairDoubleClick
            // 
            this.cmbHomePairDoubleClick.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHomePairDoubleClick.Items.AddRange(new object[] {
            "Edit Settings",
            "Open Folders",
            "Compare Folders",
            "Synchronise"});
            this.cmbHomePairDoubleClick.Location = new System.Drawing.Point(205, 227);
            this.cmbHomePairDoubleClick.Name = "cmbHomePairDoubleClick";
            this.cmbHomePairDoubleClick.Size = new System.Drawing.Size(237, 21);
            this.cmbHomePairDoubleClick.TabIndex = 3;
            // 
            // advancedLabel11
            // 
            this.advancedLabel11.AutoSize = true;
            this.advancedLabel11.Location = new System.Drawing.Point(8, 231);
            this.advancedLabel11.Name = "advancedLabel11";
            this.advancedLabel11.Size = new System.Drawing.Size(191, 13);
            this.advancedLabel11.TabIndex = 4;
            this.advancedLabel11.Text = "Double Click On My Home Computer";
            // 
            // chkShowStartUpForm
            // 
            this.chkShowStartUpForm.AutoSize = true;
            this.chkShowStartUpForm.Location = new System.Drawing.Point(17, 21);
            this.chkShowStartUpForm.Name = "chkShowStartUpForm";
            this.chkShowStartUpForm.Size = new System.Drawing.Size(180, 17);
            this.chkShowStartUpForm.TabIndex = 0;
            this.chkShowStartUpForm.Text = "Show Start Up Form When Open";
            // 
            // labMaxFilesInHistory
            // 
            this.labMaxFilesInHistory.AutoSize = true;
            this.labMaxFilesInHistory.Location = new System.Drawing.Point(28, 132);
            this.labMaxFilesInHistory.Name = "labMaxFilesInHistory";
            this.labMaxFilesInHistory.Size = new System.Drawing.Size(171, 13);
            this.labMaxFilesInHistory.TabIndex = 3;
            this.labMaxFilesInHistory.Text = "Maximum Items in Open Files History";
            // 
            // numMaxFileHistory
            // 
            this.numMaxFileHistory.Location = new System.Drawing.Point(205, 128);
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
            // pgInfectionDetection
            // 
            this.pgInfectionDetection.AdvancedImageButton = null;
            this.pgInfectionDetection.Controls.Add(this.advancedLabel16);
            this.pgInfectionDetection.Controls.Add(this.advancedLabel15);
            this.pgInfectionDetection.Controls.Add(this.advancedLabel14);
            this.pgInfectionDetection.Controls.Add(this.advancedLabel13);
            this.pgInfectionDetection.Controls.Add(this.numDetectInfectedFilesPercentChanged);
            this.pgInfectionDetection.Controls.Add(this.numDetectInfectedFilesMinCount);
            this.pgInfectionDetection.Controls.Add(this.chkDetectInfectedFiles);
            this.pgInfectionDetection.Controls.Add(this.advancedLabel12);
            this.pgInfectionDetection.Location = new System.Drawing.Point(0, 0);
            this.pgInfectionDetection.Name = "pgInfectionDetection";
            this.pgInfectionDetection.Size = new System.Drawing.Size(604, 338);
            this.pgInfectionDetection.TabIndex = 8;
            this.pgInfectionDetection.ToolButton = null;
            // 
            // advancedLabel16
            // 
            this.advancedLabel16.AutoSize = true;
            this.advancedLabel16.Location = new System.Drawing.Point(471, 190);
            this.advancedLabel16.Name = "advancedLabel16";
            this.advancedLabel16.Size = new System.Drawing.Size(15, 13);
            this.advancedLabel16.TabIndex = 28;
            this.advancedLabel16.Text = "%";
            // 
            // advancedLabel15
            // 
            this.advancedLabel15.Location = new System.Drawing.Point(12, 74);
            this.advancedLabel15.Name = "advancedLabel15";
            this.advancedLabel15.Size = new System.Drawing.Size(581, 38);
            this.advancedLabel15.TabIndex = 27;
            this.advancedLabel15.Text = "These options instruct the application to automatically check whether a folder may be infected (i.e. " +
    "consisting mainly of new or changed files). It will warn the user if so.";
            // 
            // advancedLabel14
            // 
            this.advancedLabel14.AutoSize = true;
            this.advancedLabel14.Location = new System.Drawing.Point(73, 190);
            this.advancedLabel14.Name = "advancedLabel14";
            this.advancedLabel14.Size = new System.Drawing.Size(333, 13);
            this.advancedLabel14.TabIndex = 26;
            this.advancedLabel14.Text = "It will warn the user if more than this % of the number of files have been changed";
            // 
            // advancedLabel13
            // 
            this.advancedLabel13.AutoSize = true;
            this.advancedLabel13.Location = new System.Drawing.Point(97, 155);
            this.advancedLabel13.Name = "advancedLabel13";
            this.advancedLabel13.Size = new System.Drawing.Size(309, 13);
            this.advancedLabel13.TabIndex = 25;
            this.advancedLabel13.Text = "It will warn the user if more than this number of files have been changed";
            // 
            // numDetectInfectedFilesPercentChanged
            // 
            this.numDetectInfectedFilesPercentChanged.Location = new System.Drawing.Point(410, 186);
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
            this.numDetectInfectedFilesPercentChanged.TabIndex = 24;
            this.numDetectInfectedFilesPercentChanged.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numDetectInfectedFilesMinCount
            // 
            this.numDetectInfectedFilesMinCount.Location = new System.Drawing.Point(410, 151);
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
            this.numDetectInfectedFilesMinCount.TabIndex = 23;
            this.numDetectInfectedFilesMinCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // chkDetectInfectedFiles
            // 
            this.chkDetectInfectedFiles.AutoSize = true;
            this.chkDetectInfectedFiles.Location = new System.Drawing.Point(29, 122);
            this.chkDetectInfectedFiles.Name = "chkDetectInfectedFiles";
            this.chkDetectInfectedFiles.Size = new System.Drawing.Size(555, 17);
            this.chkDetectInfectedFiles.TabIndex = 22;
            this.chkDetectInfectedFiles.Text = "Check if folder may be infected when invoked using command line and warn user if s" +
    "o";
            // 
            // advancedLabel12
            // 
            this.advancedLabel12.Location = new System.Drawing.Point(12, 9);
            this.advancedLabel12.Name = "advancedLabel12";
            this.advancedLabel12.Size = new System.Drawing.Size(581, 65);
            this.advancedLabel12.TabIndex = 21;
            this.advancedLabel12.Text = resources.GetString("advancedLabel12.Text");
            // 
            // pgOpeningFiles
            // 
            this.pgOpeningFiles.AdvancedImageButton = null;
            this.pgOpeningFiles.Controls.Add(this.feTextEditorProgram);
            this.pgOpeningFiles.Controls.Add(this.txtTextEditorProgramParams);
            this.pgOpeningFiles.Controls.Add(this.labParameters);
            this.pgOpeningFiles.Controls.Add(this.labProgram);
            this.pgOpeningFiles.Controls.Add(this.advancedLabel17);
            this.pgOpeningFiles.Controls.Add(this.advancedLabel6);
            this.pgOpeningFiles.Controls.Add(this.txtOpenWarnPatterns);
            this.pgOpeningFiles.Location = new System.Drawing.Point(0, 0);
            this.pgOpeningFiles.Name = "pgOpeningFiles";
            this.pgOpeningFiles.Size = new System.Drawing.Size(604, 338);
            this.pgOpeningFiles.TabIndex = 0;
            this.pgOpeningFiles.ToolButton = null;
            // 
            // feTextEditorProgram
            // 
            this.feTextEditorProgram.AutoCompletePath = false;
            this.feTextEditorProgram.BackColor = System.Drawing.SystemColors.Window;
            this.feTextEditorProgram.CheckFileExists = false;
            this.feTextEditorProgram.FileName = "";
            this.feTextEditorProgram.Location = new System.Drawing.Point(97, 146);
            this.feTextEditorProgram.Name = "feTextEditorProgram";
            this.feTextEditorProgram.Size = new System.Drawing.Size(496, 20);
            this.feTextEditorProgram.TabIndex = 1;
            this.feTextEditorProgram.TextBackColor = System.Drawing.SystemColors.Window;
            this.feTextEditorProgram.TextForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // txtTextEditorProgramParams
            // 
            this.txtTextEditorProgramParams.Location = new System.Drawing.Point(97, 172);
            this.txtTextEditorProgramParams.Name = "txtTextEditorProgramParams";
            this.txtTextEditorProgramParams.Size = new System.Drawing.Size(496, 20);
            this.txtTextEditorProgramParams.TabIndex = 2;
            // 
            // labParameters
            // 
            this.labParameters.AutoSize = true;
            this.labParameters.Location = new System.Drawing.Point(31, 176);
            this.labParameters.Name = "labParameters";
            this.labParameters.Size = new System.Drawing.Size(60, 13);
            this.labParameters.TabIndex = 11;
            this.labParameters.Text = "Parameters";
            // 
            // labProgram
            // 
            this.labProgram.AutoSize = true;
            this.labProgram.Location = new System.Drawing.Point(45, 150);
            this.labProgram.Name = "labProgram";
            this.labProgram.Size = new System.Drawing.Size(46, 13);
            this.labProgram.TabIndex = 10;
            this.labProgram.Text = "Program";
            // 
            // advancedLabel17
            // 
            this.advancedLabel17.AutoSize = true;
            this.advancedLabel17.Location = new System.Drawing.Point(12, 121);
            this.advancedLabel17.Name = "advancedLabel17";
            this.advancedLabel17.Size = new System.Drawing.Size(359, 13);
            this.advancedLabel17.TabIndex = 9;
            this.advancedLabel17.Text = "Text or HTML Editor For Editing (You can include textual file extensions after ";
            // 
            // advancedLabel6
            // 
            this.advancedLabel6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel6.Location = new System.Drawing.Point(12, 9);
            this.advancedLabel6.Name = "advancedLabel6";
            this.advancedLabel6.Size = new System.Drawing.Size(581, 35);
            this.advancedLabel6.TabIndex = 1;
            this.advancedLabel6.Text = "These file patterns indicate files that should produce a warning when opening (i." +
    "e. because they may contain source code or other system critical files).";
            // 
            // txtOpenWarnPatterns
            // 
            this.txtOpenWarnPatterns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOpenWarnPatterns.Location = new System.Drawing.Point(12, 52);
            this.txtOpenWarnPatterns.Name = "txtOpenWarnPatterns";
            this.txtOpenWarnPatterns.Size = new System.Drawing.Size(581, 20);
            this.txtOpenWarnPatterns.TabIndex = 0;
            // 
            // pgArchiving
            // 
            this.pgArchiving.AdvancedImageButton = null;
            this.pgArchiving.Controls.Add(this.advancedLabel5);
            this.pgArchiving.Controls.Add(this.advancedLabel4);
            this.pgArchiving.Controls.Add(this.advancedLabel3);
            this.pgArchiving.Controls.Add(this.advancedLabel2);
            this.pgArchiving.Controls.Add(this.txtZipExcludePatterns);
            this.pgArchiving.Controls.Add(this.labExcludePatterns);
            this.pgArchiving.Controls.Add(this.chkZipContents);
            this.pgArchiving.Controls.Add(this.labArchiveBaseFolder);
            this.pgArchiving.Controls.Add(this.deArchiveBaseDir);
            this.pgArchiving.Location = new System.Drawing.Point(0, 0);
            this.pgArchiving.Name = "pgArchiving";
            this.pgArchiving.Size = new System.Drawing.Size(604, 338);
            this.pgArchiving.TabIndex = 5;
            this.pgArchiving.ToolButton = null;
            // 
            // advancedLabel5
            // 
            this.advancedLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel5.Location = new System.Drawing.Point(12, 194);
            this.advancedLabel5.Name = "advancedLabel5";
            this.advancedLabel5.Size = new System.Drawing.Size(581, 57);
            this.advancedLabel5.TabIndex = 8;
            this.advancedLabel5.Text = resources.GetString("advancedLabel5.Text");
            // 
            // advancedLabel4
            // 
            this.advancedLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel4.Location = new System.Drawing.Point(12, 300);
            this.advancedLabel4.Name = "advancedLabel4";
            this.advancedLabel4.Size = new System.Drawing.Size(581, 35);
            this.advancedLabel4.TabIndex = 7;
            this.advancedLabel4.Text = "Note: If you create this file, zip support will only be found when TORTALIXDiff is rei" +
    "nstalled (or upgraded).";
            // 
            // advancedLabel3
            // 
            this.advancedLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel3.Location = new System.Drawing.Point(12, 121);
            this.advancedLabel3.Name = "advancedLabel3";
            this.advancedLabel3.Size = new System.Drawing.Size(581, 31);
            this.advancedLabel3.TabIndex = 6;
            this.advancedLabel3.Text = "ZIP support is optional and will only be available if this file exists alongside" +
    " the executable \r\nFileCompare.exe (TorteNor on MAC). Otherwise skip the next two " +
    "selections.";
            // 
            // advancedLabel2
            // 
            this.advancedLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel2.Location = new System.Drawing.Point(12, 9);
            this.advancedLabel2.Name = "advancedLabel2";
            this.advancedLabel2.Size = new System.Drawing.Size(581, 49);
            this.advancedLabel2.TabIndex = 5;
            this.advancedLabel2.Text = resources.GetString("advancedLabel2.Text");
            // 
            // txtZipExcludePatterns
            // 
            this.txtZipExcludePatterns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtZipExcludePatterns.Location = new System.Drawing.Point(118, 257);
            this.txtZipExcludePatterns.Name = "txtZipExcludePatterns";
            this.txtZipExcludePatterns.Size = new System.Drawing.Size(475, 20);
            this.txtZipExcludePatterns.TabIndex = 4;
            // 
            // labExcludePatterns
            // 
            this.labExcludePatterns.AutoSize = true;
            this.labExcludePatterns.Location = new System.Drawing.Point(26, 261);
            this.labExcludePatterns.Name = "labExcludePatterns";
            this.labExcludePatterns.Size = new System.Drawing.Size(86, 13);
            this.labExcludePatterns.TabIndex = 3;
            this.labExcludePatterns.Text = "Exclude Patterns";
            // 
            // chkZipContents
            // 
            this.chkZipContents.AutoSize = true;
            this.chkZipContents.Location = new System.Drawing.Point(118, 160);
            this.chkZipContents.Name = "chkZipContents";
            this.chkZipContents.Size = new System.Drawing.Size(160, 17);
            this.chkZipContents.TabIndex = 2;
            this.chkZipContents.Text = "Create ZIP archives if folder";
            // 
            // labArchiveBaseFolder
            // 
            this.labArchiveBaseFolder.AutoSize = true;
            this.labArchiveBaseFolder.Location = new System.Drawing.Point(14, 65);
            this.labArchiveBaseFolder.Name = "labArchiveBaseFolder";
            this.labArchiveBaseFolder.Size = new System.Drawing.Size(98, 13);
            this.labArchiveBaseFolder.TabIndex = 1;
            this.labArchiveBaseFolder.Text = "Archive Base Folder";
            // 
            // deArchiveBaseDir
            // 
            this.deArchiveBaseDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.deArchiveBaseDir.BackColor = System.Drawing.SystemColors.Window;
            this.deArchiveBaseDir.Location = new System.Drawing.Point(118, 61);
            this.deArchiveBaseDir.Name = "deArchiveBaseDir";
            this.deArchiveBaseDir.Size = new System.Drawing.Size(475, 20);
            this.deArchiveBaseDir.TabIndex = 0;
            this.deArchiveBaseDir.TextBackColor = System.Drawing.SystemColors.Window;
            this.deArchiveBaseDir.TextForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // pgArchiveFilePatterns
            // 
            this.pgArchiveFilePatterns.AdvancedImageButton = null;
            this.pgArchiveFilePatterns.Controls.Add(this.advancedLabel7);
            this.pgArchiveFilePatterns.Controls.Add(this.labFileExcludePatterns);
            this.pgArchiveFilePatterns.Controls.Add(this.labFileIncludePatterns);
            this.pgArchiveFilePatterns.Controls.Add(this.txtArchiveExcludePatterns);
            this.pgArchiveFilePatterns.Controls.Add(this.txtArchiveIncludePatterns);
            this.pgArchiveFilePatterns.Location = new System.Drawing.Point(0, 0);
            this.pgArchiveFilePatterns.Name = "pgArchiveFilePatterns";
            this.pgArchiveFilePatterns.Size = new System.Drawing.Size(604, 338);
            this.pgArchiveFilePatterns.TabIndex = 6;
            this.pgArchiveFilePatterns.ToolButton = null;
            // 
            // advancedLabel7
            // 
            this.advancedLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel7.Location = new System.Drawing.Point(12, 9);
            this.advancedLabel7.Name = "advancedLabel7";
            this.advancedLabel7.Size = new System.Drawing.Size(581, 38);
            this.advancedLabel7.TabIndex = 12;
            this.advancedLabel7.Text = "These settings only apply to folders created for new archive revisions. Existing" +
    " folders with archive revisions remain unchanged.";
            // 
            // labFileExcludePatterns
            // 
            this.labFileExcludePatterns.AutoSize = true;
            this.labFileExcludePatterns.Location = new System.Drawing.Point(313, 60);
            this.labFileExcludePatterns.Name = "labFileExcludePatterns";
            this.labFileExcludePatterns.Size = new System.Drawing.Size(104, 13);
            this.labFileExcludePatterns.TabIndex = 11;
            this.labFileExcludePatterns.Text = "File Exclude Patterns";
            // 
            // labFileIncludePatterns
            // 
            this.labFileIncludePatterns.AutoSize = true;
            this.labFileIncludePatterns.Location = new System.Drawing.Point(12, 60);
            this.labFileIncludePatterns.Name = "labFileIncludePatterns";
            this.labFileIncludePatterns.Size = new System.Drawing.Size(101, 13);
            this.labFileIncludePatterns.TabIndex = 10;
            this.labFileIncludePatterns.Text = "File Include Patterns";
            // 
            // txtArchiveExcludePatterns
            // 
            this.txtArchiveExcludePatterns.AcceptsReturn = true;
            this.txtArchiveExcludePatterns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtArchiveExcludePatterns.Location = new System.Drawing.Point(313, 79);
            this.txtArchiveExcludePatterns.Multiline = true;
            this.txtArchiveExcludePatterns.Name = "txtArchiveExcludePatterns";
            this.txtArchiveExcludePatterns.Size = new System.Drawing.Size(280, 247);
            this.txtArchiveExcludePatterns.TabIndex = 9;
            // 
            // txtArchiveIncludePatterns
            // 
            this.txtArchiveIncludePatterns.AcceptsReturn = true;
            this.txtArchiveIncludePatterns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtArchiveIncludePatterns.Location = new System.Drawing.Point(12, 79);
            this.txtArchiveIncludePatterns.Multiline = true;
            this.txtArchiveIncludePatterns.Name = "txtArchiveIncludePatterns";
            this.txtArchiveIncludePatterns.Size = new System.Drawing.Size(278, 247);
            this.txtArchiveIncludePatterns.TabIndex = 8;
            // 
            // pgArchiveAutoPurge
            // 
            this.pgArchiveAutoPurge.AdvancedImageButton = null;
            this.pgArchiveAutoPurge.Controls.Add(this.advancedLabel10);
            this.pgArchiveAutoPurge.Controls.Add(this.advancedLabel9);
            this.pgArchiveAutoPurge.Controls.Add(this.advancedLabel8);
            this.pgArchiveAutoPurge.Controls.Add(this.label12);
            this.pgArchiveAutoPurge.Controls.Add(this.numPurgeMinRev);
            this.pgArchiveAutoPurge.Controls.Add(this.label11);
            this.pgArchiveAutoPurge.Controls.Add(this.chkPurgeDelOldDesc);
            this.pgArchiveAutoPurge.Controls.Add(this.label10);
            this.pgArchiveAutoPurge.Controls.Add(this.cmbPurgeDelOldType);
            this.pgArchiveAutoPurge.Controls.Add(this.numPurgeDelOldNo);
            this.pgArchiveAutoPurge.Controls.Add(this.chkPurgeDelOld);
            this.pgArchiveAutoPurge.Location = new System.Drawing.Point(0, 0);
            this.pgArchiveAutoPurge.Name = "pgArchiveAutoPurge";
            this.pgArchiveAutoPurge.Size = new System.Drawing.Size(604, 338);
            this.pgArchiveAutoPurge.TabIndex = 7;
            this.pgArchiveAutoPurge.ToolButton = null;
            // 
            // advancedLabel10
            // 
            this.advancedLabel10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel10.Location = new System.Drawing.Point(12, 205);
            this.advancedLabel10.Name = "advancedLabel10";
            this.advancedLabel10.Size = new System.Drawing.Size(581, 25);
            this.advancedLabel10.TabIndex = 42;
            this.advancedLabel10.Text = "*The descending rule is useful when backing up very large folders, but may not be" +
    " desirable when \r\narchiving due to old revisions being deleted (and their space h" +
    "estered). To disable, set value to 1";
            // 
            // advancedLabel9
            // 
            this.advancedLabel9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel9.Location = new System.Drawing.Point(12, 111);
            this.advancedLabel9.Name = "advancedLabel9";
            this.advancedLabel9.Size = new System.Drawing.Size(581, 38);
            this.advancedLabel9.TabIndex = 41;
            this.advancedLabel9.Text = resources.GetString("advancedLabel9.Text");
            // 
            // advancedLabel8
            // 
            this.advancedLabel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel8.Location = new System.Drawing.Point(12, 9);
            this.advancedLabel8.Name = "advancedLabel8";
            this.advancedLabel8.Size = new System.Drawing.Size(581, 38);
            this.advancedLabel8.TabIndex = 40;
            this.advancedLabel8.Text = resources.GetString("advancedLabel8.Text");
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(141, 235);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(115, 13);
            this.label12.TabIndex = 39;
            this.label12.Text = "Minimum # Revisions";
            // 
            // numPurgeMinRev
            // 
            this.numPurgeMinRev.Location = new System.Drawing.Point(87, 231);
            this.numPurgeMinRev.Name = "numPurgeMinRev";
            this.numPurgeMinRev.Size = new System.Drawing.Size(48, 20);
            this.numPurgeMinRev.TabIndex = 38;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 235);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(69, 13);
            this.label11.TabIndex = 37;
            this.label11.Text = "Descending*";
            // 
            // chkPurgeDelOldDesc
            // 
            this.chkPurgeDelOldDesc.AutoSize = true;
            this.chkPurgeDelOldDesc.Location = new System.Drawing.Point(12, 152);
            this.chkPurgeDelOldDesc.Name = "chkPurgeDelOldDesc";
            this.chkPurgeDelOldDesc.Size = new System.Drawing.Size(254, 17);
            this.chkPurgeDelOldDesc.TabIndex = 36;
            this.chkPurgeDelOldDesc.Text = "Allow older revisions to be deleted descending";
            this.chkPurgeDelOldDesc.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(362, 64);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(21, 13);
            this.label10.TabIndex = 35;
            this.label10.Text = "old";
            // 
            // cmbPurgeDelOldType
            // 
            this.cmbPurgeDelOldType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPurgeDelOldType.FormattingEnabled = true;
            this.cmbPurgeDelOldType.Items.AddRange(new object[] {
            "Second(s)",
            "Minute(s)",
            "Hour(s)",
            "Day(s)"});
            this.cmbPurgeDelOldType.Location = new System.Drawing.Point(252, 58);
            this.cmbPurgeDelOldType.Name = "cmbPurgeDelOldType";
            this.cmbPurgeDelOldType.Size = new System.Drawing.Size(99, 21);
            this.cmbPurgeDelOldType.TabIndex = 34;
            // 
            // numPurgeDelOldNo
            // 
            this.numPurgeDelOldNo.Location = new System.Drawing.Point(182, 58);
            this.numPurgeDelOldNo.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPurgeDelOldNo.Name = "numPurgeDelOldNo";
            this.numPurgeDelOldNo.Size = new System.Drawing.Size(64, 20);
            this.numPurgeDelOldNo.TabIndex = 33;
            this.numPurgeDelOldNo.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // chkPurgeDelOld
            // 
            this.chkPurgeDelOld.AutoSize = true;
            this.chkPurgeDelOld.Location = new System.Drawing.Point(12, 60);
            this.chkPurgeDelOld.Name = "chkPurgeDelOld";
            this.chkPurgeDelOld.Size = new System.Drawing.Size(164, 17);
            this.chkPurgeDelOld.TabIndex = 32;
            this.chkPurgeDelOld.Text = "Delete older than this time";
            this.chkPurgeDelOld.UseVisualStyleBackColor = true;
            // 
            // pgFTP
            // 
            this.pgFTP.AdvancedImageButton = null;
            this.pgFTP.Controls.Add(this.txtAsciiPatterns);
            this.pgFTP.Controls.Add(this.advancedLabel1);
            this.pgFTP.Location = new System.Drawing.Point(0, 0);
            this.pgFTP.Name = "pgFTP";
            this.pgFTP.Size = new System.Drawing.Size(604, 338);
            this.pgFTP.TabIndex = 4;
            this.pgFTP.ToolButton = null;
            // 
            // txtAsciiPatterns
            // 
            this.txtAsciiPatterns.AcceptsReturn = true;
            this.txtAsciiPatterns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAsciiPatterns.Location = new System.Drawing.Point(12, 62);
            this.txtAsciiPatterns.Multiline = true;
            this.txtAsciiPatterns.Name = "txtAsciiPatterns";
            this.txtAsciiPatterns.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtAsciiPatterns.Size = new System.Drawing.Size(581, 260);
            this.txtAsciiPatterns.TabIndex = 1;
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel1.Location = new System.Drawing.Point(12, 9);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(581, 58);
            this.advancedLabel1.TabIndex = 0;
            this.advancedLabel1.Text = resources.GetString("advancedLabel1.Text");
            // 
            // butOk
            // 
            this.butOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butOk.Location = new System.Drawing.Point(496, 354);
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
            this.butCancel.Location = new System.Drawing.Point(577, 354);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 4;
            this.butCancel.Text = "&Cancel";
            // 
            // butResetToDefaults
            // 
            this.butResetToDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butResetToDefaults.Location = new System.Drawing.Point(12, 354);
            this.butResetToDefaults.Name = "butResetToDefaults";
            this.butResetToDefaults.Size = new System.Drawing.Size(114, 23);
            this.butResetToDefaults.TabIndex = 5;
            this.butResetToDefaults.Text = "Reset To Defaults";
            this.butResetToDefaults.Visible = false;
            this.butResetToDefaults.Click += new System.EventHandler(this.butResetToDefaults_Click);
            // 
            // butHelp
            // 
            this.butHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butHelp.Location = new System.Drawing.Point(658, 354);
            this.butHelp.Name = "butHelp";
            this.butHelp.Size = new System.Drawing.Size(75, 23);
            this.butHelp.TabIndex = 6;
            this.butHelp.Text = "&Help";
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // SyncOptionsForm
            // 
            this.AcceptButton = this.butOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(745, 389);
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
            this.Name = "SyncOptionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pgsMain)).EndInit();
            this.pgsMain.ResumeLayout(false);
            this.pgGeneral.ResumeLayout(false);
            this.pgGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxFileHistory)).EndInit();
            this.pgInfectionDetection.ResumeLayout(false);
            this.pgInfectionDetection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDetectInfectedFilesPercentChanged)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDetectInfectedFilesMinCount)).EndInit();
            this.pgOpeningFiles.ResumeLayout(false);
            this.pgOpeningFiles.PerformLayout();
            this.pgArchiving.ResumeLayout(false);
            this.pgArchiving.PerformLayout();
            this.pgArchiveFilePatterns.ResumeLayout(false);
            this.pgArchiveFilePatterns.PerformLayout();
            this.pgArchiveAutoPurge.ResumeLayout(false);
            this.pgArchiveAutoPurge.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPurgeMinRev)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPurgeDelOldNo)).EndInit();
            this.pgFTP.ResumeLayout(false);
            this.pgFTP.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
