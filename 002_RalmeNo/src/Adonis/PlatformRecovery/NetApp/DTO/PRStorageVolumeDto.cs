/*
 * PRStorageVolumeDto is the volume level of a storage provisioning tree. It adds destination
 * filer, vFiler or vserver, aggregate, reserved-space and mirror or vault settings to the tree
 * node base, and overrides how its destination is named and sized. The size can be summed from
 * selected children, so a volume's estimate may depend on the nodes under it.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using System;

namespace RalmeNo.Adonis.PlatformRecovery.NetApp.DTO
{
    [DataContract(Namespace = "http://www.ralmeno.com/PlatformRecovery")]
    public class PRStorageVolumeDto : PRStorageTreeNodeDto
    {
        /// <summary>
        /// Members left at their default (null or 0) are omitted from the serialized form.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string WFAProfileID { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string SystemProfileID { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string DestinationFilerName { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string DestinationVFilerOrVServer { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string DestinationAggregate { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public PRStorageReservedSpaceType ReservedSpaceType { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public int ReservedSpacePercentage { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public List<PRStorageVolumeDestinationInfo> MirrorOrVaultDestinationInfo { get; set; }

        /// <summary>
        /// Prefixes DestinationName with the vFiler or vserver when set, else with the filer, e.g.
        /// "vs1:vol_a"; with neither set, the bare DestinationName is returned.
        /// </summary>
        public override string DestinationDisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(DestinationVFilerOrVServer))
                    return string.Format("{0}:{1}", DestinationVFilerOrVServer, DestinationName);
                else if (!string.IsNullOrEmpty(DestinationFilerName))
                    return string.Format("{0}:{1}", DestinationFilerName, DestinationName);
                return DestinationName;
            }
        }
        /// <summary>
        /// With CustomizedPercentage, or when Size.Equals(0) holds, the result sums each selected
        /// child's DestinationSize plus 104,857,600 (1024 × 1024 × 100); two selected children of
        /// 1,073,741,824 give 2,357,198,848, and unselected children add nothing. Otherwise Size is
        /// returned as is.
        /// </summary>
        public override double DestinationSize
        {
            get
            {
                double destSize = 0;
                if (this.ReservedSpaceType == PRStorageReservedSpaceType.CustomizedPercentage)
                {
                    foreach (var item in Children)
                    {
                        if (!item.IsProvisionSelected)
                            continue;
                        destSize += item.DestinationSize;
                        destSize += 1024.0 * 1024.0 * 100;
                    }
                }
                else if (!Size.Equals(0))
                {
                    destSize = Size;
                }
                else
                {
                    foreach (var item in Children)
                    {
                        if (!item.IsProvisionSelected)
                            continue;
                        destSize += item.DestinationSize;
                        destSize += 1024.0 * 1024.0 * 100;
                    }
                }

                return destSize;
            }
        }

        /// <summary>
        /// True only when DataTypes holds exactly one entry and it is Customized; several types
        /// including Customized give false.
        /// </summary>
        public bool IsCustomizedVolume
        {
            get
            {
                if (DataTypes.Count == 1 &&
                    DataTypes[0] == PRStorageNodeDataType.Customized)
                    return true;
                return false;
            }
        }

        public bool IsDeviceOnlyVolume
        {
            get
            {
                if (DataTypes.Count == 1 &&
                    DataTypes[0] == PRStorageNodeDataType.Device)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Fixes the base node type to Volume and starts with an empty destination-info list;
        /// DataContractSerializer does not run constructors, so after deserialization that list is
        /// null when the member was omitted.
        /// </summary>
        public PRStorageVolumeDto(string name)
            : base(name, PRStorageNodeTypeId.Volume)
        {
            MirrorOrVaultDestinationInfo = new List<PRStorageVolumeDestinationInfo>();
        }
    }
}
