using System;

namespace TORTALIX.General
{
    /// <summary>
    /// Provides data for the file-indexed events
    /// </summary>
    public class FileProgressEventArgs : EventArgs
    {
        /// <summary>
        /// The value of the '<see cref="ProcessedSize"/>' property.
        /// </summary>
        private long _ProcessedSize;

        /// <summary>
        /// The value of the '<see cref="CancelProcess"/>' property.
        /// </summary>
        private bool _CancelProcess;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ProcessedSize">The size of the data processed</param>
        public FileProgressEventArgs(long ProcessedSize)
        {
            // Only the size is taken here; CancelProcess starts false, so a transfer goes on
            // unless a handler sets it.
            _ProcessedSize = ProcessedSize;
        }

        /// <summary>
        /// The file size of the data processed
        /// </summary>
        public long ProcessedSize {
            // A handler may overwrite the processed size, so a raiser must read it back after the
            // event if it is to honour the change.
            get {return _ProcessedSize;}
            set {_ProcessedSize = value;}
        }

        /// <summary>
        /// Whether or not the transfer should be cancelled
        /// </summary>
        public bool CancelProcess {
            // Set by a handler to ask the raiser to stop; this class only carries the flag and
            // acts on nothing itself.
            get {return _CancelProcess;}
            set {_CancelProcess = value;}
        }
    }
}
