/*
 * Binds a price-list field state to a text view that shows its value, and reports taps together
 * with the field's checkpoint flag. Bind detaches the listener, copies the title, enabled state,
 * text value and view id, and turns off hide-on-click. It then reattaches the listener and
 * refreshes the error. A null saver is accepted, and the saver is stored but not called. A tap
 * builds a Bundle holding IsCheckpoint under IsCheckPointPriceListKey and passes it to the event
 * listener.
 */
using System;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Ixdalor.Helpers.States;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class PriceListViewHolder : RecyclerView.ViewHolder, IFieldStateViewHolder,
        VelroFenTextViewListener, IErrorViewHolder
    {
        /// <summary>
        /// Bundle key for the field's checkpoint flag, read by whoever handles the click.
        /// </summary>
        public const string IsCheckPointPriceListKey = "IsCheckPointPriceListKey";
        private PriceListFieldState _fieldState;
        private readonly XactTextView _priceListView;

        public PriceListViewHolder(View view, IFieldStateEventListener eventListener) : base(view)
        {
            _priceListView = view.FindViewById<XactTextView>(EldeRex.Resource.Id.price_list);
            EventListener = eventListener;
        }

        #region InterfaceImplementations

        public IState State
        {
            get { return _fieldState; }
        }

        public IFieldStateSaver Saver { get; private set; }

        public IFieldStateEventListener EventListener { get; private set; }

        public void Bind(IFieldState field, IFieldStateSaver saver)
        {
            _fieldState = field as PriceListFieldState;
            if (_fieldState == null)
            {
                throw new ArgumentException(GetType().Name + "Bind() arguments are invalid.");
            }

            // The listener is removed while the fields are copied and restored afterwards, so the
            // copy does not call back into this holder.
            _priceListView.SetListener(null);

            Saver = saver;

            _priceListView.Title = _fieldState.Title;
            _priceListView.Enabled = !_fieldState.ReadOnly;
            _priceListView.Text = _fieldState.Val;
            _priceListView.Id = _fieldState.ViewId;
            // Hiding the error is left to ShowHideError rather than to a click on the view.
            _priceListView.HideErrorOnClick = false;

            _priceListView.SetListener(this);
            ShowHideError();
        }

        public void ShowHideError()
        {
            if (!string.IsNullOrEmpty(_fieldState.Error))
            {
                _priceListView.ShowError(_fieldState.Error);
                return;
            }
            _priceListView.HideError();
        }

        #endregion //InterfaceImplementations

        #region XactTextViewListener

        /// <summary>
        /// Clicked price list edit text
        /// </summary>
        /// <param name="view"></param>
        public void OnClick(XactTextView view)
        {
            // No value is changed here; the flag in the Bundle lets the click handler tell
            // checkpoint price lists from others.
            Bundle bundle = new Bundle();
            bundle.PutBoolean(IsCheckPointPriceListKey, _fieldState.IsCheckpoint);
            EventListener?.OnFieldClicked(_fieldState, bundle);
        }

        #endregion //XactTextViewListener
    }
}
