/*
 * Accumulates timing statistics for database calls, grouped first by operation and then by SQL
 * text, and renders them as a tab-separated report. Add creates each group and entry on first use,
 * then adds to its count and time and to a running total, all under a lock on the outer
 * dictionary. Output collects every entry into a SortedListWithDuplicates keyed by its total
 * milliseconds, then emits a header, one line per entry and a total line.
 */
using TORTALIX.General;
using System;
using System.Collections.Generic;
using System.Text;

namespace TORTALIX.Database
{
    public class DBConnectionStats
    {
        /// <summary>
        /// Two-level map from operation, then exact SQL string, to its count and summed time; SQL
        /// texts that differ in any character, including case or whitespace, get separate entries.
        /// </summary>
        private Dictionary<DBConnectionStatOperation, Dictionary<string, DBConnectionStat>> _Stats = new Dictionary<DBConnectionStatOperation, Dictionary<string, DBConnectionStat>>();
        private TimeSpan _TotalTime;

        /// <summary>
        /// Example: two calls with the same operation and SQL taking 10 ms and 30 ms leave one
        /// entry with Count 2 and Time 40 ms, and raise TotalTime by 40 ms.
        /// </summary>
        public void Add(DBConnectionStatOperation Operation, string SQL, TimeSpan Time)
        {
            lock(_Stats)
            {
                Dictionary<string, DBConnectionStat> oStatsOp;

                if (!_Stats.TryGetValue(Operation, out oStatsOp))
                {
                    oStatsOp = new Dictionary<string, DBConnectionStat>();
                    _Stats.Add(Operation, oStatsOp);
                }

                DBConnectionStat oStat;

                if (!oStatsOp.TryGetValue(SQL, out oStat))
                {
                    oStat = new DBConnectionStat();
                    oStatsOp.Add(SQL, oStat);
                }

                oStat.Count++;
                oStat.Time += Time;
                _TotalTime += Time;
            }
        }

        public TimeSpan TotalTime
        {
            get { return _TotalTime; }
        }

        public string Output()
        {
            SortedListWithDuplicates<double, string> oSorted = new SortedListWithDuplicates<double, string>(true);

            foreach (KeyValuePair<DBConnectionStatOperation, Dictionary<string, DBConnectionStat>> aKVP in _Stats)
            {
                foreach(KeyValuePair<string, DBConnectionStat> aOp in aKVP.Value)
                {
                    // Each row holds operation, count, formatted time and SQL separated by tabs,
                    // in the column order of the header appended below.
                    oSorted.Add(aOp.Value.Time.TotalMilliseconds, aKVP.Key.ToString() + "\t" + aOp.Value.Count.ToString() + "\t" + DateTools.TimeSpanDetailedDispStr(aOp.Value.Time) + "\t" + aOp.Key);
                }
            }

            StringBuilder oRet = new StringBuilder();

            oRet.AppendLine("Operation\tCount\tTime\tSQL");

            foreach (string aSOp in oSorted)
            {
                oRet.AppendLine(aSOp);
            }

            // The two tabs leave the Count column empty so the total falls under Time.
            oRet.AppendLine("TOTAL\t\t" + DateTools.TimeSpanDetailedDispStr(TotalTime));

            return oRet.ToString();
        }
    }

    public class DBConnectionStat
    {
        private int _Count;
        private TimeSpan _Time;

        public int Count
        {
            get { return _Count; }
            set { _Count = value; }
        }

        public TimeSpan Time
        {
            get { return _Time; }
            set { _Time = value; }
        }
    }
}
