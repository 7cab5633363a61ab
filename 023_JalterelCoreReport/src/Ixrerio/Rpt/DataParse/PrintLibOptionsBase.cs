/*
 * Collects the settings for one print or report run, generic over the template type T that it
 * keeps in a list. The three constructors chain: the provider-only one passes a null template
 * sequence to the full one, which first runs the culture-only one. That first step resets the file
 * and description to empty strings and the progress handlers and provider to null, and picks the
 * UI culture. The full step then reads Culture and ProfileCode from the provider, turns
 * SaveAsOption on and copies any templates. Subclasses only supply Type; the handlers and other
 * settings are plain properties the caller fills afterwards.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Report.Ixrerio.Rpt.DataParse {
    public abstract class PrintLibOptionsBase<T> : IPrintLibOptions
    {
        public PrintLibOptionsTypes.PrintMessageHandler InfoHandler { get; set; }
        public PrintLibOptionsTypes.PrintMessageHandler ErrorHandler { get; set; }
        public PrintLibOptionsTypes.PrintToPrinterHandler PrinterHandler { get; set; }
        public PrintLibOptionsTypes.PrintViewerHandler PreviewHandler { get; set; }

        /// <summary>
        /// Backs both ResultTemplates and AddTemplate, so all three work on one list; it starts
        /// empty, so callers never see null.
        /// </summary>
        public List<T> _resultTemplates = new List<T>();

        public PrintLibOptionsBase(string currentUICulture) {

            PrintFile = string.Empty;
            ReportDesc = string.Empty;

            ProgressInitHandler = null;
            ProgressStepHandler = null;
            ProgressCloseHandler = null;
            Provider = null;

            // A null or empty argument falls back to the calling thread's current UI culture name,
            // such as "en-US"; any other string is kept as given, without being checked.
            if (string.IsNullOrEmpty(currentUICulture)) {
                CultureUI = System.Threading.Thread.CurrentThread.CurrentUICulture.ToString();
            } else {
                CultureUI = currentUICulture;
            }
        }

        public PrintLibOptionsBase(IGeneralDataProvider provider, string currentUICulture)
            : this((IEnumerable<T>)null, provider, currentUICulture)
        {
        }

        public PrintLibOptionsBase(IEnumerable<T> resultTemplates, IGeneralDataProvider provider, string currentUICulture)
            : this(currentUICulture) {

            // provider must be non-null here, because its translator and profile code are read
            // before anything tests it.
            Culture = provider.GetTranslator().Culture;

            // We always want the save as dialog shown in GUI.
            SaveAsOption = true;

            ProfileCode = provider.GetProfileCode();

            Provider = provider;

            // The elements are copied into the list, so the caller's collection itself is not
            // kept; null simply leaves the list empty.
            if (resultTemplates != null) {
                _resultTemplates.AddRange(resultTemplates);
            }
        }

        public abstract ReportGenerationTypeEnum Type { get; }
        public PrintFormat Format { get; set; }
        public string PrintFile { get; set; }
        public string ReportDesc { get; set; }
        public string ProfileCode { get; set; }
        public bool SaveAsOption { get; set; }
        public string Culture { get; set; }
        public string CultureUI { get; protected set; }
        public object WindowOwner { get; set; }
        /// <summary>
        /// Can be a user provider in remoting mode.
        /// </summary>
        public IGeneralDataProvider Provider { get; set; }
        public PrintProgressInit ProgressInitHandler { get; set; }
        public PrintProgressHandler ProgressStepHandler { get; set; }
        public PrintProgressHandler ProgressCloseHandler { get; set; }
        public Print.SentToPrinterHandler SentToPrinterHandler { get; set; }
        public Print.SignatureHandler SignatureHandler { get; set; }
        public Project.AnswerBase.SketchImageHandler SketchImageHandler1 { get; set; }
        public Project.AnswerBase.SketchImageHandler SketchImageHandler2 { get; set; }
        public object PrintSettings { get; set; }
        public List<T> ResultTemplates {
            get { return _resultTemplates; }
        }

        public void AddTemplate(T template)
        {
            ResultTemplates.Add(template);
        }
    }
}
