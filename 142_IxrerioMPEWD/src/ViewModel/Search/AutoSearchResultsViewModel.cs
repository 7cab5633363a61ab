/*
 * Turns the results of one automatic search into grouped view models and navigation links for the
 * search results screens. RunSearch hands the options to the model. Its completion callback sorts
 * the result set's subgroups by search type into price list, combined, contents, internet and
 * refine collections and raises property changes. It then either navigates at once or, for the
 * PLTAM path, waits for SearchCompleted and opens the exact price list group. Drilling into a
 * group or an item list builds a Link whose Tag holds a new price list or contents view model,
 * wired to this class's events and enablement checks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using Core.Data;
using Core.Data.Search;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model.Search;

namespace Ixrerio.MP.EWD.ViewModel.Search
{
  public class AutoSearchResultsViewModel : ViewModelBase<ViewModelBaseEventArgs>
  {
    /// events are handled by either the parent tool UI or WizardExplorerManager
    public event Action<Link> Navigate;
    /// <summary>
    /// Passed on as a plain delegate to every contents view model built by CreateContentsViewModel,
    /// along with SubmitItemForReplacement.
    /// </summary>
    public event Action<List<SearchResultItem>> SubmitItemsToEntry;
    public event Action<SearchResultItem> SubmitItemForReplacement;
    /// <summary>
    /// Handed unchanged to each contents view model, which calls it to decide whether its replace
    /// menu option is enabled.
    /// </summary>
    public Func<List<SmartListRow>, bool> ShouldReplaceMenuOptionBeEnabled {get; set;}
    /// <summary>
    /// This is fired when the user hits the search on the autonomus search 
    /// refine results page. AutoSearchManager handles this event.
    /// </summary>
    public event Action<SearchOptions> RunRefineSearch;

    /// <summary>
    /// This event is fired when the user enters verify price note text that is
    /// not in sketch mode (ie sketch mode false and EDPL is set).
    /// Handled in MainCoordinator.
    ///  </summary>
    public event Action<string> SetVerifyPriceNote;
    
    /// <summary>
    ///  This event is fired when the user enters a note on an item that is
    ///  not in sketch mode (in other words the EDPL should be populated).
    ///  Handled in MainCoordinator
    /// </summary>
    public event Action<string, int> AttachNoteToItem;

    /// <summary>
    /// Fires when the user wants to run a search with alternate spell text.
    /// Handled by AutoSearchSets
    /// </summary>
    public event Action<string> DoSearch;

    /// <summary>
    /// Holds the action that detaches the contents view model most recently built by
    /// CreateContentsViewModel. Each new build overwrites it, so CleanUp only unhooks the last one.
    /// </summary>
    private Action PretendToCleanUpOrphans { get; set; }

    private AutoSearchResultsModel _model;

    [NotNull]
    private Dispatcher _dispatcher;

    /// <summary>
    /// Set only by the constructor. The properties below read through it without a null check.
    /// </summary>
    [CanBeNull]
    public AutoSearchResultsModel Model
    {
      get { return _model; }
    }

    [CanBeNull]
    public SearchOptions SearchOptions
    {
      get { return _model.SearchOptions; }
    }
    
    [CanBeNull]
    public SearchResultsSet SearchResultsSet
    {
      get { return _model.SearchResultsSet; }
    }

    [CanBeNull]
    public ObservableCollection<AutoSearchResultsItemViewModel>
      TamSearchResultItemViewModels { get; private set; }

    /// <summary>
    /// True only when the collection exists and has at least one group, so the section stays hidden
    /// before the first search and when the search returns no price list groups.
    /// </summary>
    public bool TamSearchResultsVisible
    {
      get
      {
        return TamSearchResultItemViewModels != null &&
               TamSearchResultItemViewModels.Count > 0;
      }
    }

    [CanBeNull]
    public ObservableCollection<AutoSearchResultsItemViewModel>
      CombinedSearchResultItemViewModels { get; private set; }

    public bool CombinedSearchResultsVisible
    {
      get
      {
        return CombinedSearchResultItemViewModels != null &&
          CombinedSearchResultItemViewModels.Count > 0;
      }
    }

    [CanBeNull]
    public ObservableCollection<AutoSearchResultsItemViewModel>
      XactContentsSearchResultItemViewModels { get; private set; }

    public bool XactContentsSearchResultsVisible
    {
      get
      {
        return XactContentsSearchResultItemViewModels != null &&
               XactContentsSearchResultItemViewModels.Count > 0;
      }
    }

    [CanBeNull]
    public ObservableCollection<AutoSearchResultsItemViewModel>
      IntegratedInternetSearchResultItemViewModels { get; private set; }

    public bool IntegratedInternetSearchResultsVisible
    {
      get
      {
        return IntegratedInternetSearchResultItemViewModels != null &&
               IntegratedInternetSearchResultItemViewModels.Count > 0;
      }
    }

    [CanBeNull]
    public AutoSearchResultsRefineViewModel RefineViewModel { get; private set; }

    public bool RefineResultsVisible
    {
      get { return RefineViewModel != null; }
    }

    [NotNull]
    public ICommand AlternateSpellTextCommand { get; private set; }

    /// <summary>
    /// Returns the localized "did you mean" prompt built around the result set's alternate text.
    /// When there is no result set or no alternate text it returns an empty string, never null.
    /// </summary>
    [CanBeNull]
    public string AlternateSpellText
    {
      get
      {
        SearchResultsSet searchResultsSet = SearchResultsSet;
        if (searchResultsSet != null && !String.IsNullOrEmpty(searchResultsSet.AlternateSpellText))
        {
          return RS.DID_YOU_MEAN_0(searchResultsSet.AlternateSpellText);
        }
        return "";
      }
    }

    public AutoSearchResultsViewModel([NotNull] AutoSearchResultsModel model, Dispatcher dispatcher)
    {
      AlternateSpellTextCommand = new RelayCommand(OnAlternateSpellTextCommand);

      _model = model;
      _dispatcher = dispatcher;
    }

    private void DispatcherInvoke([NotNull] Action action)
    {
      if (_dispatcher != null)
      {
        _dispatcher.Invoke(action);
      }
    }

    private void OnAlternateSpellTextCommand()
    {
      SearchResultsSet searchResultsSet = SearchResultsSet;
      // Passes the raw alternate text, not the formatted prompt, so the handler of DoSearch can
      // search with it directly. With no result set it passes an empty string.
      string alternateSpellText = (searchResultsSet == null) ? "" : searchResultsSet.AlternateSpellText;
      SysAction.RunAction(DoSearch, alternateSpellText);
    }

    public void RefreshAlternateSpellText()
    {
      // The getter has no backing field, so it must be raised by hand whenever the result set's
      // alternate text may have changed.
      OnChange("AlternateSpellText");
      OnChange("AlternateSpellTextVisible");
    }

    /// <summary>
    /// Fires off a new search after modifying options on the refine tab.
    /// </summary>
    private void OnRunRefineSearch(SearchOptions obj)
    {
      // Copies the delegate to a local so a handler removed between the null check and the call
      // cannot cause a null invocation.
      Action<SearchOptions> runRefineSearch = RunRefineSearch;
      if (runRefineSearch != null)
      {
        runRefineSearch(obj);
      }
    }

    /// <summary>
    /// Runs the search through the model and sets up the grouped search results
    /// viewmodels upon completion.
    /// </summary>
    /// <param name="searchOptions"> Search Options of what to search for</param>
    /// <param name="SearchSetCompleted">Delegate method to invoke when set is completed</param>
    /// <param name="path">Search path</param>
    /// <param name="SearchIDDelegate">Delagate to invoke with the search ID (ie the set - used for export reports)</param>
    public void RunSearch([NotNull] SearchOptions searchOptions,
      [NotNull] SearchCompletedHandler SearchSetCompleted,
      [NotNull]Action<string> SearchIDDelegate,
      SearchPath path = SearchPath.AutoSearchResults)
    {
      // The callback rebuilds the groups from the model's current SearchResultsSet rather than
      // from its argument, so the model must hold the new set before the callback runs.
      _model.RunSearch(searchOptions, delegate(SearchResultsSet searchResultsSet)
      {
        SetUpSearchResults();

        // Hooked on the set passed to the callback. UnHookSearchCompletedHandler later removes it
        // from the model's set, so both must be the same instance for the unhook to work.
        searchResultsSet.SearchCompleted += SearchSetCompleted;

        // On the PLTAM path no navigation happens yet. WaitForPLTAMResults navigates once the set
        // reports completion and the exact price list group can be read.
        if (path == SearchPath.PLTAMResults)
        {
          //To navigate directly to a PL group, we'll have to 
          //1. Run the search (like above)
          //2. get the results back
          //3. get the singular PL group
          _model.SearchResultsSet.SearchCompleted += WaitForPLTAMResults;
        }
        else
        {
          // Every other path navigates at once with the options that were searched, even though
          // the set may still be filling.
          SysAction.RunAction(Navigate, new Link { SearchPath = path, SearchOptions = searchOptions });    
        }
      }, SearchIDDelegate);
    }

    /// <summary>
    /// When doing a replacment, we might have to skip the group/bc result
    /// screen. Use these command to determine what to do.
    /// </summary>
    private void WaitForPLTAMResults(string id, int count)
    {
      // Unsubscribes itself first so it runs once per search, even if the set raises
      // SearchCompleted again.
      _model.SearchResultsSet.SearchCompleted -= WaitForPLTAMResults;

      // If the set has no exact price list group, or its options are not a SearchOptions, the
      // method returns without navigating.
      SearchResultsSetSubGroup group = _model.SearchResultsSet.GetGroup(SearchType.PLExact);

      if (group != null)
      {
        SearchOptions options = group.SearchOptions as SearchOptions;
        if (options != null)
        {
          Link link = new Link();
          link.SearchType = group.SearchType;
          
          string searchString = options.SearchString.Trim();
          if(!string.IsNullOrEmpty(searchString))
          {
            // The group is fetched by PLExact, so for that group the path becomes PLTAMResults.
            // Any other group type would go to AdditionPL.
            var path = (group.SearchType == SearchType.PLExact)
                               ? SearchPath.PLTAMResults
                               : SearchPath.AdditionPL;
            link.SearchPath = path;

            // Built from the model's EDPL and sketch mode; the price list results of the group are
            // loaded into the new view model, which travels to the target screen as the link's
            // Tag.
            var searchPriceListItemsModel =
              new SearchPriceListItemsModel(_model.EDPL, !_model.SketchMode, true, _model.SketchMode);
            var vm = new SearchPriceListItemsViewModel(searchPriceListItemsModel, _dispatcher);
            vm.SetData(group.PLResults);
            link.Tag = vm;
          }
          else
          {
            // A blank or whitespace-only search string is treated as an error here rather than
            // producing a link with no search path.
            throw new Exception("Empty string in search");
          }
          //if we get here, we want to navigate to the addition or replacement screen...
          SysAction.RunAction(Navigate, link);
        }
      }
    }

    /// <summary>
    /// Ensures that the search results model won't fire off the event when deleted
    /// </summary>
    public void UnHookSearchCompletedHandler([NotNull]SearchCompletedHandler SearchSetCompleted)
    {
      // No result set exists before the first search, so the guard turns the unhook into a no-op
      // in that case.
      if (_model.SearchResultsSet != null)
      {
        _model.SearchResultsSet.SearchCompleted -= SearchSetCompleted;
      }
    }

    public void CleanUp()
    {
      // Non-null only after at least one contents view model has been created.
      if (PretendToCleanUpOrphans != null)
      {
        // pretend tp forcibly clean up anything hanging onto the root (to find by profiling)
        PretendToCleanUpOrphans();
      }
      CleanUpMemory();
    }

    private void SetUpSearchResults()
    {
      var tamSearchResults = new List<SearchResultsSetSubGroup>();
      var xactContentEtimateResults = new List<SearchResultsSetSubGroup>();
      var integratedInternetSearchResults = new List<SearchResultsSetSubGroup>();
      var combinedSearchResults = new List<SearchResultsSetSubGroup>();
      var refineResultsByResults = new List<SearchResultsSetSubGroup>();

      // One pass over the result set fills all five lists, so each subgroup lands in exactly one
      // section.
      SplitOutSearchResultsSubGroups(tamSearchResults, xactContentEtimateResults,
        integratedInternetSearchResults, combinedSearchResults, refineResultsByResults);

      // Each collection is replaced with a new one, not cleared and refilled, so the properties
      // and their visibility flags are announced as changed afterwards.
      TamSearchResultItemViewModels = CreateAutoSearchResultsItemViewModels(tamSearchResults);
      CombinedSearchResultItemViewModels = CreateAutoSearchResultsItemViewModels(combinedSearchResults);
      XactContentsSearchResultItemViewModels = CreateAutoSearchResultsItemViewModels(xactContentEtimateResults);
      IntegratedInternetSearchResultItemViewModels = CreateAutoSearchResultsItemViewModels(integratedInternetSearchResults);
      // Can throw when the result set or its options are null, or when there is more than one
      // refine group. The collections above are already replaced by then, but no change
      // notifications go out.
      RefineViewModel = CreateAutoSearchResultsRefineViewModel(refineResultsByResults);

      OnChange("TamSearchResultItemViewModels");
      OnChange("TamSearchResultsVisible");
      OnChange("CombinedSearchResultItemViewModels");
      OnChange("CombinedSearchResultsVisible");
      OnChange("XactContentsSearchResultItemViewModels");
      OnChange("XactContentsSearchResultsVisible");
      OnChange("IntegratedInternetSearchResultItemViewModels");
      OnChange("IntegratedInternetSearchResultsVisible");
      OnChange("RefineViewModel");
      OnChange("RefineResultsVisible");
    }

    private void SplitOutSearchResultsSubGroups([NotNull]ICollection<SearchResultsSetSubGroup> tamResults,
      [NotNull] ICollection<SearchResultsSetSubGroup> xactContentsResults, [NotNull] ICollection<SearchResultsSetSubGroup> internetResults,
      [NotNull] ICollection<SearchResultsSetSubGroup> combinedResults, [NotNull] ICollection<SearchResultsSetSubGroup> refineResultsByResults)
    {
      // Subgroups are read by index, so each section keeps the order the result set gives them.
      // Null subgroups are skipped.
      SearchResultsSet searchResultsSet = SearchResultsSet;
      if (searchResultsSet != null)
      {
        int count = searchResultsSet.Count;
        for (int indexOnPage = 0; indexOnPage < count; indexOnPage ++)
        {
          SearchResultsSetSubGroup subGroup = searchResultsSet.GetGroup(indexOnPage);

          if (subGroup != null)
          {
            switch (subGroup.SearchType)
            {
              case SearchType.PageFullOfRefinementChoices:
                refineResultsByResults.Add(subGroup);
                break;
              case SearchType.XactContentsCombined:
                combinedResults.Add(subGroup);
                break;
              // All four price list match kinds share one section. For example, a set with a
              // PLExact and a PLContains group yields two entries in
              // TamSearchResultItemViewModels.
              case SearchType.PLExact:
              case SearchType.PLContains:
              case SearchType.PLBroken:
              case SearchType.PLFulltext:
                tamResults.Add(subGroup);
                break;
              case SearchType.XactContents:
                xactContentsResults.Add(subGroup);
                break;
              case SearchType.XactNetFulltext:
              case SearchType.XactNetSimilar:
              case SearchType.XactNetPeek:
                internetResults.Add(subGroup);
                break;
              // Clip results are shown in the same section as contents results.
              case SearchType.ClipNet:
                xactContentsResults.Add(subGroup);
                break;
              default:
                // Any search type not listed above stops the whole setup, so a new search type
                // must be added to this switch before it can appear in results.
                throw new Exception(string.Format("Invalid search set type: {0}", subGroup.SearchType));
            }
          }
        }
      }
    }

    [NotNull]
    private ObservableCollection<AutoSearchResultsItemViewModel>
      CreateAutoSearchResultsItemViewModels([NotNull] List<SearchResultsSetSubGroup> subGroups)
    {
      ObservableCollection<AutoSearchResultsItemViewModel> vms = new ObservableCollection<AutoSearchResultsItemViewModel>();
      foreach (SearchResultsSetSubGroup subGroup in subGroups)
      {
        if (subGroup != null)
        {
          vms.Add(CreateAutoSearchResultsItemViewModel(subGroup));
        }
      }
      return vms;
    }

    [NotNull]
    private AutoSearchResultsItemViewModel CreateAutoSearchResultsItemViewModel(
      [NotNull] SearchResultsSetSubGroup subGroup)
    {
      AutoSearchResultsItemModel model = new AutoSearchResultsItemModel(subGroup);
      AutoSearchResultsItemViewModel result = new AutoSearchResultsItemViewModel(model);
      // Each group view model reports a drill-down through this handler, which turns the group
      // into a navigation link.
      result.ShowSearchResults += AutoSearchResultsItemViewModel_ShowSearchResults;
      return result;
    }

    [CanBeNull]
    private AutoSearchResultsRefineViewModel CreateAutoSearchResultsRefineViewModel([NotNull] List<SearchResultsSetSubGroup> subGroups)
    {
      // These checks run even when there is no refine group, so a search result with no options
      // fails here before the count is looked at.
      if (_model.SearchResultsSet == null)
      {
        throw new InvalidOperationException("SearchResultsSet should not be null");
      }
      if (_model.SearchResultsSet.SearchOptions == null)
      {
        throw new InvalidOperationException("SearchOptions should not be null");
      }
      // No refine group yields null, which makes RefineResultsVisible false. Exactly one group is
      // allowed; two or more throw.
      if (subGroups.Count == 0)
      {
        return null;
      }
      if (subGroups.Count != 1)
      {
        throw new InvalidOperationException("There should only be one sub group");
      }
      SearchResultsSetSubGroup subGroup = subGroups[0];
      if (subGroup == null)
      {
        throw new InvalidOperationException("The SubGroup should not be null");
      }

      AutoSearchResultsRefineModel model = new AutoSearchResultsRefineModel(_model.SearchResultsSet.SearchOptions, subGroup);
      AutoSearchResultsRefineViewModel result = new AutoSearchResultsRefineViewModel(model);
      // Refine searches started from the refine tab are forwarded to RunRefineSearch through
      // OnRunRefineSearch.
      result.RunRefineSearch += OnRunRefineSearch;
      return result;
    }

    private void AutoSearchResultsItemViewModel_ShowSearchResults([NotNull] SearchResultsSetSubGroup subGroup)
    {
      Link link = CreateNavigationLink(subGroup);
      SysAction.RunAction(Navigate, link);
    }

    public void ShowSearchResults([NotNull]List<SearchResultItem> items, SearchResultItem.DrillDownEnum type, [CanBeNull] SearchOptions currentSearchOptions)
    {
      Link link = CreateNavigationLink(items, type, currentSearchOptions);
      SysAction.RunAction(Navigate, link);
    }

    [NotNull]
    private Link CreateNavigationLink([NotNull] SearchResultsSetSubGroup subGroup)
    {
      Link link = new Link();
      link.SearchType = subGroup.SearchType;
      // The same options, possibly null after the cast, are put on the link in both branches
      // below.
      SearchOptions options = subGroup.SearchOptions as SearchOptions;

      if (subGroup.IsPLSearch)
      {
        string searchString = options.SearchString.Trim();
        if (!string.IsNullOrEmpty(searchString))
        {
          // A drill-down into the exact price list group opens the replacement screen; contains,
          // broken and full-text groups open the addition screen.
          var path = (subGroup.SearchType == SearchType.PLExact)
                               ? SearchPath.ReplacementPL
                               : SearchPath.AdditionPL;
          link.SearchPath = path;

          var searchPriceListItemsModel =
            new SearchPriceListItemsModel(_model.EDPL, !_model.SketchMode, true, _model.SketchMode);
          var vm = new SearchPriceListItemsViewModel(searchPriceListItemsModel, _dispatcher);
          vm.SetData(subGroup.PLResults);
          link.Tag = vm;
        }
        else
        {
          throw new Exception("Empty string in search");
        }
      }
      else
      {
        // Non-price-list groups get a new contents view model, and the checks below decide which
        // rows it shows and in which mode.
        ContentsSearchResultsViewModel csVM = CreateContentsViewModel();

        // The combined type is tested before the web item count, so a combined group always shows
        // its combined rows even if it also has web items.
        if (subGroup.SearchType == SearchType.XactContentsCombined)
        {
          link.SearchPath = SearchPath.AutoSearchWebResultsSet;
          csVM.SetModeXactContentsCombinedResults(true);
          csVM.SetResultsRows(subGroup.XactContentsCombinedResults);
        }
        else if (subGroup.WebItemResultCount > 0)
        {
          link.SearchPath = SearchPath.AutoSearchWebResultsSet;
          csVM.SetModeWebItemResults(true);
          // Only the first page of web items is loaded (page index 0).
          csVM.SetResultsRows(subGroup.GetWebItemResultsForPage(0));
        }
        else
        {
          // A group that is neither combined nor has web items falls back to the MIL results and
          // the MIL search screen.
          link.SearchPath = SearchPath.MILWebSearchResults;
          csVM.SetModeMILResults(true);
          csVM.SetResultsRows(subGroup.MILResultsSet);
        }

        link.Tag = csVM;
      }

      link.SearchOptions = options;
      return link;
    }


    [NotNull]
    private Link CreateNavigationLink([NotNull] List<SearchResultItem> items, SearchResultItem.DrillDownEnum type, [CanBeNull] SearchOptions searchOptions)
    {
      Link link = new Link();
      ContentsSearchResultsViewModel csVM = CreateContentsViewModel();

      // Drill-down types other than WebItemResults and MIL leave the search path at its default
      // and the contents view model empty, but the link is still returned.
      if (type == SearchResultItem.DrillDownEnum.WebItemResults)
      {
        link.SearchPath = SearchPath.AutoSearchWebResultsPriceRange;
        csVM.SetModeWebItemResults(true);
        csVM.SetResultsRows(items);
      }
      else if (type == SearchResultItem.DrillDownEnum.MIL)
      {
        link.SearchPath = SearchPath.MILWebSearchReplacements;
        csVM.SetModeMILResults(true);
        csVM.SetResultsRows(items);
      }

      link.Tag = csVM;
      link.SearchOptions = searchOptions;
      return link;
    }
    
    public ContentsSearchResultsViewModel CreateContentsViewModel()
    {
      // Reads Model without a null check, so it must not run before a model is set.
      var viewModel = new ContentsSearchResultsViewModel(Model.EDPL, _dispatcher, true, true);
      // Inside the class, SetVerifyPriceNote and AttachNoteToItem give the delegates as they are
      // at this moment. Handlers added to this view model later never reach a contents view model
      // that already exists.
      viewModel.SetVerifyPriceNote += SetVerifyPriceNote;
      viewModel.AttachNoteToItem = AttachNoteToItem;
      viewModel.SubmitItemsToEntry = SubmitItemsToEntry;
      viewModel.SubmitItemForReplacment = SubmitItemForReplacement;
      viewModel.ShouldReplaceMenuOptionBeEnabled = ShouldReplaceMenuOptionBeEnabled;
      viewModel.ShouldVerifyPriceMenuOptionBeEnabled = this.ShouldVerifyPriceMenuOptionBeEnabled;
      viewModel.ShouldShowAllMatchingVendorItemsMenuOptionBeEnabled = this.ShouldShowAllMatchingVendorItemsMenuOptionBeEnabled;

      // Overwrites any earlier detach action, so only the newest contents view model is unhooked
      // by CleanUp.
      PretendToCleanUpOrphans =
        () =>
        {
          viewModel.SetVerifyPriceNote -= SetVerifyPriceNote;
          viewModel.AttachNoteToItem = null;
          viewModel.SubmitItemsToEntry = null;
          viewModel.SubmitItemForReplacment = null;
          viewModel.ShouldReplaceMenuOptionBeEnabled = null;
          viewModel.ShouldVerifyPriceMenuOptionBeEnabled = null;
          viewModel.ShouldShowAllMatchingVendorItemsMenuOptionBeEnabled = null;
        };

      return viewModel;
    }

    public bool ShouldAddBeEnabled([CanBeNull] List<SmartListRow> rows)
    {
      // A single selected MIL row disables adding. For example, one MIL row gives isMil true and
      // the method returns false.
      bool isMil = false;
      if (rows != null && rows.Count == 1)
      {
        ContentsSearchResultRow row = rows[0] as ContentsSearchResultRow;
        if (row != null && row.SearchResultItem.DrillDownType == SearchResultItem.DrillDownEnum.MIL)
        {
          isMil = true;
        }
      }

      // With null rows, isMil stays false and AreRowsAddable returns true, so adding is enabled.
      return !isMil && AreRowsAddable(rows);
    }

    /// <summary>
    /// All have to be matching items or hte entire action cannot take place.
    /// </summary>
    private bool AreRowsAddable(IEnumerable<SmartListRow> rows)
    {
      if (rows != null)
      {
        // All returns true for an empty list, so no selection counts as addable. Any row that is
        // not a contents row, or is not a matching-items result, makes the whole set not addable.
        return rows.All(r => r is ContentsSearchResultRow &&
          ((ContentsSearchResultRow)r).SearchResultItem.DrillDownType == SearchResultItem.DrillDownEnum.MatchingItems);
      }
      // Null rows are treated as addable, the same as an empty selection.
      return true;
    }


    public bool ShouldShowAllMatchingVendorItemsMenuOptionBeEnabled([CanBeNull] List<SmartListRow> rows)
    {
      if (rows != null)
      {
        // One MIL row in the selection disables the option. Any other drill-down type passes, as
        // long as every row is a contents row. Null or empty rows enable it.
        return rows.All(r => r is ContentsSearchResultRow &&
          ((ContentsSearchResultRow)r).SearchResultItem.DrillDownType != SearchResultItem.DrillDownEnum.MIL);
      }
      return true;
    }

    public bool ShouldVerifyPriceMenuOptionBeEnabled([CanBeNull] List<SmartListRow> rows)
    {
      // Price verification uses the same rule as adding several rows: every row must be a
      // matching-items contents row.
      return AreRowsAddable(rows);
    }
  }
}
