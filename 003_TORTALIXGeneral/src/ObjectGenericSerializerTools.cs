/*
 * Writes a string sequence as a named section of repeated name-value items, and reads such a
 * section back into an array while skipping anything else inside it.
 */
using System;
using System.Collections.Generic;
namespace TORTALIX.General
{
    public static class ObjectGenericSerializerTools
    {
        /// <summary>
        /// Generic serialize a list of strings
        /// Serialize nothing if the list is null or empty
        /// </summary>
        public static void SerializeStrings(ObjectGenericSerializer Serializer, IEnumerable<string> Strings, string NameOfList, string NameOfItem)
        {
            if (Strings == null)
            {
                return;
            }
            // Emptiness is checked by starting a separate enumeration, so a non-empty sequence is
            // enumerated twice.
            if (!Strings.GetEnumerator().MoveNext())
            {
                return;
            }
            Serializer.StartSection(NameOfList);
            foreach (string Item in Strings)
            {
                Serializer.NameValue(NameOfItem, Item);
            }
            Serializer.EndSection();
        }
        /// <summary>
        /// Generic deserialize a NameOfList into a string array
        /// </summary>
        public static string[] DeSerializeStrings(ObjectGenericDeSerializer DeSerializer, string NameOfList, string NameOfItem)
        {
            List<string> foo = new List<string>();
            DeSerializer.ReadSectionStart(NameOfList);
            // Peeks first so the closing marker is left for ReadEndSection; nested sections are
            // skipped whole, and values with other names are read and dropped.
            for (ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem(); Item.Type != ObjectGenericDeSerializerItemType.EndSection; Item = DeSerializer.PeekItem())
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        DeSerializer.ReadItem();
                        DeSerializer.ReadPastEndSection();
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        if (Item.Name == NameOfItem)
                        {
                            foo.Add(Item.ValueAsString);
                        }
                        break;
                    default:
                        // Any item kind other than a section start or a name-value stops the read
                        // with an exception.
                        throw new Exception("Invalid item type");
                }
            }
            DeSerializer.ReadEndSection();
            return foo.ToArray();
        }
    }
}
