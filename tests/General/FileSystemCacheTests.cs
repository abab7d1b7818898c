using System;
using System.IO;
using System.Linq;
using TORTALIX.General;
using Xunit;

namespace TorteNor.Tests.General
{
    /// <summary>
    /// The folder cache the Explorer turns on, through a local folder's file system.
    /// </summary>
    public class FileSystemCacheTests
    {
        [Fact]
        public void CachedFoldersListAndDropTheirSubfolders()
        {
            string Root = Path.Combine(Path.GetTempPath(), "fscache-" + Guid.NewGuid().ToString("N"));
            string Sub = Directory.CreateDirectory(Path.Combine(Root, "sub")).FullName;
            try
            {
                File.WriteAllText(Path.Combine(Sub, "a.txt"), "a");
                FileSystemWindows Folder = new FileSystemWindows();
                Folder.RootDirectory = Root;
                Folder.Cache = new FileSystemCache();
                Func<string, string> Names = Dir => string.Join(" ", Folder.DirectoryGetList(Dir, "*.*").Select(Item => Item.FileName));

                Assert.Equal("sub", Names(Root));
                Assert.Equal("a.txt", Names(Sub));
                Assert.True(Folder.Cache.HasDirBeenRead(Sub));

                // Dropping a folder drops its subfolders, so a change on disk is read again.
                File.WriteAllText(Path.Combine(Sub, "b.txt"), "b");
                Folder.InvalidateCachePath(Root, true);
                Assert.False(Folder.Cache.HasDirBeenRead(Sub));
                Assert.Equal("a.txt b.txt", Names(Sub));
            }
            finally
            {
                Directory.Delete(Root, true);
            }
        }
    }
}
