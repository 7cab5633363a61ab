/*
 * Decides which report templates an estimate may offer, turns a chosen template into finished
 * reports, and renders them to a print file. Both the synchronous and the callback-based filter
 * builders start from template types permitted by project type and feature availability, and add
 * payment tracker reports when a tracker has been generated. RunDataEngine loads a template by
 * name and runs a ParseTemplate over the estimate. The caller then adds that template to a
 * PrintLibOptions and calls CreateSingleReportFile, which cleans each result document into a
 * Report, merges margins, renders through the core print engine and reports the outcome through
 * the option handlers. PrintLibOptions carries progress handlers, culture, format, the collected
 * reports and the output path between these steps. Static state such as OrientationData and the
 * current culture is changed along the way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Effects;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.Rpt.DataParse
{
    /// <summary>
    /// Stateless helpers. All shared data travels through EstData, EstimateReportFilter or
    /// PrintLibOptions passed in by the caller.
    /// </summary>
    public static class PrintLib
    {
        /// <summary>
        /// Name of the payment detail entry. It is added to a filter only when the tracker has
        /// non-voided payments, and its description comes from resources rather than the template
        /// table.
        /// </summary>
        public const string PAYMENT_REPORT = "PT_PAYMENT_REPORT";

        public const string TEMPLATE_FINAL_DRAFT_BRAVEBEX_FILTERED = "FINAL_DRAFT_BRAVEBEX_FILTERED";

        /// <summary>
        /// Payment tracker template names. The worksheet and summary variants are picked by profile
        /// code in GetPmtTrackerWorksheetRptName and GetPTReportsWithNoOpts.
        /// </summary>
        internal const string TEMPLATE_PT_HIST_SUPPL_PMTS = "HISTORY_SUPPLEMENT_PAYMENTS";
        internal const string TEMPLATE_PT_HIST_DEF_PMTS = "HISTORY_DEFERRED_PAYMENTS";
        internal const string TEMPLATE_PT_WORKSHEET = "PMT_TRACKER_WORKSHEET";
        internal const string TEMPLATE_PT_WORKSHEET_W_FACTOR = "PMT_TRACKER_WORKSHEET_W_FACTOR";
        internal const string TEMPLATE_PT_WORKSHEET_SOLVELIO = "PMT_TRACKER_WORKSHEET_PSP_2T";
        internal const string TEMPLATE_PT_ITEMS_W_EST_AMT_REMAINING = "PT_ITEMS_WITH_EST_AMT_REMAIN";
        internal const string TEMPLATE_PT_ITEM_RECEIPTS = "PT_ITEM_RECEIPTS_FILTERED";
        internal const string TEMPLATE_PT_PMT_SUMMARY = "PMT_TRACKER_PMT_SUMMARY";
        internal const string TEMPLATE_PT_PMT_SUMMARY_SOLVELIO = "PMT_TRACKER_PMT_SUMMARY_PSP_2T";

        /// <summary>
        /// Adds the item only if no item with the same name was added during this build. This is
        /// needed because the worksheet and estimated-amount-remaining names appear in both
        /// GetPTReportsWithAdditionalOpts and GetPTReportsWithFilterOpts.
        /// </summary>
        private static void AddItemToFilter(Core.Interface.ITables.ReportTemplateSelectionItem item, EstimateReportFilter filter, Core.Sys.SysDictionary<string> addedReports)
        {
            if (!addedReports.Contains(item.Name))
            {
                filter.AddItem(item);
                addedReports.Add(item.Name);
            }
        }

        /// <summary>
        /// Callback form of AddReportsToFilter. When the payment tracker is allowed and generated,
        /// it asks the report template table for every tracker report description at once and adds
        /// the items inside that callback. When the tracker is not allowed or not generated, it
        /// calls onComplete straight away, so callers can chain on onComplete in both cases.
        /// </summary>
        private static void AddReportsToFilterAsync(EstData estData, EstimateReportFilter filter, Action onComplete)
        {
            IReportTemplate reportTemplate;
            List<string> ptReports;
            if (estData.Xm8State.IsAvailable(AvailableEnum.ALLOW_PAYMENT_TRACKER) && estData.PaymentTracker.Generated)
            {
                // Name set local to this call, used only by AddItemToFilter to skip repeats.
                var addedReports = new Core.Sys.SysDictionary<string>();
                reportTemplate = estData.Xm8State.CoreTables.ReportTemplate;
                // The combined list keeps the duplicate names from the two option lists. The reply
                // is a Dictionary, so each name comes back at most once, and AddItemToFilter still
                // guards against repeats.
                ptReports = GetPTReportsWithAdditionalOpts(estData.Info.ProfileCode);
                ptReports.AddRange(GetPTReportsWithFilterOpts(estData.Info.ProfileCode));
                ptReports.AddRange(GetPTReportsWithNoOpts(estData.Info.ProfileCode));
                reportTemplate.GetReportDescriptionsAsync(ptReports, (Dictionary<string, string> namesAndDescriptions) =>
                    {
                        Core.Interface.ITables.ReportTemplateSelectionItem item;
                        foreach (KeyValuePair<string, string> pair in namesAndDescriptions)
                        {
                            // Unlike the synchronous path, the raw description is resolved for the
                            // report culture before being stored. Permanent items use the
                            // PAYMENT_TRACKER type.
                            item = new Core.Interface.ITables.ReportTemplateSelectionItem()
                            {
                                Name = pair.Key,
                                Type = TemplateTypeEnum.PAYMENT_TRACKER,
                                Desc = Core.Rpt.Data.Report.GetReportDescription(Core.Rpt.Data.Report.GetReportCultureName(), pair.Value),
                                Permanent = true
                            };
                            AddItemToFilter(item, filter, addedReports);
                        }
                        Core.Interface.ITables.ReportTemplateSelectionItem paymentReportItem;
                        // The payment detail report is offered only when at least one payment is
                        // not voided. It is added after the template-backed items.
                        if (estData.PaymentTracker.HasNonVoidedPayments())
                        {
                            paymentReportItem = new Core.Interface.ITables.ReportTemplateSelectionItem()
                                {
                                    Name = PrintLib.PAYMENT_REPORT,
                                    Type = TemplateTypeEnum.PAYMENT_TRACKER,
                                    Desc = Ixrerio.Data.Res.RS.PMT_TRACKER_PMNT_DETAIL_REPORT,
                                    Permanent = true
                                };
                            AddItemToFilter(paymentReportItem, filter, addedReports);
                        }
                        // Completion runs only after every item has been added, so the filter
                        // passed on is complete.
                        if (onComplete != null)
                        {
                            onComplete();
                        }
                    }
                );
            }
            else
            {
                // Keeps the contract that onComplete is called even when no tracker reports apply.
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }

        /// <summary>
        /// Callback counterpart of GetEstimateReportFilter(EstData). It builds the base filter
        /// (asynchronously for non-valuation projects), applies the profile-specific exclusion,
        /// adds the payment tracker reports, and hands the finished filter to onComplete. For
        /// valuation projects forRptMacro has no effect.
        /// </summary>
        public static void GetEstimateReportFilterAsync(EstData estData, bool forRptMacro, Action<EstimateReportFilter> onComplete)
        {
            // Shared continuation for both branches, so the profile exclusion and tracker reports
            // are applied the same way whichever base filter was built.
            Action<EstimateReportFilter> setPTAndRptMacroOptionsAndComplete = (EstimateReportFilter eRFilter) =>
            {
                // For profiles "6F" and "9O", the supplement payment details report is hidden
                // unless ReportUtils reports it as available. Other profiles skip this check
                // entirely.
                if (estData.Info.ProfileCode == "6F" || estData.Info.ProfileCode == "9O")
                {
                    if (!Ixrerio.Busi.ReportUtils.IsPmtTrackerLMSupplementRptAvailable(estData))
                    {
                        eRFilter.DisallowName("PT_SUPP_PAYMENT_DETAILS_6F");
                    }
                }
                AddReportsToFilterAsync(estData, eRFilter, () =>
                    {
                        if (onComplete!=null)
                        {
                            onComplete(eRFilter);
                        }
                    }
                );
            };
            // Valuation projects get a filter allowing exactly one type, derived from their
            // valuation type. Non-valuation projects get the full set of rules.
            if (estData.Info.ProjType != ProjectType.Valuation)
            {
                // The continuation runs from inside the availability callback, after the IRT
                // check.
                GetNonValuationEstimateReportFilterAsync(estData, forRptMacro, setPTAndRptMacroOptionsAndComplete);
            }
            else
            {
                EstimateReportFilter rFilter = new EstimateReportFilter();
                rFilter.AllowType(GetTemplateTypeForValuationType(estData.Info.ValuationType));
                setPTAndRptMacroOptionsAndComplete(rFilter);
            }
        }

        /// <summary>
        /// Builds the non-valuation type filter. It applies the same rules as
        /// GetEstimateReportFilter(EstData, bool), but checks IRT availability asynchronously and
        /// also allows COMPONENT_DETAIL when contents are online. The filter is handed to
        /// onComplete only from the IRT callback, so callers must not use it before then.
        /// </summary>
        public static void GetNonValuationEstimateReportFilterAsync(EstData estData, bool forRptMacro, Action<EstimateReportFilter> onComplete)
        {
            var filter = new EstimateReportFilter();
            filter.AllowType(TemplateTypeEnum.STANDARD);
            // Desk adjustments never get TOP_LIST, ACV_TOP_LIST or IRT.
            if (estData.Info.ProjType != ProjectType.DESK_ADJ)
            {
                filter.AllowType(TemplateTypeEnum.TOP_LIST);
            }

            IXm8State state = estData.Xm8State;
            // Exactly one of XACT_ESS or INVENTORY is allowed, depending on whether contents are
            // online.
            filter.AllowType(state.IsXactContentsOnline ? TemplateTypeEnum.XACT_ESS : TemplateTypeEnum.INVENTORY);

            // Report macros exclude the LAYOUT and IMAGES types.
            if (!forRptMacro)
            {
                filter.AllowType(TemplateTypeEnum.LAYOUT);
                filter.AllowType(TemplateTypeEnum.IMAGES);
            }

            //aerial sketch and images
            if (estData.DoesAerialSketchAndAerialImagesExist())
            {
                filter.AllowType(TemplateTypeEnum.AERIAL_IMAGE);
            }
            // Payment tracker availability enables both tracker and claim document templates. The
            // tracker reports themselves are added later, and only if a tracker has been
            // generated.
            if (state.IsAvailable(AvailableEnum.ALLOW_PAYMENT_TRACKER))
            {
                filter.AllowType(TemplateTypeEnum.PAYMENT_TRACKER);
                filter.AllowType(TemplateTypeEnum.CLAIM_DOCUMENT);
            }
            //allow scoped options transfer report
            if (state.IsAvailable(AvailableEnum.ALLOW_SCOPED_OPTIONS_TRANSFER_REPORT))
            {
                filter.AllowType(TemplateTypeEnum.SCOPING);
            }

            // Captured by the IRT callback below, so DEPRECIATION_IRT requires both depreciation
            // and IRT availability.
            bool deprAvailable = state.IsAvailable(AvailableEnum.ALLOW_DEPRECIATION);
            if (deprAvailable)
            {
                filter.AllowType(TemplateTypeEnum.DEPRECIATION);
                if (estData.Info.ProjType != ProjectType.DESK_ADJ)
                {
                    filter.AllowType(TemplateTypeEnum.ACV_TOP_LIST);
                }
            }            

            if (state.IsXactContentsOnline)
            {
                filter.AllowType(TemplateTypeEnum.COMPONENT_DETAIL);
            }

            if (estData.Info.IsFemaFlood)
            {
                filter.AllowType(TemplateTypeEnum.FEMA);
            }
            // Everything after this point happens in the callback. For example, with IRT available
            // on a non-desk-adjustment project without depreciation, only IRT is added before
            // onComplete runs.
            state.IsAvailableAsync(AvailableEnum.ALLOW_IRT,(bool result)=>
                {
                    if (result)
                    {
                        if (estData.Info.ProjType != ProjectType.DESK_ADJ)
                        {
                            filter.AllowType(TemplateTypeEnum.IRT);
                        }
                        if (deprAvailable)
                        {
                            filter.AllowType(TemplateTypeEnum.DEPRECIATION_IRT);
                        }
                    }
                    if (onComplete!=null)
                    {
                        onComplete(filter);
                    }
                });
        }

        /// <summary>
        /// Returns null for null input. Otherwise it returns the items the filter allows, followed
        /// by every item the filter holds in ItemsToAdd. Those added items are appended without
        /// passing through ItemAllowed.
        /// </summary>
        public static List<ReportTemplateSelectionItem> GetFilteredItems(List<ReportTemplateSelectionItem> items, EstimateReportFilter filter)
        {
            if (items == null) { return null; }

            List<ReportTemplateSelectionItem> filteredItems = new List<ReportTemplateSelectionItem>();
            foreach (ReportTemplateSelectionItem item in items)
            {
                if (filter.ItemAllowed(item))
                {
                    filteredItems.Add(item);
                }
            }
            foreach (ReportTemplateSelectionItem item in filter.ItemsToAdd)
            {
                filteredItems.Add(item);
            }

            return filteredItems;
        }

        /// <summary>
        /// Four names, with the worksheet name depending on profile. The list is newly built on
        /// each call, so callers may append to it.
        /// </summary>
        public static List<string> GetPTReportsWithAdditionalOpts(string profileCode)
        {
            return new List<string>
            { 
                PrintLib.TEMPLATE_PT_HIST_SUPPL_PMTS, 
                PrintLib.GetPmtTrackerWorksheetRptName(profileCode),
                PrintLib.TEMPLATE_PT_HIST_DEF_PMTS, 
                PrintLib.TEMPLATE_PT_ITEMS_W_EST_AMT_REMAINING 
            };
        }

        /// <summary>
        /// Three names. The first two repeat entries from GetPTReportsWithAdditionalOpts, which is
        /// why the filter builders deduplicate.
        /// </summary>
        public static List<string> GetPTReportsWithFilterOpts(string profileCode)
        {
            return new List<string>
            { 
                PrintLib.GetPmtTrackerWorksheetRptName(profileCode), 
                PrintLib.TEMPLATE_PT_ITEMS_W_EST_AMT_REMAINING,
                PrintLib.TEMPLATE_PT_ITEM_RECEIPTS
            };
        }

        /// <summary>
        /// Maps "2T" to the PSP_2T worksheet and "71" to the factor worksheet. Any other code,
        /// including null, gets the default worksheet, so the result is never null.
        /// </summary>
        [NotNull]
        public static string GetPmtTrackerWorksheetRptName([CanBeNull]string profileCode)
        {

            if (profileCode == "2T")
            {
                return PrintLib.TEMPLATE_PT_WORKSHEET_SOLVELIO;
            }

            if (profileCode == "71")
            {
                return PrintLib.TEMPLATE_PT_WORKSHEET_W_FACTOR;
            }

            return PrintLib.TEMPLATE_PT_WORKSHEET;
        }

        /// <summary>
        /// Returns a single summary report name: the PSP_2T variant for "2T", otherwise the default
        /// summary.
        /// </summary>
        public static List<string> GetPTReportsWithNoOpts(string profileCode)
        {
            return new List<string> 
            {
                
                (profileCode == "2T") ? PrintLib.TEMPLATE_PT_PMT_SUMMARY_SOLVELIO : PrintLib.TEMPLATE_PT_PMT_SUMMARY
            };
        }

        /// <summary>
        /// Valuation types not listed here fall back to STANDARD_VALUATION.
        /// </summary>
        public static TemplateTypeEnum GetTemplateTypeForValuationType(ValuationType valuationType)
        {
            switch (valuationType)
            {
                case ValuationType.AGREED_VALUE:
                    return TemplateTypeEnum.AGREED_VALUE;
                case ValuationType.FACTORY_MUTUAL:
                    return TemplateTypeEnum.FACTORY_MUTUAL;
                case ValuationType.LEGAL_VALUE:
                    return TemplateTypeEnum.LEGAL_VALUE;
                case ValuationType.CAT_VALUE:
                    return TemplateTypeEnum.CAT_VALUE;
                case ValuationType.NORMAL_VALUE:
                    return TemplateTypeEnum.NORMAL_VALUE;
                default:
                    return TemplateTypeEnum.STANDARD_VALUATION;
            }
        }

        /// <summary>
        /// Same as the watermark overload, with no watermarks.
        /// </summary>
        public static bool CreateSingleReportFile(PrintLibOptions options)
        {
            return CreateSingleReportFile(options, null, null);
        }

        /// <summary>
        /// Builds every report from options.ResultTemplates and renders them as one file. For each
        /// template, up to five documents (main, image, takeoff, sketch, roof annotations) are
        /// cleaned in that order and appended, skipping any that are null. Returns false without
        /// rendering when there are no templates; otherwise it returns RenderReports' result.
        /// </summary>
        public static bool CreateSingleReportFile(PrintLibOptions options, string longAngledWaterMark, string shortAngledWaterMark)
        {
            Report r;
            Report imageReport;
            Report takeoffReport;
            Report sketchReport;
            Report roofAnnotationsReport;
            bool firstDoc;

            // Clears output fields left over from a previous run. Reports already in
            // CompleteReports are not cleared and are rendered again.
            options.PrintFile = "";
            options.ReportDesc = "";
            options.TopList.Clear();
            options.PLType = false;

            // Null or empty template list gives false, and the output fields stay reset.
            if (options.ResultTemplates == null || options.ResultTemplates.Count < 1) { return false; }
            List<Report> completeReports = new List<Report>(options.ResultTemplates.Count);


            foreach (ParseTemplate resultTemplate in options.ResultTemplates)
            {
                // Null entries are skipped without counting as failures.
                if (resultTemplate == null)
                {
                    continue;
                }
                // Reset for each template, so a page-one-only letterhead goes to the first
                // non-null document of each template, not just the first of the whole run.
                firstDoc = true;
                // A template's non-null handlers replace those in options. They stay in effect for
                // later templates and for rendering, which uses whatever handlers are current at
                // the end.
                if (resultTemplate.ProgressInitHandler != null)
                {
                    options.ProgressInitHandler = resultTemplate.ProgressInitHandler;
                }
                if (resultTemplate.ProgressStepHandler != null)
                {
                    options.ProgressStepHandler = resultTemplate.ProgressStepHandler;
                }
                if (resultTemplate.ProgressCloseHandler != null)
                {
                    options.ProgressCloseHandler = resultTemplate.ProgressCloseHandler;
                }

                // Call order matters because firstDoc is shared by reference. If the main document
                // is null and an image document exists, the image report becomes the first
                // document and gets the letterhead.
                r = GetCompleteRpt(resultTemplate.ResultDocExt, options, false, ref firstDoc);
                if (r != null)
                {
                    r.LetterHeadOption = options.LetterHead;
                    // With several templates, ReportDesc ends up holding the description of the
                    // last non-null main report.
                    options.ReportDesc = Report.GetDisplayString(r.ReportDesc, options.Culture);
                }
                imageReport = GetCompleteRpt(resultTemplate.ResultImageDocExt, options, false, ref firstDoc);
                takeoffReport = GetCompleteRpt(resultTemplate.ResultTakeoffDocExt, options, false, ref firstDoc);
                // Only the sketch document is flagged as a sketch.
                sketchReport = GetCompleteRpt(resultTemplate.ResultSketchDocExt, options, true, ref firstDoc);
                roofAnnotationsReport = GetCompleteRpt(resultTemplate.ResultRoofAnnotationsDocExt, options, false, ref firstDoc);

                if (resultTemplate.ResultDocExt != null)
                {
                    // Once any template's main document is a price list, PLType stays true for the
                    // rest of the run. RenderReports uses it to clear TopList for PDF preview.
                    if (resultTemplate.ResultDocExt.DefinitionDocType == DefinitionTypeEnum.PriceList) { options.PLType = true; }
                }

                ApplicationData.Collect = true;

                // Order here sets page order in the rendered file.
                if (r != null) { completeReports.Add(r); }
                if (imageReport != null) { completeReports.Add(imageReport); }
                if (takeoffReport != null) { completeReports.Add(takeoffReport); }
                if (sketchReport != null) { completeReports.Add(sketchReport); }
                if (roofAnnotationsReport != null) { completeReports.Add(roofAnnotationsReport); }
                
            }
            // Appended rather than assigned, so reports the caller placed in CompleteReports
            // beforehand are rendered first.
            options.CompleteReports.AddRange(completeReports);

            return RenderReports(options, longAngledWaterMark, shortAngledWaterMark);
        }

        /// <summary>
        /// Cleans one result document into a Report, or returns null for a null document without
        /// changing isFirstDoc. It sets the static OrientationData orientation from the document
        /// before cleaning, so that value reflects the last document processed. Letterhead is
        /// applied unless the option is PageOneLetterHead and this is not the first document.
        /// </summary>
        private static Report GetCompleteRpt(ReportDocExt rptDocExt, PrintLibOptions options, bool isSketch, ref bool isFirstDoc)
        {
            DataCleanerProgressBar cleaner;
            Report r;

            if (rptDocExt == null) { return null; }
            OrientationData.orientationType = rptDocExt.GetOrientation();
            // The cleaner reports progress through the handlers currently held in options, which
            // CreateSingleReportFile may have just replaced.
            cleaner = new DataCleanerProgressBar(rptDocExt, options.ProgressInitHandler, options.ProgressStepHandler, options.Culture);

            cleaner.Clean();

            r = cleaner.GetReport();
            r.IsSketch = isSketch;
            if (options.LetterHead != LetterHeadEnum.PageOneLetterHead || isFirstDoc)
            {
                r.LetterHeadOption = options.LetterHead;
            }
            // Any non-null document clears the flag, whether or not it received the letterhead.
            isFirstDoc = false;
            return r;
        }

        /// <summary>
        /// Merges one report's margins into iMargins. All four sides comparing equal to zero is
        /// treated as unset, and the report's margins are copied whole. Otherwise each side keeps
        /// the smaller value. For example, left margins 0.5 and 0.75 give 0.5. If the running value
        /// ever returns to all zeros, the next report is copied whole again.
        /// </summary>
        private static  void CompareMargins(Report r, ref InchMargins iMargins)
        {
            if (SysMath.CompareDoubles(iMargins.left, 0) == 0 && SysMath.CompareDoubles(iMargins.top, 0) == 0 &&
                SysMath.CompareDoubles(iMargins.bottom, 0) == 0 && SysMath.CompareDoubles(iMargins.right, 0) == 0)
            {
                iMargins = new InchMargins(r.LeftMargin, r.RightMargin, r.TopMargin, r.BottomMargin);
            }
            else
            {
                if (r.LeftMargin < iMargins.left) { iMargins.left = r.LeftMargin; }
                if (r.TopMargin < iMargins.top) { iMargins.top = r.TopMargin; }
                if (r.RightMargin < iMargins.right) { iMargins.right = r.RightMargin; }
                if (r.BottomMargin < iMargins.bottom) { iMargins.bottom = r.BottomMargin; }
            }
        }

        /// <summary>
        /// Renders CompleteReports with the core print engine and stores the produced path in
        /// options.PrintFile. Success requires both an Ok status and a non-empty path. NoPages and
        /// Error statuses are reported through InfoHandler or ErrorHandler when set; any other
        /// status returns false silently.
        /// </summary>
        private static bool Render(PrintLibOptions options, string longAngledWaterMark, string shortAngledWaterMark)
        {
            PrintStatus printResult;
            string newPrintFile;
            printResult = Core.Rpt.Print.Print.RenderReports(
                                            options.Xm8State,
                                            options.CompleteReports, options.Format, options.Culture, options.PLType,
                                            options.StripEmbeddedPdfs,
                                            options.ProgressInitHandler,
                                            options.ProgressStepHandler, options.ProgressCloseHandler,
                                            options.SketchImageHandler1, options.SketchImageHandler2, options.TopList,
                                            longAngledWaterMark, shortAngledWaterMark,
                                            out newPrintFile);

            // Restores the UI culture before checking the result, so it is reset on failure as
            // well as success.
            SetCultureToUiCulture(options);

            options.PrintFile = newPrintFile;
            if (options.PrintFile.Length > 0 && printResult == PrintStatus.Ok)
            {
                return true;
            }
            if (printResult == PrintStatus.NoPages)
            {
                if (options.InfoHandler != null)
                {
                    // Names the first report when there is one, otherwise shows the generic
                    // no-pages message.
                    options.InfoHandler(
                        options.CompleteReports.Count > 0
                            ? Ixrerio.Data.Res.RS.REP_UI_NO_PAGES_TO_PRINT(
                                Report.GetDisplayString(options.CompleteReports[0].ReportDesc, options.Culture))
                            : Ixrerio.Data.Res.RS.PRINT_UI_NO_PAGES, options);
                }
            }
            else if (printResult == PrintStatus.Error)
            {
                if (options.ErrorHandler != null) { options.ErrorHandler(Ixrerio.Data.Res.RS.PRINT_UI_PRINT_FAILED, options); }
            }
            return false;
        }

        public static bool RenderReports(PrintLibOptions options)
        {
            return RenderReports(options,null,null);
        }

        /// <summary>
        /// Computes the combined margins, renders, and decides whether the caller should continue
        /// based on the format. PDF preview returns true on a successful render and then shows the
        /// preview handler. XAML and XPS return only what PrinterHandler returns, so without a
        /// handler they give false even after a successful render. Other formats return true on a
        /// successful render.
        /// </summary>
        public static bool RenderReports(PrintLibOptions options, string longAngledWaterMark, string shortAngledWaterMark)
        {
            bool continueProcessing = false;
            // Starts at all zeros, which CompareMargins treats as unset, so the first report's
            // margins seed the result.
            InchMargins maxMargins = new InchMargins(0.0f, 0.0f, 0.0f, 0.0f);
            foreach (Report r in options.CompleteReports)
            {
                CompareMargins(r, ref maxMargins);
            }
            options.Margins = maxMargins;
            switch (options.Format)
            {
                case PrintFormat.PDF_PREVIEW:
                    // Price list output drops TopList before rendering.
                    if (options.PLType)
                    {
                        options.TopList.Clear();
                    }

                    if (Render(options, longAngledWaterMark, shortAngledWaterMark)) 
                    {
                        continueProcessing = true;
                        if (options.Format == PrintFormat.PDF_PREVIEW && options.PreviewHandler != null)
                        {
                            options.PreviewHandler(options);
                        }
                    }

                    break;
                case PrintFormat.XAML:
                case PrintFormat.XPS:
                    if (Render(options, longAngledWaterMark, shortAngledWaterMark))
                    {
                        if (options.PrinterHandler != null)
                        {
                            continueProcessing = options.PrinterHandler(options);
                        }
                    }
                    break;
                default:
                    if (Render(options, longAngledWaterMark, shortAngledWaterMark))
                    {
                        continueProcessing = true;
                    }
                    break;
            }
            return continueProcessing;
        }

        /// <summary>
        /// Sets both the process-wide culture and the state's culture from CultureUI. A null
        /// CultureUI leaves both unchanged.
        /// </summary>
        private static void SetCultureToUiCulture([NotNull]PrintLibOptions options)
        {
            string cultureUi = options.CultureUI;
            if (cultureUi != null)
            {
                Cultures.Current = cultureUi;
                options.Xm8State.CultureCode = cultureUi;
            }
        }

        /// <summary>
        /// Produces the zipped PDF of the "FINAL_DRAFT_BRAVEBEX" template, or null on failure.
        /// </summary>
        public static byte[] GenerateBraveBexFinalDraft(Ixrerio.Busi.EstimateData.EstData estData, string currentUICulture)
        {
            return GeneratePaymentReport(estData, "FINAL_DRAFT_BRAVEBEX", currentUICulture);
        }

        /// <summary>
        /// Runs the named template with no UI and accumulation on, renders it as a plain-letterhead
        /// PDF, and returns the PDF zipped into a byte array. It returns null if the template is
        /// missing, rendering fails, the file cannot be added to the zip, or the zip cannot be
        /// saved.
        /// </summary>
        public static byte[] GeneratePaymentReport(Ixrerio.Busi.EstimateData.EstData estData, string reportName, string currentUICulture)
        {
            ParseTemplate resultTemplate;
            if (PrintLib.RunDataEngine(estData, null, null, null, true, true, reportName, null, false, out resultTemplate, currentUICulture, null))
            {
                // Rendering uses the estimate state's culture, while the UI culture passed in goes
                // to the options constructor.
                PrintLibOptions options = new PrintLibOptions(currentUICulture);

                options.AddTemplate(resultTemplate);

                options.Format = PrintFormat.PDF_SAVE;
                options.LetterHead = LetterHeadEnum.Plain;
                options.Xm8State = estData.Xm8State;
                options.Culture = estData.Xm8State.CultureCode;
                options.ProfileCode = estData.Xm8State.ProfileCode;

                if (PrintLib.CreateSingleReportFile(options))
                {
                    string message;
                    var zip = new XactZip();
                    // The failure message is discarded; only a null result reaches the caller.
                    if (!zip.AddFile(options.PrintFile, out message))
                    {
                        return null;
                    }
                    byte[] array;
                    if (zip.SaveToByteArray(true, out array))
                    {
                        return array;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same as the full overload, without clearing print filters.
        /// </summary>
        public static bool RunDataEngine(
            EstData estData,
            PrintProgressInit progInit, PrintProgressHandler progStep, PrintProgressHandler progClose,
            bool noUI, bool? accumulate, string templateName, PaperOrientation? orientation, bool useDefaultAbSettings, out ParseTemplate resultTemplate, string currentUICulture,
           List<string> restrictedSelections)
        {
           return RunDataEngine(estData, progInit, progStep, progClose, noUI, accumulate, templateName,
                                orientation, useDefaultAbSettings, false, out resultTemplate, currentUICulture, restrictedSelections);
        }

        /// <summary>
        /// Loads the named template, wraps it in a ParseTemplate over the estimate, and runs it. It
        /// returns false, with resultTemplate null, when the template table has no record for the
        /// name. A null accumulate is derived from the template type. Example: for a
        /// COLLECTED_DATA_ONLY template the call becomes Run(true, false); for other types it
        /// becomes Run(false, useDefaultAbSettings).
        /// </summary>
        public static bool RunDataEngine(
            EstData estData,
            PrintProgressInit progInit, PrintProgressHandler progStep, PrintProgressHandler progClose,
            bool noUI, bool? accumulate, string templateName, PaperOrientation? orientation, bool useDefaultAbSettings, bool clearPrintFilters, out ParseTemplate resultTemplate, string currentUICulture,
            List<string> restrictedSelections)
        {
            var prjSettings = estData.Setting;
            // Snapshot taken before any override, so the original selections can be copied back
            // after the run.
            var prjSettingsClone = new ProjectSetting(prjSettings);
            var poSettings = prjSettings.PrintOpts;
            // Temporarily turns off activity, category, coverage and filter selections and the
            // tracker note options, and forces line numbers on. These changes are undone below
            // whether or not the template was found.
            if (clearPrintFilters)
            {
                prjSettings.PrintActivities.Select = false;
                prjSettings.PrintCategories.CategorySelect = false;
                prjSettings.CoverageTypes.CoverageSelect = false;
                prjSettings.PrintFilters.FilterSelected = false;
                poSettings.PTIncludeLINotes = false;
                poSettings.PTIncludeSystemNotes = false;
                poSettings.PTIncludeInternalNotes = false;
                poSettings.PTIncludeLineNumbers = true; // Always print line numbers
            }
            bool successfulDataEngineRun = true;

            ReportTemplateRec reportTemplateRec;
            ReportDocExt reportDoc;
            // The wait indicator covers only the template lookup and ParseTemplate construction,
            // not the run itself.
            using (new WaitIndicator())
            {
                if (!estData.Xm8State.CoreTables.ReportTemplate.Get(templateName, out reportTemplateRec))
                {
                    resultTemplate = null;
                    successfulDataEngineRun = false;
                }
                else
                {
                    reportDoc = new ReportDocExt(reportTemplateRec.DocRec.Doc);
                    resultTemplate = new ParseTemplate(estData, reportDoc, true, currentUICulture);
                    if (!noUI)
                    {
                        resultTemplate.ProgressInitHandler = progInit;
                        // Init and step handlers are both stored and subscribed. The close handler
                        // is only stored, and CreateSingleReportFile later copies it into the
                        // options for rendering.
                        resultTemplate.ProgressInit += resultTemplate.ProgressInitHandler;

                        resultTemplate.ProgressStepHandler = progStep;
                        resultTemplate.ProgressStep += resultTemplate.ProgressStepHandler;

                        resultTemplate.ProgressCloseHandler = progClose;
                    }
                }
            }

            if (successfulDataEngineRun)
            {
                // Orientation is overridden only when a value is given; otherwise the template's
                // own orientation stands.
                resultTemplate.NoUI = noUI;
                //we want to override this in some cases.
                if (orientation.HasValue)
                {
                    resultTemplate.Orientation=orientation.Value;
                }
                // Assigned as given, including null.
                resultTemplate.RestrictedSelections =  restrictedSelections;
                if (!accumulate.HasValue)
                {
                    bool forAccumulateOnly = reportTemplateRec.DocRec.Type == TemplateTypeEnum.COLLECTED_DATA_ONLY;
                    accumulate = forAccumulateOnly;
                    if (forAccumulateOnly)
                    {
                        useDefaultAbSettings = false;
                    }
                }
                // accumulate always has a value here, because a null value was replaced above.
                resultTemplate.Run(accumulate.GetValueOrDefault(), useDefaultAbSettings);
            }
            if (clearPrintFilters)
            {
                prjSettings.PrintActivities.Select = prjSettingsClone.PrintActivities.Select;
                prjSettings.PrintCategories.CategorySelect = prjSettingsClone.PrintCategories.CategorySelect;
                prjSettings.CoverageTypes.CoverageSelect = prjSettingsClone.CoverageTypes.CoverageSelect;
                prjSettings.PrintFilters.FilterSelected = prjSettingsClone.PrintFilters.FilterSelected;
                poSettings.PTIncludeLINotes = prjSettingsClone.PrintOpts.PTIncludeLINotes;
                poSettings.PTIncludeSystemNotes = prjSettingsClone.PrintOpts.PTIncludeSystemNotes;
                poSettings.PTIncludeInternalNotes = prjSettingsClone.PrintOpts.PTIncludeInternalNotes;
                poSettings.PTIncludeLineNumbers = prjSettingsClone.PrintOpts.PTIncludeLineNumbers;
            }
            return successfulDataEngineRun;
        }

        public static bool RunPrintEngine(PrintLibOptions options, string printFile)
        {
            return RunPrintEngine(options, printFile, null, null);
        }

        /// <summary>
        /// Builds and renders the report, then moves the result to printFile when one is given.
        /// With an empty printFile the output stays at options.PrintFile and true is returned. If
        /// the moved file is hidden, its attributes are replaced with Archive alone.
        /// </summary>
        public static bool RunPrintEngine(PrintLibOptions options, string printFile, string longAngledWaterMark, string shortAngledWaterMark)
        {
            if (!CreateSingleReportFile(options, longAngledWaterMark, shortAngledWaterMark))
            {
                return false;
            }
            bool moved = true;
            if (!string.IsNullOrEmpty(printFile))
            {
                moved = MoveReport(options.PrintFile, printFile, options.Format);
                if (File.Exists(printFile) && (File.GetAttributes(printFile) & FileAttributes.Hidden) == FileAttributes.Hidden)
                {
                    File.SetAttributes(printFile, FileAttributes.Archive);
                }
            }
            return moved;
        }

        /// <summary>
        /// Returns false for an empty destination or when any file operation throws. A missing
        /// source returns true without doing anything. An existing destination is deleted first
        /// because File.Move does not overwrite.
        /// </summary>
        public static bool MoveReport(string source, string destination, PrintFormat format)
        {
            if (!string.IsNullOrEmpty(destination))
            {
                bool success;
                try
                {
                    if (File.Exists(source))
                    {
                        if (File.Exists(destination))
                        {
                            File.Delete(destination);
                        }
                        File.Move(source, destination);
                        File.Delete(source);
                    }
                    success = true;
                }
                catch
                {
                    return false;
                }
                return success;
            }
            else
            { return false; }
        }

        /// <summary>
        /// Chooses the image template name from the project's image options. Layout matters only
        /// for 0 or 1 image per page, where an empty layout counts as portrait and any unknown
        /// layout, or null, gives "1PG_PORTRAIT" even with detail on. For 4 or 8 per page, detail
        /// always uses the separate-page variant. Examples: 1 per page, Landscape, detail on a
        /// separate page gives "1PG_LNDSCP_DETAIL_SEP"; 3 per page gives "1PG_PORTRAIT".
        /// </summary>
        public static string GetImageTemplate(EstData estData)
        {
            var imageOpts = estData.Setting.ImageOpts;

            string layout = imageOpts.ImageLayout;
            bool detailSepPage = imageOpts.ImageDetailOnSeparatedPage;
            bool checkDetail = imageOpts.ImageDetail;

            int numPerPage = imageOpts.ImageNumberPerPage;
            switch (numPerPage)
            {
                case 0:
                case 1:
                    switch (layout)
                    {
                        case "":
                        case "Portrait":
                            if (checkDetail) 
                            { 
                                if (detailSepPage) { return "1PG_PORTRAIT_DETAIL_SEP"; } 
                                else { return "1PG_PORTRAIT_DETAIL"; } 
                            }
                            else { return "1PG_PORTRAIT"; }
                        case "Landscape":
                            if (checkDetail) { if (detailSepPage) { return "1PG_LNDSCP_DETAIL_SEP"; } else { return "1PG_LNDSCP_DETAIL"; } }
                            else { return "1PG_LNDSCP"; }
                        default:
                            return "1PG_PORTRAIT";
                    }
                case 2:
                    if (checkDetail) { if (detailSepPage) { return "2PG_PORTRAIT_DETAIL_SEP"; } else { return "2PG_PORTRAIT_DETAIL"; } }
                    else { return "2PG_PORTRAIT"; }
                case 4:
                    return checkDetail ? "4PG_LNDSCP_DETAIL_SEP" : "4PG_LNDSCP";
                case 8:
                    return checkDetail ? "8PG_PORTRAIT_DETAIL_SEP" : "8PG_PORTRAIT";
                default:
                    return "1PG_PORTRAIT";
            }
        }

        /// <summary>
        /// Synchronous type filter for non-valuation projects. It follows the same rules as
        /// GetNonValuationEstimateReportFilterAsync, except that COMPONENT_DETAIL is not allowed
        /// here, and it returns the filter directly.
        /// </summary>
        public static EstimateReportFilter GetEstimateReportFilter([NotNull]EstData estData, bool forRptMacro)
        {
            IXm8State state = estData.Xm8State;
            var filter = new EstimateReportFilter();
            filter.AllowType(TemplateTypeEnum.STANDARD);
            if (estData.Info.ProjType != ProjectType.DESK_ADJ)
            {
                filter.AllowType(TemplateTypeEnum.TOP_LIST);
            }

            filter.AllowType(state.IsXactContentsOnline ? TemplateTypeEnum.XACT_ESS : TemplateTypeEnum.INVENTORY);

            if (!forRptMacro)
            {
                filter.AllowType(TemplateTypeEnum.LAYOUT);
                filter.AllowType(TemplateTypeEnum.IMAGES);
            }

            //aerial sketch and images
            if (estData.DoesAerialSketchAndAerialImagesExist())
            {
                filter.AllowType(TemplateTypeEnum.AERIAL_IMAGE);
            }
            if(state.IsAvailable(AvailableEnum.ALLOW_PAYMENT_TRACKER))
            {
                filter.AllowType(TemplateTypeEnum.PAYMENT_TRACKER);
                filter.AllowType(TemplateTypeEnum.CLAIM_DOCUMENT);
            }

            bool deprAvailable = state.IsAvailable(AvailableEnum.ALLOW_DEPRECIATION);
            if (deprAvailable)
            {
                filter.AllowType(TemplateTypeEnum.DEPRECIATION);
                if (estData.Info.ProjType != ProjectType.DESK_ADJ)
                {
                    filter.AllowType(TemplateTypeEnum.ACV_TOP_LIST);
                }
            }

            // IRT availability is checked synchronously here, in contrast to the callback used by
            // the async builder.
            if (state.IsAvailable(AvailableEnum.ALLOW_IRT))
            {
                if (estData.Info.ProjType != ProjectType.DESK_ADJ)
                {
                    filter.AllowType(TemplateTypeEnum.IRT);
                }
                if (deprAvailable)
                {
                    filter.AllowType(TemplateTypeEnum.DEPRECIATION_IRT);
                }
            }

            //allow scoped options transfer report
            if(state.IsAvailable(AvailableEnum.ALLOW_SCOPED_OPTIONS_TRANSFER_REPORT))
            {
                filter.AllowType(TemplateTypeEnum.SCOPING );
            }

            if (estData.Info.IsFemaFlood)
            {
                filter.AllowType(TemplateTypeEnum.FEMA);
            }
            return filter;
        }

        /// <summary>
        /// Synchronous counterpart of GetEstimateReportFilterAsync, with forRptMacro fixed to
        /// false.
        /// </summary>
        public static EstimateReportFilter GetEstimateReportFilter(EstData estData)
        {
            EstimateReportFilter rtnRptFilter;
            if (estData.Info.ProjType != ProjectType.Valuation)
            {
                rtnRptFilter = GetEstimateReportFilter(estData, false);
            }
            else
            {
                rtnRptFilter = new EstimateReportFilter();
                rtnRptFilter.AllowType(GetTemplateTypeForValuationType(estData.Info.ValuationType));
            }

            if (estData.Info.ProfileCode == "6F" || estData.Info.ProfileCode == "9O")
            {
                if (!Ixrerio.Busi.ReportUtils.IsPmtTrackerLMSupplementRptAvailable(estData))
                {
                    rtnRptFilter.DisallowName("PT_SUPP_PAYMENT_DETAILS_6F");
                }
            }

            AddReportsToFilter(estData, rtnRptFilter);

            return rtnRptFilter;
        }

        /// <summary>
        /// Synchronous counterpart of AddReportsToFilterAsync. It looks up each description
        /// separately with GetReportDesc and stores it without culture resolution. Example for
        /// profile "71": four names from the first list, one new name (item receipts) from the
        /// second, and the summary from the third give six items, or seven if the payment detail
        /// report is added.
        /// </summary>
        private static void AddReportsToFilter(EstData estData, EstimateReportFilter filter)
        {
            if (estData.Xm8State.IsAvailable(AvailableEnum.ALLOW_PAYMENT_TRACKER) && estData.PaymentTracker.Generated)
            {
                var addedReports = new Core.Sys.SysDictionary<string>();
                IReportTemplate reportTemplate = estData.Xm8State.CoreTables.ReportTemplate;
                Core.Interface.ITables.ReportTemplateSelectionItem item;
                
                foreach (var rptName in GetPTReportsWithAdditionalOpts(estData.Info.ProfileCode))
                {
                    item = new Core.Interface.ITables.ReportTemplateSelectionItem()
                        {
                            Name = rptName,
                            Type = TemplateTypeEnum.PAYMENT_TRACKER,
                            Desc = reportTemplate.GetReportDesc(rptName),
                            Permanent = true
                        };

                    AddItemToFilter(item, filter, addedReports);
                }

                foreach (var rptName in GetPTReportsWithFilterOpts(estData.Info.ProfileCode))
                {
                    item = new Core.Interface.ITables.ReportTemplateSelectionItem()
                        {
                            Name = rptName,
                            Type = TemplateTypeEnum.PAYMENT_TRACKER,
                            Desc = reportTemplate.GetReportDesc(rptName),
                            Permanent = true
                        };

                    AddItemToFilter(item, filter, addedReports);
                }

                foreach (var rptName in GetPTReportsWithNoOpts(estData.Info.ProfileCode))
                {
                    item = new Core.Interface.ITables.ReportTemplateSelectionItem()
                    {
                        Name = rptName,
                        Type = TemplateTypeEnum.PAYMENT_TRACKER,
                        Desc = reportTemplate.GetReportDesc(rptName),
                        Permanent = true
                    };

                    AddItemToFilter(item, filter, addedReports);
                }
                Core.Interface.ITables.ReportTemplateSelectionItem paymentReportItem;

                // As in the async path, the payment detail report depends on non-voided payments
                // and comes last.
                if (estData.PaymentTracker.HasNonVoidedPayments())
                {
                    paymentReportItem = new Core.Interface.ITables.ReportTemplateSelectionItem()
                        {
                            Name = PrintLib.PAYMENT_REPORT,
                            Type = TemplateTypeEnum.PAYMENT_TRACKER,
                            Desc = Ixrerio.Data.Res.RS.PMT_TRACKER_PMNT_DETAIL_REPORT,
                            Permanent = true
                        };

                    AddItemToFilter(paymentReportItem, filter, addedReports);
                }    
            }
        }

        /// <summary>
        /// Returns ".pdf" and the PDF description for every format value.
        /// </summary>
        public static void GetFormatInformation(PrintFormat format, out string filterDesc, out string fileExtension)
        {
            fileExtension = ".pdf";
            filterDesc = Ixrerio.Data.Res.RS.PRINT_UI_PDF;
        }

        /// <summary>
        /// Replaces any existing attachments with this single file, sends the mail, then deletes
        /// the file whether or not sending succeeded. Returns the send result.
        /// </summary>
        public static bool AttachReportToEmail(string fileName, Core.Sys.MailParams mailParams)
        {
            mailParams.Attachments = new string[] { fileName };
            bool returnCode =  Mail.SendMail(mailParams);
            SysFile.SafeDeleteFile(fileName);
            return returnCode;
        }
    }
}
