/*
 * Holds the state behind a search control for one estimate reached through EDPL: the search text,
 * the suggestion providers, the dropdown items and the price-list filter selection. Setting
 * SearchText raises SearchTextChanged only on a case-insensitive change. Picking a suggestion
 * either hands it to SuggestResultChanged or copies a string into the text. ApplyFilter records
 * the chosen filter, reopens and filters the price list asynchronously, then tells the UI exchange
 * and runs the completion callback.
 */
using System;
using System.Linq.Expressions;
using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Search.Interfaces;
using Ixrerio.Busi.Search.PL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model.Search
{
	public class SearchControlModel : NotifyPropertyChanged, IModel
	{
		public event Action SearchTextChanged;

		public Action<ISuggestResult> SuggestResultChanged = null;
		readonly bool    _sketchMode;
		string    _searchText;
		bool    _isReadOnly;

		[NotNull]
		public ObservableCollection<SearchPricelistControlFilterItem> FilterItems { get; private set; }
		[NotNull] SearchCriteriaCache _searchCriteria;
		public Ixrerio.Busi.EDPL.EDPL EDPL { get; private set; }
		public EstData EstData {
			get { return EDPL.ED; }
			}
		public IXm8State Xm8State {
			get { return EstData.Xm8State; }
			}
		[CanBeNull]
		public string SelectedFilter { get; set; }

		[CanBeNull]
		public string FilterDisplayText { get; set; }

		/// <summary>
		/// Create a new SearchControlModel
		/// </summary>
		/// <param name="edpl"></param>
		/// <param name="sketchMode"></param>
		public SearchControlModel([NotNull] Ixrerio.Busi.EDPL.EDPL edpl, bool sketchMode = false)
			{
			// EDPL is assigned first because EstData and Xm8State read through it in the following
			// lines.
			EDPL         = edpl;
			IsReadOnly   = edpl.ED.IsReadOnlyStatus();
			FilterItems  = new ObservableCollection<SearchPricelistControlFilterItem>();
			_sketchMode = sketchMode;
			_searchCriteria = EstData.GetSearchCriteriaCache();
			// The MIL suggester is created only when the MIL_SUGGEST feature is available;
			// otherwise _milSuggest stays null.
			if(Xm8State.IsAvailable(AvailableEnum.MIL_SUGGEST))
				{
				_milSuggest = new MILSuggest(Xm8State, EDPL.ED.Info.ProfileCode);
				}
			_plSuggest = new PlAutoSuggest(EDPL, false);
			_enableSearch = true;
			}

		[CanBeNull]
		public string SearchText
		{
			get
				{
				return _searchText;
				}
			set
				{
				// The comparison ignores case, so changing "Door" to "DOOR" neither stores the new
				// casing nor raises SearchTextChanged.
				if(string.Compare(_searchText, value, StringComparison.OrdinalIgnoreCase) == 0) return;
				_searchText = value;
				SysAction.RunAction(SearchTextChanged);
				}
			}

		public bool IsReadOnly
			{
			get
				{
				return _isReadOnly;
				}
			set
				{
				if(_isReadOnly != value)
					{
					_isReadOnly = value;
					OnChange(() => IsReadOnly);
					}
				}
			}

		//results

		[NotNull]
		public ObservableCollection<SearchDropDownItem> SearchDropDownItems
			{
				// Sketch mode reads the sketch dropdown list from the same cached search criteria.
				get {
					if(!_sketchMode)
						return _searchCriteria.DropDownItems;
					return _searchCriteria.SketchDropDownItems;
					}
			}

		//------------------------------------
		//external controls data an dlogic

		bool _enableSearch;
		public bool EnableSearch
		{
			get
				{
				return _enableSearch;
				}
		}

		[CanBeNull]
		private MILSuggest _milSuggest;

		[CanBeNull]
		public MILSuggest MILSuggest
		{
			get
				{
				// The UI setting is read on every access, so both suggesters return null while it
				// is on; a null settings object leaves suggestions enabled.
				if(DisableQEDescPredictiveText)
					return null;
				return _milSuggest;
				}
		}

		[CanBeNull]
		private PlAutoSuggest _plSuggest;

		[CanBeNull]
		public PlAutoSuggest PLSuggest
		{
			get
				{
				if(DisableQEDescPredictiveText)
					return null;
				return _plSuggest;
				}
		}

		private bool DisableQEDescPredictiveText
		{
			get
				{
				var euis = EstData.UISettings;
				return euis != null && euis.DisableQEDescPredictiveText;
				}
		}

		[CanBeNull]
		object _selectedSuggestResult;
		[CanBeNull]
		public object SelectedSuggestResult
		{
			get { return _selectedSuggestResult; }
			set
				{
				_selectedSuggestResult = value;
				// A suggestion object goes to SuggestResultChanged and then clears SearchText;
				// with no handler it is only stored. A plain string becomes the new search text.
				// The change notification is raised in every case.
				if(_selectedSuggestResult is ISuggestResult)
					{
					var action = SuggestResultChanged;
					if(action != null)
						{
						SysAction.RunAction(action, _selectedSuggestResult as ISuggestResult);
						SearchText = string.Empty;
						}
					}
				else
					{
					var searchText = _selectedSuggestResult as string;
					if(searchText != null)
						{
						SearchText = searchText;
						}
					}

				OnChange(() => SelectedSuggestResult);
				}
		}

		[NotNull]
		public string[] GetSearchHistory()
			{
            string[] searchHistory = new string[0];
			// An empty array, not null, is returned when no recent searches are recorded.
			if(EDPL.ED.RecentSearchResultsCount > 0)
				searchHistory = EDPL.ED.GetSearchResultsHistory();
			return searchHistory;
			}

		public void ApplyFilter([CanBeNull] Action onComplete)
			{
			var edpl = EDPL;
			var es   = edpl.ED;
			var selectedFilter = SelectedFilter;
			//store off user-selected filter on the project 
			es.Prm.PLFilterSelection = selectedFilter;
			//if no price list, simply notify the it that there has been a filter change
			if(edpl.PL == null)
				{
				if(es != null && es.UIExchange != null) es.UIExchange.NewPLFilterSelected(selectedFilter);
				SysAction.RunAction(onComplete);
				return;
				}
			//else apply the selected filter to the pl
			var name = edpl.PL.PLDoc.PLInfo.Name;
			// Reopens the price list document by its current name and builds a new PriceList from
			// it; the filtered result then replaces EDPL.PL.
			EDPL.OpenPLDocAsync(name, es.Xm8State,
				delegate(Ixrerio.Data.PLDoc.PLDoc newPLDoc)
				{
					if(newPLDoc == null)
					{
						// If the document cannot be opened, onComplete still runs, but EDPL.PL and
						// the UI exchange are left unchanged.
						SysAction.RunAction(onComplete);
						return;
					}
			var newPL = new Ixrerio.Busi.PL.PriceList(newPLDoc);
			var newFilterData = new Ixrerio.Busi.PL.PLFilterData(es.Xm8State, newPLDoc != null ? newPLDoc.PLInfo.Name : null);
			newFilterData.FilterPriceListAsync(newPL, newFilterData, selectedFilter,
				delegate(Ixrerio.Busi.PL.PriceList filteredPL, string reason)
					{
					EDPL.PL = filteredPL;
					es.UIExchange.NewPLFilterSelected(selectedFilter);
					SysAction.RunAction(onComplete);
					});
					});
			}
		}
}
