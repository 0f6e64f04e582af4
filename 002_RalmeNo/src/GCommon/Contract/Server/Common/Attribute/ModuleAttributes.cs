using System;

namespace RalmeNo.GCommon.Contract.Server.Common.Attribute
{
    /// <summary>
    /// Names a permission scope in which a module is shown, and how.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class AveModuleAttribute : System.Attribute
    {
        public AveModuleAttribute(string scope, DisplayMode displayMode)
        {
            Scope = scope;
            DisplayMode = displayMode;
        }

        public string Scope { get; private set; }

        public DisplayMode DisplayMode { get; private set; }
    }

    /// <summary>
    /// Gives a PlanCategory value the name of the module it belongs to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class PlanModuleAttribute : System.Attribute
    {
        public string ModuleName { get; set; }
    }
}
