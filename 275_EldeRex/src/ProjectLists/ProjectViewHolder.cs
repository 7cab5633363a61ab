/*
 * Wraps a project row view and attaches the click, long-click and initialize listeners once, at
 * construction. Load hands the view a data item, and Refresh makes it reload its current data.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Shared.Models;

namespace EldeRex.ProjectLists
{
	public class ProjectViewHolder : RecyclerView.ViewHolder
	{
		readonly IProjectItemView projectItemView;

		public ProjectViewHolder(View v, 
			View.IOnClickListener clickListener,
			View.IOnLongClickListener longClickListener, 
			IOnInitializeListener onInitListener) : base(v)
		{
			v.SetOnClickListener(clickListener);
			v.SetOnLongClickListener(longClickListener);
			// The cast throws if the view does not implement IProjectItemView.
			projectItemView = (IProjectItemView)v;
			projectItemView.SetOnInitializeListener(onInitListener);
		}

		public void Load(EstimateProjectListDisplayItem dataItem)
		{
			projectItemView.SetDataItem(dataItem);
		}

		public void Refresh()
		{
			projectItemView.LoadData();
		}
	}
}
