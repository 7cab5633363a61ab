using Core.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Core.Sys;

namespace Ixrerio.MP.ClaimManager.Model
{
    /// <summary>
    /// Contains FinalReport data used to populate the final report user interface
    /// </summary>
    public class FinalReportModel : ClaimManagerModel, IInspectionModel
    {
        /// <summary>
        /// Snapshot of the estimate used for change detection; it is taken at the end of the
        /// constructor.
        /// </summary>
        private readonly EstimateDoc _origEstData;

        /// <summary>
        /// Gets the document containing all final report data
        /// </summary>
        [NotNull]
        public FinalRptDoc FinalReport { get; private set; }

        /// <summary>
        /// Fixed at construction from the estimate's company type; it does not follow later
        /// changes.
        /// </summary>
        public bool IsGaltavex { get; private set; }

        /// <summary>
        /// Set once from the constructor; tells the view whether validation errors should be
        /// displayed.
        /// </summary>
        public bool ShowErrors { get; private set; }

        #region Constructors

        /// <summary>
        /// Creates a new FinalReportModel from an estimate file name or an estimate object.
        /// </summary>
        /// <param name="estData">FinalReport estimate</param>
        /// <param name="showErrors">Identifies if the models view will be open in a context where errors should be shown</param>
        public FinalReportModel( [NotNull] EstData estData, bool showErrors )
            : base( estData )
        {
            // Records the caller's choice before the report data is loaded.
            ShowErrors = showErrors;

            // FinalReport keeps the document reference itself, so edits land directly in the
            // claim.
            FinalReport = ((ProjectDoc)estData).ClaimInfo.FinalRpt;
            // FirstTime is true when the final report has never been run for this claim.
            FirstTime = !((ProjectDoc)estData).ClaimInfo.HasFinalRptRun();

            // Xm8State must implement ICoreState for this cast to succeed.
            IsGaltavex = CoreStateBase.IsGaltavexCompanyType( (ICoreState)EstData.Xm8State );
            // Taken after the reads above; it must be taken before any edits are made so that Save
            // can detect them.
            _origEstData = new EstimateDoc((EstimateDoc)estData);
        }

        #endregion

        #region Overridden Properties

        /// <summary>
        /// The name of the template
        /// </summary>
        public override string Template
        {
            // Template key for the final report.
            get { return "FINAL_REPORT"; }
        }
        #endregion

        /// <summary>
        /// Returns whether the claim changed since construction; it does not persist anything
        /// itself.
        /// </summary>
        public bool Save()
        {
            return WasClaimModified(_origEstData);
        }
    }
}
