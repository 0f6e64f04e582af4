/*
 * Models a serializable tree of storage nodes for provisioning recovery targets, plus static
 * helpers that search and prepare that tree. Every node derives from PRStorageTreeNodeDto, which
 * holds the children, a Parent back-link and a backslash-joined FullPath; the BLOB, CIFS, LUN,
 * server and storage-system subclasses add their own source and destination fields. Sizes flow
 * bottom-up: a non-leaf node sums DestinationSize over its children, while CIFS and LUN leaves
 * compute their own size and add the reserve percentage of the nearest Volume ancestor. Parent
 * links, which XmlSerializer skips, are rebuilt by InitStorageNode walking down from the root, and
 * the ancestor lookups behind display names and sizes depend on them.
 * PRStorageVolumeDestinationInfo is a standalone record whose equality rests on its key and
 * destination fields.
 */
using RalmeNo.GCommon.Contract;
using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.Job.Object;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.NetApp.DTO
{
    /// <summary>
    /// Source device IDs and their destinations are paired by list position, not by dictionary key,
    /// so every insertion must append to the ID list and the matching destination list in step.
    /// </summary>
    [DataContract(Namespace = "http://www.platformrecovery.example/PlatformRecovery")]
    public class PRStorageBLOBDto : PRStorageTreeNodeDto
    {
        /// <summary>
        /// Paired by index with SourcePhysicalDeviceIds and written only by the obsolete indexer;
        /// SetDestinationPhysicalDevice does not touch it.
        /// </summary>
        [Obsolete("Need Deleted After, use DestinationPhysicalDevice instead")]
        [DataMember(EmitDefaultValue = false)]//兼容0850P关于目标设备信息的结构
        public List<string> DestinationPhysicalDeviceNames;

        [DataMember(EmitDefaultValue = false)]
        public List<string> PRStorageNodeList { get; set; }

        /// <summary>
        /// Matched by FindBLOBNodeByContentDBFullPath with case-sensitive string equality.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string ContentDatabaseFullPath { get; set; }

        /// <summary>
        /// 解决5+1模式下相同目标应映射到不同源设备ID问题。因此不能使用一个字典来做目标设备与源设备映射。
        /// 因此目前支持值相同的情况下，通过IndexOf获得相同设备顺序数，从而进行映射。
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<string> SourcePhysicalDeviceIds { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Dictionary<string, string> SourcePhysicalDeviceList { get; set; }//20130925 10:30 新版中，源设备信息为自动获取，Key:deviceID, Value:deviceName.

        /// <summary>
        /// GetNodeByPRNodePath in BLOB mode finds this node by looking up its key argument among
        /// these keys, using the dictionary's default, case-sensitive comparer.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public Dictionary<string, string> SourcePDStorageNodePath { get; set; }//Key:SourceDeviceID, Value:StorageNodePath

        /// <summary>
        /// Parallel to SourcePhysicalDeviceIds: slot i is the destination for source ID i, written
        /// by SetDestinationPhysicalDevice and read by GetDestinationPhysicalDevice; a slot holds
        /// null if the caller stored null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<PRStorageSimplyDeviceDto> DestinationPhysicalDeviceList { get; set; }

        /// <summary>
        /// Number of source device IDs, duplicates included; 0 when the list is null, for example
        /// when it was absent from deserialized data and no constructor ran to create it.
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
        /// 获得或设置目标DeviceName
        /// </summary>
        /// <param name="sourceDeviceId"></param>
        /// <returns></returns>
        [Obsolete("Need Deleted After, use GetDestinationPhysicalDevice, SetDestinationPhysicalDevice instead")]//兼容0850P关于目标设备信息的结构
        public string this[string sourceDeviceId]
        {
            // List.IndexOf uses ordinal, case-sensitive string equality, so the case must match
            // exactly: with IDs ["a","B"], this["B"] returns slot 1 but this["b"] throws.
            get
            {
                //当设置的相同Source字符串存在时，不会抛出异常。总是能获得第一个目标对应的DestinationPhysicalDeviceName.
                int idx = this.SourcePhysicalDeviceIds.IndexOf(sourceDeviceId);
                if (idx != -1)
                {
                    return DestinationPhysicalDeviceNames[idx];
                }
                throw new Exception(string.Format("Not found specified physical device \"{0}\".", sourceDeviceId));
            }
            // Scans for the first ID equal ignoring case; when none matches, the loop ends with
            // idx equal to Count.
            set
            {
                int idx = 0;
                for (; idx < SourcePhysicalDeviceIds.Count; idx++)
                {
                    if (this.SourcePhysicalDeviceIds[idx].Equals(sourceDeviceId, StringComparison.OrdinalIgnoreCase))
                    {
                        break;
                    }
                }
                // No match: the ID and a null placeholder are appended to both lists together so
                // index idx exists in each, then the shared assignment fills it. Example: IDs
                // ["a","B"], this["c"] = "d" gives idx 2, both lists grow to three entries and
                // slot 2 becomes "d"; this["b"] = "e" instead overwrites slot 1.
                if (idx == SourcePhysicalDeviceIds.Count)
                {
                    this.SourcePhysicalDeviceIds.Add(sourceDeviceId);
                    this.DestinationPhysicalDeviceNames.Add(null);
                }
                this.DestinationPhysicalDeviceNames[idx] = value;
            }
        }

        /// <summary>
        /// Creates each of this class's collections empty so the lookup and setter members can
        /// index and add without null checks; the node type is fixed to BLOB, which the tree
        /// searches test before casting.
        /// </summary>
        public PRStorageBLOBDto(string name)
            : base(name, PRStorageNodeTypeId.BLOB)
        {
            PRStorageNodeList = new List<string>();
            SourcePhysicalDeviceIds = new List<string>();
            SourcePhysicalDeviceList = new Dictionary<string, string>();
            SourcePDStorageNodePath = new Dictionary<string, string>();
            DestinationPhysicalDeviceNames = new List<string>();
            DestinationPhysicalDeviceList = new List<PRStorageSimplyDeviceDto>();
        }

        /// <summary>
        /// Returns the destination slot at the same position as the first source ID that matches
        /// ignoring case, as the setter does. Because the lists run in parallel and one destination may map to
        /// several source IDs, a later duplicate ID is never reached here. Throws when the ID is
        /// absent.
        /// </summary>
        public PRStorageSimplyDeviceDto GetDestinationPhysicalDevice(string sourceDeviceId)
        {
            //当设置的相同Source字符串存在时，不会抛出异常。总是能获得第一个目标对应的DestinationPhysicalDeviceName.
            int idx = this.SourcePhysicalDeviceIds.FindIndex(id => id.Equals(sourceDeviceId, StringComparison.OrdinalIgnoreCase));
            if (idx != -1)
            {
                return DestinationPhysicalDeviceList[idx];
            }
            throw new Exception(string.Format("Not found specified physical device \"{0}\".", sourceDeviceId));
        }

        /// <summary>
        /// Same first-match, case-insensitive scan as the indexer setter, but the slot lives in
        /// DestinationPhysicalDeviceList; an existing matching ID keeps its position and only its
        /// device is replaced, so a duplicate ID added later is never updated here.
        /// </summary>
        public void SetDestinationPhysicalDevice(string sourceDeviceId, PRStorageSimplyDeviceDto device)
        {
            int idx = 0;
            for (; idx < SourcePhysicalDeviceIds.Count; idx++)
            {
                if (this.SourcePhysicalDeviceIds[idx].Equals(sourceDeviceId, StringComparison.OrdinalIgnoreCase))
                {
                    break;
                }
            }
            // Appending null first makes DestinationPhysicalDeviceList[idx] valid for the
            // assignment below; this relies on the device list having as many entries as the ID
            // list before the call.
            if (idx == SourcePhysicalDeviceIds.Count)
            {
                this.SourcePhysicalDeviceIds.Add(sourceDeviceId);
                this.DestinationPhysicalDeviceList.Add(null);
            }
            this.DestinationPhysicalDeviceList[idx] = device;
        }
    }

    /// <summary>
    /// A CIFS share leaf, with source and destination UNC paths and the sizes used to work out how
    /// much space it needs at the destination.
    /// </summary>
    [DataContract(Namespace = "http://www.platformrecovery.example/PlatformRecovery")]
    public class PRStorageCIFSDto : PRStorageTreeNodeDto
    {
        /// <summary>
        /// Product-level paths; the GetNodeByPRNodePath overloads treat this node as a match when
        /// the list contains the searched path exactly, since List.Contains compares
        /// case-sensitively.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<string> PRTreeNodeList { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Path { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string DestinationContainer { get; set; }

        /// <summary>
        /// Used by DestinationSize only when UsedSize is exactly zero.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public double DataSize { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public double UsedSize { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string SourceUNCPath { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string DestinationUNCPath { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsSnapInfoPath { get; set; }

        /// <summary>
        /// Walks up from the parent to the nearest Filer ancestor and shows it with the share name,
        /// so filer F1 and share S1 give "F1 (S1)"; with no parent or no Filer above, only the
        /// share name is shown.
        /// </summary>
        public override string SourceDisplayName
        {
            get
            {
                if (this.Parent != null)
                {
                    PRStorageTreeNodeDto parent = PRStorageTreeUtility.FindParentNodeByTypeId(this.Parent, PRStorageNodeTypeId.Filer);
                    if (parent != null)
                    {
                        return string.Format("{0} ({1})", parent.Name, this.Name);
                    }
                }
                return this.Name;
            }
        }
        /// <summary>
        /// Starts from UsedSize, falls back to DataSize when UsedSize is exactly 0, then adds the
        /// nearest Volume ancestor's reserve only when that volume uses a customized percentage.
        /// Example: UsedSize 0, DataSize 50, reserve 20 gives 50 + 50 * 20 / 100 = 60. The
        /// inherited Size is not used here.
        /// </summary>
        public override double DestinationSize
        {
            get
            {
                double size = this.UsedSize;
                if (size.Equals(0))
                {
                    size = this.DataSize;
                }
                if (Parent != null)
                {
                    PRStorageTreeNodeDto volume = PRStorageTreeUtility.FindParentNodeByTypeId(this.Parent, PRStorageNodeTypeId.Volume);
                    if (volume != null && (volume as PRStorageVolumeDto).ReservedSpaceType == PRStorageReservedSpaceType.CustomizedPercentage)
                    {
                        return (double)(size + size * (volume as PRStorageVolumeDto).ReservedSpacePercentage / 100);
                    }
                }
                return size;
            }
        }

        /// <summary>
        /// Only PRTreeNodeList is created; the other members start null, false or zero.
        /// </summary>
        public PRStorageCIFSDto(string name)
            : base(name, PRStorageNodeTypeId.CIFS)
        {
            this.PRTreeNodeList = new List<string>();
        }
    }

    /// <summary>
    /// A LUN leaf; unlike the CIFS node, its DestinationSize starts from the inherited Size rather
    /// than UsedSize or DataSize.
    /// </summary>
    [DataContract(Namespace = "http://www.platformrecovery.example/PlatformRecovery")]
    public class PRStorageLUNDto : PRStorageTreeNodeDto
    {
        /// <summary>
        /// Searched by the GetNodeByPRNodePath overloads the same way as the CIFS node's list, with
        /// exact, case-sensitive matching.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<string> PRTreeNodeList { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Server { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string MountPoints { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Path { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Protocol { get; set; }


        [DataMember(EmitDefaultValue = false)]
        public string DestinationContainer { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string DestinationServer { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string DestinationMountPoints { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public double DataSize { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public double UsedSize { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsSnapInfoPath { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string DestinationProtocol { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string DiskType { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool Shared { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string DestinationPath { get; set; }

        /// <summary>
        /// Shows server and mount points, so Server "S" and MountPoints "M" give "S (M)"; a null
        /// part formats as an empty string.
        /// </summary>
        public override string SourceDisplayName
        {
            get
            {
                return string.Format("{0} ({1})", Server, MountPoints);
            }
        }
        /// <summary>
        /// Adds the nearest Volume ancestor's customized reserve to Size. Example: Size 100 and 15
        /// percent give 100 + 100 * 15 / 100 = 115; without a parent, a Volume ancestor or a
        /// customized reserve, Size is returned unchanged.
        /// </summary>
        public override double DestinationSize
        {
            get
            {
                if (Parent != null)
                {
                    PRStorageTreeNodeDto volume = PRStorageTreeUtility.FindParentNodeByTypeId(this.Parent, PRStorageNodeTypeId.Volume);
                    if (volume != null && (volume as PRStorageVolumeDto).ReservedSpaceType == PRStorageReservedSpaceType.CustomizedPercentage)
                    {
                        return (double)(this.Size + this.Size * (volume as PRStorageVolumeDto).ReservedSpacePercentage / 100);
                    }
                }
                return this.Size;
            }
        }

        public PRStorageLUNDto(string name)
            : base(name, PRStorageNodeTypeId.LUN)
        {
            this.PRTreeNodeList = new List<string>();
        }
    }

    [DataContract(Namespace = "http://www.platformrecovery.example/PlatformRecovery")]
    public class PRStorageServerDto : PRStorageTreeNodeDto
    {
        [DataMember(EmitDefaultValue = false)]
        public List<string> PRStorageNodeList { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string DestinationServer { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string DestinationSQLInstance { get; set; }

        /// <summary>
        /// Unlike the other subclasses the node type is supplied by the caller, and
        /// FindServerNodeByName only returns entries whose type is Server.
        /// </summary>
        public PRStorageServerDto(string name, PRStorageNodeTypeId type)
            : base(name, type)
        {
            this.PRStorageNodeList = new List<string>();
        }
    }

    /// <summary>
    /// A plain destination device record held in PRStorageBLOBDto's DestinationPhysicalDeviceList;
    /// it is not a tree node and has no parent or ID.
    /// </summary>
    [DataContract(Namespace = "http://www.platformrecovery.example/PlatformRecovery")]
    public class PRStorageSimplyDeviceDto
    {
        /// <summary>
        /// 目标设备名称
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string DestinationDeviceName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string UserName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Password { get; set; }
    }

    /// <summary>
    /// A Filer node; FindFilerNodeByName matches it by Name or by any entry in AliasName, and CIFS
    /// display names use its Name.
    /// </summary>
    [DataContract(Namespace = "http://www.platformrecovery.example/PlatformRecovery")]
    public class PRStorageSystemDto : PRStorageTreeNodeDto
    {
        [DataMember(EmitDefaultValue = false)]
        public bool Mode7 { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool ModeC { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string UserName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Password { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string SystemProfileID { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ParentStorageSystem { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ONTAPVersion { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ONTAPFullVersion { get; set; }

        /// <summary>
        /// Matched with List.Contains, so unlike Name the comparison is case-sensitive.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<string> AliasName { get; set; }

        /// <summary>
        /// Seeds AliasName with the node's own name, so the alias lookup still succeeds for that
        /// exact name even if Name is changed later.
        /// </summary>
        public PRStorageSystemDto(string name)
            : base(name, PRStorageNodeTypeId.Filer)
        {
            this.AliasName = new List<string>();
            this.AliasName.Add(name);
        }
    }

    /// <summary>
    /// Base of every node type. IsReference makes the DataContractSerializer write each object once
    /// and refer back to it, which lets Parent back-links and Children lists form cycles without
    /// endless output. With EmitDefaultValue false on every member, nulls, false flags and zero
    /// sizes are left out of the output.
    /// </summary>
    [DataContract(Namespace = "http://www.platformrecovery.example/PlatformRecovery", IsReference = true)]
    [KnownType("GetKnownTypes")]
    public class PRStorageTreeNodeDto : IContentDto
    {
        /// <summary>
        /// The serializer calls this through the KnownType attribute to learn which derived node
        /// types it may meet; the list itself comes from AveKnownTypeContext for this declaring
        /// type.
        /// </summary>
        public static IEnumerable<Type> GetKnownTypes()
        {
            return AveKnownTypeContext.GetKnonwTypes(MethodInfo.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// A constant, so it is not part of the data contract.
        /// </summary>
        public const string BACKUP_STORAGE_FILENAME = "StorageInformation.xml";

        /// <summary>
        /// 数据的版本，用于当DataContract发生改变的时候，数据的兼容
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string Data_Version { get; set; }

        /// <summary>
        /// Set to a fresh GUID string by the constructor; FindStorageNodeByID compares it ignoring
        /// case.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string ID { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string DestinationName { get; set; }

        /// <summary>
        /// Backslash-joined path from the root, filled in by the Parent setter when empty; used by
        /// the full-path searches and by the CIFS branch of GetNodeByPRNodePath.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string FullPath { get; set; }

        /// <summary>
        /// 父节点
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        [System.Xml.Serialization.XmlIgnore]
        public PRStorageTreeNodeDto Parent
        {
            get
            {
                return parent;
            }
            // Stores the link first, then builds FullPath only when none exists yet, so a path
            // already set or restored from data survives re-parenting. Example: parent FullPath
            // "R\F" and Name "V" give "R\F\V"; with a null parent FullPath is just Name. Name must
            // be set before Parent for the path to include it.
            set
            {
                parent = value;
                if (string.IsNullOrEmpty(this.FullPath))
                {
                    if (parent != null)
                    {
                        this.FullPath = string.Format("{0}\\{1}", parent.FullPath, this.Name);
                    }
                    else
                    {
                        this.FullPath = this.Name;
                    }
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        private PRStorageTreeNodeDto parent;//隐式的属性声明，需[Xml.Serialization.XmlIgnore]

        /// <summary>
        /// The searches recurse through this list, and a non-leaf node's DestinationSize sums over
        /// it.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<PRStorageTreeNodeDto> Children { get; set; }

        /// <summary>
        /// The searches test this value, not the runtime class, before casting to a subclass.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public PRStorageNodeTypeId TypeID { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public double Size { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsProvisionSelected { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsProvisionSucceeded { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PropertyItem ValidationResult { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public List<PRStorageNodeDataType> DataTypes { get; set; }

        /// <summary>
        /// Subclasses replace these display names; the base shows Name and DestinationName as they
        /// are.
        /// </summary>
        public virtual string SourceDisplayName { get { return Name; } }
        public virtual string DestinationDisplayName { get { return DestinationName; } }
        /// <summary>
        /// Recursive sum of the children's DestinationSize; a node with no children returns 0, and
        /// CIFS and LUN leaves override this. Example: a node with two children needing 60 and 115
        /// returns 175.
        /// </summary>
        public virtual double DestinationSize
        {
            get
            {
                double size = 0;
                foreach (PRStorageTreeNodeDto child in this.Children)
                {
                    size += child.DestinationSize;
                }
                return size;
            }
        }

        /// <summary>
        /// Each new node gets a unique GUID ID and empty Children and DataTypes lists.
        /// DataContractSerializer does not run constructors, so deserialized nodes keep whatever ID
        /// and lists the data carried.
        /// </summary>
        public PRStorageTreeNodeDto(PRStorageNodeTypeId type = PRStorageNodeTypeId.None)
        {
            this.ID = Guid.NewGuid().ToString();
            this.Children = new List<PRStorageTreeNodeDto>();
            this.TypeID = type;
            //暂时赋予空值，不添加任何类型，供Capacity平衡时使用
            this.DataTypes = new List<PRStorageNodeDataType>();
        }

        /// <summary>
        /// Runs the type-only constructor first, then sets Name; FullPath stays empty until Parent
        /// is assigned.
        /// </summary>
        public PRStorageTreeNodeDto(string name, PRStorageNodeTypeId type)
            : this(type)
        {
            this.Name = name;
        }
    }

    /// <summary>
    /// Downward searches here are depth-first in Children order and return the first hit; they
    /// differ in the key compared, in case handling and in which node types they look inside.
    /// </summary>
    public class PRStorageTreeUtility
    {
        /// <summary>
        /// 根据FullPath查找存储节点
        /// </summary>
        /// <param name="rootNode"></param>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        public static PRStorageTreeNodeDto FindStorageNodeByFullPath(PRStorageTreeNodeDto rootNode, string fullPath)
        {
            if (rootNode == null || string.IsNullOrEmpty(fullPath))
            {
                return null;
            }
            // Compared ignoring case; the current node is checked before its children, so an
            // ancestor wins over a descendant with the same path.
            if (fullPath.Equals(rootNode.FullPath, StringComparison.OrdinalIgnoreCase))
            {
                return rootNode;
            }
            // Children is read without a null check, so every visited node must carry a list, as
            // the constructors provide.
            foreach (PRStorageTreeNodeDto child in rootNode.Children)
            {
                PRStorageTreeNodeDto result = FindStorageNodeByFullPath(child, fullPath);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// 根据ID查找存储节点
        /// </summary>
        /// <param name="rootNode"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static PRStorageTreeNodeDto FindStorageNodeByID(PRStorageTreeNodeDto rootNode, string ID)
        {
            if (rootNode == null || string.IsNullOrEmpty(ID))
            {
                return null;
            }
            // Same preorder walk as the full-path search, keyed by ID ignoring case; the first
            // node with that ID is returned.
            if (ID.Equals(rootNode.ID, StringComparison.OrdinalIgnoreCase))
            {
                return rootNode;
            }
            foreach (PRStorageTreeNodeDto child in rootNode.Children)
            {
                PRStorageTreeNodeDto result = FindStorageNodeByID(child, ID);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// 根据名称和类型查找存储节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        public static PRStorageTreeNodeDto FindStorageNodeByNameAndType(PRStorageTreeNodeDto node, string name, PRStorageNodeTypeId type)
        {
            if (string.IsNullOrEmpty(name) || node == null)
            {
                return null;
            }
            // Both conditions must hold; a node with the right name but another type is passed
            // over and its children are still searched.
            if (name.Equals(node.Name, StringComparison.OrdinalIgnoreCase) && node.TypeID == type)
            {
                return node;
            }
            foreach (PRStorageTreeNodeDto child in node.Children)
            {
                PRStorageTreeNodeDto resultNode = FindStorageNodeByNameAndType(child, name, type);
                if (resultNode != null)
                {
                    return resultNode;
                }
            }
            return null;
        }

        //查找某种类型的节点列表
        public static void FindStorageNodeListByTypeId(PRStorageTreeNodeDto rootNode, PRStorageNodeTypeId typeId, ref List<PRStorageTreeNodeDto> nodeList)
        {
            // The caller owns the list: matches are appended in preorder and it is never cleared,
            // so reusing a list across calls accumulates results, duplicates included. A null list
            // means nothing is collected.
            if (rootNode == null || nodeList == null)
            {
                return;
            }
            if (rootNode.TypeID == typeId)
            {
                nodeList.Add(rootNode);
            }
            foreach (PRStorageTreeNodeDto child in rootNode.Children)
            {
                FindStorageNodeListByTypeId(child, typeId, ref nodeList);
            }
        }

        /// <summary>
        /// 根据名称查找Filer节点
        /// </summary>
        /// <param name="rootNode"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static PRStorageSystemDto FindFilerNodeByName(PRStorageTreeNodeDto rootNode, string name)
        {
            if (string.IsNullOrEmpty(name) || rootNode == null || rootNode.TypeID != PRStorageNodeTypeId.Root)
            {
                return null;
            }
            // Scans only the direct children of the root's first child, so filers are found only
            // two levels below the root, and Children[0] must exist.
            foreach (PRStorageTreeNodeDto node in rootNode.Children[0].Children)
            {
                if (node.TypeID == PRStorageNodeTypeId.Filer)
                {
                    // Name compares ignoring case, aliases case-sensitively; the cast assumes
                    // every Filer-typed node here is a PRStorageSystemDto.
                    if (name.Equals(node.Name, StringComparison.OrdinalIgnoreCase) || (node as PRStorageSystemDto).AliasName.Contains(name))
                    {
                        return node as PRStorageSystemDto;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 根据名称查找SQL Server节点
        /// </summary>
        /// <param name="rootNode"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static PRStorageServerDto FindServerNodeByName(PRStorageTreeNodeDto rootNode, string name)
        {
            if (string.IsNullOrEmpty(name) || rootNode == null || rootNode.TypeID != PRStorageNodeTypeId.Root)
            {
                return null;
            }
            // Servers are read from the root's second child, one level down, so the root needs at
            // least two children.
            foreach (PRStorageTreeNodeDto node in rootNode.Children[1].Children)
            {
                if (name.Equals(node.Name, StringComparison.OrdinalIgnoreCase) && node.TypeID == PRStorageNodeTypeId.Server)
                {
                    return node as PRStorageServerDto;
                }
            }
            return null;
        }

        /// <summary>
        /// 根据名称查找Volume节点
        /// </summary>
        /// <param name="filerNode"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static PRStorageVolumeDto FindVolumeNodeByName(PRStorageTreeNodeDto filerNode, string name)
        {
            if (string.IsNullOrEmpty(name) || filerNode == null || filerNode.TypeID != PRStorageNodeTypeId.Filer)
            {
                return null;
            }
            // Looks only at the filer's direct children, not deeper.
            foreach (PRStorageTreeNodeDto node in filerNode.Children)
            {
                if (name.Equals(node.Name, StringComparison.OrdinalIgnoreCase) && node.TypeID == PRStorageNodeTypeId.Volume)
                {
                    return node as PRStorageVolumeDto;
                }
            }
            return null;
        }

        /// <summary>
        /// 根据类型，向上（到源头）查找存储节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public static PRStorageTreeNodeDto FindParentNodeByTypeId(PRStorageTreeNodeDto node, PRStorageNodeTypeId typeId)
        {
            if (node == null)
            {
                return null;
            }
            // The start node itself counts, so passing a Volume returns it; otherwise the Parent
            // chain is followed until a match or a null Parent. Callers such as DestinationSize
            // pass this.Parent to skip the node itself.
            if (node.TypeID == typeId)
            {
                return node;
            }
            return FindParentNodeByTypeId(node.Parent, typeId);
        }

        /// <summary>
        /// 根据内容数据库文件的详细路径查找第一个匹配的BLOB存储节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="contentDBFullPath"></param>
        /// <returns></returns>
        public static PRStorageBLOBDto FindBLOBNodeByContentDBFullPath(PRStorageTreeNodeDto node, string contentDBFullPath)
        {
            if (node == null || string.IsNullOrEmpty(contentDBFullPath))
            {
                return null;
            }
            // Recursion descends only through Root and Root_BLOB nodes; a BLOB node is compared
            // but never searched below, and any other type ends the branch, so BLOB nodes under
            // other node types are not found. The path comparison is case-sensitive.
            if (node.TypeID == PRStorageNodeTypeId.BLOB)
            {
                PRStorageBLOBDto blobNode = node as PRStorageBLOBDto;
                if (contentDBFullPath.Equals(blobNode.ContentDatabaseFullPath))
                {
                    return blobNode;
                }
            }
            else if (node.TypeID == PRStorageNodeTypeId.Root || node.TypeID == PRStorageNodeTypeId.Root_BLOB)
            {
                foreach (PRStorageTreeNodeDto child in node.Children)
                {
                    PRStorageBLOBDto blobNode = FindBLOBNodeByContentDBFullPath(child, contentDBFullPath);
                    if (blobNode != null)
                    {
                        return blobNode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 根据FullPath返回相应的Node.
        /// </summary>
        /// <param name="currentNode"></param>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        public static PRStorageTreeNodeDto GetNodeByFullPath(PRStorageTreeNodeDto currentNode, string fullPath)
        {
            PRStorageTreeNodeDto resultNode = null;

            if (currentNode != null && !string.IsNullOrEmpty(fullPath))
            {
                // Unlike FindStorageNodeByFullPath this compares case-sensitively and tolerates a
                // null Children list; a matching node is returned without looking at its
                // descendants.
                if (string.Equals(fullPath, currentNode.FullPath))
                {
                    resultNode = currentNode;
                }
                else if (currentNode.Children != null)
                {
                    foreach (PRStorageTreeNodeDto child in currentNode.Children)
                    {
                        resultNode = GetNodeByFullPath(child, fullPath);
                        if (resultNode != null)
                        {
                            break;
                        }
                    }
                }
            }
            return resultNode;
        }

        /// <summary>
        /// 用于根据相应PR级禁用目标容器。因此需要传入DestinationPath方便判断。
        /// </summary>
        /// <param name="currentNode"></param>
        /// <param name="key"></param>
        /// <param name="isBLOBNode"></param>
        /// <returns></returns>
        public static PRStorageTreeNodeDto GetNodeByPRNodePath(PRStorageTreeNodeDto currentNode, string key, bool isBLOBNode)
        {
            PRStorageTreeNodeDto resultNode = null;
            if (currentNode != null && !string.IsNullOrEmpty(key))
            {
                // BLOB mode: a BLOB node matches when the key is one of its
                // SourcePDStorageNodePath keys, and BLOB nodes are leaves for this search.
                if (isBLOBNode)
                {
                    if (currentNode.TypeID == PRStorageNodeTypeId.BLOB)
                    {
                        PRStorageBLOBDto targetNode = currentNode as PRStorageBLOBDto;
                        if (targetNode != null)
                        {
                            if (targetNode.SourcePDStorageNodePath.ContainsKey(key))
                                resultNode = currentNode;
                        }
                    }
                    else if (currentNode.Children != null)
                    {
                        foreach (PRStorageTreeNodeDto child in currentNode.Children)
                        {
                            resultNode = GetNodeByPRNodePath(child, key, isBLOBNode);
                            if (resultNode != null)
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Other mode: only CIFS nodes are compared, by exact FullPath; every non-CIFS
                    // node is only searched through its children.
                    if (currentNode.TypeID == PRStorageNodeTypeId.CIFS)
                    {
                        PRStorageCIFSDto cifsNode = currentNode as PRStorageCIFSDto;
                        if (cifsNode != null && cifsNode.FullPath.Equals(key))
                        {
                            resultNode = currentNode;
                        }
                    }
                    else if (currentNode.Children != null)
                    {
                        foreach (PRStorageTreeNodeDto child in currentNode.Children)
                        {
                            resultNode = GetNodeByPRNodePath(child, key, isBLOBNode);
                            if (resultNode != null)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return resultNode;
        }

        //依据产品级（PR级）名字比对。
        public static PRStorageTreeNodeDto GetNodeByPRNodePath(PRStorageTreeNodeDto currentNode, string fullPath)
        {
            PRStorageTreeNodeDto resultNode = null;

            if (currentNode != null && !string.IsNullOrEmpty(fullPath))
            {
                // LUN and CIFS nodes are leaves here: they match when PRTreeNodeList contains the
                // path and are never searched below, while other nodes pass the search on to their
                // children. The first match in Children order is returned.
                if (currentNode.TypeID == PRStorageNodeTypeId.LUN)
                {
                    PRStorageLUNDto LUNNode = currentNode as PRStorageLUNDto;
                    if (LUNNode != null && LUNNode.PRTreeNodeList != null && LUNNode.PRTreeNodeList.Contains(fullPath))
                    {
                        resultNode = currentNode;
                    }
                }
                else if (currentNode.TypeID == PRStorageNodeTypeId.CIFS)
                {
                    PRStorageCIFSDto cifsNode = currentNode as PRStorageCIFSDto;
                    if (cifsNode != null && cifsNode.PRTreeNodeList != null && cifsNode.PRTreeNodeList.Contains(fullPath))
                    {
                        resultNode = currentNode;
                    }
                }
                else if (currentNode.Children != null)
                {
                    foreach (PRStorageTreeNodeDto child in currentNode.Children)
                    {
                        resultNode = GetNodeByPRNodePath(child, fullPath);
                        if (resultNode != null)
                        {
                            break;
                        }
                    }
                }
            }
            return resultNode;
        }

        public static void GetNodeByPRNodePath(PRStorageTreeNodeDto currentNode, string fullPath, ref List<PRStorageTreeNodeDto> results)
        {
            // Because results is passed by ref, a null list is replaced by a new one that the
            // caller receives.
            if (results == null)
            {
                results = new List<PRStorageTreeNodeDto>();
            }
            if (currentNode != null && !string.IsNullOrEmpty(fullPath))
            {
                if (currentNode.TypeID == PRStorageNodeTypeId.LUN)
                {
                    PRStorageLUNDto LUNNode = currentNode as PRStorageLUNDto;
                    // A match already in results is not added again; a LUN or CIFS node that is
                    // skipped this way or does not match ends its branch without visiting its
                    // children.
                    if (LUNNode != null && LUNNode.PRTreeNodeList != null && LUNNode.PRTreeNodeList.Contains(fullPath) && !results.Contains(currentNode))
                    {
                        results.Add(currentNode);
                        return;
                    }
                }
                else if (currentNode.TypeID == PRStorageNodeTypeId.CIFS)
                {
                    PRStorageCIFSDto cifsNode = currentNode as PRStorageCIFSDto;
                    if (cifsNode != null && cifsNode.PRTreeNodeList != null && cifsNode.PRTreeNodeList.Contains(fullPath) && !results.Contains(currentNode))
                    {
                        results.Add(currentNode);
                        return;
                    }
                }
                else if (currentNode.Children != null)
                {
                    // Unlike the single-result overload, every child is visited, so all matches in
                    // the subtree are collected.
                    foreach (PRStorageTreeNodeDto child in currentNode.Children)
                    {
                        GetNodeByPRNodePath(child, fullPath, ref results);
                    }
                }
            }
        }

        /// <summary>
        /// Call on the root after loading a tree: it marks every node's ValidationResult as NoTest
        /// and sets each child's Parent before recursing, so the parent's FullPath is settled first
        /// and an empty child FullPath is built from it. Null children are skipped, and the root's
        /// own Parent is left as it is.
        /// </summary>
        public static void InitStorageNode(PRStorageTreeNodeDto node)
        {
            if (node != null)
            {
                node.ValidationResult = new PropertyItem() { Key = PRProvisionValidationResultType.NoTest.ToString() };
                if (node.Children != null)
                {
                    foreach (PRStorageTreeNodeDto child in node.Children)
                    {
                        if (child != null)
                        {
                            child.Parent = node;
                            InitStorageNode(child);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// SnapVault目标卷信息
    /// </summary> 
    [DataContract(Namespace = "http://www.platformrecovery.example/PlatformRecovery")]
    public class PRStorageVolumeDestinationInfo
    {
        /// <summary>
        /// SnapVault关系
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool IsSnapVault { get; set; }

        /// <summary>
        /// 源filer名
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string SourceStorageSystem { get; set; }

        /// <summary>
        /// 源卷名
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string SourceVolumeName { get; set; }

        /// <summary>
        /// 目标filer名
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string DestinationStorageSystem { get; set; }

        /// <summary>
        /// 目标父filer名
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string DestinationParentStorageSystem { get; set; }

        /// <summary>
        /// 目标卷名
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string DestinationVolumeName { get; set; }

        /// <summary>
        /// 目标Qtree
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string DestinationQTreeName { get; set; }

        /// <summary>
        /// SnapMirror/SnapVault关系的类型
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string RelationshipType { get; set; }

        /// <summary>
        /// 关联的volume的key
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string Key { get; set; }

        /// <summary>
        /// Sets the strings compared by Equals to empty so instances built here compare without
        /// null checks; DestinationParentStorageSystem stays null and is not compared.
        /// </summary>
        public PRStorageVolumeDestinationInfo()
        {
            SourceStorageSystem = string.Empty;
            SourceVolumeName = string.Empty;
            DestinationStorageSystem = string.Empty;
            DestinationVolumeName = string.Empty;
            DestinationQTreeName = string.Empty;
            RelationshipType = string.Empty;
            Key = string.Empty;
        }

        /// <summary>
        /// Equal when Key and the destination system, volume, qtree and relationship type all match
        /// ignoring case; the source fields, IsSnapVault and DestinationParentStorageSystem play no
        /// part. Example: keys "k" and "K" with identical destinations compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            PRStorageVolumeDestinationInfo target = obj as PRStorageVolumeDestinationInfo;
            if (target == null)
            {
                return false;
            }
            if (Key.Equals(target.Key, StringComparison.OrdinalIgnoreCase) &&
                DestinationStorageSystem.Equals(target.DestinationStorageSystem, StringComparison.OrdinalIgnoreCase) &&
                DestinationVolumeName.Equals(target.DestinationVolumeName, StringComparison.OrdinalIgnoreCase) &&
                DestinationQTreeName.Equals(target.DestinationQTreeName, StringComparison.OrdinalIgnoreCase) &&
                RelationshipType.Equals(target.RelationshipType, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hashes only Key ignoring case, which agrees with Equals because equal entries always
        /// have keys equal ignoring case; entries differing only in destination fields share a
        /// hash. A null Key hashes as an empty string.
        /// </summary>
        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Key ?? string.Empty);
        }
    }

}
