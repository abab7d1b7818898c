/*
 * Gives each help topic of the diff application a fixed integer number, so callers can name a help
 * page instead of passing a bare number.
 */
namespace TORTALIX.DiffApp
{
	public static class DiffHelpTopics
	{
		/// <summary>
		/// The values run from 1 to 16 with no gaps or repeats.
		/// </summary>
		public const int Introduction = 1;
		public const int MainWindow = 2;
		public const int ContactingTORTALIXSoftware = 3;
		public const int SoftwareRegistration = 4;
		public const int License = 5;
		public const int VersionNotes = 6;
		public const int Options = 7;
		public const int WelcomeScreen = 8;
		public const int SelectFilesToCompare = 9;
		public const int OptionsGeneral = 10;
		public const int OptionsDiff = 11;
		public const int OptionsFileConversions = 12;
		public const int OptionsFilePatterns = 13;
		public const int OptionsColors = 14;
		public const int OpeningDifferentTypesOfFiles = 15;
		public const int CommandLine = 16;
	}
}
