/*
 * Builds a side-by-side comparison of one or two catalog search results for reporting.
 * MILFeaturesAccum takes the stored results, and Accum refreshes each one from the catalog service
 * when a record with a later price date exists. It then copies display fields into
 * SearchResultItemAccumed objects and merges both attribute sets into one ordered list of
 * MilFeatureAccumed rows. SearchResultItemAccumed never hands out null strings and can wrap the
 * store link in RTF for display. Accum must run before GetFeature, since the feature list is only
 * created there.
 */
using System;
using System.Collections.Generic;

using Core.Sys;

using Ixrerio.Data;
using Ixrerio.Interface.ITables;

using Core.Data;
using Core.Busi;
using MILUtils = Core.Busi.MILUtils;
using static Core.Busi.GlobalXCMILSearch;

namespace Ixrerio.Rpt.ProjAB
{
	public class SearchResultItemAccumed
	{
		/// <summary>
		/// The begin and end constants wrap a fragment into a complete one-paragraph RTF document.
		/// </summary>
		private const string  _rtfBegin="{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft Sans Serif;}}\n\\viewkind4\\uc1\\pard\\f0\\fs17 ";
		private const string  _rtfEnd="\\par\n}";

		private string _desc;
		public string Desc
		{
			get
			{
				// A null backing value is replaced by an empty string on read, so callers can test
				// Length without a null check; the other string properties follow the same rule.
				if (_desc == null)
				{
					_desc = string.Empty;
				}
				return _desc;
			}
			set
			{
				_desc = value;
			}
		}

		private string _model;
		public string Model
		{
			get
			{
				if (_model == null)
				{
					_model = string.Empty;
				}
				return _model;
			}
			set
			{
				_model = value;
			}
		}

		private string _brand;
		public string Brand
		{
			get
			{
				if (_brand == null)
				{
					_brand = string.Empty;
				}
				return _brand;
			}
			set
			{
				_brand = value;
			}
		}

		private string _store;
		public string Store
		{
			get
			{
				if (_store == null)
				{
					_store = string.Empty;
				}
				return _store;
			}
			set
			{
				_store = value;
			}
		}

		private string _storeURL;
		public string StoreURL
		{
			get
			{
				if (_storeURL == null)
				{
					_storeURL = string.Empty;
				}
				return _storeURL;
			}
			set
			{
				_storeURL = value;
			}
		}

		private double _price;
		public double Price
		{
			get
			{
				return _price;
			}
			set
			{
				_price = value;
			}
		}

		private string _featureHeader;
		public string FeatureHeader
		{
			get
			{
				if (_featureHeader == null)
				{
					_featureHeader = string.Empty;
				}
				return _featureHeader;
			}
			set
			{
				_featureHeader = value;
			}
		}

		private bool _isRetired;
		public bool IsRetired
		{
			get
			{
				return _isRetired;
			}
			set
			{
				_isRetired = value;
			}
		}

		/// <summary>
		/// Set directly by MILFeaturesAccum: the drill-down ID for a retired item, otherwise the
		/// item ID.
		/// </summary>
		internal decimal _id;
		public decimal ItemAttributesID
		{
			get
			{
				return _id;
			}
		}

		public string GetRTFFormattedStoreURL()
		{
			return GetRTFFormattedStoreURLOrStoreAndURL("");
		}

		private string GetRTFFormattedStoreURLOrStoreAndURL(string store)
		{
			if (StoreURL.Length > 0)
			{
				// With store "Shop" and URL "u" the RTF body is "Shop, u"; with an empty store it
				// is just "u".
				return _rtfBegin + ((store.Length > 0) ? (store + ", " + StoreURL) : StoreURL) + _rtfEnd;
			} 
			else
			{
				return "";
			}		
		}

		public string GetRTFFormatedStoreAndURL()
		{
			if (StoreURL.Length > 0)
			{
				return GetRTFFormattedStoreURLOrStoreAndURL(Store);
			} 
			else
			{
				// Without a URL the plain store text is returned, not RTF.
				return Store;
			}
		}

	}

	public class MilFeatureAccumed
	{
		public string Desc;
		public string Item1Value;
		public string Item2Value;
	}

	public class MILFeaturesAccum
	{
		private IXm8Tables _xm8Tables;
		private SearchResultItem _itemInfo1;
		private SearchResultItem _itemInfo2;

		private SearchResultItemAccumed _item1;
		private SearchResultItemAccumed _item2;
		/// <summary>
		/// Created by LoadFeatures, so it stays null until Accum runs.
		/// </summary>
		private List<MilFeatureAccumed> _features; // Features will be cross referenced with eachother


		public MILFeaturesAccum(IXm8Tables xm8Tables, SearchResultItem itemInfo1, SearchResultItem itemInfo2)
		{
			_xm8Tables = xm8Tables;
			_itemInfo1 = itemInfo1;
			_itemInfo2 = itemInfo2;
		}


		public void Accum()
		{
			LoadItems();
		}


		public MilFeatureAccumed GetFeature(int featureIdx)
		{
			if (featureIdx >= _features.Count)
			{
				return null;
			}
			return _features[featureIdx];
		}

		public int FeatureCount
		{
			get
			{
				// Reports 0 before Accum has built the list.
				if (_features != null)
					return _features.Count;

				return 0;
			}
		}

		public SearchResultItemAccumed Item1
		{
			get
			{
				return _item1;
			}
		}

		public SearchResultItemAccumed Item2
		{
			get
			{
				return _item2;
			}
		}

		private void  LoadItems()
		{
			_item1 = new SearchResultItemAccumed();
			// The first item counts as retired when it is catalog item info with no positive
			// vendor ID; it is dereferenced here, so it must not be null.
			_item1 = LoadItem(_itemInfo1, _itemInfo1.IsMILItemInfo && _itemInfo1.VendorID <= 0);

			// A second item is compared only when it is given and its group ID is nonzero;
			// otherwise Item2 stays null.
			if (_itemInfo2 != null && _itemInfo2.GroupID != 0)
			{
				_item2 = LoadItem(_itemInfo2, _itemInfo2.IsMILItemInfo && _itemInfo2.VendorID <= 0);
			}

			LoadFeatures();
		}

		private SearchResultItemAccumed LoadItem(SearchResultItem itemInfo, bool isRetired)
		{
			if (itemInfo == null)
			{
				return null;
			}

			if (isRetired)
			{
				if (MILSearch.IsMILAvailable)
				{
					SearchResultItem newerItem = MILSearch.GetRetiredItemByID(itemInfo.DrillDownItemID, "*");
					// The replacement is used only when its price date is strictly later, so an
					// equal date keeps the stored record.
					if ((newerItem != null) && (newerItem.PriceDate > itemInfo.PriceDate))
					{
						itemInfo = newerItem;
					}
				}

				// Retired items get a discontinued prefix on the description and no store, price
				// or URL, so their RTF store text is empty.
				var itemA = new SearchResultItemAccumed();
				itemA.Desc = string.Format("{0} - {1}", Ixrerio.Data.Res.RS.EWD2_DISCONTINUED, itemInfo.Description);
				string itemModel = MILUtils.ModelDisplayText(itemInfo.Model);
				itemA.Model = itemModel;
				itemA.Brand = itemInfo.Manufacturer;
				itemA._id = itemInfo.DrillDownItemID;
				itemA.IsRetired = true;
				itemA.FeatureHeader = itemInfo.Manufacturer + " " + itemModel;

				return itemA;
			}

			if (MILSearch.IsMILAvailable)
			{
				SearchResultItem newerItem = MILSearch.GetItemByStoreID(itemInfo.ItemID, itemInfo.VendorID, "*", true);
				if ((newerItem != null) && (newerItem.PriceDate > itemInfo.PriceDate))
				{
					itemInfo = newerItem;
				}
			}

			SearchResultItemAccumed itemAccum = new SearchResultItemAccumed();
			itemAccum.Desc = itemInfo.Description;
            string itemModelX = MILUtils.ModelDisplayText(itemInfo.Model);
			itemAccum.Model = itemModelX;
			itemAccum.Brand = itemInfo.Manufacturer;
			itemAccum.Store = itemInfo.Vendor;
			itemAccum.Price = itemInfo.Price;
			itemAccum.StoreURL = itemInfo.URL;
			itemAccum._id = itemInfo.ItemID;
			itemAccum.FeatureHeader = itemInfo.Manufacturer + " " + itemModelX;

			return itemAccum;
		}

		private void LoadFeatures()
		{
			_features = new List<MilFeatureAccumed>();

			ItemAttrs attrs1 = null;
			// Attributes come from the originally passed search results, not from any newer record
			// that LoadItem swapped in.
			if (_item1 != null && _itemInfo1 != null)
			{
				attrs1 = _itemInfo1.Attributes;
			}
			ItemAttrs attrs2 = null;
			if (_item2 != null && _itemInfo2 != null)
			{
				attrs2 = _itemInfo2.Attributes;
			}

			var attrs1List = new SysSortedList<string, string>();
			var attrs2List = new SysSortedList<string, string>();
			ItemAttr attr1;
			// GetFirst and GetNext walk the attribute collection; each pair is stored by
			// description so the passes below can match features by name in sorted order.
			if (attrs1 != null && attrs1.GetFirst(out attr1))
			{
				do
				{
					attrs1List.Add(attr1.Desc, attr1.Val);
				} while (attrs1.GetNext(ref attr1));
			}
			ItemAttr attr2;
			if (attrs2 != null && attrs2.GetFirst(out attr2))
			{
				do
				{
					attrs2List.Add(attr2.Desc, attr2.Val);
				} while (attrs2.GetNext(ref attr2));
			}

			// Three passes order the rows: names both items share come first, then names only item
			// 1 has, then names only item 2 has, with "**" filling the missing side. For example,
			// item 1 {A,B} and item 2 {B,C} yield B, A, C.
			for (int i = 0; i < attrs1List.Count; ++i)
			{
				string key = attrs1List.Keys[i];
				if (attrs2List.ContainsKey(key))
				{
					LoadFeature(key, attrs1List.Values[i], attrs2List[key]);
				}
			}

			for (int i = 0; i < attrs1List.Count; ++i)
			{
				string key = attrs1List.Keys[i];
				if (!attrs2List.ContainsKey(key))
				{
					LoadFeature(key, attrs1List.Values[i], "**");
				}
			}

			for (int i = 0; i < attrs2List.Count; ++i)
			{
				string key = attrs2List.Keys[i];
				if (!attrs1List.ContainsKey(key))
				{
					LoadFeature(key, "**", attrs2List.Values[i]);
				}
			}
		}

		private void LoadFeature(string featureName, string featureValue1, string featureValue2)
		{
			var thisFeature = new MilFeatureAccumed();
			thisFeature.Desc = featureName;
			thisFeature.Item1Value = featureValue1;
			thisFeature.Item2Value = featureValue2;

			_features.Add(thisFeature);
		}
	}
}
