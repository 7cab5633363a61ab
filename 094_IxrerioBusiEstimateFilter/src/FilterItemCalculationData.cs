/*
 * Holds one line item's category, user, group and total, plus three exclusion flags that
 * FilterItem.ExcludeLineItems sets. ExcludedByFilter combines all three flags, while
 * ExcludedByFilterIgnoreType drops the flag that matches a filter type.
 */
using Core.Sys.Enumerations;

namespace Ixrerio.Busi.EstimateFilter
{
    internal class FilterItemCalculationData
    {
        #region Constructor
        internal FilterItemCalculationData(int itemId, string category, string user, int groupId, double total)
        {
            ItemId   = itemId;
            Cat      = category;
            User     = user;
            GroupId  = groupId;
            Total    = total;
        }

        #endregion Constructor

        internal int ItemId;
        internal string Cat;
        internal string User;
        internal int GroupId;
        internal double Total;
        
        internal bool ExcludedByCat;
        internal bool ExcludedByUser;
        internal bool ExcludedByGroup;

        /// <summary>
        /// Room pairs with the group flag, so an item excluded only by group is not excluded for a
        /// Room entry; unknown types return false.
        /// </summary>
        internal bool ExcludedByFilterIgnoreType(EstFilterSubType type)
        {
            switch (type)
            {
                case EstFilterSubType.Category:
                    return ExcludedByUser || ExcludedByGroup;

                case EstFilterSubType.User:
                    return ExcludedByCat || ExcludedByGroup;
                    
                case EstFilterSubType.Room:
                    return ExcludedByCat || ExcludedByUser;

                default:
                    return false;
            }
        }

        internal bool ExcludedByFilter
        {
            get { return ExcludedByCat || ExcludedByUser || ExcludedByGroup; }
        }
    }
}
