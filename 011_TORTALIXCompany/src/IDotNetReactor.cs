using System.Collections;

namespace TORTALIX.Company
{
    /// <summary>
    /// The protection data TORTALIXLicense reads: evaluation lock, licence state, the licence's
    /// key values and the evaluation timer. Each program supplies its own implementation.
    /// </summary>
    public interface IDotNetReactor
    {
        bool Evaluation_Lock_Enabled { get; set; }
        bool Licensed { get; set; }
        SortedList KeyValueList { get; set; }
        int Evaluation_Time { get; set; }
        int Evaluation_Time_Current { get; set; }
        void LoadLicense(byte[] license);
    }
}
