/*
 * Pairs a directory listing item with its snapshot state, the time that state was recorded and a
 * sync-action flag. All four are read and written through plain properties.
 */
using System;
using TORTALIX.General;

namespace LorneTor
{
    public class FileSystemSnapshotFile
    {
        #region "Private Member Variables"
        private DirectoryListItem _DirItem;
        private FileSystemSnapshotFileState _State;
        private DateTime _LastUpdated;
        private bool _SyncAction;
        #endregion

        #region "Constructors"
        /// <summary>
        /// LastUpdated takes the current local time, State keeps its enum default and SyncAction is
        /// false.
        /// </summary>
        public FileSystemSnapshotFile(DirectoryListItem DirItem)
        {
            _DirItem = DirItem;
            _LastUpdated = DateTime.Now;
        }

        public FileSystemSnapshotFile(DirectoryListItem DirItem, FileSystemSnapshotFileState State)
        {
            _DirItem = DirItem;
            _State = State;
            _LastUpdated = DateTime.Now;
        }

        /// <summary>
        /// Sets every field from the arguments, and takes no time from the clock.
        /// </summary>
        public FileSystemSnapshotFile(DirectoryListItem DirItem, FileSystemSnapshotFileState State, DateTime LastUpdated, bool SyncAction)
        {
            _DirItem = DirItem;
            _State = State;
            _LastUpdated = LastUpdated;
            _SyncAction = SyncAction;
        }

        /// <summary>
        /// Takes the time from the caller, while State stays at its enum default.
        /// </summary>
        public FileSystemSnapshotFile(DirectoryListItem DirItem, DateTime LastUpdated)
        {
            _DirItem = DirItem;
            _LastUpdated = LastUpdated;
        }
        #endregion

        #region "Public Properties"
        public DirectoryListItem DirItem
        {
            get { return _DirItem; }
            set { _DirItem = value; }
        }

        public FileSystemSnapshotFileState State
        {
            get { return _State; }
            set { _State = value; }
        }

        public DateTime LastUpdated
        {
            get { return _LastUpdated; }
            set { _LastUpdated = value; }
        }

        public bool SyncAction
        {
            get { return _SyncAction; }
            set { _SyncAction = value; }
        }

        #endregion

        public override string ToString()
        {
            // DirItem must be non-null here, or the call throws.
            return DirItem.ToString() + " State=" + State.ToString();
        }
    }
}
