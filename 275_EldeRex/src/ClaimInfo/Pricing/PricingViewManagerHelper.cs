/*
 * Maps between the project's PricingModel and the pricing field states. Each Populate method casts
 * the generic IState to its typed form and sets the title, visibility, read-only flag, value and
 * Android view id. The two Save methods write checkbox values back to the model. SaveEstimate
 * recalculates totals and persists the estimate, and GetFormattedGrandTotal reads the last
 * calculated total, so the reprice flow reads it on both sides of SaveEstimate to get before and
 * after amounts.
 */
using Shared.Project;
using Shared.Res;
using Shared.Util;
using Shared.Xm8Operations;

using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;

using static EldeRex.AndroidShared.ModelManager;

using Ixrerio.Busi;
using Ixrerio.Interface.ITables;

using Ixdalor.Helpers.States;


namespace EldeRex.ClaimInfo.Pricing
{
	public class PricingViewManagerHelper
	{
		private ProjectModel _projectModel;

		private PricingModel _pricingModel;

		public PricingModel PricingModel
		{
			get
			{
				return _pricingModel;
			}
		}

		public PricingViewManagerHelper(ProjectModel projectModel)
		{
			_projectModel = projectModel;
			// The pricing model is captured once at construction, and later reads use this
			// reference.
			_pricingModel = projectModel.Pricing;
		}

		/// <summary> Get the formatted Grand total from the latest calculated values. </summary>
		/// <returns> The formatted Grand total. </returns>
		public string GetFormattedGrandTotal()
		{
			var displaySymbol = _pricingModel.GetCurrentCurrencySymbol();
			// Formatted to 2 decimal places from the last calculation, so call SaveEstimate first
			// to get a current total.
			return CurrencyUtil.GetFormattedCurrency(_projectModel.EstimateData.EstimateDoc.LastCalculatedGrandTotal, displaySymbol, 2);
		}

		/// <summary>
		/// This function calculates the current amounts and saves the project.
		/// </summary>
		public void SaveEstimate()
		{
			// Recalculate item amounts, sum amounts, and grandtotals.
			ProjectUtils.CalculateAndSetGrandTotalAmounts(_projectModel.EstimateData);

			var estimateOps = new Xm8EstimateOperations(Shared.Data.GlobalXm8StateWrapper.Xm8State);
			estimateOps.SaveEstimate(_projectModel.EstimateData);
		}

		public void PopulatePriceList(IState state)
		{
			var fieldState = state.ToPriceListFieldState();
			fieldState.Title = RS.PRICE_LIST;
			fieldState.Visible = true;
			fieldState.ReadOnly = false;
			// A null price-list key gives a null value.
			fieldState.Val = _pricingModel.PLKeyObj?.Name;
			fieldState.ViewId = Resource.Id.pricing_price_list;
		}

		public void PopulateCheckpointPriceList(IState state)
		{
			var fieldState = state.ToPriceListFieldState();
			fieldState.Title = RS.CHECKPOINT_PRICE_LIST;
			fieldState.Visible = true;
			fieldState.ReadOnly = _pricingModel.IsCheckPointPLReadOnly;
			fieldState.Val = _pricingModel.ChkPntPLKeyObj?.Name;
			fieldState.ViewId = Resource.Id.checklist_price_list;
		}

		public void PopulateTaxJurisdiction(IState state)
		{
			var fieldState = state.ToTaxJurisdictionFieldState();
			fieldState.Title = RS.LBL_TAX_JURISDICTION;
			fieldState.Visible = true;
			// Only enable access to the Tax Jurisdiction fragment if a price list has been loaded.
			fieldState.ReadOnly = _pricingModel.PLKeyObj.IsNullOrEmpty();
			fieldState.ViewId = Resource.Id.pricing_tax_jurisdiction;
			// Stays empty when the model has no jurisdiction.
			fieldState.Val = string.Empty;
			if (!string.IsNullOrEmpty(_pricingModel.TaxJurisdiction))
			{
				// Both forms of "none" display as RS.NONE; any other value goes through
				// SalesTaxDescToDisplay.
				if (_pricingModel.TaxJurisdiction == Core.Data.Strings.NoneString ||
					_pricingModel.TaxJurisdiction == "<NONE>")
				{
					fieldState.Val = RS.NONE;
				}
				else
				{
					fieldState.Val = TranslatorModel.SalesTaxDescToDisplay(_pricingModel.TaxJurisdiction);
				}
			}
		}

		public void PopulateContractorPrice(IState state)
		{
			var fieldState = state.ToCheckboxFieldState();
			fieldState.Title = RS.CONTRACTOR_PRICE;
			fieldState.Visible = true;
			fieldState.ReadOnly = false;
			// Checked means repairs default to the contractor.
			fieldState.Val = _pricingModel.RepairsDefaultToContractor();
			fieldState.ViewId = Resource.Id.pricing_contractor_homeowner;
		}

		public void PopulateNewConstruction(IState state)
		{
			var fieldState = state.ToCheckboxFieldState();
			fieldState.Title = RS.LBL_NEW_CONSTRUCTION;
			fieldState.Visible = true;
			fieldState.ReadOnly = false;
			fieldState.Val = _pricingModel.LaborEfficiencyType == Ixrerio.Data.LaborEfficienciesType.NewConstruction;
			fieldState.ViewId = Resource.Id.pricing_new_construction;
		}

		public void SaveContratorPrice(IState state)
		{
			// With no price list the toggle is not written; OnContractorPriceChanged reverts the
			// checkbox in that case.
			if (!_pricingModel.PLKeyObj.IsNullOrEmpty())
			{
				var fieldState = state.ToCheckboxFieldState();
				_pricingModel.SetDefaultRepairedBy(fieldState.Val ? Ixrerio.Data.RepairedBy.Contractor : Ixrerio.Data.RepairedBy.Homeowner);
			}
		}

		public void SaveNewConstruction(IState state)
		{
			var fieldState = state.ToCheckboxFieldState();
			// Unchecking sets Normal, which replaces whatever labor efficiency type the model held
			// before.
			_pricingModel.LaborEfficiencyType = fieldState.Val ? Ixrerio.Data.LaborEfficienciesType.NewConstruction : Ixrerio.Data.LaborEfficienciesType.Normal;
		}
	}
}
