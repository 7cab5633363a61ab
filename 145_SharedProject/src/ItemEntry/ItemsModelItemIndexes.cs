/*
 * Holds an item's level, group and item positions: the constructor sets all three, and the private
 * setters keep them fixed afterwards.
 */
namespace Shared.Project.ItemEntry
{
    public class ItemsModelItemIndexes
    {
        public int ItemIndex
        {
            get;
            private set;
        }

        public int GroupIndex
        {
            get;
            private set;
        }

        public int LevelIndex
        {
            get;
            private set;
        }

        public ItemsModelItemIndexes(int levelIndex, int groupIndex, int itemIndex)
        {
            LevelIndex = levelIndex;
            GroupIndex = groupIndex;
            ItemIndex = itemIndex;
        }
    }
}
