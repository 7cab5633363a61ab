/*
 * Wraps one estimate-and-price-list pair, the EDPL passed to the constructor, so callers can read
 * and change its pricing settings: price list, checkpoint price list, tax jurisdictions, labor
 * efficiency, repaired-by defaults and currency. Most members read or write the estimate document
 * through the EDPL's estimate data. Price list handling, tax jurisdiction lists and repricing are
 * passed on to a PriceListModel built from the same EDPL. Background price list loading uses
 * static state under one lock, so only one load runs at a time across all instances, and handlers
 * registered through the static methods hear its result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Shared.Logging;
using Shared.Models;
using Shared.Res;
using Shared.Util;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project;
using Ixrerio.Busi.EDPL;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Extensions.Contact;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.PLDoc;

namespace Shared.Project
{
    public class PricingModel
    {
        /// <summary>
        /// Estimate data taken from the EDPL in the constructor; most properties read or write its
        /// EstimateDoc directly.
        /// </summary>
        private readonly Ixrerio.Busi.EstimateData.EstData _estimateData;
        private readonly Ixrerio.Busi.EDPL.EDPL _edpl;
        /// <summary>
        /// Handles price list selection, tax jurisdictions and repricing; built once per instance
        /// from the same EDPL.
        /// </summary>
        private readonly PriceListModel _model;
        /// <summary>
        /// Answers which operations the current user may perform; CanReprice relies on it.
        /// </summary>
        private global::Xm8Operations.IXm8EstimateOperations _xm8Ops;

        /// <summary>
        /// Guards the static loader, the handler event and the last result below, and is shared by
        /// every instance, so a load started from one instance blocks a start from any other.
        /// </summary>
        private static readonly object _priceListLoadingLock = new object();
        /// <summary>
        /// Result of the most recent background load; set to false when a load starts and to the
        /// outcome when it ends.
        /// </summary>
        private static bool _lastPriceListLoadingResult = false;

        public bool IsNewConstruction
        {
            // True only for the NC labor efficiency type; every other value counts as not new
            // construction.
            get { return _estimateData.EstimateDoc.Prm.LaborEfficienciesTypeValue.Equals(LaborEfficienciesType.NC); }
        }

        public PriceListKeyObject ChkPntPLKeyObj
        {
            get { return _estimateData.ChkPntPLKeyObj;}
            set { _estimateData.ChkPntPLKeyObj = value;}
        }

        public PriceListKeyObject PLKeyObj
        {
            get { return _estimateData.PLKeyObj; }
        }

        public LaborEfficienciesType LaborEfficiencyType
        {
            get { return _estimateData.EstimateDoc.Prm.LaborEfficienciesTypeValue; }
            // Setting goes through SetLaborEfficiency so the change is also audited and the
            // estimate marked changed.
            set { SetLaborEfficiency(value); }
        }
      
       public double EstimateTotal
        {
            get { return _estimateData.FilteredEstimateTotal; }
        }

        public List<PriceList2SelectionItem> PriceLists
        {
            get { return _model.CurrentPriceLists; }
        }

        public string PriceListName
        {
            get
            {
                string priceListName = _edpl.ED.EstimateDoc.Prm.PriceList;
                // Falls back to the no-price-list resource text when the name is null or empty, so
                // callers always get display text.
                return Core.Sys.Xm8StringExtensions.IsNullOrEmpty(priceListName) ? RS.NO_PRICELIST : priceListName;
            }
        }

        public List<PriceListKey> PriceListsKeys
        {
            // Casts each selection item to its key and builds a new list on every read.
            get { return _model.CurrentPriceLists.Select(item => (PriceListKey) item).ToList();}
        }

        public string CheckPointPriceListName
        {
            get { return _estimateData.EstimateDoc.Prm.CheckPointPriceList; }
        }

        public string ProfileCode
        {
            get { return _estimateData.EstimateDoc.Info.ProfileCode; }
        }

        public bool HasItems
        {
            get { return _estimateData.EstimateDoc.EmbeddedPL.SumItems.Items.Count > 0; }
        }

        /// <summary>
        /// Returns 0 with both totals zero when the user lacks permission, or when no price list
        /// matches the filter and the call did not come from MIL; a MIL call goes on to reprice
        /// even with no matching list.
        /// </summary>
        public int Reprice(bool fromMIL, out double beforeTotal, out double afterTotal)
        {
            var filter = new PriceListFilter(_estimateData.Xm8State.Instance,
                                            profiles: _estimateData.Xm8State.GetPriceListProfiles(true),
                                            resType: PLSelectionRestriction.NormalPricingForAssignmentOrAnyClaim);
            // Only whether the count reaches one matters here.
            var noPriceList = _estimateData.Xm8Tables.PriceList.Count(filter, 1) < 1;
            if (!CanReprice || (noPriceList && !fromMIL))
            {
                beforeTotal = 0.0;
                afterTotal = 0.0;
                return 0;
            }

            beforeTotal = _estimateData.FilteredEstimateTotal;
            return RepriceItems(out beforeTotal, out afterTotal);
        }

        private bool CanReprice
        {
            get
            {
                // The estimate's own user needs the RepriceItem permission; any other user needs
                // RepriceItemOtherUser.
                return _estimateData.Xm8State.UserCode == _estimateData.EstimateDoc.Info.User
                    ? _xm8Ops.IsAvailable(AvailableEnum.RepriceItem)
                    : _xm8Ops.IsAvailable(AvailableEnum.RepriceItemOtherUser);
            }
        }
      
   
        public bool IsZipCodeSpecificJurisdictionSelected { get; set; }

        public string TaxJurisdiction
        {
            get { return _model.TaxJurisdiction; }
            set
            {
                _model.TaxJurisdiction = value;
                // Flags the estimate as modified whenever the jurisdiction is set, even to the
                // same value.
                _estimateData.Changed = true;
            }
        }

        public JurisdictionsDoc TaxJurisdictions
        {
            get { return _model.TaxJurisdictions; }
        }

        public string[] TaxJurisdictionsNames
        {
            // Returns an empty array, never null, when there are no jurisdictions, so callers can
            // index or concatenate without checks.
            get
            {
                JurisdictionsDoc taxJurisdictions = TaxJurisdictions;
                int count = taxJurisdictions == null ? 0 : taxJurisdictions.Count;
                string[] taxJurisdictionsNames = new string[count];
                
                if (taxJurisdictions != null && count > 0)
                {
                    for (int i = 0; i < count; i++)
                        taxJurisdictionsNames[i] = taxJurisdictions[i].Name;
                }

                return taxJurisdictionsNames;
            }
        }

        public bool HasTaxJurisdictionForPropertyAddress {
            get {
                var zipCodeRecord = GetZipCodeRecordForPropertyAddress();
                // True only when the property address has a zip code record with a non-empty
                // jurisdiction and the current price list name starts with that record's price
                // list; e.g. a record price list of AB matches a current list named ABCD.
                return (zipCodeRecord != null && !string.IsNullOrEmpty(zipCodeRecord.Jurisdiction)) && PriceListName.StartsWith(zipCodeRecord.PriceList);
            }
        }

        public string[] TaxJurisdictionNameForPropertyAddress
        {
            get
            {
                var zipCodeRecord = GetZipCodeRecordForPropertyAddress();

                // A record may hold several jurisdictions joined by '|', which are split into
                // separate names; null when there is no address, record or jurisdiction.
                return zipCodeRecord?.Jurisdiction?.Split('|');
            }
        }

        public string[] TaxJurisdictionsNamesWithNoneOption
        {
            get
            {
                // The none option always comes first, so index 0 means no jurisdiction and the
                // names start at index 1.
                var list = new List<string>{ RS.NONE };
                list.AddRange(TaxJurisdictionsNames);
                return list.ToArray();
            }
        }

        public bool IsCheckPointPLReadOnly
        {
            // Read-only only for assignment estimates that already have a checkpoint price list.
            get { return _estimateData.EstimateDoc.Info.IsAsgn() && !string.IsNullOrEmpty(_estimateData.EstimateDoc.Prm.CheckPointPriceList); }
        }

        public int SumItemsCount
        {
            get { return _estimateData.EstimateDoc.EmbeddedPL.SumItems.Items.Count; }
        }

        public int GetEstimateCurrency
        {
            // Currency ID stored on the estimate; 0 is treated elsewhere in this class as no
            // currency set.
            get { return _estimateData.EstimateDoc.Info.Currency; }
        }

        public CurrencyInfoDoc GetXm8StateCurrencyInfo
        {
            get { return _estimateData.Xm8State.CurrencyInfo; }
        }

        public bool UsesLaborMinimums
        {
            // Every labor cost model except InteriorExterior counts as using labor minimums.
            get { return _estimateData.EstimateDoc.Prm.LaborCostModel != LCMChoice.InteriorExterior; }
        }

        /// <summary>
        /// The estimate data, price list model and operations checker all come from the one EDPL,
        /// so they work on the same estimate.
        /// </summary>
        public PricingModel(Ixrerio.Busi.EDPL.EDPL edpl)
        {
            _edpl = edpl;
            _estimateData = _edpl.ED;
            _model = new PriceListModel(_edpl);
            _xm8Ops = new Xm8Operations.Xm8EstimateOperations(_edpl.ED.Xm8State);
        }

        public void RefreshPriceLists()
        {
            _model.Refresh();
        }

        public void SetMissingSalesTaxes()
        {
            _model.SetMissingSalesTaxes();
        }

        public void ReloadModel()
        {
            _model.ReloadModel();
        }

        public void CacheCompleteItemList()
        {
            // Skipped when no price list is attached to the EDPL.
            if (_edpl.PL != null)
                _edpl.PL.GetCompleteItemList();
        }

        public void SetDefaultRepairedBy(RepairedBy repairedBy)
        {
            _estimateData.EstimateDoc.Prm.DefaultRepairedBy = repairedBy;
        }

        public int GetCurrencyForPriceList(PriceListKeyObject plKeyObj)
        {
            var plData = plKeyObj.GetItem();
            // Returns -1 when the key does not resolve to a price list, the same not-found value
            // HasCurrencyConflict uses.
            return plData?.CurrencyID ?? -1;
        }

        /// <summary>
        /// Picks the audit message by type, applies the type, regenerates the quick lookup after
        /// the change, records a settings-changed audit entry and flags the estimate as changed.
        /// </summary>
        private void SetLaborEfficiency(LaborEfficienciesType laborType)
        {
            string message = (laborType == LaborEfficienciesType.NC)
                ? Jalterel.Core.ResourceStrings.Data.RS.LBR_EFF_NC_PRM_TXT
                : Jalterel.Core.ResourceStrings.Data.RS.LBR_EFF_RSR_PRM_TXT;
            
            _estimateData.SetLaborEfficienciesType(laborType);
            _estimateData.GenerateQuickLookup();
            _estimateData.ProjectAuditTrail(AuditType.SettingsChanged, message, "", "", "");
            _estimateData.Changed = true;
        }

        public string GetZipCodeForPropertyAddress()
        {
            var address = GetPropertyAddress();
            return address?.Postal;
        }

        /// <summary>
        /// Returns null when there is no property or home address; otherwise looks the record up by
        /// the address country and unformatted postal code, and callers still treat the record as
        /// possibly null.
        /// </summary>
        private XEZipCodeRecord GetZipCodeRecordForPropertyAddress()
        {
            var address = GetPropertyAddress();
            
            if (address != null){
                _estimateData.GetZipCodeRecord(address.Country, address.PostalUnformatted(), out var zipCodeRecord);
                return zipCodeRecord;
            }

            return null;
        }

        private AddressDoc GetPropertyAddress()
        {
            AddressesDoc addresses = _estimateData.EstimateDoc.Contacts.Client.Addresses;
            AddressDoc address;
            // Prefers the client's Property address and falls back to Home; callers treat a null
            // result as no address.
            if (!addresses.Get("Property", out address))
                addresses.Get("Home", out address);
            
            return address;
        }

        /// <summary>
        /// Validates the key as a checkpoint list, then stores it and writes a from-to audit entry
        /// only when it differs from the current checkpoint key, so reselecting the same list
        /// succeeds without an audit entry. Failure returns an error title and body; success
        /// returns nulls for both.
        /// </summary>
        public (bool, string, string) LoadCheckPointPriceList(PriceListKeyObject plKeyObj)
        {
            if (!_model.ValidatePL(plKeyObj, true))
                return (false, RS.ERROR_LOADING_PRICE_LIST, RS.ERROR_UNABLE_TO_LOAD_PRICE_LIST);

            var pl2Key = plKeyObj.GetKey();
            var pl2KeyCheck = _estimateData.ChkPntPLKeyObj.GetKey();
            if (pl2KeyCheck.CompareKeys(pl2Key) != 0)
            {
                _estimateData.ChkPntPLKeyObj = plKeyObj;
                _estimateData.ProjectAuditTrailFromTo(AuditType.PmPl, pl2KeyCheck?.Name, pl2Key?.Name, "", "", "");
            }
            return (true, null, null);
        }

        /// <summary>
        /// True unless the estimate default is HomeOwner, so a missing document or any other value
        /// counts as contractor.
        /// </summary>
        public bool RepairsDefaultToContractor()
        {
            bool rt = true;
            if (ValidateEstimateDefaultRepairedByIs(RepairedBy.HomeOwner))
                rt = false;

            return rt;
        }

        private bool ValidateEstimateDefaultRepairedByIs(RepairedBy repairedBy)
        {
            // Null-safe along the whole chain; a missing document gives false.
            return _edpl?.ED?.EstimateDoc?.Prm != null && _edpl.ED.EstimateDoc.Prm.DefaultRepairedBy == repairedBy;
        }

        public bool AllItemsFixedBy(bool HomeownerWillRepair)
        {
            // Returns false and changes nothing when there are no line items; otherwise sets the
            // default and changes the items to match it.
            if (!EstimateLineItemsExist())
                return false;

            var repairedBy = HomeownerWillRepair ? RepairedBy.HomeOwner : RepairedBy.Contractor;
            _edpl.ED.EstimateDoc.Prm.DefaultRepairedBy = repairedBy;
            _edpl.ED.ChangeItemsToMatchRepairedBy(repairedBy, false);
            return true;
        }

        private bool EstimateLineItemsExist()
        {
            return _edpl?.ED?.EstimateDoc?.Prm != null && _edpl.ED.LineItemsExist();
        }

        public int RepriceItems(out double beforeTotal, out double afterTotal)
        {
            // Always passes true as the first argument to the model's repricing.
            return _model.RepriceItems(true, out beforeTotal, out afterTotal);
        }

        public void RepriceCurrencyChangedItems(PriceListKeyObject oldPLKeyObj, string newCurSym, out double beforeTotal, out double afterTotal)
        {
            _model.RepriceItemsWithCurrencyChange(oldPLKeyObj, newCurSym, out beforeTotal, out afterTotal);
        }

        /// <summary>
        /// For a checkpoint list, the new list's currency must match the current price list, tested
        /// only when one is set. For a normal list, it must match the current checkpoint list when
        /// one is set; if the estimate has no currency yet (0) and the checkpoint list cannot be
        /// resolved (-1), the reason names the missing checkpoint instead. Example: estimate
        /// currency 0, checkpoint resolving to 3 and new list 5 gives a currency-match conflict.
        /// </summary>
        public bool HasCurrencyConflict(PriceListKeyObject plKeyObj, bool isCheckPointPL, out string reason)
        {
            reason = String.Empty;
            var currentCheckPointPL = _estimateData.ChkPntPLCode;

            var activeCurrencyInfo = this.GetEstimateCurrency;

            // -1 marks a list that could not be resolved; two unresolved lists compare equal and
            // raise no conflict.
            var newPlCurrencyInfo = plKeyObj.GetItem()?.CurrencyID ?? -1;

            // When selecting a checkpoint price list, first test if that
            // price list is using the same currency as the current price list.
            // This requires that the current price list be set (meaning
            // that the estimate has a price list and is not blank)
            if (isCheckPointPL)
            {
                if (!string.IsNullOrEmpty(_estimateData.PLCode))
                {
                    var  PLCurrencyInfo = _estimateData.PLKeyObj.GetItem()?.CurrencyID ?? -1;
                    if (newPlCurrencyInfo != PLCurrencyInfo)
                    {
                        reason = Ixrerio.Data.Res.RS.CURRENCY_CHK_MATCH;
                        return true;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(currentCheckPointPL))
            {
                // If a price list is selected and a checkpoint pricelist has
                // been set, test that the new price list matches the checkpoint list's currency
                var checkCurrencyInfo = _estimateData.ChkPntPLKeyObj.GetItem()?.CurrencyID ?? -1;
                if (activeCurrencyInfo == 0)
                {
                    if (checkCurrencyInfo == -1)
                    {
                        reason = Ixrerio.Data.Res.RS.CHECKPOINT_PL_NOT_FOUND(_estimateData.EstimateDoc.Prm.CheckPointPriceList);
                        return true;
                    }

                    activeCurrencyInfo = checkCurrencyInfo;
                }
                
                if (newPlCurrencyInfo != checkCurrencyInfo)
                {
                    reason = Ixrerio.Data.Res.RS.CURRENCY_CHK_MATCH;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs validation, compatibility and the change in that order, stopping at the first
        /// failure with its title and body texts; an empty key passes validation and is handed on
        /// to the model.
        /// </summary>
        public (bool, string, string) LoadPriceList(PriceListKeyObject plKeyObj)
        {
            if (!ValidatePL(plKeyObj, false))
                return (false, RS.ERROR_LOADING_PRICE_LIST, RS.ERROR_UNABLE_TO_LOAD_PRICE_LIST);
            
            else if (!_model.IsNewPriceListCompatible(plKeyObj))
                return (false, Ixrerio.Data.Res.RS.PRICE_LIST_INCOMPATIBLE_TITLE, Ixrerio.Data.Res.RS.PRICE_LIST_INCOMPATIBLE_BODY);

            else if (!_model.ChangePriceList(plKeyObj))
                return (false, RS.ERROR_LOADING_PRICE_LIST, RS.ERROR_UNABLE_TO_LOAD_PRICE_LIST);
            
            return (true, null, null);
        }

        /// <summary>
        /// Throws ArgumentNullException for an empty key or a null list. Compares by instance and
        /// name only: the key is rebuilt without its culture and each project's code is keyed the
        /// same way, so lists differing only by culture count as in use.
        /// </summary>
        public static bool IsPriceListInUse(PriceListKey plKey, IEnumerable<ProjectListItem> projectList)
        {
            if ((plKey.IsNullOrEmpty()) || projectList == null)
                throw new ArgumentNullException();

            plKey = new PriceListKey(plKey.Instance, plKey.Name, null);
            return projectList.Any(item =>
                 {
                     var key = item.PriceListCode == null ? null : new PriceListKey(plKey.Instance, item.PriceListCode, null);
                     return plKey.CompareKeys(key) == 0;
                 });
        }

        /// <summary>
        /// Returns false without starting when a load is already running from this or any other
        /// instance. The handler is added before the worker starts, so it cannot miss the
        /// completion, and it stays registered for later loads until
        /// UnregisterPriceListLoaderHandler removes it.
        /// </summary>
        public bool LoadPriceListAsync(PriceListKeyObject plKeyObj, Action<PriceListKeyObject, bool> completedHandler)
        {
            lock (_priceListLoadingLock)
            {
                if (plKeyObj.IsNullOrEmpty())
                    throw new ArgumentNullException("plKeyObj");
                if (_priceListLoader != null)
                    return false;

                if (completedHandler != null)
                    _onPriceListLoaded += completedHandler;

                _priceListLoader = new XactBackgroundWorker();
                _priceListLoader.DoWork += DoLoadPriceList;
                // Reset before starting so readers do not see the previous load's result while
                // this one runs.
                LastPriceListLoadingResult = false;
                _priceListLoader.RunWorkerAsync(plKeyObj);
                
                return true;
            }
        }

        /// <summary>
        /// With onlyIfRunning, attaches the handler only while a load is in progress and returns
        /// false otherwise; without it, always attaches and returns true.
        /// </summary>
        public static bool RegisterPriceListLoaderHandler(Action<PriceListKeyObject, bool> completedHandler, bool onlyIfRunning)
        {
            lock (_priceListLoadingLock)
            {
                if (onlyIfRunning)
                {
                    if (_priceListLoader != null)
                    {
                        _onPriceListLoaded += completedHandler;
                        return true;
                    }
                }
                else
                {
                    _onPriceListLoaded += completedHandler;
                    return true;
                }
                return false;
            }
        }

        public static void UnregisterPriceListLoaderHandler(Action<PriceListKeyObject, bool> completedHandler)
        {
            lock(_priceListLoadingLock)
            {
                _onPriceListLoaded -= completedHandler;
            }
        }

        /// <summary>
        /// Static and locked, so any thread sees the result of the last finished load from any
        /// instance.
        /// </summary>
        public static bool LastPriceListLoadingResult
        {
            get { lock (_priceListLoadingLock) { return _lastPriceListLoadingResult; } }
            private set { lock (_priceListLoadingLock) { _lastPriceListLoadingResult = value; } }
        }

        /// <summary>
        /// Non-null while a load runs; DoLoadPriceList clears it when finished, which is what lets
        /// the next load start.
        /// </summary>
        private static volatile XactBackgroundWorker _priceListLoader = null;
        /// <summary>
        /// Handlers accumulate across loads; each finished load calls all of them with the key and
        /// result.
        /// </summary>
        private static event Action<PriceListKeyObject, bool> _onPriceListLoaded;
        
        /// <summary>
        /// Empty when the estimate has no currency (0) or the ID is not in the state's currency
        /// list.
        /// </summary>
        public string GetCurrentCurrencySymbol()
        {
            var symbol = String.Empty;

            var estCurrencyID = _estimateData.EstimateDoc.Info.Currency;
            if (estCurrencyID == 0)
                return symbol;

            if (_estimateData.Xm8State.CurrencyInfo.Currencies.Get(estCurrencyID, out CurrencyDoc cur))
                symbol = cur.Symbol;

            return symbol;
        }

        public static CurrencyDoc GetCurrencyDoc(int currency, CurrencyInfoDoc currencyInfo)
        {
            // Falls back to currency 0 when the requested ID is not found.
            if (!currencyInfo.Currencies.Get(currency, out CurrencyDoc currencyDoc))
                currencyInfo.Currencies.Get(0, out currencyDoc);

            return currencyDoc;
        }

        /// <summary>
        /// Runs on the worker and loads through a fresh PriceListModel rather than the instance
        /// field. The outer finally records the result and notifies handlers even if loading
        /// throws, leaving the result false; the inner finally clears the loader even if a handler
        /// throws, so later loads are not blocked.
        /// </summary>
        private void DoLoadPriceList(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var plKeyObj = e.Argument as PriceListKeyObject;
            bool result = false;
            try
            {
                result = new PriceListModel(_edpl).LoadPriceList(plKeyObj);
            }
            finally
            {
                lock (_priceListLoadingLock)
                {
                    LastPriceListLoadingResult = result;
                    try
                    {
                        if (_onPriceListLoaded != null)
                            _onPriceListLoaded(plKeyObj, result);
                    }
                    finally
                    {
                        _priceListLoader.DoWork -= DoLoadPriceList;
                        _priceListLoader = null;
                    }
                }
            }
        }

        private bool ValidatePL(PriceListKeyObject plKeyObj, bool checkpoint)
        {
            // An empty key is accepted without further checks.
            if (plKeyObj.IsNullOrEmpty())
                return true;
            
            var pl2 = plKeyObj.GetItem();
            // A key that does not resolve to a price list is rejected.
            if(pl2 == null)
                return false;
            
            var plBase = _edpl.PL;
            if (plBase != null && plBase.PLDoc != null)
            {
                var plInfo = plBase.PLDoc.PLInfo;
                var pl2Key = new PriceListKey(_estimateData.Xm8State.Instance, plInfo.Name, plInfo.Culture);
                // The list already loaded is accepted unless it is used as a checkpoint without
                // Fendanex pricing.
                if (pl2Key.CompareKeys(pl2) == 0)
                {
                    if (!checkpoint || (plInfo.FendanexPricing)) 
                        return true;
                }
            }

            // Example: a protected checkpoint list without Fendanex pricing is rejected on an
            // assignment estimate but accepted on any other estimate.
            var status = false;

            //if not checkpoint or is fendanex pricing
            if (!checkpoint || pl2.FendanexPricing)
                status = true;

            // Protected lists are still allowed on non-assignment estimates even as a non-Fendanex
            // checkpoint.
            if (pl2.ProtectModify && !_estimateData.EstimateDoc.Info.IsAsgn())
                status = true;

            return status;
        }

        /// <summary>
        /// Both totals use the same symbol; the culture comes from Cultures.Current with only its
        /// currency symbol replaced.
        /// </summary>
        public string FormatRepriceResults(string currencySymbol, double oldTotal, double newTotal)
        {
            var culture = new CultureInfo(Cultures.Current);
            culture.NumberFormat.CurrencySymbol = currencySymbol;

            return FormatRepriceResults(culture, culture, oldTotal, newTotal);
        }  

        /// <summary>
        /// Separate cultures let the before and after totals show different symbols after a
        /// currency change.
        /// </summary>
        public string FormatRepriceResults(string oldCurrencySymbol, string newCurrencySymbol, double oldTotal, double newTotal)
        {
            var oldCulture = new CultureInfo(Cultures.Current);
            oldCulture.NumberFormat.CurrencySymbol = oldCurrencySymbol;

            var newCulture = new CultureInfo(Cultures.Current);
            newCulture.NumberFormat.CurrencySymbol = newCurrencySymbol;

            return FormatRepriceResults(oldCulture, newCulture, oldTotal, newTotal);
        }

        /// <summary>
        /// Formats each total as currency with two decimals, e.g. 1234.5 with an en-US culture and
        /// symbol $ gives $1,234.50, and joins the two texts with a carriage return between spaces.
        /// </summary>
        private static string FormatRepriceResults(IFormatProvider oldCultureInfo, IFormatProvider newCultureInfo, double oldTotal, double newTotal)
        {
            var before = RS.BEFORE_TOTAL(string.Format(oldCultureInfo, "{0:C2}", oldTotal));
            var after = RS.AFTER_TOTAL(string.Format(newCultureInfo, "{0:C2}", newTotal));

            return before + " \r " + after;
        }
    }
}
