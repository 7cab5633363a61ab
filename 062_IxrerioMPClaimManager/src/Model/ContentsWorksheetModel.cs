using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.ClaimManager.Model
{
    /// <summary>
    /// Contains ContentsWorksheet data used to populate the contents worksheet report user interface
    /// </summary>
    public class ContentsWorksheetModel : ClaimManagerModel
    {
        /// <summary>
        /// Gets the document containing all contents worksheet data
        /// </summary>
        [NotNull]
        public ContentsWksDoc ContentsWorksheetDoc => ((ProjectDoc)EstData).ClaimInfo.ContentsWks;

        /// <summary>
        /// The name of the template
        /// </summary>
        public override string Template
        {
            // Template key for the contents worksheet report.
            get { return "CONTENTS_WORKSHEET"; }
        }

        /// <summary>
        /// Creates a new ContentsWorksheetModel from a file name or an estimate object.
        /// </summary>
        /// <param name="estData">ContentsWorksheet estimate</param>
        public ContentsWorksheetModel( [NotNull] EstData estData )
            : base( estData )
        {
            // FirstTime marks a claim whose contents worksheet has never been run; the ProjectDoc
            // cast throws for any other EstData type.
            FirstTime = ! ((ProjectDoc)EstData).ClaimInfo.HasContentsWksRun();
        }
    }
}
