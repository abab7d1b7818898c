/*
 * Edits the planned actions of the files selected in a sync plan, and starts a run of either the
 * whole plan or only the selected items. Each edit method follows the same path. It turns on the
 * busy status and walks the chosen files. For each file it calls DecTotals on _SyncPlanPair.Stats,
 * changes the Action or Delete flag, then calls IncTotals. Finally it turns the busy status off in
 * a finally block and calls RefreshPlanDisplay. Undeleting a child goes through
 * CheckParentsNotDeleteOrNoAction, which walks up the tree clearing Delete on ancestors that have
 * an action. The two run methods check for items that still need a choice and ask for
 * confirmations before calling RunSync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Management;
using System.Diagnostics;
using System.Windows.Forms;
using TORTALIX.WinControls;
using TORTALIX.General;
using Infralution.Controls.VirtualTree;
using LorneTor;
using DevComponents.DotNetBar;

namespace TorteNor
{
    public partial class SyncPlanForm
    {
        /// <summary>
        /// Works out a new action for each selected file from its current action and the requested
        /// direction, and applies it only if the pair allows syncing that way. Deleted files have
        /// Delete cleared and get an action based on whether a stamp or a move is already planned.
        /// Swap on a deleted file only clears Delete. Files whose new direction is not allowed are
        /// left unchanged, and a single error is shown after the display refresh rather than one
        /// per file.
        /// </summary>
        internal void ChangeTransferDirection(ChangeDirectionType Direction)
        {
            // Modified is set before the busy status and the loop, so it stays true even if the
            // loop throws part way through.
            _SyncPlanPair.Modified = true;
            // Collected across all files so that one error prompt can be shown after the loop.
            bool OneOrMoreActionsNotAllowedInSwitchDirection = false;

            AppStatus.BusyOn("Switching Sync Direction...");
            try
            {
                // Get Files that can be changed to STAMP LEFT/RIGHT
                foreach (SyncTree File in this.GetSelectedFilesCanSetDirection(Direction))
                {
                    // None means no action change; the apply step further down keeps the current
                    // action when this stays None.
                    SyncActionType NewAction = SyncActionType.None;
                    // Null means Delete is left as it is; only the deleted-file branch sets this,
                    // and only to false.
                    bool? NewDelete = null; // Only set for DELETE, otherwise leave it alone

                    if (File.Value.Delete)
                    {
                        NewDelete = false; // Can't be changed to delete so turn it off

                        // Figure out the new action
                        switch (Direction)
                        {
                            case ChangeDirectionType.LeftToRight:
                                // The kind of the current plan is kept: StampWillBeCopied wins
                                // over WillBeMoved, and anything else becomes a plain copy in the
                                // requested direction.
                                if (File.Value.StampWillBeCopied)
                                    NewAction = SyncActionType.StampLeftToRight;
                                else if (File.Value.WillBeMoved)
                                    NewAction = SyncActionType.MoveLeftToRight;
                                else
                                    NewAction = SyncActionType.CopyLeftToRight;
                                // Once this file's delete is cleared, the walk up the tree clears
                                // Delete on its ancestors that have an action.
                                CheckParentsNotDeleteOrNoAction(File);
                                break;
                            case ChangeDirectionType.RightToLeft:
                                if (File.Value.StampWillBeCopied)
                                    NewAction = SyncActionType.StampRightToLeft;
                                else if (File.Value.WillBeMoved)
                                    NewAction = SyncActionType.MoveRightToLeft;
                                else
                                    NewAction = SyncActionType.CopyRightToLeft;
                                CheckParentsNotDeleteOrNoAction(File);
                                break;
                            // NewAction stays None here, so the file keeps its current action and
                            // only its Delete flag is turned off.
                            case ChangeDirectionType.Swap:
                                // Remove Delete from the parents
                                CheckParentsNotDeleteOrNoAction(File);
                                break;
                            default:
                                throw new Exception("Can't figure out what action to set");
                        }
                    }
                    else
                    {
                        // Figure out the new value

                        switch (File.Value.Action)
                        {
                            // Change "Unknown" or "ModifiedOnBothSides" to something depending where we want to go
                            case SyncActionType.Unknown:
                            // Unresolved items get a copy in the requested direction, or Unknown
                            // for Swap, and CalcDefaultDirection may then override that from the
                            // side the item exists on.
                            case SyncActionType.ModifiedOnBothSides:
                                switch (Direction)
                                {
                                    case ChangeDirectionType.Swap:
                                        NewAction = SyncActionType.Unknown;
                                        break;
                                    case ChangeDirectionType.LeftToRight:
                                        NewAction = SyncActionType.CopyLeftToRight;
                                        break;
                                    case ChangeDirectionType.RightToLeft:
                                        NewAction = SyncActionType.CopyRightToLeft;
                                        break;
                                    default:
                                        throw new Exception("Can't figure out what action to set");
                                }

                                NewAction = CalcDefaultDirection(File, NewAction);
                                break;
                            case SyncActionType.Delete:
                                // Deletion is carried by the Delete flag, which is handled in the
                                // branch above, so an Action of Delete stops the loop with an
                                // exception.
                                throw new Exception("Can't change delete here");
                            // Swap and the opposite direction both reverse a copy, while the same
                            // direction keeps it. The stamp and move cases below follow the same
                            // pattern.
                            case SyncActionType.CopyLeftToRight:
                                switch (Direction)
                                {
                                    case ChangeDirectionType.Swap:
                                    case ChangeDirectionType.RightToLeft:
                                        NewAction = SyncActionType.CopyRightToLeft;
                                        break;
                                    case ChangeDirectionType.LeftToRight:
                                        NewAction = SyncActionType.CopyLeftToRight;
                                        break;
                                    default:
                                        throw new Exception("Can't figure out what action to set");
                                }
                                break;
                            case SyncActionType.CopyRightToLeft:
                                switch (Direction)
                                {
                                    case ChangeDirectionType.Swap:
                                    case ChangeDirectionType.LeftToRight:
                                        NewAction = SyncActionType.CopyLeftToRight;
                                        break;
                                    case ChangeDirectionType.RightToLeft:
                                        NewAction = SyncActionType.CopyRightToLeft;
                                        break;
                                    default:
                                        throw new Exception("Can't figure out what action to set");
                                }
                                break;
                            case SyncActionType.StampLeftToRight:
                                switch (Direction)
                                {
                                    case ChangeDirectionType.Swap:
                                        NewAction = SyncActionType.StampRightToLeft;
                                        break;
                                    case ChangeDirectionType.LeftToRight:
                                        NewAction = SyncActionType.StampLeftToRight;
                                        break;
                                    case ChangeDirectionType.RightToLeft:
                                        NewAction = SyncActionType.StampRightToLeft;
                                        break;
                                    default:
                                        throw new Exception("Can't figure out what action to set");
                                }
                                break;
                            case SyncActionType.StampRightToLeft:
                                switch (Direction)
                                {
                                    case ChangeDirectionType.Swap:
                                        NewAction = SyncActionType.StampLeftToRight;
                                        break;
                                    case ChangeDirectionType.LeftToRight:
                                        NewAction = SyncActionType.StampLeftToRight;
                                        break;
                                    case ChangeDirectionType.RightToLeft:
                                        NewAction = SyncActionType.StampRightToLeft;
                                        break;
                                    default:
                                        throw new Exception("Can't figure out what action to set");
                                }
                                break;
                            case SyncActionType.MoveLeftToRight:
                                switch (Direction)
                                {
                                    case ChangeDirectionType.Swap:
                                        NewAction = SyncActionType.MoveRightToLeft;
                                        break;
                                    case ChangeDirectionType.LeftToRight:
                                        NewAction = SyncActionType.MoveLeftToRight;
                                        break;
                                    case ChangeDirectionType.RightToLeft:
                                        NewAction = SyncActionType.MoveRightToLeft;
                                        break;
                                    default:
                                        throw new Exception("Can't figure out what action to set");
                                }
                                break;
                            case SyncActionType.MoveRightToLeft:
                                switch (Direction)
                                {
                                    case ChangeDirectionType.Swap:
                                        NewAction = SyncActionType.MoveLeftToRight;
                                        break;
                                    case ChangeDirectionType.LeftToRight:
                                        NewAction = SyncActionType.MoveLeftToRight;
                                        break;
                                    case ChangeDirectionType.RightToLeft:
                                        NewAction = SyncActionType.MoveRightToLeft;
                                        break;
                                    default:
                                        throw new Exception("Can't figure out what action to set");
                                }
                                break;
                            // Any other action, including None, throws and leaves the loop
                            // mid-way. The finally block still clears the busy status, but
                            // RefreshPlanDisplay and the error prompt are skipped.
                            default:
                                throw new Exception("Don't understand Action");
                        }
                    }

                    // Double check the action is allowed in the direction of the sync pair

                    bool SwitchToNoneAllowed = true;
                    // SwitchToNoneAllowed ends up false only when the new action points in a
                    // direction the pair's SyncPair does not allow. None and any other action keep
                    // it true.
                    switch (NewAction)
                    {
                        case SyncActionType.CopyLeftToRight:
                        case SyncActionType.StampLeftToRight:
                        case SyncActionType.MoveLeftToRight:
                            if (!_SyncPlanPair.SyncPair.CanSyncInDirection(SyncDirectionType.LeftToRight))
                                SwitchToNoneAllowed = false;
                            break;
                        case SyncActionType.CopyRightToLeft:
                        case SyncActionType.StampRightToLeft:
                        case SyncActionType.MoveRightToLeft:
                            if (!_SyncPlanPair.SyncPair.CanSyncInDirection(SyncDirectionType.RightToLeft))
                                SwitchToNoneAllowed = false;
                            break;
                    }

                    // Make Switch

                    if (NewAction != SyncActionType.None || NewDelete != null)
                    {
                        // Calling DecTotals before the change and IncTotals after it keeps the
                        // stats matching the file's new state.
                        if (SwitchToNoneAllowed)
                        {
                            _SyncPlanPair.Stats.DecTotals(File);

                            if (NewAction != SyncActionType.None) File.Value.Action = NewAction;
                            if (NewDelete != null) File.Value.Delete = NewDelete.Value;

                            _SyncPlanPair.Stats.IncTotals(File);
                        }
                        else
                        {
                            // The file keeps both its action and its Delete flag; the message is
                            // shown once after the refresh.
                            OneOrMoreActionsNotAllowedInSwitchDirection = true;
                        }
                    }
                }
            }
            finally
            {
                AppStatus.BusyOff();
            }

            // Runs after BusyOff, so the display shows every change the loop made.
            RefreshPlanDisplay();

            if (OneOrMoreActionsNotAllowedInSwitchDirection)
                Prompt.Error("One or more actions not allowed to be switched in the requested direction");
        }

        /// <summary>
        /// Picks a copy direction from the side the item exists on. Only items on both sides keep
        /// the passed action, and Unknown on both sides becomes CopyLeftToRight. Items on one side
        /// are always copied away from that side, whatever was passed in. Any other Side value
        /// throws.
        /// </summary>
        private SyncActionType CalcDefaultDirection(SyncTree File, SyncActionType DefaultAction)
        {
            switch (File.Value.Item.Side)
            {
                case Side.Both:
                    if (DefaultAction != SyncActionType.Unknown)
                        return DefaultAction;
                    else
                        return SyncActionType.CopyLeftToRight;
                case Side.Left:
                    return SyncActionType.CopyLeftToRight;
                case Side.Right:
                    return SyncActionType.CopyRightToLeft;
                default:
                    throw new Exception("Unknown Side");
            }

        }
        /// <summary>
        /// Toggles each selected file between a full copy and a stamp in the same direction; a move
        /// becomes a stamp. A deleted file has Delete cleared on itself and its ancestors. If it
        /// already had a stamp, it keeps the stamp instead of turning back into a copy, so one call
        /// on a deleted stamp file only undeletes it.
        /// </summary>
        internal void MarkItemsToStampEqual()
        {
            _SyncPlanPair.Modified = true;

            AppStatus.BusyOn("Marking Files As 'Equalized'...");
            try
            {
                // Get Files that can be changed to EQUALIZED
                foreach (SyncTree File in this.GetSelectedFilesCanStampEqual())
                {
                    // This single DecTotals comes before both the Delete change and the Action
                    // change, so one Dec/Inc pair covers both. The parent walk adjusts the
                    // parents' totals on its own.
                    _SyncPlanPair.Stats.DecTotals(File);

                    // Make sure it is marked as not delete (a parent can be delete and a child copied)
                    bool WasDelete = false;
                    if (File.Value.Delete)
                    {
                        File.Value.Delete = false;
                        WasDelete = true;
                        CheckParentsNotDeleteOrNoAction(File);
                    }

                    // Change the Action

                    switch (File.Value.Action)
                    {
                        // Example: CopyLeftToRight or MoveLeftToRight becomes StampLeftToRight,
                        // and a second call turns it into CopyLeftToRight, so toggling back does
                        // not restore a move.
                        case SyncActionType.CopyLeftToRight:
                        case SyncActionType.MoveLeftToRight:
                            File.Value.Action = SyncActionType.StampLeftToRight;
                            break;
                        case SyncActionType.CopyRightToLeft:
                        case SyncActionType.MoveRightToLeft:
                            File.Value.Action = SyncActionType.StampRightToLeft;
                            break;
                        case SyncActionType.StampLeftToRight:
                            if (!WasDelete) File.Value.Action = SyncActionType.CopyLeftToRight;
                            break;
                        case SyncActionType.StampRightToLeft:
                            if (!WasDelete) File.Value.Action = SyncActionType.CopyRightToLeft;
                            break;
                        // Unknown, ModifiedOnBothSides and None land here, so a selected file with
                        // one of them stops the loop with an exception.
                        default:
                            throw new Exception("Don't understand Action");
                    }

                    _SyncPlanPair.Stats.IncTotals(File);
                }
            }
            finally
            {
                AppStatus.BusyOff();
            }

            RefreshPlanDisplay();
        }

        /// <summary>
        /// Toggles the selected files between a copy or stamp and a move in the same direction. A
        /// second pass then spreads a directory's move onto the items below it. ModifiedOnBothSides
        /// is first resolved to a copy based on the item's side. A deleted file is undeleted, and
        /// if it was already a move it stays a move.
        /// </summary>
        internal void MarkItemsToMove()
        {
            _SyncPlanPair.Modified = true;

            AppStatus.BusyOn("Marking Files To Move...");
            try
            {
                // Get Files that can be changed to MOVE LEFT/RIGHT
                // Copying a directory will cause everything below it to be copied
                // Moving a directory is the same as copying it
                foreach (SyncTree File in this.GetSelectedFilesWithAction(true))
                {
                    // WasDelete stops the toggle below from turning an existing move back into a
                    // copy when this call only undeleted the file.
                    bool WasDelete = false;
                    _SyncPlanPair.Stats.DecTotals(File);

                    // Make sure it is marked as not delete (a parent can be delete and a child copied)
                    if (File.Value.Delete)
                    {
                        File.Value.Delete = false;
                        WasDelete = true;

                        // With UseFileAction true, each deleted ancestor takes this file's action
                        // as it stands now, before the switch below turns it into a move. Example:
                        // a CopyLeftToRight file gives its deleted parents CopyLeftToRight and
                        // then becomes MoveLeftToRight itself.
                        CheckParentsNotDeleteOrNoAction(File, true);
                    }

                    if (File.Value.Action == SyncActionType.ModifiedOnBothSides)
                    {
                        // CalcDefaultDirection with Unknown gives CopyLeftToRight for an item on
                        // both sides, so the switch then makes it MoveLeftToRight.
                        File.Value.Action = CalcDefaultDirection(File, SyncActionType.Unknown);
                    }

                    switch (File.Value.Action)
                    {
                        // Change to match direction

                        case SyncActionType.CopyLeftToRight:
                        case SyncActionType.StampLeftToRight:
                            File.Value.Action = SyncActionType.MoveLeftToRight;
                            break;
                        case SyncActionType.CopyRightToLeft:
                        case SyncActionType.StampRightToLeft:
                            File.Value.Action = SyncActionType.MoveRightToLeft;
                            break;

                        // Change back if it was just changed to a delete

                        case SyncActionType.MoveLeftToRight:
                            if (!WasDelete) File.Value.Action = SyncActionType.CopyLeftToRight;
                            break;
                        case SyncActionType.MoveRightToLeft:
                            if (!WasDelete) File.Value.Action = SyncActionType.CopyRightToLeft;
                            break;
                        // Unknown and None land here and throw, which ends both passes; the
                        // finally block still clears the busy status.
                        default:
                            throw new Exception("Don't understand Action");
                    }
                    _SyncPlanPair.Stats.IncTotals(File);
                }

                // A second pass runs after every selected file has its final action. It calls
                // GetSelectedFilesWithAction(true) again, so each directory's children are set
                // from the directory's new action.
                foreach (SyncTree File in this.GetSelectedFilesWithAction(true))
                {
                    if (File.Value.Item.Directory)
                    {
                        // Move all children of a directory
                        foreach (SyncTree ChildFile in File.AllChildren())
                        {
                            // Every child gets a Dec/Inc pair even when its action does not
                            // change, which keeps the totals balanced.
                            _SyncPlanPair.Stats.DecTotals(ChildFile);

                            // Only children with a file on the source side are made into moves;
                            // the others keep their action. A directory toggled back to a copy
                            // reaches the default case, and its children keep any moves set
                            // earlier.
                            switch (File.Value.Action) // Change all children to move in new direction
                            {
                                case SyncActionType.MoveLeftToRight:
                                    if (ChildFile.Value.Item.HasLeft)
                                        ChildFile.Value.Action = SyncActionType.MoveLeftToRight;
                                    break;
                                case SyncActionType.MoveRightToLeft:
                                    if (ChildFile.Value.Item.HasRight)
                                        ChildFile.Value.Action = SyncActionType.MoveRightToLeft;
                                    break;
                                default:
                                    break;
                            }
                            _SyncPlanPair.Stats.IncTotals(ChildFile);
                        }
                    }
                }
            }
            finally
            {
                AppStatus.BusyOff();
            }

            RefreshPlanDisplay();
        }

        /// <summary>
        /// Toggles the Delete flag on each selected file and sets every item below a directory to
        /// the directory's new flag, whatever each child's own flag was. Example: a folder not
        /// marked for deletion, with one child deleted and one not, becomes deleted with both
        /// children deleted; a second call clears all three. Actions themselves are never changed
        /// here.
        /// </summary>
        internal void MarkItemsForDeletion()
        {
            _SyncPlanPair.Modified = true;

            AppStatus.BusyOn("Marking Files For Deletion...");
            try
            {
                // Get Files that can be changed to DELETE on a side without a file on that side
                // This is irrespective of direction as one side must have the file otherwise switch to DELETE wouldn't be allowed

                // Deleting a directory will cause everything below it to be deleted
                foreach (SyncTree File in this.GetSelectedFilesWithAction(false))
                {
                    // This Dec/Inc pair covers the selected file; each child gets its own pair
                    // inside the loop below.
                    _SyncPlanPair.Stats.DecTotals(File);

                    switch (File.Value.Action)
                    {
                        case SyncActionType.Unknown:
                        case SyncActionType.ModifiedOnBothSides:
                        case SyncActionType.CopyLeftToRight:
                        case SyncActionType.CopyRightToLeft:
                        case SyncActionType.StampLeftToRight:
                        case SyncActionType.StampRightToLeft:
                        case SyncActionType.MoveLeftToRight:
                        case SyncActionType.MoveRightToLeft:
                            // When the toggle clears Delete, the walk further down also clears
                            // Delete on the chain of ancestors that have an action.
                            File.Value.Delete = !File.Value.Delete;

                            // Change all children too
                            if (File.Value.Item.Directory)
                            {
                                foreach (SyncTree ChildFile in File.AllChildren())
                                {
                                    _SyncPlanPair.Stats.DecTotals(ChildFile);
                                    // Children copy the parent's new value instead of toggling
                                    // their own, so all of them end up the same.
                                    ChildFile.Value.Delete = File.Value.Delete;
                                    _SyncPlanPair.Stats.IncTotals(ChildFile);
                                }
                            }

                            // If it isn't a delete now, check the parents aren't a delete
                            if (!File.Value.Delete) CheckParentsNotDeleteOrNoAction(File);

                            break;
                        // An Action of Delete, or any unlisted action such as None, throws and
                        // stops the loop; files handled earlier keep their changes.
                        case SyncActionType.Delete:
                            throw new Exception("Can't use switch delete for delete!");
                        default:
                            throw new Exception("Don't understand action!");
                    }

                    _SyncPlanPair.Stats.IncTotals(File);
                }
            }
            finally
            {
                AppStatus.BusyOff();
            }

            RefreshPlanDisplay();

        }

        /// <summary>
        /// Default form of the walk: ancestors have Delete cleared but keep their own action.
        /// </summary>
        private void CheckParentsNotDeleteOrNoAction(SyncTree File)
        {
            CheckParentsNotDeleteOrNoAction(File, false);
        }

        /// <summary>
        /// Walks up from the file's parent while each ancestor's Action is not None. For each one
        /// it clears Delete, gives it the file's action when UseFileAction is set, and wraps the
        /// change in DecTotals and IncTotals. The walk stops at the first ancestor whose action is
        /// None, so ancestors above that item are not touched. Each step reads Parent.Value
        /// directly, so every file passed in needs such an ancestor before its chain of parents
        /// runs out.
        /// </summary>
        private void CheckParentsNotDeleteOrNoAction(SyncTree File, bool UseFileAction)
        {
            SyncTree Parent = (SyncTree)File.Parent;
            // CheckItemShouldHaveActionBecauseChildrenCopy is called before the loop test reads
            // Action, so any change it makes is seen by that test. When it returns true, the
            // parent is counted with IncTotals without a DecTotals first.
            if (Parent.Value.CheckItemShouldHaveActionBecauseChildrenCopy())
            {
                _SyncPlanPair.Stats.IncTotals(Parent);
            }

            while (Parent.Value.Action != SyncActionType.None)
            {
                _SyncPlanPair.Stats.DecTotals(Parent);
                if (Parent.Value.Delete)
                {
                    Parent.Value.Delete = false;
                    // Only ancestors that were deleted take the file's action; ancestors that had
                    // an action and no delete keep theirs.
                    if (UseFileAction) Parent.Value.Action = File.Value.Action;
                }
                _SyncPlanPair.Stats.IncTotals(Parent);

                Parent = (SyncTree)Parent.Parent;
                // The same check runs for each newly reached ancestor before the while test
                // decides whether to go on.
                if (Parent.Value.CheckItemShouldHaveActionBecauseChildrenCopy())
                {
                    _SyncPlanPair.Stats.IncTotals(Parent);
                }
            }

        }

        /// <summary>
        /// Runs every pair of the plan after a chain of optional checks, each switched on by its
        /// flag: unviewed pairs, items still needing a choice, a start confirmation, older-date
        /// overwrites and deletions. A declined prompt, an aborted search or a blocking count
        /// returns without running. Only when all checks pass is RunSync called, with no pair and
        /// no file list.
        /// </summary>
        internal void RunSyncAll(bool CheckAllPairsViewed, bool StopAttention, bool ConfirmStartRun, bool ConfirmOlder, bool ConfirmDelete, bool Interactive)
        {
            if (_SyncPlan == null)
                throw new Exception("There is no sync plan to run");

            // Warn if a pair with changes hasn't been looked at
            if (CheckAllPairsViewed)
            {
                // Only the first unviewed pair with children triggers the prompt, and the break
                // means at most one prompt however many such pairs exist.
                foreach (SyncPlanPair Pair in _SyncPlan.Pairs)
                {
                    if (Pair.SyncTree.HasChildren && !Pair.Viewed)
                    {
                        if (!Prompt.Confirm("Not all of the " + OptionalDialogTools.NonStaticText(_SyncPlan.Pairs.Count.ToString()) + " sync pairs in the plan have been viewed." + Environment.NewLine + Environment.NewLine + "Changes in the pairs that have not been viewed will be synced as planned." + Environment.NewLine + Environment.NewLine + "Do you want to run the sync anyway?", false, true, OptionalDialogStoreType.Ok, false))
                            return;
                        break;
                    }
                }
            }

            // Stop on items that need the user's attention
            if (StopAttention)
            {
                // Each of the three attention counts blocks the run outright: the first matching
                // item is shown and an error is given, with no option to continue. If the search
                // is aborted, the method returns without the error.
                if (_SyncPlan.TotalFilesUnknown > 0)
                {
                    if (!ShowFirstMatch(new SyncTreeFindCriteria(SyncActionType.Unknown))) return;
                    Prompt.Error("There are " + _SyncPlan.TotalFilesUnknown.ToString() + " file(s) with an unknown action. Choose an action for them before running the sync.");
                    return;
                }

                if (_SyncPlan.TotalFilesModifiedOnBothSides > 0)
                {
                    if (!ShowFirstMatch(new SyncTreeFindCriteria(SyncActionType.ModifiedOnBothSides))) return;
                    Prompt.Error("There are " + _SyncPlan.TotalFilesModifiedOnBothSides.ToString() + " file(s) modified on both sides. Choose an action for them before running the sync.");
                    return;
                }

                if (_SyncPlan.TotalItemsSpecialAttention > 0)
                {
                    if (!ShowFirstMatch(new SyncTreeFindCriteria() { SpecialAttention = true })) return;
                    Prompt.Error("There are " + _SyncPlan.TotalItemsSpecialAttention.ToString() + " item(s) that need attention. Resolve them before running the sync.");
                    return;
                }
            }

            // The start confirmation comes after the attention checks and before the older-date
            // and delete confirmations, so those are asked only once the user has agreed to run.
            if (ConfirmStartRun && !Prompt.Confirm("Run the sync now?", false))
                return;

            // This check and the delete check below both show the first matching item before
            // asking, and declining either one stops the run.
            if (ConfirmOlder && _SyncPlan.TotalFilesOlderDate > 0)
            {
                if (!ShowFirstMatch(new SyncTreeFindCriteria() { OlderDate = true })) return;
                if (!Prompt.Confirm("There are " + _SyncPlan.TotalFilesOlderDate.ToString() + " file(s) that will overwrite a newer file. Continue?", false))
                    return;
            }

            if (ConfirmDelete && _SyncPlan.TotalItemsToDelete > 0)
            {
                if (!ShowFirstMatch(new SyncTreeFindCriteria(true))) return;
                if (!Prompt.Confirm("There are " + _SyncPlan.TotalItemsToDelete.ToString() + " item(s) that will be deleted. Continue?", false))
                    return;
            }

            // Passing null for the pair and the file list means a run of the whole plan, unlike
            // RunSyncSelected, which passes the current pair and its list.
            RunSync(null, null, Interactive);
        }

        // Shows the plan with the first match selected, returns false if the search was aborted
        private bool ShowFirstMatch(SyncTreeFindCriteria Criteria)
        {
            // Callers return without running when this gives false. When the min command-line
            // switch is present, the main form is also restored after the search.
            this.MainForm.ShowSyncPlan();
            SelectedFile = null;
            SelectNextMatchInAllPairs(Criteria);
            if (Aborted)
                return false;

            if (CommandLine.SwitchExists("min"))
                this.MainForm.Restore();

            return true;
        }

        /// <summary>
        /// Runs only the selected items of the current pair, using a fresh SyncPlanStats that
        /// counts just those items instead of the whole plan's totals. It checks for items that
        /// need a choice, adds the items the selection depends on, and confirms the count and any
        /// deletions. It then calls RunSync interactively with _SyncPlanPair and the final list.
        /// </summary>
        internal void RunSyncSelected()
        {
            SyncPlanStats Stats = new SyncPlanStats();
            List<SyncTree> Files;

            AppStatus.BusyOn("Checking Selected Files...");
            try
            {
                // The selection is copied into a list so items can be appended to it and the same
                // list can be handed to RunSync.
                Files = new List<SyncTree>(this.GetSelectedFilesWithAction(true));
                foreach (SyncTree File in Files)
                {
                    Stats.IncTotals(File);
                }
            }
            finally
            {
                AppStatus.BusyOff();
            }

            // Stop on items that need the user's attention
            if (Stats.TotalFilesUnknown > 0)
            {
                // The first item in list order with this state becomes SelectedFile before the
                // error. As in RunSyncAll, any count above zero stops the run.
                this.MainForm.ShowSyncPlan();
                SelectedFile = null;
                foreach (SyncTree File in Files)
                {
                    if (File.Value.Action == SyncActionType.Unknown)
                    {
                        SelectedFile = File;
                        break;
                    }
                }
                Prompt.Error("There are " + Stats.TotalFilesUnknown.ToString() + " file(s) with an unknown action. Choose an action for them before running the sync.");
                return;
            }

            if (Stats.TotalFilesModifiedOnBothSides > 0)
            {
                this.MainForm.ShowSyncPlan();
                SelectedFile = null;
                foreach (SyncTree File in Files)
                {
                    if (File.Value.Action == SyncActionType.ModifiedOnBothSides)
                    {
                        SelectedFile = File;
                        break;
                    }
                }
                Prompt.Error("There are " + Stats.TotalFilesModifiedOnBothSides.ToString() + " file(s) modified on both sides. Choose an action for them before running the sync.");
                return;
            }

            if (Stats.TotalItemsSpecialAttention > 0)
            {
                this.MainForm.ShowSyncPlan();
                SelectedFile = null;
                foreach (SyncTree File in Files)
                {
                    if (File.Value.SpecialAttention)
                    {
                        SelectedFile = File;
                        break;
                    }
                }
                Prompt.Error("There are " + Stats.TotalItemsSpecialAttention.ToString() + " item(s) that need attention. Resolve them before running the sync.");
                return;
            }

            // Add the items the selected ones depend on
            List<SyncTree> ExtraFiles = new List<SyncTree>();
            // Items added here are counted into Stats after the attention checks above have
            // already run, so they affect only the delete count and the item total confirmed
            // below.
            AppStatus.BusyOn("Adding Dependent Items...");
            try
            {
                foreach (SyncTree File in Files)
                {
                    // Items that have already succeeded bring in no dependents.
                    if (File.Value.Result == SyncResult.Succeeded)
                        continue;

                    if (File.Value.Delete)
                    {
                        // Deleting a directory deletes everything below it
                        foreach (SyncTree ChildFile in File.AllChildren())
                        {
                            // Example: selecting a deleted folder with two children adds both
                            // children unless they are already selected; the two Contains checks
                            // keep each item in the list only once.
                            if (!Files.Contains(ChildFile) && !ExtraFiles.Contains(ChildFile))
                                ExtraFiles.Add(ChildFile);
                        }
                    }
                    else if (File.Value.WillBeCopied)
                    {
                        // Parents that are copied have to go along
                        foreach (SyncTree PathFile in File.NodesInPath(false))
                        {
                            // Ancestors along the path that will also be copied are added; the
                            // file itself and ancestors that are not copied are skipped.
                            if (PathFile != File && PathFile.Value.WillBeCopied && !Files.Contains(PathFile) && !ExtraFiles.Contains(PathFile))
                                ExtraFiles.Add(PathFile);
                        }
                    }
                }

                if (ExtraFiles.Count > 0)
                {
                    foreach (SyncTree ExtraFile in ExtraFiles)
                    {
                        Files.Add(ExtraFile);
                        Stats.IncTotals(ExtraFile);
                    }

                    // The tree selection is replaced by the full list, and the flat list view is
                    // given the same selection only when the tree is not the view being shown.
                    vtSyncTree.SelectedItems = Files;
                    if (!_ShowingTree)
                        vtSyncList.SelectedItems = vtSyncTree.SelectedItems;
                }
            }
            finally
            {
                AppStatus.BusyOff();
            }

            // The count includes the dependent items added above.
            if (!Prompt.Confirm("Run the sync for the " + OptionalDialogTools.NonStaticText(Files.Count.ToString()) + " selected item(s)?", false))
                return;

            if (Stats.TotalItemsToDelete > 0)
            {
                this.MainForm.ShowSyncPlan();
                if (!Prompt.Confirm("There are " + Stats.TotalItemsToDelete.ToString() + " item(s) that will be deleted. Continue?", false))
                    return;
            }

            // The run is always interactive here, and it is limited to the current pair and the
            // collected list.
            RunSync(_SyncPlanPair, Files, true);
        }
    }
}
