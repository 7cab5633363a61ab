/*
 * Builds the header row of a searchable item list: a title, an optional message with a red-tinted
 * icon, an edit link and a horizontal strip of category tiles. ItemListHeaderData holds the header
 * state, and ItemListHeaderViewHolder.Update pushes it into the views in the order title, message,
 * tiles, edit. One click listener goes to the edit view and into each CategoryTilesAdapter.
 * CategoryTileViewHolder binds one tile and stores it in the tapped view's Tag.
 * UpdateSelectedCategoryTile later toggles that same tile instance and clears every other one.
 */
using System;
using System.Collections.Generic;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Utilities;
using Shared.Res;
using Color = Android.Graphics.Color;

namespace EldeRex.Items.Search
{
    public class CategoryTileViewHolder : RecyclerView.ViewHolder
    {
        public ImageView ImageView { get; set; }
        public TextView TextView { get; set; }
        public Android.Support.Constraints.ConstraintLayout CategoryTileView { get; set; }

        /// <summary>
        /// The listener is attached to the inner constraint layout, so that view is the one whose
        /// Tag identifies the tile on click.
        /// </summary>
        public CategoryTileViewHolder(View categoryTileView, View.IOnClickListener clickListener) : base(categoryTileView)
        {
            ImageView = categoryTileView.FindViewById<ImageView>(Resource.Id.imageView);
            TextView = categoryTileView.FindViewById<TextView>(Resource.Id.textView);
            CategoryTileView = categoryTileView.FindViewById<Android.Support.Constraints.ConstraintLayout>(Resource.Id.categoryTileView);
            CategoryTileView.SetOnClickListener(clickListener);
        }

        public void Update(CategoryTile categoryTile)
        {
            var category = categoryTile.Category;
            TextView.Text = category.DisplayName;
            // A selected tile shows its name in the category's colour; an unselected tile shows it
            // in white.
            Color color = categoryTile.Selected
                ? ItemUtil.GetColorFromPLCategoryType(category.Type)
                : Color.White;
            TextView.SetTextColor(color);
            ImageView.ClipToOutline = true;
            // The images swap the same way: a selected tile shows the exp_checkbtn_off drawable,
            // an unselected one shows the category's own icon.
            ImageView.SetImageResource(categoryTile.Selected
                ? Resource.Drawable.exp_checkbtn_off
                : ItemUtil.GetDrawableResIdFromPLCategoryType(category.Type));
            // Refreshed on every bind so a recycled view never reports the tile it showed before.
            CategoryTileView.Tag = categoryTile;
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object because View.Tag only accepts Java objects.
    /// </summary>
    public class CategoryTile : Java.Lang.Object
    {
        public Shared.Project.ItemEntry.SuggestedItems.SuggestedItemsCategory Category { get; set; }
        public bool Selected { get; set; }

        public CategoryTile(Shared.Project.ItemEntry.SuggestedItems.SuggestedItemsCategory category, bool selected)
        {
            Category = category;
            Selected = selected;
        }

        /// <summary>
        /// Two tiles are equal when their category Type and Selected flag match, whatever their
        /// other fields or identity.
        /// </summary>
        public bool Equals(CategoryTile other)
        {
            return other != null && other.Category.Type == Category.Type && other.Selected == Selected;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a CategoryTile, or null, becomes null here and so compares
            // unequal.
            return Equals(obj as CategoryTile);
        }

        public override string ToString()
        {
            return $"{Category}, Selected:{Selected}";
        }
    }

    public class ItemListHeaderData : IEquatable<ItemListHeaderData>
    {
        /// <summary>
        /// Sentinel meaning the message has no icon; it is also the default of MessageIconResId.
        /// </summary>
        public const int NoErrorMessageResId = -1;
        
        public string Title { get; set; }
        public List<CategoryTile> RankedCategoryTiles { get; set; }
        public string Message { get; set; }
        public int MessageIconResId { get; set; } = NoErrorMessageResId;

        public bool Equals(ItemListHeaderData otherHeaderData)
        {
            return otherHeaderData != null &&
                   otherHeaderData.Title == Title &&
                   otherHeaderData.RankedCategoryTiles.AreEqualTo(RankedCategoryTiles) &&
                   otherHeaderData.Message == Message &&
                   otherHeaderData.MessageIconResId == MessageIconResId;
        }
    }

    public class ItemListHeaderViewHolder : RecyclerView.ViewHolder
    {
        readonly TextView _titleView;
        readonly TextView _message;
        readonly TextView _editView;
        readonly RecyclerView _categoryTilesRecyclerView;
        /// <summary>
        /// Shared by the edit link and every tile, so the listener must tell the clicked views
        /// apart.
        /// </summary>
        readonly View.IOnClickListener _clickListener; 
        
        public ItemListHeaderViewHolder(View view, View.IOnClickListener clickListener) : base(view)
        {
            _clickListener = clickListener;
            _titleView = view.FindViewById<TextView>(Resource.Id.itemListTitle);
            _message = view.FindViewById<TextView>(Resource.Id.itemListError);
            _editView = view.FindViewById<TextView>(Resource.Id.itemListEdit);
            // The edit link is always shown; only its text and listener are set in UpdateEdit.
            _editView.Visibility = ViewStates.Visible;
            _categoryTilesRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.categoryTilesRecyclerView);
            
            var layout = new LinearLayoutManager(view.Context, LinearLayoutManager.Horizontal, false);
            _categoryTilesRecyclerView.SetLayoutManager(layout);
            // With no item animator, the NotifyDataSetChanged rebinds after a selection toggle
            // apply without change animations.
            _categoryTilesRecyclerView.SetItemAnimator(null);
        }

        public void Update(ItemListHeaderData data)
        {
            UpdateTitle(data.Title);
            UpdateMessage(data.Message, data.MessageIconResId);
            UpdateCategoryTiles(data.RankedCategoryTiles);
            UpdateEdit();
        }

        public void UpdateTitle(string title)
        {
            _titleView.Text = title;
        }

        void UpdateCategoryTiles(List<CategoryTile> categoryTiles)
        {
            // A null list hides the strip and releases its adapter; an empty list instead keeps
            // the strip visible.
            if (categoryTiles == null)
            {
                _categoryTilesRecyclerView.SetAdapter(null);
                _categoryTilesRecyclerView.Visibility = ViewStates.Gone;
                return;
            }
            
            _categoryTilesRecyclerView.Visibility = ViewStates.Visible;
            var oldAdapter = _categoryTilesRecyclerView.GetAdapter() as CategoryTilesAdapter;

            // The adapter is rebuilt only when the tile list differs, so repeated Update calls
            // with equal data keep the current scroll position.
            if (oldAdapter == null || !oldAdapter.CategoryTiles.AreEqualTo(categoryTiles))
            {
                _categoryTilesRecyclerView.SetAdapter(new CategoryTilesAdapter(categoryTiles, _clickListener));
                
                // Scroll selected tile list
                var selectTileIndex = categoryTiles.FindIndex(tile => tile.Selected);
                // FindIndex returns -1 when nothing is selected. Otherwise, for example, a
                // selected tile at index 3 is scrolled to sit 40dp from the strip's start.
                if (selectTileIndex != -1)
                {
                    (_categoryTilesRecyclerView.GetLayoutManager() as LinearLayoutManager)?.ScrollToPositionWithOffset(selectTileIndex, checked((int)UiDisplayUtil.DpToPx(40f)));
                }
            }
        }

        void UpdateEdit()
        {
            _editView.Text = RS.EDIT;
            _editView.SetOnClickListener(_clickListener);
        }

        /// <summary>
        /// The match uses ==, which for CategoryTile is reference identity, so the tile must be the
        /// adapter's own instance. With A selected, tapping B clears A and selects B, and tapping B
        /// again leaves none selected. A tile not in the list clears all tiles and is itself
        /// unchanged.
        /// </summary>
        public void UpdateSelectedCategoryTile(CategoryTile tile)
        {
            if (_categoryTilesRecyclerView.GetAdapter() is CategoryTilesAdapter adapter)
            {
                foreach (var t in adapter.CategoryTiles)
                {
                    if (t == tile)
                    {
                        tile.Selected = !tile.Selected;
                    }
                    else
                    {
                        t.Selected = false;
                    }
                }

                // Rebinds every tile, since up to two tiles may have changed state.
                adapter.NotifyDataSetChanged();
            }
        }

        public void UpdateMessage(string message, int messageIconResId = ItemListHeaderData.NoErrorMessageResId)
        {
            // A null or empty message hides the view and clears its text, but the icon branch
            // below still runs on its own.
            if (string.IsNullOrEmpty(message))
            {
                _message.Visibility = ViewStates.Gone;
                _message.Text = null;
            }
            else
            {
                _message.Visibility = ViewStates.Visible;
                _message.Text = message;
            }

            if (messageIconResId == ItemListHeaderData.NoErrorMessageResId)
            {
                _message.SetCompoundDrawables(null, null, null, null);
                _message.CompoundDrawablePadding = 0; 
            }
            else
            {
                // Mutate gives this view its own drawable state, so the red tint does not spread
                // to other users of the same resource.
                var icon = ContextCompat.GetDrawable(_message.Context, messageIconResId).Mutate();
                icon.SetTint(ContextCompat.GetColor(_message.Context, Resource.Color.red));
                _message.SetCompoundDrawablesWithIntrinsicBounds(icon, null, null, null);
                // 16dp gap between icon and text; checked throws if the pixel value overflows int.
                _message.CompoundDrawablePadding = checked((int)UiDisplayUtil.DpToPx(16f)); 
            }
        }
    }
}
