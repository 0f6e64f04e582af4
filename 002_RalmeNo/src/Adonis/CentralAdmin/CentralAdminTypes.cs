/*
 * Declares an enum and three classes, none with members, across the central admin namespaces; only
 * CAOperation is a data contract.
 */
namespace RalmeNo.Adonis.CentralAdmin
{
    public enum ServiceApplicationObjectType
    {
    }
}
namespace RalmeNo.Adonis.CentralAdmin.Object
{
    [System.Runtime.Serialization.DataContract(Namespace = "http://www.ralmeno.com")]
    public class CAOperation
    {
    }

    public class AdministratorProfileInfo
    {
    }
}
namespace RalmeNo.Adonis.CentralAdmin.Tree.Object
{
    public class SecuritySearchTreeNodeDto
    {
    }
}
