/*
 * Abstract base for transformers that map file names, folder names and file content from a source
 * to a destination and back. Each public operation wraps a protected virtual Do hook. The name
 * operations check the result with FileTools.CheckContainsInValidFileNameChars, the folder
 * operations apply the hook to each separator-delimited segment, and the content and size
 * operations throw through ThrowNotSupported when their capability flag is false. By default names
 * are unchanged, content hooks do nothing and the size is -1. Test runs one real file through a
 * forward and reverse round trip and returns a pass flag with a text report.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using TORTALIX.General;

namespace LorneTor
{
    public abstract class SyncTransformer
    {
        public delegate void ProgressEventHandler(object Sender, SyncTransformerProgressEventArgs e);
        public event ProgressEventHandler Progress;

        /// <summary>
        /// Subclasses must supply these. TransformTypeName also appears in the ThrowNotSupported
        /// message and in ToString.
        /// </summary>
        public abstract string TransformTypeName { get; }
        public abstract string Description { get; }
        public abstract string ActionDescription { get; }
        /// <summary>
        /// Gates CalcDestFileSize, which throws when this returns false.
        /// </summary>
        public abstract bool CalcDestFileSizeSupported();

        /// <summary>
        /// Always throws, with a message naming the transform type and the operation.
        /// </summary>
        protected void ThrowNotSupported(string Operation)
        {
            throw new Exception("Sync transform of type " + this.TransformTypeName + " cannot perform the operation \"" + Operation + "\"");
        }

        /// <summary>
        /// Defaults: no content transform. When a subclass enables content transform, the content
        /// is reversible and must match the original after a round trip unless overridden. Test and
        /// the public content wrappers check these flags.
        /// </summary>
        public virtual string ReverseActionDescription { get { return "Not reversable"; } }
        public virtual bool CanTransformFileContent { get { return false; } }
        public virtual bool ReversableFileContent { get { return true; } }
        public virtual bool ReversedFileContentIsIdentical { get { return true; } }

        /// <summary>
        /// Returns true only if no checked step failed. Failures in the transform, reverse and
        /// compare calls are caught and added to the report between *** markers, and the later
        /// steps still run with null values.
        /// </summary>
        public bool Test(string SourceFileName, out string ReportText)
        {
            StringBuilder ReportSB = new StringBuilder();
            bool TestPassed = true;
            // The source is split into drive, folder path and name so that only the folder part
            // without the drive is transformed, and the drive is added back around the results.
            // For example, if GetFileDrive gives "C:" and GetFilePath gives "C:\a\b", the drive
            // becomes "C:\" and the path becomes "a\b".
            string SourceFileDrive = FileTools.GetFileDrive(SourceFileName);
            string SourceFilePath = FileTools.GetFilePath(SourceFileName);
            if (!String.IsNullOrEmpty(SourceFileDrive))
            {
                SourceFileDrive += System.IO.Path.DirectorySeparatorChar;
                SourceFilePath = SourceFilePath.Substring(SourceFileDrive.Length, SourceFilePath.Length - SourceFileDrive.Length);
            }
            // A path rooted without a drive, as on Linux, has its root separator taken off and
            // added back in the same way.
            else if (SourceFilePath.StartsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                SourceFileDrive = System.IO.Path.DirectorySeparatorChar.ToString();
                SourceFilePath = SourceFilePath.Substring(1);
            }
            string SourceFileNameOnly = FileTools.GetFileName(SourceFileName);

            ReportSB.AppendLine("Source file: " + SourceFileName);

            string DestPath = null;
            try
            {
                // The full source path is rebuilt only after the forward transform succeeds. If it
                // throws, SourceFilePath stays relative and the later folder comparison fails as
                // well.
                DestPath = TransformDirName(SourceFilePath);
                SourceFilePath = SourceFileDrive + SourceFilePath;
            }
            catch (Exception e)
            {
                TestPassed = false;
                ReportSB.AppendLine();
                ReportSB.AppendLine("*** Error transforming folder name: " + e.Message + " ***");
            }

            string DestFileName = null;
            try
            {
                DestFileName = TransformFileName(SourceFileNameOnly);
            }
            catch (Exception e)
            {
                TestPassed = false;
                ReportSB.AppendLine();
                ReportSB.AppendLine("*** Error transforming file name: " + e.Message + " ***");
                DestFileName = null;
            }
            ReportSB.AppendLine();
            // This line is printed even after a failure, with null parts.
            ReportSB.AppendLine("Destination file name would be: " + FileTools.CombinePath(SourceFileDrive + DestPath, DestFileName));

            string ReverseTransformedSourcePath = null;
            try
            {
                // If the forward folder transform failed, DestPath is null. The exception this
                // causes is caught and reported here.
                ReverseTransformedSourcePath = SourceFileDrive + ReverseTransformDirName(DestPath);
            }
            catch (Exception e)
            {
                TestPassed = false;
                ReportSB.AppendLine();
                ReportSB.AppendLine("*** Error reverse transforming folder name: " + e.Message + " ***");
            }

            string ReverseTransformedSourceFileName = null;
            try
            {
                ReverseTransformedSourceFileName = ReverseTransformFileName(DestFileName);
            }
            catch (Exception e)
            {
                TestPassed = false;
                ReportSB.AppendLine();
                ReportSB.AppendLine("*** Error reverse transforming file name: " + e.Message + " ***");
                ReverseTransformedSourceFileName = null;
            }
            ReportSB.AppendLine();
            ReportSB.AppendLine("Source file name transformed back from destination to source would be: " + FileTools.CombinePath(ReverseTransformedSourcePath, ReverseTransformedSourceFileName));

            // Both checks use exact, case-sensitive string comparison against the original
            // drive-plus-path and the original name.
            if (ReverseTransformedSourcePath != SourceFilePath)
            {
                TestPassed = false;
                ReportSB.AppendLine("*** Reversed folder name does not match source ***");
            }

            if (ReverseTransformedSourceFileName != SourceFileNameOnly)
            {
                TestPassed = false;
                ReportSB.AppendLine("*** Reversed file name does not match source ***");
            }

            // The content round trip runs only when the subclass declares CanTransformFileContent.
            // The forward and reverse outputs go to two separate temporary folders, which the
            // finally block deletes even when a step throws.
            if (this.CanTransformFileContent)
            {
                string TransformTestDir = FileTools.MakeTempDir(null);
                string ReverseTransformTestDir = FileTools.MakeTempDir(null);
                try
                {
                    string DestFileToTestCreate = DestFileName;
                    // If the name transform failed, the original name is used so the content test
                    // can still run.
                    if (DestFileToTestCreate == null) DestFileToTestCreate = SourceFileNameOnly;
                    string DestFileToTest = FileTools.CombinePath(TransformTestDir, DestFileToTestCreate);
                    bool TransformedOk = false;
                    try
                    {
                        this.TransformFileContent(SourceFileName, DestFileToTest);
                        TransformedOk = true;
                        ReportSB.AppendLine();
                        ReportSB.AppendLine("Transformed file content");
                    }
                    catch (Exception e)
                    {
                        TestPassed = false;
                        ReportSB.AppendLine("*** Error transforming file content: " + e.Message + " ***");
                    }
                    if (this.ReversableFileContent)
                    {
                        // The reverse content transform is tried only after the forward one
                        // succeeded.
                        if (TransformedOk)
                        {
                            string SourceFileToTestCreate = ReverseTransformedSourceFileName;
                            if (SourceFileToTestCreate == null) SourceFileToTestCreate = SourceFileNameOnly;
                            string SourceFileToTest = FileTools.CombinePath(ReverseTransformTestDir, SourceFileToTestCreate);
                            try
                            {
                                this.ReverseTransformFileContent(DestFileToTest, SourceFileToTest);
                                ReportSB.AppendLine();
                                ReportSB.AppendLine("Reverse transformed file content");
                            }
                            catch (Exception e)
                            {
                                TestPassed = false;
                                ReportSB.AppendLine();
                                ReportSB.AppendLine("*** Error reverse transforming file content: " + e.Message + " ***");
                            }
                            if (this.ReversedFileContentIsIdentical)
                            {
                                // This starts as true, so a comparison that throws counts as a
                                // mismatch. A CompareFiles result of -1 is taken to mean the files
                                // match.
                                bool FilesDifferent = true;
                                try
                                {
                                    FilesDifferent = FileTools.CompareFiles(SourceFileName, SourceFileToTest, true, null, false, false) != -1;
                                }
                                catch (Exception e)
                                {
                                    TestPassed = false;
                                    ReportSB.AppendLine();
                                    ReportSB.AppendLine("*** Error comparing file content: " + e.Message + " ***");
                                }
                                if (!FilesDifferent)
                                {
                                    ReportSB.AppendLine();
                                    ReportSB.AppendLine("Reverse transformed file content matches the original");
                                }
                                else
                                {
                                    TestPassed = false;
                                    ReportSB.AppendLine();
                                    ReportSB.AppendLine("*** Source file content does not match transformed and reversed content ***");
                                }
                            }
                        }
                    }
                }
                finally
                {
                    FileTools.DeleteDirectory(TransformTestDir, true);
                    FileTools.DeleteDirectory(ReverseTransformTestDir, true);
                }
            }

            ReportText = ReportSB.ToString();
            return TestPassed;
        }

        /// <summary>
        /// Returns its argument unchanged so the check can wrap a hook call. Any rejection comes
        /// from the FileTools call.
        /// </summary>
        private string CheckContainsInValidFileNameChars(string FileName)
        {
            FileTools.CheckContainsInValidFileNameChars(FileName);
            return FileName;
        }

        /// <summary>
        /// The default hook keeps the name unchanged, so a plain subclass passes the name round
        /// trip in Test.
        /// </summary>
        protected virtual string DoTransformFileName(string SourceFileName)
        {
            return SourceFileName;
        }

        public string TransformFileName(string SourceFileName)
        {
            return CheckContainsInValidFileNameChars(DoTransformFileName(SourceFileName));
        }

        protected virtual string DoReverseTransformFileName(string SourceFileName)
        {
            return SourceFileName;
        }

        public string ReverseTransformFileName(string SourceFileName)
        {
            return CheckContainsInValidFileNameChars(DoReverseTransformFileName(SourceFileName));
        }

        protected virtual string DoTransformDirName(string SourceDirName)
        {
            return SourceDirName;
        }

        /// <summary>
        /// A path containing separators is split, each segment is transformed and checked on its
        /// own, and the segments are rejoined with the separator, with the last trailing one
        /// removed. For example, with a hook that uppercases, "a\b" becomes "A\B".
        /// </summary>
        public string TransformDirName(string SourceDirName)
        {
            if (SourceDirName.Contains(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                string[] DirList = StrTools.Split(SourceDirName, System.IO.Path.DirectorySeparatorChar.ToString(), true, true);
                StringBuilder NewList = new StringBuilder();
                foreach (string DirName in DirList)
                {
                    NewList.Append(CheckContainsInValidFileNameChars(DoTransformDirName(DirName)) + System.IO.Path.DirectorySeparatorChar);
                }
                if (NewList.Length > 0)
                {
                    NewList.Length--;
                }
                return NewList.ToString();
            }
            else
            {
                return CheckContainsInValidFileNameChars(DoTransformDirName(SourceDirName));
            }
        }

        protected virtual string DoReverseTransformDirName(string SourceDirName)
        {
            return SourceDirName;
        }

        /// <summary>
        /// Mirrors TransformDirName but uses the reverse hook, so the round trip in Test compares
        /// segment by segment.
        /// </summary>
        public string ReverseTransformDirName(string SourceDirName)
        {
            if (SourceDirName.Contains(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                string[] DirList = StrTools.Split(SourceDirName, System.IO.Path.DirectorySeparatorChar.ToString(), true, true);
                StringBuilder NewList = new StringBuilder();
                foreach (string DirName in DirList)
                {
                    NewList.Append(CheckContainsInValidFileNameChars(DoReverseTransformDirName(DirName)) + System.IO.Path.DirectorySeparatorChar);
                }
                if (NewList.Length > 0)
                {
                    NewList.Length--;
                }
                return NewList.ToString();
            }
            else
            {
                return CheckContainsInValidFileNameChars(DoReverseTransformDirName(SourceDirName));
            }
        }

        /// <summary>
        /// The default does nothing. The public wrapper calls it only when CanTransformFileContent
        /// is true.
        /// </summary>
        protected virtual void DoTransformFileContent(string SourceFileName, string DestFileName)
        {
        }

        public void TransformFileContent(string SourceFileName, string DestFileName)
        {
            if (!this.CanTransformFileContent)
            {
                ThrowNotSupported("TransformFileContent");
            }
            DoTransformFileContent(SourceFileName, DestFileName);
        }

        protected virtual void DoReverseTransformFileContent(string SourceFileName, string DestFileName)
        {
        }

        /// <summary>
        /// Both CanTransformFileContent and ReversableFileContent must be true, and either one
        /// being false throws through ThrowNotSupported.
        /// </summary>
        public void ReverseTransformFileContent(string SourceFileName, string DestFileName)
        {
            if (!CanTransformFileContent)
            {
                ThrowNotSupported("ReverseTransformFileContent");
            }
            if (!ReversableFileContent)
            {
                ThrowNotSupported("ReverseTransformFileContent");
            }
            DoReverseTransformFileContent(SourceFileName, DestFileName);
        }

        /// <summary>
        /// Returns -1 by default. It is reached only when CalcDestFileSizeSupported returns true.
        /// </summary>
        protected virtual long DoCalcDestFileSize(string SourceFileName, long SourceFileSize)
        {
            return -1;
        }

        public long CalcDestFileSize(string SourceFileName, long SourceFileSize)
        {
            if (!CalcDestFileSizeSupported())
            {
                ThrowNotSupported("CalcDestFileSize");
            }
            return DoCalcDestFileSize(SourceFileName, SourceFileSize);
        }

        public virtual System.Drawing.Image GetDestImage(SyncPairImageSize Size)
        {
            return null;
        }

        /// <summary>
        /// Returns a new empty dictionary on each call, which SyncTransform compares with its
        /// stored settings.
        /// </summary>
        public virtual Dictionary<string, string> GetCustomParams()
        {
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Ignores the settings by default. SyncTransform calls it once, when it creates the
        /// instance.
        /// </summary>
        public virtual void SetCustomParams(Dictionary<string, string> List)
        {
        }

        /// <summary>
        /// Calls the subscribers synchronously with the same args object, so a Cancel set by a
        /// handler can be read back after this returns.
        /// </summary>
        protected virtual void OnProgress(SyncTransformerProgressEventArgs e)
        {
            if (this.Progress != null)
            {
                this.Progress(this, e);
            }
        }

        /// <summary>
        /// Always lists both descriptions in forward-then-reverse order. SyncTransform.ToString
        /// puts them in order by direction instead.
        /// </summary>
        public override string ToString()
        {
            StringBuilder TextResult = new StringBuilder();
            TextResult.Append("Transform: " + this.TransformTypeName +
                                ", Actions: -> " + this.ActionDescription + " <- " + this.ReverseActionDescription);
            string ParamsString = this.ParamsToPublicString();
            if (ParamsString != null)
            {
                TextResult.AppendLine();
                TextResult.Append("  Parameters: " + ParamsString);
            }
            return TextResult.ToString();
        }

        /// <summary>
        /// A null return means ToString adds no Parameters line.
        /// </summary>
        public virtual string ParamsToPublicString()
        {
            return null;
        }
    }

    /// <summary>
    /// BytesProcessed is fixed when the object is constructed, and Cancel starts false and can be
    /// set by event handlers.
    /// </summary>
    public class SyncTransformerProgressEventArgs : EventArgs
    {
        private long _BytesProcessed;
        private bool _Cancel = false;

        public SyncTransformerProgressEventArgs(long BytesProcessed)
        {
            this._BytesProcessed = BytesProcessed;
        }

        public long BytesProcessed
        {
            get { return _BytesProcessed; }
        }

        public bool Cancel
        {
            get { return _Cancel; }
            set { this._Cancel = value; }
        }
    }
}
