namespace Ixrerio.MP.ClaimManager.Model
{
    using Core.Sys;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.ClaimDoc;
    using Ixrerio.Data.ProjDoc;

    /// <summary>
    /// Model for the reinspection; it exposes the claim's ReinspectionPlus doc by reference and
    /// always uses the fixed reinspection template.
    /// </summary>
    public class ReinspectionPlusModel : ClaimManagerModel
    {
        #region Public Properties

        /// <summary>
        /// The document for this model
        /// </summary>
        [NotNull]
        public ReinspectionPlusDoc ReinspectionPlus { get; private set; }

        /// <summary>
        /// The ReinspectionPlus template to use for this view.
        /// </summary>
        public override string Template
        {
            get { return "REINSPECT_PLUS_EVVEZO"; }
        }
        #endregion

        #region ctor

        /// <summary>
        /// ctor ReinspectionPlusModel
        /// </summary>
        /// <param name="estData">estimate data associated with this project. This is used to output a rtf filed.</param>
        public ReinspectionPlusModel([NotNull] EstData estData) : base(estData)
        {
            ReinspectionPlus = ((ProjectDoc)estData).ClaimInfo.ReinspectionPlus;
        }
        #endregion
    }
}
