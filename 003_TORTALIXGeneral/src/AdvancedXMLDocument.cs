/*
 * Extends XmlDocument with helpers that treat the direct children of a node as named fields. When
 * a method gets a null parent it falls back to the document element, so these helpers work on
 * top-level children by default. AddField, Field and GetFields throw when there is no document
 * element. Found or created nodes are wrapped in XMLField objects together with this document.
 * SaveToString renders the whole document as indented UTF-8 text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using TORTALIX.General;
using System.IO;
namespace TORTALIX.General
{
    public class AdvancedXMLDocument : XmlDocument
    {
        public XmlNode FindChildNode(XmlNode ParentNode, string Name)
        {
            XmlNode x;

            // Matching ignores case and looks only one level deep; the first matching sibling
            // wins, and null comes back when nothing matches or there is no parent to search.
            Name = Name.ToLower();

            x = null;
            if (ParentNode != null)
                x = ParentNode.FirstChild;
            else if (DocumentElement != null)
                x = DocumentElement.FirstChild;

            while (x != null)
            {
                if (x.Name.ToLower() == Name)
                    return x;

                x = x.NextSibling;
            }
            return null;
        }

        public XMLField AddField(XmlNode ParentNode, string Name, bool Sorted)
        {
            XmlNode x, y;

            if (ParentNode == null)
                ParentNode = this.DocumentElement;

            if (ParentNode == null)
                throw new Exception("No parent node to use");

            if (Name.Contains(" "))
                throw new Exception("Field names cannot contain spaces");

            // The duplicate check goes through FindChildNode and ignores case, so adding "Name"
            // when "name" already exists throws.
            if (FieldExists(ParentNode, Name))
                throw new Exception("Field " + Name + " already exists.");

            y = null;
            // Inserts before the first child whose name sorts after the new one, using
            // culture-sensitive string.CompareTo. For example, with children alpha and gamma, the
            // new name beta sorts after alpha, stops at gamma and lands between them. If no later
            // child exists, y stays null and the node is appended.
            if (Sorted)
            {
                y = ParentNode.FirstChild;
                while (y != null)
                {
                    if (Name.CompareTo(y.Name) < 0)
                        break;

                    y = y.NextSibling;
                }
            }

            if (y == null)
                x = ParentNode.AppendChild(this.CreateElement(Name));
            else
                x = ParentNode.InsertBefore(this.CreateElement(Name), y);

            return new XMLField(this, x);
        }

        public XMLField AddField(XmlNode ParentNode, string Name)
        {
            return AddField(ParentNode, Name, false);
        }

        public XMLField AddField(string Name)
        {
            return AddField(null, Name, false);
        }

        public XMLField AddField(string Name, bool Sorted)
        {
            return AddField(null, Name, Sorted);
        }

        public bool FieldExists(XmlNode ParentNode, string Name)
        {
            return (FindChildNode(ParentNode, Name) != null);
        }

        public XMLField Field(XmlNode ParentNode, string Name)
        {
            XmlNode x;

            if (ParentNode == null)
                ParentNode = this.DocumentElement;

            if (ParentNode == null)
                throw new Exception("No parent node to use");


            x = FindChildNode(ParentNode, Name);

            if (x == null)
                throw new Exception("No such field " + Name);

            return new XMLField(this, x);
        }

        public XMLField Field(string Name)
        {
            return Field(null, Name);
        }

        public IEnumerable<XMLField> GetFields(XmlNode ParentNode)
        {
            // Because this is an iterator, the null-parent fallback and its exception run only
            // when enumeration starts, not when GetFields is called; every child node is wrapped,
            // not only elements.
            XmlNode x;

            if (ParentNode == null)
                ParentNode = this.DocumentElement;

            if (ParentNode == null)
                throw new Exception("No parent node to use");

            x = ParentNode.FirstChild;

            while (x != null)
            {

                yield return new XMLField(this, x);
                x = x.NextSibling;

            }
        }
        public IEnumerable<XMLField> GetFields()
        {
            return GetFields(null);
        }

        public string SaveToString()
        {
            MemoryStream x;
            XmlWriterSettings y;
            XmlWriter z;

            x = new MemoryStream();

            y = new XmlWriterSettings();
            y.Indent = true;
            y.Encoding = Encoding.UTF8;
            z = XmlWriter.Create(x, y);

            this.Save(z);

            // Writing leaves the stream at its end, so it must be rewound or ReadToEnd would
            // return an empty string.
            x.Position = 0;

            return new StreamReader(x).ReadToEnd();
        }
    }
}
