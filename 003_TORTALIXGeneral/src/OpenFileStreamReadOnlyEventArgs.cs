using System;

namespace TORTALIX.General
{
    /// <summary>
    /// Provides data for the 'FileSystemTransferOverrideEventArgs' event
    /// </summary>
    public class OpenFileStreamReadOnlyEventArgs : EventArgs
    {
        /// <summary>
        /// The value of the '<see cref="FileName"/>' property.
        /// </summary>
        private string _FileName;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="FileName">The file name</param>
        public OpenFileStreamReadOnlyEventArgs(string FileName)
        {
            // The file name is settable, so a handler may point the read-only open at another
            // file.
            _FileName = FileName;
        }

        /// <summary>
        /// The file name
        /// </summary>
        public string FileName {
            get {return _FileName;}
            // A raiser that honours a changed name must read this back after raising the event.
            set {_FileName = value;}
        }
    }
}
