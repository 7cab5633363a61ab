/*
 * Backs the add/edit dialog for one depreciation option entry. The seven depreciation values pass
 * straight through to a DepreciationControlModel, and the rest of the class drives a country and
 * state picker. Changing Format recomputes the country product type, then rebuilds the state list
 * and the country list. Rebuilding the country list reassigns Country, whose setter rebuilds the
 * state list again for that country. State entries are stored as abbreviation, tab, display name,
 * and GetStateUnmaskedText recovers the abbreviation. When the state field loses focus the country
 * may be guessed from the abbreviation, and when the country field changes Country follows the
 * chosen name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Core.Data;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Proj.Model.Preferences
{
    public class DeprOptAddEditModel : IModel
    {
        #region Constant Values

        // Character seperator for storing the user's choice;
        // used in StateItems and to UI binded StateText;
        // CAUTION: don't modify this ;
        private const char _stateDilimiter = '\t';

        #endregion Constant Values

        #region Private

        private AddressFormats _format;

        /// <summary>
        /// Abbreviations that SetupStateField leaves out of StateItems. Only the abbreviation part
        /// is compared, so each entry must be a bare code such as "TX".
        /// </summary>
        private ICollection<string> _ignoreStateList;

        /// <summary>
        /// Called by OnChange with the property name; while it is unset, changes are not reported
        /// to anyone.
        /// </summary>
        internal OnPropertyChangedDelegate PropertyChanged { get; set; }

        internal delegate void OnPropertyChangedDelegate(string propertyName);

        #endregion Private

        #region Address Format and Location Information

        [NotNull]
        private IXm8State Xm8State { get; set; }

        #endregion

        // Named by the depreciation option list's add command (DepreciationOptionListPresenter): the state and the
        // states already in use, which the state field leaves out.
        public DeprOptAddEditModel([NotNull] IXm8State xm8State, [NotNull] ICollection<string> ignoreStateList)
        {
            Xm8State = xm8State;
            _ignoreStateList = ignoreStateList;
        }

        #region Properties

        #region User Entered Data

        /// <summary>
        /// Each of the seven depreciation properties reads and writes DepOptionsModel directly and
        /// keeps no copy. DepOptionsModel must therefore be assigned before any of them is touched,
        /// and every edit lands in that model at once.
        /// </summary>
        public bool DepreciateMaterialChecked
        {
            get
            {
                return DepOptionsModel.DepreciateMaterialChecked;
            }
            set
            {
                DepOptionsModel.DepreciateMaterialChecked = value;
            }
        }

        public bool DepreciateNonMaterialChecked
        {
            get
            {
                return DepOptionsModel.DepreciateNonMaterialChecked;
            }
            set
            {
                DepOptionsModel.DepreciateNonMaterialChecked = value;
            }
        }

        public bool DepreciateRemovalChecked
        {
            get
            {
                return DepOptionsModel.DepreciateRemovalChecked;
            }
            set
            {
                DepOptionsModel.DepreciateRemovalChecked = value;
            }
        }

        public bool DepreciateOPChecked
        {
            get
            {
                return DepOptionsModel.DepreciateOPChecked;
            }
            set
            {
                DepOptionsModel.DepreciateOPChecked = value;
            }
        }

        public bool DepreciateSalesTaxChecked
        {
            get
            {
                return DepOptionsModel.DepreciateSalesTaxChecked;
            }
            set
            {
                DepOptionsModel.DepreciateSalesTaxChecked = value;
            }
        }

        public double MaxDepreciation
        {
            get
            {
                return DepOptionsModel.MaxDepreciation;
            }
            set
            {
                DepOptionsModel.MaxDepreciation = value;
            }
        }

        public double MinDepreciation
        {
            get
            {
                return DepOptionsModel.MinDepreciation;
            }
            set
            {
                DepOptionsModel.MinDepreciation = value;
            }
        }

        /// <summary>
        /// The constructor does not set this; whoever opens the dialog must assign it before the
        /// depreciation properties are used.
        /// </summary>
        internal DepreciationControlModel DepOptionsModel { get; set; }

        // For UI only

        public bool DialogAccepted { get; set; }

        #endregion

        #endregion

        #region Implementation of IModel

        /// <summary>
        /// These IModel members are stored here, but this class never reads them itself.
        /// </summary>
        public int MaxLength { get; set; }

        public TextValidator.CharacterCasing CharacterCasing { get; set; }

        #endregion

        // **** Address ****

        #region Format

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AddressFormats Format
        {
            get
            {
                return _format;
            }
            set
            {
                // Only a real change does the work below, so assigning the same format keeps the
                // current lists and selection.
                if (_format != value)
                {
                    _format = value;

                    // This runs before the rebuild so that _countryProductType already matches the
                    // new format when InputStateLeave next guesses a country.
                    UpdateAddressControl();

                    // States are rebuilt first, then countries. For any format other than
                    // International, the country rebuild forces Country to USA, which rebuilds the
                    // states a second time.
                    ResetFieldsAffectedByFormatChange();
                }
            }
        }

        #endregion Format

        #region Country

        private CountryType _country;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CountryType Country
        {
            get
            {
                return _country;
            }
            set
            {
                // There is no comparison here, so assigning the current value still redoes the
                // name and state list work.
                _country = value;

                // Hook to guard against improperly specified default country
                if (_country == CountryType.UNKNOWN)
                {
                    // ForceSetCountry writes the field directly, so this fallback does not
                    // re-enter the setter. If the last-used country is also UNKNOWN, it is kept as
                    // it is.
                    ForceSetCountry(Xm8State.UserLastUsed.Country);
                }

                // Reads the property after any fallback, so the name shown matches the country
                // actually stored.
                CountryItem = Core.Data.Country.GetName(Country);
                // Only the current country's states are listed, so the list must be rebuilt
                // whenever the country is assigned.
                SetupStateField();
            }
        }

        #endregion Country

        #region State

        private ObservableCollection<string> _stateItems;

        internal ObservableCollection<string> StateItems
        {
            get
            {
                // The first read creates the collection through the setter, which also raises a
                // StateItems change.
                return _stateItems ?? (StateItems = new ObservableCollection<string>());
            }
            set
            {
                _stateItems = value;
                OnChange("StateItems");
            }
        }

        private string _stateText;

        public string StateText
        {
            get
            {
                return _stateText;
            }
            internal set
            {
                // Resolves typed text to a full list entry when one starts with it; see
                // SetStateTextProperty.
                SetStateTextProperty(ref _stateText, StateItems, value);
                OnChange("StateText");
            }
        }

        #endregion State

        #region Country

        private List<string> _countryItems;

        [NotNull]
        internal List<string> CountryItems
        {
            // Created lazily. SetupCountryComboBox then refills this same list in place, so the
            // instance seen after the first read stays the same.
            get { return _countryItems ?? (CountryItems = new List<string>()); }
            set
            {
                _countryItems = value;

                OnChange("CountryItems");
            }
        }

        private int _countryIndex;

        public int CountryIndex
        {
            get { return _countryIndex; }

            internal set
            {
                _countryIndex = value;

                OnChange("CountryIndex");
            }
        }

        private string _countryText;

        public string CountryText
        {
            // The name picked in the country field. CountryChanged maps it back to a CountryType,
            // and AddDeprOptFromAddModel stores it as the new entry's country.
            get { return _countryText; }

            internal set
            {
                _countryText = value;

                OnChange("CountryText");
            }
        }

        #endregion Country

        #region Country Name

        private string _countryItem;

        public string CountryItem
        {
            // Never null for callers; it stays empty until Country is first assigned.
            get { return _countryItem ?? ""; }

            internal set
            {
                _countryItem = value;

                OnChange("CountryItem");
            }
        }

        #endregion Country Name

        [NotNull]
        public string GetStateUnmaskedText()
        {
            // Takes the text before the first tab, so "TX\tTexas" gives "TX". Text without a tab
            // comes back whole, and a null StateText gives an empty string.
            return (_stateText ?? "").Split(_stateDilimiter)[0];
        }

        // **** End Of Address ***

        private void ResetFieldsAffectedByFormatChange()
        {
            SetupStateField();
            SetupCountryComboBox();
        }

        #region Private

        private void OnChange(string propName)
        {
            if (PropertyChanged != null) PropertyChanged(propName);
        }

        internal void SetupStateField()
        {
            // Chosen from Format itself rather than from _countryProductType, so the list is
            // correct even before UpdateAddressControl has run.
            var countryProductType = Format == AddressFormats.NorthAmerica
                                         ? CountryProductType.USACAN
                                         : CountryProductType.Global;
            var countries = State.GetCountries(countryProductType);
            var stateItems = new List<string>();

            // Add all states
            foreach (var c in countries.Values)
            {
                // Only the current country's entries are kept; states of other countries in the
                // same product type are ignored.
                if (c.CountryType == Country)
                {
                    foreach (var s in c.Values)
                    {
                        // Drops a repeat of an entry already collected and any abbreviation on the
                        // ignore list, so a state already in use cannot be chosen again.
                        if (!stateItems.Contains(s.Abbreviation + _stateDilimiter + s.DisplayName) &&
                            !_ignoreStateList.Contains(s.Abbreviation))
                        {
                            stateItems.Add(s.Abbreviation + _stateDilimiter + s.DisplayName);
                        }
                    }
                }
            }

            // Sorting the joined text orders entries by abbreviation first. This is also the order
            // in which SetStateTextProperty scans for a prefix match.
            stateItems.Sort();

            // The existing collection is refilled instead of replaced. Bound views receive Clear
            // and Add notifications on the same instance, and no StateItems property change is
            // raised.
            StateItems.Clear();
            foreach (string s in stateItems.ToArray())
            {
                StateItems.Add(s);
            }
            // The trailing blank entry lets the state be left empty; it never matches a non-empty
            // typed prefix.
            StateItems.Add("");
        }

        #endregion Address Format

        #region Administration of IXm8State

        private void UpdateAddressControl()
        {
            // Update for CountryProductType base on the UI format type.
            var domestic = (Format == AddressFormats.NorthAmerica);
            // Only InputStateLeave reads this value, to guess a country from a state abbreviation.
            _countryProductType = domestic
                                      ? CountryProductType.USACAN
                                      : CountryProductType.Global;
        }

        #endregion Administration of IXm8State

        #region Implementation of IModel

        internal CountryProductType _countryProductType;

        #endregion

        #region Private

        internal void ForceSetCountry(CountryType value)
        {
            // Sets the field without the setter's work, so CountryItem, StateItems and change
            // notices are left as they were.
            _country = value;
        }

        #endregion Country

        #region Country and State

        internal void SetupCountryComboBox()
        {
            // Copied into a local because the static overload takes the country by ref and may
            // replace it.
            var ctyVal = Country;
            SetupCountryComboBox(Format, ref ctyVal, CountryItems);
            OnChange("CountryItems");
            // Assigning through the setter updates CountryItem and rebuilds the states for the
            // possibly new country.
            Country = ctyVal;
        }

        private static void SetupCountryComboBox(AddressFormats Format, ref CountryType Country, [NotNull] List<string> CountryItems)
        {
            // International lists three countries and leaves Country untouched. Any other format
            // lists USA and Canada and forces Country to USA, so an earlier choice of Canada does
            // not survive a rebuild.
            if (Format == AddressFormats.International)
            {
                CountryItems.Clear();
                // For international there is no default value. The country
                // should be part of the address block.
                string[] ItemArr = new string[]
                                       {
                                           Core.Data.Country.GetName(CountryType.UK),
                                           Core.Data.Country.GetName(CountryType.Japan),
                                           Core.Data.Country.GetName(CountryType.AUSTRALIA)
                                       };
                foreach (string s in ItemArr)
                {
                    CountryItems.Add(s);
                }
            }
            else
            {
                CountryItems.Clear();
                string[] ItemArr = new string[]
                                       {
                                           Core.Data.Country.GetName(CountryType.USA),
                                           Core.Data.Country.GetName(CountryType.CANADA)
                                       };
                foreach (string s in ItemArr)
                {
                    CountryItems.Add(s);
                }
                Country = CountryType.USA;
            }
        }

        #endregion Country and State

        #region SetStateTextProperty

        private static void SetStateTextProperty(ref string curState, ObservableCollection<string> statList, string newValue)
        {
            if (!string.IsNullOrEmpty(newValue))
            {
                var exists = false;

                // Look for an item containing the unmasked value
                if (statList != null)
                {
                    // Takes the first entry in list order that starts with the value. With the
                    // sorted list, "T" picks the first state whose abbreviation begins with T, and
                    // "TX" picks "TX\tTexas".
                    foreach (var state in statList.Where(state => state != null && state.StartsWith(newValue)))
                    {
                        curState = state;
                        exists = true;
                        break;
                    }
                }

                if (!exists)
                {
                    // When no entry matches, the typed text is kept as it is, so StateText may
                    // hold a value that is not in the list.
                    curState = newValue;
                }
            }
            else
            {
                // Null and empty input both store an empty string.
                curState = newValue ?? String.Empty;
            }
        }

        #endregion SetStateTextProperty

        // Update country only when a related state is chosen.
        // It is to not change user' choice of setting the country
        // for a state that has multiple defined countries.
        // for example: 'NA' could be in 'us' or 'north america' or 'na'.
        public void InputStateLeave(object sender, EventArgs e)
        {
            var selectedState = GetStateUnmaskedText();

            // Setup the new country selection based on the specified state,
            // which will come in as StateAbbreviation; nothing to do if it's
            // empty or if the selection didn't result in a change.
            if (selectedState.Length > 0)
            {
                // An UNKNOWN result leaves Country alone. Any other result that differs goes
                // through the setter, which refreshes the country name and the state list.
                var newCountry = State.GuessCountryFromStateAbbrev(_countryProductType, Country, selectedState);
                if (newCountry != CountryType.UNKNOWN)
                {
                    // The comparison avoids a needless rebuild, because the setter rebuilds
                    // StateItems even when given the same value.
                    if (Country != newCountry)
                        Country = newCountry;
                }
            }
        }

        public void CountryChanged(object sender, EventArgs o)
        {
            var selectedCountryItem = CountryText;
            // If the name maps to UNKNOWN, the Country setter below falls back to the last-used
            // country.
            var countryType = Core.Data.Country.GetFromName(selectedCountryItem);

            if (Country != countryType)
            {
                Country = countryType;

                // Skip notification for effects from this update
                UpdateAddressControl();
            }
        }
    }
}
