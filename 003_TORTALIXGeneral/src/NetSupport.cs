/*
 * Declares internal P/Invoke entry points into the native NetSupport.dll, named for patching, text
 * encryption and Word-to-text conversion. LPWStr strings cross as UTF-16; LegacyEncryptText lacks
 * both MarshalAs and a CharSet, so its strings are marshalled as ANSI. Each StringBuilder is
 * passed as a writable buffer and copied back after the call.
 */
using System.Text;
using System.Runtime.InteropServices;
using System.Security;

namespace TORTALIX.General
{
	internal static class NetSupport
	{
		[DllImport("NetSupport.dll")]
		[SuppressUnmanagedCodeSecurity]
		internal static extern int PatchMake([MarshalAs(UnmanagedType.LPWStr)] string SourceFile, [MarshalAs(UnmanagedType.LPWStr)] string DestFile, [MarshalAs(UnmanagedType.LPWStr)] string PatchFile, int MaxErrorLength, StringBuilder ErrorMessage);

		/// <summary>
		/// Argument order differs from PatchMake: the patch file comes second and the destination
		/// third.
		/// </summary>
		[DllImport("NetSupport.dll")]
		[SuppressUnmanagedCodeSecurity]
		internal static extern int PatchApply([MarshalAs(UnmanagedType.LPWStr)] string SourceFile, [MarshalAs(UnmanagedType.LPWStr)] string PatchFile, [MarshalAs(UnmanagedType.LPWStr)] string DestFile, int MaxErrorLength, StringBuilder ErrorMessage);

		[DllImport("NetSupport.dll")]
		[SuppressUnmanagedCodeSecurity]
		internal static extern int LegacyEncryptText(string PlainText, StringBuilder EncryptedText, int Length);

		[DllImport("NetSupport.dll")]
		[SuppressUnmanagedCodeSecurity]
		internal static extern int WordOldFileToTextFile([MarshalAs(UnmanagedType.LPWStr)] string WordFileName, [MarshalAs(UnmanagedType.LPWStr)] string TextFileName, int MaxErrorLength, StringBuilder ErrorMessage);

		[DllImport("NetSupport.dll")]
		[SuppressUnmanagedCodeSecurity]
		internal static extern int WordNewFileToTextFile([MarshalAs(UnmanagedType.LPWStr)] string WordFileName, [MarshalAs(UnmanagedType.LPWStr)] string TextFileName, int MaxErrorLength, StringBuilder ErrorMessage);
	}
}
