/*
 * Data for a toggle option row: a label, a message id, the preference state and enablement. The
 * subclass adds a second message id. Identity is the label, while contents also compare the state,
 * enablement and message.
 */
using Sketch.Interface;

namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data
{
    public class OptionItemData : ISketchDropDownMenuData
    {
        public string Text { get; set; }
        public MESSAGE_ID Message { get; set; }
        public bool PreferenceOn { get; set; }
        public bool Enabled { get; set; } = true;

        public virtual bool AreContentsTheSame(ISketchDropDownMenuData data)
        {
            var item = data as OptionItemData;
            // An argument that is not an OptionItemData makes item null, so the lifted comparisons
            // return false.
            return Text == data.Text
                   && PreferenceOn == item?.PreferenceOn
                   && Enabled == item?.Enabled
                   && Message == item?.Message;
        }

        public virtual bool AreSameItem(ISketchDropDownMenuData data)
        {
            return Text == data.Text;
        }
    }

    public class DualMessageOptionItemData : OptionItemData
    {
        public MESSAGE_ID OffMessage { get; set; }
    }
}
