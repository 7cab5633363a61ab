/*
 * Shows the titles of the added forms in a RecyclerView with swipeable rows and reports taps by
 * position through ItemSelected. Update rebuilds the title list and lets DiffUtil compute and
 * dispatch change notifications against the previous list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.Util;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared.Forms.Interface;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Forms
{
	public class FormsListAdapter : RecyclerView.Adapter
	{
        /// <summary>
        /// Holds only titles and is replaced wholesale in Update.
        /// </summary>
        private List<FormListItem> _formItems;

		public Action<int> ItemSelected { get; set; }
		public override int ItemCount => _formItems.Count;

		public FormsListAdapter(IFormList formList)
		{
			_formItems = GetItemsFromFormList(formList);
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
            // Holders come from OnCreateViewHolder, so every one is a FormItemViewHolder.
            var viewHolder = holder as FormItemViewHolder;
            viewHolder.FormNameTextView.Text = _formItems[position].Title;
            // make sure view is in proper position in case a swipe happened
		    viewHolder.Foreground.TranslationX = 0f;
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.view_sketch_list_cell, parent, attachToRoot: false);
            var formItemViewHolder = new FormItemViewHolder(view, OnItemSelect);
            return formItemViewHolder;
		}

		public void Update(IFormList formList)
		{
            var newItems = GetItemsFromFormList(formList);
            // The diff compares the old and new lists; _formItems is swapped before dispatch so
            // ItemCount and later binds see the new list.
            var callback = new ListDiffUtil<FormListItem>(_formItems, newItems);
            _formItems = newItems;
            DiffUtil.CalculateDiff(callback).DispatchUpdatesTo(this);
        }

        private List<FormListItem> GetItemsFromFormList(IFormList formList)
        {
            return formList.AddedForms.Select(form => new FormListItem(form.Title)).ToList();
        }

        private void OnItemSelect(int position)
        {
            ItemSelected?.Invoke(position);
        }

        public class FormItemViewHolder : RecyclerView.ViewHolder, ISwipeableViewHolder
        {
            public TextView FormNameTextView { get; private set; }

            public View Foreground { get; }

            public bool IsSwipeEnabled => true;

            public FormItemViewHolder(View itemView, Action<int> itemSelectedListener) : base(itemView)
            {
                FormNameTextView = itemView.FindViewById<TextView>(Resource.Id.ViewSketchListCellNameTextView);
                FormNameTextView.Click += (sender, e) =>
                {
                    // LayoutPosition is read at click time, so the reported index follows the
                    // row's current place after diffs or moves.
                    itemSelectedListener.Invoke(LayoutPosition);
                };
                // Swipe handling moves the title view itself, and OnBindViewHolder resets its
                // translation to 0.
                Foreground = FormNameTextView;
            }
        }

        public class FormListItem : ListDiffUtil<FormListItem>.IListDiffUtilItem, IEquatable<FormListItem>
        {
            public string Title { get; }

            public FormListItem(string title)
            {
                Title = title;
            }

            /// <summary>
            /// Equality and diff identity both rest on the title, so DiffUtil treats two forms with
            /// the same title as the same item.
            /// </summary>
            public bool Equals(FormListItem other) => Title == other?.Title;

            public string GetItemId() => Title;
        }
    }
}
