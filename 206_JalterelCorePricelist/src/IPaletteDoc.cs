namespace Jalterel.Core.Pricelist
{
	// Another version of ItemTypeEnum (the palette item classes) stays out; ItemTypeEnum.cs is the
	// copy built, the one whose members the callers use.
#if false
	/// <summary>
	/// Type of a palette entry. Members are referred to by name and position, so append new members
	/// at the end.
	/// </summary>
	public enum ItemTypeEnum
	{
		/// <summary>
		/// NONE, GROUP and ITEM are structural types; the CLASS_ members are item classes.
		/// </summary>
		NONE,
		GROUP,
		ITEM,
		CLASS_ACCESS,
		CLASS_ADD,
		CLASS_ADD_INTERIOR,
		CLASS_ADD_EXTERIOR,
		CLASS_ADD_SITE,
		CLASS_ADD_SKYLITE,
		CLASS_ADD_FIXTURE,
		CLASS_ADD_LIGHTING,
		CLASS_ADD_MISC,
		CLASS_CABINET,
		CLASS_COOL,
		CLASS_CEILING,
		CLASS_DAMAGE,
		CLASS_DISCONNECT,
		CLASS_DOOR,
		CLASS_ELECTRIC,
		CLASS_EXTERIOR,
		CLASS_FIXTURE,
		CLASS_FIXTURE_INTERIOR,
		CLASS_FIXTURE_EXTERIOR,
		CLASS_FIXTURE_SITE,
		CLASS_FIXTURE_SKYLIGHT,
		CLASS_FIXTURE_LIGHTING,
		CLASS_FIXTURE_MISC,
		CLASS_FIXTURE_CABINET,
		CLASS_FLOORING,
		CLASS_GARBAGE,
		CLASS_GROUP,
		CLASS_HEAT,
		CLASS_INTERIOR,
		CLASS_LOWCUR,
		CLASS_MISC,
		CLASS_MISC_INTERIOR,
		CLASS_MISC_EXTERIOR,
		CLASS_MISC_SITE,
		CLASS_PAINT,
		CLASS_PLUMBIN,
		CLASS_REFGER,
		CLASS_REMOVE,
		CLASS_ROOF,
		CLASS_SCREEN,
		CLASS_SITE,
		CLASS_SKYLIGHT,
		CLASS_SOFFIT,
		CLASS_SOFFITFASCIA,
		CLASS_WALLCOVER,
		CLASS_WELDING,
		CLASS_WINDOW,
		CLASS_RCVRTRADE,
		CLASS_CLEANING,
		CLASS_ACCESSORY,
		CLASS_BLINDS,
		CLASS_APPTOOL,
		CLASS_APM,
		CLASS_APP
	};
#endif

	/// <summary>
	/// Palette view of the price list, organised by ZENLELIX codes.
	/// </summary>
	public interface IPaletteDoc
	{
		bool IsCategory { get; set; }
		/// <summary>
		/// StructuralOnly and ContentsOnly restrict which coverage the palette shows.
		/// </summary>
		bool StructuralOnly { get; set; }
		bool ContentsOnly { get; set; }
		ICSICodesDoc ZENLELIXCodes { get; }
	}

	/// <summary>
	/// One palette entry pointing to an item by category, selector and activity.
	/// </summary>
	public interface IPaletteItemDoc
	{
		int SketchGroup { get; set; }
		string ID { get; set; }
		string Category { get; set; }
		string Selector { get; set; }
		string Activity { get; set; }
		bool HasRemove { get; set; }
		string Desc { get; set; }
		string CompCode { get; set; }
		ItemTypeEnum ItemType { get; set; }
		string ItemId { get; set; }
	}
}
