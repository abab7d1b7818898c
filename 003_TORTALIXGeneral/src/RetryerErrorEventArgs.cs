using System;

namespace TORTALIX.General
{
    /// <summary>
    /// Raised by Retryer for each failed attempt. A handler may clear AllowRetry to stop retrying,
    /// and may set NewException to have that thrown in place of Ex.
    /// </summary>
    public class RetryerErrorEventArgs : EventArgs
    {
        private Exception _Ex;
        private bool _AllowRetry = true;
        private Exception _NewException;
        private int _TryNumber;

        public RetryerErrorEventArgs(Exception Ex, int TryNumber)
        {
            _Ex = Ex;
            _TryNumber = TryNumber;
        }

        public Exception Ex
        {
            get { return _Ex; }
        }

        public bool AllowRetry
        {
            get { return _AllowRetry; }
            set { _AllowRetry = value; }
        }

        public Exception NewException
        {
            get { return _NewException; }
            set { _NewException = value; }
        }

        /// <summary>
        /// 1 for the first attempt.
        /// </summary>
        public int TryNumber
        {
            get { return _TryNumber; }
        }
    }
}
