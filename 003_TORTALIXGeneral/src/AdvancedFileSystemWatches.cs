/*
 * Owns the list of directory watches for one AdvancedFileSystemWatcher. Add rejects a directory
 * already in the list (compared ignoring case), builds the watch with this collection as its
 * parent, and starts it at once if the owner is watching. Remove and RemoveAt stop a watch before
 * taking it out of the list; only Remove also marks it Removed. Enumeration uses the underlying
 * list's enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TORTALIX.General
{
	/// <summary>
	/// Summary description for AdvancedFileSystemWatches.
	/// </summary>
	public class AdvancedFileSystemWatches : IEnumerable, IEnumerable<AdvancedFileSystemWatch>
	{
		private AdvancedFileSystemWatcher _Parent;
		private List<AdvancedFileSystemWatch> _List = new List<AdvancedFileSystemWatch>();

		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for AdvancedFileSystemWatches constructor
		/// </summary>
		internal AdvancedFileSystemWatches(AdvancedFileSystemWatcher Parent)
		{
			_Parent = Parent;
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for Parent
		/// </summary>
		public AdvancedFileSystemWatcher Parent
		{
			get { return _Parent; }
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for This
		/// </summary>
		public AdvancedFileSystemWatch this[int index]
		{
			get { return _List[index]; }
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for Count
		/// </summary>
		public int Count
		{
			get { return _List.Count; }
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for FindWatchByDirectoryPath
		/// </summary>
		public AdvancedFileSystemWatch FindWatchByDirectoryPath(string DirectoryPath)
		{
			// Both sides go through ToLower, so C:\Data matches c:\data, but C:\Data does not
			// match C:\Data\, because the stored DirectoryPath is the exact text passed to Add.
			DirectoryPath = DirectoryPath.ToLower();
			foreach (AdvancedFileSystemWatch Watch in this)
			{
				if (Watch.DirectoryPath.ToLower() == DirectoryPath)
				{
					return Watch;
				}
			}
			// Returns null when nothing matches, including when the list is empty.
			return null;
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for Add
		/// </summary>
		public AdvancedFileSystemWatch Add(string DirectoryPath, bool IncludeSubDirectories, string IncludeFilePatterns, string IncludeDirPatterns, string ExcludeFilePatterns, string ExcludeDirPatterns)
		{
			// A duplicate throws a plain Exception before any watch is built, so the list holds at
			// most one watch per case-insensitive path.
			if (FindWatchByDirectoryPath(DirectoryPath) != null)
			{
				throw new Exception("You are already watching directory \"" + DirectoryPath + "\"");
			}

			AdvancedFileSystemWatch Watch = new AdvancedFileSystemWatch(this, DirectoryPath, IncludeSubDirectories, IncludeFilePatterns, IncludeDirPatterns, ExcludeFilePatterns, ExcludeDirPatterns);
			_List.Add(Watch);

			// Otherwise the new watch is added without being started. Start's return value is not
			// checked here; the watch's Status shows whether it succeeded.
			if (Parent.Watching)
			{
				Watch.Start();
			}

			return Watch;
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for Add
		/// </summary>
		public AdvancedFileSystemWatch Add(string DirectoryPath, bool IncludeSubDirectories, string IncludeFilePatterns)
		{
			// These overloads fill the missing pattern arguments with empty strings; the
			// one-argument form also watches subdirectories.
			return Add(DirectoryPath, IncludeSubDirectories, IncludeFilePatterns, string.Empty, string.Empty, string.Empty);
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for Add
		/// </summary>
		public AdvancedFileSystemWatch Add(string DirectoryPath, bool IncludeSubDirectories)
		{
			return Add(DirectoryPath, IncludeSubDirectories, string.Empty, string.Empty, string.Empty, string.Empty);
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for Add
		/// </summary>
		public AdvancedFileSystemWatch Add(string DirectoryPath)
		{
			return Add(DirectoryPath, true, string.Empty, string.Empty, string.Empty, string.Empty);
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for Remove
		/// </summary>
		public void Remove(AdvancedFileSystemWatch Watch)
		{
			Watch.Stop();
			Watch.SetRemovedStatus();
			_List.Remove(Watch);
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for RemoveAt
		/// </summary>
		public void RemoveAt(int Index)
		{
			// Unlike Remove, this does not set the status to Removed: a watch that was watching
			// ends as NotWatching, and any other watch keeps its status.
			_List[Index].Stop();
			_List.RemoveAt(Index);
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for Clear
		/// </summary>
		public void Clear()
		{
			// Removes from the front until the list is empty, stopping each watch first.
			while (Count > 0)
			{
				RemoveAt(0);
			}
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for GetEnumerator
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			// Both enumerators come from the inner List, so adding or removing watches during a
			// foreach over this collection makes the enumerator throw.
			return _List.GetEnumerator();
		}
		//-------------------------------------------------------------------------------------------
		IEnumerator<AdvancedFileSystemWatch> IEnumerable<AdvancedFileSystemWatch>.GetEnumerator()
		{
			return _List.GetEnumerator();
		}
		//-------------------------------------------------------------------------------------------
	}
	//===========================================================================================
}
