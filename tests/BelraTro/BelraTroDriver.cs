using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using LorneTor;
using Microsoft.CSharp;
using TORTALIX.ArchiveCommon;
using TORTALIX.Company;
using TORTALIX.General;

namespace TorteNor.Tests.BelraTro
{
    /// <summary>
    /// BelraTro reads the process's command line, so its code runs in a child process started
    /// with that command line. The child is a small launcher compiled on first use that calls Run.
    /// </summary>
    public static class BelraTroDriver
    {
        public const string ModeVariable = "BELRATRO_DRIVER";

        private static readonly object _Lock = new object();
        private static string _Launcher;

        /// <summary>
        /// Runs one mode in a child process with the given arguments in WorkDir; returns the exit
        /// code and the console output.
        /// </summary>
        public static int Start(string WorkDir, string Mode, string Arguments, out string Output, params string[] Environment)
        {
            ProcessStartInfo Info = new ProcessStartInfo("mono", "\"" + Launcher + "\" " + Arguments);
            Info.WorkingDirectory = WorkDir;
            Info.UseShellExecute = false;
            Info.RedirectStandardOutput = true;
            Info.RedirectStandardError = true;
            // The program's settings go in the test's own folder.
            Info.EnvironmentVariables["HOME"] = WorkDir;
            Info.EnvironmentVariables[ModeVariable] = Mode;
            for (int i = 0; i + 1 < Environment.Length; i += 2)
                Info.EnvironmentVariables[Environment[i]] = Environment[i + 1];
            return Wait(Info, out Output);
        }

        /// <summary>
        /// Starts BelraTro.exe itself, as a user does.
        /// </summary>
        public static int StartProgram(string WorkDir, string Arguments, out string Output)
        {
            string Exe = typeof(global::BelraTro.DotNetReactor).Assembly.Location;
            ProcessStartInfo Info = new ProcessStartInfo("mono", "\"" + Exe + "\" " + Arguments);
            Info.WorkingDirectory = WorkDir;
            Info.UseShellExecute = false;
            Info.RedirectStandardOutput = true;
            Info.RedirectStandardError = true;
            Info.EnvironmentVariables["HOME"] = WorkDir;
            return Wait(Info, out Output);
        }

        private static int Wait(ProcessStartInfo Info, out string Output)
        {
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
                        string Dir = Path.GetDirectoryName(typeof(BelraTroDriver).Assembly.Location);
                        string Exe = Path.Combine(Dir, "BelraTroDriver.exe");
                        CompilerParameters Parameters = new CompilerParameters { GenerateExecutable = true, OutputAssembly = Exe };
                        Parameters.ReferencedAssemblies.Add(typeof(BelraTroDriver).Assembly.Location);
                        CompilerResults Results = new CSharpCodeProvider().CompileAssemblyFromSource(Parameters,
                            "static class Launcher { static int Main() { return TorteNor.Tests.BelraTro.BelraTroDriver.Run(); } }");
                        if (Results.Errors.HasErrors)
                            throw new Exception("Driver launcher did not compile: " + Results.Errors[0]);
                        _Launcher = Exe;
                    }
                    return _Launcher;
                }
            }
        }

        /// <summary>
        /// The child process. "create": a project through LorneTor with two local-folder pairs
        /// (first parameter: the project file, then the four folders). "ProcessProject": the
        /// licence state is the program's own (the runtime stand-in's, so RunNotAllowed stays
        /// true); the project on the command line is opened as MainProcess does and BelraTro's
        /// ProcessProject runs.
        /// </summary>
        public static int Run()
        {
            Type Program = typeof(global::BelraTro.DotNetReactor).Assembly.GetType("BelraTro.Program");
            string Mode = System.Environment.GetEnvironmentVariable(ModeVariable);
            CustomBuild.AddData();

            TORTALIXLicense.Initialize(new global::BelraTro.DotNetReactor());
            Console.WriteLine("RunNotAllowed " + TORTALIXLicense.RunNotAllowed);
            string[] Parameters = CommandLine.GetParameterArray();

            if (Mode == "create")
            {
                CreateProject(Parameters);
                return 0;
            }

            SyncOptionsStore.LoadOptions();
            FilePatternOptions.OptionsStore.Load(true);
            ArchiveCommonOptionsStore.LoadOptions();
            SyncProjectStore.OpenProject(Parameters[0], null);
            try
            {
                Call(Program, "ProcessProject");
            }
            finally
            {
                SyncProjectStore.CloseProject();
            }
            return System.Environment.ExitCode;
        }

        private static void CreateProject(string[] Parameters)
        {
            SyncProjectStore.NewProject();
            SyncProject Project = SyncProjectStore.Project;
            Project.Title = System.Environment.GetEnvironmentVariable("BELRATRO_TITLE");
            Project.Password = System.Environment.GetEnvironmentVariable("BELRATRO_PASSWORD");
            string SmtpPort = System.Environment.GetEnvironmentVariable("BELRATRO_SMTP_PORT");
            if (!string.IsNullOrEmpty(SmtpPort))
            {
                Project.EmailReports = true;
                Project.EmailSMTPServer = "127.0.0.1";
                Project.EmailPort = int.Parse(SmtpPort);
                Project.EmailFromAddress = "belratro@example.test";
                Project.EmailFromName = "BelraTro";
                Project.EmailRecipients = new string[] { "admin@example.test" };
                // Mono's SmtpClient has no default (Windows) credentials, so the project names a login;
                // the sink offers no AUTH, so none is sent.
                Project.EmailLogon = true;
                Project.EmailUser = "belratro";
                Project.EmailPassword = "belratro";
            }
            for (int i = 1; i + 1 < Parameters.Length; i += 2)
            {
                SyncPair Pair = new SyncPair();
                Pair.LeftSyncLocation.FileSystemClass = typeof(FileSystemWindows);
                Pair.LeftSyncLocation.Path = Path.GetFullPath(Parameters[i]);
                Pair.RightSyncLocation.FileSystemClass = typeof(FileSystemWindows);
                Pair.RightSyncLocation.Path = Path.GetFullPath(Parameters[i + 1]);
                Project.SyncPairs.Add(Pair);
            }
            SyncProjectStore.SaveProjectAs(Path.GetFullPath(Parameters[0]));
            SyncProjectStore.CloseProject();
        }

        private static object Call(Type Program, string Name, params object[] Arguments)
        {
            return Program.GetMethod(Name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, Arguments);
        }
    }
}
