using System;
using System.Threading;


namespace TORTALIX.General
{
    /// <summary>
    /// Provides a set of functions to save/load a settings store to a shared file.
    ///   The locks the file so that only one process can access it at a time.
    ///   Provides notification and loading when the file changes
    /// </summary>
    public class FileComms
    {
        private const int MutexSleepTime = 250;
        private SettingsStoreBase _SettingsStore;
        private int _LockTimeout = 2000;
        private int _ChangeCheckInterval = 500;
        private Mutex _Mutex;


        public FileComms(SettingsStoreBase SettingsStore, string MutexName)
        {
            _SettingsStore = SettingsStore;
            bool Created;

            // Named mutex shared across processes. The name is prefixed with the company name so
            // unrelated programs using the same MutexName do not collide.
            _Mutex = new Mutex(false, SystemInfo.CompanyName + "_" + MutexName, out Created);
        }


        public int LockTimeout
        {
            get { return _LockTimeout; }
            set { _LockTimeout = value; }
        }

        public int ChangeCheckInterval
        {
            get { return _ChangeCheckInterval; }
            set { _ChangeCheckInterval = value; }
        }

        /// <summary>
        /// Locks the file and saves the SettingsStore to it.
        /// </summary>
        public void Save()
        {
            WaitToGetLock();
            try
            {
                _SettingsStore.Save();
            }
            finally
            {
                ReleaseLock();
            }
        }


        /// <summary>
        /// Locks the file and loads the SettingsStore from it.
        /// </summary>
        public void Load()
        {
            WaitToGetLock();
            try
            {
                _SettingsStore.Load();
            }
            finally
            {
                ReleaseLock();
            }
        }


        /// <summary>
        /// Waits until the file on disk is changed before loading it from disk. 
        /// </summary>
        /// <param name="CanCreateFile">If set to true, the file will be created on disk if it does not exist</param>
        /// <param name="Timeout">A timeout, after which an exception will be thrownif no change occurs.  To wait indefinitely, set to -1</param>
        /// <remarks>If you want to save changes to the file, use Save() or Close() respectively to ensure a lock is used</remarks>
        public bool WaitForChangeAndLoad(bool CanCreateFile, int Timeout)
        {
            FileInfoCache FI;

            // Only the timestamp is checked, and without the lock. The actual Load takes the lock.
            FI = FileTools.TryGetFileInfo(_SettingsStore.FileName, true);
            if (FI == null)
            {
                if (CanCreateFile)
                {
                    // Creates the file so there is a baseline timestamp to compare against.
                    Save();
                    FI = FileTools.TryGetFileInfo(_SettingsStore.FileName, true);
                }
                else
                {
                    return false;
                }
            }
            DateTime InitialTime = FI.LastWriteTimeUtc;
            // Uses local time only for the deadline. A Timeout of 0 or below never expires.
            DateTime EndTime = DateTime.Now.AddMilliseconds(Timeout);
            while (true)
            {
                FI = FileTools.TryGetFileInfo(_SettingsStore.FileName, true);
                if (FI == null)
                    return false;
                if (FI.LastWriteTimeUtc != InitialTime)
                    break;

                if ((Timeout > 0) && (DateTime.Now > EndTime))
                    throw new Exception("Timeout");

                OnWaiting();
                Thread.Sleep(ChangeCheckInterval);
            }

            Load();
            return true;
        }


        /// <summary>
        /// Waits until the file on disk is changed before loading it from disk
        /// </summary>
        /// <returns>False if the file doesn't exist, otherwise true</returns>
        public bool WaitForChangeAndLoad()
        {
            return WaitForChangeAndLoad(false, 0);
        }


        /// <summary>
        /// Locks the file and deletes it from disk
        /// </summary>
        public void Close()
        {
            WaitToGetLock();
            try
            {
                _SettingsStore.Delete();
            }
            finally
            {
                ReleaseLock();
            }
        }


        private void WaitToGetLock()
        {
            // Returns false on timeout. An abandoned mutex left by a dead process throws
            // AbandonedMutexException instead.
            try
            {
                if (!_Mutex.WaitOne(LockTimeout, false))
                    throw new Exception("Timed out waiting for comms lock");
            }
            catch (AbandonedMutexException)
            {
                // The lock is now held by this thread even though the previous owner exited without releasing it.
            }
        }

        private void ReleaseLock()
        {
            // Must run on the thread that took the lock, otherwise ReleaseMutex throws.
            _Mutex.ReleaseMutex();
        }

        public event System.EventHandler Waiting;

        protected virtual void OnWaiting()
        {
            if (Waiting != null)
                Waiting(null, new System.EventArgs());
        }
    }
}
