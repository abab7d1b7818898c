/*
 * Runs a prepared sync plan between a left and a right file system and returns a HistoryTree of
 * what it did. RunSyncProcess opens both connections, deletes planned items, copies or stamps the
 * rest, then finishes moves by deleting their sources and, if the plan allows, removing source
 * folders left empty. Before each copy or planned delete, CheckItemChanged compares the item with
 * a fresh listing of its folder and fails the item if it no longer matches the plan. Outcomes are
 * written back onto the SyncTree nodes, and Succeeded or InProgress items are added to the
 * history. Progress goes out through the Progress event, whose Cancel flag aborts the run, and
 * snapshot records are updated after each change when UsingSnapshot is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorneTor
{
    /// <summary>
    /// One instance serves one plan pair; the fields below are mutable state shared by the
    /// recursive walks and the event handlers of a run.
    /// </summary>
    public class SyncTreeRunner
    {
        /// <summary>
        /// A handler can set Cancel on the args to abort the run; NotifyProgess turns that into an
        /// abort with reason UserCancelled.
        /// </summary>
        public delegate void ProgressEventHandler(object Sender, SyncTreeRunnerProgressEventArgs e);
        /// <summary>
        /// Raised with a message about one item while it is being processed, for example when a VSS
        /// snapshot is requested for its source file.
        /// </summary>
        public delegate void SyncItemExtraInfoEventHandler(object Sender, SyncItemInfoEventArgs e);
        public delegate void SyncItemFinishedEventHandler(object Sender, SyncItemInfoEventArgs e);


        /// <summary>
        /// Purge settings passed to PurgeArchive.Purge after each file is archived.
        /// </summary>
        private TORTALIX.ArchiveCommon.PurgeOptions _AutoPurge;

        protected SyncRunPair _SyncRunPair;
        /// <summary>
        /// Tag passed with every archived file, built as "SyncId=" plus the run id, e.g.
        /// "SyncId=42" for run 42.
        /// </summary>
        protected string _ArchiveId;
        protected SyncPlanPair _SyncPlanPair;
        protected SyncPair _SyncPair;
        protected SyncTree _SyncTree;

        /// <summary>
        /// Set by Abort and checked between items and inside both recursive walks; once true, the
        /// walks stop and progress callbacks ask the file systems to cancel.
        /// </summary>
        protected bool _Aborted;
        protected AbortReason _AbortReason;
        /// <summary>
        /// Set when a failed item's error message contains "access denied", compared in lower case.
        /// </summary>
        protected bool _AccessDeniedErrorsOccurred;
        protected List<SyncTree> _SelectedItems;

        /// <summary>
        /// Captured from the sync locations in RunSyncProcess; RunSync's finally turns their
        /// read-cache bypass off again.
        /// </summary>
        protected TORTALIX.General.GenericFileSystem _LeftFileSystem;
        protected TORTALIX.General.GenericFileSystem _RightFileSystem;

        /// <summary>
        /// Set for the body of a run so MarkItemFinished can add finished items; cleared when the
        /// run completes normally.
        /// </summary>
        protected HistoryTree _HistoryTree;

        /// <summary>
        /// Direction of the file transfer in progress; transform handlers compare it with the
        /// transforms' sequence direction to decide whether to swap before and after stages.
        /// </summary>
        SyncDirectionType _CurrentTransferDirection;
        /// <summary>
        /// Temporary folder holding a copy of a VSS snapshot file, reset to null at the start of
        /// each transfer; CopyItem's finally deletes it when it is set.
        /// </summary>
        string _TempDirName;
        /// <summary>
        /// Destination files whose time stamps the file system may not keep as set, keyed by
        /// lower-cased file name; ProcessReupdateItems re-reads them from the folder listing, saves
        /// their snapshot records and clears the dictionary.
        /// </summary>
        Dictionary<String, TORTALIX.General.DirectoryListItem> _ReupdateItemsLeft = new Dictionary<String, TORTALIX.General.DirectoryListItem>();
        Dictionary<String, TORTALIX.General.DirectoryListItem> _ReupdateItemsRight = new Dictionary<String, TORTALIX.General.DirectoryListItem>();
        /// <summary>
        /// Snapshots are used unless a caller switches this off before the run.
        /// </summary>
        bool _UsingSnapshot = true;

        // Props used to detect file changes before processing
        private string _CurrentCheckPath;
        /// <summary>
        /// Lower-cased name to current listing item for the folder at _CurrentCheckPath; rebuilt
        /// only when CheckItemChanged sees a different DirPath, so consecutive items of one folder
        /// share one listing.
        /// </summary>
        private Dictionary<String, TORTALIX.General.DirectoryListItem> _LeftItems;
        private Dictionary<String, TORTALIX.General.DirectoryListItem> _RightItems;

        // process vars
        private string _FileSystemProgressMessage;
        /// <summary>
        /// Size treated as 100% for progress percentages; set from the item's PrimarySize before
        /// each file transfer.
        /// </summary>
        private long _CurrentFileSize;
        /// <summary>
        /// True while verifying after a copy, which makes file progress report byte counts shifted
        /// past _CurrentFileSize.
        /// </summary>
        private bool _Verifying;

        /// <summary>
        /// Where content transforms are applied during a transfer, chosen by InitTransforms from
        /// whether the transform sequence's source and destination are FileSystemWindows instances.
        /// </summary>
        private enum TransformStage
        {
            None,
            /// <summary>
            /// Transform the source into a temp file, then send that temp file.
            /// </summary>
            BeforeTransfer,
            /// <summary>
            /// Send into a temp destination, then transform it into the final destination.
            /// </summary>
            AfterTransfer,
            /// <summary>
            /// Neither side is FileSystemWindows: transform the intermediate file the file system
            /// reports in the middle of a transfer.
            /// </summary>
            TranferIntermediate,
            /// <summary>
            /// Both sides are FileSystemWindows: the copy itself is replaced by a transform from
            /// source to destination.
            /// </summary>
            TransferCopy
        }
        /// <summary>
        /// Set once per run by InitTransforms; the before and after handlers may swap its meaning
        /// per file when a transfer runs against the sequence direction.
        /// </summary>
        TransformStage _TransformStage;
        /// <summary>
        /// Temp file made in FileSystemBeforeTransfer and cleared in FileSystemAfterTransfer,
        /// carrying state between the paired events of one transfer.
        /// </summary>
        string _TransformTempFileName;


        // ***********************************************************************
        public SyncTreeRunner(SyncRunPair SyncRunPair, SyncPlanPair SyncPlanPair, TORTALIX.ArchiveCommon.PurgeOptions AutoPurge)
        {
            // Only stores references and builds the archive tag; no file system is touched until
            // RunSync.
            _SyncRunPair = SyncRunPair;
            _ArchiveId = "SyncId=" + SyncRunPair.Id.ToString();
            _SyncPlanPair = SyncPlanPair;
            _SyncPair = _SyncPlanPair.SyncPair;
            _SyncTree = _SyncPlanPair.SyncTree;
            _AutoPurge = AutoPurge;
        }

        // ***********************************************************************
        public SyncRunPair SyncRunPair
        {
            get { return _SyncRunPair; }
        }

        // ***********************************************************************
        public SyncPlanPair SyncPlanPair
        {
            get { return _SyncPlanPair; }
        }

        // ***********************************************************************
        public SyncPair SyncPair
        {
            get { return _SyncPair; }
        }

        // ***********************************************************************
        public SyncTree SyncTree
        {
            get { return _SyncTree; }
        }

        // ***********************************************************************
        public bool UsingSnapshot
        {
            // When false, CopyItem, DeleteItem and the empty-folder cleanup skip every snapshot
            // save and delete, and CopyItem queues no re-update items.
            get { return _UsingSnapshot; }
            set { _UsingSnapshot = value; }
        }

        // ***********************************************************************
        public bool Aborted
        {
            get { return _Aborted; }
        }

        // ***********************************************************************
        private void Abort()
        {
            // Only sets the flag; callers set _AbortReason themselves, and work stops at the next
            // Aborted check rather than at once.
            _Aborted = true;
        }

        /// <summary>
        /// Reason the sync was aborted, this only has a value if the user cancelled the sync or it terminated due to an error
        /// </summary>
        public AbortReason AbortReason
        {
            get { return _AbortReason; }
        }

        // ***********************************************************************
        public bool AccessDeniedErrorsOccurred
        {
            get { return _AccessDeniedErrorsOccurred; }
        }

        // ***********************************************************************
        private void NotifyProgess(String Message, long BytesProcessed, long BytesProcessedProgress)
        {
            // Raises Progress synchronously, so every progress message is a point where a handler
            // can cancel the run.
            var evnt = new SyncTreeRunnerProgressEventArgs(Message);
            evnt.BytesProcessed = BytesProcessed;
            evnt.BytesProcessedProgress = BytesProcessedProgress;

            this.OnProgress(evnt);

            if (evnt.Cancel == true)
            {
                Abort();
                _AbortReason = AbortReason.UserCancelled;
            }
        }

        // ***********************************************************************
        private void NotifyProgess(string Message)
        {
            // Plain status messages report zero bytes.
            NotifyProgess(Message, 0, 0);
        }

        public event SyncTreeRunner.ProgressEventHandler Progress;

        // ***********************************************************************
        protected virtual void OnProgress(SyncTreeRunnerProgressEventArgs e)
        {
            if (Progress != null)
            {
                Progress(this, e);
            }
        }

        public event SyncTreeRunner.SyncItemExtraInfoEventHandler ItemExtraInfo;

        // ***********************************************************************
        protected virtual void OnItemExtraInfo(SyncItemInfoEventArgs e)
        {
            if (ItemExtraInfo != null)
                ItemExtraInfo(this, e);
        }

        public event SyncTreeRunner.SyncItemFinishedEventHandler ItemFinished;

        // ***********************************************************************
        protected virtual void OnItemFinished(SyncItemInfoEventArgs e)
        {
            if (ItemFinished != null)
                ItemFinished(this, e);
        }

        /// <summary>
        /// Indicates specific sync nodes to process, if null everything will be processed
        /// </summary>
        public List<SyncTree> SelectedItems
        {
            get { return _SelectedItems; }
            set { _SelectedItems = value; }
        }


        // ***********************************************************************
        public HistoryTree RunSync()
        {
            // Wraps RunSyncProcess so the read-cache bypass it switches on is switched off again
            // even when the run throws.
            try
            {
                return RunSyncProcess();
            }
            finally 
            {
                _LeftFileSystem.IgnoreCacheForReads = false;
                _RightFileSystem.IgnoreCacheForReads = false;
            }
        }

        // ***********************************************************************
        public HistoryTree RunSyncProcess()
        {
            _Aborted = false;
            _AccessDeniedErrorsOccurred = false;

            // The history root pairs the two location paths; it is returned with nothing added to
            // it when either connection fails to open.
            HistoryTree retVal = new HistoryTree(new HistoryTreeNodeInfo(new DualDirectoryListItem(_SyncPair.LeftSyncLocation.Path, _SyncPair.RightSyncLocation.Path, new TORTALIX.General.FileInfoCache(true), new TORTALIX.General.FileInfoCache(true))));

            _SyncPair.InitFileSystemArchiveSettings();

            // we cache the file systems connection variables here and restore on exit
            // if an error causes the close connection to fail we will close directory
            // connections we should not

            _LeftFileSystem = _SyncPair.LeftSyncLocation.FileSystem;
            _RightFileSystem = _SyncPair.RightSyncLocation.FileSystem;
            // Reads bypass the file-system cache for the whole run, so listings such as those in
            // CheckItemChanged and ProcessReupdateItems are read from the file system.
            _LeftFileSystem.IgnoreCacheForReads = true;
            _RightFileSystem.IgnoreCacheForReads = true;

            // Recorded before opening so the finally blocks below close only connections this run
            // opened and leave a caller's open connection alone.
            bool leftAlreadyConnected = _LeftFileSystem.Connected;
            bool rightAlreadyConnected = _RightFileSystem.Connected;

            try
            {
                // A failure to open either connection aborts with LostConnection and returns the
                // empty history instead of throwing.
                _LeftFileSystem.OpenConnection();
            }
            catch
            {
                Abort();
                _AbortReason = AbortReason.LostConnection;
                return retVal;
            }

            // The nested try/finally blocks close the right connection before the left one, and
            // each close runs even when the work or the other close threw.
            try
            {
                try
                {
                    _RightFileSystem.OpenConnection();
                }
                catch
                {
                    Abort();
                    _AbortReason = AbortReason.LostConnection;
                    return retVal;
                }

                try
                {
                    // MarkItemFinished adds to this tree while the run is active.
                    _HistoryTree = retVal;

                    // Planned deletes run as their own pass over the whole tree before any copy,
                    // and the pass is skipped when the plan counts none.
                    if (_SyncPlanPair.Stats.TotalItemsToDelete > 0)
                    {
                        DeleteItems(_SyncTree, "Root", _SyncPair.LeftSyncLocation.FileSystem.RootDirectory, _SyncPair.RightSyncLocation.FileSystem.RootDirectory);
                    }

                    if (!Aborted)
                    {
                        try
                        {
                            // Transform handlers stay attached through the copy pass and the move
                            // delete pass, and the finally detaches them even when copying throws.
                            InitTransforms();

                            // Filled by the move delete pass with source folders from which moved
                            // items were removed, for the empty-folder cleanup below.
                            List<string> LeftPathsWithDeletes = new List<string>();
                            List<string> RightPathsWithDeletes = new List<string>();
                            // Copy pass: creates folders, copies and stamps files; a move whose
                            // copy succeeded is left InProgress with a DeleteStage action for the
                            // pass below.
                            CopyItems(_SyncTree, "Root", _SyncPair.LeftSyncLocation.FileSystem.RootDirectory, _SyncPair.RightSyncLocation.FileSystem.RootDirectory, false);
                     
                            if (_SyncPlanPair.Stats.TotalItemsToMove > 0)
                            {
                                if (!Aborted)
                                {
                                    // Move delete pass: MoveMode true makes DeleteItems remove
                                    // only the source side of items the copy pass left InProgress.
                                    DeleteItems(_SyncTree, "Root", _SyncPair.LeftSyncLocation.FileSystem.RootDirectory, _SyncPair.RightSyncLocation.FileSystem.RootDirectory, true, LeftPathsWithDeletes, RightPathsWithDeletes);
                                }

                                // Puts the plain move actions back on every node after the delete
                                // stage; items whose copy failed never received a DeleteStage
                                // action and are left as they are.
                                foreach (SyncTree item in _SyncTree.AllChildren())
                                {
                                    switch (item.Value.Action)
                                    {
                                        case SyncActionType.MoveLeftToRightDeleteStage:
                                            item.Value.Action = SyncActionType.MoveLeftToRight;
                                            break;

                                        case SyncActionType.MoveRightToLeftDeleteStage:
                                            item.Value.Action = SyncActionType.MoveRightToLeft;
                                            break;
                                    } // select
                                } // next
                            } // if TotalItemsToMove > 0

                            // DeleteItems adds a folder only after walking its children, so a
                            // parent on the list is checked after its emptied subfolders are
                            // removed; a parent is listed only if moved items sat directly in it.
                            if (!Aborted && _SyncPlanPair.Stats.TotalItemsToMove > 0 && _SyncPlanPair.SyncLogic.MoveDeleteEmptyDir)
                            {
                                // Cleanup empty scr dirs
                                foreach (string path in LeftPathsWithDeletes)
                                {
                                    if (Aborted) break;
                                    // The folder may already be gone, removed by the copy or
                                    // earlier in this loop, so it is only deleted if it still
                                    // exists and is empty.
                                    if (_LeftFileSystem.DirectoryExists(path))
                                    {
                                        if (!_LeftFileSystem.DirectoryHasContents(path))
                                        {
                                            NotifyProgess("Deleting folder \"" + path + "\"");
                                            // Attempt to delete IS REQUIRED. The src dir may have been removed in the copy operation
                                            // by calls to ".\" or "..\"
                                            try
                                            {
                                                _LeftFileSystem.DeleteDirectory(path);
                                                // The snapshot folder record is removed only after
                                                // the real folder was deleted.
                                                if (UsingSnapshot == true)
                                                    _SyncPair.DeleteLeftSnapshotDir(path);
                                            }
                                            catch (Exception ex)
                                            {
                                                // catch and ignore, the dir has been removed in the copy operation
                                            } // catch and ignore, the dir has been removed in the copy operation
                                        } // if successfully deleted the dir on the left side
                                    } // if exists on the left side
                                } // next LeftPath

                                // Same cleanup for the right side, using the right snapshot.
                                foreach (string path in RightPathsWithDeletes)
                                {
                                    if (Aborted) break;
                                    if (_RightFileSystem.DirectoryExists(path))
                                    {
                                        if (!_RightFileSystem.DirectoryHasContents(path))
                                        {
                                            NotifyProgess("Deleting folder \"" + path + "\"");
                                            // Attempt to delete IS REQUIRED. The src dir may have been removed in the copy operation
                                            // by calls to ".\" or "..\"
                                            try
                                            {
                                                _RightFileSystem.DeleteDirectory(path);
                                                if (UsingSnapshot == true)
                                                    _SyncPair.DeleteRightSnapshotDir(path);
                                            }
                                            catch (Exception ex)
                                            {
                                                // catch and ignore, the dir has been removed in the copy operation
                                            } // catch and ignore, the dir has been removed in the copy operation
                                        } // if directory was successfully deleted from the right side
                                    } // if exists on the right side
                                } // next RightPath
                            } // if MoveDeleteEmptyDir
                        }
                        finally
                        {
                            DeInitTransforms();
                        }
                    } // not aborted
                }
                finally
                {
                    // Close failures are swallowed so they cannot replace an exception from the
                    // run or stop the left side from closing.
                    if (rightAlreadyConnected == false)
                    {
                        try
                        {
                            _RightFileSystem.CloseConnection();
                        }
                        catch (Exception ex)
                        {
                            // catch and ignore
                        } // catch and ignore
                    } // if right connection was already open
                }
            }
            finally
            {
                if (leftAlreadyConnected == false)
                {
                    try
                    {
                        _LeftFileSystem.CloseConnection();
                    }
                    catch (Exception ex)
                    {
                        // catch and ignore
                    } // catch and ignore
                } // if left connection was already open
                // Drops the cached folder listings so the next run's first CheckItemChanged reads
                // a fresh listing.
                _CurrentCheckPath = null;
                _LeftItems = null;
                _RightItems = null;
            }

            // Cleared only when no exception escaped; MarkItemFinished needs it set for the whole
            // run.
            _HistoryTree = null;
            return retVal;
        }

        // ***********************************************************************
        private void DeleteItems(SyncTree Parent, string DirPath, string LeftPath, string RightPath, bool MoveMode = false, List<string> LeftPathsWithDeletes = null, List<string> RightPathsWithDeletes = null)
        {
            // Walks the tree depth-first, handling each child's subtree before the child, so a
            // folder's contents are deleted before the folder (DeleteItem refuses non-empty
            // folders). In normal mode it deletes Delete items not yet Succeeded; in MoveMode it
            // deletes the source side of moved items left InProgress and records their parent
            // folders. DirPath starts as "Root" and grows by primary-side names.
            bool deletedFromLeft = false;
            bool deletedFromRight = false;
            foreach (SyncTree item in Parent.Children)
            {
                // Checked before and after the recursion so an abort deep in the tree unwinds
                // every level without touching more items.
                if (Aborted)
                    return;
                DeleteItems(item, TORTALIX.General.FileTools.CombinePath(DirPath, item.Value.Item.GetFileName(_SyncPair.PrimaryFileNameSide)), TORTALIX.General.FileTools.CombinePath(LeftPath, item.Value.Item.LeftFileName), TORTALIX.General.FileTools.CombinePath(RightPath, item.Value.Item.RightFileName), MoveMode, LeftPathsWithDeletes, RightPathsWithDeletes);
                if (Aborted)
                    return;
                if (MoveMode == true)
                {
                    // InProgress together with WillBeMoved marks a move whose copy succeeded; a
                    // failed copy leaves the item Failed, so its source is kept.
                    if (item.Value.Result == SyncResult.InProgress && item.Value.WillBeMoved == true)
                    {
                        // A null selection means every node; a node not in the selection is not
                        // deleted, but its descendants are still walked above.
                        if (_SelectedItems == null || _SelectedItems.Contains(item))
                        {
                            DeleteItem(item, DirPath, TORTALIX.General.FileTools.CombinePath(LeftPath, item.Value.Item.LeftFileName), TORTALIX.General.FileTools.CombinePath(RightPath, item.Value.Item.RightFileName));
                            // The flag chooses which folder list receives LeftPath or RightPath
                            // once the loop ends.
                            if (item.Value.Action == SyncActionType.MoveLeftToRightDeleteStage)
                            {
                                deletedFromLeft = true;
                            }
                            else
                            {
                                // MoveRightToLeft
                                deletedFromRight = true;
                            }
                        }
                    }
                }
                else
                {
                    // Items already Succeeded are not deleted again.
                    if (item.Value.Result != SyncResult.Succeeded && item.Value.Delete == true)
                    {
                        if (_SelectedItems == null || _SelectedItems.Contains(item))
                        {
                            DeleteItem(item, DirPath, TORTALIX.General.FileTools.CombinePath(LeftPath, item.Value.Item.LeftFileName), TORTALIX.General.FileTools.CombinePath(RightPath, item.Value.Item.RightFileName));
                        }
                    }
                }
            } // next

            // The root is never added, so the empty-folder cleanup never removes a sync root; in
            // normal mode both flags stay false and the null lists are not touched.
            if (DirPath != "Root")
            {
                if (deletedFromLeft == true)
                    LeftPathsWithDeletes.Add(LeftPath);
                if (deletedFromRight == true)
                    RightPathsWithDeletes.Add(RightPath);
            }
        }

        // ***********************************************************************
        private void ArchiveFile(TORTALIX.General.GenericFileSystem FileSystem, string FileName, DateTime TimeStampUtc)
        {
            // Archives the file under _ArchiveId with the given time stamp, then purges that
            // file's archive by _AutoPurge. Each step's failure is rethrown wrapped with a message
            // naming the step, and the caller's catch then fails the item before anything is
            // deleted or overwritten.
            NotifyProgess("Archiving file \"" + FileName + "\"");
            try
            {
                FileSystem.ArchiveFile(FileName, String.Empty, _ArchiveId, TimeStampUtc);
            }
            catch (Exception ex)
            {
                throw new Exception("Archiving failed", ex);
            }
            try
            {
                TORTALIX.ArchiveCommon.PurgeArchive.Purge(FileSystem.GetArchiveFileName(FileName), _AutoPurge);
            }
            catch (Exception ex)
            {
                throw new Exception("Archive purge failed", ex);
            }
        } // ArchiveFile

        // ***********************************************************************
        private void DeleteItem(SyncTree Item, string DirPath, string LeftFileName, string RightFileName)
        {
            // Checked first; a dropped connection aborts the whole run instead of failing only
            // this item.
            if (_LeftFileSystem.Connected == false || _RightFileSystem.Connected == false)
            {
                Abort();
                _AbortReason = AbortReason.LostConnection;
                return;
            }


            bool deleteLeft = false;
            bool deleteRight = false;
            // A planned delete removes whichever sides exist; a move delete stage removes only the
            // source side.
            if (Item.Value.Delete == true)
            {
                deleteLeft = Item.Value.Item.HasLeft;
                deleteRight = Item.Value.Item.HasRight;
            }
            else
            {
                if (Item.Value.Action == SyncActionType.MoveLeftToRightDeleteStage)
                    deleteLeft = true;
                else if (Item.Value.Action == SyncActionType.MoveRightToLeftDeleteStage)
                    deleteRight = true;
                else
                    throw new Exception("Inavlid action for delete");
            } // if Action.Delete == true

            try
            {
                // Only planned deletes are checked against the listing here; a move's source was
                // checked when its copy ran.
                if (Item.Value.Delete == true)
                {
                    // delete, check it hasn't changed
                    CheckItemChanged(Item, DirPath, LeftFileName, RightFileName);
                }

                // Archiving happens before the delete, and an archive failure throws into the
                // catch below, so the file is not deleted.
                if (Item.Value.Item.File == true && Item.Value.Archive == SyncArchiveType.Yes)
                {
                    if (deleteLeft == true)
                        ArchiveFile(_LeftFileSystem, LeftFileName, Item.Value.Item.LeftInfo.LastWriteTimeUtc);
                    if (deleteRight == true)
                        ArchiveFile(_RightFileSystem, RightFileName, Item.Value.Item.RightInfo.LastWriteTimeUtc);
                }

                // An abort from a progress handler during archiving stops here with nothing
                // deleted and no result set on the item.
                if (Aborted)
                    return;
                if (Item.Value.Item.Directory == true)
                {
                    // Both sides are checked before either folder is deleted, so a non-empty
                    // folder on one side leaves the other side's folder in place.
                    if (deleteLeft == true && _LeftFileSystem.DirectoryHasContents(LeftFileName))
                        throw new Exception("Cannot delete folder because it has contents");
                    if (deleteRight == true && _RightFileSystem.DirectoryHasContents(RightFileName))
                        throw new Exception("Cannot delete folder because it has contents");

                    if (deleteLeft == true)
                    {
                        NotifyProgess("Deleting folder \"" + LeftFileName + "\"");
                        _LeftFileSystem.DeleteDirectory(LeftFileName);
                    }
                    if (deleteRight == true)
                    {
                        NotifyProgess("Deleting folder \"" + RightFileName + "\"");
                        _RightFileSystem.DeleteDirectory(RightFileName);
                    }
                }
                else
                {
                    if (deleteLeft == true)
                    {
                        NotifyProgess("Deleting file \"" + LeftFileName + "\"");
                        TORTALIX.General.Logging.WriteLine("Delete left file " + LeftFileName, "RunSyncPlan");
                        _LeftFileSystem.DeleteFile(LeftFileName, true);
                    }
                    if (deleteRight == true)
                    {
                        NotifyProgess("Deleting file \"" + RightFileName + "\"");
                        TORTALIX.General.Logging.WriteLine("Delete right file " + RightFileName, "RunSyncPlan");
                        _RightFileSystem.DeleteFile(RightFileName, true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure marks only this item Failed and reports it; the walk goes on with
                // the next item.
                Item.Value.Result = SyncResult.Failed;
                Item.Value.ErrorMessage = TORTALIX.General.ExceptionHandler.ExceptionMessagesLine(ex);
                if (Item.Value.ErrorMessage.ToLower().Contains("access denied"))
                    _AccessDeniedErrorsOccurred = true;

                MarkItemFinished(Item);
                return;
            }

            // delete from checked file list
            _SyncPair.DeleteCheckedFile(TORTALIX.General.FileTools.CombinePath(DirPath, Item.Value.Item.GetFileName(_SyncPair.PrimaryFileNameSide)));

            // Save snaphots
            if (_UsingSnapshot == true)
            {
                // A Delete record is saved in the parent folder's snapshot, and a deleted folder
                // also has its own snapshot folder removed.
                if (deleteLeft)
                {
                    _SyncPair.SaveLeftSnapshotFile(TORTALIX.General.FileTools.GetFilePath(LeftFileName), new FileSystemSnapshotFile(Item.Value.Item.CreateLeftDirectoryListItem(), FileSystemSnapshotFileState.Delete));
                    if (Item.Value.Item.Directory == true)
                        _SyncPair.DeleteLeftSnapshotDir(LeftFileName);
                }
                if (deleteRight)
                {
                    _SyncPair.SaveRightSnapshotFile(TORTALIX.General.FileTools.GetFilePath(RightFileName), new FileSystemSnapshotFile(Item.Value.Item.CreateRightDirectoryListItem(), FileSystemSnapshotFileState.Delete));
                    if (Item.Value.Item.Directory == true)
                        _SyncPair.DeleteRightSnapshotDir(RightFileName);
                }
            }

            // A move's source delete ends here as Succeeded, so MarkItemFinished sees the move a
            // second time.
            Item.Value.Result = SyncResult.Succeeded;
            MarkItemFinished(Item);
        }

        // ***********************************************************************
        private void CopyItems(SyncTree Parent, string DirPath, string LeftPath, string RightPath, bool MoveMode)
        {
            // Walks the tree top-down, handling each node before recursing into it, so a folder is
            // created before anything is copied into it. Items flagged Delete or already Succeeded
            // are skipped, but their subtrees are still walked.
            foreach (SyncTree item in Parent.Children)
            {
                if (Aborted)
                    break;
                if (item.Value.Result != SyncResult.Succeeded && item.Value.Delete == false)
                {
                    
                    // if SelectedItems indicates to process this node?
                    if (_SelectedItems == null || _SelectedItems.Contains(item))
                    {
                        switch (item.Value.Action)
                        {
                            // Unknown and ModifiedOnBothSides items fail without touching either
                            // side, and continue skips the recursion below, so such a folder's
                            // subtree is not walked.
                            case SyncActionType.Unknown:
                                item.Value.Result = SyncResult.Failed;
                                item.Value.ErrorMessage = "File has no sync action selected, you must manually create a sync plan to resolve this";
                                MarkItemFinished(item);
                                continue;

                            case SyncActionType.ModifiedOnBothSides:
                                item.Value.Result = SyncResult.Failed;
                                item.Value.ErrorMessage = "File is modified on both sides, you must manually create a sync plan to resolve this";
                                MarkItemFinished(item);
                                continue;

                            default:
                                break;
                        } // switch

                        // Flagged items fail the same way and their subtrees are skipped too.
                        if (item.Value.SpecialAttention == true)
                        {
                            item.Value.Result = SyncResult.Failed;
                            item.Value.ErrorMessage = "Item is flagged for special attention, you must manually create a sync plan to resolve this";
                            MarkItemFinished(item);
                            continue;
                        } // if SpecialAttention


                        // Nodes that need no copy fall through so their children are still walked
                        // below.
                        if (item.Value.WillBeCopied == true)
                        {
                            CopyItem(item, DirPath, TORTALIX.General.FileTools.CombinePath(LeftPath, item.Value.Item.LeftFileName), TORTALIX.General.FileTools.CombinePath(RightPath, item.Value.Item.RightFileName));
                        }
                    } // if should process node

                } // if incomplete and not a delete only
                // The queue holds bare file names, so items queued from this folder must be
                // matched against this folder's listing before the subfolder queues its own.
                if (item.Value.Item.Directory == true)
                    ProcessReupdateItems(LeftPath, RightPath);
                if (Aborted)
                    break;
                if (item.Value.Item.Directory == true)
                {
                    CopyItems(item, TORTALIX.General.FileTools.CombinePath(DirPath, item.Value.Item.GetFileName(_SyncPair.PrimaryFileNameSide)), TORTALIX.General.FileTools.CombinePath(LeftPath, item.Value.Item.LeftFileName), TORTALIX.General.FileTools.CombinePath(RightPath, item.Value.Item.RightFileName), MoveMode);
                }
            } // next

            // Final flush for files queued by the last items of this folder.
            ProcessReupdateItems(LeftPath, RightPath);
        } // CopyItems

        // ***********************************************************************
        private void ProcessReupdateItems(string LeftPath, string RightPath)
        {
            // Re-reads the folder after copies to destinations flagged SetFileTimesIsUnreliable
            // and saves each queued file's snapshot record with the times the listing now reports.
            // Only files directly in LeftPath or RightPath are matched, by lower-cased name, and
            // the queue is cleared afterwards even for names not found.
            if (_ReupdateItemsLeft.Count > 0)
            {
                // When the file system asks for it, the connection is refreshed before listing.
                if (_LeftFileSystem.RefreshForUpdatedTimeStamps == true)
                    _LeftFileSystem.RefreshConnection();

                foreach (TORTALIX.General.DirectoryListItem desktopItem in _LeftFileSystem.DirectoryGetFiles(LeftPath))
                {
                    if (_ReupdateItemsLeft.ContainsKey(desktopItem.FileName.ToLower()))
                    {
                        _SyncPair.SaveLeftSnapshotFile(LeftPath, new FileSystemSnapshotFile(desktopItem, FileSystemSnapshotFileState.Updated, this.SyncRunPair.RunStarted, true));
                    }
                } // next

                _ReupdateItemsLeft.Clear();
            }
            if (_ReupdateItemsRight.Count > 0)
            {
                if (_RightFileSystem.RefreshForUpdatedTimeStamps == true)
                    _RightFileSystem.RefreshConnection();

                foreach (TORTALIX.General.DirectoryListItem desktopItem in _RightFileSystem.DirectoryGetFiles(RightPath))
                {
                    if (_ReupdateItemsRight.ContainsKey(desktopItem.FileName.ToLower()))
                    {
                        _SyncPair.SaveRightSnapshotFile(RightPath, new FileSystemSnapshotFile(desktopItem, FileSystemSnapshotFileState.Updated, this.SyncRunPair.RunStarted, true));
                    }
                } // next

                _ReupdateItemsRight.Clear();
            }
        }

        // ***********************************************************************
        private void CopyItem(SyncTree Item, string DirPath,  string LeftFileName, string RightFileName)
        {
            // Copies, creates or stamps one item in the direction of its action: check it against
            // the current listing, archive the destination file about to be overwritten, report
            // progress, transfer with file-progress events hooked, optionally verify content, then
            // record snapshots and the result. Exceptions inside the main try mark the item Failed
            // and return.
            if (Item.Value.Delete == true)
                throw new Exception("Invalid Action for copy");
            if (Item.Value.WillBeCopied == false)
                throw new Exception("Invalid Action for copy");

            // A dropped connection aborts the whole run, as in DeleteItem.
            if (_LeftFileSystem.Connected == false || _RightFileSystem.Connected == false)
            {
                Abort();
                _AbortReason = AbortReason.LostConnection;
                return;
            }


            // Set when verification finds the two files differ; the snapshot step still runs, and
            // the item ends Failed.
            bool verifyFailed = false;
		    DualDirectoryListItem newItem;

            try
            {	 
                // check items are the same as when the sync plan was created
                this.CheckItemChanged(Item, DirPath, LeftFileName, RightFileName);
                if (Aborted)
                    return;

                // Archive the dest file
                if (Item.Value.Item.File == true && Item.Value.Archive == SyncArchiveType.Yes)
                {
                    // Only the destination, the side about to be overwritten, is archived; a
                    // move's destination may not exist yet, hence the HasRight and HasLeft checks,
                    // and stamp actions archive nothing.
                    switch (Item.Value.Action)
                    {
                    case SyncActionType.CopyLeftToRight:
                        this.ArchiveFile(_RightFileSystem, RightFileName, Item.Value.Item.RightInfo.LastWriteTimeUtc);
                        break;
                    case SyncActionType.CopyRightToLeft:
                        this.ArchiveFile(_LeftFileSystem, LeftFileName, Item.Value.Item.LeftInfo.LastWriteTimeUtc);
                        break;
                    case SyncActionType.MoveLeftToRight:
                        if (Item.Value.Item.HasRight == true)
                            this.ArchiveFile(_RightFileSystem, RightFileName, Item.Value.Item.RightInfo.LastWriteTimeUtc);
                        break;
                    case SyncActionType.MoveRightToLeft:
                        if (Item.Value.Item.HasLeft == true)
                            this.ArchiveFile(_LeftFileSystem, LeftFileName, Item.Value.Item.LeftInfo.LastWriteTimeUtc);
                        break;
                    } // switch
                } // if archive
                if (Aborted)
                    return;


                // This switch only reports progress; the folder is created further down, after
                // progress events are hooked.
                if (Item.Value.Item.Directory == true)
                {
                    // create directory
                    switch (Item.Value.Action)
                    {
                    case SyncActionType.CopyLeftToRight:
                    case SyncActionType.MoveLeftToRight:
                        NotifyProgess("Creating folder \"" + RightFileName + "\"");
                        break;
                    case SyncActionType.CopyRightToLeft:
                    case SyncActionType.MoveRightToLeft:
                        NotifyProgess("Creating folder \"" + LeftFileName + "\"");
                        break;
                    default:
                        throw new Exception("Invalid Action for copy");
                    }
                }
                else
                {
                    // copy file
                    switch (Item.Value.Action)
                    {
                    case SyncActionType.CopyLeftToRight:
                    case SyncActionType.MoveLeftToRight:
                        // Kept in a field because the file-progress and stream callbacks append a
                        // percentage to it.
                        _FileSystemProgressMessage = "Copying file \"" + LeftFileName + "\" to \"" + RightFileName + "\"";
                        break;
                    case SyncActionType.CopyRightToLeft:
                    case SyncActionType.MoveRightToLeft:
                        _FileSystemProgressMessage = "Copying file \"" + RightFileName + "\" to \"" + LeftFileName + "\"";
                        break;
                    case SyncActionType.StampLeftToRight:
                        _FileSystemProgressMessage = "Copying file stamp from \"" + LeftFileName + "\" to \"" + RightFileName + "\"";
                        break;
                    case SyncActionType.StampRightToLeft:
                        _FileSystemProgressMessage = "Copying file stamp from \"" + RightFileName + "\" to \"" + LeftFileName + "\"";
                        break;
                    default:
                        throw new Exception("Invalid Action for copy");
                    }
                    NotifyProgess(_FileSystemProgressMessage);
                } // if directory

                if (Aborted)
                    return;

                // Hooked only for this item and removed in the finally, so progress from other
                // work on these file systems does not reach this runner.
                _LeftFileSystem.FileProgress += FileSystemFileProgress;
                _RightFileSystem.FileProgress += FileSystemFileProgress;

                try
                {
                    _Verifying = false;
                    if (Item.Value.Item.Directory == true)
                    {
                        switch (Item.Value.Action)
                        {
                        case SyncActionType.CopyLeftToRight:
                        case SyncActionType.MoveLeftToRight:
                            TORTALIX.General.Logging.WriteLine("Create right dir " + RightFileName, "RunSyncPlan");
                            _RightFileSystem.CreateDirectory(RightFileName);
                            break;
                        case SyncActionType.CopyRightToLeft:
                        case SyncActionType.MoveRightToLeft:
                            TORTALIX.General.Logging.WriteLine("Create left dir " + LeftFileName, "RunSyncPlan");
                            _LeftFileSystem.CreateDirectory(LeftFileName);
                            break;
                        default:
                            throw new Exception("Invalid Action for copy");
                        }
                    }
                    else
                    {
                        // PrimarySize is the 100% mark for percentages in both progress callbacks.
                        _CurrentFileSize = Item.Value.PrimarySize;

                        // Each case passes by ref the variable holding its source name, so a VSS
                        // or temp copy can replace it; in the right-to-left case that is the one
                        // initialised to RightFileName.
                        string fullSourceFileName = LeftFileName;
                        string fullDestFileName = RightFileName;


                        switch (Item.Value.Action)
                        {
                        case SyncActionType.CopyLeftToRight:
                        case SyncActionType.MoveLeftToRight:
                            // Recorded before the transfer so the transform handlers know which
                            // way content is moving.
                            _CurrentTransferDirection = SyncDirectionType.LeftToRight;
                            DateTime lastWriteTimeUtc = Item.Value.Item.LeftInfo.LastWriteTimeUtc;
                            // The time stamp goes in by ref: when the source is read from a VSS
                            // copy, it is replaced with that copy's write time, and it is stored
                            // back so the snapshot and the optional stamp below use it.
                            TransferFileToAnotherFileSystem(Item, _LeftFileSystem, _RightFileSystem, ref fullSourceFileName, RightFileName, ref lastWriteTimeUtc, _SyncPlanPair.SyncLogic.VerifyAfterCopy);
                            Item.Value.Item.LeftInfo.LastWriteTimeUtc = lastWriteTimeUtc;     // update for times stamp later

                            // When the destination location asks for it, the destination's write
                            // time is set to the source's after the transfer.
                            if (_SyncPair.RightSyncLocation.TimeStampAfterCopy)
                                _RightFileSystem.SetLastWriteTimeUtc(RightFileName, Item.Value.Item.LeftInfo.LastWriteTimeUtc);
                            break;

                        case SyncActionType.CopyRightToLeft:
                        case SyncActionType.MoveRightToLeft:
                            _CurrentTransferDirection = SyncDirectionType.RightToLeft;
                            DateTime lastWriteTimeUtcB = Item.Value.Item.RightInfo.LastWriteTimeUtc;
                            TransferFileToAnotherFileSystem(Item, _RightFileSystem, _LeftFileSystem, ref fullDestFileName, LeftFileName, ref lastWriteTimeUtcB, _SyncPlanPair.SyncLogic.VerifyAfterCopy);
                            Item.Value.Item.RightInfo.LastWriteTimeUtc = lastWriteTimeUtcB;     // update for times stamp later

                            if (_SyncPair.LeftSyncLocation.TimeStampAfterCopy)
                                _LeftFileSystem.SetLastWriteTimeUtc(LeftFileName, Item.Value.Item.RightInfo.LastWriteTimeUtc);
                            break;

                        case SyncActionType.StampLeftToRight:
                            // Stamping only sets the destination's write time. A failure is
                            // rethrown only if the file system still reports support after the
                            // call; otherwise it is swallowed and the item can still succeed.
                            if (_RightFileSystem.SetLastWriteTimeUtcSupported())
                            {
                                try
                                {
                                    _RightFileSystem.SetLastWriteTimeUtc(RightFileName, Item.Value.Item.LeftInfo.LastWriteTimeUtc);
                                }
                                catch 
                                {
                                    if (_RightFileSystem.SetLastWriteTimeUtcSupported())
                                        throw;
                                } // catch and ignore (will be handled below)
                            } // if setlastwritetimeutcsupported
                            break;
                        case SyncActionType.StampRightToLeft:
                            if (_LeftFileSystem.SetLastWriteTimeUtcSupported())
                            {
                                try
                                {
                                    _LeftFileSystem.SetLastWriteTimeUtc(LeftFileName, Item.Value.Item.RightInfo.LastWriteTimeUtc);
                                }
                                catch (Exception ex)
                                {
                                    if (_LeftFileSystem.SetLastWriteTimeUtcSupported())
                                        throw;
                                } // catch and ignore (will be handled below)
                            } // if setlastwritetimeutcsupported
                            break;
                        default:
                            throw new Exception("Invalid Action for copy");
                        } // switch

                        // verify
                        if (Item.Value.Action == SyncActionType.CopyLeftToRight || Item.Value.Action == SyncActionType.CopyRightToLeft || Item.Value.Action == SyncActionType.MoveLeftToRight || Item.Value.Action == SyncActionType.MoveRightToLeft)
                        {
                            if (_SyncPlanPair.SyncLogic.VerifyAfterCopy == true)
                            {
                                // From here file progress counts continue past _CurrentFileSize,
                                // as StreamProgressCallback does.
                                _Verifying = true;
                                _FileSystemProgressMessage = "Verifying file \"" + LeftFileName + "\" against \"" + RightFileName + "\"";
                                NotifyProgess(_FileSystemProgressMessage);

                                // These flags tell ContentIsTheSame whether the destination (left
                                // to right) or the source (right to left) is a FileSystemWindows;
                                // the other flag stays false.
                                bool transformFromWindowsRoot = false;
                                bool transformToWindowsRoot = false;
                                switch (Item.Value.Action)
                                {
                                case SyncActionType.CopyLeftToRight:
                                case SyncActionType.MoveLeftToRight:
                                    transformToWindowsRoot = (_RightFileSystem is TORTALIX.General.FileSystemWindows);
                                    break;

                                case SyncActionType.CopyRightToLeft:
                                case SyncActionType.MoveRightToLeft:
                                    transformFromWindowsRoot = (_LeftFileSystem is TORTALIX.General.FileSystemWindows);
                                    break;
                                } // sel

                                try
                                {
                                    // StreamProgressCallback reports verify progress and returns
                                    // false after an abort.
                                    if (CompareTools.ContentIsTheSame(_LeftFileSystem, _RightFileSystem, _SyncPair.SyncTransforms, LeftFileName, RightFileName, StreamProgressCallback, transformFromWindowsRoot, transformToWindowsRoot) == false)
                                        verifyFailed = true;
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("Error verifying", ex);
                                }
                            } // if verify
                        }
                    } // if directory
                }
                finally
                {
                    // Runs on success and failure: unhooks progress, turns the under-root check
                    // back on after a VSS transfer turned it off, and removes any VSS temp folder.
                    _LeftFileSystem.FileProgress -= FileSystemFileProgress;
                    _RightFileSystem.FileProgress -= FileSystemFileProgress;
                    _LeftFileSystem.UnderRootSafetyCheckOn = true;
                    _RightFileSystem.UnderRootSafetyCheckOn = true;

                    if (_TempDirName != null)
                    {
                        // note if we arrive here from the catch without an active file, then
                        // _TempDirName will be null, so the following will not be called

                        // if the item failed delete the temp dir
                        try
                        {
                            TORTALIX.General.FileTools.DeleteTempDir(_TempDirName);
                        }
                        catch
                        {
                            // catch and ignore
                        }
                    }
                } // try/finally (setlastwritetimeutcsupported)
            }
            catch (Exception ex)
            {
                Item.Value.Result = SyncResult.Failed;
                Item.Value.ErrorMessage = TORTALIX.General.ExceptionHandler.ExceptionMessagesLine(ex);
                // The full exception and call stack go to the log, while the item keeps only the
                // message line.
                TORTALIX.General.Logging.WriteLine(TORTALIX.General.ExceptionHandler.ExceptionsAndCallStack(ex), "RunSyncPlanEx");
                if (Item.Value.ErrorMessage.ToLower().Contains("access denied"))
                    _AccessDeniedErrorsOccurred = true;

                this.MarkItemFinished(Item);
                return;
            } // try/catch

            // The source side's info is used for both sides of the new pair, while each side keeps
            // its own file name; folders and stamps follow the same rule.
            switch (Item.Value.Action)
            {
            case SyncActionType.CopyLeftToRight:
            case SyncActionType.StampLeftToRight:
            case SyncActionType.MoveLeftToRight:
                newItem = new DualDirectoryListItem(Item.Value.Item.LeftFileName, Item.Value.Item.RightFileName, Item.Value.Item.LeftInfo, Item.Value.Item.LeftInfo);
                break;
            case SyncActionType.CopyRightToLeft:
            case SyncActionType.StampRightToLeft:
            case SyncActionType.MoveRightToLeft:
                newItem = new DualDirectoryListItem(Item.Value.Item.LeftFileName, Item.Value.Item.RightFileName, Item.Value.Item.RightInfo, Item.Value.Item.RightInfo);
                break;
            default:
                throw new Exception("Invalid Action for copy");
            }

            // save snapshots
            if (this.UsingSnapshot == true)
            {
                // Both sides' snapshot records are saved as Updated with the run start time.
                _SyncPair.SaveLeftSnapshotFile(TORTALIX.General.FileTools.GetFilePath(LeftFileName), new FileSystemSnapshotFile(newItem.CreateLeftDirectoryListItem(), FileSystemSnapshotFileState.Updated, this.SyncRunPair.RunStarted, true));
                _SyncPair.SaveRightSnapshotFile(TORTALIX.General.FileTools.GetFilePath(RightFileName), new FileSystemSnapshotFile(newItem.CreateRightDirectoryListItem(), FileSystemSnapshotFileState.Updated, this.SyncRunPair.RunStarted, true));

                // reload file to get any time stamp changes made by filesystem
                if (Item.Value.Item.File == true)
                {
                    // When the destination's file times may not stick, the destination file is
                    // queued by lower-cased name so ProcessReupdateItems can later save the time
                    // the file system really reports; moves are not queued in this switch.
                    switch (Item.Value.Action)
                    {
                    case SyncActionType.CopyLeftToRight:
                    case SyncActionType.StampLeftToRight:
                        if (_RightFileSystem.SetFileTimesIsUnreliable)
                            _ReupdateItemsRight.Add(newItem.RightFileName.ToLower(), newItem.CreateRightDirectoryListItem());
                        break;
                    case SyncActionType.CopyRightToLeft:
                    case SyncActionType.StampRightToLeft:
                        if (_LeftFileSystem.SetFileTimesIsUnreliable)
                            _ReupdateItemsLeft.Add(newItem.LeftFileName.ToLower(), newItem.CreateLeftDirectoryListItem());
                        break;
                    } // switch
                } // if file
            } // if UseSnapshot


            if (verifyFailed == true)
            {
                Item.Value.Result = SyncResult.Failed;
                Item.Value.ErrorMessage = "Verify failed, files are not the same";
            }
            else
            {
                // A copied move stays InProgress until its source is deleted; MarkItemFinished
                // adds InProgress items to the history too.
                if (Item.Value.WillBeMoved == true)
                    Item.Value.Result = SyncResult.InProgress;
                else
                    Item.Value.Result = SyncResult.Succeeded;
                Item.Value.ErrorMessage = null;
            }

            MarkItemFinished(Item);

            // changates the action for succeeded move actions
            if (!verifyFailed)
            {
                // The DeleteStage action is what DeleteItem looks for when removing the move's
                // source, and RunSyncProcess restores the plain move action afterwards.
                switch (Item.Value.Action)
                {
                case SyncActionType.MoveLeftToRight:
                    Item.Value.Action = SyncActionType.MoveLeftToRightDeleteStage;
                    break;
                case SyncActionType.MoveRightToLeft:
                    Item.Value.Action = SyncActionType.MoveRightToLeftDeleteStage;
                    break;
                }
            } // if(!verifyFailed)

        } // CopyItem

        // ***********************************************************************
        private bool StreamProgressCallback(long BytesProcessed)
        {
            // Reports verify progress after the transfer's bytes: with a 2000-byte file and 500
            // bytes read, the message shows PercentageOf(2000, 500) and the counts are 2000 and
            // 2500. Returning false asks the comparison to stop after an abort.
            int percent = TORTALIX.General.MathTools.PercentageOf(_CurrentFileSize, BytesProcessed);
            NotifyProgess(_FileSystemProgressMessage + " " + percent.ToString() + "%", _CurrentFileSize, _CurrentFileSize + BytesProcessed);

            return !Aborted;
        }


        // ***********************************************************************
        private void TransferFileToAnotherFileSystem(SyncTree Item, TORTALIX.General.GenericFileSystem SourceFileSystem, TORTALIX.General.GenericFileSystem DestFileSystem, ref string SourceFileName, string DestFileName, ref DateTime TimeStampUtc, bool Verify)
        {
            // Transfers one file. If the source is a FileSystemWindows with VSS on, the process is
            // administrator and VSS is allowed, the file is first opened with shared read; if that
            // fails, the file is read from a VSS snapshot and SourceFileName and TimeStampUtc are
            // replaced by ref.
            System.IO.FileStream lockStream = null;

            // Cleared so CopyItem's finally deletes only a temp folder made for this file.
            _TempDirName = null;
            if (SourceFileSystem is TORTALIX.General.FileSystemWindows && (SourceFileSystem as TORTALIX.General.FileSystemWindows).UseVSS && TORTALIX.General.WinTools.IsAdministrator && Modules.VSSAllowed)            
            {
                // The stream is held for the whole transfer and closed in the finally below; a
                // null result means the file could not be opened that way.
                lockStream = LockFile(SourceFileName);
                if (lockStream == null)
                {
                    // could not lock file, use vss
                    string vssMsg = "Requesting VSS for \"" + SourceFileName + "\"";
                    // The same message goes to ItemExtraInfo, tied to this item, and to Progress;
                    // the finally restores the copy message afterwards.
                    OnItemExtraInfo(new SyncItemInfoEventArgs(Item) { Message = vssMsg });
                    NotifyProgess(vssMsg);
                    try
                    {
                        SourceFileName = VSSService.GetFileName(SourceFileName);
                        // A temp copy of the VSS file is also made when verifying or when the
                        // transforms can change file content.
                        if (!(DestFileSystem is TORTALIX.General.FileSystemWindows) || Verify == true || _SyncPair.SyncTransforms.CanTransformFileContent == true)
                        {
                            // if the destination is not a windows system we need to 
                            // copy the vss file to a temp file for that system to read
                            _TempDirName = TORTALIX.General.FileTools.MakeTempDir();
                            string tempFileName = TORTALIX.General.FileTools.CombinePath(_TempDirName, TORTALIX.General.FileTools.GetFileName(SourceFileName));
                            TORTALIX.General.FileTools.CopyFile(SourceFileName, tempFileName);

                            SourceFileName = tempFileName;
                        }
                        // The time stamp comes from the file actually read, so the destination
                        // gets that file's write time.
                        TimeStampUtc = TORTALIX.General.FileTools.GetFileInfo(SourceFileName, true).LastWriteTimeUtc;
                        // The VSS or temp path may lie outside the sync root, so the under-root
                        // check is turned off; CopyItem's finally turns it back on.
                        SourceFileSystem.UnderRootSafetyCheckOn = false;
                    }
                    finally
                    {
                        // restore our message
                        NotifyProgess(_FileSystemProgressMessage);
                    }
                }
            }

            try
            {
                TORTALIX.General.Logging.WriteLine("Transfer file " + SourceFileName + " to " + DestFileName, "RunSyncPlan");
                SourceFileSystem.TransferFileToAnotherFileSystem(SourceFileName, DestFileName, DestFileSystem, Item.Value.Item.HasBoth, false, TimeStampUtc);
            }
            finally
            {
                // The lock is released only after the transfer, whether it succeeded or threw.
                if (lockStream != null)
                    lockStream.Close();
            } // try
        } // TransferFileToAnotherFileSystem


        // ***********************************************************************
        private System.IO.FileStream LockFile(string FileName)
        {
            // attempt to lock the file, opening details for write reqired or files that are oppen for
            // write will be skipped
            try
            {
                // Any failure returns null, which the caller treats as a file it cannot lock.
                return TORTALIX.General.FileTools.NewFileStream(FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            }
            catch
            {
                return null;
            }
        } // LockFile


        // ***********************************************************************
        private void CheckItemChanged(SyncTree Item, string DirPath, string LeftFileName, string RightFileName)
        {
            // Compares the planned state of an item with the current listing of its folder and
            // throws if they differ. Both sides' listings are cached per DirPath, keyed by
            // lower-cased name, so the next folder triggers a fresh read.
            if (DirPath != _CurrentCheckPath)
            {
                _LeftItems = new Dictionary<string, TORTALIX.General.DirectoryListItem>();
                foreach (TORTALIX.General.DirectoryListItem item in _LeftFileSystem.DirectoryGetSortedList(TORTALIX.General.FileTools.GetFilePath(LeftFileName)))
                {
                    _LeftItems.Add(item.FileName.ToLower(), item);
                }
                _RightItems = new Dictionary<string, TORTALIX.General.DirectoryListItem>();
                foreach (TORTALIX.General.DirectoryListItem item in _RightFileSystem.DirectoryGetSortedList(TORTALIX.General.FileTools.GetFilePath(RightFileName)))
                {
                    _RightItems.Add(item.FileName.ToLower(), item);
                }
                _CurrentCheckPath = DirPath;
            }

            DualDirectoryListItem item2 = Item.Value.Item;
            TORTALIX.General.DirectoryListItem currentLeftItem;
            TORTALIX.General.DirectoryListItem currentRightItem;
            // TryGetValue leaves the current item null when the name is absent, which the checks
            // below read as the item no longer existing on that side.
            _LeftItems.TryGetValue(item2.LeftFileName.ToLower(), out currentLeftItem);
            _RightItems.TryGetValue(item2.RightFileName.ToLower(), out currentRightItem);

            // updated marks a changed time stamp only; in that case the item is rebuilt from the
            // listing below and, on the source side of the action, no error is raised.
            bool updated = false;
            string leftError = String.Empty;
            string rightError = String.Empty;
            if (currentLeftItem != null)
            {
                if (item2.HasLeft == false)
                    leftError = "Now exists on left side. ";
                // Checks are chained through leftError, so only the first problem on a side is
                // reported.
                if (leftError == String.Empty && item2.Directory != currentLeftItem.Info.Directory)
                    leftError = "Left item type changed between folder/file. ";
                // A changed time on the left is accepted for CopyLeftToRight and StampLeftToRight,
                // where the left is the source: the item is rebuilt with the new time and the copy
                // goes ahead. For any other action it is an error.
                if (leftError == String.Empty && item2.File == true && item2.LeftInfo.LastWriteTimeUtc != currentLeftItem.Info.LastWriteTimeUtc)
                {
                    // left side time stamp not the same
                    updated = true;
                    if (Item.Value.Action != SyncActionType.CopyLeftToRight && Item.Value.Action != SyncActionType.StampLeftToRight)
                        leftError = "Left side time stamp changed from " + item2.LeftInfo.LastWriteTimeLocal.ToString();
                }
            }
            else
            {
                if (item2.HasLeft == true)
                    leftError = "No longer exists on left side. ";
            }


            if (currentRightItem != null)
            {
                if (item2.HasRight == false)
                {
                    // A structural change on the right cancels any rebuild flagged by the left
                    // side.
                    updated = false;
                    rightError = "Now exists on right side";
                }
                if (rightError == String.Empty && item2.Directory != currentRightItem.Info.Directory)
                {
                    updated = false;
                    rightError = "Right item type changed between folder/file. ";
                }
                // A right-side time change flags a rebuild only when the left side had no error,
                // and it is accepted without error only for right-to-left copies and stamps.
                if (rightError == String.Empty && item2.File == true && item2.RightInfo.LastWriteTimeUtc != currentRightItem.Info.LastWriteTimeUtc)
                {
                    // right side time stamp not the same
                    if (leftError == String.Empty)
                        updated = true;
                    if (Item.Value.Action != SyncActionType.CopyRightToLeft && Item.Value.Action != SyncActionType.StampRightToLeft)
                        rightError = "Right side time stamp changed from " + item2.RightInfo.LastWriteTimeLocal.ToString();
                }
            }
            else
            {
                if (item2.HasRight == true)
                    rightError = "No longer exists on right side. ";
            }

            // reget the items so the changed values are saved for refresh
            if (updated == true)
            {
                // Rebuilds the item from the current listings so the transfer, the snapshot and
                // the time stamp below use the new values.
                Item.Value.Item = new DualDirectoryListItem(currentLeftItem, currentRightItem);
            }

            // On error the side's cached entry is invalidated so a later listing reads it again.
            if (leftError != String.Empty)
                _LeftFileSystem.InvalidateCacheFile(LeftFileName, false);
            if (rightError != String.Empty)
                _RightFileSystem.InvalidateCacheFile(RightFileName, false);

            // Messages are joined, e.g. a missing left file and a right type change give "No
            // longer exists on left side. Right item type changed between folder/file. ".
            if (leftError != String.Empty || rightError != String.Empty)
                RaiseItemChangedError(leftError + rightError);
        }

        // ***********************************************************************
        private void RaiseItemChangedError(String Message)
        {
            // Always throws; CopyItem and DeleteItem catch it and mark the item Failed.
            throw new Exception("Item has changed since sync plan was created: " + Message);
        }

        // ***********************************************************************
        private void FileSystemFileProgress(object Sender, TORTALIX.General.FileProgressEventArgs e)
        {
            // Reports per-file transfer progress; while verifying, the counts are shifted by the
            // file size as in StreamProgressCallback, otherwise both counts are the bytes
            // processed so far. After an abort it sets CancelProcess to ask the file system to
            // stop.
            int percent = TORTALIX.General.MathTools.PercentageOf(_CurrentFileSize, e.ProcessedSize);

            if (_Verifying == true)
                NotifyProgess(_FileSystemProgressMessage + " " + percent.ToString() + "%", _CurrentFileSize, _CurrentFileSize + e.ProcessedSize);
            else
                NotifyProgess(_FileSystemProgressMessage + " " + percent.ToString() + "%", e.ProcessedSize, e.ProcessedSize);


            if (Aborted)
                e.CancelProcess = true;
        } // FileSystemFileProgress


        // ***********************************************************************
        private void MarkItemFinished(SyncTree Item)
        {
            // Raises ItemFinished for every finished item, failed or not, but adds only Succeeded
            // and InProgress items to the history. AddSyncTreeItem is therefore called for a move
            // both after its copy and after its source delete.
            OnItemFinished(new SyncItemInfoEventArgs(Item));
            if (Item.Value.Result == SyncResult.Succeeded || Item.Value.Result == SyncResult.InProgress)
                _HistoryTree.AddSyncTreeItem(_SyncPair.PrimaryFileNameSide, Item);
        } // MarkItemFinished

        // ***********************************************************************
        private void InitTransforms()
        {
            // sets up event handlers for before/after transfer of transform corresponding to the transfer direction

            if (_SyncPair.SyncTransforms.Count == 0)
                return;
            if (_SyncPair.SyncTransforms.CanTransformFileContent == false)
                return;

            
            // Windows status is judged in the transform sequence's direction, not per transfer;
            // the handlers swap stages for transfers that run the other way.
            bool sequenceSourceIsWindows;
            bool sequenceDestIsWindows;
            switch (_SyncPair.SyncTransforms.SequenceDirection)
            {
            case SyncDirectionType.LeftToRight:
                sequenceSourceIsWindows = (_SyncPair.LeftSyncLocation.FileSystem is TORTALIX.General.FileSystemWindows);
                sequenceDestIsWindows = (_SyncPair.RightSyncLocation.FileSystem is TORTALIX.General.FileSystemWindows);
                break;
            case SyncDirectionType.RightToLeft:
                sequenceSourceIsWindows = (_SyncPair.RightSyncLocation.FileSystem is TORTALIX.General.FileSystemWindows);
                sequenceDestIsWindows = (_SyncPair.LeftSyncLocation.FileSystem is TORTALIX.General.FileSystemWindows);
                break;
            default:
                throw new Exception("Invalid transforms direction");
            }

            // For example, a FileSystemWindows left, a non-Windows right and sequence LeftToRight
            // give BeforeTransfer: content is transformed on the Windows side before it is sent.
            if (sequenceSourceIsWindows == true && sequenceDestIsWindows == true)
            {
                _TransformStage = TransformStage.TransferCopy;
            }
            else if (sequenceSourceIsWindows == true && sequenceDestIsWindows == false)
            {
                _TransformStage = TransformStage.BeforeTransfer;
            }
            else if (sequenceSourceIsWindows == false && sequenceDestIsWindows == true )
            {
                _TransformStage = TransformStage.AfterTransfer;
            }
            else
            {
                _TransformStage = TransformStage.TranferIntermediate;
            }

            // set up/hook-up handler for windows
            switch (_TransformStage)
            {
            case TransformStage.BeforeTransfer:
            case TransformStage.AfterTransfer:
                // Handlers go on both sides because either side can be the source of a given
                // transfer.
                _SyncPair.LeftSyncLocation.FileSystem.BeforeTransfer += FileSystemBeforeTransfer;
                _SyncPair.RightSyncLocation.FileSystem.BeforeTransfer += FileSystemBeforeTransfer;
                _SyncPair.LeftSyncLocation.FileSystem.AfterTransfer += FileSystemAfterTransfer;
                _SyncPair.RightSyncLocation.FileSystem.AfterTransfer += FileSystemAfterTransfer;
                break;
            case TransformStage.TranferIntermediate:
                _SyncPair.LeftSyncLocation.FileSystem.IntermediateTransferStage += FileSystemIntermediateTransferStage;
                _SyncPair.RightSyncLocation.FileSystem.IntermediateTransferStage += FileSystemIntermediateTransferStage;
                break;
            // Both sides are FileSystemWindows in this stage, so the casts succeed.
            case TransformStage.TransferCopy:
                (_SyncPair.LeftSyncLocation.FileSystem as TORTALIX.General.FileSystemWindows).TransferCopyFile += FileSystemTransferCopy;
                (_SyncPair.RightSyncLocation.FileSystem as TORTALIX.General.FileSystemWindows).TransferCopyFile += FileSystemTransferCopy;
                break;
            default:
                throw new Exception("Invalid transform stage");
            }
        }

        // ***********************************************************************
        private void DeInitTransforms()
        {
            if (_SyncPair.SyncTransforms.Count == 0)
                return;
            if (_SyncPair.SyncTransforms.CanTransformFileContent == false)
                return;

            // Uses the stage stored by InitTransforms, behind the same two early returns, so
            // exactly the handlers attached there are removed.
            switch (_TransformStage)
            {
            case TransformStage.BeforeTransfer:
            case TransformStage.AfterTransfer:
                _SyncPair.LeftSyncLocation.FileSystem.BeforeTransfer -= FileSystemBeforeTransfer;
                _SyncPair.RightSyncLocation.FileSystem.BeforeTransfer -= FileSystemBeforeTransfer;
                _SyncPair.LeftSyncLocation.FileSystem.AfterTransfer -= FileSystemAfterTransfer;
                _SyncPair.RightSyncLocation.FileSystem.AfterTransfer -= FileSystemAfterTransfer;
                break;
            case TransformStage.TranferIntermediate:
                _SyncPair.LeftSyncLocation.FileSystem.IntermediateTransferStage -= FileSystemIntermediateTransferStage;
                _SyncPair.RightSyncLocation.FileSystem.IntermediateTransferStage -= FileSystemIntermediateTransferStage;
                break;
            case TransformStage.TransferCopy:
                (_SyncPair.LeftSyncLocation.FileSystem as TORTALIX.General.FileSystemWindows).TransferCopyFile -= FileSystemTransferCopy;
                (_SyncPair.RightSyncLocation.FileSystem as TORTALIX.General.FileSystemWindows).TransferCopyFile -= FileSystemTransferCopy;
                break;
            default:
                throw new Exception("Invalid transform stage");
            }
        }

        // ***********************************************************************
        private void FileSystemBeforeTransfer(object Sender, TORTALIX.General.BeforeTransferEventArgs e)
        {
            // A temp file name is made for every transfer and kept in a field for
            // FileSystemAfterTransfer.
            _TransformTempFileName = TORTALIX.General.FileTools.MakeTempFileName();
            TransformStage transferStage = _TransformStage;
            // A transfer against the sequence direction swaps source and destination roles, so the
            // stages swap too: with stage BeforeTransfer, sequence LeftToRight and a right-to-left
            // copy, the file is transformed after the transfer.
            if (_CurrentTransferDirection != _SyncPair.SyncTransforms.SequenceDirection)
            {
                switch (_TransformStage)
                {
                case TransformStage.BeforeTransfer:
                    transferStage = TransformStage.AfterTransfer;
                    break;
                case TransformStage.AfterTransfer:
                    transferStage = TransformStage.BeforeTransfer;
                    break;
                default:
                    throw new Exception("Invalid transfer stage");
                }
            }

            switch (transferStage)
            {
            case TransformStage.BeforeTransfer:
                // Transforms the source into the temp file and has the file system send the temp
                // file instead.
                TransformFileContent(e.SourceFileName, _TransformTempFileName);
                e.SourceFileName = _TransformTempFileName;
                break;
            case TransformStage.AfterTransfer:
                // Sends into the temp file; FileSystemAfterTransfer then transforms from the
                // working destination into the final one.
                e.DestFileName = _TransformTempFileName;
                break;
            default:
                throw new Exception("Invalid transfer stage");
            }
        } // FileSystemBeforeTransfer

        // ***********************************************************************
        private void FileSystemAfterTransfer(object Sender, TORTALIX.General.AfterTransferEventArgs e)
        {
            // Repeats the same swap so it handles the stage FileSystemBeforeTransfer chose for
            // this file.
            TransformStage transferStage = _TransformStage;
            if (_CurrentTransferDirection != _SyncPair.SyncTransforms.SequenceDirection)
            {
                switch (_TransformStage)
                {
                case TransformStage.BeforeTransfer:
                    transferStage = TransformStage.AfterTransfer;
                    break;
                case TransformStage.AfterTransfer:
                    transferStage = TransformStage.BeforeTransfer;
                    break;
                default:
                    throw new Exception("Invalid transfer stage");
                }
            }
            switch (transferStage)
            {
            case TransformStage.BeforeTransfer:
                // The transformed source temp file is no longer needed once it has been sent.
                TORTALIX.General.FileTools.DeleteFile(_TransformTempFileName);
                break;
            case TransformStage.AfterTransfer:
                try
                {
                    // On a transform failure the temp file is deleted and the exception rethrown,
                    // which fails the transfer.
                    TransformFileContent(e.WorkingDestFileName, e.FinalDestFileName);
                }
                catch
                {
                    TORTALIX.General.FileTools.DeleteFile(_TransformTempFileName);
                    throw;
                }
                break;
            default:
                throw new Exception("Invalid transfer stage");
            }
            // Cleared so the next transfer starts without a name.
            _TransformTempFileName = null;
        } // FileSystemAfterTransfer

        // ***********************************************************************
        private void FileSystemIntermediateTransferStage(object Sender, TORTALIX.General.IntermediateTransferStageEventArgs e)
        {
            // Transforms the intermediate file handed over by the file system into a new temp
            // file, deletes the original and hands back the new name; on failure only the new temp
            // file is removed and the exception rethrown.
            string intermediateTransformFileName = TORTALIX.General.FileTools.MakeTempFileName();
            try
            {
                TransformFileContent(e.FileName, intermediateTransformFileName);
            }
            catch
            {
                TORTALIX.General.FileTools.DeleteFile(intermediateTransformFileName);
                throw;
            }
            TORTALIX.General.FileTools.DeleteFile(e.FileName);
            e.FileName = intermediateTransformFileName;
        }

        // ***********************************************************************
        private void FileSystemTransferCopy(object Sender, TORTALIX.General.TransferCopyFileEventArgs e)
        {
            // The transform writes the destination itself, and Handled tells the file system that
            // the copy is done.
            TransformFileContent(e.SourceFileName, e.DestFileName);
            e.Handled = true;
        }

        // ***********************************************************************
        private void TransformFileContent(string SourceFileName, string DestFileName)
        {
            // Every transform path ends here, passing _CurrentTransferDirection so the transforms
            // know which way the current file is moving.
            _SyncPair.SyncTransforms.TransformFileContent(SourceFileName, DestFileName, _CurrentTransferDirection);
        }
    }
}
