/*
 * Base for service parameters that write themselves as one named section of name-value items and
 * read the same shape back. GenericSerialize and GenericDeSerialize handle the section framing.
 * Subclasses supply only how items are written and handled, and can optionally take nested
 * sections through GenericDeSerializeSection.
 */
using System;
using System.Security.Cryptography;
using TORTALIX.General;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace TelvoDex
{
    [DataContract]
    public abstract class FileServerServiceParameter : ISupportsObjectGenericSerializer
    {
        protected abstract void GenericSerializeItems(ObjectGenericSerializer Serializer);

        protected abstract void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item);

        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            // The section is named after the concrete class, for example LoginParameter, so
            // renaming a subclass changes what it writes and what its reader accepts.
            Serializer.StartSection(GetType().Name);
            GenericSerializeItems(Serializer);
            Serializer.EndSection();
        }

        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart(GetType().Name);

            for (ObjectGenericDeSerializerItem OI = DeSerializer.PeekItem(); OI.Type != ObjectGenericDeSerializerItemType.EndSection; OI = DeSerializer.PeekItem())
            {
                switch (OI.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        // The default override returns false, so a nested section is skipped
                        // whole: ReadItem consumes its start marker and ReadPastEndSection
                        // consumes everything through its end.
                        if (!GenericDeSerializeSection(OI.Name, DeSerializer))
                        {
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        OI = DeSerializer.ReadItem();
                        GenericDeSerializeItem(OI);
                        break;
                    default:
                        // Anything other than a section start or a name-value pair aborts reading
                        // with an exception.
                        throw new Exception("Invalid item type");
                }
            }
            DeSerializer.ReadEndSection();
        }

        protected virtual bool GenericDeSerializeSection(string SectionName, ObjectGenericDeSerializer DeSerializer) { return false; }
    }
}
