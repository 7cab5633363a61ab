using System;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// Indicates what to ignore Add or Delete or Update to Prj Tables the ProjAcculumator
    /// Projaccumulater can ignore specific section of the Project that should be ignored while Projaccumulating.
    /// </summary>
    [Flags]
    public enum ProjAmountsIgnore
    {
        /// <summary>
        /// Bit flags that can be combined. IgnoreAll covers the seven single bits, and
        /// IgnoreAllExceptCompQty clears only bit 0x01. Any new flag must also be added to both
        /// composites.
        /// </summary>
        IgnoreNone = 0x00,
        IgnoreComponentQuantities = 0x01,
        IgnoreNonComponentTotals = 0x02,
        IgnorePhaseTotals = 0x04,
        IgnoreSummaryItemTotals = 0x08,
        IgnoreMILCategoryTotals = 0x10,
        IgnoreCatTimeAndMaterial = 0x20,
        IgnoreDimVars = 0x40,
        IgnoreAll = 0x7F,
        IgnoreAllExceptCompQty = 0x7E,
    }
}
