/*
 * Lists categories of database failure, such as missing databases, locking, deadlock,
 * related-record rules, security errors, timeouts and fatal errors.
 */
namespace TORTALIX.Database
{
    public enum DatabaseErrorType
    {
        Unknown
        , EngineProblem
        , DatabaseNotFound
        , InvalidKey
        , RecordLocked
        , RecordUpdated
        , DeadLock
        , RecordDeleted
        , RelatedRecordsExist
        , RelatedRecordRequired
        , SSLSecurityError
        , TimeOut
        , FatalError
    }
}
