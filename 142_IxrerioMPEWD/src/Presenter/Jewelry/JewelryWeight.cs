/*
 * Pairs an item's decimal metal weight with its unit choices, built from every JewelryWeightUnit
 * value, with Ounces preselected.
 */
using System.Collections.Generic;
using Ixrerio.MP.EWD.Model.Jewelry;

namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    public class JewelryWeight
    {
        public decimal Weight { get; set; }

        public EnumWrapper<JewelryWeightUnit> Unit { get; set; }

        public List<EnumWrapper<JewelryWeightUnit>> Units { get; private set; }

        public JewelryWeight()
        {
            Units = EnumWrapper<JewelryWeightUnit>.GetValuesAsList();
            // If no Ounces entry exists, Unit stays null, and SaveItemDocWeight then stores an
            // empty unit name.
            foreach (var eachUnit in Units)
            {
                if (eachUnit.Value == JewelryWeightUnit.Ounces)
                {
                    Unit = eachUnit;
                    break;
                }
            }
        }
    }
}
