/*
 * Builds field states for the six ids in StateIdList.InsuredStates. Project name, email, phone and
 * address each get a dedicated state type.
 */
using System;
using Shared.Res;
using static Ixdalor.Helpers.States.StateIdList;
using Ixrerio.Busi;
using System.Linq;

namespace Ixdalor.Helpers.States.Factories
{
    /// <summary>
    /// Create states for fields in the Insured instead of create states for fields in the InsuredFragment.
    /// </summary>
    public class InsuredStateFactory : BaseStateFactory
    {
        public override bool CanCreateState(string id)
        {
            return InsuredStates.Contains (id);
        }

        public override IFieldState CreateField(string id)
        {
            switch (id)
            {
                case ProjectNameField:
                    return new ProjectNameFieldState(id);

                case ProjMasterInspectDataNew.INSPECT_ADM_FIRST_NAME:
                    // The first name is flagged with RequiredField.RequiredText instead of a flag
                    // named after its own ADM_ id.
                    return new EditTextFieldState(id, RequiredField.RequiredText);

                case ProjMasterInspectDataNew.INSPECT_ADM_EMAIL:
                    return new EmailFieldState(id, RequiredField.ADM_EMAIL);

                case ProjMasterInspectDataNew.INSPECT_ADM_PHONE:
                    return new PhoneFieldState(id, RequiredField.ADM_PHONE);

                case ProjMasterInspectDataNew.INSPECT_ADM_ADDRESS:
                    return new AddressFieldState(id, RequiredField.ADM_ADDRESS);

                // INSPECT_ADM_MORTGAGEE is also in PersonnelStates, and PersonnelStateFactory
                // builds it the same way, as a TextFieldState with ADM_MORTGAGEE. Either factory
                // therefore yields the same kind of state.
                case ProjMasterInspectDataNew.INSPECT_ADM_MORTGAGEE:
                    return new TextFieldState(id, RequiredField.ADM_MORTGAGEE);
            }

            throw new NotImplementedException($"The field {id} has not been implemented yet.");
        }
    }
}
