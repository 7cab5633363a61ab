using System.Collections.Generic;

namespace Ixrerio.UI
{
    // ActivityDescPair
    // This structure provides code and description for a single activity

    struct ActivityDescPair
    {
        private string _code;
        private string _desc;

        // Constructor
        internal ActivityDescPair(string code, string desc)
        {
            _code = code;
            _desc = desc;
        }

        // Public access routines
        internal string GetCode() { return _code; }
        internal string GetDesc() { return _desc; }
    }
    
    // ActivityList
    // A list of activity description pairs

    class ActivityList : List<ActivityDescPair>
    {
        // Public access methods
        // GetActivityDesc() returns the corresponding description for a specified activity

        public string GetActivityDesc(string activity)
        {
            // An unknown or null code yields an empty string, never null.
            string result = "";
            foreach (ActivityDescPair pair in this)
            {
                // The code comparison is ordinal and case-sensitive, and the first match wins, so
                // later duplicate codes are never returned.
                if (pair.GetCode() == activity)
                {
                    result = pair.GetDesc();
                    break;
                }
            }
            return (result);
        }
    }
}
