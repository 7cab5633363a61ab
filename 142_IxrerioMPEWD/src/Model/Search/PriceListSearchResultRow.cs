/*
 * Builds list rows for price-list items from a code, a category and selector pair, or a palette
 * search result. Every path ends in CreateRow, which looks the item up in the price list and fills
 * the display code, description, price, unit and green flag. Each factory returns null when its
 * inputs are empty or the item is not found. Rows are read back by column name through GetColVal.
 */
using Core.Data;
using Core.Data.Search;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Interface.ITables;
using ItemDoc = Ixrerio.Data.PLDoc.ItemDoc;
using PaletteItemDoc = Core.Data.PaletteItemDoc;

namespace Ixrerio.MP.EWD.Model.Search
{
	public class PriceListSearchResultRow : SmartListRow
	{
		/// <summary>
		/// The icon index that GetIconId returns for every item.
		/// </summary>
		private const int EMPTY_IMAGE_INDEX = 6;

		public const string COL_NAME_ICON_INDEX = "IconIndex";
		public const string COL_NAME_DISPLAY_CODE = "DisplayCode";
		public const string COL_NAME_CODE = "Code";
		public const string COL_NAME_DESCRIPTION = "Description";
		public const string COL_NAME_UNIT_PRICE = "UnitPrice";
		public const string COL_NAME_UNIT_PRICE_DECIMAL_PLACES = "UnitPriceDecimalPlaces";
        public const string COL_NAME_UNIT_TYPE = "UnitType";
        public const string COL_NAME_UNIT_PRICE_FORMATTED = "UnitPriceFormatted";
        public const string COL_NAME_IS_GREEN = "IsGreen";

		public int IconIndex { get; private set; }

		public string DisplayCode { get; private set; }

		public string Code { get; private set; }

		public string Description { get; private set; }

		public double UnitPrice { get; private set; }

		public int UnitPriceDecimalPlaces { get; private set; }

        public string UnitType { get; private set; }

        public string UnitPriceFormatted { get; private set; }

        public bool IsGreen { get; private set; }

		public PriceListSearchResultRow(int iconIndex, string displaycode, string code, bool isGreen, string description, double unitPrice, int unitPriceDecimalPlaces,
			string unitType)
		{
		    IconIndex = iconIndex;
			DisplayCode = displaycode;
			Code = code;
			Description = description;
			UnitPrice = unitPrice;
			UnitPriceDecimalPlaces = unitPriceDecimalPlaces;
            UnitType = unitType;
            // Uses a space between the currency text and the unit, where the custom-item row uses
            // a slash.
            UnitPriceFormatted = GetFormattedPrice(unitPrice, unitPriceDecimalPlaces, unitType);
            IsGreen = isGreen;
		}

		private string GetFormattedPrice (double price, int decimalPlaces, string unitType)
		{
			return string.Format("{0} {1}", SysString.FormatCurrency(price, decimalPlaces), unitType);
		}

		/// <summary>
		/// IsGreen and DisplayCode are served by GetColVal but are not listed as key columns.
		/// </summary>
		private static readonly string[] _keyColumns = new[] 
		{
			COL_NAME_ICON_INDEX,
			COL_NAME_CODE,
			COL_NAME_DESCRIPTION, 
			COL_NAME_UNIT_PRICE,
			COL_NAME_UNIT_PRICE_DECIMAL_PLACES,
			COL_NAME_UNIT_TYPE,
		    COL_NAME_UNIT_PRICE_FORMATTED
		};

		public override string ToString()
		{
			return string.Format("{{ Code = {0}, Description = {1}, Price = {2} }}", DisplayCode, Description, UnitPriceFormatted);
		}

		public override object GetColVal(string columnName)
		{
			switch (columnName)
			{
				case COL_NAME_ICON_INDEX:
					return IconIndex;
				case COL_NAME_DISPLAY_CODE:
					return DisplayCode;
				case COL_NAME_CODE:
					return Code;
				case COL_NAME_DESCRIPTION:
					return Description;
				case COL_NAME_UNIT_PRICE:
					return UnitPrice;
				case COL_NAME_UNIT_PRICE_DECIMAL_PLACES:
					return UnitPriceDecimalPlaces;
                case COL_NAME_UNIT_TYPE:
                    return UnitType;
                case COL_NAME_UNIT_PRICE_FORMATTED:
                    return UnitPriceFormatted;
                case COL_NAME_IS_GREEN:
                    return IsGreen;
				default:
					// Unknown column names return null.
					return null;
			}
		}

		public override string[] ColumnKeys
		{
			get { return _keyColumns; }
		}

		// -------------------------------- Statics -------------------------------- //

		public static PriceListSearchResultRow CreateRowFromCode (string code, EDPL edpl)
		{
			// Splits the code into its category and selector. CreateRow then rejects the row if
			// either piece comes back empty.
			if (!string.IsNullOrEmpty(code))
			{
				string category;
				string selector;
				
				Item.ExtractCodePieces(code, out category, out selector);
				
				return CreateRow(code, category, selector, edpl);
			}

			return null;
		}

		public static PriceListSearchResultRow CreateRowFromCatSel(string category, string selector, EDPL edpl)
		{
			// Both pieces must be non-empty before the code is built from them.
			if (!string.IsNullOrEmpty(category) && !string.IsNullOrEmpty(selector))
			{
				var code = Item.BuildCode(category, selector);
				return CreateRow(code, category, selector, edpl);
			}

			return null;
		}

        public static PriceListSearchResultRow CreateRowFromPaletteSearchResult(PaletteSearchResult item, [NotNull] EDPL edpl)
        {
            PaletteItemDoc palItem = item.PaletteItem;
            
            if (palItem == null)
            {
                return null;
            }

            // Price-list items and lumps are looked up by category and selector. Every other
            // palette item type goes through its CompCode instead.
            if (palItem.ItemType == PaletteItemDoc.ItemTypeEnum.PLItem || palItem.ItemType == PaletteItemDoc.ItemTypeEnum.Lump)
            {
                return CreateRowFromCatSel(palItem.Category, palItem.Selector, edpl);
            }

            return CreateRowFromCode(palItem.CompCode, edpl);
        }

		/// <summary>
		/// All three keys must be non-empty, and the price list must contain the item. Otherwise
		/// the result is null.
		/// </summary>
		private static PriceListSearchResultRow CreateRow(string code, string category, string selector, EDPL edpl)
		{
			if (!string.IsNullOrEmpty(code) && !string.IsNullOrEmpty(category) && !string.IsNullOrEmpty(selector))
			{
				var priceList = edpl.PL;
				ItemDoc itemDoc = null;
				
				if (priceList.GetItem(category, selector, out itemDoc))
				{
					var estData = edpl.ED;
					var xm8State = estData.Xm8State;
					var translator = xm8State.Translator;
					var displayCode = translator.ItemCodeToDisplay(code);
					var description = translator.ItemDescToDisplay(category, selector, itemDoc.Description);
					var activity = itemDoc.DefaultActivity;
					// Prices the item's default activity. A result of exactly zero falls back to
					// the price list's default activity price.
					var price = (double)edpl.GetUnitPrice(itemDoc, activity);
					
					if (price == 0d)
					{
						price = priceList.GetDefaultActivityPrice(itemDoc);
					}

					// The green flag is checked for the same default activity that was priced.
					var isGreen = itemDoc.IsGreen(activity);
					var unitType = itemDoc.Unit;
					var iconId = GetIconId(itemDoc);
					// The decimal places come from the estimate's lookup and are shared by every
					// row built from the same EDPL.
					var decPlaces = estData.QuickLookup.UnitPriceDecPlaces;

					return new PriceListSearchResultRow(iconId, displayCode, code, isGreen, description, price, decPlaces, unitType);
				}
			}

			return null;
		}

		/// <summary>
		/// Ignores its argument and returns EMPTY_IMAGE_INDEX for every item.
		/// </summary>
		public static int GetIconId (ItemDoc itemDoc)
		{
			return EMPTY_IMAGE_INDEX;
		}
	}
}
