/*
 * Tree node of line items: each group holds child groups and its own items, and both lists stay
 * null if never set.
 */
using System.Collections.Generic;

namespace Ixrerio.Search.Models.Projects.Items
{
    public class ProjectGroup
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public GroupType Type { get; set; }
        public List<ProjectGroup> Groups { get; set; }
        public List<ProjectItem> Items { get; set; }
    }
}
