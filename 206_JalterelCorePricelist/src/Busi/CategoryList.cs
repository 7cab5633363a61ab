/*
 * A list of category records that can be copied entry by entry and searched by code. The copy
 * constructor builds a separate list, and Exists scans it from the start.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Pricelist.Busi
{
    public class CategoryList : List<CategoryInfo>
    {
        public CategoryList()
        {}

        public CategoryList (CategoryList peer)
        {
            // Null entries in peer are dropped, and each other entry becomes a new CategoryInfo,
            // so the copy shares no element objects with peer.
            foreach (var category in peer)
            {
                if (category != null)
                {
                    var addCat = new CategoryInfo(category);
                    Add(addCat);
                }
            }
        }

        /// <summary>
        /// A linear scan using string ==, an ordinal, case-sensitive match; a null code matches an
        /// entry whose Code is null.
        /// </summary>
        public bool Exists(string code)
        {
            foreach (var ci in this)
            {
                if (ci.Code == code)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
