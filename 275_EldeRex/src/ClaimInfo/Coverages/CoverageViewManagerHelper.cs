/*
 * Maps the current project's coverage model to and from the coverage form's view states. Each
 * Populate method casts a state to its concrete kind and sets its title, visibility, read-only
 * flag, value and layout id from the project's coverage model, and each Save method writes the
 * state's value back into that model. The FEMA flood flag given at construction decides which of
 * the limits and supplement switches is shown and saved. Coverage states are matched to coverage
 * models through ids built by CoverageStateIdHelper.
 */
namespace EldeRex.ClaimInfo.Coverages
{
    using System.Collections.Generic;
    using System.Linq;
    using Android.Views;
    using Shared;
    using Shared.Project;
    using Shared.Util;
    using Jalterel.Core.Project.Extensions.ProjDoc;
    using EldeRex.AndroidShared;
    using Ixdalor.Helpers.States;

    public class CoverageViewManagerHelper
    {
        private bool _isFemaFlood;

        /// <summary>
        /// Read again on every access, so it always refers to the coverage model of whichever
        /// project is current.
        /// </summary>
        private static CoverageLossModel CoverageLossModel => ModelManager.CurrentProjectModel.Coverage;

        /// <summary>
        /// A new dictionary is built on every access. Its label values serve both as the spinner
        /// options and as the text compared when the choice is saved.
        /// </summary>
        private Dictionary<int, string> _typeOptions =>
            new DefaultValueDictionary<int, string>
            {
                { CoverageSpecific, Shared.Res.RS.LBL_COVERAGE_SPECIFIC },
                { AcrossAllCoverages, Shared.Res.RS.LBL_COVERAGE_ALL }
            };

        private const int CoverageSpecific = 0;
        private const int AcrossAllCoverages = 1;

        /// <summary>
        /// Written to every coverage's shared deductible reference whenever a coverage field is
        /// saved.
        /// </summary>
        private const int SharedDeductibleRefID = 0;

        public CoverageViewManagerHelper(bool isFemaFlood)
        {
            _isFemaFlood = isFemaFlood;
        }

        public void PopulateApplyDeductibleField(IState state)
        {
            var field = state.ToSpinnerFieldState();
            field.Title = Shared.Res.RS.LBL_COVERAGE_APPLY_DEDUCTIBLE;
            field.Visible = true;
            field.ReadOnly = !CoverageLossModel.CanEditApplyDeductible;
            field.Options = _typeOptions.Values.ToList();
            field.SelectionState = SpinnerSelectionState.AlwaysHasSelection;
            field.DeselectedText = string.Empty;
            // A true flag selects the "all coverages" label and a false flag selects the "coverage
            // specific" label.
            field.Val = CoverageLossModel.CovInfo.ApplyDeductibleAcrossAllCoveragesUI
                ? _typeOptions[AcrossAllCoverages]
                : _typeOptions[CoverageSpecific];
            field.ViewId = Resource.Id.form_spinner;
        }

        public void PopulateDeductibleAmountField(IState state)
        {
            var field = state.ToDeductibleFieldState();
            field.Title = Shared.Res.RS.LBL_COVERAGE_DEDUCTIBLE;
            // Shown only when one deductible applies to all coverages; otherwise each coverage
            // field shows its own deductible (see DeductibleVisible below), so exactly one of the
            // two is visible.
            field.Visible = CoverageLossModel.CovInfo.ApplyDeductibleAcrossAllCoveragesUI;
            field.ReadOnly = CoverageLossModel.IsReadOnly;
            field.MaxNumeratorLength = 8;
            field.DeductibleCreditAvailable = CoverageLossModel.IsDeductibleCreditAvailable
                                              || CoverageLossModel.IsDeductibleCreditBasedOnXmlAttributeAvailable;
            field.Val = CoverageLossModel.Deductible;
            field.ViewId = Resource.Id.form_currency;
        }

        public void PopuluateApplyLimitsField(IState state)
        {
            var field = state.ToSwitchFieldState();
            field.Title = Shared.Res.RS.LBL_COVERAGE_APPLY_LIMITS;
            // Shown only outside flood mode, while the supplement switch is shown only in flood
            // mode, so one of the two is visible.
            field.Visible = !_isFemaFlood;
            field.ReadOnly = !CoverageLossModel.CanEditApplyLimits;
            field.Val = CoverageLossModel.ApplyLimits;
            field.ViewId = Resource.Id.form_switch;
        }

        public void PopulateSupplementField(IState state)
        {
            var field = state.ToSwitchFieldState();
            field.Title = Shared.Res.RS.SUPPLEMENT;
            field.Visible = _isFemaFlood;

            field.ReadOnly = CoverageLossModel.IsReadOnly;
            field.Val = CoverageLossModel.FloodIsSupplement;
            field.ViewId = Resource.Id.form_switch;
        }

        public void PopulateCoverageLimitsHeader(IState state)
        {
            var field = state.ToHeaderState();
            field.Title = Shared.Res.RS.COVERAGE_LIMITS;
            field.Visible = true;
            field.ViewId = Resource.Id.form_header;
        }

        public void PopulateCoverageField(IState state)
        {
            var field = state.ToCoverageFieldState();
            // First throws if no coverage builds this state's id, so the state must belong to a
            // model still present in AllCoverages.
            var coverage = CoverageLossModel.AllCoverages.First(model =>
                CoverageStateIdHelper.CreateCoverageStateId(model) == state.Id);

            field.Title = coverage.TranslatedName;
            field.Visible = true;
            // Flood coverages are always read-only here.
            field.ReadOnly = CoverageLossModel.IsReadOnly || _isFemaFlood;
            field.DeductibleVisible = !CoverageLossModel.CovInfo.ApplyDeductibleAcrossAllCoveragesUI;
            // A new view id is generated on every populate, so the id is not stable across
            // refreshes.
            field.ViewId = View.GenerateViewId();
            field.Val = coverage;
            // Set from the model's Coverages count; after a deletion CoverageViewManager sets this
            // flag again from the number of coverage states.
            field.IsSwipable = CoverageLossModel.Coverages.Count() > 1;
        }

        public IEnumerable<string> GetCoverageStateIds()
        {
            // The order of coverages here is the order in which CoverageViewManager appends their
            // states.
            return CoverageLossModel.AllCoverages.Select(coverage => CoverageStateIdHelper.CreateCoverageStateId(coverage));
        }

        public void SaveApplyDeductibleField(IState state)
        {
            var field = state.ToSpinnerFieldState();
            // Any text other than the "all coverages" label, including an empty one, sets the flag
            // to false.
            CoverageLossModel.CovInfo.ApplyDeductibleAcrossAllCoveragesUI = field.Val == _typeOptions[AcrossAllCoverages];
        }

        public void SaveDeductibleAmountField(IState state)
        {
            // The amount is kept only while one deductible applies to all coverages; otherwise the
            // field's value is dropped.
            if (CoverageLossModel.CovInfo.ApplyDeductibleAcrossAllCoveragesUI)
            {
                var field = state.ToDeductibleFieldState();
                CoverageLossModel.Deductible = field.Val;
            }
        }

        public void SaveApplyLimitsField(IState state)
        {
            // Ignored in flood mode, mirroring the switch's visibility.
            if (!_isFemaFlood)
            {
                if (state is SwitchFieldState field)
                {
                    CoverageLossModel.ApplyLimits = field.Val;
                }
            }
        }

        public void SaveSupplementField(IState state)
        {
            // Saved only in flood mode, the only mode in which the switch is shown.
            if (_isFemaFlood)
            {
                if (state is SwitchFieldState field)
                {
                    CoverageLossModel.FloodIsSupplement = field.Val;
                }
            }
        }

        public void SaveCoveragesField(IState state)
        {
            // The state passed is not read; every coverage in Coverages gets the shared deductible
            // reference. Because this runs once per coverage state, the same writes repeat.
            CoverageLossModel.Coverages.ForEach(coverage =>
            {
                coverage.CoverageDoc.SharedDeductibleRefID = SharedDeductibleRefID;
            });
        }

        public void RemoveCoverage(BaseCoverageModel model)
        {
            // Single coverages are removed by ID and combined coverages by their document; any
            // other model type is left in place.
            switch (model)
            {
                case CoverageModel coverage:
                    CoverageLossModel.CovInfo.Coverages.RemoveById(coverage.ID);
                    break;
                case CombinedCoverageModel combinedCoverage:
                    CoverageLossModel.CovInfo.CombinedCoverages.Remove(combinedCoverage.CombinedCoverageDoc);
                    break;
            }
        }
    }
}
