using System;
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    /// <summary>
    /// record WFE Extra info
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.PlatformRecovery.Object")]
    public class PRWFENodeExtraInfo
    {
        /// <summary>
        /// Members are matched by name within the contract namespace above, so renaming a property
        /// breaks data exchange with peers that use the old name.
        /// </summary>
        [DataMember]
        public bool IsMSDeploy { get; set; }

        /// <summary>
        /// enum, Content/Farm
        /// </summary>
        [DataMember]
        public string FileSystemBackupType { get; set; }

        /// <summary>
        /// there 14 folder, under sharepoint root folder
        /// </summary>
        [DataMember]
        public string SharePointSystemFolder { get; set; }
    }
}
