using System;

namespace TORTALIX.General {
	/// <summary>
	/// Simple class to store, handle and load settings. This class does not
	/// inherit from SettingsObject but requires the type T to be supplied 
	/// that derives from SettingsObject
	/// </summary>
	public class SettingsStore<T> : SettingsStoreBase where T : SettingsObjectBase, ISupportsObjectGenericSerializer, new() {
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Location">Where the file is located</param>
		/// <param name="ProductName">Which directory to use for SaveLocation.Company or SaveLocation.User</param>
		/// <param name="ApplicationName">Which sub-directory to use for SaveLocation.Company or SaveLocation.User</param>
		/// <param name="FileName">name of the file</param>
		public SettingsStore(SettingsStoreLocation Location,string ProductName,string ApplicationName,string FileName) : base(Location,ProductName,ApplicationName,FileName) {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Location">Where the file is located</param>
		/// <param name="ProductName">Which directory to use for SaveLocation.Company or SaveLocation.User</param>
		/// <param name="FileName">name of the file</param>
		public SettingsStore(SettingsStoreLocation Location,string ProductName,string FileName) : base(Location,ProductName,FileName) {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Location">Where the file is located</param>
		/// <param name="FileName">name of the file</param>
		public SettingsStore(SettingsStoreLocation Location,string FileName) : base(Location,FileName) {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Location">Where the file is located</param>
		public SettingsStore(SettingsStoreLocation Location) : base(Location) {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public SettingsStore(string FileName) : base(FileName) {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public SettingsStore() {
		}

		/// <summary>
		/// Get/Set the Settings object
		/// </summary>
		public new T Settings {
			// The cast relies on the base store only ever holding a T, which Reset and
			// LoadInternal guarantee by assigning new T().
			get { return (T)base.Settings; }
			set { base.Settings = value; }
		}

		/// <summary>
		/// Saves the settings to the file referenced in FileName. If the file
		/// already exists it will be overwritten. Throws an exception if FileName
		/// has not been specified or if the save fails.
		/// Settings is serialized via the ObjectXmlSerializer.
		/// </summary>
		public override void Save() {

			// A name of only whitespace counts as missing, so a blank path never reaches the
			// directory and file calls below.
			if (FileName == null || FileName.Trim() == string.Empty) {
				throw new Exception("No FileName has been specified");
			}

			// Create a save to temp filename first to make sure the file can be saved and use
			// the temp file name as a backup
			FileTools.CreateDirectory(FileTools.GetFilePath(FileName));
			// The work file sits beside the target, so the final move stays on the same volume and
			// the old file is only deleted once a complete new one exists.
			string WorkFileName = FileTools.FileNameAddSuffix(FileName,"~");
			
			// Delete if it exists already
			FileTools.DeleteFileWithChecks(WorkFileName);

			// First serialize into memory and then save
			System.IO.MemoryStream MemoryStream = new System.IO.MemoryStream();
			// Disposing the serializer finishes the XML before ToArray reads the buffer; reading
			// inside the using block could miss content still held by the serializer.
			using (ObjectXmlSerializer XmlSerializer = new ObjectXmlSerializer(MemoryStream)) {
				Settings.GenericSerialize(XmlSerializer);
			}
			
			// Read out the memory stream so we can use it below
			MemoryStream = new System.IO.MemoryStream(MemoryStream.ToArray());

			// Zip?
			if (Zip) {
				// Compress the file
				System.IO.MemoryStream CompressStream = new System.IO.MemoryStream();
				// Compression runs before encryption, and LoadInternal undoes them in the reverse
				// order; changing either order makes existing files unreadable.
				ZipTools.CreateZipFile(CompressStream,MemoryStream,FileName);

				// Read the stream information back out so we can use it
				MemoryStream = new System.IO.MemoryStream(CompressStream.ToArray());

			}

			// Encrypt?
			if (! string.IsNullOrEmpty(EncryptionPassword)) {
				// Each stage writes to a fresh stream and the result is wrapped again, so the next
				// stage always reads from position zero.
				System.IO.MemoryStream EncryptStream = new System.IO.MemoryStream();
				EncryptFile EncryptFile = new EncryptFile();
				EncryptFile.Password = EncryptionPassword;
				EncryptFile.Create(MemoryStream,EncryptStream);
				MemoryStream = new System.IO.MemoryStream(EncryptStream.ToArray());
			}

			// Copy the memory stream to the file
			using (System.IO.FileStream FileStream = FileTools.NewFileStream(WorkFileName,System.IO.FileMode.Create,System.IO.FileAccess.Write,System.IO.FileShare.Read)) {
				// Rewind, because a stage may leave the stream positioned at its end and the copy
				// would then write nothing.
				MemoryStream.Seek(0,System.IO.SeekOrigin.Begin);
				StreamTools.Copy(MemoryStream,FileStream);
			}

			// If the physical file is zero length then something went wrong
			if (FileTools.GetFileInfo(WorkFileName,true).Size == 0L) {
				// The work file is left in place here and the original is untouched, so a failed
				// save never destroys the last good settings.
				throw new Exception("Failed to save settings - file length zero");
			}

			// Now we've successfully got the file saved, delete the main file and
			// rename the working file to the filename
			FileTools.DeleteFileWithChecks(FileName);
			// Between the delete and the move only the work file holds the settings; a failure
			// here leaves the data under the "~" name.
			FileTools.MoveFile(WorkFileName,FileName);

			// Reset changed
			Settings.Changed = false;
			
			// Create backup
			if (CreateBackup) {
				// The backup is named the same way Load looks for it; keep the two suffixes in
				// step.
				string BackupFileName = FileTools.FileNameAddSuffix(FileName,"_backup");
				// A failed backup copy is ignored because the main save has already succeeded.
				try {
					FileTools.CopyFile(FileName,BackupFileName,true);
				} catch (Exception) {
				}
			}

			// Tell the Settings object that we've done a save in case it needs to do anything (see SupportSaveLoadBase.OnAfterSave)
			Settings.OnAfterSave();
		}

		/// <summary>
		/// Loads the settings from the file referenced in FileName. Throws an 
		/// exception if FileName has not been specified or if the load fails
		/// </summary>
		/// <param name="IgnoreNonExistantFile">If true, then if the file does not exist it will be silently
		/// ignored</param>
		/// <param name="AddToSettings">If true, then current settings will not be deleted before load</param>
		public override void Load(bool IgnoreNonExistantFile,bool AddToSettings) {
			// Cleared first so that a missing or failed load never reports the date of an earlier
			// file.
			LastLoadModifiedDate = null;

			if (FileName == null || FileName.Trim() == string.Empty) {
				throw new Exception("No FileName has been specified");
			}

			// A missing file is checked before the backup fallback, so with IgnoreNonExistantFile
			// false a lone backup is never used.
			if (! FileTools.FileExists(FileName)) {
				if (IgnoreNonExistantFile) {
					return;
				} else {
					throw new Exception("The file does not exist");
				}
			}

			// Try to load - or the backup if it exists
			try {
				LoadInternal(AddToSettings,FileName);
			} catch(Exception) {
				// The backup is only tried when CreateBackup is set, and a failure loading it
				// propagates its own exception instead of the original one.
				if (! CreateBackup) {
					throw;
				}
				string BackupFileName = FileTools.FileNameAddSuffix(FileName,"_backup");
				if (FileTools.FileExists(BackupFileName)) {
					LoadInternal(AddToSettings,BackupFileName);
				} else {
					throw;
				}
			}

			// Reached also after an empty file, so a freshly reset store is reported as unchanged.
			Settings.Changed = false;
		}

		/// <summary>
		/// Perform the actual load
		/// </summary>
		private void LoadInternal(bool AddToSettings,string WorkFileName) {
			// Get info
			FileInfoCache FileInfoCache = FileTools.GetFileInfo(WorkFileName,true);
			// Set before the size check, so even an empty file records its date.
			LastLoadModifiedDate = FileInfoCache.LastWriteTimeLocal;

			// If there's nothing there, just leave
			if (FileInfoCache.Size == 0L) {
				if (! AddToSettings) {
					// An empty file means default settings; with AddToSettings the current values
					// stay as they are.
					Reset();
				}
				return;
			}

			// Load the file into memory because it needs to be processed 
			// after load
			System.IO.MemoryStream MemoryStream = new System.IO.MemoryStream();
			// The whole file is read into memory because decryption and extraction work on
			// complete streams.
			using (System.IO.FileStream FileStream = FileTools.NewFileStream(WorkFileName,System.IO.FileMode.Open,System.IO.FileAccess.Read,System.IO.FileShare.Read)) {
				StreamTools.Copy(FileStream,MemoryStream);
			}
			// Rewind after the copy, otherwise the next stage would start reading at the end.
			MemoryStream.Seek(0,System.IO.SeekOrigin.Begin);

			// Decrypt?
			if (! string.IsNullOrEmpty(EncryptionPassword)) {
				System.IO.MemoryStream EncryptStream = new System.IO.MemoryStream();
				EncryptFile EncryptFile = new EncryptFile();
				EncryptFile.Password = EncryptionPassword;
				EncryptFile.Extract(MemoryStream,EncryptStream);
				MemoryStream = new System.IO.MemoryStream(EncryptStream.ToArray());
			}

			// Decompress?
			if (Zip) {
				System.IO.MemoryStream ExtractedStream = new System.IO.MemoryStream();

				// Extract Zip stream
				ZipTools.ExtractZipFile(MemoryStream,ExtractedStream);

				// Read the stream information back out so we can use it
				MemoryStream = new System.IO.MemoryStream(ExtractedStream.ToArray());
			}

			// Deserialize
			try {
				if (! AddToSettings) {
					// A fresh T is created only when replacing, so AddToSettings merges the file
					// into the current object.
					Settings = new T();
				}
				// Create new Settings object
				Settings.GenericDeSerialize(new ObjectXmlDeSerializer(MemoryStream));
			} catch (Exception EInner) {
				if (! AddToSettings) {
					// A partly filled object is discarded on failure so callers never see
					// half-loaded settings.
					Reset();
				}

				// Tell them what file it came from
				throw new Exception("Failed to load settings from file \"" + WorkFileName + "\"",EInner);
			}
		}

		/// <summary>
		/// Create a new Settings object
		/// </summary>
		/// <param name="Changed">If true, the Changed property will be set to
		/// true after the settings have been reset</param>
		public override void Reset(bool Changed) {
			Settings = new T();
			if (Changed) {
				Settings.Changed = true;
			}
		}
	}
}
