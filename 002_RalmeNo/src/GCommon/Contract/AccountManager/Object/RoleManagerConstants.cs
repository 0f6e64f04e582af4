/*
 * String constants naming role types, each equal to its own field name, for code that compares
 * role types as text.
 */
using System;

namespace RalmeNo.GCommon.Contract.AccountManager.Object
{
    public class RoleManagerConstants
    {
        //Role types
        public const string Global = "Global";
        public const string MigrationSettings = "MigrationSettings";
        public const string Managements = "Managements";
        public const string Custom = "Custom";
    }
}
