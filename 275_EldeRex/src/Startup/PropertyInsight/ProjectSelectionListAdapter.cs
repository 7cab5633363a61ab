/*
 * Binds the local project list into rows of the platform's two-line list item, with the project
 * name on top and the primary address beneath. Each row's estimate key is kept on its holder for
 * the tap callback. Every holder is built with the fragment's selection delegate.
 */
using System;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Shared.Models;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace EldeRex.Startup.PropertyInsight
{
    public class ProjectSelectionListAdapter : RecyclerView.Adapter
    {
        private Android.Runtime.JavaList<EstimateProjectListDisplayItem> _projects;
        private ProjectViewHolder.ProjectSelectedDelegate _onProjectSelected;

        public ProjectSelectionListAdapter(ProjectViewHolder.ProjectSelectedDelegate onProjectSelected)
        {
            _onProjectSelected = onProjectSelected;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = holder as ProjectViewHolder;

            if (vh == null)
                return;

            vh.ProjectName = _projects[position].ProjectName;
            // A null, empty or whitespace-only address shows the NO_ADDRESS text instead.
            vh.Address = string.IsNullOrWhiteSpace(_projects[position].PrimaryAddress)
                ? Shared.Res.RS.NO_ADDRESS : _projects[position].PrimaryAddress;

            vh.EstKey = _projects[position].ToKeyPlus();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context).Inflate(Android.Resource.Layout.SimpleListItem2, parent, false);

            TypedValue outValue = new TypedValue();
            // Resolves the theme's selectable background so rows give touch feedback, then applies
            // the resolved resource id to the row.
            parent.Context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, outValue, true);

            view.SetBackgroundResource(outValue.ResourceId);
            return new ProjectViewHolder(_onProjectSelected, view);
        }

        public override int ItemCount
        {
            // Zero until SetProjects supplies a list.
            get { return _projects?.Count ?? 0; }
        }

        public void SetProjects(Android.Runtime.JavaList<EstimateProjectListDisplayItem> projects)
        {
            _projects = projects;

            NotifyDataSetChanged();
        }
    }
}
