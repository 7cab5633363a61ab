/*
 * Resolves a price list named by name and culture to a key, a selection item or a record through
 * the price list table, and caches the result so repeated requests can skip the lookup. Three
 * fields hold the state: _key is the current key, _tableObj is the key last stored as existing in
 * the database, and _tableFilter is the filter used by the last lookup. Each request, sync or
 * async, builds a filter limited to the profiles for the state's profile code. It reuses the
 * cached key when that key still matches and has the requested type; otherwise it asks the table
 * for a best match and stores the outcome. A linked OtherObject hands over its resolved key when
 * the names match and the cultures do not conflict.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    public class PriceListKeyObject
    {
        readonly IXm8State Xm8State;
        PriceListKey _key;
        PriceListKey _tableObj;
        PriceListFilter _tableFilter;

        public PriceListKeyObject OtherObject { get; set; }
        int Instance { get { return _key == null ? 0 : _key.Instance; } }
        public string Name { get { return _key?.Name; } }
        public string Culture { get { return _key?.Culture; } }
        internal PriceListKey Key { get { return _key; } }
        public PriceListKeyObject(PriceListKey key, bool? existsInDatabase, IXm8State xm8State) { Xm8State = xm8State; SetKey(key, existsInDatabase); }
        public PriceListKeyObject(string name, string culture, IXm8State xm8State) : this(new PriceListKey(xm8State.Instance, name, culture), null, xm8State) { }
        /// <summary>
        /// Shares peer's key, table object and filter references rather than copying them.
        /// OtherObject is not carried over, and a null peer gives an object with no state.
        /// </summary>
        public PriceListKeyObject(PriceListKeyObject peer) { if (peer == null) { _key = null; _tableObj = null; _tableFilter = null; Xm8State = null; } else { _key = peer._key; _tableObj = peer._tableObj; _tableFilter = peer._tableFilter; Xm8State = peer.Xm8State; } }
        void SyncFrom(PriceListKeyObject peer) { _key = peer._key; _tableObj = peer._tableObj; _tableFilter = peer._tableFilter; }

        /// <summary>
        /// Shared by every instance: profile lists keyed by the state's ProfileCode, with
        /// "&lt;null&gt;" used when there is no code. This class adds entries but never removes
        /// them, and ResetCache leaves them in place.
        /// </summary>
        static readonly ConcurrentDictionary<string, IEnumerable<string>> _profileFilterProfiles
            = new ConcurrentDictionary<string, IEnumerable<string>>();
        IEnumerable<string> GetFilterProfiles() {
            string key = Xm8State.ProfileCode ?? "<null>";
            // Under contention GetOrAdd can run the factory more than once, but only one list is
            // stored and returned to every caller.
            return _profileFilterProfiles.GetOrAdd(key, key2 => Xm8State.GetPriceListProfiles(true));
        }
        void GetFilterProfilesAsync(Action<IEnumerable<string>> onComplete) {
            string key = Xm8State.ProfileCode ?? "<null>";
            IEnumerable<string> filterProfiles;
            // A cached list completes the callback before this method returns. Otherwise the
            // callback fires after the async fetch, with whichever list ended up stored for the
            // key.
            if (_profileFilterProfiles.TryGetValue(key, out filterProfiles)) { onComplete?.Invoke(filterProfiles); return; }
            Xm8State.GetPriceListProfilesAsync(true,
                filterProfiles2 => onComplete?.Invoke(_profileFilterProfiles.GetOrAdd(key, filterProfiles2))
            );
        }
        /// <summary>
        /// Builds the new filter and decides whether the cached key can answer without a lookup. A
        /// filter that differs from the previous one drops _tableObj and _tableFilter, but _key
        /// stays. The candidate is _tableObj when forceTableLookup is set, and _key otherwise. It
        /// is reused only if it is a K, has a culture, and matches the filter's name, instance and
        /// culture (when a culture is given). Example: a plain key Retail/en on the current
        /// instance answers a PriceListKey request directly, but a PriceList2SelectionItem request
        /// goes to the table.
        /// </summary>
        bool GetFilterReturnOldItemIfMatches<K>(IEnumerable<string> profiles, string name, string culture, bool forceTableLookup,
                out K item, out PriceListFilter newFilter) where K : PriceListKey {
            List<string> tempProfiles = profiles != null ? new List<string>(profiles) : null;
            newFilter = new PriceListFilter(Xm8State.Instance, name, culture, tempProfiles, PLSelectionRestriction.None);
            if (_tableObj != null) newFilter.PreferredCulture = _tableObj.Culture;
            if (_tableFilter != null && !newFilter.Equals(_tableFilter)) SetKeyAndFilter(null, null);
            SetKeyFromOtherKeyIfTheyMatch(name, culture);
            item = (forceTableLookup ? _tableObj : _key) as K;
            if (item != null && item.Culture != null && newFilter.Name == item.Name
                    && (newFilter.Culture == null || newFilter.Culture == item.Culture)
                    && newFilter.Instance == item.Instance) return true;
            return false;
        }
        delegate bool GetBestMatch<K>(PriceListFilter filter, out K key) where K : PriceListKey;
        K GetKeyAs<K>(GetBestMatch<K> getBestMatch, bool forceTableLookup) where K : PriceListKey {
            string name = Name, culture = Culture;
            // An empty name clears the table object and filter and returns null without a lookup.
            if (string.IsNullOrEmpty(name)) { SetKeyAndFilter(null, null); return null; }
            IEnumerable<string> filterProfiles = GetFilterProfiles(); K newOrOldItem;
            PriceListFilter newFilter;
            if (GetFilterReturnOldItemIfMatches(filterProfiles, name, culture, forceTableLookup, out newOrOldItem, out newFilter)) return newOrOldItem;
            // A failed best match gives null. SetKeyAndFilter then keeps _key, clears _tableObj
            // and records newFilter.
            K item = getBestMatch(newFilter, out newOrOldItem) ? newOrOldItem : null;
            SetKeyAndFilter(item, newFilter);
            return item;
        }

        /// <summary>
        /// Follows the same steps as GetKeyAs through callbacks. onComplete gets null for an empty
        /// name or a failed match. It runs before this method returns when both the profile cache
        /// and the cached key answer.
        /// </summary>
        void GetKeyAsAsync<K>(Action<PriceListFilter, Action<bool, K>> getBestMatch, bool forceTableLookup, Action<K> onComplete) where K : PriceListKey {
            string name = Name, culture = Culture;
            if (string.IsNullOrEmpty(name)) {
                SetKeyAndFilter(null, null);
                onComplete?.Invoke(null);
                return;
            }
            GetFilterProfilesAsync(profiles => {
                K newOrOldItem;
                PriceListFilter newFilter;
                if (GetFilterReturnOldItemIfMatches(profiles, name, culture, forceTableLookup, out newOrOldItem, out newFilter)) {
                    onComplete?.Invoke(newOrOldItem);
                    return;
                }
                getBestMatch(
                    newFilter,
                    (result, item2) => {
                        var item = result ? item2 : null;
                        SetKeyAndFilter(item, newFilter);
                        onComplete?.Invoke(item);
                    }
                );
            });
        }

        /// <summary>
        /// Acts only when both objects hold the same non-empty name and their cultures do not
        /// conflict, meaning either is null or both are equal. The object whose key ranks lower in
        /// CompareDerivedClasses then takes the other's key, table object and filter. Example: a
        /// holds a PriceList2Record and b a plain key for the same name, so the compare gives 1 and
        /// b syncs from a.
        /// </summary>
        static void UseMostDerivedIfMatch(PriceListKeyObject a, PriceListKeyObject b) {
            string bName = b._key?.Name; bName = string.IsNullOrEmpty(bName) ? null : bName;
            if (bName == null) return;
            string aName = a._key?.Name; aName = string.IsNullOrEmpty(aName) ? null : aName;
            if (aName == null) return;
            if (aName != bName) return;
            string aCulture = a._key?.Culture, bCulture = b._key?.Culture;
            if (aCulture != null && bCulture != null && aCulture != bCulture) return;
            int compare = PriceListKey.CompareDerivedClasses(a._key, b._key);
            if (compare > 0) { b.SyncFrom(a); return; }
            if (compare < 0) { a.SyncFrom(b); return; }
        }

        /// <summary>
        /// After the ranking step, copies OtherObject's state into this object whenever the
        /// requested name equals the other's name and the cultures do not conflict, whichever key
        /// is more derived.
        /// </summary>
        void SetKeyFromOtherKeyIfTheyMatch(string newName, string newCulture) {
            PriceListKeyObject aObj = this, bObj = OtherObject; if (bObj == null) { return; }
            UseMostDerivedIfMatch(aObj, bObj);
            string aName = newName == null || string.IsNullOrEmpty(newName) ? null : newName;
            if (aName == null) return;
            string bName = bObj._key?.Name; bName = string.IsNullOrEmpty(bName) ? null : bName;
            bool allMatch = bName == aName;
            if (!allMatch) return;
            if (newCulture != null) {
                string bCulture = bObj._key?.Culture;
                if (bCulture != null && bCulture != newCulture) return;
            }
            aObj.SyncFrom(bObj);
        }

        /// <summary>
        /// On a hit, the filter takes the found key's culture and the key is stored as existing. A
        /// null key only clears the table object and filter, and _tableFilter is then set to the
        /// given filter.
        /// </summary>
        void SetKeyAndFilter(PriceListKey key, PriceListFilter filter) {
            if (key != null && filter != null) filter.Culture = key.Culture;
            SetKey(key, key != null && filter != null); _tableFilter = filter;
        }
        /// <summary>
        /// The data is converted with ToRec whatever the lookup result.
        /// </summary>
        bool GetBestMatchRec(PriceListFilter filter, out PriceList2Record rec) {
            PriceListData data;
            bool result = Xm8State.Xm8Tables.PriceList.GetBestMatch(filter, out data);
            rec = data.ToRec();
            return result;
        }
        void GetBestMatchRecAsync(PriceListFilter filter, Action<bool, PriceList2Record> onComplete) { Xm8State.Xm8Tables.PriceList.GetBestMatchAsync(filter, (result, data) => onComplete?.Invoke(result, data.ToRec())); }
        /// <summary>
        /// Copies the profiles into a new list, clears Culture and moves the key's culture into
        /// PreferredCulture.
        /// </summary>
        PriceListFilter GetFilterFromKey(PriceListKey key, IEnumerable<string> profiles) {
            List<string> tempProfiles = profiles != null ? new List<string>(profiles) : null;
            var filter = key.ToFilter() as PriceListFilter;
            filter.Profiles = tempProfiles;
            filter.Culture = null;
            filter.PreferredCulture = key.Culture;
            return filter;
        }
        PriceListFilter GetFilterFromKey(PriceListKey key) { return GetFilterFromKey(key, GetFilterProfiles()); }
        /// <summary>
        /// A PriceListData is stored as its record. A null key clears _tableObj and _tableFilter
        /// but leaves _key. When existsInDatabase is true and the key equals _tableObj, whichever
        /// of the two ranks higher in CompareDerivedClasses is kept; a different key replaces
        /// _tableObj and drops the filter. A null or false existsInDatabase clears both.
        /// </summary>
        void SetKey(PriceListKey key, bool? existsInDatabase) {
            var tableData = key as PriceListData;
            if (tableData != null) key = tableData.ToRec();
            if (key == null) { _tableObj = null; _tableFilter = null; return; }
            _key = key;
            if (existsInDatabase != null && existsInDatabase.Value) { // if we claim to exist in the database
                if (key.CompareKeys(_tableObj) == 0) _tableObj = PriceListKey.CompareDerivedClasses(key, _tableObj) > 0 ? key : _tableObj;
                else { _tableObj = key; _tableFilter = null; }
            }
            else { _tableObj = null; _tableFilter = null; }
        }

        /// <summary>
        /// Resolves each object through GetKey, with a null object giving a null key, and compares
        /// the results.
        /// </summary>
        public static int CompareKeys(PriceListKeyObject a, PriceListKeyObject b) { return (a != null ? a.GetKey() : null).CompareKeys(b != null ? b.GetKey() : null); }

        public static void CompareKeysAsync(PriceListKeyObject a, PriceListKeyObject b, Action<int> onComplete) {
            // Null objects order before non-null ones without any lookup, and two nulls give 0.
            if (a == null) { onComplete?.Invoke(b == null ? 0 : -1); return; }
            if (b == null) { onComplete?.Invoke(1); return; }
            // The keys are resolved one after the other: b starts only after a has completed.
            a.GetKeyAsync(aKey => b.GetKeyAsync(bKey => onComplete?.Invoke(aKey.CompareKeys(bKey))));
        }

        /// <summary>
        /// Replaces this object's key and OtherObject's key with plain PriceListKey copies, so a
        /// later item or record request fails the type check and queries the table again.
        /// OtherObject's table object and filter are left as they are.
        /// </summary>
        public void ResetCache() {
            _tableObj = null;
            _tableFilter = null;
            _key = _key == null ? null : new PriceListKey(_key);
            if (OtherObject != null) OtherObject._key = OtherObject._key == null ? null : new PriceListKey(OtherObject._key);
        }

        /// <summary>
        /// Returns true at once when _tableObj equals the current key. Otherwise the lookup forces
        /// the table object path, so an unconfirmed _key never answers from the cache.
        /// </summary>
        internal bool Exists_WithoutNullCheck() {
            if (_tableObj != null && _tableObj.CompareKeys(_key) == 0) return true;
            var key = GetKeyAs<PriceListKey>(Xm8State.Xm8Tables.PriceList.BestMatchExists, true);
            return key != null;
        }
        internal void ExistsAsync_WithoutNullCheck(Action<bool> onComplete) {
            if (_tableObj != null && _tableObj.CompareKeys(_key) == 0) { onComplete?.Invoke(true); return; }
            GetKeyAsAsync<PriceListKey>(
                Xm8State.Xm8Tables.PriceList.BestMatchExistsAsync, true, key => onComplete?.Invoke(key != null)
            );
        }
        /// <summary>
        /// Returns _key itself, with no lookup, when it already has a culture and matches the
        /// instance.
        /// </summary>
        internal PriceListKey GetKey_WithoutNullCheck() { return GetKeyAs<PriceListKey>(Xm8State.Xm8Tables.PriceList.BestMatchExists, false); }
        internal void GetKeyAsync_WithoutNullCheck(Action<PriceListKey> onComplete) {
            GetKeyAsAsync(
                Xm8State.Xm8Tables.PriceList.BestMatchExistsAsync, false, onComplete
            );
        }
        /// <summary>
        /// Goes to the table unless the cached key already is a PriceList2SelectionItem.
        /// </summary>
        internal PriceList2SelectionItem GetItem_WithoutNullCheck() { return GetKeyAs<PriceList2SelectionItem>(Xm8State.Xm8Tables.PriceList.GetBestMatchItem, false); }
        internal void GetItemAsync_WithoutNullCheck(Action<PriceList2SelectionItem> onComplete) {
            GetKeyAsAsync(
                Xm8State.Xm8Tables.PriceList.GetBestMatchItemAsync, false, onComplete
            );
        }
        internal PriceList2Record GetRec_WithoutNullCheck() { return GetKeyAs<PriceList2Record>(GetBestMatchRec, false); }
        internal void GetRecAsync_WithoutNullCheck(Action<PriceList2Record> onComplete) {
            GetKeyAsAsync<PriceList2Record>(
                GetBestMatchRecAsync, false, onComplete
            );
        }
    }
}
