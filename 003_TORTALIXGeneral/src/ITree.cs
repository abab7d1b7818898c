/*
 * Tree node contract for moving between parent, children, siblings and neighbouring nodes, reading
 * position indexes and flags, reordering or re-levelling a node, and holding a value.
 */
using System;
using System.Collections.Generic;

namespace TORTALIX.General
{
	/// <summary>
	/// Describes a tree node object.
	/// </summary>
	public interface ITree
	{
		ITree GetParent();
		/// <summary>
		/// Optional-parameter defaults here apply to calls made through ITree, whatever defaults an
		/// implementing class declares.
		/// </summary>
		IEnumerable<ITree> GetNodesInPath(bool IncludeRoot = true);
		IEnumerable<ITree> GetChildren();
		ITree GetFirstChild();
		ITree GetLastChild();
		ITree GetNextNode(bool IncludeChildren = true);
		ITree GetPreviousNode(bool IncludeChildren = true);
		ITree GetNextSibling();
		ITree GetPreviousSibling();
		
		int Index {get;}
		int TreeIndex {get;}

		bool IsRoot {get;}
		bool IsRootOrParentIsRoot {get;}
		bool IsFirstChild {get;}
		bool IsLastChild {get;}
		IEnumerable<ITree> GetNodesUpTo(ITree OtherNode, bool IncludeChildren = true);
		void ShiftPrevious();
		void ShiftNext();
		void Indent(bool KeepChildren = false);
		void Outdent();
		object NodeValue {get;set;}
		int CompareIndexTo(ITree OtherNode);
	}
}
