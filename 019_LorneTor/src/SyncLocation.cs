/*
 * Describes one side of a sync pair: which file system class to use, its root paths, credentials,
 * clock offset, cache use and custom settings. The FileSystem property builds a GenericFileSystem
 * from these settings on first use. Setters that change connection details call ClearFileSystem,
 * so the next access builds a fresh, newly configured instance. Changes reach the owning SyncPair
 * through NotifyChanged. CheckStatus and the disk-space properties work through that instance and
 * cache their results until it is cleared, and CopyTo and the generic serializer carry the same
 * settings.
 */
using TORTALIX.General;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace LorneTor
{
    public class SyncLocation : ICloneable, ISupportsObjectGenericSerializer
    {
        private SyncPair _SyncPair;

        /// <summary>
        /// Both constructors create VolatileInfo, whose setter links it back to this location, so
        /// VolatileInfo is set from construction on.
        /// </summary>
        public SyncLocation()
        {
            this.VolatileInfo = new SyncLocationVolatile();
        }

        public SyncLocation(SyncPair SyncPair)
        {
            _SyncPair = SyncPair;
            this.VolatileInfo = new SyncLocationVolatile();
        }

        [XmlIgnore]
        public SyncPair SyncPair
        {
            get { return _SyncPair; }
            set { _SyncPair = value; }
        }

        /// <summary>
        /// Does nothing when no pair is attached, as for locations made by the parameterless
        /// constructor or by Clone.
        /// </summary>
        public void NotifyChanged()
        {
            if (SyncPair == null)
            {
                return;
            }

            SyncPair.NotifyChanged();
        }

        #region LocationType

        private SyncLocationType _LocationType;
        public SyncLocationType LocationType
        {
            get { return _LocationType; }
            // ClearFileSystem runs before the new value is stored, so any connection opened for
            // the old setting is closed.
            set
            {
                if (_LocationType == value)
                {
                    return;
                }

                ClearFileSystem();
                _LocationType = value;

                NotifyChanged();
            }
        }

        [XmlIgnore]
        public Type FileSystemClass
        {
            get { return _FileSystemClass; }
            // Changing the class discards the instance built from the old class; the next
            // FileSystem read creates one of the new class.
            set
            {
                if (_FileSystemClass == value)
                {
                    return;
                }

                ClearFileSystem();
                _FileSystemClass = value;

                NotifyChanged();
            }
        }

        /// <summary>
        /// Persists FileSystemClass as the full type name followed by the assembly's simple name, a
        /// form Type.GetType can resolve when that assembly can be found. Setting null or empty
        /// clears the class. A name Type.GetType cannot resolve leaves FileSystemClass null and
        /// then throws.
        /// </summary>
        [XmlElement("FileSystemClass")]
        public string FileSystemClassText
        {
            get
            {
                return FileSystemClass.ToString() + ", " + new System.Reflection.AssemblyName(FileSystemClass.Assembly.FullName).Name;
            }
            set
            {
                if (value == null || value == string.Empty)
                {
                    FileSystemClass = null;
                    return;
                }

                FileSystemClass = Type.GetType(value);

                if (FileSystemClass == null)
                {
                    throw new Exception("Unknown file system class \"" + value + "\"");
                }
            }
        }
        private Type _FileSystemClass;

        GenericFileSystem _FileSystem;
        /// <summary>
        /// Created on first read and kept until ClearFileSystem drops it; returns null while no
        /// class is set. The event is subscribed only when an instance is created, matching the
        /// single unsubscribe in ClearFileSystem.
        /// </summary>
        public GenericFileSystem FileSystem
        {
            get
            {
                if (_FileSystem == null)
                {
                    if (FileSystemClass == null)
                    {
                        return null;
                    }

                    _FileSystem = CreateFileSystemInstance();
                    _FileSystem.CustomConnectionDetailsVolatileChanged += new EventHandler(FileSystem_CustomConnectionDetailsVolatileChanged);
                }

                return _FileSystem;
            }
        }

        /// <summary>
        /// Copies the file system's runtime details into VolatileInfo. From there they are passed
        /// to later instances by CreateFileSystemInstance and saved by SyncLocationVolatile.
        /// </summary>
        private void FileSystem_CustomConnectionDetailsVolatileChanged(object sender, EventArgs e)
        {
            VolatileInfo.CustomSettings = FileSystem.GetCustomConnectionDetailsVolatile();
        }
        #endregion

        #region Can Connect Interactive

        /// <summary>
        /// Static, so one value is shared by all locations. It is copied into each file system when
        /// that instance is created, so a change does not reach instances already built.
        /// </summary>
        private static bool _ConnectInteractive = true;
        public static bool ConnectInteractive
        {
            get { return _ConnectInteractive; }
            set { _ConnectInteractive = value; }
        }
        #endregion

        #region Statistic Caching
        /// <summary>
        /// Only stored here; CopyTo and deserialization use it to set UseCache as well.
        /// </summary>
        private bool _UseCacheByDefault;
        public bool UseCacheByDefault
        {
            get { return _UseCacheByDefault; }
            set { _UseCacheByDefault = value; }
        }

        private bool _UseCache;
        public bool UseCache
        {
            get { return _UseCache; }
            // Ignored entirely when Modules.CacheAllowed is false. Turning caching on creates an
            // empty FileSystemCache and turning it off drops it. A live file system, if any,
            // receives the new value at once.
            set
            {
                if (Modules.CacheAllowed == false)
                {
                    return;
                }

                if (_UseCache == value)
                {
                    return;
                }

                _UseCache = value;

                if (_UseCache == true)
                {
                    _Cache = new FileSystemCache();
                }
                else
                {
                    _Cache = null;
                }

                if (_FileSystem != null)
                {
                    _FileSystem.Cache = _Cache;
                }
            }
        }

        private FileSystemCache _Cache;

        /// <summary>
        /// Empties the current cache in place and has no effect when caching is off.
        /// </summary>
        public void ClearCache()
        {
            if (_Cache != null)
            {
                _Cache.Clear();
            }
        }
        #endregion

        /// <summary>
        /// Activator.CreateInstance needs a parameterless constructor, and the cast needs a
        /// GenericFileSystem subclass. The instance gets a copy of every connection setting,
        /// including both configured and volatile custom settings, and shares this location's
        /// cache. Called directly, it returns an instance that is not stored in _FileSystem and has
        /// no event subscription.
        /// </summary>
        public GenericFileSystem CreateFileSystemInstance()
        {
            GenericFileSystem FileSystem = (GenericFileSystem)Activator.CreateInstance(FileSystemClass);

            FileSystem.ConnectInteractive = ConnectInteractive;
            FileSystem.TopLevelRootDirectory = TopLevelRoot;
            FileSystem.RootDirectory = Path;
            FileSystem.ConnectionUserName = UserName;
            FileSystem.ConnectionPassword = Password;
            FileSystem.TimeDifferenceToLocalTime = TimeDifferenceToLocalTime;
            FileSystem.SetCustomConnectionDetails(CustomSettings);
            FileSystem.SetCustomConnectionDetailsVolatile(VolatileInfo.CustomSettings);

            if (UseCache == true)
            {
                if (_Cache == null)
                {
                    _Cache = new FileSystemCache();
                }

                FileSystem.Cache = _Cache;
            }

            return FileSystem;
        }

        /// <summary>
        /// Reading this goes through FileSystem and so may create the instance. Returns false when
        /// no class is set or FileSystems has no type info for it.
        /// </summary>
        public bool Licensed
        {
            get
            {
                if (this.FileSystem == null)
                {
                    return false;
                }

                FileSystemTypeInfo Info = FileSystems.GetFileSystemTypeInfo(this.FileSystem.GetType());

                if (Info == null)
                {
                    return false;
                }

                return Info.Licensed;
            }
        }

        /// <summary>
        /// Closes any open connection and unhooks the event before dropping the instance. It then
        /// resets Status to Unknown, clears ConnectError and marks both disk-space values unread,
        /// since each of them described the old connection.
        /// </summary>
        private void ClearFileSystem()
        {
            if (_FileSystem != null)
            {
                this.FileSystem.CloseConnection();
                _FileSystem.CustomConnectionDetailsVolatileChanged -= new EventHandler(FileSystem_CustomConnectionDetailsVolatileChanged);
            }

            _FileSystem = null;

            _Status = SyncLocationStatus.Unknown;
            _ConnectError = string.Empty;

            _TotalSpace = -1;
            _FreeSpace = -1;
        }

        #region Path

        private string _Path = string.Empty;
        /// <summary>
        /// The path becomes the file system's RootDirectory, so a change clears the current
        /// instance first.
        /// </summary>
        public string Path
        {
            get { return _Path; }
            set
            {
                if (_Path == value)
                {
                    return;
                }

                ClearFileSystem();

                _Path = value;

                NotifyChanged();
            }
        }

        /// <summary>
        /// Unlike Path, a change here does not call ClearFileSystem; the value reaches a file
        /// system only when one is next created.
        /// </summary>
        private string _TopLevelRoot;
        public string TopLevelRoot
        {
            get { return _TopLevelRoot; }
            set
            {
                if (_TopLevelRoot == value)
                {
                    return;
                }

                _TopLevelRoot = value;

                NotifyChanged();
            }
        }
        #endregion

        #region User Name

        private string _UserName;
        public string UserName
        {
            get { return _UserName; }
            set
            {
                if (_UserName == value)
                {
                    return;
                }

                ClearFileSystem();

                _UserName = value;

                NotifyChanged();
            }
        }

        private string _Password;
        public string Password
        {
            get { return _Password; }
            set
            {
                if (_Password == value)
                {
                    return;
                }

                ClearFileSystem();

                _Password = value;

                NotifyChanged();
            }
        }
        #endregion

        #region Time Difference To Local Time

        private TimeSpan _TimeDifferenceToLocalTime = TimeSpan.Zero;

        public TimeSpan TimeDifferenceToLocalTime
        {
            get { return _TimeDifferenceToLocalTime; }
            set
            {
                if (_TimeDifferenceToLocalTime == value)
                {
                    return;
                }

                ClearFileSystem();

                _TimeDifferenceToLocalTime = value;
                NotifyChanged();
            }
        }
        #endregion

        #region Time Stamp After Copy

        private bool _TimeStampAfterCopy;
        public bool TimeStampAfterCopy
        {
            get { return _TimeStampAfterCopy; }
            set
            {
                if (_TimeStampAfterCopy == value)
                {
                    return;
                }

                _TimeStampAfterCopy = value;

                NotifyChanged();
            }
        }
        #endregion

        #region CustomSettings
        private Dictionary<string, string> _CustomSettings = new Dictionary<string, string>();
        public Dictionary<string, string> CustomSettings
        {
            get { return _CustomSettings; }
            // There is no equality check, so any assignment rebuilds the file system and notifies.
            // Changing the dictionary's contents in place does neither.
            set
            {
                ClearFileSystem();
                _CustomSettings = value;
                NotifyChanged();
            }
        }
        #endregion

        #region Status

        private SyncLocationStatus _Status;
        [XmlIgnore]
        public SyncLocationStatus Status
        {
            get { return _Status; }
        }

        private string _ConnectError = string.Empty;
        public string ConnectError
        {
            get { return _ConnectError; }
        }

        public void ResetStatusToUnknown()
        {
            _Status = SyncLocationStatus.Unknown;
        }

        public void SetStatusToDisbabled()
        {
            _Status = SyncLocationStatus.Disabled;
        }

        /// <summary>
        /// Forces a fresh instance and tests the connection by opening and closing it. Any
        /// exception marks the location NotAvailable and keeps the message in ConnectError. That
        /// includes the case where no class is set, since FileSystem is then null and the call
        /// fails inside the try.
        /// </summary>
        public SyncLocationStatus CheckStatus()
        {
            Logging.WriteLine("CheckStatus: " + this.ToString(), "SyncLocation", null);

            _Status = SyncLocationStatus.Unknown;
            _ConnectError = string.Empty;
            ResetDiskSpace();

            try
            {
                ClearFileSystem();
                this.FileSystem.OpenConnection();
                this.FileSystem.CloseConnection();

                _Status = SyncLocationStatus.Available;
            }
            catch (Exception e)
            {
                _Status = SyncLocationStatus.NotAvailable;
                _ConnectError = e.Message;
                Logging.WriteLine("CheckStatus failed: " + this.ToString() + ": " + e.Message, "SyncLocation", null);
            }

            return _Status;
        }

        /// <summary>
        /// Any status other than Unknown, Disabled and NotAvailable, such as Available, shows disk
        /// space. Each part appears only when the file system supports it. Trim removes the leading
        /// space left when only the total is supported, so that text starts with "of".
        /// </summary>
        public string StatusDisplay
        {
            get
            {
                switch (Status)
                {
                    case SyncLocationStatus.Unknown:
                        return "Checking";

                    case SyncLocationStatus.Disabled:
                        return "Disabled";

                    case SyncLocationStatus.NotAvailable:
                        return "Not available";

                    default:
                        string Value = string.Empty;

                        if (this.FileSystem.DirectoryFreeSpaceSupported() == true)
                        {
                            Value = Value + FileTools.BytesToDispStr(FreeSpace) + " free";
                        }

                        if (this.FileSystem.DirectoryTotalSpaceSupported() == true)
                        {
                            Value = Value + " of " + FileTools.BytesToDispStr(TotalSpace);
                        }

                        return Value.Trim();
                }
            }
        }
        #endregion

        #region DiskSpace
        /// <summary>
        /// -1 marks a value as not yet read, so the next read of TotalSpace or FreeSpace queries
        /// the file system again.
        /// </summary>
        public void ResetDiskSpace()
        {
            _TotalSpace = -1;
            _FreeSpace = -1;
        }

        private long _TotalSpace = -1;
        /// <summary>
        /// Read from the file system once and then cached. An unsupported query caches 0. A failing
        /// query returns 0 without caching a total, so the next read tries again.
        /// </summary>
        public long TotalSpace
        {
            get
            {
                if (_TotalSpace == -1)
                {
                    if (this.FileSystem.DirectoryTotalSpaceSupported() == true)
                    {
                        try
                        {
                            _TotalSpace = this.FileSystem.DirectoryTotalSpace();
                        }
                        catch
                        {
                            _FreeSpace = -1;
                            return 0;
                        }
                    }
                    else
                    {
                        _TotalSpace = 0;
                    }
                }

                return _TotalSpace;
            }
        }

        /// <summary>
        /// Shows "Unknown" rather than a size of 0 when the file system cannot report total space.
        /// </summary>
        public string TotalSpaceText
        {
            get
            {
                if (this.FileSystem.DirectoryTotalSpaceSupported() == true)
                {
                    return FileTools.BytesToDispStr(TotalSpace);
                }
                else
                {
                    return "Unknown";
                }
            }
        }

        private long _FreeSpace = -1;
        /// <summary>
        /// Cached the same way as TotalSpace: unsupported caches 0, and a failure returns 0 while
        /// leaving the -1 marker, so the query is retried.
        /// </summary>
        public long FreeSpace
        {
            get
            {
                if (_FreeSpace == -1)
                {
                    if (this.FileSystem.DirectoryFreeSpaceSupported() == true)
                    {
                        try
                        {
                            _FreeSpace = this.FileSystem.DirectoryFreeSpace();
                        }
                        catch
                        {
                            _FreeSpace = -1;
                            return 0;
                        }
                    }
                    else
                    {
                        _FreeSpace = 0;
                    }
                }

                return _FreeSpace;
            }
        }

        public string FreeSpaceText
        {
            get
            {
                if (this.FileSystem.DirectoryFreeSpaceSupported() == true)
                {
                    return FileTools.BytesToDispStr(FreeSpace);
                }
                else
                {
                    return "Unknown";
                }
            }
        }
        #endregion

        #region Image Type

        private SyncLocationImageType _ImageType;
        public SyncLocationImageType ImageType
        {
            get { return _ImageType; }
            // Notifies even when the value is unchanged.
            set
            {
                _ImageType = value;

                NotifyChanged();
            }
        }
        #endregion

        public override string ToString()
        {
            return FileSystemClassText + ", " + Path;
        }

        #region ICloneable Members

        /// <summary>
        /// The clone has no SyncPair, so its setters notify nobody.
        /// </summary>
        public object Clone()
        {
            SyncLocation Location = new SyncLocation();
            CopyTo(Location);
            return Location;
        }

        /// <summary>
        /// Each property is copied through its setter, so the target's file system is cleared and
        /// its pair notified along the way. The target's UseCache follows this location's
        /// UseCacheByDefault, not its current UseCache. Both custom-setting dictionaries are copied
        /// entry by entry into the target's own dictionaries.
        /// </summary>
        public void CopyTo(SyncLocation Loc)
        {
            Loc.LocationType = LocationType;
            Loc.FileSystemClass = FileSystemClass;
            Loc.TopLevelRoot = TopLevelRoot;
            Loc.Path = Path;
            Loc.UserName = UserName;
            Loc.Password = Password;
            Loc.TimeDifferenceToLocalTime = TimeDifferenceToLocalTime;
            Loc.TimeStampAfterCopy = TimeStampAfterCopy;
            Loc.ImageType = ImageType;

            // The chained assignment stores UseCacheByDefault first and passes the same value to
            // UseCache, which may still ignore it when caching is not allowed.
            Loc.UseCache = Loc.UseCacheByDefault = this.UseCacheByDefault;

            Loc.CustomSettings.Clear();

            foreach (KeyValuePair<string, string> Pair in CustomSettings)
            {
                Loc.CustomSettings.Add(Pair.Key, Pair.Value);
            }

            Loc.VolatileInfo.CustomSettings.Clear();

            foreach (KeyValuePair<string, string> Pair in VolatileInfo.CustomSettings)
            {
                Loc.VolatileInfo.CustomSettings.Add(Pair.Key, Pair.Value);
            }
        }

        #endregion

        #region ISupportsObjectGenericSerializer Members

        /// <summary>
        /// Values equal to their defaults are left out: a zero time difference, a false
        /// TimeStampAfterCopy or UseCacheByDefault, and null credentials. User name and password
        /// are written through SimpleEncrypt.EncryptText and read back with DecryptText.
        /// VolatileInfo is not written here.
        /// </summary>
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("SyncLocation");

            Serializer.NameValue("LocationType", LocationType.ToString());

            Serializer.NameValue("FileSystemClass", FileSystemClassText);

            Serializer.NameValue("TopLevelRoot", TopLevelRoot);

            Serializer.NameValue("Path", this.Path);

            // Written with DateTools.TimeToStandardString and read back with
            // TimeFromStandardString.
            if (TimeDifferenceToLocalTime != TimeSpan.Zero)
            {
                Serializer.NameValue("TimeDifferenceToLocalTime", DateTools.TimeToStandardString(TimeDifferenceToLocalTime));
            }

            if (TimeStampAfterCopy == true)
            {
                Serializer.NameValue("TimeStampAfterCopy", TimeStampAfterCopy.ToString());
            }

            if (UserName != null)
            {
                Serializer.NameValue("UserName", SimpleEncrypt.EncryptText(UserName));
            }

            if (Password != null)
            {
                Serializer.NameValue("Password", SimpleEncrypt.EncryptText(Password));
            }

            Serializer.NameValue("ImageType", ImageType.ToString());

            if (UseCacheByDefault == true)
            {
                Serializer.NameValue("UseCacheByDefault", UseCacheByDefault.ToString());
            }

            SerializeCustomSettings(Serializer);

            Serializer.EndSection();
        }

        private void SerializeCustomSettings(ObjectGenericSerializer Serializer)
        {
            if (CustomSettings.Count == 0)
            {
                return;
            }

            Serializer.StartSection("CustomSettings");

            foreach (KeyValuePair<string, string> Pair in CustomSettings)
            {
                Serializer.NameValue(Pair.Key, Pair.Value);
            }

            Serializer.EndSection();
        }

        /// <summary>
        /// Each value goes through its property setter, so loading clears the file system and
        /// notifies the pair as if the value were set by hand. Unlisted names are ignored, and
        /// values missing from the input keep what the object already held. Enum.Parse throws on an
        /// unknown enum name, and sections other than CustomSettings are skipped whole.
        /// </summary>
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("SyncLocation");

            ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();

            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if (Item.Name == "CustomSettings")
                        {
                            DeSerializeCustomSettings(DeSerializer);
                        }
                        else
                        {
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }

                        break;

                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();

                        if (Item.Name == "LocationType")
                        {
                            LocationType = (SyncLocationType)Enum.Parse(typeof(SyncLocationType), Item.ValueAsString);
                        }
                        else if (Item.Name == "FileSystemClass")
                        {
                            FileSystemClassText = Item.ValueAsString;
                        }
                        else if (Item.Name == "TopLevelRoot")
                        {
                            TopLevelRoot = Item.ValueAsString;
                        }
                        else if (Item.Name == "Path")
                        {
                            Path = Item.ValueAsString;
                        }
                        else if (Item.Name == "UserName")
                        {
                            UserName = SimpleEncrypt.DecryptText(Item.ValueAsString);
                        }
                        else if (Item.Name == "Password")
                        {
                            Password = SimpleEncrypt.DecryptText(Item.ValueAsString);
                        }
                        else if (Item.Name == "TimeDifferenceToLocalTime")
                        {
                            TimeDifferenceToLocalTime = DateTools.TimeFromStandardString(Item.ValueAsString);
                        }
                        else if (Item.Name == "TimeStampAfterCopy")
                        {
                            TimeStampAfterCopy = Item.ValueAsBool;
                        }
                        else if (Item.Name == "ImageType")
                        {
                            ImageType = (SyncLocationImageType)Enum.Parse(typeof(SyncLocationImageType), Item.ValueAsString);
                        }
                        else if (Item.Name == "UseCacheByDefault")
                        {
                            // Sets both flags from the one stored value, as CopyTo does.
                            UseCache = UseCacheByDefault = Item.ValueAsBool;
                        }

                        break;

                    default:
                        throw new Exception("Invalid item type");
                }

                Item = DeSerializer.PeekItem();
            }

            DeSerializer.ReadEndSection();
        }

        /// <summary>
        /// Fills the existing dictionary in place after clearing it, so the property setter and its
        /// ClearFileSystem are not involved. Dictionary.Add throws if a name repeats, and nested
        /// sections are skipped.
        /// </summary>
        private void DeSerializeCustomSettings(ObjectGenericDeSerializer DeSerializer)
        {
            CustomSettings.Clear();

            DeSerializer.ReadSectionStart("CustomSettings");

            ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();

            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        DeSerializer.ReadItem();
                        DeSerializer.ReadPastEndSection();
                        break;

                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();

                        CustomSettings.Add(Item.Name, Item.ValueAsString);

                        break;

                    default:
                        throw new Exception("Invalid item type");
                }

                Item = DeSerializer.PeekItem();
            }

            DeSerializer.ReadEndSection();
        }
        #endregion

        private SyncLocationVolatile _VolatileInfo;
        /// <summary>
        /// The internal setter points the new object's Location back at this location.
        /// </summary>
        public SyncLocationVolatile VolatileInfo
        {
            get { return _VolatileInfo; }
            internal set
            {
                _VolatileInfo = value;
                _VolatileInfo.Location = this;
            }
        }
    }
}
