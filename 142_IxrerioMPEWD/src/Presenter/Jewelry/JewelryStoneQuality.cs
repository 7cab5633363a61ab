/*
 * Holds the chosen color, clarity and quality for a jewelry stone, along with every selectable
 * value of each. The constructor fills only the three option lists from the enum values, and
 * leaves the three chosen values at their defaults.
 */
using System.Collections.Generic;
using Ixrerio.MP.EWD.Model.Jewelry;

namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    public class JewelryStoneQuality
    {
        public JewelryStoneQuality()
        {
            Colors = EnumWrapper<StoneColor>.GetValuesAsList();
            Qualities = EnumWrapper<StoneQuality>.GetValuesAsList();
            Clarities = EnumWrapper<StoneClarity>.GetValuesAsList();
        }

        public EnumWrapper<StoneColor> Color { get; set; }
        public EnumWrapper<StoneClarity> Clarity { get; set; }
        public EnumWrapper<StoneQuality> Quality { get; set; }
        public List<EnumWrapper<StoneColor>> Colors { get; set; }
        public List<EnumWrapper<StoneQuality>> Qualities { get; set; }
        public List<EnumWrapper<StoneClarity>> Clarities { get; set; }
    }
}
