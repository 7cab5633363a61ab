/*
 * Feeds a list of estimate display items into a RecyclerView, inflating a vendor_project_item row
 * for each holder. Every holder gets the same selection delegate, so a tapped row reports its item
 * to whoever built the adapter.
 */
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using EldeRex.AndroidShared;
using Shared.Models;
using System.Collections.Generic;
using Shared.Data;
using Shared.Xm8Operations;

namespace EldeRex.Startup.OutsideVendor
{
    public class VendorProjectSelectionAdapter : RecyclerView.Adapter
    {
        List<EstimateProjectListDisplayItem> _projects;
        readonly VendorProjectViewHolder.ProjectSelectedDelegate _onProjectSelected;

        public VendorProjectSelectionAdapter(VendorProjectViewHolder.ProjectSelectedDelegate onProjectSelected)
        {
            _onProjectSelected = onProjectSelected;
        }

        /// <summary>
        /// A holder of any other type is skipped without binding.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            (holder as VendorProjectViewHolder)?.Bind(_projects[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.vendor_project_item, parent, false);
            return new VendorProjectViewHolder(_onProjectSelected, view);
        }

        /// <summary>
        /// Zero until SetProjects supplies a list.
        /// </summary>
        public override int ItemCount => _projects?.Count ?? 0;

        /// <summary>
        /// Keeps the caller's list by reference and redraws every row; later changes to that list
        /// appear only after another notify call.
        /// </summary>
        public void SetProjects(List<EstimateProjectListDisplayItem> projects)
        {
            _projects = projects;
            NotifyDataSetChanged();
        }
    }
}
