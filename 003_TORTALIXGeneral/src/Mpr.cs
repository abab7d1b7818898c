/*
 * Declares constants, the NETRESOURCE layout and the wide-character entry point for calling the
 * Windows WNetAddConnection2 function from managed code.
 */
using System.Runtime.InteropServices;

namespace TORTALIX.General
{
    /// <summary>
    /// Network functions via MPR.dll
    /// </summary>
    internal class Mpr
    {
        internal const int NO_ERROR = 0;
        internal const int RESOURCETYPE_ANY = 0;
        internal const int CONNECT_INTERACTIVE = 8;
        internal const int CONNECT_PROMPT = 16;
        internal const int ERROR_LOGON_FAILURE = 1326;

        /// <summary>
        /// Sequential layout keeps the fields in declared order to match the native structure;
        /// reordering them would misalign what the native call reads.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct NETRESOURCE
        {
            public int dwScope;
            public int dwType;
            public int dwDisplayType;
            public int dwUsage;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpLocalName;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpRemoteName;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpComment;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpProvider;
        }

        /// <summary>
        /// Binds the W export so strings marshal as UTF-16; the result is a Win32 error code,
        /// NO_ERROR on success.
        /// </summary>
        [DllImport("mpr.dll", EntryPoint = "WNetAddConnection2W", CharSet = CharSet.Unicode)]
        internal static extern int WNetAddConnection2(ref NETRESOURCE lpNetResource, string lpPassword, string lpUsername, int dwFlags);
    }
}
