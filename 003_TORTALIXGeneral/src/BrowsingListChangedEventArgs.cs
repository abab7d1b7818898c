/*
 * Carries an untyped list identifier as event data; any object or null is accepted, and it stays
 * settable.
 */
using System;

namespace TORTALIX.General
{
    public class BrowsingListChangedEventArgs : EventArgs
    {
        private object _ListId;

        public BrowsingListChangedEventArgs(object ListId)
        {
            _ListId = ListId;
        }

        public object ListId
        {
            get { return _ListId; }
            set { _ListId = value; }
        }    
    }
}
