/*
 * Ribbon click handlers for the main form's Explorer, Home and Sync Plan tabs that route commands
 * to the explorer view, the sync plan view and sync runs. Most handlers return without a message
 * while AppStatus.Busy is set. The three plan builders (all pairs, pairs selected on Home, current
 * pair from Explorer) each filter pairs, check archive base dirs, optionally get custom logic from
 * PromptForCustomLogic, show the plan view and call SyncPlanForm.CreatePlan. The sync paths run
 * the same checks plus confirmations, build a plan and pass on to StartSyncAllOnPlan only when
 * CreatePlan returns true. The find handlers share the remembered search fields and butPlanFind's
 * AutoExpandOnClick flag.
 */
using TORTALIX.General;
using TORTALIX.WinControls;
using LorneTor;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TorteNor
{
  /// <summary>
  /// Represents the main Sync form.
  /// </summary>
  public partial class MainForm : TORTALIX.DotNetBar.AdvancedRibbonForm
  {
    #region Events

    #region Explorer Tab
    #region Commands
    private void butCut_Click(System.Object sender, System.EventArgs e)
    {
      // Clicks that arrive while another operation is running are dropped with no message, so the
      // explorer command never overlaps it; every Explorer-tab command below uses the same guard.
      if (AppStatus.Busy)
      {
        return;
      }

      ExplorerForm.Cut();
    }

    private void butCopy_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      ExplorerForm.Copy();
    }

    private void butPaste_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      ExplorerForm.Paste();
    }

    private void butExplorerDelete_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      ExplorerForm.Delete();
    }

    private void butRename_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      ExplorerForm.Rename();
    }
    #endregion

    #endregion

    #region Sync Plan Tab

    /// <summary>
    /// Switches the plan view to the tree and sets the tree and list toggles so that only the tree
    /// one shows checked. It does nothing while a plan is being created. It does not test
    /// AppStatus.Busy itself; the click handlers do that before calling it.
    /// </summary>
    internal void SyncPlanTreeView()
    {
      if (SyncPlanForm.CreatePlanInProgress)
      {
        return;
      }

      butPlanViewTree.Checked = true;
      butPlanViewList.Checked = false;
      SyncPlanForm.ShowTreeView();
    }

    /// <summary>
    /// Mirror of SyncPlanTreeView for the list layout, with the same guard on plan creation in
    /// progress and the same pair of exclusive toggle states.
    /// </summary>
    internal void SyncPlanListView()
    {
      if (SyncPlanForm.CreatePlanInProgress)
      {
        return;
      }

      butPlanViewTree.Checked = false;
      butPlanViewList.Checked = true;
      SyncPlanForm.ShowListView();
    }

    /// <summary>
    /// The view buttons go through the internal methods so the toggle states stay in step with the
    /// view shown.
    /// </summary>
    private void butPlanViewTree_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanTreeView();
    }

    private void butPlanViewList_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanListView();
    }

    private void butPlanFileInfo_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.ShowFileInfo();
    }

    private void butPlanDiff_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.DiffView();
    }

    /// <summary>
    /// Open File and Open File App both pass false to OpenItem; only the Text button passes true.
    /// </summary>
    private void butPlanOpenFile_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.OpenItem(false);
    }

    private void butPlanOpenFileApp_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.OpenItem(false);
    }

    private void butPlanOpenFileText_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.OpenItem(true);
    }

    private void butExplore_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.Explore();
    }

    /// <summary>
    /// Shows the sync logic dialog and returns the logic chosen, or null when the dialog is
    /// cancelled or a chosen direction is not possible for any pair. Every caller treats null as
    /// "abort" and returns before the plan view is shown.
    /// </summary>
    internal SyncLogic PromptForCustomLogic(SyncPair[] SyncPairs)
    {
      // Callers here always pass at least one pair, since they return early on an empty list; the
      // exception guards against any other caller.
      if (SyncPairs.Length == 0)
      {
        throw new Exception("At least one sync pair must be provided.");
      }

      using (SyncLogicForm F = new())
      {
        F.CustomLogic = true;
        // With one pair the dialog is seeded from that pair. With several pairs there is no single
        // pair to seed from, so it starts from a fresh SyncLogic.
        if (SyncPairs.Length == 1)
        {
          F.SyncPair = SyncPairs[0];
        }
        else
        {
          F.SyncLogic = new SyncLogic();
        }

        if (F.ShowDialog() != DialogResult.OK)
        {
          return null;
        }

        // Each pair must support every direction the chosen logic implies. Example: Both on a pair
        // that can only sync left to right passes the first test, fails the second, shows "Cannot
        // sync right to left" and returns null. The first failing pair stops the loop.
        foreach (var SyncPair in SyncPairs)
        {
          if (F.SyncLogic.SyncDirection == SyncDirectionType.Both || F.SyncLogic.SyncDirection == SyncDirectionType.LeftToRight)
          {
            if (!SyncPair.CanSyncInDirection(SyncDirectionType.LeftToRight))
            {
              Prompt.Error("Cannot sync left to right for the sync pair '" + SyncPair.Description + "'.");
              return null;
            }
          }

          if (F.SyncLogic.SyncDirection == SyncDirectionType.Both || F.SyncLogic.SyncDirection == SyncDirectionType.RightToLeft)
          {
            if (!SyncPair.CanSyncInDirection(SyncDirectionType.RightToLeft))
            {
              Prompt.Error("Cannot sync right to left for the sync pair '" + SyncPair.Description + "'.");
              return null;
            }
          }
        }

        // The using block disposes the dialog after this value is read, so the SyncLogic object is
        // returned and the form is not.
        return F.SyncLogic;
      }
    }

    /// <summary>
    /// Builds a plan for the project's pairs. Interactive is passed through, infection detection
    /// warns, and there is no start path and no file selection. CustomLogic decides whether the
    /// user is first asked for logic that overrides each pair's own.
    /// </summary>
    internal void CreateSyncPlanAll(bool CustomLogic, bool Interactive)
    {
      // ToArray(true) filters the pairs; the error text below describes what an empty result means
      // to the user.
      SyncPair[] SyncPairs = Project.SyncPairs.ToArray(true);

      if (SyncPairs.Length == 0)
      {
        Prompt.Error("The project has no visible, enabled and working sync pairs to create a sync plan.");
        return;
      }

      // Archive base dirs are checked before the custom logic prompt, so the user is not asked for
      // logic for a plan that cannot be built; a false result is taken to have been reported by
      // CheckArchiveBaseDirs.
      if (!SyncPlanForm.CheckArchiveBaseDirs(SyncPairs))
      {
        return;
      }


      SyncLogic CustomLogicObj = null;
      if (CustomLogic)
      {
        CustomLogicObj = PromptForCustomLogic(SyncPairs);
        if (CustomLogicObj is null)
        {
          return;
        }
      }

      // The plan view is shown before CreatePlan runs, so the plan is built in the visible tab.
      ShowSyncPlan(true);

      SyncPlanForm.CreatePlan(SyncPairs, string.Empty, Interactive, DetectInfectionAction.Warn, CustomLogicObj, null);
    }

    /// <summary>
    /// Like CreateSyncPlanAll but for the pairs selected on the Home tab. Only pairs whose CanSync
    /// is true are kept: of three selected with one not ready, two are planned. The plan is always
    /// interactive.
    /// </summary>
    internal void CreateSyncPlanSelected(bool CustomLogic)
    {
      List<SyncPair> SyncPairs = new();
      foreach (var SyncPair in HomeForm.GetSelectedPairs())
      {
        if (SyncPair.CanSync)
        {
          SyncPairs.Add(SyncPair);
        }
      }

      if (SyncPairs.Count == 0)
      {
        Prompt.Error("There are no sync pairs in this project ready to be synced among the selected entries.");
        return;
      }

      if (!SyncPlanForm.CheckArchiveBaseDirs(SyncPairs.ToArray()))
      {
        return;
      }

      SyncLogic CustomLogicObj = null;
      if (CustomLogic)
      {
        CustomLogicObj = PromptForCustomLogic(SyncPairs.ToArray());
        if (CustomLogicObj is null)
        {
          return;
        }
      }

      ShowSyncPlan(true);

      // ToArray is called again here and above, so each call gets its own array with the same
      // pairs.
      SyncPlanForm.CreatePlan(SyncPairs.ToArray(), string.Empty, true, DetectInfectionAction.Warn, CustomLogicObj, null);
    }

    /// <summary>
    /// Builds a plan for CurrentSyncPair only, starting at StartPath and limited to SelectedFiles
    /// when a list is given. An empty StartPath means no start directory and skips the info prompt.
    /// </summary>
    internal void CreateSyncPlanCurrent(string StartPath, bool CustomLogic, string[] SelectedFiles)
    {
      if (!CurrentSyncPair.CanSync)
      {
        Prompt.Error("The selected sync pair is not ready to be synced.");
        return;
      }

      if (!SyncPlanForm.CheckArchiveBaseDirs(new SyncPair[] { CurrentSyncPair }))
      {
        return;
      }

      if (StartPath != string.Empty)
      {
        // The path is passed through OptionalDialogTools.NonStaticText before it is shown; the
        // true second argument is passed on to Prompt.Info unchanged.
        Prompt.Info("You have selected an explorer directory inside the selected sync pair." + Environment.NewLine + Environment.NewLine + OptionalDialogTools.NonStaticText(StartPath), true);
      }

      SyncLogic CustomLogicObj = null;
      if (CustomLogic)
      {
        CustomLogicObj = PromptForCustomLogic(new SyncPair[] { CurrentSyncPair });
        if (CustomLogicObj is null)
        {
          return;
        }
      }

      ShowSyncPlan(true);
      SyncPlanForm.CreatePlan(new SyncPair[] { CurrentSyncPair }, StartPath, true, DetectInfectionAction.Warn, CustomLogicObj, SelectedFiles);
    }
    #endregion

    #region Home Tab
    #region Sync Plan
    /// <summary>
    /// Home tab plan buttons: plain versions pass false for custom logic, Custom versions pass
    /// true, and Selected versions limit the plan to the pairs selected on Home.
    /// </summary>
    private void butHomeSyncPlan_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy) { return; }

      CreateSyncPlanAll(false, true);
    }

    /// <summary>
    /// Does the same as butHomeSyncPlan_Click.
    /// </summary>
    private void butHomeSyncPlan2_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy) { return; }

      CreateSyncPlanAll(false, true);
    }

    private void butHomeSyncPlanSelected_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy) { return; }

      CreateSyncPlanSelected(false);
    }

    private void butHomeSyncPlanCustom_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy) { return; }

      CreateSyncPlanAll(true, true);
    }

    /// <summary>
    /// Does the same as butHomeSyncPlanCustom_Click.
    /// </summary>
    private void butHomeSyncPlanCustom2_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy) { return; }

      CreateSyncPlanAll(true, true);
    }

    private void butHomeSyncPlanCustomSelected_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy) { return; }

      CreateSyncPlanSelected(true);
    }
    #endregion

    #region Sync Plan - Explorer Tab
    /// <summary>
    /// The start path is the explorer's selected directory, resolved with the current pair's
    /// PrimaryFileNameSide; null for SelectedFiles means the whole directory is planned.
    /// </summary>
    private void butExplorerSyncPlan_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy) { return; }

      CreateSyncPlanCurrent(ExplorerForm.SelectedDir.FilePath(CurrentSyncPair.PrimaryFileNameSide, false), false, null);
    }

    private void butExplorerSyncPlan2_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy) { return; }

      CreateSyncPlanCurrent(ExplorerForm.SelectedDir.FilePath(CurrentSyncPair.PrimaryFileNameSide, false), false, null);
    }

    private void butExplorerSyncPlanSelected_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy) { return; }

      CreateSyncPlanSelectedFiles(false);
    }

    private void butExplorerSyncPlanCustom_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy) { return; }

      // Same call as butExplorerSyncPlan_Click, but it reads the side from the _CurrentSyncPair
      // field and passes true so the custom logic dialog is shown.
      CreateSyncPlanCurrent(ExplorerForm.SelectedDir.FilePath(_CurrentSyncPair.PrimaryFileNameSide, false), true, null);
    }

    private void butExplorerSyncPlanCustom2_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy) { return; }

      CreateSyncPlanCurrent(ExplorerForm.SelectedDir.FilePath(_CurrentSyncPair.PrimaryFileNameSide, false), true, null);
    }

    private void butExplorerSyncPlanCustomSelected_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy) { return; }

      CreateSyncPlanSelectedFiles(true);
    }

    /// <summary>
    /// Collects the names of the files and dirs selected in the explorer, using the explorer's own
    /// pair for the name side, and plans only those within the current directory. An empty
    /// selection gives an info message, not an error, and no plan.
    /// </summary>
    internal void CreateSyncPlanSelectedFiles(bool CustomLogic)
    {
      List<string> SelectedFiles = new();
      foreach (var Item in ExplorerForm.GetSelectedFiles())
      {
        SelectedFiles.Add(Item.GetFileName(ExplorerForm.SyncPair.PrimaryFileNameSide));
      }

      if (SelectedFiles.Count == 0)
      {
        Prompt.Info("No files or directories are selected.");
        return;
      }

      CreateSyncPlanCurrent(ExplorerForm.SelectedDir.FilePath(CurrentSyncPair.PrimaryFileNameSide, false), CustomLogic, SelectedFiles.ToArray());
    }

    #endregion
    #endregion

    #region Sync Plan Tab
    #region Sync Plan Tab - Find Tab
    /// <summary>
    /// Find tab handlers follow; refresh just asks the plan view to rebuild its display.
    /// </summary>
    private void butSyncPlanRefresh_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.RefreshPlan();
    }

    /// <summary>
    /// These read-only properties expose the checked state of the Find option toggles on the
    /// ribbon; each reads one button and keeps no state of its own.
    /// </summary>
    internal bool FindLeftSelectedOption
    {
      get { return butFindLeft.Checked; }
    }

    internal bool FindRightSelectedOption
    {
      get { return butFindRight.Checked; }
    }

    internal bool FindBothSelectedOption
    {
      get { return butFindBoth.Checked; }
    }

    internal bool FindDelSelectedOption
    {
      get { return butFindDel.Checked; }
    }

    /// <summary>
    /// Reads butFindNone, so "unknown" here follows that button's checked state.
    /// </summary>
    internal bool FindUnknownSelectedOption
    {
      get { return butFindNone.Checked; }
    }

    internal bool FindSpecialAttentionSelectedOption
    {
      get { return butFindSpecialAttention.Checked; }
    }

    internal bool FindOlderSelectedOption
    {
      get { return butFindOlder.Checked; }
    }

    /// <summary>
    /// While AutoExpandOnClick is still true a click does nothing here. After any find below has
    /// run, SetupForFindAgain has cleared the flag, and the same click repeats the last find
    /// through FindAgain.
    /// </summary>
    private void butPlanFind_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      if (butPlanFind.AutoExpandOnClick == false)
      {
        SyncPlanForm.FindAgain();
      }
    }

    /// <summary>
    /// A one-way switch: nothing in this file sets AutoExpandOnClick back to true, so once a find
    /// has run the Find button stays in "find again" mode.
    /// </summary>
    private void SetupForFindAgain()
    {
      butPlanFind.AutoExpandOnClick = false;
    }

    /// <summary>
    /// Quick finds: butQFRight searches FindType.LeftToRight and butQFLeft searches
    /// FindType.RightToLeft. Each find arms the Find button to repeat it.
    /// </summary>
    private void butQFRight_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.Find(FindType.LeftToRight);
      SetupForFindAgain();
    }

    private void butQFLeft_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.Find(FindType.RightToLeft);
      SetupForFindAgain();
    }

    private void butQFBoth_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.Find(FindType.ModifiedOnBothSides);
      SetupForFindAgain();
    }

    private void butQFDel_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.Find(FindType.Delete);
      SetupForFindAgain();
    }

    private void butQFNone_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.Find(FindType.Unknown);
      SetupForFindAgain();
    }

    private void butQFSpecialAttention_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.Find(FindType.SpecialAttention);
      SetupForFindAgain();
    }

    private void butQFOlder_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.Find(FindType.OlderOverNewer);
      SetupForFindAgain();
    }
    #endregion

    #region Custom Find
    /// <summary>
    /// Finds plan items whose file or dir name contains the text entered. The dialog is prefilled
    /// with the last values, and those are stored only after OK, so a cancel keeps the previous
    /// search.
    /// </summary>
    private void butQFFileName_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      using (TextSearchForm F = new())
      {
        F.Text = "Find By File/Dir Name";
        F.Description = "Search for file and directory names containing the specified text.";

        F.SearchText = _LastSearchText;
        F.IgnoreCase = _LastIgnoreCase;
        F.UseRegularExpressions = _LastUseRegularExpressions;

        if (F.ShowDialog() != DialogResult.OK)
        {
          return;
        }

        _LastSearchText = F.SearchText;
        _LastIgnoreCase = F.IgnoreCase;
        _LastUseRegularExpressions = F.UseRegularExpressions;

        // The same text, case and regex settings that were just remembered are handed to the plan
        // view.
        SyncPlanForm.Find(FindType.FileNameContains, F.SearchText, F.IgnoreCase, F.UseRegularExpressions);
        SetupForFindAgain();
      }
    }

    /// <summary>
    /// Finds items whose diff text contains the text entered. It keeps its own remembered fields
    /// apart from the file name search, so the two dialogs do not overwrite each other's last
    /// values.
    /// </summary>
    private void butQFDiff_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      using (TextSearchForm F = new())
      {
        F.Text = "Find in Diff Text";
        F.Description = "Search for diff text containing the specified text.";

        F.SearchText = _LastDiffSearchText;
        F.IgnoreCase = _LastDiffIgnoreCase;
        F.UseRegularExpressions = _LastDiffUseRegularExpressions;

        if (F.ShowDialog() != DialogResult.OK)
        {
          return;
        }

        // A second, cancellable confirmation comes after the dialog. The remembered values are
        // saved only after it, so declining leaves the last diff search unchanged.
        if (!Prompt.Confirm("Observe care when searching in diff data." + Environment.NewLine + Environment.NewLine + "The diff data for all the displayed items will be checked. For a large backup sync plan this could mean that this find could take some time. If the sync plan is large consider displaying the sync plan for a single relevant sync pair only." + Environment.NewLine + Environment.NewLine + "Use 'Find', 'View Diff', 'Find diff text again' to repeat this find.", true, true, OptionalDialogStoreType.Ok))
        {
          return;
        }

        _LastDiffSearchText = F.SearchText;
        _LastDiffIgnoreCase = F.IgnoreCase;
        _LastDiffUseRegularExpressions = F.UseRegularExpressions;

        SyncPlanForm.Find(FindType.DiffTextContains, F.SearchText, F.IgnoreCase, F.UseRegularExpressions);
        SetupForFindAgain();
      }
    }

    /// <summary>
    /// The advanced find passes no text; its criteria come from the plan view.
    /// </summary>
    private void butAdvancedFind_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.Find(FindType.Advanced);
      SetupForFindAgain();
    }
    #endregion
    #endregion
    #region Sync Plan Tab - Command Tab
    #region Settings
    /// <summary>
    /// Find settings handlers set a value on the plan view and rewrite the two-line caption of the
    /// matching summary button. They do not check AppStatus.Busy, so settings can change during an
    /// operation.
    /// </summary>
    private void rbSearchActionNext_Click(System.Object sender, System.EventArgs e)
    {
      SyncPlanForm.FindAction = FindAction.NextThisSyncPair;
      butSearchAction.Text = "Find Next" + Environment.NewLine + "Only This Pair";
    }

    private void rbSearchActionAll_Click(System.Object sender, System.EventArgs e)
    {
      SyncPlanForm.FindAction = FindAction.SelectAllThisSyncPair;
      butSearchAction.Text = "Select All" + Environment.NewLine + "Only This Pair";
    }

    private void rbSearchActionPlan_Click(System.Object sender, System.EventArgs e)
    {
      SyncPlanForm.FindAction = FindAction.NextAllSyncPairs;
      butSearchAction.Text = "Find Next" + Environment.NewLine + "Entire Plan";
    }

    /// <summary>
    /// Side.None stands for "any side" in the find side setting.
    /// </summary>
    private void rbFindSideAny_Click(System.Object sender, System.EventArgs e)
    {
      SyncPlanForm.FindSide = Side.None;
      butFindSide.Text = "Result" + Environment.NewLine + "Any Side";
    }

    private void rbFindSideLeft_Click(System.Object sender, System.EventArgs e)
    {
      SyncPlanForm.FindSide = Side.Left;
      butFindSide.Text = "Result" + Environment.NewLine + "Left Side";
    }

    private void rbFindSideRight_Click(System.Object sender, System.EventArgs e)
    {
      SyncPlanForm.FindSide = Side.Right;
      butFindSide.Text = "Result" + Environment.NewLine + "Right Side";
    }

    private void rbFindSideBoth_Click(System.Object sender, System.EventArgs e)
    {
      SyncPlanForm.FindSide = Side.Both;
      butFindSide.Text = "Result" + Environment.NewLine + "Both Sides";
    }

    /// <summary>
    /// FindDirectory is three-state: null matches files and dirs, false files only, true dirs only.
    /// </summary>
    private void rbFindFilesAny_Click(System.Object sender, System.EventArgs e)
    {
      SyncPlanForm.FindDirectory = null;
      butFindFiles.Text = "Result" + Environment.NewLine + "File or Dir";
    }

    private void rbFindFilesFiles_Click(System.Object sender, System.EventArgs e)
    {
      SyncPlanForm.FindDirectory = false;
      butFindFiles.Text = "Result" + Environment.NewLine + "Files Only";
    }

    private void rbFindFilesDirs_Click(System.Object sender, System.EventArgs e)
    {
      SyncPlanForm.FindDirectory = true;
      butFindFiles.Text = "Result" + Environment.NewLine + "Dirs Only";
    }
    #endregion

    #region Transfer Direction Actions

    /// <summary>
    /// The main direction button and the Swap item both swap the direction of the selected items.
    /// </summary>
    private void butTransferDirection_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.ChangeTransferDirection(TorteNor.SyncPlanForm.ChangeDirectionType.Swap);
    }

    private void butTransferDirectionSwap_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.ChangeTransferDirection(TorteNor.SyncPlanForm.ChangeDirectionType.Swap);
    }

    /// <summary>
    /// The Left button sets RightToLeft (copy towards the left side); the Right button below sets
    /// LeftToRight.
    /// </summary>
    private void butTransferDirectionLeft_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.ChangeTransferDirection(TorteNor.SyncPlanForm.ChangeDirectionType.RightToLeft);
    }

    private void butTransferDirectionRight_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.ChangeTransferDirection(TorteNor.SyncPlanForm.ChangeDirectionType.LeftToRight);
    }
    #endregion

    #region Confirm / Delay Actions
    /// <summary>
    /// Marks the selected plan items to have their stamps made equal instead of being copied.
    /// </summary>
    private void butStampEqual_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.MarkItemsToStampEqual();
    }

    private void butMarkDelete_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.MarkItemsForDeletion();
    }
    #endregion

    #region Remove Actions
    /// <summary>
    /// RemoveSelectedItems takes false for a plain remove and true for the permanent remove button.
    /// </summary>
    private void butPlanRemove_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.RemoveSelectedItems(false);
    }

    private void butPlanRemovePerm_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.RemoveSelectedItems(true);
    }
    #endregion

    /// <summary>
    /// Confirms the selected items that were flagged for special attention.
    /// </summary>
    private void butPlanConfirmSpecialAttention_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncPlanForm.ConfirmSelectedItems();
    }
    #endregion
    #endregion

    #region Sync

    #region Create Sync Plans
    /// <summary>
    /// Creates a plan for all ready pairs and then syncs it, after two confirmations. CreatePlan
    /// runs non-interactively, asks the user to confirm on infection detection and uses no custom
    /// logic. Its result gates the run: false stops before anything is synchronised.
    /// </summary>
    private void SyncAll()
    {
      SyncPair[] SyncPairs = Project.SyncPairs.ToArray(true);

      if (SyncPairs.Length == 0)
      {
        Prompt.Error("There are no sync pairs in this project ready to be synced.");
        return;
      }

      if (!SyncPlanForm.CheckArchiveBaseDirs(SyncPairs))
      {
        return;
      }

      // The user confirms that the sync should follow the plan; declining stops before any plan is
      // built.
      if (!Prompt.Confirm("The sync plan will now be created." + Environment.NewLine + Environment.NewLine + "After the sync plan is created do you want the plan to be synchronised into the project directories?", false))
      {
        return;
      }

      // A second confirmation appears only when the current plan still has items to sync, since
      // building the new plan clears them.
      if (SyncPlanForm.HaveFilesToSync)
      {
        if (!Prompt.Confirm("The current sync plan will be cleared before the new plan is created. Do you really want the new sync plan to be created, synchronised and the current sync plan cleared?" + Environment.NewLine + Environment.NewLine + "The sync plan is a view of the differences between the project directories. After the project directories are synchronised the sync plan will most likely be outdated." + Environment.NewLine + Environment.NewLine + "If the sync plan is related to the same project directories that were used to create it, it is usually preferred to re-create the sync plan and then synchronise.", false))
        {
          return;
        }
      }

      if (!SyncPlanForm.CreatePlan(SyncPairs, string.Empty, false, DetectInfectionAction.Confirm, null, null))
      {
        return;
      }

      // The run does not check that all pairs were viewed or confirm the start. The attention
      // stop, older file and delete confirmations come from the project's sync-now settings, and
      // the run is interactive.
      StartSyncAllOnPlan(false, Project.SyncNowStopAttention, false, Project.SyncNowConfirmOlder, Project.SyncNowAskDelete, true);
    }

    /// <summary>
    /// Same flow as SyncAll for the pairs selected on the Home tab whose CanSync is true; an empty
    /// result is an error and nothing is planned.
    /// </summary>
    internal void SyncSelected()
    {
      List<SyncPair> SyncPairs = new();
      foreach (var SyncPair in HomeForm.GetSelectedPairs())
      {
        if (SyncPair.CanSync)
        {
          SyncPairs.Add(SyncPair);
        }
      }

      if (SyncPairs.Count == 0)
      {
        Prompt.Error("There are no sync pairs in this project ready to be synced among the selected entries.");
        return;
      }

      if (!SyncPlanForm.CheckArchiveBaseDirs(SyncPairs.ToArray()))
      {
        return;
      }

      if (!Prompt.Confirm("The sync plan will now be created." + Environment.NewLine + Environment.NewLine + "After the sync plan is created do you want the plan to be synchronised into the project directories?", false))
      {
        return;
      }

      if (SyncPlanForm.HaveFilesToSync)
      {
        if (!Prompt.Confirm("The current sync plan will be cleared before the new plan is created. Do you really want the new sync plan to be created, synchronised and the current sync plan cleared?" + Environment.NewLine + Environment.NewLine + "The sync plan is a view of the differences between the project directories. After the project directories are synchronised the sync plan will most likely be outdated." + Environment.NewLine + Environment.NewLine + "If the sync plan is related to the same project directories that were used to create it, it is usually preferred to re-create the sync plan and then synchronise.", false))
        {
          return;
        }
      }

      if (!SyncPlanForm.CreatePlan(SyncPairs.ToArray(), string.Empty, false, DetectInfectionAction.Confirm, null, null))
      {
        return;
      }

      StartSyncAllOnPlan(false, Project.SyncNowStopAttention, false, Project.SyncNowConfirmOlder, Project.SyncNowAskDelete, true);
    }

    /// <summary>
    /// Same flow as SyncAll for CurrentSyncPair only, starting at StartPath and limited to
    /// SelectedFiles when a list is given. The start path is shown as it is, without NonStaticText.
    /// </summary>
    private void SyncCurrent(string StartPath, string[] SelectedFiles)
    {
      if (!CurrentSyncPair.CanSync)
      {
        Prompt.Error("The selected sync pair is not ready to be synced.");
        return;
      }

      if (!SyncPlanForm.CheckArchiveBaseDirs(new SyncPair[] { CurrentSyncPair }))
      {
        return;
      }

      if (StartPath != string.Empty)
      {
        Prompt.Info("You have selected an explorer directory inside the selected sync pair." + Environment.NewLine + Environment.NewLine + StartPath, true);
      }

      if (!Prompt.Confirm("The sync plan will now be created." + Environment.NewLine + Environment.NewLine + "After the sync plan is created do you want the plan to be synchronised into the project directories?", false))
      {
        return;
      }

      if (SyncPlanForm.HaveFilesToSync)
      {
        if (!Prompt.Confirm("The current sync plan will be cleared before the new plan is created. Do you really want the new sync plan to be created, synchronised and the current sync plan cleared?" + Environment.NewLine + Environment.NewLine + "The sync plan is a view of the differences between the project directories. After the project directories are synchronised the sync plan will most likely be outdated." + Environment.NewLine + Environment.NewLine + "If the sync plan is related to the same project directories that were used to create it, it is usually preferred to re-create the sync plan and then synchronise.", false))
        {
          return;
        }
      }

      if (!SyncPlanForm.CreatePlan(new SyncPair[] { CurrentSyncPair }, StartPath, false, DetectInfectionAction.Confirm, null, SelectedFiles))
      {
        return;
      }

      StartSyncAllOnPlan(false, Project.SyncNowStopAttention, false, Project.SyncNowConfirmOlder, Project.SyncNowAskDelete, true);
    }

    /// <summary>
    /// Actually sync everything on the plan according to the provided settings.
    /// </summary>
    private void StartSyncAllOnPlan(bool CheckAllPairsViewed, bool StopAttention, bool ConfirmStartRun, bool ConfirmOlder, bool ConfirmDelete, bool Interactive)
    {
      // Passes the six flags on in the same order, so callers must keep the argument positions
      // aligned with RunSyncAll's parameters.
      SyncPlanForm.RunSyncAll(CheckAllPairsViewed, StopAttention, ConfirmStartRun, ConfirmOlder, ConfirmDelete, Interactive);
    }
    #endregion

    #region Home Tab - Sync

    /// <summary>
    /// Home sync buttons: both plain buttons sync all ready pairs, and Selected syncs the Home
    /// selection.
    /// </summary>
    private void butHomeSync_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncAll();
    }

    private void butHomeSync2_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncAll();
    }

    private void butHomeSyncSelected_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncSelected();
    }
    #endregion

    #region Explorer Tab - Sync

    /// <summary>
    /// The explorer sync starts at the selected directory of the current pair; null means no file
    /// limit.
    /// </summary>
    private void butExplorerSync_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncCurrent(ExplorerForm.SelectedDir.FilePath(CurrentSyncPair.PrimaryFileNameSide, false), null);
    }

    private void butExplorerSync2_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      SyncCurrent(ExplorerForm.SelectedDir.FilePath(CurrentSyncPair.PrimaryFileNameSide, false), null);
    }

    /// <summary>
    /// Gathers the selected explorer items the same way as CreateSyncPlanSelectedFiles, then syncs
    /// only those. An empty selection shows an info message and nothing runs.
    /// </summary>
    private void butExplorerSyncSelected_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      List<string> SelectedFiles = new();
      foreach (var Item in ExplorerForm.GetSelectedFiles())
      {
        SelectedFiles.Add(Item.GetFileName(ExplorerForm.SyncPair.PrimaryFileNameSide));
      }

      if (SelectedFiles.Count == 0)
      {
        Prompt.Info("No files or directories are selected.");
        return;
      }

      SyncCurrent(ExplorerForm.SelectedDir.FilePath(CurrentSyncPair.PrimaryFileNameSide, false), SelectedFiles.ToArray());
    }
    #endregion

    #region Sync Plan Tab - Sync

    /// <summary>
    /// Syncs the plan already shown, without rebuilding it. Every flag is true: all pairs must have
    /// been viewed, attention items stop the run, and the start, older files and deletions are each
    /// confirmed.
    /// </summary>
    private void butSyncPlanStartAll_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      StartSyncAllOnPlan(true, true, true, true, true, true);
    }

    /// <summary>
    /// Does the same as butSyncPlanStartAll_Click.
    /// </summary>
    private void butSyncPlanStartAll2_Click(System.Object sender, System.EventArgs e)
    {
      if (AppStatus.Busy)
      {
        return;
      }

      StartSyncAllOnPlan(true, true, true, true, true, true);
    }
    #endregion
    #endregion
  }
}
