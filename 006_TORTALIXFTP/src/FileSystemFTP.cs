/*
 * Adapts an FTP or secure FTP server to the program's generic file system interface. Paths,
 * listings, transfers, renames and timestamps all become calls on one SecureFTPConnection.
 * DoOpenConnection builds and connects that object from the host, port, protocol and mode
 * properties, then enters the top-level and root directories. Changing any of those four settings
 * closes the connection, so the next open uses the new values. Most server commands run through
 * ResilientCall, which on a retryable failure closes, reopens and returns to the cached working
 * directory before trying again. Files reach local storage only through Download and Upload, which
 * stream to or from local files, report progress and can be cancelled.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;

using EnterpriseDT.Net.Ftp;
using TORTALIX.General;

namespace TORTALIX.FTP
{
    //-----------------------------------------------------------------------------
    // FileSystemFTP
    //-----------------------------------------------------------------------------

    public class FileSystemFTP : GenericFileSystem
    {

        //-----------------------------------------------------------------------------

        public FileSystemFTP()
        {
            PassiveMode = false;
        }

        //-----------------------------------------------------------------------------

        public override string FileSystemTypeName
        {
            get
            {
                return "FTP";
            }
        }

        //-----------------------------------------------------------------------------

        public override string Description
        {
            get
            {
                return "FTP server";
            }
        }

        //-----------------------------------------------------------------------------

        public override string Location
        {
            get
            {
                // Yields e.g. "FTP,srv" for host "srv"; with no host set, the concatenation gives
                // just "FTP,".
                return "FTP," + ConnectionHost;
            }
        }

        //-----------------------------------------------------------------------------

        private string _LogFileName = null;
       
        private string _ConnectionHost = null;
        /// <summary>
        /// Changing the host closes any open connection through the base class, so the next open
        /// connects to the new server. Assigning the same value is a no-op and keeps the
        /// connection.
        /// </summary>
        public string ConnectionHost
        {
            get
            {
                return _ConnectionHost;
            }
            set
            {
                if (_ConnectionHost == value)
                {
                    return;
                }

                base.CloseConnection();
                _ConnectionHost = value;
            }
        }

        //-----------------------------------------------------------------------------

        private int _ConnectionPort = 21;
        /// <summary>
        /// Defaults to 21. As with the host, a different value closes the current connection and an
        /// equal one changes nothing.
        /// </summary>
        public int ConnectionPort
        {
            get
            {
                return _ConnectionPort;
            }
            set
            {
                if (_ConnectionPort == value)
                {
                    return;
                }

                base.CloseConnection();
                _ConnectionPort = value;
            }
        }

        //-----------------------------------------------------------------------------

        private FTPProtocol _ConnectionProtocol = 0;

        /// <summary>
        /// Cast to the FTP library's FileTransferProtocol when connecting, so the two enums must
        /// keep matching numeric values.
        /// </summary>
        public FTPProtocol ConnectionProtocol
        {
            get
            {
                return _ConnectionProtocol;
            }
            set
            {
                if (_ConnectionProtocol == value)
                {
                    return;
                }

                base.CloseConnection();
                _ConnectionProtocol = value;
            }
        }

        //-----------------------------------------------------------------------------

        private bool _PassiveMode = false;
        /// <summary>
        /// Chooses PASV or active data connections at connect time; a change closes the open
        /// connection so it takes effect.
        /// </summary>
        public bool PassiveMode
        {
            get
            {
                return _PassiveMode;
            }
            set
            {
                if (_PassiveMode == value)
                {
                    return;
                }

                base.CloseConnection();
                _PassiveMode = value;
            }
        }

        //-----------------------------------------------------------------------------

        private int _SendBufferSize = 4096;
        /// <summary>
        /// Unlike the connection settings, buffer sizes do not close the connection. Commands that
        /// send set TransferBufferSize to this value just before they run.
        /// </summary>
        public int SendBufferSize
        {
            get
            {
                return _SendBufferSize;
            }
            set
            {
                _SendBufferSize = value;
            }
        }
        //-----------------------------------------------------------------------------

        private int _ReceiveBufferSize = 4096;
        /// <summary>
        /// Applied as TransferBufferSize before listings, current-directory queries and downloads.
        /// </summary>
        public int ReceiveBufferSize
        {
            get
            {
                return _ReceiveBufferSize;
            }
            set
            {
                _ReceiveBufferSize = value;
            }
        }

        private bool _OldDatesNoTime = false;
        /// <summary>
        /// When set, DaysOldFileDateNoTime reports 179 instead of the base value.
        /// </summary>
        public bool OldDatesNoTime
        {
            get
            {
                return _OldDatesNoTime;
            }
            set
            {
                _OldDatesNoTime = value;
            }
        }
        //-----------------------------------------------------------------------------

        public override Dictionary<string, string> GetCustomConnectionDetails()
        {
            // SetCustomConnectionDetails lowercases incoming keys, so this dictionary can be fed
            // straight back to it. Protocol is stored as the enum member name.
            return new Dictionary<string, string>
            {
                { "Port", ConnectionPort.ToString() },
                { "Protocol", ConnectionProtocol.ToString() },
                { "PassiveMode", PassiveMode.ToString() },
                { "SendBufferSize", SendBufferSize.ToString() },
                { "ReceiveBufferSize", ReceiveBufferSize.ToString() },
                { "OldDatesNoTime", OldDatesNoTime.ToString() },
            };
        }

        //-----------------------------------------------------------------------------

        public override void SetCustomConnectionDetails(Dictionary<string, string> List)
        {
            // Keys are matched case-insensitively and unknown keys are skipped. Values go through
            // the property setters, so a changed port, protocol or passive flag closes the
            // connection. A malformed number or boolean throws from int.Parse or bool.Parse and
            // stops the loop, leaving earlier items applied.
            foreach (KeyValuePair<string, string> Item in List)
            {
                string OptionName = Item.Key.ToLower();

                if (OptionName == "port")
                {
                    ConnectionPort = int.Parse(Item.Value);
                }
                else
                    if (OptionName == "protocol")
                {
                    // Enum.Parse accepts a member name, such as the one GetCustomConnectionDetails
                    // writes, or a numeric string; an unknown name throws.
                    ConnectionProtocol = (FTPProtocol)Enum.Parse(typeof(FTPProtocol), Item.Value);
                }
                else
                        if (OptionName == "passivemode")
                {
                    PassiveMode = bool.Parse(Item.Value);
                }
                else
                            if (OptionName == "buffersize")
                {
                    // "buffersize" sets both directions to one value. A later "sendbuffersize" or
                    // "receivebuffersize" item in the enumeration overrides its half.
                    SendBufferSize = int.Parse(Item.Value);
                    ReceiveBufferSize = int.Parse(Item.Value);
                }
                else
                                if (OptionName == "sendbuffersize")
                {
                    SendBufferSize = int.Parse(Item.Value);
                }
                else
                                    if (OptionName == "receivebuffersize")
                {
                    ReceiveBufferSize = int.Parse(Item.Value);
                }
                else
                                        if (OptionName == "olddatesnotime")
                {
                    OldDatesNoTime = bool.Parse(Item.Value);
                }
            }
        }

        //-----------------------------------------------------------------------------

        private SecureFTPConnection _Connection = null;

        //-----------------------------------------------------------------------------

        protected override void DoOpenConnection()
        {
            // Runs first so that a root of the form "FTP:host:path" can supply the host before it
            // is copied to the connection object.
            CheckRootForHostName();

            // Initialise a new FTP connection object

            _Connection = new SecureFTPConnection();

            // Set the FTP properties

            _Connection.ServerAddress = this.ConnectionHost;
            _Connection.ServerPort = this.ConnectionPort;
            _Connection.Protocol = (FileTransferProtocol)this.ConnectionProtocol;
            // Any protocol other than plain FTP uses TLS, so the process-wide TLS setting is
            // raised before connecting.
            if (_Connection.Protocol != FileTransferProtocol.FTP)
            {
                TORTALIX.General.Security.UseLatestTLS();
            }

            if (PassiveMode)
            {
                _Connection.ConnectMode = FTPConnectMode.PASV;
            }
            else
            {
                _Connection.ConnectMode = FTPConnectMode.ACTIVE;
            }

            // Ideally this should be called before setting the server address/credentials
            _Connection.LicenseOwner = "LICENSE_OWNER";
            _Connection.LicenseKey = "LICENSE_KEY";
            // Idle keep-alive is off, so an idle control connection may be dropped. The next
            // command then fails and ResilientCall reconnects.
            _Connection.KeepAliveIdle = false;

            _Connection.UserName = this.ConnectionUserName;
            _Connection.Password = this.ConnectionPassword;

            _Connection.ServerValidation = SecureFTPServerValidationType.Automatic;

            // Work around for requested encoding not supported error in framework 3.5
            _Connection.DataEncoding = System.Text.Encoding.GetEncoding("Windows-1252");
            _Connection.CommandEncoding = System.Text.Encoding.GetEncoding("Windows-1252");

            #region Debug Logging

            // LogLevel and LogFile are static on SecureFTPConnection, so this choice applies to
            // every connection in the process, and the last one opened decides. The trace file
            // sits beside the "Event" log, named by adding "_ftp" to its file name.
            if (Logging.WantTraceName("FTP"))
            {
                SecureFTPConnection.LogLevel = EnterpriseDT.Util.Debug.LogLevel.All;
                SecureFTPConnection.LogFile = FileTools.FileNameAddSuffix(Logging.Logger("Event").FileName, "_ftp");
            }
            else
            {
                SecureFTPConnection.LogLevel = EnterpriseDT.Util.Debug.LogLevel.Off;
            }
            #endregion

            try
            {
                _Connection.Connect();
            }
            catch (Exception E)
            {
                // A first connect that fails with this exact 534 fallback message is repeated once
                // with the data channel unencrypted. The second attempt has no handler, and any
                // other error propagates unchanged.
                if (E.Message == "Fallback to [C] (code=534)")
                {
                    _Connection.UseUnencryptedData = true;
                    _Connection.Connect();
                }
                else
                {
                    throw;
                }

            }

            string NewDir = FTPPathSeparatorsToNormal(_Connection.ServerDirectory);
            // A configured top-level root that cannot be entered is silently replaced by the login
            // directory.
            if (HaveTopLevelRootDirectory)
            {
                try
                {
                    ChangeDirectory(TopLevelRootDirectory);
                }
                catch
                {
                    TopLevelRootDirectory = NewDir;
                }
            }
            else
            {
                TopLevelRootDirectory = NewDir;
            }

            // Handled after the top-level root, so the fallback below always has a value. A
            // missing directory usually fails with reply 550, which NeedToRetry does not retry, so
            // the catch sees it on the first attempt.
            if (HaveRootDirectory)
            {
                try
                {
                    ChangeDirectory(RootDirectory);
                }
                catch
                {
                    // A bad root either drops back to the top-level root or closes the connection
                    // and rethrows the ChangeDirectory error.
                    if (AllowInvalidRootWhenConnecting)
                    {
                        // HACK For now we open the connection to the top level directory

                        RootDirectory = TopLevelRootDirectory;
                    }
                    else
                    {
                        CloseConnection();
                        throw;
                    }

                }
            }
            else
            {
                RootDirectory = TopLevelRootDirectory;
            }

        }

        //-----------------------------------------------------------------------------

        private bool _AllowInvalidRootWhenConnecting = false;
        /// <summary>
        /// Read only by DoOpenConnection, when the configured root cannot be entered.
        /// </summary>
        public bool AllowInvalidRootWhenConnecting
        {
            get
            {
                return _AllowInvalidRootWhenConnecting;
            }
            set
            {
                _AllowInvalidRootWhenConnecting = value;
            }    
        }
        //-----------------------------------------------------------------------------

        public void CheckRootForHostName()
        {
            // Only a root beginning with "FTP:" (case-sensitive) is rewritten. The host comes from
            // StrTools.ExtractStr field 1 and the root from field 2, with ':' as the delimiter.
            // Setting ConnectionHost closes any open connection when the host differs.
            if (!HaveRootDirectory)
            {
                return;
            }

            if (!RootDirectory.StartsWith("FTP:"))
            {
                return;
            }

            ConnectionHost = StrTools.ExtractStr(RootDirectory, ":", 1);
            RootDirectory = StrTools.ExtractStr(RootDirectory, ":", 2);
        }
        
        //-----------------------------------------------------------------------------

        private void ReConnectAfterFailure()
        {
            // Saved before closing because DoCloseConnection clears _CurrentDirectory. After
            // reopening, the same working directory is entered again, so a retried relative
            // command runs where it did before. Close errors are ignored, but a failure to reopen
            // or re-enter propagates out of ResilientCall.
            string OldCurDir = _CurrentDirectory;

            try
            {
                CloseConnection();
            }
            catch
            {
            }

            DoOpenConnection();

            if (OldCurDir != null)
            {
                ChangeDirectory(OldCurDir);
            }
        }

        //-----------------------------------------------------------------------------

        protected override void DoCloseConnection()
        {
            // Close errors are swallowed so a broken connection can still be discarded. The cached
            // directory is cleared because the next connection starts in the login directory.
            try
            {
                _Connection.Close();
            }
            catch
            {
            }

            _Connection = null;
            _CurrentDirectory = null;
        }

        //-----------------------------------------------------------------------------

        protected override bool GetConnected()
        {
            // False before the first open and after any close, since DoCloseConnection nulls the
            // connection.
            return (_Connection != null && _Connection.IsConnected);
        }

        //-----------------------------------------------------------------------------

        private string NormalPathSeparatorsToFTP(string DirPath)
        {
            // Only the platform separator is replaced; e.g. on Windows "\a\b.txt" becomes
            // "/a/b.txt". Where the platform separator is already '/', both helpers return the
            // input unchanged.
            return DirPath.Replace(Path.DirectorySeparatorChar, FTPPathSeparator);
        }

        //-----------------------------------------------------------------------------

        private string FTPPathSeparatorsToNormal(string DirPath)
        {
            return DirPath.Replace(FTPPathSeparator, Path.DirectorySeparatorChar);
        }

        //-----------------------------------------------------------------------------

        private const char FTPPathSeparator = '/';

        //-----------------------------------------------------------------------------

        private delegate void MakeCall();

        /// <summary>
        /// The limit on reconnect-and-retry rounds that ResilientCall allows after the first
        /// attempt.
        /// </summary>
        private const int RetryCount = 5;

        //-----------------------------------------------------------------------------

        private void ResilientCall(MakeCall Call)
        {
            // Done counts attempts made so far. With RetryCount 5, attempts 1 to 5 fail, each
            // raising Done by one and reconnecting. Attempt 6 then fails with Done at 6, which
            // exceeds 5, so the exception is rethrown: six attempts and five reconnects at most. A
            // non-retryable error is rethrown at once without reconnecting, and the bare throw
            // keeps the original stack.
            int Done = 1;
            while (true)
            {
                try
                {
                    Call();
                    break;
                }
                catch (Exception Ex)
                {
                    if (!NeedToRetry(Ex))
                    {
                        throw;
                    }
                    if (Done > RetryCount)
                    {
                        throw;
                    }
                    Done += 1;

                    ReConnectAfterFailure();
                }
            }
        }

        //-----------------------------------------------------------------------------

        private bool NeedToRetry(Exception Ex)
        {
            // HACK This manual analysis of exceptions is adhoc!!!  It needs some constants declared to work better
            if (Ex is FileTransferException)
            {
                FileTransferException FTPEx = (FileTransferException)Ex;

                // Replies 550, 500 and 502, or a message mentioning "unsupported", mean the server
                // refused the command itself. Reconnecting would not help, so the error goes
                // straight to the caller.
                if (FTPEx.ReplyCode == (int)ErrorCodes.FileNotFound
                    || FTPEx.ReplyCode == (int)ErrorCodes.CommandNotSupported
                    || FTPEx.ReplyCode == (int)ErrorCodes.CommandNotImplmenented
                    || FTPEx.Message.ToLower().Contains("unsupported"))
                {
                    return false;
                }
            }

            // Anything else leads to a reconnect and retry. That includes non-FTP exceptions, such
            // as socket or I/O errors, and the plain Exception thrown for a failed rename.
            return true;
        }

        //-----------------------------------------------------------------------------

        private string _CurrentDirectory = null;

        //-----------------------------------------------------------------------------

        private void ChangeDirectory(string DirectoryPath)
        {
            DirectoryPath = NormalPathSeparatorsToFTP(DirectoryPath);

            // The cache saves a round trip when the directory is already current. The comparison
            // is exact and case-sensitive, after separator conversion.
            if (_CurrentDirectory == DirectoryPath)
            {
                return;
            }
            // Cleared before the command so a failure leaves no stale cache. It also means a
            // reconnect inside ResilientCall does not try to re-enter the old directory.
            _CurrentDirectory = null;

            _Connection.TransferBufferSize = SendBufferSize;

            ResilientCall(() =>
                  {
                      _Connection.ChangeWorkingDirectory(DirectoryPath);
                  }
            );

            // Set only once the server has accepted the change.
            _CurrentDirectory = DirectoryPath;
        }

        //-----------------------------------------------------------------------------

        private bool TryChangeDirectory(string DirectoryPath)
        {
            // Turns a refused directory change into false. It still throws when the failure left
            // the connection closed, so callers do not carry on with a dead connection.
            try
            {
                ChangeDirectory(DirectoryPath);
            }
            catch
            {
                if (!GetConnected())
                {
                    throw;
                }
                return false;
            }
            return true;
        }

        //-----------------------------------------------------------------------------

        protected override void DoSetCurrentDirectory(string DirectoryPath)
        {
            ChangeDirectory(DirectoryPath);
        }

        //-----------------------------------------------------------------------------

        protected override string DoGetCurrentDirectory()
        {
            // Asks the server rather than trusting the cache, and refreshes the cache with the
            // answer in FTP form.
            _Connection.TransferBufferSize = ReceiveBufferSize;

            ResilientCall(() =>
            {
                _CurrentDirectory = _Connection.ServerDirectory;
            }
            );

            return FTPPathSeparatorsToNormal(_CurrentDirectory);
        }

        //-----------------------------------------------------------------------------

        // NOTE Some FTP servers return the "." and ".." values in a dir list.
        // We always ignore those.

        protected override IEnumerable<DirectoryListItem> DoDirectoryGetList(string DirectoryPath, string FilePatterns)
        {

            // This is an iterator, so nothing below runs until the caller starts enumerating. A
            // directory that cannot be entered, with the connection still live, yields an empty
            // sequence instead of throwing.
            if (!TryChangeDirectory(DirectoryPath))
            {
                yield break;
            }
            Logging.WriteLine("DirectoryGetList:" + DirectoryPath + "," + FilePatterns, "FTP");

            // Passes the configured offset to local time to the library before listing, for its
            // timestamp handling.
            _Connection.TimeDifference = TimeDifferenceToLocalTime;

            string[] FileList = null;
            FTPFile[] Files = null;

            _Connection.TransferBufferSize = ReceiveBufferSize;
            try
            {
                // The whole listing is fetched and parsed before the first item is yielded, so
                // retries and reconnects happen only here, never partway through enumeration.
                ResilientCall(() =>
                {
                    FileList = _Connection.GetFiles(String.Empty, true);
                }
                );
                Files = ParseFiles(FileList);
            }
            catch (Exception E)
            {                
                // Both listing and parse failures are wrapped with the directory name, keeping the
                // original as the inner exception.
                throw new Exception("Failed getting dir list for: " + DirectoryPath, E);
            }


            foreach (FTPFile Info in Files)
            {
                Logging.WriteLine("  Item:" + Info.Name, "FTP");

                // File patterns are matched against the bare entry name.
                if (Info.Name != "." && Info.Name != ".." && FileTools.FilePatternsMatch(FilePatterns, Info.Name))
                {
                    // A link is passed with both constructor flags true. ToUniversalTime treats a
                    // time of unspecified kind as local.
                    FileInfoCache FI = new FileInfoCache(Info.Dir || Info.Link, Info.Link);
                    FI.Size = Info.Size;
                    FI.LastWriteTimeUtc = Info.LastModified.ToUniversalTime();

                    Logging.WriteLine("    Matched: " + Info.Name + "   " + FI, "FTP");

                    yield return new DirectoryListItem(Info.Name, FI);
                }
            }
        }

        //-----------------------------------------------------------------------------

        private FTPFile[] ParseFiles(string[] FileList)
        {
            Logging.WriteList("ParseFiles:", FileList, "FTP");
            FTPFile[] Files = null;

            if (FileList.Length > 0)
            {
                // Unix-style listings begin with a "total N" line that is not an entry. It is
                // dropped so the count check below compares like with like.
                if (FileList[0].ToLower().StartsWith("total "))
                {
                    // Remove total line

                    List<string> NewFileList = new List<string>(FileList);
                    NewFileList.RemoveAt(0);
                    FileList = NewFileList.ToArray();
                }
            }

            // Parsed by the connection's own parser and its parsing culture.
            Files = _Connection.FileInfoParser.Parse(FileList);

            // Fewer parsed entries than input lines means some lines were not understood; the
            // error shows both counts and the first raw line. An empty listing passes with zero of
            // each.
            if (Files.Length < FileList.Length)
            {
                throw new Exception(String.Format("Dir list parse error.  Items: {0}, parsed: {1}.  Raw data for first item:\r\n{2}", FileList.Length, Files.Length, FileList[0]));
            }

            // HACK If we get invalid dates, then we need to 
            for (int i = 0; i < Files.Length; i++)
            {
                FTPFile F = Files[i];

                // Only files are checked; directories keep whatever date the parser produced.
                if (!F.Dir)
                {
                    // .NET Core for Linux at least ignoring file date field errors, and that is causing 1/1/0001 date bug in dir lists
                    if (F.LastModified.Year < 2)
                    {
                   
                        // Only the Windows-style parser gets a second try, reading the date and
                        // time from the first 20 characters of the raw line. E.g. "03-15-2021
                        // 10:42AM " trims to "03-15-2021  10:42AM", which matches format4 with its
                        // two spaces and four-digit year. ParseExact throws if no format fits.
                        if (_Connection.FileInfoParser.FileParser.GetType().Name == "WindowsFileParser")
                        {
                            F.LastModified = DateTime.ParseExact(F.Raw.Substring(0, 20).Trim(), formats, _Connection.FileInfoParser.ParsingCulture.DateTimeFormat, System.Globalization.DateTimeStyles.None);
                        }

                        // Check that conversion actually worked - includes bug in System.DateTime.Parse under .NET Core for Linux
                        if (F.LastModified.Year < 2)
                        {
                            // Year 1 is the year of DateTime.MinValue, so a date still there
                            // counts as a parse failure and stops the whole listing.
                            throw new Exception(String.Format("Invalid date - possible parse error.  Raw data:\r\n{0}", F.Raw));
                        }

                    }
                }
            }


            return Files;
        }


        //-----------------------------------------------------------------------------

        protected override FileInfoCache DoTryGetFileInfo(string FileName)
        {
            // Assumption: File system is currently connected
            // Precondition: Null has been returned by OnTryGetItemInfo

            foreach (DirectoryListItem info in DirectoryGetList(FileTools.GetFilePath(FileName), FileTools.GetFileName(FileName)))
            {
                // Lists the parent directory with the bare file name as the pattern, and returns
                // the first match's info, or null when nothing matches.
                return info.Info;
            }

            return null;
        }
        //-----------------------------------------------------------------------------

        public override bool FileSizeMayNotMatch(string FileName)
        {
            // Text files go over in ASCII mode (see AutoSetTransferType), where line endings can
            // be rewritten, so remote and local sizes may differ.
            return FileType.IsAsciiTextFile(FileName);
        }
        //-----------------------------------------------------------------------------

        protected override bool DoFileExists(string FileName)
        {
            // Entering the parent directory first lets Exists take a bare name. A parent that
            // cannot be entered means the file does not exist.
            if (!TryChangeDirectory(FileTools.GetFilePath(FileName)))
            {
                return false;
            }

            try
            {
                return _Connection.Exists(FileTools.GetFileName(FileName));
            }
            catch (Exception)
            {
                // If the existence query itself fails, the answer comes from a directory listing
                // instead.
                return (DoTryGetFileInfo(FileName) != null);
            }
        }
        //-----------------------------------------------------------------------------

        protected override bool DoDirectoryExists(string FileName)
        {
            // Tests existence by entering the directory. This also makes it the server's working
            // directory and refreshes the cache.
            return TryChangeDirectory(FileName);
        }
        //-----------------------------------------------------------------------------
        // Copy commands supported  

        public override bool CopyFileSupported()
        {
            return false;
        }

        public override bool CopyDirectorySupported()
        {
            return false;
        }

        //-----------------------------------------------------------------------------

        public override bool MoveFileSupported()
        {
            return true;
        }

        protected override void DoMoveFile(string FromFileName, string ToFileName, bool CreateDirectoriesAsNeeded)
        {
            // Only the immediate parent of the target is checked and created here.
            if (CreateDirectoriesAsNeeded)
            {
                string DirectoryPath = FileTools.GetFilePath(ToFileName);
                if (!DirectoryExists(DirectoryPath))
                {
                    CreateDirectory(DirectoryPath);
                }
            }

            _Connection.TransferBufferSize = SendBufferSize;

            ResilientCall(() =>
            {
                // Both paths are sent with separators converted. A false result becomes a plain
                // Exception, which NeedToRetry treats as retryable.
                if (!_Connection.RenameFile(NormalPathSeparatorsToFTP(FromFileName), NormalPathSeparatorsToFTP(ToFileName)))
                {
                    throw new Exception("File move from \"" + FromFileName + "\" to \"" + ToFileName + "\" failed");
                }
            }
            );
        }

        //-----------------------------------------------------------------------------

        public override bool MoveDirectorySupported()
        {
            return true;
        }

        protected override void DoMoveDirectory(string FromFileName, string ToFileName, bool CreateDirectoriesAsNeeded)
        {
            if (CreateDirectoriesAsNeeded)
            {
                string DirectoryPath = FileTools.GetFilePath(ToFileName);
                if (!DirectoryExists(DirectoryPath))
                {
                    CreateDirectory(DirectoryPath);
                }
            }

            // Directories are renamed with the same server rename as files.
            DoMoveFile(FromFileName, ToFileName, CreateDirectoriesAsNeeded);
        }

        //-----------------------------------------------------------------------------

        protected override bool DoTransferFileToAnotherFileSystemSupported(GenericFileSystem DestFileSystem)
        {
            // FTP transfers supported for file systems that open a local file for reading 
            if (DestFileSystem is FileSystemWindows)
            {
                // Only a local Windows file system can be the other end, because transfers stream
                // to or from local files.
                return true;
            }
            return false;
        }
        protected override bool DoTransferFileFromAnotherFileSystemSupported(GenericFileSystem SourceFileSystem)
        {
            // FTP transfers supported for file systems that open a local file for reading 
            if (SourceFileSystem is FileSystemWindows)
            {
                return true;
            }
            return false;
        }

        //-----------------------------------------------------------------------------

        protected override void DoTransferFileToAnotherFileSystem(string SourceFileName, string DestFileName, GenericFileSystem DestFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc)
        {
            if (!(DestFileSystem is FileSystemWindows))
            {
                // FTP transfers supported for file systems that open a local file for reading 
                ThrowFileSystemNotSupported("Transfer", DestFileSystem);
            }

            // The destination is local, so its parent is checked and created with FileTools rather
            // than over FTP.
            if (CreateDirectoriesAsNeeded)
            {
                string DestPath = FileTools.GetFilePath(DestFileName);
                if (!FileTools.DirectoryExists(DestPath))
                {
                    TORTALIX.General.FileTools.CreateDirectory(DestPath);
                }
            }

            // Overwrite is refused before any download starts, by checking the local file.
            if (!AllowOverwrite)
            {
                if (FileTools.FileExists(DestFileName))
                {
                    throw new Exception("Destination file \"" + DestFileName + "\" already exists");
                }
            }

            if (DestFileSystem is FileSystemWindows)
            {
                // Downloading into a temp file leaves any existing destination untouched if the
                // download fails or is cancelled. The destination is deleted and replaced only
                // after the download completes.
                string TempFileName = TORTALIX.General.FileTools.MakeTempFileName();
                try
                {
                    Download(SourceFileName, TempFileName);
                    TORTALIX.General.FileTools.DeleteFile(DestFileName, true);
                    TORTALIX.General.FileTools.MoveFile(TempFileName, DestFileName);
                }
                finally
                {
                    TORTALIX.General.FileTools.DeleteFile(TempFileName);
                }
            }

            // The timestamp is set through the destination file system, not the server.
            if (TimeStampUtc != null)
            {
                DestFileSystem.SetLastWriteTimeUtc(DestFileName, (DateTime)TimeStampUtc);
            }
        }

        //-----------------------------------------------------------------------------

        protected override void DoTransferFileFromAnotherFileSystem(string SourceFileName, string DestFileName, GenericFileSystem SourceFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc)
        {
            if (!(SourceFileSystem is FileSystemWindows))
            {
                // FTP transfers supported for file systems that open a local file for reading 
                ThrowFileSystemNotSupported("Transfer", SourceFileSystem);
            }

            if (CreateDirectoriesAsNeeded)
            {
                string DestPath = FileTools.GetFilePath(DestFileName);
                // The root itself, compared case-insensitively, is not created here; any other
                // parent is created when missing.
                if (!HaveRootDirectory || DestPath.ToLower() != RootDirectory.ToLower())
                {

                    // Ensure directory exists
                    // Note: this routine will crash if another thread tries to create a file at the same time.
                    // This avoids querying directory existance each time - instead just try to create it when upload fails.
                    try
                    {
                        if (!DirectoryExists(DestPath))
                        {
                            CreateDirectory(DestPath);
                        }
                    }
                    catch
                    {
                        // If the check or creation failed, creation is tried once more and any
                        // error is swallowed. A directory that is still missing would then show up
                        // as the upload's own error.
                        try
                        {
                            CreateDirectory(DestPath);
                        }
                        catch
                        {
                        }
                    }
                }
            }

            // Uses this file system's FileExists, so the check costs a server round trip.
            if (!AllowOverwrite)
            {
                if (FileExists(DestFileName))
                {
                    throw new Exception("Destination file \"" + DestFileName + "\" already exists");
                }

            }

            if (SourceFileSystem is FileSystemWindows)
            {
                Upload(SourceFileName, DestFileName);
            }

            if (TimeStampUtc != null)
            {
                // The support flag is read again in the catch because DoSetLastWriteTimeUtc clears
                // it when the server rejects the command as unsupported. That error is then
                // swallowed.
                if (SetLastWriteTimeUtcSupported())
                {
                    try
                    {
                        SetLastWriteTimeUtc(DestFileName, (DateTime)TimeStampUtc);
                    }
                    catch (Exception E)
                    {
                        if (SetLastWriteTimeUtcSupported())
                        {
                            // Some FTP servers raise "550 Touch: Read-only file system" when asked to change the file time, so those errors are ignored
                            FileTransferException Fex = E as FileTransferException;
                            // While the flag is still set, only a 550 reply is ignored. Non-FTP
                            // errors, for which Fex is null, are rethrown.
                            if (Fex == null || Fex.ReplyCode != 550)
                            {
                                throw;    
                            }
                        }
                    }
                }
            }
        }

        //-----------------------------------------------------------------------------

        public void Download(string SourceFileName, string DestFileName)
        {
            // Reset per call because ConnectionBytesTransferred sets it when the progress callback
            // asks to stop.
            _Aborted = false;

            CheckConnection();

            // The progress handler is attached only for this transfer and detached in finally, so
            // handlers do not pile up across calls.
            _Connection.BytesTransferred += ConnectionBytesTransferred;
            try
            {
                _Connection.TransferBufferSize = ReceiveBufferSize;
                ResilientCall(() =>
                {
                    // Set inside the retried block so a fresh connection after a reconnect gets
                    // the type again. Each attempt recreates the local file with FileMode.Create,
                    // so a partial download from a failed attempt is overwritten.
                    AutoSetTransferType(SourceFileName);

                    using (FileStream OutStream = FileTools.NewFileStream(DestFileName, FileMode.Create, FileAccess.Write, FileShare.Read, false, 0))
                    {
                        _Connection.DownloadStream(OutStream, NormalPathSeparatorsToFTP(SourceFileName));
                    }

                }
                );
            }
            catch (Exception Ex)
            {
                // A cancelled transfer may surface as an exception from the library. _Aborted
                // turns it into a cancellation message instead of a failure.
                if (_Aborted)
                {
                    throw new Exception("Download was cancelled");
                }
                else
                {
                    throw new Exception("Download failed", Ex);
                }
            }
            finally
            {
                _Connection.BytesTransferred -= ConnectionBytesTransferred;
            }

            // Cancellation can also end the transfer without an exception, so the flag is checked
            // again after success.
            if (_Aborted)
            {
                throw new Exception("Download was cancelled");
            }
        }

        //-----------------------------------------------------------------------------

        public void Upload(string SourceFileName, string DestFileName)
        {
            // Mirrors Download, using SendBufferSize. Each retry reopens the local source from the
            // start.
            _Aborted = false;

            CheckConnection();

            _Connection.BytesTransferred += ConnectionBytesTransferred;

            try
            {
                _Connection.TransferBufferSize = SendBufferSize;
                
                ResilientCall(() =>
                {
                    AutoSetTransferType(SourceFileName);

                    using (FileStream InStream = FileTools.NewFileStream(SourceFileName, FileMode.Open, FileAccess.Read, FileShare.Read, false, 0))
                    {
                        _Connection.UploadStream(InStream, NormalPathSeparatorsToFTP(DestFileName));
                    }
                }
                );
            }
            catch (Exception Ex)
            {
                if (_Aborted)
                {
                    throw new Exception("Upload was cancelled");
                }
                else
                {
                    throw new Exception("Upload failed", Ex);
                }
            }
            finally
            {
                _Connection.BytesTransferred -= ConnectionBytesTransferred;
            }

            if (_Aborted)
            {
                throw new Exception("Upload was cancelled");
            }
        }
        //-----------------------------------------------------------------------------

        private void AutoSetTransferType(string FileName)
        {
            // Files that FileType classes as text go in ASCII mode and all others in binary. The
            // type is set per transfer because the connection keeps the last one used.
            if (FileType.IsAsciiTextFile(FileName))
            {
                _Connection.TransferType = FTPTransferType.ASCII;
            }
            else
            {
                _Connection.TransferType = FTPTransferType.BINARY;
            }
        }
        //-----------------------------------------------------------------------------

        private void ConnectionBytesTransferred(object sender, EnterpriseDT.Net.Ftp.BytesTransferredEventArgs e)
        {
            // A false return from the progress event cancels the running transfer and records the
            // cancellation for Download or Upload to report.
            if (!CallProgressEvent(e.ByteCount))
            {
                _Connection.CancelTransfer();
                _Aborted = true;
            }
        }
        /// <summary>
        /// Shared between the progress handler and the transfer methods; reset at the start of each
        /// Download or Upload.
        /// </summary>
        private bool _Aborted = false;
        //-----------------------------------------------------------------------------

        public override void DoCreateDirectory(string DirPath)
        {
            // Sends a single create for the full converted path.
            DirPath = NormalPathSeparatorsToFTP(DirPath);

            _Connection.TransferBufferSize = SendBufferSize;

            ResilientCall(() =>
            {
                _Connection.CreateDirectory(DirPath);
            }
            );
        }
        //-----------------------------------------------------------------------------

        protected override void DoDeleteFile(string FileName, bool DeleteReadOnlyFile)
        {
            // A 550 reply, as for a missing file, is not retried and reaches the caller at once.
            FileName = NormalPathSeparatorsToFTP(FileName);

            _Connection.TransferBufferSize = SendBufferSize;

            ResilientCall(() =>
            {
                _Connection.DeleteFile(FileName);
            }
            );
        }

        protected override void DoDeleteDirectory(string DirectoryPath, bool DeleteContents)
        {
            // Contents are removed depth-first: subdirectories recurse with DeleteContents true
            // and files are deleted, before the emptied directory is removed. Child paths are
            // built with the local separator and converted later.
            if (DeleteContents)
            {
                foreach (DirectoryListItem I in DirectoryGetList(DirectoryPath))
                {
                    if (I.Info.Directory)
                    {
                        DoDeleteDirectory(DirectoryPath + Path.DirectorySeparatorChar + I.FileName, true);
                    }
                    else
                    {
                        DoDeleteFile(DirectoryPath + Path.DirectorySeparatorChar + I.FileName, true);
                    }
                }
            }
            DirectoryPath = NormalPathSeparatorsToFTP(DirectoryPath);

            _Connection.TransferBufferSize = SendBufferSize;

            ResilientCall(() =>
            {
                _Connection.DeleteDirectory(DirectoryPath);
            }
            );
        }
        //-----------------------------------------------------------------------------

        public override bool WorkFilesSupported()
        {
            return true;
        }

        //-----------------------------------------------------------------------------

        protected override bool OpenWorkFileRequiresTempFile()
        {
            // Work files need a local temp copy, since this file system reads and writes file
            // contents only through Download and Upload.
            return true;
        }

        protected override void DoOpenWorkFile(string FileName, string WorkFileName)
        {
            Download(FileName, WorkFileName);
        }

        //-----------------------------------------------------------------------------

        protected override void DoSaveWorkFile(string FileName, string WorkFileName)
        {
            // Uploads first, then reads the work file's local info so its modification time can be
            // copied to the server copy.
            Upload(WorkFileName, FileName);
            FileInfoCache FI = TORTALIX.General.FileTools.GetFileInfo(WorkFileName, true);

            // If the server rejects setting the time as unsupported, DoSetLastWriteTimeUtc clears
            // the flag and the error is swallowed here. Other failures leave the flag set and are
            // rethrown.
            if (SetLastWriteTimeUtcSupported())
            {
                try
                {
                    SetLastWriteTimeUtc(FileName, FI.LastWriteTimeUtc);
                }
                catch
                {
                    if (SetLastWriteTimeUtcSupported())
                    {
                        throw;
                    }
                }
            }
        }

        //-----------------------------------------------------------------------------

        public override bool ArchivingSupported()
        {
            return true;
        }

        protected override string GetArchiveStorageFileName(string FileName)
        {
            // The host prefix keeps archives of same-named files on different servers apart; e.g.
            // host "srv" and "\data\a.txt" give "FTP_srv\data\a.txt".
            return "FTP_" + ConnectionHost + FileName;
        }

        //-----------------------------------------------------------------------------

        protected override void DoExtractArchive(RevisionArchive Archive, string ExtractToFileName, int RevisionNo)
        {
            // HACK - There is an extraction data bug with non-work file archiving

            string TempFileName = TORTALIX.General.FileTools.MakeTempFile();
            try
            {
                // The revision is extracted to a local temp file, then saved like a work file. It
                // is uploaded and gets the temp file's timestamp on the server. The temp file is
                // deleted whether or not this succeeds.
                Archive.ExtractFile(TempFileName, RevisionNo);
                DoSaveWorkFile(ExtractToFileName, TempFileName);
            }
            finally
            {
                TORTALIX.General.FileTools.DeleteFile(TempFileName, true);
            }
        }

        //-----------------------------------------------------------------------------

        public override bool OpenFileStreamReadOnlySupported()
        {
            return true;
        }

        protected override Stream DoOpenFileStreamReadOnly(string FileName)
        {
            FileName = NormalPathSeparatorsToFTP(FileName);
            string TempFileName = TORTALIX.General.FileTools.MakeTempFile();

            // Store the retrieved file as a temp file so we can return and close FileStream to ensure we don't deadlock file updates later
            try
            {
                Download(FileName, TempFileName);
            }
            catch
            {
                // On failure the temp file is removed here. On success its name passes to
                // FileSystemFTPStream, and this method does not delete it.
                TORTALIX.General.FileTools.DeleteFile(TempFileName, true);
                throw;
            }

            return new FileSystemFTPStream(TempFileName);
        }
        //-----------------------------------------------------------------------------

        public override bool SetFileTimesIsUnreliable
        {
            get
            {
                return true;
            }
        }
        //-----------------------------------------------------------------------------

        public override bool RefreshForUpdatedTimeStamps
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Reply codes tested by NeedToRetry and DoSetLastWriteTimeUtc.
        /// </summary>
        private enum ErrorCodes
        {
            FileStatusOkay = 150,
            CommandNotSupported = 500,
            CommandNotImplmenented = 502,
            FileNotFound = 550
        }
        //-----------------------------------------------------------------------------

        private bool _SetLastWriteTimeUtcSupported = true;

        //-----------------------------------------------------------------------------

        public override bool SetLastWriteTimeUtcSupported()
        {
            return _SetLastWriteTimeUtcSupported;
        }

        //-----------------------------------------------------------------------------

        protected override void DoSetLastWriteTimeUtc(string FileName, DateTime TimeStamp)
        {
            FileName = NormalPathSeparatorsToFTP(FileName);
            try
            {
                _Connection.TransferBufferSize = SendBufferSize;

                ResilientCall(() =>
                {
                    _Connection.SetLastWriteTime(FileName, TimeStamp);
                }
                );
            }
            catch (FileTransferException E)
            {
                // A 500 or 502 reply, or an "unsupported" message, clears the support flag for the
                // rest of this object's life. The exception is still rethrown so the caller sees
                // this failure. NeedToRetry does not retry these codes, so they reach this catch
                // on the first attempt.
                if (E.ReplyCode == (int)ErrorCodes.CommandNotSupported
                    || E.ReplyCode == (int)ErrorCodes.CommandNotImplmenented
                    || E.Message.ToLower().Contains("unsupported"))
                {
                    _SetLastWriteTimeUtcSupported = false;
                }
                throw;
            }
        }
        //-----------------------------------------------------------------------------

        public override int DaysOldFileDateNoTime
        {
            get
            {
                if (OldDatesNoTime)
                {
                    // If the filedate is more than 180 days old, no time is shown - so use that as the clock skew breakover
                    return 180-1;
                }

                return base.DaysOldFileDateNoTime;
            }
        }
        //-----------------------------------------------------------------------------

        private static readonly string format1 = "MM'-'dd'-'yy hh':'mmtt";
        private static readonly string format2 = "MM'-'dd'-'yy HH':'mm";
        private static readonly string format3 = "MM'-'dd'-'yyyy hh':'mmtt";
        private static readonly string format4 = "MM'-'dd'-'yyyy  hh':'mmtt";

        /// <summary>
        /// Tried in order by ParseFiles for Windows-style entries whose dates the parser left at
        /// year 1. The first two take a two-digit year with 12- or 24-hour time. The last two take
        /// a four-digit year with one or two spaces before a 12-hour time.
        /// </summary>
        private string[] formats = new string[] { format1, format2, format3, format4 };

        //-----------------------------------------------------------------------------

        public override bool DirectoryFreeSpaceSupported()
        {
            return false;
        }

        //-----------------------------------------------------------------------------

        public override bool DirectoryTotalSpaceSupported()
        {
            return false;
        }

        //-----------------------------------------------------------------------------

        public override object Clone()
        {
            // The FTP-specific settings are copied onto the base clone through their property
            // setters.
            FileSystemFTP NewItem = (FileSystemFTP)base.Clone();
            NewItem.ConnectionPort = ConnectionPort;
            NewItem.ConnectionProtocol = ConnectionProtocol;
            NewItem.PassiveMode = PassiveMode;
            NewItem.SendBufferSize = SendBufferSize;
            NewItem.ReceiveBufferSize = ReceiveBufferSize;
            NewItem.OldDatesNoTime = OldDatesNoTime;
            return NewItem;
        }

        //-----------------------------------------------------------------------------

    }
}
