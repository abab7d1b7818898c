using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using TORTALIX.General;

namespace LorneTor
{
    /// <summary>
    /// Transform that replaces text matching a regular expression in file content, file names or
    /// folder names. The reverse search and replacement undo it on the way back; without a reverse
    /// search expression the content cannot be transformed back.
    /// </summary>
    public class FindReplaceTransformer : SyncTransformer
    {
        private string _SearchText = string.Empty;
        private string _Replacement = string.Empty;
        private string _ReverseSearchText = string.Empty;
        private string _ReverseReplacement = string.Empty;
        private bool _ReplaceFileContent = true;
        private bool _ReplaceFileNames;
        private bool _ReplaceDirNames;

        public override string TransformTypeName
        {
            get { return "Find and replace"; }
        }

        public override string Description
        {
            get { return "Find and replace text"; }
        }

        public override string ActionDescription
        {
            get { return "Replace"; }
        }

        public override string ReverseActionDescription
        {
            get
            {
                if (!ReversableFileContent)
                {
                    return base.ReverseActionDescription;
                }
                return "Replace back";
            }
        }

        public override bool CanTransformFileContent
        {
            get { return ReplaceFileContent; }
        }

        public override bool ReversableFileContent
        {
            get { return !string.IsNullOrEmpty(ReverseSearchText); }
        }

        /// <summary>
        /// Text that already held the replacement before the transform is changed too on the way
        /// back, so the restored content may differ from the original.
        /// </summary>
        public override bool ReversedFileContentIsIdentical
        {
            get { return false; }
        }

        public string SearchText
        {
            get { return _SearchText; }
            set { _SearchText = value; }
        }

        public string Replacement
        {
            get { return _Replacement; }
            set { _Replacement = value; }
        }

        public string ReverseSearchText
        {
            get { return _ReverseSearchText; }
            set { _ReverseSearchText = value; }
        }

        public string ReverseReplacement
        {
            get { return _ReverseReplacement; }
            set { _ReverseReplacement = value; }
        }

        public bool ReplaceFileContent
        {
            get { return _ReplaceFileContent; }
            set { _ReplaceFileContent = value; }
        }

        public bool ReplaceFileNames
        {
            get { return _ReplaceFileNames; }
            set { _ReplaceFileNames = value; }
        }

        public bool ReplaceDirNames
        {
            get { return _ReplaceDirNames; }
            set { _ReplaceDirNames = value; }
        }

        public override bool CalcDestFileSizeSupported()
        {
            return false;
        }

        private static string Replace(string Text, string Search, string ReplaceWith)
        {
            // An empty expression would match between every character, so it changes nothing.
            if (string.IsNullOrEmpty(Search))
            {
                return Text;
            }
            return Regex.Replace(Text, Search, ReplaceWith ?? string.Empty);
        }

        protected override string DoTransformFileName(string SourceFileName)
        {
            return ReplaceFileNames ? Replace(SourceFileName, SearchText, Replacement) : SourceFileName;
        }

        protected override string DoReverseTransformFileName(string SourceFileName)
        {
            return ReplaceFileNames ? Replace(SourceFileName, ReverseSearchText, ReverseReplacement) : SourceFileName;
        }

        protected override string DoTransformDirName(string SourceDirName)
        {
            return ReplaceDirNames ? Replace(SourceDirName, SearchText, Replacement) : SourceDirName;
        }

        protected override string DoReverseTransformDirName(string SourceDirName)
        {
            return ReplaceDirNames ? Replace(SourceDirName, ReverseSearchText, ReverseReplacement) : SourceDirName;
        }

        /// <summary>
        /// The file is read as text in its own encoding and written back in that encoding.
        /// </summary>
        private static void ReplaceInFile(string SourceFileName, string DestFileName, string Search, string ReplaceWith)
        {
            string Text;
            Encoding FileEncoding;
            using (StreamReader Reader = new StreamReader(SourceFileName, Encoding.UTF8, true))
            {
                Text = Reader.ReadToEnd();
                FileEncoding = Reader.CurrentEncoding;
            }
            File.WriteAllText(DestFileName, Replace(Text, Search, ReplaceWith), FileEncoding);
        }

        protected override void DoTransformFileContent(string SourceFileName, string DestFileName)
        {
            ReplaceInFile(SourceFileName, DestFileName, SearchText, Replacement);
        }

        protected override void DoReverseTransformFileContent(string SourceFileName, string DestFileName)
        {
            ReplaceInFile(SourceFileName, DestFileName, ReverseSearchText, ReverseReplacement);
        }

        public override Dictionary<string, string> GetCustomParams()
        {
            Dictionary<string, string> List = new Dictionary<string, string>();
            List.Add("SearchText", SearchText);
            List.Add("Replacement", Replacement);
            List.Add("ReverseSearchText", ReverseSearchText);
            List.Add("ReverseReplacement", ReverseReplacement);
            List.Add("ReplaceFileContent", ReplaceFileContent.ToString());
            List.Add("ReplaceFileNames", ReplaceFileNames.ToString());
            List.Add("ReplaceDirNames", ReplaceDirNames.ToString());
            return List;
        }

        public override void SetCustomParams(Dictionary<string, string> List)
        {
            foreach (KeyValuePair<string, string> Item in List)
            {
                switch (Item.Key.ToLower())
                {
                    case "searchtext":
                        SearchText = Item.Value;
                        break;
                    case "replacement":
                        Replacement = Item.Value;
                        break;
                    case "reversesearchtext":
                        ReverseSearchText = Item.Value;
                        break;
                    case "reversereplacement":
                        ReverseReplacement = Item.Value;
                        break;
                    case "replacefilecontent":
                        ReplaceFileContent = bool.Parse(Item.Value);
                        break;
                    case "replacefilenames":
                        ReplaceFileNames = bool.Parse(Item.Value);
                        break;
                    case "replacedirnames":
                        ReplaceDirNames = bool.Parse(Item.Value);
                        break;
                }
            }
        }
    }
}
