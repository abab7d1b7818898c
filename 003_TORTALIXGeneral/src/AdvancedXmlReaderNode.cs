/*
 * Holds one element of the tree built by AdvancedXmlReader: its name, its text value, its
 * attributes, its child elements grouped by name, and a link to its parent. Creating a node with a
 * parent registers it in that parent's Nodes, and Delete removes it again, so parent and child
 * links stay in step. The typed As properties parse or format Value. NodesByName resolves a
 * slash-separated path of child names one level at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TORTALIX.General
{
    public class AdvancedXmlReaderNode : Object
    {
        private AdvancedXmlReaderNode _Parent;
        private string _Name;
        private string _Value;
        /// <summary>
        /// Children are grouped by element name, and each list keeps the order in which they were
        /// added. A name has an entry only while at least one child with that name exists.
        /// </summary>
        private Dictionary<string, List<AdvancedXmlReaderNode>> _Nodes = new Dictionary<string, List<AdvancedXmlReaderNode>>();
        private Dictionary<string, string> _Attributes = new Dictionary<string, string>();

        public AdvancedXmlReaderNode(AdvancedXmlReaderNode Parent, string Name)
        {
            _Parent = Parent;
            _Name = Name;
            if (Parent != null)
                Parent.AddNode(this);
        }

        public AdvancedXmlReaderNode Parent
        {
            get { return _Parent; }
        }

        /// <summary>
        /// Follows Parent links recursively until it reaches a node with no parent.
        /// </summary>
        public AdvancedXmlReaderNode Root
        {
            get
            {
                if (this.Parent == null)
                    return this;
                else
                    return Parent.Root;
            }
        }

        public string Name
        {
            get { return _Name; }
        }

        /// <summary>
        /// Built recursively from the root: a node b under a, which sits under root, gives
        /// "root/a/b".
        /// </summary>
        public string Path
        {
            get
            {
                if (this.Parent == null)
                    return Name;
                else
                    return this.Parent.Path + "/" + Name;
            }
        }

        /// <summary>
        /// True for null, empty or whitespace-only text, so an element that holds only spaces
        /// counts as empty.
        /// </summary>
        public bool IsEmpty
        {
            get { return string.IsNullOrWhiteSpace(Value); }
        }

        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        public string AsString
        {
            get { return Value; }
            set { Value = value; }
        }

        public int AsInt
        {
            // The Parse getters use the current culture and throw when Value is null or badly
            // formatted. Check IsEmpty first for optional values. The setters likewise format with
            // ToString.
            get { return int.Parse(Value); }
            set { Value = value.ToString(); }
        }

        public long AsLong
        {
            get { return long.Parse(Value); }
            set { Value = value.ToString(); }
        }

        public decimal AsDecimal
        {
            get { return decimal.Parse(Value); }
            set { Value = value.ToString(); }
        }

        public bool AsBool
        {
            get { return bool.Parse(Value); }
            set { Value = value.ToString(); }
        }

        public DateTime AsDateTime
        {
            // DateTime.Parse reads with the current culture while the setter formats through
            // DateTools, so a round trip relies on DateTime.Parse accepting that format.
            get { return DateTime.Parse(Value); }
            set { Value = DateTools.ToStandardStringN(value); }
        }

        public Guid AsGuid
        {
            // new Guid(string) throws on null or on a malformed value.
            get { return new Guid(Value); }
            set { Value = value.ToString(); }
        }

        public Dictionary<string, List<AdvancedXmlReaderNode>> Nodes
        {
            get { return _Nodes; }
        }

        public IEnumerable<AdvancedXmlReaderNode> NodesByName(string NodeName)
        {
            string NodeNameFirst = StrTools.TextBeforeItem(NodeName, "/", true);
            string NodeNameRest = StrTools.TextAfterItem(NodeName, "/", false);
            List<AdvancedXmlReaderNode> sublist;
            // Nothing is yielded when no direct child matches NodeNameFirst, because names with no
            // children have no entry in Nodes.
            if (this.Nodes.TryGetValue(NodeNameFirst, out sublist))
            {
                if (string.IsNullOrEmpty(NodeNameRest))
                {
                    foreach (AdvancedXmlReaderNode node in sublist)
                        yield return node;
                }
                else
                {
                    // When NodeNameRest is not empty, the search continues only inside the first
                    // child named NodeNameFirst. The children of later siblings with that name are
                    // never visited.
                    foreach (AdvancedXmlReaderNode node in sublist[0].NodesByName(NodeNameRest))
                        yield return node;
                }
            }
        }

        public AdvancedXmlReaderNode NodeByNameFirstNode(string NodeName)
        {
            // Returns on the first yielded item, so the match list is not walked in full. Returns
            // null when nothing matches.
            foreach (AdvancedXmlReaderNode node in NodesByName(NodeName))
                return node;
            return null;
        }

        public string NodeByNameFirstNodeValue(string NodeName)
        {
            // Returns null both when no node matches and when the matching node has no text. Use
            // NodeByNameFirstNode to tell the two cases apart.
            AdvancedXmlReaderNode node = NodeByNameFirstNode(NodeName);
            if (node == null)
                return null;
            else
                return node.Value;
        }

        private void AddNode(AdvancedXmlReaderNode Node)
        {
            List<AdvancedXmlReaderNode> sublist;
            // The list for a name is created on first use, so Nodes holds no entry before a child
            // with that name is added.
            if (!Nodes.TryGetValue(Node.Name, out sublist))
            {
                sublist = new List<AdvancedXmlReaderNode>();
                Nodes.Add(Node.Name, sublist);
            }
            sublist.Add(Node);
        }

        private void DeleteNode(AdvancedXmlReaderNode Node)
        {
            List<AdvancedXmlReaderNode> sublist;
            if (!Nodes.TryGetValue(Node.Name, out sublist))
                return;
            // Removing the last child with a given name also removes the key, so no empty list is
            // left behind.
            sublist.Remove(Node);
            if (sublist.Count == 0)
                Nodes.Remove(Node.Name);
        }

        /// <summary>
        /// Only unlinks the node from its parent. The node keeps its own Parent reference and its
        /// children, so Path and Root still work on it.
        /// </summary>
        public void Delete()
        {
            if (this.Parent == null)
                return;
            this.Parent.DeleteNode(this);
        }

        public Dictionary<string, string> Attributes
        {
            get { return _Attributes; }
        }

        public string AttributeByName(string AttributeName)
        {
            string value;
            // Returns null when the attribute is absent, whereas indexing Attributes directly
            // would throw KeyNotFoundException.
            if (!Attributes.TryGetValue(AttributeName, out value))
                return null;
            return value;
        }

        public override string ToString()
        {
            string value = this.Name;
            // Produces "name: value", or just the name when there is no text.
            if (!string.IsNullOrEmpty(this.Value))
            {
                value += ": " + Value;
            }
            return value;
        }
    }
}
