/*
 * WCF contract whose one operation takes a host profile message and returns a message of the same
 * type.
 */
using System.ServiceModel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.HostManager.Object;
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.HostManager
{
    [ServiceContract]
    public interface IAVMHostProfileValidateService
    {
        [OperationContract]
        VMHostProfileMessage ProcessMessage(VMHostProfileMessage message);
    }
}
