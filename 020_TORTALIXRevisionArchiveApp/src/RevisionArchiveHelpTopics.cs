/*
 * Groups integer help topic identifiers as compile-time constants. Because they are const, each
 * value is copied into any calling assembly when that assembly is compiled.
 */
namespace TORTALIX.RevisionArchiveApp
    {
    public static class RevisionArchiveHelpTopics
        {
        public const int Introduction = 101;
        public const int MainWindow = 102;
        public const int ContactingTORTALIXSoftware = 3;
        public const int License = 5;
        public const int VersionNotes = 6;
        public const int Options = 107;
        public const int WelcomeScreen = 108;
        public const int CommandLine = 116;
        public const int RevisionDescription = 118;
        public const int PurgeArchive = 119;
        }
    }
