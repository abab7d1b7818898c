using System;
using System.Collections.Generic;

using TORTALIX.General;
using LorneTor;

namespace LorneTor {
	/// <summary>
	/// A two-sided folder tree whose directories are read lazily the first time their children are
	/// requested.
	/// </summary>
	public class DualFileSystemTree : Tree<DualFileSystemTreeNodeInfo> {
		private bool DummyAdded;
		public DualFileSystemTree(DualFileSystemTreeNodeInfo RootDir)
			: base(RootDir) {
		}

		protected override Tree<DualFileSystemTreeNodeInfo> CreateNewChild(DualFileSystemTreeNodeInfo Value) {
			return new DualFileSystemTree(Value);
		}

		public override Tree<DualFileSystemTreeNodeInfo>.ChildNodes<DualFileSystemTreeNodeInfo> Children {
			get {
				return GetChildren(Value.PrimarySide, true, false);
			}
		}

		/// <summary>
		/// For a node not yet read, this either reads its directory, first removing a placeholder
		/// child, or adds a "*" placeholder so the node can show as expandable without being read.
		/// </summary>
		public Tree<DualFileSystemTreeNodeInfo>.ChildNodes<DualFileSystemTreeNodeInfo> GetChildren(Side PrimarySide, bool ReadUnreadDirectories, bool AddDummyForUnread) {
			if (Value.Read == false) {
				if (ReadUnreadDirectories) {
					if (Value.Item.Directory) {
						if (DummyAdded && base.Children.Count > 0) {
							// Removes the "*" placeholder added by an earlier call without
							// reading, so it is not kept alongside the real entries.
							base.Children.RemoveAt(0);
							DummyAdded = false;
						}
						Read(PrimarySide);
					}
				} else {
					if (AddDummyForUnread && base.Children.Count == 0) {
						AppendChild(new DualFileSystemTreeNodeInfo(Side.None, new DualDirectoryListItem("*")));
						DummyAdded = true;
					}
				}
			}
			return base.Children;
		}

		public string LeftPath(bool IncludeRoot) {
			return FilePath(Side.Left, IncludeRoot);
		}

		public string LeftPath() {
			return LeftPath(true);
		}

		public string RightPath(bool IncludeRoot) {
			return FilePath(Side.Right, IncludeRoot);
		}

		public string RightPath() {
			return RightPath(true);
		}

		/// <summary>Get the file path to this node.</summary>
		/// <param name="IncludeRoot">Include root directory - if false root directory name will not be included in the result</param>
		/// <returns>File path to this node, or an empty string for the root when IncludeRoot is false</returns>
		public string FilePath(Side Side, bool IncludeRoot) {
			if (IsRoot == false) {
				if (IncludeRoot || Parent.IsRoot == false) {
					// Builds the path by walking up through the parents. When IncludeRoot is
					// false, a child of the root starts from its own name alone.
					return FileTools.CombinePath(((DualFileSystemTree) Parent).FilePath(Side, IncludeRoot), Value.Item.GetFileName(Side));
				}
			}
			if (IsRoot && IncludeRoot == false) {
				return string.Empty;
			}
			return Value.Item.GetFileName(Side);
		}

		public DualFileSystemTree FindFile(Side PrimarySide, string FileName) {
			foreach (DualFileSystemTree Item in this.Children) {
				if (Item.Value.Item.GetFileName(PrimarySide) == FileName) {
					return Item;
				}
			}
			return null;
		}

		/// <summary>
		/// Children must be in exact-compare order by the primary-side name. A matching name
		/// replaces the item, otherwise the new node is inserted before the first larger name.
		/// </summary>
		public void AddFile(Side PrimarySide, DualDirectoryListItem File) {
			foreach (DualFileSystemTree Item in this.Children) {
				int Compare;
				Compare = StrTools.CompareExact(Item.Value.Item.GetFileName(PrimarySide), File.GetFileName(PrimarySide));
				if (Compare == 0) {
					Item.Value.Item = File;
					return;
				} if (Compare == 1) {
					Item.Parent.InsertChild(Item.Index, new DualFileSystemTreeNodeInfo(PrimarySide, File));
					return;
				}
			}
			AddChild(new DualFileSystemTreeNodeInfo(PrimarySide, File));
		}

		public void DeleteFile(Side PrimarySide, DualDirectoryListItem File) {
			DualFileSystemTree Node;
			Node = FindFile(PrimarySide, File.GetFileName(PrimarySide));
			if (Node == null) {
				return;
			}
			Node.Delete(false);
		}

		private void Read(Side PrimarySide) {
			List<DualDirectoryListItem> Items;

			Items = new List<DualDirectoryListItem>();
			// Read is set only from the result, so a failed read leaves the node unread and it is
			// tried again on the next access.
			Value.Read = ReadDirectoryItems(LeftPath(), RightPath(), Items);
			if (Value.Read == false) {
				return;
			}

			foreach (DualDirectoryListItem Info in Items) {
				AppendChild(new DualFileSystemTreeNodeInfo(PrimarySide, Info));
			}
		}

		/// <summary>Update this directory node with latest list of items. Items still in Latest are added, items
		/// still in directory node when not in Latest are deleted. If Latest is null the directory is read; if
		/// that fails nothing changes. If Latest has zero count then all files are removed. Latest must be in
		/// the same order as the current items.</summary>
		public void Refresh(Side PrimarySide, List<DualDirectoryListItem> LatestFiles) {
			List<DualFileSystemTree> CurrentFiles;
			int LatestIndex, CurrentIndex;

			if (LatestFiles == null) {
				LatestFiles = new List<DualDirectoryListItem>();
				if (ReadDirectoryItems(LeftPath(), RightPath(), LatestFiles) == false) {
					return;
				}				
			}

			if (LatestFiles.Count == 0) {
				Children.Clear();
				return;
			}

			// Just add all
			if (Children.Count == 0) {
				foreach (DualDirectoryListItem Info in LatestFiles) {
					AddChild(new DualFileSystemTreeNodeInfo(PrimarySide, Info));
				}
				return;
			}

			// A copy is taken because deleting nodes while enumerating Children would change the
			// collection underneath the loop.
			CurrentFiles = new List<DualFileSystemTree>();
			foreach (DualFileSystemTree Child in Children) {
				CurrentFiles.Add(Child);
			}

			LatestIndex = 0;
			CurrentIndex = 0;
			while (LatestIndex < LatestFiles.Count || CurrentIndex < CurrentFiles.Count) {
				if (LatestIndex >= LatestFiles.Count) {
					CurrentFiles[CurrentIndex].Delete(false);
					CurrentIndex++;
					continue;
				} else if (CurrentIndex >= CurrentFiles.Count) {
					AddFile(PrimarySide, LatestFiles[LatestIndex]);
					LatestIndex++;
					continue;
				}
				// Exact, case-sensitive order by the primary-side name, so both lists must already
				// be sorted this way.
				switch (StrTools.CompareExact(LatestFiles[LatestIndex].GetFileName(PrimarySide), CurrentFiles[CurrentIndex].Value.Item.GetFileName(PrimarySide))) {
				case 0:	// equal
					CurrentFiles[CurrentIndex].Value.Item = LatestFiles[LatestIndex];
					LatestIndex++;
					CurrentIndex++;
					continue;
				case -1:	// Latest is less
					AddFile(PrimarySide, LatestFiles[LatestIndex]);
					LatestIndex++;
					continue;
				case 1:	// Current is less
					CurrentFiles[CurrentIndex].Delete(false);
					CurrentIndex++;
					continue;
				default:
					throw new Exception("Invalid CompareTo result");
				}
			}
		}

		public void Refresh(Side PrimarySide) {
			Refresh(PrimarySide, null);
		}

		/// <summary>
		/// The base version always fails, so a plain tree is never read or refreshed from disk.
		/// Derived trees supply the real listing.
		/// </summary>
		protected virtual bool ReadDirectoryItems(string LeftPath, string RightPath, List<DualDirectoryListItem> Items) {
			return false;
		}
	}

}
