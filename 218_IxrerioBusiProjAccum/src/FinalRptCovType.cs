using Ixrerio.Data;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// Coverage level for final reports.
    /// Separate building and contents coverage.
    /// Separate MAIN and SUB levels WITHIN building and contents.
    /// </summary>
    public enum FinalRptCovType
    {
        /// <summary>
        /// Main and Unit are kept separate within both building and contents coverage. The values
        /// follow declaration order.
        /// </summary>
        BuildingMain,
        BuildingUnit,
        ContentsMain,
        ContentsUnit,
    }
}
