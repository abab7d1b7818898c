/*
 * Walks one or more directory trees, runs RevisionArchive.IntegrityCheck on each ".aja" file, and
 * counts checks and failures. Check resets the counters and the abort flag, then CheckInDir
 * recurses depth first. It raises Progress for every directory and archive, and Error for each
 * failed check. A Progress handler stops the walk by setting Abort on a file event.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using TORTALIX.General;

namespace TORTALIX.ArchiveCommon
{
    public class CheckArchivesIntegrity
    {
        private List<string> _RootDirs = new List<string>();
		public List<string> RootDirs { get { return _RootDirs; } }
        private bool _RecurseSubDirs = true;
		public bool RecurseSubDirs { get { return _RecurseSubDirs; } set { _RecurseSubDirs = value; } }
		
        private bool _Aborted;
		private void Abort() { _Aborted = true; }
		public bool Aborted { get { return _Aborted; } }
		
        public delegate void CheckArchivesIntegrityProgressEventHandler(
            object Sender, CheckArchivesIntegrityProgressEventArgs e);
        public event CheckArchivesIntegrityProgressEventHandler Progress;
        
        private int _CheckedCnt;
        public int CheckedCnt { get { return _CheckedCnt; } }
        
        private int _ErrorCnt;
        public int ErrorCnt { get { return _ErrorCnt; } }

        public void Check()
        {
            // Counters are reset on every call, so CheckedCnt and ErrorCnt describe only the
            // latest run.
            if(RootDirs.Count == 0) throw new Exception("Please enter some RootDirs");
			_Aborted = false;
			_CheckedCnt = 0;
			_ErrorCnt = 0;
			foreach(string DirName in RootDirs) CheckInDir(0, DirName);
        }

		/// <summary>
		/// Archives in a directory are checked before its subdirectories are entered; roots are at
		/// depth 0 and each subdirectory is at Depth+1. After an abort, every pending directory
		/// still raises its directory Progress event and then returns.
		/// </summary>
		private void CheckInDir(int Depth, string DirPath)
		{
			OnProgress(new CheckArchivesIntegrityProgressEventArgs(Depth, true, DirPath));
			if(_Aborted) return;
			foreach(DirectoryListItem I in FileTools.DirectoryGetSortedList(
				DirPath, false, true, "*.aja", "")) {
				string FullPath = FileTools.CombinePath(DirPath, I.FileName);
				CheckArchivesIntegrityProgressEventArgs e = new CheckArchivesIntegrityProgressEventArgs(
					Depth, false, FullPath);
				OnProgress(e);
				// Abort is read back only from file events, so setting it on the directory event
				// above does not stop the walk.
				if(e.Abort) Abort();
				if(_Aborted) return;
				
				// Do the check itself
				RevisionArchive Archive = new RevisionArchive(FullPath);
				string ErrorMessage;
				bool Success = Archive.IntegrityCheck(out ErrorMessage);
				// Counted whether or not the check passed.
				++_CheckedCnt;
				
				if(!Success) {
					// IndexFromBottom is zero-based, so index 0 is reported as "Revision 1".
					if(Archive.ErrorRevision != null) ErrorMessage = "Revision " + (Archive.ErrorRevision.IndexFromBottom+1) + ": " + ErrorMessage;
					++_ErrorCnt;
					OnError(new CheckArchivesIntegrityErrorEventArgs(FullPath, ErrorMessage));
				}
			}
			if(_Aborted) return;
			if(RecurseSubDirs) {
				foreach(DirectoryListItem I in FileTools.DirectoryGetSortedList(
					DirPath, true, false, "*.*", "")) {
					CheckInDir(Depth+1, FileTools.CombinePath(DirPath, I.FileName));
				}
			}
		}
		
		protected virtual void OnProgress(CheckArchivesIntegrityProgressEventArgs e)
		{
		    if(Progress != null) Progress(this, e);
		}
        
        public delegate void CheckArchivesIntegrityErrorEventHandler(
            object Sender, CheckArchivesIntegrityErrorEventArgs e);
        public event CheckArchivesIntegrityErrorEventHandler Error;
        
        protected virtual void OnError(CheckArchivesIntegrityErrorEventArgs e)
        {
            if(Error != null) Error(this, e);
        }
		
    }
    
    /// <summary>
    /// Raised once per directory, with IsDir true, and once per archive. Handlers may set Abort.
    /// </summary>
    public class CheckArchivesIntegrityProgressEventArgs: EventArgs
    {
        private int _DirDepth;
		public int DirDepth
		{
			get { return _DirDepth; }
			set { _DirDepth = value; }
		}
	
        private bool _IsDir;
        public bool IsDir {
			get { return _IsDir; }
			set { _IsDir = value; }
		}

        private string _FileName;
		public string FileName { get { return _FileName; } }

		private bool _Abort;
		public bool Abort
		{
			get { return _Abort; }
			set { _Abort = value; }
		}
		
		public CheckArchivesIntegrityProgressEventArgs(int DirDepth, bool IsDir, string FileName)
		{
			_DirDepth = DirDepth;
			_IsDir = IsDir;
			_FileName = FileName;
		}
	}
		
		
    /// <summary>
    /// Carries the archive path and the message. When the failing revision is known, the message is
    /// prefixed with its number.
    /// </summary>
    public class CheckArchivesIntegrityErrorEventArgs: EventArgs
    {
		private string _FileName;
		public string FileName {
			get { return _FileName; }
		}

		private string _ErrorMessage;
		public string ErrorMessage {
			get { return _ErrorMessage; }
		}
		
		public CheckArchivesIntegrityErrorEventArgs(string FileName, string ErrorMessage)
		{
			_FileName = FileName;
			_ErrorMessage = ErrorMessage;
		}
	}
}
