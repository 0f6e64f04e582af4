/*
 * Holds the settings for connecting to one database: type, instance, database name, credentials,
 * integrated-login flag, and connection and command timeouts. The object can also copy itself.
 */
namespace RalmeNo.GCommon.Contract.Server.Common
{
    public class DatabaseSetting
    {
        public DatabaseType DatabaseType { get; set; }

        public string DatabaseInstance { get; set; }

        public string DatabaseName { get; set; }

        public string DatabaseUsername { get; set; }

        public string DatabasePassword { get; set; }

        public bool DatabaseIsIntegrated { get; set; }

        public int DatabaseConnectionTimeOut { get; set; }

        public int DatabaseCommandTimeOut { get; set; }

        public DatabaseSetting Clone()
        {
            // MemberwiseClone makes a shallow copy. The string, int and bool properties then
            // belong to the copy, so changing them leaves the original as it was.
            return this.MemberwiseClone() as DatabaseSetting;
        }
    }
}
