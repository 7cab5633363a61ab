using System;
using System.Collections.Generic;
using System.Text;

namespace Core.Sys
{
    /// <summary>
    /// Keys are unique. The summary below states they are read back ordered low to high.
    /// </summary>
    public class KeyList : SysSortedList<string>
    {
        public KeyList()
        {
        } // KeyList

        public KeyList(KeyList peer)
            : base(peer)
        {
        } // KeyList


        /// <summary>
        /// A key already present is skipped, so callers may add the same key again safely.
        /// </summary>
        public void Add(string key)
        {
            if (Contains(key))
                return; // No duplicates
            base.Add(key);
        } // Add


        /// <summary>
        /// Returns a comma delimited list of keys, ordered low to high
        /// </summary>
        public string GetCommaDelimitedList()
        {
            StringBuilder sb = new StringBuilder();
            bool firstInCollection = true;
            foreach (string key in this)
            {
                if (!firstInCollection)
                {
                    sb.Append(",");
                }
                else
                {
                    firstInCollection = false;
                }

                sb.Append(key);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Parses the given string of comma delimited keys
        /// </summary>
        public void FillFromCommaDelimitedList(string list)
        {
            if (string.IsNullOrEmpty(list))
                return;

            foreach (var item in new List<string>(list.Split(new char[] { ',' })))
            {
                Add(item);
            }
        }
    }
}
