/*
 * Holds estimate line items keyed by Cat, Sel and Act. ValbenixItem supplies that key, quantity
 * text and a Total that is 0 in the base class. ValbenixItemsLineItem adds grouping, coverage,
 * depreciation and two per-activity unit prices; its Total adds the two separately rounded price
 * products. The copy constructor and Clone pass the base fields through the main constructor and
 * then copy the remaining properties one by one. IsTheSame decides whether two line items match on
 * key, coverage, descriptions, waste and bundle option. CalcQtyCombo pairs two calculation strings
 * with a quantity.
 */
using System.Collections.Generic;
using Sketch.Interface; 
using Sketch.Interface.Extras; 

namespace Sketch.Busi
{
    /// <summary>
    /// A generic item class identified by category, selector and activity, holding a small amount of display data.
    /// </summary>
    public class ValbenixItem : IValbenixItem
    {
        public ValbenixItem(string cat, string sel, string act)
        {
            Cat = cat;
            Sel = sel;
            Act = act;
        }

        public string Act { get; set; }
        public string Cat { get; set; }
        public string Sel { get; set; }
        public double Qty { get; set; }
        /// <summary>
        /// Get-only with no initializer, so the base class always reports 0; line items override
        /// it.
        /// </summary>
        public virtual double Total { get; }
        public string ShortDescription { get; set; }
        public string Unit { get; set; }

        public string QtyDisplay
        {
            // Uses the current culture's "N" format. Under en-US, Qty 1234.5 and Unit "LF" give
            // "1,234.50/LF".
            get { return $"{Qty:N}/{Unit}"; }
        }

        /// <summary>
        /// Compares only the three key strings; quantity and prices are ignored. other must not be
        /// null.
        /// </summary>
        public bool IsSame(ValbenixItem other)
        {
            return Sel == other.Sel && Cat == other.Cat && Act == other.Act;
        }
    }

    public class ValbenixItemsLineItem : ValbenixItem, IValbenixItemsLineItem
    {
        public string GroupName { get; set; }
        public int GroupId { get; set; }
        public string Description { get; set; }
        public Dictionary<int, ICalcQtyCombo> CalcQty { get; set; }
        public double Age { get; set; }
        public int Condition { get; set; }
        public int DeprecType { get; set; }
        public double Deprec { get; set; }
        public int CovID { get; set; }
        public bool Recoverable { get; set; }
        public string Waste { get; set; }
        public double UnitPrice => UnitPriceAct1 + UnitPriceAct2;
        public double UnitPriceAct1 { get; set; }
        public double UnitPriceAct2 { get; set; }
        public bool Hide { get; set; }
        public string AssocTag { get; set; }
        public string Assoc { get; set; }
        public bool PWI { get; set; }
        public string BundlesOpt { get; set; }
        public string Combine { get; set; }
        /// <summary>
        /// Each activity product is rounded to 2 places before adding. Qty 1 with prices 0.004 and
        /// 0.004 gives 0.00 + 0.00 = 0, not a rounded 0.008.
        /// </summary>
        public override double Total
        {
            get
            {
                double res = SktMath.Round(Qty * UnitPriceAct1, 2);
                double atcP2 = SktMath.Round(Qty * UnitPriceAct2, 2);
                res += atcP2;
                return res;
            }
        }
        public bool ItemWasFoundInPriceList { get; set; }
        public int Order { get; set; }

        #region telescoping        
        /// <summary>
        /// Optional parameters default to empty strings and zeros. CalcQty entries go into a new
        /// dictionary, so later adds or removes do not reach the caller's dictionary; null gives an
        /// empty one. New items start as found in the price list.
        /// </summary>
        public ValbenixItemsLineItem(string grpName, int grpId, string cat, string sel, string act, string desc = "", string shortDesc = "", Dictionary<int, ICalcQtyCombo> calcQty = null, 
            double quant = 0, string unit = "", double unitPriceAct1 = 0, double unitPriceAct2 = 0)
            : base(cat, sel, act)
        {
            GroupName = grpName;
            GroupId = grpId;
            Description = desc;
            ShortDescription = shortDesc;
            CalcQty = calcQty != null ? new Dictionary<int, ICalcQtyCombo>(calcQty) : new Dictionary<int, ICalcQtyCombo>();
            Qty = quant;
            Unit = unit;
            UnitPriceAct1 = unitPriceAct1;
            UnitPriceAct2 = unitPriceAct2;
            ItemWasFoundInPriceList = true;
        }

        /// <summary>
        /// The main constructor copies the identity, text, quantity and prices; the remaining
        /// properties are assigned here.
        /// </summary>
        public ValbenixItemsLineItem(ValbenixItemsLineItem item)
            : this(item.GroupName, item.GroupId, item.Cat, item.Sel, item.Act, item.Description, item.ShortDescription, item.CalcQty, item.Qty, item.Unit, item.UnitPriceAct1, item.UnitPriceAct2)
        {
            Age = item.Age;
            Condition = item.Condition;
            CovID = item.CovID;
            Deprec = item.Deprec;
            DeprecType = item.DeprecType;
            ItemWasFoundInPriceList = item.ItemWasFoundInPriceList;
            Recoverable = item.Recoverable;
            Waste = item.Waste;
            Order = item.Order;
            Hide = item.Hide;
            AssocTag = item.AssocTag;
            Assoc = item.Assoc;
            PWI = item.PWI;
            Combine = item.Combine;
        }

        /// <summary>
        /// An empty or null Waste counts as "0", so null, "" and "0" all match each other.
        /// </summary>
        private bool IsSameWaste(IValbenixItemsLineItem item)
        {
            string waste = string.IsNullOrEmpty(Waste) ? "0" : Waste;
            string otherWaste = string.IsNullOrEmpty(item.Waste) ? "0" : item.Waste;
            return waste == otherWaste;
        }

        /// <summary>
        /// Same normalisation as IsSameWaste, applied to BundlesOpt.
        /// </summary>
        private bool IsSameBundleRounding(IValbenixItemsLineItem item)
        {
            string bundleRounding = string.IsNullOrEmpty(BundlesOpt) ? "0" : BundlesOpt;
            string otherBundleRounding = string.IsNullOrEmpty(item.BundlesOpt) ? "0" : item.BundlesOpt;
            return bundleRounding == otherBundleRounding;
        }

        /// <summary>
        /// Unlike IsSame, this also requires equal coverage, both descriptions, waste and bundle
        /// option. Qty and prices do not take part.
        /// </summary>
        public bool IsTheSame(IValbenixItemsLineItem item)
        {
            return Cat == item.Cat &&
                   Sel == item.Sel &&
                   Act == item.Act &&
                   CovID == item.CovID &&
                   Description == item.Description &&
                   ShortDescription == item.ShortDescription &&
                   IsSameWaste(item) &&
                   IsSameBundleRounding(item);
        }

        /// <summary>
        /// Returns a copy made by the copy constructor. The CalcQty dictionary is new, but its
        /// ICalcQtyCombo values are the same references.
        /// </summary>
        public IValbenixItemsLineItem Clone()
        {
            return new ValbenixItemsLineItem(this);
        }

        #endregion telescoping
    }

    public struct CalcQtyCombo: ICalcQtyCombo
    {
        public string Calc { get; set; }
        public string SimplifiedCalc { get; set; }
        public double Qty { get; set; }
        public CalcQtyCombo(string calc, string simCalc, double qty)
        {
            Calc = calc;
            SimplifiedCalc = simCalc;
            Qty = qty;
        }
    }
}
