/*
 * Holds three string settings (a command, a file name and an error message) and converts them to
 * and from a named section through the generic serializer. Serializing writes all three values in
 * a fixed order. Deserializing reads them back by name in any order, skips nested sections and
 * ignores unknown names.
 */
namespace TORTALIX.General {
    public class VolumeShadowCopySimpleServiceData : SettingsObjectBase, ISupportsObjectGenericSerializer {
        private string _Command;
        public string Command {
            get { return _Command; }
            set { _Command = value; }
        }

        private string _FileName;
        public string FileName {
            get { return _FileName; }
            set { _FileName = value; }
        }

        private string _ErrorMessage;
        public string ErrorMessage {
            get { return _ErrorMessage; }
            set { _ErrorMessage = value; }
        }

        public void GenericSerialize(ObjectGenericSerializer Serializer) {
            // The section name must match the one that GenericDeSerialize expects.
            Serializer.StartSection("VolumeShadowCopySimpleServiceData");
            Serializer.NameValue("Command", Command);
            Serializer.NameValue("ErrorMessage", ErrorMessage);
            Serializer.NameValue("FileName", FileName);
            Serializer.EndSection();
        }

        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer) {
            DeSerializer.ReadSectionStart("VolumeShadowCopySimpleServiceData");
            // Peeking instead of reading leaves the closing EndSection in the stream for
            // ReadEndSection below.
            for (ObjectGenericDeSerializerItem _item = DeSerializer.PeekItem(); _item.Type != ObjectGenericDeSerializerItemType.EndSection; _item = DeSerializer.PeekItem()) {
                switch (_item.Type) {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        // A nested section is read whole, so its items are not taken as values of
                        // this object.
                        DeSerializer.ReadItem();
                        DeSerializer.ReadPastEndSection();
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        // Properties with no matching name in the input keep their current values.
                        _item = DeSerializer.ReadItem();
                        if (_item.Name == "Command") {
                            Command = _item.ValueAsString;
                        } else if (_item.Name == "FileName") {
                            FileName = _item.ValueAsString;
                        } else if (_item.Name == "ErrorMessage") {
                            ErrorMessage = _item.ValueAsString;
                        }
                        break;
                    default:
                        // Any item type other than a section or a name-value stops
                        // deserialization.
                        throw new System.Exception("Invalid item type");

                }
            }
            DeSerializer.ReadEndSection();

        }
    }
}
