using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.Common.DTO
{
    /// <summary>
    /// This equals the default namespace a type in
    /// RalmeNo.GCommon.Contract.PlatformRecovery.Object would get, so both share one wire
    /// contract.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/RalmeNo.GCommon.Contract.PlatformRecovery.Object")]
    public class SaveDataPathInfo
    {
        /// <summary>
        /// 路径类型
        /// </summary>
        [DataMember]
        public PathType PathType { get; set; }

        /// <summary>
        /// 文件路径
        /// </summary>
        [DataMember]
        public string FilePath { get; set; }

        /// <summary>
        /// 验证用户名
        /// </summary>
        [DataMember]
        public string Username { get; set; }

        /// <summary>
        /// 验证密码
        /// </summary>
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// AccountProfileGUID
        /// </summary>
        [DataMember]
        public string AccountProfileId { get; set; }
    }
}
