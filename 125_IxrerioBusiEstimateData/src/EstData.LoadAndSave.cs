/*
 * Creates, loads, copies, saves and closes an estimate object that is itself the estimate
 * document. It also keeps per-estimate caches: search result sets keyed by ID, a history keyed by
 * query string, availability answers read once from the shared state, and coverage IDs looked up
 * on first use. Construction stores the state, optionally sets its culture, creates a search
 * feedback manager and builds the quick lookup. The document-based constructors then clone the
 * document, load or attach the sketch, and build the lookup again. Each static loader creates an
 * instance and fills it; on failure it returns false with a reason and a null instance.
 */
using Core.Data;
using Core.Data.Res;
using Core.Data.Search;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Trail;
using Sketch.Interface;
using Sketch.CoreInterface;
using Ixrerio.Busi;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Busi.XssCache;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// Provide a "cleaner" interface for dealing with a single estimate
    /// </summary>
    public partial class EstData : EstimateDoc, IJewelryInformationProvider
    {
        private readonly IDRefList _selectedEstimateItems = new IDRefList();
        /// <summary>
        /// Search result sets keyed by their own ID; AddSearchResults keeps the first set added for
        /// an ID, and Close and RemoveAllSearchResults empty it.
        /// </summary>
        private readonly Dictionary<string, SearchResultsSet> _searchResults = new Dictionary<string, SearchResultsSet>();
        /// <summary>
        /// History keyed by query string, kept apart from _searchResults, so one set can be held in
        /// both and must be removed from each.
        /// </summary>
        private readonly SearchResultHistory _recentSearches = new SearchResultHistory(10);
        private bool _automaticallyAddNotes = true;
        private string _gmtOffset = string.Empty;
        private bool _tzApply = true;
        private string _curPrevLossClaimNum = string.Empty;
        protected XWDateTime _cachedZipCodeLastModified = new XWDateTime();
        private readonly object _sketchDocLock = new object();
        /// <summary>
        /// Cleared and set to null by Close, so EstimateAmounts returns null after the estimate is
        /// closed.
        /// </summary>
        private CachedEstimateAmounts _estimateAmounts = new CachedEstimateAmounts();
        /// <summary>
        /// Null means the coverage has not been found yet, so the lookup in the matching property
        /// repeats on each read until a coverage exists.
        /// </summary>
        private int? _femaDetachedGarageCovId = null;
        private int? _femaPersonalPropertyCovId = null;

        /// <summary>LIN
        /// Searches through replacement links for items that need to be relinked and fixes broken ones.
        /// </summary>
        public void LIN_LinkReplacementSets([NotNull]SysSortedList<int, int> idLinkage, [NotNull]SysSortedList<int, IDRefList> replacesLinkage)
        {
            // idLinkage maps old item IDs to new ones, and replacesLinkage maps an old item ID to
            // the old IDs it replaces. Each item, loaded by its new ID, gets its replaces list
            // rebuilt by translating each old ID through idLinkage. IDs with no mapping are
            // dropped. Example: idLinkage {5→50, 7→70} and replacesLinkage {5:[7,9]} give item 50
            // a Replaces list of [70].
            foreach(KeyValuePair<int, int> linkInfo in idLinkage)
            {
                int oldID = linkInfo.Key;
                int newID = linkInfo.Value;

                // A fresh item object is used for each entry; a pair is skipped when the item
                // can't be read by its new ID or the old ID has no replaces entry.
                TransferItemDoc item = TransferItemDoc.Create();
                if(item.GetFromLinObj(this, newID) == Busi.Transfer.ErrorStatus.Success && replacesLinkage.TryGetValue(oldID, out IDRefList result))
                {
                    IDRefList newList = new IDRefList();
                    foreach(int repID in result)
                    {
                        if(idLinkage.TryGetValue(repID, out int newValue))
                        {
                            newList.Add(newValue);
                        }
                    }

                    // Writes back only when the rebuilt list differs from the stored one, so
                    // unchanged items are not modified.
                    if(!item.Replaces.Compare(newList))
                    {
                        item.Replaces = newList;
                        // The item is written under its new ID; the out value is discarded.
                        LIN_ModifyItemNoPLCheck(newID, item, false, true, false, false, out _);
                    }
                }
            }
        }

        /// <summary>LIN
        /// Uses the session information to determine the change number that was active at the point of the session
        /// </summary>
        public int LIN_GetChangeNumFromSessionID(int lastModifiedSessionID)
        {
            // Using the most recent change number on the session with UserCreated false
            // effectively gives us the change number of the snapshot that was active at session start time.
            int changeNum = 0;
            // If the session can't be read, the result stays 0. Only uploaded snapshots not
            // created by a user are considered, in the order ProjectSnapshots yields them. The
            // first one dated inside the session's start-to-end window (both ends inclusive) gives
            // its own change number. Each qualifying snapshot outside the window sets the result
            // to its number plus one, so the last such snapshot seen decides. Example: snapshots 3
            // then 5, neither in the window, give 6.
            if(Get(lastModifiedSessionID, out SessionDoc session))
            {
                foreach(ProjectSnapshotDoc projectSnapshot in ProjectSnapshots)
                {
                    if(!projectSnapshot.UserCreated && projectSnapshot.Uploaded)
                    {
                        if(session.StartTime <= projectSnapshot.DateTime && projectSnapshot.DateTime <= session.EndTime)
                        {
                            changeNum = projectSnapshot.ChangeNum;
                            break;
                        }

                        // checked makes a change number of int.MaxValue throw OverflowException
                        // instead of wrapping to a negative value.
                        changeNum = checked(projectSnapshot.ChangeNum + 1);
                    }
                }
            }
            return changeNum;
        }

        public event CategoryRemovedEventHandler CategoryRemoved;
        public event Action<bool> OnChangedPropertyModified;
        /// <summary>
        /// Static, so handlers attached here are shared by every instance and are not removed by
        /// Close.
        /// </summary>
        public static event GetZipGMTOffsetHandler OnlGetZipGMTOffset;

        public Core.Data.SignatureData SignatureData { get; set; }

        public bool IgnoreLimits
        {
            get;
            set;
        }

        public bool SkipNextEndSession
        {
            get;
            set;
        }

        public SearchFeedbackManager SearchFeedbackManager
        {
            get;
            private set;
        }

        public EstData([NotNull] IXm8State xm8State) : this(xm8State, true) {}

        public EstData([NotNull] IXm8State xm8State, bool useSysCulture) {
            // A null state returns before any member is set, leaving Xm8State and
            // SearchFeedbackManager null and no quick lookup built.
            if (xm8State == null)
            {
                return;
            }

            // The `as` cast yields null if ConstructICopy returns something that is not an
            // IXm8State. Later profile and culture changes act on the object stored here.
            Xm8State = xm8State.ConstructICopy() as IXm8State;
            if (useSysCulture)
            {
                // The one-argument constructor passes true, so it always replaces the state's
                // culture with the current one.
                Xm8State.CultureCode = Cultures.Current;
            }
            SearchFeedbackManager = new SearchFeedbackManager(this);

            // Built from whatever content exists now; the document constructor runs it again after
            // cloning so the lookup matches the cloned content.
            GenerateQuickLookup();
        }

        private EstData([NotNull] EstimateDoc doc, [NotNull] IXm8State xm8State)
            : this(doc, true, xm8State, null, null) {}

        public EstData([NotNull] EstimateDoc doc, bool useSysCulture,
                       [NotNull] IXm8State xm8State) : this(doc, useSysCulture, xm8State, null, null) {}

        private EstData([NotNull] EstimateDoc doc, bool useSysCulture,
                       [NotNull] IXm8State xm8State, [CanBeNull] SketchClient sketchClient, [CanBeNull] IDocument sketchDoc) : this(xm8State, useSysCulture)
        {
            // Runs after the chained constructor has set up the state, so the clone uses this
            // instance's state.
            CloneReferenceFrom(doc);

            // Loads the sketch from the document only when neither sketch object is passed. If
            // either is given, both are assigned as passed, so one of them may be null. The public
            // constructor passes null for both.
            if (sketchClient == null && sketchDoc == null)
            {
                LoadSketchDocumentIfExists();
            }
            else
            {
                SketchHost = sketchClient;
                _sketchDocument = sketchDoc;
            }

            GenerateQuickLookup();
        }

        public void Close()
        {
            // References are dropped first, then caches are emptied, then the sketch client and
            // document are released. The readonly search collections are cleared rather than
            // replaced. After this call GetSearchCriteriaCache builds a new cache on demand.
            _uiExchange = null;
            _ewd2Communicate = null;
            _dataExchange = null;
            _sketchDocument = null;
            PrevLossSketchDocument = null;
            _deprList = null;
            QuickLookup = null;
            _searchResults.Clear();
            _recentSearches.Clear();
            _searchCriteriaCache = null;
            if (_estimateAmounts != null)
            {
                // Cleared before the reference is dropped, so any caller still holding the object
                // from EstimateAmounts sees it empty.
                _estimateAmounts.Clear();
                _estimateAmounts = null;
            }

            if (_sketchClient != null)
            {
                // Closed before the reference is dropped so the client is not left open with
                // nothing pointing to it.
                _sketchClient.Close();
                _sketchClient = null;
            }

            // ResetDoc runs only when a DOM exists.
            if (GetDOM() != null)
            {
                ResetDoc();
            }

            if (_xssAccessCache != null)
            {
                CloseXSSCache();
            }
        }
    

        /// <summary>
        /// Returns null when xm8State is null. Otherwise it returns a new project whose Info
        /// already carries profileCode and estCode.
        /// </summary>
        [NotNull]
        public static EstData CreateNewEst([NotNull] string profileCode, [NotNull] string estCode,
                                           [CanBeNull] string profileCompany, [NotNull] IXm8State xm8State)
        {
            if (xm8State == null)
            {
                return null;
            }

            /* Make a new project */
            EstData estData = new EstData(xm8State) {
                                                        NewProject = true,
                                                        Info = {ProfileCode = profileCode, ProjCode = estCode}
                                                    };
            // Switches to the instance's own state, so ChangeProfile acts on the state this
            // estimate holds. The reason is discarded, so a failed switch still leaves
            // Info.ProfileCode set to profileCode.
            xm8State = estData.Xm8State;
            if (xm8State.ProfileCode != profileCode)
            {
                xm8State.ChangeProfile(profileCode, out string _);
            }

            // The company code is stored even when no description is found; the description is set
            // only when non-empty.
            if (!string.IsNullOrEmpty(profileCompany))
            {
                estData.XNetInfo.ProfileCompanyCode = profileCompany;
                IProfileLists profileLists = xm8State.CoreTables.ProfileLists;
                string profCompanyDesc = profileLists.GetDescription(profileCode, ProfileListType.ProfileCompany, profileCompany);
                if (!string.IsNullOrEmpty(profCompanyDesc))
                {
                    estData.XNetInfo.ProfileCompanyDesc = profCompanyDesc;
                }
            }

            return estData;
        }

        public bool Clone([CanBeNull] out EstData estData,
                          [CanBeNull] out string reason)
        {
            // Copies through a new EstimateDoc built from this one and loads it with the same
            // state, so the clone also gets its sketch and quick lookup.
            return LoadFromDoc(new EstimateDoc(this), Xm8State, out estData, out reason);
        }

        public static bool LoadFromDoc([NotNull] EstimateDoc doc,
                                       [NotNull] IXm8State xm8State,
                                       [CanBeNull] out EstData estData,
                                       [CanBeNull] out string reason)
        {
            // The constructor runs first, so Xm8State and the search feedback manager exist before
            // the content is cloned.
            estData = new EstData(xm8State);
            if (!estData.CloneReferenceFrom(doc))
            {
                // On failure the instance is discarded and only its last error message is
                // returned.
                reason = estData.LastErrorMsg;
                estData = null;
                return false;
            }

            // The sketch is loaded after the content is cloned, and the quick lookup is rebuilt
            // after both.
            estData.LoadSketchDocumentIfExists();

            estData.GenerateQuickLookup();

            reason = null;
            return true;
        }

        public static bool LoadFromFile([NotNull] string filename,
                                        [NotNull] IXm8State xm8State,
                                        [CanBeNull] out EstData estData,
                                        [CanBeNull] out string reason)
        {
            // Any exception from reading the file or from LoadFromBytes is caught and its message
            // returned as the reason, with a null instance.
            try
            {
                byte[] fileBytes = File.ReadAllBytes(filename);
                return LoadFromBytes(fileBytes, xm8State, out estData, out reason);
            }
            catch(Exception ex)
            {
                estData = null;
                reason = ex.Message;
                return false;
            }
        }

        public static bool LoadFromBytes([NotNull] byte[] bytes,
                                         [NotNull] IXm8State xm8State,
                                         [CanBeNull] out EstData estData,
                                         [CanBeNull] out string reason)
        {
            estData = new EstData(xm8State);
            // Content comes only from the bytes, with null as the second argument.
            if (!estData.Load(bytes, null))
            {
                reason = estData.LastErrorMsg;
                estData = null;
                return false;
            }

            reason = null;
            return true;
        }

        public static bool LoadFromDatabase([NotNull] string profile, [NotNull] string code,
                                            [NotNull] IXm8State xm8State,
                                            [CanBeNull] out EstData estData, [CanBeNull] out string reason)
        {
            estData = new EstData(xm8State);
            // SelectDoc fills the new instance and supplies the reason; on failure the partly
            // filled instance is dropped.
            bool success = xm8State.Xm8Tables.Estimate.SelectDoc(profile, code, estData, true, out reason);
            if (!success)
            {
                estData = null;
            }

            return success;
        }

        public bool SaveToDatabase()
        {
            // A null profile or project code returns false without touching the database; empty
            // strings are passed on.
            string profile = Info.ProfileCode;
            string proj = Info.ProjCode;
            if (profile == null || proj == null)
            {
                return false;
            }

            return SaveToDatabase(profile, proj);
        }

        public bool SaveToDatabase([NotNull] string profile, [NotNull] string code)
        {
            return Xm8State.Xm8Tables.Estimate.UpdateDoc(Xm8State, profile, code, this);
        }

        public bool SetProfileCode([NotNull] string profile, [CanBeNull] out string reason)
        {
            // ChangeProfile is called only when the profile differs. If it fails, Info.ProfileCode
            // stays unchanged and ChangeProfile's reason is returned.
            if (Xm8State.ProfileCode != profile && !(Xm8State.ChangeProfile(profile, out reason)))
            {
                return false;
            }

            Info.ProfileCode = profile;
            reason = null;
            return true;
        }

        protected override bool Loading(out string reason)
        {
            reason = null;

            // Returns false with a null reason when Info or the state is missing.
            if (Info == null || Xm8State == null)
            {
                return false;
            }

            // The state follows the document's profile only when the document has a non-empty code
            // that differs. ChangeProfile's result is not checked, and the reason is reset so the
            // method returns true either way.
            if (Info.ProfileCode != Xm8State.ProfileCode 
                && 
                !string.IsNullOrEmpty(Info.ProfileCode))
            {
                Xm8State.ChangeProfile(Info.ProfileCode, out reason);
            }

            reason = null;
            return true;
        }

        public static void CreateNewEstAsync(string estCode, string profileCompany, [NotNull] IXm8State xm8State, Action<EstData> onComplete)
        {
            // A null state returns without calling onComplete.
            if(xm8State == null)
            {
                return;
            }            

            // Unlike CreateNewEst, the profile comes from the state's current profile instead of a
            // parameter.
            EstData estData = new EstData(xm8State)
            {
                NewProject = true,
                Info = { ProfileCode = xm8State.ProfileCode, ProjCode = estCode }
            };

            if(!string.IsNullOrEmpty(profileCompany))
            {
                // The description is looked up through the object returned by ConstructCopy, not
                // through the state's own ProfileLists.
                IProfileLists profileLists = (IProfileLists)estData.Xm8State.CoreTables.ProfileLists.ConstructCopy();
                string profCompanyCode = profileCompany;
                // The company code and description are set only when the lookup answers, and
                // onComplete runs after them, so callers never get the estimate without its
                // company data.
                profileLists.GetDescriptionAsync(xm8State.ProfileCode, ProfileListType.ProfileCompany, profCompanyCode, (profCompanyDesc) =>
                {
                    estData.XNetInfo.ProfileCompanyCode = profCompanyCode;
                    if(!string.IsNullOrEmpty(profCompanyDesc))
                    {
                        estData.XNetInfo.ProfileCompanyDesc = profCompanyDesc;
                    }

                    if(onComplete != null)
                    {
                        onComplete(estData);
                    }
                });
            }
            else if(onComplete != null)
            {
                onComplete(estData);
            }
        }       

        /// <summary>
        /// Null until the first LoadUserSettingsAsync callback sets it.
        /// </summary>
        [CanBeNull]
        public EstimateUISettingsDoc UISettings
        {
            get
            {
                return _uiSettings;
            }
            private set
            {
                _uiSettings = value;
            }
        }

        public bool DisableSuggestPredictiveText
        {
            get
            {
                // Reads as false while UISettings is still null.
                return UISettings != null && UISettings.DisableQEDescPredictiveText;
            }
        }

        /// <summary>
        /// The &amp;&amp; operators short-circuit, so ContentsCollaborationIsAvailable is queried
        /// only when XactContents is purchased.
        /// </summary>
        public bool ShowCollaborationButton => PurchasedXactContents && ContentsCollaborationIsAvailable && Info.IsAsgn;
        public bool PurchasedXactContents
        {
            get
            {
                // The first answer is cached for the life of the instance; later availability
                // changes in the state are not seen.
                if (!_purchasedXactContents.HasValue)
                {
                    _purchasedXactContents = Xm8State.IsAvailable(AvailableEnum.XACTCONTENTS);
                }
                return _purchasedXactContents.Value;
            }
        }

        public bool ContentsCollaborationIsAvailable
        {
            get
            {
                // Cached on the first read like PurchasedXactContents.
                if (!_contentsCollaborationIsAvailable.HasValue)
                {
                    _contentsCollaborationIsAvailable = Xm8State.IsAvailable(AvailableEnum.CONTENTS_ESTIMATE_COLLABORATION);
                }
                return _contentsCollaborationIsAvailable.Value;
            }
        }

        public bool SketchLoaded {get;set;}

        [NotNull]
        public IXm8State Xm8State { get; private set; }

        /// <summary>
        /// Created on first read. Save checks the field, not this property, so ApplyFreqUsedSession
        /// runs only after something has read FreqSession.
        /// </summary>
        private Session FreqSession { get { return _freqSession ?? (_freqSession = new Session()); } }

        public int SearchResultsCount { get { return _searchResults.Count; } }

        public int RecentSearchResultsCount { get { return _recentSearches.Count; } }

        [NotNull]
        public string NextAvailSearchID
        {
            get
            {
                // Not stored: each read returns a new GUID string, so two reads yield two IDs.
                return Guid.NewGuid().ToString();
            }
        }

        public bool UseTrItemLineNumber
        {
            get;
            set;
        }

        public bool FieldEstimateFlag
        {
            get;
            set;
        }

        #region IJewelryInformationProvider Members

        [CanBeNull]
        public SearchResultsSet GetSearchResults([NotNull] string id)
        {
            // Returns null for an unknown ID.
            return _searchResults.TryGetValue(id, out SearchResultsSet result) ? result : null;
        }

        public void AddSearchResults([NotNull] SearchResultsSet results)
        {
            // Null results are ignored.
            if(results == null)
            {
                return;
            }

            // A set whose ID is already present is not added, so the first set for an ID is kept.
            // A null ID makes the Dictionary throw ArgumentNullException.
            if(!_searchResults.ContainsKey(results.ID))
            {
                _searchResults.Add(results.ID, results);
            }
        }
        #endregion

        /// <summary>
        /// Only updates the history; the set is not added to the ID-keyed results.
        /// </summary>
        public void AddSearchResultsToHistory([NotNull] string queryString, SearchResultsSet results) { _recentSearches.AddSearchResults(queryString, results); }

        public bool RecentSearchContains([NotNull] string queryString) { return _recentSearches.Contains(queryString); }

        public string[] GetSearchResultsHistory() { return _recentSearches.Keys; }

        public SearchResultsSet GetResultsFromRecentSearch([NotNull] string queryString) { return _recentSearches.GetSearchResults(queryString); }

        public void RemoveRecentSearch([NotNull] string queryString)
        {
            // Checks first so removing an absent query does nothing.
            if (RecentSearchContains(queryString))
            {
                _recentSearches.Remove(queryString);
            }
        }

        /// <summary>
        /// Destroys all keys in _searchResults dictionary which are linked to the saved search results
        /// </summary>
        public void RemoveAllSearchResults(bool clearRecent)
        {
            // The history keys are copied into a separate array so Remove calls cannot change what
            // is being iterated; null keys are skipped.
            if(clearRecent)
            {
                string[] keys = new string[_recentSearches.Keys.Length];
                _recentSearches.Keys.CopyTo(keys, 0);
                foreach(string key in keys.Where(s => s != null)) { _recentSearches.Remove(key); }
            }

            // The ID-keyed results are cleared even when clearRecent is false, and the UI is told
            // after both steps.
            _searchResults.Clear();

            if (_uiExchange != null)
            {
                _uiExchange.SearchResultsCleared();
            }
        }

        /// <summary>
        /// Destroys all keys in _searchResults dictionary which are linked to search results which haven't finished processing yet.
        /// </summary>
        public void RemovePendingSearchResults()
        {
            List<string> keysToRemove = new List<string>();

            // If a result is incomplete, mark the key for removal and if the recent searches contains the search, remove it
            SearchResultsSet searchResultSet;
            foreach (KeyValuePair<string, SearchResultsSet> actionItem in _searchResults)
            {
                searchResultSet = actionItem.Value;
                // Null sets are kept; only sets that report incomplete are removed.
                if ((searchResultSet != null) && (!searchResultSet.IsComplete))
                {
                    keysToRemove.Add(actionItem.Key);
                    // The history is keyed by query string, so the set's own search string is used
                    // to find its history entry.
                    if (_recentSearches.Contains(searchResultSet.SearchOptions.SearchString))
                    {
                        _recentSearches.Remove(searchResultSet.SearchOptions.SearchString);
                    }
                }
            }

            // Remove the incomplete keys from the dictionary.  Doing this from a
            // separate list avoids modifying the dictionary while enumerating it
            foreach (string key in keysToRemove.Where(key => key != null))
            {
                _searchResults.Remove(key);
            }

            if (_uiExchange != null)
            {
                _uiExchange.PendingSearchesCleared();
            }
        }

        public void RemoveSearchResult([NotNull] string id)
        {
            // An unknown ID is a no-op.
            if (_searchResults.ContainsKey(id))
            {
                _searchResults.Remove(id);
            }
        }

        public void DumpPLSearchResults()
        {
            // PL groups are stripped from history sets and then from current sets. A set held in
            // both is visited twice; the second pass finds nothing left to remove.
            string[] recentKeys = GetSearchResultsHistory();

            foreach(SearchResultsSet searchResultsSet in recentKeys.Where(historyKey => historyKey != null).Select(historyKey => GetResultsFromRecentSearch(historyKey)))
            {
                RemovePLSearchResults(searchResultsSet);
            }

            foreach(SearchResultsSet searchResultsSet in _searchResults.Values)
            {
                RemovePLSearchResults(searchResultsSet);
            }
        }

        private static void RemovePLSearchResults([CanBeNull] SearchResultsSet results)
        {
            if(results == null)
            {
                return;
            }

            // Walks from the last index down so RemoveAt never shifts an index not yet visited.
            // Example: groups [A(PL), B, C(PL)]: index 2 removes C, index 1 keeps B, index 0
            // removes A, leaving [B].
            int count = results.Count;
            for(int indx = count - 1; indx >= 0; indx = checked(indx - 1))
            {
                SearchResultsSetSubGroup group = results.GetGroup(indx);
                if(group != null && group.IsPLSearch)
                {
                    results.RemoveAt(indx);
                }
            }
        }

        public void InitializeSearchCriteriaCache([NotNull] Action<SearchCriteriaCache, Core.Data.PaletteItemDoc.ItemTypeEnum> CreateNewSearchCriteriaCache)
        {
            // The cache is created only if missing, then the callback fills it with the ALL item
            // type through SysAction.RunAction. A null callback leaves the cache as it is.
            if (_searchCriteriaCache == null)
            {
                _searchCriteriaCache = new SearchCriteriaCache(this);
            }
            if (CreateNewSearchCriteriaCache != null)
            {
                SysAction.RunAction(CreateNewSearchCriteriaCache, _searchCriteriaCache, Core.Data.PaletteItemDoc.ItemTypeEnum.ALL);
            }
        }

        [NotNull]
        public SearchCriteriaCache GetSearchCriteriaCache()
        {
            // Created on demand, so after Close a new, empty cache is built on the next call.
            return _searchCriteriaCache ?? (_searchCriteriaCache = new SearchCriteriaCache(this));
        }

        public bool IsTAM
        {
            get
            {
                // A separate flag marks the value as read, so a false answer is also cached and
                // not queried again.
                if (!_tamSet)
                {
                    _isTAM = Xm8State.IsAvailable(AvailableEnum.TAM);
                    _tamSet = true;
                }
                return _isTAM;
            }
        }

        public bool IsCustomColumns
        {
            get
            {
                // Cached once, like IsTAM.
                if (!_customColumnsSet)
                {
                    _isCustomColumns = Xm8State.IsAvailable(AvailableEnum.CUSTOM_COLUMNS);
                    _customColumnsSet = true;
                }
                return _isCustomColumns;
            }
        }

        public CachedEstimateAmounts EstimateAmounts
        {
            get
            {
                return _estimateAmounts;
            }
        }

        public bool IsTempEstDataWithUpdatedPTInfo { get; set; } = false;

        private int FemaDetachedGarageCovId
        {
            get
            {
                // Found coverage IDs are cached. If no other-structures coverage exists, the field
                // stays null, so the property returns 0 and searches again on the next read.
                if(_femaDetachedGarageCovId == null)
                {
                    CoverageDoc outStrCov = Adm.CoverageLossInfo.Coverages.GetFirstOtherStructures();
                    if(outStrCov != null)
                    {
                        _femaDetachedGarageCovId = outStrCov.ID;
                    }
                }
                return _femaDetachedGarageCovId.GetValueOrDefault();
            }
        }

        private int FemaPersonalPropertyCovId
        {
            get
            {
                // Same rule as FemaDetachedGarageCovId: 0 when no contents coverage exists, and
                // the search is repeated on the next read.
                if(_femaPersonalPropertyCovId == null)
                {
                    CoverageDoc ppCov = Adm.CoverageLossInfo.Coverages.GetFirstContents();
                    if(ppCov != null)
                    {
                        _femaPersonalPropertyCovId = ppCov.ID;
                    }
                }
                return _femaPersonalPropertyCovId.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Convenience propogation of Xm8Tables
        /// </summary>
        public IXm8Tables Xm8Tables { get { return Xm8State.Xm8Tables; } }

        /// <summary>
        /// The estimate document of this EstData, which is the document itself here (EstData derives
        /// from EstimateDoc); callers reach the document's own members through it.
        /// </summary>
        public EstimateDoc EstimateDoc { get { return this; } }

        public string GMTOffset
        {
            get { return _gmtOffset; }
        }

        public bool TZApply
        {
            get { return _tzApply; }
        }

        /// <summary>
        /// Remove all JewelryBase.BaseObject owned objects for destruction
        /// </summary>
        protected override void DestroySubElements()
        {
            // The base class destroys its elements first; then the UI settings and coverage
            // options references are dropped.
            base.DestroySubElements();
            _uiSettings = null;
            _coverageOptions = null;
        }

        public static void GetCountOfCompletedEstimatesAsync(Ixrerio.Interface.ITables.IXm8State xm8State, bool anyCompletedEstimate, [CanBeNull] Action<int> onComplete)
        {
            // The count runs on the calling thread before the callback is invoked; with a null
            // callback nothing is counted.
            if(onComplete != null)
            {
                onComplete(GetCountOfCompletedEstimates(xm8State, anyCompletedEstimate));
            }
        }

        private static int GetCountOfCompletedEstimates([NotNull] IXm8State xm8State, bool anyCompletedEstimate)
        {
            // Missing tables or estimate table give 0.
            IXm8Tables xm8Tables = xm8State.Xm8Tables;
            if (xm8Tables == null)
            {
                return 0;
            }

            IEstimate estimate = xm8Tables.Estimate;
            if (estimate == null)
            {
                return 0;
            }
            
            // Counts completed records with an empty assignment name that are not locked for
            // saving. With anyCompletedEstimate the loop stops after the first one counted, so the
            // result is 0 or 1. Example: completed-unlocked, completed-locked, completed-unlocked
            // gives 2, or 1 with the flag.
            int val = 0;
            try
            {
                EstimateRecord[] records;
                if (estimate.GetRecords(null, out records))
                {
                    foreach(EstimateRecord rec in records)
                    {
                        if (rec.ProjectStatus == ProjectStatus.Completed && rec.AssignmentName.Length == 0)
                        {
                            if(!estimate.IsLocked(rec.Profile, rec.Name, LockTypeEnum.SAVE))
                            {
                                val = checked(val + 1);
                            }

                            // A locked completed record leaves val at 0, so the early exit waits
                            // for the first unlocked one.
                            if (anyCompletedEstimate && val > 0)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // Any exception is logged and the count reached so far is returned.
                Log.LogException(ex);
            }

            return val;
        }

        public bool CheckForSketchDocument()
        {
            Core.Sys.ScaledXML.Document doc = GetDOM();
            // Finds SKETCHLEVEL elements in the DOM. It returns true at the first one with a child
            // element and false when there are none or all are empty.
            ScaledXMLNameVisitor sketchDetector = new ScaledXMLNameVisitor("SKETCHLEVEL");
            sketchDetector.VisitObject(doc.HeadElement);
            ScaledXML.Element currentEl = sketchDetector.GetFirstElement();
            while(currentEl != null)
            {
                if(currentEl.FirstChild != null)
                {
                    return true;
                }
                currentEl = sketchDetector.GetNextElement();
            }
            return false;
        }

        public void LoadUserSettingsAsync(Action<bool> doneAction)
        {
            // Sends two independent requests. doneAction is invoked only from the second request's
            // callback; nothing here waits for the first one.
            Xm8State.CoreTables.UserData.GetAsync(Xm8State.UserCode, UserDataType.ESTIMATING_UIMANAGEMENT, (found, bytes) =>
            {
                EstimateUISettingsDoc uiSettings = new EstimateUISettingsDoc();
                if (found)
                {
                    uiSettings.Load(bytes, true);
                }
                else
                {
                    // With no stored settings, predictive text is left enabled.
                    uiSettings.DisableQEDescPredictiveText = false;
                }
                UISettings = uiSettings;                
            });

            Xm8State.Xm8Tables.UserProfileData.GetAsync(Xm8State.UserCode, Ixrerio.Interface.ITables.UserProfileDataType.ESTIMATING_UIMANAGEMENT, (found, bytes) =>
            {
                // If nothing is stored, a default EstimateUIDoc replaces the current UI.
                EstimateUIDoc storedUi = new EstimateUIDoc();
                if (found)
                {
                    storedUi.Load(bytes, true);
                }

                EstimateUIDoc userUI = storedUi;
                EstimateUIDoc currentUI = UI;

                // If a new project, use it as is with some settings we want to change
                if (NewProject)
                {
                    // A new project takes the stored UI and resets window, tab and grouping to
                    // fixed starting values and an empty grouping filter.
                    UI = userUI;
                    currentUI = UI;
                    currentUI.LastActiveWin = 0;
                    currentUI.LastActiveContentsWin = 16;
                    currentUI.SelectedTabIndx = 0;
                    currentUI.CurrentGrouping = 1;
                    currentUI.MarkedGroupingMembers = "1";
                    currentUI.SummaryMatrixStateDoc.GroupingFilterDoc = new GroupingFilterStateDoc();
                }
                else
                {
                    // If this is an existing project, we want to preserve
                    // The previously saved state (from when user was last in the project)
                    // for the following settings
                    string markedGroupingMembers = currentUI.MarkedGroupingMembers;
                    int grouping = currentUI.CurrentGrouping;
                    int lastActiveWin = currentUI.LastActiveWin;
                    int lastActiveContentsWin = currentUI.LastActiveContentsWin;
                    int selectedTabIndx = currentUI.SelectedTabIndx;

                    GroupingFilterStateDoc groupingFilter = new GroupingFilterStateDoc();
                    // The filter is copied into a separate object because the old UI is replaced
                    // below; it is then assigned into the new UI's filter.
                    groupingFilter.CloneReferenceFrom(currentUI.SummaryMatrixStateDoc.GroupingFilterDoc);


                    // Apply the user's currently saved UI settings
                    UI = userUI;
                    currentUI = UI;

                    // Check if user is restricted to the field tab
                    // if restricted, the value of SelectedTabIndx will be 0
                    // else, we will use the preserved value
                    if (Xm8State.IsAvailable(AvailableEnum.RESTRICT_TO_FIELD_TAB))
                    {
                        // The restriction forces the window and tab back to 0; the contents window
                        // keeps its saved value.
                        lastActiveWin = 0;
                        selectedTabIndx = 0;
                    }

                    // Next, update with the preserved values
                    currentUI.MarkedGroupingMembers = markedGroupingMembers;
                    currentUI.CurrentGrouping = grouping;
                    currentUI.SummaryMatrixStateDoc.GroupingFilterDoc.Assign(groupingFilter);
                    currentUI.LastActiveWin = lastActiveWin;
                    currentUI.LastActiveContentsWin = lastActiveContentsWin;
                    currentUI.SelectedTabIndx = selectedTabIndx;
                }

                //Notify that LoadUserSettingsAsync is done
                doneAction(true);
            });
        }

        public void SaveUserSettings()
        {
            // Stores the value at position 0 of EstItemsGroupMarks as the grouping saved with the
            // UI.
            UI.CurrentGrouping = EstItemsGroupMarks.GetNth(0);
        }

        public void Save()
        {
            // The parameterless form always saves with exitAfterSave set to true.
            Save(true);
        }

        public void Save(bool exitAfterSave)
        {
            // The related info is saved first, then the frequency session if one was created.
            SavbrimeRelInfo(exitAfterSave);

            if (_freqSession != null)
            {
                ApplyFreqUsedSession();
            }

            // Raises LatestSUWithEdits to at least 11; for example 7 becomes 11 and 14 is left as
            // is.
            if (Info.LatestSUWithEdits < 11)
            {
                Info.LatestSUWithEdits = 11;
            }
        }

        public void SaveAsync(Action OnComplete)
        {
            SavbrimeRelInfoAsync(() =>
            {
                // Reading FreqSession creates the session, so the check below holds and
                // ApplyFreqUsedSessionAsync runs. OnComplete is invoked only through that call,
                // and unlike Save, LatestSUWithEdits is not adjusted here.
                Session session = FreqSession; // Make sure the session is instantiated
                if (_freqSession != null)
                {
                    ApplyFreqUsedSessionAsync(OnComplete);
                }
            });
        }
    }
}
