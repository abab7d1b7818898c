using System;
using System.IO;
using TORTALIX.ArchiveCommon;
using TORTALIX.General;
using Xunit;

namespace TorteNor.Tests.Locations
{
    /// <summary>
    /// Revision archives after a sync: purging by age and thinning out, and the integrity check
    /// over a folder of archives.
    /// </summary>
    public class ArchiveTests : IDisposable
    {
        private readonly string _Dir = LocationJobs.NewLocalDir();

        public void Dispose()
        {
            Directory.Delete(_Dir, true);
        }

        private string MakeArchive(int Revisions)
        {
            string File1 = Path.Combine(_Dir, "doc.txt");
            string Archive = Path.Combine(_Dir, "doc.txt.aja");
            for (int i = 0; i < Revisions; i++)
            {
                File.WriteAllText(File1, "revision " + i + "\n" + new string('x', 1000 * i));
                File.SetLastWriteTimeUtc(File1, DateTime.UtcNow.AddMinutes(i));
                new RevisionArchive(Archive).AddFile(File1);
            }
            return Archive;
        }

        private static int RevisionCount(string Archive)
        {
            RevisionArchive A = new RevisionArchive(Archive);
            A.ReadArchive();
            return A.Revisions.Count;
        }

        [Fact]
        public void UncArchiveNameGivesTheServerPathBack()
        {
            Assert.Equal(@"\\srv\share\docs", ArchivePath.ArchiveFileNameToRealFileName(@"UNC_srv\share\docs", ArchivePath.PathType.DirOnly));
        }

        [Fact]
        public void ThinningKeepsOneRevisionPerDayButNotFewerThanTheMinimum()
        {
            string Archive = MakeArchive(6);
            Assert.Equal(6, RevisionCount(Archive));
            long Before = new FileInfo(Archive).Length;

            // Today's revisions are thinned once the cut-off lies after today.
            PurgeOptions Options = new PurgeOptions { DeleteOld = false, ThinOut = true, ThinOutType = ThinOutType.Day, ThinOutDays = -1, MinRevisions = 2 };
            long Reclaimed;
            Assert.Equal(4, PurgeArchive.Purge(Archive, Options, out Reclaimed));
            Assert.Equal(2, RevisionCount(Archive));
            Assert.Equal(Before - new FileInfo(Archive).Length, Reclaimed);
            Assert.True(Reclaimed > 0);
        }

        [Fact]
        public void DefaultsKeepRecentRevisions()
        {
            string Archive = MakeArchive(3);
            Assert.Equal(0, PurgeArchive.Purge(Archive, new PurgeOptions()));
            Assert.Equal(3, RevisionCount(Archive));
        }

        [Fact]
        public void PurgingEveryOldRevisionRemovesTheArchive()
        {
            string Archive = MakeArchive(3);
            long Before = new FileInfo(Archive).Length;
            PurgeOptions Options = new PurgeOptions { DeleteOld = true, DeleteOldType = DeleteOldType.Days, DeleteOldNo = -1, ThinOut = false, MinRevisions = 0 };
            long Reclaimed;
            Assert.Equal(3, PurgeArchive.Purge(Archive, Options, out Reclaimed));
            Assert.False(File.Exists(Archive));
            Assert.Equal(Before, Reclaimed);
        }

        [Fact]
        public void OldestDateCountsWeeksMonthsAndYearsWithOneExtraDay()
        {
            Assert.Equal(DateTime.Today.AddDays(-3), PurgeOptions.PurgeOldestDate(DeleteOldType.Days, 3));
            Assert.Equal(DateTime.Today.AddDays(-15), PurgeOptions.PurgeOldestDate(DeleteOldType.Weeks, 2));
            Assert.Equal(DateTime.Today.AddDays(-61), PurgeOptions.PurgeOldestDate(DeleteOldType.Months, 2));
            Assert.Equal(DateTime.Today.AddDays(-1096), PurgeOptions.PurgeOldestDate(DeleteOldType.Years, 3));
        }

        [Fact]
        public void IntegrityCheckFindsTheDamagedArchive()
        {
            string Good = MakeArchive(3);
            string Sub = Path.Combine(_Dir, "sub");
            Directory.CreateDirectory(Sub);
            string Bad = Path.Combine(Sub, "bad.txt.aja");
            File.Copy(Good, Bad);
            using (FileStream S = new FileStream(Bad, FileMode.Open))
            {
                S.Seek(S.Length / 2, SeekOrigin.Begin);
                S.Write(new byte[] { 0x55, 0xAA, 0x13 }, 0, 3);
            }

            CheckArchivesIntegrity Check = new CheckArchivesIntegrity();
            Check.RootDirs.Add(_Dir);
            string Failed = null;
            Check.Error += (s, e) => Failed = e.FileName;
            Check.Check();
            Assert.Equal(2, Check.CheckedCnt);
            Assert.Equal(1, Check.ErrorCnt);
            Assert.Equal(Bad, Failed);
        }
    }
}
