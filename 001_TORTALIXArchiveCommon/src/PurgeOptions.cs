/*
 * Describes one purge profile: whether to delete revisions older than a count of days, weeks,
 * months or years, and whether and at what granularity to thin out. It also holds a minimum
 * revision count that is passed to both passes. Each setter raises Changed only on a real change,
 * which ArchiveCommonOptions listens to. The profile serializes into its own "PurgeOptions"
 * section.
 */
using System;
using System.Windows.Forms;
using TORTALIX.General;

namespace TORTALIX.ArchiveCommon
{
    public class PurgeOptions: ISupportsObjectGenericSerializer, ICloneable
    {
        /// <summary>
        /// Raised with a null sender, so a handler cannot tell from the arguments which profile
        /// changed.
        /// </summary>
        public event EventHandler Changed;
        
        /// <summary>
        /// When false, PurgeArchive.Purge skips the thinning pass.
        /// </summary>
        private bool _ThinOut = true;
        public bool ThinOut
        {
            get { return _ThinOut; }
            set
            {
                if(_ThinOut == value) return;
                _ThinOut = value;
                OnChanged();
            }
        }

        /// <summary>
        /// Subtracted from today to give the cutoff date for the thinning pass in
        /// PurgeArchive.Purge.
        /// </summary>
        private int _ThinOutDays = 7;
        public int ThinOutDays
        {
            get { return _ThinOutDays; }
            set
            {
                if(_ThinOutDays == value) return;
                _ThinOutDays = value;
                OnChanged();
            }
        }

        /// <summary>
        /// Selects the one-per-hour through one-per-year thinning mode used by PurgeArchive.Purge.
        /// </summary>
        private ThinOutType _ThinOutType = ThinOutType.Day;
        public ThinOutType ThinOutType
        {
            get { return _ThinOutType; }
            set
            {
                if(_ThinOutType == value) return;
                _ThinOutType = value;
                OnChanged();
            }
        }
        
        private bool _ThinOutDesc = true;
        public bool ThinOutDesc
        {
            get { return _ThinOutDesc; }
            set
            {
                if(_ThinOutDesc == value) return;
                _ThinOutDesc = value;
                OnChanged();
            }
        }

        /// <summary>
        /// When false, PurgeArchive.Purge skips the age pass.
        /// </summary>
        private bool _DeleteOld = true;
        public bool DeleteOld
        {
            get { return _DeleteOld; }
            set
            {
                if(_DeleteOld == value) return;
                _DeleteOld = value;
                OnChanged();
            }
        }

        /// <summary>
        /// Counted in units of DeleteOldType; with the defaults, that means three years.
        /// </summary>
        private int _DeleteOldNo = 3;
        public int DeleteOldNo {
            get { return _DeleteOldNo; }
            set
            {
                if(_DeleteOldNo == value) return;
                _DeleteOldNo = value;
                OnChanged();
            }
        }

        private DeleteOldType _DeleteOldType = DeleteOldType.Years;
        public DeleteOldType DeleteOldType {
            get { return _DeleteOldType; }
            set { 
                if(_DeleteOldType == value) return;
                _DeleteOldType = value;
                OnChanged();
            }
        }
        
        private bool _DeleteOldDesc = true;
        public bool DeleteOldDesc {
            get { return _DeleteOldDesc; }
            set
            {
                if(_DeleteOldDesc == value) return;
                _DeleteOldDesc = value;
                OnChanged();
            }
        }

        /// <summary>
        /// Turns a count and a unit into a cutoff date at midnight. Days are taken as they are,
        /// while weeks, months and years use 7, 30 and 365 days plus one extra day. The default 3
        /// years gives 3 * 365 + 1 = 1096 days before today, 2 weeks gives 15, and 0 days gives
        /// today; an unknown unit throws.
        /// </summary>
        public static DateTime PurgeOldestDate(DeleteOldType DelOldType, int DelOldNo)
        {
            int D;
            switch(DelOldType) {
                case DeleteOldType.Days:
                    D = DelOldNo;
                    break;
                case DeleteOldType.Weeks:
                    D = DelOldNo * 7 + 1;
                    break;
                case DeleteOldType.Months:
                    D = DelOldNo * 30 + 1;
                    break;
				case DeleteOldType.Years:
                    D = DelOldNo * 365 + 1;
                    break;
                default:
                    throw new Exception("Invalid DeleteOldType");
            }
            return DateTime.Today.AddDays(0-D);
        }

        /// <summary>
        /// Computed from the current date on every read, so the cutoff moves forward as days pass.
        /// </summary>
        public DateTime OldestDate
        {
            get { return PurgeOldestDate(DeleteOldType, DeleteOldNo); }
        }
        
        /// <summary>
        /// Passed unchanged to both purge passes in PurgeArchive.Purge.
        /// </summary>
        private int _MinRevisions = 5;
        public int MinRevisions {
            get { return _MinRevisions; }
            set {
                if(_MinRevisions == value) return;
                _MinRevisions = value;
                OnChanged();
            }
        }
		
		protected virtual void OnChanged()
		{
		    if(Changed != null) Changed(null, new EventArgs());
		}

        #region ISupportsObjectGenericSerializer Members

        /// <summary>
        /// Writes every setting as text inside a "PurgeOptions" section. Enums are stored by name,
        /// which GenericDeSerialize parses back with Enum.Parse.
        /// </summary>
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("PurgeOptions");
            Serializer.NameValue("ThinOut", ThinOut.ToString());
            Serializer.NameValue("ThinOutDays", ThinOutDays.ToString());
            Serializer.NameValue("ThinOutType", ThinOutType.ToString());
            Serializer.NameValue("ThinOutDesc", ThinOutDesc.ToString());
            Serializer.NameValue("DeleteOld", DeleteOld.ToString());
            Serializer.NameValue("DeleteOldNo", DeleteOldNo.ToString());
            Serializer.NameValue("DeleteOldType", DeleteOldType.ToString());
            Serializer.NameValue("DeleteOldDesc", DeleteOldDesc.ToString());
            Serializer.NameValue("MinRevisions", MinRevisions.ToString());
            Serializer.EndSection();
        }

        /// <summary>
        /// Reads until the section's EndSection, skipping any nested section and ignoring null
        /// values and unknown names, so missing keys keep their defaults. Enum.Parse throws if a
        /// stored enum name does not match a member. Values pass through the setters, so each
        /// changed value raises Changed.
        /// </summary>
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("PurgeOptions");
            ObjectGenericDeSerializerItem I = DeSerializer.PeekItem();
            for(;I.Type != ObjectGenericDeSerializerItemType.EndSection;I = DeSerializer.PeekItem()) {
                switch(I.Type) {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        DeSerializer.ReadItem();
                        DeSerializer.ReadPastEndSection();
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        I = DeSerializer.ReadItem();
                        if(I.Value != null) {
                            if(I.Name == "ThinOut") {
                                ThinOut = I.ValueAsBool;
                            } else if(I.Name == "ThinOutDays") {
                                ThinOutDays = I.ValueAsInt;
                            } else if(I.Name == "ThinOutType") {
                                ThinOutType = (ThinOutType)Enum.Parse(typeof(ThinOutType), I.ValueAsString);
                            } else if(I.Name == "ThinOutDesc") {
                                ThinOutDesc = I.ValueAsBool;
                            } else if(I.Name == "DeleteOld") {
                                DeleteOld = I.ValueAsBool;
                            } else if(I.Name == "DeleteOldNo") {
                                DeleteOldNo = I.ValueAsInt;
                            } else if(I.Name == "DeleteOldType") {
                                DeleteOldType = (DeleteOldType)Enum.Parse(typeof(DeleteOldType), I.ValueAsString);
                            } else if(I.Name == "DeleteOldDesc") {
                                DeleteOldDesc = I.ValueAsBool;
                            } else if(I.Name == "MinRevisions") {
                                MinRevisions = I.ValueAsInt;
                            }
                        }
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
             }
            DeSerializer.ReadEndSection();
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Copies all nine settings into a new profile through its setters. The copy starts with no
        /// Changed handlers of its own.
        /// </summary>
        public object Clone()
        {
            return new PurgeOptions() {
                ThinOut = ThinOut, ThinOutDays = ThinOutDays, ThinOutType = ThinOutType, ThinOutDesc = ThinOutDesc, 
                DeleteOld = DeleteOld, DeleteOldNo = DeleteOldNo, DeleteOldType = DeleteOldType, DeleteOldDesc = DeleteOldDesc, 
                MinRevisions = MinRevisions
            };
        }

        #endregion
    }
}
