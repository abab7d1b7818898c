using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Reflection;
using System.Security.AccessControl;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace TORTALIX.General
{
    /// <summary>
    /// FileTools implements functions to read, write and manage files and directories. 
    /// Support has been added to read and write long file names, overcoming the 260 character limit on paths and names (the maximum windows path length).  
    /// Long files can also be opened for read/write without the file being locked or cached.
    /// This file also offers extensive file name support, renaming, and comparison
    /// </summary>
    public static class FileTools
    {
        #region File paths and extensions
        /// <summary>
        /// Checks if the file path exceeds the standard 260 character windows limit number
        /// </summary>
        /// <param name="FullPath"></param>
        /// <returns></returns>
        internal static bool IsLongPath(string FullPath)
        {
            // Paths longer than 240 characters are routed through the native calls with the \\?\
            // prefix. The threshold sits 20 below the 260 limit, so a path of 241 to 260
            // characters already takes the long route.
            return FullPath.Length > 240;
        }

        /// <summary>
        /// A format file path by adding \\?\ \\?\UNC
        /// </summary>
        /// <param name="FullPath"></param>
        /// <returns></returns>
        internal static string FormatLongPath(string FullPath)
        {
            // Only drive and UNC paths can be prefixed; a relative path or any other form throws.
            // For example, C:\a\ becomes \\?\C:\a.
            switch (GetPathType(FullPath))
            {
                case DirPathType.Drive:
                    return @"\\?\" + FullPath.TrimEnd(Path.DirectorySeparatorChar);
                case DirPathType.Network:
                    // The two leading backslashes are replaced by the UNC prefix, so \\srv\share\a
                    // becomes \\?\UNC\srv\share\a.
                    return @"\\?\UNC\" + FullPath.Substring(2, FullPath.Length - 2).TrimEnd(Path.DirectorySeparatorChar);
                default:
                    throw new Exception("Unknown path type for FormatLongPath:" + FullPath);
            }
        }

        /// <summary>
        /// Return true if the full path + filename matches a wildcard pattern.  Note this is path independent.  *?[ and ] are wild card chars.
        /// </summary>
        /// <param name="Pattern"></param>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static bool FilePatternMatch(string Pattern, string FileName)
        {
            // Only the last path component is matched, so folders in the name play no part here.
            FileName = GetFileName(FileName);
            string FileExt = GetFileExt(FileName);
            // Both name and pattern are split at their last dot before matching. For example,
            // "report.final.txt" gives name "report.final" and extension "txt", and "*.txt" gives
            // "*" and "txt".
            string FileNameNoExt = FileName.Substring(0, FileName.Length - FileExt.Length);
            FileExt = FileExt.TrimStart('.');

            string PatternExt = GetFileExt(Pattern);
            string PatternNoExt = Pattern.Substring(0, Pattern.Length - PatternExt.Length);
            PatternExt = PatternExt.TrimStart('.');
            // A pattern with no extension matches any extension or none, so "readme" matches
            // "readme", "readme.txt" and "readme.md".
            if (PatternExt == string.Empty)
                PatternExt = "*";

            return MatchesWildcard(PatternNoExt, FileNameNoExt) && MatchesWildcard(PatternExt, FileExt);
        }

        /// <summary>
        /// Return true if the filename matches any of the patterns in the list
        /// </summary>
        /// <param name="Patterns"></param>
        /// <param name="FileName"></param>
        /// <param name="Delimiter"></param>
        /// <param name="PatternMatched"></param>
        /// <returns></returns>
        public static bool FilePatternsMatch(string Patterns, string FileName, char Delimiter, out string PatternMatched)
        {
            PatternMatched = null;
            // Empty entries between delimiters are dropped and each item is trimmed before
            // matching, so an empty or delimiter-only list matches nothing.
            string[] Items = Patterns.Split(new char[] { Delimiter }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string Pattern in Items)
                if (FilePatternMatch(Pattern.Trim(), FileName))
                {
                    // PatternMatched holds the item as it appeared in the list, before trimming.
                    PatternMatched = Pattern;
                    return true;
                }
            return false;
        }

        /// <summary>
        /// Return true if the filename matches any of the patterns in the list
        /// </summary>
        /// <param name="Patterns"></param>
        /// <param name="FileName"></param>
        /// <param name="Delimiter"></param>
        /// <returns></returns>
        public static bool FilePatternsMatch(string Patterns, string FileName, char Delimiter)
        {
            string PatternMatched;
            return FilePatternsMatch(Patterns, FileName, Delimiter, out PatternMatched);
        }

        /// <summary>
        /// Return true if the filename matches any of the pattern in the list (seperated by ";"
        /// </summary>
        /// <param name="Patterns"></param>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static bool FilePatternsMatch(string Patterns, string FileName)
        {
            return FilePatternsMatch(Patterns, FileName, ';');
        }

        /// <summary>
        /// Return true if a file path matches the sonstructed file path.  Folders can are compared as . (file path. and .. (directory one above), * and ? and can match any number of folders, or characters in the path.
        /// </summary>
        /// <param name="Pattern"></param>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static bool PathPatternMatch(string Pattern, string FilePath, bool AllowPatternToMatchPartOfFileName, bool AllowPathToMatchPartOfPattern)
        {
            // Trailing separators are ignored on both sides, so "bin\" and "bin" are the same
            // pattern.
            Pattern = Pattern.TrimEnd(Path.DirectorySeparatorChar);
            FilePath = FilePath.TrimEnd(Path.DirectorySeparatorChar);
            // A pattern without any separator is matched as a file name against the last component
            // of FilePath only.
            if (!Pattern.Contains(Path.DirectorySeparatorChar.ToString()))
                return FilePatternMatch(Pattern, FilePath);
            string PatternPathDrive = string.Empty;
            string FilePathPatternDrive = string.Empty;
            if (GetPathType(Pattern) == DirPathType.Drive)
            {
                PatternPathDrive = GetFileDrive(Pattern);
                Pattern = StrTools.Right(Pattern, Pattern.Length - 2);
            }
            if (GetPathType(FilePath) == DirPathType.Drive)
            {
                FilePathPatternDrive = GetFileDrive(FilePath);
                FilePath = StrTools.Right(FilePath, FilePath.Length - 2);
            }
            // The drive is compared only when the pattern has one, so a pattern without a drive
            // can match a path on any drive. GetFileDrive upper-cases both drives, so "c:" and
            // "C:" match.
            if (PatternPathDrive != string.Empty && (PatternPathDrive != FilePathPatternDrive))
                return false;

            Pattern = Pattern.Trim(Path.DirectorySeparatorChar);
            FilePath = FilePath.Trim(Path.DirectorySeparatorChar);
            // Each folder level is matched with FilePatternMatch, so a level without a dot matches
            // any extension: a pattern level "bin" also accepts a folder "bin.old".
            string[] PatternDirs = Pattern.Split(Path.DirectorySeparatorChar);
            string[] FilePathDirs = FilePath.Split(Path.DirectorySeparatorChar);
            // A leading **\ anchors the rest of the pattern to the end of the path and allows any
            // number of folders before it. For example, "**\bin\*.dll" matches
            // "C:\src\app\bin\x.dll" by comparing "*.dll" with "x.dll" and "bin" with "bin".
            if (Pattern.StartsWith(@"**\"))
            {
                if (PatternDirs.Length < 2)
                    return false;

                int FileDirIndex = FilePathDirs.Length - 1;
                // The loop stops above zero, so the ** element itself is never compared.
                for (int i = PatternDirs.Length - 1; i > 0; i--)
                {
                    // The path ran out of levels before the pattern did.
                    if (FileDirIndex < 0)
                        return false;
                    if (!FilePatternMatch(PatternDirs[i], FilePathDirs[FileDirIndex]))
                        return false;
                    FileDirIndex--;
                }
                return true;
            }

            // Without **, levels are compared left to right from the root.
            for (int i = 0; i < Math.Max(PatternDirs.Length, FilePathDirs.Length); i++)
            {
                // The path has more levels than the pattern, such as pattern "src\app" against
                // "src\app\bin". The flag decides whether a pattern that covers only the start of
                // the path counts as a match.
                if (i > PatternDirs.Length - 1)
                    return AllowPatternToMatchPartOfFileName;
                // The pattern has more levels than the path, such as pattern "src\app\bin" against
                // "src\app".
                if (i > FilePathDirs.Length - 1)
                    return AllowPathToMatchPartOfPattern;
                if (!FilePatternMatch(PatternDirs[i], FilePathDirs[i]))
                    return false;
            }
            return true;
        }

        public static bool PathPatternMatch(string Pattern, string FilePath)
        {
            return PathPatternMatch(Pattern, FilePath, false, false);
        }

        /// <summary>
        /// Return true if the directory or file path matches any of the patterns
        /// </summary>
        /// <param name="Patterns"></param>
        /// <param name="FileName"></param>
        /// <param name="Delimiter"></param>
        /// <param name="PatternMatched"></param>
        /// <returns></returns>
        public static bool PathPatternsMatch(string Patterns, string FileName, char Delimiter, bool AllowPatternToMatchPartOfFileName, bool AllowPathToMatchPartOfPattern, out string PatternMatched)
        {
            PatternMatched = null;
            string[] Items = Patterns.Split(new char[] { Delimiter }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string Pattern in Items)
                if (PathPatternMatch(Pattern.Trim(), FileName, AllowPatternToMatchPartOfFileName, AllowPathToMatchPartOfPattern))
                {
                    PatternMatched = Pattern;
                    return true;
                }
            return false;
        }

        public static bool PathPatternsMatch(string Patterns, string FileName, char Delimiter, bool AllowPatternToMatchPartOfFileName, bool AllowPathToMatchPartOfPattern)
        {
            string PatternMatched;
            return PathPatternsMatch(Patterns, FileName, Delimiter, AllowPatternToMatchPartOfFileName, AllowPathToMatchPartOfPattern, out PatternMatched);
        }

        /// <summary>
        /// Return true if a list of patterns or files matches the provided pattern
        /// </summary>
        /// <param name="Patterns"></param>
        /// <param name="FileName"></param>
        /// <param name="Delimiter"></param>
        /// <returns></returns>
        public static bool PathPatternsMatch(string Patterns, string FileName, char Delimiter)
        {
            return PathPatternsMatch(Patterns, FileName, Delimiter, false, false);
        }

        /// <summary>
        /// Return true if a semicolon delimited list of patterns or files matches the provided pattern
        /// </summary>
        /// <param name="Patterns"></param>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static bool PathPatternsMatch(string Patterns, string FileName)
        {
            return PathPatternsMatch(Patterns, FileName, ';');
        }

        /// <summary>
        /// Return true if the filename in Text matches a wildcard.   No support for paths.  MatchingWildcardDispCase is case insensitive. 
        /// </summary>
        /// <param name="Wildcard"></param>
        /// <param name="Text"></param>
        /// <returns></returns>
        private static bool MatchesWildcard(string Wildcard, string Text)
        {
            // The regex is built on every call and matched case-insensitively, so "*.TXT" matches
            // "a.txt".
            return System.Text.RegularExpressions.Regex.Match(Text, WildcardToRegex(Wildcard), System.Text.RegularExpressions.RegexOptions.IgnoreCase).Success;
        }

        /// <summary>
        /// Convert a wildcard into a regex expression
        /// </summary>
        /// <param name="Wildcard"></param>
        /// <returns></returns>
        private static String WildcardToRegex(String Wildcard)
        {
            // Regex.Escape turns * into \* and ? into \?, which are then replaced by .* and . ;
            // every other character stays literal. The anchors make the whole text match, so
            // "a*.t?t" becomes ^a.*\.t.t$.
            return '^' + System.Text.RegularExpressions.Regex.Escape(Wildcard).Replace(@"\*", ".*").Replace(@"\?", ".") + '$';
        }

        /// <summary>
        /// Parse a string containing semi-colon or new line delimited include or exclude paths and files, e.g. *.dll;*.exe.  Returns items that are directories (path end with \), or files depending on the flags
        /// </summary>
        /// <param name="Patterns"></param>
        /// <param name="IncludeDirPatterns"></param>
        /// <param name="IncludeFilePatterns"></param>
        /// <returns></returns>
        public static IEnumerable<string> ParseFilePatterns(string Patterns, bool IncludeDirPatterns, bool IncludeFilePatterns)
        {
            // This is an iterator, so nothing is parsed until the result is enumerated. Null or
            // empty input yields no items.
            if (string.IsNullOrEmpty(Patterns))
                yield break;
            // Lines split only on the full Environment.NewLine sequence; each line is then split
            // on ";".
            string[] Lines = Patterns.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string Line in Lines)
            {
                string[] Items = Line.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                // The trailing \ test runs on the untrimmed item, so an item with spaces after the
                // \ is treated as a file pattern, while the yielded value is trimmed.
                foreach (string Pattern in Items)
                    if ((IncludeDirPatterns && Pattern.EndsWith(Path.DirectorySeparatorChar.ToString())) || (IncludeFilePatterns && !Pattern.EndsWith(Path.DirectorySeparatorChar.ToString())))
                        yield return Pattern.Trim();
            }
        }

        /// <summary>
        /// Parse a string containing semi-colon or new line delimited include or exclude paths and files, e.g. *.dll;*.exe.  Returns items that are directories (path end with \), as a string seperated with ";"
        /// </summary>
        /// <param name="Patterns"></param>
        /// <param name="IncludeDirPatterns"></param>
        /// <param name="IncludeFilePatterns"></param>
        /// <returns></returns>
        public static string ParseFilePatternsIntoString(string Patterns, bool IncludeDirPatterns, bool IncludeFilePatterns)
        {
            StringBuilder Results = new StringBuilder();
            foreach (string Pattern in ParseFilePatterns(Patterns, IncludeDirPatterns, IncludeFilePatterns))
                Results.Append(Pattern + ";");
            // Drops the final ";", so "a;b;" becomes "a;b", and no matches give an empty string.
            if (Results.Length > 0)
                Results.Length--;
            return Results.ToString();
        }
        #endregion

        #region Temp files

        /// <summary>
        /// Unique per process: a fresh GUID without dashes. Every temp name from this process
        /// carries it, which is what RemoveTempFiles matches on, so other processes' temp items are
        /// not matched.
        /// </summary>
        private static string _TempNameId = Guid.NewGuid().ToString().Replace("-", "");
        /// <summary>
        /// Incremented under _LockToken, so names stay unique across threads in the process, such
        /// as TORTALIX-&lt;id&gt;_1, then TORTALIX-&lt;id&gt;_2.
        /// </summary>
        private static int _TempNameIndex = 0;
        /// <summary>
        /// Shared by the temp name counter and the icon caches below.
        /// </summary>
        private static object _LockToken = new object();
        /// <summary>
        /// Null means the system temp folder.
        /// </summary>
        private static string _TempPath = null;
        private const string TempPrefix = "TORTALIX-";

        private static string MakeTempName()
        {
            lock (_LockToken)
            {
                _TempNameIndex++;
                return TempPrefix + _TempNameId + "_" + _TempNameIndex.ToString();
            }
        }

        /// <summary>
        /// Return the temporary file path, based on volume settings if this is set
        /// To set the temp path use FileTools.TempPath = "c:\whatever\TORTALIX\"
        /// </summary>
        public static string TempPath
        {
            get
            {
                if (_TempPath == null)
                    return Path.GetTempPath();
                return _TempPath;
            }
            set
            {
                _TempPath = value;
            }
        }

        /// <summary>
        /// Constructs and returns a temporary file name with a unique file name
        /// </summary>
        /// <param name="Extension"></param>
        /// <returns></returns>
        public static string MakeTempFileName(string Extension)
        {
            // Null means ".tmp", an empty string means no extension, and a missing leading dot is
            // added, so "bat" gives ".bat".
            if (Extension == null)
                Extension = "tmp";
            if ((Extension != string.Empty) && !Extension.StartsWith("."))
                Extension = "." + Extension;
            return CombinePath(TempPath, MakeTempName()) + Extension;
        }

        public static string MakeTempFileName()
        {
            return MakeTempFileName(null);
        }

        /// <summary>
        /// Create and return a temporary file that has a unique name
        /// </summary>
        /// <param name="Extension"></param>
        /// <returns></returns>
        public static string MakeTempFile(string Extension)
        {
            string Result = MakeTempFileName(Extension);
            // CreateNew fails rather than overwriting an existing name. The stream is closed at
            // once, leaving an empty file.
            using (NewFileStream(Result, FileMode.CreateNew, FileAccess.Write, FileShare.Read)) { }
            return Result;
        }

        public static string MakeTempFile()
        {
            return MakeTempFile(null);
        }

        /// <summary>
        /// Makes a directory in the temp directory that has a unique temp name.  Returns the temp directory path.
        /// </summary>
        /// <returns></returns>
        public static string MakeTempDir(string RootDirPath = null)
        {
            if (RootDirPath == null)
                RootDirPath = TempPath;
            // The directory name carries this process's temp id even under another root, and
            // CreateDirectory also creates missing parents.
            string Result = CombinePath(RootDirPath, MakeTempName());
            CreateDirectory(Result);
            return Result;
        }


        /// <summary>
        /// Delete a temporary directory, silently ignoring exceptions
        /// </summary>
        /// <param name="TempDirPath"></param>
        public static void DeleteTempDir(string TempDirPath)
        {
            try
            {
                // Deletes the contents recursively. Any failure is swallowed, so part of the tree
                // may remain.
                DeleteDirectory(TempDirPath, true);
            }
            catch { }
        }

        /// <summary>
        /// Remove temporary files created by MakeTempFile older than 2 hours, if All=True then delete all.  Exceptions are caught and silently ignored. 
        /// Only files with the current unique id are removed, this is normally the application unique id unless FileTools.TempPath has been set to something else.
        /// </summary>
        /// <param name="All"></param>
        public static void RemoveTempFiles(bool All)
        {
            TimeSpan? Aged = null;
            if (!All)
                Aged = new TimeSpan(2, 0, 0);
            // With an age limit DeleteOldItems removes only files, so temp directories from
            // MakeTempDir are deleted only when All is true.
            DeleteOldItems(Aged, TempPath, TempPrefix + _TempNameId + "*");
        }

        /// <summary>
        /// Remove temporary files created by MakeTempFile older than 2 hours.  Exceptions are caught and silently ignored. 
        /// Only files with the current unique id are removed, this is normally the application unique id unless FileTools.TempPath has been set to something else.
        /// </summary>
        public static void RemoveTempFiles()
        {
            RemoveTempFiles(false);
        }
        #endregion

        #region Run Programs

        /// <summary>
        /// Either run the file as a program or open the file in the apprpriate viewer
        /// </summary>
        /// <param name="FileName"></param>
        public static void RunFile(string FileName)
        {
            try
            {
                // Process.Start with a bare name goes through the shell, so a document opens in
                // its associated program.
                Process.Start(FileName);
            }
            catch (Exception E)
            {
                throw new Exception("Failed to run the file \"" + FileName + "\"", E);
            }
        }

        /// <summary>
        /// Run an executable
        /// </summary>
        /// <param name="FileName">The name of the executable, it must be on the path if you do not provide a full path</param>
        /// <param name="CommandLine">The commandline to invoke the executable with</param>
        /// <param name="WorkingDir"></param>
        /// <param name="WaitUntilExit"></param>
        /// <param name="RunElevated"></param>
        /// <param name="InputStream"></param>
        /// <returns></returns>
        public static int RunProgram(string FileName, string CommandLine, string WorkingDir, bool WaitUntilExit, out string StdOut, out string StdError, bool RunElevated = false, Stream StandardInputStream = null)
        {
            // -1 is returned whenever WaitUntilExit is false, since the exit code is not waited
            // for.
            int Result = -1;
            StdOut = null;
            StdError = null;
            // Elevation needs the shell, and the shell cannot redirect output, which WaitUntilExit
            // relies on. The combination is refused before anything starts.
            if (WaitUntilExit)
            {
                if (RunElevated == true)
                    throw new Exception("When using RunElevated you cannot use WaitUntilExit");
            }

            try
            {
                Process P = new Process();
                P.StartInfo.FileName = FileName;
                P.StartInfo.Arguments = CommandLine;
                if (!string.IsNullOrEmpty(WorkingDir))
                    P.StartInfo.WorkingDirectory = WorkingDir;
                P.StartInfo.CreateNoWindow = true;
                P.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                // UseShellExecute is true only for elevation, because the runas verb needs it.
                // Redirecting input then fails at Start, so StandardInputStream cannot be used
                // with RunElevated.
                P.StartInfo.UseShellExecute = RunElevated;
                if (RunElevated)
                    P.StartInfo.Verb = "runas";

                //Note - cannot call p.WaitForExit() while redirected.  P.WaitForExit() will hang, so we need to set the following
                P.StartInfo.RedirectStandardError = WaitUntilExit;
                P.StartInfo.RedirectStandardOutput = WaitUntilExit;
                if (StandardInputStream != null)
                    P.StartInfo.RedirectStandardInput = true;

                P.Start();

                //Write the input stream first
                if (StandardInputStream != null)
                {
                    // Input is written in full and the stream is closed before output is read, so
                    // the child sees end of input.
                    StreamTools.Copy(StandardInputStream, P.StandardInput.BaseStream);
                    P.StandardInput.BaseStream.Close();
                }

                if (WaitUntilExit)
                {
                    // Both output streams are read to the end before WaitForExit. ExitCode is
                    // valid only after the wait.
                    var StdErrorTask = P.StandardError.ReadToEndAsync();
                    StdOut = P.StandardOutput.ReadToEnd();
                    StdError = StdErrorTask.Result;

                    P.WaitForExit();
                    Result = P.ExitCode;
                }
            }
            catch (Exception E)
            {
                // Any failure, including an unknown program name, is wrapped with the file name
                // and command line.
                throw new Exception("Failed to run the program \"" + FileName + " " + CommandLine + "\"", E);
            }

            return Result;
        }

        public static int RunProgram(string FileName, string CommandLine, string WorkingDir = null, bool WaitUntilExit = false, bool RunElevated = false)
        {
            string StdOut, StdError;
            return RunProgram(FileName, CommandLine, WorkingDir, WaitUntilExit, out StdOut, out StdError, RunElevated);
        }

        /// <summary>
        /// Run an executable, throw an exception if the executable was not found or it returned an error, else return the output from STDOUT
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="CommandLine"></param>
        /// <param name="WorkingDir"></param>
        /// <returns></returns>
        public static string RunProgramGetStdOut(string FileName, string CommandLine, string WorkingDir = null, Stream StandardInputStream = null)
        {
            string StdOut, StdErr;
            // A nonzero exit code throws with the error output as the message, or with the
            // standard output when the error output is empty. The exit code itself is not part of
            // the message.
            if (RunProgram(FileName, CommandLine, WorkingDir, true, out StdOut, out StdErr, false, StandardInputStream) != 0)
            {
                if (!string.IsNullOrEmpty(StdErr))
                    throw new Exception(StdErr);
                else
                    throw new Exception(StdOut);
            }
            return StdOut;
        }

        /// <summary>
        /// Store a string to a tempfile, and execute that tempfile as a batch file
        /// </summary>
        /// <remarks>
        /// THIS FUNCTION IS VERY VERY VERY DANGEROUS IF THE SOURCE OF THE BATCH FILE IS NOT SECURE</remarks>
        /// <param name="Commands"></param>
        public static void RunBatchOfCommands(string Commands, bool WaitUntilExit = false, bool RunElevated = false)
        {
            // The batch file lives in the temp folder under this process's temp id.
            string TempFileName = MakeTempFileName("bat");
            try
            {
                // Saved as UTF-8 without a byte order mark.
                SaveText(TempFileName, Commands, null, false);
                RunProgram("cmd.exe", "/C \"" + TempFileName + "\"", null, WaitUntilExit, RunElevated);
            }
            finally
            {
                if (!WaitUntilExit)
                {
                    // When not waiting, cmd.exe may not have opened the file yet. The pause and
                    // the wait keep the file from being deleted before or while it runs.
                    System.Threading.Thread.Sleep(250);
                    WaitForFileNotOpenForWriting(TempFileName);
                }
                // This runs even when RunProgram throws, so the batch file is removed on failure
                // too.
                FileTools.DeleteFile(TempFileName);
            }
        }

        #endregion

        #region File and directory information functions

        public enum DirPathType { Unknown, Drive, Network }
        /// <summary>
        /// Return the directory path type, e.g. drive or network drive
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static DirPathType GetPathType(string DirPath)
        {
            // A colon in the second place means a drive path, and a leading \\ means UNC. Relative
            // paths and anything else are Unknown, which FormatLongPath rejects.
            if (DirPath.Length > 1 && DirPath[1] == ':')
                return DirPathType.Drive;
            else if (DirPath.StartsWith(@"\\"))
                return DirPathType.Network;
            else
                return DirPathType.Unknown;
        }

        /// <summary>
        /// Return the drive letter of the drive the file is on (including the \), e.g. C:\.
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static string GetFileDrive(string FileName)
        {
            // Returns the drive as two upper-case characters without a separator, so "c:\x" gives
            // "C:".
            if (GetPathType(FileName) != DirPathType.Drive)
                return string.Empty;
            else
                return FileName.Substring(0, 2).ToUpper();
        }

        /// <summary>
        /// Return true if the drive is an external drive
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static bool IsRemovableDrive(string FileName)
        {
            try
            {
                if (GetPathType(FileName) != DirPathType.Drive)
                    return false;
                string Drive = GetFileDrive(FileName);
                if (!DirectoryExists(Drive + @"\")) //IMPORTANT if you don't add the \ it throws an exception
                    return false;
                // DriveInfo accepts a bare letter, and any failure, such as a drive that is not
                // ready, gives false.
                DriveInfo Info = new DriveInfo(Drive[0].ToString());
                return (Info.DriveType == DriveType.Removable);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Return the machine name of a network file
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static string GetFileNetworkName(string FileName)
        {
            if (GetPathType(FileName) != DirPathType.Network)
                return string.Empty;
            else
                return @"\\" + StrTools.TextBeforeItem(StrTools.Right(FileName, FileName.Length - 2), @"\", true);
        }

        /// <summary>
        /// Return the name of the file from a construction of the file path, drive letter, and file name.  Does not include the drive path.
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        public static string GetFileName(string FilePath)
        {
            try
            {
                return Path.GetFileName(FilePath);
            }
            catch (Exception E)
            {
                throw new Exception("FileTools.GetFileName failed for file:" + FilePath, E);
            }
        }

        /// <summary>
        /// Return the path of the file from a construction of the file path, drive letter, and file name.  Does not include the file name.  Does not include a trailing \.
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static string GetFilePath(string FileName)
        {
            // Examples: "C:\a\b.txt" gives "C:\a", "C:\b.txt" gives "C:" without a separator,
            // "\b.txt" gives "\" and "b.txt" gives an empty string.
            int Index = FileName.LastIndexOf(Path.DirectorySeparatorChar);
            if (Index < 0)
                return string.Empty;
            if (Index == 0)
                return Path.DirectorySeparatorChar.ToString();
            else
                return FileName.Substring(0, Index).TrimEnd(Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Return the file extension, including the period.
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static string GetFileExt(string FileName)
        {
            // A dot before the last separator belongs to a folder, so "C:\v1.2\readme" has no
            // extension. "a.tar.gz" gives ".gz", and a trailing dot gives ".".
            int Index = FileName.LastIndexOf('.');
            int PrevDir = FileName.LastIndexOf(Path.DirectorySeparatorChar);
            if ((Index < 0) || (Index < PrevDir)) //No extension, or . is in the directory path, not the file name 
                return string.Empty;
            else
                return FileName.Substring(Index, FileName.Length - Index);
        }

        /// <summary>
        /// Return the filename without the extension.  So C:\windows\readme.txt, returns C:\windows\readme.
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static string GetFileNameNoExt(string FileName)
        {
            //Not all file paths have an extension (e.g. Linux)
            return FileName.Substring(0, FileName.Length - GetFileExt(FileName).Length);
        }

        /// <summary>
        /// Return the same filename but with a different extension.  New extension does not need to include the .
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static string FileNameChangeExt(string FileName, string NewExtension)
        {
            // NewExtension is given without the dot, so "C:\a.txt" with "csv" gives "C:\a.csv". A
            // name without an extension gains one.
            return GetFileNameNoExt(FileName) + "." + NewExtension;
        }

        /// <summary>
        /// Return a copy of the provided filename, but with a prefix added to the filename (prefix + filename).
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="Prefix"></param>
        /// <returns></returns>
        public static string FileNameAddPrefix(string FileName, string Prefix)
        {
            // The prefix goes before the name part only, so "C:\a\b.txt" with "x_" gives
            // "C:\a\x_b.txt".
            return CombinePath(FileTools.GetFilePath(FileName), Prefix + FileTools.GetFileName(FileName));
        }

        /// <summary>
        /// Return a copy of the provided filename, but with a suffix added to the filename (filename + suffix).
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="Suffix"></param>
        /// <returns></returns>
        public static string FileNameAddSuffix(string FileName, string Suffix)
        {
            string Ext = GetFileExt(FileName);
            // The suffix goes before the extension, so "C:\a\b.txt" with "_1" gives
            // "C:\a\b_1.txt". Without an extension it is appended.
            return FileName.Substring(0, FileName.Length - Ext.Length) + Suffix + Ext;
        }

        /// <summary>
        /// Combine each path provided adding a \ between each part, but only if required. provides at least one \ in the partial path, if Parts is empty.
        /// </summary>
        /// <remarks>Handled missing \'s, extra slashes \\, etc if the path is specified correctly then it will work, but it may not always match back slash positions. e.g. CombinePath("C:\x\","\\abc","123") gives "C:\x\abc\123" as does CombinePath("C:/x/","\\abc","123")  (both \ and / path markers are supported</remarks>
        /// <param name="Parts"></param>
        /// <returns></returns>
        public static string CombinePath(params string[] Parts)
        {
            StringBuilder Result = new StringBuilder();
            // Null and empty parts are skipped, and no parts at all give an empty string.
            foreach (string Part in Parts)
                if (!string.IsNullOrEmpty(Part))
                {
                    //Fix up slash repeat and missing slashes
                    if (Result.Length == 0)
                        Result.Append(Part.TrimEnd(Path.DirectorySeparatorChar));
                    else
                        Result.Append(Part.Trim(Path.DirectorySeparatorChar));
                    // The first part keeps its leading separators, so a UNC start such as \\srv
                    // survives; later parts lose separators at both ends. For example, ("C:\x\",
                    // "\abc", "123") gives "C:\x\abc\123".
                    Result.Append(Path.DirectorySeparatorChar);
                }
            // Removes the separator appended after the last part.
            if (Result.Length > 0)
                Result.Length--;
            return Result.ToString();
        }

        /// <summary>
        /// Return the full path of a file or directory (without a trailing \), or the same path unchanged if it cannot be resolved
        /// </summary>
        /// <param name="APath"></param>
        /// <returns></returns>
        public static string CompletePath(string APath)
        {
            try
            {
                // Relative paths resolve against the current directory. The trailing separator is
                // trimmed, so "C:\" comes back as "C:", and any failure returns the input
                // unchanged.
                return System.IO.Path.GetFullPath(APath).TrimEnd(System.IO.Path.DirectorySeparatorChar);
            }
            catch
            {
                return APath;
            }
        }

        /// <summary>
        /// Expands a shorthand path and filename to the more common long version
        /// </summary>
        /// <param name="ShortPath"></param>
        /// <returns></returns>
        public static string ExpandShortPath(string ShortPath)
        {
            StringBuilder LongPath = new StringBuilder(255);
            Kernel32.GetLongPathName(ShortPath, LongPath, LongPath.Capacity);
            return LongPath.ToString();
        }

        /// <summary>
        /// Characters that are not valid in a file name
        /// </summary>
        /// <returns></returns>
        public static string InvalidFileNameChars()
        {
            // Both separators and the colon are in this list, so a full path always fails these
            // checks; pass a single name.
            return "\\/:*?\"<>|";
        }

        /// <summary>
        /// Replace any invalid chars in a file name replating them with the Replacement string
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="Replacement"></param>
        /// <returns></returns>
        public static string ReplaceInvalidFileNameChars(string FileName, string Replacement = "_")
        {
            StringBuilder Result = new StringBuilder();
            foreach (char Ch in FileName)
            {
                // Each invalid character is replaced by the whole Replacement string, so "a:b?c"
                // gives "a_b_c".
                if (InvalidFileNameChars().Contains(Ch.ToString()))
                    Result.Append(Replacement);
                else
                    Result.Append(Ch);
            }
            return Result.ToString();
        }

        /// <summary>
        /// Return true if the filename contains any of the InvalidFileNameChars
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static bool ContainsInValidFileNameChars(string FileName)
        {
            string Chars = InvalidFileNameChars();
            for (int i = 0; i < Chars.Length; i++)
            {
                char Ch = Chars[i];
                if (FileName.Contains(Ch.ToString()))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Throw an exception if the filename contains any invalid file name chars (including chars that look like a path delimiter.
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static void CheckContainsInValidFileNameChars(string FileName)
        {
            if (ContainsInValidFileNameChars(FileName))
            {
                throw new Exception("File name contains invalid characters: " + FileName);
            }
        }

        /// <summary>
        /// Add a numeric suffix to a file name (space, not underscore) if the file exists.  If the same is provided then it will be returned
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="IncludeSpace"></param>
        /// <returns></returns>
        public static string MakeFileNameUniqueByNumber(string FileName, bool IncludeSpace = true)
        {
            if (!FileExists(FileName))
                return FileName;//Its unique alreay

            string NewFileName = GetFileNameNoExt(FileName);
            string Ext = GetFileExt(FileName);
            string LeadSpace;
            if (IncludeSpace)
                LeadSpace = " ";
            else
                LeadSpace = "";

            // Numbering starts at 2, or at the number the given name already carries.
            int NextNumber = GetFileNameUniqueSuffixNumber(FileName, IncludeSpace);
            //In case the filename contains a ending (2) on its own that we didn't remove - fix that now to ensure a new file name
            if (NextNumber < 2)
                NextNumber = 2;

            // An existing " (n)" is stripped before searching, so "Report (3).txt" searches for
            // "Report (*).txt" rather than yielding "Report (3) (4).txt".
            NewFileName = System.Text.RegularExpressions.Regex.Replace(NewFileName, LeadSpace + @"\([0-9]+\)$", string.Empty);

            // Every sibling matching the numbered pattern pushes the number past the highest in
            // use. For example, "Report.txt" with "Report (2).txt" and "Report (5).txt" present
            // gives "Report (6).txt".
            foreach (DirectoryListItem Item in DirectoryGetFiles(GetFilePath(FileName), GetFileName(NewFileName) + LeadSpace + "(*)" + Ext))
            {
                int D = FileTools.GetFileNameUniqueSuffixNumber(Item.FileName, IncludeSpace);
                if (D >= NextNumber)
                    NextNumber = D + 1;
            }
            return NewFileName + LeadSpace + "(" + NextNumber.ToString() + ")" + Ext;
        }

        /// <summary>
        /// Add a numeric suffix to a dir name (space, not underscore) if the dir exists.  If the name is already unique return it
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="IncludeSpace"></param>
        /// <returns></returns>
        public static string MakeDirNameUniqueByNumber(string FileName, bool IncludeSpace = true)
        {
            if (!DirectoryExists(FileName))
                return FileName;//Its unique alreay

            // Same scheme as MakeFileNameUniqueByNumber, but counting existing subdirectories.
            string NewFileName = GetFileNameNoExt(FileName);
            string Ext = GetFileExt(FileName);
            string LeadSpace;
            if (IncludeSpace)
                LeadSpace = " ";
            else
                LeadSpace = "";

            int NextNumber = GetFileNameUniqueSuffixNumber(FileName, IncludeSpace);
            //In case the filename contains a ending (2) on its own that we didn't remove - fix that now to ensure a new file name
            if (NextNumber < 2)
                NextNumber = 2;

            NewFileName = System.Text.RegularExpressions.Regex.Replace(NewFileName, LeadSpace + @"\([0-9]+\)$", string.Empty);

            foreach (DirectoryListItem Item in DirectoryGetSubDirs(GetFilePath(FileName), GetFileName(NewFileName) + LeadSpace + "(*)" + Ext))
            {
                int D = FileTools.GetFileNameUniqueSuffixNumber(Item.FileName, IncludeSpace);
                if (D >= NextNumber)
                    NextNumber = D + 1;
            }
            return NewFileName + LeadSpace + "(" + NextNumber.ToString() + ")" + Ext;
        }

        public static int GetFileNameUniqueSuffixNumber(string FileName, bool IncludeSpace)
        {
            string LeadSpace;
            if (IncludeSpace)
                LeadSpace = " ";
            else
                LeadSpace = "";

            //Get number from a file (0) if filename is file (0).  If there is no (n) then return -1
            System.Text.RegularExpressions.Match FileMatch = System.Text.RegularExpressions.Regex.Match(GetFileNameNoExt(FileName), LeadSpace + @"\([0-9]+\)$");
            // Only a number at the very end of the name part counts, with a leading space when
            // IncludeSpace is set: "Report (12).txt" gives 12 and "Report.txt" gives -1. Trim
            // removes that space, so the parentheses sit at the ends of the string.
            string FileMatchStr = FileMatch.Value.Trim();
            // int.Parse throws on digits too large for an int.
            if (FileMatch != null && !string.IsNullOrEmpty(FileMatch.Value))
                return int.Parse(FileMatchStr.Substring(1, FileMatchStr.Length - 2));
            else
                return -1;
        }

        /// <summary>
        /// Reduce the length of a filepath by replacing directories with .
        /// </summary>
        /// <param name="LongPathName"></param>
        /// <param name="WantedLength"></param>
        /// <returns></returns>
        public static string CompactPath(string LongPathName, int WantedLength)
        {
            // The buffer holds WantedLength characters plus the terminating null.
            StringBuilder Buffer = new StringBuilder(WantedLength + 1);
            Kernel32.PathCompactPathEx(Buffer, LongPathName, WantedLength + 1, 0);
            return Buffer.ToString();
        }

        /// <summary>
        /// Display the Windows File Properties Windows for a file
        /// </summary>
        /// <param name="FileName"></param>
        public static void ShowWindowsFilePropertiesWindow(string FileName)
        {
            Shell32.SHELLEXECUTEINFO info = new Shell32.SHELLEXECUTEINFO();
            info.lpFile = FileName;
            // SEE_MASK_INVOKEIDLIST lets the "properties" verb open the shell's property sheet;
            // cbSize must be set before the call.
            info.fMask = Shell32.SEE_MASK_INVOKEIDLIST;
            info.lpVerb = "properties";
            info.lpParameters = "";
            info.nShow = Shell32.SW_SHOW;
            info.cbSize = Marshal.SizeOf(info);
            // Win32Exception picks up the last error set by the failed call.
            if (!Shell32.ShellExecuteEx(ref info))
                throw (new Win32Exception());
        }

        /// <summary>
        /// Set if a file or directory is readonly.   The directory does need to exists.
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="ReadOnly"></param>
        public static void SetFileReadOnly(string FileName, bool ReadOnly)
        {
            // Long paths go through the native attribute calls with the \\?\ prefix; short paths
            // use File.
            if (!IsLongPath(FileName))
            {
                FileAttributes FA = File.GetAttributes(FileName);
                if (ReadOnly)
                {
                    // Attributes are written only when the bit has to change.
                    if ((FA & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
                        File.SetAttributes(FileName, FA | FileAttributes.ReadOnly);
                }
                else
                {
                    // XOR clears the bit here only because the bit is known to be set.
                    if ((FA & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        File.SetAttributes(FileName, FA ^ FileAttributes.ReadOnly);
                }
            }
            else
            {
                FileName = FormatLongPath(FileName);
                FileAttributes FA = (FileAttributes)Kernel32.GetFileAttributes(FileName);
                if (ReadOnly)
                {
                    if ((FA & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
                        Kernel32.SetFileAttributes(FileName, FA | FileAttributes.ReadOnly);
                }
                else
                {
                    if ((FA & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        Kernel32.SetFileAttributes(FileName, FA ^ FileAttributes.ReadOnly);
                }
            }
        }

        /// <summary>
        /// Get if a file or directory is readonly.  The directory does need to exists.
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="ReadOnly"></param>
        public static bool GetFileReadOnly(string FileName)
        {
            if (!IsLongPath(FileName))
                return (File.GetAttributes(FileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
            else
            {
                FileName = FormatLongPath(FileName);
                return (Kernel32.GetFileAttributes(FileName) & 0x1) == 0x1;//0x1 == FileAttrributes.readonly
            }
        }

        /// <summary>
        /// Return true is a file can be read and written, or can be created if it does not exist
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static bool FileWritePermission(string FileName)
        {
            try
            {
                if (!IsLongPath(FileName) && !FileExists(FileName))
                {
                    new FileIOPermission(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, FileName).Demand();
                    return true;
                }
                else
                {
                    // For a long path or an existing file, this clears read-only, opens the file
                    // for read and write, and restores the flag in finally. A missing long-path
                    // file fails the open and gives false.
                    bool ReadOnlyFile = GetFileReadOnly(FileName);
                    if (ReadOnlyFile)
                        SetFileReadOnly(FileName, false);
                    try
                    {
                        using (NewFileStream(FileName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                        {
                            return true;
                        }
                    }
                    finally
                    {
                        if (ReadOnlyFile)
                            SetFileReadOnly(FileName, true);
                    }



                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Return true if you can write a file to a directory
        /// </summary>
        /// <param name="DirPath"></param>
        /// <returns></returns>
        public static bool DirWritePermission(string DirPath)
        {
            try
            {
                // A uniquely named probe file is created in the folder and deleted in finally.
                string TempFile = CombinePath(DirPath, MakeTempName());
                try
                {
                    using (NewFileStream(TempFile, FileMode.Create, FileAccess.Write, FileShare.Read)) { }
                    // If the delete in finally throws, that exception replaces this return and the
                    // outer catch gives false.
                    return true;
                }
                finally
                {
                    DeleteFile(TempFile);
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Throw an exception if we do not have write permission to the dir.  Directory must exist
        /// </summary>
        /// <param name="DirPath"></param>
        public static void CheckRequiredDirAccess(string DirPath)
        {
            // Existence is checked first, so a missing folder gets its own message rather than a
            // permission one.
            if (!DirectoryExists(DirPath))
                throw new Exception("Required folder does not exist: " + DirPath);
            if (!DirWritePermission(DirPath))
                throw new Exception("User " + SystemInfo.WindowsUserName + " does not have permission to write to required folder: " + DirPath);
        }

        /// <summary>
        /// Return when a file is no longer open, e.g. being uploaded or otherwise changed, or throw an exception if not possible to be sure after timeout 
        /// </summary>
        /// <param name="FileName"></param>
        public static void WaitForFileIsNotOpen(string FileName, TimeSpan Timeout)
        {
            DateTime Start = DateTime.Now;
            // FileIsOpen is also true for a missing or inaccessible file, so such a file waits the
            // full timeout and then throws.
            while (FileIsOpen(FileName))
            {
                // Polls every 100 ms. The timeout is tested after each sleep, so the wait can run
                // up to about 100 ms over; the 5 second default allows about 50 polls.
                System.Threading.Thread.Sleep(100);
                if ((DateTime.Now - Start) > Timeout)
                    throw new Exception("Timed out waiting for file \"" + FileName + "\" to close");
            }
        }

        /// <summary>
        /// Return when a file is no longer open, e.g. being uploaded or otherwise changed
        /// </summary>
        /// <param name="FileName"></param>
        public static void WaitForFileIsNotOpen(string FileName)
        {
            WaitForFileIsNotOpen(FileName, new TimeSpan(0, 0, 5));
        }


        /// <summary>
        /// return true if the file is open and cannot be read or written
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static bool FileIsOpen(string FileName)
        {
            try
            {
                // This asks for read and write with no sharing, which fails while any other handle
                // is open. Every failure, including a missing file or denied access, counts as
                // open.
                using (NewFileStream(FileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    return false;
                }
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Return true if the file is open (for writing)
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static bool FileIsOpenForWriting(string FileName)
        {
            try
            {
                // This fails while another handle has write access or was opened without write
                // sharing. Any other failure also counts as open.
                using (NewFileStream(FileName, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
                {
                    return false;
                }
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// There is no timeout. A missing or inaccessible file counts as open for writing, so this
        /// returns only once the file can be opened that way.
        /// </summary>
        public static void WaitForFileNotOpenForWriting(string FileName)
        {
            while (FileIsOpenForWriting(FileName))
                System.Threading.Thread.Sleep(250);
        }

        public static bool CanOpenFile(string FileName)
        {
            try
            {
                using (NewFileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        public static bool CanOpenFileForWriting(string FileName)
        {
            try
            {
                // Append creates the file when it does not exist, so a successful check can leave
                // an empty file behind.
                using (NewFileStream(FileName, FileMode.Append, FileAccess.Write, FileShare.Read))
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        public static bool CanReadFileWithoutItBeingChanged(string FileName)
        {
            try
            {
                // Sharing read only keeps other writers out, so success means no other handle
                // currently has write access.
                using (NewFileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Return true if the file has been locked
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static bool FileIsLocked(string FileName)
        {
            try
            {
                // Sharing read and write tolerates ordinary readers and writers. Failure means
                // some handle denies this access, or the file is missing or inaccessible.
                using (NewFileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    return false;
                }
            }
            catch
            {
                return true;
            }
        }

        public static void AddFileReadAndExecutePermissionToMachineUsers(string FileName)
        {
            AddFileReadAndExecutePermission(FileName, "Users");
        }

        public static void AddFileReadAndExecutePermission(string FileName, string Account)
        {
            AddFileSecurity(FileName, Account, FileSystemRights.ReadAndExecute, AccessControlType.Allow);
        }

        public static void AddFileSecurity(string FileName, string Account, FileSystemRights Rights, AccessControlType ControlType)
        {
            // This is a read-modify-write of the file's ACL, and the rule carries no inheritance
            // flags.
            FileSecurity FS = File.GetAccessControl(FileName);
            FS.AddAccessRule(new FileSystemAccessRule(Account, Rights, ControlType));
            File.SetAccessControl(FileName, FS);
        }

        public static void RemoveFileSecurity(string FileName, string Account, FileSystemRights Rights, AccessControlType ControlType)
        {
            FileSecurity FS = File.GetAccessControl(FileName);
            FS.RemoveAccessRule(new FileSystemAccessRule(Account, Rights, ControlType));
            File.SetAccessControl(FileName, FS);
        }

        /// <summary>
        /// Sets the last write time of the file to the passed in time.  Useful for ensuring later files are always replaced with older ones, regardless of .Net caching file dates/times.
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="WriteTime"></param>
        /// <param name="AlsoCreationTime"></param>
        public static void SetFileLastWriteTimeUtc(string FileName, DateTime WriteTime, bool AlsoCreationTime = false)
        {
            // Marking the value Unspecified makes the UTC setters and ToFileTimeUtc take it as
            // already UTC; a value of Local kind would otherwise be converted a second time. The
            // last access time is set to the same value.
            WriteTime = DateTime.SpecifyKind(WriteTime, DateTimeKind.Unspecified);
            if (!IsLongPath(FileName))
            {
                if (AlsoCreationTime)
                    File.SetCreationTimeUtc(FileName, WriteTime);
                File.SetLastWriteTimeUtc(FileName, WriteTime);
                File.SetLastAccessTimeUtc(FileName, WriteTime);
            }
            else
            {
                // SetFileTime needs a handle with write access, and read/write sharing lets this
                // succeed while others have the file open.
                using (FileStream FS = NewFileStream(FileName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
                {
                    unsafe
                    {
                        Kernel32.FILE_TIME FT = new Kernel32.FILE_TIME(WriteTime.ToFileTimeUtc());
                        if (AlsoCreationTime)
                        {
                            // SetFileTime takes creation, last access and last write in that
                            // order; a null pointer leaves that time unchanged.
                            if (!Kernel32.SetFileTime(FS.SafeFileHandle, &FT, &FT, &FT))
                                throw new Win32Exception();
                        }
                        else
                        {
                            if (!Kernel32.SetFileTime(FS.SafeFileHandle, null, &FT, &FT))
                                throw new Win32Exception();
                        }
                    }
                }
            }
        }

        public static void SetFileLastWriteTime(string FileName, DateTime WriteTime, bool AlsoCreationTime = false)
        {
            if (!IsLongPath(FileName))
            {
                if (AlsoCreationTime)
                    File.SetCreationTime(FileName, WriteTime);
                File.SetLastWriteTime(FileName, WriteTime);
                File.SetLastAccessTime(FileName, WriteTime);
            }
            else
            {
                // Long paths convert to UTC and reuse the native branch. A value of Unspecified
                // kind is taken as local time.
                SetFileLastWriteTimeUtc(FileName, WriteTime.ToUniversalTime(), AlsoCreationTime);
            }
        }


        /// <summary>
        /// Opens and closes a file, ensuring the modified time is updated
        /// </summary>
        /// <param name="FileName"></param>
        public static void TouchFile(string FileName)
        {
            // OpenOrCreate creates an empty file when it is missing; nothing is written.
            using (NewFileStream(FileName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))
            {
            }
        }

        /// <summary>
        /// Delete the file if it exists, and optionally if readonly set it to not readonly, then delete it, else don't
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="DeleteReadOnlyFile"></param>
        public static void DeleteFile(string FileName, bool DeleteReadOnlyFile)
        {
            // A missing file is not an error. Without DeleteReadOnlyFile, a read-only file makes
            // the delete throw.
            if (!FileExists(FileName))
                return;
            if (DeleteReadOnlyFile)
                SetFileReadOnly(FileName, false);
            DeleteFileInternal(FileName);
        }

        /// <summary>
        /// Delete the file if it exists, retrying multiple times with 1s delay after performing checks about file existing before/after the delete and trying to doing a robust delete after 2 failed attempts
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="DeleteReadOnlyFile"></param>
        public static void DeleteFileWithChecks(string FileName, bool DeleteReadOnlyFile = false)
        {
            if (!FileExists(FileName))
                return;
            if (DeleteReadOnlyFile)
                SetFileReadOnly(FileName, false);

            int RetryCnt = 0;
            while (true)
            {
                try
                {
                    RetryCnt++;
                    // Up to DeleteRetryCnt (3) attempts are made, one second apart, so a stubborn
                    // file fails after about two seconds of waiting.
                    DeleteFileInternal(FileName);
                    if (FileExists(FileName))
                        //Actually there is a case where the .net class file lib will throw an exception but the file is deleted on retry, so keep retrying file.exists is false or the exception is thrown
                        throw new Exception("Delete failed");
                }
                catch (Exception E)
                {
                    if (!FileExists(FileName))
                        break;//It was deleted - don't retry

                    //Special handling, nothing worked after 3 trys
                    if (RetryCnt >= DeleteRetryCnt)
                    {
                        string Msg = "Cannot delete file \"" + FileName + "\"";
                        // The message picks a likely cause: "in use" if the file cannot be opened
                        // for writing, otherwise permissions.
                        if (FileIsOpenForWriting(FileName))
                            Msg += ", it may be in use";
                        else
                            Msg += ", please check you have permissions on this file to delete it";
                        throw new Exception(Msg, E);
                    }
                    System.Threading.Thread.Sleep(1000);
                    // A file that vanished during the pause ends the loop as a success.
                    if (FileExists(FileName))
                        continue;

                    break; //The file was deleted even though an exception was thrown
                }
                break;
            }
        }

        private const int DeleteRetryCnt = 3;

        private static void DeleteFileInternal(string FileName)
        {
            if (!IsLongPath(FileName))
                File.Delete(FileName);
            else
            {
                if (!Kernel32.DeleteFile(FormatLongPath(FileName)))
                    throw new Win32Exception();
            }
        }

        /// <summary>
        /// Delete a file if it exists
        /// </summary>
        /// <param name="FileName"></param>
        public static void DeleteFile(string FileName)
        {
            DeleteFile(FileName, false);
        }

        public static void DeleteDirectory(string DirectoryPath, bool DeleteContents, bool DeleteEmptyParentDirs, string KeepParentRoot)
        {
            // A missing directory is skipped without error, but failure to delete an existing one
            // propagates.
            if (DirectoryExists(DirectoryPath))
                DeleteDirectoryInternal(DirectoryPath, DeleteContents);

            if (!DeleteEmptyParentDirs)
                return;
            try
            {
                // From here on the parent is examined, and every failure while climbing is
                // swallowed.
                DirectoryPath = FileTools.GetFilePath(DirectoryPath);
                // Climbing stops at KeepParentRoot, compared case-insensitively with a parent path
                // that has no trailing separator, so KeepParentRoot must be given without a
                // trailing \. An empty KeepParentRoot disables the stop.
                if ((KeepParentRoot != string.Empty) && (DirectoryPath.ToLower() == KeepParentRoot.ToLower()))
                    return;
                // The parent is removed only when empty, and the climb continues from it; a parent
                // with contents ends the climb.
                if (!DirectoryExists(DirectoryPath) || !DirectoryHasContents(DirectoryPath))
                    DeleteDirectory(DirectoryPath, false, true, KeepParentRoot);
            }
            catch { }
        }

        private static void DeleteDirectoryInternal(string DirectoryPath, bool DeleteContents)
        {
            // RemoveDirectory only removes empty directories, so the contents go first. Files lose
            // their read-only flag before deletion.
            if (DeleteContents)
            {
                foreach (DirectoryListItem DLI in FileTools.DirectoryGetList(DirectoryPath, "*.*", false))
                {
                    string SourceFullPath = CombinePath(DirectoryPath, DLI.FileName);
                    if (DLI.Info.Directory)
                        DeleteDirectory(SourceFullPath, !DLI.Info.SymbolicSoftLink);
                    else
                        DeleteFile(SourceFullPath, true);
                }
            }
            if (IsLongPath(DirectoryPath))
                DirectoryPath = FileTools.FormatLongPath(DirectoryPath);

            // The native call is used for short paths too; only long paths get the \\?\ prefix.
            if (!Kernel32.RemoveDirectory(DirectoryPath))
                throw new Win32Exception();
        }


        /// <summary>
        /// Delete a directory, optionally deleting any files or subdirectories within it and any empty parent directories.
        /// </summary>
        /// <param name="DirectoryPath"></param>
        /// <param name="DeleteContents"></param>
        /// <param name="DeleteEmptyParentDirs"></param>
        public static void DeleteDirectory(string DirectoryPath, bool DeleteContents, bool DeleteEmptyParentDirs)
        {
            DeleteDirectory(DirectoryPath, DeleteContents, DeleteEmptyParentDirs, string.Empty);
        }

        /// <summary>
        /// Delete a drectory, optionally deleting any files or subdirectories within it
        /// </summary>
        /// <param name="DirectoryPath"></param>
        /// <param name="DeleteContents"></param>
        public static void DeleteDirectory(string DirectoryPath, bool DeleteContents)
        {
            DeleteDirectory(DirectoryPath, DeleteContents, false, string.Empty);
        }

        /// <summary>
        /// Delete an empty directory
        /// </summary>
        /// <param name="DirectoryPath"></param>
        public static void DeleteDirectory(string DirectoryPath)
        {
            DeleteDirectory(DirectoryPath, false, false, string.Empty);
        }

        /// <summary>
        /// Delete files or directories within a temp dir older than a timespan from now (use null for all).  Exceptions are caught and silently ignored. 
        /// </summary>
        /// <param name="TimeSpan"></param>
        /// <param name="DirectoryPath"></param>
        /// <param name="Pattern"></param>
        public static void DeleteOldItems(TimeSpan? Aged, string DirectoryPath, string Pattern = "*.*")
        {
            // With Aged null, every matching item is deleted, directories recursively. With an
            // age, only files whose local write time plus Aged is not after now are deleted. For
            // example, with 2 hours a file written at 10:00 goes from 12:00 on.
            foreach (DirectoryListItem DLI in DirectoryGetList(DirectoryPath, Pattern))
                if (Aged == null || (!DLI.Info.Directory && !(DLI.Info.LastWriteTimeLocal + Aged.Value > DateTime.Now)))
                {
                    // Each item's failure is swallowed so the rest are still processed.
                    try
                    {
                        string SourceFullPath = CombinePath(DirectoryPath, DLI.FileName);
                        if (DLI.Info.Directory)
                            DeleteDirectory(SourceFullPath, true);
                        else
                            DeleteFile(SourceFullPath, true);
                    }
                    catch { }
                }
        }

        /// <summary>
        /// Return if a directory is empty (false) or not
        /// </summary>
        /// <param name="DirectoryPath"></param>
        /// <returns></returns>
        public static bool DirectoryHasContents(string DirectoryPath)
        {
            if (!DirectoryExists(DirectoryPath))
                throw new Exception("The directory \"" + DirectoryPath + "\" does not exist");
            // Returns at the first entry. "." and ".." are never listed, so an empty folder gives
            // false.
            foreach (DirectoryListItem DLI in DirectoryGetList(DirectoryPath))
                return true;
            return false;
        }

        private static long ToLong(int High, int Low)
        {
            // Each half goes through uint first so a negative Low does not sign-extend over the
            // high bits. For example, High 1 and Low -1 give 0x1FFFFFFFF, which is 8,589,934,591.
            return ((long)((uint)High)) << 32 | ((uint)Low);
        }

        /// <summary>
        /// Return a list of files or directories in a directory include pattern with options
        /// </summary>
        /// <param name="DirectoryPath"></param>
        /// <param name="GetSoftLinkTargetinfo">Get the size and file information of the linked file not the soft link file</param>
        public static IEnumerable<DirectoryListItem> DirectoryGetList(string DirectoryPath, string FilePattern, bool GetSoftLinkTargetinfo = true)
        {
            // The pattern is appended as a path part, so FilePattern may be a plain name, which
            // makes this a lookup of a single entry.
            string SearchPath = CombinePath(DirectoryPath, FilePattern);

            //Support long names
            if (FileTools.IsLongPath(SearchPath))
                SearchPath = FileTools.FormatLongPath(SearchPath);

            IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

            Kernel32.WIN32_FIND_DATA FindData;
            // This is an iterator: FindFirstFile runs on the first MoveNext. The finally closes
            // the handle when enumeration ends or is disposed, including when a foreach is left
            // early.
            System.IntPtr Handle = Kernel32.FindFirstFile(SearchPath, out FindData);
            int TraceCount = 0;
            Logging.WriteLine(DirectoryPath + "," + FilePattern + "  Handle:" + Handle.ToString(), "DirectoryGetList");
            try
            {
                // An invalid handle yields nothing without throwing, so a missing folder, a denied
                // folder and no matches all look the same.
                if (Handle == INVALID_HANDLE_VALUE)
                {
                    Logging.WriteLine("  DGL: INVALID_HANDLE_VALUE", "DirectoryGetList");
                    yield break;
                }

                bool CFindNextFile = true;
                while (CFindNextFile)
                {
                    //Ignore current and parent directories
                    if (FindData.cFileName != "." && FindData.cFileName != "..")
                    {
                        DirectoryListItem Item;
                        try
                        {
                            Item = new DirectoryListItem(FindData.cFileName);
                            Item.Info.Attributes = FindData.dwFileAttributes;
                            bool LocalFileFound = false;
                            // For soft links, the item's info is replaced by that of the link's
                            // final target. If the target cannot be resolved, the link's own find
                            // data is used.
                            if (Item.Info.SymbolicSoftLink && GetSoftLinkTargetinfo)
                            {
                                try
                                {
                                    string LocalFile = GetSoftLinkTarget(CombinePath(DirectoryPath, Item.FileName));
                                    Item.Info = TryGetFileInfo(LocalFile);
                                    LocalFileFound = (Item.Info != null);
                                }
                                catch { }
                            }

                            if (!LocalFileFound)
                            {
                                // Size and times come from the find data, so ordinary entries are
                                // never opened.
                                Item.Info.Size = ToLong(FindData.nFileSizeHigh, FindData.nFileSizeLow);
                                try
                                {
                                    // Out-of-range file times throw in FromFileTimeUtc. Creation
                                    // time then falls back to 1 January 1980, and last write time
                                    // falls back to the creation time.
                                    Item.Info.CreationTimeUtc = DateTime.FromFileTimeUtc((((long)FindData.ftCreationTime.dwHighDateTime) << 32) + FindData.ftCreationTime.dwLowDateTime);
                                }
                                catch
                                {
                                    Item.Info.CreationTimeUtc = new DateTime(1980, 1, 1);
                                }
                                try
                                {
                                    Item.Info.LastWriteTimeUtc = DateTime.FromFileTimeUtc((((long)FindData.ftLastWriteTime.dwHighDateTime) << 32) + FindData.ftLastWriteTime.dwLowDateTime);
                                }
                                catch
                                {
                                    Item.Info.LastWriteTimeUtc = Item.Info.CreationTimeUtc;
                                }
                            }
                        }
                        catch (Exception E)
                        {
                            // Wrapped so the failing entry's full path appears in the message.
                            throw new Exception("Problem with file \"" + FileTools.CombinePath(DirectoryPath, FindData.cFileName) + "\"", E);
                        }
                        Logging.WriteLine("  DGL Handle:" + Handle.ToString() + ": " + Item?.ToString() + "   " + Item.Info?.ToString(), "DirectoryGetList");
                        TraceCount++;
                        yield return Item;
                    }
                    // FindNextFile returning false ends the list, whether there are no more
                    // entries or the call failed.
                    CFindNextFile = Kernel32.FindNextFile(Handle, out FindData);
                }
                Logging.WriteLine("  DGL Handle:" + Handle.ToString() + ": Total items:" + TraceCount.ToString(), "DirectoryGetList");
            }
            finally
            {
                Kernel32.FindClose(Handle);
            }
        }

        /// <summary>
        /// Return a list of files or directories in a directory
        /// </summary>
        /// <param name="DirectoryPath"></param>
        public static IEnumerable<DirectoryListItem> DirectoryGetList(string DirectoryPath)
        {
            return DirectoryGetList(DirectoryPath, "*.*");
        }

        /// <summary>
        /// Return a list of files or directories in a directory include pattern, and exclude pattern, sorted with directories first then files.  e.g. DirectoryGetSortedList("C:\windows\,"*bat;","*.tmp;*.log")
        /// </summary>
        /// <param name="DirectoryPath"></param>
        public static IEnumerable<DirectoryListItem> DirectoryGetSortedList(string DirectoryPath, bool IncludeDirectories = true, bool IncludeFiles = true, string IncludePatterns = "*.*", string ExcludePatterns = "")
        {
            // Being an iterator, this check throws on the first MoveNext, not at the call.
            if (!IncludeFiles && !IncludeDirectories)
                throw new Exception("DirectoryGetSortedList you must include files and/or directories");
            // Keys are the upper-cased names, so an entry matched by several include patterns is
            // listed once and excludes remove it regardless of case.
            FileNameSortedList<DirectoryListItem> List = new FileNameSortedList<DirectoryListItem>();
            string[] Items = IncludePatterns.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string Pattern in Items)
            {
                // An entry is kept when it is a directory and directories are wanted, or a file
                // and files are wanted.
                foreach (DirectoryListItem DLI in DirectoryGetList(DirectoryPath, Pattern.Trim()))
                    if ((DLI.Info.Directory == IncludeDirectories) || (DLI.Info.File == IncludeFiles))
                    {
                        string Key = DLI.FileName.ToUpper();
                        if (!List.ContainsKey(Key))
                            List.Add(Key, DLI);
                    }
            }

            // Excludes are listed from the folder with the same filter and then removed by name.
            string[] ExItems = ExcludePatterns.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string Pattern in ExItems)
            {
                foreach (DirectoryListItem DLI in DirectoryGetList(DirectoryPath, Pattern.Trim()))
                    if ((DLI.Info.Directory == IncludeDirectories) || (DLI.Info.File == IncludeFiles))
                    {
                        List.Remove(DLI.FileName.ToUpper());
                    }
            }
            // Directories are yielded first, then files, each in the order FileNameSortedList
            // keeps.
            foreach (KeyValuePair<string, DirectoryListItem> Item in List)
                if (Item.Value.Info.Directory)
                    yield return Item.Value;
            foreach (KeyValuePair<string, DirectoryListItem> Item in List)
                if (Item.Value.Info.File)
                    yield return Item.Value;
        }

        /// <summary>
        /// Return a list of directory items sorted by name, that are files, matching the include pattern and filtered using the exclude pattern
        /// </summary>
        /// <param name="DirectoryPath"></param>
        /// <param name="IncludePatterns"></param>
        /// <param name="ExcludePatterns"></param>
        /// <returns></returns>
        public static IEnumerable<DirectoryListItem> DirectoryGetFiles(string DirectoryPath, string IncludePatterns = "*.*", string ExcludePatterns = "")
        {
            return DirectoryGetSortedList(DirectoryPath, false, true, IncludePatterns, ExcludePatterns);
        }

        /// <summary>
        /// Return a list the first file or null if not files found.  Convenient for searching for 1 file - quick and easy to code avoids a loop, and directory is searched only once no matter how many files.
        /// </summary>
        /// <param name="DirectoryPath"></param>
        /// <param name="IncludePatterns"></param>
        /// <param name="ExcludePatterns"></param>
        /// <returns></returns>
        public static DirectoryListItem DirectoryGetFirstFile(string DirectoryPath, string IncludePatterns = "*.*", string ExcludePatterns = "")
        {
            // Returns the first item in directory-then-name order, or null when nothing matches or
            // the folder is missing.
            foreach (DirectoryListItem Item in DirectoryGetFiles(DirectoryPath, IncludePatterns, ExcludePatterns))
                return Item;
            return null;
        }

        /// <summary>
        /// Return a list of directory items sorted by name, that are directories, matching the include pattern and filtered using the exclude pattern
        /// </summary>
        /// <param name="DirectoryPath"></param>
        /// <param name="IncludePatterns"></param>
        /// <returns></returns>
        public static IEnumerable<DirectoryListItem> DirectoryGetSubDirs(string DirectoryPath, string IncludePatterns, string ExcludePatterns)
        {
            return DirectoryGetSortedList(DirectoryPath, true, false, IncludePatterns, ExcludePatterns);
        }

        public static IEnumerable<DirectoryListItem> DirectoryGetSubDirs(string DirectoryPath, string IncludePatterns)
        {
            return DirectoryGetSubDirs(DirectoryPath, IncludePatterns, string.Empty);
        }

        public static IEnumerable<DirectoryListItem> DirectoryGetSubDirs(string DirectoryPath)
        {
            return DirectoryGetSubDirs(DirectoryPath, "*", string.Empty);
        }


        #region Soft Links

        /// <summary>
        /// Get the actual file and path that a softlink points to
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static string GetSoftLinkTarget(string FileName)
        {
            // BackupSemantics is needed to open a directory handle, so directory links work as
            // well.
            SafeFileHandle Handle = CreateFileHandle(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, Kernel32.EFileAttributes.BackupSemantics);
            try
            {
                var Builder = new StringBuilder(5000);
                // Flags 0 ask for the normalized path with a drive letter, which normally starts
                // with \\?\.
                if (Kernel32.GetFinalPathNameByHandle(Handle, Builder, (uint)5000, 0) == 0)
                    throw new Win32Exception();

                return Builder.ToString();
            }
            finally
            {
                // The handle is released even when the call fails.
                Handle.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// Retrive file stats from a file
        /// </summary>
        /// <param name="FileName"></param>
        public static FileInfoCache GetFileInfo(string FileName, bool GetSoftLinkTargetinfo = true)
        {
            // Throws only when no entry matches.
            FileInfoCache Result = TryGetFileInfo(FileName, GetSoftLinkTargetinfo);
            if (Result == null)
                throw new Exception("File \"" + FileName + "\" does not exist");
            return Result;
        }

        public static FileInfoCache TryGetFileInfo(string FileName, bool GetSoftLinkTargetinfo = true)
        {
            // The file name is passed as a find pattern, so wildcards in it match other entries
            // and the first match is returned.
            foreach (DirectoryListItem Item in DirectoryGetList(GetFilePath(FileName), GetFileName(FileName), GetSoftLinkTargetinfo))
                return Item.Info;
            return null;
        }
        #endregion

        #region File manipulation functions - copy, move, delete

        /// <summary>
        /// Carries the file names and the caller's callback into the CopyFileEx progress routine,
        /// which receives only raw handles.
        /// </summary>
        private class CopyProgressData
        {
            private string _SourceFileName;
            private string _DestFileName;
            private CopyFileCallback _Callback;
            private object _Data;

            public CopyProgressData(string SourceFileName, string DestFileName, CopyFileCallback Callback, object Data)
            {
                _SourceFileName = SourceFileName;
                _DestFileName = DestFileName;
                _Callback = Callback;
                _Data = Data;
            }

            public int CallbackHandler(long totalFileSize, long totalBytesTransferred, long streamSize, long streamBytesTransferred, int streamNumber, int callbackReason, IntPtr sourceFile, IntPtr destinationFile, IntPtr data)
            {
                // When AppStatus.LongOperation(true) returns false, the routine returns
                // Kernel32.COPY_FILE_FAIL_IF_EXISTS instead of consulting the caller's callback.
                if (!AppStatus.LongOperation(true))
                    return Kernel32.COPY_FILE_FAIL_IF_EXISTS;
                else
                {
                    if (_Callback != null)
                        return (int)_Callback(_SourceFileName, _DestFileName, _Data, totalFileSize, totalBytesTransferred);
                    else
                        return Kernel32.PROGRESS_CONTINUE;
                }

            }
        }

        /// <summary>
        /// Copy a file from one file path to another.  Support long file names.
        /// </summary>
        /// <param name="SourceFileName"></param>
        /// <param name="DestFileName"></param>
        /// <param name="AllowOverwrite"></param>
        /// <param name="CreateDirectoriesAsNeeded"></param>
        public static void CopyFile(string SourceFileName, string DestFileName, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, CopyFileCallback ProgressCallback)
        {
            // Only the destination's folder is created; the source must already exist.
            if (CreateDirectoriesAsNeeded)
                FileTools.CreateDirectory(GetFilePath(DestFileName));

            CopyProgressData ProgressData = new CopyProgressData(SourceFileName, DestFileName, ProgressCallback, null);

            // CopyFileEx is synchronous, so the delegate only has to stay alive for this call,
            // which the local reference ensures.
            Kernel32.CopyProgressRoutine CPRoutine = new Kernel32.CopyProgressRoutine(ProgressData.CallbackHandler);
            Kernel32.CopyFileOptions copyOptions = Kernel32.CopyFileOptions.AllowDecryptedDestination; //Was 0   If the destination is EFS, 0 will trigger a access denied error
            // Without AllowOverwrite, an existing destination makes the copy fail.
            if (!AllowOverwrite)
                copyOptions |= Kernel32.CopyFileOptions.FailIfDestinationExists;

            // Each side is prefixed on its own, so a short source may be copied to a long
            // destination.
            if (IsLongPath(SourceFileName))
                SourceFileName = FormatLongPath(SourceFileName);

            if (IsLongPath(DestFileName))
                DestFileName = FormatLongPath(DestFileName);

            Logging.WriteLine(SourceFileName + " --> " + DestFileName, "CopyFileEx");

            // Cancel stays false; stopping a copy goes through the progress routine instead.
            bool Cancel = false;
            if (!Kernel32.CopyFileEx(SourceFileName, DestFileName, CPRoutine, IntPtr.Zero, ref Cancel, (int)copyOptions))
            {
                // The exception is built before logging so that it captures the copy's last error
                // before the logging call can change it.
                Win32Exception Ex = new Win32Exception();
                Logging.WriteLine("  Failed:" + Ex.Message, "CopyFileEx");
                throw new Exception("Copy file failed", Ex);
            }
        }

        /// <summary>
        /// Copy a file from one file path to another.  Support long file names.
        /// </summary>
        /// <param name="SourceFileName"></param>
        /// <param name="DestFileName"></param>
        /// <param name="AllowOverwrite"></param>
        /// <param name="CreateDirectoriesAsNeeded"></param>
        public static void CopyFile(string SourceFileName, string DestFileName, bool AllowOverwrite, bool CreateDirectoriesAsNeeded)
        {
            CopyFile(SourceFileName, DestFileName, AllowOverwrite, CreateDirectoriesAsNeeded, null);
        }


        /// <summary>
        /// Copy a file from one file path to another.  
        /// </summary>
        /// <param name="SourceFileName"></param>
        /// <param name="DestFileName"></param>
        /// <param name="AllowOverwrite"></param>
        public static void CopyFile(string SourceFileName, string DestFileName, bool AllowOverwrite)
        {
            CopyFile(SourceFileName, DestFileName, AllowOverwrite, false, null);
        }

        /// <summary>
        /// Copy a file from one file path to another not allowing an existing destination file or creating directories as needed. 
        /// </summary>
        /// <param name="SourceFileName"></param>
        /// <param name="DestFileName"></param>
        public static void CopyFile(string SourceFileName, string DestFileName)
        {
            CopyFile(SourceFileName, DestFileName, false, false, null);
        }

        private static Guid _SafeCopyGuid;

        /// <summary>
        /// One value per process, created on first use; it tags the temporary names SafeCopyFile
        /// creates.
        /// </summary>
        public static Guid SafeCopyGuid
        {
            get
            {
                if (_SafeCopyGuid == Guid.Empty)
                    _SafeCopyGuid = Guid.NewGuid();
                return _SafeCopyGuid;
            }
        }

        /// <summary>
        /// Copy a file from one file path to another ensuring no "file changed during copy problems", but only if there is enough space
        /// </summary>
        /// <param name="SourceFileName"></param>
        /// <param name="DestFileName"></param>
        /// <param name="AllowOverwrite"></param>
        /// <param name="CreateDirectoriesAsNeeded"></param>
        public static void SafeCopyFile(string SourceFileName, string DestFileName, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, CopyFileCallback ProgressCallback)
        {
            // The temp-copy route is used only when an existing destination is overwritten; every
            // other case is a plain copy.
            if (!AllowOverwrite || !FileExists(DestFileName))
            {
                CopyFile(SourceFileName, DestFileName, AllowOverwrite, CreateDirectoriesAsNeeded, ProgressCallback);
                return;
            }

            long MinSpace;
            try
            {
                // If the free space cannot be read it counts as 0, which forces the plain copy
                // below.
                MinSpace = DirectoryFreeSpace(GetFilePath(DestFileName));
            }
            catch { MinSpace = 0; } //We could not get the free space

            // The destination needs room for a full second copy plus 10,240 bytes; a 1,000,000
            // byte source needs 1,010,240 bytes free. Without that room, the destination is
            // overwritten in place.
            if (GetFileInfo(SourceFileName).Size + 10240 > MinSpace)//file size + 10k spare
            {
                //No space, use the NTFS method
                CopyFile(SourceFileName, DestFileName, AllowOverwrite, CreateDirectoriesAsNeeded, ProgressCallback);
                return;
            }

            if (!FileTools.FileWritePermission(DestFileName))
                throw new Exception("File cannot be written to, it may be in use or you don't have permission");

            //Rename the file, using the same directory an make it unique in the same folder as its final location
            string TempFileName = CombinePath(GetFilePath(DestFileName), Guid.NewGuid().ToString() + "_" + SafeCopyGuid.ToString());
            // The temp copy sits in the destination folder, named from a new GUID plus this
            // process's SafeCopyGuid, so the final MoveFile is a rename on the same volume.
            try
            {
                try
                {
                    // The destination is replaced only after the full copy has succeeded. Between
                    // the delete and the move, no file of that name exists.
                    CopyFile(SourceFileName, TempFileName, true, CreateDirectoriesAsNeeded,ProgressCallback);
                    DeleteFile(DestFileName, true);
                    if (FileExists(DestFileName))
                        throw new Exception("File cannot be written to, it may be in use or you don't have permission");
                    MoveFile(TempFileName, DestFileName);
                }
                catch
                {
                    // Any failure removes the temp copy before the error is rethrown and wrapped.
                    DeleteFile(TempFileName, true);
                    throw;
                }
            }
            catch (Exception E)
            {
                throw new Exception("Safe copy failed", E);
            }
        }

        /// <summary>
        /// Copy a file from one file path to another ensuring no "file changed during copy problems", but only if there is enough space
        /// </summary>
        /// <param name="SourceFileName"></param>
        /// <param name="DestFileName"></param>
        /// <param name="AllowOverwrite"></param>
        /// <param name="CreateDirectoriesAsNeeded"></param>
        public static void SafeCopyFile(string SourceFileName, string DestFileName, bool AllowOverwrite, bool CreateDirectoriesAsNeeded)
        {
            SafeCopyFile(SourceFileName, DestFileName, AllowOverwrite, CreateDirectoriesAsNeeded, null);
        }

        /// <summary>
        /// Copy a file that is locked or in use, ensuring it doesn't change during the copy.  This is slower than the NTFS support method (which is the default in .Net) but can work on locked files.
        /// </summary>
        /// <param name="SourceFileName"></param>
        /// <param name="DestFileName"></param>
        public static void CopyOpenFile(string SourceFileName, string DestFileName)
        {
            // The source's write time is read before copying and stamped on the copy.
            DateTime WriteTime = GetFileInfo(SourceFileName).LastWriteTimeLocal;
            bool DestOpened = false;
            try
            {
                uint Hash1;
                uint Hash2;
                // ReadWrite sharing lets the copy proceed while another process has the source
                // open for writing; the CRCs before and after must agree.
                using (FileStream Src = NewFileStream(SourceFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    Hash1 = Crc32.GetStreamCRC32(Src);
                    // Each pass reads to the end, so the position goes back to 0 before the next
                    // pass.
                    Src.Seek(0, SeekOrigin.Begin);
                    using (FileStream Dest = NewFileStream(DestFileName, FileMode.Create, FileAccess.Write, FileShare.Read))
                    {
                        DestOpened = true;
                        StreamTools.Copy(Src, Dest);
                    }
                    Src.Seek(0, SeekOrigin.Begin);
                    Hash2 = Crc32.GetStreamCRC32(Src);
                }
                // The stamp is set before the CRC test, but a mismatch deletes the copy anyway.
                SetFileLastWriteTime(DestFileName, WriteTime);
                if (Hash2 != Hash1)
                    throw new Exception("Copy open file failed because file has changed during copy");
            }
            catch
            {
                // Any failure after the copy was opened deletes it, and the exception is rethrown.
                if (DestOpened)
                    DeleteFile(DestFileName, true);
                throw;
            }
        }

        /// <summary>
        /// Copy a directory from one directory to another, optionally creating directories that do not exist.
        /// </summary>
        /// <param name="FromDirectoryName"></param>
        /// <param name="ToDirectoryName"></param>
        /// <param name="CreateDirectoriesAsNeeded"></param>
        public static void CopyDirectory(string FromDirectoryName, string ToDirectoryName, bool CreateDirectoriesAsNeeded)
        {
            // Only the destination's parent is created here; the destination itself is created
            // below.
            if (CreateDirectoriesAsNeeded)
                FileTools.CreateDirectory(FileTools.GetFilePath(ToDirectoryName));
            // This is a case-insensitive test on the full paths, each ending in a separator.
            if ((CompletePath(ToDirectoryName).ToUpper() + Path.DirectorySeparatorChar).StartsWith(CompletePath(FromDirectoryName).ToUpper() + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                throw new Exception("Destination directory cannot be the same or a sub directory of the source");

            CreateDirectory(ToDirectoryName);
            foreach (DirectoryListItem Item in FileTools.DirectoryGetList(FromDirectoryName))
            {
                // Subfolders recurse without CreateDirectoriesAsNeeded and files copy without
                // overwrite, so an existing file in the destination stops the copy partway.
                if (Item.Info.Directory)
                    CopyDirectory(FileTools.CombinePath(FromDirectoryName, Item.FileName), FileTools.CombinePath(ToDirectoryName, Item.FileName));
                else
                    FileTools.CopyFile(FileTools.CombinePath(FromDirectoryName, Item.FileName), FileTools.CombinePath(ToDirectoryName, Item.FileName));
            }
        }

        /// <summary>
        /// Copy a directory from one directory to another.  Directories must already exist.
        /// </summary>
        /// <param name="FromDirectoryName"></param>
        /// <param name="ToDirectoryName"></param>
        public static void CopyDirectory(string FromDirectoryName, string ToDirectoryName)
        {
            CopyDirectory(FromDirectoryName, ToDirectoryName, false);
        }

        /// <summary>
        /// Split a file into smaller chunks and write to a destfile with a seqence ID, e.g. MyFile-1.bin, MyFile-2.bin  Returns the number of chunks
        /// </summary>
        /// <param name="SourceFileName"></param>
        /// <param name="DestFileName"></param>
        /// <param name="ChunkSize"></param>
        /// <returns></returns>
        public static int SplitFile(string SourceFileName, string DestFileName, Int64 ChunkSize)
        {
            int Result = 0;
            using (FileStream SourceFS = NewFileStream(SourceFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                Int64 RemainingBytes = SourceFS.Length;
                string PartId = "";
                while (RemainingBytes > 0)
                {
                    // The last chunk is cut to what remains. ChunkSize is changed only inside this
                    // call.
                    if (ChunkSize > RemainingBytes)
                        ChunkSize = RemainingBytes;
                    // The first chunk takes DestFileName unchanged, and later ones get 1, 2, ...
                    // before the extension. For example, 25 MB in 10 MB chunks to "My.bin" gives
                    // "My.bin", "My1.bin" and "My2.bin" and returns 3. An empty source writes
                    // nothing and returns 0.
                    using (FileStream DestFS = NewFileStream(FileNameAddSuffix(DestFileName, PartId), FileMode.Create, FileAccess.Write, FileShare.Read))
                    {
                        // Each copy continues from the source position left by the previous chunk.
                        StreamTools.Copy(SourceFS, DestFS, ChunkSize);
                    }
                    RemainingBytes -= ChunkSize;
                    Result++;
                    PartId = Result.ToString();
                }
            }
            return Result;
        }

        /// <summary>
        /// Move a file from one file path to another.
        /// </summary>
        /// <param name="FromFileName"></param>
        /// <param name="ToFileName"></param>
        /// <param name="CreateDirectoriesAsNeeded"></param>
        public static void MoveFile(string FromFileName, string ToFileName, bool CreateDirectoriesAsNeeded)
        {
            try
            {
                Logging.WriteLine(FromFileName + "," + ToFileName, "MoveFile");

                if (CreateDirectoriesAsNeeded)
                    CreateDirectory(GetFilePath(ToFileName));

                // Both checks run before the move, so an existing target is never overwritten.
                if (!FileExists(FromFileName))
                    throw new Exception("File \"" + FromFileName + "\" does not exist");

                if (FileExists(ToFileName))
                    throw new Exception("File \"" + ToFileName + "\" already exists");

                //Support UNL files paths
                if (!IsLongPath(FromFileName) && !IsLongPath(ToFileName))
                    File.Move(FromFileName, ToFileName);
                else
                {
                    // If either path is long, both are prefixed, and FormatLongPath needs drive or
                    // UNC paths.
                    if (!Kernel32.MoveFile(FormatLongPath(FromFileName), FormatLongPath(ToFileName)))
                        throw new Win32Exception();
                }
            }
            catch (Exception E)
            {
                // All failures are wrapped with both names.
                throw new Exception("Failed moving file from \"" + FromFileName + "\" to \"" + ToFileName + "\"", E);
            }
        }

        /// <summary>
        /// Move a file from one file path to another.
        /// </summary>
        /// <param name="FromFileName"></param>
        /// <param name="ToFileName"></param>
        public static void MoveFile(string FromFileName, string ToFileName)
        {
            MoveFile(FromFileName, ToFileName, false);
        }

        /// <summary>
        /// Move a directory from one file path to another, optionally creating directories as required.
        /// </summary>
        /// <param name="FromDirectoryName"></param>
        /// <param name="ToDirectoryName"></param>
        /// <param name="CreateDirectoriesAsNeeded"></param>
        public static void MoveDirectory(string FromDirectoryName, string ToDirectoryName, bool CreateDirectoriesAsNeeded)
        {
            if (CreateDirectoriesAsNeeded)
                FileTools.CreateDirectory(FileTools.GetFilePath(ToDirectoryName));

            if (!DirectoryExists(FromDirectoryName))
                throw new Exception("Directory \"" + FromDirectoryName + "\" does not exist");

            // Unlike in MoveFile, failures here are not wrapped.
            if (DirectoryExists(ToDirectoryName))
                throw new Exception("Directory \"" + ToDirectoryName + "\" already exists");

            //Support UNL files paths
            if (!IsLongPath(FromDirectoryName) && !IsLongPath(ToDirectoryName))
                Directory.Move(FromDirectoryName, ToDirectoryName);
            else
            {
                if (!Kernel32.MoveFile(FormatLongPath(FromDirectoryName), FormatLongPath(ToDirectoryName)))
                    throw new Win32Exception();
            }
        }

        /// <summary>
        /// Move a directory from one file path to another.
        /// </summary>
        /// <param name="FromDirectoryName"></param>
        /// <param name="ToDirectoryName"></param>
        public static void MoveDirectory(string FromDirectoryName, string ToDirectoryName)
        {
            MoveDirectory(FromDirectoryName, ToDirectoryName, false);
        }

        /// <summary>
        /// Create a directory from a path, including creating parent directories as needed if they do not already exist
        /// </summary>
        /// <param name="DirPath"></param>
        public static void CreateDirectory(string DirPath)
        {
            try
            {
                if (IsLongPath(DirPath))
                    CreateDirectoryLong(DirPath);
                else
                    Directory.CreateDirectory(DirPath);
            }
            catch (Exception E)
            {
                throw new Exception("Create directory failed: " + DirPath, E);
            }
        }

        private static void CreateDirectoryLong(string DirPath)
        {
            // The native call creates one level only, so missing parents are created first. The
            // recursion switches to Directory.CreateDirectory once a parent is 240 characters or
            // shorter.
            string ParentDir = GetFilePath(DirPath);
            if (!DirectoryExists(ParentDir))
                CreateDirectory(ParentDir);
            // An existing directory is not an error.
            if (DirectoryExists(DirPath))
                return;
            if (!Kernel32.CreateDirectory(FormatLongPath(DirPath), IntPtr.Zero))
                throw new Win32Exception();
        }

        /// <summary>
        /// Create the directory path for a file if the directory does not already exist
        /// </summary>
        /// <param name="FileName"></param>
        public static void ForceFilePath(string FileName)
        {
            string FilePath = GetFilePath(FileName);
            if (!DirectoryExists(FilePath))
                CreateDirectory(FilePath);
        }

        /// <summary>
        /// if the file exists and is a file (not a directory matching the same name) return true
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static bool FileExists(string FileName)
        {
            if (!IsLongPath(FileName))
                return File.Exists(FileName);
            string Path = GetFilePath(FileName);
            string Name = GetFileName(FileName);
            // The name is used as a find pattern, and only the first entry decides the result.
            foreach (DirectoryListItem DLI in DirectoryGetList(Path, Name))
            {
                //NOTE this is required to ignore soft link directories matching the file anme return DLI.FileName == Name && DLI.Info.File;
                if (DLI.FileName == Name && DLI.Info.File)
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// if the file exists and is a directory (not a file matching the same name) return true
        /// </summary>
        /// <param name="DirectoryPath"></param>
        /// <returns></returns>
        public static bool DirectoryExists(string DirPath)
        {
            if (!IsLongPath(DirPath))
                return Directory.Exists(DirPath);
            string Path = GetFilePath(DirPath);
            string Name = GetFileName(DirPath);
            foreach (DirectoryListItem DLI in DirectoryGetList(Path, Name))
            {
                //NOTE this is required to ignore soft link directories matching the file anme return DLI.FileName == Name && DLI.Info.File;
                if (DLI.FileName == Name && DLI.Info.Directory)
                    return true;
                else
                    return false;
            }
            return false;
        }
        #endregion

        #region File size naming functions

        public static string BytesToKBStr(long Bytes)
        {

            // Rounds up to whole KB: 1 byte gives "1", 1,536 gives "2" and 0 gives "0". Group
            // separators follow the current culture.
            return Math.Ceiling(Bytes / 1024.0).ToString("n0");
        }

        public static string BytesToMBStr(long Bytes)
        {
            // Trimming '0' and then '.' removes a trailing ".0": 1,572,864 bytes gives "1.5" and
            // 1,048,576 gives "1". BytesToDispStr calls this only from 1 MB up.
            return (Bytes / 1048576.0).ToString("n1").Trim('0').Trim('.');
        }

        public static string BytesToGBStr(long Bytes)
        {
            // Two decimals with trailing zeros trimmed: 1,610,612,736 bytes gives "1.5" and 2 GB
            // gives "2".
            return (Bytes / 1073741824.0).ToString("n2").Trim('0').Trim('.');
        }

        public static string BytesToDispStr(long Bytes)
        {
            // Below 1 MB, even a few bytes show as at least 1 KB.
            if (Bytes >= 1073741824)
                return BytesToGBStr(Bytes) + " GB";
            if (Bytes >= 1048576)
                return BytesToMBStr(Bytes) + " MB";
            return BytesToKBStr(Bytes) + " KB";
        }

        public const int KByte = 1024;
        public const int MByte = 1048576;
        public const int GByte = 1073741824;
        #endregion

        #region File and free space functions

        /// <summary>
        /// Return the free space in a directory
        /// </summary>
        /// <param name="DirectoryPath"></param>
        /// <returns></returns>
        public static long DirectoryFreeSpace(string DirectoryPath)
        {
            if (IsLongPath(DirectoryPath))
                DirectoryPath = FormatLongPath(DirectoryPath);

            ulong BytesReturned, DummyA, DummyB;
            // The first output is the space free to the calling user, which can be less than the
            // volume's free space under quotas.
            if (!Kernel32.GetDiskFreeSpaceEx(DirectoryPath, out BytesReturned, out DummyA, out DummyB))
                throw new Exception("Cannot get free space on \"" + DirectoryPath + "\"");
            return Convert.ToInt64(BytesReturned);
        }

        /// <summary>
        /// Return the total space of drive a directory is on
        /// </summary>
        /// <param name="DirectoryPath"></param>
        /// <returns></returns>
        public static long DirectoryTotalSpace(string DirectoryPath)
        {
            if (IsLongPath(DirectoryPath))
                DirectoryPath = FormatLongPath(DirectoryPath);

            ulong DummyA, BytesReturned, DummyB;
            // The second output is the volume's total size.
            if (!Kernel32.GetDiskFreeSpaceEx(DirectoryPath, out DummyA, out BytesReturned, out DummyB))
                throw new Exception("Cannot get total space on \"" + DirectoryPath + "\"");
            return Convert.ToInt64(BytesReturned);
        }

        /// <summary>
        /// Return a DriveInfo class if a vol name is found matching the headings (this is only valid for drives mapped in Windows)
        /// </summary>
        /// <param name="VolumeLabel"></param>
        /// <returns></returns>
        public static DriveInfo FindVolume(string VolumeLabel)
        {
            VolumeLabel = VolumeLabel.ToLower();

            foreach (DriveInfo Drive in DriveInfo.GetDrives())
            {
                // Drives that are not ready are skipped. Labels compare case-insensitively, and
                // the first match wins.
                if (Drive.IsReady && Drive.VolumeLabel.ToLower() == VolumeLabel)
                    return Drive;
            }
            return null;
        }

        /// <summary>
        /// Prefix of a volume path (VOL:volname:\subdir), and the start of the path SubstitueVolumeName
        /// returns when the volume is not found.
        /// </summary>
        public const string VolumeStart = "VOL:";
        public const string VolumeError = "?:";

        /// <summary>
        /// Substitute a vol path to a physical path.  If the volume if found then the drive letter is substituted otherwise, no change.  Format is VOL:volname\subdir e.g. VOL:Main\Job_Folders\Folder  (volume name is Main, followed by anohter \ if there is any more path)
        /// </summary>
        /// <param name="DirPath"></param>
        /// <param name="VolumeName"></param>
        /// <returns></returns>
        public static string SubstitueVolumeName(string DirPath, out string VolumeName)
        {
            VolumeName = string.Empty;
            // The "VOL:" prefix is case-sensitive; any other path comes back unchanged.
            if (!DirPath.StartsWith("VOL:"))
                return DirPath;
            string Path;
            ExtractVolAndPath(DirPath, out VolumeName, out Path);
            DriveInfo Volume = FindVolume(VolumeName);
            string Drive;
            // A missing volume gives drive "?", so the returned path resolves nowhere.
            if (Volume != null)
                Drive = Volume.RootDirectory.Name[0].ToString();
            else
                Drive = "?"; //If we fail - go to current drive - that way it will fail anyway if the vol label does not exist
            return Drive + ":" + Path;
        }

        /// <summary>
        /// Return the volume name without any modification.  Format is VOL:volname\subdir e.g. VOL:Main\Job_Folders\Folder  (volume name is Main, followed by anohter \ if there is any more path)
        /// </summary>
        /// <param name="SourcePath"></param>
        /// <param name="VolumeName"></param>
        /// <param name="DirPath"></param>
        public static void ExtractVolAndPath(string SourcePath, out string VolumeName, out string DirPath)
        {
            VolumeName = string.Empty;
            DirPath = string.Empty;
            string[] Parts = SourcePath.Split(':');
            // The split needs exactly two colons. For example, "VOL:Main:\Job" gives volume "Main"
            // and path "\Job", which SubstitueVolumeName turns into a path such as "D:\Job".
            if (Parts.Length != 3)
                throw new Exception("Invalid volume name \"" + SourcePath + "\"");
            VolumeName = Parts[1].Trim();
            if (VolumeName == string.Empty)
                throw new Exception("Invalid volume name \"" + SourcePath + "\".  Missing volume label");
            DirPath = Parts[2].Trim();
            // A non-empty path must start with \. An empty path is allowed and gives just the
            // drive, such as "D:".
            if (DirPath.Length > 0 && !DirPath.StartsWith(@"\"))
                throw new Exception("Invalid volume name \"" + SourcePath + "\".  Incorect path");
        }
        #endregion

        #region Network shares

        /// <summary>
        /// If a dirpath is a network path, sees if we need to log onto the share to access it, and does this if possible.  Thow an exception if it failed.  Returns false if a username and password are required
        /// </summary>
        /// <param name="DirPath"></param>
        /// <param name="Interactive"></param>
        /// <param name="UserName"></param>
        /// <param name="Password"></param>
        public static bool CheckNetworkPath(string DirPath, bool Interactive, string UserName, string Password)
        {
            // Paths that are not UNC need no logon and pass at once.
            if (GetPathType(DirPath) != DirPathType.Network)
                return true;
            return LogonToNetwork(DirPath, Interactive, UserName, Password);
        }

        public static bool CheckNetworkPath(string DirPath, bool Interactive)
        {
            return CheckNetworkPath(DirPath, Interactive, null, null);
        }

        public static bool NetworkLogonRequired(string DirPath)
        {
            if (GetPathType(DirPath) != DirPathType.Network)
                return false;
            try
            {
                Mpr.NETRESOURCE NR = new Mpr.NETRESOURCE();
                // dwType 0 accepts any resource type, and with no local name the share is
                // connected without mapping a drive.
                NR.dwType = 0;
                NR.lpLocalName = null;
                NR.lpRemoteName = DirPath;
                NR.lpProvider = null;
                // Null user and password try the current credentials. Only a logon failure counts
                // as needing a logon; other errors and exceptions give false. A successful call
                // leaves the connection in place.
                int Result = Mpr.WNetAddConnection2(ref NR, null, null, 0);
                return (Result == Mpr.ERROR_LOGON_FAILURE);
            }
            catch
            {
                return false;
            }
        }

        public static bool LogonToNetwork(string DirPath, bool Interactive, string UserName, string Password)
        {
            Mpr.NETRESOURCE NR = new Mpr.NETRESOURCE();
            NR.dwType = 0;
            NR.lpLocalName = null;
            NR.lpRemoteName = DirPath;
            NR.lpProvider = null;
            int Flags = 0;
            if (Interactive)
                Flags += Mpr.CONNECT_INTERACTIVE; //The user will prompt for credentials if the users current credentials dont work
            // Null credentials use the current user. Any nonzero result gives false, not only a
            // credential problem.
            int Result = Mpr.WNetAddConnection2(ref NR, Password, UserName, Flags);
            return (Result == 0); //No error, no username/password required
        }

        public static bool LogonToNetwork(string DirPath, bool Interactive)
        {
            return LogonToNetwork(DirPath, Interactive, null, null);
        }

        #endregion

        #region File Comparisons - date, time, size, checksum (CRC32, MD5) and byte by byte contents comparision

        /// <summary>
        /// Compare the contents of two files, returning the position of the first difference, or -1 if they are equal
        /// </summary>
        /// <param name="FileName1"></param>
        /// <param name="FileName2"></param>
        /// <returns></returns>
        public static long CompareFiles(string FileName1, string FileName2, bool Quick, StreamTools.StreamProgressCallback ProgressCallback = null, bool NoDiskBuffering1 = false, bool NoDiskBuffering2 = false)
        {
            // Both files open with read/write sharing, so files still being written can be
            // compared.
            using (FileStream FS1 = NewFileStream(FileName1, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, NoDiskBuffering1))
            {
                using (FileStream FS2 = NewFileStream(FileName2, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, NoDiskBuffering2))
                {
                    // Quick with different lengths reports a difference at position 0 without
                    // reading; -1 means equal.
                    if (Quick && FS1.Length != FS2.Length)
                        return 0;
                    return StreamTools.Compare(FS1, FS2, Quick, ProgressCallback);
                }
            }
        }

        public static Dictionary<long, long> CompareFilesAllBytes(string FileName1, string FileName2, StreamTools.StreamProgressCallback ProgressCallback = null, bool NoDiskBuffering1 = false, bool NoDiskBuffering2 = false)
        {
            using (FileStream FS1 = NewFileStream(FileName1, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, NoDiskBuffering1))
            {
                using (FileStream FS2 = NewFileStream(FileName2, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, NoDiskBuffering2))
                {
                    return StreamTools.CompareAllBytes(FS1, FS2, ProgressCallback);
                }
            }
        }

        /// <summary>
        /// Return true if the two files have the same size and contents
        /// </summary>
        /// <param name="FileName1"></param>
        /// <param name="FileName2"></param>
        /// <returns></returns>
        public static bool CompareFiles(string FileName1, string FileName2)
        {
            return CompareFiles(FileName1, FileName2, true, null) == -1;
        }

        /// <summary>
        /// Return true if the file stamps are the same or within a small timespan, optionally allowing for differences between file systems re hours and DST time differences :-( 
        /// </summary>
        /// <param name="S1"></param>
        /// <param name="S2"></param>
        /// <returns></returns>
        public static bool EqualFileStamp(DateTime FileStamp1, DateTime Filestamp2, bool AllowForHourDifference, int SecondsDifferenceAllowed)
        {
            // Milliseconds are dropped first. For example, 10:00:00.900 and 10:00:01.100 end up
            // one second apart, so with no tolerance they differ.
            FileStamp1 = DateTools.StripMilliseconds(FileStamp1);
            Filestamp2 = DateTools.StripMilliseconds(Filestamp2);
            if (FileStamp1 == Filestamp2)
            {
                return true;
            }

            // With no hour allowance and no seconds, only the exact match above counts.
            if (!AllowForHourDifference && SecondsDifferenceAllowed < 1)
                return false;

            int xx;
            if (AllowForHourDifference)
                xx = 1;
            else
                xx = 0;

            // The order of the two stamps does not matter because the difference is made positive.
            // DateTime Kind plays no part in the subtraction.
            TimeSpan Difference = FileStamp1 - Filestamp2;
            if (Difference < TimeSpan.Zero)
                Difference = TimeSpan.Zero - Difference;
            // The extra millisecond makes the bound inclusive. Since milliseconds were stripped,
            // the differences are whole seconds.
            if (Difference <= new TimeSpan(0, 0, 0, SecondsDifferenceAllowed, 1))
                return true;
            if (!AllowForHourDifference)
                return false;

            // The hour window is one hour plus or minus the seconds allowed. With 2 seconds it
            // runs from 0:59:57.999 to 1:00:02.001. With 0 seconds it runs from 0:59:59.999 to
            // 1:00:00.001, which after stripping means exactly one hour.
            return (Difference <= new TimeSpan(0, xx, 0, SecondsDifferenceAllowed, 1))
                    &&
                   (Difference >= new TimeSpan(0, xx - 1, 59, 60 - SecondsDifferenceAllowed - 1, 999));
        }




        public static bool EqualFileStamp(DateTime FileStamp1, DateTime Filestamp2, bool AllowForHourDifference)
        {
            return EqualFileStamp(FileStamp1, Filestamp2, AllowForHourDifference, 0);
        }

        public static bool EqualFileStamp(DateTime FileStamp1, DateTime Filestamp2)
        {
            return EqualFileStamp(FileStamp1, Filestamp2, false, 0);
        }

        /// <summary>
        /// Return 0 if the file stamps are the same or within a small timespan, optionally allowing for differences between file systems re hours and DST time differences :-( 
        /// </summary>
        /// <param name="S1"></param>
        /// <param name="S2"></param>
        /// <returns></returns>
        public static int CompareFileStamp(DateTime FileStamp1, DateTime Filestamp2, bool AllowForHourDifference, int SecondsDifferenceAllowed)
        {
            // Outside the tolerance, the unstripped values are compared.
            if (EqualFileStamp(FileStamp1, Filestamp2, AllowForHourDifference, SecondsDifferenceAllowed))
                return 0;
            else
                return FileStamp1.CompareTo(Filestamp2);
        }

        /// <summary>
        /// Calculate the MD5 hash of a file
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static byte[] FileMD5Hash(string FileName)
        {
            using (FileStream FS = NewFileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return FileMD5Hash(FS);
            }
        }

        public static byte[] FileMD5Hash(Stream Stream)
        {
            // Reads from the stream's current position to its end.
            return new MD5CryptoServiceProvider().ComputeHash(Stream);
        }

        public static bool FileCheckMD5Hash(string FileName, byte[] ExistingHash)
        {
            byte[] MD5 = FileMD5Hash(FileName);
            // Lengths are compared first, so a hash of a different length never matches.
            if (MD5.Length != ExistingHash.Length)
                return false;
            for (int i = 0; i < MD5.Length; i++)
                if (MD5[i] != ExistingHash[i])
                    return false;
            return true;
        }

        public static bool FileCheckMD5Hash(Stream Stream, byte[] ExistingHash)
        {
            byte[] MD5 = FileMD5Hash(Stream);
            if (MD5.Length != ExistingHash.Length)
                return false;
            for (int i = 0; i < MD5.Length; i++)
                if (MD5[i] != ExistingHash[i])
                    return false;
            return true;
        }

        /// <summary>
        /// Calculate the CRC32 of a file
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static UInt32 FileCRC32(string FileName)
        {
            return Crc32.GetFileCRC32(FileName);
        }

        public static bool FileCheckCRC32(string FileName, UInt32 ExistingCheckSum)
        {
            return (FileCRC32(FileName) == ExistingCheckSum);
        }

        /// <summary>
        /// Calculate the SHA1 hash of a file
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static byte[] FileSHA1Hash(string FileName)
        {
            using (FileStream FS = NewFileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return FileSHA1Hash(FS);
            }
        }

        public static byte[] FileSHA1Hash(Stream Stream)
        {
            return new SHA1CryptoServiceProvider().ComputeHash(Stream);
        }

        public static bool FileCheckSHA1Hash(string FileName, byte[] ExistingHash)
        {
            byte[] Sum = FileSHA1Hash(FileName);
            if (Sum.Length != ExistingHash.Length)
                return false;
            for (int i = 0; i < Sum.Length; i++)
                if (Sum[i] != ExistingHash[i])
                    return false;
            return true;
        }

        public static bool FileCheckSHA1Hash(Stream Stream, byte[] ExistingHash)
        {
            byte[] Sum = FileSHA1Hash(Stream);
            if (Sum.Length != ExistingHash.Length)
                return false;
            for (int i = 0; i < Sum.Length; i++)
                if (Sum[i] != ExistingHash[i])
                    return false;
            return true;
        }
        #endregion

        #region Icon Functions

        public static Icon FileIcon(string FileName)
        {
            UInt16 IconIndex;
            StringBuilder FileNameBuilder = new StringBuilder(FileName);
            // The path goes in a StringBuilder because the API can write back into it. The module
            // handle comes from the first module of the calling assembly.
            return Icon.FromHandle(Shell32.ExtractAssociatedIcon(Marshal.GetHINSTANCE(Assembly.GetCallingAssembly().GetModules()[0]), FileNameBuilder, out IconIndex));
        }

        public static Icon FileIcon(string FileName, IntPtr ThisApplicationHandle)
        {
            UInt16 IconIndex;
            StringBuilder FileNameBuilder = new StringBuilder(FileName);
            return Icon.FromHandle(Shell32.ExtractAssociatedIcon(ThisApplicationHandle, FileNameBuilder, out IconIndex));
        }

        /// <summary>
        /// Static dictionary caching the icons for each file extension type - so we don't keep fetching them
        /// </summary>

        private static Dictionary<string, Icon> _ExtensionIcons = null;

        /// <summary>
        /// Return the icon for a given file extension (caches after first use)
        /// </summary>
        /// <param name="FileExtension"></param>
        /// <returns></returns>
        public static Icon FileExtensionIcon(string FileExtension)
        {
            // Failures return null and are not cached, so the next call tries again.
            try
            {
                // Cache keys are lower case without the dot, so ".TXT" and "txt" share an entry.
                FileExtension = FileExtension.ToLower().TrimStart('.');
                lock (_LockToken)
                {
                    if (_ExtensionIcons == null)
                        _ExtensionIcons = new Dictionary<string, Icon>();
                    if (_ExtensionIcons.ContainsKey(FileExtension))
                        return _ExtensionIcons[FileExtension];
                }

                // The shell looks up the icon of a real file, so an empty temp file with the
                // extension is made and deleted afterwards.
                string TempFile = MakeTempFile(FileExtension);
                try
                {
                    Icon Result = FileIcon(TempFile);
                    // Another thread may have added the extension while this one fetched it. The
                    // first stored icon wins and this one is discarded.
                    lock (_LockToken)
                    {
                        //do again - stop other thread
                        if (_ExtensionIcons.ContainsKey(FileExtension))
                            return _ExtensionIcons[FileExtension];
                        _ExtensionIcons.Add(FileExtension, Result);
                    }
                    return Result;
                }
                finally
                {
                    DeleteFile(TempFile);
                }
            }
            catch
            {
                //If failed - then return a null icon
                return null;
            }

        }

        private static Dictionary<string, Icon> _ExtensionIcons16 = null;

        /// <summary>
        /// Return the 16x16 toolbar icon for a given file extension (caches after first use)
        /// </summary>
        /// <param name="FileExtension"></param>
        /// <returns></returns>
        public static Icon FileExtensionIcon16(string FileExtension)
        {
            FileExtension = FileExtension.ToLower().TrimStart('.');
            lock (_LockToken)
            {
                if (_ExtensionIcons16 == null)
                    _ExtensionIcons16 = new Dictionary<string, Icon>();
                if (_ExtensionIcons16.ContainsKey(FileExtension))
                    return _ExtensionIcons16[FileExtension];
            }
            Icon IconExtension = FileExtensionIcon(FileExtension);
            if (IconExtension == null)
                return null;
            Icon ResultIcon = null;
            try
            {
                // Built from the full-size icon, which comes from the cache above.
                Bitmap BM = new Bitmap(DrawTools.CreateThumbnail(IconExtension.ToBitmap(), new Size(16, 16), false));
                ResultIcon = Icon.FromHandle(BM.GetHicon());
            }
            catch
            {
                //This can often fail with an invalid parameter
                return null;
            }


            lock (_LockToken)
            {
                //do again - stop other thread
                if (_ExtensionIcons16.ContainsKey(FileExtension))
                    return _ExtensionIcons16[FileExtension];
                // Failures return null earlier and are never stored.
                _ExtensionIcons16.Add(FileExtension, ResultIcon);
            }

            return ResultIcon;
        }

        /// <summary>
        /// Return the icon as an image instead of an icon, with a background colour
        /// </summary>
        /// <param name="FileExtension"></param>
        /// <param name="BackgroundColor"></param>
        /// <returns></returns>
        public static Image FileExtensionImage(string FileExtension, Color BackgroundColor)
        {
            Icon IconA = FileExtensionIcon(FileExtension);
            Bitmap ResultImage = new Bitmap(IconA.Width, IconA.Height);
            using (Graphics G = Graphics.FromImage(ResultImage))
            {
                // The background shows through the icon's transparent parts.
                G.Clear(BackgroundColor);
                G.DrawImage(IconA.ToBitmap(), new Point(0, 0));
            }
            return ResultImage;
        }

        /// <summary>
        /// Return the icon as an image instead of an icon, with a white background colour
        /// </summary>
        /// <param name="FileExtension"></param>
        /// <returns></returns>
        public static Image FileExtensionImage(string FileExtension)
        {
            return FileExtensionImage(FileExtension, Color.White);
        }
        #endregion

        #region Binary Text file functions


        public static bool IsBinaryFile(string FileName)
        {
            using (FileStream FS = NewFileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                int R;
                // A zero byte within the first 5,000 bytes means binary; an empty file, or a short
                // one without zeros, counts as text. UTF-16 text of Latin letters holds zero bytes
                // and so counts as binary.
                for (int i = 0; i < 5000; i++) //Use 5000 bytes, most of the time the file is binary
                {
                    R = FS.ReadByte();
                    if (R == -1)//EOF
                        return false;
                    if (R == 0) //NULL
                        return true;
                }
            }
            return false;
        }

        public static string FileExtensionDescription(string FileExtension)
        {
            // The extension is given without the dot. Its default value names the class, whose
            // default value is the description; a missing key at either step gives null.
            string ExtensionClass = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_CLASSES_ROOT\." + FileExtension, string.Empty, null);
            if (ExtensionClass == null)
                return ExtensionClass;
            return (string)Microsoft.Win32.Registry.GetValue(@"HKEY_CLASSES_ROOT\" + ExtensionClass, string.Empty, null);
        }
        #endregion

        #region File Streams

        /// <summary>
        /// Open a file stream with optional support for long filenames
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="Mode"></param>
        /// <param name="Access"></param>
        /// <param name="Share"></param>
        /// <returns></returns>        
        public static FileStream NewFileStream(string FileName, FileMode Mode = FileMode.Open, FileAccess Access = FileAccess.Read, FileShare Share = FileShare.Read, bool NoBuffering = false, int BufferSize = 0)
        {
            //Support UNL files paths
            if (!IsLongPath(FileName) && !NoBuffering)
            {
                // Short buffered files use FileStream directly. A BufferSize of 0 keeps
                // FileStream's default.
                if (BufferSize == 0)
                    return new FileStream(FileName, Mode, Access, Share);
                else
                    return new FileStream(FileName, Mode, Access, Share, BufferSize);
            }

            // The native CreateFile has no append mode, so Append opens or creates the file and
            // then seeks to the end.
            bool SourceSeek = Mode == FileMode.Append;
            // NoBuffering only probes: a handle with the no-buffering flag is opened and closed at
            // once, so its errors surface here.
            if (NoBuffering)
            {
                //This code checks if the file can be opened (CreateFileHandle does not throw an exception by default to help with the previous line in the case that FileExists is true)
                CreateFileHandle(FileName, Mode, Access, Share, Kernel32.EFileAttributes.NoBuffering).Dispose();
            }

            // The stream's own handle is opened without extra flags.
            SafeFileHandle FileHandle = CreateFileHandle(FileName, Mode, Access, Share);
            FileStream Result;
            if (BufferSize == 0)
                Result = new FileStream(FileHandle, Access);
            else
                Result = new FileStream(FileHandle, Access, BufferSize);
            // If the seek fails, the stream is closed so its handle does not stay open.
            try
            {
                if (SourceSeek)
                    Result.Seek(0, SeekOrigin.End);
            }
            catch
            {
                Result.Close();
                Result.Dispose();
                throw;
            }
            return Result;
        }

        private static SafeFileHandle CreateFileHandle(string FileName, FileMode Mode = FileMode.Open, FileAccess Access = FileAccess.Read, FileShare Share = FileShare.Read, Kernel32.EFileAttributes dwFlagsAndAttributes = 0)
        {
            int Options;
            switch (Access)
            {
                // Write asks for write access only; ReadWrite and any other value ask for both.
                case FileAccess.Write: Options = Kernel32.GENERIC_WRITE; break;
                case FileAccess.Read: Options = Kernel32.GENERIC_READ; break;
                default: Options = Kernel32.GENERIC_READ | Kernel32.GENERIC_WRITE; break;
            }

            Share &= ~FileShare.Inheritable; //Avoids an ObjectDisposedException with mixed modes (shared with inherit by child process)

            // FileMode values CreateNew to Truncate (1 to 5) equal the CreateFile dispositions and
            // are cast directly. Append (6) has no counterpart, so it becomes OpenOrCreate and
            // NewFileStream seeks to the end.
            if (Mode == FileMode.Append)
                Mode = FileMode.OpenOrCreate;

            // The name always goes through FormatLongPath, so even a short name needs a drive or
            // UNC path here. FileShare's Read, Write and Delete bits equal the Win32 share flags.
            SafeFileHandle Handle = Kernel32.CreateFile(FormatLongPath(FileName), (Kernel32.EFileAccess)Options, (Kernel32.EFileShare)Share, IntPtr.Zero, (Kernel32.ECreationDisposition)Mode, dwFlagsAndAttributes, IntPtr.Zero);
            if (Handle.IsInvalid)
            {
                Handle.Dispose();
                throw new Win32Exception();
            }
            return Handle;
        }
        #endregion

        #region Clipboard support for files

        public static void CopyFilePathsToClipboard(params string[] FilePaths)
        {
            var files = new System.Collections.Specialized.StringCollection();
            files.AddRange(FilePaths);
            // Windows Forms clipboard calls need an STA thread.
            Clipboard.SetFileDropList(files);
        }

        public static void CopyFilePathToClipboard(string FilePath)
        {
            CopyFilePathsToClipboard(new string[] { FilePath });
        }

        public static string[] GetFilePathsFromClipboard()
        {
            // When the clipboard holds no file list, the result is an empty array.
            var files = Clipboard.GetFileDropList();
            var results = new List<string>();

            foreach (var item in files)
            {
                results.Add(item);
            }
            return results.ToArray();
        }

        public static string GetFilePathFromClipboard()
        {
            var files = GetFilePathsFromClipboard();
            if (files.Length == 0)
                return null;
            return files[0];
        }
        #endregion

        #region Variable Substitution
        /// <summary>
        /// Replace dd with the day (from DateTime), MM with the Month, yyyy with the Year, yy with 2 digit year
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="DateTime"></param>
        /// <returns></returns>
        public static string SubstituteStandardVariables(string FileName, DateTime DateTime)
        {
            // Keys are case-sensitive, so MM is the month and mm the minutes. Names must be
            // wrapped in %; for example, "log_%yyyy%%MM%.txt" takes the four-digit year and the
            // two-digit month.
            Dictionary<string, string> Vars = new Dictionary<string, string>();
            Vars.Add("dd", DateTime.ToString("dd"));
            Vars.Add("MM", DateTime.ToString("MM"));
            Vars.Add("yyyy", DateTime.ToString("yyyy"));
            Vars.Add("yy", DateTime.ToString("yy"));
            Vars.Add("HH", DateTime.ToString("HH"));
            Vars.Add("mm", DateTime.ToString("mm"));
            Vars.Add("ss", DateTime.ToString("ss"));

            return SubstituteVariables(FileName, Vars, false);
        }

        /// <summary>
        /// Support standard variable substitutes with today's date (dd, MM, yyyy, yy, HH,mm,ss)
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static string SubstituteStandardVariables(string FileName)
        {
            return SubstituteStandardVariables(FileName, DateTime.Now);
        }

        /// <summary>
        /// Allow variable substitution in file names, Vars Dictionary<Varname,Value>), e.g. %dd%the day.txt could be c:\the 22nd day.txt   %% is an error.  FailUnknown throws an exception if a variable is not known.  If failunknown =false then %m% is just left intact in the original string
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="Vars"></param>
        /// <param name="FailUnknown"></param>
        /// <returns></returns>
        public static string SubstituteVariables(string FileName, Dictionary<string, string> Vars, bool FailUnknown)
        {
            StringBuilder Result = new StringBuilder();
            bool InVar = false;
            StringBuilder VarName = new StringBuilder();
            string VarValue;
            foreach (char C in FileName)
            {
                // Each % toggles between text and a name, so "%dd%.txt" with dd = "22" gives
                // "22.txt".
                if (C == '%')
                {
                    InVar = !InVar;
                    if (!InVar)
                    {
                        // An empty name, as in "%%", is written through as "%%".
                        if (VarName.Length == 0)
                            Result.Append("%%");
                        else if (Vars.TryGetValue(VarName.ToString(), out VarValue))
                            Result.Append(VarValue);
                        else
                        {
                            // Unknown names throw, or are kept with their % marks when FailUnknown
                            // is false.
                            if (FailUnknown)
                                throw new Exception("Variable %" + VarName.ToString() + "% is not defined");
                            else
                                Result.Append("%" + VarName.ToString() + "%");
                        }
                        VarName.Length = 0;
                    }
                }
                else
                {
                    if (InVar)
                        VarName.Append(C);
                    else
                        Result.Append(C);
                }
            }
            return Result.ToString();
        }
        #endregion

        #region Regular Expression Support

        /// <summary>
        /// Perform a regular expression search and replace.  Note the expression uses a multi-line flag (so the regular expression is treated as though it spans lines, even if it does not).  e.g. FileTools.Replace(TempFile1, TempFile2, "Unit=. *", "Unit=MM"); results in TempFile2 containing Unit=MM at the end of the file, even is there is no EOLN.
        /// </summary>
        /// <param name="SourceFileName"></param>
        /// <param name="DestFileName">Can be the same name to replace in place</param>
        /// <param name="RegularExpression"></param>
        /// <param name="ReplacementString"></param>
        public static void Replace(string SourceFileName, string DestFileName, string RegularExpression, string ReplacementString)
        {
            // Multiline makes ^ and $ match at the start and end of each line.
            System.Text.RegularExpressions.RegexOptions Options = System.Text.RegularExpressions.RegexOptions.Multiline;
            string Str;
            // The whole file is read into memory. The reader detects a byte order mark and
            // otherwise reads UTF-8; the writer writes UTF-8 without one, so other encodings are
            // converted.
            using (FileStream Source = NewFileStream(SourceFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (StreamReader SR = new StreamReader(Source))
                {
                    Str = System.Text.RegularExpressions.Regex.Replace(SR.ReadToEnd(), RegularExpression, ReplacementString, Options);
                }
            }

            // The source is closed before the destination is opened with Create, which is why both
            // names may be the same.
            using (FileStream Dest = NewFileStream(DestFileName, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                using (StreamWriter Writer = new StreamWriter(Dest))
                {
                    Writer.Write(Str);
                }
            }
        }

        /// <summary>
        /// Perform a regular expression search and replace.  Note the expression uses a multi-line flag (so the regular expression is treated as though it spans lines, even if it does not).  e.g. FileTools.Replace(TempFile1, TempFile2, "Unit=. *", "Unit=MM"); results in TempFile2 containing Unit=MM at the end of the file, even is there is no EOLN.
        /// </summary>
        /// <param name="SourceFileName"></param>
        public static void ReplaceInPlace(string FileName, string RegularExpression, string ReplacementString)
        {
            // The result goes through a temp file and is then copied back over the original.
            string TempFile = MakeTempFile();
            try
            {
                Replace(FileName, TempFile, RegularExpression, ReplacementString);
                FileTools.CopyFile(TempFile, FileName, true);//File may be locked...
            }
            finally
            {
                FileTools.DeleteFile(TempFile);
            }
        }
        #endregion

        #region Text File support

        public static string LoadText(string FileName, Encoding Encoding = null, bool EncodingBOM = false)
        {
            // The default encoding throws on invalid bytes, which is what triggers the fallback
            // below. An encoding that does not throw never falls back.
            if (Encoding == null)
                Encoding = new UTF8Encoding(EncodingBOM, true);
            try
            {
                using (FileStream FS = NewFileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (StreamReader SR = new StreamReader(FS, Encoding))
                    {
                        return SR.ReadToEnd();
                    }
                    //If the above line fails it will throw exception - handled below.  Note this will terminate changes even when auto-detect is enabled.
                }
            }
            catch (DecoderFallbackException)
            {
                //Read with the system default encoding if the file cannot be read properly in the requested encoding
                using (FileStream FS = NewFileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // Encoding.Default is the system ANSI code page, though a byte order mark in
                    // the file still takes precedence.
                    using (StreamReader SR = new StreamReader(FS, Encoding.Default))
                    {
                        return SR.ReadToEnd();
                    }
                }
            }
        }

        /// <summary>
        /// Save the string as a text file, optionally writing the Byte Order Pragma (BOM) (if the encoding supports that property)
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="Text"></param>
        /// <param name="Encoding"></param>
        /// <param name="EncodingBOM"></param>
        public static void SaveText(string FileName, string Text, Encoding Encoding = null, bool EncodingBOM = false)
        {
            // The default writes UTF-8, with a byte order mark only when EncodingBOM is true. It
            // throws on text that cannot be encoded, such as a lone surrogate.
            if (Encoding == null)
                Encoding = new UTF8Encoding(EncodingBOM, true);
            // Create truncates an existing file.
            using (FileStream FS = NewFileStream(FileName, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                using (StreamWriter SW = new StreamWriter(FS, Encoding)) //Note the Encoding has a BOM option already
                {
                    SW.Write(Text);
                }
            }
        }

        /// <summary>
        /// Read lines from a text file.
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="Encoding"></param>
        public static IEnumerable<string> ReadLines(string FileName, Encoding Encoding = null, bool EncodingBOM = false)
        {
            // Lines are read lazily and the file stays open until enumeration ends. Invalid UTF-8
            // throws partway through, with no fallback as in LoadText.
            if (Encoding == null)
                Encoding = new UTF8Encoding(EncodingBOM, true);
            using (FileStream FS = NewFileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (StreamReader Reader = new StreamReader(FS, Encoding))
                {
                    while (!Reader.EndOfStream)
                    {
                        yield return Reader.ReadLine();
                    }
                }
            }
        }

        /// <summary>
        /// Return lines with a maximum length (so theres is no need to use word wrap functions).
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="MaxLineLength"></param>
        /// <param name="BreakLinesOn"></param>
        /// <param name="RequireLineBreakMatch"></param>
        /// <param name="IncludeBreakInLine"></param>
        /// <param name="Encoding"></param>
        /// <param name="EncodingBOM"></param>
        /// <returns></returns>
        public static IEnumerable<StreamTools.Line> ReadLinesWithMaxLength(string FileName, int MaxLineLength, string BreakLinesOn = " ", bool RequireLineBreakMatch = false, bool IncludeBreakInLine = true, Encoding Encoding = null, bool EncodingBOM = false)
        {
            // Lazy like ReadLines, so the file stays open until enumeration ends.
            if (Encoding == null)
                Encoding = new UTF8Encoding(EncodingBOM, true);
            using (FileStream FS = NewFileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (StreamReader Reader = new StreamReader(FS, Encoding))
                {
                    foreach (StreamTools.Line Line in StreamTools.ReadLinesWithMaxLength(Reader, MaxLineLength, BreakLinesOn, RequireLineBreakMatch, IncludeBreakInLine))
                    {
                        yield return Line;
                    }
                }
            }
        }

        /// <summary>
        /// Detect the Unicode UTF8 is required to support a text string
        /// </summary>
        /// <param name="Text">The text to test</param>
        /// <returns></returns>
        public static bool DetectUTF8Needed(string Text)
        {
            // Only characters above 255 count, so 'é' (233) does not need UTF-8 but '€' (8364)
            // does.
            foreach (char C in Text)
                if ((int)C > 255)
                    return true;
            return false;
        }

        /// <summary>
        /// Detect the Unicode UTF8 is required to support a list  of text strings
        /// </summary>
        /// <param name="Items">The text to test</param>
        /// <returns></returns>
        public static bool DetectUTF8Needed(System.Collections.IEnumerable Strings)
        {
            // Every item must be a string; any other type throws on the cast.
            foreach (string S in Strings)
                if (DetectUTF8Needed(S))
                    return true;
            return false;
        }
        #endregion

        #region Binary Support

        /// <summary>
        /// Load the entire contents of a file and return as an array of bytes
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static byte[] LoadBytes(string FileName)
        {
            byte[] Bytes;
            using (FileStream FS = NewFileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // A single Read is expected to return the whole file, and the int cast limits this
                // to files under 2 GB.
                Bytes = new byte[FS.Length];
                if (FS.Read(Bytes, 0, (int)FS.Length) != FS.Length)
                    throw new Exception("Failed to load all bytes from file");
            }
            return Bytes;
        }

        public static int Search(string FileName, string SearchText, bool IgnoreCase, bool UseRegularExpressions)
        {
            using (FileStream FS = NewFileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                return StreamTools.Search(FS, SearchText, IgnoreCase, UseRegularExpressions);
        }

        #endregion
    }
}
