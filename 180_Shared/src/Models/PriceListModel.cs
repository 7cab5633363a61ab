/*
 * Manages the price list behind one estimate and the price-list table around it. Static helpers
 * work on the table of a given state, or on the global one: they list, add, delete and find lists,
 * map countries to codes and check search indexes. Instance methods share three references taken
 * from the EDPL (the estimate data, the loaded list and the selection items) and write the loaded
 * list back to the EDPL after a change. A list change runs in order: validate, check currency,
 * open and filter the new list, stamp, then audit, checkpoint, currency and sketch updates.
 * Repricing builds RepriceParams and waits for an asynchronous process to finish.
 */
using Shared.Data;
using Shared.Extensions;
using Shared.IoC;
using Shared.Logging;
using Shared.Networking.Api;
using Shared.PriceListDownload;
using Shared.Xm8Operations;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.ProjReprice;
using Ixrerio.Busi.Search.PL;
using Ixrerio.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Shared.Models
{
    /// <summary>
    /// Estimate data and the loaded list are read from the EDPL only in the constructor and in
    /// ReloadModel, so changes made to the EDPL elsewhere are seen only after ReloadModel.
    /// </summary>
    public sealed class PriceListModel
    {
        #region Fields

        /// <summary>
        /// Key under which GetCountryNamesAndCodes stores the code array, and which
        /// FindCountryNameOrCode reads back.
        /// </summary>
        public const string CountryCodeKey = "CountryCodeKey";
        /// <summary>
        /// Key for the display-name array, whose entries line up index by index with the code
        /// array.
        /// </summary>
        public const string CountryNameKey = "CountryNameKey";
        private EstData _estimateData;
        private EDPL _edpl;
        private PriceList _priceList;
        /// <summary>
        /// Set by Refresh from the global state's table. It is null only for the moment between the
        /// two assignments in Refresh.
        /// </summary>
        private List<PriceList2SelectionItem> _currentPriceLists;

        #endregion Fields

        #region Constructor

        public PriceListModel(EDPL edpl)
        {
            _edpl = edpl;
            _estimateData = edpl.ED;
            _priceList = edpl.PL;

            // The selection list comes from the global state, not from the state held by the
            // estimate data passed in.
            Refresh();
        }

        #endregion Constructor

        #region Properties

        public List<PriceList2SelectionItem> CurrentPriceLists
        {
            get { return _currentPriceLists; }
        }

        public JurisdictionsDoc TaxJurisdictions
        {
            // Yields null when no list is loaded. A loaded list is expected to have a PLDoc.
            get { return _priceList != null ? _priceList.PLDoc.Jurisdictions : null; }
        }

        public string TaxJurisdiction
        {
            get { return _estimateData.EstimateDoc.Prm.Jurisdiction; }

            // Writes the value to three places: the state's project defaults, the estimate's
            // jurisdiction and its NoJurisdiction flag. The defaults object is assigned back after
            // the edit, so the state's setter runs.
            set
            {
                var defaults = _estimateData.Xm8State.ProjDefaults;
                defaults.PriceListJurisdiction = value;
                _estimateData.Xm8State.ProjDefaults = defaults;

                _estimateData.EstimateDoc.Prm.Jurisdiction = value;
                // The flag is true only when the value equals the shared "none" string. An empty
                // string leaves it false.
                _estimateData.EstimateDoc.Prm.NoJurisdiction = value == Core.Data.Strings.NoneString;

                if (_priceList != null)
                {
                    // Taxes are rebuilt from the loaded list only when a list is loaded. With no
                    // list, only the stored strings change.
                    _edpl.SetTaxesFromPL(_priceList, true);
                }
            }
        }

        #endregion Properties

        #region Methods

        #region Public/Statics or non-state dependent

        [Obsolete("Use IPriceListOperations instead")]
        public static bool ExistsInDatabase(IXm8State xm8State, PriceListKey plKey)
        {
            // Forwards to a new PriceListOperations instance.
            var pl = new PriceListOperations();
            return pl.ExistsInDatabase(xm8State, plKey);
        }
        
        /// <summary>
        /// A null state gives an empty list rather than an exception. The filter limits items to
        /// the state's instance and its price-list profiles.
        /// </summary>
        public static List<PriceList2SelectionItem> GetPriceLists(IXm8State xm8State)
        {
            if (xm8State != null)
            {
                var plTbl = xm8State.Xm8Tables.PriceList;
                var profiles = xm8State.GetPriceListProfiles();
                var filter = new PriceListFilter(xm8State.Instance, profileList: profiles);
                return plTbl.GetSelectionItems(filter);
            }
            return new List<PriceList2SelectionItem>();
        }

        [Obsolete("Use IPriceListOperations instead")]
        public static void AddToDatabase(IXm8State xm8State, PriceListData data, Action<DBOperationStatus> completedDelegate = null)
        {
            var plTbl = xm8State.Xm8Tables.PriceList;
            // The callback gets SUCCESS when the insert works. On failure it gets ALREADY_EXIST if
            // a matching record is found, else ERROR. Without a callback the result is dropped.
            plTbl.AddAsync(data, delegate (bool result)
            {
                if (completedDelegate != null)
                {
                    if (result) 
                    {
                        completedDelegate(DBOperationStatus.SUCCESS);
                    }
                    else
                    {
                        // A limit of 1 is enough, because only whether any match exists matters.
                        // This count runs synchronously inside the add callback.
                        var exist = plTbl.Count((data.ToFilter() as PriceListFilter), limit: 1) > 0;
                        completedDelegate(exist ? DBOperationStatus.ALREADY_EXIST : DBOperationStatus.ERROR);
                    }
                }
            });
        }

        /// <summary>
        /// Same flow as the data overload of AddToDatabase, but the failure lookup uses CountAsync.
        /// The status is then reported from the count callback rather than from the add callback.
        /// </summary>
        private static void AddDataToDatabaseAsync(IXm8State xm8State, PriceListData data, Action<DBOperationStatus> completedDelegate = null)
        {
            var plTbl = xm8State.Xm8Tables.PriceList;
            plTbl.AddAsync(data, delegate (bool result)
            {
                if (completedDelegate != null)
                {
                    if (result)
                    {
                        completedDelegate(DBOperationStatus.SUCCESS);
                    }
                    else
                    {
                        plTbl.CountAsync((data.ToFilter() as PriceListFilter), limit: 1, countCompleted: delegate (int count)
                        {
                            completedDelegate(count > 0 ? DBOperationStatus.ALREADY_EXIST : DBOperationStatus.ERROR);
                        });
                    }
                }
            });
        }

        [Obsolete("Use IPriceListOperations instead")]
        public static void AddToDatabase(IXm8State xm8State, PLDoc priceListDoc, Action<DBOperationStatus> completedDelegate = null)
        {
            // The document is turned into table data bound to the state's instance before the
            // asynchronous insert.
            var data = priceListDoc.ToData(xm8State.Instance);
            AddDataToDatabaseAsync(xm8State, data, completedDelegate);
        }

        [Obsolete("Use IPriceListOperations instead")]
        public static Task<DBOperationStatus> AddToDatabaseAsync(IXm8State xm8State, PriceListData data)
        {
            // The task finishes only when AddDataToDatabaseAsync calls back, so it stays pending
            // until the insert, and any count after a failure, completes.
            var tcs = new TaskCompletionSource<DBOperationStatus>();
            AddDataToDatabaseAsync(xm8State, data, status =>
            {
                tcs.SetResult(status);
            });

            return tcs.Task;
        }

        public static String GetSearchIndexCode(IXm8State xm8State, PLDoc priceListDoc)
        {
            return PlSearchUtils.GetSharedNum(new PriceList(priceListDoc), xm8State.Translator);
        }

        /// <summary>
        /// The index code is a folder name under PLSearchIndex in the data path. For example, code
        /// "A1" is checked as DataXM8DataPath/PLSearchIndex/A1.
        /// </summary>
        public static Boolean SearchIndexPathExists(String indexCode)
        {
            return Directory.Exists(Path.Combine(Core.Data.Paths.DataXM8DataPath, Path.Combine("PLSearchIndex", indexCode)));
        }

        public static PLDoc GetPriceListDoc(IXm8State xm8State, PriceListKey plKey)
        {
            // Returns null when no record matches the key.
            return xm8State.Xm8Tables.PriceList.Get(plKey, out var rec) ? rec.ToDoc() : null;
        }

        public static Boolean SetSearchIndex(IXm8State xm8State, String indexCode, Byte[] bytes)
        {
            // The out value is discarded; only the success flag is returned.
            return PlSearchProvider.SetMobilePLIndex(bytes, indexCode, xm8State, out var _);
        }

        /// <summary>
        /// Returns an empty dictionary when the global country catalog is missing. Otherwise it
        /// returns two arrays in catalog order, where name i belongs to code i.
        /// </summary>
        public static Dictionary<String, String[]> GetCountryNamesAndCodes(IXm8State xm8State)
        {
            var result = new Dictionary<String, String[]>();

            if (!xm8State.CoreTables.GlobalData.Get(global::Core.Interface.ITables.GlobalDataType.PlCountryCatalog, out var doc))
            {
                return result;
            }

            var plCountryDoc = new global::Core.Data.PLCatalogDoc();
            plCountryDoc.CloneReferenceFrom(doc);

            var names = new List<String>();
            var codes = new List<String>();
            foreach (var countryDoc in plCountryDoc.Countries)
            {
                // Display names are derived from each entry's code, so both arrays always have the
                // same length.
                names.Add(CountryCode.GetFromCode(countryDoc.Code).GetDisplayName());
                codes.Add(countryDoc.Code);
            }

            result.Add(CountryNameKey, names.ToArray());
            result.Add(CountryCodeKey, codes.ToArray());

            return result;
        }

        /// <summary>
        /// Searches the parallel arrays: with isCountryName set it matches names and returns the
        /// code at that index; otherwise it matches codes and returns the name. The first exact,
        /// case-sensitive match wins. The result is null when nothing matches or the catalog is
        /// missing. The catalog is rebuilt on every call.
        /// </summary>
        public static String FindCountryNameOrCode(String lookup, Boolean isCountryName)
        {
            var dictionary = GetCountryNamesAndCodes(GlobalXm8StateWrapper.Xm8State);

            string[] names = null;
            string[] codes = null;

            if (dictionary.TryGetValue(CountryNameKey, out names) && dictionary.TryGetValue(CountryCodeKey, out codes))
            {
                for (int i = 0; i < names.Length; i++)
                {
                    if (lookup == (isCountryName ? names[i] : codes[i]))
                    {
                        return isCountryName ? codes[i] : names[i];
                    }
                }
            }

            return null;
        }

        public static async Task<Boolean> DeletePriceList(IXm8State xm8State, PriceListKey plKey)
        {
            // A null key returns false without touching the table. The search indexes are deleted
            // only after the record delete reports success.
            if (plKey != null && xm8State.Xm8Tables.PriceList.Delete(plKey.ToFilter() as PriceListFilter))
            {
                await IoCContainer.Instance.Resolve<IPriceListDownloadManager>().DeletePriceListIndexesAsync(plKey);

                return true;
            }

            return false;
        }

        /// <summary>
        /// An empty key counts as done. Otherwise both the table record and the search-index folder
        /// must exist.
        /// </summary>
        public static Boolean PriceListDownloadedAndProcessed(PriceListKey plKey)
        {
            if (plKey.IsNullOrEmpty())
            {
                return true;
            }

            var xm8State = GlobalXm8StateWrapper.Xm8State;
            var plOps = new PriceListOperations();
            if (!plOps.ExistsInDatabase(xm8State, plKey))
            {
                return false;
            }

            // The index code is derived from the stored document, so a renamed list would map to a
            // different folder.
            if (!SearchIndexPathExists(GetSearchIndexCode(xm8State, GetPriceListDoc(xm8State, plKey))))
            {
                return false;
            }

            return true;
        }

        #endregion Public/Statics or non-state dependent

        #region Public/Instance or state dependent

        public void Refresh()
        {
            // Cleared first, then replaced with a fresh query of the global state.
            _currentPriceLists = null;

            _currentPriceLists = GetPriceListsList(GlobalXm8StateWrapper.Xm8State);
        }

        /// <summary>
        /// Re-reads the estimate and list references from the EDPL. The selection list is left as
        /// it is; Refresh updates that.
        /// </summary>
        public void ReloadModel()
        {
            _estimateData = _edpl.ED;
            _priceList = _edpl.PL;
        }

        /// <summary>
        /// Validation runs first, and invalid keys return false with nothing changed. An exception
        /// from ChangePriceList is logged as severe and reported as false.
        /// </summary>
        public Boolean LoadPriceList(PriceListKeyObject plKeyObj)
        {
            if (!ValidatePL(plKeyObj, false))
            {
                return false;
            }

            var success = false;
            try
            {
                success = ChangePriceList(plKeyObj);
            }
            catch (Exception ex)
            {
                IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Severe, MessageSensitivity.NotSensitive,
                    $"Error changing Price List: {ex.Message}");
            }

            return success;
        }

        /// <summary>
        /// With an equal key, the list is reloaded; the method returns early only when the new key
        /// is empty or a jurisdiction is already set, and otherwise falls through to the
        /// post-change steps. With a different key, the currency is checked, the key is switched,
        /// the jurisdiction cleared and the new list opened. If it can't be opened, the estimate
        /// drops to no price list and the method returns false.
        /// </summary>
        public Boolean ChangePriceList(PriceListKeyObject newPLKeyObj)
        {
            var currentPLKeyObj = _estimateData.PLKeyObj;
            var prmDoc = _estimateData.EstimateDoc.Prm;

            if (newPLKeyObj.CompareKeys(currentPLKeyObj) == 0)
            {
                // When this returns false (non-empty key, no jurisdiction), PostPriceListChange
                // still runs so the estimate is refreshed against the reloaded list.
                if (ReloadPriceListIfNeeded(prmDoc, currentPLKeyObj, newPLKeyObj))
                {
                    return true;
                }
            }
            else
            {
                if (!UnlockPreviousAndLockNewPriceListIfNeeded(prmDoc, currentPLKeyObj, newPLKeyObj))
                {
                    return false;
                }

                _estimateData.PLKeyObj = newPLKeyObj;
                // Jurisdictions come from the loaded list's document, so the previous list's
                // selection is cleared.
                prmDoc.Jurisdiction = String.Empty;
                prmDoc.NoJurisdiction = false;

                // RestrictToPriceList assigns _priceList for the new key. It returns false when
                // the estimate has a code but no list could be opened.
                if (!RestrictToPriceList() || _priceList == null)
                {
                    SetEstimateToNoPriceList(currentPLKeyObj);
                    return false;
                }

                // The stamp is trimmed before it is stored in the estimate parameters.
                prmDoc.PLStamp = _priceList.PLDoc.PLInfo.AssignmentStamp.Trim();
                UpdatePLModified();
            }

            PostPriceListChange(currentPLKeyObj, newPLKeyObj);

            return true;
        }

        public Boolean ValidatePL(PriceListKeyObject plKeyObj, bool checkpoint)
        {
            // First compares against the list already loaded; only then falls back to the table
            // item for the key.
            if (PricelistCodeAndStatusAreValid(plKeyObj, checkpoint))
            {
                return true;
            }

            return PriceListExistsAndStatusAreValid(plKeyObj, checkpoint);
        }

        /// <summary>
        /// Returns how many items were repriced. When NoRepriceItemNeeded holds, it returns 0 with
        /// both totals at 0.
        /// </summary>
        public Int32 RepriceItems(Boolean fromMIL, out Double beforeTotal, out Double afterTotal)
        {
            beforeTotal = 0.0;
            afterTotal = 0.0;

            if (NoRepriceItemNeeded(fromMIL, ref beforeTotal, ref afterTotal))
            {
                return 0;
            }

            var currentPLKeyObj = _estimateData.PLKeyObj;
            var rprParams = new RepriceParams(_edpl)
            {
                OrigPLKeyObj = currentPLKeyObj
            };

            SetupRepriceParams(rprParams, fromMIL, currentPLKeyObj);

            // Only the first element of each available-category entry goes into the category list.
            var availableCats = _edpl.GetAvailableCatsWithDesc();
            var categories = new List<String>();
            for (int i = 0; i < availableCats.Count; i++)
            {
                categories.Add(availableCats[i][0]);
            }
            rprParams.Categories = categories;

            return DoReprice(rprParams, out beforeTotal, out afterTotal);
        }

        /// <summary>
        /// Refreshes the sketch take-off and grouping before repricing. A null old key falls back
        /// to the estimate's current key. Only price-list items are repriced, into the new currency
        /// symbol, and the returned count is dropped.
        /// </summary>
        public void RepriceItemsWithCurrencyChange(PriceListKeyObject oldPLKeyObj, String newCurSym, out Double beforeTotal, out Double afterTotal)
        {
            var doc = _estimateData.SketchDocument;
            doc.UpdateTakeOff();
            doc.UpdateGroupingBecauseHasConverted();

            var rprParams = new RepriceParams(_edpl)
            {
                OrigPLKeyObj = oldPLKeyObj ?? _estimateData.PLKeyObj,
                RepricePL = true,
                RepricePriceDiffers = true,
                RepriceDescDiffers = true,
                SkipNotExist = true,
                NewCurSym = newCurSym
            };

            DoReprice(rprParams, out beforeTotal, out afterTotal);
        }

        public static async Task<String> PostalCodeToPriceListCodeAsync(String postalCode, String countryCode, String profileCode)
        {
            try
            {
                // Any exception, including a null response when Code is read, is logged as a
                // warning and gives an empty string.
                var res = await NetworkApi.Resolve<IPriceListApi>().Execute(api =>
                {
                    return api.GetPriceListInfoByZip(postalCode, countryCode, profileCode);
                });

                return res.Code;
            }
            catch (Exception ex)
            {
                Core.Data.Log.WriteLog(Core.Data.LogLevel.Warning, $"PostalCodeToPriceListCodeAsync: {ex.Message}");
            }

            return String.Empty;
        }

        #endregion Public/Instance or state dependent

        #region Private/Instance

        /// <summary>
        /// Same query as GetPriceLists: a null state gives an empty list, otherwise items filtered
        /// by instance and profiles.
        /// </summary>
        private static List<PriceList2SelectionItem> GetPriceListsList(IXm8State xm8State)
        {
            if (xm8State != null)
            {
                var filter = new PriceListFilter(xm8State.Instance, profileList: xm8State.GetPriceListProfiles());
                return xm8State.Xm8Tables.PriceList.GetSelectionItems(filter);
            }

            return new List<PriceList2SelectionItem>();
        }
                       
        /// <summary>
        /// True when the embedded list has no summary items. A MIL reprice always proceeds.
        /// Otherwise it is true when no price list exists for the profiles, read with the cache
        /// bypassed. The ref totals are not changed here.
        /// </summary>
        private Boolean NoRepriceItemNeeded(Boolean fromMIL, ref Double beforeTotal, ref Double afterTotal)
        {
            if (_estimateData.EstimateDoc.EmbeddedPL.SumItems.Items.Count == 0)
            {
                return true;
            }

            if (fromMIL)
            {
                return false;
            }

            var xm8State = _estimateData.Xm8State;
            var filter = new PriceListFilter(xm8State.Instance, profileList: xm8State.GetPriceListProfiles(ignoreCache: true));
            return (xm8State.Xm8Tables.PriceList.Count(filter, limit: 1) == 0);
        }

        /// <summary>
        /// An empty key is always valid. Otherwise the key must match the loaded list's name and
        /// culture. When checkpoint is set, the list must also use Fendanex pricing.
        /// </summary>
        private Boolean PricelistCodeAndStatusAreValid(PriceListKeyObject plKeyObj, bool checkpoint)
        {
            if (plKeyObj.IsNullOrEmpty())
            {
                return true;
            }

            // A non-empty key object can still give a null key, which falls through to false.
            var key = plKeyObj.GetKey();
            if (key != null)
            {
                if (_priceList != null && _priceList.PLDoc != null)
                {
                    var plInfo = _priceList.PLDoc.PLInfo;
                    // Keys are compared on instance, list name and culture, all taken from the
                    // loaded document.
                    var loadedKey = new PriceListKey(_estimateData.Xm8State.Instance, plInfo.Name, plInfo.Culture);
                    if (loadedKey.CompareKeys(key) == 0)
                    {
                        if (!checkpoint || plInfo.FendanexPricing)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// An empty new key returns true at once. Otherwise the list is opened again (the loaded
        /// one is reused when its key matches) and pushed to the EDPL. The result is true only when
        /// a jurisdiction is already set.
        /// </summary>
        private Boolean ReloadPriceListIfNeeded(PrmDoc prmDoc, PriceListKeyObject oldPLKeyObj, PriceListKeyObject newPLKeyObj)
        {
            if (newPLKeyObj.IsNullOrEmpty())
            {
                return true;
            }

            _priceList = OpenPriceList(oldPLKeyObj, forceFullLoad: false, filters: prmDoc.PLFilterSelection);
            _edpl.PL = _priceList;
            return (prmDoc.Jurisdiction.Length > 0);
        }

        private void SetupRepriceParams(RepriceParams rprParams, Boolean fromMIL, PriceListKeyObject oldPLKeyObj)
        {
            var plKeyObj = _estimateData.PLKeyObj;

            // A new key is passed only when the estimate holds a key that differs from the
            // original, so the process can switch lists.
            if (!plKeyObj.IsNullOrEmpty() && oldPLKeyObj.CompareKeys(plKeyObj) != 0)
            {
                rprParams.PLKeyObj = plKeyObj;
            }

            // MIL, GQ and price-list items are all repriced. Price and description differences are
            // applied without pausing, and missing items are skipped without pausing.
            rprParams.FromMIL = fromMIL;
            rprParams.RepriceMIL = true;
            rprParams.RepriceGQ = true;
            rprParams.RepricePL = true;
            rprParams.RepricePriceDiffers = true;
            rprParams.PausePriceDiffers = false;
            rprParams.RepriceDescDiffers = true;
            rprParams.PauseDescDiffers = false;
            rprParams.SkipDescDiffers = false;
            rprParams.SkipNotExist = true;
            rprParams.PauseNotExist = false;
        }

        /// <summary>
        /// Returns true when there was an old key and the currency check passes. With no old key,
        /// the estimate is reset to no price list and the method still returns true. With a failed
        /// currency check it is reset and returns false.
        /// </summary>
        private Boolean UnlockPreviousAndLockNewPriceListIfNeeded(PrmDoc prmDoc, PriceListKeyObject oldPLKeyObj, PriceListKeyObject newPLKeyObj)
        {
            global::Core.Data.CurrencyDoc plCurDoc;
            if (oldPLKeyObj.IsNullOrEmpty() || !CurrencyIsValidForNewPL(newPLKeyObj, out plCurDoc))
            {
                SetEstimateToNoPriceList(oldPLKeyObj);
                prmDoc.UsingTaxableDefaultsPricelist = true;
                return oldPLKeyObj.IsNullOrEmpty();
            }

            return true;
        }

        private void PostPriceListChange(PriceListKeyObject currentPLKeyObj, PriceListKeyObject newPLKeyObj)
        {
            // Null key objects are recorded in the audit trail as null names.
            _estimateData.ProjectAuditTrailFromTo(AuditType.CHANGE_PRICELIST, currentPLKeyObj?.Name, newPLKeyObj?.Name, String.Empty, String.Empty, String.Empty);

            // When the checkpoint list is set from the loaded list, the stored modification stamp
            // is refreshed as well.
            if (_priceList != null && EDPL.SetCheckpointPLtoPL(_estimateData.Xm8State, _estimateData.EstimateDoc, _priceList.PLDoc.PLInfo.FendanexPricing))
            {
                UpdatePLModified();
            }

            _estimateData.UserConfirmedEmptyPL = true;
            _edpl.ResetValidCategoriesCache();

            if (_estimateData.UIExchange != null)
            {
                _estimateData.UIExchange.EDCommNewPricelistSelected(newPLKeyObj);
            }

            // Runs after _priceList is final, because the currency is taken from the loaded list
            // first.
            SetCurrencyID();

            var doc = _estimateData.SketchDocument;
            doc.UpdateTakeOff();
            doc.UpdateGroupingBecauseHasConverted();

            // The loaded list is written back to the EDPL last, after all estimate updates.
            _edpl.PL = _priceList;
        }

        /// <summary>
        /// A null table item gives false. Otherwise either condition is enough: the item passes the
        /// checkpoint rule, or it is protected from modification and the estimate is not assigned.
        /// </summary>
        private Boolean PriceListExistsAndStatusAreValid(PriceListKeyObject plKeyObj, Boolean checkpoint)
        {
            Boolean result = false;
            var item = plKeyObj.GetItem();

            if (item != null)
            {
                result |= !checkpoint || item.FendanexPricing;
                result |= item.ProtectModify && !_estimateData.EstimateDoc.Info.IsAsgn();
            }

            return result;
        }

        /// <summary>
        /// Opens the list for the estimate's current key and clears the category cache. Taxes are
        /// loaded from the list only when the accumulated burden is unset or no sales taxes exist,
        /// so taxes already present are kept. It returns false only when a code is set but no list
        /// opened; with no code it returns true.
        /// </summary>
        private Boolean RestrictToPriceList()
        {
            var prm = _estimateData.EstimateDoc.Prm;
            var plKeyObj = _estimateData.PLKeyObj;
            
            _priceList = OpenPriceList(plKeyObj, forceFullLoad: false, filters: prm.PLFilterSelection);
            _edpl.ResetValidCategoriesCache();
                        
            if (_priceList != null)
            {
                if (!prm.BurdenTaxesAccum.HasValue || prm.SalesTaxes.Count == 0)
                {
                    _edpl.SetTaxesFromPL(_priceList, true);
                }
            }
            else if (!String.IsNullOrEmpty(_estimateData.PLCode))
            {
                return false;
            }

            return true;
        }

        private void SetEstimateToNoPriceList(PriceListKeyObject oldPLKeyObj)
        {
            // Clears the list name, jurisdiction and stamp, so the estimate no longer names a
            // list.
            var prm = _estimateData.EstimateDoc.Prm;
            prm.PriceList = String.Empty;
            prm.Jurisdiction = String.Empty;
            prm.PLStamp = String.Empty;

            if (_priceList != null)
            {
                // Sales taxes are taken from whatever list is still loaded before it is reopened.
                _edpl.SetSalesTaxesFromPL(_priceList, true);
            }

            // Reopens against the estimate's current key and resets the category cache. The result
            // is not checked here.
            RestrictToPriceList();

            _estimateData.ProjectAuditTrailFromTo(AuditType.CHANGE_PRICELIST, oldPLKeyObj?.Name, String.Empty, String.Empty, String.Empty, String.Empty);
        }
             
        /// <summary>
        /// Reuses the loaded list when its key matches and no full load is forced. Otherwise it
        /// builds a list from the table record and filters it by the estimate's active categories
        /// and the filter string. Returns null when there is no record.
        /// </summary>
        private PriceList OpenPriceList(PriceListKeyObject plKeyObj, Boolean forceFullLoad, String filters)
        {
            var key = plKeyObj.GetKey();
            if (key != null && !forceFullLoad && _priceList != null)
            {
                var plInfo = _priceList.PLDoc.PLInfo;
                if (new PriceListKey(_estimateData.Xm8State.Instance, plInfo.Name, plInfo.Culture).CompareKeys(key) == 0)
                {
                    return _priceList;
                }
            }

            var priceListDoc = plKeyObj.GetRec()?.Doc;
            if (priceListDoc != null)
            {
                var priceListToOpen = new PriceList(priceListDoc);
                PLFilterData.FilterPricelist(_estimateData.Xm8State, _estimateData.EstimateDoc.EstFilter.GetCategoriesIfActive(), priceListToOpen, filters);

                return priceListToOpen;
            }

            return null;
        }
       
        /// <summary>
        /// Returns false only when the two currencies are not valid for paste and the checkpoint
        /// currency is known. Every later path returns true; the later steps only decide what
        /// plCurDoc is left holding.
        /// </summary>
        private Boolean CurrencyIsValidForNewPL(PriceListKeyObject plKeyObj, out global::Core.Data.CurrencyDoc plCurDoc)
        {
            plCurDoc = null;
            var estimateCurrency = _estimateData.EstimateDoc.Info.Currency;
            var plTbl = _estimateData.Xm8Tables.PriceList;
            var curInfos = _estimateData.Xm8State.CurrencyInfo.Currencies;
            var plCurrency = plKeyObj.GetItem()?.CurrencyID ?? -1;
            // Without a checkpoint code, the checkpoint currency equals the list's. For example,
            // list currency 3 gives 3, which makes the paste check compare 3 with 3. A missing
            // item gives -1.
            var chkPntCur = String.IsNullOrEmpty(_estimateData.ChkPntPLCode) ? plCurrency : _estimateData.ChkPntPLKeyObj.GetItem()?.CurrencyID ?? -1;

            if (!global::Core.Data.CurrencyDoc.IsValidForPaste(plCurrency, chkPntCur) && chkPntCur >= 0)
            {
                return false;
            }

            if (plCurrency != estimateCurrency)
            {
                // An unknown currency falls back to entry 0. If that is also missing, the check
                // passes with no currency document.
                if (!curInfos.Get(plCurrency, out plCurDoc))
                {
                    curInfos.Get(0, out plCurDoc);
                    if (plCurDoc == null)
                    {
                        return true;
                    }
                }

                // When either side is currency 0, the list's symbol is compared with the current
                // culture's symbol.
                if ((plCurrency == 0) || (estimateCurrency == 0))
                {
                    var usSymbol = System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol;
                    string plSymbol = null;
                    try
                    {
                        plSymbol = plCurDoc.Symbol;
                    }
                    catch (NullReferenceException)
                    {
                        // A missing currency document makes the symbols equal, so the check passes
                        // with plCurDoc cleared.
                        plSymbol = usSymbol;
                    }

                    if (usSymbol.Equals(plSymbol))
                    {
                        plCurDoc = null; // no conversion needed, consider as valid
                        return true;
                    }
                }
                else
                {
                    if (_estimateData.EstimateDoc.EmbeddedPL.SumItems.Items.Count > 0)
                    {
                        if (!curInfos.Get(estimateCurrency, out global::Core.Data.CurrencyDoc estCurDoc))
                        {
                            curInfos.Get(0, out estCurDoc);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The currency comes from the loaded list first, then from the checkpoint list, else 0.
        /// </summary>
        private void SetCurrencyID()
        {
            ProjInfoDoc infoDoc = _estimateData.EstimateDoc.Info;
            if (_priceList != null)
            {
                infoDoc.Currency = _priceList.PLDoc.PLInfo.Currency;
            }
            else if (_edpl.CheckPointPL != null)
            {
                infoDoc.Currency = _edpl.CheckPointPL.PLDoc.PLInfo.Currency;
            }
            else
            {
                infoDoc.Currency = 0;
            }
        }

        private void UpdatePLModified()
        {
            // The modification stamp is copied from the table item for the current key. If no item
            // exists, the old value stays.
            var newObj = _estimateData.PLKeyObj.GetItem();
            if (newObj != null)
            {
                _estimateData.EstimateDoc.Prm.PriceListModified = newObj.Modified;
            }
        }

        #region Count/Repricing

        /// <summary>
        /// Reads the estimate's filtered total before and after repricing. The method waits for
        /// the completion callback and uses the success flag it reports. On failure, afterTotal
        /// equals beforeTotal and 0 items are reported.
        /// </summary>
        private Int32 DoReprice(RepriceParams repriceParams, out Double beforeTotal, out Double afterTotal)
        {
            beforeTotal = _estimateData.FilteredEstimateTotal;

            var repriceProc = new RepriceProcess(repriceParams);

            var completion = new TaskCompletionSource<bool>();

            repriceProc.GoAsync((scs, reason) =>
            {
                completion.TrySetResult(scs);
            });

            // Blocks the calling thread until the process calls back. TrySetResult keeps only the
            // first report.
            var success = completion.Task.GetAwaiter().GetResult();

            if (success)
            {
                // On success the reprice prompt is turned off, the new total is read and the
                // estimate is marked changed.
                _estimateData.EstimateDoc.Prm.AskReprice = false;
                afterTotal = _estimateData.FilteredEstimateTotal;

                _estimateData.Changed = true;
            }
            else
            {
                afterTotal = beforeTotal;
            }

            // The count is the number of items in the process's repriced project document.
            return success ? repriceProc.RepriceProjDoc.Items.Count : 0;
        }

        #endregion Count/Repricing

        #endregion Private/Instance

        #endregion Methods
    }
}
