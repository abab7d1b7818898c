using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using LorneTor;
using TORTALIX.Company;
using TORTALIX.General;
using Xunit;

namespace TorteNor.Tests.LorneTor
{
    /// <summary>
    /// The sync engine's jobs as the programs call it, on temporary local folders, as an
    /// unlicensed copy. SyncProjectStore and the licence are static, so the tests share one
    /// collection with the licence tests and run one at a time.
    /// </summary>
    [Collection("TORTALIXLicense")]
    public class LorneTorTests : IDisposable
    {
        private class UnlicensedReactor : IDotNetReactor
        {
            public bool Evaluation_Lock_Enabled { get; set; }
            public bool Licensed { get; set; }
            public SortedList KeyValueList { get; set; } = new SortedList();
            public int Evaluation_Time { get; set; }
            public int Evaluation_Time_Current { get; set; }
            public void LoadLicense(byte[] license) { }
        }

        private readonly string _Root;

        public LorneTorTests()
        {
            Type T = typeof(TORTALIXLicense);
            BindingFlags F = BindingFlags.NonPublic | BindingFlags.Static;
            T.GetField("_EvaluationLock", F).SetValue(null, null);
            T.GetField("_Licensed", F).SetValue(null, null);
            T.GetField("_LicenseModules", F).SetValue(null, null);
            CustomBuild.AddData();
            TORTALIXLicense.Initialize(new UnlicensedReactor());

            _Root = Path.Combine(Path.GetTempPath(), "LorneTorTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_Root);
            SyncProjectStore.UsingSnapshot = true;
        }

        public void Dispose()
        {
            SyncProjectStore.CloseProject();
            Directory.Delete(_Root, true);
        }

        private string Dir(string Name)
        {
            string Path = System.IO.Path.Combine(_Root, Name);
            Directory.CreateDirectory(Path);
            return Path;
        }

        private static void Write(string FileName, string Text, int MinutesAgo)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            File.WriteAllText(FileName, Text);
            File.SetLastWriteTimeUtc(FileName, DateTime.UtcNow.AddMinutes(-MinutesAgo));
        }

        private static SyncPair NewPair(string Left, string Right)
        {
            SyncPair Pair = new SyncPair();
            Pair.LeftSyncLocation.FileSystemClass = typeof(FileSystemWindows);
            Pair.LeftSyncLocation.Path = Left;
            Pair.RightSyncLocation.FileSystemClass = typeof(FileSystemWindows);
            Pair.RightSyncLocation.Path = Right;
            // Two-way with deletions following the snapshot.
            Pair.SyncLogic.LogicType = SyncLogicType.Custom;
            Pair.ArchivingOn = false;
            return Pair;
        }

        private static SyncProject NewProject(params SyncPair[] Pairs)
        {
            SyncProjectStore.NewProject();
            SyncProjectStore.Project.FileSystemSnapshotOpen(SyncProjectStore.ProjectFileSystemSnapshotFileName);
            foreach (SyncPair Pair in Pairs)
                SyncProjectStore.Project.SyncPairs.Add(Pair);
            SyncProjectStore.Project.CheckSyncPairsAreInSnapshot();
            return SyncProjectStore.Project;
        }

        private SyncPlan Plan(SyncPair[] Pairs, out SyncPlanCreator Planner)
        {
            Planner = new SyncPlanCreator(SyncOptionsStore.Options, SyncProjectStore.Project, Pairs);
            Planner.UsingSnapshot = SyncProjectStore.UsingSnapshot;
            Planner.ReportHeader = SyncProjectStore.MakeReportHeader();
            Planner.CreateSummaryReport = true;
            Planner.ReportOutputFileName = Path.Combine(_Root, "plan.txt");
            return Planner.Create();
        }

        private SyncPlan Plan(params SyncPair[] Pairs)
        {
            SyncPlanCreator Planner;
            return Plan(Pairs, out Planner);
        }

        private SyncRun Run(SyncPlan Plan)
        {
            SyncRunner Runner = new SyncRunner(Plan, SyncOptionsStore.Options.AutoPurge);
            Runner.UsingSnapshot = SyncProjectStore.UsingSnapshot;
            Runner.CreateSummaryReport = true;
            Runner.ReportOutputFileName = Path.Combine(_Root, "run.txt");
            return Runner.RunSync();
        }

        private static string Actions(SyncPlan Plan)
        {
            return string.Join(" ", Plan.Pairs[0].SyncTree.AllChildren()
                .Cast<SyncTree>().Where(t => !t.Value.Item.Directory)
                .Select(t => t.FilePath(Side.Left, false).Replace(Path.DirectorySeparatorChar, '/') + ":" + t.Value.EffectiveAction)
                .OrderBy(s => s));
        }

        [Fact]
        public void ProjectSavedClosedAndOpenedAgainWithPassword()
        {
            SyncProject Project = NewProject(NewPair(Dir("L1"), Dir("R1")), NewPair(Dir("L2"), Dir("R2")));
            Project.Title = "Two pairs";
            string FileName = Path.Combine(_Root, "p" + SyncProjectStore.ProjectFileExt);
            SyncProjectStore.SaveProjectAs(FileName);
            SyncProjectStore.CloseProject();

            Assert.True(SyncProjectStore.OpenProject(FileName));
            Assert.Equal("Two pairs", SyncProjectStore.Project.Title);
            Assert.Equal(Dir("R2"), SyncProjectStore.Project.SyncPairs[1].RightSyncLocation.Path);

            SyncProjectStore.Project.Password = "secret";
            SyncProjectStore.SaveProject();
            SyncProjectStore.CloseProject();

            Assert.Throws<Exception>(() => SyncProjectStore.OpenProject(FileName, "wrong"));
            Assert.Throws<Exception>(() => SyncProjectStore.OpenProject(FileName));
            Assert.True(SyncProjectStore.OpenProject(FileName, "secret"));
            Assert.Equal(2, SyncProjectStore.Project.SyncPairs.Count);
        }

        [Fact]
        public void PlanAndRunFollowChangesOnEachSideAndSecondPlanFindsNothing()
        {
            string L = Dir("L"), R = Dir("R");
            foreach (string Name in new[] { "same.txt", "changed.txt", "deleted.txt" })
            {
                Write(Path.Combine(L, Name), Name, 100);
                Write(Path.Combine(R, Name), Name, 100);
            }
            SyncPair Pair = NewPair(L, R);
            Pair.ArchivingOn = true;
            Pair.ArchiveBaseDir = Dir("Archive");
            NewProject(Pair).ArchivingOn = true;
            Run(Plan(Pair));

            Write(Path.Combine(L, "newleft.txt"), "new left", 5);
            Write(Path.Combine(R, "sub", "newright.txt"), "new right", 5);
            Write(Path.Combine(L, "changed.txt"), "changed content", 1);
            File.Delete(Path.Combine(R, "deleted.txt"));

            SyncPlanCreator Planner;
            SyncPlan Plan1 = Plan(new[] { Pair }, out Planner);
            Assert.Equal("changed.txt:CopyLeftToRight deleted.txt:Delete newleft.txt:CopyLeftToRight sub/newright.txt:CopyRightToLeft", Actions(Plan1));
            Assert.Contains("Total items to delete: 1", Planner.SummaryReport.Text);
            Assert.Contains("Total items to transfer: 4", Planner.SummaryReport.Text);

            SyncRun Run1 = Run(Plan1);
            Assert.Equal(0, Run1.ItemsFailed);
            Assert.Equal("changed content", File.ReadAllText(Path.Combine(R, "changed.txt")));
            Assert.Equal("new left", File.ReadAllText(Path.Combine(R, "newleft.txt")));
            Assert.Equal("new right", File.ReadAllText(Path.Combine(L, "sub", "newright.txt")));
            Assert.False(File.Exists(Path.Combine(L, "deleted.txt")));
            // The overwritten and the deleted file were archived first.
            Assert.Equal(2, Directory.GetFiles(Dir("Archive"), "*.aja", SearchOption.AllDirectories).Length);

            SyncProjectStore.UpdateProjectSyncHistory(Run1);
            Assert.Same(Run1, SyncProjectStore.Project.History.Runs[0]);
            Assert.Equal(0, Plan(Pair).TotalItems);
        }

        [Fact]
        public void CancelledPlanEndsAsCancelledByTheUser()
        {
            string L = Dir("L"), R = Dir("R");
            Write(Path.Combine(L, "a.txt"), "a", 5);
            SyncPair Pair = NewPair(L, R);
            NewProject(Pair);

            // Cancelled from the Progress handler, as the plan screen passes on the user's cancel:
            // first when the pair is about to be prepared, then while its folders are read.
            foreach (bool WhilePreparing in new[] { true, false })
            {
                SyncPlanCreator Planner = new SyncPlanCreator(SyncOptionsStore.Options, SyncProjectStore.Project, new[] { Pair });
                Planner.UsingSnapshot = SyncProjectStore.UsingSnapshot;
                Planner.CreateSummaryReport = true;
                Planner.ReportOutputFileName = Path.Combine(_Root, "plan.txt");
                Planner.Progress += (Sender, e) => e.Cancel = WhilePreparing || !e.Message.StartsWith("Preparing sync list");
                Planner.Create();

                Assert.True(Planner.Aborted);
                Assert.Equal(AbortReason.UserCancelled, Planner.AbortReason);
                Assert.Contains("aborted by user", Planner.SummaryReport.Text);
            }
        }

        [Fact]
        public void FolderOfOverAThousandFilesIsPlannedWhole()
        {
            // The memory headroom is probed on every 1000th item.
            string L = Dir("L"), R = Dir("R");
            for (int i = 0; i < 1100; i++)
                File.WriteAllText(Path.Combine(L, "f" + i + ".txt"), "x");
            SyncPair Pair = NewPair(L, R);
            NewProject(Pair);

            SyncPlanCreator Planner;
            SyncPlan Plan1 = Plan(new[] { Pair }, out Planner);
            Assert.False(Planner.Aborted);
            Assert.Equal(1100, Plan1.TotalItems);
        }

        [Theory]
        [InlineData(typeof(EncryptTransformer), "doc.txt.ajce")]
        [InlineData(typeof(ZipTransformer), "doc.txt.zip")]
        [InlineData(typeof(FindReplaceTransformer), "doc.txt")]
        [InlineData(typeof(CmdLineTransformer), "doc.txt.gz")]
        public void TransformPairStoresTransformedFileAndSyncingBackRestoresIt(Type TransformerClass, string TransformedName)
        {
            string L = Dir("L"), R = Dir("R"), Back = Dir("Back");
            SyncTransform Transform = new SyncTransform();
            Transform.SyncTransformerClass = TransformerClass;
            if (Transform.SyncTransformer is EncryptTransformer Encrypt)
                Encrypt.Password = "pw";
            if (Transform.SyncTransformer is FindReplaceTransformer FindReplace)
            {
                FindReplace.SearchText = "cat";
                FindReplace.Replacement = "dog";
                FindReplace.ReverseSearchText = "dog";
                FindReplace.ReverseReplacement = "cat";
            }
            if (Transform.SyncTransformer is CmdLineTransformer CmdLine)
            {
                CmdLine.Program = "sh";
                CmdLine.Parameters = "-c \"gzip -c '%SourceFile%' > '%DestFile%'\"";
                CmdLine.NewExt = "gz";
                CmdLine.ReverseProgram = "sh";
                CmdLine.ReverseParameters = "-c \"gunzip -c '%SourceFile%' > '%DestFile%'\"";
            }
            Transform.GetCustomSettings();
            SyncPair Pair = NewPair(L, R);
            Pair.SyncTransforms.Add(Transform);
            SyncTransform BackTransform = new SyncTransform();
            BackTransform.SyncTransformerClass = TransformerClass;
            BackTransform.CustomSettings = Transform.CustomSettings;
            SyncPair BackPair = NewPair(Back, R);
            BackPair.SyncTransforms.Add(BackTransform);
            NewProject(Pair, BackPair);
            // A transform pair needs the Transforms module, which an unlicensed copy lacks.
            Assert.False(Pair.CanSync);

            Write(Path.Combine(L, "doc.txt"), "the cat sat", 1);
            Assert.Equal(0, Run(Plan(Pair)).ItemsFailed);
            string Transformed = Path.Combine(R, TransformedName);
            Assert.True(File.Exists(Transformed));
            Assert.NotEqual("the cat sat", File.ReadAllText(Transformed));

            Assert.Equal(0, Run(Plan(BackPair)).ItemsFailed);
            Assert.Equal("the cat sat", File.ReadAllText(Path.Combine(Back, "doc.txt")));
        }

        [Fact]
        public void ChangedInfectionControlFileFlagsThePlan()
        {
            string L = Dir("L"), R = Dir("R");
            string Control = Path.Combine(L, "control.doc");
            Write(Control, "control", 10);
            SyncPair Pair = NewPair(L, R);
            NewProject(Pair);
            InfectionDetectionControlFile ControlFile = new InfectionDetectionControlFile();
            ControlFile.FileName = "control.doc";
            ControlFile.Side = Side.Left;
            ControlFile.FileSize = Pair.LeftSyncLocation.FileSystem.GetFileInfo(Control).Size;
            ControlFile.FileCrc32 = Pair.LeftSyncLocation.FileSystem.GetFileCrc32(Control);
            Pair.InfectionDetectionControlFiles.Add(ControlFile);

            Assert.False(Plan(Pair).PossibleInfection);
            File.WriteAllText(Control, "CONTROL");
            SyncPlan Infected = Plan(Pair);
            Assert.True(Infected.PossibleInfection);
            Assert.Contains("Left side file content checksum changed: control.doc", Infected.InfectionDetectionControlFileErrors());
        }

        [Fact]
        public void NewerFileWinsAndChangesOnBothSidesAreAConflict()
        {
            string L = Dir("L"), R = Dir("R");
            Write(Path.Combine(L, "a.txt"), "a", 100);
            Write(Path.Combine(R, "a.txt"), "a", 100);
            Write(Path.Combine(L, "b.txt"), "b", 100);
            Write(Path.Combine(R, "b.txt"), "b", 100);
            SyncPair Pair = NewPair(L, R);
            Pair.ArchivingOn = true;
            Pair.ArchiveBaseDir = Dir("Archive");
            NewProject(Pair).ArchivingOn = true;
            Run(Plan(Pair));

            Write(Path.Combine(R, "a.txt"), "a newer on right", 1);
            Write(Path.Combine(L, "b.txt"), "b left", 20);
            Write(Path.Combine(R, "b.txt"), "b right", 10);
            Assert.Equal("a.txt:CopyRightToLeft b.txt:ModifiedOnBothSides", Actions(Plan(Pair)));
        }

        [Fact]
        public void FilePatternsAndDateRangeLimitThePlan()
        {
            string L = Dir("L"), R = Dir("R");
            Write(Path.Combine(L, "keep.txt"), "k", 10);
            Write(Path.Combine(L, "skip.tmp"), "s", 10);
            Write(Path.Combine(L, "old.txt"), "o", 60 * 24 * 10);
            Write(Path.Combine(L, "other.doc"), "d", 10);
            SyncPair Pair = NewPair(L, R);
            Pair.SyncLogic.FileIncludePatterns = new[] { "*.txt", "*.tmp" };
            Pair.SyncLogic.FileExcludePatterns = new[] { "*.tmp" };
            Pair.SyncLogic.DateRangeStart = true;
            Pair.SyncLogic.DateRangeStartDate = DateTime.Now.AddDays(-1);
            NewProject(Pair);
            Assert.Equal("keep.txt:CopyLeftToRight", Actions(Plan(Pair)));
        }

        private static string[] SplitArgs(string CommandLine)
        {
            // Windows rules for the quoting MakeCmdLine writes: quotes group, and are dropped.
            System.Collections.Generic.List<string> Args = new System.Collections.Generic.List<string>();
            System.Text.StringBuilder Arg = new System.Text.StringBuilder();
            bool InQuotes = false, HaveArg = false;
            foreach (char C in CommandLine)
            {
                if (C == '"') { InQuotes = !InQuotes; HaveArg = true; }
                else if (C == ' ' && !InQuotes) { if (HaveArg) Args.Add(Arg.ToString()); Arg.Clear(); HaveArg = false; }
                else { Arg.Append(C); HaveArg = true; }
            }
            if (HaveArg) Args.Add(Arg.ToString());
            return Args.ToArray();
        }

        private static string Switch(string[] Args, string Name)
        {
            CommandLineSwitch Found = CommandLine.ParseSwitches(Args).FirstOrDefault(s => s.Name.ToLower() == Name.ToLower());
            return Found == null ? null : Found.Value;
        }

        [Fact]
        public void MakeCmdLineWritesTheSwitchesEachProgramReads()
        {
            string Project = @"C:\my projects\p.tortenor";

            // BelraTro: one parameter, -plan or -createmcproject, -reportfile, -password.
            string[] Dos = SplitArgs(MakeCmdLine.GenerateParams(Project, CmdMode.DosCommand, CmdOperation.RunSyncNow, "/tmp/r e.txt", false, false, false, false, false, password: "p w"));
            Assert.Equal(new[] { Project }, CommandLine.ParseParameters(Dos).ToArray());
            Assert.NotNull(Switch(Dos, "createmcproject"));
            Assert.Null(Switch(Dos, "plan"));
            Assert.Equal("/tmp/r e.txt", Switch(Dos, "reportfile"));
            Assert.Equal("p w", MakeCmdLine.DecryptPassword(Switch(Dos, "password")));
            Assert.NotEqual("p w", Switch(Dos, "password"));

            // TorteNor without a window: NON-INTERACTIVE with PREVIEW or TORTENORFILE.
            string[] Background = SplitArgs(MakeCmdLine.GenerateParams(Project, CmdMode.WindowsBackground, CmdOperation.CreatePlan, null, false, false, false, false, true));
            Assert.Equal(new[] { Project }, CommandLine.ParseParameters(Background).ToArray());
            Assert.NotNull(Switch(Background, "NON-INTERACTIVE"));
            Assert.NotNull(Switch(Background, "PREVIEW"));
            Assert.Null(Switch(Background, "REPORTFILE"));
            Assert.Null(Switch(Background, "PASSWORD"));

            // TorteNor's window: the start switch and the options as switches.
            string[] Window = SplitArgs(MakeCmdLine.GenerateParams(Project, CmdMode.Windows, CmdOperation.RunSyncNow, null, true, false, false, true, true));
            Assert.NotNull(Switch(Window, MakeCmdLine.CommandLineStartSwitch));
            Assert.NotNull(Switch(Window, MakeCmdLine.CommandLineNoArchiveSwitch));
            Assert.Null(Switch(Window, MakeCmdLine.CommandLineNoSkipSwitch));
            Assert.NotNull(Switch(Window, "min"));
            Assert.NotNull(Switch(Window, MakeCmdLine.CommandLineShutDown));
        }

        private static DualDirectoryListItem Item(string Name, bool Directory)
        {
            return new DualDirectoryListItem(Name, null, new FileInfoCache(Directory), null);
        }

        [Fact]
        public void SyncTreeKeepsDirectoriesBeforeFiles()
        {
            SyncTree Root = new SyncTree(new SyncTreeNodeInfo(Side.Left, Item("Root", true)));
            Root.AddItem(Side.Left, new SyncTreeNodeInfo(Side.Left, Item("a.txt", false)));
            Root.AddItem(Side.Left, new SyncTreeNodeInfo(Side.Left, Item("b", true)));
            Assert.Equal("b a.txt", string.Join(" ", Root.Children.Cast<SyncTree>().Select(t => t.Value.Item.LeftFileName)));
        }

        [Fact]
        public void RemovingACheckSettingKeepsDeeperSettingsOfTheFolder()
        {
            SyncPair Pair = new SyncPair();
            string Deep = Path.Combine("Root", "a", "b", "c.txt");
            Pair.SetUnChecked(Deep);
            Pair.SetUnChecked(Path.Combine("Root", "a", "d.txt"));
            Pair.DeleteCheckedFile(Path.Combine("Root", "a", "d.txt"));
            Assert.Equal(FileCheckedStatus.UnChecked, Pair.CheckTree.GetCheckedStatus(Deep));
        }

        [Fact]
        public void UnreadFolderKeepsTheEntriesItWasRefreshedWith()
        {
            DualFileSystemTree Tree = new DualFileSystemTree(new DualFileSystemTreeNodeInfo(Side.Left, Item("Root", true)));
            Tree.Refresh(Side.Left, new System.Collections.Generic.List<DualDirectoryListItem> { Item("a", true), Item("b", true) });
            Assert.Equal(2, Tree.Children.Count);
        }

        [Fact]
        public void CopiedItemKeepsItsOtherSideName()
        {
            DualDirectoryListItem Copy = (DualDirectoryListItem)new DualDirectoryListItem("a.txt", "b.txt", new FileInfoCache(false), null).Clone();
            Assert.Equal("a.txt", Copy.LeftFileName);
            Assert.Equal("b.txt", Copy.RightFileName);
        }
    }
}
