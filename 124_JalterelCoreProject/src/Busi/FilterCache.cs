/*
 * Holds the category names, user names and group IDs that an estimate filter excludes, as hash
 * sets for fast membership tests. Each getter creates an empty set when none is held, so reads
 * never return null, even after null is assigned.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.Busi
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
