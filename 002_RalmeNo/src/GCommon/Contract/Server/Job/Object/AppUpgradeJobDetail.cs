/*
 * A data contract for one row of an app upgrade job's detail, all strings. It repeats
 * AppCheckJobDetail's first four members plus Message, without the farm, CanUpdata and option
 * fields.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Job.Object
{
    [DataContract(Namespace = "http://www.contracts.example")]
    public class AppUpgradeJobDetail
    {
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string AppName { get; set; }
        [DataMember]
        public string RelatedSiteUrl { get; set; }
        [DataMember]
        public string CurrentVersion { get; set; }
        [DataMember]
        public string Message { get; set; }

    }
}
