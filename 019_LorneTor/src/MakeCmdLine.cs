using System;
using System.Text;
using TORTALIX.General;

namespace LorneTor
{
    /// <summary>
    /// Builds the command lines that run a sync project without the user: TorteNor's window
    /// (Windows), TorteNor without a window (WindowsBackground) and the BelraTro console program
    /// (DosCommand). Each mode writes exactly the switches the started program reads; a value is
    /// written as "-name=value" inside quotes, so paths with spaces stay one argument.
    /// </summary>
    public static class MakeCmdLine
    {
        public const string WindowsProgramName = "TorteNor.exe";
        public const string DosProgramName = "BelraTro.exe";

        // Switches TorteNor's window reads once the project on the command line is open
        public const string CommandLinePlanSwitch = "plan";
        public const string CommandLineStartSwitch = "runonce";
        public const string CommandLineReportSwitch = "reportfile";
        public const string CommandLineShutDown = "shutdown";
        public const string CommandLineScheduleClearPreserveSwitch = "clearpreserve";
        public const string CommandLineNoArchiveSwitch = "noarchive";
        public const string CommandLineNoSkipSwitch = "noskip";
        public const string CommandLineMinimizeSwitch = "min";

        // Switches of TorteNor's run without a window
        public const string BackgroundSwitch = "NON-INTERACTIVE";
        public const string BackgroundPlanSwitch = "PREVIEW";
        public const string BackgroundRunSwitch = "TORTENORFILE";
        public const string BackgroundReportSwitch = "REPORTFILE";
        public const string BackgroundPasswordSwitch = "PASSWORD";

        // Switches of BelraTro
        public const string DosPlanSwitch = "plan";
        public const string DosRunSwitch = "createmcproject";
        public const string DosReportSwitch = "reportfile";
        public const string DosPasswordSwitch = "password";

        /// <summary>
        /// The program beside the running one: TorteNor for both Windows modes, BelraTro for the
        /// console.
        /// </summary>
        public static string GenerateProgram(CmdMode Mode)
        {
            string ProgramName = Mode == CmdMode.DosCommand ? DosProgramName : WindowsProgramName;
            return FileTools.CombinePath(FileTools.GetFilePath(SystemInfo.ApplicationExe), ProgramName);
        }

        /// <summary>
        /// ConfirmOlder, AskDelete, StopAttention, Minimize and Exit are used by the Windows mode
        /// only. The password goes on the command line encrypted (see DecryptPassword); the window
        /// asks for it instead.
        /// </summary>
        public static string GenerateParams(string ProjectFileName, CmdMode Mode, CmdOperation Operation, string ReportFileName, bool ConfirmOlder, bool AskDelete, bool StopAttention, bool Minimize, bool Exit, string password = null)
        {
            StringBuilder Params = new StringBuilder();
            Params.Append('"' + ProjectFileName + '"');

            switch (Mode)
            {
                case CmdMode.Windows:
                    AddSwitch(Params, Operation == CmdOperation.CreatePlan ? CommandLinePlanSwitch : CommandLineStartSwitch);
                    if (ConfirmOlder)
                        AddSwitch(Params, CommandLineNoArchiveSwitch);
                    if (AskDelete)
                        AddSwitch(Params, CommandLineNoSkipSwitch);
                    if (StopAttention)
                        AddSwitch(Params, CommandLineScheduleClearPreserveSwitch);
                    if (Minimize)
                        AddSwitch(Params, CommandLineMinimizeSwitch);
                    if (Exit)
                        AddSwitch(Params, CommandLineShutDown);
                    AddSwitch(Params, CommandLineReportSwitch, ReportFileName);
                    break;
                case CmdMode.WindowsBackground:
                    AddSwitch(Params, BackgroundSwitch);
                    AddSwitch(Params, Operation == CmdOperation.CreatePlan ? BackgroundPlanSwitch : BackgroundRunSwitch);
                    AddSwitch(Params, BackgroundReportSwitch, ReportFileName);
                    AddSwitch(Params, BackgroundPasswordSwitch, EncryptPassword(password));
                    break;
                case CmdMode.DosCommand:
                    AddSwitch(Params, Operation == CmdOperation.CreatePlan ? DosPlanSwitch : DosRunSwitch);
                    AddSwitch(Params, DosReportSwitch, ReportFileName);
                    AddSwitch(Params, DosPasswordSwitch, EncryptPassword(password));
                    break;
                default:
                    throw new Exception("Invalid command line mode");
            }

            return Params.ToString();
        }

        /// <summary>
        /// Undoes the encryption GenerateParams gives the password switch.
        /// </summary>
        public static string DecryptPassword(string EncryptedPassword)
        {
            return SimpleEncrypt.DecryptText(EncryptedPassword);
        }

        private static string EncryptPassword(string Password)
        {
            if (string.IsNullOrEmpty(Password))
                return null;
            return SimpleEncrypt.EncryptText(Password);
        }

        private static void AddSwitch(StringBuilder Params, string Name)
        {
            Params.Append(" -" + Name);
        }

        /// <summary>
        /// An empty value leaves the switch out.
        /// </summary>
        private static void AddSwitch(StringBuilder Params, string Name, string Value)
        {
            if (string.IsNullOrEmpty(Value))
                return;
            Params.Append(" \"-" + Name + "=" + Value + "\"");
        }
    }
}
