/*
 * Implements the GenericFileSystem operations for paths reachable through Windows, mostly by
 * passing each Do call on to FileTools. Opening a connection resolves a volume name in the root
 * directory, checks the network path and then checks that the directory exists, retrying through
 * Retryer. While connected, GetConnected checks the root again. Transfers are accepted only
 * between two FileSystemWindows instances; each one raises the TransferCopyFile event, which can
 * take over the copy, before falling back to a plain file copy. The class also maps file names to
 * archive storage names and carries one custom setting, UseVSS.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace TORTALIX.General
{
	// -----------------------------
	// Windows File system Connection
	// -----------------------------

	public class FileSystemWindows : GenericFileSystem
	{
		public FileSystemWindows()
		{
		}

		// -----------------------------
		// Basics
		// -----------------------------

		public override string FileSystemTypeName
		{
			get { return "Windows"; }
		}

		public override string Description
		{
			get { return "Windows accessible file system"; }
		}

		public override string RootDirectory
		{
			get
			{
				return base.RootDirectory;
			}
			set
			{
				base. RootDirectory = value;
				// The volume name belonged to the previous root, so it is cleared; CheckForVolume
				// sets it again when the connection is opened.
				_VolumeName	 = string.Empty;
			}
		}

		public override string Location
		{
			get { return "LocalWindows"; }
		}


		// -----------------------------
		// Volume Name
		// -----------------------------

		private string			_VolumeName	= string.Empty;
		private bool			_UseVSS;
		private bool			_Connected;

		protected override void DoOpenConnection()
		{
			// Without a root directory nothing is checked and the connection is simply marked
			// open.
			if (HaveRootDirectory)
			{
				CheckForVolume();

				Retryer R = new Retryer();
				// Attempts are spaced by a Delay of 1000; when interactive, MaxRetryTime caps
				// retrying at one minute, otherwise it keeps the value Retryer starts with.
				R.Delay = 1000;
				if (ConnectInteractive)
				{
					R.MaxRetryTime = new TimeSpan(0, 1,	0);
				}
				R.Call(() => CheckForVolume());

				// Try to get connection to remote directory.
				// When running interactively, get the network to request username and password etc.
				// When running unattended, we want to retry checking
				if (ConnectInteractive)
				{
					if (FileTools.CheckNetworkPath(RootDirectory, ConnectInteractive, ConnectionUserName, ConnectionPassword) == false)
					{
						throw new Exception("Cannot connect network path for \"" + RootDirectory + "\"");
					}
				}
				else
				{
					R.Call(() =>
						{
							if (FileTools.CheckNetworkPath(RootDirectory, ConnectInteractive, ConnectionUserName, ConnectionPassword) == false)
							{
								throw new Exception("Cannot connect network path for \"" + RootDirectory + "\"");
							}
						});
				}
				// This check runs in both modes, after the network check, so a reachable share
				// whose folder is missing still fails to connect.
				R.Call(() =>
							{
								if (FileTools.DirectoryExists(RootDirectory) == false)
								{
									throw new Exception("Cannot connect, path does not exist \"" + RootDirectory + "\"");
								}
							});
			}

			_Connected = true;
		}


		private void CheckForVolume()
		{
			if (RootDirectory == null) return;

			string NewDir;
			string Name;

			// Name receives any volume name found in the root; an empty name means the root has
			// none and is left as it is.
			NewDir = FileTools.SubstitueVolumeName(RootDirectory, out Name);
			if (Name == string.Empty) return;

			// A result starting with "?" is taken to mean that the named volume was not found.
			if (NewDir.StartsWith("?"))
			{
				throw new Exception("Volume \"" + Name + "\" not found");
			}
			_VolumeName = Name;
			// Assigning base.RootDirectory bypasses this class's setter, which would otherwise
			// clear the _VolumeName just stored.
			base.RootDirectory = NewDir;
		}


		public string VolumeName
		{
			get { return _VolumeName; }
		}


		public bool UseVSS
		{
			get { return _UseVSS; }
			set { _UseVSS = value; }
		}


		protected override void DoCloseConnection()
		{
			_Connected = false;
		}

		protected override bool GetConnected()
		{
			if (!HaveRootDirectory)
			{
				return _Connected;
			}

			// Once marked disconnected, no further existence checks are made until the connection
			// is opened again.
			if (!_Connected)
			{
				return _Connected;
			}

			Retryer R = new Retryer();
			R.Delay = 3000;
			// The root is checked repeatedly with a Delay of 3000 between tries; if it never
			// reports the directory as existing, the connection is marked closed.
			if (!R.CallUntilTrue(() => FileTools.DirectoryExists(RootDirectory), true))
			{
				_Connected = false;
			}
			return _Connected;
		}


		// -----------------------------
		// Current Directory
		// -----------------------------

		protected override void DoSetCurrentDirectory(string DirectoryPath)
		{
			// Directory.SetCurrentDirectory changes the current directory for the whole process,
			// not only for this object.
			System.IO.Directory.SetCurrentDirectory(DirectoryPath);
		}

		protected override string DoGetCurrentDirectory()
		{
			return System.IO.Directory.GetCurrentDirectory();
		}


		// -----------------------------
		// Directory List + Info
		// -----------------------------

        protected override IEnumerable<DirectoryListItem> DoDirectoryGetList(string DirectoryPath, string FilePatterns)
        {
            var list = new FileNameSortedList<DirectoryListItem>();
            // Patterns are separated by ';' and trimmed, so "*.txt; *.doc" lists *.txt matches
            // first and then *.doc matches; empty entries are dropped.
            foreach (var Pattern in FilePatterns.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                foreach (DirectoryListItem I in FileTools.DirectoryGetList(DirectoryPath, Pattern.Trim(), true))
                {
                    // Have found files, return them
                    if (!list.ContainsKey(I.FileName))
                    {
                        var key = I.FileName.ToUpper();
                        if (!list.ContainsKey(key))	// stops seeing same file twice when leading \\
                        {
                            list.Add(key, I);
                        }
                        yield return I;
                    }
                }
            }
        }


		protected override FileInfoCache DoTryGetFileInfo(string FileName)
		{
			// The file's own directory is listed with the file name as the pattern, and the first
			// match's Info is returned; null is returned when nothing matches.
			foreach (DirectoryListItem File in DirectoryGetList(FileTools.GetFilePath(FileName), FileTools.GetFileName(FileName)))
			{
				return File.Info;
			}
			return null;
		}

		protected override bool DoFileExists(string FileName)
		{
			return FileTools.FileExists(FileName);
		}

		protected override bool DoDirectoryExists(string FileName)
		{
			return FileTools.DirectoryExists(FileName);
		}

		// -----------------------------
		// Copy/Move File/Directory
		// -----------------------------

		public override bool CopyFileSupported()
		{
			return true;
		}

		internal protected override void DoCopyFile(string SourceFileName, string DestFileName, bool AllowOverwrite, bool CreateDirectoriesAsNeeded)
		{
			FileTools.SafeCopyFile(SourceFileName, DestFileName, AllowOverwrite, CreateDirectoriesAsNeeded, CopyFileCallback);
		}

		private CopyFileCallbackAction CopyFileCallback(string SourceFileName, string DestFileName, object Data, long TotalFileSize, long TotalBytesTransferred)
		{
			// When CallProgressEvent returns false, returning Cancel stops the copy in progress;
			// the bytes transferred so far are what gets reported.
			if (CallProgressEvent(TotalBytesTransferred))
			{
				return CopyFileCallbackAction.Continue;
			}
			else
			{
				return CopyFileCallbackAction.Cancel;
			}
		}


		public override bool CopyDirectorySupported()
		{
			return true;
		}

		protected override void DoCopyDirectory(string SourceDirectoryName, string DestDirectoryName, bool CreateDirectoriesAsNeeded)
		{
			FileTools.CopyDirectory(SourceDirectoryName, DestDirectoryName, CreateDirectoriesAsNeeded);
		}


		public override bool MoveFileSupported()
		{
			return true;
		}

		protected override void DoMoveFile(string FromFileName, string ToFileName, bool CreateDirectoriesAsNeeded)
		{
			FileTools.MoveFile(FromFileName, ToFileName, CreateDirectoriesAsNeeded);
		}


		public override bool MoveDirectorySupported()
		{
			return true;
		}

		protected override void DoMoveDirectory(string FromDirectoryName, string ToDirectoryName, bool CreateDirectoriesAsNeeded)
		{
			FileTools.MoveDirectory(FromDirectoryName, ToDirectoryName, CreateDirectoriesAsNeeded);
		}


		// ------------------------------
		// File capable transfer of files
		// ------------------------------

		protected override bool DoTransferFileToAnotherFileSystemSupported(GenericFileSystem DestFileSystem)
		{
			// Only another Windows file system is accepted, because the transfer below is a plain
			// file copy between the two paths.
			if (DestFileSystem is FileSystemWindows)
			{
				return true;
			}
			else
			{
				return false;
			}
		}


		protected override bool DoTransferFileFromAnotherFileSystemSupported(GenericFileSystem SourceFileSystem)
		{
			if (SourceFileSystem is FileSystemWindows)
			{
				return true;
			}
			else
			{
				return false;
			}
		}


		// ------------------------------
		// Transfer of multiple files
		// ------------------------------
		#region Transfers

		public delegate void TransferCopyFileEventHandler(object Sender, TransferCopyFileEventArgs e);

		public event TransferCopyFileEventHandler TransferCopyFile;


		protected internal override void DoTransferFileToAnotherFileSystem(string SourceFileName, string DestFileName, GenericFileSystem DestFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc)
		{
			if (DestFileSystem is FileSystemWindows)
			{
				FileSystemWindows D = (FileSystemWindows)DestFileSystem;
				// The other file system's connection is checked before copying; the copy itself is
				// done by this object with both file names as given.
				D.CheckConnection();

				TransferCopyFileInternal(SourceFileName, DestFileName, AllowOverwrite, CreateDirectoriesAsNeeded);
			}
			else
			{
				ThrowFileSystemNotSupported("Transfer", DestFileSystem);
			}
		}


		protected internal override void DoTransferFileFromAnotherFileSystem(string SourceFileName, string DestFileName, GenericFileSystem SourceFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc)
		{
			if (SourceFileSystem is FileSystemWindows)
			{
				FileSystemWindows D = (FileSystemWindows)SourceFileSystem;
				D.CheckConnection();

				TransferCopyFileInternal(SourceFileName, DestFileName, AllowOverwrite, CreateDirectoriesAsNeeded);
			}
			else
			{
				ThrowFileSystemNotSupported("Transfer", SourceFileSystem);
			}
		}


		private void TransferCopyFileInternal(string SourceFileName, string DestFileName, bool AllowOverwrite, bool CreateDirectoriesAsNeeded)
		{
			TransferCopyFileEventArgs E = new TransferCopyFileEventArgs(SourceFileName, DestFileName, AllowOverwrite, CreateDirectoriesAsNeeded);
			// A subscriber can perform the copy itself and set Handled to true, which skips the
			// default copy below.
			OnTransferCopyFile(E);

			// System handled it ?
			if (E.Handled) return;

			DoCopyFile(SourceFileName, DestFileName, AllowOverwrite, CreateDirectoriesAsNeeded);
		}


		protected virtual void OnTransferCopyFile(TransferCopyFileEventArgs e)
		{
			if (TransferCopyFile != null)
			{
				TransferCopyFile(this, e);
			}
		}
		#endregion


		// -----------------------------
		// Create Directory and File Deletion
		// -----------------------------

		public override void DoCreateDirectory(string DirPath)
		{
			FileTools.CreateDirectory(DirPath);
		}


		protected override void DoDeleteFile(string FileName, bool DeleteReadOnlyFile)
		{
			FileTools.DeleteFile(FileName, DeleteReadOnlyFile);
		}

		protected override void DoDeleteDirectory(string DirectoryPath, bool DeleteContents)
		{
			FileTools.DeleteDirectory(DirectoryPath, DeleteContents);
		}


		// -----------------------------
		// Work Files
		// -----------------------------

		public override bool WorkFilesSupported()
		{
			return true;
		}


		// ---------------------------
		// Archiving of files
		// ---------------------------

		public override bool ArchivingSupported()
		{
			return true;
		}

		protected internal override string GetArchiveStorageFileName(string FileName)
		{
			string VolName;
			string RelativePath;

			// A name starting with "VOL:" is split into volume and relative path by
			// ExtractVolAndPath and becomes "VOL_" followed by both.
			if (FileName.StartsWith("VOL:"))
			{
				FileTools.ExtractVolAndPath(FileName, out VolName, out RelativePath);
				return "VOL_" + VolName + RelativePath;
			}
			else
			{
				switch (FileTools.GetPathType(FileName))
				{
                    case FileTools.DirPathType.Drive:
					    // Do we want the specified volume name?
					    if (VolumeName != string.Empty)
					    {
						    // Right(FileName, Length - 2) drops the first two characters, the
						    // drive letter and colon: with volume name Data, C:\Docs\a.txt becomes
						    // VOL_Data\Docs\a.txt.
						    return "VOL_" + VolumeName + StrTools.Right(FileName, FileName.Length - 2);
					    }
					    else
					    {
						    string Drive = FileTools.GetFileDrive(FileName);
						    // Without a volume name, the first character of the drive text
						    // replaces the dropped drive and colon after "DRIVE_".
						    return "DRIVE_" + Drive[0] + StrTools.Right(FileName, FileName.Length - 2);
					    }
                    case FileTools.DirPathType.Network:
					    // The leading two backslashes are dropped: \\host\share\a.txt becomes
					    // UNC_host\share\a.txt.
					    return "UNC_" + StrTools.Right(FileName, FileName.Length - 2);
                    default:
					    // A path rooted at "/" is the local root on hosts other than Windows.
					    if (FileName.StartsWith("/")) return "ROOT" + FileName;
					    throw new Exception("Cannot process file name, unknown start portion \"" + FileName + "\"");
				}
			}
		}

		protected override void DoExtractArchive(RevisionArchive Archive, string ExtractToFileName, int RevisionNo)
		{
			Archive.ExtractFile(ExtractToFileName, RevisionNo);
		}

		// -----------------------------
		// File Stream capability
		// -----------------------------

		public override bool OpenFileStreamReadOnlySupported()
		{
			return true;
		}

		protected override Stream DoOpenFileStreamReadOnly(string FileName)
		{
			// FileShare.Read lets other readers open the file while this stream is open, but
			// refuses writers.
			return FileTools.NewFileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read, false, 0);
		}


		// -----------------------------
		// File changing attributes
		// -----------------------------

		public override bool SetLastWriteTimeUtcSupported()
		{
			return true;
		}

		protected override void DoSetLastWriteTimeUtc(string FileName, DateTime TimeStamp)
		{
			FileTools.SetFileLastWriteTimeUtc(FileName, TimeStamp, false);
		}


		// -----------------------------
		// Free Space Check
		// -----------------------------

		public override bool DirectoryFreeSpaceSupported()
		{
			return true;
		}

		protected override long DoDirectoryFreeSpace(string DirectoryPath)
		{
			return FileTools.DirectoryFreeSpace(DirectoryPath);
		}

		// -----------------------------
		// Total Disc Space Check
		// -----------------------------
		public override bool DirectoryTotalSpaceSupported()
		{
			return true;
		}

		protected override long DoDirectoryTotalSpace(string DirectoryPath)
		{
			return FileTools.DirectoryTotalSpace(DirectoryPath);
		}

		// -----------------------------
		// Connection Settings
		// -----------------------------

		public override Dictionary<string, string> GetCustomConnectionDetails()
		{
			// UseVSS is the only custom setting, stored as "True" or "False".
			return new Dictionary<string, string> {{"UseVSS", UseVSS.ToString()}};
		}

		public override void SetCustomConnectionDetails(Dictionary<string, string> List)
		{
			foreach (var Item in List)
			{
				// The key is matched case-insensitively and other keys are ignored; Boolean.Parse
				// throws FormatException for a value that is not true or false.
				if (Item.Key.ToLower() == "usevss")
				{
					UseVSS = Boolean.Parse(Item.Value);
				}
			}
		}


		public override object Clone()
		{
			FileSystemWindows Copy = (FileSystemWindows)base.Clone();
			// UseVSS is set on the clone explicitly, after base.Clone has made the copy.
			Copy.UseVSS = UseVSS;
			return Copy;
		}
	}


	public class TransferCopyFileEventArgs : EventArgs
	{
		private string _SourceFileName;
		private string _DestFileName;
		private bool _AllowOverwrite;
		private bool _CreateDirectoriesAsNeeded;
		/// <summary>
		/// Defaults to false, so the default copy runs unless a handler sets it.
		/// </summary>
		private bool _Handled;

		public TransferCopyFileEventArgs(string SourceFileName, string DestFileName, bool AllowOverwrite, bool CreateDirectoriesAsNeeded)
		{
			_SourceFileName = SourceFileName;
			_DestFileName = DestFileName;
			_AllowOverwrite = AllowOverwrite;
			_CreateDirectoriesAsNeeded = CreateDirectoriesAsNeeded;
		}


		public string SourceFileName
		{
			get { return _SourceFileName; }
		}

		public string DestFileName
		{
			get { return _DestFileName; }
		}

		public bool AllowOverwrite
		{
			get { return _AllowOverwrite; }
		}

		public bool CreateDirectoriesAsNeeded
		{
			get { return _CreateDirectoriesAsNeeded; }
		}

		public bool Handled
		{
			get {	return _Handled; }
			set {	_Handled = value; }
		}
	}
}
