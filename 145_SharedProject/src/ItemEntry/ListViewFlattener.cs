/*
 * Uses the base flattener built with 3 and also keeps any depth-1 folder group whose subgroups are
 * all folders, including one that has no subgroups.
 */
using System.Linq;

namespace Shared.Project.ItemEntry
{
    public class ListViewFlattener : BottomTwoLevelsOfTheTreeFlattener
    {
        public ListViewFlattener() : base(3)
        {
        }

        protected override bool ShouldIncludeGroup(Data.ItemsGroup group)
        {
            return base.ShouldIncludeGroup(group) ||
                   IsGroupSketchLevelFolder(group);
        }
        private bool IsGroupSketchLevelFolder(Data.ItemsGroup group)
        {
            return group.IsFolder &&
                   !group.SubGroups.Any(sub => !sub.IsFolder)
                   && group.Depth == 1;
        }
    }
}
