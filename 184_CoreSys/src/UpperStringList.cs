/*
 * A string list that stores every entry in upper case, so membership tests ignore letter case.
 * Incoming strings are uppercased on the way in, and reads return the stored uppercased values.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Sys
{
    public class UpperStringList : IEnumerable<string>
    {
        private readonly List<string> _list = new List<string>();

        #region IEnumerable<string> Members

        public IEnumerator<string> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        #endregion IEnumerable<string> Members

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        #endregion IEnumerable Members

        public void Clear()
        {
            _list.Clear();
        }

        public void Add(string value)
        {
            _list.Add(UpperString(value));
        }

        public bool Contains(string value)
        {
            return _list.Contains(UpperString(value));
        }

        public static string UpperString(string value)
        {
            if (value != null)
            {
                // ToUpper follows the current culture, so stored values and lookups depend on it.
                // Example: Add("abc") stores "ABC", and Contains("AbC") is then true. Null is kept
                // as null.
                return value.ToUpper();
            }
            return null;
        }

        public string[] ToArray()
        {
            return _list.ToArray();
        }

        public string this[int index]
        {
            get
            {
        	    return _list[index];
            }
            set
            {
                _list[index] = UpperString(value);
            }
        }
        public int Count
        {
            get
            {
                return _list.Count;
            }
        }

    }
}
