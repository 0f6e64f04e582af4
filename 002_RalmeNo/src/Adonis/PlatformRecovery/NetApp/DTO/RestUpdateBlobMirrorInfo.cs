/*
 * Reports a blob mirror update for one share and location as an overall integer Result plus a list
 * of UpdateMirrorVaultDetail rows. Each row covers one named relationship with its source,
 * destination, snapshot, its own Result and error text.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalmeNo.Adonis.PlatformRecovery.NetApp.DTO
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class UpdateBlobMirrorInfo
    {
        [DataMember]
        public string ShareName { get; set; }

        [DataMember]
        public string Location { get; set; }

        [DataMember]
        public int Result { get; set; }

        [DataMember]
        public List<UpdateMirrorVaultDetail> Detail { get; set; }
    }

    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class UpdateMirrorVaultDetail
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Type { get; set; }

        [DataMember]
        public string Source { get; set; }

        [DataMember]
        public string Destination { get; set; }

        [DataMember]
        public string Snapshot { get; set; }

        [DataMember]
        public int Result { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Declared explicitly because adding the two-argument constructor removes the implicit
        /// parameterless one.
        /// </summary>
        public UpdateMirrorVaultDetail()
        {
        }

        /// <summary>
        /// Sets only Name and Type, so the other members stay null or zero until assigned.
        /// </summary>
        public UpdateMirrorVaultDetail(string name, int type)
        {
            this.Name = name;
            this.Type = type;
        }
    }
}
