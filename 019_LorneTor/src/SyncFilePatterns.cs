/*
 * A string list of file patterns that reports each effective change to an owning SyncLogic through
 * its NotifyChanged. The Collection<string> hooks for clear, insert, remove and set each apply the
 * base change first and then notify. Notification is skipped while no owner is attached.
 */
using TORTALIX.General;
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace LorneTor
{
    public class SyncFilePatterns : Collection<string>, ICloneable
    {
        private SyncLogic _SyncLogic;

        public SyncFilePatterns()
        {
        }

        public SyncFilePatterns(SyncLogic SyncLogic)
        {
            _SyncLogic = SyncLogic;
        }

        [XmlIgnore]
        public SyncLogic SyncLogic
        {
            get { return _SyncLogic; }
            set { _SyncLogic = value; }
        }

        public void NotifyChanged()
        {
            if (SyncLogic == null)
            {
                return;
            }

            SyncLogic.NotifyChanged();
        }

        /// <summary>
        /// Clearing an already empty list changes nothing, so no notification is sent.
        /// </summary>
        protected override void ClearItems()
        {
            if (this.Count == 0)
            {
                return;
            }

            base.ClearItems();

            NotifyChanged();
        }

        protected override void InsertItem(int index, string item)
        {
            base.InsertItem(index, item);

            NotifyChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);

            NotifyChanged();
        }

        /// <summary>
        /// Assigning the string already held at that index is ignored and does not notify.
        /// </summary>
        protected override void SetItem(int index, string item)
        {
            if (this[index] == item)
            {
                return;
            }

            base.SetItem(index, item);
            
            NotifyChanged();
        }

        #region ICloneable Members

        /// <summary>
        /// The copy is built with no SyncLogic, so the Add calls here and any later changes to it
        /// notify nobody until an owner is set.
        /// </summary>
        public object Clone()
        {
            SyncFilePatterns Patterns = new SyncFilePatterns();

            foreach (string Pattern in this)
            {
                Patterns.Add(Pattern);
            }

            return Patterns;
        }

        #endregion
    }
}
