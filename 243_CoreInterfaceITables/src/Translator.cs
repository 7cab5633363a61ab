/*
 * Maps the codes and descriptions stored in data ("real" values) to the text shown for a culture,
 * and back again, using per-culture lookup tables of type DataDisplayHashTables. SetCulture or
 * SetCultureAsync must run first: they register the instance for its culture, pick a base culture
 * (en-GB or en-US), and load the culture's table and, when the base is en-GB, the base table too.
 * English US and English Canada load nothing, so every conversion returns its input unchanged.
 * Loaded tables go into a static cache shared by all instances, while a per-instance tracking map
 * lets concurrent callers wait for one fill instead of starting another. For cultures derived from
 * the en-GB base, conversions to display pass a value through the base table and then the culture
 * table, and conversions from display run the two in the opposite order.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.CalculatorData;
using Core.Data.Res;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.PCL.Serialize;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.ResourceStrings;
using Item = Jalterel.Core.Pricelist.Extensions.Item;

namespace Core.Interface.ITables
{
    public class Translator : ITranslator
    {
        /// <summary>
        /// Static cache of loaded tables keyed by culture name, shared by every instance. The fill
        /// paths read and add entries under _ddhtLockObject. Entries are added only after a
        /// successful fill, and ResetCulture empties it.
        /// </summary>
        private static readonly Dictionary<string, DataDisplayHashTables> _dataDisplayHashTablesCache = new Dictionary<string, DataDisplayHashTables>();
        private static readonly object _ddhtLockObject = new object();

        // Each culture should have one translator instance in memory.
        private static readonly Dictionary<string, Translator> _cultureToTranslatorMap = new Dictionary<string, Translator>();


        /// <summary>
        /// Table for the current culture. When it is null, NoTranslate is true and each conversion
        /// returns its input.
        /// </summary>
        protected DataDisplayHashTables _ddht = null;
        /// <summary>
        /// Table for the base culture. It is filled only when the base culture is not English US,
        /// and the conversions consult it only while IsCultureDerivedNonUS is true.
        /// </summary>
        protected DataDisplayHashTables _ddhtInternational = null;
        /// <summary>
        /// Also the key under which this instance is registered in _cultureToTranslatorMap, so it
        /// must change only inside InitializeCultureDictionaryAndBaseCulture.
        /// </summary>
        [NotNull] private string _culture = "en-US";
        /// <summary>
        /// Set by the culture switch in InitializeCultureDictionaryAndBaseCulture to either "en-GB"
        /// or "en-US".
        /// </summary>
        private string _baseCulture = "en-US";
        /// <summary>
        /// Computed in IsFillingDataDisplayHashTableNeeded. It decides whether the base-culture
        /// table takes part in the two-stage conversions.
        /// </summary>
        private bool _isCultureDerivedNonUs;
        /// <summary>
        /// Supplies the decimal and list separators that CalcToDisplay and CalcFromDisplay swap in
        /// and out of calculation strings.
        /// </summary>
        [NotNull] private System.Globalization.CultureInfo _ci;

        /// <summary>
        /// Passed to each new DataDisplayHashTables this instance fills. ReplaceDataSet constructs
        /// an instance with null here.
        /// </summary>
        protected readonly IGlobalData _globalData;


        #region Construction

        // A translator is required to have a GlobalData, but that presents a problem for the static constructor.
        // The static constructor is called before the first instance constructor, or on first reference to a static field.
        // This constructor exists because the static assigner must not have a dependency on GlobalData.
        static Translator()
        {
            // The handler is static so it can serve a request for any culture. It finds the right
            // instance through _cultureToTranslatorMap.
            Jalterel.Core.ResourceStrings.SysLang.ReplaceDataSetLanguage += ReplaceDataSet;
        }

        /// <summary>
        /// A new instance starts untranslated: _ddht is null until SetCulture or SetCultureAsync
        /// loads a table for a culture other than English US or Canada.
        /// </summary>
        public Translator (IGlobalData globalData)
        {
            _globalData = globalData;
            _ci = SysLang.CULTURE_INFO_ENGLISH_US;
        }

        /// <summary>
        /// Copies the peer's table references and culture settings without loading anything and
        /// without registering in _cultureToTranslatorMap. The copy gets its own empty tracking
        /// map.
        /// </summary>
        public Translator ([NotNull] Translator peer)
        {
            _ddht = peer._ddht;
            _ddhtInternational = peer._ddhtInternational;
            _culture = peer._culture;
            _ci = peer._ci;
            _globalData = peer._globalData;
            _isCultureDerivedNonUs = peer._isCultureDerivedNonUs;
            _baseCulture = peer._baseCulture;
        }

        #endregion


        #region Translation Control

        protected bool NoTranslate => _ddht == null;

        public bool TranslationActive => !NoTranslate;

        public string Culture => _culture;

        public bool IsCultureDerivedNonUS => _isCultureDerivedNonUs;

        /// <summary>
        /// Steps run in order: register and pick the base culture, decide whether tables are
        /// needed, build the CultureInfo, fill the culture table, then fill the base table when the
        /// base is en-GB. For "fr-FR" the base is en-GB, so both tables load. For "ja-JP" the base
        /// is en-US, so only _ddht loads; _ddhtInternational is left as it was but is ignored
        /// because IsCultureDerivedNonUS is false. FillDdHt can block while another fill of the
        /// same culture on this instance finishes.
        /// </summary>
        public void SetCulture ([NotNull] string culture)
        {
            InitializeCultureDictionaryAndBaseCulture(culture);

            if (!IsFillingDataDisplayHashTableNeeded())
                return;

            _ci = new System.Globalization.CultureInfo(_culture);

            // FillDdHt returns null when loading fails, and that null turns translation off for
            // this instance.
            DataDisplayHashTables newDdht = FillDdHt(_culture);
            _ddht = newDdht;

            if (SysLang.IsEnglishUS(_baseCulture))
                return;

            DataDisplayHashTables newDdhtInternational = FillDdHt(_baseCulture);
            _ddhtInternational = newDdhtInternational;
        }

        /// <summary>
        /// Performs the same steps as SetCulture, but assigns the tables inside completion
        /// callbacks, so the previous tables stay in use until each fill finishes. onComplete runs
        /// at once when no tables are needed; otherwise it runs after the culture fill, or after
        /// the base fill when that is also needed. The callbacks run on whatever thread completes
        /// the fill.
        /// </summary>
        public void SetCultureAsync([NotNull] string culture, Action onComplete)
        {
            InitializeCultureDictionaryAndBaseCulture(culture);

            if (!IsFillingDataDisplayHashTableNeeded())
            {
                onComplete?.Invoke();
                return;
            }

            _ci = new System.Globalization.CultureInfo(_culture);

            // The base table is requested only after the culture table arrives, so _ddht is
            // already set when onComplete eventually runs.
            FillDdHtAsync(_culture, ddht => {
                _ddht = ddht;

                if (SysLang.IsEnglishUS(_baseCulture)) {
                    SysAction.RunAction(onComplete);
                    return;
                }

                FillDdHtAsync(_baseCulture, ddhtInternational => {
                    _ddhtInternational = ddhtInternational;
                    SysAction.RunAction(onComplete);
                });
            });
        }

        /// <summary>
        /// Under the map lock, the old key is removed only if it points at this instance, so
        /// another translator registered for that culture keeps its entry. The new culture is added
        /// only if no translator holds it yet, so the first instance registered for a culture keeps
        /// the slot. The fourteen cultures listed below get the en-GB base; every other name,
        /// including "en-US", "en-CA" and unknown names, gets en-US.
        /// </summary>
        private void InitializeCultureDictionaryAndBaseCulture(string culture)
        {
            lock (_cultureToTranslatorMap)
            {
                if (_cultureToTranslatorMap.TryGetValue(_culture, out Translator test) && test == this)
                {
                    _cultureToTranslatorMap.Remove(_culture); // remove outdated key
                }

                _culture = culture;
                if (!_cultureToTranslatorMap.ContainsKey(_culture))
                {
                    _cultureToTranslatorMap.Add(_culture, this); // add translator to the collections of all created translators
                }
            }

            switch (_culture)
            {
                case "en-GB":
                case "en-IE":
                case "nl-NL":
                case "nl-BE":
                case "en-AU":
                case "en-NZ":
                case "fr-FR":
                case "fr-CH":
                case "fr-BE":
                case "de-DE":
                case "de-AT":
                case "de-CH":
                case "pt-BR":
                case "es-ES":
                    _baseCulture = "en-GB";
                    break;
                default: _baseCulture = "en-US"; break;
            }
        }

        /// <summary>
        /// The flag is worked out first: "de-DE" gives true because its base is en-GB, while
        /// "en-GB" itself, "en-IE" and any culture on the en-US base give false. English US and
        /// English Canada then clear both tables, select the matching fixed CultureInfo and return
        /// false, so the callers skip filling.
        /// </summary>
        private bool IsFillingDataDisplayHashTableNeeded()
        {
            _isCultureDerivedNonUs = _culture != "en-GB" && _culture != "en-IE" && _baseCulture != "en-US";

            if (SysLang.IsEnglishUS(_culture))
            {
                _ddht = null;
                _ddhtInternational = null;
                _ci = SysLang.CULTURE_INFO_ENGLISH_US;
                _isCultureDerivedNonUs = false;
                return false;
            }
            if (SysLang.IsEnglishCA(_culture))
            {
                _ddht = null;
                _ddhtInternational = null;
                _ci = SysLang.CULTURE_INFO_ENGLISH_CA;
                _isCultureDerivedNonUs = false;
                return false;
            }

            return true;
        }


        /// <summary>
        /// Guards _fillingTrackingMap. FillDdHt and FillDdHtAsync hold this lock while they take a
        /// fillingObject's lock, so the two locks are always taken in that order.
        /// </summary>
        private readonly object _fillingTrackingLock = new object();
        /// <summary>
        /// Per-instance record of fills, one entry per culture, created when a fill starts and kept
        /// after it finishes so later calls reuse the stored result. Because it is not static, only
        /// calls on the same instance are merged. Other instances share results through the static
        /// cache.
        /// </summary>
        private readonly Dictionary<string, DdhtFillingObject> _fillingTrackingMap = new Dictionary<string, DdhtFillingObject>();

        /// <summary>
        /// Tracks one culture's fill. Callers that arrive while IsFilling is true subscribe to
        /// CultureDdhtFilled, and the stored FilledDDHT answers callers that arrive later.
        /// </summary>
        private class DdhtFillingObject
        {
            internal DdhtFillingObject()
            {
                IsFilling = true;
            }

            internal bool IsFilling { get; private set; }
            internal DataDisplayHashTables FilledDDHT { get; private set; }
            internal event Action<DataDisplayHashTables> CultureDdhtFilled;
            /// <summary>
            /// Stores the result and clears IsFilling under the object's lock, so a caller checking
            /// IsFilling under the same lock either subscribes in time or sees the finished value.
            /// The subscriber list is taken and cleared in the same step, so each handler runs
            /// once. The handlers are invoked after the lock is released.
            /// </summary>
            internal void OnCultureDdhtFilled(DataDisplayHashTables ddht)
            {
                Action<DataDisplayHashTables> onCultureFilled;
                lock (this)
                {
                    FilledDDHT = ddht;
                    IsFilling = false;
                    onCultureFilled = CultureDdhtFilled;
                    CultureDdhtFilled = null;
                }
            
                SysAction.RunAction(onCultureFilled, ddht);
            }
        }

        /// <summary>
        /// Three cases, in order. If this instance already tracks the culture, it returns the
        /// stored result when finished, which can be null after a failed load, or waits when a fill
        /// is in progress. Otherwise it registers a new tracking entry and uses the static cache
        /// when it holds the culture. Failing both, it loads the table from the language data.
        /// </summary>
        private DataDisplayHashTables FillDdHt(string culture)
        {
            System.Threading.AutoResetEvent sem = null;
            DataDisplayHashTables ddht = null;

            // first, we manage the case if we check if the culture has started filling the ddht
            lock (_fillingTrackingLock)
            {
                if (_fillingTrackingMap.TryGetValue(culture, out DdhtFillingObject fillingObject))
                {
                    lock (fillingObject)
                    {
                        if (!fillingObject.IsFilling)
                            return fillingObject.FilledDDHT;

                        // Rare case, wait for the refill to be done
                        sem = new System.Threading.AutoResetEvent(false);
                        // The handler is added under the fillingObject lock while IsFilling is
                        // true, so the later OnCultureDdhtFilled call is guaranteed to see it and
                        // signal the event.
                        fillingObject.CultureDdhtFilled += (dataDisplayHashTables) =>
                                                           {
                                                               ddht = dataDisplayHashTables;
                                                               sem.Set();
                                                           };
                    }
                }
                else
                {
                    fillingObject = new DdhtFillingObject();
                    _fillingTrackingMap.Add(culture, fillingObject);
                }
            }

            // The wait happens after _fillingTrackingLock is released. The filling thread must
            // take that lock in OnDDHTFilled, so waiting inside it would deadlock.
            if (sem != null)
            {
                // Blocks with no timeout until the filling call runs OnCultureDdhtFilled.
                sem.WaitOne();
                return ddht;
            }

            // Second and normal case, we check if the culture has already been filled
            bool wasFilledAlready;
            DataDisplayHashTables filledDDHT;
            lock (_ddhtLockObject)
            {
                wasFilledAlready = _dataDisplayHashTablesCache.TryGetValue(culture, out filledDDHT);
            }

            // A cache hit must still complete the tracking entry created above. Otherwise a later
            // call would find IsFilling true and wait for a signal that never comes.
            if (wasFilledAlready)
            {
                OnDDHTFilled(culture, filledDDHT);
                return filledDDHT;
            }

            // third case, we need to fill the culture ddht
            DataDisplayHashTables ddhtToFill = new DataDisplayHashTables(_globalData);
            // FillFromLanguage reports whether the table loaded, and that result decides what
            // AfterFillingFromLanguage keeps.
            bool ddhtWasFilled = ddhtToFill.FillFromLanguage(culture);
            return AfterFillingFromLanguage(culture, ddhtWasFilled, ddhtToFill);
        }

        /// <summary>
        /// Follows the same three cases as FillDdHt, but delivers the table through OnComplete. A
        /// new tracking entry subscribes OnComplete, so the completion raised through OnDDHTFilled
        /// reaches it. A fill in progress subscribes OnComplete as well. A finished entry hands
        /// OnComplete its stored table at once.
        /// </summary>
        private void FillDdHtAsync(string culture, Action<DataDisplayHashTables> OnComplete)
        {
            // first, we manage the case if we check if the culture has started filling the ddht
            lock (_fillingTrackingLock)
            {
                if (_fillingTrackingMap.TryGetValue(culture, out DdhtFillingObject fillingObject))
                {
                    lock (fillingObject)
                    {
                        if (fillingObject.IsFilling)
                        {
                            // Rare case, wait for the refill to be done
                            fillingObject.CultureDdhtFilled += OnComplete;
                            return;
                        }
                    }

                    SysAction.RunAction(OnComplete, fillingObject.FilledDDHT);
                }
                else
                {
                    fillingObject = new DdhtFillingObject();
                    // OnComplete is subscribed before the entry is added and while the tracking
                    // lock is held, so no completion can fire before it is attached.
                    fillingObject.CultureDdhtFilled += OnComplete;
                    _fillingTrackingMap.Add(culture, fillingObject);
                }
            }


            // Second and normal case, we check if the culture has already been filled
            bool wasFilledAlready;
            DataDisplayHashTables filledDDHT;
            lock (_ddhtLockObject)
            {
                wasFilledAlready = _dataDisplayHashTablesCache.TryGetValue(culture, out filledDDHT);
            }

            if (wasFilledAlready)
            {
                OnDDHTFilled(culture, filledDDHT);
                return;
            }

            // third case, we need to fill the culture ddht
            DataDisplayHashTables ddhtToFill = new DataDisplayHashTables(_globalData);
            // The callback hands the result to AfterFillingFromLanguage, which caches the table
            // and fires the tracking object that invokes OnComplete.
            ddhtToFill.FillFromLanguageAsync(culture, wasFilled => {
                AfterFillingFromLanguage(culture, wasFilled, ddhtToFill);
            });
        }

        /// <summary>
        /// On failure, this instance's tables are both cleared and null is reported to waiters. On
        /// success, if the cache already holds the culture, the cached table is kept and the new
        /// one is dropped, so all users end up sharing one table per culture. Waiters are notified
        /// in both cases.
        /// </summary>
        private DataDisplayHashTables AfterFillingFromLanguage(string culture, bool wasFilled, DataDisplayHashTables ddht)
        {
            DataDisplayHashTables filledDDHT;
            if (!wasFilled)
            {
                _ddht = null;
                _ddhtInternational = null;
                filledDDHT = null;
            }
            else
            {
                lock (_ddhtLockObject)
                {
                    if (!_dataDisplayHashTablesCache.TryGetValue(culture, out filledDDHT))
                    {
                        _dataDisplayHashTablesCache.Add(culture, ddht);
                        filledDDHT = ddht;
                    }
                }
            }
            
            OnDDHTFilled(culture, filledDDHT);

            return filledDDHT;
        }

        /// <summary>
        /// Looks up the entry under the tracking lock but fires it outside, so handlers run without
        /// holding _fillingTrackingLock.
        /// </summary>
        private void OnDDHTFilled(string culture, DataDisplayHashTables ddht)
        {
            DdhtFillingObject fillingObject;
            lock (_fillingTrackingLock)
            {
                _fillingTrackingMap.TryGetValue(culture, out fillingObject);
            }

            fillingObject?.OnCultureDdhtFilled(ddht);
        }

        /// <summary>
        /// Clears the shared cache for every translator and drops this translator's finished
        /// tracking entries, then reloads the current culture.
        /// </summary>
        public void ResetCulture()
        {
            _dataDisplayHashTablesCache.Clear();
            lock (_fillingTrackingLock)
            {
                // Only finished entries are removed. Entries still filling are kept so their
                // subscribers are still notified when the fill completes.
                var finishedCultures = new List<string>();
                foreach (var entry in _fillingTrackingMap)
                {
                    if (!entry.Value.IsFilling)
                        finishedCultures.Add(entry.Key);
                }
                foreach (string finishedCulture in finishedCultures)
                    _fillingTrackingMap.Remove(finishedCulture);
            }
            // With the cache emptied, this reload reads the current culture's tables from the
            // language data again.
            SetCulture(Cultures.Current);
        }

        #endregion


        /// <summary>
        /// Returns the input when translation is off or nonEnglishBase is true. The special
        /// not-translated user-category constant maps to RS.CORE_USR before the Cats table is
        /// consulted.
        /// </summary>
        [NotNull] public string CatCodeToDisplay ([NotNull] string realCat, bool nonEnglishBase)
        {
            if (NoTranslate || nonEnglishBase)
                return realCat;

            if (realCat == Jalterel.Core.ResourceStrings.General.RS.USR_NOT_TRANSLATED)
                return RS.CORE_USR;

            return _ddht.Cats.RealToDisplay(realCat);
        }

        /// <summary>
        /// Mirrors CatCodeToDisplay: RS.CORE_USR goes back to the not-translated user-category
        /// constant, and other codes go through the Cats table.
        /// </summary>
        [NotNull] public string CatCodeFromDisplay ([NotNull] string dispCat, bool nonEnglishBase)
        {
            if (NoTranslate || nonEnglishBase)
                return dispCat;

            if (dispCat == RS.CORE_USR)
                return Jalterel.Core.ResourceStrings.General.RS.USR_NOT_TRANSLATED;

            return _ddht.Cats.DisplayToReal(dispCat);
        }

        /// <summary>
        /// A null description passes through. The not-translated user-defined-items text maps to
        /// RS.CORE_USER_DEFINED_ITEMS, and any other text is looked up in the Descs table.
        /// </summary>
        [CanBeNull] public string CatDescToDisplay (string realCat, string realDesc, bool nonEnglishBase)
        {
            if (NoTranslate || realDesc == null || nonEnglishBase)
                return realDesc;

            if (realDesc == RS.USER_DEFINED_ITEMS_NOT_TRANSLATED)
                return RS.CORE_USER_DEFINED_ITEMS;
            else
                return _ddht.Descs.RealToDisplay(realDesc);
        }

        /// <summary>
        /// Unlike the conversions around it, this translates only when nonEnglishBase is true and
        /// tables are loaded. Otherwise it returns the plain "USR".
        /// </summary>
        public string GetUserDefinedCategory (bool nonEnglishBase)
        {
            return NoTranslate || !nonEnglishBase ? "USR" : _ddht.Cats.RealToDisplay("USR");
        }

        /// <summary>
        /// Selectors are translated as part of a full item code. The category and selector are
        /// joined, looked up in the Items table, and the display selector is split back out. By the
        /// misc check nonEnglishBase is known to be false, so GetMiscSelector returns "MISC" and
        /// "MISC" maps to MiscSelCodeToDisplay.
        /// </summary>
        public string SelCodeToDisplay (string realCat, string realSel, bool nonEnglishBase)
        {
            if (NoTranslate || string.IsNullOrEmpty(realSel) || nonEnglishBase)
                return realSel;

            if (realSel == GetMiscSelector(nonEnglishBase))
                return MiscSelCodeToDisplay;

            string realItemCode = Item.BuildCode(realCat, realSel);
            string displayItemCode = _ddht.Items.RealToDisplay(realItemCode);

            Item.ExtractCodePieces(displayItemCode, out string displayCat, out string displaySel);
            return displaySel;
        }

        /// <summary>
        /// Reverses SelCodeToDisplay. The category passed in is joined with the display selector
        /// before the Items lookup. The translated misc selector maps back to
        /// GetMiscSelector(false), which is "MISC".
        /// </summary>
        public string SelCodeFromDisplay(string realCat, string dispSel, bool nonEnglishBase)
        {
            if (NoTranslate || string.IsNullOrEmpty(dispSel) || nonEnglishBase)
                return dispSel;

            if (dispSel == MiscSelCodeToDisplay)
                return GetMiscSelector(nonEnglishBase);

            string dispItemCode = Item.BuildCode(realCat, dispSel);
            string realItemCode = _ddht.Items.DisplayToReal(dispItemCode);

            Item.ExtractCodePieces(realItemCode, out realCat, out string realSel);
            return realSel;
        }

        public string MiscSelCodeToDisplay => TranslateMiscSelCodeToDisplay("MISC");

        /// <summary>
        /// Performs a two-stage lookup: the base-culture MiscSels table first for derived cultures,
        /// then the culture's own table.
        /// </summary>
        private string TranslateMiscSelCodeToDisplay ([NotNull] string realCode)
        {
            if (NoTranslate)
                return realCode;

            string codeBeingTranslated = realCode;
            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                codeBeingTranslated = _ddhtInternational.MiscSels.RealToDisplay(codeBeingTranslated);
            }
            return _ddht.MiscSels.RealToDisplay(codeBeingTranslated);
        }

        /// <summary>
        /// Returns "MISC" unless translation is on and nonEnglishBase is true, in which case it
        /// returns the translated misc selector.
        /// </summary>
        public string GetMiscSelector(bool nonEnglishBase)
        {
            return (NoTranslate || !nonEnglishBase) ? "MISC" : MiscSelCodeToDisplay;
        }

        /// <summary>
        /// Splits the item code, translates each piece and rejoins them. SelCodeToDisplay receives
        /// the real category, because the Items table is keyed by real codes.
        /// </summary>
        public string ItemCodeToDisplay ([NotNull] string realItemCode, bool nonEnglishBase)
        {
            Item.ExtractCodePieces(realItemCode, out string realCat, out string realSel);
            return Item.BuildCode(CatCodeToDisplay(realCat,nonEnglishBase), SelCodeToDisplay(realCat,realSel,nonEnglishBase));
        }

        /// <summary>
        /// The description is looked up in the shared Descs table by its text alone.
        /// </summary>
        [NotNull] public string ItemDescToDisplay(string realCat, string realSel, [NotNull] string realDesc, bool nonEnglishBase)
        {
            return (NoTranslate || nonEnglishBase) ? realDesc : _ddht.Descs.RealToDisplay(realDesc);
        }

        [NotNull] public string ItemDescFromDisplay(string realCat, string realSel, [NotNull] string dispDesc, bool nonEnglishBase)
        {
            return (NoTranslate || nonEnglishBase) ? dispDesc : _ddht.Descs.DisplayToReal(dispDesc);
        }

        /// <summary>
        /// This and the five definition methods below share one pattern: null or an untranslated
        /// state returns the input, and otherwise the text goes through the Descs table.
        /// </summary>
        public string ItemActDefnNotesToDisplay (string realCat, string realSel, string realAct, string realDefnNotes, bool nonEnglishBase)
        {
            return (NoTranslate || realDefnNotes == null || nonEnglishBase) ? realDefnNotes : _ddht.Descs.RealToDisplay(realDefnNotes);
        }

        public string ItemActDefnIncludedToDisplay (string realCat, string realSel, string realAct, string realDefnIncluded, bool nonEnglishBase)
        {
            return (NoTranslate || realDefnIncluded == null || nonEnglishBase) ? realDefnIncluded : _ddht.Descs.RealToDisplay(realDefnIncluded);
        }

        public string ItemActDefnExcludedToDisplay (string realCat, string realSel, string realAct, string realDefnExcluded, bool nonEnglishBase)
        {
            return (NoTranslate || realDefnExcluded == null || nonEnglishBase) ? realDefnExcluded : _ddht.Descs.RealToDisplay(realDefnExcluded);
        }

        public string ItemActDefnQualityToDisplay (string realCat, string realSel, string realAct, string realDefnQuality, bool nonEnglishBase)
        {
            return (NoTranslate || realDefnQuality == null || nonEnglishBase) ? realDefnQuality : _ddht.Descs.RealToDisplay(realDefnQuality);
        }

        public string ItemActDefnReferenceToDisplay (string realCat, string realSel, string realAct, string realDefnReference, bool nonEnglishBase)
        {
            return (NoTranslate || realDefnReference == null || nonEnglishBase) ? realDefnReference : _ddht.Descs.RealToDisplay(realDefnReference);
        }

        public string ItemActDefnGreenToDisplay (string realCat, string realSel, string realAct, string realDefnGreen, bool nonEnglishBase)
        {
            return (NoTranslate || realDefnGreen == null || nonEnglishBase) ? realDefnGreen : _ddht.Descs.RealToDisplay(realDefnGreen);
        }

        /// <summary>
        /// Act codes use only the culture table; the base-culture table is not consulted.
        /// </summary>
        public string ActCodeToDisplay (string realAct)
        {
            return (NoTranslate || realAct == null) ? realAct : _ddht.Acts.RealCodeToDisplay(realAct);
        }

        public string ActDescToDisplay ([NotNull] string realAct, string realDesc)
        {
            return (NoTranslate || realDesc == null) ? realDesc : _ddht.Acts.RealDescToDisplay(realAct, realDesc);
        }

        /// <summary>
        /// For "de-DE", a unit code goes through the en-GB Units table first, and its result is
        /// then looked up in the de-DE table.
        /// </summary>
        public string UnitCodeToDisplay (string realUnit, bool nonEnglishBasedPL)
        {
            if (NoTranslate || realUnit == null || nonEnglishBasedPL)
                return realUnit;

            string newUnit = realUnit;

            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                newUnit = _ddhtInternational.Units.RealCodeToDisplay(newUnit);
            }

            return _ddht.Units.RealCodeToDisplay(newUnit);
        }

        /// <summary>
        /// The description lookup at each stage is keyed by that stage's unit code. So the base
        /// stage uses the real unit and then converts the code, letting the culture stage use the
        /// base-culture code.
        /// </summary>
        public string UnitDescToDisplay ([NotNull] string realUnit, string realDesc, bool nonEnglishBasedPL)
        {
            if (NoTranslate || realDesc == null || nonEnglishBasedPL)
                return realDesc;

            string newDesc = realDesc;
            string newUnit = realUnit;

            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                newDesc = _ddhtInternational.Units.RealDescToDisplay(realUnit, newDesc);
                newUnit = _ddhtInternational.Units.RealCodeToDisplay(realUnit);
            }

            return _ddht.Units.RealDescToDisplay(newUnit, newDesc);
        }

        /// <summary>
        /// Accepts only letters, then digits, then letters to the end. "F12SF" gives "F", 12 and
        /// "SF" and returns true. "F12" fails for lack of trailing letters, and "F1S2" fails at the
        /// final '2'. The leading letters may be empty, so "12SF" gives "", 12 and "SF".
        /// </summary>
        private static bool IsAlphaNumAlphaVar ([NotNull] string var, out string piece1, out int piece2, out string piece3)
        {
            piece1 = "";
            piece2 = 0;
            piece3 = "";

            int i = 0;
            int max = var.Length;

            while (i < max && char.IsLetter(var, i))
            {
                piece1 += var[i];
                ++i;
            }
            if (i >= max || !char.IsNumber(var, i))
                return false;

            string num = "";
            while (i < max && char.IsNumber(var, i))
            {
                num += var[i];
                ++i;
            }
            if (i >= max || !char.IsLetter(var, i))
                return false;

            SysConvert.StringToInt(num, ref piece2);

            while (i < max && char.IsLetter(var, i))
            {
                piece3 += var[i];
                ++i;
            }
            return i >= max;
        }

        /// <summary>
        /// Each stage tries the exact name first and then the uppercase name, keeping the uppercase
        /// result only when that lookup changed it. If the final result differs from the input, it
        /// is returned. Otherwise a face variable of the form F&lt;n&gt;SF or F&lt;n&gt;SQ is
        /// rebuilt: "f3sq" becomes RS.FACE_VARIABLE_PREFIX + "3" + VarCodeToDisplay("SQ"). The
        /// recursive call on "SQ" ends because it has no digits.
        /// </summary>
        [NotNull] public string VarCodeToDisplay ([NotNull] string realVar)
        {
            if (NoTranslate)
                return realVar;

            string internationalVar = realVar;
            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                internationalVar = _ddhtInternational.Vars.RealToDisplay(internationalVar);
                if (internationalVar.Equals(realVar))
                {
                    string upperVar = _ddhtInternational.Vars.RealToDisplay(realVar.ToUpper());
                    if (!upperVar.Equals(realVar.ToUpper()))
                        internationalVar = upperVar;
                }
            }

            string displayVar = _ddht.Vars.RealToDisplay(internationalVar);
            if (displayVar.Equals(internationalVar))
            {
                string upperVar = _ddht.Vars.RealToDisplay(displayVar.ToUpper());
                if (!upperVar.Equals(displayVar.ToUpper()))
                    displayVar = upperVar;
            }

            // A changed name means a table matched, so the face-variable pattern is tried only for
            // names no table knows.
            if (!displayVar.Equals(realVar))
                return displayVar;

            {
                string prefix;
                int i;
                string alpha;
                if (IsAlphaNumAlphaVar(realVar.ToUpper(), out prefix, out i, out alpha) &&
                    prefix == "F")
                {
                    if (alpha == "SF" || alpha == "SQ")
                        return RS.FACE_VARIABLE_PREFIX + i.ToString() + VarCodeToDisplay(alpha);
                }
            }

            return realVar;
        }

        /// <summary>
        /// Reverses VarCodeToDisplay, with the culture table first and then the base-culture table,
        /// each using the same uppercase fallback. The face-variable pattern must start with
        /// RS.FACE_VARIABLE_PREFIX and end in the display form of SF or SQ, and it is rebuilt as
        /// "F" + n + the real suffix.
        /// </summary>
        public string VarCodeFromDisplay (string dispVar)
        {
            if (NoTranslate || dispVar == null)
                return dispVar;

            string realVar1 = _ddht.Vars.DisplayToReal(dispVar);
            if (realVar1.Equals(dispVar))
            {
                string upperVar = _ddht.Vars.DisplayToReal(realVar1.ToUpper());
                if (!upperVar.Equals(realVar1.ToUpper()))
                    realVar1 = upperVar;
            }

            string realVar2 = realVar1;
            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                realVar2 = _ddhtInternational.Vars.DisplayToReal(realVar2);
                if (realVar2.Equals(realVar1))
                {
                    string upperVar = _ddhtInternational.Vars.DisplayToReal(realVar2.ToUpper());
                    if (!upperVar.Equals(realVar2.ToUpper()))
                        realVar2 = upperVar;
                }
            }

            if (!realVar2.Equals(dispVar))
                return realVar2;

            {
                string prefix;
                int i;
                string alpha;
                if (IsAlphaNumAlphaVar(dispVar.ToUpper(), out prefix, out i, out alpha) &&
                    prefix == RS.FACE_VARIABLE_PREFIX)
                {
                    if (alpha == VarCodeToDisplay("SF") || alpha == VarCodeToDisplay("SQ"))
                        return "F" + i.ToString() + VarCodeFromDisplay(alpha);
                }
            }

            return dispVar;
        }

        /// <summary>
        /// Builds a new collection and leaves the input untouched. Only button names are
        /// translated; tooltips and types are copied unchanged. A null collection passes through.
        /// </summary>
        public VarButtons VarButtonsToDisplay(VarButtons realVarButtons)
        {
            if (NoTranslate || realVarButtons == null)
                return realVarButtons;

            VarButtons dispVarButtons = new VarButtons();
            for (int i = 0, numButtons = realVarButtons.Count;
                 i < numButtons;
                 ++i)
            {
                VarButton button = realVarButtons[i];
                var varDisp = VarCodeToDisplay(button.Name);
                var toolTip = button.ToolTip;
                VarButton buttonDisp = new VarButton(varDisp, toolTip, button.Type);
                dispVarButtons.Add(buttonDisp);
            }
            return dispVarButtons;
        }

        /// <summary>
        /// The Cmps table is keyed by a one-character division prefix plus the code, and "H" is
        /// looked up under "L". Substring(1) drops that first character from the result. For
        /// division "H" and code "X", the key is "LX".
        /// </summary>
        public string CmpCodeToDisplay (string div, string realCmp, bool nonEnglishBasedPL)
        {
            if (NoTranslate || realCmp == null || nonEnglishBasedPL)
                return realCmp;

            if (div == "H")
                div = "L";

            return _ddht.Cmps.RealToDisplay($"{div}{realCmp}").Substring(1);
        }

        /// <summary>
        /// Mirrors CmpCodeToDisplay, using the same "H" to "L" prefix substitution and removing the
        /// first character afterwards.
        /// </summary>
        public string CmpCodeFromDisplay (string div, string dispCmp, bool nonEnglishBasedPL)
        {
            if (NoTranslate || dispCmp == null || nonEnglishBasedPL)
                return dispCmp;

            if (div == "H")
                div = "L";

            return _ddht.Cmps.DisplayToReal($"{div}{dispCmp}").Substring(1);
        }

        public string CmpDescToDisplay (string div, string realCmp, string realDesc, bool nonEnglishBasedPL)
        {
            return (NoTranslate || realDesc == null || nonEnglishBasedPL) ? realDesc : _ddht.Descs.RealToDisplay(realDesc);
        }

        /// <summary>
        /// Sales-tax descriptions use only the culture table.
        /// </summary>
        [CanBeNull] public string SalesTaxDescToDisplay (string realDesc, bool nonEnglishBasedPL)
        {
            return (NoTranslate || realDesc == null || nonEnglishBasedPL) ? realDesc : _ddht.SalesTaxes.RealToDisplay(realDesc);
        }

        /// <summary>
        /// Does not depend on the loaded tables, so it works even with translation off. Matching is
        /// case-insensitive through ToUpper, so "emergency" gives RS.EMERGENCY, and unknown types
        /// come back exactly as given.
        /// </summary>
        public string JobTypeToDisplay (string jobType)
        {
            if (string.IsNullOrEmpty(jobType))
                return jobType;

            switch (jobType.ToUpper())
            {
                case "GENERAL":
                    return RS.GENERAL;
                case "EMERGENCY":
                    return RS.EMERGENCY;
                case "CONTENTS":
                    return RS.JOB_TYPE_CONTENTS;
                default:
                    return jobType; 
            }
        }

        /// <summary>
        /// The phase ID, as a decimal string, is the key for the description lookup at each stage.
        /// </summary>
        public string PhaseDescToDisplay (int phaseID, string realDesc)
        {
            if (NoTranslate || realDesc == null)
                return realDesc;

            string phaseCode = phaseID.ToString();
            string newDesc = realDesc;

            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                newDesc = _ddhtInternational.Phases.RealDescToDisplayIgnoreMatch(phaseCode, newDesc);
            }

            return _ddht.Phases.RealDescToDisplayIgnoreMatch(phaseCode, newDesc);
        }

        /// <summary>
        /// RealToDisplay updates the code and description together by reference. The culture stage
        /// reads the base stage's outputs from the same variables and writes its results back into
        /// them. Only the code is returned.
        /// </summary>
        public string TOLCodeToDisplay (string realTOL, string realDesc)
        {
            if (NoTranslate || realTOL == null)
                return realTOL;
            string newTOL = realTOL;
            string newDesc = realDesc;
            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                _ddhtInternational.Tols.RealToDisplay(realTOL, realDesc, ref newTOL, ref newDesc);
            }
            _ddht.Tols.RealToDisplay(newTOL, newDesc, ref newTOL, ref newDesc);
            return newTOL;
        }

        /// <summary>
        /// Runs the culture table first and the base-culture table second, passing the code and
        /// description as a pair at each stage. It returns the real code.
        /// </summary>
        public string TOLCodeFromDisplay (string dispTOL, string dispDesc)
        {
            if (NoTranslate || dispTOL == null)
                return dispTOL;
            string newTOL;
            string newDesc;
            _ddht.Tols.DisplayToReal(dispTOL, dispDesc, out newTOL, out newDesc);
            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                _ddhtInternational.Tols.DisplayToReal(newTOL, newDesc, out newTOL, out newDesc);
            }
            return newTOL;
        }

        /// <summary>
        /// Uses the same two-stage pair conversion as TOLCodeToDisplay, but returns the
        /// description.
        /// </summary>
        public string TOLDescToDisplay ([NotNull] string realTOL, string realDesc)
        {
            if (NoTranslate || realDesc == null)
                return realDesc;

            string newDesc = realDesc;
            string newTOL = realTOL;

            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                _ddhtInternational.Tols.RealToDisplay(realTOL, realDesc, ref newTOL, ref newDesc);
            }

            _ddht.Tols.RealToDisplay(newTOL, newDesc, ref newTOL, ref newDesc);

            return newDesc;
        }

        /// <summary>
        /// Uses the same pair conversion as TOLCodeFromDisplay, but returns the real description.
        /// </summary>
        public string TOLDescFromDisplay ([NotNull] string dispTOL, string dispDesc)
        {
            if (NoTranslate || dispDesc == null)
                return dispDesc;

            _ddht.Tols.DisplayToReal(dispTOL, dispDesc, out string newTOL, out string newDesc);
            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                _ddhtInternational.Tols.DisplayToReal(newTOL, newDesc, out newTOL, out newDesc);
            }

            return newDesc;
        }


        public string CoverageDescToDisplay (string realDesc)
        {
            if (NoTranslate || realDesc == null)
                return realDesc;

            string newDesc = realDesc;

            // Coverages may be absent from a table, so both are checked before use.
            if (_ddhtInternational != null && _ddhtInternational.Coverages != null && IsCultureDerivedNonUS)
            {
                newDesc = _ddhtInternational.Coverages.RealToDisplay(newDesc);
            }

            if (_ddht != null && _ddht.Coverages != null)
            {
                newDesc = _ddht.Coverages.RealToDisplay(newDesc);
            }

            return newDesc;
        }

        public string CoverageDescFromDisplay (string dispDesc)
        {
            if (NoTranslate || (dispDesc == null))
                return dispDesc;

            // Runs the culture table first, when it has coverages, and then the base-culture table
            // for derived cultures.
            string newDesc = dispDesc;
            if (_ddht.Coverages != null)
                newDesc = _ddht.Coverages.DisplayToReal(newDesc);

            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                newDesc = _ddhtInternational.Coverages.DisplayToReal(newDesc);
            }

            return newDesc;
        }

        // Group descriptions can be framing, framing 1, framing 2, framing 3, etc.
        public string GrpDescToDisplay (string realDesc)
        {
            if (NoTranslate || realDesc == null)
                return realDesc;

            // Lookups use lowercase text, and the WithNumericSuffix methods handle names such as
            // "framing 2". If the result matches the input ignoring case, the caller's own casing
            // is kept, so "Framing 2" with no entry comes back as "Framing 2".
            string newDesc = realDesc.ToLower();

            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                newDesc = _ddhtInternational.Grps.RealToDisplayWithNumericSuffix(newDesc);
                newDesc = newDesc.ToLower();

            }

            newDesc = _ddht.Grps.RealToDisplayWithNumericSuffix(newDesc);

            if (string.Compare(newDesc, realDesc, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return newDesc;
            }

            return realDesc;
        }

        public string GrpDescFromDisplay(string dispDesc)
        {
            if (NoTranslate || dispDesc == null)
                return dispDesc;

            // Mirrors GrpDescToDisplay in reverse order: lowercase, culture table, lowercase
            // again, then base-culture table. It returns the input's casing when nothing changed.
            string newDesc = dispDesc.ToLower();

            newDesc = _ddht.Grps.DisplayToRealWithNumericSuffix(newDesc);

            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                newDesc = newDesc.ToLower();

                newDesc = _ddhtInternational.Grps.DisplayToRealWithNumericSuffix(newDesc);
            }

            if (string.Compare(newDesc, dispDesc, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return newDesc;
            }

            return dispDesc;
        }

        /// <summary>
        /// Macro codes pass through the base-culture table for derived cultures and then through
        /// the culture table.
        /// </summary>
        public string MacroCodeToDisplay (string realCode)
        {
            if (NoTranslate || realCode == null)
                return realCode;

            string newMacro = realCode;
            
            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                newMacro = _ddhtInternational.Macros.RealCodeToDisplay(newMacro);
            }

            return _ddht.Macros.RealCodeToDisplay(newMacro);
        }

        public string PhoneTypeDescToDisplay (string realDesc)
        {
            if (NoTranslate || realDesc == null)
                return realDesc;
            string newDesc = realDesc;
            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                newDesc = _ddhtInternational.PhoneTypes.RealToDisplay(newDesc);
            }
            return _ddht.PhoneTypes.RealToDisplay(newDesc);
        }

        /// <summary>
        /// Passes the text through the culture table and then the base-culture table, reversing
        /// PhoneTypeDescToDisplay.
        /// </summary>
        [NotNull] public string PhoneTypeDescFromDisplay ([NotNull] string dispDesc)
        {
            if (NoTranslate)
                return dispDesc;
            string newDesc = dispDesc;
            newDesc = _ddht.PhoneTypes.DisplayToReal(newDesc);
            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                newDesc = _ddhtInternational.PhoneTypes.DisplayToReal(newDesc);
            }
            return newDesc;
        }

        public string SuppReasonsDescToDisplay (string realDesc)
        {
            if (NoTranslate || realDesc == null)
                return realDesc;
            string newDesc = realDesc;
            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                newDesc = _ddhtInternational.SuppReasons.RealToDisplay(newDesc);
            }
            return _ddht.SuppReasons.RealToDisplay(newDesc);
        }


        public string SketchTemplateDescToDisplay (string realDesc)
        {
            if (NoTranslate || (realDesc == null))
                return realDesc;

            string newDesc = realDesc;

            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                newDesc = _ddhtInternational.SketchTemplates.RealToDisplay(newDesc);
            }
            return _ddht.SketchTemplates.RealToDisplay(newDesc);
        }

        /// <summary>
        /// Runs the culture table first and the base-culture table second, reversing
        /// SketchTemplateDescToDisplay.
        /// </summary>
        public string SketchTemplateDescFromDisplay ([CanBeNull] string dispDesc)
        {
            if (NoTranslate || dispDesc == null)
                return dispDesc;

            string newDesc = dispDesc;

            newDesc = _ddht.SketchTemplates.DisplayToReal(newDesc);
            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                newDesc = _ddhtInternational.SketchTemplates.DisplayToReal(newDesc);
            }
            return newDesc;
        }

        [NotNull] public string CalcFormulaCodeToDisplay ([NotNull] string realCalcFormula)
        {
            if (NoTranslate)
                return realCalcFormula;

            string newCalcFormula = realCalcFormula;

            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                newCalcFormula = _ddhtInternational.CalcFormulas.RealCodeToDisplay(newCalcFormula);
            }

            return _ddht.CalcFormulas.RealCodeToDisplay(newCalcFormula);
        }

        /// <summary>
        /// Returns null unchanged. Otherwise it runs the culture table and then the base-culture
        /// table.
        /// </summary>
        public string CalcFormulaCodeFromDisplay (string dispCalcFormula)
        {
            if (NoTranslate || dispCalcFormula == null)
                return dispCalcFormula;
            string newCalcFormula = dispCalcFormula;

            newCalcFormula = _ddht.CalcFormulas.DisplayCodeToReal(newCalcFormula);
            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                newCalcFormula = _ddhtInternational.CalcFormulas.DisplayCodeToReal(newCalcFormula);
            }
            return newCalcFormula;
        }

        /// <summary>
        /// Any ':' marks a default phrase. The last character is dropped, the rest is translated as
        /// a formula code and ':' is added back, so "ABC:" becomes CalcFormulaCodeToDisplay("ABC")
        /// + ":". This branch returns without swapping delimiters. Otherwise each variable found is
        /// split, its name translated and the variable spliced back in.
        /// </summary>
        public string CalcToDisplay (string realCalc)
        {
            if (NoTranslate || realCalc == null)
                return realCalc;

            string calc = realCalc;
            if (calc.IndexOf(':') >= 0)
            {
                // default phrase
                calc = calc.Substring(0, calc.Length - 1); 
                calc = $"{CalcFormulaCodeToDisplay(calc)}:";
                return calc;
            }
            else
            {
                int nextVarIndex = 0;
                string wholeVariable;

                // Convert any variables inside of a dimension.
                while (Evaluator.NextUsageOfVariableInExpression(calc, ref nextVarIndex, out wholeVariable))
                {
                    string sheetAndPrefix;
                    string varName;
                    int dimSubscript;
                    Dim.GetVariableBreakdown(wholeVariable, out sheetAndPrefix, out varName,
                                                    out dimSubscript);

                    string transVarName = VarCodeToDisplay(varName);

                    string transWholeVariable = Dim.AssembleVariableFromBreakdown(sheetAndPrefix,
                                                        transVarName, dimSubscript);

                    calc = calc.Substring(0, nextVarIndex) + transWholeVariable +
                           calc.Substring(nextVarIndex + wholeVariable.Length);

                    // Moves the scan past the inserted text, so the next search starts after it
                    // and never reprocesses a translated name.
                    nextVarIndex = nextVarIndex + transWholeVariable.Length;

                }

                // The delimiters are swapped only after the variable scan, so the scanner reads
                // the invariant ',' and ';' form.
                Evaluator.SwapToCultureDelimiters(_ci, ref
                                                  calc); // Swaps the ',' for the locales decimal separator and ';' for locale's list separator
                return calc;
            }
        }

        /// <summary>
        /// The culture delimiters are swapped back first, so both the ':' test and the variable
        /// scanner see the invariant form. The steps otherwise mirror CalcToDisplay, translating
        /// each variable name from display.
        /// </summary>
        public string CalcFromDisplay (string dispCalc)
        {
            if (NoTranslate || dispCalc == null)
                return dispCalc;

            Evaluator.SwapFromCultureDelimiters(_ci, ref dispCalc);

            if (dispCalc.IndexOf(':') >= 0)
            {
                // default phrase
                dispCalc = dispCalc.Substring(0, dispCalc.Length - 1);
                dispCalc = $"{CalcFormulaCodeFromDisplay(dispCalc)}:";
                return dispCalc;
            }
            else
            {
                int nextVarIndex = 0;
                string wholeVariable;

                // Convert any variables inside of a dimension.
                while (Evaluator.NextUsageOfVariableInExpression(dispCalc, ref nextVarIndex, out wholeVariable))
                {
                    Dim.GetVariableBreakdown(wholeVariable, out string sheetAndPrefix, out string varName, out int dimSubscript);
                    string realVarName = VarCodeFromDisplay(varName);
                    string realWholeVariable = Dim.AssembleVariableFromBreakdown(sheetAndPrefix, realVarName, dimSubscript);
                    dispCalc = dispCalc.Substring(0, nextVarIndex) + realWholeVariable + dispCalc.Substring(nextVarIndex + wholeVariable.Length);
                    nextVarIndex = nextVarIndex + realWholeVariable.Length;
                }
                return dispCalc;
            }

        }

        /// <summary>
        /// Reference-search descriptions use the IHs tables, the base-culture table first and then
        /// the culture's own.
        /// </summary>
        public string ReferenceSearchDescToDisplay (string realDesc)
        {
            if (NoTranslate || realDesc == null)
                return realDesc;

            string newDesc = realDesc;

            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                newDesc = _ddhtInternational.IHs.RealToDisplay(newDesc);
            }

            return _ddht.IHs.RealToDisplay(newDesc);
        }

        public string ItemDefToDisplay (string realDesc)
        {
            if (NoTranslate || realDesc == null)
                return realDesc;

            string newDesc = realDesc;

            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                newDesc = _ddhtInternational.SketchItemDefs.RealToDisplay(newDesc);
            }

            return _ddht.SketchItemDefs.RealToDisplay(newDesc);
        }

        /// <summary>
        /// Token codes pass through the base-culture table for derived cultures and then through
        /// the culture table.
        /// </summary>
        public string TokenCodeToDisplay ([NotNull] string realToken)
        {
            if (NoTranslate)
                return realToken;

            string newCode = realToken;

            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                newCode = _ddhtInternational.Tokens.RealCodeToDisplay(newCode);
            }

            return _ddht.Tokens.RealCodeToDisplay(newCode);
        }

        /// <summary>
        /// The description at each stage is looked up with that stage's token code, following the
        /// same ordering as UnitDescToDisplay.
        /// </summary>
        public string TokenDescToDisplay ([NotNull] string realCode, string realDesc)
        {
            if (NoTranslate || realDesc == null)
                return realDesc;

            string newDesc = realDesc;
            string newCode = realCode;
            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                newDesc = _ddhtInternational.Tokens.RealDescToDisplay(realCode, newDesc);
                newCode = _ddhtInternational.Tokens.RealCodeToDisplay(realCode);
            }
            return _ddht.Tokens.RealDescToDisplay(newCode, newDesc);
        }

        public string SketchSymbolToDisplay (string realName)
        {
            if (NoTranslate || realName == null)
                return realName;

            string newName = realName;

            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                newName = _ddhtInternational.SketchSymbols.RealToDisplay(newName);
            }
          
            return _ddht.SketchSymbols.RealToDisplay(newName);
        }

        public string SketchSymbolCategoryToDisplay (string realName)
        {
            if (NoTranslate || realName == null)
                return realName;

            string newName = realName;

            if (_ddhtInternational != null && IsCultureDerivedNonUS)
            {
                newName = _ddhtInternational.SketchSymbolCategories.RealToDisplay(newName);
            }

            return _ddht.SketchSymbolCategories.RealToDisplay(newName);
        }

        /// <summary>
        /// Returns the data unchanged when the static cache has no table for the culture. Otherwise
        /// it finds the registered translator for that culture. For an English culture without one,
        /// a fresh instance is created; it has no tables, so its conversions leave the data
        /// unchanged. A missing translator for any other culture throws. The token list is edited
        /// in place and null is returned; the calculation cases return the converted string.
        /// </summary>
        private static object ReplaceDataSet(SysLang.CoreUIDataPiece dataPiece, [NotNull] string culture, [NotNull] object data)
        {
            if (!_dataDisplayHashTablesCache.TryGetValue(culture, out _)) return data;

             bool foundTranslator;
             Translator translator;
             lock (_cultureToTranslatorMap)
             {
                 foundTranslator = _cultureToTranslatorMap.TryGetValue(culture, out translator);
             }
             if (!foundTranslator)
             {
                // cant find the translator corresponding to the culture and the hashtable is filled..lets check if its an english culture
                if (!culture.StartsWith("en"))
                    throw new Exception("Translator unable to translate");

                // We've filled the dictionary for an en... culture that there's no translator instance for yet. Just create a global translator.
                translator = new Translator((IGlobalData)null);
            }

            switch (dataPiece)
            {
                case SysLang.CoreUIDataPiece.TokenList:
                    // The list is modified in place, so the caller keeps its own reference and
                    // gets null back.
                    translator.ReplaceTokenListData((List<XpertAliasSelectionItem>)data);
                    return null;
                case SysLang.CoreUIDataPiece.CalculationEditor_Calc_FromDisplay:
                    return translator.CalcFromDisplay((string)data);
                case SysLang.CoreUIDataPiece.CalculationEditor_Calc_ToDisplay:
                    return translator.CalcToDisplay((string)data);
            }
            return null;
        }

        /// <summary>
        /// Each item's description is converted before its name, because TokenDescToDisplay needs
        /// the real token code. Overwriting Name first would pass it the display code instead.
        /// </summary>
        public void ReplaceTokenListData ([NotNull] List<XpertAliasSelectionItem> items)
        {
            if (NoTranslate)
                return;

            for (int i = 0, max = items.Count; i < max; i++)
            {
                items[i].Desc = TokenDescToDisplay(items[i].Name, items[i].Desc);
                items[i].Name = TokenCodeToDisplay(items[i].Name);
            }
        }
    }
}
