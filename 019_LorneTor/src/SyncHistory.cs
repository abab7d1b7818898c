/*
 * Keeps the list of sync runs and writes or reads it through the generic serializer. Writing nests
 * every run inside a "Runs" section within a "SyncHistory" section, and each SyncRun writes
 * itself. Reading walks the items with peek-then-read. Sections it does not know are skipped
 * whole, stray name/value items are consumed and ignored, and any other item type throws.
 */
using TORTALIX.General;
using System;
using System.Collections.Generic;

namespace LorneTor
{
    public class SyncHistory : SettingsObjectBase, ISupportsObjectGenericSerializer
    {
        private List<SyncRun> _Runs = new List<SyncRun>();

        public List<SyncRun> Runs
        {
            get { return _Runs; }
            set { _Runs = value; }
        }

        #region ISupportsObjectGenericSerializer Members

        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("SyncHistory");

            Serializer.StartSection("Runs");

            foreach (SyncRun Run in Runs)
            {
                Run.GenericSerialize(Serializer);
            }

            Serializer.EndSection();

            Serializer.EndSection();
        }

        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("SyncHistory");

            // PeekItem looks ahead without consuming, so the loop stops on the section's end
            // marker and ReadEndSection then consumes it.
            ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();

            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if (Item.Name == "Runs")
                        {
                            DeSerializeRuns(DeSerializer);
                        }
                        else
                        {
                            // ReadItem consumes the unknown section's start and ReadPastEndSection
                            // skips its contents, keeping the reader aligned for the next item.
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
        /// Runs are appended to the current list, which is not cleared first, so loading into a
        /// history that already holds runs keeps those runs. Each "SyncRun" section is handed to a
        /// new SyncRun, which consumes it.
        /// </summary>
        private void DeSerializeRuns(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("Runs");

            ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();

            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if (Item.Name == "SyncRun")
                        {
                            SyncRun Run = new SyncRun();
                            Run.GenericDeSerialize(DeSerializer);
                            this.Runs.Add(Run);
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

        #endregion
    }
}
