using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Estimate parameters. Several Default fields only seed the matching project combo the first
    /// time that combo is created, so changing them later does not update existing choices.
    /// PriceListCopy, PriceListCulture and the checkpoint equivalents have getters only and must be
    /// set through SetPriceListCulture or SetCheckPointPriceListCulture, which keep the culture and
    /// its copy together.
    /// </summary>
    public interface IPrmDoc
    {
        /// <summary>
        /// The following below are new additions that were put on the prm table
        /// </summary>
        ICompanyHeaderDoc CompanyHeader { get; }

        /// <summary>
        /// This is the old source document for the Personal Contents Appraisal that was only available before version 12.1.
        /// Changing the this field no longer does anything, it was given the username who created the 12.0 or greater pca.
        /// </summary>
        IPCADoc OldPCA { get; }

        /// <summary>
        /// The policy type, held as free text.
        /// </summary>
        string PolicyType { get; set; }

        /// <summary>
        /// Payment Tracker Sales Tax collection
        /// </summary>
        ISalesTaxesDoc SalesTaxes { get; }
        
        /// <summary>
        /// Payment Tracker Category Addon collection
        /// </summary>
        ICategoryAddonsDoc CategoryAddons { get; }
        
        /// <summary>
        /// Collection of EBRCB values for the payment tracker.
        /// </summary>
        IEBRCBValuesDoc EBRCBValues { get; }
        
        /// <summary>
        /// Payment Tracker Permits Fees collection
        /// </summary>
        IPermitsFeesDoc PermitsAndFees { get; }

        /// <summary>
        /// Payment Tracker ComponentsMax collection
        /// </summary>
        IComponentsMaxDoc ComponentsMax { get; }
        
        /// <summary>
        /// Payment Tracker Cash Settlement Rates collection
        /// </summary>
        ICashSettlementRatesDoc CashSettlementRates { get; }
        
        /// <summary>
        /// If this field is initialized to anything other than it's default value, and someone creates
        /// a Projec- Repaired By combo for a subcontractor dor the first time, that value will be initialized
        /// to this extra field.
        /// </summary>
        RepairedBy DefaultRepairedBy { get; set; }
        
        /// <summary>
        /// Default recoverable flag, seeded in the same way as the other Default fields.
        /// </summary>
        bool DefaultRecoverable { get; set; }

        /// <summary>
        /// If this field is initialized to anything other than it's default value, anyone creating
        /// a Projec- Depreciate By combo for the first time, that value will be initialized
        /// to this extra field.
        /// </summary>
        DeprecType DefaultDepreciateByValue { get; set; }
        
        /// <summary>
        /// If this field is initialized to anything other than it's default value, anyone creating
        /// a Projec- MAX Depreciation combo for the first time, that value will be initialized
        /// to this extra field.
        /// </summary>
        double MaxDepPercent { get; set; }
        
        /// <summary>
        /// If this field is initialized to anything other than it's default value, anyone creating
        /// a Projec- Ignore Items Depr Under combo for the first time, that value will be initialized
        /// to this extra field.
        /// </summary>
        double IgnoreItemDeprUnder { get; set; }

        /// <summary>
        /// If this field is initialized to anything other than it's default value, anyone creating
        /// a Projec- Labor Efficiency combo for the first time, that value will be initialized
        /// to this extra field.
        /// </summary>
        LaborEfficienciesType LaborEfficienciesTypeValue { get; set; }
        
        /// <summary>
        /// If this field is initialized to anything other than it's default value, anyone creating
        /// a Projec- combo for the first time, that value will be initialized
        /// to this extra field.
        /// </summary>
        LCMChoice LaborCostModel { get; set; }

        /// <summary>
        /// If this field is initialized to anything other than it's default value, anyone creating
        /// a Projec- combo for the first time, that value will be initialized
        /// to this extra field.
        /// </summary>
        bool ApplyLaborMinimums { get; set; }
        
        /// <summary>
        /// Whether subrogation is needed, using a SubrogationNeeded value.
        /// </summary>
        SubrogationNeeded SubrogationNeededValue { get; set; }

        /// <summary>
        /// Selected pricelist
        /// </summary>
        string PriceList { get; set; }
        
        /// <summary>
        /// Copy of pricelist
        /// </summary>
        string PriceListCopy { get; }
        
        /// <summary>
        /// Selected pricelist culture info in string format
        /// </summary>
        string PriceListCulture { get; }

        /// <summary>
        /// Used to wrap the project info for PL culture with the pricelist copy
        /// Upon changing the PL culture, some checks need to occur. If can't match copies, then the PL copy should not be set and
        /// it will be checked on demand.
        /// </summary>
        /// <param name="value">culture value to match to change to</param>
        /// <param name="setPLCopy">whether to set a new copy or not</param>
        /// <param name="plCopy">the actual copy to set for the PL copy</param>
        void SetPriceListCulture(string value, bool setPLCopy, string plCopy = null);

        /// <summary>
        /// The labor cost model that comes from the pricelist, kept separate from the
        /// LaborCostModel choice.
        /// </summary>
        LCMType PlLaborCostModel { get; set; }
        
        /// <summary>
        /// Jurisdiction for this estimate. It is read together with NoJurisdiction.
        /// </summary>
        string Jurisdiction { get; set; }
        
        /// <summary>
        /// Set when no jurisdiction applies; Jurisdiction should be ignored while this is true.
        /// </summary>
        bool NoJurisdiction { get; set; }

        /// <summary>
        /// Whether the taxable defaults pricelist is the one in use.
        /// </summary>
        bool UsingTaxableDefaultsPricelist { get; set; }

        /// <summary>
        /// Stamp that identifies the pricelist in use.
        /// </summary>
        string PLStamp { get; set; }

        /// <summary>
        /// Filter found when the zip code was matched to a jurisdiction. The three ZipCodeMatched
        /// fields record one match and should change together.
        /// </summary>
        string ZipCodeMatchedJurisFilter { get; set; }
        
        /// <summary>
        /// Pricelist found by the same zip code match.
        /// </summary>
        string ZipCodeMatchedJurisPL { get; set; }
        
        /// <summary>
        /// The zip code that produced the match.
        /// </summary>
        string ZipCodeMatchedJurisZipCode { get; set; }
        
        /// <summary>
        /// The checkpoint pricelist. Its copy and culture are set through
        /// SetCheckPointPriceListCulture.
        /// </summary>
        string CheckPointPriceList { get; set; }
        
        /// <summary>
        /// Copy of check point pricelist.
        /// </summary>
        string CheckPointPriceListCopy { get; }
        
        /// <summary>
        /// The r23pb7 pricelist version active when the est was opened.
        /// Checkpoint price list copy.
        /// </summary>
        string CheckPointPriceListCulture { get; }
        
        /// <summary>
        /// Used to wrap the project info for PL culture with the pricelist copy
        /// Upon changing the PL culture, some checks need to occur. If can't match copies, then the PL copy should not be set and
        /// it will be checked on demand.
        /// </summary>
        /// <param name="value">culture value to match to change to</param>
        /// <param name="setPLCopy">whether to set a new copy or not</param>
        /// <param name="plCopy">the actual copy to set for the PL copy</param>
        void SetCheckPointPriceListCulture(string value, bool setPLCopy, string plCopy = null);
        
        /// <summary>
        /// Name of the column filters assigned to the estimate.
        /// </summary>
        string PLFilterSelection { get; set; }
        
        /// <summary>
        /// The default job's activity to be automatically selected when calling the Add line item dialog.
        /// </summary>
        string DefaultActivity { get; set; }

        /// <summary>
        /// Styled report opening statement.
        /// </summary>
        string OpeningStatement { get; set; }
        
        /// <summary>
        ///     Same concept as OpeningStatement, but for ending the styled report.
        /// </summary>
        string ClosingStatement { get; set; }
        
        /// <summary>
        /// Vendor estimate email to address saved from dialog.
        /// </summary>
        string VendorEmailTo { get; set; }
        
        /// <summary>
        /// Vendor estimate email from address saved from dialog.
        /// </summary>
        string VendorEmailFrom { get; set; }
        
        /// <summary>
        /// Vendor estimate email subject saved from dialog.
        /// </summary>
        string VendorEmailSubject { get; set; }
        
        /// <summary>
        /// Vendor estimate email message saved from dialog.
        /// </summary>
        string VendorEmailMessage { get; set; }
        
        /// <summary>
        /// If the estimate is a vendor estimate, this field controls whether or not it can be submitted to Online Order Entry.
        /// </summary>
        /// <remarks>This flag was previously the boolean CanOrderOnline, which could be set to true or false.</remarks>
        bool OrderOnline { get; set; }

        /// <summary>
        /// If the estimate is a vendor estimate, this field allows the customer to set the URL for the company
        /// trying to complete the order.
        /// </summary>
        string OrderOnlineURL { get; set; }

        /// <summary>
        /// Overhead amount on estimate stored here when using the enhanced Payment Tracker
        /// in order to preserve the value. The old O&P prompt appers to force an update of
        /// the estimate total to always have O&P (overhead + profit) applied.
        /// </summary>
        double Overhead { get; set; }

        /// <summary>
        /// Profit amount on estimate stored here when using the enhanced Payment Tracker
        /// in order to preserve the value. The old O&P prompt appers to force an update of
        /// the estimate total to always have O&P (overhead + profit) applied.
        /// </summary>
        double Profit { get; set; }

        /// <summary>
        /// Preserve the value of this estimate setting. Always default to true when
        /// opening a supplement job. If user changes overhead to 0 during the process
        /// of writing a supp, setting this to false will force the update of the
        /// estimate total to remove O&P.
        /// </summary>
        bool CumulativeOP { get; set; }

        /// <summary>
        /// The last action taken when no O&amp;P applied, stored so the same choice can be applied
        /// again.
        /// </summary>
        NoOPAction LastNoOPAction { get; set; }
                                
        /// <summary>
        /// Display PWI in the PCA Printouts.
        /// </summary>
        bool ShowOPAsPwiOnReports { get; set; }

        // permits and fees
        /// <summary>
        /// Contains the value of the pre 7.0 "Permits" field.
        /// </summary>
        double OldPermitAmount { get; set; }

        /// <summary>
        /// Indicates the type of salvage handling for this job.
        /// </summary>
        SalvageOptionEnum SalvageOption { get; set; }

        /// <summary>
        /// Holds the cash value stipulated to be the cash amount agreed upon to keep shingles from
        /// an adjacent slope.
        /// </summary>
        double SalvageRetention { get; set; }

        /// <summary>
        /// If using PaymentTracker, this indicates which Xm8CovIDs map to SalvageRetention.
        /// </summary>
        int SalvageCoverageID { get; set; }

        /// <summary>
        /// Record the date the pricelist was last saved. Not currently used.
        /// </summary>
        DateTime PriceListModified { get; set; }

        /// <summary>
        /// Set to true when the user goes to the Projec- Sales Tax screen and saves. If this estimate is opened
        /// again in the future, and there are newer taxes available, we still want to keep the older taxes
        /// since the user previously opened the screen and in the future has now saved their desired taxes.
        /// </summary>
        bool SalesTaxModifiedByUser { get; set; }

        /// <summary>
        /// Same as SalesTaxModifiedByUser, but for date. Since Jalterel updates periodically, when this
        /// estimate is opened, even if not newer, the new taxes couldn't find the Country, so the DeprecUnionizedTaxes
        /// flag comes into play if we found the taxes.
        /// </summary>
        DateTime SalesTaxModified { get; set; }

        /// <summary>
        /// Holds the value of the pre 7.0 "Fees" field.
        /// </summary>
        double OldFees { get; set; }

        /// <summary>
        /// A field for storing additional information regarding money collected for administration fees.
        /// </summary>
        string FeesNote { get; set; }

        /// <summary>
        /// Display options.
        /// </summary>
        double Margin { get; set; }

        /// <summary>
        /// Markup value. IsMargin decides whether Margin or Markup is used.
        /// </summary>
        double Markup { get; set; }

        /// <summary>
        /// When true Margin is used; otherwise Markup is used.
        /// </summary>
        bool IsMargin { get; set; }
        
        /// <summary>
        /// Whether add-ons are applied after the margin or markup step.
        /// </summary>
        bool IsPostAddon { get; set; }

        /// <summary>
        /// Depreciate material cost. This and the four flags below pick which cost parts are
        /// depreciated.
        /// </summary>
        bool IsDepreciateMaterial { get; set; }

        /// <summary>
        /// Depreciate non-material cost.
        /// </summary>
        bool IsDepreciateNonMaterial { get; set; }

        /// <summary>
        /// Depreciate removal cost.
        /// </summary>
        bool IsDepreciateRemoval { get; set; }

        /// <summary>
        /// Depreciate add-ons.
        /// </summary>
        bool IsDepreciateAddOns { get; set; }

        /// <summary>
        /// Depreciate taxes.
        /// </summary>
        bool IsDepreciateTaxes { get; set; }
        
        /// <summary>
        /// This flag is true if user has done something to change the tax or depreciation information. It
        /// was later changed to only include defaults when this flag is not true for depreciation taxes,
        /// and burden taxes.
        /// </summary>
        bool IsDepreciateMaterialsOnlyOldFlag { get; set; }
        
        /// <summary>
        /// Default choice of BSC component for new lines.
        /// </summary>
        BSCComponentChoice DefaultBSCChoice { get; set; }

        /// <summary>
        /// The MIL date used for this estimate.
        /// </summary>
        DateTime MILDate { get; set; }
        
        /// <summary>
        /// Soft edit errors notation.
        /// </summary>
        string SoftEditErrors { get; set; }

        /// <summary>
        /// Soft edit comments.
        /// </summary>
        string SoftEditComment { get; set; }

        /// <summary>
        /// Accumulated burden taxes. Null means the value has not been set.
        /// </summary>
        double? BurdenTaxesAccum { get; set; }

        /// <summary>
        /// Whether advance payments are counted in totals.
        /// </summary>
        bool IncludeAdvancePayments { get; set; }
        
        /// <summary>
        /// Whether to ask before repricing.
        /// </summary>
        bool AskReprice { get; set; }

        /// <summary>
        /// Tags defined for this estimate.
        /// </summary>
        Jalterel.Core.Collections.IReadOnlyList<Tag> Tags { get; set; }

        /// <summary>
        /// Tags will not show up on the estimate (when this flag is set to true)
        /// </summary>
        bool TagsOffForEstimate { get; set; }
        
        /// <summary>
        /// Set when the tags have been edited.
        /// </summary>
        bool TagsEdited { get; set; }

        /// <summary>
        /// Whether soft costs are apportioned across items.
        /// </summary>
        bool ApportionSoftCosts { get; set; }

        /// <summary>
        /// Default tax type for the job, stored as an int code.
        /// </summary>
        int DefaultJobTaxType { get; set; }

        /// <summary>
        /// When opening a new job, it is now opened with the enhanced system if this flag is not set, which is the default
        /// value of this flag of false. The x flag IsCustomTaxesOff cannot be removed from the old doc structure - forced
        /// to copy into this flag for now.
        /// <para />
        /// If any changes have been made to custom taxes, then don't check IsEnhancedTaxSystem and block UI functionality.
        /// </summary>
        bool IsCustomTaxes { get; set; }
        
        /// <summary>
        /// Hides cleaning items from view.
        /// </summary>
        bool HideCleaningItems { get; set; }

        /// <summary>
        /// Gross living area stored as a whole number.
        /// </summary>
        int GrossLivingArea { get; set; }

        /// <summary>
        /// This flag recalls whether the user has visited the Labor Minimums screen. This screen is displayed
        /// whenever they visit it until they do.
        /// </summary>
        bool BscPageVisited { get; set; }

        /// <summary>
        /// This flag recalls whether the user has visited the Labor Minimums screen. This screen is displayed
        /// whenever they visit it until they do.
        /// </summary>
        bool LaborMinimumsPageVisited { get; set; }
        
        /// <summary>
        /// Pricelist fees, read only here.
        /// </summary>
        IPLFeesDoc PLFees { get; }
    }
}
