using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.Specialized;
using System.Xml.Serialization;
using System.Windows.Forms;
using TORTALIX.General.TagData;

namespace TORTALIX.General
{
    /// <summary>
    /// A general, non-visual tree that can be added to visual controls also, if needed.
    /// NOTE: Following the lead of the .Net TreeNode we don't make the tree items serializable.
    /// </summary>
    public class Tree<T> : IComparable, ITree
    {

        #region Constructors

        /// <summary>
        /// Children are created through the virtual factory so that a descendant can supply an
        /// observable collection; the base constructor runs it before any descendant field is set,
        /// so an override must not depend on its own fields.
        /// </summary>
        public Tree()
        {
            _Children = CreateChildNodes();
        }

        public Tree(T Value)
        {
            _Children = CreateChildNodes();
            _Value = Value;
        }

        #endregion

        #region Access to the tag data on the root

        /// <summary>
        /// Stored as tag data on the root node, so every node of one tree reads and writes the same
        /// value; moving a node under another root changes what it sees.
        /// </summary>
        protected object RootData
        {
            get
            {
                object ReturnValue;
                if (ObjectTagData.TryGetTagDataValue(Root, "RootData", out ReturnValue))
                {
                    return ReturnValue;
                }
                return null;
            }
            set
            {
                ObjectTagData.SetTagDataValue(Root, "RootData", value);
            }
        }

        #endregion

        #region Virtual Child Nodes

        /// <summary>
        /// Create a child node.  Normally we just use a ChildNodes variable created in the constructor, but for 
        /// observable trees we need it to be an observable tree as they can't be the same variable
        /// </summary>
        protected virtual ChildNodes<T> CreateChildNodes()
        {
            // The collection keeps this node as its parent, and every insert or replace through it
            // sets the child's Parent to this node.
            return new ChildNodes<T>(this);
        }

        #endregion

        #region Value

        private T _Value;
        public T Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                // Raised even when the new value equals the old one; the base tree does nothing
                // here and only the observable tree turns it into an event.
                NotifyPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Return as an object, so that type-independent descendants (e.g. the visual tree) can override and use
        /// </summary>
        public object NodeValue 
        {
            get { return Value; }
            // The cast throws for a value of another type, and for null when T is a value type.
            set { Value = (T)value; }
        }

        /// <summary>
        /// Return a string representation of this, showing the type and the path
        /// </summary>
        public override string ToString()
        {
            // The path walks up to the root, so this costs time proportional to the depth of the
            // node.
            return base.ToString() + ":" + Path();
        }

        /// <summary>
        /// The value as a string.  By default it uses ToString, but can be overridden by descendants (used instead of ToString)
        /// the tree when the output value is to be put in the tree
        /// </summary>
        public virtual string ValueToString()
        {
            // A null value gives an empty string, so an unset node produces an empty path segment
            // and sorts as empty text.
            if (Value == null)
                return string.Empty;

            return Value.ToString();
        }

        /// <summary>
        /// Convert from a string to the type T we need.  By default it uses Change type, which should work for most, but there are some
        /// circumstances where it cannot.  See the overriden visual tree control for an example
        /// </summary>
        protected virtual T ValueFromString(string Text)
        {
            try
            {
                return (T)Convert.ChangeType(Text, typeof(T));
            }
            catch
            {
                // The original conversion exception is dropped; only the target type is reported.
                throw new Exception("Cannot convert a string to a " + typeof(T) + ".  You need to override ValueFromString and do the conversion yourself");
            }
        }

        #endregion

        #region Keep Track Of Parents

        /// <summary>
        /// Our parent tree
        /// An important rule is, if the parent is null, we are the root tree.
        /// </summary>
        private Tree<T> _Parent = null;
        [XmlIgnore]
        public Tree<T> Parent
        {
            get { return _Parent; }
            // Only the ChildNodes collection should set this, so that Parent and the parent's
            // Children list stay in step.
            internal set { _Parent = value; }
        }
        public ITree GetParent()
        {
            return Parent;
        }

        /// <summary>
        /// Return the root (highest level node) from this node
        /// </summary>
        public Tree<T> Root
        {
            get
            {
                if (Parent == null)
                    return this;

                return Parent.Root;
            }
        }

        /// <summary>
        /// Return the first node at the level just below the root
        /// </summary>
        public Tree<T> RootLevel1
        {
            get
            {
                // Throws when called on the root itself, because the root has no parent to test.
                if (Parent.IsRoot)
                    return this;

                return Parent.RootLevel1;
            }
        }

        /// <summary>
        /// The parent is always null for the root tree.
        /// </summary>
        public bool IsRoot { get { return Parent == null; } }

        /// <summary>
        /// Return true if this is the root or if the parent is the root
        /// </summary>
        public bool IsRootOrParentIsRoot { get { return IsRoot || Parent.IsRoot; } }

        /// <summary>
        /// Return true if we are the first child of our parent
        /// </summary>
        public bool IsFirstChild { get { return IsRoot == false && Parent.FirstChild == this; } }

        /// <summary>
        /// Return true if we are the last child of our parent
        /// </summary>
        public bool IsLastChild { get { return IsRoot == false && Parent.LastChild == this; } }

        /// <summary>
        /// Return the index of this node based on the parent
        /// </summary>
        public int Index
        {
            get
            {
                if (Parent == null)
                    return 0;

                return Parent.Children.IndexOf(this);
            }
        }

        /// <summary>
        /// This index applies to all nodes in the tree, name independent of parents
        /// </summary>
        public int TreeIndex
        {
            get
            {
                int i = -1;
                // Counts the steps back to the root in pre-order, so the root is 0 and its first
                // child is 1. Each step calls IndexOf, so the cost grows with the size of the
                // tree.
                for (var Node = this; Node != null; Node = Node.PreviousNode(true))
                {
                    i++;
                }
                return i;
            }
        }

        #endregion

        #region Functional access to Nodes

        /// <summary>
        /// Get the next node under this node (children, then siblings)
        /// </summary>
        public Tree<T> NextNode(bool IncludeChildren = true)
        {
            //Go down (to the first child)
            if (IncludeChildren && HasChildren)
            {
                // Pre-order step: go down first, then to the next sibling, then to the next
                // sibling of the nearest ancestor that has one. The last node of the tree gives
                // null.
                return FirstChild;
            }

            //go along
            for (var Node = this; Node != null; Node = Node.Parent)
            {
                var Sibling = Node.NextSibling();
                if (Sibling != null)
                {
                    return Sibling;
                }
            }

            //Or return nothing
            return null;
        }
        public ITree GetNextNode(bool IncludeChildren = true)
        {
            return NextNode(IncludeChildren);
        }

        /// <summary>
        /// Get the previous node (from the end of the get-previous sibling) or down through it's children until the last child
        /// </summary>
        public Tree<T> PreviousNode(bool IncludeChildren = true)
        {
            if (IsRoot)
                return null; //not published - It's an error for the user to ask for the root's previous, we'd have to create an auto-prepend to make it work

            // With no previous sibling the parent comes next, because in pre-order a parent comes
            // before its children.
            var Node = PreviousSibling();
            if (Node == null)
                return Parent;

            if (IncludeChildren)
            {
                //Go to the end of the list
                while (Node.HasChildren)
                {
                    Node = Node.LastChild;
                }
            }

            return Node;
        }
        public ITree GetPreviousNode(bool IncludeChildren = true)
        {
            return PreviousNode(IncludeChildren);
        }
        #endregion

        #region Functional access to Siblings

        /// <summary>
        /// Get the next sibling of this node
        /// </summary>
        public Tree<T> NextSibling()
        {
            if (IsRoot)
                return null;

            int Index = this.Index;
            // Index relies on reference-based IndexOf, so a node added twice to the same list
            // finds only its first position.
            if (Parent.Children.Count - 1 == Index)
                return null;

            return Parent.Children[Index + 1];
        }
        public ITree GetNextSibling()
        {
            return NextSibling();
        }

        /// <summary>
        /// Get the previous sibling of this node
        /// </summary>
        public Tree<T> PreviousSibling()
        {
            if (IsRoot)
                return null; // cannot get previous siblings of the root as they weren't stored

            int Index = this.Index;

            //if we're the first, say so
            if (Index == 0)
                return null;

            return Parent.Children[Index - 1];
        }
        public ITree GetPreviousSibling()
        {
            return PreviousSibling();
        }

        #endregion

        #region Functional access to Children

        /// <summary>
        /// Return the depth of the current node (0 for root)
        /// </summary>
        public int Depth
        {
            get
            {
                // Starts at -1 so the root, which is the only node in its own path, gets depth 0.
                int i=-1;
                foreach (Tree<T> Node in NodesInPath())
                {
                    i++;
                }
                return i;
            }
        }

        /// <summary>
        /// Returns true if this node has children
        /// </summary>
        public bool HasChildren { get { return Children.Count > 0; } }

        /// <summary>
        /// Return the first child of this tree
        /// </summary>
        public Tree<T> FirstChild
        {
            get
            {
                if (HasChildren == false)
                    return null;

                return Children[0];
            }
        }
        public ITree GetFirstChild()
        {
            return FirstChild;
        }

        /// <summary>
        /// Return the last child of this tree
        /// </summary>
        public Tree<T> LastChild
        {
            get
            {
                if (HasChildren == false)
                    return null;

                return Children[Children.Count - 1];
            }
        }
        public ITree GetLastChild()
        {
            return LastChild;
        }

        #endregion

        #region Access to Children

        /// <summary>
        /// List of children attached to this node
        /// </summary>
        private ChildNodes<T> _Children = null;
        public virtual ChildNodes<T> Children
        {
            get { return this._Children; }
        }

        /// <summary>
        /// Return each one of the children in turn
        /// </summary>
        public IEnumerable<ITree> GetChildren()
        {
            foreach (Tree<T> Branch in Children)
            {
                yield return Branch;
            }
        }

        /// <summary>
        /// Returns the children of this node.  Ordered so that the last child is first, and
        /// the first child is last
        /// </summary>
        public IEnumerable<Tree<T>> ChildrenBackwards()
        {
            // Inserting at 0 reverses the order but costs O(n squared); the snapshot also makes it
            // safe to change Children while enumerating.
            List<Tree<T>> List = new List<Tree<T>>();
            foreach (var Tree in Children)
            {
                List.Insert(0, Tree);
            }

            foreach (var Tree in List)
            {
                yield return Tree;
            }
        }

        #endregion

        #region Adding Children

        /// <summary>
        /// Factory method for creating a new node of the correct type.  If descendant classes don't override this method
        /// then the AddChild functions (to add children to this node) won't work as they need to create a new node.
        /// </summary>
        protected virtual Tree<T> CreateNewChild(T Value)
        {
            // Descendants must override this so that added children are of their own type;
            // ObservableTree does this.
            return new Tree<T>(Value);
        }

        public void AppendChild(Tree<T> Tree)
        {
            // The node is not removed from any earlier parent; the collection only overwrites its
            // Parent, so a node still attached elsewhere ends up in two lists.
            _Children.Add(Tree);
        }
        public void AppendChildRange(IEnumerable<Tree<T>> Trees)
        {
            foreach (var Tree in Trees)
            {
                AppendChild(Tree);
            }
        }
        public virtual Tree<T> AppendChild(T Value)
        {
            Tree<T> Tree = CreateNewChild(Value);
            _Children.Add(Tree);
            return Tree;
        }
        public Tree<T> AppendChild()
        {
            return AppendChild(default(T));
        }

        public virtual Tree<T> InsertChild(int Index, T Value)
        {
            Tree<T> Tree = CreateNewChild(Value);
            _Children.Insert(Index, Tree);
            return Tree;
        }
        public Tree<T> InsertChild(int Index)
        {
            return InsertChild(Index, default(T));
        }

        /// <summary>
        /// Add a child to this tree, ordering it alphabetically in the children
        /// or over-riding if the value already exists
        /// </summary>
        /// <param name="Tree">Child to add</param>
        /// <param name="AllowDuplicates">If false, an existing child with the same text gets the new value</param>
        public Tree<T> AddChild(Tree<T> Tree, bool AllowDuplicates = false)
        {
            //Load up the tree in the right place
            int LoopIndex = 0;
            // Assumes the children are already sorted by CompareTo; a list built with AppendChild
            // or InsertChild can break the sorted placement.
            foreach (Tree<T> ExistingChild in Children)
            {
                // CompareTo returns StrTools.CompareExact, and this loop treats only the results 0
                // and 1 as special.
                int Compare = ExistingChild.CompareTo(Tree);
                if (Compare == 0)
                {
                    //Either overwrite, or insert based on if duplicates allowed
                    if (AllowDuplicates == false)
                    {
                        // When no duplicates are allowed, the existing node keeps its own children
                        // and position and takes the new value; the passed-in node is not
                        // attached.
                        ExistingChild.Value = Tree.Value;
                        return ExistingChild;
                    }
                    else
                    {
                        _Children.Insert(LoopIndex, Tree);
                        return Tree;
                    }
                }

                //If the new one is < this one then place it before
                if (Compare == 1)
                {
                    _Children.Insert(LoopIndex, Tree);
                    return Tree; ;
                }

                LoopIndex++;
            }

            //Greater than all so far, stick at the end
            _Children.Add(Tree);

            return Tree;
        }

        /// <summary>
        /// Add a child to this tree, ordering it alphabetically in the children
        /// </summary>
        /// <param name="Value">Child to add</param>
        /// <param name="AllowDuplicates">If false, an existing child with the same text gets the new value</param>
        public Tree<T> AddChild(T Value, bool AllowDuplicates = false)
        {
            Tree<T> Node = CreateNewChild(Value);
            return AddChild(Node, AllowDuplicates);
        }
        public Tree<T> AddChild(T Value)
        {
            return AddChild(Value, false);
        }

        #endregion

        #region Updating

        public void UpdateChildren(IEnumerable<T> Values)
        {
            // Reference-based set of the current children. Any child whose text matches no value
            // in Values is deleted after the merge.
            HashSet<Tree<T>> Remaining = new HashSet<Tree<T>>(Children);

            foreach (T Value in Values)
            {
                // AddChild without duplicates returns the existing node when a match exists, so
                // matched nodes drop out of Remaining and survive.
                Remaining.Remove(AddChild(Value));
            }

            foreach (Tree<T> Node in Remaining)
            {
                Node.Delete();
            }
        }
        #endregion

        #region Deleting

        /// <summary>
        /// Remove this child from the parent
        /// </summary>
        public virtual void Delete(bool DeleteParentsWithNoChildren = false)
        {
            var Parent = this.Parent;

            if (Parent == null)
                throw new Exception("You cannot delete the root node");

            // The root check above runs first, because the root has no parent list to remove from.
            Parent.Children.Remove(this);
            // Climbs upward and removes each ancestor that becomes empty, but never removes the
            // root.
            if (DeleteParentsWithNoChildren && Parent.Parent != null && Parent.Children.Count == 0)
            {
                Parent.Delete(true);
            }
        }

        #endregion

        #region Ordering items

        /// <summary>
        /// Shift this node up one place in the parent list
        /// </summary>
        public void ShiftPrevious()
        {
            if (IsRoot)
                throw new Exception("Cannot ShiftPrevious on the root");

            // Index is looked up by reference within the parent list; what
            // ChildNodes.ShiftPrevious does at the ends of the list is not shown here.
            Parent.Children.ShiftPrevious(Index);
        }

        /// <summary>
        /// Shift this node down one node in the parent list
        /// </summary>
        public void ShiftNext()
        {
            if (IsRoot)
                throw new Exception("Cannot ShiftNext on the root");

            Parent.Children.ShiftNext(Index);
        }

        #endregion

        #region Indenting
        /// <summary>
        /// Take this node, and put it under it's previous sibling
        /// </summary>
        /// <param name="KeepChildren">If true this node keeps its children, otherwise they are moved to the previous sibling</param>
        public void Indent(bool KeepChildren = false)
        {

            if (IsRoot)
                throw new Exception("Cannot Indent on the root");
            if (IsFirstChild)
                throw new Exception("Cannot Indent on the first child");

            // The sibling is captured before Delete, because afterwards this node is detached and
            // has no siblings.
            var PreviousSibling = this.PreviousSibling();
            Delete(false);
            PreviousSibling.Children.Add(this);

            if (KeepChildren)
                return;


            //Remove children from this node
            foreach (var OldChild in new List<Tree<T>>(this.Children))
            {
                //Delete child from this node, then add it to the previous sibling
                OldChild.Delete();
                PreviousSibling.Children.Add(OldChild);
            }
        }

        /// <summary>
        /// Undo an indent operation by the user
        /// </summary>
        public void Outdent()
        {
            //Check we can do it
            if (IsRoot)
                throw new Exception("Cannot Outdent on the root");
            // A child of the root has no grandparent to move into, so this is rejected.
            if (this.Parent.IsRoot)
                throw new Exception("Cannot Outdent a child of the root");

            //Find all the children down - we'll move them to be children of this node after we've move this node
            var Parent = this.Parent;
            // Later siblings become children of this node, so the order seen in pre-order stays
            // the same after the outdent.
            List<Tree<T>> Shadow = new List<Tree<T>>();
            for (var Next = NextSibling(); Next != null; Next = Next.NextSibling())
            {
                Shadow.Add(Next);
            }

            //Remove this node from the current position
            Delete(false);

            //Insert this right after the parent node was/is
            Parent.Parent.Children.Insert(Parent.Index + 1, this);

            //Put all the children under it, still
            foreach (var Child in Shadow)
            {
                //delete from old position, then add as a child
                Child.Delete(false);
                Children.Add(Child);
            }
        }

        #endregion

        #region General Tree 'things' accessible at runtime
        /// <summary>
        /// Returns true if our parent tree is the same as (or a child of the specified possible parent)
        /// </summary>
        public bool IsChildOf(Tree<T> PossibleParent)
        {
            // Starts at the parent, so a node is never reported as a child of itself.
            for (var Node = this.Parent; Node != null; Node = Node.Parent)
            {
                if (Node == PossibleParent)
                    return true;
            }

            return false;
        }


        #region NodesInPath
        public IEnumerable<Tree<T>> NodesInPath(bool IncludeRoot = true)
        {
            List<Tree<T>> Nodes = new List<Tree<T>>();

            // When the root is excluded and this node is the root, the result is empty.
            if (IncludeRoot == true || this.IsRoot == false)
            {
                Tree<T> Node = this;
                while (Node != null)
                {
                    // Inserting at 0 while climbing produces root-first order. For C under B under
                    // the root A, the result is A, B, C, or B, C without the root.
                    Nodes.Insert(0, Node);
                    Node = Node.Parent;

                    //Often we don't want the root in the list (it's normally chucked away to give tree relative paths)
                    if (Node != null && IncludeRoot == false && Node.Parent == null)
                    {
                        break;
                    }
                }
            }

            foreach (var Node in Nodes)
            {
                yield return Node;
            }
        }
        public IEnumerable<ITree> GetNodesInPath(bool IncludeRoot = true)
        {
            foreach (var Node in NodesInPath(IncludeRoot))
            {
                yield return Node;
            }
        }
        #endregion 


        #region All children endless
        /// <summary>
        /// Return all leaf nodes under this node in a single enumerable (iteration)
        /// NOTE: Does not return this node, just the children
        /// </summary>
        public IEnumerable<Tree<T>> LeafNodes()
        {
            // Recursion is lazy, so changing the tree while enumerating can throw from the
            // collection.
            foreach (var Main in Children)
            {
                if (Main.HasChildren == false)
                {
                    yield return Main;
                    continue;
                }

                foreach (var Child in Main.LeafNodes())
                {
                    yield return Child;
                }
            }
        }

        /// <summary>
        /// Return all children of this node in a single enumerable (iteration). 
        /// NOTE: Does not return this node, just the children
        /// </summary>
        public IEnumerable<Tree<T>> AllChildren()
        {
            foreach (Tree<T> Child in Children)
            {
                yield return Child;

                foreach (var GrandChild in Child.AllChildren())
                {
                    yield return GrandChild;
                }
            }
        }

        /// <summary>
        /// Return a list of children, where the last node is listed first.
        /// NOTE: Does not return this node, just the children
        /// </summary>
        public IEnumerable<Tree<T>> AllChildrenBackwards()
        {
            List<Tree<T>> List = new List<Tree<T>>();
            foreach (var Tree in AllChildren())
            {
                List.Insert(0, Tree);
            }

            foreach (var Tree in List)
            {
                yield return Tree;
            }
        }
        #endregion
        #endregion

        #region Find Child based on the specified value(s)
        /// <summary>
        /// Find a child tree node which has the specified Value(T) for Value (string not path)
        /// NOTE: Only checks the children, not this node
        /// </summary>
        public Tree<T> FindChildValue(T Value, bool SearchChildren)
        {
            foreach (Tree<T> Child in Children)
            {
                // A child whose Value is null is compared safely. The search is depth-first and
                // returns the first match in pre-order.
                if (EqualityComparer<T>.Default.Equals(Child.Value, Value))
                {
                    return Child;
                }

                if (SearchChildren)
                {
                    var DeeperChild = Child.FindChildValue(Value, true);
                    if (DeeperChild != null)
                    {
                        return DeeperChild;
                    }
                }
            }
            return null;
        }
        public Tree<T> FindChildValue(T Value)
        {
            return FindChildValue(Value, false);
        }
        #endregion

        #region Path(s) & Find By Path
        protected virtual string GetDefaultDelimiter()
        {
            return "\\";
        }

        /// <summary>
        /// Return the path for this node as something like AAA\BBB\CCC
        /// If this is the root item & IncludeRoot is true then just the root Text will be
        /// returned.  If IncludeRoot is false and this is not the root item then
        /// the root text will be missed off to give a path that is relative to the tree's 
        /// root item.
        /// </summary>
        public string Path(bool IncludeRoot, string Delimter)
        {
            StringBuilder Builder = new StringBuilder();
            foreach (Tree<T> Node in NodesInPath(IncludeRoot))
            {
                Builder.Append(Node.ValueToString() + Delimter);
            }

            //remove last delim
            if (Builder.Length > 0)
            {
                // Trims the trailing delimiter that the loop appended after the last segment.
                Builder.Length -= Delimter.Length;
            }

            //Empty root issue - Don't miss the first add part off
            if (IncludeRoot && !IsRoot && Root.ValueToString() == Delimter)
            {
                Builder.Remove(0, 1);
            }

            return Builder.ToString();
        }
        public string Path(string Delimter)
        {
            return Path(true, Delimter);
        }
        public string Path(bool IncludeRoot)
        {
            return Path(IncludeRoot, GetDefaultDelimiter());
        }
        public string Path()
        {
            return Path(true, GetDefaultDelimiter());
        }

        /// <summary>
        /// Find a node from the current tree position with the specified path (delimited using delimiter).
        /// Return null if the node does not exist
        /// </summary>
        public Tree<T> FindNodeFromPath(string Path, bool IgnoreCase, bool PathIncludesThisNode, bool AllowPartialMatch, string Delimiter, out bool IsPartialMatch)
        {
            IsPartialMatch = false;

            //If the first bit of the path matches us...
            if (Path.StartsWith(Delimiter, StringComparison.Ordinal))
            {
                Path = StrTools.Right(Path, Path.Length - Delimiter.Length);
            }
            if (Path.EndsWith(Delimiter, StringComparison.Ordinal))
            {
                Path = StrTools.Left(Path, Path.Length - Delimiter.Length);
            }
            string FirstPath = StrTools.ExtractStr(Path, Delimiter, 0);
            if (PathIncludesThisNode)
            {
                // ToLower uses the current culture for the case-insensitive comparison.
                if (IgnoreCase ? (FirstPath.ToLower() != this.ValueToString().ToLower()) : FirstPath != this.ValueToString())
                {
                    return null;
                }

                //This is a match, so if that's all there is, return this node
                if (Path.Length == FirstPath.Length)
                {
                    return this;
                }

                //Move past whatever is left
                Path = StrTools.Right(Path, Path.Length - FirstPath.Length - Delimiter.Length);
            }
            else
            {
                //This will only be true after a node is found & no partials allowed (see below)
                if (Path == string.Empty)
                    return this;
            }

            //See if any of the child nodes match the first part of the path
            foreach (Tree<T> Child in Children)
            {
                //If a child returns something, return it back up
                var ReturnNode = Child.FindNodeFromPath(Path, IgnoreCase, true, AllowPartialMatch, Delimiter, out IsPartialMatch);
                if (ReturnNode != null)
                {
                    return ReturnNode;
                }
            }

            //Partials return this node, if no child matched
            if (PathIncludesThisNode && AllowPartialMatch)
            {
                IsPartialMatch = true;
                return this;
            }

            //OK, we're complete
            return null;
        }
        public Tree<T> FindNodeFromPath(string Path, bool IgnoreCase, bool PathIncludesThisNode, bool AllowPartialMatch, out bool IsPartialMatch)
        {
            return FindNodeFromPath(Path, IgnoreCase, PathIncludesThisNode, AllowPartialMatch, GetDefaultDelimiter(), out IsPartialMatch);
        }
        public Tree<T> FindNodeFromPath(string Path, bool IgnoreCase, bool PathIncludesThisNode, bool AllowPartialMatch, string Delimiter)
        {
            bool IsPartialMatch;
            return FindNodeFromPath(Path, IgnoreCase, PathIncludesThisNode, AllowPartialMatch, Delimiter, out IsPartialMatch);
        }
        public Tree<T> FindNodeFromPath(string Path, bool IgnoreCase, bool PathIncludesThisNode, bool AllowPartialMatch)
        {
            return FindNodeFromPath(Path, IgnoreCase, PathIncludesThisNode, AllowPartialMatch, GetDefaultDelimiter());
        }
        public Tree<T> FindNodeFromPath(string Path, bool IgnoreCase, bool PathIncludesThisNode)
        {
            return FindNodeFromPath(Path, IgnoreCase, PathIncludesThisNode, false, GetDefaultDelimiter());
        }
        public Tree<T> FindNodeFromPath(string Path, bool IgnoreCase)
        {
            return FindNodeFromPath(Path, IgnoreCase, true, false, GetDefaultDelimiter());
        }
        public Tree<T> FindNodeFromPath(string Path)
        {
            return FindNodeFromPath(Path, false, true, false, GetDefaultDelimiter());
        }

        /// <summary>
        /// Create a path in this tree by adding parents as required.
        /// Usually always call with PathIncludesThisNode=true (the default). When false, you don't include the text of this node
        /// and the function will add the path provided under this node
        /// </summary>
        public Tree<T> ForcePath(string Path, bool PathIncludesThisNode, string Delimiter, out Tree<T>[] ParentsAdded)
        {
            ParentsAdded = null;

            //Formatting...
            if (Path.StartsWith(Delimiter))
            {
                Path = StrTools.Right(Path, Path.Length - Delimiter.Length);
            }
            if (Path.EndsWith(Delimiter))
            {
                Path = StrTools.Left(Path, Path.Length - Delimiter.Length);
            }

            //Nothing to add
            if (Path == string.Empty)
            {
                return this;
            }

            //Check if the path exists anywhere, then we only have to add the bit that is left
            var Child = this.FindNodeFromPath(Path, false, PathIncludesThisNode, true, Delimiter, out bool IsPartialMatch);

            //The path must start with this node's text
            if (PathIncludesThisNode && Child == null)
            {
                throw new Exception("ForcePath: When PathIncludesThisNode=true you must include this node's text.  Path passed is \"" + Path + "\" but node text is \"" + ValueToString() + "\"");
            }

            //Full - match found - Return it
            if (Child != null && IsPartialMatch == false)
            {
                return Child;
            }

            //Child will now be 'at least' the node we were found at as a partial (maybe the root node if no other match)
            if (Child == null)
            {
                Child = this;
            }

            //Where did we stop so far?  What's left to add
            string FoundPath = Child.Path(true, Delimiter);

            //Do we add this node?  If so we need to attach it's text to the path (which is only a part)
            if (!PathIncludesThisNode)
            {
                Path = this.Path(true, Delimiter) + Delimiter + Path;
            }
            else if (!IsRoot)
            {
                Path = Parent.Path(true, Delimiter) + Delimiter + Path;
            }

            //We found the complete path, so we can return it immediately
            if (Path == FoundPath)
            {
                return Child;
            }

            string MissingPath;
            if (FoundPath.Length > 0)
            {
                // Example: for "A\B\C\D" with "A\B" found, this leaves "C\D".
                MissingPath = StrTools.Right(Path, Path.Length - FoundPath.Length - Delimiter.Length);
            }
            else
            {
                MissingPath = Path;
            }

            //Add in nodes from the found position
            List<Tree<T>> Added = new List<Tree<T>>();
            int Index = 0;
            foreach (string Text in MissingPath.Split(new string[] { Delimiter }, StringSplitOptions.None))
            {
                //we expect the first part to exist (Child must exist), but we expect the others to be added
                if (Index > 0)
                {
                    Added.Add(Child); //used to see what has been added below
                }

                // Uses the sorted AddChild, so the new nodes take their sorted place and an
                // existing equal sibling is reused instead of duplicated.
                Child = Child.AddChild(ValueFromString(Text));
                Index++;
            }

            //return the node we've finished at
            ParentsAdded = Added.ToArray();
            return Child;
        }

        public Tree<T> ForcePath(string Path, bool PathIncludesThisNode, out Tree<T>[] ParentsAdded)
        {
            return ForcePath(Path, PathIncludesThisNode, GetDefaultDelimiter(), out ParentsAdded);
        }
        public Tree<T> ForcePath(string Path, bool PathIncludesThisNode)
        {
            Tree<T>[] ParentsAdded;
            return ForcePath(Path, PathIncludesThisNode, GetDefaultDelimiter(), out ParentsAdded);
        }
        public Tree<T> ForcePath(string Path)
        {
            Tree<T>[] ParentsAdded;
            return ForcePath(Path, true, GetDefaultDelimiter(), out ParentsAdded);
        }
        #endregion

        #region Nodes Up Up
        /// <summary>
        /// Return the nodes up to the other node (must be same parent and we return all tree items from the first to the last)
        /// NOTE: The order passed in is irrelevent.  The first node returned will always be the 1st one befere the parent in our 
        /// list of children and we have to share a direct parent
        /// </summary>
        public IEnumerable<Tree<T>> NodesUpTo(Tree<T> OtherNode, bool IncludeChildren = true)
        {
            int From, To;
            // When children are included, the order comes from TreeIndex across the whole tree;
            // otherwise both nodes must share a parent, and if they do not, the sequence is empty.
            if (IncludeChildren)
            {
                From = TreeIndex;
                To = OtherNode.TreeIndex;
            }
            else
            {
                if (OtherNode.Parent != this.Parent)
                    yield break;

                From = this.Index;
                To = OtherNode.Index;
            }

            //Find out who is the lowest index so the order doesn't matter
            var Node = (From <= To) ? this : OtherNode;
            var LastNode = (From <= To) ? OtherNode : this;

            yield return Node;
            // Walks with NextNode until it reaches LastNode. If LastNode cannot be reached, for
            // example because the nodes are in different trees, Node becomes null and the next
            // step throws.
            while (Node != LastNode)
            {
                Node = Node.NextNode(IncludeChildren);
                yield return Node;
            }
        }

        /// <summary>
        /// Return the nodes up to the other node (must be same parent and we return all tree items from the first to the last)
        /// NOTE: The order passed in is irrelevent.  The first node returned will always be the 1st one befere the parent in our 
        /// list of children and we have to share a direct parent
        /// </summary>
        public IEnumerable<ITree> GetNodesUpTo(ITree OtherNode, bool IncludeChildren = true)
        {
            foreach (var Node in NodesUpTo((Tree<T>)OtherNode, IncludeChildren))
            {
                yield return Node;
            }
        }
        #endregion

        #region Comparisons

        public virtual int CompareTo(object obj)
        {
            //Only compare to the same type
            if (obj is Tree<T> == false)
                throw new Exception("Can only compare against another tree item");

            //If the text is the same, then they are the same
            Tree<T> OtherTree = (Tree<T>)obj;
            // Nodes are ordered only by their text, so two nodes with equal text compare as equal
            // no matter where they are.
            return StrTools.CompareExact(ValueToString(), OtherTree.ValueToString());
        }

        /// <summary>
        /// Compare the root of this node with the root of the specified node and return -1, 0 or +1 to indicate how each compares
        /// in the normal tree ordering
        /// </summary>
        public int CompareIndexTo(ITree OtherNode)
        {
            return CompareIndexTo((Tree<T>)OtherNode);
        }

        /// <summary>
        /// Compare the root of this node with the root of the specified node and return -1, 0 or +1 to indicate how each compares
        /// in the normal tree ordering
        /// </summary>
        public int CompareIndexTo(Tree<T> OtherNode)
        {
            if (ReferenceEquals(this, OtherNode))
                return 0;

            //if the otherNode is a child of this node, we're less than them, of this node' (first order)
            if (OtherNode.IsChildOf(this))
                return -1;

            //If we're a child of their node, we're bigger than them (second order
            if (IsChildOf(OtherNode))
                return +1;

            //Ok, onto the siblings, what comes before the other node is less than it
            var CheckNode = NextSibling();
            while (CheckNode != null)
            {
                if (ReferenceEquals(CheckNode, OtherNode))
                    return -1;
                CheckNode = CheckNode.NextSibling();
            }

            //what comes after the other node is greater than it
            CheckNode = PreviousSibling();
            while (CheckNode != null)
            {
                if (ReferenceEquals(CheckNode, OtherNode))
                    return +1;
                CheckNode = CheckNode.PreviousSibling();
            }

            //We can't be less/more than if they & we don't have a common parent, so we just give their parents' order
            //as comparision
            var MyDepth = Depth;
            var OtherDepth = OtherNode.Depth;
            var MyToCheck = (MyDepth < OtherDepth || Parent.IsRoot) ? this : Parent;
            var OtherToCheck = (OtherDepth < MyDepth || OtherNode.Parent.IsRoot) ? OtherNode : OtherNode.Parent;
            return MyToCheck.CompareIndexTo(OtherToCheck);
        }

        /// <summary>
        /// The ordering of the nodes by indeces does not support parents being before children, this routine does and allows
        /// the nodes to be listed such as this:
        /// AAA
        /// AAA\BBB
        /// AAA\BBC
        /// BBB
        /// Without it the order would come back:
        /// AAA
        /// BBB
        /// AAA\BBB
        /// AAA\BBC 
        /// </summary>
        public IEnumerable<Tree<T>> SortParentsBeforeChildren(IEnumerable<Tree<T>> Nodes)
        {
            List<Tree<T>> List = new List<Tree<T>>(Nodes);

            if (List.Count == 0)
                yield break;

            // Before each item is returned, any of its ancestors still in the list are returned
            // first. The last remaining item is returned on its own after the loop.
            while (List.Count > 1)
            {
                var Item = List[0];
                List.RemoveAt(0);

                //Find any parent in the list and give it back first, delete from the actual list to be returned
                foreach (var Parent in Item.NodesInPath())
                {
                    // Reference-based IndexOf on a list, so the sort costs O(n squared) times the
                    // depth.
                    int Index = List.IndexOf(Parent);
                    if (Index > -1)
                    {
                        yield return List[Index];
                        List.RemoveAt(Index);
                    }
                }

                //NOW we can return the item at the current index, then go onto the next item
                yield return Item;
            }

            if (List.Count > 0)
                yield return List[0];
        }
        #endregion

        #region Property Changed Events
        protected virtual void NotifyPropertyChanged(string PropertyName)
        {
        }
        #endregion

        #region Inner Class ChildNodes

        /// <summary>
        /// This T hides the outer T; Tree&lt;T&gt; creates it with the same type argument.
        /// </summary>
        public class ChildNodes<T> : System.Collections.ObjectModel.Collection<Tree<T>>
        {
            private Tree<T> _Parent;
            public ChildNodes(Tree<T> Parent)
            {
                this._Parent = Parent;
            }

            public Tree<T> Parent
            {
                get { return this._Parent; }
            }

            protected override void InsertItem(int index, Tree<T> item)
            {
                base.InsertItem(index, item);
                // Parent is set after the base insert and before the events, so listeners already
                // see the new link.
                item.Parent = this.Parent;
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
                Parent.NotifyPropertyChanged("Children");
            }

            protected override void SetItem(int index, Tree<T> item)
            {
                base.SetItem(index, item);
                item.Parent = this.Parent;
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, index));
                Parent.NotifyPropertyChanged("Children");
            }

            protected override void RemoveItem(int index)
            {
                object Old = this[index];
                // The parent link is cleared before removal, so a listener sees the node already
                // detached.
                this[index].Parent = null;
                base.RemoveItem(index);
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, Old, index));
                Parent.NotifyPropertyChanged("Children");
            }

            protected override void ClearItems()
            {
                // Clears every parent link first, because after Clear the items can no longer be
                // reached.
                foreach (var Item in this)
                {
                    Item.Parent = null;
                }
                base.ClearItems();
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                Parent.NotifyPropertyChanged("Children");
            }

            protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
            {
                //Virtual to allow the observable to notify the changes (i.e. for wpf)
            }
        }
        #endregion
    }
}
