/*
 * Contract exposing a ListChanged event with standard ListChangedEventHandler arguments.
 */
using System.ComponentModel;

namespace TORTALIX.General
{
	public interface IListChanged
	{
		event ListChangedEventHandler ListChanged;
	}
}
