/*
 * Wraps a single SettingsStore of FileServerSettings kept at user application level and exposes it
 * statically. Settings can also be exported to a file and imported from one, through a temporary
 * store bound to the given path.
 */
using TORTALIX.General;

namespace TelvoDex
{
    /// <summary>
    /// Process-wide access to the one server settings store in the user's application data. Load,
    /// Save and Refresh are serialized on the store object.
    /// </summary>
    public static class FileServerSettingsStore
    {
        // ---- store
        private static SettingsStore<FileServerSettings> _SettingsStore = new SettingsStore<FileServerSettings>(SettingsStoreLocation.UserApplicationLevel);

        public static FileServerSettings Settings { get { return _SettingsStore.Settings; } }

        public static bool Changed { get { return _SettingsStore.Changed; } }
        public static void Load()
        {
            lock (_SettingsStore) { _SettingsStore.Load(true); }
        }

        public static void Save()
        {
            lock (_SettingsStore) { _SettingsStore.Save(); }
        }

        public static bool Refresh()
        {
            lock (_SettingsStore) { return _SettingsStore.Refresh(); }
        }

        /// <summary>
        /// Export writes the current settings to FileName through a throwaway store and does not
        /// take the lock.
        /// </summary>
        public static void Export(string FileName)
        {
            SettingsStore<FileServerSettings> TempSettings = new SettingsStore<FileServerSettings>(FileName);
            TempSettings.Settings = Settings;
            TempSettings.Save();
        }

        /// <summary>
        /// Import loads FileName, makes its settings the current ones and writes them to the user
        /// store through the locked Save.
        /// </summary>
        public static void Import(string FileName)
        {
            SettingsStore<FileServerSettings> TempSettings = new SettingsStore<FileServerSettings>(FileName);
            TempSettings.Load();
            _SettingsStore.Settings = TempSettings.Settings;
            Save();
        }
    }
}
