using System;
using System.Collections.Generic;
using TORTALIX.General;

namespace LorneTor
{
    /// <summary>
    /// Transform that runs an outside program on each file. In Parameters and ReverseParameters,
    /// %SourceFile% stands for the file to read and %DestFile% for the file the program must
    /// write. NewExt is added to the destination file name and removed on the way back; without a
    /// reverse program the content cannot be transformed back.
    /// </summary>
    public class CmdLineTransformer : SyncTransformer
    {
        private string _Program = string.Empty;
        private string _Parameters = string.Empty;
        private string _NewExt = string.Empty;
        private string _ReverseProgram = string.Empty;
        private string _ReverseParameters = string.Empty;

        public override string TransformTypeName
        {
            get { return "Command line"; }
        }

        public override string Description
        {
            get { return "Transform the file with a command line program"; }
        }

        public override string ActionDescription
        {
            get { return "Run " + Program; }
        }

        public override string ReverseActionDescription
        {
            get
            {
                if (!ReversableFileContent)
                {
                    return base.ReverseActionDescription;
                }
                return "Run " + ReverseProgram;
            }
        }

        public override bool CanTransformFileContent
        {
            get { return true; }
        }

        public override bool ReversableFileContent
        {
            get { return !string.IsNullOrEmpty(ReverseProgram); }
        }

        public string Program
        {
            get { return _Program; }
            set { _Program = value; }
        }

        public string Parameters
        {
            get { return _Parameters; }
            set { _Parameters = value; }
        }

        public string NewExt
        {
            get { return _NewExt; }
            set { _NewExt = value; }
        }

        public string ReverseProgram
        {
            get { return _ReverseProgram; }
            set { _ReverseProgram = value; }
        }

        public string ReverseParameters
        {
            get { return _ReverseParameters; }
            set { _ReverseParameters = value; }
        }

        public override bool CalcDestFileSizeSupported()
        {
            return false;
        }

        /// <summary>
        /// NewExt is taken with or without its dot, so "gz" and ".gz" both give "name.ext.gz".
        /// </summary>
        private string DestExt
        {
            get
            {
                if (string.IsNullOrEmpty(NewExt) || NewExt.StartsWith("."))
                {
                    return NewExt ?? string.Empty;
                }
                return "." + NewExt;
            }
        }

        protected override string DoTransformFileName(string SourceFileName)
        {
            return SourceFileName + DestExt;
        }

        protected override string DoReverseTransformFileName(string SourceFileName)
        {
            if (DestExt == string.Empty)
            {
                return SourceFileName;
            }
            if (!SourceFileName.ToLower().EndsWith(DestExt.ToLower()))
            {
                throw new Exception("File name does not end in " + DestExt + ":" + SourceFileName);
            }
            return StrTools.Left(SourceFileName, SourceFileName.Length - DestExt.Length);
        }

        /// <summary>
        /// Waits for the program; a non-zero exit code or no destination file written throws with
        /// the program's error output.
        /// </summary>
        private static void RunTransform(string ProgramName, string ProgramParameters, string SourceFileName, string DestFileName)
        {
            Dictionary<string, string> Vars = new Dictionary<string, string>();
            Vars.Add("SourceFile", SourceFileName);
            Vars.Add("DestFile", DestFileName);
            string CommandLine = FileTools.SubstituteVariables(ProgramParameters ?? string.Empty, Vars, true);

            string StdOut, StdError;
            int ExitCode = FileTools.RunProgram(ProgramName, CommandLine, null, true, out StdOut, out StdError);
            if (ExitCode != 0)
            {
                throw new Exception("The program \"" + ProgramName + " " + CommandLine + "\" failed with exit code " + ExitCode.ToString() + ": " + StdError);
            }
            if (!FileTools.FileExists(DestFileName))
            {
                throw new Exception("The program \"" + ProgramName + " " + CommandLine + "\" did not write \"" + DestFileName + "\"");
            }
        }

        protected override void DoTransformFileContent(string SourceFileName, string DestFileName)
        {
            RunTransform(Program, Parameters, SourceFileName, DestFileName);
        }

        protected override void DoReverseTransformFileContent(string SourceFileName, string DestFileName)
        {
            RunTransform(ReverseProgram, ReverseParameters, SourceFileName, DestFileName);
        }

        public override Dictionary<string, string> GetCustomParams()
        {
            Dictionary<string, string> List = new Dictionary<string, string>();
            List.Add("Program", Program);
            List.Add("Parameters", Parameters);
            List.Add("NewExt", NewExt);
            List.Add("ReverseProgram", ReverseProgram);
            List.Add("ReverseParameters", ReverseParameters);
            return List;
        }

        public override void SetCustomParams(Dictionary<string, string> List)
        {
            foreach (KeyValuePair<string, string> Item in List)
            {
                switch (Item.Key.ToLower())
                {
                    case "program":
                        Program = Item.Value;
                        break;
                    case "parameters":
                        Parameters = Item.Value;
                        break;
                    case "newext":
                        NewExt = Item.Value;
                        break;
                    case "reverseprogram":
                        ReverseProgram = Item.Value;
                        break;
                    case "reverseparameters":
                        ReverseParameters = Item.Value;
                        break;
                }
            }
        }
    }
}
