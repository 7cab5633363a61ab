/*
 * Supplies photo thumbnails to a RecyclerView and tracks which of them are selected. Selection is
 * stored as a set of photo identifiers rather than positions, so SelectedIndexes recomputes
 * positions from the current list whenever it is read. Each row's view holder gets this adapter as
 * its click handler, long-click handler and selection-state source. A tap either goes to the
 * listener or toggles selection, depending on InSelectionMode. Selection-only changes are sent
 * with a payload so rows refresh just their selected indicator, and the listener gets the selected
 * positions from before and after each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Core.Sys;
using EldeRex.Photos.ViewModels.DisplayData;

namespace EldeRex.Photos.MediaList
{
	public class PhotoAdapter : RecyclerView.Adapter, View.IOnClickListener, View.IOnLongClickListener, ISelectionStateHandler
	{
		/// <summary>
		/// OnSelectionsUpdated receives the selected positions before and after a change, both
		/// taken from SelectedIndexes, plus the number of selected identifiers.
		/// </summary>
		public interface IPhotoClickListener
		{
			void OnPhotoTapped(string imageId);
			void OnPhotoLongPress(string imageId);
			void OnSelectionsUpdated(int[] prevSelections, int[] currentSelections, int count);
		}

		/// <summary>
		/// Default thumbnail size passed to every view holder when the constructor argument is
		/// omitted.
		/// </summary>
		const int ImageOverrideInPixels = 256;
		public bool AllowClickOnLoadingOrFailedImage { get; set; } = true;

		readonly List<IThumbnailDisplayData> _datas = new List<IThumbnailDisplayData>(32);

		/// <summary>
		/// Holds photo identifiers, not positions, so adding an already selected id changes
		/// nothing.
		/// </summary>
		readonly HashSet<string> _selected = new HashSet<string>();

		readonly IPhotoClickListener _listener;
		readonly int _imageOverridePixels;
		/// <summary>
		/// When false, tapping an unselected photo clears the previous selection first.
		/// </summary>
		bool _multiSelect;
		/// <summary>
		/// When true, selection mode ends once a tap leaves nothing selected.
		/// </summary>
		bool _autoExitSelectionMode;

		public PhotoAdapter(IPhotoClickListener listener = null, int imageOverridePixels = ImageOverrideInPixels)
		{
			_listener = listener;
			_imageOverridePixels = imageOverridePixels;
		}

		public void SetData(IEnumerable<IThumbnailDisplayData> datas)
		{
			_datas.Clear();
			// A null sequence leaves the list empty.
			_datas.AddRange(datas ?? new List<IThumbnailDisplayData>());
			NotifyDataSetChanged();
		}

		public void AddData(IThumbnailDisplayData data)
		{
			_datas.Add(data);
			NotifyItemInserted(_datas.Count - 1);
		}

		public void RemoveDataAtPosition(int pos)
		{
			if (pos < 0 || pos >= _datas.Count)
				return;

			_selected.RemoveWhere(selected => selected.Contains(_datas[pos].Identifier));
			_datas.RemoveAt(pos);
			NotifyItemRemoved(pos);
			// Every row from pos onward moved up one place, so all of them are rebound.
			NotifyItemRangeChanged(pos, ItemCount); // Update content descriptions
		}

		public void RemoveDataAtIndexes(int[] indexes)
		{
			// Removing from the highest index down keeps the remaining indexes valid. For example,
			// removing [1,3] from five items deletes 3 and then 1; deleting 1 first would shift
			// the old item 3 to index 2. After the sort, first is the largest index and last is
			// the smallest, so checking both bounds the whole set. An empty array defaults both to
			// 0, and the loop body never runs.
			var reverseSortedIndexes = indexes.OrderByDescending(index => index).ToList();
			int last = reverseSortedIndexes.LastOrDefault();
			int first = reverseSortedIndexes.FirstOrDefault();
			if (last < 0 || last >= _datas.Count || first < 0 || first >= _datas.Count)
				return;

			foreach (int index in reverseSortedIndexes)
			{
				_selected.RemoveWhere(selected => selected.Contains(_datas[index].Identifier));
				_datas.RemoveAt(index);
				NotifyItemRemoved(index);
			}
		}

		public void NotifyItemsChangedByThumbnailIds(IEnumerable<string> thumbnailIds)
		{
			// Matching rows get a full rebind because no payload is passed.
			Enumerable.Range(0, _datas.Count)
				.Where(index => thumbnailIds.Contains(_datas[index].Identifier))
				.ForEach(index => NotifyItemChanged(index));
		}

		public void RemoveDataByThumbnialIds(IEnumerable<string> thumbnailIds)
		{
			var toRemove = Enumerable.Range(0, _datas.Count)
				.Where(index => thumbnailIds.Contains(_datas[index].Identifier)).ToArray();
			RemoveDataAtIndexes(toRemove);
		}

		public void EnterSelectionMode(bool multiSelect, bool autoExit)
		{
			InSelectionMode = true;
			_multiSelect = multiSelect;
			_autoExitSelectionMode = autoExit;
			// Any payload routes bound rows to the selection-only refresh in the payload overload
			// of OnBindViewHolder.
			NotifyItemRangeChanged(0, ItemCount, "selection_mode");
		}

		public void ExitSelectionMode()
		{
			InSelectionMode = false;
			// The listener is not told about this clearing.
			_selected.Clear();
			NotifyItemRangeChanged(0, ItemCount, "normal_mode");
		}

		public void SelectPhotoById(string thumbnailId)
		{
			if (!InSelectionMode)
				return;

			// The positions are captured before the change so the listener can compare old and
			// new.
			var prev = SelectedIndexes;
			_selected.Add(thumbnailId);

			int index = _datas.FindIndex(x => x.Identifier == thumbnailId);
			NotifyItemChanged(index, thumbnailId);

			_listener?.OnSelectionsUpdated(prev, SelectedIndexes, _selected.Count);
		}

		public void SelectAllPhotos()
		{
			if (!InSelectionMode)
				return;

			var prev = SelectedIndexes;
			// Adds every identifier in the list. The full NotifyDataSetChanged rebinds rows
			// without a payload.
			_selected.UnionWith(_datas.Select(x => x.Identifier));

			NotifyDataSetChanged();
			_listener?.OnSelectionsUpdated(prev, SelectedIndexes, _selected.Count);
		}


		public override int ItemCount => _datas.Count;

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_photo_item, parent, false);
			return new PhotoViewHolder(view, this, this, this, _imageOverridePixels);
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position, IList<Java.Lang.Object> payloads)
		{
			// Any payload at all, whatever its content, takes the lightweight path. An empty
			// payload list falls through to the base call, which ends in the two-argument
			// overload.
			if (payloads.Any())
			{
				(holder as PhotoViewHolder)?.UpdateSelectionState();
			}
			else
			{
				base.OnBindViewHolder(holder, position, payloads);
			}
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			if (holder is PhotoViewHolder photoHolder)
			{
				var data = _datas[position];
				photoHolder.Bind(data, AllowClickOnLoadingOrFailedImage);
			}
		}

		public void OnClick(View v)
		{
			// The tapped view's Tag is read as the photo key.
			string key = v.Tag.ToString();
			if (InSelectionMode)
			{
				HandleSelectionAfterTap(key);
			}
			else
			{
				_listener?.OnPhotoTapped(key);
			}
		}

		public bool OnLongClick(View v)
		{
			_listener?.OnPhotoLongPress(v.Tag.ToString());
			// The long press counts as consumed only when a listener exists.
			return _listener != null;
		}

		public bool InSelectionMode { get; set; }

		/// <summary>
		/// If in selection mode, show a selected indicator
		/// </summary>
		public bool IsPhotoSelected(PhotoViewHolder photoHolder, IThumbnailDisplayData data)
		{
			return InSelectionMode && _selected?.Contains(data.Identifier) == true;
		}

		public string[] SelectedPhotoIds
		{
			get => _selected.ToArray();
			// Merges into the current selection rather than replacing it, and does not refresh any
			// rows.
			set
			{
				if (value == null)
					return;

				var prev = SelectedIndexes;
				_selected.UnionWith(value);
				_listener?.OnSelectionsUpdated(prev, SelectedIndexes, _selected.Count);
			}
		}

		/// <summary>
		/// Positions come back in list order; for example, selecting "b" in [a, b, c] gives [1].
		/// </summary>
		public int[] SelectedIndexes => Enumerable.Range(0, _datas.Count)
			.Where(index => _selected.Contains(_datas[index].Identifier)).ToArray();

		/// <summary>
		/// Tapping a selected photo deselects it. In single-select mode, tapping an unselected
		/// photo clears the others before adding it. Every cleared id plus the tapped one is then
		/// refreshed; for example, with a selected and b tapped, rows a and b both redraw.
		/// </summary>
		void HandleSelectionAfterTap(string thumbnailId)
		{
			var removed = new List<string>();
			var prev = SelectedIndexes;
			if (_selected.Contains(thumbnailId))
			{
				_selected.Remove(thumbnailId);
			}
			else
			{
				if (!_multiSelect)
				{
					removed.AddRange(_selected.ToList());
					_selected.Clear();
				}
				_selected.Add(thumbnailId);
			}

			_listener?.OnSelectionsUpdated(prev, SelectedIndexes, _selected.Count);

			removed.Add(thumbnailId);
			foreach (string id in removed)
			{
				int index = _datas.FindIndex(x => x.Identifier == id);
				NotifyItemChanged(index, id);
			}

			// Ends selection mode only when the tap emptied the set.
			if (_autoExitSelectionMode && !_selected.Any())
				InSelectionMode = false;
		}
	}
}
