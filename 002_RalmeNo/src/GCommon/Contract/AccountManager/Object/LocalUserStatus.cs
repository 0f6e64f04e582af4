namespace RalmeNo.GCommon.Contract.AccountManager.Object
{
    /// <summary>
    /// The only member is None, zero, so every default value maps to it.
    /// </summary>
    public enum LocalUserStatus
    {
        /// <summary>
        /// This status value is 0.
        /// </summary>
        None
    }
}
