namespace RalmeNo.GCommon.Contract.CentralAdmin.Object
{
    /// <summary>
    /// Specifies return value.
    /// </summary>
    public enum PEDBConfigReturnValue
    {
        /// <summary>
        /// Success.
        /// </summary>
        Success,

        /// <summary>
        /// LogonDBServerFailed.
        /// </summary>
        LogonDBServerFailed,

        /// <summary>
        /// CreateDBAndTableFailed.
        /// </summary>
        CreateDBAndTableFailed,

        /// <summary>
        /// DBExistTableExistColumsDifferent.
        /// </summary>
        DBExistTableExistColumsDifferent,

        /// <summary>
        /// DBExistTableDifferent.
        /// </summary>
        DBExistTableDifferent
    }
}
