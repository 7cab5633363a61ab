/*
 * Stores CmpKey entries in a SysSortedList keyed by their composed key string. Callers pass type
 * and code pairs, and every lookup, duplicate check and removal rebuilds the padded key from them.
 */
namespace Ixrerio.MP.Proj
{
    using Core.Sys;

    /// <summary>
    /// Sorted collection of unique CmpKey entries
    /// </summary>
    public class CmpKeys
    {
        private SysSortedList<string, CmpKey> _keys = new SysSortedList<string, CmpKey>();

        //============
        // Methods
        //============
        public bool Add(string type, string code)
        {
            // Pairs that pad to the same key count as the same entry. The method returns false
            // instead of adding a second one, so Add never inserts a duplicate.
            var key = new CmpKey(type, code);
            if (_keys.ContainsKey(key.Key))
                return false;

            _keys.Add(key.Key, key);
            return true;
        }

        public void Remove(string type, string code)
        {
            // A temporary CmpKey is built only to produce the padded key that the list is indexed
            // by.
            var key = new CmpKey(type, code);
            _keys.Remove(key.Key);
        }

        public void Clear()
        {
            _keys.Clear();
        }

        public bool Contains(string type, string code)
        {
            var key = new CmpKey(type, code);
            return _keys.ContainsKey(key.Key);
        }

        public CmpKey Get(int index)
        {
            // An index at or past Count returns null instead of reaching Values.
            if (index >= _keys.Count)
                return null;
            return _keys.Values[index];
        }

        //============
        // Properties
        //============
        public int Count
        {
            get { return _keys.Count; }
        }
    }
}
