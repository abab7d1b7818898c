/*
 * Exposes a Dropbox account as a GenericFileSystem on top of a DropboxV1 client, built from the
 * app key and secret plus any stored access token. A two-stage login, Login then LoginStage2,
 * obtains the token. The token is kept in AccessToken and saved and restored through the custom
 * connection details. Connecting checks that the account's user id still equals ConnectionUserName
 * when one is set, after reducing a "Dropbox:" root to its path part. Progress events decide
 * cancellation, transfers pair only with FileSystemWindows, and reads, work files and archive
 * extraction go through local temporary files.
 */
using TORTALIX.General;
using System;
using System.IO;
using System.Collections.Generic;

namespace TORTALIX.Cloud
{
    public class FileSystemDropboxV1 : GenericFileSystem
    {
        public FileSystemDropboxV1()
        {

        }

        public override string FileSystemTypeName
        {
            get
            {
                return "Dropbox";
            }
        }

        public override string Description
        {
            get
            {
                return "Dropbox";
            }
        }

        public override string Location
        {
            get
            {
                return "Dropbox," + this.DropboxUserId;
            }
        }

        /// <summary>
        /// Null while disconnected; GetConnected depends only on this field, and every client call
        /// below assumes it is set.
        /// </summary>
        private DropboxV1 _Client;

        private string _DropboxAppKey;
        public string DropboxAppKey
        {
            get { return _DropboxAppKey; }
            set { _DropboxAppKey = value; }
        }

        private string _DropboxAppSecret;
        public string DropboxAppSecret
        {
            get { return _DropboxAppSecret; }
            set { _DropboxAppSecret = value; }
        }

        private string _AccessToken;
        public string AccessToken
        {
            get { return _AccessToken; }
            set { _AccessToken = value; }
        }

        /// <summary>
        /// Read-only; filled from the client on each successful connect and used in Location and in
        /// archive storage names.
        /// </summary>
        private string _DropboxUserId;
        public string DropboxUserId
        {
            get { return _DropboxUserId; }
        }

        private string _DropboxAccountName;
        public string DropboxAccountName
        {
            get { return _DropboxAccountName; }
        }

        /// <summary>
        /// Only the access token is persisted here, under the key "AccessToken".
        /// </summary>
        public override Dictionary<string, string> GetCustomConnectionDetails()
        {
            return new Dictionary<string, string> { { "AccessToken", this.AccessToken } };
        }

        /// <summary>
        /// Reads the token back using a case-insensitive key match; all other keys are ignored.
        /// </summary>
        public override void SetCustomConnectionDetails(Dictionary<string, string> List)
        {
            foreach (KeyValuePair<string, string> KeyValue in List)
            {
                if (KeyValue.Key.ToLower() == "accesstoken")
                {
                    this.AccessToken = KeyValue.Value;
                }
            }
        }


        /// <summary>
        /// First login stage: creates a client only when none exists, then hands CallBackURL to it.
        /// </summary>
        public void Login(string CallBackURL)
        {
            if (this._Client == null)
            {
                this.CreateClient();
            }
            this._Client.Login(CallBackURL);
        }

        /// <summary>
        /// Reuses any client left from Login, then copies the client's access token into
        /// AccessToken so it can be saved and used by later connections.
        /// </summary>
        public void LoginStage2()
        {
            if (this._Client == null)
            {
                this.CreateClient();
            }
            this._Client.LoginStage2();
            this.AccessToken = this._Client.AccessToken;
        }

        /// <summary>
        /// Unlike the B2 version, the root is checked before the client is made. After Connect, the
        /// user id and account name are copied from the client.
        /// </summary>
        protected override void DoOpenConnection()
        {
            if (this.TopLevelRootDirectory == null)
            {
                this.TopLevelRootDirectory = @"\";
            }

            this.CheckRootForLocation();

            this.CreateClient();

            try
            {
                this._Client.Connect();
                this._DropboxUserId = this._Client.UserId;
                this._DropboxAccountName = this._Client.AccountName;
                // ConnectionUserName holds the expected Dropbox user id. When it is set, a
                // different id fails the connection and the catch below drops the client.
                if (!string.IsNullOrEmpty(this.ConnectionUserName))
                {
                    if (this.DropboxUserId != this.ConnectionUserName)
                    {
                        throw new Exception("Dropbox account user account id does not match since the last time you connected");
                    }
                }

            }
            catch
            {
                // Clearing the client makes GetConnected false before the exception continues.
                this.DestroyClient();
                throw;
            }

            if (this.RootDirectory == null)
            {
                this.RootDirectory = this.TopLevelRootDirectory;
            }
        }

        /// <summary>
        /// Pre-sets the stored token on the new client when there is one, so a connection can open
        /// without logging in again.
        /// </summary>
        private void CreateClient()
        {
            if (this._Client != null)
            {
                this.DestroyClient();
            }
            this._Client = new DropboxV1(this.DropboxAppKey, this.DropboxAppSecret);
            if (!string.IsNullOrEmpty(this.AccessToken))
            {
                this._Client.AccessToken = this.AccessToken;
            }
            this._Client.DownloadProgress += new DropboxV1.DownloadProgressEventHandler(this.Client_DownloadProgress);
            this._Client.UploadProgress += new DropboxV1.UploadProgressEventHandler(this.Client_UploadProgress);
        }

        /// <summary>
        /// Requires a client to exist. Equal delegates let the fresh instances remove the ones
        /// added in CreateClient.
        /// </summary>
        private void DestroyClient()
        {
            this._Client.DownloadProgress -= new DropboxV1.DownloadProgressEventHandler(this.Client_DownloadProgress);
            this._Client.UploadProgress -= new DropboxV1.UploadProgressEventHandler(this.Client_UploadProgress);
            this._Client = null;
        }

        /// <summary>
        /// A false answer from the base progress callback marks the transfer cancelled, which
        /// Upload and Download turn into an exception.
        /// </summary>
        private void Client_UploadProgress(object Sender, DropboxV1TransferProgressEventArgs e)
        {
            e.Cancel = !base.CallProgressEvent(e.BytesTransferred);
        }

        private void Client_DownloadProgress(object Sender, DropboxV1TransferProgressEventArgs e)
        {
            e.Cancel = !base.CallProgressEvent(e.BytesTransferred);
        }

        /// <summary>
        /// Only a root starting with "Dropbox:" is changed, to its colon-separated field at
        /// position 2. Unlike the B2 form, no bucket part is kept.
        /// </summary>
        public void CheckRootForLocation()
        {
            if (!base.HaveRootDirectory)
            {
                return;
            }
            if (!this.RootDirectory.StartsWith(@"Dropbox:"))
            {
                return;
            }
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
        /// There is no current-directory state: setting it is ignored and reading it returns null.
        /// </summary>
        protected override void DoSetCurrentDirectory(string DirectoryPath)
        {
        }

        protected override string DoGetCurrentDirectory()
        {
            return null;
        }

        /// <summary>
        /// Being an iterator, it only asks the client for the listing once enumeration starts;
        /// items are filtered by FilePatterns.
        /// </summary>
        protected override IEnumerable<DirectoryListItem> DoDirectoryGetList(string DirectoryPath, string FilePatterns)
        {
            foreach (DirectoryListItem Item in this._Client.DirectoryList(DirectoryPath))
            {
                if (FileTools.FilePatternsMatch(FilePatterns, Item.FileName))
                {
                    yield return Item;
                }
            }
        }

        /// <summary>
        /// Lists the parent folder using the bare file name as the pattern and returns the first
        /// match's info, or null when nothing matches. For a path like \docs\a.txt, it lists the
        /// folder part with pattern a.txt.
        /// </summary>
        protected override FileInfoCache DoTryGetFileInfo(string FileName)
        {
            foreach (DirectoryListItem Item in this.DirectoryGetList(FileTools.GetFilePath(FileName), FileTools.GetFileName(FileName)))
            {
                return Item.Info;
            }
            return null;
        }

        protected override bool DoFileExists(string FileName)
        {
            return this._Client.FileExists(FileName);
        }

        protected override bool DoDirectoryExists(string FileName)
        {
            return this._Client.DirExists(FileName);
        }

        /// <summary>
        /// Copy and move within Dropbox are reported as unsupported.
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
        /// FileSystemWindows is the only accepted transfer partner, in both directions.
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
        /// Creates the local folder if needed and enforces the overwrite rule before downloading.
        /// The download lands in a temporary file that replaces the destination only after it has
        /// finished.
        /// </summary>
        protected override void DoTransferFileToAnotherFileSystem(string SourceFileName, string DestFileName, GenericFileSystem DestFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc)
        {
            if (!(DestFileSystem is FileSystemWindows))
            {
                base.ThrowFileSystemNotSupported("Transfer", DestFileSystem);
            }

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
                    FileTools.DeleteFile(DestFileName, true);
                    FileTools.MoveFile(TempFileName, DestFileName);
                }
                finally
                {
                    FileTools.DeleteFile(TempFileName);
                }
            }

            // The timestamp is set through the destination file system, since this one does not
            // support setting it.
            if (TimeStampUtc.HasValue)
            {
                DestFileSystem.SetLastWriteTimeUtc(DestFileName, TimeStampUtc.Value);
            }
        }

        /// <summary>
        /// Uploads directly from the local source path, applying the same overwrite rule as Upload.
        /// </summary>
        protected override void DoTransferFileFromAnotherFileSystem(string SourceFileName, string DestFileName, GenericFileSystem SourceFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc)
        {
            if (!(SourceFileSystem is FileSystemWindows))
            {
                base.ThrowFileSystemNotSupported("Transfer", SourceFileSystem);
            }

            if (SourceFileSystem is FileSystemWindows)
            {
                this.Upload(SourceFileName, DestFileName, AllowOverwrite);
            }
        }

        public override void DoCreateDirectory(string DirPath)
        {
            this._Client.CreateDir(DirPath);
        }

        /// <summary>
        /// Files and directories are both deleted through the same DeleteItem call.
        /// </summary>
        protected override void DoDeleteFile(string FileName, bool DeleteReadOnlyFile)
        {
            this._Client.DeleteItem(FileName);
        }

        protected override void DoDeleteDirectory(string DirectoryPath, bool DeleteContents)
        {
            this._Client.DeleteItem(DirectoryPath);
        }

        public override bool WorkFilesSupported()
        {
            return true;
        }

        /// <summary>
        /// Work files are local temporary copies: opening downloads the file, and saving uploads it
        /// back with overwrite allowed.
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
        /// Prefixes the path with the account's user id. For example, id "12345" and "\a.txt" give
        /// "DRB_12345\a.txt". The id is only known after connecting.
        /// </summary>
        protected override string GetArchiveStorageFileName(string FileName)
        {
            return "DRB_" + DropboxUserId + FileName;
        }

        /// <summary>
        /// Writes the requested revision to a temporary file, uploads it over ExtractToFileName,
        /// and deletes the temporary file whether or not that worked.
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
        /// Downloads into a temporary file and returns a stream that deletes it on Close. A failed
        /// download removes the file here and rethrows.
        /// </summary>
        protected override Stream DoOpenFileStreamReadOnly(string FileName)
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
            return new FileSystemDropboxV1Stream(TempFile);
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
        /// Free and total space are offered here, unlike for B2.
        /// </summary>
        public override bool DirectoryFreeSpaceSupported()
        {
            return true;
        }

        /// <summary>
        /// Both space queries refresh the client's space info first and then read the updated
        /// figure.
        /// </summary>
        protected override long DoDirectoryFreeSpace(string DirectoryPath)
        {
            this._Client.GetLatestSpaceInfo();
            return this._Client.FreeSpace;
        }

        public override bool DirectoryTotalSpaceSupported()
        {
            return true;
        }

        protected override long DoDirectoryTotalSpace(string DirectoryPath)
        {
            this._Client.GetLatestSpaceInfo();
            return this._Client.TotalSpace;
        }



        /// <summary>
        /// A false result from the client is raised as a cancelled-download exception.
        /// </summary>
        private void Download(string SourceFileName, string DestFileName)
        {
            if (!this._Client.DownloadFile(SourceFileName, DestFileName))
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
            if (!AllowOverwrite && this._Client.FileExists(DestFileName))
            {
                throw new Exception("Destination file \"" + DestFileName + "\" already exists");
            }
            if (!this._Client.UploadFile(SourceFileName, DestFileName))
            {
                throw new Exception("Upload was cancelled");
            }
        }


        /// <summary>
        /// Copies the access token onto the clone so that it can connect with the same
        /// authorization.
        /// </summary>
        public override object Clone()
        {
            FileSystemDropboxV1 ReturnValue = (FileSystemDropboxV1)base.Clone();
            ReturnValue.AccessToken = this.AccessToken;
            return ReturnValue;
        }

    }
}
