// Stand-in for the TORTALIX file server's service: implements TelvoDex's IFileServerService over
// local folders, with TelvoDex's own users, shares, access checks and call encryption, and the
// Octodiff stand-in for delta transfers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using Octodiff.Core;
using Octodiff.Diagnostics;
using TelvoDex;
using TORTALIX.General;

namespace FileServer
{
    /// <summary>
    /// One open transfer. A download serves DataFileName block by block; an upload gathers blocks
    /// in DataFileName and puts the file in place on finish.
    /// </summary>
    class Transfer
    {
        public User User;
        public string LocalFileName;
        public string DataFileName;
        public bool DeleteDataFile;
        public long Size;
        public DateTime LastWriteTime;
        public byte[] MD5Hash;
        // Upload of a file against which a delta may arrive.
        public bool IsDelta;
        public long DeltaSize;
        public byte[] DeltaMD5Hash;
        // Upload of a signature: the download it belongs to gets the delta built from it.
        public Guid DeltaTransferId;
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class FileServerService : IFileServerService
    {
        public const string Version = "1.0.0";

        private FileServerSettings _Settings;
        private Dictionary<Guid, User> _Sessions = new Dictionary<Guid, User>();
        private Dictionary<Guid, Transfer> _Transfers = new Dictionary<Guid, Transfer>();

        public FileServerService(FileServerSettings Settings)
        {
            _Settings = Settings;
        }

        // ---- calls without a session

        public ServerInfoResult GetServerInfo()
        {
            return new ServerInfoResult() { Success = true, Version = Version, Description = _Settings.Description, Notes = _Settings.Notes };
        }

        public LoginResult Login(LoginParameter Parameter)
        {
            LoginResult Result = new LoginResult();
            User U = _Settings.Users.FirstOrDefault(X => X.Enabled && X.UserName == Parameter.UserName);
            if (U == null || U.MakePasswordHash(Parameter.Password ?? "") != U.PasswordHash)
            {
                Result.Message = "Invalid user name or password";
                return Result;
            }
            Result.SessionId = Guid.NewGuid();
            _Sessions.Add(Result.SessionId, U);
            Result.Success = true;
            return Result;
        }

        /// <summary>
        /// Decrypts the method name and parameter, runs that method and returns its result
        /// encrypted. A call that cannot be decrypted or run gets a reply with no data.
        /// </summary>
        public EncryptedResult EncryptedCall(EncryptedParameter Parameter)
        {
            EncryptedResult Result = new EncryptedResult();
            if (!_Settings.AllowEncryptedCalls || string.IsNullOrEmpty(_Settings.EncryptedCallPassword))
                return Result;
            try
            {
                EncryptedParameterContent Content = new EncryptedParameterContent();
                ParameterEncryption.Decrypt(Content, _Settings.EncryptedCallPassword, Parameter.Data);
                MethodInfo Method = typeof(IFileServerService).GetMethod(Content.Method);
                if (Method == null || Method.Name == "EncryptedCall" || Method.GetParameters().Length != 1
                    || !Method.GetParameters()[0].ParameterType.IsInstanceOfType(Content.Parameter))
                    return Result;
                FileServerServiceResult Reply = (FileServerServiceResult)Method.Invoke(this, new object[] { Content.Parameter });
                Result.Data = ParameterEncryption.Encrypt(Reply, _Settings.EncryptedCallPassword);
            }
            catch (Exception)
            {
                Result.Data = null;
            }
            return Result;
        }

        // ---- session calls

        public FileServerServiceResult Logout(FileServerServiceSessionParameter Parameter)
        {
            FileServerServiceResult Result = new FileServerServiceResult();
            return Run(Parameter, Result, U => _Sessions.Remove(Parameter.SessionId));
        }

        public GetDirListResult GetDirList(GetDirListParameter Parameter)
        {
            GetDirListResult Result = new GetDirListResult();
            return Run(Parameter, Result, U =>
            {
                List<DirListItem> Items = new List<DirListItem>();
                string Dir = LocalPath(U, Parameter.DirPath, false);
                if (Dir == null)
                {
                    // The top level lists the shares this user may read.
                    foreach (SharedPath SP in _Settings.SharedPaths)
                        if (SP.Enabled && SP.UserAccessAllowed(U, false))
                            Items.Add(new DirListItem(new DirectoryListItem(SP.PublicDirPath, InfoOf(new DirectoryInfo(SP.LocalDirPath)))));
                }
                else
                {
                    foreach (FileSystemInfo FSI in new DirectoryInfo(Dir).GetFileSystemInfos())
                        Items.Add(new DirListItem(new DirectoryListItem(FSI.Name, InfoOf(FSI))));
                }
                Result.Items = Items.ToArray();
            });
        }

        public ExistsResult FileExists(FileExistsParameter Parameter)
        {
            ExistsResult Result = new ExistsResult();
            return Run(Parameter, Result, U =>
            {
                string Local = LocalPath(U, Parameter.FileName, false);
                Result.Exists = Local != null && File.Exists(Local);
            });
        }

        public ExistsResult DirExists(DirExistsParameter Parameter)
        {
            ExistsResult Result = new ExistsResult();
            return Run(Parameter, Result, U =>
            {
                string Local = LocalPath(U, Parameter.DirPath, false);
                Result.Exists = Local == null || Directory.Exists(Local);
            });
        }

        public CapacityResult FreeSpace(FreeSpaceParameter Parameter)
        {
            CapacityResult Result = new CapacityResult();
            return Run(Parameter, Result, U => Result.Capacity = DriveOf(LocalPath(U, Parameter.DirPath, false)).AvailableFreeSpace);
        }

        public CapacityResult TotalSpace(TotalSpaceParameter Parameter)
        {
            CapacityResult Result = new CapacityResult();
            return Run(Parameter, Result, U => Result.Capacity = DriveOf(LocalPath(U, Parameter.DirPath, false)).TotalSize);
        }

        public FileServerServiceResult SetFileLastWriteTime(SetFileLastWriteTimeParameter Parameter)
        {
            FileServerServiceResult Result = new FileServerServiceResult();
            return Run(Parameter, Result, U => File.SetLastWriteTimeUtc(WritePath(U, Parameter.FileName), AsUtc(Parameter.LastWriteTime)));
        }

        public FileServerServiceResult DeleteFile(DeleteFileParameter Parameter)
        {
            FileServerServiceResult Result = new FileServerServiceResult();
            return Run(Parameter, Result, U => File.Delete(WritePath(U, Parameter.FileName)));
        }

        public FileServerServiceResult MoveFile(MoveFileParameter Parameter)
        {
            FileServerServiceResult Result = new FileServerServiceResult();
            return Run(Parameter, Result, U => File.Move(WritePath(U, Parameter.OldFileName), WritePath(U, Parameter.NewFileName)));
        }

        public FileServerServiceResult CopyFile(CopyFileParameter Parameter)
        {
            FileServerServiceResult Result = new FileServerServiceResult();
            return Run(Parameter, Result, U => File.Copy(ReadPath(U, Parameter.SourceFileName), WritePath(U, Parameter.DestFileName), true));
        }

        public FileServerServiceResult CreateDir(CreateDirParameter Parameter)
        {
            FileServerServiceResult Result = new FileServerServiceResult();
            return Run(Parameter, Result, U => Directory.CreateDirectory(WritePath(U, Parameter.DirPath)));
        }

        public FileServerServiceResult DeleteDir(DeleteDirParameter Parameter)
        {
            FileServerServiceResult Result = new FileServerServiceResult();
            return Run(Parameter, Result, U => Directory.Delete(WritePath(U, Parameter.DirPath), Parameter.DeleteContent));
        }

        public FileServerServiceResult MoveDir(MoveDirParameter Parameter)
        {
            FileServerServiceResult Result = new FileServerServiceResult();
            return Run(Parameter, Result, U => Directory.Move(WritePath(U, Parameter.OldDirPath), WritePath(U, Parameter.NewDirPath)));
        }

        public FileServerServiceResult CopyDir(CopyDirParameter Parameter)
        {
            FileServerServiceResult Result = new FileServerServiceResult();
            return Run(Parameter, Result, U => CopyDirectory(ReadPath(U, Parameter.SourceDirPath), WritePath(U, Parameter.DestDirPath)));
        }

        // ---- downloads

        /// <summary>
        /// With SendSig, the client first uploads a signature of its copy under PutSigTransferId;
        /// TransferId then serves the delta built in GetFilePutSignatureFinish. Otherwise
        /// TransferId serves the file, zipped when asked and smaller.
        /// </summary>
        public GetFileStartResult GetFileStart(GetFileStartParameter Parameter)
        {
            GetFileStartResult Result = new GetFileStartResult();
            return Run(Parameter, Result, U =>
            {
                string Local = ReadPath(U, Parameter.Filename);
                if (!File.Exists(Local))
                    throw new FileNotFoundException("File not found: " + Parameter.Filename);
                Transfer T = new Transfer() { User = U, LocalFileName = Local, DataFileName = Local };
                Result.OriginalSize = new FileInfo(Local).Length;
                Result.Size = Result.OriginalSize;
                Result.LastWriteTime = File.GetLastWriteTimeUtc(Local);
                Result.MD5Hash = FileTools.FileMD5Hash(Local);
                if (Parameter.SendSig)
                {
                    Transfer Sig = new Transfer() { User = U, DataFileName = FileTools.MakeTempFile(), DeleteDataFile = true, Size = Parameter.SigSize, MD5Hash = Parameter.SigMD5Hash };
                    Result.PutSigTransferId = Guid.NewGuid();
                    Sig.DeltaTransferId = Result.TransferId = Guid.NewGuid();
                    _Transfers.Add(Result.PutSigTransferId, Sig);
                }
                else
                {
                    Result.TransferId = Guid.NewGuid();
                    if (Parameter.ZipData && !FileType.IsZipFile(Local))
                    {
                        string ZipFileName = FileTools.MakeTempFileName();
                        ZipTools.CreateZipFile(ZipFileName, new string[] { Local });
                        if (new FileInfo(ZipFileName).Length < Result.OriginalSize)
                        {
                            T.DataFileName = ZipFileName;
                            T.DeleteDataFile = true;
                            Result.Zipped = true;
                            Result.Size = new FileInfo(ZipFileName).Length;
                        }
                        else
                            FileTools.DeleteFile(ZipFileName);
                    }
                }
                _Transfers.Add(Result.TransferId, T);
            });
        }

        public GetFilePutSignatureFinishResult GetFilePutSignatureFinish(GetFilePutSignatureFinishParameter Parameter)
        {
            GetFilePutSignatureFinishResult Result = new GetFilePutSignatureFinishResult();
            return Run(Parameter, Result, U =>
            {
                Transfer Sig = TakeTransfer(U, Parameter.TransferId);
                try
                {
                    CheckReceived(Sig.DataFileName, Sig.Size, Sig.MD5Hash);
                    Transfer T = GetTransfer(U, Sig.DeltaTransferId);
                    string DeltaFileName = FileTools.MakeTempFile();
                    using (FileStream NewStream = new FileStream(T.LocalFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (FileStream SigStream = new FileStream(Sig.DataFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (FileStream DeltaStream = new FileStream(DeltaFileName, FileMode.Create, FileAccess.ReadWrite))
                        new DeltaBuilder().BuildDelta(NewStream, new SignatureReader(SigStream, new NullProgressReporter()),
                            new AggregateCopyOperationsDecorator(new BinaryDeltaWriter(DeltaStream)));
                    T.DataFileName = DeltaFileName;
                    T.DeleteDataFile = true;
                    Result.DeltaSize = new FileInfo(DeltaFileName).Length;
                    Result.DeltaMD5Hash = FileTools.FileMD5Hash(DeltaFileName);
                }
                finally
                {
                    EndTransfer(Sig);
                }
            });
        }

        public GetFileBlockResult GetFileBlock(GetFileBlockParameter Parameter)
        {
            GetFileBlockResult Result = new GetFileBlockResult();
            return Run(Parameter, Result, U =>
            {
                Transfer T = GetTransfer(U, Parameter.TransferId);
                using (FileStream FS = new FileStream(T.DataFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    FS.Seek(Parameter.StartOffset, SeekOrigin.Begin);
                    byte[] Data = new byte[(int)Math.Max(0, Math.Min(Parameter.BlockSize, FS.Length - Parameter.StartOffset))];
                    int Read = 0;
                    while (Read < Data.Length)
                    {
                        int N = FS.Read(Data, Read, Data.Length - Read);
                        if (N <= 0)
                            throw new IOException("File changed during transfer");
                        Read += N;
                    }
                    Result.Data = Data;
                    Result.MD5Hash = FileTools.FileMD5Hash(new MemoryStream(Data));
                    Result.NextBlockStartOffset = Parameter.StartOffset + Data.Length;
                    Result.EndOfFile = Result.NextBlockStartOffset >= FS.Length;
                }
            });
        }

        public FileServerServiceResult GetFileFinish(GetFileFinishParameter Parameter)
        {
            FileServerServiceResult Result = new FileServerServiceResult();
            return Run(Parameter, Result, U => EndTransfer(TakeTransfer(U, Parameter.TransferId)));
        }

        // ---- uploads

        /// <summary>
        /// When deltas are allowed and the file is already here, a signature of it is offered
        /// for download under SigFileGetStart, so the client can send a delta instead.
        /// </summary>
        public PutFileStartResult PutFileStart(PutFileStartParameter Parameter)
        {
            PutFileStartResult Result = new PutFileStartResult();
            return Run(Parameter, Result, U =>
            {
                string Local = WritePath(U, Parameter.Filename);
                Transfer T = new Transfer()
                {
                    User = U,
                    LocalFileName = Local,
                    DataFileName = FileTools.MakeTempFile(),
                    DeleteDataFile = true,
                    Size = Parameter.Size,
                    LastWriteTime = AsUtc(Parameter.LastWriteTime),
                    MD5Hash = Parameter.MD5Hash
                };
                Result.TransferId = Guid.NewGuid();
                _Transfers.Add(Result.TransferId, T);
                if (Parameter.AllowDeltas && File.Exists(Local))
                {
                    string SigFileName = FileTools.MakeTempFile();
                    using (FileStream Basis = new FileStream(Local, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (FileStream SigStream = new FileStream(SigFileName, FileMode.Create, FileAccess.ReadWrite))
                        new SignatureBuilder().Build(Basis, new SignatureWriter(SigStream));
                    GetFileStartResult Sig = new GetFileStartResult() { Success = true, TransferId = Guid.NewGuid() };
                    Sig.Size = Sig.OriginalSize = new FileInfo(SigFileName).Length;
                    Sig.MD5Hash = FileTools.FileMD5Hash(SigFileName);
                    _Transfers.Add(Sig.TransferId, new Transfer() { User = U, DataFileName = SigFileName, DeleteDataFile = true });
                    Result.SigFileGetStart = Sig;
                }
            });
        }

        public FileServerServiceResult PutFileDeltaStart(PutFileDeltaStartParameter Parameter)
        {
            FileServerServiceResult Result = new FileServerServiceResult();
            return Run(Parameter, Result, U =>
            {
                Transfer T = GetTransfer(U, Parameter.TransferId);
                T.IsDelta = true;
                T.DeltaSize = Parameter.DeltaSize;
                T.DeltaMD5Hash = Parameter.DeltaMD5Hash;
            });
        }

        public PutFileBlockResult PutFileBlock(PutFileBlockParameter Parameter)
        {
            PutFileBlockResult Result = new PutFileBlockResult();
            return Run(Parameter, Result, U =>
            {
                Transfer T = GetTransfer(U, Parameter.TransferId);
                if (Parameter.Data == null || Parameter.Data.Length != Parameter.BlockSize
                    || !FileTools.FileCheckMD5Hash(new MemoryStream(Parameter.Data), Parameter.MD5Hash))
                {
                    Result.HashFailure = true;
                    Result.NextBlockStartOffset = Parameter.StartOffset;
                    throw new Exception("Block hash failed");
                }
                using (FileStream FS = new FileStream(T.DataFileName, FileMode.Open, FileAccess.Write, FileShare.Read))
                {
                    FS.Seek(Parameter.StartOffset, SeekOrigin.Begin);
                    FS.Write(Parameter.Data, 0, Parameter.Data.Length);
                }
                Result.NextBlockStartOffset = Parameter.StartOffset + Parameter.Data.Length;
            });
        }

        /// <summary>
        /// The received data (unzipped, or patched onto the file here) must have the size and MD5
        /// given to PutFileStart before it replaces the file. A delta that cannot be applied asks
        /// the client for the whole file.
        /// </summary>
        public PutFileFinishResult PutFileFinish(PutFileFinishParameter Parameter)
        {
            PutFileFinishResult Result = new PutFileFinishResult();
            return Run(Parameter, Result, U =>
            {
                Transfer T = TakeTransfer(U, Parameter.TransferId);
                string NewFileName = null;
                try
                {
                    if (Parameter.Cancel)
                        return;
                    NewFileName = FileTools.MakeTempFile();
                    if (T.IsDelta)
                    {
                        try
                        {
                            CheckReceived(T.DataFileName, T.DeltaSize, T.DeltaMD5Hash);
                            using (FileStream Basis = new FileStream(T.LocalFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                            using (FileStream Delta = new FileStream(T.DataFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                            using (FileStream NewStream = new FileStream(NewFileName, FileMode.Create, FileAccess.ReadWrite))
                                new DeltaApplier().Apply(Basis, new BinaryDeltaReader(Delta, new NullProgressReporter()), NewStream);
                            CheckReceived(NewFileName, T.Size, T.MD5Hash);
                        }
                        catch (Exception E)
                        {
                            Result.PatchFailedSendWholeFile = true;
                            throw new Exception("Patch failed: " + E.Message);
                        }
                    }
                    else if (Parameter.Zipped)
                    {
                        ZipTools.ExtractZipFile(T.DataFileName, NewFileName, null);
                        CheckReceived(NewFileName, T.Size, T.MD5Hash);
                    }
                    else
                    {
                        CheckReceived(T.DataFileName, T.Size, T.MD5Hash);
                        File.Copy(T.DataFileName, NewFileName, true);
                    }
                    File.Copy(NewFileName, T.LocalFileName, true);
                    File.SetLastWriteTimeUtc(T.LocalFileName, T.LastWriteTime);
                }
                finally
                {
                    if (NewFileName != null)
                        FileTools.DeleteFile(NewFileName);
                    EndTransfer(T);
                }
            });
        }

        // ---- helpers

        /// <summary>
        /// Runs a call for a logged-in session. An unknown session is reported as NotLoggedIn and
        /// any exception becomes the call's failure message.
        /// </summary>
        private T Run<T>(FileServerServiceSessionParameter Parameter, T Result, Action<User> Call) where T : FileServerServiceResult
        {
            User U;
            if (!_Sessions.TryGetValue(Parameter.SessionId, out U))
            {
                Result.NotLoggedIn = true;
                Result.Message = "Not logged in";
                return Result;
            }
            try
            {
                Call(U);
                Result.Success = true;
            }
            catch (Exception E)
            {
                Result.Success = false;
                Result.Message = E.Message;
            }
            return Result;
        }

        /// <summary>
        /// Maps a public name (\Share\Dir\File, with \ or /) to the local path through the share's
        /// own mapping. The top level maps to null.
        /// </summary>
        private string LocalPath(User U, string PublicName, bool WriteAccessRequired)
        {
            string Name = (PublicName ?? "").Replace('/', '\\').TrimEnd('\\');
            if (!Name.StartsWith(@"\"))
                Name = @"\" + Name;
            if (Name == @"\")
                return null;
            string ShareName = Name.Substring(1).Split('\\')[0];
            SharedPath Share = _Settings.SharedPaths.FirstOrDefault(SP => SP.Enabled && string.Equals(SP.PublicDirPath, ShareName, StringComparison.OrdinalIgnoreCase));
            if (Share == null)
                throw new DirectoryNotFoundException("No such shared folder: " + ShareName);
            if (!Share.UserAccessAllowed(U, WriteAccessRequired))
                throw new UnauthorizedAccessException("Access denied: " + PublicName);
            string Local = Share.PublicFileNameToLocal(Name);
            if (Path.DirectorySeparatorChar != '\\')
            {
                Local = Local.Replace('\\', Path.DirectorySeparatorChar);
                string Base = Path.GetFullPath(Share.LocalDirPath).TrimEnd(Path.DirectorySeparatorChar);
                string Full = Path.GetFullPath(Local).TrimEnd(Path.DirectorySeparatorChar);
                if (Full != Base && !Full.StartsWith(Base + Path.DirectorySeparatorChar))
                    throw new ArgumentException("Invalid path");
            }
            return Local;
        }

        private string ReadPath(User U, string PublicName)
        {
            string Local = LocalPath(U, PublicName, false);
            if (Local == null)
                throw new UnauthorizedAccessException("Access denied: " + PublicName);
            return Local;
        }

        private string WritePath(User U, string PublicName)
        {
            string Local = LocalPath(U, PublicName, true);
            if (Local == null)
                throw new UnauthorizedAccessException("Access denied: " + PublicName);
            return Local;
        }

        private static FileInfoCache InfoOf(FileSystemInfo FSI)
        {
            return new FileInfoCache()
            {
                Attributes = FSI.Attributes,
                CreationTimeUtc = FSI.CreationTimeUtc,
                LastWriteTimeUtc = FSI.LastWriteTimeUtc,
                Size = FSI is FileInfo ? ((FileInfo)FSI).Length : 0
            };
        }

        /// <summary>
        /// The drive (mount) holding the path: the one with the longest root it starts with.
        /// </summary>
        private static DriveInfo DriveOf(string LocalPath)
        {
            string Full = Path.GetFullPath(LocalPath ?? Directory.GetCurrentDirectory());
            return DriveInfo.GetDrives().Where(D => Full.StartsWith(D.RootDirectory.FullName)).OrderByDescending(D => D.RootDirectory.FullName.Length).First();
        }

        private static DateTime AsUtc(DateTime Time)
        {
            return Time.Kind == DateTimeKind.Local ? Time.ToUniversalTime() : DateTime.SpecifyKind(Time, DateTimeKind.Utc);
        }

        private static void CopyDirectory(string Source, string Dest)
        {
            Directory.CreateDirectory(Dest);
            foreach (string F in Directory.GetFiles(Source))
                File.Copy(F, Path.Combine(Dest, Path.GetFileName(F)), true);
            foreach (string D in Directory.GetDirectories(Source))
                CopyDirectory(D, Path.Combine(Dest, Path.GetFileName(D)));
        }

        private static void CheckReceived(string FileName, long Size, byte[] MD5Hash)
        {
            if (new FileInfo(FileName).Length != Size || !FileTools.FileCheckMD5Hash(FileName, MD5Hash))
                throw new Exception("Received data failed its size or hash check");
        }

        private Transfer GetTransfer(User U, Guid TransferId)
        {
            Transfer T;
            if (!_Transfers.TryGetValue(TransferId, out T) || T.User != U)
                throw new Exception("Unknown transfer");
            return T;
        }

        private Transfer TakeTransfer(User U, Guid TransferId)
        {
            Transfer T = GetTransfer(U, TransferId);
            _Transfers.Remove(TransferId);
            return T;
        }

        private static void EndTransfer(Transfer T)
        {
            if (T.DeleteDataFile)
                FileTools.DeleteFile(T.DataFileName);
        }
    }
}
