/*
 * Builds field states for the five ids in StateIdList.PricingStates: two price-list fields, a tax
 * jurisdiction field and two checkboxes.
 */
using System;
using System.Linq;
using Shared.Res;
using static Ixdalor.Helpers.States.StateIdList;
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States.Factories
{
    /// <summary>
    /// Create states for fields in the Pricing instead of create states for fields in the Pricing fragment.
    /// </summary>
    public class PricingStateFactory : BaseStateFactory
    {
        public override bool CanCreateState(string id)
        {
            return StateIdList.PricingStates.Contains (id);
        }

        public override IFieldState CreateField(string id)
        {
            switch (id)
            {
                // Both price-list ids share PriceListFieldState and differ only in their
                // RequiredField flag, PRM_PRICE_LIST or PRM_CHK_PRICE_LIST.
                case ProjMasterInspectDataNew.INSPECT_PRM_PRICE_LIST:
                    return new PriceListFieldState(id, RequiredField.PRM_PRICE_LIST);
                case ProjMasterInspectDataNew.INSPECT_PRM_CHK_PRICE_LIST:
                    return new PriceListFieldState(id, RequiredField.PRM_CHK_PRICE_LIST);
                case ProjMasterInspectDataNew.INSPECT_CONTENTS_VALID_TAX_JURISDICTION:
                    return new TaxJurisdictionFieldState(id, RequiredField.RequiredTaxJurisdiction);

                // Contractor price and new construction are local constants, built with no
                // RequiredField argument.
                case ContractorPriceField:
                    return new CheckboxFieldState(id);

                case NewConstructionField:
                    return new CheckboxFieldState(id);
            }

            // Any id outside these five cases throws a NotImplementedException whose message names
            // the id.
            throw new NotImplementedException($"The field {id} has not been implemented yet.");
        }
    }
}
