using System;
using System.Collections.ObjectModel;
using TORTALIX.General;

namespace LorneTor
{
    /// <summary>
    /// A file on one side of a pair whose size and CRC32 are kept when it is chosen. The plan
    /// (SyncTreeCreator) compares them with the file as it is now; any change points to a virus
    /// altering files, and the sync is stopped.
    /// </summary>
    public class InfectionDetectionControlFile : ICloneable
    {
        private string _FileName;
        private Side _Side;
        private long _FileSize;
        private uint _FileCrc32;

        /// <summary>
        /// Relative to the pair's location path on Side.
        /// </summary>
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        public Side Side
        {
            get { return _Side; }
            set { _Side = value; }
        }

        public long FileSize
        {
            get { return _FileSize; }
            set { _FileSize = value; }
        }

        public uint FileCrc32
        {
            get { return _FileCrc32; }
            set { _FileCrc32 = value; }
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("InfectionDetectionControlFile");
            Serializer.NameValue("FileName", FileName);
            Serializer.NameValue("Side", Side.ToString());
            Serializer.NameValueLong("FileSize", FileSize);
            Serializer.NameValue("FileCrc32", FileCrc32.ToString());
            Serializer.EndSection();
        }

        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("InfectionDetectionControlFile");
            ObjectGenericDeSerializerItem Item;
            for (Item = DeSerializer.PeekItem(); Item.Type != ObjectGenericDeSerializerItemType.EndSection; Item = DeSerializer.PeekItem())
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        DeSerializer.ReadItem();
                        DeSerializer.ReadPastEndSection();
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        switch (Item.Name)
                        {
                            case "FileName":
                                FileName = Item.ValueAsString;
                                break;
                            case "Side":
                                Side = (Side)Enum.Parse(typeof(Side), Item.ValueAsString);
                                break;
                            case "FileSize":
                                FileSize = Item.ValueAsLong;
                                break;
                            case "FileCrc32":
                                FileCrc32 = Item.ValueAsUInt;
                                break;
                        }
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
            }
            DeSerializer.ReadEndSection();
        }
    }

    /// <summary>
    /// The control files of one pair. Every change marks the pair, and so the project, as changed.
    /// </summary>
    public class InfectionDetectionControlFiles : Collection<InfectionDetectionControlFile>
    {
        private SyncPair _SyncPair;

        public InfectionDetectionControlFiles(SyncPair SyncPair)
        {
            _SyncPair = SyncPair;
        }

        protected override void InsertItem(int index, InfectionDetectionControlFile item)
        {
            base.InsertItem(index, item);
            _SyncPair.NotifyChanged();
        }

        protected override void SetItem(int index, InfectionDetectionControlFile item)
        {
            base.SetItem(index, item);
            _SyncPair.NotifyChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            _SyncPair.NotifyChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _SyncPair.NotifyChanged();
        }

        /// <summary>
        /// Reads the section SyncPair.GenericSerialize writes around the files.
        /// </summary>
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("InfectionDetectionControlFiles");
            ObjectGenericDeSerializerItem Item;
            for (Item = DeSerializer.PeekItem(); Item.Type != ObjectGenericDeSerializerItemType.EndSection; Item = DeSerializer.PeekItem())
            {
                if (Item.Type == ObjectGenericDeSerializerItemType.StartSection && Item.Name == "InfectionDetectionControlFile")
                {
                    InfectionDetectionControlFile ControlFile = new InfectionDetectionControlFile();
                    ControlFile.GenericDeSerialize(DeSerializer);
                    Add(ControlFile);
                }
                else
                {
                    DeSerializer.ReadItem();
                    if (Item.Type == ObjectGenericDeSerializerItemType.StartSection)
                    {
                        DeSerializer.ReadPastEndSection();
                    }
                }
            }
            DeSerializer.ReadEndSection();
        }
    }
}
