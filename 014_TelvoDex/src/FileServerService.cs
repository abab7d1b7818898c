/*
 * Defines the data and WCF service contract of a file server: user accounts, shared folders that
 * map public names to local directories with per-user access rules, and the request and reply
 * objects for uploading a file in steps. Each type can be written in two forms. One is its
 * DataContract members for WCF. The other is a hand-written form for the TORTALIX
 * ObjectGenericSerializer, made of named sections that hold name/value items and nested sections.
 * The reader side of that form peeks at each item, consumes only what it recognises and skips the
 * rest. An upload starts with PutFileStart, which returns a TransferId. The delta, block and
 * finish parameters carry that TransferId back to the server. SharedPath turns a public name such
 * as "\docs\a.txt" into a path under its local directory and decides whether a User may read or
 * write there.
 */
using TORTALIX.General;
using Octodiff.Core;
using Octodiff.Diagnostics;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace TelvoDex
{
    /// <summary>
    /// Account list, written as a "Users" section that holds one nested "User" section per account,
    /// in list order.
    /// </summary>
    public class Users : List<User>, ISupportsObjectGenericSerializer, ICloneable
    {
        #region ISupportsObjectGenericSerializer Members

        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("Users");
            foreach (User User in this)
            {
                User.GenericSerialize(Serializer);
            }
            Serializer.EndSection();
        }

        /// <summary>
        /// Adds the loaded users to whatever the list already holds; nothing is cleared first, so
        /// loading into a non-empty list keeps the old entries and can create duplicates.
        /// </summary>
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("Users");
            // Peek rather than read, so a nested section's start item stays in the stream for
            // User.GenericDeSerialize, which reads it with its own ReadSectionStart.
            ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();
            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if (Item.Name == "User")
                        {
                            User User = new User();
                            User.GenericDeSerialize(DeSerializer);
                            Add(User);
                        }
                        else
                        {
                            // A nested section with any other name is skipped whole: its start
                            // item is consumed, then everything up to and including its matching
                            // end.
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        // Name/value items directly inside "Users" are read and discarded, so the
                        // loop always moves forward.
                        Item = DeSerializer.ReadItem();
                        // ignore items
                        break;
                    default:
                        // Only EndSection, StartSection and NameValue items are expected inside
                        // the section; any other type aborts the load.
                        throw new Exception("Invalid item type");
                }
                Item = DeSerializer.PeekItem();
            }
            // Consumes the EndSection of "Users" itself, which ended the loop.
            DeSerializer.ReadEndSection();
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Deep copy: each User is cloned, so changing an account in the copy leaves the original
        /// list untouched.
        /// </summary>
        public object Clone()
        {
            Users Result = new Users();
            foreach (User User in this)
            {
                Result.Add((User)User.Clone());
            }
            return Result;
        }

        #endregion
    }

    /// <summary>
    /// Request that opens an upload, carrying the target name, the full size, the timestamp to set,
    /// the MD5 of the whole file and whether the client will accept a delta transfer; session data
    /// comes from the base class.
    /// </summary>
    [DataContract]
    public class PutFileStartParameter : FileServerServiceSessionParameter
    {
        string _Filename;
        [DataMember]
        public string Filename
        {
            get { return _Filename; }
            set { _Filename = value; }
        }

        long _Size;
        [DataMember]
        public long Size
        {
            get { return _Size; }
            set { _Size = value; }
        }

        DateTime _LastWriteTime;
        [DataMember]
        public DateTime LastWriteTime
        {
            get { return _LastWriteTime; }
            set { _LastWriteTime = value; }
        }

        byte[] _MD5Hash;
        [DataMember]
        public byte[] MD5Hash
        {
            get { return _MD5Hash; }
            set { _MD5Hash = value; }
        }

        bool _AllowDeltas;
        [DataMember]
        public bool AllowDeltas
        {
            get { return _AllowDeltas; }
            set { _AllowDeltas = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            // The base items are written first, so the session fields come before the upload
            // fields in the section.
            base.GenericSerializeItems(Serializer);

            Serializer.NameValue("Filename", Filename);
            Serializer.NameValue("Size", Size);
            Serializer.NameValueDateTime("LastWriteTime", LastWriteTime);
            Serializer.NameValue("MD5Hash", MD5Hash);
            Serializer.NameValue("AllowDeltas", AllowDeltas);
        }

        /// <summary>
        /// Each item is first offered to the base class, then matched here by lower-cased name, so
        /// "FileName" and "filename" both load. Names unknown here are ignored, which lets
        /// base-class items pass through harmlessly.
        /// </summary>
        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            switch (Item.Name.ToLower())
            {
                case "filename":
                    Filename = Item.ValueAsString;
                    break;
                case "size":
                    Size = Item.ValueAsLong;
                    break;
                case "lastwritetime":
                    LastWriteTime = Item.ValueAsDateTime;
                    break;
                case "md5hash":
                    // The raw value is cast directly, so a stored value that is not a byte array
                    // throws InvalidCastException here.
                    MD5Hash = (byte[])Item.Value;
                    break;
                case "allowdeltas":
                    AllowDeltas = Item.ValueAsBool;
                    break;
            }
        }
    }

    /// <summary>
    /// Announces that a delta, not the whole file, will follow for an upload already opened with
    /// PutFileStart. DeltaSize and DeltaMD5Hash describe the delta data itself, not the finished
    /// file.
    /// </summary>
    [DataContract]
    public class PutFileDeltaStartParameter : FileServerServiceSessionParameter
    {
        Guid _TransferId;
        [DataMember]
        public Guid TransferId
        {
            get { return _TransferId; }
            set { _TransferId = value; }
        }

        long _DeltaSize;
        [DataMember]
        public long DeltaSize
        {
            get { return _DeltaSize; }
            set { _DeltaSize = value; }
        }

        byte[] _DeltaMD5Hash;
        [DataMember]
        public byte[] DeltaMD5Hash
        {
            get { return _DeltaMD5Hash; }
            set { _DeltaMD5Hash = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);

            Serializer.NameValue("TransferId", TransferId);
            Serializer.NameValue("DeltaSize", DeltaSize);
            Serializer.NameValue("DeltaMD5Hash", DeltaMD5Hash);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            switch (Item.Name.ToLower())
            {
                case "transferid":
                    TransferId = Item.ValueAsGuid;
                    break;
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
    /// One chunk of an upload. TransferId ties it to the upload, StartOffset is where the chunk
    /// belongs, and BlockSize with MD5Hash describe the bytes in Data.
    /// </summary>
    [DataContract]
    public class PutFileBlockParameter : FileServerServiceSessionParameter
    {

        Guid _TransferId;
        [DataMember]
        public Guid TransferId
        {
            get { return _TransferId; }
            set { _TransferId = value; }
        }

        long _StartOffset;
        [DataMember]
        public long StartOffset
        {
            get { return _StartOffset; }
            set { _StartOffset = value; }
        }

        int _BlockSize;
        [DataMember]
        public int BlockSize
        {
            get { return _BlockSize; }
            set { _BlockSize = value; }
        }

        byte[] _MD5Hash;
        [DataMember]
        public byte[] MD5Hash { get { return _MD5Hash; } set { _MD5Hash = value; } }

        byte[] _Data;
        [DataMember]
        public byte[] Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);

            Serializer.NameValue("TransferId", TransferId);
            Serializer.NameValue("StartOffset", StartOffset);
            Serializer.NameValue("BlockSize", BlockSize);
            Serializer.NameValue("MD5Hash", MD5Hash);
            Serializer.NameValue("Data", Data);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            // Same pattern as the other parameters: base first, then a case-insensitive match, and
            // unknown names are ignored.
            switch (Item.Name.ToLower())
            {
                case "transferid":
                    TransferId = Item.ValueAsGuid;
                    break;
                case "startoffset":
                    StartOffset = Item.ValueAsLong;
                    break;
                case "blocksize":
                    BlockSize = Item.ValueAsInt;
                    break;
                case "md5hash":
                    MD5Hash = (byte[])Item.Value;
                    break;
                case "data":
                    Data = (byte[])Item.Value;
                    break;
            }
        }
    }

    /// <summary>
    /// Ends an upload named by TransferId; Cancel and Zipped are passed to the server as flags for
    /// how to finish it.
    /// </summary>
    [DataContract]
    public class PutFileFinishParameter : FileServerServiceSessionParameter
    {
        Guid _TransferId;
        [DataMember]
        public Guid TransferId
        {
            get { return _TransferId; }
            set { _TransferId = value; }
        }

        bool _Cancel;
        [DataMember]
        public bool Cancel
        {
            get { return _Cancel; }
            set { _Cancel = value; }
        }

        bool _Zipped;
        [DataMember]
        public bool Zipped
        {
            get { return _Zipped; }
            set { _Zipped = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);

            Serializer.NameValue("TransferId", TransferId);
            Serializer.NameValue("Cancel", Cancel);
            Serializer.NameValue("Zipped", Zipped);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            switch (Item.Name.ToLower())
            {
                case "transferid":
                    TransferId = Item.ValueAsGuid;
                    break;
                case "cancel":
                    Cancel = Item.ValueAsBool;
                    break;
                case "zipped":
                    Zipped = Item.ValueAsBool;
                    break;
            }
        }
    }

    /// <summary>
    /// Reply to PutFileStart, holding the new TransferId and, when present, a nested
    /// GetFileStartResult named SigFileGetStart.
    /// </summary>
    [DataContract]
    public class PutFileStartResult : FileServerServiceResult
    {
        Guid _TransferId;
        [DataMember]
        public Guid TransferId
        {
            get { return _TransferId; }
            set { _TransferId = value; }
        }

        GetFileStartResult _SigFileGetStart;
        [DataMember]
        public GetFileStartResult SigFileGetStart
        {
            get { return _SigFileGetStart; }
            set { _SigFileGetStart = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);

            Serializer.NameValue("TransferId", TransferId);

            // The nested result is written as its own section after the plain items, and only when
            // it is set. A null value writes nothing, so a reader leaves SigFileGetStart null.
            if (SigFileGetStart != null)
                SigFileGetStart.GenericSerialize(Serializer);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            switch (Item.Name.ToLower())
            {
                case "transferid":
                    TransferId = Item.ValueAsGuid;
                    break;
            }
        }

        /// <summary>
        /// Nested sections are matched by lower-cased name. The case label must equal the
        /// lower-cased name of the section GetFileStartResult writes, or the nested result will not
        /// be recognised on load.
        /// </summary>
        protected override bool GenericDeSerializeSection(string SectionName, ObjectGenericDeSerializer DeSerializer)
        {
            switch (SectionName.ToLower())
            {
                case "getfilestartresult":
                    SigFileGetStart = new GetFileStartResult();
                    SigFileGetStart.GenericDeSerialize(DeSerializer);
                    // True reports that this section was consumed here. False, below, is returned
                    // for every other section name, which is not consumed by this method.
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Reply to one PutFileBlock call: HashFailure flags a block whose hash check failed, and
    /// NextBlockStartOffset gives the offset for the next block.
    /// </summary>
    [DataContract]
    public class PutFileBlockResult : FileServerServiceResult
    {
        bool _HashFailure;
        [DataMember]
        public bool HashFailure
        {
            get { return _HashFailure; }
            set { _HashFailure = value; }
        }

        long _NextBlockStartOffset;
        [DataMember]
        public long NextBlockStartOffset
        {
            get { return _NextBlockStartOffset; }
            set { _NextBlockStartOffset = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);

            Serializer.NameValue("HashFailure", HashFailure);
            Serializer.NameValue("NextBlockStartOffset", NextBlockStartOffset);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            switch (Item.Name.ToLower())
            {
                case "hashfailure":
                    HashFailure = Item.ValueAsBool;
                    break;
                case "nextblockstartoffset":
                    NextBlockStartOffset = Item.ValueAsLong;
                    break;
            }
        }
    }

    /// <summary>
    /// Reply to PutFileFinish; PatchFailedSendWholeFile is the server's signal that the whole file
    /// must be sent instead of a patch.
    /// </summary>
    [DataContract]
    public class PutFileFinishResult : FileServerServiceResult
    {
        bool _PatchFailedSendWholeFile;
        [DataMember]
        public bool PatchFailedSendWholeFile
        {
            get { return _PatchFailedSendWholeFile; }
            set { _PatchFailedSendWholeFile = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            base.GenericSerializeItems(Serializer);

            Serializer.NameValue("PatchFailedSendWholeFile", PatchFailedSendWholeFile);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);

            switch (Item.Name.ToLower())
            {
                case "patchfailedsendwholefile":
                    PatchFailedSendWholeFile = Item.ValueAsBool;
                    break;
            }
        }
    }

    /// <summary>
    /// Has no generic serializer overrides, so Version, Description and Notes travel only as
    /// DataContract members.
    /// </summary>
    [DataContract]
    public class ServerInfoResult : FileServerServiceResult
    {
        string _Version;
        [DataMember]
        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        string _Description;
        [DataMember]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        string _Notes;
        [DataMember]
        public string Notes
        {
            get { return _Notes; }
            set { _Notes = value; }
        }
    }

    /// <summary>
    /// A shared folder: maps a public folder name to a local directory and holds the share's access
    /// rules and archiving settings.
    /// </summary>
    public class SharedPath : ISupportsObjectGenericSerializer, ICloneable
    {
        public SharedPath()
        { }

        /// <summary>
        /// PublicDirPath is assigned through its property so that its validation runs; LocalDirPath
        /// is stored as given.
        /// </summary>
        public SharedPath(string LocalDirPath = null, string PublicDirPath = null)
        {
            _LocalDirPath = LocalDirPath;
            this.PublicDirPath = PublicDirPath;
        }

        string _LocalDirPath;
        public string LocalDirPath
        {
            get { return _LocalDirPath; }
            set { _LocalDirPath = value; }
        }

        string _PublicDirPath;
        public string PublicDirPath
        {
            get { return _PublicDirPath; }
            // Null is allowed, which leaves the share without a public name. A backslash is
            // rejected because public names use it as their separator, and PublicFileNameToLocal
            // expects the folder name to be one segment.
            set
            {
                if (value != null)
                {
                    if (value.Contains(@"\"))
                        throw new Exception(@"Public path must not contain \");
                    FileTools.CheckContainsInValidFileNameChars(value);
                }
                _PublicDirPath = value;
            }
        }

        bool _ReadOnly;
        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set { _ReadOnly = value; }
        }

        bool _AllowAllUsers;
        public bool AllowAllUsers
        {
            get { return _AllowAllUsers; }
            set { _AllowAllUsers = value; }
        }

        /// <summary>
        /// Shares start enabled, and archiving is on by default (see _UseArchiving).
        /// </summary>
        bool _Enabled = true;
        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; }
        }

        UserPathAccessList _UsersAllowed = new UserPathAccessList();
        public UserPathAccessList UsersAllowed
        {
            get { return _UsersAllowed; }
            set { _UsersAllowed = value; }
        }

        bool _UseArchiving = true;
        public bool UseArchiving
        {
            get { return _UseArchiving; }
            set { _UseArchiving = value; }
        }

        string _AlternativeBasePath;
        public string AlternativeBasePath
        {
            get { return _AlternativeBasePath; }
            set { _AlternativeBasePath = value; }
        }

        long _ArchiveMaxFileSize;
        public long ArchiveMaxFileSize
        {
            get { return _ArchiveMaxFileSize; }
            set { _ArchiveMaxFileSize = value; ; }
        }

        /// <summary>
        /// Both pattern strings start empty rather than null, so they can be written and read
        /// without null handling.
        /// </summary>
        string _ArchiveIncludePatterns = string.Empty;
        public string ArchiveIncludePatterns
        {
            get { return _ArchiveIncludePatterns; }
            set { _ArchiveIncludePatterns = value; }
        }

        string _ArchiveExcludePatterns = string.Empty;
        public string ArchiveExcludePatterns
        {
            get { return _ArchiveExcludePatterns; }
            set { _ArchiveExcludePatterns = value; }
        }

        /// <summary>
        /// Translates a public name such as "\docs\sub\a.txt" into a path under LocalDirPath and
        /// throws ArgumentException for anything outside the share. A null PublicDirPath or
        /// PublicFileName raises NullReferenceException in the first checks.
        /// </summary>
        public string PublicFileNameToLocal(string PublicFileName)
        {
            // This matches only the literal sequence "..\"; other ways of climbing out of the
            // share are caught by the IsWithinLocalDir check at the end.
            if (PublicFileName.Contains(@"..\"))
                throw new ArgumentException("Invalid path");
            // The public name must begin with a backslash followed by PublicDirPath, compared
            // case-insensitively. The public folder name must then end the name or be followed by
            // a backslash, so "\docs2\a" does not match "docs". The containment check further down
            // is what keeps the resulting path inside LocalDirPath.
            if (!PublicFileName.ToLower().StartsWith(@"\" + PublicDirPath.ToLower()))
                throw new ArgumentException("Invalid public file name");
            // s is the index just past "\" + PublicDirPath, and l is the number of characters
            // after it. For PublicDirPath "docs" and "\docs\sub\a.txt" (15 characters), s = 5 and
            // l = 10.
            int s = PublicDirPath.Length + 1;
            int l = PublicFileName.Length - s;
            // The bare folder name, for example "\docs", maps to the share's root directory
            // itself.
            if (l == 0)
                return LocalDirPath;
            // The next character must be a separator, so "\docs2\a" is refused for the share
            // "docs".
            if (PublicFileName[s] != '\\')
                throw new ArgumentException("Invalid public file name");
            // Skips the separator at s and takes the remaining l - 1 characters. For the example
            // this is "sub\a.txt", which is then combined with LocalDirPath. "\docs\" yields an
            // empty relative part.
            string Result = FileTools.CombinePath(LocalDirPath, PublicFileName.Substring(s + 1, l - 1));
            if (!IsWithinLocalDir(Result))
                throw new ArgumentException("Invalid path");
            return Result;
        }

        /// <summary>
        /// Resolves both paths to full form and tests whether LocalPath is the share directory or
        /// lies beneath it, comparing case-insensitively.
        /// </summary>
        private bool IsWithinLocalDir(string LocalPath)
        {
            char[] Separators = new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            // An empty LocalDirPath stands for the process's current directory. Trailing
            // separators are trimmed so "C:\share\" and "C:\share" compare equal.
            string BaseDir = Path.GetFullPath(string.IsNullOrEmpty(LocalDirPath) ? "." : LocalDirPath).TrimEnd(Separators);
            string FullPath = Path.GetFullPath(LocalPath).TrimEnd(Separators);
            // A separator is appended before the prefix test so that, for the base "C:\share", the
            // path "C:\share2\x" does not pass.
            return FullPath.Equals(BaseDir, StringComparison.OrdinalIgnoreCase)
                || FullPath.StartsWith(BaseDir + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Decides access for one user. Writing needs both the share and the user to be writable.
        /// After that, AllowAllUsers grants access, and otherwise the share's access list decides.
        /// </summary>
        public bool UserAccessAllowed(User User, bool WriteAccessRequired)
        {
            // The write checks run before AllowAllUsers, so a read-only share or user is refused
            // write access even on a share open to everyone. Neither Enabled flag is consulted in
            // this method.
            if (WriteAccessRequired)
            {
                if (ReadOnly)
                    return false;
                if (User.ReadOnly)
                    return false;
            }
            if (AllowAllUsers)
                return true;
            // Only the first entry whose UserName equals the user's name exactly (case-sensitive)
            // decides; later entries for the same name are never reached.
            foreach (UserPathAccess UPA in UsersAllowed)
            {
                if (UPA.UserName == User.UserName)
                {
                    // A read-only entry refused for writing leaves the loop and falls through to
                    // false rather than trying further entries.
                    if (WriteAccessRequired)
                        if (UPA.ReadOnly)
                            break;
                    return true;
                }
            }
            return false;
        }

        public override string ToString()
        {
            return PublicDirPath + " -> " + LocalDirPath;
        }

        #region ISupportsGenericSerializer Members

        /// <summary>
        /// The paths, the three flags, the archiving settings, AlternativeBasePath and the access
        /// list are written.
        /// </summary>
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            // The four booleans are written as their ToString text, ArchiveMaxFileSize as a long,
            // and the access list last as a nested section.
            Serializer.StartSection("SharedPath");
            Serializer.NameValue("LocalDirPath", LocalDirPath);
            Serializer.NameValue("PublicDirPath", PublicDirPath);
            Serializer.NameValue("ReadOnly", ReadOnly.ToString());
            Serializer.NameValue("AllowAllUsers", AllowAllUsers.ToString());
            Serializer.NameValue("Enabled", Enabled.ToString());
            Serializer.NameValue("UseArchiving", UseArchiving.ToString());
            Serializer.NameValue("AlternativeBasePath", AlternativeBasePath);
            Serializer.NameValue("ArchiveMaxFileSize", ArchiveMaxFileSize);
            Serializer.NameValue("ArchiveIncludePatterns", ArchiveIncludePatterns);
            Serializer.NameValue("ArchiveExcludePatterns", ArchiveExcludePatterns);
            UsersAllowed.GenericSerialize(Serializer);
            Serializer.EndSection();
        }

        /// <summary>
        /// Names are matched case-sensitively here, unlike the lower-cased matching of the request
        /// classes. A property missing from the data keeps its current value, for example Enabled
        /// stays true.
        /// </summary>
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("SharedPath");
            ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();
            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        switch (Item.Name)
                        {
                            case "LocalDirPath":
                                LocalDirPath = Item.ValueAsString;
                                break;
                            case "PublicDirPath":
                                // Goes through the validating setter, so a stored public name
                                // containing a backslash throws partway through the load.
                                PublicDirPath = Item.ValueAsString;
                                break;
                            case "ReadOnly":
                                ReadOnly = Item.ValueAsBool;
                                break;
                            case "AllowAllUsers":
                                AllowAllUsers = Item.ValueAsBool;
                                break;
                            case "UseArchiving":
                                UseArchiving = Item.ValueAsBool;
                                break;
                            case "AlternativeBasePath":
                                AlternativeBasePath = Item.ValueAsString;
                                break;
                            case "ArchiveMaxFileSize":
                                ArchiveMaxFileSize = Item.ValueAsLong;
                                break;
                            case "ArchiveIncludePatterns":
                                ArchiveIncludePatterns = Item.ValueAsString;
                                break;
                            case "ArchiveExcludePatterns":
                                ArchiveExcludePatterns = Item.ValueAsString;
                                break;
                            case "Enabled":
                                Enabled = Item.ValueAsBool;
                                break;
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.StartSection:
                        switch (Item.Name)
                        {
                            // The start item is only peeked here; UserPathAccessList reads its own
                            // section start and end.
                            case "UserPathAccessList":
                                UsersAllowed.GenericDeSerialize(DeSerializer);
                                break;
                            default:
                                // Other nested sections are skipped whole: their start item is
                                // consumed, then everything up to their matching end.
                                DeSerializer.ReadItem();
                                DeSerializer.ReadPastEndSection();
                                break;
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

        #region ICloneable Members

        /// <summary>
        /// The copy carries the paths, the three flags, the archiving settings and a deep copy of
        /// the access list, so it shares no access list with the original.
        /// </summary>
        public object Clone()
        {
            // PublicDirPath is set through its property, so the copy re-runs the public name
            // validation.
            return new SharedPath()
            {
                LocalDirPath = this.LocalDirPath,
                PublicDirPath = this.PublicDirPath,
                ReadOnly = this.ReadOnly,
                AllowAllUsers = this.AllowAllUsers,
                Enabled = this.Enabled,
                UsersAllowed = (UserPathAccessList)this.UsersAllowed.Clone(),
                UseArchiving = this.UseArchiving,
                AlternativeBasePath = this.AlternativeBasePath,
                ArchiveMaxFileSize = this.ArchiveMaxFileSize,
                ArchiveIncludePatterns = this.ArchiveIncludePatterns,
                ArchiveExcludePatterns = this.ArchiveExcludePatterns
            };
        }

        #endregion
    }

    /// <summary>
    /// An account with a name, a salted password hash, a creation time, a read-only flag and an
    /// enabled flag.
    /// </summary>
    public class User : ISupportsObjectGenericSerializer, ICloneable
    {
        #region ISupportsObjectGenericSerializer Members

        public User() { }

        public User(string UserName, string Password)
        {
            // Created must be set before hashing, because MakePasswordHash uses the text of
            // Created as input. With the two lines swapped, the hash would be built from the
            // default DateTime.
            Created = DateTime.Now;
            _UserName = UserName;
            _PasswordHash = MakePasswordHash(Password);
        }

        /// <summary>
        /// Created is stored next to PasswordHash because the same password gives the same hash
        /// only with the same Created value. ReadOnly is written as a bool and Enabled as text.
        /// </summary>
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("User");
            Serializer.NameValue("UserName", UserName);
            Serializer.NameValue("ReadOnly", ReadOnly);
            Serializer.NameValue("PasswordHash", PasswordHash);
            Serializer.NameValueDateTime("Created", Created);
            Serializer.NameValue("Enabled", Enabled.ToString());
            Serializer.EndSection();
        }

        /// <summary>
        /// The stored hash is loaded as is and not recomputed. Nested sections inside "User" are
        /// skipped.
        /// </summary>
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("User");
            ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();
            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        switch (Item.Name)
                        {
                            case "UserName":
                                UserName = Item.ValueAsString;
                                break;
                            case "ReadOnly":
                                ReadOnly = Item.ValueAsBool;
                                break;
                            case "PasswordHash":
                                PasswordHash = Item.ValueAsString;
                                break;
                            case "Created":
                                Created = Item.ValueAsDateTime;
                                break;
                            case "Enabled":
                                Enabled = Item.ValueAsBool;
                                break;
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.StartSection:
                        DeSerializer.ReadItem();
                        DeSerializer.ReadPastEndSection();
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
                Item = DeSerializer.PeekItem();
            }
            DeSerializer.ReadEndSection();
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // Hash and Created are copied together, so the copy accepts the same password as the
            // original.
            return new User()
            {
                UserName = this.UserName,
                ReadOnly = this.ReadOnly,
                PasswordHash = this.PasswordHash,
                Created = this.Created,
                Enabled = this.Enabled
            };
        }

        #endregion

        string _UserName;
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        bool _ReadOnly;
        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set { _ReadOnly = value; }
        }

        string _PasswordHash;
        public string PasswordHash
        {
            get { return _PasswordHash; }
            set { _PasswordHash = value; }
        }

        DateTime _Created;
        public DateTime Created
        {
            get { return _Created; }
            set { _Created = value; }
        }
        bool _Enabled = true;
        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; }
        }

        /// <summary>
        /// The result depends on both Password and Created. On an account made with the
        /// parameterless constructor, Created is the default DateTime until it is set.
        /// </summary>
        public string MakePasswordHash(string Password)
        {
            return EncryptNew.MakePasswordHash(Password, DateTools.ToStandardString(Created), 64);
        }

        /// <summary>
        /// Hashes with the current Created. Changing Created afterwards means a new hash of the
        /// same password no longer matches PasswordHash.
        /// </summary>
        public void SetPassword(string Password)
        {
            PasswordHash = MakePasswordHash(Password);
        }
    }

    /// <summary>
    /// One entry in a share's access list; ReadOnly limits this user to reading that share.
    /// </summary>
    public class UserPathAccess : ISupportsObjectGenericSerializer, ICloneable
    {
        public UserPathAccess(string UserName = null)
        {
            _UserName = UserName;
        }

        string _UserName;
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        bool _ReadOnly;
        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set { _ReadOnly = value; }
        }

        #region ISupportsGenericSerializer Members

        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("UserPathAccess");
            Serializer.NameValue("UserName", UserName);
            Serializer.NameValue("ReadOnly", ReadOnly.ToString());
            Serializer.EndSection();
        }

        /// <summary>
        /// Reads the "UserPathAccess" section; nested sections are skipped and unknown names
        /// ignored.
        /// </summary>
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("UserPathAccess");
            ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();
            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        switch (Item.Name)
                        {
                            case "UserName":
                                UserName = Item.ValueAsString;
                                break;
                            case "ReadOnly":
                                ReadOnly = Item.ValueAsBool;
                                break;
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.StartSection:
                        DeSerializer.ReadItem();
                        DeSerializer.ReadPastEndSection();
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
                Item = DeSerializer.PeekItem();
            }
            DeSerializer.ReadEndSection();
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Copies both fields; the UserName string is shared, since strings are immutable.
        /// </summary>
        public object Clone()
        {
            return new UserPathAccess()
            {
                UserName = this.UserName,
                ReadOnly = this.ReadOnly
            };
        }

        #endregion
    }

    /// <summary>
    /// WCF contract of the file server. Besides server information, login and logout, it offers
    /// file and folder queries and changes, plus step-by-step download and upload operations.
    /// </summary>
    [ServiceContract]
    public interface IFileServerService
    {
        [OperationContract]
        EncryptedResult EncryptedCall(
            EncryptedParameter Parameter);

        /// <summary>
        /// WebGet also lets this operation be called as an HTTP GET when the service is exposed
        /// over a web binding.
        /// </summary>
        [OperationContract]
        [WebGet]
        ServerInfoResult GetServerInfo();

        [OperationContract]
        LoginResult Login(
            LoginParameter Parameter);

        /// <summary>
        /// Takes the session parameter type that the Put request classes above derive from.
        /// </summary>
        [OperationContract]
        FileServerServiceResult Logout(
            FileServerServiceSessionParameter Parameter);

        [OperationContract]
        GetDirListResult GetDirList(
            GetDirListParameter Parameter);

        [OperationContract]
        ExistsResult FileExists(
            FileExistsParameter Parameter);

        [OperationContract]
        ExistsResult DirExists(
            DirExistsParameter Parameter);

        [OperationContract]
        CapacityResult FreeSpace(
            FreeSpaceParameter Parameter);

        [OperationContract]
        CapacityResult TotalSpace(
            TotalSpaceParameter Parameter);

        [OperationContract]
        FileServerServiceResult SetFileLastWriteTime(
            SetFileLastWriteTimeParameter Parameter);

        [OperationContract]
        FileServerServiceResult DeleteFile(
            DeleteFileParameter Parameter);

        [OperationContract]
        FileServerServiceResult MoveFile(
            MoveFileParameter Parameter);

        [OperationContract]
        FileServerServiceResult CopyFile(
            CopyFileParameter Parameter);

        [OperationContract]
        FileServerServiceResult CreateDir(
            CreateDirParameter Parameter);

        [OperationContract]
        FileServerServiceResult DeleteDir(
            DeleteDirParameter Parameter);

        [OperationContract]
        FileServerServiceResult MoveDir(
            MoveDirParameter Parameter);

        [OperationContract]
        FileServerServiceResult CopyDir(
            CopyDirParameter Parameter);

        /// <summary>
        /// Download operations: GetFileStart, then GetFileBlock calls, then GetFileFinish, with
        /// GetFilePutSignatureFinish as a separate step named for a signature file.
        /// </summary>
        [OperationContract]
        GetFileStartResult GetFileStart(
            GetFileStartParameter Parameter);

        [OperationContract]
        GetFilePutSignatureFinishResult GetFilePutSignatureFinish(
            GetFilePutSignatureFinishParameter Parameter);

        [OperationContract]
        GetFileBlockResult GetFileBlock(
            GetFileBlockParameter Parameter);

        [OperationContract]
        FileServerServiceResult GetFileFinish(
            GetFileFinishParameter Parameter);


        /// <summary>
        /// Upload operations: PutFileStart returns the TransferId; PutFileDeltaStart, each
        /// PutFileBlock and PutFileFinish carry it back, and PutFileFinish can reply that the whole
        /// file must be sent.
        /// </summary>
        [OperationContract]
        PutFileStartResult PutFileStart(
            PutFileStartParameter Parameter);

        [OperationContract]
        FileServerServiceResult PutFileDeltaStart(
            PutFileDeltaStartParameter Parameter);

        [OperationContract]
        PutFileBlockResult PutFileBlock(
            PutFileBlockParameter Parameter);

        [OperationContract]
        PutFileFinishResult PutFileFinish(
            PutFileFinishParameter Parameter);
    }

}
