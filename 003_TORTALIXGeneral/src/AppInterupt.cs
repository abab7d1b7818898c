using System;

namespace TORTALIX.General
{
    /// <summary>
    /// Holds one shared cancel state for the whole process. Starting a new operation clears any
    /// cancel request from before.
    /// </summary>
    public static class AppInterupt
    {
        private class Data
        {
            public bool CanBeCancelled;
            public bool RequestCancel;
            public bool Cancelled;
            public DateTime StartedAt;
        }

        static private Data _Data = new Data();

        public static void StartOperation(bool CanBeCancelled)
        {
            lock (_Data)
            {
                _Data.CanBeCancelled = CanBeCancelled;
                _Data.RequestCancel = false;
                _Data.Cancelled = false;
                _Data.StartedAt = DateTime.Now;
            }
        }

        public static void CancelOperation()
        {
            lock (_Data)
                _Data.RequestCancel = true;
        }

        public static bool OperationCancelled
        {
            get
            {
                lock (_Data)
                    return _Data.Cancelled;
            }
        }

        /// <summary>
        /// Call this often inside long loops. It turns a pending cancel request into Cancelled, and
        /// returns false once a cancel has been asked for an operation that can be cancelled.
        /// </summary>
        public static bool LongOperation()
        {
            lock (_Data)
            {
                // OperationCancelled only changes here, so it stays false until the next check
                // after CancelOperation.
                _Data.Cancelled = _Data.CanBeCancelled && _Data.RequestCancel;
                return !_Data.Cancelled;
            }
        }

        public static void LongOperationEx()
        {
            if (!LongOperation())
                throw new CancelOperationException();
        }
    }
}
