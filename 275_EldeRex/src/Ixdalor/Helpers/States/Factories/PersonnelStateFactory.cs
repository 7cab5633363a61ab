/*
 * Builds field states for ids in StateIdList.PersonnelStates. Five INSPECT_ADM people ids become
 * ContactFieldState, each with its own RequiredField flag. Claimant and keyholder become
 * ContactFieldState with the default flag, and mortgagee and loss payee become TextFieldState.
 */
using System;
using System.Linq;
using Shared.Res;
using static Ixdalor.Helpers.States.StateIdList;
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States.Factories
{
    /// <summary>
    /// Create states for fields in the Personnel instead of create states for fields in the Personnel fragment.
    /// </summary>
    public class PersonnelStateFactory : BaseStateFactory
    {
        public override bool CanCreateState(string id)
        {
            return PersonnelStates.Contains (id);
        }

        public override IFieldState CreateField(string id)
        {
            switch (id)
            {
                case ProjMasterInspectDataNew.INSPECT_ADM_ESTIMATOR:
                    return new ContactFieldState(id, RequiredField.ADM_ESTIMATOR);

                case ProjMasterInspectDataNew.INSPECT_ADM_CLAIM_REP:
                    return new ContactFieldState(id, RequiredField.ADM_CLAIM_REP);

                case ProjMasterInspectDataNew.INSPECT_ADM_REFERENCE:
                    return new ContactFieldState(id, RequiredField.ADM_REFERENCE);

                case ProjMasterInspectDataNew.INSPECT_ADM_CONTRACTOR:
                    return new ContactFieldState(id, RequiredField.ADM_CONTRACTOR);

                case ProjMasterInspectDataNew.INSPECT_ADM_AGENCY:
                    return new ContactFieldState(id, RequiredField.ADM_AGENCY);

                case ClaimantField:
                    return new ContactFieldState(id);

                case KeyholderField:
                    return new ContactFieldState(id);

                // Mortgagee is listed in InsuredStates too, and InsuredStateFactory builds the
                // same TextFieldState with ADM_MORTGAGEE. The result therefore does not depend on
                // which factory a caller tries first.
                case ProjMasterInspectDataNew.INSPECT_ADM_MORTGAGEE:
                    return new TextFieldState(id, RequiredField.ADM_MORTGAGEE);

                case ProjMasterInspectDataNew.INSPECT_ADM_LOSS_PAYEE:
                    return new TextFieldState(id, RequiredField.ADM_LOSS_PAYEE);
            }

            // Any id that passes CanCreateState but has no case here throws instead of yielding
            // null.
            throw new NotImplementedException($"The field {id} has not been implemented yet.");
        }
    }
}
