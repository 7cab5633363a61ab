namespace Ixrerio.MP.ClaimManager.Model
{
    using Core.Sys;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.ClaimDoc;
    using Ixrerio.Data.ProjDoc;

    /// <summary>
    /// Model for the property report; it holds the claim's PropertyReport doc by reference and
    /// always uses the fixed property report template.
    /// </summary>
    public class PropertyReportModel : ClaimManagerModel
    {
        #region Public Properties

        /// <summary>
        /// Document that corresponds to view's model.
        /// </summary>
        public PropertyReportDoc PropReportDoc { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// ctor PropertyReportModel
        /// </summary>
        /// <param name="estData">estimate data associated with this project. This is used to output a rtf filed.</param>
        public PropertyReportModel([NotNull] EstData estData) : base(estData)
        {
            PropReportDoc = ((ProjectDoc)estData).ClaimInfo.PropertyReport;
        }

        #endregion

        /// <summary>
        /// The PropertyReport template is always applied to
        /// the output.
        /// </summary>
        public override string Template
        {
            get { return "PROPERTY_REPORT"; }
        }
    }
}
