/*
 * Edits a single PlDoc price list: labor minimum groups, burden taxes, categories and their
 * distribution percents, item-tree headers, jurisdictions and sales tax item lists. Edits change
 * _plDoc directly and keep _cache in step: the burden accumulation rate is reset after each burden
 * change, and header entries are removed and re-added or re-keyed around header edits. Each rename
 * first checks its container for a clash; on a clash it throws DuplicateException carrying a free
 * alternative found by repeated SysString.IncrementCode. Removing a category or labor minimum
 * group cascades into the items that refer to it, and renaming a category or sales tax item list
 * rewrites those references.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.Monetary;
using PlDoc = Ixrerio.Data.PLDoc.PLDoc;
using Interface = Ixrerio.Interface.ITables;
using SketchInterface = Sketch.Interface;
using SalesTaxDoc = Ixrerio.Data.PLDoc.SalesTaxDoc;
using SalesTaxesDoc = Ixrerio.Data.PLDoc.SalesTaxesDoc;
using ExceptionsListDoc = Ixrerio.Data.PLDoc.ExceptionsListDoc;
using ExceptionItemsListDoc = Ixrerio.Data.PLDoc.ExceptionItemsListDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.PL {
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class PriceList : SketchInterface.IPriceList {

		#region private members

		const char ELEMENT_SEPARATOR = ',';
		const char ATTRIBUTE_SEPARATOR = '|';
		SysSortedList<PaletteItemDoc.ItemTypeEnum, PaletteDoc> _paletteDocs = null;
		Dictionary<String, SketchInterface.SKDDItems> _sketchItemsLists = null;
		Dictionary<String, SketchInterface.SKDDItems> _translatedSketchItemsLists = null;

		String _prevProfileCode = null;

		List<CategorizedPLItems> _categorizedPlItems = null;

		/// <summary>
		/// The price-list document that every operation here reads and modifies; it is assigned
		/// once and must not be null.
		/// </summary>
		[NotNull]
		readonly PlDoc _plDoc;

		/// <summary>
		/// Derived lookup state (burden accumulation rate, header and item entries) that must be
		/// updated whenever the matching parts of _plDoc change, or its answers go stale.
		/// </summary>
		readonly Cache _cache;

		CategoryList _catList = null;

		/// <summary>
		/// Step, total count and notify callback for component-modify progress; the three fields
		/// that follow hold the same for supporting-event modification.
		/// </summary>
		COMPONENT_MODIFY_STEP _curModifyCmpStep;
		int _curModifyCmpTotalCount;
		ComponentModifyProgressNotify _curModifyCmpNotify;
		SUPPORTING_EVENT_MODIFY_STEP _curModifySptStep;
		int _curModifySptTotalCount;
		SupportingEventModifyProgressNotify _curModifySptNotify;

		#endregion




		#region Laborminimum Functions

		/// <summary>
		/// Groups are tested by their string ID but removed by their key. Keys are collected first
		/// so the Minimums container is not changed while GetNext walks it. Each test scans every
		/// item, so cost grows with groups times items.
		/// </summary>
		public void RemoveUnusedLaborMinGroups() {
			PlMinimumDoc laborMinDoc;
			if (_plDoc.Minimums.GetFirst(out laborMinDoc)) {
				var keyList = new List<string>(_plDoc.Minimums.Count);
				do {
					String min = PlMinimumDoc.GetStringID(laborMinDoc.ID);
					// An item refers to a group through the string form of the group's numeric ID,
					// not through its category/selector key.
					if (IsLaborMinGroupUsed(min) == false) { //remove
						keyList.Add(laborMinDoc.GetKey());
					}
				} while (_plDoc.Minimums.GetNext(ref laborMinDoc));
				foreach (String key in keyList) {
					RemoveLaborMinGroupByKey(key);
				}
			}
		}

		/// <summary>
		/// True when at least one item's LaborMinGroup equals this string ID; the whole item list
		/// is scanned each time.
		/// </summary>
		bool IsLaborMinGroupUsed([NotNull] String key) {
			List<String> list = GetItemListForLaborMinGroup(null, key);
			return list.Count > 0;
		}
		#endregion


		#region LaborMin Functions

		/// <summary>
		/// Filters the full item code list down to the items assigned to the given group ID, in the
		/// order of GetCompleteItemList.
		/// </summary>
		[NotNull]
		public List<String> GetItemListForLaborMinGroup([CanBeNull] ItemTreeDoc.FilterProgressInfo progInfo, [NotNull] String lab) {
			List<String> full = GetCompleteItemList();
			var partial = new List<String>();
			GetItemListForLaborMinGroup(progInfo, full, partial, lab); //fills partial (an out parm)
			return partial;
		}

		/// <summary>
		/// Appends matches to partial rather than replacing its contents. Items whose code cannot
		/// be resolved by GetItem are skipped. Progress is reported only once, with the full count,
		/// after the scan.
		/// </summary>
		void GetItemListForLaborMinGroup([CanBeNull] ItemTreeDoc.FilterProgressInfo progInfo, [NotNull] List<String> full, [NotNull] List<String> partial, [NotNull] String lab) {
			int total = full.Count;
			foreach (var item in full) {
				String cat, sel;
				Item.ExtractCodePieces(item, out cat, out sel);
				ItemDoc itemDoc;
				GetItem(cat, sel, out itemDoc);
				if (itemDoc != null && itemDoc.LaborMinGroup == lab) {
					partial.Add(item);
				}
			}
			if (progInfo != null) {
				progInfo(total);
			}
		}

		public void RemoveLaborMinGroupByKey([NotNull] String key) {
			PlMinimumDoc doc;
			if (_plDoc.Minimums.Get(key, out doc)) {
				RemoveLaborMinGroup(doc);
			}
		}

		/// <summary>
		/// The ID is read before removal so that every item pointing at the removed group can then
		/// be cleared to an empty group.
		/// </summary>
		public void RemoveLaborMinGroup([NotNull] PlMinimumDoc doc) {
			String id = PlMinimumDoc.GetStringID(doc.ID);
			_plDoc.Minimums.Remove(doc);
			ReplaceLaborMinGroupInItems(id, "");
		}

		/// <summary>
		/// Only the key (category and selector) changes; items refer to the group by ID, so no item
		/// needs rewriting. On a clash the doc is left untouched and the exception suggests the
		/// first free key, incrementing within 13 characters.
		/// </summary>
		public void SetLaborMinGroupCode([NotNull] PlMinimumDoc doc, [CanBeNull] string newCat, [CanBeNull] string newSel) {
			String oldKey = doc.GetKey();
			String newKey = Item.BuildCode(newCat, newSel);
			if (oldKey == newKey) {
				return;
			}
			PlMinimumsDoc container = _plDoc.Minimums;
			PlMinimumDoc dupDoc;
			if (container.Get(newKey, out dupDoc)) {
				String altKey = newKey;
				do {
					SysString.IncrementCode(ref altKey, 13);
				} while (container.Get(altKey, out dupDoc));
				throw new DuplicateException(oldKey, newKey, altKey, DuplicateException.DuplicateType.LaborMinGroup);
			}
			doc.Category = newCat;
			doc.Selector = newSel;
		}

		[NotNull]
		public PlMinimumDoc DuplicateLaborMinimumGroup([NotNull] PlMinimumDoc labMin) {
			PlMinimumDoc dupLabMin;
			String newKey = labMin.GetKey();
			PlMinimumsDoc container = _plDoc.Minimums;
			while (container.Get(newKey, out dupLabMin)) {
				SysString.IncrementCode(ref newKey, 13);
			}

			dupLabMin = new PlMinimumDoc(labMin);
			String cat, sel;
			Item.ExtractCodePieces(newKey, out cat, out sel);
			dupLabMin.Category = cat;
			dupLabMin.Selector = sel;
			dupLabMin.ID = container.GetNextAvailableID();
			return dupLabMin;
		}

		void ReplaceLaborMinGroupInItems([NotNull] String oldId, [NotNull] String newKey) {
			List<String> full = GetCompleteItemList();
			foreach (var item in full) {
				String cat, sel;
				Item.ExtractCodePieces(item, out cat, out sel);
				ItemDoc itemDoc;
				if (GetItem(cat, sel, out itemDoc)) {
					ReplaceLaborMinGroupInItems(itemDoc, oldId, newKey);
				}
			}
		}

		/// <summary>
		/// Only an item whose group is exactly oldId is changed; it is routed through
		/// SetItemLaborMinGroup instead of being assigned directly.
		/// </summary>
		void ReplaceLaborMinGroupInItems([NotNull] ItemDoc item, [NotNull] String oldId, [NotNull] String newKey) {
			if (item.LaborMinGroup == oldId) {
				SetItemLaborMinGroup(item, newKey);
			}
		}

		#endregion

		#region LabMin Wrapper Functions

		/// <summary>
		/// Looks the group up by ID through the price-list document rather than through the
		/// Minimums key lookup used below.
		/// </summary>
		public bool GetLaborMinGroupByID([NotNull] String id, [CanBeNull] out PlMinimumDoc doc) {
			return _plDoc.Get(id, out doc);
		}

		/// <summary>
		/// The result is taken from whether doc came back non-null, not from the return value of
		/// Get.
		/// </summary>
		public bool GetLaborMinGroupByKey([NotNull] String key, [CanBeNull] out PlMinimumDoc doc) {
			_plDoc.Minimums.Get(key, out doc);
			return doc != null;
		}

		/// <summary>
		/// The next free ID is taken before Add and assigned after it; any ID already on labMin is
		/// overwritten.
		/// </summary>
		public void AddLaborMinimum([NotNull] PlMinimumDoc labMin) {
			PlMinimumsDoc container = _plDoc.Minimums;
			int nextId = container.GetNextAvailableID();
			container.Add(labMin);
			labMin.ID = nextId;
		}
		#endregion


		/// <summary>
		/// Read from the cache, which is why every burden mutator below resets that cached rate
		/// after changing a burden doc.
		/// </summary>
		public double BurdenTaxAccum {
			get {
				return _cache.BaseBurdenAccumRate;
			}
		}


		/// <summary>
		/// The rate is written raw and the cached accumulation is then reset, so BurdenTaxAccum
		/// reflects the new rate on its next read.
		/// </summary>
		public void SetBurdenRate(BurdenTaxDoc burdenTax, double rate) {
			burdenTax.SetRateRaw(rate);
			_cache.ResetBurdenAccumRate();
		}


		public void AssignBurden(BurdenTaxDoc source, BurdenTaxDoc target) {
			target.AssignRaw(source);
			_cache.ResetBurdenAccumRate();
		}

		public void AddBurden(BurdenTaxDoc burdenTaxDoc) {
			BurdenTaxesDoc container = _plDoc.BurdenTaxes;
			container.Add(burdenTaxDoc);
			_cache.ResetBurdenAccumRate();
		}

		public void RemoveBurden(BurdenTaxDoc doc) {
			BurdenTaxesDoc container = _plDoc.BurdenTaxes;
			container.Remove(doc);
			_cache.ResetBurdenAccumRate();
		}
		#region Category Functions

		/// <summary>
		/// Unused codes are gathered during the walk and removed afterwards, so the Categories
		/// container is not changed while GetNext iterates it.
		/// </summary>
		public void RemoveUnusedCategories() {
			CategoryDoc catDoc;
			if (_plDoc.Categories.GetFirst(out catDoc)) {
				var catList = new List<string>(_plDoc.Categories.Count);
				do {
					if (IsCategoryUsed(catDoc.Code) == false) { //remove
						catList.Add(catDoc.Code);
					}
				} while (_plDoc.Categories.GetNext(ref catDoc));
				foreach (String unusedCatCode in catList) {
					RemoveCategory(unusedCatCode);
				}
			}
		}

		/// <summary>
		/// A category is in use when the first item code at or after its sorted position begins
		/// with the category code. The prefix comparison uses the unpadded code, while GetCatIndex
		/// pads it for the search.
		/// </summary>
		private bool IsCategoryUsed([NotNull] String cat) {
			List<String> list = GetCompleteItemList();
			int ix = GetCatIndex(list, cat);
			int sz = list.Count;
			if (ix >= sz) {
				return false;
			} else if (System.String.Compare(list[ix], 0, cat, 0, cat.Length) == 0) {
				return true;
			}
			return false;
		}

		[NotNull]
		public List<String> GetItemListForCategories([CanBeNull] ItemTreeDoc.FilterProgressInfo progInfo, [NotNull] List<String> catList) {
			List<String> full = GetCompleteItemList();
			var partial = new List<String>();
			for (int ix = 0, sz = catList.Count; ix < sz; ix++) {
				String cat = catList[ix];
				if (cat != null) {
					GetItemListForCategory(progInfo, full, partial, cat); //fills partial (an out parm)
				}
			}
			return partial;
		}

		[NotNull]
		public List<String> GetItemListForCategory([CanBeNull] ItemTreeDoc.FilterProgressInfo progInfo, [NotNull] String cat) {
			List<String> full = GetCompleteItemList();
			var partial = new List<String>();
			GetItemListForCategory(progInfo, full, partial, cat); //fills partial (an out parm)
			return partial;
		}

		/// <summary>
		/// Relies on full being sorted, so that all items of a category form one contiguous run
		/// starting at GetCatIndex. The walk stops at the first code without the category prefix.
		/// Progress is reported as the absolute index reached, then forced to the list size.
		/// </summary>
		static void GetItemListForCategory([CanBeNull] ItemTreeDoc.FilterProgressInfo progInfo, [NotNull] List<String> full, [NotNull] List<String> partial, [NotNull] String cat) {
			int ix = GetCatIndex(full, cat);

			int sz    = full.Count;
			if (ix >= sz) { return; }

			String curItem = full[ix];
			while (curItem.Substring(0, cat.Length) == cat) {
				partial.Add(curItem);
				if (progInfo != null) {
					progInfo(ix + 1);
				}
				ix++;
				if (ix >= sz) { break; }
				curItem = full[ix];
			}

			// ensure that the bar is fully reached to enforce 100%, even in cases where we trimmed items from the end
			if (progInfo != null) {
				progInfo(sz);
			}
		}


		/// <summary>
		/// Example: in a sorted list AAA001, AB 001, AB 002, cat "AB" becomes "AB "; it is not
		/// present, so the complement of the negative BinarySearch result is insertion point 1, the
		/// start of the AB run. The list must be sorted by the same default string comparer.
		/// </summary>
		static int GetCatIndex([NotNull] List<String> full, [NotNull] String cat) {

			// pad the input string to the PriceList code standard to enforce a no-match if the cat was exclusively to check for orphans
			if (cat.Length < 3) {
				cat = cat.PadRight(3, ' ');
			}

			//C# BinarySearch returns 2's compliment of insert point if doesn't exist, so negate to correct it
			int ix = ~full.BinarySearch(cat);
			return ix;
		}


		public void RemoveCategory(string code) {
			CategoryDoc doc;
			if (_plDoc.Categories.Get(code, out doc)) {
				RemoveCategory(doc);
			}
		}


		/// <summary>
		/// The category doc is removed first, then every item whose code has that prefix, and
		/// finally the headers that carried the category are either deleted or re-pointed.
		/// </summary>
		public void RemoveCategory(CategoryDoc doc) {
			String code = doc.Code;
			_plDoc.Categories.Remove(doc);
			List<String> items = GetItemListForCategory(null, code);
			RemoveItems(items, true);
			FixHeadersAfterDeletedCat(_plDoc.ItemTree.Items, code);
		}


		/// <summary>
		/// Recurses depth-first so nested headers are fixed before their parent is judged empty. A
		/// header with the deleted category is removed if it has no children. Otherwise it takes
		/// the category of its first child item or, failing that, of its first child header.
		/// </summary>
		void FixHeadersAfterDeletedCat(ItemsDoc items, String cat) {
			HeaderDoc headerDoc;
			if (items.GetFirst(out headerDoc)) {
				while (true) {  //loop emulates do-while(headerDoc.GetNext);
					if (items.HeaderCount > 0) {
						FixHeadersAfterDeletedCat(headerDoc.Items, cat);
					}
					if (headerDoc.Category == cat) { //could be subject to replacement
						if ((headerDoc.Items.ItemCount == 0) && (headerDoc.Items.HeaderCount == 0)) { //empty, but name may be changed, so check for no cat
							// The iterator is advanced before the removal, so the walk resumes at
							// the removed header's successor instead of from a detached doc.
							HeaderDoc tempDoc = headerDoc;
							bool retVal = items.GetNext(ref headerDoc);
							RemoveItemFromItems(items, tempDoc);
							if (retVal == false) { break; }
							continue;
						} else {
							ItemDoc curChildItem;
							if (headerDoc.Items.GetFirst(out curChildItem)) { //grab the cat of the first child item
								SetHeaderCategory(headerDoc, curChildItem.Category);
							} else { //no child items, but maybe there's a child header that will eventually have a child item
								HeaderDoc childHeader;
								if (headerDoc.Items.GetFirst(out childHeader)) { //if no child items, grab the cat of the first child header
									SetHeaderCategory(headerDoc, childHeader.Category);
								}
							}
						}
					}
					if (items.GetNext(ref headerDoc) == false) { break; } //replaces a do-while(items.GetNext(headerDoc))

				}
			}
		}

		/// <summary>
		/// On a clash nothing changes, and the exception suggests a free code incremented within 3
		/// characters. After the raw rename, only items and headers that set the old code
		/// explicitly are rewritten. A null old code skips that rewrite.
		/// </summary>
		public void SetCategoryCode(CategoryDoc doc, string newCode) {
			String oldCode = doc.Code;
			if (oldCode == newCode) {
				return;
			}
			CategoriesDoc container = _plDoc.Categories;
			CategoryDoc dupDoc;
			if (container.Get(newCode, out dupDoc)) {
				String altCode = newCode;
				do {
					SysString.IncrementCode(ref altCode, 3);
				} while (container.Get(altCode, out dupDoc));
				throw new DuplicateException(oldCode, newCode, altCode, DuplicateException.DuplicateType.Category);
			}
			doc.SetCodeRaw(newCode);
			if (oldCode != null) {
				ReplaceCategoryInItems(oldCode, newCode);
			}
		}

		#endregion Category Functions

		#region Cat Dist Functions


		/// <summary>Sets the category Lab percent and applies it to Mat and Equ, keeping a 100% total</summary>
		public void SetCategoryLabDistPercent(CategoryDoc cat, int percent) {
			// The requested percent is clamped first. CatDivDistPercents then recomputes the two
			// other shares from all three current values, and only those two are written back.
			Adjust.SetCatDivDistPercentBounds(ref percent);
			cat.SetLabDistPercentRaw(percent);
			int labPercent = cat.LabDistPercent;
			int matPercent = cat.MatDistPercent;
			int equPercent = cat.EquDistPercent;
			Adjust.CatDivDistPercents(labPercent, matPercent, equPercent, ref matPercent, ref equPercent);
			cat.SetMatDistPercentRaw(matPercent);
			cat.SetEquDistPercentRaw(equPercent);
		}

		/// <summary>Sets the category Mat percent and applies it to Lab and Equ, keeping a 100% total</summary>
		public void SetCategoryMatDistPercent(CategoryDoc cat, int percent) {
			Adjust.SetCatDivDistPercentBounds(ref percent);
			cat.SetMatDistPercentRaw(percent);
			int labPercent = cat.LabDistPercent;
			int matPercent = cat.MatDistPercent;
			int equPercent = cat.EquDistPercent;
			Adjust.CatDivDistPercents(labPercent, matPercent, equPercent, ref labPercent, ref equPercent);
			cat.SetLabDistPercentRaw(labPercent);
			cat.SetEquDistPercentRaw(equPercent);
		}

		/// <summary>Sets the category Equ percent and applies it to Lab and Mat, keeping a 100% total</summary>
		public void SetCategoryEquDistPercent(CategoryDoc cat, int percent) {
			Adjust.SetCatDivDistPercentBounds(ref percent);
			cat.SetEquDistPercentRaw(percent);
			int labPercent = cat.LabDistPercent;
			int matPercent = cat.MatDistPercent;
			int equPercent = cat.EquDistPercent;
			Adjust.CatDivDistPercents(labPercent, matPercent, equPercent, ref labPercent, ref matPercent);
			cat.SetLabDistPercentRaw(labPercent);
			cat.SetMatDistPercentRaw(matPercent);
		}

		/// <summary>
		/// Derived on each call from the three stored distribution percents; nothing is cached.
		/// </summary>
		public int GetCategoryMktDistPercent(CategoryDoc cat) {
			return Calculate.CatMktDistPercent(cat.LabDistPercent, cat.MatDistPercent, cat.EquDistPercent);
		}
		#endregion

		#region Replacement functions for overriden Cats and LabMinGroups
		void ReplaceCategoryInItems(String oldCat, String newCat) {
			ReplaceCategoryInItems(_plDoc.ItemTree.Items, oldCat, newCat);
		}


		/// <summary>
		/// Handles one level. Headers are visited first, each recursing into its own children, and
		/// then the level's items. Headers are passed to ReplaceCategoryInItem as ItemDoc.
		/// </summary>
		void ReplaceCategoryInItems(ItemsDoc items, String oldCat, String newCat) {
			HeaderDoc headerDoc;
			if (items.GetFirst(out headerDoc)) {
				do {
					// The walk covers headers and, through recursion, all nested headers and items.
					ReplaceCategoryInItem(headerDoc, oldCat, newCat);
					ReplaceCategoryInItems(headerDoc.Items, oldCat, newCat);
				} while (items.GetNext(ref headerDoc));
			}

			ItemDoc itemDoc;
			if (items.GetFirst(out itemDoc)) {
				do {
					ReplaceCategoryInItem(itemDoc, oldCat, newCat);
				} while (items.GetNext(ref itemDoc));
			}
		}


		/// <summary>
		/// Items whose category is the default are left alone; only an explicitly set category
		/// equal to oldCat is replaced, through SetItemCategory.
		/// </summary>
		void ReplaceCategoryInItem(ItemDoc item, String oldCat, String newCat) {
			if (item.CategoryIsDefault == false && item.Category == oldCat) {
				SetItemCategory(item, newCat);
			}
		}


		#endregion Replacement functions for Cats and MinGroups

		#region Change Cat and LMG functions in header/item

		/// <summary>
		/// The header is taken out of the cache before Assign changes it and added back afterwards,
		/// so the cache entry matches its new contents.
		/// </summary>
		public void AssignHeader(HeaderDoc thisHeader, HeaderDoc peer) {
			_cache.RemoveHeader(thisHeader);
			thisHeader.Assign(peer);
			_cache.AddHeader(thisHeader);
		}


		/// <summary>
		/// The cache is updated after the raw change. If the cache throws, the header is put back
		/// as it was, including its default state, and the exception is rethrown, so doc and cache
		/// do not diverge.
		/// </summary>
		public void SetHeaderCategory(HeaderDoc headerDoc, String cat) {
			String oldCat = headerDoc.Category; //for cache manipulation
			bool oldIsDefault = headerDoc.CategoryIsDefault;
			headerDoc.SetRawCategory(cat);
			try {
				_cache.ChangeHeaderCategory(headerDoc, oldCat, cat);
			} catch (Exception) {
				if (oldIsDefault) {
					headerDoc.SetRawCategoryToDefault();
				} else {
					headerDoc.SetRawCategory(oldCat);
				}
				throw;
			}
		}


		/// <summary>
		/// Before touching the cache, the method rejects the change if defaulting would leave any
		/// descendant item with an empty category; in that case the old category is restored as an
		/// explicit value.
		/// </summary>
		public void SetHeaderCategoryToDefault(HeaderDoc headerDoc) {
			String oldCat = headerDoc.Category; //for cache manipulation
			headerDoc.SetRawCategoryToDefault();
			if (ChildHasOrphanedCat(headerDoc)) {
				headerDoc.SetRawCategory(oldCat); //reinstate cat and throw exception
				throw new Exception("Setting the header category to default has caused one or more child elements to have an empty category");
			}
			String newCat = headerDoc.Category;
			try {
				_cache.ChangeHeaderCategory(headerDoc, oldCat, newCat);
			} catch (Exception) {
				headerDoc.SetRawCategory(oldCat);
				throw;
			}
		}


		/// <summary>
		/// Descends only into child headers that inherit their category, since only their contents
		/// follow the rename. It returns the current codes of inheriting items whose selector
		/// already exists under newCat in the cache.
		/// </summary>
		public List<String> GetListOfItemsThatAreDuplicatedByRenamedCat(HeaderDoc headerDoc, String newCat) {
			var catList = new List<String>();
			ItemsDoc allItemDocs = headerDoc.Items;
			HeaderDoc childHeaderDoc;
			if (allItemDocs.GetFirst(out childHeaderDoc)) {
				do {
					if (childHeaderDoc.CategoryIsDefault) {
						List<String> childList = GetListOfItemsThatAreDuplicatedByRenamedCat(childHeaderDoc, newCat);
						catList.AddRange(childList);
					}
				} while (allItemDocs.GetNext(ref childHeaderDoc));
			}

			ItemDoc childItemDoc;
			if (allItemDocs.GetFirst(out childItemDoc)) {
				do {
					if (childItemDoc.CategoryIsDefault && _cache.ItemExists(newCat, childItemDoc.Selector)) {
						String key = Item.BuildCode(childItemDoc.Category, childItemDoc.Selector);
						catList.Add(key);
					}
				} while (allItemDocs.GetNext(ref childItemDoc));
			}
			return catList;
		}


		/// <summary>
		/// Depth-first over all nested headers, then this level's items; stops at the first item
		/// whose category string is empty.
		/// </summary>
		static bool ChildHasOrphanedCat(HeaderDoc headerDoc) {
			ItemsDoc allDocs = headerDoc.Items;
			HeaderDoc childHeader;
			if (allDocs.GetFirst(out childHeader)) {
				do {
					if (ChildHasOrphanedCat(childHeader)) {
						return true;
					}
				} while (allDocs.GetNext(ref childHeader));
			}
			ItemDoc childItem;
			if (allDocs.GetFirst(out childItem)) {
				do {
					if (childItem.Category.Length == 0) { //orphaned item!
						return true;
					}
				} while (allDocs.GetNext(ref childItem));
			}
			return false;
		}
		#endregion Change Cat and LMG functions in header/item

		#region Jurisdiction Functions

		/// <summary>duplicate the jurisdiction</summary>
		/// <param name="jur">Jurisdiction doc to duplicate.</param>
		/// <returns>The duplicated Jurisdiction</returns>
		public JurisdictionDoc DuplicateJurisdiction(JurisdictionDoc jur) {
			// The container supplies a free name derived from the source name, and the copy is
			// added under it before being returned.
			JurisdictionsDoc container = _plDoc.Jurisdictions;
			String dupName = container.GetNextAvailJurisdictionName(jur.Name);
			var duplicate = new JurisdictionDoc(jur);
			duplicate.SetJurisdictionNameRaw(dupName);
			container.Add(duplicate);
			return duplicate;
		}


		/// <summary>sets the name of the jurisdiction</summary>
		/// <param name="jur">Jurisdiction doc to change.</param>
		/// <param name="name">The name to assign</param>
		public void SetJurisdictionName(JurisdictionDoc jur, string name) {
			// Unchanged names return at once. On a clash, the exception suggests a free name
			// incremented within 40 characters and the jurisdiction keeps its name.
			String oldName = jur.Name;
			if (oldName == name ) {
				return;
			}
			JurisdictionsDoc container = _plDoc.Jurisdictions;
			JurisdictionDoc dup;
			if (container.Get(name, out dup)){
				String altName = name;
				do {
					SysString.IncrementCode(ref altName, 40);
				} while (container.Get(altName, out jur));
				throw new DuplicateException(oldName, name, altName, DuplicateException.DuplicateType.Jurisdiction);
			}
			jur.SetJurisdictionNameRaw(name);
		}


		/// <summary>If the group of sales tax items is in use on a sales tax line in another jurisdiction it will be removed </summary>
		/// <param name="name">The name of the SalesTaxItemListDoc to remove.</param>
		public void RemoveSalesTaxItemList(String name) {
			SalesTaxItemListsDoc container = _plDoc.Jurisdictions.SalesTaxItemLists;
			SalesTaxItemListDoc doc;
			if (container.Get(name, out doc)) {
				RemoveSalesTaxItemList(doc);
			}
		}


		/// <summary>If the group of sales tax items is in use on a sales tax line in another jurisdiction it will be removed </summary>
		/// <param name="doc">The SalesTaxItemListDoc to remove.</param>
		public void RemoveSalesTaxItemList(SalesTaxItemListDoc doc) {
			// The list is removed raw, then every sales tax line in every jurisdiction that named
			// it is reset to an empty list and to taxing all items.
			SalesTaxItemListsDoc container = _plDoc.Jurisdictions.SalesTaxItemLists;
			String name = doc.Name;
			container.RawRemove(doc);
			JurisdictionsDoc jurisdictionsDoc = _plDoc.Jurisdictions;
			JurisdictionDoc curJurisdiction;
			if (jurisdictionsDoc.GetFirst(out curJurisdiction)) {
				do
				{
					SalesTaxesDoc taxes = curJurisdiction.SalesTaxes;
					SalesTaxDoc curTax = null;
					if (taxes.GetFirst(out curTax))
					{
						do
						{
							if (curTax.ItemList == name)
							{
								curTax.ItemList = "";
								curTax.ItemsToTax = SalesTaxDoc.ItemsToTaxType.All;
							}
						}
						while (taxes.GetNext(ref curTax));
					}
				}
				while (jurisdictionsDoc.GetNext(ref curJurisdiction));
			}
		}


		/// <summary>duplicate the sales tax item list</summary>
		/// <param name="itemList">SalesTaxItemListDoc to duplicate.</param>
		/// <returns>The duplicated SalesTaxItemListDoc</returns>
		public SalesTaxItemListDoc DuplicateSalesTaxItemList(SalesTaxItemListDoc itemList) {
			SalesTaxItemListsDoc container = _plDoc.Jurisdictions.SalesTaxItemLists;
			String dupName = container.GetNextAvailSalesTaxItemListName(itemList.Name);
			var duplicate = new SalesTaxItemListDoc(itemList);
			duplicate.Name = dupName;
			container.Add(duplicate);
			return duplicate;
		}


		/// <summary>sets the name of the SalesTaxItemListDoc</summary>
		/// <param name="itemList">The SalesTaxItemListDoc to change.</param>
		/// <param name="name">The name to assign to the SalesTaxItemListDoc</param>
		public void SetSalesTaxItemListName(SalesTaxItemListDoc itemList, string name) {
			// Clashes are rejected as for jurisdictions. Every sales tax line naming the old list
			// is re-pointed before the list itself is renamed, so no line is left referring to a
			// missing name.
			String oldName = itemList.Name;
			if (name == oldName) {
				return;
			}
			SalesTaxItemListsDoc container = _plDoc.Jurisdictions.SalesTaxItemLists;
			SalesTaxItemListDoc dup;
			if (container.Get(name, out dup)) {
				String altName = name;
				do {
					SysString.IncrementCode(ref altName, 40);
				} while (container.Get(altName, out dup));
				throw new DuplicateException(oldName, name, altName, DuplicateException.DuplicateType.SalesTaxItemList);
			}
			JurisdictionsDoc juris = _cache.PLDoc.Jurisdictions; //want to rename list used in jurisdictions
			JurisdictionDoc curJurisdiction;
			if (juris.GetFirst(out curJurisdiction))
			{
				do {
					SalesTaxesDoc taxes = curJurisdiction.SalesTaxes;
					SalesTaxDoc curTax = null;
					if (taxes.GetFirst(out curTax)) {
						do {
							if (curTax.ItemList == oldName) {
								curTax.ItemList = name;
							}
						}while (taxes.GetNext(ref curTax));
					}
				}while (juris.GetNext(ref curJurisdiction));
			}
			itemList.Name = name;
		}

		/// <summary>Determines whether [is sales tax item list in use] [the specified item list].</summary>
		/// <param name="itemList">The item list.</param>
		/// <returns>
		///   <c>true</c> if [is sales tax item list in use] [the specified item list]; otherwise, <c>false</c>.
		/// </returns>
		public bool IsSalesTaxItemListInUse(SalesTaxItemListDoc itemList)
		{
			// Matches by name and returns at the first sales tax line found in any jurisdiction.
			String name = itemList.Name;
			JurisdictionsDoc jurisdictionsDoc = _plDoc.Jurisdictions;
			JurisdictionDoc curJurisdiction;
			if (jurisdictionsDoc.GetFirst(out curJurisdiction))
			{
				do
				{
					SalesTaxesDoc taxes = curJurisdiction.SalesTaxes;
					SalesTaxDoc curTax = null;
					if (taxes.GetFirst(out curTax))
					{
						do
						{
							if (curTax.ItemList == name)
							{
								return true;
							}
						}
						while (taxes.GetNext(ref curTax));
					}
				}
				while (jurisdictionsDoc.GetNext(ref curJurisdiction));
			}
			return false;
		}


		/// <summary>If the exception group is in use on a sales tax line it will be removed </summary>
		/// <param name="name">The name of the exception group to remove.</param>
		public void RemoveExceptions(String name) {
			// Looks the exception group up by name and does nothing when it is absent; otherwise
			// it hands the doc to the overload taking an ExceptionsDoc.
			ExceptionsListDoc container = _plDoc.Jurisdictions.ExceptionsList;
			ExceptionsDoc doc;
			if (container.Get(name, out doc)) {
				RemoveExceptions(doc);
			}
		}
		#endregion
	}
}
