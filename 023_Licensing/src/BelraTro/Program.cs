/*
 * Runs one sync project from the command line. Main checks the license, fills ProgramInfo,
 * attaches a license-type handler and initializes the license module with a DotNetReactor
 * instance. MainProcess prints a banner, loads options, checks the single project-file parameter
 * and opens the project. ProcessProject checks each enabled pair's locations and the archive base
 * directories, then creates a temporary HTML report. DoWork fills that report while building a
 * sync plan and, unless -plan is given, running it. Every failure goes through Fail, and the
 * report path is shared between ProcessProject and DoWork through the static _ReportFileName.
 */
using TORTALIX.ArchiveCommon;
using TORTALIX.Company;
using TORTALIX.General;
using LorneTor;
using System;
using System.ComponentModel;
using System.IO;
using System.Text;

namespace BelraTro {
    /// <summary>
    /// LicenseManager.Validate in Main asks the ProgramLicenseProvider named here whether Program
    /// may run.
    /// </summary>
    [LicenseProvider(typeof(ProgramLicenseProvider))]
    class Program
    {
        #region Private Static Variables

        /// <summary>
        /// Set by ProcessProject to a file in a fresh temporary directory before DoWork runs.
        /// DoWork copies the file to the -reportfile target and attaches it to emails.
        /// ProcessProject deletes the file and its directory afterwards.
        /// </summary>
        private static string _ReportFileName;

        #endregion

        #region Startup And Shutdown

        /// <summary>
        /// The setup order is: license validation, program info, CustomBuild data, logging, license
        /// module, then the work. When MainProcess throws, the exception is reported through Fail
        /// and Main returns early, so RemoveTempFiles and AppFinished are skipped on that path.
        /// </summary>
        internal static void Main(string[] args)
        {
            // LicenseManager.Validate throws a LicenseException when no valid license is granted.
            // The call sits outside the try block, so that exception is not routed through Fail.
            LicenseManager.Validate(typeof(Program));

            ProgramInfo.CreatedDate = new DateTime(2025, 1, 9);
            ProgramInfo.BetaVersion = false;

            ProgramInfo.CopyrightName = "Example Software Author";
            ProgramInfo.CopyrightStartYear = "2005";
            ProgramInfo.CompanyWebSite = "www.syncvendor.example";
            ProgramInfo.Forum = ProgramInfo.CompanyWebSite + "/Forum/";
            ProgramInfo.SupportEmail = "Support@syncvendor.example";
            ProgramInfo.SalesEmail = "Sales@syncvendor.example";
            ProgramInfo.SurveyEmail = "Survey@syncvendor.example";
            ProgramInfo.PuchaseURL = "http://www.syncvendor.example/Sales.aspx";

            CustomBuild.AddData();

            Logging.AppStarted();

            TORTALIXLicense.LicenseModuleNeededForServer = true;
            // The handler is attached before Initialize is called, so it is in place for any
            // license check made from then on.
            TORTALIXLicense.TORTALIXLicenseValid += new TORTALIXLicense.TORTALIXLicenseNotValidEventHandler(TORTALIXLicenseTORTALIXLicenseValid);
            TORTALIXLicense.Initialize(new DotNetReactor());

            try {
                // The -nosnapshot switch turns snapshot use off; DoWork later copies this flag
                // onto both the plan creator and the runner.
                if (CommandLine.SwitchExists("nosnapshot")) {
                    SyncProjectStore.UsingSnapshot = false;
                }

                MainProcess();
            }
            catch (Exception e) {
                Fail("Failure: " + Environment.NewLine +
                    "Internal exception occurred." + Environment.NewLine +
                    Environment.NewLine + ExceptionHandler.FullDebugText(e));
                return;
            }

            FileTools.RemoveTempFiles(true);

            Logging.AppFinished();
        }

        /// <summary>
        /// Sets e.Reason to reject a license this build can't use; when no rule matches, e.Reason
        /// is left untouched. A free license is rejected outright. A standalone build needs a
        /// portable license, and a non-standalone build needs a non-portable one. For example, a
        /// standalone build with Modules.Portable false gets the portable-license reason.
        /// </summary>
        static void TORTALIXLicenseTORTALIXLicenseValid(TORTALIXLicenseValidEventArgs e)
        {
            if (TORTALIXLicense.FreeLicense == true) {
                e.Reason = "This command line version requires a full TORTALIX Sync license.";
            }
            else {
                if (ProgramInfo.StandaloneVersion == true) {
                    if (Modules.Portable == false) {
                        e.Reason = "This command line version requires a portable version license.";
                    }
                    else {
                        //do nothing
                    }
                }
                else {
                    if (Modules.Portable == true) {
                        e.Reason = "This command line version requires a non-portable version license.";
                    }
                    else {
                        //do nothing
                    }
                }
            }
        }

        /// <summary>
        /// Fail does not throw or stop execution, so every caller returns or skips the remaining
        /// work itself. The exit code becomes 1 whatever state the project is in.
        /// </summary>
        static void Fail(string ErrorMessage)
        {
            Logging.WriteLine(ErrorMessage);

            Environment.ExitCode = 1;

            Console.WriteLine(ErrorMessage);

            // No project is open yet for parameter or file errors, so those are only logged and
            // printed. Email and report-file output need an open project.
            if (SyncProjectStore.Project != null) {
                if (SyncProjectStore.Project.EmailReports == true) {
                    SyncProjectStore.Project.SendEmailReport("Sync Error", SyncProjectStore.MakeReportHeader() + Environment.NewLine + ErrorMessage);
                }

                if (CommandLine.SwitchExists("reportfile") == true) {
                    // The -reportfile path goes through standard-variable substitution. A
                    // StreamWriter built from a path overwrites an existing file.
                    using (StreamWriter writer = new StreamWriter(FileTools.SubstituteStandardVariables(CommandLine.SwitchValue("reportfile")))) {
                        writer.WriteLine(SyncProjectStore.MakeReportHeader());
                        writer.WriteLine(ErrorMessage);
                    }
                }
            }

        }

        #endregion

        #region Private Static Methods

        private static void MainProcess()
        {
            Console.WriteLine(SystemInfo.ProductName + " - Version " + SystemInfo.ApplicationVersion);
            Console.WriteLine(ProgramInfo.CopyrightMessage);
            Console.WriteLine(ProgramInfo.CompanyWebSite);
            Console.WriteLine(SystemInfo.OperatingSystem);

            // When running is not allowed, the method only logs. Nothing sets the exit code on
            // this path.
            if (TORTALIX.Company.TORTALIXLicense.RunNotAllowed == true) {
                Logging.WriteLine("License message box is displayed and application execution is not allowed.");
            }
            else {
                Console.WriteLine();

                SyncOptionsStore.LoadOptions();
                FilePatternOptions.OptionsStore.Load(true);
                ArchiveCommonOptionsStore.LoadOptions();

                string[] parameterArray = CommandLine.GetParameterArray();
                // Needs exactly one parameter plus at least one of the -plan or -createmcproject
                // switches. For example, "proj.tortenor -plan" passes, while "proj.tortenor" alone
                // fails. Two parameters fail whatever switches are given.
                if (((parameterArray.Length != 1) || ((CommandLine.SwitchExists("plan") == false) && (CommandLine.SwitchExists("createmcproject") == false)))) {
                    Fail("Parameter is the project file name ending in .tortenor and optional -options switch.");
                }
                else {
                    if (FileTools.FileExists(parameterArray[0]) == false) {
                        Fail("Project file " + parameterArray[0] + " does not exist.");
                    }
                    else {
                        // A -password value is decrypted only when it is non-empty. Otherwise the
                        // null or empty value goes to OpenProject unchanged.
                        string EncryptedPassword = CommandLine.SwitchValue("password");
                        if (string.IsNullOrEmpty(EncryptedPassword) == false) {
                            EncryptedPassword = MakeCmdLine.DecryptPassword(EncryptedPassword);
                        }

                        if (SyncProjectStore.OpenProject(parameterArray[0], EncryptedPassword) == false) {
                            Fail("Project could not be opened.");
                        }
                        else {
                            // The NoSync check is skipped in plan mode, so a project with no sync
                            // item can still produce a plan.
                            if ((CommandLine.SwitchExists("plan") == false) && (SyncProjectStore.Project.NoSync == true)) {
                                Fail("Project has no sync item set.");
                            }
                            else {
                                // The finally block closes the project even when ProcessProject
                                // throws. The exception still reaches the catch in Main.
                                try {
                                    ProcessProject();
                                }
                                finally {
                                    SyncProjectStore.CloseProject();
                                }
                            }
                        }
                    }
                }
            }
        }

        static void ProcessProject()
        {
            // Connections are made without user interaction, since this is a console run.
            SyncLocation.ConnectInteractive = false;

            SyncProjectStore.StartWithWorkingSnapshot();

            SyncProject project = SyncProjectStore.Project;

            StringBuilder UnavailableLocations = new StringBuilder();

            // Caching is turned off on both sides of every pair, enabled or not, before any status
            // check runs.
            foreach (SyncPair syncPair in project.SyncPairs) {
                syncPair.LeftSyncLocation.UseCache = false;
                syncPair.RightSyncLocation.UseCache = false;
            }

            // Only enabled pairs are checked. Each unavailable side adds a blank line, its path
            // and its connect error to the text used by the failure message.
            foreach (SyncPair syncPair in project.SyncPairs) {
                if (syncPair.Enabled == true) {
                    syncPair.LeftSyncLocation.CheckStatus();
                    syncPair.RightSyncLocation.CheckStatus();

                    if (syncPair.LeftSyncLocation.Status == SyncLocationStatus.NotAvailable) {
                        UnavailableLocations.AppendLine();
                        UnavailableLocations.AppendLine(syncPair.LeftSyncLocation.Path);
                        UnavailableLocations.AppendLine(syncPair.LeftSyncLocation.ConnectError);
                    }

                    if (syncPair.RightSyncLocation.Status == SyncLocationStatus.NotAvailable) {
                        UnavailableLocations.AppendLine();
                        UnavailableLocations.AppendLine(syncPair.RightSyncLocation.Path);
                        UnavailableLocations.AppendLine(syncPair.RightSyncLocation.ConnectError);
                    }
                }
            }

            // Whether to stop is decided by HavePairsCanSync, not by the collected text. If some
            // locations are unavailable but at least one pair can sync, the run continues and that
            // text is dropped.
            if (!project.SyncPairs.HavePairsCanSync) {
                Fail("No sync pairs can sync:" + Environment.NewLine + UnavailableLocations.ToString());
                return;
            }

            var syncPairs = project.SyncPairs.ToArray(true);

            string errorMessage;
            if (!SyncArchive.CheckArchiveBaseDirs(project, syncPairs, out errorMessage)) {
                Fail(errorMessage);
                return;
            }

            // The finally block deletes the report file and then its directory, even when DoWork
            // throws.
            _ReportFileName = FileTools.CombinePath(new string[] { FileTools.MakeTempDir(), "Sync_Report.html" });
            try {
                DoWork(project, syncPairs);
            }
            finally {
                //delete the report file if it exists
                FileTools.DeleteFile(_ReportFileName);

                //remove the temporary directory
                FileTools.DeleteDirectory(FileTools.GetFilePath(_ReportFileName));
            }
        }

        /// <summary>
        /// Builds the plan and then follows one of three outcomes: a possible infection, plan-only
        /// mode, or a real run. Each outcome copies the report to -reportfile and emails it when
        /// the project asks for emails.
        /// </summary>
        static void DoWork(SyncProject Project, SyncPair[] SyncPairs)
        {
            Console.WriteLine("Creating sync plan");

            SyncPlanCreator syncPlanCreator = new SyncPlanCreator(SyncOptionsStore.Options, Project, SyncPairs);

            syncPlanCreator.UsingSnapshot = SyncProjectStore.UsingSnapshot;

            syncPlanCreator.ReportHeader = SyncProjectStore.MakeReportHeader();
            syncPlanCreator.CreateSummaryReport = true;

            syncPlanCreator.ReportOutputFileName = _ReportFileName;

            // Files the project store reports as in use are put on the ignore list before the plan
            // is created.
            syncPlanCreator.IgnoreFileNames.AddRange(SyncProjectStore.FilesInUse());

            // In plan mode, each report line is also echoed to the console while the plan is
            // built.
            if (CommandLine.SwitchExists("plan")) {
                syncPlanCreator.ReportLineAdded += new SyncPlanCreator.LineAddedEventHandler(SyncRunReportLineAdded);
            }

            SyncPlan syncPlan = syncPlanCreator.Create();

            // The two known abort reasons end through Fail. Any other reason throws, and the catch
            // in Main reports it.
            if (syncPlanCreator.Aborted == true) {
                switch (syncPlanCreator.AbortReason) {
                    case AbortReason.LostConnection:
                        Fail("Sync Failed Becaused Connection Was Lost");
                        return;
                    case AbortReason.OutOfMemory:
                        Fail("Sync Failed Becaused The Amount Of Memory Needed Exceeded What Is Avaliable");
                        return;
                    default:
                        throw new Exception("Undefined abort reason.");
                }
            }

            // When a possible infection is flagged, only the report is copied and emailed; the
            // sync never runs, even without -plan.
            if (syncPlan.PossibleInfection == true) {
                if (CommandLine.SwitchExists("reportfile")) {
                    FileTools.CopyFile(_ReportFileName, FileTools.SubstituteStandardVariables(CommandLine.SwitchValue("reportfile")), true);
                }

                if (Project.EmailReports == true) {
                    Project.SendEmailReport("Possible Infection", syncPlanCreator.SummaryReport.Text, new string[] { _ReportFileName });
                }
            }
            else {
                //just create plan and report
                if (CommandLine.SwitchExists("plan")) {
                    if (CommandLine.SwitchExists("reportfile")) {
                        FileTools.CopyFile(_ReportFileName, FileTools.SubstituteStandardVariables(CommandLine.SwitchValue("reportfile")), true);
                    }

                    if (Project.EmailReports == true) {
                        Project.SendEmailReport("Sync plan with " + syncPlan.TotalItems + " items.", syncPlanCreator.SummaryReport.Text, new string[] { _ReportFileName });
                    }
                }
                else {
                    Console.WriteLine("Sync Running");

                    SyncRunner syncRunner = new SyncRunner(syncPlan, SyncOptionsStore.Options.AutoPurge);

                    syncRunner.UsingSnapshot = SyncProjectStore.UsingSnapshot;

                    syncRunner.ReportHeader = SyncProjectStore.MakeReportHeader();

                    syncRunner.CreateSummaryReport = true;
                    syncRunner.ReportOutputFileName = _ReportFileName;

                    SyncRun syncRun = null;
                    Exception exception = null;

                    // A run exception is captured here instead of propagating. This lets the
                    // snapshot, history, emails and report copy all happen before it is rethrown.
                    syncRunner.ReportLineAdded += new SyncRunner.LineAddedEventHandler(SyncRunReportLineAdded);
                    try {
                        syncRun = syncRunner.RunSync();
                    }
                    catch (Exception e) {
                        exception = e;
                    }
                    finally {
                        syncRunner.ReportLineAdded -= new SyncRunner.LineAddedEventHandler(SyncRunReportLineAdded);
                    }

                    // The working snapshot is saved even when RunSync threw.
                    SyncProjectStore.SaveWorkingSnapshot();

                    //save the run history so that 'auto purge' thru command line sees new delete entries
                    if (syncRun != null) {
                        SyncProjectStore.UpdateProjectSyncHistory(syncRun);
                    }

                    if (Project.EmailReports == true) {
                        string SubjectPrefix = string.Empty;
                        if (syncRunner.Aborted == true) {
                            SubjectPrefix = "Aborted - ";
                        }

                        // The email subject is chosen in priority order: an exception, then failed
                        // items, then success. A success email goes out only when
                        // EmailReportsErrors is false. For example, an aborted run with 3 failed
                        // items gets the subject "Aborted - 3 Items Failed".
                        if (exception != null) {
                            Project.SendEmailReport("Sync Failed", SyncProjectStore.MakeReportHeader() + Environment.NewLine + ExceptionHandler.FullDebugText(exception), new string[] { _ReportFileName });
                        }
                        else if (syncRun.ItemsFailed > 0) {
                            Project.SendEmailReport(SubjectPrefix + syncRun.ItemsFailed + " Items Failed", syncRunner.SummaryReport.Text, new string[] { _ReportFileName });
                        }
                        else {
                            if (Project.EmailReportsErrors == false) {
                                Project.SendEmailReport(SubjectPrefix + syncRun.ItemsSuccessful + " Items Successful", syncRunner.SummaryReport.Text, new string[] { _ReportFileName });
                            }
                        }
                    }

                    if (CommandLine.SwitchExists("reportfile")) {
                        FileTools.CopyFile(_ReportFileName, FileTools.SubstituteStandardVariables(CommandLine.SwitchValue("reportfile")), true);
                    }

                    if (exception != null) {
                        // The rethrown exception reaches the catch in Main, which reports it
                        // through Fail and sets exit code 1.
                        throw exception;
                    }
                }
            }
        }

        /// <summary>
        /// One handler serves both the plan creator's and the runner's ReportLineAdded events,
        /// writing each report line to the console.
        /// </summary>
        private static void SyncRunReportLineAdded(object sender, SyncReportLineAddedEventArgs e)
        {
            Console.WriteLine(e.Line);
        }
        #endregion
    }
}
