using System;

namespace TORTALIX.General
{
    /// <summary>
    /// An item read from a generically deserialized object
    /// </summary>
    public class ObjectGenericDeSerializerItem
    {
        /// <summary>
        /// The value of the 'Type' property'
        /// </summary>
        private ObjectGenericDeSerializerItemType _Type;

        /// <summary>
        /// The value of the 'Name' property'
        /// </summary>
        private string _Name;

        /// <summary>
        /// The value of the 'Value' property'
        /// </summary>
        private object _Value;

        /// <summary>
        /// Create a name value pair item
        /// </summary>
        /// <param name="Type">The item type</param>
        /// <param name="Name">The name of the item</param>
        /// <param name="Value">The value of the item</param>
        public ObjectGenericDeSerializerItem(ObjectGenericDeSerializerItemType Type, string Name, object Value)
        {
            _Type = Type;
            _Name = Name;
            _Value = Value;
        }

        /// <summary>
        /// Create a section item
        /// </summary>
        /// <param name="Type">The item type</param>
        /// <param name="Name">The name of the item</param>
        public ObjectGenericDeSerializerItem(ObjectGenericDeSerializerItemType Type, string Name)
        {
            // With no value given, Value stays null, so the ValueAs* accessors throw on section
            // items.
            _Type = Type;
            _Name = Name;
        }

        /// <summary>
        /// Create a section item
        /// </summary>
        /// <param name="Type">The item type</param>
        public ObjectGenericDeSerializerItem(ObjectGenericDeSerializerItemType Type)
        {
            _Type = Type;
        }

        /// <summary>
        /// The type of the item
        /// </summary>
        public ObjectGenericDeSerializerItemType Type
        {
            get { return _Type; }
        }

        /// <summary>
        /// The name of the item
        /// </summary>
        public string Name
        {
            get { return _Name; }
        }

        /// <summary>
        /// The value of the item
        /// </summary>
        public object Value
        {
            get { return _Value; }
        }

        /// <summary>
        /// The value of the item as a string
        /// </summary>
        public string ValueAsString
        {
            // Every typed accessor parses this text, so a null value throws before parsing starts.
            get { return _Value.ToString(); }
        }

        /// <summary>
        /// The value of the item as a bool
        /// </summary>
        public bool ValueAsBool
        {
            get { return StrTools.ToBool(ValueAsString); }
        }

        /// <summary>
        /// The value of the item as an Int
        /// </summary>
        public int ValueAsInt
        {
            get { return int.Parse(ValueAsString); }
        }

        /// <summary>
        /// The value of the item as an UInt
        /// </summary>
        public uint ValueAsUInt
        {
            get { return uint.Parse(ValueAsString); }
        }

        /// <summary>
        /// The value of the item as a Long
        /// </summary>
        public long ValueAsLong
        {
            get { return long.Parse(ValueAsString); }
        }

        /// <summary>
        /// The value of the item as a Double
        /// </summary>
        public double ValueAsDouble
        {
            // double.Parse uses the invariant culture, so the decimal separator does not depend on
            // the machine's settings.
            get { return double.Parse(ValueAsString, System.Globalization.CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// The value of the item as a decimal
        /// </summary>
        public decimal ValueAsDecimal
        {
            get { return StrTools.ParseCurrency(ValueAsString,
                CurrencyParseFlags.HandleNegativeCurrencyFormats,
                NumberParseFlags.AllowAllSymbols); }
        }

        /// <summary>
        /// The value of the item as a DateTime
        /// </summary>
        public DateTime ValueAsDateTime
        {
            get { return DateTools.FromStandardString(ValueAsString); }
        }

        /// <summary>
        /// The value of the item as a Guid
        /// </summary>
        public Guid ValueAsGuid
        {
            get { return new Guid(ValueAsString); }
        }

        /// <summary>
        /// The item as a string
        /// </summary>
        /// <returns>The item as a string</returns>
        public override string ToString()
        {
            // The format differs by type: sections show only the name and name-value items show
            // "name=value".
            switch (Type) {
                case ObjectGenericDeSerializerItemType.StartSection: return Type.ToString() + ":" + Name;
                case ObjectGenericDeSerializerItemType.EndSection: return Type.ToString();
                case ObjectGenericDeSerializerItemType.NameValue: return Type.ToString() + ":" + Name + "=" + Value;
                default: throw new Exception("Invalid ObjectGenericDeSerializerItemType");
            }
        }
    }
}
