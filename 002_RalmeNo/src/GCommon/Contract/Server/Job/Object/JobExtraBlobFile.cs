/*
 * A data contract that carries an extra file for a job: its id, file name, full content bytes and
 * the owning job id.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Job.Object
{
    [DataContract(Namespace = "http://www.contracts.example")]
    public class JobExtraBlobFile
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string FileName { get; set; }

        /// <summary>
        /// The whole file is held in memory. DataContractSerializer writes byte arrays as base64
        /// text, so the serialized payload is about a third larger than the file.
        /// </summary>
        [DataMember]
        public byte[] FileBuffer { get; set; }

        [DataMember]
        public string JobId { get; set; }
    }
}
