/*
 * Shows a modal dialog for picking a directory inside a GenericFileSystem, drawn as a virtual tree
 * whose rows are DirTree nodes. The form's GetChildren, GetParent, GetCellData and GetRowData
 * handlers read those nodes. DirTree lists subdirectories through the file system stored on its
 * root node. Double-clicking a symbolic link re-roots the file system at that link, rebuilds the
 * tree and pushes the new root onto _RootHistory, and the back button pops it. DirPath converts
 * between absolute paths and paths relative to the current root.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infralution.Controls.VirtualTree;
using TORTALIX.General;
using TORTALIX.WinControls;

namespace TORTALIX.WinTree
{
	/// <summary>
	/// Represents the Directory Selection Form
	/// </summary>
	public partial class GFSDirSelectForm : AdvancedForm
	{
		#region Initialize

		Icon _FolderIcon;
		Icon _FolderLinkIcon;
		GenericFileSystem _FileSystem;
		DirTree _Dirs;

		/// <summary>
		/// Stack of root directories. The first entry is the initial root and each link
		/// double-click pushes one; butBack is visible only while more than one entry remains.
		/// </summary>
		List<string> _RootHistory = new List<string>();

		/// <summary>
		/// Creates a new DirSelectForm
		/// </summary>
		public GFSDirSelectForm(GenericFileSystem FileSystem)
		{
			InitializeComponent();

			if (FileSystem == null)
				throw new Exception("FileSystem must be supplied");

			_FileSystem = FileSystem;
			_FolderIcon = Icon.FromHandle(Images.Folder16.GetHicon());
			_FolderLinkIcon = Icon.FromHandle(Images.FolderLink16.GetHicon());

			// Seeding the history with the starting root keeps the Count > 1 rule for the back
			// button correct.
			_RootHistory.Add(FileSystem.RootDirectory);
			InitDirTree(FileSystem.RootDirectory);
		}

		/// <summary>
		/// Finish construction of dialog
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the file system associated with the tree
		/// </summary>
		public GenericFileSystem FileSystem
		{
			get { return _FileSystem; }
		}

		/// <summary>
		/// Gets/sets the path of the directory in the view
		/// </summary>
		public string DirPath
		{
			get { return SelectedDir.Path(); }
			set
			{
				// The comparison ignores case by lowercasing both sides, so the path handed to
				// GoToPath is lowercase. Example: root "C:\Data" and value "C:\Data\Sub\X" give
				// RootDirect "c:\data\" and the relative path "sub\x".
				string DirPath = value.ToLower();

                if (DirPath != FileSystem.RootDirectory.ToLower())
                {
                    string RootDirect = FileSystem.RootDirectory.ToLower();
                    // Adding the trailing separator before the prefix test stops "c:\data" from
                    // matching "c:\database\x".
                    if (!RootDirect.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) && !RootDirect.EndsWith("\\"))
                        RootDirect += System.IO.Path.DirectorySeparatorChar.ToString();
                    if (!DirPath.StartsWith(RootDirect))
                        throw new Exception("DirPath must start with FileSystem RootDirectory");

                    // TrimStart removes any extra leading separators, so "c:\data\\sub" still
                    // yields "sub".
                    DirPath = DirPath.Substring(RootDirect.Length, DirPath.Length - RootDirect.Length).TrimStart(System.IO.Path.DirectorySeparatorChar, '\\');
				}

				GoToPath(DirPath);
			}
		}

		/// <summary>
		/// Gets/sets the title for the dialog
		/// </summary>
		public string Title
		{
			get { return Text; }
			set
			{
				// Only an empty string falls back to the default caption; any other value, null
				// included, is assigned as is.
				if (value == string.Empty)
					Text = "Select folder";
				else
					Text = value;
			}
		}

		#endregion

		#region Modal

		/// <summary>
		/// Set the options of the form
		/// </summary>
		protected override void OnSetOptions()
		{
			base.OnSetOptions();

			// Called through SetOptions from InitDirTree and on every selection change.
			labPath.Visible = (SelectedDir != null);
			butBack.Visible = (_RootHistory.Count > 1);
		}

		private void InitDirTree(string DirPath)
		{
			// Only the root node gets FileSystem; child nodes reach it through Root in
			// ReadDirectoryItems. Selecting the root after binding means SelectedDir is set as
			// soon as the tree is built.
			_Dirs = new DirTree(new FileSystemTreeNodeInfo(new DirectoryListItem(DirPath, new FileInfoCache(true))));
			_Dirs.FileSystem = FileSystem;

			vtDirs.DataSource = _Dirs;
			vtDirs.SelectedItem = _Dirs;
			SetOptions();
		}

		/// <summary>
		/// Move to the passed directory path
		/// </summary>
		private void GoToPath(string DirPath)
		{
			// Falls back to the root when the path matches no node.
			vtDirs.SelectedItem = _Dirs.FindNodeFromPath(DirPath, true, false, true);

			if (vtDirs.SelectedItem == null)
				vtDirs.SelectedItem = _Dirs;
		}

        private DirTree FocusedDir
        {
            get { return (DirTree)vtDirs.FocusRow.Item; }
        }

        private DirTree SelectedDir
        {
            get { return (DirTree)vtDirs.SelectedItem; }
            set { vtDirs.SelectedItem = value; }
        }

		#endregion

		#region File View Events

		private void vtDirs_GetCellData(object sender, GetCellDataEventArgs e)
		{
			DirTree View = (DirTree)e.Row.Item;

			// Return the data for the requested column
            if (e.Column == tcDir) e.CellData.Value = View.Value.Item.FileName;
		}

		private void vtDirs_GetChildren(object sender, GetChildrenEventArgs e)
		{
			DirTree View = (DirTree)e.Row.Item;

			e.Children = View.GetChildren(e.Row.Expanded, true);
		}

		private void vtDirs_RowExpand(object sender, RowEventArgs e)
		{
			// Asks the tree to refresh the row's children when the row expands.
			e.Row.UpdateChildren(true, false);
		}

		private void vtDirs_GetParent(object sender, GetParentEventArgs e)
		{
			DirTree View = (DirTree)e.Item;

			e.Parent = View.Parent;
		}

		private void vtDirs_GetRowData(object sender, GetRowDataEventArgs e)
		{
			// Get Icon
			if (((DirTree)e.Row.Item).Value.Item.Info.SymbolicSoftLink)
				e.RowData.Icon = _FolderLinkIcon;
			else
				e.RowData.Icon = _FolderIcon;
		}

		#endregion

		#region Search

		/// <summary>
		/// A single character starts after the focused row, so pressing the same letter again moves
		/// to the next match. Longer text tests the focused row first, so "al" stays on "alpha"
		/// while the user keeps typing. The loop stops after one full cycle.
		/// </summary>
		private void vtDirs_IncrementalSearch(object Sender, AdvancedVirtualTreeIncrementalSearchEventArgs e)
		{
			DirTree StartNode = FocusedDir;
			if (StartNode == null)
				return;
			if (e.SearchText.Length == 1)
			{
				StartNode = NextExpandedDir(StartNode);
				if (StartNode == null)
					return;
			}
			else if (StartNode == _Dirs)
			{
				// The wrap-around never returns to the root, so the root is checked here and the
				// loop starts from the row after it.
				if (StartNode.Value.Item.FileName.ToLower().StartsWith(e.SearchText))
				{
					e.FoundItem = StartNode;
					return;
				}
				StartNode = NextExpandedDir(StartNode);
				if (StartNode == null)
					return;
			}

			DirTree Current = StartNode;
			do
			{
                if (Current.Value.Item.FileName.ToLower().StartsWith(e.SearchText))
				{
					e.FoundItem = Current;
					return;
				}
				Current = NextExpandedDir(Current);
			}
                while (Current != StartNode);
		}

		/// <summary>
		/// Passes the row's expanded state to NextNode so the walk follows the rows as shown. At
		/// the end it wraps to the root's first child, never to the root itself.
		/// </summary>
		private DirTree NextExpandedDir(DirTree Node)
		{
            if (vtDirs.FindRow(Node).Expanded)
				Node = (DirTree)Node.NextNode(true);
			else
				Node = (DirTree)Node.NextNode(false);
            if (Node == null)
                Node = (DirTree)((DirTree)vtDirs.DataSource).FirstChild;
            return Node;
        }
		
        #endregion

        #region Button Events

        private void vtDirs_SelectionChanged(object sender, EventArgs e)
        {
			// Runs first so label visibility is up to date before its text is set.
			SetOptions();
            if (SelectedDir != null)
                labPath.Text = DirPath;
        }

		private void butOk_Click(object sender, EventArgs e)
		{
			// Closes the modal dialog; the caller then reads DirPath.
			DialogResult = DialogResult.OK;
		}

		private void vtDirs_CellDoubleClick(object sender, EventArgs e)
		{
			// The current directory is read back after setting it, and that value becomes the new
			// root and top-level root. BeginInvoke delays reselecting the root until the
			// double-click handling has returned.
			if (SelectedDir.Value.Item.Info.SymbolicSoftLink)
			{
				_FileSystem.SetCurrentDirectory(SelectedDir.Path());
				_FileSystem.RootDirectory = _FileSystem.GetCurrentDirectory();
				_FileSystem.TopLevelRootDirectory = _FileSystem.RootDirectory;

				_RootHistory.Add(_FileSystem.RootDirectory);
				InitDirTree(_FileSystem.RootDirectory);
				BeginInvoke(new MethodInvoker(() => SelectedDir = _Dirs));
			}
		}

		private void butBack_Click(object sender, EventArgs e)
		{
			// The button is shown only when history has at least two entries, so after the pop at
			// least one entry remains to restore.
			_RootHistory.RemoveAt(_RootHistory.Count - 1);
			_FileSystem.RootDirectory = _RootHistory[_RootHistory.Count - 1];
			InitDirTree(_FileSystem.RootDirectory);
		}

		#endregion
	}

	/// <summary>
	/// Represents the tree used for directory selection
	/// </summary>
	class DirTree : FileSystemTree
	{
		GenericFileSystem _FileSystem;

		/// <summary>
		/// Creates a new tree
		/// </summary>
		public DirTree(FileSystemTreeNodeInfo RootDir) : base(RootDir)
		{
		}

		/// <summary>
		/// Overriden. Returns the correct type of object
		/// </summary>
		protected override Tree<FileSystemTreeNodeInfo> CreateNewChild(FileSystemTreeNodeInfo Value)
		{
			// Keeps every child a DirTree, so the casts in the form's handlers hold.
			return new DirTree(Value);
		}

		/// <summary>
		/// Gets/sets the file system associated with the tree
		/// </summary>
		public GenericFileSystem FileSystem
		{
			get { return _FileSystem; }
			set { _FileSystem = value; }
		}

		/// <summary>
		/// Reads the items in the directory
		/// </summary>
		protected override bool ReadDirectoryItems(string Path, List<DirectoryListItem> Items)
		{
            // Reads the file system from the root, the only node given one. Without it this
            // returns false and reads nothing. The finally block clears the busy status even if
            // listing throws.
            GenericFileSystem FileSystem = ((DirTree)Root).FileSystem;
			if (FileSystem == null)
				return false;

			AppStatus.BusyOn("Reading folders in " + Path);
			try
			{
				// Read dirs
				foreach (DirectoryListItem Item in FileSystem.DirectoryGetSubDirs(Path))
					Items.Add(Item);
			} 
			finally
			{
                AppStatus.BusyOff();
			}

            return true;
        }
	}
}
