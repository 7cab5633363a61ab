/*
 * Shows a sketches item's label and selected-sketch text in a RecyclerView row. The whole row is
 * clickable through a listener given at bind time.
 */
using Android.Graphics;
using Android.Support.Constraints;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Items.Inventory
{

	public class InventorySketchesViewHolder: RecyclerView.ViewHolder
    {
        #region Private Fields

        private ConstraintLayout _container;

        private TextView _labelView;
        private TextView _selectedSketchView;
        #endregion

        public InventorySketchesViewHolder(View view): base(view)
        {
            // The row's root view must be a ConstraintLayout; any other root makes this cast
            // throw.
            _container = (ConstraintLayout) view;

            _labelView = view.FindViewById<TextView>(Resource.Id.sketches_label);
            _selectedSketchView = view.FindViewById<TextView>(Resource.Id.sketches_description);
        }

        public void LoadViewFromItem(InventorySketchesItem item, View.IOnClickListener clickListener)
		{
            // Set on each bind, so a recycled holder uses the listener from its latest bind.
            _container.SetOnClickListener(clickListener);

            _labelView.Text = item.Label;
            _selectedSketchView.Text = item.SelectedSketch;
        }
    }
}
