using System;
using System.IO;
using System.Linq;
using TORTALIX.General;
using ValvaZo;
using Xunit;

namespace TorteNor.Tests.FileServer
{
    /// <summary>
    /// Runs against the stand-in file server that .ci/run starts on 127.0.0.1:50000 with user
    /// "tester", password "secret" and one share "data". Each test works in its own new folder.
    /// </summary>
    public class FileServerTests
    {
        const string Host = "127.0.0.1";
        const string UserName = "tester";
        const string Password = "secret";

        static FileSystemTORTALIXFileServer OpenLocation(string Pass = Password)
        {
            FileSystemTORTALIXFileServer FS = new FileSystemTORTALIXFileServer();
            FS.ConnectionUserName = UserName;
            FS.ConnectionPassword = Pass;
            FS.RootDirectory = "TORTALIX:" + Host + @":\data";
            FS.OpenConnection();
            return FS;
        }

        static string MakeLocalFile(int Size, int Seed)
        {
            byte[] Data = new byte[Size];
            new Random(Seed).NextBytes(Data);
            string FileName = FileTools.MakeTempFileName();
            File.WriteAllBytes(FileName, Data);
            return FileName;
        }

        [Fact]
        public void ChangedFileTravelsAsDeltaBothWays()
        {
            FileServerClient Client = new FileServerClient() { HostName = Host };
            Client.Connect(UserName, Password);
            string Dir = @"\data\" + Guid.NewGuid().ToString("N");
            Client.CreateDir(Dir);
            string OldFile = MakeLocalFile(600000, 1);
            string NewFile = MakeLocalFile(0, 0);
            try
            {
                Client.PutFile(OldFile, Dir + @"\f.bin", true);
                Assert.Equal(0, Client.PutDeltaSize);

                byte[] Changed = File.ReadAllBytes(OldFile);
                for (int i = 300000; i < 300100; i++)
                    Changed[i] ^= 0x55;
                File.WriteAllBytes(NewFile, Changed);
                Client.PutFile(NewFile, Dir + @"\f.bin", true);
                Assert.InRange(Client.PutDeltaSize, 1, 50000);

                // The old local copy is brought up to date from the server by a delta.
                Client.GetFile(Dir + @"\f.bin", OldFile, true);
                Assert.InRange(Client.GetDeltaSize, 1, 50000);
                Assert.Equal(Changed, File.ReadAllBytes(OldFile));
            }
            finally
            {
                File.Delete(OldFile);
                File.Delete(NewFile);
                Client.DeleteDir(Dir, true);
                Client.Disconnect();
            }
        }

        [Fact]
        public void FileGoesWholeWhenTheServerCannotApplyTheDelta()
        {
            FileServerClient Client = new FileServerClient() { HostName = Host };
            FileServerClient Other = new FileServerClient() { HostName = Host };
            Client.Connect(UserName, Password);
            Other.Connect(UserName, Password);
            string Dir = @"\data\" + Guid.NewGuid().ToString("N");
            Client.CreateDir(Dir);
            string OldFile = MakeLocalFile(600000, 6);
            string OtherFile = MakeLocalFile(600000, 7);
            string NewFile = MakeLocalFile(0, 0);
            string Back = FileTools.MakeTempFileName();
            try
            {
                Client.PutFile(OldFile, Dir + @"\f.bin", true);
                byte[] Changed = File.ReadAllBytes(OldFile);
                for (int i = 300000; i < 300100; i++)
                    Changed[i] ^= 0x55;
                File.WriteAllBytes(NewFile, Changed);

                // Another user replaces the file while the delta is on its way, so the server
                // cannot patch it and asks for the whole file.
                bool Replaced = false;
                Client.PutFileProgress += (S, E) =>
                {
                    if (!Replaced)
                        Other.PutFile(OtherFile, Dir + @"\f.bin");
                    Replaced = true;
                };
                Client.PutFile(NewFile, Dir + @"\f.bin", true);

                Client.GetFile(Dir + @"\f.bin", Back);
                Assert.Equal(Changed, File.ReadAllBytes(Back));
            }
            finally
            {
                File.Delete(OldFile);
                File.Delete(OtherFile);
                File.Delete(NewFile);
                File.Delete(Back);
                Client.DeleteDir(Dir, true);
                Client.Disconnect();
                Other.Disconnect();
            }
        }

        [Fact]
        public void LocationDoesFileJobs()
        {
            FileSystemTORTALIXFileServer FS = OpenLocation();
            FileSystemWindows Local = new FileSystemWindows();
            string Dir = @"\data\" + Guid.NewGuid().ToString("N");
            string A = MakeLocalFile(5000, 2);
            string B = MakeLocalFile(7000, 3);
            string Back = FileTools.MakeTempFileName();
            try
            {
                FS.CreateDirectory(Dir);
                Local.TransferFileToAnotherFileSystem(A, Dir + @"\a.txt", FS, true);
                Local.TransferFileToAnotherFileSystem(B, Dir + @"\b.txt", FS, true);
                Assert.Equal(new[] { "a.txt", "b.txt" }, FS.DirectoryGetList(Dir).Select(I => I.FileName).OrderBy(N => N).ToArray());

                DateTime Time = new DateTime(2020, 5, 6, 7, 8, 10, DateTimeKind.Utc);
                FS.SetLastWriteTimeUtc(Dir + @"\a.txt", Time);
                Assert.Equal(Time, FS.DirectoryGetList(Dir, "a.txt").Single().Info.LastWriteTimeUtc);

                FS.CopyFile(Dir + @"\a.txt", Dir + @"\c.txt");
                FS.MoveFile(Dir + @"\b.txt", Dir + @"\d.txt");
                FS.DeleteFile(Dir + @"\a.txt", false);
                Assert.Equal(new[] { "c.txt", "d.txt" }, FS.DirectoryGetList(Dir).Select(I => I.FileName).OrderBy(N => N).ToArray());

                FS.TransferFileToAnotherFileSystem(Dir + @"\c.txt", Back, Local, true);
                Assert.Equal(File.ReadAllBytes(A), File.ReadAllBytes(Back));
            }
            finally
            {
                File.Delete(A);
                File.Delete(B);
                File.Delete(Back);
                FS.DeleteDirectory(Dir, true);
                FS.CloseConnection();
            }
        }

        [Fact]
        public void CancelledDownloadLeavesTheLocalFileAlone()
        {
            FileServerClient Client = new FileServerClient() { HostName = Host };
            Client.Connect(UserName, Password);
            string Dir = @"\data\" + Guid.NewGuid().ToString("N");
            Client.CreateDir(Dir);
            string Remote = MakeLocalFile(5000, 4);
            string Local = MakeLocalFile(3000, 5);
            byte[] Before = File.ReadAllBytes(Local);
            try
            {
                Client.PutFile(Remote, Dir + @"\f.bin", true);
                Client.GetFileProgress += (S, E) => E.Cancel = true;
                Client.GetFile(Dir + @"\f.bin", Local);
                Assert.Equal(Before, File.ReadAllBytes(Local));
            }
            finally
            {
                File.Delete(Remote);
                File.Delete(Local);
                Client.DeleteDir(Dir, true);
                Client.Disconnect();
            }
        }

        [Fact]
        public void PublicNameOfAnotherShareIsRefused()
        {
            TelvoDex.SharedPath Share = new TelvoDex.SharedPath(Path.GetTempPath(), "docs");
            Assert.Throws<ArgumentException>(() => Share.PublicFileNameToLocal(@"\docs2\a.txt"));
        }

        [Fact]
        public void SharedPathKeepsItsArchivingSettings()
        {
            TelvoDex.SharedPath Share = new TelvoDex.SharedPath(Path.GetTempPath(), "docs") { UseArchiving = false, ArchiveMaxFileSize = 12345, ArchiveIncludePatterns = "*.doc" };
            MemoryStream Stream = new MemoryStream();
            ObjectXmlSerializer Writer = new ObjectXmlSerializer(Stream);
            Share.GenericSerialize(Writer);
            Writer.Close();
            TelvoDex.SharedPath Back = new TelvoDex.SharedPath();
            Back.GenericDeSerialize(new ObjectXmlDeSerializer(new MemoryStream(Stream.ToArray())));
            Assert.False(Back.UseArchiving);
            Assert.Equal(12345, Back.ArchiveMaxFileSize);
            Assert.Equal("*.doc", Back.ArchiveIncludePatterns);
        }

        [Fact]
        public void ClonedSharedPathKeepsItsUsersAndArchivingSettings()
        {
            TelvoDex.SharedPath Share = new TelvoDex.SharedPath(Path.GetTempPath(), "docs") { UseArchiving = false, ArchiveMaxFileSize = 12345 };
            Share.UsersAllowed.Add(new TelvoDex.UserPathAccess("tester") { ReadOnly = true });
            TelvoDex.SharedPath Copy = (TelvoDex.SharedPath)Share.Clone();
            Assert.Equal("tester", Copy.UsersAllowed.Single().UserName);
            Assert.True(Copy.UsersAllowed.Single().ReadOnly);
            Assert.NotSame(Share.UsersAllowed, Copy.UsersAllowed);
            Assert.False(Copy.UseArchiving);
            Assert.Equal(12345, Copy.ArchiveMaxFileSize);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            Exception E = Assert.ThrowsAny<Exception>(() => OpenLocation("not the password"));
            Assert.Contains("Invalid user name or password", E.Message);
        }
    }
}
