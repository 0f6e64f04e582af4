/*
 * Database engine kinds; Unknown is 0 and therefore the default value.
 */
namespace RalmeNo.GCommon.Contract
{
    public enum DatabaseType
    {
        Unknown,
        SQLServer,
        SQLite
    }
}
