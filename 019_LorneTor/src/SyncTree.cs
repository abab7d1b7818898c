/*
 * Builds the tree of sync items, each node holding a SyncTreeNodeInfo. Children are kept sorted
 * with folders first, then files, each group ordered by upper-cased name on the primary side.
 * ForcePath walks or creates the folder chain down to an item, and AddItem places a node in order.
 * Delete and RemoveSuccessfullItems prune the tree, also removing parents left empty and without
 * an action.
 */
namespace LorneTor {
	using System;
	using System.Collections.Generic;

	using TORTALIX.General;

	public class SyncTree : Tree<SyncTreeNodeInfo> {

		public SyncTree(SyncTreeNodeInfo RootDir) : base(RootDir) { }

		/// <summary>
		/// Makes every child a SyncTree, so the casts to SyncTree on Parent and Children hold.
		/// </summary>
		protected override Tree<SyncTreeNodeInfo> CreateNewChild(SyncTreeNodeInfo Value) {
			return new SyncTree(Value);
		}

		/// <summary>
		/// Building a node value from text is not supported; any call throws.
		/// </summary>
		protected override SyncTreeNodeInfo ValueFromString(string Text) {
			throw new NotSupportedException();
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

		/// <summary>
		/// Joins the names on the chosen side from the root down. With IncludeRoot false the root
		/// name is dropped, so a direct child of the root returns its bare name.
		/// </summary>
		public string FilePath(Side Side, bool IncludeRoot) {
			if (this.IsRoot) {
				return this.Value.Item.GetFileName(Side);
			}
			if (!IncludeRoot && this.Parent.IsRoot) {
				return this.Value.Item.GetFileName(Side);
			}
			return FileTools.CombinePath(((SyncTree)this.Parent).FilePath(Side, IncludeRoot), this.Value.Item.GetFileName(Side));
		}

		public SyncTree FindFile(Side Side, string FileName) {
			foreach (SyncTree Child in this.Children) {
				// The string == comparison is ordinal, so case must match; only direct children
				// are searched.
				if (Child.Value.Item.GetFileName(Side) == FileName) {
					return Child;
				}
			}
			return null;
		}

		/// <summary>
		/// PathItems[0] must name this node. Each later entry is found or created one level deeper,
		/// and the deepest node is returned; a missing entry must be a folder.
		/// </summary>
		public SyncTree ForcePath(Side PrimarySide, List<DualDirectoryListItem> PathItems) {
			if (PathItems[0].GetFileName(PrimarySide) != this.Value.Item.GetFileName(PrimarySide)) {
				throw new Exception("SyncTree ForcePath: PathItems does not match root filename");
			}
			if (PathItems.Count == 1) {
				return this;
			}
			return ForcePath(PrimarySide, PathItems, 1);
		}

		private SyncTree ForcePath(Side PrimarySide, List<DualDirectoryListItem> PathItems, int Index) {
			SyncTree Found = this.FindFile(PrimarySide, PathItems[Index].GetFileName(PrimarySide));
			if (Found == null) {
				if (!PathItems[Index].Directory) {
					throw new Exception("ForcePath: PathItems[] can only contain directories");
				}
				Found = this.AddItem(PrimarySide, new SyncTreeNodeInfo(PrimarySide, PathItems[Index]));
			}
			if (Index == PathItems.Count - 1) {
				return Found;
			}
			return Found.ForcePath(PrimarySide, PathItems, Index + 1);
		}

		public SyncTree AddItem(Side PrimarySide, SyncTreeNodeInfo NewNode) {
			foreach (SyncTree TreeNode in this.Children) {
				int Result;

				if (TreeNode.Value.Item.Directory != NewNode.Item.Directory) {
					// Directories come before files, so a new directory goes before the first file
					// met; a new file skips past directories.
					if (NewNode.Item.Directory) {
						return (SyncTree)TreeNode.Parent.InsertChild(TreeNode.Index, NewNode);
					} else {
						continue;
					}
				}

				// A result of 1 means the existing child sorts after the new name, so the new node
				// goes before it. Names equal apart from case throw as duplicates, and a node that
				// sorts after every child is appended.
				Result = StrTools.CompareExact(TreeNode.Value.Item.GetFileName(PrimarySide).ToUpper(), NewNode.Item.GetFileName(PrimarySide).ToUpper());

				if (Result == 0) {
					throw new Exception("Item already added: " + this.Path() + ":" + TreeNode.Value.Item.GetFileName(PrimarySide) + "=" + NewNode.Item.GetFileName(PrimarySide));
				}
				if (Result == 1) {
					return (SyncTree)TreeNode.Parent.InsertChild(TreeNode.Index, NewNode);
				}
			}
			return (SyncTree)this.AppendChild(NewNode);
		}

		public override void Delete(bool DeleteParentsWithNoChildren = false) {
			SyncTree TmpParent = (SyncTree)this.Parent;
			base.Delete(DeleteParentsWithNoChildren);
			// Only non-root parents left empty with action None are removed. Because this calls
			// the same override, removal climbs upward until a parent fails the test.
			if (TmpParent != null && TmpParent.Parent != null && TmpParent.Children.Count == 0 && TmpParent.Value.Action == SyncActionType.None) {
				TmpParent.Delete();
			}
		}

		public void RemoveSuccessfullItems() {
			List<SyncTree> ItemsToDelete = new List<SyncTree>();
			// Nodes are collected first and deleted after the scan, so the leaf list is not
			// changed while enumerated. The loop repeats because deleting leaves can turn their
			// parents into new leaves, which are also deleted if they succeeded.
			do {
				ItemsToDelete.Clear();
				foreach (SyncTree TreeNode in this.LeafNodes()) {
					if (TreeNode.Value.Result == SyncResult.Succeeded) {
						ItemsToDelete.Add(TreeNode);
					}
				}
				foreach (SyncTree TreeNode in ItemsToDelete) {
					TreeNode.Delete();
				}
			} while (ItemsToDelete.Count > 0);
		}

	}
}
