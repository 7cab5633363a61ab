namespace Shared.Models
{
    using Shared.Logging;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.Sys.XactDocs;
    using Shared.Data;
    using Shared.Extensions;
    using Shared.IoC;
    using Shared.Networking.Api;
    using Shared.PriceListDownload;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Jalterel.Core.Project;
    using Jalterel.Core.Project.Busi;
    using Jalterel.Core.Project.Extensions.ProjDoc;
    using Jalterel.Core.Project.ProjDoc;
    using Ixrerio.Busi.EDPL;
    using Ixrerio.Busi.EDPL.EmbeddedPriceList;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.PL;
    using Ixrerio.Busi.ProjReprice;
    using Ixrerio.Busi.Search.PL;
    using Ixrerio.Data;
    using Ixrerio.Data.PLDoc;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.ProjPLShared;
    using Ixrerio.Interface.ITables;
    using AuditType = Ixrerio.Data.ProjDoc.AuditType;

    /// <summary>
    /// Contains several PriceList related methods extracted from the ViewController.
    /// </summary>
    public sealed class PriceListModel
    {
        private EstData _estimateData;
        private EDPL _edpl;
        private PriceList _priceList;

        private List<PriceListSelectionItem> _currentPriceLists;

        public const string CountryCodeKey = "CountryCodeKey";
        public const string CountryNameKey = "CountryNameKey";

        public PriceListModel(EDPL edpl)
        {
            _edpl = edpl;
            _estimateData = edpl.ED;
            _priceList = edpl.PL;
            this.Refresh();
        }

        public List<PriceListSelectionItem> CurrentPriceLists
        {
            get
            {
                return _currentPriceLists;
            }
        }

        public JurisdictionsDoc TaxJurisdictions
        {
            get
            {
                if (_priceList != null)
                {
                    return _priceList.PLDoc.Jurisdictions;
                }

                return null;
            }
        }

        public string TaxJurisdiction
        {
            get
            {
                return _estimateData.EstimateDoc.Prm.Jurisdiction;
            }
            set
            {
                // The defaults doc is read, changed and assigned back so the new jurisdiction
                // becomes the default for later estimates as well as this one.
                ProjDefaultsDoc pd = _estimateData.Xm8State.ProjDefaults;
                pd.PriceListJurisdiction = value;
                _estimateData.Xm8State.ProjDefaults = pd;
                _estimateData.EstimateDoc.Prm.Jurisdiction = value;
                // Any value other than the none marker clears the no-jurisdiction flag, so
                // assigning a real jurisdiction after choosing none reverses it.
                _estimateData.EstimateDoc.Prm.NoJurisdiction = (value == Strings.NoneString);
                // Taxes are rebuilt only when a price list is loaded; with no list the
                // jurisdiction is stored but sales taxes stay as they were.
                if (_priceList != null)
                {
                    _edpl.SetTaxesFromPL(_priceList, true);
                }
            }
        }

        public static List<PriceListSelectionItem> GetPriceLists(IXm8State xm8State)
        {
            List<PriceListSelectionItem> plCodes = Ixrerio.Busi.PL.PLCompatibility.GetBestMatchPLs(CultureInfo.CurrentUICulture.Name, xm8State);
            return plCodes;
        }

        /// <summary>
        /// Get the hashed code used to store the returned index in the database or as a folder for the Index files.
        /// </summary>
        /// <param name="xm8State">the current xm8State</param>
        /// <param name="priceListDoc">the price list to use as a reference</param>
        /// <returns></returns>
        public static string GetSearchIndexCode(IXm8State xm8State, PLDoc priceListDoc)
        {
            return PlSearchUtils.GetSharedNum(new PriceList(priceListDoc), xm8State.Translator);
        }

        /// <summary>
        /// Returns true if a PriceList Serach Index folder is found in the Data/XM8Data/PLSearchIndex/[INDEX_CODE]
        /// </summary>
        /// <param name="indexCode"></param>
        /// <returns></returns>
        public static bool SearchIndexPathExists(string indexCode)
        {
            var fullPath = Path.Combine(Paths.DataXM8DataPath, Path.Combine("PLSearchIndex", indexCode));
            return Directory.Exists(fullPath);
        }

        /// <summary>
        /// Return the PLDoc given the priceListKey.
        /// </summary>
        /// <param name="xm8State">the current xm8State</param>
        /// <param name="plKey">the key to use to find the doc</param>
        /// <returns></returns>
        public static PLDoc GetPriceListDoc(IXm8State xm8State, PriceListKey plKey)
        {
            if (xm8State.Xm8Tables.PriceList.Get(plKey, out var pl))
            {
                return pl.ToDoc();
            }

            return null;
        }

        /// <summary>
        /// Create a PriceListSearchIndexDoc and store it in the tables. WILL OVERWRITE data if found.
        /// </summary>
        /// <param name="xm8State">the current xm8State</param>
        /// <param name="indexCode">the code to use as a lookup. Deliminated by '|' characters</param>
        /// <param name="bytes">the bytes to store as a zip file</param>
        /// <returns>true if save completed</returns>
        public static bool SetSearchIndex(IXm8State xm8State, string indexCode, byte[] bytes)
        {
            string err;
            return PlSearchProvider.SetMobilePLIndex(bytes, indexCode, xm8State, out err);
        }

        /// <summary>
        /// Return a dictionary with the Country names and codes.
        /// </summary>
        /// <param name="xm8State">The current IXRERIO State.</param>
        /// <returns>Returns a dictionary containing the country names and codes.</returns>
        public static Dictionary<string, string[]> GetCountryNamesAndCodes(IXm8State xm8State)
        {
            var countryNamesAndCodes = new Dictionary<string, string[]>();

            if (!xm8State.CoreTables.GlobalData.Get(GlobalDataType.PriceListCatalog, out var catDoc))
            {
                return countryNamesAndCodes;
            }

            var doc = new PLCatalogDoc();
            doc.CloneReferenceFrom(catDoc);

            var countryNames = new List<string>();
            var countryCodes = new List<string>();

            foreach (PLCatalogCountryDoc country in doc.Countries)
            {
                countryNames.Add(CountryCode.GetFromCode(country.Code).GetDisplayName());
                countryCodes.Add(country.Code);
            }

            countryNamesAndCodes.Add(CountryNameKey, countryNames.ToArray());
            countryNamesAndCodes.Add(CountryCodeKey, countryCodes.ToArray());

            return countryNamesAndCodes;
        }

        /// <summary>
        /// Searches for a lookup country name or country code amongs the known country names or codes, then returns
        /// the other one. Therefore, if we search for a country code, it will return the corresponding country name
        /// and vice-versa.
        /// </summary>
        /// <param name="lookup">The value which is going to be searched for.</param>
        /// <param name="isCountryName">Set to true if we want to search for a country name or false if we want to search for a country code.</param>
        /// <returns>Return the found lookup value in the collection.</returns>
        public static string FindCountryNameOrCode(string lookup, bool isCountryName = false)
        {
            var namesAndCodes = GetCountryNamesAndCodes(GlobalXm8StateWrapper.Xm8State);

            if (namesAndCodes.TryGetValue(CountryNameKey, out var names) && namesAndCodes.TryGetValue(CountryCodeKey, out var codes))
            {
                for (var index = 0; index < names.Length; index++)
                {
                    if (lookup == (isCountryName ? names[index] : codes[index]))
                    {
                        return isCountryName ? codes[index] : names[index];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Delete a price list and its existing indexes.
        /// </summary>
        /// <param name="xm8State">The current IXRERIO State.</param>
        /// <param name="plKey">The key associated with the price list to be deleted.</param>
        /// <returns>True if the price list was found and deleted, false otherwise.</returns>
        public static async Task<bool> DeletePriceList(IXm8State xm8State, PriceListKey plKey)
        {
            if (plKey == null)
            {
                return false;
            }

            var filter = new PriceListFilter(plKey.Instance, plKey.Name);

            if (xm8State.Xm8Tables.PriceList.Delete(filter))
            {
                await IoCContainer.Instance.Resolve<IPriceListDownloadManager>().DeletePriceListIndexesAsync(plKey);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks if a price list was downloaded, if it is in the database along with all metadata and if it has met the criteria for an index to have been created
        /// </summary>
        /// <param name="plKey">the price list key to look for</param>
        /// <returns>true if the PL is ready for use</returns>
        public static bool PriceListDownloadedAndProcessed(PriceListKey plKey)
        {
            if (plKey.IsNullOrEmpty())
            {
                return true;  // no pricelist, so it's technically downloaded and ready for use
            }

            var xm8State = GlobalXm8StateWrapper.Xm8State;
            var priceListDrm = new Shared.Xm8Operations.PriceListOperations();

            // search for price list in the database, as well as its metadata
            if (!priceListDrm.ExistsInDatabase(xm8State, plKey))
            {
                return false;
            }

            // look for the Price list Search Index
            if (!PriceListModel.SearchIndexPathExists(GetSearchIndexCode(xm8State, GetPriceListDoc(xm8State, plKey))))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the estimate's PL has SalesTaxes & BurdenTaxesAccum info and recalculates the taxes if it is not in the project.
        /// </summary>
        public void SetMissingSalesTaxes()
        {
            var prmDoc = this._estimateData.EstimateDoc.Prm;

            // Taxes are recalculated when either the sales tax list is empty or the accumulated
            // burden taxes are missing.
            if (prmDoc.SalesTaxes.Count == 0 || prmDoc.BurdenTaxesAccum == null)
            {
                // Assigning the property to itself runs the setter, which reapplies the current
                // jurisdiction and rebuilds taxes from the loaded price list.
                this.TaxJurisdiction = this.TaxJurisdiction;
            }
        }

        /// <summary>
        /// Refreshes the pricelist selection.
        /// </summary>
        public void Refresh()
        {
            _currentPriceLists = null;
            _currentPriceLists = GetPriceLists(GlobalXm8StateWrapper.Xm8State);
        }

        /// <summary>
        /// Reloads the underlying EstData, EDPL, and PriceList objects.
        /// </summary>
        public void ReloadModel()
        {
            _estimateData = _edpl.ED;
            _priceList = _edpl.PL;
        }

        /// <summary>
        /// Checks if a new pricelist is compatible with the current pricelist.
        /// </summary>
        /// <param name="newPlKeyObj">The new pricelist key.</param>
        /// <returns>True if the pricelists are compatible.</returns>
        public bool IsNewPriceListCompatible(PriceListKeyObject newPlKeyObj)
        {
            var newPl = EDPL.OpenPL(newPlKeyObj.GetName(), _estimateData.Xm8State);
            var origCulture = _priceList?.PLDoc?.PLInfo.Culture;
            // Despite the local name, this is true whenever the estimate has any items, and it is
            // also passed to the compatibility check as its last argument.
            var hasNoZeroPrices = _estimateData.HasAnyItems();
            PLDoc pl;

            // Compare with the current PL if it exists. If not, compare with the checkpoint pl.
            if (hasNoZeroPrices)
            {
                pl = EDPL.OpenPL(_estimateData.PLCode, _estimateData.Xm8State);
                if (pl != null)
                {
                    return PLCompatibility.ArePriceListsCompatible(newPl, pl, origCulture, hasNoZeroPrices);
                }
            }
            
            // The checkpoint list may also fail to open, so a null list can be passed to the
            // compatibility check.
            pl = EDPL.OpenPL(_estimateData.ChkPntPLCode, _estimateData.Xm8State);

            return PLCompatibility.ArePriceListsCompatible(newPl, pl, origCulture, hasNoZeroPrices);
        }

        /// <summary>
        /// Set the Estimate to the specified pricelist.
        /// </summary>
        /// <param name="plKeyObj"></param>
        /// <returns></returns>
        public bool LoadPriceList(PriceListKeyObject plKeyObj)
        {
            if (!this.ValidatePL(plKeyObj, false))
            {
                return false;
            }

            var retval = false;

            // Any exception from the change is logged and reported as false so the caller never
            // sees it thrown.
            try
            {
                retval = this.ChangePriceList(plKeyObj);
            }
            catch (Exception ex)
            {
                IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Error, MessageSensitivity.None, "Error changing Price List: " + ex.Message);
            }

            return retval;
        }

        /// <summary>
        /// Update the price list staff related to a new PriceList keyObj.
        /// </summary>
        /// <param name="newPLKeyObj">New pricelist keyObj.</param>
        /// <returns>True if the new pricelist was loaded succesfully.</returns>
        public bool ChangePriceList(PriceListKeyObject newPLKeyObj)
        {
            var currentPLKeyObj = _estimateData.PLKeyObj;
            var prmDoc = _estimateData.EstimateDoc.Prm;

            // A zero comparison means the same list was picked again; it is reloaded rather than
            // switched, and the unlock, audit and currency steps are skipped only when a
            // jurisdiction is already set.
            if (newPLKeyObj.CompareKeys(currentPLKeyObj) == 0)
            {
                // When reload returns false (the jurisdiction is empty), execution falls through
                // to the post-change steps so taxes and currency are applied again.
                if (this.ReloadPriceListIfNeeded(prmDoc, currentPLKeyObj, newPLKeyObj))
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

                // The key is stored before the list is opened because the restrict step reads the
                // key from the estimate data.
                _estimateData.PLKeyObj = newPLKeyObj;
                // Clearing the jurisdiction forces a new choice, since jurisdictions belong to the
                // old price list.
                prmDoc.Jurisdiction = string.Empty;
                prmDoc.NoJurisdiction = false;

                // If the list cannot be opened, the estimate falls back to having no price list
                // and the change is reported as failed.
                if (!this.RestrictToPriceList() || _priceList == null)
                {
                    this.SetEstimateToNoPriceList(currentPLKeyObj);

                    return false;
                }

                // The assignment stamp is trimmed before storing so padded values compare equal
                // later.
                prmDoc.PLStamp = _priceList.PLDoc.PLInfo.AssignmentStamp.Trim();
                this.UpdatePLModified();
            }

            this.PostPriceListChange(currentPLKeyObj, newPLKeyObj);

            return true;
        }

        /// <summary>
        /// Validate a Price List.
        /// </summary>
        /// <param name="plKeyObj">PriceList key</param>
        /// <param name="checkpoint">Checkpoint flag</param>
        /// <returns>True if the pricelist is valid.</returns>
        public bool ValidatePL(PriceListKeyObject plKeyObj, bool checkpoint)
        {
            // The cheap check against the already loaded list is tried first; a key lookup runs
            // only when it fails.
            if (PricelistCodeAndStatusAreValid(plKeyObj, checkpoint))
            {
                return true;
            }

            return PriceListExistsAndStatusAreValid(plKeyObj, checkpoint);
        }

        /// <summary>
        /// Main reprice method.
        /// </summary>
        /// <param name="fromMIL">Flag that indicates if was called from MIL, if so, we must exclude open takeoffs.</param>
        /// <param name="beforeTotal">Out param that represents the estimate total before the reprice.</param>
        /// <param name="afterTotal">Out param that represents the estimate total after the reprice.</param>
        /// <returns>Returns the number of repriced items.</returns>
        public int RepriceItems(bool fromMIL, out double beforeTotal, out double afterTotal)
        {
            beforeTotal = 0;
            afterTotal = 0;

            // When no reprice is needed both totals stay zero, not the estimate total, and the
            // count is zero.
            if (this.NoRepriceItemNeeded(fromMIL, out beforeTotal, out afterTotal))
            {
                return 0;
            }

            var origPlKeyObj = _estimateData.PLKeyObj;
            var rprParams = new RepriceParams(_edpl) { OrigPLCode = origPlKeyObj.GetName() };

            SetupRepriceParams(rprParams, fromMIL, origPlKeyObj);

            var availableCatsWithDesc = _edpl.GetAvailableCatsWithDesc();
            var availableCategories = new List<string>();

            // Only the first element of each category entry, the code, is passed to reprice; the
            // description is dropped.
            for (int i = 0; i < availableCatsWithDesc.Count; i++)
            {
                string[] category = availableCatsWithDesc[i];
                availableCategories.Add(category[0]);
            }

            rprParams.Categories = availableCategories;

            var repriceResult = this.DoReprice(rprParams);
            beforeTotal = repriceResult.beforeTotal;
            afterTotal = repriceResult.afterTotal;

            return repriceResult.repricedCount;
        }

        /// <summary>
        /// Reprice takeoffs after change currency.
        /// </summary>
        /// <param name="oldPLKeyObj">Old price list key.</param>
        /// <param name="newCurSym">New currency symbol to be applied.</param>
        /// <param name="beforeTotal">Out param that represents the estimate total before the reprice.</param>
        /// <param name="afterTotal">Out param that represents the estimate total after the reprrice.</param>
        public void RepriceItemsWithCurrencyChange(PriceListKeyObject oldPLKeyObj, string newCurSym, out double beforeTotal, out double afterTotal)
        {
            var doc = _estimateData.SketchDocument;

            // Takeoffs and grouping are refreshed before repricing so the sketch quantities the
            // reprice reads are current.
            doc.UpdateTakeOff();
            doc.UpdateGroupingBecauseHasConverted();

            var rprParams = new RepriceParams(_edpl)
            {
                OrigPLCode = (oldPLKeyObj != null ? oldPLKeyObj : _estimateData.PLKeyObj).GetName(),
                RepricePL = true,
                RepricePriceDiffers = true,
                RepriceDescDiffers = true,
                SkipNotExist = true,
                NewCurSym = newCurSym
            };

            var repriceResult = this.DoReprice(rprParams);
            beforeTotal = repriceResult.beforeTotal;
            afterTotal = repriceResult.afterTotal;
        }

        /// <summary>
        /// Attempts to find the price list code from the given postal code, using a web service.
        /// </summary>
        /// <returns>The price list code, or empty string.</returns>
        public static async Task<string> PostalCodeToPriceListCodeAsync(string postalCode, string countryCode, string profileCode)
        {
            try
            {
                var priceListApi = NetworkApi.Resolve<IPriceListApi>();
                // Failures from the web service, including network errors, are logged and turned
                // into an empty string.
                var result = await priceListApi.Execute(x => x.GetPriceListInfoByZip(postalCode, countryCode, profileCode));

                // A null result would throw here and also end up as an empty string through the
                // catch below.
                return result.Code;
            }
            catch (Exception exception)
            {
                Log.WriteLog(LogLevel.Message, "PostalCodeToPriceListCodeAsync: " + exception.Message);
            }

            return string.Empty;
        }

        /// <summary>
        /// Checks reprice flow conditions to verify if reprice is necessary and also 
        /// calculates the pricelist total before the reprice.
        /// </summary>
        /// <param name="fromMIL">Flag that indicates if was called from MIL.</param>
        /// <param name="beforeTotal">Out param that represents the estimate total before the reprice.</param>
        /// <param name="afterTotal">Out param that represents the estimate total after the reprrice.</param>
        /// <returns></returns>
        private bool NoRepriceItemNeeded(bool fromMIL, out double beforeTotal, out double afterTotal)
        {
            beforeTotal = 0;
            afterTotal = 0;

            // An estimate with no summary items has nothing to reprice.
            if (this._estimateData.EstimateDoc.EmbeddedPL.SumItems.Items.Count == 0)
            {
                return true;
            }

            // Outside the MIL flow, reprice is skipped when no price list exists for the selected
            // profiles; a count limit of 1 is enough to know if any exist.
            if (!fromMIL)
            {
                var state = _estimateData.Xm8State;
                var profilesFilter = new PriceListFilter(state.Instance, null, null, state.GetPriceListProfiles(true));
                if (state.Xm8Tables.PriceList.Count(profilesFilter, 1) == 0)
                {
                    return true; // No priceList found.
                }
            }

            return false;
        }

        /// <summary>
        /// Check if the PriceList code and status are valid.
        /// </summary>
        /// <param name="plKeyObj"></param>
        /// <param name="checkpoint"></param>
        /// <returns></returns>
        private bool PricelistCodeAndStatusAreValid(PriceListKeyObject plKeyObj, bool checkpoint)
        {
            // An empty key counts as valid so an estimate can be set to no price list.
            if (plKeyObj.IsNullOrEmpty())
            {
                return true;
            }

            var plKey = plKeyObj.GetKey();
            if (plKey != null && _priceList != null && _priceList.PLDoc != null)
            {
                var plInfoDoc = _priceList.PLDoc.PLInfo;
                var newKey = new PriceListKey(_estimateData.Xm8State.Instance, plInfoDoc.Name, plInfoDoc.Culture);

                if (newKey.CompareKeys(plKey) == 0)
                {
                    // For a checkpoint only a list with the Fendanex pricing flag is accepted;
                    // otherwise matching the loaded list is enough.
                    if (!checkpoint || plInfoDoc.FendanexPricing)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reloads the pricelist if the estimate's jurisdiction is empty.
        /// </summary>
        /// <param name="prmDoc">SevEst param document.</param>
        /// <param name="oldPLKeyObj">The old pricelist key.</param>
        /// <param name="newPLKeyObj">The new pricelist key.</param>
        /// <returns>True if the estimate's jurisdiction isn't empty.</returns>
        private bool ReloadPriceListIfNeeded(PrmDoc prmDoc, PriceListKeyObject oldPLKeyObj, PriceListKeyObject newPLKeyObj)
        {
            // An empty new key needs no reload and is treated as done.
            if (newPLKeyObj.IsNullOrEmpty())
            {
                return true;
            }

            // The old key is used on purpose; this path runs only when old and new keys compare
            // equal.
            _priceList = this.OpenPriceList(oldPLKeyObj, false, prmDoc.PLFilterSelection);
            _edpl.PL = _priceList;

            if (prmDoc.Jurisdiction.Length > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Setup the parameters used in reprice.
        /// </summary>
        /// <param name="rprParams">Reprice params object.</param>
        /// <param name="fromMIL">Flag that indicates if was called from MIL, if so, we must exclude open takeoffs.</param>
        /// <param name="oldPLKeyObj">The old pricelist key.</param>
        private void SetupRepriceParams(RepriceParams rprParams, bool fromMIL, PriceListKeyObject oldPLKeyObj)
        {
            var newPlKeyObj = _estimateData.PLKeyObj;

            // The new key is set on the params only when it differs from the original, so an
            // unchanged list reprices against itself.
            if (!newPlKeyObj.IsNullOrEmpty() && newPlKeyObj.CompareKeys(oldPLKeyObj) != 0)
            {
                rprParams.PLCode = newPlKeyObj.GetName();
            }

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
        /// Unlock the current pricelist and lock the new pricelist if the new one has no empty currency or the
        /// new pricelist doesn't have the same currency of the old pricelist.
        /// </summary>
        /// <param name="prmDoc">Pricelist document</param>
        /// <param name="oldPLKeyObj">Old pricelist key.</param>
        /// <param name="newPLKeyObj">New pricelist key.</param>
        /// <returns>True the new pricelist was loaded.</returns>
        private bool UnlockPreviousAndLockNewPriceListIfNeeded(PrmDoc prmDoc, PriceListKeyObject oldPLKeyObj, PriceListKeyObject newPLKeyObj)
        {
            CurrencyDoc outCur;
            bool canSet = false;

            // With no previous list there is no currency to conflict with, so the change is always
            // allowed.
            if (oldPLKeyObj.IsNullOrEmpty())
            {
                this.SetEstimateToNoPriceList(oldPLKeyObj);
                prmDoc.UsingTaxableDefaultsPricelist = true;

                return true;
            }

            if (this.CurrencyIsValidForNewPL(newPLKeyObj, out outCur))
            {
                canSet = true;
            }

            // A currency conflict clears the estimate's price list before false is returned, so
            // the caller finds no list loaded.
            if (!canSet)
            {
                this.SetEstimateToNoPriceList(oldPLKeyObj);
                prmDoc.UsingTaxableDefaultsPricelist = true;
            }

            return canSet;
        }

        /// <summary>
        /// Hnadle odds things that need to be done after changing price list.
        /// </summary>
        /// <param name="currentPLKeyObj"></param>
        /// <param name="newPLKeyObj"></param>
        private void PostPriceListChange(PriceListKeyObject currentPLKeyObj, PriceListKeyObject newPLKeyObj)
        {
            //Log to the audit trail.
            _estimateData.ProjectAuditTrailFromTo(AuditType.Pl, currentPLKeyObj?.Name, newPLKeyObj?.Name, "", "", "");

            //If we have a new Checkpoint dependancy save it to the embedded PL
            if (_priceList != null && EDPL.SetCheckpointPLtoPL(_estimateData.Xm8State, _estimateData.EstimateDoc, _priceList.PLDoc.PLInfo.FendanexPricing))
            {
                this.UpdatePLModified();
            }

            // The empty-list confirmation is set after every change so the user is not prompted
            // again about an empty price list.
            _estimateData.UserConfirmedEmptyPL = true;
            _edpl.ResetValidCategoriesCache();
 
            if (_estimateData.UIExchange != null)
            {
                _estimateData.UIExchange.EDCommNewPricelistSelected(newPLKeyObj.GetName());
            }

            //Set new currency also to primary:
            this.SetCurrencyID();

            //Auto reprice takeoffs:
            var doc = _estimateData.SketchDocument;
            doc.UpdateTakeOff();
            doc.UpdateGroupingBecauseHasConverted();

            //Update all embedded PL data such as violations and taxable limit with last PH
            // (PriceListDataUpdater stays out of Ixrerio.Busi.EDPL: written against another version of the price-list
            // and project documents.)
#if false
            PriceListDataUpdater.UpdateEstDataWithPLData(_estimateData, _priceList, false);
#endif

            // The loaded list is assigned back last because the steps above may have replaced it.
            _edpl.PL = _priceList;
        }

        /// <summary>
        /// Check if the PriceList exist and its status are valid.
        /// </summary>
        /// <param name="plKeyObj"></param>
        /// <param name="checkpoint"></param>
        /// <returns></returns>
        private bool PriceListExistsAndStatusAreValid(PriceListKeyObject plKeyObj, bool checkpoint)
        {
            var retval = false;
            var item = plKeyObj.GetItem();

            if (item != null)
            {
                // Either rule is enough: a non-checkpoint or Fendanex list is valid, and so is a
                // protected list on an estimate that is not an assignment.
                retval |= (checkpoint == false || item.FendanexPricing == true);
                retval |= (item.ProtectModify == true && _estimateData.EstimateDoc.Info.IsAsgn == false);
            }

            return retval;
        }

        /// <summary>
        /// Restrict Estimate to the PriceList
        /// </summary>
        private bool RestrictToPriceList()
        {
            var prmDoc = _estimateData.EstimateDoc.Prm;
            var plKeyObj = _estimateData.PLKeyObj;

            // Opening goes through the helper, which returns the cached list when the key already
            // matches the loaded one.
            _priceList = this.OpenPriceList(plKeyObj, false, prmDoc.PLFilterSelection);
            _edpl.ResetValidCategoriesCache();

            if (_priceList != null)
            {
                if (prmDoc.BurdenTaxesAccum == null || prmDoc.SalesTaxes.Count == 0)
                {
                    _edpl.SetTaxesFromPL(_priceList, true);
                }
            }
            else // opening the pricelist failed
            {
                // A failed open is an error only if the estimate still names a price list code;
                // with no code an empty list is expected.
                if (!string.IsNullOrEmpty(_estimateData.PLCode))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Changes current pricelist to an EMPTY one.
        /// </summary>
        /// <param name="oldPLKeyObj">The old PriceList we were using.</param>
        private void SetEstimateToNoPriceList(PriceListKeyObject oldPLKeyObj)
        {
            var prmDoc = _estimateData.EstimateDoc.Prm;
            // Fields are cleared with empty strings, not null, because other code reads their
            // Length, as the reload check does with the jurisdiction.
            prmDoc.PriceList = string.Empty;         //set to empty string
            prmDoc.Jurisdiction = string.Empty;       //set to empty string
            prmDoc.PLStamp = string.Empty;            //set to empty string

            if (_priceList != null)
            {
                // Sales taxes are taken from the old list before restriction runs, while it is
                // still loaded.
                _edpl.SetSalesTaxesFromPL(_priceList, true);
            }

            // Restriction runs after the fields are cleared, so it opens the list for the
            // now-empty key.
            this.RestrictToPriceList();

            _estimateData.ProjectAuditTrailFromTo(AuditType.Pl, oldPLKeyObj?.Name, "", "", "", "");
        }

        /// <summary>
        /// Call busi-level OpenPriceList function.
        /// </summary>
        /// <param name="plKeyObj"></param>
        /// <param name="forceFullLoad"></param>
        /// <param name="filters"></param>
        /// <returns></returns>
        private PriceList OpenPriceList(PriceListKeyObject plKeyObj, bool forceFullLoad, string filters)
        {
            var plKey = plKeyObj.GetKey();
            if (plKey != null && !forceFullLoad && _priceList != null)
            {
                var newKey = new PriceListKey(_estimateData.Xm8State.Instance, _priceList.PLDoc.PLInfo.Name, _priceList.PLDoc.PLInfo.Culture);
                // This shortcut skips filtering, so a cached list keeps the category filters
                // applied when it was first opened.
                if (newKey.CompareKeys(plKey) == 0) // already loaded
                {
                    return _priceList;
                }
            }

            var pl = plKeyObj.GetRec()?.Doc;
            if (pl != null)
            {
                var retVal = new PriceList(new PLDoc(pl));
                // Every fresh open applies the estimate's active category filter and the given
                // filter selection before the list is returned.
                var plFilterData = new PLFilterData(_estimateData.Xm8State, retVal.PLDoc.PLInfo.Name);
                plFilterData.FilterPricelist(retVal, plFilterData, filters);
                return retVal;
            }
            
            return null;
        }

        /// <summary>
        /// Check if the current currency is valid for the new pricelist.
        /// </summary>
        /// <param name="plKeyObj">New pricelist key</param>
        /// <param name="plCurDoc">Out parameter with new pricelist doc if the new pricelist has other currency.</param>
        /// <returns>True if the new pricelist was loaded.</returns>
        private bool CurrencyIsValidForNewPL(PriceListKeyObject plKeyObj, out CurrencyDoc plCurDoc)
        {
            plCurDoc = null;
            CurrencyDoc curDoc;
            int estCurId = _estimateData.EstimateDoc.Info.Currency;
            var currencies = _estimateData.Xm8State.CurrencyInfo.Currencies;
            int plCurId = -1;
            int checkpointCurId = -1;
            // -1 means no currency is known, either for a missing item or for no checkpoint.
            plCurId = plKeyObj.GetItem()?.CurrencyID ?? -1;
            if (!string.IsNullOrEmpty(_estimateData.ChkPntPLCode))
            {
                checkpointCurId = _estimateData.ChkPntPLKeyObj.GetItem()?.CurrencyID ?? -1;
            }
            else
            {
                // Without a checkpoint the new list is compared with itself, so the dependency
                // check below always passes.
                checkpointCurId = plCurId;
            }

            if (!CurrencyDoc.IsValidForPaste(plCurId, checkpointCurId))
            {
                // Dependency check does not pass
                if (checkpointCurId >= 0)
                {
                    return false;
                }
            }

            if (plCurId != estCurId)
            {
                // The first attempt to get price list with a currency symbol different to
                // the estimate currency symbol. Need to double check with card level currency.
                if (!currencies.Get(plCurId, out plCurDoc))
                {
                    // An unknown currency id falls back to id 0; if that is also missing the
                    // change is allowed.
                    currencies.Get(0, out plCurDoc);
                    if (plCurDoc == null)
                    {
                        return true;
                    }
                }

                // Id 0 acts as a fallback currency and matches when its symbol equals the device
                // currency symbol, for example a 0-id list and a device both showing "$".
                if (plCurId == 0 || estCurId == 0)
                {
                    var locCurrSymb = System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol;
                    string thisCurrSym = null;
                    try
                    {
                        // A null currency doc falls to the device symbol through the exception, so
                        // the symbols then match.
                        thisCurrSym = plCurDoc.Symbol;
                    }
                    catch (System.NullReferenceException)
                    {
                        thisCurrSym = locCurrSymb;
                    }

                    if (locCurrSymb.Equals(thisCurrSym))
                    {
                        // Null output tells the caller that no currency conversion is needed.
                        plCurDoc = null;

                        return true;
                    }
                }
                else
                {
                    if (_estimateData.EstimateDoc.EmbeddedPL.SumItems.Items.Count > 0)
                    {
                        if (!currencies.Get(estCurId, out curDoc))
                        {
                            currencies.Get(0, out curDoc);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Set CurrencyID.
        /// </summary>
        private void SetCurrencyID()
        {
            var info = _estimateData.EstimateDoc.Info;

            if (_priceList != null)
            {
                info.Currency = _priceList.PLDoc.PLInfo.Currency;
            }
            else if (_edpl.CheckPointPL != null)
            {
                info.Currency = _edpl.CheckPointPL.PLDoc.PLInfo.Currency;
            }
            else
            {
                info.Currency = 0;
            }
        }

        /// <summary>
        /// Updates the PL modified.
        /// </summary>
        private void UpdatePLModified()
        {
            var plItem = _estimateData.PLKeyObj.GetItem();
            if (plItem != null)
            {
                _estimateData.EstimateDoc.Prm.PriceListModified = plItem.Modified;
            }
        }

        /// <summary>
        /// Reprice the presentation.
        /// </summary>
        /// <param name="repriceParams"></param>
        /// <returns>A tuple containing the before/after totals and the repriced item count (which is 0 if the repriceProject call failed).</returns>
        private RepriceResult DoReprice(RepriceParams repriceParams)
        {
            var beforeTotal = _estimateData.FilteredEstimateTotal;
            var repriceProcess = new RepriceProcess(repriceParams);

            // This blocks on the async reprice until its callback fires; if the callback never
            // runs, the call waits forever.
            var result = this.RepriceGoAsync(repriceProcess).Result;
            var afterTotal = 0.0;
            if (result)
            {
                _estimateData.EstimateDoc.Prm.AskReprice = false;
                afterTotal = _estimateData.FilteredEstimateTotal;
                _estimateData.Changed = true;
            }
            else
            {
                // A failed reprice reports the before total as the after total, with a count of
                // zero.
                afterTotal = beforeTotal;
            }

            return new RepriceResult(beforeTotal, afterTotal, result ? repriceProcess.RepriceProjDoc.Items.Count : 0);
        }

        private async Task<bool> RepriceGoAsync(RepriceProcess reprice)
        {
            var completion = new TaskCompletionSource<bool>();

            // Start async reprice
            Task.Run(() =>
            {
                string reason;
                completion.TrySetResult(reprice.Go(out reason));
            });

            // Wait for it complete
            return await completion.Task.ConfigureAwait(false);
        }

        /// <summary>
        /// A structure used to hold the result of a repricing process. It will pass back the total before the reprice,
        /// the total after the reprice, and the count of how many items were changed.
        /// </summary>
        private struct RepriceResult
        {
            public readonly double beforeTotal;
            public readonly double afterTotal;
            public readonly int repricedCount;

            /// <summary>
            /// Constructor for a reprice result.
            /// </summary>
            /// <param name="before">The total before the reprice.</param>
            /// <param name="after">The total after the reprice.</param>
            /// <param name="count">The total count of repriced items.</param>
            public RepriceResult(double before, double after, int count)
            {
                beforeTotal = before;
                afterTotal = after;
                repricedCount = count;
            }
        }
    }
}
