using System;
using System.IO;
using TORTALIX.General;

namespace LorneTor
{
    /// <summary>
    /// Content comparison of a file on each side of a pair, taking the pair's transforms into
    /// account.
    /// </summary>
    public static class CompareTools
    {
        /// <summary>
        /// Without content transforms the two files are compared byte for byte. With them, the
        /// transformed side is transformed back and compared with the primary side; where the
        /// transforms cannot give back identical content, the primary side is transformed forward
        /// and compared with the other side instead. LeftIsWindows and RightIsWindows say that a
        /// side's file name is a local file that the transforms can read in place; any other file
        /// is first copied to a temporary file.
        /// </summary>
        public static bool ContentIsTheSame(GenericFileSystem LeftFileSystem, GenericFileSystem RightFileSystem, SyncTransforms Transforms, string LeftFileName, string RightFileName, StreamTools.StreamProgressCallback ProgressCallback = null, bool LeftIsWindows = false, bool RightIsWindows = false)
        {
            if (Transforms == null || !Transforms.CanTransformFileContent)
            {
                using (Stream LeftStream = LeftFileSystem.OpenFileStreamReadOnly(LeftFileName))
                {
                    using (Stream RightStream = RightFileSystem.OpenFileStreamReadOnly(RightFileName))
                    {
                        return StreamTools.Compare(LeftStream, RightStream, false, ProgressCallback) == -1;
                    }
                }
            }

            SyncDirectionType Forward = Transforms.SequenceDirection;
            SyncDirectionType Back = Forward == SyncDirectionType.LeftToRight ? SyncDirectionType.RightToLeft : SyncDirectionType.LeftToRight;
            bool PrimaryIsLeft = Forward == SyncDirectionType.LeftToRight;

            string TempDir = FileTools.MakeTempDir();
            try
            {
                string LeftLocal = LocalFile(LeftFileSystem, LeftFileName, LeftIsWindows, FileTools.CombinePath(TempDir, "left"));
                string RightLocal = LocalFile(RightFileSystem, RightFileName, RightIsWindows, FileTools.CombinePath(TempDir, "right"));
                string PrimaryLocal = PrimaryIsLeft ? LeftLocal : RightLocal;
                string TransformedLocal = PrimaryIsLeft ? RightLocal : LeftLocal;
                string Converted = FileTools.CombinePath(TempDir, "converted");

                string File1;
                string File2;
                if (Transforms.CanTransformInDirection(Back) && Transforms.ReversedFileContentIsIdentical())
                {
                    Transforms.TransformFileContent(TransformedLocal, Converted, Back);
                    File1 = PrimaryLocal;
                    File2 = Converted;
                }
                else
                {
                    Transforms.TransformFileContent(PrimaryLocal, Converted, Forward);
                    File1 = Converted;
                    File2 = TransformedLocal;
                }

                using (Stream Stream1 = new FileStream(File1, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (Stream Stream2 = new FileStream(File2, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        return StreamTools.Compare(Stream1, Stream2, false, ProgressCallback) == -1;
                    }
                }
            }
            finally
            {
                FileTools.DeleteDirectory(TempDir, true);
            }
        }

        private static string LocalFile(GenericFileSystem FileSystem, string FileName, bool IsWindows, string TempFileName)
        {
            if (IsWindows)
            {
                return FileName;
            }

            using (Stream Source = FileSystem.OpenFileStreamReadOnly(FileName))
            {
                using (Stream Dest = new FileStream(TempFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    StreamTools.Copy(Source, Dest);
                }
            }
            return TempFileName;
        }
    }
}
