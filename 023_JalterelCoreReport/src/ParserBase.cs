/*
 * Base for report parsers: derived classes implement Run, and this class holds the culture info,
 * data providers and UI culture name they share. Progress goes out by two routes. One is the
 * ProgressInit and ProgressStep events, which derived classes raise through RunProgressStep or
 * read out through the SetTo methods. The other is a set of separate handler properties that the
 * public Run methods invoke. GetDescription turns a stored multi-language description into text
 * for the current UI culture.
 */
using System;
using System.Text;
using System.Threading;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.CustomForms;

namespace Jalterel.Core.Report
{
    public abstract class ParserBase : IParser
    {
        protected readonly ICurrentCultureInfo _currentCultureInfo;
        protected IFormsDataFactory _formsDataFactory;
        protected IGeneralDataProvider _generalDataProvider;
        protected string _currentUICulture = "";

        public abstract void Run();


        /// <summary>
        /// The UI culture is set last, through SetCurrentUICulture, so a null or empty argument is
        /// replaced by the calling thread's UI culture.
        /// </summary>
        public ParserBase(ICurrentCultureInfo currentCultureInfo, IGeneralDataProvider generalDataProvider, IFormsDataFactory formsDataFactory, string currentUICulture)
        {
            _generalDataProvider = generalDataProvider;
            _currentCultureInfo = currentCultureInfo;
            _formsDataFactory = formsDataFactory;
            SetCurrentUICulture(currentUICulture);
        }

        public ICurrentCultureInfo CurrentCultureInfo
        {
            get { return _currentCultureInfo; }
        }
        public IGeneralDataProvider Provider
        {
            get { return _generalDataProvider; }
        }
        public string CurrentUICulture
        {
            get { return _currentUICulture; }
        }
        public bool NoUI { get; set; }

        protected PrintProgressInit _progressInitHandler = null;
        public event PrintProgressInit ProgressInit;
        public PrintProgressInit ProgressInitHandler
        {
            get
            {
                return _progressInitHandler;
            }
            set
            {
                _progressInitHandler = value;
            }
        }


        /// <summary>
        /// Hands a derived class the event's current delegate, which is null when nobody has
        /// subscribed. A field-like event can only be invoked or read inside its declaring class.
        /// </summary>
        protected void SetToProgressInit(out PrintProgressInit tmp)
        {
            tmp = ProgressInit;
        }
        protected PrintProgressHandler _progressStepHandler = null;
        public event PrintProgressHandler ProgressStep;
        protected void SetToProgressStep(out PrintProgressHandler tmp)
        {
            tmp = ProgressStep;
        }
        public PrintProgressHandler ProgressStepHandler
        {
            get
            {
                return _progressStepHandler;
            }
            set
            {
                _progressStepHandler = value;
            }
        }

        protected PrintProgressHandler _progressCloseHandler = null;
        public PrintProgressHandler ProgressCloseHandler
        {
            get
            {
                return _progressCloseHandler;
            }
            set
            {
                _progressCloseHandler = value;
            }
        }

        /// <summary>
        /// Looks the description up for _currentUICulture first. An empty result falls back to
        /// MultiLangString.GetString with an empty culture argument.
        /// </summary>
        protected string GetDescription(string description)
        {
            string tmp = Report.GetDisplayString(new Project.Report.MultiLangString(description), _currentUICulture);
            if (tmp.Length == 0)
            {
                tmp = Jalterel.Core.Project.Report.MultiLangString.GetString(description, "");
            }
            return tmp;
        }

        /// <summary>
        /// Invokes the ProgressInitHandler property, not the ProgressInit event. Each of these Run
        /// methods does nothing when its target is null.
        /// </summary>
        public void RunInitProgress(Object sender, PrintProgress e)
        {
            ProgressInitHandler?.Invoke(sender, e);
        }

        public void RunProgressStepHandler(string action)
        {
            _progressStepHandler?.Invoke(action);
        }
        public void RunProgressClosehandler(string action)
        {
            _progressCloseHandler?.Invoke(action);
        }

        protected void RunProgressStep(string action)
        {
            ProgressStep?.Invoke(action);
        }

        protected void SetCurrentUICulture(string currentUICulture)
        {
            // For example, null or "" with the thread's UI culture set to French (France) stores
            // "fr-FR", the CultureInfo name.
            if (string.IsNullOrEmpty(currentUICulture))
            {
                _currentUICulture = Thread.CurrentThread.CurrentUICulture.ToString();
                return;
            }
            _currentUICulture = currentUICulture;
        }
    }
}
