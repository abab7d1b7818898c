/*
 * Persists one flag that records whether the survey was completed. The setter sets the inherited
 * Changed flag only on a real change. GenericSerialize writes the flag as text inside a
 * SurveyOptions section. GenericDeSerialize reads it back with ValueAsBool, skips other names,
 * handles end of data and throws on unexpected item types.
 */
using System;
using TORTALIX.General;

namespace TORTALIX.Company
{
    public class SurveyOptions : SettingsObjectBase, ISupportsObjectGenericSerializer
    {
        /// <summary>
        /// Defaults to false, so an empty or missing store counts as not yet sent.
        /// </summary>
        private bool _Sent;
        public bool Sent
        {
            get
            {
                return _Sent;
            }
            set
            {
                if (_Sent == value)
                {
                    return;
                }
                _Sent = value;
                Changed = true;
            }
        }

        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("SurveyOptions");
            // bool.ToString writes True or False, which the reader converts back through
            // ValueAsBool.
            Serializer.NameValue("Sent", Sent.ToString());

            Serializer.EndSection();
        }

        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("SurveyOptions");

            ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();
            // Loops until the end marker is peeked; ReadEndSection below consumes it.
            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    // When the data ends early, this case consumes the item and calls
                    // ReadPastEndSection before peeking again.
                    case ObjectGenericDeSerializerItemType.EndOfData:
                        DeSerializer.ReadItem();
                        DeSerializer.ReadPastEndSection();
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        // Only the exact name Sent is used; assigning through the property sets
                        // Changed when the loaded value is true, which differs from the false
                        // default.
                        if (Item.Name == "Sent") Sent = Item.ValueAsBool;
                        break;
                    default:
                        // Any other item type aborts loading with a general exception.
                        throw new Exception("Invalid item type");
                }
                Item = DeSerializer.PeekItem();
            }
            DeSerializer.ReadEndSection();
        }
    }
}
