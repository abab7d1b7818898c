using System;
using System.IO;
using LorneTor;
using Xunit;

namespace TorteNor.Tests.BelraTro
{
    /// <summary>
    /// BelraTro's jobs on a project with two local-folder pairs: pair 1 has a file on the left
    /// only, pair 2 on the right only. The program itself refuses to run unlicensed; the jobs are
    /// run through its own code behind that check (see BelraTroDriver).
    /// </summary>
    public class BelraTroTests : IDisposable
    {
        private readonly string _Dir;
        private readonly string _Title = "BelraTro test " + Guid.NewGuid().ToString("N");

        public BelraTroTests()
        {
            _Dir = Path.Combine(Path.GetTempPath(), "belratro-" + Guid.NewGuid().ToString("N"));
            foreach (string Folder in new[] { "L1", "R1", "L2", "R2" })
                Directory.CreateDirectory(Path.Combine(_Dir, Folder));
            File.WriteAllText(Path.Combine(_Dir, "L1", "a.txt"), "left one");
            File.WriteAllText(Path.Combine(_Dir, "R2", "b.txt"), "right two");
        }

        public void Dispose()
        {
            try { Directory.Delete(_Dir, true); } catch { }
        }

        private void CreateProject(params string[] Environment)
        {
            string[] Settings = new string[Environment.Length + 2];
            Settings[0] = "BELRATRO_TITLE";
            Settings[1] = _Title;
            Environment.CopyTo(Settings, 2);
            string Output;
            Assert.True(BelraTroDriver.Start(_Dir, "create", "Test.tortenor L1 R1 L2 R2", out Output, Settings) == 0, Output);
        }

        /// <summary>
        /// The command line MakeCmdLine makes for BelraTro (a name relative to the folder: a leading
        /// '/' marks a switch).
        /// </summary>
        private static string CommandLineFor(CmdOperation Operation, string ReportFile, string Password = null)
        {
            return MakeCmdLine.GenerateParams("./Test.tortenor", CmdMode.DosCommand, Operation, ReportFile, false, false, false, false, false, Password);
        }

        private string FileIn(params string[] Parts)
        {
            return Path.Combine(_Dir, Path.Combine(Parts));
        }

        [Fact]
        public void UnlicensedProgramRefusesAndSyncsNothing()
        {
            CreateProject();
            string Log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BelraTro", "BelraTro", "EventLog.txt");
            int LogLength = File.Exists(Log) ? File.ReadAllText(Log).Length : 0;
            string Output;
            int ExitCode = BelraTroDriver.StartProgram(_Dir, CommandLineFor(CmdOperation.RunSyncNow, "report.html"), out Output);

            Assert.True(ExitCode == 0, Output);
            Assert.DoesNotContain("Creating sync plan", Output);
            Assert.False(File.Exists(FileIn("R1", "a.txt")));
            Assert.False(File.Exists(FileIn("report.html")));
            Assert.Contains("License message box is displayed and application execution is not allowed.", File.ReadAllText(Log).Substring(LogLength));
        }

        [Fact]
        public void PlanIsPrintedAndWrittenWithoutChangingFiles()
        {
            CreateProject();
            string Output;
            int ExitCode = BelraTroDriver.Start(_Dir, "ProcessProject", CommandLineFor(CmdOperation.CreatePlan, "plan.html"), out Output);

            Assert.True(ExitCode == 0, Output);
            Assert.Contains("RunNotAllowed True", Output);
            Assert.Contains("a.txt", Output);
            Assert.Contains("b.txt", File.ReadAllText(FileIn("plan.html")));
            Assert.False(File.Exists(FileIn("R1", "a.txt")));
            Assert.False(File.Exists(FileIn("L2", "b.txt")));
        }

        [Fact]
        public void FullRunSyncsAndASecondRunHasNothingToDo()
        {
            CreateProject();
            DateTime SnapshotSaved = File.GetLastWriteTimeUtc(FileIn("Test.ajcssd"));
            string Output;
            int ExitCode = BelraTroDriver.Start(_Dir, "ProcessProject", CommandLineFor(CmdOperation.RunSyncNow, "run.html"), out Output);

            Assert.True(ExitCode == 0, Output);
            Assert.Equal("left one", File.ReadAllText(FileIn("R1", "a.txt")));
            Assert.Equal("right two", File.ReadAllText(FileIn("L2", "b.txt")));
            Assert.Contains("a.txt", File.ReadAllText(FileIn("run.html")));
            Assert.True(File.Exists(FileIn("Test.ajcsl")), "history");
            Assert.True(File.GetLastWriteTimeUtc(FileIn("Test.ajcssd")) > SnapshotSaved, "snapshot");

            ExitCode = BelraTroDriver.Start(_Dir, "ProcessProject", CommandLineFor(CmdOperation.RunSyncNow, "run2.html"), out Output);
            Assert.True(ExitCode == 0, Output);
            Assert.DoesNotContain("a.txt", File.ReadAllText(FileIn("run2.html")));
        }
    
        /// <summary>
        /// The e-mail goes to the SMTP sink .ci/run starts on 127.0.0.1:1025, which writes what it
        /// receives to /tmp/smtp-sink.log.
        /// </summary>
        [Fact]
        public void PlanReportIsEmailedToTheProjectsServer()
        {
            CreateProject("BELRATRO_SMTP_PORT", "1025");
            string Output;
            int ExitCode = BelraTroDriver.Start(_Dir, "ProcessProject", CommandLineFor(CmdOperation.CreatePlan, null), out Output);

            Assert.True(ExitCode == 0, Output);
            string Subject = "TORTALIX Sync report - " + _Title + " - Sync plan with 2 items.";
            string Sink = string.Empty;
            for (int i = 0; i < 50 && !Sink.Contains(Subject); i++)
            {
                System.Threading.Thread.Sleep(100);
                Sink = File.ReadAllText("/tmp/smtp-sink.log");
            }
            Assert.Contains(Subject, Sink);
        }
    }
}
