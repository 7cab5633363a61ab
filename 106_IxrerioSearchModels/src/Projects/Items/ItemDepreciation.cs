/*
 * Depreciation settings for one item.
 */
using System;

namespace Ixrerio.Search.Models.Projects.Items
{
    public class ItemDepreciation
    {
        public DepreciationType Type { get; set; }
        /// <summary>
        /// Percentage and DollarAmount are nullable and can be absent, while Age is a plain double
        /// that defaults to 0.
        /// </summary>
        public double? Percentage { get; set; }
        public double? DollarAmount { get; set; }
        public double Age { get; set; }
        public DepreciationCondition Condition { get; set; }
        public Boolean IsRecoverable { get; set; }
    }
}
