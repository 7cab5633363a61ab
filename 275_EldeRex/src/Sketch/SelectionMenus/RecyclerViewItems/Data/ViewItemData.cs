/*
 * Data for a view-mode row keyed by its Perspective, with label, selection, divider and enablement
 * flags that its view holder reads.
 */
using EldeRex.Sketch.SelectionMenus.Preferences;

namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data
{
    public class ViewItemData : ISketchDropDownMenuData, IDividerItem
    {
        public string Text { get; set; }
        public bool Selected { get; set; }
        public Perspective Perspective { get; set; }
        public bool ShowDividerSeparator { get; set; }
        public bool Enabled { get; set; } = true;

        public virtual bool AreContentsTheSame(ISketchDropDownMenuData data)
        {
            var item = data as ViewItemData;
            return Text == data.Text
                   && Selected == item?.Selected
                   && ShowDividerSeparator == item?.ShowDividerSeparator
                   && Perspective == item?.Perspective;
        }

        public virtual bool AreSameItem(ISketchDropDownMenuData data)
        {
            // Identity is the perspective, so relabelling keeps the same row. An argument of
            // another type gives null, which equals no enum value.
            return Perspective == (data as ViewItemData)?.Perspective;
        }
    }
}
