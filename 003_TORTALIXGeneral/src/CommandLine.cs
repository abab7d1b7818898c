/*
 * Splits the process's command-line arguments, minus the program path, into plain parameters and
 * switches. A switch is any argument of at least two characters that starts with '-' or '/'. Each
 * query re-reads Environment.GetCommandLineArgs, so nothing is cached. The text after a switch's
 * prefix becomes a CommandLineSwitch, which derives its Name and Value from the text around "=".
 * SwitchExists and SwitchValue compare names case-insensitively through ToLower.
 */
using System;
using System.Collections.Generic;

namespace TORTALIX.General
{
    //--- For parsing command line options ---
    /// <summary>Handles the command line, breaking it down into "parameters" and "switches".</summary>
    public static class CommandLine
    {
        public static string ProgramName
        { get { return Environment.GetCommandLineArgs()[0]; } }

        public static IEnumerable<string> ParseParameters(params string[] Params)
        {
            foreach (string arg in Params)
            {
                if (!ArgIsSwitch(arg))
                    yield return arg;
            }
        }

        public static IEnumerable<string> GetParameters()
        { return ParseParameters(GetCommandLineArgs()); }

        public static string[] GetParameterArray()
        {
            List<string> parms = new List<string>();
            foreach (string s in GetParameters())
                parms.Add(s);

            return parms.ToArray();
        }

        public static IEnumerable<CommandLineSwitch> ParseSwitches(params string[] Params)
        {
            foreach (string arg in Params)
            {
                if (ArgIsSwitch(arg))
                    yield return new CommandLineSwitch(arg.Substring(1, arg.Length - 1));
            }
        }

        public static IEnumerable<CommandLineSwitch> GetSwitches()
        { return ParseSwitches(GetCommandLineArgs()); }

        public static CommandLineSwitch[] GetSwitchArray()
        {
            List<CommandLineSwitch> parms = new List<CommandLineSwitch>();
            foreach (CommandLineSwitch s in GetSwitches())
                parms.Add(s);

            return parms.ToArray();
        }

        /// <summary>
        /// Returns on the first match; when there are no switches, the loop never runs and the
        /// result is false.
        /// </summary>
        public static bool SwitchExists(string SwitchName)
        {
            SwitchName = SwitchName.ToLower();

            foreach (CommandLineSwitch t in GetSwitches())
            {
                if (t.Name.ToLower() == SwitchName)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// If a switch appears more than once, the first one wins; DefaultValue is returned only
        /// when no switch name matches.
        /// </summary>
        public static string SwitchValue(string SwitchName, string DefaultValue)
        {
            SwitchName = SwitchName.ToLower();

            foreach (CommandLineSwitch t in GetSwitches())
            {
                if (t.Name.ToLower() == SwitchName)
                    return t.Value;
            }

            return DefaultValue;
        }

        public static string SwitchValue(string SwitchName)
        { return SwitchValue(SwitchName, string.Empty); }

        private static string[] GetCommandLineArgs()
        {
            string[] args = Environment.GetCommandLineArgs();

            List<string> lArgs = new List<string>();
            // Index 0 holds the program itself, so copying starts at 1.
            for (int i = 1; i < args.Length; i++)
                lArgs.Add(args[i]);

            return lArgs.ToArray();
        }

        private static bool ArgIsSwitch(string Arg)
        {
            // The length check keeps an empty string from indexing Arg[0], and it makes a lone "-"
            // or "/" count as a parameter.
            if (Arg.Length < 2)
                return false;

            return ((Arg[0] == '-') || (Arg[0] == '/'));
        }
    }

    /// <summary>Parses a command line parameter into a "Name" and a "Value".</summary>
    public class CommandLineSwitch
    {
        private string _Name;
        private string _Value;

        public CommandLineSwitch(String SwitchText)
        {
            _Name = StrTools.TextBeforeItem(SwitchText, "=", true);
            _Value = StrTools.TextAfterItem(SwitchText, "=", false);
        }

        public String Name
        { get { return _Name; } }

        public String Value
        { get { return _Value; } }
    }
}
