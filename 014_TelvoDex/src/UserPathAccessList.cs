/*
 * List of UserPathAccess entries, written as a UserPathAccessList section with one UserPathAccess
 * subsection per entry in list order. Reading appends one entry per UserPathAccess subsection and
 * ignores everything else. Clone returns a new list holding a clone of every element.
 */
using System;
using System.Collections.Generic;
using TORTALIX.General;

namespace TelvoDex
{
    public class UserPathAccessList : List<UserPathAccess>, ISupportsObjectGenericSerializer, ICloneable
    {
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("UserPathAccessList");
            foreach (UserPathAccess UPA in this)
                UPA.GenericSerialize(Serializer);
            Serializer.EndSection();
        }

        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("UserPathAccessList");
            // Peeking leaves the section end unread until ReadEndSection consumes it; existing
            // entries are kept and loaded ones are appended after them.
            for (ObjectGenericDeSerializerItem I = DeSerializer.PeekItem(); I.Type != ObjectGenericDeSerializerItemType.EndSection; I = DeSerializer.PeekItem())
            {
                switch (I.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if (I.Name == "UserPathAccess")
                        {
                            // Each entry starts from new UserPathAccess(null) and then reads its
                            // own section, including its start marker.
                            UserPathAccess UPA = new UserPathAccess(null);
                            UPA.GenericDeSerialize(DeSerializer);
                            this.Add(UPA);
                        }
                        else
                        {
                            // Other subsections are skipped whole, and stray name-value pairs are
                            // read and dropped, so only UserPathAccess sections change the list.
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        I = DeSerializer.ReadItem();
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
            }
            DeSerializer.ReadEndSection();
        }

        public object Clone()
        {
            UserPathAccessList UPAL = new UserPathAccessList();
            foreach (UserPathAccess UPA in this)
                UPAL.Add((UserPathAccess)UPA.Clone());
            return UPAL;
        }
    }
}
