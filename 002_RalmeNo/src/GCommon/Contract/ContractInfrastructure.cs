using System;
using System.Collections.Generic;
using System.Linq;

namespace RalmeNo.GCommon.Contract
{
    /// <summary>
    /// Supplies the KnownType lists of the data contracts: every concrete type of the base type's
    /// assembly that derives from it.
    /// </summary>
    public static class AveKnownTypeContext
    {
        public static IEnumerable<Type> GetKnonwTypes(Type baseType)
        {
            return baseType.Assembly.GetTypes()
                .Where(type => type != baseType && baseType.IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters)
                .ToList();
        }
    }

    /// <summary>
    /// Describes one product module: its agent types, job types and display mode.
    /// </summary>
    public abstract class AveModule
    {
        public abstract int ID { get; }

        public abstract string Name { get; }

        public abstract DisplayMode ModuleDisplayMode { get; }

        public abstract List<string> getAllAgentTypes();

        public abstract List<AveModule> getSubModules();

        public abstract List<int> getAllPlanTypes();

        public abstract List<int> getAllJobTypes();

        public abstract List<int> getCategories();
    }

    public enum DisplayMode
    {
        None,
        Available
    }

    /// <summary>
    /// Marks a data contract that is stored as the content of a setting.
    /// </summary>
    public interface IContentDto
    {
    }
}
