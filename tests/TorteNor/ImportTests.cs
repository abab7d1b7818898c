using System;
using System.IO;
using System.Reflection;
using LorneTor;
using TORTALIX.FTP;
using TORTALIX.General;
using Xunit;

namespace TorteNor.Tests.TorteNor
{
    /// <summary>
    /// The old-format project import, run through Import.ImportOldProject as the Import menu does.
    /// </summary>
    public class ImportTests
    {
        [Fact]
        public void ImportOldProject_BuildsPairFromOldIniProject()
        {
            string Dir = Path.Combine(Path.GetTempPath(), "TorteNorImport_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            try
            {
                string Left = Path.Combine(Dir, "left");
                string Right = Path.Combine(Dir, "right");
                string FileName = Path.Combine(Dir, "old.ini");
                // Section names in another case and a list given by key names only, as old files hold them.
                File.WriteAllLines(FileName, new[]
                {
                    "; old project",
                    "[Description]",
                    "ShortDescription = Documents",
                    "First Folder=" + Left,
                    "Second Folder=" + Right,
                    "ImageType=Laptop",
                    "[sync logic]",
                    "SyncDirection=2",
                    "ModificationDate=13",
                    "[File name groups]",
                    "*.txt",
                    "*.doc",
                });

                MethodInfo ImportOldProject = typeof(IniFile).Assembly.GetType("TorteNor.Import").GetMethod("ImportOldProject", BindingFlags.Static | BindingFlags.NonPublic);
                SyncPair SP = (SyncPair)ImportOldProject.Invoke(null, new object[] { FileName, null });

                Assert.Equal("Documents", SP.Description);
                Assert.Equal(Left, SP.LeftSyncLocation.Path);
                Assert.Equal(Right, SP.RightSyncLocation.Path);
                Assert.Equal(SyncLocationImageType.Laptop, SP.RightSyncLocation.ImageType);
                Assert.Equal(SyncDirectionType.RightToLeft, SP.SyncLogic.SyncDirection);
                Assert.True(SP.SyncLogic.ModificationDateNewer);
                Assert.False(SP.SyncLogic.ModificationDateOlder);
                Assert.True(SP.SyncLogic.ModificationDateEqual);
                Assert.Equal(new[] { "*.txt", "*.doc" }, SP.SyncLogic.FileIncludePatterns);
            }
            finally
            {
                Directory.Delete(Dir, true);
            }
        }

        [Fact]
        public void ImportOldProject_ReadsCountedQuotedList()
        {
            // A list with an "Amount" key holds its entries under "0", "1"... in quotes.
            SyncPair SP = ImportLines(
                "[Description]",
                "First Folder=" + Path.GetTempPath(),
                "Second Folder=" + Path.GetTempPath(),
                "[Sync Logic]",
                "SyncDirection=0",
                "[Dir name group not]",
                "Amount=2",
                "0=\"temp\"",
                "1=\"cache\"");

            Assert.Equal(new[] { "temp", "cache" }, SP.SyncLogic.FolderExcludePatterns);
        }

        [Fact]
        public void ImportOldProject_ListedFilesAreUncheckedUnderTheCheckTreeRoot()
        {
            SyncPair SP = ImportLines(
                "[Description]",
                "First Folder=" + Path.GetTempPath(),
                "Second Folder=" + Path.GetTempPath(),
                "[Sync Logic]",
                "SyncDirection=0",
                "[Files to work on]",
                @"sub\c.txt",
                "d.txt");

            // The keys the Explorer and the plan creator look up: the root node "Root", then the path.
            Assert.Equal(FileCheckedStatus.UnChecked, SP.CheckTree.GetCheckedStatus(Path.Combine("Root", "sub", "c.txt")));
            Assert.Equal(FileCheckedStatus.UnChecked, SP.CheckTree.GetCheckedStatus(Path.Combine("Root", "d.txt")));
            Assert.Equal(FileCheckedStatus.Checked, SP.CheckTree.GetCheckedStatus(Path.Combine("Root", "e.txt")));
        }

        [Fact]
        public void ImportOldProject_FtpSecondFolderConnects()
        {
            // Needs the FTP server on 127.0.0.1:2121 (user tortftp/tortftp) that .ci/run starts.
            SyncPair SP = ImportLines(
                "[Description]",
                "First Folder=" + Path.GetTempPath(),
                "Second Folder=ftp://127.0.0.1/home/tortftp",
                @"[Second Folder\FTP]",
                "FTPAccount=127.0.0.1",
                "Port=2121",
                "PassiveMode=1",
                "UserName=" + Encrypt.Legacy("tortftp"),
                "Password=" + Encrypt.Legacy("tortftp"),
                "[Sync Logic]",
                "SyncDirection=0");

            Assert.Equal(SyncLocationStatus.Available, SP.RightSyncLocation.CheckStatus());
            Assert.Equal("/home/tortftp", ((FileSystemFTP)SP.RightSyncLocation.FileSystem).RootDirectory);
        }

        private static SyncPair ImportLines(params string[] Lines)
        {
            string FileName = Path.Combine(Path.GetTempPath(), "TorteNorImport_" + Guid.NewGuid().ToString("N") + ".ini");
            try
            {
                File.WriteAllLines(FileName, Lines);
                MethodInfo ImportOldProject = typeof(IniFile).Assembly.GetType("TorteNor.Import").GetMethod("ImportOldProject", BindingFlags.Static | BindingFlags.NonPublic);
                return (SyncPair)ImportOldProject.Invoke(null, new object[] { FileName, null });
            }
            finally
            {
                File.Delete(FileName);
            }
        }
    }
}
