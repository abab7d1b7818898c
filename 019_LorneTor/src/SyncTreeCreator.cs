/*
 * Builds a SyncTree plan by walking the two directory trees of a sync pair side by side. Create
 * opens both connections, checks the infection-detection control files, then calls ReadFolder
 * recursively. For each folder, ReadFolder lists both sides, merges the entries through the pair's
 * transforms, and asks SyncAction.RequiresSync for each entry. Each planned entry is added under
 * its folder path, which is kept in a shared PathItems stack. Per-folder snapshot records are
 * loaded, edited and saved during the walk, and deleted snapshot folders are removed after the
 * connections close. Post-passes then adjust delete flags, parent actions and empty folders; Stats
 * must be assigned before Create, since several steps use it without a null check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime;

using TORTALIX.General;
using TORTALIX.Company;

namespace LorneTor
{
	public class SyncTreeCreator
	{
		public SyncTreeCreator(SyncOptions SyncOptions, SyncPair SyncPair)
		{
			_SyncOptions = SyncOptions;
			_SyncPair = SyncPair;
			// Archiving is on only when both the project and this pair enable it; the value is
			// fixed here and passed to GetInitialArchiveType for every added node.
			_ArchivingOn = SyncPair.Project.ArchivingOn && SyncPair.ArchivingOn;
		}
		private SyncOptions _SyncOptions;
		private SyncPair _SyncPair;
		public SyncPair SyncPair
		{
			get { return _SyncPair; }
		}
		private bool _ArchivingOn = false;
		/// <summary>
		/// Plan totals are adjusted as nodes are added, changed or removed, so they always mirror
		/// the tree's current contents.
		/// </summary>
		private SyncPlanStats _Stats;
		public SyncPlanStats Stats
		{
			get { return _Stats; }
			set { _Stats = value; }
		}
		private TORTALIX.General.GenericFileSystem _LeftFileSystem;
		private TORTALIX.General.GenericFileSystem _RightFileSystem;
		private DateTime _StartedAt;
		private SyncLogic _SyncLogic;
		/// <summary>
		/// Entries are compared as whole lowercase paths in IgnoreFile; Create lowercases this list
		/// in place before each walk.
		/// </summary>
		private List<string> _IgnoreFileNames = new List<string>();
		/// <summary>
		/// When true, per-folder snapshot records are loaded for comparison, rewritten after each
		/// fully read folder, and pruned of deleted folders at the end.
		/// </summary>
		private bool _UsingSnapshot = true;
		public bool UsingSnapshot
		{
			get { return _UsingSnapshot; }
			set { _UsingSnapshot = value; }
		}
		private bool _Aborted = false;
		public bool Aborted { get { return _Aborted; } }
		private void Abort()
		{
			_Aborted = true;
		}
		private AbortReason _AbortReason = AbortReason.None;
		public AbortReason AbortReason { get { return _AbortReason; } }
		/// <summary>
		/// Null means no file restriction. The list filters only the first folder read after the
		/// start path is used up, because ReadFolder clears it there, so deeper folders are not
		/// filtered.
		/// </summary>
		private List<string> _SelectedFiles = null;
		/// <summary>
		/// When true, a selected file counts as checked whatever the check tree says, and an
		/// unchecked folder is not skipped while a start path or selection is active.
		/// </summary>
		private bool _SelectedFilesOverrideCheckedStatus = true;
		/// <summary>
		/// The File strings are matched against files and the Dir strings against folders in
		/// ItemRequiresSpecialAttention; all four are rebuilt from the pair's settings on each
		/// Create.
		/// </summary>
		private string _SpecialAttentionFileIncludePatterns;
		private string _SpecialAttentionDirIncludePatterns;
		private string _SpecialAttentionFileExcludePatterns;
		private string _SpecialAttentionDirExcludePatterns;
		/// <summary>
		/// Folder paths whose snapshot entries were marked deleted during the walk; Create removes
		/// their snapshot data once the walk is done.
		/// </summary>
		private List<string> _LeftDeletedDirs;
		private List<string> _RightDeletedDirs;
		/// <summary>
		/// Counts planned items so the memory probe runs only on every 1000th call.
		/// </summary>
		private int _MemoryChecks = 0;
		/// <summary>
		/// Null until the first CheckLicense call, then cached for the rest of this creator's life.
		/// </summary>
		private bool? _FreeEdition;
		private int _MaxItems;
		private int _NoItems = 0;

		
		/// <summary>
		/// Raises Progress; a handler that sets Cancel aborts the walk with UserCancelled, and each
		/// caller tests Aborted right after the call.
		/// </summary>
		private void NotifyProgess(string Message)
		{
			SyncTreeCreatorProgressEventArgs e = new SyncTreeCreatorProgressEventArgs(Message);
			this.OnProgress(e);
			if (e.Cancel)
			{
				this.Abort();
				this._AbortReason = AbortReason.UserCancelled;
			}
		}

		protected virtual void OnProgress(SyncTreeCreatorProgressEventArgs e)
		{
			if(Progress != null)
			{
				Progress(this, e);
			}
		}

		public delegate void ProgressEventHandler(object Sender, SyncTreeCreatorProgressEventArgs e);
		public event ProgressEventHandler Progress;

		protected virtual void OnItemAdded(SyncTreeItemAddedEventArgs e)
		{
			if(ItemAdded != null)
			{
				ItemAdded(this, e);
			}
		}

		public delegate void ItemAddedEventHandler(object Sender, SyncTreeItemAddedEventArgs e);
		public event ItemAddedEventHandler ItemAdded;

		public List<string> IgnoreFileNames
		{
			get
			{
				return _IgnoreFileNames;
			}
		}

		public bool SelectedFilesOverrideCheckedStatus
		{
			get
			{
				return _SelectedFilesOverrideCheckedStatus;
			}
			set
			{
				_SelectedFilesOverrideCheckedStatus = value;
			}
		}

		/// <summary>
		/// Create a SyncTree from two directories using a specific logic object
		/// </summary>
		/// <param name="StartedAt">Time the synchronization started</param>
		/// <param name="SyncLogic">SyncLogic to use (null to use the SyncLogic for the SyncPair)</param>
		/// <param name="StartPath">Start path within the directories to limit the synchronization</param>
		/// <param name="SelectedFiles">Files to limit the synchronization to (null for all files)</param>
		/// <returns></returns>
		public SyncTree Create(DateTime StartedAt, SyncLogic SyncLogic, string StartPath, string[] SelectedFiles)
		{
			// The abort flag is reset per call so one creator can build several plans.
			_Aborted = false;
			_StartedAt = StartedAt;
			if(SelectedFiles != null)
			{
				_SelectedFiles = new List<string>(SelectedFiles);
			}
			else
			{
				_SelectedFiles = null;
			}
			
			_LeftFileSystem = this.SyncPair.LeftSyncLocation.FileSystem;
			_RightFileSystem = this.SyncPair.RightSyncLocation.FileSystem;

			// The root node pairs both root directories, so even an aborted Create returns a valid
			// tree holding just the root.
			DualDirectoryListItem DualRoot = new DualDirectoryListItem(
				_LeftFileSystem.RootDirectory,
				_RightFileSystem.RootDirectory,
				new FileInfoCache(true),
				new FileInfoCache(true));
			SyncTree Tree = new SyncTree(new SyncTreeNodeInfo(this.SyncPair.PrimaryFileNameSide, DualRoot));

			// The prior connection state is kept so the finally blocks close only the connections
			// that were opened here.
			bool LeftConnectedAlready = _LeftFileSystem.Connected;
			bool RightConnectedAlready = _RightFileSystem.Connected;
			try
			{
				// A failed connect returns the root-only tree with LostConnection instead of
				// throwing.
				_LeftFileSystem.OpenConnection();
			}
			catch
			{
				this.Abort();
				this._AbortReason = AbortReason.LostConnection;
				return Tree;
			}
			try
			{
				try
				{
					_RightFileSystem.OpenConnection();
				}
				catch
				{
					this.Abort();
					this._AbortReason = AbortReason.LostConnection;
					return Tree;
				}
				try
				{
					// Control-file results go to Stats before the walk, so they are reported even
					// if the walk later aborts.
					this.CheckInfectionDetectionControlfiles();

					if(SyncLogic != null)
					{
						_SyncLogic = SyncLogic;
					}
					else
					{
						_SyncLogic = this.SyncPair.SyncLogic;
					}

					List<DualDirectoryListItem> Paths = new List<DualDirectoryListItem>();
					Paths.Add(DualRoot);

					_LeftDeletedDirs = new List<string>();
					_RightDeletedDirs = new List<string>();

					// Lowercasing here lets IgnoreFile compare with a plain string equality after
					// lowercasing the candidate path.
					for(int i = 0; i < IgnoreFileNames.Count; i++)
					{
						IgnoreFileNames[i] = IgnoreFileNames[i].ToLower();
					}

					_SpecialAttentionFileIncludePatterns = FileTools.ParseFilePatternsIntoString(this.SyncPair.SpecialAttentionIncludePatterns, false, true);
					_SpecialAttentionDirIncludePatterns = FileTools.ParseFilePatternsIntoString(this.SyncPair.SpecialAttentionIncludePatterns, true, false);
					_SpecialAttentionFileExcludePatterns = FileTools.ParseFilePatternsIntoString(this.SyncPair.SpecialAttentionExcludePatterns, false, true);
					_SpecialAttentionDirExcludePatterns = FileTools.ParseFilePatternsIntoString(this.SyncPair.SpecialAttentionExcludePatterns, true, false);

					// "Root" is the check-tree key for the top folder; Side.Both makes ReadFolder
					// list both roots.
					this.ReadFolder(Tree, Paths, StartPath, "Root", this.SyncPair.LeftSyncLocation.Path, this.SyncPair.RightSyncLocation.Path, this.SyncPair.LeftSyncLocation.FileSystem.RootDirectory, this.SyncPair.RightSyncLocation.FileSystem.RootDirectory, Side.Both);
				}
				finally
				{
					if(!RightConnectedAlready)
					{
						_RightFileSystem.CloseConnection();
					}
				}
			}
			finally
			{
				if(!LeftConnectedAlready)
				{
					_LeftFileSystem.CloseConnection();
				}
			}

			// The lists filled by EditSnapshotFiles are applied only after both connections are
			// closed.
			if(this.UsingSnapshot)
			{
				foreach(string Dir in _LeftDeletedDirs)
				{
					this.SyncPair.DeleteLeftSnapshotDir(Dir);
				}

				foreach(string Dir in _RightDeletedDirs)
				{
					this.SyncPair.DeleteRightSnapshotDir(Dir);
				}
			}

			// CheckNoDelete runs first so delete flags are final before parents are given copy
			// actions and empty folders are pruned.
			this.CheckNoDelete(Tree);
			this.CheckChildrenToBeCopied(Tree);

			if(!_SyncLogic.IncludeEmptyDirs)
			{
				this.RemoveEmptyDirs(Tree);
			}
			return Tree;
		}

		/// <summary>
		/// Compares each registered control file's recorded size and CRC32 with the current file on
		/// its side and yields at most one message per file. No mismatch sets the Stats entry to
		/// null rather than to an empty array. A side other than Left or Right leaves Info1 null
		/// and is reported as missing.
		/// </summary>
		private void CheckInfectionDetectionControlfiles()
		{
			List<string> Info = new List<string>();

			// The loop runs over a copy of the pair's list.
			foreach (InfectionDetectionControlFile Item in new List<InfectionDetectionControlFile>(this.SyncPair.InfectionDetectionControlFiles))
			{
				FileInfoCache Info1 = null;
				uint Crc1 = 0;

				switch (Item.Side)
				{
					case Side.Left:
						Info1 = this.SyncPair.LeftSyncLocation.FileSystem.TryGetFileInfo(FileTools.CombinePath(this.SyncPair.LeftSyncLocation.Path, Item.FileName));
						if (Info1 != null)
						{
							Crc1 = this.SyncPair.LeftSyncLocation.FileSystem.GetFileCrc32(FileTools.CombinePath(this.SyncPair.LeftSyncLocation.Path, Item.FileName));
						}
						break;
					case Side.Right:
						Info1 = this.SyncPair.RightSyncLocation.FileSystem.TryGetFileInfo(FileTools.CombinePath(this.SyncPair.RightSyncLocation.Path, Item.FileName));
						if (Info1 != null)
						{
							Crc1 = this.SyncPair.RightSyncLocation.FileSystem.GetFileCrc32(FileTools.CombinePath(this.SyncPair.RightSyncLocation.Path, Item.FileName));
						}
						break;
				}

				if (Info1 == null)
				{
					Info.Add(Item.Side.ToString() + " side file no longer exists: " + Item.FileName);
				}
				else if (Item.FileSize != Info1.Size)
				{
					Info.Add(Item.Side.ToString() + " side file size changed: " + Item.FileName);
				}
				else if (Item.FileCrc32 != Crc1)
				{
					Info.Add(Item.Side.ToString() + " side file content checksum changed: " + Item.FileName);
				}
			}

			if (Info.Count == 0)
			{
				this.Stats.InfectionDetectionControlFileErrors = null;
			}
			else
			{
				this.Stats.InfectionDetectionControlFileErrors = Info.ToArray();
			}
		}

		public SyncTree Create(DateTime StartedAt)
		{
			return this.Create(StartedAt, null, string.Empty, null);
		}

		/// <summary>
		/// Post-order pass: a node keeps its Delete flag only if every child also returns true;
		/// otherwise the flag is cleared. For example, a folder marked for delete that holds one
		/// kept file ends with Delete false. The node's totals are removed and re-added around the
		/// change so Stats sees the new flag. A node with no children returns its own flag
		/// unchanged.
		/// </summary>
		private bool CheckNoDelete(SyncTree Tree)
		{
			bool IsParentDir = true;
			foreach(SyncTree Child in Tree.Children)
			{
				if(!this.CheckNoDelete(Child))
				{
					IsParentDir = false;
				}
			}
			if(!IsParentDir)
			{
				if(Stats != null && Tree.Value.Action != SyncActionType.None)
				{
					Stats.DecTotals(Tree);
				}
				Tree.Value.Delete = false;
				if(Stats != null && Tree.Value.Action != SyncActionType.None)
				{
					Stats.IncTotals(Tree);
				}
			}
			return Tree.Value.Delete;
		}

		/// <summary>
		/// Post-order pass that reports upward whether the node or any descendant will be copied.
		/// When a descendant will be copied, the node may take an action of its own through
		/// CheckItemShouldHaveActionBecauseChildrenCopy, and that action is added to Stats. Stats
		/// is used here without a null check.
		/// </summary>
		private bool CheckChildrenToBeCopied(SyncTree Tree)
		{
			bool ThisGoingToBeCopied = false;
			foreach(SyncTree Child in Tree.Children)
			{
				if(CheckChildrenToBeCopied(Child))
				{
					ThisGoingToBeCopied = true;
				}
			}
			if(ThisGoingToBeCopied && Tree.Value.CheckItemShouldHaveActionBecauseChildrenCopy())
			{
				Stats.IncTotals(Tree);
			}
			return ThisGoingToBeCopied || Tree.Value.WillBeCopied;
		}

		/// <summary>
		/// Leaf folders are collected first and removed afterwards, since removing nodes while
		/// LeafNodes is being enumerated would change the tree under the loop.
		/// </summary>
		private void RemoveEmptyDirs(SyncTree Tree)
		{
			List<SyncTree> DirsToRemove = new List<SyncTree>();
			foreach(SyncTree LeafNode in Tree.LeafNodes())
			{
				if(LeafNode.Value.Item.Directory)
				{
					DirsToRemove.Add(LeafNode);
				}
			}
			foreach(SyncTree Dir in DirsToRemove)
			{
				this.RemoveEmptyDir(Dir);
			}
		}

		/// <summary>
		/// Removes a leaf directory, then walks upward and removes each parent that is left with no
		/// children and has an action of its own. Parents with action None stay as path scaffolding.
		/// </summary>
		private void RemoveEmptyDir(SyncTree Dir)
		{
			if(Stats != null && Dir.Value.Action != SyncActionType.None)
			{
				Stats.DecTotals(Dir);
			}
			// The parent is read before the node is deleted so the upward walk can continue from
			// it.
			SyncTree Parent = (SyncTree)Dir.Parent;
			Dir.Delete(false);
			if(Parent.Value.Action != SyncActionType.None && Parent.Children.Count == 0)
			{
				this.RemoveEmptyDir(Parent);
			}
		}

		/// <summary>
		/// Reads one folder on the sides given by FolderSide, plans each merged entry, saves the
		/// folder's snapshot, then recurses into qualifying subfolders. LeftPath and RightPath are
		/// carried down alongside the Dir paths. DirPath is the check-tree key built from
		/// primary-side names.
		/// </summary>
		private void ReadFolder(SyncTree Tree, List<DualDirectoryListItem> PathItems, string StartPath, string DirPath, string LeftPath, string RightPath, string LeftDirPath, string RightDirPath, Side FolderSide)
		{
			string LeftSearchMask = "*.*";
			string RightSearchMask = "*.*";

			// A non-empty StartPath means the walk is still descending toward it. Only its next
			// component is listed, used as the search mask, and recursion happens even when
			// RecurseSubDirs is off.
			bool CheckSelectedFiles = (StartPath != string.Empty);
			if(CheckSelectedFiles)
			{
				// With transforms, the other side's mask is derived from this one in the sequence
				// direction, so the two listings name the same entry.
				LeftSearchMask = RightSearchMask = StrTools.TextBeforeItem(StartPath, System.IO.Path.DirectorySeparatorChar.ToString(), true);
				if(this.SyncPair.HaveTransforms)
				{
					switch (this.SyncPair.SyncTransforms.SequenceDirection)
					{
						case SyncDirectionType.LeftToRight:
							RightSearchMask = this.SyncPair.SyncTransforms.TransformDirName(LeftSearchMask, SyncDirectionType.LeftToRight);
							break;
						case SyncDirectionType.RightToLeft:
							LeftSearchMask = this.SyncPair.SyncTransforms.TransformDirName(RightSearchMask, SyncDirectionType.RightToLeft);
							break;
						default:
							throw new Exception("Invalid PrimaryDirection");
					}
				}

				// The remainder of the start path is passed down to the next level.
				StartPath = StrTools.TextAfterItem(StartPath, System.IO.Path.DirectorySeparatorChar.ToString(), false);

			}
			FileCheckedStatus ParentFolderCheckedStatus;
			
			ParentFolderCheckedStatus = this.SyncPair.CheckTree.GetCheckedStatus(DirPath);
			
			// With the override on, an unchecked folder is skipped only when neither a start path
			// nor a selection is active; with the override off, any unchecked folder is skipped.
			if(!CheckSelectedFiles || !SelectedFilesOverrideCheckedStatus)
			{
				if((_SelectedFiles == null || !SelectedFilesOverrideCheckedStatus) && ParentFolderCheckedStatus==FileCheckedStatus.UnChecked)
				{
					return;
				}
			}
			
			// A dropped connection on either side aborts the whole walk with LostConnection.
			if(! _LeftFileSystem.Connected || ! _RightFileSystem.Connected)
			{
				this.Abort();
				this._AbortReason = AbortReason.LostConnection;
				return;
			}
				
			List<DirectoryListItem> LeftDirectoryListItems = new List<DirectoryListItem>();
			List<DirectoryListItem> RightDirectoryListItems = new List<DirectoryListItem>();

			this.NotifyProgess("Reading files in " + LeftDirPath);
			if(Aborted)
			{
				return;
			}
			// A folder that exists on only one side is listed only on that side, so the other list
			// stays empty and every merged entry is one-sided.
			if(FolderSide == Side.Left || FolderSide == Side.Both)
			{
				Logging.WriteLine("Read left dir " + LeftDirPath,"CreateSyncPlan");	

				foreach (DirectoryListItem Item in _LeftFileSystem.DirectoryGetSortedList(LeftDirPath, true, !CheckSelectedFiles, LeftSearchMask)) 
				{
					LeftDirectoryListItems.Add(Item);
				}
			}
			this.NotifyProgess("Reading files in " + RightDirPath);
			if(Aborted)
			{
				return;
			}
			if(FolderSide == Side.Right || FolderSide == Side.Both)
			{
				Logging.WriteLine("Read right dir " + RightDirPath, "CreateSyncPlan");	
				foreach (DirectoryListItem Item in _RightFileSystem.DirectoryGetSortedList(RightDirPath, true, !CheckSelectedFiles, RightSearchMask)) 
				{
					RightDirectoryListItems.Add(Item);
				}
			}
			this.NotifyProgess("Analyzing files in " + DirPath);
			if(Aborted)
			{
				return;
			}

			FileSystemSnapshotFiles LeftSnapshotFiles = null;
			FileSystemSnapshotFiles RightSnapshotFiles = null;

			if(this.UsingSnapshot)
			{
				LeftSnapshotFiles = this.SyncPair.LoadLeftSnapshotFiles(LeftDirPath);
				RightSnapshotFiles = this.SyncPair.LoadRightSnapshotFiles(RightDirPath);
			}

			List<FileSystemSnapshotDualUpdateItem> NewSnapshotItems = new List<FileSystemSnapshotDualUpdateItem>();

			List<DualDirectoryListItem> SubFolders = new List<DualDirectoryListItem>();

			// Declared outside the loop and reassigned only while a selection is active, so it
			// stays true in every other folder.
			bool DoMergeItem = true;

			foreach(DualDirectoryListItem MergeItem in DualDirectoryListItem.TransformMerge(LeftDirectoryListItems, RightDirectoryListItems, this.SyncPair.SyncTransforms))
			{
				this.NotifyProgess("Analyzing files: " + FileTools.CombinePath(DirPath, MergeItem.GetFileName(this.SyncPair.PrimaryFileNameSide)));
				if(Aborted)
				{
					return;
				}
				// An entry is skipped if the full path on either side exactly matches an ignore
				// name.
				if(!this.IgnoreFile(FileTools.CombinePath(LeftDirPath, MergeItem.LeftFileName)) && 
					!this.IgnoreFile(FileTools.CombinePath(RightDirPath, MergeItem.RightFileName)))
				{
					FileCheckedStatus CheckedStatus = this.SyncPair.CheckTree.GetCheckedStatus(FileTools.CombinePath(DirPath, MergeItem.GetFileName(this.SyncPair.PrimaryFileNameSide)));
					
					// The selection is applied only once the start path is used up; selected items
					// are then forced to Checked if the override is on.
					if(!CheckSelectedFiles && _SelectedFiles!=null )
					{
						DoMergeItem = _SelectedFiles.Contains(MergeItem.GetFileName(this.SyncPair.PrimaryFileNameSide));
						if(SelectedFilesOverrideCheckedStatus)
						{
							CheckedStatus = FileCheckedStatus.Checked;
						}
					}

					SyncActionType Action;
					bool LeftFirst;
					DualDirectoryListItem SnapshotItem = null;
					bool SetBySyncAction = false;

					if(this.UsingSnapshot)
					{
						SnapshotItem = this.GetSnapshotFile(LeftSnapshotFiles, RightSnapshotFiles, MergeItem.LeftFileName, MergeItem.RightFileName, MergeItem.Directory, out SetBySyncAction);
					}

					// Unselected items keep their old snapshot entry unchanged (UpdateNow false),
					// so they are neither refreshed nor marked deleted.
					if(!DoMergeItem)
					{
						if(SnapshotItem != null)
						{
							NewSnapshotItems.Add(new FileSystemSnapshotDualUpdateItem(SnapshotItem, false));
						}
					}
					else
					{
						if(MergeItem.Directory)
						{
							this.Stats.DirsChecked ++;
						}
						else
						{
							this.Stats.FilesChecked ++;
						}
						Stats.CountExtScanned(MergeItem, this.SyncPair);

						// RequiresSync decides whether the entry needs work and gives the action
						// and direction; PathItems lets it see the folder chain.
						if(SyncAction.RequiresSync(
							this.SyncPair,
							this._SyncLogic,
							DirPath,
							LeftDirPath,
							RightDirPath,
							this._LeftFileSystem,
							this._RightFileSystem,
							PathItems,
							MergeItem,
							SnapshotItem,
							SetBySyncAction,
							CheckedStatus,
							out Action,
							out LeftFirst))
						{
							// A failed memory probe aborts before this folder's snapshot is saved.
							if(!this.CheckEnoughMemory())
							{
								return;
							}
							// ForcePath creates any missing ancestor nodes from PathItems, so the
							// new node sits under its folder even when the folders themselves have
							// no action.
							this.AddItemToSync(DirPath, Tree.ForcePath(this.SyncPair.PrimaryFileNameSide, PathItems), new SyncTreeNodeInfo(this.SyncPair.PrimaryFileNameSide, MergeItem, SnapshotItem, Action, LeftFirst));
							Stats.CountExtOnPlan(MergeItem, SnapshotItem, this.SyncPair, _LeftFileSystem, _RightFileSystem, LeftFirst);
							// For a planned item, the old snapshot entry is kept rather than
							// advanced, while an item needing no sync records its current state as
							// up to date.
							if(SnapshotItem != null)
							{
								NewSnapshotItems.Add(new FileSystemSnapshotDualUpdateItem(SnapshotItem, false));
							}
						}
						else
						{
							NewSnapshotItems.Add(new FileSystemSnapshotDualUpdateItem(MergeItem, true));
						}

						// Subfolders are queued for recursion unless unchecked; while descending a
						// start path they are always queued.
						if(MergeItem.Directory)
						{
							if(CheckSelectedFiles || CheckedStatus!=FileCheckedStatus.UnChecked)
							{
								SubFolders.Add(MergeItem);
							}
						}
					}
				}
			}

			// Snapshots are saved only for folders read in full, not for start-path folders.
			// Entries missing from the listing may be marked deleted only when no selection is
			// active.
			if(!CheckSelectedFiles)
			{
				if(this.UsingSnapshot)
				{
					this.UpdateSnapshotFiles(LeftSnapshotFiles, RightSnapshotFiles, LeftDirPath, RightDirPath, NewSnapshotItems, _StartedAt, _SelectedFiles == null);
				}

				_SelectedFiles = null;
			}
			NewSnapshotItems = null;

			if(_SyncLogic.RecurseSubDirs || CheckSelectedFiles)
			{
				foreach(DualDirectoryListItem Folder in SubFolders)
				{
					if(MatchesDirPatterns(this._SyncLogic, DirPath, Folder))
					{
						// PathItems works as a stack matching the current depth; the finally block
						// pops the entry even when recursion returns on abort.
						PathItems.Add(Folder);
						try
						{
							bool ScanSubFolder = true;
							// Without snapshots and without deletion sync, a folder found only on
							// the destination side is not scanned. For example, with LeftToRight,
							// a folder on the right only is skipped.
							if(!this.UsingSnapshot && !_SyncLogic.SynchronizeDeletions)
							{
								switch(this._SyncLogic.SyncDirection)
								{
									case SyncDirectionType.LeftToRight:
										if(Folder.Side == Side.Right)
										{
											ScanSubFolder = false;
										}
										break;
									case SyncDirectionType.RightToLeft:
										if(Folder.Side == Side.Left)
										{
											ScanSubFolder = false;
										}
										break;
								}
							}

							if(ScanSubFolder)
							{
								this.ReadFolder(
									Tree,
									PathItems,
									StartPath,
									FileTools.CombinePath(DirPath, Folder.GetFileName(this.SyncPair.PrimaryFileNameSide)),
									FileTools.CombinePath(LeftPath, Folder.LeftFileName),
									FileTools.CombinePath(RightPath, Folder.RightFileName),
									FileTools.CombinePath(LeftDirPath, Folder.LeftFileName),
									FileTools.CombinePath(RightDirPath, Folder.RightFileName),
									Folder.Side);
							}

							if(Aborted)
							{
								return;
							}
						}
						finally
						{
							PathItems.RemoveAt(PathItems.Count - 1);
						}
					}
				}
			}
		}

		/// <summary>
		/// Probes for 16 MB of headroom on every 1000th call and returns true on all other calls. A
		/// failed probe aborts with OutOfMemory.
		/// </summary>
		private bool CheckEnoughMemory()
		{
			_MemoryChecks++;
			if(_MemoryChecks < 1000)
			{
				return true;
			}
			_MemoryChecks = 0;

			try
			{
				#pragma warning disable 168
				// Constructing the fail point is the test itself; it throws if the memory cannot
				// be reserved.
				MemoryFailPoint TestMemoryFailPoint = new MemoryFailPoint(16); // 16 MB
				#pragma warning restore 168
				return true;
			}
			catch (NotImplementedException)
			{
				// Mono has no MemoryFailPoint, so the headroom cannot be probed there and is not
				// reported as missing.
				return true;
			}
			catch (Exception)
			{
				this.Abort();
				this._AbortReason = AbortReason.OutOfMemory;
				return false;
			}
		}

		/// <summary>
		/// Looks up both snapshot entries by lowercase name. A side's entry counts only if its
		/// folder flag matches the current item, so a file replaced by a folder of the same name
		/// has no snapshot match. Returns null when neither side matches, otherwise a pair that may
		/// have one empty side.
		/// </summary>
		private DualDirectoryListItem GetSnapshotFile(FileSystemSnapshotFiles LeftSnapshotFiles, FileSystemSnapshotFiles RightSnapshotFiles, string LeftFileName, string RightFileName, bool IsDirectory, out bool SetBySyncAction)
		{
			FileSystemSnapshotFile LeftSnapshotFile;
			FileSystemSnapshotFile RightSnapshotFile;

			DirectoryListItem LeftDirListItem = null;
			DirectoryListItem RightDirListItem = null;
			bool LeftSetBySyncAction = false;
			bool RightSetBySyncAction = false;

			if(LeftSnapshotFiles != null)
			{
				if(LeftSnapshotFiles.TryGetValue(LeftFileName.ToLower(), out LeftSnapshotFile))
				{
					if(LeftSnapshotFile.DirItem.Info.Directory == IsDirectory)
					{
						LeftDirListItem = LeftSnapshotFile.DirItem;
						LeftSetBySyncAction = LeftSnapshotFile.SyncAction;
					}
				}
			}

			if(RightSnapshotFiles != null)
			{
				if(RightSnapshotFiles.TryGetValue(RightFileName.ToLower(), out RightSnapshotFile))
				{
					if(RightSnapshotFile.DirItem.Info.Directory == IsDirectory)
					{
						RightDirListItem = RightSnapshotFile.DirItem;
						RightSetBySyncAction = RightSnapshotFile.SyncAction;
					}
				}
			}

			// The item counts as set by a sync action only when both sides matched and both were
			// flagged.
			SetBySyncAction = (LeftSetBySyncAction && RightSetBySyncAction);

			if(LeftDirListItem == null && RightDirListItem == null)
			{
				return null;
			}
			else
			{
				return new DualDirectoryListItem(LeftDirListItem, RightDirListItem);
			}
		}

		/// <summary>
		/// Matching is exact on the full lowercase path; entries are not treated as wildcards.
		/// </summary>
		private bool IgnoreFile(string FileName)
		{
			FileName = FileName.ToLower();
			foreach(string Pattern in IgnoreFileNames)
			{
				if(FileName == Pattern)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Splits the dual update items into per-side lists and edits and saves each side's
		/// snapshot. A side is skipped only when it has no items and no existing snapshot. An
		/// existing snapshot with no current items is still edited, so its entries can be marked
		/// deleted.
		/// </summary>
		private void UpdateSnapshotFiles(FileSystemSnapshotFiles LeftSnapshotFiles, FileSystemSnapshotFiles RightSnapshotFiles, string LeftDirPath, string RightDirPath, List<FileSystemSnapshotDualUpdateItem> Items, DateTime UpdatedTime, bool AllowRemoveFiles)
		{
			List<FileSystemHistoryUpdateItem> LeftItems = new List<FileSystemHistoryUpdateItem>();
			List<FileSystemHistoryUpdateItem> RightItems = new List<FileSystemHistoryUpdateItem>();
			foreach(FileSystemSnapshotDualUpdateItem Item in Items)
			{
				if(Item.Item.HasLeft)
				{
					LeftItems.Add(new FileSystemHistoryUpdateItem(Item.Item.CreateLeftDirectoryListItem(), Item.UpdateNow));
				}
				if(Item.Item.HasRight)
				{
					RightItems.Add(new FileSystemHistoryUpdateItem(Item.Item.CreateRightDirectoryListItem(), Item.UpdateNow));
				}
			}

			if(LeftItems.Count == 0 && LeftSnapshotFiles == null)
			{
				LeftItems = null;
			}

			if(LeftItems != null)
			{
				if(LeftSnapshotFiles == null)
				{
					LeftSnapshotFiles = new FileSystemSnapshotFiles();
				}
				EditSnapshotFiles(LeftDirPath, LeftSnapshotFiles, LeftItems, _LeftDeletedDirs, UpdatedTime, AllowRemoveFiles);
				this.SyncPair.SaveLeftSnapshotFiles(LeftDirPath, LeftSnapshotFiles);
			}

			if(RightItems.Count == 0 && RightSnapshotFiles == null)
			{
				RightItems = null;
			}

			if(RightItems != null)
			{
				if(RightSnapshotFiles == null)
				{
					RightSnapshotFiles = new FileSystemSnapshotFiles();
				}
				EditSnapshotFiles(RightDirPath, RightSnapshotFiles, RightItems, _RightDeletedDirs, UpdatedTime, AllowRemoveFiles);
				this.SyncPair.SaveRightSnapshotFiles(RightDirPath, RightSnapshotFiles);
			}
		}

		/// <summary>
		/// Every existing key starts as a removal candidate, and each key in the latest listing is
		/// struck off. New keys with UpdateNow are added with UpdatedTime, while existing entries
		/// are left as they are. The remaining keys are marked Delete; deleted folders are added to
		/// DeletedDirs unless their path starts with the last one recorded, so "Root\a\b" is not
		/// added after "Root\a".
		/// </summary>
		private void EditSnapshotFiles(string DirPath, FileSystemSnapshotFiles SnapshotFiles, List<FileSystemHistoryUpdateItem> LatestFiles, List<string> DeletedDirs, DateTime UpdatedTime, bool AllowRemoveFiles)
		{
			if(SnapshotFiles == null)
			{
				throw new Exception("SnapshotFiles cannot be null");
			}
			if(LatestFiles == null)
			{
				throw new Exception("LatestFiles cannot be null");
			}

			Dictionary<string, string> RemovingFiles = new Dictionary<string, string>();

			if(AllowRemoveFiles)
			{
				foreach(string Key in SnapshotFiles.Keys)
				{
					// With removal disabled, the candidate set stays empty and nothing is marked
					// deleted.
					RemovingFiles.Add(Key, null);
				}
			}

			foreach(FileSystemHistoryUpdateItem Item in LatestFiles)
			{
				FileSystemSnapshotFile SnapshotFile;

				if(Item.UpdateNow && !SnapshotFiles.TryGetValue(Item.Item.FileName.ToLower(), out SnapshotFile))
				{
					SnapshotFiles.Add(Item.Item.FileName.ToLower(), new FileSystemSnapshotFile(Item.Item, UpdatedTime));
				}

				RemovingFiles.Remove(Item.Item.FileName.ToLower());
			}

			if(AllowRemoveFiles)
			{
				foreach(string Key in RemovingFiles.Keys)
				{
					FileSystemSnapshotFile SnapshotFile = SnapshotFiles[Key];
					SnapshotFile.State = FileSystemSnapshotFileState.Delete;
					if(SnapshotFile.DirItem.Info.Directory)
					{
						string RemoveDeletedDir = FileTools.CombinePath(DirPath, SnapshotFile.DirItem.FileName);
						if(DeletedDirs.Count == 0 || !RemoveDeletedDir.StartsWith(DeletedDirs[DeletedDirs.Count - 1]))
						{
							DeletedDirs.Add(RemoveDeletedDir);
						}
					}
				}
			}
		}

		/// <summary>
		/// Reports a change when the item type differs. Folders are otherwise treated as unchanged,
		/// and files compare their stamps through EqualFileStamp and then their sizes.
		/// </summary>
		private bool FileInfoChanged(TORTALIX.General.FileInfoCache Info1, TORTALIX.General.FileInfoCache Info2)
		{
			if(Info1.Directory != Info2.Directory)
			{
				return true;
			}
			if(Info1.Directory)
			{
				return false;
			}
			else
			{
				if(!FileTools.EqualFileStamp(Info1.LastWriteTimeUtc, Info2.LastWriteTimeUtc))
				{
					return true;
				}
				if(Info1.Size.CompareTo(Info2.Size) != 0)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// The license check runs first, so an item beyond the limit is never added. Special
		/// attention and archive type are set after the node is attached, because both read the
		/// node's place in the tree. ItemAdded fires before the node is counted in Stats.
		/// </summary>
		private void AddItemToSync(string DirPath, SyncTree ParentNode, SyncTreeNodeInfo NewItem)
		{
			if(!this.CheckLicense())
			{
				return;
			}

			SyncTree NewNode = ParentNode.AddItem(this.SyncPair.PrimaryFileNameSide, NewItem);
			NewNode.Value.SpecialAttention = this.ItemRequiresSpecialAttention(DirPath, NewNode);
			NewNode.Value.Archive = SyncArchive.GetInitialArchiveType(_ArchivingOn, _SyncOptions, this.SyncPair, DirPath, NewNode);

			OnItemAdded (new SyncTreeItemAddedEventArgs(NewNode));
			if(Stats != null)
			{
				Stats.IncTotals(NewNode);
			}
		}

		/// <summary>
		/// Decides special attention in order: inherited from the parent, then an explicit pair
		/// entry for the item, then the file or folder include and exclude patterns, then the
		/// containing folder. For example, "docs\a.txt" finally checks "docs\" against pair entries
		/// and folder patterns.
		/// </summary>
		private bool ItemRequiresSpecialAttention(string DirPath, SyncTree Item)
		{
			if(!Modules.SpecialAttentionAllowed)
			{
				return false;
			}

			string ItemValue = Item.FilePath(this.SyncPair.PrimaryFileNameSide, false);
			if(Item.Parent.Value.SpecialAttention)
			{
				return true;
			}
			if(Item.Value.Item.Directory)
			{
				// Folders get a trailing separator so they match folder-style entries and
				// patterns.
				ItemValue = ItemValue + Path.DirectorySeparatorChar.ToString();
			}
			if(this.SyncPair.HasSpecialAttention(ItemValue))
			{
				return true;
			}
			if(Item.Value.Item.File)
			{
				if(! string.IsNullOrEmpty(_SpecialAttentionFileIncludePatterns))
				{
					if(FileTools.PathPatternsMatch(_SpecialAttentionFileIncludePatterns, ItemValue))
					{
						if(string.IsNullOrEmpty(_SpecialAttentionFileExcludePatterns) || (!FileTools.PathPatternsMatch(_SpecialAttentionFileExcludePatterns, ItemValue)))
						{
							return true;
						}
					}
				}
			}
			else
			{
				if(! string.IsNullOrEmpty(_SpecialAttentionDirIncludePatterns))
				{
					if(FileTools.PathPatternsMatch(_SpecialAttentionDirIncludePatterns, ItemValue))
					{
						if(string.IsNullOrEmpty(_SpecialAttentionDirExcludePatterns) || (!FileTools.PathPatternsMatch(_SpecialAttentionDirExcludePatterns, ItemValue)))
						{
							return true;
						}
					}
				}
			}
			ItemValue = FileTools.GetFilePath(ItemValue.TrimEnd(Path.DirectorySeparatorChar)) + Path.DirectorySeparatorChar.ToString();
			if(this.SyncPair.HasSpecialAttention(ItemValue))
			{
				return true;
			}
			if(! string.IsNullOrEmpty(_SpecialAttentionDirIncludePatterns))
			{
				if(FileTools.PathPatternsMatch(_SpecialAttentionDirIncludePatterns, ItemValue, ';'))
				{
					if(string.IsNullOrEmpty(_SpecialAttentionDirExcludePatterns) || (!FileTools.PathPatternsMatch(_SpecialAttentionDirExcludePatterns, ItemValue)))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// In the free edition, items 1 to 100 pass and the 101st aborts with LicenseExceeded,
		/// since the test is _NoItems &gt; 100; the full edition never counts.
		/// </summary>
		private bool CheckLicense()
		{
			if(!_FreeEdition.HasValue)
			{
				_FreeEdition = TORTALIXLicense.FreeLicense;
				if(_FreeEdition.Value)
				{
					_MaxItems = 100;
				}
			}
			if(!_FreeEdition.Value)
			{
				// Full Edition
				return true;
			}
			this._NoItems ++;
			if(this._NoItems > this._MaxItems)
			{
				// Limited Version
				this.Abort();
				this._AbortReason = AbortReason.LicenseExceeded;
				return false;
			}
			else
			{
				return true;
			}

		}

		/// <summary>
		/// Filters subfolders before recursion: hidden, system and not-ready-for-archiving folders
		/// are rejected by the logic's flags. An empty include list accepts all; otherwise the
		/// first matching include accepts, and any matching exclude then rejects.
		/// </summary>
		private bool MatchesDirPatterns(SyncLogic SyncLogic, string DirPath, DualDirectoryListItem Item)
		{
			if(!SyncLogic.IncludeHiddenFiles && Item.Hidden)
			{
				return false;
			}
			if(!SyncLogic.IncludeSystemFiles && Item.System)
			{
				return false;
			}
			if(SyncLogic.OnlyItemsReadyForArchiving && !Item.Archive)
			{
				return false;
			}
			bool Matches = false;

			string FullFilePath = FileTools.CombinePath(DirPath, Item.GetFileName(this.SyncPair.PrimaryFileNameSide));
			if(SyncLogic.FolderIncludePatterns.Length == 0)
			{
				Matches = true;
			}
			else
			{
				foreach(string PathPattern in SyncLogic.FolderIncludePatterns)
				{
					if(FileTools.PathPatternMatch(PathPattern, FullFilePath, true, true))
					{
						Matches = true;
						break;
					}
				}
			}
			if(Matches == false)
			{
				return false;
			}
			foreach(string PathPattern in SyncLogic.FolderExcludePatterns)
			{
				if(FileTools.PathPatternMatch(PathPattern, FullFilePath, true, false))
				{
					return false;
				}
			}
			return true;
		}
	}

}
