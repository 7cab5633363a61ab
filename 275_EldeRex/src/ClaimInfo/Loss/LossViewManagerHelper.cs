/*
 * Moves loss information between a LossInformationModel and the UI field states of a loss screen,
 * in both directions. Each Populate method turns a generic IState into a specific field state and
 * fills in its title, visibility, read-only flag, current value, options and Android view id,
 * using the project, loss information and scope type models. Each matching Save method writes the
 * edited value back into the loss information model, but only when the state is visible and of the
 * expected field state type, so hidden or mismatched fields leave the model untouched. Spinner and
 * roof fields convert between display strings and stored values through parallel lists, option
 * positions and the two roof text maps, so option order and map keys must stay in step between
 * Populate and Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Data;
using Shared.Logging;
using Shared.Project;
using Shared.Res;
using Shared.Util;
using Jalterel.Core.Project;
using Ixrerio.Busi;
using Xm8RS = Ixrerio.Data.Res.RS;
using Ixrerio.Interface.ITables;
using Ixdalor.Helpers;
using Ixdalor.Helpers.States;
using EldeRex.AndroidShared.Controls;
using DenialEnum = Ixrerio.Data.ProjDoc.DenialEnum;

namespace EldeRex.ClaimInfo.Loss
{
    /// <summary>
    /// Keeps no state of its own beyond the three models handed to the constructor. Save methods
    /// write straight into the loss information model instance, so any other holder of that
    /// instance sees every saved edit at once.
    /// </summary>
    public class LossViewManagerHelper
    {
        /// <summary>
        /// Used for the claim-level read-only flag and for two visibility checks: contractor
        /// projects for type of loss, and coverages for the denial fields.
        /// </summary>
        private readonly ProjectModel _projectModel;
        private readonly LossInformationModel _lossInformationModel;
        /// <summary>
        /// Used only by PopulateScopeType, for both visibility and the option list.
        /// </summary>
        private readonly Shared.Models.ScopeTypeModel _scopeTypeModel;

        /// <summary>
        /// Evaluated on every access, so a change to the claim's admin info shows up on the next
        /// Populate call. It overrides the per-field Modifiable flags for claim, policy, cat code,
        /// type of loss and cause of loss, and it alone decides read-only for policy type, the
        /// three dates and both index fields. Rooms affected, water, denial, scope, roof and
        /// checkbox fields ignore it.
        /// </summary>
        private bool IsClaimReadOnly => _projectModel.AdminInfo.IsClaimReadOnly;

        // A mapping between roof type and roof replacement type.
        private Dictionary<RoofReplacementType, string> RoofReplacementTextMap { get; set; } = new Dictionary<RoofReplacementType, string>()
        {
            { RoofReplacementType.Unknown, RS.NONE },
            { RoofReplacementType.None, Xm8RS.NO_ROOF_DAMAGE },
            { RoofReplacementType.PartialReplacement, Xm8RS.ROOF_PARTIAL_REPLACEMENT },
            { RoofReplacementType.TotalReplacement, Xm8RS.ROOF_TOTAL_REPLACEMENT }
        };

        // Another mapping between roof type and roof *damage* type. This one acts a little differently
        // than the roof replacement -- these combo box values will display whatever roof damage value is set on loss
        // info, if any.
        private Dictionary<RoofReplacementType, string> RoofDamageTextMap { get; set; } = new Dictionary<RoofReplacementType, string>()
        {
            { RoofReplacementType.Unknown, RS.NONE },
            { RoofReplacementType.None, RS.NONE },
            { RoofReplacementType.PartialReplacement, Xm8RS.ROOF_PARTIAL_REPLACEMENT },
            { RoofReplacementType.TotalReplacement, Xm8RS.ROOF_TOTAL_REPLACEMENT }
        };

        /// <summary>
        /// Stores the three references as given, with no null checks, so a null model only fails
        /// later, when a Populate or Save method dereferences it.
        /// </summary>
        public LossViewManagerHelper(ProjectModel projectModel, LossInformationModel lossInformationModel, Shared.Models.ScopeTypeModel scopeTypeModel)
        {
            _projectModel = projectModel;
            _lossInformationModel = lossInformationModel;
            _scopeTypeModel = scopeTypeModel;
        }


        public void PopulateClaimNumber(IState state)
        {
            // The claim number is the one field built as a masked string state, so SaveClaimNumber
            // must receive a MaskedStringFieldState or it writes nothing.
            var claimNumberState = state.ToMaskedStringFieldState();
            claimNumberState.Title = RS.LBL_LOSS_CLAIM;
            claimNumberState.Visible = _lossInformationModel.ShouldShowClaimNumber;
            // Editable only when the claim is writable and the model allows changes; either flag
            // alone locks the field.
            claimNumberState.ReadOnly = IsClaimReadOnly || !_lossInformationModel.ClaimNumberModifiable;
            claimNumberState.Val = _lossInformationModel.ClaimNumber;
            claimNumberState.ViewId = Resource.Id.txt_loss_claim;

            // The formatted mode and the plain mode are exclusive. Formatted input is upper-cased
            // and shaped by the claim number mask. Plain input has no mask but a 30-character
            // limit.
            if (_lossInformationModel.ShouldShowFormattedProjectNames)
            {
                claimNumberState.AllCaps = true;
                claimNumberState.Format = ProjectUtils.GetClaimNumberMask(true);
            }
            else
            {
                claimNumberState.MaxLength = 30;
            }
        }

        public void PopulatePolicyNumber(IState state)
        {
            // Built as an edit text state, which is the type SavePolicyNumber checks for.
            var policyNumberState = state.ToEditTextFieldState();
            policyNumberState.Title = RS.LBL_LOSS_POLICY;
            policyNumberState.Visible = _lossInformationModel.ShouldShowPolicyNumber;
            policyNumberState.ReadOnly = IsClaimReadOnly || !_lossInformationModel.PolicyNumberModifiable;
            policyNumberState.Val = _lossInformationModel.PolicyNumber;
            policyNumberState.ViewId = Resource.Id.txt_loss_policy;

            // Same formatted/plain split as the claim number, except that the mask comes from the
            // loss information model rather than from ProjectUtils.
            if (_lossInformationModel.ShouldShowFormattedProjectNames)
            {
                policyNumberState.AllCaps = true;
                policyNumberState.Format = _lossInformationModel.PolicyNumberMask;
            }
            else
            {
                policyNumberState.MaxLength = 30;
            }
        }

        public void PopulateAdjusterFileNumber(IState state)
        {
            // The region check picks both the label and the read-only flag.
            bool isCanadaProj = RegionUtil.AppRegion == Core.Data.ApplicationRegionEnum.CAN;
            var adjusterFileNumField = state.ToEditTextFieldState();
            adjusterFileNumField.Title = isCanadaProj ? RS.FILE_NUMBER : RS.ADJUSTER_FILE_NUMBER;
            adjusterFileNumField.Visible = _lossInformationModel.ShouldShowAdjusterFileNumber;
            // Read-only depends only on region. IsClaimReadOnly is not consulted, so outside
            // Canada this field stays editable even on a read-only claim.
            adjusterFileNumField.ReadOnly = isCanadaProj;
            adjusterFileNumField.Val = _lossInformationModel.AdjusterFileNumber;
            adjusterFileNumField.ViewId = Resource.Id.txt_loss_adjuster_file_number;
        }

        public void PopulatePolicyType(IState state)
        {
            var spinnerState = state.ToSpinnerFieldState();
            spinnerState.Title = RS.POLICY_TYPE;
            spinnerState.Visible = _lossInformationModel.ShouldShowPolicyType;
            spinnerState.ReadOnly = IsClaimReadOnly;
            List<string> policyTypeList = _lossInformationModel.PolicyTypeStringsList;
            spinnerState.Options = policyTypeList;
            // GetSelectedIndexFromPolicyType must return an index inside PolicyTypeStringsList; a
            // negative or too-large value makes the list indexer throw
            // ArgumentOutOfRangeException.
            spinnerState.Val = policyTypeList[_lossInformationModel.GetSelectedIndexFromPolicyType()];
            // AlwaysHasSelection offers no blank entry, which is why the deselected text is empty
            // here, unlike the type and cause of loss spinners.
            spinnerState.SelectionState = SpinnerSelectionState.AlwaysHasSelection;
            spinnerState.DeselectedText = string.Empty;
            spinnerState.ViewId = Resource.Id.spn_loss_policy_type;
        }

        public void PopulateCatCode(IState state)
        {
            var catCodeState = state.ToEditTextFieldState();
            catCodeState.Title = RS.LBL_LOSS_CODE;
            catCodeState.Visible = _lossInformationModel.ShouldShowCatCode;
            catCodeState.ReadOnly = IsClaimReadOnly || !_lossInformationModel.CatCodeModifiable;
            catCodeState.Val = _lossInformationModel.CatCode;
            catCodeState.ViewId = Resource.Id.txt_loss_cat;
            catCodeState.AllCaps = true;

            if (_lossInformationModel.ShouldShowFormattedProjectNames)
            {
                catCodeState.Format = _lossInformationModel.CatCodeMask;
            }
            else
            {
                catCodeState.MaxLength = 15;
            }
        }

        public void PopulateNumberOfRoomsAffected(IState state)
        {
            EditTextFieldState numRoomsAffectedState = state.ToEditTextFieldState();
            numRoomsAffectedState.Title = RS.NO_OF_ROOMS_AFFECTED;
            numRoomsAffectedState.Visible = _lossInformationModel.ShouldShowNumRoomsAffected;
            // Fixed to editable, whatever the claim's read-only flag.
            numRoomsAffectedState.ReadOnly = false;
            numRoomsAffectedState.Val = _lossInformationModel.NumRoomsAffected;
            numRoomsAffectedState.ViewId = Resource.Id.edit_loss_num_rooms_affected;
            // ClassNumber restricts the keyboard to digits. The value is still stored as the
            // field's Val type, with no parsing here.
            numRoomsAffectedState.InputType = (int)Android.Text.InputTypes.ClassNumber;
        }

        public void PopulateTypeOfLoss(IState state)
        {
            var spinnerState = state.ToSpinnerFieldState();
            spinnerState.Title = RS.LBL_LOSS_TYPE;
            // Hidden for contractor-type projects even when the model asks to show it.
            spinnerState.Visible = _lossInformationModel.ShouldShowTypeOfLoss && !_projectModel.IsContractorType;
            spinnerState.ReadOnly = IsClaimReadOnly || !_lossInformationModel.TypeOfLossModifiable;
            // Options are the translated Desc strings, and SaveTypeOfLoss maps the chosen text
            // back by comparing with these same Desc values.
            var typeOfLossList = _lossInformationModel.TypeOfLossList.Select(item => item.Desc).ToList();
            spinnerState.Options = typeOfLossList;
            // The current value is the translated text of the selected type, so it lines up with
            // an entry in the Desc-based options.
            spinnerState.Val = _lossInformationModel.GetTranslatedSelectedTypeOfLoss;
            spinnerState.SelectionState = SpinnerSelectionState.AlwaysHasDeselectedOption;
            spinnerState.DeselectedText = XactSpinner.NoSelectionString;
            spinnerState.ViewId = Resource.Id.spinner_loss_info_type_of_loss;
        }

        public void PopulateCauseOfLoss(IState state)
        {
            // Cause of loss uses a composite state that carries the chosen option and a free-text
            // "other" cause, each with its own view id.
            var causeOfLossState = state.ToCauseOfLossFieldState();
            causeOfLossState.Title = RS.LBL_LOSS_CAUSE;
            causeOfLossState.OtherTitle = RS.CAUSE_OF_LOSS + " " + RS.OTHER;
            causeOfLossState.ReadOnly = IsClaimReadOnly || !_lossInformationModel.CauseOfLossEnabled;
            // Shown only once a type of loss has been chosen. An empty translated selection hides
            // it even when ShouldShowCauseOfLoss is true.
            causeOfLossState.Visible = _lossInformationModel.ShouldShowCauseOfLoss && !string.IsNullOrEmpty(_lossInformationModel.GetTranslatedSelectedTypeOfLoss);
            // Options are the display strings; SaveCauseOfLoss matches on DisplayDesc and stores
            // the separate Desc value.
            var options = _lossInformationModel.CauseOfLossSortedAndTranslatedList.Select(item => item.DisplayDesc).ToList();
            causeOfLossState.Options = options;
            causeOfLossState.SelectionState = SpinnerSelectionState.AlwaysHasDeselectedOption;
            causeOfLossState.DeselectedText = XactSpinner.NoSelectionString;
            causeOfLossState.ViewId = Resource.Id.spinner_loss_info_cause_of_loss;
            causeOfLossState.OtherViewId = Resource.Id.edit_loss_info_cause_of_loss_other;
            var selectedIndex = _lossInformationModel.GetSelectedIndexFromCauseOfLossDesc();
            // A negative index means the stored cause matches no option, and the spinner then gets
            // an empty value. For example, an index of 2 selects options[2], the third display
            // string.
            var causeOfLossVal = selectedIndex >= 0 ? options[selectedIndex] : string.Empty;

            // The other-cause text is passed through even when the chosen cause is not the "other"
            // entry; SaveCauseOfLoss decides whether to keep it.
            var val = new CauseOfLossData
            {
                CauseOfLoss = causeOfLossVal,
                OtherCause = _lossInformationModel.CoverageLossInfo.OtherCause
            };

            causeOfLossState.Val = val;
        }

        public void PopulateWaterCategory(IState state)
        {
            var spinnerState = state.ToSpinnerFieldState();
            spinnerState.Title = RS.WATER_CATEGORY;
            spinnerState.Visible = _lossInformationModel.ShouldShowWaterCategoryFields;
            spinnerState.ReadOnly = false;
            spinnerState.Options = _lossInformationModel.WaterLossCategoryOptions;
            // The stored category enum becomes an option string by position; see
            // WaterLossCategoryToString for the 1-based match.
            spinnerState.Val = WaterLossCategoryToString(_lossInformationModel.WaterLossCategory);
            spinnerState.SelectionState = SpinnerSelectionState.AlwaysHasSelection;
            spinnerState.DeselectedText = string.Empty;
            spinnerState.ViewId = Resource.Id.spinner_loss_info_water_category;
        }

        public void PopulateWaterClass(IState state)
        {
            var spinnerState = state.ToSpinnerFieldState();
            spinnerState.Title = RS.WATER_CLASS;
            // Shares the water category's visibility flag, so class and category always appear or
            // hide together.
            spinnerState.Visible = _lossInformationModel.ShouldShowWaterCategoryFields;
            spinnerState.ReadOnly = false;
            spinnerState.Options = _lossInformationModel.WaterLossClassOptions;
            // Same positional conversion as the category, done by WaterLossClassToString.
            spinnerState.Val = WaterLossClassToString(_lossInformationModel.WaterLossClass);
            spinnerState.SelectionState = SpinnerSelectionState.AlwaysHasSelection;
            spinnerState.DeselectedText = string.Empty;
            spinnerState.ViewId = Resource.Id.spinner_loss_info_water_class;
        }

        public void PopulateDenialOption(IState state)
        {
            var spinnerState = state.ToSpinnerFieldState();
            spinnerState.Title = RS.LOSS_TYPE;
            // Needs both the project-level coverages flag and the model's loss type flag.
            spinnerState.Visible = _projectModel.ShouldShowCoverages && _lossInformationModel.ShouldShowLossType;
            spinnerState.ReadOnly = false;
            spinnerState.Options = _lossInformationModel.GetDenialList().ToList();
            // The LossType enum's integer value is used directly as an index into the denial list,
            // so the list order must match the enum values. A LossType whose value is 3 shows the
            // fourth entry, and a value outside the list makes the indexer throw.
            spinnerState.Val = _lossInformationModel.GetDenialList()[(int)_lossInformationModel.LossType];
            spinnerState.SelectionState = SpinnerSelectionState.AlwaysHasSelection;
            spinnerState.DeselectedText = string.Empty;
            spinnerState.ViewId = Resource.Id.spinner_claims_create_loss_info_type;
        }

        public void PopulateDenialNotes(IState state)
        {
            var denialNotesState = state.ToEditTextFieldState();
            denialNotesState.Title = RS.NOTES;
            // Notes are shown only for a real denial choice, never for CoveredLoss or Unknown.
            denialNotesState.Visible = _projectModel.ShouldShowCoverages
                   && _lossInformationModel.ShouldShowLossType
                   && _lossInformationModel.LossType != DenialEnum.CoveredLoss
                   && _lossInformationModel.LossType != DenialEnum.Unknown;
            denialNotesState.ReadOnly = false;
            denialNotesState.Val = _lossInformationModel.LossTypeExplanation;
            // Multi-line text input, for free-form notes that explain the denial.
            denialNotesState.InputType = (int)Android.Text.InputTypes.TextFlagMultiLine;
            denialNotesState.ViewId = Resource.Id.edit_claims_create_loss_info_type_other;
        }

        public void PopulateScopeType(IState state)
        {
            var spinnerState = state.ToSpinnerFieldState();
            spinnerState.Title = RS.LBL_SCOPE_TYPE;
            // The scope spinner is shown only when the scope type model has any scope types.
            spinnerState.Visible = _scopeTypeModel.HasScopeTypes;
            spinnerState.ReadOnly = false;
            spinnerState.Options = _scopeTypeModel.ScopeTypeStringArray.ToList();
            // The stored scope type string is used as the value with no lookup, so it shows as
            // selected only if it equals one of the option strings.
            spinnerState.Val = _lossInformationModel.CoverageLossInfo.ScopeType;
            spinnerState.SelectionState = SpinnerSelectionState.AlwaysHasDeselectedOption;
            spinnerState.DeselectedText = XactSpinner.NoSelectionString;
            spinnerState.ViewId = Resource.Id.spinner_claims_create_loss_info_scope_type;
        }

        public void PopulateRoofDamage(IState state)
        {
            var spinnerState = state.ToSpinnerFieldState();
            spinnerState.Title = RS.ROOF_DAMAGE;
            spinnerState.Visible = _lossInformationModel.ShouldShowRoofDamage;
            spinnerState.ReadOnly = false;
            // Each roof type in RoofDamageList is turned into text through RoofDamageTextMap,
            // where both Unknown and None read as RS.NONE. A type outside the map's four keys
            // throws KeyNotFoundException.
            spinnerState.Options = _lossInformationModel.RoofDamageList.Select((roofType) => RoofDamageTextMap[roofType]).ToList();
            // The value lookup has the same key rule: RoofDamageType must be one of the four
            // mapped values or the dictionary throws.
            spinnerState.Val = RoofDamageTextMap[_lossInformationModel.RoofDamageType];
            spinnerState.SelectionState = SpinnerSelectionState.AlwaysHasSelection;
            spinnerState.DeselectedText = string.Empty;
            spinnerState.ViewId = Resource.Id.spinner_loss_info_roof_damage;
        }

        public void PopulateRoofType(IState state)
        {
            var roofTypeState = state.ToEditTextFieldState();
            roofTypeState.Title = RS.LOSS_INFO_ROOF_TYPE;
            roofTypeState.Visible = _lossInformationModel.ShouldShowRoofTypeAndAge;
            // Roof type and roof age are always read-only here, with no Save counterpart in this
            // class, so they are display-only.
            roofTypeState.ReadOnly = true;
            roofTypeState.Val = _lossInformationModel.RoofType;
            roofTypeState.ViewId = Resource.Id.txt_loss_info_roof_type;
        }

        public void PopulateRoofAge(IState state)
        {
            var roofAgeState = state.ToEditTextFieldState();
            roofAgeState.Title = RS.LOSS_INFO_ROOF_AGE;
            roofAgeState.Visible = _lossInformationModel.ShouldShowRoofTypeAndAge;
            roofAgeState.ReadOnly = true;
            // The age is shown through ToString of the model value, in the current culture's
            // default format.
            roofAgeState.Val = _lossInformationModel.RoofAge.ToString();
            roofAgeState.ViewId = Resource.Id.txt_loss_info_roof_age;
        }

        public void PopulateRoofReplacement(IState state)
        {
            var spinnerState = state.ToSpinnerFieldState();
            spinnerState.Title = RS.LOSS_INFO_ROOF_REPLACEMENT;
            // Visibility of this spinner also switches how GetRoofReplacementType reads RS.NONE
            // when a roof value is saved.
            spinnerState.Visible = _lossInformationModel.ShouldShowPartialRoofReplacement;
            spinnerState.ReadOnly = false;
            // Uses RoofReplacementTextMap, so None appears here as the no-roof-damage text instead
            // of RS.NONE as in the roof damage spinner.
            spinnerState.Options = _lossInformationModel.RoofReplacementList.Select((type) => RoofReplacementTextMap[type]).ToList();
            // Reads the same RoofDamageType property as PopulateRoofDamage; the two spinners are
            // two views of one stored value.
            spinnerState.Val = RoofReplacementTextMap[_lossInformationModel.RoofDamageType];
            spinnerState.SelectionState = SpinnerSelectionState.AlwaysHasSelection;
            spinnerState.DeselectedText = string.Empty;
            spinnerState.ViewId = Resource.Id.spinner_loss_info_roof_replacement;
        }

        public void PopulateFullRoofReplacement(IState state)
        {
            var fullRoofReplacementState = state.ToCheckboxFieldState();
            fullRoofReplacementState.Title = RS.LOSS_INFO_FULL_ROOF_REPLACEMENT;
            fullRoofReplacementState.Visible = _lossInformationModel.ShouldShowFullRoofReplacement;
            fullRoofReplacementState.ReadOnly = false;
            // Checkbox states carry a bool Val, saved back unchanged by SaveFullRoofReplacement.
            fullRoofReplacementState.Val = _lossInformationModel.FullRoofReplacement;
            fullRoofReplacementState.ViewId = Resource.Id.checkbox_loss_info_full_roof_replacement;
        }

        public void PopulatePaidBillOnly(IState state)
        {
            var paidBillOnlyState = state.ToCheckboxFieldState();
            paidBillOnlyState.Title = RS.LOSS_INFO_PAID_BILL_ONLY;
            paidBillOnlyState.Visible = _lossInformationModel.ShouldShowPaidBillOnly;
            paidBillOnlyState.ReadOnly = false;
            paidBillOnlyState.Val = _lossInformationModel.PaidBillOnly;
            paidBillOnlyState.ViewId = Resource.Id.checkbox_loss_info_paid_bill_only;
        }

        public void PopulateWaiver(IState state)
        {
            var waiverState = state.ToCheckboxFieldState();
            waiverState.Title = RS.LOSS_INFO_WAIVER;
            waiverState.Visible = _lossInformationModel.ShouldShowWaiver;
            waiverState.ReadOnly = false;
            waiverState.Val = _lossInformationModel.Waiver;
            waiverState.ViewId = Resource.Id.checkbox_loss_info_waiver;
        }

        public void PopulateInceptionDate(IState state)
        {
            var inceptionDateState = state.ToDateTimeFieldState();
            inceptionDateState.Title = RS.INCEPTION_DATE;
            inceptionDateState.Visible = _lossInformationModel.ShouldShowInceptionDate;
            inceptionDateState.ReadOnly = IsClaimReadOnly;
            inceptionDateState.Val = _lossInformationModel.InceptionDate;
            // Date-only: the picker is set up without a time part.
            inceptionDateState.DateValueType = DateValueType.Date;
            inceptionDateState.ViewId = Resource.Id.txt_loss_info_inception_date;
        }

        public void PopulateEffectiveDate(IState state)
        {
            var effectiveDateState = state.ToDateTimeFieldState();
            effectiveDateState.Title = RS.EFFECTIVE_DATE;
            effectiveDateState.Visible = _lossInformationModel.ShouldShowEffectiveDate;
            effectiveDateState.ReadOnly = IsClaimReadOnly;
            effectiveDateState.Val = _lossInformationModel.EffectiveDate;
            effectiveDateState.DateValueType = DateValueType.Date;
            effectiveDateState.ViewId = Resource.Id.txt_loss_info_effective_date;
        }

        public void PopulateExpirationDate(IState state)
        {
            var expirationDateState = state.ToDateTimeFieldState();
            expirationDateState.Title = RS.EXPIRATION_DATE;
            expirationDateState.Visible = _lossInformationModel.ShouldShowExpirationDate;
            expirationDateState.ReadOnly = IsClaimReadOnly;
            expirationDateState.Val = _lossInformationModel.ExpirationDate;
            expirationDateState.DateValueType = DateValueType.Date;
            expirationDateState.ViewId = Resource.Id.txt_loss_info_expiration_date;
        }

        public void PopulatePolicyIndex(IState state)
        {
            var policyIndexState = state.ToEditTextFieldState();
            policyIndexState.Title = RS.POLICY_INDEX;
            policyIndexState.Visible = _lossInformationModel.ShouldShowPolicyIndex;
            policyIndexState.ReadOnly = IsClaimReadOnly;
            policyIndexState.Val = _lossInformationModel.PolicyIndex;
            policyIndexState.ViewId = Resource.Id.txt_loss_info_policy_index;
            // Allows a sign and a decimal point on the numeric keyboard, and DecimalPlaces limits
            // the entry to two places after the point.
            policyIndexState.InputType = (int)(Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagSigned | Android.Text.InputTypes.NumberFlagDecimal);
            policyIndexState.DecimalPlaces = 2;
        }

        public void PopulateLossDateIndex(IState state)
        {
            var lossIndexState = state.ToEditTextFieldState();
            lossIndexState.Title = RS.LOSS_DATE_INDEX;
            lossIndexState.Visible = _lossInformationModel.ShouldShowLossDateIndex;
            lossIndexState.ReadOnly = IsClaimReadOnly;
            lossIndexState.Val = _lossInformationModel.LossDateIndex;
            lossIndexState.ViewId = Resource.Id.txt_loss_info_loss_index;
            // Same signed, two-place decimal input as the policy index.
            lossIndexState.InputType = (int)(Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagSigned | Android.Text.InputTypes.NumberFlagDecimal);
            lossIndexState.DecimalPlaces = 2;
        }


        public void SaveClaimNumber(IState state)
        {
            // Every Save method follows this guard: a hidden field is never written back, and a
            // state of an unexpected type is ignored without error, so the model keeps its
            // previous value.
            if (state.Visible && state is MaskedStringFieldState claimNumberState)
            {
                _lossInformationModel.ClaimNumber = claimNumberState.Val;
            }
        }

        public void SavePolicyNumber(IState state)
        {
            if (state.Visible && state is EditTextFieldState policyNumberState)
            {
                _lossInformationModel.PolicyNumber = policyNumberState.Val;
            }
        }

        public void SaveAdjusterFileNumber(IState state)
        {
            if (state.Visible && state is EditTextFieldState fileNumState)
            {
                _lossInformationModel.AdjusterFileNumber = fileNumState.Val;
            }
        }

        public void SavePolicyType(IState state)
        {
            if (state.Visible && state is SpinnerFieldState spinnerState)
            {
                // PolicyTypeStringsList and PolicyTypeList are parallel lists: the display
                // string's position selects the stored policy type at the same position. Text not
                // found gives -1, and the stored type is left as it was.
                int selectedIndex = _lossInformationModel.PolicyTypeStringsList.IndexOf(spinnerState.Val);

                if (selectedIndex >= 0)
                {
                    _lossInformationModel.PolicyType = _lossInformationModel.PolicyTypeList[selectedIndex];
                }
            }
        }

        public void SaveCatCode(IState state)
        {
            if (state.Visible && state is EditTextFieldState catCodeState)
            {
                _lossInformationModel.CatCode = catCodeState.Val;
            }
        }

        public void SaveNumberOfRoomsAffected(IState state)
        {
            if (state.Visible && state is EditTextFieldState numRoomsAffectedState)
            {
                _lossInformationModel.NumRoomsAffected = numRoomsAffectedState.Val;
            }
        }

        public void SaveTypeOfLoss(IState state)
        {
            // Equivalent to a plain type test; a non-spinner state gives null, which fails the
            // pattern.
            if (state.Visible && (state as SpinnerFieldState) is SpinnerFieldState fieldState)
            {
                // The match is by translated Desc, the same strings PopulateTypeOfLoss offers as
                // options.
                var selectedTypeOfLoss = _lossInformationModel.TypeOfLossList.FirstOrDefault(tol => tol.Desc == fieldState.Val);
                if (selectedTypeOfLoss != null)
                {
                    // Logs the untranslated description, so the log entry does not depend on the
                    // UI language.
                    ProjectLogger.TypeOfLossSelected(selectedTypeOfLoss.UntranslatedDesc);

                    // The stored selection comes from TypesOfLoss, matched by Code. If no item has
                    // that code, the previous selection stays in place.
                    var item = _lossInformationModel.TypesOfLoss.FirstOrDefault(i => i.Code == selectedTypeOfLoss.Code);
                    if (item != null)
                    {
                        _lossInformationModel.SelectedTypeOfLoss = item;
                    }
                }
                else
                {
                    // Text that matches no type, such as the spinner's no-selection entry, clears
                    // the selection to an item whose fields are all null. This also hides cause of
                    // loss on the next PopulateCauseOfLoss.
                    _lossInformationModel.SelectedTypeOfLoss = new ProfileDataSelectionItem(null, null, null, null);
                }
            }
        }

        public void SaveCauseOfLoss(IState state)
        {
            if (state.Visible && state is CauseOfLossFieldState causeOfLossState)
            {
                var val = causeOfLossState.Val;

                // Matches the shown display text back to its entry, so that the model stores Desc
                // rather than the translated DisplayDesc.
                var selectedCauseOfLoss = _lossInformationModel.CauseOfLossSortedAndTranslatedList.FirstOrDefault(cause => cause.DisplayDesc == val.CauseOfLoss);
                // No matching entry stores an empty cause.
                _lossInformationModel.CoverageLossInfo.CauseOfLoss = selectedCauseOfLoss != null ? selectedCauseOfLoss.Desc : string.Empty;
                // The free-text cause is kept only while the chosen text equals the "other" label;
                // any other choice clears it, so stale text does not survive a change of cause.
                _lossInformationModel.CoverageLossInfo.OtherCause = val.CauseOfLoss == RS.LBL_OTHER ? val.OtherCause : string.Empty;
            }
        }

        public void SaveWaterCategory(IState state)
        {
            if (state.Visible && state is SpinnerFieldState waterCategoryState)
            {
                // Conversion from text to enum happens in OnWaterCategorySelected; unmatched text
                // leaves the stored category unchanged.
                OnWaterCategorySelected(waterCategoryState.Val);
            }
        }

        public void SaveWaterClass(IState state)
        {
            if (state.Visible && state is SpinnerFieldState waterClassState)
            {
                OnWaterClassSelected(waterClassState.Val);
            }
        }

        public void SaveDenialOption(IState state)
        {
            if (state.Visible && state is SpinnerFieldState spinnerState)
            {
                // The chosen position is cast straight to DenialEnum, the reverse of
                // PopulateDenialOption. Choosing index 2 stores (DenialEnum)2, and text not in the
                // options leaves LossType unchanged.
                var selectedIndex = spinnerState.Options.IndexOf(spinnerState.Val);
                if (selectedIndex >= 0)
                {
                    _lossInformationModel.LossType = (DenialEnum)selectedIndex;
                }
            }
        }

        public void SaveDenialNotes(IState state)
        {
            if (state.Visible && state is EditTextFieldState editTextState)
            {
                _lossInformationModel.LossTypeExplanation = editTextState.Val;
            }
        }

        public void SaveScopeType(IState state)
        {
            if (state.Visible && state is SpinnerFieldState spinnerState)
            {
                // Stored as the display string with no lookup, the same form PopulateScopeType
                // reads back.
                _lossInformationModel.CoverageLossInfo.ScopeType = spinnerState.Val;
            }
        }

        public void SaveRoofDamage(IState state)
        {
            if (state.Visible && state is SpinnerFieldState spinnerState)
            {
                // Roof damage and roof replacement both write RoofDamageType. When both fields are
                // visible, whichever Save runs last decides the stored value.
                _lossInformationModel.RoofDamageType = GetRoofReplacementType(spinnerState.Val);
            }
        }

        public void SaveRoofReplacement(IState state)
        {
            if (state.Visible && state is SpinnerFieldState spinnerState)
            {
                // Same conversion as SaveRoofDamage. Because this field is visible whenever it is
                // saved, RS.NONE here always becomes Unknown.
                _lossInformationModel.RoofDamageType = GetRoofReplacementType(spinnerState.Val);
            }
        }

        public void SaveFullRoofReplacement(IState state)
        {
            if (state.Visible && state is CheckboxFieldState fullRoofReplacementState)
            {
                _lossInformationModel.FullRoofReplacement = fullRoofReplacementState.Val;
            }
        }

        public void SavePaidBillOnly(IState state)
        {
            if (state.Visible && state is CheckboxFieldState paidBillOnlyState)
            {
                _lossInformationModel.PaidBillOnly = paidBillOnlyState.Val;
            }
        }

        public void SaveWaiver(IState state)
        {
            if (state.Visible && state is CheckboxFieldState waiverState)
            {
                _lossInformationModel.Waiver = waiverState.Val;
            }
        }

        public void SaveInceptionDate(IState state)
        {
            if (state.Visible && state is DateTimeFieldState inceptionDateState)
            {
                _lossInformationModel.InceptionDate = inceptionDateState.Val;
            }
        }

        public void SaveEffectiveDate(IState state)
        {
            if (state.Visible && state is DateTimeFieldState effectiveDateState)
            {
                _lossInformationModel.EffectiveDate = effectiveDateState.Val;
            }
        }

        public void SaveExpirationDate(IState state)
        {
            if (state.Visible && state is DateTimeFieldState expirationDateState)
            {
                _lossInformationModel.ExpirationDate = expirationDateState.Val;
            }
        }

        public void SavePolicyIndex(IState state)
        {
            if (state.Visible && state is EditTextFieldState policyIndexState)
            {
                _lossInformationModel.PolicyIndex = policyIndexState.Val;
            }
        }

        public void SaveLossDateIndex(IState state)
        {
            if (state.Visible && state is EditTextFieldState lossIndexState)
            {
                _lossInformationModel.LossDateIndex = lossIndexState.Val;
            }
        }

        /// <summary>
        /// Converts a category to its option string by position, where the enum's integer value is
        /// a 1-based position. A category with value 2 yields the second option. A value of 0 or
        /// less, or one beyond the number of options, falls back to the enum name of None.
        /// </summary>
        private string WaterLossCategoryToString(WaterLossCategory wcToFind)
        {
            WaterLossCategory wlcTypeCounter = WaterLossCategory.None;
            string result = wlcTypeCounter.ToString();

            // walk the option strings in order to find the one that matches the category.
            int count = 0;
            foreach (var enumval in _lossInformationModel.WaterLossCategoryOptions)
            {
                count++;
                // count runs 1, 2, 3… in step with the options, so the match is against the
                // 1-based position of each option.
                if (count == (int)wcToFind)
                {
                    result = enumval;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Called when the user selects a water loss category from the dropdown menu. 
        /// </summary>
        private void OnWaterCategorySelected(string category)
        {
            // Reverse of WaterLossCategoryToString: the first option maps to One and each later
            // option to the next enum value, so option order must follow the enum order from One
            // upward. A string that matches no option leaves the stored category unchanged.
            WaterLossCategory wlcTypeCounter = WaterLossCategory.One;
            // Each option is compared for exact, case-sensitive string equality.
            foreach (var wlc in _lossInformationModel.WaterLossCategoryOptions)
            {
                if (wlc.Equals(category))
                {
                    _lossInformationModel.WaterLossCategory = wlcTypeCounter;
                    return;
                }
                // Incrementing the enum adds one to its underlying value, so the second option
                // gives One + 1, the third One + 2, and so on.
                ++wlcTypeCounter;
            }
        }

        /// <summary>
        /// Same 1-based positional lookup as WaterLossCategoryToString, over the class options.
        /// Unmatched values fall back to the enum name of WaterLossClass.None.
        /// </summary>
        private string WaterLossClassToString(WaterLossClass wlcToFind)
        {
            WaterLossClass wlcTypeCounter = WaterLossClass.None;
            string result = wlcTypeCounter.ToString();

            // walk the option strings in order to find the one that matches the class.
            int count = 0;
            foreach (var enumval in _lossInformationModel.WaterLossClassOptions)
            {
                count++;
                // A class whose integer value is 1 matches the first option on the first pass.
                if (count == (int)wlcToFind)
                {
                    result = enumval;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Called when the user selects a water loss class from the dropdown menu. 
        /// </summary>
        private void OnWaterClassSelected(string waterClass)
        {
            // The first option maps to One and each later one to the next enum value; an
            // unmatched string leaves the stored class as it was.
            WaterLossClass wlcTypeCounter = WaterLossClass.One;
            // Exact string equality against each class option, in list order.
            foreach (var wlc in _lossInformationModel.WaterLossClassOptions)
            {
                if (wlc.Equals(waterClass))
                {
                    _lossInformationModel.WaterLossClass = wlcTypeCounter;
                    return;
                }
                // The enum advances in step with the option list, so option order must follow the
                // enum order from One upward.
                ++wlcTypeCounter;
            }
        }

        /// <summary>
        /// Turns roof spinner text back into a RoofReplacementType, reversing both roof text maps.
        /// With partial replacement shown, RS.NONE gives Unknown; with it hidden, RS.NONE gives
        /// None; the no-roof-damage text always gives None; the partial and total texts give their
        /// own types.
        /// </summary>
        private RoofReplacementType GetRoofReplacementType(string value)
        {
            // Text that matches none of the known strings falls through as Unknown.
            var result = RoofReplacementType.Unknown;
            // RS.NONE reads as Unknown only while the partial roof replacement field is shown;
            // otherwise the same text means None. This mirrors RoofDamageTextMap, where
            // both Unknown and None display as RS.NONE.
            if (value == RS.NONE && _lossInformationModel.ShouldShowPartialRoofReplacement)
            {
                result = RoofReplacementType.Unknown;
            }
            else if (value == RS.NONE || value == Xm8RS.NO_ROOF_DAMAGE)
            {
                // Reached for RS.NONE only when the partial replacement field is hidden, and for
                // the no-roof-damage text in every case.
                result = RoofReplacementType.None;
            }
            else if (value == Xm8RS.ROOF_PARTIAL_REPLACEMENT)
            {
                // The partial and total texts appear in both maps, so they convert the same way
                // whichever spinner was saved.
                result = RoofReplacementType.PartialReplacement;
            }
            else if (value == Xm8RS.ROOF_TOTAL_REPLACEMENT)
            {
                result = RoofReplacementType.TotalReplacement;
            }

            return result;
        }
    }
}
