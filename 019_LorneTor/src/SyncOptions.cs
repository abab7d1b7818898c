using System;
using System.Collections.Generic;

using TORTALIX.General;
using TORTALIX.ArchiveCommon;

namespace LorneTor
{
    //*********************************************************************
    //** Class: SyncOptionsStore
    //*********************************************************************
    /// <summary>Program options storage.</summary>
    /// <remarks>
    /// The options are stored under a node named "SyncOptions" and the main object is of the class "SyncOptions".
    /// </remarks>
    public static class SyncOptionsStore
    {
        /// <summary>The program options.</summary>
        public static SyncOptions Options
        {
            get
            {
                return _OptionsStore.Settings;
            }
        }

        /// <summary>True if the options have been changed since the options were last loaded.</summary>
        public static bool Changed
        {
            get
            {
                return _OptionsStore.Changed;
            }
        }

        /// <summary>Loads the options from the options store, if there is one.</summary>
        public static void LoadOptions()
        {
            // The true argument is passed through to SettingsStore.Load. After loading, Changed
            // reports edits made since this call.
            _OptionsStore.Load(true);
        }

        /// <summary>Writes the options to the options store.</summary>
        public static void SaveOptions()
        {
            _OptionsStore.Save();
        }

        /// <summary>The actual options store.</summary>
        private static SettingsStore<SyncOptions> _OptionsStore = new SettingsStore<SyncOptions>(SettingsStoreLocation.UserProductLevel);
    }

    //*********************************************************************
    //** Class: SyncOptions
    //*********************************************************************
    /// <summary>Stores TorteNor option.</summary>
    public class SyncOptions : SettingsObjectBase, ISupportsObjectGenericSerializer
    {
        //*********************************************************************
        //** Constructor
        //*********************************************************************
        /// <summary>Creates an instance.</summary>
        public SyncOptions()
        {
            // AutoPurge has no setter, so this instance lives as long as the options object and is
            // loaded in place. The subscription below makes changes inside it set this object's
            // Changed flag.
            _AutoPurge = new PurgeOptions();
            // This is assigned after construction, so it may raise AutoPurge.Changed. If it does,
            // ItemChanged is not yet subscribed and the new object does not start out marked as
            // changed.
            AutoPurge.ThinOut = false;
            AutoPurge.Changed += ItemChanged;
        }

        //*********************************************************************
        //** Event ItemChanged
        //*********************************************************************
        /// <summary>Called when something has changed in a lower-level object.</summary>
        private void ItemChanged(object sender, EventArgs e)
        {
            NotifyChanged();
        }

        //*********************************************************************
        //** Method: NotifyChanged
        //*********************************************************************
        /// <summary>Sets the Changed flag to true.</summary>
        public void NotifyChanged()
        {
            // Changed is set only from here, and it is cleared by the settings store on load;
            // setters return early on equal values so that reloading identical data leaves it
            // false.
            Changed = true;
        }
        
        //*********************************************************************
        //** Property: ShowStartUpForm
        //*********************************************************************
        /// <summary>Whether to display the start-up form.</summary>
        public bool ShowStartUpForm
        {
            get
            {
                return _ShowStartUpForm;
            }
            set
            {
                if (_ShowStartUpForm == value)
                {
                    return;
                }

                _ShowStartUpForm = value;
                NotifyChanged();
            }
        }

        /// <summary>Default is True.</summary>
        private bool _ShowStartUpForm = true;

        //*********************************************************************
        //** Property: UseNewPairWizard
        //*********************************************************************
        /// <summary>Whether to use the new pair-creation wizard.</summary>
        public bool UseNewPairWizard
        {
            get
            {
                return _UseNewPairWizard;
            }
            set
            {
                if (_UseNewPairWizard == value)
                {
                    return;
                }

                _UseNewPairWizard = value;
                NotifyChanged();
            }
        }

        /// <summary>Default is True.</summary>
        private bool _UseNewPairWizard = true;

        //*********************************************************************
        //** Property: HomePairDoubleClick
        //*********************************************************************
        /// <summary>What comparison to perform with a double click on the home form.</summary>
        public HomePairDoubleClick HomePairDoubleClick
        {
            get
            {
                return _HomePairDoubleClick;
            }
            set
            {
                if (_HomePairDoubleClick == value)
                {
                    return;
                }

                _HomePairDoubleClick = value;
                NotifyChanged();
            }
        }

        /// <summary>See HomePairDoubleClick.</summary>
        private HomePairDoubleClick _HomePairDoubleClick;

        //*********************************************************************
        //** Property: NewProjectSyncPlan
        //*********************************************************************
        /// <summary>Whether to automatically create a new project sync plan.</summary>
        public bool NewProjectSyncPlan
        {
            get
            {
                return _NewProjectSyncPlan;
            }
            set
            {
                if (_NewProjectSyncPlan == value)
                {
                    return;
                }

                _NewProjectSyncPlan = value;
                NotifyChanged();
            }
        }
        
        /// <summary>True if a projecgt sync plan sholed be automatically created.</summary>
        private bool _NewProjectSyncPlan = true;
        
        //*********************************************************************
        //** Report lines - Property: MaxReportDisplayLines
        //*********************************************************************
        /// <summary>Maximum number of report lines to depict.</summary>
        /// <remarks>
        /// This property limits the number of lines that are actually displayed in the comparison report.
        /// That is, if there are more log entries than this number, only this number of them are displayed and
        /// a warning to that effect is displayed.
        /// 
        /// This measure is intended to let the program run with long comparison results, because the report depiction
        /// can take a very view time.
        /// 
        /// If this property is zero, there is no limit on how many lines are displayed.
        /// 
        /// If the limit is reached, the warning mentioned above tells the user that, and TorteNor tells the user that
        /// a zero here will allow all the log entries to be displayed.
        /// </remarks>
        public int MaxReportDisplayLines
        {
            get
            {
                return _MaxReportDisplayLines;
            }
            set
            {
                // A value of zero means no limit; the setter accepts negative values without
                // checking.
                if (_MaxReportDisplayLines == value)
                {
                    return;
                }

                _MaxReportDisplayLines = value;
                NotifyChanged();
            }
        }

        /// <summary>100000</summary>
        private int _MaxReportDisplayLines = 100000;

        //*********************************************************************
        //** Report lines - Property: OpenWarnPatterns
        //*********************************************************************
        /// <summary>Patterns for files that summon a warning if you try to open them.</summary>
        public string OpenWarnPatterns
        {
            get
            {
                return _OpenWarnPatterns;
            }
            set
            {
                if (_OpenWarnPatterns == value)
                {
                    return;
                }

                _OpenWarnPatterns = value;
                NotifyChanged();
            }
        }

        /// <summary>*.exe;*.bat</summary>
        private string _OpenWarnPatterns = "*.exe;*.bat";

        //*********************************************************************
        //** Report lines - Property: TextEditorProgram
        //*********************************************************************
        /// <summary>Program to open text files with.</summary>
        public string TextEditorProgram
        {
            get
            {
                return _TextEditorProgram;
            }

            set
            {
                if (_TextEditorProgram == value)
                {
                    return;
                }

                _TextEditorProgram = value;
                // This sets the flag directly instead of calling NotifyChanged; the result is the
                // same.
                Changed = true;
            }
        }

        private string _TextEditorProgram = "Notepad";

        //*********************************************************************
        //** Report lines - Property: TextEditorProgramParams
        //*********************************************************************
        /// <summary>Parameters for the program to open text files with.</summary>
        public string TextEditorProgramParams
        {
            get
            {
                return _TextEditorProgramParams;
            }

            set
            {
                if (_TextEditorProgramParams == value)
                {
                    return;
                }

                _TextEditorProgramParams = value;
                Changed = true;
            }
        }

        /// <summary>
        /// %1 is left for the caller to substitute with the file path; the quotes keep paths
        /// containing spaces as one argument.
        /// </summary>
        private string _TextEditorProgramParams = "\"%1\"";

        //*********************************************************************
        //** Recently-used files - Property: MaxFileHistory
        //*********************************************************************
        /// <summary>Maximum number of previously used files held in the Recently used files menu.</summary>
        public int MaxFileHistory
        {
            get
            {
                return _MaxFileHistory;
            }
            set
            {
                if (MaxFileHistory == value)
                {
                    return;
                }

                _MaxFileHistory = value;
                NotifyChanged();
            }
        }

        /// <summary>20</summary>
        private int _MaxFileHistory = 20;

        //*********************************************************************
        //** Recently-used files - Property: FilesHistory
        //*********************************************************************
        /// <summary>List of recently accessed files.</summary>
        public List<string> FilesHistory
        {
            get
            {
                return _FilesHistory;
            }
        }

        /// <summary>List of recently accessed files.</summary>
        private List<string> _FilesHistory = new List<string>();

        //*********************************************************************
        //** Recently-used files - Method: AddFileToHistory
        //*********************************************************************
        /// <summary>Adds a file to the file history.</summary>
        /// <param name="FileName">File to add.</param>
        /// <remarks>
        /// If the file is already in the list, it is moved up to the top of the list.
        /// </remarks>
        public void AddFileToHistory(string FileName)
        {
            // IndexOf compares strings with ordinal, case-sensitive equality, so the same path
            // with different casing counts as a separate entry.
            int TempIndex = _FilesHistory.IndexOf(FileName);
            // A file already at the top leaves the list as it is and does not raise Changed.
            if (TempIndex == 0)
            {
                return;                     // Already in the top place
            }

            if (TempIndex > 0)
            {
                _FilesHistory.RemoveAt(TempIndex);
            }

            // Newest first; for example, with history A, B, C, adding C gives C, A, B, and adding
            // D with MaxFileHistory 3 gives D, A, B after trimming.
            _FilesHistory.Insert(0, FileName);

            // Trimming removes the oldest entries from the end. A MaxFileHistory of zero or below
            // empties the list, including the file just added.
            while (FilesHistory.Count > MaxFileHistory)
            {
                FilesHistory.RemoveAt(FilesHistory.Count - 1);
            }

            NotifyChanged();
        }

        //*********************************************************************
        //** Recently-used files - Method: RemoveFileFromHistory
        //*********************************************************************
        /// <summary>Removes a file from the file history.</summary>
        /// <param name="FileName">File to remove.</param>
        public int RemoveFileFromHistory(string FileName)
        {
            // Returns the index the file had, so the caller can update a menu position, or -1 if
            // it was not found, in which case Changed is not raised.
            int TempIndex = _FilesHistory.IndexOf(FileName);
            if (TempIndex < 0)
            {
                return -1;
            }

            _FilesHistory.RemoveAt(TempIndex);

            NotifyChanged();
            return TempIndex;
        }

        //*********************************************************************
        //** Recently-used files - Method: ClearFilesHistory
        //*********************************************************************
        /// <summary>Clears the history of recently used files.</summary>
        public void ClearFilesHistory()
        {
            // Raises Changed even when the list was already empty.
            _FilesHistory.Clear();
            NotifyChanged();
        }

        //*********************************************************************
        //** Archives - Property: ArchiveIncludePatterns
        //*********************************************************************
        /// <summary>Explicitly included patterns when copying to archive.</summary>
        /// <remarks>Should be empty by default.</remarks>
        public string[] ArchiveIncludePatterns
        {
            // The array is returned by reference, so changing its elements in place bypasses the
            // equality check and never raises Changed.
            get
            {
                return _ArchiveIncludePatterns;
            }
            set
            {
                // The comparison is element by element, so assigning a new array with the same
                // patterns does not mark the options as changed.
                if (ObjectTools.EnumerableEqual(_ArchiveIncludePatterns, value))
                {
                    return;
                }

                _ArchiveIncludePatterns = value;
                NotifyChanged();
            }
        }

        /// <summary>Explicitly included patterns when copying to archive.</summary>
        private string[] _ArchiveIncludePatterns = { };

        //*********************************************************************
        //** Archives - Property: ArchiveExcludePatterns
        //*********************************************************************
        /// <summary>Excluded patterns when copying to archive.</summary>
        /// <remarks>Should be empty by default.</remarks>
        public string[] ArchiveExcludePatterns
        {
            get
            {
                return _ArchiveExcludePatterns;
            }
            set
            {
                if (ObjectTools.EnumerableEqual(_ArchiveExcludePatterns, value))
                {
                    return;
                }

                _ArchiveExcludePatterns = value;
                NotifyChanged();
            }
        }

        /// <summary>Excluded patterns when copying to archive.</summary>
        private string[] _ArchiveExcludePatterns = { };

        //*********************************************************************
        //** Archives - Property: AutoPurge
        //*********************************************************************
        /// <summary>For automatically purging old files from archives after a copy to archive.</summary>
        public PurgeOptions AutoPurge
        {
            get
            {
                return _AutoPurge;
            }
        }

        /// <summary>See AutoPurge.</summary>
        private PurgeOptions _AutoPurge;

        //*********************************************************************
        //** Detecting infected files - Property: DetectInfectedFiles
        //*********************************************************************
        /// <summary>Whether to detect whether a lot of files have been changed,
        /// which indicates that they have been infected.</summary>
        public bool DetectInfectedFiles
        {
            get
            {
                return _DetectInfectedFiles;
            }
            set
            {
                if (_DetectInfectedFiles == value)
                {
                    return;
                }

                _DetectInfectedFiles = value;
                NotifyChanged();
            }
        }
        
        /// <summary>See DetectInfectedFiles.</summary>
        private bool _DetectInfectedFiles;

        //*********************************************************************
        //** Detecting infected files - Property: DetectInfectedFilesMinCount
        //*********************************************************************
        /// <summary>Minimum number of files changed for the possible infection check to even be done.</summary>
        public int DetectInfectedFilesMinCount
        {
            get
            {
                return _DetectInfectedFilesMinCount;
            }
            set
            {
                if (_DetectInfectedFilesMinCount == value)
                {
                    return;
                }

                _DetectInfectedFilesMinCount = value;
                NotifyChanged();
            }
        }
        
        /// <summary>Default is 10.</summary>
        private int _DetectInfectedFilesMinCount = 10;

        //*********************************************************************
        //** Detecting infected files - Property: DetectInfectedFilesPercentChanged
        //*********************************************************************
        /// <summary>Percent of files changed that indicates an infections.</summary>
        public int DetectInfectedFilesPercentChanged
        {
            get
            {
                return _DetectInfectedFilesPercentChanged;
            }
            set
            {
                // The value is not checked against 0 to 100 here; a stored value outside that
                // range is loaded as it is.
                if (_DetectInfectedFilesPercentChanged == value)
                {
                    return;
                }

                _DetectInfectedFilesPercentChanged = value;
                NotifyChanged();
            }
        }
        
        /// <summary>Default is 90.</summary>
        private int _DetectInfectedFilesPercentChanged = 90;

        //*********************************************************************
        //** Color Scheme - Property: ColorScheme
        //*********************************************************************
        /// <summary>The color scheme to use.</summary>
        public string ColorScheme
        {
            get
            {
                return _ColorScheme;
            }

            set
            {
                if (_ColorScheme == value)
                {
                    return;
                }

                _ColorScheme = value;
                NotifyChanged();
            }
        }
        
        /// <summary>Office2010Blue</summary>
        private string _ColorScheme = "Office2010Blue";

        //*********************************************************************
        //** Color Scheme - Property: ColorSchemeGlass
        //*********************************************************************
        /// <summary>Whether to use glass for the color scheme.</summary>
        public bool ColorSchemeGlass
        {
            get
            {
                return _ColorSchemeGlass;
            }

            set
            {
                if (_ColorSchemeGlass == value)
                {
                    return;
                }

                _ColorSchemeGlass = value;
                NotifyChanged();
            }
        }
        
        /// <summary>Default is False.</summary>
        private bool _ColorSchemeGlass = false;

        //*********************************************************************
        //** Quick Start - Method: ResetQuickStart
        //*********************************************************************
        /// <summary>Resets all display of the Quick Start for all the tabs.</summary>
        public void ResetQuickStart()
        {
            // Each setter raises Changed only if that tab's flag was false, so a reset when every
            // flag is already true marks nothing as changed.
            QuickStartHome = true;
            QuickStartExplorer = true;
            QuickStartSyncPlan = true;
            QuickStartHistory = true;
            QuickStartReport = true;
        }

        //*********************************************************************
        //** Quick Start - Property: QuickStartHome
        //*********************************************************************
        /// <summary>Whether to show the quick start on the home tab.</summary>
        public bool QuickStartHome
        {
            get
            {
                return _QuickStartHome;
            }
            set
            {
                if (_QuickStartHome == value)
                {
                    return;
                }

                _QuickStartHome = value;
                NotifyChanged();
            }
        }
        
        /// <summary>Default is True.</summary>
        private bool _QuickStartHome = true;

        //*********************************************************************
        //** Quick Start - Property: QuickStartExplorer
        //*********************************************************************
        /// <summary>Whether to show the quick start on the Explorer tab.</summary>
        public bool QuickStartExplorer
        {
            get
            {
                return _QuickStartExplorer;
            }
            set
            {
                if (_QuickStartExplorer == value)
                {
                    return;
                }

                _QuickStartExplorer = value;
                NotifyChanged();
            }
        }
        
        /// <summary>Default is True.</summary>
        private bool _QuickStartExplorer = true;

        //*********************************************************************
        //** Quick Start - Property: QuickStartSyncPlan
        //*********************************************************************
        /// <summary>Whether to show the quick start on the sync plan tab.</summary>
        public bool QuickStartSyncPlan
        {
            get
            {
                return _QuickStartSyncPlan;
            }
            set
            {
                if (_QuickStartSyncPlan == value)
                {
                    return;
                }

                _QuickStartSyncPlan = value;
                NotifyChanged();
            }
        }

        /// <summary>Default is True.</summary>
        private bool _QuickStartSyncPlan = true;

        //*********************************************************************
        //** Quick Start - Property: QuickStartHistory
        //*********************************************************************
        /// <summary>Whether to show the quick start on the history tab.</summary>
        public bool QuickStartHistory
        {
            get
            {
                return _QuickStartHistory;
            }
            set
            {
                if (_QuickStartHistory == value)
                {
                    return;
                }

                _QuickStartHistory = value;
                NotifyChanged();
            }
        }

        /// <summary>Default is True.</summary>
        private bool _QuickStartHistory = true;

        //*********************************************************************
        //** Quick Start - Property: QuickStartReport
        //*********************************************************************
        /// <summary>Whether to show the Quick Start on the report tab.</summary>
        public bool QuickStartReport
        {
            get
            {
                return _QuickStartReport;
            }
            set
            {
                if (_QuickStartReport == value)
                {
                    return;
                }

                _QuickStartReport = value;
                NotifyChanged();
            }
        }

        /// <summary>Default is True.</summary>
        private bool _QuickStartReport = true;

        //*********************************************************************
        //** File system custom settings - Property: FileSystemCustomSettings
        //*********************************************************************
        /// <summary>Settings specific to individual file system plugins.</summary>
        /// <remarks>
        /// This is the complete set of all such options.
        /// </remarks>
        public Dictionary<string, Dictionary<string, string>> FileSystemCustomSettings
        {
            get
            {
                return _FileSystemCustomSettings;
            }
            set
            {
                // Replacing the whole dictionary raises Changed without comparing contents. A null
                // value would make the count check during serialization and the lookups here
                // throw.
                _FileSystemCustomSettings = value;
                NotifyChanged();
            }
        }

        /// <summary>See FileSystemCustomSettings.</summary>
        private Dictionary<string, Dictionary<string, string>> _FileSystemCustomSettings = new Dictionary<string, Dictionary<string, string>>();

        //*********************************************************************
        //** File system custom settings - Method: GetSettingsForFileSystem
        //*********************************************************************
        /// <summary>Retrieves the options for a single file system, identified by file system type string.</summary>
        /// <param name="FileSystemName">File system name.</param>
        /// <exception cref="ArgumentNullException">Argument is null.</exception>
        public Dictionary<string, string> GetSettingsForFileSystem(string FileSystemName)
        {
            Dictionary<string, string> TempDictionary;
            // A name with no entry yields a fresh empty dictionary that is not added to the store;
            // edits to it are lost unless it is passed back through SetSettingsForFileSystem. A
            // null name makes TryGetValue throw ArgumentNullException.
            if (!FileSystemCustomSettings.TryGetValue(FileSystemName, out TempDictionary))
            {
                TempDictionary = new Dictionary<string, string>();
            }

            return TempDictionary;
        }

        //*********************************************************************
        //** File system custom settings - Method: SetSettingsForFileSystem
        //*********************************************************************
        /// <summary>Sets the options for a single file system, identified by file system type string.</summary>
        /// <param name="FileSystemName">File system name.</param>
        /// <param name="Settings">Settings to use for the file system.</param>
        /// <exception cref="ArgumentNullException">Argument is null.</exception>
        public void SetSettingsForFileSystem(string FileSystemName, Dictionary<string, string> Settings)
        {
            // An empty dictionary deletes the plugin's entry instead of storing it, which matches
            // the serializer skipping empty sets. Changed is raised only if an entry was actually
            // removed.
            if (Settings.Count == 0)
            {
                if (FileSystemCustomSettings.ContainsKey(FileSystemName))
                {
                    FileSystemCustomSettings.Remove(FileSystemName);
                    NotifyChanged();
                }
            }
            else
            {
                if (FileSystemCustomSettings.ContainsKey(FileSystemName))
                {
                    // The caller's dictionary is stored by reference, so later edits the caller
                    // makes to it show up here without raising Changed.
                    FileSystemCustomSettings[FileSystemName] = Settings;
                }
                else
                {
                    FileSystemCustomSettings.Add(FileSystemName, Settings);
                }

                // Changed is raised even when the new dictionary holds the same values as the old
                // one, because no comparison is made.
                NotifyChanged();
            }
        }

        //*********************************************************************
        //** Method: GenericSerialize
        //*********************************************************************
        /// <inheritdoc cref="ISupportsObjectGenericSerializer.GenericSerialize" />
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            // Sections and key names written here are the ones GenericDeSerialize matches by exact
            // string, so renaming any of them means changing both methods, or files already stored
            // will silently lose that option.
            Serializer.StartSection("SyncOptions");
            Serializer.NameValue("ShowStartUpForm", ShowStartUpForm.ToString());
            Serializer.NameValue("UseNewPairWizard", UseNewPairWizard.ToString());
            Serializer.NameValue("HomePairDoubleClick", HomePairDoubleClick.ToString());
            Serializer.NameValue("NewProjectSyncPlan", NewProjectSyncPlan.ToString());
            Serializer.NameValue("MaxReportDisplayLines", MaxReportDisplayLines.ToString());
            Serializer.NameValue("OpenWarnPatterns", OpenWarnPatterns);
            Serializer.NameValue("TextEditorProgram", TextEditorProgram);
            Serializer.NameValue("TextEditorProgramParams", TextEditorProgramParams);

            // Null or empty pattern arrays write no section at all. On load the property then
            // keeps its current value, which after construction is the empty default.
            SerializeFilePatterns(Serializer, "ArchiveIncludePatterns", ArchiveIncludePatterns);
            SerializeFilePatterns(Serializer, "ArchiveExcludePatterns", ArchiveExcludePatterns);

            // This class writes the AutoPurge section wrapper itself, so
            // AutoPurge.GenericSerialize writes only the section's contents; the reader mirrors
            // this by skipping the start before calling AutoPurge and reading past the end
            // afterwards.
            Serializer.StartSection("AutoPurge");
            AutoPurge.GenericSerialize(Serializer);
            Serializer.EndSection();

            // These three are passed without ToString, unlike the neighbouring values, so they go
            // through NameValue overloads that take bool and int directly.
            Serializer.NameValue("DetectInfectedFiles", DetectInfectedFiles);
            Serializer.NameValue("DetectInfectedFilesMinCount", DetectInfectedFilesMinCount);
            Serializer.NameValue("DetectInfectedFilesPercentChanged", DetectInfectedFilesPercentChanged);

            Serializer.NameValue("ColorScheme", ColorScheme);
            Serializer.NameValue("ColorSchemeGlass", ColorSchemeGlass.ToString());
            Serializer.NameValue("QuickStartHome", QuickStartHome.ToString());
            Serializer.NameValue("QuickStartExplorer", QuickStartExplorer.ToString());
            Serializer.NameValue("QuickStartSyncPlan", QuickStartSyncPlan.ToString());
            Serializer.NameValue("QuickStartHistory", QuickStartHistory.ToString());
            Serializer.NameValue("QuickStartReport", QuickStartReport.ToString());

            Serializer.NameValue("MaxFileHistory", MaxFileHistory.ToString());
            // Written in list order, index 0 first, so that the most recent file stays first after
            // reading back, since loading appends in the order read.
            Serializer.StartSection("FilesHistory");
            foreach (string FileKey in FilesHistory)
            {
                Serializer.NameValue("File", FileKey);
            }
            Serializer.EndSection();

            // Written last in the section; the reader does not depend on order, because it
            // dispatches on each item's name.
            SerializeFileSystemCustomSettings(Serializer);

            Serializer.EndSection();
        }

        //*********************************************************************
        //** Method: SerializeFilePatterns
        //*********************************************************************
        /// <summary>Serializes file patterns.</summary>
        /// <param name="Serializer">Serializer to use.</param>
        /// <param name="Name">Section name to use.</param>
        /// <param name="Patterns">File patterns.</param>
        private void SerializeFilePatterns(ObjectGenericSerializer Serializer, string Name, string[] Patterns)
        {
            if (Patterns == null)
            {
                return;
            }

            if (Patterns.Length == 0)
            {
                return;
            }

            Serializer.StartSection(Name);
            foreach (string PatternValue in Patterns)
            {
                Serializer.NameValue("Pattern", PatternValue);
            }
            Serializer.EndSection();
        }

        //*********************************************************************
        //** Method: SerializeFileSystemCustomSettings
        //*********************************************************************
        /// <summary>Serializes custom file system settings.</summary>
        /// <param name="Serializer">Serializer to use.</param>
        private void SerializeFileSystemCustomSettings(ObjectGenericSerializer Serializer)
        {
            // No section is written when there are no plugin settings, so loading leaves any
            // settings already in memory untouched.
            if (FileSystemCustomSettings.Count == 0)
            {
                return;
            }

            Serializer.StartSection("FileSystemCustomSettings");
            foreach (KeyValuePair<string, Dictionary<string, string>> PairItem in FileSystemCustomSettings)
            {
                SerializeSingleFileSystemCustomSettings(Serializer, PairItem.Key, PairItem.Value);
            }
            Serializer.EndSection();
        }

        //*********************************************************************
        //** Method: SerializeSingleFileSystemCustomSettings
        //*********************************************************************
        /// <summary>Serializes custom settings for a single file system.</summary>
        /// <param name="Serializer">Serializer to use.</param>
        /// <param name="FileSystemName">File system name.</param>
        /// <param name="Settings">Settings to use for the file system.</param>
        private void SerializeSingleFileSystemCustomSettings(ObjectGenericSerializer Serializer, string FileSystemName,
            Dictionary<string, string> Settings)
        {
            // A plugin with an empty dictionary writes no section and so does not exist after a
            // reload. SetSettingsForFileSystem keeps the dictionary in the same shape by removing
            // a plugin when it is given an empty set.
            if (Settings.Count == 0)
            {
                return;
            }

            // The file system name becomes the section name and each setting key becomes a key
            // name, so these strings must be valid names for the serializer.
            Serializer.StartSection(FileSystemName);
            foreach (KeyValuePair<string, string> PairItem in Settings)
            {
                Serializer.NameValue(PairItem.Key, PairItem.Value);
            }
            Serializer.EndSection();
        }

        //*********************************************************************
        //** Method: GenericDeSerialize
        //*********************************************************************
        /// <inheritdoc cref="ISupportsObjectGenericSerializer.GenericDeSerialize" />
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            // Throws unless the next item opens a section with this exact name; the name must
            // match the one written by GenericSerialize.
            DeSerializer.ReadSectionStart("SyncOptions");

            // Each pass peeks so the item stays in the stream for the branch that handles it.
            // Every branch must consume at least one item, otherwise the loop never advances. The
            // loop ends at the section's end marker, which ReadEndSection below then consumes.
            for (ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem(); Item.Type != ObjectGenericDeSerializerItemType.EndSection; Item = DeSerializer.PeekItem())
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if (Item.Name == "ArchiveIncludePatterns")
                        {
                            // The named sections are not consumed here because each helper calls
                            // ReadSectionStart itself with the same name and needs the section
                            // start still unread.
                            ArchiveIncludePatterns = DeSerializeFilePatterns(DeSerializer, "ArchiveIncludePatterns");
                        }
                        else if (Item.Name == "ArchiveExcludePatterns")
                        {
                            ArchiveExcludePatterns = DeSerializeFilePatterns(DeSerializer, "ArchiveExcludePatterns");
                        }
                        else if (Item.Name == "AutoPurge")
                        {
                            // AutoPurge.GenericDeSerialize is handed the stream positioned inside
                            // the section, and ReadPastEndSection then consumes the rest through
                            // the closing end, even if AutoPurge left items unread.
                            DeSerializer.ReadItem();        // Skip the section start
                            AutoPurge.GenericDeSerialize(DeSerializer);
                            DeSerializer.ReadPastEndSection();
                        }
                        else if (Item.Name == "FilesHistory")
                        {
                            DeSerializeFilesHistory(DeSerializer);
                        }
                        else if (Item.Name == "FileSystemCustomSettings")
                        {
                            DeSerializeFileSystemCustomSettings(DeSerializer);
                        }
                        else
                        {
                            // Consume the section start, then skip everything through its matching
                            // end, so unknown sections, including nested ones, are passed over
                            // without changing any option.
                            DeSerializer.ReadItem();        // Ignore unknown sections
                            DeSerializer.ReadPastEndSection();
                        }
                        break;

                    case ObjectGenericDeSerializerItemType.NameValue:
                        // The item was only peeked by the loop, so it must be consumed here;
                        // without this ReadItem the loop would see the same item forever. Unknown
                        // key names are consumed and dropped, which lets files written with extra
                        // keys still load.
                        Item = DeSerializer.ReadItem();     // Read the key/value item
                        if (Item.Name == "ShowStartUpForm")
                        {
                            ShowStartUpForm = Item.ValueAsBool;
                        }
                        else if (Item.Name == "UseNewPairWizard")
                        {
                            UseNewPairWizard = Item.ValueAsBool;
                        }
                        else if (Item.Name == "HomePairDoubleClick")
                        {
                            // Enum.Parse throws for a name that is not a member of
                            // HomePairDoubleClick, so an unrecognised stored value aborts the
                            // whole load instead of falling back to the default.
                            HomePairDoubleClick = (HomePairDoubleClick)Enum.Parse(typeof(HomePairDoubleClick), Item.ValueAsString);
                        }
                        else if (Item.Name == "NewProjectSyncPlan")
                        {
                            NewProjectSyncPlan = Item.ValueAsBool;
                        }
                        else if (Item.Name == "MaxReportDisplayLines")
                        {
                            MaxReportDisplayLines = Item.ValueAsInt;
                        }
                        else if (Item.Name == "OpenWarnPatterns")
                        {
                            OpenWarnPatterns = Item.ValueAsString;
                        }
                        else if (Item.Name == "TextEditorProgram")
                        {
                            TextEditorProgram = Item.ValueAsString;
                        }
                        else if (Item.Name == "TextEditorProgramParams")
                        {
                            TextEditorProgramParams = Item.ValueAsString;
                        }
                        else if (Item.Name == "DetectInfectedFiles")
                        {
                            DetectInfectedFiles = Item.ValueAsBool;
                        }
                        else if (Item.Name == "DetectInfectedFilesMinCount")
                        {
                            DetectInfectedFilesMinCount = Item.ValueAsInt;
                        }
                        else if (Item.Name == "DetectInfectedFilesPercentChanged")
                        {
                            DetectInfectedFilesPercentChanged = Item.ValueAsInt;
                        }
                        else if (Item.Name == "ColorScheme")
                        {
                            ColorScheme = Item.ValueAsString;
                        }
                        else if (Item.Name == "ColorSchemeGlass")
                        {
                            ColorSchemeGlass = Item.ValueAsBool;
                        }
                        else if (Item.Name == "QuickStartHome")
                        {
                            QuickStartHome = Item.ValueAsBool;
                        }
                        else if (Item.Name == "QuickStartExplorer")
                        {
                            QuickStartExplorer = Item.ValueAsBool;
                        }
                        else if (Item.Name == "QuickStartSyncPlan")
                        {
                            QuickStartSyncPlan = Item.ValueAsBool;
                        }
                        else if (Item.Name == "QuickStartHistory")
                        {
                            QuickStartHistory = Item.ValueAsBool;
                        }
                        else if (Item.Name == "QuickStartReport")
                        {
                            QuickStartReport = Item.ValueAsBool;
                        }
                        else if (Item.Name == "MaxFileHistory")
                        {
                            // MaxFileHistory is written after FilesHistory's contents are known
                            // but read here in file order; it does not trim the list loaded from
                            // the FilesHistory section.
                            MaxFileHistory = Item.ValueAsInt;
                        }
                        break;

                    default:
                        // Any item type other than a section or a key/value, before the end
                        // marker, is treated as a corrupt stream and aborts the load.
                        throw new Exception("Invalid item type");
                }
            }

            DeSerializer.ReadEndSection();
        }

        //*********************************************************************
        //** Method: DeSerializeFilePatterns
        //*********************************************************************
        /// <summary>Deserializes a file pattern section and returns its arrays of patterns.</summary>
        /// <param name="DeSerializer">Deserializer to use.</param>
        /// <param name="Name">Section name being deserialized.</param>
        private string[] DeSerializeFilePatterns(ObjectGenericDeSerializer DeSerializer, string Name)
        {
            List<string> PatternList = new List<string>();

            DeSerializer.ReadSectionStart(Name);

            for (ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem(); Item.Type != ObjectGenericDeSerializerItemType.EndSection; Item = DeSerializer.PeekItem())
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        DeSerializer.ReadItem();        // Ignore unknown sections
                        DeSerializer.ReadPastEndSection();
                        break;

                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();     // Read the key/value item
                        if (Item.Name == "Pattern")
                        {
                            PatternList.Add(Item.ValueAsString);
                        }
                        break;

                    default:
                        throw new Exception("Invalid item type");
                }
            }

            DeSerializer.ReadEndSection();

            // An empty section yields an empty array, not null, so the setter compares it equal to
            // the default empty array and does not raise Changed.
            return PatternList.ToArray();
        }

        //*********************************************************************
        //** Method: DeSerializeFilesHistory
        //*********************************************************************
        /// <summary>Deserializes the history of recently used files.</summary>
        /// <param name="DeSerializer">Deserializer to use.</param>
        private void DeSerializeFilesHistory(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("FilesHistory");

            for (ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem(); Item.Type != ObjectGenericDeSerializerItemType.EndSection; Item = DeSerializer.PeekItem())
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        DeSerializer.ReadItem();        // Ignore unknown sections
                        DeSerializer.ReadPastEndSection();
                        break;

                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();     // Read the key/value item
                        if (Item.Name == "File")
                        {
                            // Entries are appended to whatever the list already holds, with no
                            // duplicate check and no trimming to MaxFileHistory. Loading into an
                            // object that already has history therefore adds the stored files
                            // after the existing ones, and a list longer than MaxFileHistory is
                            // only cut back on the next AddFileToHistory.
                            _FilesHistory.Add(Item.ValueAsString);
                        }
                        break;

                    default:
                        throw new Exception("Invalid item type");
                }
            }

            DeSerializer.ReadEndSection();
        }

        //*********************************************************************
        //** Method: DeSerializeFileSystemCustomSettings
        //*********************************************************************
        /// <summary>Deserializes custom file system settings.</summary>
        /// <param name="DeSerializer">Deserializer to use.</param>
        private void DeSerializeFileSystemCustomSettings(ObjectGenericDeSerializer DeSerializer)
        {
            // The dictionary is emptied before reading so that the loaded settings replace
            // whatever is in memory instead of being merged with it. When the section is absent
            // from the file this line never runs and the in-memory settings stay as they were.
            FileSystemCustomSettings.Clear();

            DeSerializer.ReadSectionStart("FileSystemCustomSettings");

            for (ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem(); Item.Type != ObjectGenericDeSerializerItemType.EndSection; Item = DeSerializer.PeekItem())
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        // The section is passed on unread so that the called method can open it
                        // with ReadSectionStart under the same name.
                        DeSerializeSingleFileSystemCustomSettings(DeSerializer, Item.Name);
                        break;

                    case ObjectGenericDeSerializerItemType.NameValue:
                        // Loose key/values directly under FileSystemCustomSettings belong to no
                        // file system and are consumed and discarded.
                        Item = DeSerializer.ReadItem();         // Skip unknown key/values
                        break;

                    default:
                        throw new Exception("Invalid item type");
                }
            }

            DeSerializer.ReadEndSection();
        }

        //*********************************************************************
        //** Method: DeSerializeSingleFileSystemCustomSettings
        //*********************************************************************
        /// <summary>Deserializes custom settings for a single file system.</summary>
        /// <param name="DeSerializer">Deserializer to use.</param>
        /// <param name="FileSystemName">File system name.</param>
        private void DeSerializeSingleFileSystemCustomSettings(ObjectGenericDeSerializer DeSerializer, string FileSystemName)
        {
            Dictionary<string, string> SettingValues = new Dictionary<string, string>();

            DeSerializer.ReadSectionStart(FileSystemName);

            for (ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem(); Item.Type != ObjectGenericDeSerializerItemType.EndSection; Item = DeSerializer.PeekItem())
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        DeSerializer.ReadItem();        // Ignore unknown sections
                        DeSerializer.ReadPastEndSection();
                        break;

                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();     // Read the key/value item
                        // Dictionary.Add throws ArgumentException if the same key appears twice
                        // within one plugin section, so a stored file with a repeated setting name
                        // stops deserialization here rather than keeping the last value.
                        SettingValues.Add(Item.Name, Item.ValueAsString);
                        break;

                    default:
                        throw new Exception("Invalid item type");
                }
            }

            DeSerializer.ReadEndSection();

            // Add throws if two sections share the same file system name; the Clear at the start
            // of DeSerializeFileSystemCustomSettings only protects against entries left over from
            // before the load, not against duplicates inside the file.
            FileSystemCustomSettings.Add(FileSystemName, SettingValues);
        }
    }
}
