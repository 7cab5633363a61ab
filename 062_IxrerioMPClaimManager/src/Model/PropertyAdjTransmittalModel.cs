namespace Ixrerio.MP.ClaimManager.Model
{
    using Core.Sys;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.ClaimDoc;
    using Ixrerio.Data.ProjDoc;

    /// <summary>
    /// Model for the property adjuster transmittal; always renders with the fixed transmittal
    /// template.
    /// </summary>
    public class PropertyAdjTransmittalModel : ClaimManagerModel
    {
        #region Public Properties
        /// <summary>
        /// The document for this model
        /// </summary>
        [NotNull]
        public PropertyAdjTransDoc PropertyAdjTrans { get; private set; }

        /// <summary>
        /// The PropertyAdjTransmittal template to use for this view.
        /// </summary>
        public override string Template
        {
            get { return "PROPERTY_TRANS_EVVEZO"; }
        }
        #endregion

        #region ctor

        /// <summary>
        /// ctor PropertyAdjTransmittalModel
        /// </summary>
        /// <param name="estData">estimate data associated with this project. This is used to output a rtf filed.</param>
        public PropertyAdjTransmittalModel([NotNull] EstData estData) : base(estData)
        {
            PropertyAdjTrans = ((ProjectDoc)estData).ClaimInfo.PropertyAdjTrans;
            // FirstTime is true only when the transmittal has never been run for this claim.
            FirstTime = !((ProjectDoc)estData).ClaimInfo.HasPropertyAdjTransRun();
        }
        #endregion
    }
}
