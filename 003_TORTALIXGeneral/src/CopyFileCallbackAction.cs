using System;

namespace TORTALIX.General
{
	/// <summary>
	/// Indicates how the callback function is to proceed with the copying operation.
	/// </summary>
	public enum CopyFileCallbackAction
	{
		/// <summary>
		/// Continue to copy the file, and call the callback function if more progress information is available.
		/// </summary>
		Continue,
		/// <summary>
		/// Cancel the copy operation and delete the destination file.
		/// </summary>
		Cancel,
		/// <summary>
		/// Stop the copy operation, but keep the partially completed destination file.
		/// </summary>
		Stop,
		/// <summary>
		/// Continue to copy the file, but stop calling the callback function.
		/// </summary>
		Quiet,
	}

	/// <summary>
	/// Delegate used to describe what needs to happen when progressing copying of files in chunks.
	/// </summary>
	public delegate CopyFileCallbackAction CopyFileCallback(string SourceFileName, string DestFileName, object Data, Int64 TotalFileSize, Int64 TotalBytesTransferred);
}
