namespace RalmeNo.GCommon.Contract.Server.Common.Notification.Object
{
    /// <summary>
    /// The type of attachment.
    /// </summary>
    public enum AttachmentType
    {
        /// <summary>
        /// The explicit values keep the stored numbers fixed when members are reordered.
        /// </summary>
        None = 0,
        Report = 1,
        Log = 2
    }
}
