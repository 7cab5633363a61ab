using System;
using System.Collections.ObjectModel;


using Core.Busi;

using Core.Data;
using static Core.Data.PreferenceChanges;

using Core.Interface.ITables;

using Core.Sys;

using Ixrerio.Busi;

using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.Preferences
{
    /// <summary>
    /// The data-model class for preferences for XactContents
    /// </summary>
    public class XactContentsUserOptionsModel : IPreferenceModel
    {
        #region Fields
        /// <summary>
        /// The Ixrerio State used in this class
        /// </summary>
        [NotNull]
        private IXm8State _xm8State;

        /// <summary>
        /// The search preferences to work with
        /// </summary>
        private XCSearchOptionsDoc _searchOptions;

        /// <summary>
        /// The original searchoptions saved for comparison 
        /// </summary>
        private XCSearchOptionsDoc _origSearchOptions;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor for XactContentsUserOptionsModel
        /// </summary>
        /// <param name="xm8State">A reference to Xm8State</param> 
        /// <param name="changeFlags">The flags indicating what in these preferences may have changed.</param>
        public XactContentsUserOptionsModel([NotNull] IXm8State xm8State, [NotNull] XactContentSearchPrefChangeFlags changeFlags)
        {
            _xm8State = xm8State;

            _searchOptions = _xm8State.XCSearchOptions; 
            // Save the original options
            _origSearchOptions = new XCSearchOptionsDoc(_searchOptions);

            ChangeFlags = changeFlags;

            EnableInputControls = true;

            // Setup the search countries list    
            if ((BuildType.Product != BuildProductEnum.Contractor) && 
                xm8State.InstanceProduct != BuildProductEnum.Contractor)
            {
                // USA\Canada only
                SearchCountries = new ObservableCollection<string>
                { 
                    Country.GetName(CountryType.USA),
                    Country.GetName(CountryType.CANADA),
                };
            }
            else
            {
                // UK\Ireland\Netherlands only
                SearchCountries = new ObservableCollection<string>
                { 
                    Country.GetName(CountryType.UK),
                    Country.GetName(CountryType.IRELAND), 
                    Country.GetName(CountryType.NETHERLANDS),
                };
            }

            // When the stored search country is not in the list for this product, the first entry
            // is selected so the combo box is never empty.
            if (SelectedSearchCountry == -1)
            {
                SelectedSearchCountry = 0;
            }
        }
        #endregion

        #region Properties
        public bool EnableInputControls { get; private set; }

        /// <summary>
        /// Gets the list of departments for searching using online source for current country
        /// </summary>
        public XCMILDepartmentsDoc CurrentCountryDepartments
        {
            get
            {
                XCMILUIDepartmentsDoc doc = _searchOptions.OnlineSearchDepartments;
                // Triggers an async sync when the online departments are stale and returns the
                // current, possibly stale, list straight away.
                if (!doc.IsUpToDate)
                {
                    // Async call (handled based on the xx.IsUpToDate flag)
                    XCMilUpdateMgr.SynchronizeCountries(doc, DepartmentRequestType.Online, SaveCallback);
                }

                return _searchOptions.CurrentCountryDepartments;
            }
        }

        /// <summary>
        /// Called when Departments synchronization process completes
        /// </summary>
        private void SaveCallback()
        {
            string errMsg;
            _xm8State.SaveXCSearchOptionsDoc(out errMsg);
        }

        /// <summary>
        /// Gets or sets whether to use local or online for search
        /// </summary>
        public bool UseLocalXCMIL
        {
            get
            {
                return _searchOptions.UseLocalXCMIL;
            }

            set
            {
                _searchOptions.UseLocalXCMIL = value;
                ChangeFlags.UseLocalXCMILChanged = 
                        (_origSearchOptions.UseLocalXCMIL != value) ;
            }
        }

        /// <summary>
        /// Gets the options of countries in combobox for search (USA and Canada, or UK, Ireland and Netherlands)
        /// </summary>
        public ObservableCollection<string> SearchCountries { get; private set; }

        /// <summary>
        /// Gets or sets the index of selected country in country combobox
        /// </summary>
        public int SelectedSearchCountry
        {
            get
            {
                return SearchCountries.IndexOf(Country.GetName(_searchOptions.XCMILSearchCountry));
            }

            set
            {
                // -1 is what the combo box sends when nothing is selected; it is ignored so the
                // stored country is kept.
                if (value != -1)
                {
                    _searchOptions.XCMILSearchCountry = Country.GetFromName(SearchCountries[value]);
                    ChangeFlags.XCMILSearchCountryChanged =
                        (_origSearchOptions.XCMILSearchCountry != _searchOptions.XCMILSearchCountry);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the user downloads to the local system or not
        /// </summary>
        public bool DownloadLocalXCMIL
        {
            get
            {
               return _xm8State.XCOptions.DownloadLocalXCMIL;
            }
        }

        /// <summary>
        /// Gets the change flags for Xact Contents preferences
        /// </summary>
        [NotNull]
        public XactContentSearchPrefChangeFlags ChangeFlags { get; private set; }
        #endregion Properties

        #region Methods
        #region Internal Methods
        /// <summary>
        /// Called when the EditPreferencesView received a PageChange event
        /// </summary>
        internal void PageChange(IXm8State xm8State)
        {
            // Unlike the system options there is no applet to signal; the state is saved only when
            // a flag is set, and the error is discarded.
            if (ChangeFlags.AnyChanged())
            {
                string ignoredErrorMessage;
                xm8State.Save(out ignoredErrorMessage);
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
        #endregion Methods
    }
}
