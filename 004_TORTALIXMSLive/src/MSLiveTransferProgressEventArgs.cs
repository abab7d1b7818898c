using System;

namespace TORTALIX.MSLive {
    /// <summary>
    /// Event object for download and upload progress events
    /// </summary>
    public class MSLiveTransferProgressEventArgs : EventArgs {
        /// <summary>
        /// Holds read-only value for <see cref="BytesTransferred"/>
        /// </summary>
        private long _BytesTransferred;
        /// <summary>
        /// Holds set/get value for <see cref="Cancel"/>
        /// </summary>
        private bool _Cancel;

        /// <summary>
        /// Creates a new instance of <see cref="MSLiveTransferProgressEventArgs"/>
        /// </summary>
        /// <param name="BytesTransferred"><see cref="BytesTransferred"/></param>
        public MSLiveTransferProgressEventArgs(long BytesTransferred) {
            // The count is fixed at construction, so each progress report needs a new instance
            // rather than updating a shared one.
            _BytesTransferred = BytesTransferred;
        }

        /// <summary>
        /// Number of BytesTransferred that have been read/written
        /// </summary>
        public long BytesTransferred {
            get { return _BytesTransferred; }
        }

        /// <summary>
        /// True to cancel transfer operation or false to continue transfer
        /// </summary>
        public bool Cancel {
            get { return _Cancel; }
            // Starts false, so a handler that never sets it lets the transfer continue; the
            // raising code reads it back after the handlers return.
            set { _Cancel = value; }
        }
    }
}
