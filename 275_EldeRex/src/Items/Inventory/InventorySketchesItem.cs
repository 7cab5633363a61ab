/*
 * Holds a sketches row's label and the text of its selected sketch, as read by
 * InventorySketchesViewHolder.
 */
using Android.Views;

using Jalterel.Core.Project.Busi.Transfer;

namespace EldeRex.Items.Inventory
{
	public class InventorySketchesItem
    {
        public string Label { get; private set; }
        public string SelectedSketch { get; private set; }

        public InventorySketchesItem(string label, string selectedSketch) 
        {
            Label = label;
            SelectedSketch = selectedSketch;
        }
    }
}
