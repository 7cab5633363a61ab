#region

using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;

#endregion

namespace Ixrerio.MP.ClaimManager.Model
{
    /// <summary>
    /// Building worksheet model; it keeps a reference to the claim's building worksheet document,
    /// so edits land directly in the estimate.
    /// </summary>
    public class BuildingWorksheetModel : ClaimManagerModel
    {
        public BuildingWorksheetModel( [NotNull] EstData estData )
            : base( estData )
        {
            // The cast to ProjectDoc assumes every EstData passed here is a ProjectDoc; any other
            // type throws InvalidCastException.
            WorksheetDoc = ((ProjectDoc)EstData).ClaimInfo.BuildingWks;
            // FirstTime is true only when the building worksheet has never been run for this
            // claim.
            FirstTime = ! ((ProjectDoc)EstData).ClaimInfo.HasBuildingWksRun();
        }

        /// <summary>
        /// Gets or sets the document containing all building worksheet data
        /// </summary>
        [NotNull]
        public BuildingWksDoc WorksheetDoc { get; set; }

        /// <summary>
        /// The name of the template
        /// </summary>
        public override string Template
        {
            // Template key that names this report; keep it in step with whatever looks templates
            // up by this string.
            get { return "BUILDING_WORKSHEET"; }
        }
    }
}
