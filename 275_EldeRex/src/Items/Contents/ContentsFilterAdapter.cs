/*
 * Lists content search types as rows in a RecyclerView. Every row holder shares one filter model:
 * it reads whether its type is selected, flips that selection when tapped and redraws its icon to
 * match. Rows exist only for types added through AddFilter.
 */
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Core.Data;
using Shared.Project.ItemEntry;

namespace EldeRex.Items.Contents
{
    public class ContentsFilterAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Starts empty, so the list shows nothing until AddFilter is called.
        /// </summary>
        private readonly List<SearchType> _filters;
        private readonly XactContentsFilterModel _model;

        public ContentsFilterAdapter(XactContentsFilterModel model)
        {
            _filters = new List<SearchType>();
            _model = model;
        }

        public override int ItemCount
        {
            get { return _filters.Count; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is ContentsFilterViewHolder filterViewHolder)
            {
                filterViewHolder.LoadViewFromFilter(_filters[position]);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View filterView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.fragment_contents_filter_item, parent, false);
            return new ContentsFilterViewHolder(_model, filterView);
        }

        public void AddFilter(SearchType searchType)
        {
            _filters.Add(searchType);
            // Notifies the RecyclerView of the new last position; for example, the third filter
            // added is reported as inserted at position 2.
            NotifyItemInserted(_filters.Count - 1);
        }
    }

    public class ContentsFilterViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        private readonly XactContentsFilterModel _model;

        private SearchType _searchType;
        public ImageView CategoryView { get; private set; }
        public TextView FilterText { get; private set; }

        public ContentsFilterViewHolder(XactContentsFilterModel model, View filterView) : base(filterView)
        {
            _model = model;
            FilterText = filterView.FindViewById<TextView>(Resource.Id.filter_contents_row_text);
            CategoryView = filterView.FindViewById<ImageView>(Resource.Id.filter_contents_row_image);
            filterView.SetOnClickListener(this);
        }

        /// <summary>
        ///     Loads all corresponding category data onto the view
        /// </summary>
        /// <param name="searchType"></param>
        public void LoadViewFromFilter(SearchType searchType)
        {
            _searchType = searchType;
            FilterText.Text = ItemUtil.GetSearchTypeName(_searchType);

            // A null model shows the row as unselected.
            SetSelectedState(_model?.IsContentsSearchTypeSelected(_searchType) ?? false);
        }

        private void SetSelectedState(bool selected)
        {
            // The search type's colour is the background behind the check when selected, and the
            // icon tint when unselected.
            var groupColor = ItemUtil.SearchTypeToHexColor(_searchType);
            if (selected)
            {
                // Mutate gives this row its own drawable state, so the colour filter set next does
                // not spread to other users of the same drawable resource.
                CategoryView.SetImageDrawable(
                    Android.Support.V4.Content.ContextCompat.GetDrawable(base.ItemView.Context,
                        Resource.Drawable.xam_check).Mutate());
                CategoryView.SetBackgroundColor(groupColor);
                CategoryView.SetColorFilter(Android.Graphics.Color.White);
            }
            else
            {
                CategoryView.SetImageDrawable(
                    Android.Support.V4.Content.ContextCompat.GetDrawable(base.ItemView.Context,
                        ItemUtil.SearchTypeToIcon(_searchType)).Mutate());
                CategoryView.SetBackgroundColor(Android.Graphics.Color.Transparent);
                CategoryView.SetColorFilter(groupColor);
            }
        }

        public void OnClick(View v)
        {
            // Inverts the stored state. With a null model the comparison is false, so the row is
            // drawn unselected and nothing is stored.
            bool selected = _model?.IsContentsSearchTypeSelected(_searchType) == false;
            _model?.SetContentsSearchTypeSelected(_searchType, selected);
            SetSelectedState(selected);
        }
    }
}
