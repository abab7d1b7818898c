using System;

namespace LorneTor
{
    /// <summary>
    /// Host stand-in for the Windows Volume Shadow Copy Service. This machine has no shadow
    /// copies, so asking for one fails and there is never a service to stop.
    /// </summary>
    public static class VSSService
    {
        /// <summary>
        /// Would return the name of FileName inside a new shadow copy of its volume.
        /// </summary>
        public static string GetFileName(string FileName)
        {
            throw new Exception("Volume shadow copies are not available on this system, \"" + FileName + "\" cannot be read from a shadow copy");
        }

        public static void Stop()
        {
        }
    }
}
