using System;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// A price adjustment. Code is a table code only when Type is PriceAdjustment, so read Code
    /// only after checking Type.
    /// </summary>
    public interface IPriceAdjustmentDoc
    {
        /// <summary>
        ///     Type of price adjustment - line item, price adjustment or supplement level.
        /// </summary>
        PriceAdjustmentType Type { get; set; }

        /// <summary>
        ///     If the type is AdjustmentType.PriceAdjustment, this is the Price Adjustments db table Code. If
        /// </summary>
        string Code { get; set; }

        /// <summary>
        ///     The user-entered percentage the given adjustment should apply.
        /// </summary>
        double UserPercent { get; set; }
    }
}
