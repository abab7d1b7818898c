/*
 * Holds per-location custom settings that the file system reports while running, kept apart from
 * the configured settings in SyncLocation. SyncLocation sets Location, replaces these settings
 * whenever its file system raises its volatile-details event, and passes them into each new file
 * system it creates. Writing produces a "SyncLocation" section holding only a "CustomSettings"
 * section, and that inner section is left out when there are no settings.
 */
using TORTALIX.General;
using System;
using System.Collections.Generic;

namespace LorneTor
{
    public class SyncLocationVolatile : ISupportsObjectGenericSerializer
    {
        #region Location

        private SyncLocation _Location;

        /// <summary>
        /// Set by SyncLocation's VolatileInfo setter, so it points back at the owning location.
        /// </summary>
        public SyncLocation Location
        {
            get { return _Location; }
            internal set { _Location = value; }
        }
        #endregion

        #region CustomSettings
        private Dictionary<string, string> _CustomSettings = new Dictionary<string, string>();
        public Dictionary<string, string> CustomSettings
        {
            get { return _CustomSettings; }
            // Replaces the dictionary without any notification or file system reset;
            // SyncLocation's event handler assigns through here.
            set
            {
                _CustomSettings = value;
            }
        }
        #endregion

        #region ISupportsObjectGenericSerializer Members

        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("SyncLocation");

            SerializeCustomSettings(Serializer);

            Serializer.EndSection();
        }

        private void SerializeCustomSettings(ObjectGenericSerializer Serializer)
        {
            if (CustomSettings.Count == 0)
            {
                return;
            }

            Serializer.StartSection("CustomSettings");

            foreach (KeyValuePair<string, string> Pair in CustomSettings)
            {
                Serializer.NameValue(Pair.Key, Pair.Value);
            }

            Serializer.EndSection();
        }

        /// <summary>
        /// Top-level name/value items are read and dropped, and only the CustomSettings section is
        /// loaded; any other section is skipped whole. The outer section is named "SyncLocation",
        /// the same name SyncLocation itself writes.
        /// </summary>
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("SyncLocation");

            ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();

            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if (Item.Name == "CustomSettings")
                        {
                            DeSerializeCustomSettings(DeSerializer);
                        }
                        else
                        {
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }

                        break;

                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        break;

                    default:
                        throw new Exception("Invalid item type");
                }

                Item = DeSerializer.PeekItem();
            }

            DeSerializer.ReadEndSection();
        }

        /// <summary>
        /// Existing settings are cleared before loading, so the result holds only what was read.
        /// Dictionary.Add throws on a repeated name, and nested sections are skipped.
        /// </summary>
        private void DeSerializeCustomSettings(ObjectGenericDeSerializer DeSerializer)
        {
            CustomSettings.Clear();

            DeSerializer.ReadSectionStart("CustomSettings");

            ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();

            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        DeSerializer.ReadItem();
                        DeSerializer.ReadPastEndSection();
                        break;

                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();

                        CustomSettings.Add(Item.Name, Item.ValueAsString);

                        break;

                    default:
                        throw new Exception("Invalid item type");
                }

                Item = DeSerializer.PeekItem();
            }

            DeSerializer.ReadEndSection();
        }

        #endregion
    }
}
