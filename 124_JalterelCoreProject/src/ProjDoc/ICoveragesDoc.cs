/*
 * The project's list of coverages, with settings that apply to the whole list: whether limits
 * apply, the loss-of-use limit, total and reserve, the last used coverage and sub numbers, and
 * whether flood counts as a supplement.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
	// DAT.Block<Coverage>
	// <Coverages ApplyDifferenceActualCash=".. ApplyLimits..." LossOfUseReserve="0" LossOfUseTotal="..." LossOfUseLimit="..." LastUsedCov="0" LastUsedSub="0">...</Coverages>
	public interface ICoveragesDoc : ICollectionDoc<ICoverageDoc>
    {
        bool ApplyLimits { get; set; } // XML Attribute "ApplyDifferenceActualCash"
        double LossOfUseCovLimit { get; set; }
        double LossOfUseTotal { get; set; }
        double LossOfUseReserve { get; set; }
        
        /// <summary>
        /// These hold the most recently used numbers, not a count of current entries.
        /// </summary>
        int LastUsedCov { get; set; }
        int LastUsedSub { get; set; }

		bool FloodIsSupplement { get; set; }
	}
}
