/*
 * Extends a priced item with group, depreciation, coverage, pricing and association fields, plus
 * comparison and copying.
 */
using System.Collections.Generic;

namespace Sketch.Interface
{
    public interface IValbenixItemsLineItem : IValbenixItem
    {
        string GroupName { get; set; }
        int GroupId { get; set; }
        string Description { get; set; }
        /// <summary>
        /// Calculation and quantity pairs, keyed by an int.
        /// </summary>
        Dictionary<int, ICalcQtyCombo> CalcQty { get; set; }
        double Age { get; set; }
        int Condition { get; set; }
        int DeprecType { get; set; }
        double Deprec { get; set; }
        int CovID { get; set; }
        bool Recoverable { get; set; }
        string Waste { get; set; }
        /// <summary>
        /// Read-only, while the two per-action unit prices are settable.
        /// </summary>
        double UnitPrice { get; }
        double UnitPriceAct1 { get; set; }
        double UnitPriceAct2 { get; set; }
        bool Hide { get; set; }
        string AssocTag { get; set; }
        string Assoc { get; set; }
        bool PWI { get; set; }
        string BundlesOpt { get; set; }
        string Combine { get; set; }
        bool ItemWasFoundInPriceList { get; set; }
        int Order { get; set; }

        /// <summary>
        /// An equality check of the implementer's own, separate from object Equals.
        /// </summary>
        bool IsTheSame(IValbenixItemsLineItem item);
        /// <summary>
        /// Returns the interface type, so callers need no cast to keep the copy.
        /// </summary>
        IValbenixItemsLineItem Clone();
    }
}
