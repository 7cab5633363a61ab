/*
 * Turns an estimate's report templates into rendered output in two stages. RunDataEngine resolves
 * template records, falling back to the record named by the report name. It attaches image,
 * takeoff, sketch and roof-annotation sub-documents, raises ConfigureParseTemplate and runs each
 * parser into _resultTemplates. PrintEngine then cleans each result document into a Report and
 * collects PDF mapping templates separately; when an output file name was given, it renders one of
 * those sets and moves the result to that file. The RunPrintEngine overloads chain the two stages,
 * and static helpers build quality-review parse templates and report descriptions without an
 * instance.
 */
using NodaTime;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project;
using Jalterel.Core.Project.AnswerBase;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.CustomForms;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Report.Print;
using Jalterel.Core.Report.PDFMapping;

namespace Jalterel.Core.Report
{
    public class DataPrinter
    {
        /// <summary>
        /// Template records for the latest record-list RunDataEngine call: the list passed in, or a
        /// one-item list looked up by _reportName when none was given.
        /// </summary>
        private List<Project.IReportTemplateDocRec> _rptDocs;
        private readonly PrintFormat _printFormat;
        /// <summary>
        /// Parsers produced by the data engine and read by PrintEngine. The record-list
        /// RunDataEngine appends to it, so repeated calls on one instance keep earlier parsers,
        /// while the createXVAB overload replaces it with a single parser.
        /// </summary>
        private List<IParser> _resultTemplates = new List<IParser>();
        /// <summary>
        /// Report built from the main ResultDocExt of the last ParseTemplate that had one; stays
        /// null until PrintEngine finds such a document.
        /// </summary>
        private Report _mainRpt;
        private PaperOrientation _orientation;
        private readonly Project.Busi.EstDataBase _estData;
        private bool _addSketch;
        private readonly ICurrentCultureInfo _currentCultureInfo;
        private bool _packaging;
        private readonly string _reportName = "";
        /// <summary>
        /// When empty, PrintEngine still builds the Report list but skips rendering and the file
        /// move.
        /// </summary>
        private readonly string _printFileName = "";
        public const string RESULTS_AND_CHANGES = "QR_RESULTS_AND_CHANGES";
        private const string QR_CHANGES = "QUALITY_REVIEW_CHANGES";
        private const string ITEMS_BY_CATEGORY = "SD_QR_CHNG_SUM_ITEM_DET_BY_CAT";
        /// <summary>
        /// Raised once per ParseTemplate in RunDataEngine, after its image and sketch sub-documents
        /// are attached and before parser.Run, so handlers can adjust the template before its
        /// results are produced.
        /// </summary>
        public event ConfigureParseTemplateEventHandler ConfigureParseTemplate;


        public PaperOrientation Orientation
        {
            get => this._orientation;
            set => this._orientation = value;
        }

        /// <summary>
        /// Set to true only by RenderComplete when rendering returns any status other than Ok;
        /// nothing in this class sets it back to false.
        /// </summary>
        public bool IsPagesRenderedEmpty { get; private set; }

        public bool AddSketch
        {
            get => this._addSketch;
            set => this._addSketch = value;
        }

        /// <summary>
        /// Assigned by CreateReportTbl from the estimate's general data provider; stays null when
        /// the constructor receives null estimate data.
        /// </summary>
        public IReportTemplateDataProvider Template { get; private set; }

        public DataPrinter(ICurrentCultureInfo currentCultureInfo, EstDataBase estData, PrintFormat format, string reportName, string file, bool packaging = false)
        {
            this._currentCultureInfo = currentCultureInfo;
            this._estData = estData;
            // CreateReportTbl must run before the Template check below; with null estimate data
            // Template stays null and the profile and type setup is skipped.
            CreateReportTbl();
            this._reportName = reportName;
            this._printFormat = format;
            if (Template != null)
            {
                Template.SetProfile(this._estData.Estimate.Info.ProfileCode);
                Template.SetTypes(null);
            }
            this._printFileName = file;

            // bring in sketch data to PrintEngine (but don't try to render it)
            _estData?.LoadSketchDocumentIfExists();
            _packaging = packaging;
        }

        /// <summary>
        /// Runs the createXVAB data-engine overload, which replaces _resultTemplates with the
        /// single template named by _reportName, then prints it with the plain letterhead and the
        /// culture of the estimate's translator. Returns false when no template was produced,
        /// otherwise PrintEngine's result, which is true on every path it returns from.
        /// </summary>
        public bool RunPrintEngine(bool accumulate, IFormsDataFactory formsDataFactory, Project.AnswerBase.CreateXVABDelegate createXVAB, PageSize pageSize)
        {
            // ParseTemplate not receive any selections which also means report selections from Group Dialog won't get passed onto 
            // Print Dialog, nor be used for archive file name.
            RunDataEngine(accumulate, formsDataFactory, createXVAB, pageSize);

            if (_resultTemplates == null || _resultTemplates.Count == 0)
                return false;

            return PrintEngine(_estData.GetGeneralDataProvider().GetTranslator().Culture, Project.LetterHeadEnum.Plain, false, pageSize);
        }

        /// <summary>
        /// Passes an empty record list, so RunDataEngine falls back to the record named by
        /// _reportName; the letterhead is plain and embedded PDFs are kept.
        /// </summary>
        public bool RunPrintEngine(bool accumulate, IEstDataAB ab, string currentUICulture, Project.CustomForms.IFormsDataFactory formsDataFactory, PageSize pageSize)
        {
            return
                RunPrintEngineMultiples(accumulate, ab, new List<Project.IReportTemplateDocRec>(), Project.LetterHeadEnum.Plain, currentUICulture, false, formsDataFactory, pageSize);
        }

        /// <summary>
        /// A null record becomes an empty list, which falls back to _reportName; otherwise the
        /// record is wrapped in a one-item list.
        /// </summary>
        public bool RunPrintEngine(bool accumulate, IEstDataAB ab, Project.IReportTemplateDocRec repTempDocRec, Project.LetterHeadEnum letterHead, string currentUICulture, bool stripEmbeddedPdfs, Project.CustomForms.IFormsDataFactory formsDataFactory, PageSize pageSize)
        {
            return repTempDocRec == null
                ? RunPrintEngineMultiples(accumulate, ab, new List<Project.IReportTemplateDocRec>(), letterHead, currentUICulture, stripEmbeddedPdfs, formsDataFactory, pageSize)
                : RunPrintEngineMultiples(accumulate, ab, new List<Project.IReportTemplateDocRec>() { repTempDocRec }, letterHead, currentUICulture, stripEmbeddedPdfs, formsDataFactory, pageSize);
        }

        public bool RunPrintEngineMultiples(bool accumulate, IEstDataAB ab, List<IReportTemplateDocRec> repDocs, Project.LetterHeadEnum letterHead, string currentUICulture, bool stripEmbeddedPdfs, Project.CustomForms.IFormsDataFactory formsDataFactory, PageSize pageSize)
        {
            // The cast yields null when ab is not an AnswerBase, and RunDataEngine then returns
            // without adding parsers, so the count check below sees only parsers left from earlier
            // calls.
            RunDataEngine(accumulate, repDocs, ab as Project.AnswerBase.AnswerBase, currentUICulture, formsDataFactory, pageSize);

            if (_resultTemplates == null || _resultTemplates.Count == 0)
                return false;

            return PrintEngine(ab.TranslatorCulture, letterHead, stripEmbeddedPdfs, pageSize);
        }

        /// <summary>
        /// A ParseTemplate contributes its main document followed by its image, takeoff, sketch and
        /// roof-annotation documents, in that order, each cleaned by DataCleaner into a Report; a
        /// PDFMappingTemplate contributes its Mapping to the endorsement list. Only the type of the
        /// first parser decides which of the two lists is rendered.
        /// </summary>
        private bool PrintEngine(string culture, Project.LetterHeadEnum letterHead, bool stripEmbeddedPdfs, PageSize pageSize)
        {
            // need to keep every single print file generated separate as have specific informaton like letter heads, meed to keep files separate.
            List<PDFMappingXml> l_endorsementPdfInputFiles = new List<PDFMappingXml>();


            var reports = new List<Report>();
            // True until the first Report is added; ProcessResultDoc reads it to give a page-one
            // letterhead only to the first Report.
            bool isFirstDoc = true;
            foreach (IParser parser in _resultTemplates)
            {
                ParseTemplate parseTemplate = parser as ParseTemplate;
                if (parseTemplate != null)
                {
                    if (parseTemplate.ResultDocExt != null)
                    {
                        OrientationData orientationData = new OrientationData();
                        orientationData.Orientation = parseTemplate.Orientation;

                        DataCleaner printer = new DataCleaner(_currentCultureInfo, parseTemplate.ResultDocExt, culture, orientationData);
                        printer.Clean();
                        _mainRpt = printer.GetReport();
                        // The main document always receives the requested letterhead, even when an
                        // earlier parser already produced a Report; only the secondary documents
                        // go through the first-document check.
                        _mainRpt.LetterHeadOption = letterHead;
                        isFirstDoc = false;
                        reports.Add(_mainRpt);
                    }
                    // isFirstDoc is passed by ref so that each added Report clears it for all
                    // later ones, across parsers as well.
                    ProcessResultDoc(reports, parseTemplate.ResultImageDocExt, culture, letterHead, false, ref isFirstDoc);
                    ProcessResultDoc(reports, parseTemplate.ResultTakeoffDocExt, culture, letterHead, false, ref isFirstDoc);
                    ProcessResultDoc(reports, parseTemplate.ResultSketchDocExt, culture, letterHead, true, ref isFirstDoc);
                    ProcessResultDoc(reports, parseTemplate.ResultRoofAnnotationsDocExt, culture, letterHead, false, ref isFirstDoc);
                }

                // create sepearate reports for each endorsement , keep separte in reports PDF generation, they need treating separately to the ReportDocs
                PDFMapping.PDFMappingTemplate pdfMappingTemplate = parser as PDFMapping.PDFMappingTemplate;
                if (pdfMappingTemplate != null)
                {
                    l_endorsementPdfInputFiles.Add(pdfMappingTemplate.Mapping);
                }
            }

            // With no target file the Reports and _mainRpt are built but nothing is rendered, and
            // the call still returns true.
            if (string.IsNullOrEmpty(_printFileName))
                return true;

            PrintStatus endReportStatus = PrintStatus.NoPages;
            string printFile = null;
            // _resultTemplates has at least one item here, since both callers return false before
            // calling PrintEngine when it is empty.
            ParseTemplate pt = _resultTemplates[0] as ParseTemplate;
            if (pt != null)
            {
                SketchImageHandler sketchWithChangedRoomsHandler;
                // The sketch handlers come from the first ParseTemplate only, even when several
                // parsers contributed Reports.
                SketchImageHandler sketchImageHandler = pt.GetSketchImageHandler(out sketchWithChangedRoomsHandler);

                // Renders into a file whose path comes back through printFile; RenderComplete then
                // moves that file to _printFileName.
                endReportStatus = Print.Print.RenderReports(_currentCultureInfo, _estData.GetGeneralDataProvider(), reports, _printFormat, culture, stripEmbeddedPdfs, null, sketchImageHandler, sketchWithChangedRoomsHandler, null, null, null, out printFile, pageSize);
                 return RenderComplete(endReportStatus, printFile);
            }
            else if (_resultTemplates[0] as PDFMappingTemplate != null)
            {
                // When the first parser is a PDF mapping, only the collected endorsement mappings
                // are rendered, with a .pdf extension; Reports from later ParseTemplates are not
                // passed on.
                endReportStatus = Print.Print.RenderReports(l_endorsementPdfInputFiles, _estData.GetGeneralDataProvider(), ".pdf", _printFormat, out printFile);
                 return RenderComplete(endReportStatus, printFile);
            }
            // Reached when the first parser is neither kind, so nothing is rendered.
            return true;
        }

        /// <summary>
        /// On Ok the rendered file is moved to _printFileName, which File.Move refuses when that
        /// file already exists; any other status marks the pages as empty. Returns true in both
        /// cases, so a non-Ok render shows only through IsPagesRenderedEmpty.
        /// </summary>
        private bool RenderComplete(PrintStatus status, string printFile)
        {
            if (status == PrintStatus.Ok)
            {
                System.IO.File.Move(printFile, _printFileName);
            }
            else
            {
                this.IsPagesRenderedEmpty = true;
            }

            return true;
        }

        /// <summary>
        /// Cleans one optional secondary document into a Report and appends it; a null document
        /// adds nothing and leaves isFirstDoc unchanged, so it does not use up the first-document
        /// letterhead.
        /// </summary>
        private void ProcessResultDoc(List<Report> reports, ReportDocExt rptDocExt, string culture, Project.LetterHeadEnum letterHead, bool isSketch, ref bool isFirstDoc)
        {
            if (rptDocExt == null)
                return;

            OrientationData orientationData = new OrientationData();
            orientationData.Orientation = rptDocExt.GetOrientation();
            DataCleaner printer = new DataCleaner(_currentCultureInfo, rptDocExt, culture, orientationData);
            printer.Clean();
            Report report = printer.GetReport();
            report.IsSketch = isSketch;
            // Example: with PageOneLetterHead and a main document followed by a sketch, the main
            // Report gets the letterhead and the sketch Report keeps its default; any other
            // letterhead value is copied onto every Report.
            if (letterHead == Project.LetterHeadEnum.PageOneLetterHead && !isFirstDoc)
            {
                // Don't need LetterHeadEnum.Plain - defaults to that - and official Unittest
                // expects the letterhead to be null if here (not LetterHeadEnum.Plain)
            }
            else
            {
                report.LetterHeadOption = letterHead;
            }
            isFirstDoc = false;
            reports.Add(report);
        }

        /// <summary>
        /// Returns null until PrintEngine has run and found a main result document; after several
        /// parsers it is the last one's.
        /// </summary>
        public Report GetMainResultDoc()
        {
            return _mainRpt;
        }

        #region Data Engine and Parse Template Results

        /// <summary>
        /// Running the data engine (taking the data from the file and populating the parse template) seperately to Running the Print Engine 
        /// allows the parse template to be modified (eg moving tokens with sketch offsets) before they are printed
        /// </summary>
        public void RunDataEngine(bool accumulate, List<Project.IReportTemplateDocRec> repDocs, Project.AnswerBase.AnswerBase ab, string currentUICulture, Project.CustomForms.IFormsDataFactory formsDataFactory, PageSize pageSize)
        {
            // Without an AnswerBase nothing is run or added.
            if (ab == null)
                return;

            // Added so that can still run batches without using the GUI and knowing which doc recs to pass in!
            _rptDocs = repDocs;
            // With no records given, the record named by _reportName is used; if there is none the
            // method returns with _resultTemplates unchanged.
            if (this._rptDocs == null || this._rptDocs.Count == 0)
            {
                Project.IReportTemplateDocRec repTempDocRec = Template.GetReportTemplateDocRec(_reportName);
                if (repTempDocRec == null)
                    return;

                this._rptDocs = new List<Project.IReportTemplateDocRec> { repTempDocRec };
            }

            // Ab can be of Type Estimate and ExampleEstimate - it is not always of Type Estimate (or inherited). Having double version of method so Example Estimate tests pass

            foreach (IReportTemplateDocRec rec in this._rptDocs)
            {
                // A ParseTemplate gets the extra sub-documents below; any other IParser is only
                // run and collected.
                IParser parser = rec.GetTemplate(_currentCultureInfo, _estData, ab, currentUICulture, formsDataFactory, pageSize, accumulate, true);

                if (parser is ParseTemplate)
                {
                    ParseTemplate parseTemplate = parser as ParseTemplate;

                    // The images sub-document is added only when packaging, when the report asks
                    // for images in packages, and when the estimate has estimate, aerial or item
                    // images.
                    if (_packaging && rec.Doc.ImagesIncludedWhenPackaged && EstimateHasImage())
                    {
                        IReportDoc rptDoc = rec.Doc;
                        // An empty ImagesTemplate becomes null, and whitespace also counts as
                        // absent below, so both fall back to CorePrintLib.GetImageTemplate.
                        string imageTemplate = !string.IsNullOrEmpty(rptDoc.ImagesTemplate) ? rptDoc.ImagesTemplate : null;
                        parseTemplate.FromImagesDocExt = new ReportDocExt(_currentCultureInfo, Template.GetReportDoc(string.IsNullOrWhiteSpace(imageTemplate) ? (CorePrintLib.GetImageTemplate(_estData)) : imageTemplate));
                    }
                    // Sketch output needs both the AddSketch switch and the record's
                    // IncludbrimeRel flag.
                    if (_addSketch && rec.Doc.IncludbrimeRel)
                    {
                        parseTemplate.SketchSelected = true;
                        ISketchOptSettings sktoptsSetting = _estData.Estimate.Setting.SktOpts;

                        // We only want to include the floor markup if the setting is on
                        var pcd = new Sketch.CoreInterface.TakeOffItemCollection();
                        var sketchDoc = _estData.Estimate.SketchDocument;

                        // UpdateTakeOff runs before any GetTakeOff query below.
                        sketchDoc.UpdateTakeOff();

                        // The checks short-circuit: GetTakeOff is called category by category in
                        // the listed order until one returns true with its print setting on, and
                        // pcd is reused by each call. Example: a deck takeoff with
                        // PrintDeckFramingTakeoff off moves on to floor framing; a floor-framing
                        // takeoff with PrintFloorFramingTakeoff on stops there and selects the
                        // takeoffs document.
                        if (
                             (
                             sketchDoc.GetTakeOff(Sketch.CoreEnumerations.TakeOff.Deck, ref pcd) && sktoptsSetting.PrintDeckFramingTakeoff
                             )
                          || (
                             sketchDoc.GetTakeOff(Sketch.CoreEnumerations.TakeOff.FramingFloor, ref pcd) && sktoptsSetting.PrintFloorFramingTakeoff
                             ) ||
                              (
                              sketchDoc.GetTakeOff(Sketch.CoreEnumerations.TakeOff.Flooring, ref pcd) && sktoptsSetting.PrintFlooringTakeoff
                              ) ||
                               (
                               sketchDoc.GetTakeOff(Sketch.CoreEnumerations.TakeOff.Foundation, ref pcd) && sktoptsSetting.PrintFtgsFoundationTakeoff
                               ) ||
                                (
                                sketchDoc.GetTakeOff(Sketch.CoreEnumerations.TakeOff.FramingRoof, ref pcd) && sktoptsSetting.PrintRoofFramingTakeoff
                                ) ||
                                 (
                                 sketchDoc.GetTakeOff(Sketch.CoreEnumerations.TakeOff.Staircase, ref pcd) && sktoptsSetting.PrintStaircaseFramingTakeoff
                                 ) ||
                                  (
                                  sketchDoc.GetTakeOff(Sketch.CoreEnumerations.TakeOff.FramingWall, ref pcd) && sktoptsSetting.PrintWallFramingTakeoff
                                  )
                              )
                        {
                            parseTemplate.FromTakeoffDocExt = new ReportDocExt(_currentCultureInfo, Template.GetReportDoc("TAKEOFFS"));
                            parseTemplate.TakeOffSelected = true;
                        }

                        // The sketch document is attached whenever this branch runs, whether or
                        // not any takeoff matched.
                        parseTemplate.FromSketchDocExt = new ReportDocExt(_currentCultureInfo, Template.GetReportDoc("SKETCH"));

                        // Roof annotations need both the setting and a roof in the sketch.
                        if (sktoptsSetting.PrintRoofAnnotations && _estData.Estimate.SketchDocument.HasRoof())
                        {
                            parseTemplate.FromSketchRoofAnnotationsDocExt = new ReportDocExt(_currentCultureInfo, Template.GetReportDoc("ROOF_ANNOTATIONS"));
                            parseTemplate.SketchRoofAnnotationsSelected = true;
                        }
                    }

                    ConfigureParseTemplate?.Invoke(parseTemplate);
                }

                // Run produces the parser's result documents that PrintEngine later reads; every
                // parser is collected after running, whatever its type.
                parser.Run();

                _resultTemplates.Add(parser);
            }
        }

        /// <summary>
        /// Passing null records makes the main overload fall back to the template named by
        /// _reportName.
        /// </summary>
        public void RunDataEngine(bool accumulate, Project.AnswerBase.AnswerBase ab, string currentUICulture, Project.CustomForms.IFormsDataFactory formsDataFactory, PageSize pageSize)
        {
            RunDataEngine(accumulate, null, ab, currentUICulture, formsDataFactory, pageSize);
        }

        /// <summary>
        /// Unlike the record-list overload this needs no AnswerBase, uses the GetTemplate variant
        /// taking createXVAB, and replaces _resultTemplates instead of appending; when no record
        /// matches _reportName it returns with the list unchanged.
        /// </summary>
        public void RunDataEngine(bool accumulate, Project.CustomForms.IFormsDataFactory formsDataFactory, Project.AnswerBase.CreateXVABDelegate createXVAB, PageSize pageSize)
        {
            Project.IReportTemplateDocRec repTempDocRec = Template.GetReportTemplateDocRec(_reportName);
            if (repTempDocRec == null)
                return;

            _rptDocs = new List<IReportTemplateDocRec> { repTempDocRec };

            // ParseTemplate not receive any selections which also means report selections from Group Dialog won't get passed onto 
            // Print Dialog, nor be used for archive file name.
            _resultTemplates = new List<IParser> { repTempDocRec.GetTemplate(_currentCultureInfo, _estData, false, null, formsDataFactory, createXVAB, pageSize, false, accumulate) };

            _resultTemplates[0].Run();
        }
        #endregion

        public string GetReportDesc(string culture)
        {
            return GetReportDesc(Template, _reportName, culture);
        }

        /// <summary>
        /// Uses the culture-specific description of the report, falling back to the name followed
        /// by the culture in parentheses; for example name QUALITY_REVIEW and culture en-US with no
        /// description give QUALITY_REVIEW(en-US).
        /// </summary>
        public static string GetReportDesc(IReportTemplateDataProvider template, string reportName, string culture)
        {
            string reportDesc = Report.GetReportDescription(culture, template.GetReportDesc(reportName));
            if (reportDesc.Length == 0)
                reportDesc = reportName + "(" + culture + ")";
            return reportDesc;
        }

        /// <summary>
        /// Returns zero to two templates, results first: QUALITY_REVIEW with no selection
        /// restriction, then QUALITY_REVIEW_CHANGES limited to the node paths of its body sections;
        /// a template the data engine cannot build is left out.
        /// </summary>
        public static ParseTemplate[] MakeResultsAndChangesParseTemplates(ICurrentCultureInfo currentCultureInfo, EstDataBase estData, IFormsDataFactory formsDataFactory, PageSize pageSize)
        {
            var results = new List<ParseTemplate>();

            // First the results
            var resultsTemplate = MakeParseTemplate(currentCultureInfo, estData, "QUALITY_REVIEW", restrictedSelections: null, formsDataFactory: formsDataFactory, createXVAB: null, pageSize: pageSize);
            if (resultsTemplate != null)
                results.Add(resultsTemplate);

            // Then the QR Changes but restricted to specific node selections
            var restrictedSelections = GetRestrictedSelectionsForQRChanges(estData.GetGeneralDataProvider().GetReportTemplateDataProvider());
            var changesTemplate = MakeParseTemplate(currentCultureInfo, estData, QR_CHANGES, restrictedSelections: restrictedSelections, formsDataFactory: formsDataFactory, createXVAB: null, pageSize: pageSize);
            if (changesTemplate != null)
                results.Add(changesTemplate);

            return results.ToArray();
        }

        /// <summary>
        /// Returns the template only when CorePrintLib.RunDataEngine reports success and also
        /// produced a template; otherwise null.
        /// </summary>
        public static ParseTemplate MakeParseTemplate(ICurrentCultureInfo currentCultureInfo, EstDataBase estData, string reportName, List<string> restrictedSelections, IFormsDataFactory formsDataFactory, Project.AnswerBase.CreateXVABDelegate createXVAB, PageSize pageSize)
        {
            ParseTemplate template;
            if (CorePrintLib.RunDataEngine(currentCultureInfo, estData, null, null, null, false, true,
                reportName,
                null, false,
                out template,
                null, restrictedSelections, formsDataFactory, createXVAB, pageSize) &&
                template != null)
            {
                return template;
            }

            return null;
        }

        /// <summary>
        /// Collects the node path of each body section of the changes report except the
        /// item-detail-by-category section. Returns null when the report document or its body
        /// sections are missing; the explicit cast throws when the document is of another type.
        /// </summary>
        private static List<string> GetRestrictedSelectionsForQRChanges(IReportTemplateDataProvider templateProvider)
        {
            var qrChanges = (ReportDoc2)templateProvider.GetReportDoc(QR_CHANGES);
            if (qrChanges == null)
                return null;

            bool subSectionElementFilter(ReportDoc2TokenBase el) => el.Name != ITEMS_BY_CATEGORY;

            var qrChangesBodySections = qrChanges.GetBodySections();
            return qrChangesBodySections?.Where(subSectionElementFilter)?.Select(ReportDocExt.GetNodePath).ToList();
        }


        /// <summary>
        /// True when the estimate has any estimate image, any aerial image, or item images; the
        /// checks short-circuit, so later sources are not read once one is found.
        /// </summary>
        private bool EstimateHasImage()
        {
            return _estData.Estimate.Images.Items.Count > 0 ||
                _estData.Estimate.Info.AerialImages.Items.Count > 0 ||
                _estData.Estimate.ItemImagesExist();
        }

        /// <summary>
        /// Creates the template only when none is set and estimate data exists, taking it from the
        /// estimate's general data provider through ConstructCopy.
        /// </summary>
        private void CreateReportTbl()
        {
            if (Template == null)
                if (Template == null && _estData != null)
                    Template = _estData.GetGeneralDataProvider().GetReportTemplateDataProvider().ConstructCopy();
        }
    }
}
