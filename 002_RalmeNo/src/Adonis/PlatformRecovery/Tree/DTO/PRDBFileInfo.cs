using System;
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    /// <summary>
    /// record db file info
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.PlatformRecovery.Object")]
    public class PRDBFileInfo
    {
        /// <summary>
        /// logical name property of mdf or ldf
        /// When mdf create a data.mdf in mdf folder
        /// and record logical name as name
        /// </summary>
        [DataMember]
        public string LogicalName { get; set; }

        /// <summary>
        /// file path
        /// </summary>
        [DataMember]
        public string FilePath { set; get; }

        /// <summary>
        /// file name
        /// </summary>
        [DataMember]
        public string FileName { set; get; }

        /// <summary>
        /// mdf or ldf 
        /// </summary>
        [DataMember]
        public PRDBFileType FileType { get; set; }
        /// <summary>
        /// file size
        /// </summary>
        [DataMember]
        public long FileSize { set; get; }

        /// <summary>
        /// when do snapshot backup, the Mount Point of the folder
        /// </summary>
        [DataMember]
        public string MountPoint { set; get; }
    }
}
