using System;
using TORTALIX.WinControls;

namespace TORTALIX.DotNetBar
{
    /// <summary>
    /// Shows a window's progress on its taskbar button.
    /// </summary>
    /// <remarks>
    /// Stands in for the Windows taskbar (ITaskbarList3), which these machines don't have: the calls
    /// are taken and nothing is shown. The progress stays visible in the window itself.
    /// </remarks>
    public static class Windows7Taskbar
    {
        /// <summary>
        /// Sets the kind of progress the taskbar button of the window shows.
        /// </summary>
        /// <param name="WindowHandle">The window whose button shows the progress.</param>
        /// <param name="State">No progress, unknown progress, normal, error or paused.</param>
        public static void SetProgressState(IntPtr WindowHandle, ThumbnailProgressState State)
        {
        }

        /// <summary>
        /// Sets how much of the work the taskbar button of the window shows as done.
        /// </summary>
        /// <param name="WindowHandle">The window whose button shows the progress.</param>
        /// <param name="Completed">The work done, out of Total.</param>
        /// <param name="Total">The whole work.</param>
        public static void SetProgressValue(IntPtr WindowHandle, ulong Completed, ulong Total)
        {
        }
    }
}
