/*
 * Holds one row of item data, filled by a single constructor call; every field except Act can be
 * set, and Act always reads "+".
 */
namespace Jalterel.Core.Pricelist.Busi
{
    public class CompItemData
    {
        public string Div { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Cat { get; set; }
        /// <summary>
        /// A fixed value with no backing field, so it cannot be set or varied per item.
        /// </summary>
        public string Act => "+";
        public string Unit { get; set; }
        public double UnitCost { get; set; }

        public CompItemData(string div, string code, string desc, string cat, string unit, double unitCost)
        {
            Div = div;
            Code = code;
            Description = desc;
            Cat = cat;
            Unit = unit;
            UnitCost = unitCost;
        }
    }
}
