/*
 * Presents an estimate's pricing parameters for data binding and keeps the price-list choices
 * consistent with them. Most properties read and write the parameter document taken from the
 * estimate data, while the setters for the price-list filter, default activity and labor
 * efficiency also reopen the price list, write audit entries or rebuild lookups. The valid
 * price-list set is built lazily: all selection items are fetched when the price-list manager has
 * refreshed since the last fetch, then narrowed by the property or home postal code. Changing the
 * checkpoint price list validates it against that set and the cached records' currencies, releases
 * the old lock, then locks and opens the new list asynchronously and reports through a callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Search;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using PriceList = Ixrerio.Busi.PL.PriceList;

namespace Ixrerio.MP.EWD.Model.ParameterInfo
{
    public partial class PricingModel : IInspectionModel, IModel
    {
        /// <summary>
        /// Raised when the list of valid price lists has been updated.
        /// </summary>
        public event Action ValidPriceListsUpdated;

        /// <summary>
        /// Raised when the estimating price list has been reopened.
        /// </summary>
        public event PLChangedEventHandler PriceListChanged;

        /// <summary>
        /// Invokes the valid price lists updated event.
        /// </summary>
        private void OnValidPriceListsUpdated()
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call can't cause a null invocation.
            Action handler = ValidPriceListsUpdated;
            if (handler != null)
            {
                handler();
            }
        }

        #region Properties

        public Func<List<string>, Action<List<Violation>>, bool> CheckRequiredInputAsync { get; set; }

        #endregion

        #region Constructors

        public PricingModel([CanBeNull] EDPL estDataPriceList)
            : this(estDataPriceList, false)
        {
        }

        public PricingModel([CanBeNull] EDPL estDataPriceList, bool isReadOnly)
        {
            EstDataPriceList = estDataPriceList;

            // EstData, the parameter document and State are all taken from the estimate data here,
            // and the properties below read them without further null checks.
            if (estDataPriceList != null)
            {
                EstData = EstDataPriceList.ED;
                _prm = EstData.Prm;
                State = EstData.Xm8State;
            }

            IsReadOnly = isReadOnly;

            // One display label per LaborEfficienciesParamType value, in the order the enum helper
            // returns them, worded for the current state.
            LaborEfficiencies = new ObservableCollection<string>();
            foreach (LaborEfficienciesParamType value in
                SysEnum<LaborEfficienciesParamType>.GetValues(typeof(LaborEfficienciesParamType)))
            {
                LaborEfficiencies.Add(
                    LaborEfficienciesParam.GetLabelText(value, State));
            }

            // Has to run after State is assigned, because it builds display text with State's
            // translator.
            SetupActivities();
        }

        /// <summary>
        /// Builds the activity choices from the legal activity list, skipping estimate-only
        /// entries, and indexes each one by its raw activity code so SelectedActivity can map a
        /// stored code back to its display item; a duplicate code in the list makes Dictionary.Add
        /// throw.
        /// </summary>
        private void SetupActivities()
        {
            _actToLegalActivity = new Dictionary<string, LegalActivity>();
            ActivitySelectionItems = new ObservableCollection<LegalActivity>();

            Ixrerio.Interface.ITables.Translator t = State.Translator;

            foreach (ActivityInfo activity in Act.LegalActivityList)
            {
                if (activity.EstimateOnly)
                {
                    continue;
                }

                LegalActivity legalActivity = new LegalActivity(
                    t.ActCodeToDisplay(activity.Act), 
                    t.ActDescToDisplay(activity.Act, activity.Desc));

                ActivitySelectionItems.Add(legalActivity);
                _actToLegalActivity.Add(activity.Act, legalActivity);
            }
        }

        #endregion

        #region Public properties

        public IXm8State State { get; private set; }
        public EDPL EstDataPriceList { get; private set; }

        public bool IsReadOnly { get; set; }

        public ObservableCollection<string> LaborEfficiencies { get; private set; }

        /// <summary>
        /// Set while UpdateValidPriceLists runs, so the getter below skips its postal-code check
        /// during the update.
        /// </summary>
        private bool UpdatingValidPricelists { get; set; }
        /// <summary>
        /// Postal code the current valid list was filtered by. AddAllPriceLists sets it to empty,
        /// so a later get with a non-empty address code filters again.
        /// </summary>
        private string PreviousPostalCode { get; set; }

        /// <summary>
        /// The first read creates the collection and fills it. Later reads refill it when the
        /// address postal code differs from the one it was last filtered by. The fill may complete
        /// in callbacks after this returns, so the same instance is filled in place and
        /// ValidPriceListsUpdated signals when it is done.
        /// </summary>
        public BatchObservableCollection<string> ValidPriceLists
        {
            get
            {
                if (_validPriceLists == null)
                {
                    _validPriceLists = new BatchObservableCollection<string>();
                    UpdateValidPriceLists();
                }
                else if (!UpdatingValidPricelists &&
                    // check if zipcode has been updated
                    PostalCode != PreviousPostalCode)
                {
                    UpdateValidPriceLists();
                }

                return _validPriceLists;
            }
        }

        /// <summary>
        /// Refetches all selection items when none are cached or the manager refreshed at or after
        /// the last fetch; otherwise it reuses the cache. In either case it then filters by postal
        /// code.
        /// </summary>
        private void UpdateValidPriceLists()
        {
            UpdatingValidPricelists = true;

            IPriceListManager plManager = ControlCenterSingleton.Instance.PriceListManager;

            // Example: a fetch at time T followed by a manager refresh at T plus five minutes
            // gives true, so items are fetched again. Once a fetch has happened and the manager
            // has recorded no refresh time, the MinValue default gives false.
            bool plRefreshMade = _lastTimePLsRetrieved <= plManager.LastRefreshTime.GetValueOrDefault(DateTime.MinValue);

            if (_allPriceListSelectionItems == null || plRefreshMade)
            {
                // Recorded before the asynchronous calls start, so a manager refresh that happens
                // during the fetch is later than this time and triggers a refetch next time.
                _lastTimePLsRetrieved = DateTime.UtcNow;

                // Profiles are fetched first, then the unrestricted selection items for them. The
                // cache and the filtered list are built only in the innermost callback, once the
                // items arrive.
                State.GetPriceListProfilesAsync(
                    true,
                    validProfiles => State.Xm8Tables.PriceList.GetSelectionItemsAsync(
                        validProfiles.ToList(), null, PLSelectionRestriction.None, items =>
                        {
                            _allPriceListSelectionItems = new List<PriceListSelectionItem>(items);
                            SetPriceListsAccordingToPostalCode();
                        }));
            }
            else
            {
                SetPriceListsAccordingToPostalCode();
            }

            UpdatingValidPricelists = false;
        }

        /// <summary>
        /// Zip code of the home/property address.
        /// </summary>
        private string PostalCode
        {
            get
            {
                AddressDoc address = GetAddress();
                // With neither a property nor a home address, the code is empty, which the getter
                // above compares against the remembered code.
                return address != null ? address.PostalUnformatted : string.Empty;
            }
        }

        /// <summary>
        /// Prefers the address stored under "Property" and falls back to "Home".
        /// </summary>
        private AddressDoc GetAddress()
        {
            AddressesDoc address = EstData.Client.Addresses;

            AddressDoc selectedAddress;

            if (!address.Get("Property", out selectedAddress))
            {
                address.Get("Home", out selectedAddress);
            }

            // If neither home nor property is found, selectedAddress will be null.
            return selectedAddress;
        }

        /// <summary>
        /// Nulling the field makes the getter create a new collection and fill it, and the
        /// assignment back forces the getter to run now. Holders of the previous collection keep
        /// the old instance.
        /// </summary>
        public void ResetValidPL()
        {
            // next get will regenerate based on new postal code and license requirements
            _validPriceLists = null;
            _validPriceLists = ValidPriceLists;
        }

        [NotNull]
        public ObservableCollection<LegalActivity> ActivitySelectionItems { get; private set; }

        /// <summary>
        /// These error text and visibility pairs only store values for binding and raise no change
        /// notification.
        /// </summary>
        public string CheckpointPLErrorText
        {
            get { return _checkpointPlErrorText; }
            set { _checkpointPlErrorText = value; }
        }

        public bool CheckpointPLErrorVisible
        {
            get { return _checkpointPlErrorVisible; }
            set { _checkpointPlErrorVisible = value; }
        }

        public string PLErrorText
        {
            get { return _plErrorText; }
            set { _plErrorText = value; }
        }

        public bool PLErrorVisible
        {
            get { return _plErrorVisible; }
            set { _plErrorVisible = value; }
        }

        public string JurisdictionErrorText
        {
            get { return _jurisdictionErrorText; }
            set { _jurisdictionErrorText = value; }
        }

        public bool JurisdictionErrorVisible
        {
            get { return _jurisdictionErrorVisible; }
            set { _jurisdictionErrorVisible = value; }
        }

        public bool ContainsMultTaxJobTypes
        {
            get { return _prm.SalesTaxes.ContainsMultTaxJobTypes; }
        }

        /// <summary>
        /// Enabled only when the checkpoint feature is available and the estimate is unassigned,
        /// has an empty stamp, or has the stamp "CHECKPOINT". An assigned estimate with any other
        /// stamp keeps its checkpoint list.
        /// </summary>
        public bool CheckPointPriceListEnabled
        {
            get
            {
                ProjInfoDoc info = EstDataPriceList.ED.Info;

                // can't change name of checkpoint price list for collab'd estimates
                return (!info.IsAsgn || info.Stamp.Length == 0 || info.Stamp == "CHECKPOINT") &&
                    State.IsAvailable(AvailableEnum.CheckpointPriceList);
            }
        }

        public bool JurisdictionAndPriceListFilterEnabled
        {
            // No price list, no filters/jurisdictions
            get
            {
                // Both conditions are required: a price-list name with no open document gives no
                // jurisdictions or filters to choose from.
                return EstDataPriceList.PL != null && 
                    PriceList.Length > 0;
            }
        }

        /// <summary>
        /// These write straight through to the parameter document. ChangeCheckPointPricelist is the
        /// path that also handles validation, locking, auditing and opening the checkpoint list.
        /// </summary>
        public string CheckPointPriceList
        {
            get { return _prm.CheckPointPriceList; }
            set { _prm.CheckPointPriceList = value; }
        }

        public string PriceList
        {
            get { return _prm.PriceList; }
            set { _prm.PriceList = value; }
        }

        public string Jurisdiction
        {
            get { return _prm.Jurisdiction; }
            set { _prm.Jurisdiction = value; }
        }

        public string PriceListFilter
        {
            get
            {
                // The stored filter is a comma-separated list of codes; an empty or null value
                // reads as an empty string.
                if (string.IsNullOrEmpty(_prm.PLFilterSelection))
                {
                    return string.Empty;
                }

                char[] separators = { ',' };
                // Empty and whitespace-only entries are dropped and the rest are trimmed and
                // translated. For example, the stored value "A, ,B" yields the display forms of A
                // and B joined by a comma.
                IEnumerable<string> reduced =
                    _prm.PLFilterSelection.Split(separators, StringSplitOptions.RemoveEmptyEntries)
                        .Where(s => !string.IsNullOrWhiteSpace(s))
                        .Select(s => EstDataPriceList.ED.Translator.PLFilterExactCodeToDisplay(s.Trim()));

                return string.Join(",", reduced);
            }
            // Turns display text back into codes. It does nothing when the encoded value equals
            // the stored one; otherwise it stores the value and reopens the open price list with
            // the new filter.
            set
            {
                // Choosing the none entry stores an empty filter.
                if (value == Strings.NoneString)
                {
                    value = string.Empty;
                }

                Func<string, string> plFilterEncode =
                    EstDataPriceList.ED.Translator.PLFilterExactCodeFromDisplay;

                // Unlike the getter, every split piece is passed to the translator untrimmed,
                // including empty pieces.
                if (value.Contains(","))
                {
                    StringBuilder sb = new StringBuilder();
                    string[] splits = value.Split(',');
                    foreach (string split in splits)
                    {
                        sb.Append(plFilterEncode(split)).Append(",");
                    }
                    // Drops the comma appended after the last piece.
                    if (sb.Length > 0)
                    {
                        sb.Remove(sb.Length - 1, 1);
                    }
                    value = sb.ToString();
                }
                else
                {
                    value = plFilterEncode(value);
                }

                // Comparing encoded values means that re-selecting the current filter reopens
                // nothing and raises no event.
                if (value != _prm.PLFilterSelection)
                {
                    _prm.PLFilterSelection = value;

                    if (EstDataPriceList.PL != null)
                    {
                        // Reopens the current list by name with the new filter. The callback swaps
                        // in the new document and then tells listeners its name through
                        // PriceListChanged.
                        EstDataPriceList.BaseXactOpenPriceListAsync(
                            EstDataPriceList.PL.PLDoc.PLInfo.Name,
                            true, value, (newPriceList, reason) =>
                                {
                                    EstDataPriceList.PL = newPriceList;

                                    PLChangedEventHandler temp = PriceListChanged;
                                    if (temp != null)
                                    {
                                        temp(
                                            this,
                                            new PLChangedEventArgs(
                                                newPriceList.PLDoc.PLInfo.Name));
                                    }
                                });
                    }
                }
            }
        }

        public int JobTaxType
        {
            get { return _prm.DefaultJobTaxType; }
            set { _prm.DefaultJobTaxType = value; }
        }

        /// <summary>
        /// True when no default activity is stored. Setting true clears it, and setting false
        /// stores the code of SelectedActivity. Either way an audit entry records the old and new
        /// codes, even when they are equal.
        /// </summary>
        public bool UseActivityDefaults
        {
            get
            {
                return string.IsNullOrEmpty(_prm.DefaultActivity);
            }
            set
            {
                string original = _prm.DefaultActivity;
                string newValue = string.Empty;

                if (value)
                {
                    // use activity defaults in price list
                    _prm.DefaultActivity = newValue;
                }
                else
                {
                    // Takes the code of whatever SelectedActivity resolves to now, so an item
                    // picked while defaults were on becomes the stored default.
                    newValue = EstDataPriceList.Translator.ActCodeFromDisplay(SelectedActivity.Activity);
                    _prm.DefaultActivity = newValue;
                }

                EstDataPriceList.ED.ProjectAuditTrailFromTo(
                    AuditType.PricingModelActivityChanged,
                    original,
                    newValue,
                    string.Empty,
                    string.Empty,
                    string.Empty);
            }
        }

        public LegalActivity SelectedActivity
        {
            // With no stored default, returns the last item assigned through the setter, or the
            // "+" entry if none was assigned. With a stored default, returns that activity. An
            // unknown key falls back to the first item.
            get
            {
                LegalActivity legalActivity;

                if (string.IsNullOrEmpty(_prm.DefaultActivity))
                {
                    // The key looked up here is an activity code: "+", or the code of the item
                    // last assigned through this setter.
                    string key = _selectedActivity == null ? "+" : EstDataPriceList.Translator.ActCodeFromDisplay(_selectedActivity.Activity);

                    if (!_actToLegalActivity.TryGetValue(key, out legalActivity))
                    {
                        // should NEVER be here
                        legalActivity = ActivitySelectionItems[0];
                    }
                }
                else if (!_actToLegalActivity.TryGetValue(_prm.DefaultActivity, out legalActivity))
                {
                    // should NEVER be here
                    legalActivity = ActivitySelectionItems[0];
                }

                return legalActivity;
            }
            set
            {
                // The item is always remembered, but its code is written to the parameters only
                // while defaults are off. With defaults on, the choice waits until
                // UseActivityDefaults is set false.
                _selectedActivity = value;

                if (!UseActivityDefaults)
                {
                    _prm.DefaultActivity = EstDataPriceList.Translator.ActCodeFromDisplay(value.Activity);
                }
            }
        }

        public bool SelectedLaborEfficiency
        {
            get
            {
                // NOTE: radio buttons need to check if new to instigate the change
                return _prm.LaborEfficienciesTypeValue.Equals(
                    LaborEfficienciesType.NewConstruction);
            }
            set
            {
                // True selects new-construction efficiencies and false the default type, so any
                // other stored type reads as false.
                LaborEfficienciesType newType =
                    value ? LaborEfficienciesType.NewConstruction : LaborEfficienciesType.Default;

                // Returning early on no change skips the quick-lookup rebuild and a duplicate
                // audit entry.
                if (_prm.LaborEfficienciesTypeValue == newType)
                {
                    return;
                }

                _prm.LaborEfficienciesTypeValue = newType;

                // The audit text names the type just chosen.
                string textInfo = newType == LaborEfficienciesType.NewConstruction
                                      ? RS.LBR_EFF_NC_PRM_TXT
                                      : RS.LBR_EFF_RSR_PRM_TXT;

                // The estimate receives the new type before its quick lookup is rebuilt and before
                // the change is audited.
                EstDataPriceList.ED.SetLaborEfficienciesType(newType);

                EstDataPriceList.ED.GenerateQuickLookup();
                
                EstDataPriceList.ED.ProjectAuditTrail(
                    AuditType.PricingModelLaborEfficienciesChanged,
                    textInfo, string.Empty, string.Empty, string.Empty);
            }
        }

        public bool ContractorRepaired
        {
            get
            {
                // Any stored value other than Contractor reads as false. Writing false stores
                // Homeowner.
                return _prm.DefaultRepairedBy == RepairedBy.Contractor;
            }
            set
            {
                _prm.DefaultRepairedBy = value ? RepairedBy.Contractor : RepairedBy.Homeowner;
            }
        }

        public int GrossLivingArea
        {
            get { return _prm.GrossLivingArea; }
            set { _prm.GrossLivingArea = value; }
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Set price lists tracked by this model
        /// </summary>
        private void SetPriceListsAccordingToPostalCode()
        {
            // With no address or an empty postal code, every price list is offered. Otherwise the
            // zip record's price-list name is used as a prefix filter.
            AddressDoc address = GetAddress();
            if (address != null && address.PostalUnformatted.Length > 0)
            {
                State.GetZipCodeRecordAsync(
                    address.Country, address.PostalUnformatted,
                    (wasRetrieved, zipRec) =>
                    {
                        List<string> filteredDataSource;

                        if (wasRetrieved)
                        {
                            // since zip code's pricelist doesn't show the internal identifier,
                            // filter by staring with instead of equals
                            filteredDataSource =
                                _allPriceListSelectionItems.Where(
                                    item => item.Name.StartsWith(zipRec.PriceList))
                                    .Select(item => item.Name)
                                    .ToList();

                            // No match falls through to offering every list, as does a failed zip
                            // lookup. Example: zip price list "AB" and items "AB02", "CD01",
                            // "AB01" give "AB01", "AB02" after sorting.
                            if (filteredDataSource.Any())
                            {
                                filteredDataSource.Sort();

                                // Remembered only when filtering succeeds, so the getter won't
                                // refilter until the address code changes.
                                PreviousPostalCode = address.PostalUnformatted;
                                _validPriceLists.AddRange(filteredDataSource, true);

                                OnValidPriceListsUpdated();

                                return;
                            }
                        }

                        AddAllPriceLists(_allPriceListSelectionItems);
                    });
            }
            else
            {
                AddAllPriceLists(_allPriceListSelectionItems);
            }
        }

        private void AddAllPriceLists(List<PriceListSelectionItem> allPriceListSelectionItems)
        {
            // The code is cleared so that the getter refilters whenever the address has a
            // non-empty postal code.
            PreviousPostalCode = string.Empty;
            // Offers every cached selection item's name, sorted by name.
            _validPriceLists.AddRange(
                 allPriceListSelectionItems.OrderBy(plSelectionItem => plSelectionItem.Name)
                     .Select(plSelectionItem => plSelectionItem.Name), true);

            OnValidPriceListsUpdated();
        }

        /// <summary>
        /// Returns a collection of item strings, each item representing a tax label
        /// that was found in the project. These items will be used to populate the radio button
        /// in the job type list box on the job type and repaired page.
        /// </summary>
        /// <returns>Collection of tax labels</returns>
        public ObservableCollection<string> GetTaxItems()
        {
            // Label 1 comes before label 2 and empty labels are skipped, so the result holds zero,
            // one or two items.
            ObservableCollection<string> items = new ObservableCollection<string>();

            if (!string.IsNullOrEmpty(_prm.SalesTaxes.TaxLabel1))
            {
                items.Add(_prm.SalesTaxes.TaxLabel1);
            }

            if (!string.IsNullOrEmpty(_prm.SalesTaxes.TaxLabel2))
            {
                items.Add(_prm.SalesTaxes.TaxLabel2);
            }

            return items;
        }

        /// <summary>
        /// The callback's flag is true only for the not-found and currency-mismatch rejections. An
        /// unchanged code and a successful open report false with empty text, and a failed open
        /// reports false with a message.
        /// </summary>
        internal void ChangeCheckPointPricelist(
            string pricelistCode,
            Action<bool, string> onChangeCheckPointPricelistComplete)
        {
            // A case-insensitive match with the current checkpoint code finishes at once, with no
            // change, audit or lock activity.
            if (string.Compare(
                    pricelistCode, EstDataPriceList.ED.ChkPntPLCode, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                onChangeCheckPointPricelistComplete(false, string.Empty);
                return;
            }

            // Checks run only when both an estimating list and a new code are set, so clearing the
            // checkpoint skips them.
            if (!string.IsNullOrEmpty(PriceList) && !string.IsNullOrEmpty(pricelistCode))
            {
                // this existance check for the new pl doesn't apply in unit tests, because _validPriceLists won't be set
                // it's also possible if the check point PL was selected by submitting from history that doesn't match the zip code of the project
                if (_validPriceLists != null &&
                    !_validPriceLists.Contains(pricelistCode) &&
                    !IsReadOnly)
                {
                    onChangeCheckPointPricelistComplete(true, RS.IXRERIO_TBL_PL_NOT_FOUND(pricelistCode));
                    return;
                }

                // The records are the ones cached by ValidatePriceList. If either is missing, the
                // currency check is skipped.
                if (_checkPointRecord != null && _priceListRecord != null &&
                    !CurrencyDoc.IsValidForPaste(
                         _priceListRecord.CurrencyID, _checkPointRecord.CurrencyID))
                {
                    onChangeCheckPointPricelistComplete(true, RS.CURRENCY_CHK_MATCH);
                    return;
                }
            }

            string original = EstDataPriceList.ED.ChkPntPLCode;

            // Only a previously set checkpoint list has a lock to release, and the unlock is
            // started without waiting for its result.
            if (original.Length > 0)
            {
                // It's okay if this fails
                State.CoreTables.Locks.UnlockAsync(
                    "PL", PriceListSelectionItem.ComposeUniqueID(original), unlocked => { });
            }

            // if the lock attempt fails, we reset it, otherwise this doesn't matter
            CheckPointPriceList = pricelistCode;

            // The estimate is marked changed and the change is audited before the open is
            // attempted. A failed open then audits a second, empty change.
            EstDataPriceList.ED.Changed = true;

            EstDataPriceList.ED.ProjectAuditTrailFromTo(
                AuditType.PricingModelChkPntPLChanged, original, pricelistCode, string.Empty, string.Empty, string.Empty);

            // On failure the checkpoint is cleared, so the parameters don't keep a list that
            // couldn't be locked and opened.
            OpenCheckPointPricelist(opened =>
            {
                if (!opened)
                {
                    CheckPointPriceList = string.Empty;

                    EstDataPriceList.ED.ProjectAuditTrailFromTo(
                        AuditType.PricingModelChkPntPLChanged,
                        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    onChangeCheckPointPricelistComplete(false, "unable to open pricelist");
                    return;
                }
                else
                {
                    onChangeCheckPointPricelistComplete(false, string.Empty);
                }
            });
        }

        /// <summary>
        /// Reports success without locking when no checkpoint is set or it equals the estimating
        /// list. Otherwise it takes an exclusive lock, opens the document and stores it as the
        /// estimate's CheckPointPL. A refused lock or a null document reports false.
        /// </summary>
        public void OpenCheckPointPricelist(Action<bool> onCheckPointPricelistOpened)
        {
            if (CheckPointPriceList.Length == 0 || CheckPointPriceList == PriceList)
            {
                onCheckPointPricelistOpened(true);
                return;
            }

            // If the checkpoint list and the estimate list are the same, we won't
            // lock the checkpoint, so there's no way the two items can be misaligned. But if
            // the lists are different, we now need to lock the checkpoint list before opening it.
            string checkPointKey = PriceListSelectionItem.ComposeUniqueID(EstDataPriceList.ED.ChkPntPLCode);
            State.CoreTables.Locks.LockAsync(
                "PL", checkPointKey,
                LockTypeEnum.Exclusive, null, (lockObtained, lockedBy) =>
                {
                    if (lockObtained)
                    {
                        EDPL.OpenPLDocAsync(
                            CheckPointPriceList, State, plDoc =>
                            {
                                if (plDoc == null)
                                {
                                    onCheckPointPricelistOpened(false);
                                    return;
                                }

                                EstDataPriceList.CheckPointPL = new PriceList(plDoc);
                                onCheckPointPricelistOpened(true);
                            });
                    }
                    else
                    {
                        onCheckPointPricelistOpened(false);
                    }
                });
        }

        /// <summary>
        /// Validates pl choice against the price list records.
        /// </summary>
        internal void ValidatePriceList(string pricelist, bool checkpoint, Action<bool> onComplete)
        {
            // Results come through onComplete because the record lookup is asynchronous. When
            // checks are ignored or no name is given, the choice is reported valid.
            if (EstDataPriceList.IgnorePLCheck || string.IsNullOrEmpty(pricelist))
            {
                onComplete(true);
                return;
            }

            // The remote lookup is skipped when this list is already open and both records are
            // cached. For a checkpoint, the open list must also have FendanexPricing set.
            if (EstDataPriceList.PL != null && EstDataPriceList.PL.PLDoc.PLInfo.Name == pricelist)
            {
                // already checked this if it's in the checkpoint
                if (!checkpoint || EstDataPriceList.PL.PLDoc.PLInfo.FendanexPricing)
                {
                    if (_checkPointRecord != null && _priceListRecord != null)
                    {
                        onComplete(true);
                        return;
                    }
                }
            }

            State.Xm8Tables.PriceList.GetAsync(
                pricelist, record =>
                    {
                        // An unassigned estimate accepts any existing checkpoint record; otherwise
                        // the record needs the FendanexPricing or ProtectModify flag.
                        bool valid = record != null &&
                                     (!checkpoint || record.FendanexPricing || record.ProtectModify ||
                                      !EstDataPriceList.ED.Info.IsAsgn);

                        // A valid record is cached in the slot matching the kind of call, which
                        // feeds the currency check in ChangeCheckPointPricelist. Invalid results
                        // leave both caches untouched.
                        if (valid)
                        {
                            if (checkpoint)
                            {
                                _checkPointRecord = record;
                            }
                        }

                        if (valid && !checkpoint)
                        {
                            _priceListRecord = record;
                        }

                        onComplete(valid);
                    });
        }

        /// <summary>
        /// Validates jurisdiction choice against the price list's jurisdictions.
        /// </summary>
        internal bool ValidateJurisdiction(string jurisdiction)
        {
            // Empty or none is accepted. Any other jurisdiction must exist in the open price list,
            // and with no open list it is rejected.
            if (string.IsNullOrEmpty(jurisdiction) || jurisdiction == Strings.NoneString)
            {
                return true;
            }

            JurisdictionDoc state;
            return EstDataPriceList.PL != null &&
                EstDataPriceList.PL.PLDoc.Jurisdictions.Get(jurisdiction, out state);
        }

        #endregion

        #region EstData bridge

        public bool LineItemsExist()
        {
            return EstData.LineItemsExist();
        }

        public void ChangeItemsToMatchDefaultJobType()
        {
            // Uses the default job tax type currently stored in the parameters.
            EstData.ChangeItemsToMatchDefaultJobType(_prm.DefaultJobTaxType);
        }

        #endregion
    }
}
