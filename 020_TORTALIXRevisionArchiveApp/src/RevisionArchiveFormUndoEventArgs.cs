using System;
using System.Windows.Forms;
using TORTALIX.Company;
using TORTALIX.DiffApp;
using TORTALIX.DotNetBar;
using TORTALIX.General;
using TORTALIX.RevisionArchiveApp.Properties;
using TORTALIX.WinControls;
using DevComponents.DotNetBar;
using Infralution.Controls.VirtualTree;

namespace TORTALIX.RevisionArchiveApp
{
	/// <summary>
	/// Event arguments for undoing an archive event.
	/// </summary>
	public class RevisionArchiveFormUndoEventArgs : EventArgs
	{
		/// <summary>
		/// Set by whichever handler performs the undo; stays false when the constructor runs, so
		/// unhandled is the default.
		/// </summary>
		private bool _Handled;
		private string _ArchiveFileName;
		private int _RevisionNo;

		/// <summary>
		/// Constructor
		/// </summary>
		public RevisionArchiveFormUndoEventArgs( string ArchiveFileName, int RevisionNo )
		{
			_ArchiveFileName = ArchiveFileName;
			_RevisionNo = RevisionNo;
		}
		/// <summary>
		/// Indicates whether or not the undo event was handled.
		/// </summary>
		public bool Handled
		{
			get { return _Handled; }
			set { _Handled = value; }
		}
		/// <summary>
		/// Returns the filename of the archive to undo.
		/// </summary>
		public string ArchiveFileName
		{
			get { return _ArchiveFileName; }
		}
		/// <summary>
		/// Returns the revision number of the archive to undo.
		/// </summary>
		public int RevisionNo
		{
			get { return _RevisionNo; }
			// Unlike ArchiveFileName, this is writable, so a handler may change which revision is
			// undone before the raiser reads it back.
			set { _RevisionNo = value; }
		}
	}
}
