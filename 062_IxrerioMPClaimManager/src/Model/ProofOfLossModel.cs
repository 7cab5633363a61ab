namespace Ixrerio.MP.ClaimManager.Model
{
    using Core.Sys;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.ClaimDoc;
    using Ixrerio.Data.ProjDoc;

    /// <summary>
    /// Dialog model for the proof of loss; the template is chosen at run time through
    /// CurrentTemplate rather than fixed.
    /// </summary>
    public class ProofOfLossModel : ClaimManagerModel, IInspectionModel
    {
        /// <summary>
        /// Copy of the estimate taken when the model was created.
        /// </summary>
        private readonly EstimateDoc _origEstData;

        #region Public Properties

        /// <summary>
        /// Returns true iff user has indicated that 
        /// any errors should be shown.
        /// </summary>
        public bool ShowErrors { get; private set; }

        /// <summary>
        /// The currently selected proof of loss template is applied to
        /// the output.
        /// </summary>
        public override string Template 
        {
            // Empty until a template is selected, since the constructor sets CurrentTemplate to an
            // empty string.
            get { return this.CurrentTemplate; }
        }

        /// <summary>
        /// Gets the combined proof of loss for ACV.
        /// </summary>
        [NotNull]
        public CombinedACV_POL CombinedACVProofOfLoss
        {
            // Read through the live project doc on each access, so these always reflect the
            // current claim rather than the snapshot.
            get { return ((ProjectDoc)this.EstData).ClaimInfo.ProofOfLoss.ACVProofOfLoss; }
        }

        /// <summary>
        /// Gets the combined proof of loss for RCV.
        /// </summary>
        [NotNull]
        public CombinedRCV_POL CombinedRCVProofOfLoss
        {
            get { return ((ProjectDoc)this.EstData).ClaimInfo.ProofOfLoss.RCVProofOfLoss; }
        }

        /// <summary>
        /// Gets the combined proof of loss.
        /// </summary>
        [NotNull]
        public CombinedProofOfLoss CombinedProofOfLoss
        {
            get { return ((ProjectDoc)this.EstData).ClaimInfo.ProofOfLoss; }
        }

        #endregion

        /// <summary>
        /// Stores the current pol template.
        /// </summary>
        [NotNull]
        public string CurrentTemplate { get; set; }
        #region Constructor

        /// <summary>
        /// ctor ProofOfLossModel
        /// </summary>
        /// <param name="estData">estimate data associated with this project. This is used to output a rtf filed.</param>
        /// <param name="showErrors">Pass true to indicate if errors should be shown.</param>
        public ProofOfLossModel([NotNull] EstData estData, bool showErrors)
            : base(estData)
        {
            ShowErrors = showErrors;
            CurrentTemplate = string.Empty;
            // The snapshot is what Save compares against; taking it later would hide edits made
            // before that point.
            this._origEstData = new EstimateDoc((EstimateDoc)estData);
        }

        #endregion

        #region Method
        /// <summary>
        /// Saves our doc as well as the ExtraFields, EstimateData, and Admin doc.
        /// These other docs are accessed from ProjectDoc to which we hold a dependency.
        /// </summary>
        /// <returns>True if anything was modified.</returns>
        public bool Save()
        {
            // Returns whether the claim changed since construction; it does not persist anything
            // itself.
            return WasClaimModified(this._origEstData);
        }

        #endregion
    }
}
