/*
 * Orders values as text with the culture-aware string.Compare, and the flag picks the
 * case-sensitive or case-insensitive variant. So "12" sorts before "9", and without case
 * sensitivity "ABC" equals "abc".
 */
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Ixrerio.MP.EWD.Model.XactContents.CatSelReview
{
    internal class StringFilteringModel : FilteringModel

    {
        internal StringFilteringModel() {}

        internal StringFilteringModel([NotNull]IEnumerable<string> checkBoxes) : base(checkBoxes) {}

        protected override int Compare(string first, string second, bool isCaseSensitive)
        {
            return isCaseSensitive ? string.Compare(first, second, StringComparison.CurrentCulture) : string.Compare(first, second, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
