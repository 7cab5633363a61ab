using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;

using System.Collections.Generic;



using Core.Busi;
using static Core.Busi.GlobalXCMILSearch;

using Core.Data;
using static Core.Data.PreferenceChanges;

using Core.Interface.ITables;

using Core.Sys;

using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;

using Ixrerio.Data;

using Ixrerio.Interface.ITables;
using MILUtils = Core.Data.MILUtils;

namespace Ixrerio.MP.Proj.Model.Preferences
{
    /// <summary>
    /// The data-model class for preferences for XactContents
    /// </summary>
    public class XactContentsSystemOptionsModel 
        : IPreferenceModel
    {
        #region Class Constants
        /// <summary>
        /// Special protocol text for HTTP protocol
        /// </summary>
        private const string HTTP_PROTOCOL = "http";

        /// <summary>
        /// Special protocol text for HTTPS protocol
        /// </summary>
        private const string HTTPS_PROTOCOL = "https";

        /// <summary>
        /// XCDApplet message to start
        /// </summary>
        private const string XCSVC_APPLET_START = "-s+";
        
        /// <summary>
        /// XCDApplet message to stop
        /// </summary>
        private const string XCSVC_APPLET_STOP = "-s-";  
      
        /// <summary>
        /// The maximum download throttle value
        /// </summary>
        private const int DOWNLOAD_THROTTLE_MAX = 100;

        /// <summary>
        /// The minimum download throttle value
        /// </summary>
        private const int DOWNLOAD_THROTTLE_MIN = 10;

        #endregion

        #region Fields
        /// <summary>
        /// The Ixrerio State used in this class
        /// </summary>
        private IXm8State _xm8State;

        /// <summary>
        /// The original options saved for comparison  
        /// </summary>
        private XCOptionsDoc _origOptions;

        /// <summary>
        /// The original searchoptions saved for comparison 
        /// </summary>
        private XCSearchOptionsDoc _origSearchOptions;

        /// <summary>
        /// The user preference data
        /// </summary>
        private DesktopPreferenceData _preferenceData;

        /// <summary>
        /// The invalid characters for the address field
        /// </summary>
        private readonly string[] INVALID_ADDR_CHARS = {"/", " ", "?", "&", "="}; 

        /// <summary>
        /// The URL of the web service.
        /// </summary>
        private string _xcWebServiceURL;

        /// <summary>
        /// The original web service URL.
        /// </summary>
        private string _origXCWebServiceURL;

        /// <summary>
        /// The SystemSettings doc (which is where this preference is saved)
        /// </summary>
        [NotNull]
        private SystemSettingsDoc _systemSettings;

        /// <summary>
        /// The countries to download
        /// </summary>
        private List<CountryType> _countries;

        /// <summary>
        /// The address of the host in the URL for the XactContents web service
        /// </summary>
        private string _webAddress;

        /// <summary>
        /// Indicates whether this object exists in a unit test
        /// </summary>
        private bool _isUnitTest;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor for XactContentsSystemOptionsModel
        /// </summary>
        /// <param name="xm8State">A reference to Xm8State</param>
        /// <param name="preferenceData">A reference to the user preference data</param>
        /// <param name="systemSettings">A reference to a SystemSettings doc</param>
        /// <param name="changeFlags">The flags indicating what in these preferences may have changed.</param>
        /// <param name="isUnitTest">Indicates whether this a unit test or not.</param>
        public XactContentsSystemOptionsModel([NotNull] IXm8State xm8State, DesktopPreferenceData preferenceData, 
                                        [NotNull] SystemSettingsDoc systemSettings, 
                                        [NotNull] XactContentPrefChangeFlags changeFlags, bool isUnitTest = false)
        {
            _xm8State = xm8State;
            _preferenceData = preferenceData;

            XCOptionsDoc xcOptions = _xm8State.XCOptions;
            // Save the original options
            _origOptions = new XCOptionsDoc(xcOptions);
            // The search options are copied as well so the setter of DownloadLocalXCMIL can tell
            // whether local searching was on when the page opened.
            _origSearchOptions = new XCSearchOptionsDoc(xm8State.XCSearchOptions);

            // Load the XactContents web service URL.
            LoadXCWebServiceURL(isUnitTest);
            // The URL is compared against this baseline in SetWebServiceChanged; it is reset after
            // each save, so later edits compare against the last saved value rather than the one
            // loaded here.
            _origXCWebServiceURL = _xcWebServiceURL;

            ChangeFlags = changeFlags;
            _systemSettings = systemSettings;

            // A working copy of the selected countries; SetCountryDoDownload writes it back to the
            // options as a fresh array on every change.
            _countries = new List<CountryType>();

            // Build list of selected countries
            foreach (CountryType country in xcOptions.DownloadCountries)
            {
                _countries.Add(country);
            }

            EnableInputControls = true;

            // These two strings must match the literals tested in SelectedHttp, because the combo
            // box value is compared with them exactly.
            HttpOptions = new List<string> { "http://", "https://" };        
        }

        #endregion

        #region Properties
        public bool EnableInputControls { get; private set; }

        /// <summary>
        /// Gets the http options for the UI (typically combo box) to populate itself. 
        /// </summary>
        [NotNull]
        public List<string> HttpOptions { get; private set; }

        /// <summary>
        /// Gets or sets the web address part of the XactContents web service URL.
        /// </summary>
        /// <remarks>This address is the same for all users.</remarks>
        [NotNull]
        internal string WebAddress
        {
            get
            {
                // The host part is derived lazily from the full URL once and then cached; the
                // setter keeps the cache in step with the URL.
                if (_webAddress == null)
                {
                    UrlHelper helper;
                    if (UrlHelper.TryParse(_xcWebServiceURL, out helper))
                    {
                        _webAddress = helper.ToStringNoScheme();
                    }
                    else
                    {
                        // When the stored URL does not parse, the scheme is still removed so the
                        // address box never shows the protocol twice.
                        _webAddress = UrlHelper.StripScheme(_xcWebServiceURL);
                    }
                }

                return _webAddress;
            }

            set
            {
                // Input holding a slash, space, query or parameter character is dropped without
                // feedback, so the property keeps its previous value.
                if (!IsAddressValid(value))
                {
                    return;
                }

                string testUrl = SelectedHttp + value;
                UrlHelper testHelper;
                if (UrlHelper.TryParse(testUrl, out testHelper))
                {
                    _xcWebServiceURL = testUrl;
                    _webAddress = value;
                    SetWebServiceChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the URL protocol used for the XactContents web service.
        /// </summary>
        /// <remarks>This selection is the same for all users.</remarks>
        [NotNull]
        internal string SelectedHttp
        {
            get
            {
                if (_xcWebServiceURL.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    return "https://";
                }

                return "http://";
            }

            set
            {
                // True when the current URL is already https; despite its name it means the URL is
                // https now, not that a switch is wanted.
                bool switchToHttps = _xcWebServiceURL.ToLower().StartsWith(HTTPS_PROTOCOL);
                // Selecting https on a URL that is already https leaves the URL alone, so only a
                // real change reaches SetWebServiceChanged as a difference.
                if ("https://" == value && !switchToHttps)
                {
                    _xcWebServiceURL = "https://" + UrlHelper.StripScheme(_xcWebServiceURL);
                }
                else if ("http://" == value)
                {
                    if (switchToHttps)
                    {
                        _xcWebServiceURL = "http://" + UrlHelper.StripScheme(_xcWebServiceURL);
                    }
                }

                // Called for every selection, but it only acts when the URL differs from the last
                // saved one.
                SetWebServiceChanged();
            }
        }

        /// <summary>
        /// Gets or sets whether the user downloads to the local system or not
        /// </summary>
        public bool DownloadLocalXCMIL
        {
            get
            {
                return _xm8State.XCOptions.DownloadLocalXCMIL;
            }

            set
            {
                _xm8State.XCOptions.DownloadLocalXCMIL = value;
                DownloadBy = value ? Environment.MachineName + string.Format("\\{0}", _xm8State.UserCode) : string.Empty;
                // A change of DownloadBy alone counts as a change, so the same setting saved by
                // another machine or user still restarts the applet on page change.
                ChangeFlags.DownloadLocalXCMILChanged = 
                    (_origOptions.DownloadLocalXCMIL != value) || (_origOptions.DownloadBy != DownloadBy);

				//Set LocalXCMIL searching to be synced witht his setting
                if (_origSearchOptions.UseLocalXCMIL)
                {
                    _xm8State.XCSearchOptions.UseLocalXCMIL = value; //no need to change downloadby since it is set above
                }
            }
        }

        /// <summary>
        /// Gets or sets whether can download during work hours or not
        /// </summary>
        public bool AllowWorkHourDownload
        {
            get
            {
                return _xm8State.XCOptions.AllowWorkHoursDownload;
            }

            set
            {
                _xm8State.XCOptions.AllowWorkHoursDownload = value;
                ChangeFlags.AllowWorkHoursDownloadChanged = !(_origOptions.AllowWorkHoursDownload == value);
            }
        }

        /// <summary>
        /// Gets or sets the download throttle 
        /// </summary>
        public int DownloadThrottle
        {
            get
            {
                return _xm8State.XCOptions.DownloadThrottle;
            }

            set
            {
                // Values above the maximum are clamped to 100; values below the minimum of 10 are
                // not raised here.
                _xm8State.XCOptions.DownloadThrottle = 
                    value <= DownloadThrottleMax ? value : DownloadThrottleMax;
                // Compares against the stored, clamped value so that entering 150 when 100 was
                // saved does not count as a change.
                ChangeFlags.DownloadThrottleChanged = !(_origOptions.DownloadThrottle == _xm8State.XCOptions.DownloadThrottle);
            }
        }

        /// <summary>
        /// Gets the maximum allowed download throttle
        /// </summary>
        public int DownloadThrottleMax
        {
            get
            {
                return DOWNLOAD_THROTTLE_MAX;
            }
        }

        /// <summary>
        /// Gets the minimum allowed download throttle
        /// </summary>
        public int DownloadThrottleMin
        {
            get
            {
                return DOWNLOAD_THROTTLE_MIN;
            }
        }

        /// <summary>
        /// Gets a flag indicating us or international product
        /// </summary>
        public bool IsUSAProduct
        {
            get
            {
                return !IsInternationalProduct;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this is an international product or not
        /// </summary>
        public bool IsInternationalProduct
        {
            get
            {
                // The Contractor build is treated as the international product; every other build
                // counts as USA.
                return BuildType.Product == BuildProductEnum.Contractor;
            }
        }

        /// <summary>
        /// Gets or sets the selected country index (of the middle column with tabs)
        /// </summary>
        public int SelectedCountry
        {
            get
            {
                return _preferenceData.ActiveCountryTab;
            }

            set
            {                
                _preferenceData.ActiveCountryTab = value;
            }
        }

        /// <summary>
        /// Gets the union set of departments; which is USA options
        /// </summary>
        [CanBeNull]
        public XCMILDepartmentsDoc DepartmentsUSA
        {
            get
            {
                return UpToDateDepartments(CountryType.USA);
            }
        }

        /// <summary>
        /// Gets the list of fireloss departments for Canada
        /// </summary>
        [CanBeNull]
        public XCMILDepartmentsDoc DepartmentsCanada
        {
            get
            {
                return UpToDateDepartments(CountryType.CANADA);
            }
        }

        /// <summary>
        /// Gets the list of fireloss departments for UK
        /// </summary>
        [CanBeNull]
        public XCMILDepartmentsDoc DepartmentsUK
        {
            get
            {
                return UpToDateDepartments(CountryType.UK);
            }
        }

        /// <summary>
        /// Gets the list of fireloss departments for Ireland
        /// </summary>
        [CanBeNull]
        public XCMILDepartmentsDoc DepartmentsIreland
        {
            get
            {
                return UpToDateDepartments(CountryType.IRELAND);
            }
        }

        /// <summary>
        /// Gets the list of fireloss departments for Netherlands
        /// </summary>
        [CanBeNull]
        public XCMILDepartmentsDoc DepartmentsNetherlands
        {
            get
            {
                return UpToDateDepartments(CountryType.NETHERLANDS);
            }
        }

        /// <summary>
        /// Gets the total download size in KBytes for the selected countries
        /// </summary>
        public int TotalDownloadSize { get; private set; }

        /// <summary>
        /// Gets or sets whether to download USA data
        /// </summary>
        public bool DoDownloadUSA
        {
            get
            {
                return _countries.Contains(CountryType.USA);
            }

            set
            {
                SetCountryDoDownload(CountryType.USA, value);
            }
        }

        /// <summary>
        /// Gets or sets whether to download Canada data
        /// </summary>
        public bool DoDownloadCanada
        {
            get
            {
                return _countries.Contains(CountryType.CANADA);
            }

            set
            {
                SetCountryDoDownload(CountryType.CANADA, value);
            }
        }

        /// <summary>
        /// Gets or sets whether to download UK data
        /// </summary>
        public bool DoDownloadUK
        {
            get
            {
                return _countries.Contains(CountryType.UK);
            }

            set
            {
                SetCountryDoDownload(CountryType.UK, value);
            }
        }

        /// <summary>
        /// Gets or sets whether to download Ireland data
        /// </summary>
        public bool DoDownloadIreland
        {
            get
            {
                return _countries.Contains(CountryType.IRELAND);
            }

            set
            {
                SetCountryDoDownload(CountryType.IRELAND, value);
            }
        }

        /// <summary>
        /// Gets or sets whether to download Netherlands data
        /// </summary>
        public bool DoDownloadNetherlands
        {
            get
            {
                return _countries.Contains(CountryType.NETHERLANDS);
            }

            set
            {
                SetCountryDoDownload(CountryType.NETHERLANDS, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the UI in USA tab is enabled or not
        /// </summary>
        public bool IsEnabledUSA
        {
            get
            {
                return DownloadLocalXCMIL && DoDownloadUSA;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the UI in Canada tab is enabled or not
        /// </summary>
        public bool IsEnabledCanada
        {
            get
            {
                return DownloadLocalXCMIL && DoDownloadCanada;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the UI in UK tab is enabled or not
        /// </summary>
        public bool IsEnabledUK
        {
            get
            {
                return DownloadLocalXCMIL && DoDownloadUK;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the UI in Ireland tab is enabled or not
        /// </summary>
        public bool IsEnabledIreland
        {
            get
            {
                return DownloadLocalXCMIL && DoDownloadIreland;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the UI in Netherlands tab is enabled or not
        /// </summary>
        public bool IsEnabledNetherlands
        {
            get
            {
                return DownloadLocalXCMIL && DoDownloadNetherlands;
            }
        }

        /// <summary>
        /// Gets the string of who is downloading to this system. Format is machineName\userCode
        /// </summary>
        public string DownloadBy
        {
            get
            {
                return _xm8State.XCOptions.DownloadBy;
            }

            private set
            {
                _xm8State.XCOptions.DownloadBy = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether it's workstation or server
        /// </summary>
        public bool IsWorkstation
        {
            get
            {
                return ApplicationData.IsWorkStation;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the object is being used in the same system or not
        /// </summary>
        public bool IsSameSystem
        {
            get
            {
                // A prefix match on the machine name, so a machine whose name begins with this
                // one's name also counts as the same system.
                return DownloadBy.StartsWith(Environment.MachineName);
            }
        }

        /// <summary>
        /// Gets the change flags for Xact Contents preferences
        /// </summary>
        [NotNull]
        public XactContentPrefChangeFlags ChangeFlags { get; private set; }
        #endregion Properties

        #region Methods
        #region Internal Methods
        /// <summary>
        /// Adding a country already present or removing one that is absent does nothing, so the
        /// list never holds duplicates and the options are only rewritten on a real change.
        /// </summary>
        internal void SetCountryDoDownload(CountryType country, bool doDownload)
        {
            if (_countries.Contains(country))
            {
                if (!doDownload)
                {
                    _countries.Remove(country);
                    _xm8State.XCOptions.DownloadCountries = _countries.ToArray();
                }
            }
            else if (doDownload)
            {
                _countries.Add(country);
                _xm8State.XCOptions.DownloadCountries = _countries.ToArray();
            }
        }

        /// <summary>
        /// Called when the EditPreferencesView received a PageChange event
        /// </summary>
        internal void PageChange(IXm8State xm8State)
        {
            // Saving happens only when something changed, and the save error message is discarded.
            if (ChangeFlags.AnyChanged())
            {
                string ignoredErrorMessage;
                xm8State.Save(out ignoredErrorMessage);

                // The download applet is started or stopped only after the state is saved, so it
                // starts from the new settings.
                if (ChangeFlags.DownloadLocalXCMILChanged)
                {
                    string msg = DownloadLocalXCMIL ? XCSVC_APPLET_START : XCSVC_APPLET_STOP;
                    using (Process p = Process.Start(Path.Combine(Paths.ExecutingAssemblyPath, "XCDownloadApplet.exe"), msg))
                    {
                        if (p == null)
                        {
                            // Raised when the process cannot be started, so a failed applet start
                            // is not silently lost.
                            throw new ApplicationException("XCDownloadApplet.exe");
                        }
                    }
                }
            }

            // Checked apart from the save branch because department changes are not necessarily
            // part of AnyChanged.
            if (ChangeFlags.SearchDepartmentsChanged)
            {
                // The browser window should be 'refreshed' if departments have changed
                MILSearch.RemoveReferences();
            }
        }

        /// <summary>
        /// Called when some department change occured
        /// </summary>
        internal void DepartmentChanged()
        {
            ChangeFlags.SearchDepartmentsChanged = true; 
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Determines whether the host part of an URL is valid or not.
        /// </summary>
        /// <param name="address">The string containing the host part of the URL.</param>
        /// <returns>true if the host part is properly formed for a URL; 
        /// otherwise, false.</returns>
        private bool IsAddressValid([NotNull] string address)
        {
            foreach (string invalid in INVALID_ADDR_CHARS)
            {
                if (address.Contains(invalid))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sets the changed state of the web service URL; related to save if changed.
        /// </summary>
        private void SetWebServiceChanged()
        {
            // When the URL has not changed nothing is saved and the department lists keep their
            // current state.
            if (_xcWebServiceURL != _origXCWebServiceURL)
            {
                ChangeFlags.XCWebServiceUrlChanged = true;

                SaveXCWebServiceURL();
                // The baseline moves to the saved URL so repeated edits save once per real change.
                _origXCWebServiceURL = _xcWebServiceURL;

                // Both department lists came from the old service and are marked stale so the next
                // read fetches them again from the new address.
                _xm8State.XCOptions.LocalSearchDepartments.IsUpToDate = false;
                _xm8State.XCSearchOptions.OnlineSearchDepartments.IsUpToDate = false;
            }
        }

        /// <summary>
        /// Loads the XactContents web service URL.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void LoadXCWebServiceURL(bool isUnitTest)
        {
            _isUnitTest = isUnitTest;
            _xcWebServiceURL = isUnitTest ? "https://contents-service.example" : Core.Data.Urls.GetURL(UrlEnum.XactContents); ;
        }

        /// <summary>
        /// Saves the XactContents web service URL.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void SaveXCWebServiceURL()
        {
            UrlHelper tmp = null;
            // The URL is persisted only outside unit tests and only when it parses.
            if (!_isUnitTest && !string.IsNullOrEmpty(_xcWebServiceURL) && UrlHelper.TryParse(_xcWebServiceURL, out tmp))
            {
                Core.Data.Urls.PutURL(UrlEnum.XactContents, _xcWebServiceURL);
                // Update the Url so other services will be in-sync.
                MILUtils.XCQueryURL = _xcWebServiceURL;
            }
        }

        /// <summary>
        /// Gets the departments doc if it's uptodate, or updates it and gets from online if not
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")] 
        private XCMILDepartmentsDoc UpToDateDepartments(CountryType type)
        {          
            XCMILUIDepartmentsDoc doc = _xm8State.XCOptions.LocalSearchDepartments;
            if (!doc.IsUpToDate)
            {
                // Async call (handled based on the xx.IsUpToDate flag)
                XCMilUpdateMgr.SynchronizeCountries(doc, DepartmentRequestType.Downloadable, SaveCallback);
            }

            return doc.GetCountryDepartments(type);
        }

        /// <summary>
        /// Called when Departments synchronization process completes
        /// </summary>
        private void SaveCallback()
        {
            string errMsg;
            _xm8State.SaveXCOptionsDoc(out errMsg);
        }
        #endregion
        #endregion Methods
    }
}
