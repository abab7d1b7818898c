/*
 * Exposes a remote file server as a GenericFileSystem by forwarding each base-class operation to a
 * FileServerClient held in _Connection. Connection settings live in properties, are saved to and
 * loaded from a string dictionary with the call password encrypted, and are copied onto a new
 * client when DoOpenConnection runs; DoCloseConnection discards that client. Most operations run
 * inside Retryer.Call with CheckReconnect first, so they need DoOpenConnection to have created the
 * client. File content moves only between this server and a FileSystemWindows, through Download
 * and Upload, which also back work files, archive extraction and read-only streams via temporary
 * local files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TORTALIX.General;
using TelvoDex;

namespace ValvaZo
{
    public class FileSystemTORTALIXFileServer : GenericFileSystem
    {
        /// <summary>
        /// Host of the server, set directly or taken from a "TORTALIX:" root by
        /// CheckRootForHostName.
        /// </summary>
        private string _ConnectionHost;
        private int _ConnectionPort=50000;
        private string _ConnectionServiceName = "TORTALIXFileServer";
        private bool _ConnectionUseSSL;
        private bool _ConnectionEncryptedCalls;
        private string _ConnectionEncryptedCallsPassword;
        /// <summary>
        /// Default of 1*1024*1024 = 1,048,576 bytes for each buffer; both sizes are saved, loaded
        /// and cloned with the other settings.
        /// </summary>
        private int _SendBufferSize=1*1024*1024;
        private int _ReceiveBufferSize=1*1024*1024;
        private bool _ZipFilesForTransfer=true;
        private bool _AllowBlockDeltasIfFileExists=true;

        /// <summary>
        /// Client for the server: null before DoOpenConnection and after DoCloseConnection, and
        /// every Retryer-wrapped operation dereferences it through CheckReconnect.
        /// </summary>
        private FileServerClient _Connection;
        /// <summary>
        /// Copied from the client just after Connect in DoOpenConnection, so these hold the values
        /// of the last successful open and remain after a close.
        /// </summary>
        private string _ServerVersion;
        private string _ServerDescription;
        private string _ServerNotes;
        /// <summary>
        /// Set by the progress handlers when the caller's progress callback asks to stop, and reset
        /// at the start of each Download or Upload so one transfer's cancellation does not carry
        /// into the next.
        /// </summary>
        private bool _Aborted;

        public FileSystemTORTALIXFileServer()
        {
        }

        // *** Base Overrides ***
        public override string FileSystemTypeName
        {
            get
            {
                return "TORTALIX";
            }
        }
        public override string Description
        {
            get
            {
                return "TORTALIX File Server";
            }
        }

        /// <summary>
        /// Joins the type tag and the host, e.g. host "srv1" gives "TORTALIX,srv1"; a null host
        /// gives "TORTALIX,".
        /// </summary>
        public override string Location
        {
          get
          {
            return "TORTALIX," + ConnectionHost;
          }
        }

        public string ConnectionHost
        {
            get
            {
                return _ConnectionHost;
            }
            set
            {
                // Changing the host closes any open connection so the next open builds a client
                // for the new host; assigning the same value does nothing and keeps the
                // connection.
                if (_ConnectionHost == value)
                    return;
                CloseConnection();
                _ConnectionHost = value;
            }
        }
        public int ConnectionPort
        {
            get
            {
                return _ConnectionPort;
            }
            set
            {
                // Same rule as ConnectionHost: a different port closes the connection before it is
                // stored.
                if (_ConnectionPort == value)
                    return;

                CloseConnection();
                _ConnectionPort = value;
            }
        }
        public string ConnectionServiceName
        {
            get { return _ConnectionServiceName; }
            set { _ConnectionServiceName = value; }
        }
        public bool ConnectionUseSSL
        {
            get { return _ConnectionUseSSL; }
            set { _ConnectionUseSSL = value; }
        }
        public bool ConnectionEncryptedCalls
        {
            get { return _ConnectionEncryptedCalls; }
            set { _ConnectionEncryptedCalls = value; }
        }
        public string ConnectionEncryptedCallsPassword
        {
            get { return _ConnectionEncryptedCallsPassword; }
            set { _ConnectionEncryptedCallsPassword = value; }
        }
        public int SendBufferSize
        {
            get { return _SendBufferSize; }
            set { _SendBufferSize = value; }
        }

        public int ReceiveBufferSize
        {
            get { return _ReceiveBufferSize; }
            set { _ReceiveBufferSize = value; }
        }

        public bool ZipFilesForTransfer
        {
            get { return _ZipFilesForTransfer; }
            set { _ZipFilesForTransfer = value; }
        }
        public bool AllowBlockDeltasIfFileExists
        { 
          get {   return _AllowBlockDeltasIfFileExists;} 
          set { _AllowBlockDeltasIfFileExists = value;}
        }
        /// <summary>
        /// Host and user credentials are not in this list. The call password goes through
        /// EncryptText and every other value through ToString, e.g. true becomes "True", which
        /// bool.Parse reads back in SetCustomConnectionDetails.
        /// </summary>
        public override Dictionary<string, string> GetCustomConnectionDetails()
        {
            return new Dictionary<string, string>()
            {
                {"Port",ConnectionPort.ToString()},
                {"ServiceName",ConnectionServiceName},
                {"UseSSL",ConnectionUseSSL.ToString()},
                {"EncryptedCalls",ConnectionEncryptedCalls.ToString()},
                {"EncryptedCallsPassword",EncryptText(ConnectionEncryptedCallsPassword)},
                {"SendBufferSize",SendBufferSize.ToString()},
                {"ReceiveBufferSize",ReceiveBufferSize.ToString()},
                {"ZipFilesForTransfer",ZipFilesForTransfer.ToString()},
                {"AllowBlockDeltasIfFileExists",AllowBlockDeltasIfFileExists.ToString()}
            };
        }

        public override void SetCustomConnectionDetails(Dictionary<string, string> List)
        {
            // Keys are matched case-insensitively by lowering them, and unknown keys are skipped.
            // int.Parse and bool.Parse throw on malformed text, leaving any settings applied from
            // earlier entries in place.
            foreach (var kvp in List)
            {
                switch (kvp.Key.ToLower())
                {
                    case "port":
                        // Goes through the property, so a changed port also closes an open
                        // connection.
                        ConnectionPort = int.Parse(kvp.Value);
                        break;
                    case "servicename":
                        ConnectionServiceName = kvp.Value;
                        break;
                    case "usessl":
                        ConnectionUseSSL = bool.Parse(kvp.Value);
                        break;
                    case "encryptedcalls":
                        ConnectionEncryptedCalls  = bool.Parse(kvp.Value);
                        break;
                    case "encryptedcallspassword":
                        ConnectionEncryptedCallsPassword = DecryptText(kvp.Value);
                        break;
                    // The combined "buffersize" key sets both sizes; if a "sendbuffersize" or
                    // "receivebuffersize" entry is also present, whichever is enumerated later
                    // wins.
                    case "buffersize":
                        this.SendBufferSize = int.Parse(kvp.Value);
                        this.ReceiveBufferSize = int.Parse(kvp.Value);
                        break;
                    case "sendbuffersize":
                        this.SendBufferSize = int.Parse(kvp.Value);
                        break;
                    case "receivebuffersize":
                        this.ReceiveBufferSize = int.Parse(kvp.Value);
                        break;
                    case "zipfilesfortransfer":
                        this.ZipFilesForTransfer = bool.Parse(kvp.Value);
                        break;
                    case "allowblockdeltasiffileexists":
                        this.AllowBlockDeltasIfFileExists = bool.Parse(kvp.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Null or empty text is returned unchanged, so an unset password round-trips without the
        /// cipher; otherwise EncryptNew is called with a fixed password and salt, and DecryptText
        /// must use the same pair to read the value back.
        /// </summary>
        private string EncryptText(string Text)
        {
            if (string.IsNullOrEmpty(Text))
                return Text;
            return EncryptNew.StringToString64(Text, "ENCRYPTION_PASSWORD_PLACEHOLDER", "ENCRYPTION_SALT_PLACEHOLDER");
        }

        private string DecryptText(string Text)
        {
            if (string.IsNullOrEmpty(Text))
                return Text;
            return DecryptNew.String64ToString(Text, "ENCRYPTION_PASSWORD_PLACEHOLDER", "ENCRYPTION_SALT_PLACEHOLDER");
        }

		protected override void DoOpenConnection()
        {
          // A missing top-level root defaults to the server root "\".
          if (TopLevelRootDirectory == null )
            TopLevelRootDirectory = @"\";

          // Runs before the client is built because it may replace ConnectionHost from a
          // "TORTALIX:" root, and the host must be final when it is copied onto the client.
          CheckRootForHostName();
          _Connection = new FileServerClient();
            _Connection.HostName = ConnectionHost;
            _Connection.Port = ConnectionPort;
            _Connection.ServiceName = ConnectionServiceName;
            _Connection.UseSSL = ConnectionUseSSL;
            _Connection.EncryptedCalls = ConnectionEncryptedCalls;
            _Connection.EncryptedCallPassword = ConnectionEncryptedCallsPassword;
            _Connection.ZipFilesForTransfer = ZipFilesForTransfer;
            // Connect uses the base class's user name and password; the server details below are
            // read only after it returns, so a failed connect leaves them at their previous
            // values.
            _Connection.Connect(ConnectionUserName, base.ConnectionPassword);
            _ServerVersion = _Connection.ServerVersion;
            _ServerDescription = _Connection.ServerDescription;
            _ServerNotes = _Connection.ServerNotes;
            // Only when no root was given does the working root fall back to the top-level root,
            // after CheckRootForHostName has had its chance to split one.
            if (RootDirectory == null )
                RootDirectory = TopLevelRootDirectory;
        }

        public void CheckRootForHostName()
        {
            //TORTALIX:Hostname:Path
            if (!HaveRootDirectory)
                return;
            // A root of the form "TORTALIX:Hostname:Path" is split so the host part sets
            // ConnectionHost and the rest becomes the root.
            if (!RootDirectory.StartsWith("TORTALIX:"))
                return;
            // Assigning ConnectionHost here closes an open connection when the host differs, and
            // RootDirectory is then replaced by the path part alone.
            ConnectionHost = StrTools.ExtractStr(RootDirectory, ":", 1);
            RootDirectory = StrTools.ExtractStr(RootDirectory, ":", 2);
        }
       

        /// <summary>
        /// Any exception from Disconnect, including the one raised when no client exists, is
        /// swallowed so _Connection is always cleared and GetConnected then reports false.
        /// </summary>
        protected override void DoCloseConnection()
        {
            try
            {
                _Connection.Disconnect();
            }
            catch 
            {
            }
            _Connection = null;
        }
        protected override bool GetConnected()
        {
            // Null-safe: with no client the file system counts as not connected.
            return _Connection == null ? false : _Connection.Connected;
        }
        /// <summary>
        /// Reconnects with the stored credentials when the client reports a lost connection; it
        /// assumes DoOpenConnection created _Connection and throws NullReferenceException
        /// otherwise.
        /// </summary>
        private void CheckReconnect()
        {
            if (!_Connection.Connected)
                _Connection.Connect(ConnectionUserName, base.ConnectionPassword);
        }
     
        public string ServerVersion
        {
            get { return _ServerVersion; }
        }
        public string ServerDescription
        {
            get { return _ServerDescription; }
        }
        public string ServerNotes
        {
            get { return _ServerNotes; }
        }

        /// <summary>
        /// The server keeps no current directory: setting one is ignored and getting one returns
        /// null, so callers work with full paths.
        /// </summary>
        protected override void DoSetCurrentDirectory(string DirectoryPath)
        {
        }
        protected override string DoGetCurrentDirectory()
        {
            return null;
        }

        /// <summary>
        /// Because the method uses yield return, nothing runs until the result is first enumerated;
        /// then the whole listing is fetched in one server call and only names matching
        /// FilePatterns are yielded, filtered on this side.
        /// </summary>
        protected override IEnumerable<DirectoryListItem> DoDirectoryGetList(string DirectoryPath, string FilePatterns)
        {
            DirectoryListItem[] Items=null;
            new Retryer().Call(() =>
            {
                CheckReconnect();
                 Items = _Connection.GetDirList(DirectoryPath);
            }
            );
            foreach (var Item in Items)
            {
                if (FileTools.FilePatternsMatch(FilePatterns, Item.FileName))
                    yield return Item;
            }
        }
        /// <summary>
        /// The file's own name is used as the pattern for its directory, so the first listed match
        /// supplies the info and no match returns null. Example: "\docs\a.txt" lists "\docs" with
        /// pattern "a.txt".
        /// </summary>
        protected override FileInfoCache DoTryGetFileInfo(string FileName)
        {
            foreach (var Item in DirectoryGetList(FileTools.GetFilePath(FileName), FileTools.GetFileName(FileName)))
            {
                return Item.Info;
            }
            return null;
        }

        protected override bool DoFileExists(string FileName)
        {
            // The result is captured inside the lambda and stays false unless the server call
            // assigns it.
            bool Exists = false;
            new Retryer().Call(() =>
            {
                CheckReconnect();
                Exists = _Connection.FileExists(FileName);
            }
            );
            return Exists;
        }
        protected override bool DoDirectoryExists(string FileName)
        {
            bool Exists = false;
            new Retryer().Call(() =>
            {
                CheckReconnect();
                Exists = _Connection.DirExists(FileName);
            }
            );
            return Exists;
        }

        /// <summary>
        /// Copy and move are each a single server call taking the two path names.
        /// </summary>
        public override bool CopyFileSupported()
        {
            return true;
        }
        protected override void DoCopyFile(string SourceFileName, string DestFileName, bool AllowOverwrite, bool CreateDirectoriesAsNeeded)
        {
            new Retryer().Call(() =>
            {
                CheckReconnect();
                _Connection.CopyFile(SourceFileName, DestFileName);
            }
            );
        }

        public override bool CopyDirectorySupported()
        {
            return true;
        }
        protected override void DoCopyDirectory(string SourceDirectoryName, string DestDirectoryName, bool CreateDirectoriesAsNeeded)
        {
            new Retryer().Call(() =>
            {
                CheckReconnect();
                _Connection.CopyDir(SourceDirectoryName, DestDirectoryName);
            }
            );
        }

        public override bool MoveFileSupported()
        {
            return true;
        }
        protected override void DoMoveFile(string FromFileName, string ToFileName, bool CreateDirectoriesAsNeeded)
        {
            new Retryer().Call(() =>
            {
                CheckReconnect();
                _Connection.MoveFile(FromFileName, ToFileName);
            }
            );
        }

        public override bool MoveDirectorySupported()
        {
            return true;
        }
        protected override void DoMoveDirectory(string FromFileName, string ToFileName, bool CreateDirectoriesAsNeeded)
        {
            new Retryer().Call(() =>
            {
                CheckReconnect();
                _Connection.MoveDir(FromFileName, ToFileName);
            }
            );
        }

        /// <summary>
        /// Only FileSystemWindows is accepted as the other side, because content moves through
        /// Download and Upload, which read and write local paths.
        /// </summary>
        protected override bool DoTransferFileToAnotherFileSystemSupported(GenericFileSystem DestFileSystem)
        {
            if (DestFileSystem is FileSystemWindows)
                return true;
            return false;
        }
        
        protected override bool DoTransferFileFromAnotherFileSystemSupported(GenericFileSystem SourceFileSystem)
        {
            if (SourceFileSystem is FileSystemWindows)
                return true;
            return false;
        }

        /// <summary>
        /// Sending to another file system means downloading from this server into DestFileName; the
        /// overwrite, directory and time stamp arguments are not passed to Download.
        /// </summary>
        protected override void DoTransferFileToAnotherFileSystem(string SourceFileName, string DestFileName, GenericFileSystem DestFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc)
        {
            if (!(DestFileSystem is FileSystemWindows))
                ThrowFileSystemNotSupported("Transfer", DestFileSystem);
            if (DestFileSystem is FileSystemWindows)
            {
                Download(SourceFileName, DestFileName);
            }
        }

        /// <summary>
        /// Receiving from another file system is an upload of the local source file to this server.
        /// </summary>
        protected override void DoTransferFileFromAnotherFileSystem(string SourceFileName, string DestFileName, GenericFileSystem SourceFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc)
        {
            if (!(SourceFileSystem is FileSystemWindows))
                ThrowFileSystemNotSupported("Transfer", SourceFileSystem);
            if (SourceFileSystem is FileSystemWindows)
            {
                Upload(SourceFileName, DestFileName);
            }
        }


        public void Download(string SourceFileName, string DestFileName)
        {
            _Aborted = false;
            // CheckConnection from the base class runs once before the handler is attached and the
            // retried call starts.
            CheckConnection();
            // The handler is attached for this call only and removed in finally, so repeated
            // downloads never stack handlers, even when GetFile throws.
            _Connection.GetFileProgress += Connection_GetFileProgress;
            try
            {
                new Retryer().Call(() =>
                {
                    CheckReconnect();
                    _Connection.GetFile(SourceFileName, DestFileName, AllowBlockDeltasIfFileExists);
                }
                );
            }
            catch (Exception e)
            {
                // Any failure, including one raised inside GetFile after a cancel, reaches the
                // caller wrapped as "Download failed" with the original as its inner exception.
                throw new Exception("Download failed", e);
            }
            finally
            {
                _Connection.GetFileProgress -= Connection_GetFileProgress;
            }

            // A cancel after which GetFile returned normally is reported here instead, once the
            // handler is detached.
            if (_Aborted)
                throw new Exception("Download was cancelled");

        }

        /// <summary>
        /// Passes the byte count to CallProgressEvent; a false result sets e.Cancel for the client
        /// and records _Aborted for Download to report.
        /// </summary>
        private void Connection_GetFileProgress(object Sender, TransferProgressEventArgs e)
        {
            if (!CallProgressEvent(e.BytesTransferred))
            {
                e.Cancel = true;
                _Aborted = true;
            }
        }

        /// <summary>
        /// Mirror of Download: sends local SourceFileName to server path DestFileName with the same
        /// handler lifetime, error wrapping and cancel check, passing AllowBlockDeltasIfFileExists
        /// to PutFile.
        /// </summary>
        public void Upload(string SourceFileName, string DestFileName)
        {
            _Aborted = false;
            CheckConnection();
            _Connection.PutFileProgress += Connection_PutFileProgress;
            try
            {
                new Retryer().Call(() =>
                {
                    CheckReconnect();
                    _Connection.PutFile(SourceFileName, DestFileName, AllowBlockDeltasIfFileExists);
                }
                );
            }
            catch (Exception e)
            {
                throw new Exception("Upload failed", e);
            }
            finally
            {
                _Connection.PutFileProgress -= Connection_PutFileProgress;
            }

            if (_Aborted)
                throw new Exception("Upload was cancelled");

        }
        private void Connection_PutFileProgress(object Sender, TransferProgressEventArgs e)
        {
            if (!CallProgressEvent(e.BytesTransferred))
            {
                e.Cancel = true;
                _Aborted = true;
            }
        }


        public override void DoCreateDirectory(string DirPath)
        {
            new Retryer().Call(() =>
            {
                CheckReconnect();
                _Connection.CreateDir(DirPath);
            }
            );
        }

        protected override void DoDeleteFile(string FileName, bool DeleteReadOnlyFile)
        {
          new Retryer().Call(() =>
            {
              CheckReconnect();
              _Connection.DeleteFile(FileName);
            }
            );
        }

        protected override void DoDeleteDirectory(string DirectoryPath, bool DeleteContents)
        {
          new Retryer().Call(() =>
            {
              CheckReconnect();
              // DeleteContents is passed straight to the server, which decides how a non-empty
              // directory is handled.
              _Connection.DeleteDir(DirectoryPath, DeleteContents);
            }
            );
        }

        public override bool WorkFilesSupported()              
        { 
            return true;
        }
        /// <summary>
        /// Work files always go through a local temp copy: opening downloads the server file into
        /// it, and saving uploads it back, which is why DoSaveWorkFile swaps the argument order.
        /// </summary>
        protected override bool OpenWorkFileRequiresTempFile()
        {
            return true;
        }

        protected override void DoOpenWorkFile(string FileName, string WorkFileName)            
        { 
            Download(FileName, WorkFileName);
        }

        protected override void DoSaveWorkFile(string FileName, string WorkFileName)            
        {
            Upload(WorkFileName, FileName);
        }

        public override bool ArchivingSupported()              
        { 
            return true;
        }
        protected override string GetArchiveStorageFileName(string FileName)
        {
            // Plain concatenation with no separator, e.g. host "srv1" and "\docs\a.txt" give
            // "TORTALIX_srv1\docs\a.txt", so archives of the same path on different hosts stay
            // apart.
            return "TORTALIX_" + ConnectionHost + FileName;
        }

        protected override void DoExtractArchive(RevisionArchive Archive, string ExtractToFileName, int RevisionNo)            
        {
            // The chosen revision is written to a local temp file and uploaded over
            // ExtractToFileName; finally deletes the temp file whether or not the upload succeeds.
            var TempFile = FileTools.MakeTempFile();
            try
            {
                Archive.ExtractFile(TempFile, RevisionNo);
                DoSaveWorkFile(ExtractToFileName, TempFile);
            }
            finally
            {
                FileTools.DeleteFile(TempFile, true);
            }
        }

        public override bool OpenFileStreamReadOnlySupported()              
        {
            return true;
        }
        
        protected override Stream DoOpenFileStreamReadOnly(string FileName)            
        {
          // The file is downloaded into a temp copy; on failure the copy is deleted and the error
          // rethrown, otherwise ownership passes to the returned stream, which deletes it on
          // Close.
          var TempFile = FileTools.MakeTempFile();
          try
          {
            Download(FileName, TempFile);
          }
          catch
          {
            FileTools.DeleteFile(TempFile, true);
            throw;
          }
          return new FileSystemTORTALIXFileServerStreamStream(TempFile);
        }

        public override bool SetLastWriteTimeUtcSupported()
        {
            return true;
        }

        protected override void DoSetLastWriteTimeUtc(string FileName, DateTime TimeStamp)
        {
            new Retryer().Call(() =>
            {
                CheckReconnect();
                _Connection.SetFileLastWriteTime(FileName, TimeStamp);
            }
            );
        }
        
        public override bool DirectoryFreeSpaceSupported()
        { 
          return true;
        }
        protected override Int64 DoDirectoryFreeSpace(string DirectoryPath)
        {
            // The value comes from the server's FreeSpace call, captured inside the lambda.
            Int64 Capacity = 0;
            new Retryer().Call(() =>
            {
                CheckReconnect();
                Capacity = _Connection.FreeSpace(DirectoryPath);
            }
            );
            return Capacity;
        }

        public override bool DirectoryTotalSpaceSupported()
        {
            return true;
        }
        protected override Int64 DoDirectoryTotalSpace(string DirectoryPath)
        {
            Int64 Capacity = 0;
            new Retryer().Call(() =>
            {
                CheckReconnect();
                Capacity = _Connection.TotalSpace(DirectoryPath);
            }
            );
            return Capacity;
        }

        /// <summary>
        /// Makes a copy of this filesystem as a new object.
        /// </summary>
        public override object Clone()
        {
            // Settings are assigned through the public properties, so the ConnectionPort setter
            // closes the clone's connection if the port it received from base.Clone differs.
            FileSystemTORTALIXFileServer Item = (FileSystemTORTALIXFileServer)base.Clone();
            Item.ConnectionPort = ConnectionPort;
            Item.ConnectionServiceName = ConnectionServiceName;
            Item.ConnectionUseSSL = ConnectionUseSSL;
            Item.ConnectionEncryptedCalls = ConnectionEncryptedCalls;
            Item.ConnectionEncryptedCallsPassword = ConnectionEncryptedCallsPassword;
            Item.SendBufferSize = SendBufferSize;
            Item.ReceiveBufferSize = ReceiveBufferSize;
            Item.ZipFilesForTransfer = ZipFilesForTransfer;
            Item.AllowBlockDeltasIfFileExists = AllowBlockDeltasIfFileExists;
            return Item;
        }

    }


    /// <summary>
    /// A FileStream over a temp copy that deletes its file when closed; Stream.Dispose calls Close,
    /// so a using block also removes it.
    /// </summary>
    public class FileSystemTORTALIXFileServerStreamStream : FileStream
    {
        private string _FileName;

        /// <summary>
        /// FileMode.Open requires the file to exist and throws FileNotFoundException otherwise.
        /// </summary>
        public FileSystemTORTALIXFileServerStreamStream(string FileName) :
            base(FileName, FileMode.Open)
        {
            _FileName = FileName;
        }
        public string FileName
        {
            get { return _FileName; }
            // Changing FileName changes which file Close deletes.
            set { _FileName = value; }
        }

        public override void Close()
        {
            // The handle is released first because Windows will not delete a file that is still
            // open.
            base.Close();
            TORTALIX.General.FileTools.DeleteFile(FileName, true);
        }

    }
}
