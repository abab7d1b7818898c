using System;

namespace TORTALIX.General
{
    /// <summary>
    /// Provides data for the 'FileSystemTransferOverrideEventArgs' event
    /// </summary>
    public class BeforeTransferEventArgs : EventArgs
    {
        /// <summary>
        /// The value of the '<see cref="SourceFileName"/>' property.
        /// </summary>
        private string _SourceFileName;

        /// <summary>
        /// The value of the '<see cref="DestFileName"/>' property.
        /// </summary>
        private string _DestFileName;

        /// <summary>
        /// The value of the '<see cref="DestFileSystem"/>' property.
        /// </summary>
        private GenericFileSystem _DestFileSystem;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="SourceFileName">The name of the source file</param>
        /// <param name="DestFileSystem">The file system of the destination file</param>
        /// <param name="DestFileName">The name of the destination file</param>
        public BeforeTransferEventArgs(string SourceFileName, string DestFileName, GenericFileSystem DestFileSystem)
        {
            // The constructor order is source, destination name, then file system, which differs
            // from the order the parameter comments are listed in.
            _SourceFileName = SourceFileName;
            _DestFileName = DestFileName;
            _DestFileSystem = DestFileSystem;
        }

        /// <summary>
        /// The name of the source file.
        /// </summary>
        public string SourceFileName {
            get {return _SourceFileName;}
            set {_SourceFileName = value;}
        }

        /// <summary>
        /// The name of the destination file
        /// </summary>
        public string DestFileName {
            // A handler may replace the destination name before the transfer begins, so the raiser
            // must read this back after raising the event.
            get {return _DestFileName;}
            set {_DestFileName = value;}
        }

        /// <summary>
        /// The file system of the destination file
        /// </summary>
        public GenericFileSystem DestFileSystem {
            // Read-only, unlike the two names: a handler can redirect the file name but never swap
            // the destination file system.
            get {return _DestFileSystem;}
        }
    }
}
