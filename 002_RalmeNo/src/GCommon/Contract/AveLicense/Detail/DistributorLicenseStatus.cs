namespace RalmeNo.GCommon.Contract.AveLicense.Detail
{
    /// <summary>
    /// Disable is -1 so that the zero default is NotExist rather than Disable.
    /// </summary>
    public enum DistributorLicenseStatus
    {
        /// <summary>
        /// The license disable value -1.
        /// </summary>
        Disable = -1,

        /// <summary>
        /// The license not exist value 0.
        /// </summary>
        NotExist = 0,

        /// <summary>
        /// The license over limited value 1.
        /// </summary>
        OverLimited = 1,

        /// <summary>
        /// The license active value 2.
        /// </summary>
        Active = 2,
    }
}
