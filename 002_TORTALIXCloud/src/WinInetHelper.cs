using System;
using System.Runtime.InteropServices;

namespace TORTALIX.Cloud
{
    /// <summary>
    /// Helper method for controlling WinInet
    /// </summary>
    public static class WinInetHelper
    {
        #region WinInet definitions

        /// <summary>
        /// A handle of 0 is passed, so options apply to WinInet for the whole process rather than
        /// to one connection.
        /// </summary>
        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool InternetSetOption(int hInternet, int dwOption, IntPtr lpBuffer, int dwBufferLength);

        #endregion

        #region Web Browser

        /// <summary>
        /// Forces WinInet to suspend the writing of authentication cookies to the Internet Explorer cookies cache.
        /// </summary>
        /// <returns>True if succeeded</returns>
        public static bool SupressCookiePersist()
        {
            return SetOption(81, 3);
        }

        /// <summary>
        /// Informs WinInet that the end of the browser session has occurred.
        /// </summary>
        /// <returns>True if succeeded</returns>
        public static bool EndBrowserSession()
        {
            // With no value, the option is sent with a zero pointer and zero length.
            return SetOption(42, null);
        }

        #endregion

        /// <summary>
        /// Generic method for manipulating WinInet behaviors.
        /// </summary>
        /// <param name="settingCode">The WinInet setting code.</param>
        /// <param name="option">The value of the setting; for boolean settings, Zero is false and One is true.</param>
        /// <returns>True if succeeded; otherwise, false.</returns>
        private static bool SetOption(int settingCode, int? option)
        {
            var optionPtr = IntPtr.Zero;
            var optionSize = 0;

            // Allocate unmanaged memory to interop the setting value
            if (option.HasValue)
            {
                // The value is copied into unmanaged memory as a 4-byte int and freed right after
                // the call, whether or not it succeeded.
                optionSize = sizeof(int);
                optionPtr = Marshal.AllocCoTaskMem(optionSize);
                Marshal.WriteInt32(optionPtr, option.Value);
            }

            // Call the setting method
            var success = InternetSetOption(0, settingCode, optionPtr, optionSize);

            // Free the unmanaged memory
            if (optionPtr != IntPtr.Zero)
                Marshal.FreeCoTaskMem(optionPtr);

            return success;
        }
    }
}
