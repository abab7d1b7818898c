/*
 * Shows one sync pair's two locations side by side, with a tree of merged folders on the left and
 * the merged entries of the selected folder on the right. Picking a pair in the combo box calls
 * InitDisplay, which checks the pair and builds a new DualDirTree as the tree's data source.
 * Selecting a folder calls ListFiles, which lists both sides, merges them through the pair's
 * transforms, sorts them and prunes stale check entries. It also feeds the folder's subfolders
 * back into the tree. Keyboard and menu commands go through shared methods (Copy, Delete, Rename,
 * Open…) that act on the focused pane and hand paths to MainForm. Check marks and
 * special-attention flags live on the SyncPair, keyed by paths built from the primary-name side.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.General;
using LorneTor;
using TORTALIX.WinControls;
using TORTALIX.WinTree;
using Infralution.Controls.VirtualTree;

namespace TorteNor
{
    /// <summary>
    /// Keeps the current folder tree in _Dirs and the current folder's merged listing in _Files.
    /// Both are replaced rather than patched, and Clear nulls them, so members that touch them
    /// assume a pair has already been displayed.
    /// </summary>
    public class ExplorerForm : SubForm
    {
        /// <summary>
        /// Root of the merged folder tree for the current pair, bound as vtDirs' data source.
        /// GoToPath searches from it, and ListFiles reads both file systems through its Settings.
        /// </summary>
        DualDirTree _Dirs;
        /// <summary>
        /// The same list instance is handed to vtFiles by vtFiles_GetChildren, so sorting or
        /// removing items in place changes what the grid shows on its next row update.
        /// </summary>
        List<DualDirectoryListItem> _Files;
        /// <summary>
        /// Cancel flag for the recursive caching walk. Each caching command resets it to false
        /// before starting, and CacheAllFileSystem tests it once per listed item.
        /// </summary>
        bool _Aborted;
         
        public ExplorerForm()
        {
            InitializeComponent();
            // The cache entries and their separators are hidden here, while OnSetOptions still
            // computes their Enabled state.
            miDirCache.Visible=false;
            miFileCache.Visible=false; 
            miDirDiv2.Visible=false;
            miFileDiv2.Visible=false; 

            // Both display trees get a back reference to this form before any data is bound.
            vtDirs.ExplorerForm = this;
            vtFiles.ExplorerForm = this;

            vtFiles.RowEvenStyle.BackColor = Color.WhiteSmoke;

            cmbPairs.GradientEndColor = vtFiles.RowSelectedStyle.GradientColor;
            // Expand and collapse glyphs are made from the bitmap resources through GetHicon and
            // Icon.FromHandle.
            vtDirs.ExpandIcon = Icon.FromHandle(Properties.Resources.TreeExpandVista16.GetHicon());
            vtDirs.CollapseIcon = Icon.FromHandle(Properties.Resources.TreeCollapseVista16.GetHicon());
        }

        /// <summary>
        /// Read through MainForm on every access; nothing is cached on this form.
        /// </summary>
        SyncProject Project
        {
            get
            {
                return MainForm.Project;
            }
        }

        SyncPairs SyncPairs
        {
            get
            {
                return Project.SyncPairs;
            }
        }

        /// <summary>
        /// The combo box selection is the only store of the current pair. Nearly every member below
        /// dereferences SyncPair without a null check, so a pair must be selected before they run.
        /// </summary>
        internal SyncPair SyncPair
        {
            get
            {
                return cmbPairs.SelectedSyncPair;
            }
            set
            {
                cmbPairs.SelectedSyncPair=value;
            }
        }

        /// <summary>
        /// Keeps MainForm.CurrentSyncPair in step with the combo and rebuilds the whole display for
        /// the newly chosen pair.
        /// </summary>
        private void cmbPairs_SelectedIndexChanged(object sender, EventArgs e)
        {
            MainForm.CurrentSyncPair=cmbPairs.SelectedSyncPair;
            InitDisplay();
        }

        /// <summary>
        /// Recomputes menu availability from the current selection. Folder edits and flagging are
        /// disabled on the root. Caching needs at least one side with UseCache, and file-pane
        /// caching only applies to directory entries. Paste depends on MainForm holding files for
        /// this pair. The SyncPair reads assume a pair is selected whenever a folder or file is.
        /// </summary>
        protected override void OnSetOptions()
        {
            base.OnSetOptions();

            miDirOpen.Enabled=SelectedDir!=null;
            miFileOpenApp.Enabled=SelectedFile!=null;
            miFileOpenText.Enabled=(SelectedFile!=null&&SelectedFile.File);
            miDirDelete.Enabled=miDirRename.Enabled=miDirCut.Enabled=miDirCopy.Enabled=miDirSpecialAttention.Enabled=SelectedDir!=null&&!SelectedDir.IsRoot;
            miDirCache.Enabled=SelectedDir!=null&&(SyncPair.LeftSyncLocation.UseCache||SyncPair.RightSyncLocation.UseCache);

            miFileDelete.Enabled=miFileRename.Enabled=miFileCut.Enabled=miFileCopy.Enabled=miViewArchive.Enabled=miFileSpecialAttention.Enabled=SelectedFile!=null;
            miFileCache.Enabled=SelectedFile!=null&&SelectedFile.Directory&&(SyncPair.LeftSyncLocation.UseCache||SyncPair.RightSyncLocation.UseCache);

            miDirPaste.Enabled=miFilePaste.Enabled=MainForm.HaveFilesToPaste(SyncPair);
        }

        /// <summary>
        /// Refills the combo with only the pairs whose CanSyncPairs entry allows syncing. With
        /// none, the page is cleared and the method returns before touching the selection.
        /// Otherwise the pair already current in MainForm is kept when it can sync; if not, the
        /// first listed pair is chosen and written back so MainForm agrees.
        /// </summary>
        protected override void OnSwitchedTo()
        {
            base.OnSwitchedTo();

            List<SyncPair> SPs=new List<SyncPair>();
            foreach(var SP in SyncPairs.CanSyncPairs())
            {
                SPs.Add(SP);
            }
            cmbPairs.SyncPairs=SPs;

            if(SPs.Count==0)
            {
                Clear();
                SetOptions();
                return;
            }

            if(MainForm.CurrentSyncPair.CanSync)
            {
                SyncPair=MainForm.CurrentSyncPair;
            }
            else
            {
                SyncPair=SPs[0];
                MainForm.CurrentSyncPair=SyncPair;
            }

            vtDirs.Focus();
        }

        /// <summary>
        /// Animation ticks only repaint the pair combo.
        /// </summary>
        protected override void OnAnimate()
        {
            cmbPairs.Invalidate();
        }

        /// <summary>
        /// Adds the selected folder/file summary from ShowSelectedFile to the base status.
        /// </summary>
        public override void ShowStatus()
        {
            base.ShowStatus();
            ShowSelectedFile();
        }

        /// <summary>
        /// Drops the pair list, both cached data sets and both grid bindings, leaving nothing that
        /// later members could read from an old pair.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            cmbPairs.SyncPairs=null;

            _Dirs=null;
            _Files=null;

            vtDirs.DataSource=null;
            vtFiles.DataSource=null;
        }

        /// <summary>
        /// CheckStatus runs under the busy indicator, with BusyOff in finally so a throwing check
        /// cannot leave the app busy. An unavailable pair sends the user to the home page with a
        /// message and leaves the old bindings untouched. Otherwise the tree is rebuilt from
        /// scratch.
        /// </summary>
        public override void InitDisplay()
        {
            base.InitDisplay();

            AppStatus.BusyOn("Checking Folders");
            try
            {
                SyncPair.CheckStatus();
            }
            finally
            {
                AppStatus.BusyOff();
            }

            if(!SyncPair.Available)
            {
                MainForm.ShowHome();
                Prompt.Info("Sync Aborted");
                return;
            }

            InitDualDirTree();

            vtDirs.Focus();
        }

        /// <summary>
        /// InitDisplay replaces the tree and selects its root, so the selected folder's
        /// primary-side relative path is captured first and reopened afterwards. For example, with
        /// "a/b" selected the rebuild ends on GoToPath("a/b"), and GoToPath falls back to the root
        /// if that folder is gone. With ClearCache the pair's cache is cleared before the rebuild.
        /// </summary>
        internal void RefreshView(bool ClearCache=false)
        {
            if(ClearCache)
            {
                SyncPair.ClearCache();
            }

            string Path=null;
            if(SelectedDir!=null)
            {
                Path=SelectedDir.FilePath(SyncPair.PrimaryFileNameSide, false);
            }
            InitDisplay();
            if(Path!=null)
            {
                GoToPath(Path);
            }
        }

        #region Dirs

        /// <summary>
        /// Builds a fresh merged tree for the pair, sets the primary side before binding so rows
        /// read names from the right side, and selects the root so the file pane starts at the top
        /// folder.
        /// </summary>
        private void InitDualDirTree()
        {
            if(SyncPair==null)
            {
                throw new Exception("SyncPair is null.");
            }

            _Dirs=new DualDirTree(SyncPair);
            vtDirs.PrimarySide=SyncPair.PrimaryFileNameSide;
            vtDirs.DataSource=_Dirs;
            SelectedDir=_Dirs;
        
            SetOptions();
        }

        /// <summary>
        /// Redraws existing tree rows without rebuilding nodes, then updates menu state.
        /// </summary>
        internal void RefreshDirsDisplay()
        {
            vtDirs.UpdateRows();
            SetOptions();
        }

        /// <summary>
        /// The focused row can differ from the selected one; incremental search starts from the
        /// focused row.
        /// </summary>
        DualDirTree FocusedDir
        {
            get
            {
                if(vtDirs.FocusRow==null)
                {
                    return null;
                }
                return (DualDirTree)vtDirs.FocusRow.Item;
            }
        }

        internal DualDirTree SelectedDir
        {
            get
            {
                return (DualDirTree)vtDirs.SelectedItem;
            }
            set
            {
                vtDirs.SelectedItem=value;
            }
        }

        /// <summary>
        /// Key used for MainForm operations and the check tree: RootForm.CombinePath joined with
        /// the folder's primary-side relative path. Requires a selected folder.
        /// </summary>
        internal string SelectedCombinedDirPath
        {
            get
            {
                return FileTools.CombinePath(RootForm.CombinePath, SelectedDir.FilePath(SyncPair.PrimaryFileNameSide, false));
            }
        }

        string SelectedLeftDirPath
        {
            get
            {
                return SelectedDir.LeftPath();
            }
        }

        string SelectedRightDirPath
        {
            get
            {
                return SelectedDir.RightPath();
            }
        }

        /// <summary>
        /// Finds the node for a primary-side relative path; an unknown path selects the root
        /// instead. Before selecting, it expands the row of every node returned by
        /// NodesInPath(false), so the target's row is reachable when it is selected.
        /// </summary>
        internal void GoToPath(string Path)
        {
            DualDirTree Node=(DualDirTree)_Dirs.FindNodeFromPath(Path, false, false, true);
            if(Node==null)
            {
                SelectedDir=_Dirs;
                return;
            }

            foreach(var DirNode in Node.NodesInPath(false))
            {
                vtDirs.FindRow(DirNode).Expand();
            }

            SelectedDir=Node;
        }

        /// <summary>
        /// Children come from the node itself, which is told the primary side and whether its row
        /// is currently expanded.
        /// </summary>
        private void vtDirs_GetChildren(object sender, GetChildrenEventArgs e)
        {
            DualDirTree Dir=(DualDirTree)e.Row.Item;

            e.Children=Dir.GetChildren(SyncPair.PrimaryFileNameSide, e.Row.Expanded, true);
        }

        /// <summary>
        /// Forces the expanded row to re-query its children rather than reuse the list from an
        /// earlier expansion.
        /// </summary>
        private void vtDirs_RowExpand(object sender, RowEventArgs e)
        {
            e.Row.UpdateChildren(true, false);
        }

        private void vtDirs_GetParent(object sender, GetParentEventArgs e)
        {
            DualDirTree Dir=(DualDirTree)e.Item;
            e.Parent=Dir.Parent;
        }

        private void vtDirs_GetRowData(object sender, GetRowDataEventArgs e)
        {
            DualDirTree Dir=(DualDirTree)e.Row.Item;

        }

        private void vtDirs_GetCellData(object sender, GetCellDataEventArgs e)
        {
            DualDirTree Dir=(DualDirTree)e.Row.Item;

        }

        /// <summary>
        /// Every folder selection relists both sides from their file systems; nothing from a
        /// previous listing of that folder is reused.
        /// </summary>
        private void vtDirs_SelectionChanged(object sender, EventArgs e)
        {
            ListFiles();
        }

        /// <summary>
        /// Starts at the focused folder. On the root, or on the first typed character, it first
        /// steps to the next visible folder so a fresh search moves forward. Then it walks visible
        /// folders in wrap-around order until it finds a lower-cased primary name starting with
        /// SearchText, or comes back to where it began. Example: focus on "alpha" and type "a"; the
        /// search begins at the folder after "alpha", so repeated single letters cycle through
        /// matches. SearchText itself is not lower-cased here.
        /// </summary>
        private void vtDirs_IncrementalSearch(object Sender, AdvancedVirtualTreeIncrementalSearchEventArgs e)
        {
            DualDirTree Dir=FocusedDir;
            if(Dir==null)
            {
                return;
            }

            if(Dir==vtDirs.RootItem||e.SearchText.Length==1)
            {
                Dir=NextExpandedDir(Dir);
                if(Dir==null)
                {
                    return;
                }
            }

            DualDirTree OStarting=Dir;

            do
            {
                if(Dir.Value.Item.GetFileName(SyncPair.PrimaryFileNameSide).ToLower().StartsWith(e.SearchText))
                {
                    e.FoundItem=Dir;
                    return;
                }
                Dir=NextExpandedDir(Dir);
            } while(Dir!=OStarting);
        }

        /// <summary>
        /// Visits only visible folders. An expanded row steps into its children through
        /// NextNode(true), and a collapsed one skips its subtree through NextNode(false). Past the
        /// last node it wraps to the root's first child. FindRow is expected to return a row for
        /// every node reached this way.
        /// </summary>
        DualDirTree NextExpandedDir(DualDirTree Node)
        {
            if(vtDirs.FindRow(Node).Expanded)
            {
                Node=(DualDirTree)Node.NextNode(true);
            }
            else
            {
                Node=(DualDirTree)Node.NextNode(false);
            }

            if(Node==null)
            {
                Node=(DualDirTree)((DualDirTree)vtDirs.DataSource).FirstChild;
            }

            return Node;
        }

        /// <summary>
        /// The focused pane decides what shared commands act on, so entering a pane recomputes
        /// options.
        /// </summary>
        private void vtDirs_Enter(object sender, EventArgs e)
        {
            SetOptions();
        }

        /// <summary>
        /// No-op at the root; otherwise selecting the parent also relists files through the
        /// selection handler.
        /// </summary>
        internal void UpFolder()
        {
            if(SelectedDir.IsRoot)
            {
                return;
            }
            SelectedDir=(DualDirTree)SelectedDir.Parent;
        }
        #endregion

        private void vtDirs_DeleteItem(object sender, EventArgs e)
        {
            Delete();
        }

        /// <summary>
        /// Ignored while the app is busy. Ctrl+C, Ctrl+X and Ctrl+V map to Copy, Cut and Paste; F2
        /// renames, Enter opens and Escape clears MainForm's pending copy data.
        /// </summary>
        private void vtDirs_KeyDown(object sender, KeyEventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            switch(e.KeyCode)
            {
                case Keys.C:
                    if(e.Control)
                    {
                        Copy();
                    }
                    break;

                case Keys.X:
                    if(e.Control)
                    {
                        Cut();
                    }
                    break;

                case Keys.V:
                    if(e.Control)
                    {
                        Paste();
                    }
                    break;

                case Keys.F2:
                    Rename();
                    break;

                case Keys.Enter:
                    OpenSelectedItem();
                    break;

                case Keys.Escape:
                    MainForm.ClearCopyData();
                    break;
            }
        }

        #region Files

        /// <summary>
        /// Rebuilds the right pane for the selected folder. It lists each side, merges them, sorts,
        /// prunes stale check entries, binds the result, then feeds the folder's subfolder entries
        /// back into the tree node. The ordering matters: the prune and the tree refresh both use
        /// the final merged list.
        /// </summary>
        private void ListFiles()
        {
            // A new list is made on every call; with no folder selected an empty list is bound and
            // nothing else runs.
            _Files=new List<DualDirectoryListItem>();

            if(SelectedDir==null)
            {
                vtFiles.DataSource=_Files;
                return;
            }

            string LeftDirPath=SelectedDir.LeftPath();
            string RightDirPath=SelectedDir.RightPath();

            // The busy state spans both listings and the merge, with BusyOff in finally so a
            // failing listing still clears it.
            AppStatus.BusyOn("Listing Folder: "+LeftDirPath);
            try
            {
                //Start listing
                List<DirectoryListItem> ListLeftFiles=new List<DirectoryListItem>();
                List<DirectoryListItem> ListRightFiles=new List<DirectoryListItem>();
                 
                // Left is listed fully before right. Each uses its own file system from the tree's
                // settings and its own side path, which may differ from the other side's.
                foreach(var Item in _Dirs.Settings.LeftFileSystem.DirectoryGetSortedList(LeftDirPath))
                {
                    ListLeftFiles.Add(Item);
                }
                AppStatus.Message="Listing Folder: "+RightDirPath;
                foreach(var Item in _Dirs.Settings.RightFileSystem.DirectoryGetSortedList(RightDirPath))
                {
                    ListRightFiles.Add(Item);
                }
                AppStatus.Message="Merging Lists";
                // TransformMerge combines the two side listings under the pair's SyncTransforms
                // into one entry per merged name, each carrying left and/or right information.
                foreach(var DirItem in DualDirectoryListItem.TransformMerge(ListLeftFiles, ListRightFiles, SyncPair.SyncTransforms))
                {
                    _Files.Add(DirItem);
                }
            }
            finally
            {
                AppStatus.BusyOff();
            }

            //Sort files
            if(vtFiles.SortColumn!=tcName||vtFiles.SortColumn.SortDirection==ListSortDirection.Descending)
            {
                SortFiles();
            }

            //Delete Checked Files that no longer exist
            Dictionary<string, bool> FilesFound=new Dictionary<string, bool>();
            foreach(var Item in _Files)
            {
                FilesFound.Add(Item.GetFileName(SyncPair.PrimaryFileNameSide).ToLower(), false);
            }
            // The folder is passed as its combined path, the same form CheckedPath uses, together
            // with the names that still exist.
            SyncPair.DeleteCheckedFilesThatNoLongerExist(SelectedCombinedDirPath, FilesFound);

            //Display
            vtFiles.PrimarySide=SyncPair.PrimaryFileNameSide;
            vtFiles.DataSource=_Files;

            //Refresh Dir Caches
            List<DualDirectoryListItem> ListDirItems=new List<DualDirectoryListItem>();
            foreach(var DirItem in _Files)
            {
                if(DirItem.Directory)
                {
                    ListDirItems.Add(DirItem);
                }
            }
            SelectedDir.Refresh(SyncPair.PrimaryFileNameSide, ListDirItems);
            RefreshDirsDisplay();
        }

        /// <summary>
        /// Redraws grid rows from the current _Files without relisting, then updates menu state.
        /// </summary>
        internal void RefreshFilesDisplay()
        {
            vtFiles.UpdateRows();
            SetOptions();
        }

        DualDirectoryListItem FocusedFile
        {
            get
            {
                if(vtFiles.FocusRow==null)
                {
                    return null;
                }
                return (DualDirectoryListItem)vtFiles.FocusRow.Item;
            }
        }

        internal DualDirectoryListItem SelectedFile
        {
            get
            {
                return (DualDirectoryListItem)vtFiles.SelectedItem;
            }
            set
            {
                vtFiles.SelectedItem=value;
            }
        }

        /// <summary>
        /// Yields selected items in the grid's order and stops at the first null, so any items
        /// after a null are not returned.
        /// </summary>
        internal IEnumerable<DualDirectoryListItem> GetSelectedFiles()
        {
            foreach(DualDirectoryListItem File in vtFiles.SelectedItems)
            {
                if(File==null)
                {
                    yield break;
                }
                yield return File;
            }
        }

        /// <summary>
        /// Counts the grid's raw selection, so it can be larger than the number of items
        /// GetSelectedFiles yields.
        /// </summary>
        public int SelectedFilesCount
        {
            get
            {
                return vtFiles.SelectedItems.Count;
            }
        }

        /// <summary>
        /// True as soon as GetSelectedFiles yields one item; it never enumerates the whole
        /// selection.
        /// </summary>
        internal bool HaveSelectedFiles
        {
            get
            {
                foreach(var File in GetSelectedFiles())
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// True only for a selected entry that is a file rather than a folder.
        /// </summary>
        public bool HaveSelectedFileOnly
        {
            get
            { 
                DualDirectoryListItem File=SelectedFile;
                if(File==null)
                { 
                    return false;
                }

                return File.File;
            }
        }

        /// <summary>
        /// Files count only while the tree is not focused. A selected non-root folder counts
        /// whichever pane is focused.
        /// </summary>
        public bool HaveSelectedDirOrFile
        {
            get
            {
                if(HaveSelectedFiles&&!vtDirs.Focused)
                {
                    return true;
                }
                if(SelectedDir!=null&&!SelectedDir.IsRoot)
                {
                    return true;
                }
                return false;
            }
        }

        public bool HaveSelectedFile
        {
            get
            {
                if(HaveSelectedFiles&&!vtDirs.Focused)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// With the tree focused any selected folder, root included, can be opened; otherwise at
        /// least one selected file is needed.
        /// </summary>
        public bool HaveItemToOpen
        {
            get
            {
                if(vtDirs.Focused)
                {
                    if(SelectedDir!=null)
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    return HaveSelectedFiles;
                }
            }
        }

        /// <summary>
        /// Relative path of a file in the selected folder, using primary-side names for both folder
        /// and file.
        /// </summary>
        string FilePath(DualDirectoryListItem File)
        {
            return FileTools.CombinePath(SelectedDir.FilePath(SyncPair.PrimaryFileNameSide, false), File.GetFileName(SyncPair.PrimaryFileNameSide));
        }

        string SelectedCombinedFileName
        {
            get
            {
                return FileTools.CombinePath(RootForm.CombinePath, FilePath(SelectedFile));
            }
        }

        /// <summary>
        /// Each side joins its own folder path with its own stored file name, since the left and
        /// right names are kept separately on the item.
        /// </summary>
        string SelectedLeftFileName
        {
            get
            {
                return FileTools.CombinePath(SelectedDir.LeftPath(), SelectedFile.LeftFileName);
            }
        }

        string SelectedRightFileName
        {
            get
            {
                return FileTools.CombinePath(SelectedDir.RightPath(), SelectedFile.RightFileName);
            }
        }

        /// <summary>
        /// Picks the side's full path by PrimaryFileNameSide; any value other than Left or Right
        /// throws.
        /// </summary>
        string SelectedPrimaryFileName
        {
            get
            {
                switch(SyncPair.PrimaryFileNameSide)
                {
                    case Side.Left:
                        return SelectedLeftFileName;

                    case Side.Right:
                        return SelectedRightFileName;

                    default:
                        throw new Exception("Invalid SyncPair.PrimaryFileNameSide side type");
                }
            }
        }

        /// <summary>
        /// Supplies each cell's text from the merged entry. Ext strips every leading dot, so ".txt"
        /// shows as "txt". For folders, a size column shows the cached folder size only when that
        /// side uses the cache. The size-sign column uses the folder sign only when both sides do;
        /// otherwise the plain size fields are used.
        /// </summary>
        private void vtFiles_GetCellData(object sender, GetCellDataEventArgs e)
        {
            DualDirectoryListItem File=(DualDirectoryListItem)e.Row.Item;
            if(e.Column==tcName)
            {
                e.CellData.Value=File.GetFileName(SyncPair.PrimaryFileNameSide);
            }
            else if(e.Column==tcExt)
            {
                e.CellData.Value=File.GetExtension(SyncPair.PrimaryFileNameSide).TrimStart(new char[] { '.' });
            }
            else if(e.Column==tcLeftModified)
            {
                e.CellData.Value=File.LeftLastWriteTimeLocalDisplay;
            }
            else if(e.Column==tcModifiedSign)
            {
                e.CellData.Value=File.LastWriteTimeSign;
            }
            else if(e.Column==tcRightModified)
            {
                e.CellData.Value=File.RightLastWriteTimeLocalDisplay;
            }
            else if(e.Column==tcLeftSize)
            {
                if(File.Directory&&SyncPair.LeftSyncLocation.UseCache)
                {
                    e.CellData.Value=File.LeftDirSizeDisplay;
                }
                else
                {
                    e.CellData.Value=File.LeftSizeDisplay;
                }
            }
            else if(e.Column==tcSizeSign)
            {
                if(File.Directory&&SyncPair.LeftSyncLocation.UseCache&&SyncPair.RightSyncLocation.UseCache)
                {
                    e.CellData.Value=File.DirSizeSign;
                }
                else
                {
                    e.CellData.Value=File.SizeSign;
                }
            }
            else if(e.Column==tcRightSize)
            {
                if(File.Directory&&SyncPair.RightSyncLocation.UseCache)
                {
                    e.CellData.Value=File.RightDirSizeDisplay;
                }
                else
                {
                    e.CellData.Value=File.RightSizeDisplay;
                }
            }

            // Flagged entries get red text. New Style objects copied from the current ones are
            // assigned so only this cell's colour changes.
            if(HasSpecialAttention(FileSpecialAttentionPath(File)))
            {
                e.CellData.EvenStyle=new Infralution.Controls.Style(e.CellData.EvenStyle) {ForeColor=Color.Red };
                e.CellData.OddStyle=new Infralution.Controls.Style(e.CellData.OddStyle) {ForeColor=Color.Red };
            }
        }

        /// <summary>
        /// The file grid is flat: only the root row (level 0, hidden by ShowRootRow=false) has
        /// children, and they are the whole _Files list.
        /// </summary>
        private void vtFiles_GetChildren(object sender, GetChildrenEventArgs e)
        {
            if(e.Row.Level!=0)
            {
                return;
            }

            e.Children=_Files;
        }

        private void vtFiles_GetRowData(object sender, GetRowDataEventArgs e)
        {
            if(e.Row.Item==null)
            {
                return;
            }

            DualDirectoryListItem Dir=(DualDirectoryListItem)e.Row.Item;
        }

        /// <summary>
        /// A column header change re-sorts _Files in place with the same comparer ListFiles uses.
        /// </summary>
        private void vtFiles_SortColumnChanged(object sender, EventArgs e)
        {
            SortFiles();
        }

        private void SortFiles()
        {
            _Files.Sort(SortFiles);
        }

        /// <summary>
        /// Folders sort before files, then the chosen column's comparison applies. The final
        /// negation for descending order covers every case, including the folder/file split. For
        /// example, folder vs file gives -1 ascending but 1 descending, so files come first in a
        /// descending view.
        /// </summary>
        private int SortFiles(DualDirectoryListItem File1, DualDirectoryListItem File2)
        {
            int i=0;
            if(File1.Directory&&!File2.Directory)
            {
                i=-1;
            }
            else if(!File1.Directory&&File2.Directory)
            {
                i=1;
            }
            //Directories are first
            else if(vtFiles.SortColumn==tcName)
            {
                i=File1.CompareFileName(File2);
            }
            else if(vtFiles.SortColumn==tcExt)
            {
                i=File1.CompareExtension(File2);
            }
            else if(vtFiles.SortColumn==tcLeftModified)
            {
                i=File1.CompareLeftLastWriteTime(File2);
            }
            else if(vtFiles.SortColumn==tcModifiedSign)
            {
                i=File1.CompareLastWriteTimeSign(File2);
            }
            else if(vtFiles.SortColumn==tcRightModified)
            {
                i=File1.CompareRightLastWriteTime(File2);
            }
            else if(vtFiles.SortColumn==tcLeftSize)
            {
                i=File1.CompareLeftSize(File2);
            }
            else if(vtFiles.SortColumn==tcSizeSign)
            {
                // Mixed folder/file pairs were settled above, so here both items are folders or
                // both are files, and File1 alone decides which comparison is used.
                if(File1.Directory)
                {
                    i=File1.CompareDirSizeSign(File2);
                }
                else
                {
                    i=File1.CompareSizeSign(File2);
                }
            }
            else if(vtFiles.SortColumn==tcRightSize)
            {
                i=File1.CompareRightSize(File2);
            }
            else
            {
                throw new Exception("Unknown sort column");
            }

            if(vtFiles.SortColumn.SortDirection==ListSortDirection.Descending)
            {
                i=0-i;
            }
            return i;
        }

        private void vtFiles_SelectionChanged(object sender, EventArgs e)
        {
            SetOptions();
        }

        /// <summary>
        /// Writes a status line from the folder's primary relative path plus the selection. A
        /// non-empty folder path gets a trailing DirectorySeparatorChar, while the root's empty
        /// path stays empty. With no selection the path alone is shown; with one, path plus
        /// SelectedFile's name. With more, it becomes "path, N Selected, Total Size …", where
        /// TotalSize sums PrimarySize. For example, "docs" with 3 items shows "docs" plus
        /// separator, then ", 3 Selected, Total Size " and the formatted sum.
        /// </summary>
        private void ShowSelectedFile()
        {
            if(SelectedDir==null)
            {
                return;
            }

            int Items=0;
            long TotalSize=0;
            string r=SelectedDir.FilePath(SyncPair.PrimaryFileNameSide, false);
            if(r!=string.Empty)
            {
                if(!r.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    r+=System.IO.Path.DirectorySeparatorChar.ToString();
                }
            }
            foreach(var File in GetSelectedFiles())
            {
                Items++;
                TotalSize+=File.PrimarySize;
            }

            if(Items==0)
            {
                MainForm.SetStatusMessage(r);
                return;
            }
            if(Items==1)
            {
                MainForm.SetStatusMessage(r+SelectedFile.GetFileName(SyncPair.PrimaryFileNameSide));
                return;
            }

            if(r!=string.Empty)
            {
                r+=", ";
            }
            MainForm.SetStatusMessage(r+Items.ToString()+" Selected, Total Size "+FileTools.BytesToDispStr(TotalSize));
        }

        /// <summary>
        /// A folder entry is opened in the tree by building its relative path and calling GoToPath,
        /// which also expands its ancestors. A file is opened through OpenSelectedItem.
        /// </summary>
        private void vtFiles_CellDoubleClick(object sender, EventArgs e)
        {
            if(SelectedFile==null)
            {
                return;
            }

            if(SelectedFile.Directory)
            {
                GoToPath(FileTools.CombinePath(SelectedDir.FilePath(SyncPair.PrimaryFileNameSide, false), SelectedFile.GetFileName(SyncPair.PrimaryFileNameSide)));
            }
            else
            {
                OpenSelectedItem();
            }
        }

        /// <summary>
        /// Removes one entry from the displayed list and redraws, without relisting from disk.
        /// </summary>
        private void DeleteDisplayedFile(DualDirectoryListItem File)
        {
            _Files.Remove(File);
            RefreshFilesDisplay();
        }

        private void DeleteDisplayedFile()
        {
            DeleteDisplayedFile(SelectedFile);
        }

        /// <summary>
        /// Same wrap-around prefix search as the folder tree, over the flat list. On the first
        /// typed character it starts at the next item; it stops after one full cycle. Names are
        /// lower-cased, SearchText is used as given.
        /// </summary>
        private void vtFiles_IncrementalSearch(object Sender, AdvancedVirtualTreeIncrementalSearchEventArgs e)
        {
            DualDirectoryListItem File=FocusedFile;
            if(File==null)
            {
                return;
            }

            if(e.SearchText.Length==1)
            {
                File=NextFile(File);
            }

            DualDirectoryListItem FStarting=File;

            do
            {
                if(File.GetFileName(SyncPair.PrimaryFileNameSide).ToLower().StartsWith(e.SearchText))
                {
                    e.FoundItem=File;
                    return;
                }
                File=NextFile(File);
            } while(File!=FStarting);

            return;
        }

        /// <summary>
        /// Steps to the following entry and wraps to the first after the last. For example, with 3
        /// entries index 2 goes to 0. An entry not in the list gives IndexOf -1, so it also lands
        /// on index 0.
        /// </summary>
        private DualDirectoryListItem NextFile(DualDirectoryListItem File)
        {
            int i=_Files.IndexOf(File)+1;
            if(i<_Files.Count)
            {
                File=_Files[i];
            }
            else
            {
                File=_Files[0];
            }
            return File;
        }

        private void vtFiles_Enter(object sender, EventArgs e)
        {
            SetOptions();
        }

        #endregion

        private void vtFiles_DeleteItem(object sender, EventArgs e)
        {
            Delete();
        }

        /// <summary>
        /// Same key mapping as the folder tree, and ignored while busy.
        /// </summary>
        private void vtFiles_KeyDown(object sender, KeyEventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            switch(e.KeyCode)
            {
                case Keys.C:
                    if(e.Control)
                    {
                        Copy();
                    }
                    break;

                case Keys.X:
                    if(e.Control)
                    {
                        Cut();
                    }
                    break;

                case Keys.V:
                    if(e.Control)
                    {
                        Paste();
                    }
                    break;

                case Keys.F2:
                    Rename();
                    break;

                case Keys.Enter:
                    OpenSelectedItem();
                    break;

                case Keys.Escape:
                    MainForm.ClearCopyData();
                    break;
            }
        }

        #region Check box selection cell editor
        /// <summary>
        /// Key for a folder in the pair's check tree. The root uses RootForm.CombinePath, and any
        /// other folder path is joined under it, as the plan creator reads the tree.
        /// </summary>
        string CheckedPath(DualDirTree Dir)
        {
            string Path=Dir.FilePath(SyncPair.PrimaryFileNameSide, false);
            if(Path==string.Empty)
            {
                Path=RootForm.CombinePath;
            }
            else
            {
                Path=FileTools.CombinePath(RootForm.CombinePath, Path);
            }
            return Path;
        }

        string CheckedPath(DualDirectoryListItem File)
        {
            // A file's key is its folder's key joined with its primary name, so the file and
            // folder keys nest.
            return FileTools.CombinePath(CheckedPath(SelectedDir), File.GetFileName(SyncPair.PrimaryFileNameSide));
        }

        private void ceDirCheckBox_InitializeControl(object sender, CellEditorInitializeEventArgs e)
        {
        }

        /// <summary>
        /// Runs when the check box is clicked and reads the status the box showed. Unchecked or
        /// partially unchecked marks the path checked; checked or partially checked clears it. A
        /// partial folder therefore goes fully one way. Both panes are redrawn because a folder's
        /// mark affects its files' shown state and the reverse.
        /// </summary>
        private void ceDirCheckBox_GetControlValue(object sender, CellEditorGetValueEventArgs e)
        {
            DualDirTree Dir=(DualDirTree)e.CellWidget.Row.Item;

            switch(((FileCheckBox)e.Control).CheckedStatus)
            {
                case FileCheckedStatus.UnChecked:
                case FileCheckedStatus.UnCheckedPartially:
                    SyncPair.SetChecked(CheckedPath(Dir));
                    break;

                case FileCheckedStatus.Checked:
                case FileCheckedStatus.CheckedPartially:
                    SyncPair.SetUnChecked(CheckedPath(Dir));
                    break;

                default:
                    throw new Exception("Invalid check box status");
            }

            RefreshDirsDisplay();
            RefreshFilesDisplay();
        }

        /// <summary>
        /// The box's state is read from the pair's CheckTree under the same key the click handler
        /// writes.
        /// </summary>
        private void ceDirCheckBox_SetControlValue(object sender, CellEditorSetValueEventArgs e)
        {
            DualDirTree Dir=(DualDirTree)e.CellWidget.Row.Item;
            ((FileCheckBox)e.Control).CheckedStatus=SyncPair.CheckTree.GetCheckedStatus(CheckedPath(Dir));
        }

        private void ceFileCheckBox_InitializeControl(object sender, CellEditorInitializeEventArgs e)
        {
        }

        /// <summary>
        /// File version of the toggle: the key is CheckedPath(File), which nests under the selected
        /// folder's key, so folder and file marks share one tree.
        /// </summary>
        private void ceFileCheckBox_GetControlValue(object sender, CellEditorGetValueEventArgs e)
        {
            DualDirectoryListItem File=(DualDirectoryListItem)e.CellWidget.Row.Item;

            switch(((FileCheckBox)e.Control).CheckedStatus)
            {
                case FileCheckedStatus.UnChecked:
                case FileCheckedStatus.UnCheckedPartially:
                    SyncPair.SetChecked(CheckedPath(File));
                    break;

                case FileCheckedStatus.Checked:
                case FileCheckedStatus.CheckedPartially:
                    SyncPair.SetUnChecked(CheckedPath(File));
                    break;

                default:
                    throw new Exception("Invalid check box status");
            }

            RefreshDirsDisplay();
            RefreshFilesDisplay();
        }

        /// <summary>
        /// Reads the file's state from the CheckTree under the same nested key.
        /// </summary>
        private void ceFileCheckBox_SetControlValue(object sender, CellEditorSetValueEventArgs e)
        {
            DualDirectoryListItem Item=(DualDirectoryListItem)e.CellWidget.Row.Item;
            ((FileCheckBox)e.Control).CheckedStatus=SyncPair.CheckTree.GetCheckedStatus(CheckedPath(Item));
        }
        #endregion

        /// <summary>
        /// Opens a modal info dialog. A focused tree uses the selected folder's paths and its list
        /// item; otherwise the selected file's full paths are passed.
        /// </summary>
        internal void ShowFileInfo()
        {
            FileInfoForm DlgFileInfo;
            if(vtDirs.Focused)
            {
                DlgFileInfo=new FileInfoForm(SyncPair, SelectedCombinedDirPath, SelectedLeftDirPath, SelectedRightDirPath, SelectedDir.Value.Item, SyncPair.PrimaryFileNameSide);
            }
            else
            {
                DlgFileInfo=new FileInfoForm(SyncPair, SelectedCombinedFileName, SelectedLeftFileName, SelectedRightFileName, SelectedFile, SyncPair.PrimaryFileNameSide);
            }
            DlgFileInfo.ShowDialog();
        }

        /// <summary>
        /// Same folder/file choice by focus as ShowFileInfo, passing left and right full paths to
        /// MainForm.
        /// </summary>
        internal void ShowFileProperties()
        {
            if(vtDirs.Focused)
            {
                MainForm.ShowFileProperties(SyncPair, SelectedLeftDirPath, SelectedRightDirPath, SelectedDir.Value.Item);
            }
            else
            {
                MainForm.ShowFileProperties(SyncPair, SelectedLeftFileName, SelectedRightFileName, SelectedFile);
            }
        }

        /// <summary>
        /// Only runs for a file present on both sides. After the diff tool reports which sides
        /// changed, that side's file info is re-read into the item, and the grid is redrawn only if
        /// something changed.
        /// </summary>
        internal void DiffView()
        { 
            if(SelectedFile==null)
            {
                return;
            }
            if(SelectedFile.Directory)
            {
                return;
            }
            if(!SelectedFile.HasBoth)
            {
                return;
            }

            bool LeftChange;
            bool RightChange;

            DiffTools.ShowDiff(SyncPair, MainForm.Options, SyncPair.LeftSyncLocation.FileSystem, SyncPair.RightSyncLocation.FileSystem, SyncPair.SyncTransforms, SelectedPrimaryFileName,
                SelectedLeftFileName, 
                SelectedRightFileName, 
                SelectedFile.LeftInfo.LastWriteTimeUtc,
                SelectedFile.RightInfo.LastWriteTimeUtc,
                out LeftChange, 
                out RightChange);

            if(LeftChange)
            {
                SelectedFile.LeftInfo=SyncPair.LeftSyncLocation.FileSystem.TryGetFileInfo(SelectedLeftFileName);
            }
            if(RightChange)
            {
                SelectedFile.RightInfo=SyncPair.RightSyncLocation.FileSystem.TryGetFileInfo(SelectedRightFileName);
            }

            if(LeftChange||RightChange)
            {
                RefreshFilesDisplay();
            }
        }

        /// <summary>
        /// Needs a selected folder even when opening from the file pane. Folders are always opened
        /// with UsingTextEditor false; the flag only reaches file opens.
        /// </summary>
        internal void OpenSelectedItem(bool UsingTextEditor=false)
        {
            if(SelectedDir==null)
            {
                return;
            }

            if(vtDirs.Focused)
            {
                MainForm.OpenItem(SyncPair, SelectedLeftDirPath, SelectedRightDirPath, SelectedDir.Value.Item, false);
            }
            else if(SelectedFile!=null)
            {
                MainForm.OpenItem(SyncPair, SelectedLeftFileName, SelectedRightFileName, SelectedFile, UsingTextEditor);
            }
        }

        /// <summary>
        /// The new folder goes into the selected folder on both sides, identified by its combined,
        /// left and right paths.
        /// </summary>
        internal void NewFolder()
        {
            if(SelectedDir==null)
            {
                return;
            }

            MainForm.CreateNewFolder(SyncPair, SelectedCombinedDirPath, SelectedLeftDirPath, SelectedRightDirPath);
        }

        internal void Cut()
        {
            CopyFiles(true);
        }

        internal void Copy()
        {
            CopyFiles(false);
        }

        /// <summary>
        /// Copy
        /// </summary>
        private void CopyFiles(bool Cut)
        {
            if(vtDirs.Focused)
            {
                if(SelectedDir==null)
                {
                    return;
                }

                if(SelectedDir.IsRoot)
                {
                    return;
                }

                MainForm.CopyFiles(Cut, SyncPair, FileTools.CombinePath(RootForm.CombinePath, ((DualDirTree)SelectedDir.Parent).FilePath(SyncPair.PrimaryFileNameSide, false)),
                    ((DualDirTree)SelectedDir.Parent).LeftPath(), ((DualDirTree)SelectedDir.Parent).RightPath(), new DualDirectoryListItem[1] { SelectedDir.Value.Item });
                RefreshDirsDisplay();
            }
            else
            {
                if(SelectedFile==null)
                {
                    return;
                }

                List<DualDirectoryListItem> Items=new List<DualDirectoryListItem>();
                foreach(var Item in GetSelectedFiles())
                {
                    Items.Add(Item);
                }
                MainForm.CopyFiles(Cut, SyncPair, SelectedCombinedDirPath, SelectedLeftDirPath, SelectedRightDirPath, Items.ToArray());
                RefreshDirsDisplay();
                RefreshFilesDisplay();
            }
        }

        /// <summary>
        /// Paste
        /// </summary>
        internal void Paste()
        {
            if(SelectedDir==null)
            {
                return;
            }

            MainForm.PasteFiles(SyncPair, SelectedCombinedDirPath, SelectedLeftDirPath, SelectedRightDirPath);
        }

        /// <summary>
        /// Delete (Call this)
        /// </summary>
        internal void Delete()
        {
            if(vtDirs.Focused)
            {
                DeleteFolder();
            }
            else
            {
                DeleteItems();
            }
        }

        /// <summary>
        /// The folder's Side decides the target. Left or Right deletes from that location only,
        /// using that side's path, while Both passes both paths. Other Side values do nothing, and
        /// the root is never deleted.
        /// </summary>
        private void DeleteFolder()
        {
            if(SelectedDir==null||SelectedDir.IsRoot)
            {
                return;
            }

            switch(SelectedDir.Value.Item.Side)
            {
                case Side.Left:
                    MainForm.DeleteFolder(SyncPair, SelectedCombinedDirPath, SyncPair.LeftSyncLocation, SelectedLeftDirPath);
                    break;

                case Side.Right:
                    MainForm.DeleteFolder(SyncPair, SelectedCombinedDirPath, SyncPair.RightSyncLocation, SelectedRightDirPath);
                    break;

                case Side.Both:
                    MainForm.DeleteFolder(SyncPair, SelectedCombinedDirPath, SelectedLeftDirPath, SelectedRightDirPath);
                    break;
            }
        }

        /// <summary>
        /// Collects every selected entry and hands them to MainForm with the current folder's
        /// combined, left and right paths.
        /// </summary>
        private void DeleteItems()
        {
            if(SelectedFile==null)
            {
                return;
            }

            List<DualDirectoryListItem> Items=new List<DualDirectoryListItem>();
            foreach(var Item in GetSelectedFiles())
            {
                Items.Add(Item);
            }
            MainForm.DeleteFiles(SyncPair, SelectedCombinedDirPath, SelectedLeftDirPath, SelectedRightDirPath, Items.ToArray());
        }

        /// <summary>
        /// Mirrors CopyFiles. A folder is renamed within its parent's context and the root is
        /// skipped; a file is renamed within the selected folder's context.
        /// </summary>
        internal void Rename()
        {
            if(vtDirs.Focused)
            {
                if(SelectedDir==null)
                {
                    return;
                }

                if(SelectedDir.IsRoot)
                {
                    return;
                }

                MainForm.RenameFile(SyncPair, FileTools.CombinePath(RootForm.CombinePath, ((DualDirTree)SelectedDir.Parent).FilePath(SyncPair.PrimaryFileNameSide, false)),
                    ((DualDirTree)SelectedDir.Parent).LeftPath(), ((DualDirTree)SelectedDir.Parent).RightPath(), SelectedDir.Value.Item);
            }
            else
            {
                if(SelectedFile==null)
                {
                    return;
                }

                MainForm.RenameFile(SyncPair, SelectedCombinedDirPath, SelectedLeftDirPath, SelectedRightDirPath, SelectedFile);
            }
        }

        public bool Aborted
        {
            get
            {
                return _Aborted;
            }
        }

        /// <summary>
        /// Only sets the flag; the caching walk notices it at its next listed item.
        /// </summary>
        internal void Abort()
        {
            _Aborted=true;
        }

        /// <summary>
        /// Checks that caching is permitted, then asks for confirmation before doing anything. For
        /// each side with UseCache it clears that side's whole cache and walks from its root.
        /// BusyOff is in finally, and RefreshView then rebuilds the tree while keeping the selected
        /// folder.
        /// </summary>
        internal void CacheAll()
        {
            if(!ModulesUI.CacheAllowedOrShowError())
            {
                return;
            }

            if(!Prompt.Confirm("Operation will cache all the contents of all subdirectories. Continue? ", true, true, OptionalDialogStoreType.Ok, false))
            {
                return;
            }

            _Aborted=false;
            AppStatus.BusyOn("Initializing Caching");
            try
            {
                if(SyncPair.LeftSyncLocation.UseCache)
                {
                    SyncPair.LeftSyncLocation.FileSystem.Cache.Clear();
                    CacheAllFileSystem(SyncPair.LeftSyncLocation.FileSystem, SyncPair.LeftSyncLocation.FileSystem.RootDirectory);
                }
                if(SyncPair.RightSyncLocation.UseCache)
                {
                    SyncPair.RightSyncLocation.FileSystem.Cache.Clear();
                    CacheAllFileSystem(SyncPair.RightSyncLocation.FileSystem, SyncPair.RightSyncLocation.FileSystem.RootDirectory);
                }
            }
            finally
            {
                AppStatus.BusyOff();
            }
            RefreshView();
        }

        /// <summary>
        /// Like CacheAll, but only the selected folder's cache entry is deleted per side, and the
        /// walk starts at that side's folder path instead of the root.
        /// </summary>
        private void CacheAllSelectedDir()
        {
            if(!ModulesUI.CacheAllowedOrShowError())
            {
                return;
            }

            if(!Prompt.Confirm("Operation will cache all the contents of all subdirectories. Continue? ", true, true, OptionalDialogStoreType.Ok, false))
            {
                return;
            }

            _Aborted=false;
            AppStatus.BusyOn("Initializing Caching");
            try
            {
                if(SyncPair.LeftSyncLocation.UseCache)
                {
                    SyncPair.LeftSyncLocation.FileSystem.Cache.DeleteItem(SelectedLeftDirPath);
                    CacheAllFileSystem(SyncPair.LeftSyncLocation.FileSystem, SelectedLeftDirPath);
                }
                if(SyncPair.RightSyncLocation.UseCache)
                {
                    SyncPair.RightSyncLocation.FileSystem.Cache.DeleteItem(SelectedRightDirPath);
                    CacheAllFileSystem(SyncPair.RightSyncLocation.FileSystem, SelectedRightDirPath);
                }
            }
            finally
            {
                AppStatus.BusyOff();
            }
            RefreshView();
        }

        /// <summary>
        /// Same as the folder version, using the selected entry's full left and right paths. The
        /// menu item is enabled only when that entry is a directory.
        /// </summary>
        private void CacheAllSelectedFile()
        {
            if(!ModulesUI.CacheAllowedOrShowError())
            {
                return;
            }

            if(!Prompt.Confirm("Operation will cache all the contents of all subdirectories. Continue? ", true, true, OptionalDialogStoreType.Ok, false))
            {
                return;
            }

            _Aborted=false;
            AppStatus.BusyOn("Initializing Caching");
            try
            {
                if(SyncPair.LeftSyncLocation.UseCache)
                {
                    SyncPair.LeftSyncLocation.FileSystem.Cache.DeleteItem(SelectedLeftFileName);
                    CacheAllFileSystem(SyncPair.LeftSyncLocation.FileSystem, SelectedLeftFileName);
                }
                if(SyncPair.RightSyncLocation.UseCache)
                {
                    SyncPair.RightSyncLocation.FileSystem.Cache.DeleteItem(SelectedRightFileName);
                    CacheAllFileSystem(SyncPair.RightSyncLocation.FileSystem, SelectedRightFileName);
                }
            }
            finally
            {
                AppStatus.BusyOff();
            }
            RefreshView();
        }

        /// <summary>
        /// Depth-first walk that lists each folder through DirectoryGetList and recurses into
        /// subfolders; this method stores nothing itself. An abort returns only from the current
        /// level. Each enclosing loop then returns at its own next item, so the whole walk unwinds
        /// level by level. The status message shows the folder being listed.
        /// </summary>
        void CacheAllFileSystem(GenericFileSystem FileSystem, string DirPath)
        {
            AppStatus.Message="Caching "+DirPath;
            foreach(var Item in FileSystem.DirectoryGetList(DirPath))
            {
                if(_Aborted)
                {
                    return;
                }
                if(Item.Info.Directory)
                {
                    string SubDirPath=FileTools.CombinePath(DirPath, Item.FileName);
                    CacheAllFileSystem(FileSystem, SubDirPath);
                }
            }
        }

        #region ContextMenuStrip Dir
        private void cmsDir_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Every menu handler below returns without acting while the app is busy, then calls the
        /// same shared method as the keyboard.
        /// </summary>
        private void miDirInfo_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            ShowFileInfo();
        }

        private void miDirProperties_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            ShowFileProperties();
        }

        private void miDirOpen_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            OpenSelectedItem();
        }

        private void miDirNewFolder_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            NewFolder();
        }

        private void miDirCut_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }
            Cut();
        }

        private void miDirCopy_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }
            Copy();
        }

        private void miDirPaste_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            Paste();
        }

        private void miDirDelete_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            Delete();
        }

        private void miDirRename_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            Rename();
        }

        private void miDirSpecialAttention_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            DirSpecialAttention();
        }

        private void miDirCache_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            CacheAllSelectedDir();
        }

        /// <summary>
        /// Builds a sync plan for the selected folder's primary relative path; the false/true
        /// argument is the only difference from the custom variant below.
        /// </summary>
        private void miDirSyncPlan_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            MainForm.CreateSyncPlanCurrent(SelectedDir.FilePath(SyncPair.PrimaryFileNameSide, false), false, null);
        }

        private void miDirSyncPlanCustom_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            MainForm.CreateSyncPlanCurrent(SelectedDir.FilePath(SyncPair.PrimaryFileNameSide, false), true, null);
        }

        private void miDebugShowFolderContent_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region ContextMenuStrip File
        private void cmsFile_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void miFileInfo_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            ShowFileInfo();
        }

        private void miFileProperties_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            ShowFileProperties();
        }

        private void miFileDiff_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            DiffView();
        }

        private void miFileOpen_Click(object sender, EventArgs e)
        {

        }

        private void miFileOpenApp_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            OpenSelectedItem();
        }

        private void miFileOpenText_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            OpenSelectedItem(true);
        }

        private void miFileNewFolder_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            NewFolder();
        }

        private void miFileCut_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }
            Cut();
        }

        private void miFileCopy_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }
            Copy();
        }

        private void miFilePaste_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            Paste();
        }

        private void miFileDelete_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            Delete();
        }

        private void miFileRename_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            Rename();
        }

        private void miFileCache_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            CacheAllSelectedFile();
        }

        private void miFileSpecialAttention_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            FilesSpecialAttention();
        }

        /// <summary>
        /// Flag key relative to the pair, without RootForm.CombinePath. Folders get a trailing "/"
        /// so a folder and a file with the same name get different keys. For example, entry "img"
        /// (folder) in "docs" gives CombinePath("docs","img") + "/", while "a.txt" gets no suffix.
        /// </summary>
        internal string FileSpecialAttentionPath(DualDirectoryListItem Item)
        {
            string si;
            if(Item.Directory)
            {
                si="/";
            }
            else
            {
                si="";
            }
            return FileTools.CombinePath(SelectedDir.FilePath(SyncPair.PrimaryFileNameSide, false), Item.GetFileName(SyncPair.PrimaryFileNameSide))+si;
        }

        private void miViewArchive_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            ViewArchive();
        }

        private void miFileSyncPlan_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            MainForm.CreateSyncPlanSelectedFiles(false);
        }

        private void miFileSyncPlanCustom_Click(object sender, EventArgs e)
        {
            if(AppStatus.Busy)
            {
                return;
            }

            MainForm.CreateSyncPlanSelectedFiles(true);
        }

        /// <summary>
        /// Files only. An entry on both sides asks the user to pick one side, with both sides not
        /// allowed, and a cancelled dialog stops here. Left opens with true and Right with false;
        /// any other side throws.
        /// </summary>
        internal void ViewArchive()
        {
            DualDirectoryListItem Item=SelectedFile;
            if(Item==null)
            {
                return;
            }
            if(!Item.File)
            {
                return;
            }

            Side S=Item.Side;
            if(S==Side.Both)
            {
                SideForm DlgSide=new SideForm();
                DlgSide.Prompt="Only one side can be displayed at a time. Select side to display:";
                DlgSide.LeftPath=SelectedLeftFileName;
                DlgSide.RightPath=SelectedRightFileName;
                DlgSide.AllowBoth=false;
                if(DlgSide.ShowDialog()!=DialogResult.OK)
                {
                    return;
                }
                S=DlgSide.SideSelected;
            }
            switch(S)
            {
                case Side.Left:
                    MainForm.ViewArchive(SyncPair, true, SelectedLeftFileName);
                    break;

                case Side.Right:
                    MainForm.ViewArchive(SyncPair, false, SelectedRightFileName);
                    break;

                default:
                    throw new Exception("Invalid side type");
            }
        }
        #endregion ContextMenuStrip File

        private void lnkQuickStartGuide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MainForm.ShowQuickStart();
        }

        #region Special Attention Section
        internal bool HasSpecialAttention(string Path)
        {
            return SyncPair.HasSpecialAttention(Path);
        }

        /// <summary>
        /// Toggles the flag on the folder's relative path plus "/", the same folder form
        /// FileSpecialAttentionPath builds, so the file grid and tree agree. The root's empty path
        /// would give "/".
        /// </summary>
        private void DirSpecialAttention()
        {
            if(!ModulesUI.SpecialAttentionAllowedOrShowError())
            {
                return;
            }

            FlipSpecialAttention(SelectedDir.FilePath(SyncPair.PrimaryFileNameSide, false)+"/");

            RefreshDirsDisplay();
        }

        /// <summary>
        /// The first selected item's current flag decides for the whole selection. If it is
        /// flagged, every selected item goes to RemoveSpecialAttention; if not, every one goes to
        /// AddSpecialAttention. With nothing selected, no call is made and both panes are still
        /// redrawn.
        /// </summary>
        private void FilesSpecialAttention()
        {
            if(!ModulesUI.SpecialAttentionAllowedOrShowError())
            {
                return;
            }

            bool? RemoveIt=null;
            foreach(var File in GetSelectedFiles())
            {
                if(RemoveIt==null)
                {
                    RemoveIt=HasSpecialAttention(FileSpecialAttentionPath(File));
                }
                if(RemoveIt.Value)
                {
                    RemoveSpecialAttention(FileSpecialAttentionPath(File));
                }
                else
                {
                    AddSpecialAttention(FileSpecialAttentionPath(File));
                }
            }

            RefreshDirsDisplay();
            RefreshFilesDisplay();
        }

        /// <summary>
        /// Routes by focus, as Delete and Rename do.
        /// </summary>
        internal void FlagSpecialAttention()
        {
            if(vtDirs.Focused)
            {
                DirSpecialAttention();
            }
            else
            {
                FilesSpecialAttention();
            }
        }

        void FlipSpecialAttention(string Path)
        {
            SyncPair.FlipSpecialAttention(Path);
        }

        void AddSpecialAttention(string Path)
        {
            SyncPair.AddSpecialAttention(Path);
        }

        void RemoveSpecialAttention(string Path)
        {
            SyncPair.RemoveSpecialAttention(Path);
        }
        #endregion

        #region Windows Form Designer generated code
        private IContainer components;
        private AdvancedLabel labExplorer;
        private DualDirDisplayTree vtDirs;
        private Column tcDir;
        private DualFilesDisplayTree vtFiles;
        /// <summary>
        /// Default sort column; ListFiles compares SortColumn against this field to decide whether
        /// to re-sort.
        /// </summary>
        private Column tcName;
        private Column tcLeftModified;
        private Column tcLeftSize;
        private Column tcExt;
        private Column tcModifiedSign;
        private Column tcRightModified;
        private Column tcSizeSign;
        private Column tcRightSize;
        private SyncPairsComboBox cmbPairs;
        /// <summary>
        /// Narrow prefix column that holds the folder check box editor and cannot be sorted or
        /// moved.
        /// </summary>
        private Column tcDirChecked;
        private CellEditor ceDirCheckBox;
        private FileCheckBox fileCheckBox1;
        private Column tcFileChecked;
        private CellEditor ceFileCheckBox;
        private FileCheckBox fileCheckBox2;
        private AdvancedSplitContainer splitMain;
        private AdvancedLabel labDesc;
        private AdvancedContextMenuStrip cmsDir;
        private ToolStripMenuItem miDirInfo;
        private ToolStripMenuItem miDirOpen;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem miDirNewFolder;
        private ToolStripMenuItem miDirCut;
        private ToolStripMenuItem miDirCopy;
        private ToolStripMenuItem miDirPaste;
        private ToolStripMenuItem miDirDelete;
        private ToolStripMenuItem miDirRename;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem miDirSyncPlan;
        private ToolStripMenuItem miDirSyncPlanCustom;
        private AdvancedContextMenuStrip cmsFile;
        private ToolStripMenuItem miFileInfo;
        private ToolStripMenuItem miFileOpen;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem miFileCut;
        private ToolStripMenuItem miFileCopy;
        private ToolStripMenuItem miFilePaste;
        private ToolStripMenuItem miFileDelete;
        private ToolStripMenuItem miFileRename;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem miFileSyncPlan;
        private ToolStripMenuItem miFileSyncPlanCustom;
        private ToolStripMenuItem miFileDiff;
        private ToolStripMenuItem miFileNewFolder;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem miViewArchive;
        private ToolStripMenuItem miDirProperties;
        private ToolStripMenuItem miFileProperties;
        private AdvancedLinkLabel lnkQuickStartGuide;
        private ToolStripMenuItem miDebugShowFolderContent;
        private ToolStripMenuItem miFileOpenApp;
        private ToolStripMenuItem miFileOpenText;
        private ToolStripSeparator miFileDiv2;
        private ToolStripMenuItem miFileCache;
        private ToolStripSeparator miDirDiv2;
        private ToolStripMenuItem miDirCache;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem miFileSpecialAttention;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem miDirSpecialAttention;

        /// <summary>
        /// Disposes the designer's component container when disposing, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing&&components!=null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Both grids are wrapped in BeginInit/EndInit and the menus and split
        /// panels in Suspend/ResumeLayout. The file grid starts sorted on tcName, hides its root
        /// row to show a flat list, and saves column details. The check box editors are always
        /// displayed and commit their value on Click. The folder tree allows only single selection.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.labExplorer = new AdvancedLabel();
            this.vtDirs = new DualDirDisplayTree();
            this.tcDirChecked = new Column();
            this.ceDirCheckBox = new CellEditor();
            this.fileCheckBox1 = new FileCheckBox();
            this.tcDir = new Column();
            this.cmsDir = new AdvancedContextMenuStrip();
            this.miDirOpen = new ToolStripMenuItem();
            this.miDirInfo = new ToolStripMenuItem();
            this.miDirProperties = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.miDirNewFolder = new ToolStripMenuItem();
            this.miDirCut = new ToolStripMenuItem();
            this.miDirCopy = new ToolStripMenuItem();
            this.miDirPaste = new ToolStripMenuItem();
            this.miDirDelete = new ToolStripMenuItem();
            this.miDirRename = new ToolStripMenuItem();
            this.toolStripMenuItem5 = new ToolStripSeparator();
            this.miDirSpecialAttention = new ToolStripMenuItem();
            this.miDirDiv2 = new ToolStripSeparator();
            this.miDirCache = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripSeparator();
            this.miDirSyncPlan = new ToolStripMenuItem();
            this.miDirSyncPlanCustom = new ToolStripMenuItem();
            this.miDebugShowFolderContent = new ToolStripMenuItem();
            this.vtFiles = new DualFilesDisplayTree();
            this.tcFileChecked = new Column();
            this.ceFileCheckBox = new CellEditor();
            this.fileCheckBox2 = new FileCheckBox();
            this.tcName = new Column();
            this.tcExt = new Column();
            this.tcLeftModified = new Column();
            this.tcModifiedSign = new Column();
            this.tcRightModified = new Column();
            this.tcLeftSize = new Column();
            this.tcSizeSign = new Column();
            this.tcRightSize = new Column();
            this.cmsFile = new AdvancedContextMenuStrip();
            this.miFileOpen = new ToolStripMenuItem();
            this.miFileOpenApp = new ToolStripMenuItem();
            this.miFileOpenText = new ToolStripMenuItem();
            this.miFileInfo = new ToolStripMenuItem();
            this.miFileProperties = new ToolStripMenuItem();
            this.miFileDiff = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.miFileNewFolder = new ToolStripMenuItem();
            this.miFileCut = new ToolStripMenuItem();
            this.miFileCopy = new ToolStripMenuItem();
            this.miFilePaste = new ToolStripMenuItem();
            this.miFileDelete = new ToolStripMenuItem();
            this.miFileRename = new ToolStripMenuItem();
            this.toolStripMenuItem4 = new ToolStripSeparator();
            this.miFileSpecialAttention = new ToolStripMenuItem();
            this.miFileDiv2 = new ToolStripSeparator();
            this.miFileCache = new ToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripSeparator();
            this.miViewArchive = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.miFileSyncPlan = new ToolStripMenuItem();
            this.miFileSyncPlanCustom = new ToolStripMenuItem();
            this.cmbPairs = new SyncPairsComboBox();
            this.splitMain = new AdvancedSplitContainer();
            this.labDesc = new AdvancedLabel();
            this.lnkQuickStartGuide = new AdvancedLinkLabel();
            ((ISupportInitialize)(this.vtDirs)).BeginInit();
            this.cmsDir.SuspendLayout();
            ((ISupportInitialize)(this.vtFiles)).BeginInit();
            this.cmsFile.SuspendLayout();
            ((ISupportInitialize)(this.splitMain)).BeginInit();
            this.splitMain.Panel1.SuspendLayout();
            this.splitMain.Panel2.SuspendLayout();
            this.splitMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // labExplorer
            // 
            this.labExplorer.AutoSize = true;
            this.labExplorer.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labExplorer.Location = new Point(4, 9);
            this.labExplorer.Name = "labExplorer";
            this.labExplorer.Size = new Size(66, 16);
            this.labExplorer.TabIndex = 0;
            this.labExplorer.Text = "Explorer";
            // 
            // vtDirs
            // 
            this.vtDirs.AllowDrop = true;
            this.vtDirs.AllowMultiSelect = false;
            this.vtDirs.Columns.Add(this.tcDirChecked);
            this.vtDirs.Columns.Add(this.tcDir);
            this.vtDirs.ContextMenuStrip = this.cmsDir;
            this.vtDirs.Dock = DockStyle.Fill;
            this.vtDirs.Editors.Add(this.ceDirCheckBox);
            this.vtDirs.ExplorerForm = null;
            this.vtDirs.Location = new Point(0, 0);
            this.vtDirs.Name = "vtDirs";
            this.vtDirs.PrefixColumn = this.tcDirChecked;
            this.vtDirs.PrimarySide = Side.Both;
            this.vtDirs.ShowColumnHeaders = false;
            this.vtDirs.Size = new Size(250, 266);
            this.vtDirs.StyleTemplate = StyleTemplate.Vista;
            this.vtDirs.SuppressBindingExceptions = false;
            this.vtDirs.TabIndex = 3;
            this.vtDirs.DeleteItem += new EventHandler(this.vtDirs_DeleteItem);
            this.vtDirs.IncrementalSearch += new AdvancedVirtualTree.IncrementalSearchEventHandler(this.vtDirs_IncrementalSearch);
            this.vtDirs.GetRowData += new GetRowDataHandler(this.vtDirs_GetRowData);
            this.vtDirs.GetCellData += new GetCellDataHandler(this.vtDirs_GetCellData);
            this.vtDirs.GetChildren += new GetChildrenHandler(this.vtDirs_GetChildren);
            this.vtDirs.GetParent += new GetParentHandler(this.vtDirs_GetParent);
            this.vtDirs.SelectionChanged += new EventHandler(this.vtDirs_SelectionChanged);
            this.vtDirs.RowExpand += new RowEventHandler(this.vtDirs_RowExpand);
            this.vtDirs.Enter += new EventHandler(this.vtDirs_Enter);
            this.vtDirs.KeyDown += new KeyEventHandler(this.vtDirs_KeyDown);
            // 
            // tcDirChecked
            // 
            this.tcDirChecked.Caption = null;
            this.tcDirChecked.CellEditor = this.ceDirCheckBox;
            this.tcDirChecked.Movable = false;
            this.tcDirChecked.Name = "tcDirChecked";
            this.tcDirChecked.Sortable = false;
            this.tcDirChecked.Width = 16;
            // 
            // ceDirCheckBox
            // 
            this.ceDirCheckBox.Control = this.fileCheckBox1;
            this.ceDirCheckBox.DisplayMode = CellEditorDisplayMode.Always;
            this.ceDirCheckBox.UpdateValueEventName = "Click";
            this.ceDirCheckBox.UseCellHeight = false;
            this.ceDirCheckBox.UseCellWidth = false;
            this.ceDirCheckBox.InitializeControl += new CellEditorInitializeHandler(this.ceDirCheckBox_InitializeControl);
            this.ceDirCheckBox.SetControlValue += new CellEditorSetValueHandler(this.ceDirCheckBox_SetControlValue);
            this.ceDirCheckBox.GetControlValue += new CellEditorGetValueHandler(this.ceDirCheckBox_GetControlValue);
            // 
            // fileCheckBox1
            // 
            this.fileCheckBox1.Location = new Point(0, 0);
            this.fileCheckBox1.Name = "fileCheckBox1";
            this.fileCheckBox1.Size = new Size(13, 13);
            this.fileCheckBox1.TabIndex = 0;
            // 
            // tcDir
            // 
            this.tcDir.AutoSizePolicy = ColumnAutoSizePolicy.AutoSize;
            this.tcDir.Caption = null;
            this.tcDir.Movable = false;
            this.tcDir.Name = "tcDir";
            this.tcDir.Sortable = false;
            this.tcDir.Width = 30;
            // 
            // cmsDir
            // 
            this.cmsDir.Items.AddRange(new ToolStripItem[] {
            this.miDirOpen,
            this.miDirInfo,
            this.miDirProperties,
            this.toolStripMenuItem1,
            this.miDirNewFolder,
            this.miDirCut,
            this.miDirCopy,
            this.miDirPaste,
            this.miDirDelete,
            this.miDirRename,
            this.toolStripMenuItem5,
            this.miDirSpecialAttention,
            this.miDirDiv2,
            this.miDirCache,
            this.toolStripMenuItem2,
            this.miDirSyncPlan,
            this.miDirSyncPlanCustom,
            this.miDebugShowFolderContent});
            this.cmsDir.Name = "cmsDir";
            this.cmsDir.Size = new Size(260, 336);
            this.cmsDir.Opening += new CancelEventHandler(this.cmsDir_Opening);
            // 
            // miDirOpen
            // 
            this.miDirOpen.Image = Properties.Resources.Open32;
            this.miDirOpen.Name = "miDirOpen";
            this.miDirOpen.Size = new Size(259, 22);
            this.miDirOpen.Text = "Open";
            this.miDirOpen.Click += new EventHandler(this.miDirOpen_Click);
            // 
            // miDirInfo
            // 
            this.miDirInfo.Image = Properties.Resources.FileInfo32;
            this.miDirInfo.Name = "miDirInfo";
            this.miDirInfo.Size = new Size(259, 22);
            this.miDirInfo.Text = "Info";
            this.miDirInfo.Click += new EventHandler(this.miDirInfo_Click);
            // 
            // miDirProperties
            // 
            this.miDirProperties.Name = "miDirProperties";
            this.miDirProperties.Size = new Size(259, 22);
            this.miDirProperties.Text = "Properties";
            this.miDirProperties.Click += new EventHandler(this.miDirProperties_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(256, 6);
            // 
            // miDirNewFolder
            // 
            this.miDirNewFolder.Image = Properties.Resources.FolderAdd32;
            this.miDirNewFolder.Name = "miDirNewFolder";
            this.miDirNewFolder.Size = new Size(259, 22);
            this.miDirNewFolder.Text = "New Folder";
            this.miDirNewFolder.Click += new EventHandler(this.miDirNewFolder_Click);
            // 
            // miDirCut
            // 
            this.miDirCut.Image = Properties.Resources.Cut16;
            this.miDirCut.Name = "miDirCut";
            this.miDirCut.Size = new Size(259, 22);
            this.miDirCut.Text = "Cut";
            this.miDirCut.Click += new EventHandler(this.miDirCut_Click);
            // 
            // miDirCopy
            // 
            this.miDirCopy.Image = Properties.Resources.Copy16;
            this.miDirCopy.Name = "miDirCopy";
            this.miDirCopy.Size = new Size(259, 22);
            this.miDirCopy.Text = "Copy";
            this.miDirCopy.Click += new EventHandler(this.miDirCopy_Click);
            // 
            // miDirPaste
            // 
            this.miDirPaste.Image = Properties.Resources.Paste16;
            this.miDirPaste.Name = "miDirPaste";
            this.miDirPaste.Size = new Size(259, 22);
            this.miDirPaste.Text = "Paste";
            this.miDirPaste.Click += new EventHandler(this.miDirPaste_Click);
            // 
            // miDirDelete
            // 
            this.miDirDelete.Image = Properties.Resources.Delete16;
            this.miDirDelete.Name = "miDirDelete";
            this.miDirDelete.Size = new Size(259, 22);
            this.miDirDelete.Text = "Delete";
            this.miDirDelete.Click += new EventHandler(this.miDirDelete_Click);
            // 
            // miDirRename
            // 
            this.miDirRename.Image = Properties.Resources.Rename32;
            this.miDirRename.Name = "miDirRename";
            this.miDirRename.Size = new Size(259, 22);
            this.miDirRename.Text = "Rename";
            this.miDirRename.Click += new EventHandler(this.miDirRename_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new Size(256, 6);
            // 
            // miDirSpecialAttention
            // 
            this.miDirSpecialAttention.Image = Properties.Resources.Exclaim16;
            this.miDirSpecialAttention.Name = "miDirSpecialAttention";
            this.miDirSpecialAttention.Size = new Size(259, 22);
            this.miDirSpecialAttention.Text = "Flag for Special Attention";
            this.miDirSpecialAttention.Click += new EventHandler(this.miDirSpecialAttention_Click);
            // 
            // miDirDiv2
            // 
            this.miDirDiv2.Name = "miDirDiv2";
            this.miDirDiv2.Size = new Size(256, 6);
            // 
            // miDirCache
            // 
            this.miDirCache.Image = Properties.Resources.Ram16;
            this.miDirCache.Name = "miDirCache";
            this.miDirCache.Size = new Size(259, 22);
            this.miDirCache.Text = "Cache All Subfolders";
            this.miDirCache.Click += new EventHandler(this.miDirCache_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(256, 6);
            // 
            // miDirSyncPlan
            // 
            this.miDirSyncPlan.Image = Properties.Resources.SyncPlan16;
            this.miDirSyncPlan.Name = "miDirSyncPlan";
            this.miDirSyncPlan.Size = new Size(259, 22);
            this.miDirSyncPlan.Text = "Sync Plan";
            this.miDirSyncPlan.Click += new EventHandler(this.miDirSyncPlan_Click);
            // 
            // miDirSyncPlanCustom
            // 
            this.miDirSyncPlanCustom.Image = Properties.Resources.SyncPlan16;
            this.miDirSyncPlanCustom.Name = "miDirSyncPlanCustom";
            this.miDirSyncPlanCustom.Size = new Size(259, 22);
            this.miDirSyncPlanCustom.Text = "Sync Plan (Custom)";
            this.miDirSyncPlanCustom.Click += new EventHandler(this.miDirSyncPlanCustom_Click);
            // 
            // miDebugShowFolderContent
            // 
            this.miDebugShowFolderContent.Name = "miDebugShowFolderContent";
            this.miDebugShowFolderContent.Size = new Size(259, 22);
            this.miDebugShowFolderContent.Text = "Show Folder Content";
            this.miDebugShowFolderContent.Visible = false;
            this.miDebugShowFolderContent.Click += new EventHandler(this.miDebugShowFolderContent_Click);
            // 
            // vtFiles
            // 
            this.vtFiles.AllowDrop = true;
            this.vtFiles.Columns.Add(this.tcFileChecked);
            this.vtFiles.Columns.Add(this.tcName);
            this.vtFiles.Columns.Add(this.tcExt);
            this.vtFiles.Columns.Add(this.tcLeftModified);
            this.vtFiles.Columns.Add(this.tcModifiedSign);
            this.vtFiles.Columns.Add(this.tcRightModified);
            this.vtFiles.Columns.Add(this.tcLeftSize);
            this.vtFiles.Columns.Add(this.tcSizeSign);
            this.vtFiles.Columns.Add(this.tcRightSize);
            this.vtFiles.ContextMenuStrip = this.cmsFile;
            this.vtFiles.Dock = DockStyle.Fill;
            this.vtFiles.Editors.Add(this.ceFileCheckBox);
            this.vtFiles.ExplorerForm = null;
            this.vtFiles.Location = new Point(0, 0);
            this.vtFiles.Name = "vtFiles";
            this.vtFiles.PrefixColumn = this.tcFileChecked;
            this.vtFiles.PrimarySide = Side.Both;
            this.vtFiles.SaveColumnDetails = true;
            this.vtFiles.ShowRootRow = false;
            this.vtFiles.Size = new Size(480, 266);
            this.vtFiles.SortColumn = this.tcName;
            this.vtFiles.StyleTemplate = StyleTemplate.Vista;
            this.vtFiles.SuppressBindingExceptions = false;
            this.vtFiles.TabIndex = 4;
            this.vtFiles.DeleteItem += new EventHandler(this.vtFiles_DeleteItem);
            this.vtFiles.IncrementalSearch += new AdvancedVirtualTree.IncrementalSearchEventHandler(this.vtFiles_IncrementalSearch);
            this.vtFiles.GetRowData += new GetRowDataHandler(this.vtFiles_GetRowData);
            this.vtFiles.GetCellData += new GetCellDataHandler(this.vtFiles_GetCellData);
            this.vtFiles.GetChildren += new GetChildrenHandler(this.vtFiles_GetChildren);
            this.vtFiles.SortColumnChanged += new EventHandler(this.vtFiles_SortColumnChanged);
            this.vtFiles.SelectionChanged += new EventHandler(this.vtFiles_SelectionChanged);
            this.vtFiles.CellDoubleClick += new EventHandler(this.vtFiles_CellDoubleClick);
            this.vtFiles.Enter += new EventHandler(this.vtFiles_Enter);
            this.vtFiles.KeyDown += new KeyEventHandler(this.vtFiles_KeyDown);
            // 
            // tcFileChecked
            // 
            this.tcFileChecked.Caption = null;
            this.tcFileChecked.CellEditor = this.ceFileCheckBox;
            this.tcFileChecked.Movable = false;
            this.tcFileChecked.Name = "tcFileChecked";
            this.tcFileChecked.Sortable = false;
            this.tcFileChecked.Width = 16;
            // 
            // ceFileCheckBox
            // 
            this.ceFileCheckBox.Control = this.fileCheckBox2;
            this.ceFileCheckBox.DisplayMode = CellEditorDisplayMode.Always;
            this.ceFileCheckBox.UpdateValueEventName = "Click";
            this.ceFileCheckBox.UseCellHeight = false;
            this.ceFileCheckBox.UseCellWidth = false;
            this.ceFileCheckBox.InitializeControl += new CellEditorInitializeHandler(this.ceFileCheckBox_InitializeControl);
            this.ceFileCheckBox.SetControlValue += new CellEditorSetValueHandler(this.ceFileCheckBox_SetControlValue);
            this.ceFileCheckBox.GetControlValue += new CellEditorGetValueHandler(this.ceFileCheckBox_GetControlValue);
            // 
            // fileCheckBox2
            // 
            this.fileCheckBox2.Location = new Point(0, 0);
            this.fileCheckBox2.Name = "fileCheckBox2";
            this.fileCheckBox2.Size = new Size(13, 13);
            this.fileCheckBox2.TabIndex = 0;
            // 
            // tcName
            // 
            this.tcName.Caption = "Name";
            this.tcName.HeaderStyle.BorderWidth = 1;
            this.tcName.HeaderStyle.HorzAlignment = StringAlignment.Near;
            this.tcName.Movable = false;
            this.tcName.Name = "tcName";
            this.tcName.Width = 200;
            // 
            // tcExt
            // 
            this.tcExt.Caption = "Ext";
            this.tcExt.HeaderStyle.HorzAlignment = StringAlignment.Near;
            this.tcExt.Movable = false;
            this.tcExt.Name = "tcExt";
            this.tcExt.Width = 50;
            // 
            // tcLeftModified
            // 
            this.tcLeftModified.Caption = "Left Modified";
            this.tcLeftModified.HeaderStyle.HorzAlignment = StringAlignment.Near;
            this.tcLeftModified.Movable = false;
            this.tcLeftModified.Name = "tcLeftModified";
            this.tcLeftModified.Width = 120;
            // 
            // tcModifiedSign
            // 
            this.tcModifiedSign.Caption = "<>";
            this.tcModifiedSign.CellStyle.HorzAlignment = StringAlignment.Center;
            this.tcModifiedSign.HeaderStyle.HorzAlignment = StringAlignment.Center;
            this.tcModifiedSign.Movable = false;
            this.tcModifiedSign.Name = "tcModifiedSign";
            this.tcModifiedSign.Width = 20;
            // 
            // tcRightModified
            // 
            this.tcRightModified.Caption = "Right Modified";
            this.tcRightModified.HeaderStyle.HorzAlignment = StringAlignment.Near;
            this.tcRightModified.Movable = false;
            this.tcRightModified.Name = "tcRightModified";
            this.tcRightModified.Width = 120;
            // 
            // tcLeftSize
            // 
            this.tcLeftSize.Caption = "Left Size";
            this.tcLeftSize.CellStyle.HorzAlignment = StringAlignment.Far;
            this.tcLeftSize.HeaderStyle.HorzAlignment = StringAlignment.Far;
            this.tcLeftSize.Movable = false;
            this.tcLeftSize.Name = "tcLeftSize";
            // 
            // tcSizeSign
            // 
            this.tcSizeSign.Caption = "<>";
            this.tcSizeSign.CellStyle.HorzAlignment = StringAlignment.Center;
            this.tcSizeSign.HeaderStyle.HorzAlignment = StringAlignment.Center;
            this.tcSizeSign.Movable = false;
            this.tcSizeSign.Name = "tcSizeSign";
            this.tcSizeSign.Width = 20;
            // 
            // tcRightSize
            // 
            this.tcRightSize.Caption = "Right Size";
            this.tcRightSize.CellStyle.HorzAlignment = StringAlignment.Far;
            this.tcRightSize.HeaderStyle.HorzAlignment = StringAlignment.Far;
            this.tcRightSize.Movable = false;
            this.tcRightSize.Name = "tcRightSize";
            // 
            // cmsFile
            // 
            this.cmsFile.Items.AddRange(new ToolStripItem[] {
            this.miFileOpen,
            this.miFileInfo,
            this.miFileProperties,
            this.miFileDiff,
            this.toolStripSeparator1,
            this.miFileNewFolder,
            this.miFileCut,
            this.miFileCopy,
            this.miFilePaste,
            this.miFileDelete,
            this.miFileRename,
            this.toolStripMenuItem4,
            this.miFileSpecialAttention,
            this.miFileDiv2,
            this.miFileCache,
            this.toolStripMenuItem3,
            this.miViewArchive,
            this.toolStripSeparator2,
            this.miFileSyncPlan,
            this.miFileSyncPlanCustom});
            this.cmsFile.Name = "cmsDir";
            this.cmsFile.Size = new Size(260, 386);
            this.cmsFile.Opening += new CancelEventHandler(this.cmsFile_Opening);
            // 
            // miFileOpen
            // 
            this.miFileOpen.DropDownItems.AddRange(new ToolStripItem[] {
            this.miFileOpenApp,
            this.miFileOpenText});
            this.miFileOpen.Image = Properties.Resources.Open32;
            this.miFileOpen.Name = "miFileOpen";
            this.miFileOpen.Size = new Size(259, 22);
            this.miFileOpen.Text = "Open";
            this.miFileOpen.Click += new EventHandler(this.miFileOpen_Click);
            // 
            // miFileOpenApp
            // 
            this.miFileOpenApp.Image = Properties.Resources.Open32;
            this.miFileOpenApp.Name = "miFileOpenApp";
            this.miFileOpenApp.Size = new Size(210, 22);
            this.miFileOpenApp.Text = "Open with Application";
            this.miFileOpenApp.Click += new EventHandler(this.miFileOpenApp_Click);
            // 
            // miFileOpenText
            // 
            this.miFileOpenText.Image = Properties.Resources.Open32;
            this.miFileOpenText.Name = "miFileOpenText";
            this.miFileOpenText.Size = new Size(210, 22);
            this.miFileOpenText.Text = "Open with Text Editor";
            this.miFileOpenText.Click += new EventHandler(this.miFileOpenText_Click);
            // 
            // miFileInfo
            // 
            this.miFileInfo.Image = Properties.Resources.FileInfo32;
            this.miFileInfo.Name = "miFileInfo";
            this.miFileInfo.Size = new Size(259, 22);
            this.miFileInfo.Text = "Info";
            this.miFileInfo.Click += new EventHandler(this.miFileInfo_Click);
            // 
            // miFileProperties
            // 
            this.miFileProperties.Name = "miFileProperties";
            this.miFileProperties.Size = new Size(259, 22);
            this.miFileProperties.Text = "Properties";
            this.miFileProperties.Click += new EventHandler(this.miFileProperties_Click);
            // 
            // miFileDiff
            // 
            this.miFileDiff.Image = Properties.Resources.TORTALIXDiff32;
            this.miFileDiff.Name = "miFileDiff";
            this.miFileDiff.Size = new Size(259, 22);
            this.miFileDiff.Text = "Compare Files";
            this.miFileDiff.Click += new EventHandler(this.miFileDiff_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(256, 6);
            // 
            // miFileNewFolder
            // 
            this.miFileNewFolder.Image = Properties.Resources.FolderAdd32;
            this.miFileNewFolder.Name = "miFileNewFolder";
            this.miFileNewFolder.Size = new Size(259, 22);
            this.miFileNewFolder.Text = "New Folder";
            this.miFileNewFolder.Click += new EventHandler(this.miFileNewFolder_Click);
            // 
            // miFileCut
            // 
            this.miFileCut.Image = Properties.Resources.Cut16;
            this.miFileCut.Name = "miFileCut";
            this.miFileCut.Size = new Size(259, 22);
            this.miFileCut.Text = "Cut";
            this.miFileCut.Click += new EventHandler(this.miFileCut_Click);
            // 
            // miFileCopy
            // 
            this.miFileCopy.Image = Properties.Resources.Copy16;
            this.miFileCopy.Name = "miFileCopy";
            this.miFileCopy.Size = new Size(259, 22);
            this.miFileCopy.Text = "Copy";
            this.miFileCopy.Click += new EventHandler(this.miFileCopy_Click);
            // 
            // miFilePaste
            // 
            this.miFilePaste.Image = Properties.Resources.Paste16;
            this.miFilePaste.Name = "miFilePaste";
            this.miFilePaste.Size = new Size(259, 22);
            this.miFilePaste.Text = "Paste";
            this.miFilePaste.Click += new EventHandler(this.miFilePaste_Click);
            // 
            // miFileDelete
            // 
            this.miFileDelete.Image = Properties.Resources.Delete16;
            this.miFileDelete.Name = "miFileDelete";
            this.miFileDelete.Size = new Size(259, 22);
            this.miFileDelete.Text = "Delete";
            this.miFileDelete.Click += new EventHandler(this.miFileDelete_Click);
            // 
            // miFileRename
            // 
            this.miFileRename.Image = Properties.Resources.Rename32;
            this.miFileRename.Name = "miFileRename";
            this.miFileRename.Size = new Size(259, 22);
            this.miFileRename.Text = "Rename";
            this.miFileRename.Click += new EventHandler(this.miFileRename_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new Size(256, 6);
            // 
            // miFileSpecialAttention
            // 
            this.miFileSpecialAttention.Image = Properties.Resources.Exclaim16;
            this.miFileSpecialAttention.Name = "miFileSpecialAttention";
            this.miFileSpecialAttention.Size = new Size(259, 22);
            this.miFileSpecialAttention.Text = "Flag for Special Attention";
            this.miFileSpecialAttention.Click += new EventHandler(this.miFileSpecialAttention_Click);
            // 
            // miFileDiv2
            // 
            this.miFileDiv2.Name = "miFileDiv2";
            this.miFileDiv2.Size = new Size(256, 6);
            // 
            // miFileCache
            // 
            this.miFileCache.Image = Properties.Resources.Ram16;
            this.miFileCache.Name = "miFileCache";
            this.miFileCache.Size = new Size(259, 22);
            this.miFileCache.Text = "Cache All Subfolders";
            this.miFileCache.Click += new EventHandler(this.miFileCache_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new Size(256, 6);
            // 
            // miViewArchive
            // 
            this.miViewArchive.Image = Properties.Resources.ViewArchive16;
            this.miViewArchive.Name = "miViewArchive";
            this.miViewArchive.Size = new Size(259, 22);
            this.miViewArchive.Text = "View Archive";
            this.miViewArchive.Click += new EventHandler(this.miViewArchive_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(256, 6);
            // 
            // miFileSyncPlan
            // 
            this.miFileSyncPlan.Image = Properties.Resources.SyncPlan16;
            this.miFileSyncPlan.Name = "miFileSyncPlan";
            this.miFileSyncPlan.Size = new Size(259, 22);
            this.miFileSyncPlan.Text = "Sync Plan";
            this.miFileSyncPlan.Click += new EventHandler(this.miFileSyncPlan_Click);
            // 
            // miFileSyncPlanCustom
            // 
            this.miFileSyncPlanCustom.Image = Properties.Resources.SyncPlan16;
            this.miFileSyncPlanCustom.Name = "miFileSyncPlanCustom";
            this.miFileSyncPlanCustom.Size = new Size(259, 22);
            this.miFileSyncPlanCustom.Text = "Sync Plan (Custom)";
            this.miFileSyncPlanCustom.Click += new EventHandler(this.miFileSyncPlanCustom_Click);
            // 
            // cmbPairs
            // 
            this.cmbPairs.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.cmbPairs.CustomSyncLogic = null;
            this.cmbPairs.DrawMode = DrawMode.OwnerDrawFixed;
            this.cmbPairs.DropDownHeight = 500;
            this.cmbPairs.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPairs.IntegralHeight = false;
            this.cmbPairs.ItemHeight = 48;
            this.cmbPairs.Location = new Point(4, 35);
            this.cmbPairs.Name = "cmbPairs";
            this.cmbPairs.SelectedSyncPair = null;
            this.cmbPairs.Size = new Size(734, 54);
            this.cmbPairs.SyncPairs = null;
            this.cmbPairs.SyncRunPairs = null;
            this.cmbPairs.TabIndex = 5;
            this.cmbPairs.SelectedIndexChanged += new EventHandler(this.cmbPairs_SelectedIndexChanged);
            // 
            // splitMain
            // 
            this.splitMain.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.splitMain.Location = new Point(4, 95);
            this.splitMain.Name = "splitMain";
            // 
            // splitMain.Panel1
            // 
            this.splitMain.Panel1.Controls.Add(this.vtDirs);
            // 
            // splitMain.Panel2
            // 
            this.splitMain.Panel2.Controls.Add(this.vtFiles);
            this.splitMain.Size = new Size(734, 266);
            this.splitMain.SplitterDistance = 250;
            this.splitMain.TabIndex = 6;
            // 
            // labDesc
            // 
            this.labDesc.AutoSize = true;
            this.labDesc.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labDesc.ForeColor = SystemColors.WindowText;
            this.labDesc.Location = new Point(76, 9);
            this.labDesc.Name = "labDesc";
            this.labDesc.Size = new Size(402, 16);
            this.labDesc.TabIndex = 11;
            this.labDesc.Text = "Browse and manage the folders of a sync pair side by side.";
            // 
            // lnkQuickStartGuide
            // 
            this.lnkQuickStartGuide.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.lnkQuickStartGuide.AutoSize = true;
            this.lnkQuickStartGuide.Location = new Point(651, 12);
            this.lnkQuickStartGuide.Name = "lnkQuickStartGuide";
            this.lnkQuickStartGuide.Size = new Size(87, 13);
            this.lnkQuickStartGuide.TabIndex = 22;
            this.lnkQuickStartGuide.TabStop = true;
            this.lnkQuickStartGuide.Text = "Quick Start Guide";
            this.lnkQuickStartGuide.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkQuickStartGuide_LinkClicked);
            // 
            // ExplorerForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(742, 366);
            this.Controls.Add(this.lnkQuickStartGuide);
            this.Controls.Add(this.labDesc);
            this.Controls.Add(this.splitMain);
            this.Controls.Add(this.cmbPairs);
            this.Controls.Add(this.labExplorer);
            this.Location = new Point(0, 0);
            this.Name = "ExplorerForm";
            this.Text = "ExplorerForm";
            ((ISupportInitialize)(this.vtDirs)).EndInit();
            this.cmsDir.ResumeLayout(false);
            ((ISupportInitialize)(this.vtFiles)).EndInit();
            this.cmsFile.ResumeLayout(false);
            this.splitMain.Panel1.ResumeLayout(false);
            this.splitMain.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitMain)).EndInit();
            this.splitMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
