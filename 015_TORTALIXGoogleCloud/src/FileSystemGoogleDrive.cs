/*
 * Exposes Google Drive through the generic file system, forwarding most operations to a
 * GoogleDriveClient built at connect time from the app credentials and saved access data.
 * Transfers work only with the Windows file system, by downloading to a local temp file or
 * uploading from a local file, and work files, archive extraction and read-only streams also go
 * through local temp copies. When the client refreshes its access data, the new value is copied
 * back and reported as a volatile connection detail change. Transfer progress goes to the base
 * progress event, whose answer can cancel the transfer. DoOpenConnection must succeed before any
 * forwarding call, since _Client is null until then.
 */
using System;
using System.Collections.Generic;
using TORTALIX.General;
using System.IO;

namespace TORTALIX.GoogleCloud {
	public class FileSystemGoogleDrive : GenericFileSystem {
		/// <summary>
		/// Null while disconnected, which is what GetConnected reports; set by CreateClient and
		/// cleared by DestroyClient.
		/// </summary>
		GoogleDriveClient _Client;
        
        string _GoogleDriveAppClientId;
        string _GoogleDriveAppClientSecret;
        string _GoogleDriveAppName;

        /// <summary>
        /// Handed to each new client, refreshed from the client's AccessDataUpdated event, exported
        /// as the only volatile connection detail and copied by Clone.
        /// </summary>
        string _AccessData;
		string _UserEmail;
        string _UserName;

        public override string FileSystemTypeName {
			get {
				return "Google Drive";
			}
		}

		public override string Description {
			get {
				return "Google Drive";
			}
		}

		public override string Location {
			get {
				// UserEmail is set only by a successful connect, so before that the null email
				// gives just "GoogleD,".
				return "GoogleD," + UserEmail;
			}
		}

        public string GoogleDriveAppClientId
        {
            get
            {
                return _GoogleDriveAppClientId;
            }
            set
            {
                _GoogleDriveAppClientId = value;
            }
        }

        public string GoogleDriveAppClientSecret
        {
            get
            {
                return _GoogleDriveAppClientSecret;
            }
            set
            {
                _GoogleDriveAppClientSecret = value;
            }
        }

        public string GoogleDriveAppName
        {
            get
            {
                return _GoogleDriveAppName;
            }
            set
            {
                _GoogleDriveAppName = value;
            }
        }
        
        public string AccessData {
			get {
				return _AccessData;
			}
			set {
				_AccessData = value;
			}
		}

		public string UserEmail {
			get {
				return _UserEmail;
			}
		}
                
        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                _UserName = value;
            }
        }

		public override Dictionary<string, string> GetCustomConnectionDetailsVolatile() {
			return new Dictionary<string, string>() {
				{"AccessData", AccessData}
			};
		}

		/// <summary>
		/// Keys are compared lower-cased, so "AccessData" and "ACCESSDATA" both match and other
		/// keys are ignored; if several keys match, the last one wins.
		/// </summary>
		public override void SetCustomConnectionDetailsVolatile(Dictionary<string, string> List) {
			foreach (KeyValuePair<string, string> kv in List) {
				if (kv.Key.ToLower() == "accessdata") {
					AccessData = kv.Value;
				}
			}
		}

		/// <summary>
		/// The default root, the root prefix check and a fresh client are all set up before
		/// connecting. A failed connect, or an account email that differs from a non-empty
		/// ConnectionUserName, drops the client so the object reads as disconnected, then rethrows.
		/// </summary>
		protected override void DoOpenConnection() {
			if (TopLevelRootDirectory == null) {
				TopLevelRootDirectory = "\\";
			}
			CheckRootForLocation();
			CreateClient();
			try {
				_Client.Connect();
				_UserEmail = _Client.UserEmail;
                _UserName = _Client.UserName;
				if (!string.IsNullOrEmpty(ConnectionUserName) && UserEmail != ConnectionUserName) {
					throw new Exception("Google Drive account user email does not match since the last time you connected");
				}
			} catch {
				DestroyClient();
				throw;
			}
			// RootDirectory falls back to the top-level root only after the connection and account
			// check have succeeded.
			if (RootDirectory == null) {
				RootDirectory = TopLevelRootDirectory;
			}
		}

		/// <summary>
		/// An existing client is unhooked first, so its events no longer write into this object.
		/// </summary>
		private void CreateClient() {
			if (_Client != null) {
				DestroyClient();
			}
            _Client = new GoogleDriveClient(GoogleDriveAppClientId, GoogleDriveAppClientSecret, GoogleDriveAppName);
			_Client.AccessData = AccessData;
			_Client.AccessDataUpdated += Client_AccessDataUpdated;
			_Client.DownloadProgress += Client_DownloadProgress;
			_Client.UploadProgress += Client_UploadProgress;
		}

		/// <summary>
		/// Expects _Client to be set, since its handlers are removed before the reference is
		/// dropped.
		/// </summary>
		private void DestroyClient() {
			_Client.AccessDataUpdated -= Client_AccessDataUpdated;
			_Client.DownloadProgress -= Client_DownloadProgress;
			_Client.UploadProgress -= Client_UploadProgress;
			_Client = null;
		}

		private void Client_AccessDataUpdated(object sender, EventArgs e) {
			AccessData = _Client.AccessData;
			// Lets the owner store the new access data, which GetCustomConnectionDetailsVolatile
			// then returns.
			OnCustomConnectionDetailsVolatileChanged();
		}

		private void Client_UploadProgress(object Sender, GoogleDriveTransferProgressEventArgs e) {
			// CallProgressEvent returning false means stop, so Cancel is its inverse; the client
			// then reports the transfer as not completed.
			e.Cancel = !CallProgressEvent(e.BytesTransferred);
		}

		private void Client_DownloadProgress(object Sender, GoogleDriveTransferProgressEventArgs e) {
			e.Cancel = !CallProgressEvent(e.BytesTransferred);
		}

		/// <summary>
		/// With a root such as "GDrive:..." the root is replaced by the part StrTools.ExtractStr
		/// picks with ":" and 2; roots without that prefix, or no root at all, are left unchanged.
		/// </summary>
		public void CheckRootForLocation() {
			if (HaveRootDirectory == false) {
				return;
			}
			if (RootDirectory.StartsWith("GDrive:") == false) {
				return;
			}
			RootDirectory = StrTools.ExtractStr(RootDirectory, ":", 2);
		}

		protected override void DoCloseConnection() {
			DestroyClient();
		}

		protected override bool GetConnected() {
			return _Client != null;
		}

		/// <summary>
		/// No current directory is tracked: setting it does nothing, and reading it gives null.
		/// </summary>
		protected override void DoSetCurrentDirectory(string DirectoryPath) {
		}

		protected override string DoGetCurrentDirectory() {
			return null;
		}
		
		/// <summary>
		/// Runs lazily: the client listing starts on the first enumeration. The whole directory is
		/// fetched and FilePatterns is then matched locally against each name.
		/// </summary>
		protected override IEnumerable<DirectoryListItem> DoDirectoryGetList(string DirectoryPath, string FilePatterns) {
			foreach (DirectoryListItem dli in _Client.DirectoryList(DirectoryPath)) {
				if (FileTools.FilePatternsMatch(FilePatterns, dli.FileName)) {
					yield return dli;
				}
			}
		}

		protected override FileInfoCache DoTryGetFileInfo(string FileName) {
			return _Client.TryGetFileInfo(FileName);
		}

		protected override bool DoFileExists(string FileName) {
			return _Client.FileExists(FileName);
		}

		protected override bool DoDirectoryExists(string FileName) {
			return _Client.DirExists(FileName);
		}

		//#################################################################################
		//##########################  Copy and Move  ######################################
		//#################################################################################
		public override bool CopyFileSupported() {
			return false;
		}

		public override bool CopyDirectorySupported() {
			return false;
		}

		public override bool MoveFileSupported() {
			return false;
		}

		public override bool MoveDirectorySupported() {
			return false;
		}

		//#################################################################################
		//##########################  Transfer  ###########################################
		//#################################################################################
		protected override bool DoTransferFileToAnotherFileSystemSupported(GenericFileSystem DestFileSystem) {
			// Transfers are offered only with the Windows file system, and both transfer methods
			// below check this again.
			if (DestFileSystem is FileSystemWindows) {
				return true;
			}
			return false;
		}

		protected override bool DoTransferFileFromAnotherFileSystemSupported(GenericFileSystem SourceFileSystem) {
			if (SourceFileSystem is FileSystemWindows) {
				return true;
			}
			return false;
		}

		protected override void DoTransferFileToAnotherFileSystem(string SourceFileName, string DestFileName, GenericFileSystem DestFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc) {
			if (DestFileSystem is FileSystemWindows == false) {
				ThrowFileSystemNotSupported("Transfer", DestFileSystem);
			}
			// The destination is local, so its folder and existing-file checks use FileTools
			// directly rather than DestFileSystem.
			if (CreateDirectoriesAsNeeded) {
				string DestFilePath = FileTools.GetFilePath(DestFileName);
				if (!FileTools.DirectoryExists(DestFilePath)) {
					FileTools.CreateDirectory(DestFilePath);
				}
			}
			if (AllowOverwrite == false) {
				if (FileTools.FileExists(DestFileName)) {
					throw new Exception("Destination file \"" + DestFileName + "\" already exists");
				}
			}
			if (DestFileSystem is FileSystemWindows) {
				// The source is downloaded into a temp file first, so an existing destination is
				// deleted and replaced only once the download has finished.
				string TempFileName = FileTools.MakeTempFileName();
				try {
					Download(SourceFileName, TempFileName);
					FileTools.DeleteFile(DestFileName, true);
					FileTools.MoveFile(TempFileName, DestFileName);
				} finally {
					// Runs on success and on failure, so a failed download or move leaves no temp
					// file behind.
					FileTools.DeleteFile(TempFileName);
				}
			}
			if (TimeStampUtc != null) {
				// The time stamp is applied through the destination file system after the file is
				// in place.
				DestFileSystem.SetLastWriteTimeUtc(DestFileName, TimeStampUtc.Value);
			}
		}

		protected override void DoTransferFileFromAnotherFileSystem(string SourceFileName, string DestFileName, GenericFileSystem SourceFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc) {
			if (SourceFileSystem is FileSystemWindows == false) {
				ThrowFileSystemNotSupported("Transfer", SourceFileSystem);
			}
			if (SourceFileSystem is FileSystemWindows) {
				// The overwrite choice is passed to the client, which does its own existing-file
				// handling.
				Upload(SourceFileName, DestFileName, AllowOverwrite);
			}
		}

		//#################################################################################
		//##########################  Directories  ########################################
		//#################################################################################
		/// <summary>
		/// Create the indicated directory
		/// </summary>
		/// <param name="DirPath">Name of directory to create</param>
		public override void DoCreateDirectory(string DirPath) {
			_Client.CreateDir(DirPath);
		}

		protected override void DoDeleteFile(string FileName, bool DeleteReadOnlyFile) {
			// Files and directories are both removed by the same client call.
			_Client.DeleteItem(FileName);
		}

		protected override void DoDeleteDirectory(string DirectoryPath, bool DeleteContents) {
			_Client.DeleteItem(DirectoryPath);
		}

		//#################################################################################
		//##########################  Work Files  #########################################
		//#################################################################################
		public override bool WorkFilesSupported() {
			return true;
		}

		/// <summary>
		/// Work files are local copies: opening downloads the Drive file, and saving uploads it
		/// back over the original.
		/// </summary>
		protected override bool OpenWorkFileRequiresTempFile() {
			return true;
		}

		protected override void DoOpenWorkFile(string FileName, string WorkFileName) {
			Download(FileName, WorkFileName);
		}

		protected override void DoSaveWorkFile(string FileName, string WorkFileName) {
			Upload(WorkFileName, FileName, true);
		}

		//#################################################################################
		//##########################  Archives  ###########################################
		//#################################################################################
		public override bool ArchivingSupported() {
			return true;
		}

		protected override string GetArchiveStorageFileName(string FileName) {
			// For example, UserEmail "u" and FileName "\\docs\\a.txt" give
			// "GoogleD_u\\docs\\a.txt", so archives for different accounts stay apart.
			return "GoogleD_" + UserEmail + FileName;
		}
		
		protected override void DoExtractArchive(RevisionArchive Archive, string ExtractToFileName, int RevisionNo) {
			// The revision is extracted into a local temp file and uploaded with overwrite through
			// the work-file save path. The temp file is then deleted either way.
			string TempFileName = FileTools.MakeTempFile();
			try {
				Archive.ExtractFile(TempFileName, RevisionNo);
				DoSaveWorkFile(ExtractToFileName, TempFileName);
			} finally {
				FileTools.DeleteFile(TempFileName, true);
			}
		}

		//#################################################################################
		//##########################  Special File Operations  ############################
		//#################################################################################
		public override bool OpenFileStreamReadOnlySupported() {
			return true;
		}

		protected override Stream DoOpenFileStreamReadOnly(string FileName) {
			// On success the returned stream owns the temp file and deletes it on Close, so it is
			// deleted here only when the download fails.
			string TempFileName = FileTools.MakeTempFile();
			try {
				Download(FileName, TempFileName);
			} catch {
				FileTools.DeleteFile(TempFileName, true);
				throw;
			}
			return new FileSystemGoogleDriveStream(TempFileName);
		}

		public override bool SetLastWriteTimeUtcSupported() {
			return false;
		}

		public override bool SetFileTimesIsUnreliable {
			get {
				return true;
			}
		}

		//#################################################################################
		//##########################  Directory space  ####################################
		//#################################################################################
		public override bool DirectoryFreeSpaceSupported() {
			return true;
		}
		protected override long DoDirectoryFreeSpace(string DirectoryPath) {
			// Space figures are refreshed from the client on every call before they are read.
			_Client.GetLatestSpaceInfo();
			return _Client.FreeSpace;
		}

		public override bool DirectoryTotalSpaceSupported() {
			return true;
		}

		protected override long DoDirectoryTotalSpace(string DirectoryPath) {
			_Client.GetLatestSpaceInfo();
			return _Client.TotalSpace;
		}

		//#################################################################################
		//##########################  Private Methods  ####################################
		//#################################################################################
		
		private void Download(string SourceFileName, string DestFileName) {
			// The client returns false when a progress handler cancelled the transfer, and that is
			// turned into an exception so callers never see a partial file as a success.
			if (!_Client.DownloadFile(SourceFileName, DestFileName)) {
				throw new Exception("Download was cancelled");
			}
		}
		private void Upload(string SourceFileName, string DestFileName, bool AllowOverwrite) {
			if (!_Client.UploadFile(SourceFileName, DestFileName, AllowOverwrite)) {
				throw new Exception("Upload was cancelled");
			}
		}

		public override object Clone() {
			FileSystemGoogleDrive Result = (FileSystemGoogleDrive)base.Clone();
			// Copies the access data onto the clone, so the clone connects with the same saved
			// authorisation.
			Result.AccessData = AccessData;
			return Result;
		}
	}

	/// <summary>
	/// A FileStream over a temp copy that deletes the file when the stream is closed.
	/// </summary>
	public class FileSystemGoogleDriveStream : FileStream {
		string _FileName;

		public FileSystemGoogleDriveStream(string FileName) : base(FileName, FileMode.Open) {
			_FileName = FileName;
		}

		public string FileName {
			get {
				return _FileName;
			}
			set {
				_FileName = value;
			}
		}

		public override void Close() {
			// The base stream is closed first, so the file handle is released before the file is
			// deleted.
			base.Close();
			FileTools.DeleteFile(FileName, true);
		}
	}
}
