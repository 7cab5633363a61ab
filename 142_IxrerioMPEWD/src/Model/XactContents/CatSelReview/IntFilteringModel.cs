/*
 * Orders cell and filter values as integers. Compare parses both with int.TryParse, and any text
 * that fails to parse counts as 0, so "abc" equals "0" and "12" sorts after "9". The
 * case-sensitivity flag is ignored.
 */
using Core.Sys;
using System.Collections.Generic;
using System.Windows;

namespace Ixrerio.MP.EWD.Model.XactContents.CatSelReview
{
    internal class IntFilteringModel : FilteringModel
    {
        internal IntFilteringModel() { }

        internal IntFilteringModel([NotNull]IEnumerable<string> checkBoxes) : base(checkBoxes) { }

        protected override int Compare(string first, string second, bool isCaseSensitive)
        {
            int firstInteger;
            int.TryParse(first, out firstInteger);

            int secondInteger;
            int.TryParse(second, out secondInteger);

            int comparison = 0;
            if (firstInteger > secondInteger)
            {
                comparison = 1;
            }
            else if (firstInteger < secondInteger)
            {
                comparison = -1;
            }

            return comparison;
        }
    }
}
