/*
 * Data for selectable menu rows, with optional overflow option strings and a divider flag, plus
 * subclasses that decide row identity for a list diff. The base type matches rows by label. The
 * sketch and level subclasses match by a numeric id and then also require the base contents to
 * match, so renaming one of them keeps its identity. One subclass adds only an extra flag, and
 * another adds nothing beyond its type.
 */
using System.Collections.Generic;

namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data
{
    public class MenuItemData :  ISketchDropDownMenuData, IDividerItem
    {
        public string Text { get; set; }
        public bool Selected { get; set; }
        public bool Enabled { get; set; } = true;
        public List<string> OverflowOptions { get; set; }
        public bool ShowDividerSeparator { get; set; }

        public virtual bool AreContentsTheSame(ISketchDropDownMenuData data)
        {
            var item = data as MenuItemData;
            // Only Text, Selected and ShowDividerSeparator are compared. For a non-MenuItemData
            // argument, item is null and each lifted bool comparison yields false.
            return Text == data.Text
                   && Selected == item?.Selected 
                   && ShowDividerSeparator == item?.ShowDividerSeparator;
        }

        public virtual bool AreSameItem(ISketchDropDownMenuData data)
        {
            return Text == data.Text;
        }
    }

    public class SketchOptionData : MenuItemData
    {
        public bool IsEnabled { get; set; }
    }

    public class SketchesMenuItemData : MenuItemData
    {
        public long Id { get; set; }

        public override bool AreContentsTheSame(ISketchDropDownMenuData data)
        {
            return AreSameItem(data) && base.AreContentsTheSame(data);
        }

        public override bool AreSameItem(ISketchDropDownMenuData data)
        {
            return Id == (data as SketchesMenuItemData)?.Id;
        }
    }

    public class LevelsMenuItemData : MenuItemData
    {
        public long GroupId { get; set; }
        
        public override bool AreContentsTheSame(ISketchDropDownMenuData data)
        {
            return AreSameItem(data) && base.AreContentsTheSame(data);
        }

        public override bool AreSameItem(ISketchDropDownMenuData data)
        {
            return GroupId == (data as LevelsMenuItemData)?.GroupId;
        }
    }

    public class AllLevelsMenuItemData : MenuItemData
    {
        
    }
}
