/*
 * Holds the file server configuration and writes it as a FileServerSettings section. That
 * configuration covers identity, host and port, encrypted-call options, archiving patterns, users
 * and shared paths. GenericSerialize emits the scalar values first and then the Users and
 * SharedPaths subsections. GenericDeSerialize walks the items up to the section end, assigns the
 * names it knows and hands the two subsections to the collections' own readers. The call password
 * is stored encrypted, with the Id as key material, so the Id and the password must stay together.
 * Clone produces a separate settings object with cloned collections.
 */
using System;
using TORTALIX.General;

namespace TelvoDex
{
    public class FileServerSettings : SettingsObjectBase, ISupportsObjectGenericSerializer, ICloneable
    {
        /// <summary>
        /// Each new instance gets a fresh Guid; loading replaces it with the stored Id, which the
        /// password encryption depends on.
        /// </summary>
        private Guid _Id = Guid.NewGuid();
        private string _Description = "My TORTALIX file server";
        private string _Notes;
        /// <summary>
        /// Until a stored value overrides them, the host defaults to the local computer name and
        /// the port to 50000.
        /// </summary>
        private string _HostName = SystemInfo.ComputerName;
        private int _Port = 50000;
        private bool _UseSSL;
        private bool _AllowEncryptedCalls;
        private bool _ForceEncryptedCalls;
        /// <summary>
        /// Held decrypted in memory; only the serialized form is encrypted.
        /// </summary>
        private string _EncryptedCallPassword;
        private bool _TraceMode;
        private bool _UseArchiving;
        /// <summary>
        /// Both collections are created here and filled in place by GenericDeSerialize; only Clone
        /// assigns new ones, which its initializer can do through the private setters.
        /// </summary>
        private Users _Users = new Users();
        private SharedPaths _SharedPaths = new SharedPaths();
        private string _ArchiveIncludePatterns = string.Empty;
        private string _ArchiveExcludePatterns = string.Empty;

        public FileServerSettings()
            : base()
        {

        }

        public Guid Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public string Notes
        {
            get { return _Notes; }
            set { _Notes = value; }
        }

        public string HostName
        {
            get { return _HostName; }
            set { _HostName = value; }
        }

        public int Port
        {
            get { return _Port; }
            set { _Port = value; }
        }

        public bool UseSSL
        {
            get { return _UseSSL; }
            set { _UseSSL = value; }
        }

        public bool AllowEncryptedCalls
        {
            get { return _AllowEncryptedCalls; }
            set { _AllowEncryptedCalls = value; }
        }

        public bool ForceEncryptedCalls
        {
            get { return _ForceEncryptedCalls; }
            set { _ForceEncryptedCalls = value; }
        }

        public string EncryptedCallPassword
        {
            get { return _EncryptedCallPassword; }
            set { _EncryptedCallPassword = value; }
        }

        public bool TraceMode
        {
            get { return _TraceMode; }
            set { _TraceMode = value; }
        }

        public Users Users
        {
            get { return _Users; }
            private set { _Users = value; }
        }

        public SharedPaths SharedPaths
        {
            get { return _SharedPaths; }
            private set { _SharedPaths = value; }
        }

        public bool UseArchiving
        {
            get { return _UseArchiving; }
            set { _UseArchiving = value; }
        }

        public string ArchiveIncludePatterns
        {
            get { return _ArchiveIncludePatterns; }
            set { _ArchiveIncludePatterns = value; }
        }

        public string ArchiveExcludePatterns
        {
            get { return _ArchiveExcludePatterns; }
            set { _ArchiveExcludePatterns = value; }
        }

        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("FileServerSettings");
            // Id is written before EncryptedCallPassword. The reader handles items in stream
            // order, so it already holds the stored Id when it decrypts the password.
            Serializer.NameValue("Id", Id);
            Serializer.NameValue("Description", Description);
            Serializer.NameValue("Notes", Notes);
            Serializer.NameValue("HostName", HostName);
            Serializer.NameValue("Port", Port.ToString());
            Serializer.NameValue("UseSSL", UseSSL.ToString());
            Serializer.NameValue("AllowEncryptedCalls", AllowEncryptedCalls);
            Serializer.NameValue("ForceEncryptedCalls", ForceEncryptedCalls);
            // A null, empty or whitespace password is left out entirely, so reading such data
            // leaves the property as it was (null on a new instance).
            if (!string.IsNullOrWhiteSpace(EncryptedCallPassword))
                Serializer.NameValue("EncryptedCallPassword", EncryptNew.StringToString64(EncryptedCallPassword, Id.ToString(), Id.ToString()));
            Serializer.NameValue("UseArchiving", UseArchiving);
            Serializer.NameValue("ArchiveIncludePatterns", ArchiveIncludePatterns);
            Serializer.NameValue("ArchiveExcludePatterns", ArchiveExcludePatterns);
            Serializer.NameValue("TraceMode", TraceMode.ToString());

            // Users and SharedPaths follow all scalar items as nested sections, each under its own
            // section name.
            Users.GenericSerialize(Serializer);
            SharedPaths.GenericSerialize(Serializer);
            Serializer.EndSection();
        }

        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("FileServerSettings");
            // Each item is peeked first, so the loop can stop at the section end without consuming
            // it; ReadEndSection below then consumes that marker.
            for (ObjectGenericDeSerializerItem I = DeSerializer.PeekItem(); I.Type != ObjectGenericDeSerializerItemType.EndSection; I = DeSerializer.PeekItem())
            {
                switch (I.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        switch (I.Name)
                        {
                            case "Users":
                                // The nested readers consume their own section start, so the
                                // peeked marker is not read here. SharedPaths appends to its
                                // current entries, so loading into an object that already has
                                // entries keeps them.
                                Users.GenericDeSerialize(DeSerializer);
                                break;
                            case "SharedPaths":
                                SharedPaths.GenericDeSerialize(DeSerializer);
                                break;
                            default:
                                // Unknown subsections are consumed from their start marker through
                                // their end, so extra content does not stop the load.
                                DeSerializer.ReadItem();
                                DeSerializer.ReadPastEndSection();
                                break;
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        // Name-value items are consumed here; a name with no matching case is read
                        // and dropped.
                        I = DeSerializer.ReadItem();
                        switch (I.Name)
                        {
                            case "Id":
                                Id = I.ValueAsGuid;
                                break;
                            case "Description":
                                Description = I.ValueAsString;
                                break;
                            case "Notes":
                                Notes = I.ValueAsString;
                                break;
                            case "HostName":
                                HostName = I.ValueAsString;
                                break;
                            case "Port":
                                // Port was written with ToString and comes back through
                                // ValueAsInt; for example "50000" becomes 50000.
                                Port = I.ValueAsInt;
                                break;
                            case "UseSSL":
                                UseSSL = I.ValueAsBool;
                                break;
                            case "AllowEncryptedCalls":
                                AllowEncryptedCalls = I.ValueAsBool;
                                break;
                            case "ForceEncryptedCalls":
                                ForceEncryptedCalls = I.ValueAsBool;
                                break;
                            case "EncryptedCallPassword":
                                // Decryption uses the Id held at this moment, which is the stored
                                // Id when that item came earlier. If decrypting throws, the
                                // password is set to null instead of failing the whole load.
                                try
                                {
                                    EncryptedCallPassword = DecryptNew.String64ToString(I.ValueAsString, Id.ToString(), Id.ToString());
                                }
                                catch (Exception)
                                {
                                    EncryptedCallPassword = null;
                                }
                                break;
                            case "UseArchiving":
                                UseArchiving = I.ValueAsBool;
                                break;
                            case "ArchiveIncludePatterns":
                                ArchiveIncludePatterns = I.ValueAsString;
                                break;
                            case "ArchiveExcludePatterns":
                                ArchiveExcludePatterns = I.ValueAsString;
                                break;
                            case "TraceMode":
                                TraceMode = I.ValueAsBool;
                                break;
                        }
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
            }
            DeSerializer.ReadEndSection();
        }

        public object Clone()
        {
            // Scalars are copied directly. SharedPaths is rebuilt from a clone of every element,
            // and Users is replaced by the result of its own Clone. The initializer runs after the
            // constructor, so the fresh Id and the empty collections it created are overwritten.
            return new FileServerSettings()
            {
                Id = this.Id,
                Description = this.Description,
                Notes = this.Notes,
                HostName = this.HostName,
                Port = this.Port,
                UseSSL = this.UseSSL,
                AllowEncryptedCalls = this.AllowEncryptedCalls,
                ForceEncryptedCalls = this.ForceEncryptedCalls,
                EncryptedCallPassword = this.EncryptedCallPassword,
                UseArchiving = this.UseArchiving,
                ArchiveIncludePatterns = this.ArchiveIncludePatterns,
                ArchiveExcludePatterns = this.ArchiveExcludePatterns,
                TraceMode = this.TraceMode,
                Users = (Users)this.Users.Clone(),
                SharedPaths = (SharedPaths)this.SharedPaths.Clone()
            };
        }
    }
}
