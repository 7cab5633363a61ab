/*
 * Builds the two spinner field states of the CDM section, each paired with its own RequiredField
 * flag, for the ids listed in StateIdList.CDMStates.
 */
using System;
using System.Linq;
using Shared.Res;
using Ixrerio.Busi;
using static Ixdalor.Helpers.States.StateIdList;

namespace Ixdalor.Helpers.States.Factories
{
    /// <summary>
    /// Create states for fields in the CDM instead of create states for fields in the CDM fragment.
    /// </summary>
    public class CDMStateFactory : BaseStateFactory
    {
        public override bool CanCreateState(string id)
        {
            return StateIdList.CDMStates.Contains(id);
        }

        public override IFieldState CreateField(string id)
        {
            switch (id)
            {
                case ProjMasterInspectDataNew.INSPECT_ADM_30_WORKING_DAYS:
                    return new SpinnerFieldState(id, RequiredField.ADM_30_WORKING_DAYS);

                case ProjMasterInspectDataNew.INSPECT_ADM_500_PERSON_DAYS:
                    return new SpinnerFieldState(id, RequiredField.ADM_500_PERSON_DAYS);

            }
            // Any other id throws. Both ids in CDMStates have a case, so a prior CanCreateState
            // check keeps this line from being reached.
            throw new NotImplementedException($"The field {id} has not been implemented yet.");
        }
    }
}
