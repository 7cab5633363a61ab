/*
 * Edits cash-settlement rates per Canadian province. The constructor picks the edited object: with
 * autoUpdateOriginal it edits the passed doc directly and keeps a snapshot as OrigRates; otherwise
 * it edits a copy and the passed doc becomes OrigRates, updated only by Save. InitProvinces maps
 * each province display name to a rate doc, using blank docs for provinces without rates; those
 * join the working set only on first edit. Rate getters read the selected doc (0 when none), and
 * setters write it and flag ChangeFlags. The model starts locked until TryPassword accepts one of
 * two passwords.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Data;
using Core.Sys;
using Ixrerio.Interface.ITables;
using static Core.Data.PreferenceChanges;

namespace Ixrerio.MP.Global.Model
{
    public class CashSettlementControlModel : Core.Sys.IModel
    {
        public delegate void PasswordVisibilityChangedHandler(bool passwordVisible);

        /// <summary>
        /// Backing delegate for the custom PasswordVisibilityChanged accessors; only ShowPassword
        /// invokes it.
        /// </summary>
        private PasswordVisibilityChangedHandler OnPasswordVisibilityChanged;

        private Ixrerio.Data.CashSettlementRatesDoc _rates;
        private CashSettlementRateDoc _rateDoc;
        private Dictionary<string, CashSettlementRateDoc> _provinceToRateDoc;
        /// <summary>
        /// Never compared as written: TryPassword compares input against each constant passed
        /// through ReverseString.
        /// </summary>
        private const string EDIT_PASSWORD = "289491pl";
        private const string VIEW_PASSWORD = "*2941l@eR";
        private bool _isUnlocked;
        private string _selectedProvince;
        private bool _ratesEnabled;

        // used to notify any listeners when a property changes
        public Action<string> PropertyChanged;

        /// <summary>
        /// InitProvinces reads both Xm8State and _rates, so they must be assigned before it runs.
        /// The closing ShowPassword(true) leaves the model locked. Nobody can have subscribed yet
        /// inside the constructor, so its notifications reach no one.
        /// </summary>
        public CashSettlementControlModel(IXm8State xm8State, Ixrerio.Data.CashSettlementRatesDoc rates, bool readOnly, string defaultProvince, bool autoUpdateOriginal)
        {
            IsUnlocked = false;
            this.Xm8State = xm8State;
            if (autoUpdateOriginal)
            {
                this.OrigRates = new CashSettlementRatesDoc(rates);
                this._rates = rates;
            }
            else
            {
                this._rates = new CashSettlementRatesDoc(rates);
                this.OrigRates = rates;
            }
            ReadOnly = readOnly;

            InitProvinces(defaultProvince);

            ShowPassword(true);
        }

        public event PasswordVisibilityChangedHandler PasswordVisibilityChanged
        {
            add { OnPasswordVisibilityChanged += value; }
            remove { OnPasswordVisibilityChanged -= value; }
        }

        public Ixrerio.Data.CashSettlementRatesDoc OrigRates { get; private set; }

        /// <summary>
        /// Optional; MarkChanged does nothing while this is null.
        /// </summary>
        public CashSettlementsChangeFlags ChangeFlags { get; set; }

        internal bool ReadOnly { get; private set; }

        internal IXm8State Xm8State { get; private set; }

        public bool IsUnlocked
        {
            get { return _isUnlocked; }
            set
            {
                _isUnlocked = value;
                // now notify listeners
                OnChange("IsUnlocked");
            }
        }

        internal List<string> ProvinceList { get; private set; }

        /// <summary>
        /// A name missing from the map disables rates but keeps the previous selection and
        /// _rateDoc, so getters still return the old province's values. A null name makes the
        /// dictionary lookup throw ArgumentNullException.
        /// </summary>
        internal string SelectedProvince
        {
            get { return _selectedProvince; }
            set
            {
                if (!_provinceToRateDoc.ContainsKey(value))
                {
                    RatesEnabled = false;
                    return;
                }
                _selectedProvince = value;
                _rateDoc = _provinceToRateDoc[value];
                RatesEnabled = true;
            }
        }

        /// <summary>
        /// Writes go through GetSelectedDocForChange. When no province doc is selected, the
        /// assignment is silently dropped and ChangeFlags is untouched. The other rate properties
        /// follow the same pattern.
        /// </summary>
        public double HVCRate
        {
            get
            {
                return (_rateDoc == null) ? 0d : _rateDoc.HVCRate;
            }
            set
            {
                CashSettlementRateDoc r;
                if (GetSelectedDocForChange(out r))
                {
                    r.HVCRate = value;
                    MarkChanged();
                }
            }
        }

        public double UniformReductionPercent
        {
            get
            {
                return (_rateDoc == null) ? 0d : _rateDoc.UniformReductionPercent;
            }
            set
            {
                CashSettlementRateDoc r;
                if (GetSelectedDocForChange(out r))
                {
                    r.UniformReductionPercent = value;
                    MarkChanged();
                }
            }
        }

        public double ElectricalRate
        {
            get
            {
                return (_rateDoc == null) ? 0d : _rateDoc.ElectricalRate;
            }
            set
            {
                CashSettlementRateDoc r;
                if (GetSelectedDocForChange(out r))
                {
                    r.ElectricalRate = value;
                    MarkChanged();
                }
            }
        }

        public double PlumbingRate
        {
            get
            {
                return (_rateDoc == null) ? 0d : _rateDoc.PlumbingRate;
            }
            set
            {
                CashSettlementRateDoc r;
                if (GetSelectedDocForChange(out r))
                {
                    r.PlumbingRate = value;
                    MarkChanged();
                }
            }
        }

        public double ExcludingSpecialtyTradesPercent
        {
            get
            {
                return (_rateDoc == null) ? 0d : _rateDoc.ExcludingSpecialtyTradesPercent;
            }
            set
            {
                CashSettlementRateDoc r;
                if (GetSelectedDocForChange(out r))
                {
                    r.ExcludingSpecialtyTradesPercent = value;
                    MarkChanged();
                }
            }
        }

        public bool RatesEnabled
        {
            get { return _ratesEnabled; }
            set
            {
                this._ratesEnabled = value;
                OnChange("RatesEnabled");
            }
        }

        /// <summary>
        /// Read-only mode returns false with modified false. Otherwise it compares the stored and
        /// working sets with XactDoc.IsDifferent and copies the working set into OrigRates only
        /// when they differ. It returns true even when nothing changed.
        /// </summary>
        public bool Save(out bool modified)
        {
            modified = false;
            if (ReadOnly)
            {
                return false;
            }
            modified = XactDoc.IsDifferent(OrigRates, _rates);
            if (modified)
            {
                OrigRates.Assign(_rates);
            }
            return true;
        }

        /// <summary>
        /// Determines if this is the correct view/edit password.
        /// </summary>
        /// <param name="password">password entry</param>
        /// <returns>True if it matches</returns>
        public bool TryPassword(string password)
        {
            // The edit password unlocks and leaves ReadOnly as constructed. The view password
            // unlocks and sets ReadOnly to true, and nothing in this class clears it again. Any
            // other input returns false and changes nothing.
            if (password == CashSettlementControlModel.ReverseString(EDIT_PASSWORD))
            {
                this.ShowPassword(false);
                return true;
            }
            else if (password == CashSettlementControlModel.ReverseString(VIEW_PASSWORD))
            {
                this.ShowPassword(false);
                ReadOnly = true;
                return true;
            }
            return false;
        }

        private void MarkChanged()
        {
            if (ChangeFlags != null)
            {
                ChangeFlags.CashSettlementsModified = true;
            }
        }

        /// <summary>
        /// An empty working set is first filled from the profile defaults. For each province a
        /// stored doc is looked up by abbreviation, and a blank doc with that code stands in
        /// otherwise. The map is keyed by display name, so duplicate display names would make Add
        /// throw. The default is matched by abbreviation; with no match nothing is selected,
        /// RatesEnabled stays false and the getters return 0.
        /// </summary>
        private void InitProvinces(string defaultProvince)
        {
            _provinceToRateDoc = new Dictionary<string, CashSettlementRateDoc>();
            ProvinceList = new List<string>();

            // With no rates yet, a copy of the profile defaults is loaded into the working set.
            if (this._rates.Count == 0)
            {
                _rates.Assign(Xm8State.ProfileProjDefaults.MideViaRates);
            }

            Core.Data.CountryInfo country = Core.Data.State.GetCountryInfo(CountryType.CANADA);

            CashSettlementRateDoc pr;
            foreach (var province in country.Values)
            {
                if (!this._rates.GetByProvinceCode(province.Abbreviation, out pr))
                {
                    pr = new CashSettlementRateDoc() { ProvinceCode = province.Abbreviation };
                }

                _provinceToRateDoc.Add(province.DisplayName, pr);
                ProvinceList.Add(province.DisplayName);
                if (province.Abbreviation == defaultProvince)
                {
                    // The map entry was added just above, so the SelectedProvince setter finds the
                    // key, assigns the same doc again and turns RatesEnabled on.
                    this._rateDoc = pr;
                    this.SelectedProvince = province.DisplayName;
                }
            }
        }

        // we need to update the view when a property changes
        public void OnChange(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(name);
            }
        }


        /// <summary>
        /// True means locked: IsUnlocked is always the inverse of the argument.
        /// </summary>
        private void ShowPassword(bool showPassword)
        {
            IsUnlocked = !showPassword;
            // Notify view
            if (OnPasswordVisibilityChanged != null)
            {
                OnPasswordVisibilityChanged(showPassword);
            }
        }

        /// <summary>
        /// On the first write to a province without stored rates, its blank doc is added to the
        /// working set. Untouched provinces therefore never appear in it, and Save's comparison
        /// sees the addition. For example, setting HVCRate to 12 on such a province adds its doc
        /// carrying that rate.
        /// </summary>
        private bool GetSelectedDocForChange(out CashSettlementRateDoc rateDoc)
        {
            if (_rateDoc != null)
            {
                rateDoc = _rateDoc;
                if (!_rates.ContainsProvince(_rateDoc.ProvinceCode))
                {
                    _rates.Add(rateDoc);
                }
                return true;
            }
            rateDoc = null;
            return false;
        }

        /// <summary>
        /// Reverses the UTF-16 characters, so "abc" becomes "cba".
        /// </summary>
        internal static string ReverseString(string str)
        {
            char[] charArray = str.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }
    }
}
