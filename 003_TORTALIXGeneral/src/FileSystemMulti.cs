/*
 * Presents a list of child file systems as one drive. Lookups, reads, moves and time changes use
 * the first child in list order that holds the item, and deletes go to every child. Each write
 * lands whole on one child chosen by free space through SaveFile, which retries when a child fills
 * up. Connection settings flatten every child's type, credentials, roots and custom details into
 * one dictionary under FS_<index>_ keys, and the children are rebuilt from it. Free and total
 * space are sums over the children, and their progress and volatile-detail events are relayed
 * through this drive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TORTALIX.General;

namespace TORTALIX.General
{
	public class FileSystemMulti: GenericFileSystem
	{
		/// <summary>
		/// Child file systems in priority order: lookups, moves and placement of new files all take
		/// the first suitable child in this list.
		/// </summary>
		private List<GenericFileSystem> _FileSystems = new List<GenericFileSystem>();
		private string _DriveId;
		/// <summary>
		/// Set while this drive is subscribed to the children's events, so that reopening
		/// unsubscribes first and no handler is attached twice.
		/// </summary>
		private bool _HookedEvents;
		/// <summary>
		/// Extra bytes, 1 MiB, that must stay free on a child beyond the size being written; see
		/// EnoughSpace.
		/// </summary>
		private const long FreeSpaceMargin = 1048576L;
		
		public FileSystemMulti()
		{
		}

		public override string FileSystemTypeName
		{ get { return "Multi Drive"; } }

		public override string Description
		{ get { return "Multi Drive"; } }

		public override string Location
		{ get { return "Multi Drive"; } }

		public string DriveId
		{ get { return _DriveId; } set { _DriveId = value; } }

		public List<GenericFileSystem> FileSystems
		{ get { return _FileSystems; } }

		/// <summary>
		/// Saves DriveId, then for child i the key FS_i with its type name in the form
		/// "Full.Type.Name, AssemblyName" that Type.GetType reads back. It also saves the child's
		/// encrypted user name and password, both roots, the time difference only when it is
		/// non-zero, and the child's own custom details prefixed with FS_i_. For example, the
		/// second child's password goes under FS_1_Password.
		/// </summary>
		public override Dictionary<string, string> GetCustomConnectionDetails()
		{
			var tempDic = new Dictionary<string, string>();
			int i = 0;
			tempDic.Add("DriveId", DriveId);
			foreach(GenericFileSystem FS in FileSystems)
			{
				var tempType = FS.GetType();
				tempDic.Add("FS_" + i.ToString(),
					tempType.ToString() + ", " + new AssemblyName(tempType.Assembly.FullName).Name);
				tempDic.Add("FS_" + i.ToString() + "_UserName", EncryptText(FS.ConnectionUserName));
				tempDic.Add("FS_" + i.ToString() + "_Password", EncryptText(FS.ConnectionPassword));
				tempDic.Add("FS_" + i.ToString() + "_TopLevelRootDirectory", FS.TopLevelRootDirectory);
				tempDic.Add("FS_" + i.ToString() + "_RootDirectory", FS.RootDirectory);
				if(FS.TimeDifferenceToLocalTime != TimeSpan.Zero)
					tempDic.Add("FS_" + i.ToString() + "_TimeDifferenceToLocalTime", FS.TimeDifferenceToLocalTime.ToString());
				foreach(var p in FS.GetCustomConnectionDetails())
					tempDic.Add("FS_" + i.ToString() + "_" + p.Key, p.Value);
				i++;
			}
			return tempDic;
		}

		/// <summary>
		/// Rebuilds the child list from a dictionary shaped like GetCustomConnectionDetails output.
		/// For a new index past the end of the list, the first key seen must be FS_i, because its
		/// value is taken as the type name and instantiated. All keys of one child must come
		/// together, since a change of index flushes the custom details gathered so far to the
		/// previous child.
		/// </summary>
		public override void SetCustomConnectionDetails(Dictionary<string, string> List)
		{
			FileSystems.Clear();
			int currentIndex = -1;
			var tempDic = new Dictionary<string, string>();
			foreach(var p in List)
			{
				if(p.Key.ToLower() == "driveid")
				{
					DriveId = p.Value;
					continue;
				}

				var tempList = StrTools.Split(p.Key, "_", true, true);
				if(tempList[0] != "FS")
					continue;

				var i = int.Parse(tempList[1]);
				GenericFileSystem FS;
				if(i != currentIndex)
				{
					// Custom details are handed to a child in one batch once all of its keys have
					// been read.
					if(currentIndex > -1 && tempDic.Count > 0)
					{
						FileSystems[currentIndex].SetCustomConnectionDetails(tempDic);
						tempDic.Clear();
					}

					currentIndex = i;
					if(currentIndex > FileSystems.Count - 1)
					{
						Type tempType = Type.GetType(p.Value);
						FileSystems.Add((GenericFileSystem)Activator.CreateInstance(tempType));
						continue;
					}
				}

				// Only three-part keys such as FS_0_RootDirectory carry a value; anything else for
				// an existing index is dropped.
				if(tempList.Length != 3)
					continue;
				FS = FileSystems[currentIndex];
				switch(tempList[2].ToLower())
				{
					case "username":
						FS.ConnectionUserName = DecryptText(p.Value);
						continue;
					case "password":
						FS.ConnectionPassword = DecryptText(p.Value);
						continue;
					case "toplevelrootdirectory":
						FS.TopLevelRootDirectory = p.Value;
						continue;
					case "rootdirectory":
						FS.RootDirectory = p.Value;
						continue;
					case "timedifferencetolocaltime":
						FS.TimeDifferenceToLocalTime = TimeSpan.Parse(p.Value);
						continue;
				}
				// Keys not handled above belong to the child's own custom details and are passed
				// on with the FS_i_ prefix removed.
				tempDic.Add(tempList[2], p.Value);
			}
			if(currentIndex > -1 && tempDic.Count > 0)
			{
				FileSystems[currentIndex].SetCustomConnectionDetails(tempDic);
				tempDic.Clear();
			}
		}

		/// <summary>
		/// Only the children's volatile details are gathered, each under FS_i_; DriveId and the
		/// stable settings stay out.
		/// </summary>
		public override Dictionary<string, string> GetCustomConnectionDetailsVolatile()
		{
			var tempDic = new Dictionary<string, string>();
			int i = 0;
			foreach(GenericFileSystem FS in FileSystems)
			{
				foreach(var p in FS.GetCustomConnectionDetailsVolatile())
					tempDic.Add("FS_" + i.ToString() + "_" + p.Key, p.Value);
				i++;
			}
			return tempDic;
		}

		/// <summary>
		/// Reads FS_i_Name keys into the existing children. Unlike SetCustomConnectionDetails it
		/// creates no children, so the list must already hold index i, and the keys of one child
		/// must be adjacent.
		/// </summary>
		public override void SetCustomConnectionDetailsVolatile(Dictionary<string, string> List)
		{
			int currentIndex = -1;
			var tempDic = new Dictionary<string, string>();
			foreach(var p in List)
			{
				var tempList = StrTools.Split(p.Key, "_", true, true);
				if(tempList.Length != 3)
					continue;
				if(tempList[0] != "FS")
					continue;

				var i = int.Parse(tempList[1]);
				if(i != currentIndex)
				{
					if(currentIndex > -1 && tempDic.Count > 0)
					{
						FileSystems[currentIndex].SetCustomConnectionDetailsVolatile(tempDic);
						tempDic.Clear();
					}

					currentIndex = i;
				}
				tempDic.Add(tempList[2], p.Value);
			}
			if(currentIndex > -1 && tempDic.Count > 0)
			{
				FileSystems[currentIndex].SetCustomConnectionDetailsVolatile(tempDic);
				tempDic.Clear();
			}
		}

		/// <summary>
		/// Null or empty credentials pass through unchanged. All others go through EncryptNew with
		/// the constant password and salt, which DecryptText must match.
		/// </summary>
		private string EncryptText(string Text)
		{
			if(String.IsNullOrEmpty(Text))
				return Text;
			return EncryptNew.StringToString64(Text, @"ENCRYPTION_PASSWORD_PLACEHOLDER", @"ENCRYPTION_SALT_PLACEHOLDER");
		}

		private string DecryptText(string Text)
		{
			if(String.IsNullOrEmpty(Text))
				return Text;
			return DecryptNew.String64ToString(Text, @"ENCRYPTION_PASSWORD_PLACEHOLDER", @"ENCRYPTION_SALT_PLACEHOLDER");
		}

		/// <summary>
		/// Every child is checked for free and total space support before any is opened, because
		/// placement of new files and this drive's space totals depend on them.
		/// </summary>
		protected override void DoOpenConnection()
		{
			if(TopLevelRootDirectory == null)
				TopLevelRootDirectory = "\\";

			if(_HookedEvents)
				UnhookEvents();
			CheckRootForLocation();
			foreach(GenericFileSystem FS in FileSystems)
			{
				if(!FS.DirectoryFreeSpaceSupported() || !FS.DirectoryTotalSpaceSupported())
					throw new GenericFileSystemException("All filesystems must support getting free and total space");
			}
			foreach(GenericFileSystem FS in FileSystems)
				FS.OpenConnection();
			HookEvents();
			if(String.IsNullOrEmpty(RootDirectory))
				RootDirectory = TopLevelRootDirectory;
		}

		protected override void DoCloseConnection()
		{
			UnhookEvents();
			foreach(GenericFileSystem FS in FileSystems)
				FS.CloseConnection();
		}

		/// <summary>
		/// A root given as a MultiDrive: location is cut down with StrTools.ExtractStr on ':', so
		/// only the path after the prefix is kept; any other root is left alone.
		/// </summary>
		public void CheckRootForLocation()
		{
			if(!HaveRootDirectory)
				return;
			if(!RootDirectory.StartsWith("MultiDrive:"))
				return;
			RootDirectory = StrTools.ExtractStr(RootDirectory, ":", 2);
		}

		private void HookEvents()
		{
			foreach(GenericFileSystem FS in FileSystems)
			{
				FS.CustomConnectionDetailsVolatileChanged += FS_CustomConnectionDetailsVolatileChanged;
				FS.FileProgress += FS_FileProgress;
			}
			_HookedEvents = true;
		}

		private void UnhookEvents()
		{
			foreach(GenericFileSystem FS in FileSystems)
			{
				FS.CustomConnectionDetailsVolatileChanged -= FS_CustomConnectionDetailsVolatileChanged;
				FS.FileProgress -= FS_FileProgress;
			}
			_HookedEvents = false;
		}

		private void FS_CustomConnectionDetailsVolatileChanged(object sender, EventArgs e)
		{
			OnCustomConnectionDetailsVolatileChanged();
		}

		/// <summary>
		/// Child progress is reported as this drive's progress, and a refusal from
		/// CallProgressEvent cancels the child's operation.
		/// </summary>
		private void FS_FileProgress(object Sender, FileProgressEventArgs e)
		{
			if(!CallProgressEvent(e.ProcessedSize))
				e.CancelProcess = true;
		}

		protected override bool GetConnected()
		{
			foreach(GenericFileSystem FS in FileSystems)
			{
				if(!FS.Connected)
					return false;
			}
			return FileSystems.Count > 0; // Must have a filesystem to be connected
		}

		protected override void DoSetCurrentDirectory(string DirectoryPath)
		{
		}

		protected override string DoGetCurrentDirectory()
		{
			return null;
		}

		/// <summary>
		/// Puts the same logical path under each child's own RootDirectory, so one path can resolve
		/// to a different place in every child.
		/// </summary>
		private string PathToFSPath(GenericFileSystem FS, string ItemPath)
		{
			return FileTools.CombinePath(FS.RootDirectory, ItemPath);
		}

		/// <summary>
		/// Merges the listings of all children; when names match ignoring case, the item from the
		/// earliest child in the list wins. The result is built in full before the first item is
		/// yielded. Because this is an iterator, none of it runs until enumeration starts.
		/// </summary>
		protected override IEnumerable<DirectoryListItem> DoDirectoryGetList(string DirectoryPath, string FilePatterns)
		{
			var Dic = new Dictionary<string, DirectoryListItem>();
			foreach(GenericFileSystem FS in FileSystems)
			{
				foreach(DirectoryListItem Itm in FS.DirectoryGetList(PathToFSPath(FS, DirectoryPath), FilePatterns))
				{
					var Key = Itm.FileName.ToLower();
					if(!Dic.ContainsKey(Key))
						Dic.Add(Key, Itm);
				}
			}
			foreach(DirectoryListItem Itm in Dic.Values)
				yield return Itm;
		}

		protected override FileInfoCache DoTryGetFileInfo(string FileName)
		{
			foreach(GenericFileSystem FS in FileSystems)
			{
				FileInfoCache tempInfo = FS.TryGetFileInfo(PathToFSPath(FS, FileName));
				if(tempInfo != null)
					return tempInfo;
			}
			return null;
		}

		protected override bool DoFileExists(string FileName)
		{
			foreach(GenericFileSystem FS in FileSystems)
			{
				if(FS.FileExists(PathToFSPath(FS, FileName)))
					return true;
			}
			return false;
		}

		protected override bool DoDirectoryExists(string FileName)
		{
			foreach(GenericFileSystem FS in FileSystems)
			{
				if(FS.DirectoryExists(PathToFSPath(FS, FileName)))
					return true;
			}
			return false;
		}

		/// <summary>
		/// The same rule applies to each ...Supported check here: every child must support the
		/// operation, and an empty list supports none.
		/// </summary>
		public override bool CopyFileSupported()
		{
			foreach(GenericFileSystem FS in FileSystems)
			{
				if(!FS.CopyFileSupported())
					return false;
			}
			return FileSystems.Count > 0; // Must have a filesystem to be connected
		}

		/// <summary>
		/// Copies within the child that holds the source when it has room for the file plus the
		/// margin. Otherwise the file is read into a work file and saved through SaveFile, which
		/// may place the copy on another child. The work file is deleted even if saving fails.
		/// </summary>
		protected internal override void DoCopyFile(string SourceFileName, string DestFileName, bool AllowOverwrite, bool CreateDirectoriesAsNeeded)
		{
			FileInfoCache tempInfo = null;
			GenericFileSystem FS = null;
			foreach(GenericFileSystem fs in FileSystems)
			{
				tempInfo = fs.TryGetFileInfo(PathToFSPath(fs, SourceFileName));
				if(tempInfo != null)
				{
					FS = fs;
					break;
				}
			}
			if(FS == null)
				throw new GenericFileSystemException("File does not exist: " + SourceFileName);

			if(EnoughSpace(FS, FileTools.GetFilePath(DestFileName), tempInfo.Size))
				FS.DoCopyFile(PathToFSPath(FS, SourceFileName), PathToFSPath(FS, DestFileName), AllowOverwrite, CreateDirectoriesAsNeeded);
			else
			{
				var workFileData = OpenWorkFileInternal(SourceFileName, tempInfo.LastWriteTimeUtc);
				try
				{
					SaveFile(workFileData.WorkFileName, DestFileName);
				}
				finally
				{
					DeleteWorkFile(workFileData);
				}
			}
		}

		public override bool CopyDirectorySupported()
		{
			return false;
		}

		public override bool MoveFileSupported()
		{
			foreach(GenericFileSystem FS in FileSystems)
			{
				if(!FS.MoveFileSupported())
					return false;
			}
			return FileSystems.Count > 0; // Must have a filesystem to be connected
		}

		/// <summary>
		/// Moves inside the first child that holds the file, so no space check is made.
		/// </summary>
		protected override void DoMoveFile(string FromFileName, string ToFileName, bool CreateDirectoriesAsNeeded)
		{
			foreach(GenericFileSystem FS in FileSystems)
			{
				if(FS.FileExists(PathToFSPath(FS, FromFileName)))
				{
					FS.MoveFile(PathToFSPath(FS, FromFileName), PathToFSPath(FS, ToFileName), CreateDirectoriesAsNeeded);
					return;
				}
			}
			throw new GenericFileSystemException("File does not exist: " + FromFileName);
		}

		public override bool MoveDirectorySupported()
		{
			foreach(GenericFileSystem FS in FileSystems)
			{
				if(!FS.MoveDirectorySupported())
					return false;
			}
			return FileSystems.Count > 0; // Must have a filesystem to be connected
		}

		protected override void DoMoveDirectory(string FromDirectoryName, string ToDirectoryName, bool CreateDirectoriesAsNeeded)
		{
			foreach(GenericFileSystem FS in FileSystems)
			{
				if(FS.DirectoryExists(PathToFSPath(FS, FromDirectoryName)))
				{
					FS.MoveDirectory(PathToFSPath(FS, FromDirectoryName), PathToFSPath(FS, ToDirectoryName), CreateDirectoriesAsNeeded);
					return;
				}
			}
			throw new GenericFileSystemException("Directory does not exist: " + FromDirectoryName);
		}

		protected override bool DoTransferFileToAnotherFileSystemSupported(GenericFileSystem DestFileSystem)
		{
			return DestFileSystem is FileSystemWindows;
		}

		protected override bool DoTransferFileFromAnotherFileSystemSupported(GenericFileSystem SourceFileSystem)
		{
			return SourceFileSystem is FileSystemWindows;
		}

		/// <summary>
		/// Delegates to the first child holding the file after making sure its connection is up;
		/// only the source path is mapped.
		/// </summary>
		protected internal override void DoTransferFileToAnotherFileSystem(string SourceFileName, string DestFileName, GenericFileSystem DestFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc)
		{
			foreach(GenericFileSystem FS in FileSystems)
			{
				if(FS.FileExists(PathToFSPath(FS, SourceFileName)))
				{
					FS.CheckConnection();
					FS.DoTransferFileToAnotherFileSystem(PathToFSPath(FS, SourceFileName), DestFileName, DestFileSystem, AllowOverwrite, CreateDirectoriesAsNeeded, TimeStampUtc);
					return;
				}
			}
			throw new GenericFileSystemException("File does not exist: " + SourceFileName);
		}

		protected internal override void DoTransferFileFromAnotherFileSystem(string SourceFileName, string DestFileName, GenericFileSystem SourceFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc)
		{
			if(!(SourceFileSystem is FileSystemWindows))
				ThrowFileSystemNotSupported("Transfer", SourceFileSystem);
			// The source name is read as a local file by SaveFile, so the file is placed on a
			// child as any other write would be.
			SaveFile(SourceFileName, DestFileName);
		}

		/// <summary>
		/// True only when free space in the child's directory is strictly greater than the need
		/// plus the margin. For a 10 MiB file, 10,485,760 + 1,048,576 = 11,534,336 free bytes is
		/// not enough; one more byte is.
		/// </summary>
		private bool EnoughSpace(GenericFileSystem FS, string DirectoryPath, long SpaceNeeded)
		{
			return (SpaceNeeded + FreeSpaceMargin) < FS.DirectoryFreeSpace(PathToFSPath(FS, DirectoryPath));
		}

		/// <summary>
		/// Picks the first child in list order that passes EnoughSpace for the directory, or
		/// returns null.
		/// </summary>
		private GenericFileSystem TryFSWithEnoughSpace(string DirectoryPath, long SpaceNeeded)
		{
			foreach(GenericFileSystem FS in FileSystems)
			{
				if(EnoughSpace(FS, DirectoryPath, SpaceNeeded))
					return FS;
			}
			return null;
		}

		private GenericFileSystem FSWithEnoughSpace(string DirectoryPath, long SpaceNeeded)
		{
			GenericFileSystem FS = TryFSWithEnoughSpace(DirectoryPath, SpaceNeeded);
			if(FS == null)
				throw new GenericFileSystemOutOfSpaceException();
			return FS;
		}

		/// <summary>
		/// The directory is made in just one child, the first with about 1 KiB plus the margin
		/// free. The other children do not get it, but merged listings and DirectoryExists still
		/// find it.
		/// </summary>
		public override void DoCreateDirectory(string DirPath)
		{
			var FS = FSWithEnoughSpace(FileTools.GetFilePath(DirPath), 1024); // Estimating 1k for new directory
			FS.CreateDirectory(PathToFSPath(FS, DirPath));
		}

		protected override void DoDeleteFile(string FileName, bool DeleteReadOnlyFile)
		{
			// Delete in all
			foreach(GenericFileSystem FS in FileSystems)
				FS.DeleteFile(PathToFSPath(FS, FileName), DeleteReadOnlyFile);
		}

		protected override void DoDeleteDirectory(string DirectoryPath, bool DeleteContents)
		{
			// Delete in all
			foreach(GenericFileSystem FS in FileSystems)
				FS.DeleteDirectory(PathToFSPath(FS, DirectoryPath), DeleteContents);
		}

		public override bool WorkFilesSupported()
		{
			foreach(GenericFileSystem FS in FileSystems)
			{
				if(!FS.WorkFilesSupported())
					return false;
			}
			return FileSystems.Count > 0; // Must have a filesystem to be connected
		}

		protected internal override bool OpenWorkFileRequiresTempFile()
		{
			// Always use temp file, so we don't have 2 connections open
			return true;
		}

		protected internal override void DoOpenWorkFile(string FileName, string WorkFileName)
		{
			// We always have a temp file, so we can safetly disconnect connection, in case of variable size workfiles

			foreach(GenericFileSystem FS in FileSystems)
			{
				if(FS.FileExists(PathToFSPath(FS, FileName)))
				{
					FS.CheckConnection();

					// A child that needs its own temp file fills WorkFileName itself; any other
					// child's file is copied straight from its mapped path with FileTools.
					if(FS.OpenWorkFileRequiresTempFile())
						FS.DoOpenWorkFile(PathToFSPath(FS, FileName), WorkFileName);
					else
						FileTools.CopyFile(PathToFSPath(FS, FileName), WorkFileName);
					return;
				}
			}
			//If we get here, the file doesn't exist in any of the filesystems, so we need to throw an exception
			throw new GenericFileSystemException("File does not exist: " + FileName);
		}

		protected internal override void DoSaveWorkFile(string FileName, string WorkFileName)
		{
			SaveFile(WorkFileName, FileName);
		}

		/// <summary>
		/// Runs SaveFileDoWork through Retryer.CallUntilTrue, which calls it again while it returns
		/// false, that is, while a child runs out of space during the write. A final false becomes
		/// GenericFileSystemOutOfSpaceException.
		/// </summary>
		private void SaveFile(string LocalSourceFileName, string DestFileName)
		{
			bool Res = new Retryer().CallUntilTrue(new Retryer.MakeBoolCall(()=>
			{
				return SaveFileDoWork(LocalSourceFileName, DestFileName);
			}), false);
			if(!Res)
				throw new GenericFileSystemOutOfSpaceException();
		}

		/// <summary>
		/// Chooses the child to write to and writes the local file there; it returns false only
		/// when that child runs out of space mid-write.
		/// </summary>
		private bool SaveFileDoWork(string LocalSourceFileName, string DestFileName)
		{
			FileInfoCache tempInfo = FileTools.TryGetFileInfo(LocalSourceFileName, true);
			if(tempInfo == null)
				throw new GenericFileSystemException("Source file does not exist: " + LocalSourceFileName);

			GenericFileSystem PrimaryFS = null;
			GenericFileSystem SpareFS = null;
			// Only the first child already holding the destination is looked at. If the new file
			// is larger and that child lacks room for the growth, it becomes SpareFS and the file
			// is placed through FSWithEnoughSpace instead. For a 4 MiB copy replaced by 6 MiB, the
			// child needs more than 2 + 1 MiB free to keep the file.
			foreach(GenericFileSystem FS in FileSystems)
			{
				var DestInfo = FS.TryGetFileInfo(PathToFSPath(FS, DestFileName));
				if(DestInfo != null)
				{
					if(tempInfo.Size > DestInfo.Size)
					{
						var reqSpace = tempInfo.Size - DestInfo.Size;
						if(!EnoughSpace(FS, FileTools.GetFilePath(DestFileName), reqSpace))
						{
							SpareFS = FS;
							break;
						}
					}
					PrimaryFS = FS;
					break;
				}
			}
			// When there is no usable existing copy, the first child with room for the whole file
			// is taken, or out-of-space is thrown.
			if(PrimaryFS == null)
				PrimaryFS = FSWithEnoughSpace(FileTools.GetFilePath(DestFileName), tempInfo.Size);
			// Creates the destination directory in the chosen child, since it may exist only in
			// another one.
			PrimaryFS.ForcePath(PathToFSPath(PrimaryFS, FileTools.GetFilePath(DestFileName)));
			try
			{
				if(PrimaryFS.OpenWorkFileRequiresTempFile())
					PrimaryFS.DoSaveWorkFile(PathToFSPath(PrimaryFS, DestFileName), LocalSourceFileName);
				else
				{
					FileTools.SafeCopyFile(LocalSourceFileName, PathToFSPath(PrimaryFS,DestFileName), true, true);
				}
			}
			catch(GenericFileSystemOutOfSpaceException)
			{
				return false;
			}

			// The old copy is removed only after the new one is written, so a failed write leaves
			// it in place.
			if(SpareFS != null && SpareFS != PrimaryFS)
				SpareFS.DeleteFile(PathToFSPath(SpareFS, DestFileName), true);
			return true;
		}

		public override bool ArchivingSupported()
		{
			foreach(GenericFileSystem FS in FileSystems)
			{
				if(!FS.ArchivingSupported())
					return false;
			}
			return FileSystems.Count > 0; // Must have a filesystem to be connected
		}

		/// <summary>
		/// Prefixes the name with DriveId so archive storage names differ between multi drives.
		/// </summary>
		protected internal override string GetArchiveStorageFileName(string FileName)
		{
			return "MultiD_" + DriveId + FileName;
		}

		/// <summary>
		/// The revision is extracted to a local temp file and placed through SaveFile like any
		/// other write; the temp file is always deleted.
		/// </summary>
		protected override void DoExtractArchive(RevisionArchive Archive, string ExtractToFileName, int RevisionNo)
		{
			var TempFileName = FileTools.MakeTempFile();
			try
			{
				Archive.ExtractFile(TempFileName, RevisionNo);
				SaveFile(TempFileName, ExtractToFileName);
			}
			finally
			{
				FileTools.DeleteFile(TempFileName, true);
			}
		}

		public override bool OpenFileStreamReadOnlySupported()
		{
			foreach(GenericFileSystem FS in FileSystems)
			{
				if(!FS.OpenFileStreamReadOnlySupported())
					return false;
			}
			return FileSystems.Count > 0; // Must have a filesystem to be connected
		}

		protected override Stream DoOpenFileStreamReadOnly(string FileName)
		{
			foreach(GenericFileSystem FS in FileSystems)
			{
				if(FS.FileExists(PathToFSPath(FS, FileName)))
					return FS.OpenFileStreamReadOnly(PathToFSPath(FS, FileName));
			}
			throw new GenericFileSystemException("File does not exist: " + FileName);
		}

		public override bool SetLastWriteTimeUtcSupported()
		{
			foreach(GenericFileSystem FS in FileSystems)
			{
				if(!FS.SetLastWriteTimeUtcSupported())
					return false;
			}
			return FileSystems.Count > 0; // Must have a filesystem to be connected
		}

		protected override void DoSetLastWriteTimeUtc(string FileName, DateTime TimeStamp)
		{
			foreach(GenericFileSystem FS in FileSystems)
			{
				if(FS.FileExists(PathToFSPath(FS, FileName)))
				{
					FS.SetLastWriteTimeUtc(PathToFSPath(FS, FileName), TimeStamp);
					return;
				}
			}
			throw new GenericFileSystemException("File does not exist: " + FileName);
		}

		public override bool SetFileTimesIsUnreliable
		{
			get
			{
				foreach(GenericFileSystem FS in FileSystems)
				{
					if(FS.SetFileTimesIsUnreliable)
						return true;
				}
				return false;
			}
		}

		public override bool DirectoryFreeSpaceSupported()
		{
			return true;
		}

		/// <summary>
		/// Sums free space over all children for the same logical path. A single file still needs
		/// room on one child, so children with 5 GB and 3 GB free report 8 GB, yet no file much
		/// over 5 GB fits.
		/// </summary>
		protected override long DoDirectoryFreeSpace(string DirectoryPath)
		{
			long Result = 0;
			foreach(GenericFileSystem FS in FileSystems)
				Result += FS.DirectoryFreeSpace(PathToFSPath(FS, DirectoryPath));
			return Result;
		}

		public override bool DirectoryTotalSpaceSupported()
		{
			return true;
		}

		protected override long DoDirectoryTotalSpace(string DirectoryPath)
		{
			long Result = 0;
			foreach(GenericFileSystem FS in FileSystems)
				Result += FS.DirectoryTotalSpace(PathToFSPath(FS, DirectoryPath));
			return Result;
		}

		public override object Clone()
		{
			var tempMulti = (FileSystemMulti)base.Clone();
			tempMulti.DriveId = DriveId;
			foreach(GenericFileSystem FS in FileSystems)
				tempMulti.FileSystems.Add((GenericFileSystem)FS.Clone());
			return tempMulti;
		}
	}
}
