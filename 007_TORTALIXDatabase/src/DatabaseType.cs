/*
 * Names the supported database engines, with Unspecified as the first member.
 */
namespace TORTALIX.Database
{
    public enum DatabaseType
    {
        Unspecified
        , Access
        , SQL
        , MySQL
        , SQLLite
    }
}
