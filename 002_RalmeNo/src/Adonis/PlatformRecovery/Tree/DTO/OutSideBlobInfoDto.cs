/*
 * Describes where a blob sits as a data contract: connector, extender, share, snapshot and its
 * root path, folder and parent ids, volume name and size. Object references are preserved, and
 * GetKnownTypes supplies the extra types.
 */
using RalmeNo.GCommon.Contract;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RalmeNo.GCommon.Contract.Tree.Object;

namespace RalmeNo.Adonis.PlatformRecovery.Tree.DTO
{
    [DataContract(IsReference = true, Namespace = "http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.Tree.Object")]
    [KnownType("GetKnownTypes")]
    public class OutSideBlobInfoDto
    {
        /// <summary>
        /// The serializer calls this through the KnownType attribute on the class, so it must stay
        /// static and parameterless and return types. AveKnownTypeContext builds the list for this
        /// class.
        /// </summary>
        public static IEnumerable<Type> GetKnownTypes()
        {
            return AveKnownTypeContext.GetKnonwTypes(typeof(OutSideBlobInfoDto));
        }

        [DataMember(EmitDefaultValue = false)]
        public ConnectorInfo internalConnector;

        [DataMember(EmitDefaultValue = false)]
        public ExtenderItem internalExtender;

        [DataMember(EmitDefaultValue = false)]
        public string shareName;

        [DataMember(EmitDefaultValue = false)]
        public string snapshotName;

        [DataMember(EmitDefaultValue = false)]
        public string snapShotRootPath;

        /// <summary>
        /// Because EmitDefaultValue is off, a Guid.Empty id or a zero Size is left out of the
        /// output and is read back as that same default.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public Guid FolderId;

        [DataMember(EmitDefaultValue = false)]
        public Guid ParentId;

        [DataMember(EmitDefaultValue = false)]
        public string VolumeName;

        [DataMember(EmitDefaultValue = false)]
        public long Size;
    }
}
