using System;
using System.Windows.Forms;
using TORTALIX.ArchiveCommon;
using TORTALIX.General;
using TORTALIX.WinControls;

namespace TORTALIX.RevisionArchiveApp
{
    /// <summary>
    /// Options dialog over the archive tool's settings store plus the shared archive options.
    /// Controls are filled when the form is first shown, and values go back to the stores only on
    /// OK; the caller saves the stores that changed.
    /// </summary>
    public class RevisionArchiveOptionsForm : AdvancedForm
    {
        private SettingsStore<RevisionArchiveOptions> _OptionsStore;

        private AdvancedLabel labMaxFileHistory;
        private AdvancedNumericUpDown numMaxFileHistory;
        private AdvancedLabel labOpenWarnPatterns;
        private AdvancedTextBox txtOpenWarnPatterns;
        private AdvancedLabel labTextEditorProgram;
        private AdvancedFileEdit feTextEditorProgram;
        private AdvancedLabel labTextEditorProgramParams;
        private AdvancedTextBox txtTextEditorProgramParams;
        private AdvancedCheckBox chkShowDiffLatestFileOnLeft;
        private AdvancedLabel labAlternativeDiff;
        private AdvancedFileEdit feAlternativeDiff;
        private AdvancedCheckBox chkZipContents;
        private AdvancedLabel labZipExcludePatterns;
        private AdvancedTextBox txtZipExcludePatterns;
        private AdvancedButton butOk;
        private AdvancedButton butCancel;
        private AdvancedButton butHelp;

        // ---------------------------------------------------------------------------------
        public RevisionArchiveOptionsForm(SettingsStore<RevisionArchiveOptions> OptionsStore)
        {
            InitializeComponent();

            HelpTopicId = RevisionArchiveHelpTopics.Options;
            _OptionsStore = OptionsStore;
        }
        // ---------------------------------------------------------------------------------
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            LoadOptions();
        }
        // ---------------------------------------------------------------------------------
        private RevisionArchiveOptions Options
        {
            get { return _OptionsStore.Settings; }
        }
        // ---------------------------------------------------------------------------------
        private ArchiveCommonOptions ArchiveOptions
        {
            get { return ArchiveCommonOptionsStore.Options; }
        }
        // ---------------------------------------------------------------------------------
        private void LoadOptions()
        {
            // The stored value must lie in 1..100 or the assignment throws.
            numMaxFileHistory.Value = Options.MaxFileHistory;
            txtOpenWarnPatterns.Text = Options.OpenWarnPatterns;
            feTextEditorProgram.FileName = Options.TextEditorProgram;
            txtTextEditorProgramParams.Text = Options.TextEditorProgramParams;
            chkShowDiffLatestFileOnLeft.Checked = Options.ShowDiffLatestFileOnLeft;
            feAlternativeDiff.FileName = Options.AlternativeDiff;
            chkZipContents.Checked = ArchiveOptions.ZipContents;
            txtZipExcludePatterns.Text = ArchiveOptions.ZipExcludePatterns;
        }
        // ---------------------------------------------------------------------------------
        private void SaveOptions()
        {
            Options.MaxFileHistory = (int)numMaxFileHistory.Value;
            Options.OpenWarnPatterns = txtOpenWarnPatterns.Text;
            Options.TextEditorProgram = feTextEditorProgram.FileName;
            Options.TextEditorProgramParams = txtTextEditorProgramParams.Text;
            Options.ShowDiffLatestFileOnLeft = chkShowDiffLatestFileOnLeft.Checked;
            Options.AlternativeDiff = feAlternativeDiff.FileName;
            ArchiveOptions.ZipContents = chkZipContents.Checked;
            ArchiveOptions.ZipExcludePatterns = txtZipExcludePatterns.Text;
        }
        // ---------------------------------------------------------------------------------
        private void butOk_Click(object sender, EventArgs e)
        {
            if (!ValidControls()) return;

            SaveOptions();
            DialogResult = DialogResult.OK;
        }
        // ---------------------------------------------------------------------------------
        private void butHelp_Click(object sender, EventArgs e)
        {
            HelpTools.ShowTopic(this, HelpTopicId);
        }

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.labMaxFileHistory = new TORTALIX.WinControls.AdvancedLabel();
            this.numMaxFileHistory = new TORTALIX.WinControls.AdvancedNumericUpDown();
            this.labOpenWarnPatterns = new TORTALIX.WinControls.AdvancedLabel();
            this.txtOpenWarnPatterns = new TORTALIX.WinControls.AdvancedTextBox();
            this.labTextEditorProgram = new TORTALIX.WinControls.AdvancedLabel();
            this.feTextEditorProgram = new TORTALIX.WinControls.AdvancedFileEdit();
            this.labTextEditorProgramParams = new TORTALIX.WinControls.AdvancedLabel();
            this.txtTextEditorProgramParams = new TORTALIX.WinControls.AdvancedTextBox();
            this.chkShowDiffLatestFileOnLeft = new TORTALIX.WinControls.AdvancedCheckBox();
            this.labAlternativeDiff = new TORTALIX.WinControls.AdvancedLabel();
            this.feAlternativeDiff = new TORTALIX.WinControls.AdvancedFileEdit();
            this.chkZipContents = new TORTALIX.WinControls.AdvancedCheckBox();
            this.labZipExcludePatterns = new TORTALIX.WinControls.AdvancedLabel();
            this.txtZipExcludePatterns = new TORTALIX.WinControls.AdvancedTextBox();
            this.butOk = new TORTALIX.WinControls.AdvancedButton();
            this.butCancel = new TORTALIX.WinControls.AdvancedButton();
            this.butHelp = new TORTALIX.WinControls.AdvancedButton();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxFileHistory)).BeginInit();
            this.SuspendLayout();
            // 
            // labMaxFileHistory
            // 
            this.labMaxFileHistory.AutoSize = true;
            this.labMaxFileHistory.Location = new System.Drawing.Point(12, 15);
            this.labMaxFileHistory.Name = "labMaxFileHistory";
            this.labMaxFileHistory.Size = new System.Drawing.Size(150, 13);
            this.labMaxFileHistory.TabIndex = 11;
            this.labMaxFileHistory.Text = "Recent archives to remember";
            // 
            // numMaxFileHistory
            // 
            this.numMaxFileHistory.Location = new System.Drawing.Point(170, 13);
            this.numMaxFileHistory.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numMaxFileHistory.Name = "numMaxFileHistory";
            this.numMaxFileHistory.Size = new System.Drawing.Size(59, 20);
            this.numMaxFileHistory.TabIndex = 0;
            this.numMaxFileHistory.Value = new decimal(new int[] { 20, 0, 0, 0 });
            // 
            // labOpenWarnPatterns
            // 
            this.labOpenWarnPatterns.AutoSize = true;
            this.labOpenWarnPatterns.Location = new System.Drawing.Point(12, 45);
            this.labOpenWarnPatterns.Name = "labOpenWarnPatterns";
            this.labOpenWarnPatterns.Size = new System.Drawing.Size(150, 13);
            this.labOpenWarnPatterns.TabIndex = 12;
            this.labOpenWarnPatterns.Text = "Warn before opening files";
            // 
            // txtOpenWarnPatterns
            // 
            this.txtOpenWarnPatterns.Location = new System.Drawing.Point(170, 42);
            this.txtOpenWarnPatterns.Name = "txtOpenWarnPatterns";
            this.txtOpenWarnPatterns.Size = new System.Drawing.Size(340, 20);
            this.txtOpenWarnPatterns.TabIndex = 1;
            // 
            // labTextEditorProgram
            // 
            this.labTextEditorProgram.AutoSize = true;
            this.labTextEditorProgram.Location = new System.Drawing.Point(12, 75);
            this.labTextEditorProgram.Name = "labTextEditorProgram";
            this.labTextEditorProgram.Size = new System.Drawing.Size(150, 13);
            this.labTextEditorProgram.TabIndex = 13;
            this.labTextEditorProgram.Text = "Text editor program";
            // 
            // feTextEditorProgram
            // 
            this.feTextEditorProgram.AutoCompletePath = false;
            this.feTextEditorProgram.BackColor = System.Drawing.SystemColors.Window;
            this.feTextEditorProgram.CheckFileExists = false;
            this.feTextEditorProgram.FileName = "";
            this.feTextEditorProgram.Location = new System.Drawing.Point(170, 72);
            this.feTextEditorProgram.Name = "feTextEditorProgram";
            this.feTextEditorProgram.Size = new System.Drawing.Size(340, 20);
            this.feTextEditorProgram.TabIndex = 2;
            this.feTextEditorProgram.TextBackColor = System.Drawing.SystemColors.Window;
            this.feTextEditorProgram.TextForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // labTextEditorProgramParams
            // 
            this.labTextEditorProgramParams.AutoSize = true;
            this.labTextEditorProgramParams.Location = new System.Drawing.Point(12, 105);
            this.labTextEditorProgramParams.Name = "labTextEditorProgramParams";
            this.labTextEditorProgramParams.Size = new System.Drawing.Size(150, 13);
            this.labTextEditorProgramParams.TabIndex = 14;
            this.labTextEditorProgramParams.Text = "Text editor parameters (%1)";
            // 
            // txtTextEditorProgramParams
            // 
            this.txtTextEditorProgramParams.Location = new System.Drawing.Point(170, 102);
            this.txtTextEditorProgramParams.Name = "txtTextEditorProgramParams";
            this.txtTextEditorProgramParams.Size = new System.Drawing.Size(340, 20);
            this.txtTextEditorProgramParams.TabIndex = 3;
            // 
            // chkShowDiffLatestFileOnLeft
            // 
            this.chkShowDiffLatestFileOnLeft.AutoSize = true;
            this.chkShowDiffLatestFileOnLeft.Location = new System.Drawing.Point(15, 135);
            this.chkShowDiffLatestFileOnLeft.Name = "chkShowDiffLatestFileOnLeft";
            this.chkShowDiffLatestFileOnLeft.Size = new System.Drawing.Size(250, 17);
            this.chkShowDiffLatestFileOnLeft.TabIndex = 4;
            this.chkShowDiffLatestFileOnLeft.Text = "Show the latest file on the left of the diff";
            // 
            // labAlternativeDiff
            // 
            this.labAlternativeDiff.AutoSize = true;
            this.labAlternativeDiff.Location = new System.Drawing.Point(12, 165);
            this.labAlternativeDiff.Name = "labAlternativeDiff";
            this.labAlternativeDiff.Size = new System.Drawing.Size(150, 13);
            this.labAlternativeDiff.TabIndex = 15;
            this.labAlternativeDiff.Text = "Alternative diff program";
            // 
            // feAlternativeDiff
            // 
            this.feAlternativeDiff.AutoCompletePath = false;
            this.feAlternativeDiff.BackColor = System.Drawing.SystemColors.Window;
            this.feAlternativeDiff.CheckFileExists = false;
            this.feAlternativeDiff.FileName = "";
            this.feAlternativeDiff.Location = new System.Drawing.Point(170, 162);
            this.feAlternativeDiff.Name = "feAlternativeDiff";
            this.feAlternativeDiff.Size = new System.Drawing.Size(340, 20);
            this.feAlternativeDiff.TabIndex = 5;
            this.feAlternativeDiff.TextBackColor = System.Drawing.SystemColors.Window;
            this.feAlternativeDiff.TextForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // chkZipContents
            // 
            this.chkZipContents.AutoSize = true;
            this.chkZipContents.Location = new System.Drawing.Point(15, 195);
            this.chkZipContents.Name = "chkZipContents";
            this.chkZipContents.Size = new System.Drawing.Size(200, 17);
            this.chkZipContents.TabIndex = 6;
            this.chkZipContents.Text = "Compress revisions in the archive";
            // 
            // labZipExcludePatterns
            // 
            this.labZipExcludePatterns.AutoSize = true;
            this.labZipExcludePatterns.Location = new System.Drawing.Point(12, 225);
            this.labZipExcludePatterns.Name = "labZipExcludePatterns";
            this.labZipExcludePatterns.Size = new System.Drawing.Size(150, 13);
            this.labZipExcludePatterns.TabIndex = 16;
            this.labZipExcludePatterns.Text = "Do not compress files";
            // 
            // txtZipExcludePatterns
            // 
            this.txtZipExcludePatterns.Location = new System.Drawing.Point(170, 222);
            this.txtZipExcludePatterns.Name = "txtZipExcludePatterns";
            this.txtZipExcludePatterns.Size = new System.Drawing.Size(340, 20);
            this.txtZipExcludePatterns.TabIndex = 7;
            // 
            // butOk
            // 
            this.butOk.Location = new System.Drawing.Point(273, 262);
            this.butOk.Name = "butOk";
            this.butOk.Size = new System.Drawing.Size(75, 23);
            this.butOk.TabIndex = 8;
            this.butOk.Text = "OK";
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(354, 262);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 9;
            this.butCancel.Text = "Cancel";
            // 
            // butHelp
            // 
            this.butHelp.Location = new System.Drawing.Point(435, 262);
            this.butHelp.Name = "butHelp";
            this.butHelp.Size = new System.Drawing.Size(75, 23);
            this.butHelp.TabIndex = 10;
            this.butHelp.Text = "Help";
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // RevisionArchiveOptionsForm
            // 
            this.AcceptButton = this.butOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(524, 297);
            this.Controls.Add(this.labMaxFileHistory);
            this.Controls.Add(this.numMaxFileHistory);
            this.Controls.Add(this.labOpenWarnPatterns);
            this.Controls.Add(this.txtOpenWarnPatterns);
            this.Controls.Add(this.labTextEditorProgram);
            this.Controls.Add(this.feTextEditorProgram);
            this.Controls.Add(this.labTextEditorProgramParams);
            this.Controls.Add(this.txtTextEditorProgramParams);
            this.Controls.Add(this.chkShowDiffLatestFileOnLeft);
            this.Controls.Add(this.labAlternativeDiff);
            this.Controls.Add(this.feAlternativeDiff);
            this.Controls.Add(this.chkZipContents);
            this.Controls.Add(this.labZipExcludePatterns);
            this.Controls.Add(this.txtZipExcludePatterns);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RevisionArchiveOptionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            ((System.ComponentModel.ISupportInitialize)(this.numMaxFileHistory)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
