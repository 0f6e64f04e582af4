/*
 * WCF contract whose single Log operation receives user details, a method's namespace, class and
 * signature, and its parameter values as strings.
 */
using System.ServiceModel;

namespace RalmeNo.GCommon.Contract.APIHelper
{
    [ServiceContract]
    public interface IAPICEIPService
    {
        [OperationContract]
        void Log(string userType, string userId, string nameSpace, string className, string methodSignature, string[] parameterValues);
    }
}
