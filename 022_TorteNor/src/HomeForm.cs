/*
 * Shows the project's sync pairs in a flat virtual tree, one tall row per pair, and lets the user
 * add, edit, copy, delete, reorder and enable or disable them from a context menu. The pair list
 * is read live from MainForm.Project. The tree's selection is copied into
 * MainForm.CurrentSyncPair, and OnSwitchedTo reads it back when this view is shown again. Adding,
 * editing and deleting go through dialogs. Afterwards the sync plan, report and copy data held by
 * MainForm are cleared under a busy status. Menu availability is recomputed in OnSetOptions
 * whenever the list or selection changes, and menu handlers do nothing while AppStatus.Busy is
 * set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.WinControls;
using LorneTor;
using TORTALIX.WinTree;
using TORTALIX.General;
using TORTALIX.Company;


namespace TorteNor
{
  public class HomeForm : SubForm
  {
    private System.ComponentModel.IContainer components;
    private TORTALIX.WinControls.AdvancedLabel labHome;
    private TORTALIX.WinTree.AdvancedVirtualTree vtPairs;
    private Infralution.Controls.VirtualTree.Column tcPair;
    private TORTALIX.WinControls.AdvancedLabel labDesc;
    private TORTALIX.WinControls.AdvancedContextMenuStrip cmsMain;
    private System.Windows.Forms.ToolStripMenuItem miAddPair;
    private System.Windows.Forms.ToolStripMenuItem miPairSettings;
    private System.Windows.Forms.ToolStripMenuItem miDeletePair;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem miSyncPlan;
    private System.Windows.Forms.ToolStripMenuItem miSyncPlanCustom;
    private System.Windows.Forms.ToolStripMenuItem miCopyPair;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
    private System.Windows.Forms.ToolStripMenuItem miMovePair;
    private System.Windows.Forms.ToolStripMenuItem miMoveTop;
    private System.Windows.Forms.ToolStripMenuItem miMoveUp;
    private System.Windows.Forms.ToolStripMenuItem miMoveDown;
    private System.Windows.Forms.ToolStripMenuItem miMoveBottom;
    private TORTALIX.WinControls.AdvancedLinkLabel lnkQuickStartGuide;
    private System.Windows.Forms.ToolStripMenuItem miPairEnabled;


    public HomeForm()
    {
      InitializeComponent();
      // The row style can only be set here, after InitializeComponent has created vtPairs.
      this.vtPairs.RowEvenStyle.BackColor = System.Drawing.Color.WhiteSmoke;
    }


    /// <summary>
    /// Read through MainForm on every access, so a project replaced on MainForm is seen without
    /// rebinding anything here.
    /// </summary>
    public SyncProject ProjectSettings
    {
      get { return MainForm.Project; }
    }


    public SyncPairs SyncPairs
    {
      get { return this.ProjectSettings.SyncPairs; }
    }


    /// <summary>
    /// Restores the selection that another view may have changed through MainForm.CurrentSyncPair;
    /// if it is null, the tree keeps its own selection.
    /// </summary>
    protected override void OnSwitchedTo()
    {
      base.OnSwitchedTo();

      if (MainForm.CurrentSyncPair != null)
        this.SelectedPair = MainForm.CurrentSyncPair;

      this.vtPairs.Focus();
    }


    /// <summary>
    /// Each move item is enabled only where the move stays in range. With three pairs and index 1
    /// selected, all four are enabled. With index 0 selected, only Down and Bottom are enabled.
    /// These checks are what keep the move handlers from inserting at -1 or past the end.
    /// </summary>
    protected override void OnSetOptions()
    {
      base.OnSetOptions();

      this.miPairSettings.Enabled = MainForm.CurrentSyncPair != null;
      this.miCopyPair.Enabled = MainForm.CurrentSyncPair != null;
      this.miDeletePair.Enabled = MainForm.CurrentSyncPair != null;
      this.miSyncPlan.Enabled = this.MainForm.Project.SyncPairs.Count > 0;
      this.miSyncPlanCustom.Enabled = this.MainForm.Project.SyncPairs.Count > 0;
      this.miMovePair.Enabled = this.SelectedPair != null;
      // The chained assignment gives Top and Up the same enabled state; the next line does the
      // same for Bottom and Down.
      this.miMoveTop.Enabled = this.miMoveUp.Enabled = (this.SelectedPair != null && this.SyncPairs.IndexOf(this.SelectedPair) > 0);
      this.miMoveBottom.Enabled = this.miMoveDown.Enabled = (this.SelectedPair != null && this.SyncPairs.IndexOf(this.SelectedPair) < this.SyncPairs.Count - 1);
      this.miPairEnabled.Enabled = this.SelectedPair != null;
    }


    /// <summary>
    /// Only repaints the rows; no data is reread.
    /// </summary>
    protected override void OnAnimate()
    {
      this.vtPairs.Invalidate();
    }


    public override void ShowStatus()
    {
      base.ShowStatus();
      
      // This view has no status of its own, so the main status message is emptied.
      this.MainForm.SetStatusMessage(String.Empty);
    }


    public override void Clear()
    {
      base.Clear();

      this.vtPairs.DataSource = null;
    }


    public override void InitDisplay()
    {
      base.InitDisplay();

      this.ListPairs();

      this.vtPairs.Focus();
    }


    /// <summary>
    /// UpdateRows rereads rows from the list that is already bound, so this suits changes in order
    /// or content. ListPairs is the path that rebinds the list.
    /// </summary>
    public void RefreshDisplay()
    {
      this.vtPairs.UpdateRows();

      this.SetOptions();
    }


    /// <summary>
    /// An empty list binds null so the tree shows no rows. Otherwise the list is bound, and the
    /// first pair is selected if nothing is selected yet.
    /// </summary>
    private void ListPairs()
    {
      if (this.SyncPairs.Count == 0)
      {
        this.vtPairs.DataSource = null;
        this.SetOptions();
        return;
      }

      this.vtPairs.DataSource = this.SyncPairs;

      if (this.SelectedPair == null)
        this.SelectedPair = this.SyncPairs[0];

      this.SetOptions();
    }


    /// <summary>
    /// The loop lets the two quick dialogs hand off to each other. QuickFoldersForm with
    /// UseFullScreen switches to the wizard if Options.UseNewPairWizard is on, and the wizard with
    /// UseQuickFolders switches back. When quick folders are not requested and the wizard option is
    /// off, the loop breaks to the full SyncPairForm. The method returns true only when a pair was
    /// added.
    /// </summary>
    internal bool NewSyncPair(bool UseQuickFolders, string LeftPath, string RightPath)
    {
      // When TORTALIXLicense.FreeLicense is set, a second pair is refused with a prompt and
      // nothing is added.
      if (this.ProjectSettings.SyncPairs.Count > 0 && TORTALIXLicense.FreeLicense)
      {
        FreeEditionPrompts.MutipleSyncPairs();
        return false;
      }

      while (true)
      {
        if (UseQuickFolders)
        {
          // The second argument is true only while the project has no pairs yet.
          using (QuickFoldersForm form = new QuickFoldersForm(this.ProjectSettings, this.ProjectSettings.SyncPairs.Count == 0, LeftPath, RightPath))
          {
            if (form.ShowDialog() != DialogResult.OK)
              return false;

            if (form.UseFullScreen)
              UseQuickFolders = false;
            else
            {
              this.SyncPairAdded(form.SyncPair);
              // A plan for all pairs is created only after SyncPairAdded has rebound the list and
              // selected the new pair.
              if (form.CreatePlanNow)
                this.MainForm.CreateSyncPlanAll(false, true);
              return true;
            }
          }
        }
        else if (this.MainForm.Options.UseNewPairWizard)
        {
          using (NewProjectWizardForm form = new NewProjectWizardForm(this.ProjectSettings, this.ProjectSettings.SyncPairs.Count == 0, LeftPath, RightPath))
          {
            if (form.ShowDialog() != DialogResult.OK)
              return false;

            if (form.UseQuickFolders)
              UseQuickFolders = true;
            else
            {
              this.SyncPairAdded(form.SyncPair);
              if (form.CreatePlanNow)
                this.MainForm.CreateSyncPlanAll(false, true);
              return true;
            }
          }
        }
        else
          break;
      }

      //Full Screen
      var r = new SyncPair();
      // The new pair is in the project list while the dialog is open. Cancelling removes it again,
      // leaving the list as it was.
      this.ProjectSettings.SyncPairs.Add(r);

      if (!ShowSyncPair(r, true, LeftPath, RightPath))
      {
        this.ProjectSettings.SyncPairs.Remove(r);
        return false;
      }

      this.SyncPairAdded(r);

      return true;
    }


    internal bool NewSyncPair(bool UseQuickFolders)
    {
      return this.NewSyncPair(UseQuickFolders, String.Empty, String.Empty);
    }
 

    /// <summary>
    /// Applies the same one-pair limit as NewSyncPair, returning without adding and without telling
    /// the caller.
    /// </summary>
    internal void AddSyncPair(SyncPair SyncPair)
    {
      if (this.ProjectSettings.SyncPairs.Count > 0 && TORTALIXLicense.FreeLicense)
      {
          FreeEditionPrompts.MutipleSyncPairs();
          return;
      }


      this.ProjectSettings.SyncPairs.Add(SyncPair);

      this.SyncPairAdded(SyncPair);
    }


    /// <summary>
    /// InitDisplay rebinds the list before the new pair is selected, so the new row exists to
    /// select. The plan, report and copy data are then cleared because the pair list changed. The
    /// finally block turns the busy flag off even if a Clear call throws.
    /// </summary>
    internal void SyncPairAdded(SyncPair SyncPair)
    {
      this.InitDisplay();
      this.SelectedPair = SyncPair;

      AppStatus.BusyOn(Language.Text(80060));
      try
      {
        this.MainForm.SyncPlanForm.Clear();
        this.MainForm.ReportForm.Clear();
        this.MainForm.ClearCopyData();
      }
      finally
      {
        AppStatus.BusyOff();
      }

      this.vtPairs.Focus();
    }


    internal void CopySyncPair()
    {
      if (this.SelectedPair == null)
        return;

      this.CopySyncPair(this.SelectedPair);
    }


    /// <summary>
    /// Refused whenever FreeLicense is set, whatever the count, because a copy always adds another
    /// pair. The copy's status is checked after it is added, and RefreshDisplay then redraws its
    /// row.
    /// </summary>
    private void CopySyncPair(SyncPair SourceSyncPair)
    {
      if (TORTALIXLicense.FreeLicense)
      {
          FreeEditionPrompts.MutipleSyncPairs();
          return;
      }

      var syncPair = SourceSyncPair.Copy();

      AddSyncPair(syncPair);

      AppStatus.BusyOn(Language.Text(80120));
      try
      {
        syncPair.CheckStatus();
      }
      finally
      {
        AppStatus.BusyOff();
      }

      this.RefreshDisplay();
    }


    /// <summary>
    /// Options.HomePairDoubleClick picks the action. Every choice except Settings acts only when
    /// the selected pair's CanSync is true. For SyncNow, if the project does not allow syncing now,
    /// a confirmation offers to create a plan instead. Any other option value throws.
    /// </summary>
    private void vtPairs_ViewItem(object sender, EventArgs e)
    {
      switch (this.MainForm.Options.HomePairDoubleClick)
      {
        case HomePairDoubleClick.Settings:
          this.EditSyncPair();
          break;

        case HomePairDoubleClick.Explorer:
          if (this.SelectedPair.CanSync)
            this.MainForm.ShowExplorer();
          break;

        case HomePairDoubleClick.SyncPlan:
          if (this.SelectedPair.CanSync)
            this.MainForm.CreateSyncPlanSelected(false);
          break;

        case HomePairDoubleClick.SyncNow:
          if (this.SelectedPair.CanSync)
          {
            if (ProjectSettings.AllowSyncNow)
              this.MainForm.SyncSelected();
            else if (Prompt.Confirm(Language.Text(80170), false))
              this.MainForm.CreateSyncPlanSelected(false);
          }
          break;

        default:
          throw new Exception(Language.Text(80382));
      }
    }


    /// <summary>
    /// A cancelled dialog leaves everything untouched. After OK, the pair's cache is cleared and
    /// the row redrawn, the explorer is told of the change, and the plan, report and copy data are
    /// cleared.
    /// </summary>
    internal void EditSyncPair()
    {
      if (this.SelectedPair == null)
        return;

      if (!ShowSyncPair(this.SelectedPair))
        return;

      this.SelectedPair.ClearCache();
      RefreshDisplay();


      this.MainForm.ExplorerChanged();

      AppStatus.BusyOn(Language.Text(80440));
      try
      {
        this.MainForm.SyncPlanForm.Clear();
        this.MainForm.ReportForm.Clear();
        this.MainForm.ClearCopyData();
      }
      finally
      {
        AppStatus.BusyOff();
      }

      SetOptions();
    }


    private void vtPairs_DeleteItem(object sender, EventArgs e)
    {
      this.DeleteSyncPair();
    }


    /// <summary>
    /// Removal happens only after confirmation. The first remaining pair, if any, is then selected
    /// so the view keeps a current pair.
    /// </summary>
    internal void DeleteSyncPair()
    {
      if (this.SelectedPair == null)
        return;

      if (!Prompt.Confirm(Language.Text(80506) + this.SelectedPair?.ToString() + Language.Text(80574), false))
        return;

      this.ProjectSettings.SyncPairs.Remove(this.SelectedPair);

      RefreshDisplay();

      if (this.SyncPairs.Count > 0)
        this.SelectedPair = this.SyncPairs[0];

      AppStatus.BusyOn(Language.Text(80582));
      try
      {
        this.MainForm.SyncPlanForm.Clear();
        this.MainForm.ReportForm.Clear();
        this.MainForm.ClearCopyData();
      }
      finally
      {
        AppStatus.BusyOff();
      }
    }


    /// <summary>
    /// requireCheck records whether the pair was disabled before the dialog. CheckSyncPairs runs
    /// only when the dialog switched it on. A pair that was already enabled is not checked again.
    /// </summary>
    private bool ShowSyncPair(SyncPair SyncPair, bool NewSetup, string LeftPath, string RightPath)
    {
      var requireCheck = SyncPair.Enabled == false;

      using (var form = new SyncPairForm(SyncPair, NewSetup, LeftPath, RightPath))
      {
        if (form.ShowDialog() != DialogResult.OK)
          return false;
      }

      if (requireCheck == true && SyncPair.Enabled == true)
        this.MainForm.CheckSyncPairs(new SyncPair[] { SyncPair });

      return true;
    }


    public bool ShowSyncPair(SyncPair SyncPair)
    {
      return ShowSyncPair(SyncPair, false, String.Empty, String.Empty);
    }


    public bool ShowSyncPair()
    {
      return ShowSyncPair(this.SelectedPair, false, String.Empty, String.Empty);
    }
    

    private SyncPair FocusedPair
    {
      get
      {
        if (this.vtPairs.FocusRow == null)
          return null;
        else
          return (SyncPair)this.vtPairs.FocusRow.Item;
      }
    }


    /// <summary>
    /// A cast of the tree's SelectedItem, which is null when no row is selected.
    /// </summary>
    private SyncPair SelectedPair
    {
      get { return (SyncPair)this.vtPairs.SelectedItem; }
      set { this.vtPairs.SelectedItem = value; }
    }


    /// <summary>
    /// Deferred: the tree's selection is read only as the result is enumerated.
    /// </summary>
    internal IEnumerable<SyncPair> GetSelectedPairs()
    {
      foreach (SyncPair pair in this.vtPairs.SelectedItems)
        yield return pair;
    }


    internal int SelectedPairsCount
    {
      get { return this.vtPairs.SelectedItems.Count; }
    }


    /// <summary>
    /// The single column draws the whole pair through DrawSyncPair.TreeTypeEditor as a preview. The
    /// preview spans the client width and is 96 pixels high, matching RowHeight in
    /// InitializeComponent, and text is hidden.
    /// </summary>
    private void vtPairs_GetCellData(object sender, Infralution.Controls.VirtualTree.GetCellDataEventArgs e)
    {
      var syncPair = (SyncPair)e.Row.Item;

      //Sync Pair
      if (e.Column == this.tcPair)
      {
        e.CellData.ShowPreview = true;
        e.CellData.DrawPreviewBorder = false;
        e.CellData.ShowText = false;
        e.CellData.TypeEditor = DrawSyncPair.TreeTypeEditor;
        e.CellData.PreviewSize = new Size(this.vtPairs.ClientRectangle.Width, 96);
        e.CellData.Value = syncPair;
        e.CellData.ToolTip = null;
      }
    }


    /// <summary>
    /// Only the root row gets children, so each pair is a leaf and the tree stays flat.
    /// </summary>
    private void vtPairs_GetChildren(object sender, Infralution.Controls.VirtualTree.GetChildrenEventArgs e)
    {
      if (e.Row.Level != 0)
        return;

      e.Children = this.SyncPairs;
    }


    private void vtPairs_GetRowData(object sender, Infralution.Controls.VirtualTree.GetRowDataEventArgs e)
    {
    }

    /// <summary>
    /// Publishes the selection for other views and OnSwitchedTo, then refreshes the menu state.
    /// </summary>
    private void vtPairs_SelectionChanged(object sender, EventArgs e)
    {
      MainForm.CurrentSyncPair = this.SelectedPair;

      this.SetOptions();
    }


    /// <summary>
    /// Like the other menu handlers, this ignores the click while AppStatus.Busy is set.
    /// </summary>
    private void miAddPair_Click(object sender, EventArgs e)
    {
      if (AppStatus.Busy)
        return;

      this.NewSyncPair(false);
    }


    private void miPairSettings_Click(object sender, EventArgs e)
    {
      if (AppStatus.Busy)
        return;

      this.EditSyncPair();
    }


    private void miCopyPair_Click(object sender, EventArgs e)
    {
      if (AppStatus.Busy)
        return;

      this.CopySyncPair();
    }


    private void miDeletePair_Click(object sender, EventArgs e)
    {
      if (AppStatus.Busy)
        return;

      this.DeleteSyncPair();
    }


    private void miSyncPlan_Click(object sender, EventArgs e)
    {
      if (AppStatus.Busy)
        return;

      this.MainForm.CreateSyncPlanSelected(false);
    }


    private void miSyncPlanCustom_Click(object sender, EventArgs e)
    {
      if (AppStatus.Busy)
        return;

      this.MainForm.CreateSyncPlanSelected(true);
    }


    private void miMoveTop_Click(object sender, EventArgs e)
    {
      if (AppStatus.Busy)
        return;

      var currentSyncPair = this.SelectedPair;
      this.SyncPairs.Remove(currentSyncPair);

      this.SyncPairs.Insert(0, currentSyncPair);
      RefreshDisplay();
    }


    /// <summary>
    /// The index is taken before removal, and removing the pair shifts later items left. With A,B,C
    /// and C selected (index 2), removal gives A,B, and inserting at 1 gives A,C,B.
    /// </summary>
    private void miMoveUp_Click(object sender, EventArgs e)
    {
      if (AppStatus.Busy)
        return;

      var currentSyncPair = this.SelectedPair;
      int index = this.SyncPairs.IndexOf(currentSyncPair);

      this.SyncPairs.Remove(currentSyncPair);

      this.SyncPairs.Insert(index - 1, currentSyncPair);
      RefreshDisplay();
    }


    /// <summary>
    /// With A,B,C and A selected (index 0), removal gives B,C, and inserting at 1 gives B,A,C.
    /// OnSetOptions keeps index below Count-1, so the insert stays in range.
    /// </summary>
    private void miMoveDown_Click(object sender, EventArgs e)
    {
      if (AppStatus.Busy)
        return;

      var currentSyncPair = this.SelectedPair;
      int index = this.SyncPairs.IndexOf(currentSyncPair);

      this.SyncPairs.Remove(currentSyncPair);

      this.SyncPairs.Insert(index + 1, currentSyncPair);
      RefreshDisplay();
    }


    private void miMoveBottom_Click(object sender, EventArgs e)
    {
      if (AppStatus.Busy)
        return;

      var currentSyncPair = this.SelectedPair;
      this.SyncPairs.Remove(currentSyncPair);

      this.SyncPairs.Add(currentSyncPair);
      RefreshDisplay();
    }


    private void lnkQuickStartGuide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      MainForm.ShowQuickStart();
    }


    /// <summary>
    /// The new state is the opposite of the menu's Checked value, which cmsMain_Opening sets from
    /// the selected pair. Every selected pair gets that one value. Under FreeLicense, the loop
    /// prompts and returns at the first selected pair whose index is above 0. Only pairs switched
    /// on are passed to CheckSyncPairs.
    /// </summary>
    private void miPairEnabled_Click(object sender, EventArgs e)
    {
      if (AppStatus.Busy)
        return;

      var free = TORTALIXLicense.FreeLicense;
      var changedPairs = new List<SyncPair>();
      foreach (var pair in this.GetSelectedPairs())
      {
        if (free && this.SyncPairs.IndexOf(pair) > 0)
        {
          FreeEditionPrompts.MutipleSyncPairs();
          return;
        }

        pair.Enabled = !this.miPairEnabled.Checked;
        if (pair.Enabled)
          changedPairs.Add(pair);
      }

      this.RefreshDisplay();

      if (changedPairs.Count > 0)
        this.MainForm.CheckSyncPairs(changedPairs.ToArray());
    }


    /// <summary>
    /// Syncs the check mark with the selected pair just before the menu shows; miPairEnabled_Click
    /// relies on this.
    /// </summary>
    private void cmsMain_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (this.SelectedPair != null)
        this.miPairEnabled.Checked = this.SelectedPair.Enabled;
    }


    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();

      base.Dispose(disposing);
    }


    /// <summary>
    /// Builds the controls. Names, texts and the font family come from Language.Text lookups, and
    /// the tree's RowHeight of 96 matches the preview height set in vtPairs_GetCellData.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.labHome = new TORTALIX.WinControls.AdvancedLabel();
      this.vtPairs = new TORTALIX.WinTree.AdvancedVirtualTree();
      this.tcPair = new Infralution.Controls.VirtualTree.Column();
      this.cmsMain = new TORTALIX.WinControls.AdvancedContextMenuStrip();
      this.miAddPair = new System.Windows.Forms.ToolStripMenuItem();
      this.miPairSettings = new System.Windows.Forms.ToolStripMenuItem();
      this.miCopyPair = new System.Windows.Forms.ToolStripMenuItem();
      this.miDeletePair = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
      this.miSyncPlan = new System.Windows.Forms.ToolStripMenuItem();
      this.miSyncPlanCustom = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
      this.miMovePair = new System.Windows.Forms.ToolStripMenuItem();
      this.miMoveTop = new System.Windows.Forms.ToolStripMenuItem();
      this.miMoveUp = new System.Windows.Forms.ToolStripMenuItem();
      this.miMoveDown = new System.Windows.Forms.ToolStripMenuItem();
      this.miMoveBottom = new System.Windows.Forms.ToolStripMenuItem();
      this.labDesc = new TORTALIX.WinControls.AdvancedLabel();
      this.lnkQuickStartGuide = new TORTALIX.WinControls.AdvancedLinkLabel();
      this.miPairEnabled = new System.Windows.Forms.ToolStripMenuItem();
      ((System.ComponentModel.ISupportInitialize)(this.vtPairs)).BeginInit();
      this.cmsMain.SuspendLayout();
      this.SuspendLayout();
      // 
      // labHome
      // 
      this.labHome.AutoSize = true;
      this.labHome.Font = new System.Drawing.Font(Language.Text(7338), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labHome.Location = new System.Drawing.Point(4, 9);
      this.labHome.Name = Language.Text(42928);
      this.labHome.Size = new System.Drawing.Size(49, 16);
      this.labHome.TabIndex = 1;
      this.labHome.Text = Language.Text(52756);
      // 
      // vtPairs
      // 
      this.vtPairs.AllowDrop = true;
      this.vtPairs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.vtPairs.AutoFitColumns = true;
      this.vtPairs.CanShowToolTip = false;
      this.vtPairs.Columns.Add(this.tcPair);
      this.vtPairs.ContextMenuStrip = this.cmsMain;
      this.vtPairs.Location = new System.Drawing.Point(4, 35);
      this.vtPairs.Name = Language.Text(18736);
      this.vtPairs.RowHeight = 96;
      this.vtPairs.ShowColumnHeaders = false;
      this.vtPairs.ShowRootRow = false;
      this.vtPairs.Size = new System.Drawing.Size(734, 327);
      this.vtPairs.StyleTemplate = Infralution.Controls.VirtualTree.StyleTemplate.Vista;
      this.vtPairs.TabIndex = 2;
      this.vtPairs.GetCellData += new Infralution.Controls.VirtualTree.GetCellDataHandler(this.vtPairs_GetCellData);
      this.vtPairs.ViewItem += new System.EventHandler(this.vtPairs_ViewItem);
      this.vtPairs.GetChildren += new Infralution.Controls.VirtualTree.GetChildrenHandler(this.vtPairs_GetChildren);
      this.vtPairs.SelectionChanged += new System.EventHandler(this.vtPairs_SelectionChanged);
      this.vtPairs.DeleteItem += new System.EventHandler(this.vtPairs_DeleteItem);
      this.vtPairs.GetRowData += new Infralution.Controls.VirtualTree.GetRowDataHandler(this.vtPairs_GetRowData);
      // 
      // tcPair
      // 
      this.tcPair.Caption = null;
      this.tcPair.Name = Language.Text(18754);
      this.tcPair.Width = 732;
      // 
      // cmsMain
      // 
      this.cmsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAddPair,
            this.miPairSettings,
            this.miCopyPair,
            this.miDeletePair,
            this.toolStripMenuItem1,
            this.miSyncPlan,
            this.miSyncPlanCustom,
            this.toolStripMenuItem2,
            this.miMovePair,
            this.miPairEnabled});
      this.cmsMain.Name = Language.Text(80652);
      this.cmsMain.Size = new System.Drawing.Size(256, 214);
      this.cmsMain.Opening += new System.ComponentModel.CancelEventHandler(this.cmsMain_Opening);
      // 
      // miAddPair
      // 
      this.miAddPair.Image = Properties.Resources.AddSyncPair32;
      this.miAddPair.Name = Language.Text(80670);
      this.miAddPair.Size = new System.Drawing.Size(255, 22);
      this.miAddPair.Text = Language.Text(80692);
      this.miAddPair.Click += new System.EventHandler(this.miAddPair_Click);
      // 
      // miPairSettings
      // 
      this.miPairSettings.Image = Properties.Resources.SyncPairSettngs32;
      this.miPairSettings.Name = Language.Text(80720);
      this.miPairSettings.Size = new System.Drawing.Size(255, 22);
      this.miPairSettings.Text = Language.Text(80752);
      this.miPairSettings.Click += new System.EventHandler(this.miPairSettings_Click);
      // 
      // miCopyPair
      // 
      this.miCopyPair.Name = Language.Text(80782);
      this.miCopyPair.Size = new System.Drawing.Size(255, 22);
      this.miCopyPair.Text = Language.Text(80806);
      this.miCopyPair.Click += new System.EventHandler(this.miCopyPair_Click);
      // 
      // miDeletePair
      // 
      this.miDeletePair.Image = Properties.Resources.Delete32;
      this.miDeletePair.Name = Language.Text(80828);
      this.miDeletePair.Size = new System.Drawing.Size(255, 22);
      this.miDeletePair.Text = Language.Text(80856);
      this.miDeletePair.Click += new System.EventHandler(this.miDeletePair_Click);
      // 
      // toolStripMenuItem1
      // 
      this.toolStripMenuItem1.Name = Language.Text(74350);
      this.toolStripMenuItem1.Size = new System.Drawing.Size(252, 6);
      // 
      // miSyncPlan
      // 
      this.miSyncPlan.Image = Properties.Resources.SyncPlan16;
      this.miSyncPlan.Name = Language.Text(80882);
      this.miSyncPlan.Size = new System.Drawing.Size(255, 22);
      this.miSyncPlan.Text = Language.Text(41746);
      this.miSyncPlan.Click += new System.EventHandler(this.miSyncPlan_Click);
      // 
      // miSyncPlanCustom
      // 
      this.miSyncPlanCustom.Image = Properties.Resources.SyncPlan16;
      this.miSyncPlanCustom.Name = Language.Text(80906);
      this.miSyncPlanCustom.Size = new System.Drawing.Size(255, 22);
      this.miSyncPlanCustom.Text = Language.Text(80942);
      this.miSyncPlanCustom.Click += new System.EventHandler(this.miSyncPlanCustom_Click);
      // 
      // toolStripMenuItem2
      // 
      this.toolStripMenuItem2.Name = Language.Text(74838);
      this.toolStripMenuItem2.Size = new System.Drawing.Size(252, 6);
      // 
      // miMovePair
      // 
      this.miMovePair.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miMoveTop,
            this.miMoveUp,
            this.miMoveDown,
            this.miMoveBottom});
      this.miMovePair.Name = Language.Text(81016);
      this.miMovePair.Size = new System.Drawing.Size(255, 22);
      this.miMovePair.Text = Language.Text(81040);
      // 
      // miMoveTop
      // 
      this.miMoveTop.Name = Language.Text(81062);
      this.miMoveTop.Size = new System.Drawing.Size(152, 22);
      this.miMoveTop.Text = Language.Text(81084);
      this.miMoveTop.Click += new System.EventHandler(this.miMoveTop_Click);
      // 
      // miMoveUp
      // 
      this.miMoveUp.Name = Language.Text(81094);
      this.miMoveUp.Size = new System.Drawing.Size(152, 22);
      this.miMoveUp.Text = Language.Text(81114);
      this.miMoveUp.Click += new System.EventHandler(this.miMoveUp_Click);
      // 
      // miMoveDown
      // 
      this.miMoveDown.Name = Language.Text(81122);
      this.miMoveDown.Size = new System.Drawing.Size(152, 22);
      this.miMoveDown.Text = Language.Text(81146);
      this.miMoveDown.Click += new System.EventHandler(this.miMoveDown_Click);
      // 
      // miMoveBottom
      // 
      this.miMoveBottom.Name = Language.Text(81158);
      this.miMoveBottom.Size = new System.Drawing.Size(152, 22);
      this.miMoveBottom.Text = Language.Text(81186);
      this.miMoveBottom.Click += new System.EventHandler(this.miMoveBottom_Click);
      // 
      // labDesc
      // 
      this.labDesc.AutoSize = true;
      this.labDesc.Font = new System.Drawing.Font(Language.Text(7338), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labDesc.ForeColor = System.Drawing.SystemColors.WindowText;
      this.labDesc.Location = new System.Drawing.Point(59, 9);
      this.labDesc.Name = Language.Text(42738);
      this.labDesc.Size = new System.Drawing.Size(302, 16);
      this.labDesc.TabIndex = 12;
      this.labDesc.Text = Language.Text(52650);
      // 
      // lnkQuickStartGuide
      // 
      this.lnkQuickStartGuide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lnkQuickStartGuide.AutoSize = true;
      this.lnkQuickStartGuide.Location = new System.Drawing.Point(651, 12);
      this.lnkQuickStartGuide.Name = Language.Text(54568);
      this.lnkQuickStartGuide.Size = new System.Drawing.Size(87, 13);
      this.lnkQuickStartGuide.TabIndex = 21;
      this.lnkQuickStartGuide.TabStop = true;
      this.lnkQuickStartGuide.Text = Language.Text(43330);
      this.lnkQuickStartGuide.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkQuickStartGuide_LinkClicked);
      // 
      // miPairEnabled
      // 
      this.miPairEnabled.Name = Language.Text(81202);
      this.miPairEnabled.Size = new System.Drawing.Size(255, 22);
      this.miPairEnabled.Text = Language.Text(81232);
      this.miPairEnabled.Click += new System.EventHandler(this.miPairEnabled_Click);
      // 
      // HomeForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.ClientSize = new System.Drawing.Size(742, 366);
      this.Controls.Add(this.lnkQuickStartGuide);
      this.Controls.Add(this.labDesc);
      this.Controls.Add(this.vtPairs);
      this.Controls.Add(this.labHome);
      this.Location = new System.Drawing.Point(0, 0);
      this.Name = Language.Text(81260);
      this.Text = Language.Text(81260);
      ((System.ComponentModel.ISupportInitialize)(this.vtPairs)).EndInit();
      this.cmsMain.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
