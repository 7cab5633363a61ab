using System.Collections.Generic;

namespace Jalterel.Core.Pricelist.Busi
{
    public class CategoryList : List<CategoryInfo>
    {
        #region constructors
        public CategoryList()
            : base()
        {
        }
        #endregion

        #region methods
        /// <summary>
        /// checks to see if an entry already exists in the list
        /// </summary>
        /// <param name="code">entry to check for</param>
        /// <returns>true if it exists, false otherwise</returns>
        public bool Exists(string code)
        {
            // Matches on Code only, with case-sensitive ordinal equality; a null code matches
            // entries whose Code is null.
            foreach (CategoryInfo entry in this)
            {
                if (entry.Code == code)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
