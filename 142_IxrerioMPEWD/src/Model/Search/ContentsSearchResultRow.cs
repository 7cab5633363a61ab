/*
 * Turns one search result item into a list row whose cells are read by column name. The
 * constructor passes the item to the SearchResultItem setter, which copies and formats its fields
 * into properties once. GetColVal maps column names to those properties, and ColumnKeys lists the
 * key subset. A custom-item drill-down gets a discontinued prefix on its description. Other items
 * may get an inactive prefix later, from a callback on a feature check. Each tooltip property is
 * rebuilt on every read from a resource label and the current value.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Core.Data;
using Core.Sys;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Res = Ixrerio.Data.Res.RS;
using SearchResultItem = Core.Data.SearchResultItem;

namespace Ixrerio.MP.EWD.Model.Search
{
	public class ContentsSearchResultRow : SmartListRow
	{
		public const string COL_NAME_SEARCH_RESULT_ITEM = "SearchResultItem";
		public const string COL_NAME_IMAGE_URL = "ImageUrl";
		public const string COL_NAME_IMAGE_THUMBNAIL_URL = "ImageThumbnailUrl";
		public const string COL_NAME_DESCRIPTION = "Description";
		public const string COL_NAME_PRICE_RANGE = "PriceRange";
		public const string COL_NAME_IS_BEST_PRICE = "IsBestPrice";
		public const string COL_NAME_IS_BEST_PRICE_TOOLTIP_VISIBLE = "IsBestPriceToolTipIsVisible";
		public const string COL_NAME_BRAND = "Brand";
		public const string COL_NAME_MODEL = "Model";
		public const string COL_NAME_SOURCE = "Source";
		public const string COL_NAME_SOURCE_TOOLTIP_VISIBLE = "SourceToolTipIsVisible";
		public const string COL_NAME_VENDOR = "Vendor";
		public const string COL_NAME_VENDOR_LINK = "VendorLink";
		public const string COL_NAME_PRICE_DATE = "PriceDate";
		public const string COL_NAME_PRICE_DATE_FORMATTED = "PriceDateFormatted";
		public const string COL_NAME_IS_IN_STOCK = "IsInStock";

		/// <summary>
		/// Starts as null. This is why passing null to the constructor leaves every property at its
		/// default.
		/// </summary>
		private SearchResultItem _item;
		private string _imageUrl;
		private string _imageThumbnailUrl;

		/// <summary>
		/// The setter does all of the row's population, so nothing else needs to be called after
		/// construction.
		/// </summary>
		public ContentsSearchResultRow([NotNull] SearchResultItem item)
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
				// Setting the same instance again skips the recompute. Setting null when the field
				// is already null does nothing at all.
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
				// A custom-item drill-down takes only the discontinued description. It skips the
				// vendor assignment and the feature check, so Vendor keeps its default of null.
				if (item.DrillDownType == SearchResultItem.DrillDownEnum.CUSTOM_ITEM_DRILLDOWN)
				{
					Description = GetDiscontinuedDescription(item.Description);
				}
				else
				{
					Description = item.Description;
					if (item.DrillDownType == SearchResultItem.DrillDownEnum.VENDOR_DRILLDOWN)
					{
						// A vendor drill-down shows a bracketed prompt in the vendor cell instead
						// of a single vendor name.
						Vendor = string.Format("({0})", Res.DOUBLE_CLICK_FOR_VENDORS);
					}
					else
					{
						Vendor = item.Vendor;
					}
					// The callback reads IsInStock when it runs. The inactive prefix replaces
					// Description only when the item is out of stock and hasRequired is true.
					item.HasRequiredFeaturesAsync(hasRequired =>
						{
							if (item.IsInStock)
							{
								return;
							}
							
							if (hasRequired)
							{
								Description = GetInactiveDescription(item.Description);
							}
						});
				}

				Brand = item.Manufacturer;
				Model = item.Model;
				ImageUrl = item.ImageURL;
				// Falls back to the full image URL when no thumbnail URL is present, so the
				// thumbnail cell is empty only if both are empty.
				ImageThumbnailUrl = string.IsNullOrEmpty(item.ImageThumbnailURL) ? item.ImageURL : item.ImageThumbnailURL;
				// A PriceHigh equal to zero (as judged by SysMath.DoubleEQ) builds a single-price
				// range. For example, Price 10 with PriceHigh 0 gives a range from Price alone,
				// while Price 10 with PriceHigh 15 gives both bounds.
				PriceRange = SysMath.DoubleEQ(item.PriceHigh, 0d) ? new PriceRange(item.Price) : new PriceRange(item.Price, item.PriceHigh);
				IsBestPrice = item.IsLowestPrice;
				IsBestPriceFormatted = item.IsLowestPrice ? Res.YES : string.Empty;
				PriceDate = item.PriceDate;
				// Reads the PriceDate property that was just assigned. A null date leaves the
				// formatted text null, not empty.
				PriceDateFormatted = PriceDate != null ? PriceDate.ToShortDateString() : null;
				VendorLink = item.URL;
				IsVendorLinkVisible = !string.IsNullOrEmpty(item.URL);
				var searchSourceTranslations = GetSearchSourceTranslations();
				// Indexes the eight-entry list by the enum's integer value, and entry 0 is the
				// empty string. A Source value outside 0 to 7 makes the indexer throw.
				Source = searchSourceTranslations[(int)item.Source];
				IsInStock = item.IsInStock;
			}
		}

	    private string GetDiscontinuedDescription(string description)
	    {
            return string.Format("{0} - {1}", Res.EWD2_DISCONTINUED, description);
	    }

		private static string GetInactiveDescription(string description)
		{
			return string.Format("{0} - {1}", Res.EWD2_INACTIVE, description);
		}

		/// <summary>
		/// Builds a new list on every call, in the order that Source's integer values index into.
		/// </summary>
		private List<string> GetSearchSourceTranslations()
		{
			return new List<string>{string.Empty, Res.VENDOR_ITEMS, Res.GENERAL_QUOTE_ITEMS, Res.NEXTAG, Res.AMAZON, Res.EBAY, Res.GOOGLE, Res.XACTCONTENTS_ITEMS};
		}

		/// <summary>
		/// Unlike most properties here, this setter raises a change notification under its column
		/// name.
		/// </summary>
		public string ImageUrl
		{
			get
			{
				return _imageUrl;
			}
			set
			{
				_imageUrl = value;
				OnChange(COL_NAME_IMAGE_URL);
			}
		}

		public string ImageThumbnailUrl
		{
			get
			{
				return _imageThumbnailUrl;
			}
			set
			{
				_imageThumbnailUrl = value;
				OnChange(COL_NAME_IMAGE_THUMBNAIL_URL);
			}
		}
		
		/// <summary>
		/// Has no change notification, so the feature-check callback's later replacement is not
		/// announced through OnChange.
		/// </summary>
		public string Description { get; private set; }

		public string DescriptionToolTip
		{
			get
			{
				return string.Format("{0}: {1}", Res.EWD2_DESCRIPTION, Description);
			}
		}

		public PriceRange PriceRange { get; private set; }

		public string PriceRangeToolTip
		{
			get
			{
				return string.Format("{0}: {1}", Res.EWD2_PRICE, PriceRange);
			}
		}

		public bool IsBestPrice { get; private set; }
		
        public string IsBestPriceFormatted { get; private set; }

		public string IsBestPriceToolTip
		{
			get
			{
				return string.Format("{0}: {1}", Res.EWD2_BEST_PRCE, IsBestPriceFormatted);
			}
		}

		private bool _isBestPriceToolTipIsVisible;
		/// <summary>
		/// A view-facing flag that raises a change notification under its column name. No code in
		/// this class reads it.
		/// </summary>
		public bool IsBestPriceToolTipIsVisible
		{
			get 
			{ 
				return _isBestPriceToolTipIsVisible; 
			}
			set 
			{
				_isBestPriceToolTipIsVisible = value;
				OnChange(COL_NAME_IS_BEST_PRICE_TOOLTIP_VISIBLE);
			}
		}


		public string Brand { get; private set; }

		public string BrandToolTip
		{
			get
			{
				return string.Format("{0}: {1}", Res.EWD2_SEARCHPAD_BRAND, Brand);
			}
		}
		
		public string Model { get; private set; }

		public string ModelToolTip
		{
			get
			{
				return string.Format("{0}: {1}", Res.EWD2_SEARCHPAD_MODEL, Model);
			}
		}

		public string Source { get; private set; }

		public string SourceToolTip
		{
			get
			{
				return string.Format("{0}: {1}", Res.EWD2_SEARCHPAD_SOURCE, Source);
			}
		}

		public bool SourceToolTipIsVisible
		{
			get
			{
				return _sourceToolTipIsVisible;
			}
			set
			{
				_sourceToolTipIsVisible = value;
				OnChange(COL_NAME_SOURCE_TOOLTIP_VISIBLE);
			}
		}

		public string Vendor { get; private set; }

		public string VendorToolTip
		{
			get
			{
				return string.Format("{0}: {1}", Res.EWD2_VENDOR, Vendor);
			}
		}

		public string VendorLink { get; private set; }
		public bool IsVendorLinkVisible { get; private set; }

		public XWDateTime PriceDate { get; private set; }

		/// <summary>
		/// Computed from _item on each read rather than from the stored PriceDate. It gives an
		/// empty string for custom-item drill-downs and for dates earlier than 7300 days before
		/// now.
		/// </summary>
		public System.String PriceDateString
		{

			get
			{
				var time = System.DateTime.Now.Subtract(TimeSpan.FromDays(7300));

				if (_item.DrillDownType == SearchResultItem.DrillDownEnum.CUSTOM_ITEM_DRILLDOWN || _item.PriceDate < new XWDateTime(time, SaveFormat.NORMALSQLFORMAT))
				{
					return "";
				}
				else
				{
					return _item.PriceDate.ToShortDateString();
				}
			}
		}
		
		public string PriceDateFormatted { get; private set; }

		public string PriceDateToolTip
		{
			get
			{
				// Custom items show the label and colon with no value, which matches the empty
				// date text above.
				if (_item.DrillDownType == SearchResultItem.DrillDownEnum.CUSTOM_ITEM_DRILLDOWN)
				{
					return Res.EWD2_PRICE_DATE + ":";
				}
				
				return string.Format("{0}: {1}", Res.EWD2_PRICE_DATE, PriceDateFormatted);
			}
		}

		public bool IsInStock { get; private set; }

		/// <summary>
		/// Backing field for SourceToolTipIsVisible.
		/// </summary>
		public bool _sourceToolTipIsVisible;

		public string ViewOrPurchase
		{
			get
			{
				return Res.EWD2_VIEW_OR_PURCHASE_ITEM;
			}
		}

		/// <summary>
		/// The columns reported by ColumnKeys. GetColVal also answers SearchResultItem,
		/// ImageThumbnailUrl, IsBestPrice and IsInStock, which are not listed here.
		/// </summary>
		private static readonly string[] _keyColumns = new[] { 
			COL_NAME_IMAGE_URL, 
			COL_NAME_DESCRIPTION, 
			COL_NAME_PRICE_RANGE,
			COL_NAME_BRAND, 
			COL_NAME_MODEL, 
			COL_NAME_SOURCE, 
			COL_NAME_VENDOR, 
			COL_NAME_VENDOR_LINK,
			COL_NAME_PRICE_DATE,
			COL_NAME_PRICE_DATE_FORMATTED
		};

		public override object GetColVal(string columnName)
		{
			switch (columnName)
			{
				case COL_NAME_SEARCH_RESULT_ITEM:
					return SearchResultItem;
				case COL_NAME_IMAGE_URL:
					return ImageUrl;
				case COL_NAME_IMAGE_THUMBNAIL_URL:
					return ImageThumbnailUrl;
				case COL_NAME_DESCRIPTION:
					return Description;
				case COL_NAME_PRICE_RANGE:
					return PriceRange;
				case COL_NAME_IS_BEST_PRICE:
					return IsBestPrice;
				case COL_NAME_BRAND:
					return Brand;
				case COL_NAME_MODEL:
					return Model;
				case COL_NAME_SOURCE:
					return Source;
				case COL_NAME_VENDOR:
					return Vendor;
				case COL_NAME_VENDOR_LINK:
					return VendorLink;
				case COL_NAME_PRICE_DATE:
					return PriceDate;
				case COL_NAME_PRICE_DATE_FORMATTED:
					return PriceDateFormatted;
				case COL_NAME_IS_IN_STOCK:
					return IsInStock;
				// Unknown column names return null rather than throwing.
				default:
					return null;
			}
		}

		public override string[] ColumnKeys
		{
			// Returns the shared static array itself, so every row hands out the same instance.
			get { return _keyColumns; }
		}
    }
}
