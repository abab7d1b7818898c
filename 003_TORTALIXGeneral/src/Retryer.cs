using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace TORTALIX.General
{
    /// <summary>
    /// Runs a call again, Delay milliseconds apart, while it throws. It gives up after TryCount
    /// attempts, or, when MaxRetryTime is set, once that time has passed instead. Each failure raises
    /// Error, whose handlers may refuse the retry or swap the exception that is thrown.
    /// </summary>
    public class Retryer
    {
        public delegate void MakeCall();
        public delegate bool MakeBoolCall();
        public delegate void RetryEventHandler(object Sender, RetryerErrorEventArgs e);

        private int _TryCount = 3;
        private int _Delay = 500;
        private TimeSpan _MaxRetryTime = TimeSpan.Zero;

        public event RetryEventHandler Error;

        /// <summary>
        /// Attempts in all, the first one included.
        /// </summary>
        public int TryCount
        {
            get { return _TryCount; }
            set { _TryCount = value; }
        }

        /// <summary>
        /// Milliseconds to wait before each retry.
        /// </summary>
        public int Delay
        {
            get { return _Delay; }
            set { _Delay = value; }
        }

        /// <summary>
        /// When not zero, retries go on until this time has passed since the first attempt, in place
        /// of the TryCount limit.
        /// </summary>
        public TimeSpan MaxRetryTime
        {
            get { return _MaxRetryTime; }
            set { _MaxRetryTime = value; }
        }

        private bool MoreTriesAllowed(int TryNumber, Stopwatch Elapsed)
        {
            if (_MaxRetryTime > TimeSpan.Zero)
                return Elapsed.Elapsed + TimeSpan.FromMilliseconds(_Delay) < _MaxRetryTime;
            return TryNumber < _TryCount;
        }

        /// <summary>
        /// Raises Error and either waits for the next attempt or throws.
        /// </summary>
        private void HandleException(Exception Ex, int TryNumber, Stopwatch Elapsed)
        {
            RetryerErrorEventArgs e = new RetryerErrorEventArgs(Ex, TryNumber);
            OnError(e);
            if (e.AllowRetry && MoreTriesAllowed(TryNumber, Elapsed))
            {
                if (_Delay > 0)
                    Thread.Sleep(_Delay);
                return;
            }
            if (e.NewException != null)
                throw e.NewException;
            ExceptionDispatchInfo.Capture(Ex).Throw();
        }

        protected virtual void OnError(RetryerErrorEventArgs e)
        {
            if (Error != null)
                Error(this, e);
        }

        public void Call(MakeCall Call)
        {
            Stopwatch Elapsed = Stopwatch.StartNew();
            for (int TryNumber = 1; ; TryNumber++)
            {
                try
                {
                    Call();
                    return;
                }
                catch (Exception Ex)
                {
                    HandleException(Ex, TryNumber, Elapsed);
                }
            }
        }

        /// <summary>
        /// Runs Call until it returns true and returns its last result, false once the tries are
        /// used up. An exception counts as false if ExceptionsAsFalse, else it is handled as in Call.
        /// </summary>
        public bool CallUntilTrue(MakeBoolCall Call, bool ExceptionsAsFalse)
        {
            Stopwatch Elapsed = Stopwatch.StartNew();
            for (int TryNumber = 1; ; TryNumber++)
            {
                try
                {
                    if (Call())
                        return true;
                }
                catch (Exception Ex)
                {
                    if (!ExceptionsAsFalse)
                    {
                        HandleException(Ex, TryNumber, Elapsed);
                        continue;
                    }
                }
                if (!MoreTriesAllowed(TryNumber, Elapsed))
                    return false;
                if (_Delay > 0)
                    Thread.Sleep(_Delay);
            }
        }
    }
}
