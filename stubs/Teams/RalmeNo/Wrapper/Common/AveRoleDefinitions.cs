// Stands in for RalmeNo.Wrapper.Common's role definitions (AveRoleType, IAveRole, the web's RoleDefinitions): SharePoint's built-in roles of a OneDrive site.
using System.Collections.Generic;
using System.Linq;

namespace RalmeNo.Wrapper.Common
{
    // SharePoint's SPRoleType values; the code names the contribute role both ways.
    public enum AveRoleType
    {
        Contributor = 3,
        Contribute = Contributor
    }

    public interface IAveRole
    {
        int ID { get; }
    }

    public class AveRoleDefinition : IAveRole
    {
        public AveRoleDefinition(AveRoleType type, string name)
        {
            Type = type;
            Name = name;
        }

        // A built-in role's id is 0x40000000 plus its type, as SharePoint numbers them.
        public int ID
        {
            get
            {
                return 0x40000000 + (int)Type;
            }
        }

        public AveRoleType Type { get; }

        public string Name { get; }
    }

    public class AveRoleDefinitionCollection
    {
        private static readonly List<AveRoleDefinition> builtInRoles = new List<AveRoleDefinition> { new AveRoleDefinition(AveRoleType.Contributor, "Contribute") };

        public IAveRole GetByType(AveRoleType type)
        {
            return builtInRoles.FirstOrDefault(role => role.Type == type) ?? throw new KeyNotFoundException("The site has no role of type " + type + ".");
        }

        public AveRoleDefinition GetById(int id)
        {
            return builtInRoles.FirstOrDefault(role => role.ID == id);
        }
    }
}
