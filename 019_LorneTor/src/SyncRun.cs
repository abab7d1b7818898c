/*
 * Records one sync run: its id, its start and end times, and a result object for each sync pair.
 * Every total is worked out again on each read by summing over Pairs, so nothing is cached and the
 * totals follow any change to the list. GenericSerialize writes a SyncRun section with the id,
 * both times and a nested Pairs section. GenericDeSerialize reads the same layout back, skipping
 * unknown values and sections, so data with extra entries still loads.
 */
using System;
using System.Collections.Generic;
using TORTALIX.General;

namespace LorneTor
{
    /// <summary>
    /// Represents a previous sync run, including extended info on results if there were any, otherwise
    /// just the start time and when changes were logged, and the time taken
    /// </summary>
    public class SyncRun : ISupportsObjectGenericSerializer
    {
        public System.Guid Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        /// <summary>
        /// Each new instance gets a fresh id; deserialization replaces it when an Id value is
        /// present.
        /// </summary>
        private Guid _Id = Guid.NewGuid();

        public List<SyncRunPair> Pairs
        {
            get { return _Pairs; }
            set { _Pairs = value; }
        }
        private List<SyncRunPair> _Pairs = new List<SyncRunPair>();

        /// <summary>
        /// Linear search that returns the first pair with a matching id, or null when none matches.
        /// </summary>
        public SyncRunPair PairById(Guid PairId)
        {
            foreach (var Pair in Pairs)
            {
                if (Pair.SyncPairId == PairId) return Pair;
            }
            return null;
        }

        public DateTime RunStarted
        {
            get { return _RunStarted; }
            set { _RunStarted = value; }
        }
        private DateTime _RunStarted;

        public DateTime RunEnded
        {
            get { return _RunEnded; }
            set { _RunEnded = value; }
        }
        private DateTime _RunEnded;

        public TimeSpan RunTimeTaken
        {
            // If RunEnded has not been set, it is DateTime's default value, so the result is
            // negative whenever RunStarted has been set.
            get { return RunEnded - RunStarted; }
        }

        public string RunTimeTakenDisplay
        {
            get
            {
                TimeSpan T = RunTimeTaken;
                // Uses the Hours component, not TotalHours, so whole days are dropped: 1 day, 2
                // hours and 5 minutes displays as "2:05".
                return T.Hours.ToString() + ":" + T.Minutes.ToString("d2");
            }
        }

        public int ItemsChecked
        {
            get
            {
                int Res = 0;
                foreach (SyncRunPair Pair in Pairs)
                {
                    Res += Pair.ItemsChecked;
                }
                return Res;
            }
        }

        public int ItemsSuccessful
        {
            get
            {
                int Res = 0;
                foreach (SyncRunPair Pair in Pairs)
                {
                    Res += Pair.ItemsSuccessful;
                }
                return Res;
            }
        }

        public int ItemsTransferred
        {
            get
            {
                int Res = 0;
                foreach (SyncRunPair Pair in Pairs)
                {
                    Res += Pair.ItemsTransferred;
                }
                return Res;
            }
        }

        public long ItemsTransferredSize
        {
            get
            {
                long Res = 0;
                foreach (SyncRunPair Pair in Pairs)
                {
                    Res += Pair.ItemsTransferredSize;
                }
                return Res;
            }
        }

        /// <summary>
        /// Returns 0 when nothing was transferred or the run took no time, which avoids dividing by
        /// zero. For example, 10,485,760 bytes over 8 seconds gives 1,310,720.
        /// </summary>
        public int BytesPerSecond
        {
            get
            {
                Int64 Bytes = this.ItemsTransferredSize;
                if (Bytes == 0) return 0;
                if (RunTimeTaken.TotalSeconds == 0) return 0;
                return (int)Math.Round(Bytes / RunTimeTaken.TotalSeconds);
            }
        }

        public int ItemsDeleted
        {
            get
            {
                int Res = 0;
                foreach (SyncRunPair Pair in Pairs)
                {
                    Res += Pair.ItemsDeleted;
                }
                return Res;
            }
        }

        public long ItemsDeletedSize
        {
            get
            {
                long Res = 0;
                foreach (SyncRunPair Pair in Pairs)
                {
                    Res += Pair.ItemsDeletedSize;
                }
                return Res;
            }
        }

        public int ItemsFailed
        {
            get
            {
                int Res = 0;
                foreach (SyncRunPair Pair in Pairs)
                {
                    Res += Pair.ItemsFailed;
                }
                return Res;
            }
        }

        public long ItemsFailedSize
        {
            get
            {
                long Res = 0;
                foreach (SyncRunPair Pair in Pairs)
                {
                    Res += Pair.ItemsFailedSize;
                }
                return Res;
            }
        }

        /// <summary>
        /// Writes the values in the same section layout that GenericDeSerialize expects; each pair
        /// writes its own nested section.
        /// </summary>
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("SyncRun");
            Serializer.NameValue("Id", Id.ToString());
            Serializer.NameValue("RunStarted", DateTools.ToStandardString(RunStarted));
            Serializer.NameValue("RunEnded", DateTools.ToStandardString(RunEnded));
            Serializer.StartSection("Pairs");
            foreach (SyncRunPair RunPair in Pairs)
            {
                RunPair.GenericSerialize(Serializer);
            }
            Serializer.EndSection();
            Serializer.EndSection();
        }

        /// <summary>
        /// Peeks so the loop can stop at the closing EndSection without consuming it;
        /// ReadEndSection then consumes it. Unknown sections are skipped by reading their start
        /// item and then ReadPastEndSection, and unknown values are read and dropped. Deserialized
        /// pairs are added to the existing Pairs list, which is not cleared first.
        /// </summary>
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("SyncRun");
            for (;;)
            {
                ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();
                if (Item.Type == ObjectGenericDeSerializerItemType.EndSection)
                    break;
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        switch (Item.Name)
                        {
                            case "Pairs":
                                DeSerializePairs(DeSerializer);
                                break;
                            default:
                                DeSerializer.ReadItem();
                                DeSerializer.ReadPastEndSection();
                                break;
                        }
                        continue;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        switch (Item.Name)
                        {
                            case "Id":
                                Id = Item.ValueAsGuid;
                                break;
                            case "RunStarted":
                                RunStarted = Item.ValueAsDateTime;
                                break;
                            case "RunEnded":
                                RunEnded = Item.ValueAsDateTime;
                                break;
                            default:
                                break;
                                // ignore unknown value
                        }
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
            }
            DeSerializer.ReadEndSection();
        }

        /// <summary>
        /// Each SyncRunPair section is consumed by the SyncRunPair constructor. Stray name values
        /// are read and dropped, and other sections are skipped whole.
        /// </summary>
        private void DeSerializePairs(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("Pairs");
            for (;;)
            {
                ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();
                if (Item.Type == ObjectGenericDeSerializerItemType.EndSection)
                    break;
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        switch (Item.Name)
                        {
                            case "SyncRunPair":
                                Pairs.Add(new SyncRunPair(DeSerializer));
                                break;
                            default:
                                DeSerializer.ReadItem();
                                DeSerializer.ReadPastEndSection();
                                break;
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
            }
            DeSerializer.ReadEndSection();
        }
    }
}
