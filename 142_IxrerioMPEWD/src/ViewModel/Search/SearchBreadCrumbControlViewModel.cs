using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Core.Data;
using Core.Data.Search;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.MVVM;
using GalaSoft.MvvmLight.Messaging;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model.Messages;
using Ixrerio.MP.EWD.Model.Search;

namespace Ixrerio.MP.EWD.ViewModel.Search
{
  /// <summary>
  /// Builds the breadcrumb trail for the current search page. Each trail is a fixed array of shared
  /// Link objects, so changing a link's text changes it in every trail that contains it.
  /// </summary>
  public class SearchBreadCrumbControlViewModel : ViewModelBase<ViewModelBaseEventArgs>
  {
    #region ========== Constants ========
    /// <summary>
    /// These names must match the bound property names, because OnChange raises by string.
    /// </summary>
    private const string PROPERTY_NAME_PATH = "Path";
    private const string PROPERTY_NAME_IS_READ_ONLY = "IsReadOnly";
    /// <summary>
    /// These index constants are not read in this class. REFINE_BY_INDEX is the position of the
    /// refine link in auto search refine trails.
    /// </summary>
    private const int MIL_BRANCH_INDEX = 1;
    private const int DEPT_INDEX = 2;
    private const int GROUP_INDEX = 3;
    private const int TYPE_INDEX = 4;
    private const int BRAND_INDEX = 5;
    private const int MODEL_INDEX = 6;
    private const int REFINE_BY_INDEX = 2;
    #endregion

    #region ========== Class Vars ==============
    private SearchPath _lastPath;
    //Home > (Generic) MIL > Dept > Group> Type> Brand >Model	
    private Link[][] TRAIL_PATHS;
    private Link HOME;
    private Link MIL;
    private Link DEPT;
    private Link GROUP;
    private Link TYPE;
    private Link BRAND;
    private Link MODEL;
    private Link ADVANCED_SEARCH;
    private Link RESULT_GROUPING;
    private Link MIL_RESULTS;
    private Link REPLACEMENTS;
    private Link PRICE_RANGE;
    private Link PL;
    private Link ZENLELIX;
    private Link PHASE;
    private Link REFERENCE;
    private Link RELATED;
    private Link SIMILAR;
    private Link MISC_ITEM;
    private Link DIVISION;
    private Link CATEGORY;
    private Link PL_PLACEHOLDER;
    private Link AUTO_SEARCH_RESULTS;
    private Link WEB_SEARCH_RESULTS_PLACEHOLDER;
    private Link PL_CONTENTS_RESULTS;
    private Link PL_TAM_RESULTS;
    private Link AUTO_LOADING;
    private Link REFINE_PLACEHOLDER;
    private Link LANNERA;

    private SearchBreadCrumbControlModel _model;

    private Messenger _messenger;
    #endregion

    #region ========== Constructor ==============
    public SearchBreadCrumbControlViewModel(SearchBreadCrumbControlModel model, ICoreState xm8State, Action<Link> OnLinkClick, Messenger messenger)
    {
      _model = model;
      _model.PropertyChanged += OnPropertyChange;
      _messenger = messenger;
      RegisterForMessages();
      SetupTrailPaths(xm8State, OnLinkClick);
    }
    #endregion

    #region ========== Properties ==============
    public ObservableCollection<Link> Path
    {
      get { return _model.Path; }
    }
    public bool IsReadOnly
    {
      get { return _model.IsReadOnly; }
      private set
      {
        _model.IsReadOnly = value;
        OnChange(PROPERTY_NAME_IS_READ_ONLY);
      }
    }
    #endregion

    #region ========== Methods =================
    private void OnPropertyChange(string property)
    {
      OnChange(property);
    }
    public void SetPath(SearchPath path, [CanBeNull] SearchOptions currentSearchOptions, SearchType? searchType)
    {
      _model.SetPath(GetPath(path, currentSearchOptions, searchType).Where(link => link != null).ToArray());
      OnChange(PROPERTY_NAME_PATH);
    }
    public void AddLink(Link linkToAdd)
    {
      _model.AddLink(linkToAdd);
      OnChange(PROPERTY_NAME_PATH);
    }
    /// <summary>
    /// Register to recieve messages
    /// </summary>
    private void RegisterForMessages()
    {
      if (_messenger != null)
      {
        _messenger.Register<ReadOnlyStatusChangeMessage>(this, OnReadOnlyStatusChange);
      }
    }

    /// <summary>
    /// Message callback for handling Read Only status change
    /// </summary>
    /// <param name="message"></param>
    private void OnReadOnlyStatusChange(ReadOnlyStatusChangeMessage message)
    {
      IsReadOnly = message.IsReadOnly;
    }

    /// <summary>
    /// Unregister from messages recieved (done for cleanup so memory does not leak)
    /// </summary>
    public void UnRegisterForMessages()
    {
      if (_messenger != null)
      {
        _messenger.Unregister<ReadOnlyStatusChangeMessage>(this);
      }
    }

    /// <summary>
    /// Define all possible paths. Ignore X path
    /// </summary>
    /// <param name="xm8State">Ixrerio core state used to access values for different linkages</param>
    private void SetupTrailPaths(ICoreState xm8State, Action<Link> OnLinkClick)
    {
      SetupTrailPathsFinalize(Core.Data.Res.RS.GENERIC_MIL, OnLinkClick);
      // The trail starts with the resource text for the generic MIL. When the async call returns,
      // only the shared MIL link is relabelled, and every trail that holds it shows the new text.
      if (xm8State != null)
        xm8State.GenericMILTextAsync(milText => MIL.Text = milText);
    }

    /// <summary>
    /// After call to get value for mil setup links
    /// </summary>
    /// <param name="milText">Value from Async call to gett the MIL text from settings</param>
    /// <param name="OnLinkClick">Callback when a Link is clicked</param>
    private void SetupTrailPathsFinalize(string milText, Action<Link> OnLinkClick)
    {
      HOME = new Link { Text = RS.EWD2_SEARCHPAD_HOME, SearchPath = SearchPath.Home, OnLinkClick = OnLinkClick };
      MIL = new Link { Text = milText, SearchPath = SearchPath.MIL, OnLinkClick = OnLinkClick };
      DEPT = new Link { Text = RS.EWD2_SEARCHPAD_DEPT, SearchPath = SearchPath.Dept, OnLinkClick = OnLinkClick };
      GROUP = new Link { Text = RS.EWD2_SEARCHPAD_GROUP, SearchPath = SearchPath.Group, OnLinkClick = OnLinkClick };
      TYPE = new Link { Text = RS.EWD2_SEARCHPAD_TYPE, SearchPath = SearchPath.Type, OnLinkClick = OnLinkClick };
      BRAND = new Link { Text = RS.EWD2_SEARCHPAD_BRAND, SearchPath = SearchPath.Brand, OnLinkClick = OnLinkClick };
      MODEL = new Link { Text = RS.EWD2_SEARCHPAD_MODEL, SearchPath = SearchPath.Model, OnLinkClick = OnLinkClick };
      ADVANCED_SEARCH = new Link { Text = RS.EWD2_SEARCHPAD_SEARCH_BY_FEATURE, SearchPath = SearchPath.AdvancedSearch, OnLinkClick = OnLinkClick };
      RESULT_GROUPING = new Link { Text = RS.EWD2_SEARCHPAD_SEARCH_RESULTS, SearchPath = SearchPath.PLResultGrouping, OnLinkClick = OnLinkClick };
      MIL_RESULTS = new Link { Text = RS.EWD2_SEARCHPAD_RESULTS, SearchPath = SearchPath.MILWebSearchResults, OnLinkClick = OnLinkClick };
      REPLACEMENTS = new Link { Text = RS.EWD2_SEARCHPAD_REPLACEMENTS, SearchPath = SearchPath.MILWebSearchReplacements, OnLinkClick = OnLinkClick };
      PRICE_RANGE = new Link { Text = RS.EWD2_SEARCHPAD_PRICE_RANGE, SearchPath = SearchPath.AutoSearchWebResultsPriceRange, OnLinkClick = OnLinkClick };
      PL = new Link { Text = RS.EWD2_SEARCHPAD_PRICE_LIST, SearchPath = SearchPath.PL, OnLinkClick = OnLinkClick };
      ZENLELIX = new Link { Text = RS.EWD2_SEARCHPAD_ZENLELIX, SearchPath = SearchPath.ZENLELIX, OnLinkClick = OnLinkClick };
      PHASE = new Link { Text = RS.EWD2_SEARCHPAD_PHASE, SearchPath = SearchPath.Phase, OnLinkClick = OnLinkClick };
      REFERENCE = new Link { Text = RS.EWD2_SEARCHPAD_REFERENCE, SearchPath = SearchPath.Reference, OnLinkClick = OnLinkClick };
      RELATED = new Link { Text = RS.EWD2_SEARCHPAD_RELATED_ITEMS, SearchPath = SearchPath.Related, OnLinkClick = OnLinkClick };
      SIMILAR = new Link { Text = RS.EWD2_SEARCHPAD_SIMILAR_ITEMS, SearchPath = SearchPath.Similar, OnLinkClick = OnLinkClick };
      MISC_ITEM = new Link { Text = RS.EWD2_SEARCHPAD_MISC_ITEM, SearchPath = SearchPath.MiscItem, OnLinkClick = OnLinkClick };
      DIVISION = new Link { Text = RS.EWD2_SEARCHPAD_DIV, SearchPath = SearchPath.Division, OnLinkClick = OnLinkClick };
      CATEGORY = new Link { Text = RS.EWD2_SEARCHPAD_CAT, SearchPath = SearchPath.Category, OnLinkClick = OnLinkClick };
      // This link has no click handler, so it shows as plain text.
      PL_PLACEHOLDER = new Link { Text = RS.EWD2_PL_PLACEHOLDER, SearchPath = SearchPath.PL };
      AUTO_SEARCH_RESULTS = new Link { Text = RS.EWD2_AUTO_SEARCH_RESULTS, SearchPath = SearchPath.AutoSearchResults, OnLinkClick = OnLinkClick };
      WEB_SEARCH_RESULTS_PLACEHOLDER = new Link { Text = RS.EWD2_AUTO_SEARCH_RESULTS_SET, SearchPath = SearchPath.AutoSearchWebResultsSet, OnLinkClick = OnLinkClick };
      PL_CONTENTS_RESULTS = new Link { Text = RS.GENERAL_QUOTE_RESULTS, SearchPath = SearchPath.PLContentsResults, OnLinkClick = OnLinkClick };
      PL_TAM_RESULTS = new Link { Text = RS.EWD2_PRICE_LIST_TAM_RESULTS, SearchPath = SearchPath.PLTAMResults, OnLinkClick = OnLinkClick };
      AUTO_LOADING = new Link { Text = RS.AUTO_LOADING_ITEMS, SearchPath = SearchPath.AutoLoadingSearchResults, OnLinkClick = OnLinkClick };
      REFINE_PLACEHOLDER = new Link { Text = RS.REFINE_PLACEHOLDER, SearchPath = SearchPath.AutoSearchRefineResults, OnLinkClick = OnLinkClick };
      LANNERA = new Link { Text = RS.LANNERA_ITEMS, SearchPath = SearchPath.LANNERA, OnLinkClick = OnLinkClick };

      // There is one slot per SearchPath value, indexed by the enum's integer value. This assumes
      // the values run from 0 with no gaps. Paths with no entry below, such as
      // MILWebSearchRefineReplacements, leave the slot null.
      TRAIL_PATHS = new Link[Enum.GetValues(typeof(SearchPath)).Length][];
      //Home > (Generic) MIL > Dept > Group> Type> Brand >Model
      TRAIL_PATHS[(int)SearchPath.Home] = new[] { HOME };
      TRAIL_PATHS[(int)SearchPath.MIL] = new[] { HOME, MIL };
      TRAIL_PATHS[(int)SearchPath.Dept] = new[] { HOME, MIL, DEPT };
      TRAIL_PATHS[(int)SearchPath.Group] = new[] { HOME, MIL, DEPT, GROUP };
      TRAIL_PATHS[(int)SearchPath.Type] = new[] { HOME, MIL, DEPT, GROUP, TYPE };
      TRAIL_PATHS[(int)SearchPath.Brand] = new[] { HOME, MIL, DEPT, GROUP, TYPE, BRAND };
      TRAIL_PATHS[(int)SearchPath.Model] = new[] { HOME, MIL, DEPT, GROUP, TYPE, BRAND, MODEL };
      TRAIL_PATHS[(int)SearchPath.MILWebSearchReplacements] = new[] { HOME, MIL, DEPT, GROUP, TYPE, BRAND, MODEL, REPLACEMENTS };
      TRAIL_PATHS[(int)SearchPath.AdvancedSearch] = new[] { HOME, MIL, ADVANCED_SEARCH };
      TRAIL_PATHS[(int)SearchPath.MILWebSearchResults] = new[] { HOME, AUTO_SEARCH_RESULTS, MIL_RESULTS };
      TRAIL_PATHS[(int)SearchPath.MILWebSearchRefineResults] = new[] { HOME, AUTO_SEARCH_RESULTS, REFINE_PLACEHOLDER, MIL_RESULTS };
      TRAIL_PATHS[(int)SearchPath.PL] = new[] { HOME, PL };
      TRAIL_PATHS[(int)SearchPath.PLResultGrouping] = new[] { HOME, PL, RESULT_GROUPING };
      TRAIL_PATHS[(int)SearchPath.ZENLELIX] = new[] { HOME, PL, ZENLELIX };
      TRAIL_PATHS[(int)SearchPath.Phase] = new[] { HOME, PL, ZENLELIX, PHASE };
      TRAIL_PATHS[(int)SearchPath.Reference] = new[] { HOME, PL, REFERENCE };
      TRAIL_PATHS[(int)SearchPath.Related] = new[] { HOME, PL, RELATED };
      TRAIL_PATHS[(int)SearchPath.Similar] = new[] { HOME, PL, SIMILAR };
      TRAIL_PATHS[(int)SearchPath.MiscItem] = new[] { HOME, PL, MISC_ITEM };
      // The second entry is left null. GetPath skips setting SearchOptions on a null last link,
      // and SetPath leaves the null out of the trail.
      TRAIL_PATHS[(int)SearchPath.FEC] = new Link[] { HOME, null };
      TRAIL_PATHS[(int)SearchPath.Division] = new[] { HOME, DIVISION };
      TRAIL_PATHS[(int)SearchPath.Category] = new[] { HOME, CATEGORY };
      TRAIL_PATHS[(int)SearchPath.MiscMILItem] = new[] { HOME, MIL, MISC_ITEM };
      TRAIL_PATHS[(int)SearchPath.PLRefineResults] = new[] { HOME, CATEGORY, PL_PLACEHOLDER, MODEL };
      TRAIL_PATHS[(int)SearchPath.AutoSearchResults] = new[] { HOME, AUTO_SEARCH_RESULTS };
      TRAIL_PATHS[(int)SearchPath.AutoSearchWebResultsSet] = new[] { HOME, AUTO_SEARCH_RESULTS, WEB_SEARCH_RESULTS_PLACEHOLDER };
      TRAIL_PATHS[(int)SearchPath.PLContentsResults] = new[] { HOME, AUTO_SEARCH_RESULTS, PL_CONTENTS_RESULTS };
      TRAIL_PATHS[(int)SearchPath.PLTAMResults] = new[] { HOME, AUTO_SEARCH_RESULTS, PL_TAM_RESULTS };
      TRAIL_PATHS[(int)SearchPath.PLNoAutoTAMResults] = new[] { HOME, PL, PL_TAM_RESULTS };
      TRAIL_PATHS[(int)SearchPath.AutoSearchRefineResults] = new[] { HOME, AUTO_SEARCH_RESULTS, REFINE_PLACEHOLDER };
      TRAIL_PATHS[(int)SearchPath.AutoSearchWebResultsRefineSet] = new[] { HOME, AUTO_SEARCH_RESULTS, REFINE_PLACEHOLDER, WEB_SEARCH_RESULTS_PLACEHOLDER };
      TRAIL_PATHS[(int)SearchPath.PLContentsRefineResults] = new[] { HOME, AUTO_SEARCH_RESULTS, REFINE_PLACEHOLDER, PL_CONTENTS_RESULTS };
      TRAIL_PATHS[(int)SearchPath.PLTAMRefineResults] = new[] { HOME, AUTO_SEARCH_RESULTS, REFINE_PLACEHOLDER, PL_TAM_RESULTS };
      TRAIL_PATHS[(int)SearchPath.StraightToReplacement] = new[] { HOME, REPLACEMENTS };
      TRAIL_PATHS[(int)SearchPath.AutoLoadingSearchResults] = new[] { HOME, AUTO_LOADING };
      TRAIL_PATHS[(int)SearchPath.LANNERA] = new[] { HOME, LANNERA };
    }
    /// <summary>
    /// Get path information associated with page that is associated with
    /// the currently active page
    /// </summary>
    /// <param name="path">Current page view</param>
    /// <param name="currentSearchOptions">Current path information for active page</param>
    /// <param name="searchType">Current page specific information for breadcrumb results page type</param>
    /// <returns></returns>
    private Link[] GetPath(SearchPath path, [CanBeNull] SearchOptions currentSearchOptions, SearchType? searchType)
    {
      Link[] pathToReturn;
      switch (path)
      {
        case SearchPath.MILWebSearchReplacements:
        case SearchPath.MILWebSearchRefineReplacements:
        case SearchPath.AutoSearchWebResultsPriceRange:
        case SearchPath.AutoSearchWebResultsRefinePriceRange:
          // Replacements and price range pages have no trail of their own. They extend the trail
          // of the page shown before, which is held in _lastPath. A new Link copy is appended so
          // the shared REPLACEMENTS or PRICE_RANGE instance is not changed.
          List<Link> links = new List<Link>(TRAIL_PATHS[(int)_lastPath]);
          //if we're currently on a price range search page for Refine or Web results
          if (path == SearchPath.AutoSearchWebResultsPriceRange ||
              path == SearchPath.AutoSearchWebResultsRefinePriceRange)
          {
            links.Add(new Link(PRICE_RANGE));
            //otherwise it's a replacements page
          }
          else
            links.Add(new Link(REPLACEMENTS));
          pathToReturn = links.ToArray();
          break;
        default:
          pathToReturn = TRAIL_PATHS[(int)path];
          break;
      }
      // The last link keeps the search options, so clicking it can reopen the same search. In the
      // default case this writes onto the shared link in TRAIL_PATHS. For FEC the last entry is
      // null, so it is skipped.
      if (pathToReturn[pathToReturn.Length - 1] != null)
        pathToReturn[pathToReturn.Length - 1].SearchOptions = currentSearchOptions;
      SetLinkTextForSearchType(pathToReturn, searchType);
      // This runs after the search type text is set. For trails that start Home >
      // AutoSearchResults > REFINE_PLACEHOLDER, index 2 is the placeholder that is relabelled
      // here.
      pathToReturn = SetRefineBy(pathToReturn, currentSearchOptions);
      // This is stored after the trail is built, so the next replacements or price range page
      // extends this page's trail. Paths without a trail of their own are not stored.
      if (TRAIL_PATHS[(int)path] != null)
        _lastPath = path;
      return pathToReturn;
    }
    /// <summary>
    /// Append search type to text for link, if there is search type, (e.g., nextag, amazon)
    /// </summary>
    /// <param name="linksPath">Path being updated for breadcrumb bar display</param>
    /// <param name="searchType">Type of page being navigated to, amazon, nextah</param>
    private void SetLinkTextForSearchType([CanBeNull] IEnumerable<Link> linksPath, SearchType? searchType)
    {
      if (linksPath == null)
        return;
      // Without a search type, the web results link keeps whatever text it was last given. This is
      // because the link is shared across trails.
      if (!searchType.HasValue)
        return;
      //use link that is web results for price range
      Link optionalLinkForUpdate = linksPath.FirstOrDefault(link => link == WEB_SEARCH_RESULTS_PLACEHOLDER);
      if (optionalLinkForUpdate != null)
      {
        //update text to have searchtype so that user knows what kind of results they're visiting
        string text = optionalLinkForUpdate.Text;
        //if there was a search type append it to the link
        if (searchType.HasValue)
          switch (searchType.Value)
          {
            // Unknown search types leave the current text unchanged.
            case SearchType.COMBINED:
              text = RS.COMBINED_RESULTS;
              break;
            case SearchType.Amazon:
              text = RS.AMAZON;
              break;
            case SearchType.NexTag:
              text = RS.NEXTAG;
              break;
            case SearchType.Ebay:
              text = RS.EBAY;
              break;
            default:
              break;
          }
        optionalLinkForUpdate.Text = text;
      }
    }
    /// <summary>
    /// Set refine by
    /// </summary>
    /// <param name="path"></param>
    /// <param name="currentSearchOptions"></param>
    /// <returns></returns>
    private Link[] SetRefineBy([CanBeNull] Link[] path, [CanBeNull] SearchOptions currentSearchOptions)
    {
      //if we aren't on a search ressult page or we don't have search options to use
      //rerturn what we've got so far
      if (path == null || path.Length <= REFINE_BY_INDEX || currentSearchOptions == null)
        return path;
      //if this is a refine breadcrumb, update it with the refine text
      if (path[REFINE_BY_INDEX] == REFINE_PLACEHOLDER)
      {
        switch (currentSearchOptions.FilterType)
        {
          case SearchOptions.SearchFilterType.PRICE:
            // If the mobile is on the refine for search results, include the refine information in the breadcrumbs
            // ReSharper disable CompareOfFloatsByEqualityOperator
            if (currentSearchOptions.EndPriceRange != 0)
            {
              // ReSharper restore CompareOfFloatsByEqualityOperator
              bool displayDecimal1 = currentSearchOptions.BeginPriceRange != (int)currentSearchOptions.BeginPriceRange;
              bool displayDecimal2 = currentSearchOptions.EndPriceRange != (int)currentSearchOptions.EndPriceRange;
              path[REFINE_BY_INDEX].Text = RS.REFINE_BY_PRICE(SysString.FormatCurrency((double)currentSearchOptions.BeginPriceRange, displayDecimal1 ? 2 : 0), SysString.FormatCurrency((double)currentSearchOptions.EndPriceRange, displayDecimal2 ? 2 : 0));
            }
            else
            {
              bool displayDecimal2 = currentSearchOptions.BeginPriceRange != (int)currentSearchOptions.BeginPriceRange;
              path[REFINE_BY_INDEX].Text = RS.REFINE_BY_PRICE_MIN_ONLY(SysString.FormatCurrency((double)currentSearchOptions.BeginPriceRange, displayDecimal2 ? 2 : 0));
            }
            break;
          case SearchOptions.SearchFilterType.BRAND:
            path[REFINE_BY_INDEX].Text = RS.REFINE_BY_BRAND(currentSearchOptions.Brand);
            break;
          case SearchOptions.SearchFilterType.VENDOR:
            path[REFINE_BY_INDEX].Text = RS.REFINE_BY_VENDOR(currentSearchOptions.Vendor);
            break;
          default:
            path[REFINE_BY_INDEX].Text = "Not Refined";
            break;
        }
      }
      return path;
    }
    #endregion
  }
}
