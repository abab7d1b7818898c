using System;
using System.Windows.Forms;
using LorneTor;
using TORTALIX.General;
using TORTALIX.DiffApp;

namespace TorteNor
{
    /// <summary>
    /// Manages using Diff and Merge tools to compare and change files.
    /// </summary>
    internal static class DiffTools
    {
        /// <summary>
        /// Stages both files as local work copies, shows them in a diff dialog and reports through
        /// the out flags which side was saved. Work files are closed in reverse order of opening,
        /// even if a later step throws.
        /// </summary>
        internal static void ShowDiff(SyncPair SyncPair, SyncOptions SyncOptions, GenericFileSystem LeftFileSystem, GenericFileSystem RightFileSystem, SyncTransforms Transforms, String PrimaryFileName, String LeftFileName, String RightFileName, DateTime LeftTimeStamp, DateTime RightTimeStamp, out bool SavedLeft, out bool SavedRight)
        {
            // Set first so that both out values are defined when staging or the dialog throws.
            SavedLeft = false;
            SavedRight = false;

            String leftWorkFile;
            AppStatus.BusyOn("Staging left file...");
            try
            {
                leftWorkFile = WorkFiles.OpenLeftWorkFile(LeftFileSystem, Transforms, LeftFileName, LeftTimeStamp);
            }
            finally
            {
                // Busy is turned off before the dialog opens, so the modal dialog is not run while
                // the app is marked busy.
                AppStatus.BusyOff();
            }
            try
            {
                String rightWorkFile;
                AppStatus.BusyOn("Staging left file...");
                try
                {
                    rightWorkFile = WorkFiles.OpenRightWorkFile(RightFileSystem, Transforms, RightFileName, RightTimeStamp);
                }
                finally
                {
                    AppStatus.BusyOff();
                }
                try
                {
                    AppStatus.BusyOn("Preparing Diff...");
                    DiffForm compareForm;
                    try
                    {
                        compareForm = new DiffForm(true);
                    }
                    finally
                    {
                        AppStatus.BusyOff();
                    }
                    try
                    {
                        compareForm.OpenFilesOption = false;

                        compareForm.ClearOption = false;

                        compareForm.BeforeSaveLeft += delegate(object sender, EventArgs e)
                        {                            
                            // A file is archived only when archiving is on for the project and for
                            // the pair, and the primary file name matches the archive patterns.
                            if (SyncPair.Project.ArchivingOn)
                            {
                                if (SyncPair.ArchivingOn)
                                {
                                    if (SyncArchive.MatchesPatterns(SyncOptions, PrimaryFileName))
                                    {
                                        // Archive settings are initialised just before archiving,
                                        // so each save uses the pair's current settings.
                                        SyncPair.InitFileSystemArchiveSettings();
                                        // This runs before the save, so the file that is about to
                                        // be overwritten goes to the archive first.
                                        LeftFileSystem.ArchiveFile(LeftFileName);
                                    }
                                }
                            }
                        };

                        compareForm.BeforeSaveRight += delegate(object sender, EventArgs e)
                        {                           
                            if (SyncPair.Project.ArchivingOn)
                            {
                                if (SyncPair.ArchivingOn)
                                {
                                    if (SyncArchive.MatchesPatterns(SyncOptions, PrimaryFileName))
                                    {
                                        SyncPair.InitFileSystemArchiveSettings();
                                        RightFileSystem.ArchiveFile(RightFileName);
                                    }
                                }
                            }
                        };

                        // Locals capture the save events inside the lambdas. Out parameters cannot
                        // be used in anonymous methods, so they are copied after the dialog
                        // closes.
                        Boolean savedL = false;
                        Boolean savedR = false;

                        compareForm.SavedLeft += delegate(object sender, EventArgs e)
                        {
                            // The edited work copy is written back to the left location each time
                            // the dialog saves, not only once at close.
                            WorkFiles.SaveLeftWorkFile();
                            savedL = true;
                        };

                        compareForm.SavedRight += delegate(object sender, EventArgs e)
                        {
                            WorkFiles.SaveRightWorkFile();
                            savedR = true;
                        };

                        // This blocks until the dialog closes. Any number of saves may happen
                        // while it is open.
                        compareForm.ShowDialog(leftWorkFile, rightWorkFile);

                        SavedLeft = savedL;
                        SavedRight = savedR;
                    }
                    finally
                    {
                        compareForm.Dispose();
                    }
                }
                finally
                {
                    WorkFiles.CloseRightWorkFile();
                }
            }
            finally
            {
                WorkFiles.CloseLeftWorkFile();
            }
        }

        /// <summary>
        /// Returns true when the search text occurs in the changed lines of either file. Binary
        /// files and any failure during the compare both yield false.
        /// </summary>
        internal static bool SearchDiff(GenericFileSystem LeftFileSystem, GenericFileSystem RightFileSystem, SyncTransforms Transforms, String LeftFileName, String RightFileName, String SearchText, bool IgnoreCase, bool UseRegularExpressions)
        {
            bool Found = false;

            String leftWorkFile;
            AppStatus.BusyOn("Staging left file...");
            try
            {
                leftWorkFile = WorkFiles.OpenLeftWorkFile(LeftFileSystem, Transforms, LeftFileName);
            }
            finally
            {
                AppStatus.BusyOff();
            }
            try
            {
                String rightWorkFile;
                AppStatus.BusyOn("Staging left file...");
                try
                {
                    rightWorkFile = WorkFiles.OpenRightWorkFile(RightFileSystem, Transforms, RightFileName);
                }
                finally
                {
                    AppStatus.BusyOff();
                }
                try
                {
                    AppStatus.BusyOn("Comparing '" + LeftFileName + "' to '" + RightFileName + "'...");
                    try
                    {
                        TORTALIX.General.DiffFiles diffs = new TORTALIX.General.DiffFiles();
                        diffs.ConvertWordFilesToText = true;
                        diffs.ConvertExcelFilesToText = true;
                        // Binary pairs are not compared at all, so Found stays false for them.
                        if (!diffs.FilesAutoDetectedAsBinary(leftWorkFile, rightWorkFile, TORTALIX.General.DiffFiles.FileType.AutoDetect, TORTALIX.General.DiffFiles.FileType.AutoDetect))
                        {
                            // Zero limits are passed for both files to CompareFiles.
                            TORTALIX.General.DiffResult results = diffs.CompareFiles(leftWorkFile, rightWorkFile, 0L, 0L);
                            // Only single-side changes are searched, so text that is the same in
                            // both files never counts as a match. The left diff is searched first
                            // and short-circuits the right.
                            Found = (results.Diff1(TORTALIX.General.DiffType.ChangesOnlySingleSide).Search(SearchText, IgnoreCase, UseRegularExpressions)
                                    || results.Diff2(TORTALIX.General.DiffType.ChangesOnlySingleSide).Search(SearchText, IgnoreCase, UseRegularExpressions));
                        }
                    }
                    finally
                    {
                        AppStatus.BusyOff();
                    }
                }
                catch
                {
                }
                finally
                {
                    WorkFiles.CloseRightWorkFile();
                }
            }
            finally
            {
                WorkFiles.CloseLeftWorkFile();
            }

            return Found;
        }
    }
}
