/*
 * Puts many storage back ends behind one set of file and directory operations. Each public
 * operation runs the same steps: it checks the optional capability flag, opens the connection if
 * needed, and checks that every path lies under RootDirectory. It then calls the matching
 * protected Do* method a subclass supplies, and afterwards invalidates the affected directory
 * listings in the optional FileSystemCache. Listings can be answered from that cache. A transfer
 * between two instances tries a direct send, then a direct receive, then a relay through a local
 * temp file handled by a FileSystemWindows instance. Work files, revision archiving, stream
 * comparison and progress events are built from these steps, and Dispose releases open work files
 * and the connection.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace TORTALIX.General
{
    #region Generic File System

    /// <summary>
    /// Subclasses fill in the abstract Do* primitives and the *Supported flags. The public wrappers
    /// that call the Do* methods are not virtual, so the connection check, the root check and the
    /// cache invalidation always surround each primitive call.
    /// </summary>
    public abstract class GenericFileSystem : IDisposable, ICloneable
    {
        /// <summary>
        /// Set on the first Dispose call so that later calls, including the finalizer, return at
        /// once.
        /// </summary>
        private bool _Disposed;
        private bool _DebugMode;

        /// <summary>
        /// Both credential setters may close an open connection, so new values are used only when
        /// the connection opens again.
        /// </summary>
        private string _ConnectionUserName;
        private string _ConnectionPassword;

        /// <summary>
        /// Read by ForcePath as the level where its upward recursion stops; CheckUnderRoot does not
        /// use it.
        /// </summary>
        private string _TopLevelRootDirectory;
        /// <summary>
        /// When non-empty and UnderRootSafetyCheckOn is true, every checked path must resolve to
        /// this directory or one below it.
        /// </summary>
        private string _RootDirectory;
        /// <summary>
        /// Null means no caching: UsingCache is false, and the invalidation calls do nothing.
        /// </summary>
        private FileSystemCache _Cache;
        /// <summary>
        /// Affects reads only; writes still invalidate the cache while it is set, so turning it off
        /// later does not serve stale listings.
        /// </summary>
        private bool _IgnoreCacheForReads;
        /// <summary>
        /// Copied into RevisionArchive.StoreUnchangedFiles each time ArchiveFile builds an archive
        /// object.
        /// </summary>
        private bool _ArchiveStoreUnchangedFiles;

        // Must implement the following -------------------------------------------------
        public abstract string FileSystemTypeName { get; }
        public abstract string Description { get; }

        // internal functions
        protected abstract bool GetConnected();

        /// <summary>
        /// Part of UniqueLocation, together with the type name and RootDirectory.
        /// </summary>
        public abstract string Location { get; }
        /// <summary>
        /// Called by SetCurrentDirectory only after the connection is opened and the root check
        /// passes.
        /// </summary>
        protected abstract void DoSetCurrentDirectory(string DirectoryPath);
        protected abstract string DoGetCurrentDirectory();

        // return file names only (no directory path) in DirectoryListItem
        // throws error if file directory does not exist
        // RootDirectory safety check done before this
        protected abstract IEnumerable<DirectoryListItem> DoDirectoryGetList(string DirectoryPath,
          string FilePatterns);

        // RootDirectory safety check done before this
        protected abstract FileInfoCache DoTryGetFileInfo(string FileName);

        // RootDirectory safety check done before this
        protected abstract bool DoFileExists(string FileName);

        // RootDirectory safety check done before this
        protected abstract bool DoDirectoryExists(string FileName);

        // can it copy files in this file system? 
        public abstract bool CopyFileSupported();

        // can it copy directories in this file system?
        public abstract bool CopyDirectorySupported();

        // can it move files in this file system? 
        public abstract bool MoveFileSupported();

        // can it move directories in this file system? 
        public abstract bool MoveDirectorySupported();

        // can it send files directly to another file system?
        protected abstract bool DoTransferFileToAnotherFileSystemSupported(GenericFileSystem DestFileSystem);

        // can it receive files directly to another file system?
        protected abstract bool DoTransferFileFromAnotherFileSystemSupported(GenericFileSystem SourceFileSystem);

        // RootDirectory safety check is done before this !!!
        // Source file system must be connected 
        protected internal abstract void DoTransferFileToAnotherFileSystem(string SourceFileName, string DestFileName,
          GenericFileSystem DestFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded,
          DateTime? TimeStampUtc);

        // RootDirectory safety check is done before this !!!
        // Dest file system must be connected 
        protected internal abstract void DoTransferFileFromAnotherFileSystem(string SourceFileName, string DestFileName,
          GenericFileSystem SourceFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded,
          DateTime? TimeStampUtc);

        // RootDirectory safety check is done before this !!!
        public abstract void DoCreateDirectory(string DirPath);

        // RootDirectory safety check is done before this !!!
        protected abstract void DoDeleteFile(string FileName, bool DeleteReadOnlyFile);

        // RootDirectory safety check is done before this !!!
        protected abstract void DoDeleteDirectory(string DirectoryPath, bool DeleteContents);

        // work files ------------------
        public abstract bool WorkFilesSupported();

        // archiving -------------------
        public abstract bool ArchivingSupported();

        // read only shared open of a file ----
        public abstract bool OpenFileStreamReadOnlySupported();

        // time stamps -------------------------
        public abstract bool SetLastWriteTimeUtcSupported();

        // disk space -------------------
        public abstract bool DirectoryFreeSpaceSupported();

        public abstract bool DirectoryTotalSpaceSupported();

        // properties --------------------

        public GenericFileSystem()
        {
        }

        /// <summary>
        /// Passes false, so only _Disposed is set; work files and the connection are not touched
        /// from the finalizer thread.
        /// </summary>
        ~GenericFileSystem()
        {
            Dispose(false);
        }

        /// <summary>
        /// Suppressing finalization after the full cleanup keeps the finalizer from running a
        /// second time.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The work files are closed before the connection, because CloseWorkFiles calls
        /// CheckConnection and could reopen a connection that was already closed. Each step has its
        /// own try so that a failure in the first still lets the second run. Errors are swallowed
        /// so Dispose never throws.
        /// </summary>
        protected virtual void Dispose(bool Disposing)
        {
            if (_Disposed) return;

            if (Disposing)
            {
                try
                {
                    CloseWorkFiles();
                }
                catch
                {
                }

                try
                {
                    CloseConnection();
                }
                catch
                {
                }
            }

            // Reached on both paths, so a finalized or disposed object never repeats this cleanup.
            _Disposed = true;
        }

        public bool DebugMode
        {
            get => _DebugMode;
            set => _DebugMode = value;
        }

        /// <summary>
        /// Always throws. Example: type "Ftp", operation "Transfer", other type "Zip" gives: File
        /// system of type Ftp cannot perform the operation "Transfer" with the file system of type
        /// Zip.
        /// </summary>
        protected void ThrowFileSystemNotSupported(string Operation, GenericFileSystem OtherFileSystem)
        {
            string Str = "File system of type " + FileSystemTypeName + " cannot perform the operation \"" + Operation + "\"";
            if (OtherFileSystem != null)
            {
                Str += " with the file system of type " + OtherFileSystem.FileSystemTypeName;
            }

            throw new GenericFileSystemException(Str, null);
        }

        protected void ThrowFileSystemNotSupported(string Operation)
        {
            ThrowFileSystemNotSupported(Operation, null);
        }

        // connection properties ------
        // Can change connection user name and password after connection opened
        // New connection details come into effect when connection reopened
        public string ConnectionUserName
        {
            get => _ConnectionUserName;
            set
            {
                // Assigning the same value does nothing, so the connection is not dropped
                // needlessly.
                if (_ConnectionUserName == value) return;
                // The first assignment, from null, never closes a connection; only a change from
                // an earlier name does.
                if (_ConnectionUserName != null)
                {
                    CloseConnection();
                }

                _ConnectionUserName = value;
            }
        }

        public string ConnectionPassword
        {
            get => _ConnectionPassword;
            set
            {
                if (_ConnectionPassword == value) return;
                // Unlike the user-name setter, any change closes; CloseConnection does nothing
                // when not connected.
                CloseConnection();
                _ConnectionPassword = value;
            }
        }

        /// <summary>
        /// The default does nothing; subclasses that need a session override it and make
        /// GetConnected report the result.
        /// </summary>
        protected virtual void DoOpenConnection()
        {
        }

        // DO NOT OVERRIDE
        public void OpenConnection()
        {
            // Asks GetConnected on every call, so an open connection is never opened again.
            if (Connected) return;

            DoOpenConnection();
        }

        protected virtual void DoCloseConnection()
        {
        }

        // DO NOT OVERRIDE
        public void CloseConnection()
        {
            // Calls DoCloseConnection only when GetConnected reports an open connection.
            if (!Connected) return;

            DoCloseConnection();
        }

        // forces a refresh
        public void RefreshConnection()
        {
            // Closing first makes OpenConnection call DoOpenConnection even if the old connection
            // was still live.
            CloseConnection();
            OpenConnection();
        }

        // opens a connection if not already connected
        protected internal void CheckConnection()
        {
            // Every public operation calls this first, so callers rarely need to open the
            // connection themselves.
            if (!Connected)
            {
                OpenConnection();
            }
        }

        /// <summary>
        /// Not stored: each read asks the subclass again, so it reflects drops the base class never
        /// sees.
        /// </summary>
        public bool Connected => GetConnected();

        /// <summary>
        /// Only stored and exposed here; nothing in this class reads it.
        /// </summary>
        private bool _ConnectInteractive = true;

        public bool ConnectInteractive
        {
            get => _ConnectInteractive;
            set => _ConnectInteractive = value;
        }

        // custom settings -------
        // when changed, a connection is not automatically closed
        public virtual Dictionary<string, string> GetCustomConnectionDetails()
        {
            // Returns a fresh empty dictionary each call, so callers may change it without side
            // effects.
            return new Dictionary<string, string>();
        }

        // when changed, a connection is not automatically closed
        public virtual void SetCustomConnectionDetails(Dictionary<string, string> List)
        {
        }

        /// <summary>
        /// The base versions return an empty dictionary and ignore assignments; only overrides give
        /// them meaning.
        /// </summary>
        public virtual Dictionary<string, string> GetCustomConnectionDetailsVolatile()
        {
            return new Dictionary<string, string>();
        }

        public virtual void SetCustomConnectionDetailsVolatile(Dictionary<string, string> List)
        {
        }

        /// <summary>
        /// Nothing in this class calls this method; it raises
        /// CustomConnectionDetailsVolatileChanged with empty EventArgs.
        /// </summary>
        protected virtual void OnCustomConnectionDetailsVolatileChanged()
        {
            CustomConnectionDetailsVolatileChanged?.Invoke(this, new EventArgs());
        }

        public event EventHandler CustomConnectionDetailsVolatileChanged;

        // TopLevelRootDirectory ------
        // Prevents the user from going up above a certain point in the folder tree
        public virtual string TopLevelRootDirectory
        {
            get => _TopLevelRootDirectory;
            set => _TopLevelRootDirectory = value;
        }

        // RootDirectory ------
        // Prevents the user from going up above a certain point in the folder tree
        // operation will throw exception
        public virtual string RootDirectory
        {
            get => _RootDirectory;
            set
            {
                // No validation is done; the value is stored and then the RootDirectoryChanged
                // hook runs.
                _RootDirectory = value;
                RootDirectoryChanged();
            }
        }

        protected virtual void RootDirectoryChanged()
        {
        }

        // Top Level Root Directory Safety on -----
        public bool HaveTopLevelRootDirectory
        {
            get
            {
                // Null and empty both count as "no top-level root".
                if (TopLevelRootDirectory == null) return false;
                if (TopLevelRootDirectory == string.Empty) return false;
                return true;
            }
        }

        // Root Directory Safety on -----
        public bool HaveRootDirectory
        {
            get
            {
                // Null and empty both turn the root check off, as CheckUnderRoot returns early
                // when this is false.
                if (RootDirectory == null) return false;
                if (RootDirectory == string.Empty) return false;
                return true;
            }
        }

        /// <summary>
        /// On by default. TransferFileToAnotherFileSystem clears it on the destination for the time
        /// of one transfer when a BeforeTransfer handler renames the destination.
        /// </summary>
        private bool _UnderRootSafetyCheckOn = true;

        public bool UnderRootSafetyCheckOn
        {
            get => _UnderRootSafetyCheckOn;
            set => _UnderRootSafetyCheckOn = value;
        }

        /// <summary>
        /// Compares normalized path segments without regard to case, not raw strings. Root
        /// "C:\Data" and path "c:/data/sub/../x.txt" give [C:, Data] and [c:, data, x.txt], which
        /// pass. "C:\Data\..\Other" gives [C:, Other] and throws. "C:\DataX" throws as well,
        /// because the whole segment must match rather than a prefix. The root itself passes.
        /// </summary>
        private void CheckUnderRoot(string DirPath)
        {
            if (!UnderRootSafetyCheckOn) return;
            if (!HaveRootDirectory) return;

            List<string> RootSegments = GetPathSegments(RootDirectory);
            List<string> PathSegments = GetPathSegments(DirPath);

            // The count test comes first and is part of the loop condition, so PathSegments[i] is
            // only indexed while it is in range.
            bool IsUnderRoot = PathSegments.Count >= RootSegments.Count;
            for (int i = 0; IsUnderRoot && i < RootSegments.Count; i++)
            {
                if (!string.Equals(RootSegments[i], PathSegments[i], StringComparison.OrdinalIgnoreCase))
                {
                    IsUnderRoot = false;
                }
            }

            if (!IsUnderRoot)
                throw new GenericFileSystemException(
                    "\"" + DirPath + "\" is not under root directory \"" + RootDirectory + "\"", null);
        }

        // splits a path on either separator and resolves "." and ".." segments
        private static List<string> GetPathSegments(string PathName)
        {
            // Example: "a/./b/../c" gives [a, c], and a mixed "a\b/c" splits on both separators
            // into [a, b, c].
            List<string> Segments = new List<string>();
            foreach (string Segment in PathName.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (Segment == ".") continue;
                // A ".." with nothing to pop, or one that follows another kept "..", stays as a
                // literal segment. For example "../x" gives ["..", "x"], so a path that climbs
                // past its start cannot collapse onto the root segments.
                if (Segment == ".." && Segments.Count > 0 && Segments[Segments.Count - 1] != "..")
                {
                    Segments.RemoveAt(Segments.Count - 1);
                    continue;
                }

                Segments.Add(Segment);
            }

            return Segments;
        }

        /// <summary>
        /// For example type "Ftp", location "host" and root "/pub" give "Ftp;host;/pub". A null
        /// RootDirectory adds nothing after the last ';'.
        /// </summary>
        public string UniqueLocation => FileSystemTypeName + ";" + Location + ";" + RootDirectory;

        // -----------------------------
        public void SetCurrentDirectory(string DirectoryPath)
        {
            CheckConnection();
            CheckUnderRoot(DirectoryPath);
            DoSetCurrentDirectory(DirectoryPath);
        }

        public string GetCurrentDirectory()
        {
            // Unlike the setter, this neither opens a connection nor checks the root.
            return DoGetCurrentDirectory();
        }

        // cache (for directory caching) ----
        public FileSystemCache Cache
        {
            get => _Cache;
            set => _Cache = value;
        }

        public bool IgnoreCacheForReads
        {
            get => _IgnoreCacheForReads;
            set => _IgnoreCacheForReads = value;
        }

        public bool UsingCache => Cache != null;

        /// <summary>
        /// The cache is read only when one is attached and IgnoreCacheForReads is false.
        /// </summary>
        private bool ReadUsingCache => UsingCache && !IgnoreCacheForReads;

        // Does the cache refill
        // Does not check if already filled if IfNeeded is false
        public void FillCache(string DirectoryPath, bool IfNeeded = true)
        {
            // Cache must be non-null here; unlike the read paths, this method does not test
            // UsingCache.
            if (IfNeeded && Cache.HasDirBeenRead(DirectoryPath)) return;

            // do not put this in cache - may not be valid
            List<DirectoryListItem> List = new List<DirectoryListItem>(DoDirectoryGetList(DirectoryPath, "*.*"));
            // A missing directory is never recorded as read and empty, so a later listing queries
            // the back end again. DirectoryExists is only asked when the listing came back empty.
            if ((List.Count == 0) && (!DirectoryExists(DirectoryPath))) return;

            Cache.AddDir(DirectoryPath, List);
        }

        public void InvalidateCachePath(string DirectoryPath, bool IncludeChildren = false)
        {
            // Runs even when IgnoreCacheForReads is set, so the cache stays consistent for later
            // reads.
            if (!UsingCache) return;
            Cache.InvalidatePath(DirectoryPath, IncludeChildren);
        }

        public void InvalidateCacheFile(string FileName, bool IncludeChildren = false)
        {
            // A change to a file or directory alters the listing of its parent, so the parent path
            // is the one invalidated.
            InvalidateCachePath(FileTools.GetFilePath(FileName), IncludeChildren);
        }

        // read ops ------------------------------
        public IEnumerable<DirectoryListItem> DirectoryGetList(string DirectoryPath, string FilePatterns)
        {
            // A cache hit returns before CheckConnection and CheckUnderRoot, so cached listings
            // are served even when not connected.
            if (ReadUsingCache && Cache.HasDirBeenRead(DirectoryPath))
            {
                return Cache.DirectoryGetList(DirectoryPath, FilePatterns, "");
            }

            CheckConnection();
            CheckUnderRoot(DirectoryPath);

            // On a miss the whole directory is read with "*.*" and stored, and the caller's
            // patterns are then applied by the cache.
            if (ReadUsingCache)
            {
                FillCache(DirectoryPath, false);
                return Cache.DirectoryGetList(DirectoryPath, FilePatterns, "");
            }

            // Without the cache, the subclass does the pattern filtering directly.
            return DoDirectoryGetList(DirectoryPath, FilePatterns);
        }

        /// <summary>
        /// This is an iterator, so the connection check, the root check and any back-end call run
        /// only when enumeration starts, not when the method is called.
        /// </summary>
        private IEnumerable<DirectoryListItem> DirectoryGetList(string DirectoryPath, string FileIncludePatterns,
          string FileExcludePatterns)
        {
            if (ReadUsingCache && Cache.HasDirBeenRead(DirectoryPath))
            {
                foreach (DirectoryListItem Item in Cache.DirectoryGetList(DirectoryPath, FileIncludePatterns,
                  FileExcludePatterns))
                {
                    yield return Item;
                }
            }
            else
            {
                CheckConnection();
                CheckUnderRoot(DirectoryPath);

                if (ReadUsingCache)
                {
                    FillCache(DirectoryPath, false);
                    foreach (DirectoryListItem Item in Cache.DirectoryGetList(DirectoryPath, FileIncludePatterns,
                      FileExcludePatterns))
                    {
                        yield return Item;
                    }
                }
                else
                {
                    // Include patterns go to the subclass, and exclude patterns are applied here
                    // with FilePatternsMatch.
                    foreach (DirectoryListItem Item in DoDirectoryGetList(DirectoryPath, FileIncludePatterns))
                    {
                        if (!FileTools.FilePatternsMatch(FileExcludePatterns, Item.FileName))
                        {
                            yield return Item;
                        }
                    }
                }
            }
        }

        public IEnumerable<DirectoryListItem> DirectoryGetList(string DirectoryPath)
        {
            return DirectoryGetList(DirectoryPath, "*.*");
        }

        /// <summary>
        /// An iterator as well: the argument check below throws on the first MoveNext, not at the
        /// call.
        /// </summary>
        public IEnumerable<DirectoryListItem> DirectoryGetSortedList(string DirectoryPath, bool IncludeDirectories,
          bool IncludeFiles, string IncludePatterns, string ExcludePatterns)
        {
            if (!IncludeFiles && !IncludeDirectories)
            {
                throw new GenericFileSystemException("DirectoryGetSortedList you must include files and/or directories",
                  null);
            }

            FileNameSortedList<DirectoryListItem> List = new FileNameSortedList<DirectoryListItem>();

            foreach (DirectoryListItem Item in DirectoryGetList(DirectoryPath, IncludePatterns, ExcludePatterns))
            {
                // An item is kept when either its Directory flag equals IncludeDirectories or its
                // File flag equals IncludeFiles. The two passes below then emit the kept
                // directories before the kept files.
                if ((Item.Info.Directory == IncludeDirectories) || (Item.Info.File == IncludeFiles))
                {
                    // Uppercasing the key merges names that differ only in case, and ContainsKey
                    // keeps the first one listed. The output order is the key order kept by
                    // FileNameSortedList.
                    string Key = Item.FileName.ToUpper();

                    try
                    {
                        if (!List.ContainsKey(Key))
                        {
                            List.Add(Key, Item);
                        }
                    }
                    catch (Exception Ex)
                    {
                        // Any failure while adding is wrapped with the combined directory and file
                        // path for context.
                        throw new GenericFileSystemException("Problem adding the following path: " +
                          FileTools.CombinePath(new[] { DirectoryPath, Item.FileName }), Ex);
                    }
                }
            }

            // First pass: directories only.
            foreach (var Item in List)
            {
                if (Item.Value.Info.Directory)
                {
                    yield return Item.Value;
                }
            }

            // Second pass: files only, so a mixed listing always shows all directories first.
            foreach (var Item in List)
            {
                if (Item.Value.Info.File)
                {
                    yield return Item.Value;
                }
            }
        }

        public IEnumerable<DirectoryListItem> DirectoryGetSortedList(string DirectoryPath, bool IncludeDirectories,
          bool IncludeFiles, string IncludePatterns)
        {
            return DirectoryGetSortedList(DirectoryPath, IncludeDirectories, IncludeFiles, IncludePatterns,
              string.Empty);
        }

        public IEnumerable<DirectoryListItem> DirectoryGetSortedList(string DirectoryPath, bool IncludeDirectories,
          bool IncludeFiles)
        {
            return DirectoryGetSortedList(DirectoryPath, IncludeDirectories, IncludeFiles, "*.*", string.Empty);
        }

        public IEnumerable<DirectoryListItem> DirectoryGetSortedList(string DirectoryPath)
        {
            return DirectoryGetSortedList(DirectoryPath, true, true, "*.*", string.Empty);
        }

        public IEnumerable<DirectoryListItem> DirectoryGetFiles(string DirectoryPath, string IncludePatterns,
          string ExcludePatterns)
        {
            return DirectoryGetSortedList(DirectoryPath, false, true, IncludePatterns, ExcludePatterns);
        }

        public IEnumerable<DirectoryListItem> DirectoryGetFiles(string DirectoryPath, string IncludePatterns)
        {
            return DirectoryGetSortedList(DirectoryPath, false, true, IncludePatterns, string.Empty);
        }

        public IEnumerable<DirectoryListItem> DirectoryGetFiles(string DirectoryPath)
        {
            return DirectoryGetFiles(DirectoryPath, "*.*", string.Empty);
        }

        public IEnumerable<DirectoryListItem> DirectoryGetSubDirs(string DirectoryPath, string IncludePatterns,
          string ExcludePatterns)
        {
            return DirectoryGetSortedList(DirectoryPath, true, false, IncludePatterns, ExcludePatterns);
        }

        public IEnumerable<DirectoryListItem> DirectoryGetSubDirs(string DirectoryPath, string IncludePatterns)
        {
            return DirectoryGetSubDirs(DirectoryPath, IncludePatterns, string.Empty);
        }

        public IEnumerable<DirectoryListItem> DirectoryGetSubDirs(string DirectoryPath)
        {
            return DirectoryGetSubDirs(DirectoryPath, "*.*", string.Empty);
        }

        // returns false if DirectoryPath does not exist
        public bool DirectoryHasContents(string DirectoryPath)
        {
            // Returns on the first item, so only one entry needs to be enumerated.
            foreach (DirectoryListItem Item in DirectoryGetList(DirectoryPath))
            {
                return true;
            }

            return false;
        }

        // returns null if FileName does not exist
        public FileInfoCache TryGetFileInfo(string FileName)
        {
            // The root check runs before the subclass sees the name, as the Do* contract expects.
            CheckConnection();
            CheckUnderRoot(FileName);
            return DoTryGetFileInfo(FileName);
        }

        /// <summary>
        /// The base always returns false; nothing in this class reads it.
        /// </summary>
        public virtual bool FileSizeMayNotMatch(string FileName)
        {
            return false;
        }

        public FileInfoCache GetFileInfo(string FileName)
        {
            FileInfoCache Info = TryGetFileInfo(FileName);
            // Turns the null that TryGetFileInfo returns for a missing file into an exception.
            if (Info == null)
                throw new GenericFileSystemException("File \"" + FileName + "\" does not exist", null);
            return Info;
        }

        // write ops ---------------------------------
        public bool FileExists(string FileName)
        {
            CheckConnection();
            CheckUnderRoot(FileName);
            return DoFileExists(FileName);
        }

        /// <summary>
        /// The parameter is a directory path despite its name; the same connection and root checks
        /// apply.
        /// </summary>
        public bool DirectoryExists(string FileName)
        {
            CheckConnection();
            CheckUnderRoot(FileName);
            return DoDirectoryExists(FileName);
        }

        /// <summary>
        /// The base does nothing; CopyFile calls it only when CopyFileSupported is true.
        /// </summary>
        protected internal virtual void DoCopyFile(string SourceFileName, string DestFileName,
          bool AllowOverwrite, bool CreateDirectoriesAsNeeded)
        {
        }

        public void CopyFile(string SourceFileName, string DestFileName,
          bool AllowOverwrite, bool CreateDirectoriesAsNeeded)
        {
            // Unsupported operations throw before any connection is opened.
            if (!CopyFileSupported()) ThrowFileSystemNotSupported("CopyFile");

            CheckConnection();
            // Both ends are checked before anything is copied, so a bad destination fails without
            // side effects.
            CheckUnderRoot(SourceFileName);
            CheckUnderRoot(DestFileName);

            DoCopyFile(SourceFileName, DestFileName, AllowOverwrite, CreateDirectoriesAsNeeded);

            // Only the destination's parent changes, so the source listing stays cached.
            InvalidateCacheFile(DestFileName);
        }

        public void CopyFile(string SourceFileName, string DestFileName, bool AllowOverwrite)
        {
            CopyFile(SourceFileName, DestFileName, AllowOverwrite, false);
        }

        public void CopyFile(string SourceFileName, string DestFileName)
        {
            CopyFile(SourceFileName, DestFileName, false, false);
        }

        protected virtual void DoCopyDirectory(string SourceDirectoryName, string DestDirectoryName,
          bool CreateDirectoriesAsNeeded)
        {
        }

        public void CopyDirectory(string SourceDirectoryName, string DestDirectoryName, bool CreateDirectoriesAsNeeded)
        {
            if (!CopyDirectorySupported()) ThrowFileSystemNotSupported("CopyDirectory");

            CheckConnection();
            CheckUnderRoot(SourceDirectoryName);
            CheckUnderRoot(DestDirectoryName);

            DoCopyDirectory(SourceDirectoryName, DestDirectoryName, CreateDirectoriesAsNeeded);

            // Both the parent of the new directory and the directory's own listing are
            // invalidated.
            InvalidateCachePath(FileTools.GetFilePath(DestDirectoryName));
            InvalidateCachePath(DestDirectoryName);
        }

        protected virtual void DoMoveFile(string FromFileName, string ToFileName, bool CreateDirectoriesAsNeeded)
        {
        }

        public void MoveFile(string FromFileName, string ToFileName, bool CreateDirectoriesAsNeeded)
        {
            if (!MoveFileSupported()) ThrowFileSystemNotSupported("MoveFile");

            CheckConnection();
            CheckUnderRoot(FromFileName);
            CheckUnderRoot(ToFileName);

            DoMoveFile(FromFileName, ToFileName, CreateDirectoriesAsNeeded);

            // A move changes both the old and the new parent listings.
            InvalidateCacheFile(FromFileName);
            InvalidateCacheFile(ToFileName);
        }

        public void MoveFile(string FromFileName, string ToFileName)
        {
            MoveFile(FromFileName, ToFileName, false);
        }

        protected virtual void DoMoveDirectory(string FromDirectoryName, string ToDirectoryName,
          bool CreateDirectoriesAsNeeded)
        {
        }

        public void MoveDirectory(string FromDirectoryName, string ToDirectoryName, bool CreateDirectoriesAsNeeded)
        {
            if (!MoveDirectorySupported()) ThrowFileSystemNotSupported("MoveDirectory");

            CheckConnection();
            CheckUnderRoot(FromDirectoryName);
            CheckUnderRoot(ToDirectoryName);

            DoMoveDirectory(FromDirectoryName, ToDirectoryName, CreateDirectoriesAsNeeded);

            // The old location loses its entry in its parent and its whole subtree, so its
            // children are dropped too. At the new location the parent and the directory's own
            // listing are invalidated.
            InvalidateCacheFile(FromDirectoryName);
            InvalidateCachePath(FromDirectoryName, true);
            InvalidateCacheFile(ToDirectoryName);
            InvalidateCachePath(ToDirectoryName);
        }

        public void MoveDirectory(string FromDirectoryName, string ToDirectoryName)
        {
            MoveDirectory(FromDirectoryName, ToDirectoryName, false);
        }

        // move / copy between file systems ---------------
        // Source RootDirectory safety should be done before this (not done in internal version)
        // Source file system must be connected 
        private void InternalTransferFileToAnotherFileSystem(string SourceFileName, string DestFileName,
          GenericFileSystem DestFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc)
        {
            // this class is treated as the SOURCE file

            CheckConnection();

            // The next function should throw an error if it cannot transfer
            DoTransferFileToAnotherFileSystem(SourceFileName, DestFileName, DestFileSystem, AllowOverwrite,
              CreateDirectoriesAsNeeded, TimeStampUtc);

            // The invalidation goes to the destination instance, whose cache holds the changed
            // listing.
            DestFileSystem.InvalidateCacheFile(DestFileName);
        }

        // Source RootDirectory safety should be done before this (not done in internal version)
        // Dest file system must be connected 
        private void InternalTransferFileFromAnotherFileSystem(string SourceFileName, string DestFileName,
          GenericFileSystem SourceFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc)
        {
            // this class is treated as the DEST file

            CheckConnection();

            // The next function should throw an error if it cannot transfer
            DoTransferFileFromAnotherFileSystem(SourceFileName, DestFileName, SourceFileSystem, AllowOverwrite,
              CreateDirectoriesAsNeeded, TimeStampUtc);

            // Here this instance is the destination, so its own cache is invalidated.
            InvalidateCacheFile(DestFileName);
        }

        /// <summary>
        /// Checks the three strategies in the same order TransferFileToAnotherFileSystem tries
        /// them.
        /// </summary>
        public bool TransferFileToAnotherFileSystemSupported(GenericFileSystem DestFileSystem)
        {
            if (DoTransferFileToAnotherFileSystemSupported(DestFileSystem)) return true;
            if (DestFileSystem.DoTransferFileFromAnotherFileSystemSupported(this)) return true;
            if (TransferUsingWindowsSupported(DestFileSystem)) return true;

            return false;
        }

        /// <summary>
        /// Each path is checked against the root of the instance it belongs to. BeforeTransfer
        /// handlers may rewrite both names. The destination root check is turned off only when the
        /// destination name changed, and it is restored in finally even when the transfer throws.
        /// </summary>
        public void TransferFileToAnotherFileSystem(string SourceFileName,
          string DestFileName, GenericFileSystem DestFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded,
          DateTime? TimeStampUtc)
        {
            CheckUnderRoot(SourceFileName);
            DestFileSystem.CheckUnderRoot(DestFileName);

            BeforeTransferEventArgs Args = new BeforeTransferEventArgs(SourceFileName, DestFileName, DestFileSystem);

            OnBeforeTransfer(Args);

            // A rewritten destination name was never root-checked, and the check is lifted for
            // exactly that case.
            bool DestFileNameChanged = Args.DestFileName != DestFileName;
            bool DestFileSystemRootSafety = DestFileSystem.UnderRootSafetyCheckOn;
            if (DestFileNameChanged)
            {
                DestFileSystem.UnderRootSafetyCheckOn = false;
            }

            try
            {
                // Order of preference: direct send by this instance, direct receive by the
                // destination, then a relay through a local temp file.
                if (DoTransferFileToAnotherFileSystemSupported(DestFileSystem))
                {
                    InternalTransferFileToAnotherFileSystem(Args.SourceFileName, Args.DestFileName, DestFileSystem,
                      AllowOverwrite, CreateDirectoriesAsNeeded, TimeStampUtc);
                }
                else if (DestFileSystem.DoTransferFileFromAnotherFileSystemSupported(this))
                {
                    DestFileSystem.InternalTransferFileFromAnotherFileSystem(Args.SourceFileName, Args.DestFileName,
                      this, AllowOverwrite, CreateDirectoriesAsNeeded, TimeStampUtc);
                }
                else if (TransferUsingWindowsSupported(DestFileSystem))
                {
                    TransferUsingWindows(Args.SourceFileName, Args.DestFileName, DestFileSystem, AllowOverwrite,
                      CreateDirectoriesAsNeeded, TimeStampUtc);
                }
                else
                {
                    ThrowFileSystemNotSupported("Transfer", DestFileSystem);
                }
            }
            finally
            {
                if (DestFileNameChanged)
                {
                    DestFileSystem.UnderRootSafetyCheckOn = DestFileSystemRootSafety;
                }
            }

            // Raised only after a transfer succeeded, with both the final and the originally
            // requested destination names.
            OnAfterTransfer(new AfterTransferEventArgs(Args.DestFileName, DestFileName));
        }

        // source file name commonly must have a properly case-specified location
        public void TransferFileToAnotherFileSystem(string SourceFileName,
          string DestFileName, GenericFileSystem DestFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded)
        {
            TransferFileToAnotherFileSystem(SourceFileName, DestFileName, DestFileSystem, AllowOverwrite,
              CreateDirectoriesAsNeeded, null);
        }

        // source file name commonly must have a properly case-specified location
        public void TransferFileToAnotherFileSystem(string SourceFileName,
          string DestFileName, GenericFileSystem DestFileSystem, bool AllowOverwrite)
        {
            TransferFileToAnotherFileSystem(SourceFileName, DestFileName, DestFileSystem, AllowOverwrite, false, null);
        }

        // source file name commonly must have a properly case-specified location
        public void TransferFileToAnotherFileSystem(string SourceFileName,
          string DestFileName, GenericFileSystem DestFileSystem)
        {
            TransferFileToAnotherFileSystem(SourceFileName, DestFileName, DestFileSystem, false, false, null);
        }

        // windows file transfer (temp file used for transfer)
        private bool TransferUsingWindowsSupported(GenericFileSystem DestFileSystem)
        {
            // do not do this if Windows file system
            if (this is FileSystemWindows) return false;
            // If either side is a FileSystemWindows instance, this relay is not used.
            if (DestFileSystem is FileSystemWindows) return false;

            // answer is yes, if can xfer both to and from a Windows file
            FileSystemWindows WindowsFileSystem = new FileSystemWindows();
            if (!DoTransferFileToAnotherFileSystemSupported(WindowsFileSystem)) return false;
            if (!DestFileSystem.DoTransferFileFromAnotherFileSystemSupported(WindowsFileSystem)) return false;
            return true;
        }

        /// <summary>
        /// Two hops: this instance sends into a local temp file, and the destination then receives
        /// from that file.
        /// </summary>
        private void TransferUsingWindows(string SourceFileName, string DestFileName,
          GenericFileSystem DestFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc)
        {
            FileSystemWindows WindowsFileSystem = new FileSystemWindows();

            string TempFileName = FileTools.MakeTempFile();
            try
            {
                // The first hop always overwrites and never creates directories. The caller's
                // AllowOverwrite and CreateDirectoriesAsNeeded apply only to the second hop.
                InternalTransferFileToAnotherFileSystem(SourceFileName, TempFileName, WindowsFileSystem, true, false,
                  TimeStampUtc);

                // allow the caller to save and edit the temp file if desired
                IntermediateTransferStageEventArgs Args = new IntermediateTransferStageEventArgs(TempFileName);
                OnIntermediateTransferStage(Args);
                // A handler may put a different file name here. That file is the one sent onward
                // and also the one deleted in finally.
                TempFileName = Args.FileName;

                DestFileSystem.InternalTransferFileFromAnotherFileSystem(TempFileName, DestFileName, WindowsFileSystem,
                  AllowOverwrite, CreateDirectoriesAsNeeded, TimeStampUtc);
            }
            finally
            {
                // Runs on success and on failure, so the intermediate copy is removed either way.
                FileTools.DeleteFile(TempFileName, true);
            }
        }

        /// <summary>
        /// The handler receives BeforeTransferEventArgs; setting its SourceFileName or DestFileName
        /// changes the names the transfer uses.
        /// </summary>
        public delegate void BeforeTransferEventHandler(object Sender, BeforeTransferEventArgs e);

        protected virtual void OnBeforeTransfer(BeforeTransferEventArgs e)
        {
            BeforeTransfer?.Invoke(this, e);
        }

        public event BeforeTransferEventHandler BeforeTransfer;

        public delegate void AfterTransferEventHandler(object Sender, AfterTransferEventArgs e);

        protected virtual void OnAfterTransfer(AfterTransferEventArgs e)
        {
            AfterTransfer?.Invoke(this, e);
        }

        public event AfterTransferEventHandler AfterTransfer;

        public delegate void IntermediateTransferStageEventHandler(object Sender, IntermediateTransferStageEventArgs e);

        protected virtual void OnIntermediateTransferStage(IntermediateTransferStageEventArgs e)
        {
            IntermediateTransferStage?.Invoke(this, e);
        }

        public event IntermediateTransferStageEventHandler IntermediateTransferStage;

        /// <summary>
        /// The new directory is an entry of its parent, so InvalidateCacheFile refreshes the parent
        /// listing.
        /// </summary>
        public void CreateDirectory(string DirPath)
        {
            CheckConnection();
            CheckUnderRoot(DirPath);

            DoCreateDirectory(DirPath);

            InvalidateCacheFile(DirPath);
        }

        // creates all sub-directories as needed
        public void ForcePath(string DirPath)
        {
            CheckConnection();
            CheckUnderRoot(DirPath);

            // An exact, case-sensitive string match; a differently spelled top-level path does not
            // stop here.
            if (DirPath == TopLevelRootDirectory) return;

            if (!DirectoryExists(DirPath))
            {
                ForcePath(FileTools.GetFilePath(DirPath));
                CreateDirectory(DirPath);
            }
        }

        // RootDirectory safety check is here
        public void DeleteFile(string FileName, bool DeleteReadOnlyFile)
        {
            CheckConnection();
            CheckUnderRoot(FileName);

            // The read-only flag goes to the subclass unchanged.
            DoDeleteFile(FileName, DeleteReadOnlyFile);

            InvalidateCacheFile(FileName);
        }

        // RootDirectory safety check is here
        public void DeleteDirectory(string DirectoryPath, bool DeleteContents)
        {
            CheckConnection();
            CheckUnderRoot(DirectoryPath);

            DoDeleteDirectory(DirectoryPath, DeleteContents);

            // The parent listing and the whole removed subtree are dropped from the cache.
            InvalidateCacheFile(DirectoryPath);
            InvalidateCachePath(DirectoryPath, true);
        }

        public void DeleteDirectory(string DirectoryPath)
        {
            DeleteDirectory(DirectoryPath, false);
        }

        // work files ---------------
        protected class WorkFileData
        {
            /// <summary>
            /// When IsTempFile is true, this is a copy inside its own temp directory, and that
            /// directory is deleted later; otherwise it is the file's own name.
            /// </summary>
            public string WorkFileName;
            public bool IsTempFile;
        }

        /// <summary>
        /// The base returns false: the work file is the file itself, and saving is a no-op.
        /// </summary>
        protected internal virtual bool OpenWorkFileRequiresTempFile()
        {
            return false;
        }

        // OpenWorkFileRequiresTempFile determines if we create the file we open
        protected internal virtual void DoOpenWorkFile(string FileName, string WorkFileName)
        {
        }

        protected internal virtual void DoSaveWorkFile(string FileName, string WorkFileName)
        {
        }

        /// <summary>
        /// Keyed by the name the caller passed, with the default case-sensitive string comparer, so
        /// two spellings of one file get two entries.
        /// </summary>
        private Dictionary<string, WorkFileData> _WorkFiles = new Dictionary<string, WorkFileData>();

        /// <summary>
        /// A second open of the same name returns the existing work file without opening again, and
        /// its TimeStampUtc is ignored.
        /// </summary>
        public string OpenWorkFile(string FileName, DateTime? TimeStampUtc)
        {
            if (!WorkFilesSupported()) ThrowFileSystemNotSupported("OpenWorkFile");

            // Note case of file name may not be the same on the local file system
            if (_WorkFiles.TryGetValue(FileName, out WorkFileData Data))
            {
                return Data.WorkFileName;
            }

            Data = OpenWorkFileInternal(FileName, TimeStampUtc);
            _WorkFiles.Add(FileName, Data); // Note case of file name may not be the same on the local file system

            return Data.WorkFileName;
        }

        /// <summary>
        /// For a temp copy, each file gets a fresh temp directory and keeps its own name, so
        /// "docs/report.txt" becomes report.txt inside a new directory. If the subclass open fails,
        /// that directory is removed and the exception is rethrown. The time stamp is applied only
        /// to temp copies.
        /// </summary>
        protected WorkFileData OpenWorkFileInternal(string FileName, DateTime? TimeStampUtc)
        {
            CheckConnection();

            WorkFileData Data = new WorkFileData();
            Data.IsTempFile = OpenWorkFileRequiresTempFile();

            if (Data.IsTempFile)
            {
                Data.WorkFileName =
                  FileTools.CombinePath(new[] { FileTools.MakeTempDir(null), FileTools.GetFileName(FileName) });
            }
            else
            {
                Data.WorkFileName = FileName;
            }

            try
            {
                DoOpenWorkFile(FileName, Data.WorkFileName);
            }
            catch
            {
                if (Data.IsTempFile)
                {
                    FileTools.DeleteDirectory(FileTools.GetFilePath(Data.WorkFileName), true);
                }
                throw;
            }

            if (Data.IsTempFile)
            {
                if (TimeStampUtc != null)
                {
                    FileTools.SetFileLastWriteTimeUtc(Data.WorkFileName, (DateTime)TimeStampUtc, false);
                }
            }

            return Data;
        }

        /// <summary>
        /// Throws for a name that was not opened. For non-temp work files it returns at once, since
        /// the edits were made on the file itself.
        /// </summary>
        public void SaveWorkFile(string FileName)
        {
            if (!WorkFilesSupported()) ThrowFileSystemNotSupported("SaveWorkFile");

            // Note case of file name may not be the same on the local file system
            if (!_WorkFiles.TryGetValue(FileName, out WorkFileData Data))
            {
                throw new GenericFileSystemException("Work file \"" + FileName + "\" is not open", null);
            }

            if (!Data.IsTempFile) return;

            // if here then Data.IsTempFile must be true
            CheckConnection();

            DoSaveWorkFile(FileName, Data.WorkFileName);

            // The saved file's parent listing may now show a new size or time.
            InvalidateCacheFile(FileName);
        }

        /// <summary>
        /// An unknown name is ignored. Closing does not save, so unsaved edits to a temp copy are
        /// lost with its directory.
        /// </summary>
        public void CloseWorkFile(string FileName)
        {
            if (!WorkFilesSupported()) ThrowFileSystemNotSupported("CloseWorkFile");

            // Note case of file name may not be the same on the local file system
            if (!_WorkFiles.TryGetValue(FileName, out WorkFileData Data))
            {
                return;
            }

            DeleteWorkFile(Data);

            _WorkFiles.Remove(FileName); // Note case of file name may not be the same on the local file system
        }

        /// <summary>
        /// Deletes the whole temp directory that OpenWorkFileInternal made, and swallows any error.
        /// For a non-temp work file it does nothing, so the real file is never deleted.
        /// </summary>
        protected void DeleteWorkFile(WorkFileData WorkFileData)
        {
            if (WorkFileData.IsTempFile)
            {
                try
                {
                    FileTools.DeleteDirectory(FileTools.GetFilePath(WorkFileData.WorkFileName), true);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Called from Dispose; CheckConnection runs before the local temp directories are removed
        /// and the table is cleared.
        /// </summary>
        private void CloseWorkFiles()
        {
            CheckConnection();

            foreach (WorkFileData Item in _WorkFiles.Values)
            {
                DeleteWorkFile(Item);
            }

            _WorkFiles.Clear();
        }

        // archiving --------------
        protected internal virtual string GetArchiveStorageFileName(string FileName)
        {
            return string.Empty;
        }

        private string _ArchiveBaseDirectory = string.Empty;

        public string ArchiveBaseDirectory
        {
            get => _ArchiveBaseDirectory;
            set => _ArchiveBaseDirectory = value;
        }

        private string _ArchiveExt = string.Empty;

        public string ArchiveExt
        {
            get => _ArchiveExt;
            set => _ArchiveExt = value;
        }

        private bool _ArchiveZipContents = true;

        public bool ArchiveZipContents
        {
            get => _ArchiveZipContents;
            set => _ArchiveZipContents = value;
        }

        /// <summary>
        /// Default patterns passed to RevisionArchive.ZipExcludePatterns by ArchiveFile.
        /// </summary>
        private string _ArchiveZipExcludePatterns = "*.zip;*.mdb";

        public string ArchiveZipExcludePatterns
        {
            get => _ArchiveZipExcludePatterns;
            set => _ArchiveZipExcludePatterns = value;
        }

        public bool ArchiveStoreUnchangedFiles
        {
            get => _ArchiveStoreUnchangedFiles;
            set => _ArchiveStoreUnchangedFiles = value;
        }

        /// <summary>
        /// Copies the current settings into a new RevisionArchive. It then gets a work copy through
        /// OpenWorkFileInternal, which does not record it in _WorkFiles, and adds it with the
        /// original FileName. The copy is released in finally even if AddFile throws.
        /// </summary>
        public void ArchiveFile(string FileName, string Description, string Custom, DateTime? TimeStampUtc)
        {
            if (!ArchivingSupported()) ThrowFileSystemNotSupported("ArchiveFile");

            RevisionArchive Archive = new RevisionArchive(GetArchiveFileName(FileName));
            Archive.ZipContents = ArchiveZipContents;
            Archive.ZipExcludePatterns = ArchiveZipExcludePatterns;
            Archive.StoreUnchangedFiles = ArchiveStoreUnchangedFiles;

            // it is a REQUIREMENT of OpenWorkFileInternal that we call CheckConnection here
            CheckConnection();

            // open a work file
            WorkFileData Data = OpenWorkFileInternal(FileName, TimeStampUtc);

            try
            {
                Archive.AddFile(Data.WorkFileName, Description, FileName, Custom);
            }
            finally
            {
                DeleteWorkFile(Data);
            }

        }

        public void ArchiveFile(string FileName, string Description, string Custom)
        {
            ArchiveFile(FileName, Description, Custom, null);
        }

        public void ArchiveFile(string FileName)
        {
            ArchiveFile(FileName, string.Empty, string.Empty, null);
        }

        protected virtual void DoExtractArchive(RevisionArchive Archive, string ExtractToFileName, int RevisionNo)
        {
        }

        /// <summary>
        /// The subclass writes the chosen revision to FileName, and the parent listing is then
        /// invalidated.
        /// </summary>
        public void ExtractArchive(string FileName, int RevisionNo)
        {
            if (!ArchivingSupported()) ThrowFileSystemNotSupported("ArchiveFile");

            CheckUnderRoot(FileName);

            RevisionArchive Archive = new RevisionArchive(GetArchiveFileName(FileName));
            DoExtractArchive(Archive, FileName, RevisionNo);

            InvalidateCacheFile(FileName);
        }

        /// <summary>
        /// ArchiveExt is appended without a separator, so ".rev" turns a storage path ending in
        /// "b.txt" into one ending in "b.txt.rev".
        /// </summary>
        public string GetArchiveFileName(string FileName)
        {
            return GetArchivePath(FileName) + ArchiveExt;
        }

        public string GetArchivePath(string FileName)
        {
            if (string.IsNullOrEmpty(ArchiveBaseDirectory))
            {
                throw new GenericFileSystemException("No ArchiveBaseDirectory specified", null);
            }

            // Trimming makes a name of only whitespace count as empty and throw.
            string AStorageFileName = GetArchiveStorageFileName(FileName).Trim();
            if (AStorageFileName == string.Empty)
            {
                throw new GenericFileSystemException(
                  "Cannot get archive storage file name for file \"" + FileName + "\"", null);
            }

            // The archive lives under ArchiveBaseDirectory at the storage name the subclass
            // supplies.
            return FileTools.CombinePath(new string[] { ArchiveBaseDirectory, AStorageFileName });
        }

        // read only shared open of a file ----
        protected virtual Stream DoOpenFileStreamReadOnly(string FileName)
        {
            // The base returns null; OpenFileStreamReadOnly calls it only when
            // OpenFileStreamReadOnlySupported is true.
            return null;
        }

        public Stream OpenFileStreamReadOnly(string FileName)
        {
            if (!OpenFileStreamReadOnlySupported()) ThrowFileSystemNotSupported("OpenFileStreamReadOnly");

            CheckConnection();
            CheckUnderRoot(FileName);

            return DoOpenFileStreamReadOnly(FileName);
        }

        public delegate void BeforeOpenFileStreamReadOnlyEventHandler(object Sender, OpenFileStreamReadOnlyEventArgs e);

        // derived functions will not forget to call this BEFORE opening the file
        protected virtual void OnBeforeOpenFileStreamReadOnly(OpenFileStreamReadOnlyEventArgs e)
        {
            // Raises BeforeOpenFileStreamReadOnly; nothing in this class calls this method.
            BeforeOpenFileStreamReadOnly?.Invoke(this, e);
        }

        public event BeforeOpenFileStreamReadOnlyEventHandler BeforeOpenFileStreamReadOnly;

        // returns -1 if bytes in both files are the same
        // else returns the number of bytes processed before a mismatch shows up
        public long CompareFiles(string FileName1, GenericFileSystem FileSystem2, string FileName2)
        {
            long Result;

            // Both streams are disposed even if the comparison throws. FileSystem2 does its own
            // support, connection and root checks.
            using (Stream Stream1 = OpenFileStreamReadOnly(FileName1))
            {
                using (Stream Stream2 = FileSystem2.OpenFileStreamReadOnly(FileName2))
                {
                    // Progress is reported through this instance's FileProgress event, and a
                    // handler can cancel the compare.
                    Result = StreamTools.Compare(Stream1, Stream2, false, StreamProgressCallback);
                }
            }

            return Result;
        }

        private bool StreamProgressCallback(long BytesProcessed)
        {
            // Returns false once a FileProgress handler sets CancelProcess.
            return CallProgressEvent(BytesProcessed);
        }

        public uint GetFileCrc32(string FileName)
        {
            // The stream is disposed after the whole file has been read for the CRC.
            using (Stream FileStream = OpenFileStreamReadOnly(FileName))
            {
                return Crc32.GetStreamCRC32(FileStream);
            }
        }

        // patch for UK Daylight Savings Time Problem ---------------
        private TimeSpan _TimeDifferenceToLocalTime = TimeSpan.Zero;

        /// <summary>
        /// Only stored here and copied by Clone; nothing else in this class reads it.
        /// </summary>
        public TimeSpan TimeDifferenceToLocalTime
        {
            get => _TimeDifferenceToLocalTime;
            set => _TimeDifferenceToLocalTime = value;
        }

        protected virtual void DoSetLastWriteTimeUtc(string FileName, DateTime TimeStamp)
        {
        }

        /// <summary>
        /// The base returns false; nothing in this class reads it.
        /// </summary>
        public virtual bool SetFileTimesIsUnreliable => false;

        /// <summary>
        /// Returns true if a target file system file may be updated with 
        /// new content but with the same time stamp.
        /// </summary>
        public virtual bool RefreshForUpdatedTimeStamps => false;

        public void SetLastWriteTimeUtc(string FileName, DateTime TimeStamp)
        {
            // Unsupported file systems throw before connecting.
            if (!SetLastWriteTimeUtcSupported()) ThrowFileSystemNotSupported("SetTimeStampUtc");

            CheckConnection();
            CheckUnderRoot(FileName);

            DoSetLastWriteTimeUtc(FileName, TimeStamp);

            // A new time stamp changes the parent listing, so the cache entry is dropped.
            InvalidateCacheFile(FileName);
        }

        /// <summary>
        /// The base returns -1; nothing in this class reads it.
        /// </summary>
        public virtual int DaysOldFileDateNoTime => -1;

        // disk space ---------------
        protected virtual long DoDirectoryFreeSpace(string DirectoryPath)
        {
            // The base returns 0; it is reached only when DirectoryFreeSpaceSupported is true.
            return 0;
        }

        public long DirectoryFreeSpace(string DirectoryPath)
        {
            if (!DirectoryFreeSpaceSupported()) ThrowFileSystemNotSupported("DirectoryFreeSpace");

            CheckConnection();
            CheckUnderRoot(DirectoryPath);

            return DoDirectoryFreeSpace(DirectoryPath);
        }

        public long DirectoryFreeSpace()
        {
            // Passes RootDirectory. When it is null or empty the root check is skipped, and the
            // subclass receives that value.
            return DirectoryFreeSpace(RootDirectory);
        }

        protected virtual long DoDirectoryTotalSpace(string DirectoryPath)
        {
            return 0;
        }

        public long DirectoryTotalSpace(string DirectoryPath)
        {
            if (!DirectoryTotalSpaceSupported()) ThrowFileSystemNotSupported("DirectoryTotalSpace");

            CheckConnection();
            CheckUnderRoot(DirectoryPath);

            return DoDirectoryTotalSpace(DirectoryPath);
        }

        public long DirectoryTotalSpace()
        {
            // Same as DirectoryFreeSpace(): the root directory is the one measured.
            return DirectoryTotalSpace(RootDirectory);
        }

        // progress interface -----------------------
        protected bool CallProgressEvent(long ProcessedSize)
        {
            FileProgressEventArgs Args = new FileProgressEventArgs(ProcessedSize);
            OnFileProgress(Args);
            return (!Args.CancelProcess);
        }

        public delegate void FileProgressEventHandler(object Sender, FileProgressEventArgs e);

        protected virtual void OnFileProgress(FileProgressEventArgs e)
        {
            FileProgress?.Invoke(this, e);
        }

        public event FileProgressEventHandler FileProgress;

        /// <summary>
        /// Returns FileName unchanged when it is free. Otherwise it strips any trailing "(n)"
        /// suffix and lists siblings whose names match "name (*)ext", then picks a number above
        /// every suffix number it finds. If GetFileNameUniqueSuffixNumber reports 2 and 5 for two
        /// such siblings, Index ends at 6 and the result is "name (6)ext".
        /// </summary>
        public string MakeFileNameUniqueByNumber(string FileName, bool IncludeSpace = true)
        {
            // finding file name (number) that works ---------
            if (!FileExists(FileName)) return FileName;

            string NewFileName = FileTools.GetFileNameNoExt(FileName);
            string NewFileExt = FileTools.GetFileExt(FileName);

            string NumberMatchPattern = null;
            if (IncludeSpace)
            {
                NumberMatchPattern = " ";
            }
            else
            {
                NumberMatchPattern = "";
            }

            // Clamped to at least 2, so the first generated name is "(2)" and never "(0)" or
            // "(1)".
            int Index = FileTools.GetFileNameUniqueSuffixNumber(FileName, IncludeSpace);
            if (Index < 2)
            {
                Index = 2;
            }

            // With IncludeSpace the pattern removes a trailing " (digits)", so "Report (3)"
            // becomes "Report"; without it, "Report(3)" becomes "Report".
            NewFileName = Regex.Replace(NewFileName, NumberMatchPattern + "\\([0-9]+\\)$", string.Empty);

            // Goes through DirectoryGetSortedList, so the listing may come from the cache.
            foreach (DirectoryListItem DirItem in DirectoryGetFiles(FileTools.GetFilePath(FileName),
              FileTools.GetFileName(NewFileName) + NumberMatchPattern + "(*)" + NewFileExt))
            {
                int MaxIndex = FileTools.GetFileNameUniqueSuffixNumber(DirItem.FileName, IncludeSpace);
                // Index is raised past every number found, so gaps are not reused.
                if (MaxIndex >= Index)
                {
                    Index = MaxIndex + 1;
                }
            }

            return NewFileName + NumberMatchPattern + "(" + Index + ")" + NewFileExt;

        }

        // ICloneable
        public virtual object Clone()
        {
            // Needs a parameterless constructor on the runtime type. Only the credentials, both
            // roots and TimeDifferenceToLocalTime are copied. Cache, events, work files, archive
            // settings, DebugMode and the safety flag keep their defaults.
            GenericFileSystem FileSystem = (GenericFileSystem)Activator.CreateInstance(GetType());

            FileSystem.ConnectionUserName = ConnectionUserName;
            FileSystem.ConnectionPassword = ConnectionPassword;

            FileSystem.TopLevelRootDirectory = TopLevelRootDirectory;
            // Setting RootDirectory here also runs the clone's RootDirectoryChanged hook.
            FileSystem.RootDirectory = RootDirectory;

            FileSystem.TimeDifferenceToLocalTime = TimeDifferenceToLocalTime;

            return FileSystem;
        }
    }

    #endregion  // Generic File System
}
