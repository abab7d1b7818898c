/*
 * Names the kinds of connection operation, from opening to running a non-query command.
 */
using TORTALIX.General;

namespace TORTALIX.Database
{
    public enum DBConnectionStatOperation
    {
        Open, Table, Reader, ReaderRead, Scalar, NonQuery
    }
}
