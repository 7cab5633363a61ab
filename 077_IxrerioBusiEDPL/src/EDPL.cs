using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;

using Core.Data;
using Core.Sys;
using Core.Busi.XactNet;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using ItemDoc = Ixrerio.Data.PLDoc.ItemDoc;

namespace Ixrerio.Busi.EDPL
{
    public partial class EDPL : CSEDPLExchange
    {
        private const string SUB_SPACES = "     ";

        private EstimateData.EstData _estData;
        private PriceList _priceList;
        private PriceList _chkPntPriceList = null;
        private List<int> _lineItemsToDelete;

        private Ixrerio.Data.ProjPLShared.CategoryCache _validCategories = null;
        private CategoryList _validContentsCategories = null;
        private SysSortedList<LabelFilters, List<string>> _usedCats = null;
        private SysSortedList<LabelFilters, List<string>> _plCats = null;
        private SysSortedList<LabelFilters, List<CompItemData>> _cmpItems = null;

        private readonly Dictionary<int, SearchData> _searchIDHash = new Dictionary<int, SearchData>();
        private string _priceListChangeLockOwnerID;
        private readonly HashSet<Action> _actionsToRunWhenPriceListChangeIsUnlocked;
        
        private readonly Object _plChangeLockObj;

        private PaletteDoc _paletteDoc = null;
        private readonly DuplicateCheck _duplicateChecker = new DuplicateCheck();
        private string[] _milDisplayCats = null;
        private bool _closed = false;

        private string _cultureOfUsedCat = null;
        public Action OnFiltersChanged;
        public Action OnUndo;

        public bool SkipRefresh
        {
            get;
            set;
        }

        private VoidDelegate ce;

        public bool FieldEstimateFlag
        {
            get;
            set;
        }

        public IXnetConnectResults XnetConnectResults
        {
            get;
            set;
        }

        public bool PriceListLoaded
        {
            get { return _priceList != null; }
        }

        /// <summary>
        /// nullable
        /// </summary>
        private List<int> _bscCompIDs;

        private UndoData _undoData;

        public Action OnPriceListChanged;


        // **********************************************
        //   Public
        // **********************************************
        public EDPL([NotNull] EstData ed, [CanBeNull] PriceList pl)
        {
            Debug.Assert(ed != null);

            _estData = ed;
            _estData.DataExchange = this;
            PL = pl;

            // Field........................................ 
            _undoData = new UndoData();
            ItemViewFilterOptions = new FilterOptions(ed);
            _plChangeLockObj = new Object();
            _actionsToRunWhenPriceListChangeIsUnlocked = new HashSet<Action>();
        }




        /// <summary>
        /// mark disposed.  If called when already disposed, just returns.
        /// </summary>
        public void Close()
        {
            // Safe to call repeatedly: every reference is nulled and checked, and _closed only
            // records that Close ran.
            if (_estData != null)
            {
                _estData.Close();
            }
            if (_undoData != null)
            {
                _undoData.RemoveAll();
                _undoData = null;
            }

            _estData = null;

            _priceList = null;
            _chkPntPriceList = null;
            _lineItemsToDelete = null;
            _validCategories = null;
            _usedCats = null;
            _plCats = null;
            _cmpItems = null;
            _paletteDoc = null;

            _milDisplayCats = null;

            ce = null;

            _closed = true;
        }


        public bool Closed 
        {
            get {return _closed;}
        }


        public bool IgnorePLCheck
        {
            get;
            set;
        }


        /// <summary>
        /// gets EstData.
        /// </summary>
        [NotNull]
        public EstData ED
        {
            get { return _estData; }
        }

        /// <summary>
        /// change the Checkpoint price list.  If price list selected is invalid, 
        ///     reason is populated with the error message.
        /// </summary>
        /// <param name="pl"></param>
        /// <param name="reason">error message</param>
        /// <returns>true if price list was changed; otherwise false</returns>
        public bool ChangeChkPntPriceList(string pl, out string reason)
        {
            Debug.Assert(pl != null);
            reason = string.Empty;

            // Reselecting the current checkpoint list only notifies the UI; nothing is unlocked,
            // saved or audited.
            if (string.Compare(pl, ED.ChkPntPLCode, StringComparison.OrdinalIgnoreCase) == 0)
            {
                if (ED.UIExchange != null)
                    ED.UIExchange.EDCommNewChkPntPriceListSelected(pl);
                return true;
            }

            // figure out if the price list is allowed.
            string projectPl = ED.Prm.PriceList;
            IPriceList plTable = ED.Xm8Tables.PriceList;
            // Price list and currency checks apply only when both the project and the selected
            // code are non-empty; an empty selection passes straight through and clears the
            // checkpoint.
            if ((!string.IsNullOrEmpty(projectPl)) && (!string.IsNullOrEmpty(pl)))
            {
                if (!plTable.Exists(null, pl))
                {
                    reason = RS.IXRERIO_TBL_PL_NOT_FOUND(pl);
                    return false;
                }

                int selectedPlCurrency = ED.Xm8Tables.PriceList.GetCurrency(pl);
                int projectPlCurrency = plTable.GetCurrency(projectPl);
                if (!Core.Data.CurrencyDoc.IsValidForPaste(selectedPlCurrency, projectPlCurrency))
                {
                    reason = RS.CURRENCY_CHK_MATCH;
                    return false;
                }
            }

            // Unlock the old chkpnt price list if it was set
            string oldChkPt = ED.ChkPntPLCode;
            // The previous checkpoint list is unlocked before the new code is stored, so a failed
            // open below leaves no list locked.
            if (oldChkPt.Length > 0)
                plTable.Unlock(oldChkPt);

            PrmDoc prmDoc = ED.Prm;

            prmDoc.CheckPointPriceList = pl;
            if (ED.UIExchange != null)
                ED.UIExchange.EDCommNewChkPntPriceListSelected(pl);

            // check if file nees to be resaved
            ED.Changed = true;
            // On failure the selection is cleared again so the project does not keep a code that
            // could not be opened.
            bool result = OpenChkPntPriceList(this);
            if (!result)
            {
                NoChkPntPriceList();
                return false;
            }

            ED.ProjectAuditTrailFromTo(AuditType.CheckpointPL, oldChkPt, pl, "", "", "");
            return result;
        }

        /// <summary>
        /// Removes the check point price list selection.
        /// </summary>
        public void NoChkPntPriceList()
        {
            ED.Prm.CheckPointPriceList = string.Empty;

            if (ED.UIExchange != null)
                ED.UIExchange.EDCommNewChkPntPriceListSelected("");
            ED.ProjectAuditTrailFromTo(AuditType.CheckpointPL, "", "", "", "", "");
        }

        /// <summary>
        /// fetches the Price List named in the Checkpoint Prm
        /// </summary>
        /// <param name="edpl"></param>
        /// <returns></returns>
        public static bool OpenChkPntPriceList(EDPL edpl)
        {
            Debug.Assert(edpl != null);
            // With no checkpoint code, or one equal to the main price list, nothing is opened;
            // CheckPointPL then falls back to PL.
            if (edpl.ED.ChkPntPLCode.Length == 0 ||
                edpl.ED.ChkPntPLCode == edpl.ED.PLCode)
            {
                edpl.CheckPointPL = null;
                return true;
            }

            var plDoc = OpenPL(edpl.ED.ChkPntPLCode, edpl.ED.Xm8State);
            if (plDoc == null)
            {
                return false;
            }


            edpl.CheckPointPL = new PriceList(plDoc);
            string[] reason;
            // The checkpoint list is locked by project only after it opened, matching the unlock
            // in ChangeChkPntPriceList.
            edpl.ED.Xm8Tables.PriceList.Lock(edpl.ED.ChkPntPLCode, Core.Interface.ITables.LockTypeEnum.Shared, null, out reason);
            return true;
        }

        // ********************
        //   Price List
        // ********************

        /// <summary>
        /// only called by EstData.OpenPL as appropriate.
        /// </summary>
        /// <returns>false, if Price List Not Found</returns>
        public bool RestrictToPriceList()
        {
            string plCode = ED.PLCode;
            return RestrictToPriceList(plCode, BaseXactOpenPl(plCode, ED.Prm.PLFilterSelection));
        }//this.PL member is set if OpenPriceList succeeded

        /// <summary>
        /// only called by EstData.OpenPLAsync as appropriate, though OpenPLAsync 
        /// is not called much with our current application usage.
        /// </summary>
        public void RestrictToPriceListAsync([NotNull] Action<bool> onComplete)
        {
            var plName = ED.PLCode;
            Action<PriceList, String> onOpenPriceListComplete = delegate(PriceList priceList, string reason)
            {
                var result = RestrictToPriceList(plName, priceList);
                onComplete(result);
            };
            BaseXactOpenPriceListAsync(plName, false, ED.Prm.PLFilterSelection, onOpenPriceListComplete);
        } //this.PL member is set if OpenPriceList succeeded

        private bool RestrictToPriceList([NotNull] string plCode, [CanBeNull] PriceList priceList)
        {
            this.PL = priceList;

            ResetValidCategoriesCache();
            if (PL != null)
            {
                // setting predefined Taxes if Burden and Sales-Tax Tables not defined
                if (!ED.Prm.BurdenAccumExists() || ED.Prm.SalesTaxes.Count == 0)
                    SetTaxesFromPL(PL, true);
            }

            // An empty price list code counts as success even though no list was opened.
            return PL != null  || plCode.Length <= 0;
        }

        /// <summary>
        /// filters for Price List.
        /// </summary>
        [CanBeNull]
        public List<string> PriceListProfileFilter
        {
            get;
            set;
        }

        /// <summary>
        /// raised when the price list is modified.
        /// </summary>
        public event VoidDelegate PriceListModified
        {
            // Lock-free update: the combined delegate is stored only if ce has not changed since
            // it was read, otherwise the read is retried, so concurrent subscribers are not lost.
            add { VoidDelegate original, read;
                do { original = ce;
                    VoidDelegate update = (VoidDelegate)Delegate.Combine(original, value);
                    read = System.Threading.Interlocked.CompareExchange(ref ce, update, original);
                } while (read != original); }
            remove { VoidDelegate original, read;
                do { original = ce;
                    VoidDelegate update = (VoidDelegate)Delegate.Remove(original, value);
                    read = System.Threading.Interlocked.CompareExchange(ref ce, update, original);
                } while (read != original); }
        }

        /// <summary>
        /// triggers OnPriceListModified event
        /// </summary>
        public void OnPriceListModified()
        {
            // The field is read twice; a concurrent remove between the check and the call can
            // leave it null.
            if (ce != null)
                ce();
        }

        /// <summary>
        /// accessor for EstData.PriceList
        /// </summary>
        public PriceList PL
        {
            get { return _priceList; }
            set
            {
                _priceList = value;
                if (_priceList == null)
                {
                    if (OnPriceListChanged != null)
                        OnPriceListChanged();
                    return;
                }
                // A price list without a PLDoc is dropped, so PL is always either null or backed
                // by a document.
                if (_priceList.PLDoc == null)
                {
                    _priceList = null;
                }
                else
                {
                    _estData.Prm.UsingTaxableDefaultsPricelist = _priceList.PLDoc.IsTaxableDefaultVersion();
                }
                if (OnPriceListChanged != null)
                    OnPriceListChanged();
            }
        }//nullable

        public bool PriceListAvailable
        {
            get { return _estData.PriceListAvailable; }
        }

        /// <summary>
        /// reflects if accessor PL (DataExchPH.PriceList) is set.
        /// </summary>
        /// <returns>true, if PriceList available</returns>
        public bool PLExists()
        {
            return _priceList != null;
        }//note that PriceList holds reference to PLDoc



        /// <summary>
        /// same as above, but return non-generic class IPriceList
        /// </summary>
        /// <returns></returns>
        [CanBeNull]
        public Sketch.Interface.IPriceList GetCurrentPriceList()
        {
            return _priceList;
        }//nullable

        /// <summary>
        /// gets reference to the Price List table, for both burden and item needs.
        /// </summary>
        [NotNull]
        public Ixrerio.Interface.ITables.IPriceList GetPLTable()
        {
            return ED.Xm8Tables.PriceList;
        }//nonnullable

        /// <summary>
        /// gets the Price List Code in use.
        /// </summary>
        [NotNull]
        public string GetPLCode()
        {
            return ED.PLCode.Trim();
        }



        /// <summary>
        /// gets the Checkpoint Price List, or PL if none is set.
        /// </summary>
        public PriceList CheckPointPL
        {
            get
            {
                if (_chkPntPriceList == null)
                    return PL;
                return _chkPntPriceList;
            }
            set { _chkPntPriceList = value; }
        }


        /// <summary>
        /// gets CheckPointPL, falling back to PL.
        /// </summary>
        public PriceList GetComparePriceList()
        {
            PriceList cpl = CheckPointPL;
            if (cpl != null)
                return cpl;

            return PL;
        }

        /// <summary>
        /// Used by the reprice (113): true when the estimate item is built the same way as the price
        /// list item, that is its activities' assemblies and components match.
        /// </summary>
        public bool RepriceIsGenItemStructuralMatch([NotNull] TransferItemDoc estimateItem, TransferItemDoc priceListItem)
        {
            return estimateItem.Match(priceListItem, ItemFlags.Assemblies | ItemFlags.Components) == ItemFlags.MatchOK;
        }

        /// <summary>
        /// Returns false if any key field differs, or if the exception list (taxable-default price
        /// lists) or item list (others) differs from what the project holds.
        /// </summary>
        public bool CompareSalesTax([NotNull] PLDoc plDoc, [NotNull] Ixrerio.Data.PLDoc.SalesTaxDoc plSalesTax, [NotNull] Ixrerio.Data.ProjPLShared.SalesTaxDoc projSalesTax)
        {
            if (plSalesTax.Type != projSalesTax.Type ||
                plSalesTax.Base != projSalesTax.Base ||
                plSalesTax.Result != projSalesTax.Result ||
                plSalesTax.TaxJob != projSalesTax.TaxJob ||
                plSalesTax.TaxOP != projSalesTax.TaxOP)
            {
                return false;
            }

            // compare the contents
            if (plDoc.IsTaxableDefaultVersion())
            {
                if (plSalesTax.ExceptionsName.Length == 0)
                {
                    // If plSales taxes are not based on exceptions and the project taxes are, then we need to modify the project taxes.
                    if (projSalesTax.ExceptionsName.Length > 0)
                    {
                        return false;
                    }
                }
                else
                {
                    ExceptionsDoc doc;
                    // The lookup uses the open PL rather than the plDoc argument, so PL must be
                    // set before this is called.
                    if (!PL.PLDoc.Jurisdictions.ExceptionsList.Get(plSalesTax.ExceptionsName, out doc))
                    {
                        return false;
                    }

                    if (!doc.Equals(projSalesTax.Exceptions))
                    {
                        return false;
                    }
                }
            }
            else
            {
                if (plSalesTax.ItemList.Length == 0)
                {
                    // If plSales taxes are not based on item lists and the project taxes are, then we need to modify the project taxes.
                    if (projSalesTax.ItemListContents.Length > 0)
                    {
                        return false;
                    }
                }
                else
                {
                    SalesTaxItemListDoc doc;
                    if (!PL.PLDoc.Jurisdictions.SalesTaxItemLists.Get(plSalesTax.ItemList, out doc))
                    {
                        return false;
                    }

                    if (doc.Contents != projSalesTax.ItemListContents)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        public bool ModifiedPriceListSalesTaxes()
        {
            // Get price list doc and jurisdiction
            PrmDoc prm = ED.Prm;
            string plCode = prm.PriceList;
            if (plCode.Length > 0)
            {
                PLDoc plDoc;
                // Loads the project's price list when none is open, which also sets PL and raises
                // OnPriceListChanged as a side effect.
                if (PL == null)
                {
                    string dummy;
                    if (!ED.Xm8Tables.PriceList.SelectDoc(plCode, out plDoc, out dummy))
                    {
                        Debug.Assert(false);
                        return false;
                    }
                    PL = new PriceList(plDoc);
                }
                plDoc = PL.PLDoc;

                // Check to see if the price list has been modified since our sales taxes were updated
                if (plDoc.PLInfo.SalesTaxesModified > prm.SalesTaxModified)
                {
                    // Currently Electronic clients overwrite the price list jurisdiction and don't use the jurisdiction filters
                    // so we can't count on the jurisdiction filter being set.
                    string name = prm.Jurisdiction;
                    // Without a project jurisdiction there is nothing to compare against, so no
                    // change is reported.
                    if (name.Length == 0)
                        return false;

                    JurisdictionDoc jurisDoc;
                    if (!plDoc.Jurisdictions.Get(name, out jurisDoc))
                    {
                        Debug.Assert(false);
                        return false;
                    }

                    Ixrerio.Data.PLDoc.SalesTaxesDoc plSalesTaxes = jurisDoc.SalesTaxes;
                    Ixrerio.Data.ProjPLShared.SalesTaxesDoc projSalesTaxes = ED.Prm.SalesTaxes;
                    if (plSalesTaxes.Count != projSalesTaxes.Count)
                    {
                        return true;
                    }

                    // Compare the key fields of the sales taxes between the project and price list
                    Ixrerio.Data.PLDoc.SalesTaxDoc plSalesTax;
                    Ixrerio.Data.ProjPLShared.SalesTaxDoc projSalesTax;
                    // The counts were equal above, so walking both lists in step pairs every tax;
                    // the loop stops at the first pair whose key fields or contents differ.
                    if (plSalesTaxes.GetFirst(out plSalesTax) && projSalesTaxes.GetFirst(out projSalesTax))
                    {
                        do
                        {
                            if (!CompareSalesTax(plDoc, plSalesTax, projSalesTax))
                            {
                                return true;
                            }
                        } while (plSalesTaxes.GetNext(ref plSalesTax) && projSalesTaxes.GetNext(ref projSalesTax));
                    }

                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// shorten the zip code to 5 characters for US, 3 for Canada; for the UK insert a space
        /// before the inward code.
        /// </summary>
        /// <param name="zip"></param>
        /// <returns></returns>
        [NotNull]
        public string ShortenZipCode(CountryType country, [NotNull] string zip)
        {
            string result = zip;

            switch (country)
            {
                case CountryType.USA:
                case CountryType.UNKNOWN:
                    // Zips shorter than the cut length are returned as given; e.g. "K1A0B1"
                    // becomes "K1A" for Canada.
                    if (zip.Length >= 5)
                    {
                        result = zip.Substring(0, 5);
                    }
                    break;
                case CountryType.CANADA:
                    if (zip.Length >= 3)
                    {
                        result = zip.Substring(0, 3);
                    }
                    break;
                case CountryType.UK:
                    // UK codes get a space before the three-character inward code; e.g. "SW1A1AA"
                    // becomes "SW1A 1AA" and "M11AE" becomes "M1 1AE". Other lengths are returned
                    // unchanged.
                    if (zip.Length == 7)
                        result = zip.Insert(4, " ");
                    else if (zip.Length == 6)
                        result = zip.Insert(3, " ");
                    if (zip.Length == 5)
                        result = zip.Insert(2, " ");
                    break;
            }
            return result;
        }


        /// <summary>
        /// GetZipJurisdictionsAsync
        /// gets the Jurisdictions implied by the the City taken from the Address.
        /// </summary>
        public ZipCodeJurisdictions GetZipJurisdictions()
        {
            ZipCodeJurisdictions result = null;
            // This relies on the async call completing its callback before returning; if the
            // callback runs later, result is still null when returned.
            GetZipJurisdictionsAsync(delegate(ZipCodeJurisdictions asyncValue) { result = asyncValue; } );
            return result;
        }

        /// <summary>
        /// GetZipJurisdictionsAsync
        /// gets the Jurisdictions implied by the the City taken from the Address.
        /// </summary>
        public void GetZipJurisdictionsAsync([CanBeNull]Action<ZipCodeJurisdictions> onComplete)
        {
            string zip = string.Empty;
            CountryType country = CountryType.UNKNOWN;

            AddressDoc addrDoc;
            if (ED.Client.Addresses.Get("Property", out addrDoc))
            {
                country = addrDoc.Country;
                zip = addrDoc.PostalUnformatted;
            }
            else if (ED.Client.Addresses.Get("Home", out addrDoc))
            {
                country = addrDoc.Country;
                zip = addrDoc.PostalUnformatted;
            }

            if (zip.Length > 0)
            {
                // EVENT DR 4187 - add the extra shorten for zip.  
                string shortZip = ShortenZipCode(country, zip);
                // The full zip is passed to the lookup, while the shortened form is only used for
                // the returned value on US addresses; e.g. "123456789" is looked up as is but
                // reported as "12345".
                ZIPCodeMatchAsync(
                    country,
                    zip,
                    (result, plCode, jurisdictions) => {
                        //plCode must agree with project's price list.
                        var zipCodeIsValid = false;
                        int len = plCode.Length;
                        int len2 = ED.Prm.PriceList.Length;
                        // The project price list matches either exactly or on its first four
                        // characters; both codes must be longer than three characters before
                        // Substring(0, 4) is taken, so a short code only matches by equality.
                        if (plCode == ED.Prm.PriceList ||
                            len > 3 && len2 > 3 && plCode.Substring(0, 4) == ED.Prm.PriceList.Substring(0, 4))
                        {
                            zipCodeIsValid = true;
                        }
                        if (PL != null && zipCodeIsValid && jurisdictions != null && jurisdictions.Count >= 1)
                        {
                            //build our return value here...
                            ZipCodeJurisdictions retVal = new ZipCodeJurisdictions
                            {
                                ZipCode = (country == CountryType.USA ? shortZip : zip),
                                Jurisdictions = jurisdictions
                            };

                            OnGetZipJurisdictionsAsyncComplete(onComplete, retVal);
                        }
                        else
                        {
                            OnGetZipJurisdictionsAsyncComplete(onComplete, null);
                        }
                    }
                );
            }
            else
            {
                OnGetZipJurisdictionsAsyncComplete(onComplete, null);
            }
        }

        private static void OnGetZipJurisdictionsAsyncComplete([CanBeNull]Action<ZipCodeJurisdictions> onComplete, [CanBeNull]ZipCodeJurisdictions value)
        {
            if (onComplete != null)
            {
                onComplete(value);
            }
        }

        /// <summary>
        /// bridge between ZIPCodeMatchAsync and ZipCodeMatch
        /// </summary>
        /// <returns>true, if a matching PL is found.</returns>
        public bool ZIPCodeMatch(
            CountryType country,
            [NotNull] string zip,
            out string plCode,
            out JurisdictionList jurisCodes)
        {

            bool plFoundResult = false;
            string plCodeResult = null;
            JurisdictionList jurisCodesResult = null;
            // Like GetZipJurisdictions, the out values are only filled if ZIPCodeMatchAsync
            // invokes the callback synchronously; otherwise plCode and jurisCodes come back null
            // and the result false.
            ZIPCodeMatchAsync(
                country,
                zip,
                (asyncPlFound, asyncPlCode, asyncJurisCodes) => 
                { 
                    plFoundResult = asyncPlFound;
                    plCodeResult = asyncPlCode;
                    jurisCodesResult = asyncJurisCodes;
                }
            );
            plCode = plCodeResult;
            jurisCodes = jurisCodesResult;
            return plFoundResult;
        }


        /// <summary>
        /// determines the Price List and jurisdictions matching the Zip Code.
        /// </summary>
        public void ZIPCodeMatchAsync(
            CountryType country,
            [NotNull] string zip,
            [CanBeNull] Action<bool, string, JurisdictionList> onComplete)
        {
            string plCode = string.Empty;
            var jurisCodes = new JurisdictionList();

            bool plFound = false;


            //Check if the zipcode is in the estimate and this is an asgn estimate.  If so, everything else is false.
            //If none of those conditions are met then do the lookup in the zipcodes table for the zip code.
            if (_estData.Info.IsAsgn && _estData.Xm8State.CompanyType == CompanyTypeEnum.InsuranceContractor &&
                !_estData.Xm8State.IsXactContentsOnline)
            {
                plCode = _estData.Prm.ZipCodeMatchedJurisPL;
                string matchedFilter = _estData.Prm.ZipCodeMatchedJurisFilter;
                if (matchedFilter.Length != 0)
                {
                    string zipAsJuris = zip;
                    // Canadian zips get the delimiter inserted before comparing, because the
                    // stored matched zip is kept in the delimited form.
                    if (country == CountryType.CANADA)
                        zipAsJuris = ZipCodeFormatter.InsertCanadianDelimiter(zip);

                    if (zipAsJuris.StartsWith(_estData.Prm.ZipCodeMatchedJurisZipCode))
                    {
                        jurisCodes = new JurisdictionList(matchedFilter);
                        OnZIPCodeMatchAsyncComplete(onComplete, true, plCode, jurisCodes);
                        return;
                    }
                }
                //Do the zip lookup if the matched characteristics don't apply. 
                _estData.GetZipCodeRecordAsync(country, zip, delegate(bool result, XEZipCodeRecord rec)
                {
                    if (result)
                    {
                        _estData.GetZipCodeMatchedPLAsync(rec.PriceList,
                            delegate(string asyncMatchedPLResult) 
                            {
                                // In the assignment branch the table result is accepted only when
                                // it yields the same price list already stored for the estimate;
                                // any other match falls to the tail with plFound still false.
                                if (asyncMatchedPLResult == plCode) //return values are good, send them out!
                                {
                                    jurisCodes = new JurisdictionList(rec.Jurisdiction);
                                    OnZIPCodeMatchAsyncComplete(onComplete, true, plCode, jurisCodes);
                                }
                                else
                                {
                                    ZIPCodeMatchAsyncTail(plFound, plCode, jurisCodes, onComplete);
                                }
                            });
                    } 
                    else
                    {
                        ZIPCodeMatchAsyncTail(plFound, plCode, jurisCodes, onComplete);
                    }
                });
            }
            else
            {
                _estData.GetZipCodeRecordAsync(country, zip, delegate(bool result, XEZipCodeRecord rec)
                {
                    plFound = result;
                    if (plFound)
                    {
                        _estData.GetZipCodeMatchedPLAsync(rec.PriceList, delegate(string asyncMatchedPLResult) 
                        {
                            plCode = asyncMatchedPLResult;
                            jurisCodes = new JurisdictionList(rec.Jurisdiction);
                            ZIPCodeMatchAsyncTail(plFound, plCode, jurisCodes, onComplete);
                        }
                        );
                        // Returning here stops the default-price-list fallback below from also
                        // completing the callback a second time.
                        return;
                    }

                    //check for default PL specified in settings and if found modify the plCode
                    if (ED.Info.ProjType != ProjectType.Template)
                    {
                        plCode = ED.Xm8State.ProjDefaults.PriceList;
                        jurisCodes = new JurisdictionList(ED.Xm8State.ProjDefaults.PriceListJurisdiction);
                    }

                    //don't prepare to match until a price list has been found.
                    if (!string.IsNullOrEmpty(plCode))
                    {
                        ED.Xm8State.GetPriceListProfilesAsync(true, delegate(IEnumerable<string> profiles)
                        {
                            // The default price list counts as found only if it exists for the
                            // current price list profiles.
                            plFound = ED.Xm8Tables.PriceList.Exists(profiles.ToList(), plCode);

                            ZIPCodeMatchAsyncTail(plFound, plCode, jurisCodes, onComplete);
                        });
                    }
                    else
                    {
                        plFound = false;
                        ZIPCodeMatchAsyncTail(plFound, plCode, jurisCodes, onComplete);
                    }

                });
            }
        }   

        static private void ZIPCodeMatchAsyncTail(
            bool plFound,
            string plCode,
            JurisdictionList jurisCodes, 
            [CanBeNull] Action<bool, string, JurisdictionList> onComplete)
        {
            // On a miss, callers always receive an empty code and an emptied jurisdiction list,
            // whatever defaults were tried.
            if (!plFound)
            {
                plCode = string.Empty;
                jurisCodes.Clear();
            }
            OnZIPCodeMatchAsyncComplete(onComplete, plFound, plCode, jurisCodes);
        }

        static private void OnZIPCodeMatchAsyncComplete([CanBeNull] Action<bool, string, JurisdictionList> onComplete, bool plFound, string plCode, JurisdictionList jurisCodes)
        {
            if (onComplete != null)
            {
                onComplete(plFound, plCode, jurisCodes);
            }
        }

        // **********************************************
        //   PriceList item/activity checks
        // **********************************************
        // Note:  these methods operate against the over-all first level PL regardless of Checkpoint

        // get item's default activity.  return string.empty if none.
        public string GetPlItemDefaultAct(string cat, string sel)
        {
            return GetDefaultActivity(cat, sel);
        }

        // inquire if an item exists on the PL
        public bool ItemExistsInPl(string cat, string sel)
        {
            if (PL == null)
                return false;

            ItemDoc item;
            return PL.GetItem(cat, sel, out item);
        }

        // inquire if an activity is supported by an itme
        public bool ItemSupportsAct(string cat, string sel, string act)
        {
            // false if not exist
            ItemDoc item;
            // Unlike ItemExistsInPl, this does not check PL for null first.
            if (!PL.GetItem(cat, sel, out item))
                return false;

            // false is act not found
            return item.ActExists(act);
        }

        // Written from LinActions' selector list: the unit price of a price-list item for one activity, as the
        // item would enter this estimate (ED.GetFromPLAsUsedInEstimate applies the estimate's parameters to the
        // price list's item), to the estimate's unit-price decimal places.
        public decimal GetUnitPrice([NotNull] ItemDoc itemDoc, string activity)
        {
            TransferItemDoc trItem = ED.GetFromPLAsUsedInEstimate(PL, 0, itemDoc, activity, ItemFlags.PLItem);
            return (decimal)trItem.GetUnitPrice(activity, ED.QuickLookup.UnitPriceDecPlaces);
        }

        /// <summary>
        /// sets the Checkpoint Price List to the project's Price List when appropriate.
        /// </summary>
        public static bool SetCheckpointPLtoPL(
            [NotNull]IXm8State xm8State,
            [NotNull] EstimateDoc estDoc,
            PriceListRecord plRec)
        {
            if (plRec == null)
                return false;

            return SetCheckpointPLtoPL(xm8State, estDoc, plRec.FendanexPricing);
        }

        public static bool SetCheckpointPLtoPL(
            [NotNull]IXm8State xm8State, 
            [NotNull]EstimateDoc estDoc, 
            bool fendanexPricing)
        {
            if (!xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.EstPromptToSetChkPtPL))
            {
                return false;
            }

            if (!fendanexPricing)
            {
                // at least for now - no need to test for chocies if not FendaNex Price List.
                return false;
            }

            PrmDoc prm = estDoc.Prm;
            // An existing checkpoint list is kept only for non-assignment estimates; assignments
            // are always set to the main price list.
            if (!string.IsNullOrEmpty(prm.CheckPointPriceList) &&
                string.IsNullOrEmpty(estDoc.Info.AsgnCode))
            {
                return false;// already have chkpnt pl
            }

            string plName = prm.PriceList;
            if (string.IsNullOrEmpty(plName)) // must have a pl first
                return false;


            prm.CheckPointPriceList = plName;
            return true;
        }//*** Postcondition:  possible Checkpoint PlCode

        /// <summary>
        /// see also BaseXactOpenPl.
        /// </summary>
        /// <param name="plCode"></param>
        /// <param name="forceFullLoad"></param>
        /// <param name="filters"></param>
        /// <param name="onOpenPriceListComplete"></param>
        public void BaseXactOpenPriceListAsync(string plCode, bool forceFullLoad, string filters, Action<PriceList, string> onOpenPriceListComplete)
        {
            // A list already open under the same name is reused unless a full load is forced; the
            // callback then runs synchronously with an empty reason.
            if (!forceFullLoad && PL != null && PL.PLDoc.PLInfo.Name == plCode)
            {
                onOpenPriceListComplete(PL, string.Empty);
                return;
            }

            //this drives "Open Global Price List"
            IPriceList plTable = ED.Xm8Tables.PriceList;
            plTable.SelectDocAsync(
                plCode,
                delegate(PLDoc priceListDoc, string reason)
                {
                    // A non-empty reason counts as failure even if a document came back.
                    if (priceListDoc == null || !string.IsNullOrEmpty(reason))
                    {
                        onOpenPriceListComplete(null, reason);
                    }
                    else
                    {
                        PriceList priceList = new PriceList(priceListDoc);
                        var filter = new PLFilterData(this.ED.Xm8State, priceListDoc.PLInfo.Name);
                        filter.FilterPriceListAsync(priceList, filter, filters, onOpenPriceListComplete);
                    }
                });
        }
    }
}
