/*
 * Lists outside-vendor assignments and, once one is picked, hands a data bundle for it to the
 * hosting activity. Between OnStart and OnStop the fragment observes two live-data streams on
 * VendorViewModel. The assignment list fills the recycler adapter, and the generated bundle goes
 * to the activity's IOnVendorDataReadyListener. A progress overlay is shown before each view-model
 * request and hidden when its result arrives.
 */
using System.Linq;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Shared.Logging;
using Ixrerio.Data.Res;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Startup.OutsideVendor
{
  public class VendorProjectSelectionFragment : Fragment
  {
    private RecyclerView _recyclerView;
    private VendorProjectSelectionAdapter _adapter;
    private VendorViewModel _vendorViewModel;
    private View _progressBar;
    private IOnVendorDataReadyListener _onVendorDataReadyListener;

    public override void OnAttach(Android.Content.Context context)
    {
      base.OnAttach(context);
      // If the host does not implement the listener, the cast yields null and the ?. calls below
      // skip notification.
      _onVendorDataReadyListener = context as IOnVendorDataReadyListener;
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      var v = inflater.Inflate(Resource.Layout.FragmentVendorProjectSelection, container, false);

      var toolbar = v.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolBar);
      toolbar.SetTitleTextAppearance(Activity, Resource.Style.ToolbarCustomTitleTextStyle);
      var activity = Activity as AppCompatActivity;
      if (activity != null)
      {
        activity.SetSupportActionBar(toolbar);
        activity.SupportActionBar.SetHomeButtonEnabled(true);
        activity.SupportActionBar.SetDisplayHomeAsUpEnabled(true);

        activity.SupportActionBar.Title = RS.SELECT_PROJECT_SINGLE;
      }
      
      HasOptionsMenu = true;

      _recyclerView = v.FindViewById<RecyclerView>(Resource.Id.recyclerView);
      _recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
      _recyclerView.AddItemDecoration(new AndroidShared.Utilities.DividerItemDecoration(Activity));

      _progressBar = v.FindViewById(Resource.Id.loadingLayout);
      
      return v;
    }

    public override bool OnOptionsItemSelected(IMenuItem item)
    {
      var id = item.ItemId;
      if (id == Android.Resource.Id.Home)
      {
        // Home (up) reports an empty bundle, which the listener receives in place of assignment
        // data.
        _onVendorDataReadyListener?.OnVendorDataReady(new Bundle());
      }
      return base.OnOptionsItemSelected(item);
    }

    public override void OnStart()
    {
      base.OnStart();
      NavigationLogger.EnteredPage(NavigationPage.OutsideVendorList);

      _vendorViewModel = this.GetViewModel<VendorViewModel>();
      // Observers are added in OnStart and removed in OnStop, so each start re-registers without
      // piling up duplicates. Each start also reloads the list.
      _vendorViewModel.Assignments.Observe(this, OnAssignmentsLoaded);
      _vendorViewModel.DataForVendor.Observe(this, OnVendorDataGenerated);

      _progressBar.Visibility = ViewStates.Visible;
      _vendorViewModel.LoadLocalAssignments();
    }

    public override void OnStop()
    {
      base.OnStop();
      NavigationLogger.LeftPage(NavigationPage.OutsideVendorList);

      _vendorViewModel.Assignments.RemoveObservers(this);
      _vendorViewModel.DataForVendor.RemoveObservers(this);
    }

    private void OnProjectSelected(Shared.Models.EstimateProjectListDisplayItem item)
    {
      OutsideVendorLogger.ProjectSelected();

      // The overlay stays up until OnVendorDataGenerated receives the bundle from the background
      // task.
      _progressBar.Visibility = ViewStates.Visible;
      _vendorViewModel.GetAssignmentDataBundleForVendor(item);
    }

    private void OnAssignmentsLoaded(System.Collections.Generic.IEnumerable<Shared.Models.EstimateProjectListDisplayItem> assignments)
    {
      _progressBar.Visibility = ViewStates.Gone;

      // A null list only hides the progress overlay. Otherwise a new adapter is created each time,
      // replacing the previous one.
      if (assignments != null)
      {
        _adapter = new VendorProjectSelectionAdapter(OnProjectSelected);
        _recyclerView.SetAdapter(_adapter);
        _adapter.SetProjects(assignments.ToList());
      }
    }

    private void OnVendorDataGenerated(Bundle bundle)
    {
      _progressBar.Visibility = ViewStates.Gone;

      _onVendorDataReadyListener?.OnVendorDataReady(bundle);
    }

  }
}
