/*
 * Turns an estimate's data into printable report output. The RunDataEngine overloads resolve a
 * template name or record, switch on its ReportGeneration kind and run either a ParseTemplate
 * (section/token/data-path) or a PDFMappingTemplate over the estimate. Each hands the filled
 * template back through an out parameter. Callers add these templates to a print-options object,
 * which carries state across the later calls. CreateSingleReportFile turns each template's
 * documents into Report objects, RenderReports merges their margins, and Render passes them to
 * Print.Print.RenderReports and records the output file in PrintFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Sketch.CoreEnumerations;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project;
using Jalterel.Core.Project.AnswerBase;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.CustomForms;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Report.Print;
using Jalterel.Core.Report.PDFMapping;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Report

{
    public static partial class CorePrintLib
    {        
        #region Public Methods

        /// <summary>
        /// Picks the image page template ID from the estimate's image options. A designated
        /// template ID wins outright. Otherwise the result depends on images per page, layout and
        /// the two detail flags. Example: one image per page, layout "Landscape", detail on and
        /// separated-page off gives "1PG_LNDSCP_DETAIL".
        /// </summary>
        public static string GetImageTemplate(EstDataBase estData)
        {
            IImageOptsSetting imageOpts = estData.Estimate.Setting.ImageOpts;
            if (imageOpts.HasDesignatedImageTemplate())
            {
                return imageOpts.ImageTemplateID;
            }

            string imageLayout = imageOpts.ImageLayout;
            bool bImageDetailOnSeparatedPage = imageOpts.ImageDetailOnSeparatedPage;
            bool bImageDetail = imageOpts.ImageDetail;


            // Counts of 0 and 1 share the single-image branch. Any count other than 0, 1, 2, 4 or
            // 8 falls back to "1PG_PORTRAIT".
            switch (estData.Estimate.Setting.ImageOpts.ImageNumberPerPage)
            {
                case 0:
                case 1:
                    switch (imageLayout)
                    {
                        // An empty layout string is handled the same as "Portrait".
                        case "":
                        case "Portrait":
                            if (bImageDetail)
                            {
                                if (!bImageDetailOnSeparatedPage)
                                    return "1PG_PORTRAIT_DETAIL";
                                else
                                    return "1PG_PORTRAIT_DETAIL_SEP";
                            }
                            else
                                return "1PG_PORTRAIT";
                        case "Landscape":
                            if (bImageDetail)
                            {
                                if (!bImageDetailOnSeparatedPage)
                                    return "1PG_LNDSCP_DETAIL";
                                else
                                    return "1PG_LNDSCP_DETAIL_SEP";
                            }
                            else
                                return "1PG_LNDSCP";

                        // An unrecognised layout string ignores both detail flags and returns the
                        // plain portrait ID.
                        default:
                            return "1PG_PORTRAIT";
                    }

                // With two images per page the layout option is not consulted, so every result is
                // a portrait ID.
                case 2:
                    if (bImageDetail)
                    {
                        if (!bImageDetailOnSeparatedPage)
                            return "2PG_PORTRAIT_DETAIL";
                        else
                            return "2PG_PORTRAIT_DETAIL_SEP";
                    }
                    else
                        return "2PG_PORTRAIT";

                // For four per page the separated-page flag is ignored and detail always yields
                // the _SEP ID. Example: detail on with separated-page off still gives
                // "4PG_LNDSCP_DETAIL_SEP".
                case 4:
                    if (bImageDetail == false)
                    {
                        return "4PG_LNDSCP";
                    }
                    else
                    {
                        return "4PG_LNDSCP_DETAIL_SEP";
                    }

                // As with four per page, detail always maps to the separated-page variant here,
                // and the layout option is not read.
                case 8:
                    if (bImageDetail == false)
                    {
                        return "8PG_PORTRAIT";
                    }
                    else
                    {
                        return "8PG_PORTRAIT_DETAIL_SEP";
                    }

                default:
                    return "1PG_PORTRAIT";
            }
        }

        /// <summary>
        /// Shorthand for GeneratePaymentReport with a fixed report name and Letter page size. It
        /// returns the same zipped bytes, or null.
        /// </summary>
        public static byte[] GenerateBraveBexFinalDraft(ICurrentCultureInfo currentCultureInfo, EstDataBase estData, string currentUICulture, IFormsDataFactory formsDataFactory)
        {
            return GeneratePaymentReport(currentCultureInfo, estData, "FINAL_DRAFT_BRAVEBEX", currentUICulture, formsDataFactory, PageSize.Letter);
        }

        /// <summary>
        /// Runs the named template without UI, renders it to a file and returns that file as the
        /// single entry of an in-memory zip archive. Returns null when the template run fails, when
        /// rendering reports failure or leaves no file on disk, or when any zipping step throws.
        /// </summary>
        public static byte[] GeneratePaymentReport(ICurrentCultureInfo currentCultureInfo, EstDataBase estData, string reportName, string currentUICulture, IFormsDataFactory formsDataFactory, PageSize pageSize)
        {
            ParseTemplate resultTemplate;
            // The payment report runs with no UI, accumulates, and keeps the current print
            // filters, which the caller may have narrowed to the paid coverages.
            // printingFromPaymentTracker is true.
            if (RunDataEngine(currentCultureInfo, estData, null, null, null, true, true, reportName, null, false, false, out resultTemplate, currentUICulture, null, formsDataFactory, null, pageSize, true))
            {
                // Format File sends RenderReports to its default branch, so success depends only
                // on Render producing a file with an Ok status. No preview or printer handler is
                // involved.
                PrintLibOptions printLibOptions = new PrintLibOptions(currentUICulture);
                printLibOptions.AddTemplate(resultTemplate);
                printLibOptions.Format = PrintFormat.File;
                printLibOptions.LetterHead = LetterHeadEnum.LetterHead;
                // The provider must be assigned before Culture and ProfileCode, because both are
                // read from it.
                printLibOptions.Provider = estData.GetGeneralDataProvider();
                printLibOptions.Culture = printLibOptions.Provider.GetCultureCode();
                printLibOptions.ProfileCode = printLibOptions.Provider.GetProfileCode();

                // With these arguments the call binds to the IPrintLibOptions overload, which
                // dispatches on options.Type. File.Exists additionally requires the reported
                // PrintFile to be present on disk.
                if (CreateSingleReportFile(currentCultureInfo, printLibOptions, pageSize)
                    && File.Exists(printLibOptions.PrintFile))
                {
                    try
                    {
                        byte[] rawBytes;
                        using (var memoryStream = new System.IO.MemoryStream())
                        {
                            // leaveOpen is true so the memory stream survives the archive's
                            // disposal. The archive must be disposed before ToArray, because the
                            // zip's closing directory is written only at that point.
                            using (ZipArchive archive = new System.IO.Compression.ZipArchive(memoryStream, System.IO.Compression.ZipArchiveMode.Update, true))
                            {
                                using (FileStream fileStream = System.IO.File.Open(printLibOptions.PrintFile, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    // The entry is named after the print file's name alone,
                                    // without its directory.
                                    var fileInArchive = archive.CreateEntry(System.IO.Path.GetFileName(printLibOptions.PrintFile));
                                    using (var entryStream = fileInArchive.Open())
                                    {
                                        fileStream.CopyTo(entryStream);
                                    }
                                }
                            }

                            rawBytes = memoryStream.ToArray();
                        }
                        return rawBytes;
                    }
                    catch { }
                }
            }

            return null;
        }
         
        /// <summary>
        /// Forwards to the name-based IParser overload with print filters left as they are and
        /// printingFromPaymentTracker false.
        /// </summary>
        public static bool RunDataEngine(ICurrentCultureInfo currentCultureInfo, IFormsDataFactory formsDataFactory, EstDataBase estData,
            PrintProgressInit progInit, PrintProgressHandler progStep, PrintProgressHandler progClose, 
            bool noUI, bool? accumulate, string templateName, PaperOrientation? orientation,
            bool useDefaultAbSettings,
            out IParser resultTemplate, 
            string currentUICulture, List<string> restrictedSelections, PageSize pageSize)

        {
            return RunDataEngine(currentCultureInfo, formsDataFactory, estData,
            progInit, progStep, progClose, 
            noUI, accumulate, templateName, orientation,
            useDefaultAbSettings, false,
            out resultTemplate, 
            currentUICulture, restrictedSelections, pageSize, false);
        }
        
        /// <summary>
        /// Same as the overload above but starts from an already loaded template record. It
        /// forwards with clearPrintFilters and printingFromPaymentTracker both false.
        /// </summary>
        public static bool RunDataEngine(ICurrentCultureInfo currentCultureInfo, IFormsDataFactory formsDataFactory, EstDataBase estData,
            PrintProgressInit progInit, PrintProgressHandler progStep, PrintProgressHandler progClose, 
            bool noUI, bool? accumulate, IReportTemplateDocRec record, PaperOrientation? orientation,
            bool useDefaultAbSettings,
            out IParser resultTemplate, 
            string currentUICulture, List<string> restrictedSelections, PageSize pageSize)
        {
            return RunDataEngine(currentCultureInfo, formsDataFactory, estData,
            record, 
            progInit, progStep, progClose, 
            noUI, accumulate, orientation,
            useDefaultAbSettings, false,
            out resultTemplate, 
            currentUICulture, restrictedSelections, pageSize, false);
        }
        
        /// <summary>
        /// Forwards to the name-based ParseTemplate overload with clearPrintFilters false and
        /// printingFromPaymentTracker false.
        /// </summary>
        public static bool RunDataEngine(
           ICurrentCultureInfo currentCultureInfo,
           EstDataBase estData,
           PrintProgressInit progInit, PrintProgressHandler progStep, PrintProgressHandler progClose, 
           bool noUI, bool? accumulate, string templateName, PaperOrientation? orientation,
           bool useDefaultAbSettings,
           out ParseTemplate resultTemplate, 
           string currentUICulture, 
           List<string> restrictedSelections,  IFormsDataFactory formsDataFactory,
           CreateXVABDelegate createXVAB, PageSize pageSize)
        {
            return RunDataEngine(currentCultureInfo, estData,
            progInit, progStep, progClose, 
            noUI, accumulate, templateName, orientation,
            useDefaultAbSettings, false,
            out resultTemplate, 
            currentUICulture, 
            restrictedSelections,  formsDataFactory,
            createXVAB, pageSize, false);
        }
        
        public static bool RunDataEngine(
           ICurrentCultureInfo currentCultureInfo,
           EstDataBase estData,
           PrintProgressInit progInit, PrintProgressHandler progStep, PrintProgressHandler progClose, 
           bool noUI, bool? accumulate, IReportTemplateDocRec reportTemplateDocRec, PaperOrientation? orientation,
           bool useDefaultAbSettings,
           out IParser resultTemplate, 
           string currentUICulture, 
           List<string> restrictedSelections,  IFormsDataFactory formsDataFactory,
           CreateXVABDelegate createXVAB, PageSize pageSize)
        {
            // Dispatches on how the record generates its report. The record must be non-null here
            // because its ReportGeneration is read directly.
            ReportGenerationTypeEnum reportType = reportTemplateDocRec.ReportGeneration;

            switch ((ReportGenerationTypeEnum)reportType)
            {
                // Section/token templates run through the ParseTemplate engine. Success needs both
                // a true result and a non-null template.
                case ReportGenerationTypeEnum.SectionTokenDataPath:
                {
                    ParseTemplate pResultTemplate = null;
                    bool bResult = RunDataEngine(currentCultureInfo, estData,
                                 progInit, progStep, progClose,
                                 noUI, accumulate, reportTemplateDocRec, orientation,
                                 useDefaultAbSettings, false, out pResultTemplate,
                                 currentUICulture, restrictedSelections,
                                 formsDataFactory, createXVAB, pageSize, false);
                    resultTemplate = pResultTemplate;
                    return (bResult && resultTemplate != null);
                }
                // PDF-mapping templates ignore accumulate, orientation, restricted selections,
                // createXVAB and page size. Only the progress handlers, noUI and the UI culture
                // reach the mapping run.
                case ReportGenerationTypeEnum.PDFMapping:
                {
                    PDFMappingTemplate pResultTemplate = null;
                    bool bResult = RunDataEngine(currentCultureInfo, formsDataFactory, estData, reportTemplateDocRec, progInit, progStep, progClose, noUI, currentUICulture, out pResultTemplate);
                    resultTemplate = pResultTemplate;
                    return (bResult && resultTemplate != null);
                }
                // Any other generation kind yields false with a null template.
                default:
                    resultTemplate = null;
                    return false;
            }
        }

        /// <returns>true if the run was successful
        /// </returns>
        public static bool RunDataEngine(
            ICurrentCultureInfo currentCultureInfo,
            EstDataBase estData,
            PrintProgressInit progInit, PrintProgressHandler progStep, PrintProgressHandler progClose, 
            bool noUI, bool? accumulate, string templateName, PaperOrientation? orientation,
            bool useDefaultAbSettings, bool clearPrintFilters,
            out ParseTemplate resultTemplate,
            string currentUICulture, 
            List<string> restrictedSelections,
            IFormsDataFactory formsDataFactory,
            CreateXVABDelegate createXVAB, PageSize pageSize, bool printingFromPaymentTracker = false)
        {
            // retrieve report and answers
            IReportTemplateDocRec record = estData.GetGeneralDataProvider().GetReportTemplateDataProvider().GetReportTemplateDocRec(templateName);
            // This passes on printingFromPaymentTracker as the caller gave it.
            return RunDataEngine(currentCultureInfo, estData,
            progInit, progStep, progClose, 
            noUI, accumulate, record, orientation,
            useDefaultAbSettings, clearPrintFilters,
            out resultTemplate,
            currentUICulture, restrictedSelections, formsDataFactory,
            createXVAB, pageSize, printingFromPaymentTracker);
        }

        /// <summary>
        /// Core ParseTemplate run. It builds a parser from the record's ReportDoc2, attaches
        /// progress callbacks when a UI is present, sets run options and calls Run, optionally
        /// blanking print filters for the duration. Returns false with a null template when the
        /// record is null or its Doc is not a ReportDoc2.
        /// </summary>
        public static bool RunDataEngine(
            ICurrentCultureInfo currentCultureInfo,
            EstDataBase estData,
            PrintProgressInit progInit, PrintProgressHandler progStep, PrintProgressHandler progClose, 
            bool noUI, bool? accumulate, IReportTemplateDocRec reportTemplateDocRec, PaperOrientation? orientation,
            bool useDefaultAbSettings, bool clearPrintFilters,
            out ParseTemplate resultTemplate,
            string currentUICulture, 
            List<string> restrictedSelections,
            IFormsDataFactory formsDataFactory,
            CreateXVABDelegate createXVAB, PageSize pageSize, bool printingFromPaymentTracker = false)
        {
            IProjectSetting projectSetting = estData.Estimate.Setting;
            // Snapshots the whole project setting before anything changes, so the filter fields
            // can be copied back after the run.
            IProjectSetting oldProjectSetting = estData.CreateNewProjectSetting();
            projectSetting.CopyTo(oldProjectSetting);
            IPrintOptionSettings printOpts = projectSetting.PrintOpts;
            // Clearing turns off activity, category, coverage and general filter selection, turns
            // off all three note kinds, and forces line numbers on, so the run is not narrowed by
            // the user's print filters.
            if (clearPrintFilters)
            {
                projectSetting.PrintActivities.Select = false;
                projectSetting.PrintCategories.CategorySelect = false;
                projectSetting.CoverageTypes.CoverageSelect = false;
                projectSetting.PrintFilters.FilterSelected = false;
                printOpts.PTIncludeLINotes = false;
                printOpts.PTIncludeSystemNotes = false;
                printOpts.PTIncludeInternalNotes = false;
                printOpts.PTIncludeLineNumbers = true;
            }

            bool bResult = true;
            // The null-conditional access plus the as-cast fold a null record, a null Doc and a
            // Doc of another type into the same false result.
            ReportDoc2 reportDoc = reportTemplateDocRec?.Doc as ReportDoc2;
            if (reportDoc == null)
            {
                resultTemplate = null;
                bResult = false;
            }
            else
            {
                ReportDocExt reportDocExt = new ReportDocExt(currentCultureInfo, reportDoc);
                resultTemplate = new ParseTemplate(currentCultureInfo, estData, reportDocExt, true, currentUICulture, formsDataFactory, createXVAB, pageSize, printingFromPaymentTracker);
                // With a UI, the init and step handlers are stored and subscribed to the parser's
                // events. The close handler is only stored, not subscribed. With noUI none of the
                // three is attached.
                if (!noUI)
                {
                    // Setting callback to the parser
                    resultTemplate.ProgressInitHandler = progInit;
                    resultTemplate.ProgressInit += resultTemplate.ProgressInitHandler;
                    resultTemplate.ProgressStepHandler = progStep;
                    resultTemplate.ProgressStep += resultTemplate.ProgressStepHandler;
                    resultTemplate.ProgressCloseHandler = progClose;

                }

            }
            if (bResult)
            {
                resultTemplate.NoUI = noUI;
                // A null orientation leaves the parser's own orientation unchanged.
                if (orientation != null)
                {
                    resultTemplate.Orientation = orientation.Value;
                }
                // The restricted selections list is handed over as given, including null.
                resultTemplate.RestrictedSelections = restrictedSelections;

                //if this is quality review report, then we need to include quality review notes.
                TemplateTypeEnum templateType = reportTemplateDocRec.Type;
                // Only QualityReview templates turn quality review notes on; every other type sets
                // the flag to false.
                resultTemplate.IncludeQualityReviewNotes = templateType == TemplateTypeEnum.QualityReview;

                // A null accumulate is resolved from the template type. Estimate gives true and
                // forces useDefaultAbSettings off; any other type gives false and keeps the
                // caller's useDefaultAbSettings. An explicit true or false is used exactly as
                // passed.
                if (accumulate == null)
                {
                    bool isStdFW = (templateType == TemplateTypeEnum.Estimate);
                    accumulate = isStdFW;
                    if (isStdFW == true)
                    {
                        useDefaultAbSettings = false;
                    }
                }
                resultTemplate.Run(accumulate.GetValueOrDefault(), useDefaultAbSettings);
            }

            // Only the eight fields changed above are copied back from the snapshot. The copy-back
            // follows Run's return, so the filters stay cleared only while the run is in progress.
            if (clearPrintFilters)
            {
                projectSetting.PrintActivities.Select = oldProjectSetting.PrintActivities.Select;
                projectSetting.PrintCategories.CategorySelect = oldProjectSetting.PrintCategories.CategorySelect;
                projectSetting.CoverageTypes.CoverageSelect = oldProjectSetting.CoverageTypes.CoverageSelect;
                projectSetting.PrintFilters.FilterSelected = oldProjectSetting.PrintFilters.FilterSelected;
                printOpts.PTIncludeLINotes = oldProjectSetting.PrintOpts.PTIncludeLINotes;
                printOpts.PTIncludeSystemNotes = oldProjectSetting.PrintOpts.PTIncludeSystemNotes;
                printOpts.PTIncludeInternalNotes = oldProjectSetting.PrintOpts.PTIncludeInternalNotes;
                printOpts.PTIncludeLineNumbers = oldProjectSetting.PrintOpts.PTIncludeLineNumbers;
            }
            return bResult;
        }

        /// <summary>
        /// Looks up the template by name and runs it on the ParseTemplate path with no createXVAB
        /// delegate. An unknown name returns false with a null template.
        /// </summary>
        public static bool RunDataEngine(ICurrentCultureInfo currentCultureInfo, IFormsDataFactory formsDataFactory, EstDataBase estData,
          PrintProgressInit progInit, PrintProgressHandler progStep, PrintProgressHandler progClose, 
          bool noUI, bool? accumulate, string templateName, PaperOrientation? orientation,
          bool useDefaultAbSettings, bool clearPrintFilters, out ParseTemplate resultTemplate, string currentUICulture,
          List<string> restrictedSelections, PageSize pageSize, bool printingFromPaymentTracker = false)
        {
            IReportTemplateDocRec reportTemplateDocRec = estData.GetGeneralDataProvider().GetReportTemplateDataProvider().GetReportTemplateDocRec(templateName);
            if (reportTemplateDocRec == null)
            {
                resultTemplate = null;
                return false;
            }

            return RunDataEngine(currentCultureInfo, estData, progInit, progStep, progClose, noUI, accumulate, reportTemplateDocRec, orientation, useDefaultAbSettings, clearPrintFilters, out resultTemplate, currentUICulture, restrictedSelections, formsDataFactory, null, pageSize, printingFromPaymentTracker);
        }

        /// <summary>
        /// Looks up the template by name and hands the record to the dispatching overload below.
        /// The caller's clearPrintFilters and printingFromPaymentTracker values are kept.
        /// </summary>
        public static bool RunDataEngine(ICurrentCultureInfo currentCultureInfo, IFormsDataFactory formsDataFactory, EstDataBase estData,
          PrintProgressInit progInit, PrintProgressHandler progStep, PrintProgressHandler progClose, 
          bool noUI, bool? accumulate, string templateName, PaperOrientation? orientation,
          bool useDefaultAbSettings, bool clearPrintFilters, out IParser resultTemplate, string currentUICulture,
          List<string> restrictedSelections, PageSize pageSize, bool printingFromPaymentTracker = false)
        {
            IReportTemplateDocRec reportTemplateDocRec = estData.GetGeneralDataProvider().GetReportTemplateDataProvider().GetReportTemplateDocRec(templateName);
            if (reportTemplateDocRec == null)
            {
                resultTemplate = null;
                return false;
            }
            return RunDataEngine(currentCultureInfo, formsDataFactory, estData, reportTemplateDocRec, progInit, progStep, progClose, noUI, accumulate, orientation,
                    useDefaultAbSettings, clearPrintFilters, out resultTemplate, currentUICulture,
                    restrictedSelections, pageSize, printingFromPaymentTracker);
        }

        public static bool RunDataEngine(ICurrentCultureInfo currentCultureInfo, IFormsDataFactory formsDataFactory, EstDataBase estData,
          IReportTemplateDocRec record, PrintProgressInit progInit, PrintProgressHandler progStep, PrintProgressHandler progClose, 
          bool noUI, bool? accumulate, PaperOrientation? orientation,
          bool useDefaultAbSettings, bool clearPrintFilters, out IParser resultTemplate, string currentUICulture,
          List<string> restrictedSelections, PageSize pageSize, bool printingFromPaymentTracker = false)
        {
            // Same dispatch as the earlier record overload, but clearPrintFilters and
            // printingFromPaymentTracker reach the ParseTemplate run, and createXVAB is always
            // null. The record must be non-null because ReportGeneration is read first.
            ReportGenerationTypeEnum reportType = record.ReportGeneration;

            switch ((ReportGenerationTypeEnum)reportType)
            {
                case ReportGenerationTypeEnum.SectionTokenDataPath:
                {
                    ParseTemplate pResultTemplate = null;
                    bool bResult = RunDataEngine(currentCultureInfo, estData, progInit, progStep, progClose, noUI, accumulate, record, orientation,
                                    useDefaultAbSettings, clearPrintFilters, out pResultTemplate, currentUICulture,
                                    restrictedSelections, formsDataFactory, null, pageSize, printingFromPaymentTracker);
                    resultTemplate = pResultTemplate;
                    return (bResult && resultTemplate != null);
                }
                // The PDF-mapping run does not receive clearPrintFilters,
                // printingFromPaymentTracker, accumulate or orientation.
                case ReportGenerationTypeEnum.PDFMapping:
                {
                    PDFMappingTemplate pResultTemplate = null;
                    bool bResult = RunDataEngine(currentCultureInfo, formsDataFactory, estData, record, progInit, progStep, progClose, noUI, currentUICulture, out pResultTemplate);
                    resultTemplate = pResultTemplate;
                    return (bResult && resultTemplate != null);
                }
                default:
                    resultTemplate = null;
                    return false;
            }
        }

        /// <summary>
        /// Shortest form: runs the named template with no UI and with accumulate null, so the
        /// Estimate-type rule in the core run decides accumulation.
        /// </summary>
        public static bool RunDataEngine(ICurrentCultureInfo currentCultureInfo, IFormsDataFactory formsDataFactory, EstDataBase estData,
           string templateName, out IParser resultTemplate, PageSize pageSize)
        {
            return RunDataEngine(currentCultureInfo, formsDataFactory, estData, true, null, templateName, out resultTemplate, pageSize);
        }


        /// <returns>true if the run was successful
        /// </returns>
        public static bool RunDataEngine(
            ICurrentCultureInfo currentCultureInfo, IFormsDataFactory formsDataFactory,
            EstDataBase estData, bool noUI, bool? accumulate, string templateName, out IParser resultTemplate, PageSize pageSize)
        {
            // retrieve report and answers
            IReportTemplateDocRec reportTemplateDocRec = estData.GetGeneralDataProvider().GetReportTemplateDataProvider().GetReportTemplateDocRec(templateName);
            // An unknown template name gives false with a null template before any dispatch.
            if (reportTemplateDocRec == null)
            {
                resultTemplate = null;
                return false;
            }
            else
            {
                ReportGenerationTypeEnum reportType = reportTemplateDocRec.ReportGeneration;

                switch ((ReportGenerationTypeEnum)reportType)
                {
                    case ReportGenerationTypeEnum.SectionTokenDataPath:
                        {
                            ParseTemplate pResultTemplate;
                            // This path passes no progress handlers, orientation, UI culture or
                            // restricted selections, sets useDefaultAbSettings to true and leaves
                            // print filters untouched. For an Estimate-type template the core run
                            // switches useDefaultAbSettings back off.
                            bool bResult = RunDataEngine(currentCultureInfo, estData, null, null, null, noUI, accumulate, reportTemplateDocRec, null, true, false, out pResultTemplate, null, null, formsDataFactory, null, pageSize, false);

                            resultTemplate = pResultTemplate;
                            if (bResult)
                            {
                                return true;
                            }
                            // A failed run breaks out of the switch, so the out value assigned
                            // just above is replaced by null below.
                            break;
                        }
                    case ReportGenerationTypeEnum.PDFMapping:
                        {
                            PDFMappingTemplate pResultTemplate;
                            // The UI culture handed to the mapping template is null on this path.
                            bool bResult = RunDataEngine(currentCultureInfo, formsDataFactory, estData, reportTemplateDocRec, noUI, null, out pResultTemplate);

                            resultTemplate = pResultTemplate;
                            if (bResult)
                            {
                                return true;
                            }
                            break;
                        }
                }
                
                // Reached for failed runs and for generation kinds other than the two handled
                // above.
                resultTemplate = null;
                return false;
            }
        }

        /// <summary>
        /// Runs a PDF-mapping template with no progress handlers attached.
        /// </summary>
        public static bool RunDataEngine(ICurrentCultureInfo currentCultureInfo, IFormsDataFactory formsDataFactory, EstDataBase estData, IReportTemplateDocRec reportTemplateDocRec, bool noUI, string currentUICulture, out PDFMappingTemplate resultTemplate)
        {
            return RunDataEngine(currentCultureInfo, formsDataFactory, estData, reportTemplateDocRec, null, null, null, noUI, currentUICulture, out resultTemplate);
        }

        public static bool RunDataEngine(
            ICurrentCultureInfo currentCultureInfo, IFormsDataFactory formsDataFactory, EstDataBase estData,
            IReportTemplateDocRec reportTemplateDocRec,
            PrintProgressInit progInit, PrintProgressHandler progStep, PrintProgressHandler progClose, 
            bool noUI, string currentUICulture, out PDFMappingTemplate resultTemplate)
        {
            // Exceptions from the cast, a null record, template construction or Run all end as
            // false with a null template. Success therefore means Run finished without throwing.
            try
            {
                // A direct cast: a Doc of another type throws and is caught below rather than
                // producing null.
                PDFMapReportDoc reportDoc = (PDFMapReportDoc)reportTemplateDocRec.Doc;

                if (reportTemplateDocRec.ReportGeneration == ReportGenerationTypeEnum.PDFMapping &&
                    reportDoc != null)
                {
                    resultTemplate = new PDFMappingTemplate(currentCultureInfo, formsDataFactory, reportDoc, estData, currentUICulture) { NoUI = noUI};

                    // Handlers are attached only when supplied. Unlike the ParseTemplate path,
                    // they are attached even when noUI is true.
                    if (null != progInit) resultTemplate.ProgressInitHandler = progInit;
                    if (null != progStep) resultTemplate.ProgressStepHandler = progStep;
                    if (null != progClose) resultTemplate.ProgressCloseHandler = progClose;

                    resultTemplate.Run();
                    
                    return true;
                }
            }
            catch
            {
                resultTemplate = null;
                return false;
            }

            // Not supporting any other type of templates yet
            resultTemplate = null;
            // Reached when the record's kind is not PDFMapping or its Doc is null.
            return false;
        }


        #endregion

        #region Core Print Engine (Formerly Print Library)

        /// <summary>
        /// Prints the report file specified in the options object.
        /// </summary>
        /// <param name="options">The print library options.</param>
        /// <returns>True if render was successfull.</returns>
        public static bool RunPrintEngine(ICurrentCultureInfo currentCultureInfo, IPrintLibOptions options, string printFile)
        {
            // Dispatches on options.Type and requires the options object to be of the matching
            // concrete class. A mismatch, or any other type, returns false without printing.
            switch (options.Type)
            {
                case ReportGenerationTypeEnum.SectionTokenDataPath:
                    PrintLibOptions printLibOptions = options as PrintLibOptions;
                    return (printLibOptions == null)? false : RunPrintEngine(currentCultureInfo, printLibOptions, printFile);
                case ReportGenerationTypeEnum.PDFMapping:
                    PrintLibOptionsPDFMappingTemplate printLibPdfTempOptions = options as PrintLibOptionsPDFMappingTemplate;
                    return (printLibPdfTempOptions == null)? false : RunPrintEngine(currentCultureInfo, printLibPdfTempOptions, printFile);
            }
            return false;
        }


        /// <summary>
        /// Same type-to-class dispatch as RunPrintEngine. The section/token path renders with no
        /// watermarks.
        /// </summary>
        public static bool CreateSingleReportFile(ICurrentCultureInfo currentCultureInfo, IPrintLibOptions options, PageSize pageSize)
        {
            switch (options.Type)
            {
                case ReportGenerationTypeEnum.SectionTokenDataPath:
                    PrintLibOptions printLibOptions = options as PrintLibOptions;
                    return (printLibOptions == null) ? false : CreateSingleReportFile(currentCultureInfo, printLibOptions, null, null, pageSize);
                case ReportGenerationTypeEnum.PDFMapping:
                    PrintLibOptionsPDFMappingTemplate printLibOptionsPDFMapTemplate = options as PrintLibOptionsPDFMappingTemplate;
                    return (printLibOptionsPDFMapTemplate == null)? false : CreateSingleReportFile(currentCultureInfo, printLibOptionsPDFMapTemplate);
            }
            return false;
        }


        /// <summary>
        /// Creates a single report file from all the option's ResultDocs.
        /// </summary>
        /// <returns>true if successful.</returns>
        public static bool CreateSingleReportFile(ICurrentCultureInfo currentCultureInfo, PrintLibOptions options, string longAngledWaterMark, string shortAngledWaterMark, PageSize pageSize)
        {
            // Resets the output fields first, so values from an earlier call on the same options
            // do not survive a failed run. CompleteReports is not cleared here; new reports are
            // appended to it below.
            options.PrintFile = "";
            options.ReportDesc = "";
            options.TopList.Clear();
            options.PLType = false;

            // With no templates nothing is rendered, and PrintFile stays empty.
            if (options.ResultTemplates == null || options.ResultTemplates.Count < 1)
            {
                return false;
            }

            IList<Report> resultantReport = new List<Report>(options.ResultTemplates.Count);

            Report rpt;
            // Each non-null template can yield up to five reports, added in the order main, image,
            // takeoff, sketch, roof annotations.
            foreach (ParseTemplate resultTemplate in options.ResultTemplates)
            {
                if (resultTemplate == null)
                    continue;

                // Reset for each template, so with page-one letterhead the first existing document
                // of every template gets the letterhead option, not only the first document
                // overall.
                bool isFirstDoc = true;

                // set the callbacks into each result template
                resultTemplate.CopyPrintProgressMethods(options);
                //The order that the documents are added to resultantReport by does matter
                //specifically resultTemplate.ResultDocExt -- must go first, then resultTemplate.ResultImageDocExt,
                //else attachments will not be in correct order in PDF output!
                rpt = GetCompleteRpt(currentCultureInfo, resultTemplate.ResultDocExt, options, false, ref isFirstDoc);

                if (rpt != null)
                {
                    // The main report always gets the options' letterhead setting, whatever
                    // GetCompleteRpt decided.
                    rpt.LetterHeadOption = options.LetterHead;
                    // ReportDesc ends up holding the description of the last template whose main
                    // report exists.
                    options.ReportDesc = Report.GetDisplayString(rpt.ReportDesc, options.Culture);
                }
                Report rptImage = GetCompleteRpt(currentCultureInfo, resultTemplate.ResultImageDocExt, options, false, ref isFirstDoc);
                Report rptTakeoff = GetCompleteRpt(currentCultureInfo, resultTemplate.ResultTakeoffDocExt, options, false, ref isFirstDoc);
                // Only the sketch document is flagged as a sketch.
                Report rptSketch = GetCompleteRpt(currentCultureInfo, resultTemplate.ResultSketchDocExt, options, true, ref isFirstDoc);
                Report roofAnnotations = GetCompleteRpt(currentCultureInfo, resultTemplate.ResultRoofAnnotationsDocExt, options, false, ref isFirstDoc);

                // Any template whose main document is a price list marks the whole run as a price
                // list. RenderReports then clears TopList in preview mode.
                if (resultTemplate.ResultDocExt != null && resultTemplate.ResultDocExt.DefinitionDocType == DefinitionTypeEnum.PriceList)
                {
                    options.PLType = true;
                }

                options.Provider.SetApplicationCollect(true);

                if (rpt != null)
                    resultantReport.Add(rpt);
                if (rptImage != null)
                    resultantReport.Add(rptImage);
                if (rptTakeoff != null)
                    resultantReport.Add(rptTakeoff);
                if (rptSketch != null)
                    resultantReport.Add(rptSketch);
                if (roofAnnotations != null)
                    resultantReport.Add(roofAnnotations);
            }

            // Appending after the loop keeps the per-template order built above.
            options.CompleteReports.AddRange(resultantReport);
            return RenderReports(currentCultureInfo, options, longAngledWaterMark, shortAngledWaterMark, pageSize);
        }


        public static bool CreateSingleReportFile(ICurrentCultureInfo currentCultureInfo, PrintLibOptionsPDFMappingTemplate options)
        {
            // Only copies each template's progress callbacks. The mapping templates have already
            // been run, and rendering reads their Mapping objects.
            foreach(PDFMappingTemplate resultTemplate in options.ResultTemplates)
            {
                if (resultTemplate == null)
                    continue;

                // set the callbacks into each result template
                resultTemplate.CopyPrintProgressMethods(options);
            }            

            return RenderReports(currentCultureInfo, options);
        }

        /// <summary>
        /// Renders the PrintLibOption's CompletReports.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>True if succssfull.</returns>
        public static bool RenderReports(ICurrentCultureInfo currentCultureInfo, PrintLibOptions options, PageSize pageSize)
        {
           // Renders with no watermarks.
           return RenderReports(currentCultureInfo, options, null, null, pageSize);
        }
        
        /// <summary>
        /// Renders the PrintLibOption's CompletReports.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>True if succssfull.</returns>
        public static bool RenderReports(ICurrentCultureInfo currentCultureInfo, PrintLibOptions options, string longAngledWaterMark, string shortAngledWaterMark, PageSize pageSize)
        {
            bool rtnVal = false;
            // Starts from all-zero margins, which CompareMargins treats as meaning no report has
            // been merged yet.
            InchMargins printerMargins = new InchMargins(0, 0, 0, 0);

            foreach (Report r in options.CompleteReports)
            {
                CompareMargins(r, ref printerMargins);
            }
            options.Margins = printerMargins;

            // Preview succeeds on a successful render and then calls the preview handler if one is
            // set. Print and PrintNoUI return the printer handler's result, so with no handler
            // they return false even after a good render. Any other format returns the render
            // result alone.
            switch (options.Format)
            {
                case PrintFormat.Preview:
                    // For price-list runs the top list is emptied before a preview is rendered.
                    if (options.PLType)
                    {
                        options.TopList.Clear();
                    }
                    if (Render(currentCultureInfo, options, longAngledWaterMark, shortAngledWaterMark, pageSize))
                    {
                        rtnVal = true;
                        if (options.Format == PrintFormat.Preview)
                        {
                            if (options.PreviewHandler != null)
                            {
                                options.PreviewHandler(options);
                            }
                        }
                    }
                    break;
                case PrintFormat.Print:
                case PrintFormat.PrintNoUI:
                    if (Render(currentCultureInfo, options, longAngledWaterMark, shortAngledWaterMark, pageSize))
                    {
                        if (options.PrinterHandler != null)
                        {
                            rtnVal = options.PrinterHandler(options);
                        }
                    }
                    break;
                default:
                    if (Render(currentCultureInfo, options, longAngledWaterMark, shortAngledWaterMark, pageSize))
                        rtnVal = true;
                    break;
            }
            return rtnVal;
        }

        /// <summary>
        /// Merges one report's margins into the running minimum. While all four current values
        /// compare equal to zero, the report's margins are taken whole. After that each side keeps
        /// the smaller value. Example: reports with left margins 0.75 and 0.5 give 0.5. A first
        /// report whose margins are all zero leaves the next report to be taken whole.
        /// </summary>
        private static void CompareMargins(Report r, ref InchMargins iMargins)
        {
            if (SysMath.CompareDoubles(iMargins.left, 0) == 0 && SysMath.CompareDoubles(iMargins.top, 0) == 0 &&
                SysMath.CompareDoubles(iMargins.bottom, 0) == 0 && SysMath.CompareDoubles(iMargins.right, 0) == 0)
            {
                iMargins = new InchMargins(r.LeftMargin, r.RightMargin, r.TopMargin, r.BottomMargin);
                return;
            }

            if (r.LeftMargin < iMargins.left)
            {
                iMargins.left = r.LeftMargin;
            }
            if (r.TopMargin < iMargins.top)
            {
                iMargins.top = r.TopMargin;
            }
            if (r.RightMargin < iMargins.right)
            {
                iMargins.right = r.RightMargin;
            }
            if (r.BottomMargin < iMargins.bottom)
            {
                iMargins.bottom = r.BottomMargin;
            }
        }


        /// <summary>
        /// Forward to print package to render reports.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>True if successfull; false otherwise.</returns>
        private static bool Render(ICurrentCultureInfo currentCultureInfo, PrintLibOptions options, string longAngledWaterMark, string shortAngledWaterMark, PageSize pageSize)
        {
            // Passes the complete reports to the print package, records the file name it produced,
            // and maps the status to a result. Success needs both a non-empty file name and an Ok
            // status.
            string printFileName;
            PrintStatus status =
                Print.Print.RenderReports(currentCultureInfo,
                options.Provider, options.CompleteReports,
                options.Format, options.Culture, options.StripEmbeddedPdfs,
                options.ProgressCloseHandler, 
                options.SketchImageHandler1, options.SketchImageHandler2,
                options.TopList, longAngledWaterMark, shortAngledWaterMark, out printFileName, pageSize);
            // The culture reset runs before the status is checked, so it happens whether or not
            // the render succeeded.
            SetCultureToUiCulture(options);
            options.PrintFile = printFileName;

            if (options.PrintFile.Length > 0 && status == PrintStatus.Ok)
            {
                return true;
            }

            // NoPages goes to the info handler, naming the first report when there is one. Error
            // goes to the error handler. Any other non-Ok status returns false with no message.
            if (status == PrintStatus.NoPages)
            {
                if (options.InfoHandler != null)
                {
                    string msg;
                    if (options.CompleteReports.Count > 0)
                    {
                        msg = RS.REP_UI_NO_PAGES_TO_PRINT(Report.GetDisplayString(options.CompleteReports[0].ReportDesc, options.Culture));
                    }
                    else
                    {
                        msg = RS.PRINT_UI_NO_PAGES;
                    }
                    options.InfoHandler(msg, options);
                }
            }
            else if (status == PrintStatus.Error)
            {
                if (options.ErrorHandler != null)
                {
                    options.ErrorHandler(RS.PRINT_UI_PRINT_FAILED, options);
                }
            }
            return false;
        }

        private static bool Render(ICurrentCultureInfo currentCultureInfo, PrintLibOptionsPDFMappingTemplate options)
        {
            // Sends an empty step message and a fresh progress object before rendering, and the
            // close message after it, whatever the outcome.
            options.ProgressStepHandler?.Invoke("");
            options.ProgressInitHandler?.Invoke("", new PrintProgress());

            string printFileName;
            // Renders every template's Mapping into one output file with the ".pdf" extension.
            PrintStatus status =
                Print.Print.RenderReports(options.ResultTemplates.Select(pdfMappingTemplate => pdfMappingTemplate.Mapping), options.Provider, ".pdf",
            options.Format, out printFileName);
            SetCultureToUiCulture(options);
            options.PrintFile = printFileName;

            options.ProgressCloseHandler?.Invoke("");

            if (options.PrintFile.Length > 0 && status == PrintStatus.Ok)
            {
                return true;
            }

            // Unlike the section/token path, the no-pages message here is always the generic one.
            if (status == PrintStatus.NoPages)
            {
                string msg = RS.PRINT_UI_NO_PAGES;
                options.InfoHandler?.Invoke(msg, options);
            }
            else if (status == PrintStatus.Error)
            {
                options.ErrorHandler?.Invoke(RS.PRINT_UI_PRINT_FAILED, options);
            }
            return false;
        }

        public static bool RenderReports(ICurrentCultureInfo currentCultureInfo, PrintLibOptionsPDFMappingTemplate options)
        {
            // Same format handling as the section/token RenderReports, but with no margin merge,
            // top list or watermarks.
            bool rtnVal = false;

            switch (options.Format)
            {
                case PrintFormat.Preview:
                    if (Render(currentCultureInfo, options)) {
                        rtnVal = true;
                        if (options.Format == PrintFormat.Preview) {
                            if (options.PreviewHandler != null) {
                                options.PreviewHandler(options);
                            }
                        }
                    }
                    break;
                case PrintFormat.Print:
                case PrintFormat.PrintNoUI:
                    if (Render(currentCultureInfo, options))
                    {
                        if (options.PrinterHandler != null)
                        {
                            rtnVal = options.PrinterHandler(options);
                        }
                    }
                    break;
                default:
                    if (Render(currentCultureInfo, options))
                        rtnVal = true;
                    break;
            }
            return rtnVal;
        }
        
        /// <summary>
        /// Locales must be set to ui culture in case romanian localized print file desc.rpt must be 
        /// consumed after generation. If canada is the estimate cult, then the print file desc.rpt must 
        /// dictate to the print paint dialog (i.e., Romanian should show up on the list).
        /// However, if Romanian is the locale then a canadian averageline should result in a Romanian print 
        /// file description. If a romanian location is used and we do not set to culture back
        /// to uiculture, then when print file describer generates the file it will use the estimate culture 
        /// or canadian. This undesired; it would have the romanian averagelines decribed in english.
        /// Note: This call would not be needed if printers were created at library load time.
        /// </summary>
        /// <param name="options">PrintLibOptions</param>
        private static void SetCultureToUiCulture(IPrintLibOptions options)
        {
            // When no UI culture is set, the provider's culture is left as it is.
            string cultureUi = options.CultureUI;
            if (cultureUi != null)
            {
                options.Provider.SetCulltureToUiCulture(cultureUi);
            }
        }

        /// <summary>
        /// Gets a report from a report doc ext.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <param name="rptDocExt">The rpt doc ext.</param>
        /// <returns>A report if there are pages; null otherwise.</returns>
        private static Report GetCompleteRpt(ICurrentCultureInfo currentCultureInfo, ReportDocExt rptDocExt, PrintLibOptions options, bool isSketch, ref bool isFirstDoc)
        {
            // A missing document returns null and leaves isFirstDoc unchanged, so the next
            // existing document still counts as first.
            if (rptDocExt == null)
            {
                return null;
            }

            OrientationData orientData = new OrientationData();
            // The report takes its orientation from the document itself.
            orientData.Orientation = rptDocExt.GetOrientation();
            DataCleanerProgressBar cleaner = new DataCleanerProgressBar(currentCultureInfo, rptDocExt, options.ProgressInitHandler, options.ProgressStepHandler, options.Culture, orientData);

            // The document is cleaned before the report is taken from the cleaner. Progress is
            // reported through the options' init and step handlers and formatted in the options'
            // culture.
            cleaner.Clean();

            Report rpt = cleaner.GetReport();
            rpt.IsSketch = isSketch;

            // The letterhead option is set on every report unless the option is page-one
            // letterhead. In that case only the first document gets it. Example: with page-one
            // letterhead and main and image documents present, the main report gets it and the
            // image report's option is not set here.
            if (options.LetterHead != LetterHeadEnum.PageOneLetterHead || isFirstDoc)
            {
                rpt.LetterHeadOption = options.LetterHead;
            }

            isFirstDoc = false;

            return rpt;
        }

        #endregion
    }
}
