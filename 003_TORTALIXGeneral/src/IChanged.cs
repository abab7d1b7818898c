using System;

namespace TORTALIX.General
{
	/// <summary>
	/// Support an event for any type of data change in an object.
	/// </summary>
	/// <remarks>
	/// Usually used to double-link an item with a container.
	/// </remarks>
	public interface IChanged
	{
		/// <summary>
		/// Raised for any kind of data change, without details of what changed.
		/// </summary>
		event EventHandler Changed;
	}
}
