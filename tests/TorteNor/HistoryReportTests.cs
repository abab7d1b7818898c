using System;
using System.IO;
using System.Reflection;
using System.Threading;
using LorneTor;
using TORTALIX.ArchiveCommon;
using TORTALIX.General;
using Xunit;

namespace TorteNor.Tests.TorteNorGui
{
    /// <summary>
    /// History tab (revision archives of a pair: the integrity check counts, the "already restored"
    /// rule of the archive Undo) and the e-mail report, through the code the main window runs.
    /// </summary>
    [Collection("TORTALIXLicense")]
    public class HistoryReportTests : IDisposable
    {
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "TorteNorHistory_" + Guid.NewGuid().ToString("N"));

        public HistoryReportTests()
        {
            Directory.CreateDirectory(Path.Combine(_Dir, "L"));
            Directory.CreateDirectory(Path.Combine(_Dir, "R"));
            Directory.CreateDirectory(Path.Combine(_Dir, "arch"));
        }

        public void Dispose()
        {
            SyncProjectStore.CloseProject();
            try { Directory.Delete(_Dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// A project with one local pair archiving into the test's own archive folder, and one
        /// archived revision of R/a.txt, as a sync that overwrote it leaves it.
        /// </summary>
        private SyncPair ArchivedPair(out string FileName)
        {
            SyncProjectStore.NewProject();
            SyncPair Pair = new SyncPair();
            SyncProjectStore.Project.SyncPairs.Add(Pair);
            Pair.LeftSyncLocation.FileSystemClass = typeof(FileSystemWindows);
            Pair.LeftSyncLocation.Path = Path.Combine(_Dir, "L");
            Pair.RightSyncLocation.FileSystemClass = typeof(FileSystemWindows);
            Pair.RightSyncLocation.Path = Path.Combine(_Dir, "R");
            SyncProjectStore.Project.ArchivingOn = true;
            SyncProjectStore.Project.ArchiveBaseDir = Path.Combine(_Dir, "arch");

            FileName = Path.Combine(_Dir, "R", "a.txt");
            File.WriteAllText(FileName, "version 1\n");
            Pair.InitFileSystemArchiveSettings();
            Pair.RightSyncLocation.FileSystem.ArchiveFile(FileName);
            return Pair;
        }

        [Fact]
        public void IntegrityCheck_CountsArchivesUnderPairRootsAndDamagedOnes()
        {
            string FileName;
            SyncPair Pair = ArchivedPair(out FileName);

            // The roots MainForm.ArchivesIntegrityCheck hands to the checker for a pair.
            Func<CheckArchivesIntegrity> Check = () =>
            {
                CheckArchivesIntegrity Cai = new CheckArchivesIntegrity();
                Cai.RootDirs.Add(Pair.LeftSyncLocation.FileSystem.GetArchivePath(Pair.LeftSyncLocation.FileSystem.RootDirectory));
                Cai.RootDirs.Add(Pair.RightSyncLocation.FileSystem.GetArchivePath(Pair.RightSyncLocation.FileSystem.RootDirectory));
                Cai.Check();
                return Cai;
            };

            CheckArchivesIntegrity Good = Check();
            Assert.Equal(1, Good.CheckedCnt);
            Assert.Equal(0, Good.ErrorCnt);

            string ArchiveName = Pair.RightSyncLocation.FileSystem.GetArchiveFileName(FileName);
            byte[] Bytes = File.ReadAllBytes(ArchiveName);
            for (int i = Bytes.Length / 2; i < Bytes.Length; i++)
                Bytes[i] ^= 0x5A;
            File.WriteAllBytes(ArchiveName, Bytes);

            CheckArchivesIntegrity Damaged = Check();
            Assert.Equal(1, Damaged.ErrorCnt);
        }

        [Fact]
        public void ArchiveUndo_RefusedOnlyOnceFileIsTheArchivedVersion()
        {
            string FileName;
            SyncPair Pair = ArchivedPair(out FileName);
            GenericFileSystem FileSystem = Pair.RightSyncLocation.FileSystem;
            string ArchiveName = FileSystem.GetArchiveFileName(FileName);
            MethodInfo GetVersionResult = typeof(MainForm).Assembly.GetType("TorteNor.ArchiveFileCommon")
                .GetMethod("GetVersionResult", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);

            // A sync overwrote the file after archiving it: restoring is allowed.
            File.WriteAllText(FileName, "version 2 longer\n");
            File.SetLastWriteTimeUtc(FileName, DateTime.UtcNow.AddMinutes(5));
            Assert.Equal("Failure", GetVersionResult.Invoke(null, new object[] { ArchiveName }).ToString());

            // Restored as the Undo handler does: the file is the archived version again.
            FileSystem.ExtractArchive(FileName, 0);
            Assert.Equal("version 1\n", File.ReadAllText(FileName));
            Assert.Equal("Success", GetVersionResult.Invoke(null, new object[] { ArchiveName }).ToString());
        }

        /// <summary>
        /// Next Error / Previous Error on the Report tab step through the "*** Error: ... ***"
        /// lines the sync report writes, in the full and the summary view, from where a run
        /// leaves the caret (after the last line it added).
        /// </summary>
        [Fact]
        public void ReportNextPrevError_StepsThroughErrorLinesInBothViews()
        {
            const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            using (ReportForm Form = new ReportForm())
            {
                string[] Lines = { "Sync started", "*** Error: first ***", "Copied b.txt", "*** Error: second ***", "Done" };
                foreach (string Line in Lines)
                {
                    typeof(ReportForm).GetMethod("AddText", Any).Invoke(Form, new object[] { Line });
                    typeof(ReportForm).GetMethod("AddSummaryText", Any).Invoke(Form, new object[] { Line });
                }
                foreach (bool Summary in new[] { false, true })
                {
                    typeof(ReportForm).GetProperty("SummaryMode", Any).SetValue(Form, Summary);
                    var Editor = (QWhale.Editor.SyntaxEdit)typeof(ReportForm).GetField(Summary ? "teSummaryReport" : "teReport", Any).GetValue(Form);
                    typeof(ReportForm).GetMethod("FindNextError", Any).Invoke(Form, null);
                    Assert.Equal(1, Editor.Position.Y);
                    typeof(ReportForm).GetMethod("FindNextError", Any).Invoke(Form, null);
                    Assert.Equal(3, Editor.Position.Y);
                    typeof(ReportForm).GetMethod("FindPrevError", Any).Invoke(Form, null);
                    Assert.Equal(1, Editor.Position.Y);
                }
            }
        }

        /// <summary>
        /// The report of a sync mailed through the project's own SendEmailReport, with the settings
        /// the project settings form writes, reaches the SMTP sink .ci/run starts on
        /// 127.0.0.1:1025 (log /tmp/smtp-sink.log). Mono's SmtpClient refuses
        /// UseDefaultCredentials, so the project has a mail login set; the sink asks for none.
        /// </summary>
        [Fact]
        public void EmailReport_ReachesSmtpSinkWithFullReportAttached()
        {
            SyncProjectStore.NewProject();
            SyncProject Project = SyncProjectStore.Project;
            Project.EmailReports = true;
            Project.EmailFullReport = true;
            Project.EmailSMTPServer = "127.0.0.1";
            Project.EmailPort = 1025;
            Project.EmailLogon = true;
            Project.EmailUser = "tortuser";
            Project.EmailPassword = "tortpass";
            Project.EmailFromAddress = "sync@tests.example";
            Project.EmailFromName = "TorteNor tests";
            Project.EmailRecipients = new string[] { "admin@tests.example" };

            string Report = Path.Combine(_Dir, "TorteNorFullReport.txt");
            File.WriteAllText(Report, "FULL REPORT body line\n");
            string Subject = "run " + Guid.NewGuid().ToString("N");
            Project.SendEmailReport(Subject, "summary text", Report);

            string Sink = string.Empty;
            for (int i = 0; i < 50 && !Sink.Contains(Subject); i++)
            {
                Thread.Sleep(100);
                using (FileStream S = new FileStream("/tmp/smtp-sink.log", FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (StreamReader R = new StreamReader(S))
                    Sink = R.ReadToEnd();
            }
            int At = Sink.IndexOf("Subject: TORTALIX Sync report - " + Project.Title + " - " + Subject);
            Assert.True(At >= 0, "no report mail in the sink");
            Assert.Contains("filename=TorteNorFullReport.txt", Sink.Substring(At));
        }
    }
}
