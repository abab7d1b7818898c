using System;

namespace TORTALIX.General
{
	/// <summary>
	/// Describes a command order for this object.
	/// </summary>
	public interface ISortOrder
	{
		/// <summary>
		/// Setting OrderBy should raise SortOrderChanged so that listeners can re-sort.
		/// </summary>
		string OrderBy
		{
			get;
			set;
		}

		event EventHandler SortOrderChanged;
	}
}
