/*
 * Adapter for the price list picker that turns row taps into component ids for an
 * IAdapterComponentListener. Each row's name text and delete button carry a Component tag, created
 * once per inflated row. The tag is rewritten on every GetView, so recycled rows report their
 * current position. OnClick reads that tag and passes the id and position to the listener.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Shared;
using Shared.Res;
using Ixrerio.Interface.ITables;
using Exception = System.Exception;
using Object = Java.Lang.Object;

namespace EldeRex.ClaimInfo.Pricing
{
    public class SelectPriceListItemAdapter : BaseAdapter, View.IOnClickListener
    {
        /// <summary>
        /// Component ids given to the listener: a tap on a name, a tap on delete, and a tap on the
        /// request row.
        /// </summary>
        public const int PriceListCode = 0;
        public const int ButtonDelete = 1;
        public const int RequestPriceList = 2;

        private class ViewHolder : Object
        {
            public TextView TextPriceListCode { get; set; }
            public ImageButton BtnDelete { get; set; }
        }

        private class Component : Object
        {
            public int Id { get; set; }
            public int Position { get; set; }
        }

        private readonly List<SelectPriceListItem> _items;
        private LayoutInflater _inflater;
        private IAdapterComponentListener _listener;

        public SelectPriceListItemAdapter(Context context, List<SelectPriceListItem> items)
        {
            _items = items;
            _inflater = LayoutInflater.From(context);
        }

        public void SetComponentListener(IAdapterComponentListener listener)
        {
            _listener = listener;
        }
        /// <summary>
        /// Indices outside the list are ignored.
        /// </summary>
        public void RemoveAt(int index)
        {
            if (index >= 0 && index < _items.Count)
            {
                _items.RemoveAt(index);
            }
        }

        public override Object GetItem(int position)
        {
            // Returns a copy, so callers can keep or change the item without touching the
            // adapter's list.
            return new SelectPriceListItem(_items[position]);
        }

        public override long GetItemId(int position)
        {
            // Row ids are positions, so they shift when items are removed.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;
            Component comp;

            if (convertView == null)
            {
                holder = new ViewHolder();
                convertView = _inflater.Inflate(Resource.Layout.SelectPriceListItem, parent, false);
                holder.TextPriceListCode = convertView.FindViewById<TextView>(Resource.Id.priceListCode);
                holder.TextPriceListCode.SetOnClickListener(this);
                comp = new Component();
                holder.TextPriceListCode.Tag = comp;

                holder.BtnDelete = convertView.FindViewById<ImageButton>(Resource.Id.del_btn);
                holder.BtnDelete.SetOnClickListener(this);
                comp = new Component();
                holder.BtnDelete.Tag = comp;

                convertView.Tag = holder;
            }
            else
            {
                holder = (ViewHolder)convertView.Tag;
            }

            SelectPriceListItem item = _items[position];
            holder.TextPriceListCode.Text = item.PLKey?.Name;
            comp = (Component)holder.TextPriceListCode.Tag;
            // The last row reports RequestPriceList only when there are at least two rows and one
            // of them is named REQUEST_PRICE_LIST; in every other case each row reports
            // PriceListCode. Example: rows A, B and the request row give ids 0, 0 and 2, while a
            // single row, even the request row, gives 0.
            if (_items.Count == 1 || (_items.Count > 1 && !_items.Any(i=> i.PLKey?.Name == RS.REQUEST_PRICE_LIST)))
            {
                comp.Id = PriceListCode;
            }
            else
            {
                comp.Id = (position == _items.Count - 1) ? RequestPriceList : PriceListCode;
            }
            
            comp.Position = position;

            // Invisible rather than Gone keeps the row layout the same whether or not the row can
            // be deleted.
            holder.BtnDelete.Visibility = item.Deletable ? ViewStates.Visible : ViewStates.Invisible;
            comp = (Component)holder.BtnDelete.Tag;
            comp.Id = ButtonDelete;
            comp.Position = position;

            return convertView;
        }

        public override int Count => _items.Count;

        public void OnClick(View v)
        {
            // Without a listener, taps are ignored.
            if (_listener != null)
            {
                Component comp = (Component)v.Tag;
                _listener.OnClick(this, comp.Id, comp.Position);
            }
        }
    }
}
