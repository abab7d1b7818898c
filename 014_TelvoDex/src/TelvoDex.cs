/*
 * A client for a remote file server. An abstract base class obtains a service client from a
 * subclass and logs in to get a session id. Each operation then builds a parameter object carrying
 * that id and sends it either as a typed call or inside an encrypted envelope. CheckResult turns a
 * failed reply into an exception. File transfers move in fixed-size blocks, and each block is
 * MD5-checked and retried while the client still counts as connected. Optional zipping and
 * Octodiff signature/delta exchange reduce the bytes sent in both directions. Connect must succeed
 * before any session-bound call, and _SessionId and _Connected are the state every operation
 * shares.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Runtime.Serialization;
using System.IO;
using TORTALIX.General;

namespace TelvoDex
{
    /// <summary>
    /// Subclasses supply the transport by overriding MakeServiceClient. Each operation calls it
    /// anew and keeps the returned client only for the length of that operation.
    /// </summary>
    public abstract class FileServerClientBase
    {
        private const string ServerVersionCompatible = "1.0";

        /// <summary>
        /// When true, every service call in this class goes through EncryptedCall using
        /// EncryptedCallPassword instead of the matching typed method on the client.
        /// </summary>
        bool _EncryptedCalls = false;
        string _EncryptedCallPassword;

        string _ServerVersion;
        string _ServerDescription;
        string _ServerNotes;
        /// <summary>
        /// Filled by a successful login and copied into every session-bound parameter; Disconnect
        /// does not reset it.
        /// </summary>
        Guid _SessionId;
        /// <summary>
        /// Set only by a successful Connect. It is cleared by Disconnect, by a failed encrypted
        /// call, and by any result reporting NotLoggedIn. It also decides whether Retryer_Error
        /// allows a retry.
        /// </summary>
        bool _Connected = false;
        /// <summary>
        /// Default of 1,048,576 bytes requested per GetFileBlock call.
        /// </summary>
        int _ReceiveBlockSize = 1024 * 1024;
        /// <summary>
        /// Default of 1,048,576 bytes sent per PutFileBlock call.
        /// </summary>
        int _SendBlockSize = 1024 * 1024;
        bool _ZipFilesForTransfer = false;
        /// <summary>
        /// Delta bytes downloaded by the last GetFile that finished through the delta path; reset
        /// to 0 at the start of every GetFile.
        /// </summary>
        long _GetDeltaSize = 0;
        /// <summary>
        /// Size of the delta built by the last PutFile that took the delta path; reset to 0 at the
        /// start of every PutFile.
        /// </summary>
        long _PutDeltaSize = 0;

        protected FileServerClientBase()
        {
        }

        /// <summary>
        /// The base returns null, so a subclass must override this. Otherwise the first call made
        /// on the returned client throws a NullReferenceException.
        /// </summary>
        protected virtual IFileServerService MakeServiceClient()
        {
            return null;
        }

        /// <summary>
        /// Needs no session. Connect calls it first so that ServerVersion is set before the version
        /// check. A failed result throws with the server's message and leaves the previous server
        /// info in place.
        /// </summary>
        public void GetServerInfo()
        {
            ServerInfoResult Result = MakeServiceClient().GetServerInfo();
            if (!Result.Success)
                throw new Exception(Result.Message);
            _ServerVersion = Result.Version;
            _ServerDescription = Result.Description;
            _ServerNotes = Result.Notes;
        }

        public bool EncryptedCalls
        {
            get { return _EncryptedCalls; }
            set { _EncryptedCalls = value; }
        }

        public string EncryptedCallPassword
        {
            get { return _EncryptedCallPassword; }
            set { _EncryptedCallPassword = value; }
        }

        /// <summary>
        /// Packs the method name and parameter into one EncryptedParameterContent, encrypts it with
        /// the password, and sends it through the single EncryptedCall endpoint. The reply is then
        /// decrypted into the Result object the caller passes in, which is why each caller first
        /// creates an empty result of the expected type. Success inside that result is not checked
        /// here; callers still call CheckResult.
        /// </summary>
        private void EncryptedCall(IFileServerService Client, string Method, FileServerServiceParameter Parameter, FileServerServiceResult Result)
        {
            EncryptedParameterContent Content = new EncryptedParameterContent();
            Content.Method = Method;
            Content.Parameter = Parameter;
            EncryptedParameter EP = new EncryptedParameter();
            EP.Data = ParameterEncryption.Encrypt(Content, EncryptedCallPassword);
            EncryptedResult EResult = Client.EncryptedCall(EP);
            // A reply with no data fails the whole call. The client is marked disconnected, so
            // further operations stop at CheckConnected.
            if (EResult.Data == null)
            {
                _Connected = false;
                throw new Exception("Encrypted call failed");
            }
            try { ParameterEncryption.Decrypt(Result, EncryptedCallPassword, EResult.Data); }
            catch (Exception E)
            {
                _Connected = false;
                throw new Exception("Encrypted call result failed to decrypt", E);
            }
        }

        /// <summary>
        /// The order is: drop any existing session, fetch server info, check the version, then log
        /// in. For example, "1.0.3" passes, while "1.1.0", or a bare "1.0" without the trailing
        /// dot, throws before any login is sent. Because Disconnect ran first, any throw here
        /// leaves the client disconnected.
        /// </summary>
        public void Connect(string UserName, string Password)
        {
            if (Connected)
                Disconnect();
            GetServerInfo();
            if (!ServerVersion.StartsWith("1.0."))
                throw new Exception("Server is version " + ServerVersion + " but this client is only compatible with version 1.0");
            IFileServerService Client = MakeServiceClient();
            LoginParameter P = new LoginParameter() { UserName = UserName, Password = Password };
            LoginResult Result;
            if (EncryptedCalls)
            {
                // On the encrypted path the login result starts empty and is filled by
                // EncryptedCall's decryption.
                Result = new LoginResult();
                EncryptedCall(Client, "Login", P, Result);
            }
            else
                Result = Client.Login(P);
            if (!Result.Success)
                throw new Exception(Result.Message);
            // The session id is stored before the flag is set, so Connected is never true without
            // a session id from this login.
            _SessionId = Result.SessionId;
            _Connected = true;
        }

        /// <summary>
        /// Throws if not connected. The flag is cleared before the server is contacted, so the
        /// client counts as disconnected even if the logout call fails. Any exception from the
        /// logout, including one from EncryptedCall, is swallowed, and the result is not inspected.
        /// </summary>
        public void Disconnect()
        {
            CheckConnected();
            _Connected = false;
            IFileServerService Client = MakeServiceClient();
            try
            {
                FileServerServiceSessionParameter P = new FileServerServiceSessionParameter() { SessionId = _SessionId };
                FileServerServiceResult Result;
                if (EncryptedCalls)
                {
                    Result = new FileServerServiceResult();
                    EncryptedCall(Client, "Logout", P, Result);
                }
                else
                    Result = Client.Logout(P);
            }
            catch
            { }
        }

        public string ServerVersion
        { get { return _ServerVersion; } }
        public string ServerDescription
        { get { return _ServerDescription; } }
        public string ServerNotes
        { get { return _ServerNotes; } }
        public bool Connected
        { get { return _Connected; } }

        /// <summary>
        /// Checks only the local flag. A session that has ended on the server side surfaces later
        /// as a NotLoggedIn result instead.
        /// </summary>
        void CheckConnected()
        {
            if (!Connected)
                throw new Exception("Not connected");
        }

        /// <summary>
        /// Turns a failed result into an exception carrying the server's message. A NotLoggedIn
        /// result also clears the local flag, so later calls fail fast in CheckConnected and
        /// retries in Retryer_Error stop.
        /// </summary>
        void CheckResult(FileServerServiceResult Result)
        {
            if (!Result.Success)
            {
                if (Result.NotLoggedIn)
                    _Connected = false;
                throw new Exception(Result.Message);
            }
        }

        /// <summary>
        /// Converts each server DirListItem into a DirectoryListItem backed by a FileInfoCache. The
        /// attribute integer is cast to FileAttributes, and the server's times go into the UTC
        /// fields unchanged. An empty list gives an empty array.
        /// </summary>
        public DirectoryListItem[] GetDirList(string DirPath)
        {
            CheckConnected();
            IFileServerService Client = MakeServiceClient();
            GetDirListParameter P = new GetDirListParameter() { SessionId = _SessionId, DirPath = DirPath };
            GetDirListResult Result;
            if (EncryptedCalls)
            {
                Result = new GetDirListResult();
                EncryptedCall(Client, "GetDirList", P, Result);
            }
            else
                Result = Client.GetDirList(P);
            CheckResult(Result);
            List<DirectoryListItem> DL = new List<DirectoryListItem>();
            foreach (DirListItem Item in Result.Items)
            {
                DL.Add(new DirectoryListItem(Item.FileName,
                    new FileInfoCache()
                    {
                        Attributes = (FileAttributes)Item.Attributes,
                        CreationTimeUtc = Item.CreationTime,
                        LastWriteTimeUtc = Item.LastWriteTime,
                        Size = Item.Size
                    }));
            }
            return DL.ToArray();
        }

        /// <summary>
        /// Same shape as the remaining simple operations: guard, new client, parameter with the
        /// session id, plain or encrypted call, then CheckResult. A missing file gives false rather
        /// than an exception.
        /// </summary>
        public bool FileExists(string FileName)
        {
            CheckConnected();
            IFileServerService Client = MakeServiceClient();
            FileExistsParameter P = new FileExistsParameter() { SessionId = _SessionId, FileName = FileName };
            ExistsResult Result;
            if (EncryptedCalls)
            {
                Result = new ExistsResult();
                EncryptedCall(Client, "FileExists", P, Result);
            }
            else
                Result = Client.FileExists(P);
            CheckResult(Result);
            return Result.Exists;
        }

        public bool DirExists(string DirPath)
        {
            CheckConnected();
            IFileServerService Client = MakeServiceClient();
            DirExistsParameter P = new DirExistsParameter() { SessionId = _SessionId, DirPath = DirPath };
            ExistsResult Result;
            if (EncryptedCalls)
            {
                Result = new ExistsResult();
                EncryptedCall(Client, "DirExists", P, Result);
            }
            else
                Result = Client.DirExists(P);
            CheckResult(Result);
            return Result.Exists;
        }

        /// <summary>
        /// FreeSpace and TotalSpace share CapacityResult and differ only in parameter type and
        /// method name; the capacity value is returned as the server sent it.
        /// </summary>
        public long FreeSpace(string DirPath)
        {
            CheckConnected();
            IFileServerService Client = MakeServiceClient();
            FreeSpaceParameter P = new FreeSpaceParameter() { SessionId = _SessionId, DirPath = DirPath };
            CapacityResult Result;
            if (EncryptedCalls)
            {
                Result = new CapacityResult();
                EncryptedCall(Client, "FreeSpace", P, Result);
            }
            else
                Result = Client.FreeSpace(P);
            CheckResult(Result);
            return Result.Capacity;
        }

        public long TotalSpace(string DirPath)
        {
            CheckConnected();
            IFileServerService Client = MakeServiceClient();
            TotalSpaceParameter P = new TotalSpaceParameter() { SessionId = _SessionId, DirPath = DirPath };
            CapacityResult Result;
            if (EncryptedCalls)
            {
                Result = new CapacityResult();
                EncryptedCall(Client, "TotalSpace", P, Result);
            }
            else
                Result = Client.TotalSpace(P);
            CheckResult(Result);
            return Result.Capacity;
        }

        /// <summary>
        /// The time is forwarded as given, with no conversion to UTC on this side.
        /// </summary>
        public void SetFileLastWriteTime(string FileName, DateTime LastWriteTime)
        {
            CheckConnected();
            IFileServerService Client = MakeServiceClient();
            SetFileLastWriteTimeParameter P = new SetFileLastWriteTimeParameter() { SessionId = _SessionId, FileName = FileName, LastWriteTime = LastWriteTime };
            FileServerServiceResult Result;
            if (EncryptedCalls)
            {
                Result = new FileServerServiceResult();
                EncryptedCall(Client, "SetFileLastWriteTime", P, Result);
            }
            else
                Result = Client.SetFileLastWriteTime(P);
            CheckResult(Result);
        }

        public void DeleteFile(string FileName)
        {
            CheckConnected();
            IFileServerService Client = MakeServiceClient();
            DeleteFileParameter P = new DeleteFileParameter() { SessionId = _SessionId, FileName = FileName };
            FileServerServiceResult Result;
            if (EncryptedCalls)
            {
                Result = new FileServerServiceResult();
                EncryptedCall(Client, "DeleteFile", P, Result);
            }
            else
                Result = Client.DeleteFile(P);
            CheckResult(Result);
        }

        public void MoveFile(string OldFileName, string NewFileName)
        {
            CheckConnected();
            IFileServerService Client = MakeServiceClient();
            MoveFileParameter P = new MoveFileParameter() { SessionId = _SessionId, OldFileName = OldFileName, NewFileName = NewFileName };
            FileServerServiceResult Result;
            if (EncryptedCalls)
            {
                Result = new FileServerServiceResult();
                EncryptedCall(Client, "MoveFile", P, Result);
            }
            else
                Result = Client.MoveFile(P);
            CheckResult(Result);
        }

        public void CopyFile(string SourceFileName, string DestFileName)
        {
            CheckConnected();
            IFileServerService Client = MakeServiceClient();
            CopyFileParameter P = new CopyFileParameter() { SessionId = _SessionId, SourceFileName = SourceFileName, DestFileName = DestFileName };
            FileServerServiceResult Result;
            if (EncryptedCalls)
            {
                Result = new FileServerServiceResult();
                EncryptedCall(Client, "CopyFile", P, Result);
            }
            else
                Result = Client.CopyFile(P);
            CheckResult(Result);
        }

        public void CreateDir(string DirPath)
        {
            CheckConnected();
            IFileServerService Client = MakeServiceClient();
            CreateDirParameter P = new CreateDirParameter() { SessionId = _SessionId, DirPath = DirPath };
            FileServerServiceResult Result;
            if (EncryptedCalls)
            {
                Result = new FileServerServiceResult();
                EncryptedCall(Client, "CreateDir", P, Result);
            }
            else
                Result = Client.CreateDir(P);
            CheckResult(Result);
        }

        /// <summary>
        /// The DeleteContent flag is forwarded unchanged; this client does not look inside the
        /// directory itself.
        /// </summary>
        public void DeleteDir(string DirPath, bool DeleteContent)
        {
            CheckConnected();
            IFileServerService Client = MakeServiceClient();
            DeleteDirParameter P = new DeleteDirParameter() { SessionId = _SessionId, DirPath = DirPath, DeleteContent = DeleteContent };
            FileServerServiceResult Result;
            if (EncryptedCalls)
            {
                Result = new FileServerServiceResult();
                EncryptedCall(Client, "DeleteDir", P, Result);
            }
            else
                Result = Client.DeleteDir(P);
            CheckResult(Result);
        }

        public void MoveDir(string OldDirPath, string NewDirPath)
        {
            CheckConnected();
            IFileServerService Client = MakeServiceClient();
            MoveDirParameter P = new MoveDirParameter() { SessionId = _SessionId, OldDirPath = OldDirPath, NewDirPath = NewDirPath };
            FileServerServiceResult Result;
            if (EncryptedCalls)
            {
                Result = new FileServerServiceResult();
                EncryptedCall(Client, "MoveDir", P, Result);
            }
            else
                Result = Client.MoveDir(P);
            CheckResult(Result);
        }

        public void CopyDir(string SourceDirPath, string DestDirPath)
        {
            CheckConnected();
            IFileServerService Client = MakeServiceClient();
            CopyDirParameter P = new CopyDirParameter() { SessionId = _SessionId, SourceDirPath = SourceDirPath, DestDirPath = DestDirPath };
            FileServerServiceResult Result;
            if (EncryptedCalls)
            {
                Result = new FileServerServiceResult();
                EncryptedCall(Client, "CopyDir", P, Result);
            }
            else
                Result = Client.CopyDir(P);
            CheckResult(Result);
        }

        /// <summary>
        /// Not validated. A value of 0 or less makes GetFileInternal's block loop end at once, so
        /// no block is requested.
        /// </summary>
        public int ReceiveBlockSize
        {
            get { return _ReceiveBlockSize; }
            set { _ReceiveBlockSize = value; }
        }

        /// <summary>
        /// Used in both directions. GetFile asks the server to zip through ZipData, while PutFile
        /// zips locally and keeps the zip only when it is smaller than the source.
        /// </summary>
        public bool ZipFilesForTransfer
        {
            get { return _ZipFilesForTransfer; }
            set { _ZipFilesForTransfer = value; }
        }

        public long GetDeltaSize
        { get { return _GetDeltaSize; } }

        public delegate void GetFileProgressEventHandler(object Sender, TransferProgressEventArgs e);
        public event GetFileProgressEventHandler GetFileProgress;
        /// <summary>
        /// The download lands in a temp file and is copied over DestFileName only after checks
        /// pass, so a cancel or a failed check leaves an existing destination unchanged. When the
        /// destination exists and deltas are allowed, an Octodiff signature of the local file is
        /// uploaded. The delta the server then returns is downloaded and applied, and the patched
        /// output is checked against the server's size and MD5. If applying or checking fails, the
        /// method falls through to a full download. Server errors during the delta exchange throw
        /// rather than fall back.
        /// </summary>
        public void GetFile(string SourceFileName, string DestFileName, bool AllowBlockDeltasIfFileExists = false)
        {
            CheckConnected();
            _GetDeltaSize = 0;
            IFileServerService Client = MakeServiceClient();
            // The existing destination is opened read-only to serve both as the signature source
            // and as the basis the delta is applied to. It must be closed before anything is
            // copied over the same path.
            bool DestFileExists = FileTools.FileExists(DestFileName);
            FileStream DestStream = null;
            if (DestFileExists)
                DestStream = FileTools.NewFileStream(DestFileName, FileMode.Open, FileAccess.Read, FileShare.Read, false, 0);
            try
            {

                GetFileStartResult GR;
                if (DestFileExists && AllowBlockDeltasIfFileExists)
                {
                    Octodiff.Core.SignatureBuilder SB = new Octodiff.Core.SignatureBuilder();
                    string TF = FileTools.MakeTempFileName();
                    try
                    {
                        using (FileStream SS = FileTools.NewFileStream(TF, FileMode.Create, FileAccess.ReadWrite, FileShare.Read, false, 0))
                        {
                            SB.Build(DestStream, new Octodiff.Core.SignatureWriter(SS));
                            // Rewinds after writing so FileMD5Hash reads the whole signature;
                            // PutFileBlocks seeks to each block offset itself.
                            SS.Seek(0, SeekOrigin.Begin);

                            // SendSig tells the server a signature upload follows. GR then carries
                            // PutSigTransferId for that upload and TransferId for the later delta
                            // download. It also carries the full file's Size, MD5Hash and
                            // LastWriteTime, which are used to verify the patched result.
                            GetFileStartParameter GSPS = new GetFileStartParameter()
                            {
                                SessionId = _SessionId,
                                Filename = SourceFileName,
                                ZipData = ZipFilesForTransfer,
                                SendSig = true,
                                SigSize = SS.Length,
                                SigMD5Hash = FileTools.FileMD5Hash(SS),
                            };
                            if (EncryptedCalls)
                            {
                                GR = new GetFileStartResult();
                                EncryptedCall(Client, "GetFileStart", GSPS, GR);
                            }
                            else
                                GR = Client.GetFileStart(GSPS);
                            CheckResult(GR);

                            // A cancel during the signature upload returns from GetFile. The
                            // finally blocks still delete the temp files and close DestStream,
                            // leaving the destination as it was.
                            if (!PutFileBlocks(Client, GR.PutSigTransferId, SS))
                                return;

                            // Finishing the signature upload is what yields the delta's size and
                            // MD5 in FR, which are needed to download and verify the delta.
                            GetFilePutSignatureFinishParameter P = new GetFilePutSignatureFinishParameter()
                            {
                                SessionId = _SessionId,
                                TransferId = GR.PutSigTransferId
                            };
                            GetFilePutSignatureFinishResult FR;
                            if (EncryptedCalls)
                            {
                                FR = new GetFilePutSignatureFinishResult();
                                EncryptedCall(Client, "GetFilePutSignatureFinish", P, FR);
                            }
                            else
                                FR = Client.GetFilePutSignatureFinish(P);
                            CheckResult(FR);

                            string TF1 = FileTools.MakeTempFileName();
                            try
                            {
                                // The delta is fetched unzipped, with the delta size passed as
                                // both Size and OriginalSize. GetFileInternal's whole-file hash
                                // check is therefore made against the delta itself.
                                if (!GetFileInternal(Client, GR.TransferId, false, FR.DeltaSize, FR.DeltaSize, FR.DeltaMD5Hash, TF1))
                                    return;

                                bool OK = true;

                                Octodiff.Core.DeltaApplier App = new Octodiff.Core.DeltaApplier();
                                string TF2 = FileTools.MakeTempFileName();
                                try
                                {
                                    using (FileStream DStream = FileTools.NewFileStream(TF1, FileMode.Open, FileAccess.Read, FileShare.Read, false, 0))
                                    using (FileStream NStream = FileTools.NewFileStream(TF2, FileMode.Create, FileAccess.ReadWrite, FileShare.Read, false, 0))
                                    {
                                        // Any exception from Apply is treated as a failed patch
                                        // instead of being rethrown, so the method can fall back
                                        // to the full download below.
                                        try { App.Apply(DestStream, new Octodiff.Core.BinaryDeltaReader(DStream, null), NStream); }
                                        catch { OK = false; }
                                        // For example, if the server reports 5,000,000 bytes but
                                        // the patched output is 4,999,000 bytes, OK becomes false
                                        // and the hash is not even computed.
                                        if (OK && (NStream.Length != GR.Size))
                                            OK = false;
                                        if (OK)
                                        {
                                            NStream.Seek(0, SeekOrigin.Begin);
                                            if (!FileTools.FileCheckMD5Hash(NStream, GR.MD5Hash))
                                                OK = false;
                                        }
                                    }
                                    if (OK)
                                    {
                                        // Closed before the copy because the copy overwrites the
                                        // path this stream has open. Setting it to null stops the
                                        // outer finally from closing it again.
                                        DestStream.Close();
                                        DestStream = null;
                                        FileTools.SetFileLastWriteTimeUtc(TF2, GR.LastWriteTime);                                       
                                        FileTools.ForceFilePath(DestFileName);
                                        FileTools.CopyFile(TF2, DestFileName, true);
                                        // GetDeltaSize is set only here, so it stays 0 after a
                                        // full download, including one that follows a failed
                                        // patch.
                                        _GetDeltaSize = FR.DeltaSize;
                                        return;
                                    }
                                }
                                finally
                                { FileTools.DeleteFile(TF2); }
                            }
                            finally
                            { FileTools.DeleteFile(TF1); }
                        }
                    }
                    finally
                    { FileTools.DeleteFile(TF); }
                }

                // The full-transfer path, reached when the destination is missing, when deltas
                // were not requested, or when the patched output failed its checks. ZipData is a
                // request; GR.Zipped says whether the server actually zipped the data.
                GetFileStartParameter P1 = new GetFileStartParameter() { SessionId = _SessionId, Filename = SourceFileName, ZipData = ZipFilesForTransfer };
                if (EncryptedCalls)
                {
                    GR = new GetFileStartResult();
                    EncryptedCall(Client, "GetFileStart", P1, GR);
                }
                else
                    GR = Client.GetFileStart(P1);
                CheckResult(GR);

                string TempFileName = FileTools.MakeTempFileName();
                try
                {
                    // Size is the number of bytes on the wire, which is the zipped size when
                    // Zipped is true. MD5Hash is checked against the unzipped result.
                    if (!GetFileInternal(Client, GR.TransferId, GR.Zipped, GR.Size, GR.OriginalSize, GR.MD5Hash, TempFileName))
                        return;
                    FileTools.SetFileLastWriteTimeUtc(TempFileName, GR.LastWriteTime);
                    FileTools.ForceFilePath(DestFileName);
                    // Still open when the destination existed but deltas were off. It must be
                    // closed before the copy overwrites that path.
                    if (DestStream != null)
                    {
                        DestStream.Close();
                        DestStream = null;
                    }
                    FileTools.CopyFile(TempFileName, DestFileName, true);
                }
                finally
                { FileTools.DeleteFile(TempFileName); }
            }
            finally
            {
                // Runs on every exit, including cancel returns and exceptions, and closes the
                // destination stream unless a copy path already did.
                if (DestStream != null)
                    DestStream.Close();
            }
        }

        /// <summary>
        /// Writes the transfer block by block into ZipTempFileName, which is a separate temp file
        /// when Zipped is true and TempFileName otherwise. After the loop it sends GetFileFinish,
        /// extracts the zip if needed, and checks the MD5 of TempFileName. It returns false only
        /// when a progress handler cancels; every other failure throws.
        /// </summary>
        private bool GetFileInternal(IFileServerService Client, Guid TransferId, bool Zipped, long Size, long OriginalSize, byte[] MD5Hash, string TempFileName)
        {
            string ZipTempFileName;
            if (Zipped)
                ZipTempFileName = FileTools.MakeTempFileName();
            else
                ZipTempFileName = TempFileName;
            try
            {
                using (FileStream TempStream = FileTools.NewFileStream(ZipTempFileName, FileMode.Create, FileAccess.Write, FileShare.Read, false, 0))
                {
                    long StartOffset = 0;
                    // For example, with Size 2,500,000 and 1,048,576-byte blocks, the requests are
                    // 1,048,576, then 1,048,576, then 402,848 bytes, after which SizeToRead is 0
                    // and the loop ends. The int cast is bounded by ReceiveBlockSize.
                    int SizeToRead = (int)Math.Min((long)ReceiveBlockSize, Size - StartOffset);
                    while (SizeToRead > 0)
                    {
                        // Progress is raised before each block with the bytes done so far.
                        // Handlers see 0 first and never see a value equal to Size.
                        TransferProgressEventArgs TEA = new TransferProgressEventArgs(StartOffset, Size);
                        OnGetFileProgress(TEA);
                        // A cancel sends GetFileFinish with no success check and returns false, so
                        // the partial temp file is never used.
                        if (TEA.Cancel)
                        {
                            GetFileFinishParameter P1 = new GetFileFinishParameter() { SessionId = _SessionId, TransferId = TransferId };
                            FileServerServiceResult Result;
                            if (EncryptedCalls)
                            {
                                Result = new FileServerServiceResult();
                                EncryptedCall(Client, "GetFileFinish", P1, Result);
                            }
                            else
                                Result = Client.GetFileFinish(P1);
                            return false;
                        }
                        GetFileBlockResult GetFileBlockResult = null;

                        // A new Retryer is created per block. Retryer_Error allows a retry only
                        // while Connected is true, so a NotLoggedIn result or a failed encrypted
                        // call, both of which clear the flag, end the retries.
                        Retryer Ret = new Retryer();
                        Ret.Error += new Retryer.RetryEventHandler(Retryer_Error);

                        Ret.Call(delegate ()
                        {
                            GetFileBlockParameter P = new GetFileBlockParameter() { SessionId = _SessionId, TransferId = TransferId, StartOffset = StartOffset, BlockSize = SizeToRead, };
                            if (EncryptedCalls)
                            {
                                GetFileBlockResult = new GetFileBlockResult();
                                EncryptedCall(Client, "GetFileBlock", P, GetFileBlockResult);
                            }
                            else
                                GetFileBlockResult = Client.GetFileBlock(P);
                            CheckResult(GetFileBlockResult);
                            // A block whose data does not match the hash the server sent with it
                            // throws inside the retried delegate, so the same offset is asked for
                            // again when a retry is allowed.
                            if (!FileTools.FileCheckMD5Hash(new MemoryStream(GetFileBlockResult.Data), GetFileBlockResult.MD5Hash))
                                throw new Exception("Hash failed");
                        });

                        // Written only after Ret.Call returns, so the temp file grows strictly in
                        // offset order.
                        TempStream.Write(GetFileBlockResult.Data, 0, SizeToRead);

                        StartOffset += SizeToRead;
                        SizeToRead = (int)Math.Min((long)ReceiveBlockSize, Size - StartOffset);
                    }
                    // Ends the server-side transfer after the last block; unlike the cancel path,
                    // its result is checked.
                    GetFileFinishParameter P2 = new GetFileFinishParameter() { SessionId = _SessionId, TransferId = TransferId };
                    FileServerServiceResult Result2;
                    if (EncryptedCalls)
                    {
                        Result2 = new FileServerServiceResult();
                        EncryptedCall(Client, "GetFileFinish", P2, Result2);
                    }
                    else
                        Result2 = Client.GetFileFinish(P2);
                    CheckResult(Result2);
                }
                // Extraction happens after the using block has closed the zip temp file.
                if (Zipped)
                    ZipTools.ExtractZipFile(ZipTempFileName, TempFileName, null);
            }
            finally
            {
                if (Zipped)
                    FileTools.DeleteFile(ZipTempFileName);
            }
            // The final hash is taken over the unzipped content, so MD5Hash must be the hash of
            // the original file, not of the transferred zip. A transfer cancelled from the
            // progress event returns before this check.
            if(!FileTools.FileCheckMD5Hash(TempFileName, MD5Hash))
                throw new Exception("GetFile failed with incorrect hash");
            return true;
        }

        /// <summary>
        /// Shared by every Retryer in this class: a retry is allowed only while the client still
        /// counts as connected.
        /// </summary>
        private void Retryer_Error(object Sender, RetryerErrorEventArgs e)
        {
            e.AllowRetry = Connected;
        }

        /// <summary>
        /// Handlers may set Cancel on the arguments, which the block loop checks immediately after
        /// this returns.
        /// </summary>
        protected virtual void OnGetFileProgress(TransferProgressEventArgs e)
        {
            if (GetFileProgress != null)
                GetFileProgress(this, e);
        }

        public int SendBlockSize
        {
            get { return _SendBlockSize; }
            set { _SendBlockSize = value; }
        }

        public long PutDeltaSize
        { get { return _PutDeltaSize; } }

        public delegate void PutFileProgressEventHandler(object Sender, TransferProgressEventArgs e);
        public event PutFileProgressEventHandler PutFileProgress;
        /// <summary>
        /// Announces the upload with PutFileStart, sending the source's size, UTC last write time
        /// and MD5. When deltas are allowed and the server returns a successful SigFileGetStart,
        /// the method downloads the server's signature and builds an Octodiff delta from the
        /// source. It then uploads only that delta under the same transfer id. Otherwise it sends
        /// either a smaller zip of the source or the raw bytes, then PutFileFinish.
        /// </summary>
        public void PutFile(string SourceFileName, string DestFileName, bool AllowBlockDeltasIfFileExists = false)
        {
            CheckConnected();
            _PutDeltaSize = 0;
            using (FileStream SendFileStream = FileTools.NewFileStream(SourceFileName, FileMode.Open, FileAccess.Read, FileShare.Read, false, 0))
            {
                IFileServerService Client = MakeServiceClient();
                PutFileStartParameter P = new PutFileStartParameter()
                {
                    SessionId = _SessionId,
                    Filename = DestFileName,
                    Size = SendFileStream.Length,
                    LastWriteTime = FileTools.GetFileInfo(SourceFileName, true).LastWriteTimeUtc,
                    MD5Hash = FileTools.FileMD5Hash(SourceFileName),
                    AllowDeltas = AllowBlockDeltasIfFileExists
                };
                PutFileStartResult Result;
                if (EncryptedCalls)
                {
                    Result = new PutFileStartResult();
                    EncryptedCall(Client, "PutFileStart", P, Result);
                }
                else
                    Result = Client.PutFileStart(P);
                CheckResult(Result);
                // The delta path needs all three conditions: the caller allowed deltas, the server
                // included a signature transfer, and that transfer reported success. Otherwise the
                // plain upload below uses Result.TransferId.
                if(AllowBlockDeltasIfFileExists && (Result.SigFileGetStart != null) && Result.SigFileGetStart.Success)
                {
                    string TF = FileTools.MakeTempFileName();
                    try
                    {
                        // The signature comes down through the same GetFileInternal that GetFile
                        // uses, so GetFileProgress events fire during a PutFile too.
                        GetFileInternal(Client, Result.SigFileGetStart.TransferId, Result.SigFileGetStart.Zipped,
                            Result.SigFileGetStart.Size, Result.SigFileGetStart.OriginalSize, Result.SigFileGetStart.MD5Hash, TF);
                        string DF = FileTools.MakeTempFileName();
                        try
                        {
                            Octodiff.Core.DeltaBuilder Delta = new Octodiff.Core.DeltaBuilder();
                            using (FileStream DeltaStream = FileTools.NewFileStream(DF, FileMode.Create, FileAccess.ReadWrite, FileShare.Read, false, 0))
                            {
                                using (FileStream SigStream = FileTools.NewFileStream(TF, FileMode.Open, FileAccess.Read, FileShare.Read, false, 0))
                                {
                                    // The delta is built from the open source stream against the
                                    // server's signature. AggregateCopyOperationsDecorator merges
                                    // adjacent copy commands before BinaryDeltaWriter writes them.
                                    Delta.BuildDelta(SendFileStream, new Octodiff.Core.SignatureReader(SigStream, new Octodiff.Diagnostics.NullProgressReporter()),
                                        new Octodiff.Core.AggregateCopyOperationsDecorator(new Octodiff.Core.BinaryDeltaWriter(DeltaStream)));
                                }
                                // Rewinds so FileMD5Hash covers the whole delta; PutFileBlocks
                                // seeks to each block itself.
                                DeltaStream.Seek(0, SeekOrigin.Begin);
                                _PutDeltaSize = DeltaStream.Length;

                                PutFileDeltaStartParameter DSP = new PutFileDeltaStartParameter()
                                {
                                    SessionId = _SessionId,
                                    TransferId = Result.TransferId,
                                    DeltaSize = DeltaStream.Length,
                                    DeltaMD5Hash = FileTools.FileMD5Hash(DeltaStream),
                                };
                                FileServerServiceResult DSR;
                                if (EncryptedCalls)
                                {
                                    DSR = new FileServerServiceResult();
                                    EncryptedCall(Client, "PutFileDeltaStart", DSP, DSR);
                                }
                                else
                                    DSR = Client.PutFileDeltaStart(DSP);
                                CheckResult(DSR);

                                // The delta's blocks travel under the PutFileStart transfer id;
                                // PutFileDeltaStart has already told the server their total size
                                // and hash.
                                if (!PutFileBlocks(Client, Result.TransferId, DeltaStream))
                                    return;

                                PutFileFinishParameter DFP = new PutFileFinishParameter()
                                {
                                    SessionId = _SessionId,
                                    TransferId = Result.TransferId
                                };
                                PutFileFinishResult DFR;
                                if (EncryptedCalls)
                                {
                                    DFR = new PutFileFinishResult();
                                    EncryptedCall(Client, "PutFileFinish", DFP, DFR);
                                }
                                else
                                    DFR = Client.PutFileFinish(DFP);
                                // When the server cannot apply the patch it reports
                                // PatchFailedSendWholeFile and has ended this transfer, so the
                                // whole file is sent in a new transfer without deltas, which also
                                // clears PutDeltaSize. Any other failure throws.
                                if (!DFR.Success)
                                {
                                    // When the server cannot apply the patch it reports
                                    // PatchFailedSendWholeFile, and the whole file is sent again
                                    // by a recursive call with deltas off. That call resets
                                    // PutDeltaSize to 0.
                                    if (DFR.PatchFailedSendWholeFile)
                                        PutFile(SourceFileName, DestFileName, false);
                                    else
                                        CheckResult(DFR);
                                }
                                // The delta path always ends here, so the plain upload below never
                                // runs after it.
                                return;
                            }                           
                        }
                        finally
                        { FileTools.DeleteFile(DF); }
                    }
                    finally
                    { FileTools.DeleteFile(TF); }
                }

                // Zipping is tried only when ZipFilesForTransfer is on and the source is not
                // already a zip. The zip is used only if it is strictly smaller: a 10,000,000-byte
                // text file zipped to 2,000,000 bytes is sent zipped, while a zip that comes out
                // larger than its source is discarded and the raw bytes go instead.
                bool Zipped = false;
                if (ZipFilesForTransfer && !FileType.IsZipFile(SourceFileName))
                {
                    string ZipFileName = FileTools.MakeTempFileName();
                    try
                    {
                        ZipTools.CreateZipFile(ZipFileName, new string[] { SourceFileName });
                        if (FileTools.GetFileInfo(ZipFileName, true).Size < SendFileStream.Length)
                        {
                            Zipped = true;
                            using (FileStream ZFS = FileTools.NewFileStream(ZipFileName, FileMode.Open, FileAccess.Read, FileShare.Read, false, 0))
                            {
                                // A cancel returns straight away; the finally block still deletes
                                // the temporary zip.
                                if (!PutFileBlocks(Client, Result.TransferId, ZFS))
                                    return;
                            }
                        }
                    }
                    finally
                    { FileTools.DeleteFile(ZipFileName); }
                }
                if (!Zipped)
                {
                    if (!PutFileBlocks(Client, Result.TransferId, SendFileStream))
                        return;
                }

                // Zipped tells the server whether the uploaded bytes are a zip that must be
                // extracted.
                PutFileFinishParameter FP = new PutFileFinishParameter()
                {
                    SessionId = _SessionId,
                    TransferId = Result.TransferId,
                    Zipped = Zipped
                };
                PutFileFinishResult FR;
                if (EncryptedCalls)
                {
                    FR = new PutFileFinishResult();
                    EncryptedCall(Client, "PutFileFinish", FP, FR);
                }
                else
                    FR = Client.PutFileFinish(FP);
                CheckResult(FR);
            }
        }

        /// <summary>
        /// Sends the stream in SendBlockSize chunks from offset 0. It seeks to each offset, so the
        /// stream's position on entry does not matter. Each chunk is read and hashed once, before
        /// the Retryer, so every retry resends identical bytes and hash. An empty stream sends no
        /// blocks and returns true.
        /// </summary>
        private bool PutFileBlocks(IFileServerService Client, Guid TransferId, FileStream SendFileStream)
        {
            long StartOffset = 0;
                int SizeToSend = (int)Math.Min((long)SendBlockSize, SendFileStream.Length - StartOffset);
                while (SizeToSend > 0)
                {
                    // Reported before each block with the bytes already sent, so handlers never
                    // see the full length.
                    TransferProgressEventArgs TEA = new TransferProgressEventArgs(StartOffset, SendFileStream.Length);
                    OnPutFileProgress(TEA);
                    if (TEA.Cancel)
                    {
                        // A cancel sends PutFileFinish with Cancel set, does not check its result,
                        // and returns false so callers stop without finishing.
                        PutFileFinishParameter P1 = new PutFileFinishParameter()
                        {
                            SessionId = _SessionId,
                            TransferId = TransferId,
                            Cancel = true
                        };
                        PutFileFinishResult Result;
                        if (EncryptedCalls)
                        {
                            Result = new PutFileFinishResult();
                            EncryptedCall(Client, "PutFileFinish", P1, Result);
                        }
                        else
                            Result = Client.PutFileFinish(P1);
                        return false;
                    }
                    SendFileStream.Seek(StartOffset, SeekOrigin.Begin);
                    byte[] Data = new byte[SizeToSend];
                    SendFileStream.Read(Data, 0, SizeToSend);
                    byte[] MD5Hash = FileTools.FileMD5Hash(new MemoryStream(Data));

                    Retryer Ret = new Retryer();
                    Ret.Error += new Retryer.RetryEventHandler(Retryer_Error);

                    Ret.Call(delegate ()
                    {
                        PutFileBlockParameter P = new PutFileBlockParameter()
                        {
                            SessionId = _SessionId,
                            TransferId = TransferId,
                            StartOffset = StartOffset,
                            BlockSize = SizeToSend,
                            MD5Hash = MD5Hash,
                            Data = Data
                        };
                        PutFileBlockResult BR;
                        if (EncryptedCalls)
                        {
                            BR = new PutFileBlockResult();
                            EncryptedCall(Client, "PutFileBlock", P, BR);
                        }
                        else
                            BR = Client.PutFileBlock(P);
                        CheckResult(BR);
                    });

                    // The offset advances only after Ret.Call returns, so a block is never skipped
                    // by a failed attempt.
                    StartOffset += SizeToSend;
                    SizeToSend = (int)Math.Min((long)SendBlockSize, SendFileStream.Length - StartOffset);
                }
            return true;
        }

        /// <summary>
        /// Handlers may set Cancel on the arguments; PutFileBlocks checks it right after this
        /// returns.
        /// </summary>
        protected virtual void OnPutFileProgress(TransferProgressEventArgs e)
        {
            if (PutFileProgress != null)
                PutFileProgress(this, e);
        }
    }

    /// <summary>
    /// Passed to the progress events before each block. BytesTransferred counts bytes finished
    /// before the current block, and setting Cancel makes the transfer loop end the transfer and
    /// return false.
    /// </summary>
    public class TransferProgressEventArgs : EventArgs
    {
        long _BytesTransferred;
        long _BytesToTransfer;
        bool _Cancel = false;

        public TransferProgressEventArgs(long BytesTransferred, long BytesToTransfer)
        {
            _BytesTransferred = BytesTransferred;
            _BytesToTransfer = BytesToTransfer;
        }

        public long BytesTransferred
        {
            get { return _BytesTransferred; }
            set { _BytesTransferred = value; }
        }

        public long BytesToTransfer
        {
            get { return _BytesToTransfer; }
            set { _BytesToTransfer = value; }
        }

        public bool Cancel
        {
            get { return _Cancel; }
            set { _Cancel = value; }
        }
    }

    /// <summary>
    /// The base reply type. Success defaults to false, so a result nothing has filled reads as a
    /// failure. The generic serializer writes the three values as name/value strings.
    /// </summary>
    [DataContract]
    public class FileServerServiceResult : FileServerServiceParameter
    {
        bool _Success = false;
        string _Message;
        bool _NotLoggedIn = false;

        [DataMember]
        public bool Success
        {
            get { return _Success; }
            set { _Success = value; }
        }

        [DataMember]
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        [DataMember]
        public bool NotLoggedIn
        {
            get { return _NotLoggedIn; }
            set { _NotLoggedIn = value; }
        }

        /// <summary>
        /// The bools are written with ToString, giving "True" or "False".
        /// </summary>
        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            Serializer.NameValue("Success", Success.ToString());
            Serializer.NameValue("Message", Message);
            Serializer.NameValue("NotLoggedIn", NotLoggedIn.ToString());
        }

        /// <summary>
        /// Names are matched in lower case, so the match is case-insensitive; unknown names are
        /// ignored.
        /// </summary>
        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            switch (Item.Name.ToLower())
            {
                case "success": Success = Item.ValueAsBool; break;
                case "message": Message = Item.ValueAsString; break;
                case "notloggedin": NotLoggedIn = Item.ValueAsBool; break;
            }
        }
    }

    /// <summary>
    /// Adds DirPath to the session parameter. Both generic overrides call the base first, so the
    /// base class's items are handled along with DirPath.
    /// </summary>
    [DataContract]
    public class GetDirListParameter : FileServerServiceSessionParameter
    {
        string _DirPath;

        [DataMember]
        public string DirPath
        {
            get { return _DirPath; }
            set { _DirPath = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);
            Serializer.NameValue("DirPath", DirPath);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);
            // Names other than dirpath fall through here and are left to the base call above.
            switch (Item.Name.ToLower())
            {
                case "dirpath": DirPath = Item.ValueAsString; break;
            }
        }
    }
}
