/*
 * PRTreeBlobDataNodeDto adds the backed-up external BLOB records to a restore tree data node.
 * PRBlobOOPInfo turns such a node into an out-of-place mapping from source physical devices to
 * destination ones. The mapping lives in three parallel lists, where position i of the ids, names
 * and destinations describes one source device. The constructor fills ids and names from the
 * records with null destinations, and the indexer setter later assigns destinations by source id.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Linq;
using RalmeNo.Adonis.PlatformRecovery.Tree.DTO;
using RalmeNo.Adonis.PlatformRecovery.Interface;
using RalmeNo.GCommon.Contract.Storage.Entity;

namespace RalmeNo.Adonis.PlatformRecovery.Restore.DTO
{
    /// <summary>
    /// IsReference = true makes the serializer write each instance once and refer back to it, so
    /// shared or cyclic tree nodes keep their identity.
    /// </summary>
    [DataContract(IsReference = true, Namespace = "http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.Tree.Object")]
    public class PRTreeBlobDataNodeDto : PRTreeDataNodeDto
    {
        [DataMember(EmitDefaultValue = false)]
        public List<OutSideBlobInfoDto> BackupedBlobRecords { get; set; }
    }

    [DataContract(Namespace = "http://www.ralmeno.com/PlatformRecovery")]
    public class PRBlobOOPInfo : PRTreeBlobDataNodeDto
    {
        [DataMember(EmitDefaultValue = false)]
        public string ContentDatabaseFullPath;
        [DataMember(EmitDefaultValue = false)]
        public List<string> SourcePhysicalDeviceIds;
        [DataMember(EmitDefaultValue = false)]
        public List<string> SourcePhysicalDeviceNames;
        [DataMember(EmitDefaultValue = false)]
        public List<PhysicalDeviceDto> DestinationPhysicalDeviceDtos;
        [DataMember(EmitDefaultValue = false)]
        public RalmeNo.GCommon.Contract.Tree.Object.PRNodeTypeId Type;

        /// <summary>
        /// Number of mapped source devices, read from the id list; a null list counts as 0.
        /// </summary>
        public int Count
        {
            get
            {
                if (SourcePhysicalDeviceIds != null)
                {
                    return SourcePhysicalDeviceIds.Count;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Finds the source id ignoring case and returns the destination at the same position,
        /// which stays null until assigned; an unknown id throws.
        /// </summary>
        public PhysicalDeviceDto this[string sourceDeviceId]
        {
            get
            {
                int index = SourcePhysicalDeviceIds.FindIndex(id => id.Equals(sourceDeviceId, System.StringComparison.OrdinalIgnoreCase));

                if (index != -1)
                {
                    return DestinationPhysicalDeviceDtos[index];
                }
                else
                {
                    throw new System.Exception(string.Format("Not found specified physical device \"{0}\".", sourceDeviceId));
                }
            }
            // An unknown id is appended with a null destination first so the lists stay aligned,
            // then the value is stored: with ids ["A"], this["b"] = d adds "b" at position 1,
            // while this["a"] = d replaces position 0.
            set
            {
                int index = 0;
                for (; index < SourcePhysicalDeviceIds.Count; index++)
                {
                    if (SourcePhysicalDeviceIds[index].Equals(sourceDeviceId, System.StringComparison.OrdinalIgnoreCase))
                    {
                        break;
                    }
                }

                if (index == SourcePhysicalDeviceIds.Count)
                {
                    SourcePhysicalDeviceIds.Add(sourceDeviceId);
                    DestinationPhysicalDeviceDtos.Add(null);
                }

                DestinationPhysicalDeviceDtos[index] = value;
            }
        }

        public PRBlobOOPInfo()
        {
            SourcePhysicalDeviceIds = new List<string>();
            SourcePhysicalDeviceNames = new List<string>();
            DestinationPhysicalDeviceDtos = new List<PhysicalDeviceDto>();
        }

        /// <summary>
        /// Within one record a connector takes precedence over an extender, and each device id is
        /// added only once. Type is set per record, so it ends up matching the last record that had
        /// a connector or extender.
        /// </summary>
        public PRBlobOOPInfo(string contentDatabaseFullPath, PRTreeBlobDataNodeDto blobDataNode)
        {
            ContentDatabaseFullPath = contentDatabaseFullPath;
            
            SourcePhysicalDeviceIds = new List<string>();
            SourcePhysicalDeviceNames = new List<string>();
            DestinationPhysicalDeviceDtos = new List<PhysicalDeviceDto>();
            foreach (OutSideBlobInfoDto item in blobDataNode.BackupedBlobRecords)
            {
                if (item.internalConnector != null)
                {
                    Type = GCommon.Contract.Tree.Object.PRNodeTypeId.ConnectorBlob;
                    if (!(SourcePhysicalDeviceIds.Contains(item.internalConnector.PhysicalDeviceDto.Id)))
                    {
                        SourcePhysicalDeviceIds.Add(item.internalConnector.PhysicalDeviceDto.Id);
                        SourcePhysicalDeviceNames.Add(item.internalConnector.PhysicalDeviceDto.Name);
                        // The null placeholder keeps the destination list the same length as the
                        // id list until the indexer setter fills it.
                        DestinationPhysicalDeviceDtos.Add(null);
                    }
                }
                else if (item.internalExtender != null)
                {
                    Type = GCommon.Contract.Tree.Object.PRNodeTypeId.ExtenderBlob;
                    if (!(SourcePhysicalDeviceIds.Contains(item.internalExtender.PhysicalDeviceDto.Id)))
                    {
                        SourcePhysicalDeviceIds.Add(item.internalExtender.PhysicalDeviceDto.Id);
                        SourcePhysicalDeviceNames.Add(item.internalExtender.PhysicalDeviceDto.Name);
                        DestinationPhysicalDeviceDtos.Add(null);
                    }
                }
            }
        }
    }
}
