/*
 * Holds one slot per item in TotalItems, each filled from a default factory, and loads real items
 * a page at a time. LoadIfNeeded raises ItemsLoading once for the page holding an index; Load then
 * writes the returned items from the page start and marks pages loaded. Changing PageSize or
 * TotalItems rebuilds the slots and clears every page flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Sys.Windows;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.EWD.ViewModel.Search
{
	public class LazyLoadingCollection<T> : BatchObservableCollection<T>, ILazyLoadingCollection
		where T : class
	{
		private readonly Func<T> _provideDefault;
		public Action<int, int> ItemsLoading;
        private int _pageSize;

		public LazyLoadingCollection(Func<T> provideDefault)
		{
			if (provideDefault == null)
				throw new Exception("provideDefault cannot be null");

			_provideDefault = provideDefault;

			// TotalItems is still zero here, so the reset this triggers creates no pages or slots.
			PageSize = 10;
		}

        public int PageSize
        {
            get { return _pageSize; }
            set
            {
                if (value <= 1)
                {
                    throw new InvalidOperationException("PageSize must be at least 1");
                }
                _pageSize = value;
                ResetPages();
            }
        }

        private int _totalItems;
        public int TotalItems
        {
            get { return _totalItems; }
            set
            {
                _totalItems = value;
                ResetPages();
            }
        }

        private bool[] _loadedPages, _requestedPages;
		public void ResetPages()
		{
			// The page count rounds up: 25 items with a page size of 10 give (25 + 9) / 10 = 3
			// pages.
			var pages = (TotalItems + PageSize - 1)/PageSize;
			_loadedPages = new bool[pages];
			_requestedPages = new bool[pages];

			// If notifications were already suppressed, the outer caller restores them, so this
			// method leaves them as they are.
			var enablenotifications = SuppressingNotifications();

			if (!enablenotifications)
				SuppressNotifications();

			Items.Clear();
			for (var index = 0; index < TotalItems; ++index)
			{
				Items.Add(SysFunc.RunFunc(_provideDefault));
			}

			if (!enablenotifications)
				StopSuppressingNotifications();
		}

		public void Load(int startIndex, IEnumerable<T> items)
		{
			var enablenotifications = SuppressingNotifications();

			if (!enablenotifications)
				SuppressNotifications();

			if (startIndex != PageStartIndex(startIndex))
				throw new ArgumentException("Load only from the start of a page.");

			var index = startIndex;
			var count = 0;
			foreach (var item in items)
			{
				if (index >= this.Count)
				{
					// looks like this happens when we search twice in a row with the same query
					if (!enablenotifications)
						StopSuppressingNotifications();
					return;
				}
				this[index] = item;
				++index;
				++count;
			}
			// A short last page gives count / PageSize of zero, so it is flagged here instead:
			// loading 5 items at index 20 of 25 reaches Count and marks page 2.
			if ((index == this.Count) && (0 < this.Count))
				_loadedPages[_loadedPages.Length - 1] = true;

			var pagesUpdated = count/PageSize;
			var firstPageUpdated = startIndex/PageSize;
			for (var i = 0; i < pagesUpdated; ++i)
			{
				_loadedPages[firstPageUpdated + i] = true;
			}
			// Each load clears every pending request, so pages that were asked for but not
			// delivered can be requested again.
			for (var i = 0; i < _requestedPages.Length; ++i)
				_requestedPages[i] = false;

			if (!enablenotifications)
				StopSuppressingNotifications();
		}

        private int PageStartIndex(int index)
        {
            return (index/PageSize)*PageSize;
        }

		public void LoadIfNeeded(int index)
		{
			var pageIndex = index/PageSize;
			// An index past the page arrays is ignored, and a page already requested or loaded
			// raises no second event.
			if ((_requestedPages.Length > pageIndex) && (false == _requestedPages[pageIndex]) && (_loadedPages.Length > pageIndex) && (false == _loadedPages[pageIndex]))
			{
				_requestedPages[pageIndex] = true;
				SysAction.RunAction(ItemsLoading, pageIndex*PageSize, PageSize);
			}
		}

	}
}
