using System;
using System.IO;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace TORTALIX.General
{
    /// <summary>
    /// Zip archives of single files, lists of files, streams and whole directories (SharpZipLib).
    /// </summary>
    public static class ZipTools
    {
        /// <summary>
        /// Writes InStream, from its current position, to OutStream as a zip holding one entry named
        /// EntryName. OutStream is left open.
        /// </summary>
        public static void CreateZipFile(Stream OutStream, Stream InStream, string EntryName)
        {
            using (ZipOutputStream ZipStream = new ZipOutputStream(OutStream))
            {
                ZipStream.IsStreamOwner = false;
                ZipStream.SetLevel(6);
                ZipEntry Entry = new ZipEntry(ZipEntry.CleanName(Path.GetFileName(EntryName ?? "data")));
                Entry.DateTime = DateTime.Now;
                ZipStream.PutNextEntry(Entry);
                StreamUtils.Copy(InStream, ZipStream, new byte[65536]);
                ZipStream.CloseEntry();
                ZipStream.Finish();
            }
        }

        /// <summary>
        /// Writes the first file entry of the zip in ZipStream to OutStream. OutStream is left open.
        /// </summary>
        public static void ExtractZipFile(Stream ZipStream, Stream OutStream)
        {
            using (ZipInputStream Input = new ZipInputStream(ZipStream))
            {
                Input.IsStreamOwner = false;
                ZipEntry Entry;
                while ((Entry = Input.GetNextEntry()) != null)
                {
                    if (!Entry.IsFile)
                        continue;
                    StreamUtils.Copy(Input, OutStream, new byte[65536]);
                    return;
                }
            }
            throw new Exception("Zip holds no file");
        }

        /// <summary>
        /// Creates a zip file holding the given files, each stored under its name without the path.
        /// </summary>
        public static void CreateZipFile(string ZipFileName, string[] FileNames)
        {
            using (FileStream OutStream = new FileStream(ZipFileName, FileMode.Create, FileAccess.Write, FileShare.None))
            using (ZipOutputStream ZipStream = new ZipOutputStream(OutStream))
            {
                ZipStream.SetLevel(6);
                foreach (string FileName in FileNames)
                {
                    ZipEntry Entry = new ZipEntry(ZipEntry.CleanName(Path.GetFileName(FileName)));
                    FileInfo Info = new FileInfo(FileName);
                    Entry.DateTime = Info.LastWriteTime;
                    Entry.Size = Info.Length;
                    ZipStream.PutNextEntry(Entry);
                    using (FileStream InStream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        StreamUtils.Copy(InStream, ZipStream, new byte[65536]);
                    ZipStream.CloseEntry();
                }
                ZipStream.Finish();
            }
        }

        /// <summary>
        /// Extracts the first file in the zip to OutputFileName, whatever its name in the zip.
        /// </summary>
        public static void ExtractZipFile(string ZipFileName, string OutputFileName, string Password)
        {
            using (ZipFile Zip = new ZipFile(ZipFileName))
            {
                if (!string.IsNullOrEmpty(Password))
                    Zip.Password = Password;
                foreach (ZipEntry Entry in Zip)
                {
                    if (!Entry.IsFile)
                        continue;
                    using (Stream Input = Zip.GetInputStream(Entry))
                    using (FileStream Output = new FileStream(OutputFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                        StreamUtils.Copy(Input, Output, new byte[65536]);
                    return;
                }
            }
            throw new Exception("Zip file \"" + ZipFileName + "\" holds no file");
        }

        /// <summary>
        /// Zips every file below SourceDirectory, keeping the relative folders.
        /// </summary>
        public static void CreateZipFileWithDirs(string ZipFileName, string SourceDirectory)
        {
            new FastZip().CreateZip(ZipFileName, SourceDirectory, true, null);
        }

        /// <summary>
        /// Extracts all entries below DestDirectory, creating their folders.
        /// </summary>
        public static void ExtractZipFileWithDirs(string ZipFileName, string DestDirectory)
        {
            new FastZip().ExtractZip(ZipFileName, DestDirectory, null);
        }
    }
}
