/*
 * Declares DiskSpacePhysicalDeviceDefinition as a public class without members.
 */
namespace RalmeNo.Adonis.ReportCenter.Object
{
    public class DiskSpacePhysicalDeviceDefinition
    {
    }
}
