/*
 * Builds coverage field states. Ids accepted by CoverageStateIdHelper become CoverageFieldState,
 * and the fixed ids in StateIdList.CoverageStates get spinner, deductible or switch states.
 */
using System;
using System.Linq;
using Ixrerio.Busi;
using static Ixdalor.Helpers.States.StateIdList;

namespace Ixdalor.Helpers.States.Factories
{
    /// <summary>
    /// Create states for fields in the Coverage instead of create states for fields in the Coverage fragment.
    /// </summary>
    public class CoverageStateFactory : BaseStateFactory
    {
        public override bool CanCreateState(string id)
        {
            return CoverageStates.Contains(id) || CoverageStateIdHelper.IsCoverageStateId(id);
        }

        public override IFieldState CreateField(string id)
        {
            // This test runs before the switch, so an id the helper accepts becomes a
            // CoverageFieldState even if it also matches a fixed case below.
            if (CoverageStateIdHelper.IsCoverageStateId(id))
            {
                return new CoverageFieldState(id);
            }

            switch (id)
            {
                case ApplyDeductibleField:
                    return new SpinnerFieldState(id);

                case DeductibleAmountField:
                    return new DeductibleFieldState(id);

                case ApplyLimitsField:
                case SupplementField:
                    return new SwitchFieldState(id);

                // The header yields null rather than a field state.
                case CoverageLimitsHeader:
                    return null;
            }

            throw new NotImplementedException($"The field {id} has not been implemented yet.");
        }
    }
}
