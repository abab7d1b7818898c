using System;
using System.Windows.Forms;
using TORTALIX.ArchiveCommon;
using TORTALIX.WinControls;

namespace TORTALIX.RevisionArchiveApp
{
    /// <summary>
    /// Asks how to purge the archive. The controls are filled from the purge options passed in,
    /// and the values are written back to them only on OK; the caller then saves and purges.
    /// </summary>
    public class PurgeForm : AdvancedForm
    {
        private PurgeOptions _PurgeOptions;

        private AdvancedLabel labDescription;
        private AdvancedCheckBox chkDeleteOld;
        private AdvancedNumericUpDown numDeleteOldNo;
        private AdvancedComboBox cmbDeleteOldType;
        private AdvancedCheckBox chkDeleteOldDesc;
        private AdvancedCheckBox chkThinOut;
        private AdvancedComboBox cmbThinOutType;
        private AdvancedLabel labThinOutDays;
        private AdvancedNumericUpDown numThinOutDays;
        private AdvancedLabel labThinOutDaysEnd;
        private AdvancedCheckBox chkThinOutDesc;
        private AdvancedLabel labMinRevisions;
        private AdvancedNumericUpDown numMinRevisions;
        private AdvancedButton butOk;
        private AdvancedButton butCancel;
        private AdvancedButton butHelp;

        // ---------------------------------------------------------------------------------
        public PurgeForm(PurgeOptions PurgeOptions)
        {
            InitializeComponent();

            HelpTopicId = RevisionArchiveHelpTopics.PurgeArchive;
            _PurgeOptions = PurgeOptions;
        }
        // ---------------------------------------------------------------------------------
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            LoadOptions();
        }
        // ---------------------------------------------------------------------------------
        private void LoadOptions()
        {
            chkDeleteOld.Checked = _PurgeOptions.DeleteOld;
            numDeleteOldNo.Value = _PurgeOptions.DeleteOldNo;
            // The combo lists the enum names in their declared order, so the index is the value.
            cmbDeleteOldType.LoadEnums(typeof(DeleteOldType), _PurgeOptions.DeleteOldType);
            chkDeleteOldDesc.Checked = _PurgeOptions.DeleteOldDesc;
            chkThinOut.Checked = _PurgeOptions.ThinOut;
            cmbThinOutType.LoadEnums(typeof(ThinOutType), _PurgeOptions.ThinOutType);
            numThinOutDays.Value = _PurgeOptions.ThinOutDays;
            chkThinOutDesc.Checked = _PurgeOptions.ThinOutDesc;
            numMinRevisions.Value = _PurgeOptions.MinRevisions;
        }
        // ---------------------------------------------------------------------------------
        private void SaveOptions()
        {
            _PurgeOptions.DeleteOld = chkDeleteOld.Checked;
            _PurgeOptions.DeleteOldNo = (int)numDeleteOldNo.Value;
            _PurgeOptions.DeleteOldType = (DeleteOldType)cmbDeleteOldType.SelectedIndex;
            _PurgeOptions.DeleteOldDesc = chkDeleteOldDesc.Checked;
            _PurgeOptions.ThinOut = chkThinOut.Checked;
            _PurgeOptions.ThinOutType = (ThinOutType)cmbThinOutType.SelectedIndex;
            _PurgeOptions.ThinOutDays = (int)numThinOutDays.Value;
            _PurgeOptions.ThinOutDesc = chkThinOutDesc.Checked;
            _PurgeOptions.MinRevisions = (int)numMinRevisions.Value;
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
            this.labDescription = new TORTALIX.WinControls.AdvancedLabel();
            this.chkDeleteOld = new TORTALIX.WinControls.AdvancedCheckBox();
            this.numDeleteOldNo = new TORTALIX.WinControls.AdvancedNumericUpDown();
            this.cmbDeleteOldType = new TORTALIX.WinControls.AdvancedComboBox();
            this.chkDeleteOldDesc = new TORTALIX.WinControls.AdvancedCheckBox();
            this.chkThinOut = new TORTALIX.WinControls.AdvancedCheckBox();
            this.cmbThinOutType = new TORTALIX.WinControls.AdvancedComboBox();
            this.labThinOutDays = new TORTALIX.WinControls.AdvancedLabel();
            this.numThinOutDays = new TORTALIX.WinControls.AdvancedNumericUpDown();
            this.labThinOutDaysEnd = new TORTALIX.WinControls.AdvancedLabel();
            this.chkThinOutDesc = new TORTALIX.WinControls.AdvancedCheckBox();
            this.labMinRevisions = new TORTALIX.WinControls.AdvancedLabel();
            this.numMinRevisions = new TORTALIX.WinControls.AdvancedNumericUpDown();
            this.butOk = new TORTALIX.WinControls.AdvancedButton();
            this.butCancel = new TORTALIX.WinControls.AdvancedButton();
            this.butHelp = new TORTALIX.WinControls.AdvancedButton();
            ((System.ComponentModel.ISupportInitialize)(this.numDeleteOldNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThinOutDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinRevisions)).BeginInit();
            this.SuspendLayout();
            // 
            // labDescription
            // 
            this.labDescription.Location = new System.Drawing.Point(12, 9);
            this.labDescription.Name = "labDescription";
            this.labDescription.Size = new System.Drawing.Size(410, 30);
            this.labDescription.TabIndex = 12;
            this.labDescription.Text = "Remove revisions from the archive to make it smaller.  Old revisions are deleted first, then the rest are thinned out.";
            // 
            // chkDeleteOld
            // 
            this.chkDeleteOld.AutoSize = true;
            this.chkDeleteOld.Location = new System.Drawing.Point(15, 50);
            this.chkDeleteOld.Name = "chkDeleteOld";
            this.chkDeleteOld.Size = new System.Drawing.Size(160, 17);
            this.chkDeleteOld.TabIndex = 0;
            this.chkDeleteOld.Text = "Delete revisions older than";
            // 
            // numDeleteOldNo
            // 
            this.numDeleteOldNo.Location = new System.Drawing.Point(190, 49);
            this.numDeleteOldNo.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numDeleteOldNo.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numDeleteOldNo.Name = "numDeleteOldNo";
            this.numDeleteOldNo.Size = new System.Drawing.Size(60, 20);
            this.numDeleteOldNo.TabIndex = 1;
            this.numDeleteOldNo.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // cmbDeleteOldType
            // 
            this.cmbDeleteOldType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDeleteOldType.Location = new System.Drawing.Point(256, 48);
            this.cmbDeleteOldType.Name = "cmbDeleteOldType";
            this.cmbDeleteOldType.Size = new System.Drawing.Size(100, 21);
            this.cmbDeleteOldType.TabIndex = 2;
            // 
            // chkDeleteOldDesc
            // 
            this.chkDeleteOldDesc.AutoSize = true;
            this.chkDeleteOldDesc.Location = new System.Drawing.Point(33, 75);
            this.chkDeleteOldDesc.Name = "chkDeleteOldDesc";
            this.chkDeleteOldDesc.Size = new System.Drawing.Size(220, 17);
            this.chkDeleteOldDesc.TabIndex = 3;
            this.chkDeleteOldDesc.Text = "Keep revisions that have a description";
            // 
            // chkThinOut
            // 
            this.chkThinOut.AutoSize = true;
            this.chkThinOut.Location = new System.Drawing.Point(15, 110);
            this.chkThinOut.Name = "chkThinOut";
            this.chkThinOut.Size = new System.Drawing.Size(170, 17);
            this.chkThinOut.TabIndex = 4;
            this.chkThinOut.Text = "Thin out to one revision per";
            // 
            // cmbThinOutType
            // 
            this.cmbThinOutType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbThinOutType.Location = new System.Drawing.Point(190, 108);
            this.cmbThinOutType.Name = "cmbThinOutType";
            this.cmbThinOutType.Size = new System.Drawing.Size(100, 21);
            this.cmbThinOutType.TabIndex = 5;
            // 
            // labThinOutDays
            // 
            this.labThinOutDays.AutoSize = true;
            this.labThinOutDays.Location = new System.Drawing.Point(30, 138);
            this.labThinOutDays.Name = "labThinOutDays";
            this.labThinOutDays.Size = new System.Drawing.Size(150, 13);
            this.labThinOutDays.TabIndex = 13;
            this.labThinOutDays.Text = "for revisions older than";
            // 
            // numThinOutDays
            // 
            this.numThinOutDays.Location = new System.Drawing.Point(190, 136);
            this.numThinOutDays.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numThinOutDays.Name = "numThinOutDays";
            this.numThinOutDays.Size = new System.Drawing.Size(60, 20);
            this.numThinOutDays.TabIndex = 6;
            // 
            // labThinOutDaysEnd
            // 
            this.labThinOutDaysEnd.AutoSize = true;
            this.labThinOutDaysEnd.Location = new System.Drawing.Point(256, 138);
            this.labThinOutDaysEnd.Name = "labThinOutDaysEnd";
            this.labThinOutDaysEnd.Size = new System.Drawing.Size(30, 13);
            this.labThinOutDaysEnd.TabIndex = 14;
            this.labThinOutDaysEnd.Text = "days";
            // 
            // chkThinOutDesc
            // 
            this.chkThinOutDesc.AutoSize = true;
            this.chkThinOutDesc.Location = new System.Drawing.Point(33, 162);
            this.chkThinOutDesc.Name = "chkThinOutDesc";
            this.chkThinOutDesc.Size = new System.Drawing.Size(220, 17);
            this.chkThinOutDesc.TabIndex = 7;
            this.chkThinOutDesc.Text = "Keep revisions that have a description";
            // 
            // labMinRevisions
            // 
            this.labMinRevisions.AutoSize = true;
            this.labMinRevisions.Location = new System.Drawing.Point(12, 200);
            this.labMinRevisions.Name = "labMinRevisions";
            this.labMinRevisions.Size = new System.Drawing.Size(170, 13);
            this.labMinRevisions.TabIndex = 15;
            this.labMinRevisions.Text = "Always keep at least this many";
            // 
            // numMinRevisions
            // 
            this.numMinRevisions.Location = new System.Drawing.Point(190, 198);
            this.numMinRevisions.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numMinRevisions.Name = "numMinRevisions";
            this.numMinRevisions.Size = new System.Drawing.Size(60, 20);
            this.numMinRevisions.TabIndex = 8;
            // 
            // butOk
            // 
            this.butOk.Location = new System.Drawing.Point(185, 235);
            this.butOk.Name = "butOk";
            this.butOk.Size = new System.Drawing.Size(75, 23);
            this.butOk.TabIndex = 9;
            this.butOk.Text = "OK";
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(266, 235);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 10;
            this.butCancel.Text = "Cancel";
            // 
            // butHelp
            // 
            this.butHelp.Location = new System.Drawing.Point(347, 235);
            this.butHelp.Name = "butHelp";
            this.butHelp.Size = new System.Drawing.Size(75, 23);
            this.butHelp.TabIndex = 11;
            this.butHelp.Text = "Help";
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // PurgeForm
            // 
            this.AcceptButton = this.butOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(434, 270);
            this.Controls.Add(this.labDescription);
            this.Controls.Add(this.chkDeleteOld);
            this.Controls.Add(this.numDeleteOldNo);
            this.Controls.Add(this.cmbDeleteOldType);
            this.Controls.Add(this.chkDeleteOldDesc);
            this.Controls.Add(this.chkThinOut);
            this.Controls.Add(this.cmbThinOutType);
            this.Controls.Add(this.labThinOutDays);
            this.Controls.Add(this.numThinOutDays);
            this.Controls.Add(this.labThinOutDaysEnd);
            this.Controls.Add(this.chkThinOutDesc);
            this.Controls.Add(this.labMinRevisions);
            this.Controls.Add(this.numMinRevisions);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PurgeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Purge archive";
            ((System.ComponentModel.ISupportInitialize)(this.numDeleteOldNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThinOutDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinRevisions)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
