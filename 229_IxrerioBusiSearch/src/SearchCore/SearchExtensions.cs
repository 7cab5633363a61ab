/*
 * Filters search result items against a list of inappropriate words and phrases. FilterOutBadWords
 * keeps the items whose description passes ContainsOffensiveResult, marking each kept item as
 * coming from MIL and trimming its string fields.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Busi.Search.SearchCore
{
    public static class SearchExtensions
    {
        [NotNull]
        public static SearchResultItems FilterOutBadWords([CanBeNull]this IEnumerable<SearchResultItem> items, [CanBeNull] InappropriateWordsDoc badWords)
        {
            // A null sequence gives an empty result; kept items are changed in place, not copied.
            var itemsToReturn = new SearchResultItems();
            if (items == null)
                return itemsToReturn;

            foreach (var item in items)
            {
                if (!ContainsOffensiveResult(item.Description, badWords))
                {
                    item.Source = SearchResultItem.SourceEnum.MIL;
                    item.TrimStringFields();
                    itemsToReturn.Add(item);
                }
            }
            return itemsToReturn;
        }

        public static bool ContainsOffensiveResult([CanBeNull]string value, [CanBeNull]InappropriateWordsDoc badWords)
        {
            InappropriateWordDoc item;
            // A null word list, an empty word list, or a null or empty value means nothing is
            // offensive.
            if (badWords == null || string.IsNullOrEmpty(value) || !badWords.GetFirst(out item))
                return false;

            // Example: "Big-Bad Wolf!" becomes the tokens big, bad and wolf; the phrase "bad wolf"
            // has two tokens, so start positions 0 and 1 are tried and position 1 matches.
            value = Regex.Replace(value, @"[^a-zA-Z]", " ").ToLower();
            var valueTokens = value.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            do
            {
                var wordValue = item.ElementValue;
                // A phrase must match whole consecutive tokens, so "bad" inside a longer word such
                // as "badge" does not match.
                var badWordTokens = wordValue.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                for (var i = 0; i < (valueTokens.Length + 1 - badWordTokens.Length); i++)
                {
                    var containMatch = true;
                    for (var j = 0; j < badWordTokens.Length; j++)
                    {
                        if (valueTokens[i + j] != badWordTokens[j])
                        {
                            containMatch = false;
                            break;
                        }
                    }
                    if (containMatch)
                    {
                        return true;
                    }
                }

            } while (badWords.GetNext(ref item));

            return false;
        }
    }
}
