namespace Ixrerio.Busi {
	/// <summary>
	/// These represent all the valid Editors that can be specified in the 
	/// code. They are used to register validation routines and to raise
	/// violations.
	/// </summary>
	public enum ViolationEditor {
        /// <summary>
        /// Values run implicitly from 0, so this list ends with App at 31 and the explicit 33 below
        /// leaves 32 free. Adding one member before FloodFinalReport takes 32. Adding two would
        /// give App the same value as FloodFinalReport.
        /// </summary>
        LinPad,
        ContentsQtyUnitCost,
		ContentsSublimt,
		WasteMaster,
		BestPracticesLabTrades,
		CheckDeductibles, // Checkdeducatbles for Add line and Apply Qty Change
        OpForm, // other profits overhead and tax 
        GCOPWarning, // There is a GCOP but no O&P / Markup - Tax
        BscPage, // For Basic Page of Header and ActZip
        FactorAndTypeOfLoss, // Title Transfer Suggested Methods
        VendorInvoice, // Invoice Edits
        InvoiceSupplements, // Supplements for Invoice
        ParamPricingCard,
        ParamReportCard,
        EcsDownload,
        Coverage, // For Modifying Building/Articles/Contents Coverage's at the Xref item
        CoverageLimit, // change to coverage limit
        FemaFloodCoverage, //Should Not change Coverages too low for FEMA pilot
        AdminInsuredInfo, // Flood Only Validation for Required Fields in the Insured Info Page
        AdminOnsiteStatus, //Flood Only
        AdminDates, // Flood Only
        AdminPersonnel, // Flood Only
        AdminEstType, // Flood Only
        AdminConstruction, // Flood Only
        LossInfo, // Flood Only
        CoverageLoss, // Flood only, stop user from recapping more than the available b/c coverage
        // Config / Param Violation Editors
        ParamPricing,
        ParamCover,
        ParamAddOns,
        // Business Checklist Via Param
        Checklist,
        //Management Information Review
        ManagementInfo,
        App,

        /// <summary>
        /// The explicit value restarts the count, so FloodFormsAdmin is 34 and so on up to
        /// SignatureCapture at 38. Values registered or raised elsewhere depend on these numbers
        /// staying fixed.
        /// </summary>
        FloodFinalReport = 33,
        FloodFormsAdmin,
        FloodPreliminaryReport,
        FloodProofOfLossReport,
        FloodLossRecap,
        SignatureCapture,
        // Named by ViolationCreatorBase (a violation with no editor of its own), which no version of the
        // enum held; added at the end, no number moved.
        None,
        // Named by ProjMasterInspectDataNew (the date-assigned rule of Commercial projects), which no version of
        // the enum held; added at the end, no number moved.
        AdminDatesCommercial,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        AlwaysAdd,
        AlwaysEdit,
        Appraisal,
        AssignCoverage,
        BestPracticesEditor,
        BestPracticesServiceCharge,
        ContentsLimitEditor,
        CoverageChecks,
        DeductibleEditor,
        GcopEditor,
        IncompleteItem,
        ManualWasteEditor,
        PLSelectionEditor,
        SFCallEditor,
        TypeOfLoss,
        ValidPolicyType,
        ValidTaxJurisdiction,
        XactnetPriceListSelectionEditor,
    }
}
