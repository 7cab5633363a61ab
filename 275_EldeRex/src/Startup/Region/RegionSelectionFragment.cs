/*
 * Lists the known regions as radio items and keeps the chosen display name across recreation. On
 * confirm it stores the matching application region, applies the region setup, resets sign-in
 * state and notifies the hosting activity. The initial selection comes from saved state, then from
 * a selection this instance already holds, and otherwise from the device culture.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Jalterel.Core.Project;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Controls;
using Android.Views;
using Core.Sys;
using Shared.Logging;
using Shared.Util;
using ApplicationRegionEnum = Core.Data.ApplicationRegionEnum;

namespace EldeRex.Startup.Region
{
	public class RegionSelectionFragment : Fragment, XactBottomButtonBar.VelroFenBottomButtonBarListener, IRadioItemSelectedListener
	{
		const string SelectedRegionKey = "SelectedRegion";

		private Regions _regions;
		private string _selectedRegion;

		private IRegionSelectedListener _regionSelectedListener;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			_regions = new Regions();
			var view = inflater.Inflate(Resource.Layout.Fragment_Region_Selection, container, false);

			var header = view.FindViewById<XactPageHeader>(Resource.Id.header);
			header.Title = Shared.Res.RS.REGION_SELECTION;
			header.ContentDescription = Resources.GetString(Resource.String.null_state_region_selection);

			var bottomBar = view.FindViewById<XactBottomButtonBar>(Resource.Id.bottomBar);
			bottomBar.SetListener(this);
			bottomBar.ConfirmText = Shared.Res.RS.NEXT;

			var adapter = new RadioAdapter(_regions.DisplayNames);
			adapter.SetOnItemSelectedListener(this);

			var regionList = view.FindViewById<RecyclerView>(Resource.Id.region_selection_list);
			var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
			regionList.SetLayoutManager(layoutManager);
			regionList.SetAdapter(adapter);

			// Saved state wins. Otherwise a selection already held by this instance is kept if it
			// names a listed region, and only a null or unknown value falls back to the region
			// derived from the current culture.
			if (savedInstanceState != null)
			{
				_selectedRegion = savedInstanceState.GetString(SelectedRegionKey);
			}
			else
			{
				if (!_regions.DisplayNames.Contains(_selectedRegion))
				{
					_selectedRegion = _regions.GetRegionDisplayName(Cultures.Current);
				}
			}

			adapter.SetItemSelected(_selectedRegion);

			return view;
		}

		public override void OnStart()
		{
			NavigationLogger.EnteredPage(Shared.Logging.NavigationPage.RegionSelection);
			base.OnStart();
		}

		public override void OnStop()
		{
			NavigationLogger.LeftPage(Shared.Logging.NavigationPage.RegionSelection);
			base.OnStop();
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			// Only the display name is saved; it is mapped back to an application region on
			// confirm.
			outState.PutString(SelectedRegionKey, _selectedRegion);
		}

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);

			// The listener is optional: if the host does not implement it, confirming still saves
			// the region but navigates nowhere.
			if (context is IRegionSelectedListener)
			{
				_regionSelectedListener = (IRegionSelectedListener)context;
			}
		}

		public override void OnDetach()
		{
			base.OnDetach();
			_regionSelectedListener = null;
		}

		private Shared.Logging.Region GetRegionForLogging(ApplicationRegionEnum region)
		{
			switch (region)
			{
				case ApplicationRegionEnum.NorthAmerica: return Shared.Logging.Region.NorthAmerica;
				case ApplicationRegionEnum.Europe: return Shared.Logging.Region.Europe;
				// Australia covers both Australia and New Zealand, and both are logged as Australia.
				case ApplicationRegionEnum.Australia: return Shared.Logging.Region.Australia;
				// Values without a logging counterpart are reported as Unknown.
				default: return Shared.Logging.Region.Unknown;
			}
		}

		public void OnItemSelected(string selectedItem, int position)
		{
			_selectedRegion = selectedItem;
		}

		public void OnConfirmButtonClicked()
		{
			// Expects the selection to match one of the listed display names, because the lookup
			// reads ApplicationRegion from the matching entry.
			var appEnum = _regions.DisplayNameToApplicationRegion(_selectedRegion);
			AndroidShared.Preferences.Instance.ApplicationRegion = (int)appEnum;
			RegionUtil.SetupRegionFromApplicationRegionEnum(appEnum);
			SettingsLogger.RegionChanged(GetRegionForLogging(appEnum));

			// Changing region ends the current session: the user is marked logged out, the initial
			// profile sync has to run again and the base URL is cleared, so StartupActivity routes
			// through the login wizard next.
			var preferences = AndroidShared.Preferences.Instance;
			preferences.IsLoggedIn = false;
			preferences.UserLoggedOut = true;
			preferences.HasPerformedInitialProfileSync = false;
			preferences.ClearBaseUrl();

			_regionSelectedListener?.OnRegionSelected();
		}

		public void OnCancelButtonClicked()
		{
		}
	}
}
