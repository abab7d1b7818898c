// Stand-in for the protection runtime's kind of trial limit: days of use, or minutes of running time.
namespace bY10BOrcCcxB1PBGAs
{
    public enum bhRGrrgJv0I38gRwBN
    {
        Trial_Days = 0,
        Runtime_Minutes = 1
    }
}
