using LorneTor;

namespace TorteNor
{
	/// <summary>
	/// Command line switches and file dialog filters of the main window. The switches are the ones
	/// MakeCmdLine writes for the Windows mode, so a command line it makes is read back here.
	/// </summary>
	internal static class Parameters
	{
		public const string CommandLinePlanSwitch = MakeCmdLine.CommandLinePlanSwitch;
		public const string CommandLineStartSwitch = MakeCmdLine.CommandLineStartSwitch;
		public const string CommandLineReportSwitch = MakeCmdLine.CommandLineReportSwitch;
		public const string CommandLineShutDown = MakeCmdLine.CommandLineShutDown;
		public const string CommandLineScheduleClearPreserveSwitch = MakeCmdLine.CommandLineScheduleClearPreserveSwitch;
		public const string CommandLineNoArchiveSwitch = MakeCmdLine.CommandLineNoArchiveSwitch;
		public const string CommandLineNoSkipSwitch = MakeCmdLine.CommandLineNoSkipSwitch;

		/// <summary>
		/// Projects of the old program are INI files; they are imported, not opened.
		/// </summary>
		public const string OldProjectExt = ".ini";

		public const string ProjectFilter = "Sync Projects (*" + SyncProjectStore.ProjectFileExt + ")|*" + SyncProjectStore.ProjectFileExt;
		public const string OldProjectFilter = "Old Sync Projects (*" + OldProjectExt + ")|*" + OldProjectExt;
	}

	/// <summary>
	/// Filters of the import dialog: a sync file is a project of either format.
	/// </summary>
	internal static class FileFilters
	{
		public const string SyncFile = "Sync Files (*" + SyncProjectStore.ProjectFileExt + ";*" + Parameters.OldProjectExt + ")|*" + SyncProjectStore.ProjectFileExt + ";*" + Parameters.OldProjectExt;
		public const string AllFiles = "All Files (*.*)|*.*";
	}
}
