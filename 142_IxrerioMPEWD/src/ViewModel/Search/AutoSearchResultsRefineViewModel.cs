/*
 * Builds price and brand refinement links from a search subgroup's refine results, and turns a
 * clicked link into a filtered search raised through RunRefineSearch. Construction marks the view
 * busy and hidden, then loads at once if the subgroup is complete, or else waits for its
 * SearchCompleted event. Loading needs a UI dispatcher. When none is set, LoadResults only records
 * _loadPending, and assigning UIDispatcher later runs the deferred load. Every change to the bound
 * properties and link collections goes through that dispatcher with Invoke.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;

using Core.Data.Search;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.ViewModel.Search
{
	public class AutoSearchResultsRefineViewModel : ViewModelBase<ViewModelBaseEventArgs>
	{
		private const string PROPERTY_NAME_RESULTS_VISIBLE = "ResultsVisible";

		private const string PROPERTY_NAME_IS_BUSY = "IsBusy";

		private AutoSearchResultsRefineModel _model;

		private Dispatcher _uiDispatcher;

		/// <summary>
		/// Set when results were ready before a dispatcher existed; the UIDispatcher setter clears
		/// it and performs the load.
		/// </summary>
		private bool _loadPending;

        public event Action<SearchOptions> RunRefineSearch;

        [NotNull]
        public ObservableCollection<RefineByPriceLink> RefineByPriceLinks
        {
            get { return _model.RefineByPriceLinks; }
        }

        [NotNull]
        public ObservableCollection<RefineByLink> RefineByBrandLinks
        {
            get { return _model.RefineByBrandLinks; }
        }

        [CanBeNull]
        public Dispatcher UIDispatcher
        {
            private get { return _uiDispatcher; }
            set
            {
                _uiDispatcher = value;
                // Assigning null keeps the pending flag, so a later non-null assignment still
                // loads.
                if (_loadPending && value != null)
                {
                    _loadPending = false;
                    LoadResults();
                }
            }
        }

		public bool ResultsVisible
		{
			get { return _model.ResultsVisible; }

			set
			{
				_model.ResultsVisible = value;
				OnChange(PROPERTY_NAME_RESULTS_VISIBLE);
			}
		}

		public bool IsBusy
		{
			get { return _model.IsBusy; }

			set
			{
				_model.IsBusy = value;
				OnChange(PROPERTY_NAME_IS_BUSY);
			}
		}

		public AutoSearchResultsRefineViewModel([NotNull]AutoSearchResultsRefineModel model)
		{
			_model = model;
			Initialize();
		}

        private void OnRunRefineSearch([NotNull]SearchOptions searchOptions)
        {
            if (RunRefineSearch != null)
                RunRefineSearch(searchOptions);
        }

        private void Initialize()
		{
			IsBusy = true;
			ResultsVisible = false;
            // Passing true attaches the completion handler when the subgroup is not yet complete.
            if (IsSubGroupComplete(true))
				LoadResults();
		}

        private void UIDispatcherInvoke([NotNull]Action action)
        {
            // With no UIDispatcher set, the action is dropped; LoadResults waits for the
            // UIDispatcher to be assigned instead.
            if (UIDispatcher != null)
                UIDispatcher.Invoke(action);
        }

		private bool IsSubGroupComplete(bool addEvent)
		{
			var group = _model.SubGroup;
			if (group.IsComplete)
				return true;
			if (addEvent)
				group.SearchCompleted += SubGroup_SearchCompleted;
			return false;
		}

		private void SubGroup_SearchCompleted(
			[NotNull]SearchResultsSetSubGroup group,
			// ReSharper disable once UnusedParameter.Local
			[NotNull]string searchName,
			int resultCount,
			[NotNull]string xOfYResults)
		{
			// Detaches, then rechecks with addEvent false, so the handler is not attached a second
			// time.
			group.SearchCompleted -= SubGroup_SearchCompleted;
            if (IsSubGroupComplete(false))
				LoadResults();
		}

		private void LoadResults()
		{
            if (UIDispatcher == null)
            {
                _loadPending = true;
                return;
            }
            // Invoke waits for the action, so busy, visibility and both link lists are updated
            // before LoadResults returns. The nested UIDispatcherInvoke calls in the loaders run
            // on the dispatcher's own thread, where Dispatcher.Invoke executes them directly.
            UIDispatcherInvoke(
                () =>
                {
                    IsBusy = false;
                    ResultsVisible = true;
                    LoadPriceLinksFromResults();
                    LoadBrandLinksFromResults();
                });
		}

        private void LoadPriceLinksFromResults()
        {
            var refineResults = _model.SubGroup.RefineResultsByResults;
            var priceCount = refineResults.PriceGroupCount;
            for (var i = 0; i < priceCount; ++i)
            {
                var prices = refineResults.GetPriceGroupAt(i);
                // Skipped groups still advance i, so GetPriceString's first and last labels follow
                // the group's position, not the number of links added.
                if (prices == null)
                    continue;
                // priceHeader and prices are declared inside the loop, so each queued lambda
                // captures its own pair.
                var priceHeader = GetPriceString(i, prices, priceCount);
                UIDispatcherInvoke(() =>
                    RefineByPriceLinks.Add(new RefineByPriceLink(priceHeader, prices, OnPriceLinkCommand)));
            }
        }

        /// <summary>
        /// Labels a price group by its position: the first shows only its upper bound, the last
        /// only its lower bound, and the others show both, as currency with no decimals. With three
        /// groups, index 0 with {0, 50} gives UNDER and 50; index 1 with {50, 100} gives "50 -
        /// 100"; index 2 with {100, 500} gives OVER and 100, each in the current culture's currency
        /// format.
        /// </summary>
        [NotNull]
        private static string GetPriceString(int i, [NotNull]int[] prices, int priceGroupCount)
        {
            string result;
            if (i == 0)
                result = $"{RS.UNDER} {prices[1].ToString("C0")}";
            else if (i == priceGroupCount - 1)
                result = $"{RS.OVER} {prices[0].ToString("C0")}";
            else
                result = $"{prices[0].ToString("C0")} - {prices[1].ToString("C0")}";
            return result;
        }

        private void LoadBrandLinksFromResults()
        {
            var refineBy = _model.SubGroup.RefineResultsByResults;
            var brandCount = refineBy.BrandCount;
            var list = new List<RefineByLink>();
            for (var i = 0; i < brandCount; ++i)
            {
                var brand = refineBy.GetBrandAt(i);
                list.Add(new RefineByLink(brand, OnBrandLinkCommand));
            }
            // Brands are added in CommandText order rather than in the order GetBrandAt returns
            // them.
            foreach (var link in list.OrderBy(item => item?.CommandText))
            {
                if (link == null)
                    continue;
                Action action = () => RefineByBrandLinks.Add(link);
                UIDispatcherInvoke(action);
            }
        }

        private void OnPriceLinkCommand(
            [NotNull]RefineByLink refineLink)
        {
            // Only price links carry Prices, so any other link type passed here starts no search.
            var priceLink = refineLink as RefineByPriceLink;
            if (priceLink != null)
            {
                var searchOptions = new SearchOptions(_model.SearchOptions);
                // Prices[0] and Prices[1] are the same lower and upper bounds that GetPriceString
                // puts in the link's label.
                searchOptions.FilterOnlyByPrice(priceLink.Prices[0], priceLink.Prices[1]);
                OnRunRefineSearch(searchOptions);
            }
        }

        private void OnBrandLinkCommand(
            [NotNull]RefineByLink refineLink)
        {
            var searchOptions = new SearchOptions(_model.SearchOptions);
            // The brand filter uses the link's CommandText, which is also the text the brand links
            // are sorted by.
            searchOptions.FilterOnlyByBrand(refineLink.CommandText);
            OnRunRefineSearch(searchOptions);
        }
	}
}
