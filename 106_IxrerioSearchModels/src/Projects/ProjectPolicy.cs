/*
 * Policy number and kind attached to a project.
 */
namespace Ixrerio.Search.Models.Projects
{
    public class ProjectPolicy
    {
        public string Number { get; set; }
        public PolicyType Type { get; set; }
    }
}
