/*
 * Holds one custom item as a list row with display code, description, formatted unit price, room
 * and color. Rows are built either directly through the constructor or through
 * CreateRowFromCustomItem. That factory derives the code from the item's category and selector,
 * then translates the code and description for display using the estimate's translator. GetColVal
 * serves cells by column name, and ColumnKeys lists the key columns.
 */
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Item = Core.Data.Item;
using ItemDoc = Ixrerio.Data.PLDoc.ItemDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.EWD.Model.Search
{
	public class LANNERASearchResultRow : SmartListRow
	{
		public const string COL_NAME_CUSTOM_ITEM = "CustomItem";
		public const string COL_NAME_DISPLAY_CODE = "DisplayCode";
		public const string COL_NAME_CODE = "Code";
		public const string COL_NAME_DESCRIPTION = "Description";
		public const string COL_NAME_UNIT_PRICE = "UnitPrice";
		public const string COL_NAME_UNIT_PRICE_DECIMAL_PLACES = "UnitPriceDecimalPlaces"; 
        public const string COL_NAME_UNIT_TYPE = "UnitType";
        public const string COL_NAME_UNIT_PRICE_FORMATTED = "UnitPriceFormatted";
		public const string COL_NAME_ROOM = "Room";
		public const string COL_NAME_COLOR = "Color";

		/// <summary>
		/// Keeps the source document, so callers can reach it through the CustomItem column.
		/// </summary>
		public CustomItemDoc CustomItem { get; private set; }

		public string DisplayCode { get; private set; }

		public string Code { get; private set; }

		public string Description { get; private set; }

		public double UnitPrice { get; private set; }

		public int UnitPriceDecimalPlaces { get; private set; }

        public string UnitType { get; private set; }

        public string UnitPriceFormatted { get; private set; }

		public string Room { get; private set; }

		public string Color { get; private set; }

		public LANNERASearchResultRow(string displaycode, string realCode, string description, double unitPrice, int unitPriceDecimalPlaces,
			 string unitType, string room, string color, CustomItemDoc customItem)
		{
			this.DisplayCode = displaycode;
			this.Code = realCode;
			this.Description = description;
			this.UnitPrice = unitPrice;
			this.UnitPriceDecimalPlaces = unitPriceDecimalPlaces;
		    this.UnitType = unitType;
			this.Room = room;
			this.Color = color;
			this.CustomItem = customItem;
            // Runs last, because it reads UnitPrice, UnitPriceDecimalPlaces and UnitType, which
            // must already be assigned.
            this.UpdateUnitPriceFormatted();
		}

		/// <summary>
		/// Returns null when either argument is null or when no code can be built from the category
		/// and selector. Otherwise it returns a fully populated row.
		/// </summary>
		public static LANNERASearchResultRow CreateRowFromCustomItem(CustomItemDoc customItem, EstData estData)
		{
			if (customItem != null && estData != null)
			{
				var code = Item.BuildCode(customItem.Cat, customItem.Sel);
				
				if (code != null)
				{
					var translator = estData.Xm8State.Translator;
					var displayCode = translator.ItemCodeToDisplay(code);
					// An empty or null description stays null instead of being passed to the
					// translator.
					var displayDesc = !string.IsNullOrEmpty(customItem.Desc) ? 
						translator.ItemDescToDisplay(customItem.Cat, customItem.Sel, customItem.Desc) : null;
					// The decimal places come from the estimate's lookup, not from the item, so
					// all rows built from one estimate format prices alike.
					var unitPriceDecimalPlaces = estData.QuickLookup.UnitPriceDecPlaces;

					return new LANNERASearchResultRow(displayCode, code, displayDesc, customItem.Price, unitPriceDecimalPlaces, customItem.Unit,
						customItem.Room, customItem.Color, customItem);
				}
			}

			return null;
		}

        private void UpdateUnitPriceFormatted()
        {
            // Produces the currency text followed by a slash and the unit. For example, price 12.5
            // with 2 places and unit "EA" gives FormatCurrency's text for 12.5 followed by "/EA".
            UnitPriceFormatted = string.Format("{0}/{1}", SysString.FormatCurrency(UnitPrice, UnitPriceDecimalPlaces), UnitType);
        }

        /// <summary>
        /// CustomItem and DisplayCode are served by GetColVal but are not listed as key columns.
        /// </summary>
        private static readonly string[] _keyColumns = new[] 
		{
			COL_NAME_CODE,
			COL_NAME_DESCRIPTION, 
			COL_NAME_UNIT_PRICE,
			COL_NAME_UNIT_PRICE_DECIMAL_PLACES,
		    COL_NAME_UNIT_TYPE,
		    COL_NAME_UNIT_PRICE_FORMATTED,
			COL_NAME_ROOM,
			COL_NAME_COLOR
		};

		public override string ToString()
		{
			// Uses DisplayCode, not the stored real Code.
			return string.Format("{{ Code = {0}, Description = {1}, UnitPrice = {2} }}", DisplayCode, Description, UnitPriceFormatted);
		}

		public override object GetColVal(string columnName)
		{
			switch (columnName)
			{
				case COL_NAME_CUSTOM_ITEM:
					return CustomItem;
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
				case COL_NAME_ROOM:
					return Room;
				case COL_NAME_COLOR:
					return Color;
				// Unknown column names return null.
				default:
					return null;
			}
		}

		public override string[] ColumnKeys
		{
			get { return _keyColumns; }
		}
	}
}
