/*
 * Shows a bulk item edit screen with four dropdowns: activity, coverage, sublimit and labor
 * minimum. OnCreateView inflates the layout, finds each spinner and sets its title. OnStart takes
 * the activity's EditItemViewModel and its bulk details and pricing sub-models, and subscribes one
 * callback to each of three data sources with this fragment as owner. Each callback fills, shows
 * or hides its spinner. User picks go back to the view models as positions. The coverage and
 * sublimit spinners depend on whether the current project shows coverages.
 */
using Android.OS;
using Android.Views;
using Android.Support.V4.App;

using Shared.Project.ItemEntry;
using Shared.Res;
using Shared.Logging;

using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Extensions;
using EldeRex.Items.ItemDetails.ViewModels;
using EldeRex.Items.ItemDetails.ViewModels.Data;
using System.Linq;

using Ixdalor.Helpers.States;


namespace EldeRex.Items.ItemDetails
{
	/// <summary>
	/// Fragment for item bulk details
	/// </summary>
	public class BulkItemDetailsFragment : Fragment
	{
		public const string FragmentTag = "com.fendanex.jalterel.fragments.BulkItemDetailsFragment";

		private const string ItemValuesKey = "ItemValuesKey";

		/// <summary>
		/// Spinner fields are assigned in OnCreateView, which Android calls before OnStart, so they
		/// exist by the time the observers below are registered.
		/// </summary>
		XactSpinner _actSpinner;
		XactSpinner _coverageSpinner;
		XactSpinner _sublimitSpinner;
		XactSpinner _laborMinimumSpinner;

		/// <summary>
		/// These view model references are set fresh in OnStart and are used by the selection
		/// listeners to write back user choices.
		/// </summary>
		EditItemViewModel _editViewModel;
		BulkItemDetailsViewModel _detailsViewModel;
		ItemPricingViewModel _pricingViewModel;

		public override void OnStart()
		{
			base.OnStart();
			// Pairs with LeftPage in OnStop, so every start and stop of this fragment is logged as
			// entering and leaving the item details page.
			NavigationLogger.EnteredPage(NavigationPage.ItemsDetails);

			// setup the vm
			_editViewModel = Activity.GetViewModel<EditItemViewModel>();
			// OnItemLoaded fills only the activity and coverage spinners; sublimits and labor
			// minimums come from their own sources below.
			_editViewModel.ItemModel.Observe(this, OnItemLoaded);

			// The sublimit and pricing sub-models are read through the edit view model, so they
			// are obtained only after it is resolved.
			_detailsViewModel = _editViewModel.BulkDetailsViewModel;
			_detailsViewModel.Sublimits.Observe(this, OnSublimitsLoaded);

			_pricingViewModel = _editViewModel.PricingViewModel;
			_pricingViewModel.LaborMinsData.Observe(this, OnLaborMinimumsLoaded);
		}

		public override void OnStop()
		{
			base.OnStop();
			NavigationLogger.LeftPage(NavigationPage.ItemsDetails);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// attachToRoot is false because the fragment manager attaches the returned view to the
			// container itself.
			View view = inflater.Inflate(Resource.Layout.fragment_bulk_item_details, container, false);

			CreateActivityControl(view);
			CreateCoveragesControl(view);
			CreateSublimitsControl(view);
			CreateLaborMininumsControl(view);

			return view;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Without a retained instance the fragment is rebuilt on configuration changes, and
			// OnStart then fetches the view models and re-subscribes.
			RetainInstance = false;
		}

		#region SECTION - Control Setup
		private void CreateActivityControl(View view)
		{
			_actSpinner = view.FindViewById<XactSpinner>(Resource.Id.itemDetailsBulkActDropdown);
			_actSpinner.Title = RS.LBL_ACT;
		}

		private void CreateCoveragesControl(View view)
		{
			_coverageSpinner = view.FindViewById<XactSpinner>(Resource.Id.itemDetailsBulkCoverageDropdown);
			_coverageSpinner.Title = RS.LBL_COVERAGE;
		}

		private void CreateSublimitsControl(View view)
		{
			_sublimitSpinner = view.FindViewById<XactSpinner>(Resource.Id.itemDetailsBulkSublimitDropdown);
			_sublimitSpinner.Title = RS.SUBLIMITS;
		}
		#endregion

		#region SECTION - Control Load/Set
		private void OnItemLoaded(Shared.Project.ItemEntry.AbstractItemDetailModel itemModel)
		{
			// Any model that is not a BulkEditItemDetailModel makes the as-cast yield null, and
			// the spinners are left untouched.
			var bulkItem = itemModel as BulkEditItemDetailModel;
			if (bulkItem != null)
			{
				LoadActivityIntoView(bulkItem);

				LoadCoveragesIntoView(bulkItem);
			}
		}

		private void OnSublimitsLoaded(ISublimitsData sublimitsData)
		{
			var sublimitNames = sublimitsData.SublimitNames;
			// The spinner is shown only when coverages are enabled and at least one sublimit name
			// exists. For example, an empty name list hides it even when coverages are on.
			if (ModelManager.CurrentProjectModel.ShouldShowCoverages && sublimitNames.Any())
			{
				_sublimitSpinner.Visibility = Android.Views.ViewStates.Visible;
				_sublimitSpinner.SetOptions(sublimitNames);
				_sublimitSpinner.SetSelection(sublimitsData.SelectedSublimitName);
				// The listener is attached only after the options and the current selection are
				// set.
				_sublimitSpinner.SetListener(new XactSpinnerActionListener
				{
					OnItemSelectedAction = (sender, value, position) => OnSublimitSelected(position),
				});
			}
			else
			{
				_sublimitSpinner.Visibility = Android.Views.ViewStates.Gone;
			}
		}

		private void LoadActivityIntoView(BulkEditItemDetailModel bulkItem)
		{
			// With no available activity descriptions there is nothing to pick, so the spinner is
			// removed from the layout with Gone rather than left blank.
			if (bulkItem.AvailableActivityDescriptions.Count == 0)
			{
				_actSpinner.Visibility = Android.Views.ViewStates.Gone;
			}
			else
			{
				// we always want to show even if it only has one activity type and
				// that be deselected.
				_actSpinner.Visibility = Android.Views.ViewStates.Visible;

				_actSpinner.HasHint = false;
				// HasInitialDeselectedOption adds a placeholder entry labeled with the
				// multiple-values text, with no hint shown. It stands for items whose activity
				// differs.
				_actSpinner.SetOptions(bulkItem.AvailableActivityDescriptions, SpinnerSelectionState.HasInitialDeselectedOption, RS.MULTIPLE_VALUES);
				_actSpinner.SetSelection(bulkItem.ActivityDescription);

				_actSpinner.SetListener(new XactSpinnerActionListener()
				{
					OnItemSelectedAction = (sender, value, position) =>
					{
						// The raw position goes straight to the view model. Unlike coverage and
						// sublimit, there is no check for the placeholder entry here.
						_detailsViewModel.UpdateActivityIndex(position);
					},
				});
			}
		}

		private void LoadCoveragesIntoView(BulkEditItemDetailModel bulkItem)
		{

			// The coverage spinner is hidden whenever the project does not show coverages,
			// regardless of the item's coverage list.
			if (ModelManager.CurrentProjectModel.ShouldShowCoverages)
			{
				_coverageSpinner.HasHint = false;
				_coverageSpinner.SetOptions(bulkItem.Coverages, SpinnerSelectionState.HasInitialDeselectedOption, RS.MULTIPLE_VALUES);
				_coverageSpinner.SetSelection(bulkItem.SelectedCoverageDescription);
				_coverageSpinner.SetListener(new XactSpinnerActionListener
				{
					OnItemSelectedAction = (sender, value, position) => OnCoverageSelected(position),
				});
			}
			else
			{
				_coverageSpinner.Visibility = Android.Views.ViewStates.Gone;
			}
		}
		#endregion

		#region Click Handlers
		/// <summary>
		/// The check reads the spinner's current state through IsDeselectedOption rather than
		/// inspecting the position argument.
		/// </summary>
		private void OnCoverageSelected(int position)
		{
			// Deselected option doesn't mean anything, so don't call apply on it and do nothing.
			if (!_coverageSpinner.IsDeselectedOption())
				_detailsViewModel.UpdateCoverageIndex(position);
		}

		/// <summary>
		/// The same guard as for coverage: a selection of the multiple-values placeholder leaves
		/// the sublimit unchanged in the view model.
		/// </summary>
		private void OnSublimitSelected(int position)
		{
			// Deselected option doesn't mean anything, so don't call apply on it and do nothing.
			if (!_sublimitSpinner.IsDeselectedOption())
				_detailsViewModel.UpdateSublimitIndex(position);

		}
		#endregion

		#region SECTION - Laubor Minimums
		private void CreateLaborMininumsControl(View parentView)
		{
			_laborMinimumSpinner = parentView
				.FindViewById<XactSpinner>(Resource.Id.itemDetailsLaborMinimumsDropdown);
			_laborMinimumSpinner.Title = RS.LABOR_MINIMUM;
		}

		/// <summary>
		/// When ShowLaborMinimums is false the spinner is hidden and no options or listener are
		/// set.
		/// </summary>
		private void OnLaborMinimumsLoaded(ILaborMinimumsData laborMinData)
		{
			if (laborMinData.ShowLaborMinimums)
			{
				LoadLaborMinsIntoView(laborMinData);
			}
			else
			{
				_laborMinimumSpinner.Visibility = Android.Views.ViewStates.Gone;
			}
		}

		private void LoadLaborMinsIntoView(ILaborMinimumsData laborMinData)
		{
			// Don't send out listeners while updating
			_laborMinimumSpinner.SetListener(null);
			// The spinner is made visible on every load because an earlier load may have set it to
			// Gone.
			_laborMinimumSpinner.Visibility = Android.Views.ViewStates.Visible;

			// In multi-value mode the multiple-values placeholder is the starting entry and no
			// index is selected. In single-value mode the hint is shown and
			// SelectedLaborMinimumIndex is selected.
			if (laborMinData.IsMultiValue)
			{
				_laborMinimumSpinner.HasHint = false; 
				_laborMinimumSpinner.SetOptions(laborMinData.LaborMinimums, SpinnerSelectionState.HasInitialDeselectedOption, RS.MULTIPLE_VALUES);
			}
			else
			{
				_laborMinimumSpinner.HasHint = true;
				_laborMinimumSpinner.SetOptions(laborMinData.LaborMinimums);
				_laborMinimumSpinner.SetSelection(laborMinData.SelectedLaborMinimumIndex);
			}

			// The new listener replaces the null set above, so it only receives selections made
			// after the options are in place.
			_laborMinimumSpinner.SetListener(new XactSpinnerActionListener{
				OnItemSelectedAction = ((XactSpinner spinner, string value, int position) =>
				{
					// The position is passed to the pricing view model as is, not to the bulk
					// details view model.
					_pricingViewModel.UpdateLaborMinIndex(position);
				}),
			});
		}
		#endregion
	}
}
