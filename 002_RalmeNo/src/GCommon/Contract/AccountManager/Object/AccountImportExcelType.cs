namespace RalmeNo.GCommon.Contract.AccountManager.Object
{
    /// <summary>
    /// None is zero, so a default or unset value means no choice was made.
    /// </summary>
    public enum AccountImportExcelType
    {
        /// <summary>
        /// Used for default, means no choice.
        /// </summary>
        None,

        /// <summary>
        /// Used for import tenant user account.
        /// </summary>
        TanentExcel,

        /// <summary>
        /// Used for import system user account.
        /// </summary>
        SystemExcel
    }
}
