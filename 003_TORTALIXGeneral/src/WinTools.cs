using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Microsoft.Win32;

namespace TORTALIX.General
{
    /// <summary>
    /// Facts about the Windows installation, and keeping the computer awake during long jobs.
    /// </summary>
    public static class WinTools
    {
        private const uint ES_CONTINUOUS = 0x80000000;
        private const uint ES_SYSTEM_REQUIRED = 0x00000001;

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern uint SetThreadExecutionState(uint esFlags);

        private static string CurrentVersionValue(string Name)
        {
            try
            {
                using (RegistryKey Key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
                {
                    if (Key == null)
                        return null;
                    object Value = Key.GetValue(Name);
                    return Value == null ? null : Value.ToString();
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The product name, e.g. "Windows 10 Pro"; the OS version string where that is not known.
        /// </summary>
        public static string WindowsProduct
        {
            get
            {
                string Name = CurrentVersionValue("ProductName");
                return string.IsNullOrEmpty(Name) ? Environment.OSVersion.VersionString : Name;
            }
        }

        public static int Bits
        {
            get { return Environment.Is64BitOperatingSystem ? 64 : 32; }
        }

        public static string ServicePack
        {
            get { return Environment.OSVersion.ServicePack; }
        }

        /// <summary>
        /// True on a server edition of Windows.
        /// </summary>
        public static bool IsServer
        {
            get
            {
                string InstallationType = CurrentVersionValue("InstallationType");
                if (!string.IsNullOrEmpty(InstallationType))
                    return InstallationType.IndexOf("Server", StringComparison.OrdinalIgnoreCase) >= 0;
                return WindowsProduct.IndexOf("Server", StringComparison.OrdinalIgnoreCase) >= 0;
            }
        }

        /// <summary>
        /// True when the process runs with administrator rights.
        /// </summary>
        public static bool IsAdministrator
        {
            get
            {
                using (WindowsIdentity Identity = WindowsIdentity.GetCurrent())
                    return new WindowsPrincipal(Identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        /// <summary>
        /// Stops the computer going to sleep until SleepNormal is called.
        /// </summary>
        public static void SleepPrevent()
        {
            SetThreadExecutionState(ES_CONTINUOUS | ES_SYSTEM_REQUIRED);
        }

        public static void SleepNormal()
        {
            SetThreadExecutionState(ES_CONTINUOUS);
        }
    }
}
