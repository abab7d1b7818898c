/*
 * Stores every revision of one file in a single archive file. The archive holds a text header,
 * then the newest revision's full contents (zipped when that is smaller), then one entry per older
 * revision, each a header followed by a binary patch that turns the next newer revision into that
 * one. Adding a file extracts the current newest contents and makes a patch from the new file back
 * to them. It then writes a new archive made of the new full copy, that patch and the untouched
 * older entries. Revision N is rebuilt by applying the patches for revisions 1..N in order to
 * revision 0. Edits, deletions and purges likewise stream the old archive forward into a temporary
 * archive, which then replaces the original. Most public calls reload the Revisions list from disk
 * first, and the extraction and search routines rebuild that list while they read, so it reflects
 * the last operation performed.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TORTALIX.General
{
	/// <summary>
	/// Holds the settings and the revision list read from the archive; no stream is kept open
	/// between calls, each operation opens and closes the archive file itself.
	/// </summary>
	public class RevisionArchive
	{
		public RevisionArchive()
		{
		}

		public RevisionArchive(string ArchiveFileName)
		{
			_ArchiveFileName = ArchiveFileName;
		}

		/// <summary>
		/// Must be non-empty before any archive operation; CheckArchiveFileName enforces this.
		/// </summary>
		private string _ArchiveFileName = string.Empty;
		public string ArchiveFileName
		{
			get
			{
				return _ArchiveFileName;
			}
			set
			{
				_ArchiveFileName = value;
			}
		}

		/// <summary>
		/// When true, CreateArchive tries to zip the full copy of the newest revision; the patches
		/// for older revisions are always stored and read unzipped.
		/// </summary>
		private bool _ZipContents = true;
		public bool ZipContents
		{
			get
			{
				return _ZipContents;
			}
			set
			{
				_ZipContents = value;
			}
		}

		/// <summary>
		/// Patterns in the form of this default; a file whose source path or stored name matches
		/// them is stored unzipped, and an empty string turns the exclusion off.
		/// </summary>
		private string _ZipExcludePatterns = "*.zip;*.mdb";
		public string ZipExcludePatterns
		{
			get
			{
				return _ZipExcludePatterns;
			}
			set
			{
				_ZipExcludePatterns = value;
			}
		}

		/// <summary>
		/// When false, AddFile writes nothing if the file's modified stamp equals revision 0's
		/// stored stamp, or if its bytes equal revision 0's contents.
		/// </summary>
		private bool _StoreUnchangedFiles = false;
		public bool StoreUnchangedFiles
		{
			get
			{
				return _StoreUnchangedFiles;
			}
			set
			{
				_StoreUnchangedFiles = value;
			}
		}

		/// <summary>
		/// When true, a successful add sets the archive file's last write time to
		/// CheckedModifiedDate.
		/// </summary>
		private bool _DateArchiveSameAsFile = false;
		public bool DateArchiveSameAsFile
		{
			get
			{
				return _DateArchiveSameAsFile;
			}
			set
			{
				_DateArchiveSameAsFile = value;
			}
		}

		/// <summary>
		/// ReadArchive and the extraction and search routines assign a new collection here, so a
		/// reference taken earlier keeps the previous list.
		/// </summary>
		private RevisionArchiveItems _Revisions = new RevisionArchiveItems();
		public RevisionArchiveItems Revisions
		{
			get
			{
				return _Revisions;
			}
		}

		/// <summary>
		/// Does not read the archive; it scans whatever Revisions holds, so ReadArchive must come
		/// first. The scan runs in list order, index 0 being the newest, and returns the index of
		/// the first revision whose Added (or FileModified when UsingModifiedDate) is at or before
		/// TargetDateTime, or -1 if none is. E.g. revisions added at 12:00, 11:00 and 10:00 with a
		/// target of 11:30 give index 1.
		/// </summary>
		public int RevisionAtDateTime(DateTime TargetDateTime, bool UsingModifiedDate = false)
		{
			foreach (RevisionArchiveItem Revision in Revisions)
			{
				if (UsingModifiedDate)
				{
					if (Revision.FileModified <= TargetDateTime)
					{
						return Revision.Index;
					}
				}
				else
				{
					if (Revision.Added <= TargetDateTime)
					{
						return Revision.Index;
					}
				}
			}

			return -1;
		}

		/// <summary>
		/// True only when the last AddFile call had to create a new archive file.
		/// </summary>
		private bool _ArchiveCreated = false;
		public bool ArchiveCreated
		{
			get
			{
				return _ArchiveCreated;
			}
		}

		/// <summary>
		/// Cleared at the start of AddFile, Purge, EditRevisionHeader and the delete routines, and
		/// set only when they rewrote or removed the archive; it stays false when an add is skipped
		/// as unchanged or an edit would change nothing.
		/// </summary>
		private bool _ArchiveUpdated = false;
		public bool ArchiveUpdated
		{
			get
			{
				return _ArchiveUpdated;
			}
		}

		/// <summary>
		/// Index of the revision whose patch failed to read or apply during the last extraction, or
		/// -1 when none failed.
		/// </summary>
		private int _ErrorRevisionNo = -1;
		public int ErrorRevisionNo
		{
			get
			{
				return _ErrorRevisionNo;
			}
		}

		public RevisionArchiveItem ErrorRevision
		{
			get
			{
				// Null while no failure is recorded; otherwise the number is looked up in the
				// current Revisions list, which the failed extraction was rebuilding.
				if (ErrorRevisionNo < 0)
				{
					return null;
				}
				else
				{
					return Revisions[ErrorRevisionNo];
				}
			}
		}

		/// <summary>
		/// Written as the first section of every archive; ReadArchiveHeader accepts any first name
		/// that ends in " Revision Archive".
		/// </summary>
		private const string ArchiveHeaderText = "TORTALIX Revision Archive";
		/// <summary>
		/// Written into new archives, and also the highest archive version this reader accepts.
		/// </summary>
		private const string ArchiveSoftwareVersion = "1.2";
		/// <summary>
		/// Stays null until an archive header has been read.
		/// </summary>
		private string _ArchiveVersion = null;
		public string ArchiveVersion
		{
			get
			{
				return _ArchiveVersion;
			}
		}

		private void CheckArchiveFileName()
		{
			// Null and empty names both fail here, before any file is opened.
			if (ArchiveFileName == null || ArchiveFileName == string.Empty)
			{
				throw new Exception("Please specify an ArchiveFileName");
			}
		}

		/// <summary>
		/// Set by AddFile from the file being added and by CreateArchive from the stamp it records;
		/// DateArchiveSameAsFile copies it onto the archive file.
		/// </summary>
		private DateTime _CheckedModifiedDate = DateTime.MinValue;
		public DateTime CheckedModifiedDate
		{
			get
			{
				return _CheckedModifiedDate;
			}
		}

		/// <summary>
		/// AddFile, EditRevisionHeader and DeleteRevisionRanges all use this one temporary name,
		/// and each deletes it in a finally block after moving it over the archive.
		/// </summary>
		private string TempArchiveFileName()
		{
			return FileTools.FileNameAddSuffix(ArchiveFileName, "~");
		}

		public void AddFile(string FileName, string Description, string StoreFileName, string Custom)
		{
			// The flags and the error number describe only this call, so they are reset before any
			// check can throw.
			this._ArchiveCreated = false;
			this._ArchiveUpdated = false;
			this._ErrorRevisionNo = -1;

			CheckArchiveFileName();

			if (!FileTools.FileExists(FileName))
			{
				throw new Exception("File to add \"" + FileName + "\" does not exist");
			}

			if (FileName.ToLower() == ArchiveFileName.ToLower())
			{
				throw new Exception("You cannot add an archive to its self");
			}

			// Without a store name the revision records the path it was added from, and
			// ExtractFile later uses that as the default output name.
			if (StoreFileName == null || StoreFileName == string.Empty)
			{
				StoreFileName = FileName;
			}

			// Taken once, so every entry written by this call carries the same Added stamp from
			// the start of the call.
			DateTime AddedDate = DateTime.Now;

			// An existing archive is rewritten as new full copy plus patch plus old entries; a
			// missing one is created holding a single revision.
			if (FileTools.FileExists(ArchiveFileName))
			{
				// Reading only the top header is enough to compare revision 0's stored modified
				// stamp with the file's current one; equal stamps end the call with nothing
				// written.
				if (!StoreUnchangedFiles)
				{
					// Read header only (so quicker
					this.ReadArchive(true);

					// Must get modified date with local times - don't use TORTALIXRevisions
					// routines because truncates milliseconds
					this._CheckedModifiedDate = FileTools.GetFileInfo(FileName, true).LastWriteTimeLocal;

					if (FileTools.EqualFileStamp(this.CheckedModifiedDate, Revisions.Top.FileModified, true))
					{
						return;
					}
				}

				// Were dealing with an existing archive file and a new file to go in
				string TempWorkFile = FileTools.MakeTempFile();
				string TempPatchFile = FileTools.MakeTempFile();
				string TempArchiveFileName = this.TempArchiveFileName();

				// The work file receives the current newest contents, the patch file the change
				// back to them, and the temporary archive the rewritten archive; the finally block
				// deletes all three whether the add succeeds or not.
				try
				{
					// Read all the contents extracting the most recent
					// file into the work file.
					using (Stream ExistingArchive = this.OpenExistingArchiveStream())
					{
						// Revision 0 only: this reads the archive header, the top entry header and
						// its contents, leaving the stream at revision 1's header so the final
						// copy picks up every older entry unchanged. It also replaces Revisions
						// with a list holding just the top entry.
						this.ExtractFileFromArchive(ExistingArchive, TempWorkFile, 0, null);
						AppStatus.LongOperationEx();

						// Check the new file to check its different to the original file in
						// the archive
						if (!StoreUnchangedFiles && FileTools.CompareFiles(FileName, TempWorkFile))
						{
							// The bytes are identical despite a different stamp, so nothing is
							// written and ArchiveUpdated stays false.
							return;
						}

						// The CRC is taken before the file is copied and checked again afterwards,
						// so a change while archiving is detected. The patch made next goes from
						// the new file to the old newest contents, because older revisions are
						// rebuilt by patching newer ones.
						uint CheckSum = FileTools.FileCRC32(FileName);

						// Create temporary patch to move from work file to new file
						Patch.Make(FileName, TempWorkFile, TempPatchFile);
						AppStatus.LongOperationEx();

						// Create the new archive file with the new add
						using (Stream NewArchive = this.OpenNewArchiveStream(TempArchiveFileName))
						{
							// Now write the file to be added as a new revision
							this.CreateArchive(NewArchive, FileName, StoreFileName, Description, AddedDate, Custom, 
												string.Empty, CheckSum);

							// This runs after CreateArchive has copied the bytes; a mismatch means
							// the stored copy may not match the CRC in its header, so the add is
							// abandoned and the finally block discards the temporary archive.
							if (!FileTools.FileCheckCRC32(FileName, CheckSum))
							{
								throw new Exception("Failed to add file \"" + FileName + "\" to the archive because " +
													"the file changed part way through adding it.  Please try again.");
							}

							AppStatus.LongOperationEx();
							// The old top header becomes revision 1's header, so its name, dates,
							// description, custom data and symbolic ids carry over, while
							// WriteChange replaces its StoredSize with the patch size.
							this.WriteChange(NewArchive, TempPatchFile, Revisions.Top);
							AppStatus.LongOperationEx();

							// Finally copy the remains of the existing archive file to the end
							StreamTools.Copy(ExistingArchive, NewArchive);
						}
					}

					// CheckedModifiedDate here holds the stamp CreateArchive recorded for the new
					// revision.
					if (DateArchiveSameAsFile)
					{
						FileTools.SetFileLastWriteTime(TempArchiveFileName, CheckedModifiedDate, false);
					}

					// Delete the existing archive file
					FileTools.DeleteFile(ArchiveFileName, true);

					// Move the temporary archive file to be the new main archive
					FileTools.MoveFile(TempArchiveFileName, ArchiveFileName);
				}
				finally
				{
					// Delete the work, patch and destination files
					FileTools.DeleteFile(TempWorkFile, true);
					FileTools.DeleteFile(TempPatchFile, true);
					FileTools.DeleteFile(TempArchiveFileName, true);
				}
			}
			else
			{
				// Set before writing; the new archive holds just the header and one full revision.
				this._ArchiveCreated = true;

				// Create directory of the target file if it doesn't exist
				FileTools.CreateDirectory(FileTools.GetFilePath(ArchiveFileName));

				// File doesn't already exist so just create it
				try
				{
					// Same before-and-after CRC check as for an existing archive.
					uint CheckSum = FileTools.FileCRC32(FileName);

					using (Stream NewArchive = this.OpenNewArchiveStream(ArchiveFileName))
					{
						this.CreateArchive(NewArchive, FileName, StoreFileName, Description, AddedDate, Custom, 
											string.Empty, CheckSum);
					}

					// The throw is caught below, and the catch deletes the half-made archive.
					if (!FileTools.FileCheckCRC32(FileName, CheckSum))
					{
						throw new Exception("Failed to add file \"" + FileName + "\" to the archive because " +
											"the file changed part way through adding it.  Please try again.");
					}

					if (DateArchiveSameAsFile)
					{
						FileTools.SetFileLastWriteTime(ArchiveFileName, CheckedModifiedDate, false);
					}
				}
				catch
				{
					// Any failure removes the new archive, so no partial file is left behind to be
					// read later.
					FileTools.DeleteFile(ArchiveFileName, true);
					throw;
				}
			}

			// Reached only when a revision was actually written.
			this._ArchiveUpdated = true;
		}

		/// <summary>
		/// The shorter overloads pass empty strings, so the stored name defaults to FileName and
		/// Description and Custom are empty.
		/// </summary>
		public void AddFile(string FileName, string Description, string StoreFileName)
		{
			this.AddFile(FileName, Description, StoreFileName, string.Empty);
		}

		public void AddFile(string FileName, string Description)
		{
			this.AddFile(FileName, Description, string.Empty, string.Empty);
		}

		public void AddFile(string FileName)
		{
			this.AddFile(FileName, string.Empty, string.Empty, string.Empty);
		}

		/// <summary>
		/// Rebuilds Revisions from the archive on disk by reading each entry header and seeking
		/// past its StoredSize bytes of contents, so no contents are decoded. With TopHeaderOnly
		/// only revision 0's header is loaded.
		/// </summary>
		public void ReadArchive(bool TopHeaderOnly)
		{
			this._ErrorRevisionNo = -1;
			this.CheckArchiveFileName();
			this._Revisions = new RevisionArchiveItems();

			using (Stream Archive = this.OpenExistingArchiveStream())
			{
				// Read the header
				this.ReadArchiveHeader(Archive, null);

				// Read each file header entry + skip contents
				while (Archive.Position < Archive.Length)
				{
					this.ReadArchiveFileHeader(Archive, null);

					if (TopHeaderOnly)
					{
						return;
					}

					// The skip relies on Revisions.Bottom being the header just appended; its
					// StoredSize is exactly the number of content bytes before the next header.
					Archive.Seek(Revisions.Bottom.StoredSize, SeekOrigin.Current);

					AppStatus.LongOperationEx();
				}
			}
		}

		public void ReadArchive()
		{
			this.ReadArchive(false);
		}

		/// <summary>
		/// Valid numbers run from 0 (newest) to Count - 1 (oldest); with an empty list every number
		/// fails.
		/// </summary>
		private void CheckRevisionNo(int RevisionNo)
		{
			if (RevisionNo < 0 || RevisionNo > Revisions.Count - 1)
			{
				throw new Exception("Revision number is out of range");
			}
		}

		/// <summary>
		/// A non-empty SymbolicRevisionId takes priority and RevisionNo is ignored; an empty
		/// OutputFileName means the revision's stored file name. The archive is read twice: once
		/// fully here to resolve and validate the number, then again from the start while
		/// extracting.
		/// </summary>
		private void ExtractFile(string OutputFileName, int RevisionNo, string SymbolicRevisionId)
		{
			this._ErrorRevisionNo = -1;

			// Read the archive (need to do this here to find the symbolic revision id)
			this.ReadArchive();

			// Check revision no or use symbolic decode
			if (SymbolicRevisionId != string.Empty)
			{
				RevisionNo = this.FindCheckSymbolicRevisionId(SymbolicRevisionId);
			}
			else
			{
				this.CheckRevisionNo(RevisionNo);
			}

			// Open the archive file and extract it
			using (Stream ExistingArchive = this.OpenExistingArchiveStream())
			{
				this.ExtractFileFromArchive(ExistingArchive, OutputFileName, RevisionNo, null);
			}
		}

		/// <summary>
		/// Extracts revision 0, the newest, to its stored file name.
		/// </summary>
		public void ExtractFile()
		{
			this.ExtractFile(string.Empty, 0, string.Empty);
		}

		public void ExtractFile(int RevisionNo)
		{
			this.ExtractFile(string.Empty, RevisionNo, string.Empty);
		}

		/// <summary>
		/// A single string argument is a symbolic revision id, not an output file name; the
		/// revision is written to its stored name.
		/// </summary>
		public void ExtractFile(string SymbolicRevisionId)
		{
			this.ExtractFile(string.Empty, -1, SymbolicRevisionId);
		}

		public void ExtractFile(string OutputFileName, int RevisionNo)
		{
			this.ExtractFile(OutputFileName, RevisionNo, string.Empty);
		}

		public void ExtractFile(string OutputFileName, string SymbolicRevisionId)
		{
			this.ExtractFile(OutputFileName, -1, SymbolicRevisionId);
		}

		/// <summary>
		/// This and the next two methods rewrite one entry header through EditRevisionHeader; a
		/// null argument there leaves that field unchanged.
		/// </summary>
		public void SetRevisionDescription(int RevisionNo, string Description)
		{
			this.EditRevisionHeader(RevisionNo, Description, null, null, null);
		}

		public void SetRevisionCustom(int RevisionNo, string Custom)
		{
			this.EditRevisionHeader(RevisionNo, null, Custom, null, null);
		}

		public void AddSymbolicRevisionId(int RevisionNo, string SymbolicRevisionId)
		{
			this.EditRevisionHeader(RevisionNo, null, null, SymbolicRevisionId, null);
		}

		/// <summary>
		/// Resolves the id to the first revision in list order that carries it and throws if none
		/// does; EditRevisionHeader then rereads the archive before rewriting that header.
		/// </summary>
		public void RemoveSymbolicRevisionId(string SymbolicRevisionId)
		{
			this.ReadArchive();
			int RevisionNo = this.FindCheckSymbolicRevisionId(SymbolicRevisionId);
			this.EditRevisionHeader(RevisionNo, null, null, null, SymbolicRevisionId);
		}

		public delegate void DiffEventHandler(object Sender, RevisionArchiveDiffEventArgs e);

		/// <summary>
		/// Raised by CreateDiff when no diff program is given; the extracted revision files it
		/// names are deleted as soon as the handlers return.
		/// </summary>
		public event DiffEventHandler Diff;

		/// <summary>
		/// Each public overload picks two sides, each either a revision number or a file on disk. A
		/// -1 revision number marks the side given as a file name, and an empty DiffProgram makes
		/// CreateDiff raise the Diff event instead of running a program.
		/// </summary>
		public void CreateDiff(int RevisionNo1, int RevisionNo2, string DiffProgram)
		{
			this.CreateDiff(RevisionNo1, RevisionNo2, string.Empty, string.Empty, DiffProgram,
							string.Empty, string.Empty);
		}

		public void CreateDiff(int RevisionNo1, int RevisionNo2)
		{
			this.CreateDiff(RevisionNo1, RevisionNo2, string.Empty, string.Empty, string.Empty,
							string.Empty, string.Empty);
		}

		public void CreateDiff(int RevisionNo1, int RevisionNo2, string Comment1, string Comment2)
		{
			this.CreateDiff(RevisionNo1, RevisionNo2, string.Empty, string.Empty, string.Empty,
							Comment1, Comment2);
		}

		public void CreateDiff(int RevisionNo1, string FileName2, string DiffProgram)
		{
			this.CreateDiff(RevisionNo1, -1, string.Empty, FileName2, DiffProgram, string.Empty,
							string.Empty);
		}

		public void CreateDiff(int RevisionNo1, string FileName2)
		{
			this.CreateDiff(RevisionNo1, -1, string.Empty, FileName2, string.Empty, string.Empty,
							string.Empty);
		}

		public void CreateDiff(int RevisionNo1, string FileName2, string Comment1, string Comment2)
		{
			this.CreateDiff(RevisionNo1, -1, string.Empty, FileName2, string.Empty, Comment1,
							Comment2);
		}

		public void CreateDiff(string FileName1, int RevisionNo2, string DiffProgram)
		{
			this.CreateDiff(-1, RevisionNo2, FileName1, string.Empty, DiffProgram, string.Empty,
							string.Empty);
		}

		public void CreateDiff(string FileName1, int RevisionNo2)
		{
			this.CreateDiff(-1, RevisionNo2, FileName1, string.Empty, string.Empty, string.Empty,
							string.Empty);
		}

		public void CreateDiff(string FileName1, int RevisionNo2, string Comment1, string Comment2)
		{
			this.CreateDiff(-1, RevisionNo2, FileName1, string.Empty, string.Empty, Comment1,
							Comment2);
		}

		/// <summary>
		/// Revision sides are validated, then extracted into a fresh temporary directory under the
		/// stored name with the revision number added by FileNameAddSuffix, so two revisions of the
		/// same file get different names. File-name sides are used as given.
		/// </summary>
		private void CreateDiff(int RevisionNo1, int RevisionNo2, string FileName1, string FileName2,
								string DiffProgram, string Comment1, string Comment2)
		{
			this.ReadArchive();

			string OriginalFileName1 = null;
			string OriginalFileName2 = null;

			if (RevisionNo1 > -1)
			{
				this.CheckRevisionNo(RevisionNo1);
				OriginalFileName1 = Revisions[RevisionNo1].FileName;
			}

			if (RevisionNo2 > -1)
			{
				this.CheckRevisionNo(RevisionNo2);
				OriginalFileName2 = Revisions[RevisionNo2].FileName;
			}

			string TempDir = FileTools.MakeTempDir(null);

			try
			{
				if (RevisionNo1 > -1)
				{
					FileName1 = TempDir + System.IO.Path.DirectorySeparatorChar +
								FileTools.GetFileName(FileTools.FileNameAddSuffix(OriginalFileName1,
								RevisionNo1.ToString()));

					// ExtractFile rereads the whole archive for each side.
					this.ExtractFile(FileName1, RevisionNo1);
				}

				if (RevisionNo2 > -1)
				{
					FileName2 = TempDir + System.IO.Path.DirectorySeparatorChar +
								FileTools.GetFileName(FileTools.FileNameAddSuffix(OriginalFileName2,
								RevisionNo2.ToString()));
					this.ExtractFile(FileName2, RevisionNo2);
				}

				if (DiffProgram != string.Empty)
				{
					// Both paths are quoted into one argument string, and the Diff event is not
					// raised in this case.
					FileTools.RunProgram(DiffProgram, "\"" + FileName1 + "\" \"" + FileName2 + "\"", null, true, false);
					return;
				}

				this.OnDiff(new RevisionArchiveDiffEventArgs(FileName1, FileName2, Comment1, Comment2));
			}
			finally
			{
				// Runs whether a program was started or the event raised, so extracted revisions
				// exist only for the duration of this call.
				FileTools.DeleteTempDir(TempDir);
			}
		}

		/// <summary>
		/// With no subscribers nothing happens.
		/// </summary>
		protected virtual void OnDiff(RevisionArchiveDiffEventArgs e)
		{
			if (Diff != null)
			{
				this.Diff(this, e);
			}
		}

		/// <summary>
		/// Reads every header, then rebuilds the oldest revision, which applies every stored patch
		/// in order; revision 0's CRC is checked on that path only when the archive holds a single
		/// revision. On success ErrorMessage is empty and true is returned. On failure ErrorMessage
		/// holds the exception message, the result is whatever ExceptionHandler.ExceptionIsAbort
		/// returns for that exception, and ErrorRevisionNo names a failing patch when one was
		/// found.
		/// </summary>
		public bool IntegrityCheck(out string ErrorMessage)
		{
			this._ErrorRevisionNo = -1;

			try
			{
				this.ReadArchive();
			}
			catch (Exception ex)
			{
				ErrorMessage = ex.Message;
				return ExceptionHandler.ExceptionIsAbort(ex);
			}

			string TempFile = FileTools.MakeTempFile();

			try
			{
				// Extract the oldest version which tests every change
				this.ExtractFile(TempFile, Revisions.Bottom.Index);
			}
			catch (Exception ex)
			{
				ErrorMessage = ex.Message;
				return ExceptionHandler.ExceptionIsAbort(ex);
			}
			finally
			{
				// The extracted copy is only there to exercise extraction and is removed in every
				// case.
				FileTools.DeleteFile(TempFile);
			}

			ErrorMessage = string.Empty;
			return true;
		}

		/// <summary>
		/// Sorts a copy of the numbers into ascending order, which DeleteRevisionsSorted requires,
		/// validates each against the freshly read list, then deletes. E.g. {5, 2, 3} becomes [2,
		/// 3, 5]. Duplicates pass validation but make DeleteRevisionsSorted throw.
		/// </summary>
		public void DeleteRevisions(int[] RevisionNos)
		{
			List<int> SortedRevisionNos = new List<int>(RevisionNos);

			SortedRevisionNos.Sort();

			this.ReadArchive();

			foreach (int RevisionNo in SortedRevisionNos)
			{
				this.CheckRevisionNo(RevisionNo);
			}

			this.DeleteRevisionsSorted(SortedRevisionNos.ToArray());
		}

		/// <summary>
		/// Both ends are inclusive and must be valid; a start greater than the end yields an empty
		/// list, which deletes nothing.
		/// </summary>
		public void DeleteRevisionRange(int StartRevision, int EndRevision)
		{
			this.ReadArchive();
			this.CheckRevisionNo(StartRevision);
			this.CheckRevisionNo(EndRevision);
			List<int> Revisions = new List<int>();

			for (int CurrentStartRevision = StartRevision; CurrentStartRevision <= EndRevision;
					CurrentStartRevision++)
			{
				Revisions.Add(CurrentStartRevision);
			}

			this.DeleteRevisionsSorted(Revisions.ToArray());
		}

		public void DeleteRevision(int RevisionNo)
		{
			this.DeleteRevisions(new int[] {RevisionNo});
		}

		/// <summary>
		/// Chooses revisions to remove by one rule, then drops the newest candidates until at least
		/// MinNoRevisions would remain, deletes the rest and returns how many were deleted. When
		/// the matching Preserve flag is set, revisions with a description or with symbolic ids are
		/// never chosen, so fewer may go than the rule asks. OldestDate with MinNoRevisions 0 can
		/// select every revision, and then the archive file itself is deleted.
		/// </summary>
		public int Purge(RevisionArchivePurgeOption Option, object Value, bool PreserveDescriptions,
						 bool PreserveSymbolicRevisionIds, int MinNoRevisions)
		{
			this._ArchiveUpdated = false;
			this.ReadArchive();
			List<int> PurgeList = new List<int>();

			switch (Option)
			{
				case RevisionArchivePurgeOption.MaxItems:
				{
					if (Value == null)
					{
						throw new Exception("Purge max number of items needed");
					}

					// Convert.ToInt32 accepts any convertible Value, such as a string or a long;
					// values that cannot convert throw.
					int MaxItems = Convert.ToInt32(Value);

					if (MaxItems < 1)
					{
						throw new Exception("Purge max items must be > 0");
					}

					// Candidates are collected until the revisions left number MaxItems, e.g. 10
					// revisions with MaxItems 3 stop after 7 candidates. A preserved revision is
					// passed over and the walk moves on to the next one.
					foreach (RevisionArchiveItem Revision in Revisions.GetItemsBackwards())
					{
						if (Revisions.Count - PurgeList.Count <= MaxItems)
						{
							break;
						}

						this.SelectItemForPurging(PurgeList, Revision, PreserveDescriptions,
							PreserveSymbolicRevisionIds);
					}

					// DeleteRevisionsSorted needs ascending order, which the backward walk does
					// not produce.
					PurgeList.Sort();

					break;
				}
				case RevisionArchivePurgeOption.OldestDate:
				{
					if (Value == null)
					{
						throw new Exception("Purge oldest date needed");
					}

					// Every revision added strictly before this date is a candidate, collected in
					// ascending index order.
					DateTime OldestDate = Convert.ToDateTime(Value);

					foreach (RevisionArchiveItem Revision in Revisions)
					{
						if (Revision.Added < OldestDate)
						{
							this.SelectItemForPurging(PurgeList, Revision, PreserveDescriptions,
								PreserveSymbolicRevisionIds);
						}
					}

					break;
				}
				case RevisionArchivePurgeOption.OneRevisionPerHour:
				case RevisionArchivePurgeOption.OneRevisionPerDay:
				case RevisionArchivePurgeOption.OneRevisionPerWeek:
				case RevisionArchivePurgeOption.OneRevisionPerMonth:
				case RevisionArchivePurgeOption.OneRevisionPerYear:
				{
					// StartPeriodDate matters only when Value is given; revisions added after it
					// are then left alone.
					DateTime StartPeriodDate = DateTime.Now;

					if (Value != null)
					{
						StartPeriodDate = Convert.ToDateTime(Value);
					}

					// Revision 0 is never chosen by this rule and seeds the comparison. Walking
					// from newer to older, a revision in the same period as the last kept one
					// becomes a candidate; otherwise it is kept and becomes the new reference.
					// E.g. per hour with revisions at 10:50, 10:20 and 09:40 on one day: 10:20
					// shares the 10 o'clock hour with 10:50 and is chosen, while 09:40 is kept.
					DateTime LastDate = Revisions.Top.Added;
					DateTime NewDate;

					for (int CurrentRevisionNo = 1; CurrentRevisionNo < Revisions.Count; 
							CurrentRevisionNo++)
					{
						RevisionArchiveItem Revision = Revisions[CurrentRevisionNo];

						if (Value == null || Revision.Added <= StartPeriodDate)
						{
							// Compare portions of date to see if date has gone up 1 hour, etc
							NewDate = Revision.Added;

							switch (Option)
							{
								case RevisionArchivePurgeOption.OneRevisionPerHour:
								{
									if (NewDate.Date == LastDate.Date && NewDate.Hour == LastDate.Hour)
									{
										this.SelectItemForPurging(PurgeList, Revision,
											PreserveDescriptions, PreserveSymbolicRevisionIds);
									}
									else
									{
										LastDate = NewDate;
									}

									break;
								}
								case RevisionArchivePurgeOption.OneRevisionPerDay:
								{
									if (NewDate.Date == LastDate.Date)
									{
										this.SelectItemForPurging(PurgeList, Revision,
											PreserveDescriptions, PreserveSymbolicRevisionIds);
									}
									else
									{
										LastDate = NewDate;
									}

									break;
								}
								case RevisionArchivePurgeOption.OneRevisionPerWeek:
								{
									// Week numbers from DateTools.WeekOfYear are compared together
									// with the calendar year.
									if (NewDate.Year == LastDate.Year && DateTools.WeekOfYear(NewDate, false)
											== DateTools.WeekOfYear(LastDate, false))
									{
										this.SelectItemForPurging(PurgeList, Revision,
											PreserveDescriptions,
											PreserveSymbolicRevisionIds);
									}
									else
									{
										LastDate = NewDate;
									}

									break;
								}
								case RevisionArchivePurgeOption.OneRevisionPerMonth:
								{
									if (NewDate.Year == LastDate.Year && NewDate.Month == LastDate.Month)
									{
										this.SelectItemForPurging(PurgeList, Revision,
											PreserveDescriptions, PreserveSymbolicRevisionIds);
									}
									else
									{
										LastDate = NewDate;
									}

									break;
								}
								case RevisionArchivePurgeOption.OneRevisionPerYear:
								{
									if (NewDate.Year == LastDate.Year)
									{
										this.SelectItemForPurging(PurgeList, Revision,
											PreserveDescriptions, PreserveSymbolicRevisionIds);
									}
									else
									{
										LastDate = NewDate;
									}

									break;
								}
							}
						}
					}

					break;
				}
				default:
				{
					throw new Exception("Invalid purge option");
				}
			}

			// Remove first item from purge list if would exceed
			// min no of revisions
			while (PurgeList.Count > 0 && (Revisions.Count - PurgeList.Count) < MinNoRevisions)
			{
				// PurgeList is ascending, so index 0 is the newest candidate, and removing from
				// the front keeps newer revisions. E.g. 5 revisions, candidates [1, 2, 3, 4] and
				// MinNoRevisions 3 leave [3, 4].
				PurgeList.RemoveAt(0);
			}

			// DeleteRevisionsSorted does nothing if PurgeList.Count = 0
			this.DeleteRevisionsSorted(PurgeList.ToArray());
			// The count after trimming, which is the number actually deleted, or 0 when nothing
			// qualified.
			return PurgeList.Count;
		}

		public int Purge(RevisionArchivePurgeOption Option, bool PreserveDescriptions,
						 bool PreserveSymbolicRevisionIds)
		{
			// Defaults are no Value and MinNoRevisions 0; the two shortest overloads also preserve
			// described and tagged revisions.
			return this.Purge(Option, null, PreserveDescriptions, PreserveSymbolicRevisionIds, 0);
		}

		public int Purge(RevisionArchivePurgeOption Option, object Value)
		{
			return this.Purge(Option, Value, true, true, 0);
		}

		public int Purge(RevisionArchivePurgeOption Option)
		{
			return this.Purge(Option, null, true, true, 0);
		}

		/// <summary>
		/// Adds Item.Index unless a preserve rule protects it; a description counts only when it is
		/// not the empty string.
		/// </summary>
		private void SelectItemForPurging(List<int> List, RevisionArchiveItem Item,
										  bool PreserveDescriptions, bool PreserveSymbolicRevisionIds)
		{
			if (PreserveDescriptions && Item.Description != string.Empty)
			{
				return;
			}

			if (PreserveSymbolicRevisionIds && Item.SymbolicRevisionIds.Count > 0)
			{
				return;
			}

			List.Add(Item.Index);
		}

		/// <summary>
		/// Read-only with FileShare.Read, so other readers may open the archive at the same time
		/// but writers cannot.
		/// </summary>
		private Stream OpenExistingArchiveStream()
		{
			return FileTools.NewFileStream(ArchiveFileName, FileMode.Open, FileAccess.Read, FileShare.Read, false, 0);
		}

		/// <summary>
		/// Write access with FileShare.None, so nothing else may open the file while the new
		/// archive is written.
		/// </summary>
		private Stream OpenNewArchiveStream(string NewArchiveFileName)
		{
			return FileTools.NewFileStream(NewArchiveFileName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None, false, 0);
		}

		/// <summary>
		/// Writes the start of a complete archive to Archive: the archive header section, then one
		/// entry header and the full contents of AddFileName as revision 0. The contents are zipped
		/// only when ZipContents is set, neither the source path nor StoreFileName matches
		/// ZipExcludePatterns, the file is not empty, and the zip is neither larger than the file
		/// nor empty; otherwise the raw bytes are copied. Checksum is the caller's CRC of the
		/// source file and is recorded unchanged.
		/// </summary>
		private void CreateArchive(Stream Archive, string AddFileName, string StoreFileName, string Description,
								   DateTime AddedDate, string Custom, string SymbolicRevisionIds,
								   System.UInt32 Checksum)
		{
			FileInfoCache AddFileInfo = FileTools.GetFileInfo(AddFileName, true);
			FileInfoCache ZipFileInfo = null;
			string ZipFileName = string.Empty;

			// Create zipped add file
			try
			{
				if (ZipContents)
				{
					if (ZipExcludePatterns == string.Empty || !FileTools.FilePatternsMatch(
							ZipExcludePatterns, AddFileName))
					{
						if (ZipExcludePatterns == string.Empty || !FileTools.FilePatternsMatch(
								ZipExcludePatterns, StoreFileName))
						{
							if (AddFileInfo.Size > 0)
							{
								ZipFileName = FileTools.MakeTempFile();

								// Zip the file - give it the real file name so zip
								// future extractor knows what to call the file by
								ZipTools.CreateZipFile(ZipFileName, new string[] {AddFileName});

								ZipFileInfo = FileTools.GetFileInfo(ZipFileName, true);

								// An equal size keeps the zip. E.g. a 1000-byte file that zips to
								// 1200 bytes is stored raw with Zip unset.
								if (ZipFileInfo.Size > AddFileInfo.Size || ZipFileInfo.Size == 0)
								{
									// Clear zip file if it doen't give compression or is zero
									FileTools.DeleteFile(ZipFileName, true);
									ZipFileName = string.Empty;
									ZipFileInfo = null;
								}
							}
						}
					}
				}

				AppStatus.LongOperationEx();

				// Write release version etc headers
				ArchiveFormatter.WriteSectionString(Archive, ArchiveHeaderText);
				// The header is written only after zipping has finished, so a zip failure leaves
				// nothing written by this call in the output stream.
				ArchiveFormatter.WriteVariable(Archive, "Version", ArchiveSoftwareVersion);
				ArchiveFormatter.WriteSectionString(Archive, "End");

				FileStream AddFileStream;

				if (ZipFileName != string.Empty)
				{
					AddFileStream = FileTools.NewFileStream(ZipFileName, FileMode.Open,
										FileAccess.Read, FileShare.Read, false, 0);
				}
				else
				{
					AddFileStream = FileTools.NewFileStream(AddFileName, FileMode.Open,
										FileAccess.Read, FileShare.Read, false, 0);
				}

				try
				{
					// Must get modified date with local times - don't use TORTALIXRevisions
					// routines because truncates milliseconds
					if (ZipFileName == string.Empty)
					{
						// For a raw copy the file information is refreshed after the file is
						// opened for copying; for a zipped copy the information read before
						// zipping is kept.
						AddFileInfo = FileTools.GetFileInfo(AddFileName, true);
					}

					// Create the header file information
					RevisionArchiveItem Header = new RevisionArchiveItem();
					Header.FileName = StoreFileName;
					Header.Added = AddedDate;
					Header.Description = Description;
					Header.Custom = Custom;
					Header.SymbolicRevisionIdsAsString = SymbolicRevisionIds;
					Header.CheckSum = Checksum;
					Header.FileCreated = AddFileInfo.CreationTimeLocal;
					Header.FileCreatedUtc = AddFileInfo.CreationTimeUtc;
					Header.FileModified = AddFileInfo.LastWriteTimeLocal;
					Header.FileModifiedUtc = AddFileInfo.LastWriteTimeUtc;
					// Callers read this back through CheckedModifiedDate for
					// DateArchiveSameAsFile.
					this._CheckedModifiedDate = Header.FileModified;

					// Determine the actual stored size of the item either zipped or non-zipped
					if (ZipFileName != string.Empty)
					{
						// StoredSize is the byte count that follows the header in the archive,
						// while FileSize stays the original size; readers use StoredSize to know
						// how much to copy or skip.
						Header.StoredSize = ZipFileInfo.Size;
						Header.Zip = true;
					}
					else
					{
						Header.StoredSize = AddFileInfo.Size;
					}

					Header.FileSize = AddFileInfo.Size;

					this.WriteArchiveFileHeaderItem(Archive, Header);

					// Copies from the start of the freshly opened stream to its end, and that byte
					// count must equal StoredSize for the following entries to be found.
					StreamTools.Copy(AddFileStream, Archive);
				}
				finally
				{
					AddFileStream.Close();
				}
			}
			finally
			{
				if (ZipFileName != string.Empty)
				{
					FileTools.DeleteFile(ZipFileName, true);
				}
			}
		}

		/// <summary>
		/// Appends one older-revision entry: Item's header with StoredSize set to the patch file's
		/// size, then the patch bytes. Item is changed in place, so the caller's object also
		/// reports the patch size afterwards.
		/// </summary>
		private void WriteChange(Stream Archive, string AddFileName, RevisionArchiveItem Item)
		{
			Item.StoredSize = FileTools.GetFileInfo(AddFileName, true).Size;

			// Append changed file header to end of existing file
			this.WriteArchiveFileHeaderItem(Archive, Item);

			using (FileStream AddFile = FileTools.NewFileStream(AddFileName, FileMode.Open,
										FileAccess.Read, FileShare.Read, false, 0))
			{
				StreamTools.Copy(AddFile, Archive);
			}
		}

		/// <summary>
		/// PassThrough is handed on to every read, so a caller that mirrors the archive, as
		/// DeleteRevisionRanges does, receives the header section too.
		/// </summary>
		private void ReadArchiveHeader(Stream Archive, Stream PassThrough)
		{
			// Read version header; e.g. "Revision Archive"
			string Type, Value;

			ArchiveFormatter.ReadVariable(Archive, out Type, out Value, PassThrough);

			// Only the ending is checked, so the text before " Revision Archive" is not validated.
			if (!Type.EndsWith(" Revision Archive"))
			{
				this.InvalidFormat();
			}

			this._ArchiveVersion = string.Empty;

			// Read all other headers
			while (true)
			{
				// Every further variable must be Version or End; any other name is an invalid
				// format.
				ArchiveFormatter.ReadVariable(Archive, out Type, out Value, PassThrough);

				if (Type == "Version")
				{
					this._ArchiveVersion = Value;
				}
				else if (Type == "End")
				{
					break;
				}
				else
				{
					this.InvalidFormat();
				}
			}

			if (this.ArchiveVersion == string.Empty)
			{
				throw new Exception("Missing archive version");
			}

			// Check if we can read the revision archive version - note that this version checking is
			// designed so that all TORTALIX archive reader programs are released with the
			// latest version which will therefore cause older ones to cause a version error before
			// reading badly
			if (AppVersion.CompareVersions(this.ArchiveVersion, RevisionArchive.ArchiveSoftwareVersion) >
				0)
			{
				// Archives newer than ArchiveSoftwareVersion are refused, while older or equal
				// ones are read; e.g. an archive at 1.3 against software 1.2 throws here, and 1.1
				// is accepted.
				throw new Exception("The TORTALIX Archive file version is " + this.ArchiveVersion +
									" but the software archive reader is only version " +
									RevisionArchive.ArchiveSoftwareVersion + ".  Please upgrade your " +
									"software to a newer version.");
			}
		}

		/// <summary>
		/// Appends the header to Revisions, so the n-th header read after a reset sits at position
		/// n, as long as reads start at revision 0.
		/// </summary>
		private void ReadArchiveFileHeader(Stream Archive, Stream PassThrough)
		{
			Revisions.Add(this.ReadArchiveFileHeaderItem(Archive, PassThrough));
		}

		/// <summary>
		/// Mandatory fields are always written; Description, FileCRC, Zip, RevIds and Custom are
		/// written only when set. The reader accepts the fields in any order but requires the
		/// Contents section last, since the StoredSize content bytes follow it immediately.
		/// </summary>
		private void WriteArchiveFileHeaderItem(Stream Archive, RevisionArchiveItem Item)
		{
			// String variables
			ArchiveFormatter.WriteVariable(Archive, "FileName", Item.FileName);
			ArchiveFormatter.WriteVariable(Archive, "Added", DateTools.ToStandardString(Item.Added));

			if (Item.Description != string.Empty)
			{
				ArchiveFormatter.WriteVariable(Archive, "Description", Item.Description);
			}

			ArchiveFormatter.WriteVariable(Archive, "Created",
				DateTools.ToStandardString(Item.FileCreated));

			ArchiveFormatter.WriteVariable(Archive, "CreatedUtc",
				DateTools.ToStandardString(Item.FileCreatedUtc));

			ArchiveFormatter.WriteVariable(Archive, "Modified",
				DateTools.ToStandardString(Item.FileModified));

			ArchiveFormatter.WriteVariable(Archive, "ModifiedUtc",
				DateTools.ToStandardString(Item.FileModifiedUtc));

			ArchiveFormatter.WriteVariable(Archive, "FileSize", Item.FileSize.ToString());
			ArchiveFormatter.WriteVariable(Archive, "StoredSize", Item.StoredSize.ToString());
			ArchiveFormatter.WriteVariable(Archive, "CheckSum", Item.CheckSum.ToString());

			// FileCRC is written only when the header was read from an archive that carried it, so
			// rewritten headers keep it.
			if (Item.OldCheckSum != null)
			{
				ArchiveFormatter.WriteVariable(Archive, "FileCRC", Item.OldCheckSum.Value.ToString());
			}

			if (Item.Zip)
			{
				ArchiveFormatter.WriteVariable(Archive, "Zip", "True");
			}

			if (Item.SymbolicRevisionIds.Count > 0)
			{
				ArchiveFormatter.WriteVariable(Archive, "RevIds", Item.SymbolicRevisionIdsAsString);
			}

			if (Item.Custom != string.Empty)
			{
				ArchiveFormatter.WriteVariable(Archive, "Custom", Item.Custom);
			}

			ArchiveFormatter.WriteSectionString(Archive, "Contents");
		}

		/// <summary>
		/// Reads name and value variables until the Contents marker, leaving the stream at the
		/// first content byte. An unknown name or a missing FileName is rejected.
		/// </summary>
		private RevisionArchiveItem ReadArchiveFileHeaderItem(Stream Archive, Stream PassThrough)
		{
			RevisionArchiveItem Item = new RevisionArchiveItem();

			// Save where the header is so can seek back to it easily if update
			Item.ArchivePosition = Archive.Position;

			while (true)
			{
				string Type, Value;
				ArchiveFormatter.ReadVariable(Archive, out Type, out Value, PassThrough);

				if (Type == "FileName")
				{
					Item.FileName = Value;
				}
				else if (Type == "Added")
				{
					Item.Added = DateTools.FromStandardString(Value);
				}
				else if (Type == "Description")
				{
					Item.Description = Value;
				}
				else if (Type == "Created")
				{
					Item.FileCreated = DateTools.FromStandardString(Value);
				}
				else if (Type == "CreatedUtc")
				{
					Item.FileCreatedUtc = DateTools.FromStandardString(Value);
				}
				else if (Type == "Modified")
				{
					Item.FileModified = DateTools.FromStandardString(Value);
				}
				else if (Type == "ModifiedUtc")
				{
					Item.FileModifiedUtc = DateTools.FromStandardString(Value);
				}
				else if (Type == "FileSize")
				{
					Item.FileSize = Convert.ToInt64(Value);
				}
				else if (Type == "StoredSize")
				{
					Item.StoredSize = Convert.ToInt64(Value);
				}
				else if (Type == "FileCRC")
				{
					// FileCRC is parsed as a signed 32-bit value, CheckSum as an unsigned one.
					Item.OldCheckSum = Convert.ToInt32(Value);
				}
				else if (Type == "CheckSum")
				{
					Item.CheckSum = Convert.ToUInt32(Value);
				}
				else if (Type == "RevIds")
				{
					Item.SymbolicRevisionIdsAsString = Value;
				}
				else if (Type == "Custom")
				{
					Item.Custom = Value;
				}
				else if (Type == "Zip")
				{
					Item.Zip = StrTools.ToBool(Value);
				}
				else if (Type == "Contents")
				{
					break;
				}
				else
				{
					this.InvalidFormat();
				}
			}

			// Must have the file name
			if (Item.FileName == null)
			{
				this.InvalidFormat();
			}

			return Item;
		}

		private void InvalidFormat()
		{
			throw new Exception("Invalid archive file format");
		}

		/// <summary>
		/// Rebuilds revision RevisionNo from a stream at position 0. The top entry's full contents
		/// go into a temp file, patches 1..RevisionNo are applied in order, and the result is
		/// copied to OutputFileName (or the revision's stored name when empty) and stamped with its
		/// stored modified time. Revisions is reset and ends up holding headers 0..RevisionNo only.
		/// The stream is left just after revision RevisionNo's contents, which AddFile and
		/// DeleteRevisionRanges rely on. E.g. RevisionNo 3 reads and applies the patches stored for
		/// revisions 1, 2 and 3.
		/// </summary>
		private void ExtractFileFromArchive(Stream Archive, string OutputFileName, int RevisionNo, Stream PassThrough)
		{
			// Reinit
			this._Revisions = new RevisionArchiveItems();

			// Position 0 is required because the archive header is read from here.
			if (Archive.Position != 0)
			{
				throw new Exception("ExtractFileFromArchive position must be zero");
			}

			// Read the header
			this.ReadArchiveHeader(Archive, PassThrough);

			// Read the most recent file header
			this.ReadArchiveFileHeader(Archive, PassThrough);

			string TempFileName = FileTools.MakeTempFile();

			try
			{
				// Extract the highest revision file into TempFileName
				this.ExtractContents(Archive, TempFileName, Revisions.Top.StoredSize, Revisions.Top.Zip, PassThrough);
				AppStatus.LongOperationEx();

				// Extract and deltas between the highest revision file and the requested revision
				if (RevisionNo > 0)
				{
					// TempFileName is passed by ref: ExtractChangeFromArchive may hand back a
					// different file name holding the result and deletes the other file, so the
					// finally below removes whichever file holds the final result.
					this.ExtractChangeFromArchive(Archive, ref TempFileName, 1, RevisionNo, PassThrough);
				}
				else if (Revisions.Top.OldCheckSum == null && Revisions.Top.CheckSum != 0 && !FileTools.FileCheckCRC32(TempFileName, Revisions.Top.CheckSum))
				{
					// The CRC of the full copy is checked only when revision 0 itself is
					// extracted, its header has no FileCRC and CheckSum is non-zero; older
					// revisions are not CRC-checked here.
					throw new Exception("Extraction failed because checksum does not match");
				}

				if (OutputFileName == string.Empty)
				{
					OutputFileName = Revisions[RevisionNo].FileName;
				}

				// Copy the extracted file to destination file
				try
				{
					FileTools.CopyFile(TempFileName, OutputFileName, true, true);
				}
				catch (Exception ex)
				{
					throw new Exception("Cannot create file \"" + OutputFileName + "\". " + ex.Message);
				}
			}
			finally
			{
				// Delete the temp file
				FileTools.DeleteFile(TempFileName);
			}

			// Make the extracted file's modified date and time the same as the stored revision
			FileTools.SetFileLastWriteTime(OutputFileName, Revisions[RevisionNo].FileModified, false);
		}

		/// <summary>
		/// Copies exactly StoredSize bytes from the current position into OutputFileName, mirroring
		/// them to PassThrough when one is given. Zipped contents go through a temp file and are
		/// unzipped into OutputFileName. A StoredSize of 0 still creates an empty output file. On
		/// failure the partial output is deleted and the error rethrown.
		/// </summary>
		private void ExtractContents(Stream Archive, string OutputFileName, long StoredSize, bool Zipped, Stream PassThrough)
		{
			// Extract archive contents into a file
			string RealOutputFileName;

			if (Zipped)
			{
				RealOutputFileName = FileTools.MakeTempFile();
			}
			else
			{
				RealOutputFileName = OutputFileName;
			}

			try
			{
				// Extract contents into open file
				using (FileStream OutputStream = FileTools.NewFileStream(RealOutputFileName, FileMode.Create,
													  FileAccess.Write, FileShare.None, false, 0))
				{
					// Copy file contents from archive file into the file
					if (StoredSize > 0)
					{
						if (PassThrough == null)
						{
							StreamTools.Copy(Archive, OutputStream, StoredSize);
						}
						else
						{
							StreamTools.Copy(Archive, new Stream[] {OutputStream, PassThrough}, StoredSize);
						}
					}
				}
			}
			catch
			{
				FileTools.DeleteFile(RealOutputFileName, true);
				throw;
			}

			// ExtractZipFile writes the unzipped file to OutputFileName, and the temporary raw zip
			// is deleted either way.
			if (Zipped)
			{
				try
				{
					ZipTools.ExtractZipFile(RealOutputFileName, OutputFileName, null);
				}
				catch
				{
					FileTools.DeleteFile(OutputFileName, true);
					throw;
				}
				finally
				{
					FileTools.DeleteFile(RealOutputFileName, true);
				}
			}
		}

		/// <summary>
		/// Applies the stored patches for revisions CurrentRevisionNo..ChangeRevisionNo inclusive,
		/// reading each header and patch in sequence. The stream must sit at CurrentRevisionNo's
		/// header, WorkFileName must hold revision CurrentRevisionNo - 1, and Revisions must
		/// already hold headers 0..CurrentRevisionNo - 1, because each new header is looked up by
		/// its revision number. When CurrentRevisionNo exceeds ChangeRevisionNo nothing is read.
		/// </summary>
		private void ExtractChangeFromArchive(Stream Archive, ref string WorkFileName, int CurrentRevisionNo,
											  int ChangeRevisionNo, Stream PassThrough)
		{
			string TempPatchFile = FileTools.MakeTempFile();
			string TempDestinationFile = FileTools.MakeTempFile();

			// Get the most recent change file
			try
			{
				for (int RevisionNo = CurrentRevisionNo; RevisionNo <= ChangeRevisionNo; RevisionNo++)
				{
					try
					{
						this.ReadArchiveFileHeader(Archive, PassThrough);
						this.ExtractContents(Archive, TempPatchFile, Revisions[RevisionNo].StoredSize, false, PassThrough);
						// The patch turns the next newer revision into this one; the result goes
						// to the destination file, not over the work file.
						Patch.Apply(WorkFileName, TempPatchFile, TempDestinationFile);

						// After we've finished applying the patch change the source
						// file to be the destination file
						string TempFileName = WorkFileName;
						// The two names swap after every patch, so WorkFileName comes back naming
						// whichever file holds the result, which may not be the file passed in.
						// The other file is deleted in the finally block.
						WorkFileName = TempDestinationFile;
						TempDestinationFile = TempFileName;

						AppStatus.LongOperationEx();
					}
					catch
					{
						// Records which revision failed, for ErrorRevisionNo, before the exception
						// continues to the caller.
						this._ErrorRevisionNo = RevisionNo;
						throw;
					}
				}
			}
			finally
			{
				FileTools.DeleteFile(TempPatchFile, true);
				FileTools.DeleteFile(TempDestinationFile, true);
			}
		}

		/// <summary>
		/// Copies bytes unchanged from the current position up to the start of revision
		/// UpToRevisionNo's header, using positions that a full ReadArchive of the same file
		/// recorded in ExistingRevisions. E.g. position 500 and a header at 1200 copy 700 bytes. It
		/// only moves forward: a target behind the current position throws.
		/// </summary>
		private void CopyUpToRevision(Stream ExistingArchive, RevisionArchiveItems ExistingRevisions,
									  Stream NewArchive, int UpToRevisionNo)
		{
			long BytesToCopy = ExistingRevisions[UpToRevisionNo].ArchivePosition - ExistingArchive.Position;

			if (BytesToCopy == 0)
			{
				return; // Already there
			}

			if (BytesToCopy < 0)
			{
				throw new Exception("CopyUpToRevision failed because already read past this position");
			}

			StreamTools.Copy(ExistingArchive, NewArchive, BytesToCopy);
		}

		/// <summary>
		/// Like CopyUpToRevision but seeks forward without copying, using the positions in the
		/// current Revisions list.
		/// </summary>
		private void MoveToRevision(Stream Archive, int RevisionNo)
		{
			long BytesToMove = Revisions[RevisionNo].ArchivePosition - Archive.Position;

			if (BytesToMove == 0)
			{
				return; // Already there
			}

			if (BytesToMove < 0)
			{
				throw new Exception("MoveToRevision failed because already read past this position");
			}

			Archive.Seek(BytesToMove, SeekOrigin.Current);
		}

		/// <summary>
		/// Throws when no revision carries the id; otherwise returns the index of the first one in
		/// list order, which is the newest.
		/// </summary>
		private int FindCheckSymbolicRevisionId(string SymbolicRevisionId)
		{
			int RevisionNo = this.FindSymbolicRevisionId(SymbolicRevisionId);

			if (RevisionNo < 0)
			{
				throw new Exception("Symbolic revision id \"" + SymbolicRevisionId + "\" cannot be found");
			}

			return RevisionNo;
		}

		private int FindSymbolicRevisionId(string SymbolicRevisionId)
		{
			foreach (RevisionArchiveItem Revision in Revisions)
			{
				if (Revision.SymbolicRevisionIds.Contains(SymbolicRevisionId))
				{
					return Revision.Index;
				}
			}

			return -1;
		}

		/// <summary>
		/// Rewrites one revision's header with a new Description, Custom value or symbolic ids
		/// while copying every content byte unchanged; null arguments leave fields as they are. If
		/// nothing would change, it returns without touching the file. Adding a symbolic id already
		/// held by another revision moves it: that revision's header is rewritten without the id,
		/// before or after the target depending on which comes first in the file, because the copy
		/// only moves forward.
		/// </summary>
		private void EditRevisionHeader(int RevisionNo, string Description, string Custom,
										string AddSymbolicRevisionId,
										string RemoveSymbolicRevisionId)
		{
			this._ErrorRevisionNo = -1;
			this._ArchiveUpdated = false;
			this.ReadArchive();
			this.CheckRevisionNo(RevisionNo);

			bool Changed = false;

			if (Description != null && Description != Revisions[RevisionNo].Description)
			{
				Changed = true;
			}

			if (Custom != null && Custom != Revisions[RevisionNo].Custom)
			{
				Changed = true;
			}

			if (AddSymbolicRevisionId != null && !Revisions[RevisionNo].SymbolicRevisionIds.Contains(AddSymbolicRevisionId))
			{
				Changed = true;
			}

			if (RemoveSymbolicRevisionId != null && Revisions[RevisionNo].SymbolicRevisionIds.Contains(RemoveSymbolicRevisionId))
			{
				Changed = true;
			}

			// ArchiveUpdated stays false when the values already match.
			if (!Changed)
			{
				return;
			}

			int ChangeRevisionNo = -1;

			// If adding a revision id, see if it already exists on another
			// revision and if so grab its revision no so we can remove it
			// before adding it
			if (AddSymbolicRevisionId != null)
			{
				ChangeRevisionNo = this.FindSymbolicRevisionId(AddSymbolicRevisionId);
			}

			string TempArchiveFileName = this.TempArchiveFileName();

			try
			{
				RevisionArchiveItem Header;

				// Create the new archive file
				using (Stream ExistingArchive = this.OpenExistingArchiveStream())
				{
					using (Stream NewArchive = this.OpenNewArchiveStream(TempArchiveFileName))
					{
						// Move forward in the archive to the first revision to change if its
						// before the target revision
						if (ChangeRevisionNo > -1 && ChangeRevisionNo < RevisionNo)
						{
							// Each header is rewritten by reading it from the existing stream and
							// writing a new one; the contents after it are copied by the next
							// CopyUpToRevision or the final copy, so a header may change length
							// without affecting them.
							this.CopyUpToRevision(ExistingArchive, this.Revisions, NewArchive, ChangeRevisionNo);

							Header = this.ReadArchiveFileHeaderItem(ExistingArchive, null);
							Header.SymbolicRevisionIds.Remove(AddSymbolicRevisionId);
							this.WriteArchiveFileHeaderItem(NewArchive, Header);
						}

						// Copy existing file to the revision required to make changes
						this.CopyUpToRevision(ExistingArchive, this.Revisions, NewArchive, RevisionNo);

						// Add new header containing new symbolic revision id
						Header = this.ReadArchiveFileHeaderItem(ExistingArchive, null);

						if (Description != null)
						{
							Header.Description = Description;
						}

						if (Custom != null)
						{
							Header.Custom = Custom;
						}

						if (AddSymbolicRevisionId != null)
						{
							Header.SymbolicRevisionIds.Add(AddSymbolicRevisionId);
						}

						if (RemoveSymbolicRevisionId != null)
						{
							Header.SymbolicRevisionIds.Remove(RemoveSymbolicRevisionId);
						}

						this.WriteArchiveFileHeaderItem(NewArchive, Header);

						// Move forward in the archive to the revision to change if its
						// after the target revision
						if (ChangeRevisionNo > -1 && ChangeRevisionNo > RevisionNo)
						{
							this.CopyUpToRevision(ExistingArchive, this.Revisions, NewArchive, ChangeRevisionNo);

							Header = this.ReadArchiveFileHeaderItem(ExistingArchive, null);
							Header.SymbolicRevisionIds.Remove(AddSymbolicRevisionId);
							this.WriteArchiveFileHeaderItem(NewArchive, Header);
						}

						// Finally copy the remains of the existing archive file to the end
						StreamTools.Copy(ExistingArchive, NewArchive);
					}
				}

				// Delete the existing archive file
				FileTools.DeleteFile(ArchiveFileName, true);

				// Move the temporary archive file to be the new main archive
				FileTools.MoveFile(TempArchiveFileName, ArchiveFileName);
			}
			finally
			{
				// Make sure delete the temp file even if error as might copy before deleting
				FileTools.DeleteFile(TempArchiveFileName, true);
			}

			this._ArchiveUpdated = true;
		}

		/// <summary>
		/// Groups the ascending numbers into runs of consecutive revisions for DeleteRevisionRanges
		/// to remove in one pass. E.g. [1, 2, 3, 6, 8] gives 1–3, 6–6 and 8–8. LastRevisionNo
		/// starts at -2 so that revision 0 opens a new run.
		/// </summary>
		private void DeleteRevisionsSorted(int[] RevisionNos)
		{
			this._ArchiveUpdated = false;

			// Assumes RevisionNos is sorted into ascending order with no duplicates

			if (RevisionNos.Length == 0)
			{
				return;
			}

			// Build list of revision ranges
			List<RevisionRange> Ranges = new List<RevisionRange>();
			int LastRevisionNo = -2;
			RevisionRange Range = null;

			foreach (int ThisRevisionNo in RevisionNos)
			{
				// After sorting, a repeated number is always next to its twin, so this one check
				// catches every duplicate.
				if (ThisRevisionNo == LastRevisionNo)
				{
					throw new Exception("Duplicate revision numbers");
				}

				if (ThisRevisionNo > LastRevisionNo + 1)
				{
					if (Range != null)
					{
						Range.EndRevisionNo = LastRevisionNo;
						Ranges.Add(Range);
					}

					Range = new RevisionRange();
					Range.StartRevisionNo = ThisRevisionNo;
				}

				LastRevisionNo = ThisRevisionNo;
			}

			if (Range != null)
			{
				Range.EndRevisionNo = LastRevisionNo;
				Ranges.Add(Range);
			}

			// Shortcut this for effeciency
			if (RevisionNos.Length == Revisions.Count)
			{
				// Comparing counts is valid because callers check that every number is in range
				// and duplicates were rejected above.
				FileTools.DeleteFile(ArchiveFileName, true);
				this._ArchiveUpdated = true;
				return;
			}

			this.DeleteRevisionRanges(Ranges.ToArray());
		}

		/// <summary>
		/// Inclusive bounds of one run of revisions to delete.
		/// </summary>
		private class RevisionRange
		{
			public int StartRevisionNo;
			public int EndRevisionNo;
		}

		/// <summary>
		/// Builds a new archive in one forward pass. Kept entries before and between runs are
		/// mirrored unchanged from the reads via PassThrough. Each run is replaced by one patch
		/// from the kept revision before it to the kept revision after it, written under the later
		/// revision's header. If the first run starts at revision 0, the first kept revision is
		/// rebuilt in full and written as the new revision 0. Entries after the last run are copied
		/// as they are, because their patches still start from a kept revision.
		/// </summary>
		private void DeleteRevisionRanges(RevisionRange[] Ranges)
		{
			this._ArchiveUpdated = false;

			if (Ranges.Length == 0)
			{
				return;
			}

			string NewArchiveFileName = this.TempArchiveFileName();

			try
			{
				using (Stream ExistingArchive = this.OpenExistingArchiveStream())
				{
					using (Stream NewArchive = this.OpenNewArchiveStream(NewArchiveFileName))
					{
						int MostRecentRevisionNo = 0;
						int LastRevisionNo = -1;
						// The full list from the caller's ReadArchive; the extraction calls below
						// replace this.Revisions, but the positions, names and dates needed here
						// must come from the complete list.
						RevisionArchiveItems Revisions = this.Revisions;
						string WorkFile1 = FileTools.MakeTempFile();
						string WorkFile2 = FileTools.MakeTempFile();
						string PatchFile = FileTools.MakeTempFile();

						try
						{
							int RangeStart = 0;

							// If the first one is also revision 0 then can copy on from there
							// otherwise start with revision 0
							if (Ranges[0].StartRevisionNo == 0)
							{
								// Get start position of next file as this is most recent version
								MostRecentRevisionNo = Ranges[0].EndRevisionNo + 1;
								// Extracting the first kept revision leaves the stream just after
								// its entry, so the next header to read is MostRecentRevisionNo +
								// 1.
								this.ExtractFileFromArchive(ExistingArchive, WorkFile1, MostRecentRevisionNo, null);

								// Last revision no we know exists is current + 1 as thats where
								// the archive is now
								LastRevisionNo = MostRecentRevisionNo + 1;

								// Write new archive header containing the revision
								this.CreateArchive(NewArchive, WorkFile1, Revisions[MostRecentRevisionNo].FileName,
									Revisions[MostRecentRevisionNo].Description,
									Revisions[MostRecentRevisionNo].Added,
									Revisions[MostRecentRevisionNo].Custom,
									Revisions[MostRecentRevisionNo].SymbolicRevisionIdsAsString,
									Revisions[MostRecentRevisionNo].CheckSum);

								// The new full copy has already handled run 0, so the loop starts
								// at the next run.
								RangeStart = 1;
							}
							else
							{
								// The mirror stream receives the header and every entry up to the
								// kept revision before the first run while WorkFile1 is rebuilt to
								// that revision; LastRevisionNo stays -1 because the first loop
								// pass does not use it.
								this.ExtractFileFromArchive(ExistingArchive, WorkFile1, Ranges[0].StartRevisionNo - 1, NewArchive);
							}

							for (int RangeNo = RangeStart; RangeNo < Ranges.Length; RangeNo++)
							{
								// If last revision being deleted is head revision then nothing to copy
								if (Ranges[RangeNo].EndRevisionNo >= (Revisions.Count - 1))
								{
									// A run that reaches the oldest revision needs no bridging
									// patch: only the kept entries before it are copied, and the
									// loop ends.
									this.CopyUpToRevision(ExistingArchive, Revisions, NewArchive, Ranges[RangeNo].StartRevisionNo);
									break;
								}

								if (RangeNo > 0)
								{
									if (Ranges[RangeNo].StartRevisionNo < LastRevisionNo)
									{
										this.CopyUpToRevision(ExistingArchive, Revisions, NewArchive, Ranges[RangeNo].StartRevisionNo - 1);
									}

									// Between runs, the kept entries are mirrored into the new
									// archive while WorkFile1 is brought forward to the revision
									// just before this run.
									this.ExtractChangeFromArchive(ExistingArchive, ref WorkFile1, LastRevisionNo, Ranges[RangeNo].StartRevisionNo - 1, NewArchive);
								}

								LastRevisionNo = Ranges[RangeNo].StartRevisionNo;
								MostRecentRevisionNo = Ranges[RangeNo].EndRevisionNo + 1;

								// Copy the revision upto the first revision to delete
								FileTools.CopyFile(WorkFile1, WorkFile2, true);
								// WorkFile2 is advanced through the deleted revisions to the first
								// kept revision after the run, without mirroring, so the deleted
								// entries are dropped. E.g. run 3–5 applies the patches for 3, 4,
								// 5 and 6 to revision 2's copy, giving revision 6.
								this.ExtractChangeFromArchive(ExistingArchive, ref WorkFile2, LastRevisionNo,
									MostRecentRevisionNo, null);

								// The next header in the stream is now the one after that first
								// kept revision.
								LastRevisionNo = MostRecentRevisionNo + 1;

								// Create a patch to get from the work1 to work2
								Patch.Make(WorkFile1, WorkFile2, PatchFile);

								// Now write change containing the difference
								this.WriteChange(NewArchive, PatchFile, Revisions[MostRecentRevisionNo]);

								// Move work2 to work1 as we're starting from here next time
								string TempFileName = WorkFile1;
								// After the swap WorkFile1 holds the kept revision just written,
								// which is the starting point for the next run.
								WorkFile1 = WorkFile2;
								WorkFile2 = TempFileName;

								// Skip the change we're deleting by increasing the revision
								MostRecentRevisionNo++;
								AppStatus.LongOperationEx();
							}

							// Entries after the last run are copied unchanged; when the last run
							// reached the oldest revision, nothing remains to copy.
							if (Ranges[Ranges.Length - 1].EndRevisionNo < (Revisions.Count - 1))
							{
								StreamTools.Copy(ExistingArchive, NewArchive);
							}
						}
						finally
						{
							FileTools.DeleteFile(WorkFile1, true);
							FileTools.DeleteFile(WorkFile2, true);
							FileTools.DeleteFile(PatchFile, true);
						}
					}
				}

				FileTools.DeleteFile(ArchiveFileName, true);
				FileTools.MoveFile(NewArchiveFileName, ArchiveFileName);
			}
			finally
			{
				FileTools.DeleteFile(NewArchiveFileName, true);
			}

			this._ArchiveUpdated = true;
		}
		
		/// <summary>
		/// Walks the revisions from newest to oldest, rebuilding each in turn, and searches only
		/// the changed lines between each neighbouring pair, using DiffFiles with RTF, Word, Excel
		/// and PDF files converted to text. A match in the pair (N - 1, N) is recorded on revision
		/// N - 1, so the oldest revision never gets a flag, and pairs detected as binary are
		/// skipped. Returns whether any pair matched.
		/// </summary>
		public bool SearchDiffChanges(string SearchText, bool IgnoreCase = true, bool UseRegularExpressions = false)
		{
			this.ReadArchive();

			if (Revisions.Count < 2)
			{
				return false;
			}

			if (IgnoreCase)
			{
				// The search text is lower-cased once here, and IgnoreCase is still passed on to
				// each search.
				SearchText = SearchText.ToLower();
			}

			// Taken before the list is reset below, because the loop bound must come from the full
			// read.
			int RevisionsCount = Revisions.Count;
			string TempSrcFileName = null;
			string TempDestFileName = null;
			bool Result = false;

			using (Stream Archive = this.OpenExistingArchiveStream())
			{
				try
				{
					TempSrcFileName = FileTools.MakeTempFile();
					TempDestFileName = FileTools.MakeTempFile();

					// Reinit
					this._Revisions = new RevisionArchiveItems();

					this.ReadArchiveHeader(Archive, null);
					this.ReadArchiveFileHeader(Archive, null);

					this.ExtractContents(Archive, TempSrcFileName, Revisions.Top.StoredSize, Revisions.Top.Zip,
						null);
					AppStatus.LongOperationEx();
					// Both files start as revision 0; the loop then keeps TempSrcFileName at
					// revision N - 1 and patches TempDestFileName to revision N.
					FileTools.CopyFile(TempSrcFileName, TempDestFileName, true);

					for (int RevisionNo = 1; RevisionNo < RevisionsCount; RevisionNo++)
					{
						this.ExtractChangeFromArchive(Archive, ref TempDestFileName, RevisionNo,
							RevisionNo, null);

						DiffFiles DiffFiles = new DiffFiles();
						DiffFiles.ConvertRtfFilesToText = true;
						DiffFiles.ConvertWordFilesToText = true;
						DiffFiles.ConvertExcelFilesToText = true;
						DiffFiles.ConvertPdfFilesToText = true;

						if (!DiffFiles.FilesAutoDetectedAsBinary(TempSrcFileName, TempDestFileName,
								DiffFiles.FileType.AutoDetect,
								DiffFiles.FileType.AutoDetect))
						{
							DiffResult Diff = DiffFiles.CompareFiles(TempSrcFileName, TempDestFileName, 0, 0);
							Revisions[RevisionNo - 1].SearchMatch =
								Diff.Diff1(DiffType.ChangesOnlySingleSide).Search(SearchText,
								IgnoreCase, UseRegularExpressions) ||
								Diff.Diff2(DiffType.ChangesOnlySingleSide).Search(SearchText,
								IgnoreCase, UseRegularExpressions);

							if (Revisions[RevisionNo - 1].SearchMatch)
							{
								Result = true;
							}
						}

						// Move the destination file back to source file
						FileTools.CopyFile(TempDestFileName, TempSrcFileName, true);

						// After the copy both files hold revision N, so the swap only changes
						// which name is patched next.
						string TempFileName = TempSrcFileName;
						TempSrcFileName = TempDestFileName;
						TempDestFileName = TempFileName;
					}
				}
				finally
				{
					if (TempSrcFileName != null)
					{
						FileTools.DeleteFile(TempSrcFileName, true);
					}

					if (TempDestFileName != null)
					{
						FileTools.DeleteFile(TempDestFileName, true);
					}
				}

				return Result;
			}
		}

		/// <summary>
		/// Rebuilds every revision from newest to oldest and searches each full text, setting
		/// SearchMatch on every revision and returning whether any revision matched. The search
		/// text is lower-cased up front when IgnoreCase is set.
		/// </summary>
		public bool SearchRevisions(string SearchText, bool IgnoreCase, bool UseRegularExpressions)
		{
			this.ReadArchive();

			if (IgnoreCase)
			{
				SearchText = SearchText.ToLower();
			}

			int RevisionsCount = Revisions.Count;
			bool ResultMatch = false;

			using (Stream Archive = this.OpenExistingArchiveStream())
			{
				// ExtractContents creates or overwrites this file with FileMode.Create; after each
				// patch WorkFileName may name a different file, and the finally deletes whichever
				// one holds the last result.
				string WorkFileName = FileTools.MakeTempFileName();
				
				try
				{
					// Reinit
					this._Revisions = new RevisionArchiveItems();

					this.ReadArchiveHeader(Archive, null);
					this.ReadArchiveFileHeader(Archive, null);
					this.ExtractContents(Archive, WorkFileName, Revisions.Top.StoredSize,
						Revisions.Top.Zip, null);
					AppStatus.LongOperationEx();

					bool Match;

					// Revision 0 is searched directly from the full stored copy, before any patch
					// is applied.
					Revisions[0].SearchMatch = Match = FileTools.Search(WorkFileName,
						SearchText, IgnoreCase, UseRegularExpressions) > -1;

					ResultMatch = Match;

					for (int RevisionNo = 1; RevisionNo < RevisionsCount; RevisionNo++)
					{
						this.ExtractChangeFromArchive(Archive, ref WorkFileName, RevisionNo,
							RevisionNo, null);

						Revisions[RevisionNo].SearchMatch = FileTools.Search(WorkFileName,
							SearchText, IgnoreCase, UseRegularExpressions) > -1;

						if (Revisions[RevisionNo].SearchMatch)
						{
							ResultMatch = true;
						}

						AppStatus.LongOperationEx();
					}
				}
				finally
				{
					FileTools.DeleteFile(WorkFileName, true);
				}

				return ResultMatch;
			}
		}
	}
}
