/*
 * Lazily builds and holds lookup tables over one price-list document: code and ID maps for labor,
 * material and equipment components and supporting events, an item map keyed by the code
 * Item.BuildCode makes from category and selector, a sorted list of those item keys, and a burden
 * rate. Each table is filled on first access under a lock, and a fill that fails throws away what
 * it built and rethrows, so the next access tries again. Lookups by code turn null or unknown
 * codes into -1 or null instead of throwing. The item lookups and GetCompleteItemList first call
 * BuildItemCodesCache, so the item tree is walked once before any item key is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist.Extensions;

namespace Jalterel.Core.Pricelist.Busi
{
    /// <summary>
    /// memory cache for the pricing engine
    /// </summary>
    public class Cache
    {
        #region producers

        /// <summary>
        /// The source of every table. It is read only when a table is first built, so codes added
        /// or changed in the document afterwards are not reflected in tables already built.
        /// </summary>
        private IPLDoc _plDoc;
        /// <summary>
        /// This lock is static, so it serializes item-table builds across every Cache instance, not
        /// just this one.
        /// </summary>
        private static readonly object _itemCodesSyncObj = new object();

        private int _lastUsedLabSptID;
        private int _lastUsedMatSptID;
        private int _lastUsedEquSptID;
        /// <summary>
        /// These map a supporting event code to its ID. Each stays null until its property getter
        /// builds it, and each has its own lock below.
        /// </summary>
        private Dictionary<string, int> _labSptCodes;
        private Dictionary<string, int> _matSptCodes;
        private Dictionary<string, int> _equSptCodes;
        private object _labSptCodesLock = new object();
        private object _matSptCodesLock = new object();
        private object _equSptCodesLock = new object();

        private int _lastUsedLabCmpID;
        private int _lastUsedMatCmpID;
        private int _lastUsedEquCmpID;

        /// <summary>
        /// These map a component code to the component. Each stays null until its property builds
        /// it.
        /// </summary>
        private Dictionary<string, ILaborComponentDoc> _labCmps;
        private Dictionary<string, IMaterialComponentDoc> _matCmps;
        private Dictionary<string, IEquipmentComponentDoc> _equCmps;
        /// <summary>
        /// These map a component ID to the component. Each by-ID map shares a lock with the by-code
        /// map of the same kind: labor uses _labCmpsLock, and material and equipment use the
        /// *CmpCodesLock objects. Building one of a pair therefore waits for the other.
        /// </summary>
        private Dictionary<int, ILaborComponentDoc> _labCmpsByID;
        private Dictionary<int, IMaterialComponentDoc> _matCmpsByID;
        private Dictionary<int, IEquipmentComponentDoc> _equCmpsByID;
        private object _labCmpsLock = new object();
        private object _matCmpCodesLock = new object();
        private object _equCmpCodesLock = new object();

        /// <summary>
        /// Keyed by Item.BuildCode(category, selector). An empty map is the "not built yet" signal
        /// that BuildItemCodesCache tests.
        /// </summary>
        private Dictionary<string, IItemDoc> _itemCodes;
        /// <summary>
        /// Maps a sketch group number to the item keys in it, in tree-walk order. It is filled and
        /// cleared together with _itemCodes.
        /// </summary>
        private Dictionary<int, List<string>> _sketchGroups;
        /// <summary>
        /// A sorted snapshot of the item keys, built once by GetCompleteItemList and then reused.
        /// </summary>
        private List<string> _itemList;
        /// <summary>
        /// Public and never created in this class. _lockLabCmpPricesForAdd is the lock object
        /// exposed alongside it.
        /// </summary>
        public Dictionary<string, LabCmpPricesInstance> _labCmpPrices;
        /// <summary>
        /// Null until BaseBurdenAccumRate first computes it, then reused.
        /// </summary>
        private double? _baseBurdenAccumRate;
        private object _itemListLock = new object();

        public class LabCmpPricesInstance
        {
            public double LabBase;
            public double LabMarkup;
            public double LabBrd;

            /// <summary>
            /// Stores the three labor price parts exactly as given.
            /// </summary>
            public LabCmpPricesInstance(double baseAmt, double markup, double burden)
            {
                LabBase = baseAmt;
                LabMarkup = markup;
                LabBrd = burden;
            }
        }
        public object _lockLabCmpPricesForAdd = new object();
        #endregion

        /// <summary>
        /// Only the item tables are created here. Every other table starts null and is built by its
        /// property on first use.
        /// </summary>
        public Cache(IPLDoc plDoc)
        {
            _plDoc = plDoc;
            _lastUsedLabSptID = -1;
            _lastUsedMatSptID = -1;
            _lastUsedEquSptID = -1;

            _lastUsedLabCmpID = -1;
            _lastUsedMatCmpID = -1;
            _lastUsedEquCmpID = -1;

            _itemCodes = new Dictionary<string, IItemDoc>();
            _sketchGroups = new Dictionary<int, System.Collections.Generic.List<string>>();
        }

        #region RDS Spt/Cmp caching

        /// <summary>
        /// Scans the document's labor supporting events on each call instead of using a cached map.
        /// It returns null when no event has that ID, and the first match when several share it.
        /// </summary>
        public string GetLabSptCodeFromID(int id)
        {
            return _plDoc.SupportingEvents.LaborSupportingEvents.Items.FirstOrDefault(t => t.ID == id)?.Code;
        }

        /// <summary>
        /// The reverse lookup goes through the cached LabSptCodes map, so its first use can throw
        /// if two events share a code. A null or unknown code gives -1.
        /// </summary>
        public int GetLabSptIDFromCode(string code)
        {
            int id;
            if (code == null || !LabSptCodes.TryGetValue(code, out id))
            {
                return -1;
            }
            return id;
        }

        /// <summary>
        /// Same linear scan as the labor version, over material supporting events.
        /// </summary>
        public string GetMatSptCodeFromID(int id)
        {
            return _plDoc.SupportingEvents.MaterialSupportingEvents.Items.FirstOrDefault(t => t.ID == id)?.Code;
        }

        /// <summary>
        /// Uses the cached MatSptCodes map; a null or unknown code gives -1.
        /// </summary>
        public int GetMatSptIDFromCode(string code)
        {
            int id;
            if (code == null || !MatSptCodes.TryGetValue(code, out id))
            {
                return -1;
            }
            return id;
        }

        /// <summary>
        /// Same linear scan as the labor version, over equipment supporting events.
        /// </summary>
        public string GetEquSptCodeFromID(int id)
        {
            return _plDoc.SupportingEvents.EquipmentSupportingEvents.Items.FirstOrDefault(t => t.ID == id)?.Code;
        }

        /// <summary>
        /// Uses the cached EquSptCodes map; a null or unknown code gives -1.
        /// </summary>
        public int GetEquSptIDFromCode(string code)
        {
            int id;
            if (code == null || !EquSptCodes.TryGetValue(code, out id))
            {
                return -1;
            }
            return id;
        }

        /// <summary>
        /// TryGetValue leaves cmp null on a miss, so an unknown ID returns null. The first call
        /// builds LabCmpsByID.
        /// </summary>
        public string GetLabCmpCodeFromID(int id)
        {
            ILaborComponentDoc cmp;
            LabCmpsByID.TryGetValue(id, out cmp);
            return cmp?.Code;
        }

        /// <summary>
        /// Returns the component itself rather than an ID, or null for a null or unknown code. The
        /// first call builds LabCmps.
        /// </summary>
        public ILaborComponentDoc GetLabCmpIDFromCode(string code)
        {
            ILaborComponentDoc cmp;
            if (code == null || !LabCmps.TryGetValue(code, out cmp))
            {
                return null;
            }
            return cmp;
        }

        /// <summary>
        /// Same as the labor version, through MatCmpsByID.
        /// </summary>
        public string GetMatCmpCodeFromID(int id)
        {
            IMaterialComponentDoc cmp;
            MatCmpsByID.TryGetValue(id, out cmp);
            return cmp?.Code;
        }

        /// <summary>
        /// Returns the material component for the code, or null for a null or unknown code.
        /// </summary>
        public IMaterialComponentDoc GetMatCmpIDFromCode(string code)
        {
            IMaterialComponentDoc cmp;
            if (code == null || !MatCmps.TryGetValue(code, out cmp))
            {
                return null;
            }
            return cmp;
        }

        /// <summary>
        /// Same as the labor version, through EquCmpsByID.
        /// </summary>
        public string GetEquCmpCodeFromID(int id)
        {
            IEquipmentComponentDoc cmp;
            EquCmpsByID.TryGetValue(id, out cmp);
            return cmp?.Code;
        }

        /// <summary>
        /// Returns the equipment component for the code, or null for a null or unknown code.
        /// </summary>
        public IEquipmentComponentDoc GetEquCmpIDFromCode(string code)
        {
            IEquipmentComponentDoc cmp;
            if (code == null || !EquCmps.TryGetValue(code, out cmp))
            {
                return null;
            }
            return cmp;
        }
        #endregion RDS Spt/Cmp caching

        #region item caching

        /// <summary>
        /// The key comes from the same Item.BuildCode call used when the table was filled, so a
        /// category and selector pair matches only an item stored with exactly that pair.
        /// </summary>
        public bool GetItemFromKey(string cat, string sel, out IItemDoc item)
        {
            BuildItemCodesCache();
            string key = Item.BuildCode(cat, sel);

            IItemDoc itemTmp;
            if (!_itemCodes.TryGetValue(key, out itemTmp))
            {
                item = null;
                return false;
            }
            item = itemTmp;
            return true;
        }

        /// <summary>
        /// Scans a copied list of every cached item and returns the first one whose ItemId matches.
        /// An itemId equal to the empty string returns false without scanning.
        /// </summary>
        public bool GetItemByItemId(string itemId, out IItemDoc item)
        {
            BuildItemCodesCache();

            item = null;
            if (itemId != "")
            {
                var itemTmp = _itemCodes.Values.ToList().FirstOrDefault(x => (x.ItemId == itemId));

                if (itemTmp != null)
                {
                    item = itemTmp;
                    return true;
                }
                else
                {
                    item = null;
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// A null key returns null rather than reaching TryGetValue, which would throw on null.
        /// </summary>
        public IItemDoc GetItemFromKey(string key)
        {
            BuildItemCodesCache();
            IItemDoc itemTmp;
            if (key == null || !_itemCodes.TryGetValue(key, out itemTmp))
            {
                return null;
            }
            return itemTmp;
        }

        /// <summary>
        /// Always increments at least once, so the result differs from itemCode even when itemCode
        /// itself is unused. It then keeps incrementing while the candidate is already a key. It
        /// reads _itemCodes as it stands and does not build it first.
        /// </summary>
        public string GetNextAvailItemCode(string itemCode)
        {
            string codeTmp = itemCode;
            do
            {
                IncrementItemKey(ref codeTmp);
            } while (_itemCodes.ContainsKey(codeTmp));

            return codeTmp;
        }

        /// <summary>
        /// Items whose selector is empty are left out of both item tables.
        /// </summary>
        public void AddItemFromBuildItemCodes(IItemDoc item)
        {
            if (item.Selector.Length > 0)
            {
                string key = Item.BuildCode(item.Category, item.Selector);

                int sketchGroup = item.SketchGroup;
                try
                {
                    // Add runs before the sketch-group update, so a repeated key throws before the
                    // key can be listed under its sketch group.
                    _itemCodes.Add(key, item);
                    if (_sketchGroups.ContainsKey(sketchGroup))
                    {
                        _sketchGroups[sketchGroup].Add(key);
                    }
                    else
                    {
                        List<string> itemsInSketchGroup = new List<string> { key };
                        _sketchGroups.Add(sketchGroup, itemsInSketchGroup);
                    }
                }
                catch
                {
                    // The repeated key is reported together with the next key not yet in the
                    // table, so a caller can offer that code instead.
                    string dupItemCode = GetNextAvailItemCode(key);
                    throw new DuplicateException("", key, dupItemCode, DuplicateException.DuplicateType.Item);
                }
            }
        }

        private static void IncrementItemKey(ref string key)
        {
            XStrings.IncrementCode(ref key, 13);
        }

        /// <summary>
        /// build the item code cache if it hasn't been built
        /// thread safe
        /// </summary>
        private void BuildItemCodesCache()
        {
            lock (_itemCodesSyncObj)
            {
                // Count zero is the only "not built" test. A tree that contributes no items is
                // therefore walked again on every call.
                if (_itemCodes.Count == 0)
                {
                    var rootItems = _plDoc.ItemTree.Items;
                    try
                    {
                        BuildItemCodesCache(rootItems);
                    }
                    catch
                    {
                        // Clearing both tables undoes a partial walk. Without it, a half-filled
                        // map would have a nonzero count and the next call would skip the rebuild.
                        _itemCodes.Clear();
                        _sketchGroups.Clear();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// item code caching helper method for initial cache building
        /// </summary>
        /// <param name="items">items to look through</param>
        private void BuildItemCodesCache(IItemsDoc items)
        {
            // Items at this level go in before any header's children, depth first. When two items
            // share a key, the one reached later raises, and the caller then discards the whole
            // build.
            foreach (IItemDoc item in items.Items)
            {
                AddItemFromBuildItemCodes(item);
            }

            foreach (var header in items.Headers)
            {
                BuildItemCodesCache(header.Items);
            }
        }

        /// <summary>
        /// Holds _itemListLock and then, inside BuildItemCodesCache, the static item lock. The list
        /// is built once and the same instance is returned on every later call. Sort uses
        /// culture-aware string order, not numeric order, so keys "A2" and "A10" come out as "A10",
        /// "A2".
        /// </summary>
        public List<string> GetCompleteItemList()
        {
            lock (_itemListLock)
            {
                if (_itemList != null)
                {
                    return _itemList;
                }

                BuildItemCodesCache();
                _itemList = new List<string>(_itemCodes.Count);
                _itemList.AddRange(_itemCodes.Keys);
                _itemList.Sort();
                return _itemList;
            }
        }

        #endregion item caching

        /// <summary>
        /// Computed on the first read and then kept. Later changes to the document's burden taxes
        /// do not change the value.
        /// </summary>
        public double BaseBurdenAccumRate
        {
            get
            {
                if (!_baseBurdenAccumRate.HasValue)
                {
                    _baseBurdenAccumRate = CalculateBaseBurdenAccumRate();
                }
                return _baseBurdenAccumRate.Value;
            }
        }

        /// <summary>
        /// Collects every burden tax rate in document order and hands the whole list to
        /// Calculate.GlobalBrdRateSum. With no taxes, the list passed is empty.
        /// </summary>
        private double CalculateBaseBurdenAccumRate()
        {
            var burdenDouble = new List<double>();
            foreach (var burdenTax in _plDoc.BurdenTaxes.Items)
            {
                burdenDouble.Add(burdenTax.Rate);
            }

            return Calculations.Calculate.GlobalBrdRateSum(burdenDouble);
        }

        #region caches
        /// <summary>
        /// Keys each labor component by Code. A repeated code makes Add throw, and the catch drops
        /// the partial map and throws a plain Exception without the original exception attached.
        /// Because the field goes back to null, the next read retries the build.
        /// </summary>
        public Dictionary<string, ILaborComponentDoc> LabCmps
        {
            get
            {
                lock (_labCmpsLock)
                {
                    if (_labCmps == null)
                    {
                        _labCmps = new Dictionary<string, ILaborComponentDoc>();
                        try
                        {
                            foreach (var labCmp in _plDoc.Components.LaborComponents.Items)
                            {
                                _labCmps.Add(labCmp.Code, labCmp);
                            }
                        }
                        catch
                        {
                            _labCmps = null;
                            throw new Exception("Duplicate labor component found in BuildLabCmpCodesCache");
                        }
                    }

                    return _labCmps;
                }
            }
        }

        /// <summary>
        /// Same build-or-reset pattern for material components by Code, under the lock shared with
        /// MatCmpsByID.
        /// </summary>
        public Dictionary<string, IMaterialComponentDoc> MatCmps
        {
            get
            {
                lock (_matCmpCodesLock)
                {
                    if (_matCmps == null)
                    {
                        _matCmps = new Dictionary<string, IMaterialComponentDoc>();
                        try
                        {
                            foreach (var matCmp in _plDoc.Components.MaterialComponents.Items)
                            {
                                _matCmps.Add(matCmp.Code, matCmp);
                            }
                        }
                        catch
                        {
                            _matCmps = null;
                            throw new Exception("Duplicate material component found in BuildMatCmpCodesCache");
                        }
                    }

                    return _matCmps;
                }
            }
        }

        /// <summary>
        /// Same build-or-reset pattern for equipment components by Code, under the lock shared with
        /// EquCmpsByID.
        /// </summary>
        public Dictionary<string, IEquipmentComponentDoc> EquCmps
        {
            get
            {
                lock (_equCmpCodesLock)
                {
                    if (_equCmps == null)
                    {
                        _equCmps = new Dictionary<string, IEquipmentComponentDoc>();
                        try
                        {
                            foreach (var equCmp in _plDoc.Components.EquipmentComponents.Items)
                            {
                                _equCmps.Add(equCmp.Code, equCmp);
                            }
                        }
                        catch
                        {
                            _equCmps = null;
                            throw new Exception("Duplicate equipment component found in BuildEquCmpCodesCache");
                        }
                    }

                    return _equCmps;
                }
            }
        }

        /// <summary>
        /// Same pattern keyed by ID. Because it shares _labCmpsLock with LabCmps, the two builds
        /// never run at the same time.
        /// </summary>
        public Dictionary<int, ILaborComponentDoc> LabCmpsByID
        {
            get
            {
                lock (_labCmpsLock)
                {
                    if (_labCmpsByID == null)
                    {
                        _labCmpsByID = new Dictionary<int, ILaborComponentDoc>();
                        try
                        {
                            foreach (var labCmp in _plDoc.Components.LaborComponents.Items)
                            {
                                _labCmpsByID.Add(labCmp.ID, labCmp);
                            }
                        }
                        catch
                        {
                            _labCmpsByID = null;
                            throw new Exception("Duplicate labor component found in BuildLabCmpCodesCache");
                        }
                    }

                    return _labCmpsByID;
                }
            }
        }

        /// <summary>
        /// Material components keyed by ID, with a repeated ID resetting the map to null before the
        /// throw.
        /// </summary>
        public Dictionary<int, IMaterialComponentDoc> MatCmpsByID
        {
            get
            {
                lock (_matCmpCodesLock)
                {
                    if (_matCmpsByID == null)
                    {
                        _matCmpsByID = new Dictionary<int, IMaterialComponentDoc>();
                        try
                        {
                            foreach (var matCmp in _plDoc.Components.MaterialComponents.Items)
                            {
                                _matCmpsByID.Add(matCmp.ID, matCmp);
                            }
                        }
                        catch
                        {
                            _matCmpsByID = null;
                            throw new Exception("Duplicate material component found in BuildMatCmpCodesCache");
                        }
                    }

                    return _matCmpsByID;
                }
            }
        }

        /// <summary>
        /// Equipment components keyed by ID, with a repeated ID resetting the map to null before
        /// the throw.
        /// </summary>
        public Dictionary<int, IEquipmentComponentDoc> EquCmpsByID
        {
            get
            {
                lock (_equCmpCodesLock)
                {
                    if (_equCmpsByID == null)
                    {
                        _equCmpsByID = new Dictionary<int, IEquipmentComponentDoc>();
                        try
                        {
                            foreach (var equCmp in _plDoc.Components.EquipmentComponents.Items)
                            {
                                _equCmpsByID.Add(equCmp.ID, equCmp);
                            }
                        }
                        catch
                        {
                            _equCmpsByID = null;
                            throw new Exception("Duplicate equipment component found in BuildEquCmpCodesCache");
                        }
                    }

                    return _equCmpsByID;
                }
            }
        }

        /// <summary>
        /// Maps supporting event code to ID; repeated codes fail the whole build and leave nothing
        /// cached.
        /// </summary>
        public Dictionary<string, int> LabSptCodes
        {
            get
            {
                lock (_labSptCodesLock)
                {
                    if (_labSptCodes == null)
                    {
                        _labSptCodes = new Dictionary<string, int>();
                        try
                        {
                            foreach (var labSpt in _plDoc.SupportingEvents.LaborSupportingEvents.Items)
                            {
                                // The code is the key and the ID the value. This makes
                                // GetLabSptIDFromCode a single lookup, while GetLabSptCodeFromID
                                // still scans the document.
                                _labSptCodes.Add(labSpt.Code, labSpt.ID);
                            }
                        }
                        catch
                        {
                            _labSptCodes = null;
                            throw new Exception("Duplicate labor supporting event found in BuildLabSptIDCache");
                        }
                    }

                    return _labSptCodes;
                }
            }
        }

        /// <summary>
        /// Same as LabSptCodes for material supporting events, under its own lock.
        /// </summary>
        public Dictionary<string, int> MatSptCodes
        {
            get
            {
                lock (_matSptCodesLock)
                {
                    if (_matSptCodes == null)
                    {
                        _matSptCodes = new Dictionary<string, int>();
                        try
                        {
                            foreach (var matSpt in _plDoc.SupportingEvents.MaterialSupportingEvents.Items)
                            {
                                _matSptCodes.Add(matSpt.Code, matSpt.ID);
                            }
                        }
                        catch
                        {
                            _matSptCodes = null;
                            throw new Exception("Duplicate material supporting event found in BuildMatSptIDCache");
                        }
                    }
                    return _matSptCodes;
                }
            }
        }

        /// <summary>
        /// Same as LabSptCodes for equipment supporting events, under its own lock.
        /// </summary>
        public Dictionary<string, int> EquSptCodes
        {
            get
            {
                lock (_equSptCodesLock)
                {
                    if (_equSptCodes == null)
                    {
                        _equSptCodes = new Dictionary<string, int>();
                        try
                        {
                            foreach (var equSpt in _plDoc.SupportingEvents.EquipmentSupportingEvents.Items)
                            {
                                _equSptCodes.Add(equSpt.Code, equSpt.ID);
                            }
                        }
                        catch
                        {
                            _equSptCodes = null;
                            throw new Exception("Duplicate equipment supporting event found in BuildEquSptIDCache");
                        }
                    }

                    return _equSptCodes;
                }
            }
        }
        #endregion caches
    }
}
