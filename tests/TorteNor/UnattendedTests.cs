using System;
using System.Collections.Generic;
using System.IO;
using LorneTor;
using Xunit;

namespace TorteNor.Tests.TorteNor
{
    /// <summary>
    /// TorteNor without a window, through Program's own ProcessProject/DoWork on temporary folders
    /// (from behind the licence check), and the command line MakeCmdLine writes as Program.Main and
    /// MainForm read it. The project is named "./p.tortenor": on Linux a path that starts with "/"
    /// is read as a switch.
    /// </summary>
    public class UnattendedTests : IDisposable
    {
        private readonly string _Root;

        public UnattendedTests()
        {
            _Root = Path.Combine(Path.GetTempPath(), "TorteNorUnattended-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(_Root, "L"));
            Directory.CreateDirectory(Path.Combine(_Root, "R"));
            File.WriteAllText(Path.Combine(_Root, "L", "left.txt"), "left");
            File.WriteAllText(Path.Combine(_Root, "R", "right.txt"), "right");
            string Output;
            Assert.True(UnattendedDriver.Start(_Root, "create", "p.tortenor L R", out Output) == 0, Output);
        }

        public void Dispose()
        {
            Directory.Delete(_Root, true);
        }

        private string Run(string Arguments)
        {
            string Output;
            int Code = UnattendedDriver.Start(_Root, "unattended", Arguments, out Output);
            Assert.True(Code == 0, Output);
            return Output;
        }

        [Fact]
        public void Preview_WritesThePlanToTheReportFile_AndChangesNothing()
        {
            Run("-NON-INTERACTIVE -PREVIEW ./p.tortenor -REPORTFILE=preview.txt");

            string Report = File.ReadAllText(Path.Combine(_Root, "preview.txt"));
            Assert.Contains("--> left.txt", Report);
            Assert.Contains("<-- right.txt", Report);
            Assert.False(File.Exists(Path.Combine(_Root, "R", "left.txt")));
            Assert.False(File.Exists(Path.Combine(_Root, "L", "right.txt")));
        }

        [Fact]
        public void Sync_CopiesBothWays_AndWritesTheRunReport()
        {
            Run("-NON-INTERACTIVE -TORTENORFILE ./p.tortenor -REPORTFILE=sync.txt");

            Assert.Equal("left", File.ReadAllText(Path.Combine(_Root, "R", "left.txt")));
            Assert.Equal("right", File.ReadAllText(Path.Combine(_Root, "L", "right.txt")));
            Assert.Contains("Total items synchronized: 2", File.ReadAllText(Path.Combine(_Root, "sync.txt")));
        }

        [Fact]
        public void MissingProject_IsReportedThroughFail()
        {
            string Output;
            UnattendedDriver.Start(_Root, "unattended", "-NON-INTERACTIVE -TORTENORFILE ./none.tortenor -REPORTFILE=fail.txt", out Output);

            Assert.Contains("Command line sync project file specified does not exist.", File.ReadAllText(Path.Combine(_Root, "fail.txt")));
        }

        private Dictionary<string, string> Switches(string CommandLine)
        {
            string Output;
            Assert.True(UnattendedDriver.Start(_Root, "switches", CommandLine, out Output) == 0, Output);
            Dictionary<string, string> Values = new Dictionary<string, string>();
            foreach (string Line in Output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int Index = Line.IndexOf('=');
                if (Index > 0)
                    Values[Line.Substring(0, Index)] = Line.Substring(Index + 1).TrimEnd('\r');
            }
            return Values;
        }

        [Fact]
        public void MakeCmdLine_WindowMode_IsReadBackByMainForm()
        {
            string Params = MakeCmdLine.GenerateParams("./p.tortenor", CmdMode.Windows, CmdOperation.RunSyncNow, "run report.txt", true, true, true, false, true);

            Dictionary<string, string> Read = Switches(Params);

            Assert.Equal("./p.tortenor", Read["Parameters"]);
            Assert.Equal("True", Read["CommandLineStartSwitch"]);
            Assert.Equal("False", Read["CommandLinePlanSwitch"]);
            Assert.Equal("True", Read["CommandLineNoArchiveSwitch"]);
            Assert.Equal("True", Read["CommandLineNoSkipSwitch"]);
            Assert.Equal("True", Read["CommandLineScheduleClearPreserveSwitch"]);
            Assert.Equal("True", Read["CommandLineShutDown"]);
            Assert.Equal("True", Read["CommandLineReportSwitch"]);
            Assert.Equal("run report.txt", Read["reportfile"]);
        }

        [Fact]
        public void MakeCmdLine_BackgroundMode_IsReadBackByProgramMain()
        {
            string Params = MakeCmdLine.GenerateParams("./p.tortenor", CmdMode.WindowsBackground, CmdOperation.CreatePlan, "plan.txt", false, false, false, false, false, "secret");

            Dictionary<string, string> Read = Switches(Params);

            Assert.Equal("./p.tortenor", Read["Parameters"]);
            Assert.Equal("True", Read["NON-INTERACTIVE"]);
            Assert.Equal("True", Read["PREVIEW"]);
            Assert.Equal("False", Read["TORTENORFILE"]);
            Assert.Equal("plan.txt", Read["REPORTFILE"]);
            Assert.Equal("secret", Read["PASSWORD"]);
        }
    }
}
