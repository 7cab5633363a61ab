using System;
using System.Collections.ObjectModel;
using System.Windows;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ClaimManager.Model
{
    /// <summary>
    /// Contains GeneralLossReport data used to populate the general loss report user interface
    /// </summary>
    public class GeneralLossReportModel : ClaimManagerModel
    {
        /// <summary>
        /// Captured before the constructor's first-run defaults are applied, so it reflects the
        /// state stored in the claim.
        /// </summary>
        private readonly bool _firstTime;

        #region Public Properties

        /// <summary>
        /// Gets the estimate's Xm8State object
        /// </summary>
        public IXm8State Xm8State { get { return EstData.Xm8State; } }

        /// <summary>
        /// Gets or sets the document containing all report administration data
        /// </summary>
        public GLAdminDoc Report { get; set; }

        /// <summary>
        /// Gets or sets the document containing all report coverage limits data
        /// </summary>
        public GLCoverageDoc Coverage { get; set; }

        /// <summary>
        /// Gets or sets the document containing all enclosures data
        /// </summary>
        public GREnclosuresDoc GrEnclosuresDoc { get; set; }

        /// <summary>
        /// Gets or sets the document containing all administration data
        /// </summary>
        public AdmDoc AdmDoc { get; set; }

        /// <summary>
        /// Gets or sets the document containing all coverage data
        /// </summary>
        public CovLossInfoDoc CoverageLossInfoDoc { get; set; }

        /// <summary>
        /// Gets or sets the document containing all GeneralLossReport data
        /// </summary>
        public GeneralLossRptDoc GeneralLossRptDoc { get; set; }

        /// <summary>
        /// Default values built from the estimate in the constructor.
        /// </summary>
        public GeneralLossDefaultValues GeneralLossCalculations { get; set; }

        /// <summary>
        /// Statement section of the general loss report, bound in the constructor.
        /// </summary>
        public GLStatementDoc StatementDoc { get; set; }

        /// <summary>
        /// Gets or sets the document containing all recommendations data
        /// </summary>
        public GLRecommendDoc RecommendDoc { get; set; }


        /// <summary>
        /// Gets or sets the GeneralLoss Report Number
        /// </summary>
        public int ReportNumber
        {
            // Report, and the other document properties below, are null until the constructor
            // assigns them, so these accessors need a constructed model.
            get { return Report.ReportNumber; }
            set { Report.ReportNumber = value; }
        }

        /// <summary>
        /// Gets or sets the GeneralLoss ATTN text
        /// </summary>
        public string AttnText
        {
            get { return Report.Attention; }
            set { Report.Attention = value; }
        }

        /// <summary>
        /// Gets or sets the status of Final radio buttons
        /// </summary>
        public bool FinalChecked
        {
            // FinalChecked and StatusChecked are two views of one IsFinal value, so the pair of
            // radio buttons stays mutually exclusive.
            get { return Report.IsFinal; }
            set { Report.IsFinal = value; }
        }

        /// <summary>
        /// Gets or sets the status of Status radio buttons
        /// </summary>
        public bool StatusChecked
        {
            // Always the inverse of FinalChecked.
            get { return !Report.IsFinal; }
            set { Report.IsFinal = !value; }
        }

        /// <summary>
        /// Get or sets if the Supplement check box is checked
        /// </summary>
        public bool IsSupplementChecked
        {
            get { return Report.IsSupplement; }
            set { Report.IsSupplement = value; }
        }

        /// <summary>
        /// Get or sets if the Reinspection check box is checked
        /// </summary>
        public bool IsReinspectionChecked
        {
            get { return Report.IsReinspection; }
            set { Report.IsReinspection = value; }
        }

        /// <summary>
        /// Gets the loss Catastrophe text
        /// </summary>
        public string CatastropheText{ get { return CoverageLossInfoDoc.Catastrophe; } }

        /// <summary>
        /// Gets the insured Policy text
        /// </summary>
        public string PolicyText{ get { return CoverageLossInfoDoc.Policy; } }

        /// <summary>
        /// Gets the Claim Number text
        /// </summary>
        public string ClaimNoText{ get { return CoverageLossInfoDoc.Claim; } }

        /// <summary>
        /// Gets the TypeOfLoss text
        /// </summary>
        public string TypeOfLossText { get { return CoverageLossInfoDoc.TOLDesc; } }

        /// <summary>
        /// Gets the Date Of Loss text
        /// </summary>
        public string DateOfLossText { get { return GetDateLabel(AdmDoc.DateOfLoss); } }

        /// <summary>
        /// Gets the File Number text
        /// </summary>
        public string FileNumberText { get { return AdmDoc.FileNumber; } }

        /// <summary>
        /// Gets or sets the FieldCoInsurance Yes (true) / No (false) answer
        /// </summary>
        public bool CoInsuranceYes
        {
            // CoInsuranceYes and CoInsuranceNo are two views of one stored flag, so the pair of
            // buttons stays mutually exclusive.
            get { return Coverage.CoinsuranceApplies; }
            set { Coverage.CoinsuranceApplies = value; }
        }

        /// <summary>
        /// Gets or sets the FieldCoInsurance Yes (true) / No (false) answer
        /// </summary>
        public bool CoInsuranceNo
        {
            // Always the inverse of CoInsuranceYes.
            get { return !Coverage.CoinsuranceApplies; }
            set { Coverage.CoinsuranceApplies = !value; }
        }

        /// <summary>
        /// Gets or sets the IsEstimate check box on Enclosures panel
        /// </summary>
        public bool IsEstimateChecked
        {
            // The enclosure check boxes below write straight into NewEnclosures, which
            // GrEnclosuresDoc refers to.
            get { return GrEnclosuresDoc.Estimate; }
            set { GrEnclosuresDoc.Estimate = value; }
        }

        /// <summary>
        /// Gets or sets the StatementOfLossChecked check box
        /// </summary>
        public bool StatementOfLossChecked
        {
            get { return GrEnclosuresDoc.StatementOfLoss; }
            set { GrEnclosuresDoc.StatementOfLoss = value; }
        }

        /// <summary>
        /// Gets or sets the ReplacementCostReportChecked check box
        /// </summary>
        public bool ReplacementCostReportChecked
        {
            get { return GrEnclosuresDoc.ReplacementCostReport; }
            set { GrEnclosuresDoc.ReplacementCostReport = value; }
        }

        /// <summary>
        /// Gets or sets the BillForServicesChecked check box
        /// </summary>
        public bool BillForServicesChecked
        {
            get { return GrEnclosuresDoc.BillForServices; }
            set { GrEnclosuresDoc.BillForServices = value; }
        }

        /// <summary>
        /// Gets or sets the IsPhotosChecked check box
        /// </summary>
        public bool IsPhotosChecked
        {
            get { return GrEnclosuresDoc.Photos; }
            set { GrEnclosuresDoc.Photos = value; }
        }

        /// <summary>
        /// Gets or sets the PhotoNumValue
        /// </summary>
        public int PhotoNumValue
        {
            // The photo count starts as the estimate's image count on the first run and can be
            // edited afterwards.
            get { return GrEnclosuresDoc.NumPhotos; }
            set { GrEnclosuresDoc.NumPhotos = value; }
        }

        /// <summary>
        /// Gets or sets the IsDiagramsChecked check box
        /// </summary>
        public bool IsDiagramsChecked
        {
            get { return GrEnclosuresDoc.Diagrams; }
            set { GrEnclosuresDoc.Diagrams = value; }
        }

        /// <summary>
        /// Gets or sets the IsFloorplanChecked check box
        /// </summary>
        public bool IsFloorplanChecked
        {
            get { return GrEnclosuresDoc.FloorPlan; }
            set { GrEnclosuresDoc.FloorPlan = value; }
        }

        /// <summary>
        /// Gets or sets the IsContractorsEstimateChecked check box
        /// </summary>
        public bool IsContractorsEstimateChecked
        {
            get { return GrEnclosuresDoc.ContractorsEstimate; }
            set { GrEnclosuresDoc.ContractorsEstimate = value; }
        }

        /// <summary>
        /// Gets or sets the IsContractorsInvoiceChecked check box
        /// </summary>
        public bool IsContractorsInvoiceChecked
        {
            get { return GrEnclosuresDoc.ContractorsInvoice; }
            set { GrEnclosuresDoc.ContractorsInvoice = value; }
        }

        /// <summary>
        /// Gets or sets the IsReceiptsChecked check box
        /// </summary>
        public bool IsReceiptsChecked
        {
            get { return GrEnclosuresDoc.Receipts; }
            set { GrEnclosuresDoc.Receipts = value; }
        }

        /// <summary>
        /// Gets or sets the IsCustom1Checked check box
        /// </summary>
        public bool IsCustom1Checked
        {
            // The custom enclosure slots 1 to 5 are prefilled from the old enclosures list in the
            // constructor.
            get { return GrEnclosuresDoc.Enclosure1; }
            set { GrEnclosuresDoc.Enclosure1 = value; }
        }

        /// <summary>
        /// Gets or sets the IsCustom2Checked check box
        /// </summary>
        public bool IsCustom2Checked
        {
            get { return GrEnclosuresDoc.Enclosure2; }
            set { GrEnclosuresDoc.Enclosure2 = value; }
        }

        /// <summary>
        /// Gets or sets the IsCustom3Checked check box
        /// </summary>
        public bool IsCustom3Checked
        {
            get { return GrEnclosuresDoc.Enclosure3; }
            set { GrEnclosuresDoc.Enclosure3 = value; }
        }

        /// <summary>
        /// Gets or sets the IsCustom4Checked check box
        /// </summary>
        public bool IsCustom4Checked
        {
            get { return GrEnclosuresDoc.Enclosure4; }
            set { GrEnclosuresDoc.Enclosure4 = value; }
        }

        /// <summary>
        /// Gets or sets the IsCustom5Checked check box
        /// </summary>
        public bool IsCustom5Checked
        {
            get { return GrEnclosuresDoc.Enclosure5; }
            set { GrEnclosuresDoc.Enclosure5 = value; }
        }

        /// <summary>
        /// Gets or sets the Custom1Desc text
        /// </summary>
        public string Custom1Desc
        {
            get { return GrEnclosuresDoc.EnclosureDesc1; }
            set { GrEnclosuresDoc.EnclosureDesc1 = value; }
        }

        /// <summary>
        /// Gets or sets the Custom2Desc text
        /// </summary>
        public string Custom2Desc
        {
            get { return GrEnclosuresDoc.EnclosureDesc2; }
            set { GrEnclosuresDoc.EnclosureDesc2 = value; }
        }

        /// <summary>
        /// Gets or sets the Custom3Desc text
        /// </summary>
        public string Custom3Desc
        {
            get { return GrEnclosuresDoc.EnclosureDesc3; }
            set { GrEnclosuresDoc.EnclosureDesc3 = value; }
        }

        /// <summary>
        /// Gets or sets the Custom4Desc text
        /// </summary>
        public string Custom4Desc
        {
            get { return GrEnclosuresDoc.EnclosureDesc4; }
            set { GrEnclosuresDoc.EnclosureDesc4 = value; }
        }

        /// <summary>
        /// Gets or sets the Custom5Desc text
        /// </summary>
        public string Custom5Desc
        {
            get { return GrEnclosuresDoc.EnclosureDesc5; }
            set { GrEnclosuresDoc.EnclosureDesc5 = value; }
        }

        /// <summary>
        /// Gets the date received
        /// </summary>
        public string DateReceivedText { get { return GetDateLabel(AdmDoc.DateReceived); } }

        /// <summary>
        /// Gets the date contacted
        /// </summary>
        public string DateContactedText { get { return GetDateLabel(AdmDoc.DateContacted); } }

        /// <summary>
        /// Gets the date inspected
        /// </summary>
        public string DateInspectedText { get { return GetDateLabel(AdmDoc.DateInspected); } }

        /// <summary>
        /// Built once in the constructor from the report notes; changes to this list are not copied
        /// back to Notes by this model.
        /// </summary>
        public ObservableCollection<Presenter.Remark> RemarksList { get; set; }

        /// <summary>
        /// Current remark selection in the view; this model itself never reads or sets it.
        /// </summary>
        public Presenter.Remark SelectedRemark { get; set; }

        /// <summary>
        /// The GeneralLoss recommendation
        /// </summary>
        public string Recommendation
        {
            // RecommendDoc is assigned in the constructor, so this needs a constructed model.
            get { return RecommendDoc.Recommend; }
            set { RecommendDoc.Recommend = value; }
        }
        #endregion

        #region Ctors
        /// <summary>
        /// Creates a new GeneralLossReportModel from a file name or an estimate object.
        /// </summary>
        /// <param name="estData">GeneralLossReport estimate</param>
        public GeneralLossReportModel( [NotNull] EstData estData ) : base( estData )
        {
            // The cast assumes EstData is a ProjectDoc.
            var claimInfo = ( (ProjectDoc)EstData ).ClaimInfo;
            // Must be read before any of the defaults below are applied.
            _firstTime = !claimInfo.HasGeneralLossRptRun();

            GeneralLossRptDoc = claimInfo.GeneralLossRpt;

            // First-run defaults: mark the report updated, enclose a statement of loss, and count
            // one photo per estimate image.
            if( _firstTime )
            {
                GeneralLossRptDoc.ReportUpdated = true;
                GeneralLossRptDoc.NewEnclosures.StatementOfLoss = true;
                // For example, an estimate with 12 images starts with a photo count of 12.
                GeneralLossRptDoc.NewEnclosures.NumPhotos = ( (ProjectDoc)estData ).Images.Count;
            }

            // Copies up to five old enclosure names into the five custom slots, in list order, while
            // the first slot is still unused; any entries beyond the fifth are ignored.
            if( GeneralLossRptDoc.OldEnclosures.Count > 0 && !GeneralLossRptDoc.NewEnclosures.Enclosure1 && string.IsNullOrEmpty( GeneralLossRptDoc.NewEnclosures.EnclosureDesc1 ) )
            {
                int i = 0;
                GREnclosuresDoc newEncl = GeneralLossRptDoc.NewEnclosures;
                foreach( EnclosureDoc oldEncl in GeneralLossRptDoc.OldEnclosures )
                {
                    // Once filled, the first slot stops later runs from prefilling, so edits are kept.
                    if( i == 0 )
                    {
                        newEncl.Enclosure1 = true;
                        newEncl.EnclosureDesc1 = oldEncl.Name;
                    }
                    else if( i == 1 )
                    {
                        newEncl.Enclosure2 = true;
                        newEncl.EnclosureDesc2 = oldEncl.Name;
                    }
                    else if( i == 2 )
                    {
                        newEncl.Enclosure3 = true;
                        newEncl.EnclosureDesc3 = oldEncl.Name;
                    }
                    else if( i == 3 )
                    {
                        newEncl.Enclosure4 = true;
                        newEncl.EnclosureDesc4 = oldEncl.Name;
                    }
                    else if( i == 4 )
                    {
                        newEncl.Enclosure5 = true;
                        newEncl.EnclosureDesc5 = oldEncl.Name;
                    }
                    else
                    {
                        // Stops after the fifth entry because there are only five custom slots.
                        break;
                    }

                    i++;
                }
            }

            Report = GeneralLossRptDoc.Admin;
            // On a first run the report defaults to Final; after that the stored choice is kept.
            FinalChecked = _firstTime || Report.IsFinal;

            Coverage = GeneralLossRptDoc.Coverage;
            // This is the same NewEnclosures object that was prefilled above.
            GrEnclosuresDoc = GeneralLossRptDoc.NewEnclosures;
            AdmDoc = ((ProjectDoc)EstData).Adm;
            CoverageLossInfoDoc = AdmDoc.CoverageLossInfo;
            StatementDoc = GeneralLossRptDoc.Statement;
            RecommendDoc = GeneralLossRptDoc.Recommend;

            // Copies heading and text from each note into a view-side Remark.
            RemarksList = new ObservableCollection<Presenter.Remark> ( );
            foreach( GLNoteDoc gln in GeneralLossRptDoc.Notes )
            {
                RemarksList.Add( new Presenter.Remark {Description = gln.Text, Heading = gln.Heading} );
            }

            // Built last, after all first-run defaults and enclosure prefills have been applied to
            // the report.
            GeneralLossCalculations = new GeneralLossDefaultValues( estData );
        }
        #endregion

        #region Overridden Properties

        /// <summary>
        /// The name of the template
        /// </summary>
        public override string Template
        {
            // Template key for the general loss report.
            get { return "GENERAL_LOSS"; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// An unset date, meaning DateTime.MinValue, shows as an empty string instead of 1/1/0001.
        /// </summary>
        private string GetDateLabel( XWDateTime dt )
        {
            return ( dt.DateTime == DateTime.MinValue ) ? string.Empty : dt.ToShortDateString();
        }

        #endregion

    }
}
