/*
 * Holds three purge settings: an on/off flag, a count, and a DeleteOldType unit. It turns the
 * count and unit into a cutoff date through PurgeOptions.PurgeOldestDate. Each setter raises
 * Changed only when the value really differs. GenericSerialize writes the three values as
 * name/value pairs inside a named section. GenericDeSerialize reads them back in any order,
 * skipping nested sections and unrecognised names, and Clone copies them into a new instance.
 */
using System;
using TORTALIX.General;

namespace TORTALIX.ArchiveCommon
{
    public class PurgeArchiveDeleteOptions: ISupportsObjectGenericSerializer, ICloneable
    {
        private bool _DeleteNonExistent = true;
        public bool DeleteNonExistent
        {
            get { return _DeleteNonExistent; }
            set
            {
                // Returning early means assigning the current value, such as a deserialized
                // default, never raises Changed.
                if (_DeleteNonExistent == value)
                    return;
                _DeleteNonExistent = value;
                OnChanged();
            }
        }

        private int _DeleteNonExistentNo = 3;
        public int DeleteNonExistentNo
        {
            get { return _DeleteNonExistentNo; }
            set
            {
                if (_DeleteNonExistentNo == value)
                    return;
                _DeleteNonExistentNo = value;
                OnChanged();
            }
        }

        private DeleteOldType _DeleteNonExistentType = DeleteOldType.Years;
        public DeleteOldType DeleteNonExistentType
        {
            get { return _DeleteNonExistentType; }
            set
            {
                if (_DeleteNonExistentType == value)
                    return;
                _DeleteNonExistentType = value;
                OnChanged();
            }
        }
        /// <summary>
        /// Recomputed on every read; with the defaults Years and 3, PurgeOldestDate receives
        /// (Years, 3).
        /// </summary>
        public DateTime PurgeDelNonExistingOldestDate
        {
            get
            {
                return PurgeOptions.PurgeOldestDate(DeleteNonExistentType, DeleteNonExistentNo);
            }
        }

        protected virtual void OnChanged()
        {
            // Changed is raised with a null sender, so a handler cannot tell which instance
            // changed from the arguments.
            if (Changed != null)
                Changed(null, new System.EventArgs());
        }
        public event System.EventHandler Changed;


        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("PurgeArchiveDeleteOptions");
            Serializer.NameValue("DeleteNonExistent", DeleteNonExistent.ToString());
            Serializer.NameValue("DeleteNonExistentNo", DeleteNonExistentNo.ToString());
            Serializer.NameValue("DeleteNonExistentType", DeleteNonExistentType.ToString());
            Serializer.EndSection();
        }

        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("PurgeArchiveDeleteOptions");
            // The loop only peeks at the end-section item, leaving ReadEndSection below to consume
            // it.
            while (true)
            {
                ObjectGenericDeSerializerItem I = DeSerializer.PeekItem();
                if (I.Type == ObjectGenericDeSerializerItemType.EndSection)
                {
                    break;
                }
                else if (I.Type == ObjectGenericDeSerializerItemType.StartSection)
                {
                    // A nested section is skipped whole by consuming its start item and then
                    // reading past its end.
                    DeSerializer.ReadItem();
                    DeSerializer.ReadPastEndSection();
                }
                else if (I.Type == ObjectGenericDeSerializerItemType.NameValue)
                {
                    I = DeSerializer.ReadItem();
                    // A null value leaves the current property as it is, and names not matched
                    // below are ignored.
                    if (I.Value != null)
                    {
                        // Enum.Parse throws if the stored text matches no DeleteOldType name.
                        if (I.Name == "DeleteNonExistent")
                            DeleteNonExistent = I.ValueAsBool;
                        else if (I.Name == "DeleteNonExistentNo")
                            DeleteNonExistentNo = I.ValueAsInt;
                        else if (I.Name == "DeleteNonExistentType")
                            DeleteNonExistentType = (ArchiveCommon.DeleteOldType)Enum.Parse(typeof(ArchiveCommon.DeleteOldType), I.ValueAsString);
                    }
                }
                else
                    throw new Exception("Invalid item type");
            }
            DeSerializer.ReadEndSection();
        }

        public object Clone()
        {
            // The initializer goes through the setters, but the fresh copy has no Changed
            // subscribers yet.
            PurgeArchiveDeleteOptions copy = new PurgeArchiveDeleteOptions()
            {
                DeleteNonExistent = this.DeleteNonExistent,
                DeleteNonExistentNo = this.DeleteNonExistentNo,
                DeleteNonExistentType = this.DeleteNonExistentType
            };
            return copy;
        }
    }
}
