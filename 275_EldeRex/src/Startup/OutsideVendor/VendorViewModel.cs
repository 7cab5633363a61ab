/*
 * Loads outside-vendor assignments and builds a data bundle for a chosen assignment, both on
 * background tasks. Each result is published through live data that the selection fragment
 * observes.
 */
using Android.Arch.Lifecycle;
using System.Collections.Generic;
using System.Linq;
using Shared.Data;
using Shared.Logging;
using Shared.Models;
using Shared.Xm8Operations;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.LiveData;
using Android.OS;
using System.Threading.Tasks;

namespace EldeRex.Startup.OutsideVendor
{
  public class VendorViewModel : ViewModel
  {
    private readonly MutableLiveData<System.Collections.Generic.IEnumerable<EstimateProjectListDisplayItem>>
      _assignments = new MutableLiveData<System.Collections.Generic.IEnumerable<EstimateProjectListDisplayItem>>();
    public ILiveData<System.Collections.Generic.IEnumerable<EstimateProjectListDisplayItem>> Assignments { get { return _assignments; } }

    private readonly MutableLiveData<Bundle> _dataForVendor = new MutableLiveData<Bundle>();
    public ILiveData<Bundle> DataForVendor { get { return _dataForVendor; } }

    public void LoadLocalAssignments()
    {
      // PostValue is used because the work runs on a thread-pool task; LiveData delivers the
      // posted value to observers on the main thread.
      Task.Run(() =>
      {
        ModelManager.RefreshLocalProjectListModel(GlobalXm8StateWrapper.Xm8State);

        var projectListModel = ModelManager.LocalProjectListModel;
        // The filter keeps assignments only, with ShowEstimates and ShowFemaFloods turned off.
        // OfType then drops any item that is not an EstimateProjectListDisplayItem. Because OfType
        // is deferred, the sequence is enumerated only when the observer calls ToList.
        var filter = new ProjectFilterModel(ProjectFilterType.OutsideVendor)
        {
          ShowAssignments = true,
          ShowEstimates = false,
          ShowFemaFloods = false
        };
        projectListModel.ApplyFilter(filter.FilterDoc);

        var assignments = projectListModel.FilteredItems.OfType<EstimateProjectListDisplayItem>();
        _assignments.PostValue(assignments);
      });
    }

    public void GetAssignmentDataBundleForVendor(EstimateProjectListDisplayItem item)
    {
      Task.Run(() =>
      {
        // A fresh helper is built for each request from the global state, and the resulting bundle
        // is posted unchanged.
        var vendorHelper = new VendorDataHelper(new Xm8EstimateOperations(GlobalXm8StateWrapper.Xm8State));
        var bundle = vendorHelper.GetAssignmentDataForVendor(item);
        _dataForVendor.PostValue(bundle);
      });
    }
  }
}
