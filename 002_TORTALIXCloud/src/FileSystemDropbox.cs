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
    /// FileSystem for Drobox
    /// </summary>
    /// <remarks>
    /// Notes on workfile support with Dropbox 
    /// Q : How does Workfile support work?
    /// A : It actually downloads a copy of the file into a temp file, edits this, and then uploads back to Dropbox, and deletes the temp file
    /// Q : Why is Dropbox workfile support not reliable?
    /// A : Behind the scenes, Dropbox has strict conncurrency support, so if two connections to the same Dropbox try and edit a file at the same time, then this really won't work. You can lose edits.
    /// </remarks>
    public class FileSystemDropbox : GenericFileSystem
    {
        /// <summary>
        /// Private internal client object
        /// </summary>
        private Dropbox _Client = null;

        /// <summary>
        /// Dropbox app key - this is the ID of the application you need to register at https://www.dropbox.com/developers/apps to access the TORTALIX.Cloud library 
        /// </summary>
        private string _DropboxAppKey;
        /// <summary>
        /// Dropbox client secret - this is important, keep it safe! Needed for the developer account you need to register to get.
        /// </summary>
        private string _DropboxClientSecret;
        /// <summary>
        /// Dropbox access token
        /// </summary>
        /// <remarks>NOT saved as part of connection details</remarks>
        private string _AccessToken;
        /// <summary>
        /// Dropbox refresh token
        /// </summary>
        private string _RefreshToken;
        /// <summary>
        /// Dropbox account id (a string not directly related to dropbox account name)
        /// </summary>
        private string _DropboxAccountId;
        /// <summary>
        /// Dropbox account name
        /// </summary>
        private string _DropboxAccountName;

        /// <summary>
        /// Get the unique name of this FileSystem class
        /// </summary>
        /// <returns>Returns the string "Dropbox"</returns>
        public override string FileSystemTypeName
        {
            get
            {
                return "Dropbox";
            }
        }
        /// <summary>
        /// Get a user friendly name for this FileSystem class
        /// </summary>
        /// <returns>Returns the string "Dropbox"</returns>
        public override string Description
        {
            get
            {
                return "Dropbox";
            }
        }
        /// <summary>
        /// Get the current location where this file system is located (read only)
        /// </summary>
        /// <returns>Returns the string "Dropbox,&lt;DropboxAccountId&gt;"</returns>
        public override string Location
        {
            get
            {
                // The account id is appended after a comma; before a successful connect it is
                // null, so the result reads "Dropbox," with nothing after it.
                return "Dropbox," + DropboxAccountId;
            }
        }

        /// <summary>
        /// Get/Set Dropbox app key - this is the ID of the application you need to register at https://www.dropbox.com/developers/apps to access the TORTALIX.Cloud library
        /// </summary>
        public string DropboxAppKey
        {
            get { return _DropboxAppKey; }
            set { _DropboxAppKey = value; }
        }
        /// <summary>
        /// Get/Set Dropbox client secret - this is important, keep it safe! Needed for the developer account you need to register to get.
        /// </summary>
        public string Temp
        {
            // This property is the only accessor for the client secret, and CreateClient passes
            // its value to the Dropbox constructor as the second argument.
            get { return _DropboxClientSecret; }
            set { _DropboxClientSecret = value; }
        }
        /// <summary>
        /// Get or set Dropbox access token - be careful of this, if you're supporting interactive connections you might not want to alter this token
        /// </summary>
        public string AccessToken
        {
            get { return _AccessToken; }
            set { _AccessToken = value; }
        }
        /// <summary>
        /// Get or set Dropbox refresh token
        /// </summary>
        public string RefreshToken
        {
            get { return _RefreshToken; }
            set { _RefreshToken = value; }
        }
        /// <summary>
        /// Get Dropbox account id (a string not directly related to dropbox account name) (read only)
        /// </summary>
        public string DropboxAccountId
        {
            get { return _DropboxAccountId; }
        }
        /// <summary>
        /// Get Dropbox account name (read only)
        /// </summary>
        public string DropboxAccountName
        {
            get { return _DropboxAccountName; }
        }

        /// <summary>
        /// Get the custom connection details (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <returns>Returns a dictionary containing the access and refresh tokens</returns>
        public override Dictionary<string, string> GetCustomConnectionDetails()
        {
            // The access token is saved here along with the refresh token, and either value may be
            // null if the connection has never been opened.
            return new Dictionary<string, string>()
            {   { "AccessToken", AccessToken },
                { "RefreshToken", RefreshToken }   };
        }

        /// <summary>
        /// Set the custom connection details (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <param name="List">The access and refresh tokens required once connected</param>
        public override void SetCustomConnectionDetails(Dictionary<string, string> List)
        {
            foreach (KeyValuePair<string, string> Item in List)
            {
                // Keys are matched case-insensitively through ToLower, and unknown keys are
                // silently ignored; a duplicate key cannot arrive because a Dictionary holds each
                // key only once.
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
        /// Open the Dropbox connection (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        protected override void DoOpenConnection()
        {
            // Default value for TopLevelRootDirectory
            if (TopLevelRootDirectory == null)
                TopLevelRootDirectory = @"\";

            // Allow a "Dropbox:" prefix on RootDirectory - that is an easy problem to introduce if you are constantly messing about with raw text file records and are not too careful with editing
            // So fix it
            CheckRootForLocation();

            // Create the dropbox client 
            CreateClient();

            // On failure destroy the client again, otherwise you get weirdness
            try
            {
                // Configure it
                _Client.CanPopupUserSignIn = ConnectInteractive;

                // Connect
                _Client.Connect();

                // Update the AccessToken and RefreshToken (for custom connections)
                AccessToken = _Client.AccessToken;
                // These values are copied back after Connect because the client may have obtained
                // or refreshed tokens during sign-in, and later saves of connection details read
                // them from these properties.
                RefreshToken = _Client.RefreshToken;

                // Find the Dropbox account id
                _DropboxAccountId = _Client.AccountId;
                // The account id is captured before the user check below, which compares against
                // it.
                _DropboxAccountName = _Client.AccountName;

                // If we are aiming for a specific dropbox account, then check that this has been connected correctly
                if (!String.IsNullOrEmpty(ConnectionUserName) && DropboxAccountId != ConnectionUserName)
                    throw new Exception("Dropbox account user account id does not match since the last time you connected");
            }
            catch
            {
                // Destroy client
                DestroyClient();
                // The exception is rethrown after the client is cleared, so GetConnected reports
                // false and a later open starts again from a fresh client.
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
            _Client = new Dropbox(DropboxAppKey, Temp); 
            // Configure the objects AccessToken and RefreshToken variables
            // This is to allow a custom connection where we already have an access token (and refresh token)
            if (!String.IsNullOrEmpty(AccessToken))
                _Client.AccessToken = AccessToken;
            // Empty tokens are not passed on, so the client keeps its own defaults and performs a
            // full sign-in instead of trying a blank token.
            if (!String.IsNullOrEmpty(RefreshToken))
                _Client.RefreshToken = RefreshToken;
            // Configure event handlers
            _Client.DownloadProgress += Client_DownloadProgress;
            // These handlers must be removed in DestroyClient; otherwise a discarded client would
            // keep this object alive and keep raising progress on it.
            _Client.UploadProgress += Client_UploadProgress;
        }

        /// <summary>
        /// Destroy a client object
        /// </summary>
        private void DestroyClient()
        {
            // Destroy event handlers
            _Client.DownloadProgress -= Client_DownloadProgress;
            // DestroyClient assumes _Client is not null; calling it when no client exists, such as
            // closing twice, throws a NullReferenceException.
            _Client.UploadProgress -= Client_UploadProgress;
            // Clear client object
            _Client = null;
        }

        /// <summary>
        /// Client event listener for upload progress
        /// </summary>
        private void Client_UploadProgress(object Sender, DropboxTransferProgressEventArgs e)
        {
            // CallProgressEvent returning false means the caller wants to stop, so the transfer is
            // cancelled and Download or Upload then throws "cancelled".
            e.Cancel = !CallProgressEvent(e.BytesTransferred);
        }

        /// <summary>
        /// Client event listener for download progress
        /// </summary>
        private void Client_DownloadProgress(object Sender, DropboxTransferProgressEventArgs e)
        {
            // This handler uses the same cancel rule as uploads, so a false result from the
            // progress callback makes Download throw.
            e.Cancel = !CallProgressEvent(e.BytesTransferred);
        }

        /// <summary>
        /// Utility code that supports a shorthand in RootDirectory for locations on Dropbox by removing a "dropbox:" prefix from a RootDirectory for this file system since TopLevelRootDirectory is set to this file systems location
        /// </summary>
        public void CheckRootForLocation()
        {
            // We must have a RootDirectory or we don't have anything to do
            if (!HaveRootDirectory)
                return;

            // Allow an alternative "Dropbox" prefix to target a simple Dropbox root! Actually this is not really a prefix, it is the Location property of this FileSystem
            if (!RootDirectory.StartsWith("Dropbox:"))
                return;

            // Extract real root directory
            RootDirectory = StrTools.ExtractStr(RootDirectory, ":", 2);
        }

        /// <summary>
        /// Close the Dropbox connection (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        protected override void DoCloseConnection()
        {
            // We have nothing to do with this really
            DestroyClient();
        }

        /// <summary>
        /// Code to reply true or false depending on whether you are currently connected to Dropbox (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        protected override bool GetConnected()
        {
            // Connection state is simply whether a client object exists, so a connect that failed
            // leaves this false because the catch clears the client.
            return _Client != null;
        }

        /// <summary>
        /// Code to set the current active directory on <b>the target system</b> (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <param name="DirectoryPath">The directory path you wish to create</param>
        protected override void DoSetCurrentDirectory(string DirectoryPath)
        {
            // Dropbox does not have a concept of a current directory
        }

        /// <summary>
        /// Code to get the current active directory on <b>the target system</b> (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        protected override string DoGetCurrentDirectory()
        {
            // Dropbox does not have a concept of a current directory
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
            foreach (DirectoryListItem Item in _Client.DirectoryList(DirectoryPath))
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
                // This returns on the first match only; the pattern is the bare file name, so a
                // name with wildcards returns whichever listed item comes first.
                return Item.Info;
            }

            // Reached when the listing is empty, meaning the file is absent; this method never
            // throws for a missing file.
            return null;
        }

        /// <summary>
        /// Utility code to check whether a file in <b>the target system</b> exists (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <param name="FileName">The file you wish to check</param>
        protected override bool DoFileExists(string FileName)
        {
            // Return existance test
            return _Client.FileExists(FileName);
        }

        /// <summary>
        /// Utility code to check whether a directory in <b>the target system</b> exists (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <param name="FileName">The directory you wish to check</param>
        protected override bool DoDirectoryExists(string FileName)
        {
            // Return existance test
            return _Client.DirExists(FileName);
        }

        /// <summary>
        /// Gets whether copying a file is supported by this file system (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        public override bool CopyFileSupported()
        {
            // Returning false tells the generic layer not to call copy overrides, and none are
            // defined in this class.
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
            return false;
        }

        /// <summary>
        /// Gets whether moving a directory is supported by this file system (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        public override bool MoveDirectorySupported()
        {
            return false;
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
        /// Transfer a file to <b>another file system</b>. Note that this is very easy to use, but you will find that currently you cannot transfer files from (say) SFTP to Dropbox or Dropbox to SFTP, only from Dropbox to windows and 
        /// from windows to Dropbox. Can be overridden by a FileSystem to provide efficient copying between two file systems on the same or similar technology, otherwise will be copied using a data stream through System.IO.Stream. Note that 
        /// Dropbox has a madatory timestamp policy as documented below
        /// </summary>
        /// <remarks>
        /// Note: Dropbox has a little bit of a quirky API. It doesn't LET YOU set the time stamp of files on upload. It seems to just take the actual time. So you end up with this bizarre
        /// upload stream deal going on with a time stamp and I can't make it work how you expect. For example, if you upload a file and get the time stamp of the file and then set
        /// the time stamp to the same value then clearly nothing has been changed, but a minute later these times are more than a minute apart, and the file becomes re-considered
        /// "Modified" so it is uploaded again.  To get around this I am going to prevent setting the last write time when writing from FileSystemDropbox
        /// 
        /// ********* POLICY JUSTIFICATION *********
        /// 
        /// Some file systems that do allow setting the timestamp will ignore the set request but will report it as set if you read it back (eg. mSGraph Microsoft Office 365)
        /// However, this causes weirdness when checking for file modifications in TDETool 
        /// 
        /// Additionally though, when I upload to mSGraph Microsoft Office 365 or Dropbox then the timestamping is ignored anyway which
        /// means this write will not work. This implies that for anything mSGraph Microsoft Office 365 or Dropbox should never set the time
        /// And that noone should ever rely on setting the time!
        /// </remarks>
        /// <param name="SourceFileName">The full file name of the source file</param>
        /// <param name="DestFileName">The full file name of the destination file</param>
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

                // The download goes to a temp name first, so a failed or cancelled download leaves
                // any existing destination file untouched.
                try
                {
                    // Download to temp file
                    Download(SourceFileName, TempFileName);

                    // Move over destination file
                    FileTools.DeleteFile(DestFileName, true);
                    // The delete is done before the move because the move would not replace an
                    // existing file; the overwrite check above has already run.
                    FileTools.MoveFile(TempFileName, DestFileName);
                }
                // Delete temp file
                finally
                {
                    // After a successful move the temp file no longer exists, so this delete only
                    // matters on the failure path.
                    FileTools.DeleteFile(TempFileName);
                }
            }

            // Optionally set timestamp
            if (TimeStampUtc != null)
                DestFileSystem.SetLastWriteTimeUtc(DestFileName, TimeStampUtc.Value);
        }

        /// <summary>
        /// Transfer a file from <b>another file system</b>. Note that this is very easy to use, but you will find that currently you cannot transfer files from (say) SFTP to Dropbox or Dropbox to SFTP, only from Dropbox to windows and 
        /// from windows to Dropbox. Can be overridden by a FileSystem to provide efficient copying between two file systems on the same or similar technology, otherwise will be copied using a data stream through System.IO.Stream
        /// </summary>
        /// <remarks>
        /// Note: Dropbox has a little bit of a quirky API. It doesn't LET YOU set the time stamp of files on upload. It seems to just take the actual time. So you end up with this bizarre
        /// upload stream deal going on with a time stamp and I can't make it work how you expect. For example, if you upload a file and get the time stamp of the file and then set
        /// the time stamp to the same value then clearly nothing has been changed, but a minute later these times are more than a minute apart, and the file becomes re-considered
        /// "Modified" so it is uploaded again.  To get around this I am going to prevent setting the last write time when writing from FileSystemDropbox
        /// </remarks>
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
            _Client.CreateDir(DirPath);
        }

        /// <summary>
        /// Utility code to delete a file in <b>the target system</b> (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <param name="FileName">The file name to delete</param>
        /// <param name="DeleteReadOnlyFile">Whether to delete the file even if it is readonly (usually False is the right thing)</param>
        protected override void DoDeleteFile(string FileName, bool DeleteReadOnlyFile)
        {
            // Implement delete file
            _Client.DeleteItem(FileName);
        }

        /// <summary>
        /// Utility code to delete a directory in <b>the target system</b> (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <param name="DirectoryPath">The directory to delete</param>
        /// <param name="DeleteContents">Whether to delete the contents of the directory as well</param>
        protected override void DoDeleteDirectory(string DirectoryPath, bool DeleteContents)
        {
            // Implement directory deletion (do not support "DeleteContents")
            _Client.DeleteItem(DirectoryPath);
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
        /// <returns>Yes we do want you to use a temp file (yuk)</returns>
        protected override bool OpenWorkFileRequiresTempFile()
        {
            // Returning true makes the generic layer supply a local temp path as WorkFileName for
            // open and save.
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
        /// Save a file from the FileSystems work area (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <param name="FileName">The true file name to save</param>
        /// <param name="WorkFileName">The file name in the work area holding the edited contents</param>
        protected override void DoSaveWorkFile(string FileName, string WorkFileName)
        {
            // Upload by regular method, overwriting the remote file
            Upload(WorkFileName, FileName, true);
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
        /// <param name="FileName">The true file name</param>
        protected override string GetArchiveStorageFileName(string FileName)
        {
            // Start with something recognisable or it looks like a fake filename that won't save!!
            return "DRB_" + DropboxAccountId + FileName;
        }

        /// <summary>
        /// Extract a revision from the stored archive (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        /// <remarks>This is a Dropbox FileSystem specific version that extracts the Archive contents via a suitable temp file, since extracting the archive contents returns a full path to a real file that may have changed.</remarks>
        /// <param name="Archive">The archive</param>
        /// <param name="ExtractToFileName">The file name to extract to</param>
        /// <param name="RevisionNo">The revision number to extract</param>
        protected override void DoExtractArchive(RevisionArchive Archive, string ExtractToFileName, int RevisionNo)
        {
            // First make a temp file
            string TempFileName = FileTools.MakeTempFile();

            // Archive.ExtractFile writes to a temp file that is then uploaded, because the remote
            // destination cannot be written directly from disk.
            try
            {
                // Extract to temp file
                Archive.ExtractFile(TempFileName, RevisionNo);

                // Upload over destination file
                DoSaveWorkFile(ExtractToFileName, TempFileName);
            }
            // Delete temp file
            finally
            {
                // This finally block always removes the temp file, whether the upload succeeded or
                // threw.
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

            // If the download fails the temp file is deleted here; on success, ownership passes to
            // the returned stream, which deletes it on Close.
            try
            {
                // Download to temp file
                Download(FileName, TempFileName);
            }
            catch
            {
                // Delete temp file
                FileTools.DeleteFile(TempFileName, true);
                // The original exception is rethrown unchanged after cleanup.
                throw;
            }

            // Done
            return new FileSystemDropboxStream(TempFileName);
        }

        /// <summary>
        /// Gets whether SetLastWriteTimeUtc is supported by this file system (implementation of the inherited GenericFileSystem virtual member)
        /// </summary>
        public override bool SetLastWriteTimeUtcSupported()
        {
            // Uploads take the server's current time, so setting a timestamp is reported as
            // unsupported.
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
                // The timestamp is marked unreliable so callers avoid comparing modification times
                // that the upload itself changed.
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
            _Client.GetLatestSpaceInfo();
            // The space info is refreshed on every call, so the free and total figures each cost a
            // server round trip.
            return _Client.FreeSpace;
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
            _Client.GetLatestSpaceInfo();
            // The total space is refreshed separately from the free space, so a free and total
            // pair read one after another may come from two different snapshots.
            return _Client.TotalSpace;
        }

        /// <summary>
        /// Download a file from Dropbox to it's file system
        /// </summary>
        /// <param name="SourceFileName">The file on Dropbox</param>
        /// <param name="DestFileName">The file on the local FileSystem</param>
        private void Download(string SourceFileName, string DestFileName)
        {
            // Download the file
            if (!_Client.Download(SourceFileName, DestFileName))
                throw new Exception("Download was cancelled");
        }

        /// <summary>
        /// Upload a file from it's file system to Dropbox
        /// </summary>
        /// <param name="SourceFileName">The file on the local FileSystem</param>
        /// <param name="DestFileName">The file on Dropbox</param>
        /// <param name="AllowOverwrite">Whether to allow overwrite</param>
        private void Upload(string SourceFileName, string DestFileName, bool AllowOverwrite)
        {
            // Optionally prevent overwriting
            if (!AllowOverwrite && _Client.FileExists(DestFileName))
                throw new Exception("Destination file \"" + DestFileName + "\" already exists");

            // Upload the file
            if (!_Client.Upload(SourceFileName, DestFileName)) 
                throw new Exception("Upload was cancelled");
        }
        /// <summary>
        /// Clone a file system that uses a custom client type (eg Dropbox)
        /// </summary>
        /// <returns>New file system object</returns>
        public override object Clone()
        {
            // Call the standard clone stuff
            FileSystemDropbox NewFileSystem = (FileSystemDropbox)(object)base.Clone();

            // Now copy the tokens
            NewFileSystem.AccessToken = AccessToken;
            // Tokens are copied explicitly after the base clone so the copy can connect again
            // without a new sign-in.
            NewFileSystem.RefreshToken = RefreshToken;

            // Done
            return NewFileSystem;
        }
    }

    /// <summary>
    /// Dropbox FileSystem stream, which normally deletes the underlying temp file you opened when the stream is closed
    /// </summary>
    public class FileSystemDropboxStream : FileStream
    {
        /// <summary>
        /// Private backing field for FileName
        /// </summary>
        private string _FileName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="FileName">The file to open (note that with Dropbox this is not the true file name which is remote, and is actually the temp file which will get deleted when the stream is closed!!!</param>
        public FileSystemDropboxStream(string FileName) : base(FileName, FileMode.Open)
        {
            // The path is stored so Close can delete the temp file afterwards; the base FileStream
            // does not expose its own path in a form used here.
            _FileName = FileName;
        }

        /// <summary>
        /// Get or set the file name to open (note that with Dropbox this is not the true file name which is remote, and is actually the temp file which will get deleted when the stream is closed!!!)
        /// </summary>
        /// <remarks>Should not be set after the stream is open</remarks>
        public string FileName
        {
            // Close deletes whatever path this property holds at that moment, so changing it
            // redirects the delete to a different file.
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
