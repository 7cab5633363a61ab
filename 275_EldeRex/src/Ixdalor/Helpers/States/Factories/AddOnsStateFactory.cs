/*
 * Maps the ids in StateIdList.AddOnsStates to field states for the depreciation, overhead and
 * profit options. CanCreateState checks the id against that list with LINQ Contains, and
 * CreateField then builds the matching state, so callers are expected to ask the first before
 * calling the second.
 */
using System;
using System.Linq;
using Shared.Res;
using Ixrerio.Busi;
using static Ixdalor.Helpers.States.StateIdList;

namespace Ixdalor.Helpers.States.Factories
{
    /// <summary>
    /// Create states for fields in the RecoverableDepreciationState instead of create states for fields in the AddOns builder class.
    /// </summary>
    public class AddOnsStateFactory : BaseStateFactory
    {
        public override bool CanCreateState(string id)
        {
            return AddOnsStates.Contains(id);
        }

        public override IFieldState CreateField(string id)
        {
            switch (id)
            {
                // The four header ids get no field state and yield null.
                // BaseStateFactory.CreateHeader is the method that builds a HeaderState for an id.
                case DepreciationOptionsHeader:
                case DepreciationDefaultHeader:
                case OverheadAndProfitHeader:
                case OtherHeader:
                    return null;

                case DepreciateMaterialField:
                case DepreciateNonMaterialField:
                case DepreciateRemovalField:
                case DepreciateOverheadAndProfitField:
                case DepreciateSalesTaxField:
                case CumulativeOverheadAndProfitField:
                case DistributeMarketConditionsField:
                    return new CheckboxFieldState(id);

                case MaxDepreciationField:
                    return new PercentFieldState(id);

                // Overhead and profit are the only percent fields here built with a RequiredField
                // flag. MaxDepreciationField takes the constructor's default.
                case ProjMasterInspectDataNew.INSPECT_PRM_OVERHEAD:
                    return new PercentFieldState(id, RequiredField.PRM_OVERHEAD);

                case ProjMasterInspectDataNew.INSPECT_PRM_PROFIT:
                    return new PercentFieldState(id, RequiredField.PRM_PROFIT);

                case IgnoreDepreciationLessThanField:
                    return new CurrencyFieldState(id);

                case DepreciationField:
                case DepreciateByField:
                    return new SpinnerFieldState(id);
            }

            // Every id now in AddOnsStates has a case above, so this throw is reached only by an
            // id outside the list or by one added to it without a case.
            throw new NotImplementedException($"The field {id} has not been implemented yet.");
        }
    }
}
