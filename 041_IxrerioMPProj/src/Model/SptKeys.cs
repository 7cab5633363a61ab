/*
 * Builds fixed-layout string keys from a type and a code, and keeps a set of them without
 * duplicates. SptKey pads the type to one character and the code to twenty. SptKeys uses that
 * composed string as the lookup key for Add, Remove and Contains, so two pairs match only when
 * their padded text matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Core.Sys;

namespace Ixrerio.MP.Proj.Model
{
    public  class SptKey
    {
        const int _maxLenType = 1;
        const int _maxLenCode = 20;

        /// <summary>
        /// Alignment pads but never truncates: type "L" and code "A1" give "L", then "A1" plus 18
        /// spaces, 21 characters in all; a code longer than 20 characters is kept whole, so the key
        /// grows.
        /// </summary>
        string _keyFormat = "{0,-" + _maxLenType + "}" + "{1,-" + _maxLenCode + "}";

        public SptKey(string type, string code)
        {
            Key = ComposeKey(type, code);
            Type = type;
            Code = code;
        }

        /// <summary>
        /// Make unique key
        /// </summary>
        /// <param name="type"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public string ComposeKey(string type, string code)
        {
            StringBuilder strKey = new StringBuilder(_maxLenType + _maxLenCode);
            strKey.AppendFormat(_keyFormat, type, code);
            return strKey.ToString();
        }

        public string Key { get; private set; }

        public string Type { get; private set; }

        public string Code { get; private set; }
    }

    public class SptKeys
    {
        SysSortedList<string, SptKey> _keys = new SysSortedList<string, SptKey>();

        /// <summary>
        /// Return true if add ok otherwise false
        /// </summary>
        /// <param name="type"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public bool Add(string type, string code)
        {
            var key = new SptKey(type, code);

            // Returns false and keeps the existing entry when the same type and code are already
            // present.
            if (_keys.ContainsKey(key.Key))
            {
                return false;
            }

            _keys.Add(key.Key, key);
            return true;
        }

        public void Remove(string type,  string code)
        {
            var key = new SptKey(type, code);
            _keys.Remove(key.Key);
        }

        public void Clear()
        {
            _keys.Clear();
        }

        public bool Contains(string type, string code)
        {
            var key = new SptKey(type, code);
            return  _keys.ContainsKey(key.Key);
        }

        /// <summary>
        /// Returns null for an index at or past Count; values come back in the order the list keeps
        /// them.
        /// </summary>
        public SptKey Get(int index)
        {
            if (index >= _keys.Count)
            {
                return null;
            }

            return _keys.Values[index];
        }

        public int Count
        {
            get { return _keys.Count; }
        }
    }
}
