using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// One grouping level. Levels link to their parent through PredID, and walking PredID up to -1
    /// reaches the top level.
    /// </summary>
    public interface IPhaseLevDoc
    {
        /// <summary>
        /// ID of the grouping level (currently up to 3 levels of grouping)
        /// </summary>
        int ID { get; set; }

        /// <summary>
        /// The "parent" ID of the PhaseLev. Will be -1 for the top most parent.
        /// </summary>
        int PredID { get; set; }
    }
}
