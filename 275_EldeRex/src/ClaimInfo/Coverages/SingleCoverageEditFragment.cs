/*
 * Shows and edits one coverage's name, type, deductibles and sublimits as a subclass of
 * CoverageEditFragment. Create puts the coverage id and flags into the fragment Arguments.
 * LoadCoverageModel then finds the coverage in the inherited _coverageLossModel, first creating
 * and adding one when the id is -1. LoadData and SaveData both read _coverageModel, so both assume
 * LoadCoverageModel has already set it. LoadData copies model values into the controls. SaveData
 * writes the type and any visible deductibles back before base.SaveData runs.
 */
using Android.OS;
using Shared.Res;
using Shared.Logging;
using Shared.Project;
using Jalterel.Core.Pricelist.Busi;
using EldeRex.AndroidShared.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EldeRex.ClaimInfo.Coverages
{
    public class SingleCoverageEditFragment : CoverageEditFragment
    {
        /// <summary>
        /// Typed model for this screen. The CoverageModel override hands it to the base class as a
        /// BaseCoverageModel.
        /// </summary>
        CoverageModel _coverageModel;
        protected override BaseCoverageModel CoverageModel { get { return _coverageModel; } }

        /// <summary>
        /// The values go into Arguments, not fields, so the fragment still has them after Android
        /// recreates it.
        /// </summary>
        public static CoverageEditFragment Create(int coverageId, bool isNewCoverage, bool isDeductibleCreditAvailable)
        {
            var fragment = new SingleCoverageEditFragment();
            var args = new Bundle();
            args.PutInt(CoverageIdTag, coverageId);
            args.PutBoolean(NewCoverageTag, isNewCoverage);
            args.PutBoolean(IsDeductibleCreditAvailableTag, isDeductibleCreditAvailable);
            fragment.Arguments = args;
            return fragment;
        }

        /// <summary>
        /// Base loading runs first, and then this class fills the fields it adds: name, type,
        /// deductibles and sublimits.
        /// </summary>
        protected override void LoadData()
        {
            base.LoadData();
            LoadCoverageName();
            // The stored type is turned into its description string for the picker, and SaveData
            // reverses this with GetTypeFromDescription.
            _type.SetSelection(Ixrerio.Data.Coverage.GetDescriptionFromType(_coverageModel.CoverageType));
            _policyDeductible.CurrencyAmount = _coverageModel.PolicyDeductible;
            _deductibleCredit.CurrencyAmount = _coverageModel.DeductibleCredit;
            _sublimits.SetSublimits(_coverageModel.SubLimits);
        }

        /// <summary>
        /// Both branches load the same option list. A stored name missing from it is kept by
        /// selecting the new-coverage entry and showing it in the free-text box. For example,
        /// "Flood" with options ["Dwelling", "Contents"] selects RS.MOBILE_NEW_COVERAGE and puts
        /// "Flood" in _newNameEdit.
        /// </summary>
        void LoadCoverageName()
        {
            // The untranslated name is matched against the options.
            string existingClaimName = CoverageModel.UntranslatedName;
            List<string> coverageNamesAvailableToEstimate = _coverageModel.GetCoverageNamesAvailableToEstimate();
            if (coverageNamesAvailableToEstimate.Contains(existingClaimName))
            {
                _name.SetOptions(coverageNamesAvailableToEstimate);
                _name.SetSelection(existingClaimName);
            }
            else
            {
                _name.SetOptions(coverageNamesAvailableToEstimate);
                _name.SetSelection(RS.MOBILE_NEW_COVERAGE);
                _newNameEdit.Visibility = Android.Views.ViewStates.Visible;
                _newNameEdit.Text = existingClaimName;
            }
        }

        /// <summary>
        /// An id of -1 means a new coverage. It is created and added, and CoverageId takes its
        /// document ID so the Find below can locate it.
        /// </summary>
        protected override void LoadCoverageModel()
        {
            if (CoverageId == -1)
            {
                CoverageModel coverageModel = _coverageLossModel.CreateNewCoverage();
                coverageModel.AddCoverage();
                CoverageId = coverageModel.CoverageDoc.ID;
            }
            _coverageModel = _coverageLossModel.Coverages.Find(coverage => coverage.ID == CoverageId);
            // The translated name is recorded here, before any edits.
            _originalName = CoverageModel.TranslatedName;
        }

        /// <summary>
        /// The type is always written. Each deductible is written only while its control is
        /// visible, so a hidden control never overwrites the model value. base.SaveData runs last.
        /// </summary>
        public override void SaveData()
        {
            _coverageModel.CoverageType = Ixrerio.Data.Coverage.GetTypeFromDescription(_type.GetSelectedItem());

            if (_policyDeductible.Visibility == Android.Views.ViewStates.Visible)
                _coverageModel.PolicyDeductible = _policyDeductible.CurrencyAmount;

            if (_deductibleCredit.Visibility == Android.Views.ViewStates.Visible)
                _coverageModel.DeductibleCredit = _deductibleCredit.CurrencyAmount;

            base.SaveData();
        }
    }
}
