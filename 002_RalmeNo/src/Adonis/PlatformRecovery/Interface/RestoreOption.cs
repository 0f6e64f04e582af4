/*
 * Restore choices for the data contract; without a Flags attribute, Replace (3) is a member of its
 * own, not Append plus Overwrite.
 */
namespace RalmeNo.Adonis.PlatformRecovery.Interface
{
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://www.ralmeno.com")]
    public enum RestoreOption
    {
        [EnumMember]
        NotOverwrite = 0,
        [EnumMember]
        Overwrite = 2,
        [EnumMember]
        Append = 1,
        [EnumMember]
        Replace = 3
    }
}
