/*
 * Runs contents item searches against an IMILSearch service and resolves where the results sit in
 * the item hierarchy, all through callbacks. A search enters through DoSearch, which is registered
 * with XactContentsSearchProvider for the estimate. Foreground searches then go through
 * ExecuteSearchAsync, ExtractTopTypesAsync and BuildHierarchyAsync before FeatureSearchComplete is
 * raised, while background searches raise it with the results only. Hierarchy and feature lookups
 * go through five static LRU caches shared by every instance, most of them keyed by country. Every
 * callback first restores the culture captured before its asynchronous call.
 */
namespace Ixrerio.Busi.Search
{
  using Core.Busi.XCMil;
  using Core.Data;
  using Core.Data.Search;
  using Core.Sys;
  using Core.Sys.NoRes;
  using EstimateData;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Jalterel.Core.Project;
  using Ixrerio.Busi.Search.Ebay;
  using Ixrerio.Data.Res;
  using CountryType = Core.Sys.CountryType;
  using NotNullAttribute = Core.Sys.NoRes.NotNullAttribute;
  using CanBeNullAttribute = Core.Sys.NoRes.CanBeNullAttribute;

  /// <summary> Xactcontents Feature Searcher </summary>
  public class XactContentsFeatureSearcher
  {

    private readonly EstData _estData;
    private readonly IMILSearch _searcher;
    /// <summary>
    /// Cleaned search string of the most recent foreground search; a foreground result is only
    /// published while its own string still matches this value.
    /// </summary>
    private string _topPrioritySearch;
    /// <summary>
    /// Receives a continuation to call once the host has handled a selection change; DoSearch waits
    /// for that call before searching.
    /// </summary>
    private readonly Action<Action> _onSelectionChanged;

    private decimal _currentHierarchyLevel;

    /// <summary>
    /// These static caches are shared by all instances and created on demand with room for 10
    /// entries each; id and parent-id keys pair the id with the country passed by the caller.
    /// </summary>
    private static LRUCache<Tuple<decimal, CountryType>, MILHierarchyRec> _hierarchyByIdCache;
    private static LRUCache<Tuple<decimal, CountryType>, List<MILHierarchyRec>> _hierarchyByParentIdCache;
    private static LRUCache<Tuple<string, string, CountryType>, MILHierarchyRec> _hierarchyByCatSelCache;
    private static LRUCache<Tuple<string, string, CountryType>, FeatureInfos> _featureInfosByCatSelCache;
    private static LRUCache<CountryType, decimal> _hierarchyLevelByCountry;

    public event EventHandler<FeatureSearchCompleteEventArgs> FeatureSearchComplete;

    /// <summary>
    /// The handler is copied to a local before the null check so that an unsubscribe between the
    /// check and the call cannot cause a null call. Null lists are replaced by empty ones, so
    /// subscribers always receive non-null topTypes and hierarchy.
    /// </summary>
    protected virtual void OnFeatureSearchComplete(MILSearchResult result, SearchOptions options, bool isShownByUI, List<ItemTypeViewModel> topTypes = null, List<MILHierarchyRecAdapter> hierarchy = null)
    {
      var handler = FeatureSearchComplete;
      if (handler != null) handler(this,
        new FeatureSearchCompleteEventArgs(result, options, isShownByUI, topTypes ?? new List<ItemTypeViewModel>(), hierarchy ?? new List<MILHierarchyRecAdapter>()));
    }

    /// <summary>
    /// Initializes the <see cref="XactContentsFeatureSearcher"></see> class.
    /// </summary>
    /// <param name="estData">the active estimate data object.</param>
    /// <param name="searcher">The object that can perform mil searches.</param>
    /// <param name="onSelectionChanged">Invoke this action when the select changes and a search is required. </param>
    public XactContentsFeatureSearcher(
      EstData estData,
      IMILSearch searcher,
      Action<Action> onSelectionChanged
      )
    {
      _estData = estData;
      _searcher = searcher;
      _onSelectionChanged = onSelectionChanged;
      //warm-up
      _searcher.CheckHasRequiredFeaturesAsync(0, b => { });
    }

    /// <summary>
    /// Resolves the root (contents group) id in four steps: the per-country cache, then the first
    /// child of parent 0 in the parent-id cache, then any cached record for this country whose
    /// ParentID is 0, and last the fixed value from SearchResultItem. The first three outcomes are
    /// stored per country.
    /// </summary>
    public decimal GetContentsGroupId(CountryType countryType)
    {
      decimal id;
      if (HierarchyLevelByCountry.TryGetValue(countryType, out id))
      {
        return id;
      }
      List<MILHierarchyRec> toplevel;
      if (HierarchyByParentIdCache.TryGetValue(new Tuple<decimal, CountryType>(0, countryType), out toplevel) && toplevel != null && toplevel.Count > 0)
      {
        HierarchyLevelByCountry.Add(countryType, toplevel.First().HierarchyID);
        return toplevel.First().HierarchyID;
      }
      var top = HierarchyByIdCache.FirstOrDefault(
        milHierarchyRec => milHierarchyRec.Key != null && milHierarchyRec.Key.Item2 == countryType && milHierarchyRec.Value != null && milHierarchyRec.Value.ParentID == 0);
      if (top.Value != null && top.Key != null)
      {
        HierarchyLevelByCountry.Add(countryType, top.Key.Item1);
        return top.Key.Item1;
      }
      // A fallback equal to the USA value is returned but not stored, so later calls for that
      // country look in the hierarchy caches again.
      var value = SearchResultItem.GetContentsGroupId(countryType);
      if (value != SearchResultItem.GetContentsGroupId(CountryType.USA))
      {
        HierarchyLevelByCountry.Add(countryType, value);
      }
      return value;
    }

    /// <summary>
    /// Like the other cache properties, the getter creates the cache on first use, so setting it to
    /// null only forces a fresh, empty cache on the next access.
    /// </summary>
    private static LRUCache<CountryType, decimal> HierarchyLevelByCountry
    {
      get { return _hierarchyLevelByCountry ?? (_hierarchyLevelByCountry = new LRUCache<CountryType, decimal>(10)); }
      set { _hierarchyLevelByCountry = value; }
    }

    private static LRUCache<Tuple<decimal, CountryType>, MILHierarchyRec> HierarchyByIdCache
    {
      get { return _hierarchyByIdCache ?? (_hierarchyByIdCache = new LRUCache<Tuple<decimal, CountryType>, MILHierarchyRec>(10)); }
      set { _hierarchyByIdCache = value; }
    }

    private static LRUCache<Tuple<decimal, CountryType>, List<MILHierarchyRec>> HierarchyByParentIdCache
    {
      get { return _hierarchyByParentIdCache ?? (_hierarchyByParentIdCache = new LRUCache<Tuple<decimal, CountryType>, List<MILHierarchyRec>>(10)); }
      set { _hierarchyByParentIdCache = value; }
    }

    private static LRUCache<Tuple<string, string, CountryType>, MILHierarchyRec> HierarchyByCatSelCache
    {
      get { return _hierarchyByCatSelCache ?? (_hierarchyByCatSelCache = new LRUCache<Tuple<string, string, CountryType>, MILHierarchyRec>(10)); }
      set { _hierarchyByCatSelCache = value; }
    }

    private static LRUCache<Tuple<string, string, CountryType>, FeatureInfos> FeatureInfosByCatSelCache
    {
      get { return _featureInfosByCatSelCache ?? (_featureInfosByCatSelCache = new LRUCache<Tuple<string, string, CountryType>, FeatureInfos>(10)); }
      set { _featureInfosByCatSelCache = value; }
    }

    /// <summary>
    /// Empties the four hierarchy and feature caches and the provider's result cache.
    /// HierarchyLevelByCountry is not touched, so contents group ids resolved earlier remain in
    /// use.
    /// </summary>
    public static void ClearCaches()
    {
      HierarchyByIdCache.Clear();
      HierarchyByParentIdCache.Clear();
      HierarchyByCatSelCache.Clear();
      FeatureInfosByCatSelCache.Clear();
      XactContentsSearchProvider.ClearCacheStatic();

      // After these assignments the next access to each property builds a new empty cache of
      // capacity 10.
      HierarchyByIdCache = null;
      HierarchyByParentIdCache = null;
      HierarchyByCatSelCache = null;
      FeatureInfosByCatSelCache = null;

    }

    /// <summary>
    /// A cache hit runs onComplete at once on the calling thread. On a miss the searcher is queried
    /// and onComplete runs later from its callback.
    /// </summary>
    public void GetItemHierarchyByIDAsync(decimal itemID, CountryType countryType, Action<MILHierarchyRec> onComplete)
    {
      var key = new Tuple<decimal, CountryType>(itemID, countryType);
      MILHierarchyRec hierarchyByItemId;
      if (HierarchyByIdCache.TryGetValue(key, out hierarchyByItemId))
      {
        onComplete.RunAction(hierarchyByItemId);
        return;
      }
      // The searcher may call back on another thread, so the caller's culture is captured here and
      // set again inside the callback.
      var parentThreadCulture = Cultures.CurrentInfo;
      _searcher.GetItemHierarchyByIDAsync(itemID,
        rec =>
        {
          // The record is stored exactly as returned, with no null check, before onComplete sees
          // it.
          Cultures.CurrentInfo = parentThreadCulture; HierarchyByIdCache.Add(key, rec);
          onComplete.RunAction(rec);
        }, null);
    }

    /// <summary>
    /// Same cache-then-query pattern as the id lookup, but it returns the list of children of
    /// parentID.
    /// </summary>
    private void GetItemHierarchyByParentAsync(decimal parentID, CountryType countryType, Action<List<MILHierarchyRec>> onComplete)
    {
      var key = new Tuple<decimal, CountryType>(parentID, countryType);
      List<MILHierarchyRec> hierarchyByParent;
      if (HierarchyByParentIdCache.TryGetValue(key, out hierarchyByParent))
      {
        onComplete.RunAction(hierarchyByParent);
        return;
      }
      var parentThreadCulture = Cultures.CurrentInfo;
      _searcher.GetItemHierarchyByParentAsync(parentID,
        children =>
        {
          Cultures.CurrentInfo = parentThreadCulture; HierarchyByParentIdCache.Add(key, children);
          onComplete.RunAction(children);
        }, null);
    }

    private void GetItemHierarchyByCatSelAsync(string category, string selector, CountryType countryType, Action<MILHierarchyRec> onComplete)
    {
      GetItemHierarchyByCatSelAsync(_searcher, category, selector, countryType, onComplete);
    }

    /// <summary>
    /// Static, so callers without an instance can resolve a category and selector pair to a
    /// hierarchy record through the shared cache.
    /// </summary>
    public static void GetItemHierarchyByCatSelAsync(IMILSearch searcher, string category, string selector, CountryType countryType, Action<MILHierarchyRec> onComplete)
    {
      var key = new Tuple<string, string, CountryType>(category, selector, countryType);
      MILHierarchyRec hierarchyByCatSel;
      if (HierarchyByCatSelCache.TryGetValue(key, out hierarchyByCatSel))
      {
        onComplete.RunAction(hierarchyByCatSel);
        return;
      }
      // With a null searcher and no cache hit, onComplete is not invoked at all.
      if (searcher != null)
      {
        var parentThreadCulture = Cultures.CurrentInfo;
        searcher.GetItemHierarchyByCatSelAsync(category, selector,
          rec =>
          {
            Cultures.CurrentInfo = parentThreadCulture; HierarchyByCatSelCache.Add(key, rec);
            onComplete.RunAction(rec);
          }, null);
      }
    }

    /// <summary>
    /// Works in two steps: the category and selector resolve to a hierarchy record, then feature
    /// data is fetched by that record's HierarchyID. Only the second step's result is added to the
    /// feature cache.
    /// </summary>
    public static void GetFeatureDataByCatSelAsync(IMILSearch searcher, string category, string selector, CountryType countryType, Action<FeatureInfos> onComplete)
    {
      var key = new Tuple<string, string, CountryType>(category, selector, countryType);
      FeatureInfos featureInfos;
      if (FeatureInfosByCatSelCache.TryGetValue(key, out featureInfos))
      {
        onComplete.RunAction(featureInfos);
        return;
      }
      var parentThreadCulture = Cultures.CurrentInfo;
      GetItemHierarchyByCatSelAsync(searcher, category, selector, countryType, (MILHierarchyRec rec) =>
      {
        Cultures.CurrentInfo = parentThreadCulture;
        // An unresolved category and selector yields a null FeatureInfos, and nothing is added to
        // the feature cache.
        if (rec != null)
        {
          searcher.GetFeatureDataByTypeIDAsync(rec.HierarchyID, infos =>
          {
            Cultures.CurrentInfo = parentThreadCulture;
            FeatureInfosByCatSelCache.Add(key, infos);
            onComplete.RunAction(infos);
          }, null);
        }
        else
        {
          onComplete.RunAction((FeatureInfos)null);
        }
      });
    }

    /// <summary>
    /// Fills in the category and selector first (EnsureProperCatSelAsync), then serves the search
    /// from the provider's result cache or from the searcher. The cache key is category, selector
    /// and search string.
    /// </summary>
    private void DoMILFeatureSearchAsync(SearchOptions searchOptions, CountryType countryType, [CanBeNull]SearchResultItem originalItem, Action<MILSearchResult> onComplete, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
    {
      var parentThreadCulture = Cultures.CurrentInfo;
      EnsureProperCatSelAsync(searchOptions, countryType, () =>
      {
        Cultures.CurrentInfo = parentThreadCulture;
        var key = new Tuple<string, string, string>(searchOptions.SearchCategory, searchOptions.SearchSelector, searchOptions.SearchString);
        // The cache is used only when the options allow it and no original item is present, either
        // as the argument or as the OriginalItem property.
        var shouldCheckCache = ShouldCheckCache(searchOptions, originalItem) && OriginalItem == null;
        MILSearchResult result;
        if (shouldCheckCache && XactContentsSearchProvider.TryGetFromCache(key, out result))
        {
          onComplete.RunAction(result);
          return;
        }
        _searcher.DoMILFeatureSearchAsync(searchOptions,
          result2 =>
          {
            Cultures.CurrentInfo = parentThreadCulture;
            // Only non-empty results are cached, so a search that found nothing is repeated the
            // next time.
            if (shouldCheckCache && result2.SearchResults.Items.Any())
            {
              XactContentsSearchProvider.AddToCache(key, result2);
            }
            onComplete.RunAction(result2);
          }, countSearchResults, status);
      });
    }

    /// <summary>
    /// Makes sure catsel is set in the search options if it should be;
    /// gets catsel from mi_items table if need be
    /// </summary>
    /// <param name="searchOptions"></param>
    /// <param name="countryType"></param>
    /// <param name="onComplete"></param>
    private void EnsureProperCatSelAsync(SearchOptions searchOptions, CountryType countryType, Action onComplete)
    {
      // The options are changed only when the current level is a Type node. Any other node, or an
      // unknown id, leaves them untouched and still calls onComplete.
      var parentThreadCulture = Cultures.CurrentInfo;
      GetItemHierarchyByIDAsync(searchOptions.CurrentHierarchyLevel, countryType, (MILHierarchyRec rec) =>
      {
        Cultures.CurrentInfo = parentThreadCulture;
        // GetCatSelAsync returns the department's Cat as the category and the type's Cat as the
        // selector; either may be null.
        if ((rec != null) && (new MILHierarchyRecAdapter(rec, countryType).Type == MILHierarchyRecAdapter.HeirarchyType.Type))
        {
          GetCatSelAsync(searchOptions.CurrentHierarchyLevel, countryType, (string cat, string sel) =>
          {
            Cultures.CurrentInfo = parentThreadCulture;
            searchOptions.SearchCategory = cat;
            searchOptions.SearchSelector = sel;
            onComplete.RunAction();
          });
        }
        else
        {
          onComplete.RunAction();
        }
      });
    }

    /// <summary>
    /// Copied into the search options when a foreground search starts, and set back from the
    /// options when it completes, because ExecuteSearchAsync may move the level to the record
    /// matching the category and selector.
    /// </summary>
    public decimal CurrentHierarchyLevel
    {
      get { return _currentHierarchyLevel; }
      set { _currentHierarchyLevel = value; }
    }

    /// <summary>
    /// When set, and alternate type mode is off, searches switch to the higher-score lookups for
    /// this item and the result cache is bypassed.
    /// </summary>
    public ISearchResultItem OriginalItem { get; set; }
    public bool IsInAlternateTypeSearchMode { get; set; }

    /// <summary>
    /// This method is called to set up any initial requirements for this search to occur.
    /// </summary>
    public void EnableFeatureSearch()
    {
      // _estData is the registration key here and in DisableFeatureSearch.
      XactContentsSearchProvider.RegisterSearchHandler(_estData, DoSearch);
    }

    /// <summary>
    /// Perform any cleanup once the user no longer needs to perform this type of search.
    /// </summary>
    public void DisableFeatureSearch()
    {
      XactContentsSearchProvider.RemoveSearchHandler(_estData);
    }

    /// <summary>
    /// Perform the actual Mil search of the specified type.
    /// </summary>
    private void DoSearch(SearchQuery query)
    {
      // The If step runs only for a UI-visible selection change. It hands c.CompleteTask to the
      // host, so the Next step runs only after the host calls it back.
      var parentThreadCulture = Cultures.CurrentInfo;
      AsyncTask.Begin()
        .If(() => query.IsSelectionChange && query.IsShownByUI, c =>
        {
          Cultures.CurrentInfo = parentThreadCulture;
          _onSelectionChanged(c.CompleteTask);
        })
        .Next(c =>
        {
          Cultures.CurrentInfo = parentThreadCulture;
          if (!query.IsShownByUI)
          {
            DoBackgroundFeatureSearch(query);
          }
          else
          {
            DoForegroundFeatureSearch(query);
          }
        })
        .Start();
    }

    /// <summary>
    /// A foreground search produces results, then top types, then the hierarchy path, and raises
    /// FeatureSearchComplete with isShownByUI true once all three are ready.
    /// </summary>
    private void DoForegroundFeatureSearch(SearchQuery searchQuery)
    {
      var searchString = searchQuery.SearchOptions.SearchString;
      // Recorded before the asynchronous search, so a later foreground search overwrites it and
      // results of the earlier one are dropped in the callback.
      _topPrioritySearch = SearchProcessor.CleanSearchString(searchString);
      var options = searchQuery.SearchOptions;
      options.CurrentHierarchyLevel = CurrentHierarchyLevel;
      var parentThreadCulture = Cultures.CurrentInfo;
      ExecuteSearchAsync(searchQuery,
        result =>
        {
          Cultures.CurrentInfo = parentThreadCulture;
          // IsTopPriority is false for a null or empty search string, so such a search never
          // raises the event.
          if (IsTopPriority(searchString))
          {
            var country = options.CountryType;
            // Reads the level back after ExecuteSearchAsync may have changed it. Both the instance
            // property and the later steps use the updated value.
            var parent = CurrentHierarchyLevel = options.CurrentHierarchyLevel;
            ExtractTopTypesAsync(result.SearchResults.Items, parent, country, top =>
            {
              Cultures.CurrentInfo = parentThreadCulture;
              BuildHierarchyAsync(parent, country, hierarchy =>
              {
                Cultures.CurrentInfo = parentThreadCulture;
                OnFeatureSearchComplete(result, options, true, top, hierarchy);
              });
            });
          }
        });
    }

    /// <summary>
    /// Derives a category and selector from the hierarchy built for itemId. An entry counts only
    /// when its kind is unique: two Type entries, for example among the appended children, leave
    /// the selector null.
    /// </summary>
    public void GetCatSelAsync(decimal itemId, CountryType countryType, Action<string, string> onComplete)
    {
      var parentThreadCulture = Cultures.CurrentInfo;
      BuildHierarchyAsync(itemId, countryType, hierarchy =>
      {
        Cultures.CurrentInfo = parentThreadCulture;
        MILHierarchyRecAdapter type = null;
        // The selector is the Cat of the single Type entry, and the category is the Cat of the
        // single Department entry.
        var types = hierarchy.Where(h => h.Type == MILHierarchyRecAdapter.HeirarchyType.Type).ToList();
        if (types.Count == 1)
        {
          type = types[0];
        }
        string department = null;
        var departments = hierarchy.Where(h => h.Type == MILHierarchyRecAdapter.HeirarchyType.Department).Select(h => h.MILHierarchyRec.Cat).ToList();
        if (departments.Count == 1)
        {
          department = departments[0];
        }
        string selector = null;
        if (type != null)
        {
          selector = type.MILHierarchyRec.Cat;
        }
        onComplete.RunAction(department, selector);
      });
    }

    /// <summary>
    /// Both sides go through CleanSearchString, so strings that differ only in what that method
    /// removes still match.
    /// </summary>
    private bool IsTopPriority(string searchString)
    {
      if (string.IsNullOrEmpty(searchString)) return false;
      var cleanSearchString = SearchProcessor.CleanSearchString(searchString);
      return _topPrioritySearch == cleanSearchString;
    }

    /// <summary>
    /// Background searches skip top types and hierarchy. The event carries empty lists and
    /// isShownByUI false.
    /// </summary>
    private void DoBackgroundFeatureSearch([NotNull] SearchQuery searchQuery)
    {
      var options = searchQuery.SearchOptions;
      var parentThreadCulture = Cultures.CurrentInfo;
      ExecuteSearchAsync(searchQuery,
        result =>
        {
          Cultures.CurrentInfo = parentThreadCulture;
          OnFeatureSearchComplete(result, options, false);
        });
    }

    /// <summary>
    /// Stamps the estimate's profile code on the options. It then resolves the category and trimmed
    /// selector to a hierarchy record, and moves CurrentHierarchyLevel in the options to that
    /// record when one is found.
    /// </summary>
    private void ExecuteSearchAsync(SearchQuery searchQuery, Action<MILSearchResult> onComplete)
    {
      var options = searchQuery.SearchOptions;
      options.ProfileCode = _estData.EstimateDoc.Info.ProfileCode;
      var countryType = options.CountryType;
      var parentThreadCulture = Cultures.CurrentInfo;
      // Only the lookup uses the trimmed selector; options.SearchSelector keeps its '+' or '-'
      // characters.
      GetItemHierarchyByCatSelAsync(options.SearchCategory, SanatizeSelector(options.SearchSelector), countryType,
        (MILHierarchyRec rec) =>
        {
          Cultures.CurrentInfo = parentThreadCulture;
          if (rec != null)
          {
            options.CurrentHierarchyLevel = rec.HierarchyID;
          }
          // With no original item, or in alternate type mode, a plain feature search runs.
          // Otherwise a higher-score search is made for the original item.
          if ((OriginalItem == null || IsInAlternateTypeSearchMode))
          {
            //page + /or search results filter via type.. 
            DoMILFeatureSearchAsync(options, countryType, null, result =>
            {
              Cultures.CurrentInfo = parentThreadCulture;
              ExecuteSearchCompleteAsync(searchQuery, result, onComplete);
            });
          }
          else
          {
            // Retired items are searched by DrillDownItemID and normal items by ItemID.
            if (OriginalItem.DrillDownType == DrillDownEnum.RetiredItem)
            {
              //Selected item is retired, need to map it to its replacement
              _searcher.DoSearchForHigherScoreRetiredItemAsync(OriginalItem.DrillDownItemID, options, result =>
              {
                Cultures.CurrentInfo = parentThreadCulture;
                ExecuteSearchCompleteAsync(searchQuery, result, onComplete);
              });
            }
            else
            {
              _searcher.DoSearchForHigherScoreNormalItemAsync(OriginalItem.ItemID, options, result =>
              {
                Cultures.CurrentInfo = parentThreadCulture;
                ExecuteSearchCompleteAsync(searchQuery, result, onComplete);
              });
            }
          }
        });
    }

    /// <summary>
    /// The query's result subgroup is notified before onComplete, so subscribers to the event see a
    /// subgroup that is already updated.
    /// </summary>
    private void ExecuteSearchCompleteAsync(SearchQuery searchQuery, MILSearchResult result, Action<MILSearchResult> onComplete)
    {
      if (searchQuery != null)
      {
        searchQuery.ResultsSubGroup.MILResultsCompleted(result.SearchResults);
      }
      onComplete.RunAction(result);
    }

    /// <summary>
    /// Caching requires CheckCache and no original item; callers in this class pass null for the
    /// item.
    /// </summary>
    private static bool ShouldCheckCache(SearchOptions searchOptions, SearchResultItem originalItem = null)
    {
      return searchOptions.CheckCache && (originalItem == null);
    }

    /// <summary>
    /// Builds the path from the root down to the given level and appends that level's children,
    /// sorted. Example: level 300 has parent 200, and 200 has parent 100, which is the contents
    /// group. The stack gets 300, 200, 100 and the result is [100, 200, 300] followed by the sorted
    /// children of 300.
    /// </summary>
    public void BuildHierarchyAsync(decimal currentHierarchyLevel, CountryType countryType, [CanBeNull] Action<List<MILHierarchyRecAdapter>> onComplete = null)
    {
      var stack = new Stack<MILHierarchyRecAdapter>();
      var contentsGroupId = GetContentsGroupId(countryType);
      if (currentHierarchyLevel == contentsGroupId)
      {
        currentHierarchyLevel = contentsGroupId;
      }
      MILHierarchyRecAdapter cur = null;
      var hierarchy = new List<MILHierarchyRecAdapter>();
      MILHierarchyRecAdapter currentHierarchyRecAdapter = null;
      var parentThreadCulture = Cultures.CurrentInfo;
      AsyncTask.Do(completer =>
      {
        Cultures.CurrentInfo = parentThreadCulture;
        GetItemHierarchyByIDAsync(currentHierarchyLevel, countryType, (MILHierarchyRec rec) =>
        {
          Cultures.CurrentInfo = parentThreadCulture;
          // If the id is unknown, the first child of parent 0 is used as the root. The task
          // completes only after that lookup has returned.
          Action<MILHierarchyRec> useRec = r =>
          {
            Cultures.CurrentInfo = parentThreadCulture;
            if (r != null)
            {
              currentHierarchyRecAdapter = new MILHierarchyRecAdapter(r, countryType);
              stack.Push(currentHierarchyRecAdapter);
              cur = currentHierarchyRecAdapter;
            }
            completer.CompleteTask();
          };
          if (rec == null)
          {
            //rec will be null if the condition of search set is empty, so default to the first one
            GetItemHierarchyByParentAsync(0, countryType, topParent =>
            {
              if ((topParent != null) && (topParent.Count > 0))
              {
                currentHierarchyLevel = topParent.First().HierarchyID;
                GetItemHierarchyByIDAsync(currentHierarchyLevel, countryType, useRec);
              }
              else
              {
                useRec(null);
              }
            });
            return;
          }
          useRec(rec);
        });
      })
        .While(() => cur != null && cur.HierarchyID != GetContentsGroupId(countryType),
          completer =>
          {
            Cultures.CurrentInfo = parentThreadCulture;
            // Climbs one parent per pass and stops when the current node is the contents group.
            GetItemHierarchyByIDAsync(cur.ParentID, countryType,
              (rec) =>
              {
                Cultures.CurrentInfo = parentThreadCulture;
                if (rec != null)
                {
                  cur = new MILHierarchyRecAdapter(rec, countryType);
                  stack.Push(cur);
                  completer.Continue();
                }
                else
                {
                  // A missing parent ends the climb: the contents group record is pushed in its
                  // place, when it exists, so the path still starts at the root.
                  var contentsId = GetContentsGroupId(countryType);
                  GetItemHierarchyByIDAsync(contentsId, countryType, (contentsRec) =>
                  {
                    Cultures.CurrentInfo = parentThreadCulture;
                    if (contentsRec != null)
                    {
                      cur = new MILHierarchyRecAdapter(contentsRec, countryType);
                      stack.Push(cur);
                    }
                    completer.Break();
                  });
                }
              });
          })
        .Next(completer =>
        {
          Cultures.CurrentInfo = parentThreadCulture;
          // Popping reverses the push order, so the list runs from the root down to the starting
          // level.
          while (stack.Count > 0)
          {
            hierarchy.Add(stack.Pop());
          }
          // If neither the given id nor a top-level fallback resolved, the result is the path
          // built so far, which may be empty, without children.
          if (currentHierarchyRecAdapter == null)
          {
            onComplete.RunAction(hierarchy);
            return;
          }
          // Children are those of the starting record, not of the root reached by the climb.
          GetItemHierarchyByParentAsync(currentHierarchyRecAdapter.HierarchyID, countryType, children =>
          {
            Cultures.CurrentInfo = parentThreadCulture;
            hierarchy.AddRange(GetSortedHierarchy(children, countryType));
            onComplete.RunAction(hierarchy);
          });
        })
        .Start();
    }

    /// <summary>
    /// Null records are dropped. The rest are ordered by HierarchySortScore, with Name as the
    /// tiebreak between equal scores.
    /// </summary>
    private IEnumerable<MILHierarchyRecAdapter> GetSortedHierarchy([NotNull]IEnumerable<MILHierarchyRec> records, CountryType countryType)
    {
      return records.Where(h => h != null)
        .Select(h => new MILHierarchyRecAdapter(h, countryType))
        .OrderBy(h => h.HierarchySortScore)
        .ThenBy(h => h.Name);
    }

    /// <summary>
    /// Turns search results into a list of item types to choose from, along with a "show all
    /// departments" entry. This is done only at the top level (0); any other level gets an empty
    /// list.
    /// </summary>
    private void ExtractTopTypesAsync([NotNull] IEnumerable<ISearchResultItem> searchResults, decimal currentHierarchyLevel, CountryType countryType, [CanBeNull] Action<List<ItemTypeViewModel>> onComplete = null)
    {
      if (currentHierarchyLevel != 0)
      {
        onComplete.RunAction(new List<ItemTypeViewModel>());
        return;
      }
      var results = searchResults.ToArray();
      // Items lacking a category or a selector are skipped. The rest are keyed as
      // category,selector with the selector trimmed; for example ("ELE", "+TV") and ("ELE", "TV")
      // both become "ELE,TV".
      var catSels = from item in results.Where(item => !string.IsNullOrEmpty(item.Category) && !string.IsNullOrEmpty(item.Selector))
                    select new { item, catsel = string.Join(",", new[] { item.Category, SanatizeSelector(item.Selector) }) };
      // Keeps the first 15 distinct keys in result order, then splits each back into a category
      // and a selector at the comma.
      var distinctCatSels = catSels.Select(b => b.catsel).Distinct().Take(15)
        .Select(catsel => new { catsel, cat = catsel.Split(',')[0] })
        .Select(b => new { b, sel = b.catsel.Split(',')[1] })
        .Select(b => new { Category = b.b.cat, Selector = b.sel });
      var itemTypes = new List<ItemTypeViewModel>();
      var parentThreadCulture = Cultures.CurrentInfo;
      // ForEach moves to the next pair only after completer.Continue, so the lookups run one after
      // another. Pairs with no record or no name add nothing.
      AsyncTask.Begin()
        .ForEach(distinctCatSels.ToList(), (catsel, completer) =>
        {
          Cultures.CurrentInfo = parentThreadCulture;
          GetItemHierarchyByCatSelOrDefaultAsync(catsel.Category, catsel.Selector, countryType,
            (MILHierarchyRec rec) =>
            {
              Cultures.CurrentInfo = parentThreadCulture;
              if ((rec != null) && (!string.IsNullOrEmpty(rec.Name)))
              {
                itemTypes.Add(new ItemTypeViewModel
                {
                  Category = catsel.Category,
                  Selector = catsel.Selector,
                  Description = rec.Name,
                  TypeID = rec.HierarchyID,
                });
              }
              completer.Continue();
            });
        })
        .Next(completer =>
        {
          Cultures.CurrentInfo = parentThreadCulture;
          var distinctItemTypes = itemTypes.Distinct(ItemTypeViewModel.CompareByDescription).ToList();
          // Types are deduplicated by description first. A lone type whose TypeID equals the
          // current level gives an empty list instead.
          if (distinctItemTypes.Count == 1 && distinctItemTypes[0].TypeID == currentHierarchyLevel)
          {
            //if only one option, then just use a generic search
            onComplete.RunAction(new List<ItemTypeViewModel>());
            return;
          }
          // The all-departments entry points at the contents group id and goes last. It is added
          // even when no types were found, giving a one-entry list.
          distinctItemTypes.Add(new ItemTypeViewModel() { TypeID = GetContentsGroupId(countryType), Description = RS.SHOW_ALL_DEPARTMENTS, AllDepts = true });
          onComplete.RunAction(distinctItemTypes);
        })
        .Start();
    }

    /// <summary>
    /// Trims '+' and '-' from both ends only: "+TV-" becomes "TV", while "T-V" is kept as it is.
    /// </summary>
    private static string SanatizeSelector(string selector)
    {
      return selector == null ? null : selector.Trim('+', '-');
    }

    /// <summary>
    /// An empty or null category returns null without a lookup. A null selector is passed through
    /// to the lookup unchanged.
    /// </summary>
    private void GetItemHierarchyByCatSelOrDefaultAsync([CanBeNull] string cat, [CanBeNull] string sel, CountryType countryType, [CanBeNull] Action<MILHierarchyRec> onComplete)
    {
      if (string.IsNullOrEmpty(cat))
      {
        onComplete.RunAction((MILHierarchyRec)null);
        return;
      }
      GetItemHierarchyByCatSelAsync(cat, sel, countryType, onComplete);
    }

  }
}
