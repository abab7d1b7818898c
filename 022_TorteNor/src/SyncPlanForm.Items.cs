/*
 * Defines private carrier types that hand plan and run results, inputs and progress messages
 * between the form and the work it starts, along with lazy filters that pick items from the sync
 * tree. All the filters are iterator methods, so none of their checks run until a caller
 * enumerates them, and each yields items in the order of its source. The two find methods stop as
 * soon as the form's Aborted flag is set. The retry and organize filters throw when they meet an
 * action type that is not expected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using TORTALIX.WinControls;
using LorneTor;

using DevComponents.DotNetBar;

using TORTALIX.General;
using TORTALIX.WinTree;
using TORTALIX.Company;
using TorteNor.Properties;
using System.Runtime.ConstrainedExecution;
using TORTALIX.DiffApp;
namespace TorteNor
{
    public partial class SyncPlanForm : SubForm
    {
        /// <summary>
        /// Groups what plan creation produces: the plan, a detailed and a summary report, and
        /// whether the work stopped early and why.
        /// </summary>
        private class SyncPlanProcessResult
        {
            public SyncPlan SyncPlan;
            public SyncReport Report;
            public SyncReport SummaryReport;
            public bool Aborted;
            public AbortReason AbortReason;
        }
        /// <summary>
        /// Read-only pair of an announcement kind and its event arguments; both are fixed by the
        /// constructor and only exposed through getters.
        /// </summary>
        private class CreatePlanAnnounce
        {
            private CreatePlanAnnounceType _AnnounceType;
            private EventArgs _EventArgs;
            public CreatePlanAnnounce(CreatePlanAnnounceType AnnounceType, EventArgs EventArgs)
            {
                _AnnounceType = AnnounceType;
                _EventArgs = EventArgs;
            }
            public CreatePlanAnnounceType AnnounceType { get { return _AnnounceType; } }
            public EventArgs EventArgs { get { return _EventArgs; } }
        }
        /// <summary>
        /// Bundles what a run needs: the project, the plan, the plan pair, and the tree items
        /// chosen for the run.
        /// </summary>
        private class SyncRunProcessInput
        {
            public SyncProject SyncProject;
            public SyncPlan SyncPlan;
            public SyncPlanPair SyncPlanPair;
            public List<SyncTree> SelectedItems;
        }
        private class SyncRunProcessResult
        {
            public SyncRun SyncRun;
            public SyncReport Report;
            public SyncReport SummaryReport;
            public bool Aborted;
            public AbortReason AbortReason;
            /// <summary>
            /// Adds to the plan-style result a flag recording whether any access-denied errors came
            /// up during the run.
            /// </summary>
            public bool AccessDeniedErrorsOccurred;
        }
        private class SyncRunAnnounce
        {
            private SyncRunAnnounceType _AnnounceType;
            private int _ItemsProcessed;
            private int _TotalItems;
            private long _ItemsProcessedSize;
            private long _TotalItemsSize;
            private int _ItemsFailed;
            private int _ItemsSizeProgressPercentComplete;
            private EventArgs _EventArgs;
            /// <summary>
            /// Reads every counter from the runner once, here, so the announcement keeps these
            /// values even if the runner's counters move on before the message is read.
            /// </summary>
            public SyncRunAnnounce(LorneTor.SyncRunner SyncRunner, SyncRunAnnounceType AnnounceType, EventArgs EventArgs)
            {
                _AnnounceType = AnnounceType;
                _ItemsProcessed = SyncRunner.ItemsProcessed;
                _TotalItems = SyncRunner.TotalItems;
                _ItemsProcessedSize = SyncRunner.ItemsProcessedSize;
                _TotalItemsSize = SyncRunner.TotalItemsSize;
                _ItemsFailed = SyncRunner.ItemsFailed;
                _ItemsSizeProgressPercentComplete = SyncRunner.ItemsSizeProgressPercentComplete;
                _EventArgs = EventArgs;
            }
            public SyncRunAnnounceType AnnounceType { get { return _AnnounceType; } }
            public int ItemsProcessed { get { return _ItemsProcessed; } }
            public int TotalItems { get { return _TotalItems; } }
            public long ItemsProcessedSize { get { return _ItemsProcessedSize; } }
            public long TotalItemsSize { get { return _TotalItemsSize; } }
            public int ItemsFailed { get { return _ItemsFailed; } }
            public int ItemsSizeProgressPercentComplete { get { return _ItemsSizeProgressPercentComplete; } }
            public EventArgs EventArgs { get { return _EventArgs; } }
        }

        /// <summary>
        /// Tests each list item in order against the criteria, passing along the pair's transforms,
        /// and yields the matches. Aborted is checked before each item, so setting it stops
        /// enumeration partway through without an error.
        /// </summary>
        private IEnumerable<SyncTree> FindSyncTreeItems(List<SyncTree> List, SyncTreeFindCriteria Criteria, Side PrimarySide, GenericFileSystem LeftFileSystem, GenericFileSystem RightFileSystem)
        {
            foreach (SyncTree Item in List)
            {
                if (this.Aborted) yield break;

                if (Criteria.Matches(PrimarySide, LeftFileSystem, RightFileSystem, this.SyncPair.SyncTransforms, Item))
                {
                    yield return Item;
                }
            }
        }

        /// <summary>
        /// Same matching as the list overload, but walks the items returned by AllChildren on the
        /// given tree.
        /// </summary>
        private IEnumerable<SyncTree> FindSyncTreeItems(SyncTree Tree, SyncTreeFindCriteria Criteria, Side PrimarySide, GenericFileSystem LeftFileSystem, GenericFileSystem RightFileSystem)
        {
            foreach (SyncTree Item in Tree.AllChildren())
            {
                if (this.Aborted) yield break;

                if (Criteria.Matches(PrimarySide, LeftFileSystem, RightFileSystem, this.SyncPair.SyncTransforms, Item))
                {
                    yield return Item;
                }
            }
        }

        private IEnumerable<SyncTree> GetSelectedSyncTreeItems()
        {
            foreach (SyncTree Item in this.vtSyncTree.SelectedItems)
            {
                // Root nodes are never returned, even when they are selected.
                if (Item.IsRoot) continue;

                yield return Item;
            }
        }

        /// <summary>
        /// Yields selected files for a retry, taking only left-side items whose action copies,
        /// stamps or moves. Among those, an item is kept if its sizes compare equal, if the pair
        /// has transforms that can change file content, or if either side's file system reports
        /// that the size may not match for the file name. For example, a left-side CopyLeftToRight
        /// item whose CompareSize is nonzero, with no transforms and neither file system flagging
        /// its name, is skipped.
        /// </summary>
        private IEnumerable<SyncTree> GetRetryToProcess()
        {
            foreach (SyncTree Item in this.GetSelectedFilesInOrder(true))
            {
                SyncActionType Action = Item.Value.Action;
                
                switch (Action)
                {
                case SyncActionType.None:
                    break;
                case SyncActionType.Unknown:
                case SyncActionType.ModifiedOnBothSides:
                case SyncActionType.Delete:
                    break;
                case SyncActionType.CopyLeftToRight:
                case SyncActionType.CopyRightToLeft:
                case SyncActionType.StampLeftToRight:
                case SyncActionType.StampRightToLeft:
                case SyncActionType.MoveLeftToRight:
                case SyncActionType.MoveRightToLeft:
                    if (Item.Value.Item.Side != Side.Left) break;

                    // Because && binds tighter than ||, the transform clause counts only when
                    // HaveTransforms and CanTransformFileContent are both true.
                    if (!(Item.Value.Item.CompareSize() == 0 ||
                        this.SyncPair.HaveTransforms && this.SyncPair.SyncTransforms.CanTransformFileContent ||
                        this.SyncPair.LeftSyncLocation.FileSystem.FileSizeMayNotMatch(Item.Value.Item.GetFileName(SyncPair.PrimaryFileNameSide)) ||
                        this.SyncPair.RightSyncLocation.FileSystem.FileSizeMayNotMatch(Item.Value.Item.GetFileName(SyncPair.PrimaryFileNameSide)))) break;
                    
                    yield return Item;
                    break;
                // Delete-stage actions and any unlisted value fall through to the throw, which
                // ends enumeration with an exception.
                case SyncActionType.MoveLeftToRightDeleteStage:
                case SyncActionType.MoveRightToLeftDeleteStage:
                default:
                    throw new Exception(Resources.Locale.MessageSyncActionTypeNotExpected);
                }
            }

            yield break;
        }
        private IEnumerable<SyncTree> GetSelectedEventItems(bool IncludeChildren)
        {
            // The false argument and IncludeChildren are passed straight to the tree's ordered
            // selection; root nodes are still dropped.
            foreach (SyncTree Item in this.vtSyncTree.GetSelectedItemsInOrder(false, IncludeChildren))
            {
                if (Item.IsRoot) continue;

                yield return Item;
            }
        }
        /// <summary>
        /// Chooses selected files to reorganize by one of two rules. An item marked for deletion is
        /// judged only by direction: Swap keeps all of them, LeftToRight drops right-side items,
        /// and RightToLeft drops left-side items. Any other item is judged by its action instead.
        /// </summary>
        private IEnumerable<SyncTree> GetOrganizeItems(ChangeDirectionType Direction)
        {
            foreach (SyncTree Item in this.GetSelectedFilesInOrder(true))
            {
                if (Item.Value.Delete)
                {
                    switch (Direction)
                    {
                    case ChangeDirectionType.Swap:
                        yield return Item;
                        break;
                    case ChangeDirectionType.LeftToRight:
                        if (Item.Value.Item.Side == Side.Right) break;
                        yield return Item;
                        break;
                    case ChangeDirectionType.RightToLeft:
                        if (Item.Value.Item.Side == Side.Left) break;
                        yield return Item;
                        break;
                    // A direction outside the three handled values stops enumeration with an
                    // exception.
                    default:
                        throw new Exception(Resources.Locale.MessageDirectionNotExpected);
                    }
                    // Skips the action switch, so an item marked for deletion is judged only by
                    // the direction rule above.
                    continue;
                }

                SyncActionType Action = Item.Value.Action;

                switch (Action)
                {
                // Items with no action are never returned.
                case SyncActionType.None:
                    break;
                case SyncActionType.Unknown:
                case SyncActionType.ModifiedOnBothSides:
                case SyncActionType.Delete:
                    // Unknown, ModifiedOnBothSides and Delete actions are returned whatever side
                    // the item is on.
                    yield return Item;
                    break;
                case SyncActionType.CopyLeftToRight:
                case SyncActionType.CopyRightToLeft:
                case SyncActionType.StampLeftToRight:
                case SyncActionType.StampRightToLeft:
                case SyncActionType.MoveLeftToRight:
                case SyncActionType.MoveRightToLeft:
                    // Directional actions are kept only for left-side items.
                    if (Item.Value.Item.Side != Side.Left) break;
                    yield return Item;
                    break;
                case SyncActionType.MoveLeftToRightDeleteStage:
                case SyncActionType.MoveRightToLeftDeleteStage:
                default:
                    throw new Exception(Resources.Locale.MessageSyncActionTypeNotExpected);
                }
            }

            yield break;
        }
    }
}
