using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using TORTALIX.Company;
using LorneTor;
using TORTALIX.General;
using TORTALIX.WinControls;

namespace TorteNor
{
	[LicenseProvider(typeof(ReactorLicenseProvider))]
	internal static class Program
	{
		private static string _ReportFileName;
		
		internal static void Main()
		{
			AdvancedForm.ApplicationIcon = Properties.Resources.TorteNor;
			
			ProgramInfo.CreatedDate = new DateTime(2025, 1, 9);
			ProgramInfo.BetaVersion = false;
			ProgramInfo.CopyrightName = "Example Software Ltd";
			ProgramInfo.CopyrightStartYear = "2005";
			ProgramInfo.CompanyWebSite = "http://www.examplesoftware.example";
			ProgramInfo.SupportEmail = "support@examplesoftware.example";
			ProgramInfo.SalesEmail = "sales@examplesoftware.example";
			ProgramInfo.SurveyEmail = "surveys@examplesoftware.example";
			ProgramInfo.PrivacyPolicyURL = "http://www.syncproduct.example/privacy.html";
			ProgramInfo.PuchaseURL = "http://www.examplesoftware.example/subscriptionservices/purchase/purchasepage.aspx?ProductId=sync";
			ProgramInfo.LicensedURL = "http://www.examplesoftware.example/licensing/userregistration/checkregistration/checkregistrationpage.aspx";
			
			CustomBuild.AddData();
			
			if (AppDebug.DevelopmentMachine)
			{
				ProgramInfo.HelpFile = @"C:\Dev\Synchronization\Help\ActiveHelpFile\TorteNor.chm";
			}
			else
			{
				ProgramInfo.HelpFile = FileTools.CombinePath(FileTools.GetFilePath(SystemInfo.ApplicationExe), "TorteNor.chm");
			}
			
			TORTALIXLicense.LicenseModuleNeededForServer = true;
			
			// Setting Reason is how this handler reports a mismatch between the edition and the
			// licence type: standalone needs a portable licence, and standard rejects one.
			TORTALIXLicense.TORTALIXLicenseValid +=
				delegate(TORTALIXLicenseValidEventArgs e)
				{
					if (ProgramInfo.StandaloneVersion)
					{
						if (!Modules.Portable)
						{
							e.Reason = "Only portable licenses allowed with standalone version";
						}
					}
					else
					{
						if (Modules.Portable)
						{
							e.Reason = "Portable licenses not valid with standard version";
						}
					}
				};
			
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// Fudge to help Mono to work with the license component
			LicenseManager.Validate(typeof(Program));
			
			Logging.AppStarted();
			
			TORTALIXLicense.Initialize(new DotNetReactor());
			
			if (TORTALIXLicense.Licensed)
			{
				string w = string.Empty;
				// The first matching module wins, so a portable licence is reported as Portable
				// even if Pro or Server is also set.
				if (Modules.Portable)
				{
					w = "Portable";
				}
				else if (Modules.Pro)
				{
					w = "Pro";
				}
				else if (Modules.Server)
				{
					w = "Server";
				}
				else
				{
					w = "App";
				}
				ProgramInfo.PuchaseUpgradeURL = "http://www.examplesoftware.example/subscriptionservices/purchase/purchasepage.aspx?ProductId=sync&LicenseName=" + w + "&UpgradeProduct=1";
			}
			
			WinExceptionHandler.ShowSystemInfo = true;
			WinExceptionHandler.ShowScreenShot = true;
			WinExceptionHandler.ShowEmailButton = true;
			WinExceptionHandler.ShowCallStack = true;
			WinExceptionHandler.ShowDetails = true;
			WinExceptionHandler.Active = true;
			
			if (CommandLine.SwitchExists("S"))
			{
				// Use the working snapshot so the keep snapshot is passed as the previous snapshot
				// and sync has a chance to update the current snapshot
				SyncProjectStore.UsingSnapshot = false;
			}
			
			// Unattended runs are not offered to the standalone edition or to free licences; those
			// users always get the interactive window.
			if (!ProgramInfo.StandaloneVersion && !TORTALIXLicense.FreeLicense && CommandLine.SwitchExists("NON-INTERACTIVE"))
			{
				try
				{
					BackgroundRun();
				}
				catch (Exception ex)
				{
					Fail("Error running sync." + Environment.NewLine
						+ "Exception details:" + Environment.NewLine
						+ Environment.NewLine
						+ ExceptionHandler.FullDebugText(ex));
						
					// Logging.AppFinished is deliberately not recorded for a failed unattended
					// run.
					return;
				}
				
				Logging.AppFinished();
				return;
			}
			
			AboutForm aboutForm = new AboutForm();
			aboutForm.ShowAsAppMainForm = true;
			aboutForm.ProgramIcon = Properties.Resources.TorteNor96;
			// The splash only appears when the licence already allows running; otherwise the form
			// is shown modally as the licensing dialog.
			aboutForm.Splash = TORTALIXLicense.Licensed && !TORTALIXLicense.RunNotAllowed;

			if (TORTALIXLicense.Licensed && !TORTALIXLicense.RunNotAllowed)
			{
				// Always show the form once to ensure TORTALIXLicense repeat check is started
				if (!CommandLine.SwitchExists("cfcs"))  // backward compatibility
				{
					aboutForm.Show();
				}
			}
			else
			{
				// Application.Run blocks until the user closes the form. The closed form cannot be
				// reused, so a new splash is built below.
				Application.Run(aboutForm);

				// If the licence still does not allow running after the dialog, the application
				// exits without opening the main window.
				if (TORTALIXLicense.RunNotAllowed)
				{
					return;
				}
				
				aboutForm = new AboutForm();
				aboutForm.ShowAsAppMainForm = true;
				aboutForm.ProgramIcon = Properties.Resources.TorteNor96;
				aboutForm.Splash = true;
				aboutForm.Show();
			}
			
			// This lets the non-modal splash paint before the slower MainForm construction.
			Application.DoEvents();

			try
			{
				MainForm frm = new MainForm();
				// MainForm receives the splash so it can take over that form.
				frm.SplashForm = aboutForm;
				
				WinExceptionHandler.Active = false;
				WinExceptionHandler.Active = true;
				Application.Run(frm);
			}
			catch (Exception ex)
			{
				WinExceptionHandler.ShowException(ex);
			}

			// Temp files are removed only after the main window closes, whether it ended normally
			// or through the exception handler.
			FileTools.RemoveTempFiles(true);

			Logging.AppFinished();
		}
		
		private static void Fail(string ErrorMessage)
		{
			Logging.WriteLine(ErrorMessage);
			
			// Fail can be called before a project has been opened, so the project may be null
			// here.
			if (SyncProjectStore.Project != null && SyncProjectStore.Project.EmailReports)
			{
				SyncProjectStore.Project.SendEmailReport(
					"Synchronization failure!",
					SyncProjectStore.MakeReportHeader() + Environment.NewLine + ErrorMessage);
			}
			
			if (CommandLine.SwitchExists("REPORTFILE"))
			{
				// StreamWriter replaces any existing file at this path rather than appending to
				// it.
				using (StreamWriter w = new StreamWriter(FileTools.SubstituteStandardVariables(CommandLine.SwitchValue("REPORTFILE"))))
				{
					if (SyncProjectStore.Project != null)
					{
						w.WriteLine(SyncProjectStore.MakeReportHeader());
					}
					w.WriteLine(ErrorMessage);
				}
			}
		}
		
		private static void BackgroundRun()
		{
			SyncLocation.ConnectInteractive = false;
			
			if (TORTALIXLicense.RunNotAllowed)
			{
				Logging.WriteLine("License is invalid and trial is not available.");
				
				return;
			}
			
			SyncOptionsStore.LoadOptions();
			FilePatternOptions.OptionsStore.Load(true);
			TORTALIX.ArchiveCommon.ArchiveCommonOptionsStore.LoadOptions();
			
			string[] parameters =  CommandLine.GetParameterArray();
			
			// Exactly one positional parameter, the project file, is required, together with
			// either PREVIEW or TORTENORFILE.
			if (parameters.Length != 1 || (!CommandLine.SwitchExists("PREVIEW") && !CommandLine.SwitchExists("TORTENORFILE")))
			{
				Fail("Command line parameters are incorrectly specified.");

				return;
			}

			if (!FileTools.FileExists(parameters[0]))
			{	
				Fail("Command line sync project file specified does not exist.");
					
				return;
			}

			string password = CommandLine.SwitchValue("PASSWORD");
			
			// The value given on the command line is the encrypted form; an empty or absent value
			// means no password.
			if (!String.IsNullOrEmpty(password))
			{
				password = MakeCmdLine.DecryptPassword(password);
			}
			
			if (!SyncProjectStore.OpenProject(parameters[0], password))
			{
				Fail("Sync Project file could not be opened.");

				return;
			}
			
			if (!CommandLine.SwitchExists("PREVIEW") && SyncProjectStore.Project.NoSync)
			{
				Fail("No sync switch is enabled in the Sync Project.");
				
				return;
			}

			try
			{
				ProcessProject();
			}
			finally
			{
				// The project is closed on every path out of ProcessProject, including exceptions.
				SyncProjectStore.CloseProject();
			}
		}
		
		private static void ProcessProject()
		{
			SyncProjectStore.StartWithWorkingSnapshot();
			
			SyncProject project = SyncProjectStore.Project;
			
			System.Text.StringBuilder errorText = new System.Text.StringBuilder();
			
			// Caching is turned off for every pair before any status check, so each check sees the
			// live state of the location.
			foreach (SyncPair s in project.SyncPairs)
			{
				s.LeftSyncLocation.UseCache = false;
				s.RightSyncLocation.UseCache = false;
			}
			
			// Only enabled pairs are checked and reported; errorText collects the path and connect
			// error of each unavailable side.
			foreach (SyncPair s in project.SyncPairs)
			{
				if (s.Enabled)
				{
					s.LeftSyncLocation.CheckStatus();
					s.RightSyncLocation.CheckStatus();
					
					if (s.LeftSyncLocation.Status == SyncLocationStatus.NotAvailable)
					{
						errorText.AppendLine();
						errorText.AppendLine(s.LeftSyncLocation.Path);
						errorText.AppendLine(s.LeftSyncLocation.ConnectError);
					}
					
					if (s.RightSyncLocation.Status == SyncLocationStatus.NotAvailable)
					{
						errorText.AppendLine();
						errorText.AppendLine(s.RightSyncLocation.Path);
						errorText.AppendLine(s.RightSyncLocation.ConnectError);
					}
				}
			}

			if (!project.SyncPairs.HavePairsCanSync)
			{
				Fail("Cannot synchronize, since at least one of the places to synchronize within this project is not available." + Environment.NewLine + errorText.ToString());

				return;
			}

			SyncPair[] r = project.SyncPairs.ToArray(true);

			string missingDirectory;

			// Only check when running non-interactive
			if (!SyncArchive.CheckArchiveBaseDirs(project, r, out missingDirectory))
			{
				Fail(missingDirectory);

				return;
			}

			// Both the planner and the runner write their summary to this file, which is later
			// copied to REPORTFILE or attached to emails.
			_ReportFileName = FileTools.CombinePath(FileTools.MakeTempDir(), "TorteNorReport.txt");
			
			try
			{
				DoWork(project, r);
			}
			finally
			{
				// The report lives in its own temp directory, so removing the file and then that
				// directory leaves nothing behind, even if DoWork throws.
				FileTools.DeleteFile(_ReportFileName);
				FileTools.DeleteDirectory(FileTools.GetFilePath(_ReportFileName));
			}
		}

		private static void DoWork(SyncProject Project, SyncPair[] SyncPairs)
		{
			SyncPlanCreator planner = new SyncPlanCreator(SyncOptionsStore.Options, Project, SyncPairs);

			planner.UsingSnapshot = SyncProjectStore.UsingSnapshot;
			planner.ReportHeader = SyncProjectStore.MakeReportHeader();
			planner.CreateSummaryReport = true;
			planner.ReportOutputFileName = _ReportFileName;
			// Files the project store reports as in use are ignored, so the sync does not act on
			// the project's own open files.
			planner.IgnoreFileNames.AddRange(SyncProjectStore.FilesInUse());
			
			SyncPlan plan = planner.Create();
				
			if (planner.Aborted)
			{
				switch (planner.AbortReason)
				{
					case AbortReason.LostConnection:
						Fail("Synchronize failed, Sync Project lost connection to one of the sync locations.");

						break;
					case AbortReason.OutOfMemory:
						Fail("Out of memory, synchronize failed.");

						break;
					// Any other abort reason throws. Main catches it and reports it through Fail.
					default:

						throw new Exception("Unknown error condition");
				}
				
				return;
			}
			
			// A possible infection stops before anything is synchronized. The planner's report is
			// still delivered so the user can see why.
			if (plan.PossibleInfection)
			{
				if (CommandLine.SwitchExists("REPORTFILE"))
				{
					FileTools.CopyFile(_ReportFileName, FileTools.SubstituteStandardVariables(CommandLine.SwitchValue("REPORTFILE")), true);
				}
								
				if (Project.EmailReports)
				{
					Project.SendEmailReport("Synchronization warning, report details possible virus in folders", planner.SummaryReport.Text, _ReportFileName);
				}
				
				return;
			}
			
			if (CommandLine.SwitchExists("PREVIEW"))
			{
				if (CommandLine.SwitchExists("REPORTFILE"))
				{
					FileTools.CopyFile(_ReportFileName, FileTools.SubstituteStandardVariables(CommandLine.SwitchValue("REPORTFILE")), true);
				}
				
				if (Project.EmailReports)
				{
					Project.SendEmailReport("Preview of synchronization will change " + plan.TotalItems.ToString() + " item(s)", planner.SummaryReport.Text, _ReportFileName);
				}
				
				return;
			}
			
			SyncRunner runner = new SyncRunner(plan, SyncOptionsStore.Options.AutoPurge);
			runner.UsingSnapshot = SyncProjectStore.UsingSnapshot;
			runner.ReportHeader = SyncProjectStore.MakeReportHeader();
			runner.CreateSummaryReport = true;
			runner.ReportOutputFileName = _ReportFileName;
			
			SyncRun run = null;
			Exception ex = null;
			
			try
			{
				run = runner.RunSync();
			}
			catch (Exception e)
			{
				ex = e;
			}
			
			// The working snapshot is saved even when RunSync threw, so whatever part of the sync
			// completed is kept as the baseline for the next run.
			SyncProjectStore.SaveWorkingSnapshot();
			
			if (run != null)
			{
				SyncProjectStore.UpdateProjectSyncHistory(run);
			}

			if (Project.EmailReports)
			{
				string title = string.Empty;
				
				if (runner.Aborted)
				{
					title = "Synchronization was aborted, ";
				}
				
				// This test must come before the ItemsFailed branch, because run stays null
				// whenever RunSync threw.
				if (ex != null)
				{
					Project.SendEmailReport("Synchronize.",
						SyncProjectStore.MakeReportHeader() + Environment.NewLine + ExceptionHandler.FullDebugText(ex),
						_ReportFileName);
				}
				else if (run.ItemsFailed > 0)
				{
					Project.SendEmailReport(title + run.ItemsFailed.ToString() + " have failed to synchronize", runner.SummaryReport.Text, _ReportFileName);
				}
				else if (!Project.EmailReportsErrors)
				{
					Project.SendEmailReport(title + run.ItemsSuccessful.ToString() + " item(s) were synchronized", runner.SummaryReport.Text, _ReportFileName);
				}
			}
			
			if (CommandLine.SwitchExists("REPORTFILE"))
			{
				FileTools.CopyFile(_ReportFileName, FileTools.SubstituteStandardVariables(CommandLine.SwitchValue("REPORTFILE")), true);
			}
			
			// The exception is held back until the snapshot, history, email and report file are
			// done, then passed to Main, which reports it through Fail.
			if (ex != null)
			{
				throw ex;
			}
		}
	}
}
