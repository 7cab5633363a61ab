namespace Ixrerio.MP.ClaimManager.Model
{
    using System;
    using System.Linq;
    using Core.Interface.ITables;
    using Core.Sys;
    using Ixrerio.Busi;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.ProjAccum;
    using Ixrerio.Data.ClaimDoc;
    using Ixrerio.Data.ProjDoc;

    /// <summary>
    /// Dialog model for the preliminary report; it edits the claim's PreliminaryRpt doc in place
    /// and reports changes by comparing against a copy of the estimate taken at construction.
    /// </summary>
    public class PreliminaryReportModel : ClaimManagerModel, IInspectionModel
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
        /// The PreliminaryRpt template is always applied to
        /// the output.
        /// </summary>
        public override string Template
        {
            get { return "PRELIMINARY_REPORT"; }
        }

        /// <summary>
        /// The Adm doc of the project.
        /// </summary>
        [NotNull]
        public AdmDoc AdminDoc { get; set; }

        /// <summary>
        /// The PreliminaryRpt doc is always available to rummage through.
        /// </summary>
        [NotNull]
        public PreliminaryRptDoc PrelimReportDoc { get; set; }

        /// <summary>
        /// The Documents application doc is always available to rummage through.
        /// </summary>
        [NotNull]
        public DocumentsDoc DocumentsDoc { get; set; }

        /// <summary>
        /// IsGaltavex
        /// if true, V10 Galtavex ClaimField might apply.
        /// </summary>
        public bool IsGaltavex { get; set; }

        /// <summary>
        /// Gets or sets the selected flooding condition.
        /// </summary>
        /// <value>The selected flooding condition.</value>
        public int SelectedFloodingCondition
        {
            get { return FloodFormUtils.GetIndexFromEnum(PrelimReportDoc.Origin.Flooding, FloodingEnum.Unknown); }
            set { PrelimReportDoc.Origin.Flooding = FloodFormUtils.GetEnumFromIndex(value, FloodingEnum.Unknown); }
        }

        /// <summary>
        /// Gets or sets the selected cause type.
        /// </summary>
        /// <value>The selected cause type.</value>
        public int SelectedCauseType
        {
            get
            {
                string causeString;
                var causeEnum = CauseEnum.Unknown;
                // The cause from the loss info overrides the stored cause only when its text
                // matches one of the cause enum strings, ignoring case, and converts to an enum;
                // otherwise the stored cause is left as is.
                if (LossInfoCauseHasPrelimRptMatch(out causeString) && FloodFormUtils.StringToCauseEnum(causeString, out causeEnum))
                {
                    // A read of this property writes the matched cause back into the doc, so
                    // merely binding it can change the claim and make Save report a modification.
                    this.PrelimReportDoc.Origin.Cause = causeEnum;
                }

                // The index is relative to the BLANK value, so an unset cause maps to the same
                // index as BLANK.
                return FloodFormUtils.GetIndexFromEnum(PrelimReportDoc.Origin.Cause, CauseEnum.Unknown);
            }

            set { PrelimReportDoc.Origin.Cause = FloodFormUtils.GetEnumFromIndex(value, CauseEnum.Unknown); }
        }

        /// <summary>
        /// Gets or sets the selected characteristic type.
        /// </summary>
        /// <value>The selected flood char.</value>
        public int SelectedFloodChar
        {
            get { return FloodFormUtils.GetIndexFromEnum(PrelimReportDoc.Origin.Characteristics, CharacteristicEnum.Unknown); }
            set { PrelimReportDoc.Origin.Characteristics = FloodFormUtils.GetEnumFromIndex(value, CharacteristicEnum.Unknown); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// ctor PreliminaryReportModel
        /// </summary>
        /// <param name="estData">estimate data associated with this project. This is used to output template.</param>
        /// <param name="showErrors">Pass true to indicate if errors should be shown.</param>
        public PreliminaryReportModel([NotNull] EstData estData, bool showErrors)
            : base(estData)
        {
            // FirstTime is true only when the preliminary report has never been run for this
            // claim.
            FirstTime = !((ProjectDoc)EstData).ClaimInfo.HasPreliminaryRptRun();
            IsGaltavex = CoreStateBase.IsGaltavexCompanyType(EstData.Xm8State);
            ShowErrors = showErrors;
            AdminDoc = ((ProjectDoc)EstData).Adm;
            // The report doc and its Enclosures are taken by reference, so edits through these
            // properties land directly in the project doc.
            PrelimReportDoc = ((ProjectDoc)EstData).ClaimInfo.PreliminaryRpt;
            DocumentsDoc = PrelimReportDoc.Enclosures;
            // The snapshot must be taken after the base constructor and before any edits; Save
            // compares the live estimate against it.
            this._origEstData = new EstimateDoc((EstimateDoc)estData);
        }

        #endregion

        #region Method

        /// <summary>
        /// IndicateCauseOfLoss
        /// We have only one sub claim to the entire claim for which we are
        /// generating/updating this report.  It simplifies things considerably.
        /// </summary>
        /// <returns>True if the cause of loss should be indicated for the current flooding condition.</returns>
        public bool IndicateCauseOfLoss()
        {
            return FloodFormUtils.IndicateCauseOfLoss(PrelimReportDoc.Origin.Flooding);
        }

        /// <summary>
        /// Retrieves cause of loss string based on the passed in lossinfo and the available causeEnum's.
        /// </summary>
        /// <returns>True if a match has been found.</returns>
        private bool LossInfoCauseHasPrelimRptMatch(out string lossInfoCauseString)
        {
            // The loss info's type-of-loss description and cause of loss are translated into the
            // text used for matching against the cause enum strings.
            lossInfoCauseString = ((Translator)EstData.Translator).TOLDescFromDisplay(((ProjectDoc)EstData).Adm.CoverageLossInfo.TOL.Desc, ((ProjectDoc)EstData).Adm.CoverageLossInfo.CauseOfLoss);
            var causeStrings = FloodFormUtils.GetCauseEnumStrings();
            // Copied into a local because an out parameter cannot be used inside the lambda below.
            string causeString = lossInfoCauseString;
            return causeStrings.Any(tempCauseStr => string.Equals(tempCauseStr, causeString, System.StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// GetWaterInfoDates
        /// Based on given Adm and PreliminaryReport data, proffers back the beginning and
        /// ending dates (respectively) of the flood report's subclaim.
        /// </summary>
        /// <param name="dateEntered">Date water entered.</param>
        /// <param name="dateReceeded">Date water receeded.</param>
        public void GetWaterInfoDates(out XWDateTime dateEntered, out XWDateTime dateReceeded)
        {
            FloodFormUtils.GetWaterInfoDates(((ProjectDoc)EstData).ClaimInfo, PrelimReportDoc.Origin, ((ProjectDoc)EstData).Adm, out dateEntered, out dateReceeded);
        }

        /// <summary>
        /// GetWaterInfoHours
        /// Based on FloodReport doc member variables (assumed to be updated),
        /// return the amount of time that elapsed between date/times in a
        /// short displayable string, e.g., "78.5 hours".
        /// </summary>
        /// <returns>number of hours.</returns>
        public string GetWaterInfoHours()
        {
            XWDateTime dateEntered, dateReceeded;
            GetWaterInfoDates(out dateEntered, out dateReceeded);
            return FloodFormUtils.GetWaterInfoHours(dateEntered, dateReceeded);
        }

        /// <summary>
        ///  SetWaterInfoDates.
        /// </summary>
        /// <param name="dateEntered">Date water entered.</param>
        /// <param name="dateReceeded">Date water receeded.</param>
        public void SetWaterInfoDates(XWDateTime dateEntered, XWDateTime dateReceeded)
        {
            // Dates are written to the report's Origin only; GetWaterInfoDates may still derive
            // them from claim info and Adm.
            FloodFormUtils.SetWaterInfoDates(PrelimReportDoc.Origin, dateEntered, dateReceeded);
        }

        /// <summary>
        /// Saves our doc as well as the ExtraFields, EstimateData, and Admin doc.
        /// These other docs are accessed from ProjInfoDoc to which we hold a dependency.
        /// </summary>
        /// <returns>True if anything was modified.</returns>
        public bool Save()
        {
            // Nothing is written here; the docs were already edited in place, and this only tells
            // whether the claim differs from the construction-time snapshot.
            return WasClaimModified(_origEstData);
        }
        #endregion
    }
}
