/*
 * Export location kind; UNC is 0, so an unset value means UNC.
 */
namespace RalmeNo.GCommon.Contract.Server.Common.ExportLocation.Object
{
    public enum CASOLocationType
    {
        UNC,

        SharePointDocument
    }
}
