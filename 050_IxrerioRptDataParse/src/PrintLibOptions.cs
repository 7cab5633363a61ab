/*
 * Carries the settings and callbacks for one print run, together with three result lists that are
 * filled as templates are parsed and reports are built. The lists are created with the object and
 * exposed both as public fields and through read-only properties that return the same instances,
 * so additions through either route are seen by both. The culture-only constructor sets defaults;
 * the second chains to it and then copies the templates, culture and profile code from the
 * supplied state.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Core.Data;
using Core.Rpt.Data;
using Core.Rpt.Print;


namespace Ixrerio.Rpt.DataParse
{
    public class PrintLibOptions
    {
        public PrintFormat Format { get; set; }
        public LetterHeadEnum LetterHead { get; set; }
        public string Culture { get; set; }
        /// <summary>
        /// Fixed at construction: it is only assigned in the constructor.
        /// </summary>
        public string CultureUI { get; private set; }
        public bool SaveAsOption { get; set; }
        public string PrintFile { get; set; }
        public string ReportDesc { get; set; }
        public object PrintSettings { get; set; }
        public string ProfileCode { get; set; }
        public InchMargins Margins { get; set; }
        public bool PLType { get; set; }
        public PrintProgressInit ProgressInitHandler { get; set; }
        public PrintProgressHandler ProgressStepHandler { get; set; }
        public PrintProgressHandler ProgressCloseHandler { get; set; }
        public PrintMessageHandler InfoHandler { get; set; }
        public PrintMessageHandler ErrorHandler { get; set; }
        public PrintToPrinterHandler PrinterHandler { get; set; }
        public PrintViewerHandler PreviewHandler { get; set; }
        public SentToPrinterHandler SentToPrinterHandler { get; set; }
        public SignatureHandler SignatureHandler { get; set; }
        public SketchImageHandler SketchImageHandler1 { get; set; }
        public SketchImageHandler SketchImageHandler2 { get; set; }
        public object WindowOwner { get; set; }
        public Ixrerio.Interface.ITables.IXm8State Xm8State { get; set; }
        public bool StripEmbeddedPdfs { get; set; }
        public List<ParseTemplate> _resultTemplates = new List<ParseTemplate>();
        public List<TopSectionInfo> _topList = new List<TopSectionInfo>(1);
        public List<Report> _completeReports = new List<Report>();

        // By default have ResultTemplates and TopList.
        public PrintLibOptions(string currentUICulture)
        {
            //
            // Defaults.
            //

            PrintFile = string.Empty;
            // Culture, Format, SaveAsOption and the handler properties not set here keep their
            // type defaults in this constructor.
            ReportDesc = string.Empty;
            Margins = new InchMargins(0, 0, 0, 0);
            ProgressInitHandler = null;       // progress can be setup by caller.
            ProgressStepHandler = null;
            ProgressCloseHandler = null;
            Xm8State = null;
            LetterHead = LetterHeadEnum.LetterHead;

            // A null or empty argument falls back to the current thread's UI culture name, for
            // example "en-US".
            if (String.IsNullOrEmpty(currentUICulture))
                CultureUI = Thread.CurrentThread.CurrentUICulture.ToString();
            else
                CultureUI = currentUICulture;
        }

        /// <summary>
        /// Runs the culture-only constructor first, so its defaults, including the null Xm8State,
        /// are in place before being replaced here. xm8State is dereferenced immediately, and
        /// AddRange appends the templates after any already held, which on a new object is none.
        /// </summary>
        public PrintLibOptions(IEnumerable<ParseTemplate> resultTemplates, Ixrerio.Interface.ITables.IXm8State xm8State, String currentUICulture)
            : this(currentUICulture)
        {
            _resultTemplates.AddRange(resultTemplates);
            Culture = xm8State.Translator.Culture;
            SaveAsOption = true;
            ProfileCode = xm8State.ProfileCode; // Always used.
            Xm8State = xm8State;
        }

        ///<summary>
        ///   This property contains all the reports from the parser that will be printed.
        ///</summary>
        public List<Report> CompleteReports
        {
            get { return _completeReports; }
        }

        ///<summary>
        ///   This property contains all the report results from the source Parser.
        ///</summary>
        public List<ParseTemplate> ResultTemplates
        {
            get { return _resultTemplates; }
        }

        ///<summary>
        ///   This property contains all the TOP sections that we need to pull from the reports.
        ///</summary>
        public List<TopSectionInfo> TopList
        {
            get { return _topList; }
        }

        /// <summary>
        /// Appends to the same list that ResultTemplates returns; duplicates are not checked.
        /// </summary>
        public void AddTemplate(ParseTemplate template)
        {
            ResultTemplates.Add(template);
        }
    }
}
