/*
 * Shows the pricing screen as a RecyclerView of states supplied by PricingViewManager, and
 * connects it to the activity's PriceListViewModel through a PriceListHelper. OnStart builds the
 * helper, adapter, load observer and local broadcast receiver and gives the view manager its
 * callbacks; OnStop undoes each of these, so they are live only while the fragment is started. A
 * loaded price list arrives either through the view model's PriceListLoaded event or through
 * IPriceListLoadListener, and both paths pass it to the view manager with the current checkpoint
 * flag. Selecting a price list begins with a local broadcast carrying SelectPriceListAction.
 */
using System;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.ViewManagers;
using EldeRex.AndroidShared.ViewManagers.Factories;
using Shared.Logging;
using Shared.Res;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.ViewHolders.Factories;
using Ixrerio.Interface.ITables;
using EldeRex.ClaimInfo.Pricing.TaxJurisdiction;
using Android.Content.PM;
using android = Android;

namespace EldeRex.ClaimInfo.Pricing
{
  public class PricingFragment :
    FlexibleUIFragment,
    VelroFenBroadcastReceiverListener,
    IPriceListLoadListener,
    TaxJurisdictionFragment.IOnTaxJurisdictionChangedListener,
    IContextProvider
  {
    public const string FragmentTag = "PricingFragment";
    public const string  SelectPriceListAction = "select_price_list";

    private RecyclerView          _recyclerView;
    private StateAdapter          _stateAdapter;
    private PricingViewManager _viewManager;
    private PriceListViewModel    _priceListViewModel;
    private PriceListHelper       _priceListHelper;
    private XactBroadcastReceiver _receiver;

    /// <summary>
    /// Set from the broadcast extra or the load-listener callback, and passed along with every load
    /// to the view manager.
    /// </summary>
    private bool _isCheckpoint;

    public override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);

      this.RetainInstance = false;
      // Created once for each fragment instance. Its listener is set only between OnStart and
      // OnStop.
      this._receiver = new XactBroadcastReceiver();
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      var view = inflater.Inflate(Resource.Layout.fragment_pricing, container, false);
      this._recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);
      var layoutManager = new LinearLayoutManager(this.Activity);
      this._recyclerView.SetLayoutManager(layoutManager);

      // Refreshes the project's price lists each time the view is built.
      ModelManager.CurrentProjectModel.Pricing.RefreshPriceLists();

      return view;
    }

    public override void OnAttach(Context context)
    {
      base.OnAttach(context);

      // The host activity must implement IStateViewManagerProvider, or attaching throws. If the
      // returned manager is not a PricingViewManager, the `as` cast leaves _viewManager null.
      var viewManagerProvider = context as IStateViewManagerProvider;
      if (viewManagerProvider == null)
        throw new Exception("Host Activity must implement IStateViewManagerProvider");

      this._viewManager = viewManagerProvider.GetViewManager(ViewManagerType.Pricing)
                          as PricingViewManager;
    }

    public override void OnStart()
    {
      base.OnStart();
      NavigationLogger.EnteredPage(NavigationPage.Pricing);

      // The view model is fetched through the activity.
      this._priceListViewModel = this.Activity.GetViewModel<PriceListViewModel>();
      // A new helper is created on each start and disposed in OnStop.
      this._priceListHelper    = new PriceListHelper(this, this.Activity.SupportFragmentManager, this.Activity, this._priceListViewModel);
      this._priceListHelper.SetupObserversAndListeners();

      this._stateAdapter = new StateAdapter(new StateViewHolderFactory(_viewManager),
                                            new StateSaverFactory());
      this._recyclerView.SetAdapter(this._stateAdapter);
      this._recyclerView.AddOnChildAttachStateChangeListener(new StateOnChildAttachStateChangeListener());

      // This observer is removed in OnStop.
      this._priceListViewModel.PriceListLoaded.Observe(this, this.HandlePriceListLoaded);

      this._receiver.SetListener(this);
      var filter = new IntentFilter();
      filter.AddAction(SelectPriceListAction);
      // LocalBroadcastManager.GetInstance resolves to the application context, so the
      // activity-based instance used in OnStop is the same one.
      LocalBroadcastManager.GetInstance(XactApplication.Instance)
                           .RegisterReceiver(this._receiver, filter);

      // The callbacks are wired before Init so that the view manager's first state updates reach
      // the adapter.
      this.SetupViewManager();
      this._viewManager.Init();
    }

    public override void OnStop()
    {
      base.OnStop();
      NavigationLogger.LeftPage(NavigationPage.Pricing);

      this._priceListViewModel.PriceListLoaded.RemoveObservers(this);
      this._priceListHelper.Dispose();

      LocalBroadcastManager.GetInstance(this.Activity)
                           .UnregisterReceiver(this._receiver);
      this._receiver.SetListener(null);
      this.CleanupViewManager();
    }

    #region   FlexibleUIFragment overrides
    public override string Tag
    {
      get { return FragmentTag; }
    }

    public override string Title
    {
      get { return RS.LBL_PRICING_TITLE; }
    }

    public override int ContentDescriptionResId
    {
      get { return Resource.String.accessibility_sidebar_pricing_button; }
    }

    public override IStateViewManager ViewManager
    {
      get
      {
        return this._viewManager;
      }
    }
    #endregion //FlexibleUIFragment overrides

    #region  Configure ViewManager
    private void SetupViewManager()
    {
      this._viewManager.SetContextProvider(this);
      this._viewManager.UpdateStates = this.UpdateStates;
      this._viewManager.UpdateState  = this.UpdateState;
      this._viewManager.ClearErrors();
    }

    private void CleanupViewManager()
    {
      this._viewManager.SetContextProvider(null);
      this._viewManager.UpdateStates = null;
      this._viewManager.UpdateState = null;
    }
    #endregion  //Configure ViewManager

    #region  State updates
    private void UpdateStates()
    {
      this._stateAdapter.SetStates(this._viewManager.States);
    }

    /// <summary>
    /// An unknown id is ignored. SingleOrDefault throws if two states share an id.
    /// </summary>
    private void UpdateState(string id)
    {
      var state = this._stateAdapter.States.SingleOrDefault(s => s.Id == id);
      if (state != null)
      {
        var index = this._stateAdapter.States.IndexOf(state);
        this._stateAdapter.NotifyItemChanged(index);
      }
    }
    #endregion  //State updates

    #region Helpers
    /// <summary>
    /// Parses the posted key string, updates the view manager with the stored checkpoint flag, then
    /// lets the helper check for a reprice.
    /// </summary>
    private void HandlePriceListLoaded(string plKeyString)
    {
      var plKey = PriceListKey.CreateFromString(plKeyString);
      this._viewManager?.PriceListLoaded(plKey, this._isCheckpoint);
      this._priceListHelper.CheckForReprice();
    }
    #endregion //Helpers

    #region  Interface implementations
    // VelroFenBroadcastReceiverListener
    public void OnReceive(Context context, Intent intent)
    {
      switch (intent.Action)
      {
          case SelectPriceListAction:
            // Reads the checkpoint flag from the extra, defaulting to false, and keeps it for the
            // later load notification.
            this._isCheckpoint = intent.GetBooleanExtra(PriceListViewModel.CheckPointKey, false);
            this._priceListHelper.SelectPriceList(this._isCheckpoint);
            break;
          // The filter registers only SelectPriceListAction, so this branch handles only
          // unexpected actions.
          default:
            System.Console.WriteLine("Intent Action registered but not handled! {0}", intent.Action);
            break;
      }
    }

    /// <summary>
    /// Implemented explicitly, so it is reached only through the IPriceListLoadListener interface.
    /// </summary>
    void IPriceListLoadListener.PriceListLoaded(PriceListKey plKey, bool isCheckPoint)
    {
      this._isCheckpoint = isCheckPoint;
      this._viewManager.PriceListLoaded(plKey, this._isCheckpoint);
    }

    // TaxJurisdictionFragment.IOnTaxJurisdictionChangedListener
    public void OnTaxJurisdictionChanged(String taxJurisdiction)
    {
      this._viewManager.OnTaxJurisdictionChanged(taxJurisdiction);
    }

#endregion //Interface implementations

#region  IContextProvider
    public bool IsAddedToContext()
    {
      return this.IsAdded;
    }

    public FragmentManager GetFragmentManager()
    {
      // Returns null while the fragment is not added to an activity.
      if (!IsAdded) return null;
      return this.FragmentManager;
    }

    public Context GetActivityContext()
    {
      // Returns null while the fragment is not added, so callers must handle a missing context.
      if (!IsAdded) return null;
      return this.Activity;
    }

    public void RequestPermission(string permission, int requestCode)
    {
    }

    public void LaunchActivityForResult(Intent intent, int requestCode)
    {
    }
    #endregion // IContextProvider
  }
}
