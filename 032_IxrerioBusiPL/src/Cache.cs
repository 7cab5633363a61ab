/*
 * Keeps lookup caches over one PLDoc so that repeated lookups do not walk the document each time.
 * The caches are: code-to-ID maps for labor, material and equipment supporting events and
 * components; item keys with their sketch-group lists; last used IDs; a summed burden rate; and
 * labor component prices. Each code map is filled from its document collection on the first read
 * of its property, under its own lock. The item map is filled from the item tree whenever it is
 * empty. Callers keep the caches in step with document edits through the Add, Modify and Remove
 * methods, and duplicate codes raise DuplicateException carrying the next free code. Reset methods
 * discard cached values so that they are recomputed on the next read.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface;
using Core.Sys;
using Ixrerio.Data.PLDoc;
using Ixrerio.Busi.PL;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.PL
{
	internal class Cache {
		[NotNull] private PLDoc _plDoc;
		/// <summary>
		/// The last used IDs use -1 to mean "not loaded yet"; their getters reload from the
		/// document while the value stays negative.
		/// </summary>
		private int _lastUsedLabSptID;
		private int _lastUsedMatSptID;
		private int _lastUsedEquSptID;
		/// <summary>
		/// These code-to-ID maps stay null until their properties first build them; a failed build
		/// sets them back to null.
		/// </summary>
		private Dictionary<string, int> _labSptCodes;
		private Dictionary<string, int> _matSptCodes;
		private Dictionary<string, int> _equSptCodes;
		private int _lastUsedLabCmpID;
		private int _lastUsedMatCmpID;
		private int _lastUsedEquCmpID;
		private Dictionary<string, int> _labCmpCodes;
		private Dictionary<string, int> _matCmpCodes;
		private Dictionary<string, int> _equCmpCodes;
		/// <summary>
		/// Keys come from Item.BuildCode(category, selector). An empty map is treated as unbuilt,
		/// so BuildItemCodesCache walks the tree again on every call while it stays empty.
		/// </summary>
		private Dictionary<string, ItemDoc> _itemCodes;
		/// <summary>
		/// Maps a sketch group number to the item keys in it. New lists are created only during the
		/// cache build; ChangeItem and RemoveItem only touch lists that already exist.
		/// </summary>
		private Dictionary<int, List<string>> _sketchGroups;
		private object _labSptCodesLock = new object();
		private object _matSptCodesLock = new object();
		private object _equSptCodesLock = new object();
		private object _labCmpCodesLock = new object();
		private object _matCmpCodesLock = new object();
		private object _equCmpCodesLock = new object();
		/// <summary>
		/// This lock object is static, so building the item cache for one document blocks item
		/// cache builds for every other Cache instance.
		/// </summary>
		private static readonly object _itemCodesSyncObj = new object();
		/// <summary>
		/// Used to read a component's code attribute straight from the document by string ID.
		/// </summary>
		private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
		/// <summary>
		/// Sorted snapshot of all item keys. It is set to null whenever items are added, removed,
		/// changed or cleared through the public methods.
		/// </summary>
		private List<string> _itemList;
		/// <summary>
		/// Keyed by labor component code. This class never fills it; it only removes entries by
		/// code or drops the whole map.
		/// </summary>
		public Dictionary<string, LabCmpPricesInstance> _labCmpPrices;
		public object _lockLabCmpPricesForAdd = new object();
		/// <summary>
		/// Null means the rate must be recomputed on the next read of BaseBurdenAccumRate.
		/// </summary>
		private double? _baseBurdenAccumRate;
		/// <summary>
		/// Turned on during the item cache build once any header reports an activity through
		/// GetFirstNoAncestors; no code here turns it off again.
		/// </summary>
		public bool _actOnheaders;

		/// <summary>
		/// All six ID counters start at -1 so their getters load from the document on first use.
		/// The code maps start null and are built lazily.
		/// </summary>
		public Cache([NotNull] PLDoc plDoc) {
			_plDoc = plDoc;
			_lastUsedLabSptID = -1;
			_lastUsedMatSptID = -1;
			_lastUsedEquSptID = -1;
			_lastUsedLabCmpID = -1;
			_lastUsedMatCmpID = -1;
			_lastUsedEquCmpID = -1;
			_itemCodes = new Dictionary<string, ItemDoc>();
			_sketchGroups = new Dictionary<int, List<string>>();
		}

		public PLDoc PLDoc {
			get { return _plDoc; }
		}

		/// <summary>
		/// Once loaded, the value is served from the field. AddLabSptCode can raise it, so it can
		/// run ahead of the document's own LastUsedID.
		/// </summary>
		public int LastUsedLabSptID {
			get {
				if (_lastUsedLabSptID < 0) {
					_lastUsedLabSptID = _plDoc.SupportingEvents.LaborSupportingEvents.LastUsedID;
				}
				return _lastUsedLabSptID;
			}
		}

		/// <summary>
		/// Steps the counter down by one when the ID just below it is not in the document;
		/// otherwise it sets -1 so the next read reloads it. Example: with a counter of 12 and no
		/// document holding ID 11, the counter becomes 11. If ID 11 exists, the counter becomes -1.
		/// A counter of -1 is left alone.
		/// </summary>
		public void ResetLastUsedLabSptID() {
			if (_lastUsedLabSptID >= 0) {
				string strID = LaborSupportingEventDoc.GetStringID(_lastUsedLabSptID - 1);
				if (_plDoc.IDExists(strID) == false) {
					_lastUsedLabSptID -= 1;
				} else {
					_lastUsedLabSptID = -1;
				}
			}
		}

		/// <summary>
		/// Works the same way as LastUsedLabSptID, but reads the material supporting event
		/// collection.
		/// </summary>
		public int LastUsedMatSptID {
			get {
				if (_lastUsedMatSptID < 0) {
					_lastUsedMatSptID = _plDoc.SupportingEvents.MaterialSupportingEvents.LastUsedID;
				}
				return _lastUsedMatSptID;
			}
		}

		/// <summary>
		/// Same step-down-or-reload rule as ResetLastUsedLabSptID, but checks material supporting
		/// event IDs.
		/// </summary>
		public void ResetLastUsedMatSptID() {
			if (_lastUsedMatSptID >= 0) {
				string strID = MaterialSupportingEventDoc.GetStringID(_lastUsedMatSptID - 1);
				if (_plDoc.IDExists(strID) == false) {
					_lastUsedMatSptID -= 1;
				} else {
					_lastUsedMatSptID = -1;
				}
			}
		}

		/// <summary>
		/// Works the same way as LastUsedLabSptID, but reads the equipment supporting event
		/// collection.
		/// </summary>
		public int LastUsedEquSptID {
			get {
				if (_lastUsedEquSptID < 0) {
					_lastUsedEquSptID = _plDoc.SupportingEvents.EquipmentSupportingEvents.LastUsedID;
				}
				return _lastUsedEquSptID;
			}
		}

		/// <summary>
		/// Same step-down-or-reload rule as ResetLastUsedLabSptID, but checks equipment supporting
		/// event IDs.
		/// </summary>
		public void ResetLastUsedEquSptID() {
			if (_lastUsedEquSptID >= 0) {
				string strID = EquipmentSupportingEventDoc.GetStringID(_lastUsedEquSptID - 1);
				if (_plDoc.IDExists(strID) == false) {
					_lastUsedEquSptID -= 1;
				} else {
					_lastUsedEquSptID = -1;
				}
			}
		}

		/// <summary>
		/// Increments before the first test, so the result always differs from the input even when
		/// the input itself is free. It keeps incrementing until it finds a code the map lacks.
		/// </summary>
		private static string GetNextAvailSptCode([NotNull] IDictionary<string, int> ht, string code) {
			string testCode = code;
			do {
				IncrementSptCode(ref testCode);
			} while (ht.ContainsKey(testCode));
			return testCode;
		}

		/// <summary>
		/// Any exception from Add is turned into a DuplicateException that suggests the next free
		/// code. The div letter passed by callers is "L", "M" or "E" for labor, material and
		/// equipment. On failure the map is left as it was.
		/// </summary>
		private static void AddSptCode([NotNull] IDictionary<string, int> ht, [NotNull]string code, int id, string div) {
			try {
				ht.Add(code, id);
			} catch {
				string nextAvailCode = GetNextAvailSptCode(ht, code);
				throw new DuplicateException("", code, nextAvailCode, DuplicateException.DuplicateType.SupportingEvent, div);
			}
		}

		/// <summary>
		/// Supporting event codes use 10 as the IncrementCode argument; component codes and item
		/// keys use 13.
		/// </summary>
		private static void IncrementSptCode([NotNull] ref string code) {
			SysString.IncrementCode(ref code, 10);
		}

		/// <summary>
		/// Loads the full document for the ID instead of using the cache. Returns null when no
		/// document has that ID.
		/// </summary>
		public string GetLabSptCodeFromID(int id) {
			var pdoc = new LaborSupportingEventDoc();
			string strID = LaborSupportingEventDoc.GetStringID(id);
			if (_plDoc.GetDocFromID(strID, pdoc)) {
				return pdoc.Code;
			}
			return null;
		}

		/// <summary>
		/// Returns -1 for a null or unknown code. Reading LabSptCodes builds the map on first use.
		/// </summary>
		public int GetLabSptIDFromCode(string code) {
			int id;
			if (code == null || LabSptCodes.TryGetValue(code, out id) == false) {
				return -1;
			}
			return id;
		}

		public string GetNextAvailLabSptCode(string code) {
			return GetNextAvailSptCode(LabSptCodes, code);
		}

		/// <summary>
		/// Raises the counter when the new ID is higher. If the counter was still -1, any
		/// non-negative ID replaces it and the lazy load from the document is skipped.
		/// </summary>
		public void AddLabSptCode([NotNull] string code, int id) {
			AddSptCode(LabSptCodes, code, id, "L");
			if (id > _lastUsedLabSptID) {
				_lastUsedLabSptID = id;
			}
		}

		/// <summary>
		/// Equal codes return early, because adding the new code would otherwise collide with the
		/// old entry. The new code is added before the old one is removed, so on a duplicate the
		/// map still holds the old code. The rethrown exception also carries OldCode. Example:
		/// renaming "A1" to "B1" while "B1" is taken throws with OldCode "A1", and "A1" stays
		/// mapped.
		/// </summary>
		public void ModifyLabSptCode([NotNull] string oldCode, [NotNull] string newCode) {
			if (oldCode == newCode) {
				return;
			}
			int id = GetLabSptIDFromCode(oldCode);
			if (id < 0) {
				throw new Exception("Unable to find oldCode in ModifyLabSptCode");
			}
			try {
				AddSptCode(LabSptCodes, newCode, id, "L");
			} catch (DuplicateException e) {
				e.OldCode = oldCode;
				throw;
			}
			LabSptCodes.Remove(oldCode);
		}

		/// <summary>
		/// A code that is not in the map is ignored.
		/// </summary>
		public void RemoveLabSptCode([NotNull] string code) {
			LabSptCodes.Remove(code);
		}

		/// <summary>
		/// Same lookup as GetLabSptCodeFromID, for material supporting events.
		/// </summary>
		public string GetMatSptCodeFromID(int id) {
			var pdoc = new MaterialSupportingEventDoc();
			string strID = MaterialSupportingEventDoc.GetStringID(id);
			if (_plDoc.GetDocFromID(strID, pdoc)) {
				return pdoc.Code;
			}
			return null;
		}

		/// <summary>
		/// Returns -1 for a null or unknown code; reading MatSptCodes builds the map on first use.
		/// </summary>
		public int GetMatSptIDFromCode(string code) {
			int id;
			if (code == null || MatSptCodes.TryGetValue(code, out id) == false) {
				return -1;
			}
			return id;
		}

		public string GetNextAvailMatSptCode(string code) {
			return GetNextAvailSptCode(MatSptCodes, code);
		}

		/// <summary>
		/// Uses the same counter rule as AddLabSptCode, with division "M".
		/// </summary>
		public void AddMatSptCode([NotNull] string code, int id) {
			AddSptCode(MatSptCodes, code, id, "M");
			if (id > _lastUsedMatSptID) {
				_lastUsedMatSptID = id;
			}
		}

		/// <summary>
		/// Same add-then-remove order as ModifyLabSptCode, so a duplicate leaves the material map
		/// unchanged.
		/// </summary>
		public void ModifyMatSptCode([NotNull] string oldCode, [NotNull] string newCode) {
			if (oldCode == newCode) {
				return;
			}
			int id = GetMatSptIDFromCode(oldCode);
			if (id < 0) {
				throw new Exception("Unable to find oldCode in ModifyMatSptCode");
			}
			try {
				AddSptCode(MatSptCodes, newCode, id, "M");
			} catch (DuplicateException e) {
				e.OldCode = oldCode;
				throw;
			}
			MatSptCodes.Remove(oldCode);
		}

		public void RemoveMatSptCode([NotNull] string code) {
			MatSptCodes.Remove(code);
		}

		/// <summary>
		/// Same lookup as GetLabSptCodeFromID, for equipment supporting events.
		/// </summary>
		public string GetEquSptCodeFromID(int id) {
			var pdoc = new EquipmentSupportingEventDoc();
			string strID = EquipmentSupportingEventDoc.GetStringID(id);
			if (_plDoc.GetDocFromID(strID, pdoc)) {
				return pdoc.Code;
			}
			return null;
		}

		public int GetEquSptIDFromCode(string code) {
			int id;
			if (code == null || EquSptCodes.TryGetValue(code, out id) == false) {
				return -1;
			}
			return id;
		}

		public string GetNextAvailEquSptCode(string code) {
			return GetNextAvailSptCode(EquSptCodes, code);
		}

		/// <summary>
		/// Uses the same counter rule as AddLabSptCode, with division "E".
		/// </summary>
		public void AddEquSptCode([NotNull] string code, int id) {
			AddSptCode(EquSptCodes, code, id, "E");
			if (id > _lastUsedEquSptID) {
				_lastUsedEquSptID = id;
			}
		}

		/// <summary>
		/// Same add-then-remove order as ModifyLabSptCode, so a duplicate leaves the equipment map
		/// unchanged.
		/// </summary>
		public void ModifyEquSptCode([NotNull] string oldCode, [NotNull] string newCode) {
			if (oldCode == newCode) {
				return;
			}
			int id = GetEquSptIDFromCode(oldCode);
			if (id < 0) {
				throw new Exception("Unable to find oldCode in ModifyEquSptCode");
			}
			try {
				AddSptCode(EquSptCodes, newCode, id, "E");
			} catch (DuplicateException e) {
				e.OldCode = oldCode;
				throw;
			}
			EquSptCodes.Remove(oldCode);
		}

		public void RemoveEquSptCode([NotNull] string code) {
			EquSptCodes.Remove(code);
		}

		/// <summary>
		/// Lazy load as for supporting events, but from the labor components collection.
		/// </summary>
		public int LastUsedLabCmpID {
			get {
				if (_lastUsedLabCmpID < 0) {
					_lastUsedLabCmpID = _plDoc.Components.LaborComponents.LastUsedID;
				}
				return _lastUsedLabCmpID;
			}
		}

		/// <summary>
		/// Same step-down-or-reload rule as ResetLastUsedLabSptID, but checks labor component IDs.
		/// </summary>
		public void ResetLastUsedLabCmpID() {
			if (_lastUsedLabCmpID >= 0) {
				string strID = LaborComponentDoc.GetStringID(_lastUsedLabCmpID - 1);
				if (_plDoc.IDExists(strID) == false) {
					_lastUsedLabCmpID -= 1;
				} else {
					_lastUsedLabCmpID = -1;
				}
			}
		}

		public int LastUsedMatCmpID {
			get {
				if (_lastUsedMatCmpID < 0) {
					_lastUsedMatCmpID = _plDoc.Components.MaterialComponents.LastUsedID;
				}
				return _lastUsedMatCmpID;
			}
		}

		/// <summary>
		/// Same step-down-or-reload rule, for material component IDs.
		/// </summary>
		public void ResetLastUsedMatCmpID() {
			if (_lastUsedMatCmpID >= 0) {
				string strID = MaterialComponentDoc.GetStringID(_lastUsedMatCmpID - 1);
				if (_plDoc.IDExists(strID) == false) {
					_lastUsedMatCmpID -= 1;
				} else {
					_lastUsedMatCmpID = -1;
				}
			}
		}

		public int LastUsedEquCmpID {
			get {
				if (_lastUsedEquCmpID < 0) {
					_lastUsedEquCmpID = _plDoc.Components.EquipmentComponents.LastUsedID;
				}
				return _lastUsedEquCmpID;
			}
		}

		/// <summary>
		/// Same step-down-or-reload rule, for equipment component IDs.
		/// </summary>
		public void ResetLastUsedEquCmpID() {
			if (_lastUsedEquCmpID >= 0) {
				string strID = EquipmentComponentDoc.GetStringID(_lastUsedEquCmpID - 1);
				if (_plDoc.IDExists(strID) == false) {
					_lastUsedEquCmpID -= 1;
				} else {
					_lastUsedEquCmpID = -1;
				}
			}
		}

		/// <summary>
		/// Like GetNextAvailSptCode, it always increments at least once, but it uses the component
		/// increment.
		/// </summary>
		private static string GetNextAvailCmpCode([NotNull] IDictionary<string, int> ht, [NotNull]string code) {
			string testCode = code;
			do {
				IncrementCmpCode(ref testCode);
			} while (ht.ContainsKey(testCode));
			return testCode;
		}

		/// <summary>
		/// Wraps any Add failure in a DuplicateException of type Component, with the next free
		/// component code.
		/// </summary>
		private static void AddCmpCode([NotNull] IDictionary<string, int> ht, [NotNull] string code, int id, string div) {
			try {
				ht.Add(code, id);
			} catch {
				string nextAvailCode = GetNextAvailCmpCode(ht, code);
				throw new DuplicateException("", code, nextAvailCode, DuplicateException.DuplicateType.Component, div);
			}
		}

		private static void IncrementCmpCode([NotNull] ref string code) {
			SysString.IncrementCode(ref code, 13);
		}

		/// <summary>
		/// Reads only the code attribute through ATTR_CODE rather than loading a whole component
		/// document.
		/// </summary>
		public string GetLabCmpCodeFromID(int id) {
			string strID = LaborComponentDoc.GetStringID(id);
			return _plDoc.GetAttrFromID(strID, ATTR_CODE);
		}

		public int GetLabCmpIDFromCode(string code) {
			int id;
			if (code == null || LabCmpCodes.TryGetValue(code, out id) == false) {
				return -1;
			}
			return id;
		}

		public string GetNextAvailLabCmpCode([NotNull] string code) {
			return GetNextAvailCmpCode(LabCmpCodes, code);
		}

		/// <summary>
		/// Raises the labor component counter in the same way AddLabSptCode does.
		/// </summary>
		public void AddLabCmpCode([NotNull] string code, int id) {
			AddCmpCode(LabCmpCodes, code, id, "L");
			if (id > _lastUsedLabCmpID) {
				_lastUsedLabCmpID = id;
			}
		}

		/// <summary>
		/// The old code is dropped through RemoveLabCmpCode, so any cached price stored under the
		/// old code is discarded as well. The material and equipment versions only touch their
		/// maps.
		/// </summary>
		public void ModifyLabCmpCode([NotNull] string oldCode, [NotNull] string newCode) {
			if (oldCode == newCode) {
				return;
			}
			int id = GetLabCmpIDFromCode(oldCode);
			if (id < 0) {
				throw new Exception("Unable to find oldCode in ModifyLabCmpCode");
			}
			try {
				AddCmpCode(LabCmpCodes, newCode, id, "L");
			} catch (DuplicateException e) {
				e.OldCode = oldCode;
				throw;
			}
			RemoveLabCmpCode(oldCode);
		}

		/// <summary>
		/// Also removes the price entry for the code when the price map exists.
		/// </summary>
		public void RemoveLabCmpCode([NotNull] string code) {
			LabCmpCodes.Remove(code);
			if (_labCmpPrices != null) {
				_labCmpPrices.Remove(code);
			}
		}

		/// <summary>
		/// Setting the price map to null leaves it for other code to recreate; RemoveLabCmpCode
		/// checks for null before touching it.
		/// </summary>
		public void ResetLaborComponentPrices() {
			_labCmpPrices = null;
		}

		public string GetMatCmpCodeFromID(int id) {
			string strID = MaterialComponentDoc.GetStringID(id);
			return _plDoc.GetAttrFromID(strID, ATTR_CODE);
		}

		public int GetMatCmpIDFromCode(string code) {
			int id;
			if (code == null || MatCmpCodes.TryGetValue(code, out id) == false) {
				return -1;
			}
			return id;
		}

		public string GetNextAvailMatCmpCode([NotNull] string code) {
			return GetNextAvailCmpCode(MatCmpCodes, code);
		}

		/// <summary>
		/// Raises the material component counter in the same way AddLabSptCode does.
		/// </summary>
		public void AddMatCmpCode([NotNull] string code, int id) {
			AddCmpCode(MatCmpCodes, code, id, "M");
			if (id > _lastUsedMatCmpID) {
				_lastUsedMatCmpID = id;
			}
		}

		/// <summary>
		/// Same add-then-remove order as ModifyLabSptCode, for material components.
		/// </summary>
		public void ModifyMatCmpCode([NotNull] string oldCode, [NotNull] string newCode) {
			if (oldCode == newCode) {
				return;
			}
			int id = GetMatCmpIDFromCode(oldCode);
			if (id < 0) {
				throw new Exception("Unable to find oldCode in ModifyMatCmpCode");
			}
			try {
				AddCmpCode(MatCmpCodes, newCode, id, "M");
			} catch (DuplicateException e) {
				e.OldCode = oldCode;
				throw;
			}
			MatCmpCodes.Remove(oldCode);
		}

		public void RemoveMatCmpCode([NotNull] string code) {
			MatCmpCodes.Remove(code);
		}

		public string GetEquCmpCodeFromID(int id) {
			string strID = EquipmentComponentDoc.GetStringID(id);
			return _plDoc.GetAttrFromID(strID, ATTR_CODE);
		}

		public int GetEquCmpIDFromCode(string code) {
			int id;
			if (code == null || EquCmpCodes.TryGetValue(code, out id) == false) {
				return -1;
			}
			return id;
		}

		public string GetNextAvailEquCmpCode([NotNull] string code) {
			return GetNextAvailCmpCode(EquCmpCodes, code);
		}

		/// <summary>
		/// Raises the equipment component counter in the same way AddLabSptCode does.
		/// </summary>
		public void AddEquCmpCode([NotNull] string code, int id) {
			AddCmpCode(EquCmpCodes, code, id, "E");
			if (id > _lastUsedEquCmpID) {
				_lastUsedEquCmpID = id;
			}
		}

		/// <summary>
		/// Same add-then-remove order as ModifyLabSptCode, for equipment components.
		/// </summary>
		public void ModifyEquCmpCode([NotNull] string oldCode, [NotNull] string newCode) {
			if (oldCode == newCode) {
				return;
			}
			int id = GetEquCmpIDFromCode(oldCode);
			if (id < 0) {
				throw new Exception("Unable to find oldCode in ModifyEquCmpCode");
			}
			try {
				AddCmpCode(EquCmpCodes, newCode, id, "E");
			} catch (DuplicateException e) {
				e.OldCode = oldCode;
				throw;
			}
			EquCmpCodes.Remove(oldCode);
		}

		public void RemoveEquCmpCode([NotNull] string code) {
			EquCmpCodes.Remove(code);
		}

		/// <summary>
		/// Copies the cached item into the caller's item through CloneReferenceFrom. Returns false,
		/// leaving the item untouched, when the key is absent.
		/// </summary>
		public bool GetItemFromKey(string cat, string sel, [NotNull] ItemDoc item) {
			BuildItemCodesCache();
			string key = Item.BuildCode(cat, sel);
			ItemDoc cachedItem;
			if (_itemCodes.TryGetValue(key, out cachedItem) == false) {
				return false;
			}
			item.CloneReferenceFrom(cachedItem);
			return true;
		}

		/// <summary>
		/// Returns the cached instance itself rather than a copy, or null for a null or unknown
		/// key.
		/// </summary>
		public ItemDoc GetItemFromKey(string key) {
			BuildItemCodesCache();
			ItemDoc item;
			if ((key == null) || (_itemCodes.TryGetValue(key, out item) == false)) {
				return null;
			}
			return item;
		}

		/// <summary>
		/// Does not build the item cache first. On success it hands back the live group list, so
		/// changes the caller makes to it change the cache. The list is left untouched when the
		/// group is absent.
		/// </summary>
		public bool GetItemCodesFromSketchGroup(int group, ref List<string> list) {
			if (_sketchGroups.ContainsKey(group)) {
				list = _sketchGroups[group];
				return true;
			}
			return false;
		}

		/// <summary>
		/// Builds the cache first, so a fresh Cache answers from the full item tree.
		/// </summary>
		public bool ItemExists(string cat, string sel) {
			BuildItemCodesCache();
			string key = Item.BuildCode(cat, sel);
			return _itemCodes.ContainsKey(key);
		}

		/// <summary>
		/// Unlike the lookups, it does not build the cache first. It always increments at least
		/// once.
		/// </summary>
		public string GetNextAvailItemCode(string itemCode) {
			string testKey = itemCode;
			do {
				IncrementItemKey(ref testKey);
			} while (_itemCodes.ContainsKey(testKey));
			return testKey;
		}

		public void AddItem([NotNull] ItemDoc item) {
			AddItem(item, true);
		}

		/// <summary>
		/// Building first matters. If an item were added to an empty map, Count would become 1 and
		/// the tree walk would never run. With allowRebuild false that is exactly what happens.
		/// Items added here are not put into any sketch group list.
		/// </summary>
		public void AddItem([NotNull] ItemDoc item, bool allowRebuild) {
			if (_itemCodes.Count == 0) {
				if (allowRebuild) {
					BuildItemCodesCache();
				}
			}
			string itemCode = Item.BuildCode(item.Category, item.Selector);
			try {
				_itemCodes.Add(itemCode, item);
			} catch {
				string nextAvailCode = GetNextAvailItemCode(itemCode);
				throw new DuplicateException("", itemCode, nextAvailCode, DuplicateException.DuplicateType.Item);
			}
			_itemList = null;
		}

		/// <summary>
		/// Items with an empty selector are skipped. The key is added before the group list is
		/// updated, so a duplicate changes neither. The sorted list is not cleared here.
		/// </summary>
		public void AddItemFromBuildItemCodes([NotNull] ItemDoc item) {
			if (item.Selector.Length > 0) {
				//Only do items with selectors
				string itemCode = Item.BuildCode(item.Category, item.Selector);
				int group = (int) item.SketchGroup;
				try {
					_itemCodes.Add(itemCode, item);
					if (_sketchGroups.ContainsKey(group)) {
						_sketchGroups[group].Add(itemCode);
					} else {
						var list = new List<string> { itemCode };
						_sketchGroups.Add(group, list);
					}
				} catch {
					string nextAvailCode = GetNextAvailItemCode(itemCode);
					throw new DuplicateException("", itemCode, nextAvailCode, DuplicateException.DuplicateType.Item);
				}
			}
		}

		/// <summary>
		/// Removing a key that is not cached is harmless; the group list is only touched if it
		/// exists.
		/// </summary>
		public void RemoveItem([NotNull] ItemDoc itemDoc) {
			string key = Item.BuildCode(itemDoc.Category, itemDoc.Selector);
			int group = (int) itemDoc.SketchGroup;
			_itemCodes.Remove(key);
			if (_sketchGroups.ContainsKey(group)) {
				_sketchGroups[group].Remove(key);
			}
			_itemList = null;
		}

		/// <summary>
		/// Leaves the map empty, so the next lookup rebuilds it from the item tree.
		/// </summary>
		public void RemoveAllItems() {
			_itemCodes.Clear();
			_sketchGroups.Clear();
			_itemList = null;
		}

		public void ChangeItemCategory([NotNull] ItemDoc item, string oldCat, string newCat) {
			string sel = item.Selector;
			ChangeItem(oldCat, sel, newCat, sel);
		}

		public void ChangeItemSelector([NotNull] ItemDoc item, string oldSel, string newSel) {
			string cat = item.Category;
			ChangeItem(cat, oldSel, cat, newSel);
		}

		/// <summary>
		/// Returns quietly if the old key is not cached. The new key is added first, so a duplicate
		/// throws before anything changes. The exception carries the old key, the new key and the
		/// next free key.
		/// </summary>
		private void ChangeItem(string oldCat, string oldSel, string newCat, string newSel) {
			BuildItemCodesCache();
			string oldKey = Item.BuildCode(oldCat, oldSel);
			string newKey = Item.BuildCode(newCat, newSel);
			if (newKey == oldKey) {
				return;
			}
			ItemDoc item;
			if (_itemCodes.TryGetValue(oldKey, out item) == false) {
				return;
			}
			try {
				_itemCodes.Add(newKey, item);
				int group = (int) item.SketchGroup;
				if (_sketchGroups.ContainsKey(group)) {
					_sketchGroups[group].Add(newKey);
				}
				_itemCodes.Remove(oldKey);
				if (_sketchGroups.ContainsKey(group)) {
					_sketchGroups[group].Remove(oldKey);
				}
			} catch {
				string nextAvailKey = newKey;
				do {
					IncrementItemKey(ref nextAvailKey);
				} while (_itemCodes.ContainsKey(nextAvailKey));
				throw new DuplicateException(oldKey, newKey, nextAvailKey, DuplicateException.DuplicateType.Item);
			}
			_itemList = null;
		}

		/// <summary>
		/// Adds every item under the header, recursing into sub-headers. If any add fails, the
		/// items this call added are removed from the cache again before the exception is rethrown.
		/// </summary>
		public void AddHeader([NotNull] HeaderDoc hdr) {
			// Only sub-headers that finished are recorded. A sub-header that fails undoes its own
			// items inside its own call before rethrowing.
			var addedItems = new List<ItemDoc>();
			var addedHeaders = new List<HeaderDoc>();
			try {
				ItemsDoc tree = hdr.Items;
				ItemDoc item;
				if (tree.GetFirst(out item)) {
					do {
						AddItem(item);
						addedItems.Add(item);
					} while (tree.GetNext(ref item));
				}
				HeaderDoc header;
				if (tree.GetFirst(out header)) {
					do {
						AddHeader(header);
						addedHeaders.Add(header);
					} while (tree.GetNext(ref header));
				}
			} catch (Exception) {
				foreach (ItemDoc addedItem in addedItems) {
					RemoveItem(addedItem);
				}
				foreach (HeaderDoc addedHeader in addedHeaders) {
					RemoveHeader(addedHeader);
				}
				throw;
			}
		}

		/// <summary>
		/// Removes items before recursing into sub-headers. Keys that are already gone are ignored.
		/// </summary>
		public void RemoveHeader([NotNull] HeaderDoc hdr) {
			ItemsDoc tree = hdr.Items;
			ItemDoc item;
			if (tree.GetFirst(out item)) {
				do {
					RemoveItem(item);
				} while (tree.GetNext(ref item));
			}
			HeaderDoc header;
			if (tree.GetFirst(out header)) {
				do {
					RemoveHeader(header);
				} while (tree.GetNext(ref header));
			}
		}

		/// <summary>
		/// If any item fails, the same walk is run again with the categories swapped to undo what
		/// was changed. Errors during the undo are swallowed so that the first exception is the one
		/// rethrown.
		/// </summary>
		public void ChangeHeaderCategory([NotNull] HeaderDoc hdr, string oldCat, string newCat) {
			try {
				ChangeHeaderCategory(hdr.Items, oldCat, newCat);
			} catch (Exception) {
				try {
					ChangeHeaderCategory(hdr.Items, newCat, oldCat);
				} catch (Exception) {
				}
				throw;
			}
		}

		/// <summary>
		/// Only items whose CategoryIsDefault is true are renamed. Sub-headers are then walked
		/// recursively.
		/// </summary>
		private void ChangeHeaderCategory([NotNull] ItemsDoc items, string oldCat, string newCat) {
			ItemDoc item;
			if (items.GetFirst(out item)) {
				do {
					if (item.CategoryIsDefault) {
						ChangeItemCategory(item, oldCat, newCat);
					}
				} while (items.GetNext(ref item));
			}
			HeaderDoc header;
			if (items.GetFirst(out header)) {
				do {
					ChangeHeaderCategory(header.Items, oldCat, newCat);
				} while (items.GetNext(ref header));
			}
		}

		private static void IncrementItemKey([NotNull] ref string key) {
			SysString.IncrementCode(ref key, 13);
		}

		/// <summary>
		/// The Count check covers both a never-built map and one emptied by RemoveAllItems.
		/// </summary>
		private void BuildItemCodesCache() {
			lock (_itemCodesSyncObj) {
				if (_itemCodes.Count == 0) {
					ItemsDoc items = _plDoc.ItemTree.Items;
					BuildItemCodesCache(items);
				}
			}
		}

		/// <summary>
		/// Adds this level's items first, then recurses into each header. Any duplicate propagates
		/// out of the build.
		/// </summary>
		private void BuildItemCodesCache([NotNull] ItemsDoc items) {
			ItemDoc item;
			if (items.GetFirst(out item)) {
				do {
					AddItemFromBuildItemCodes(item);
				} while (items.GetNext(ref item));
			}
			HeaderDoc header;
			if (items.GetFirst(out header)) {
				do {
					BuildItemCodesCache(header.Items);
					ItemActivityDoc actvDoc;

					if (!_actOnheaders && header.GetFirstNoAncestors(out actvDoc)) {
						_actOnheaders = true;
					}
				} while (items.GetNext(ref header));
			}
		}

		/// <summary>
		/// Returns the cached list itself, sorted with the default string comparer. It is rebuilt
		/// only after an item change has set it to null.
		/// </summary>
		[NotNull] public List<string> GetCompleteItemList() {
			if (_itemList != null) {
				return _itemList;
			}
			BuildItemCodesCache();
			_itemList = new List<string>(_itemCodes.Count);
			_itemList.AddRange(_itemCodes.Keys);
			_itemList.Sort();
			return _itemList;
		}

		/// <summary>
		/// Collects every burden tax rate in document order and lets GlobalBrdRateSum combine them.
		/// </summary>
		private double CalculateBaseBurdenAccumRate() {
			var rateList = new List<double>();
			foreach (BurdenTaxDoc burdenTax in _plDoc.BurdenTaxes) {
				rateList.Add(burdenTax.Rate);
			}
			return Busi.Monetary.Calculate.GlobalBrdRateSum(rateList);
		}

		/// <summary>
		/// Computed once and reused until ResetBurdenAccumRate clears it.
		/// </summary>
		public double BaseBurdenAccumRate {
			get {
				if (_baseBurdenAccumRate.HasValue == false) {
					_baseBurdenAccumRate = CalculateBaseBurdenAccumRate();
				}
				return _baseBurdenAccumRate.Value;
			}
		}

		/// <summary>
		/// The lock guards only the build, not later reads or writes of the returned map. A
		/// duplicate code, or any other failure, discards the half-filled map so the next read
		/// tries again.
		/// </summary>
		[NotNull] public Dictionary<string, int> LabCmpCodes {
			get {
				lock (_labCmpCodesLock) {
					if (_labCmpCodes == null) {
						try {
							_labCmpCodes = new Dictionary<string, int>();
							LaborComponentsDoc doc = _plDoc.Components.LaborComponents;
							LaborComponentDoc item;
							if (doc.GetFirst(out item)) {
								do {
									_labCmpCodes.Add(item.Code, item.ID);
								} while (doc.GetNext(ref item));
							}
						} catch {
							_labCmpCodes = null;
							throw new Exception("Duplicate labor component found in BuildLabCmpCodesCache");
						}
					}
					return _labCmpCodes;
				}
			}
		}

		/// <summary>
		/// Same lazy build as LabCmpCodes, over the material components.
		/// </summary>
		[NotNull] public Dictionary<string, int> MatCmpCodes {
			get {
				lock (_matCmpCodesLock) {
					if (_matCmpCodes == null) {
						try {
							_matCmpCodes = new Dictionary<string, int>();
							MaterialComponentsDoc doc = _plDoc.Components.MaterialComponents;
							MaterialComponentDoc item;
							if (doc.GetFirst(out item)) {
								do {
									_matCmpCodes.Add(item.Code, item.ID);
								} while (doc.GetNext(ref item));
							}
						} catch {
							_matCmpCodes = null;
							throw new Exception("Duplicate material component found in BuildMatCmpCodesCache");
						}
					}
					return _matCmpCodes;
				}
			}
		}

		/// <summary>
		/// Same lazy build as LabCmpCodes, over the equipment components.
		/// </summary>
		[NotNull] public Dictionary<string, int> EquCmpCodes {
			get {
				lock (_equCmpCodesLock) {
					if (_equCmpCodes == null) {
						try {
							_equCmpCodes = new Dictionary<string, int>();
							EquipmentComponentsDoc doc = _plDoc.Components.EquipmentComponents;
							EquipmentComponentDoc item;
							if (doc.GetFirst(out item)) {
								do {
									_equCmpCodes.Add(item.Code, item.ID);
								} while (doc.GetNext(ref item));
							}
						} catch {
							_equCmpCodes = null;
							throw new Exception("Duplicate equipment component found in BuildEquCmpCodesCache");
						}
					}
					return _equCmpCodes;
				}
			}
		}

		/// <summary>
		/// Same lazy build as LabCmpCodes, over the labor supporting events.
		/// </summary>
		[NotNull] public Dictionary<string, int> LabSptCodes {
			get {
				lock (_labSptCodesLock) {
					if (_labSptCodes == null) {
						try {
							_labSptCodes = new Dictionary<string, int>();
							LaborSupportingEventsDoc doc = _plDoc.SupportingEvents.LaborSupportingEvents;
							LaborSupportingEventDoc item;
							if (doc.GetFirst(out item)) {
								do {
									_labSptCodes.Add(item.Code, item.ID);
								} while (doc.GetNext(ref item));
							}
						} catch {
							_labSptCodes = null;
							throw new Exception("Duplicate labor supporting event found in BuildLabSptIDCache");
						}
					}
					return _labSptCodes;
				}
			}
		}

		/// <summary>
		/// Same lazy build as LabCmpCodes, over the material supporting events.
		/// </summary>
		[NotNull] public Dictionary<string, int> MatSptCodes {
			get {
				lock (_matSptCodesLock) {
					if (_matSptCodes == null) {
						try {
							_matSptCodes = new Dictionary<string, int>();
							MaterialSupportingEventsDoc doc = _plDoc.SupportingEvents.MaterialSupportingEvents;
							MaterialSupportingEventDoc item;
							if (doc.GetFirst(out item)) {
								do {
									_matSptCodes.Add(item.Code, item.ID);
								} while (doc.GetNext(ref item));
							}
						} catch {
							_matSptCodes = null;
							throw new Exception("Duplicate material supporting event found in BuildMatSptIDCache");
						}
					}
					return _matSptCodes;
				}
			}
		}

		/// <summary>
		/// Same lazy build as LabCmpCodes, over the equipment supporting events.
		/// </summary>
		[NotNull] public Dictionary<string, int> EquSptCodes {
			get {
				lock (_equSptCodesLock) {
					if (_equSptCodes == null) {
						try {
							_equSptCodes = new Dictionary<string, int>();
							EquipmentSupportingEventsDoc doc = _plDoc.SupportingEvents.EquipmentSupportingEvents;
							EquipmentSupportingEventDoc item;
							if (doc.GetFirst(out item)) {
								do {
									_equSptCodes.Add(item.Code, item.ID);
								} while (doc.GetNext(ref item));
							}
						} catch {
							_equSptCodes = null;
							throw new Exception("Duplicate equipment supporting event found in BuildEquSptIDCache");
						}
					}
					return _equSptCodes;
				}
			}
		}

		/// <summary>
		/// Also sets the labor component price map to null.
		/// </summary>
		public void ResetBurdenAccumRate() {
			_baseBurdenAccumRate = null;
			ResetLaborComponentPrices();
		}

		/// <summary>
		/// Holds the base, markup and burden amounts stored in _labCmpPrices under a labor
		/// component code.
		/// </summary>
		public class LabCmpPricesInstance {
			public double LabBase;
			public double LabMarkup;
			public double LabBrd;

			public LabCmpPricesInstance(double baseAmt, double markup, double burden) {
				LabBase = baseAmt;
				LabMarkup = markup;
				LabBrd = burden;
			}
		}
	}
}
