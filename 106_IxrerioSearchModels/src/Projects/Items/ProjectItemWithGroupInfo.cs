/*
 * A line item copied together with a summary of the group that contains it.
 */
namespace Ixrerio.Search.Models.Projects.Items
{
    public class ProjectItemWithGroupInfo : ProjectItem
    {
        public ProjectGroup Group { get; set; }

        /// <summary>
        /// Both arguments must be non-null or the constructor throws. Depreciation and Salvage
        /// share the item's objects by reference, while Group is a new node with only Id, Name and
        /// Type, leaving its Groups and Items null so no subtree is carried along.
        /// </summary>
        public ProjectItemWithGroupInfo(ProjectItem item, ProjectGroup group)
        {
            Category    = item.Category;
            Selector    = item.Selector;
            Activity    = item.Activity;
            Description = item.Description;
            Quantity    = item.Quantity;
            Depreciation= item.Depreciation;
            Salvage     = item.Salvage;
            Group       = new ProjectGroup
                          {
                              Id = group.Id,
                              Name = group.Name,
                              Type = group.Type
                          };
        }
    }
}
