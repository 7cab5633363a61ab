using System.Threading.Tasks;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.ResourceStrings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalterel.Core.Pricelist.Busi
{
	/// <summary>
	/// Price list base class.
	/// </summary>
	public class PriceListBase : IPriceListBaseAsync
	{

		#region Callback definitions to indicate progress

		/// <summary>
		/// Steps used when calling ComponentModifyProgressNotify.
		/// </summary>
		public enum COMPONENT_MODIFY_STEP
		{
			/// <summary>
			/// Step that first gets a list of items that use a given component.
			/// </summary>
			GETTING_ITEMS_THAT_INCLUDE_COMPONENTS,
			/// <summary>
			/// Step that gets prices in case the component is removed and the items repriced.
			/// </summary>
			GETTING_PRICES_FOR_ITEMS,
			/// <summary>
			/// Step that removes the component from items.
			/// </summary>
			REMOVING_COMPONENTS_FROM_ITEMS,
			/// <summary>
			/// Step that removes the component.
			/// </summary>
			REMOVING_COMPONENTS,
			/// <summary>
			/// Step that sets new prices to items after components are removed.
			/// </summary>
			SETTING_ITEM_PRICES
		};

		/// <summary>
		/// Callback function definition for handling progress.
		/// </summary>
		/// <param name="step">
		/// Type of step being performed.
		/// </param>
		/// <param name="processedCount">
		/// Number of items processed so far.
		/// </param>
		/// <param name="totalCount">
		/// Total number of items to process.
		/// </param>
		public delegate void ComponentModifyProgressNotify(
			COMPONENT_MODIFY_STEP step,
			int processedCount, int totalCount
		);

		/// <summary>
		/// Callback function definition for handling progress.
		/// </summary>
		/// <param name="processedCount">
		/// Number of items processed so far.
		/// </param>
		public delegate void FilterProgressInfo(int processedCount);

		/// <summary>
		/// Steps used when calling SupportingEventModifyProgressNotify.
		/// </summary>
		public enum SUPPORTING_EVENT_MODIFY_STEP
		{
			/// <summary>
			/// Step that first gets a list of items that use a given supporting event.
			/// </summary>
			GETTING_ITEMS_THAT_INCLUDE_SUPPORTING_EVENTS,
			/// <summary>
			/// Step that gets prices in case the supporting event is removed and the items repriced.
			/// </summary>
			GETTING_PRICES_FOR_ITEMS,
			/// <summary>
			/// Step that removes the supporting event from items.
			/// </summary>
			REMOVING_SUPPORTING_EVENTS_FROM_ITEMS,
			/// <summary>
			/// Step that removes the supporting event.
			/// </summary>
			REMOVING_SUPPORTING_EVENTS,
			/// <summary>
			/// Step that sets new prices to items after supporting events are removed.
			/// </summary>
			SETTING_ITEM_PRICES
		};

		/// <summary>
		/// Callback function definition for handling progress.
		/// </summary>
		/// <param name="step">
		/// Type of step being performed.
		/// </param>
		/// <param name="processedCount">
		/// Number of items processed so far.
		/// </param>
		/// <param name="totalCount">
		/// Total number of items to process.
		/// </param>
		public delegate void SupportingEventModifyProgressNotify(
			SUPPORTING_EVENT_MODIFY_STEP step,
			int processedCount, int totalCount
		);
		#endregion

		#region Private enum, structure and fields

		protected readonly IPLDoc _plDoc;
		private SysSortedList<ItemTypeEnum, IPaletteDoc> _paletteDocs;
		private CategoryList _catList;
		/// <summary>
		/// Guards only the cache's labor price dictionary.
		/// </summary>
		private object _lockLabCmpPricesForAdd = new object();

		#endregion

		public PriceListBase(IPLDoc plDoc)
		{
			_plDoc = plDoc;
			_cache = new Cache(plDoc);
		}

		/// <summary>
		/// Holds the code-to-ID maps, the burden rate and cached labor component prices for this
		/// document.
		/// </summary>
		protected readonly Cache _cache;

		#region Public members
		public IPLDoc PLDoc => _plDoc;

		/// <summary>
		/// Determines whether or not pricelist is non-English base.
		/// </summary>
		public bool NonEnglishBasedPL => _plDoc == null ? true : _plDoc.NonEnglishBased;

		/// <summary>
		/// Gets the supported categories for this pricelist.
		/// </summary>
		/// <returns>A list of CategoryInfo objects, which contain both the original and language 
		/// specific code and descriptions.</returns>
		public CategoryList GetCategoriesCache(ITranslator translator)
		{
			// Built once and reused. Later calls ignore the translator, so the first translator
			// passed fixes the display text.
			if (_catList == null)
			{
				_catList = new CategoryList();

				foreach (ICategoryDoc catDoc in _plDoc.Categories.Items)
				{
					var info = new CategoryInfo();

					string catCode = catDoc.Code;
					string catDesc = catDoc.Desc;
					bool isContents = catDoc.IsContents();

					info.Code = catCode;
					info.Desc = catDesc;
					info.DisplayCode = translator.CatCodeToDisplay(catCode, NonEnglishBasedPL);
					info.DisplayDesc = translator.CatDescToDisplay(catCode, catDesc, NonEnglishBasedPL);
					info.IsContents = isContents;
					_catList.Add(info);
				}
			}
			return _catList;
		}

		/// <summary>
		/// Gets category description from given category code.
		/// </summary>
		/// <param name="catCode"></param>
		/// <param name="translator">Translator to translate category description.</param>
		/// <returns>Category description</returns>
		public string GetCategoryDescription(string catCode, ITranslator translator = null)
		{
			//if cache is NULL
			if (_catList == null)
			{
				// Before the cache exists the raw documents are searched, and the translator is
				// applied only if one is given. Once the cache exists the cached display text is
				// returned and the translator argument is ignored.
				foreach (ICategoryDoc catDoc in _plDoc.Categories.Items)
				{
					if (catCode == catDoc.Code)
					{
						if (translator == null)
						{
							return catDoc.Desc;
						}
						else
						{
							return translator.CatDescToDisplay(catCode, catDoc.Desc, NonEnglishBasedPL);
						}
					}
				}
			}
			else
			{
				foreach (CategoryInfo cat in _catList)
				{
					if (cat.Code == catCode)
					{
						return cat.DisplayDesc;
					}
				}
			}

			// An unknown code gives an empty string, not null.
			return "";
		}

		public static CategoryInfo CreateUsrCategoryInfo(ITranslator translator, bool nonEnglishBase)
		{
			var info = new CategoryInfo();

			info.Code = translator.GetUserDefinedCategory(nonEnglishBase);
			info.Desc = MiscStrings.MILCategoryDesc;
			info.DisplayCode = translator.CatCodeToDisplay(info.Code, nonEnglishBase);
			info.DisplayDesc = translator.CatDescToDisplay(info.Code, info.Desc, nonEnglishBase);
			info.IsContents = true;

			return info;
		}

		public string[] GetSortedCatList(ITranslator translator)
		{
			string[] arr;
			// Without translation the categories keep document order; with translation they are
			// ordered by display code. Two categories with the same display code would make Add
			// fail.
			if (translator.TranslationActive)
			{
				var sortedCatList = new SysSortedList<string, string>();

				foreach (ICategoryDoc cat in _plDoc.Categories.Items)
				{
					sortedCatList.Add(translator.CatCodeToDisplay(cat.Code, NonEnglishBasedPL), cat.Code);
				}
				int i, sortedCatListCount = sortedCatList.Count;

				arr = new string[sortedCatList.Count];

				for (i = 0; i < sortedCatListCount; i++)
				{
					arr[i] = sortedCatList.Values[i];
				}
			}
			else
			{
				arr = _plDoc.Categories.Items.Select(cat => cat.Code).ToArray();
			}
			return arr;
		}

		public string[] GetSortedComponentList(ITranslator translator, string div)
		{
			var sortedCompList = new SysSortedList<string, string>();
			// Only "L", "M" and "E" are recognised; any other division returns an empty array.
			// Duplicate display codes would make Add fail.
			if (div == "L")
			{
				foreach (ILaborComponentDoc compDoc in _plDoc.Components.LaborComponents.Items)
				{
					var code = compDoc.Code;
					sortedCompList.Add(translator.CmpCodeToDisplay(div, code, NonEnglishBasedPL), code);
				}
			}
			else if (div == "M")
			{
				foreach (IMaterialComponentDoc compDoc in _plDoc.Components.MaterialComponents.Items)
				{
					var code = compDoc.Code;
					sortedCompList.Add(translator.CmpCodeToDisplay(div, code, NonEnglishBasedPL), code);
				}
			}
			else if (div == "E")
			{
				foreach (IEquipmentComponentDoc compDoc in _plDoc.Components.EquipmentComponents.Items)
				{
					var code = compDoc.Code;
					sortedCompList.Add(translator.CmpCodeToDisplay(div, code, NonEnglishBasedPL), code);
				}
			}
			int i, sortedCompListCount = sortedCompList.Count;
			var arr = new string[sortedCompListCount];

			for (i = 0; i < sortedCompListCount; i++)
			{
				arr[i] = sortedCompList.Values[i];
			}

			return arr;
		}

		#region Async Async Pass Throughs

		public bool IsNonEnglishBased()
		{
			return NonEnglishBasedPL;
		}

		public string GetDefaultUnit()
		{
			return PLDoc.Units.GetDefaultUnit();
		}

		public bool HasPricelist()
		{
			return PLDoc != null;
		}

		public ICategoriesDoc GetCategories()
		{
			return PLDoc.Categories;
		}

		public ICategoryDoc GetCategory(string code)
		{
			return PLDoc.Categories.Items.FirstOrDefault(x => x.Code == code);
		}

		public IPLFeesDoc GetPLFees()
		{
			return PLDoc.PLFees;
		}

		public IBurdenTaxesDoc GetBurdenTaxes()
		{
			return PLDoc.BurdenTaxes;
		}

		public string GetName()
		{
			return PLDoc.PLInfo.Name;
		}

		public LaborEfficienciesType GetLaborEfficienciesType()
		{
			return PLDoc.LaborEfficienciesType;
		}

		public bool IsTaxableDefaultVersion()
		{
			return PLDoc.IsTaxableDefaultVersion();
		}

		#endregion

		#endregion

		#region Build for Async Async methods on PriceListBase

		#region Private member functions
		/// <summary>
		/// Convert the result of a syncronous call into a Completed Task.
		/// </summary>
		/// <typeparam name="T">Return type of the method.</typeparam>
		/// <param name="result">The return vale from the syncronous call to make avaliable in awaitable object.</param>
		/// <returns>Task object to make awaiting the result of a non awaitable synchronous method possible.</returns>
		private Task<T> TaskDone<T>(T result)
		{
			// Each async member runs the synchronous call on the caller's thread and wraps the
			// finished result. Exceptions are thrown directly rather than stored in the task.
			var tcs = new TaskCompletionSource<T>();
			tcs.SetResult(result);
			return tcs.Task;
		}
		#endregion

		//Async methods just call their synchronous cousin.

		// IsNonEnglishBased() ASYNC Task
		Task<bool> IPriceListBaseAsync.IsNonEnglishBased()
		{
			//Requeust Synchronous Process
			return TaskDone(IsNonEnglishBased());
		}

		// GetDefaultUnit() ASYNC Task
		Task<string> IPriceListBaseAsync.GetDefaultUnit()
		{
			//Requeust Synchronous Process
			return TaskDone(GetDefaultUnit());
		}

		// GetBurdenTaxAccum() ASYNC Task
		Task<double> IPriceListBaseAsync.GetBurdenTaxAccum()
		{
			//Requeust Synchronous Process
			return TaskDone(GetBurdenTaxAccum());
		}

		// GetActInstance() ASYNC Task
		Task<ActivityInstance> IPriceListBaseAsync.GetActInstance(IItemDocBase item, string act)
		{
			//Requeust Synchronous Process
			return TaskDone(GetActInstance(item, act));
		}

		// GetCategoryMktDistPercent() ASYNC Task
		Task<int> IPriceListBaseAsync.GetCategoryMktDistPercent(ICategoryDoc cat)
		{
			//Requeust Synchronous Process
			return TaskDone(GetCategoryMktDistPercent(cat));
		}

		// GetCompleteItemList() ASYNC Task
		Task<List<string>> IPriceListBaseAsync.GetCompleteItemList()
		{
			//Requeust Synchronous Process
			return TaskDone(GetCompleteItemList());
		}

		// GetComponent() ASYNC Task
		Task<IComponentDoc> IPriceListBaseAsync.GetComponent(string div, string code)
		{
			//Requeust Synchronous Process
			return TaskDone(GetComponent(div, code));
		}

		// GetDefaultActivityPrice() ASYNC Task
		Task<double> IPriceListBaseAsync.GetDefaultActivityPrice(IItemDoc item)
		{
			//Requeust Synchronous Process
			return TaskDone(GetDefaultActivityPrice(item));
		}
		// GetDefaultActPrices() ASYNC Task
		Task<ItemActivityPrices> IPriceListBaseAsync.GetDefaultActPrices(IItemDoc item)
		{
			//Requeust Synchronous Process
			return TaskDone(GetDefaultActPrices(item));
		}

		// GetEquipmentComponent() ASYNC Task
		Task<IEquipmentComponentDoc> IPriceListBaseAsync.GetEquipmentComponent(string code)
		{
			//Requeust Synchronous Process
			return TaskDone(GetEquipmentComponent(code));
		}

		// GetEquipmentSupportingEvent() ASYNC Task
		Task<IEquipmentSupportingEventDoc> IPriceListBaseAsync.GetEquipmentSupportingEvent(string code)
		{
			//Requeust Synchronous Process
			return TaskDone(GetEquipmentSupportingEvent(code));
		}

		// GetFullActivityList() ASYNC Task
		Task<ActivityList> IPriceListBaseAsync.GetFullActivityList(IItemDoc item)
		{
			//Requeust Synchronous Process
			return TaskDone(GetFullActivityList(item));
		}

		// GetItem() ASYNC Task
		Task<IItemDoc> IPriceListBaseAsync.GetItem(string key)
		{
			//Request Synchronous Process
			return TaskDone(GetItem(key));
		}

		// GetItem() ASYNC Task
		Task<IItemDoc> IPriceListBaseAsync.GetItem(string cat, string sel)
		{
			//Request Synchronous Process
			return TaskDone(GetItem(cat, sel));
		}

		// GetItemByItemId() ASYNC Task
		Task<IItemDoc> IPriceListBaseAsync.GetItemByItemId(string itemId)
		{
			//Request Synchronous Process
			return TaskDone(GetItemByItemId(itemId));
		}

		// GetItemActivityList() ASYNC Task
		Task<List<string>> IPriceListBaseAsync.GetItemActivityList(List<string> itemList)
		{
			//Requeust Synchronous Process
			return TaskDone(GetItemActivityList(itemList));
		}

		// GetItemActivityPrices() ASYNC Task
		Task<ItemActivityPrices> IPriceListBaseAsync.GetItemActivityPrices(IItemActivityDoc itemAct)
		{
			//Requeust Synchronous Process
			return TaskDone(GetItemActivityPrices(itemAct));
		}

		// GetItemActivityUnitPrices() ASYNC Task
		Task<List<double>> IPriceListBaseAsync.GetItemActivityUnitPrices(List<string> itemActCodes)
		{
			//Requeust Synchronous Process
			return TaskDone(GetItemActivityUnitPrices(itemActCodes));
		}

		// GetItemListForCategories() ASYNC Task
		Task<List<string>> IPriceListBaseAsync.GetItemListForCategories(List<string> catList)
		{
			//Requeust Synchronous Process
			return TaskDone(GetItemListForCategories(catList));
		}

		// GetItemListForCategory() ASYNC Task
		Task<List<string>> IPriceListBaseAsync.GetItemListForCategory(string cat)
		{
			//Requeust Synchronous Process
			return TaskDone(GetItemListForCategory(cat));
		}

		// GetItemListForLaborMinGroup() ASYNC Task
		Task<List<string>> IPriceListBaseAsync.GetItemListForLaborMinGroup(int lab)
		{
			//Requeust Synchronous Process
			return TaskDone(GetItemListForLaborMinGroup(lab));
		}

		// GetLaborBurden() ASYNC Task
		Task<double> IPriceListBaseAsync.GetLaborBurden(ILaborComponentDoc labCmp)
		{
			//Requeust Synchronous Process
			return TaskDone(GetLaborBurden(labCmp));
		}

		// GetLaborBurden() ASYNC Task
		Task<double> IPriceListBaseAsync.GetLaborBurden(ILaborComponentDoc labCmp, double baseAmt)
		{
			//Requeust Synchronous Process
			return TaskDone(GetLaborBurden(labCmp, baseAmt));
		}

		// GetLaborComponent() ASYNC Task
		Task<ILaborComponentDoc> IPriceListBaseAsync.GetLaborComponent(string code)
		{
			//Requeust Synchronous Process
			return TaskDone(GetLaborComponent(code));
		}

		// GetLaborMinGroupByID() ASYNC Task
		Task<IPlMinimumDoc> IPriceListBaseAsync.GetLaborMinGroupByID(int id)
		{
			//Requeust Synchronous Process
			return TaskDone(GetLaborMinGroupByID(id));
		}

		// GetLaborMinGroupByKey() ASYNC Task
		Task<IPlMinimumDoc> IPriceListBaseAsync.GetLaborMinGroupByKey(string key)
		{
			//Requeust Synchronous Process
			return TaskDone(GetLaborMinGroupByKey(key));
		}

		// GetLaborSupportingEvent() ASYNC Task
		Task<ILaborSupportingEventDoc> IPriceListBaseAsync.GetLaborSupportingEvent(string code)
		{
			//Requeust Synchronous Process
			return TaskDone(GetLaborSupportingEvent(code));
		}

		// GetMaterialComponent() ASYNC Task
		Task<IMaterialComponentDoc> IPriceListBaseAsync.GetMaterialComponent(string code)
		{
			//Requeust Synchronous Process
			return TaskDone(GetMaterialComponent(code));
		}

		// GetMaterialSupportingEvent() ASYNC Task
		Task<IMaterialSupportingEventDoc> IPriceListBaseAsync.GetMaterialSupportingEvent(string code)
		{
			//Requeust Synchronous Process
			return TaskDone(GetMaterialSupportingEvent(code));
		}

		// GetPaletteData() ASYNC Task
		Task<IPaletteDoc> IPriceListBaseAsync.GetPaletteData(bool byCategory, Dictionary<int, PhaseItem> phaseHash)
		{
			//Requeust Synchronous Process
			return TaskDone(GetPaletteData(byCategory, phaseHash));
		}

		// GetPaletteData() ASYNC Task
		Task<IPaletteDoc> IPriceListBaseAsync.GetPaletteData(bool byCategory, Dictionary<int, PhaseItem> phaseHash, ItemTypeEnum itemType, bool tam)
		{
			//Requeust Synchronous Process
			return TaskDone(GetPaletteData(byCategory, phaseHash, itemType, tam));
		}

		// GetReferenceItemsFromTopics() ASYNC Task
		Task<Dictionary<string, List<string>>> IPriceListBaseAsync.GetReferenceItemsFromTopics(List<string> refinedTopics)
		{
			//Request Synchronous Process
			return TaskDone(GetReferenceItemsFromTopics(refinedTopics));
		}

		// GetRelatedItems() ASYNC Task
		Task<KeyList> IPriceListBaseAsync.GetRelatedItems(string itemCode)
		{
			return TaskDone(GetRelatedItems(itemCode));
		}

		// GetRelatedItems() ASYNC Task
		Task<KeyList> IPriceListBaseAsync.GetRelatedItems(string cat, string sel)
		{
			//Request Synchronous Process
			return TaskDone(GetRelatedItems(cat, sel));
		}

		// GetSimilarItems() ASYNC Task
		Task<KeyList> IPriceListBaseAsync.GetSimilarItems(string itemCode)
		{
			//Request Synchronous Process
			return TaskDone(GetSimilarItems(itemCode));
		}

		// GetSimilarItems() ASYNC Task
		Task<KeyList> IPriceListBaseAsync.GetSimilarItems(string cat, string sel)
		{
			//Request Synchronous Process
			return TaskDone(GetSimilarItems(cat, sel));
		}


		// GetSupportingEvent() ASYNC Task
		Task<ISupportingEventDoc> IPriceListBaseAsync.GetSupportingEvent(string div, string code)
		{
			//Requeust Synchronous Process
			return TaskDone(GetSupportingEvent(div, code));
		}

		// GetCategory() ASYNC Task
		Task<ICategoryDoc> IPriceListBaseAsync.GetCategory(string code)
		{
			//Requeust Synchronous Process
			return TaskDone(GetCategory(code));
		}

		// GetBurdenTaxes() ASYNC Task
		Task<IBurdenTaxesDoc> IPriceListBaseAsync.GetBurdenTaxes()
		{
			//Requeust Synchronous Process
			return TaskDone(GetBurdenTaxes());
		}

		// GetCategories() ASYNC Task
		Task<ICategoriesDoc> IPriceListBaseAsync.GetCategories()
		{
			//Requeust Synchronous Process
			return TaskDone(GetCategories());
		}

		// GetPLFees() ASYNC Task
		Task<IPLFeesDoc> IPriceListBaseAsync.GetPLFees()
		{
			//Requeust Synchronous Process
			return TaskDone(GetPLFees());
		}

		// GetComponentItemData() ASYNC Task
		Task<List<CompItemData>> IPriceListBaseAsync.GetComponentItemData(LabelFilters filterType, bool isTAM, string filterCat)
		{
			//Request Synchronous Process
			return TaskDone(GetComponentItemData(filterType, isTAM, filterCat));
		}

		// GetName() ASYNC Task
		Task<string> IPriceListBaseAsync.GetName()
		{
			//Requeust Synchronous Process
			return TaskDone(GetName());
		}

		// GetLaborEfficienciesType() ASYNC Task
		Task<LaborEfficienciesType> IPriceListBaseAsync.GetLaborEfficienciesType()
		{
			//Requeust Synchronous Process
			return TaskDone(GetLaborEfficienciesType());
		}

		// IsTaxableDefaultVersion() ASYNC Task
		Task<bool> IPriceListBaseAsync.IsTaxableDefaultVersion()
		{
			//Requeust Synchronous Process
			return TaskDone(IsTaxableDefaultVersion());
		}

		// HasPricelist() ASYNC Task
		Task<bool> IPriceListBaseAsync.HasPricelist()
		{
			//Requeust Synchronous Process
			return TaskDone(HasPricelist());
		}


		#endregion
		#region Burden

		/// <summary>
		/// Returns the total Burden tax.
		/// </summary>
		/// <returns></returns>
		public double GetBurdenTaxAccum()
		{
			return BurdenTaxAccum;
		}

		/// <summary>
		/// Gets the accumulated rate for all Burden taxes.
		/// </summary>
		public double BurdenTaxAccum
		{
			get
			{
				return _cache.BaseBurdenAccumRate;
			}
		}

		/// <summary>
		/// Sets a Burden tax rate.
		/// </summary>
		/// <param name="burdenTax">
		/// The Burden tax document being modified.
		/// </param>
		/// <param name="rate">
		/// The new rate for the tax.
		/// </param>
		public void SetBurdenRate(IBurdenTaxDoc burdenTax, double rate)
		{
			burdenTax.Rate = rate;
			// The accumulated rate is cached, so it must be reset after any rate change or burden
			// calculations keep using the old total.
			_cache.ResetBurdenAccumRate();
		}

		#endregion
		#region Item functions

		#region Item list functions
		public List<string> GetItemListForCategories(List<string> catList)
		{
			return GetItemListForCategories(null, catList);
		}

		/// <summary>
		/// Each category is looked up independently in one shared complete list. A category listed
		/// twice adds its items twice.
		/// </summary>
		public List<string> GetItemListForCategories(FilterProgressInfo progInfo, List<string> catList)
		{
			var full = GetCompleteItemList();
			var partial = new List<string>();
			var catCount = catList.Count;

			for (var i = 0; i < catCount; i++)
			{
				string cat = catList[i];
				// Null entries in the category list are skipped rather than treated as an error.
				if (cat != null)
				{
					GetItemListForCategory(progInfo, full, partial, cat);
				}
			}
			return partial;
		}

		public List<string> GetItemListForCategory(string cat)
		{
			return GetItemListForCategory(null, cat);
		}

		public List<string> GetItemListForCategory(FilterProgressInfo progInfo, string cat)
		{
			var full = GetCompleteItemList();
			var partial = new List<string>();
			GetItemListForCategory(progInfo, full, partial, cat);
			return partial;
		}

		/// <summary>
		/// Adds the codes of one category, found by binary search in the sorted complete list, and
		/// reports each index reached.
		/// </summary>
		private static void GetItemListForCategory(FilterProgressInfo progInfo, List<string> full, List<string> partial, string cat)
		{
			// first look for the first item in the category
			var n = GetCatIndex(full, cat);
			var totalCount = full.Count;
			// The category sorts after every item, so nothing matches; the final progress call is
			// skipped in this case.
			if (n >= totalCount)
			{
				return;
			}

			// from there, add item codes
			string code = full[n];
			// This walk stops at the first code whose prefix differs, so it depends on all codes
			// of one category sitting together in sorted order. Substring throws if a code is
			// shorter than the category.
			while (code.Substring(0, cat.Length) == cat)
			{
				partial.Add(code);
				if (progInfo != null)
				{
					progInfo(n + 1);
				}
				n++;

				if (n >= totalCount)
				{
					break;
				}
				code = full[n];
			}
			if (progInfo != null)
			{
				// The last report is always the full count, so a progress bar reaches its end even
				// when the category covered only part of the list.
				progInfo(totalCount);
			}
		}

		private static int GetCatIndex(List<string> full, string cat)
		{
			// Codes shorter than three characters are padded with spaces so the search key sorts
			// before every item code that begins with this category. For example, "AB" becomes "AB
			// " and lands just ahead of "AB 1...".
			if (cat.Length < 3)
			{
				cat = cat.PadRight(3, ' ');
			}
			// List<T>.BinarySearch returns the bitwise complement of the insertion point when the
			// key is absent, so ~ turns a miss into the index of the first code sorting after the
			// padded category; an item code equalling the padded category gives its own index.
			// This relies on the complete item list being sorted.
			var idx = full.BinarySearch(cat);
			return idx >= 0 ? idx : ~idx;
		}

		public int GetCategoryMktDistPercent(ICategoryDoc cat)
		{
			return Calculate.CatMktDistPercent(cat.LabDistPercent, cat.MatDistPercent, cat.EquDistPercent);
		}
		#endregion

		#region Get individual item info

		public IItemDoc GetItem(string cat, string sel)
		{
			IItemDoc item;
			GetItem(cat, sel, out item);
			return item;
		}

		public IItemDoc GetItemByItemId(string itemId)
		{
			IItemDoc item;
			_cache.GetItemByItemId(itemId, out item);
			return item;
		}

		public bool GetItem(string cat, string sel, out IItemDoc item)
		{
			if (_cache.GetItemFromKey(cat, sel, out item))
			{
				return true;
			}
			return false;
		}

		public IItemDoc GetItem(string key)
		{
			return _cache.GetItemFromKey(key);
		}

		public bool GetItemList(int sketchGroup, ref List<string> list)
		{
			return _cache.GetItemCodesFromSketchGroup(sketchGroup, ref list);
		}

		public List<string> GetCompleteItemList()
		{
			return _cache.GetCompleteItemList();
		}

		public KeyList GetSimilarItems(string itemCode)
		{
			string theCat;
			string theSel;

			itemCode.ExtractCodePieces(out theCat, out theSel);

			return GetSimilarItems(theCat, theSel);
		}

		public KeyList GetSimilarItems(string cat, string sel)
		{
			return GetSimRelItems(cat, sel, "PLSIM");
		}

		public KeyList GetRelatedItems(string itemCode)
		{
			string theCat;
			string theSel;

			itemCode.ExtractCodePieces(out theCat, out theSel);

			return GetRelatedItems(theCat, theSel);
		}

		public KeyList GetRelatedItems(string cat, string sel)
		{
			return GetSimRelItems(cat, sel, "PLREL");
		}

		/// <summary>
		/// Returns null both for a missing item and a missing tag, so callers cannot tell the two
		/// apart.
		/// </summary>
		private KeyList GetSimRelItems(string cat, string sel, string tagName)
		{
			IItemDoc item;

			if (!GetItem(cat, sel, out item))
			{
				return null;
			}
			var keyCollection = new TagCollection(item.Tags);
			Tag tag;
			if (!keyCollection.GetTagByName(tagName, out tag))
			{
				return null;
			}

			var codes = tag.GetValueString();
			var keyList = new KeyList();
			keyList.FillFromCommaDelimitedList(codes);
			return keyList;
		}

		/// <summary>
		/// Standardizes a list of Sim or Rel Items by upcasing all items, sorting them and removing duplicates.
		/// </summary>
		/// <param name="list"></param>
		/// <returns></returns>
		public static string StandardizeCodeList(string list)
		{
			if (list == null)
			{
				return null;
			}

			// Entries are trimmed and upper-cased before sorting, so " ab" and "AB" merge. An
			// empty input gives a single empty entry.
			var items = new List<string>(list.Split(','));
			for (var i = 0; i < items.Count; i++)
			{
				items[i] = items[i].Trim().ToUpper();
			}

			items.Sort();
			// Remove Dups
			for (var i = 0; i < items.Count; i++)
			{
				// After sorting, duplicates are adjacent, so removing following equals leaves one
				// of each. For example, "b,A,a" becomes "A,B".
				while (i < items.Count - 1 && items[i] == items[i + 1])
				{
					items.RemoveAt(i + 1);
				}
			}
			return string.Join(",", items.ToArray());
		}

		public Dictionary<string, List<string>> GetReferenceItemsFromTopics(List<string> refinedTopics)
		{
			var fullItemList = GetCompleteItemList();
			var refinedTopicsItemList = new Dictionary<string, List<string>>();

			foreach (var item in fullItemList)
			{
				string itemCat, itemSel;

				item.ExtractCodePieces(out itemCat, out itemSel);

				IItemDoc itemDoc;

				Tag tag;
				// Items lacking a "PLREF" tag are skipped. Only topics in refinedTopics become
				// keys, so topics with no items are absent rather than empty.
				if (!GetItem(itemCat, itemSel, out itemDoc) || !new TagCollection(itemDoc.Tags).GetTagByName("PLREF", out tag))
				{
					continue;
				}

				var refText = tag.GetValueString();

				var refItems = new KeyList();

				refItems.FillFromCommaDelimitedList(refText);

				foreach (string refItem in refItems)
				{
					if (!refinedTopics.Contains(refItem))
					{
						continue;
					}

					if (!refinedTopicsItemList.ContainsKey(refItem))
					{
						refinedTopicsItemList.Add(refItem, new List<string>());
					}

					refinedTopicsItemList[refItem].Add(Item.BuildCode(itemCat, itemSel));
				}
			}

			return refinedTopicsItemList;
		}
		#endregion

		#region Item activities

		public double GetDefaultActivityPrice(IItemDoc item)
		{
			IItemActivityDoc itemActivity;
			var act = item.DefaultActivity;

			// "&" is remove plus replace. A missing half counts as zero before the two are
			// combined.
			if (act == "&")
			{
				double remove = 0.0;
				double replace = 0.0;

				if (item.Get("-", out itemActivity))
				{
					remove = GetItemActivityPrices(itemActivity).Total;
				}

				if (item.Get("+", out itemActivity))
				{
					replace = GetItemActivityPrices(itemActivity).Total;
				}

				return Calculate.RemAndReplUnitPrice(remove, replace);
			}
			else if (item.Get(act, out itemActivity))
			{
				return GetItemActivityPrices(itemActivity).Total;
			}
			else
			{
				// For activities not stored on the item, the full list supplies calculated ones
				// such as "M" or "I". An unknown code prices at 0.
				ActivityInstance actInstance = GetFullActivityList(item).GetActivity(act);

				if (actInstance != null && actInstance.Prices != null)
					return actInstance.Prices.Total;

				return 0;
			}
		}

		public ItemActivityPrices GetDefaultActPrices(IItemDoc item)
		{
			IItemActivityDoc itemActivity;

			var act = item.DefaultActivity;
			ItemActivityPrices prices = null;

			if (act == "&")
			{
				if (item.Get("+", out itemActivity))
				{
					prices = GetItemActivityPrices(itemActivity);
				}

				if (item.Get("-", out itemActivity))
				{
					if (prices == null)
					{
						prices = GetItemActivityPrices(itemActivity);
					}
					else
					{
						// Prices are summed with the class's + operator when both halves exist;
						// with only one half present, that half alone is returned.
						prices += GetItemActivityPrices(itemActivity);
					}
				}
			}
			else if (item.Get(act, out itemActivity))
			{
				prices = GetItemActivityPrices(itemActivity);
			}
			else if (Activity.IsPartOf("+", act))
			{
				if (item.Get("+", out itemActivity))
				{
					prices = GetItemActivityPrices(itemActivity);
				}
			}
			return prices;
		}

		/// <summary>
		/// Unlike GetDefaultActPrices, "&amp;" here is a plain sum of the two totals. Calculated
		/// activities other than "&amp;" return false.
		/// </summary>
		public bool GetActPrice(IItemDoc item, string act, out double price)
		{
			price = 0.0;
			var result = false;

			IItemActivityDoc itemActivity;
			if (act == "&")
			{
				if (item.Get("+", out itemActivity))
				{
					var prices = GetItemActivityPrices(itemActivity);
					price += prices.Total;
					result = true;
				}
				if (item.Get("-", out itemActivity))
				{
					var prices = GetItemActivityPrices(itemActivity);
					price += prices.Total;
					result = true;
				}
			}
			else if (item.Get(act, out itemActivity))
			{
				var prices = GetItemActivityPrices(itemActivity);
				price = prices.Total;
				result = true;
			}
			return result;
		}

		public List<double> GetItemActivityUnitPrices(List<string> itemActCodes)
		{
			return GetItemActivityUnitPrices(null, itemActCodes);
		}

		public List<double> GetItemActivityUnitPrices(FilterProgressInfo progInfo, List<string> itemActCodes)
		{
			var itemPrices = new List<double>();
			var itemCount = itemActCodes.Count;
			for (var i = 0; i < itemCount; i++)
			{
				string theCat, theSel, theAct;
				itemActCodes[i].ExtractCodePieces(out theCat, out theSel, out theAct);

				IItemDoc itemDoc;
				if (!GetItem(theCat, theSel, out itemDoc))
				{
					// Missing items or activities throw instead of yielding a zero, so the result
					// always lines up one-to-one with the input.
					throw new Exception("Unable to find item " + theCat + " " + theSel + " in GetItemActivityUnitPrices");
				}

				IItemActivityDoc itemActivityDoc;
				if (!itemDoc.Get(theAct, out itemActivityDoc))
				{
					throw new Exception("Unable to find item activity " + theCat + " " + theSel + " " + theAct +
					                    " in GetItemActivityUnitPrices");
				}

				var itemActCost = GetItemActivityPrices(itemActivityDoc);

				itemPrices.Add(itemActCost.Total);

				if (progInfo != null)
				{
					// Progress here is the zero-based index, unlike the one-based positions used
					// by the component scans.
					progInfo(i);
				}
			}
			return itemPrices;
		}

		public List<string> GetItemActivityList(List<string> itemList)
		{
			var actList = new List<string>();
			var itemCount = itemList.Count;
			for (var i = 0; i < itemCount; i++)
			{
				string itemCat, itemSel;
				itemList[i].ExtractCodePieces(out itemCat, out itemSel);

				IItemDoc itemDoc;
				if (GetItem(itemCat, itemSel, out itemDoc))
				{
					foreach (IItemActivityDoc thisAct in itemDoc.ActivityItems)
					{
						var itemAct = thisAct.Act;

						//And we build an itemActivity key out of it.
						var actString = Item.BuildCode(itemCat, itemSel, itemAct);

						//And we store it in the item list.
						actList.Add(actString);
					}
				}
			}
			return actList;
		}

		#endregion

		#region ItemDoc based functions

		public List<string> GetItemListForLaborMinGroup(int lab)
		{
			return GetItemListForLaborMinGroup(null, lab);
		}

		public List<string> GetItemListForLaborMinGroup(FilterProgressInfo progInfo, int lab)
		{
			var full = GetCompleteItemList();
			var partial = new List<string>();
			GetItemListForLaborMinGroup(progInfo, full, partial, lab);
			return partial;
		}

		private void GetItemListForLaborMinGroup(FilterProgressInfo progInfo, List<string> full, List<string> partial,
		                                         int lab)
		{
			var totalCount = full.Count;
			foreach (var item in full)
			{
				string theCat, theSel;
				item.ExtractCodePieces(out theCat, out theSel);
				IItemDoc itemDoc;
				GetItem(theCat, theSel, out itemDoc);
				// The out value is used even on a failed lookup; null items are skipped.
				if (itemDoc == null || itemDoc.LaborMinGroup != lab)
				{
					continue;
				}
				partial.Add(item);
			}
			// Progress is only reported once, at the end.
			if (progInfo != null)
			{
				progInfo(totalCount);
			}
		}
		#endregion

		#region Labor minimum groups

		public IPlMinimumDoc GetLaborMinGroupByID(int id)
		{
			IPlMinimumDoc minDoc;
			_plDoc.Minimums.Get(id, out minDoc);
			return minDoc;
		}

		public bool GetLaborMinGroupByID(int id, out IPlMinimumDoc doc)
		{
			return _plDoc.Minimums.Get(id, out doc);
		}

		public IPlMinimumDoc GetLaborMinGroupByKey(string key)
		{
			IPlMinimumDoc minDoc;
			_plDoc.Minimums.Get(key, out minDoc);
			return minDoc;
		}

		public bool GetLaborMinGroupByKey(string key, out IPlMinimumDoc doc)
		{
			// Success is judged by the null check, not by the return value of Get.
			_plDoc.Minimums.Get(key, out doc);
			return doc != null;
		}

		#endregion
		#region Palettes
		public void SetPaletteDocsToNull()
		{
			_paletteDocs = null;
		}

		public IPaletteDoc GetPaletteData(bool byCategory, Dictionary<int, PhaseItem> phaseHash)
		{
			return GetPaletteData(byCategory, phaseHash, ItemTypeEnum.PLItem, false);
		}

		/// <summary>
		/// Caches one palette per item type. Call SetPaletteDocsToNull to force every palette to be
		/// rebuilt.
		/// </summary>
		public IPaletteDoc GetPaletteData(bool byCategory, Dictionary<int, PhaseItem> phaseHash, ItemTypeEnum itemType, bool tam)
		{
			if (_paletteDocs == null)
			{
				_paletteDocs = new SysSortedList<ItemTypeEnum, IPaletteDoc>();
			}

			// A cached palette built for the other grouping mode, category versus phase, is
			// discarded and rebuilt. A change of phaseHash or tam alone does not rebuild a cached
			// palette.
			if (_paletteDocs.ContainsKey(itemType))
			{
				if (_paletteDocs[itemType] != null)
				{
					if (byCategory != _paletteDocs[itemType].IsCategory)
					{
						_paletteDocs[itemType] = null; //clear current doc if category selection changes
					}
				}
			}

			bool gotIt = _paletteDocs.TryGetValue(itemType, out IPaletteDoc paletteDoc);

			if (!gotIt || paletteDoc == null)
			{
				paletteDoc = PLDoc.CreatePaletteDoc();
				paletteDoc.IsCategory = byCategory;

				switch (itemType)
				{
					case ItemTypeEnum.PLItem:
					// Unknown is built the same way as PLItem. Any other item type gets an empty
					// palette that is cached as such.
					case ItemTypeEnum.Unknown:
						var fullItemList = _cache.GetCompleteItemList();
						for (var i = 0; i < fullItemList.Count; ++i)
						{
							var key = fullItemList[i];
							var item = _cache.GetItemFromKey(key);
							AddItemToPaletteDoc(paletteDoc, key, item, byCategory, phaseHash);
						}

						break;
					case ItemTypeEnum.MaterialComp:
						foreach (var cmpDoc in _plDoc.Components.MaterialComponents.Items)
						{
							AddItemToPaletteDoc(paletteDoc, itemType, cmpDoc, tam);
						}

						break;
					case ItemTypeEnum.LaborComp:
						foreach (var cmpDoc in _plDoc.Components.LaborComponents.Items)
						{
							AddItemToPaletteDoc(paletteDoc, itemType, cmpDoc, tam);
						}

						break;
					case ItemTypeEnum.EquipmentComp:
						foreach (var cmpDoc in _plDoc.Components.EquipmentComponents.Items)
						{
							AddItemToPaletteDoc(paletteDoc, itemType, cmpDoc, tam);
						}

						break;
				}
			}

			_paletteDocs[itemType] = paletteDoc;

			return paletteDoc;
		}

		/// <summary>
		/// Adds one component to a component palette, filing it under its category phase and
		/// creating the phase on first use.
		/// </summary>
		private void AddItemToPaletteDoc(IPaletteDoc paletteDoc, ItemTypeEnum itemType, IComponentDoc cmpDoc, bool tam)
		{
			// Component palettes use a single ZENLELIX group with ID "ROOT", created on first use, and
			// group components under it by category.
			var zenlelixCodeDoc = paletteDoc.ZENLELIXCodes.Items.FirstOrDefault();
			if (zenlelixCodeDoc == null)
			{
				zenlelixCodeDoc = paletteDoc.ZENLELIXCodes.CreateItem();
				zenlelixCodeDoc.ID = "ROOT";
				paletteDoc.ZENLELIXCodes.Items.Add(zenlelixCodeDoc);
			}

			string defCat = DivType.GetDefCatForCmpItems(cmpDoc.Div);

			//If TAM ... we handle special cases
			//Else non-TAM - apply special cases to defCat's

			cmpDoc.Code.ExtractCodePieces(out var cat, out var sel);
			ICategoryDoc category;
			switch (itemType)
			{
				case ItemTypeEnum.LaborComp:
					// For labor and equipment the component keeps its own category only if its
					// code splits into a known category with a selector. Outside TAM it must also
					// equal the division default; otherwise it goes under the default category
					// with the whole code as selector.
					if (string.IsNullOrEmpty(sel) || !_plDoc.Categories.Get(cat, out category) || (!tam && cat != defCat))
					{
						cat = defCat;
						sel = cmpDoc.Code;
					}
					break;
				case ItemTypeEnum.EquipmentComp:
					if (string.IsNullOrEmpty(sel) || !_plDoc.Categories.Get(cat, out category) || (!tam && cat != defCat))
					{
						cat = defCat;
						sel = cmpDoc.Code;
					}
					break;
				case ItemTypeEnum.MaterialComp:
					// Materials keep any known category whether or not TAM is on; only an
					// unsplittable code or an unknown category falls back to the default.
					if (string.IsNullOrEmpty(sel) || !_plDoc.Categories.Get(cat, out category))
					{
						cat = defCat;
						sel = cmpDoc.Code;
					}
					break;
			}

			if (!zenlelixCodeDoc.Phases.Get(cat, out var phaseDoc))
			{
				var description = string.Empty;
				if (_plDoc.Categories.Get(cat, out category))
				{
					description = category.Desc;
				}

				phaseDoc = zenlelixCodeDoc.Phases.CreateItem();
				phaseDoc.ID = cat;
				phaseDoc.Desc = description;
				zenlelixCodeDoc.Phases.Items.Add(phaseDoc);
			}

			var paletteItem = phaseDoc.PaletteItems.CreateItem();
			paletteItem.ID = cmpDoc.Code;
			paletteItem.Category = cat;
			paletteItem.Selector = sel;
			// Component entries are always add activities with no remove and a fixed sketch group.
			paletteItem.Activity = "+";
			paletteItem.Desc = cmpDoc.Desc;
			paletteItem.HasRemove = false;
			paletteItem.SketchGroup = 9501;
			paletteItem.CompCode = cmpDoc.Code;
			paletteItem.ItemType = itemType;
			phaseDoc.PaletteItems.Items.Add(paletteItem);
		}

		/// <summary>
		/// Adds one price-list item to an item palette. Items with no document or no activity are
		/// skipped silently.
		/// </summary>
		private void AddItemToPaletteDoc(IPaletteDoc paletteDoc, string key, IItemDoc itemDoc, bool byCategory,
		                                 Dictionary<int, PhaseItem> phaseHash)
		{
			if (itemDoc == null)
			{
				return;
			}

			// The first activity of the item represents it on the palette.
			var paletteItemActivity = itemDoc.ActivityItems.FirstOrDefault();
			if (paletteItemActivity == null)
			{
				return;
			}

			string itemAct = paletteItemActivity.Act;

			bool itemHasRemove;
			if (itemAct == "-")
			{
				itemHasRemove = true;
			}
			else
			{
				// An item whose first activity is not a remove still counts as having a remove if
				// any "-" activity exists.
				itemHasRemove = itemDoc.Get("-", out IItemActivityDoc removeItemActivity);
				itemAct = paletteItemActivity.Act;
			}

			string paletteId;
			string itemCat, itemSel;
			IPhaseDoc phaseDoc;
			if (!byCategory)
			{
				var phaseId = paletteItemActivity.PhaseID;
				// In phase mode the palette ID is the phase ID padded to 4 characters followed by
				// the item key. For example, phase 12 and key "ABC12" give "12  ABC12".
				paletteId = phaseId.ToString();
				paletteId = paletteId.PadRight(4, ' ');
				paletteId += key;

				string zenlelixCode, phaseDesc;
				if (phaseHash == null)
				{
					// With no phase table, the category is used as the ZENLELIX code and the selector
					// as the phase description.
					key.ExtractCodePieces(out itemCat, out itemSel);
					zenlelixCode = itemCat;
					phaseDesc = itemSel;
				}
				else
				{
					// Items whose phase is not in the table are left off the palette.
					if (!phaseHash.ContainsKey(phaseId))
					{
						return;
					}
					phaseDesc = phaseHash[phaseId].Desc;
					// Phase descriptions are expected to start with a two-character ZENLELIX code, one
					// separator character, then the text. Shorter descriptions throw here.
					zenlelixCode = phaseDesc.Substring(0, 2);
					phaseDesc = phaseDesc.Substring(3);
				}

				if (!paletteDoc.ZENLELIXCodes.Get(zenlelixCode, out ICSICodeDoc zenlelixCodeDoc))
				{
					zenlelixCodeDoc = paletteDoc.ZENLELIXCodes.CreateItem();
					zenlelixCodeDoc.ID = zenlelixCode;
					paletteDoc.ZENLELIXCodes.Items.Add(zenlelixCodeDoc);
				}

				if (!zenlelixCodeDoc.Phases.Get(phaseId.ToString(), out phaseDoc))
				{
					phaseDoc = zenlelixCodeDoc.Phases.CreateItem();
					phaseDoc.ID = phaseId.ToString();
					phaseDoc.Desc = phaseDesc;
					zenlelixCodeDoc.Phases.Items.Add(phaseDoc);
				}

				if (itemHasRemove)
				{
					// The remove flag is raised on the ZENLELIX group as well as the phase, so a group
					// shows a remove if any of its items has one.
					zenlelixCodeDoc.HasRemove = true;
				}

				// In phase mode category and selector come from the item document rather than from
				// splitting the key.
				itemCat = itemDoc.Category;
				itemSel = itemDoc.Selector;
			}
			else
			{
				key.ExtractCodePieces(out itemCat, out itemSel);
				paletteId = key;

				var zenlelixCodeDoc = paletteDoc.ZENLELIXCodes.Items.FirstOrDefault();
				if (zenlelixCodeDoc == null)
				{
					zenlelixCodeDoc = paletteDoc.ZENLELIXCodes.CreateItem();
					zenlelixCodeDoc.ID = "ROOT";
					paletteDoc.ZENLELIXCodes.Items.Add(zenlelixCodeDoc);
				}

				if (!zenlelixCodeDoc.Phases.Get(itemCat, out phaseDoc))
				{
					var description = string.Empty;
					if (_plDoc.Categories.Get(itemCat, out ICategoryDoc category))
					{
						description = category.Desc;
					}

					phaseDoc = zenlelixCodeDoc.Phases.CreateItem();
					phaseDoc.ID = itemCat;
					phaseDoc.Desc = description;
					zenlelixCodeDoc.Phases.Items.Add(phaseDoc);
				}
			}

			if (itemHasRemove)
			{
				phaseDoc.HasRemove = true;
			}

			var paletteItemDoc = phaseDoc.PaletteItems.CreateItem();
			paletteItemDoc.ID = paletteId;
			paletteItemDoc.Category = itemCat;
			paletteItemDoc.Selector = itemSel;
			paletteItemDoc.ItemId = itemDoc.ItemId;
			paletteItemDoc.Activity = itemAct;
			paletteItemDoc.Desc = itemDoc.Description;
			paletteItemDoc.HasRemove = itemHasRemove;
			paletteItemDoc.SketchGroup = itemDoc.SketchGroup;
			paletteItemDoc.ItemType = ItemTypeEnum.PLItem;
			phaseDoc.PaletteItems.Items.Add(paletteItemDoc);
		}

		#endregion
		#region Lab/Mat/Eqp component functions

		private SysSortedList<LabelFilters, List<CompItemData>> _cmpItemsTAM = new SysSortedList<LabelFilters, List<CompItemData>>();

		private SysSortedList<LabelFilters, List<CompItemData>> _cmpItemsNotTAM = new SysSortedList<LabelFilters, List<CompItemData>>();
		/// <summary>
		/// Gets a list of all items and components and associated values to use in list views.
		/// </summary>
		/// <param name="filterType">
		///  Specifies what to include in list.
		/// </param>
		/// <param name="isTAM">
		/// Specifies whether this is TAM or not.
		/// </param>
		/// <param name="filterCat">
		/// Specifies a category that the list should be filtered to.
		/// If this is specified, the list returned is filtered to ensure
		/// all items have the specified category.
		/// If this is null, no category filtering is applied.
		/// </param>
		/// <returns>
		/// A list of the item and component data associated with the indicated filter type
		/// and category if it as specified.
		/// </returns>
		public List<CompItemData> GetComponentItemData(LabelFilters filterType, bool isTAM, string filterCat)
		{
			var dict = isTAM ? _cmpItemsTAM : _cmpItemsNotTAM;

			// Built lists are cached per filter and TAM flag and never refreshed here. Component
			// price changes made after the first call are not reflected.
			if (!dict.ContainsKey(filterType))
			{
				var allCompItemData = new List<CompItemData>();
				// The list is added to the cache before it is filled, so any exception part-way
				// leaves a partial list cached for this filter.
				dict.Add(filterType, allCompItemData);

				var compDocs = PLDoc.Components;
				if (filterType == LabelFilters.All || filterType == LabelFilters.Materials)
				{
					foreach (var matCompDoc in compDocs.MaterialComponents.Items)
					{
						var itemData = GetComponentItemData(matCompDoc, isTAM);
						allCompItemData.Add(itemData);
					}
				}

				if (filterType == LabelFilters.All || filterType == LabelFilters.Labor)
				{
					foreach (var labCompDoc in compDocs.LaborComponents.Items)
					{
						var itemData = GetComponentItemData(labCompDoc, isTAM);
						allCompItemData.Add(itemData);
					}
				}

				if (filterType == LabelFilters.All || filterType == LabelFilters.Equipment)
				{
					foreach (var equCompDoc in compDocs.EquipmentComponents.Items)
					{
						var itemData = GetComponentItemData(equCompDoc, isTAM);
						allCompItemData.Add(itemData);
					}
				}
			}

			if (filterCat == null)
			{
				// The unfiltered result is the cached list itself, so changes by the caller alter
				// the cache.
				return dict[filterType];
			}

			return dict[filterType].Where(i => i.Cat == filterCat).ToList();
		}

		/// <summary>
		/// Builds one list row per component, applying the same category fallback rules used for
		/// the palettes.
		/// </summary>
		private CompItemData GetComponentItemData(IComponentDoc compDoc, bool isTAM)
		{
			if (compDoc is IMaterialComponentDoc materialComponentDoc)
			{
				var defCat = DivType.GetDefCatForCmpItems("M");
				materialComponentDoc.Code.ExtractCodePieces(out string tmpCat, out string tmpSel);
				if (string.IsNullOrEmpty(tmpSel) || !_plDoc.Categories.Get(tmpCat, out _))
				{
					tmpCat = defCat;
				}

				return new CompItemData("M", materialComponentDoc.Code, materialComponentDoc.Desc, tmpCat, materialComponentDoc.Unit, materialComponentDoc.UnitPrice);
			}

			if (compDoc is ILaborComponentDoc laborComponentDoc)
			{
				var defCat = DivType.GetDefCatForCmpItems("L");
				laborComponentDoc.Code.ExtractCodePieces(out string tmpCat, out string tmpSel);
				if (string.IsNullOrEmpty(tmpSel) || !_plDoc.Categories.Get(tmpCat, out _) || (!isTAM && tmpCat != defCat))
				{
					tmpCat = defCat;
				}

				var burden = GetLaborBurden(laborComponentDoc);
				// The labor list price is base plus burden plus markup.
				return new CompItemData("L", laborComponentDoc.Code, laborComponentDoc.Desc, tmpCat, laborComponentDoc.Unit, laborComponentDoc.LabBase + burden + laborComponentDoc.LabMarkup);
			}

			if (compDoc is IEquipmentComponentDoc equipmentComponentDoc)
			{
				var defCat = DivType.GetDefCatForCmpItems("E");
				equipmentComponentDoc.Code.ExtractCodePieces(out string tmpCat, out string tmpSel);
				if (string.IsNullOrEmpty(tmpSel) || !_plDoc.Categories.Get(tmpCat, out _) || (!isTAM && tmpCat != defCat))
				{
					tmpCat = defCat;
				}

				return new CompItemData("E", equipmentComponentDoc.Code, equipmentComponentDoc.Desc, tmpCat, equipmentComponentDoc.Unit, equipmentComponentDoc.UnitPrice);
			}

			// Any other component type yields a null entry in the list.
			return null;
		}

		#region other stuff

		private enum COMPONENT_TYPE
		{
			LABOR,
			MATERIAL,
			EQUIPMENT
		};

		/// <summary>
		/// Any division other than "M", "L" or "H" is treated as equipment, including unknown
		/// values.
		/// </summary>
		private static COMPONENT_TYPE DivTypeToComponentType(string div)
		{
			if (div == "M")
			{
				return COMPONENT_TYPE.MATERIAL;
			}
			else if (div == "L" || div == "H")
			{
				return COMPONENT_TYPE.LABOR;
			}

			return COMPONENT_TYPE.EQUIPMENT;
		}

		public IComponentDoc GetComponent(string div, string code)
		{
			IComponentDoc cmpDoc;
			GetComponent(div, code, out cmpDoc);
			return cmpDoc;
		}

		/// <summary>
		/// "H" is treated as labor here. Unlike DivTypeToComponentType, an unknown division finds
		/// nothing, because the equipment branch also requires "E".
		/// </summary>
		public bool GetComponent(string div, string code, out IComponentDoc doc)
		{
			doc = null;

			//if it's a div we know how to deal with, call its "get" function
			if (div == "L" || div == "H")
			{
				ILaborComponentDoc cmpDoc;
				if (GetLaborComponent(code, out cmpDoc))
				{
					doc = cmpDoc;
				}
			}
			else if (div == "M")
			{
				IMaterialComponentDoc cmpDoc;
				if (GetMaterialComponent(code, out cmpDoc))
				{
					doc = cmpDoc;
				}
			}
			else
			{
				IEquipmentComponentDoc cmpDoc;
				// The division is checked here instead of in an else-if so that any other division
				// falls through with doc still null.
				if (div == "E" && GetEquipmentComponent(code, out cmpDoc))
				{
					doc = cmpDoc;
				}
			}
			return doc != null;
		}

		/// <summary>
		/// Scans a slice of the complete item list and returns padded item-plus-activity keys for
		/// every activity whose assemblies of the given type use any of the codes.
		/// </summary>
		private List<string> GetItemActivitiesUsingComponent(
			FilterProgressInfo progInfo, COMPONENT_TYPE type, List<string> compCodes,
			List<string> completeItemList, int startIndex, int count
		)
		{
			var retval = new List<string>();
			var numItems = completeItemList.Count;
			// A negative count means scan from startIndex to the end of the list.
			if (count < 0)
			{
				count = numItems;
			}
			// Stops at whichever comes first, count items or the end of the list, so an oversized
			// count cannot index past the list.
			for (var i = 0; i < count && (startIndex + i < numItems); i++)
			{
				if (progInfo != null)
				{
					// Progress is reported as a one-based position in the complete list, not
					// within this slice.
					progInfo(startIndex + i + 1);
				}

				// does this item/act include the component?
				var itemCode = completeItemList[startIndex + i];
				// Item codes are assumed to hold a three-character category followed by the
				// selector; a code shorter than three characters throws here.
				var itemCat = itemCode.Substring(0, 3);
				var itemSel = itemCode.Substring(3);

				IItemDoc itemDoc;
				if (GetItem(itemCat, itemSel, out itemDoc))
				{
					foreach (IItemActivityDoc itemActDoc in itemDoc.ActivityItems)
					{
						var list = new AssemblyList();
						switch (type)
						{
							case COMPONENT_TYPE.LABOR:
								GetLaborAssemblyListFromItemAct(itemActDoc, list);
								break;
							case COMPONENT_TYPE.MATERIAL:
								GetMaterialAssemblyListFromItemAct(itemActDoc, list);
								break;
							case COMPONENT_TYPE.EQUIPMENT:
								GetEquipmentAssemblyListFromItemAct(itemActDoc, list);
								break;
						}

						var compCount = compCodes.Count;
						for (var j = 0; j < compCount; j++)
						{
							var match = false;
							var compCode = compCodes[j];
							switch (type)
							{
								case COMPONENT_TYPE.LABOR:
									match = list.ContainsLaborComponent(compCode);
									break;
								case COMPONENT_TYPE.MATERIAL:
									match = list.ContainsMaterialComponent(compCode);
									break;
								case COMPONENT_TYPE.EQUIPMENT:
									match = list.ContainsEquipmentComponent(compCode);
									break;
							}
							if (match)
							{
								// The result key is the item code padded to 13 characters followed
								// by the activity. For example, "ABC12" with activity "+" gives
								// "ABC12        +".
								var itemKey = itemCode.PadRight(13);
								itemKey += itemActDoc.Act;
								retval.Add(itemKey);
								// One matching code is enough for this activity, so each item
								// activity appears at most once even when several codes match.
								break;
							}
						}
					}
				}
			}
			return retval;
		}

		private bool UsesLaborComponent(IItemActivityDoc itemAct, string compCode)
		{
			var asmList = new AssemblyList();
			GetLaborAssemblyListFromItemAct(itemAct, asmList);
			return asmList.ContainsLaborComponent(compCode);
		}

		private bool UsesMaterialComponent(IItemActivityDoc itemAct, string compCode)
		{
			var asmList = new AssemblyList();
			GetMaterialAssemblyListFromItemAct(itemAct, asmList);
			return asmList.ContainsMaterialComponent(compCode);
		}

		private bool UsesEquipmentComponent(IItemActivityDoc itemAct, string compCode)
		{
			var asmList = new AssemblyList();
			GetEquipmentAssemblyListFromItemAct(itemAct, asmList);
			return asmList.ContainsEquipmentComponent(compCode);
		}

		/// <summary>
		/// Maps each item code to the component codes its activities use in one division.
		/// </summary>
		private Dictionary<string, List<string>> GetItemsUsingComponentType(string div,
		                                                                    List<string> completeItemList,
		                                                                    bool baseServiceChargeOnly)
		{
			var type = DivTypeToComponentType(div);
			var itemsUsingComps = new Dictionary<string, List<string>>();
			var numItems = completeItemList.Count;

			for (var i = 0; i < numItems; i++)
			{
				var itemCode = completeItemList[i];
				var itemCat = itemCode.Substring(0, 3);
				var itemSel = itemCode.Substring(3);

				IItemDoc itemDoc;
				if (GetItem(itemCat, itemSel, out itemDoc))
				{
					foreach (IItemActivityDoc itemActDoc in itemDoc.ActivityItems)
					{
						var list = new AssemblyList();
						var asmList = new List<AssemblyInstance>();

						switch (type)
						{
							case COMPONENT_TYPE.LABOR:
								GetLaborAssemblyListFromItemAct(itemActDoc, list);
								asmList = list.LabAsmList;
								break;
							case COMPONENT_TYPE.MATERIAL:
								GetMaterialAssemblyListFromItemAct(itemActDoc, list);
								asmList = list.MatAsmList;
								break;
							case COMPONENT_TYPE.EQUIPMENT:
								GetEquipmentAssemblyListFromItemAct(itemActDoc, list);
								asmList = list.EquAsmList;
								break;
						}

						foreach (var asm in asmList)
						{
							if (itemsUsingComps.ContainsKey(itemCode))
							{
								// When only base service charges are wanted, labor components are
								// kept only if they have a base service charge description; other
								// divisions ignore the flag.
								if (!(baseServiceChargeOnly && type == COMPONENT_TYPE.LABOR))
								{
									itemsUsingComps[itemCode].Add(asm.contents.component);
								}
								else
								{
									// The component is expected to resolve; if the lookup fails,
									// labCmp is null and reading BSCDesc throws.
									GetLaborComponent(asm.contents.component, out ILaborComponentDoc labCmp);
									if (labCmp.BSCDesc.Length > 0)
									{
										itemsUsingComps[itemCode].Add(asm.contents.component);
									}
								}
							}
							else
							{
								if (!(baseServiceChargeOnly && type == COMPONENT_TYPE.LABOR))
								{
									// The first qualifying component creates the entry. An item
									// whose components are all filtered out never gets a key.
									// Codes are not de-duplicated, so one component used by two
									// activities appears twice.
									itemsUsingComps.Add(itemCode, new List<string> { asm.contents.component });
								}
								else
								{
									GetLaborComponent(asm.contents.component, out ILaborComponentDoc labCmp);
									if (labCmp.BSCDesc.Length > 0)
									{
										itemsUsingComps.Add(itemCode, new List<string> { asm.contents.component });
									}
								}
							}
						}
					}
				}
			}

			return itemsUsingComps;
		}

		private bool DoAnyItemsUseComponent(string div, string compCode, List<string> completeItemList)
		{
			var type = DivTypeToComponentType(div);
			var numItems = completeItemList.Count;
			for (var i = 0; i < numItems; i++)
			{
				var itemCode = completeItemList[i];
				var itemCat = itemCode.Substring(0, 3);
				var itemSel = itemCode.Substring(3);

				IItemDoc itemDoc;
				if (GetItem(itemCat, itemSel, out itemDoc))
				{
					foreach (IItemActivityDoc itemActDoc in itemDoc.ActivityItems)
					{
						var usesComp = false;
						switch (type)
						{
							case COMPONENT_TYPE.LABOR:
								usesComp = UsesLaborComponent(itemActDoc, compCode);
								break;
							case COMPONENT_TYPE.MATERIAL:
								usesComp = UsesMaterialComponent(itemActDoc, compCode);
								break;
							case COMPONENT_TYPE.EQUIPMENT:
								usesComp = UsesEquipmentComponent(itemActDoc, compCode);
								break;
						}
						if (usesComp)
						{
							// Returns on the first match, so the cost is at most one full scan of
							// the list.
							return true;
						}
					}
				}
			}
			return false;
		}

		#endregion

		#region Labor components

		public double GetLaborBurden(ILaborComponentDoc labCmp)
		{
			return GetLaborBurden(labCmp, labCmp.LabBase);
		}

		public double GetLaborBurden(ILaborComponentDoc labCmp, double baseAmt)
		{
			// retrieving this from the cache performs much faster than going through the documents
			return Calculate.CmpLabBrd(
				baseAmt,
				_cache.BaseBurdenAccumRate,
				labCmp.WorkersCompType,
				labCmp.WorkersCompAmount,
				labCmp.FringeBenefitsAmount,
				labCmp.FringeBenefitsPercent,
				labCmp.GeneralLiabilityPercent
			);
		}

		public ILaborComponentDoc GetLaborComponent(string code)
		{
			ILaborComponentDoc cmpDoc;
			GetLaborComponent(code, out cmpDoc);
			return cmpDoc;
		}

		public bool GetLaborComponent(string code, out ILaborComponentDoc doc)
		{
			doc = _cache.GetLabCmpIDFromCode(code);
			return doc != null;
		}

		public List<string> GetItemActivitiesUsingLaborComponent(FilterProgressInfo progInfo, string compCode,
		                                                         List<string> completeItemList, int startIndex,
		                                                         int count)
		{
			var codeList = new List<string>();
			codeList.Add(compCode);
			return GetItemActivitiesUsingLaborComponent(progInfo, codeList, completeItemList, startIndex, count);
		}

		public List<string> GetItemActivitiesUsingLaborComponent(FilterProgressInfo progInfo, List<string> compCodes,
		                                                         List<string> completeItemList, int startIndex, int count)
		{
			return GetItemActivitiesUsingComponent(progInfo, COMPONENT_TYPE.LABOR, compCodes, completeItemList, startIndex, count);
		}

		public bool DoAnyItemsUseLaborComponent(string compCode, List<string> completeItemList)
		{
			return DoAnyItemsUseComponent("L", compCode, completeItemList);
		}

		public Dictionary<string, List<string>> GetItemsUsingLaborComponent(List<string> completeItemList, bool baseServiceChargeOnly)
		{
			return GetItemsUsingComponentType("L", completeItemList, baseServiceChargeOnly);
		}

		#endregion
		#region Material components

		public IMaterialComponentDoc GetMaterialComponent(string code)
		{
			IMaterialComponentDoc cmpDoc;
			GetMaterialComponent(code, out cmpDoc);
			return cmpDoc;
		}

		public bool GetMaterialComponent(string code, out IMaterialComponentDoc doc)
		{
			doc = _cache.GetMatCmpIDFromCode(code);
			return doc != null;
		}

		public List<string> GetItemActivitiesUsingMaterialComponent(FilterProgressInfo progInfo, string compCode,
		                                                            List<string> completeItemList, int startIndex,
		                                                            int count)
		{
			var codeList = new List<string>();
			codeList.Add(compCode);
			return GetItemActivitiesUsingMaterialComponent(progInfo, codeList, completeItemList, startIndex, count);
		}

		public List<string> GetItemActivitiesUsingMaterialComponent(
			FilterProgressInfo progInfo, List<string> compCodes, List<string> completeItemList, int startIndex, int count
		)
		{
			return GetItemActivitiesUsingComponent(progInfo, COMPONENT_TYPE.MATERIAL, compCodes, completeItemList, startIndex,
			                                       count);
		}

		public bool DoAnyItemsUseMaterialComponent(string compCode, List<string> completeItemList)
		{
			return DoAnyItemsUseComponent("M", compCode, completeItemList);
		}

		public Dictionary<string, List<string>> GetItemsUsingMaterialComponent(List<string> completeItemList)
		{
			return GetItemsUsingComponentType("M", completeItemList, false);
		}

		#endregion
		#region Equipment components

		public IEquipmentComponentDoc GetEquipmentComponent(string code)
		{
			return _cache.GetEquCmpIDFromCode(code);
		}

		public bool GetEquipmentComponent(string code, out IEquipmentComponentDoc doc)
		{
			doc = _cache.GetEquCmpIDFromCode(code);
			return doc != null;
		}

		public List<string> GetItemActivitiesUsingEquipmentComponent(FilterProgressInfo progInfo, string compCode,
		                                                             List<string> completeItemList, int startIndex,
		                                                             int count)
		{
			var codeList = new List<string>();
			codeList.Add(compCode);
			return GetItemActivitiesUsingEquipmentComponent(progInfo, codeList, completeItemList, startIndex, count);
		}

		public List<string> GetItemActivitiesUsingEquipmentComponent(FilterProgressInfo progInfo, List<string> compCodes,
		                                                             List<string> completeItemList, int startIndex, int count)
		{
			return GetItemActivitiesUsingComponent(progInfo, COMPONENT_TYPE.EQUIPMENT, compCodes, completeItemList, startIndex,
			                                       count);
		}

		public bool DoAnyItemsUseEquipmentComponent(string compCode, List<string> completeItemList)
		{
			return DoAnyItemsUseComponent("E", compCode, completeItemList);
		}

		public Dictionary<string, List<string>> GetItemsUsingEquipmentComponent(List<string> completeItemList)
		{
			return GetItemsUsingComponentType("E", completeItemList, false);
		}

		#endregion
		#region Full activity list

		/// <summary>
		/// Builds the activity list for an item, with real activities replacing placeholders and
		/// the calculated "&amp;", "M" and "I" entries derived from "+" and "-".
		/// </summary>
		public ActivityList GetFullActivityList(IItemDoc item)
		{
			var actList = new ActivityList();

			// first, fill in empty information for all the acts
			var legalActs = ActivityInfo.LegalActivityList;
			var legActCount = legalActs.Length;
			// Placeholders for every legal non-estimate-only activity are added first, so the list
			// always shows the full set and the item's own activities replace their placeholders.
			for (var i = 0; i < legActCount; i++)
			{
				if (!legalActs[i].EstimateOnly)
				{
					var actInst = new ActivityInstance();
					actInst.Info = legalActs[i];
					actInst.Act = legalActs[i].Act;
					actInst.Empty = true;
					actList.AddActivityToEnd(actInst);
				}
			}

			// now fill in the information from the item
			foreach (IItemActivityDoc itemAct in item.ActivityItems)
			{
				var actInst = MakeActivityInst(itemAct);
				actList.AddActivity(actInst);
			}

			// if we have both an add and remove, create a "&" instance
			var replaceAct = actList.GetActivity("+");
			var removeAct = actList.GetActivity("-");
			// "&" is made only when both "+" and "-" exist and are not placeholders. replaceAct
			// and removeAct are read once, after the item's real activities have been merged in.
			if (replaceAct != null && removeAct != null && !replaceAct.Empty && !removeAct.Empty)
			{
				var actInst = MakeRemoveAndReplaceActivityInst(replaceAct, removeAct);
				actList.AddActivity(actInst);
			}

			// if we have an add, create the "M" and "I" instances
			if (replaceAct != null && !replaceAct.Empty)
			{
				var actInst = MakeMaterialActivityInst(replaceAct);
				actList.AddActivity(actInst);

				actInst = MakeInstallActivityInst(replaceAct);
				actList.AddActivity(actInst);
			}
			return actList;
		}

		public ActivityInstance GetActInstance(IItemDocBase item, string act)
		{
			// Calculated activities are never stored on the item; they are built from "+" and "-".
			// For any other calculated code, or when a stored activity is missing, null is
			// returned.
			if (!ActivityInfo.GetActivityInfo(act).IsCalculated)
			{
				IItemActivityDoc itemActivity;
				if (item.Get(act, out itemActivity))
				{
					return MakeActivityInst(itemActivity);
				}
			}
			else
			{
				switch (act)
				{
					case "&":
						return MakeRemoveAndReplaceActivityInst(item);

					case "M":
						return MakeMaterialActivityInst(item);

					case "I":
						return MakeInstallActivityInst(item);
				}
			}

			return null;
		}

		private ActivityInstance MakeActivityInst(IItemDocBase item, string act)
		{
			IItemActivityDoc itemActivity;
			if (item.Get(act, out itemActivity))
			{
				return MakeActivityInst(itemActivity);
			}
			return null;
		}

		private ActivityInstance MakeActivityInst(IItemActivityDoc itemAct)
		{
			var actInst = new ActivityInstance();
			actInst.Act = itemAct.Act;
			actInst.Empty = false;
			actInst.Info = ActivityInfo.GetActivityInfo(actInst.Act);
			actInst.ItemActivity = itemAct;
			actInst.Unused = false;

			actInst.AsmList = new AssemblyList();
			GetFullAssemblyListFromItemAct(itemAct, actInst.AsmList);

			actInst.Prices = GetItemActivityPrices(itemAct, actInst.AsmList);
			return actInst;
		}

		private ActivityInstance MakeRemoveAndReplaceActivityInst(IItemDocBase item)
		{
			var replAct = MakeActivityInst(item, "+");
			var removeAct = MakeActivityInst(item, "-");

			if (replAct != null && removeAct != null)
			{
				return MakeRemoveAndReplaceActivityInst(replAct, removeAct);
			}
			return null;
		}

		private static ActivityInstance MakeRemoveAndReplaceActivityInst(ActivityInstance replaceAct,
		                                                                 ActivityInstance removeAct)
		{
			var actInst = new ActivityInstance();
			actInst.Act = "&";
			actInst.Empty = false;
			actInst.Info = ActivityInfo.GetActivityInfo(actInst.Act);
			actInst.ItemActivity = replaceAct.ItemActivity;
			// Remove-and-replace priced as the sum of both activities. It keeps the replace
			// activity's document but no assembly list.
			actInst.Prices = replaceAct.Prices + removeAct.Prices;
			return actInst;
		}

		private ActivityInstance MakeMaterialActivityInst(IItemDocBase item)
		{
			var replAct = MakeActivityInst(item, "+");
			if (replAct != null)
			{
				return MakeMaterialActivityInst(replAct);
			}
			return null;
		}

		private static ActivityInstance MakeMaterialActivityInst(ActivityInstance replaceAct)
		{
			var actInst = new ActivityInstance();
			actInst.Act = "M";
			actInst.Empty = false;
			actInst.Info = ActivityInfo.GetActivityInfo(actInst.Act);
			actInst.ItemActivity = replaceAct.ItemActivity;
			actInst.AsmList = new AssemblyList(replaceAct.AsmList);
			// Material-only copies the replace activity. Labor, equipment and market conditions
			// are zeroed so that only material prices remain.
			actInst.AsmList.StripNonMaterials();
			actInst.Prices = new ItemActivityPrices(replaceAct.Prices);
			actInst.Prices.LaborBase = 0.0;
			actInst.Prices.LaborMarkup = 0.0;
			actInst.Prices.LaborBurden = 0.0;
			actInst.Prices.Equipment = 0.0;
			actInst.Prices.MarketConditions = 0.0;
			return actInst;
		}

		private ActivityInstance MakeInstallActivityInst(IItemDocBase item)
		{
			var replAct = MakeActivityInst(item, "+");
			if (replAct != null)
			{
				return MakeInstallActivityInst(replAct);
			}
			return null;
		}

		private static ActivityInstance MakeInstallActivityInst(ActivityInstance replaceAct)
		{
			var actInst = new ActivityInstance();
			actInst.Act = "I";
			actInst.Empty = false;
			actInst.Info = ActivityInfo.GetActivityInfo(actInst.Act);
			actInst.ItemActivity = replaceAct.ItemActivity;
			actInst.AsmList = new AssemblyList(replaceAct.AsmList);
			// Install copies the replace activity with material zeroed; labor, equipment and
			// market conditions stay.
			actInst.AsmList.StripMaterials();
			actInst.Prices = new ItemActivityPrices(replaceAct.Prices);
			actInst.Prices.MaterialCS = 0.0;
			actInst.Prices.MaterialNCS = 0.0;
			return actInst;
		}
		#endregion
		#region Item activity prices

		public ItemActivityPrices GetItemActivityPrices(IItemActivityDoc itemAct)
		{
			var asmList = new AssemblyList();
			GetFullAssemblyListFromItemAct(itemAct, asmList);
			return GetItemActivityPrices(itemAct, asmList);
		}

		/// <summary>
		/// Both overloads produce the same result. This one lets the caller reuse an assembly list
		/// it already built, such as an activity instance's list.
		/// </summary>
		internal ItemActivityPrices GetItemActivityPrices(IItemActivityDoc itemAct, AssemblyList asmList)
		{
			var prices = new ItemActivityPrices();
			GetItemActivityLaborPrices(itemAct, prices, asmList.LabAsmList);
			GetItemActivityMaterialPrices(itemAct, prices, asmList.MatAsmList);
			GetItemActivityEquipmentPrices(itemAct, prices, asmList.EquAsmList);

			// Market conditions always come from the activity as entered, never from assemblies.
			prices.MarketConditions = itemAct.MarketConditions;

			return prices;
		}

		private void GetItemActivityLaborPrices(IItemActivityDoc itemAct, ItemActivityPrices prices,
		                                        List<AssemblyInstance> labAsmList)
		{
			var labCount = labAsmList.Count;
			if (labCount == 0)
			{
				// give the info as entered, before asms were added
				prices.LaborBase = itemAct.LaborBase;
				// With no labor assemblies, the prices typed on the activity are used directly,
				// and burden is derived from the entered base at the current accumulated rate.
				prices.LaborMarkup = itemAct.LaborMarkup;
				var burden = _cache.BaseBurdenAccumRate;
				prices.LaborBurden = Calculate.ItemActLabBrd(itemAct.LaborBase, burden);
				return;
			}

			// initialize summation of price components
			var totalLabBase = 0.0;
			var totalLabMarkup = 0.0;
			var totalLabBurden = 0.0;

			// go through all the asms
			for (var i = 0; i < labCount; i++)
			{
				var asm = labAsmList[i];

				// get its prices
				double labBase, labMarkup, labBurden;
				GetAssemblyLaborPrices(asm.contents, out labBase, out labMarkup, out labBurden);

				// sum the constituent results
				totalLabBase += labBase;
				totalLabMarkup += labMarkup;
				totalLabBurden += labBurden;
			}

			// convert the component prices from assembly units to per item units
			prices.LaborBase = Calculate.ItemActConstituentFromAsmSum(totalLabBase, 2);
			prices.LaborMarkup = Calculate.ItemActConstituentFromAsmSum(totalLabMarkup, 2);
			prices.LaborBurden = Calculate.ItemActConstituentFromAsmSum(totalLabBurden, 2);
		}

		private void GetItemActivityMaterialPrices(IItemActivityDoc itemAct, ItemActivityPrices prices,
		                                           List<AssemblyInstance> matAsmList)
		{
			var matCount = matAsmList.Count;
			if (matCount == 0)
			{
				prices.MaterialCS = itemAct.MaterialCS;
				prices.MaterialNCS = itemAct.MaterialNCS;
				return;
			}

			var totalMatCS = 0.0;
			var totalMatNCS = 0.0;
			for (var a = 0; a < matCount; a++)
			{
				var asm = matAsmList[a];

				// get its prices
				double matCS, matNCS;
				GetAssemblyMaterialPrices(asm.contents, out matCS, out matNCS);

				// sum the constituent results
				totalMatCS += matCS;
				totalMatNCS += matNCS;
			}

			// convert the component prices from assembly units to per item units
			prices.MaterialCS = Calculate.ItemActConstituentFromAsmSum(totalMatCS, 2);
			prices.MaterialNCS = Calculate.ItemActConstituentFromAsmSum(totalMatNCS, 2);
		}

		private void GetItemActivityEquipmentPrices(IItemActivityDoc itemAct, ItemActivityPrices prices,
		                                            List<AssemblyInstance> equAsmList)
		{
			var equCount = equAsmList.Count;
			if (equCount == 0)
			{
				prices.Equipment = itemAct.Equipment;
				return;
			}

			var totalEqu = 0.0;
			for (var a = 0; a < equCount; a++)
			{
				var asm = equAsmList[a];

				// get its prices
				double equip;
				GetAssemblyEquipmentPrices(asm.contents, out equip);

				// sum the constituent results
				totalEqu += equip;
			}

			// convert the component prices from assembly units to per item units
			prices.Equipment = Calculate.ItemActConstituentFromAsmSum(totalEqu, 2);
		}

		/// <summary>
		/// A missing labor supporting event throws. A missing component throws inside
		/// GetLaborComponentPrices.
		/// </summary>
		private void GetAssemblyLaborPrices(AssemblyContents asm, out double baseAmt, out double markup, out double burden)
		{
			// get the component prices
			var compCode = asm.component;

			// get the supporting event rate
			var rate = 0.0;
			var sptCode = asm.supportingEvent;
			if (!string.IsNullOrEmpty(sptCode))
			{
				ILaborSupportingEventDoc sptDoc;
				if (!GetLaborSupportingEvent(sptCode, out sptDoc))
				{
					throw new Exception("Labor Supporting Event \"" + sptCode + "\" missing in GetAssemblyLaborPrices");
				}

				// use the active LE type
				rate = sptDoc.GetRate(_plDoc.LaborEfficienciesType);
			}

			double labBase, labMarkup, labBrd;
			GetLaborComponentPrices(compCode, out labBase, out labMarkup, out labBrd);

			// get the prices for the asm. since labor can have dist% or mkt% (or both?), account for them
			baseAmt = Calculate.AsmPricePerUnit(labBase, asm.directYield, rate, true, true);
			markup = Calculate.AsmPricePerUnit(labMarkup, asm.directYield, rate, true, true);
			burden = Calculate.AsmPricePerUnit(labBrd, asm.directYield, rate, true, true);
		}

		private void GetAssemblyMaterialPrices(AssemblyContents asm, out double matCS, out double matNCS)
		{
			// get the component prices
			var compCode = asm.component;
			IMaterialComponentDoc compDoc;
			if (!GetMaterialComponent(compCode, out compDoc))
			{
				throw new Exception("Material Component \"" + compCode + "\" missing in GetAssemblyMaterialPrices");
			}

			// get the supporting event rate
			var rate = 0.0;
			var sptCode = asm.supportingEvent;
			if (!string.IsNullOrEmpty(sptCode))
			{
				IMaterialSupportingEventDoc sptDoc;
				if (!GetMaterialSupportingEvent(sptCode, out sptDoc))
				{
					throw new Exception("Material Supporting Event \"" + sptCode + "\" missing in GetAssemblyMaterialPrices");
				}
				rate = sptDoc.Rate;
			}

			// get the prices for the asm. since material can have dist% or mkt% (or both?), account for them
			var amt = Calculate.AsmPricePerUnit(compDoc.UnitPrice, asm.directYield, rate, true, false);
			// The whole amount goes to exactly one bucket: contractor supplied or not. The other
			// bucket is always zero.
			if (compDoc.ContractorSupplied)
			{
				matCS = amt;
				matNCS = 0.0;
			}
			else
			{
				matNCS = amt;
				matCS = 0.0;
			}
		}

		/// <summary>
		/// Equipment has a distribution percentage but no market percentage, so the second flag is
		/// false.
		/// </summary>
		public void GetAssemblyEquipmentPrices(AssemblyContents asm, out double equip)
		{
			// get the component prices
			var compCode = asm.component;
			IEquipmentComponentDoc compDoc;
			if (!GetEquipmentComponent(compCode, out compDoc))
			{
				throw new Exception("Equipment Component \"" + compCode + "\" missing in GetAssemblyEquipmentPrices");
			}

			// get the supporting event rate
			var rate = 0.0;
			var sptCode = asm.supportingEvent;
			if (!string.IsNullOrEmpty(sptCode))
			{
				IEquipmentSupportingEventDoc sptDoc;
				if (!GetEquipmentSupportingEvent(sptCode, out sptDoc))
				{
					throw new Exception("Equipment Supporting Event \"" + sptCode + "\" missing in GetAssemblyEquipmentPrices");
				}
				rate = sptDoc.Rate;
			}

			// get the prices for the asm. equipment does have dist%, but not mkt%, therefore account for dist% only
			equip = Calculate.AsmPricePerUnit(compDoc.UnitPrice, asm.directYield, rate, true, false);
		}

		/// <summary>
		/// Returns base, markup and burden for a labor component, computing them once and then
		/// serving them from the cache's price dictionary.
		/// </summary>
		private void GetLaborComponentPrices(string code, out double baseAmt, out double markup,
			out double burden)
		{
			Cache.LabCmpPricesInstance cmpPrices;
			bool cmpPriceExists;
			lock (_lockLabCmpPricesForAdd)
			{
				// The dictionary lives on the cache so that resetting the cache also drops these
				// derived prices.
				if (_cache._labCmpPrices == null)
				{
					_cache._labCmpPrices = new Dictionary<string, Cache.LabCmpPricesInstance>();
				}

				// Reads and writes of the shared price dictionary are locked, but the lookup and
				// the later add are separate locks. Two threads may both miss and compute the same
				// code; the indexer assignment makes the second write overwrite the first rather
				// than throw.
				cmpPriceExists =
					_cache._labCmpPrices.TryGetValue(code, out cmpPrices);
			}
			if (!cmpPriceExists)
			{
				ILaborComponentDoc compDoc;
				if (!GetLaborComponent(code, out compDoc))
				{
					throw new Exception("Labor Component \"" + code + "\" missing in GetLaborComponentPrices");
				}

				baseAmt = compDoc.LabBase;
				markup = compDoc.LabMarkup;
				// Burden is computed from the component's own base amount and the current
				// accumulated burden rate. A cached entry keeps the rate that was current when it
				// was stored.
				burden = GetLaborBurden(compDoc);

				cmpPrices = new Cache.LabCmpPricesInstance(baseAmt, markup, burden);
				lock (_lockLabCmpPricesForAdd)
				{
					_cache._labCmpPrices[code] = cmpPrices;
				}
			}
			else
			{
				baseAmt = cmpPrices.LabBase;
				markup = cmpPrices.LabMarkup;
				burden = cmpPrices.LabBrd;
			}
		}

		#endregion
		#region Item activity lists

		public void GetFullAssemblyListFromItemAct(IItemActivityDoc itemAct, AssemblyList asmList)
		{
			AssemblyContents asm;
			var i = 0;
			// Labor, material and equipment are each enumerated from index 0 until the first
			// missing entry.
			while (GetNthLaborAssemblyFromItemAct(itemAct, i++, out asm))
			{
				asmList.AddLaborAssembly(asm);
			}
			i = 0;
			while (GetNthMaterialAssemblyFromItemAct(itemAct, i++, out asm))
			{
				asmList.AddMaterialAssembly(asm);
			}
			i = 0;
			while (GetNthEquipmentAssemblyFromItemAct(itemAct, i++, out asm))
			{
				asmList.AddEquipmentAssembly(asm);
			}
		}

		public void GetLaborAssemblyListFromItemAct(IItemActivityDoc itemAct, AssemblyList asmList)
		{
			AssemblyContents asm;
			var i = 0;
			while (GetNthLaborAssemblyFromItemAct(itemAct, i++, out asm))
			{
				asmList.AddLaborAssembly(asm);
			}
		}

		public bool GetLaborAssemblyFromItemAct(IItemActivityDoc itemAct, string component, out AssemblyContents asm,
		                                        out int n)
		{
			// n is left at the index of the match, or at the list count when nothing matches.
			n = 0;
			while (GetNthLaborAssemblyFromItemAct(itemAct, n, out asm))
			{
				if (asm.component == component)
				{
					return true;
				}
				n++;
			}
			return false;
		}

		public bool GetNthLaborAssemblyFromItemAct(IItemActivityDoc itemAct, int n, out AssemblyContents asm)
		{
			AssemblyReference asmRef;
			if (!GetNthLaborAssemblyReference(itemAct, n, out asmRef))
			{
				asm = new AssemblyContents();
				return false;
			}
			asm = ChangeLaborAssemblyReferenceToContents(asmRef);
			return true;
		}

		/// <summary>
		/// ElementAtOrDefault makes an index past the end return null, which ends the callers'
		/// enumeration loops.
		/// </summary>
		private static bool GetNthLaborAssemblyReference(IItemActivityDoc itemAct, int n, out AssemblyReference asm)
		{
			asm = itemAct.LaborAssemblyList.ElementAtOrDefault(n);
			return asm != null;
		}

		internal AssemblyContents ChangeLaborAssemblyReferenceToContents(AssemblyReference reference)
		{
			var asm = new AssemblyContents();
			asm.component = _cache.GetLabCmpCodeFromID(reference.Component);
			asm.directYield = reference.DirectYield;
			// Zero means no supporting event, and the string is left unset. Assembly pricing
			// treats a null or empty code as rate 0.
			if (reference.SupportingEvent != 0)
			{
				asm.supportingEvent = _cache.GetLabSptCodeFromID(reference.SupportingEvent);
			}
			return asm;
		}

		/// <summary>
		/// Gets the assembly list for material components from an item activity document.
		/// </summary>
		/// <param name="itemAct">
		/// Activity doc containing the assembly list.
		/// </param>
		/// <param name="asmList">
		///  Assembly list to get material components.
		/// </param>
		public void GetMaterialAssemblyListFromItemAct(IItemActivityDoc itemAct, AssemblyList asmList)
		{
			AssemblyContents asm;
			var i = 0;
			while (GetNthMaterialAssemblyFromItemAct(itemAct, i++, out asm))
			{
				asmList.AddMaterialAssembly(asm);
			}
		}

		public bool GetMaterialAssemblyFromItemAct(IItemActivityDoc itemAct, string component, out AssemblyContents asm,
		                                           out int n)
		{
			n = 0;
			while (GetNthMaterialAssemblyFromItemAct(itemAct, n, out asm))
			{
				if (asm.component == component)
				{
					return true;
				}
				n++;
			}
			return false;
		}

		public bool GetNthMaterialAssemblyFromItemAct(IItemActivityDoc itemAct, int n, out AssemblyContents asm)
		{
			AssemblyReference asmRef;
			if (!GetNthMaterialAssemblyReference(itemAct, n, out asmRef))
			{
				asm = new AssemblyContents();
				return false;
			}
			asm = ChangeMaterialAssemblyReferenceToContents(asmRef);
			return true;
		}

		/// <summary>
		/// Fetches the nth material assembly indicated from the a given Item Activity.
		/// </summary>
		/// <param name="itemAct">
		/// Item act to get material assembly from.
		/// </param>
		/// <param name="n">
		/// Index into the material assembly list.
		/// </param>
		/// <param name="asm">
		///  the assembly reference found at the nth position of the material list.
		/// </param>
		/// <returns>
		///  True if the object was found, false otherwise.
		/// </returns>
		public bool GetNthMaterialAssemblyReference(IItemActivityDoc itemAct, int n, out AssemblyReference asm)
		{
			asm = itemAct.MaterialAssemblyList.ElementAtOrDefault(n);
			return asm != null;
		}

		internal AssemblyContents ChangeMaterialAssemblyReferenceToContents(AssemblyReference reference)
		{
			var asm = new AssemblyContents();
			asm.component = _cache.GetMatCmpCodeFromID(reference.Component);
			asm.directYield = reference.DirectYield;
			if (reference.SupportingEvent != 0)
			{
				asm.supportingEvent = _cache.GetMatSptCodeFromID(reference.SupportingEvent);
			}
			return asm;
		}

		/// <summary>
		/// Gets the assembly list for equipment components from an item activity document.
		/// </summary>
		/// <param name="itemAct">
		/// Activity doc containing the assembly list.
		/// </param>
		/// <param name="asmList">
		///  Assembly list to get equipment components.
		/// </param>
		public void GetEquipmentAssemblyListFromItemAct(IItemActivityDoc itemAct, AssemblyList asmList)
		{
			AssemblyContents asm;
			var i = 0;
			while (GetNthEquipmentAssemblyFromItemAct(itemAct, i++, out asm))
			{
				asmList.AddEquipmentAssembly(asm);
			}
		}

		public bool GetEquipmentAssemblyFromItemAct(IItemActivityDoc itemAct, string component, out AssemblyContents asm,
		                                            out int n)
		{
			n = 0;
			while (GetNthEquipmentAssemblyFromItemAct(itemAct, n, out asm))
			{
				if (asm.component == component)
				{
					return true;
				}
				n++;
			}
			return false;
		}

		public bool GetNthEquipmentAssemblyFromItemAct(IItemActivityDoc itemAct, int n, out AssemblyContents asm)
		{
			AssemblyReference asmRef;
			if (!GetNthEquipmentAssemblyReference(itemAct, n, out asmRef))
			{
				asm = new AssemblyContents();
				return false;
			}
			asm = ChangeEquipmentAssemblyReferenceToContents(asmRef);
			return true;
		}

		private static bool GetNthEquipmentAssemblyReference(IItemActivityDoc itemAct, int n, out AssemblyReference asm)
		{
			asm = itemAct.EquipmentAssemblyList.ElementAtOrDefault(n);
			return asm != null;
		}

		internal AssemblyContents ChangeEquipmentAssemblyReferenceToContents(AssemblyReference reference)
		{
			var asm = new AssemblyContents();
			asm.component = _cache.GetEquCmpCodeFromID(reference.Component);
			asm.directYield = reference.DirectYield;
			if (reference.SupportingEvent != 0)
			{
				asm.supportingEvent = _cache.GetEquSptCodeFromID(reference.SupportingEvent);
			}
			return asm;
		}

		#endregion
		#endregion
		#endregion
		#region Supporting event functions

		#region Other

		/// <summary>
		/// Enumeration of division types supported in the supporting event functions.
		/// </summary>
		private enum SUPPORTING_EVENT_TYPE
		{
			LABOR,
			MATERIAL,
			EQUIPMENT
		};

		/// <summary>
		/// Converts a division to a supporting event type.
		/// </summary>
		private static SUPPORTING_EVENT_TYPE DivTypeToSupportingEventType(string div)
		{
			if (div == "M")
			{
				return SUPPORTING_EVENT_TYPE.MATERIAL;
			}
			else if (div == "L" || div == "H")
			{
				return SUPPORTING_EVENT_TYPE.LABOR;
			}
			// Any division other than "M", "L" or "H" maps to equipment.
			return SUPPORTING_EVENT_TYPE.EQUIPMENT;
		}
		#endregion

		/// <summary>
		/// Get the document for a supporting event.
		/// </summary>
		/// <param name="div">
		/// Division of the supporting event, indicating labor, material, or equipment.
		/// </param>
		/// <param name="code">
		/// Supporting event code whose doc is being found.
		/// </param>
		/// <returns>
		/// Supporting event doc if found, <c>null</c> otherwise.
		/// </returns>
		public ISupportingEventDoc GetSupportingEvent(string div, string code)
		{
			ISupportingEventDoc sptDoc;
			GetSupportingEvent(div, code, out sptDoc);
			return sptDoc;
		}

		/// <summary>
		/// Try to get the document for a supporting event.
		/// </summary>
		/// <param name="div">
		/// Division of the supporting event, indicating labor, material, or equipment.
		/// </param>
		/// <param name="code">
		/// Supporting event code whose doc is being found.
		/// </param>
		/// <param name="doc">
		/// <c>null</c> if the supporting event wasn't found, otherwise the supporting event document.
		/// </param>
		/// <returns>
		/// true if the object was found, false otherwise.
		/// </returns>
		public bool GetSupportingEvent(string div, string code, out ISupportingEventDoc doc)
		{
			doc = null;

			// "H" counts as labor; an unrecognised division finds nothing.
			if (div == "L" || div == "H")
			{
				ILaborSupportingEventDoc sptDoc;
				if (GetLaborSupportingEvent(code, out sptDoc))
				{
					doc = sptDoc;
				}
			}
			else if (div == "M")
			{
				IMaterialSupportingEventDoc sptDoc;
				if (GetMaterialSupportingEvent(code, out sptDoc))
				{
					doc = sptDoc;
				}
			}
			else
			{
				IEquipmentSupportingEventDoc sptDoc;
				if (div == "E" && GetEquipmentSupportingEvent(code, out sptDoc))
				{
					doc = sptDoc;
				}
			}
			return doc != null;
		}

		#region Labor supporting events

		/// <summary>
		/// Returns the labor supporting event for the given labor supporting event code
		/// </summary>
		public ILaborSupportingEventDoc GetLaborSupportingEvent(string code)
		{
			ILaborSupportingEventDoc doc;
			GetLaborSupportingEvent(code, out doc);
			return doc;
		}

		/// <summary>
		/// Returns true or false whether the a labor supporting event is found for this code.
		/// Includes the doc that is found.
		/// </summary>
		public bool GetLaborSupportingEvent(string code, out ILaborSupportingEventDoc doc)
		{
			var id = _cache.GetLabSptIDFromCode(code);
			// A negative ID from the cache means the code is unknown.
			if (id < 0)
			{
				doc = null;
				return false;
			}

			doc = _plDoc.SupportingEvents.LaborSupportingEvents.Items.FirstOrDefault(d => d.ID == id);

			return doc != null;
		}

		#endregion
		#region Material supporting events

		/// <summary>
		/// Returns the material supporting event object from the defined material 
		/// supporting events by its code
		/// </summary>
		public IMaterialSupportingEventDoc GetMaterialSupportingEvent(string code)
		{
			IMaterialSupportingEventDoc doc;
			GetMaterialSupportingEvent(code, out doc);
			return doc;
		}

		/// <summary>
		/// Gets the material supporting event object from the defined material supporting events by
		/// its code, including the document that is found
		/// </summary>
		/// <param name="code"></param>
		/// <param name="doc"></param>
		/// <returns></returns>
		public bool GetMaterialSupportingEvent(string code, out IMaterialSupportingEventDoc doc)
		{
			var id = _cache.GetMatSptIDFromCode(code);
			if (id < 0)
			{
				doc = null;
				return false;
			}

			doc = _plDoc.SupportingEvents.MaterialSupportingEvents.Items.FirstOrDefault(d => d.ID == id);

			return doc != null;
		}
		#endregion
		#region Equipment supporting events

		/// <summary>
		/// Returns the equipment supporting event object from the defined equipment 
		/// supporting events by its code
		/// </summary>
		public IEquipmentSupportingEventDoc GetEquipmentSupportingEvent(string code)
		{
			IEquipmentSupportingEventDoc doc;
			GetEquipmentSupportingEvent(code, out doc);
			return doc;
		}

		/// <summary>
		/// Gets the equipment supporting event object from the defined equipment supporting events by
		/// its code, including the document that is found
		/// </summary>
		/// <param name="code"></param>
		/// <param name="doc"></param>
		/// <returns></returns>
		public bool GetEquipmentSupportingEvent(string code, out IEquipmentSupportingEventDoc doc)
		{
			var id = _cache.GetEquSptIDFromCode(code);
			if (id < 0)
			{
				doc = null;
				return false;
			}

			doc = _plDoc.SupportingEvents.EquipmentSupportingEvents.Items.FirstOrDefault(d => d.ID == id);

			return doc != null;
		}

		#endregion

		/// <summary>
		/// Same slicing, progress and key format as the component scan, but matching supporting
		/// events instead of components.
		/// </summary>
		private List<string> GetItemActivitiesUsingSupportingEvent(
			FilterProgressInfo progInfo, SUPPORTING_EVENT_TYPE type, List<string> sptCodes,
			List<string> completeItemList, int startIndex, int count
		)
		{
			var retval = new List<string>();
			var numItems = completeItemList.Count;
			if (count < 0)
			{
				count = numItems;
			}
			// count < 0 was widened to the whole list above; the bound on the list size still
			// stops at the end.
			for (var i = 0; i < count && (startIndex + i < numItems); i++)
			{
				if (progInfo != null)
				{
					progInfo(startIndex + i + 1);
				}
				// does this item/act include the supporting event?
				var itemCode = completeItemList[startIndex + i];
				var itemCat = itemCode.Substring(0, 3);
				var itemSel = itemCode.Substring(3);

				IItemDoc itemDoc;
				if (GetItem(itemCat, itemSel, out itemDoc))
				{
					// get its list of components
					foreach (IItemActivityDoc itemActDoc in itemDoc.ActivityItems)
					{
						var list = new AssemblyList();
						switch (type)
						{
							case SUPPORTING_EVENT_TYPE.LABOR:
								GetLaborAssemblyListFromItemAct(itemActDoc, list);
								break;
							case SUPPORTING_EVENT_TYPE.MATERIAL:
								GetMaterialAssemblyListFromItemAct(itemActDoc, list);
								break;
							case SUPPORTING_EVENT_TYPE.EQUIPMENT:
								GetEquipmentAssemblyListFromItemAct(itemActDoc, list);
								break;
						}

						// check if any of the supporting event codes are in the list
						var sptCount = sptCodes.Count;
						for (var j = 0; j < sptCount; j++)
						{
							var match = false;
							var sptCode = sptCodes[j];
							switch (type)
							{
								case SUPPORTING_EVENT_TYPE.LABOR:
									match = list.ContainsLaborSupportingEvent(sptCode);
									break;
								case SUPPORTING_EVENT_TYPE.MATERIAL:
									match = list.ContainsMaterialSupportingEvent(sptCode);
									break;
								case SUPPORTING_EVENT_TYPE.EQUIPMENT:
									match = list.ContainsEquipmentSupportingEvent(sptCode);
									break;
							}
							if (match)
							{
								// create the resulting item code
								var itemKey = itemCode.PadRight(13);
								itemKey += itemActDoc.Act;

								// add it
								retval.Add(itemKey);
								break;
							}
						}
					}
				}
			}
			return retval;
		}

		private bool UsesLaborSupportingEvent(IItemActivityDoc itemAct, string sptCode)
		{
			var asmList = new AssemblyList();
			GetLaborAssemblyListFromItemAct(itemAct, asmList);
			return asmList.ContainsLaborSupportingEvent(sptCode);
		}

		private bool UsesMaterialSupportingEvent(IItemActivityDoc itemAct, string sptCode)
		{
			var asmList = new AssemblyList();
			GetMaterialAssemblyListFromItemAct(itemAct, asmList);
			return asmList.ContainsMaterialSupportingEvent(sptCode);
		}

		private bool UsesEquipmentSupportingEvent(IItemActivityDoc itemAct, string sptCode)
		{
			var asmList = new AssemblyList();
			GetEquipmentAssemblyListFromItemAct(itemAct, asmList);
			return asmList.ContainsEquipmentSupportingEvent(sptCode);
		}

		/// <summary>
		/// Gets the list of item activities in the indicated item list that have
		/// the indicated labor supporting event in their assembly lists.
		/// </summary>
		/// <param name="progInfo">
		///  Object tracking progress of the call.
		/// </param>
		/// <param name="sptCode">
		///  Supporting event code specifying the supporting event to find.
		/// </param>
		/// <param name="completeItemList">
		///  List of items to search.
		/// </param>
		/// <param name="startIndex">
		///  Index into the item list to start with.
		/// </param>
		/// <param name="count">
		///  Number of items to do.
		/// </param>
		public List<string> GetItemActivitiesUsingLaborSupportingEvent(
			FilterProgressInfo progInfo, string sptCode, List<string> completeItemList, int startIndex,
			int count
		)
		{
			var codeList = new List<string>();
			codeList.Add(sptCode);
			return GetItemActivitiesUsingLaborSupportingEvent(progInfo, codeList, completeItemList, startIndex, count);
		}

		/// <summary>
		/// Gets the list of item activities in the indicated item list that have
		/// any of the labor supporting events in the list of event codes in their assembly lists.
		/// </summary>
		/// <param name="progInfo">
		///  Object tracking progress of the call.
		/// </param>
		/// <param name="sptCodes">
		///  Supporting event code specifying the supporting events to find.
		/// </param>
		/// <param name="completeItemList">
		///  List of items to search.
		/// </param>
		/// <param name="startIndex">
		///  Index into the item list to start with.
		/// </param>
		/// <param name="count">
		///  Number of items to do.
		/// </param>
		public List<string> GetItemActivitiesUsingLaborSupportingEvent(
			FilterProgressInfo progInfo, List<string> sptCodes, List<string> completeItemList, int startIndex, int count
		)
		{
			return GetItemActivitiesUsingSupportingEvent(progInfo, SUPPORTING_EVENT_TYPE.LABOR, sptCodes, completeItemList,
			                                             startIndex, count);
		}

		public bool DoAnyItemsUseLaborSupportingEvent(string sptCode, List<string> completeItemList)
		{
			return DoAnyItemsUseSupportingEvent("L", sptCode, completeItemList);
		}

		public List<string> GetItemActivitiesUsingMaterialSupportingEvent(FilterProgressInfo progInfo, string sptCode,
		                                                                  List<string> completeItemList, int startIndex,
		                                                                  int count)
		{
			var codeList = new List<string>();
			codeList.Add(sptCode);
			return GetItemActivitiesUsingMaterialSupportingEvent(progInfo, codeList, completeItemList, startIndex, count);
		}

		public List<string> GetItemActivitiesUsingMaterialSupportingEvent(FilterProgressInfo progInfo,
		                                                                  List<string> sptCodes,
		                                                                  List<string> completeItemList, int startIndex,
		                                                                  int count)
		{
			return GetItemActivitiesUsingSupportingEvent(progInfo, SUPPORTING_EVENT_TYPE.MATERIAL, sptCodes, completeItemList,
			                                             startIndex, count);
		}

		public bool DoAnyItemsUseMaterialSupportingEvent(string sptCode, List<string> completeItemList)
		{
			return DoAnyItemsUseSupportingEvent("M", sptCode, completeItemList);
		}

		public List<string> GetItemActivitiesUsingEquipmentSupportingEvent(FilterProgressInfo progInfo, string sptCode,
		                                                                   List<string> completeItemList, int startIndex,
		                                                                   int count)
		{
			var codeList = new List<string>();
			codeList.Add(sptCode);
			// This overload calls the shared scan directly rather than through the list overload;
			// the result is the same.
			return GetItemActivitiesUsingSupportingEvent(progInfo, SUPPORTING_EVENT_TYPE.EQUIPMENT, codeList,
			                                             completeItemList, startIndex, count);
		}

		public List<string> GetItemActivitiesUsingEquipmentSupportingEvent(FilterProgressInfo progInfo,
		                                                                   List<string> sptCodes,
		                                                                   List<string> completeItemList, int startIndex,
		                                                                   int count)
		{
			return GetItemActivitiesUsingSupportingEvent(progInfo, SUPPORTING_EVENT_TYPE.EQUIPMENT, sptCodes,
			                                             completeItemList, startIndex, count);
		}

		public bool DoAnyItemsUseEquipmentSupportingEvent(string sptCode, List<string> completeItemList)
		{
			return DoAnyItemsUseSupportingEvent("E", sptCode, completeItemList);
		}

		private bool DoAnyItemsUseSupportingEvent(string div, string sptCode, List<string> completeItemList)
		{
			var type = DivTypeToSupportingEventType(div);
			var numItems = completeItemList.Count;
			for (var i = 0; i < numItems; i++)
			{
				var itemCode = completeItemList[i];
				var itemCat = itemCode.Substring(0, 3);
				var itemSel = itemCode.Substring(3);

				IItemDoc itemDoc;
				if (GetItem(itemCat, itemSel, out itemDoc))
				{
					foreach (IItemActivityDoc itemActDoc in itemDoc.ActivityItems)
					{
						var usesSpt = false;
						switch (type)
						{
							case SUPPORTING_EVENT_TYPE.LABOR:
								usesSpt = UsesLaborSupportingEvent(itemActDoc, sptCode);
								break;
							case SUPPORTING_EVENT_TYPE.MATERIAL:
								usesSpt = UsesMaterialSupportingEvent(itemActDoc, sptCode);
								break;
							case SUPPORTING_EVENT_TYPE.EQUIPMENT:
								usesSpt = UsesEquipmentSupportingEvent(itemActDoc, sptCode);
								break;
						}
						if (usesSpt)
						{
							// Stops at the first activity that uses the event.
							return true;
						}
					}
				}
			}
			return false;
		}

		#endregion
	}
}
