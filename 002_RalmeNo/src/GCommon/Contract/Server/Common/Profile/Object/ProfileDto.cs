/*
 * A profile with only a settable Name and no serialization attributes.
 */
namespace RalmeNo.GCommon.Contract.Server.Common.Profile.Object
{
    public class ProfileDto
    {
        public string Name { get; set; }
    }
}
