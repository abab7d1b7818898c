/*
 * Wraps a private Dictionary so that every change made through this class raises one Changed
 * event, and adds XML serialization and cloning on top. Read-only members pass straight to the
 * inner dictionary. The mutating members (both Add overloads, both Remove overloads, the indexer
 * setter and Clear) change it first and then call OnChanged. ReadXml, Add(IDictionary) and Clone
 * build entries through the virtual Add(TKey, TValue). ReadXml and WriteXml share one element
 * layout, so whatever WriteXml writes, ReadXml can read back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace TORTALIX.General
{
    /// <summary>
    /// Names the root element "dictionary" when this type is serialized at top level; ReadXml and
    /// WriteXml handle only the content inside that element.
    /// </summary>
    [XmlRoot("dictionary")]
    public class AdvancedDictionary<TKey, TValue> : IDictionary<TKey, TValue>, IXmlSerializable, ICloneable
    {
        #region Base Dictionary

        /// <summary>
        /// Calls handlers synchronously with empty EventArgs, so listeners learn only that the
        /// contents changed, not which entry; each mutator calls this after the inner dictionary
        /// has accepted the change.
        /// </summary>
        protected virtual void OnChanged()
        {
            Changed?.Invoke(this, new EventArgs());
        }
        public event EventHandler Changed;

        /// <summary>
        /// Holds every entry; no member keeps any other copy of the data.
        /// </summary>
        private Dictionary<TKey, TValue> _Dictionary = new Dictionary<TKey, TValue>();

        #region IDictionary<TKey,TValue> Members

        public bool ContainsKey(TKey key)
        {
            return _Dictionary.ContainsKey(key);
        }

        /// <summary>
        /// Returns the inner dictionary's live key collection, so it reflects later changes, and
        /// changing the dictionary while enumerating it throws.
        /// </summary>
        public ICollection<TKey> Keys
        {
            get { return _Dictionary.Keys; }
        }

        public virtual void Add(TKey key, TValue value)
        {
            // Dictionary.Add throws on a duplicate key before OnChanged runs, so a rejected add
            // raises no event.
            _Dictionary.Add(key, value);
            OnChanged();
        }

        /// <summary>
        /// EventArgs does not have Value
        /// </summary>
        public virtual bool Remove(TKey key)
        {
            bool RemoveKey = _Dictionary.Remove(key);
            OnChanged();
            return RemoveKey;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _Dictionary.TryGetValue(key, out value);
        }

        public ICollection<TValue> Values
        {
            get { return _Dictionary.Values; }
        }

        public TValue this[TKey key]
        {
            get
            {
                return _Dictionary[key];
            }
            set
            {
                // Adds the key if absent or overwrites its value; both cases raise Changed. The
                // getter throws KeyNotFoundException for a missing key.
                _Dictionary[key] = value;
                OnChanged();
            }
        }

        #endregion

        #region ICollection<KeyValuePair<TKey,TValue>> Members

        /// <summary>
        /// Goes straight to the inner dictionary rather than through the virtual Add(TKey, TValue),
        /// so an override of that method does not see entries added this way.
        /// </summary>
        public void Add(KeyValuePair<TKey, TValue> item)
        {
            ((ICollection<KeyValuePair<TKey, TValue>>)_Dictionary).Add(item);
            OnChanged();
        }

        public void Clear()
        {
            ((ICollection<KeyValuePair<TKey, TValue>>)_Dictionary).Clear();
            OnChanged();
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return ((ICollection<KeyValuePair<TKey, TValue>>)_Dictionary).Contains(item);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<TKey, TValue>>)_Dictionary).CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return ((ICollection<KeyValuePair<TKey, TValue>>)_Dictionary).Count; }
        }

        public bool IsReadOnly
        {
            get { return ((ICollection<KeyValuePair<TKey, TValue>>)_Dictionary).IsReadOnly; }
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            // Removes the entry only when both the key and the value match the stored pair.
            bool RemoveResult = ((ICollection<KeyValuePair<TKey, TValue>>)_Dictionary).Remove(item);
            OnChanged();
            return RemoveResult;
        }

        #endregion

        #region IEnumerable<KeyValuePair<TKey,TValue>> Members

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return ((IEnumerable<KeyValuePair<TKey, TValue>>)_Dictionary).GetEnumerator();
        }
        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)_Dictionary).GetEnumerator();
        }
        #endregion

        #endregion

        #region IXmlSerializable Members
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer KeySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer ValueSerializer = new XmlSerializer(typeof(TValue));

            // IsEmptyElement must be read before Read moves past the start tag; for an empty
            // "<dictionary/>" that Read consumes the whole element and nothing is left to parse.
            bool Empty = reader.IsEmptyElement;
            reader.Read();
            if (Empty) return;
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                // Each entry must be laid out as item, then key, then value, in that order,
                // exactly as WriteXml produces it.
                reader.ReadStartElement("item");
                reader.ReadStartElement("key");
                TKey Key = (TKey)KeySerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadStartElement("value");
                TValue CurrentValue = (TValue)ValueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                // Goes through Add, so existing entries are kept, a repeated key throws, and
                // Changed fires once per item.
                this.Add(Key, CurrentValue);
                reader.ReadEndElement();
                // Skips whitespace so the loop test sees either the next item or the closing tag
                // of the wrapper.
                reader.MoveToContent();
            }
            // Consumes the wrapper's end tag so the reader is left just after the dictionary.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes only the item elements; the caller writes the wrapper. A string-to-int entry
        /// ("a", 1) becomes
        /// &lt;item&gt;&lt;key&gt;&lt;string&gt;a&lt;/string&gt;&lt;/key&gt;&lt;value&gt;&lt;int&gt;1&lt;/int&gt;&lt;/value&gt;&lt;/item&gt;.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer KeySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer ValueSerializer = new XmlSerializer(typeof(TValue));

            foreach (TKey Key in this.Keys)
            {
                writer.WriteStartElement("item");
                writer.WriteStartElement("key");
                KeySerializer.Serialize(writer, Key);
                writer.WriteEndElement();
                writer.WriteStartElement("value");
                TValue CurrentValue = this[Key];
                ValueSerializer.Serialize(writer, CurrentValue);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }

        #endregion

        /// <summary>
        /// Adds the entries one at a time through the virtual Add, so Changed fires once per entry,
        /// and a duplicate key throws partway with the earlier entries already added.
        /// </summary>
        public void Add(IDictionary<TKey, TValue> Dictionary)
        {
            foreach (KeyValuePair<TKey, TValue> KVP in Dictionary)
            {
                Add(KVP.Key, KVP.Value);
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Produces a shallow copy of the base type, even when called on a subclass. Reference-type
        /// keys and values are shared with the original, and Changed subscribers are not carried
        /// over.
        /// </summary>
        public object Clone()
        {
            AdvancedDictionary<TKey, TValue> Copy = new AdvancedDictionary<TKey, TValue>();
            foreach (KeyValuePair<TKey, TValue> KVP in this)
                Copy.Add(KVP.Key, KVP.Value);
            return Copy;
        }

        #endregion

    }
}
