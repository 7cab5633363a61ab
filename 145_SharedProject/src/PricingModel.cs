using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Core.Data;
using Core.Sys;
using Shared.Models;
using Shared.Util;
using Shared.Xm8Operations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using RS = Shared.Res.RS;
using DataRS = Jalterel.Core.ResourceStrings.Data.RS;
using ResRS = Ixrerio.Data.Res.RS;
// Names that stand in two imported namespaces: the file means the forms the estimate's PrmDoc and EstData take.
using LaborEfficienciesType = Ixrerio.Data.LaborEfficienciesType;
using RepairedBy = Ixrerio.Data.RepairedBy;
using AuditType = Ixrerio.Data.ProjDoc.AuditType;

namespace Shared.Project
{
    /// <summary>
    /// Wraps one estimate's pricing settings; estimate data and price list model both come from the
    /// EDPL passed to the constructor.
    /// </summary>
    public class PricingModel
    {
        private readonly EstData _estimateData;
        private readonly EDPL _edpl;
        private readonly PriceListModel _model;
        private IXm8EstimateOperations _xm8Ops;

        public bool IsNewConstruction
        {
            get { return ((ProjectDoc)_estimateData.EstimateDoc).Prm.LaborEfficienciesTypeValue.Equals(LaborEfficienciesType.NewConstruction); }
        }

        public PriceListKeyObject ChkPntPLKeyObj
        {
            get { return _estimateData.ChkPntPLKeyObj; }
            set { _estimateData.ChkPntPLKeyObj = value; }
        }

        public PriceListKeyObject PLKeyObj
        {
            get { return _estimateData.PLKeyObj; }
        }

        public LaborEfficienciesType LaborEfficiencyType
        {
            get { return ((ProjectDoc)_estimateData.EstimateDoc).Prm.LaborEfficienciesTypeValue; }
            set { SetLaborEfficiency(value); }
        }

        public double EstimateTotal
        {
            get { return _estimateData.FilteredEstimateTotal; }
        }

        public List<PriceListSelectionItem> PriceLists
        {
            get { return _model.CurrentPriceLists; }
        }

        public string PriceListName
        {
            get
            {
                var priceListCode = ((ProjectDoc)_edpl.ED.EstimateDoc).Prm.PriceList;
                if (priceListCode.IsNullOrEmpty())
                {
                    return RS.NO_PRICELIST;
                }

                return priceListCode;
            }
        }

        public List<PriceListKey> PriceListsKeys
        {
            get
            {
                return _model.CurrentPriceLists.Select(item => new PriceListKey(_estimateData.Xm8State.Instance, item.Name, item.Culture)).ToList();
            }
        }

        public string CheckPointPriceListName
        {
            get { return ((ProjectDoc) _estimateData.EstimateDoc).Prm.CheckPointPriceList; }
        }

        public string ProfileCode
        {
            get { return ((ProjectDoc)_estimateData.EstimateDoc).Info.ProfileCode; }
        }

        public bool HasItems
        {
            get
            {
                return ((ProjectDoc) _estimateData.EstimateDoc).EmbeddedPL.SumItems.Items.Count > 0;
            }
        }

        /// <summary>
        /// Returns 0 with both totals at 0 when the user lacks the reprice feature, or when no
        /// price list matches the user's profiles and the call is not fromMIL.
        /// </summary>
        public int Reprice(bool fromMIL, out double beforeTotal, out double afterTotal)
        {
            var filter = new PriceListFilter(_estimateData.Xm8State.Instance, null, null, _estimateData.Xm8State.GetPriceListProfiles(true));
            // Counting with a limit of 1 only asks whether at least one matching price list
            // exists.
            var pricelistExistsForUser = _estimateData.Xm8Tables.PriceList.Count(filter, 1) >= 1;

            if (!CanReprice || (!pricelistExistsForUser && !fromMIL))
            {
                beforeTotal = 0;
                afterTotal = 0;
                return 0;
            }

            // This assignment is overwritten by RepriceItems, which sets beforeTotal itself
            // through its out parameter.
            beforeTotal = _estimateData.FilteredEstimateTotal;

            return RepriceItems(out beforeTotal, out afterTotal);
        }

        /// <summary>
        /// Which reprice feature applies depends on whether the current user owns the estimate or
        /// someone else does.
        /// </summary>
        private bool CanReprice
        {
            get
            {
                return _estimateData.Xm8State.UserCode == ((ProjectDoc)_estimateData.EstimateDoc).Info.User
                    ? _xm8Ops.IsAvailable(AvailableEnum.FeatureRepricePrice2Self)
                    : _xm8Ops.IsAvailable(AvailableEnum.FeatureRepricePrice2Other);
            }
        }

        public bool IsZipCodeSpecificJurisdictionSelected { get; set; }

        public string TaxJurisdiction
        {
            get { return _model.TaxJurisdiction; }
            set
            {
                _model.TaxJurisdiction = value;
                _estimateData.Changed = true;
            }
        }

        public JurisdictionsDoc TaxJurisdictions
        {
            get { return _model.TaxJurisdictions; }
        }

        /// <summary>
        /// Returns an empty array, never null, when there are no jurisdictions.
        /// </summary>
        public string[] TaxJurisdictionsNames
        {
            get
            {
                var temp = _model.TaxJurisdictions;
                var numJurisdictions = temp is null ? 0 : temp.Count;
                var retVal = new string[numJurisdictions];
                if (temp != null && numJurisdictions > 0)
                {
                    for (var loop = 0; loop < numJurisdictions; loop++)
                    {
                        retVal[loop] = temp[loop].Name;
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// True only when a zip code record exists for the property address, it names a
        /// jurisdiction, and the current price list name begins with the record's price list code.
        /// </summary>
        public bool HasTaxJurisdictionForPropertyAddress
        {
            get
            {
                var zipCodeRecord = GetZipCodeRecordForPropertyAddress();
                return zipCodeRecord != null
                    && !string.IsNullOrEmpty(zipCodeRecord.Jurisdiction)
                    && PriceListName.StartsWith(zipCodeRecord.PriceList);
            }
        }

        /// <summary>
        /// A record can hold several jurisdiction names joined by '|'; null when there is no
        /// address or record.
        /// </summary>
        public string[] TaxJurisdictionNameForPropertyAddress
        {
            get { return GetZipCodeRecordForPropertyAddress()?.Jurisdiction?.Split('|'); }
        }

        public bool ShouldShowTaxJurisdiction
        {
            get { return _xm8Ops.IsAvailable(AvailableEnum.FeatureSelectJurisdiction); }
        }

        /// <summary>
        /// The "none" entry is always first, so index 0 means no jurisdiction and index n maps to
        /// TaxJurisdictionsNames[n - 1].
        /// </summary>
        public string[] TaxJurisdictionsNamesWithNoneOption
        {
            get
            {
                var namesWithNone = new List<string>() { RS.NONE };
                namesWithNone.AddRange(TaxJurisdictionsNames);
                return namesWithNone.ToArray();
            }
        }

        /// <summary>
        /// Read-only only when the estimate is assigned and a checkpoint price list is already set.
        /// </summary>
        public bool IsCheckPointPLReadOnly
        {
            get { return ((ProjectDoc)_estimateData.EstimateDoc).Info.IsAsgn &&
                    !string.IsNullOrEmpty(((ProjectDoc) _estimateData.EstimateDoc).Prm.CheckPointPriceList); }
        }

        public int SumItemsCount
        {
            get { return ((ProjectDoc)_estimateData.EstimateDoc).EmbeddedPL.SumItems.Items.Count; }
        }

        public int GetEstimateCurrency
        {
            get { return ((ProjectDoc)_estimateData.EstimateDoc).Info.Currency; }
        }

        public CurrencyInfoDoc GetXm8StateCurrencyInfo
        {
            get { return _estimateData.Xm8State.CurrencyInfo; }
        }

#if false // No version of LCMChoice holds Set; only the Android app (275) would ask.
        public bool UsesLaborMinimums
        {
            get
            {
                return ((ProjectDoc) _estimateData.EstimateDoc).Prm.LaborCostModel != LCMChoice.Set;
            }
        }
#endif

        public PricingModel(EDPL edpl)
        {
            _edpl = edpl;
            _estimateData = _edpl.ED;

            _model = new PriceListModel(_edpl);
            _xm8Ops = new Xm8EstimateOperations(_edpl.ED.Xm8State);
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
            if (_edpl.PL != null)
            {
                _edpl.PL.GetCompleteItemList();
            }
        }

        public void SetDefaultRepairedBy(RepairedBy repairedBy)
        {
            ((ProjectDoc) _estimateData.EstimateDoc).Prm.DefaultRepairedBy = repairedBy;
        }

        /// <summary>
        /// Returns -1 when the key has no matching price list item.
        /// </summary>
        public int GetCurrencyForPriceList(PriceListKeyObject plKeyObj)
        {
            return plKeyObj.GetItem()?.CurrencyID ?? -1;
        }

        /// <summary>
        /// The quick lookup is regenerated after the type changes so lookups use the new
        /// efficiency; the audit entry records which type was chosen.
        /// </summary>
        private void SetLaborEfficiency(LaborEfficienciesType laborType)
        {
            string comment;
            if (laborType == LaborEfficienciesType.NewConstruction)
            {
                comment = DataRS.LBR_EFF_NC_PRM_TXT;
            }
            else
            {
                comment = DataRS.LBR_EFF_RSR_PRM_TXT;
            }

            _estimateData.SetLaborEfficienciesType(laborType);
            _estimateData.GenerateQuickLookup();
            _estimateData.ProjectAuditTrail(AuditType.LabEffType, comment);

            _estimateData.Changed = true;
        }

        public string GetZipCodeForPropertyAddress()
        {
            return GetPropertyAddress()?.Postal;
        }

        private XEZipCodeRecord GetZipCodeRecordForPropertyAddress()
        {
            XEZipCodeRecord recordToReturn = null;

            var propertyAddress = GetPropertyAddress();
            if (propertyAddress != null)
            {
                _estimateData.GetZipCodeRecord(propertyAddress.Country, propertyAddress.PostalUnformatted(),
                    out recordToReturn);
            }

            return recordToReturn;
        }

        /// <summary>
        /// Prefers the client's "Property" address and falls back to "Home"; null when neither
        /// exists.
        /// </summary>
        private AddressDoc GetPropertyAddress()
        {
            var temp = ((ProjectDoc)_estimateData.EstimateDoc).Contacts.Client.Addresses;

            if (!temp.Get("Property", out AddressDoc tempAddress))
            {
                //if we didn't get a property address, try to get a home address
                temp.Get("Home", out tempAddress);
            }

            return tempAddress;
        }

        /// <summary>
        /// Returns false only when validation fails; choosing the same key again is accepted
        /// without changing anything or writing an audit entry.
        /// </summary>
        public bool LoadCheckPointPriceList(PriceListKeyObject plKeyObj)
        {
            if (!_model.ValidatePL(plKeyObj, true))
            {
                return false;
            }

            var newKey = plKeyObj.GetKey();

            var currentKey = _estimateData.ChkPntPLKeyObj.GetKey();
            if (currentKey.CompareKeys(newKey) != 0)
            {
                _estimateData.ChkPntPLKeyObj = plKeyObj;

                _estimateData.ProjectAuditTrailFromTo(AuditType.CheckpointPL,
                    currentKey?.Name, newKey?.Name);
            }

            return true;
        }

        /// <summary>
        /// Contractor is assumed unless the estimate explicitly defaults to HomeOwner, including
        /// when the estimate or its parameters are missing.
        /// </summary>
        public bool RepairsDefaultToContractor()
        {
            var result = true;//contractor is the default

            //  See if the default is to HomeOwner
            if (ValidateEstimateDefaultRepairedByIs(RepairedBy.Homeowner))
            {
                result = false;
            }

            return result;
        }

        private bool ValidateEstimateDefaultRepairedByIs(RepairedBy repairedBy)
        {
            return _edpl != null
                   && _edpl.ED != null
                   && ((ProjectDoc)_edpl.ED.EstimateDoc).Prm != null
                   && ((ProjectDoc)_edpl.ED.EstimateDoc).Prm.DefaultRepairedBy == repairedBy;
        }

        /// <summary>
        /// Returns false and changes nothing when the estimate has no line items; otherwise the
        /// default and every item are switched to the chosen party.
        /// </summary>
        public bool AllItemsFixedBy(bool HomeownerWillRepair)
        {
            var homeOwner = HomeownerWillRepair ? RepairedBy.Homeowner : RepairedBy.Contractor;
            if (!EstimateLineItemsExist())
            {
                return false;
            }

            ((ProjectDoc)_edpl.ED.EstimateDoc).Prm.DefaultRepairedBy = homeOwner;
            _edpl.ED.ChangeItemsToMatchRepairedBy(homeOwner);

            return true;
        }

        private bool EstimateLineItemsExist()
        {
            return _edpl != null
                   && _edpl.ED != null
                   && ((ProjectDoc)_edpl.ED.EstimateDoc).Prm != null
                   && _edpl.ED.LineItemsExist();
        }

        public int RepriceItems(out double beforeTotal, out double afterTotal)
        {
            return _model.RepriceItems(true, out beforeTotal, out afterTotal);
        }

        public void RepriceCurrencyChangedItems(PriceListKeyObject oldPLKeyObj, string newCurSym,
            out double beforeTotal, out double afterTotal)
        {
            _model.RepriceItemsWithCurrencyChange(oldPLKeyObj, newCurSym, out beforeTotal, out afterTotal);
        }

        /// <summary>
        /// Compares the candidate list's currency with the other list already chosen; there is no
        /// conflict when that other list is empty. A missing item counts as currency -1, so two
        /// missing items match.
        /// </summary>
        public bool HasCurrencyConflict(PriceListKeyObject plKeyObj, bool isCheckPointPL, out string reason)
        {
            reason = string.Empty;

            var checkpointPriceListCode = _estimateData.ChkPntPLCode;
            var currency = ((ProjectDoc)_estimateData.EstimateDoc).Info.Currency;
            var plCurrency = plKeyObj.GetItem()?.CurrencyID ?? -1;

            if (isCheckPointPL)
            {
                // No Price List, so don't check for currency conflict
                if (string.IsNullOrEmpty(_estimateData.PLCode))
                    return false;

                var priceListKeyObj = _estimateData.PLKeyObj;
                var priceListCurrency = priceListKeyObj.GetItem()?.CurrencyID ?? -1;

                if (plCurrency != priceListCurrency)
                {
                    reason = ResRS.CURRENCY_CHK_MATCH;
                    return true;
                }
            }
            else
            {
                // No CheckPt Price List, so don't check for currency conflict
                if (string.IsNullOrEmpty(checkpointPriceListCode))
                    return false;
                
                var checkptPriceListKeyObj = _estimateData.ChkPntPLKeyObj;
                var checkptPLCurrency = checkptPriceListKeyObj.GetItem()?.CurrencyID ?? -1;

                // With estimate currency 0, a checkpoint list that cannot be found is reported as
                // its own conflict before the currency comparison.
                if (currency == 0)
                {
                    if (checkptPLCurrency == -1)
                    {
                        // you cannot validate a check point line item against a missing check point price list
                        reason = ResRS.CHECKPOINT_PL_NOT_FOUND(((ProjectDoc)_estimateData.EstimateDoc).Prm.CheckPointPriceList);
                        return true;
                    }
                }

                if (plCurrency != checkptPLCurrency)
                {
                    reason = ResRS.CURRENCY_CHK_MATCH;
                    return true;
                }
            }

            return false;// no currency conflicts
        }

        public bool LoadPriceList(PriceListKeyObject plKeyObj)
        {
            if (!ValidatePL(plKeyObj))
            {
                return false;
            }

            return _model.ChangePriceList(plKeyObj);
        }

        /// <summary>
        /// Throws when the key is empty or the list is null. Items with no price list code compare
        /// against null, and the key's instance is reused for each item.
        /// </summary>
        public static bool IsPriceListInUse(PriceListKey plKey, IEnumerable<ProjectListItem> projectList)
        {
            if (plKey.IsNullOrEmpty() || projectList is null)
            {
                throw new ArgumentNullException();
            }

            return projectList.Any(item =>
                plKey.CompareKeys(
                    item.PriceListCode != null
                        ? new PriceListKey(plKey.Instance, item.PriceListCode, item.PriceListCulture)
                        : null) == 0);
        }

        /// <summary>
        /// Static state, so only one background price list load runs at a time across all
        /// instances; every field is read and written under this lock.
        /// </summary>
        private static readonly object _priceListLoadingLock = new object();
        private static volatile XactBackgroundWorker _priceListLoader;
        private static event Action<PriceListKeyObject, bool> _onPriceListLoaded;
        private static bool _lastPriceListLoadingResult = false;

        /// <summary>
        /// Returns false and leaves the handler unregistered when a load is already running;
        /// callers can attach through RegisterPriceListLoaderHandler instead.
        /// </summary>
        public bool LoadPriceListAsync(PriceListKeyObject plKeyObj, Action<PriceListKeyObject, bool> completedHandler)
        {
            lock (_priceListLoadingLock)
            {
                if (plKeyObj.IsNullOrEmpty())
                {
                    throw new ArgumentNullException(nameof(plKeyObj));
                }

                // If BackgroundWorker is still working on previously selected pricelist
                if (_priceListLoader != null)
                {
                    return false;
                }

                if (completedHandler != null)
                {
                    // Handlers stay subscribed after the load completes, so each caller must
                    // unregister its handler to avoid later callbacks.
                    _onPriceListLoaded += completedHandler;
                }

                _priceListLoader = new XactBackgroundWorker();
                _priceListLoader.DoWork += DoLoadPriceList;

                // Reset before starting so a stale success from an earlier load is not read while
                // this one runs.
                LastPriceListLoadingResult = false;                
                _priceListLoader.RunWorkerAsync(plKeyObj);

                return true;
            }
        }

        /// <summary>
        /// With onlyIfRunning, the handler is added only while a load is in progress, and false is
        /// returned otherwise.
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
            }

            return false;
        }

        public static void UnregisterPriceListLoaderHandler(Action<PriceListKeyObject, bool> completedHandler)
        {
            lock (_priceListLoadingLock)
            {
                _onPriceListLoaded -= completedHandler;
            }
        }

        public static bool LastPriceListLoadingResult
        {
            get
            {
                lock (_priceListLoadingLock)
                {
                    return _lastPriceListLoadingResult;
                }
            }

            private set
            {
                lock (_priceListLoadingLock)
                {
                    _lastPriceListLoadingResult = value;
                }
            }
        }

        /// <summary>
        /// Currency id 0 yields an empty symbol, as does an id with no entry in the currency table.
        /// </summary>
        public string GetCurrentCurrencySymbol()
        {
            var currencySymbol = string.Empty;
            var currencyId = ((ProjectDoc)_estimateData.EstimateDoc).Info.Currency;
            if (currencyId == 0)
            {
                return currencySymbol;
            }

            if (_estimateData.Xm8State.CurrencyInfo.Currencies.Get(currencyId, out CurrencyDoc currencyDoc))
            {
                currencySymbol = currencyDoc.Symbol;
            }

            return currencySymbol;
        }

        /// <summary>
        /// Falls back to currency 0 when the id is unknown; the result can still be null if 0 is
        /// missing too.
        /// </summary>
        public static CurrencyDoc GetCurrencyDoc(int currency, CurrencyInfoDoc currencyInfo)
        {
            if (!currencyInfo.Currencies.Get(currency, out CurrencyDoc currencyDoc))
            {
                // if we could not do currency lookup, use default
                currencyInfo.Currencies.Get(0, out currencyDoc);
            }

            return currencyDoc;
        }

        /// <summary>
        /// Loads the list on a separate PriceListModel on the worker thread; handlers are invoked
        /// inside the lock, so a handler that starts another load would run on the same thread and,
        /// since the lock is re-entrant, still see the current worker.
        /// </summary>
        private void DoLoadPriceList(object sender, DoWorkEventArgs e)
        {
            var plKeyObj = e.Argument as PriceListKeyObject;
            var result = false;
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
                        {
                            _onPriceListLoaded.Invoke(plKeyObj, result);
                        }
                    }
                    finally
                    {
                        // Clearing the worker last is what lets LoadPriceListAsync accept the next
                        // request.
                        _priceListLoader.DoWork -= DoLoadPriceList;
                        _priceListLoader = null;
                    }
                }
            }
        }

        /// <summary>
        /// An empty key is accepted, so a price list can be cleared. For a checkpoint list the item
        /// needs FendanexPricing, except when it is the list already loaded with that flag or a
        /// ProtectModify list on an unassigned estimate.
        /// </summary>
        private bool ValidatePL(PriceListKeyObject plKeyObj, bool checkpoint = false)
        {
            if (plKeyObj.IsNullOrEmpty())
            {
                return true;
            }

            var itemForKey = plKeyObj.GetItem();
            if (itemForKey == null)
            {
                return false;
            }

            var edpl = _edpl;
            if (edpl?.PL?.PLDoc != null)
            {
                var plInfo = edpl.PL.PLDoc.PLInfo;
                if (new PriceListKey(_estimateData.Xm8State.Instance, plInfo.Name, plInfo.Culture).CompareKeys(itemForKey) == 0)
                {
                    if (!checkpoint || plInfo.FendanexPricing)
                    {
                        return true;
                    }
                }
            }

            var isValid = !checkpoint || itemForKey.FendanexPricing;

            if (itemForKey.ProtectModify && !((ProjectDoc)_estimateData.EstimateDoc).Info.IsAsgn)
            {
                isValid = true;
            }

            return isValid;
        }

        public string FormatRepriceResults(string currencySymbol, double oldTotal, double newTotal)
        {
            var cultureInfo = new CultureInfo(Cultures.Current);
            cultureInfo.NumberFormat.CurrencySymbol = currencySymbol;

            return FormatRepriceResults(cultureInfo, cultureInfo, oldTotal, newTotal);
        }

        public string FormatRepriceResults(string oldCurrencySymbol, string newCurrencySymbol, double oldTotal, double newTotal)
        {
            var oldCultureInfo = new CultureInfo(Cultures.Current);
            oldCultureInfo.NumberFormat.CurrencySymbol = oldCurrencySymbol;

            var newCultureInfo = new CultureInfo(Cultures.Current);
            newCultureInfo.NumberFormat.CurrencySymbol = newCurrencySymbol;

            return FormatRepriceResults(oldCultureInfo, newCultureInfo, oldTotal, newTotal);
        }
        
        /// <summary>
        /// Uses currency format C2 with each side's symbol, e.g. 1234.5 with "$" gives "$1,234.50"
        /// in an en-US culture.
        /// </summary>
        private static string FormatRepriceResults(IFormatProvider oldCultureInfo, IFormatProvider newCultureInfo, double oldTotal, double newTotal)
        {
            var beforeText = RS.BEFORE_TOTAL(string.Format(oldCultureInfo, "{0:C2}", oldTotal));
            var afterText = RS.AFTER_TOTAL(string.Format(newCultureInfo, "{0:C2}", newTotal));

            return $"{beforeText} \r {afterText}";
        }
    }
}
