/*
 * Declares AveMessage as a data contract with no data members.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Common
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class AveMessage
    {
    }
}
