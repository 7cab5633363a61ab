/*
 * Handles ids in StateIdList.RequiredStates. The claim status becomes a SpinnerFieldState, and the
 * six section headers yield null.
 */
using System;
using System.Linq;
using Shared.Res;
using Ixrerio.Busi;
using static Ixdalor.Helpers.States.StateIdList;

namespace Ixdalor.Helpers.States.Factories
{
    /// <summary>
    /// Create states for fields in the Required section instead of create states for fields in the Info fragment.
    /// </summary>
    public class RequiredStateFactory : BaseStateFactory
    {
        public override bool CanCreateState(string id)
        {
            return StateIdList.RequiredStates.Contains(id);
        }

        public override IFieldState CreateField(string id)
        {
            // RS.CLAIM_STATUS is compared by plain string equality before the switch, so any id
            // equal to its value becomes a spinner.
            if (id == RS.CLAIM_STATUS)
                return new SpinnerFieldState(id);

            switch (id)
            {
                // The section headers get no field state here. BaseStateFactory.CreateHeader is
                // what builds HeaderState instances.
                case ViolationsSectionHeader:
                case InfoSectionHeader:
                case DatesSectionHeader:
                case ClaimSectionHeader:
                case PersonnelSectionHeader:
                case StatusSectionHeader:
                    return null;
            }

            throw new NotImplementedException($"The field {id} has not been implemented yet.");
        }
    }
}
