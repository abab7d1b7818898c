using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Threading;
using System.Collections;

namespace TORTALIX.General
{
    /// <summary>
    /// A single file system watcher for one or more file system watches
    /// </summary>
    public class AdvancedFileSystemWatcher 
    
    {
        /// <summary>
        /// Invoked to allow the calling application to determine how long to allow a file to be in use before it has to be given up as having problems. Only invoked for file operations
        /// </summary>
        /// <param name="Sender">Object raising the event - the AdvancedFileSystemWatcher object</param>
        /// <param name="e">Event data</param>
        public delegate void SetCheckIntervalEventHandler(object Sender, SetCheckIntervalEventArgs e);
        /// <summary>
        /// Invoked when a detected file or other event is rejected. This allows the client code to log the events
        /// </summary>
        /// <param name="Sender">Object raising the event - the AdvancedFileSystemWatcher object</param>
        /// <param name="e">Event data</param>
        public delegate void FileRejectedEventHandler(object Sender, FileRejectedEventArgs e);
        /// <summary>
        /// Invoked when an item is added to, removed from or updated in the change log. This allows the calling application to maintain a log with more complex features
        /// </summary>
        /// <param name="Sender">Object raising the event - the AdvancedFileSystemWatcher object</param>
        /// <param name="e">Event data</param>
        public delegate void ChangeLogUpdatedEventHandler(object Sender, ChangeLogUpdatedEventArgs e);
        /// <summary>
        /// Invoked to allow the calling application to determine if the item should be allowed to be added to the change log or rejected. The IncludeDirPatterns, ExcludeDirPatterns, IncludeFilePatterns and ExcludeFilePatterns properties default to *.* - no limiter. But, some client code that processes particular file types may similarly want to just exclude or include some files, or filter on certain file name patterns
        /// </summary>
        /// <param name="Sender">Object raising the event - the AdvancedFileSystemWatcher object</param>
        /// <param name="e">Event data</param>
        public delegate void ValidateChangeItemEventHandler(object Sender, ValidateChangeItemEventArgs e);
        /// <summary>
        /// Invoked when change items are required to be actioned
        /// </summary>
        /// <param name="Sender">Object raising the event - the AdvancedFileSystemWatcher object</param>
        /// <param name="e">Event data</param>
        public delegate void ChangeActionEventHandler(object Sender, ChangeActionEventArgs e);
        /// <summary>
        /// Invoked when items are in the log and the log has been edited to allow the end user to edit items that they put in themselves
        /// </summary>
        /// <param name="Sender">Object raising the event - the AdvancedFileSystemWatcher object</param>
        /// <param name="e">Event data</param>
        public delegate void ChangeLogEditItemEventHandler(object Sender, ChangeLogEditItemEventArgs e);
        /// <summary>
        /// Invoked when a trace log update is required. If you want logging, you should enable trace logging and handle this event. The trace log is very verbose but helpful when trying to track down how the AdvancedFileSystemWatcher object picks up events
        /// </summary>
        /// <param name="Sender">Object raising the event - the AdvancedFileSystemWatcher object</param>
        /// <param name="e">Event data</param>
        public delegate void TraceLogEventHandler(object Sender, TraceLogEventArgs e);


        
        /// <summary>
        /// Each watch is constructed with a reference back to this watcher.
        /// </summary>
        private AdvancedFileSystemWatches _Watches;
        /// <summary>
        /// Shared between the watch threads that enqueue events and the background loop; every
        /// access is made under a lock on this instance.
        /// </summary>
        public class WatcherData
        {
            public bool Watching;
            /// <summary>
            /// Raw events from the watches wait here until the background loop validates them one
            /// per dequeue.
            /// </summary>
            public Queue<AdvancedFileSystemWatcherChangeItem> Events = new Queue<AdvancedFileSystemWatcherChangeItem>();
            public WatcherChangeTypes DetectChangeTypes = WatcherChangeTypes.All;
            public List<string> IgnoreFileNames = new List<string>();
        }
        private WatcherData _WatcherData = new WatcherData();
        private Thread _WatcherThread;
        /// <summary>
        /// A watch whose path is missing is retried at most once per this many seconds, while a
        /// watch in error is retried on every loop pass.
        /// </summary>
        private const int PathFoundCheckSeconds = 30;
        private DateTime _NextPathFoundCheck;
        /// <summary>
        /// Per-pass record of a path seen in the change log, used to hold back items whose parent
        /// folder is still pending.
        /// </summary>
        private class CheckedItem
        {
            public string FileName;
            public bool OnLog;
            public override string ToString()
            {
                return this.FileName;
            }
        }
        private class CheckedTree : Tree<CheckedItem>
        {
            protected override Tree<CheckedItem> CreateNewChild(CheckedItem Value)
            {
                return new CheckedTree(Value);
            }

            protected override CheckedItem ValueFromString(string Text)
            {
                return new CheckedItem() { FileName = Text };
            }

            public CheckedTree()
            {
            }

            public CheckedTree(CheckedItem Item) : base(Item)
            {
            }

        }
        private CheckedTree _CheckedItems;

        /// <summary>
        /// Guarded by locking this instance, which also serialises the change log against caller
        /// calls from other threads.
        /// </summary>
        public class ChangeData
        {
            public bool IgnoreDuplicateEvents = true;
            public bool SeparateChangeTypes = true;
            public bool DependantsInOrder = true;
            public List<AdvancedFileSystemWatcherChangeItem> Log = new List<AdvancedFileSystemWatcherChangeItem>();
        }
        private ChangeData _ChangeData = new ChangeData();

        private bool _TraceLogEnabled;
        private bool _TraceLogToFileEnabled;
        private string _TraceLogFileName;

        /// <summary>
        /// Constructor
        /// </summary>
        public AdvancedFileSystemWatcher()
        {
            this._Watches = new AdvancedFileSystemWatches(this);
        }

        /// <summary>
        /// Gets the list of watches for this class
        /// </summary>
        public AdvancedFileSystemWatches Watches { get { return this._Watches; } }

        /// <summary>
        /// Gets if this watcher is active
        /// </summary>
        public bool Watching
        {
            get
            {
                lock (this._WatcherData)
                {
                    return this._WatcherData.Watching;
                }
            }
        }

        /// <summary>
        /// Gets or sets if the change log for this watcher will discard events that are duplicate
        /// </summary>
        public bool IgnoreDuplicateEvents
        {
            get
            {
                lock (this._ChangeData)
                {
                    return this._ChangeData.IgnoreDuplicateEvents;
                }
            }
            set
            {
                lock (this._ChangeData)
                {
                    this._ChangeData.IgnoreDuplicateEvents = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets if the change log for this watcher should separate created, deleted, changed and renamed items that are otherwise the same
        /// </summary>
        public bool SeparateChangeTypes
        {
            get
            {
                lock (this._ChangeData)
                {
                    return this._ChangeData.SeparateChangeTypes;
                }
            }
            set
            {
                lock (this._ChangeData)
                {
                    this._ChangeData.SeparateChangeTypes = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets if the change log for this watcher should ensure that dependent renames for example are processed after their parent folders
        /// </summary>
        public bool DependantsInOrder
        {
            get
            {
                lock (this._ChangeData)
                {
                    return this._ChangeData.DependantsInOrder;
                }
            }
            set
            {
                lock (this._ChangeData)
                {
                    this._ChangeData.DependantsInOrder = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets which file system change types to detect. Allows the detection of any combination of created, deleted, changed, renamed or all, decided by .NET
        /// </summary>
        public WatcherChangeTypes DetectChangeTypes
        {
            get
            {
                lock (this._WatcherData)
                {
                    return _WatcherData.DetectChangeTypes;
                }
            }
            set
            {
                lock (this._WatcherData)
                {
                    _WatcherData.DetectChangeTypes = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets if created files and folders should be detected
        /// </summary>
        public bool DetectFileCreation
        {
            // WatcherChangeTypes is a flags enum, so each Detect property reads or sets one bit of
            // DetectChangeTypes.
            get { return (this.DetectChangeTypes & WatcherChangeTypes.Created) > 0; }
            set
            {
                if(value)
                {
                    this.DetectChangeTypes = this.DetectChangeTypes | WatcherChangeTypes.Created;
                }
                else
                {
                    this.DetectChangeTypes = this.DetectChangeTypes & (~WatcherChangeTypes.Created);
                }
            }
        }
        /// <summary>
        /// Gets or sets if changes to files should be detected. Should expect only files
        /// </summary>
        public bool DetectFileChanges
        {
            get { return (this.DetectChangeTypes & WatcherChangeTypes.Changed) > 0; }
            set
            {
                if (value)
                {
                    this.DetectChangeTypes = this.DetectChangeTypes | WatcherChangeTypes.Changed;
                }
                else
                {
                    this.DetectChangeTypes = this.DetectChangeTypes & (~WatcherChangeTypes.Changed);
                }
            }
        }
        /// <summary>
        /// Gets or sets if renames of files and folders should be detected. Tends to be reported alongside other change types like when moving a folder
        /// </summary>
        public bool DetectFileRenames
        {
            get { return (this.DetectChangeTypes & WatcherChangeTypes.Renamed) > 0; }
            set
            {
                if (value)
                {
                    this.DetectChangeTypes = this.DetectChangeTypes | WatcherChangeTypes.Renamed;
                }
                else
                {
                    this.DetectChangeTypes = this.DetectChangeTypes & (~WatcherChangeTypes.Renamed);
                }
            }
        }
        /// <summary>
        /// Gets or sets if deletions of files and folders should be detected
        /// </summary>
        public bool DetectFileDeletions
        {
            get { return (this.DetectChangeTypes & WatcherChangeTypes.Deleted) > 0; }
            set
            {
                if (value)
                {
                    this.DetectChangeTypes = this.DetectChangeTypes | WatcherChangeTypes.Deleted;
                }
                else
                {
                    this.DetectChangeTypes = this.DetectChangeTypes & (~WatcherChangeTypes.Deleted);
                }
            }
        }

        /// <summary>
        /// Supply the full path and filename of files that should not be detected. Useful if the policy database is within the watch paths. (Although the recommendation is to keep that separate than the things under your policies)
        /// </summary>
        /// <param name="FileName">File to exclude</param>
        public void AddIgnoreFileName(string FileName)
        {
            lock (this._WatcherData)
            {
                // Matching is an exact, case-sensitive string comparison against the full path,
                // after trimming, slash normalisation and short-name expansion, and duplicates can
                // be added.
                this._WatcherData.IgnoreFileNames.Add(FileName);
            }
        }
        /// <summary>
        /// Removes files that were previously specified as ignored
        /// </summary>
        /// <param name="FileName">File to refer again</param>
        public void RemoveIgnoreFileName(string FileName)
        {
            lock (this._WatcherData)
            {
                this._WatcherData.IgnoreFileNames.Remove(FileName);
            }
        }
        /// <summary>
        /// Clears the list of ignored files
        /// </summary>
        public void ClearIgnoreFileNames()
        {
            lock (this._WatcherData)
            {
                this._WatcherData.IgnoreFileNames.Clear();
            }
        }

        /// <summary>
        /// Starts watching activity
        /// </summary>
        public void StartWatching()
        {
            // A second call while already watching does nothing.
            if (this.Watching)
            {
                return;
            }
            if (this.Watches.Count == 0)
            {
                throw new Exception("Cannot start watching because there are no watches defined");
            };
            lock (this._WatcherData)
            {
                // The flag is set before the watches start so that events raised at once are not
                // dropped by ProcessQueuedWatchEvents.
                this._WatcherData.Watching = true;
            }
            this.WriteTraceLog(null, "Started watching");
            foreach (AdvancedFileSystemWatch Watch in this.Watches)
            {
                Watch.Start(false);
            }
            this._WatcherThread = new Thread(BackgroundMainLoop);
            this._WatcherThread.Name = "AdvancedFileSystemWatcher event queue processor thread";
            this._WatcherThread.IsBackground = true;
            this._WatcherThread.Start();
        }

        /// <summary>
        /// Stops watching activity
        /// </summary>
        /// <param name="FinalTryAtActioningChanges">Supply true if you want to force change actions anyway. If false, the queued changes would remain in the queue and there payload would be subsequently lost</param>
        public void StopWatching(bool FinalTryAtActioningChanges = false)
        {
            if (!this.Watching)
            {
                return;
            }
            lock (this._WatcherData)
            {
                // Clearing the flag first lets the background loop leave at its next check; Join
                // then blocks for up to about one second of sleep plus any handler currently
                // running.
                this._WatcherData.Watching = false;
            }
            foreach (AdvancedFileSystemWatch Watch in this.Watches)
            {
                Watch.Stop();
            }
            this._WatcherThread.Join();
            this._WatcherThread = null;
            if (FinalTryAtActioningChanges)
            {
                // This runs after the thread has ended, so it cannot overlap with the loop's own
                // ActionChanges; items still in the raw event queue are not validated.
                this.ActionChanges(true);
            }
            this.WriteTraceLog(null, "Stopped watching");
        }

        private void BackgroundMainLoop()
        {
            // Delays the first missing-path retry until one full interval after start.
            this._NextPathFoundCheck = DateTime.Now.AddSeconds(AdvancedFileSystemWatcher.PathFoundCheckSeconds);
            try
            {
                do
                {
                    // The loop polls once per second, so events and due items are handled with up
                    // to a second's latency.
                    Thread.Sleep(1000);
                    this.ProcessQueuedWatchEvents();
                    this.CheckNotifyChanges();
                    // Watching is checked between steps so StopWatching does not wait for a full
                    // pass.
                    if (!this.Watching)
                    {
                        return;
                    }
                    this.ActionChanges(false);
                    if (!this.Watching)
                    {
                        return;
                    }
                    this.CheckFailedWatches();
                }   while (this.Watching);
            }
            catch (Exception e)
            {
                Logging.WriteException(e);
                // Rethrowing on a background thread ends the process; the exception is logged
                // first so the cause survives.
                throw;
            }

        }

        private void CheckFailedWatches()
        {
            bool IntervalIsUp = DateTime.Now > this._NextPathFoundCheck;
            foreach (AdvancedFileSystemWatch Watch in this.Watches)
            {
                switch (Watch.Status)
                {
                    case AdvancedFileSystemWatchStatus.PathDoesNotExist:
                        if (IntervalIsUp)
                        {
                            Watch.Start(true);
                        }
                        break;
                    case AdvancedFileSystemWatchStatus.Error:
                        Watch.Start(true);
                        break;
                }
            }
            if (IntervalIsUp)
            {
                this._NextPathFoundCheck = DateTime.Now.AddSeconds(AdvancedFileSystemWatcher.PathFoundCheckSeconds);
            }
        }

		protected internal void AddToEventsQueue(AdvancedFileSystemWatch Watch, WatcherChangeTypes ChangeType, string FileName, string OldFileName, AdvancedFileSystemWatcherItemType ItemType = AdvancedFileSystemWatcherItemType.Unknown)
		{
			lock (this._WatcherData)
			{
				// The check interval is fixed here, when the event is enqueued, by asking the
				// caller through SetCheckInterval.
				this._WatcherData.Events.Enqueue(new AdvancedFileSystemWatcherChangeItem(Watch, ChangeType, FileName, OldFileName, ItemType, this.GetCheckInterval(FileName)));
			}
		}

		private int GetCheckInterval(string FileName)
		{
			SetCheckIntervalEventArgs e = new SetCheckIntervalEventArgs(FileName);
			this.OnSetCheckInterval(e);
			// Without a handler this is whatever default SetCheckIntervalEventArgs assigns.
			return e.CheckInterval;
		}

		protected virtual void OnSetCheckInterval(SetCheckIntervalEventArgs e)
		{
			if (this.SetCheckInterval != null)
			{
				this.SetCheckInterval(this, e);
			}
		}

		public event SetCheckIntervalEventHandler SetCheckInterval;

		private void ProcessQueuedWatchEvents()
		{
			// Each item is taken under the lock and processed outside it, so the watches can keep
			// enqueuing while validation touches the disk.
			while (true)
			{
				AdvancedFileSystemWatcherChangeItem EventItem;
				lock (this._WatcherData)
				{
					if (!this._WatcherData.Watching)
					{
						break;
					}
					if (this._WatcherData.Events.Count == 0)
					{
						break;
					}
					EventItem = this._WatcherData.Events.Dequeue();
				}
				// EventItem.ItemType is unknown if was a rename or delete

				bool WasKnownTypeBefore = EventItem.ItemType != AdvancedFileSystemWatcherItemType.Unknown;
				bool Exists;
				if (this.ValidateWatchEventItem(EventItem, out Exists))
                {
					this.AddToChangeLog(EventItem);
				}
                else
                {
                    // FileRejected fires only when the item exists and its kind is included, so
                    // vanished items and unwanted kinds raise nothing.
                    if (Exists)
                    {
                        this.OnFileRejected(new FileRejectedEventArgs(EventItem));
                    }
                }
				// Validation fills ItemType in from the disk; a created item first seen as a
				// folder has its current contents enqueued, because some watches report no events
				// for contents that were already present.
				if (!WasKnownTypeBefore)
				{
					// must have found out dir or file type probably because notes change to file after folder creation. So check contents now if we should and see what the current type is
					if (EventItem.Watch.DirCreationRaisesEventsForContents)
					{
						if (EventItem.ItemType == AdvancedFileSystemWatcherItemType.Dir)
						{
							if (EventItem.ChangeType == WatcherChangeTypes.Created)
							{
								try
								{
									this.AddDirToEventsQueue(EventItem, EventItem.FileName);
								}
								catch(Exception e)
								{
									this.WriteTraceLog(EventItem, "*** Error adding dir to events queue: " + e.Message + "***");
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Processes the event and raises validation event. Once it's validated, it is added to the change log
		/// </summary>
		/// <param name="EventItem">Item to be validated</param>
        /// <param name="Exists">True if a file or folder for this item was actually found on the drive</param>
		/// <returns>True if the item is to be added</returns>
		private bool ValidateWatchEventItem(AdvancedFileSystemWatcherChangeItem EventItem, out bool Exists)
		{
            // Exists stays false for every early rejection and for deletes, which suppresses
            // FileRejected for them.
            Exists = false;
			// even if it's not currently watching, the calling code should evaluate changes
			if (!EventItem.Watch.Enabled)
			{
				return false;
			}
			bool IsFile, IsDir;
			string Message;
			try
			{
				// Ignores writes to this watcher's own trace file, which would otherwise feed back
				// into a new event on every trace line.
				if (this.TraceLogToFileEnabled && (EventItem.FileName.ToUpper() == this.TraceLogFileName.ToUpper()))
				{
					return false;
				}
				// don't want to detect the safe copy files also as both created: won't work right and is inefficient
				if (EventItem.FileName.Contains(FileTools.SafeCopyGuid.ToString()))
				{
					return false;
				}
				this.WriteTraceLog(EventItem, "Received " + EventItem.ChangeType.ToString());
				if ((this.DetectChangeTypes & EventItem.ChangeType) == 0)
				{
					this.WriteTraceLog(EventItem, "Rejected: Wrong change type");
					return false;
				}
				// A colon past the drive letter position marks an alternate data stream, for
				// example "C:\a.txt:zone" with its last colon at index 8.
				if (EventItem.FileName.LastIndexOf(':') > 1)
				{
					this.WriteTraceLog(EventItem, "Rejected: File alternate stream");
					return false;
				}
				EventItem.FileName = EventItem.FileName.TrimEnd();
				// OldFileName is assumed to be non-null; queued events pass an empty string when
				// there is no old name.
				EventItem.OldFileName = EventItem.OldFileName.TrimEnd();
				EventItem.FileName = EventItem.FileName.Replace('/', Path.DirectorySeparatorChar);
				EventItem.OldFileName = EventItem.OldFileName.Replace('/', Path.DirectorySeparatorChar);

				// expand ~ path 
				if (EventItem.FileName.Contains("~"))
				{
					EventItem.FileName = FileTools.ExpandShortPath(EventItem.FileName);
				}
				if (EventItem.OldFileName.Contains("~"))
				{
					EventItem.OldFileName = FileTools.ExpandShortPath(EventItem.OldFileName);
				}
				lock (this._WatcherData)
				{
					foreach (string IgnoreFileName in this._WatcherData.IgnoreFileNames)
					{
						if (EventItem.FileName == IgnoreFileName)
						{
							this.WriteTraceLog(EventItem, "Rejected: Matches file in IgnoreFileNames list");
							Exists = false;
							return false;
						}
					}
				}
				IsFile = false;
				IsDir = false;
				switch (EventItem.ChangeType)
				{
					// Only these types check the disk; a deleted item no longer exists, so it
					// keeps IsDir false and is pattern-matched as a file.
					case WatcherChangeTypes.Created:
					case WatcherChangeTypes.Changed:
					case WatcherChangeTypes.Renamed:
						IsFile = FileTools.FileExists(EventItem.FileName);
						if (!IsFile)
						{
							IsDir = FileTools.DirectoryExists(EventItem.FileName);
						}
						if (!IsFile && !IsDir)
						{
							// created files or folders may again have gone away by the time we process the event
							this.WriteTraceLog(EventItem, "Rejected: Item does not exist");
							return false;
						}
                        bool IncludeFiles = EventItem.Watch.IncludeFiles;
                        bool IncludeDirs = EventItem.Watch.IncludeDirs;
                        // This is computed before the include checks, so an item rejected only by
                        // the include file or folder settings still counts as existing.
                        Exists = (IsFile & IncludeFiles) || (IsDir && IncludeDirs);

						if (IsFile)
						{
							EventItem.ItemType = AdvancedFileSystemWatcherItemType.File;
						}
						else
						{
							EventItem.ItemType = AdvancedFileSystemWatcherItemType.Dir;
						}
						if (IsFile)
						{
							if (!IncludeFiles)
							{
								this.WriteTraceLog(EventItem, "Rejected: Do not want files");
								return false;
							}
						}
						else
						{
							// dir
							if (!IncludeDirs)
							{
								this.WriteTraceLog(EventItem, "Rejected: Do not want folders");
								return false;
							}
						}
						break;
                    case WatcherChangeTypes.Deleted:
                        break;

                    default:
						break;
				}
				// Pattern matching happens before the caller's ValidateChangeItem, so the handler
				// only sees items the patterns allow.
				if (!AdvancedFileSystemWatcher.ItemMatchesPatterns(EventItem.FileName, IsDir, EventItem.Watch.IncludeFilePatterns, EventItem.Watch.IncludeDirPatterns, EventItem.Watch.ExcludeFilePatterns, EventItem.Watch.ExcludeDirPatterns, out Message))
				{
					this.WriteTraceLog(EventItem, "Rejected: " + Message);
					return false;
				}
				else
				{
					if (Message != null && Message.Length > 0)
					{
						this.WriteTraceLog(EventItem, Message);
					}
				}

				ValidateChangeItemEventArgs e = new ValidateChangeItemEventArgs(EventItem);
				this.OnValidateChangeItem(e);
				if (!e.Valid)
				{
					this.WriteTraceLog(EventItem, "Rejected: " + e.Message);
					return false;
				}
			}
			catch (Exception e)
			{
				// Any failure, including a null TraceLogFileName while file logging is on, just
				// rejects the item.
				this.WriteTraceLog(EventItem, "*** Error: " + e.Message + "***");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Determines if an item matches the set of include/exclude patterns
		/// </summary>
		/// <param name="FileName">Item to be validated</param>
		/// <param name="IsDir">True if item is a folder</param>
		/// <param name="IncludeFilePatterns">Patterns to include for files</param>
		/// <param name="IncludeDirPatterns">Patterns to include for folders</param>
		/// <param name="ExcludeFilePatterns">Patterns to exclude for files</param>
		/// <param name="ExcludeDirPatterns">Patterns to exclude for folders</param>
		/// <param name="Message">Message to display in trace log if rejected</param>
		/// <returns>True if item does not get rejected based on patterns given</returns>
		public static bool ItemMatchesPatterns(string FileName, bool IsDir, string IncludeFilePatterns, string IncludeDirPatterns, string ExcludeFilePatterns, string ExcludeDirPatterns, out string Message)
		{
			string Path = null;
			string LogAdd;
			StringBuilder LogBuilder = new StringBuilder();

			// For files the include file pattern is matched against the full name and the folder
			// patterns against the file's parent path.
			if (!IsDir)
			{
				Path = FileTools.GetFilePath(FileName);

				// first trawl the definitive includes as any of them cause this to be detectable and it ignores the other checks
				if (string.IsNullOrEmpty(IncludeFilePatterns))
				{
					// go for folder check
					LogBuilder.Append("Matched because no file include patterns");
				}
				else if (IncludeFilePatterns != "*.*")
				{
					if(FileTools.PathPatternsMatch(IncludeFilePatterns, FileName, ';', false, false, out LogAdd))
					{
						// no point adding check if already included
						// go for folder check
						LogBuilder.Append("Matched file include pattern: " + LogAdd);
					}
					else
					{
						// don't point checking folder or excludes
						Message = "Does not match file include patterns";
						return false;
					}
				}
				// A file must pass both the file include and the folder include; any exclude match
				// still rejects it afterwards.
				if (!string.IsNullOrEmpty(IncludeDirPatterns))
				{
					if (FileTools.PathPatternsMatch(IncludeDirPatterns, Path, ';', true, false, out LogAdd))
					{
						// no point adding check if already included
						if (LogBuilder.Length > 0)
						{
							LogBuilder.Append(". ");
						}
						LogBuilder.Append("Matched folder include pattern: " + LogAdd);
					}
					else
					{
						if (LogBuilder.Length > 0)
						{
							LogBuilder.Append(". ");
						}
						LogBuilder.Append("Does not match folder include patterns");
						Message = LogBuilder.ToString();
						return false;
					}
				}

			}
			else
			{
				// Folders are matched against their own full path with the folder patterns only.
				if (string.IsNullOrEmpty(IncludeDirPatterns))
				{
					LogBuilder.Append("Matched because no folder include patterns");
					// go for excludes
				}
				else
				{
					if(FileTools.PathPatternsMatch(IncludeDirPatterns, FileName, ';', false, false, out LogAdd))
					{
						// no point adding check if already included
						// go for excludes
						LogBuilder.Append("Matched folder include pattern: " + LogAdd);
					}
					else
					{
						// don't point checking folder or excludes
						Message = "Does not match folder include patterns";
						return false;
					}
				}
			}

			if (!IsDir)
			{
				if (!string.IsNullOrEmpty(ExcludeFilePatterns))
				{
					if (FileTools.PathPatternsMatch(ExcludeFilePatterns, FileName, ';', false, false, out LogAdd))
					{
						if (LogBuilder.Length > 0)
						{
							LogBuilder.Append(". ");
						}
						LogBuilder.Append("Matches file exclude pattern: " + LogAdd);
						Message = LogBuilder.ToString();
						return false;
					}
				}
				if (!string.IsNullOrEmpty(ExcludeDirPatterns))
				{
					if (FileTools.PathPatternsMatch(ExcludeDirPatterns, Path, ';', true, false, out LogAdd))
					{
						if (LogBuilder.Length > 0)
						{
							LogBuilder.Append(". ");
						}
						LogBuilder.Append("Matches folder exclude pattern: " + LogAdd);
						Message = LogBuilder.ToString();
						return false;
					}
				}
			}
			else
			{
				if (!string.IsNullOrEmpty(ExcludeDirPatterns))
				{
					if (FileTools.PathPatternsMatch(ExcludeDirPatterns, FileName, ';', false, false, out LogAdd))
					{
						if (LogBuilder.Length > 0)
						{
							LogBuilder.Append(". ");
						}
						LogBuilder.Append("Matches folder exclude pattern: " + LogAdd);
						Message = LogBuilder.ToString();
						return false;
					}
				}
			}
			// On success Message holds the chain of matches, which may be empty.
			Message = LogBuilder.ToString();
			return true;
		}

		// Adds the contents of a folder to the event queue, for example when a new folder is created with contents already in it
		private void AddDirToEventsQueue(AdvancedFileSystemWatcherChangeItem EventItem, string DirPath)
		{
			this.WriteTraceLog(EventItem, "Manually adding folder contents to events queue: " + DirPath);
			foreach (DirectoryListItem Item in FileTools.DirectoryGetList(DirPath))
			{
				// Recurses through the whole tree below the new folder; subfolders are always
				// walked, even when folders themselves are not included, so that their files still
				// get queued.
				string NewPath = FileTools.CombinePath(DirPath, Item.FileName);
				if (Item.Info.Directory)
				{
					if (EventItem.Watch.IncludeDirs)
					{
						this.WriteTraceLog(EventItem, "Manually adding folder to events queue: " + NewPath);
						this.AddToEventsQueue(EventItem.Watch, WatcherChangeTypes.Created, NewPath, string.Empty, AdvancedFileSystemWatcherItemType.Dir);
					}
					// this also adds files below, otherwise they wouldn't appear on the log
					this.AddDirToEventsQueue(EventItem, NewPath);
				}
				else if (EventItem.Watch.IncludeFiles)
				{
					this.WriteTraceLog(EventItem, "Manually adding file to events queue: " + NewPath);
					this.AddToEventsQueue(EventItem.Watch, WatcherChangeTypes.Created, NewPath, string.Empty, AdvancedFileSystemWatcherItemType.File);
				}
			}
		}

		protected virtual void OnValidateChangeItem(ValidateChangeItemEventArgs e)
		{
			if (this.ValidateChangeItem != null)
			{
				this.ValidateChangeItem(this, e);
			}
		}

		/// <summary>
		/// Raised to determine whether to reject or accept this event to the change log
		/// </summary>
		public event ValidateChangeItemEventHandler ValidateChangeItem;

		public void ClearChangeLog()
		{
			lock (this._ChangeData)
			{
				this._ChangeData.Log.Clear();
			}
		}

        /// <summary>
        /// Adds a file to the change log manually, buy supplying a date value for when it was detected. Useful when the code user wants to manually action a file later
        /// </summary>
        /// <param name="FileName">File to add</param>
        /// <param name="Detected">Date item was detected</param>
        public void AddFileToChangeLog(string FileName, DateTime Detected)
        {
            lock (this._ChangeData)
            {
                // Manual items carry a null watch; ProcessQueuedWatchEvents never sees them, so
                // ValidateWatchEventItem does not dereference that null.
                this.AddToChangeLog(new AdvancedFileSystemWatcherChangeItem(null, WatcherChangeTypes.Changed, FileName, string.Empty, Detected, GetCheckInterval(FileName)));
            }
        }
        /// <summary>
        /// Adds a file to the change log manually. Useful when user wants to manually action a file later. Will fail if the file is already in the change log
        /// </summary>
        /// <param name="FileName">File to add to the log</param>
		public void AddFileToChangeLog(string FileName)
		{
			lock (this._ChangeData)
			{
				this.AddToChangeLog(new AdvancedFileSystemWatcherChangeItem(null, WatcherChangeTypes.Changed, FileName, string.Empty, AdvancedFileSystemWatcherItemType.Unknown, GetCheckInterval(FileName)));
			}
		}
        /// <summary>
        /// Performs multiple adds of files to the change log - see AddFileToChangeLog
        /// </summary>
        /// <param name="FileNames">list of filenames to add</param>
        public void AddFilesToChangeLog(string[] FileNames)
		{
			foreach (string FileName in FileNames)
			{
				this.AddFileToChangeLog(FileName);
			}
		}

		/// <summary>
		/// Removes the file at the given position
		/// </summary>
		/// <param name="LogIndex">Item to remove</param>
		/// <param name="Reason">Reason item is removed for trace log</param>
        public void RemoveFileFromChangeLog(int LogIndex, string Reason)
		{
			if (LogIndex < 0)
			{
				throw new Exception("Invalid log index");
			}
			AdvancedFileSystemWatcherChangeItem NewEventItem;
			lock (this._ChangeData)
			{
				// An index past the end returns quietly, unlike UpdateChangeLogItem, which throws.
				if (this._ChangeData.Log.Count <= LogIndex)
				{
					return;
				}
				NewEventItem = this._ChangeData.Log[LogIndex];
				this._ChangeData.Log.RemoveAt(LogIndex);
			}
			this.WriteTraceLog(NewEventItem, "Removed from change log: " + Reason);
			// ChangeLogUpdated is raised outside the lock with the index the item had before
			// removal.
			this.OnChangeLogUpdated(new ChangeLogUpdatedEventArgs(ChangeLogUpdateType.Removed, NewEventItem, LogIndex));
		}

		private void AddToChangeLog(AdvancedFileSystemWatcherChangeItem ChangeItem)
		{
			lock (this._ChangeData)
			{
				// this may be a change to a file currently in the change log. If so, update the detected timestamp of the existing entry. If existing entry is a file, should probably update the ItemType too, otherwise stays as a folder rename which is meaningless
				if (this._ChangeData.Log.Count > 0)
				{
					if (this.IgnoreDuplicateEvents)
					{
						int i = 0;
						foreach (AdvancedFileSystemWatcherChangeItem LogItem in this._ChangeData.Log)
						{
							// With IgnoreDuplicateEvents the first matching entry anywhere is
							// refreshed in place and keeps its position; otherwise only the last
							// entry is merged, so A, B, A still logs three entries.
							if (LogItem.SameAs(ChangeItem, this.SeparateChangeTypes))
							{
								LogItem.InitializeDetected();
								// The entry keeps its position but takes the newest change type
								// and a reset detection time, so waiting starts again.
								LogItem.ChangeType = ChangeItem.ChangeType;
								this.WriteTraceLog(ChangeItem, "Already in change log, existing entry updated");
								this.OnChangeLogUpdated(new ChangeLogUpdatedEventArgs(ChangeLogUpdateType.Updated, LogItem, i));
								return;
							}
							i++;
						}
					}
					else
					{
						if (this._ChangeData.Log[this._ChangeData.Log.Count - 1].SameAs(ChangeItem, this.SeparateChangeTypes))
						{
							this._ChangeData.Log[this._ChangeData.Log.Count - 1].InitializeDetected();
							this._ChangeData.Log[this._ChangeData.Log.Count - 1].ChangeType = ChangeItem.ChangeType;
							this.WriteTraceLog(ChangeItem, "Already in change log, existing entry updated");
							this.OnChangeLogUpdated(new ChangeLogUpdatedEventArgs(ChangeLogUpdateType.Updated, this._ChangeData.Log[this._ChangeData.Log.Count - 1], this._ChangeData.Log.Count - 1));
							return;
						}
					}
				}
				this._ChangeData.Log.Add(ChangeItem);
				this.WriteTraceLog(ChangeItem, "Added to change log");
				this.OnChangeLogUpdated(new ChangeLogUpdatedEventArgs(ChangeLogUpdateType.Added, ChangeItem, this._ChangeData.Log.Count - 1));
			}
		}

		private void CheckNotifyChanges()
		{
			bool HasItems;
			lock (this._ChangeData)
			{
				HasItems = this._ChangeData.Log.Count > 0;
			}

			if (HasItems)
			{
				this.OnChangesDetected();
			}
		}

		protected virtual void OnChangesDetected()
		{
			if (this.ChangesDetected != null)
			{
				// The sender is null here, unlike the other events. This fires on every loop pass
				// while the log holds items, not only on the first addition.
				this.ChangesDetected(null, new EventArgs());
			}
		}

		/// <summary>
		/// Invoke if wish to be nofitied of when first items are added to the change log - use to allow waiting for first change and where it's not polling it
		/// </summary>
		public event EventHandler ChangesDetected;

		protected virtual void OnFileRejected(FileRejectedEventArgs e)
		{
			if (this.FileRejected != null)
			{
				this.FileRejected(this, e);
			}
		}

        /// <summary>
        /// Raised when a detected file or other event is rejected. Handle this to maintain your own log about rejections. The trace log is very verbose but helpful when trying to track down how the AdvancedFileSystemWatcher object picks up events
        /// </summary>
        public event FileRejectedEventHandler FileRejected;

		protected virtual void OnChangeLogUpdated(ChangeLogUpdatedEventArgs e)
		{
			if (this.ChangeLogUpdated != null)
			{
				this.ChangeLogUpdated(this, e);
			}
		}

		/// <summary>
		/// Useful to update or maintain your own log of changes: will raise an event when items are added, updated, or removed
		/// </summary>
		public event ChangeLogUpdatedEventHandler ChangeLogUpdated;

		/// <summary>
		/// Extracts the next change item in the change log
		/// </summary>
		/// <returns>Change item</returns>
		public AdvancedFileSystemWatcherChangeItem ExtractNextChange()
		{
			AdvancedFileSystemWatcherChangeItem ReturnItem = null;
			lock (this._ChangeData)
			{
				if (this._ChangeData.Log.Count > 0)
				{
					ReturnItem = this._ChangeData.Log[0];
					// RemoveAt(0) shifts every following entry, so indexes the caller got from
					// earlier ChangeLogUpdated events move down by one.
					this._ChangeData.Log.RemoveAt(0);
				}
			}
			if (ReturnItem != null)
			{
				this.WriteTraceLog(ReturnItem, "Extracted from change log");
				this.OnChangeLogUpdated(new ChangeLogUpdatedEventArgs(ChangeLogUpdateType.Removed, ReturnItem, 0));
			}
			return ReturnItem;
		}

		/// <summary>
		/// Allows the time-to-live of a change log item to be updated manually.
		/// </summary>
		/// <param name="LogIndex">0-based position of item in change log</param>
		public void UpdateChangeLogItem(int LogIndex)
		{
			if (LogIndex < 0)
			{
				throw new Exception("Invalid log index");
			}
			lock (this._ChangeData)
			{
				if (this._ChangeData.Log.Count <= LogIndex)
				{
					throw new Exception("Log index too high");
				}
				AdvancedFileSystemWatcherChangeItem ChangeItem = this._ChangeData.Log[LogIndex];
				// Both events fire inside the lock, so a handler that calls into the change log
				// from another thread and waits on it would deadlock.
				this.OnChangeLogEditItem(new ChangeLogEditItemEventArgs(ChangeItem, LogIndex));
				this.OnChangeLogUpdated(new ChangeLogUpdatedEventArgs(ChangeLogUpdateType.Updated, ChangeItem, LogIndex));
			}
		}

		protected virtual void OnChangeLogEditItem(ChangeLogEditItemEventArgs e)
		{
			if (this.ChangeLogEditItem != null)
			{
				this.ChangeLogEditItem(this, e);
			}
		}

		/// <summary>
		/// Raised when a log item is edited to allow the user to edit attributes for that file, such as the saving application name, when the file is next valid for submission or moving
		/// </summary>
		public event ChangeLogEditItemEventHandler ChangeLogEditItem;

		private void ActionChanges(bool DoThemAllNow)
		{
			// The tree is rebuilt on every pass, so OnLog reflects only entries visited so far in
			// this pass, in log order.
			_CheckedItems = new CheckedTree(new CheckedItem() { FileName = "root" });
			CheckedTree CheckedItem = null;
			CheckedTree OldCheckedItem = null;
			lock (this._ChangeData)
			{
				int i = 0;
				while (i < this._ChangeData.Log.Count)
				{
					AdvancedFileSystemWatcherChangeItem LogItem = this._ChangeData.Log[i];
					bool DependantInWrongOrder = false;
					if (this.DependantsInOrder)
					{
						// An entry is held back while any ancestor path appears earlier in the
						// log, so for example "D\x" waits behind a pending "D"; its own path is
						// marked too, holding back its descendants.
						DependantInWrongOrder = CheckParentOnLog(LogItem.FileName, out CheckedItem);
						if (LogItem.ChangeType == WatcherChangeTypes.Renamed && !string.IsNullOrEmpty(LogItem.OldFileName))
						{
							DependantInWrongOrder |= CheckParentOnLog(LogItem.OldFileName, out OldCheckedItem);
						}
						else
						{
							OldCheckedItem = null;
						}
					}
					if (!DependantInWrongOrder)
					{
						// DoThemAllNow ignores NextCheck but still keeps the parent-first order.
						if (DoThemAllNow || (DateTime.Now >= LogItem.NextCheck))
						{
							ChangeActionEventArgs e = new ChangeActionEventArgs(LogItem);
							// ChangeAction handlers run while the change log lock is held, so they
							// must not wait on another thread that uses the change log.
							this.OnChangeAction(e);
							if (e.RemoveItem)
							{
								// i is not advanced after a removal because the next entry shifts
								// into position i.
								this._ChangeData.Log.RemoveAt(i);
								if (CheckedItem != null)
								{
									// Unmarking lets later children of the removed path be
									// actioned in this same pass.
									CheckedItem.Value.OnLog = false;
								}
								if (OldCheckedItem != null)
								{
									OldCheckedItem.Value.OnLog = false;
								}
								this.WriteTraceLog(LogItem, "Removed from change log: " + e.Message);
								this.OnChangeLogUpdated(new ChangeLogUpdatedEventArgs(ChangeLogUpdateType.Removed, LogItem, i));
							}
							else
							{
								// A kept item is rescheduled, so it is offered again only after
								// its next interval.
								LogItem.IncrementCheckTime();
								this.WriteTraceLog(LogItem, "Kept on change log: " + e.Message);
								if (e.ItemUpdated)
								{
									this.OnChangeLogUpdated(new ChangeLogUpdatedEventArgs(ChangeLogUpdateType.Updated, LogItem, i));
								}
								i++;
							}
						}
						else
						{
							i++;
						}
					}
					else
					{
						i++;
					}
					if (!DoThemAllNow && !this.Watching)
					{
						break;
					}
				}
			}
		}

		private bool CheckParentOnLog(string FileName, out CheckedTree CheckedItem)
		{
			// ForcePath creates any missing nodes, so each path visited in the pass marks itself
			// and gains a node chain from the root.
			CheckedItem = (CheckedTree)this._CheckedItems.ForcePath(FileName, false);
			CheckedItem.Value.OnLog = true;
			// The walk starts at the parent, so an entry never blocks itself; the synthetic root
			// node is never marked.
			foreach (Tree<CheckedItem> Node in CheckedItem.Parent.NodesInPath(false))
			{
				if (((CheckedTree)Node).Value.OnLog)
				{
					return true;
				}
			}
			return false;
		}

		protected virtual void OnChangeAction(ChangeActionEventArgs e)
		{
			if (this.ChangeAction != null)
			{
				this.ChangeAction(this, e);
			}
		}

		/// <summary>
		/// Called to process a change event, having had its timeout elapse. Raise your event to action the change item in your preferred manner. Such as waiting for locks to clear or database writes to complete, or disregarding something that should have not change
		/// </summary>
		public event ChangeActionEventHandler ChangeAction;

		/// <summary>
		/// Gets or sets trace logging is enabled. Trace logs are very verbose and include all deciding factors for whether an item is to be included in the change log or other decisions
		/// </summary>
		public bool TraceLogEnabled
		{
			get { return _TraceLogEnabled; }
			set { _TraceLogEnabled = value; }
		}

		/// <summary>
		/// Gets or sets if trace logging to file is enabled
		/// </summary>
		public bool TraceLogToFileEnabled
		{
			get { return _TraceLogToFileEnabled; }
			set { _TraceLogToFileEnabled = value; }
		}

		/// <summary>
		/// Gets or sets the filename of the file to log trace events into
		/// </summary>
		public string TraceLogFileName
		{
			get { return _TraceLogFileName; }
			set { _TraceLogFileName = value; }
		}

		internal void WriteTraceLog(AdvancedFileSystemWatcherChangeItem ChangeItem, string Message)
		{
			if (!this.TraceLogEnabled)
			{
				return;
			}
			this.OnTraceLog(new TraceLogEventArgs(ChangeItem, Message));
			// The file is opened, appended to and closed for every line, so a locked file throws
			// into the caller of WriteTraceLog.
			if (!this.TraceLogToFileEnabled)
			{
				return;
			}
			// The time uses the current culture's default format.
			string TraceText = DateTime.Now.ToString() + ":" + Message;
			if (ChangeItem != null)
			{
				TraceText = TraceText + ":" + ChangeItem.FileName;
			}
			using (StreamWriter LogFile = new StreamWriter(this.TraceLogFileName, true))
			{
				LogFile.WriteLine(TraceText);
			}
		}

		protected virtual void OnTraceLog(TraceLogEventArgs e)
		{
			if(this.TraceLog != null)
			{
				this.TraceLog(this, e);
			}
		}

		/// <summary>
		/// Raised when trace log events occur. Alternatively, enable trace log to file
		/// </summary>
		public event TraceLogEventHandler TraceLog;
	}
}
