/*
 * Records the outcome of synchronizing one pair within a run: the pair's Id, the sync logic used,
 * start and end times, counts and byte sizes of transferred, deleted and failed items, and the
 * resulting history tree. SyncRunner creates one from a plan pair, fills in the times and
 * ItemsChecked, and increments the counters as each item finishes. Elapsed time, success count and
 * transfer rate are computed on read from the stored values. The record can be written in the
 * generic serializer format and rebuilt from it through the constructor that takes a deserializer.
 */
using TORTALIX.General;
using System;

namespace LorneTor
{
    public class SyncRunPair : ISupportsObjectGenericSerializer
    {
        /// <summary>
        /// A new Guid is assigned on construction, and the deserializing constructor overwrites it
        /// only if the stream has an Id entry, because field initializers run before the
        /// constructor body.
        /// </summary>
        private Guid _Id = Guid.NewGuid();
        public Guid Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }

        private Guid _SyncPairId;
        public Guid SyncPairId
        {
            get
            {
                return _SyncPairId;
            }
            set
            {
                _SyncPairId = value;
            }
        }

        private SyncLogic _SyncLogic;
        public SyncLogic SyncLogic
        {
            get
            {
                return _SyncLogic;
            }
            set
            {
                _SyncLogic = value;
            }
        }


        private DateTime _RunStarted;

        public DateTime RunStarted
        {
            get
            {
                return _RunStarted;
            }
            set
            {
                _RunStarted = value;
            }
        }

        private DateTime _RunEnded;

        public DateTime RunEnded
        {
            get
            {
                return _RunEnded;
            }
            set
            {
                _RunEnded = value;
            }
        }

        /// <summary>
        /// While RunStarted is set but RunEnded still holds its default DateTime.MinValue, this
        /// span is negative.
        /// </summary>
        public TimeSpan RunTimeTaken
        {
            get
            {
                return RunEnded - RunStarted;
            }
        }

        private int _ItemsChecked;
        public int ItemsChecked
        {
            get
            {
                return _ItemsChecked;
            }
            set
            {
                _ItemsChecked = value;
            }
        }

        /// <summary>
        /// Adds transferred and deleted items together; failed items are neither included nor
        /// subtracted, and ItemsChecked plays no part.
        /// </summary>
        public int ItemsSuccessful
        {
            get
            {
                return this.ItemsTransferred + this.ItemsDeleted;
            }
        }

        private int _ItemsTransferred;
        public int ItemsTransferred
        {
            get
            {
                return _ItemsTransferred;
            }
            set
            {
                _ItemsTransferred = value;
            }
        }

        private long _ItemsTransferredSize;
        public long ItemsTransferredSize
        {
            get
            {
                return _ItemsTransferredSize;
            }
            set
            {
                _ItemsTransferredSize = value;
            }
        }

        /// <summary>
        /// Gives the average rate over the whole pair as transferred bytes divided by elapsed
        /// seconds, rounded to the nearest whole number, so 10,000,000 bytes over 4 seconds gives
        /// 2,500,000. Deleted bytes are not included. Zero bytes or zero elapsed time returns 0
        /// instead of dividing.
        /// </summary>
        public int BytesPerSecond
        {
            get
            {
                long BytesDone = this.ItemsTransferredSize;
                if (BytesDone == 0)
                {
                    return 0;
                }
                if (RunTimeTaken.TotalSeconds == 0)
                {
                    return 0;
                }
                return (int)Math.Round((double)(BytesDone / RunTimeTaken.TotalSeconds));
            }
        }


        private int _ItemsDeleted;
        public int ItemsDeleted
        {
            get
            {
                return _ItemsDeleted;
            }
            set
            {
                _ItemsDeleted = value;
            }
        }

        private long _ItemsDeletedSize;
        public long ItemsDeletedSize
        {
            get
            {
                return _ItemsDeletedSize;
            }
            set
            {
                _ItemsDeletedSize = value;
            }
        }


        private int _ItemsFailed;
        public int ItemsFailed
        {
            get
            {
                return _ItemsFailed;
            }
            set
            {
                _ItemsFailed = value;
            }
        }

        private long _ItemsFailedSize;
        public long ItemsFailedSize
        {
            get
            {
                return _ItemsFailedSize;
            }
            set
            {
                _ItemsFailedSize = value;
            }
        }

        private HistoryTree _HistoryTree;

        public HistoryTree HistoryTree
        {
            get
            {
                return _HistoryTree;
            }
            set
            {
                _HistoryTree = value;
            }
        }

        /// <summary>
        /// Takes the pair's Id rather than a reference to the pair, and keeps the result of Clone()
        /// rather than the plan pair's own SyncLogic instance, so later assignments to the plan
        /// pair's SyncLogic property do not change what this record holds. Times, counters and
        /// HistoryTree stay at their defaults for the runner to fill.
        /// </summary>
        public SyncRunPair(SyncPlanPair SyncPlanPair)
        {
            this._SyncPairId = SyncPlanPair.SyncPair.Id;
            this._SyncLogic = (SyncLogic)SyncPlanPair.SyncLogic.Clone();
        }

        /// <summary>
        /// The deserializer must be positioned at the start of a SyncRunPair section, which this
        /// reads through to its end.
        /// </summary>
        public SyncRunPair(ObjectGenericDeSerializer DeSerializer)
        {
            this.GenericDeSerialize(DeSerializer);
        }

        #region ISupportsObjectGenericSerializer implementation

        /// <summary>
        /// Writes a SyncRunPair section of name-value pairs plus two nested sections, SyncLogic and
        /// HistoryTree, which each serialize themselves. Dates go through
        /// DateTools.ToStandardString and numbers through ToString. ItemsChecked is not written, so
        /// a deserialized instance reports 0 for it.
        /// </summary>
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("SyncRunPair");

            Serializer.NameValue("Id", this.Id.ToString());
            Serializer.NameValue("SyncPairId", this.SyncPairId.ToString());
            this.SyncLogic.GenericSerialize(Serializer);
            Serializer.NameValue("RunStarted", DateTools.ToStandardString(this.RunStarted));
            Serializer.NameValue("RunEnded", DateTools.ToStandardString(this.RunEnded));
            Serializer.NameValue("ItemsTransferred", this.ItemsTransferred.ToString());
            Serializer.NameValue("ItemsTransferredSize", this.ItemsTransferredSize.ToString());
            Serializer.NameValue("ItemsDeleted", this.ItemsDeleted.ToString());
            Serializer.NameValue("ItemsDeletedSize", this.ItemsDeletedSize.ToString());
            Serializer.NameValue("ItemsFailed", this.ItemsFailed.ToString());
            Serializer.NameValue("ItemsFailedSize", this.ItemsFailedSize.ToString());
            HistoryTree.GenericSerialize(Serializer);

            Serializer.EndSection();
        }

        /// <summary>
        /// Reads entries in any order until the section ends, peeking first to choose between a
        /// nested section and a name-value pair. Nested SyncLogic and HistoryTree sections go to
        /// their own deserializing constructors. Other nested sections are read past. Name-value
        /// pairs with unknown names are consumed and ignored. Any other item type throws.
        /// </summary>
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("SyncRunPair");

            ObjectGenericDeSerializerItem Item;
            Item = DeSerializer.PeekItem();
            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if (Item.Name == "SyncLogic")
                        {
                            this.SyncLogic = new SyncLogic(DeSerializer);
                        }
                        else if (Item.Name == "HistoryTree")
                        {
                            this.HistoryTree = new HistoryTree(DeSerializer);
                        }
                        else
                        {
                            // Consumes the unknown section's start and then calls
                            // ReadPastEndSection, so the loop resumes at the entry that follows
                            // it.
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        // The peeked item is read here to consume it, whereas in the StartSection
                        // branch the nested constructors do the consuming.
                        Item = DeSerializer.ReadItem();
                        if (Item.Name == "Id")
                        {
                            this.Id = Item.ValueAsGuid;
                        }
                        else if (Item.Name == "SyncPairId")
                        {
                            this.SyncPairId = Item.ValueAsGuid;
                        }
                        else if (Item.Name == "RunStarted")
                        {
                            this.RunStarted = Item.ValueAsDateTime;
                        }
                        else if (Item.Name == "RunEnded")
                        {
                            this.RunEnded = Item.ValueAsDateTime;
                        }
                        else if (Item.Name == "ItemsTransferred")
                        {
                            this.ItemsTransferred = Item.ValueAsInt;
                        }
                        else if (Item.Name == "ItemsTransferredSize")
                        {
                            this.ItemsTransferredSize = Item.ValueAsLong;
                        }
                        else if (Item.Name == "ItemsDeleted")
                        {
                            this.ItemsDeleted = Item.ValueAsInt;
                        }
                        else if (Item.Name == "ItemsDeletedSize")
                        {
                            this.ItemsDeletedSize = Item.ValueAsLong;
                        }
                        else if (Item.Name == "ItemsFailed")
                        {
                            this.ItemsFailed = Item.ValueAsInt;
                        }
                        else if (Item.Name == "ItemsFailedSize")
                        {
                            this.ItemsFailedSize = Item.ValueAsLong;
                        }
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
                // Peeks again, so the loop stops on this section's EndSection, which
                // ReadEndSection below then consumes.
                Item = DeSerializer.PeekItem();
            }

            DeSerializer.ReadEndSection();

        }
        #endregion
    }
}
