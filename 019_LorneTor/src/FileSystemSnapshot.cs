/*
 * Records directory trees as snapshots in a SQLite file: each snapshot has a row in a shared
 * snapshot table and its own dir_<id> and file_<id> tables. Open must be called first; it creates
 * the schema for a new or empty file, or checks the stored version and upgrades an older file in
 * place after copying it to a .bak file. Directory paths and file names are lowercased and stored
 * cut to 250 characters, together with a CRC32 of the full lowercased text, so that long names can
 * still be found. Directory lookups go through a one-entry-per-snapshot cache. Files are saved
 * according to their state (new, updated, delete), and times are shifted by a caller-supplied
 * offset both when saved and when loaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

using TORTALIX.General;
using TORTALIX.Database;

namespace LorneTor
{
    //Manages a file system snapshot
    //  The snapshot is stored in a file as a SQLite database

    public class FileSystemSnapshot
    {
        /// <summary>
        /// Schema version written into the config table of new files and compared with the stored
        /// one on open; CheckDBVersion compares only to two parts of the version.
        /// </summary>
        private const string DBVersion = "1.2";
        /// <summary>
        /// Longest text kept in dir_path and file_name; longer directory paths spill the remainder
        /// into dir_path_rest.
        /// </summary>
        private const int MaxDirPath = 250;

        /// <summary>
        /// Path to an empty template database, set by the constructor and exposed through
        /// EmptyDatabaseName; the code here does not read it.
        /// </summary>
        private string _EmptyDatabaseName;
        private string _DatabaseFileName;
        /// <summary>
        /// Constructed once and reused; Open and Close switch it between database files, and
        /// Connected reports its state.
        /// </summary>
        private GenericDatabaseConnection _DatabaseConnection = new GenericDatabaseConnection(null);

        /// <summary>
        /// Holds, for each snapshot id, only the directory that was most recently resolved, so
        /// repeated calls for the same directory skip the query.
        /// </summary>
        private Dictionary<string, FileSystemSnapshotDir> _DirCache = new Dictionary<string, FileSystemSnapshotDir>();

        public FileSystemSnapshot()
            : base()
        {
            // Places the template name in the same folder as the running executable.
            _EmptyDatabaseName = FileTools.CombinePath(FileTools.GetFilePath(SystemInfo.ApplicationExe), "Empty2000.mdb");
        }

        public void Open(string FileName)
        {
            // Switching files first closes the current one so the cached directory ids of the old
            // file are dropped.
            if (Connected)
                Close();
            DBConnectionDetails Details = new DBConnectionDetails();
            Details.DatabaseType = DatabaseType.SQLLite;
            Details.DatabaseName = FileName;
            _DatabaseFileName = FileName;
            bool FileExists = FileTools.FileExists(FileName);
            // A zero-length file is treated like a missing one: it is deleted and a fresh schema
            // is built in its place.
            if (!FileExists || FileTools.GetFileInfo(FileName, true).Size == 0) // Blank file or new file
            {
                if (FileExists)
                    FileTools.DeleteFile(FileName);
                CreateDatabase(Details);
            }
            else
            {
                _DatabaseConnection.Open(Details, true);
                // Runs only for existing files and may close, back up, reopen and upgrade the file
                // before returning.
                CheckDBVersion(Details);
            }
            _DatabaseConnection.RunSQL("PRAGMA synchronous=OFF", true);
            _DatabaseConnection.RunSQL("PRAGMA journal_mode = MEMORY", true);
        }

        public void Close()
        {
            if (!Connected)
                return;
            // Cached entries hold directory ids of the file being closed and would be wrong for
            // the next file.
            _DirCache.Clear();
            _DatabaseConnection.Close();
            _DatabaseFileName = null;
        }

        /// <summary>
        /// Builds the two fixed tables, config (key/value) and snapshot (id/root), and seeds the
        /// VERSION row; per-snapshot tables come later from CreateNewSnapshot.
        /// </summary>
        private void CreateDatabase(DBConnectionDetails ConnectionDetails)
        {
            _DatabaseConnection.CreateSQLLiteDatabase(ConnectionDetails);
            _DatabaseConnection.Open(ConnectionDetails, true);
            String SQL = "create table config (" + Environment.NewLine
                + "config_id $FText(50) not null, " + Environment.NewLine
                + "config_value $FMemo() " + Environment.NewLine
                + "); " + Environment.NewLine
                + BuildSQL.CreatePrimaryKey("config", "config_id", false) + ";"
                + "create table snapshot (" + Environment.NewLine
                + "snapshot_id $FText(50) not null, " + Environment.NewLine
                + "snapshot_root $FMemo() " + Environment.NewLine
                + "); " + Environment.NewLine
                + BuildSQL.CreatePrimaryKey("snapshot", "snapshot_id", false) + ";";
            _DatabaseConnection.RunSQLScript(SQL);

            _DatabaseConnection.RunSQL("insert into config (config_id, config_value) values "
                + "(" + BuildSQL.StringToSQL("VERSION")
                + ", " + BuildSQL.StringToSQL(DBVersion) + ")", true);
        }

        /// <summary>
        /// Reads the single VERSION row and decides between using the file, upgrading it, or
        /// refusing it.
        /// </summary>
        private void CheckDBVersion(DBConnectionDetails ConnectionDetails)
        {
            string RowVersion;
            using (DataTable d = _DatabaseConnection.OpenTable("select * from config where config_id = \"VERSION\"", true))
            {
                // Zero rows or duplicate VERSION rows both mean the file cannot be trusted as a
                // snapshot database.
                if (d.Rows.Count != 1)
                    throw new Exception("Cannot read snapshot database version");
                RowVersion = d.Rows[0]["config_value"].ToString();
            }
            // UpgradeDatabase writes "?" before changing anything, so finding it here means an
            // earlier upgrade stopped partway.
            if (RowVersion == "?")
                throw new Exception("A previous upgrade of snapshot database \"" +ConnectionDetails.DatabaseName+"\" has failed, please restore from backup in same folder");
            // Example: stored "1.1" against DBVersion "1.2" gives -1 and triggers an upgrade;
            // "1.2" gives 0 and the file is used as is.
            switch (AppVersion.CompareVersions(RowVersion, DBVersion, 2))
            {
                case -1: // Database is older than version in program
                    UpgradeDatabase(ConnectionDetails, RowVersion);
                    break;
                case 1:
                    throw new Exception("Snapshot database version is newer than software version.  Please upgrade your software to a newer version.");
                case 0:
                    return;
                default:
                    throw new Exception("Invalid compare result");
            }
        }

        /// <summary>
        /// Copies the file to &lt;name&gt;.bak, marks the version as "?", runs each step from the
        /// stored version up to DBVersion, then records DBVersion.
        /// </summary>
        private void UpgradeDatabase(DBConnectionDetails ConnectionDetails, string StoredVersion)
        {
            // The connection is closed while the copy is made so the backup is taken from the file
            // on disk, and reopened afterwards.
            _DatabaseConnection.Close();
            try
            {
                FileTools.CopyFile(ConnectionDetails.DatabaseName, ConnectionDetails.DatabaseName + ".bak", true);
            }
            catch (Exception ex)
            {
                throw new Exception("Cannot backup snapshot database", ex);
            }
            _DatabaseConnection.Open(ConnectionDetails, true);
            try
            {
                // Set version to ? to protect from multiple updates
                _DatabaseConnection.RunSQL("update config set config_value = \"?\" where config_id = \"VERSION\"", true);
                // Steps are chained by rewriting StoredVersion: a 1.0 file runs the 1.0 to 1.1
                // step, becomes "1.1", and then also runs the 1.1 to 1.2 step.
                if (StoredVersion == "1.0")
                {
                    UpgradeDatabase1_0_to_1_1();
                    StoredVersion = "1.1";
                }
                if (StoredVersion == "1.1")
                {
                    UpgradeDatabase1_1_to_1_2();
                    StoredVersion = DBVersion;
                }
                // Reached only if every step succeeded; if one throws, the version stays "?" and
                // the next Open refuses the file and points to the backup.
                _DatabaseConnection.RunSQL("update config set config_value = \"" + DBVersion + "\" where config_id = \"VERSION\"", true);
            }
            catch (Exception ex)
            {
                throw new Exception("Upgrade of snapshot database \"" + ConnectionDetails.DatabaseName + "\" failed.  A backup of the original database is in the same folder.", ex);
            }
        }

        /// <summary>
        /// Adds the file_sync_action column to the file table of every snapshot listed in the
        /// snapshot table.
        /// </summary>
        private void UpgradeDatabase1_0_to_1_1()
        {
            // Update each table 
            foreach (Snapshot s in GetSnapshots().Values)
            {
                _DatabaseConnection.RunSQL("alter table file_" + s.Id + " add column file_sync_action $FText(1)", true);
            }
        }

        /// <summary>
        /// Gives every snapshot CRC columns and a file key that includes the name CRC, then fills
        /// in the CRCs from the stored text.
        /// </summary>
        private void UpgradeDatabase1_1_to_1_2()
        {
            // Update each table
            foreach (Snapshot s in GetSnapshots().Values)
            {
                // The file table's primary key is dropped first, then rebuilt over (file_dir_id,
                // file_name, file_name_crc) once the new column exists and is set to 0.
                string SQL = BuildSQL.DropPrimaryKey("file_" + s.Id) + ";" + Environment.NewLine
                    + "alter table dir_" + s.Id + " add column dir_path_crc $FCurrency();" + Environment.NewLine
                    + "alter table file_" + s.Id + " add column file_name_crc $FCurrency();" + Environment.NewLine
                    + "update dir_" + s.Id + " set dir_path_crc = 0;update file_" + s.Id + " set file_name_crc = 0;"
                    + BuildSQL.CreatePrimaryKey("file_" + s.Id, "file_dir_id,file_name,file_name_crc", false) + "; " + Environment.NewLine;
                _DatabaseConnection.RunSQLScript(SQL);
                // Update CRCs in Dirs
                using (DataTable tabDirs = _DatabaseConnection.OpenTable("select * from dir_" + s.Id, true))
                {
                    foreach (DataRow row in tabDirs.Rows)
                    {
                        Guid Id = new Guid(row["dir_id"].ToString());
                        // The CRC is taken over the full path, the first part joined with the
                        // overflow, matching what WriteDir hashes for new rows.
                        string Path = row["dir_path"].ToString() + row["dir_path_rest"].ToString();
                        SQL = "update dir_" + s.Id + " set dir_path_crc = " + CRC(Path).ToString()
                            + " where dir_id = " + BuildSQL.GuidToSQL(Id);
                        // Each update must touch exactly one row; any other count aborts the
                        // upgrade, leaving the version marked "?".
                        if (_DatabaseConnection.RunSQL(SQL, true) != 1)
                            throw new Exception("Dir CRC update failed: " + SQL);
                        // Update CRCs in Files
                        using (DataTable tabSubDirs = _DatabaseConnection.OpenTable("select * from file_"
                            + s.Id + " where file_dir_id = \"" + Id.ToString() + "\"", true))
                        {
                            foreach (DataRow rowDir in tabSubDirs.Rows)
                            {
                                string FileName = rowDir["file_name"].ToString();
                                SQL = "update file_" + s.Id + " set file_name_crc = " + CRC(FileName).ToString()
                                        + " where file_dir_id = " + BuildSQL.GuidToSQL(Id)
                                        + " and file_name = " + BuildSQL.StringToSQL(FileName);
                                // Files are matched by directory id and name, so two rows with the
                                // same name in one directory would give a count of 2 and abort.
                                if (_DatabaseConnection.RunSQL(SQL, true) != 1)
                                    throw new Exception("File CRC update failed: " + SQL);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Holds the template path; setting it only changes the stored string.
        /// </summary>
        public string EmptyDatabaseName
        {
            get { return _EmptyDatabaseName; }
            set { _EmptyDatabaseName = value; }
        }

        /// <summary>
        /// Reflects the underlying connection, so it is false before Open and after Close.
        /// </summary>
        public bool Connected
        {
            get { return _DatabaseConnection.Connected; }
        }

        /// <summary>
        /// Guard used by the public entry points; WriteDir and WriteFile are public but do not call
        /// it.
        /// </summary>
        private void CheckConnected()
        {
            if (!Connected)
                throw new Exception("Snapshot database not connected");
        }

        /// <summary>
        /// Adds the snapshot row and creates its two tables; the id is pasted into the table names,
        /// so it must be text that is valid inside an SQL identifier.
        /// </summary>
        public void CreateNewSnapshot(string SnapshotId, string Root)
        {
            CheckConnected();

            _DatabaseConnection.RunSQL("insert into snapshot (snapshot_id, snapshot_root) values "
                + "(" + BuildSQL.StringToSQL(SnapshotId)
                + ", " + BuildSQL.StringToSQL(Root) + ")", true);

            // dir_path holds at most MaxDirPath characters with the overflow in dir_path_rest; the
            // index on dir_path serves the exact and prefix lookups in ReadDir and GetSubDirs.
            string SQL = "create table dir_" + SnapshotId + " (" + Environment.NewLine
                + "dir_id $FGuid() not null, " + Environment.NewLine
                + "dir_path $FText(" + MaxDirPath.ToString() + ") not null, " + Environment.NewLine
                + "dir_path_rest $FMemo()," + Environment.NewLine
                + "dir_path_crc $FCurrency()" + Environment.NewLine
                + "); " + Environment.NewLine
                + "create table file_" + SnapshotId + " (" + Environment.NewLine
                + "file_dir_id $FGuid() not null, " + Environment.NewLine
                + "file_name $FText(" + MaxDirPath.ToString() + ") not null, " + Environment.NewLine
                + "file_name_crc $FCurrency(), " + Environment.NewLine
                + "file_type $FText(1) not null, " + Environment.NewLine
                + "file_modified $FDateTime(), " + Environment.NewLine
                + "file_size $FCurrency(), " + Environment.NewLine
                + "file_last_updated $FDateTime(), " + Environment.NewLine
                + "file_sync_action $FText(1), " + Environment.NewLine
                + "FOREIGN KEY (file_dir_id) REFERENCES dir_" + SnapshotId + "(dir_id)); " + Environment.NewLine
                + BuildSQL.CreatePrimaryKey("dir_" + SnapshotId, "dir_id", false) + "; " + Environment.NewLine
                + BuildSQL.CreateIndex("dir_" + SnapshotId, "path", "dir_path") + "; " + Environment.NewLine
                + BuildSQL.CreatePrimaryKey("file_" + SnapshotId, "file_dir_id,file_name,file_name_crc", false) + "; ";

            _DatabaseConnection.RunSQLScript(SQL);
        }

        /// <summary>
        /// Does nothing for an unknown id; otherwise drops both tables, removes the snapshot row
        /// and forgets its cached directory.
        /// </summary>
        public void DeleteSnapshot(string SnapshotId)
        {
            CheckConnected();
            if (GetSnapshot(SnapshotId) == null)
                return;
            // The file table is dropped before the dir table because its foreign key refers to the
            // dir table.
            string SQL = "drop table file_" + SnapshotId + ";" + Environment.NewLine
                + "drop table dir_" + SnapshotId + ";";
            _DatabaseConnection.RunSQLScript(SQL);
            _DatabaseConnection.RunSQL("delete from snapshot where snapshot_id = " + BuildSQL.StringToSQL(SnapshotId), true);
            _DirCache.Remove(SnapshotId);
        }

        /// <summary>
        /// Returns null when no snapshot has this id; more than one row is treated as a corrupt
        /// table.
        /// </summary>
        public Snapshot GetSnapshot(string Id)
        {
            CheckConnected();
            using (DataTable tabSnapshots = _DatabaseConnection.OpenTable("select * from snapshot where snapshot_id = " + BuildSQL.StringToSQL(Id), true))
            {
                if (tabSnapshots.Rows.Count == 0)
                    return null;
                if (tabSnapshots.Rows.Count > 1)
                    throw new Exception("Returned more than 1 row from GetSnapshot");
                return RowToSnapshot(tabSnapshots.Rows[0]);
            }
        }

        /// <summary>
        /// Builds a fresh collection keyed by snapshot id on every call; nothing is cached.
        /// </summary>
        public Snapshots GetSnapshots()
        {
            CheckConnected();
            Snapshots NewSnapshots = new Snapshots();
            using (DataTable tabSnapshots = _DatabaseConnection.OpenTable("select * from snapshot", true))
            {
                foreach (DataRow row in tabSnapshots.Rows)
                {
                    Snapshot s = RowToSnapshot(row);
                    NewSnapshots.Add(s.Id, s);
                }
            }
            return NewSnapshots;
        }

        /// <summary>
        /// Copies the id and root columns of a snapshot row into a new Snapshot.
        /// </summary>
        private Snapshot RowToSnapshot(DataRow Row)
        {
            return new Snapshot { Id = Row["snapshot_id"].ToString(), Root = Row["snapshot_root"].ToString() };
        }

        /// <summary>
        /// Passes straight through to the connection; this class offers Commit but no rollback, so
        /// callers pair BeginTransaction with Commit.
        /// </summary>
        public void BeginTransaction()
        {
            _DatabaseConnection.BeginTransaction();
        }

        public void Commit()
        {
            _DatabaseConnection.Commit();
        }

        /// <summary>
        /// Creates a directory row under a newly generated id and returns that id.
        /// </summary>
        private Guid WriteDir(string SnapshotId, string DirPath)
        {
            Guid Id = Guid.NewGuid();
            WriteDir(SnapshotId, Id, DirPath);
            return Id;
        }

        /// <summary>
        /// Lowercases the path, hashes the full path, then splits it: a 300-character path stores
        /// its first 250 characters in dir_path and the last 50 in dir_path_rest, with the CRC of
        /// all 300.
        /// </summary>
        public Guid WriteDir(string SnapshotId, Guid DirId, string DirPath)
        {
            // The path is lowercased but trailing separators are not trimmed here; callers inside
            // this class pass paths already run through FormatPath.
            DirPath = DirPath.ToLower();
            uint PathCRC = CRC(DirPath);
            string Rest = null;
            if (DirPath.Length > MaxDirPath)
            {
                Rest = DirPath.Substring(MaxDirPath, (DirPath.Length - MaxDirPath));
                DirPath = DirPath.Substring(0, MaxDirPath);
            }
            _DatabaseConnection.RunSQL("insert into dir_" + SnapshotId + " (dir_id, dir_path, dir_path_rest, dir_path_crc) values "
                + "(" + BuildSQL.GuidToSQL(DirId)
                + ", " + BuildSQL.StringToSQL(DirPath)
                + ", " + BuildSQL.ObjectToSQL(Rest)
                + ", " + PathCRC.ToString() + ")", true);
            return DirId;
        }

        /// <summary>
        /// Returns the cached directory if it is the last one resolved for this snapshot and the
        /// path matches; otherwise reads it and, if found, makes it the new cache entry.
        /// </summary>
        private FileSystemSnapshotDir GetDir(string SnapshotId, string DirPath)
        {
            DirPath = FormatPath(DirPath);
            FileSystemSnapshotDir CacheDir;
            if (_DirCache.TryGetValue(SnapshotId, out CacheDir) && CacheDir.Path == DirPath)
                return CacheDir;
            CacheDir = ReadDir(SnapshotId, DirPath);
            // A failed lookup leaves the existing cache entry in place.
            if (CacheDir == null)
                return CacheDir;
            _DirCache.Remove(SnapshotId);
            _DirCache.Add(SnapshotId, CacheDir);
            return CacheDir;
        }

        /// <summary>
        /// Expects an already formatted path; finds the row by the first 250 characters plus the
        /// CRC of the full path, then uses dir_path_rest to pick among rows that share both.
        /// </summary>
        private FileSystemSnapshotDir ReadDir(string SnapshotId, string DirPath)
        {
            string Rest = null;
            uint PathCRC = CRC(DirPath);
            if (DirPath.Length > MaxDirPath)
            {
                Rest = DirPath.Substring(MaxDirPath, (DirPath.Length - MaxDirPath));
                DirPath = DirPath.Substring(0, MaxDirPath);
            }
            using (DataTable tabDirs
                = _DatabaseConnection.OpenTable("select * from dir_" + SnapshotId
                + " where dir_path = " + BuildSQL.StringToSQL(DirPath)
                + " and dir_path_crc = " + PathCRC.ToString(), true))
            {
                if (tabDirs.Rows.Count == 0)
                    return null;
                // A short path has no overflow to tell rows apart, so more than one match means
                // duplicate rows.
                if (tabDirs.Rows.Count > 1 && Rest == null)
                    throw new Exception("Returned more than 1 row from ReadDir");
                if (tabDirs.Rows.Count == 1 && Rest == null)
                    return new FileSystemSnapshotDir(new Guid(tabDirs.Rows[0]["dir_id"].ToString()), DirPath);
                // Reached for long paths: the row whose stored overflow equals the requested
                // overflow is the match; none matching gives null.
                foreach (DataRow row in tabDirs.Rows)
                {
                    if (row["dir_path_rest"].ToString() == Rest)
                        return new FileSystemSnapshotDir(new Guid(row["dir_id"].ToString()), DirPath);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns every directory below DirPath at any depth, each with its full stored path;
        /// DirPath itself is not included.
        /// </summary>
        private FileSystemSnapshotDir[] GetSubDirs(string SnapshotId, string DirPath)
        {
            DirPath = FormatPath(DirPath);
            string Rest = null;
            if (DirPath.Length > MaxDirPath)
            {
                Rest = DirPath.Substring(MaxDirPath, (DirPath.Length - MaxDirPath));
                DirPath = DirPath.Substring(0, MaxDirPath);
            }
            string TruncatedDirPath = DirPath;
            // The separator is added only when there is room within the 250-character column, so
            // "c:\data" becomes the prefix "c:\data\" and does not pick up "c:\database".
            if (TruncatedDirPath.Length < MaxDirPath)
                TruncatedDirPath += System.IO.Path.DirectorySeparatorChar;
            // Wilcards are * ?, but Compact Framework uses []#'s
            TruncatedDirPath = TruncatedDirPath.Replace('[', '?').Replace(']', '?').Replace('#', '?');

            // The database prefix match only narrows the candidates; it may let through extra
            // rows, such as those matched by the ? substitutions or by a truncated prefix.
            using (DataTable tabDirs =
                    _DatabaseConnection.OpenTable("select * from dir_" + SnapshotId + " where dir_path " + BuildSQL.StartsWith(BuildSQL.StringToSQL(TruncatedDirPath)), true))
            {
                List<FileSystemSnapshotDir> Dirs = new List<FileSystemSnapshotDir>();
                foreach (DataRow dirRow in tabDirs.Rows)
                {
                    string TotalDirPath = dirRow["dir_path"].ToString() + dirRow["dir_path_rest"].ToString();
                    // The exact check on the full rebuilt path plus separator removes those extra
                    // rows, so only true descendants are returned.
                    if (TotalDirPath.StartsWith(DirPath + Rest + System.IO.Path.DirectorySeparatorChar))
                        Dirs.Add(new FileSystemSnapshotDir(new Guid(dirRow["dir_id"].ToString()), TotalDirPath));
                }
                return Dirs.ToArray();
            }
        }

        /// <summary>
        /// Removes a directory, all directories below it, and every file row in each of them; an
        /// unknown path does nothing.
        /// </summary>
        public void DeleteDir(string SnapshotId, string DirPath)
        {
            CheckConnected();
            DirPath = FormatPath(DirPath);

            FileSystemSnapshotDir Dir = GetDir(SnapshotId, DirPath);
            if (Dir == null)
                return;
            // The cache entry for the snapshot is dropped since it could point at a directory
            // about to be deleted.
            _DirCache.Remove(SnapshotId);

            List<FileSystemSnapshotDir> Dirs = new List<FileSystemSnapshotDir>(GetSubDirs(SnapshotId, DirPath));
            Dirs.Add(Dir);
            foreach (FileSystemSnapshotDir d in Dirs)
            {
                // File rows go first, before their directory row, so the foreign key from the file
                // table never refers to a missing directory.
                DeleteDirFiles(SnapshotId, d.Id);
                _DatabaseConnection.RunSQL("delete from dir_" + SnapshotId + " where dir_id = " + BuildSQL.GuidToSQL(d.Id), true);
            }
        }

        /// <summary>
        /// Creates the directory row if it does not exist, then applies each file according to its
        /// state; Unchanged entries are skipped.
        /// </summary>
        public void SaveFiles(string SnapshotId, string DirPath, FileSystemSnapshotFiles Files, TimeSpan TimeDifference)
        {
            CheckConnected();
            DirPath = FormatPath(DirPath);

            FileSystemSnapshotDir Dir = GetDir(SnapshotId, DirPath);
            if (Dir == null)
                Dir = new FileSystemSnapshotDir(WriteDir(SnapshotId, DirPath), DirPath);

            foreach (FileSystemSnapshotFile f in Files.Values)
                SaveFile(SnapshotId, Dir.Id, f, TimeDifference);
        }

        /// <summary>
        /// Saves one file and refuses Unchanged ones; for a Delete in a directory that was never
        /// recorded there is nothing to remove, so no directory row is created.
        /// </summary>
        public void SaveFile(string SnapshotId, string DirPath, FileSystemSnapshotFile File, TimeSpan TimeDifference)
        {
            if (File.State == FileSystemSnapshotFileState.Unchanged)
                throw new Exception("Trying to save a single snapshot file that is marked as unchanged");
            CheckConnected();
            DirPath = FormatPath(DirPath);
            FileSystemSnapshotDir Dir = GetDir(SnapshotId, DirPath);
            if (Dir == null)
            {
                if (File.State == FileSystemSnapshotFileState.Delete)
                    return;
                Dir = new FileSystemSnapshotDir(WriteDir(SnapshotId, DirPath), DirPath);
            }
            SaveFile(SnapshotId, Dir.Id, File, TimeDifference);
        }

        /// <summary>
        /// Stores the last write time shifted by TimeDifference; ReadFiles and ReadFile subtract
        /// the same offset, so with +1 hour a file written at 10:00 is stored as 11:00 and read
        /// back as 10:00.
        /// </summary>
        private void SaveFile(string SnapshotId, Guid DirId, FileSystemSnapshotFile File, TimeSpan TimeDifference)
        {
            // Store UTC in snapshot database
            // If file is local, convert the time into UTC to save
            DateTime LastWriteTime = File.DirItem.Info.LastWriteTimeUtc + TimeDifference;
            switch (File.State)
            {
                case FileSystemSnapshotFileState.New:
                    WriteFile(SnapshotId, DirId, File, LastWriteTime);
                    break;
                case FileSystemSnapshotFileState.Updated:
                    // An Updated file with no existing row (zero rows changed) is inserted
                    // instead.
                    if (!UpdateFile(SnapshotId, DirId, File, LastWriteTime)) // Inserts new file
                        WriteFile(SnapshotId, DirId, File, LastWriteTime);
                    break;
                case FileSystemSnapshotFileState.Delete:
                    DeleteFile(SnapshotId, DirId, File.DirItem.FileName);
                    break;
                case FileSystemSnapshotFileState.Unchanged:
                    break;
                default:
                    throw new Exception("Invalid FileSystemSnapshotFile state");
            }
        }

        /// <summary>
        /// Inserts one file row: type "D" for directories or "F" for files, sync flag "Y" or "N",
        /// times cut to whole seconds, and the lowercased name with its CRC.
        /// </summary>
        public void WriteFile(string SnapshotId, Guid DirId, FileSystemSnapshotFile File, DateTime LastWriteTimeUtc)
        {
            string FileType;
            if (File.DirItem.Info.Directory)
                FileType = "D";
            else
                FileType = "F";
            string SyncAction;
            if (File.SyncAction)
                SyncAction = "Y";
            else
                SyncAction = "N";
            string FileName = File.DirItem.FileName.ToLower();
            // Unlike the update, delete and read paths, which cut long names to 250 characters, an
            // insert refuses names longer than that.
            if (FileName.Length > MaxDirPath)
                throw new Exception("Filename too long for snapshot: " + FileName);

            uint NameCRC = CRC(FileName);
            try
            {
                _DatabaseConnection.RunSQL("insert into file_" + SnapshotId + " (file_dir_id, file_name, file_name_crc, "
                    + "file_type, file_modified, file_size, file_last_updated, file_sync_action) values "
                    + "(" + BuildSQL.GuidToSQL(DirId)
                    + ", " + BuildSQL.StringToSQL(FileName)
                    + ", " + NameCRC.ToString()
                    + ", " + BuildSQL.StringToSQL(FileType)
                    + ", " + BuildSQL.DateTimeToSQL(DateTools.StripMilliseconds(LastWriteTimeUtc), false)
                    + ", " + File.DirItem.Info.Size.ToString()
                    + ", " + BuildSQL.DateTimeToSQL(DateTools.StripMilliseconds(File.LastUpdated), false)
                    + ", " + BuildSQL.StringToSQL(SyncAction) + ")", true);
            }
            catch (Exception ex)
            {
                // Any insert failure, such as a row already existing under the same key, is
                // rethrown with the file name attached.
                throw new Exception("Cannot write file to the snapshot database: " + FileName, ex);
            }
        }

        /// <summary>
        /// Rewrites the stored attributes of an existing row and returns true only if at least one
        /// row changed, which lets SaveFile fall back to an insert.
        /// </summary>
        private bool UpdateFile(string SnapshotId, Guid DirId, FileSystemSnapshotFile File, DateTime LastWriteTimeUtc)
        {
            string FileType;
            if (File.DirItem.Info.Directory)
                FileType = "D";
            else
                FileType = "F";
            string SyncAction;
            if (File.SyncAction)
                SyncAction = "Y";
            else
                SyncAction = "N";
            string FileName = File.DirItem.FileName.ToLower();
            // The CRC is taken over the full lowercased name before it is cut, matching what
            // WriteFile stores.
            uint NameCRC = CRC(FileName);
            if (FileName.Length > MaxDirPath)
            {
                FileName = FileName.Substring(0, MaxDirPath);
            }
            return _DatabaseConnection.RunSQL("update file_" + SnapshotId + " set "
                + "file_type = " + BuildSQL.StringToSQL(FileType)
                + ", file_modified = " + BuildSQL.DateTimeToSQL(DateTools.StripMilliseconds(LastWriteTimeUtc), false)
                + ", file_size = " + File.DirItem.Info.Size.ToString()
                + ", file_last_updated = " + BuildSQL.DateTimeToSQL(DateTools.StripMilliseconds(File.LastUpdated), false)
                + ", file_sync_action = " + BuildSQL.StringToSQL(SyncAction)
                + " where file_dir_id = " + BuildSQL.GuidToSQL(DirId)
                + " and file_name = " + BuildSQL.StringToSQL(FileName)
                + " and file_name_crc = " + NameCRC.ToString(), true) > 0;
        }

        /// <summary>
        /// Removes every file row belonging to one directory id.
        /// </summary>
        private void DeleteDirFiles(string SnapshotId, Guid DirId)
        {
            _DatabaseConnection.RunSQL("delete from file_" + SnapshotId
                + " where file_dir_id = " + BuildSQL.GuidToSQL(DirId), true);
        }

        /// <summary>
        /// Removes the row matching the lowercased name in one directory; the CRC here is computed
        /// after the name is cut to 250 characters.
        /// </summary>
        private void DeleteFile(string SnapshotId, Guid DirId, string FileName)
        {
            FileName = FileName.ToLower();
            if (FileName.Length > MaxDirPath)
            {
                FileName = FileName.Substring(0, MaxDirPath);
            }
            _DatabaseConnection.RunSQL("delete from file_" + SnapshotId
                + " where file_dir_id = " + BuildSQL.GuidToSQL(DirId)
                + " and file_name = " + BuildSQL.StringToSQL(FileName)
                + " and file_name_crc = " + CRC(FileName).ToString(), true);
        }

        /// <summary>
        /// Returns null when the directory has no row and an empty collection when it has a row but
        /// no files, so callers can tell the two apart.
        /// </summary>
        public FileSystemSnapshotFiles LoadFiles(string SnapshotId, string DirPath, TimeSpan TimeDifference)
        {
            CheckConnected();
            FileSystemSnapshotDir Dir = GetDir(SnapshotId, DirPath);
            if (Dir == null)
                return null;
            return ReadFiles(SnapshotId, Dir.Id, TimeDifference);
        }

        public FileSystemSnapshotFile LoadFile(string SnapshotId, string DirPath, string FileName, TimeSpan TimeDifference)
        {
            CheckConnected();
            FileSystemSnapshotDir Dir = GetDir(SnapshotId, DirPath);
            if (Dir == null)
                return null;
            return ReadFile(SnapshotId, Dir.Id, FileName, TimeDifference);
        }

        /// <summary>
        /// Splits a full file path into its directory and its name and looks up that one file.
        /// </summary>
        public FileSystemSnapshotFile LoadFile(string SnapshotId, string FileName, TimeSpan TimeDifference)
        {
            return LoadFile(SnapshotId, FileTools.GetFilePath(FileName), FileTools.GetFileName(FileName), TimeDifference);
        }

        /// <summary>
        /// Loads every file of one directory, shifting each time back by TimeDifference, keyed by
        /// the lowercased name.
        /// </summary>
        private FileSystemSnapshotFiles ReadFiles(string SnapshotId, Guid DirId, TimeSpan TimeDifference)
        {
            FileSystemSnapshotFiles Files = new FileSystemSnapshotFiles();

            using (DataTable tabFiles = _DatabaseConnection.OpenTable("select * from file_" + SnapshotId
                + " where file_dir_id = " + BuildSQL.GuidToSQL(DirId), true))
            {
                foreach (DataRow row in tabFiles.Rows)
                {
                    FileSystemSnapshotFile Item = RowToSnapshotFile(row);
                    Item.DirItem.Info.LastWriteTimeUtc -= TimeDifference; // Convert into local time for this specific resource
                    Files.Add(Item.DirItem.FileName.ToLower(), Item);
                }
            }
            return Files;
        }

        /// <summary>
        /// Looks up one file by lowercased name and full-name CRC; null when absent, and an error
        /// if more than one row matches.
        /// </summary>
        private FileSystemSnapshotFile ReadFile(string SnapshotId, Guid DirId, string FileName, TimeSpan TimeDifference)
        {
            FileName = FileName.ToLower();
            uint NameCRC = CRC(FileName);
            if (FileName.Length > MaxDirPath)
            {
                FileName = FileName.Substring(0, MaxDirPath);
            }
            using (DataTable tabFiles = _DatabaseConnection.OpenTable("select * from file_" + SnapshotId
                + " where file_dir_id = " + BuildSQL.GuidToSQL(DirId) + " and file_name = " + BuildSQL.StringToSQL(FileName)
                + " and file_name_crc = " + NameCRC.ToString(), true))
            {

                if (tabFiles.Rows.Count == 0)
                    return null;
                if (tabFiles.Rows.Count > 1)
                    throw new Exception("Snapshot file read returned more than 1 row");
                FileSystemSnapshotFile Item = RowToSnapshotFile(tabFiles.Rows[0]);
                Item.DirItem.Info.LastWriteTimeUtc -= TimeDifference; // Convert to local time
                return Item;
            }
        }

        /// <summary>
        /// Rebuilds a file entry from a row in the Unchanged state, so it is only written back if
        /// the caller changes its state.
        /// </summary>
        private FileSystemSnapshotFile RowToSnapshotFile(DataRow Row)
        {
            FileInfoCache Info = new FileInfoCache(Row["file_type"].ToString() == "D");
            Info.LastWriteTimeUtc = Convert.ToDateTime(Row["file_modified"]);
            Info.Size = Convert.ToInt64(Row["file_size"]);
            return new FileSystemSnapshotFile(new DirectoryListItem(Row["file_name"].ToString(), Info), FileSystemSnapshotFileState.Unchanged, Convert.ToDateTime(Row["file_last_updated"]), Row["file_sync_action"].ToString() == "Y");
        }

        /// <summary>
        /// Lowercases and removes trailing separators, so "C:\Data\" becomes "c:\data"; a path made
        /// of just one separator is kept as is so the root is not reduced to an empty string.
        /// </summary>
        private string FormatPath(string DirPath)
        {
            DirPath = DirPath.ToLower();
            if (DirPath == System.IO.Path.DirectorySeparatorChar.ToString())
                return DirPath;
            return DirPath.ToLower().TrimEnd(System.IO.Path.DirectorySeparatorChar);
        }


        /// <summary>
        /// Gives the 32-bit CRC used for both directory paths and file names; it is stored as its
        /// decimal text in the CRC columns.
        /// </summary>
        private uint CRC(string Text)
        {
            return Crc32.StringToCrc32(Text);
        }
    }

    /// <summary>
    /// Snapshots keyed by their id, as filled by GetSnapshots.
    /// </summary>
    public class Snapshots : Dictionary<string, Snapshot>
    {
    }

    /// <summary>
    /// Plain holder for a snapshot's id and root as stored in the snapshot table.
    /// </summary>
    public class Snapshot
    {
        private string _Id;
        private string _Root;

        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public string Root
        {
            get { return _Root; }
            set { _Root = value; }
        }

        public override string ToString()
        {
            return Id + " " + Root;
        }
    }

    /// <summary>
    /// File entries of one directory, keyed by lowercased file name as filled by ReadFiles.
    /// </summary>
    public class FileSystemSnapshotFiles : Dictionary<string, FileSystemSnapshotFile>
    {
    }

    /// <summary>
    /// Pairs a directory's row id with the path it was looked up or created under; GetDir keeps one
    /// of these per snapshot as its cache entry.
    /// </summary>
    public class FileSystemSnapshotDir
    {
        private Guid _Id;
        private string _Path;

        public FileSystemSnapshotDir(Guid Id, string Path)
        {
            _Id = Id;
            _Path = Path;
        }

        public Guid Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public string Path
        {
            get { return _Path; }
            set { _Path = value; }
        }

        public override string ToString()
        {
            return Id.ToString() + ":" + Path;
        }
    }
}
