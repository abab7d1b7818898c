// Stand-in for EnterpriseDT.Net.Ftp.SecureFTPConnection (edtFTPnet/PRO): the members that
// TORTALIX.FTP calls, handing the FTP work on to a FluentFTP client. Paths are relative to the
// working directory unless they start with "/". SFTP is not offered.
using System;
using System.IO;
using System.Text;
using FluentFTP;
using FluentFTP.Exceptions;
using EnterpriseDT.Util.Debug;

namespace EnterpriseDT.Net.Ftp
{
    public class SecureFTPConnection : IDisposable
    {
        private FtpClient _Client;
        private bool _CancelRequested;

        public SecureFTPConnection()
        {
            _FileInfoParser = new FTPFileFactory(this);
        }

        internal FtpClient Client { get { return _Client; } }

        // -----------------------------------------------------------------------------
        // Settings, taken by the next Connect

        public string ServerAddress { get; set; }
        public int ServerPort { get; set; } = 21;
        public string UserName { get; set; }
        public string Password { get; set; }
        public FileTransferProtocol Protocol { get; set; } = FileTransferProtocol.FTP;
        public FTPConnectMode ConnectMode { get; set; } = FTPConnectMode.PASV;
        public SecureFTPServerValidationType ServerValidation { get; set; } = SecureFTPServerValidationType.Automatic;
        public Encoding DataEncoding { get; set; } = Encoding.ASCII;
        public Encoding CommandEncoding { get; set; } = Encoding.ASCII;
        public bool KeepAliveIdle { get; set; }
        public bool UseUnencryptedData { get; set; }

        /// <summary>
        /// Kept for the vendor's own licence check, which FluentFTP does not have.
        /// </summary>
        public string LicenseOwner { get; set; }
        public string LicenseKey { get; set; }

        /// <summary>
        /// Server time less client time; listed times have it taken off.
        /// </summary>
        public TimeSpan TimeDifference { get; set; } = TimeSpan.Zero;

        private int _TransferBufferSize = 4096;
        public int TransferBufferSize
        {
            get { return _TransferBufferSize; }
            set
            {
                _TransferBufferSize = value;
                if (_Client != null) _Client.Config.TransferChunkSize = value;
            }
        }

        private FTPTransferType _TransferType = FTPTransferType.BINARY;
        public FTPTransferType TransferType
        {
            get { return _TransferType; }
            set
            {
                _TransferType = value;
                if (_Client != null) ApplyTransferType();
            }
        }

        private readonly FTPFileFactory _FileInfoParser;
        public FTPFileFactory FileInfoParser { get { return _FileInfoParser; } }

        public static LogLevel LogLevel { get; set; } = LogLevel.Off;
        public static string LogFile { get; set; }

        public event BytesTransferredEventHandler BytesTransferred;

        // -----------------------------------------------------------------------------
        // Connection

        public void Connect()
        {
            if (Protocol == FileTransferProtocol.SFTP)
                throw new FileTransferException("SFTP is not supported", -1);

            FtpClient Client = new FtpClient(ServerAddress, UserName ?? "anonymous", Password ?? "", ServerPort);
            Client.Config.DataConnectionType = ConnectMode == FTPConnectMode.PASV ? FtpDataConnectionType.PASV : FtpDataConnectionType.PORT;
            Client.Config.EncryptionMode = Protocol == FileTransferProtocol.FTPSExplicit ? FtpEncryptionMode.Explicit
                : Protocol == FileTransferProtocol.FTPSImplicit ? FtpEncryptionMode.Implicit : FtpEncryptionMode.None;
            Client.Config.DataConnectionEncryption = !UseUnencryptedData;
            Client.Config.ValidateAnyCertificate = ServerValidation == SecureFTPServerValidationType.None;
            Client.Config.SocketKeepAlive = KeepAliveIdle;
            Client.Config.TransferChunkSize = TransferBufferSize;
            Client.Encoding = CommandEncoding;
            if (LogLevel != LogLevel.Off && !string.IsNullOrEmpty(LogFile))
            {
                string FileName = LogFile;
                Client.LegacyLogger = (Level, Message) =>
                {
                    try { File.AppendAllText(FileName, DateTime.Now.ToString("s") + " " + Level + " " + Message + Environment.NewLine); }
                    catch { }
                };
            }
            try
            {
                Client.Connect();
            }
            catch (Exception E)
            {
                Client.Dispose();
                throw Translate(E);
            }
            _Client = Client;
            ApplyTransferType();
        }

        public void Close()
        {
            if (_Client == null) return;
            try
            {
                if (_Client.IsConnected) _Client.Disconnect();
            }
            finally
            {
                _Client.Dispose();
                _Client = null;
            }
        }

        public void Dispose()
        {
            Close();
        }

        public bool IsConnected
        {
            get { return _Client != null && _Client.IsConnected; }
        }

        // -----------------------------------------------------------------------------
        // Directories

        public string ServerDirectory
        {
            get { return Call(() => _Client.GetWorkingDirectory()); }
        }

        public void ChangeWorkingDirectory(string Dir)
        {
            Call(() => _Client.SetWorkingDirectory(Dir));
        }

        public void CreateDirectory(string Dir)
        {
            Command("MKD " + Dir);
        }

        /// <summary>
        /// Removes an empty folder, as the FTP RMD command does.
        /// </summary>
        public void DeleteDirectory(string Dir)
        {
            Command("RMD " + Dir);
        }

        /// <summary>
        /// The server's LIST lines for Dir (the working folder when empty) when Full, else the names only.
        /// </summary>
        public string[] GetFiles(string Dir, bool Full)
        {
            if (!Full) return Call(() => _Client.GetNameListing(Dir ?? ""));
            FtpListItem[] Items = Call(() => _Client.GetListing(Dir ?? "", FtpListOption.ForceList));
            string[] Lines = new string[Items.Length];
            for (int i = 0; i < Items.Length; i++) Lines[i] = Items[i].Input;
            return Lines;
        }

        // -----------------------------------------------------------------------------
        // Files

        public bool Exists(string RemoteFile)
        {
            return Call(() => _Client.FileExists(RemoteFile));
        }

        public bool RenameFile(string From, string To)
        {
            Call(() => _Client.Rename(From, To));
            return true;
        }

        public void DeleteFile(string RemoteFile)
        {
            Call(() => _Client.DeleteFile(RemoteFile));
        }

        /// <summary>
        /// Time is the file's new time as UTC; the server is given it in its own time.
        /// </summary>
        public void SetLastWriteTime(string RemoteFile, DateTime Time)
        {
            DateTime ServerTime = (Time.Kind == DateTimeKind.Utc ? Time.ToLocalTime() : Time) + TimeDifference;
            Call(() => _Client.SetModifiedTime(RemoteFile, DateTime.SpecifyKind(ServerTime, DateTimeKind.Unspecified)));
        }

        public void DownloadStream(Stream Dest, string RemoteFile)
        {
            _CancelRequested = false;
            bool Ok = Call(() => _Client.DownloadStream(Dest, RemoteFile, 0, Progress => OnProgress(RemoteFile, Progress)));
            if (_CancelRequested) throw new FileTransferException("Transfer cancelled", -1);
            if (!Ok) throw new FileTransferException("Download of \"" + RemoteFile + "\" failed", -1);
        }

        public void UploadStream(Stream Source, string RemoteFile)
        {
            _CancelRequested = false;
            FtpStatus Status = Call(() => _Client.UploadStream(Source, RemoteFile, FtpRemoteExists.Overwrite, false, Progress => OnProgress(RemoteFile, Progress)));
            if (_CancelRequested) throw new FileTransferException("Transfer cancelled", -1);
            if (Status == FtpStatus.Failed) throw new FileTransferException("Upload of \"" + RemoteFile + "\" failed", -1);
        }

        /// <summary>
        /// Stops the running transfer at its next progress report.
        /// </summary>
        public void CancelTransfer()
        {
            _CancelRequested = true;
        }

        private void OnProgress(string RemoteFile, FtpProgress Progress)
        {
            if (_CancelRequested) throw new OperationCanceledException("Transfer cancelled");
            BytesTransferred?.Invoke(this, new BytesTransferredEventArgs(RemoteFile, Progress.TransferredBytes));
            if (_CancelRequested) throw new OperationCanceledException("Transfer cancelled");
        }

        // -----------------------------------------------------------------------------
        // Helpers

        private void ApplyTransferType()
        {
            FtpDataType Type = TransferType == FTPTransferType.ASCII ? FtpDataType.ASCII : FtpDataType.Binary;
            _Client.Config.DownloadDataType = Type;
            _Client.Config.UploadDataType = Type;
            _Client.Config.ListingDataType = FtpDataType.ASCII;
            _Client.Config.TransferChunkSize = TransferBufferSize;
        }

        private void CheckConnected()
        {
            if (_Client == null) throw new FileTransferException("Not connected", -1);
        }

        private void Call(Action Work)
        {
            Call(() => { Work(); return true; });
        }

        private T Call<T>(Func<T> Work)
        {
            CheckConnected();
            try
            {
                return Work();
            }
            catch (Exception E)
            {
                throw Translate(E);
            }
        }

        private void Command(string Cmd)
        {
            FtpReply Reply = Call(() => _Client.Execute(Cmd));
            if (!Reply.Success) throw new FileTransferException(Reply.Message, ParseCode(Reply.Code));
        }

        private static int ParseCode(string Code)
        {
            int Result;
            return int.TryParse(Code, out Result) ? Result : -1;
        }

        /// <summary>
        /// Server refusals become FileTransferException with the reply code; other failures pass as
        /// they are.
        /// </summary>
        private static Exception Translate(Exception E)
        {
            for (Exception I = E; I != null; I = I.InnerException)
            {
                FtpCommandException Cmd = I as FtpCommandException;
                if (Cmd != null) return new FileTransferException(Cmd.Message, ParseCode(Cmd.CompletionCode), E);
            }
            return E;
        }
    }
}
