/*
 * Records one pending file system change: the source watch, change type, path, old path for
 * renames, item type and caller data, plus timing for a back-off recheck schedule.
 * InitializeDetected stamps the detection time and schedules the first check InitialCheckInterval
 * seconds later. Each IncrementCheckTime doubles the interval, capped at 30 seconds. SameAs
 * compares two items by path, ignoring case, and optionally by change type.
 */
using System;
using System.IO;

namespace TORTALIX.General
{
	/// <summary>
	/// Summary description for AdvancedFileSystemWatcherChangeItem.
	/// </summary>
	public class AdvancedFileSystemWatcherChangeItem
	{
		private AdvancedFileSystemWatch _Watch;
		private WatcherChangeTypes _ChangeType;
		private AdvancedFileSystemWatcherItemType _ItemType;
		private string _FileName;
		private string _OldFileName = string.Empty;
		private DateTime _Detected;
		private DateTime _NextCheck;
		/// <summary>
		/// Seconds until the first check; both constructors overwrite it with their CheckInterval
		/// argument, which also defaults to 5.
		/// </summary>
		private int _InitialCheckInterval = 5;
		/// <summary>
		/// Current back-off interval in seconds, reset to InitialCheckInterval by
		/// InitializeDetected.
		/// </summary>
		private int _CheckInterval;
		private object _CustomData;
		
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for AdvancedFileSystemWatcherChangeItem constructor
		/// </summary>
		public AdvancedFileSystemWatcherChangeItem(AdvancedFileSystemWatch Watch, WatcherChangeTypes ChangeType, string FileName, string OldFileName, AdvancedFileSystemWatcherItemType ItemType = AdvancedFileSystemWatcherItemType.Unknown, int CheckInterval = 5)
		{
			_Watch = Watch;
			_ChangeType = ChangeType;
			_FileName = FileName;
			_OldFileName = OldFileName;
			_ItemType = ItemType;
			// Assigned before InitializeDetected, because that method copies it into the running
			// interval and computes NextCheck from it.
			_InitialCheckInterval = CheckInterval;
			InitializeDetected();
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for AdvancedFileSystemWatcherChangeItem constructor
		/// </summary>
		public AdvancedFileSystemWatcherChangeItem(AdvancedFileSystemWatch Watch, WatcherChangeTypes ChangeType, string FileName, string OldFileName, DateTime Detected, int CheckInterval = 5)
		{
			_Watch = Watch;
			_ChangeType = ChangeType;
			_FileName = FileName;
			_OldFileName = OldFileName;
			_InitialCheckInterval = CheckInterval;
			// Called first so the interval and NextCheck are set from the current time; the given
			// Detected then overwrites only the time stamp, so NextCheck is still based on now
			// rather than on Detected.
			InitializeDetected();
			_Detected = Detected;
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for Watch
		/// </summary>
		public AdvancedFileSystemWatch Watch
		{
			get { return _Watch; }
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for ChangeType
		/// </summary>
		public WatcherChangeTypes ChangeType
		{
			get { return _ChangeType; }
			internal set { _ChangeType = value; }
		}
		//-------------------------------------------------------------------------------------------
		public AdvancedFileSystemWatcherItemType ItemType
		{
			get { return _ItemType; }
			set { _ItemType = value; }
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for FileName
		/// </summary>
		public string FileName
		{
			get { return _FileName; }
			internal set { _FileName = value; }
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for OldFileName
		/// </summary>
		public string OldFileName
		{
			get { return _OldFileName; }
			internal set { _OldFileName = value; }
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for Detected
		/// </summary>
		public DateTime Detected
		{
			get { return _Detected; }
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for NextCheck
		/// </summary>
		public DateTime NextCheck
		{
			get { return _NextCheck; }
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for InitialCheckInterval
		/// </summary>
		public int InitialCheckInterval
		{
			get { return _InitialCheckInterval; }
			set { _InitialCheckInterval = value; }
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for CheckInterval
		/// </summary>
		public int CheckInterval
		{
			get { return _CheckInterval; }
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for InitializeDetected
		/// </summary>
		internal void InitializeDetected()
		{
			_Detected = DateTime.Now;
			_CheckInterval = InitialCheckInterval;
			_NextCheck = DateTime.Now + new TimeSpan(0, 0, _CheckInterval);
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for IncrementCheckTime
		/// </summary>
		internal void IncrementCheckTime()
		{
			_CheckInterval *= 2;
			if (_CheckInterval > 30)
			{
				_CheckInterval = 30;
			}
			_NextCheck = DateTime.Now + new TimeSpan(0, 0, _CheckInterval);
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for CustomData
		/// </summary>
		public object CustomData
		{
			get { return _CustomData; }
			set { _CustomData = value; }
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for SameAs
		/// </summary>
		internal bool SameAs(AdvancedFileSystemWatcherChangeItem ChangeItem, bool CompareChangeType)
		{
			if (CompareChangeType && _ChangeType != ChangeItem.ChangeType)
			{
				return false;
			}

			if (_FileName.ToLower() != ChangeItem.FileName.ToLower())
			{
				return false;
			}

			if (_ChangeType == WatcherChangeTypes.Renamed && _OldFileName.ToLower() != ChangeItem.OldFileName.ToLower())
			{
				return false;
			}

			return true;
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for ToString
		/// </summary>
		public override string ToString()
		{
			// For example, produces "Renamed : C:\new.txt : C:\old.txt"; when OldFileName is empty
			// the string ends with " : ".
			return ChangeType.ToString() + " : " + FileName + " : " + OldFileName;
		}
		//-------------------------------------------------------------------------------------------    
	}
	//===========================================================================================
}
