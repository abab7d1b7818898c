/*
 * A dialog for picking files from a pair of synchronized folders, with a merged directory tree on
 * the left and a merged file list on the right. The SyncPair given to the constructor supplies the
 * settings, and OnShowing uses it to build a DualDirTree as the left tree's data source. Each
 * change of the selected directory runs ListFiles. ListFiles scans that directory on both file
 * systems, merges the two listings with the pair's transforms, and shows the result in vtFiles. It
 * then passes any subdirectories it found back to the directory node. Ok or a double-click on a
 * file appends file items to SelectedFiles and closes the dialog with DialogResult.OK.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using Infralution.Controls.VirtualTree;
using TORTALIX.WinTree;
using TORTALIX.General;
using TORTALIX.DiffApp;
using TORTALIX.Company;
using TORTALIX.WinControls;
using LorneTor;
using ValvaZo;
using TORTALIX.Cloud;

namespace TorteNor {
  public partial class FileSelectorForm : AdvancedForm {
    /// <summary>
    /// Supplies the primary file name side, the sync transforms and the settings for building the
    /// directory tree.
    /// </summary>
    private SyncPair _SyncPair;
    #region Ctor & Implementation Details
    #region Ctor & Options
    /// <summary>
    /// Only stores the pair here; the directory tree is built later in OnShowing, so the pair must
    /// be non-null by the time the form is shown.
    /// </summary>
    public FileSelectorForm(SyncPair SyncPair) {
      _SelectedFiles = new List<DualDirectoryListItem>();
      InitializeComponent();
      _SyncPair = SyncPair;
    }
    protected override void OnShowing(AdvancedFormShowingEventArgs e) {
      base.OnShowing(e);
      // Resets file multi-selection to off on every showing, so AllowMultipleSelection takes
      // effect only if it is set after this point.
      vtFiles.AllowMultiSelect = false;
      InitDualDirTree();
    }
    protected override void OnSetOptions() {
      base.OnSetOptions();
      // Ok is enabled only when the selected row is a file; selecting a directory disables it.
      butOk.Enabled = HaveSelectedFiles && SelectedFile.File;
    }
    #endregion
    public SyncPair SyncPair {
      get {
        return _SyncPair;
      }
    }
    public bool AllowMultipleSelection {
      get {
        return vtFiles.AllowMultiSelect;
      }
      set {
        vtFiles.AllowMultiSelect = value;
      }
    }
    /// <summary>
    /// Result list of chosen files; butOk_Click and a double-click append to it.
    /// </summary>
    private List<DualDirectoryListItem> _SelectedFiles;
    public List<DualDirectoryListItem> SelectedFiles {
      get {
        return _SelectedFiles;
      }
    }
    #endregion
    #region Dirs
    private DualDirTree _Dirs;
    /// <summary>
    /// Throws when no pair was given. Otherwise it creates the root node, binds it to vtDirs and
    /// selects the root as the starting directory.
    /// </summary>
    private void InitDualDirTree() {
      if (SyncPair == null) {
        throw new Exception("SyncSettings is null");
      }
      _Dirs = new DualDirTree(SyncPair);
      vtDirs.PrimarySide = SyncPair.PrimaryFileNameSide;
      vtDirs.DataSource = _Dirs;
      SelectedDir = _Dirs;
      SetOptions();
    }
    internal void RefreshDirsDisplay() {
      vtDirs.UpdateRows();
      SetOptions();
    }
    /// <summary>
    /// The row with keyboard focus, which can differ from the selected row; null when the tree has
    /// no focus row.
    /// </summary>
    private DualDirTree FocusedDir {
      get {
        if (vtDirs.FocusRow == null) {
          return null;
        } else {
          return (DualDirTree) vtDirs.FocusRow.Item;
        }
      }
    }
    internal DualDirTree SelectedDir {
      get {
        return (DualDirTree) vtDirs.SelectedItem;
      }
      set {
        vtDirs.SelectedItem = value;
      }
    }
    public string SelectedCombinedDirPath {
      get {
        // The primary-side relative path of the selected directory, prefixed with
        // RootForm.CombinePath.
        return FileTools.CombinePath(RootForm.CombinePath, SelectedDir.FilePath(SyncPair.PrimaryFileNameSide, false));
      }
    }
    public string SelectedRelativeCombinedDirPath {
      get {
        return SelectedDir.FilePath(SyncPair.PrimaryFileNameSide, false);
      }
    }
    public string SelectedLeftDirPath {
      get {
        return SelectedDir.LeftPath();
      }
    }
    public string SelectedRightDirPath {
      get {
        return SelectedDir.RightPath();
      }
    }
    /// <summary>
    /// If the path is not found, selection falls back to the root. Otherwise every node on the path
    /// is expanded first, so the target's row exists in vtDirs before it is selected.
    /// </summary>
    internal void GoToPath(string Path) {
      DualDirTree Node;
      Node = (DualDirTree) _Dirs.FindNodeFromPath(Path, false, false, true);
      if (Node == null) {
        SelectedDir = _Dirs;
      } else {
        foreach (DualDirTree PathNode in Node.NodesInPath(false)) {
          vtDirs.FindRow(PathNode).Expand();
        }
        SelectedDir = Node;
      }
    }

    private void vtDirs_GetCellData(object sender, GetCellDataEventArgs e) {
      DualDirTree DualDirTree = (DualDirTree) e.Row.Item;
    }

    private void vtDirs_GetChildren(object sender, GetChildrenEventArgs e) {
      DualDirTree DualDirTree = (DualDirTree) e.Row.Item;
      // The expanded state is passed along, so the node can tell whether its children are being
      // requested for display.
      e.Children = DualDirTree.GetChildren(SyncPair.PrimaryFileNameSide, e.Row.Expanded, true);
    }

    private void vtDirs_GetParent(object sender, GetParentEventArgs e) {
      DualDirTree DualDirTree = (DualDirTree) e.Item;
      e.Parent = DualDirTree.Parent;
    }

    private void vtDirs_GetRowData(object sender, GetRowDataEventArgs e) {
      DualDirTree DualDirTree = (DualDirTree) e.Row.Item;
    }

    /// <summary>
    /// Case-insensitive by lowercasing the names only. For the first typed character, or when focus
    /// is on the root, the search starts at the next directory. For example, with focus on "docs",
    /// typing "d" finds the next d-named directory rather than "docs" again. The loop stops after
    /// one full cycle back to the start node.
    /// </summary>
    private void vtDirs_IncrementalSearch(object Sender, AdvancedVirtualTreeIncrementalSearchEventArgs e) {
      DualDirTree StartNode;
      DualDirTree Node;
      StartNode = FocusedDir;
      if (StartNode == null) {
        return;
      }
      if (StartNode == vtDirs.RootItem || e.SearchText.Length == 1) {
        StartNode = NextExpandedDir(StartNode);
        if (StartNode == null) {
          return;
        }
      }
      Node = StartNode;
      do {
        if (Node.Value.Item.GetFileName(SyncPair.PrimaryFileNameSide).ToLower().StartsWith(e.SearchText)) {
          e.FoundItem = Node;
          return;
        } else {
          Node = NextExpandedDir(Node);
        }
      } while (Node != StartNode);
    }

    /// <summary>
    /// Walks directories in display order: into a node's children only when its row is expanded,
    /// otherwise to the next sibling or further. Past the last node it wraps to the root's first
    /// child. FindRow must find a row for the node passed in.
    /// </summary>
    private DualDirTree NextExpandedDir(DualDirTree Node) {
      if (vtDirs.FindRow(Node).Expanded) {
        Node = (DualDirTree) Node.NextNode(true);
      } else {
        Node = (DualDirTree) Node.NextNode(false);
      }
      if (Node == null) {
        Node = (DualDirTree) ((DualDirTree) vtDirs.DataSource).FirstChild;
      }
      return Node;
    }

    private void vtDirs_KeyDown(object sender, KeyEventArgs e) {
    }

    private void vtDirs_RowExpand(object sender, RowEventArgs e) {
      // Reloads the children when a row expands, so subdirectories picked up by a later scan
      // become visible.
      e.Row.UpdateChildren(true, false);
    }
    private void vtDirs_SelectionChanged(object sender, EventArgs e) {
      ListFiles();
    }
    #endregion
    #region Files
    private List<DualDirectoryListItem> _Files;
    /// <summary>
    /// Rebuilds the list from scratch each time. With no selected directory, the file tree is bound
    /// to an empty list.
    /// </summary>
    private void ListFiles() {
      _Files = new List<DualDirectoryListItem>();
      if (SelectedDir == null) {
        vtFiles.DataSource = _Files;
        return;
      }
      string LeftDirPath = SelectedDir.LeftPath();
      string RightDirPath = SelectedDir.RightPath();
      // The busy indicator is turned off in the finally block even if a scan or the merge throws.
      AppStatus.BusyOn("Scanning files in " + LeftDirPath);
      try {
        List<DirectoryListItem> LeftFiles = new List<DirectoryListItem>();
        List<DirectoryListItem> RightFiles = new List<DirectoryListItem>();
        foreach (DirectoryListItem I in _Dirs.Settings.LeftFileSystem.DirectoryGetSortedList(LeftDirPath)) {
          LeftFiles.Add(I);
        }
        AppStatus.Message = "Scanning files in " + RightDirPath;
        foreach (DirectoryListItem I in _Dirs.Settings.RightFileSystem.DirectoryGetSortedList(RightDirPath)) {
          RightFiles.Add(I);
        }
        AppStatus.Message = "Comparing files";
        // Pairs left and right entries into dual items using the pair's transforms.
        foreach (DualDirectoryListItem I in DualDirectoryListItem.TransformMerge(LeftFiles, RightFiles, SyncPair.SyncTransforms)) {
          _Files.Add(I);
        }
      } finally {
        AppStatus.BusyOff();
      }
      // Re-sorts only when the view is not by name ascending, the order in which the merged list
      // is left as is. It sorts before binding, so the tree shows the sorted order right away.
      if (vtFiles.SortColumn != tcName || vtFiles.SortColumn.SortDirection == System.ComponentModel.ListSortDirection.Descending) {
        SortFiles();
      }
      vtFiles.PrimarySide = SyncPair.PrimaryFileNameSide;
      vtFiles.DataSource = _Files;
      // The subdirectories found by this scan are handed to the directory node, so the left tree
      // reflects what is on disk now.
      List<DualDirectoryListItem> NewSubdirs = new List<DualDirectoryListItem>();
      foreach (DualDirectoryListItem File in _Files) {
        if (File.Directory) {
          NewSubdirs.Add(File);
        }
      }
      SelectedDir.Refresh(SyncPair.PrimaryFileNameSide, NewSubdirs);
      RefreshDirsDisplay();
    }
    internal void RefreshFilesDisplay() {
      vtFiles.UpdateRows();
      SetOptions();
    }
    private DualDirectoryListItem FocusedFile {
      get {
        if (vtFiles.FocusRow == null) {
          return null;
        } else {
          return (DualDirectoryListItem) vtFiles.FocusRow.Item;
        }
      }
    }
    internal DualDirectoryListItem SelectedFile {
      get {
        return (DualDirectoryListItem) vtFiles.SelectedItem;
      }
      set {
        vtFiles.SelectedItem = value;
      }
    }
    /// <summary>
    /// Lazily enumerates the selected rows; nothing is copied.
    /// </summary>
    internal IEnumerable<DualDirectoryListItem> GetSelectedFiles() {
      foreach (DualDirectoryListItem File in vtFiles.SelectedItems) {
        yield return File;
      }
    }
    public int SelectedFilesCount {
      get {
        return vtFiles.SelectedItems.Count;
      }
    }
    internal bool HaveSelectedFiles {
      get {
        // Returns on the first selected item, without counting them all.
        foreach (DualDirectoryListItem I in GetSelectedFiles()) {
          return true;
        }
        return false;
      }
    }
    public bool HaveSelectedFileOnly {
      get {
        DualDirectoryListItem File = SelectedFile;
        if (File == null) {
          return false;
        } else {
          return File.File;
        }
      }
    }
    public bool HaveSelectedDirOrFile {
      get {
        // True when files are selected and the directory tree does not have focus, or when a
        // directory below the root is selected.
        return (HaveSelectedFiles && !vtDirs.Focused) || (SelectedDir != null && !SelectedDir.IsRoot);
      }
    }
    public bool HaveItemToOpen {
      get {
        // Which tree has focus decides which selection counts.
        if (vtDirs.Focused) {
          return SelectedDir != null;
        } else {
          return HaveSelectedFiles;
        }
      }
    }
    /// <summary>
    /// The file's primary-side name combined with the selected directory's relative path.
    /// </summary>
    private string FilePath(DualDirectoryListItem File) {
      return FileTools.CombinePath(SelectedDir.FilePath(SyncPair.PrimaryFileNameSide, false), File.GetFileName(SyncPair.PrimaryFileNameSide));
    }
    private string SelectedCombinedFileName {
      get {
        return FileTools.CombinePath(RootForm.CombinePath, FilePath(SelectedFile));
      }
    }
    private string SelectedLeftFileName {
      get {
        return FileTools.CombinePath(SelectedDir.LeftPath(), SelectedFile.LeftFileName);
      }
    }
    private string SelectedRightFileName {
      get {
        return FileTools.CombinePath(SelectedDir.RightPath(), SelectedFile.RightFileName);
      }
    }
    private string SelectedPrimaryFileName {
      get {
        // Only Left and Right are valid here; any other side, such as Both, throws.
        switch (SyncPair.PrimaryFileNameSide) {
          case Side.Left:
            return SelectedLeftFileName;
          case Side.Right:
            return SelectedRightFileName;
          default:
            throw new Exception("PrimaryFileNameSide must be left or right");
        }
      }
    }
    #region vtFiles
    private void vtFiles_GetCellData(object sender, GetCellDataEventArgs e) {
      DualDirectoryListItem File = (DualDirectoryListItem) e.Row.Item;
      if (e.Column == tcName) {
        e.CellData.Value = File.GetFileName(SyncPair.PrimaryFileNameSide);
      } else if (e.Column == tcExt) {
        // TrimStart removes every leading dot, so ".txt" displays as "txt".
        e.CellData.Value = File.GetExtension(SyncPair.PrimaryFileNameSide).TrimStart(new char[] {'.'});
      } else if (e.Column == tcLeftModified) {
        e.CellData.Value = File.LeftLastWriteTimeLocalDisplay;
      } else if (e.Column == tcModifiedSign) {
        e.CellData.Value = File.LastWriteTimeSign;
      } else if (e.Column == tcRightModified) {
        e.CellData.Value = File.RightLastWriteTimeLocalDisplay;
      } else if (e.Column == tcLeftSize) {
        e.CellData.Value = File.LeftSizeDisplay;
      } else if (e.Column == tcSizeSign) {
        e.CellData.Value = File.SizeSign;
      } else if (e.Column == tcRightSize) {
        e.CellData.Value = File.RightSizeDisplay;
      }
    }

    private void vtFiles_GetChildren(object sender, GetChildrenEventArgs e) {
      // The file list is flat: only the root row (level 0) gets children, and every file row has
      // none.
      if (e.Row.Level != 0) {
        return;
      }
      e.Children = _Files;
    }

    private void vtFiles_GetRowData(object sender, GetRowDataEventArgs e) {
      DualDirectoryListItem File;
      if (e.Row.Item == null) {
        return;
      }
      File = (DualDirectoryListItem) e.Row.Item;
    }
    private void vtFiles_SortColumnChanged(object sender, EventArgs e) {
      SortFiles();
    }
    private void SortFiles() {
      _Files.Sort(SortFiles);
    }
    /// <summary>
    /// Comparison used by List.Sort. Directories and files are grouped first, then items are
    /// compared by the active sort column; a column this method does not know throws. Descending
    /// negates the whole result, grouping included. For a directory D and a file F, ascending gives
    /// -1 (D first), and descending turns that into +1, so directories come last.
    /// </summary>
    private int SortFiles(DualDirectoryListItem File1, DualDirectoryListItem File2) {
      int result = 0;
      // Directories before files
      if (File1.Directory && !File2.Directory) {
        result = -1;
      } else if (!File1.Directory && File2.Directory) {
        result = +1;
      } else if (vtFiles.SortColumn == tcName) {
        result = File1.CompareFileName(File2);
      } else if (vtFiles.SortColumn == tcExt) {
        result = File1.CompareExtension(File2);
      } else if (vtFiles.SortColumn == tcLeftModified) {
        result = File1.CompareLeftLastWriteTime(File2);
      } else if (vtFiles.SortColumn == tcModifiedSign) {
        result = File1.CompareLastWriteTimeSign(File2);
      } else if (vtFiles.SortColumn == tcRightModified) {
        result = File1.CompareRightLastWriteTime(File2);
      } else if (vtFiles.SortColumn == tcLeftSize) {
        result = File1.CompareLeftSize(File2);
      } else if (vtFiles.SortColumn == tcSizeSign) {
        result = File1.CompareSizeSign(File2);
      } else if (vtFiles.SortColumn == tcRightSize) {
        result = File1.CompareRightSize(File2);
      } else {
        throw new Exception("Sort column not found");
      }
      if (vtFiles.SortColumn.SortDirection == System.ComponentModel.ListSortDirection.Descending) {
        result = 0 - result;
      }
      return result;
    }
    private void vtFiles_SelectionChanged(object sender, EventArgs e) {
      SetOptions();
    }
    private void ShowSelectedFile() {
      DualDirTree Dir;
      Dir = SelectedDir;
    }
    /// <summary>
    /// A directory navigates the left tree to its path. A file is appended to SelectedFiles and
    /// closes the dialog with OK.
    /// </summary>
    private void vtFiles_CellDoubleClick(object sender, EventArgs e) {
      if (SelectedFile == null) {
        return;
      }
      if (SelectedFile.Directory) {
        GoToPath(FileTools.CombinePath(SelectedDir.FilePath(SyncPair.PrimaryFileNameSide, false), SelectedFile.GetFileName(SyncPair.PrimaryFileNameSide)));
      } else {
        SelectedFiles.Add(SelectedFile);
        DialogResult = System.Windows.Forms.DialogResult.OK;
      }
    }
    /// <summary>
    /// Works like the directory search, but over the flat _Files list. For a one-character search
    /// it starts at the next file, and it stops after one full cycle.
    /// </summary>
    private void vtFiles_IncrementalSearch(object Sender, AdvancedVirtualTreeIncrementalSearchEventArgs e) {
      DualDirectoryListItem StartFile;
      DualDirectoryListItem File;
      StartFile = FocusedFile;
      if (StartFile == null) {
        return;
      }
      if (e.SearchText.Length == 1) {
        StartFile = NextFile(StartFile);
      }
      File = StartFile;
      do {
        if (File.GetFileName(SyncPair.PrimaryFileNameSide).ToLower().StartsWith(e.SearchText)) {
          e.FoundItem = File;
          return;
        } else {
          File = NextFile(File);
        }
      } while (File != StartFile);
    }
    /// <summary>
    /// Steps through _Files and wraps at the end. If the item is not in the list, IndexOf gives -1,
    /// and the index becomes 0, the first file. An empty _Files would make _Files[0] throw.
    /// </summary>
    private DualDirectoryListItem NextFile(DualDirectoryListItem File) {
      int Index;
      Index = _Files.IndexOf(File);
      Index++;
      if (Index < _Files.Count) {
        File = _Files[Index];
      } else {
        File = _Files[0];
      }
      return File;
    }
    #endregion
    #endregion
    /// <summary>
    /// Appends only file entries from the selection; selected directories are skipped. It closes
    /// with OK even if nothing was added.
    /// </summary>
    private void butOk_Click(System.Object sender, System.EventArgs e) {
      foreach (DualDirectoryListItem I in GetSelectedFiles()) {
        if (I.File) {
          SelectedFiles.Add(I);
        }
      }
      DialogResult = System.Windows.Forms.DialogResult.OK;
    }
  }
}
