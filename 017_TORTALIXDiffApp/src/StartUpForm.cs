/*
 * Welcome dialog that offers three starts: open files, begin with an empty screen, or reopen a
 * recent pair from the history kept in the shared DiffOptions settings. The history becomes
 * buttons when the form is first shown. Each change to the list goes through Options and then
 * SetOptions, which enables the clear-history button only while entries remain. Clicking an entry
 * opens its pair in the DiffForm passed to the constructor, and right-clicking an entry offers to
 * remove it. On close, the don't-show choice is written to the options, and the store is saved
 * only if it reports a change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using TORTALIX.General;
using TORTALIX.WinControls;

namespace TORTALIX.DiffApp
{
	public class StartUpForm : AdvancedForm
	{
		private DiffForm _DiffForm;
		private SettingsStore<DiffOptions> _OptionsStore;
		public StartUpForm(DiffForm DiffForm, SettingsStore<DiffOptions> OptionsStore)
		{
			this._DiffForm = DiffForm;
			this._OptionsStore = OptionsStore;

			InitializeComponent();
			HelpTopicId = 8;
		}

		private DiffOptions Options
		{
			get { return _OptionsStore.Settings; }
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			// Each history entry holds both paths joined by ';'. The entry is used as the button's
			// text and tooltip, and the click handler later splits it.
			foreach (string S in Options.FilesHistory)
			{
				ButtonItem Button = new ButtonItem();
				Button.Text = Button.Tooltip = S;
				Button.Click += FilesHistoryItemButtonClick;
				Button.MouseDown += FilesHistoryItemMouseDown;
				Button.CanCustomize = false;
				ipRecent.Items.Add(Button);
			}

			SetOptions();
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			// An unchecked box leaves ShowStartUpForm as it was; it never turns the setting back
			// on.
			if (chkNoShow.Checked)
				Options.ShowStartUpForm = false;

			if (_OptionsStore.Changed)
				_OptionsStore.Save();
		}

		protected override void OnSetOptions()
		{
			base.OnSetOptions();

			butClearFilesHistory.Enabled = ipRecent.Items.Count > 0;
		}

		private void FilesHistoryItemButtonClick(object sender, EventArgs e)
		{
			if (AppStatus.Busy)
				return;
			// If CheckSave returns false, nothing opens and both the current diff and this form
			// stay as they are.
			if (!_DiffForm.CheckSave())
				return;
			// An entry such as "a.txt;b.txt" gives ss[0] = "a.txt" and ss[1] = "b.txt". The last
			// two OpenFiles arguments are passed as 0.
			string[] ss = ((ButtonItem)sender).Text.Split(';');
			_DiffForm.OpenFiles(ss[0], ss[1], 0, 0);

			Close();
		}

		private void FilesHistoryItemMouseDown(object sender, MouseEventArgs e)
		{
			if (AppStatus.Busy)
				return;
			if (e.Button != MouseButtons.Right) return;
			ButtonItem Button = (ButtonItem)sender;
			AdvancedContextMenuStrip ctm = new AdvancedContextMenuStrip();

			ToolStripItem itm1 = ctm.Items.Add("Remove this item from the history list");
			itm1.Click += MenuItemClick;
			itm1.Tag = Button.Text;

			ctm.ShowAtCursorPosition();
		}

		private void MenuItemClick(object sender, EventArgs e)
		{
			if (AppStatus.Busy)
				return;

			ToolStripItem itm1 = (ToolStripItem)sender;
			DeleteItem((string)itm1.Tag);
		}

		// Delete an item from the history
		private void DeleteItem(string Text)
		{
			// The index returned by RemoveFileItemFromHistory is used to remove the button. This
			// relies on the panel order matching FilesHistory order, as OnShown builds it.
			int Pos = Options.RemoveFileItemFromHistory(Text);
			ipRecent.Items.RemoveAt(Pos);
			ipRecent.Refresh();
			SetOptions();
		}

		private void butOpenExistingFilesToCompare_Click(object sender, EventArgs e)
		{
			// Setting OK only closes the dialog; this form opens no files itself.
			DialogResult = DialogResult.OK;
		}

		private void butClear_Click(object sender, EventArgs e)
		{
			_DiffForm.Clear();
			Close();
		}

		private void butClearFilesHistory_Click(object sender, EventArgs e)
		{
			if (!Prompt.Confirm("Are you sure you want to delete the history of files?", false))
				return;

			Options.ClearFilesHistory();
			while (ipRecent.Items.Count > 0)
				ipRecent.Items.RemoveAt(0);
			ipRecent.Refresh();

			SetOptions();
		}

		private void butHelp_Click(object sender, EventArgs e)
		{
			HelpTools.ShowTopic(this, HelpTopicId);
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;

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
			this.butOpenExistingFilesToCompare = new TORTALIX.DotNetBar.AdvancedButtonX();
			this.butClear = new TORTALIX.DotNetBar.AdvancedButtonX();
			this.ipRecent = new DevComponents.DotNetBar.ItemPanel();
			this.labHowWouldYouLikeToStart = new TORTALIX.WinControls.AdvancedLabel();
			this.labToOpenARecentDiffClickOnTheFilesBelow = new TORTALIX.WinControls.AdvancedLabel();
			this.chkNoShow = new TORTALIX.WinControls.AdvancedCheckBox();
			this.butClearFilesHistory = new TORTALIX.WinControls.AdvancedButton();
			this.butHelp = new TORTALIX.WinControls.AdvancedButton();
			this.SuspendLayout();
			// 
			// butOpenExistingFilesToCompare
			// 
			this.butOpenExistingFilesToCompare.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.butOpenExistingFilesToCompare.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.butOpenExistingFilesToCompare.Image = global::TORTALIX.DiffApp.Properties.Resources.Open32;
			this.butOpenExistingFilesToCompare.Location = new System.Drawing.Point(12, 35);
			this.butOpenExistingFilesToCompare.Name = "butOpenExistingFilesToCompare";
			this.butOpenExistingFilesToCompare.Size = new System.Drawing.Size(470, 46);
			this.butOpenExistingFilesToCompare.TabIndex = 0;
			this.butOpenExistingFilesToCompare.Text = "Open existing files to compare";
			this.butOpenExistingFilesToCompare.Click += new System.EventHandler(this.butOpenExistingFilesToCompare_Click);
			// 
			// butClear
			// 
			this.butClear.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.butClear.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.butClear.Image = global::TORTALIX.DiffApp.Properties.Resources.Clear32;
			this.butClear.Location = new System.Drawing.Point(12, 87);
			this.butClear.Name = "butClear";
			this.butClear.Size = new System.Drawing.Size(470, 46);
			this.butClear.TabIndex = 1;
			this.butClear.Text = "Empty screen to paste your own text to compare";
			this.butClear.Click += new System.EventHandler(this.butClear_Click);
			// 
			// ipRecent
			// 
			this.ipRecent.BackgroundStyle.BackColor = System.Drawing.Color.White;
			this.ipRecent.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.ipRecent.BackgroundStyle.BorderBottomWidth = 1;
			this.ipRecent.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
			this.ipRecent.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.ipRecent.BackgroundStyle.BorderLeftWidth = 1;
			this.ipRecent.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.ipRecent.BackgroundStyle.BorderRightWidth = 1;
			this.ipRecent.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.ipRecent.BackgroundStyle.BorderTopWidth = 1;
			this.ipRecent.BackgroundStyle.PaddingBottom = 1;
			this.ipRecent.BackgroundStyle.PaddingLeft = 1;
			this.ipRecent.BackgroundStyle.PaddingRight = 1;
			this.ipRecent.BackgroundStyle.PaddingTop = 1;
			this.ipRecent.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.ipRecent.Location = new System.Drawing.Point(12, 169);
			this.ipRecent.Name = "ipRecent";
			this.ipRecent.Size = new System.Drawing.Size(470, 262);
			this.ipRecent.TabIndex = 2;
			this.ipRecent.Text = "itemPanel1";
			// 
			// labHowWouldYouLikeToStart
			// 
			this.labHowWouldYouLikeToStart.AutoSize = true;
			this.labHowWouldYouLikeToStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labHowWouldYouLikeToStart.Location = new System.Drawing.Point(12, 9);
			this.labHowWouldYouLikeToStart.Name = "labHowWouldYouLikeToStart";
			this.labHowWouldYouLikeToStart.Size = new System.Drawing.Size(168, 13);
			this.labHowWouldYouLikeToStart.TabIndex = 3;
			this.labHowWouldYouLikeToStart.Text = "How would you like to start?";
			// 
			// labToOpenARecentDiffClickOnTheFilesBelow
			// 
			this.labToOpenARecentDiffClickOnTheFilesBelow.AutoSize = true;
			this.labToOpenARecentDiffClickOnTheFilesBelow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labToOpenARecentDiffClickOnTheFilesBelow.Location = new System.Drawing.Point(12, 153);
			this.labToOpenARecentDiffClickOnTheFilesBelow.Name = "labToOpenARecentDiffClickOnTheFilesBelow";
			this.labToOpenARecentDiffClickOnTheFilesBelow.Size = new System.Drawing.Size(264, 13);
			this.labToOpenARecentDiffClickOnTheFilesBelow.TabIndex = 4;
			this.labToOpenARecentDiffClickOnTheFilesBelow.Text = "To open a recent Diff click on the files below";
			// 
			// chkNoShow
			// 
			this.chkNoShow.AutoSize = true;
			this.chkNoShow.Location = new System.Drawing.Point(12, 450);
			this.chkNoShow.Name = "chkNoShow";
			this.chkNoShow.Size = new System.Drawing.Size(207, 17);
			this.chkNoShow.TabIndex = 5;
			this.chkNoShow.Text = "Don't show this welcome screen again";
			// 
			// butClearFilesHistory
			// 
			this.butClearFilesHistory.Location = new System.Drawing.Point(293, 444);
			this.butClearFilesHistory.Name = "butClearFilesHistory";
			this.butClearFilesHistory.Size = new System.Drawing.Size(108, 23);
			this.butClearFilesHistory.TabIndex = 6;
			this.butClearFilesHistory.Text = "Clear files history";
			this.butClearFilesHistory.Click += new System.EventHandler(this.butClearFilesHistory_Click);
			// 
			// butHelp
			// 
			this.butHelp.Location = new System.Drawing.Point(407, 444);
			this.butHelp.Name = "butHelp";
			this.butHelp.Size = new System.Drawing.Size(75, 23);
			this.butHelp.TabIndex = 7;
			this.butHelp.Text = "Help";
			this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
			// 
			// StartUpForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(494, 477);
			this.Controls.Add(this.butHelp);
			this.Controls.Add(this.butClearFilesHistory);
			this.Controls.Add(this.chkNoShow);
			this.Controls.Add(this.labToOpenARecentDiffClickOnTheFilesBelow);
			this.Controls.Add(this.labHowWouldYouLikeToStart);
			this.Controls.Add(this.ipRecent);
			this.Controls.Add(this.butClear);
			this.Controls.Add(this.butOpenExistingFilesToCompare);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(0, 0);
			this.MaximizeBox = false;
			this.Name = "StartUpForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Welcome to TORTALIX Diff";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private TORTALIX.DotNetBar.AdvancedButtonX butOpenExistingFilesToCompare;
		private TORTALIX.DotNetBar.AdvancedButtonX butClear;
		private DevComponents.DotNetBar.ItemPanel ipRecent;
		private TORTALIX.WinControls.AdvancedLabel labHowWouldYouLikeToStart;
		private TORTALIX.WinControls.AdvancedLabel labToOpenARecentDiffClickOnTheFilesBelow;
		private TORTALIX.WinControls.AdvancedCheckBox chkNoShow;
		private TORTALIX.WinControls.AdvancedButton butClearFilesHistory;
		private TORTALIX.WinControls.AdvancedButton butHelp;

		#endregion
	}
}
