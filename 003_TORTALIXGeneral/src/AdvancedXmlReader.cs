/*
 * Extends XmlTextReader so that, as it reads forward, it builds a tree of AdvancedXmlReaderNode
 * objects that mirrors the elements it has seen, with their attributes and text. Each Read call
 * updates CurrentNode, the element that is currently open, and LastNode, the element that has just
 * closed. ReadNextNode keeps reading until an element with a given name closes, then returns that
 * element's subtree. ReadAllNodes repeats this and detaches each returned node from its parent, so
 * the tree built so far does not keep the earlier records.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace TORTALIX.General
{
    public class AdvancedXmlReader : XmlTextReader
    {
        private AdvancedXmlReaderNode _CurrentNode;
        private AdvancedXmlReaderNode _LastNode;
        /// <summary>
        /// When true, a read error whose lowercased message contains "unexpected end of file" ends
        /// a truncated document instead of being rethrown.
        /// </summary>
        private bool _IgnoreUnexpectedEndOfFile = false;

        public AdvancedXmlReader(Stream Input) : base(Input) { }
        public AdvancedXmlReader(TextReader TextReader) : base(TextReader) { }

        public AdvancedXmlReaderNode CurrentNode
        {
            get { return _CurrentNode; }
        }

        public AdvancedXmlReaderNode LastNode
        {
            get { return _LastNode; }
        }

        public bool IgnoreUnexpectedEndOfFile
        {
            get { return _IgnoreUnexpectedEndOfFile; }
            set { _IgnoreUnexpectedEndOfFile = value; }
        }

        public override bool Read()
        {
            try
            {
                if (!base.Read())
                    return false;
            }
            catch (Exception e)
            {
                // This applies only once an element has been opened. LastNode becomes the root of
                // the tree, so a caller in ReadNextNode that is waiting for the root's name
                // receives the partial tree.
                if (IgnoreUnexpectedEndOfFile && 
                    e.Message.ToLower().Contains("unexpected end of file") && 
                    this.CurrentNode != null)
                {
                    _LastNode = _CurrentNode.Root;
                    return true;
                }
                else
                    throw;
            }
            switch (this.NodeType)
            {
                case XmlNodeType.Element:
                    // The constructor links the new node into the current node's children. At top
                    // level CurrentNode is null, so the new node becomes a root.
                    this._CurrentNode = new AdvancedXmlReaderNode(this.CurrentNode, this.Name);
                    
                    if (this.HasAttributes)
                    {
                        for (int i = 0; i < this.AttributeCount; i++)
                        {
                            // Moving onto an attribute changes Name and Value. MoveToElement
                            // afterwards makes IsEmptyElement and later reads refer to the element
                            // again.
                            this.MoveToAttribute(i);
                            this._CurrentNode.Attributes.Add(this.Name, this.Value);
                        }
                        this.MoveToElement();
                    }

                    // A self-closing element such as <a/> produces no EndElement, so it is closed
                    // here at once and becomes LastNode as if its end tag had been read.
                    if (this.IsEmptyElement)
                    {
                        _LastNode = _CurrentNode;
                        _CurrentNode = _CurrentNode.Parent;
                    }
                    break;

                case XmlNodeType.EndElement:
                    _LastNode = _CurrentNode;
                    _CurrentNode = _CurrentNode.Parent;
                    break;

                case XmlNodeType.Text:
                    // Each text run overwrites Value, so for <a>x<!--c-->y</a> the value ends up
                    // as "y".
                    this._CurrentNode.Value = this.Value;
                    break;
                
                case XmlNodeType.Attribute:
                case XmlNodeType.CDATA:
                case XmlNodeType.EntityReference:
                case XmlNodeType.Entity:
                case XmlNodeType.ProcessingInstruction:
                case XmlNodeType.Comment:
                case XmlNodeType.Document:
                case XmlNodeType.DocumentType:
                case XmlNodeType.DocumentFragment:
                case XmlNodeType.Notation:
                case XmlNodeType.Whitespace:
                case XmlNodeType.SignificantWhitespace:
                case XmlNodeType.EndEntity:
                case XmlNodeType.XmlDeclaration:
                case XmlNodeType.None:
                    // typically ignored
                    break;

                default:
                    throw new Exception("Unknown XML node type");
            }
            return true;
        }

        public void DeleteLastNode()
        {
            // Detaches the node from its parent's child lists, which does nothing for a root.
            // LastNode is cleared so the same node is not returned again.
            LastNode.Delete();
            _LastNode = null;
        }

        /// <summary>
        /// When NodeName is null, it takes the name of the first open element seen, so the call
        /// returns when that element closes. LastNode is cleared at the start of each call, so a
        /// node that was already closed before the call is not returned again.
        /// </summary>
        public AdvancedXmlReaderNode ReadNextNode(string NodeName = null, bool Keep = true)
        {
            _LastNode = null;
            while (Read())
            {
                if (NodeName == null && this.CurrentNode != null)
                    NodeName = this.CurrentNode.Name;

                // LastNode is set only when an element closes, so this matches at the end tag of
                // the element, after its whole subtree has been read. A nested element with the
                // same name matches first, at its own end tag.
                if (LastNode != null && LastNode.Name == NodeName)
                {
                    AdvancedXmlReaderNode node = LastNode;
                    if (!Keep)
                        DeleteLastNode();
                    return node;
                }
            }
            return null;
        }

        public IEnumerable<AdvancedXmlReaderNode> ReadAllNodes(string NodeName)
        {
            AdvancedXmlReaderNode node;
            // Keep is false, so each yielded node has already been removed from its parent. Each
            // call resumes where the previous one stopped, and the sequence ends when Read returns
            // false.
            while ((node = ReadNextNode(NodeName, false)) != null)
                yield return node;
        }

    }
}
