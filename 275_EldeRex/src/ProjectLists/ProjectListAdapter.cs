/*
 * Feeds a RecyclerView from one flat list, _masterList, that mixes section headers, project items
 * and a trailing progress marker. GetItemViewType maps each entry to one of three view types,
 * OnCreateViewHolder builds the matching holder, and OnBindViewHolder loads the entry into it.
 * RefreshFromModel rebuilds the list from a model, grouping items under headers when the grouping
 * helper says so. It then diffs the old list against the new one so RecyclerView receives
 * item-level changes. The lookup helpers skip headers and find items by key, instance or GUID, and
 * the remove and notify methods use the positions they return.
 */
using Android.Content;
using Android.Support.V7.Util;
using Android.Support.V7.Widget;
using Android.Views;
using Shared.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using EldeRex.AndroidShared.Adapters;
using Ixrerio.Interface.ITables;

namespace EldeRex.ProjectLists
{
	/// <summary>
	/// T also needs a constructor taking a Context and must derive from View, because
	/// OnCreateViewHolder creates it through Activator with parent.Context and casts the result to
	/// View.
	/// </summary>
	public class ProjectListAdapter<T> : RecyclerView.Adapter
		where T : IProjectItemView, new()
	{
		// class containing header for project adapter

		private const int HeaderType = 0;
		private const int ProjectType = 1;
		private const int ProgressType = 2;

		public View.IOnClickListener ProjectClickListener { get; set; }
		public View.IOnLongClickListener ProjectLongClickListener { get; set; }
		public IOnInitializeListener ProjectInitializeListener { get; set; }

		List<object> _masterList = new List<object>();

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			// Each as-cast yields null for the other holder type, so at most one Load runs.
			// Progress holders match neither and bind nothing.
			var viewHolder = holder as ProjectViewHolder;
			viewHolder?.Load(_masterList[position] as EstimateProjectListDisplayItem);

			var headerHolder = holder as ProjectHeaderViewHolder;
			headerHolder?.Load(_masterList[position] as ListHeader);
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position, IList<Java.Lang.Object> payloads)
		{
			// A non-empty payload, such as the string sent by UpdateItemProgressAndStatus, makes a
			// project row reload its current data in place. Every other case falls back to the
			// base bind.
			if (payloads.Count > 0)
			{
				var viewHolder = holder as ProjectViewHolder;
				if (viewHolder != null)
				{
					viewHolder.Refresh();
					return;
				}
			}
			base.OnBindViewHolder(holder, position, payloads);
		}

		public override int GetItemViewType(int position)
		{
			// Only headers and progress markers are matched by type. Any other entry is treated as
			// a project row.
			if (_masterList[position] is ListHeader)
			{
				return HeaderType;
			}
			if (_masterList[position] is ProjectProgressListItem)
			{
				return ProgressType;
			}
			return ProjectType;
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var inflater = (LayoutInflater)parent.Context.GetSystemService(Context.LayoutInflaterService);

			if (viewType == HeaderType)
			{
				var v = inflater.Inflate(Resource.Layout.ProjectAppBarListItem, parent, false);
				return new ProjectHeaderViewHolder(v);
			}
			if (viewType == ProgressType)
			{
				var v = inflater.Inflate(Resource.Layout.ProjectProgressItemView, parent, false);
				return new ProjectProgressViewHolder(v);
			}

			// The listeners are read at creation time, so a listener assigned later does not reach
			// holders that already exist.
			var vItem = (View)Activator.CreateInstance(typeof(T), parent.Context);
			return new ProjectViewHolder(vItem, ProjectClickListener, ProjectLongClickListener, ProjectInitializeListener);
		}

		public override int ItemCount
		{
			get { return _masterList.Count; }
		}

		public ProjectListDisplayItem GetItem(EstimatePrimaryKey estKey)
		{
			for (int i = 0; i < ItemCount; ++i)
			{
				if (_masterList[i] is ListHeader)
				{
					continue;
				}
				var projectItem = _masterList[i] as ProjectListDisplayItem;
				// The ?. turns non-project entries, such as the progress marker, into null, which
				// never compares equal to 0.
				if (projectItem?.ToKey().CompareEstKeys(estKey) == 0)
				{
					return projectItem;
				}
			}
			return null;
		}

		public int GetItemIndex(EstimatePrimaryKey estKey)
		{
			// The result is a position counted among non-header entries, unlike IndexOf, which
			// returns the adapter position. For the list [header, A, header, B], B is found at i=3
			// with headerCount 2, so the method returns 1.
			var headerCount = 0;
			for (var i = 0; i < ItemCount; ++i)
			{
				if (_masterList[i] is ListHeader)
				{
					headerCount++;
					continue;
				}
				var projectItem = _masterList[i] as ProjectListDisplayItem;
				if (projectItem?.ToKey().CompareEstKeys(estKey) == 0)
				{
					return i - headerCount;
				}
			}
			return -1;
		}

		public int IndexOf(ProjectListDisplayItem projectItem)
		{
			for (int i = 0; i < ItemCount; i++)
			{
				if (_masterList[i] is ListHeader)
				{
					continue;
				}
				var project = _masterList[i] as ProjectListDisplayItem;
				if (projectItem == project)
				{
					return i;
				}
			}
			return -1;
		}

		public int IndexOf(string projectGuid)
		{
			for (int i = 0; i < ItemCount; i++)
			{
				if (_masterList[i] is ListHeader)
				{
					continue;
				}
				var project = _masterList[i] as ProjectListDisplayItem;
				if (project?.ProjectGUID == projectGuid)
				{
					return i;
				}
			}
			return -1;
		}

		private int LastIndex => ItemCount - 1;

		/// <summary>
		/// The item indicating loading progress is always the last index of the list.
		/// If found, remove it, NotifyItemRemoved, add it again and NotifyItemInserted
		/// </summary>
		public void AddProgressIndicator()
		{
			// Clearing existing markers first keeps at most one marker, and it is the last entry.
			RemoveAllProgressIndicators();

			_masterList.Add(new ProjectProgressListItem());

			NotifyItemInserted(LastIndex);
		}


		/// <summary>
		/// The item indicating loading progress is always the last index of the list.
		/// If found, remove it, NotifyItemRemoved
		/// </summary>
		public void RemoveAllProgressIndicators()
		{
			// Walking backward means a removal does not shift the indices still to be visited, and
			// each NotifyItemRemoved(i) reports the row's position at the moment it was removed.
			for (int i = _masterList.Count - 1; i >= 0; --i)
			{
				var progItem = _masterList[i] as ProjectProgressListItem;
				if (progItem != null)
				{
					_masterList.Remove(progItem);
					NotifyItemRemoved(i);
				}
			}
		}

		public void RemoveItem(ProjectListDisplayItem projectItem)
		{
			// The position is read before removal so the notification reports where the row was.
			// An item that is not in the list changes nothing.
			int index = IndexOf(projectItem);
			if (index == -1) { return; }
			_masterList.Remove(projectItem);
			NotifyItemRemoved(index);
		}

		public void NotifyItemChanged(string projectGuid)
		{
			int index = IndexOf(projectGuid);
			if (index == -1) { return; }
			NotifyItemChanged(index);
		}

		public void NotifyItemChanged(EstimatePrimaryKey estKey)
		{
			NotifyItemChanged(estKey.ProjectID);
		}

		public void UpdateItemProgressAndStatus(string projectGuid)
		{
			int index = IndexOf(projectGuid);
			if (index == -1) { return; }
			// This payload steers OnBindViewHolder to Refresh instead of a full rebind.
			NotifyItemChanged(index, "update_progress_and_status");
		}

		public void UpdateItemProgressAndStatus(EstimatePrimaryKey estKey)
		{
			UpdateItemProgressAndStatus(estKey.ProjectID);
		}

		// Let viewholders know that we have new models
		public void RefreshFromModel(BaseProjectListModel model)
		{
			// The previous list is kept only so it can be diffed against the rebuilt one.
			var oldList = _masterList;
			_masterList = new List<object>();

			// In grouped mode, each category with items gets a header named by DateGrouping,
			// followed by its items. Empty categories get no header.
			if (ProjectGroupingHelper.ShouldGroupProjects(model))
			{
				foreach (var category in ProjectGroupingHelper.GetCategories(model))
				{
					var sublist = model.GetListForCategory(category);
					if (sublist.Any())
					{
						_masterList.Add(new ListHeader(DateGrouping.CategoryName(category), string.Empty));
						_masterList.AddRange(sublist);
					}
				}
			}
			else
			{
				_masterList.AddRange(model.FilteredItems);
			}

			// Check if we are refreshing with a list in progress
			// if we are, add it as the last item:
			// Only the cloud list's model (281's CloudProjectsListModel) downloads.
			if ((model as CloudProjectsListModel)?.DownloadInProgress == true)
			{
				// The marker is appended after all items, so it is always the last entry while a
				// cloud download is running.
				_masterList.RemoveAll(item => item is ProjectProgressListItem);
				_masterList.Add(new ProjectProgressListItem());
			}
			
			// The diff has to run after _masterList holds the new list and before dispatch, so
			// that RecyclerView receives removals, inserts and moves relative to the old list.
			var diffResult = DiffUtil.CalculateDiff(new DiffUtilCallback(oldList, _masterList));

			// The old list is cleared only after CalculateDiff has finished, because the callback
			// reads from it during the diff.
			oldList.Clear();
			oldList = null;

			diffResult.DispatchUpdatesTo(this);
		}

		/// <summary>
		/// Class for comparing old adapte with new adapter using Google's diffUtil
		/// </summary>
		private class DiffUtilCallback : DiffUtil.Callback
		{
			List<object> _oldList;
			List<object> _newList;

			public override int OldListSize => _oldList.Count;

			public override int NewListSize => _newList.Count;

			public DiffUtilCallback(List<object> oldList, List<object> newList)
			{
				_oldList = oldList;
				_newList = newList;
			}

			public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
			{
				// Always false, so every row that matches an old item is still rebound on each
				// refresh.
				return false;
			}

			public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
			{
				// Headers match by text and project items match by Equals. A header paired with
				// any other entry falls through and returns false, and progress markers never
				// match, so the marker is removed and reinserted on each refresh.
				var oldHeader = _oldList[oldItemPosition] as ListHeader;

				if (oldHeader != null)
				{
					var newHeader = _newList[newItemPosition] as ListHeader;
					if(newHeader != null)
					{
						return oldHeader.HeaderText.Equals(newHeader.HeaderText);
					}	
				}
				
				var oldItem = _oldList[oldItemPosition] as EstimateProjectListDisplayItem;
				if (oldItem != null)
				{
					var newItem = _newList[newItemPosition] as EstimateProjectListDisplayItem;
					if (newItem != null)
					{
						return oldItem.Equals(newItem);
					}
				}

				return false;
			}
		}
	}
}
