using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TORTALIX.General;
using TORTALIX.WinControls;

namespace TORTALIX.Cloud
{
    /// <summary>
    /// FileSystem for Microsoft MSGraph
    /// </summary>
    public class FileSystemMSGraph : GenericFileSystem
    {
        /// <summary>
        /// Private internal client object
        /// </summary>
        private MSGraphClient _Client = null;

        /// <summary>
        /// Microsoft app client id - this is the ID of the application you need to register at https://portal.azure.com/#home to access the TORTALIX.Cloud library 
        /// </summary>
        private string _AppClientId;
        /// <summary>
        /// Microsoft app client secret - this is important, keep it safe!
        /// </summary>
        private string _AppClientSecret;
        /// <summary>
        /// Microsoft app redirect url, eg. http://localhost
        /// </summary>
        private string _RedirectURL;
        /// <summary>
        /// Whether to force user and password on connect (backup that might work instead of relying on SSO)
        /// </summary>
        private bool _ForceLogin;
        /// <summary>
        /// Microsoft drive id, to connect to
        /// </summary>
        private string _DriveId;
        /// <summary>
        /// Microsoft access token
        /// </summary>
        /// <remarks>NOT saved as part of connection details</remarks>
        private string _AccessToken;
        /// <summary>
        /// Microsoft refresh token
        /// </summary>
        private string _RefreshToken;

        /// <summary>
        /// Get the unique name of this FileSystem class
        /// </summary>
        /// <returns>Returns the string "MS OneDrive"</returns>
        public override string FileSystemTypeName
        {
            get
            {
                return "MS OneDrive";
            }
        }
        /// <summary>
        /// Get a user friendly name for this FileSystem class
        /// </summary>
        /// <returns>Returns the string "Microsoft OneDrive / Office 365"</returns>
        public override string Description
        {
            get
            {
                return "Microsoft OneDrive / Office 365";
            }
        }
        /// <summary>
        /// Get the current location where this file system is located (read only)
        /// </summary>
        /// <returns>Returns the string "OneDrive,&lt;DriveId&gt;"</returns>
        public override string Location
        {
            get
            {
                // The drive id is appended after a comma; it can be set before connecting, either
                // through SetCustomConnectionDetails or through a "OneDrive:" root prefix.
                return "OneDrive," + DriveId;
            }
        }

        /// <summary>
        /// Get/Set Microsoft app client id - this is the ID of the application you need to register at https://portal.azure.com/#home to access the TORTALIX.Cloud library
        /// </summary>
        public string AppClientId
        {
            get { return _AppClientId; }
            set { _AppClientId = value; }
        }
        /// <summary>
        /// Get/Set  Microsoft app client secret - this is important, keep it safe!
        /// </summary>
        public string AppClientSecret
        {
            get { return _AppClientSecret; }
            set { _AppClientSecret = value; }
        }
        /// <summary>
        /// Get/Set Microsoft app redirect url, eg. http://localhost
        /// </summary>
        public string RedirectURL
        {
            get { return _RedirectURL; }
            set { _RedirectURL = value; }
        }
        /// <summary>
        /// Get/Set Whether to force user and password on connect (backup that might work instead of relying on SSO)
        /// </summary>
        public bool ForceLogin
        {
            get { return _ForceLogin; }
            set { _ForceLogin = value; }
        }
        /// <summary>
        /// Get/Set Microsoft drive id, to connect to
        /// </summary>
        public string DriveId
        {
            get { return _DriveId; }
            set { _DriveId = value; }
        }
        /// <summary>
        /// Get or set Microsoft access token - be careful of this, if you're supporting interactive connections you might not want to alter this token
        /// </summary>
        public string AccessToken
        {
            get { return _AccessToken; }
            set { _AccessToken = value; }
        }
        /// <summary>
        /// Get or set Microsoft refresh token
        /// </summary>
        public string RefreshToken
        {
            get { return _RefreshToken; }
            set { _RefreshToken = value; }
        }

        /// <summary>
        /// Get the custom connection details (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <returns>Returns a dictionary containing the drive &amp; refresh tokens</returns>
        public override Dictionary<string, string> GetCustomConnectionDetails()
        {
            // The persistent details hold the drive id and refresh token but not the access token,
            // which is kept only in the volatile set below.
            return new Dictionary<string, string>()
            {   { "DriveId", DriveId },
                { "RefreshToken", RefreshToken }                };
        }

        /// <summary>
        /// Set the custom connection details (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <param name="List">The drive &amp; refresh tokens</param>
        public override void SetCustomConnectionDetails(Dictionary<string, string> List)
        {
            foreach (KeyValuePair<string, string> Item in List)
            {
                // Keys are matched case-insensitively through ToLower; other keys, including
                // "accesstoken", are ignored here and handled by the volatile setter.
                switch (Item.Key.ToLower())
                {
                    case "driveid":
                        DriveId = Item.Value;
                        break;
                    case "refreshtoken":
                        RefreshToken = Item.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Get the custom connection details for volatile stuff (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <returns>Returns a dictionary containing the access and refresh tokens</returns>
        public override Dictionary<string, string> GetCustomConnectionDetailsVolatile()
        {
            // The refresh token appears in both the persistent and the volatile sets, so whichever
            // set is applied last decides its value.
            return new Dictionary<string, string>()
            {   { "AccessToken", AccessToken },
                { "RefreshToken", RefreshToken }   };
        }

        /// <summary>
        /// Set the custom connection details for volatile stuff (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <param name="List">The access and refresh tokens required once connected</param>
        public override void SetCustomConnectionDetailsVolatile(Dictionary<string, string> List)
        {
            foreach (KeyValuePair<string, string> Item in List)
            {
                switch (Item.Key.ToLower())
                {
                    case "accesstoken":
                        AccessToken = Item.Value;
                        break;
                    case "refreshtoken":
                        RefreshToken = Item.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Open the MS Graph connection (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        protected override void DoOpenConnection()
        {
            // Default value for TopLevelRootDirectory
            if (TopLevelRootDirectory == null)
                TopLevelRootDirectory = @"\";

            // Allow a "OneDrive:" prefix on RootDirectory - that is an easy problem to introduce if you are constantly messing about with raw text file records and are not too careful with editing
            // So fix it
            CheckRootForLocation();

            // Create the MS Graph client 
            CreateClient();

            // On failure destroy the client again, otherwise you get weirdness
            try
            {
                // Configure it
                _Client.CanPopupUserSignIn = ConnectInteractive;
                // ForceLogin is applied before Connect, since sign-in behaviour is decided at
                // connect time.
                _Client.ForceLogin = ForceLogin;
                // Connect may raise TokensUpdated, which updates AccessToken and RefreshToken
                // through Client_TokensUpdated before the assignments below run.
                _Client.Connect();

                // Use the user login of the account we actually connected to
                ConnectionUserName = _Client.UserLogin;

                // Update the AccessToken and RefreshToken (for custom connections)
                AccessToken = _Client.AccessToken;
                // The tokens are copied again after Connect so they are current even if the client
                // did not raise TokensUpdated.
                RefreshToken = _Client.RefreshToken;

                // Since this value got re-set on connect, we don't want it to be used again!
                _Client.CanPopupUserSignIn = false;
            }
            catch
            {
                // Destroy client
                DestroyClient();
                // The client is cleared before rethrowing, so GetConnected stays false after a
                // failed open.
                throw;
            }

            // Default the default root directory if it has not been given
            if (RootDirectory == null)
                RootDirectory = TopLevelRootDirectory;
        }

        /// <summary>
        /// Utility method to create a client object
        /// </summary>
        private void CreateClient()
        {
            // Destroy existing client if already connected
            if (_Client != null)
                DestroyClient();

            // Create client object
            _Client = new MSGraphClient(AppClientId, AppClientSecret, RedirectURL);
            // The user name from a previous connect is passed in, which lets the client aim for
            // the same account; DoOpenConnection overwrites it afterwards with the login actually
            // used.
            _Client.UserName = ConnectionUserName;
            // Configure the objects AccessToken and RefreshToken variables
            // This is to allow a custom connection where we already have an access token (and refresh token)
            _Client.AccessToken = AccessToken;
            // Unlike the Dropbox version, null or empty tokens are passed through unchanged to the
            // client.
            _Client.RefreshToken = RefreshToken;
            // Configure event handlers
            _Client.TokensUpdated += Client_TokensUpdated;
            // TokensUpdated is subscribed along with the progress events, and all three must be
            // removed in DestroyClient to release this object.
            _Client.DownloadProgress += Client_DownloadProgress;
            _Client.UploadProgress += Client_UploadProgress;
        }

        /// <summary>
        /// Destroy a client object
        /// </summary>
        private void DestroyClient()
        {
            // Destroy event handlers
            _Client.TokensUpdated -= Client_TokensUpdated;
            // This code assumes _Client is not null; closing when no client exists throws a
            // NullReferenceException.
            _Client.DownloadProgress -= Client_DownloadProgress;
            _Client.UploadProgress -= Client_UploadProgress;
            // Clear client object
            _Client = null;
        }

        /// <summary>
        /// Respond to the client TokensUpdated event
        /// </summary>
        private void Client_TokensUpdated(object sender, EventArgs e)
        {
            // Update our access and refresh tokens, since we have those available!
            AccessToken = _Client.AccessToken;
            // _Client is read here, so the event must only fire while this client is attached,
            // which DestroyClient ensures by unsubscribing.
            RefreshToken = _Client.RefreshToken;
            // Relay the GenericFileSystem.CustomConnectionDetailsVolatileChanged event
            OnCustomConnectionDetailsVolatileChanged();
        }

        /// <summary>
        /// Client event listener for upload progress
        /// </summary>
        private void Client_UploadProgress(object Sender, MSGraphClientProgressEventArgs e)
        {
            // A false result from CallProgressEvent cancels the transfer, and Upload then throws
            // "Upload was cancelled".
            e.Cancel = !CallProgressEvent(e.BytesTransferred);
        }

        /// <summary>
        /// Client event listener for download progress
        /// </summary>
        private void Client_DownloadProgress(object Sender, MSGraphClientProgressEventArgs e)
        {
            // Cancellation here makes Download throw "Download was cancelled".
            e.Cancel = !CallProgressEvent(e.BytesTransferred);
        }

        /// <summary>
        /// Utility option for GUIs to get a list of all available Drives
        /// </summary>
        /// <returns>The available drives as returned by the client</returns>
        public Dictionary<string, string> ListDrives()
        {
            // This requires an open connection; before connecting, _Client is null and the call
            // throws.
            return _Client.ListDrives();
        }

        /// <summary>
        /// Utility code that supports a shorthand in RootDirectory for locations on MS Graph by removing a "OneDrive:" prefix from a RootDirectory for this file system since TopLevelRootDirectory is set to this file systems location
        /// </summary>
        public void CheckRootForLocation()
        {
            // We must have a RootDirectory or we don't have anything to do
            if (!HaveRootDirectory)
                return;

            // Allow a "OneDrive:" prefix on RootDirectory - that is an easy problem to introduce if you use raw text file records and are not too careful with editing
            // Actually, "OneDrive:" is not really a prefix ... it is in fact the Location of the file system! ... but ok let's support it anyway as that is what you would expect.
            if (!RootDirectory.StartsWith("OneDrive:"))
                return;

            // Extract the two components 
            DriveId = StrTools.ExtractStr(RootDirectory, ":", 1);
            // For example, "OneDrive:abc:\Docs" gives DriveId "abc" and RootDirectory "\Docs". The
            // drive id is taken first, while RootDirectory still holds the full string.
            RootDirectory = StrTools.ExtractStr(RootDirectory, ":", 2);
        }

        /// <summary>
        /// Close the MS Graph connection (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        protected override void DoCloseConnection()
        {
            // We have nothing to do with this really
            DestroyClient();
        }

        /// <summary>
        /// Code to reply true or false depending on whether you are currently connected to MS Graph (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        protected override bool GetConnected()
        {
            // The connected state is simply whether a client object exists.
            return _Client != null;
        }

        /// <summary>
        /// Code to set the current active directory on <b>the target system</b> (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <param name="DirectoryPath">The directory path you wish to create</param>
        protected override void DoSetCurrentDirectory(string DirectoryPath)
        {
            // MS Graph does not have a concept of a current directory
        }

        /// <summary>
        /// Code to get the current active directory on <b>the target system</b> (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        protected override string DoGetCurrentDirectory()
        {
            // MS Graph does not have a concept of a current directory
            return null;
        }

        /// <summary>
        /// Code to return a list of all files and directories inside a particular directory inside <b>the target system</b> (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <param name="DirectoryPath">The directory inside <b>the target system</b> that you wish to examine the contents of</param>
        /// <param name="FilePatterns">The file filtering pattern specification that works just like DOS with * and ? wildcard letters, and results will match this pattern</param>
        protected override IEnumerable<DirectoryListItem> DoDirectoryGetList(string DirectoryPath, string FilePatterns)
        {
            // Return and iterate results
            foreach (DirectoryListItem Item in _Client.DirectoryList(DriveId, DirectoryPath))
            {
                // Filter results
                if (FileTools.FilePatternsMatch(FilePatterns, Item.FileName))
                    yield return Item;
            }
        }

        /// <summary>
        /// Get file info for a single file
        /// </summary>
        /// <param name="FileName">File to get info for</param>
        /// <returns>FileInfo if the file is there or null if it is not there</returns>
        protected override FileInfoCache DoTryGetFileInfo(string FileName)
        {
            // Fetch the file name
            foreach (DirectoryListItem Item in DirectoryGetList(FileTools.GetFilePath(FileName), FileTools.GetFileName(FileName)))
            {
                // Only the first match is returned, and the file name itself is used as the filter
                // pattern.
                return Item.Info;
            }

            // Null signals a missing file and is not treated as an error.
            return null;
        }

        /// <summary>
        /// Utility code to check whether a file in <b>the target system</b> exists (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <param name="FileName">The file you wish to check</param>
        protected override bool DoFileExists(string FileName)
        {
            // Return existance test
            return _Client.FileExists(DriveId, FileName);
        }

        /// <summary>
        /// Utility code to check whether a directory in <b>the target system</b> exists (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <param name="FileName">The directory you wish to check</param>
        protected override bool DoDirectoryExists(string FileName)
        {
            // Return existance test
            return _Client.DirExists(DriveId, FileName);
        }

        /// <summary>
        /// Gets whether copying a file is supported by this file system (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        public override bool CopyFileSupported()
        {
            return false;
        }

        /// <summary>
        /// Gets whether copying a directory is supported by this file system (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        public override bool CopyDirectorySupported()
        {
            return false;
        }

        /// <summary>
        /// Gets whether moving a file is supported by this file system (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        public override bool MoveFileSupported()
        {
            // Moves are supported through MoveItem, but CreateDirectoriesAsNeeded is ignored, so
            // the target directory must already exist.
            return true;
        }

        /// <summary>
        /// Move a file from one location to another in <b>the target system</b> (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <remarks>"CreateDirectoriesAsNeeded" is not implemented here</remarks>
        /// <param name="FromFileName">The file name to move</param>
        /// <param name="ToFileName">The file name to move the file to</param>
        /// <param name="CreateDirectoriesAsNeeded">Whether to create the required directories as needed</param>
        protected override void DoMoveFile(string FromFileName, string ToFileName, bool CreateDirectoriesAsNeeded)
        {
            // Implement file move
            _Client.MoveItem(DriveId, FromFileName, ToFileName);
        }

        /// <summary>
        /// Gets whether moving a directory is supported by this file system (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        public override bool MoveDirectorySupported()
        {
            return true;
        }

        /// <summary>
        /// Move a directory in <b>the target system</b> (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <remarks>"CreateDirectoriesAsNeeded" is not implemented here</remarks>
        /// <param name="FromDirectoryName">The directory path to move</param>
        /// <param name="ToDirectoryName">The directory path to move the directory to</param>
        /// <param name="CreateDirectoriesAsNeeded">Whether to create the required directories as needed</param>
        protected override void DoMoveDirectory(string FromDirectoryName, string ToDirectoryName, bool CreateDirectoriesAsNeeded)
        {
            // Implement directory move
            _Client.MoveItem(DriveId, FromDirectoryName, ToDirectoryName);
        }

        /// <summary>
        /// Get whether this fileystem supports transfer a file to another file system
        /// </summary>
        protected override bool DoTransferFileToAnotherFileSystemSupported(GenericFileSystem DestFileSystem)
        {
            // So far this FileSystem supports uploading to a windows file system
            if (DestFileSystem is FileSystemWindows)
                return true;

            // Otherwise not
            return false;
        }

        /// <summary>
        /// Get whether this fileystem supports transfer a file from another file system
        /// </summary>
        protected override bool DoTransferFileFromAnotherFileSystemSupported(GenericFileSystem SourceFileSystem)
        {
            // So far this FileSystem supports downloading from a windows file system
            if (SourceFileSystem is FileSystemWindows)
                return true;

            // Otherwise not
            return false;
        }

        /// <summary>
        /// Transfer a file to <b>another file system</b>. Note that this is very easy to use, but you will find that currently you cannot transfer files from (say) SFTP to MS Graph or MS Graph to SFTP, only from MS Graph to windows and 
        /// from windows to MS Graph. Can be overridden by a FileSystem to provide efficient copying between two file systems on the same or similar technology, otherwise will be copied using a data stream through System.IO.Stream
        /// </summary>
        /// <param name="SourceFileName">The full source file name</param>
        /// <param name="DestFileName">The full destination file name</param>
        /// <param name="DestFileSystem">The destination file system (usually must be a different derivative to this FileSystem, (this one so far supports uploading to windows))</param>
        /// <param name="AllowOverwrite">Whether to allow overwrite</param>
        /// <param name="CreateDirectoriesAsNeeded">Whether to create directories as needed</param>
        /// <param name="TimeStampUtc">Optionally specify a UTC timestamp</param>
        protected override void DoTransferFileToAnotherFileSystem(string SourceFileName, string DestFileName, GenericFileSystem DestFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc = null)
        {
            // We'd better have a valid file system to copy to otherwise we don't know what to do
            if (!(DestFileSystem is FileSystemWindows))
                ThrowFileSystemNotSupported("Transfer", DestFileSystem);

            // Optionally create directory
            if (CreateDirectoriesAsNeeded)
            {
                // Get path to directory that file would be written to
                string DestDir = FileTools.GetFilePath(DestFileName);

                // Create it if needed
                if (!FileTools.DirectoryExists(DestDir))
                    FileTools.CreateDirectory(DestDir);
            }

            // Optionally prevent overwriting
            if (!AllowOverwrite && FileTools.FileExists(DestFileName))
                throw new Exception("Destination file \"" + DestFileName + "\" already exists");

            // When copying to Windows, we take the approach of downloading to a temp file and then moving it over the destination file. That's obviously the best way to do this.
            if (DestFileSystem is FileSystemWindows)
            {
                // First make a temp file
                string TempFileName = FileTools.MakeTempFileName();

                // Downloading to a temp file keeps the existing destination intact if the transfer
                // fails or is cancelled.
                try
                {
                    // Download to temp file
                    Download(SourceFileName, TempFileName);

                    // Move over destination file
                    FileTools.DeleteFile(DestFileName, true);
                    // The destination is deleted first because MoveFile does not replace an
                    // existing file.
                    FileTools.MoveFile(TempFileName, DestFileName);
                }
                // Delete temp file
                finally
                {
                    // On success the temp file has already been moved away, so this delete only
                    // cleans up after a failure.
                    FileTools.DeleteFile(TempFileName);
                }
            }

            // Optionally set timestamp
            if (TimeStampUtc != null)
                DestFileSystem.SetLastWriteTimeUtc(DestFileName, TimeStampUtc.Value);
        }

        /// <summary>
        /// Transfer a file from <b>another file system</b>. Note that this is very easy to use, but you will find that currently you cannot transfer files from (say) SFTP to MS Graph or MS Graph to SFTP, only from MS Graph to windows and 
        /// from windows to MS Graph. Can be overridden by a FileSystem to provide efficient copying between two file systems on the same or similar technology, otherwise will be copied using a data stream through System.IO.Stream
        /// </summary>
        /// <param name="SourceFileName">The full source file name</param>
        /// <param name="DestFileName">The full destination file name</param>
        /// <param name="SourceFileSystem">The source file system (usually must be a different derivative to this FileSystem, (this one so far supports downloading from windows))</param>
        /// <param name="AllowOverwrite">Whether to allow overwrite (otherwise an exception is thrown if the file already exists)</param>
        /// <param name="CreateDirectoriesAsNeeded">Whether to allow directories to be created on demand if required</param>
        /// <param name="TimeStampUtc">The time stamp to set if needed</param>
        protected override void DoTransferFileFromAnotherFileSystem(string SourceFileName, string DestFileName, GenericFileSystem SourceFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc = null)
        {
            // We'd better have a valid file system to copy to otherwise we don't know what to do
            if (!(SourceFileSystem is FileSystemWindows))
                ThrowFileSystemNotSupported("Transfer", SourceFileSystem);

            // When copying from Windows, we upload the local file directly
            if (SourceFileSystem is FileSystemWindows)
                Upload(SourceFileName, DestFileName, AllowOverwrite);
        }

        /// <summary>
        /// Create directory in <b>the target system</b>
        /// </summary>
        /// <param name="DirPath">The directory path you wish to create</param>
        public override void DoCreateDirectory(string DirPath)
        {
            // Implement directory creation
            _Client.CreateDir(DriveId, DirPath);
        }

        /// <summary>
        /// Utility code to delete a file in <b>the target system</b> (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <param name="FileName">The file name to delete</param>
        /// <param name="DeleteReadOnlyFile">Whether to delete the file even if it is readonly (usually False is the right thing)</param>
        protected override void DoDeleteFile(string FileName, bool DeleteReadOnlyFile)
        {
            // Implement file delete
            _Client.DeleteItem(DriveId, FileName);
        }

        /// <summary>
        /// Utility code to delete a directory in <b>the target system</b> (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <param name="DirectoryPath">The directory to delete</param>
        /// <param name="DeleteContents">Whether to delete the contents of the directory as well</param>
        protected override void DoDeleteDirectory(string DirectoryPath, bool DeleteContents)
        {
            // Implement directory deletion (do not support "DeleteContents")
            _Client.DeleteItem(DriveId, DirectoryPath);
        }

        /// <summary>
        /// Get whether workfile support is available (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <returns>True yes it is available</returns>
        public override bool WorkFilesSupported()
        {
            // Ye ha
            return true;
        }

        /// <summary>
        /// Get whether this filesystem really wants you to use a temp file when editing files (and this is a really rubbishy solution)
        /// </summary>
        protected override bool OpenWorkFileRequiresTempFile()
        {
            // Returning true makes the generic layer give DoOpenWorkFile a local temp path as
            // WorkFileName.
            return true;
        }

        /// <summary>
        /// Open a file to the FileSystems work area (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <param name="FileName">The true file name to open</param>
        /// <param name="WorkFileName">The actual file name to open in the work area (probably <b>different</b> to the FileName, and for some systems, these files will be advertised to be in the client systems file system)</param>
        protected override void DoOpenWorkFile(string FileName, string WorkFileName)
        {
            // Download by regular method
            Download(FileName, WorkFileName);
        }

        /// <summary>
        /// Get whether Archiving is supported. This will normally be supported, but on some file systems it will not be 
        /// since without specific archiving support within a file system, it does not make any sense because it would 
        /// replace the actual existing file content (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <returns>True, since this FileSystem supports archiving</returns>
        public override bool ArchivingSupported()
        {
            return true;
        }

        /// <summary>
        /// Get the file name to use within the RevisionArchive (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <remarks>We must obscure the actual password and so on with this method to avoid giving away any connection details to window users (ie we are masquerading anonymised name the file within the RevisionArchive rather than simply FileName)</remarks>
        protected override string GetArchiveStorageFileName(string FileName)
        {
            // Start with something recognisable or it looks like a fake filename that won't save!!
            return "OD_" + ConnectionUserName + "_" + DriveId + FileName;
        }

        /// <summary>
        /// Extract a revision from the stored archive (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <remarks>This is a MSGraph FileSystem specific version that extracts the Archive contents via a suitable temp file, since extracting the archive contents returns a full path to a real file that may have changed.</remarks>
        /// <param name="Archive">The archive</param>
        /// <param name="ExtractToFileName">The file name to extract to</param>
        /// <param name="RevisionNo">The revision number to extract</param>
        protected override void DoExtractArchive(RevisionArchive Archive, string ExtractToFileName, int RevisionNo)
        {
            // First make a temp file
            string TempFileName = FileTools.MakeTempFile();

            // The revision is extracted to a local temp file first, which is then passed as the
            // work file to DoSaveWorkFile.
            try
            {
                // Extract to temp file
                Archive.ExtractFile(TempFileName, RevisionNo);

                // Save over destination file
                DoSaveWorkFile(ExtractToFileName, TempFileName);
            }
            // Delete temp file
            finally
            {
                // The temp file is always deleted, whatever the outcome.
                FileTools.DeleteFile(TempFileName, true);
            }
        }

        /// <summary>
        /// Gets whether OpenFileStreamReadOnly is supported by this file system (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        public override bool OpenFileStreamReadOnlySupported()
        {
            return true;
        }

        /// <summary>
        /// Open a file on <b>the target system</b> as a readonly file by stream (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <param name="FileName">The file name to open</param>
        protected override Stream DoOpenFileStreamReadOnly(string FileName)
        {
            // We download the file to a local temp file and open the stream from there
            // First make a temp file
            string TempFileName = FileTools.MakeTempFile();

            // On success the temp file belongs to the returned stream, which deletes it on Close;
            // on failure it is deleted here.
            try
            {
                // Download to temp file
                Download(FileName, TempFileName);
            }
            catch
            {
                // Delete temp file
                FileTools.DeleteFile(TempFileName, true);
                // The original exception is rethrown after cleanup.
                throw;
            }

            // Done
            return new FileSystemOffice365Stream(TempFileName);
        }

        /// <summary>
        /// Gets whether SetLastWriteTimeUtc is supported by this file system (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        public override bool SetLastWriteTimeUtcSupported()
        {
            // Setting timestamps is reported as unsupported because uploads ignore them.
            return false;
        }

        /// <summary>
        /// Gets whether SetLastWriteTimeUtc results might be suspect on this file system (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <returns>True if the results can not be trusted (you will usually configure FileSystem behaviour then to avoid using the date at all, but allow this to be overriden)</returns>
        public override bool SetFileTimesIsUnreliable
        {
            get
            {
                // This flag tells callers not to rely on timestamps when detecting changes on this
                // file system.
                return true;
            }
        }

        /// <summary>
        /// Gets whether GetFreeSpace is supported by this file system (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        public override bool DirectoryFreeSpaceSupported()
        {
            return true;
        }

        /// <summary>
        /// Gets the free space on <b>the target system</b> (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <param name="DirectoryPath">The directory you wish to check (not relevant for GenericFileSystem since they're the same)</param>
        /// <remarks>Must support at least the AutoDetect derivative, returns the number of bytes free (NOT the number of bytes used)</remarks>
        protected override long DoDirectoryFreeSpace(string DirectoryPath)
        {
            // Implement FreeSpace
            return _Client.GetDriveFreeSpace(DriveId);
        }

        /// <summary>
        /// Gets whether GetTotalSpace is supported by this file system (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        public override bool DirectoryTotalSpaceSupported()
        {
            return true;
        }

        /// <summary>
        /// Gets the total space on <b>the target system</b> (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <param name="DirectoryPath">The directory you wish to check (not relevant for GenericFileSystem since they're the same)</param>
        /// <remarks>Must support at least the AutoDetect derivative, returns the number of bytes in total on the disk</remarks>
        protected override long DoDirectoryTotalSpace(string DirectoryPath)
        {
            // Implement TotalSpace
            return _Client.GetDriveTotalSpace(DriveId);
        }
        /// <summary>
        /// Download a file from MS Graph to it's file system
        /// </summary>
        /// <param name="SourceFileName">The file on MSGraph</param>
        /// <param name="DestFileName">The file on the local FileSystem</param>
        private void Download(string SourceFileName, string DestFileName)
        {
            // Download the file
            if (!_Client.Download(DriveId, SourceFileName, DestFileName))
                throw new Exception("Download was cancelled");
        }

        /// <summary>
        /// Upload a file from it's file system to MS Graph
        /// </summary>
        /// <param name="SourceFileName">The file on the local FileSystem</param>
        /// <param name="DestFileName">The file on MSGraph</param>
        /// <param name="AllowOverwrite">Whether to allow overwrite</param>
        private void Upload(string SourceFileName, string DestFileName, bool AllowOverwrite)
        {
            // Optionally prevent overwriting
            if (!AllowOverwrite && _Client.FileExists(DriveId, DestFileName))
                throw new Exception("Destination file \"" + DestFileName + "\" already exists");

            // Upload the file
            if (!_Client.Upload(SourceFileName, DriveId, DestFileName))
                throw new Exception("Upload was cancelled");
        }
        /// <summary>
        /// Clone a file system that uses a custom client type (eg MSGraph)
        /// </summary>
        /// <returns>New file system object</returns>
        public override object Clone()
        {
            // Call the standard clone stuff
            FileSystemMSGraph NewFileSystem = (FileSystemMSGraph)(object)base.Clone();

            // Now copy the drive and tokens
            NewFileSystem.DriveId = DriveId;
            // The drive id is copied as well as the tokens, since every client call needs it and a
            // clone without it could not address the same drive.
            NewFileSystem.RefreshToken = RefreshToken;
            NewFileSystem.AccessToken = AccessToken;

            // Done
            return NewFileSystem;
        }
    }

    /// <summary>
    /// Office 365 (MS Graph) FileSystem stream, which normally deletes the underlying temp file you opened when the stream is closed
    /// </summary>
    public class FileSystemOffice365Stream : FileStream
    {
        /// <summary>
        /// Private backing field for FileName
        /// </summary>
        private string _FileName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="FileName">The file to open (note that with MS Graph this is not the true file name which is remote, and is actually the temp file which will get deleted when the stream is closed!!!</param>
        public FileSystemOffice365Stream(string FileName) : base(FileName, FileMode.Open)
        {
            // The temp path is stored so Close can delete the file after releasing its handle.
            _FileName = FileName;
        }

        /// <summary>
        /// Get or set the file name to open (note that with MS Graph this is not the true file name which is remote, and is actually the temp file which will get deleted when the stream is closed!!!)
        /// </summary>
        /// <remarks>Should not be set after the stream is open</remarks>
        public string FileName
        {
            // Close deletes whatever file this property names at the time it is called.
            get { return _FileName; }
            set { _FileName = value; }
        }

        /// <summary>
        /// Close the file stream
        /// </summary>
        public override void Close()
        {
            // First actually do the close, otherwise we cannot delete the file
            base.Close();

            // Delete the underlying temp file that contains a copy of the remote file
            FileTools.DeleteFile(FileName, true);
        }
    }
}
