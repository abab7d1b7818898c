/*
 * Holds integer help topic identifiers as compile-time constants, grouped by screens, option
 * pages, windows, wizards and transforms. Each value is distinct, but the values do not follow
 * declaration order, so a new topic must be checked against every existing number.
 */
namespace TorteNor
{
	public static class HelpTopics
	{
		/// <summary>
		/// Because these are const, callers embed the numbers when they are compiled, so changing a
		/// value means rebuilding the assemblies that use it.
		/// </summary>
		public const int VersionNotes = 6;
		public const int WelcomeScreen = 18;
		public const int MainWindow = 19;
		public const int GlobalOptions = 20;
		public const int HomeTab = 21;
		public const int ExplorerTab = 22;
		public const int SyncPlanTab = 23;
		public const int HistoryTab = 24;
		public const int ReportTab = 25;
		public const int FileInformationWindow = 26;

		public const int GlobalOptionsGeneral = 27;
		public const int GlobalOptionsOpeningFiles = 28;
		public const int GlobalOptionsArchiving = 29;
		public const int GlobalOptionsArchiveFilePatterns = 30;
		public const int GlobalOptionsAutoPurge = 31;
		public const int GlobalOptionsFTP = 32;

		public const int LocationImage = 33;
		public const int SyncLogicWindow = 34;
		public const int SyncPairWindow = 35;
		/// <summary>
		/// Sits among the location windows yet uses 72, next to the transform topics.
		/// </summary>
		public const int SyncPairTransformsWindow = 72;
		public const int SyncLocationWindow = 36;
		public const int MultiDriveWindow = 79;

		public const int ProjectSettings = 37;
		public const int MakeCommaneLine = 38;
		public const int NewProjectWizard = 39;
		public const int ScheduleWizard = 40;
		public const int SyncPairFilePatterns = 46;

		public const int Introduction = 51;
		public const int ArchivingSystem = 52;
		public const int NewSyncPairWizard = 58;
		public const int AccessDeniedError = 59;

		public const int QuickFolders = 65;
		public const int TransformEncrypt = 73;
		public const int TransformZip = 74;
		public const int TransformFindReplace = 75;
		public const int TransformCommandLine = 76;
	}
}
