/*
 * Gives the main form the file commands for a sync pair's two locations: delete, rename, cut,
 * copy, paste, new folder, archive viewing and the archive integrity check. When a command could
 * apply to both sides, a side is worked out from the selection with GetFilesSide, and SideForm
 * asks the user to choose when the result is Both. Each command then runs the change against the
 * chosen location's file system inside AppStatus.BusyOn/BusyOff and refreshes the explorer with
 * ExplorerChanged. Cut and copy share state through _CopyData: CopyFiles fills it, PasteFiles
 * reads it, and ClearCopyData empties it.
 */
using System;
using System.Windows.Forms;
using System.IO;
using TORTALIX.General;
using TORTALIX.WinControls;
using TORTALIX.DotNetBar;
using LorneTor;
using TORTALIX.ArchiveCommon;
using TORTALIX.RevisionArchiveApp;
using TORTALIX.DiffApp;
using ValvaZo;
using TORTALIX.Cloud;
using TORTALIX.GoogleCloud;
using TORTALIX.FTP;
using TORTALIX.AWS;
using TORTALIX.Company;
using System.Xml.Schema;
using Microsoft.Win32.TaskScheduler;

namespace TorteNor
{
	public partial class MainForm : AdvancedRibbonForm
	{
		/// <summary>
		/// Works out a single side for the selection and lets the user pick one when it is Both.
		/// After a confirmation it drops any pending cut or copy, then deletes each item on the
		/// chosen side or sides. Example: an item present on both sides, with Left chosen, loses
		/// only its left copy.
		/// </summary>
		internal void DeleteFiles(SyncPair SyncPair, string CombinedFolderName, string LeftFolderName, string RightFolderName, DualDirectoryListItem[] Files)
		{
			// An empty selection returns before any dialog opens or the busy state is set.
			if (Files.Length == 0)
			{
				return;
			}

			Side sd = GetFilesSide(Files);

			if (sd == Side.Both)
			{
				SideForm sf = new SideForm();

				sf.Prompt = "Delete where:";

				// One item shows its real paths; several show a count instead, e.g. 3 items show
				// "3/Selected" under each folder.
				if (Files.Length == 1)
				{
					sf.LeftPath = FileTools.CombinePath(LeftFolderName, Files[0].LeftFileName);
					sf.RightPath = FileTools.CombinePath(RightFolderName, Files[0].RightFileName);
				}
				else
				{
					sf.LeftPath = FileTools.CombinePath(LeftFolderName, Files.Length.ToString() + "/Selected");
					sf.RightPath = FileTools.CombinePath(RightFolderName, Files.Length.ToString() + "/Selected");
				}

				// Cancelling the side dialog leaves everything unchanged.
				if (sf.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				sd = sf.SideSelected;
			}

			if (!Prompt.Confirm("Remove " + Files.Length.ToString() + " selected?" + Environment.NewLine + Environment.NewLine + "Are you sure?", false))
			{
				return;
			}

			// Any pending cut or copy is dropped before deleting, and the explorer displays are
			// refreshed if showing.
			ClearCopyData();

			AppStatus.BusyOn("Removing Files");

			// The finally block clears busy and refreshes the explorer even if a delete throws
			// partway; items already deleted stay deleted.
			try
			{
				foreach (DualDirectoryListItem Item in Files)
				{
					switch (sd)
					{
						// With Both, each item is deleted only on the sides where it exists, so a
						// left-only item is touched only on the left.
						case Side.Both:
							if (Item.HasLeft)
							{
								if (Item.Directory)
								{
									DeleteFolderOperation(SyncPair.LeftSyncLocation, FileTools.CombinePath(LeftFolderName, Item.LeftFileName));
								}
								else
								{
									DeleteFileOperation(SyncPair.LeftSyncLocation, FileTools.CombinePath(LeftFolderName, Item.LeftFileName));
								}
							}
							if (Item.HasRight)
							{
								if (Item.Directory)
								{
									DeleteFolderOperation(SyncPair.RightSyncLocation, FileTools.CombinePath(RightFolderName, Item.RightFileName));
								}
								else
								{
									DeleteFileOperation(SyncPair.RightSyncLocation, FileTools.CombinePath(RightFolderName, Item.RightFileName));
								}
							}
							break;
						case Side.Left:
							if (Item.HasLeft)
							{
								if (Item.Directory)
								{
									DeleteFolderOperation(SyncPair.LeftSyncLocation, FileTools.CombinePath(LeftFolderName, Item.LeftFileName));
								}
								else
								{
									DeleteFileOperation(SyncPair.LeftSyncLocation, FileTools.CombinePath(LeftFolderName, Item.LeftFileName));
								}
							}
							break;
						case Side.Right:
							if (Item.HasRight)
							{
								if (Item.Directory)
								{
									DeleteFolderOperation(SyncPair.RightSyncLocation, FileTools.CombinePath(RightFolderName, Item.RightFileName));
								}
								else
								{
									DeleteFileOperation(SyncPair.RightSyncLocation, FileTools.CombinePath(RightFolderName, Item.RightFileName));
								}
							}
							break;
						default:
							throw new Exception("Internal Error");
					}

					// The checked-file record goes only when the side deleted matches the item's
					// own side. Example: a left-only item deleted on Left loses its record, while
					// an item on both sides deleted on Right keeps it.
					if (sd == Item.Side)
					{
						SyncPair.DeleteCheckedFile(FileTools.CombinePath(CombinedFolderName, Item.GetFileName(SyncPair.PrimaryFileNameSide)));
					}
				}
			}
			finally
			{
				AppStatus.BusyOff();
				ExplorerChanged();
			}
		}

		/// <summary>
		/// Deletes the folder, then resets the location's disk-space state so it reflects the
		/// removal.
		/// </summary>
		private void DeleteFolderOperation(SyncLocation SyncLocation, string FolderName)
		{
			SyncLocation.FileSystem.DeleteDirectory(FolderName, true);
			SyncLocation.ResetDiskSpace();
		}

		/// <summary>
		/// Same as DeleteFolderOperation for a single file.
		/// </summary>
		private void DeleteFileOperation(SyncLocation SyncLocation, string FileName)
		{
			SyncLocation.FileSystem.DeleteFile(FileName, true);
			SyncLocation.ResetDiskSpace();
		}

		/// <summary>
		/// Folds the items' sides into one value, starting from None: Left with Right in any order
		/// gives Both, and any Both item gives Both. Examples: [Left, Left] gives Left, [Right,
		/// Left] gives Both. An empty array returns None, and an item with any other side throws.
		/// </summary>
		private Side GetFilesSide(DualDirectoryListItem[] Files)
		{
			Side sd = Side.None;

			// The finally block clears busy even when an unexpected side throws.
			AppStatus.BusyOn("Checking Files");

			try
			{
				foreach (DualDirectoryListItem Item in Files)
				{
					switch (Item.Side)
					{
						case Side.Both:
							sd = Item.Side; 
							break;
						case Side.Left:
							if (sd == Side.Right)
							{
								sd = Side.Both;
							}
							else
							{
								sd = Item.Side;
							}
							break;
						case Side.Right:
							if (sd == Side.Left)
							{
								sd = Side.Both;
							}
							else
							{
								sd = Item.Side;
							}
							break;
						default:
							throw new Exception("Internal Error");
					}

					// Once the result is Both no later item can change it, so the scan stops
					// early.
					if (sd == Side.Both)
					{
						break;
					}
				}
			}
			finally
			{
				AppStatus.BusyOff();
			}

			return sd;
		}

		/// <summary>
		/// Renames one item in place within its folder. It asks for the side when the item is on
		/// both, asks for the new name seeded with the primary-side name, then turns that name into
		/// a left and a right name through the pair's transforms. The checked-file record is
		/// renamed afterwards.
		/// </summary>
		internal void RenameFile(SyncPair SyncPair, string CombinedFolderName, string LeftFolderName, string RightFolderName, DualDirectoryListItem Item)
		{
			Side sd = Item.Side;

			if (sd == Side.Both)
			{
				SideForm sf = new SideForm();

				sf.Prompt = "Rename where:";
				sf.LeftPath = FileTools.CombinePath(LeftFolderName, Item.LeftFileName);
				sf.RightPath = FileTools.CombinePath(RightFolderName, Item.RightFileName);

				if (sf.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				sd = sf.SideSelected;
			}

			RenameForm rf = new RenameForm();

			rf.FileName = Item.GetFileName(SyncPair.PrimaryFileNameSide);

			if (rf.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			string FileName = rf.FileName;

			// The comparison is case-sensitive, so "a.txt" to "A.txt" still goes ahead; an
			// unchanged name returns before anything is cleared or renamed.
			if (FileName == Item.GetFileName(SyncPair.PrimaryFileNameSide))
			{
				return;
			}

			// Both per-side names are computed whatever side was chosen; only the ones the switch
			// uses matter.
			string LeftFileName;
			string RightFileName;

			if (Item.Directory)
			{
				LeftFileName = TransformDirName(Side.Left, SyncPair.SyncTransforms, FileName);
				RightFileName = TransformDirName(Side.Right, SyncPair.SyncTransforms, FileName);
			}
			else
			{
				LeftFileName = TransformFileName(Side.Left, SyncPair.SyncTransforms, FileName);
				RightFileName = TransformFileName(Side.Right, SyncPair.SyncTransforms, FileName);
			}

			// Drops any pending cut or copy before the rename, the same as in DeleteFiles.
			ClearCopyData();

			AppStatus.BusyOn("Renaming");

			try
			{
				switch (sd)
				{
					// Left is renamed before right; if the right rename throws, the left one stays
					// done and the finally block still runs.
					case Side.Both:
						if (Item.Directory)
						{
							RenameFolderOperation(SyncPair.LeftSyncLocation.FileSystem, FileTools.CombinePath(LeftFolderName, Item.LeftFileName), FileTools.CombinePath(LeftFolderName, LeftFileName));
						}
						else
						{
							RenameFileOperation(SyncPair.LeftSyncLocation.FileSystem, FileTools.CombinePath(LeftFolderName, Item.LeftFileName), FileTools.CombinePath(LeftFolderName, LeftFileName));
						}
						if (Item.Directory)
						{
							RenameFolderOperation(SyncPair.RightSyncLocation.FileSystem, FileTools.CombinePath(RightFolderName, Item.RightFileName), FileTools.CombinePath(RightFolderName, RightFileName));
						}
						else
						{
							RenameFileOperation(SyncPair.RightSyncLocation.FileSystem, FileTools.CombinePath(RightFolderName, Item.RightFileName), FileTools.CombinePath(RightFolderName, RightFileName));
						}
						break;
					case Side.Left:
						if (Item.Directory)
						{
							RenameFolderOperation(SyncPair.LeftSyncLocation.FileSystem, FileTools.CombinePath(LeftFolderName, Item.LeftFileName), FileTools.CombinePath(LeftFolderName, LeftFileName));
						}
						else
						{
							RenameFileOperation(SyncPair.LeftSyncLocation.FileSystem, FileTools.CombinePath(LeftFolderName, Item.LeftFileName), FileTools.CombinePath(LeftFolderName, LeftFileName));
						}
						break;
					case Side.Right:
						if (Item.Directory)
						{
							RenameFolderOperation(SyncPair.RightSyncLocation.FileSystem, FileTools.CombinePath(RightFolderName, Item.RightFileName), FileTools.CombinePath(RightFolderName, RightFileName));
						}
						else
						{
							RenameFileOperation(SyncPair.RightSyncLocation.FileSystem, FileTools.CombinePath(RightFolderName, Item.RightFileName), FileTools.CombinePath(RightFolderName, RightFileName));
						}
						break;
					default:
						throw new Exception("Internal Error");
				}

				// The record is renamed whichever side was chosen: it is keyed by the old combined
				// path and given the typed, untransformed name.
				SyncPair.RenameCheckedFile(FileTools.CombinePath(CombinedFolderName, Item.GetFileName(SyncPair.PrimaryFileNameSide)), FileName);
			}
			finally
			{
				AppStatus.BusyOff();
				ExplorerChanged();
			}
		}

		/// <summary>
		/// Returns the name unchanged when there are no transforms or when the requested side is
		/// the primary naming side. Otherwise it transforms toward the requested side. Example:
		/// with primary side Left and transforms present, asking for Right calls
		/// TransformFileName(name, LeftToRight).
		/// </summary>
		private string TransformFileName(Side Side, SyncTransforms Transforms, string FileName)
		{
			if (Transforms == null || Transforms.Count == 0)
			{
				return FileName;
			}

			if (Side == Transforms.PrimaryFileNameSide)
			{
				return FileName;
			}

			SyncDirectionType Direction;

			switch(Side)
			{
				case Side.Left:
					Direction = SyncDirectionType.RightToLeft;
					break;
				case Side.Right:
					Direction = SyncDirectionType.LeftToRight;
					break;
				default:
					throw new Exception("Internal Error");
			}

			return Transforms.TransformFileName(FileName, Direction);
		}

		/// <summary>
		/// Same rules as TransformFileName, but calls the transforms' TransformDirName.
		/// </summary>
		private string TransformDirName(Side Side, SyncTransforms Transforms, string FileName)
		{
			if (Transforms == null || Transforms.Count == 0)
			{
				return FileName;
			}

			if (Side == Transforms.PrimaryFileNameSide)
			{
				return FileName;
			}

			SyncDirectionType Direction;

			switch (Side)
			{
				case Side.Left:
					Direction = SyncDirectionType.RightToLeft;
					break;
				case Side.Right:
					Direction = SyncDirectionType.LeftToRight;
					break;
				default:
					throw new Exception("Internal Error");
			}

			return Transforms.TransformDirName(FileName, Direction);
		}

		/// <summary>
		/// A rename is a move within the same folder on one file system.
		/// </summary>
		private void RenameFolderOperation(GenericFileSystem FileSystem, string FolderName, string NewName)
		{
			FileSystem.MoveDirectory(FolderName, NewName);
		}

		private void RenameFileOperation(GenericFileSystem FileSystem, string FileName, string NewName)
		{
			FileSystem.MoveFile(FileName, NewName);
		}

		/// <summary>
		/// Empties the cut/copy clipboard and, only when the explorer is the current form, redraws
		/// its folder and file lists.
		/// </summary>
		internal void ClearCopyData()
		{
			_CopyData = null;

			if (CurrentForm == ExplorerForm)
			{
				ExplorerForm.RefreshDirsDisplay();
				ExplorerForm.RefreshFilesDisplay();
			}
		}

		/// <summary>
		/// True only when the clipboard belongs to this pair and is a cut, the file's folder string
		/// equals the stored combined folder exactly, and the file name matches an entry's
		/// primary-side name.
		/// </summary>
		internal bool FileHasBeenCut(SyncPair Pair, string FileName)
		{
			if (!HaveFilesToPaste(Pair))
			{
				return false;
			}

			if (!_CopyData.Cut)
			{
				return false;
			}

			if (FileTools.GetFilePath(FileName) != _CopyData.CombinedFolderName)
			{
				return false;
			}

			foreach (DualDirectoryListItem f in _CopyData.Files)
			{
				if (f.GetFileName(Pair.PrimaryFileNameSide) == FileTools.GetFileName(FileName))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Empties the clipboard first, so an empty selection or a cancelled side dialog leaves
		/// nothing to paste. Otherwise it records the side, mode, pair, source folders and items,
		/// then calls SetOptions on the current form.
		/// </summary>
		internal void CopyFiles(bool Cut, SyncPair SyncPair, string CombinedFolderName, string LeftFolderName, string RightFolderName, DualDirectoryListItem[] Files)
		{
			ClearCopyData();

			if (Files.Length == 0)
			{
				return;
			}

			Side sd = GetFilesSide(Files);

			if (sd == Side.Both)
			{
				SideForm sf = new SideForm();

				if(Cut)
				{
					sf.Prompt = "Cut where:";
				}
				else
				{
					sf.Prompt = "Copy where:";
				}

				if (Files.Length == 1)
				{
					sf.LeftPath = FileTools.CombinePath(LeftFolderName, Files[0].LeftFileName);
					sf.RightPath = FileTools.CombinePath(RightFolderName, Files[0].RightFileName);
				}
				else
				{
					sf.LeftPath = FileTools.CombinePath(LeftFolderName, Files.Length.ToString() + "/Selected");
					sf.RightPath = FileTools.CombinePath(RightFolderName, Files.Length.ToString() + "/Selected");
				}

				if (sf.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				sd = sf.SideSelected;
			}

			_CopyData = new CopyData();

			_CopyData.Side = sd;
			_CopyData.Cut = Cut;
			_CopyData.Pair = SyncPair;
			_CopyData.CombinedFolderName = CombinedFolderName;
			_CopyData.LeftFolderName = LeftFolderName;
			_CopyData.RightFolderName = RightFolderName;
			_CopyData.Files = Files;

			CurrentForm.SetOptions();
		}

		/// <summary>
		/// The clipboard counts only for the same SyncPair instance it was taken from; it compares
		/// by reference, so pasting into another pair does nothing.
		/// </summary>
		internal bool HaveFilesToPaste(SyncPair Pair)
		{
			if (_CopyData == null)
			{
				return false;
			}

			if (_CopyData.Pair != Pair)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Refuses a paste into the source folder itself or into any copied item, then hands over
		/// to a move for a cut or a copy otherwise.
		/// </summary>
		internal void PasteFiles(SyncPair SyncPair, string DestCombinedFolderName, string DestLeftFolderName, string DestRightFolderName)
		{
			if (!HaveFilesToPaste(SyncPair))
			{
				return;
			}

			// Both sides are upper-cased, so "docs" and "DOCS" count as the same folder.
			string Dest = DestCombinedFolderName.ToUpper();
			if (Dest == _CopyData.CombinedFolderName.ToUpper())
			{
				Prompt.Error("Source and destination folders are identical.");
				return;
			}

			foreach (DualDirectoryListItem Item in _CopyData.Files)
			{
				string Source = FileTools.CombinePath(_CopyData.CombinedFolderName, Item.GetFileName(SyncPair.PrimaryFileNameSide)).ToUpper();

				// Example: pasting folder "A" into "A/B" gives a destination starting with "A", so
				// the paste is refused before anything is written.
				if (Dest.StartsWith(Source))
				{
					Prompt.Error("Source folder and destination folder are in a code base shared with the selected files." + Environment.NewLine + Environment.NewLine + "This would lead to a recursion - and notthing good will come of it!");
					return;
				}
			}

			if (_CopyData.Cut)
			{
				MoveFilesOperation(SyncPair, DestCombinedFolderName, DestLeftFolderName, DestRightFolderName);
				return;
			}
			else
			{
				CopyFilesOperation(SyncPair, DestCombinedFolderName, DestLeftFolderName, DestRightFolderName);
				return;
			}
		}

		/// <summary>
		/// Moves each item into the destination folders under the same per-side names it already
		/// had, with no transform applied. The checked-file record is removed when the clipboard
		/// side equals the item side. The finally block empties the clipboard even on failure, so a
		/// cut is pasted at most once.
		/// </summary>
		private void MoveFilesOperation(SyncPair SyncPair, string DestCombinedFolderName, string DestLeftFolderName, string DestRightFolderName)
		{
			AppStatus.BusyOn("Cutting & Pasting");

			try
			{
				foreach (DualDirectoryListItem Item in _CopyData.Files)
				{
					// A side is used only when both the clipboard and the item report HasLeft (or
					// HasRight below).
					if (_CopyData.HasLeft && Item.HasLeft)
					{
						string Source = FileTools.CombinePath(_CopyData.LeftFolderName, Item.LeftFileName);
						string Dest = FileTools.CombinePath(DestLeftFolderName, Item.LeftFileName);

						if (Item.Directory)
						{
							SyncPair.LeftSyncLocation.FileSystem.MoveDirectory(Source, Dest, true);
						}
						else
						{
							SyncPair.LeftSyncLocation.FileSystem.MoveFile(Source, Dest, true);
						}
					}
					if (_CopyData.HasRight && Item.HasRight)
					{
						string Source = FileTools.CombinePath(_CopyData.RightFolderName, Item.RightFileName);
						string Dest = FileTools.CombinePath(DestRightFolderName, Item.RightFileName);

						if (Item.Directory)
						{
							SyncPair.RightSyncLocation.FileSystem.MoveDirectory(Source, Dest, true);
						}
						else
						{
							SyncPair.RightSyncLocation.FileSystem.MoveFile(Source, Dest, true);
						}
					}

					if (_CopyData.Side == Item.Side)
					{
						SyncPair.DeleteCheckedFile(FileTools.CombinePath(_CopyData.CombinedFolderName, Item.GetFileName(SyncPair.PrimaryFileNameSide)));
					}
				}
			}
			finally
			{
				AppStatus.BusyOff();
				ClearCopyData();
				ExplorerChanged();
			}
		}

		/// <summary>
		/// Copies items the same way MoveFilesOperation moves them, but leaves the checked-file
		/// records and the clipboard alone, so the same copy can be pasted again elsewhere.
		/// </summary>
		private void CopyFilesOperation(SyncPair SyncPair, string DestCombinedFolderName, string DestLeftFolderName, string DestRightFolderName)
		{
			AppStatus.BusyOn("Copying & Pasting");

			try
			{
				foreach (DualDirectoryListItem Item in _CopyData.Files)
				{
					if (_CopyData.HasLeft && Item.HasLeft)
					{
						string Source = FileTools.CombinePath(_CopyData.LeftFolderName, Item.LeftFileName);
						string Dest = FileTools.CombinePath(DestLeftFolderName, Item.LeftFileName);

						if (Item.Directory)
						{
							SyncPair.LeftSyncLocation.FileSystem.CopyDirectory(Source, Dest, true);
						}
						else
						{
							SyncPair.LeftSyncLocation.FileSystem.CopyFile(Source, Dest, true);
						}
					}
					if (_CopyData.HasRight && Item.HasRight)
					{
						string Source = FileTools.CombinePath(_CopyData.RightFolderName, Item.RightFileName);
						string Dest = FileTools.CombinePath(DestRightFolderName, Item.RightFileName);

						if (Item.Directory)
						{
							SyncPair.RightSyncLocation.FileSystem.CopyDirectory(Source, Dest, true);
						}
						else
						{
							SyncPair.RightSyncLocation.FileSystem.CopyFile(Source, Dest, true);
						}
					}
				}
			}
			finally
			{
				AppStatus.BusyOff();
				ExplorerChanged();
			}
		}

		/// <summary>
		/// Always asks for the side, since there is no selection to infer it from, then asks for
		/// the name. The left and right names come from the pair's transforms. The clipboard is not
		/// touched.
		/// </summary>
		internal void CreateNewFolder(SyncPair SyncPair, string CombinedFolderName, string LeftFolderName, string RightFolderName)
		{
			SideForm sf = new SideForm();

			sf.Prompt = "Create where:";
			sf.LeftPath = LeftFolderName;
			sf.RightPath = RightFolderName;

			if (sf.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			Side Side = sf.SideSelected;

			NewFolderForm nf = new NewFolderForm();

			if (nf.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			// With no transforms both names equal the typed name.
			string LeftName = TransformDirName(Side.Left, SyncPair.SyncTransforms, nf.FileName);
			string RightName = TransformDirName(Side.Right, SyncPair.SyncTransforms, nf.FileName);

			AppStatus.BusyOn("Creating Folder");

			try
			{
				switch (Side)
				{
					case Side.Both:
						SyncPair.LeftSyncLocation.FileSystem.CreateDirectory(FileTools.CombinePath(LeftFolderName, LeftName));
						SyncPair.RightSyncLocation.FileSystem.CreateDirectory(FileTools.CombinePath(RightFolderName, RightName));
						break;
					case Side.Left:
						SyncPair.LeftSyncLocation.FileSystem.CreateDirectory(FileTools.CombinePath(LeftFolderName, LeftName));
						break;
					case Side.Right:
						SyncPair.RightSyncLocation.FileSystem.CreateDirectory(FileTools.CombinePath(RightFolderName, RightName));
						break;
					default:
						throw new Exception("Internal Error");
				}
			}
			finally
			{
				AppStatus.BusyOff();
				ExplorerChanged();
			}
		}

		/// <summary>
		/// Initialises the pair's archive settings before asking the chosen side's file system for
		/// the archive location of the file; with no archive found it only shows a message.
		/// Otherwise it opens RevisionArchiveForm on that location with the new and open options
		/// off, and wires an undo handler that restores a chosen revision.
		/// </summary>
		internal void ViewArchive(SyncPair SyncPair, bool Left, string FileName)
		{
			GenericFileSystem FileSystem;

			SyncPair.InitFileSystemArchiveSettings();

			if (Left)
			{
				FileSystem = SyncPair.LeftSyncLocation.FileSystem;
			}
			else
			{
				FileSystem = SyncPair.RightSyncLocation.FileSystem;
			}

			string Folder = FileSystem.GetArchiveFileName(FileName);

			if (!FileExists(Folder))
			{
				Prompt.Info("No Archives for " + FileName + "." + Environment.NewLine + Environment.NewLine + "No files have been deleted, or" + Environment.NewLine + Environment.NewLine + "No revisions have been archived in " + Folder + ".");
				return;
			}

			// Busy covers only building the form and is cleared before the dialog opens.
			AppStatus.BusyOn("Opening View Archive Form");

			RevisionArchiveForm ra;

			try
			{
				ra = new RevisionArchiveForm(true);
				ra.NewOption = false;
				ra.OpenArchiveOption = false;

				// ReplacementFileName is set only when the path type of FileName is recognised.
				if (FileTools.GetPathType(FileName) != FileTools.DirPathType.Unknown)
				{
					ra.ReplacementFileName = FileName;
				}
			}
			finally
			{
				AppStatus.BusyOff();
			}
			// The second try disposes the form after the dialog closes, even if ShowDialog throws.
			try
			{			
				// The handler uses the FileSystem and FileName captured from the method. It
				// refuses when the file exists and GetVersionResult on its archive file name
				// returns Success; otherwise it extracts the requested revision and reports
				// success.
				ra.Undo += delegate(object sender, RevisionArchiveFormUndoEventArgs e)
				{
					RevisionArchiveForm f = (RevisionArchiveForm)sender;

					if (FileSystem.FileExists(FileName))
					{
						string DestFileName = FileSystem.GetArchiveFileName(FileName);

						if (ArchiveFileCommon.GetVersionResult(DestFileName) == Result.Success)
						{
							return new RevisionArchiveOperationResult(false, "File has already been restored from archive!");
						}
					}

					FileSystem.ExtractArchive(FileName, e.RevisionNo);
					return new RevisionArchiveOperationResult(true, string.Empty);
				};

				ra.ShowDialog(Folder);
			}
			finally
			{
				ra.Dispose();
			}
		}

		/// <summary>
		/// The ribbon click handlers below do nothing while the application is busy.
		/// </summary>
		private void butExplorerViewArchive_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy)
			{
				return;
			}
			ExplorerForm.ViewArchive();
		}

		private void butHistoryViewArchive_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy)
			{
				return;
			}
			HistoryForm.ViewArchive();
		}

		private void butHistoryUndo_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy)
			{
				return;
			}

			HistoryForm.Undo();
		}

		private void butHistoryArchiveIntegrity_Click(object sender, EventArgs e)
		{
			if (AppStatus.Busy)
			{
				return;
			}

			ArchivesIntegrityCheck();
		}

		/// <summary>
		/// After a confirmation, collects the archive root of both sides of every sync pair into
		/// one CheckArchivesIntegrity run and writes the progress and results to the report form. A
		/// fresh checker is created on each run, so handlers are never attached twice.
		/// </summary>
		private void ArchivesIntegrityCheck()
		{
			if (!Prompt.Confirm("Revision Archives Integrity Report will check the integrity of all the revisions saved in the archives."
				+ "  This means check all the redundancy data is consistent with the data." +
				"  Errors indicate some sort of media damage."
				+ Environment.NewLine + "The check can take a LONG time. Are you sure you want to proceed?"
				+ Environment.NewLine + Environment.NewLine + "Note: The busy cursor may not be shown) - the computer has not crashed."
				+ Environment.NewLine + Environment.NewLine + "Click NO to cancel or YES to proceed."
				))
			{
				return;
			}

			// Reset before the run; ArchivesCheckProgress reads it on every event to pass an abort
			// request on.
			_Aborted = false;

			ReportForm.Clear();
			ShowReport();

			AppStatus.BusyOn("Revision Archives Integrity Check");

			try
			{
				ReportForm.AddText("Revision Archives Integrity Check : " + DateTime.Now.ToString());

				CheckArchivesIntegrity cai = new CheckArchivesIntegrity();

				foreach (SyncPair Pair in Project.SyncPairs)
				{
					// Archive settings are initialised before GetArchivePath is asked, as in
					// ViewArchive.
					Pair.InitFileSystemArchiveSettings();
					cai.RootDirs.Add(Pair.LeftSyncLocation.FileSystem.GetArchivePath(Pair.LeftSyncLocation.FileSystem.RootDirectory));
					cai.RootDirs.Add(Pair.RightSyncLocation.FileSystem.GetArchivePath(Pair.RightSyncLocation.FileSystem.RootDirectory));
				}
				cai.Progress += ArchivesCheckProgress;
				cai.Error += ArchivesCheckError;
				cai.Check();

				// The abort note is followed by the completion time and counts either way.
				if(cai.Aborted)
				{
					ReportForm.AddText(Environment.NewLine + "Aborrted");
				}
				ReportForm.AddText(Environment.NewLine + "Revision Archives Integrity Check Complete : " + DateTime.Now.ToString());
				ReportForm.AddText(Environment.NewLine + "Completed = " + cai.CheckedCnt + Environment.NewLine + "Errors = " + cai.ErrorCnt);
			}
			finally
			{
				AppStatus.BusyOff();
			}
		}

		/// <summary>
		/// Writes each top-level directory (depth 0) to the report as a heading and puts every
		/// checked name in the status bar. Once _Aborted is set, each later event sets e.Abort.
		/// </summary>
		private void ArchivesCheckProgress(object sender, CheckArchivesIntegrityProgressEventArgs e)
		{
			if (e.DirDepth == 0 && e.IsDir)
			{
				ReportForm.AddText(Environment.NewLine + e.FileName);
			}

			AppStatus.SetMessage("Checking " + e.FileName, true);

			if (_Aborted)
			{
				e.Abort = true;
			}
		}
	}
}
