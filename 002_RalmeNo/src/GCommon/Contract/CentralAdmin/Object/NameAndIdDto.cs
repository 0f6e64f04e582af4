/*
 * Declares NameAndIdDto as a public class with no members.
 */
namespace RalmeNo.GCommon.Contract.CentralAdmin.Object
{
    public class NameAndIdDto
    {
    }
}
