using TORTALIX.General;
using LorneTor;
using System.Collections.Generic;

namespace TorteNor
{
    /// <summary>
    /// Merged folder tree of both locations; only the root holds the settings.
    /// </summary>
    public class DualDirTree : DualFileSystemTree
    {
        public DualDirTree(DualFileSystemTreeNodeInfo RootDir) : base(RootDir)
        { }

        /// <summary>
        /// The root of a pair's folders; its settings give the file systems that are read.
        /// </summary>
        public DualDirTree(SyncPair SyncPair) : this(SyncPair.RootDualFileSystemTreeNodeInfo)
        {
            _Settings = new DualDirTreeSettings();
            _Settings.SyncPair = SyncPair;
            _Settings.LeftFileSystem = SyncPair.LeftSyncLocation.FileSystem;
            _Settings.RightFileSystem = SyncPair.RightSyncLocation.FileSystem;
        }

        /// <summary>
        /// Children are created as DualDirTree so the cast of Root in ReadDirectoryItems holds.
        /// </summary>
        protected override Tree<DualFileSystemTreeNodeInfo> CreateNewChild(DualFileSystemTreeNodeInfo Value)
        {
            return new DualDirTree(Value);
        }

        private DualDirTreeSettings _Settings;
        public DualDirTreeSettings Settings
        {
            get { return _Settings; }
        }

        protected override bool ReadDirectoryItems(string LeftPath, string RightPath, List<DualDirectoryListItem> Items)
        {
            // Settings are always read from the root, since child nodes never get their own.
            DualDirTreeSettings Settings = ((DualDirTree)Root).Settings;
            // Returning false when either file system is missing leaves Items unfilled.
            if (Settings.LeftFileSystem == null)
                return false;
            if (Settings.RightFileSystem == null)
                return false;

            List<DirectoryListItem> leftDirs = new List<DirectoryListItem>();
            List<DirectoryListItem> rightDirs = new List<DirectoryListItem>();

            AppStatus.BusyOn("Reading Directory at " + LeftPath);
            try
            {
                //Load the directoies at the left sync location
                foreach (DirectoryListItem dir in Settings.LeftFileSystem.DirectoryGetSubDirs(LeftPath))
                    leftDirs.Add(dir);

                //Load the directories at the right
                AppStatus.Message = "Reading Directory at " + RightPath;
                foreach (DirectoryListItem dir in Settings.RightFileSystem.DirectoryGetSubDirs(RightPath))
                    rightDirs.Add(dir);

                //Load merged list
                AppStatus.Message = "Merging Directory Lists...";
                // Folders are merged through the pair's transforms, so names that differ on each
                // side can end up on one row.
                foreach (DualDirectoryListItem dir in DualDirectoryListItem.TransformMerge(leftDirs, rightDirs, Settings.SyncPair.SyncTransforms))
                    Items.Add(dir);
            }
            finally
            {
                // BusyOff runs in finally so a failed read still ends the busy state.
                AppStatus.BusyOff();
            }

            return true;
        }

        public class DualDirTreeSettings
        {
            private SyncPair _SyncPair;
            public SyncPair SyncPair
            {
                get { return _SyncPair; }
                set { _SyncPair = value; }
            }
            
            private GenericFileSystem _LeftFileSystem;
            public GenericFileSystem LeftFileSystem
            {
                get { return _LeftFileSystem; }
                set { _LeftFileSystem = value; }
            }
            
            private GenericFileSystem _RightFileSystem;
            public GenericFileSystem RightFileSystem
            {
                get { return _RightFileSystem; }
                set { _RightFileSystem = value; }
            }
        }
    }
}
