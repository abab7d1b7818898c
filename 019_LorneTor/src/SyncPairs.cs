/*
 * Keeps a project's sync pairs as an ordered list, keeps each pair's Parent link in step with
 * membership, and tells the owning project whenever the list changes. Every insert, replace and
 * remove goes through the Collection<T> overrides, so pairs added while loading get the same
 * treatment as pairs added in code. SyncPairs serializes the pairs themselves. SyncPairsVolatile
 * is created with a back-reference to the same collection and serializes each pair's volatile
 * record separately. When reading, it attaches each volatile record to a pair taken from that
 * collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.SqlTypes;
using System.Threading;
using System.Collections.Generic;
using TORTALIX.General;
using TORTALIX.Database;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace LorneTor
{
    // SyncPairs is a collection of SyncPair objects.  Because of the way they are deserialized, the Parent
    // property is set in the Insert, Set and Remove item overrides.
    public class SyncPairs : Collection<SyncPair>, ISupportsObjectGenericSerializer
    {

        /// <summary>
        /// Owning project, fixed at construction; it must not be null, because every insert, set,
        /// remove and clear calls Project.NotifyChanged.
        /// </summary>
        private SyncProject _Project;
        private SyncPairsVolatile _VolatileInfo;
        /// <summary>
        /// This class only appends to this list, in RemoveItem; Clear goes through ClearItems
        /// instead, so clearing the collection records no Ids.
        /// </summary>
        private List<Guid> _RemovedIds = new List<Guid>();

        public SyncPairs(SyncProject Project)
        {
            _Project = Project;
            // Back-reference lets the volatile serializer walk whatever pairs the collection holds
            // at the time it runs.
            _VolatileInfo = new SyncPairsVolatile(this);
        }

        public SyncProject Project
        {
            get { return _Project; }
        }

        public void NotifyChanged()
        {
            this.Project.NotifyChanged();
        }

        /// <summary>
        /// Linear scan in list order, so with duplicate Ids the lowest-index pair wins; returns
        /// null when nothing matches or the list is empty.
        /// </summary>
        public SyncPair PairById(Guid PairId)
        {
            foreach (SyncPair Pair in this) {
                if (Pair.Id == PairId) {
                    return Pair;
                }
            }
            return null;
        }

        protected override void InsertItem(int index, SyncPair item)
        {
            // Parent is set after the base insert, and NotifyChanged runs once per item, so
            // loading n pairs notifies the project n times.
            base.InsertItem(index, item);
            item.Parent = this;
            NotifyChanged();
        }

        protected override void SetItem(int index, SyncPair item)
        {
            // Only the incoming pair is linked; the pair it replaces keeps its Parent and its Id
            // is not added to RemovedIds.
            base.SetItem(index, item);
            item.Parent = this;
            NotifyChanged();
        }

        protected override void RemoveItem(int index)
        {
            // The Id and the Parent reset must come before base.RemoveItem, because afterwards
            // this[index] refers to the next pair, or is out of range for the last one.
            RemovedIds.Add(this[index].Id);
            this[index].Parent = null;
            base.RemoveItem(index);
            NotifyChanged();
        }

        public List<Guid> RemovedIds
        {
            get { return _RemovedIds; }
        }

        protected override void ClearItems()
        {
            // Unlike RemoveItem, clearing leaves the old pairs' Parent set and adds nothing to
            // RemovedIds.
            base.ClearItems();
            NotifyChanged();
        }

        /// <summary>
        /// Lazy iterator: CanSync is read during enumeration, not when this is called. Changing the
        /// collection while enumerating makes the underlying list's enumerator throw
        /// InvalidOperationException.
        /// </summary>
        public IEnumerable<SyncPair> CanSyncPairs()
        {
            foreach (SyncPair Pair in this)
            {
                if (Pair.CanSync)
                {
                    yield return Pair;
                }
            }
        }

        public bool HavePairsCanSync
        {
            get {
                // Stops at the first pair that can sync, so at most one CanSync check runs past
                // the first match; an empty collection gives false.
                foreach (SyncPair Pair in this.CanSyncPairs()) {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns a snapshot array in list order; for example, with three pairs where only the
        /// second cannot sync, ToArray(true) returns the first and third.
        /// </summary>
        public SyncPair[] ToArray(bool CanSyncOnly)
        {
            List<SyncPair> Temp = new List<SyncPair>();
            foreach (SyncPair Pair in this) {
                if (!CanSyncOnly || Pair.CanSync) {
                    Temp.Add(Pair);
                }
            }
            return Temp.ToArray();
        }

        public SyncPair[] ToArray()
        {
            return ToArray(false);
        }

        #region Serializer

        /// <summary>
        /// Writes only the pairs; RemovedIds and volatile info are not part of this section.
        /// </summary>
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("SyncPairs");

            foreach (SyncPair Pair in this) {
                Pair.GenericSerialize(Serializer);
            }

            Serializer.EndSection();
        }

        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            // PeekItem leaves each nested section's start unread, so SyncPair.GenericDeSerialize
            // reads its own start tag. Other sections are skipped by reading their start and then
            // reading past their end. Loose name/value items are read and discarded. Existing
            // pairs are not cleared first, so loading into a non-empty collection appends.
            DeSerializer.ReadSectionStart("SyncPairs");
            ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();
            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection) {
                switch (Item.Type) {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if (Item.Name == "SyncPair") {
                            SyncPair Pair = new SyncPair();
                            Pair.GenericDeSerialize(DeSerializer);
                            // Add goes through InsertItem, which links Parent and notifies the
                            // project.
                            Add(Pair);
                        }
                        else {
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        break;
                    default:
                        // Any item type other than a section start, a name/value or the closing
                        // end section stops the load with an exception.
                        throw (new Exception("Invalid item type"));
                }
                Item = DeSerializer.PeekItem();
            }
            DeSerializer.ReadEndSection();
        }

        public SyncPairsVolatile VolatileInfo
        {
            get { return _VolatileInfo; }
        }

        #endregion Serializer

    }

    // SyncPairsVolatile contains some information about the pairs that is volatile and is
    // loaded seperately from the pairs themselves.  Volatile information is any infomation
    // which could/should be lost/compromised and should be internally consistent.
    public class SyncPairsVolatile : ISupportsObjectGenericSerializer
    {

        /// <summary>
        /// The live collection whose pairs are written on save and handed to each volatile record
        /// on load.
        /// </summary>
        private SyncPairs _Pairs;

        public SyncPairsVolatile(SyncPairs Pairs)
        {
            _Pairs = Pairs;
        }

        #region Serializer

        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            // Uses the same section name as SyncPairs.GenericSerialize, so the two outputs cannot
            // be told apart by section name alone.
            Serializer.StartSection("SyncPairs");

            foreach (SyncPair Pair in _Pairs) {
                // Writes one record per pair in current list order; each pair's VolatileInfo must
                // be non-null here.
                Pair.VolatileInfo.GenericSerialize(Serializer);
            }

            Serializer.EndSection();
        }

        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("SyncPairs");
            ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();
            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection) {
                switch (Item.Type) {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if (Item.Name == "SyncPair") {
                            SyncPairVolatile Volatile = new SyncPairVolatile();
                            Volatile.Pairs = _Pairs;
                            // This sets Volatile.Pair which then sets Pair.Volatile
                            Volatile.GenericDeSerialize(DeSerializer);
                            // A record whose Pair is still null after reading is dropped, since
                            // nothing else holds a reference to it.
                            if (Volatile.Pair != null) {
                                Volatile.Pair.VolatileInfo = Volatile;
                            }
                        }
                        else {
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        break;
                    default:
                        throw (new Exception("Invalid item type"));
                }
                Item = DeSerializer.PeekItem();
            }
            DeSerializer.ReadEndSection();
        }

        #endregion Serializer

    }

}
