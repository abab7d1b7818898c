/*
 * Exposes a OneDrive account as a GenericFileSystem by forwarding listing, existence, directory,
 * delete and space queries to an MSLiveClient, which exists only while connected. DoOpenConnection
 * builds the client from the stored app id, secret and tokens, signs in, and records the account
 * id. When the client reports new tokens they are copied back and announced, so callers can
 * persist them through the custom connection details. File content only moves through local files:
 * downloads go to a temporary or work file and uploads come from one. FileSystemSkyDriveStream
 * wraps such a downloaded temporary file and deletes it when closed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TORTALIX.General;

namespace TORTALIX.MSLive
{
	public class FileSystemSkyDrive : GenericFileSystem
	{
		private const string FILESYSTEM_NAME = "MS OneDrive";
		private const string FILESYSTEM_SHORT_PREFIX = "OneDrive";

		public override string FileSystemTypeName { get { return FILESYSTEM_NAME; } }

		public override string Description
		{
			get { return "Microsoft OneDrive (SkyDrive)"; }
		}

		public override string Location
		{
			get
			{
				// Identifies the account rather than a path, e.g. user id "abc123" gives
				// "OneDrive,abc123".
				return $"{FILESYSTEM_SHORT_PREFIX},{MSLiveUserId}";
			}
		}
	  
		private MSLiveClient _Client = null;
		
		private string _MSLiveAppClientId;
		private string _MSLiveAppClientSecret;
		private string _AccessToken;
		private string _RefreshToken;
		
		private string _MSLiveUserId;
		/// <summary>
		/// Set from the account details at connect time. It is never compared, unlike
		/// _MSLiveUserId, which is checked against ConnectionUserName.
		/// </summary>
		private string _MSLiveUserName;  //only for information
	  
		public string MSLiveAppClientId
		{
			get { return _MSLiveAppClientId; }
			set { _MSLiveAppClientId = value; }
		}

		public string MSLiveAppClientSecret
		{
			get { return _MSLiveAppClientSecret; }
			set { _MSLiveAppClientSecret = value; }
		}

		public string AccessToken
		{
			get { return _AccessToken; }
			set { _AccessToken = value; }
		}

		public string RefreshToken
		{
			get { return _RefreshToken; }
			set { _RefreshToken = value; }
		}
		
		public string MSLiveUserId
		{
			get { return _MSLiveUserId; }
		}

		public string MSLiveUserName
		{
			get { return _MSLiveUserName; }
		}		
	
		/// <summary>
		/// Persistent details carry only the refresh token, while the volatile set below also
		/// includes the access token.
		/// </summary>
		public override Dictionary<string, string> GetCustomConnectionDetails()
		{
			Dictionary<string, string> Result = new Dictionary<string, string>();
			Result.Add(nameof(RefreshToken), RefreshToken);
			return Result;
		}
		
		/// <summary>
		/// Keys are matched case-insensitively through ToLower, so "RefreshToken" and
		/// "refreshtoken" both apply. Unknown keys are ignored, and an empty dictionary leaves the
		/// tokens unchanged.
		/// </summary>
		public override void SetCustomConnectionDetails(Dictionary<string, string> List)
		{
			foreach (KeyValuePair<string, string> Item in List)
			{
				switch (Item.Key.ToLower())
				{
					case "refreshtoken": RefreshToken = Item.Value; break;
				}
			}
		}
		
		public override Dictionary<string, string> GetCustomConnectionDetailsVolatile()
		{
			Dictionary<string, string> Result = new Dictionary<string, string>();
			Result.Add(nameof(AccessToken), AccessToken);
			Result.Add(nameof(RefreshToken), RefreshToken);
			return Result;
		}
		
		public override void SetCustomConnectionDetailsVolatile(Dictionary<string, string> List)
		{
			foreach (KeyValuePair<string, string> Item in List)
			{
				switch (Item.Key.ToLower())
				{
					case "accesstoken": AccessToken = Item.Value; break;
					case "refreshtoken": RefreshToken = Item.Value; break;
				}
			}
		}
		
		protected override void DoOpenConnection()
		{
			// Defaults the top-level root to "\" before any prefixed RootDirectory is stripped by
			// CheckRootForLocation.
			if (TopLevelRootDirectory == null)
				TopLevelRootDirectory = "\\";
			CheckRootForLocation();
			
			// Any existing client is dropped and rebuilt, so the tokens currently held by this
			// object are the ones used to connect.
			CreateClient();
			
			try
			{
				// Interactive sign-in is allowed only for the Connect call itself. It is switched
				// off again so later requests made through this client cannot pop up a sign-in.
				_Client.CanPopupUserSignIn = ConnectInteractive;
				_Client.Connect();
				_Client.CanPopupUserSignIn = false;

				//Get user details and record ID and Name
				Dictionary<string, object> DetailsDic = _Client.GetUserDetails();
				_MSLiveUserId = DetailsDic["id"].ToString();
				if (DetailsDic["name"] == null)
					_MSLiveUserName = string.Empty;
				else
					_MSLiveUserName = DetailsDic["name"].ToString();

				// A stored ConnectionUserName ties the connection to one account. Signing in as a
				// different account fails here even though Connect succeeded.
				if (!string.IsNullOrEmpty(ConnectionUserName) && MSLiveUserId != ConnectionUserName)
					throw new Exception("OneDrive account user id does not match since the last time you connected");
			}
			catch
			{
				// Releasing the client on any failure makes GetConnected report false, so a
				// half-open connection is never left behind.
				DestroyClient();
				throw;
			}
			
			// RootDirectory is defaulted only after a successful connect, and only if it was not
			// already given.
			if (RootDirectory == null)
				RootDirectory = TopLevelRootDirectory;
		}

		private void CreateClient()
		{
			if (_Client != null)
				DestroyClient();
			_Client = new MSLiveClient(MSLiveAppClientId, MSLiveAppClientSecret);
			// Requests update access plus offline access. Offline access is what allows a refresh
			// token to be issued for later connections.
			_Client.Scope = "wl.skydrive_update,wl.offline_access";
			_Client.AccessToken = AccessToken;
			_Client.RefreshToken = RefreshToken;
			// Handlers are attached here and detached in DestroyClient, so a discarded client no
			// longer writes tokens or progress into this object.
			_Client.TokensUpdated += Client_TokensUpdated;
			_Client.DownloadProgress += Client_DownloadProgress;
			_Client.UploadProgress += Client_UploadProgress;
		}
		
		private void DestroyClient()
		{
			_Client.TokensUpdated -= Client_TokensUpdated;
			_Client.DownloadProgress -= Client_DownloadProgress;
			_Client.UploadProgress -= Client_UploadProgress;
			_Client = null;
		}

		/// <summary>
		/// Keeps this object's tokens in step with the client, e.g. after a refresh. The
		/// notification lets the owner save the new volatile details.
		/// </summary>
		private void Client_TokensUpdated(object sender, EventArgs e)
		{
			AccessToken = _Client.AccessToken;
			RefreshToken = _Client.RefreshToken;
			OnCustomConnectionDetailsVolatileChanged();
		}

		private void Client_UploadProgress(object Sender, MSLiveTransferProgressEventArgs e)
		{
			// When CallProgressEvent returns false, Cancel is set on the event. Download and
			// Upload turn a false result from the client into a "cancelled" exception.
			e.Cancel = !CallProgressEvent(e.BytesTransferred);
		}

		private void Client_DownloadProgress(object Sender, MSLiveTransferProgressEventArgs e)
		{
			e.Cancel = !CallProgressEvent(e.BytesTransferred);
		}

		/// <summary>
		/// Strips a "OneDrive:" or legacy "SkyDrive:" prefix from RootDirectory with ExtractStr on
		/// ":". Roots without either prefix, or no root at all, are left as they are.
		/// </summary>
		public void CheckRootForLocation()
		{
			if (!HaveRootDirectory)
				return;
			if
			(
				(!RootDirectory.StartsWith($"{FILESYSTEM_SHORT_PREFIX}:"))
				&&
				(!RootDirectory.StartsWith($"SkyDrive:"))
			)
				return;
			RootDirectory = StrTools.ExtractStr(RootDirectory, ":", 2);
		}

		protected override void DoCloseConnection()
		{
			DestroyClient();
		}
		
		protected override bool GetConnected()
		{
			return _Client != null;
		}

		protected override void DoSetCurrentDirectory(string DirectoryPath)
		{
		}

		protected override string DoGetCurrentDirectory()
		{
			return null;
		}
		
		protected override IEnumerable<DirectoryListItem> DoDirectoryGetList(string DirectoryPath, string FilePatterns)
		{
			// Filtering happens locally: the client returns the whole directory and only names
			// matching FilePatterns are yielded.
			foreach (DirectoryListItem Item in _Client.SkyDriveDirectoryList(DirectoryPath))
			{
				if (FileTools.FilePatternsMatch(FilePatterns, Item.FileName))
					yield return Item;
			}
		}
		
		protected override FileInfoCache DoTryGetFileInfo(string FileName)
		{
			// Lists the parent directory using the bare file name as the pattern and takes the
			// first match. An empty result gives null.
			foreach (DirectoryListItem Item in DirectoryGetList(FileTools.GetFilePath(FileName), FileTools.GetFileName(FileName)))
				return Item.Info;
			return null;
		}
		
		protected override bool DoFileExists(string FileName)
		{
			return _Client.SkyDriveFileExists(FileName);
		}
		
		protected override bool DoDirectoryExists(string FileName)
		{
			return _Client.SkyDriveDirExists(FileName);
		}
			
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
		/// Transfers are only implemented to and from the local Windows file system, through
		/// download and upload.
		/// </summary>
		protected override bool DoTransferFileToAnotherFileSystemSupported(GenericFileSystem DestFileSystem)
		{
			return DestFileSystem is FileSystemWindows;
		}
		
		protected override bool DoTransferFileFromAnotherFileSystemSupported(GenericFileSystem SourceFileSystem)
		{
			return SourceFileSystem is FileSystemWindows;
		}

		protected override void DoTransferFileToAnotherFileSystem(string SourceFileName, string DestFileName, GenericFileSystem DestFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc)
		{
			if (!(DestFileSystem is FileSystemWindows))
				ThrowFileSystemNotSupported("Transfer", DestFileSystem);

			//Create directory if required
			if (CreateDirectoriesAsNeeded)
			{
				// Directory creation and the overwrite check act on the local destination through
				// FileTools, not on DestFileSystem.
				string PathName = FileTools.GetFilePath(DestFileName);
				if (!FileTools.DirectoryExists(PathName))
					FileTools.CreateDirectory(PathName);
			}
			
			//Check file doesn't exist if not overwrite
			if (!AllowOverwrite && FileTools.FileExists(DestFileName))
				throw new Exception($"Destination file \"{DestFileName}\" already exists");
			
			if (DestFileSystem is FileSystemWindows)
			{
				//Download to temp file
				string TempFileName = FileTools.MakeTempFileName();
				try
				{
					// Downloading to a temp file first means an existing destination is only
					// deleted once the full download has succeeded.
					Download(SourceFileName, TempFileName);
					//Move temp file to destination
					FileTools.DeleteFile(DestFileName, true);
					FileTools.MoveFile(TempFileName, DestFileName);
				}
				finally
				{
					// Runs on both success and failure, so a failed download leaves no temporary
					// file behind.
					FileTools.DeleteFile(TempFileName);
				}
			}
			
			// The timestamp is applied to the destination file after the move, through the
			// destination file system.
			if (TimeStampUtc != null)
				DestFileSystem.SetLastWriteTimeUtc(DestFileName, TimeStampUtc.Value);
		}
		
		protected override void DoTransferFileFromAnotherFileSystem(string SourceFileName, string DestFileName, GenericFileSystem SourceFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc)
		{
			if (!(SourceFileSystem is FileSystemWindows))
				ThrowFileSystemNotSupported("Transfer", SourceFileSystem);
				
			// Upload passes AllowOverwrite on to the client. The CreateDirectoriesAsNeeded and
			// TimeStampUtc arguments are not used on this path.
			if (SourceFileSystem is FileSystemWindows)
				Upload(SourceFileName, DestFileName, AllowOverwrite);
		}

		public override void DoCreateDirectory(string DirPath)
		{
			_Client.SkyDriveCreateDir(DirPath);
		}
		
		protected override void DoDeleteFile(string FileName, bool DeleteReadOnlyFile)
		{
			_Client.SkyDriveDeleteItem(FileName);
		}

		protected override void DoDeleteDirectory(string DirectoryPath, bool DeleteContents)
		{
			_Client.SkyDriveDeleteItem(DirectoryPath);
		}

		public override bool WorkFilesSupported()
		{
			return true;
		}
				
		protected override bool OpenWorkFileRequiresTempFile()
		{
			return true;
		}
				
		/// <summary>
		/// Work files are plain local copies. Opening downloads the file, and saving uploads it
		/// back with overwrite allowed.
		/// </summary>
		protected override void DoOpenWorkFile(string FileName, string WorkFileName)
		{
			Download(FileName, WorkFileName);
		}
		
		protected override void DoSaveWorkFile(string FileName, string WorkFileName)
		{
			Upload(WorkFileName, FileName, true);
		}
		
		public override bool ArchivingSupported()
		{
			return true;
		}
		
		protected override string GetArchiveStorageFileName(string FileName)
		{
			// Prefixes archive names with the account id so revisions from different accounts stay
			// apart, e.g. id "abc" and "\Docs\a.txt" give "SKY_abc\Docs\a.txt".
			return $@"SKY_{MSLiveUserId}{FileName}";
		}
		
		protected override void DoExtractArchive(RevisionArchive Archive, string ExtractToFileName, int RevisionNo)
		{
			// The chosen revision is extracted locally and then uploaded over ExtractToFileName
			// through the work-file save path. The temp file is removed afterwards either way.
			string TempFileName = FileTools.MakeTempFile();
			try
			{
				Archive.ExtractFile(TempFileName, RevisionNo);
				DoSaveWorkFile(ExtractToFileName, TempFileName);
			}
			finally
			{
				FileTools.DeleteFile(TempFileName, true);
			}
		}
		
		public override bool OpenFileStreamReadOnlySupported()
		{
			return true;
		}
		
		protected override Stream DoOpenFileStreamReadOnly(string FileName)
		{
			// On a failed download the temp file is deleted here. On success, ownership passes to
			// the returned stream, which deletes it when closed.
			string TempFileName = FileTools.MakeTempFile();
			try
			{
				Download(FileName, TempFileName);
			}
			catch
			{
				FileTools.DeleteFile(TempFileName, true);
				throw;
			}
			return new FileSystemSkyDriveStream(TempFileName);
		}

		public override bool SetLastWriteTimeUtcSupported()
		{
			return false;
		}

		public override bool SetFileTimesIsUnreliable
		{
			get { return true; }
		}

		public override bool DirectoryFreeSpaceSupported()
		{
			return true;
		}
		
		protected override long DoDirectoryFreeSpace(string DirectoryPath)
		{
			// Space figures are refreshed on every call, so each query costs a client request. The
			// same account-wide values are returned whatever DirectoryPath is given.
			_Client.SkyDriveGetLatestSpaceInfo();
			return _Client.FreeSpace;
		}

		public override bool DirectoryTotalSpaceSupported()
		{
			return true;
		}
		
		protected override long DoDirectoryTotalSpace(string DirectoryPath)
		{
			_Client.SkyDriveGetLatestSpaceInfo();
			return _Client.TotalSpace;
		}

		private void Download(string SourceFileName, string DestFileName)
		{
			if (!_Client.SkyDriveDownloadFile(SourceFileName, DestFileName))
				throw new Exception("Download was cancelled");
		}
		
		private void Upload(string SourceFileName, string DestFileName, bool AllowOverwrite)
		{
			if (!_Client.SkyDriveUploadFile(SourceFileName, FileTools.GetFilePath(DestFileName), FileTools.GetFileName(DestFileName), AllowOverwrite))
				throw new Exception("Upload was cancelled");
		}

		public override object Clone()
		{
			FileSystemSkyDrive Result = (FileSystemSkyDrive)base.Clone();
			Result.RefreshToken = RefreshToken;  //Make sure we pass on the access and refresh tokens
			Result.AccessToken = AccessToken;    //that we would otherwise lose for fresh connections
			return Result;
		}
	}

	/// <summary>
	/// FileStream over a temporary download that deletes its file on Close. Callers must close or
	/// dispose it to remove the file.
	/// </summary>
	public class FileSystemSkyDriveStream : FileStream
	{
		private string _FileName;

		public FileSystemSkyDriveStream(string FileName)
			: base(FileName, FileMode.Open)
		{
			_FileName = FileName;
		}
		
		public string FileName
		{
			get { return _FileName; }
			set { _FileName = value; }
		}
		
		public override void Close()
		{
			base.Close();
			// Deletion comes after base.Close, once the file handle is released.
			FileTools.DeleteFile(FileName, true);
		}
	}
}
