namespace RalmeNo.GCommon.Contract.SharePointBrowser
{
    /// <summary>
    /// AzurePublic comes first so that an unset value means the public cloud, not a government one.
    /// </summary>
    public enum AveAzureCloudInstance
    {
        AzurePublic,
        AzureUsGovernment,
        AzureUsGovernmentDoD
    }

    public enum ScanSitesResultState
    {
    }

    public class Result
    {
    }
}
