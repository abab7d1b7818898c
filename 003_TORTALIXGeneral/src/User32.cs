/*
 * Holds internal Win32 message, ExitWindowsEx and window-style constants, with P/Invoke
 * declarations into user32 for SendMessage, ExitWindowsEx and GetWindowLong/SetWindowLong.
 */
using System;
using System.Runtime.InteropServices;

namespace TORTALIX.General;

internal static class User32
{
	internal const int WM_SETREDRAW = 0xB;
	internal const int WM_USER = 0x0400;
	/// <summary>
	/// Edit-control messages are numbered upward from WM_USER, so EM_GETEVENTMASK is 1024 + 59 =
	/// 1083.
	/// </summary>
	internal const int EM_GETEVENTMASK = WM_USER + 59;
	internal const int EM_SETEVENTMASK = WM_USER + 69;

	// ExitWindows param
	internal const int EWX_LOGOFF = 0;
	/// <summary>
	/// EWX values are bits; combine one action with FORCE or FORCEIFHUNG using bitwise OR.
	/// </summary>
	internal const int EWX_SHUTDOWN = 0x00000001;
	internal const int EWX_REBOOT = 0x00000002;
	internal const int EWX_FORCE = 0x00000004;
	internal const int EWX_POWEROFF = 0x00000008;
	internal const int EWX_FORCEIFHUNG = 0x00000010;

	/// <summary>
	/// Windows GWL_STYLE
	/// </summary>
	internal const int GWL_STYLE = -16;

	/// <summary>
	/// Windows GWL_EXSTYLE
	/// </summary>
	internal const int GWL_EXSTYLE = -20;

	/// <summary>
	/// Maximize button
	/// </summary>
	internal const int WS_MAXIMIZE = 0x10000;

	/// <summary>
	/// Minimize button
	/// </summary>
	internal const int WS_MINIMIZE = 0x00020000;

	/// <summary>
	/// SetLastError lets callers read the failure code through Marshal.GetLastWin32Error after the
	/// call.
	/// </summary>
	[DllImport("user32", CharSet = CharSet.Auto, SetLastError = true)]
	internal static extern IntPtr SendMessage(
		IntPtr hWnd,
		int msg,
		int wParam,
		IntPtr lParam);

	[DllImport("user32.dll", SetLastError = true)]
	internal static extern int ExitWindowsEx(
		int uFlags,
		int dwReason);


	#region Window style

	/// <summary>
	/// Reads window style words using the negative GWL indexes above.
	/// </summary>
	[DllImport("user32.dll")]
	internal static extern int GetWindowLong(IntPtr hWnd, int index);

	[DllImport("user32.dll")]
	internal static extern int SetWindowLong(
		IntPtr hWnd,
		int index,
		int newLong);

	#endregion

}
