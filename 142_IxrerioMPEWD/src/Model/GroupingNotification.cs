/*
 * Twenty-two notification kinds numbered implicitly from zero, so GroupingCount is 17 and the four
 * entries after it run 18 to 21; adding new kinds at the end keeps existing numbers.
 */
namespace Ixrerio.MP.EWD.Model
{
    public enum GroupingNotification
    {
        ChangedSelection,
        ContextMenuPoppingUp,
        Deleting,
        Adding,
        Editing,
        Cutting,
        Copying,
        Pasting,
        GroupUnder,
        Depreciation,
        GlobalChanges,
        GroupingDoubleClicked,
        GlobalItemSortByCat,
        GlobalItemSortByDiv,
        GlobalItemSortByTrade,
        Macro,
        Assembly,
        GroupingCount,
        GlobalItemSortByLine,
        GlobalItemSortByTotal,
        GlobalItemSortByTag,
        ModifyTags
    }
}
