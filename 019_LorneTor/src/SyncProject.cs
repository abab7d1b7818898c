/*
 * Holds the settings of one sync project, builds SMTP report emails from them, opens its
 * file-system snapshot database and writes itself to and reads itself from the generic
 * serializer's name/value sections. Each setter returns early on an unchanged value and otherwise
 * calls NotifyChanged, so the base Changed flag records real edits only. Passwords are stored
 * encrypted with the project Id as key, so Id must be known before they are decoded.
 * FileSystemSnapshotOpen may first run an external converter on a newer .ajcss file, then opens
 * the database and adds a snapshot for each sync pair side it lacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Xml.Serialization;
using TORTALIX.General;

namespace LorneTor
{
	// Sync project
	public class SyncProject : SettingsObjectBase, ISupportsObjectGenericSerializer
	{
		/// <summary>
		/// A fresh random Id per new project; it is also the encryption key for both passwords, so
		/// changing it makes previously saved passwords unreadable.
		/// </summary>
		private Guid _Id = Guid.NewGuid();
		private string _SoftwareVersion = null;
		private string _Title = "New project";
		private bool _CreatePlanOnOpen = false;
		private bool _NoSync = false;
		private string _Password = null;
		private bool _AllowSyncNow = false;
		private bool _SyncNowAskDelete = true;
		private bool _SyncNowConfirmOlder = true;
		private bool _SyncNowStopAttention = true;
		private bool _EmailReports = false;
		private bool _EmailReportsErrors = false;
		private bool _EmailFullReport = true;
		private string _EmailSMTPServer = string.Empty;
		private int _EmailPort = 25;
		private bool _EmailLogon = false;
		private string _EmailUser = string.Empty;
		private string _EmailPassword = string.Empty;
		private bool _EmailSSL = false;
		private string _EmailFromAddress = string.Empty;
		private string _EmailFromName = string.Empty;
		/// <summary>
		/// An empty array, not null, so the recipient loops in MakeEmailClient and GenericSerialize
		/// run zero times for a project with no recipients.
		/// </summary>
		private string[] _EmailRecipients = new string[0];

		private bool _ArchivingOn = false;
		private string _ArchiveBaseDir = string.Empty;
		private SyncPairs _SyncPairs;
		private FileSystemSnapshot _FileSystemSnapshot = null;
	
		/// <summary>
		/// Kept, edited and serialized here; nothing in this class limits the history by it.
		/// </summary>
		private int _MaxHistoryRuns = 5;
		private SyncHistory _History = new SyncHistory();
		private SyncProjectVolatile _VolatileInfo;

		/// <summary>
		/// SyncPairs gets this project as owner and the VolatileInfo setter links back to it.
		/// Changed is cleared last because SetSoftwareVersion goes through the SoftwareVersion
		/// setter, which calls NotifyChanged when the version differs from null; without the reset
		/// a brand-new project would look modified.
		/// </summary>
		public SyncProject()
		{
			_SyncPairs = new SyncPairs(this);
			VolatileInfo = new SyncProjectVolatile();
			SetSoftwareVersion();
			base.Changed = false;
		}

		/// <summary>
		/// Stamps the running application version before every save, so a saved project records the
		/// version that last wrote it.
		/// </summary>
		protected override void OnBeforeSave()
		{
			base.OnBeforeSave();
			SetSoftwareVersion();
		}

		private void SetSoftwareVersion()
		{
			this.SoftwareVersion = SystemInfo.ApplicationVersion;
		}

		public string SoftwareVersion
		{
			get
			{
				return _SoftwareVersion;
			}
			set
			{
				if (_SoftwareVersion == value) return;
				_SoftwareVersion = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Unlike the other setters, this one has no equality check and does not call
		/// NotifyChanged.
		/// </summary>
		public Guid Id
		{
			get
			{
				return _Id;
			}
			set
			{
				_Id = value;
			}
		}

		public string Title
		{
			get
			{
				return _Title;
			}
			set
			{
				if (_Title == value) return;
				_Title = value;
				NotifyChanged();
			}
		}
		public bool CreatePlanOnOpen
		{
			get
			{
				return _CreatePlanOnOpen;
			}
			set
			{
				if (_CreatePlanOnOpen == value) return;
				_CreatePlanOnOpen = value;
				NotifyChanged();
			}
		}

		public bool NoSync
		{
			get
			{
				return _NoSync;
			}
			set
			{
				if (_NoSync == value) return;
				_NoSync = value;
				NotifyChanged();
			}
		}

		public string Password
		{
			get
			{
				return _Password;
			}
			set
			{
				if (_Password == value) return;
				_Password = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// True for any non-null, non-empty Password; null and "" both count as not encrypted.
		/// </summary>
		public bool Encrypted
		{
			get
			{
				return !string.IsNullOrEmpty(this.Password);
			}
		}

		public bool AllowSyncNow
		{
			get
			{
				return _AllowSyncNow;
			}
			set
			{
				if (_AllowSyncNow == value) return;
				_AllowSyncNow = value;
				NotifyChanged();
			}
		}

		public bool SyncNowAskDelete
		{
			get
			{
				return _SyncNowAskDelete;
			}
			set
			{
				if (_SyncNowAskDelete == value) return;
				_SyncNowAskDelete = value;
				NotifyChanged();
			}
		}

		public bool SyncNowConfirmOlder
		{
			get
			{
				return _SyncNowConfirmOlder;
			}
			set
			{
				if (_SyncNowConfirmOlder == value) return;
				_SyncNowConfirmOlder = value;
				NotifyChanged();
			}
		}

		public bool SyncNowStopAttention
		{
			get
			{
				return _SyncNowStopAttention;
			}
			set
			{
				if (_SyncNowStopAttention == value) return;
				_SyncNowStopAttention = value;
				NotifyChanged();
			}
		}

		public bool EmailReports
		{
			get
			{
				return _EmailReports;
			}
			set
			{
				if (_EmailReports == value) return;
				_EmailReports = value;
				NotifyChanged();
			}
		}

		public bool EmailReportsErrors
		{
			get
			{
				return _EmailReportsErrors;
			}
			set
			{
				if (_EmailReportsErrors == value) return;
				_EmailReportsErrors = value;
				NotifyChanged();
			}
		}

		public bool EmailFullReport
		{
			get
			{
				return _EmailFullReport;
			}
			set
			{
				if (_EmailFullReport == value) return;
				_EmailFullReport = value;
				NotifyChanged();
			}
		}

		public string EmailSMTPServer
		{
			get
			{
				return _EmailSMTPServer;
			}
			set
			{
				if (_EmailSMTPServer == value) return;
				_EmailSMTPServer = value;
				NotifyChanged();
			}
		}

		public int EmailPort
		{
			get
			{
				return _EmailPort;
			}
			set
			{
				if (_EmailPort == value) return;
				_EmailPort = value;
				NotifyChanged();
			}
		}

		public bool EmailLogon
		{
			get
			{
				return _EmailLogon;
			}
			set
			{
				if (_EmailLogon == value) return;
				_EmailLogon = value;
				NotifyChanged();
			}
		}

		public string EmailUser
		{
			get
			{
				return _EmailUser;
			}
			set
			{
				if (_EmailUser == value) return;
				_EmailUser = value;
				NotifyChanged();
			}
		}

		public string EmailPassword
		{
			get
			{
				return _EmailPassword;
			}
			set
			{
				if (_EmailPassword == value) return;
				_EmailPassword = value;
				NotifyChanged();
			}
		}

		public bool EmailSSL
		{
			get
			{
				return _EmailSSL;
			}
			set
			{
				if (_EmailSSL == value) return;
				_EmailSSL = value;
				NotifyChanged();
			}
		}

		public string EmailFromAddress
		{
			get
			{
				return _EmailFromAddress;
			}
			set
			{
				if (_EmailFromAddress == value) return;
				_EmailFromAddress = value;
				NotifyChanged();
			}
		}

		public string EmailFromName
		{
			get
			{
				return _EmailFromName;
			}
			set
			{
				if (_EmailFromName == value) return;
				_EmailFromName = value;
				NotifyChanged();
			}
		}

		public string[] EmailRecipients
		{
			get
			{
				return _EmailRecipients;
			}
			set
			{
				// Compared with ObjectTools.EnumerableEqual rather than by reference, so assigning
				// a new array built from the same recipients is not treated as an edit.
				if (ObjectTools.EnumerableEqual(_EmailRecipients, value)) return;
				_EmailRecipients = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Copies the server, port, logon and SSL settings into a new SMTP Email. MailAddress
		/// throws for an empty or malformed address, so with the default empty EmailFromAddress, or
		/// with one bad recipient, this method throws instead of returning a client.
		/// </summary>
		public Email MakeEmailClient()
		{
			Email e = new TORTALIX.General.Email(SendViaType.SMTP);

			e.Host = this.EmailSMTPServer;
			e.Port = this.EmailPort;

			e.SMTPAuthenticationRequired = this.EmailLogon;
			e.UserName = this.EmailUser;
			e.Password = this.EmailPassword;
			e.SMTPEnableSSL = this.EmailSSL;

			e.FromAddress = new MailAddress(this.EmailFromAddress, this.EmailFromName);
			foreach (string Recipient in this.EmailRecipients)
			{
				e.Recipients.Add(new MailAddress(Recipient));
			}

			return e;
		}

		/// <summary>
		/// Every exception is swallowed, including those from MakeEmailClient and Send, so the
		/// caller never learns that a report failed. For a Title of "Backup" and a Subject of
		/// "Errors", the subject line is "TORTALIX Sync report - Backup - Errors". Files are
		/// attached only when names are passed and EmailFullReport is on.
		/// </summary>
		public void SendEmailReport(string Subject, string Body, params string[] FullReportFileNames)
		{
			try
			{
				Email e = MakeEmailClient();
				e.Subject = "TORTALIX Sync report - " + this.Title + " - " + Subject;
				e.Body = Body;
				if ((FullReportFileNames != null) && (this.EmailFullReport == true))
				{
					e.AttachedFiles.AddRange(FullReportFileNames);
				}
				e.Send();
			}
			catch
			{
			}

		}

		public void SendEmailReport(string Subject, string Body)
		{
			// The null literal converts straight to string[], so FullReportFileNames arrives as
			// null rather than as an array holding null, and no attachments are added.
			SendEmailReport(Subject, Body, null);
		}


		public bool ArchivingOn
		{
			get
			{
				return _ArchivingOn;
			}
			set
			{
				if (_ArchivingOn == value) return;
				_ArchivingOn = value;
				NotifyChanged();
			}
		}

		public string ArchiveBaseDir
		{
			get
			{
				return _ArchiveBaseDir;
			}
			set
			{
				if (_ArchiveBaseDir == value) return;
				_ArchiveBaseDir = value;
				NotifyChanged();
			}
		}

		public SyncPairs SyncPairs
		{
			get
			{
				return _SyncPairs;
			}
		}

		/// <summary>
		/// A linear search by Id that returns null when no pair matches.
		/// </summary>
		public SyncPair GetSyncPair(Guid Id)
		{
			foreach (SyncPair sp in this.SyncPairs)
			{
				if (sp.Id == Id) return sp;
			}
			return null;
		}


		/// <summary>
		/// Created on first access with EmptyDatabaseName pointing at Empty.ajcss in the
		/// application executable's folder, so every later caller shares this one instance.
		/// </summary>
		public FileSystemSnapshot FileSystemSnapshot
		{
			get
			{
				if (_FileSystemSnapshot == null)
				{
					_FileSystemSnapshot = new FileSystemSnapshot();
					_FileSystemSnapshot.EmptyDatabaseName = 
						FileTools.CombinePath(FileTools.GetFilePath(SystemInfo.ApplicationExe), "Empty.ajcss");
				}
				return _FileSystemSnapshot;
			}
		}

		/// <summary>
		/// On snapshot database convert event
		/// </summary>
		public static event EventHandler SnapshotDatabaseConvert;

		/// <summary>
		/// Raised with a null sender, since the event is static and not tied to one project;
		/// FileSystemSnapshotOpen fires it just before it looks for the converter.
		/// </summary>
		protected static void OnSnapshotDatabaseConvert()
		{
			if (SnapshotDatabaseConvert != null) SnapshotDatabaseConvert(null,new EventArgs());
		}

		/// <summary>
		/// If a file with the same name but the .ajcss extension exists, and FileName is missing or
		/// older by local last-write time, FileName is deleted and TORTALIXConvSS.exe is run on the
		/// .ajcss file. The converter is expected to produce FileName again. Either way the
		/// database is then opened and checked against the sync pairs.
		/// </summary>
		public void FileSystemSnapshotOpen(string FileName)
		{
			string NewFileName = FileTools.FileNameChangeExt(FileName, "ajcss");
			FileInfoCache NewFileInfo = FileTools.TryGetFileInfo(NewFileName);
			FileInfoCache OldFileInfo = FileTools.TryGetFileInfo(FileName);

			// When FileName already ends in .ajcss, both lookups find the same file with equal
			// times, so the greater-than test fails and no conversion runs.
			if (NewFileInfo != null && (OldFileInfo == null || NewFileInfo.LastWriteTimeLocal > OldFileInfo.LastWriteTimeLocal))
			{
				// the .ajcss snapshot database is newer than the one to open, so it replaces it by conversion
				if (OldFileInfo != null) FileTools.DeleteFile(FileName);

				// The old database has already been deleted at this point, so any throw from here
				// on, including a missing converter, leaves neither the old file nor a converted
				// one.
				OnSnapshotDatabaseConvert();

				string ConvSS = FileTools.CombinePath(FileTools.GetFilePath(SystemInfo.ApplicationExe), "TORTALIXConvSS.exe");

				if (!FileTools.FileExists(ConvSS))
				{
					throw new Exception(ConvSS + " is missing");
				}

				Logging.WriteLine("Converting snapshot database to new format \"" + NewFileName + "\"");
				try
				{
					FileTools.RunProgramGetStdOut(ConvSS, "\"" + NewFileName + "\"");
				}
				catch (Exception e)
				{
					throw new Exception("Snapshot database conversion failed", e);
				}
				// The only test of success is that FileName now exists; a failure reported only in
				// the converter's standard output is not caught here.
				if (!FileTools.FileExists(FileName))
				{
					throw new Exception("Snapshot database conversion failed");
				}
				Logging.WriteLine("Converted snapshot database to new format \"" + FileName + "\"");
			}


			this.FileSystemSnapshot.Open(FileName);
			CheckSyncPairsAreInSnapshot();
		}

		/// <summary>
		/// For each sync pair, adds an empty snapshot under the left and right snapshot Ids when
		/// the opened database has none, seeded with that side's location path.
		/// </summary>
		public void CheckSyncPairsAreInSnapshot()
		{
			Snapshots Snapshots = this.FileSystemSnapshot.GetSnapshots();

			foreach (SyncPair sp in this.SyncPairs)
			{
				if (!Snapshots.ContainsKey(sp.LeftFileSystemSnapshotId))
				{
					this.FileSystemSnapshot.CreateNewSnapshot(sp.LeftFileSystemSnapshotId, sp.LeftSyncLocation.Path);
				}
				if (!Snapshots.ContainsKey(sp.RightFileSystemSnapshotId))
				{
					this.FileSystemSnapshot.CreateNewSnapshot(sp.RightFileSystemSnapshotId, sp.RightSyncLocation.Path);
				}
			}
		}

		public int MaxHistoryRuns
		{
			get
			{
				return _MaxHistoryRuns;
			}
			set
			{
				if (_MaxHistoryRuns == value) return;
				_MaxHistoryRuns = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Excluded from XmlSerializer and not written by GenericSerialize either; its setter does
		/// not call NotifyChanged.
		/// </summary>
		[XmlIgnore]
		public SyncHistory History
		{
			get
			{
				return _History;
			}
			set
			{
				_History = value;
			}
		}

		/// <summary>
		/// Writes one "SyncProject" section. Id comes before Password so that a reader using
		/// GenericDeSerialize sets the key before it decrypts. Password is written only when
		/// non-empty, while EmailPassword is always written encrypted. Recipients form a nested
		/// section and the sync pairs write their own section last.
		/// </summary>
		public void GenericSerialize(ObjectGenericSerializer Serializer)
		{
			Serializer.StartSection("SyncProject");
			Serializer.NameValue("SoftwareVersion", this.SoftwareVersion);
			Serializer.NameValue("Id", this.Id.ToString());
			if (!string.IsNullOrEmpty(Password)) Serializer.NameValue("Password", EncryptString(this.Password));
			Serializer.NameValue("Title", this.Title);
			Serializer.NameValue("CreatePlanOnOpen", this.CreatePlanOnOpen.ToString());
			Serializer.NameValue("NoSync", this.NoSync.ToString());
			
			Serializer.NameValue("AllowSyncNow", this.AllowSyncNow.ToString());
			Serializer.NameValue("SyncNowAskDelete", this.SyncNowAskDelete.ToString());
			Serializer.NameValue("SyncNowConfirmOlder", this.SyncNowConfirmOlder.ToString());
			Serializer.NameValue("SyncNowStopAttention", this.SyncNowStopAttention.ToString());
			
			Serializer.NameValue("EmailReports", this.EmailReports.ToString());
			Serializer.NameValue("EmailReportsErrors", this.EmailReportsErrors.ToString());
			Serializer.NameValue("EmailFullReport", this.EmailFullReport.ToString());
			Serializer.NameValue("EmailSMTPServer", this.EmailSMTPServer);
			Serializer.NameValue("EmailPort", this.EmailPort.ToString());
			Serializer.NameValue("EmailLogon", this.EmailLogon.ToString());
			Serializer.NameValue("EmailUser", this.EmailUser);
			Serializer.NameValue("EmailPassword", EncryptString(this.EmailPassword));
			Serializer.NameValue("EmailSSL", this.EmailSSL.ToString());
			Serializer.NameValue("EmailFromAddress", this.EmailFromAddress);
			Serializer.NameValue("EmailFromName", this.EmailFromName);

			Serializer.NameValue("ArchivingOn", this.ArchivingOn.ToString());
			Serializer.NameValue("ArchiveBaseDir", this.ArchiveBaseDir);

			Serializer.StartSection("EmailRecipients");
			foreach (string Recipient in this.EmailRecipients)
			{
				Serializer.NameValue("Recipient", Recipient);
			}
			Serializer.EndSection();
						
			Serializer.NameValue("MaxHistoryRuns", this.MaxHistoryRuns.ToString());
			
			this.SyncPairs.GenericSerialize(Serializer);
			Serializer.EndSection();
		}

		/// <summary>
		/// Peeks at each item until the closing EndSection. Unknown nested sections are skipped
		/// whole, unknown name/values are read and dropped, and any other item type throws. Keys
		/// missing from the input leave the current values untouched, and each value passes through
		/// its setter, so real changes raise NotifyChanged.
		/// </summary>
		public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
		{
			DeSerializer.ReadSectionStart("SyncProject");
			for (ObjectGenericDeSerializerItem item = DeSerializer.PeekItem(); item.Type != ObjectGenericDeSerializerItemType.EndSection; item = DeSerializer.PeekItem())
			{
				switch (item.Type)
				{
					case ObjectGenericDeSerializerItemType.StartSection:
						if (item.Name == "EmailRecipients")
						{
							this.EmailRecipients = DeSerializeEmailRecipients(DeSerializer);
						}
						else if (item.Name == "SyncPairs")
						{
							this.SyncPairs.GenericDeSerialize(DeSerializer);
						}
						else
						{
							DeSerializer.ReadItem();
							DeSerializer.ReadPastEndSection();
						}						
						break;
					case ObjectGenericDeSerializerItemType.NameValue:
						item = DeSerializer.ReadItem();
						// Password decryption uses the current Id, so it only matches when the Id
						// item has been read earlier in the same section, as GenericSerialize
						// writes it.
						if (item.Name == "SoftwareVersion") this.SoftwareVersion = item.ValueAsString;
						else if (item.Name == "Id") this.Id = item.ValueAsGuid;
						else if (item.Name == "Password") this.Password = DecryptString(item.ValueAsString);
						else if (item.Name == "Title") this.Title = item.ValueAsString;
						else if (item.Name == "CreatePlanOnOpen") this.CreatePlanOnOpen = item.ValueAsBool;
						else if (item.Name == "NoSync") this.NoSync = item.ValueAsBool;
						
						else if (item.Name == "AllowSyncNow") this.AllowSyncNow = item.ValueAsBool;
						else if (item.Name == "SyncNowAskDelete") this.SyncNowAskDelete = item.ValueAsBool;
						else if (item.Name == "SyncNowConfirmOlder") this.SyncNowConfirmOlder = item.ValueAsBool;
						else if (item.Name == "SyncNowStopAttention") this.SyncNowStopAttention = item.ValueAsBool;
						
						else if (item.Name == "EmailReports") this.EmailReports = item.ValueAsBool;
						else if (item.Name == "EmailReportsErrors") this.EmailReportsErrors = item.ValueAsBool;
						else if (item.Name == "EmailFullReport") this.EmailFullReport = item.ValueAsBool;
						else if (item.Name == "EmailSMTPServer") this.EmailSMTPServer = item.ValueAsString;
						else if (item.Name == "EmailPort") this.EmailPort = item.ValueAsInt;
						else if (item.Name == "EmailLogon") this.EmailLogon = item.ValueAsBool;
						else if (item.Name == "EmailUser") this.EmailUser = item.ValueAsString;
						else if (item.Name == "EmailPassword") this.EmailPassword = DecryptString(item.ValueAsString);
						else if (item.Name == "EmailSSL") this.EmailSSL = item.ValueAsBool;
						else if (item.Name == "EmailFromAddress") this.EmailFromAddress = item.ValueAsString;
						else if (item.Name == "EmailFromName") this.EmailFromName = item.ValueAsString;

						else if (item.Name == "ArchivingOn") this.ArchivingOn = item.ValueAsBool;
						else if (item.Name == "ArchiveBaseDir") this.ArchiveBaseDir = item.ValueAsString;

						else if (item.Name == "MaxHistoryRuns") this.MaxHistoryRuns = item.ValueAsInt;

						break;
					default: throw new Exception("Invalid item type");
				}
			}
			DeSerializer.ReadEndSection();
		}

		/// <summary>
		/// Collects every "Recipient" value inside the EmailRecipients section, ignoring other
		/// names and skipping nested sections; an empty section yields an empty array, never null.
		/// </summary>
		private string[] DeSerializeEmailRecipients(ObjectGenericDeSerializer DeSerializer)
		{
			List<string> Recipients = new List<string>();
			DeSerializer.ReadSectionStart("EmailRecipients");
			for (ObjectGenericDeSerializerItem item = DeSerializer.PeekItem(); item.Type != ObjectGenericDeSerializerItemType.EndSection; item = DeSerializer.PeekItem())
			{
				switch (item.Type)
				{
					case ObjectGenericDeSerializerItemType.StartSection:
						DeSerializer.ReadItem();
						DeSerializer.ReadPastEndSection();
						break;
					case ObjectGenericDeSerializerItemType.NameValue:
						item = DeSerializer.ReadItem();
						if (item.Name == "Recipient") Recipients.Add(item.ValueAsString);
						break;
					default: throw new Exception("Invalid item type");
				}
			}
			DeSerializer.ReadEndSection();
			return Recipients.ToArray();
		}

		/// <summary>
		/// Keyed on the Id's string form, so the same text encrypts differently in projects with
		/// different Ids.
		/// </summary>
		private string EncryptString(string Text)
		{
			return Encrypt.StringToString64(Text, this.Id.ToString());
		}

		/// <summary>
		/// An empty string is returned unchanged without decryption. Any decryption failure, such
		/// as text written under another Id, yields an empty string instead of an exception.
		/// </summary>
		private string DecryptString(string Text)
		{
			if (Text == string.Empty) return Text;
			try
			{
				return Decrypt.String64ToString(Text, this.Id.ToString());
			}
			catch
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// The setter also points the new object's Project back at this project, so the value must
		/// not be null.
		/// </summary>
		public SyncProjectVolatile VolatileInfo
		{
			get
			{
				return _VolatileInfo;
			}
			internal set
			{
				_VolatileInfo = value;
				_VolatileInfo.Project = this;
			}
		}
	}
}
