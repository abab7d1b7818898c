using System;

namespace TORTALIX.General
{
    /// <summary>
    /// Provides data for the 'FileSystemTransferOverrideEventArgs' event
    /// </summary>
    public class IntermediateTransferStageEventArgs : EventArgs
    {
        /// <summary>
        /// The value of the '<see cref="FileName"/>' property.
        /// </summary>
        private string _FileName;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="FileName">The file name</param>
        public IntermediateTransferStageEventArgs(string FileName)
        {
            // The file name is settable, so a handler may substitute another name for this stage.
            _FileName = FileName;
        }

        /// <summary>
        /// The file name
        /// </summary>
        public string FileName {
            get {return _FileName;}
            // A raiser that honours a substituted name must read this back after raising the
            // event.
            set {_FileName = value;}
        }
    }
}
