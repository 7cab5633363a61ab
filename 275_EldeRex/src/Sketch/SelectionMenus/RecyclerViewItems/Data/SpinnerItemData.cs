/*
 * Data for a titled row that picks one of several strings.
 */
using System.Collections.Generic;

namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data
{
    public class SpinnerItemData : ISketchDropDownMenuData
    {
        public string Text { get; set; }
        public string SelectedOption { get; set; }
        public List<string> Options { get; set; }

        public bool AreContentsTheSame(ISketchDropDownMenuData data)
        {
            // Contents equal identity, and identity includes the chosen option, so a new pick
            // counts as a different item rather than a changed one.
            return AreSameItem(data);
        }

        public bool AreSameItem(ISketchDropDownMenuData data)
        {
            return Text == data.Text && SelectedOption == (data as SpinnerItemData)?.SelectedOption;
        }
    }
}
