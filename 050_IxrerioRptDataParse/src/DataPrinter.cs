/*
 * Fills one named report from the estimate data and renders it to a print file. The constructor
 * copies the report template table from the estimate's core tables, sets its profile and loads the
 * sketch document. Each RunPrintEngine overload first calls a RunDataEngine overload, which looks
 * the report up by name and runs a ParseTemplate into _resultTemplate. PrintEngine then turns each
 * result document into a Report with DataCleaner, collects them in a fixed order and renders them
 * all into one file. Before each cleaner is made, the static OrientationData.orientationType is
 * set to that document's orientation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Sys;
using Sketch.Interface;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Rpt.ProjAB;

namespace Ixrerio.Rpt.DataParse
{
    #region Delegates and Delegate Classes

    // ConfigureParseTemplateEventHandler stands in PreviewRpt.cs (the same delegate).

    #endregion

    public class DataPrinter
    {
        #region Events

        //This event allows listeners to configure the ParseTemplate after it's created.
        public event ConfigureParseTemplateEventHandler ConfigureParseTemplate;

        #endregion
        #region Public Properties

        /// <summary>
        /// Holds the copy of the report template table made in CreateReportTbl. Both RunDataEngine
        /// overloads look the report up here by name, and GetReportDesc reads its descriptions.
        /// </summary>
        public IReportTemplate Template { get; private set; }
        public PaperOrientation Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        /// <summary>
        /// Set to true only when RenderReports returns a status other than Ok. The shown code never
        /// sets it back to false.
        /// </summary>
        public bool IsPagesRenderedEmpty { get; private set; }

        /// <summary>
        /// The sketch, takeoff and roof annotation documents are added only when this is true and
        /// _rptDocExt.Doc.IncludbrimeRel() also returns true. That check is made only in the
        /// RunDataEngine overload that takes an answer base.
        /// </summary>
        public bool AddSketch
        {
            get
            {
                return _addSketch;
            }
            set
            {
                _addSketch = value;
            }
        }


        #endregion

        #region Private Class Data

        private IReportDefinition _definitionTbl;
        private ParseTemplate _resultTemplate;
        private ReportDocExt _rptDocExt;        // The report to be processed by the Print.Engine
        private readonly PrintFormat _printFormat;
        private Report _mainRpt;
        private PaperOrientation _orientation;
        private readonly EstData _estData;
        private bool _addSketch;

        private readonly string _reportName = "";     // Report Name parameter
        private readonly string _printFileName = "";  // Print File Name parameter
        #endregion

        #region Constructor

        public DataPrinter(EstData estData, PrintFormat format, string reportName, string file)
        {
            _estData = estData;
            // Must run before Template.Profile is assigned, because Template is null until
            // CreateReportTbl makes the copy.
            CreateReportTbl();

            _reportName = reportName;
            _printFormat = format;
            Template.Profile = estData.Info.ProfileCode;

            _printFileName = file;
            Template.Types = null;
            // Loads the sketch document that RunDataEngine later queries for takeoffs and roofs.
            _estData.LoadSketchDocument();
        }
        #endregion

        #region Class Methods
        /// <summary>
        /// Uses the estimate translator's culture and a plain letterhead. Returns false when
        /// _resultTemplate is still null after the data run, for example when the report name is
        /// not in Template on the first call.
        /// </summary>
        public bool RunPrintEngine(bool accumulate)
        {
            RunDataEngine(accumulate);
            return _resultTemplate == null ? false :
                PrintEngine(_estData.Translator.Culture, LetterHeadEnum.Plain, false);
        }

        public bool RunPrintEngine(bool accumulate, [NotNull] IEstDataAB ab, string currentUICulture)
        {
            return RunPrintEngine(accumulate, ab, LetterHeadEnum.Plain, currentUICulture, false);
        }

        public bool RunPrintEngine(bool accumulate, [NotNull] IEstDataAB ab, LetterHeadEnum letterHead, string currentUICulture, bool stripEmbeddedPdfs)
        {
            // The answer base is passed on through an "as" cast. If it is not an AnswerBase, the
            // result is null, RunDataEngine returns at once and _resultTemplate keeps its earlier
            // value.
            RunDataEngine(accumulate, ab as AnswerBase, currentUICulture);

            return _resultTemplate == null ? false : PrintEngine(ab.TranslatorCulture, letterHead, stripEmbeddedPdfs);
        }

        /// <summary>
        /// Reports are added in a fixed order: main, image, takeoff, sketch, then roof annotations.
        /// RenderReports receives them in that order. Only the sketch report is marked IsSketch.
        /// </summary>
        private bool PrintEngine(string culture, LetterHeadEnum letterHead, bool stripEmbeddedPdfs)
        {
            List<Report> reports = new List<Report>();
            // Stays true until a report has been added, so the letterhead reaches the first report
            // even when it is plain.
            bool isFirstDoc = true;
            if (_resultTemplate.ResultDocExt != null)
            {
                //Using this trick to avoid passing orientation args per every call to clean.
                OrientationData.orientationType = _resultTemplate.Orientation;
                DataCleaner cleaner = new DataCleaner(_resultTemplate.ResultDocExt, culture);
                cleaner.Clean();
                // Kept for GetMainResultDoc. When the result has no main document, this keeps its
                // earlier value, which is null before the first run.
                _mainRpt = cleaner.GetReport();
                _mainRpt.LetterHeadOption = letterHead;
                isFirstDoc = false;
                reports.Add(_mainRpt);
            }
            ProcessResultDoc(reports, _resultTemplate.ResultImageDocExt, culture, letterHead, false, ref isFirstDoc);
            ProcessResultDoc(reports, _resultTemplate.ResultTakeoffDocExt, culture, letterHead, false, ref isFirstDoc);
            ProcessResultDoc(reports, _resultTemplate.ResultSketchDocExt, culture, letterHead, true, ref isFirstDoc);
            ProcessResultDoc(reports, _resultTemplate.ResultRoofAnnotationsDocExt, culture, letterHead, false, ref isFirstDoc);
            // With no file name, the reports are built but not rendered, and the method still
            // returns true.
            if (String.IsNullOrEmpty(_printFileName))
            {
                return true;
            }

            SketchImageHandler sketchImageTagsHandler;
            SketchImageHandler sketchImageHandler = _resultTemplate.GetSketchImageHandler(out sketchImageTagsHandler);
            string renderedFile;
            // The rendered output is written to a file whose path comes back in renderedFile. It
            // is moved to the requested name only when the status is Ok.
            PrintStatus status = Core.Rpt.Print.Print.RenderReports(_estData.Xm8State, reports, _printFormat, culture, false, stripEmbeddedPdfs,
                    null, null, null, sketchImageHandler, sketchImageTagsHandler, null, null, null, out renderedFile);
            if (status == PrintStatus.Ok)
            {
                // File.Move throws if a file already exists at _printFileName.
                File.Move(renderedFile, _printFileName);
            }
            else
            {
                // A failed render still returns true, so callers learn of it only through
                // IsPagesRenderedEmpty.
                IsPagesRenderedEmpty = true;
            }
            return true;
        }


        /// <summary>
        /// A null document is skipped and leaves isFirstDoc unchanged. A non-plain letterhead is
        /// set on every added report. A plain one is set only on the first report. Example: with a
        /// plain letterhead and a main document already added, the sketch report's LetterHeadOption
        /// is not assigned here.
        /// </summary>
        private static void ProcessResultDoc(List<Report> reports, ReportDocExt rptDocExt, string culture, LetterHeadEnum letterHead, bool isSketch, ref bool isFirstDoc)
        {
            if (rptDocExt == null)
            {
                return;
            }
            OrientationData.orientationType = rptDocExt.GetOrientation();
            DataCleaner cleaner = new DataCleaner(rptDocExt, culture);
            cleaner.Clean();
            Report report = cleaner.GetReport();
            report.IsSketch = isSketch;
            if (letterHead != LetterHeadEnum.Plain || isFirstDoc)
            {
                report.LetterHeadOption = letterHead;
            }
            isFirstDoc = false;
            reports.Add(report);
        }

        public Report GetMainResultDoc()
        {
            return _mainRpt;
        }

        /// <summary>
        /// Unlike the other overload, this one passes the answer base and UI culture to
        /// ParseTemplate. It can add the sketch documents, raises ConfigureParseTemplate and calls
        /// Run with true as its second argument. A null answer base or an unknown report name
        /// returns at once and leaves _resultTemplate as it was.
        /// </summary>
        public void RunDataEngine(bool accumulate, [CanBeNull] AnswerBase ab, string currentUICulture)
        {
            if (ab == null) return;
            // It is disposed in the finally block, so it is also released on the early return and
            // on exceptions.
            WaitIndicator wait = new WaitIndicator();
            try
            {
                ReportTemplateRec tblRec;
                if (!Template.Get(_reportName, out tblRec))
                    return;
                _rptDocExt = new ReportDocExt(tblRec.DocRec.Doc);
                _resultTemplate = new ParseTemplate(_estData, _rptDocExt, ab, currentUICulture) { NoUI = true };
                if (_addSketch && _rptDocExt.Doc.IncludbrimeRel())
                {
                    _resultTemplate.SketchSelected = true;
                    SketchOptSettings sksettings = _estData.Setting.SktOpts;
                    TakeOffItemCollection takeoffs = new TakeOffItemCollection();
                    IDocument sktDoc = _estData.SketchDocument;
                    sktDoc.UpdateTakeOff();
                    // Each GetTakeOff call runs before its setting is checked. The chain stops at
                    // the first takeoff type that is both found and set to print. Example: Deck is
                    // found but PrintDeckFramingTakeoff is false, so the chain goes on to
                    // FramingFloor. Whichever type matches, one TAKEOFFS document is added.
                    if ((sktDoc.GetTakeOff(TakeOff.Deck, ref takeoffs) && sksettings.PrintDeckFramingTakeoff) ||
                        (sktDoc.GetTakeOff(TakeOff.FramingFloor, ref takeoffs) && sksettings.PrintFloorFramingTakeoff) ||
                        (sktDoc.GetTakeOff(TakeOff.Flooring, ref takeoffs) && sksettings.PrintFlooringTakeoff) ||
                        (sktDoc.GetTakeOff(TakeOff.Foundation, ref takeoffs) && sksettings.PrintFtgsFoundationTakeoff) ||
                        (sktDoc.GetTakeOff(TakeOff.FramingRoof, ref takeoffs) && sksettings.PrintRoofFramingTakeoff) ||
                        (sktDoc.GetTakeOff(TakeOff.Staircase, ref takeoffs) && sksettings.PrintStaircaseFramingTakeoff) ||
                        (sktDoc.GetTakeOff(TakeOff.Wall, ref takeoffs) && sksettings.PrintWallFramingTakeoff))
                    {
                        _resultTemplate.FromTakeoffDocExt = new ReportDocExt(Template.GetReportDoc("TAKEOFFS"));
                        _resultTemplate.TakeOffSelected = true;
                    }
                    // The SKETCH document is added whenever this branch runs, whether or not any
                    // takeoff matched.
                    _resultTemplate.FromSketchDocExt = new ReportDocExt(Template.GetReportDoc("SKETCH"));
                    // Roof annotations need both the print setting and a roof in the sketch
                    // document.
                    if (sksettings.PrintRoofAnnotations)
                    {
                        if (_estData.SketchDocument.HasRoof())
                        {
                            _resultTemplate.FromSketchRoofAnnotationsDocExt = new ReportDocExt(Template.GetReportDoc("ROOF_ANNOTATIONS"));
                            _resultTemplate.SketchRoofAnnotationsSelected = true;
                        }
                    }
                }
                //Fire the event so listeners can configure the ParseTemplate
                if (ConfigureParseTemplate != null)
                    ConfigureParseTemplate(_resultTemplate);
                // Listeners see the template after the sketch and takeoff selections are made and
                // before it runs.
                _resultTemplate.Run(accumulate, true);
            }
            finally
            {
                if (wait != null) wait.Dispose();
            }
        }

        /// <summary>
        /// Builds the ParseTemplate without an answer base or culture. It adds no sketch documents,
        /// raises no event and calls Run with false as its second argument.
        /// </summary>
        public void RunDataEngine(bool accumulate)
        {
            WaitIndicator wait = new WaitIndicator();
            try
            {
                ReportTemplateRec tblRec;
                if (!Template.Get(_reportName, out tblRec))
                    return;
                _rptDocExt = new ReportDocExt(tblRec.DocRec.Doc);
                _resultTemplate = new ParseTemplate(_estData, _rptDocExt, false, null);
                _resultTemplate.NoUI = true;
                _resultTemplate.Run(accumulate, false);
            }
            finally
            {
                if (wait != null) wait.Dispose();
            }
        }

        public string GetReportDesc(string culture)
        {
            return GetReportDesc(Template, _reportName, culture);
        }

        /// <summary>
        /// Falls back to the report name followed by the culture in parentheses when the stored
        /// description is empty. Example: "ABC" with "en-US" gives "ABC(en-US)".
        /// </summary>
        public static string GetReportDesc(IReportTemplate templateTbl, string reportName, string culture)
        {
            string desc = Report.GetReportDescription(culture, templateTbl.GetReportDesc(reportName));
            if (desc.Length == 0) desc = reportName + "(" + culture + ")";
            return desc;
        }

        /// <summary>
        /// Copies only the tables that are still null. Called from the constructor, when both are
        /// null, so both get copied there.
        /// </summary>
        private void CreateReportTbl()
        {
            if (_definitionTbl == null || Template == null)
            {
                if (_definitionTbl == null)
                    _definitionTbl = (IReportDefinition)_estData.Xm8Tables.Core.ReportDefinition.ConstructCopy();
                if (Template == null)
                    Template = (IReportTemplate)_estData.Xm8Tables.Core.ReportTemplate.ConstructCopy();
            }
        }
        #endregion
    }
}
