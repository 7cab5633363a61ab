/*
 * Holds the category names, user names and group IDs currently excluded;
 * FilterItem.ExcludeLineItems checks each line item against these sets. Each getter creates an
 * empty set on first read, and again after null is assigned, so reads never return null.
 */
using System.Collections.Generic;

namespace Ixrerio.Busi.EstimateFilter
{
    public class FilterCache
    {
        private HashSet<string> _categories;
        public HashSet<string> Categories
        {
            get { return _categories ?? (_categories = new HashSet<string>()); }
            set { _categories = value; }
        }

        private HashSet<string> _users;
        public HashSet<string> Users
        {
            get { return _users ?? (_users = new HashSet<string>()); }
            set { _users = value; }
        }

        private HashSet<int> _groupIDs;
        public HashSet<int> GroupIDs
        {
            get { return _groupIDs ?? (_groupIDs = new HashSet<int>()); }
            set { _groupIDs = value; }
        }
    }
}
