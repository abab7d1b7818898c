/*
 * Checks the registry to report whether each numbered release of the development environment is
 * registered, and where it is installed. It also builds add-in folder paths under the user's
 * documents folder. Each public year property passes a fixed internal version number (2008 passes
 * 9, 2022 passes 17) to one of two private lookups. The lookups are rebuilt on every property
 * read, so nothing is cached.
 */
using System;
using Microsoft.Win32;

namespace TORTALIX.General
{
    public static class VisualStudio
    {
		#region Registry Check for visual studio installed
		public static bool Installed2008 { get { return GetInstalled(9); } }
        public static bool Installed2010 { get { return GetInstalled(10); } }
		public static bool Installed2012 { get { return GetInstalled(11); } }
		public static bool Installed2013 { get { return GetInstalled(12); } }
		public static bool Installed2015 { get { return GetInstalled(14); } }
		public static bool Installed2017 { get { return GetInstalled(15); } }
		public static bool Installed2019 { get { return GetInstalled(16); } }
		public static bool Installed2022 { get { return GetInstalled(17); } }

		private static bool GetInstalled(int Version)
		{
			// For Version 10 this reads the default value of
			// HKEY_CLASSES_ROOT\VisualStudio.DTE.10.0\CLSID. A missing key makes GetValue return
			// null, so the property reports false rather than throwing.
			object key = Registry.GetValue("HKEY_CLASSES_ROOT\\VisualStudio.DTE." + Version.ToString() + ".0\\CLSID", null, null);
			return key != null;
		}
        #endregion
        #region Find install Locations (mostly add-in related)
        public static string Installed2008Location { get { return GetInstalledLocation(9); } }
        public static string Installed2010Location { get { return GetInstalledLocation(10); } }
        public static string Installed2012Location { get { return GetInstalledLocation(11); } }
        public static string Installed2013Location { get { return GetInstalledLocation(12); } }
        public static string Installed2015Location { get { return GetInstalledLocation(14); } }

        private static string GetInstalledLocation(int Version)
        {
            // Reads InstallDir under the version's key, for example ...\VisualStudio\14.0. When
            // the key or value is absent, GetValue returns null and ToString then throws, so a
            // string comes back only when the value exists.
            return Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\VisualStudio\\" + Version.ToString() + ".0", "InstallDir", null).ToString();
        }
        #endregion
        #region Find Addin Install locations
        /// <summary>
        /// Pure string composition: nothing checks that the folder exists or that the release is
        /// installed.
        /// </summary>
        public static string AddInDir2008 { get { return FileTools.CombinePath(SystemInfo.MyDocumentsFolder, "Visual Studio 2008\\Addins"); } }
        public static string AddInDir2010 { get { return FileTools.CombinePath(SystemInfo.MyDocumentsFolder, "Visual Studio 2010\\Addins"); } }
        public static string AddInDir2012 { get { return FileTools.CombinePath(SystemInfo.MyDocumentsFolder, "Visual Studio 2012\\Addins"); } }
        public static string AddInDir2013 { get { return FileTools.CombinePath(SystemInfo.MyDocumentsFolder, "Visual Studio 2013\\Addins"); } }
        #endregion
    }
}
