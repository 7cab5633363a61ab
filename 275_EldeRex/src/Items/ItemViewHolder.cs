/*
 * Binds one transfer item to a RecyclerView row and routes taps on that row. LoadViewFromItem
 * stores the item and then sets, in order, the indicators, background, text colours, text fields,
 * category icon, swipe calculation text and selection state. Several of these steps read Item and
 * the settable flags (IsHighlighted, IsHighlightedSelectionState,
 * ShouldShowQuantityInsteadOfPrice, ForceNoDisplayCatSel), so those flags must be set before the
 * call. A tap on the category icon goes to the OnSelectorClicked delegate, and a tap on the row
 * body goes to the listener given to SetItemClickListener. As an IDemonstrable, the row can play
 * swipe animations on its container and record the visited key when they finish.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Newtonsoft.Json;
using Shared;
using Shared.Util;
using Shared.Models;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.ProjDoc;
using EldeRex.Estimate;
using EldeRex.Onboarding;
using Ixrerio.Busi;
using Ixrerio.Busi.Transfer;
using Res = Shared.Res;

namespace EldeRex.Items {
    public class ItemViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, View.IOnClickListener, IDemonstrable
    {
	    /// <summary>
	    /// Receives taps on the row body. OnClickItem passes the holder's IsAddMode as addMode and
	    /// leaves isRecommendedItem at its default of false.
	    /// </summary>
	    public interface IOnItemClickListener
	    {
		    void OnItemClicked(int position, TransferItemDoc item, bool addMode, bool isRecommendedItem = false);
	    }
		
        /// <summary>
        /// Line count for the title when it shows the full description instead of the display code.
        /// </summary>
        private const int MultiLine = 2;
        /// <summary>
        /// Alpha out of 255 applied to the item colour on highlighted rows. 50/255 is about 20%
        /// opacity, so the colour shows as a light tint.
        /// </summary>
        private const int Alpha = 50;

        /// <summary>
        /// Called with this holder and its adapter position when the category icon is tapped. If
        /// nothing is assigned, the tap does nothing.
        /// </summary>
        public Action<ItemViewHolder, int> OnSelectorClicked;

	    private IOnItemClickListener _itemClickListener;

        /// <summary>
        /// Shown in edit mode and set Invisible otherwise, so it keeps its layout space when
        /// hidden.
        /// </summary>
        private readonly View _selectedIndicator;
        private readonly TextView _swipeCalcLabelTextView;
        private readonly TextView _swipeCalcTextView;
        
        public ItemListIconView CategoryBackground { get; private set; }
        public TextView ItemTitle { get; private set; }
        public TextView ItemDescription { get; private set; }
        public TextView ItemPrice { get; private set; }
        public View TextNoteIndicator { get; private set; }
        public View VoiceNoteIndicator { get; private set; }
        public TextView AddedNotification { get; private set; }
        public TextView PastedNotification { get; private set; }
        public TextView Calc { get; private set; }
        public TextView Quantity { get; private set; }
        public TextView UnitPrice { get; private set; }
        public TextView Unit { get; private set; }
        public TextView Coverage { get; private set; }
        public TransferItemDoc Item { get; private set; }
        public bool IsAddMode { get; private set; }
        public View ItemBackground { get; private set; }
        public View ItemContainer { get; private set; }
        public View AddSwipeBackground { get; private set; }
        public View RelatedSwipeBackground { get; private set; }
        
        /// <summary>
        /// Read by SetBackgroundColor and SetEditModeState. Set it before LoadViewFromItem for it
        /// to take effect on that bind.
        /// </summary>
        public bool IsHighlighted { private get; set; }
        /// <summary>
        /// SetSelectedState uses this flag, not its own argument, to decide whether the row enters
        /// edit mode.
        /// </summary>
        public bool IsHighlightedSelectionState { get; set; }
        /// <summary>
        /// When true, the price area shows the quantity and unit text, and only ItemPrice is used,
        /// even in add mode.
        /// </summary>
        public bool ShouldShowQuantityInsteadOfPrice { private get; set; }
        /// <summary>
        /// When true, the title never shows the display code, whatever the feature flag returns.
        /// </summary>
        public bool ForceNoDisplayCatSel { private get; set; }
        

        /// <summary>
        /// Looks up each child view once and fills the fixed labels from localized resources. This
        /// holder becomes the click listener of only two views: the category icon and the item
        /// background. The inflated layout must contain every id used here, because FindViewById
        /// returns null for a missing id and the following calls would then fail.
        /// </summary>
        public ItemViewHolder(View itemView, bool isAddMode) : base(itemView) 
        {
            ItemTitle = itemView.FindViewById<TextView>(Resource.Id.ItemTitle);
            ItemDescription = itemView.FindViewById<TextView>(Resource.Id.ItemDescription);
            ItemPrice = itemView.FindViewById<TextView>(Resource.Id.ItemPrice);
            TextNoteIndicator = itemView.FindViewById<ImageView>(Resource.Id.TextNoteIndicator);
            VoiceNoteIndicator = itemView.FindViewById<ImageView>(Resource.Id.VoiceNoteIndicator);
            
            CategoryBackground = itemView.FindViewById<ItemListIconView>(Resource.Id.ItemCategoryBackground);
            CategoryBackground.SetOnClickListener(this);
            
            AddedNotification = itemView.FindViewById<TextView>(Resource.Id.AddedNotification);
            AddedNotification.Text = Res.RS.ADDED;
            
            PastedNotification = itemView.FindViewById<TextView>(Resource.Id.PastedNotification);
            PastedNotification.Text = Res.RS.PASTED;
            
            AddSwipeBackground = itemView.FindViewById<RelativeLayout>(Resource.Id.AddSwipeBackground);
            RelatedSwipeBackground = itemView.FindViewById<RelativeLayout>(Resource.Id.RelatedSwipeBackground);
            _selectedIndicator = itemView.FindViewById<View>(Resource.Id.CategorySelectedIndicator);

            itemView.FindViewById<TextView>(Resource.Id.AddText).Text = Res.RS.ADD.ToUpper();
            _swipeCalcLabelTextView = itemView.FindViewById<TextView>(Resource.Id.CalcLabelSwipe);
            _swipeCalcLabelTextView.Text = Ixrerio.Data.Res.RS.CALC_COL;
            _swipeCalcTextView = itemView.FindViewById<TextView>(Resource.Id.CalcTextSwipe);
            itemView.FindViewById<TextView>(Resource.Id.RelatedText).Text = Res.RS.RELATED.ToUpper();

            ItemBackground = itemView.FindViewById(Resource.Id.ItemBackground);
            ItemBackground.SetOnClickListener(this);

            ItemContainer = itemView.FindViewById(Resource.Id.ItemContainer);

            Calc = itemView.FindViewById<TextView>(Resource.Id.CalcEditText);
            Quantity = itemView.FindViewById<TextView>(Resource.Id.QuantityEditText);
            UnitPrice = itemView.FindViewById<TextView>(Resource.Id.UnitPriceEditText);
            Unit = itemView.FindViewById<TextView>(Resource.Id.UnitEditText);
            Coverage = itemView.FindViewById<TextView>(Resource.Id.CoverageEditText);

            IsAddMode = isAddMode;
        }

        /// <summary>
        /// Item is assigned first because every later step reads it. SetBackgroundColor runs before
        /// SetSelectedState, and the edit-mode step inside SetSelectedState can then replace the
        /// background with the dark layer or with white.
        /// </summary>
        public void LoadViewFromItem(TransferItemDoc item, string currencySymbol, string swipeCalc, bool selected, bool isAdded, bool isPasted = false, bool hasVoiceNote = false, bool hasTextNote = false)
        {
            Item = item;
            LoadIndicators(isAdded, isPasted, hasVoiceNote, hasTextNote);

            SetBackgroundColor();
            SetTextColor();
            LoadTextFields(currencySymbol);
            LoadCategoryBackground(item);
            SetSwipeCalcText(swipeCalc);
            SetSelectedState(selected);
        }

        /// <summary>
        /// Turns the category icon's left edge into the caller's coordinates by adding the icon's
        /// offset from ItemBackground. For example, parentLeft 8, icon Left 16 and ItemBackground
        /// Left 0 give 24.
        /// </summary>
        public int GetLineLeftMargin(int parentLeft)
        {
            return parentLeft + CategoryBackground.Left - ItemBackground.Left;
        }

        private void LoadCategoryBackground(TransferItemDoc item)
        {
            // The item's hex colour is cast to int and used for both the normal and the selected
            // background paint, and also as the selected icon tint.
            var color = new Android.Graphics.Color((int) ItemUtil.TransferItemToHexColor(item));
            CategoryBackground.BackgroundPaint.Color = color;
            CategoryBackground.BackgroundSelectedPaint.Color = color;
            CategoryBackground.IconSelectedColor = (int)color;

            var iconId = ItemUtil.TransferItemToPriceListCategoryIconId(item);
            CategoryBackground.IconDrawableID = iconId;
            // Passes the item's image URL only in add mode, and null otherwise.
            CategoryBackground.SetImageUrl(IsAddMode ? item.ImageURL : null);
            CategoryBackground.IconBackgroundShape = ItemListIconView.BackgroundShape.Circle;            
        }

        private void LoadTextFields(string currencySymbol)
        {
            var translator = EldeRex.AndroidShared.ModelManager.TranslatorModel;
            var itemCodeToDisplay = translator.ItemCodeToDisplay(Item.GetCode());
            var fullDescription = ItemUtil.FullTransferItemDescription(Item);
            // With CatSel shown, the title is one line holding the display code in the large font,
            // and the description view holds the full description. Otherwise the title carries the
            // full description on two lines in the smaller font.
            if(ShouldDisplayCatSel())
            {
                // Only this branch sets the title's visibility; the other branch leaves it as it
                // was.
                ItemTitle.Visibility = ViewStates.Visible;
                ItemDescription.Visibility = ViewStates.Visible;
                ItemTitle.Text = itemCodeToDisplay;
                ItemTitle.SetLines(1);
                var largeFontSize = ItemTitle.Context.Resources.GetDimension(Resource.Dimension.list_item_title_font_size);
                ItemTitle.SetTextSize(ComplexUnitType.Px, largeFontSize);
            }
            else
            {
                // Hidden here; the CatSel path makes it visible again.
                ItemDescription.Visibility = ViewStates.Gone;
                ItemTitle.Text = fullDescription;
                ItemTitle.SetLines(MultiLine);
                var smallFontSize = ItemTitle.Context.Resources.GetDimension(Resource.Dimension.list_item_desc_font_size);
                ItemTitle.SetTextSize(ComplexUnitType.Px, smallFontSize);
            }

            // Set in both branches, so the text is current whenever the description is visible.
            ItemDescription.Text = fullDescription;

            LoadPriceField(currencySymbol, translator);
        }

        private void LoadPriceField(string currencySymbol, TranslatorModel translator)
        {
            var price = GetPriceOrQuantity(currencySymbol);

            // Only add mode without the quantity override uses the UnitPrice and Unit pair,
            // because in that mode the value is a per-unit price. Every other case writes into
            // ItemPrice and hides the pair.
            if (!ShouldShowQuantityInsteadOfPrice && IsAddMode)
            {
                UnitPrice.Text = price;
                Unit.Text = translator.UnitCodeToDisplay(Item.Unit);
                Unit.Visibility = ViewStates.Visible;
                UnitPrice.Visibility = ViewStates.Visible;
                ItemPrice.Visibility = ViewStates.Gone;
            }
            else
            {
                ItemPrice.Text = price;
                Unit.Visibility = ViewStates.Gone;
                UnitPrice.Visibility = ViewStates.Gone;
                ItemPrice.Visibility = ViewStates.Visible;
            }
        }

        private void LoadIndicators(bool isAdded, bool isPasted = false, bool hasVoiceNote = false, bool hasTextNote = false)
        {
            // The added and pasted notices take precedence over the note icons. For example,
            // isAdded true with hasVoiceNote true leaves the voice icon gone.
            AddedNotification.Visibility = isAdded ? ViewStates.Visible : ViewStates.Gone;
            PastedNotification.Visibility = isPasted ? ViewStates.Visible : ViewStates.Gone;
            var notificationVisible = isAdded || isPasted;
            VoiceNoteIndicator.Visibility = hasVoiceNote && !notificationVisible ? ViewStates.Visible : ViewStates.Gone;
            TextNoteIndicator.Visibility = hasTextNote && !notificationVisible ? ViewStates.Visible : ViewStates.Gone;
        }

        private void SetSwipeCalcText(string calc)
        {
            // Null, empty or whitespace-only text hides both the label and the value. The old
            // value text stays in the view but is hidden.
            if (string.IsNullOrWhiteSpace(calc))
            {
                _swipeCalcLabelTextView.Visibility = ViewStates.Gone;
                _swipeCalcTextView.Visibility = ViewStates.Gone;
            }
            else
            {
	            _swipeCalcLabelTextView.Visibility = ViewStates.Visible;
	            _swipeCalcTextView.Visibility = ViewStates.Visible;
                _swipeCalcTextView.Text = calc;
            }
        }

        private void SetBackgroundColor()
        {
            // A highlighted row gets the tinted item colour and a highlighted content description
            // for accessibility. Otherwise the description is cleared, so a recycled holder does
            // not keep the highlighted label.
            if (IsHighlighted)
            {
                var itemHexColor = ItemUtil.TransferItemToHexColor(Item);
                // Keeps the item's RGB and replaces its alpha with 50.
                var itemPresentationColor = Android.Graphics.Color.Argb(Alpha, itemHexColor.R, itemHexColor.G, itemHexColor.B);
                ItemBackground.SetBackgroundColor(itemPresentationColor);
                ItemBackground.ContentDescription = ItemBackground.Context.Resources.GetString(Resource.String.cd_highlighted);
            }
            else
            {
                var outValue = new TypedValue();
                // set item background for ripple effect
                ItemBackground.Context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, outValue, true);
                // Resolving with resolveRefs true yields the theme's drawable resource id, which
                // is then set as the background.
                ItemBackground.SetBackgroundResource(outValue.ResourceId);
                ItemBackground.ContentDescription = null;
            }
        }
        
        private void SetTextColor()
        {
            // Without a Context, the colours are left as they were.
            if (ItemBackground.Context != null)
            {
                // Credit items use the credit_item colour for the title, description and price.
                // Other items use the primary colour for the title and price and the secondary
                // colour for the description.
                var itemTitleColor = new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(ItemBackground.Context, Item.CreditItem ? Resource.Color.credit_item : Resource.Color.primary_text));
                var descColor = new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(ItemBackground.Context, Item.CreditItem ? Resource.Color.credit_item : Resource.Color.secondary_text));

                // The title takes the primary colour only when it shows the code. When it holds
                // the full description, it matches the description colour.
                ItemTitle.SetTextColor(ShouldDisplayCatSel() ? itemTitleColor : descColor);
                ItemDescription.SetTextColor(descColor);
                ItemPrice.SetTextColor(itemTitleColor);
            }
        }

        public void SetItemClickListener(IOnItemClickListener listener)
        {
	        _itemClickListener = listener;
        }

        /// <summary>
        /// Marks the category icon as selected or not, then reapplies edit mode from
        /// IsHighlightedSelectionState.
        /// </summary>
        public void SetSelectedState(bool selected)
        {
            CategoryBackground.SetSelected(selected);

            SetEditModeState(IsHighlightedSelectionState);
        }

        public void SetEditModeState(bool editMode)
        {
            // Edit mode shows the dark layer and the indicator. Leaving edit mode paints the row
            // white only if it is not highlighted, so the tint set by SetBackgroundColor survives.
            if (editMode)
            {
                var darkColor = new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(ItemBackground.Context, Resource.Color.dark_layer));
                ItemBackground.SetBackgroundColor(darkColor);
                _selectedIndicator.Visibility = ViewStates.Visible;
            }
            else
            {
                _selectedIndicator.Visibility = ViewStates.Invisible;

                if (!IsHighlighted)
                {
                    var color = new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(ItemBackground.Context, Resource.Color.white));
                    ItemBackground.SetBackgroundColor(color);
                }
            }
        }

        /// <summary>
        /// Paints the root ItemView rather than ItemBackground. Demonstrate uses it for the
        /// left-to-right swipe.
        /// </summary>
        public void SetLeftToRightSwipeBackground()
        {
            var itemHexColor = ItemUtil.TransferItemToHexColor(Item);
            ItemView.SetBackgroundColor(itemHexColor);
        }

        /// <summary>
        /// Deep orange backs the right-to-left swipe, which Demonstrate plays only in add mode.
        /// </summary>
        public void SetRightToLeftSwipeBackground()
        {
            var color = new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(ItemView.Context, Resource.Color.deep_orange));
            ItemView.SetBackgroundColor(color);
        }

        /// <summary>
        /// In quantity mode the result is the quantity, a space, then the displayed unit: Qty 3
        /// with unit U gives "3 U". Otherwise the value is formatted as currency with 2 places. Add
        /// mode uses the unit price at the estimate's unit-price decimal places; otherwise it is
        /// the extended price from Act and Qty at the current UI culture's currency digits.
        /// </summary>
        private string GetPriceOrQuantity(string currencySymbol)
        {
            if (ShouldShowQuantityInsteadOfPrice)
            {
                return $"{Item.Qty} {EldeRex.AndroidShared.ModelManager.TranslatorModel.UnitCodeToDisplay(Item.Unit)}";
            }
            else
            {
                return CurrencyUtil.GetFormattedCurrency(IsAddMode ? 
                    Item.GetUnitPrice(Item.Act, AndroidShared.ModelManager.CurrentProjectModel.EDPL.ED.EstimateDoc.Info.GetUnitPriceDecPlaces()) :
                    Item.GetExtendedPrice(Item.Act, Item.Qty, System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.CurrencyDecimalDigits), currencySymbol, 2);
            }
        }

        /// <summary>
        /// Both conditions must hold: the override is off, and the feature flag allows CatSel for
        /// this item's description and search-result source.
        /// </summary>
        private bool ShouldDisplayCatSel()
        {
            return !ForceNoDisplayCatSel && Shared.Util.MobileFeatureFlags.ShowCatSel(EldeRex.AndroidShared.Preferences.Instance, Item.Desc, Item.SearchResultItem.Source);
        }

        // Demonstration of this view holder
        private Animation RightToLeftSwipeAnimation(Context context)
        {
            return DemonstrableAnimations.SwipeRightToLeft(context);
        }
        private Animation LeftToRightSwipeAnimation(Context context)
        {
            return DemonstrableAnimations.SwipeLeftToRight(context);
        }

        #region IOnClickListener

        /// <summary>
        /// Clicks are ignored while AdapterPosition is NoPosition (-1), so callbacks never receive
        /// -1.
        /// </summary>
        public void OnClick(View v)
        {
            if (AdapterPosition != RecyclerView.NoPosition)
            {
                // Reference comparison tells which of the two registered views was tapped.
                if (v == CategoryBackground)
                {
                    OnSelectorClicked?.Invoke(this, AdapterPosition);
                }
                else if (v == ItemBackground)
                {
                    OnClickItem();
                }
            }
        }

        private void OnClickItem()
        {
            _itemClickListener?.OnItemClicked(AdapterPosition, Item, IsAddMode);
        }

        #endregion

        #region IDemonstrable

        /// <summary>
        /// Cancels any running container animation first so demonstrations do not overlap. In add
        /// mode it plays right-to-left on orange, then switches to the item colour and plays
        /// left-to-right. Otherwise it plays only left-to-right. The key is marked visited when the
        /// left-to-right animation ends.
        /// </summary>
        public void Demonstrate(VisitedKey key)
        {
            ItemContainer.Animation?.Cancel();
            var ltrAnimation = LeftToRightSwipeAnimation(ItemContainer.Context);
            ltrAnimation.AnimationEnd += (a, b) =>
            {
                FeatureVisitedPreferences.Instance.PutBoolean(key, true);
            };

            if (IsAddMode)
            {
                var raldAnimation = RightToLeftSwipeAnimation(ItemContainer.Context);
                raldAnimation.AnimationEnd += (a, b) =>
                {
                    SetLeftToRightSwipeBackground();
                    ItemContainer.StartAnimation(ltrAnimation);
                };
                SetRightToLeftSwipeBackground();
                ItemContainer.StartAnimation(raldAnimation);
            }
            else
            {
                SetLeftToRightSwipeBackground();
                ItemContainer.StartAnimation(ltrAnimation);
            }
        }

        /// <summary>
        /// Stays true until the key is stored as true; a key never stored reads false and so
        /// demonstrates.
        /// </summary>
        public bool ShouldDemonstrate(VisitedKey key)
        {
            return !FeatureVisitedPreferences.Instance.GetBoolean(key, false);
        }

        #endregion
    }
}
