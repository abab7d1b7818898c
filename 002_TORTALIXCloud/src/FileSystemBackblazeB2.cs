/*
 * Exposes a Backblaze B2 bucket as a GenericFileSystem by forwarding listing, existence checks,
 * directory creation, deletes, downloads and uploads to a BackblazeB2 client. DoOpenConnection
 * builds the client from ConnectionUserName and ConnectionPassword and connects it. It may then
 * split a "BackblazeB2:" root into a bucket name and a root path. The bucket itself is looked up
 * lazily on first use and cached until BucketName changes. Client progress events are relayed to
 * the base progress callback, whose answer decides whether a transfer is cancelled. Transfers pair
 * only with FileSystemWindows, and reads, work files and archive extraction all pass through local
 * temporary files.
 */
using TORTALIX.General;
using System;
using System.IO;
using System.Collections.Generic;

namespace TORTALIX.Cloud
{
    public class FileSystemBackblazeB2 : GenericFileSystem
    {
        public FileSystemBackblazeB2()
        {
        }

        public override string FileSystemTypeName
        {
            get
            {
                return "BackblazeB2";
            }
        }

        public override string Description
        {
            get
            {
                return "Backblaze B2 (BETA)";
            }
        }

        public override string Location
        {
            get
            {
                return "BackblazeB2," + this.ConnectionUserName;
            }
        }

        /// <summary>
        /// Null while disconnected; GetConnected reports the connection state from this field
        /// alone, and every client call below assumes it is set.
        /// </summary>
        private BackblazeB2 _Client;

        private string _BucketName;
        public string BucketName
        {
            get { return _BucketName; }
            set
            {
                _BucketName = value;
                // Clearing the cached bucket forces the next read of Bucket to search again under
                // the new name.
                _Bucket = null;
            }
        }

        private BackblazeB2Bucket _Bucket;
        private BackblazeB2Bucket Bucket
        {
            get
            {
                // Resolves the bucket once per name by listing all buckets and comparing
                // lower-cased names, so "Docs" matches "docs". If several match, the last one
                // listed is kept. Returns null while BucketName is null, and throws when no bucket
                // matches.
                if (_Bucket == null && this.BucketName != null)
                {
                    foreach (BackblazeB2Bucket Bucket in this._Client.ListBuckets())
                    {
                        if (Bucket.Name.ToLower() == this.BucketName.ToLower())
                        {
                            this._Bucket = Bucket;
                        }
                    }
                    if (this._Bucket == null)
                    {
                        throw new Exception("Bucket does not exist: " + this.BucketName);
                    }
                }
                return this._Bucket;
            }
        }

        /// <summary>
        /// The client is created and connected before the root is parsed, so a bucket name found in
        /// the root is only resolved later, by the first call that needs Bucket.
        /// </summary>
        protected override void DoOpenConnection()
        {
            if (this.TopLevelRootDirectory == null)
            {
                this.TopLevelRootDirectory = @"\";
            }

            this.CreateClient();

            try
            {
                this._Client.Connect();

                this.CheckRootForLocation();
            }
            catch
            {
                // On any failure the client is dropped so GetConnected reports false, then the
                // original exception is rethrown.
                this.DestroyClient();
                throw;
            }

            // Falls back to TopLevelRootDirectory, which is "\" unless it was set before
            // connecting, when no root was given or parsed.
            if (this.RootDirectory == null)
            {
                this.RootDirectory = this.TopLevelRootDirectory;
            }
        }

        /// <summary>
        /// Replaces any existing client, builds a new one from the connection credentials and
        /// subscribes both progress events.
        /// </summary>
        private void CreateClient()
        {
            if (this._Client != null)
            {
                this.DestroyClient();
            }
            this._Client = new BackblazeB2(this.ConnectionUserName,
                                                    this.ConnectionPassword);
            this._Client.DownloadProgress += new BackblazeB2.DownloadProgressEventHandler(this.Client_DownloadProgress);
            this._Client.UploadProgress += new BackblazeB2.UploadProgressEventHandler(this.Client_UploadProgress);
        }

        /// <summary>
        /// Must only run while a client exists. Unsubscribing with fresh delegate instances works
        /// because delegates compare equal when their target and method match.
        /// </summary>
        private void DestroyClient()
        {
            this._Client.DownloadProgress -= new BackblazeB2.DownloadProgressEventHandler(this.Client_DownloadProgress);
            this._Client.UploadProgress -= new BackblazeB2.UploadProgressEventHandler(this.Client_UploadProgress);
            this._Client = null;
        }

        /// <summary>
        /// A false answer from the base progress callback sets Cancel, which asks the client to
        /// stop. Upload and Download then turn the client's false result into a cancellation
        /// exception.
        /// </summary>
        private void Client_UploadProgress(object Sender, BackblazeB2TransferProgressEventArgs e)
        {
            e.Cancel = !base.CallProgressEvent(e.BytesTransferred);
        }

        /// <summary>
        /// Same relay as for uploads.
        /// </summary>
        private void Client_DownloadProgress(object Sender, BackblazeB2TransferProgressEventArgs e)
        {
            e.Cancel = !base.CallProgressEvent(e.BytesTransferred);
        }

        public BackblazeB2Bucket[] ListBuckets()
        {
            return this._Client.ListBuckets();
        }

        /// <summary>
        /// Only a root that begins with "BackblazeB2:" is rewritten: its colon-separated fields at
        /// positions 1 and 2 become the bucket name and the new root directory. Any other root, or
        /// no root at all, is left alone.
        /// </summary>
        public void CheckRootForLocation()
        {
            if (!base.HaveRootDirectory)
            {
                return;
            }
            if (!this.RootDirectory.StartsWith(@"BackblazeB2:"))
            {
                return;
            }
            this.BucketName = StrTools.ExtractStr(this.RootDirectory, ":", 1);
            this.RootDirectory = StrTools.ExtractStr(this.RootDirectory, ":", 2);

        }


        protected override void DoCloseConnection()
        {
            this.DestroyClient();
        }

        protected override bool GetConnected()
        {
            return this._Client != null;
        }

        /// <summary>
        /// There is no current-directory state here, so setting it is ignored and reading it
        /// returns null.
        /// </summary>
        protected override void DoSetCurrentDirectory(string DirectoryPath)
        {
        }

        protected override string DoGetCurrentDirectory()
        {
            return null;
        }

        /// <summary>
        /// Filters the client's listing by FilePatterns; being an iterator, it only calls the
        /// client once enumeration begins.
        /// </summary>
        protected override IEnumerable<DirectoryListItem> DoDirectoryGetList(string DirectoryPath, string FilePatterns)
        {
            foreach (DirectoryListItem Item in this._Client.DirectoryList(this.Bucket, DirectoryPath))
            {
                if (FileTools.FilePatternsMatch(FilePatterns, Item.FileName))
                {
                    yield return Item;
                }
            }
        }

        protected override FileInfoCache DoTryGetFileInfo(string FileName)
        {
            return this._Client.FileInfo(Bucket, FileName);
        }

        protected override bool DoFileExists(string FileName)
        {
            return this._Client.FileExists(Bucket, FileName);
        }

        protected override bool DoDirectoryExists(string FileName)
        {
            return this._Client.DirExists(Bucket, FileName);
        }

        /// <summary>
        /// Copy and move within the bucket are all reported as unsupported.
        /// </summary>
        public override bool CopyFileSupported()
        {
            return false;
        }

        public override bool CopyDirectorySupported()
        {
            return false;
        }

        public override bool MoveFileSupported()
        {
            return false;
        }

        public override bool MoveDirectorySupported()
        {
            return false;
        }

        /// <summary>
        /// FileSystemWindows is the only accepted transfer partner, in either direction.
        /// </summary>
        protected override bool DoTransferFileToAnotherFileSystemSupported(GenericFileSystem DestFileSystem)
        {
            if (DestFileSystem is FileSystemWindows)
            {
                return true;
            }
            return false;
        }

        protected override bool DoTransferFileFromAnotherFileSystemSupported(GenericFileSystem SourceFileSystem)
        {
            if (SourceFileSystem is FileSystemWindows)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Downloads into a temporary file first and replaces the destination only afterwards, so a
        /// failed or cancelled download leaves an existing destination file in place.
        /// </summary>
        protected override void DoTransferFileToAnotherFileSystem(string SourceFileName, string DestFileName, GenericFileSystem DestFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc)
        {
            if (!(DestFileSystem is FileSystemWindows))
            {
                base.ThrowFileSystemNotSupported("Transfer", DestFileSystem);
            }

            // Parent folders are made before the overwrite check and before any download starts.
            if (CreateDirectoriesAsNeeded)
            {
                string Dir = FileTools.GetFilePath(DestFileName);
                if (!FileTools.DirectoryExists(Dir))
                {
                    FileTools.CreateDirectory(Dir);
                }
            }

            if (!AllowOverwrite && FileTools.FileExists(DestFileName))
            {
                throw new Exception("Destination file \"" + DestFileName + "\" already exists");
            }

            if (DestFileSystem is FileSystemWindows)
            {
                string TempFileName = FileTools.MakeTempFileName();
                try
                {
                    this.Download(SourceFileName, TempFileName);
                    // The destination is deleted first so that the temporary file can take its
                    // name.
                    FileTools.DeleteFile(DestFileName, true);
                    FileTools.MoveFile(TempFileName, DestFileName);
                }
                finally
                {
                    // Runs whether or not the move happened, removing the temporary file if it is
                    // still there.
                    FileTools.DeleteFile(TempFileName);
                }
            }

            // The timestamp is set through the destination file system, because this one reports
            // SetLastWriteTimeUtc as unsupported.
            if (TimeStampUtc.HasValue)
            {
                DestFileSystem.SetLastWriteTimeUtc(DestFileName, TimeStampUtc.Value);
            }
        }

        protected override void DoTransferFileFromAnotherFileSystem(string SourceFileName, string DestFileName, GenericFileSystem SourceFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc)
        {
            if (!(SourceFileSystem is FileSystemWindows))
            {
                base.ThrowFileSystemNotSupported("Transfer", SourceFileSystem);
            }

            if (SourceFileSystem is FileSystemWindows)
            {
                // Uploads straight from the local source path, with the same overwrite rule as
                // Upload.
                this.Upload(SourceFileName, DestFileName, AllowOverwrite);
            }
        }

        /// <summary>
        /// This and the two delete methods below forward to the client with the resolved bucket, so
        /// the first of them may trigger the bucket lookup.
        /// </summary>
        public override void DoCreateDirectory(string DirPath)
        {
            this._Client.CreateDir(Bucket, DirPath);
        }

        protected override void DoDeleteFile(string FileName, bool DeleteReadOnlyFile)
        {
            this._Client.DeleteFile(Bucket, FileName);
        }

        protected override void DoDeleteDirectory(string DirectoryPath, bool DeleteContents)
        {
            this._Client.DeleteDir(Bucket, DirectoryPath);
        }

        public override bool WorkFilesSupported()
        {
            return true;
        }

        /// <summary>
        /// Work files always go through a local temporary copy: opening downloads it, and saving
        /// uploads it back with overwrite allowed.
        /// </summary>
        protected override bool OpenWorkFileRequiresTempFile()
        {
            return true;
        }

        protected override void DoOpenWorkFile(string FileName, string WorkFileName)
        {
            this.Download(FileName, WorkFileName);
        }

        protected override void DoSaveWorkFile(string FileName, string WorkFileName)
        {
            this.Upload(WorkFileName, FileName, true);
        }

        public override bool ArchivingSupported()
        {
            return true;
        }

        /// <summary>
        /// Builds a storage name per account and bucket. For example, user "u1", bucket "docs" and
        /// file "\a.txt" give "BB2_u1_docs\a.txt". Reading Bucket here may trigger the bucket
        /// lookup.
        /// </summary>
        protected override string GetArchiveStorageFileName(string FileName)
        {
            return "BB2_" + this.ConnectionUserName + "_" + this.Bucket.Name + FileName;
        }

        /// <summary>
        /// Writes the requested revision to a temporary file and uploads it over ExtractToFileName;
        /// the temporary file is deleted in every case.
        /// </summary>
        protected override void DoExtractArchive(RevisionArchive Archive, string ExtractToFileName, int RevisionNo)
        {
            string WorkFile = FileTools.MakeTempFile();
            try
            {
                Archive.ExtractFile(WorkFile, RevisionNo);
                this.DoSaveWorkFile(ExtractToFileName, WorkFile);
            }
            finally
            {
                FileTools.DeleteFile(WorkFile, true);
            }
        }

        public override bool OpenFileStreamReadOnlySupported()
        {
            return true;
        }

        /// <summary>
        /// Downloads to a temporary file and returns a stream over it that deletes the file on
        /// Close. If the download fails, the file is deleted here instead and the error is
        /// rethrown.
        /// </summary>
        protected override System.IO.Stream DoOpenFileStreamReadOnly(string FileName)
        {
            string TempFile = FileTools.MakeTempFile();
            try
            {
                this.Download(FileName, TempFile);
            }
            catch
            {
                FileTools.DeleteFile(TempFile, true);
                throw;
            }

            return new FileSystemBackblazeB2Stream(TempFile);
        }

        public override bool SetLastWriteTimeUtcSupported()
        {
            return false;
        }

        public override bool SetFileTimesIsUnreliable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Neither free nor total space is offered for B2.
        /// </summary>
        public override bool DirectoryFreeSpaceSupported()
        {
            return false;
        }

        public override bool DirectoryTotalSpaceSupported()
        {
            return false;
        }

        /// <summary>
        /// A false result from the client is raised as a cancelled-download exception.
        /// </summary>
        private void Download(string SourceFileName, string DestFileName)
        {
            if (!this._Client.DownloadFile(Bucket, SourceFileName, DestFileName))
            {
                throw new Exception("Download was cancelled");
            }
        }

        /// <summary>
        /// Without AllowOverwrite, an existing remote file stops the upload before UploadFile is
        /// called. A false result from the client is raised as a cancellation.
        /// </summary>
        private void Upload(string SourceFileName, string DestFileName, bool AllowOverwrite)
        {
            if (!AllowOverwrite && this._Client.FileExists(Bucket, DestFileName))
            {
                throw new Exception("Destination file \"" + DestFileName + "\" already exists");
            }
            if (!this._Client.UploadFile(Bucket, SourceFileName, DestFileName))
            {
                throw new Exception("Upload was cancelled");
            }
        }
    }
}
