/*
 * Maps a PlanCategory to a module name. It uses the ModuleName of a PlanModuleAttribute on the
 * enum member when one is found, and otherwise the member's ToString text.
 */
using RalmeNo.GCommon.Contract.Server.Common.Attribute;
using RalmeNo.GCommon.MicroKernel;

namespace RalmeNo.GCommon.Contract.Server.Common
{
    public static class PlanCategoryExtension
    {
        public static string GetModuleName(this PlanCategory planCategory)
        {
            // The default for members without the attribute. For an undefined numeric value,
            // ToString gives the number as text.
            string moduleName = planCategory.ToString();
            var attribute = RalmeNo.GCommon.MicroKernel.EnumExtension.GetAttribute<PlanModuleAttribute>(planCategory);
            if (attribute != null)
            {
                moduleName = attribute.ModuleName;
            }

            return moduleName;
        }
    }
}
