/*
 * Notification record that ties a plan and job to one item, with separate tracks for its owner and
 * for an external user: each side has its own send time, status code and comment. Every property
 * is a DataMember.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.UserNotification
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class UserNotificationDto
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string MainJobId { get; set; }

        [DataMember]
        public string MapKey { get; set; }

        [DataMember]
        public string Owner { get; set; }

        [DataMember]
        public string ExternalUser { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string SourceURL { get; set; }

        [DataMember]
        public string DestinationURL { get; set; }

        [DataMember]
        public string PlanId { get; set; }

        [DataMember]
        public string JobId { get; set; }

        /// <summary>
        /// Times are long values, not DateTime; their unit follows the code that sets them.
        /// </summary>
        [DataMember]
        public long LastModifiedTime { get; set; }

        [DataMember]
        public long OwnerEmailSendDate { get; set; }

        [DataMember]
        public long ExternalUserEmailSendDate { get; set; }

        /// <summary>
        /// Status is a plain int, so the meaning of each value lives with the code that writes it.
        /// </summary>
        [DataMember]
        public int OwnerStatus { get; set; }

        [DataMember]
        public int ExternalStatus { get; set; }

        [DataMember]
        public string OwnerComment { get; set; }

        [DataMember]
        public string ExternalComment { get; set; }

        /// <summary>
        /// Free-form string for data beyond the fixed fields.
        /// </summary>
        [DataMember]
        public string Extension { get; set; }
    }
}
