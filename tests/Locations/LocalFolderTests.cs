using System;
using System.IO;
using TORTALIX.General;
using Xunit;

namespace TorteNor.Tests.Locations
{
    /// <summary>
    /// Folders on this machine, reached through the Windows API calls of FileTools, which the WinApi
    /// stand-in (stubs/WinApi) carries out here.
    /// </summary>
    public class LocalFolderTests
    {
        [Fact]
        public void FolderJobsRun()
        {
            string Root = LocationJobs.NewLocalDir();
            try
            {
                FileSystemWindows Folder = new FileSystemWindows();
                Folder.RootDirectory = Root;
                LocationJobs.Run(Folder, Root + "/sync");
                Assert.False(Directory.Exists(Root + "/sync"));
            }
            finally
            {
                Directory.Delete(Root, true);
            }
        }

        [Fact]
        public void FolderCopiesToASiblingWhoseNameStartsWithItsName()
        {
            string Root = LocationJobs.NewLocalDir();
            try
            {
                Directory.CreateDirectory(Path.Combine(Root, "data"));
                File.WriteAllText(Path.Combine(Root, "data", "a.txt"), "a");
                FileSystemWindows Folder = new FileSystemWindows();
                Folder.RootDirectory = Root;
                Folder.OpenConnection();

                Folder.CopyDirectory(Path.Combine(Root, "data"), Path.Combine(Root, "data2"), false);
                Assert.Equal("a", File.ReadAllText(Path.Combine(Root, "data2", "a.txt")));
            }
            finally
            {
                Directory.Delete(Root, true);
            }
        }

        [Fact]
        public void CopyReportsProgressKeepsTimeAndCanBeCancelled()
        {
            string Root = LocationJobs.NewLocalDir();
            try
            {
                string Source = Path.Combine(Root, "big.bin");
                File.WriteAllBytes(Source, new byte[3 * 1024 * 1024 + 5]);
                DateTime Stamp = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc);
                File.SetLastWriteTimeUtc(Source, Stamp);
                FileSystemWindows Folder = new FileSystemWindows();
                Folder.RootDirectory = Root;
                Folder.OpenConnection();

                long Last = 0;
                Folder.FileProgress += (s, e) => Last = e.ProcessedSize;
                Folder.CopyFile(Source, Path.Combine(Root, "copy.bin"), false);
                Assert.Equal(3 * 1024 * 1024 + 5, Last);
                Assert.Equal(Stamp, File.GetLastWriteTimeUtc(Path.Combine(Root, "copy.bin")));
                // Without overwrite an existing destination stops the copy.
                Assert.ThrowsAny<Exception>(() => Folder.CopyFile(Source, Path.Combine(Root, "copy.bin"), false));

                Folder.FileProgress += (s, e) => e.CancelProcess = true;
                Assert.ThrowsAny<Exception>(() => Folder.CopyFile(Source, Path.Combine(Root, "cancelled.bin"), false));
                Assert.False(File.Exists(Path.Combine(Root, "cancelled.bin")));
            }
            finally
            {
                Directory.Delete(Root, true);
            }
        }
    }
}
