/*
 * Tracks at most one open work file per side, plus a report file, in static state shared by all
 * callers. Opening gets a local work copy from the GenericFileSystem and, when transforms apply,
 * writes a transformed copy into a new temp directory and returns that path for editing. Saving
 * writes the transformed copy back into the work copy and then saves it, and closing deletes the
 * temp directory and closes the work copy. For example, opening a left file gives work file W and
 * transformed copy T, and a save turns T back into W before SaveWorkFile runs.
 */
using System;
using System.Windows.Forms;

using TORTALIX.General;
using TORTALIX.FTP;
using TORTALIX.AWS;

namespace LorneTor
{
	public static class WorkFiles
	{
		private static string _LeftWorkOriginalFileName;
		private static string _LeftWorkFileName;
		private static GenericFileSystem _LeftWorkFileSystem;
		private static SyncTransforms _LeftTransforms;
		private static string _LeftTransformedFileName;

		private static string _RightWorkOriginalFileName;
		private static string _RightWorkFileName;
		private static GenericFileSystem _RightWorkFileSystem;
		private static SyncTransforms _RightTransforms;
		private static string _RightTransformedFileName;

		private static string _ReportWorkFileName;

		/// <summary>
		/// When false, TransformFile returns false, so opening returns the plain work file and
		/// saving skips the write-back because no transformed name is stored.
		/// </summary>
		private static bool _ApplyTransforms = true;

		public static bool ApplyTransforms
		{
			get { return _ApplyTransforms; }
			set { _ApplyTransforms = value; }
		}

        #region Work files

		public static string OpenLeftWorkFile(GenericFileSystem FileSystem, SyncTransforms Transforms, string FileName, DateTime TimeStamp)
		{
			// Closing first keeps one slot per side and removes any earlier transformed copy.
			CloseLeftWorkFile();

			_LeftWorkFileName = FileSystem.OpenWorkFile(FileName, TimeStamp);
			_LeftWorkOriginalFileName = FileName;
			_LeftWorkFileSystem = FileSystem;
			_LeftTransforms = Transforms;

			if (TransformFile(Side.Left, Transforms, _LeftWorkFileName, out _LeftTransformedFileName))
				return _LeftTransformedFileName;
			else
				return _LeftWorkFileName;
		}

		public static string OpenLeftWorkFile(GenericFileSystem FileSystem, SyncTransforms Transforms, string FileName)
		{
			return OpenLeftWorkFile(FileSystem, Transforms, FileName, DateTime.Now);
		}

		public static string OpenRightWorkFile(GenericFileSystem FileSystem, SyncTransforms Transforms, string FileName, DateTime TimeStamp)
		{
			CloseRightWorkFile();

			_RightWorkFileName = FileSystem.OpenWorkFile(FileName, TimeStamp);
			_RightWorkOriginalFileName = FileName;
			_RightWorkFileSystem = FileSystem;
			_RightTransforms = Transforms;

			if (TransformFile(Side.Right, Transforms, _RightWorkFileName, out _RightTransformedFileName))
				return _RightTransformedFileName;
			else
				return _RightWorkFileName;
		}

		public static string OpenRightWorkFile(GenericFileSystem FileSystem, SyncTransforms Transforms, string FileName)
		{
			return OpenRightWorkFile(FileSystem, Transforms, FileName, DateTime.Now);
		}
		public static void SaveLeftWorkFile()
		{
			if (_LeftWorkFileName == null)
				throw new Exception("No left work file is open");

			// Without this write-back, edits made to the transformed copy returned by
			// OpenLeftWorkFile would never reach the work file that gets saved; the file stays
			// open afterwards.
			if (_LeftTransformedFileName != null)
				UntransformFile(Side.Left, _LeftTransforms, _LeftTransformedFileName, _LeftWorkFileName);

			_LeftWorkFileSystem.SaveWorkFile(_LeftWorkOriginalFileName);
		}

		public static void SaveRightWorkFile()
		{
			if (_RightWorkFileName == null)
				throw new Exception("No right work file is open");

			if (_RightTransformedFileName != null)
				UntransformFile(Side.Right, _RightTransforms, _RightTransformedFileName, _RightWorkFileName);

			_RightWorkFileSystem.SaveWorkFile(_RightWorkOriginalFileName);
		}

		private static bool TransformFile(Side Side, SyncTransforms Transforms, string FileName, out string TransformedFileName)
		{
			TransformedFileName = null;

			// Null or empty transforms, or ApplyTransforms being false, mean no copy is made and
			// the transformed name stays null.
			if (!_ApplyTransforms || Transforms == null || Transforms.Count == 0)
				return false;

			// The side named by PrimaryFileNameSide is also left untransformed.
			if (Side == Transforms.PrimaryFileNameSide)
				return false;

			SyncDirectionType TransformDirection;

			switch (Side)
			{
				case Side.Left:
					TransformDirection = SyncDirectionType.LeftToRight;
					break;
				case Side.Right:
					TransformDirection = SyncDirectionType.RightToLeft;
					break;
				default:
					throw new Exception("Invalid side");
			}

			// Each call creates a fresh temp directory, and the file inside it gets the name
			// Transforms.TransformFileName produces for this direction.
			TransformedFileName = FileTools.CombinePath(FileTools.MakeTempDir(), Transforms.TransformFileName(FileTools.GetFileName(FileName), TransformDirection));

			// Transforms that cannot change content still get a plain copy under the transformed
			// name, so the caller has a separate file to work on.
			if (!Transforms.CanTransformFileContent)
			{
				FileTools.CopyFile(FileName, TransformedFileName);
				return true;
			}

			Transforms.TransformFileContent(FileName, TransformedFileName, TransformDirection);
			return true;
		}

		/// <summary>
		/// Runs the opposite direction to TransformFile, left RightToLeft and right LeftToRight,
		/// writing over the work file; callers do not read its true result.
		/// </summary>
		private static bool UntransformFile(Side Side, SyncTransforms Transforms, string TransformedFileName, string OriginalFileName)
		{
			SyncDirectionType TransformDirection;

			switch (Side)
			{
				case Side.Left:
					TransformDirection = SyncDirectionType.RightToLeft;
					break;
				case Side.Right:
					TransformDirection = SyncDirectionType.LeftToRight;
					break;
				default:
					throw new Exception("Invalid side");
			}

			if (!Transforms.CanTransformFileContent)
			{
				FileTools.CopyFile(TransformedFileName, OriginalFileName);
				return true;
			}

			Transforms.TransformFileContent(TransformedFileName, OriginalFileName, TransformDirection);
			return true;
		}

		public static void CloseWorkFiles()
		{
			CloseLeftWorkFile();
			CloseRightWorkFile();
			DeleteReportWorkFile();
		}

		public static void CloseLeftWorkFile()
		{
			if (_LeftWorkFileName == null)
				return;

			// The transformed copy's directory is deleted before the file system closes the work
			// copy by its original name; all fields are then cleared so a later close returns at
			// once.
			DeleteLeftTransformedFile();
			_LeftWorkFileSystem.CloseWorkFile(_LeftWorkOriginalFileName);
			_LeftWorkFileName = null;
			_LeftWorkOriginalFileName = null;
			_LeftWorkFileSystem = null;
			_LeftTransforms = null;
		}

		public static void CloseRightWorkFile()
		{
			if (_RightWorkFileName == null)
				return;

			DeleteRightTransformedFile();
			_RightWorkFileSystem.CloseWorkFile(_RightWorkOriginalFileName);
			_RightWorkFileName = null;
			_RightWorkOriginalFileName = null;
			_RightWorkFileSystem = null;
			_RightTransforms = null;
		}

		private static void DeleteLeftTransformedFile()
		{
			if (_LeftTransformedFileName == null)
				return;

			// Deletes the whole temp directory made in TransformFile, not just the file.
			FileTools.DeleteDirectory(FileTools.GetFilePath(_LeftTransformedFileName), true);
			_LeftTransformedFileName = null;
		}

		private static void DeleteRightTransformedFile()
		{
			if (_RightTransformedFileName == null)
				return;

			FileTools.DeleteDirectory(FileTools.GetFilePath(_RightTransformedFileName), true);
			_RightTransformedFileName = null;
		}
        #endregion Work files

        #region Report work file
        /// <summary>
        /// Only a path is built lazily here; this class writes no file to it.
        /// </summary>
        public static string ReportWorkFileName
		{
			get
			{
				if (_ReportWorkFileName == null)
					CreateReportWorkFile();

				return _ReportWorkFileName;
			}
		}

		public static void CreateReportWorkFile()
		{
			_ReportWorkFileName = FileTools.CombinePath(FileTools.MakeTempDir(), "TorteNorFullReport.txt");
		}

		/// <summary>
		/// Removes the file and then its directory, and clears the path so the next
		/// ReportWorkFileName read builds a new one in a new temp directory.
		/// </summary>
		public static void DeleteReportWorkFile()
		{
			if (_ReportWorkFileName == null)
				return;

			FileTools.DeleteFile(_ReportWorkFileName);
			FileTools.DeleteDirectory(FileTools.GetFilePath(_ReportWorkFileName));
			_ReportWorkFileName = null;
		}
		#endregion Report work file
	}
}
