/*
 * Builds field states for the 25 ids in StateIdList.LossStates, and each of those ids has a case
 * in CreateField. Ids map to EditTextFieldState, SpinnerFieldState, CheckboxFieldState or
 * DateTimeFieldState, and the claim number and cause of loss get their own types. The case order
 * differs from the list order. This has no effect, because a string switch matches by value.
 */
using System;
using System.Linq;
using Shared.Res;
using Ixrerio.Busi;
using static Ixdalor.Helpers.States.StateIdList;

namespace Ixdalor.Helpers.States.Factories
{
    /// <summary>
    /// Create states for fields in the Loss instead of create states for fields in the Loss fragment.
    /// </summary>
    public class LossStateFactory : BaseStateFactory
    {
        public override bool CanCreateState(string id)
        {
            return StateIdList.LossStates.Contains (id);
        }

        public override IFieldState CreateField(string id)
        {
            switch (id)
            {
                case ProjMasterInspectDataNew.INSPECT_LOSS_INFO_CLAIM_NUM:
                    // The claim number is the only masked-string field. Its type must match what
                    // ToMaskedStringFieldState in StateCastUtility expects, and that method throws
                    // InvalidCastException for any other state type.
                    return new MaskedStringFieldState(id, RequiredField.LOSS_INFO_CLAIM_NUM);

                case ProjMasterInspectDataNew.INSPECT_LOSS_INFO_POLICY_NUM:
                    return new EditTextFieldState(id, RequiredField.LOSS_INFO_POLICY_NUM);

                case ProjMasterInspectDataNew.INSPECT_LOSS_INFO_ADJ_FILE_NO:
                    return new EditTextFieldState(id, RequiredField.LOSS_INFO_ADJ_FILE_NO);

                // Policy type, roof type, roof age and the three checkbox ids are local
                // StateIdList constants. They are built without a RequiredField argument.
                case PolicyTypeField:
                    return new SpinnerFieldState(id);

                case ProjMasterInspectDataNew.INSPECT_LOSS_INFO_CATASTROPHE:
                    return new EditTextFieldState(id, RequiredField.LOSS_INFO_CATASTROPHE);

                case ProjMasterInspectDataNew.INSPECT_ADM_ROOMS_AFFECTED:
                    return new EditTextFieldState(id, RequiredField.ADM_ROOMS_AFFECTED);

                case ProjMasterInspectDataNew.INSPECT_LOSS_INFO_TOL:
                    return new SpinnerFieldState(id, RequiredField.LOSS_INFO_TOL);

                case ProjMasterInspectDataNew.INSPECT_LOSS_INFO_COL:
                    return new CauseOfLossFieldState(id, RequiredField.LOSS_INFO_COL);

                case ProjMasterInspectDataNew.INSPECT_ADM_WATER_LOSS_CAT:
                    return new SpinnerFieldState(id, RequiredField.ADM_WATER_LOSS_CAT);

                case ProjMasterInspectDataNew.INSPECT_LOSS_INFO_WATER_CLASS:
                    return new SpinnerFieldState(id, RequiredField.LOSS_INFO_WATER_CLASS);

                case ProjMasterInspectDataNew.INSPECT_ADM_DENIAL_OPTION:
                    return new SpinnerFieldState(id, RequiredField.ADM_DENIAL_OPTION);

                case ProjMasterInspectDataNew.INSPECT_ADM_DENIAL_NOTES:
                    return new EditTextFieldState(id, RequiredField.ADM_DENIAL_NOTES);

                case ProjMasterInspectDataNew.INSPECT_SCOPE_TYPE:
                    return new SpinnerFieldState(id, RequiredField.ScopeType);

                // Roof replacement uses RequiredField.ConditionalInformational. The loss-reporting
                // roof replacement spinner uses its own LossReportingRoofReplacement flag.
                case ProjMasterInspectDataNew.INSPECT_ADM_ROOF_REPLACEMENT:
                    return new SpinnerFieldState(id, RequiredField.ConditionalInformational);

                case RoofTypeField:
                    return new EditTextFieldState(id);

                case RoofAgeField:
                    return new EditTextFieldState(id);

                case ProjMasterInspectDataNew.INSPECT_LOSS_REPORTING_ROOF_REPLACEMENT:
                    return new SpinnerFieldState(id, RequiredField.LossReportingRoofReplacement);

                case FullRoofReplacementField:
                    return new CheckboxFieldState(id);

                case PaidBillOnlyField:
                    return new CheckboxFieldState(id);

                case WaiverField:
                    return new CheckboxFieldState(id);

                // The inception, effective and expiration dates share DateTimeFieldState but each
                // takes a separate RequiredField flag.
                case ProjMasterInspectDataNew.INSPECT_INCEPTION_DATE:
                    return new DateTimeFieldState(id, RequiredField.InceptionDate);

                case ProjMasterInspectDataNew.INSPECT_EFFECTIVE_DATE:
                    return new DateTimeFieldState(id, RequiredField.EffectiveDate);

                case ProjMasterInspectDataNew.INSPECT_EXPIRATION_DATE:
                    return new DateTimeFieldState(id, RequiredField.ExpirationDate);

                // The policy index and loss date index come early in LossStates but last here.
                // Both are text fields, with the PolicyIndex and LossDateIndex flags.
                case ProjMasterInspectDataNew.INSPECT_ADM_POLICY_INDEX:
                    return new EditTextFieldState(id, RequiredField.PolicyIndex);

                case ProjMasterInspectDataNew.INSPECT_ADM_LOSS_DATE_INDEX:
                    return new EditTextFieldState(id, RequiredField.LossDateIndex);
            }

            // An id that passed CanCreateState lands here only if LossStates gains an entry
            // without a case.
            throw new NotImplementedException($"The field {id} has not been implemented yet.");
        }
    }
}
