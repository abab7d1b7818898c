/*
 * Keeps one sync project per process in static state, along with the files stored beside it: the
 * project file, a volatile-info file, a lock file, a snapshot database with an optional working
 * copy, and a zipped run history. OpenProject loads the project, then takes the lock, loads the
 * volatile info, opens the snapshot and loads the history, in that order. CloseProject saves the
 * volatile info, closes the snapshot, drops any working copy and temp files, and releases the
 * lock. Until the project has a file name, the snapshot and history paths are temp files, and
 * SaveProjectAs copies them beside the new name. StartWithWorkingSnapshot, SaveWorkingSnapshot and
 * FinishWithWorkingSnapshot switch the open snapshot between the main database and a copy of it.
 */
using TORTALIX.General;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LorneTor
{
    public static class SyncProjectStore
    {
        /// <summary>
        /// The extension of a project file; the files kept beside it are named in the methods below.
        /// </summary>
        public const string ProjectFileExt = ".tortenor";

        /// <summary>
        /// Null until NewProject or OpenProject assigns it, so Project returns null until then.
        /// Changed reads it without a null check and needs one of those calls first.
        /// </summary>
        private static SettingsStore<SyncProject> _ProjectStore = null;
        public static SyncProject Project => _ProjectStore != null ? _ProjectStore.Settings : null;

        /// <summary>
        /// Held open with FileShare.None for as long as the project is open. The name is kept so
        /// UnlockProjectFile can delete the file after closing the stream, and so FilesInUse can
        /// report it.
        /// </summary>
        private static FileStream _ProjectLock;
        private static string _ProjectLockFileName;

        public static string ProjectFileName
        {
            get => _ProjectFileName;
            set => _ProjectFileName = value;
        }
        /// <summary>
        /// An empty string marks a project that has never been saved. HaveNewProject tests for it,
        /// and while it is empty the snapshot and history name properties hand out temp files.
        /// </summary>
        private static string _ProjectFileName = string.Empty;

        public static bool HaveNewProject => ProjectFileName == string.Empty;

        public static bool Changed => _ProjectStore.Changed;

        /// <summary>
        /// Only replaces the store with a default project and clears the name, so HaveNewProject
        /// becomes true. It does not close a snapshot, delete temp files or release the lock.
        /// </summary>
        public static void NewProject()
        {
            _ProjectStore = new SettingsStore<SyncProject>();
            ProjectFileName = string.Empty;
        }

        public static bool OpenProject(string FileName, string Password = null)
        {
            // Cleared first so that the snapshot opened below is the main database and not a
            // working copy.
            UsingWorkingSnapshot = false;

            try
            {
                // An encrypted file with no password fails here, before any store is built. The
                // catch below wraps this the same as any other load error.
                if (string.IsNullOrEmpty(Password) && EncryptFile.IsEncryptedFile(FileName))
                    throw new Exception("Sync project is encrypted and cannot be opened without a password");

                _ProjectStore = new SettingsStore<SyncProject>(FileName);
                _ProjectStore.EncryptionPassword = Password;
                _ProjectStore.Load();
                Logging.WriteLine("Loaded project \"" + FileName + "\"");
                // Set before locking and loading the rest because the volatile, lock, snapshot and
                // history paths all derive from it. While it is empty, the snapshot and history
                // properties would return temp files instead.
                ProjectFileName = FileName;

                // A false result means the lock file could not be created. The loaded project and
                // its name stay in place and no exception is thrown.
                if (!TryLockProjectFile(FileName))
                {
                    Logging.WriteLine("Failed to lock project \"" + FileName + "\"");
                    return false;
                }
                LoadProjectVolatile();

                if (UsingSnapshot)
                    Project.FileSystemSnapshotOpen(ProjectFileSystemSnapshotFileName);

                LoadProjectSyncHistory();

            }
            catch (Exception e)
            {
                // Releases any lock already taken and leaves a fresh default project, so Project
                // is not null after a failed open.
                UnlockProjectFile();
                _ProjectStore = null;
                NewProject();
                throw new Exception("Failed to open project \"" + FileName + "\"", e);
            }

            ProjectFileName = FileName;
            return true;
        }

        /// <summary>
        /// Loads into the existing VolatileInfo object, because Settings is assigned before Load.
        /// It uses the project's own Password, and the path is derived from ProjectFileName with
        /// the "ajcsv" extension argument.
        /// </summary>
        public static void LoadProjectVolatile()
        {
            SettingsStore<SyncProjectVolatile> vStore = new SettingsStore<SyncProjectVolatile>();
            vStore.EncryptionPassword = Project.Password;
            vStore.FileName = FileTools.FileNameChangeExt(ProjectFileName, "ajcsv");
            vStore.Settings = Project.VolatileInfo;
            vStore.Load(true, true);
            Logging.WriteLine("Loaded project volatile info \"" + vStore.FileName + "\"");
        }

        public static void SaveProject()
        {
            // Takes the password from the project each time, so a password changed in the project
            // applies from this save on.
            _ProjectStore.EncryptionPassword = Project.Password;
            _ProjectStore.FileName = ProjectFileName;
            _ProjectStore.Save();
            Logging.WriteLine("Saved project \"" + _ProjectStore.FileName + "\"");
            SaveProjectVolatile();
            // Runs after both files are written, so a save that throws earlier leaves RemovedIds
            // unprocessed.
            RemoveSnapshotsForDeletedPairs();
        }

        public static void SaveProjectVolatile()
        {
            // With no sync pairs nothing is written, and any existing volatile file is left
            // untouched.
            if (Project.SyncPairs.Count == 0)
                return;//Dont save if not used

            SettingsStore<SyncProjectVolatile> vStore = new SettingsStore<SyncProjectVolatile>();
            vStore.EncryptionPassword = Project.Password;
            vStore.FileName = FileTools.FileNameChangeExt(ProjectFileName, "ajcsv");
            vStore.Settings = Project.VolatileInfo;
            vStore.Save();
            Logging.WriteLine("Saved project volatile info \"" + vStore.FileName + "\"");
        }

        /// <summary>
        /// If SaveProject throws, the old name is restored and the exception is rethrown. On
        /// success the name is no longer empty, so the snapshot and history properties now point
        /// beside the new file. Temp files created while the project was unnamed are then copied
        /// there and deleted.
        /// </summary>
        public static void SaveProjectAs(string FileName)
        {
            string vOldName = ProjectFileName;
            ProjectFileName = FileName;
            // Set before SaveProject so the new Id is written into the new file. It is not
            // restored if the save fails.
            Project.Id = Guid.NewGuid();//assign as a new project

            try
            {
                SaveProject();
            }
            catch
            {
                ProjectFileName = vOldName;
                throw;
            }

            if (UsingSnapshot)
            {
                // The database is closed before any copy and reopened afterwards from the path
                // that now derives from the new name.
                Project.FileSystemSnapshot.Close();
                if (_TempFileSystemSnapshotFileName != string.Empty)
                {
                    FileTools.CopyFile(_TempFileSystemSnapshotFileName, ProjectFileSystemSnapshotFileName, true);
                    DeleteTempFileSystemSnapshotFile();
                }

                if (UsingWorkingSnapshot && _TempFileSystemSnapshotFileNameWorking != string.Empty)
                {
                    FileTools.CopyFile(_TempFileSystemSnapshotFileNameWorking, ProjectFileSystemSnapshotFileNameWorking, true);
                    DeleteTempFileSystemSnapshotFileWorking();
                }

                if (UsingWorkingSnapshot)
                    Project.FileSystemSnapshotOpen(ProjectFileSystemSnapshotFileNameWorking);
                else
                    Project.FileSystemSnapshotOpen(ProjectFileSystemSnapshotFileName);
            }

            if (_TempSyncHistoryFileName != string.Empty)
            {
                FileTools.CopyFile(_TempSyncHistoryFileName, ProjectSyncHistoryFileName, true);
                DeleteTempSyncHistoryFile();
            }

            // TryLockProjectFile first releases the old lock, then locks the new name. This throws
            // if the lock cannot be taken.
            LockProjectFile(ProjectFileName);
        }

        /// <summary>
        /// The project object stays loaded after this, so Project remains non-null; only the name
        /// is cleared.
        /// </summary>
        public static void CloseProject()
        {
            if (Project == null)
                return;

            // Volatile info is written only for a project that has a file to sit beside.
            if (!string.IsNullOrEmpty(ProjectFileName))
                SaveProjectVolatile();

            if (UsingSnapshot)
            {
                Project.FileSystemSnapshot.Close();

                if (UsingWorkingSnapshot)
                {
                    // The working copy is discarded without being copied back; only
                    // SaveWorkingSnapshot writes it into the main file.
                    FileTools.DeleteFile(ProjectFileSystemSnapshotFileNameWorking, true);
                    UsingWorkingSnapshot = false;
                }
            }

            DeleteTempFiles();
            UnlockProjectFile();
            ProjectFileName = string.Empty;
        }

        /// <summary>
        /// Creating the ".ajcslk" file with FileShare.None fails while another handle holds it
        /// open, and that failure is how a second opener is turned away. Any exception gives false
        /// with no stream kept.
        /// </summary>
        private static bool TryLockProjectFile(string FileName)
        {
            UnlockProjectFile();//if existing lock file then remove it before

            try
            {
                string vLockFile = FileTools.FileNameChangeExt(FileName, "ajcslk");
                _ProjectLock = FileTools.NewFileStream(vLockFile, FileMode.Create, FileAccess.Write, FileShare.None);
                _ProjectLockFileName = vLockFile;
            }
            catch
            {
                _ProjectLock = null;
                return false;
            }

            return true;
        }

        private static void LockProjectFile(string FileName)
        {
            if (!TryLockProjectFile(FileName))
                throw new Exception("Cannot create project lock file");
        }

        /// <summary>
        /// The stream is closed before the delete is attempted. Delete errors are swallowed, so the
        /// fields are cleared either way.
        /// </summary>
        private static void UnlockProjectFile()
        {
            if (_ProjectLock == null)
                return;

            _ProjectLock.Close();
            _ProjectLock = null;

            try
            {
                FileTools.DeleteFile(_ProjectLockFileName);
            }
            catch { }

            _ProjectLockFileName = null;
        }

        public static bool UsingSnapshot
        {
            get => _UsingSnapshot;
            set => _UsingSnapshot = value;
        }
        /// <summary>
        /// True by default: the snapshot database is used unless a caller turns it off.
        /// </summary>
        private static bool _UsingSnapshot = true;

        public static bool UsingWorkingSnapshot
        {
            get => _UsingWorkingSnapshot;
            set => _UsingWorkingSnapshot = value;
        }
        private static bool _UsingWorkingSnapshot = false;
        /// <summary>
        /// Empty means no temp file has been made. The name properties create these lazily while
        /// the project is unnamed, and the Delete methods clear them again.
        /// </summary>
        private static string _TempFileSystemSnapshotFileName = string.Empty;
        private static string _TempFileSystemSnapshotFileNameWorking = string.Empty;

        public static string MakeProjectFileSystemSnapshotFileName(string ProjectFileName)
        {
            return FileTools.FileNameChangeExt(ProjectFileName, "ajcssd");
        }

        /// <summary>
        /// For an unnamed project, the first read creates a temp file and later reads return that
        /// same file. For a saved project, the name is built from ProjectFileName with the "ajcssd"
        /// extension argument.
        /// </summary>
        public static string ProjectFileSystemSnapshotFileName
        {
            get
            {
                if (HaveNewProject)
                {
                    if (_TempFileSystemSnapshotFileName == string.Empty)
                        _TempFileSystemSnapshotFileName = FileTools.MakeTempFile();
                    return _TempFileSystemSnapshotFileName;
                }
                else
                    return MakeProjectFileSystemSnapshotFileName(ProjectFileName);
            }
        }

        /// <summary>
        /// For a saved project, the name is the project name without its extension plus "~.ajcssd",
        /// so it differs from the main snapshot name by the tilde.
        /// </summary>
        public static string ProjectFileSystemSnapshotFileNameWorking
        {
            get
            {
                if (HaveNewProject)
                {
                    if (_TempFileSystemSnapshotFileNameWorking == string.Empty)
                        _TempFileSystemSnapshotFileNameWorking = FileTools.MakeTempFile();
                    return _TempFileSystemSnapshotFileNameWorking;
                }
                else
                    return FileTools.GetFileNameNoExt(ProjectFileName) + "~.ajcssd";
            }
        }

        public static void DeleteTempFileSystemSnapshotFile()
        {
            if (_TempFileSystemSnapshotFileName == string.Empty)
                return;

            FileTools.DeleteFile(_TempFileSystemSnapshotFileName, true);
            _TempFileSystemSnapshotFileName = string.Empty;
        }

        public static void DeleteTempFileSystemSnapshotFileWorking()
        {
            if (_TempFileSystemSnapshotFileNameWorking == string.Empty)
                return;

            FileTools.DeleteFile(_TempFileSystemSnapshotFileNameWorking, true);
            _TempFileSystemSnapshotFileNameWorking = string.Empty;
        }



        private static string _TempSyncHistoryFileName = string.Empty;

        /// <summary>
        /// Same lazy temp-file scheme as the snapshot name, using the "ajcsl" extension for a saved
        /// project.
        /// </summary>
        public static string ProjectSyncHistoryFileName
        {
            get
            {
                if (HaveNewProject)
                {
                    if (_TempSyncHistoryFileName == string.Empty)
                        _TempSyncHistoryFileName = FileTools.MakeTempFile();
                    return _TempSyncHistoryFileName;
                }
                else
                    return FileTools.FileNameChangeExt(ProjectFileName, "ajcsl");
            }
        }

        public static void DeleteTempSyncHistoryFile()
        {
            if (_TempSyncHistoryFileName == string.Empty)
                return;

            FileTools.DeleteFile(_TempSyncHistoryFileName, true);
            _TempSyncHistoryFileName = string.Empty;
        }

        private static void DeleteTempFiles()
        {
            DeleteTempFileSystemSnapshotFile();
            DeleteTempFileSystemSnapshotFileWorking();
            DeleteTempSyncHistoryFile();
        }

        /// <summary>
        /// Each removed pair id owns two snapshots, one per value of the boolean passed to
        /// MakeSnapShotId, and both are deleted. If the snapshot is not connected, the method
        /// returns before RemovedIds is cleared, so the ids wait for a later save.
        /// </summary>
        private static void RemoveSnapshotsForDeletedPairs()
        {
            if (!UsingSnapshot)
                return;

            if (!Project.FileSystemSnapshot.Connected)
                return;


            if (Project.SyncPairs.RemovedIds.Count > 0)
            {
                //remove snapshots
                foreach (var vRemovedId in Project.SyncPairs.RemovedIds)
                {
                    Project.FileSystemSnapshot.DeleteSnapshot(SyncPair.MakeSnapShotId(vRemovedId, true));
                    Project.FileSystemSnapshot.DeleteSnapshot(SyncPair.MakeSnapShotId(vRemovedId, false));
                }

                // While a working copy is open, the main file gets the same deletions.
                // FinishWithWorkingSnapshot throws the working copy away, so deleting only there
                // would not last.
                if (UsingWorkingSnapshot)
                {
                    //Remove snapshots from real DB also
                    FileSystemSnapshot vFSS = new FileSystemSnapshot();
                    // Copied from the open snapshot before Open so that both instances use the
                    // same EmptyDatabaseName.
                    vFSS.EmptyDatabaseName = Project.FileSystemSnapshot.EmptyDatabaseName;
                    vFSS.Open(ProjectFileSystemSnapshotFileName);
                    foreach (var vRemovedId in Project.SyncPairs.RemovedIds)
                    {
                        vFSS.DeleteSnapshot(SyncPair.MakeSnapShotId(vRemovedId, true));
                        vFSS.DeleteSnapshot(SyncPair.MakeSnapShotId(vRemovedId, false));
                    }
                    vFSS.Close();
                }

                // Cleared only after both databases are updated, so the same ids are not processed
                // again.
                Project.SyncPairs.RemovedIds.Clear();
            }
        }

        /// <summary>
        /// The main database is closed and copied over any existing working file. The flag is set
        /// only after the copy succeeds, so a failed copy leaves the paths on the main file, though
        /// the snapshot remains closed.
        /// </summary>
        public static void StartWithWorkingSnapshot()
        {
            if (!UsingSnapshot)
                return;

            //Copy real project snapshot to a working copy
            Project.FileSystemSnapshot.Close();
            try
            {
                FileTools.CopyFile(ProjectFileSystemSnapshotFileName, ProjectFileSystemSnapshotFileNameWorking, true);
            }
            catch (Exception e)
            {
                throw new Exception("There was a problem copying the snapshot database file \"" + ProjectFileSystemSnapshotFileName + "\" to a working file \"" + ProjectFileSystemSnapshotFileNameWorking +
                    "\".  Please check the permissions on these files and that you have permission to create files in this folder.", e);
            }

            UsingWorkingSnapshot = true;

            //Open the working snapshot file
            try
            {
                Project.FileSystemSnapshotOpen(ProjectFileSystemSnapshotFileNameWorking);
            }
            catch (Exception e)
            {
                throw new Exception("There was a problem opening a working copy of the snapshot file \"" + ProjectFileSystemSnapshotFileNameWorking + "\"", e);
            }
        }

        /// <summary>
        /// Copies the working file into the main one and keeps working on the copy. It does not
        /// check UsingWorkingSnapshot, so StartWithWorkingSnapshot is expected to have run.
        /// </summary>
        public static void SaveWorkingSnapshot()
        {
            if (!UsingSnapshot)
                return;

            Project.FileSystemSnapshot.Close();
            FileTools.CopyFile(ProjectFileSystemSnapshotFileNameWorking, ProjectFileSystemSnapshotFileName, true);
            Project.FileSystemSnapshotOpen(ProjectFileSystemSnapshotFileNameWorking);
        }

        /// <summary>
        /// Clears the flag before deleting so later path lookups resolve to the main database.
        /// Delete errors are ignored so that the main file is still reopened. For an unnamed
        /// project, DeleteTempFileSystemSnapshotFileWorking also clears the temp name.
        /// </summary>
        public static void FinishWithWorkingSnapshot()
        {
            if (!UsingSnapshot)
                return;

            if (!UsingWorkingSnapshot)
                return;

            Project.FileSystemSnapshot.Close();
            UsingWorkingSnapshot = false;

            //delete the working file
            try
            {
                FileTools.DeleteFile(ProjectFileSystemSnapshotFileNameWorking, true);
                DeleteTempFileSystemSnapshotFileWorking();
            }
            catch { }

            //Re-open normal snapshot
            Project.FileSystemSnapshotOpen(ProjectFileSystemSnapshotFileName);
        }

        /// <summary>
        /// Recorded at load time and passed to Refresh. When Refresh reports true, its Settings
        /// replace Project.History.
        /// </summary>
        private static DateTime? _HistoryLastLoadModifiedDate;
        private static void LoadProjectSyncHistory()
        {
            SettingsStore<SyncHistory> vStore = new SettingsStore<SyncHistory>();
            vStore.FileName = ProjectSyncHistoryFileName;
            vStore.Zip = true;
            vStore.Load(true);
            Project.History = vStore.Settings;
            _HistoryLastLoadModifiedDate = vStore.LastLoadModifiedDate;
        }

        public static bool RefreshProjectSyncHistory()
        {
            SettingsStore<SyncHistory> vStore = new SettingsStore<SyncHistory>();
            vStore.FileName = ProjectSyncHistoryFileName;
            vStore.Zip = true;
            if (vStore.Refresh(_HistoryLastLoadModifiedDate))
            {
                Project.History = vStore.Settings;
                return true;
            }

            return false;
        }

        /// <summary>
        /// The newest run goes to index 0, and the oldest are removed from the end. For example,
        /// with MaxHistoryRuns 3 and three runs stored, the insert makes four and the last one is
        /// dropped, leaving three. With MaxHistoryRuns 0 the new run is removed too. The history is
        /// saved right after.
        /// </summary>
        public static void UpdateProjectSyncHistory(SyncRun SyncRun)
        {
            Project.History.Runs.Insert(0, SyncRun);
            while (Project.History.Runs.Count > Project.MaxHistoryRuns)
                Project.History.Runs.RemoveAt(Project.History.Runs.Count - 1);

            SaveProjectSyncHistory();    
        }

        /// <summary>
        /// Zipped, and unlike the project and volatile stores, no EncryptionPassword is set on it.
        /// </summary>
        public static void SaveProjectSyncHistory()
        {
            SettingsStore<SyncHistory> vStore = new SettingsStore<SyncHistory>();
            vStore.Settings = Project.History;
            vStore.FileName = ProjectSyncHistoryFileName;
            vStore.Zip = true;
            vStore.Save();
        }

        public static string MakeReportHeader()
        {
            StringBuilder vSB = new StringBuilder();

            vSB.AppendLine(SystemInfo.ProductName + " v" + SystemInfo.ApplicationVersion + "   " + ProgramInfo.CopyrightMessage + "   " + ProgramInfo.CompanyWebSite);
            vSB.AppendLine();
            vSB.Append("Project: " + Project.Title);
            // The file name appears only for a saved project, since an unnamed one has none.
            if (!HaveNewProject)
                vSB.Append(" (" + ProjectFileName + ")");
            vSB.AppendLine();

            return vSB.ToString();
        }

        /// <summary>
        /// Lists the lock file if held, then the snapshot file currently in use (the working copy
        /// if active, otherwise the main database). It then adds a name derived from that last
        /// entry with the "ldb" extension argument.
        /// </summary>
        public static string[] FilesInUse()
        {
            //return a list of local system files currently accessed in memory by the program
            List<string> vFilesInUse = new List<string>();
            if (_ProjectLockFileName != null)
                vFilesInUse.Add(_ProjectLockFileName);
            if (UsingSnapshot)
            {
                if (UsingWorkingSnapshot)
                    vFilesInUse.Add(ProjectFileSystemSnapshotFileNameWorking);
                else
                    vFilesInUse.Add(ProjectFileSystemSnapshotFileName);
                vFilesInUse.Add(FileTools.FileNameChangeExt(vFilesInUse[vFilesInUse.Count - 1], "ldb"));
            }

            return vFilesInUse.ToArray();
        }

    }
}
