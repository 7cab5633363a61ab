/*
 * Drives the pricing section of a project-editing screen as a list of field states: price list,
 * checkpoint price list, tax jurisdiction, contractor/homeowner price and new construction. The
 * constructor builds one state per id in StateIdList.PricingStates and routes each value change to
 * OnFieldValChanged. Init fills every state through PricingViewManagerHelper, re-attaches a
 * surviving reprice dialog and asks the view to refresh through UpdateStates. Clicks on the
 * price-list fields send a local broadcast, and a click on tax jurisdiction goes to
 * EditProjectActivity. PriceListLoaded and OnTaxJurisdictionChanged repopulate the affected states
 * and pass their ids to UpdateState. Steps that need an activity or fragment manager go through
 * SetContextProvider's provider and check it for null.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Widget;

using Shared.Res;

using Jalterel.Core.ResourceStrings.Data;

using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Interfaces;
using static EldeRex.AndroidShared.ModelManager;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.ViewManagers;

using Ixrerio.Interface.ITables;


using System;
using System.Collections.Generic;
using System.Linq;

using Ixdalor.Helpers.States;
using Ixdalor.Helpers.States.Factories;
using RS = Shared.Res.RS;

namespace EldeRex.ClaimInfo.Pricing
{
	public class PricingViewManager : IStateViewManager, IFieldStateEventListener, IPriceListLoadListener,
		TaxJurisdiction.TaxJurisdictionFragment.IOnTaxJurisdictionChangedListener
	{
		private const string ContractorHomeownerRepriceDialogTag = "ContractorHomeownerRepriceDialog";

		/// <summary>
		/// Request code that HandleActivityResult matches, together with a "TaxJurisdiction" extra
		/// on the result.
		/// </summary>
		public const int TaxJurisdictionCode = 84;

		/// <summary>
		/// Built once in the constructor; GetStateForId finds entries by Id with SingleOrDefault,
		/// so a duplicated id makes lookups throw.
		/// </summary>
		private List<IState> _states;

		private IContextProvider _contextProvider;

		private readonly PricingViewManagerHelper _pricingHelper;

		public PricingViewManager(PricingViewManagerHelper pricingHelper)
		{
			_pricingHelper = pricingHelper;

			_states = GenerateStatesList();
		}

		/// <summary> Presenter states </summary>
		public IList<IState> States
		{
			get
			{
				return _states;
			}
		}

		/// <summary>
		/// Assigned by the view and invoked with a null-conditional call, so leaving it unset is
		/// harmless.
		/// </summary>
		public Action UpdateStates { get; set; }

		public Action<string> UpdateState { get; set; }

		public void Init()
		{
			// States must be filled before UpdateStates runs so the view reads populated values.
			_states.ForEach(PopulateState);

			// Stop the dialog from disappearing on orientation change.
			ReconnectDialogsIfNeeded();
			UpdateStates?.Invoke();
		}

		public void SetContextProvider(IContextProvider contextProvider)
		{
			_contextProvider = contextProvider;
		}

		public bool ManagesField(string id)
		{
			return StateIdList.PricingStates.Contains(id);
		}

		public void OnFieldClicked(IFieldState fieldState, Android.OS.Bundle data)
		{
			switch (fieldState.Id)
			{
				case "INSPECT_PRM_PRICE_LIST":
					OnPriceListClicked(isCheckpoint: false);
					break;
				case "INSPECT_PRM_CHK_PRICE_LIST":
					OnPriceListClicked(isCheckpoint: true);
					break;
				case "Inspect_ValidTaxJurisdiction":
					OnTaxJurisdictionClicked();
					break;
			}
		}

		public void OnFieldFocusChanged(IFieldState fieldState, bool hasFocus)
		{
		}

		public void Save()
		{
			// Only NewConstructionField is written here. Contractor price is saved as soon as it
			// changes, and SaveField has nothing to save for the other three fields.
			SaveField(GetStateForId("NewConstructionField"));
		}

		public bool HandleBroadcastReceived(Intent intent)
		{
			return false;
		}

		public bool HandleActivityResult(int requestCode, int resultCode, Intent data)
		{
			// Tax jurisdiction fragment changed.  Only used when TaxJurisdictionFragment was not in a dialog
			// box, but when it was an embedded fragment.
			if (requestCode == TaxJurisdictionCode && data != null && data.HasExtra("TaxJurisdiction"))
			{
				OnTaxJurisdictionChanged(data?.GetStringExtra("TaxJurisdiction"));
				// Returning true tells the caller this result has been consumed.
				return true;
			}
			return false;
		}

		public void ClearErrors()
		{
			_states.ForEach(state =>
			{
				if (state is IFieldState fieldState)
				{
					fieldState.Error = null;
				}
			});
		}

		private IState GetStateForId(string id)
		{
			// Returns null when no state has the id and throws InvalidOperationException when more
			// than one does.
			return _states.SingleOrDefault(state => state.Id == id);
		}

		private void OnFieldValChanged(string fieldId)
		{
			switch (fieldId)
			{
				case "ContractorPriceField":
					OnContractorPriceChanged(GetStateForId(fieldId));
					break;
			}
		}

		private List<IState> GenerateStatesList()
		{
			var states = new List<IState>();
			var pricingStateFactory = new PricingStateFactory();

			foreach (var fieldId in StateIdList.PricingStates)
			{
				var fieldState = pricingStateFactory.CreateField(fieldId);
				// Every created state reports value changes here, but OnFieldValChanged acts only
				// on ContractorPriceField.
				fieldState.ValChanged = OnFieldValChanged;
				states.Add(fieldState);
			}

			return states;
		}

		/// <summary>
		/// Given a current field, updates its value.
		/// </summary>
		private void PopulateState(IState field)
		{
			switch (field.Id)
			{
				case "INSPECT_PRM_PRICE_LIST":
					_pricingHelper.PopulatePriceList(field);
					break;
				case "INSPECT_PRM_CHK_PRICE_LIST":
					_pricingHelper.PopulateCheckpointPriceList(field);
					break;
				case "Inspect_ValidTaxJurisdiction":
					_pricingHelper.PopulateTaxJurisdiction(field);
					break;
				case "ContractorPriceField":
					_pricingHelper.PopulateContractorPrice(field);
					break;
				case "NewConstructionField":
					_pricingHelper.PopulateNewConstruction(field);
					break;
				default:
					// A pricing id with no case here throws, so adding an id to the list needs a
					// matching case; ids outside the list are ignored.
					if (StateIdList.PricingStates.Contains(field.Id))
					{
						throw new NotImplementedException("The field " + field.Id + " has not been implemented yet.");
					}
					break;
			}
		}

		private void SaveField(IState field)
		{
			if (field == null)
			{
				return;
			}
			switch (field.Id)
			{
				case "INSPECT_PRM_PRICE_LIST":
				case "INSPECT_PRM_CHK_PRICE_LIST":
				case "Inspect_ValidTaxJurisdiction":
					break;
				case "ContractorPriceField":
					_pricingHelper.SaveContratorPrice(field);
					break;
				case "NewConstructionField":
					_pricingHelper.SaveNewConstruction(field);
					break;
				default:
					// Same rule as in PopulateState: every pricing id needs a case, even one that
					// only breaks.
					if (StateIdList.PricingStates.Contains(field.Id))
					{
						throw new NotImplementedException("The field " + field.Id + " has not been implemented yet.");
					}
					break;
			}
		}

		private void OnContractorPriceChanged(IState state)
		{
			var ctx = _contextProvider?.GetActivityContext();

			// Verify that there's a selected price list. If not, inform the user and don't
			// let the toggle change.
			if (ctx != null && _pricingHelper.PricingModel.PLKeyObj.IsNullOrEmpty())
			{
				UiDisplayUtil.MakeCenteredToast(ctx, RS.LBL_NO_PRICE_LIST_SELECTED, ToastLength.Long).Show();
				// Reloading from the model overwrites the user's toggle with the stored value, and
				// UpdateState redraws the field, so the checkbox snaps back.
				PopulateState(state);
				UpdateState?.Invoke(state.Id);
				return;
			}

			// Handle in a delegate object to persist when the activity is rebuilt
			// (like during device orientation change).

			SaveField(GetStateForId("ContractorPriceField"));

			var contractorPriceField = state.ToCheckboxFieldState();

			var fragMan = _contextProvider?.GetFragmentManager();

			// Verify that there's items to reprice and ask to reprice if necessary.
			if (_pricingHelper.PricingModel.SumItemsCount > 0)
			{
				// The title is CONTRACTOR_PRICE when checked and HOMEOWNER_PRICE otherwise. The
				// negative button gets no handler, so keeping prices only dismisses the dialog.
				var dialog = XactMessageDialogFragment.CreateDismissing(
					contractorPriceField.Val ? RS.CONTRACTOR_PRICE : RS.HOMEOWNER_PRICE,
					RS.REPRICE_ITEMS,
					RS.MOBILE_REPRICE, RS.KEEP_PRICES,
					null, null,
					true);
				dialog.OnPositiveButton = bundle =>
				{
					OnContractorHomeownerReprice();
				};
				// This tag lets ReconnectDialogsIfNeeded find the dialog again after the activity
				// is recreated.
				dialog.Show(fragMan, ContractorHomeownerRepriceDialogTag);
			}
		}

		private void OnPriceListClicked(bool isCheckpoint)
		{
			var intent = new Intent("select_price_list");
			// The CheckPoint extra tells the receiver of "select_price_list" which of the two
			// lists to pick.
			intent.PutExtra("CheckPoint", isCheckpoint);
			LocalBroadcastManager.GetInstance(XactApplication.Instance).SendBroadcast(intent);
		}

		private void OnTaxJurisdictionClicked()
		{
			(_contextProvider?.GetActivityContext() as EditProjectActivity)?.NotifyEditTaxJurisdiction();
		}

		/// <summary>
		/// Reprice the items after getting the final Contractor/Homeowner price state.
		/// </summary>
		private void OnContractorHomeownerReprice()
		{
			// The grand total is read before and after the reprice so the toast can show both
			// amounts.
			var beforeGt = _pricingHelper.GetFormattedGrandTotal();

			var contractorPriceField = GetStateForId("ContractorPriceField")?.ToCheckboxFieldState();

			// Checked (contractor) passes false and unchecked (homeowner) passes true.
			// SaveEstimate then recalculates totals, so the second read gets the new amount.
			_pricingHelper.PricingModel.AllItemsFixedBy(!contractorPriceField.Val);
			_pricingHelper.SaveEstimate();

			var afterGt = _pricingHelper.GetFormattedGrandTotal();

			var ctx = _contextProvider?.GetActivityContext();
			if (ctx != null)
			{
				var message = RS.MSG_REPRICE_FINISHED(beforeGt, afterGt);
				UiDisplayUtil.MakeCenteredToast(ctx, message, ToastLength.Long).Show();
			}
		}

		/// <summary>
		/// Reconnects any persisted dialogs to events. Used during orientation change.
		/// </summary>
		private void ReconnectDialogsIfNeeded()
		{
			var fragMan = _contextProvider?.GetFragmentManager();
			if (fragMan != null)
			{
				var repriceDialog = fragMan.FindFragmentByTag(ContractorHomeownerRepriceDialogTag) as XactMessageDialogFragment;
				if (repriceDialog != null)
				{
					// Points the positive button at this manager, so a dialog that survived
					// recreation still triggers the reprice.
					repriceDialog.OnPositiveButton = bundle =>
					{
						OnContractorHomeownerReprice();
					};
				}
			}
		}

		public void PriceListLoaded(PriceListKey plKey, bool isCheckPoint)
		{
			// Chooses which of the two price-list fields to refresh.
			var fieldId = isCheckPoint ? "INSPECT_PRM_CHK_PRICE_LIST" : "INSPECT_PRM_PRICE_LIST";
			var taxJurId = "Inspect_ValidTaxJurisdiction";

			var state = GetStateForId(fieldId) as IFieldState;
			if (state != null)
			{
				PopulateState(state);
				state.Error = null;
				UpdateState?.Invoke(fieldId);

				// Update the TaxJurisdiction state as well so that the price list failed error is cleared.
				PopulateState(GetStateForId(taxJurId));
				UpdateState?.Invoke(taxJurId);
			}
		}

		public void OnTaxJurisdictionChanged(string taxJurisdiction)
		{
			var taxJurisdictionFieldId = "Inspect_ValidTaxJurisdiction";

			var taxJurField = GetStateForId(taxJurisdictionFieldId) as IFieldState;

			if (taxJurField != null)
			{
				// The error is cleared before repopulating, so the refreshed field shows no stale
				// message.
				taxJurField.Error = null;
				PopulateState(taxJurField);
				UpdateState?.Invoke(taxJurisdictionFieldId);
			}
		}
	}
}
