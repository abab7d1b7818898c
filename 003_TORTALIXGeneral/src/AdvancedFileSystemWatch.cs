/*
 * Wraps one FileSystemWatcher for a single directory and forwards its raw Changed, Created,
 * Deleted and Renamed events to the owner two levels up (Parent.Parent) through AddToEventsQueue,
 * with the item type left Unknown. Settings are kept in a nested WatchData object, and most
 * property access locks on that object. Start is called by the collection when its owner is
 * watching, and by the Enabled setter. It resolves the path through FileTools, checks that the
 * directory exists, adds a trailing separator and turns on event raising, recording a Status and
 * ErrorMessage if it fails. Stop and the Error handler turn events off again.
 */
using System;
using System.IO;
using System.Threading;

namespace TORTALIX.General
{
	public class AdvancedFileSystemWatch
	{
		/// <summary>
		/// Collection that created this watch; its Parent is the object that receives queued events
		/// and trace messages.
		/// </summary>
		private AdvancedFileSystemWatches _Parent;
		private object _CustomData;
		private AdvancedFileSystemWatchStatus _Status;
		/// <summary>
		/// Holds the settings and the FileSystemWatcher; this instance is also the lock object for
		/// property access, so it is never replaced.
		/// </summary>
		private WatchData _WatchData = new WatchData();
		private string _ErrorMessage = string.Empty;
		
		/// <summary>
		/// Only the collection constructs watches; the watcher's Path is not set here, so no events
		/// are raised until Start assigns the path and enables raising.
		/// </summary>
		internal AdvancedFileSystemWatch(AdvancedFileSystemWatches Parent, string DirectoryPath, bool IncludeSubDirectories, string IncludeFilePatterns, string IncludeDirPatterns, string ExcludeFilePatterns, string ExcludeDirPatterns) 
		{
			_Parent = Parent;

			lock (_WatchData)
			{
				_WatchData.DirectoryPath = DirectoryPath;
				_WatchData.Watcher.IncludeSubdirectories = IncludeSubDirectories;
				_WatchData.IncludeFilePatterns = IncludeFilePatterns;
				_WatchData.IncludeDirPatterns = IncludeDirPatterns;
				_WatchData.ExcludeFilePatterns = ExcludeFilePatterns;
				_WatchData.ExcludeDirPatterns = ExcludeDirPatterns;
				_WatchData.Watcher.Changed += WatchChanged;
				_WatchData.Watcher.Created += WatchCreated;
				_WatchData.Watcher.Deleted += WatchDeleted;
				_WatchData.Watcher.Renamed += WatchRenamed;
				_WatchData.Watcher.Error += WatchError;
			}
		}

		public AdvancedFileSystemWatches Parent { get { return _Parent; } }

		internal FileSystemWatcher Watcher
		{
			get
			{
				lock (_WatchData)
				{
					return _WatchData.Watcher;
				}
			}
		}
		
		/// <summary>
		/// Every raw event is forwarded as is; none of the pattern or include settings are
		/// consulted in these handlers.
		/// </summary>
		private void WatchChanged(object sender, FileSystemEventArgs e)
			{
			Parent.Parent.AddToEventsQueue(this, WatcherChangeTypes.Changed, e.FullPath, string.Empty, AdvancedFileSystemWatcherItemType.Unknown);
		}
		
		private void WatchCreated(object sender, FileSystemEventArgs e)
			{
			Parent.Parent.AddToEventsQueue(this, WatcherChangeTypes.Created, e.FullPath, string.Empty, AdvancedFileSystemWatcherItemType.Unknown);
		}
		
		private void WatchDeleted(object sender, FileSystemEventArgs e)
			{
			Parent.Parent.AddToEventsQueue(this, WatcherChangeTypes.Deleted, e.FullPath, string.Empty, AdvancedFileSystemWatcherItemType.Unknown);
		}
		
		/// <summary>
		/// Renamed is the only handler that passes an old path, as the fourth argument.
		/// </summary>
		private void WatchRenamed(object sender, RenamedEventArgs e)
			{
			Parent.Parent.AddToEventsQueue(this, WatcherChangeTypes.Renamed, e.FullPath, e.OldFullPath, AdvancedFileSystemWatcherItemType.Unknown);
		}
		
		/// <summary>
		/// Stop clears ErrorMessage, so the message is stored again after it. After a one-second
		/// pause the status becomes PathDoesNotExist if the directory is gone, otherwise Error.
		/// Stop only acts when the status is Watching.
		/// </summary>
		private void WatchError(object sender, ErrorEventArgs e)
		{
			_ErrorMessage = e.GetException().Message;
			Parent.Parent.WriteTraceLog(null, "Path being watched gets error \"" + _ErrorMessage + "\": " + WatchingPath);
			Stop();
			_ErrorMessage = e.GetException().Message;
			Thread.Sleep(1000);
			if (!FileTools.DirectoryExists(WatchingPath))
			{
				_Status = AdvancedFileSystemWatchStatus.PathDoesNotExist;
			}
			else
			{
				_Status = AdvancedFileSystemWatchStatus.Error;
			}
		}

		public string DirectoryPath
		{
			get
			{
				lock (_WatchData)
				{
					return _WatchData.DirectoryPath;
				}
			}
		}

		/// <summary>
		/// Returns the path actually given to the watcher by Start. It can differ from
		/// DirectoryPath after FileTools substitution and the added trailing separator, and it is
		/// empty before the first successful Start.
		/// </summary>
		public string WatchingPath
		{
			get
			{
				lock (_WatchData)
				{
					return _WatchData.Watcher.Path;
				}
			}
		}

		/// <summary>
		/// Reads and writes the watcher directly through the Watcher property, which holds the lock
		/// only while fetching the reference.
		/// </summary>
		public bool WatchSubDirectories { get { return Watcher.IncludeSubdirectories; } set { Watcher.IncludeSubdirectories = value; } }
		public bool IncludeFiles { get { lock (_WatchData) { return _WatchData.IncludeFiles; } } set { lock (_WatchData) { _WatchData.IncludeFiles = value; } } }
		public bool IncludeDirs { get { lock (_WatchData) { return _WatchData.IncludeDirs; } } set { lock (_WatchData) { _WatchData.IncludeDirs = value; } } }
		public bool DirCreationRaisesEventsForContents { get { lock (_WatchData) { return _WatchData.DirCreationRaisesEventsForContents; } } set { lock (_WatchData) { _WatchData.DirCreationRaisesEventsForContents = value; } } }

		public string IncludeFilePatterns
		{
			get
			{
				lock (_WatchData)
				{
					return _WatchData.IncludeFilePatterns;
				}
			}
			set
			{
				lock (_WatchData)
				{
					_WatchData.IncludeFilePatterns = value;
				}
			}
		}

		public string ExcludeFilePatterns

		{
			get
			{
				lock (_WatchData)
				{
					return _WatchData.ExcludeFilePatterns;
				}
			}
			set
			{
				lock (_WatchData)
				{
					_WatchData.ExcludeFilePatterns = value;
				}
			}
		}

		public string IncludeDirPatterns

		{
			get
			{
				lock (_WatchData)
				{
					return _WatchData.IncludeDirPatterns;
				}
			}
			set
			{
				lock (_WatchData)
				{
					_WatchData.IncludeDirPatterns = value;
				}
			}
		}


		public string ExcludeDirPatterns

		{
			get
			{
				lock (_WatchData)
				{
					return _WatchData.ExcludeDirPatterns;
				}
			}
			set
			{
				lock (_WatchData)
				{
					_WatchData.ExcludeDirPatterns = value;
				}
			}
		}


		public object CustomData { get { return _CustomData; } set { _CustomData = value; } }


		public void Remove()
		{
			_Parent.Remove(this);
		}

		/// <summary>
		/// Called by the collection's Remove after Stop, so a removed watch reports Removed rather
		/// than NotWatching.
		/// </summary>
		internal void SetRemovedStatus()
		{
			_Status = AdvancedFileSystemWatchStatus.Removed;
		}
		
		/// <summary>
		/// Setting true starts the watch only while the owner is watching; setting false calls
		/// Stop, which does nothing unless the status is Watching.
		/// </summary>
		public bool Enabled
		{
			get
			{
				lock (_WatchData)
				{
					return _WatchData.Enabled;
				}
			}
			set
			{
				lock (_WatchData)
				{
					_WatchData.Enabled = value;
				}
				if (value)
				{
					if (Parent.Parent.Watching)
					{
						Start();
					}
				}
				else
				{
					Stop();
				}
			}
		}



		public AdvancedFileSystemWatchStatus Status { get { return _Status; } }
		public string ErrorMessage { get { return _ErrorMessage; } }

		/// <summary>
		/// Returns false without changing Status when the owner is not watching or the watch is
		/// disabled. Retrying suppresses the failure trace messages, but the success message is
		/// always written.
		/// </summary>
		internal bool Start(bool Retrying = false)
		{
			if (!Parent.Parent.Watching)
			{
				return false;
			}

			if (!Enabled)
			{
				return false;
			}

			string VolumeName;
			string NewDirectoryPath = FileTools.SubstitueVolumeName(DirectoryPath, out VolumeName); 
			// A substituted path starting with '?' gets the same PathDoesNotExist status as a
			// missing directory.
			if (NewDirectoryPath.StartsWith("?"))
			{
				_Status = AdvancedFileSystemWatchStatus.PathDoesNotExist;
				if(!Retrying)
				{
					Parent.Parent.WriteTraceLog(null, "Path to watch does not exist: " + DirectoryPath);
				}
				return false;
			}

			if (!FileTools.DirectoryExists(NewDirectoryPath))
			{
				_Status = AdvancedFileSystemWatchStatus.PathDoesNotExist;
				if(!Retrying)
				{
					Parent.Parent.WriteTraceLog(null, "Path to watch does not exist: " + NewDirectoryPath);
				}
				return false;
			}
			
			_ErrorMessage = string.Empty;
			try
			{
				// For example, C:\Data becomes C:\Data\ before it is assigned; a path that already
				// ends in the separator is left as is.
				if(!NewDirectoryPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
				{
					NewDirectoryPath += Path.DirectorySeparatorChar.ToString();
				}
				Watcher.Path = NewDirectoryPath;
				Watcher.EnableRaisingEvents = true;
			}
			catch (Exception ex)
			{
				// On failure, event raising is switched back off so a failed start does not leave
				// events enabled while the status reads Error.
				if(!Retrying)
				{
					Parent.Parent.WriteTraceLog(null, "Path to watch gets error \"" + ex.Message + "\": " + NewDirectoryPath);
				}
				_ErrorMessage = ex.Message;
				_Status = AdvancedFileSystemWatchStatus.Error;
				Watcher.EnableRaisingEvents = false;
				return false;
			}

			Parent.Parent.WriteTraceLog(null, "Started watching: " + NewDirectoryPath);
			_Status = AdvancedFileSystemWatchStatus.Watching;            
			return true;
		}
		
		/// <summary>
		/// Guarded by Status, so calling this on a watch that is stopped, in error or removed has
		/// no effect and logs nothing.
		/// </summary>
		internal void Stop()
		{
			if (Status != AdvancedFileSystemWatchStatus.Watching)
			{
				return;
			}                        
			Watcher.EnableRaisingEvents = false;
			_Status = AdvancedFileSystemWatchStatus.NotWatching;
			_ErrorMessage = string.Empty;
			Parent.Parent.WriteTraceLog(null, "Stopped watching: " + Watcher.Path);
		}
		
		/// <summary>
		/// Plain field container; the outer class locks on the instance whenever it touches these
		/// fields. New watches default to including files and directories, raising events for
		/// contents when a directory is created, and being enabled.
		/// </summary>
		public class WatchData
		{
#pragma warning disable IDE1006
			public string DirectoryPath;
			public string IncludeFilePatterns;
			public string ExcludeFilePatterns;
			public string IncludeDirPatterns;
			public string ExcludeDirPatterns;
			public FileSystemWatcher Watcher = new FileSystemWatcher();
			public bool IncludeFiles = true;
			public bool IncludeDirs  = true;
			public bool DirCreationRaisesEventsForContents = true;
			public bool Enabled = true;
#pragma warning restore IDE1006
		}
	}
}
