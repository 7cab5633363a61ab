using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.CustomForms;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Report.PDFMapping;
using Jalterel.Core.Project.AnswerBase;

namespace Jalterel.Core.Report
{
    /// <summary>
    /// Extension helpers that turn a report template record or parser into a ready parser and
    /// matching print options.
    /// </summary>
    public static class IParserExt
    {
        /// <summary>
        /// Copies the progress(init, step, stop) handlers from the IParser to IPrintLibOptions.
        /// </summary>
        /// <param name="parser">The parser.</param>
        /// <param name="options">The options.</param>
        public static void CopyPrintProgressMethods(this IParser parser, IPrintLibOptions options)
        {
            // Each handler is copied only when set, so a null handler on the parser never clears
            // one the options already hold.
            if (parser.ProgressInitHandler != null)
                options.ProgressInitHandler = parser.ProgressInitHandler;

            if (parser.ProgressStepHandler != null)
                options.ProgressStepHandler = parser.ProgressStepHandler;

            if (parser.ProgressCloseHandler != null)
                options.ProgressCloseHandler = parser.ProgressCloseHandler;
        }

        /// <summary>
        /// Returns null when the parser is neither a ParseTemplate nor a PDFMappingTemplate,
        /// because InitOptions skips null options.
        /// </summary>
        public static IPrintLibOptions GetOptions(this IParser parser, string currentUI)
        {
            IPrintLibOptions options = null;
            ParseTemplate template = parser as ParseTemplate;
            if (template != null)
            {
                // Uses the parser's own provider and UI culture; the currentUI argument is not
                // read by this overload.
                options = new PrintLibOptions(new[] { template }, parser.Provider, parser.CurrentUICulture);
            }
            else
            {
                PDFMappingTemplate mapTemplate = parser as PDFMappingTemplate;
                if (mapTemplate != null)
                {
                    options = new PrintLibOptionsPDFMappingTemplate(new[] { mapTemplate }, parser.Provider, parser.CurrentUICulture);
                }
            }

            // Always PDF output; only the PrintLibOptions path also gets letterhead and sketch
            // handlers.
            InitOptions(options);

            return options;
        }

        /// <summary>
        /// Creates the appropriate <see cref="IPrintLibOptions"/> for the given parser template.
        /// </summary>
        /// <param name="parser">The template.</param>
        /// <param name="estData">The estdata.</param>
        /// <returns></returns>
        public static IPrintLibOptions GetOptions(this IParser parser, EstDataBase estData, string currentUI)
        {
            IPrintLibOptions options = null;
            ParseTemplate template = parser as ParseTemplate;
            if (template != null)
            {
                // This overload takes the data provider from estData and the culture from
                // currentUI, not from the parser.
                options = new PrintLibOptions(new[] { template }, estData.GetGeneralDataProvider(), currentUI);    
            }
            else
            {
                PDFMappingTemplate mapTemplate = parser as PDFMappingTemplate;
                if(mapTemplate != null)
                {
                    options = new PrintLibOptionsPDFMappingTemplate(new[] { mapTemplate }, estData.GetGeneralDataProvider(), currentUI);
                }
            }

            InitOptions(options);

            return options;
        }

        /// <summary>
        /// Inits options when using the GetOPtions(..) methods
        /// </summary>
        /// <param name="options">The options.</param>
        private static void InitOptions(IPrintLibOptions options)
        {
            if (options != null)
            {
                // Forced to PDF whatever format the options were built with.
                options.Format = PrintFormat.PDF;
                PrintLibOptions printLibOptions = options as PrintLibOptions;
                if (printLibOptions != null)
                {
                    printLibOptions.PLType = false;
                    // Only the first result template is read; with an empty list, letterhead and
                    // sketch handlers stay unset.
                    var rt = printLibOptions.ResultTemplates.Count > 0 ? printLibOptions.ResultTemplates[0] : null;
                    if (rt != null)
                    {
                        printLibOptions.LetterHead = rt.LetterHead;
                        SketchImageHandler handler2;
                        // One call yields both sketch handlers, the second through the out
                        // parameter, so both are assigned from the same template.
                        SketchImageHandler handler1 = rt.GetSketchImageHandler(out handler2);
                        options.SketchImageHandler1 = handler1;
                        options.SketchImageHandler2 = handler2;
                    }
                }

            }
        }

        /// <summary>
        /// Gets the template.
        /// </summary>
        /// <param name="record">The template document.</param>
        /// <param name="currentCultureInfo">The current culture info.</param>
        /// <param name="estData">The EST data.</param>
        /// <param name="currentUICulture">The current UI culture.</param>
        /// <param name="formsDataFactory">The forms data factory.</param>
        /// <param name="pageSize">The page size.</param>
        /// <param name="accumulate">The accumulate.</param>
        /// <param name="useABAsIs">The use AB as is.</param>
        /// <param name="noUI">The no UI.</param>
        /// <param name="run">The run.</param>
        /// <returns></returns>
        public static IParser GetTemplate(this IReportTemplateDocRec record, ICurrentCultureInfo currentCultureInfo, EstDataBase estData,
            string currentUICulture,
            IFormsDataFactory formsDataFactory, PageSize pageSize, bool accumulate = true, bool useABAsIs = false,
            bool noUI = false, bool run = false)
        {
            // Null is returned for any generation type other than Parser or MapPDF.
            IParser result = null;
            ReportGenerationTypeEnum genType = record.ReportGeneration;
            switch (genType)
            {
                case ReportGenerationTypeEnum.SectionTokenDataPath:
                    // The record's Doc is cast without a check, so a Parser record must hold a
                    // ReportDoc2, or the cast throws InvalidCastException.
                    ReportDocExt doc = new ReportDocExt(currentCultureInfo, (ReportDoc2)record.Doc);
                    result = new ParseTemplate(currentCultureInfo, estData, doc, currentUICulture, formsDataFactory, pageSize) { Accumulate = accumulate, UseABAsIs = useABAsIs, NoUI = noUI };
                    break;
                case ReportGenerationTypeEnum.PDFMapping:
                    // Accumulate and UseABAsIs are applied only to ParseTemplate; the PDF mapping
                    // template gets only NoUI.
                    result = new PDFMappingTemplate(currentCultureInfo, formsDataFactory, (PDFMapReportDoc)record.Doc, estData, currentUICulture) { NoUI = noUI };
                    break;
                default:
                    break;

            }

            // Run is called only on request, and never on a null result.
            if (run && result != null)
                result.Run();

            return result;
        }


        /// <summary>
        /// Gets the template.
        /// </summary>
        /// <param name="record">The template record.</param>
        /// <param name="currentCultureInfo">The current culture info.</param>
        /// <param name="estData">The EST data.</param>
        /// <param name="useCurrentCulture">The use current culture.</param>
        /// <param name="currentUICulture">The current UI culture.</param>
        /// <param name="formsDataFactory">The forms data factory.</param>
        /// <param name="createXVAB">The create XVAB.</param>
        /// <param name="pageSize">The page size.</param>
        /// <param name="printingFromPaymentTracker">if set to <c>true</c> [printing from payment tracker].</param>
        /// <param name="accumulate">The accumulate.</param>
        /// <param name="useABAsIs">The use AB as is.</param>
        /// <param name="noUI">The no UI.</param>
        /// <param name="run">The run.</param>
        /// <returns></returns>
        public static IParser GetTemplate(this IReportTemplateDocRec record, ICurrentCultureInfo currentCultureInfo, EstDataBase estData,
            bool useCurrentCulture, string currentUICulture, IFormsDataFactory formsDataFactory, CreateXVABDelegate createXVAB, PageSize pageSize,
            bool printingFromPaymentTracker = false, bool accumulate = true, bool useABAsIs = false, bool noUI = false, bool run = false)
        {
            IParser result = null;
            ReportGenerationTypeEnum genType = record.ReportGeneration;
            switch (genType)
            {
                case ReportGenerationTypeEnum.SectionTokenDataPath:
                    ReportDocExt doc = new ReportDocExt(currentCultureInfo, (ReportDoc2)record.Doc);
                    result = new ParseTemplate(currentCultureInfo, estData, doc, useCurrentCulture, currentUICulture, formsDataFactory, createXVAB, pageSize, printingFromPaymentTracker) { Accumulate = accumulate, UseABAsIs = useABAsIs, NoUI = noUI };
                    break;
                case ReportGenerationTypeEnum.PDFMapping:
                    // The PDF mapping path ignores useCurrentCulture, createXVAB, pageSize and
                    // printingFromPaymentTracker.
                    result = new PDFMappingTemplate(currentCultureInfo, formsDataFactory, (PDFMapReportDoc)record.Doc, estData, currentUICulture) { NoUI = noUI };
                    break;
                default:
                    break;

            }

            if (run && result != null)
                result.Run();
            return result;
        }

        /// <summary>
        /// Gets the template.
        /// </summary>
        /// <param name="record">The template record.</param>
        /// <param name="currentCultureInfo">The current culture info.</param>
        /// <param name="estData">The estdata.</param>
        /// <param name="ab">The answerbase.</param>
        /// <param name="currentUICulture">The current UI culture.</param>
        /// <param name="formsDataFactory">The forms data factory.</param>
        /// <param name="pageSize">The page size.</param>
        /// <param name="accumulate">The accumulate.</param>
        /// <param name="useABAsIs">The use ab as is.</param>
        /// <returns>The parser, the PDF map parser or null.</returns>
        public static IParser GetTemplate(this IReportTemplateDocRec record, ICurrentCultureInfo currentCultureInfo, EstDataBase estData, Project.AnswerBase.AnswerBase ab,
            string currentUICulture, IFormsDataFactory formsDataFactory, PageSize pageSize, bool accumulate = true, bool useABAsIs = false, bool noUI = false, bool run = false)
        {
            IParser result = null;
            ReportGenerationTypeEnum genType = record.ReportGeneration;
            switch (genType)
            {
                case ReportGenerationTypeEnum.SectionTokenDataPath:
                    ReportDocExt doc = new ReportDocExt(currentCultureInfo, (ReportDoc2)record.Doc);
                    result = new ParseTemplate(currentCultureInfo, estData, doc, ab, currentUICulture, formsDataFactory, pageSize) { Accumulate = accumulate, UseABAsIs = useABAsIs, NoUI = noUI };
                    break;
                case ReportGenerationTypeEnum.PDFMapping:
                    // The answer set is passed only to ParseTemplate; the PDF mapping template
                    // works from estData alone.
                    result = new PDFMappingTemplate(currentCultureInfo, formsDataFactory, (PDFMapReportDoc)record.Doc, estData, currentUICulture) { NoUI = noUI };
                    break;
                default:
                    break;

            }

            if (run && result != null)
                result.Run();

            return result;
        }

        /// <summary>
        /// Gets the template.
        /// </summary>
        /// <param name="record">The template record.</param>
        /// <param name="currentCultureInfo">The current culture info.</param>
        /// <param name="ab">The answerbase.</param>
        /// <param name="generalDataProvider">The general data provider</param>
        /// <param name="cultureName">Name of the culture.</param>
        /// <param name="currentUICulture">The current UI culture.</param>
        /// <param name="formsDataFactory">The forms data factory.</param>
        /// <param name="pageSize">The page size.</param>
        /// <param name="accumulate">The accumulate.</param>
        /// <param name="useABAsIs">The use ab as is.</param>
        /// <param name="noUI">The no UI.</param>
        /// <param name="run">The run.</param>
        /// <returns></returns>
        public static IParser GetTemplate(this IReportTemplateDocRec record, ICurrentCultureInfo currentCultureInfo, Project.AnswerBase.AnswerBase ab, IGeneralDataProvider generalDataProvider,
            string cultureName, string currentUICulture, IFormsDataFactory formsDataFactory, PageSize pageSize, bool accumulate = true, bool useABAsIs = false,
            bool noUI = false, bool run = false)
        {
            IParser result = null;
            ReportGenerationTypeEnum genType = record.ReportGeneration;
            switch (genType)
            {
                case ReportGenerationTypeEnum.SectionTokenDataPath:
                    ReportDocExt doc = new ReportDocExt(currentCultureInfo, (ReportDoc2)record.Doc);
                    result = new ParseTemplate(currentCultureInfo, ab, generalDataProvider, doc, cultureName, currentUICulture, formsDataFactory,
                        pageSize)
                             { Accumulate = accumulate, UseABAsIs = useABAsIs, NoUI = noUI };
                    break;
                case ReportGenerationTypeEnum.PDFMapping:
                    // The PDF mapping template needs estimate data, so it is taken from the answer
                    // set according to its type.
                    EstDataBase estData = null;
                    if (ab is IEstDataAB)
                    {
                        estData = ((IEstDataAB) ab).EstData;
                    }
                    else if (ab is TransferAnswerBase)
                    {
                        estData = ((TransferAnswerBase) ab).ED2;
                    }
                    else if (ab is WorkOrderAB)
                    {
                        estData = ((WorkOrderAB) ab).EstData;
                    }

                    // An answer set of any other type leaves estData null, so MapPDF then yields a
                    // null parser.
                    if (estData != null)
                    {
                        result = new PDFMappingTemplate(currentCultureInfo, formsDataFactory, (PDFMapReportDoc)record.Doc, estData,
                            currentUICulture) {NoUI = noUI};
                    }
                    break;
                default:
                    break;

            }

            if (run && result != null)
                result.Run();

            return result;
        }
    }
}
