/*
 * Pairs a value with the string stored in the database and the text shown to users, then looks
 * entries up in either direction. EnumDbUIList keys EnumDbUI entries by value in a SysSortedList.
 * Lookups by value return an empty string when the value is missing. Lookups by database string
 * scan every entry. DbUI and DbUIList do the same for plain strings, keyed by the database value.
 */
using System;

namespace Core.Sys
{
    public class EnumDbUI<T>
    {
        protected T _enumValue;
        protected string _dbValue;
        protected string _displayText;

        public EnumDbUI(T enumValue, string dbValue, string displayText)
        {
            _enumValue = enumValue;
            _dbValue = dbValue;
            _displayText = displayText;
        }

        public T EnumValue { get { return _enumValue; } }
        public string DBValue { get { return _dbValue; } }
        public string DisplayText { get { return _displayText; } }
    }

    public class EnumDbUIList<T> : SysSortedList<T, EnumDbUI<T>> where T : IComparable
    {
        public readonly T UnknownValue;

        public EnumDbUIList(T unknownValue, [NotNull] params EnumDbUI<T>[] values)
        {
            UnknownValue = unknownValue;
            foreach (var value in values)
            {
                Add(value.EnumValue, value);
            }
        }

        /// <summary>
        /// A value not in the list gives an empty string rather than an exception.
        /// </summary>
        public string GetDbValue(T enumValue)
        {
            if (ContainsKey(enumValue))
                return this[enumValue].DBValue;
            return string.Empty;
        }

        public string GetDisplayText(T enumValue)
        {
            if (ContainsKey(enumValue))
                return this[enumValue].DisplayText;
            return string.Empty;
        }

        /// <summary>
        /// Falls back to UnknownValue when no entry's DBValue matches.
        /// </summary>
        public T GetEnumValue(string dbValue)
        {
            T result = UnknownValue;
            if (GetEnumValue(dbValue, ref result))
                return result;

            return UnknownValue;
        }

        /// <summary>
        /// Linear scan in the list's key order. Comparison ignores case under the current culture,
        /// so "active" matches "ACTIVE", and the first match wins when several entries share a
        /// DBValue.
        /// </summary>
        private bool GetEnumValue(string dbValue, ref T result)
        {
            foreach (var value in Values)
            {
                if (string.Compare(value.DBValue, dbValue, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    result = value.EnumValue;
                    return true;
                }
            }
            return false;
        }
    }

    public class DbUI
    {
        protected string _dbValue;
        protected string _displayText;

        public DbUI(string dbValue, string displayText)
        {
            _dbValue = dbValue;
            _displayText = displayText;
        }

        public string DBValue { get { return _dbValue; } }
        public string DisplayText { get { return _displayText; } }
    }

    public class DbUIList : SysSortedList<string, DbUI>
    {
        public DbUIList([NotNull] DbUI[] values)
        {
            foreach (var value in values)
            {
                Add(value.DBValue, value);
            }
        }

        /// <summary>
        /// An unknown database value is returned unchanged as its own display text.
        /// </summary>
        public string GetDisplayText(string dbValue)
        {
            return ContainsKey(dbValue) ? this[dbValue].DisplayText : dbValue;
        }
    }
}
