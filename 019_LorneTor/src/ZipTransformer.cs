using System;
using TORTALIX.General;

namespace LorneTor
{
    /// <summary>
    /// Transform that stores each file zipped on the destination side as "name.ext.zip" and
    /// unzips it on the way back.
    /// </summary>
    public class ZipTransformer : SyncTransformer
    {
        private const string ZipExt = ".zip";

        public override string TransformTypeName
        {
            get { return "Zip"; }
        }

        public override string Description
        {
            get { return "Zip the file"; }
        }

        public override string ActionDescription
        {
            get { return "Zip"; }
        }

        public override string ReverseActionDescription
        {
            get { return "Unzip"; }
        }

        public override bool CanTransformFileContent
        {
            get { return true; }
        }

        /// <summary>
        /// The zipped size depends on the content, so it cannot be told from the source size.
        /// </summary>
        public override bool CalcDestFileSizeSupported()
        {
            return false;
        }

        protected override string DoTransformFileName(string SourceFileName)
        {
            return SourceFileName + ZipExt;
        }

        /// <summary>
        /// A name without ".zip" was not made by this transform and throws.
        /// </summary>
        protected override string DoReverseTransformFileName(string SourceFileName)
        {
            if (!SourceFileName.ToLower().EndsWith(ZipExt))
            {
                throw new Exception("File name is not the name of a zipped file:" + SourceFileName);
            }
            return StrTools.Left(SourceFileName, SourceFileName.Length - ZipExt.Length);
        }

        protected override void DoTransformFileContent(string SourceFileName, string DestFileName)
        {
            ZipTools.CreateZipFile(DestFileName, new string[] { SourceFileName });
        }

        protected override void DoReverseTransformFileContent(string SourceFileName, string DestFileName)
        {
            ZipTools.ExtractZipFile(SourceFileName, DestFileName, null);
        }
    }
}
