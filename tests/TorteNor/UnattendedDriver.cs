using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using LorneTor;
using Microsoft.CSharp;
using TORTALIX.ArchiveCommon;
using TORTALIX.Company;
using TORTALIX.General;

namespace TorteNor.Tests.TorteNor
{
    /// <summary>
    /// TorteNor's Program reads the process's command line, so its code runs in a child process
    /// started with that command line. The child is a small launcher compiled on first use that
    /// calls Run.
    /// </summary>
    public static class UnattendedDriver
    {
        public const string ModeVariable = "TORTENOR_DRIVER";

        private static readonly object _Lock = new object();
        private static string _Launcher;

        /// <summary>
        /// Runs one mode in a child process with the given arguments in WorkDir; returns the exit
        /// code and the console output.
        /// </summary>
        public static int Start(string WorkDir, string Mode, string Arguments, out string Output)
        {
            ProcessStartInfo Info = new ProcessStartInfo("mono", "\"" + Launcher + "\" " + Arguments);
            Info.WorkingDirectory = WorkDir;
            Info.UseShellExecute = false;
            Info.RedirectStandardOutput = true;
            Info.RedirectStandardError = true;
            // The program's settings go in the test's own folder.
            Info.EnvironmentVariables["HOME"] = WorkDir;
            Info.EnvironmentVariables[ModeVariable] = Mode;
            using (Process P = Process.Start(Info))
            {
                string Error = null;
                var ErrorReader = System.Threading.Tasks.Task.Run(() => Error = P.StandardError.ReadToEnd());
                Output = P.StandardOutput.ReadToEnd();
                P.WaitForExit();
                ErrorReader.Wait();
                Output += Error;
                return P.ExitCode;
            }
        }

        private static string Launcher
        {
            get
            {
                lock (_Lock)
                {
                    if (_Launcher == null)
                    {
                        string Dir = Path.GetDirectoryName(typeof(UnattendedDriver).Assembly.Location);
                        string Exe = Path.Combine(Dir, "TorteNorDriver.exe");
                        CompilerParameters Parameters = new CompilerParameters { GenerateExecutable = true, OutputAssembly = Exe };
                        Parameters.ReferencedAssemblies.Add(typeof(UnattendedDriver).Assembly.Location);
                        CompilerResults Results = new CSharpCodeProvider().CompileAssemblyFromSource(Parameters,
                            "static class Launcher { [System.STAThread] static int Main() { return TorteNor.Tests.TorteNor.UnattendedDriver.Run(); } }");
                        if (Results.Errors.HasErrors)
                            throw new Exception("Driver launcher did not compile: " + Results.Errors[0]);
                        _Launcher = Exe;
                    }
                    return _Launcher;
                }
            }
        }

        /// <summary>
        /// The child process, with the licence state of the program's own runtime (so the check
        /// stays in force). "create": a project with one local-folder pair (parameters: the
        /// project file, then the two folders). "unattended": Program's unattended run from behind
        /// the check: the project on the command line is opened as BackgroundRun does, and
        /// Program's own ProcessProject runs; a missing project is reported through Program.Fail.
        /// "switches": Main's and MainForm's switch reading of the command line, printed.
        /// </summary>
        public static int Run()
        {
            Assembly TorteNorExe = typeof(global::TorteNor.DotNetReactor).Assembly;
            Type Program = TorteNorExe.GetType("TorteNor.Program");
            string Mode = System.Environment.GetEnvironmentVariable(ModeVariable);

            CustomBuild.AddData();
            TORTALIXLicense.Initialize(new global::TorteNor.DotNetReactor());
            string[] Parameters = CommandLine.GetParameterArray();

            if (Mode == "create")
            {
                SyncProjectStore.NewProject();
                SyncPair Pair = new SyncPair();
                Pair.LeftSyncLocation.FileSystemClass = typeof(FileSystemWindows);
                Pair.LeftSyncLocation.Path = Path.GetFullPath(Parameters[1]);
                Pair.RightSyncLocation.FileSystemClass = typeof(FileSystemWindows);
                Pair.RightSyncLocation.Path = Path.GetFullPath(Parameters[2]);
                SyncProjectStore.Project.SyncPairs.Add(Pair);
                SyncProjectStore.SaveProjectAs(Path.GetFullPath(Parameters[0]));
                SyncProjectStore.CloseProject();
                return 0;
            }

            if (Mode == "switches")
            {
                foreach (FieldInfo Field in TorteNorExe.GetType("TorteNor.Parameters").GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (Field.Name.StartsWith("CommandLine"))
                        Console.WriteLine(Field.Name + "=" + CommandLine.SwitchExists((string)Field.GetValue(null)));
                }
                foreach (string Name in new[] { "NON-INTERACTIVE", "PREVIEW", "TORTENORFILE" })
                    Console.WriteLine(Name + "=" + CommandLine.SwitchExists(Name));
                Console.WriteLine("REPORTFILE=" + CommandLine.SwitchValue("REPORTFILE"));
                Console.WriteLine("reportfile=" + CommandLine.SwitchValue(MakeCmdLine.CommandLineReportSwitch));
                string Password = CommandLine.SwitchValue("PASSWORD");
                Console.WriteLine("PASSWORD=" + (string.IsNullOrEmpty(Password) ? "" : MakeCmdLine.DecryptPassword(Password)));
                Console.WriteLine("Parameters=" + string.Join("|", Parameters));
                return 0;
            }

            // What BackgroundRun does once the licence allows running.
            SyncLocation.ConnectInteractive = false;
            SyncOptionsStore.LoadOptions();
            FilePatternOptions.OptionsStore.Load(true);
            ArchiveCommonOptionsStore.LoadOptions();
            if (!FileTools.FileExists(Parameters[0]))
            {
                Call(Program, "Fail", "Command line sync project file specified does not exist.");
                return 1;
            }
            if (!SyncProjectStore.OpenProject(Parameters[0], null))
            {
                Call(Program, "Fail", "Sync Project file could not be opened.");
                return 1;
            }
            try
            {
                Call(Program, "ProcessProject");
            }
            finally
            {
                SyncProjectStore.CloseProject();
            }
            return 0;
        }

        private static object Call(Type Program, string Name, params object[] Arguments)
        {
            try
            {
                return Program.GetMethod(Name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, Arguments);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
    }
}
