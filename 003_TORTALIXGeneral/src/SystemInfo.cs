/*
 * Collects facts about the running program, machine, user and special folders as static
 * properties, plus caller-supplied custom items and a list of assemblies. GetItems reflects over
 * every public static property of SystemInfo and turns each non-null value into a SystemInfoItem.
 * It then appends the custom items and the assembly names, and ToString formats that sequence as a
 * text report. The name and version properties return a value set at startup when there is one,
 * and otherwise fall back to the Application values. Assigning MainAssembly before enumerating
 * narrows the assembly list to the assemblies reachable from it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace TORTALIX.General
{
    public static class SystemInfo
    {
        #region ProgramInfo

        /// <summary>
        /// Null means no override, so CompanyName reads Application.CompanyName until a value is
        /// assigned; assigning null restores that fallback.
        /// </summary>
        static string _CompanyName = null; //optionally set from startup
        public static string CompanyName
        {
            get
            {
                if (_CompanyName != null) return _CompanyName;
                else return Application.CompanyName;
            }
            set { _CompanyName = value; }
        }

        static string _ProductName = null; //optionally set from startup
        public static string ProductName
        {
            get
            {
                if (_ProductName != null) return _ProductName;
                else return Application.ProductName;
            }
            set { _ProductName = value; }
        }

        /// <summary>
        /// Has no fallback, so it stays null until assigned, and GetItems omits it while null.
        /// </summary>
        static string _SystemInstanceName;
        /// <summary>
        /// The name of the running system instance, set from startup
        /// </summary>
        public static string SystemInstanceName
        {
            get
            {
                return _SystemInstanceName;
            }
            set
            {
                _SystemInstanceName = value;
            }
        }


        public static string ApplicationExe
        {
            get
            {
                return Application.ExecutablePath;
            }
        }
        public static string ApplicationDir
        {
            get
            {
                return FileTools.GetFilePath(Application.ExecutablePath);
            }
        }

        /// <summary>
        /// Reports the bitness of this process, not of Windows, so a 32-bit process on 64-bit
        /// Windows gives "32 bit".
        /// </summary>
        public static string ApplicationRunType
        {
            get
            {

                if (Environment.Is64BitProcess) return "64 bit";
                else return "32 bit";
            }
        }
        static string _ApplicationVersion = null; //optionally set from startup
        public static string ApplicationVersion
        {
            get
            {
                if (_ApplicationVersion != null) return _ApplicationVersion;
                else return Application.ProductVersion;
            }
            set { _ApplicationVersion = value; }
        }
        public static string PortableVersion
        {
            get
            {
                return ProgramInfo.StandaloneVersion.ToString();
            }
        }

        static public string CommandLine
        {
            get
            {
                return Environment.CommandLine;
            }
        }
        #endregion

        #region SystemInfo


        public static string ComputerName
        {
            get
            {
                return SystemInformation.ComputerName;
            }
        }
        public static string OperatingSystem
        {
            get
            {
                return WinTools.WindowsProduct + " " + WinTools.Bits + " bit " + WinTools.ServicePack;
            }
        }

        public static int ProcessorCount
        {
            get
            {
                return Environment.ProcessorCount;
            }
        }
        public static DateTime CurrentTime
        {
            get
            {
                return DateTime.Now;
            }
        }
        /// <summary>
        /// Environment.TickCount counts milliseconds since the system started; for example 90,000
        /// becomes a 1.5-minute TimeSpan before DateTools formats it.
        /// </summary>
        public static string SystemUpTime
        {
            get
            {
                return DateTools.TimeSpanDispStr(TimeSpan.FromMilliseconds(Environment.TickCount), false);
            }
        }

        public static string WindowsUserName
        {
            get
            {
                return SystemInformation.UserName;
            }
        }

        public static string WindowsUserDomainName
        {
            get
            {
                return SystemInformation.UserDomainName;
            }
        }

        #endregion

        #region Folders
        public static string ApplicationDataFolder
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }
        }
        public static string LocalApplicationDataFolder
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            }
        }

        public static string CommonApplicationDataFolder
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            }
        }

        public static string MyDocumentsFolder
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
        }

        public static string MyPicturesFolder
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            }
        }

        public static string MyMusicFolder
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
            }
        }

        /// <summary>
        /// Reads the per-user Explorer "My Video" registry value, which comes back null when the
        /// key or value is absent, so GetItems then skips it; an exception instead yields an empty
        /// string, which is non-null and still listed.
        /// </summary>
        public static string MyVideosFolder
        {
            get
            {
                try
                {
                    return (string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "My Video", null);
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

        public static string CurrentFolder
        {
            get
            {
                return Environment.CurrentDirectory;
            }
        }
        public static string TempFolder
        {
            get
            {
                return System.IO.Path.GetTempPath();
            }
        }

        #endregion



        /// <summary>
        /// Both disk properties always measure the root of drive C, wherever the application itself
        /// is installed.
        /// </summary>
        public static string DiskSpaceFree
        {
            get
            {
                return FileTools.BytesToDispStr(FileTools.DirectoryFreeSpace(@"C:\"));
            }
        }

        public static string DiskSize
        {
            get
            {
                return FileTools.BytesToDispStr(FileTools.DirectoryTotalSpace(@"C:\"));
            }
        }

        /// <summary>
        /// Private bytes of this process at the moment the property is read, formatted by
        /// FileTools.
        /// </summary>
        public static string ApplicationMemoryUsage
        {
            get
            {
                return FileTools.BytesToDispStr(System.Diagnostics.Process.GetCurrentProcess().PrivateMemorySize64);
            }
        }



        /// <summary>
        /// Process-wide store for extra report entries; GetItems emits them after the property
        /// items.
        /// </summary>
        static Dictionary<string, string> _CustomItems = new Dictionary<string, string>();
        /// <summary>
        /// Works as an upsert: an existing identifier is overwritten and a new one is added, so an
        /// identifier never appears twice; a null identifier throws from the dictionary.
        /// </summary>
        public static void SetItem(string Identifier, string Value)
        {
            if (_CustomItems.ContainsKey(Identifier))
            {
                _CustomItems[Identifier] = Value;
            }
            else
            {
                _CustomItems.Add(Identifier, Value);
            }
        }
        /// <summary>
        /// Indexes the dictionary directly, so an identifier that was never set throws
        /// KeyNotFoundException instead of returning null.
        /// </summary>
        public static string GetItem(string Identifier)
        {
            return _CustomItems[Identifier];
        }
        /// <summary>
        /// Removing an identifier that is not present does nothing.
        /// </summary>
        public static void RemoveItem(string Identifier)
        {
            _CustomItems.Remove(Identifier);
        }
        /// <summary>
        /// When set, GetItems lists only the assemblies reachable by references from it. Being a
        /// public static property, it is itself also reported by the reflection pass under its own
        /// name.
        /// </summary>
        static Assembly _MainAssembly = null;
        public static Assembly MainAssembly
        {
            get { return SystemInfo._MainAssembly; }
            set { SystemInfo._MainAssembly = value; }
        }


        /// <summary>
        /// The method is a lazy iterator, so each getter runs only as the caller enumerates it;
        /// CurrentTime therefore reflects enumeration time, and a getter that throws ends the
        /// enumeration with that exception.
        /// </summary>
        public static IEnumerable<SystemInfoItem> GetItems()
        {
            foreach (var P in typeof(SystemInfo).GetProperties(BindingFlags.Static | BindingFlags.Public))
            {
                SystemInfoItem Item = null;
                // The properties are static, so the target is null; a null result produces no
                // item.
                var V = P.GetValue(null, null);
                if (V != null)
                {
                    Item = new SystemInfoItem(P.Name, V.ToString());
                }
                if (Item != null) yield return Item;
            }
            foreach (var i in _CustomItems)
            {
                yield return new SystemInfoItem(i.Key, i.Value);
            }
            // Without a main assembly, every assembly loaded in the current AppDomain is listed,
            // framework assemblies included.
            if (MainAssembly == null)
            {
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    yield return new SystemInfoItem("Assembly", a.FullName);
                }
            }
            else
            {
                // Maps full names to loaded assemblies so that references, which carry only names,
                // can be resolved. GetReferencedAssemblies also uses the map as its record of what
                // is left to visit.
                Dictionary<string, Assembly> LoadedAssemblies = new Dictionary<string, Assembly>();
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    LoadedAssemblies.Add(a.FullName, a);
                }
                foreach (var a in GetReferencedAssemblies(LoadedAssemblies, MainAssembly, true))
                {
                    yield return new SystemInfoItem("Assembly", a.FullName);
                }

            }
        }
        /// <summary>
        /// Walks depth first: each reference of SourceAssembly that is currently loaded and passes
        /// the filter is yielded and then explored recursively. References that are not loaded are
        /// skipped, and SourceAssembly itself is never yielded. The recursive calls always pass
        /// true for the filter, whatever the caller passed.
        /// </summary>
        private static IEnumerable<Assembly> GetReferencedAssemblies(Dictionary<string, Assembly> LoadedAssemblies, Assembly SourceAssembly, bool ExcludeStandardAssemblies)
        {
            foreach (var Reference in SourceAssembly.GetReferencedAssemblies())
            {
                if (LoadedAssemblies.TryGetValue(Reference.FullName, out var Assembly))
                {
                    bool Use = true;
                    // Filters by name prefix, so any name beginning with "System" (dotted or not),
                    // "Microsoft.", "mscorlib", "App_Web_", "App_global.", "App_GlobalResources"
                    // or "A_" is dropped. Its references are then never explored.
                    if (ExcludeStandardAssemblies)
                    {
                        if (Reference.FullName.StartsWith(@"System")) Use = false;
                        else if (Reference.FullName.StartsWith(@"Microsoft.")) Use = false;
                        else if (Reference.FullName.StartsWith(@"mscorlib")) Use = false;

                        else if (Reference.FullName.StartsWith("App_Web_")) Use = false;
                        else if (Reference.FullName.StartsWith("App_global.")) Use = false;
                        else if (Reference.FullName.StartsWith("App_GlobalResources")) Use = false;
                        else if (Reference.FullName.StartsWith("App_global.")) Use = false;
                        else if (Reference.FullName.StartsWith("A_")) Use = false;

                    }

                    if (Use)
                    {
                        yield return Assembly;
                        // Removing the entry before recursing marks it visited, so with A→C and
                        // B→C, C is listed once, and a reference cycle cannot recurse forever.
                        LoadedAssemblies.Remove(Reference.FullName);
                        foreach (var SubReference in GetReferencedAssemblies(LoadedAssemblies, Assembly, true))
                        {
                            yield return SubReference;
                        }
                    }

                }

            }

        }
        /// <summary>
        /// Builds one line per item in the form "Description: Value", where Description is the
        /// identifier passed through StrTools.IdentifierToNiceName.
        /// </summary>
        public static string ToString()
        {

            StringBuilder Str = new StringBuilder();
            foreach (var i in GetItems())
            {
                Str.AppendLine(i.Description + ": " + i.Value);
            }
            return Str.ToString();
        }
    }
    /// <summary>
    /// Holds an identifier and its value as a read-only pair; Description is recomputed from the
    /// identifier on each read.
    /// </summary>
    public class SystemInfoItem
    {
        private string _Identifier;
        private string _Value;
        public SystemInfoItem(string Identifier, string Value)
        {
            _Identifier = Identifier;
            _Value = Value;
        }
        public string Identifier
        {
            get { return _Identifier; }
        }
        public string Description
        {
            get
            {
                return StrTools.IdentifierToNiceName(Identifier, true);
            }
        }
        public string Value
        {
            get { return _Value; }
        }
    }
}
