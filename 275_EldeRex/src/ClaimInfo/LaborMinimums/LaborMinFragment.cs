/*
 * Edits a project's labor minimums: the viewer shows the minimums in use, and a second list shows
 * unused price list minimums that can be added. LaborMinimumModel holds both sets and the search
 * text. Each change is written to the model and then the lists are refreshed from it. The floating
 * button turns on the EditSwitcher's edit mode. Picking an available item, or pressing back, turns
 * it off again. Amounts are edited through a currency dialog, and removals are confirmed through a
 * message dialog whose bundle carries the entry id. The search query is kept across recreation in
 * saved state.
 */
using Android.OS;
using Android.Support.Design.Widget;
using SearchView = Android.Support.V7.Widget.SearchView;
using Android.Views;
using Android.Widget;
using Shared.Logging;
using Shared.Project;
using Shared.Res;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Utilities;
using System;
using EldeRex.AndroidShared;

namespace EldeRex.ClaimInfo.LaborMinimums
{
	public class LaborMinFragment : BaseEditProjectFragment, SearchView.IOnQueryTextListener,
		IMenuItemOnActionExpandListener, ILaborMinViewerListener, XactCurrencyDialog.ICurrencyDialogListener,
		IBackButtonListener, View.IOnClickListener
	{
		#region Constants

		public const string FragmentTag = "EldeRex.fragments.LaborMinFragment";
		private const string LaborMinEditTag = FragmentTag + ".LaborMinEdit";
		/// <summary>
		/// The delete dialog is found again by this tag after recreation so that its callback can
		/// be reattached.
		/// </summary>
		private const string LaborMinDeleteTag = FragmentTag + ".LaborMinDelete";
		private const string LaborMinIdKey = FragmentTag + ".LaborMinId";

		private const string SearchQueryKey = "SearchQuery";

		#endregion

		#region Private Member Variables

		private LaborMinimumModel _laborMinModel;

		private TextView _emptyView;
		private EldeRex.AndroidShared.Controls.XactLaborMinViewer _laborMinList;
		private ListView _availableLaborMinList;
		private XactAdapter<LaborMinimumItem> _availableLaborMinAdapter;
		private FloatingActionButton _fab;
		private IEditSwitcherListener _editSwitcherListener;
		private EditSwitcher _listSwitcher;
		/// <summary>
		/// The currency dialog returns only an amount, so the id of the entry being edited is held
		/// here until OnSave.
		/// </summary>
		private int _cachedLaborMinId;
		/// <summary>
		/// Copied from the switcher in SaveData and applied again in OnCreateView, so a rebuilt
		/// view keeps its edit mode.
		/// </summary>
		private bool _cachedEditMode;

		private string _searchQuery;
		private SearchView _searchView;

		#endregion

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			_laborMinModel = new LaborMinimumModel(ModelManager.CurrentProjectModel.EDPL, true);

			// Each Refresh on the adapter pulls fresh data through OnDataRefresh from the model's
			// unused minimums.
			_availableLaborMinAdapter = new XactAdapter<LaborMinimumItem>(Activity, new AvailableLaborMinListViewInflater())
			{
				OnDataRefresh = RefreshAvailableLaborMinAdapterData
			};

			// Needed so that OnCreateOptionsMenu runs and the search item gets wired.
			HasOptionsMenu = true;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.fragment_labor_min, container, false);

			_emptyView = view.FindViewById<TextView>(Resource.Id.empty_view);

			_laborMinList = view.FindViewById<EldeRex.AndroidShared.Controls.XactLaborMinViewer>(Resource.Id.labor_min_list);
			_laborMinList.SetListener(this);
			_laborMinList.Visibility = ViewStates.Visible;

			_availableLaborMinList = view.FindViewById<ListView>(Resource.Id.available_labor_min_list);
			_availableLaborMinList.Adapter = _availableLaborMinAdapter;
			_availableLaborMinList.ItemClick += OnAvailableLaborMinItemClicked;

			_listSwitcher = view.FindViewById<EditSwitcher>(Resource.Id.list_switcher);
			_listSwitcher.EditMode = _cachedEditMode;
			if (_cachedEditMode)
			{
				// Tells the listener about the restored edit mode, because no switch event happens
				// when it is restored.
				_editSwitcherListener?.OnChangeEditMode(true);
			}

			_fab = view.FindViewById<FloatingActionButton>(Resource.Id.fab);
			_fab.SetOnClickListener(this);

			var scrollView = view.FindViewById<ScrollView>(Resource.Id.item_scroll_view);
			var fabSpace = view.FindViewById(Resource.Id.fab_space);
			// Posting defers the work until after layout, when the scroll view and the spacer have
			// their sizes.
			scrollView.Post(() =>
			{
				_fab.DontCoverBottomOfScrollView(fabSpace);
				_fab.RequestLayout();
			});

			// A query already held in memory wins over the bundle. On a first creation the bundle
			// is null, so the query stays null.
			_searchQuery = string.IsNullOrEmpty(_searchQuery) ? savedInstanceState?.GetString(SearchQueryKey) : _searchQuery;

			return view;
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);

			// Reads the live query so text typed since the last change survives recreation;
			// without a search view the query already held is kept.
			_searchQuery = _searchView != null ? _searchView.Query : _searchQuery;
			outState.PutString(SearchQueryKey, _searchQuery);
		}


		public override void OnDestroyView()
		{
			base.OnDestroyView();
		}

		public override void OnResume()
		{
			base.OnResume();
			// A recreated dialog loses its delegate, so the positive-button handler is attached
			// again here.
			XactMessageDialogFragment messageDialog = FragmentManager.FindFragmentByTag(LaborMinDeleteTag) as XactMessageDialogFragment;
			if (messageDialog != null)
			{
				messageDialog.OnPositiveButton = HandleLaborMinDelete;
			}
		}

		public override void OnStart()
		{
			base.OnStart();

			NavigationLogger.EnteredPage(NavigationPage.LaborMinimums);
		}

		public override void OnStop()
		{
			base.OnStop();

			NavigationLogger.LeftPage(NavigationPage.LaborMinimums);
		}

		#region Override functions

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			var menuItem = menu?.FindItem(Resource.Id.search_labor_mins);

			menuItem?.SetTitle(RS.SEARCH_NO_DOTS);
			menuItem?.SetVisible(true);

			_searchView = menuItem?.ActionView as SearchView;
			if (_searchView != null)
			{
				menuItem.SetOnActionExpandListener(this);
				_searchView.SetOnQueryTextListener(this);

				// A saved query expands the search item and sets the text without submitting.
				// Setting the text fires OnQueryTextChange, which filters the lists again.
				if (!string.IsNullOrEmpty(_searchQuery))
				{
					menuItem.ExpandActionView();
					_searchView.SetQuery(_searchQuery, submit: false);
				}
			}
		}

		/// <summary>
		/// Runs on every resume: both lists are filled from the model.
		/// </summary>
		protected override void LoadData()
		{
			RefreshViews();
		}

		public override void SaveData()
		{
			// Only the edit mode is saved here. The minimums and amounts are written to the model
			// as they change.
			_cachedEditMode = _listSwitcher.EditMode;
		}

		#endregion

		#region Public properties

		public override string Tag => FragmentTag;

		public override string Title => RS.LABOR_MINIMUMS;

		public override int ContentDescriptionResId => Resource.String.title_labor_min;

		#endregion

		#region public functions

		public void SetEditSwitcherListener(IEditSwitcherListener listener)
		{
			_editSwitcherListener = listener;
		}

		#endregion

		#region Private helper functions

		private void RefreshViews()
		{
			// Refresh(true) reloads the available list through
			// RefreshAvailableLaborMinAdapterData. Then the viewer gets the model's estimate
			// minimums.
			_availableLaborMinAdapter.Refresh(true);
			_laborMinList.SetLaborMinList(_laborMinModel.EstimateMinimums);
		}

		private Android.Runtime.JavaList<LaborMinimumItem> RefreshAvailableLaborMinAdapterData()
		{
			return new Android.Runtime.JavaList<LaborMinimumItem>(_laborMinModel.UnusedPriceListMinimums);
		}

		#endregion

		#region Private event raisers

		private void OnAvailableLaborMinItemClicked(object sender, AdapterView.ItemClickEventArgs e)
		{
			// The model returns the added item for the viewer. The refresh then removes it from
			// the available list.
			LaborMinimumItem labor = _laborMinModel.AddLaborMinimum(_availableLaborMinAdapter[e.Position]);
			_laborMinList.Add(labor);
			_availableLaborMinAdapter.Refresh(true);
			_listSwitcher.EditMode = false;
			_editSwitcherListener?.OnChangeEditMode(false);
			// Rebuilds the options menu after leaving edit mode.
			Activity.InvalidateOptionsMenu();
			_fab.Visibility = ViewStates.Visible;
		}

		private void OnDeleteMinimum(int laborMinId, LaborMinimumItem item)
		{
			Bundle bundle = new Bundle();
			// The id travels in the dialog bundle so that HandleLaborMinDelete still knows the
			// entry after recreation.
			bundle.PutInt(LaborMinIdKey, laborMinId);

			var messageDialog = XactMessageDialogFragment.CreateDismissing(item.TranslatedDescription, RS.MSG_CONFIRM_REMOVE_LABOR_MINIMUM, RS.OK, RS.CANCEL, bundle, null, true);
			messageDialog.OnPositiveButton = HandleLaborMinDelete;
			messageDialog.Show(FragmentManager, LaborMinDeleteTag);
		}

		private void HandleLaborMinDelete(Bundle callbackData)
		{
			// The entry is looked up before Remove, because after removal the viewer can no longer
			// resolve the id. Its amount is set to zero before it goes back to the unused list.
			int minId = callbackData.GetInt(LaborMinIdKey);
			LaborMinimumItem item = _laborMinList.GetEntry(minId).Model;

			// delete cost...
			_laborMinModel.ModifyBaseAmount(item.ID, 0.0);

			// display entry as unused...
			_laborMinList.Remove(minId);

			// add back to the unused available labor minimums...
			_laborMinModel.RemoveLaborMinimum(item);
			_availableLaborMinAdapter.Refresh(true);
		}

		private void HandleLaborMinEdit(double currencyAmount)
		{
			// Uses the id stored by OnEditMinimumValue when the dialog was opened.
			LaborMinimumItem item = _laborMinList.GetEntry(_cachedLaborMinId).Model;
			_laborMinModel.ModifyBaseAmount(item.ID, currencyAmount);
			// Updates both the model and the item instance so that the viewer shows the new
			// amount.
			item.BaseAmount = currencyAmount;
			_laborMinList.Update(_cachedLaborMinId, item);
		}

		private void OnEditMinimumValue(int laborMinId, LaborMinimumItem model)
		{
			var dialog = XactCurrencyDialog.Create(model.BaseAmount, model.TranslatedDescription);

			_cachedLaborMinId = laborMinId;
			dialog.SetListener(this);
			dialog.Show(FragmentManager, LaborMinEditTag);
		}

		#endregion

		#region Implementation of IOnQueryTextListener

		public bool OnQueryTextChange(string newText)
		{
			// Filters on every keystroke by treating each change as a submit.
			OnQueryTextSubmit(newText);

			return true;
		}

		public bool OnQueryTextSubmit(string query)
		{
			// Before OnCreate the model is null, so the query is ignored and false is returned.
			if (_laborMinModel != null)
			{
				_laborMinModel.SearchText = query;
				RefreshViews();

				return true;
			}

			return false;
		}

		#endregion

		#region Implementation of IMenuItemActionExpandListener

		public bool OnMenuItemActionCollapse(IMenuItem item)
		{
			// Collapsing search clears the query so both lists show everything again.
			OnQueryTextSubmit(string.Empty);

			return true;                          // Return true to collapse action view
		}

		public bool OnMenuItemActionExpand(IMenuItem item)
		{
			return true;                          // Return true to expand action view
		}

		#endregion

		#region Implementation of ILaborMinViewerListener

		public void OnLaborMinClick(XactLaborMinViewer view, int laborMinId, LaborMinimumItem model)
		{
			OnEditMinimumValue(laborMinId, model);
		}

		public void OnDeleteEntry(XactLaborMinViewer view, int laborMinId, LaborMinimumItem model)
		{
			OnDeleteMinimum(laborMinId, model);
		}

		#endregion

		#region Implementation of ICurrencyDialogListener

		public void OnSave(double currencyAmount)
		{
			HandleLaborMinEdit(currencyAmount);
		}

		public void OnCancel()
		{
		}

		#endregion

		#region Implementation of IBackButtonListener

		public bool OnBackButton()
		{
			// Back always leaves edit mode and shows the button again. Returning true marks the
			// press as handled.
			_listSwitcher.EditMode = false;
			_editSwitcherListener?.OnChangeEditMode(false);
			_fab.Visibility = ViewStates.Visible;

			return true;
		}

		#endregion

		#region Implementation of Android.Views.View.IOnClickListener

		public void OnClick(View v)
		{
			// Entering edit mode hides the button until an item is picked or back is pressed.
			_listSwitcher.EditMode = true;
			_editSwitcherListener?.OnChangeEditMode(true);
			_fab.Visibility = ViewStates.Gone;
		}

		#endregion

		#region Subinterfaces

		/// <summary>
		/// Set through SetEditSwitcherListener and told each time the edit mode changes.
		/// </summary>
		public interface IEditSwitcherListener
		{
			void OnChangeEditMode(bool editMode);
		}

		#endregion
	}
}
