/*
 * Splits the process's command-line arguments into plain parameters and switches. A switch is any
 * argument of two or more characters that starts with '-' or '/'. Every other argument is a
 * parameter. Each Get method re-reads the arguments, skips element 0 and feeds the rest to the
 * matching Parse method. That Parse method filters lazily and keeps the original order. Switch
 * lookups match names case-insensitively and use the first match.
 */
using System;
using System.Collections.Generic;

namespace TaldeTia
{
    public static class CommandLine
    {
        /// <summary>
        /// Element 0 of Environment.GetCommandLineArgs is the program itself, which is why the
        /// parameter and switch readers skip it.
        /// </summary>
        public static string ProgramName
        {
            get { return Environment.GetCommandLineArgs()[0]; }
        }

        /// <summary>
        /// Yields arguments that are not switches, one at a time. For "-v", "in.txt" and "/" it
        /// yields "in.txt" and "/", because "/" is too short to be a switch.
        /// </summary>
        public static IEnumerable<string> ParseParameters(params string[] Params)
        {
            foreach (string Param in Params)
            {
                if (!ArgIsSwitch(Param))
                { yield return Param; }
            }
            yield break;
        }

        public static IEnumerable<string> GetParameters()
        {
            return ParseParameters(GetCommandLineArgs());
        }

        public static string[] GetParameterArray()
        {
            List<string> Result = new List<string>();
            foreach (string Param in GetParameters())
            { Result.Add(Param); }
            return Result.ToArray();
        }

        /// <summary>
        /// Drops only the first character before parsing. "/out=a.txt" becomes a switch named "out"
        /// with value "a.txt", and "--x" becomes a switch named "-x".
        /// </summary>
        public static IEnumerable<CommandLineSwitch> ParseSwitches(params string[] Params)
        {
            foreach (string Param in Params)
            {
                if (ArgIsSwitch(Param))
                { yield return new CommandLineSwitch(Param.Substring(1, Param.Length - 1)); }
            }
            yield break;
        }

        public static IEnumerable<CommandLineSwitch> GetSwitches()
        {
            return ParseSwitches(GetCommandLineArgs());
        }

        public static CommandLineSwitch[] GetSwitchArray()
        {
            List<CommandLineSwitch> Result = new List<CommandLineSwitch>();
            foreach (CommandLineSwitch CmdSwitch in GetSwitches())
            { Result.Add(CmdSwitch); }
            return Result.ToArray();
        }

        /// <summary>
        /// Both sides are lowered, so "-Verbose" matches "verbose". The arguments are scanned again
        /// on every call.
        /// </summary>
        public static bool SwitchExists(string SwitchName)
        {
            SwitchName = SwitchName.ToLower();
            foreach (CommandLineSwitch CmdSwitch in GetSwitches())
            {
                if (CmdSwitch.Name.ToLower() == SwitchName)
                { return true; }
            }
            return false;
        }

        /// <summary>
        /// Returns the value of the first matching switch. A switch given without "=" yields an
        /// empty string, not DefaultValue. DefaultValue is used only when no switch has the name.
        /// </summary>
        public static string SwitchValue(string SwitchName, string DefaultValue)
        {
            SwitchName = SwitchName.ToLower();
            foreach (CommandLineSwitch CmdSwitch in GetSwitches())
            {
                if (CmdSwitch.Name.ToLower() == SwitchName)
                { return CmdSwitch.Value; }
            }
            return DefaultValue;
        }

        public static string SwitchValue(string SwitchName) { return SwitchValue(SwitchName, string.Empty); }

        private static string[] GetCommandLineArgs()
        {
            string[] Args = Environment.GetCommandLineArgs();
            List<string> Result = new List<string>();
            for (int Index = 1; Index < Args.Length; Index++)
            { Result.Add(Args[Index]); }
            return Result.ToArray();
        }

        /// <summary>
        /// Length below 2 keeps a lone "-" or "/" as a parameter.
        /// </summary>
        private static bool ArgIsSwitch(string Arg)
        {
            if (Arg.Length < 2) { return false; }
            return (Arg[0] == '-') || (Arg[0] == '/');
        }
    }

    public class CommandLineSwitch
    {
        private string _Name;
        private string _Value;

        /// <summary>
        /// Splits at the first "=". "a=b=c" gives Name "a" and Value "b=c". With no "=", Name is
        /// the whole text and Value is empty.
        /// </summary>
        public CommandLineSwitch(string SwitchText)
        {
            _Name = StrTools.TextBeforeItem(SwitchText, "=", true);
            _Value = StrTools.TextAfterItem(SwitchText, "=", false);
        }

        public string Name
        {
            get { return _Name; }
        }

        public string Value
        {
            get { return _Value; }
        }
    }
}
