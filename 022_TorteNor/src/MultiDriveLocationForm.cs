/*
 * Dialog that picks and configures one multi-drive location. OnShowing lists the
 * multi-drive-capable types, and choosing one sets FileSystemType, which creates that type's setup
 * form and embeds it in pnlFileSystem through FileSystemForm with the existing or a new FileSystem
 * and the stored custom settings. OK validates, lets the embedded form finish, copies its
 * FileSystem back and persists the settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.Company;
using TORTALIX.WinControls;
using TorteNor;
using LorneTor;

namespace TorteNor
{
    public class MultiDriveLocationForm: AdvancedForm
    {
        /// <summary>
        /// Parallel to cmbFileSystem.Items: entry i describes combo item i, which
        /// cmbFileSystem_GetImage and cmbFileSystem_SelectedIndexChanged rely on.
        /// </summary>
        private List<FileSystemTypeInfo> _AvailableTypes = new List<FileSystemTypeInfo>();
        private FileSystemTypeInfo _FileSystemTypeInfo;
        /// <summary>
        /// Set by the caller to edit an existing location, which also locks the type; left null to
        /// create a new one. After OK it holds the configured file system.
        /// </summary>
        public TORTALIX.General.GenericFileSystem FileSystem { get; set; }
        public bool LeftSide { get; set; }
        public bool RightSide
        {
            get { return !LeftSide; }
            set { LeftSide = !value; }
        }
        public MultiDriveLocationForm()
        {
            InitializeComponent();
            HelpTopicId = 79;
        }
        protected override void OnShowing(AdvancedFormShowingEventArgs e)
        {
            base.OnShowing(e);

            // Only file system types that can be used in a multi-drive are offered.
            foreach (FileSystemTypeInfo Info in FileSystems.AvailableTypes)
            {
                if (Info.CanUseInMultiDrive)
                {
                    _AvailableTypes.Add(Info);
                    cmbFileSystem.Items.Add(Info.Description);

                    // Select the entry matching the current file system
                    if (FileSystem is not null && FileSystem.GetType() == Info.ClassType)
                    {
                        cmbFileSystem.SelectedIndex = cmbFileSystem.Items.Count - 1;
                    }
                }
            }
            // With no match, as for a new location, the first offered type becomes the default.
            if (cmbFileSystem.SelectedIndex < 0)
            {
                cmbFileSystem.SelectedIndex = 0;
            }
            // An existing file system's type cannot be changed, only its settings.
            cmbFileSystem.ReadOnly = FileSystem is not null;
        }
        private void cmbFileSystem_GetImage(object Sender, AdvancedImageComboBoxGetImageEventArgs e)
        {
            e.Image = SyncLocationImage.GetFileSystemImage(_AvailableTypes[e.Index].ClassType);
        }
        private Type _FileSystemType = null;
        private Type FileSystemType
        {
            get { return _FileSystemType; }
            set
            {
                // Skipping an unchanged type keeps the current setup form and the user's entries
                // in it.
                if (_FileSystemType == value)
                {
                    return;
                }
                _FileSystemType = value;
                _FileSystemTypeInfo = FileSystems.GetFileSystemTypeInfo(value);
                // Each type offered here must name a setup form, since without one there is
                // nothing to embed.
                if (_FileSystemTypeInfo.SetupFormType is null)
                {
                    throw new Exception("No SetupFormType for FileSystemType " + _FileSystemType);
                }
                FileSystemForm = (FileSystemBaseForm)Activator.CreateInstance(_FileSystemTypeInfo.SetupFormType);
            }
        }
        private void cmbFileSystem_SelectedIndexChanged(object sender, EventArgs e)
        {
            FileSystemType = _AvailableTypes[cmbFileSystem.SelectedIndex].ClassType;
        }
        private FileSystemBaseForm FileSystemForm
        {
            // The embedded form is the only control the setter adds to pnlFileSystem, so it is
            // read back as Controls[0].
            get { if (pnlFileSystem.Controls.Count == 0) { return null; } return (FileSystemBaseForm)pnlFileSystem.Controls[0]; }
            set
            {
                if (FileSystemForm is not null)
                {
                    if (value is null)
                    {
                        FileSystemForm.Close();
                        pnlFileSystem.Controls.Clear();
                        return;
                    }
                    // Recursing with null closes the old form and clears the panel, so the new
                    // form becomes Controls[0].
                    FileSystemForm = null;
                }
                // A Form must have TopLevel off before it can be hosted as a child control; no
                // border and fill docking make it fill the panel.
                value.TopLevel = false;
                value.FormBorderStyle = FormBorderStyle.None;
                value.Dock = DockStyle.Fill;
                value.LeftSide = LeftSide;
                pnlFileSystem.Controls.Add(value);
                // When editing, the embedded form works on the caller's file system; otherwise it
                // gets a new instance of the selected type.
                if (FileSystem is not null)
                {
                    value.FileSystem = FileSystem;
                }
                else
                {
                    value.FileSystem = (TORTALIX.General.GenericFileSystem)Activator.CreateInstance(FileSystemType);
                }
                // Goes through the getter, which finds the form only after the Controls.Add above;
                // settings are stored per file system type name.
                FileSystemForm.CustomSettings = SyncOptionsStore.Options.GetSettingsForFileSystem(_FileSystemTypeInfo.TypeName);
                value.Show();
                value.FocusFirstControl();
                // Unlicensed types stay shown but disabled and OK cannot be pressed: free-edition
                // users get the purchase prompt, others the module error.
                if (!_FileSystemTypeInfo.Licensed)
                {
                    value.Enabled = false;
                    butOk.Enabled = false;
                    if (TORTALIXLicense.FreeLicense)
                    {
                        FreeEditionPrompts.UnlicensedLocation();
                    }
                    else
                    {
                        ModulesUI.ShowError("Licensed feature: " + _FileSystemTypeInfo.Description);
                    }
                }
                else
                {
                    butOk.Enabled = true;
                }
            }
        }
        private void butOk_Click(object sender, EventArgs e)
        {
            // This dialog's controls are checked first, then the embedded form's own validation;
            // either failing leaves the dialog open.
            if (!ValidControls())
            {
                return;
            }
            if (!FileSystemForm.Valid())
            {
                return;
            }
            // Finished is called before FileSystem is read back, so whatever it completes is
            // included.
            FileSystemForm.Finished();
            FileSystem = FileSystemForm.FileSystem;
            SyncOptionsStore.Options.SetSettingsForFileSystem(_FileSystemTypeInfo.TypeName, FileSystemForm.CustomSettings);
            if (SyncOptionsStore.Changed)
            {
                SyncOptionsStore.SaveOptions();
            }
            DialogResult = DialogResult.OK;
        }
        private void butHelp_Click(object sender, EventArgs e)
        {
            HelpTools.ShowTopic(this, HelpTopicId);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout: cmbFileSystem is owner-drawn with 32-pixel items for the icons from
        /// cmbFileSystem_GetImage, and Enter and Esc map to butOk and butCancel.
        /// </summary>
        private void InitializeComponent()
        {
            pnlMain = new TORTALIX.WinControls.AdvancedPanel();
            cmbFileSystem = new TORTALIX.WinControls.AdvancedImageComboBox();
            labLocationType = new TORTALIX.WinControls.AdvancedLabel();
            pnlFileSystem = new TORTALIX.WinControls.AdvancedPanel();
            butHelp = new TORTALIX.WinControls.AdvancedButton();
            butCancel = new TORTALIX.WinControls.AdvancedButton();
            butOk = new TORTALIX.WinControls.AdvancedButton();
            pnlMain.SuspendLayout();
            SuspendLayout();

            // pnlMain
            pnlMain.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            pnlMain.BackColor = SystemColors.Window;
            pnlMain.Controls.Add(pnlFileSystem);
            pnlMain.Controls.Add(cmbFileSystem);
            pnlMain.Controls.Add(labLocationType);
            pnlMain.Location = new Point(0, 0);
            pnlMain.Name = "pnlMain";
            pnlMain.Size = new Size(783, 333);
            pnlMain.TabIndex = 0;
            // cmbFileSystem
            cmbFileSystem.DrawMode = DrawMode.OwnerDrawFixed;
            cmbFileSystem.ItemHeight = 32;
            cmbFileSystem.Location = new Point(120, 5);
            cmbFileSystem.Name = "cmbFileSystem";
            cmbFileSystem.Size = new Size(287, 38);
            cmbFileSystem.TabIndex = 0;
            cmbFileSystem.GetImage += cmbFileSystem_GetImage;
            cmbFileSystem.SelectedIndexChanged += cmbFileSystem_SelectedIndexChanged;
            // labLocationType
            labLocationType.AutoSize = true;
            labLocationType.BackColor = SystemColors.Window;
            labLocationType.Location = new Point(43, 18);
            labLocationType.Name = "labLocationType";
            labLocationType.Size = new Size(71, 13);
            labLocationType.TabIndex = 3;
            labLocationType.Text = "Location &Type:";
            // pnlFileSystem
            pnlFileSystem.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            pnlFileSystem.BackColor = SystemColors.Control;
            pnlFileSystem.Location = new Point(12, 51);
            pnlFileSystem.Name = "pnlFileSystem";
            pnlFileSystem.Size = new Size(758, 278);
            pnlFileSystem.TabIndex = 1;
            // butHelp
            butHelp.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            butHelp.Location = new Point(695, 349);
            butHelp.Name = "butHelp";
            butHelp.Size = new Size(75, 23);
            butHelp.TabIndex = 11;
            butHelp.Text = "Help";
            butHelp.Click += butHelp_Click;
            // butCancel
            butCancel.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            butCancel.DialogResult = DialogResult.Cancel;
            butCancel.Location = new Point(614, 349);
            butCancel.Name = "butCancel";
            butCancel.Size = new Size(75, 23);
            butCancel.TabIndex = 10;
            butCancel.Text = "Cancel";
            // butOk
            butOk.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            butOk.Location = new Point(533, 349);
            butOk.Name = "butOk";
            butOk.Size = new Size(75, 23);
            butOk.TabIndex = 9;
            butOk.Text = "OK";
            butOk.Click += butOk_Click;
            // MultiDriveLocationForm
            AcceptButton = butOk;
            AutoScaleDimensions = new SizeF(6.0f, 13.0f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            CancelButton = butCancel;
            ClientSize = new Size(782, 384);
            Controls.Add(butHelp);
            Controls.Add(butCancel);
            Controls.Add(butOk);
            Controls.Add(pnlMain);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Location = new Point(0, 0);
            Name = "MultiDriveLocationForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Setup Location";
            pnlMain.ResumeLayout(false);
            pnlMain.PerformLayout();
            ResumeLayout(false);
        }
        private System.ComponentModel.IContainer components = null;
        private AdvancedPanel pnlMain;
        private AdvancedButton butHelp;
        private AdvancedButton butCancel;
        private AdvancedButton butOk;
        private AdvancedImageComboBox cmbFileSystem;
        private AdvancedLabel labLocationType;
        private AdvancedPanel pnlFileSystem;
    }
}
