namespace Jalterel.Core.Project
{
    /// <summary>
    /// This code set defines the types of audit which can be kept for each estimate. It is not comprehensive.
    /// </summary>
    public enum AuditType
    {
        /// <summary>
        /// Values are set explicitly and skip numbers. Give a new member its own explicit value,
        /// because relying on the one-past-previous rule can repeat an existing value.
        /// </summary>
        Unknown = 0,			///<  Zero has never had a value.
        Copied = 2,				///<  Estimate was copied from a prior claim
        Pended = 4,				///<  Estimate has been put in a pended state
        Completed = 5,			///<  Estimate has been completed
        NotCompleted = 6,		///<  Estimate is flagged as not to be completed
        Uploaded = 10,			///<  Estimate has been uploaded to the cyber attic
        Reprice = 12,			///<  Estimate has been repriced to a new price list
        Saveas = 13,			///<  Estimate has been saved with a different name (depricate)
        Save = 14,				///<  Estimate has been saved
        CovFactor = 15,			///<  Coverage factor has been changed
        Deductible = 16,		///<  Deductible amount changed
        Tol = 17,				///<  Tax, Overhead, Profit has changed (depricate)
        CheckpointPL = 18,		///<  Price list checkpoint made (connections to the cloud updated)
        Pl = 19,				///<  Default estimate price list (local version number changed)
        Juris = 20,				///<  Estimate jurisdiction changed
        ActDefault = 21,		///<  Default activity code changed
        LabEffType = 27,		///<  Global change of calc statement
        Overhead = 28,			///<  Overhead percentage changed
        Profit = 29,			///<  Profit perentage changed
        CumOP = 30,				///<  Cumulative OP
        SalvageRet = 31,		///<  Deprecating depricated code
        LineItem = 33,			///<  Line item change identifier
        LinCat = 34,			///<  Category change on a line item
        LinSel = 35,			///<  Symbol changed on line item
        LinAct = 36,			///<  Activity changed on line item
        LinDesc = 37,			///<  Description changed on line itme
        LinQty = 38,			///<  Quantity changed on line item
        LinUnit = 39,			///<  Unit changed on line item
        LinDepr = 40,			///<  Depreciation percentage changed on line item
        LinDeprType = 41,		///<  Deprecation removable status changed on line item
        LinOP = 42,				///<  O&P eligibility status changed on line item (This was intended to eventually replace CumOP.)
        LinTaxSts = 43,			///<  Applicable tax change on line item (this is now depricated)
        LinRepairedBy = 44,		///<  Repair not by status changed on line item
        LinItemType = 45,		///<  O&P identifier changed on line item (depricate)
        LinPrcNote = 46,		///<  Price list note changed on line item
        LinUnitPrc = 47,		///<  Unit price for L&M changed on line item
        Margin = 49,			///<  changed from markup to margin and check orig value for reset
        Markup = 50,			///<  changed from margin to markup and check orig value for reset
        IsMargin = 51,			///<  Margin variable
        SketchElectricalWiz = 53,	///<  Electrical Sketch Wizard changed the drawing
        ClaimNumber = 54,		///<  Claim number changed
        PolicyNumber = 55,		///<  Policy number changed
        Catastrophe = 56,		///<  Catastrophe number chanted
        Macro = 57,				///<  Macro system being phased out (depricate)
        Factor = 58,			///<  Price list factor changed
        EstTotalChanged = 59,	///<  Total amount of the estimate changed
        DeprDefault = 60,		///<  Depreciation percentage of line items changed
        RepByDefault = 61,		///<  Percentage of removed line items changed to repaired by
        SalvageOpt = 63,		///<  Salvage default changed to apply how? (dep)
        NewProjFromMerge = 64,	///<  Project made as part of a merge
        MergedFromProj = 65,	///<  Estimate merged from a project
        SketchPlumbingWiz = 66,	///<  Normal storage through revibus
        SketchInsulationWiz = 67,	///<  Normal storage through revibus
        SketchHVACWiz = 68,		///<  Normal storage through revibus
        CopyFromEstimate = 69,	///<  Stock local copy of this estimate was made
        PrintNonEnglishRpt = 70,	///<  Print report #15 can print in Spanish
        RestoredFromCrash = 71,	///<  Restore.xml was used on this estimate after the app crashed
        ResetPayments = 72,		///<  Reset the payments
        DataStripped = 73,		///<  Data was stripped from the estimate - generally not an XCE. Set for claim sharing.
        SketchThirdPartyRoof = 74,	///<  Third party roof sketch imported (revibus)
        PricingTaskComplete = 75,	///<  Pricing task Completed in a shared estimate
        SignatureCaptured = 76,	///<  Sketch data modeler said we need a signature image taken from INK
        AdditionalCharges = 77,	///<  Something happened in the additional charges.
        PasteFromClipBoard = 78,	///<  User did a copy then paste another item or group selections
        DistributeMktCond = 79,	///<  Distribute market condition
        IncludeAdvPayments = 80,	///<  Toggle IncludePriorPayments on estimate
        ApplyDeductible = 81,	///<  Toggle ApplyDeductible flag on estimate
        DepreciateRemoval = 82,	///<  Toggle DepreciateRemoval flag on estimate
        AdvancePaymentMade = 83,	///<  First payment was made
        DeprOPChange = 84,		///<  Object property change related to depreciating O&P values
        DeprMaterialChange = 85,	///<  Object property change related to depreciating material values
        MaxDeprChange = 86,		///<  Object property change related to depreciation applying to Material only or L&M....
        IgnoreDeprLessThanChanged = 87,	///<  Ignore less than change.
        LanneraUpdateProcessed = 88,	///<  Lannera price list updated this estimate during connect
        ComponentUnitPriceChange = 89,	///<  A component unit price was changed.
        SuppEventsPercentChanged = 90,	///<  Supplement events percentage changed
        GlobalChangeAndOption = 91,	///<  A global change was applied (and the option chosen if available).
        RetrieveScope = 92,		///<  Scope was retrieved from the shared estimate
        MakeScenarioPermanent = 93,	///<  Make this scenario port permanent
        SubmitPayment = 94,		///<  Payment from Payment Service
        VoidPayment = 95,		///<  Void payment from Payment Service
        SaveAndSend = 96,		///<  An X-Change estimate was written and sent.
        AltaBexImport = 97,	///<  AltaBex imported
        DepreciateNonMaterialChange = 98,	///<  Depreciate all non material line item changed
        DepreciateSalesTaxChange = 99,	///<  Sales tax depreciated changed
        XactContentsExcelImport = 100,	///<  Imported XactContents Excel file
        ContentsCollaborationInvetorySubmitted = 101,	///<  Contents collaboration status - inventory submitted (set on local copy only - never on Result)
        ContentsCollaborationAddlInfoSubmitted = 102,	///<  Contents collaboration status - supplement submitted (set on local copy only - never on Result)
        SketchTemplateImport = 103,	///<  Sketch template imported
        PasteItemFromClipBoard = 104,	///<  Pasted item from a copy.
        PasteGroupingFromClipBoard = 105,	///<  Pasted grouping item from a copy. (Probably replaces above.)
        DefaultDeprRecoverable = 106,	///<  Default condition set for depreciation in the Depreciation configuration screen.
        ExportedToJobView = 107,	///<  Data exported to JobView.
        ExportedToPsaRestorationContractor = 108,	///<  Data exported to PSA Restoration Contractor view.
        SalesTaxChanged = 109,	///<  Sales tax value changed.
        ContentsScopeInventoryImport = 110,	///<  Contents scope inventory imported.
        PricingTaskCreated = 111,	///<  When adjustor click on send button for new generated task for contractor
        PricingTaskItemsReclaimed = 112,	///<  When adjustor reclaim some items from shared pricing task
        EstimateMoves = 113,	///<  When estimate was moved from snapshot to instance or from instance to instance
        AerialImagesDownloaded = 114,	///<  When aerial images were download from igs (auto or by request)
        ImagesBlankedOut = 115,	///<  After blanking out PII we need to mark estimate as having non-network images as well
        VendorRequestAction = 116,		///<  Inventory request or change to a request for vendor estimates
        SketchImportThirdPartyFloorPlan = 117,	///<  Revibus import and 3rd Party floor plan import
        ContentsCollaborationReceiptSubmitted = 118,	///<  Estimate receipt was submitted (no pricing, just scope).
        /// <summary>
        /// The numbers jump from 118 to 125.
        /// </summary>
        ContentsExported = 125,			///< Contents: Legacy System file (Export) - change Exported Flag
        ContentsExportCanceled = 126,	///< Contents: Legacy System file (Export) - Canceled flag
        ContentsExportReturned = 127,	///< Contents: Legacy System file (Export) - Return flag
        GrandTotalAdjustment = 128,		///< Total: Adjustment - line item changes to maintain the total price of the estimate when values for O&P, Sales Tax or factors are changed.
        NonNFCPItemUsed = 129,			///< Deprecated - moved to in-memory variable NonCompliant1060
        ShowOpAsPwiToggled = 130,		///< Total: Show O&P as PWI - verbiage change for cost columns, display options (this only applies to O&P categories)

        /// <summary>
        /// 999 sits far above the real codes, so new codes go below it.
        /// </summary>
        PlaceMark = 999
    }
}
