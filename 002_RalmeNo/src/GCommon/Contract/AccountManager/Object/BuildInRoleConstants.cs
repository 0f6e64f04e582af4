namespace RalmeNo.GCommon.Contract.AccountManager.Object
{
    /// <summary>
    /// Names of the built-in roles; the values are the exact stored role names.
    /// </summary>
    public class BuildInRoleConstants
    {
        /// <summary>
        /// Built-in RoleName:Administrator 
        /// </summary>
        public const string Administrator = "Administrator";
        /// <summary>
        /// Built-in RoleName:Migration Operator
        /// </summary>
        public const string Migration_Operator = "Migration Operator";
    }
}
