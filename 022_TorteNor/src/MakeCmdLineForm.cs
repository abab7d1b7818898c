/*
 * Builds a command line that runs the current sync project and lets the user copy it or turn it
 * into a desktop shortcut. The program path, in quotes, is kept in _Command and the arguments in
 * _Params, and both are shown joined in the read-only txtCmdLine. Every radio button, check box
 * and report-file change handler calls SetOptions, and OnSetOptions rebuilds both strings from the
 * controls. It also enables only the check boxes that the chosen mode and operation support. In
 * the free edition, any mode other than plain Windows shows a notice in place of a command line.
 */
using System;
using System.Windows.Forms;

using TORTALIX.General;
using TORTALIX.WinControls;
using TORTALIX.Company;

namespace TorteNor {
	//=====================================================================
	public class MakeCmdLineForm : AdvancedForm {
		//--------------------------------------------------
		string _Command;
		/// <summary>
		/// Argument string from the last full build; the desktop shortcut uses it together with
		/// _Command.
		/// </summary>
		string _Params;
		//-----------------------------
		public MakeCmdLineForm(){
			InitializeComponent();

			// In the standalone version both console-window choices are hidden, which leaves only
			// the plain Windows mode.
			rbWindowsBackground.Visible = !ProgramInfo.StandaloneVersion;
			rbDosCommand.Visible = !ProgramInfo.StandaloneVersion;

			//---------------------
			this.HelpTopicId = 38;
		}
		//=====================================================================
		protected override void OnSetOptions() {
			// Lets the base class handle its own options before this form's command line is
			// rebuilt.
			base.OnSetOptions();
			//------------------------------------------
			if(!rbWindows.Checked && TORTALIX.Company.TORTALIXLicense.FreeLicense){
				// The text box shows the free-edition notice and no command line, so the copy
				// button copies that notice.
				txtCmdLine.Text = FreeEditionPrompts.FreeEditionModeMessage;
				return;
			} else{

				//--------------------------------
				LorneTor.CmdMode Mode;
				// Exactly one mode is chosen; anything other than the first two radio buttons
				// counts as DosCommand.
				if(rbWindows.Checked) {
					Mode = LorneTor.CmdMode.Windows;
				} else if(rbWindowsBackground.Checked) {
					Mode = LorneTor.CmdMode.WindowsBackground;
				} else {
					Mode = LorneTor.CmdMode.DosCommand;
				}

				//----------------------------
				LorneTor.CmdOperation Action;
				// Any state other than Create Sync Plan is treated as Run Sync Now.
				if(rbCreateSyncPlan.Checked) {
					Action = LorneTor.CmdOperation.CreatePlan;
				} else {
					Action = LorneTor.CmdOperation.RunSyncNow;
				}

				//-----------------------------------------------------
				chkConfirmOlder.Enabled =
				chkAskDelete.Enabled =
				chkStopAttention.Enabled = Mode == LorneTor.CmdMode.Windows && Action == LorneTor.CmdOperation.RunSyncNow;
				// Minimize and exit depend only on the mode. For example, Windows with Create Sync
				// Plan enables these two, while the three options above are disabled.
				chkMinimize.Enabled =
				chkExit.Enabled = Mode == LorneTor.CmdMode.Windows;

				//-------------------------------------------
				// Command
				_Command = '"'
					+ LorneTor.MakeCmdLine.GenerateProgram(Mode)
					+ '"';

				//-------------------------------------------
				// Params
				_Params =
					LorneTor.MakeCmdLine.GenerateParams(
						LorneTor.SyncProjectStore.ProjectFileName, 
						Mode, 
						Action, 
						feSaveReport.FileName, 
						(chkConfirmOlder.Enabled && chkConfirmOlder.Checked), 
						(chkAskDelete.Enabled && chkAskDelete.Checked), 
						(chkStopAttention.Enabled && chkStopAttention.Checked),
						(chkMinimize.Enabled && chkMinimize.Checked),
						(chkExit.Enabled && chkExit.Checked),
						LorneTor.SyncProjectStore.Project.Password
					);


				//-------------------------------------------
				txtCmdLine.Text = _Command + " " + _Params;
			}			
		}
		//================================================
		private void rbWindows_CheckedChanged(object sender, EventArgs e) {
			// The rebuild also runs for the button being unchecked, so one radio switch may
			// rebuild twice.
			SetOptions();
		}
		//---------------------------------------------------------------
		private void rbWindowsBackground_CheckedChanged(object sender, EventArgs e) {
			SetOptions();
			//--------------------
			if(rbWindowsBackground.Checked && TORTALIX.Company.TORTALIXLicense.FreeLicense) {
				// CheckedChanged also fires on unchecking, so the free-edition prompt appears only
				// when this mode becomes selected, after the text has been rebuilt.
				FreeEditionPrompts.CommandLine();
			}
		}
		//------------------------------------------------------------------
		private void rbDosCommand_CheckedChanged(object sender, EventArgs e) {
			SetOptions();
			//--------------------
			if(rbDosCommand.Checked && TORTALIX.Company.TORTALIXLicense.FreeLicense) {
				// Same free-edition prompt as for the background mode, shown only when this mode
				// becomes checked.
				FreeEditionPrompts.CommandLine();
			}
		}
		//----------------------------------------------------------------------
		private void rbCreateSyncPlan_CheckedChanged(object sender, EventArgs e) {
			SetOptions();
		}
		//--------------------------------------------------------------------
		private void rbRunSyncNow_CheckedChanged(object sender, EventArgs e) {
			SetOptions();
		}
		//----------------------------------------------------------------------
		private void chkConfirmOlder_CheckedChanged(object sender, EventArgs e) {
			SetOptions();
		}
		//---------------------------------------------------------------
		private void chkAskDelete_CheckedChanged(object sender, EventArgs e) {
			SetOptions();
		}
		//-------------------------------------------------------------------
		private void chkStopAttention_CheckedChanged(object sender, EventArgs e) {
			SetOptions();
		}
		//-------------------------------------------------------
		private void chkExit_CheckedChanged(object sender, EventArgs e) {
			SetOptions();
		}
		//--------------------------------------------------------------
		private void feSaveReport_TextChanged(object sender, EventArgs e) {
			// Typing a report file name rebuilds the command line, so the report path passed to
			// GenerateParams is always the current text.
			SetOptions();
		}
		//====================================================
		private void butHelp_Click(object sender, EventArgs e) {
			// Opens topic 38, which the constructor assigns.
			HelpTools.ShowTopic(this, HelpTopicId);
		}
		//==========================================================
		private void chkMinimize_CheckedChanged(object sender, EventArgs e) {
			SetOptions();
		}
		//-----------------------------------------------------------------
		private void butCopyToClipboard_Click(object sender, EventArgs e) {
			// Copies exactly what is displayed, command and parameters joined by one space.
			Clipboard.SetText(txtCmdLine.Text);
		}
		private void butAddShortcutToDesktop_Click(object sender, EventArgs e) {
			// Builds the shortcut from the stored _Command and _Params rather than from the text
			// box, and uses the project title as its name.
			ShortCutLink.CreateDesktop(_Command, _Params, LorneTor.SyncProjectStore.Project.Title);


			//------------------------------
			TORTALIX.WinControls.Prompt.Info("Desktop Shortcut to TORTALIX Sync project: " + LorneTor.SyncProjectStore.Project.Title);
		}
		//=====================================================================
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Releases designer components only on explicit disposal, not on finalization.
			if (disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		//---------------------
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
			this.rbWindows = new TORTALIX.WinControls.AdvancedRadioButton();
			this.rbWindowsBackground = new TORTALIX.WinControls.AdvancedRadioButton();
			this.rbDosCommand = new TORTALIX.WinControls.AdvancedRadioButton();
			this.chkStopAttention = new TORTALIX.WinControls.AdvancedCheckBox();
			this.chkAskDelete = new TORTALIX.WinControls.AdvancedCheckBox();
			this.chkExit = new TORTALIX.WinControls.AdvancedCheckBox();
			this.advancedLabel2 = new TORTALIX.WinControls.AdvancedLabel();
			this.txtCmdLine = new TORTALIX.WinControls.AdvancedTextBox();
			this.butClose = new TORTALIX.WinControls.AdvancedButton();
			this.advancedPanel1 = new TORTALIX.WinControls.AdvancedPanel();
			this.labOperationToPerform = new TORTALIX.WinControls.AdvancedLabel();
			this.rbRunSyncNow = new TORTALIX.WinControls.AdvancedRadioButton();
			this.rbCreateSyncPlan = new TORTALIX.WinControls.AdvancedRadioButton();
			this.labSaveReportTo = new TORTALIX.WinControls.AdvancedLabel();
			this.feSaveReport = new TORTALIX.WinControls.AdvancedFileEdit();
			this.chkConfirmOlder = new TORTALIX.WinControls.AdvancedCheckBox();
			this.butHelp = new TORTALIX.WinControls.AdvancedButton();
			this.chkMinimize = new TORTALIX.WinControls.AdvancedCheckBox();
			this.butCopyToClipboard = new TORTALIX.WinControls.AdvancedButton();
			this.butAddShortcutToDesktop = new TORTALIX.WinControls.AdvancedButton();
			this.advancedPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// advancedLabel1
			// 
			this.advancedLabel1.AutoSize = true;
			this.advancedLabel1.Location = new System.Drawing.Point(12, 9);
			this.advancedLabel1.Name = "advancedLabel1";
			this.advancedLabel1.Size = new System.Drawing.Size(706, 13);
			this.advancedLabel1.TabIndex = 0;
			this.advancedLabel1.Text = "After an TORTALIX Sync project is saved there will be a shortcut to the project availa" +
    "ble from the Project / Create Windows Shortcut menu item.";
			// 
			// rbWindows
			// 
			this.rbWindows.AutoSize = true;
			this.rbWindows.Checked = true;
			this.rbWindows.Location = new System.Drawing.Point(12, 47);
			this.rbWindows.Name = "rbWindows";
			this.rbWindows.Size = new System.Drawing.Size(604, 17);
			this.rbWindows.TabIndex = 0;
			this.rbWindows.TabStop = true;
			this.rbWindows.Text = "The command line to sync as a Windows program that can be added to a blank shortc" +
    "ut as the Target.";
			this.rbWindows.CheckedChanged += new System.EventHandler(this.rbWindows_CheckedChanged);
			// 
			// rbWindowsBackground
			// 
			this.rbWindowsBackground.AutoSize = true;
			this.rbWindowsBackground.Location = new System.Drawing.Point(12, 82);
			this.rbWindowsBackground.Name = "rbWindowsBackground";
			this.rbWindowsBackground.Size = new System.Drawing.Size(479, 17);
			this.rbWindowsBackground.TabIndex = 1;
			this.rbWindowsBackground.Text = "The command line to use in a DOS command window to sync as a Windows program.";
			this.rbWindowsBackground.CheckedChanged += new System.EventHandler(this.rbWindowsBackground_CheckedChanged);
			// 
			// rbDosCommand
			// 
			this.rbDosCommand.AutoSize = true;
			this.rbDosCommand.Location = new System.Drawing.Point(12, 118);
			this.rbDosCommand.Name = "rbDosCommand";
			this.rbDosCommand.Size = new System.Drawing.Size(493, 17);
			this.rbDosCommand.TabIndex = 2;
			this.rbDosCommand.Text = "The command line to use in a DOS command window to sync as a Command program.";
			this.rbDosCommand.CheckedChanged += new System.EventHandler(this.rbDosCommand_CheckedChanged);
			// 
			// chkStopAttention
			// 
			this.chkStopAttention.AutoSize = true;
			this.chkStopAttention.Location = new System.Drawing.Point(12, 250);
			this.chkStopAttention.Name = "chkStopAttention";
			this.chkStopAttention.Size = new System.Drawing.Size(277, 17);
			this.chkStopAttention.TabIndex = 5;
			this.chkStopAttention.Text = "Only add destination files, do not update or delete destination files.";
			this.chkStopAttention.CheckedChanged += new System.EventHandler(this.chkStopAttention_CheckedChanged);
			// 
			// chkAskDelete
			// 
			this.chkAskDelete.AutoSize = true;
			this.chkAskDelete.Location = new System.Drawing.Point(12, 226);
			this.chkAskDelete.Name = "chkAskDelete";
			this.chkAskDelete.Size = new System.Drawing.Size(247, 17);
			this.chkAskDelete.TabIndex = 4;
			this.chkAskDelete.Text = "Ask to delete files that are not in source folder.";
			this.chkAskDelete.CheckedChanged += new System.EventHandler(this.chkAskDelete_CheckedChanged);
			// 
			// chkExit
			// 
			this.chkExit.AutoSize = true;
			this.chkExit.Location = new System.Drawing.Point(12, 304);
			this.chkExit.Name = "chkExit";
			this.chkExit.Size = new System.Drawing.Size(167, 17);
			this.chkExit.TabIndex = 7;
			this.chkExit.Text = "Exit after plan/sync finished.";
			this.chkExit.CheckedChanged += new System.EventHandler(this.chkExit_CheckedChanged);
			// 
			// advancedLabel2
			// 
			this.advancedLabel2.AutoSize = true;
			this.advancedLabel2.Location = new System.Drawing.Point(13, 370);
			this.advancedLabel2.Name = "advancedLabel2";
			this.advancedLabel2.Size = new System.Drawing.Size(73, 13);
			this.advancedLabel2.TabIndex = 30;
			this.advancedLabel2.Text = "Shortcut data:";
			// 
			// txtCmdLine
			// 
			this.txtCmdLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtCmdLine.BackColor = System.Drawing.SystemColors.Window;
			this.txtCmdLine.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtCmdLine.Location = new System.Drawing.Point(12, 386);
			this.txtCmdLine.Name = "txtCmdLine";
			this.txtCmdLine.ReadOnly = true;
			this.txtCmdLine.Size = new System.Drawing.Size(720, 20);
			this.txtCmdLine.TabIndex = 9;
			// 
			// butClose
			// 
			this.butClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butClose.Location = new System.Drawing.Point(576, 424);
			this.butClose.Name = "butClose";
			this.butClose.Size = new System.Drawing.Size(75, 23);
			this.butClose.TabIndex = 11;
			this.butClose.Text = "Close";
			// 
			// advancedPanel1
			// 
			this.advancedPanel1.Controls.Add(this.labOperationToPerform);
			this.advancedPanel1.Controls.Add(this.rbRunSyncNow);
			this.advancedPanel1.Controls.Add(this.rbCreateSyncPlan);
			this.advancedPanel1.Location = new System.Drawing.Point(10, 163);
			this.advancedPanel1.Name = "advancedPanel1";
			this.advancedPanel1.Size = new System.Drawing.Size(583, 36);
			this.advancedPanel1.TabIndex = 3;
			// 
			// labOperationToPerform
			// 
			this.labOperationToPerform.AutoSize = true;
			this.labOperationToPerform.Location = new System.Drawing.Point(2, 3);
			this.labOperationToPerform.Name = "labOperationToPerform";
			this.labOperationToPerform.Size = new System.Drawing.Size(103, 13);
			this.labOperationToPerform.TabIndex = 0;
			this.labOperationToPerform.Text = "Operation to perform:";
			// 
			// rbRunSyncNow
			// 
			this.rbRunSyncNow.AutoSize = true;
			this.rbRunSyncNow.Location = new System.Drawing.Point(236, 1);
			this.rbRunSyncNow.Name = "rbRunSyncNow";
			this.rbRunSyncNow.Size = new System.Drawing.Size(93, 17);
			this.rbRunSyncNow.TabIndex = 2;
			this.rbRunSyncNow.Text = "Run Sync Now";
			this.rbRunSyncNow.CheckedChanged += new System.EventHandler(this.rbRunSyncNow_CheckedChanged);
			// 
			// rbCreateSyncPlan
			// 
			this.rbCreateSyncPlan.AutoSize = true;
			this.rbCreateSyncPlan.Checked = true;
			this.rbCreateSyncPlan.Location = new System.Drawing.Point(119, 1);
			this.rbCreateSyncPlan.Name = "rbCreateSyncPlan";
			this.rbCreateSyncPlan.Size = new System.Drawing.Size(104, 17);
			this.rbCreateSyncPlan.TabIndex = 1;
			this.rbCreateSyncPlan.TabStop = true;
			this.rbCreateSyncPlan.Text = "Create Sync Plan";
			this.rbCreateSyncPlan.CheckedChanged += new System.EventHandler(this.rbCreateSyncPlan_CheckedChanged);
			// 
			// labSaveReportTo
			// 
			this.labSaveReportTo.AutoSize = true;
			this.labSaveReportTo.Location = new System.Drawing.Point(12, 338);
			this.labSaveReportTo.Name = "labSaveReportTo";
			this.labSaveReportTo.Size = new System.Drawing.Size(74, 13);
			this.labSaveReportTo.TabIndex = 34;
			this.labSaveReportTo.Text = "Save report to:";
			// 
			// feSaveReport
			// 
			this.feSaveReport.ActionType = TORTALIX.WinControls.FileEditActionType.Save;
			this.feSaveReport.BackColor = System.Drawing.SystemColors.Window;
			this.feSaveReport.FileName = "";
			this.feSaveReport.Location = new System.Drawing.Point(92, 334);
			this.feSaveReport.Name = "feSaveReport";
			this.feSaveReport.OverwritePrompt = false;
			this.feSaveReport.Size = new System.Drawing.Size(364, 20);
			this.feSaveReport.TabIndex = 8;
			this.feSaveReport.TextBackColor = System.Drawing.SystemColors.Window;
			this.feSaveReport.TextForeColor = System.Drawing.SystemColors.WindowText;
			this.feSaveReport.TextChanged += new System.EventHandler(this.feSaveReport_TextChanged);
			// 
			// chkConfirmOlder
			// 
			this.chkConfirmOlder.AutoSize = true;
			this.chkConfirmOlder.Location = new System.Drawing.Point(12, 201);
			this.chkConfirmOlder.Name = "chkConfirmOlder";
			this.chkConfirmOlder.Size = new System.Drawing.Size(387, 17);
			this.chkConfirmOlder.TabIndex = 3;
			this.chkConfirmOlder.Text = "Confirm update of destination files that are newer than source files.";
			this.chkConfirmOlder.CheckedChanged += new System.EventHandler(this.chkConfirmOlder_CheckedChanged);
			// 
			// butHelp
			// 
			this.butHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butHelp.Location = new System.Drawing.Point(657, 424);
			this.butHelp.Name = "butHelp";
			this.butHelp.Size = new System.Drawing.Size(75, 23);
			this.butHelp.TabIndex = 12;
			this.butHelp.Text = "Help";
			this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
			// 
			// chkMinimize
			// 
			this.chkMinimize.AutoSize = true;
			this.chkMinimize.Location = new System.Drawing.Point(12, 277);
			this.chkMinimize.Name = "chkMinimize";
			this.chkMinimize.Size = new System.Drawing.Size(138, 17);
			this.chkMinimize.TabIndex = 6;
			this.chkMinimize.Text = "User minimized window.";
			this.chkMinimize.CheckedChanged += new System.EventHandler(this.chkMinimize_CheckedChanged);
			// 
			// butCopyToClipboard
			// 
			this.butCopyToClipboard.Location = new System.Drawing.Point(12, 424);
			this.butCopyToClipboard.Name = "butCopyToClipboard";
			this.butCopyToClipboard.Size = new System.Drawing.Size(103, 23);
			this.butCopyToClipboard.TabIndex = 10;
			this.butCopyToClipboard.Text = "Copy To Clipboard";
			this.butCopyToClipboard.ToolTipText = "Copy the shortcut data to the windows clipboard";
			this.butCopyToClipboard.Click += new System.EventHandler(this.butCopyToClipboard_Click);
			// 
			// butAddShortcutToDesktop
			// 
			this.butAddShortcutToDesktop.Location = new System.Drawing.Point(121, 424);
			this.butAddShortcutToDesktop.Name = "butAddShortcutToDesktop";
			this.butAddShortcutToDesktop.Size = new System.Drawing.Size(138, 23);
			this.butAddShortcutToDesktop.TabIndex = 35;
			this.butAddShortcutToDesktop.Text = "Add Shortcut To Desktop";
			this.butAddShortcutToDesktop.Click += new System.EventHandler(this.butAddShortcutToDesktop_Click);
			// 
			// MakeCmdLineForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butClose;
			this.ClientSize = new System.Drawing.Size(744, 459);
			this.Controls.Add(this.butAddShortcutToDesktop);
			this.Controls.Add(this.butCopyToClipboard);
			this.Controls.Add(this.chkMinimize);
			this.Controls.Add(this.butHelp);
			this.Controls.Add(this.chkConfirmOlder);
			this.Controls.Add(this.feSaveReport);
			this.Controls.Add(this.labSaveReportTo);
			this.Controls.Add(this.advancedPanel1);
			this.Controls.Add(this.butClose);
			this.Controls.Add(this.txtCmdLine);
			this.Controls.Add(this.advancedLabel2);
			this.Controls.Add(this.chkExit);
			this.Controls.Add(this.chkStopAttention);
			this.Controls.Add(this.chkAskDelete);
			this.Controls.Add(this.rbDosCommand);
			this.Controls.Add(this.rbWindowsBackground);
			this.Controls.Add(this.rbWindows);
			this.Controls.Add(this.advancedLabel1);
			this.Location = new System.Drawing.Point(0, 0);
			this.MinimumSize = new System.Drawing.Size(750, 491);
			this.Name = "MakeCmdLineForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Create Windows Shortcut";
			this.advancedPanel1.ResumeLayout(false);
			this.advancedPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private AdvancedLabel advancedLabel1;
		private AdvancedRadioButton rbWindows;
		private AdvancedRadioButton rbWindowsBackground;
		private AdvancedRadioButton rbDosCommand;
		private AdvancedCheckBox chkStopAttention;
		private AdvancedCheckBox chkAskDelete;
		private AdvancedCheckBox chkExit;
		private AdvancedLabel advancedLabel2;
		/// <summary>
		/// Read-only and in a fixed-width font; it is filled only by OnSetOptions.
		/// </summary>
		private AdvancedTextBox txtCmdLine;
		private AdvancedButton butClose;
		private AdvancedPanel advancedPanel1;
		private AdvancedRadioButton rbRunSyncNow;
		private AdvancedRadioButton rbCreateSyncPlan;
		private AdvancedLabel labOperationToPerform;
		private AdvancedLabel labSaveReportTo;
		private AdvancedFileEdit feSaveReport;
		private AdvancedCheckBox chkConfirmOlder;
		private AdvancedButton butHelp;
		private AdvancedCheckBox chkMinimize;
		private AdvancedButton butCopyToClipboard;
		private AdvancedButton butAddShortcutToDesktop;
		#endregion
	}
}
