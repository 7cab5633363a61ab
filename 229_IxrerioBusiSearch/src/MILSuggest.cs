/*
 * Supplies autocomplete suggestions for a category and text. A repeated category-and-text pair is
 * answered from a 50-entry LRU cache shared by all instances. Otherwise MIL search is queried
 * asynchronously and its results are filtered for inappropriate words before caching. Either way,
 * at most MILLimit items reach onComplete, while the cache keeps the full list.
 */
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Busi.Search.SearchCore;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.Search
{
    public class MILSuggest
    {
		private static readonly LRUCache<Tuple<string, string>, List<SearchResultItem>> _autoSuggestCache =
			new LRUCache<Tuple<string, string>, List<SearchResultItem>>(50);

		private IXm8State _xm8State;
		private string _currSearchText;
		private MILSearchCancellationHandle _cancellationHandle = null;
		private string _profile;
		private int _milLimit = 10;

		public int MILLimit { get { return _milLimit; } set { _milLimit = value; } }

		public MILSuggest(IXm8State xm8State, string profile)
		{
			_xm8State = xm8State;
			_profile = profile;
		}

		public void GetSuggestionsAsync([NotNull]string cat, [NotNull]string text, [CanBeNull]Action<List<SearchResultItem>> onComplete)
		{
			// Starting a lookup cancels the previous one and clears the current text.
			CancelGetSuggestionResults();

			_currSearchText = text;

			List<SearchResultItem> results;

			var tuple = new Tuple<string, string>(cat, text);

			if (_autoSuggestCache.TryGetValue(tuple, out results))
			{ 
				SysAction.RunAction(onComplete, results.Count > MILLimit ? results.GetRange(0, MILLimit) : results);
				return;
			}

			_cancellationHandle = GlobalXCMILSearch.MILSearch.AutoCompleteItemsAsync(text, cat, "*", _profile, delegate(List<SearchResultItem> results2)
			{
				results2 = results2.FilterOutBadWords(_xm8State.InappropriateWords).ToList();

				// A reply for text that is no longer current, or an empty reply, is neither cached
				// nor passed to onComplete.
				if (text == _currSearchText && results2.Count > 0)
				{
					_autoSuggestCache.Add(tuple, results2);
					SysAction.RunAction(onComplete, results2.Count > MILLimit ? results2.GetRange(0, MILLimit) : results2);
				}
			});
		}

		public void CancelGetSuggestionResults()
		{
			_currSearchText = null;
			if (_cancellationHandle != null)
			{
				GlobalXCMILSearch.MILSearch.CancelAutoCompleteItems(_cancellationHandle);
			}
		}
    }
}
