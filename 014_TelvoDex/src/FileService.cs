/*
 * Defines the request parameters and result payloads for a file server service, covering existence
 * checks, space queries, file and directory changes, directory listings and block-wise file
 * retrieval. Each class exposes its fields in two ways. One is the [DataContract]/[DataMember]
 * properties used by the DataContractSerializer. The other is a pair of overrides that write and
 * read named values through the TORTALIX.General generic serializer. On write, every override
 * calls the base first and then emits its own values. On read, every item reaches the base
 * override before the class picks out its own names, and unmatched names are ignored.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Collections.Generic;
using TORTALIX.General;

#pragma warning disable 1591  // Disable missing documentation warning

namespace TelvoDex
{

    /// <summary>
    /// Request carrying a single file name on top of whatever session items
    /// FileServerServiceSessionParameter serializes itself.
    /// </summary>
    [DataContract()]
    public class FileExistsParameter : FileServerServiceSessionParameter
    {

        private string _FileName;

        [DataMember()]
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        /// <summary>
        /// The base call runs first so inherited session items precede FileName in the output; the
        /// key written here must lowercase to the "filename" label tested on read.
        /// </summary>
        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);
            Serializer.NameValue("FileName", FileName);
        }

        /// <summary>
        /// Called once per named item. The base sees every item first, so base and derived fields
        /// can be filled from the same stream without either consuming items the other needs.
        /// </summary>
        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            // The name is lowercased before comparing, so "FileName" and "FILENAME" both match;
            // any other name is skipped, leaving FileName at its current value, which is null on a
            // fresh object.
            if (Item.Name.ToLower() == "filename")
                FileName = Item.ValueAsString;
        }


    }


    /// <summary>
    /// Same single-string pattern as FileExistsParameter, keyed "DirPath" instead of "FileName".
    /// </summary>
    [DataContract()]
    public class DirExistsParameter : FileServerServiceSessionParameter
    {

        private string _DirPath;

        [DataMember()]
        public string DirPath
        {
            get { return _DirPath; }
            set { _DirPath = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);
            Serializer.NameValue("DirPath", DirPath);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            // Case-insensitive match on the path key; all other items are left to the base and
            // otherwise ignored.
            if (Item.Name.ToLower() == "dirpath")
                DirPath = Item.ValueAsString;
        }


    }

    /// <summary>
    /// Carries exactly the same items as DirExistsParameter, so nothing in the serialized values
    /// tells the two apart; the receiver must already know which class to construct before
    /// deserializing.
    /// </summary>
    [DataContract()]
    public class FreeSpaceParameter : FileServerServiceSessionParameter
    {

        private string _DirPath;

        [DataMember()]
        public string DirPath
        {
            get { return _DirPath; }
            set { _DirPath = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);
            Serializer.NameValue("DirPath", DirPath);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            if (Item.Name.ToLower() == "dirpath")
                DirPath = Item.ValueAsString;
        }


    }

    /// <summary>
    /// Identical in shape to FreeSpaceParameter; only the class type distinguishes the two
    /// requests.
    /// </summary>
    [DataContract()]
    public class TotalSpaceParameter : FileServerServiceSessionParameter
    {

        private string _DirPath;

        [DataMember()]
        public string DirPath
        {
            get { return _DirPath; }
            set { _DirPath = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);
            Serializer.NameValue("DirPath", DirPath);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            if (Item.Name.ToLower() == "dirpath")
                DirPath = Item.ValueAsString;
        }


    }

    /// <summary>
    /// Request pairing a file name with a DateTime, the only parameter here whose second value uses
    /// the DateTime-specific writer.
    /// </summary>
    [DataContract()]
    public class SetFileLastWriteTimeParameter : FileServerServiceSessionParameter
    {

        private string _FileName;

        [DataMember()]
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        private DateTime _LastWriteTime;

        [DataMember()]
        public DateTime LastWriteTime
        {
            get { return _LastWriteTime; }
            set { _LastWriteTime = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);
            Serializer.NameValue("FileName", FileName);
            // Written with NameValueDateTime and read back with ValueAsDateTime, so both ends go
            // through the serializer's dedicated DateTime handling rather than the generic
            // overload.
            Serializer.NameValueDateTime("LastWriteTime", LastWriteTime);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            // The lowercased name selects the field; there is no default branch, so extra or
            // unknown items are tolerated and do not raise errors.
            switch (Item.Name.ToLower())
            {
                case "filename":
                    FileName = Item.ValueAsString;
                    break;
                case "lastwritetime":
                    LastWriteTime = Item.ValueAsDateTime;
                    break;
            }
        }
    }

    /// <summary>
    /// Single-path request for removing a file, same shape as FileExistsParameter.
    /// </summary>
    [DataContract()]
    public class DeleteFileParameter : FileServerServiceSessionParameter
    {

        private string _FileName;

        [DataMember()]
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);
            Serializer.NameValue("FileName", FileName);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            if (Item.Name.ToLower() == "filename")
                FileName = Item.ValueAsString;
        }


    }


    /// <summary>
    /// Two-path request. The order in which OldFileName and NewFileName arrive does not matter on
    /// read, because each item is matched by name rather than by position.
    /// </summary>
    [DataContract()]
    public class MoveFileParameter : FileServerServiceSessionParameter
    {

        private string _OldFileName;

        [DataMember()]
        public string OldFileName
        {
            get { return _OldFileName; }
            set { _OldFileName = value; }
        }

        private string _NewFileName;

        [DataMember()]
        public string NewFileName
        {
            get { return _NewFileName; }
            set { _NewFileName = value; }
        }

        /// <summary>
        /// Writes the source path before the target path; the reader does not depend on this order.
        /// </summary>
        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);
            Serializer.NameValue("OldFileName", OldFileName);
            Serializer.NameValue("NewFileName", NewFileName);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            switch (Item.Name.ToLower())
            {
                case "oldfilename":
                    OldFileName = Item.ValueAsString;
                    break;
                case "newfilename":
                    NewFileName = Item.ValueAsString;
                    break;
            }
        }
    }


    /// <summary>
    /// Source/destination pair with the same structure as MoveFileParameter but under different
    /// keys, so the two cannot be confused when read.
    /// </summary>
    [DataContract()]
    public class CopyFileParameter : FileServerServiceSessionParameter
    {

        private string _SourceFileName;

        [DataMember()]
        public string SourceFileName
        {
            get { return _SourceFileName; }
            set { _SourceFileName = value; }
        }

        private string _DestFileName;

        [DataMember()]
        public string DestFileName
        {
            get { return _DestFileName; }
            set { _DestFileName = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);
            Serializer.NameValue("SourceFileName", SourceFileName);
            Serializer.NameValue("DestFileName", DestFileName);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            switch (Item.Name.ToLower())
            {
                case "sourcefilename":
                    SourceFileName = Item.ValueAsString;
                    break;
                case "destfilename":
                    DestFileName = Item.ValueAsString;
                    break;
            }
        }
    }

    /// <summary>
    /// Single-path directory request, same wire shape as DirExistsParameter.
    /// </summary>
    [DataContract()]
    public class CreateDirParameter : FileServerServiceSessionParameter
    {

        private string _DirPath;

        [DataMember()]
        public string DirPath
        {
            get { return _DirPath; }
            set { _DirPath = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);
            Serializer.NameValue("DirPath", DirPath);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            if (Item.Name.ToLower() == "dirpath")
                DirPath = Item.ValueAsString;
        }


    }



    /// <summary>
    /// Directory path plus a flag; when the "DeleteContent" item is absent the flag keeps its
    /// default of false, because the reader only assigns it on a matching name.
    /// </summary>
    [DataContract()]
    public class DeleteDirParameter : FileServerServiceSessionParameter
    {

        private string _DirPath;

        [DataMember()]
        public string DirPath
        {
            get { return _DirPath; }
            set { _DirPath = value; }
        }

        private bool _DeleteContent;

        [DataMember()]
        public bool DeleteContent
        {
            get { return _DeleteContent; }
            set { _DeleteContent = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);
            Serializer.NameValue("DirPath", DirPath);
            // The bool goes through the bool-specific writer and is read with ValueAsBool, so both
            // ends agree on its representation.
            Serializer.NameValueBool("DeleteContent", DeleteContent);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);
            switch (Item.Name.ToLower())
            {
                case "dirpath":
                    DirPath = Item.ValueAsString;
                    break;
                case "deletecontent":
                    DeleteContent = Item.ValueAsBool;
                    break;
            }
        }
    }

    /// <summary>
    /// Old/new directory path pair, matched by name on read just like MoveFileParameter.
    /// </summary>
    [DataContract()]
    public class MoveDirParameter : FileServerServiceSessionParameter
    {

        private string _OldDirPath;

        [DataMember()]
        public string OldDirPath
        {
            get { return _OldDirPath; }
            set { _OldDirPath = value; }
        }

        private string _NewDirPath;

        [DataMember()]
        public string NewDirPath
        {
            get { return _NewDirPath; }
            set { _NewDirPath = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);
            Serializer.NameValue("OldDirPath", OldDirPath);
            Serializer.NameValue("NewDirPath", NewDirPath);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            switch (Item.Name.ToLower())
            {
                case "olddirpath":
                    OldDirPath = Item.ValueAsString;
                    break;
                case "newdirpath":
                    NewDirPath = Item.ValueAsString;
                    break;
            }
        }
    }



    /// <summary>
    /// Source/destination directory pair; keys differ from CopyFileParameter, so a mislabeled class
    /// would simply leave its fields unset instead of misreading them.
    /// </summary>
    [DataContract()]
    public class CopyDirParameter : FileServerServiceSessionParameter
    {

        private string _SourceDirPath;

        [DataMember()]
        public string SourceDirPath
        {
            get { return _SourceDirPath; }
            set { _SourceDirPath = value; }
        }

        private string _DestDirPath;

        [DataMember()]
        public string DestDirPath
        {
            get { return _DestDirPath; }
            set { _DestDirPath = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);
            Serializer.NameValue("SourceDirPath", SourceDirPath);
            Serializer.NameValue("DestDirPath", DestDirPath);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            switch (Item.Name.ToLower())
            {
                case "sourcedirpath":
                    SourceDirPath = Item.ValueAsString;
                    break;
                case "destdirpath":
                    DestDirPath = Item.ValueAsString;
                    break;
            }
        }
    }

    /// <summary>
    /// One directory entry in a listing. It implements ISupportsObjectGenericSerializer directly
    /// instead of deriving from the session or result bases, so it writes its own "DI" section
    /// wrapper and must read the same wrapper back.
    /// </summary>
    [DataContract()]
    public class DirListItem : ISupportsObjectGenericSerializer
    {

        /// <summary>
        /// Copies a DirectoryListItem into transport form. Creation and write times are taken as
        /// UTC values, and Attributes is cast to Int32 so both serializers carry it as a plain
        /// integer.
        /// </summary>
        public DirListItem(DirectoryListItem Item)
        {
            FileName = Item.FileName;
            Attributes = (Int32)Item.Info.Attributes;
            CreationTime = Item.Info.CreationTimeUtc;
            LastWriteTime = Item.Info.LastWriteTimeUtc;
            Size = Item.Info.Size;
        }

        /// <summary>
        /// Needed by GetDirListResult.GenericDeSerializeSection, which creates an empty entry and
        /// then fills it from the stream.
        /// </summary>
        public DirListItem()
        {
        }

        private string _FileName;

        [DataMember()]
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        private Int32 _Attributes;

        [DataMember()]
        public Int32 Attributes
        {
            get { return _Attributes; }
            set { _Attributes = value; }
        }

        private DateTime _CreationTime;

        [DataMember()]
        public DateTime CreationTime
        {
            get { return _CreationTime; }
            set { _CreationTime = value; }
        }

        private DateTime _LastWriteTime;

        [DataMember()]
        public DateTime LastWriteTime
        {
            get { return _LastWriteTime; }
            set { _LastWriteTime = value; }
        }

        private Int64 _Size;

        [DataMember()]
        public Int64 Size
        {
            get { return _Size; }
            set { _Size = value; }
        }


        /// <summary>
        /// Emits one "DI" section holding five named values, each written with its type-specific
        /// method. StartSection and EndSection are paired here so the enclosing "Items" section
        /// stays balanced.
        /// </summary>
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("DI");
            Serializer.NameValue("FileName", FileName);
            Serializer.NameValueInt("Attributes", Attributes);
            Serializer.NameValueDateTime("CreationTime", CreationTime);
            Serializer.NameValueDateTime("LastWriteTime", LastWriteTime);
            Serializer.NameValueLong("Size", Size);
            Serializer.EndSection();
        }

        /// <summary>
        /// Expects the deserializer to sit at the start of a "DI" section. The loop peeks instead
        /// of reading, so the closing EndSection is left in place until ReadEndSection consumes it
        /// after the loop.
        /// </summary>
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {

            DeSerializer.ReadSectionStart("DI");

            ObjectGenericDeSerializerItem Item;

            Item = DeSerializer.PeekItem();
            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    // A nested section inside an entry is not understood. ReadItem consumes its
                    // start and ReadPastEndSection skips through its end, so the whole section is
                    // passed over instead of aborting the read.
                    case ObjectGenericDeSerializerItemType.StartSection:
                        {
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                            break;
                        }

                    case ObjectGenericDeSerializerItemType.NameValue:
                        {
                            Item = DeSerializer.ReadItem();
                            // Unlike the parameter classes, names here are compared exactly and
                            // case-sensitively; only "FileName", "Attributes", "CreationTime",
                            // "LastWriteTime" and "Size" are taken, and any other name is read and
                            // dropped.
                            switch (Item.Name)
                            {
                                case "FileName":
                                    FileName = Item.ValueAsString;
                                    break;
                                case "Attributes":
                                    Attributes = Item.ValueAsInt;
                                    break;
                                case "CreationTime":
                                    CreationTime = Item.ValueAsDateTime;
                                    break;
                                case "LastWriteTime":
                                    LastWriteTime = Item.ValueAsDateTime;
                                    break;
                                case "Size":
                                    Size = Item.ValueAsLong;
                                    break;
                            }
                            break;
                        }
                    // Anything other than a nested section or a named value, with EndSection
                    // already excluded by the loop condition, stops deserialization with an
                    // exception.
                    default:
                        {
                            throw new Exception("Invalid item type");
                        }
                }
                // Re-peek so the while condition sees the next item without consuming it.
                Item = DeSerializer.PeekItem();
            }

            // Consumes the "DI" closer, so the caller's next peek lands on the following entry or
            // on the end of the "Items" section.
            DeSerializer.ReadEndSection();

        }

    }

    /// <summary>
    /// Listing result whose entries travel as a nested "Items" section rather than as named values.
    /// </summary>
    [DataContract()]
    public class GetDirListResult : FileServerServiceResult
    {

        private DirListItem[] _Items;

        [DataMember()]
        public DirListItem[] Items
        {
            get { return _Items; }
            set { _Items = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);
            // A null Items writes no section at all, while an empty array writes an empty "Items"
            // section. On a fresh object the first reads back as null and the second as a
            // zero-length array, so the two cases stay distinguishable.
            if (Items != null)
            {
                Serializer.StartSection("Items");
                foreach (DirListItem Item in Items)
                {
                    Item.GenericSerialize(Serializer);
                }
                Serializer.EndSection();
            }
        }

        /// <summary>
        /// Only delegates to the base, because Items arrive as a section and are handled in
        /// GenericDeSerializeSection.
        /// </summary>
        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);
        }

        /// <summary>
        /// Returns true once it has consumed the whole "Items" section; for any other section name
        /// it returns false without reading anything, leaving that section to the caller's own
        /// handling.
        /// </summary>
        protected override bool GenericDeSerializeSection(string SectionName, ObjectGenericDeSerializer DeSerializer)
        {
            if (SectionName == "Items")
            {
                DeSerializer.ReadSectionStart("Items");

                ObjectGenericDeSerializerItem Item;

                // Example with two entries: the peek sees the first "DI" start rather than
                // EndSection, so the first DirListItem reads its full block. The next peek sees
                // the second "DI" start, and that entry is read. The following peek sees
                // EndSection, the loop exits and Items has length 2.
                Item = DeSerializer.PeekItem();
                List<DirListItem> TheDirListItems = new List<DirListItem>();

                while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
                {
                    DirListItem TheDirListItem = new DirListItem();
                    // Every child must be a "DI" section, because DirListItem.GenericDeSerialize
                    // calls ReadSectionStart("DI") itself and consumes through its own end.
                    TheDirListItem.GenericDeSerialize(DeSerializer);
                    TheDirListItems.Add(TheDirListItem);
                    Item = DeSerializer.PeekItem(); 
                }

                DeSerializer.ReadEndSection();

                // Entries are collected in a list and then converted, so Items is replaced as a
                // whole rather than appended to any earlier value.
                Items = TheDirListItems.ToArray();

                return true;

            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Result carrying one bool in addition to the base result items.
    /// </summary>
    [DataContract()]
    public class ExistsResult : FileServerServiceResult
    {

        private bool _Exists;

        [DataMember()]
        public bool Exists
        {
            get { return _Exists; }
            set { _Exists = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);
            Serializer.NameValueBool("Exists", Exists);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);
            // Case-insensitive match; when the item is absent Exists keeps false.
            if (Item.Name.ToLower() == "exists")
                Exists = Item.ValueAsBool;
        }
    }

    /// <summary>
    /// Result carrying one long, written with NameValueLong and read with ValueAsLong so both sides
    /// use the 64-bit accessors.
    /// </summary>
    [DataContract()]
    public class CapacityResult : FileServerServiceResult
    {

        private long _Capacity;

        [DataMember()]
        public long Capacity
        {
            get { return _Capacity; }
            set { _Capacity = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);
            Serializer.NameValueLong("Capacity", Capacity);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);
            if (Item.Name.ToLower() == "capacity")
                Capacity = Item.ValueAsLong;
        }

    }


    /// <summary>
    /// Request opening a file retrieval. Note the key "Filename", whose lowercase form still
    /// matches the "filename" case on read.
    /// </summary>
    [DataContract()]
    public class GetFileStartParameter : FileServerServiceSessionParameter
    {

        private string _Filename;

        [DataMember()]
        public string Filename
        {
            get { return _Filename; }
            set { _Filename = value; }
        }

        private bool _ZipData;

        [DataMember()]
        public bool ZipData
        {
            get { return _ZipData; }
            set { _ZipData = value; }
        }

        private bool _SendSig;

        [DataMember()]
        public bool SendSig
        {
            get { return _SendSig; }
            set { _SendSig = value; }
        }

        private long _SigSize;

        [DataMember()]
        public long SigSize
        {
            get { return _SigSize; }
            set { _SigSize = value; }
        }

        private byte[] _SigMD5Hash;

        [DataMember()]
        public byte[] SigMD5Hash
        {
            get { return _SigMD5Hash; }
            set { _SigMD5Hash = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);

            Serializer.NameValue("Filename", Filename);
            Serializer.NameValueBool("ZipData", ZipData);
            Serializer.NameValueBool("SendSig", SendSig);
            Serializer.NameValueLong("SigSize", SigSize);
            // The byte array goes through the generic NameValue overload; the reader recovers it
            // by casting Item.Value.
            Serializer.NameValue("SigMD5Hash", SigMD5Hash);

        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            switch (Item.Name.ToLower())
            {
                case "filename":
                    Filename = Item.ValueAsString;
                    break;
                case "zipdata":
                    ZipData = Item.ValueAsBool;
                    break;
                case "sendsig":
                    SendSig = Item.ValueAsBool;
                    break;
                case "sigsize":
                    SigSize = Item.ValueAsLong;
                    break;
                case "sigmd5hash":
                    // A direct cast yields null when the stored value is null and throws
                    // InvalidCastException when it is any other type, so this item must come back
                    // from the deserializer as a byte array.
                    SigMD5Hash = (byte[])Item.Value;
                    break;
            }


        }
    }



    /// <summary>
    /// Request identified only by a TransferId Guid, the same type that GetFileStartResult returns
    /// in its TransferId and PutSigTransferId fields.
    /// </summary>
    [DataContract()]
    public class GetFilePutSignatureFinishParameter : FileServerServiceSessionParameter
    {

        private Guid _TransferId;

        [DataMember()]
        public Guid TransferId
        {
            get { return _TransferId; }
            set { _TransferId = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);

            Serializer.NameValue("TransferId", TransferId);

        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            // ValueAsGuid converts the item back to a Guid; when the item is missing, TransferId
            // keeps its default.
            if (Item.Name.ToLower() == "transferid")
                TransferId = Item.ValueAsGuid;

        }
    }



    /// <summary>
    /// Request for one block of a transfer: which transfer, where to start, and how many bytes to
    /// ask for.
    /// </summary>
    [DataContract()]
    public class GetFileBlockParameter : FileServerServiceSessionParameter
    {

        private Guid _TransferId;

        [DataMember()]
        public Guid TransferId
        {
            get { return _TransferId; }
            set { _TransferId = value; }
        }

        private long _StartOffset;

        [DataMember()]
        public long StartOffset
        {
            get { return _StartOffset; }
            set { _StartOffset = value; }
        }

        private int _BlockSize;

        [DataMember()]
        public int BlockSize
        {
            get { return _BlockSize; }
            set { _BlockSize = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);

            // All three values use the generic NameValue overloads but are read with ValueAsGuid,
            // ValueAsLong and ValueAsInt. The generic writer must therefore round-trip each value
            // in a form those accessors accept.
            Serializer.NameValue("TransferId", TransferId);
            Serializer.NameValue("StartOffset", StartOffset);
            Serializer.NameValue("BlockSize", BlockSize);


        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            switch (Item.Name.ToLower())
            {
                case "transferid":
                    TransferId = Item.ValueAsGuid;
                    break;
                case "startoffset":
                    StartOffset = Item.ValueAsLong;
                    break;
                case "blocksize":
                    // BlockSize is an int while StartOffset is a long, so offsets can exceed the
                    // 32-bit range even though a single block size cannot.
                    BlockSize = Item.ValueAsInt;
                    break;
            }
        }
    }



    /// <summary>
    /// Request carrying only a TransferId, with the same shape as
    /// GetFilePutSignatureFinishParameter.
    /// </summary>
    [DataContract()]
    public class GetFileFinishParameter : FileServerServiceSessionParameter
    {

        private Guid _TransferId;

        [DataMember()]
        public Guid TransferId
        {
            get { return _TransferId; }
            set { _TransferId = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);
            Serializer.NameValue("TransferId", TransferId);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            if (Item.Name.ToLower() == "transferid")
                TransferId = Item.ValueAsGuid;
        }
    }



    /// <summary>
    /// Reply to GetFileStartParameter, holding the Guid later requests carry as TransferId, a
    /// second Guid kept separately as PutSigTransferId, two long sizes, a Zipped flag, the last
    /// write time and a byte-array hash.
    /// </summary>
    [DataContract()]
    public class GetFileStartResult : FileServerServiceResult
    {

        private Guid _TransferId;

        [DataMember()]
        public Guid TransferId
        {
            get { return _TransferId; }
            set { _TransferId = value; }
        }

        private bool _Zipped;

        [DataMember()]
        public bool Zipped
        {
            get { return _Zipped; }
            set { _Zipped = value; }
        }

        private long _Size;

        [DataMember()]
        public long Size
        {
            get { return _Size; }
            set { _Size = value; }
        }

        private long _OriginalSize;

        [DataMember()]
        public long OriginalSize
        {
            get { return _OriginalSize; }
            set { _OriginalSize = value; }
        }

        private DateTime _LastWriteTime;

        [DataMember()]
        public DateTime LastWriteTime
        {
            get { return _LastWriteTime; }
            set { _LastWriteTime = value; }
        }

        private byte[] _MD5Hash;

        [DataMember()]
        public byte[] MD5Hash
        {
            get { return _MD5Hash; }
            set { _MD5Hash = value; }
        }

        private Guid _PutSigTransferId;

        [DataMember()]
        public Guid PutSigTransferId
        {
            get { return _PutSigTransferId; }
            set { _PutSigTransferId = value; }
        }

        /// <summary>
        /// Every value except LastWriteTime goes through a generic NameValue overload; on read,
        /// each field's accessor is chosen by its name in the switch below.
        /// </summary>
        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);

            Serializer.NameValue("TransferId", TransferId);
            Serializer.NameValue("Zipped", Zipped);
            Serializer.NameValue("Size", Size);
            Serializer.NameValue("OriginalSize", OriginalSize);
            Serializer.NameValueDateTime("LastWriteTime", LastWriteTime);
            Serializer.NameValue("MD5Hash", MD5Hash);
            Serializer.NameValue("PutSigTransferId", PutSigTransferId);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            switch (Item.Name.ToLower())
            {
                case "transferid":
                    TransferId = Item.ValueAsGuid;
                    break;
                case "zipped":
                    Zipped = Item.ValueAsBool;
                    break;
                case "size":
                    Size = Item.ValueAsLong;
                    break;
                case "originalsize":
                    OriginalSize = Item.ValueAsLong;
                    break;
                case "lastwritetime":
                    LastWriteTime = Item.ValueAsDateTime;
                    break;
                case "md5hash":
                    // Cast from Item.Value as with the other byte arrays: null passes through, and
                    // any non-byte[] value throws.
                    MD5Hash = (byte[])Item.Value;
                    break;
                case "putsigtransferid":
                    PutSigTransferId = Item.ValueAsGuid;
                    break;
            }
        }
    }

    /// <summary>
    /// Result holding a long size and a byte-array hash; both values are written with the generic
    /// overloads and recovered by name.
    /// </summary>
    [DataContract()]
    public class GetFilePutSignatureFinishResult : FileServerServiceResult
    {

        private Int64 _DeltaSize;

        [DataMember()]
        public Int64 DeltaSize
        {
            get { return _DeltaSize; }
            set { _DeltaSize = value; }
        }

        private byte[] _DeltaMD5Hash;

        [DataMember()]
        public byte[] DeltaMD5Hash
        {
            get { return _DeltaMD5Hash; }
            set { _DeltaMD5Hash = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);
            Serializer.NameValue("DeltaSize", DeltaSize);
            Serializer.NameValue("DeltaMD5Hash", DeltaMD5Hash);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            switch (Item.Name.ToLower())
            {
                case "deltasize":
                    DeltaSize = Item.ValueAsLong;
                    break;
                case "deltamd5hash":
                    DeltaMD5Hash = (byte[])Item.Value;
                    break;
            }

        }
    }



    /// <summary>
    /// Reply to GetFileBlockParameter. NextBlockStartOffset is a long like StartOffset, so it can
    /// be passed straight into the next request, and EndOfFile is a separate flag rather than being
    /// derived from Data's length.
    /// </summary>
    [DataContract()]
    public class GetFileBlockResult : FileServerServiceResult
    {
        private byte[] _Data;

        [DataMember()]
        public byte[] Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        private byte[] _MD5Hash;

        [DataMember()]
        public byte[] MD5Hash
        {
            get { return _MD5Hash; }
            set { _MD5Hash = value; }
        }

        private Int64 _NextBlockStartOffset;

        [DataMember()]
        public Int64 NextBlockStartOffset
        {
            get { return _NextBlockStartOffset; }
            set { _NextBlockStartOffset = value; }
        }

        private bool _EndOfFile;

        [DataMember()]
        public bool EndOfFile
        {
            get { return _EndOfFile; }
            set { _EndOfFile = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);

            // Data and MD5Hash are written through the generic overload and come back via byte[]
            // casts in the reader; a null Data is written as is and reads back as null.
            Serializer.NameValue("Data", Data);
            Serializer.NameValue("MD5Hash", MD5Hash);
            Serializer.NameValue("NextBlockStartOffset", NextBlockStartOffset);
            Serializer.NameValue("EndOfFile", EndOfFile);

        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            // Names are matched after lowercasing, so "NextBlockStartOffset" is found under
            // "nextblockstartoffset"; unmatched items leave the corresponding fields at their
            // defaults.
            switch (Item.Name.ToLower())
            {
                case "data":
                    Data = (byte[])Item.Value;
                    break;
                case "md5hash":
                    MD5Hash = (byte[])Item.Value;
                    break;
                case "nextblockstartoffset":
                    NextBlockStartOffset = Item.ValueAsLong;
                    break;
                case "endoffile":
                    EndOfFile = Item.ValueAsBool;
                    break;
            }
        }
    }



}
