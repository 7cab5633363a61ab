/*
 * Key for matching a summary line's category and selector against discount entries, where the
 * selector may hold '*' wildcards. Null codes become empty strings. CompareTo returns 0 when
 * exactly one key has a wildcard and XStrings.WildcardMatch matches the other key's
 * category+selector text against it. This lets a sorted lookup with a plain key find an entry
 * stored with a wildcard selector.
 */
using System;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Accumulation
{
    public class DiscountedItemKey : IComparable
    {
        private readonly string _catCode;
        private readonly string _selCode;
        private readonly bool _selectorHasWild;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="catCode">Category code - cannot be null.</param>
        /// <param name="selCode">Selector Code - cannot be null.</param>
        public DiscountedItemKey(string catCode, string selCode)
        {
            _catCode = catCode ?? string.Empty;
            _selCode = selCode ?? string.Empty;
            _selectorHasWild = _selCode.Contains("*");
        }

        public string CategoryCode { get { return _catCode; } }
        public string SelectorCode { get { return _selCode; } }
        public bool SelectorHasWildCard { get { return _selectorHasWild; } }

        /// <summary>
        /// Compare this instance with an obj. 
        /// </summary>
        /// <param name="obj">Comp</param>
        /// <returns>Equal if matching (wildcard supported), otherwise non-equal.</returns>
        public int CompareTo(object obj)
        {
            var other = obj as DiscountedItemKey;
            if (other == null)
            {
                return 1;
            }

            // When both keys have wildcards or neither does, the concatenated text is compared, so
            // two wildcard keys are equal only if their text is identical.
            if (SelectorHasWildCard == other.SelectorHasWildCard)
            {
                return (_catCode + _selCode).CompareTo(other._catCode + other._selCode);
            }

            string withWild, withoutWild;
            if (SelectorHasWildCard)
            {
                withWild = _catCode + _selCode;
                withoutWild = other._catCode + other._selCode;
            }
            else
            {
                withWild = other._catCode + other._selCode;
                withoutWild = _catCode + _selCode;
            }
            
            if (XStrings.WildcardMatch(withoutWild, withWild))
            {
                return 0;
            }
            // For a mismatch the sign always reflects this instance against the other, whichever
            // side holds the wildcard.
            return SelectorHasWildCard ? withWild.CompareTo(withoutWild) : withoutWild.CompareTo(withWild);
        }
    }
}
