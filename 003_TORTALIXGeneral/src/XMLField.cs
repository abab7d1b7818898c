/*
 * Wraps one XmlNode of an AdvancedXMLDocument as a named field whose value is the text of the
 * node's first child. Typed As* accessors convert to and from that string. Every accessor goes
 * through Value, so reads see null when the node has no child, and the first write creates a text
 * node through the owner.
 */
using System;
using System.Xml;

namespace TORTALIX.General
{
    public class XMLField
    {
        private AdvancedXMLDocument _Owner;
        private System.Xml.XmlNode _Node;
        internal XMLField(AdvancedXMLDocument Owner, System.Xml.XmlNode Node)
        {
            _Owner = Owner;
            _Node = Node;
        }
        public AdvancedXMLDocument Owner
        {
            get { return _Owner; }
        }
        public System.Xml.XmlNode Node
        {
            get { return _Node; }
        }
        public string Name
        {
            get { return Node.Name; }
        }
        public string NiceName
        {
            get
            {
                return StrTools.IdentifierToNiceName(Name, true);
            }
        }




        /// <summary>
        /// Reads and writes only FirstChild, so with a non-text first child the getter returns that
        /// node's Value. The setter on an empty node appends a text node made by Owner.
        /// </summary>
        public string Value
        {
            get
            {
                if (Node.FirstChild == null) return null;

                return Node.FirstChild.Value;
            }
            set
            {
                if (Node.FirstChild == null)
                {
                    Node.AppendChild(Owner.CreateTextNode(value));
                }
                else
                {
                    Node.FirstChild.Value = value;
                }

            }
        }
        public string AsString
        {
            get
            {
                return Value;
            }
            set
            {
                Value = value;
            }
        }
        public DateTime? AsDateTime
        {
            get
            {
                return DateTools.FromStandardStringN(Value);
            }
            set
            {
                Value = DateTools.ToStandardStringN(value);
            }
        }
        public bool AsBoolean
        {
            get
            {
                return StrTools.ToBool(Value);
            }
            set
            {
                // Writes the literal strings "True" and "False".
                if (value) Value = "True";
                else Value = "False";
            }
        }
        public long AsInteger
        {
            get
            {
                return StrTools.ParseInteger(Value);
            }
            set
            {
                Value = value.ToString();
            }
        }

        public decimal AsCurrency
        {
            get
            {
                return StrTools.ParseCurrency(Value, 4, 0);
            }
            set
            {
                // decimal.ToString uses the current culture, so 1.5 may be stored as "1,5" under a
                // comma-decimal culture.
                Value = value.ToString();
            }
        }

        /// <summary>
        /// Any exception from ParseCurrency becomes 0 here, while AsCurrency has no such catch.
        /// </summary>
        public decimal AsDecimal
        {
            get
            {
                try
                {
                    return StrTools.ParseCurrency(Value, 30, 0);
                }
                catch
                {
                    return 0;
                }
            }
            set
            {
                Value = value.ToString();
            }

        }

        public double AsDouble
        {
            get
            {
                try
                {
                    return Convert.ToDouble(Value);
                }
                catch { return 0; }
            }
            set
            {
                Value = value.ToString();
            }
        }

        /// <summary>
        /// For example, an element &lt;Name&gt;Bob&lt;/Name&gt; gives "Name:Bob".
        /// </summary>
        public override string ToString()
        {
            return Name + ":" + Value;
        }
    }

}
