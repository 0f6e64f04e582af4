/*
 * Declares SPUserInfo as a public class with no members.
 */
namespace RalmeNo.GCommon.Contract.Agent.SharePointBrowser.Object
{
    public class SPUserInfo
    {
    }
}
