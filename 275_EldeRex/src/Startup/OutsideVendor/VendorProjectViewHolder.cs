/*
 * Shows one estimate in the vendor list as a title, a status-and-profile line and a last-modified
 * time. When the row is tapped, it reports the bound item through ProjectSelectedDelegate. Because
 * RecyclerView reuses holders, Bind replaces EstimateProjectListDisplayItem each time, and OnClick
 * always sends the most recently bound item.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared.Models;
using Ixrerio.Interface.ITables;
using Shared.Xm8Operations;
using Xm8Operations;
using Shared.Data;
using Ixrerio.Busi.EstimateData;

namespace EldeRex.Startup.OutsideVendor
{
    public class VendorProjectViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        private readonly TextView _title;
        private readonly TextView _statusAndProfile;
        private readonly TextView _date;
        private readonly ProjectSelectedDelegate _onProjectSelected;

        public EstimateProjectListDisplayItem EstimateProjectListDisplayItem { get; set; }

        public VendorProjectViewHolder(ProjectSelectedDelegate onProjectSelected, View projectView) : base(projectView)
        {
            _title = projectView.FindViewById<TextView>(Resource.Id.vendor_project_item_title);
            _statusAndProfile = projectView.FindViewById<TextView>(Resource.Id.vendor_project_item_status_and_profile);
            _date = projectView.FindViewById<TextView>(Resource.Id.vendor_project_item_date);

            projectView.SetOnClickListener(this);
            _onProjectSelected = onProjectSelected;
        }

        public void Bind(EstimateProjectListDisplayItem item)
        {
            // Turns the profile code into a display name through the global Xm8 state on every
            // bind.
            var projOps = new Xm8ProfileOperations(GlobalXm8StateWrapper.Xm8State);
            var profile = projOps.GetProfileName(item.ProfileCode);
            EstimateProjectListDisplayItem = item;
            _title.Text = item.ProjectName;
            _statusAndProfile.Text = $"{item.ProjectStatus} - {profile}";
            var dateTime = item.ProjectLastModified;
            // Both parts use the current culture's short formats, so the text varies with the
            // device locale.
            _date.Text = $"{dateTime.ToShortDateString()} {dateTime.ToShortTimeString()}";
        }

        public void OnClick(View v)
        {
            // Before the first Bind the item is null, and that null is what the delegate receives.
            _onProjectSelected.Invoke(EstimateProjectListDisplayItem);
        }

        public delegate void ProjectSelectedDelegate(EstimateProjectListDisplayItem estimateProjectListDisplayItem);
    }
}
