/*
 * Two dictionaries map values of T to text and back, and derived classes fill them through
 * AddToDictionaries. GetString yields null for an unmapped value, and GetEnum yields Default for
 * null or unmapped text.
 */
using System;
using System.Collections.Generic;
using Core.Sys.NoRes;

namespace Core.Interface.ITables
{
    public abstract class EnumStringMapBase<T> where T : IComparable
    {
        protected EnumStringMapBase()
        {
        }

        public abstract T Default
        {
            get;
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated value or a repeated text. A repeated text throws
        /// only after the value entry is already stored, which leaves the two maps out of step.
        /// </summary>
        protected void AddToDictionaries(T type, string text)
        {
            _enumToString.Add(type, text);
            _stringToEnum.Add(text, type);
        }

        public string GetString(T type)
        {
            string text;
            if (_enumToString.TryGetValue(type, out text))
            {
                return text;
            }

            return null;
        }

        public T GetEnum(string text)
        {
            T type;
            if (text != null && _stringToEnum.TryGetValue(text, out type))
            {
                return type;
            }

            return Default;
        }

        [NotNull]
        private readonly Dictionary<T, string> _enumToString = new Dictionary<T, string>();

        [NotNull]
        private readonly Dictionary<string, T> _stringToEnum = new Dictionary<string, T>();
    }
}
