/*
 * Holds the service's settings, a list of instant-sync projects and a trace flag, and keeps them
 * in one shared store kept in a settings file at an all-users location. SyncServiceOptionsStore
 * wraps a single static SettingsStore, so every caller shares the options instance exposed through
 * Options. The options object writes itself in the generic serializer format and, on reading,
 * fills the project list it created in its constructor instead of replacing it.
 */
using TORTALIX.General;
using System;

namespace LorneTor
{
    public class SyncServiceOptions : SettingsObjectBase,ISupportsObjectGenericSerializer
    {
        private ServiceSyncProjects _InstantSyncProjects;

        /// <summary>
        /// Public way to set the base class's Changed flag from outside the class.
        /// </summary>
        public void NotifyChanged()
        {
            base.Changed = true;
        }

        public ServiceSyncProjects InstantSyncProjects
        {
            get
            {
                return _InstantSyncProjects;
            }
        }


        private bool _InstantSyncTrace;
        public bool InstantSyncTrace
        {
            get
            {
                return _InstantSyncTrace;
            }
            set
            {
                _InstantSyncTrace = value;
            }
        }

        #region ISupportsObjectGenericSerializer implementation
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("SyncServiceOptions");
            // The trace flag is written only when true; on reading, an absent entry leaves the
            // field at its default of false.
            if (this.InstantSyncTrace)
            {
                Serializer.NameValue("InstantSyncTrace", this.InstantSyncTrace.ToString());
            }
            // The project list is wrapped in its own section here, and GenericDeSerialize consumes
            // that wrapper itself, so the list's own methods see only the contents.
            Serializer.StartSection("InstantSyncProjects");
            this.InstantSyncProjects.GenericSerialize(Serializer);
            Serializer.EndSection();

            Serializer.EndSection();
        }

        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("SyncServiceOptions");
            ObjectGenericDeSerializerItem Item;
            Item = DeSerializer.PeekItem();
            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if (Item.Name == "InstantSyncProjects")
                        {
                            DeSerializer.ReadSectionStart("InstantSyncProjects");
                            InstantSyncProjects.GenericDeSerialize(DeSerializer);
                            DeSerializer.ReadEndSection();
                        }
                        else
                        {
                            // Unknown sections are read past, and unknown name-value entries are
                            // consumed and ignored.
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        if (Item.Name == "InstantSyncTrace")
                        {
                            this.InstantSyncTrace = Item.ValueAsBool;
                        }
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
                Item = DeSerializer.PeekItem();
            }
            DeSerializer.ReadEndSection();
        }
        #endregion

        public SyncServiceOptions()
        {
            // Created once here and never replaced; deserializing fills this same instance, which
            // is given this options object.
            _InstantSyncProjects = new ServiceSyncProjects(this);
        }
    }

    public class SyncServiceOptionsStore
    {
        /// <summary>
        /// One store for the process, at the all-users product-level location under the file name
        /// ServiceSettings.xml, to which every static member delegates.
        /// </summary>
        private static SettingsStore<SyncServiceOptions> _OptionsStore = new SettingsStore<SyncServiceOptions>(SettingsStoreLocation.AllUsersProductLevel, "ServiceSettings.xml");
        public static SyncServiceOptions Options
        {
            get
            {
                return _OptionsStore.Settings;
            }
        }

        public static bool Changed
        {
            get
            {
                return _OptionsStore.Changed;
            }
        }

        public static void LoadOptions()
        {
            _OptionsStore.Load(true);
        }

        public static void SaveOptions()
        {
            _OptionsStore.Save();
        }

        public static bool Refresh()
        {
            return _OptionsStore.Refresh();
        }

    }
}
