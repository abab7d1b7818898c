using System;
using System.Collections.ObjectModel;
using TORTALIX.General;

namespace LorneTor
{
    /// <summary>
    /// The project files the background service keeps in instant sync. SyncServiceOptions writes
    /// and reads the section around them.
    /// </summary>
    public class ServiceSyncProjects : Collection<string>
    {
        private SyncServiceOptions _Options;

        public ServiceSyncProjects(SyncServiceOptions Options)
        {
            _Options = Options;
        }

        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            foreach (string ProjectFileName in this)
            {
                Serializer.NameValue("Project", ProjectFileName);
            }
        }

        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            Clear();
            ObjectGenericDeSerializerItem Item;
            for (Item = DeSerializer.PeekItem(); Item.Type != ObjectGenericDeSerializerItemType.EndSection; Item = DeSerializer.PeekItem())
            {
                Item = DeSerializer.ReadItem();
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        DeSerializer.ReadPastEndSection();
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        if (Item.Name == "Project")
                        {
                            Add(Item.ValueAsString);
                        }
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
            }
        }
    }
}
