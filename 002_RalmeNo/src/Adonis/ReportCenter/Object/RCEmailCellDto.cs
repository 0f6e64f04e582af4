/*
 * One cell of a report email, holding the message text and the style used to render it.
 */
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.ReportCenter.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class RCEmailCellDto
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public RCEmailCellStyle CellStyle { get; set; }
    }
}
