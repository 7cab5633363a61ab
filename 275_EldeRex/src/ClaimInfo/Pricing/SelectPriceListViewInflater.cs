/*
 * Binds price list rows for an XactAdapter<SelectPriceListItem> and gives each row a delete button
 * that calls OnDeleteAction with the row position. InflateView reuses the ViewHolder stored in the
 * row's tag and binds it with a new DeletePriceListListener every time. The delete button appears
 * only for lists that are neither the estimate's current price list nor its checkpoint price list,
 * and that are not the request entry.
 */
using System;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Dialogs;
using Shared;
using Android.Views;
using Android.Widget;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Shared.Res;

namespace EldeRex.ClaimInfo.Pricing
{
    public class SelectPriceListViewInflater : IAdapterViewInflater
    {
        public Action<int> OnDeleteAction;

        public string CurrentPriceListCode { get; set; }

        public View InflateView(int pos, BaseAdapter adapter, LayoutInflater inflater, View convertView, ViewGroup parent)
        {
            // Any other adapter type throws, because rows are read through the typed indexer.
            var xAdapter = adapter as XactAdapter<SelectPriceListItem>;
            if (xAdapter == null)
            {
                throw new Exception("Expected adapter of type XactAdapter<SelectPriceListItem>...");
            }

            ViewHolder holder;
            if (convertView == null)
            {
                convertView = inflater.Inflate(Resource.Layout.SelectPriceListItem, parent, false);
                holder = new ViewHolder(convertView);
            }
            else
            {
                holder = convertView.Tag as ViewHolder;
            }

            // A new listener for each bind captures this position and the current OnDeleteAction,
            // so a recycled row fires for its new position.
            holder.LoadData(xAdapter[pos], new DeletePriceListListener(pos, OnDeleteAction));

            return convertView;
        }

        public class DeletePriceListListener : Java.Lang.Object, View.IOnClickListener
        {
            public int Position { get; set; }
            public Action<int> ClickHandler { set; get; }

            public DeletePriceListListener(int pos, Action<int> click)
            {
                Position = pos;
                ClickHandler = click;
            }

            public void OnClick(View v)
            {
                // The handler is read once, so the null check and the call use the same value.
                var t = ClickHandler;
                if (t != null)
                {
                    t(Position);
                }
            }
        }

        public class ViewHolder : Java.Lang.Object
        {
            private readonly TextView _priceListCode;
            private readonly ImageButton _deleteButton;

            public ViewHolder(View view)
            {
                _priceListCode = view.FindViewById<TextView>(Resource.Id.priceListCode);
                _deleteButton = view.FindViewById<ImageButton>(Resource.Id.del_btn);
                // Keeping the button from taking focus lets the list row itself still receive item
                // clicks.
                _deleteButton.Focusable = false;
                _deleteButton.FocusableInTouchMode = false;

                // Storing the holder in the row's tag lets InflateView reuse it for a recycled
                // view.
                view.Tag = this;
            }

            public void LoadData(SelectPriceListItem item, View.IOnClickListener onDeleteHandler)
            {
                var plKey = item.PLKey;
                _priceListCode.Text = plKey?.Name;
                // Reset first so a recycled row does not keep a visible button from its previous
                // item.
                _deleteButton.Visibility = ViewStates.Invisible;

                var estData = ModelManager.CurrentProjectModel.EstimateData;
                // CompareKeys returning 0 counts as the same key; matching either the current or
                // the checkpoint key makes the row current.
                var isCurrent = (estData.PLKeyObj.CompareKeys(plKey) == 0 || estData.ChkPntPLKeyObj.CompareKeys(plKey) == 0);

                if (!isCurrent && plKey?.Name != RS.REQUEST_PRICE_LIST)
                {
                    _deleteButton.Visibility = ViewStates.Visible;
                    _deleteButton.SetOnClickListener(onDeleteHandler);
                }
            }
        }

    }
}
