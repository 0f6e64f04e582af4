/*
 * A data contract for one row of a compare job's detail: the item's type and name, primary and
 * secondary URLs and site titles, a list title and a message.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Job.Object
{
    [DataContract(Namespace = "http://www.contracts.example")]
    public class CompareJobDetail
    {
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string PrimaryUrl { get; set; }
        [DataMember]
        public string SecondaryUrl { get; set; }
        [DataMember]
        public string PrimarySiteTitle { get; set; }
        [DataMember]
        public string SecondarySiteTitle { get; set; }
        [DataMember]
        public string ListTitle { get; set; }
        [DataMember]
        public string Message { get; set; }
        /// <summary>
        /// The comparison outcome is held as a string, so its allowed values come from the code
        /// that fills it, not from a type.
        /// </summary>
        [DataMember]
        public string CompareResult { get; set; }
    }
}
