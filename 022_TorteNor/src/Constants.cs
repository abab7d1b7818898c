using System.Globalization;
using System.Threading;

namespace TorteNor
{
	internal static class Util
	{
		/// <summary>
		/// The form's texts are English, so its thread shows them with the English culture.
		/// </summary>
		public static void SetEnglish()
		{
			Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en");
		}
	}

	/// <summary>
	/// Paths of checked, flagged and cut files are keyed under the root node of the pair's check
	/// tree (SyncPair.CheckTree), whose name is "Root".
	/// </summary>
	internal static class RootForm
	{
		public const string CombinePath = "Root";
	}

	internal static class Constants
	{
		/// <summary>
		/// The Dropbox location prefix that FileSystemDropbox accepts in front of its root.
		/// </summary>
		public const string DropboxRootDirectory = "Dropbox:";
	}

	/// <summary>
	/// E-mail subjects of a sync run from the window; the same wording as the run without a
	/// window (Program.DoWork).
	/// </summary>
	internal static class SyncTypeConstants
	{
		public const string REPORT_ABORTED_SUBJECT = "Synchronization was aborted, ";
		public const string REPORT_EXCEPTION_SUBJECT = "Synchronize.";
		public const string REPORT_FAILED_ITEMS_SUBJECT = " have failed to synchronize";
		public const string REPORT_ITEMS_SUCCESSFUL_SUBJECT = " item(s) were synchronized";
		public const string ABORT_REASON_EXCEPTION = "Unknown error condition";
	}
}
