/*
 * Holds the archiving settings: base and alternate archive directories, size limit, open-file
 * handling, check intervals, compression, and three purge profiles. Public setters return early on
 * an equal value and otherwise set Changed, except CheckIntervalPatterns, which calls
 * NotifyChanged. The constructor forwards the purge objects' Changed events in the same way.
 * GenericSerialize writes everything into an "ArchivingOptions" section with each profile in a
 * named sub-section, and GenericDeSerialize reads the entries back by name.
 * ArchiveCommonOptionsStore keeps the one shared instance.
 */
using System;
using System.Xml.Serialization;

using TORTALIX.General;

namespace TORTALIX.ArchiveCommon
{
    public class ArchiveCommonOptions: SettingsObjectBase, ISupportsObjectGenericSerializer, ICloneable
    {
        /// <summary>
        /// Subscribes to the purge objects created by the field initializers, so editing a nested
        /// purge setting also sets Changed on the whole options object.
        /// </summary>
        public ArchiveCommonOptions()
        {
            _ManualPurge.Changed += ItemChanged;
            _ManualDeletePurge.Changed += ItemChanged;
            _AutoPurge.Changed += ItemChanged;
        }
        private void ItemChanged(object Sender, EventArgs e)
        {
            Changed = true;
        }

        /// <summary>
        /// The location that FindArchiveForFile probes first.
        /// </summary>
        private string _ArchiveBaseDir = @"C:\TORTALIXArchive";
        public string ArchiveBaseDir
        {
            get { return _ArchiveBaseDir; }
            set
            {
                if(_ArchiveBaseDir == value) return;
                _ArchiveBaseDir = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Probed after ArchiveBaseDir and before OtherArchiveBaseDirs. The setter compares
        /// contents, so assigning an equal array leaves Changed untouched. Editing the returned
        /// array in place bypasses the setter and flags nothing.
        /// </summary>
        private string[] _ActiveBackupArchiveBaseDirs = new string[0];
        public string[] ActiveBackupArchiveBaseDirs
        {
            get { return _ActiveBackupArchiveBaseDirs; }
            set
            {
                if(ObjectTools.EnumerableEqual(_ActiveBackupArchiveBaseDirs, value)) return;
                _ActiveBackupArchiveBaseDirs = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Probed last by FindArchiveForFile, in array order.
        /// </summary>
        private string[] _OtherArchiveBaseDirs = new string[0];
        public string[] OtherArchiveBaseDirs
        {
            get { return _OtherArchiveBaseDirs; }
            set
            {
                if(ObjectTools.EnumerableEqual(_OtherArchiveBaseDirs, value)) return;
                _OtherArchiveBaseDirs = value;
                Changed = true;
            }
        }

        private long _MaxFileSize = 1024L * 1024L * 50L;
        // 50MB chosen so as to avoid the problems with 7z DLLs and >2GB files (In a 
        // 32-bit process, that is!)
        public long MaxFileSize {
            get { return _MaxFileSize; }
            set {
                if(_MaxFileSize == value) return;
                _MaxFileSize = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Reports whole megabytes, truncated: the default 52428800 bytes reads as 50, and 1.5 MB
        /// reads as 1. The setter multiplies as long, so 3000 gives 3145728000 without int
        /// overflow.
        /// </summary>
        public int MaxFileSizeMB {
			get { return (int)(MaxFileSize/1024/1024); }
			set { MaxFileSize = value * 1024L * 1024L; }
		}
		
        private bool _DateArchiveSameAsFile;
        public bool DateArchiveSameAsFile
        {
            get { return _DateArchiveSameAsFile; }
            set
            {
                if(_DateArchiveSameAsFile == value) return;
                _DateArchiveSameAsFile = value;
                Changed = true;
            }
        }

        private bool _ArchiveOpenFiles = true;
        public bool ArchiveOpenFiles
        {
            get { return _ArchiveOpenFiles; }
            set
            {
                if(_ArchiveOpenFiles == value) return;
                _ArchiveOpenFiles = value;
                Changed = true;
            }
        }

        /// <summary>
        /// A ';'-separated list of file globs, in the same form as the default.
        /// </summary>
        private string _ArchiveOpenPatterns = "*.doc;*.docx;*.dot;*.xls;*.xlsx";
        public string ArchiveOpenPatterns
        {
            get { return _ArchiveOpenPatterns; }
            set
            {
                if(_ArchiveOpenPatterns == value) return;
                _ArchiveOpenPatterns = value;
                Changed = true;
            }
        }

        private string _CheckIntervalPatterns;
        public string CheckIntervalPatterns
        {
            // This is a collection of ';' separated file globs and
            // check interval minutes, for instance "*.doc;120;*.xls;120"
            get { return _CheckIntervalPatterns; }
            set
            {
                if(_CheckIntervalPatterns == value) return;
                _CheckIntervalPatterns = value;
                NotifyChanged();
            }
        }

        /// <summary>
        /// The setters are private, so outside code edits the profile objects in place. Clone is
        /// the only code shown that replaces them.
        /// </summary>
        private PurgeOptions _ManualPurge = new PurgeOptions();
        public PurgeOptions ManualPurge
        {
            get { return _ManualPurge; }
            private set { _ManualPurge = value; }
        }

        private PurgeArchiveDeleteOptions _ManualDeletePurge = new PurgeArchiveDeleteOptions();
        public PurgeArchiveDeleteOptions ManualDeletePurge
        {
            get { return _ManualDeletePurge; }
            private set { _ManualDeletePurge = value; }
        }

        private PurgeOptions _AutoPurge = new PurgeOptions();
        public PurgeOptions AutoPurge
        {
            get { return _AutoPurge; }
            private set { _AutoPurge = value; }
        }
		
		private bool _ZipContents = true;
		public bool ZipContents
		{
			get { return _ZipContents; }
			set
			{
				if(_ZipContents == value) return;
				_ZipContents = value;
				Changed = true;
			}
		}
		private string _ZipExcludePatterns = "*.zip;*.mdb";
		public string ZipExcludePatterns
		{
			// ';' separated glob patterns files that the zipping should not attempt
			// to recompress
			get { return _ZipExcludePatterns; }
			set
			{
				if(_ZipExcludePatterns == value) return;
				_ZipExcludePatterns = value;
				Changed = true;
			}
		}

        /// <summary>
        /// Writes the scalar values first, each as ToString text, and then each purge profile
        /// wrapped in a section named after its property. The profile adds its own "PurgeOptions"
        /// section inside, which GenericDeSerialize relies on when it unwraps these sections.
        /// </summary>
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("ArchivingOptions");

            Serializer.NameValue("ArchiveBaseDir", ArchiveBaseDir);
            ObjectGenericSerializerTools.SerializeStrings(
                Serializer, ActiveBackupArchiveBaseDirs, "ActiveBackupArchiveBaseDirs", "Dir");
            ObjectGenericSerializerTools.SerializeStrings(
                Serializer, OtherArchiveBaseDirs, "OtherArchiveBaseDirs", "Dir");
            Serializer.NameValue("MaxFileSize", MaxFileSize.ToString());
            Serializer.NameValue("DateArchiveSameAsFile", DateArchiveSameAsFile.ToString());
            Serializer.NameValue("ArchiveOpenFiles", ArchiveOpenFiles.ToString());
            Serializer.NameValue("ArchiveOpenPatterns", ArchiveOpenPatterns);
            Serializer.NameValue("CheckIntervalPatterns", CheckIntervalPatterns);
            Serializer.NameValue("ZipContents", ZipContents.ToString());
            Serializer.NameValue("ZipExcludePatterns", ZipExcludePatterns);

            Serializer.StartSection("ManualPurge");
            ManualPurge.GenericSerialize(Serializer);
            Serializer.EndSection();

            Serializer.StartSection("ManualDeletePurge");
            ManualDeletePurge.GenericSerialize(Serializer);
            Serializer.EndSection();

            Serializer.StartSection("AutoPurge");
            AutoPurge.GenericSerialize(Serializer);
            Serializer.EndSection();

            Serializer.EndSection();
        }
        /// <summary>
        /// Peeks at each item before consuming it, so sections can be dispatched by name. The loop
        /// stops at the closing EndSection, which ReadEndSection then consumes; any item type other
        /// than a section or a name-value throws.
        /// </summary>
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("ArchivingOptions");
            ObjectGenericDeSerializerItem I = DeSerializer.PeekItem();
            for(;I.Type != ObjectGenericDeSerializerItemType.EndSection;I = DeSerializer.PeekItem()) {
                switch(I.Type) {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if(I.Name == "ActiveBackupArchiveBaseDirs") {
                            ActiveBackupArchiveBaseDirs = ObjectGenericSerializerTools.DeSerializeStrings(
                                DeSerializer, "ActiveBackupArchiveBaseDirs", "Dir");
                        } else if(I.Name == "OtherArchiveBaseDirs") {
                            OtherArchiveBaseDirs = ObjectGenericSerializerTools.DeSerializeStrings(
                                DeSerializer, "OtherArchiveBaseDirs", "Dir");
                        } else if(I.Name == "AutoPurge") {
                            // ReadItem consumes the wrapper's start, the profile reads its own
                            // inner section, and ReadPastEndSection consumes the wrapper's end.
                            // All three steps are needed, or the loop resumes at the wrong nesting
                            // level.
                            DeSerializer.ReadItem();
                            AutoPurge.GenericDeSerialize(DeSerializer);
                            DeSerializer.ReadPastEndSection();
                        } else if(I.Name == "ManualPurge") {
                            DeSerializer.ReadItem();
                            ManualPurge.GenericDeSerialize(DeSerializer);
                            DeSerializer.ReadPastEndSection();
                        } else if(I.Name == "ManualDeletePurge") {
                            DeSerializer.ReadItem();
                            ManualDeletePurge.GenericDeSerialize(DeSerializer);
                            DeSerializer.ReadPastEndSection();
                        } else {
                            // Unknown sections are skipped, so extra data in the file does not
                            // stop loading.
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        I = DeSerializer.ReadItem();
                        // Null values and unknown names are ignored, so settings missing from the
                        // file keep their current values. Known values go through the public
                        // setters with their equality checks.
                        if(I.Value != null) {
                            if(I.Name == "ArchiveBaseDir") {
                                ArchiveBaseDir = I.ValueAsString;
                            } else if(I.Name == "MaxFileSize") {
                                MaxFileSize = I.ValueAsLong;
                            } else if(I.Name == "DateArchiveSameAsFile") {
                                DateArchiveSameAsFile = I.ValueAsBool;
                            } else if(I.Name == "ArchiveOpenFiles") {
                                ArchiveOpenFiles = I.ValueAsBool;
                            } else if(I.Name == "ArchiveOpenPatterns") {
                                ArchiveOpenPatterns = I.ValueAsString;
                            } else if(I.Name == "CheckIntervalPatterns") {
                                CheckIntervalPatterns = I.ValueAsString;
                            } else if(I.Name == "ZipContents") {
                                ZipContents = I.ValueAsBool;
                            } else if(I.Name == "ZipExcludePatterns") {
                                ZipExcludePatterns = I.ValueAsString;
                            }
                        }
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
             }
            DeSerializer.ReadEndSection();
        }

        #region ICloneable Members

        /// <summary>
        /// Builds a new instance through the property setters, with the purge profiles cloned into
        /// separate objects. Non-empty string arrays are assigned by reference, so the copy shares
        /// them with the source.
        /// </summary>
        public object Clone()
        {
            return new ArchiveCommonOptions() {
                ArchiveBaseDir = ArchiveBaseDir,
                ActiveBackupArchiveBaseDirs = ActiveBackupArchiveBaseDirs,
                OtherArchiveBaseDirs = OtherArchiveBaseDirs,
                MaxFileSize = MaxFileSize,
                DateArchiveSameAsFile = DateArchiveSameAsFile,
                ArchiveOpenFiles = ArchiveOpenFiles,
                ArchiveOpenPatterns = ArchiveOpenPatterns,
                CheckIntervalPatterns = CheckIntervalPatterns,
                ManualPurge = (PurgeOptions)ManualPurge.Clone(),
                ManualDeletePurge = (PurgeArchiveDeleteOptions)ManualDeletePurge.Clone(),
                AutoPurge = (PurgeOptions)AutoPurge.Clone(),
                ZipContents = ZipContents,
                ZipExcludePatterns = ZipExcludePatterns
            };
        }

        #endregion
    }

    /// <summary>
    /// Process-wide holder for the options, kept as ArchiveOptions.xml under the "TORTALIXArchive"
    /// app-data folder, with a backup written on save.
    /// </summary>
    public static class ArchiveCommonOptionsStore
    {
        /// <summary>
        /// Runs once before the class is first used, so Options is backed by a store from its first
        /// access.
        /// </summary>
        static ArchiveCommonOptionsStore() {
            _OptionsStore = new SettingsStore<ArchiveCommonOptions>(
                SettingsStoreLocation.UserProductLevel, "TORTALIXArchive", "ArchiveOptions.xml");
            _OptionsStore.CreateBackup = true;
        }

        private static SettingsStore<ArchiveCommonOptions> _OptionsStore;

        /// <summary>
        /// The shared instance that ArchivePath.CommonOptions reads.
        /// </summary>
        public static ArchiveCommonOptions Options {
            get { return _OptionsStore.Settings; }
        }
        
        public static bool Changed {
            get { return _OptionsStore.Changed; }
        }
            
        public static void LoadOptions() {
            _OptionsStore.Load(true);
        }
        
        public static void SaveOptions() {
            _OptionsStore.Save();
        }
    
    }
}
