using System.Collections.Generic;

namespace TORTALIX.General
{
	/// <summary>
	/// A list keyed by file name, kept in StrTools.CompareExact order. Callers pass upper-cased names as
	/// keys where case should not count.
	/// </summary>
	public class FileNameSortedList<T> : SortedList<string, T>
	{
		public FileNameSortedList() : base(new StringExactComparer())
		{
		}
	}
}
