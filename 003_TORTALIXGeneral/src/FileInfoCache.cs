/*
 * Holds a snapshot of a file or directory entry, kept apart from the file system: attribute flags,
 * UTC creation and last-write times, and size. Flag properties test bits of the stored attributes,
 * and the local-time properties convert to and from the stored UTC values. The size strings are
 * formatted by FileTools. GenericSerialize writes a "FileInfo" section, and GenericDeSerialize
 * reads it back; the deserializing constructor also calls it. Directories carry only their
 * attributes in that section.
 */
using System;
using System.IO;
using System.Security;

namespace TORTALIX.General
{
    public class FileInfoCache : ICloneable, ISupportsObjectGenericSerializer
    {
        /// <summary>
        /// Kept as Int32 and cast through Attributes, so combined flags are stored intact.
        /// </summary>
        Int32 _Attributes;
        DateTime _CreationTimeUtc;
        DateTime _LastWriteTimeUtc;
        Int64 _Size;

        public FileInfoCache()
        {
        }

        public FileInfoCache(Boolean Directory)
        {
            if (Directory)
            {
                Attributes = FileAttributes.Directory;
            }
        }

        public FileInfoCache(Boolean Directory, Boolean SymbolicLink)
        {
            if (Directory)
            {
                Attributes = FileAttributes.Directory;
            }
            if (SymbolicLink)
            {
                // Ors ReparsePoint into whatever the Directory argument set, so (true, true)
                // yields Directory | ReparsePoint.
                _Attributes = _Attributes | (int)FileAttributes.ReparsePoint;
            }
        }

        public FileInfoCache(ObjectGenericDeSerializer DeSerializer)
        {
            GenericDeSerialize(DeSerializer);
        }

        public FileAttributes Attributes
        {
            get { return (FileAttributes)_Attributes; }
            set { _Attributes = (Int32)value; }
        }

        /// <summary>
        /// True only when every bit of Filter is set; e.g. Directory | ReparsePoint matches both
        /// Directory and ReparsePoint.
        /// </summary>
        private Boolean AttributesMatchFilter(FileAttributes Filter)
        {
            return ((Attributes & Filter) == Filter);
        }

        public Boolean Directory
        {
            get { return AttributesMatchFilter(FileAttributes.Directory); }
        }

        /// <summary>
        /// Simply the negation of Directory, so any entry without the Directory bit counts as a
        /// file, whatever its other flags.
        /// </summary>
        public Boolean File
        {
            get { return !Directory; }
        }

        public Boolean Normal
        {
            get { return AttributesMatchFilter(FileAttributes.Normal); }
        }

        public Boolean ReadOnly
        {
            get { return AttributesMatchFilter(FileAttributes.ReadOnly); }
        }

        public Boolean Archive
        {
            get { return AttributesMatchFilter(FileAttributes.Archive); }
        }

        public Boolean System
        {
            get { return AttributesMatchFilter(FileAttributes.System); }
        }

        public Boolean Hidden
        {
            get { return AttributesMatchFilter(FileAttributes.Hidden); }
        }

        public Boolean Temporary
        {
            get { return AttributesMatchFilter(FileAttributes.Temporary); }
        }

        public Boolean Encrypted
        {
            get { return AttributesMatchFilter(FileAttributes.Encrypted); }
        }

        public Boolean SymbolicSoftLink
        {
            get { return AttributesMatchFilter(FileAttributes.ReparsePoint); }
        }

        public DateTime CreationTimeUtc
        {
            get { return _CreationTimeUtc; }
            set { _CreationTimeUtc = value; }
        }

        /// <summary>
        /// Converts on every get and set; the stored value stays in UTC.
        /// </summary>
        public DateTime CreationTimeLocal
        {
            get { return CreationTimeUtc.ToLocalTime(); }
            set { CreationTimeUtc = value.ToUniversalTime(); }
        }

        public DateTime LastWriteTimeUtc
        {
            get { return _LastWriteTimeUtc; }
            set { _LastWriteTimeUtc = value; }
        }

        public DateTime LastWriteTimeLocal
        {
            get { return LastWriteTimeUtc.ToLocalTime(); }
            set { LastWriteTimeUtc = value.ToUniversalTime(); }
        }

        public Int64 Size
        {
            get { return _Size; }
            set { _Size = value; }
        }

        public String SizeAsGBStr
        {
            get { return FileTools.BytesToGBStr(Size); }
        }

        public String SizeAsMBStr
        {
            get { return FileTools.BytesToMBStr(Size); }
        }

        public String SizeAsKBStr
        {
            get { return FileTools.BytesToKBStr(Size); }
        }

        public String SizeAsDispStr
        {
            get { return FileTools.BytesToDispStr(Size); }
        }

        public override string ToString()
        {
            // Produces a "D" or "F" marker, then the size in bytes, then the local write time in
            // the current culture's format.
            String Str = StrTools.BoolToStr(Directory, "D", "F");
            Str = Str + " " + Size.ToString();
            Str = Str + " " + LastWriteTimeLocal.ToString();
            return Str;
        }

        /// <summary>
        /// Copies field by field into a new instance; every field is a value type, so the copy
        /// shares nothing with the source.
        /// </summary>
        public Object Clone()
        {
            return new FileInfoCache
            {
                _Attributes = this._Attributes,
                CreationTimeUtc = this.CreationTimeUtc,
                LastWriteTimeUtc = this.LastWriteTimeUtc,
                Size = this.Size
            };
        }

        /// <summary>
        /// Attributes are written by enum name, e.g. "Directory, ReparsePoint", which Enum.Parse
        /// reads back. Times and size are written only for files, so a directory read back keeps
        /// default times and a size of zero.
        /// </summary>
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("FileInfo");
            Serializer.NameValue("Attrib", Attributes.ToString());
            if (File)
            {
                Serializer.NameValue("CTime", DateTools.ToStandardString(CreationTimeUtc));
                Serializer.NameValue("WTime", DateTools.ToStandardString(LastWriteTimeUtc));
                Serializer.NameValue("Size", Size.ToString());
            }
            Serializer.EndSection();
        }

        /// <summary>
        /// Expects the reader at a "FileInfo" section start. It peeks before reading, so the loop
        /// stops at the section end without consuming it. Nested sections are skipped whole,
        /// unknown names are ignored, and any other item type throws. Names that are absent leave
        /// their fields unchanged.
        /// </summary>
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("FileInfo");
            ObjectGenericDeSerializerItem SItem = DeSerializer.PeekItem();
            while (SItem.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (SItem.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        DeSerializer.ReadItem();
                        DeSerializer.ReadPastEndSection();
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        SItem = DeSerializer.ReadItem();
                        if (SItem.Name == "Attrib")
                        {
                            Attributes = (FileAttributes)Enum.Parse(typeof(FileAttributes), SItem.ValueAsString);
                        }
                        else if (SItem.Name == "CTime")
                        {
                            CreationTimeUtc = DateTools.FromStandardString(SItem.ValueAsString);
                        }
                        else if (SItem.Name == "WTime")
                        {
                            LastWriteTimeUtc = DateTools.FromStandardString(SItem.ValueAsString);
                        }
                        else if (SItem.Name == "Size")
                        {
                            // Int64.Parse throws when the text is not a whole number.
                            Size = Int64.Parse(SItem.ValueAsString);
                        }

                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
                SItem = DeSerializer.PeekItem();
            }
            DeSerializer.ReadEndSection();
        }
    }
}
