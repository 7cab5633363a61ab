/*
 * Binds a device row: its label, a progress indicator shown while connecting, and the selected and
 * enabled looks. The progress bar carries a half-size checkmark background and has its own click
 * handler. Tapping it asks to cancel, while tapping elsewhere on the row reports a device choice
 * along with the adapter position.
 */
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Extensions;
using EldeRex.Sketch.SelectionMenus.Disto;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;
using Sketch.Data.Resources;

namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems.ViewHolders
{
    public class DistoMenuItemViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        TextView _textView;
        ProgressBar _progressBar;
        IDistoClickListener _distoClickListener;
        DistoMenuItemData _data;

        public DistoMenuItemViewHolder(View view, IDistoClickListener listener) : base(view)
        {
            _distoClickListener = listener;

            _textView = view.FindViewById<TextView>(Resource.Id.distoTextView);
            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.distoCircleProgressBar);

            // Mutate gives this drawable its own state, so changing it does not affect other
            // drawables loaded from the same resource. The ScaleDrawable draws it centred at half
            // size.
            var drawable = new ScaleDrawable(
                ContextCompat.GetDrawable(view.Context, Resource.Drawable.checkmark).Mutate(),
                GravityFlags.Center,
                0.5f,
                0.5f);
            // A ScaleDrawable draws nothing at level 0, so a non-zero level is needed for the
            // checkmark to appear.
            drawable.SetLevel(1);

            _progressBar.Background = drawable;
            _progressBar.SetOnClickListener(this);

            view.SetOnClickListener(this);
        }

        public void BindData(DistoMenuItemData item)
        {
            _data = item;
            _textView.Text = _data.Text;
            SetProgressBarVisibility(_data.IsTryingToConnect);
            SetSelectedState(_data.Selected);
            SetEnabledState(_data.Enabled);
        }

        public void SetProgressBarVisibility(bool visible)
        {
            _progressBar.SetVisibility(visible);
        }

        void SetSelectedState(bool selected)
        {
            ItemView.Selected = selected;
            _textView.Selected = selected;
        }

        void SetEnabledState(bool enabled)
        {
            ItemView.Enabled = enabled;
            _textView.Enabled = enabled;
            // A disabled row stays visible but drops to half opacity.
            ItemView.Alpha = enabled ? 1 : 0.5f;
        }

        public void OnClick(View v)
        {
            // Both the row and the progress bar send their clicks here, and the view reference
            // tells them apart.
            if (v == _progressBar)
            {
                _distoClickListener?.OnDistoCancelClicked(_data);
            }
            else
            {
                _distoClickListener?.OnDistoClicked(_data, AdapterPosition);
            }
        }
    }
}
