/*
 * Defines the empty marker entry the project list adapter appends during a download, and the
 * holder that looks up its progress bar.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace EldeRex.ProjectLists
{
	public class ProjectProgressListItem
	{
		public ProjectProgressListItem()
		{
		}
	}

	public class ProjectProgressViewHolder : RecyclerView.ViewHolder
	{
		readonly ProgressBar _progressBar;

		public ProjectProgressViewHolder(View v) : base(v)
		{
			_progressBar = v.FindViewById<ProgressBar>(Resource.Id.ProjectProgressBar);
		}
	}
}
