using Jalterel.Core.Pricelist.Db;

using System.Threading.Tasks;

namespace Jalterel.Core.Pricelist.Busi
{
	/// <summary>
	/// Culture pair exposed to price list code; the setters let callers switch culture.
	/// </summary>
	public interface ICurrentCultureInfo
	{
		System.Globalization.CultureInfo CurrentCulture { get; set; }
		System.Globalization.CultureInfo CurrentUICulture { get; set; }
	}

	/// <summary>
	/// Asynchronous lookups into one loaded price list. Code arguments are the stored codes, not
	/// the display codes.
	/// </summary>
	public interface IPriceListBaseAsync
	{
		/// <summary>
		/// Sum of the burden tax rates in this price list.
		/// </summary>
		Task<double> GetBurdenTaxAccum();

		/// <summary>
		/// Gets an activity instance based on the passed item + act.
		/// </summary>
		/// <param name="item">An item (to get the activity from)</param>
		/// <param name="act">An act from the passed item</param>
		/// <returns>Returns an activity instance that represents the passed item + act inside of a specific pricelist</returns>
		Task<ActivityInstance> GetActInstance(IItemDocBase item, string act);

		/// <summary>
		/// Component and event lookups take the code within its division.
		/// </summary>
		Task<IEquipmentComponentDoc> GetEquipmentComponent( string code);

		Task<IEquipmentSupportingEventDoc> GetEquipmentSupportingEvent( string code);

		/// <summary>
		/// Lookup by category and selector pair, as in "ELE ANT".
		/// </summary>
		Task<IItemDoc> GetItem(string cat, string sel);

		/// <summary>
		/// Lookup by the persisted composite item id.
		/// </summary>
		Task<IItemDoc> GetItemByItemId(string itemId);

		Task<ILaborComponentDoc> GetLaborComponent( string code);

		/// <summary>
		/// Looks up by the id held in IItemDocBase.LaborMinGroup.
		/// </summary>
		Task<IPlMinimumDoc> GetLaborMinGroupByID( int id);

		Task<ILaborSupportingEventDoc> GetLaborSupportingEvent( string code);

		Task<IMaterialComponentDoc> GetMaterialComponent( string code);

		Task<IMaterialSupportingEventDoc> GetMaterialSupportingEvent( string code);

		Task<ICategoryDoc> GetCategory(string code);

		Task<IBurdenTaxesDoc> GetBurdenTaxes();

		Task<string> GetName();

		/// <summary>
		/// Same flag as IPLDoc.NonEnglishBased, to pass to ITranslator calls.
		/// </summary>
		Task<bool> IsNonEnglishBased();

        Task<string> GetDefaultUnit();  
	}
}
