/*
 * Binds a titled spinner row. It fills the spinner from the item's options and selects the stored
 * choice. When the user picks an option, it writes that option back into the bound item before
 * telling the update listener.
 */
using System;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;

namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems.ViewHolders
{
    public class SpinnerItemViewHolder : RecyclerView.ViewHolder, AdapterView.IOnItemSelectedListener
    {
        private TextView _title;
        private Spinner _spinner;
        private ISpinnerUpdateListener _spinnerUpdateListener;

        private SpinnerItemData _data;

        public SpinnerItemViewHolder(View view, ISpinnerUpdateListener spinnerUpdateListener) : base(view)
        {
            _spinnerUpdateListener = spinnerUpdateListener;

            _title = view.FindViewById<TextView>(global::Sketch.Data.Resources.Resource.Id.recyclerview_spinner_item_title);
            _spinner = view.FindViewById<Spinner>(global::Sketch.Data.Resources.Resource.Id.recyclerview_spinner_item_spinner);
            _spinner.OnItemSelectedListener = this;
        }

        public void BindData(SpinnerItemData item)
        {
            _data = item;

            // The listener is removed while the adapter and selection are replaced, so binding
            // does not report a pick, and it is restored at the end.
            _spinner.OnItemSelectedListener = null;
            
            _title.Text = _data.Text;
            _spinner.Adapter = new ArrayAdapter<string>(_spinner.Context, Android.Resource.Layout.SimpleSpinnerDropDownItem, _data.Options);
            // The stored option's position is found with IndexOf; passing false selects it without
            // animation.
            _spinner.SetSelection(_data.Options.IndexOf(_data.SelectedOption), false);

            _spinner.OnItemSelectedListener = this;
        }

        public void OnItemSelected(AdapterView parent, View view, int position, long id)
        {
            // The bound item is changed in place, so any code holding that same object sees the
            // new choice.
            _data.SelectedOption = _data.Options[position];
            _spinnerUpdateListener?.SpinnerOptionSelected(_data);
        }

        public void OnNothingSelected(AdapterView parent)
        {
        }
    }
}
