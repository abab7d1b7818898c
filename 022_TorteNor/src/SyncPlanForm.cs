/*
 * Shows the sync plan for one sync pair at a time and lets the user inspect and change what it
 * will do. Picking a pair in cmbPairs selects that pair's SyncTree from _SyncPlan, and InitDisplay
 * binds it to the hierarchical view (vtSyncTree); the flat view (vtSyncList) is built from the
 * same tree only when it is shown, and holds only items with an action. Both views are virtual
 * trees that pull cell text, parents and children through event handlers, and rows needing special
 * attention are drawn in red. The selection helpers walk the tree view's visible items against its
 * selection, and OnSetOptions turns their results into the enabled state of the context menu
 * items. Clear and RemovePairFromPlan tear the plan down, and OnSwitchedTo can start building a
 * plan when none exists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WinTree=Infralution.Controls.VirtualTree;
using Diff=TORTALIX.General.Diff;
using System.Drawing;
using LorneTor;

namespace TorteNor
{
  //=========================================================================
  /// <summary>
  /// Form to show a sync plan and allow the user to alter the way things are being synced
  /// </summary>
  //=========================================================================
  public partial class SyncPlanForm : SubForm
  {
    //===============================================================
    // Members ...
    LorneTor.SyncPlan _SyncPlan=null;
    /// <summary>
    /// Plan entry for the pair shown in the combo; InitDisplay looks it up again each time, and it
    /// is null when there is no plan or the pair is not in it.
    /// </summary>
    private SyncPlanPair _SyncPlanPair = null;
    /// <summary>
    /// Root of the tree for the pair chosen in cmbPairs; it is the tree view's data source and the
    /// source InitSyncList flattens.
    /// </summary>
    private SyncTree _SyncTree = null;
    /// <summary>
    /// Set only by Abort and read through the Aborted property; nothing in this form stops work
    /// when it is set.
    /// </summary>
    private bool _Aborted = false;
    private AbortReason _AbortReason = AbortReason.None;
    /// <summary>
    /// Together with _SyncRunInProgress, this makes ShowStatus leave the status bar alone, and
    /// makes Clear refuse to run.
    /// </summary>
    private bool _CreatePlanInProgress = false;
    private bool _SyncRunInProgress = false;
    /// <summary>
    /// When true, OnSwitchedTo neither builds nor quick starts a plan.
    /// </summary>
    private bool _SkipAutoCreatPlan = false;
    /// <summary>
    /// True while the hierarchical view is on screen; ShowTreeView and ShowListView flip it, and
    /// InitDisplay uses it to decide whether the flat list is rebuilt or dropped.
    /// </summary>
    private bool _ShowingTree = true;
    /// <summary>
    /// Re-entrancy guard for vtSyncTree_SortColumnChanged, which resets the sort column itself.
    /// </summary>
    private bool _IgnoreSortColumnChange = false;
    /// <summary>
    /// Flat list bound to vtSyncList; null means it has not been built for the pair now shown.
    /// </summary>
    private List<SyncTree> _ListFiles = null;
    private string _StartPath="";
    private SyncLogic _CustomSyncLogic = null;
    private String[] _SelectedFiles = null;
    private TORTALIX.General.BackgroundProcess _CreatePlanProcess=null;
    private TORTALIX.General.BackgroundProcess _SyncRunProcess=null;
    SyncRunner _SyncRunner = null;
    /// <summary>
    /// Find settings kept between searches: kind of find, text, case and regular expression
    /// options, what a find does next, which side and whether directories are matched.
    /// </summary>
    private bool _MultipleStats=true;
    private FindType _LastFindType = FindType.None;
    private string _LastFindText = "";
    private bool _LastFindIgnoreCase = true;
    private bool _LastFindUseRegularExpressions = false;
    private FindAction _FindAction = FindAction.NextThisSyncPair;
    private Side _FindSide = Side.None;
    private bool? _FindDirectory = null;

    /// <summary>
    /// Tooltip state for the flat list; the constructor starts it off with no tooltip and empty
    /// text.
    /// </summary>
    private bool _ShowListToolTip;
    private string _ListToolTipTitle;
    private string _ListToolTipText;

    //===============================================================
    // Controls ...
    private System.ComponentModel.IContainer components;
    private SyncPairsComboBox cmbPairs;
    private SyncDisplayTree vtSyncTree;
    private WinTree.Column tcName;
    private WinTree.Column tcLeftModified;
    private WinTree.Column tcModifiedSign;
    private WinTree.Column tcRightModified;
    private WinTree.Column tcLeftSize;
    private WinTree.Column tcSizeSign;
    private WinTree.Column tcRightSize;
    private WinTree.Column tcAction;
    private TORTALIX.WinControls.AdvancedLabel labSyncPlan;
    private TORTALIX.WinControls.AdvancedLabel labDesc;
    private SyncDisplayTree vtSyncList;
    private WinTree.Column tcListName;
    private WinTree.Column tcListAction;
    private WinTree.Column tcListLeftModified;
    private WinTree.Column tcListModifiedSign;
    private WinTree.Column tcListRightModified;
    private WinTree.Column tcListLeftSize;
    private WinTree.Column tcListSizeSign;
    private WinTree.Column tcListRightSize;
    private WinTree.Column tcListPath;
    private WinTree.Column tcListExt;
    private DevComponents.DotNetBar.PanelEx panelTotalStats;
    private DevComponents.DotNetBar.PanelEx panelStats;
    private TORTALIX.WinControls.AdvancedLabel labPlanTotals;
    private TORTALIX.WinControls.AdvancedLabel labSyncPairTotals;
    private TORTALIX.WinControls.AdvancedPictureBox pbStatsRight;
    private TORTALIX.WinControls.AdvancedLabel labStatsTotalSize;
    private TORTALIX.WinControls.AdvancedLabel labStatsTotal;
    private TORTALIX.WinControls.AdvancedLabel labStatsRight;
    private DevComponents.DotNetBar.SuperTooltip sttStats;
    private TORTALIX.WinControls.AdvancedLabel labStatsLeft;
    private TORTALIX.WinControls.AdvancedPictureBox pbStatsLeft;
    private TORTALIX.WinControls.AdvancedLabel labStatsDelete;
    private TORTALIX.WinControls.AdvancedPictureBox pbStatsDelete;
    private TORTALIX.WinControls.AdvancedLabel labStatsBoth;
    private TORTALIX.WinControls.AdvancedPictureBox pbStatsBoth;
    private TORTALIX.WinControls.AdvancedLabel labTotalStatsBoth;
    private TORTALIX.WinControls.AdvancedPictureBox pbTotalStatsBoth;
    private TORTALIX.WinControls.AdvancedLabel labTotalStatsDelete;
    private TORTALIX.WinControls.AdvancedPictureBox pbTotalStatsDelete;
    private TORTALIX.WinControls.AdvancedLabel labTotalStatsLeft;
    private TORTALIX.WinControls.AdvancedPictureBox pbTotalStatsLeft;
    private TORTALIX.WinControls.AdvancedLabel labTotalStatsTotalSize;
    private TORTALIX.WinControls.AdvancedLabel labTotalStatsTotal;
    private TORTALIX.WinControls.AdvancedLabel labTotalStatsRight;
    private TORTALIX.WinControls.AdvancedPictureBox pbTotalStatsRight;
    private TORTALIX.WinControls.AdvancedPictureBox pbLeftSpace;
    private TORTALIX.WinControls.AdvancedLabel labLeftSpace;
    private TORTALIX.WinControls.AdvancedPictureBox pbRightSpace;
    private TORTALIX.WinControls.AdvancedLabel labRightSpace;
    private WinTree.Column tcErrorMessage;
    private WinTree.Column tcListErrorMessage;
    private TORTALIX.WinControls.AdvancedContextMenuStrip cmsMain;
    private ToolStripMenuItem miInfo;
    private ToolStripMenuItem miDiff;
    private ToolStripMenuItem miExplore;
    private ToolStripMenuItem miOpen;
    private ToolStripSeparator toolStripMenuItem1;
    private ToolStripMenuItem miTransferDirection;
    private ToolStripMenuItem miMarkForDeletion;
    private ToolStripMenuItem miRemove;
    private ToolStripMenuItem miRemovePermanently;
    private ToolStripSeparator toolStripMenuItem2;
    private ToolStripMenuItem miSyncSelected;
    private DevComponents.DotNetBar.SuperTooltip sttList;
    private ToolStripMenuItem miStampAsEqual;
    private WinTree.Column tcArchive;
    private WinTree.Column tcListArchive;
    private ToolStripSeparator toolStripMenuItem3;
    private ToolStripMenuItem miCopyPath;
    private ToolStripMenuItem miCopyAlt;
    private TORTALIX.WinControls.AdvancedLinkLabel lnkQuickStartGuide;
    private ToolStripMenuItem miMoveItem;
    private ToolStripMenuItem miOpenApp;
    private ToolStripMenuItem miOpenText;
    private ToolStripSeparator toolStripMenuItem4;
    private ToolStripMenuItem miConfirmSpecialAttention;
    //===============================================================
    public SyncPlanForm()
    {
      // The tooltip fields are reset before InitializeComponent builds the controls.
      _ShowListToolTip = false;
      _ListToolTipTitle = "";
      _ListToolTipText = "";
      InitializeComponent();
      // Even rows of both views get a light background so alternate rows stand apart.
      vtSyncTree.RowEvenStyle.BackColor = Color.WhiteSmoke;
      vtSyncList.RowEvenStyle.BackColor = Color.WhiteSmoke;
      // The flat list is placed exactly over the tree, so the two views swap in place by toggling
      // Visible.
      vtSyncList.Location = vtSyncTree.Location;
      vtSyncList.Size = vtSyncTree.Size;
      // The expand and collapse glyphs come from bitmap resources, which are turned into icons
      // through a native icon handle.
      vtSyncTree.ExpandIcon = System.Drawing.Icon.FromHandle(
        TorteNor.Properties.Resources.TreeExpandVista16.GetHicon());
      vtSyncTree.CollapseIcon = System.Drawing.Icon.FromHandle(
        TorteNor.Properties.Resources.TreeCollapseVista16.GetHicon());
      // The pair combo's gradient uses the tree's selected row colour.
      cmbPairs.GradientEndColor = vtSyncTree.RowSelectedStyle.GradientColor;
    }

    //===============================================================
    // Properties ...

    //---------------------------------------------------------------
    private SyncProject Project { get { return MainForm.Project; } }

    //---------------------------------------------------------------
    private SyncPairs SyncPairs { get { return Project.SyncPairs; } }

    //---------------------------------------------------------------
    private LorneTor.SyncPair SyncPair
    {
      // The current pair is whatever the combo shows; every column lookup that needs
      // PrimaryFileNameSide goes through this property.
      get { return cmbPairs.SelectedSyncPair; }
      set { cmbPairs.SelectedSyncPair = value; }
    }    
    
    //---------------------------------------------------------------
    // Event handlers ...

    //---------------------------------------------------------------
    private void cmbPairs_SelectedIndexChanged(object sender, EventArgs e)
    {
      // With no plan there is nothing to map the combo index to, so the tree is left as it is.
      if (_SyncPlan == null)
      {
        return;
      }
      // A selected index of -1 (nothing picked), like an index beyond the plan's pairs, leaves the
      // tree empty.
      if ((cmbPairs.SelectedIndex >= 0) && (_SyncPlan.Pairs.Count > cmbPairs.SelectedIndex))
      {
        // The combo index is used directly as an index into _SyncPlan.Pairs, so this relies on the
        // combo listing pairs in the same order as the plan.
        _SyncTree = _SyncPlan.Pairs[cmbPairs.SelectedIndex].SyncTree;
      }
      else
      {
        _SyncTree = null;
      }
      // InitDisplay resolves the plan pair again, rebinds the tree and refreshes the stats for the
      // new selection.
      InitDisplay();
    }
    //---------------------------------------------------------------
    protected override void OnSetOptions()
    {
      base.OnSetOptions();
      // Diff needs at least one selected row, and the row the tree reports as selected must be a
      // file that exists on both sides.
      miDiff.Enabled = HaveSelectedFiles &&
        SelectedFile.Value.Item.File &&
        SelectedFile.Value.Item.HasBoth;
      // Opening in an application works for any selected item, files or folders, but opening as
      // text only works for files.
      miOpenApp.Enabled = SelectedFile != null;
      miOpenText.Enabled = SelectedFile != null && SelectedFile.Value.Item.File;
      // Chained assignment: info, explore and both copy items share the same rule, which is that
      // something is selected.
      miInfo.Enabled = miExplore.Enabled = miCopyPath.Enabled = miCopyAlt.Enabled =
        HaveSelectedFiles;
      miRemove.Enabled = miRemovePermanently.Enabled =
        HaveSelectedFiles;
      // The rules below each use one of the Have... properties, and each of them walks the visible
      // rows against the selection.
      miConfirmSpecialAttention.Enabled = HaveSelectedFilesWithSpecialAttention;
      miMarkForDeletion.Enabled = HaveSelectedFilesWithAction;
      miMoveItem.Enabled = HaveSelectedFilesWithAction;
      miTransferDirection.Enabled = HaveSelectedFilesCanSetDirection;
      miStampAsEqual.Enabled = HaveSelectedFilesCanStampEqual;
      // Syncing the selection also needs the project to allow syncing at all.
      miSyncSelected.Enabled = HaveSelectedFilesWithAction && !Project.NoSync;
    }

    //---------------------------------------------------------------
    public bool Aborted { get { return (_Aborted); } }
    //---------------------------------------------------------------
    public AbortReason AbortReason { get { return (_AbortReason); } }
    //---------------------------------------------------------------
    internal void Abort()
    {
      // Only records the request.
      _Aborted = true;
    }

    //---------------------------------------------------------------
    internal bool CreatePlanInProgress { get { return (_CreatePlanInProgress); } }
    //---------------------------------------------------------------
    internal bool SyncRunInProgress { get { return (_SyncRunInProgress); } }

    //---------------------------------------------------------------
    public bool SkipAutoCreatPlan { get { return (_SkipAutoCreatPlan); } set { _SkipAutoCreatPlan = value; } }
    //---------------------------------------------------------------
    protected override void OnSwitchedTo()
    {
      base.OnSwitchedTo();
      // Auto quick start runs only when no plan is being built and the caller has not asked to
      // skip it.
      if (!CreatePlanInProgress && !SkipAutoCreatPlan)
      {
        // Not creating a plan and do not want to SKIP auto plan creation,
        // so probably quick start via the explorer ...
        if (_SyncPlan == null)
        {
          // No plan yet: a plan is built for every pair in the returned array, and an empty array
          // means nothing is started.
          SyncPair[] SyncPairArray = Project.SyncPairs.ToArray(true);
          if (SyncPairArray.Length > 0)
          {
            // No plan, but we have pairs and we are not going to do anything else,
            // so create the plan. Basically, a full demand driven app start...
            TORTALIX.WinControls.Prompt.Info("Quick starting the plan..." + System.Environment.NewLine +
                                        System.Environment.NewLine +
                                        "Close the window in a second for normal startup.", true);
            CreatePlan(SyncPairArray, "",
                       true,
                       DetectInfectionAction.Warn,
                       null, null);
          }
        }
        else
        {
          // Plan exists, so Quick Start using it ...
          MainForm.QuickStartSyncPlan();
        }                       
      }
      // Focus goes to whichever of the two views is visible.
      if (_ShowingTree) vtSyncTree.Focus(); else vtSyncList.Focus();
    }
    //---------------------------------------------------------------
    protected override void OnAnimate()
    {
      // Each animation tick repaints the pair combo.
      cmbPairs.Invalidate();
    }

    //---------------------------------------------------------------
    public override void ShowStatus()
    {
      base.ShowStatus();
      // During plan creation or a sync run the status line belongs to that work, so the selected
      // path is not written over it.
      if (CreatePlanInProgress) return;
      if (SyncRunInProgress) return;
      ShowSelectedPath();
    }
    //---------------------------------------------------------------
    internal void RemovePairFromPlan(SyncPair SyncPair)
    {
      // Removing a pair is a no-op when there is no plan or the pair is not part of it.
      if (_SyncPlan == null)
      {
        return;
      }
      SyncPlanPair SPP = _SyncPlan.GetPlanPair(SyncPair);
      if (SPP == null)
      {
        return;
      }
      // The plan entry is removed first, so the pair count checked next already leaves this pair
      // out.
      _SyncPlan.Pairs.Remove(SPP);
      if (_SyncPlan.Pairs.Count == 0)
      {
        // Removing the last pair empties the whole form; otherwise only the combo entry goes and
        // the rest of the display stays as it is.
        Clear();
      }
      else
      {
        cmbPairs.RemoveSyncPair(SyncPair);
      }
    }

    //---------------------------------------------------------------
    //---------------------------------------------------------------
    public override void Clear()
    {
      // base.Clear runs before the in-progress check, so if a plan is being built the exception
      // comes after the base class has already cleared its part.
      base.Clear();
      if (CreatePlanInProgress)
        throw new Exception("Can not clear plan while It is being generated.");
      // Plan, plan pair, tree and flat list are all dropped and both views unbound, so nothing
      // points at the old plan's items.
      _SyncPlan = null;
      _SyncPlanPair = null;
      _SyncTree = null;
      vtSyncTree.DataSource = null;
      _ListFiles = null;
      vtSyncList.DataSource = null;
      cmbPairs.SyncPairs = null;
      // Stats are redrawn for the now-empty state before the working snapshot is released.
      ShowStats();
      SyncProjectStore.FinishWithWorkingSnapshot();
    }
    //---------------------------------------------------------------
    internal void ShowTreeView()
    {
      // Selection is not copied back from the list when the tree view returns, so the tree keeps
      // the selection it had before.
      if (_ShowingTree) return;
      _ShowingTree = true;
      vtSyncTree.Visible = true;
      vtSyncList.Visible = false;
      vtSyncTree.Focus();
    }    
    //---------------------------------------------------------------
    internal void ShowListView()
    {
      if (!_ShowingTree) return;
      // The flat list is built lazily when the list view is shown without one (the first time, or
      // after InitDisplay dropped it for another pair in the tree view). Once built, a
      // non-null _ListFiles is what makes RefreshPlanDisplay and GetSelectedFilesWithAction treat
      // the list as active.
      if (_ListFiles == null) InitSyncList();
      _ShowingTree = false;
      vtSyncTree.Visible = false;
      vtSyncList.Visible = true;
      // The tree's selection is carried over to the list so the same items stay selected after the
      // switch.
      vtSyncList.SelectedItems = vtSyncTree.SelectedItems;
      vtSyncList.Focus();
    }

    //---------------------------------------------------------------
    public override void InitDisplay()
    {
      // The base class initialises its part first; the plan pair is then resolved for the pair
      // selected in the combo.
      base.InitDisplay();
      if (_SyncPlan == null)
      {
        _SyncPlanPair = null;
      }
      else
      {
        // Finding the pair in the plan marks that pair as viewed.
        _SyncPlanPair = _SyncPlan.GetPlanPair(SyncPair);
        if (_SyncPlanPair != null)
          _SyncPlanPair.Viewed = true;
      }
      // The tree is always rebound, even when the list view is the one on screen, because the
      // selection helpers read the tree.
      InitSyncTree();
      // The list is only rebuilt when it is the view on screen; otherwise it is dropped, so
      // ShowListView rebuilds it because _ListFiles is null.
      if (!_ShowingTree) InitSyncList(); else _ListFiles = null;
      // Stats are shown after focus is set, so they reflect the pair just loaded.
      if (_ShowingTree) vtSyncTree.Focus(); else vtSyncList.Focus();
      ShowStats();
    }
    //---------------------------------------------------------------
    private void InitSyncTree()
    {
      // BusyOn and BusyOff sit in try/finally, so the busy state is cleared even if binding or
      // expanding throws.
      TORTALIX.General.AppStatus.BusyOn("Loading plan display...");
      try
      {
        // The primary side is set before the data source so the first rows are drawn with the
        // right names; with no pair the previous side is kept.
        if (SyncPair != null) vtSyncTree.PrimarySide = SyncPair.PrimaryFileNameSide;
        // Binding null empties the view; only a real tree gets its rows expanded.
        vtSyncTree.DataSource = _SyncTree;
        if (_SyncTree != null)
        {
          vtSyncTree.RootRow.ExpandChildren(true);
        }
      }
      finally
      {
        TORTALIX.General.AppStatus.BusyOff();
      }
      // Menu states are set after the busy state ends, from the newly bound rows.
      SetOptions();
    }

    //---------------------------------------------------------------
    private void RefreshPlanDisplay()
    {
      // Rows are redrawn in place, not rebuilt, so items added to or removed from the plan are not
      // reflected in the flat list's membership.
      vtSyncTree.UpdateRows();
      if (_ListFiles != null)
      {
        // The flat list is only refreshed when it exists.
        vtSyncList.UpdateRows();
      }
      ShowStats();
      SetOptions();
    }

    //---------------------------------------------------------------
    // Selected file(s) ...
    private SyncTree FocusedFile
    {
      get
      {
        // The row with keyboard focus, which can differ from the selected row; null when no row is
        // focused.
        if (vtSyncTree.FocusRow == null) return (null);
        return ((SyncTree)vtSyncTree.FocusRow.Item);
      }
    }
    
    //---------------------------------------------------------------
    internal SyncTree SelectedFile
    {
      // Null when nothing is selected; with several rows selected it is the one item the control
      // reports.
      get { return ((SyncTree)vtSyncTree.SelectedItem); }
      set { vtSyncTree.SelectedItem = value; }
    }

    //---------------------------------------------------------------
    internal IEnumerable<SyncTree> GetSelectedFiles()
    {
      // Items are yielded lazily straight from the live selection, so changing the selection while
      // a caller is still enumerating changes what it sees.
      for (int I = 0; I < vtSyncTree.SelectedItems.Count; ++I)
      {
        // The cast assumes the control's SelectedItems holds SyncTree items; anything else throws
        // an InvalidCastException on the first item.
        yield return ((SyncTree)vtSyncTree.SelectedItems[I]);
      }
    }
    
    //---------------------------------------------------------------
    internal int SelectedFilesCount
    {
      get
      {
        int cnt = 0;
        // Counts by walking the whole enumeration; there is no cached total.
        foreach (SyncTree ST in GetSelectedFiles())
        {
          cnt++;
        }
        return (cnt);
      }
    }
    //---------------------------------------------------------------
    internal IEnumerable<SyncTree> GetSelectedFilesInOrder(bool IncludeChildren)
    {
      // Walks visible rows and, for each, scans the whole selection, so the result follows display
      // order rather than selection order. Example: rows A, B, C shown and C then A selected gives
      // A, then C. A selected item that is not among the visible items is never returned.
      foreach (SyncTree ST in vtSyncTree.VisibleItems(IncludeChildren))
      {
        foreach (SyncTree SelST in GetSelectedFiles())
        {
          if (ST == SelST)
          {
            yield return (ST);
          }
        }
      }
    }

    //---------------------------------------------------------------
    internal IEnumerable<SyncTree> GetSelectedFilesWithAction(bool IncludeChildren)
    {
      // With no flat list built yet, selected rows are walked in visible tree order and items
      // whose action is None are dropped. Once a list exists, every selected item is
      // returned with no action filter and in selection order, so callers get different sets
      // depending on whether the flat view was opened for the pair shown.
      if (_ListFiles == null)
      {
        // Same visible-row by selection scan as GetSelectedFilesInOrder, with rows whose action is
        // None dropped.
        foreach (SyncTree ST in vtSyncTree.VisibleItems(IncludeChildren))
        {
          foreach (SyncTree SelST in GetSelectedFiles())
          {
            if (ST == SelST)
            {
              if (ST.Value.Action != SyncActionType.None)
              {
                yield return (ST);
              }
            }
          }
        }
      }
      else
      {
        // With a list display, we do not need all the leading stuff ..
        foreach (SyncTree ST in GetSelectedFiles())
        {
          // Items are still read from the tree view's selection, only without the order and action
          // filtering.
          yield return (ST);
        }
      }
    }

    //---------------------------------------------------------------
    internal IEnumerable<SyncTree> GetSelectedFilesWithSpecialAttention(bool IncludeChildren)
    {
      // Same scan again, keeping only rows flagged for special attention; this feeds the confirm
      // special attention menu item.
      foreach (SyncTree ST in vtSyncTree.VisibleItems(IncludeChildren))
      {
        foreach (SyncTree SelST in GetSelectedFiles())
        {
          if (ST == SelST)
          {
            if (ST.Value.SpecialAttention)
            {
              yield return (ST);
            }
          }
        }
      }
    }

    //---------------------------------------------------------------
    
    //---------------------------------------------------------------
    /// <summary>
    /// Direction defaults to Swap, which is what HaveSelectedFilesCanSetDirection uses to enable
    /// the menu item. LeftToRight and RightToLeft yield only items with an action, not already
    /// copying that way, and where either side can update direction (items on both sides); Swap
    /// yields any item with an action. Each 'continue' skips just that selected item and moves on
    /// to the next one.
    /// </summary>
    internal IEnumerable<SyncTree> GetSelectedFilesCanSetDirection(ChangeDirectionType Direction=ChangeDirectionType.Swap)
    {
      // Every visible row, children included, is checked. A break after a yield only leaves the
      // switch, so the inner loop goes on comparing the remaining selected items against the same
      // row.
      foreach (SyncTree ThisTree in vtSyncTree.VisibleItems(true))
      {
        foreach (SyncTree SelST in GetSelectedFiles())
        {
          if (ThisTree == SelST)
          {
            switch (Direction)
            {
              case ChangeDirectionType.LeftToRight:
                // Example: an item already copying right to left that has files on both sides
                // qualifies for LeftToRight; an item already copying left to right, or one with no
                // action, does not.
                if ((ThisTree.Value.Action != SyncActionType.CopyLeftToRight) &&
                    (ThisTree.Value.Action != SyncActionType.None) &&
                    ThisTree.Value.Item.EitherSideCanUpdateDirection())
                {
                  yield return (ThisTree);
                  break;
                }
                else continue;
              case ChangeDirectionType.RightToLeft:
                if ((ThisTree.Value.Action != SyncActionType.CopyRightToLeft) &&
                    (ThisTree.Value.Action != SyncActionType.None) &&
                    ThisTree.Value.Item.EitherSideCanUpdateDirection())
                {
                  yield return (ThisTree);
                  break;
                }
                else continue;
              case ChangeDirectionType.Swap:
                if (ThisTree.Value.Action != SyncActionType.None)
                {
                  yield return (ThisTree);
                  break;
                }
                else continue;
            }
          }
        }
      }
    }
    //---------------------------------------------------------------
    internal IEnumerable<SyncTree> GetSelectedFilesCanStampEqual()
    {
      foreach (SyncTree ThisTree in vtSyncTree.VisibleItems(true))
      {
        foreach (SyncTree SelST in GetSelectedFiles())
        {
          if (ThisTree == SelST)
          {
            // Only items whose two sides have different last write times can be stamped as equal;
            // a result of 0 means the times already match.
            if (ThisTree.Value.Item.CompareLastWriteTime() != 0)
            {
              yield return (ThisTree);
            }
          }
        }
      }
    }

    //---------------------------------------------------------------
    internal bool HaveFilesToSync
    {
      get
      {
        // With no plan there is nothing to sync; otherwise the plan's own item total decides.
        if (_SyncPlan == null)
        {
          return (false);
        }
        else
        {
          return (_SyncPlan.TotalItems > 0);
        }
      }
    }

    //---------------------------------------------------------------
    internal bool HaveSelectedFiles
    {
      get
      {
        // Returns on the first item, so the enumeration stops as soon as one selected item exists.
        foreach (SyncTree ST in GetSelectedFiles())
        {
          return (true);
        }
        return (false);
      }
    }
    //---------------------------------------------------------------
    internal bool HaveSelectedFilesWithAction
    {
      get
      {
        // Stops at the first match, but finding it can still mean scanning many visible rows
        // against the selection.
        foreach (SyncTree ST in GetSelectedFilesWithAction(true))
        {
          return (true);
        }
        return (false);
      }
    }
    //---------------------------------------------------------------
    internal bool HaveSelectedFilesWithSpecialAttention
    {
      get
      {
        foreach (SyncTree ST in GetSelectedFilesWithSpecialAttention(true))
        {
          return (true);
        }
        return (false);
      }
    }
    //---------------------------------------------------------------
    internal bool HaveSelectedFilesCanSetDirection
    {
      get
      {
        // Uses the default Swap rule, so the direction menu is enabled when any selected item has
        // an action, even if a fixed left or right direction would apply to none of them.
        foreach (SyncTree ST in GetSelectedFilesCanSetDirection())
        {
          return (true);
        }
        return (false);
      }
    }
    //---------------------------------------------------------------
    internal bool HaveSelectedFilesCanStampEqual
    {
      get
      {
        // True as soon as one selected item has differing last write times.
        foreach (SyncTree ST in GetSelectedFilesCanStampEqual())
        {
          return (true);
        }
        return (false);
      }
    }

    //---------------------------------------------------------------
    private string SelectedLeftFileName { get { return (SelectedFile.LeftPath()); } }
    /// <summary>
    /// Like SelectedLeftFileName, this needs a selected item; with none, SelectedFile is null.
    /// </summary>
    private string SelectedRightFileName { get { return (SelectedFile.RightPath()); } }
    private string SelectedPrimaryFileName
    {
      get
      {
        // Picks the left or right full path by the pair's primary side, and throws for any other
        // side value.
        switch (SyncPair.PrimaryFileNameSide)
        {
          case Side.Left:
            return (SelectedLeftFileName);
          case Side.Right:
            return (SelectedRightFileName);
          default:
            throw new Exception("Internal Error. Primary filename side is not set.");
        }
      }
    }
    
    public string SelectedCombinedPath
    {
      get
      {
        // Formats the selected item's path with CombinedPath and needs a selection.
        return CombinedPath(SelectedFile);
      }
    }

    private string CombinedPath(SyncTree File)
    {
      // Relative path on the primary side. Example: "Docs\a.txt" becomes "<project> \Docs\a.txt",
      // and an empty path, as for the root, becomes just "<project>".
      string Path = File.FilePath(SyncPair.PrimaryFileNameSide, false);
      if (Path == "") Path = "<project>";
      else
        Path = "<project> \\" + Path;
      return Path;
    }

    //---------------------------------------------------------------
    private void vtSyncTree_GetCellData(object sender, WinTree.GetCellDataEventArgs e)
    {
      // Called for each visible cell; the column is matched by reference against the designer
      // columns, and a column that matches none keeps whatever value the control already has.
      SyncTree ST = (SyncTree)e.Row.Item;
      if (e.Column == tcName)
      {
        e.CellData.Value = ST.Value.Item.GetFileName(SyncPair.PrimaryFileNameSide);
      }
      else if (e.Column == tcAction)
      {
        e.CellData.Value = ST.Value.Action;
        // Action and archive cells always show their tooltip, not only when the text is cut off.
        e.CellData.AlwaysDisplayToolTip = true;
      }
      else if (e.Column == tcLeftModified)
      {
        e.CellData.Value = ST.Value.Item.LeftLastWriteTimeLocalDisplay;
      }
      else if (e.Column == tcModifiedSign)
      {
        e.CellData.Value = ST.Value.Item.LastWriteTimeSign;
      }
      else if (e.Column == tcRightModified)
      {
        e.CellData.Value = ST.Value.Item.RightLastWriteTimeLocalDisplay;
      }
      else if (e.Column == tcLeftSize)
      {
        e.CellData.Value = ST.Value.Item.LeftSizeDisplay;
      }
      else if (e.Column == tcSizeSign)
      {
        e.CellData.Value = ST.Value.Item.SizeSign;
      }
      else if (e.Column == tcRightSize)
      {
        e.CellData.Value = ST.Value.Item.RightSizeDisplay;
      }
      else if (e.Column == tcArchive)
      {
        e.CellData.Value = ST.Value.Archive;
        e.CellData.AlwaysDisplayToolTip = true;
      }
      else if (e.Column == tcErrorMessage)
      {
        e.CellData.Value = ST.Value.ErrorMessage;
      }
      // The red text for special attention applies to every column of the row, not only the column
      // filled in above.
      if (ST.Value.SpecialAttention)
      {
        {
          // Bit weird in behaviour, but the error text appears to initially
          // have the style of ODD and earlier it insisted on EVEN, so we need
          // to set both the odd and even style...
          //
          // The way to change a style without touching any of the others means
          // doing it by hand of course.
          //
          Infralution.Controls.Style ST2 = new Infralution.Controls.Style(e.CellData.EvenStyle);
          ST2.ForeColor = System.Drawing.Color.Red;
          e.CellData.EvenStyle = ST2;
          Infralution.Controls.Style ST3 = new Infralution.Controls.Style(e.CellData.OddStyle);
          ST3.ForeColor = System.Drawing.Color.Red;
          e.CellData.OddStyle = ST3;
        }
      }
    }

    //---------------------------------------------------------------
    private void vtSyncTree_GetParent(object sender, WinTree.GetParentEventArgs e)
    {
      // The virtual tree asks for each item's parent and children on demand; the answers come
      // straight from the SyncTree links, so the view always reflects the plan's structure.
      SyncTree ST = (SyncTree)e.Item;
      e.Parent = ST.Parent;
    }

    //---------------------------------------------------------------
    private void vtSyncTree_GetChildren(object sender, WinTree.GetChildrenEventArgs e)
    {
      SyncTree ST = (SyncTree)e.Row.Item;
      e.Children = ST.Children;
    }

    //---------------------------------------------------------------
    private void vtSyncTree_GetRowData(object sender, WinTree.GetRowDataEventArgs e)
    {
    }
    //---------------------------------------------------------------
    //---------------------------------------------------------------
    private void ShowSelectedPath()
    {
      // Adds up the primary side size of each selected item. Example: three items of 100, 200 and
      // 0 bytes give a count of 3 and a size of 300 bytes, formatted by BytesToDispStr.
      int Count = 0;
      long TotSize = 0;
      foreach (SyncTree ST_Sel in GetSelectedFiles())
      {
        Count++;
        TotSize += ST_Sel.Value.PrimarySize;
      }
      if (Count == 0)
      {
        // Nothing selected clears the status line.
        MainForm.SetStatusMessage("");
      }
      else if (Count == 1)
      {
        // A single selection shows its relative path on the primary side, read through
        // SelectedFile.
        MainForm.SetStatusMessage(SelectedFile.FilePath(SyncPair.PrimaryFileNameSide, false));
      }
      else
      {
        MainForm.SetStatusMessage(Count.ToString() + " files and/or items are selected. Size: " + TORTALIX.General.FileTools.BytesToDispStr(TotSize));
      }
    }
    //---------------------------------------------------------------
    //---------------------------------------------------------------
    //---------------------------------------------------------------
    
    //---------------------------------------------------------------
    private void vtSyncTree_SelectionChanged(object sender, EventArgs e)
    {
      // Every selection change re-evaluates all menu states, and each of those rules walks the
      // visible rows.
      SetOptions();
    }
    //---------------------------------------------------------------

    //---------------------------------------------------------------
    private void DeleteDisplayedFile(SyncTree File)
    {
      // If the item being removed is the selected one, its parent is remembered so it can be
      // selected once the item is gone.
      SyncTree ST_Select = null;
      if (File == SelectedFile)
      {
        ST_Select = (SyncTree)SelectedFile.Parent;
      }
      // The item is deleted first, and the parent is selected only afterwards.
      File.Delete(false);
      if (ST_Select != null)
      {
        SelectedFile = ST_Select;
      }
      // Rows, stats and menu states are refreshed after the delete.
      RefreshPlanDisplay();
    }
    //---------------------------------------------------------------
    private void DeleteDisplayedFile()
    {
      // Deletes the selected item and needs one to be selected.
      DeleteDisplayedFile(SelectedFile);
    }

    //---------------------------------------------------------------
    // Typing an item name incrementally ...
    private void vtSyncTree_IncrementalSearch(object Sender, TORTALIX.WinTree.AdvancedVirtualTreeIncrementalSearchEventArgs e)
    {
      // The search starts from the focused row; with no focused row nothing is searched.
      SyncTree ST_Curr = FocusedFile;
      if (ST_Curr == null)
      {
        return;
      }
      // A one character search moves past the current row, so typing the same letter again goes to
      // the next match; longer text checks the current row first. Example: focused on "apple",
      // typing "a" starts at the next row, while "ap" matches "apple" itself.
      if ((ST_Curr == vtSyncTree.RootItem) || (e.SearchText.Length == 1))
      {
        // Move on when we have a one character search string, or when
        // we are at root (pointless if still at root!) ...
        ST_Curr = NextExpandedFile(ST_Curr);
      }
      if (ST_Curr == null)
      {
        return;
      }
      SyncTree ST_Iter = ST_Curr;
      do
      {
        // Names are lower-cased before the prefix test, while the search text is used as given.
        if (ST_Iter.Value.Item.GetFileName(this.SyncPair.PrimaryFileNameSide).ToLower().StartsWith(e.SearchText))
        {
          e.FoundItem = ST_Iter;
          break;
        }
        ST_Iter = NextExpandedFile(ST_Iter);
      } while ((ST_Iter != ST_Curr) && (ST_Iter != null));
    }
    //---------------------------------------------------------------
    private void vtSyncTree_SortColumnChanged(object sender, EventArgs e)
    {
      // Resetting SortColumn below can raise this event again; the flag makes that nested call
      // return at once.
      if (_IgnoreSortColumnChange) return;
      _IgnoreSortColumnChange = true;
      try
      {
        // Any sort the user picked is undone at once, because the tree is only shown in plan
        // order.
        vtSyncTree.SortColumn = null;
        TORTALIX.WinControls.Prompt.Info("Sorting is disabled" + Environment.NewLine + Environment.NewLine +
                                    "Use 'Flat View' to sort items.");
      }
      finally
      {
        _IgnoreSortColumnChange = false;
      }
    }
    //---------------------------------------------------------------
    private SyncTree NextExpandedFile(SyncTree Node)
    {
      if (Node == null)
      {
        return (null);
      }
      // Passing the row's expanded state means children are entered only for expanded rows, so the
      // walk follows what is on screen.
      if (vtSyncTree.FindRow(Node).Expanded)
      {
        // Node has children get next node API ...
        Node = (SyncTree)Node.NextNode(true);
      }
      else
      {
        // Just get the next node API ...
        Node = (SyncTree)Node.NextNode(false);
      }
      if (Node == null)
      {
        // Wrap around back to start of nodes ...
        Node = (SyncTree)((SyncTree)vtSyncTree.DataSource).FirstChild;
      }
      return (Node);
    }
    //---------------------------------------------------------------
    private void vtSyncTree_DeleteItem(object sender, EventArgs e)
    {
      // The Delete key removes the selected items from the plan.
      RemoveSelectedItems(false);
    }
    //---------------------------------------------------------------
    private void vtSyncTree_ViewItem(object sender, EventArgs e)
    {
    }

    //---------------------------------------------------------------
    private void vtSyncTree_KeyDown(object sender, KeyEventArgs e)
    {
      // Key presses are ignored while the app is busy.
      if (TORTALIX.General.AppStatus.Busy)
      {
        return;
      }
      if (e.KeyCode == Keys.Return)
      {
        // Return opens the item.
        OpenItem(false);
      }
    }
    //---------------------------------------------------------------
    private void vtSyncTree_CellDoubleClick(object sender, EventArgs e)
    {
      if (SelectedFile == null) return;
      // A double click opens files only; for folders nothing happens here.
      if (SelectedFile.Value.Item.File)
      {
        OpenItem(false);
      }
    }

    //---------------------------------------------------------------
    private void InitSyncList()
    {
      TORTALIX.General.AppStatus.BusyOn("Converting plan to list...");
      try
      {
        // The old list is dropped and the view unbound before the new list is built.
        _ListFiles = null;
        vtSyncList.DataSource = null;
        vtSyncList.SortColumn = tcListPath;
        vtSyncList.SortColumn.SortDirection = System.ComponentModel.ListSortDirection.Ascending;
        _ListFiles = new List<SyncTree>();
        // Only items with an action other than None go into the flat list. The sort column is set before the data source is bound, so the list is
        // sorted by path, ascending, from the start. With no tree loaded (no plan, or no pair) the list stays empty.
        if (_SyncTree != null)
        {
          // Every descendant of the pair's tree is visited, at any depth.
          foreach (LorneTor.SyncTree ST in _SyncTree.AllChildren())
          {
            if (ST.Value.Action != SyncActionType.None)
            {
              _ListFiles.Add(ST);
            }
          }
          // The primary side is set only when there is a tree; an empty list keeps whatever side
          // it had before.
          vtSyncList.PrimarySide = SyncPair.PrimaryFileNameSide;
        }
        // The list is bound only once it is fully built.
        vtSyncList.DataSource = _ListFiles;
      }
      finally
      {
        TORTALIX.General.AppStatus.BusyOff();
      }
      // Menu states are set after the busy state ends.
      SetOptions();
    }

    //---------------------------------------------------------------
    private void RefreshPlanListDisplay()
    {
      // Redraws existing rows only; the list is not rebuilt, so its membership stays as it was.
      vtSyncList.UpdateRows();
      SetOptions();
    }

    //---------------------------------------------------------------
    private SyncTree FocusedListFile
    {
      get
      {
        // The list row with keyboard focus, or null when none has focus.
        if (vtSyncList.FocusRow == null) return (null);
        return ((SyncTree)vtSyncList.FocusRow.Item);
      }
    }
    private SyncTree SelectedListFile
    {
      get { return ((SyncTree)vtSyncList.SelectedItem); }
      set { vtSyncList.SelectedItem = value; }
    }
    //---------------------------------------------------------------
    private IEnumerable<SyncTree> GetSelectedListFiles()
    {
      // The list's selection is read once into a local and then yielded item by item.
      System.Collections.IList NL_SS = vtSyncList.SelectedItems;
      for (int I = 0; I < NL_SS.Count; ++I)
      {
        yield return ((SyncTree)NL_SS[I]);
      }
    }

    //---------------------------------------------------------------
    private void vtSyncList_GetCellData(object sender, Infralution.Controls.VirtualTree.GetCellDataEventArgs e)
    {
      // Same columns as the tree handler, plus extension and path columns.
      SyncTree ST = (SyncTree)e.Row.Item;
      if (e.Column == tcListName)
      {
        e.CellData.Value = ST.Value.Item.GetFileName(SyncPair.PrimaryFileNameSide);
      }
      else if (e.Column == tcListExt)
      {
        e.CellData.Value = ST.Value.Item.GetExtension(SyncPair.PrimaryFileNameSide);
      }
      else if (e.Column == tcListAction)
      {
        e.CellData.Value = ST.Value.Action;
        e.CellData.AlwaysDisplayToolTip = true;
      }
      else if (e.Column == tcListPath)
      {
        // Relative path on the primary side; this is also the column the list is sorted by when it
        // is built.
        e.CellData.Value = ST.FilePath(SyncPair.PrimaryFileNameSide, false);
      }
      else if (e.Column == tcListLeftModified)
      {
        e.CellData.Value = ST.Value.Item.LeftLastWriteTimeLocalDisplay;
      }
      else if (e.Column == tcListModifiedSign)
      {
        e.CellData.Value = ST.Value.Item.LastWriteTimeSign;
      }
      else if (e.Column == tcListRightModified)
      {
        e.CellData.Value = ST.Value.Item.RightLastWriteTimeLocalDisplay;
      }
      else if (e.Column == tcListLeftSize)
      {
        e.CellData.Value = ST.Value.Item.LeftSizeDisplay;
      }
      else if (e.Column == tcListSizeSign)
      {
        e.CellData.Value = ST.Value.Item.SizeSign;
      }
      else if (e.Column == tcListRightSize)
      {
        e.CellData.Value = ST.Value.Item.RightSizeDisplay;
      }
      else if (e.Column == tcListArchive)
      {
        e.CellData.Value = ST.Value.Archive;
        e.CellData.AlwaysDisplayToolTip = true;
      }
      else if (e.Column == tcListErrorMessage)
      {
        e.CellData.Value = ST.Value.ErrorMessage;
      }
      // Red text is used for rows needing special attention, across all columns.
      if (ST.Value.SpecialAttention)
      {
        {
          // Bit weird in behaviour, but the error text appears to initially
          // have the style of ODD and earlier it insisted on EVEN, so we need
          // to set both the odd and even style...
          //
          // The way to change a style without touching any of the others means
          // doing it by hand of course.
          //
          Infralution.Controls.Style ST2 = new Infralution.Controls.Style(e.CellData.EvenStyle);
          ST2.ForeColor = System.Drawing.Color.Red;
          e.CellData.EvenStyle = ST2;
          // One red copy of the even style serves both odd and even rows, so odd rows also take
          // the rest of the even style's settings; the tree handler copies each style separately.
          e.CellData.OddStyle = ST2;
        }
      }
    }
    //---------------------------------------------------------------
  }
}
//===========================================================================
