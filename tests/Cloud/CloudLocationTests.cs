using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using TORTALIX.Cloud;
using TORTALIX.General;
using TORTALIX.GoogleCloud;
using Xunit;

namespace TorteNor.Tests.Cloud
{
    /// <summary>
    /// Runs each cloud location's jobs through its FileSystem class against the cloud stand-in
    /// (stubs/CloudServer/cloud_server.py), which .ci/run starts on 127.0.0.1:8790.
    /// </summary>
    public class CloudLocationTests : IDisposable
    {
        private static readonly string StandIn = Environment.GetEnvironmentVariable("CLOUD_STANDIN_URL") ?? "http://127.0.0.1:8790";
        private readonly string _LocalDir;
        private readonly FileSystemWindows _Local;

        public CloudLocationTests()
        {
            foreach (string Setting in new[] { "TORTALIX_B2_URL", "TORTALIX_DROPBOX_URL", "TORTALIX_MSGRAPH_URL", "TORTALIX_GOOGLE_URL" })
                Environment.SetEnvironmentVariable(Setting, StandIn);
            _LocalDir = Path.Combine(Path.GetTempPath(), "cloudtests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_LocalDir);
            File.WriteAllText(Path.Combine(_LocalDir, "a.txt"), "first file");
            File.WriteAllText(Path.Combine(_LocalDir, "b.txt"), "second file, a little longer");
            _Local = new FileSystemWindows();
            _Local.RootDirectory = _LocalDir;
        }

        public void Dispose()
        {
            Directory.Delete(_LocalDir, true);
        }

        private string LocalFile(string Name)
        {
            return Path.Combine(_LocalDir, Name);
        }

        /// <summary>
        /// Connect, upload two files into a new folder, list it, download one, create a subfolder,
        /// delete a file and the folder, and (where the location has them) read free and total space.
        /// </summary>
        private void RunJobs(GenericFileSystem Remote)
        {
            Remote.RootDirectory = "/";
            Remote.OpenConnection();
            try
            {
                string Dir = "/jobs-" + Guid.NewGuid().ToString("N").Substring(0, 8);
                Remote.CreateDirectory(Dir);
                Assert.True(Remote.DirectoryExists(Dir));

                _Local.TransferFileToAnotherFileSystem(LocalFile("a.txt"), Dir + "/a.txt", Remote, true);
                _Local.TransferFileToAnotherFileSystem(LocalFile("b.txt"), Dir + "/b.txt", Remote, true);
                List<DirectoryListItem> Items = Remote.DirectoryGetList(Dir, "*").ToList();
                Assert.Equal(new[] { "a.txt", "b.txt" }, Items.Select(i => i.FileName).OrderBy(n => n).ToArray());
                Assert.Equal(new FileInfo(LocalFile("b.txt")).Length, Items.Single(i => i.FileName == "b.txt").Info.Size);

                Remote.TransferFileToAnotherFileSystem(Dir + "/b.txt", LocalFile("b.down"), _Local, true);
                Assert.Equal("second file, a little longer", File.ReadAllText(LocalFile("b.down")));

                Remote.CreateDirectory(Dir + "/sub");
                Assert.True(Remote.DirectoryExists(Dir + "/sub"));
                Assert.Contains(Remote.DirectoryGetList(Dir, "*"), i => i.FileName == "sub" && i.Info.Directory);

                Remote.DeleteFile(Dir + "/a.txt", false);
                Assert.False(Remote.FileExists(Dir + "/a.txt"));
                Assert.True(Remote.FileExists(Dir + "/b.txt"));

                if (Remote.DirectoryTotalSpaceSupported())
                {
                    long Total = Remote.DirectoryTotalSpace("/");
                    long Free = Remote.DirectoryFreeSpace("/");
                    Assert.True(Total > 0 && Free > 0 && Free <= Total);
                }

                Remote.DeleteDirectory(Dir + "/sub", true);
                Remote.DeleteDirectory(Dir, true);
                Assert.False(Remote.DirectoryExists(Dir));
            }
            finally
            {
                Remote.CloseConnection();
            }
        }

        [Fact]
        public void BackblazeB2Jobs()
        {
            FileSystemBackblazeB2 B2 = new FileSystemBackblazeB2();
            B2.ConnectionUserName = "standin-account";
            B2.ConnectionPassword = "standin-key";
            B2.BucketName = "tortalix";
            RunJobs(B2);
        }

        [Fact]
        public void DropboxJobs()
        {
            FileSystemDropbox Dropbox = new FileSystemDropbox();
            Dropbox.DropboxAppKey = "standin-app";
            Dropbox.RefreshToken = "rt-tests";
            RunJobs(Dropbox);
            Assert.Equal("dbid:standin-account", Dropbox.DropboxAccountId);
        }

        [Fact]
        public void OneDriveJobs()
        {
            FileSystemMSGraph OneDrive = new FileSystemMSGraph();
            OneDrive.AppClientId = "standin-app";
            OneDrive.RefreshToken = "rt-tests";
            OneDrive.DriveId = "me";
            RunJobs(OneDrive);
            Assert.Equal("user@example.test", OneDrive.ConnectionUserName);
        }

        [Fact]
        public void GoogleDriveJobs()
        {
            FileSystemGoogleDrive Drive = new FileSystemGoogleDrive();
            Drive.GoogleDriveAppClientId = "standin-app";
            Drive.GoogleDriveAppClientSecret = "standin-secret";
            Drive.GoogleDriveAppName = "TorteNor tests";
            // A saved token holding only a refresh token: the first call swaps it for an access token.
            Drive.AccessData = "{\"refresh_token\":\"rt-tests\"}";
            RunJobs(Drive);
            Assert.Equal("user@example.test", Drive.UserEmail);
        }

        [Fact]
        public void GoogleDriveTakesTheBackslashPathsItsFormSaves()
        {
            FileSystemGoogleDrive Drive = new FileSystemGoogleDrive();
            Drive.GoogleDriveAppClientId = "standin-app";
            Drive.GoogleDriveAppClientSecret = "standin-secret";
            Drive.AccessData = "{\"refresh_token\":\"rt-tests\"}";
            // The form saves the folders under the top folder "\"; the engine joins the rest on.
            Drive.RootDirectory = "GDrive:user@example.test:\\";
            Drive.OpenConnection();
            try
            {
                string Name = "jobs-" + Guid.NewGuid().ToString("N").Substring(0, 8);
                string Sub = FileTools.CombinePath("\\" + Name, "sub");
                Drive.CreateDirectory("\\" + Name);
                Drive.CreateDirectory(Sub);
                Assert.Contains(Drive.DirectoryGetList("\\", "*"), i => i.FileName == Name && i.Info.Directory);
                _Local.TransferFileToAnotherFileSystem(LocalFile("a.txt"), FileTools.CombinePath(Sub, "a.txt"), Drive, true);
                Drive.TransferFileToAnotherFileSystem(FileTools.CombinePath(Sub, "a.txt"), LocalFile("a.down"), _Local, true);
                Assert.Equal("first file", File.ReadAllText(LocalFile("a.down")));
                Drive.DeleteDirectory("\\" + Name, true);
            }
            finally
            {
                Drive.CloseConnection();
            }
        }

        private static GenericFileSystem MakeLocation(string Type)
        {
            switch (Type)
            {
                case "B2":
                    return new FileSystemBackblazeB2() { ConnectionUserName = "standin-account", ConnectionPassword = "standin-key", BucketName = "tortalix" };
                case "Dropbox":
                    return new FileSystemDropbox() { DropboxAppKey = "standin-app", RefreshToken = "rt-tests" };
                case "OneDrive":
                    return new FileSystemMSGraph() { AppClientId = "standin-app", RefreshToken = "rt-tests", DriveId = "me" };
                default:
                    return new FileSystemGoogleDrive() { GoogleDriveAppClientId = "standin-app", GoogleDriveAppClientSecret = "standin-secret", AccessData = "{\"refresh_token\":\"rt-tests\"}" };
            }
        }

        [Theory]
        [InlineData("B2")]
        [InlineData("Dropbox")]
        [InlineData("OneDrive")]
        [InlineData("GoogleDrive")]
        public void UploadWithoutOverwriteKeepsTheExistingFile(string Type)
        {
            GenericFileSystem Remote = MakeLocation(Type);
            Remote.RootDirectory = "/";
            Remote.OpenConnection();
            try
            {
                string Dir = "/keep-" + Guid.NewGuid().ToString("N").Substring(0, 8);
                Remote.CreateDirectory(Dir);
                _Local.TransferFileToAnotherFileSystem(LocalFile("a.txt"), Dir + "/a.txt", Remote, true);
                Assert.ThrowsAny<Exception>(() => _Local.TransferFileToAnotherFileSystem(LocalFile("b.txt"), Dir + "/a.txt", Remote, false));
                Remote.TransferFileToAnotherFileSystem(Dir + "/a.txt", LocalFile("a.down"), _Local, true);
                Assert.Equal("first file", File.ReadAllText(LocalFile("a.down")));
                Remote.DeleteDirectory(Dir, true);
            }
            finally
            {
                Remote.CloseConnection();
            }
        }

        [Fact]
        public void BackblazeB2HandlesSubfoldersAccentsAndLargeFiles()
        {
            GenericFileSystem B2 = MakeLocation("B2");
            B2.RootDirectory = "/";
            B2.OpenConnection();
            try
            {
                string Dir = "/b2-" + Guid.NewGuid().ToString("N").Substring(0, 8);
                B2.CreateDirectory(Dir);
                B2.CreateDirectory(Dir + "/sub");
                _Local.TransferFileToAnotherFileSystem(LocalFile("a.txt"), Dir + "/sub/\u00e4.txt", B2, true);
                Assert.True(B2.FileExists(Dir + "/sub/\u00e4.txt"));

                // Files above the server's part size go up in parts, each file with its own part URL.
                byte[] Data = Enumerable.Range(0, 5500000).Select(i => (byte)(i * 13)).ToArray();
                File.WriteAllBytes(LocalFile("big.bin"), Data);
                _Local.TransferFileToAnotherFileSystem(LocalFile("big.bin"), Dir + "/big1.bin", B2, true);
                _Local.TransferFileToAnotherFileSystem(LocalFile("big.bin"), Dir + "/big2.bin", B2, true);
                B2.TransferFileToAnotherFileSystem(Dir + "/big2.bin", LocalFile("big.down"), _Local, true);
                Assert.Equal(Data, File.ReadAllBytes(LocalFile("big.down")));

                // The folder goes with its subfolder still in it.
                B2.DeleteDirectory(Dir, true);
                Assert.False(B2.DirectoryExists(Dir));
            }
            finally
            {
                B2.CloseConnection();
            }
        }

        [Fact]
        public void RefusedTokenFailsTheConnect()
        {
            FileSystemDropbox Dropbox = new FileSystemDropbox();
            Dropbox.DropboxAppKey = "standin-app";
            Dropbox.AccessToken = "never-issued";
            Exception Ex = Assert.ThrowsAny<Exception>(() => Dropbox.OpenConnection());
            Assert.Contains("invalid_access_token", Ex.Message);
            Assert.False(Dropbox.Connected);

            FileSystemBackblazeB2 B2 = new FileSystemBackblazeB2();
            B2.ConnectionUserName = "standin-account";
            B2.ConnectionPassword = "wrong-key";
            Assert.ThrowsAny<WebException>(() => B2.OpenConnection());
        }

        [Fact]
        public void MissingFileIsReportedAndNotDownloaded()
        {
            FileSystemMSGraph OneDrive = new FileSystemMSGraph();
            OneDrive.AppClientId = "standin-app";
            OneDrive.RefreshToken = "rt-tests";
            OneDrive.DriveId = "me";
            OneDrive.RootDirectory = "/";
            OneDrive.OpenConnection();
            try
            {
                Assert.False(OneDrive.FileExists("/no-such-file.txt"));
                Assert.Null(OneDrive.TryGetFileInfo("/no-such-file.txt"));
                Exception Ex = Assert.ThrowsAny<Exception>(() => OneDrive.TransferFileToAnotherFileSystem("/no-such-file.txt", LocalFile("x.down"), _Local, true));
                Assert.Contains("itemNotFound", Ex.Message);
                Assert.False(File.Exists(LocalFile("x.down")));
            }
            finally
            {
                OneDrive.CloseConnection();
            }
        }
    }
}
