using System;
using TORTALIX.General;

namespace TorteNor
{
	internal enum Result
	{
		Success,
		Failure
	}

	internal static class ArchiveFileCommon
	{
		/// <summary>
		/// The version check of an archive: Success when the file its newest revision was taken
		/// from is still that version (same size and modified time), so restoring it again would
		/// change nothing.
		/// </summary>
		public static Result GetVersionResult(string ArchiveFileName)
		{
			try
			{
				RevisionArchive Archive = new RevisionArchive(ArchiveFileName);
				Archive.ReadArchive(true);
				if (Archive.Revisions.Count == 0)
					return Result.Failure;

				RevisionArchiveItem Top = Archive.Revisions.Top;
				if (!FileTools.FileExists(Top.FileName))
					return Result.Failure;

				System.IO.FileInfo Info = new System.IO.FileInfo(Top.FileName);
				if (Info.Length == Top.FileSize && Info.LastWriteTimeUtc == Top.FileModifiedUtc)
					return Result.Success;
				return Result.Failure;
			}
			catch (Exception)
			{
				return Result.Failure;
			}
		}
	}
}
