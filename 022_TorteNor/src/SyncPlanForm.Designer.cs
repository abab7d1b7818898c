using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

using Infralution.Controls.VirtualTree;

using TORTALIX.General;
using TORTALIX.WinControls;

using LorneTor;

namespace TorteNor
{
    public partial class SyncPlanForm : SubForm
    {
        /// <summary>
        /// Builds the designer layout; both trees share one context menu and start with the list
        /// hidden.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            cmbPairs = new SyncPairsComboBox();
            vtSyncTree = new SyncDisplayTree();
            tcName = new Column();
            tcAction = new Column();
            tcLeftModified = new Column();
            tcModifiedSign = new Column();
            tcRightModified = new Column();
            tcLeftSize = new Column();
            tcSizeSign = new Column();
            tcRightSize = new Column();
            tcArchive = new Column();
            tcErrorMessage = new Column();
            cmsMain = new AdvancedContextMenuStrip();
            miInfo = new ToolStripMenuItem();
            miDiff = new ToolStripMenuItem();
            miExplore = new ToolStripMenuItem();
            miOpen = new ToolStripMenuItem();
            miOpenApp = new ToolStripMenuItem();
            miOpenText = new ToolStripMenuItem();
            toolStripMenuItem1 = new ToolStripSeparator();
            miTransferDirection = new ToolStripMenuItem();
            miStampAsEqual = new ToolStripMenuItem();
            miMarkForDeletion = new ToolStripMenuItem();
            miMoveItem = new ToolStripMenuItem();
            miRemove = new ToolStripMenuItem();
            miRemovePermanently = new ToolStripMenuItem();
            toolStripMenuItem2 = new ToolStripSeparator();
            miSyncSelected = new ToolStripMenuItem();
            toolStripMenuItem3 = new ToolStripSeparator();
            miCopyPath = new ToolStripMenuItem();
            miCopyAlt = new ToolStripMenuItem();
            labSyncPlan = new AdvancedLabel();
            labDesc = new AdvancedLabel();
            vtSyncList = new SyncDisplayTree();
            tcListName = new Column();
            tcListExt = new Column();
            tcListAction = new Column();
            tcListPath = new Column();
            tcListLeftModified = new Column();
            tcListModifiedSign = new Column();
            tcListRightModified = new Column();
            tcListLeftSize = new Column();
            tcListSizeSign = new Column();
            tcListRightSize = new Column();
            tcListArchive = new Column();
            tcListErrorMessage = new Column();
            panelTotalStats = new DevComponents.DotNetBar.PanelEx();
            labTotalStatsBoth = new AdvancedLabel();
            pbTotalStatsBoth = new AdvancedPictureBox();
            labTotalStatsDelete = new AdvancedLabel();
            pbTotalStatsDelete = new AdvancedPictureBox();
            labTotalStatsLeft = new AdvancedLabel();
            pbTotalStatsLeft = new AdvancedPictureBox();
            labTotalStatsTotalSize = new AdvancedLabel();
            labTotalStatsTotal = new AdvancedLabel();
            labTotalStatsRight = new AdvancedLabel();
            pbTotalStatsRight = new AdvancedPictureBox();
            labPlanTotals = new AdvancedLabel();
            panelStats = new DevComponents.DotNetBar.PanelEx();
            labStatsBoth = new AdvancedLabel();
            pbStatsBoth = new AdvancedPictureBox();
            labStatsDelete = new AdvancedLabel();
            pbStatsDelete = new AdvancedPictureBox();
            labStatsLeft = new AdvancedLabel();
            pbStatsLeft = new AdvancedPictureBox();
            labStatsTotalSize = new AdvancedLabel();
            labStatsTotal = new AdvancedLabel();
            labStatsRight = new AdvancedLabel();
            pbStatsRight = new AdvancedPictureBox();
            labSyncPairTotals = new AdvancedLabel();
            sttStats = new DevComponents.DotNetBar.SuperTooltip();
            pbLeftSpace = new AdvancedPictureBox();
            labLeftSpace = new AdvancedLabel();
            pbRightSpace = new AdvancedPictureBox();
            labRightSpace = new AdvancedLabel();
            sttList = new DevComponents.DotNetBar.SuperTooltip();
            lnkQuickStartGuide = new AdvancedLinkLabel();
            toolStripMenuItem4 = new ToolStripSeparator();
            miConfirmSpecialAttention = new ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)vtSyncTree).BeginInit();
            cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)vtSyncList).BeginInit();
            panelTotalStats.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pbTotalStatsBoth).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pbTotalStatsDelete).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pbTotalStatsLeft).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pbTotalStatsRight).BeginInit();
            panelStats.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pbStatsBoth).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pbStatsDelete).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pbStatsLeft).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pbStatsRight).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pbLeftSpace).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pbRightSpace).BeginInit();
            SuspendLayout();
            // 
            // cmbPairs
            // 
            cmbPairs.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cmbPairs.CustomSyncLogic = null;
            cmbPairs.DrawMode = DrawMode.OwnerDrawFixed;
            cmbPairs.DropDownHeight = 500;
            cmbPairs.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbPairs.IntegralHeight = false;
            cmbPairs.ItemHeight = 48;
            cmbPairs.Location = new Point(4, 35);
            cmbPairs.Name = "cmbPairs";
            cmbPairs.SelectedSyncPair = null;
            cmbPairs.Size = new Size(774, 54);
            cmbPairs.SyncPairs = null;
            cmbPairs.SyncRunPairs = null;
            cmbPairs.TabIndex = 7;
            cmbPairs.SelectedIndexChanged += cmbPairs_SelectedIndexChanged;
            // 
            // vtSyncTree
            // 
            vtSyncTree.AllowDrop = true;
            vtSyncTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            vtSyncTree.Columns.Add(tcName);
            vtSyncTree.Columns.Add(tcAction);
            vtSyncTree.Columns.Add(tcLeftModified);
            vtSyncTree.Columns.Add(tcModifiedSign);
            vtSyncTree.Columns.Add(tcRightModified);
            vtSyncTree.Columns.Add(tcLeftSize);
            vtSyncTree.Columns.Add(tcSizeSign);
            vtSyncTree.Columns.Add(tcRightSize);
            vtSyncTree.Columns.Add(tcArchive);
            vtSyncTree.Columns.Add(tcErrorMessage);
            vtSyncTree.ContextMenuStrip = cmsMain;
            vtSyncTree.Location = new Point(4, 94);
            vtSyncTree.Name = "vtSyncTree";
            vtSyncTree.PrimarySide = Side.Both;
            vtSyncTree.SaveColumnDetails = true;
            vtSyncTree.Size = new Size(774, 179);
            vtSyncTree.StyleTemplate = StyleTemplate.Vista;
            sttList.SetSuperTooltip(vtSyncTree, new DevComponents.DotNetBar.SuperTooltipInfo("Action", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Yellow, true, false, new Size(0, 0)));
            vtSyncTree.SuppressBindingExceptions = false;
            vtSyncTree.TabIndex = 8;
            vtSyncTree.BeforeShowToolTip += vtSyncTree_BeforeShowToolTip;
            vtSyncTree.BeforeHideToolTip += vtSyncTree_BeforeHideToolTip;
            vtSyncTree.ViewItem += vtSyncTree_ViewItem;
            vtSyncTree.DeleteItem += vtSyncTree_DeleteItem;
            vtSyncTree.IncrementalSearch += vtSyncTree_IncrementalSearch;
            vtSyncTree.GetRowData += vtSyncTree_GetRowData;
            vtSyncTree.GetCellData += vtSyncTree_GetCellData;
            vtSyncTree.GetChildren += vtSyncTree_GetChildren;
            vtSyncTree.GetParent += vtSyncTree_GetParent;
            vtSyncTree.SortColumnChanged += vtSyncTree_SortColumnChanged;
            vtSyncTree.SelectionChanged += vtSyncTree_SelectionChanged;
            vtSyncTree.CellDoubleClick += vtSyncTree_CellDoubleClick;
            vtSyncTree.KeyDown += vtSyncTree_KeyDown;
            // 
            // tcName
            // 
            tcName.Caption = "Name";
            tcName.HeaderStyle.HorzAlignment = StringAlignment.Near;
            tcName.Movable = false;
            tcName.Name = "tcName";
            tcName.Width = 200;
            // 
            // tcAction
            // 
            tcAction.Caption = "Action";
            tcAction.CellStyle.HorzAlignment = StringAlignment.Center;
            tcAction.Movable = false;
            tcAction.Name = "tcAction";
            tcAction.Width = 50;
            // 
            // tcLeftModified
            // 
            tcLeftModified.Caption = "Left Modified";
            tcLeftModified.HeaderStyle.HorzAlignment = StringAlignment.Near;
            tcLeftModified.Movable = false;
            tcLeftModified.Name = "tcLeftModified";
            tcLeftModified.Width = 120;
            // 
            // tcModifiedSign
            // 
            tcModifiedSign.Caption = "Sign";
            tcModifiedSign.CellStyle.HorzAlignment = StringAlignment.Center;
            tcModifiedSign.Movable = false;
            tcModifiedSign.Name = "tcModifiedSign";
            tcModifiedSign.Width = 30;
            // 
            // tcRightModified
            // 
            tcRightModified.Caption = "Right Modified";
            tcRightModified.HeaderStyle.HorzAlignment = StringAlignment.Near;
            tcRightModified.Movable = false;
            tcRightModified.Name = "tcRightModified";
            tcRightModified.Width = 120;
            // 
            // tcLeftSize
            // 
            tcLeftSize.Caption = "Left Size";
            tcLeftSize.CellStyle.HorzAlignment = StringAlignment.Far;
            tcLeftSize.HeaderStyle.HorzAlignment = StringAlignment.Far;
            tcLeftSize.Movable = false;
            tcLeftSize.Name = "tcLeftSize";
            // 
            // tcSizeSign
            // 
            tcSizeSign.Caption = "Sign";
            tcSizeSign.CellStyle.HorzAlignment = StringAlignment.Center;
            tcSizeSign.Movable = false;
            tcSizeSign.Name = "tcSizeSign";
            tcSizeSign.Width = 30;
            // 
            // tcRightSize
            // 
            tcRightSize.Caption = "Right Size";
            tcRightSize.CellStyle.HorzAlignment = StringAlignment.Far;
            tcRightSize.HeaderStyle.HorzAlignment = StringAlignment.Far;
            tcRightSize.Movable = false;
            tcRightSize.Name = "tcRightSize";
            // 
            // tcArchive
            // 
            tcArchive.Caption = "Save Old";
            tcArchive.CellStyle.HorzAlignment = StringAlignment.Center;
            tcArchive.Movable = false;
            tcArchive.Name = "tcArchive";
            tcArchive.Width = 50;
            // 
            // tcErrorMessage
            // 
            tcErrorMessage.AutoSizePolicy = ColumnAutoSizePolicy.AutoSize; 
            tcErrorMessage.Caption = "Message";
            tcErrorMessage.HeaderStyle.HorzAlignment = StringAlignment.Near;
            tcErrorMessage.MinWidth = 100;
            tcErrorMessage.Movable = false;
            tcErrorMessage.Name = "tcErrorMessage";
            // 
            // cmsMain
            // 
            cmsMain.Items.AddRange(new ToolStripItem[] { miInfo, miDiff, miExplore, miOpen, toolStripMenuItem1, miTransferDirection, miStampAsEqual, miMarkForDeletion, miMoveItem, miRemove, miRemovePermanently, toolStripMenuItem4, miConfirmSpecialAttention, toolStripMenuItem2, miSyncSelected, toolStripMenuItem3, miCopyPath, miCopyAlt });
            cmsMain.Name = "cmsMain";
            cmsMain.Size = new Size(221, 358);
            // 
            // miInfo
            // 
            miInfo.Image = Properties.Resources.FileInfo32;
            miInfo.Name = "miInfo";
            miInfo.Size = new Size(220, 22);
            miInfo.Text = "Information";
            miInfo.Click += miInfo_Click;
            // 
            // miDiff
            // 
            miDiff.Image = Properties.Resources.TORTALIXDiff32;
            miDiff.Name = "miDiff";
            miDiff.Size = new Size(220, 22);
            miDiff.Text = "Compare Files";
            miDiff.Click += miDiff_Click;
            // 
            // miExplore
            // 
            miExplore.Image = Properties.Resources.Explorer32;
            miExplore.Name = "miExplore";
            miExplore.Size = new Size(220, 22);
            miExplore.Text = "Explore Location";
            miExplore.Click += miExplore_Click;
            // 
            // miOpen
            // 
            miOpen.DropDownItems.AddRange(new ToolStripItem[] { miOpenApp, miOpenText });
            miOpen.Image = Properties.Resources.Open32;
            miOpen.Name = "miOpen";
            miOpen.Size = new Size(220, 22);
            miOpen.Text = "Open File";
            miOpen.Click += miOpen_Click;
            // 
            // miOpenApp
            // 
            miOpenApp.Image = Properties.Resources.Open16;
            miOpenApp.Name = "miOpenApp";
            miOpenApp.Size = new Size(210, 22);
            miOpenApp.Text = "with System Application";
            miOpenApp.Click += miOpenApp_Click;
            // 
            // miOpenText
            // 
            miOpenText.Image = Properties.Resources.Open16;
            miOpenText.Name = "miOpenText";
            miOpenText.Size = new Size(210, 22);
            miOpenText.Text = "with TextEditor (F3)";
            miOpenText.Click += miOpenText_Click;
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new Size(217, 6);
            // 
            // miTransferDirection
            // 
            miTransferDirection.Image = Properties.Resources.ArrowBothYellow16;
            miTransferDirection.Name = "miTransferDirection";
            miTransferDirection.Size = new Size(220, 22);
            miTransferDirection.Text = "Edit Transfer Direction";
            miTransferDirection.Click += miTransferDirection_Click;
            // 
            // miStampAsEqual
            // 
            miStampAsEqual.Image = Properties.Resources.StampEqual16;
            miStampAsEqual.Name = "miStampAsEqual";
            miStampAsEqual.Size = new Size(220, 22);
            miStampAsEqual.Text = "Stamp Equal F3";
            miStampAsEqual.Click += miStampAsEqual_Click;
            // 
            // miMarkForDeletion
            // 
            miMarkForDeletion.Image = Properties.Resources.Trash32;
            miMarkForDeletion.Name = "miMarkForDeletion";
            miMarkForDeletion.Size = new Size(220, 22);
            miMarkForDeletion.Text = "Mark for Deletion (Del)";
            miMarkForDeletion.Click += miMarkForDeletion_Click;
            // 
            // miMoveItem
            // 
            miMoveItem.Image = Properties.Resources.ArrowDelete16;
            miMoveItem.Name = "miMoveItem";
            miMoveItem.Size = new Size(220, 22);
            miMoveItem.Text = "Move (and Delete) ...";
            miMoveItem.Click += miMoveItem_Click;
            // 
            // miRemove
            // 
            miRemove.Image = Properties.Resources.Remove16;
            miRemove.Name = "miRemove";
            miRemove.Size = new Size(220, 22);
            miRemove.Text = "Remove from Lists";
            miRemove.Click += miRemove_Click;
            // 
            // miRemovePermanently
            // 
            miRemovePermanently.Image = Properties.Resources.RemovePermanent16;
            miRemovePermanently.Name = "miRemovePermanently";
            miRemovePermanently.Size = new Size(220, 22);
            miRemovePermanently.Text = "Remove Permanently";
            miRemovePermanently.Click += miRemovePermanently_Click;
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new Size(217, 6);
            // 
            // miSyncSelected
            // 
            miSyncSelected.Image = Properties.Resources.Sync16;
            miSyncSelected.Name = "miSyncSelected";
            miSyncSelected.Size = new Size(220, 22);
            miSyncSelected.Text = "Run List Sync" + "\u2122" + " ...";
            miSyncSelected.Click += miSyncSelected_Click;
            // 
            // toolStripMenuItem3
            // 
            toolStripMenuItem3.Name = "toolStripMenuItem3";
            toolStripMenuItem3.Size = new Size(217, 6);
            // 
            // miCopyPath
            // 
            miCopyPath.Name = "miCopyPath";
            miCopyPath.Size = new Size(220, 22);
            miCopyPath.Text = "Copy Path to Clipboard";
            miCopyPath.Click += miCopyPath_Click;
            // 
            // miCopyAlt
            // 
            miCopyAlt.Name = "miCopyAlt";
            miCopyAlt.Size = new Size(220, 22);
            miCopyAlt.Text = "Copy Alternate Path";
            miCopyAlt.Click += miCopyAlt_Click;
            // 
            // labSyncPlan
            // 
            labSyncPlan.AutoSize = true;
            labSyncPlan.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labSyncPlan.ForeColor = SystemColors.WindowText;
            labSyncPlan.Location = new Point(4, 9);
            labSyncPlan.Name = "labSyncPlan";
            labSyncPlan.Size = new Size(76, 16);
            labSyncPlan.TabIndex = 9;
            labSyncPlan.Text = "SYNC PLAN";
            // 
            // labDesc
            // 
            labDesc.AutoSize = true;
            labDesc.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            labDesc.ForeColor = SystemColors.WindowText;
            labDesc.Location = new Point(86, 9);
            labDesc.Name = "labDesc";
            labDesc.Size = new Size(580, 16);
            labDesc.TabIndex = 10;
            labDesc.Text = "Use the 'Sync List' below or choose a saved 'Sync Pair' to view the synchronisation plan\u2026";
            // 
            // vtSyncList
            // 
            vtSyncList.AllowDrop = true;
            vtSyncList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            vtSyncList.Columns.Add(tcListName);
            vtSyncList.Columns.Add(tcListExt);
            vtSyncList.Columns.Add(tcListAction);
            vtSyncList.Columns.Add(tcListPath);
            vtSyncList.Columns.Add(tcListLeftModified);
            vtSyncList.Columns.Add(tcListModifiedSign);
            vtSyncList.Columns.Add(tcListRightModified);
            vtSyncList.Columns.Add(tcListLeftSize);
            vtSyncList.Columns.Add(tcListSizeSign);
            vtSyncList.Columns.Add(tcListRightSize);
            vtSyncList.Columns.Add(tcListArchive);
            vtSyncList.Columns.Add(tcListErrorMessage);
            vtSyncList.ContextMenuStrip = cmsMain;
            vtSyncList.Location = new Point(4, 136);
            vtSyncList.Name = "vtSyncList";
            vtSyncList.PrimarySide = Side.Both;
            vtSyncList.SaveColumnDetails = true;
            vtSyncList.ShowRootRow = false;
            vtSyncList.Size = new Size(774, 116);
            vtSyncList.StyleTemplate = StyleTemplate.Vista;
            sttList.SetSuperTooltip(vtSyncList, new DevComponents.DotNetBar.SuperTooltipInfo("Action", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Yellow, true, false, new Size(0, 0)));
            vtSyncList.SuppressBindingExceptions = false;
            vtSyncList.TabIndex = 11;
            vtSyncList.Visible = false;
            vtSyncList.BeforeShowToolTip += vtSyncList_BeforeShowToolTip;
            vtSyncList.BeforeHideToolTip += vtSyncList_BeforeHideToolTip;
            vtSyncList.ViewItem += vtSyncList_ViewItem;
            vtSyncList.DeleteItem += vtSyncList_DeleteItem;
            vtSyncList.IncrementalSearch += vtSyncList_IncrementalSearch;
            vtSyncList.GetCellData += vtSyncList_GetCellData;
            vtSyncList.GetChildren += vtSyncList_GetChildren;
            vtSyncList.SortColumnChanged += vtSyncList_SortColumnChanged;
            vtSyncList.SelectionChanged += vtSyncList_SelectionChanged;
            vtSyncList.FocusRowChanged += vtSyncList_FocusRowChanged;
            // 
            // tcListName
            // 
            tcListName.Caption = "Name";
            tcListName.HeaderStyle.HorzAlignment = StringAlignment.Near;
            tcListName.Movable = false;
            tcListName.Name = "tcListName";
            tcListName.Width = 200;
            // 
            // tcListExt
            // 
            tcListExt.Caption = "Ext";
            tcListExt.HeaderStyle.HorzAlignment = StringAlignment.Near;
            tcListExt.Name = "tcListExt";
            tcListExt.Width = 50;
            // 
            // tcListAction
            // 
            tcListAction.Caption = "Action";
            tcListAction.CellStyle.HorzAlignment = StringAlignment.Center;
            tcListAction.Movable = false;
            tcListAction.Name = "tcListAction";
            tcListAction.Width = 50;
            // 
            // tcListPath
            // 
            tcListPath.Caption = "Path";
            tcListPath.HeaderStyle.HorzAlignment = StringAlignment.Near;
            tcListPath.Name = "tcListPath";
            tcListPath.Width = 150;
            // 
            // tcListLeftModified
            // 
            tcListLeftModified.Caption = "Left Modified";
            tcListLeftModified.HeaderStyle.HorzAlignment = StringAlignment.Near;
            tcListLeftModified.Movable = false;
            tcListLeftModified.Name = "tcListLeftModified";
            tcListLeftModified.Width = 120;
            // 
            // tcListModifiedSign
            // 
            tcListModifiedSign.Caption = "Sign";
            tcListModifiedSign.CellStyle.HorzAlignment = StringAlignment.Center;
            tcListModifiedSign.Movable = false;
            tcListModifiedSign.Name = "tcListModifiedSign";
            tcListModifiedSign.Width = 30;
            // 
            // tcListRightModified
            // 
            tcListRightModified.Caption = "Right Modified";
            tcListRightModified.HeaderStyle.HorzAlignment = StringAlignment.Near;
            tcListRightModified.Movable = false;
            tcListRightModified.Name = "tcListRightModified";
            tcListRightModified.Width = 120;
            // 
            // tcListLeftSize
            // 
            tcListLeftSize.Caption = "Left Size";
            tcListLeftSize.CellStyle.HorzAlignment = StringAlignment.Far;
            tcListLeftSize.HeaderStyle.HorzAlignment = StringAlignment.Far;
            tcListLeftSize.Movable = false;
            tcListLeftSize.Name = "tcListLeftSize";
            // 
            // tcListSizeSign
            // 
            tcListSizeSign.Caption = "Sign";
            tcListSizeSign.CellStyle.HorzAlignment = StringAlignment.Center;
            tcListSizeSign.Movable = false;
            tcListSizeSign.Name = "tcListSizeSign";
            tcListSizeSign.Width = 30;
            // 
            // tcListRightSize
            // 
            tcListRightSize.Caption = "Right Size";
            tcListRightSize.CellStyle.HorzAlignment = StringAlignment.Far;
            tcListRightSize.HeaderStyle.HorzAlignment = StringAlignment.Far;
            tcListRightSize.Movable = false;
            tcListRightSize.Name = "tcListRightSize";
            // 
            // tcListArchive
            // 
            tcListArchive.Caption = "Save Old";
            tcListArchive.CellStyle.HorzAlignment = StringAlignment.Center;
            tcListArchive.Movable = false;
            tcListArchive.Name = "tcListArchive";
            tcListArchive.Width = 50;
            // 
            // tcListErrorMessage
            // 
            tcListErrorMessage.AutoSizePolicy = ColumnAutoSizePolicy.AutoSize;
            tcListErrorMessage.Caption = "Message";
            tcListErrorMessage.HeaderStyle.HorzAlignment = StringAlignment.Near;
            tcListErrorMessage.MinWidth = 100;
            tcListErrorMessage.Name = "tcListErrorMessage";
            // 
            // panelTotalStats
            // 
            panelTotalStats.CanvasColor = SystemColors.Control;
            panelTotalStats.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            panelTotalStats.Controls.Add(labTotalStatsBoth);
            panelTotalStats.Controls.Add(pbTotalStatsBoth);
            panelTotalStats.Controls.Add(labTotalStatsDelete);
            panelTotalStats.Controls.Add(pbTotalStatsDelete);
            panelTotalStats.Controls.Add(labTotalStatsLeft);
            panelTotalStats.Controls.Add(pbTotalStatsLeft);
            panelTotalStats.Controls.Add(labTotalStatsTotalSize);
            panelTotalStats.Controls.Add(labTotalStatsTotal);
            panelTotalStats.Controls.Add(labTotalStatsRight);
            panelTotalStats.Controls.Add(pbTotalStatsRight);
            panelTotalStats.Controls.Add(labPlanTotals);
            panelTotalStats.DisabledBackColor = Color.Empty;
            panelTotalStats.Dock = DockStyle.Bottom;
            panelTotalStats.Location = new Point(0, 338);
            panelTotalStats.Name = "panelTotalStats";
            panelTotalStats.Size = new Size(782, 28);
            panelTotalStats.Style.Alignment = StringAlignment.Center;
            panelTotalStats.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            panelTotalStats.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            panelTotalStats.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            panelTotalStats.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            panelTotalStats.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            panelTotalStats.Style.GradientAngle = 90;
            panelTotalStats.TabIndex = 13;
            // 
            // labTotalStatsBoth
            // 
            labTotalStatsBoth.AutoSize = true;
            labTotalStatsBoth.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labTotalStatsBoth.Location = new Point(607, 8);
            labTotalStatsBoth.Name = "labTotalStatsBoth";
            labTotalStatsBoth.Size = new Size(14, 13);
            labTotalStatsBoth.TabIndex = 24;
            labTotalStatsBoth.Text = "...";
            // 
            // pbTotalStatsBoth
            // 
            pbTotalStatsBoth.AutoZoomIfLarger = false;
            pbTotalStatsBoth.Image = Properties.Resources.ArrowBothYellow16;
            pbTotalStatsBoth.Location = new Point(588, 6);
            pbTotalStatsBoth.Name = "pbTotalStatsBoth";
            pbTotalStatsBoth.Size = new Size(16, 16);
            pbTotalStatsBoth.SizeMode = PictureBoxSizeMode.AutoSize;
            sttStats.SetSuperTooltip(pbTotalStatsBoth, new DevComponents.DotNetBar.SuperTooltipInfo("Total Plan Transfers (Both sides)", "The number of plan files which will transfer TO EACH SIDE", "(click to toggle)", Properties.Resources.ArrowBothYellow16, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
            pbTotalStatsBoth.TabIndex = 23;
            pbTotalStatsBoth.TabStop = false;
            pbTotalStatsBoth.Click += pbTotalStatsBoth_Click;
            // 
            // labTotalStatsDelete
            // 
            labTotalStatsDelete.AutoSize = true;
            labTotalStatsDelete.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labTotalStatsDelete.Location = new Point(511, 8);
            labTotalStatsDelete.Name = "labTotalStatsDelete";
            labTotalStatsDelete.Size = new Size(14, 13);
            labTotalStatsDelete.TabIndex = 22;
            labTotalStatsDelete.Text = "...";
            // 
            // pbTotalStatsDelete
            // 
            pbTotalStatsDelete.AutoZoomIfLarger = false;
            pbTotalStatsDelete.Image = Properties.Resources.TrashYellow16;
            pbTotalStatsDelete.Location = new Point(492, 6);
            pbTotalStatsDelete.Name = "pbTotalStatsDelete";
            pbTotalStatsDelete.Size = new Size(16, 16);
            pbTotalStatsDelete.SizeMode = PictureBoxSizeMode.AutoSize;
            sttStats.SetSuperTooltip(pbTotalStatsDelete, new DevComponents.DotNetBar.SuperTooltipInfo("Total Deletions", "", "(click to toggle)", Properties.Resources.TrashYellow16, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
            pbTotalStatsDelete.TabIndex = 21;
            pbTotalStatsDelete.TabStop = false;
            pbTotalStatsDelete.Click += pbTotalStatsDelete_Click;
            // 
            // labTotalStatsLeft
            // 
            labTotalStatsLeft.AutoSize = true;
            labTotalStatsLeft.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labTotalStatsLeft.Location = new Point(315, 8);
            labTotalStatsLeft.Name = "labTotalStatsLeft";
            labTotalStatsLeft.Size = new Size(14, 13);
            labTotalStatsLeft.TabIndex = 20;
            labTotalStatsLeft.Text = "...";
            // 
            // pbTotalStatsLeft
            // 
            pbTotalStatsLeft.AutoZoomIfLarger = false;
            pbTotalStatsLeft.Image = Properties.Resources.ArrowLeftYellow16;
            pbTotalStatsLeft.Location = new Point(296, 6);
            pbTotalStatsLeft.Name = "pbTotalStatsLeft";
            pbTotalStatsLeft.Size = new Size(16, 16);
            pbTotalStatsLeft.SizeMode = PictureBoxSizeMode.AutoSize;
            sttStats.SetSuperTooltip(pbTotalStatsLeft, new DevComponents.DotNetBar.SuperTooltipInfo("Total Transfers to the Left", "", "(click to toggle)", Properties.Resources.ArrowLeftYellow16, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
            pbTotalStatsLeft.TabIndex = 19;
            pbTotalStatsLeft.TabStop = false;
            pbTotalStatsLeft.Click += pbTotalStatsLeft_Click;
            // 
            // labTotalStatsTotalSize
            // 
            labTotalStatsTotalSize.AutoSize = true;
            labTotalStatsTotalSize.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labTotalStatsTotalSize.Location = new Point(196, 8);
            labTotalStatsTotalSize.Name = "labTotalStatsTotalSize";
            labTotalStatsTotalSize.Size = new Size(14, 13);
            labTotalStatsTotalSize.TabIndex = 17;
            labTotalStatsTotalSize.Text = "...";
            // 
            // labTotalStatsTotal
            // 
            labTotalStatsTotal.AutoSize = true;
            labTotalStatsTotal.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labTotalStatsTotal.Location = new Point(105, 8);
            labTotalStatsTotal.Name = "labTotalStatsTotal";
            labTotalStatsTotal.Size = new Size(14, 13);
            labTotalStatsTotal.TabIndex = 16;
            labTotalStatsTotal.Text = "...";
            // 
            // labTotalStatsRight
            // 
            labTotalStatsRight.AutoSize = true;
            labTotalStatsRight.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labTotalStatsRight.Location = new Point(412, 8);
            labTotalStatsRight.Name = "labTotalStatsRight";
            labTotalStatsRight.Size = new Size(14, 13);
            labTotalStatsRight.TabIndex = 14;
            labTotalStatsRight.Text = "...";
            // 
            // pbTotalStatsRight
            // 
            pbTotalStatsRight.AccessibleName = "";
            pbTotalStatsRight.AutoZoomIfLarger = false;
            pbTotalStatsRight.Image = Properties.Resources.ArrowRightYellow16;
            pbTotalStatsRight.Location = new Point(393, 6);
            pbTotalStatsRight.Name = "pbTotalStatsRight";
            pbTotalStatsRight.Size = new Size(16, 16);
            pbTotalStatsRight.SizeMode = PictureBoxSizeMode.AutoSize;
            sttStats.SetSuperTooltip(pbTotalStatsRight, new DevComponents.DotNetBar.SuperTooltipInfo("Total Transfers to the Right", "", "(click to toggle)", Properties.Resources.ArrowRightYellow16, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
            pbTotalStatsRight.TabIndex = 13;
            pbTotalStatsRight.TabStop = false;
            pbTotalStatsRight.Click += pbTotalStatsRight_Click;
            // 
            // labPlanTotals
            // 
            labPlanTotals.AutoSize = true;
            labPlanTotals.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labPlanTotals.Location = new Point(4, 8);
            labPlanTotals.Name = "labPlanTotals";
            labPlanTotals.Size = new Size(67, 13);
            labPlanTotals.TabIndex = 1;
            labPlanTotals.Text = "Plan Totals:";
            // 
            // panelStats
            // 
            panelStats.CanvasColor = SystemColors.Control;
            panelStats.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            panelStats.Controls.Add(labStatsBoth);
            panelStats.Controls.Add(pbStatsBoth);
            panelStats.Controls.Add(labStatsDelete);
            panelStats.Controls.Add(pbStatsDelete);
            panelStats.Controls.Add(labStatsLeft);
            panelStats.Controls.Add(pbStatsLeft);
            panelStats.Controls.Add(labStatsTotalSize);
            panelStats.Controls.Add(labStatsTotal);
            panelStats.Controls.Add(labStatsRight);
            panelStats.Controls.Add(pbStatsRight);
            panelStats.Controls.Add(labSyncPairTotals);
            panelStats.DisabledBackColor = Color.Empty;
            panelStats.Dock = DockStyle.Bottom;
            panelStats.Location = new Point(0, 310);
            panelStats.Name = "panelStats";
            panelStats.Size = new Size(782, 28);
            panelStats.Style.Alignment = StringAlignment.Center;
            panelStats.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            panelStats.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            panelStats.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            panelStats.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            panelStats.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            panelStats.Style.GradientAngle = 90;
            panelStats.TabIndex = 14;
            // 
            // labStatsBoth
            // 
            labStatsBoth.AutoSize = true;
            labStatsBoth.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labStatsBoth.Location = new Point(607, 7);
            labStatsBoth.Name = "labStatsBoth";
            labStatsBoth.Size = new Size(14, 13);
            labStatsBoth.TabIndex = 12;
            labStatsBoth.Text = "...";
            // 
            // pbStatsBoth
            // 
            pbStatsBoth.AutoZoomIfLarger = false;
            pbStatsBoth.Image = Properties.Resources.ArrowBothYellow16;
            pbStatsBoth.Location = new Point(588, 5);
            pbStatsBoth.Name = "pbStatsBoth";
            pbStatsBoth.Size = new Size(16, 16);
            pbStatsBoth.SizeMode = PictureBoxSizeMode.AutoSize;
            sttStats.SetSuperTooltip(pbStatsBoth, new DevComponents.DotNetBar.SuperTooltipInfo("Total Plan Transfers (Both sides)", "The number of plan files which will transfer TO EACH SIDE", "(click to toggle)", Properties.Resources.ArrowBothYellow16, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
            pbStatsBoth.TabIndex = 11;
            pbStatsBoth.TabStop = false;
            pbStatsBoth.MouseClick += pbStatsBoth_MouseClick;
            // 
            // labStatsDelete
            // 
            labStatsDelete.AutoSize = true;
            labStatsDelete.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labStatsDelete.Location = new Point(511, 7);
            labStatsDelete.Name = "labStatsDelete";
            labStatsDelete.Size = new Size(14, 13);
            labStatsDelete.TabIndex = 10;
            labStatsDelete.Text = "...";
            // 
            // pbStatsDelete
            // 
            pbStatsDelete.AutoZoomIfLarger = false;
            pbStatsDelete.Image = Properties.Resources.TrashYellow16;
            pbStatsDelete.Location = new Point(492, 5);
            pbStatsDelete.Name = "pbStatsDelete";
            pbStatsDelete.Size = new Size(16, 16);
            pbStatsDelete.SizeMode = PictureBoxSizeMode.AutoSize;
            sttStats.SetSuperTooltip(pbStatsDelete, new DevComponents.DotNetBar.SuperTooltipInfo("Total Deletions", "", "(click to toggle)", Properties.Resources.TrashYellow16, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
            pbStatsDelete.TabIndex = 9;
            pbStatsDelete.TabStop = false;
            pbStatsDelete.MouseClick += pbStatsDelete_MouseClick;
            // 
            // labStatsLeft
            // 
            labStatsLeft.AutoSize = true;
            labStatsLeft.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labStatsLeft.Location = new Point(315, 7);
            labStatsLeft.Name = "labStatsLeft";
            labStatsLeft.Size = new Size(14, 13);
            labStatsLeft.TabIndex = 8;
            labStatsLeft.Text = "...";
            // 
            // pbStatsLeft
            // 
            pbStatsLeft.AutoZoomIfLarger = false;
            pbStatsLeft.Image = Properties.Resources.ArrowLeftYellow16;
            pbStatsLeft.Location = new Point(296, 5);
            pbStatsLeft.Name = "pbStatsLeft";
            pbStatsLeft.Size = new Size(16, 16);
            pbStatsLeft.SizeMode = PictureBoxSizeMode.AutoSize;
            sttStats.SetSuperTooltip(pbStatsLeft, new DevComponents.DotNetBar.SuperTooltipInfo("Total Transfers to the Left", "", "(click to toggle)", Properties.Resources.ArrowLeftYellow16, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
            pbStatsLeft.TabIndex = 7;
            pbStatsLeft.TabStop = false;
            pbStatsLeft.MouseClick += pbStatsLeft_MouseClick;
            // 
            // labStatsTotalSize
            // 
            labStatsTotalSize.AutoSize = true;
            labStatsTotalSize.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labStatsTotalSize.Location = new Point(196, 7);
            labStatsTotalSize.Name = "labStatsTotalSize";
            labStatsTotalSize.Size = new Size(14, 13);
            labStatsTotalSize.TabIndex = 5;
            labStatsTotalSize.Text = "...";
            // 
            // labStatsTotal
            // 
            labStatsTotal.AutoSize = true;
            labStatsTotal.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labStatsTotal.Location = new Point(105, 7);
            labStatsTotal.Name = "labStatsTotal";
            labStatsTotal.Size = new Size(14, 13);
            labStatsTotal.TabIndex = 4;
            labStatsTotal.Text = "...";
            // 
            // labStatsRight
            // 
            labStatsRight.AutoSize = true;
            labStatsRight.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labStatsRight.Location = new Point(412, 7);
            labStatsRight.Name = "labStatsRight";
            labStatsRight.Size = new Size(14, 13);
            labStatsRight.TabIndex = 2;
            labStatsRight.Text = "...";
            // 
            // pbStatsRight
            // 
            pbStatsRight.AutoZoomIfLarger = false;
            pbStatsRight.Image = Properties.Resources.ArrowRightYellow16;
            pbStatsRight.Location = new Point(393, 5);
            pbStatsRight.Name = "pbStatsRight";
            pbStatsRight.Size = new Size(16, 16);
            pbStatsRight.SizeMode = PictureBoxSizeMode.AutoSize;
            sttStats.SetSuperTooltip(pbStatsRight, new DevComponents.DotNetBar.SuperTooltipInfo("Total Transfers to the Right", "", "(click to toggle)", Properties.Resources.ArrowRightYellow16, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
            pbStatsRight.TabIndex = 1;
            pbStatsRight.TabStop = false;
            pbStatsRight.MouseClick += pbStatsRight_MouseClick;
            // 
            // labSyncPairTotals
            // 
            labSyncPairTotals.AutoSize = true;
            labSyncPairTotals.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labSyncPairTotals.Location = new Point(4, 7);
            labSyncPairTotals.Name = "labSyncPairTotals";
            labSyncPairTotals.Size = new Size(95, 13);
            labSyncPairTotals.TabIndex = 0;
            labSyncPairTotals.Text = "Sync Pair Totals:";
            // 
            // sttStats
            // 
            sttStats.DefaultTooltipSettings = new DevComponents.DotNetBar.SuperTooltipInfo("", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray);
            sttStats.IgnoreFormActiveState = true;
            sttStats.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            sttStats.MinimumTooltipSize = new Size(200, 24);
            sttStats.ShowTooltipImmediately = true;
            sttStats.TooltipDuration = 0;
            sttStats.BeforeTooltipDisplay += sttStats_BeforeTooltipDisplay;
            // 
            // pbLeftSpace
            // 
            pbLeftSpace.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            pbLeftSpace.AutoZoomIfLarger = false;
            pbLeftSpace.Image = null;
            pbLeftSpace.Location = new Point(4, 279);
            pbLeftSpace.Name = "pbLeftSpace";
            pbLeftSpace.Size = new Size(18, 27);
            pbLeftSpace.TabIndex = 15;
            pbLeftSpace.TabStop = false;
            // 
            // labLeftSpace
            // 
            labLeftSpace.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            labLeftSpace.AutoSize = true;
            labLeftSpace.Location = new Point(23, 287);
            labLeftSpace.Name = "labLeftSpace";
            labLeftSpace.Size = new Size(108, 13);
            labLeftSpace.TabIndex = 16;
            labLeftSpace.Text = "labAltFreeSpaceLeft";
            // 
            // pbRightSpace
            // 
            pbRightSpace.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            pbRightSpace.AutoZoomIfLarger = false;
            pbRightSpace.Image = null;
            pbRightSpace.Location = new Point(760, 279);
            pbRightSpace.Name = "pbRightSpace";
            pbRightSpace.Size = new Size(18, 27);
            pbRightSpace.TabIndex = 18;
            pbRightSpace.TabStop = false;
            // 
            // labRightSpace
            // 
            labRightSpace.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            labRightSpace.Location = new Point(393, 287);
            labRightSpace.Name = "labRightSpace";
            labRightSpace.Size = new Size(364, 13);
            labRightSpace.TabIndex = 19;
            labRightSpace.Text = "labAltFreeSpaceLeft";
            labRightSpace.TextAlign = ContentAlignment.TopRight;
            // 
            // sttList
            // 
            sttList.CheckTooltipPosition = false;
            sttList.DefaultTooltipSettings = new DevComponents.DotNetBar.SuperTooltipInfo("", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray);
            sttList.IgnoreFormActiveState = true;
            sttList.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            sttList.PositionBelowControl = false;
            sttList.BeforeTooltipDisplay += sstMain_BeforeTooltipDisplay;
            // 
            // lnkQuickStartGuide
            // 
            lnkQuickStartGuide.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lnkQuickStartGuide.AutoSize = true;
            lnkQuickStartGuide.Location = new Point(691, 12);
            lnkQuickStartGuide.Name = "lnkQuickStartGuide";
            lnkQuickStartGuide.Size = new Size(87, 13);
            lnkQuickStartGuide.TabIndex = 20;
            lnkQuickStartGuide.TabStop = true;
            lnkQuickStartGuide.Text = "Quick Start Guide";
            lnkQuickStartGuide.LinkClicked += lnkQuickStartGuide_LinkClicked;
            // 
            // toolStripMenuItem4
            // 
            toolStripMenuItem4.Name = "toolStripMenuItem4";
            toolStripMenuItem4.Size = new Size(217, 6);
            // 
            // miConfirmSpecialAttention
            // 
            miConfirmSpecialAttention.Image = Properties.Resources.ExclaimTick16;
            miConfirmSpecialAttention.Name = "miConfirmSpecialAttention";
            miConfirmSpecialAttention.Size = new Size(220, 22);
            miConfirmSpecialAttention.Text = "Confirm Special Attention";
            miConfirmSpecialAttention.Click += miConfirmSpecialAttention_Click;
            // 
            // SyncPlanForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            ClientSize = new Size(782, 366);
            Controls.Add(lnkQuickStartGuide);
            Controls.Add(labRightSpace);
            Controls.Add(pbRightSpace);
            Controls.Add(labLeftSpace);
            Controls.Add(pbLeftSpace);
            Controls.Add(panelStats);
            Controls.Add(panelTotalStats);
            Controls.Add(vtSyncList);
            Controls.Add(labDesc);
            Controls.Add(labSyncPlan);
            Controls.Add(vtSyncTree);
            Controls.Add(cmbPairs);
            Location = new Point(0, 0);
            Name = "SyncPlanForm";
            Text = "SyncPlanForm";
            ((System.ComponentModel.ISupportInitialize)vtSyncTree).EndInit();
            cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)vtSyncList).EndInit();
            panelTotalStats.ResumeLayout(false);
            panelTotalStats.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pbTotalStatsBoth).EndInit();
            ((System.ComponentModel.ISupportInitialize)pbTotalStatsDelete).EndInit();
            ((System.ComponentModel.ISupportInitialize)pbTotalStatsLeft).EndInit();
            ((System.ComponentModel.ISupportInitialize)pbTotalStatsRight).EndInit();
            panelStats.ResumeLayout(false);
            panelStats.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pbStatsBoth).EndInit();
            ((System.ComponentModel.ISupportInitialize)pbStatsDelete).EndInit();
            ((System.ComponentModel.ISupportInitialize)pbStatsLeft).EndInit();
            ((System.ComponentModel.ISupportInitialize)pbStatsRight).EndInit();
            ((System.ComponentModel.ISupportInitialize)pbLeftSpace).EndInit();
            ((System.ComponentModel.ISupportInitialize)pbRightSpace).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
