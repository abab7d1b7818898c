/*
 * List of SharedPath entries. It serializes as a SharedPaths section holding one SharedPath
 * subsection per entry, in list order. Reading appends a new entry for each SharedPath subsection
 * found. Clone builds a new list of per-element clones, so edits to the copy's entries leave the
 * original's unchanged.
 */
using System;
using System.Collections.Generic;
using TORTALIX.General;
using System.Security.Cryptography;

namespace TelvoDex
{
    public class SharedPaths : List<SharedPath>, ISupportsObjectGenericSerializer, ICloneable
    {
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("SharedPaths");
            foreach (SharedPath SP in this)
                SP.GenericSerialize(Serializer);
            Serializer.EndSection();
        }

        /// <summary>
        /// Entries are appended without clearing the list first, so reading twice into the same
        /// instance holds both sets.
        /// </summary>
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("SharedPaths");
            for (ObjectGenericDeSerializerItem I = DeSerializer.PeekItem(); I.Type != ObjectGenericDeSerializerItemType.EndSection; I = DeSerializer.PeekItem())
            {
                switch (I.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        // The new entry reads its own section start, so the peeked marker is left
                        // for it; any other subsection is skipped from start to end.
                        if (I.Name == "SharedPath")
                        {
                            SharedPath SP = new SharedPath();
                            SP.GenericDeSerialize(DeSerializer);
                            this.Add(SP);
                        }
                        else
                        {
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        // Stray name-value items are consumed and discarded so the loop can move
                        // on to the next item.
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
            SharedPaths SPE = new SharedPaths();
            foreach (SharedPath SP in this)
                SPE.Add((SharedPath)SP.Clone());
            return SPE;
        }
    }
}
