/*
 * Declares an asynchronous query surface over a price list: every member returns a Task, so the
 * caller awaits each lookup. Items are reached by a single key, by a category and selector pair,
 * or by item ID, and related or similar items come back as a KeyList through the same key-or-pair
 * choice. Further members fetch components and supporting events by division and code, labor
 * burden and minimum groups, palette data, fees, taxes, categories and list-wide settings such as
 * the name and default unit.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Pricelist.Busi
{
	/// <summary>
	/// Interface for querying a PriceList - alias.
	/// </summary>
	public interface IPriceListBaseAsync
	{
		Task<double> GetBurdenTaxAccum();
		Task<ActivityInstance> GetActInstance(IItemDocBase item, string act);
		Task<int> GetCategoryMktDistPercent(ICategoryDoc cat);
		Task<List<string>> GetCompleteItemList();
		Task<IComponentDoc> GetComponent(string div, string code);
		Task<double> GetDefaultActivityPrice(IItemDoc item);
		Task<ItemActivityPrices> GetDefaultActPrices(IItemDoc item);
		Task<IEquipmentComponentDoc> GetEquipmentComponent(string code);
		Task<IEquipmentSupportingEventDoc> GetEquipmentSupportingEvent(string code);
		Task<ActivityList> GetFullActivityList(IItemDoc item);
		/// <summary>
		/// The single-string overload takes one combined key; the next overload takes the category
		/// and selector separately.
		/// </summary>
		Task<IItemDoc> GetItem(string key);
		Task<IItemDoc> GetItem(string cat, string sel);
		Task<IItemDoc> GetItemByItemId(string itemId);
		Task<List<string>> GetItemActivityList(List<string> itemList);
		Task<ItemActivityPrices> GetItemActivityPrices(IItemActivityDoc itemAct);
		Task<List<double>> GetItemActivityUnitPrices(List<string> itemActCodes);
		Task<List<string>> GetItemListForCategories(List<string> catList);
		Task<List<string>> GetItemListForCategory(string cat);
		Task<List<string>> GetItemListForLaborMinGroup(int lab);
		Task<double> GetLaborBurden(ILaborComponentDoc labCmp);
		/// <summary>
		/// Overload that also takes an explicit base amount, not just the labor component.
		/// </summary>
		Task<double> GetLaborBurden(ILaborComponentDoc labCmp, double baseAmt);
		Task<ILaborComponentDoc> GetLaborComponent(string code);
		Task<IPlMinimumDoc> GetLaborMinGroupByID(int id);
		Task<IPlMinimumDoc> GetLaborMinGroupByKey(string key);
		Task<ILaborSupportingEventDoc> GetLaborSupportingEvent(string code);
		Task<IMaterialComponentDoc> GetMaterialComponent(string code);
		Task<IMaterialSupportingEventDoc> GetMaterialSupportingEvent(string code);
		Task<IPaletteDoc> GetPaletteData(bool byCategory, Dictionary<int, PhaseItem> phaseHash);
		/// <summary>
		/// Overload that narrows the palette query by an ItemTypeEnum value and the tam flag.
		/// </summary>
		Task<IPaletteDoc> GetPaletteData(bool byCategory, Dictionary<int, PhaseItem> phaseHash, ItemTypeEnum itemType, bool tam);
		Task<Dictionary<string, List<string>>> GetReferenceItemsFromTopics(List<string> refinedTopics);
		Task<KeyList> GetRelatedItems(string itemCode);
		Task<KeyList> GetRelatedItems(string cat, string sel);
		Task<KeyList> GetSimilarItems(string itemCode);
		Task<KeyList> GetSimilarItems(string cat, string sel);
		Task<ISupportingEventDoc> GetSupportingEvent(string div, string code);

		Task<ICategoryDoc> GetCategory(string code);
		Task<IBurdenTaxesDoc> GetBurdenTaxes();
		Task<ICategoriesDoc> GetCategories();
		Task<IPLFeesDoc> GetPLFees();
		/// <summary>
		/// filterType can carry combined LabelFilters bits; for example, Labor | Materials gives
		/// 0x01 | 0x02 = 0x03.
		/// </summary>
		Task<List<CompItemData>> GetComponentItemData(LabelFilters filterType, bool isTAM, string filterCat);
		Task<string> GetName();
		Task<LaborEfficienciesType> GetLaborEfficienciesType();
		Task<bool> IsTaxableDefaultVersion();
		Task<bool> HasPricelist();
		Task<bool> IsNonEnglishBased();
		Task<string> GetDefaultUnit();
	}
}
