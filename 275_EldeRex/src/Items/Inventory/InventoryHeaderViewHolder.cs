/*
 * Binds an InventoryGroupHeader to a header row: title, formatted price, expand arrow, group-type
 * icon, selection highlight, and fixed uppercase column labels. Clicks on the row and on the
 * expand arrow both go to the OnClickAction set by LoadViewFromHeader, which receives the clicked
 * view and adapter position. Subclasses can override the binding, selection and click methods.
 */
using System;
using Android.Support.Constraints;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared.Res;
using Shared.Util;

namespace EldeRex.Items.Inventory
{
    public class InventoryHeaderViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        protected readonly ConstraintLayout _headerContainer;
        private readonly string _currencySymbol;

        public InventoryHeaderViewHolder(View view, string currencySymbol) : base(view)
        {
            _currencySymbol = currencySymbol;
            SelectedHeaderBox = view.FindViewById<View>(Resource.Id.HighlightBox);
            HeaderTextView = view.FindViewById<TextView>(Resource.Id.TextViewHeader);
            PriceTextView = view.FindViewById<TextView>(Resource.Id.TextViewPrice);
            _headerContainer = view.FindViewById<ConstraintLayout>(Resource.Id.MainCell);

            ExpandCollapseImage = view.FindViewById<ImageView>(Resource.Id.ExpandCollapseImage);
            GroupTypeImage = view.FindViewById<ImageView>(Resource.Id.GroupTypeImage);

            Calc = view.FindViewById<TextView>(Resource.Id.Calc);
            Quantity = view.FindViewById<TextView>(Resource.Id.Quantity);
            UnitPrice = view.FindViewById<TextView>(Resource.Id.UnitPrice);
            Coverage = view.FindViewById<TextView>(Resource.Id.Coverage);
            Total = view.FindViewById<TextView>(Resource.Id.Total);

            Calc.Text = RS.CALC.ToUpper();
            Quantity.Text = RS.QUANTITY.ToUpper();
            UnitPrice.Text = RS.UNIT.ToUpper();
            Coverage.Text = RS.LBL_COVERAGE_NAME_FULL.ToUpper();
            Total.Text = RS.TOTAL.ToUpper();
            // The row and the expand arrow both send clicks to OnClick, which passes the clicked
            // view on so the handler can tell them apart.
            view.SetOnClickListener(this);
            ExpandCollapseImage.SetOnClickListener(this);
        }

        public View SelectedHeaderBox { get; set; }

        public TextView HeaderTextView { get; set; }
        public TextView PriceTextView { get; set; }

        public Action<InventoryHeaderViewHolder, View, int> OnClickAction { get; set; }
        public ImageView ExpandCollapseImage { get; set; }
        public ImageView GroupTypeImage { get; private set; }

        public TextView Calc { get; private set; }
        public TextView Quantity { get; private set; }
        public TextView UnitPrice { get; private set; }
        public TextView Coverage { get; private set; }
        public TextView Total { get; private set; }

        public virtual void LoadViewFromHeader(InventoryGroupHeader header, Action<InventoryHeaderViewHolder, View, int> onClick)
        {
            OnClickAction = onClick;
            // Subsection titles keep their case; top-level titles are shown in uppercase.
            HeaderTextView.Text = header.IsSubSection ? header.SectionTitle : header.SectionTitle.ToUpper();
            // The price is always formatted with two decimals and the symbol supplied when the
            // holder was created.
            PriceTextView.Text = CurrencyUtil.GetFormattedCurrency(header.Price, _currencySymbol, 2);

            // A header that can neither expand nor be selected does not take clicks.
            _headerContainer.Clickable = header.Expandable || header.Selectable;
            // Rotated 180 degrees when the header is expanded; Invisible rather than Gone keeps
            // the arrow's space in the layout so titles stay aligned.
            ExpandCollapseImage.Rotation = header.Expanded ? 180 : 0;
            ExpandCollapseImage.Visibility = header.Expandable ? ViewStates.Visible : ViewStates.Invisible;

            LoadGroupTypeIndicator(header);
        }

        private void LoadGroupTypeIndicator(InventoryGroupHeader header)
        {
            // Layouts without a type image skip the icon entirely.
            if (GroupTypeImage == null)
            {
                return;
            }

            // Checked in order, so a folder flag wins over roof or stairs, and any header that
            // matches none of them gets the room icon.
            if (header.IsFolder)
            {
                GroupTypeImage.SetImageResource(Resource.Mipmap.folder);
            }
            else if (header.IsRoof)
            {
                GroupTypeImage.SetImageResource(Resource.Mipmap.roof);
            }
            else if (header.IsStairs)
            {
                GroupTypeImage.SetImageResource(Resource.Mipmap.stairs);
            }
            else
            {
                GroupTypeImage.SetImageResource(Resource.Mipmap.room);
            }
        }

        public virtual void SetGroupHeaderSelected(bool groupSelected)
        {
            ItemView.Selected = groupSelected;
            // Invisible rather than Gone, so the highlight box keeps its place in the layout while
            // hidden.
            SelectedHeaderBox.Visibility = groupSelected ? ViewStates.Visible : ViewStates.Invisible;
        }

        public virtual void OnClick(View v)
        {
            // In both branches the handler gets the clicked view and AdapterPosition, so it can
            // compare the view with ExpandCollapseImage to tell an arrow tap from a row tap.
            if (v == ExpandCollapseImage)
            {
                OnClickAction?.Invoke(this, ExpandCollapseImage, AdapterPosition);
                return;
            }
            OnClickAction?.Invoke(this, v, AdapterPosition);
        }
    }
}
