/*
 * Rule choice where Overwrite is 0, so an unset value means Overwrite.
 */
namespace RalmeNo.GCommon.Contract.Server.Common.ExportLocation.Object
{
    public enum CASORules
    {
        Overwrite,

        CreateNew
    }
}
