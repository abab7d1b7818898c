using System;

namespace TORTALIX.General
{
    /// <summary>
    /// Provides data for the 'FileSystemTransferOverrideEventArgs' event
    /// </summary>
    public class AfterTransferEventArgs : EventArgs
    {
        /// <summary>
        /// The value of the 'WorkingDestFileName' property.
        /// </summary>
        private string _WorkingDestFileName;

        /// <summary>
        /// The value of the '<see cref="FinalDestFileName"/>' property.
        /// </summary>
        private string _FinalDestFileName;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="WorkingDestFileName">The working destination file name</param>
        /// <param name="FinalDestFileName">The final (after rename) destination file name</param>
        public AfterTransferEventArgs(string WorkingDestFileName, string FinalDestFileName)
        {
            // Both names are fixed here; there are no setters, so handlers only observe the
            // working and final names after the transfer.
            _WorkingDestFileName = WorkingDestFileName;
            _FinalDestFileName = FinalDestFileName;
        }

        /// <summary>
        /// The working destination file name
        /// </summary>
        public string WorkingDestFileName {
            get {return _WorkingDestFileName;}
        }

        /// <summary>
        /// The final (after rename) destination file name
        /// </summary>
        public string FinalDestFileName {
            // After the rename the working and final names may differ; a caller that needs the
            // file on disk should use this one.
            get {return _FinalDestFileName;}
        }
    }
}
