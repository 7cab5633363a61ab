using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.MP.EWD.Model.XactContents.CatSelReview
{
	/// <summary>
	/// This is a simple class that holds the selectors found during a search.
	/// It is similar to the implementation of a .NET hashset, but allows for us
	/// overwrite old values with new ones if necessary
	/// </summary>
	public class CatSelHashSet
	{
        /// <summary>
        /// Add keeps these categories; results in them are dropped only by
        /// RemoveContentsCleaningItems.
        /// </summary>
        [NotNull] public static readonly List<string> CONTENTS_CLEANING_CATEGORIES = new List<string>
        {
            "ARC", "CAP", "CDC", "CEL", "CGN", "CHF", "CLM", "CPS", "CUP", "CWH"
        };

		private Dictionary<CatSelDictionaryKey, SelectorInfo> _selectors;

		public CatSelHashSet()
		{
			_selectors = new Dictionary<CatSelDictionaryKey, SelectorInfo>();
		}

		/// <summary>
		/// Add a new selector to the list of results, overwriting existing results when necessary
		/// </summary>
		/// <param name="selector">A new selector to insert into the results</param>
		public void Add([NotNull] SelectorInfo selector)
		{
			if (selector.Category != null && selector.DisplaySelector != null)
			{
				var key = new CatSelDictionaryKey(selector.Category, selector.DisplaySelector);
				// The key strips a trailing + or -, so "ABC", "ABC+" and "ABC-" all share one key.
				bool isPlusOrMinus = selector.DisplaySelector.EndsWith("-") || selector.DisplaySelector.EndsWith("+");
				bool keyAlreadyExists = _selectors.ContainsKey(key);

				// a plain selector replaces a hi-/lo-grade one already stored under the same key
				if (!keyAlreadyExists)
				{
					_selectors.Add(key, selector);
				}
				else if (!isPlusOrMinus)
				{
					// Between two graded variants, the one stored first is kept.
					_selectors[key] = selector;
				}
			}
		}

		public void Degrade([NotNull] EDPL edpl)
		{
			// Keys are copied first so that Overwrite may write to the dictionary while looping.
			foreach (CatSelDictionaryKey key in new List<CatSelDictionaryKey>(_selectors.Keys))
			{
				if (key != null)
				{
					// we need to replace this item with a non hi-/lo-grade version if it exists.
					SelectorInfo old = _selectors[key];
					// A difference means the stored selector is a graded variant, so it is
					// replaced with the plain price-list item.
					if (key.Selector != old.DisplaySelector)
					{
						SelectorInfo plain = key.ToSelectorInfo(edpl);
						if (plain != null)
						{
							CatSelSearchProcessorDictionary.Overwrite(_selectors, key, plain);
						}
					}
				}
			}
		}

		public void RemoveContentsCleaningItems()
		{
			// Keys are gathered first because removing entries while enumerating Keys would throw.
			var toBeRemoved = new List<CatSelDictionaryKey>();
			foreach (CatSelDictionaryKey key in _selectors.Keys)
			{
				if (key != null)
				{
					SelectorInfo old = _selectors[key];
					if (CONTENTS_CLEANING_CATEGORIES.Contains(old.Category))
					{
						toBeRemoved.Add(key);
					}
				}
			}
			foreach (CatSelDictionaryKey key in toBeRemoved)
			{
				if (key != null)
				{
					_selectors.Remove(key);
				}
			}
		}

		[NotNull]
		public List<SelectorInfo> ToList()
		{
			var lst = new List<SelectorInfo>();
			foreach (SelectorInfo selector in _selectors.Values)
			{
				lst.Add(selector);
			}
			return lst;
		}
	}

	/// <summary>
	/// This was taken from the original implementation for the dictionary in the SelectorSearch results.
	/// </summary>
	internal class CatSelDictionaryKey
	{
		private static readonly char[] HIGH_GRADE_LOW_GRADE_CHARACTERS = new[] { '-', '+' };
		internal readonly string Cat;
		internal readonly string Selector;

		public CatSelDictionaryKey([NotNull] string cat, [NotNull] string sel)
		{
			Cat = cat;
			// Every trailing + and - is trimmed, so "X+-" and "X" give equal keys.
			Selector = sel.TrimEnd(HIGH_GRADE_LOW_GRADE_CHARACTERS);
		}

		public bool Equals([CanBeNull] CatSelDictionaryKey that)
		{
		    return that != null && Cat == that.Cat && Selector == that.Selector;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as CatSelDictionaryKey);
		}

		public override int GetHashCode()
		{
			return (Cat ?? string.Empty).GetHashCode() ^ (Selector ?? string.Empty).GetHashCode();
		}

		[CanBeNull]
		public SelectorInfo ToSelectorInfo([NotNull] EDPL edpl)
		{
			Ixrerio.Data.PLDoc.ItemDoc item;

			// Returns null when the price list has no plain item for this category and selector; a
			// calculation that does not parse is taken as 0.
			if (edpl.PL.GetItem(Cat, Selector, out item))
			{
				double calc;
				if (!double.TryParse(item.Calculation, out calc))
				{
					calc = 0.0;
				}

				return new SelectorInfo(item.Category, item.Selector, item.Description, calc);
			}

			return null;
		}
	}
}
