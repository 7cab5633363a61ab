/*
 * Builds and stores refine-search filters from a list of search results: price boundaries found by
 * clustering distinct prices, plus the most common brands and vendors. GetRefinedSearchOptions
 * collects unique prices and clusters them into at most five groups. It turns the sorted cluster
 * means into rounded boundaries and picks up to five brands and vendors by frequency. The async
 * form runs the same work through CoreThread and hands the result to a callback. The stored arrays
 * are read through count and index accessors, and they are written to and restored from a binary
 * stream in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Core.Sys;

namespace Core.Data
{
	[Serializable]
	public class RefinedSearchOptions : ICustomBinarySerializable
	{
		public RefinedSearchOptions()
			: this(new int[0], new string[0], new string[0])
		{}

		public RefinedSearchOptions([NotNull] int[] priceGroups, [NotNull] string[] brands,
			[NotNull] string[] vendors)
		{
			// The arrays are cloned, so later changes to the caller's arrays do not alter these
			// options.
			_priceGroups = (int[])priceGroups.Clone();
			_brands = (string[])brands.Clone();
			_vendors = (string[])vendors.Clone();
		}

		public int PriceGroupCount
		{
			get
			{
				// N boundaries mark out N+1 price ranges, so {40, 100} gives 3; with no boundaries
				// there are no ranges at all.
				if (_priceGroups.Length == 0) return 0;
				return _priceGroups.Length + 1;
			}
		}

		public int BrandCount
		{
			get { return _brands.Length; }
		}

		public int VendorCount
		{
			get { return _vendors.Length; }
		}

		public int[] GetPriceGroupAt(int index)
		{
			// Valid indexes run from 0 to the boundary count inclusive, and a slot left at 0 marks
			// an open end. For {40, 100}, index 0 gives {0, 40}, 1 gives {40, 100} and 2 gives
			// {100, 0}.
			if (_priceGroups.Length == 0 || index > _priceGroups.Length || index < 0)
				throw new ArgumentOutOfRangeException("index");

			var toReturn = new int[2];
			if (index < 1) toReturn[1] = _priceGroups[0];
			else if (index == _priceGroups.Length) toReturn[0] = _priceGroups[_priceGroups.Length - 1];
			else
			{
				toReturn[0] = _priceGroups[index - 1];
				toReturn[1] = _priceGroups[index];
			}
			return toReturn;
		}

		public string GetBrandAt(int index)
		{
			return GetStringAt(_brands, index);
		}

		public string GetVendorAt(int index)
		{
			return GetStringAt(_vendors, index);
		}

		[NotNull]
		private static string GetStringAt([NotNull] string[] stringArray, int index)
		{
			var toReturn = "";
			// An out-of-range index yields an empty string instead of an exception.
			if (index > -1 && index < stringArray.Length) toReturn = stringArray[index];
			return toReturn;
		}

		public void Serialize([NotNull] BinaryWriter writer)
		{
			// Each array is written as its count followed by its items, in price, brand, vendor
			// order. Deserialize must read in that same order and pass the same string flag.
			writer.Write(_priceGroups.Length);
			foreach (var priceGroup in _priceGroups)
				writer.Write(priceGroup);
			writer.Write(_brands.Length);
			foreach (var brand in _brands)
				writer.Write(brand, true);
			writer.Write(_vendors.Length);
			foreach (var vendor in _vendors)
				writer.Write(vendor, true);
		}

		public void Deserialize([NotNull] BinaryReader reader)
		{
			int priceGroupsLength = reader.ReadInt32();
			_priceGroups = new int[priceGroupsLength];
			for (var i = 0; i < priceGroupsLength; ++i)
				_priceGroups[i] = reader.ReadInt32();
			int brandsLength = reader.ReadInt32();
			_brands = new string[brandsLength];
			for (var i = 0; i < brandsLength; ++i)
				_brands[i] = reader.ReadString(true);
			int vendorsLength = reader.ReadInt32();
			_vendors = new string[vendorsLength];
			for (var i = 0; i < vendorsLength; ++i)
				_vendors[i] = reader.ReadString(true);
		}

		[NotNull]
		public static RefinedSearchOptions GetRefinedSearchOptions([NotNull] List<SearchResultItem> itemList)
		{
			var data = ExtractPriceClusterData(itemList);
			// The cluster count is capped at five and never exceeds the number of distinct prices.
			var numClusters = (data.Length >= MAX_PRICE_CLUSTERS) ? MAX_PRICE_CLUSTERS : data.Length;
			var clusters = KMeans.ClusterDataSet(numClusters, data);
			var priceGroups = ConvertClustersToPriceGroups(clusters);
			var brands = ExtractBrands(itemList);
			var vendors = ExtractVendors(itemList);
			return new RefinedSearchOptions(priceGroups, brands, vendors);
		}

		public static void GetRefinedSearchOptionsAsync([NotNull] List<SearchResultItem> itemList,
			[CanBeNull] Action<RefinedSearchOptions> onComplete)
		{
			CoreThread.StartNew(() =>
			{
				var options = GetRefinedSearchOptions(itemList);
				// Without a callback the computed options are discarded.
				if (onComplete != null) onComplete(options);
			});
		}

		[NotNull]
		private static double[][] ExtractPriceClusterData([NotNull] List<SearchResultItem> itemList)
		{
			// Keying by price drops duplicates, so each distinct price becomes one single-value
			// point for clustering.
			var priceDictionary = new Dictionary<double, double>();
			for (var i = 0; i < itemList.Count; ++i)
				priceDictionary[itemList[i].Price] = itemList[i].Price;

			var data = new double[priceDictionary.Count][];
			var index = 0;
			foreach (var price in priceDictionary.Keys)
			{
				data[index] = new[]{price};
				++index;
			}
			return data;
		}

		[NotNull]
		private static int[] ConvertClustersToPriceGroups([NotNull] List<Cluster> clusters)
		{
			var means = new List<double>();
			for (var i = 0; i < clusters.Count; ++i)
				means.Add(clusters[i].GetClusterMean()[0]);
			// Sorting the means puts each boundary between neighbouring clusters.
			means.Sort();

			var priceGroups = new List<int>();
			var toIndex = means.Count - 1;
			for (var i = 0; i < toIndex; ++i)
			{
				var first = means[i];
				var second = means[i+1];
				var average = (first + second) / 2.0;
				// The midpoint is rounded to the nearest multiple of 20, with halves going away
				// from zero. Means 30 and 95 give 62.5, and 62.5/20 = 3.125 rounds to 3, so 60.
				// Results that are not positive are dropped, and a value equal to the previous
				// boundary is not added twice.
				var roundedAverage = (int)RoundDoubleAwayFromZero(average / 20) * 20;
				if (roundedAverage > 0)
				{
					if (priceGroups.Count == 0 || priceGroups[priceGroups.Count - 1] != roundedAverage)
						priceGroups.Add(roundedAverage);
				}
			}
			return priceGroups.ToArray();
		}
		[NotNull]
		private static string[] ExtractVendors([NotNull] List<SearchResultItem> itemList)
		{
			var vendors = new List<string>();
			for (var i = 0; i < itemList.Count; ++i)
			{
				// Lowercasing makes the last-known-price check ignore case, so those entries never
				// count as vendors.
				if (!String.IsNullOrEmpty(itemList[i].Vendor) 
					&& !itemList[i].Vendor.ToLower().Contains(" - last known price")) 
					vendors.Add(itemList[i].Vendor.Trim());
			}
			return GetMostCommonNValues(vendors, MAX_VENDOR_NAMES);
		}

		[NotNull]
		private static string[] ExtractBrands([NotNull] List<SearchResultItem> itemList)
		{
			var brands = new List<string>();
			for (var i = 0; i < itemList.Count; ++i)
			{
				if (!String.IsNullOrEmpty(itemList[i].Manufacturer)) 
					brands.Add(itemList[i].Manufacturer.Trim());
			}
			// Brands are capped by the same limit of five that is used for vendors.
			return GetMostCommonNValues(brands, MAX_VENDOR_NAMES);
		}

		[NotNull]
		private static string[] GetMostCommonNValues([NotNull] IList<string> values, int n)
		{
			// Counting ignores case, and each entry keeps the spelling seen first, so Acme, ACME
			// and acme count as three under Acme.
			var lowerToOriginalCountMap = new Dictionary<string, KeyValuePair<string, int>>();
			for (var i = 0; i < values.Count; ++i)
			{
				var lower = values[i].ToLower();
				if (lowerToOriginalCountMap.ContainsKey(lower))
				{
					var mapValue = lowerToOriginalCountMap[lower];
					lowerToOriginalCountMap[lower] = new KeyValuePair<string, int>(
						mapValue.Key,
						mapValue.Value + 1);
				}
				else
				{
					lowerToOriginalCountMap[lower] = new KeyValuePair<string, int>(values[i], 1);
				}
			}
			var valueCountList = new List<KeyValuePair<string, KeyValuePair<string, int>>>();
			valueCountList.AddRange(lowerToOriginalCountMap);
			// Sorting ascending by count and then reversing puts the most frequent values first,
			// before the first n are taken.
			valueCountList.Sort((first, second) => 
				Comparer<int>.Default.Compare(first.Value.Value, second.Value.Value));
			valueCountList.Reverse();
			var toReturn = new List<string>();
			var count = 0;
			foreach (var kvp in valueCountList)
			{
				toReturn.Add(kvp.Value.Key);
				++count;
				if (count >= n) break;
			}
			return toReturn.ToArray();
		}

		private static double RoundDoubleAwayFromZero(double d)
		{
			return Math.Round(d,MidpointRounding.AwayFromZero);
		}

		private const int MAX_PRICE_CLUSTERS = 5;
		private const int MAX_VENDOR_NAMES = 5;
		[NotNull] private int[] _priceGroups;
		[NotNull] private string[] _brands;
		[NotNull] private string[] _vendors;
	}
}
