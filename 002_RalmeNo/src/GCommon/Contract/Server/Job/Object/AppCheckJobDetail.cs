/*
 * A data contract for one row of an app check job's detail. Every member, including status,
 * version and CanUpdata, is a string, so readers parse or compare text rather than typed values.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Job.Object
{
    [DataContract(Namespace = "http://www.contracts.example")]
    public class AppCheckJobDetail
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
        public string FarmName { get; set; }
        /// <summary>
        /// CanUpdata is a string, not a bool, so code that reads it compares text.
        /// </summary>
        [DataMember]
        public string CanUpdata { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string Option { get; set; }
    }
}
