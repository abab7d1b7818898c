/*
 * Opens the revision archive dialog for a file, through Archiver for local files or through the
 * given remote file system. The next revision number is one past the latest archived one. For
 * remote files, an undo handler extracts the chosen revision while a busy status is shown.
 */
using TORTALIX.General;
using LorneTor;
using TORTALIX.WinControls;
using TORTALIX.ArchiveCommon;
using TORTALIX.RevisionArchiveApp;
using DevComponents.DotNetBar;
using Q = TORTALIX.General.Q;
using H = TORTALIX.DotNetBar.DotNetBarHelper;
using L = TORTALIX.General.Localization;
using Microsoft.Win32.TaskScheduler;

namespace TorteNor
{
	public partial class MainForm : TORTALIX.DotNetBar.AdvancedRibbonForm
	{
		private void ShowArchiver(
			string fileName
			, GenericFileSystem fileSys     // null if local
			)
		{
			var f = new RevisionArchiveHelper();
			f.FileSystem = fileSys;
			int nextRevNo = 1;
			// Example: latest revision 4 gives a next number of 5.
			if (fileSys == null)
				nextRevNo = Archiver.GetLatestArchiveFilename(fileName).Revision + 1;
			else
				nextRevNo = fileSys.GetLatestArchiveFilename(fileName).Revision + 1;
			f.ShowArchiver(
				FileNameHelper.AppendRevision(fileName, 0, 0)
				, nextRevNo
				, /* "Sync" */ L.Tx(170720)
				, new RevisionArchiveFormUndoEventHandler
				(
				delegate(object sender, RevisionArchiveFormUndoEventArgs e)
				{
					if (fileSys == null)
						return;
					e.Handled = true;
					if (!fileSys.Connected)
					{
						Prompt.Error(L.Tx(160740));
						return;
					}
					AppStatus.BusyOn(L.Tx(160832));
					try
					{
						fileSys.ExtractArchive(fileName, e.RevisionNo);
					}
					finally
					{
						// Runs in finally, so the busy status is cleared even if extraction
						// throws.
						AppStatus.BusyOff();
					}
				}
				)
				, null
				);
		}
	}
}
