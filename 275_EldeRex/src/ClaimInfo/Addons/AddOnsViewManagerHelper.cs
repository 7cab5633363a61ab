/*
 * Maps the claim add-ons settings between an AddOnsModel and generic UI field states covering
 * depreciation, overhead and profit, and market conditions. Each Populate method casts the state
 * through StateCastUtility and fills its title, visibility, read-only flag, current value and
 * Android view id from the model; the matching Save method copies the edited value back into the
 * model. The helper keeps no state besides the model passed to its constructor, so Populate and
 * Save act directly on that one instance. Save methods write only when the field would be visible
 * and the state has the expected type, so hidden or mismatched fields leave the model untouched.
 */
using System.Linq;
using Android.App;
using Shared.Project;
using Xacticom = Jalterel.Core.Pricelist;
using Xacticore = Jalterel.Core;
using Ixdalor.Helpers.States;

namespace EldeRex.ClaimInfo.Addons
{
    public class AddOnsViewManagerHelper
    {
        /// <summary>
        /// Source for every Populate call and target for every Save call; it is set once in the
        /// constructor.
        /// </summary>
        private AddOnsModel _addOnsModel;

        public AddOnsViewManagerHelper(AddOnsModel addOnsModel)
        {
            _addOnsModel = addOnsModel;
        }

        public void SetupDepreciationDefaults()
        {
            // The built AddOnsModel (145's) reads the depreciation options' enabled state from the availability flags
            // when asked; it has no profile defaults to load first.
        }

        #region Populate Fields

        /// <summary>
        /// All depreciation headers and fields share DepreciationVisible, so the whole depreciation
        /// section shows or hides together.
        /// </summary>
        public void PopulateDepreciationOptionsHeader(IState state)
        {
            var hs = StateCastUtility.ToHeaderState(state);
            // Titles come from the shared RS resource strings, and ViewId ties each state to its
            // view in the Android layout.
            hs.Title = Shared.Res.RS.LBL_ADDONS_OPTIONS_HEAD;
            hs.Visible = _addOnsModel.DepreciationVisible;
            hs.ViewId = Resource.Id.claim_depreciation_options_head;
        }

        public void PopulateDepreciateMaterialField(IState state)
        {
            var cfs = StateCastUtility.ToCheckboxFieldState(state);
            cfs.Title = Shared.Res.RS.DEPRECIATION_MATERIAL;
            cfs.Visible = _addOnsModel.DepreciationVisible;
            // A depreciation field is editable only when both the claim is writable and the model
            // enables that option; for example IsClaimReadOnly false with
            // DepreciateMaterialEnabled false still gives ReadOnly true.
            cfs.ReadOnly = _addOnsModel.IsClaimReadOnly || !_addOnsModel.DepreciateMaterialEnabled;
            cfs.Val = _addOnsModel.DepreciateMaterial;
            cfs.ViewId = Resource.Id.claim_depreciate_material_field;
        }

        public void PopulateDepreciateNonMaterialField(IState state)
        {
            var cfs = StateCastUtility.ToCheckboxFieldState(state);
            cfs.Title = Shared.Res.RS.DEPRECIATION_NON_MATERIAL;
            cfs.Visible = _addOnsModel.DepreciationVisible;
            cfs.ReadOnly = _addOnsModel.IsClaimReadOnly || !_addOnsModel.DepreciateNonMaterialEnabled;
            cfs.Val = _addOnsModel.DepreciateNonMaterial;
            cfs.ViewId = Resource.Id.claim_depreciate_non_material_field;
        }

        public void PopulateDepreciateRemovalField(IState state)
        {
            var cfs = StateCastUtility.ToCheckboxFieldState(state);
            cfs.Title = Shared.Res.RS.DEPRECIATION_REMOVAL;
            cfs.Visible = _addOnsModel.DepreciationVisible;
            cfs.ReadOnly = _addOnsModel.IsClaimReadOnly || !_addOnsModel.DepreciateRemovalEnabled;
            cfs.Val = _addOnsModel.DepreciateRemoval;
            cfs.ViewId = Resource.Id.claim_depreciate_removal_field;
        }

        public void PopulateDepreciateOverheadAndProfitField(IState state)
        {
            var cfs = StateCastUtility.ToCheckboxFieldState(state);
            cfs.Title = Shared.Res.RS.DEPRECIATION_OP;
            cfs.Visible = _addOnsModel.DepreciationVisible;
            cfs.ReadOnly = _addOnsModel.IsClaimReadOnly || !_addOnsModel.DepreciateOPEnabled;
            cfs.Val = _addOnsModel.DepreciateOandP;
            cfs.ViewId = Resource.Id.claim_depreciate_overheadandprofit_field;
        }

        public void PopulateDepreciateSalesTaxField(IState state)
        {
            var cfs = StateCastUtility.ToCheckboxFieldState(state);
            cfs.Title = Shared.Res.RS.DEPRECIATION_SALES_TAX;
            cfs.Visible = _addOnsModel.DepreciationVisible;
            cfs.ReadOnly = _addOnsModel.IsClaimReadOnly || !_addOnsModel.DepreciateSalesTaxEnabled;
            cfs.Val = _addOnsModel.DepreciateSalesTax;
            cfs.ViewId = Resource.Id.claim_depreciate_sales_tax_field;
        }

        public void PopulateMaxDepreciationField(IState state)
        {
            var pfs = StateCastUtility.ToPercentFieldState(state);
            pfs.Title = Shared.Res.RS.MAX_DEPRECIATION;
            pfs.Visible = _addOnsModel.DepreciationVisible;
            pfs.ReadOnly = _addOnsModel.IsClaimReadOnly || !_addOnsModel.DepreciationMaxEnabled;
            pfs.Val = _addOnsModel.MaxDepreciation;
            pfs.ViewId = Resource.Id.claim_max_depreciation_field;
        }

        public void PopulateIgnoreDepreciationLessThanField(IState state)
        {
            // A currency field state, unlike the checkbox states above, because this threshold is
            // an amount.
            var cfs = StateCastUtility.ToCurrencyFieldState(state);
            cfs.Title = Shared.Res.RS.IGNORE_DEPR_LESS_THAN;
            cfs.Visible = _addOnsModel.DepreciationVisible;
            cfs.ReadOnly = _addOnsModel.IsClaimReadOnly || !_addOnsModel.DepreciationIgnoreLessThanEnabled;
            cfs.Val = _addOnsModel.IgnoreDeprLessThan;
            cfs.ViewId = Resource.Id.claim_ignore_depreciation_less_than_field;
        }

        public void PopulateDepreciationDefaultHeader(IState state)
        {
            var hs = StateCastUtility.ToHeaderState(state);
            hs.Title = Shared.Res.RS.DEPRECIATION_DEFAULT;
            hs.Visible = _addOnsModel.DepreciationVisible;
            hs.ViewId = Resource.Id.claim_depreciation_default_head;
        }

        /// <summary>
        /// The bool is shown as the RECOVERABLE label when true and NON_RECOVERABLE when false;
        /// SaveDepreciationField maps back by comparing against RECOVERABLE.
        /// </summary>
        public void PopulateDepreciationField(IState state)
        {
            var sfs = StateCastUtility.ToSpinnerFieldState(state);
            state.Title = Shared.Res.RS.LBL_DEPRECIATION;
            state.Visible = _addOnsModel.DepreciationVisible;
            sfs.ReadOnly = _addOnsModel.IsClaimReadOnly || !_addOnsModel.DepreciationTypeEnabled;
            // ToList takes the model's options as they are at populate time.
            sfs.Options = _addOnsModel.AvailableDepreciationRecoverable.ToList();
            sfs.SelectionState = SpinnerSelectionState.AlwaysHasSelection;
            sfs.DeselectedText = string.Empty;
            sfs.Val = _addOnsModel.DepreciationRecoverable ? Shared.Res.RS.RECOVERABLE : Shared.Res.RS.NON_RECOVERABLE;
            sfs.ViewId = Resource.Id.claim_depreciation_field;
        }

        /// <summary>
        /// Selection is positional: the DeprecType value is used as an index into the options, so
        /// the available types must be listed in the same order as the enum. For example a type
        /// with value 2 shows options[2]; a value past the end of the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void PopulateDepreciateByField(IState state)
        {
            var dfs = StateCastUtility.ToSpinnerFieldState(state);
            state.Title = Shared.Res.RS.DEPRECIATE_BY;
            state.Visible = _addOnsModel.DepreciationVisible;
            dfs.ReadOnly = _addOnsModel.IsClaimReadOnly || !_addOnsModel.DepreciationDefaultTypeEnabled;

            var options = _addOnsModel.AvailableDepreciationTypes.ToList();
            dfs.Options = options;
            dfs.SelectionState = SpinnerSelectionState.AlwaysHasSelection;
            dfs.DeselectedText = string.Empty;
            dfs.Val = options[(int)_addOnsModel.DepreciationType];
            dfs.ViewId = Resource.Id.claim_depreciate_by_field;
        }

        public void PopulateOverheadAndProfitHeader(IState state)
        {
            var hs = StateCastUtility.ToHeaderState(state);
            hs.Title = Shared.Res.RS.OVERHEAD_PROFIT;
            // The header shows when any one of the three overhead and profit fields may show;
            // unlike those fields it is not also gated on AddonsVisible.
            hs.Visible = _addOnsModel.ShouldShowOverhead || _addOnsModel.ShouldShowProfit || _addOnsModel.ShouldShowCumulativeOP;
            hs.ViewId = Resource.Id.claim_oap_head;
        }

        public void PopulateOverheadField(IState state)
        {
            var pfs = StateCastUtility.ToPercentFieldState(state);
            pfs.Title = Shared.Res.RS.OVERHEAD;
            // Shown only when add-ons are visible and overhead may be shown; SaveOverheadField
            // tests the same condition.
            pfs.Visible = _addOnsModel.AddonsVisible && _addOnsModel.ShouldShowOverhead;
            // Editability here depends only on CanEditOverhead; IsClaimReadOnly is not consulted,
            // unlike the depreciation fields.
            pfs.ReadOnly = !_addOnsModel.CanEditOverhead;
            pfs.Val = _addOnsModel.Overhead;
            pfs.ViewId = Resource.Id.claim_overhead_field;
        }

        public void PopulateProfitField(IState state)
        {
            var pfs = StateCastUtility.ToPercentFieldState(state);
            pfs.Title = Shared.Res.RS.PROFIT;
            pfs.Visible = _addOnsModel.AddonsVisible && _addOnsModel.ShouldShowProfit;
            pfs.ReadOnly = !_addOnsModel.CanEditProfit;
            pfs.Val = _addOnsModel.Profit;
            pfs.ViewId = Resource.Id.claim_profit_field;
        }

        public void PopulateCumulativeOverheadAndProfitField(IState state)
        {
            var cfs = StateCastUtility.ToCheckboxFieldState(state);
            cfs.Title = Shared.Res.RS.CUMULATIVE_OP;
            cfs.Visible = _addOnsModel.AddonsVisible && _addOnsModel.ShouldShowCumulativeOP;
            // As with overhead and profit, only the model's CanEdit flag decides whether this
            // checkbox can change.
            cfs.ReadOnly = !_addOnsModel.CanEditCumulativeOP;
            cfs.Val = _addOnsModel.CumulativeOandP;
            cfs.ViewId = Resource.Id.claim_cumulative_overheadandprofit_field;
        }

        public void PopulateOtherHeader(IState state)
        {
            var hs = StateCastUtility.ToHeaderState(state);
            hs.Title = Shared.Res.RS.LBL_OTHER;
            // The Other header and its market-conditions field are always visible, whatever the
            // depreciation and add-on flags say.
            hs.Visible = true;
            hs.ViewId = Resource.Id.claim_other_head;
        }

        public void PopulateDistributeMarketConditionsField(IState state)
        {
            var cfs = StateCastUtility.ToCheckboxFieldState(state);
            cfs.Title = Shared.Res.RS.DISTRIBUTE_MARKET_CONDITIONS;
            cfs.Visible = true;
            // Read-only whenever the model disables distribution; the claim read-only flag is not
            // checked here.
            cfs.ReadOnly = !_addOnsModel.DistributeMarketConditionsEnabled;
            cfs.Val = _addOnsModel.DistributeMarketConditions;
            cfs.ViewId = Resource.Id.claim_distribute_market_conditions_field;
        }


        #endregion

        #region Save Fields

        public void SaveDepreciateMaterialField(IState state)
        {
            // The test matches the visibility used when populating, so a hidden depreciation field
            // never overwrites the model with a value the user could not see.
            if (_addOnsModel.DepreciationVisible)
            {
                // The as-cast gives null for a state of another type, and the save is then skipped
                // without error.
                var cfs = state as CheckboxFieldState;
                if (cfs != null)
                {
                    _addOnsModel.DepreciateMaterial = cfs.Val;
                }
            }
        }

        public void SaveDepreciateNonMaterialField(IState state)
        {
            if (_addOnsModel.DepreciationVisible)
            {
                var cfs = state as CheckboxFieldState;
                if (cfs != null)
                {
                    _addOnsModel.DepreciateNonMaterial = cfs.Val;
                }
            }
        }

        public void SaveDepreciateRemovalField(IState state)
        {
            if (_addOnsModel.DepreciationVisible)
            {
                var cfs = state as CheckboxFieldState;
                if (cfs != null)
                {
                    _addOnsModel.DepreciateRemoval = cfs.Val;
                }
            }
        }

        public void SaveDepreciateOverheadAndProfitField(IState state)
        {
            if (_addOnsModel.DepreciationVisible)
            {
                var cfs = state as CheckboxFieldState;
                if (cfs != null)
                {
                    _addOnsModel.DepreciateOandP = cfs.Val;
                }
            }
        }

        public void SaveDepreciateSalesTaxField(IState state)
        {
            if (_addOnsModel.DepreciationVisible)
            {
                var cfs = state as CheckboxFieldState;
                if (cfs != null)
                {
                    _addOnsModel.DepreciateSalesTax = cfs.Val;
                }
            }
        }

        public void SaveMaxDepreciationField(IState state)
        {
            if (_addOnsModel.DepreciationVisible)
            {
                var pfs = state as PercentFieldState;
                if (pfs != null)
                {
                    // The percent value is stored as the state holds it; no range check is done
                    // here.
                    _addOnsModel.MaxDepreciation = pfs.Val;
                }
            }
        }

        public void SaveIgnoreDepreciationLessThanField(IState state)
        {
            if (_addOnsModel.DepreciationVisible)
            {
                var cfs = state as CurrencyFieldState;
                if (cfs != null)
                {
                    _addOnsModel.IgnoreDeprLessThan = cfs.Val;
                }
            }
        }

        public void SaveDepreciationField(IState state)
        {
            if (_addOnsModel.DepreciationVisible)
            {
                var sfs = state as SpinnerFieldState;
                if (sfs != null)
                {
                    // Any value other than the RECOVERABLE label, including NON_RECOVERABLE or
                    // null, stores false.
                    _addOnsModel.DepreciationRecoverable = (sfs.Val == Shared.Res.RS.RECOVERABLE);
                }
            }
        }

        public void SaveDepreciateByField(IState state)
        {
            if (_addOnsModel.DepreciationVisible)
            {
                var sfs = state as SpinnerFieldState;
                if (sfs != null)
                {
                    // IndexOf reverses the positional mapping from PopulateDepreciateByField:
                    // choosing options[1] stores (DeprecType)1, while a value not in the list
                    // gives -1 and leaves the type unchanged.
                    var index = sfs.Options.IndexOf(sfs.Val);
                    if (index >= 0)
                    {
                        _addOnsModel.DepreciationType = (Xacticom.DeprecType)index;
                    }
                }
            }
        }

        public void SaveOverheadField(IState state)
        {
            // Same condition as the field's visibility in PopulateOverheadField, so a hidden
            // overhead value is never saved.
            if (_addOnsModel.AddonsVisible && _addOnsModel.ShouldShowOverhead)
            {
                var pfs = state as PercentFieldState;
                if (pfs != null)
                {
                    _addOnsModel.Overhead = pfs.Val;
                }
            }
        }

        public void SaveProfitField(IState state)
        {
            // Same condition as PopulateProfitField's visibility.
            if (_addOnsModel.AddonsVisible && _addOnsModel.ShouldShowProfit)
            {
                var pfs = state as PercentFieldState;
                if (pfs != null)
                {
                    _addOnsModel.Profit = pfs.Val;
                }
            }
        }

        public void SaveCumulativeOverheadAndProfitField(IState state)
        {
            if (_addOnsModel.AddonsVisible && _addOnsModel.ShouldShowCumulativeOP)
            {
                var cfs = state as CheckboxFieldState;
                if (cfs != null)
                {
                    _addOnsModel.CumulativeOandP = cfs.Val;
                }
            }
        }

        public void SaveDistributeMarketConditionsField(IState state)
        {
            // No visibility check, matching the market-conditions field, which is always shown.
            var cfs = state as CheckboxFieldState;
            if (cfs != null)
            {
                _addOnsModel.DistributeMarketConditions = cfs.Val;
            }
        }

        #endregion Save Fields
    }
}
