namespace Ixrerio.MP.ClaimManager.Model
{
    using System.Collections.ObjectModel;
    using Core.Sys;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.ProjAccum;
    using Ixrerio.Data.ClaimDoc;
    using Ixrerio.Data.ProjDoc;

    /// <summary>
    /// Model for the replacement cost report dialog; the report doc itself is read live from the
    /// project on each access.
    /// </summary>
    public class ReplacementCostReportModel : ClaimManagerModel
    {
        #region Public Properties

        /// <summary>
        /// Returns true iff a warning should be shown in the supplemental claim view to inform
        /// the user that the number entered comes either from Tools -> Options (default) or from Claim Field
        /// </summary>
        public bool ShowErrors { get; private set; }

        /// <summary>
        /// The ReplacementCostReport template is always applied to
        /// the output, until there is functionality that allows us
        /// to display the result of another template query.  
        /// </summary>
        public override string Template
        {
            get { return "REPLACEMENT_COST"; }
        }

        /// <summary>
        /// Number of days within which the Supplemental shoudl be entered. Defaults to Tools -> Options -> Global Estimate Settings -> Supplemental Claim Days
        /// In v10, gets populated by Claim Field but still defaults to Tools -> Options
        /// </summary>
        public int SupplementalClaimDays { get; set; }

        /// <summary>
        /// In XWP Units are actually the amounts.
        /// Based on estimate class, we allow them to edit or require them to edit this field.
        /// </summary>
        public bool IsFiledUnitsSelectionEnabled { get; set; }

        /// <summary>
        /// The selection for Received By Date and Filed Units.
        /// </summary>
        [NotNull]
        public ObservableCollection<string> FiledUnits { get; private set; }

        /// <summary>
        /// True if the "Supplemental Claim" input field text box should be visible. Discussed in comment above.
        /// </summary>
        public bool IsSupplementalClaimInputVisible { get; set; }

        /// <summary>
        /// Gets the replacement cost from the estimate.
        /// </summary>
        [NotNull]
        public ReplacementCostRptDoc ReplacementCost
        {
            get { return ((ProjectDoc)this.EstData).ClaimInfo.ReplacementCostRpt; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// ctor ReplacementCostReportModel
        /// </summary>
        /// <param name="estData">estimate data associated with this project. This is used to output a rtf filed.</param>
        /// <param name="showErrors">Pass true to indicate if errors should be shown.</param>
        public ReplacementCostReportModel([NotNull] EstData estData, bool showErrors = false) : base(estData)
        {
            ShowErrors = showErrors;
            // Filed unit choices are loaded before FirstTime is set so the list is ready whenever
            // the view binds.
            InitializeFiledUnits();
            // FirstTime is true only when the replacement cost report has never been run for this
            // claim.
            FirstTime = !((ProjectDoc)EstData).ClaimInfo.HasReplacementCostRptRun();
        }
        #endregion

        /// <summary>
        /// Initializes the enum strings for Filed Units
        /// </summary>
        private void InitializeFiledUnits()
        {
            // A fresh collection is built from the enum strings on each call, replacing any
            // earlier one and its bindings.
            FiledUnits = new ObservableCollection<string>(FloodFormUtils.GetFiledUnitsEnumStrings());
        }
    }
}
