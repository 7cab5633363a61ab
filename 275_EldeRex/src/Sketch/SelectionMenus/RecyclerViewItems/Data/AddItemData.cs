/*
 * Data for "add" rows in a drop-down menu: a label, an icon resource, and selection and divider
 * flags, plus the equality checks a list diff uses. The two subclasses add nothing but their type.
 */
namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data
{
    public class AddItemData : ISketchDropDownMenuData, IDividerItem
    {
        public bool ShowDividerSeparator { get; set; }
        public string Text { get; set; }
        public bool Selected { get; set; }
        public int ImageRes { get; set; }

        public virtual bool AreContentsTheSame(ISketchDropDownMenuData data)
        {
            var item = data as AddItemData;
            return Text == item.Text
                   && item.ShowDividerSeparator == ShowDividerSeparator
                   && item.Selected == Selected
                   && item.ImageRes == ImageRes;
        }

        public virtual bool AreSameItem(ISketchDropDownMenuData data)
        {
            // Identity is the label alone, while contents also compare the flags and the icon.
            return Text == data.Text;
        }
    }

    public class AddSketchItemData : AddItemData
    {
        public AddSketchItemData() {}
    }

    public class AddLevelItemData : AddItemData
    {
        public AddLevelItemData() {}
    }
}
