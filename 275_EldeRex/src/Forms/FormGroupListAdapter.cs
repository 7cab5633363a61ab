/*
 * Feeds a RecyclerView with one header row at position 0 followed by one row per group container,
 * so ItemCount is the group count plus one. Update replaces both the header data and the group
 * sequence and redraws everything, while UpdateHeader redraws only row 0. Group rows report clicks
 * by layout position, which OnItemSelect shifts down by one to a group index before raising
 * ItemSelected; the header holder's callback raises CompleteEditClicked. Groups with unanswered
 * required questions are drawn in red with an alert icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace EldeRex.Forms
{
	public class FormGroupListAdapter : RecyclerView.Adapter
	{
		/// <summary>
		/// Header serves both as the header's view type and as its position; positions 1 and up are
		/// group rows.
		/// </summary>
		private const int Header = 0;
		private const int GroupContainer = 1;

		private FormHeaderDisplayData _headerDisplayData;
		private IEnumerable<GroupContainerDisplayData> _groupDisplayDatas;

		public Action CompleteEditClicked { get; set; }

		public Action<int> ItemSelected { get; set; }

		/// <summary>
		/// Update has to run before the list is laid out, since a null group sequence cannot be
		/// counted.
		/// </summary>
		public override int ItemCount => _groupDisplayDatas.Count() + 1;

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			// Position 0 binds the header; position n binds group n-1, so position 3 shows the
			// third group.
			if (position == Header)
			{
				(holder as FormHeaderViewHolder).Update(_headerDisplayData);
			}
			else
			{
				(holder as FormGroupItemViewHolder).Update(_groupDisplayDatas.ElementAt(position - 1));
			}
		}

		public override int GetItemViewType(int position)
		{
			if (position == Header)
			{
				return Header;
			}

			return GroupContainer;
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			if (viewType == Header)
			{
				return new FormHeaderViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.layout_form_header_item, parent, false), () =>
				{
					CompleteEditClicked?.Invoke();
				});
			}

			return new FormGroupItemViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.layout_form_group_item, parent, false), OnItemSelect);
		}

		private void OnItemSelect(int position)
		{
			// Position 0 is kept out, and later positions become group indexes; for example
			// position 2 raises ItemSelected(1).
			if (position > Header)
			{
				ItemSelected?.Invoke(position - 1);
			}
		}

		public void Update(IEnumerable<GroupContainerDisplayData> groupDisplayDatas, FormHeaderDisplayData headerDisplayData)
		{
			_headerDisplayData = headerDisplayData;
			_groupDisplayDatas = groupDisplayDatas;

			NotifyDataSetChanged();
		}

		public void UpdateHeader(FormHeaderDisplayData headerDisplayData)
		{
			_headerDisplayData = headerDisplayData;
			NotifyItemChanged(Header);
		}

		public class FormGroupItemViewHolder : RecyclerView.ViewHolder
		{
			public TextView GroupNameTextView { get; private set; }

			public FormGroupItemViewHolder(View itemView, Action<int> itemSelectedListener) : base(itemView)
			{
				GroupNameTextView = itemView.FindViewById<TextView>(Resource.Id.layoutFormGroupItemTitleTextView);

				itemView.Click += (object sender, EventArgs e) =>
				{
					// LayoutPosition counts the header row, which OnItemSelect then subtracts.
					itemSelectedListener(LayoutPosition);
				};
			}

			public void Update(GroupContainerDisplayData displayData)
			{
				UpdateText(displayData);
				UpdateIcon(displayData);
			}

			private void UpdateText(GroupContainerDisplayData displayData)
			{
				GroupNameTextView.Text = displayData.Name;
				var textColor = displayData.ShouldIndicateRequiredUnansweredQuestions
					? new Color(ContextCompat.GetColor(GroupNameTextView.Context, Resource.Color.red))
					: new Color(ContextCompat.GetColor(GroupNameTextView.Context, Android.Resource.Color.Black));
				GroupNameTextView.SetTextColor(textColor);
			}

			private void UpdateIcon(GroupContainerDisplayData displayData)
			{
				Android.Graphics.Drawables.Drawable drawable;
				if (displayData.ShouldIndicateRequiredUnansweredQuestions)
				{
					// Mutate keeps the red tint from reaching other users of the same drawable
					// resource.
					drawable = ContextCompat.GetDrawable(GroupNameTextView.Context, Resource.Drawable.ic_required_alert).Mutate();
					drawable.SetTint(new Color(ContextCompat.GetColor(GroupNameTextView.Context, Resource.Color.red)));
				}
				else
				{
					drawable = ContextCompat.GetDrawable(GroupNameTextView.Context, Resource.Drawable.ic_chevron_right);
				}

				GroupNameTextView.SetCompoundDrawablesWithIntrinsicBounds(drawable, null, null, null);
			}
		}

		public class FormHeaderDisplayData
		{
			public bool HasCompleteFormFunctionality { get; set; }

			public string Description { get; set; }

			public bool IsFormCompleted { get; set; }

			public bool CompleteEditButtonEnabled { get; set; }
		}

		public class GroupContainerDisplayData
		{
			public string Name { get; set; }

			public bool ShouldIndicateRequiredUnansweredQuestions { get; set; }
		}
	}
}
