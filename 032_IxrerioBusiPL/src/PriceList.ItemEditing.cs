/*
 * Edits a price list's items and headers and keeps the item cache (_cache) in step with the
 * document tree. Each add, remove, rename, or category or selector change updates both sides, and
 * the setters undo the document change if the cache rejects it. Items are addressed by a code
 * built from category and selector, and lookups go through the cache. Other members sweep the
 * whole tree or a list of codes: they prune labor, material and equipment components and
 * supporting events that no item activity uses, price activities, move totals toward target prices
 * through market conditions, sort items, and rename clashing items in pasted headers. A coverage
 * or OP flag set on items is pushed up to a parent when a whole level shares it.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Busi.PL {
	public partial class PriceList : Sketch.Interface.IPriceList {
		#region Unused Component and Supporting Event removal Methods
		/// <summary>
		/// Removes labor, material and equipment components and/or supporting events that no
		/// activity of any item references. Used codes are gathered first over the complete item
		/// list, and only then are the cached code lists compared against them.
		/// </summary>
		public void RemoveUnusedComponentsAndSupportingEvents(bool removeComponents, bool removeSupportingEvents) {
			// A null list means that kind is not collected; AddToCompAndSupLists skips null lists,
			// so one sweep can serve either or both kinds.
			Dictionary<string, string> fullUsedComponentList = null;
			if (removeComponents) {
				fullUsedComponentList = new Dictionary<string, string>();
			}
			Dictionary<string, string> fullUsedSupportingEventList = null;
			if (removeSupportingEvents) {
				fullUsedSupportingEventList = new Dictionary<string, string>();
			}

			// With both flags false there is nothing to collect or remove, so the item sweep is
			// skipped entirely.
			if (fullUsedComponentList == null && fullUsedSupportingEventList == null) {
				return;
			}

			GetCompleteListOfUsedComponentsAndSupportingEvents(fullUsedComponentList, fullUsedSupportingEventList);

			// Unused codes are collected first and removed in a second loop, so the cache's key
			// collection is not changed while it is being enumerated; the list is cleared before
			// each division.
			List<string> unUsed = new List<string>();
			if (removeComponents) {
				foreach (string labcmpcode in _cache.LabCmpCodes.Keys) {
					// Adding a char to a string gives a division-prefixed key, e.g. labor code
					// "123" becomes "L123"; this matches the keys built in AddToCompAndSupLists
					// with "L", "M" and "E".
					string divIdLab = 'L' + labcmpcode;
					if (!fullUsedComponentList.ContainsKey(divIdLab)) {
						unUsed.Add(labcmpcode);
					}
				}
				foreach (string labcmpcode in unUsed) {
					RemoveLaborComponentNoItemAffect(labcmpcode);
				}
				unUsed.Clear();
				foreach (string matcmpcode in _cache.MatCmpCodes.Keys) {
					string divIdMat = 'M' + matcmpcode;
					if (!fullUsedComponentList.ContainsKey(divIdMat)) {
						unUsed.Add(matcmpcode);
					}
				}
				foreach (string matcmpcode in unUsed) {
					RemoveMaterialComponentNoItemAffect(matcmpcode);
				}
				unUsed.Clear();
				foreach (string equcmpcode in _cache.EquCmpCodes.Keys) {
					string divIdEqu = 'E' + equcmpcode;
					if (!fullUsedComponentList.ContainsKey(divIdEqu)) {
						unUsed.Add(equcmpcode);
					}
				}
				foreach (string equcmpcode in unUsed) {
					RemoveEquipmentComponentNoItemAffect(equcmpcode);
				}
			}

			if (removeSupportingEvents) {
				unUsed.Clear();
				// Supporting events go through the same prefix-and-compare pass as components, but
				// against the separate supporting-event list.
				foreach (string labsptcode in _cache.LabSptCodes.Keys) {
					string divIdLab = 'L' + labsptcode;
					if (!fullUsedSupportingEventList.ContainsKey(divIdLab)) {
						unUsed.Add(labsptcode);
					}
				}
				foreach (string labsptcode in unUsed) {
					RemoveLaborSupportingEventNoItemAffect(labsptcode);
				}
				unUsed.Clear();
				foreach (string matsptcode in _cache.MatSptCodes.Keys) {
					string divIdMat = 'M' + matsptcode;
					if (!fullUsedSupportingEventList.ContainsKey(divIdMat)) {
						unUsed.Add(matsptcode);
					}
				}
				foreach (string matsptcode in unUsed) {
					RemoveMaterialSupportingEventNoItemAffect(matsptcode);
				}
				unUsed.Clear();
				foreach (string equsptcode in _cache.EquSptCodes.Keys) {
					string divIdEqu = 'E' + equsptcode;
					if (!fullUsedSupportingEventList.ContainsKey(divIdEqu)) {
						unUsed.Add(equsptcode);
					}
				}
				foreach (string equsptcode in unUsed) {
					RemoveEquipmentSupportingEventNoItemAffect(equsptcode);
				}
			}
		}

		/// <summary>
		/// Adds every component and supporting-event code used by the item's activities to the two
		/// sets, keyed by division prefix. A null item is ignored.
		/// </summary>
		private void AddToCompleteListOfUsedComponentsAndSupportingEvents(Dictionary<string, string> fullUsedComponentList, Dictionary<string, string> fullUsedSupportingEventList, ItemDoc item) {
			if (ReferenceEquals(item, null)) {
				return;
			}
			ItemActivityDoc activityDoc;
			if (item.GetFirst(out activityDoc)) {
				do {

					// Both lists are reused for the three divisions and cleared between them, so
					// each prefix is applied only to the codes gathered for that division.
					List<string> codes = new List<string>();
					List<string> supEvts = new List<string>();

					GetLaborAssemblyCodesRaw(activityDoc, codes, supEvts);
					AddToCompAndSupLists("L", fullUsedComponentList, fullUsedSupportingEventList, codes, supEvts);

					codes.Clear();
					supEvts.Clear();

					GetMaterialAssemblyCodesRaw(activityDoc, codes, supEvts);
					AddToCompAndSupLists("M", fullUsedComponentList, fullUsedSupportingEventList, codes, supEvts);

					codes.Clear();
					supEvts.Clear();

					GetEquipmentAssemblyCodesRaw(activityDoc, codes, supEvts);
					AddToCompAndSupLists("E", fullUsedComponentList, fullUsedSupportingEventList, codes, supEvts);

				} while (item.GetNext(ref activityDoc));
			}
		}
	
		/// <summary>
		/// Treats the dictionaries as sets: keys are divType plus code, and values are always null.
		/// The indexer assignment tolerates a code already present, where Add would throw on
		/// duplicates. A null dictionary means that kind is not being collected.
		/// </summary>
		private static void AddToCompAndSupLists(string divType, Dictionary<string, string> fullUsedComponentList, Dictionary<string, string> fullUsedSupportingEventList, List<string> codes, List<string> supEvts) {
			if (fullUsedComponentList != null) {
				int count = codes.Count;
				for (int i = 0; i < count; i++) {
					fullUsedComponentList[divType + codes[i]] = null;
				}
			}

			if (fullUsedSupportingEventList != null) {
				int count = supEvts.Count;
				for (int i = 0; i < count; i++) {
					fullUsedSupportingEventList[divType + supEvts[i]] = null;
				}
			}
		}

	#endregion

		#region FindIncomplete Methods
		/// <summary>
		/// Walks every item code in the cache and merges each item's used codes into the shared
		/// sets.
		/// </summary>
		private void GetCompleteListOfUsedComponentsAndSupportingEvents(Dictionary<string, string> fullUsedComponentList, Dictionary<string, string> fullUsedSupportingEventList) {
			List<string> items = _cache.GetCompleteItemList();
			int count = items.Count;
			for (int i = 0; i < count; i++) {
				string itemCode = items[i];
				AddToCompleteListOfUsedComponentsAndSupportingEvents(fullUsedComponentList, fullUsedSupportingEventList, _cache.GetItemFromKey(itemCode));
			}
		}
		#endregion

		#region Get Methods
		/// <summary>
		/// Always creates a new ItemDoc before the lookup, so item is non-null even when the method
		/// returns false; callers must test the return value, not the out value.
		/// </summary>
		public bool GetItem(string cat, string sel, out ItemDoc item) {
			item = new ItemDoc();
			return _cache.GetItemFromKey(cat, sel, item);
		}
		public ItemDoc GetItem(string key) {
			return _cache.GetItemFromKey(key);
		}
		public bool GetItemList(int sketchGroup, ref List<string> list) {
			return _cache.GetItemCodesFromSketchGroup(sketchGroup, ref list);
		}
		[NotNull]
		public List<string> GetCompleteItemList() {
			return _cache.GetCompleteItemList();
		}
		/// <summary>
		/// Splits the code into category and selector and delegates to the two-part overload.
		/// </summary>
		public KeyList GetSimilarItems(string itemCode) {
			string cat, sel;
			Item.ExtractCodePieces(itemCode, out cat, out sel);
			return GetSimilarItems(cat, sel);
		}
		public KeyList GetSimilarItems(string cat, string sel) {
			return GetSimRelItems(cat, sel, "PLSIM");
		}
		public KeyList GetRelatedItems(string itemCode) {
			string cat, sel;
			Item.ExtractCodePieces(itemCode, out cat, out sel);
			return GetRelatedItems(cat, sel);
		}
		public KeyList GetRelatedItems(string cat, string sel) {
			return GetSimRelItems(cat, sel, "PLREL");
		}



		/// <summary>
		/// Reads the named tag on the item and parses its value as a comma-delimited key list.
		/// Returns null when the item is not found or has no such tag, so callers see absence
		/// rather than an empty list.
		/// </summary>
		KeyList GetSimRelItems(string cat, string sel, string tagName) {
			ItemDoc item;
			if (!GetItem(cat, sel, out item)) {
				return null;
			}
			TagCollection tags = new TagCollection(item.Tags);
			Tag tagObj;
			if (!tags.GetTagByName(tagName, out tagObj)) {
				return null;
			}
			// The tag value is cast directly to string; the comma-separated text is parsed into
			// keys by FillFromCommaDelimitedList.
			string tag = (string)tagObj.GetValue();
			KeyList ret = new KeyList();
			ret.FillFromCommaDelimitedList(tag);
			return ret;
		}
		#endregion

		#region Standardize String Methods
		/// <summary>
		/// Normalizes a comma-separated code list: trims and upper-cases each entry, sorts, and
		/// drops duplicates. Example: " b, a ,B" becomes "B","A","B", then "A","B","B" after
		/// sorting, then "A,B". A null input returns null.
		/// </summary>
		public static string StandardizeCodeList(string list) {
			if (list == null) {
				return null;
			}
			List<string> codes = new List<string>(list.Split(new[] { ',' }));
			for (int i = 0; i < codes.Count; ++i) {
				codes[i] = codes[i].Trim().ToUpper();
			}
			codes.Sort();
			// After sorting, equal codes are adjacent, so each run of duplicates is removed by
			// deleting the following entry until it differs; the inner bound check stops at the
			// end of the shrinking list.
			for (int i = 0; i < codes.Count - 1; ++i) {
				while ((i < codes.Count - 1) && (codes[i] == codes[i + 1])) {
					codes.RemoveAt(i + 1);
				}
			}
			return string.Join(",", codes.ToArray());
		}
		#endregion
		#region Cross Reference Methods 
		#region GetReferenceItemsFromTopics
		/// <summary>
		/// Maps each topic that appears in an item's PLREF tag and also in refinedTopics to the
		/// codes of all items that reference it. Topics referenced by no item do not appear as
		/// keys, and items without the tag are skipped.
		/// </summary>
		public Dictionary<string, List<string>> GetReferenceItemsFromTopics(List<string> refinedTopics) {
			List<string> itemCodesList = GetCompleteItemList();
			Dictionary<string, List<string>> retDict = new Dictionary<string, List<string>>();
			foreach (string itemCode in itemCodesList) {
				string mc, cat;
				Item.ExtractCodePieces(itemCode, out mc, out cat);
				ItemDoc item;
				if (!GetItem(mc, cat, out item)) {
					continue;
				}
				TagCollection tags = new TagCollection(item.Tags);
				Tag tag;
				if (!tags.GetTagByName("PLREF", out tag)) {
					continue;
				}
				string refList = (string)tag.GetValue();
				KeyList klist = new KeyList();
				klist.FillFromCommaDelimitedList(refList);
				foreach (string keytext in klist) {
					// refinedTopics.Contains is a linear search, run once for each key of each
					// item's tag.
					if (refinedTopics.Contains(keytext)) {
						if (!retDict.ContainsKey(keytext)) {
							retDict.Add(keytext, new List<string>());
						}
						retDict[keytext].Add(Item.BuildCode(mc, cat));
					}
				}
			}
			return retDict;
		}
		#endregion
		#endregion

		#region Item Utility Methods
		/// <summary>
		/// The item is taken out of the cache before Assign copies the peer into it and re-added
		/// afterwards, so the cache indexes it under whatever category and selector it ends up
		/// with.
		/// </summary>
		public void AssignItem(ItemDoc thisItem, ItemDoc peer)
		{
			_cache.RemoveItem(thisItem);
			thisItem.Assign(peer);
			_cache.AddItem(thisItem, false);
		}

		/// <summary>
		/// Copies the item and gives the copy a selector from the next free code after its current
		/// code. Only the selector part of that code is used, and the copy is then inserted into
		/// the given level and the cache.
		/// </summary>
		public ItemDoc DuplicateItem(ItemsDoc items, ItemDoc item) {
			string select = item.Selector;
			string code = Item.BuildCode(item.Category, select);
			string nextAvail = _cache.GetNextAvailItemCode(code);
			string cat, sel;
			Item.ExtractCodePieces(nextAvail, out cat, out sel);
			ItemDoc ret = new ItemDoc(item);
			ret.SetRawSelector(sel);
			AddItemToItems(items, ret);
			return ret;
		}
		#endregion
        

        #region AddItemToItems
		public void AddItemToItems(ItemsDoc items, ItemDoc itemDoc) {
			AddItemToItems(items, itemDoc, null);
		}
		/// <summary>
		/// Registers the item in the cache before placing it in the tree. If the insert changes the
		/// item's category, the cache entry is moved from the old category to the new one. A null
		/// beforeItem is passed through to AddItemBefore as given.
		/// </summary>
		public void AddItemToItems(ItemsDoc items, ItemDoc itemDoc, ItemDoc beforeItem) {
			string oldCategory = itemDoc.Category;

			// Add the item to the cache first because it is the dangerous operation with duplicate categories
			_cache.AddItem(itemDoc);
			
			items.AddItemBefore(beforeItem, itemDoc);
			string newCategory = itemDoc.Category;
			if (newCategory != oldCategory) {
				_cache.ChangeItemCategory(itemDoc, oldCategory, newCategory);
			}
		}
		#endregion

		#region RemoveItemFromItems
		/// <summary>
		/// Looks the item up by category and selector and removes it from its parent level. Nothing
		/// happens if the item or its parent level is not found.
		/// </summary>
		public void RemoveItem(string cat, string sel)
		{
			ItemDoc itemDoc;
			ItemsDoc itemsDoc;
			if (GetItem(cat, sel, out itemDoc) && itemDoc.GetParentItems(out itemsDoc))
			{
				RemoveItemFromItems(itemsDoc, itemDoc);
			}
		}
		/// <summary>
		/// Removes every listed item that the cache can resolve; codes that do not resolve are
		/// skipped silently. With stripEmptyParents, headers left empty are pruned upward.
		/// </summary>
		public void RemoveItems(List<string> itemCodes, bool stripEmptyParents)
        {
            int count = itemCodes.Count;
            for (int i = 0; i < count; ++i)
            {
                string itemCode = itemCodes[i];
                ItemDoc item = new ItemDoc();
                string cat, sel;
                Item.ExtractCodePieces(itemCode, out cat, out sel);
                if (_cache.GetItemFromKey(cat, sel, item))
                {
                    RemoveItem(item, stripEmptyParents);
                }
            }
		}
		/// <summary>
		/// After removing the item, climbs while the current level has neither headers nor items.
		/// Each time it removes the header that owns that level from its own parent level, and it
		/// stops at a level with no parent header.
		/// </summary>
		private void RemoveItem(ItemDoc item, bool stripEmptyParents) {
			ItemsDoc itemsDoc;
			if (item.GetParentItems(out itemsDoc)) {
				RemoveItemFromItems(itemsDoc, item);
				if (stripEmptyParents) {
					HeaderDoc headerDoc =null;
					while (itemsDoc.HeaderCount + itemsDoc.ItemCount == 0) {
						if (!itemsDoc.GetParentHeader(out headerDoc)) {
							break;
						}
						ItemsDoc parentItemsDoc;
						if (headerDoc.GetParentItems(out parentItemsDoc)) {
							RemoveItemFromItems(parentItemsDoc, headerDoc);
						} 
						itemsDoc = parentItemsDoc;
					}
				}
			}
		}
		/// <summary>
		/// Drops the item from the cache and then from its level; this is the shared removal step
		/// for items and headers.
		/// </summary>
		public void RemoveItemFromItems(ItemsDoc items, ItemDoc item) {
            _cache.RemoveItem(item);
			items.RawRemove(item);
		}
		/// <summary>
		/// Clears the whole cache and every entry under the root level of the item tree together,
		/// so the two stay consistent.
		/// </summary>
		public void RemoveAllItems()
        {
            _cache.RemoveAllItems();
            _plDoc.ItemTree.Items.RawRemoveAll();
        }
		#endregion

		#region Set Methods
		/// <summary>
		/// Sets the category in the document, then re-keys the cache. If the cache throws, the old
		/// category is restored and the exception is rethrown. A category that was default is
		/// restored through SetRawCategoryToDefault, so the item stays marked as default rather
		/// than holding the literal old value.
		/// </summary>
		public void SetItemCategory(ItemDoc itemDoc, string cat) {
			string oldCategory = itemDoc.Category;
			bool oldDefault = itemDoc.CategoryIsDefault;
			itemDoc.SetRawCategory(cat);
			try {
				_cache.ChangeItemCategory(itemDoc, oldCategory, cat);
			} catch (Exception) {
				if (oldDefault) {
					itemDoc.SetRawCategoryToDefault();
				} else {
					itemDoc.SetRawCategory(oldCategory);
				}
				throw;
			}
		}
		/// <summary>
		/// Stores the string ID of the minimum group found by labMin; if no such group exists, the
		/// item's labor minimum group reverts to its default.
		/// </summary>
		public void SetItemLaborMinGroup([NotNull]ItemDoc itemDoc, [NotNull] String labMin) {
			PlMinimumDoc minItem;
			if (GetLaborMinGroupByID(labMin, out minItem)) {
				itemDoc.SetRawLaborMinGroup(PlMinimumDoc.GetStringID(minItem.ID));
			} else {
				itemDoc.SetRawLaborMinGroupToDefault();
			}
		}
		/// <summary>
		/// The selector is read back after SetRawSelector, so the cache receives the value the item
		/// actually holds. On a cache failure the old selector is restored and the exception is
		/// rethrown.
		/// </summary>
		public void SetItemSelector(ItemDoc itemDoc, string sel) {
			string oldSelector = itemDoc.Selector;
			itemDoc.SetRawSelector(sel);
			string newSelector = itemDoc.Selector;
			try {
				_cache.ChangeItemSelector(itemDoc, oldSelector, newSelector);
			} catch (Exception) {
				itemDoc.SetRawSelector(oldSelector);
				throw;
			}
		}
		/// <summary>
		/// Resets the category to default and re-keys the cache from the old to the resulting
		/// category. On failure it writes the old category value back and rethrows.
		/// </summary>
		public void SetItemCategoryToDefault(ItemDoc itemDoc) {
			string oldCategory = itemDoc.Category;
			itemDoc.SetRawCategoryToDefault();
			string newCategory = itemDoc.Category;
			try {
				_cache.ChangeItemCategory(itemDoc, oldCategory, newCategory);
			} catch (Exception) {
				itemDoc.SetRawCategory(oldCategory);
				throw;
			}
		}
		#endregion

		#region GetActPrice Methods
		/// <summary>
		/// Returns the total price of the item's default activity. For "&amp;", it combines the
		/// totals of the "-" and "+" activities through Calculate.RemAndReplUnitPrice, and a
		/// missing side counts as 0.0. Otherwise it uses the item's own activity, then falls back
		/// to the full activity list, and finally to 0.0.
		/// </summary>
		public double GetDefaultActivityPrice(ItemDoc item) {
			ItemActivityDoc actDoc;
			string act = item.DefaultActivity;
			if (act == "&") {
				double removalPrice = 0.0;
				double replacePrice = 0.0;
				if (item.Get("-", out actDoc)) {
					ItemActivityPrices prices = GetItemActivityPrices(actDoc);
					removalPrice = prices.Total;
				}
				if (item.Get("+", out actDoc)) {
					ItemActivityPrices prices = GetItemActivityPrices(actDoc);
					replacePrice = prices.Total;
				}
				return Calculate.RemAndReplUnitPrice(removalPrice, replacePrice);
			}
			if (item.Get(act, out actDoc)) {
				ItemActivityPrices prices = GetItemActivityPrices(actDoc);
				return prices.Total;
			}
			// Reached when the item has no activity document for act. The price then comes from
			// the activity instance in the full activity list, and a missing instance or missing
			// prices give 0.0.
			ActivityInstance activity = GetFullActivityList(item).GetActivity(act);
            if (activity != null && activity.Prices != null)
            {
                return activity.Prices.Total;
            }
			return 0.0;
		}
		[CanBeNull]
		public ItemActivityPrices GetDefaultActPrices([NotNull] ItemDoc item) {
			ItemActivityDoc actDoc;
			string act = item.DefaultActivity;
			ItemActivityPrices prices = null;
			if (act == "&") {
				if (item.Get("+", out actDoc)) {
					prices = GetItemActivityPrices(actDoc);
				}
				if (item.Get("-", out actDoc)) {
					if (prices == null) {
						prices = GetItemActivityPrices(actDoc);
					} else {
						prices += GetItemActivityPrices(actDoc);
					}
				}
			} else if (item.Get(act, out actDoc))
            {
				prices = GetItemActivityPrices(actDoc);
			} else if (Act.IsPartOf("+", act) && item.Get("+", out actDoc)) {
				prices = GetItemActivityPrices(actDoc);
			}
			return prices;
		}
		/// <summary>
		/// Puts the total for act into price and returns whether any activity was found. For
		/// "&amp;", the "+" and "-" totals are simply added, e.g. 40.0 and 15.0 give 55.0, without
		/// the RemAndReplUnitPrice step used in GetDefaultActivityPrice. There is no fallback to
		/// the full activity list.
		/// </summary>
		public bool GetActPrice(ItemDoc item, string act, out double price) {
			price = 0.0;
			bool priced = false;
			ItemActivityDoc actDoc;
			if (act == "&") {
				ItemActivityPrices allPrices;
				if (item.Get("+", out actDoc)) {
					allPrices = GetItemActivityPrices(actDoc);
					price += allPrices.Total;
					priced = true;
				}
				if (item.Get("-", out actDoc)) {
					allPrices = GetItemActivityPrices(actDoc);
					price += allPrices.Total;
					priced = true;
				}
			} else if (item.Get(act, out actDoc)) {
				ItemActivityPrices allPrices = GetItemActivityPrices(actDoc);
				price = allPrices.Total;
				priced = true;
			} 
			return priced;
		}
		#endregion

		#region Bulk Utility Methods for Market Conditions
		/// <summary>
		/// Returns one total per item-activity code, in input order. A code whose item or activity
		/// is missing throws, so a partial result is never returned. progInfo is called with the
		/// zero-based index after each code.
		/// </summary>
		public List<double> GetItemActivityUnitPrices(ItemTreeDoc.FilterProgressInfo progInfo, List<String> itemActCodes) {
			List<double> retList = new List<double>();
			int count = itemActCodes.Count;
			for (int i = 0; i < count; ++i) {
				String itemActCode = itemActCodes[i];
				String cat, sel, act;
				ItemActivityDoc.ExtractCodePieces(itemActCode, out cat, out sel, out act);
				ItemDoc item;
				if (!GetItem(cat, sel, out item)) {
					throw new Exception("Unable to find item " + cat + " " + sel + " in GetItemActivityUnitPrices");
				}
				ItemActivityDoc actDoc;
				if (!item.Get(act, out actDoc)) {
					throw new Exception("Unable to find item activity " + cat + " " + sel + " " + act + " in GetItemActivityUnitPrices");
				}
				ItemActivityPrices prices = GetItemActivityPrices(actDoc);
				retList.Add(prices.Total);
				progInfo(i);
			}
			return retList;
		}

		/// <summary>
		/// Moves each activity's total toward the matching entry of itemActPrices by adding the
		/// difference to MarketConditions. Example: a current total of 120.0 and a target of 100.0
		/// add -20.0. itemActPrices is read at the same index as itemActCodes, and an unknown code
		/// throws before any later codes are processed.
		/// </summary>
		public void SetUnitPrices(ItemTreeDoc.FilterProgressInfo progInfo, List<String> itemActCodes, List<double > itemActPrices) {
			int count = itemActCodes.Count;
			for (int i = 0; i < count; ++i) {
				String itemActCode = itemActCodes[i];
				String cat, sel, act;
				ItemActivityDoc.ExtractCodePieces(itemActCode, out cat, out sel, out act);
				ItemDoc item;
				if (!GetItem(cat, sel, out item)) {
					throw new Exception("Unable to find item " + cat + " " + sel + " in GetItemActivityUnitPrices");
				}
				ItemActivityDoc actDoc;
				if (!item.Get(act, out actDoc)) {
					throw new Exception("Unable to find item activity " + cat + " " + sel + " " + act + " in GetItemActivityUnitPrices");
				}
				ItemActivityPrices prices = GetItemActivityPrices(actDoc);
				double currentTotal = prices.Total;
				double marketConditionsDelta = itemActPrices[i] - currentTotal;
				actDoc.MarketConditions += marketConditionsDelta;
				progInfo(i);
			}
		}
        #endregion

        #region HeaderDoc utility methods
        /// <summary>
        /// Copies the header under the next free name at this level. Items in the copy that clash
        /// with existing codes get new codes, and the copy is inserted into the level and the
        /// cache.
        /// </summary>
        public HeaderDoc DuplicateHeader(ItemsDoc items, HeaderDoc header)
        {
            string nextAvaiilHeaderName = GetNextAvailHeaderName(items, header.Name);
            HeaderDoc ret = new HeaderDoc(header);
            ret.Name = nextAvaiilHeaderName;
            FixHeaderItemDuplicates(ret);
            AddItemToItems(items, ret);
            return ret;
        }

        /// <summary>
        /// Keeps the pasted header's name unless a header with that name already exists at this
        /// level. Item codes inside it are de-duplicated before it is inserted.
        /// </summary>
        public void PasteHeader(ItemsDoc items, HeaderDoc newHeader)
        {
            HeaderDoc tmp;
            if (items.Get(newHeader.Name, out tmp))
            {
                // if there is a header with that name, generate a new one
                string nextAvaiilHeaderName = GetNextAvailHeaderName(items, newHeader.Name);
                newHeader.Name = nextAvaiilHeaderName;
            }
            FixHeaderItemDuplicates(newHeader);
            AddItemToItems(items, newHeader);
        }
        /// <summary>
        /// For each item directly under the header whose category and selector already resolve in
        /// the cache, moves it to the next available code. The change goes through SetItemCategory
        /// and SetItemSelector, so the cache is re-keyed too. It then recurses into child headers
        /// at any depth.
        /// </summary>
        private void FixHeaderItemDuplicates(HeaderDoc header)
        {
            ItemsDoc itemList = header.Items;
            ItemDoc itemDoc;
            ItemDoc tmp;
            if (itemList.GetFirst(out itemDoc))
            {
                do
                {
                    if (GetItem(itemDoc.Category, itemDoc.Selector, out tmp))
                    {
                        string oldcode = Item.BuildCode(itemDoc.Category, itemDoc.Selector);
                        string newcode = _cache.GetNextAvailItemCode(oldcode);
                        string newcat, newsel;
                        Item.ExtractCodePieces(newcode, out newcat, out newsel);
                        SetItemCategory(itemDoc, newcat);
                        SetItemSelector(itemDoc, newsel);
                    }
                } while (itemList.GetNext(ref itemDoc));
            }
            HeaderDoc headerDoc;
            if (itemList.GetFirst(out headerDoc))
            {
                do
                {
                    FixHeaderItemDuplicates(headerDoc);
                } while (itemList.GetNext(ref headerDoc));
            }
        }
        /// <summary>
        /// The name is always incremented at least once before being checked, so the result differs
        /// from the input even if the input is free. The loop stops at the first name that no
        /// header at this level uses.
        /// </summary>
        private static string GetNextAvailHeaderName(ItemsDoc items, string name)
        {
            HeaderDoc tmp;
            string checkName = name;
            do
            {
                SysString.IncrementCode(ref checkName, 3);
            } while (items.Get(checkName, out tmp));
            return checkName;
        }
        #endregion

        #region AddHeaderToItems
        /// <summary>
        /// Inserts the header in ordinal name order. It goes before the first existing header whose
        /// name compares greater, e.g. new "B" among "A" and "C" lands before "C". It is appended
        /// when no header compares greater. This keeps the order only if the existing headers are
        /// already sorted.
        /// </summary>
        public void AddHeaderToItems(ItemsDoc items, HeaderDoc headerDoc)
        {
            HeaderDoc itr;
            string newName = headerDoc.Name;
            bool added = false;
            if (items.GetFirst(out itr))
            {
                do
                {
                    if (itr.Name == newName)
                    {
                        // An exact name match throws a DuplicateException that carries the
                        // clashing name and a free alternative, and the level is left unchanged.
                        string nextAvaiilHeaderName = GetNextAvailHeaderName(items, newName);
                        throw new DuplicateException("", newName, nextAvaiilHeaderName, DuplicateException.DuplicateType.Header);
                    }
                    if (String.CompareOrdinal(itr.Name, newName) > 0)
                    {
                        items.AddHeaderBefore(itr, headerDoc);
                        added = true;
                        break;
                    }
                } while (items.GetNext(ref itr));
            }
            if (!added)
            {
                items.AddHeaderBefore(null, headerDoc);
            }
            // The tree insertion is undone if the cache rejects the header, so the tree never
            // holds a header the cache does not.
            try
            {
                _cache.AddHeader(headerDoc);
            }
            catch (Exception)
            {
                items.RawRemove(headerDoc);
                throw;
            }
        }
        #endregion

        #region RemoveHeaderFromItems
        /// <summary>
        /// Removes the header from the cache first, then from the level.
        /// </summary>
        public void RemoveHeaderFromItems(ItemsDoc items, HeaderDoc doc)
        {
            _cache.RemoveHeader(doc);
            items.RawRemove(doc);
        }
        /// <summary>
        /// Removes the named header if present; an unknown name is a no-op.
        /// </summary>
        public void RemoveHeaderFromItems(ItemsDoc items, string name)
        {
            HeaderDoc headerDoc;
            if (items.Get(name, out headerDoc))
            {
                RemoveItemFromItems(items, headerDoc);
            }
        }
        #endregion

        #region SortItems methods
        /// <summary>
        /// Sorts items under the root level and, recursively, under every header.
        /// </summary>
        public void SortItems()
        {
            SortItems(this._plDoc.ItemTree.Items, true);
        }
        /// <summary>
        /// Insertion-style sort of the items at one level by their category-plus-selector code,
        /// using ordinal comparison; headers are not reordered. An item whose code is lower than
        /// the highest seen so far is removed and re-added before the first item with a greater
        /// code. Example: A, C, B moves B before C.
        /// </summary>
        public void SortItems(ItemsDoc items, bool recurse)
        {
            ItemDoc itr;
            string prevCode = "";
            if (items.GetFirst(out itr))
            {
                bool keepGoing;
                do
                {
                    ItemDoc next;
                    // The next item is fetched before itr may be moved, and itr is advanced by
                    // CloneReferenceFrom(next). Advancing from the moved item would follow its new
                    // position instead.
                    keepGoing = items.GetNext(itr, out next);
                    string code = Item.BuildCode(itr.Category, itr.Selector);
                    if (String.CompareOrdinal(code, prevCode) < 0)
                    {
                        ItemDoc itrprior;
                        if (items.GetFirst(out itrprior))
                        {
                            do
                            {
                                string prioritemcode = Item.BuildCode(itrprior.Category, itrprior.Selector);
                                if (String.CompareOrdinal(prioritemcode, code) > 0)
                                {
                                    // A copy is reinserted because the original is removed from
                                    // both the cache and the level first.
                                    ItemDoc temp = new ItemDoc(itr);
                                    RemoveItemFromItems(items, itr);
                                    AddItemToItems(items, temp, itrprior);
                                    break;
                                }
                            } while (items.GetNext(ref itrprior));
                        }
                    }
                    else
                    {
                        // prevCode only advances on in-order items, so it stays the highest code
                        // seen so far.
                        prevCode = code;
                    }
                    if (keepGoing)
                    {
                        itr.CloneReferenceFrom(next);
                    }
                } while (keepGoing);
            }
            HeaderDoc header;
            if (recurse && items.GetFirst(out header))
            {
                do
                {
                    SortItems(header.Items, true);
                } while (items.GetNext(ref header));
            }
        }
        #endregion

        #region ChangeCoverage methods
        /// <summary>
        /// Sets the coverage of each listed item; an unknown code throws at once. Afterwards the
        /// whole tree is normalized. progInfo, when not null, receives a running count that
        /// continues through the normalization pass.
        /// </summary>
        public void ChangeCoverage(ItemTreeDoc.FilterProgressInfo progInfo, List<string> itemCodes, CovBaseType coverage)
        {
            int processedCount = 0;
            int count = itemCodes.Count;
            for (int i = 0; i < count; ++i)
            {
                string itemCode = itemCodes[i];
                string cat, sel;
                Item.ExtractCodePieces(itemCode, out cat, out sel);
                ItemDoc item;
                if (!GetItem(cat, sel, out item))
                {
                    throw new Exception("Unable to find item " + cat + " " + sel + " in ChangeCoverage");
                }
                item.Coverage = coverage;
                ++processedCount;
                if (progInfo != null)
                {
                    progInfo(processedCount);
                }
            }
            NormalizeCoverage(progInfo, ref processedCount);
        }
        /// <summary>
        /// When every header and item under the root share one coverage, that value is lifted onto
        /// the item tree itself.
        /// </summary>
        private void NormalizeCoverage(ItemTreeDoc.FilterProgressInfo progInfo, ref int processedCount)
        {
            CovBaseType normalCoverage;
            if (NormalizeCoverage(this._plDoc.ItemTree.Items, progInfo, ref processedCount, out normalCoverage))
            {
                this._plDoc.ItemTree.Coverage = normalCoverage;
            }
        }
        /// <summary>
        /// Normalizes bottom-up. Child headers are handled first, so their coverage may already
        /// have been lifted from their contents. If every header and item at this level then share
        /// one coverage, each is reset to default and that value is returned through coverage with
        /// true. Mixed levels return false and stay unchanged. An empty level returns true with
        /// default(CovBaseType).
        /// </summary>
        private static bool NormalizeCoverage(ItemsDoc items, ItemTreeDoc.FilterProgressInfo progInfo, ref int processedCount, out CovBaseType coverage)
        {
            coverage = default(CovBaseType);
            HeaderDoc headerDoc;
            if (items.GetFirst(out headerDoc))
            {
                do
                {
                    CovBaseType normalCoverage;
                    if (headerDoc.Items != null && NormalizeCoverage(headerDoc.Items, progInfo, ref processedCount, out normalCoverage))
                    {
                        headerDoc.Coverage = normalCoverage;
                    }
                } while (items.GetNext(ref headerDoc));
            }
            // Each level adds its item count to the progress count, so the reported total covers
            // both passes.
            processedCount += items.ItemCount;
            if (progInfo != null)
            {
                progInfo(processedCount);
            }
            // Headers are compared first; the first item is used as the reference only when the
            // level has no headers.
            bool firstCoverageInitialized = false;
            CovBaseType firstCoverage = default(CovBaseType);
            if (items.GetFirst(out headerDoc))
            {
                firstCoverage = headerDoc.Coverage;
                firstCoverageInitialized = true;
                while (items.GetNext(ref headerDoc))
                {
                    if (headerDoc.Coverage != firstCoverage)
                    {
                        return false;
                    }
                }
            }
            ItemDoc itemDoc;
            if (items.GetFirst(out itemDoc))
            {
                do
                {
                    if (!firstCoverageInitialized)
                    {
                        firstCoverage = itemDoc.Coverage;
                        firstCoverageInitialized = true;
                    }
                    if (itemDoc.Coverage != firstCoverage)
                    {
                        return false;
                    }
                } while (items.GetNext(ref itemDoc));
            }
            if (items.GetFirst(out headerDoc))
            {
                do
                {
                    headerDoc.SetCoverageToDefault();
                } while (items.GetNext(ref headerDoc));
            }
            if (items.GetFirst(out itemDoc))
            {
                do
                {
                    itemDoc.SetCoverageToDefault();
                } while (items.GetNext(ref itemDoc));
            }
            coverage = firstCoverage;
            return true;
        }
        #endregion
        #region ChangeOPFlag methods
        /// <summary>
        /// Same flow as ChangeCoverage for the OPable flag: each listed item is set, an unknown
        /// code throws, progress is reported as a running count, and the tree is then normalized.
        /// </summary>
        public void ChangeOPFlag(ItemTreeDoc.FilterProgressInfo progInfo, List<string> itemCodes, bool opAble)
        {
            int processedCount = 0;
            int count = itemCodes.Count;
            for (int i = 0; i < count; ++i)
            {
                string itemCode = itemCodes[i];
                string cat, sel;
                Item.ExtractCodePieces(itemCode, out cat, out sel);
                ItemDoc item;
                if (!GetItem(cat, sel, out item))
                {
                    throw new Exception("Unable to find item " + cat + " " + sel + " in ChangeOPFlag");
                }
                item.OPable = opAble;
                ++processedCount;
                if (progInfo != null)
                {
                    progInfo(processedCount);
                }
            }
            NormalizeOPFlag(progInfo, ref processedCount);
        }
        /// <summary>
        /// If the root-level normalization reports one shared OP flag, that flag is lifted onto the
        /// item tree.
        /// </summary>
        private void NormalizeOPFlag(ItemTreeDoc.FilterProgressInfo progInfo, ref int processedCount)
        {
            bool normalOPFlag;
            if (NormalizeOPFlag(this._plDoc.ItemTree.Items, progInfo, ref processedCount, out normalOPFlag))
            {
                this._plDoc.ItemTree.OPable = normalOPFlag;
            }
        }
        #endregion
	}
}
