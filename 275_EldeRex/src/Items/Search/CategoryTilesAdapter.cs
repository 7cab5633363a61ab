/*
 * Binds a list of category tiles to a RecyclerView. It inflates one category_tile layout per
 * holder and gives every holder the same click listener. ItemCount reads the public CategoryTiles
 * list directly, and its setter raises no change notification.
 */
using Android.Support.V7.Widget;
using Android.Views;
using System.Collections.Generic;

namespace EldeRex.Items.Search
{
    public class CategoryTilesAdapter : RecyclerView.Adapter
    {
        public List<CategoryTile> CategoryTiles { get; set; }
        public override int ItemCount => CategoryTiles.Count;

        private readonly View.IOnClickListener _itemClickListener;

        public CategoryTilesAdapter(List<CategoryTile> rankedCategoryTiles, View.IOnClickListener itemClickListener)
        {
            CategoryTiles = rankedCategoryTiles;
            _itemClickListener = itemClickListener;
        }

        /// <summary>
        /// Holders of any other type are skipped silently by the as-cast.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            (holder as CategoryTileViewHolder)?.Update(CategoryTiles[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflating with attachToRoot false leaves it to the RecyclerView to attach the row.
            return new CategoryTileViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.category_tile, parent, false), _itemClickListener);
        }
    }
}
