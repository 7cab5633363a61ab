/*
 * Creates field state objects for the type-of-estimate screen. CanCreateState checks the ID
 * against StateIdList.TypeOfEstimateStates, and CreateField maps three known IDs to a spinner,
 * currency or edit-text state.
 */
using System;
using System.Linq;
using Ixdalor.Helpers;
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States.Factories
{
    public class TypeOfEstimateStateFactory : BaseStateFactory
    {
        public override bool CanCreateState(string id)
        {
            return StateIdList.TypeOfEstimateStates.Contains(id);
        }

        public override IFieldState CreateField(string id)
        {
            switch (id)
            {
                case "INSPECT_ADM_TYPE_OF_EST":
                    return new SpinnerFieldState(id, RequiredField.ADM_TYPE_OF_EST);

                case "DeductibleField":
                    return new CurrencyFieldState(id);

                case "FileNumberField":
                    return new EditTextFieldState(id, RequiredField.LOSS_INFO_ADJ_FILE_NO, StateType.EditText);

                // Any other ID throws, so an ID added to the state list also needs a case here.
                default:
                    throw new NotImplementedException("The field " + id + " has not been implemented yet.");
            }
        }
    }
}
