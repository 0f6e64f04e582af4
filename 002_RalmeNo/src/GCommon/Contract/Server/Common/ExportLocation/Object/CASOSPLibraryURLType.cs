/*
 * URL choice where Specify is 0, so an unset value means Specify, not Default.
 */
namespace RalmeNo.GCommon.Contract.Server.Common.ExportLocation.Object
{
    public enum CASOSPLibraryURLType
    {
        Specify,

        Default
    }
}
