/*
 * Carries the run, the pair and the finished tree item to handlers of SyncRunner.ItemFinished,
 * which builds one for each item a SyncTreeRunner reports as finished.
 */
using TORTALIX.General;
using System;

namespace LorneTor
{
    public class SyncJobItemFinishedEventArgs : EventArgs
    {
        private SyncRun _SyncRun;
        public SyncRun SyncRun
        {
            get
            {
                return _SyncRun;
            }
            set
            {
                _SyncRun = value;
            }
        }

        private SyncPair _SyncPair;
        public SyncPair SyncPair
        {
            get
            {
                return _SyncPair;
            }
            set
            {
                _SyncPair = value;
            }
        }

        private SyncTree _Item;
        public SyncTree Item
        {
            get
            {
                return _Item;
            }
            set
            {
                _Item = value;
            }
        }

        /// <summary>
        /// Stores the three values as given, with no null checks, and every property stays settable
        /// afterwards.
        /// </summary>
        public SyncJobItemFinishedEventArgs(SyncRun SyncRun, SyncPair SyncPair, SyncTree Item)
        {
            _SyncRun = SyncRun;
            _SyncPair = SyncPair;
            _Item = Item;
        }
    }
}
