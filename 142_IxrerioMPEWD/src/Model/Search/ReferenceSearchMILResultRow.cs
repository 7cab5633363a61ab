/*
 * Copies a search result item's description, price, brand, model, vendor and price date into a
 * list row, once, through the SearchResultItem setter. GetColVal maps column names to those
 * values. Unlike the other rows, it throws on an unknown name instead of returning null.
 * ColumnKeys lists all eight names that GetColVal accepts.
 */
using System;
using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.EWD.Model.Search
{
	public class ReferenceSearchMILResultRow : SmartListRow
	{
		public const string COL_NAME_SEARCH_RESULT_ITEM = "SearchResultItem";
		public const string COL_NAME_DESCRIPTION = "Description";
		public const string COL_NAME_PRICE = "Price";
		public const string COL_NAME_PRICE_FORMATTED = "PriceFormatted";
		public const string COL_NAME_BRAND = "Brand";
		public const string COL_NAME_MODEL = "Model";
		public const string COL_NAME_VENDOR = "Vendor";
		public const string COL_NAME_PRICE_DATE = "PriceDate";

		private SearchResultItem _item;

		public ReferenceSearchMILResultRow([NotNull] SearchResultItem item)
		{
			SearchResultItem = item;
		}

		public SearchResultItem SearchResultItem
		{
			get
			{
				return _item;
			}
			private set
			{
				// Setting the same instance again skips the recompute. A null item passed to the
				// constructor leaves every property at its default.
				if (!ReferenceEquals(value, _item))
				{
					_item = value;
					UpdateRowFromSearchResultItem(value);
				}
			}
		} 

		private void UpdateRowFromSearchResultItem([CanBeNull]SearchResultItem item)
		{
			if (item != null)
			{
				Description = item.Description;
				Price = item.Price;
				// The "c" format uses the current culture's currency symbol and its default number
				// of decimal places.
				PriceFormatted = string.Format("{0:c}", item.Price);
				Brand = item.Manufacturer;
				Model = item.Model;
				Vendor = item.Vendor;
				// Stores only the Date part of the item's price date, as a DateTime.
				PriceDate = item.PriceDate.Date;
			}
		}

		public string Description { get; private set; }

		public double Price { get; private set; }

		public string PriceFormatted { get; private set; }
		
		public string Brand { get; private set; }

		public string Model { get; private set; }

		public string Vendor { get; private set; }

		public DateTime PriceDate { get; private set; }

		/// <summary>
		/// Lists exactly the eight names that GetColVal handles.
		/// </summary>
		private static readonly string[] _keyColumns = new[] { 
			COL_NAME_SEARCH_RESULT_ITEM, 
			COL_NAME_DESCRIPTION, 
			COL_NAME_PRICE,
			COL_NAME_PRICE_FORMATTED,
			COL_NAME_BRAND, 
			COL_NAME_MODEL, 
			COL_NAME_VENDOR, 
			COL_NAME_PRICE_DATE
		};

		public override string[] ColumnKeys
		{
			get { return _keyColumns; }
		}

		public override object GetColVal(string columnName)
		{
			switch (columnName)
			{
				case COL_NAME_SEARCH_RESULT_ITEM:
					return SearchResultItem;
				case COL_NAME_DESCRIPTION:
					return Description;
				case COL_NAME_PRICE:
					return Price;
				case COL_NAME_PRICE_FORMATTED:
					return PriceFormatted;
				case COL_NAME_BRAND:
					return Brand;
				case COL_NAME_MODEL:
					return Model;
				case COL_NAME_VENDOR:
					return Vendor;
				case COL_NAME_PRICE_DATE:
					return PriceDate;
				default:
					// Any name outside the key columns throws, with the offending name in the
					// message.
					throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
			}
		}

	}
}
