/*
 * Displays the results of a sync run in two read-only text editors stacked in the same place: a
 * full report and a summary, with the visible one chosen by bringing it to the front. Full-report
 * lines come in two ways. They are appended one at a time and trimmed to a configured maximum, or
 * loaded from a file after skipping leading lines. Both editors share one custom-draw handler that
 * highlights lines containing ERROR. An optional sync pair header and a stats panel decide how
 * tall and where the editors sit, and progress figures refresh the panel's labels and bar.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;
using System.Text;

using TORTALIX.WinControls;
using TORTALIX.General;

using LorneTor;
using QWhale.Editor;

namespace TorteNor
{
	public class ReportForm : SubForm
	{
		private bool _ShowSyncPair;
		private bool _SummaryMode;
		private bool _ReportTruncated;
		private bool _StatsVisible;
		private int _ItemsFailed;

		private System.ComponentModel.IContainer components;

		public ReportForm()
		{
			InitializeComponent();

			// The summary editor is laid exactly over the full editor, so switching modes only
			// changes which one is on top.
			teSummaryReport.Location = teReport.Location;
			teSummaryReport.Size = teReport.Size;

			// Set to true first so that the later ShowSyncPair = false passes the setter's
			// equality check and actually hides the display and lays out the editors.
			_ShowSyncPair = true;
			_StatsVisible = true;
			SummaryMode = false;
			
			teReport.CustomDraw += ReportCustomDraw;
			teSummaryReport.CustomDraw += ReportCustomDraw;

			ShowSyncPair = false;
		}
		
		private SyncProject Project
		{
			get { return MainForm.Project; }
		}

		protected override void OnAnimate()
		{
			SyncPairDisplay.Invalidate();
		}

		public override void Clear()
		{
			base.Clear();

			MainForm.ReportFullView();

			teReport.Clear();
			teSummaryReport.Clear();
			_ReportTruncated = false;

			StatsVisible = false;
		}

		protected override void OnSwitchedTo()
		{
			base.OnSwitchedTo();

			// The quick-start report is skipped while a plan is being created or a sync is
			// running, so it does not disturb live output.
			if (!(MainForm.SyncPlanForm.CreatePlanInProgress ||
				MainForm.SyncPlanForm.SyncRunInProgress))
			{
				MainForm.QuickStartReport();
			}

			if (_SummaryMode)
				teSummaryReport.Focus();
			else
				teReport.Focus();
		}

		public override void ShowStatus()
		{
			base.ShowStatus();

			MainForm.SetStatusMessage(String.Empty);
		}

		#region Public properties

		[Browsable(false)]
		public SyncPair SyncPair
		{
			get { return SyncPairDisplay.SyncPair; }

			set
			{
				SyncPairDisplay.SyncPair = value;
				// Assigning null hides the pair display and lets the editors grow into its space.
				ShowSyncPair = value != null;
			}
		}

		public SyncLogic CustomSyncLogic
		{
			get { return SyncPairDisplay.CustomSyncLogic; }
			set { SyncPairDisplay.CustomSyncLogic = value; }
		}

		[Browsable(false)]
		private bool ShowSyncPair
		{
			get { return _ShowSyncPair; }

			set
			{
				if (_ShowSyncPair == value)
					return;

				_ShowSyncPair = value;
				SyncPairDisplay.Visible = value;

				SetReportHeight();
			}
		}

		/// <summary>
		/// Places both editors with 6-pixel gaps below the pair display (or its top) and above the
		/// stats panel (or this control's Bottom). With the designer sizes, a pair shown and stats
		/// visible give Top = 85 + 6 = 91 and Height = 316 - 85 - 12 = 219.
		/// </summary>
		private void SetReportHeight()
		{
			if (ShowSyncPair)
			{
				teReport.Top = teSummaryReport.Top = SyncPairDisplay.Bottom + 6;

				if (StatsVisible)
					teReport.Height = teSummaryReport.Height = panelStats.Top - SyncPairDisplay.Bottom - 6 - 6;
				else
					teReport.Height = teSummaryReport.Height = Bottom - SyncPairDisplay.Bottom - 6;
			}
			else
			{
				teReport.Top = teSummaryReport.Top = SyncPairDisplay.Top + 6;

				if (StatsVisible)
					teReport.Height = teSummaryReport.Height = panelStats.Top - teReport.Top - 6;
				else
					teReport.Height = teSummaryReport.Height = Bottom - teReport.Top - 6;
			}
		}

		internal bool SummaryMode
		{
			get { return _SummaryMode; }

			set
			{
				_SummaryMode = value;

				if (_SummaryMode)
					teSummaryReport.BringToFront();
				else
					teReport.BringToFront();
			}
		}

		public string ReportText
		{
			get { return teReport.Text; }
		}

		internal void SetText(string Text)
		{
			teReport.LoadText(Text);
		}

		public bool ReportTruncated
		{
			get { return _ReportTruncated; }
		}

		internal void AddText(string Text)
		{
			teReport.AppendLine(Text);

			if ((teReport.Lines.Count) > (SyncOptionsStore.Options.MaxReportDisplayLines + 1000))
			{
				teReport.DeleteLines(0, teReport.Lines.Count - SyncOptionsStore.Options.MaxReportDisplayLines);
				_ReportTruncated = true;
			}
		}

		internal void LoadFromFile(String FileName, int LineCount = 0)
		{
			// Clear resets the truncation flag and empties both editors before loading.
			Clear();

			int SkipLines = 0;

			// A LineCount of 0 disables skipping. Otherwise only the last lines are kept: 7000
			// lines with a maximum of 5000 skips 2000.
			if (LineCount > 0)
				SkipLines = Math.Max(LineCount - SyncOptionsStore.Options.MaxReportDisplayLines, 0);

			_ReportTruncated = SkipLines > 0;

			using (var SR = new StreamReader(FileName))
			{
				while ((SkipLines > 0) && (!SR.EndOfStream))
				{
					SR.ReadLine();
					SkipLines--;
				}

				teReport.LoadStream(SR);
			}
		}

		internal void TruncateMessage()
		{
			if (!_ReportTruncated)
				return;

			// The note goes at the top only when lines were dropped, and the caret then returns to
			// the end of the report.
			teReport.Lines.Insert(0, @"*** NOTE THAT THE QUICK VIEW REPORT HAS BEEN TRUNCATED ***");
			teReport.MoveFileEnd();
		}

		internal void AddSummaryText(string Text)
		{
			teSummaryReport.AppendLine(Text);
		}

		internal bool StatsVisible
		{
			get { return _StatsVisible; }

			set
			{
				if (_StatsVisible == value)
					return;

				_StatsVisible = value;
				panelStats.Visible = _StatsVisible;

				SetReportHeight();
			}
		}

		public int ItemsFailed
		{
			get { return _ItemsFailed; }
		}

		internal void ShowProgress(
			int ItemsProcessed,
			int TotalItems,
			long ItemsProcessedSize,
			long TotalItemsSize,
			int ItemsFailed,
			int ItemsSizeProgressPercentComplete)
		{
			labStatsTotal.Text = "Items: " + ItemsProcessed.ToString() + @" / " + TotalItems.ToString();
			labStatsTotalSize.Text = "Size: " + FileTools.BytesToDispStr(ItemsProcessedSize) + @" / " + FileTools.BytesToDispStr(TotalItemsSize);
			_ItemsFailed = ItemsFailed;
			labStatsErrors.Text = "Errors: " + ItemsFailed.ToString();

			// The same percentage drives both this bar and the main form's progress value.
			ProgressBar.Value = MainForm.ProgressPercentage = ItemsSizeProgressPercentComplete;
		}

		internal void SaveReport()
		{
			var SD = new SaveFileDialog();
			SD.Title = @"Save Report";
			SD.Filter = @"Sync Reports (*.txt)|*.txt|All Files (*.*)|*.*";
			if (SD.ShowDialog() != DialogResult.OK)
				return;

			SaveReport(SD.FileName);
		}

		internal void SaveReport(string FileName)
		{
			AppStatus.BusyOn(@"Saving Report");
			try
			{
				// Summary mode writes the editor's text as UTF-8. Otherwise the report work file
				// is copied, so the saved report is not limited by the lines trimmed from the
				// display.
				if (SummaryMode)		
					teSummaryReport.SaveFile(FileName, Encoding.UTF8);
				else
					FileTools.CopyFile(WorkFiles.ReportWorkFileName, FileName, true);
			}
			finally
			{
				AppStatus.BusyOff();
			}
		}

		internal void FindNextError()
		{
			if (SummaryMode)
				teSummaryReport.Find(@"ERROR");
			else
				teReport.Find(@"ERROR");
		}

		internal void FindPrevError()
		{
			if (SummaryMode)
				teSummaryReport.Find(@"ERROR", SearchOptions.BackwardSearch);
			else
				teReport.Find(@"ERROR", SearchOptions.BackwardSearch);
		}

		#endregion

		private void lnkQuickStartGuide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			MainForm.ShowQuickStart();
		}

		private void ReportCustomDraw(object sender, CustomDrawEventArgs e)
		{
			// Only the foreground pass is handled, and any pass that includes the background is
			// ignored.
			if ((e.DrawState & DrawState.Background) > 0)
				return;

			if ((e.DrawState & DrawState.Foreground) <= 0)
				return;

			// The sender is the editor's syntax painter, whose Owner gives the editor whose line
			// is being drawn.
			var Owner = (TORTALIX.TextEditor.AdvancedTextEditor)((EditSyntaxPaint)sender).Owner;

			var Line = Owner.Lines[e.DrawInfo.Line];
			if (Line.Contains(@"ERROR"))
				e.Painter.BackColor = Color.Yellow;
		}

		#region Windows Form Designer generated code

		private TORTALIX.WinControls.AdvancedLabel labReport;
		private TORTALIX.TextEditor.AdvancedTextEditor teReport;
		private TORTALIX.WinControls.AdvancedLabel labDesc;
		private SyncPairDisplay SyncPairDisplay;
		/// <summary>
		/// Docked to the bottom of the form, so its Top is the lower limit SetReportHeight uses
		/// when stats are shown.
		/// </summary>
		private DevComponents.DotNetBar.PanelEx panelStats;
		private TORTALIX.WinControls.AdvancedLabel labStatsTotalSize;
		private TORTALIX.WinControls.AdvancedLabel labStatsTotal;
		private TORTALIX.WinControls.AdvancedLabel labProgress;
		private TORTALIX.WinControls.AdvancedLabel labSyncPairTotals;
		private DevComponents.DotNetBar.Controls.ProgressBarX ProgressBar;
		private TORTALIX.WinControls.AdvancedLabel labStatsErrors;
		private TORTALIX.WinControls.AdvancedLinkLabel lnkQuickStartGuide;
		private TORTALIX.TextEditor.AdvancedTextEditor teSummaryReport;
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
				
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.labReport = new TORTALIX.WinControls.AdvancedLabel();
            this.teReport = new TORTALIX.TextEditor.AdvancedTextEditor(this.components);
            this.labDesc = new TORTALIX.WinControls.AdvancedLabel();
            this.SyncPairDisplay = new TorteNor.SyncPairDisplay();
            this.panelStats = new DevComponents.DotNetBar.PanelEx();
            this.labStatsErrors = new TORTALIX.WinControls.AdvancedLabel();
            this.ProgressBar = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.labStatsTotalSize = new TORTALIX.WinControls.AdvancedLabel();
            this.labStatsTotal = new TORTALIX.WinControls.AdvancedLabel();
            this.labProgress = new TORTALIX.WinControls.AdvancedLabel();
            this.labSyncPairTotals = new TORTALIX.WinControls.AdvancedLabel();
            this.lnkQuickStartGuide = new TORTALIX.WinControls.AdvancedLinkLabel();
            this.teSummaryReport = new TORTALIX.TextEditor.AdvancedTextEditor(this.components);
            this.panelStats.SuspendLayout();
            this.SuspendLayout();
            // 
            // labReport
            // 
            this.labReport.AutoSize = true;
            this.labReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labReport.Location = new System.Drawing.Point(4, 9);
            this.labReport.Name = "labReport";
            this.labReport.Size = new System.Drawing.Size(55, 16);
            this.labReport.TabIndex = 10;
            this.labReport.Text = "Report:";
            // 
            // teReport
            // 
            this.teReport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teReport.BackColor = System.Drawing.SystemColors.Window;
            this.teReport.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.teReport.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.teReport.Gutter.MaxLineNumberLength = 0;
            this.teReport.Gutter.Options = QWhale.Editor.GutterOptions.PaintBookMarks;
            this.teReport.Gutter.Visible = false;
            this.teReport.Location = new System.Drawing.Point(4, 91);
            this.teReport.Name = "teReport";
            this.teReport.Readonly = true;
            this.teReport.Size = new System.Drawing.Size(734, 219);
            this.teReport.TabIndex = 11;
            this.teReport.Text = "";
            // 
            // labDesc
            // 
            this.labDesc.AutoSize = true;
            this.labDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDesc.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labDesc.Location = new System.Drawing.Point(65, 9);
            this.labDesc.Name = "labDesc";
            this.labDesc.Size = new System.Drawing.Size(496, 16);
            this.labDesc.TabIndex = 12;
            this.labDesc.Text = "This report displays the results of the last completed synchronisation run for the" +
    " selected sync pair.";
            // 
            // SyncPairDisplay
            // 
            this.SyncPairDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SyncPairDisplay.ImageSize = LorneTor.SyncPairImageSize.Small;
            this.SyncPairDisplay.Location = new System.Drawing.Point(4, 33);
            this.SyncPairDisplay.MultiplePairs = false;
            this.SyncPairDisplay.Name = "SyncPairDisplay";
            this.SyncPairDisplay.ShowDescription = true;
            this.SyncPairDisplay.ShowLogic = true;
            this.SyncPairDisplay.ShowStatus = false;
            this.SyncPairDisplay.Size = new System.Drawing.Size(734, 52);
            this.SyncPairDisplay.SyncPair = null;
            this.SyncPairDisplay.TabIndex = 13;
            this.SyncPairDisplay.Text = "syncPairDisplay1";
            // 
            // panelStats
            // 
            this.panelStats.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelStats.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelStats.Controls.Add(this.labStatsErrors);
            this.panelStats.Controls.Add(this.ProgressBar);
            this.panelStats.Controls.Add(this.labStatsTotalSize);
            this.panelStats.Controls.Add(this.labStatsTotal);
            this.panelStats.Controls.Add(this.labProgress);
            this.panelStats.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelStats.Location = new System.Drawing.Point(0, 316);
            this.panelStats.Name = "panelStats";
            this.panelStats.Size = new System.Drawing.Size(742, 50);
            this.panelStats.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelStats.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelStats.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelStats.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelStats.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelStats.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelStats.Style.GradientAngle = 90;
            this.panelStats.TabIndex = 15;
            this.panelStats.Visible = false;
            // 
            // labStatsErrors
            // 
            this.labStatsErrors.AutoSize = true;
            this.labStatsErrors.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labStatsErrors.Location = new System.Drawing.Point(614, 7);
            this.labStatsErrors.Name = "labStatsErrors";
            this.labStatsErrors.Size = new System.Drawing.Size(14, 13);
            this.labStatsErrors.TabIndex = 7;
            this.labStatsErrors.Text = "-";
            // 
            // ProgressBar
            // 
            this.ProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ProgressBar.Location = new System.Drawing.Point(4, 27);
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new System.Drawing.Size(734, 17);
            this.ProgressBar.TabIndex = 6;
            this.ProgressBar.Text = "0%";
            // 
            // labStatsTotalSize
            // 
            this.labStatsTotalSize.AutoSize = true;
            this.labStatsTotalSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labStatsTotalSize.Location = new System.Drawing.Point(331, 7);
            this.labStatsTotalSize.Name = "labStatsTotalSize";
            this.labStatsTotalSize.Size = new System.Drawing.Size(14, 13);
            this.labStatsTotalSize.TabIndex = 5;
            this.labStatsTotalSize.Text = "-";
            // 
            // labStatsTotal
            // 
            this.labStatsTotal.AutoSize = true;
            this.labStatsTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labStatsTotal.Location = new System.Drawing.Point(105, 7);
            this.labStatsTotal.Name = "labStatsTotal";
            this.labStatsTotal.Size = new System.Drawing.Size(14, 13);
            this.labStatsTotal.TabIndex = 4;
            this.labStatsTotal.Text = "-";
            // 
            // labProgress
            // 
            this.labProgress.AutoSize = true;
            this.labProgress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labProgress.Location = new System.Drawing.Point(4, 7);
            this.labProgress.Name = "labProgress";
            this.labProgress.Size = new System.Drawing.Size(87, 13);
            this.labProgress.TabIndex = 0;
            this.labProgress.Text = "Files Processed:";
            // 
            // labSyncPairTotals
            // 
            this.labSyncPairTotals.AutoSize = true;
            this.labSyncPairTotals.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labSyncPairTotals.Location = new System.Drawing.Point(4, 7);
            this.labSyncPairTotals.Name = "labSyncPairTotals";
            this.labSyncPairTotals.Size = new System.Drawing.Size(87, 13);
            this.labSyncPairTotals.TabIndex = 0;
            this.labSyncPairTotals.Text = "Files Processed:";
            // 
            // lnkQuickStartGuide
            // 
            this.lnkQuickStartGuide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lnkQuickStartGuide.AutoSize = true;
            this.lnkQuickStartGuide.Location = new System.Drawing.Point(651, 12);
            this.lnkQuickStartGuide.Name = "lnkQuickStartGuide";
            this.lnkQuickStartGuide.Size = new System.Drawing.Size(87, 13);
            this.lnkQuickStartGuide.TabIndex = 22;
            this.lnkQuickStartGuide.TabStop = true;
            this.lnkQuickStartGuide.Text = "Quick Start Guide";
            this.lnkQuickStartGuide.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkQuickStartGuide_LinkClicked);
            // 
            // teSummaryReport
            // 
            this.teSummaryReport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teSummaryReport.BackColor = System.Drawing.SystemColors.Window;
            this.teSummaryReport.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.teSummaryReport.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.teSummaryReport.Gutter.MaxLineNumberLength = 0;
            this.teSummaryReport.Gutter.Options = QWhale.Editor.GutterOptions.PaintBookMarks;
            this.teSummaryReport.Gutter.Visible = false;
            this.teSummaryReport.Location = new System.Drawing.Point(115, 159);
            this.teSummaryReport.Name = "teSummaryReport";
            this.teSummaryReport.Readonly = true;
            this.teSummaryReport.Size = new System.Drawing.Size(470, 134);
            this.teSummaryReport.TabIndex = 23;
            this.teSummaryReport.Text = "";
            // 
            // ReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(742, 366);
            this.Controls.Add(this.teSummaryReport);
            this.Controls.Add(this.lnkQuickStartGuide);
            this.Controls.Add(this.panelStats);
            this.Controls.Add(this.SyncPairDisplay);
            this.Controls.Add(this.labDesc);
            this.Controls.Add(this.teReport);
            this.Controls.Add(this.labReport);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ReportForm";
            this.Text = "ReportForm";
            this.panelStats.ResumeLayout(false);
            this.panelStats.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#endregion
	}
}
