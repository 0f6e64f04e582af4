/*
 * Links a physical storage device id to a logical media device id under an integer Id. The
 * DataContract sets no Namespace, so the default one derived from the CLR namespace is used.
 * DataMember sits on the properties, so the private fields are serialised only through them.
 */
namespace RalmeNo.Adonis.StorageOptimization.Object
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// 媒体关联存储Copy
    /// </summary>
    [DataContract]
    public class DeviceRelationContract
    {
        private int id;
        [DataMember]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string physicalDeviceId;

        /// <summary>
        /// 数据存储的物理Id
        /// </summary>
        [DataMember]
        public string PhysicalDeviceId
        {
            get { return physicalDeviceId; }
            set { physicalDeviceId = value; }
        }

        private string logicalDeviceId;

        /// <summary>
        /// 媒体存储的逻辑Id
        /// </summary>
        [DataMember]
        public string LogicalDeviceId
        {
            get { return logicalDeviceId; }
            set { logicalDeviceId = value; }
        }
    }
}
