using System;
using System.IO;
using System.Linq;
using TORTALIX.ArchiveCommon;
using Xunit;

namespace TorteNor.Tests.RevisionArchiveApp
{
	/// <summary>
	/// The purge rules as the archive window's Purge calls them: PurgeArchive.Purge with the
	/// manual purge options. The revisions are all added now, so a negative number of days puts
	/// the cut-off at tomorrow and makes every revision old enough.
	/// </summary>
	public class PurgeArchiveTests : IDisposable
	{
		private string _Folder = Path.Combine(Path.GetTempPath(), "PurgeArchiveTests" + Guid.NewGuid().ToString("N"));
		private string _ArchiveFileName;

		public PurgeArchiveTests()
		{
			Directory.CreateDirectory(_Folder);
			string FileName = Path.Combine(_Folder, "notes.txt");
			_ArchiveFileName = FileName + ".aja";
			string[] Descriptions = { "first", "", "", "" };
			for (int i = 0; i < Descriptions.Length; i++)
			{
				File.WriteAllText(FileName, "text " + (i + 1));
				File.SetLastWriteTime(FileName, DateTime.Now.AddMinutes(i - 10));
				new TORTALIX.General.RevisionArchive(_ArchiveFileName).AddFile(FileName, Descriptions[i]);
			}
		}

		public void Dispose()
		{
			Directory.Delete(_Folder, true);
		}

		private string[] Descriptions()
		{
			TORTALIX.General.RevisionArchive Archive = new TORTALIX.General.RevisionArchive(_ArchiveFileName);
			Archive.ReadArchive();
			return Archive.Revisions.Select(r => r.Description).ToArray();
		}

		[Fact]
		public void DeleteOldKeepsDescribedRevisionsAndTheNewestUpToTheMinimum()
		{
			PurgeOptions Options = new PurgeOptions { ThinOut = false, DeleteOld = true, DeleteOldType = DeleteOldType.Days, DeleteOldNo = -1, DeleteOldDesc = true, MinRevisions = 2 };

			Assert.Equal(2, PurgeArchive.Purge(_ArchiveFileName, Options));

			Assert.Equal(new[] { "", "first" }, Descriptions());
		}

		[Fact]
		public void ThinOutKeepsOneRevisionPerPeriodTheNewest()
		{
			PurgeOptions Options = new PurgeOptions { DeleteOld = false, ThinOut = true, ThinOutType = ThinOutType.Day, ThinOutDays = -1, ThinOutDesc = false, MinRevisions = 0 };

			Assert.Equal(3, PurgeArchive.Purge(_ArchiveFileName, Options));

			TORTALIX.General.RevisionArchive Archive = new TORTALIX.General.RevisionArchive(_ArchiveFileName);
			string Extracted = Path.Combine(_Folder, "kept.txt");
			Archive.ExtractFile(Extracted, 0);
			Assert.Equal(1, Archive.Revisions.Count);
			Assert.Equal("text 4", File.ReadAllText(Extracted));
		}

		[Fact]
		public void PurgingEveryRevisionDeletesTheArchive()
		{
			long Size = new FileInfo(_ArchiveFileName).Length;
			PurgeOptions Options = new PurgeOptions { ThinOut = false, DeleteOld = true, DeleteOldType = DeleteOldType.Days, DeleteOldNo = -1, DeleteOldDesc = false, MinRevisions = 0 };
			long Reclaimed;

			Assert.Equal(4, PurgeArchive.Purge(_ArchiveFileName, Options, out Reclaimed));

			Assert.False(File.Exists(_ArchiveFileName));
			Assert.Equal(Size, Reclaimed);
		}
	}
}
