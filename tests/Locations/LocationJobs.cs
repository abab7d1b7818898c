using System;
using System.IO;
using System.Linq;
using TORTALIX.General;
using Xunit;

namespace TorteNor.Tests.Locations
{
    /// <summary>
    /// The jobs every location runs for a sync, through its GenericFileSystem class as the sync
    /// engine calls it: files go up from and down to a local folder, the folder is listed, a file's
    /// time is set where the location can, and files are deleted.
    /// </summary>
    internal static class LocationJobs
    {
        public static string NewLocalDir()
        {
            string Dir = Path.Combine(Path.GetTempPath(), "tortlocations-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            return Dir;
        }

        public static void Run(GenericFileSystem Location, string RemoteDir)
        {
            string Local = NewLocalDir();
            try
            {
                File.WriteAllText(Path.Combine(Local, "one.txt"), "first file\n");
                byte[] Data = Enumerable.Range(0, 300000).Select(i => (byte)(i * 7)).ToArray();
                File.WriteAllBytes(Path.Combine(Local, "two.bin"), Data);
                FileSystemWindows LocalFs = new FileSystemWindows();
                LocalFs.RootDirectory = Local;
                LocalFs.OpenConnection();

                Location.OpenConnection();
                Assert.True(Location.Connected);
                foreach (string Name in new[] { "one.txt", "two.bin" })
                    LocalFs.TransferFileToAnotherFileSystem(Path.Combine(Local, Name), RemoteDir + "/" + Name, Location, true, true, null);

                var Listed = Location.DirectoryGetList(RemoteDir, "*.*").ToDictionary(I => I.FileName, I => I.Info);
                Assert.Equal(new[] { "one.txt", "two.bin" }, Listed.Keys.OrderBy(K => K).ToArray());
                Assert.Equal(300000, Listed["two.bin"].Size);

                string Back = Path.Combine(Local, "back.bin");
                Location.TransferFileToAnotherFileSystem(RemoteDir + "/two.bin", Back, LocalFs, true, true, null);
                Assert.Equal(Data, File.ReadAllBytes(Back));

                if (Location.SetLastWriteTimeUtcSupported())
                {
                    DateTime Stamp = DateTime.UtcNow.AddDays(-2);
                    Stamp = new DateTime(Stamp.Year, Stamp.Month, Stamp.Day, Stamp.Hour, Stamp.Minute, 0, DateTimeKind.Utc);
                    Location.SetLastWriteTimeUtc(RemoteDir + "/one.txt", Stamp);
                    Assert.Equal(Stamp, Location.TryGetFileInfo(RemoteDir + "/one.txt").LastWriteTimeUtc);
                }

                Location.DeleteFile(RemoteDir + "/one.txt", false);
                Assert.False(Location.FileExists(RemoteDir + "/one.txt"));
                Assert.Equal(new[] { "two.bin" }, Location.DirectoryGetList(RemoteDir, "*.*").Select(I => I.FileName).ToArray());
                Location.DeleteDirectory(RemoteDir, true);
                Location.CloseConnection();
            }
            finally
            {
                Directory.Delete(Local, true);
            }
        }
    }
}
