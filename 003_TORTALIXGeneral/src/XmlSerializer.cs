/*
 * Writes and reads a nested tree of named sections and name/value pairs as indented XML.
 * ObjectGenericSerializer keeps track of the nesting depth and forwards each call to hooks, which
 * ObjectXmlSerializer turns into elements. The writer holds back section start tags until
 * something is written inside them, so sections with no content are dropped. ObjectXmlDeSerializer
 * reads such XML back one item ahead, producing StartSection, NameValue and EndSection items. A
 * caller of the writer pairs each StartSection with an EndSection and calls Close or Dispose to
 * finish the document.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Text;

namespace TORTALIX.General
{
    public abstract class ObjectGenericSerializer
    {
        public int Depth
        {
            get
            {
                return _Depth;
            }
        }

        /// <summary>
        /// The hook runs before the depth grows, and EndSection lowers the depth before its hook
        /// runs, so both hooks see the depth of the level that encloses the section. The XML writer
        /// uses this depth as the section's indentation.
        /// </summary>
        public void StartSection(string Name)
        {
            this.OnStartSection(Name);
            _Depth += 1;
        }

        public void EndSection()
        {
            _Depth -= 1;
            this.OnEndSection();
        }

        public void NameValue(string Name, object Value)
        {
            // A null value writes nothing at all, so the name is absent from the output rather
            // than present and empty.
            if (Value == null) return;
            this.OnNameValue(Name, Value);
        }

        public void NameValueBool(string Name, bool Value)
        {
            NameValue(Name, Value.ToString());
        }

        public void NameValueInt(string Name, int Value)
        {
            NameValue(Name, Value.ToString());
        }
       
        public void NameValueLong(string Name, long Value)
        {
            NameValue(Name, Value.ToString());
        }

        public void NameValueDouble(string Name, double Value)
        {
            // Formatted with the invariant culture, as ValueAsDouble reads it back, and with all 17
            // significant digits, so the value reads back exactly.
            NameValue(Name, Value.ToString("G17", System.Globalization.CultureInfo.InvariantCulture));
        }

        public void NameValueDateTime(string Name, DateTime Value)
        {
            NameValue(Name, DateTools.ToStandardString(Value));
        }

        public void NameValueGuid(string Name, Guid Value)
        {
            NameValue(Name, Value.ToString());
        }

        public void Comment(string Text)
        {
            OnComment(Text);
        }

        protected virtual void OnComment(string Text) { }

        protected abstract void OnStartSection(string Name);
        protected abstract void OnEndSection();
        protected abstract void OnNameValue(string Name, object Value);

        private int _Depth;
    }

    public class ObjectXmlSerializer : ObjectGenericSerializer, IDisposable
    {
        public ObjectXmlSerializer(Stream OutputStream, Encoding Encoding)
        {
            this.Init(OutputStream, Encoding);
        }

        public ObjectXmlSerializer(Stream OutputStream)
        {
            this.Init(OutputStream, Encoding.UTF8);
        }

        private void Init(Stream OutputStream, Encoding Encoding)
        {
            // Starts the document with the XML declaration and a line break; all later output goes
            // through this writer until Close.
            _Writer = new XmlTextWriter(OutputStream, Encoding);
            _Writer.WriteStartDocument();
            this.EndOfLine();
        }

        ~ObjectXmlSerializer()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool Disposing)
        {
            if (_Disposed) return;
            // Dispose, and the finalizer through Dispose(false), end the document via Close when
            // the caller has not done so; _Disposed makes repeated calls do nothing.
            if (!_Closed) this.Close(); //in case they forgot to close it, do it for them

            _Disposed = true;
        }

        public void Close()
        {
            // If no name/value or comment was ever written, the document is not formally ended.
            // Otherwise WriteEndDocument closes every element that is still open.
            if (_WrittenContent) _Writer.WriteEndDocument();
            _Writer.Flush();
            // Closing the XmlTextWriter also closes the underlying stream.
            _Writer.Close();
            _Closed = true;
        }

        private void BufferStartSection(string Name)
        {
            _BufferedStartSections.Add(Name);
        }

        private void WriteBufferedStartSections()
        {
            while (_BufferedStartSections.Count > 0)
            {
                // Each pending start tag is indented at the depth where it was opened. Example: at
                // depth 3 with two pending names, the first was opened at depth 1 and gets an
                // indent of 3 - 2 = 1; after it is removed, the second gets 3 - 1 = 2.
                this.Indent(Depth - _BufferedStartSections.Count);
                _Writer.WriteStartElement(_BufferedStartSections[0]);
                _BufferedStartSections.RemoveAt(0);
                this.EndOfLine();
            }
        }

        protected override void OnStartSection(string Name)
        {
            BufferStartSection(Name);
        }

        protected override void OnEndSection()
        {
            // A start tag that is still pending means the section got no content. Below the
            // outermost level, the newest pending name is dropped and no end tag is written.
            if (_BufferedStartSections.Count > 0) //If there is a buffered start section ...
                if (Depth == 0) //if depth is zero, I need to write out this empty section ...
                {//You can write out empty sections, but you cannot write out empty name/value pairs. The XmlTextWriter will turn them into an empty section, but the reader will read it as an empty string as a value - in order to read it symmetrically, we have to also make them into sections as well.
                    // At depth 0 the comment flushes the pending start tags, so the outermost
                    // section is always written. The reader sees the comment after the start tag
                    // and returns a StartSection, whereas a tag holding only whitespace would read
                    // back as a name/value pair.
                    this.Indent();
                    this.Comment("Empty section");
                }
                else
                {
                    _BufferedStartSections.RemoveAt(_BufferedStartSections.Count - 1);
                    return;
                }

            this.Indent();
            _Writer.WriteEndElement();
            this.EndOfLine();
        }

        protected override void OnNameValue(string Name, object Value)
        {
            // The pending start tags of the enclosing sections are written first, so the value
            // lands inside them.
            this.WriteBufferedStartSections();
            this.Indent();
            _Writer.WriteElementString(Name, Value.ToString());
            this.EndOfLine();
            _WrittenContent = true;
        }

        protected override void OnComment(string Text)
        {
            this.WriteBufferedStartSections();
            this.Indent();
            _Writer.WriteComment(Text);
            this.EndOfLine();
            _WrittenContent = true;
        }

        private void Indent(int Depth)
        {
            // One space per level; a depth of 0 or less writes nothing.
            if (Depth > 0)
                _Writer.WriteWhitespace(StrTools.Repeat(" ", Depth));
        }

        private void Indent()
        {
            Indent(this.Depth);
        }

        private void EndOfLine()
        {
            _Writer.WriteWhitespace(Environment.NewLine);
        }

        private bool _Disposed = false;
        private XmlTextWriter _Writer;
        private bool _Closed = false;
        private List<string> _BufferedStartSections = new List<string>();
        private bool _WrittenContent = false;
    }

    public class ObjectXmlDeSerializer : ObjectGenericDeSerializer
    {
        public ObjectXmlDeSerializer(Stream InputStream)
        {
            this.Init(InputStream);
        }

        public ObjectXmlDeSerializer(string InputString)
        {
            this.Init(StreamTools.StringToStream(InputString));
        }

        private void Init(Stream InputStream)
        {
            _Reader = new XmlTextReader(InputStream);
            // With DTD processing prohibited, a document type declaration makes the reader throw
            // instead of being processed.
            _Reader.DtdProcessing = DtdProcessing.Prohibit;
            // Reads the first item at once, keeping the reader one item ahead so that peeking and
            // the end test need no read of their own.
            this.GetNextItem();
        }

        protected override ObjectGenericDeSerializerItem OnReadItem()
        {
            // Returns the item that was read ahead and then reads the next one, so _CurrentItem
            // becomes null once the input is used up.
            ObjectGenericDeSerializerItem ItemToReturn = _CurrentItem;
            this.GetNextItem();
            return ItemToReturn;
        }

        protected override ObjectGenericDeSerializerItem OnPeekItem()
        {
            return _CurrentItem;
        }

        protected override bool GetAtEnd()
        {
            return _CurrentItem == null;
        }

        private void ClearElement()
        {
            _ElementName = null;
            _ElementText = null;
            _EmptySection = false;
            _EmptyElement = false;
        }

        /// <summary>
        /// A start tag is not resolved when it is read: its name waits in _ElementName until the
        /// next node shows what it was. A following start tag makes it a StartSection, and text or
        /// whitespace followed by the end tag makes it a name/value pair. An end tag right after it
        /// makes an empty section, returned as StartSection now and, through _EmptySection, as
        /// EndSection on the next call. Each call returns as soon as one item is known and leaves
        /// _CurrentItem null at the end of the input.
        /// </summary>
        private void GetNextItem()
        {
            _CurrentItem = null;
            if (_EmptySection)
            {
                _CurrentItem = new ObjectGenericDeSerializerItem(ObjectGenericDeSerializerItemType.EndSection);
                ClearElement();
                return;
            }

            // The previous call returned the enclosing StartSection; the empty element seen then
            // is returned now, with an empty string value.
            if (_EmptyElement)
            {
                _CurrentItem = new ObjectGenericDeSerializerItem(ObjectGenericDeSerializerItemType.NameValue, _ElementName, String.Empty);
                ClearElement();
                return;
            }

            while (_Reader.Read())
            {
                switch (_Reader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            if (_ElementName != null)
                            {//element followed by element - start section
                                _CurrentItem = new ObjectGenericDeSerializerItem(ObjectGenericDeSerializerItemType.StartSection, _ElementName);
                                this.ClearElement();
                                _ElementName = _Reader.Name;
                                _EmptyElement = _Reader.IsEmptyElement;
                            }
                            else
                                if (_Reader.IsEmptyElement) _CurrentItem = new ObjectGenericDeSerializerItem(ObjectGenericDeSerializerItemType.NameValue, _Reader.Name, String.Empty);
                                else
                                {
                                    this.ClearElement();
                                    _ElementName = _Reader.Name;
                                }
                        }
                        break;
                    case XmlNodeType.Text:
                        _ElementText = _Reader.Value;
                        break;
                    case XmlNodeType.Whitespace:
                        // Whitespace inside a pending element is kept as its text, so an element
                        // that contains only whitespace reads back as a name/value pair;
                        // whitespace outside one is dropped.
                        if (_ElementName != null) _ElementText = _Reader.Value;
                        else
                        {
                            _ElementName = null;
                            _ElementText = null;
                        }
                        break;
                    case XmlNodeType.EndElement:
                        {
                            if ((_ElementName != null) && (_ElementText != null))
                            {
                                _CurrentItem = new ObjectGenericDeSerializerItem(ObjectGenericDeSerializerItemType.NameValue, _ElementName, _ElementText);
                                this.ClearElement();
                            }
                            else
                                if (_ElementName != null)
                                {
                                    _CurrentItem = new ObjectGenericDeSerializerItem(ObjectGenericDeSerializerItemType.StartSection, _ElementName);
                                    this.ClearElement();
                                    _EmptySection = true;
                                }
                                else
                                {
                                    _CurrentItem = new ObjectGenericDeSerializerItem(ObjectGenericDeSerializerItemType.EndSection);
                                    this.ClearElement();
                                }
                        }
                        break;
                    case XmlNodeType.Comment:
                        // A comment after a pending start tag marks that tag as a section; other
                        // comments are skipped.
                        if (_ElementName != null) _CurrentItem = new ObjectGenericDeSerializerItem(ObjectGenericDeSerializerItemType.StartSection, _ElementName);
                        this.ClearElement();
                        break;
                    case XmlNodeType.XmlDeclaration:
                        this.ClearElement();
                        break;
                    default:
                        // Any other node type, such as CDATA or a processing instruction, stops
                        // reading with an exception.
                        throw (new Exception("Unknown XML node type"));
                }
                if (_CurrentItem != null) return;
            }
        }

        private XmlTextReader _Reader;
        private ObjectGenericDeSerializerItem _CurrentItem;
        private string _ElementName;
        private string _ElementText;
        private bool _EmptySection = false;
        private bool _EmptyElement = false;
    }
}
