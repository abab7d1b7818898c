using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;


namespace TORTALIX.General
{
	// ------------------------------------------------------------
	// Tree Node
	// ------------------------------------------------------------

	public class FileSystemTree : Tree<FileSystemTreeNodeInfo>
	{
		private bool _DummyAdded;

		// ----------------------------------------
		// Constructors
		// ----------------------------------------

		public FileSystemTree(FileSystemTreeNodeInfo RootDir) : base(RootDir)
		{
		}

		/// <summary>
		/// A root with an empty list item; children come from ReadDirectoryItems.
		/// </summary>
		public FileSystemTree() : base(new FileSystemTreeNodeInfo(new DirectoryListItem()))
		{
		}


		// ----------------------------------------
		// Methods
		// ----------------------------------------

		protected override Tree<FileSystemTreeNodeInfo> CreateNewChild(FileSystemTreeNodeInfo Value)
		{
			return new FileSystemTree(Value);
		}


		protected override FileSystemTreeNodeInfo ValueFromString(string Text)
		{
			return new FileSystemTreeNodeInfo(new DirectoryListItem(Text, new FileInfoCache(true)));
		}


		public override ChildNodes<FileSystemTreeNodeInfo> Children
		{
			get
			{
				return (GetChildren(true, false));
			}
		}

		/// <summary>
		/// With AddDummyForUnread, an unread directory gets a single "*" placeholder so a tree view
		/// can show an expand marker; reading it later removes that placeholder first.
		/// </summary>
		public ChildNodes<FileSystemTreeNodeInfo> GetChildren(bool ReadUnreadDirectories, bool AddDummyForUnread)
		{
			if (!Value.Read)
			{
				// NOT ALREADY READ THIS DIRECTORY
				if (ReadUnreadDirectories)
				{
					// READ DIRECTORY TOO
					if (Value.Item.Info.Directory)
					{
						// Removes the placeholder added by an earlier call without reading,
						// so it is not kept among the real children.
						if (_DummyAdded && (base.Children.Count > 0))
						{
							base.Children.RemoveAt(0);
							_DummyAdded = false;
						}
						Read();
					}
				}
				else
				{
					// Ignore the directory
					if (AddDummyForUnread && (base.Children.Count == 0))
					{
						// Add dummy child as placeholder
						AppendChild(new FileSystemTreeNodeInfo(new DirectoryListItem("*")));
						_DummyAdded = true;
					}
				}
			}
			return base.Children;
		}


		public FileSystemTree FindFile(string FileName)
		{
			FileSystemTree NextTree;
			DirectoryListItem SearchItem;

			foreach (FileSystemTree File in Children)
			{
				NextTree = File;
				SearchItem = NextTree.Value.Item;
				if (SearchItem.FileName == FileName) return File;
			}
			return null;
		}


		public FileSystemTree AddFile(DirectoryListItem File)
		{
			return (FileSystemTree)AddChild(new FileSystemTreeNodeInfo(File));
		}


		/// <summary>
		/// Ordering is delegated to DirectoryListItem; Refresh's merge depends on it.
		/// </summary>
		public override int CompareTo(object obj)
		{
			// Used to sort alphabetically and display directories first

			if(!(obj is FileSystemTree)) throw new Exception("Can only compare against another FileSystemTree");

			FileSystemTree Other = (FileSystemTree)obj;
			return this.Value.Item.CompareTo(Other.Value.Item);
		}


		public void DeleteFile(DirectoryListItem File)
		{
			FileSystemTree F = FindFile(File.FileName);
			if (F == null) return;
			F.Delete(false);
		}
	
		/// <summary>
		/// Read stays false when reading fails, so a later Children access tries again.
		/// </summary>
		private void Read()
		{
			List<DirectoryListItem> DirItems = new List<DirectoryListItem>();

			Value.Read = ReadDirectoryItems(Path(), DirItems);
			if (!Value.Read) return;

			foreach (DirectoryListItem File in DirItems)
			{
				AppendChild(new FileSystemTreeNodeInfo(File));
			}
		}


		// Assumes the list is alphabetically in order.
		public void Refresh(List<DirectoryListItem> LatestFiles, bool DoNotRemoveFiles)
		{
			FileSystemTree CachedFile;
			DirectoryListItem LatestFile;

			int i = 0;
			int j = 0;

			if (LatestFiles == null)
			{
				// Read the files manually
				LatestFiles = new List<DirectoryListItem>();
				if (!ReadDirectoryItems(Path(), LatestFiles)) return;
			}

			// Any files in the List?
			if (LatestFiles.Count == 0)
			{
				// Delete all those in the cache
				if (!DoNotRemoveFiles)
				{
					// This also triggers the reading of an unread directory through Children
					// before clearing.
					Children.Clear();
				}
				return;
			}
			else
			{
				if (Children.Count == 0)
				{
					// No Files currently, insert the list directly
					foreach (DirectoryListItem File in LatestFiles)
					{
						// Items without Info are skipped, both here and when adding during the
						// merge.
						if (File.Info != null)
						{
							AppendChild(new FileSystemTreeNodeInfo(File));
						}
					}
				}
				else
				{
					// Files already in the list
					int CachedFilesCount;
					// Children are copied first because deleting and adding during the merge
					// change the live collection.
					List<FileSystemTree> CachedFiles = new List<FileSystemTree>();
					foreach (FileSystemTree File in Children)
					{
						CachedFiles.Add(File);
					}

					i = 0;
					j = 0;
					CachedFilesCount = CachedFiles.Count;

					while ((i < LatestFiles.Count) || (j < CachedFilesCount))
					{
						if (i >= LatestFiles.Count)
						{
							if (DoNotRemoveFiles)
							{
								break;
							}
							// All reached the end of the latest files
							// The rest are files that no longer exist
							CachedFiles[j].Delete(false);
							j++;
						}
						else if (j >= CachedFilesCount)
						{
							// Reached the end of the cached files
							// The rest are new files that need to be added
							if (LatestFiles[i].Info != null)
							{
								AddFile(LatestFiles[i]);
							}
							i++;
						}
						else
						{
							// CompareTo must return exactly -1, 0 or 1 here; any other magnitude
							// throws.
							switch(LatestFiles[i].CompareTo(CachedFiles[j].Value.Item))
							{
								case 0:
									// Same file - update its details
									if (LatestFiles[i].Info != null)
									{
										// Keeping the node and replacing only its item preserves
										// any subtree already read below it.
										CachedFiles[j].Value.Item = LatestFiles[i];
									}
									i++;
									j++;
									break;
								case -1:
									// Latest file less than the cached file - means it was inserted in to the cache
									if (LatestFiles[i].Info != null)
									{
										AddFile(LatestFiles[i]);
									}
									i++;
									break;
								case 1:
									// The last file is greater than the cache - means the last file was deleted from the cache
									if (!DoNotRemoveFiles)
									{
										CachedFiles[j].Delete(false);
									}
									j++;
									break;
								default:
									throw new Exception("Invalid CompareTo result");
							}
						}
					}
				}
			}
		}


		public void Refresh(List<DirectoryListItem> LatestFiles)
		{
			Refresh(LatestFiles, false);
		}


		public void Refresh()
		{
			Refresh(null as List<DirectoryListItem>, false);
		}


		/// <summary>
		/// The base reads nothing and reports failure, so Refresh with no list changes nothing
		/// unless a subclass overrides it.
		/// </summary>
		protected virtual bool ReadDirectoryItems(string Path, List<DirectoryListItem> Items)
		{
			return false;
		}
	}

    public class FileSystemTreeNodeInfo
    {
        private DirectoryListItem	_Item;
        private bool        _Read;

        public FileSystemTreeNodeInfo()
        {
        }

        public FileSystemTreeNodeInfo(DirectoryListItem Item)
        {
            _Item		= Item;
        }


        public DirectoryListItem Item
        {
            get { return _Item; }
            set { _Item = value; }
        }

		public bool Read
        {
			get { return _Read; }
			set { _Read = value; }
        }


        public override string ToString()
        {
            return Item.FileName;
        }
    }
}
