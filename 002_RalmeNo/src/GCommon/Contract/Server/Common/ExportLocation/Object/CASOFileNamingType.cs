/*
 * File naming choice; Default is 0, so an unset value means Default.
 */
namespace RalmeNo.GCommon.Contract.Server.Common.ExportLocation.Object
{
    public enum CASOFileNamingType
    {
        Default,

        Specify
    }
}
