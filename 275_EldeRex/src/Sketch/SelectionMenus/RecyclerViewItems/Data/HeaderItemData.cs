/*
 * Data for a menu section header, whose label is both its identity and its whole content.
 */
namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data
{
    public class HeaderItemData : ISketchDropDownMenuData
    {
        public string Text { get; set; }
        
        public virtual bool AreContentsTheSame(ISketchDropDownMenuData data)
        {
            return Text == data.Text;
        }

        public virtual bool AreSameItem(ISketchDropDownMenuData data)
        {
            return Text == data.Text;
        }
    }
}
