using System.Windows.Forms;
using Infralution.Controls.VirtualTree;

namespace TorteNor {
  partial class FileSelectorForm: TORTALIX.WinControls.AdvancedForm {

    #region Windows Form Designer generated code

    private System.ComponentModel.IContainer components;
    private TORTALIX.WinControls.AdvancedPanel pnlMain;
    private TORTALIX.WinControls.AdvancedSplitContainer splitMain;
    private DualDirDisplayTree vtDirs;
    private CellEditor ceDirCheckBox;
    private FileCheckBox fileCheckBox1;
    private Column tcDir;
    private DualFilesDisplayTree vtFiles;
    private CellEditor ceFileCheckBox;
    private FileCheckBox fileCheckBox2;
    private Column tcName;
    private Column tcExt;
    private Column tcLeftModified;
    private Column tcModifiedSign;
    private Column tcRightModified;
    private Column tcLeftSize;
    private Column tcSizeSign;
    private Column tcRightSize;
    private TORTALIX.WinControls.AdvancedButton butHelp;
    private TORTALIX.WinControls.AdvancedButton butCancel;
    private TORTALIX.WinControls.AdvancedButton butOk;

    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent() {
      components = new System.ComponentModel.Container();
      pnlMain = new TORTALIX.WinControls.AdvancedPanel();
      splitMain = new TORTALIX.WinControls.AdvancedSplitContainer();
      butHelp = new TORTALIX.WinControls.AdvancedButton();
      butCancel = new TORTALIX.WinControls.AdvancedButton();
      butOk = new TORTALIX.WinControls.AdvancedButton();
      vtDirs = new DualDirDisplayTree();
      ceDirCheckBox = new CellEditor();
      fileCheckBox1 = new FileCheckBox();
      tcDir = new Column();
      vtFiles = new DualFilesDisplayTree();
      ceFileCheckBox = new CellEditor();
      fileCheckBox2 = new FileCheckBox();
      tcName = new Column();
      tcExt = new Column();
      tcLeftModified = new Column();
      tcModifiedSign = new Column();
      tcRightModified = new Column();
      tcLeftSize = new Column();
      tcSizeSign = new Column();
      tcRightSize = new Column();
      pnlMain.SuspendLayout();
      splitMain.Panel1.SuspendLayout();
      splitMain.Panel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)splitMain).BeginInit();
      splitMain.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)vtDirs).BeginInit();
      ((System.ComponentModel.ISupportInitialize)vtFiles).BeginInit();
      SuspendLayout();
      // 
      // FileSelectorPanel
      // 
      pnlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      pnlMain.BackColor = System.Drawing.SystemColors.Window;
      pnlMain.Controls.Add(splitMain);
      pnlMain.Controls.Add(fileCheckBox1);
      pnlMain.Controls.Add(fileCheckBox2);
      pnlMain.Location = new System.Drawing.Point(0, 0);
      pnlMain.Name = "FileSelectorPanel";
      pnlMain.Size = new System.Drawing.Size(761, 495);
      pnlMain.TabIndex = 0;
      // 
      // splitMain
      // 
      splitMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      splitMain.Location = new System.Drawing.Point(3, 3);
      splitMain.Name = "splitMain";
      splitMain.Panel1.Controls.Add(vtDirs);
      splitMain.Panel2.Controls.Add(vtFiles);
      splitMain.Size = new System.Drawing.Size(755, 489);
      splitMain.SplitterDistance = 257;
      splitMain.TabIndex = 9;
      // 
      // butHelp
      // 
      butHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      butHelp.Location = new System.Drawing.Point(674, 514);
      butHelp.Name = "butHelp";
      butHelp.Size = new System.Drawing.Size(75, 23);
      butHelp.TabIndex = 9;
      butHelp.Text = "&Help";
      // 
      // butCancel
      // 
      butCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      butCancel.Location = new System.Drawing.Point(593, 514);
      butCancel.Name = "butCancel";
      butCancel.Size = new System.Drawing.Size(75, 23);
      butCancel.TabIndex = 8;
      butCancel.Text = "&Cancel";
      // 
      // butOk
      // 
      butOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      butOk.Location = new System.Drawing.Point(512, 514);
      butOk.Name = "butOk";
      butOk.Size = new System.Drawing.Size(75, 23);
      butOk.TabIndex = 7;
      butOk.Text = "&Ok";
      butOk.Click += butOk_Click;
      // 
      // vtDirs
      // 
      vtDirs.AllowDrop = true;
      vtDirs.AllowMultiSelect = false;
      vtDirs.Columns.Add(tcDir);
      vtDirs.Dock = DockStyle.Fill;
      vtDirs.Editors.Add(ceDirCheckBox);
      vtDirs.ExplorerForm = null;
      vtDirs.Location = new System.Drawing.Point(0, 0);
      vtDirs.Name = "vtDirs";
      vtDirs.PrimarySide = LorneTor.Side.Both;
      vtDirs.ShowColumnHeaders = false;
      vtDirs.Size = new System.Drawing.Size(257, 489);
      vtDirs.StyleTemplate = Infralution.Controls.VirtualTree.StyleTemplate.Vista;
      vtDirs.SuppressBindingExceptions = false;
      vtDirs.TabIndex = 3;
      vtDirs.IncrementalSearch += new TORTALIX.WinTree.AdvancedVirtualTree.IncrementalSearchEventHandler(vtDirs_IncrementalSearch);
      vtDirs.GetRowData += new GetRowDataHandler(vtDirs_GetRowData);
      vtDirs.GetCellData += new GetCellDataHandler(vtDirs_GetCellData);
      vtDirs.GetChildren += new GetChildrenHandler(vtDirs_GetChildren);
      vtDirs.GetParent += new GetParentHandler(vtDirs_GetParent);
      vtDirs.SelectionChanged += new System.EventHandler(vtDirs_SelectionChanged);
      vtDirs.RowExpand += new RowEventHandler(vtDirs_RowExpand);
      vtDirs.KeyDown += new KeyEventHandler(vtDirs_KeyDown);
      //ceDirCheckBox
      // 
      ceDirCheckBox.Control = fileCheckBox1;
      ceDirCheckBox.DisplayMode = CellEditorDisplayMode.Always;
      ceDirCheckBox.UpdateValueEventName = "BackgroundLeftChanged";
      ceDirCheckBox.UseCellHeight = false;
      ceDirCheckBox.UseCellWidth = false;
      // 
      // fileCheckBox1
      // 
      fileCheckBox1.Location = new System.Drawing.Point(-1, -92);
      fileCheckBox1.Name = "fileCheckBox1";
      fileCheckBox1.Size = new System.Drawing.Size(13, 13);
      fileCheckBox1.TabIndex = 7;
      // 
      // tcDir
      // 
      tcDir.AutoSizePolicy = ColumnAutoSizePolicy.AutoSize;
      tcDir.Caption = null;
      tcDir.Movable = false;
      tcDir.Name = "tcDir";
      tcDir.Sortable = false;
      tcDir.Width = 30;
      // 
      // vtFiles
      // 
      vtFiles.AllowDrop = true;
      vtFiles.Columns.Add(tcName);
      vtFiles.Columns.Add(tcExt);
      vtFiles.Columns.Add(tcLeftModified);
      vtFiles.Columns.Add(tcModifiedSign);
      vtFiles.Columns.Add(tcRightModified);
      vtFiles.Columns.Add(tcLeftSize);
      vtFiles.Columns.Add(tcSizeSign);
      vtFiles.Columns.Add(tcRightSize);
      vtFiles.Dock = DockStyle.Fill;
      vtFiles.Editors.Add(ceFileCheckBox);
      vtFiles.ExplorerForm = null;
      vtFiles.Location = new System.Drawing.Point(0, 0);
      vtFiles.Name = "vtFiles";
      vtFiles.PrimarySide = LorneTor.Side.Both;
      vtFiles.SaveColumnDetails = true;
      vtFiles.ShowRootRow = false;
      vtFiles.Size = new System.Drawing.Size(494, 489);
      vtFiles.SortColumn = tcName;
      vtFiles.StyleTemplate = Infralution.Controls.VirtualTree.StyleTemplate.Vista;
      vtFiles.SuppressBindingExceptions = false;
      vtFiles.TabIndex = 4;
      vtFiles.IncrementalSearch += new TORTALIX.WinTree.AdvancedVirtualTree.IncrementalSearchEventHandler(vtFiles_IncrementalSearch);
      vtFiles.GetRowData += new GetRowDataHandler(vtFiles_GetRowData);
      vtFiles.GetCellData += new GetCellDataHandler(vtFiles_GetCellData);
      vtFiles.GetChildren += new GetChildrenHandler(vtFiles_GetChildren);
      vtFiles.SortColumnChanged += new System.EventHandler(vtFiles_SortColumnChanged);
      vtFiles.SelectionChanged += new System.EventHandler(vtFiles_SelectionChanged);
      vtFiles.CellDoubleClick += new System.EventHandler(vtFiles_CellDoubleClick);
      //ceFileCheckBox
      // 
      ceFileCheckBox.Control = fileCheckBox2;
      ceFileCheckBox.DisplayMode = CellEditorDisplayMode.Always;
      ceFileCheckBox.UpdateValueEventName = "BackgroundLeftChanged";
      ceFileCheckBox.UseCellHeight = false;
      ceFileCheckBox.UseCellWidth = false;
      // 
      // fileCheckBox2
      // 
      fileCheckBox2.Location = new System.Drawing.Point(-1, -92);
      fileCheckBox2.Name = "fileCheckBox2";
      fileCheckBox2.Size = new System.Drawing.Size(13, 13);
      fileCheckBox2.TabIndex = 8;
      // 
      // tcName
      // 
      tcName.Caption = "File";
      tcName.HeaderStyle.BorderWidth = 1;
      tcName.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
      tcName.Movable = false;
      tcName.Name = "tcName";
      tcName.Width = 200;
      // 
      // tcExt
      // 
      tcExt.Caption = "Ext";
      tcExt.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
      tcExt.Movable = false;
      tcExt.Name = "tcExt";
      tcExt.Width = 50;
      // 
      // tcLeftModified
      // 
      tcLeftModified.Caption = "Left Modified";
      tcLeftModified.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
      tcLeftModified.Movable = false;
      tcLeftModified.Name = "tcLeftModified";
      tcLeftModified.Width = 120;
      // 
      // tcModifiedSign
      // 
      tcModifiedSign.Caption = "Mod";
      tcModifiedSign.CellStyle.HorzAlignment = System.Drawing.StringAlignment.Center;
      tcModifiedSign.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Center;
      tcModifiedSign.Movable = false;
      tcModifiedSign.Name = "tcModifiedSign";
      tcModifiedSign.Width = 20;
      // 
      // tcRightModified
      // 
      tcRightModified.Caption = "Right Modified";
      tcRightModified.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
      tcRightModified.Movable = false;
      tcRightModified.Name = "tcRightModified";
      tcRightModified.Width = 120;
      // 
      // tcLeftSize
      // 
      tcLeftSize.Caption = "Left Size";
      tcLeftSize.CellStyle.HorzAlignment = System.Drawing.StringAlignment.Far;
      tcLeftSize.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Far;
      tcLeftSize.Movable = false;
      tcLeftSize.Name = "tcLeftSize";
      // 
      // tcSizeSign
      // 
      tcSizeSign.Caption = "Mod";
      tcSizeSign.CellStyle.HorzAlignment = System.Drawing.StringAlignment.Center;
      tcSizeSign.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Center;
      tcSizeSign.Movable = false;
      tcSizeSign.Name = "tcSizeSign";
      tcSizeSign.Width = 20;
      // 
      // tcRightSize
      // 
      tcRightSize.Caption = "Right Size";
      tcRightSize.CellStyle.HorzAlignment = System.Drawing.StringAlignment.Far;
      tcRightSize.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Far;
      tcRightSize.Movable = false;
      tcRightSize.Name = "tcRightSize";
      // 
      // FileSelectorForm
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      BackColor = System.Drawing.SystemColors.Control;
      ClientSize = new System.Drawing.Size(761, 549);
      Controls.Add(butHelp);
      Controls.Add(butCancel);
      Controls.Add(butOk);
      Controls.Add(pnlMain);
      Location = new System.Drawing.Point(0, 0);
      MinimumSize = new System.Drawing.Size(700, 500);
      Name = "FileSelectorForm";
      SaveForm = TORTALIX.WinControls.FormSaveType.Size;
      StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      Text = "File Selector";
      pnlMain.ResumeLayout(false);
      splitMain.Panel1.ResumeLayout(false);
      splitMain.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)splitMain).EndInit();
      splitMain.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)vtDirs).EndInit();
      ((System.ComponentModel.ISupportInitialize)vtFiles).EndInit();
      ResumeLayout(false);
    }

    #endregion
  }
}
