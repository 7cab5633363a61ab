/*
 * Pairs an item's whole-number length with its unit choices, built from every JewelryLengthUnit
 * value, with Inch preselected.
 */
using System.Collections.Generic;
using Ixrerio.MP.EWD.Model.Jewelry;

namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    public class JewelryLength
    {
        public int Length { get; set; }

        public EnumWrapper<JewelryLengthUnit> Unit { get; set; }

        public List<EnumWrapper<JewelryLengthUnit>> Units { get; private set; }

        public JewelryLength()
        {
            Units = EnumWrapper<JewelryLengthUnit>.GetValuesAsList();
            // Stops at the first Inch entry; if the list has none, Unit stays null.
            foreach (var eachUnit in Units)
            {
                if (eachUnit.Value == JewelryLengthUnit.Inch)
                {
                    Unit = eachUnit;
                    break;
                }
            }
        }
    }
}
