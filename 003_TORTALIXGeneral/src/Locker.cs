using System;
using System.Threading;

namespace TORTALIX.General
{
    /// <summary>
    /// A generic global threadlock class
    /// </summary>
    public class Locker
    {
        public delegate void DoWork();

        private string _Name = null;
        private TimeSpan _Timeout = new TimeSpan(0, 1, 0);


        public Locker(string Name = null)
        {
            _Name = Name;
        }

        public Locker(TimeSpan Timeout, string Name = null)
        {
            _Timeout = Timeout;
            _Name = Name;
        }

        /// <summary>
        /// Enters one lockobject with a specified timeout and executes the specified Dowork delegate
        /// </summary>
        public static void Enter(object LockObject, TimeSpan Timeout, DoWork TheWork, string Name = null)
        {
            bool success = false;

            try
            {
                // TryEnter sets success only once the lock is held, so the finally block never
                // calls Exit on a lock this call does not own.
                Monitor.TryEnter(LockObject, Timeout, ref success);

                if (success)
                    TheWork();
            }
            finally
            {
                // The lock is released even when TheWork throws, and that exception propagates
                // instead of the timeout one.
                if (success)
                    Monitor.Exit(LockObject);
            }


            // Reached only on timeout, since a completed run leaves success true; TheWork has not
            // run in that case.
            if (!success)
            {
                if (Name == null)
                    throw new Exception("Failed to acquire lock");
                else
                    throw new Exception("Failed to acquire lock: " + Name);
            }
        }

        /// <summary>
        /// Enters one lockobject with the default timeout of 1 minute and executes the specified DoWork delegate
        /// </summary>
        public static void Enter(object LockObject, DoWork TheWork, string Name = null)
        {
            // Uses a fixed one minute timeout, independent of any instance's Timeout.
            Enter(LockObject, new TimeSpan(0, 1, 0), TheWork, Name);
        }

        /// <summary>
        /// Enters one lockobject with the objects timeout and name and executes the specified DoWork delegate
        /// </summary>
        public void Enter(DoWork TheWork)
        {
            // Locks on this instance, so all callers sharing one Locker serialise, and outside
            // code locking the same object takes part too.
            Enter(this, Timeout, TheWork, Name);
        }

        public TimeSpan Timeout
        {
            get { return _Timeout; }
            set { _Timeout = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
    }
}
