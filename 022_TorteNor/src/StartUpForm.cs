/*
 * Shows the start dialog and records the user's choice for the caller to read through ResultAction
 * and SelectedFileName. OnShown fills the recent panel with one button per entry of
 * Options.FilesHistory, kept in the same order, so indexes in the panel match indexes in the
 * history. The start buttons and history clicks set the result and close the dialog by setting
 * DialogResult, while right-click removal and clearing edit the history and the panel together. On
 * close, the shared options are saved only if the store reports a change.
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;

using LorneTor;
using TORTALIX.General;
using TORTALIX.WinControls;

namespace TorteNor
{
	public enum StartUpFormAction
	{
		New,
		OpenExisting,
		OpenFromHistory
	}

    public partial class StartUpForm : AdvancedForm
    {
        private SyncOptions Options
        {
            get
            {
                return SyncOptionsStore.Options;
            }
        }

        /// <summary>
        /// Stays at the enum default, New, until a button or history item sets it.
        /// </summary>
        StartUpFormAction _ResultAction;
		[Browsable(false)]
		public StartUpFormAction ResultAction
		{
			get
			{
				return _ResultAction;
			}
		}

        /// <summary>
        /// Set only by a history click; left null for New and OpenExisting.
        /// </summary>
        string _SelectedFileName;
		[Browsable(false)]
		public string SelectedFileName
		{
			get
			{
				return _SelectedFileName;
			}
		}

        public StartUpForm()
        {
            InitializeComponent();
            HelpTopicId = 18;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Each file name is both the label and the tooltip, and the label is later read back
            // as the file name to open or remove.
            foreach (string Name in Options.FilesHistory)
            {
                DevComponents.DotNetBar.ButtonItem Button = new DevComponents.DotNetBar.ButtonItem();
                Button.Text = Button.Tooltip = Name;
                Button.Click += new EventHandler(FilesHistoryItemButtonClick);
                Button.MouseDown += new MouseEventHandler(FilesHistoryItemMouseDown);
                Button.CanCustomize = false;
                ipRecent.Items.Add(Button);
            }

            SetOptions();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // An unchecked box leaves ShowStartUpForm as it was, so it never turns the setting
            // back on.
            if (chkNoShow.Checked)
            {
                Options.ShowStartUpForm = false;
            }

            if (SyncOptionsStore.Changed)
            {
                SyncOptionsStore.SaveOptions();
            }
        }

        protected override void OnSetOptions()
        {
            base.OnSetOptions();

            // With an empty panel there is nothing to clear, so the button is disabled.
            butClearFilesHistory.Enabled = (ipRecent.Items.Count > 0);
        }

        private void FilesHistoryItemButtonClick(object sender, EventArgs e)
        {
            // Clicks are ignored while the application is busy, here and in the other history
            // handlers.
            if (AppStatus.Busy)
            {
                return;
            }

            DevComponents.DotNetBar.ButtonItem Button = (DevComponents.DotNetBar.ButtonItem)sender;

            _ResultAction = StartUpFormAction.OpenFromHistory;
            _SelectedFileName = Button.Text;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Only a right-click opens a menu; a new menu is built each time and carries the file name
        /// in the Remove item's Tag.
        /// </summary>
        private void FilesHistoryItemMouseDown(object sender, MouseEventArgs e)
        {
            if (AppStatus.Busy)
            {
                return;
            }
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            DevComponents.DotNetBar.ButtonItem Button = (DevComponents.DotNetBar.ButtonItem)sender;

            AdvancedContextMenuStrip Menu = new AdvancedContextMenuStrip();
            ToolStripItem Item = Menu.Items.Add("Remove");
            Item.Click += new EventHandler(MenuItemClick);
            Item.Tag = Button.Text;

            Menu.ShowAtCursorPosition();
        }

        private void MenuItemClick(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
            {
                return;
            }

            ToolStripItem Item = (ToolStripItem)sender;

            DeleteItem((string)Item.Tag);
        }

        private void DeleteItem(string Text)
        {
            // The index returned by the history removal is used on the panel, which depends on the
            // panel holding the history in the same order as built in OnShown.
            ipRecent.Items.RemoveAt(Options.RemoveFileFromHistory(Text));
            ipRecent.Refresh();
            SetOptions();
        }

        private void butOpenExistingFilesToCompare_Click(object sender, EventArgs e)
        {
            _ResultAction = StartUpFormAction.OpenExisting;
            DialogResult = DialogResult.OK;
        }

        private void butClear_Click(object sender, EventArgs e)
        {
            _ResultAction = StartUpFormAction.New;
            DialogResult = DialogResult.OK;
        }

        private void butClearFilesHistory_Click(object sender, EventArgs e)
        {
            if (!Prompt.Confirm(
                "Are you sure you want to clear the files history, forcing TORTALIX Sync to close? Otherwise you will have inconsistent data displayed in the program and this file history area."
                , false))
            {
                return;
            }

            Options.ClearFilesHistory();

            // Items are removed one at a time from the front until the panel is empty.
            while (ipRecent.Items.Count > 0)
            {
                ipRecent.Items.RemoveAt(0);
            }

            ipRecent.Refresh();
            SetOptions();
        }

        private void butHelp_Click(object sender, EventArgs e)
        {
            HelpTools.ShowTopic(this, HelpTopicId);
        }
    }
}
