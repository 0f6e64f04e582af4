using System;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object.Action
{
    /// <summary>
    /// There is no Namespace, so the default data contract namespace applies. Normal is zero, so an
    /// unset value means a normal delete.
    /// </summary>
    [DataContract]
    public enum DeleteType
    {
        /// <summary>
        /// Normal delete data.
        /// </summary>
        [EnumMember]
        Normal,

        /// <summary>
        /// For plan delete backup data.
        /// </summary>
        [EnumMember]
        BackupData,

        /// <summary>
        /// For plan delete temp database(removed in version security).
        /// </summary>
        [EnumMember]
        TempDB
    }
}
