/*
 * Declares memberless job, sub-job and service classes plus two empty enums; only BaseJobDto is a
 * data contract.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class BaseJobDto
    {
    }

    public class SubJobDto
    {
    }

    public class ServiceDto
    {
    }

    public enum ServiceType
    {
    }

    public enum AgentControlOperations
    {
    }
}
