using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.NoRes;
using Jalterel.Core.Project;

namespace Core.Data
{
	/// <summary>
	/// Used in Pricelist/Item Search to store helpful categories for search
	/// (Quality Options) and to display on Price min/max entries.
	/// Stores brands, vendors, and price groups.
	/// </summary>
	[Serializable]
	public class RefinedSearchOptions
	{
		private const int ItemClusterGroupCount = 5;
		private const int NumFilteredBrands = 5;

		[NotNull]
		private int[] _priceGroups;
		[NotNull]
		private string[] _brands;
		[NotNull]
		private string[] _vendors;

		public RefinedSearchOptions()
			: this(new int[0], new string[0], new string[0]) {}

		public RefinedSearchOptions([NotNull] int[] priceGroups, [NotNull] string[] brands, [NotNull] string[] vendors)
		{
			// The arrays are cloned so later changes by the caller do not alter this instance.
			_priceGroups = (int[])priceGroups.Clone();
			_brands = (string[])brands.Clone();
			_vendors = (string[])vendors.Clone();
		}

		/// <summary>
		/// The number of price groups. All items will be within a low price group, a high price group, and some
		/// number in between, hence +1.
		/// </summary>
		public int PriceGroupCount { get { return _priceGroups.Length == 0 ? 0 : (_priceGroups.Length + 1); } }

		/// <summary>
		/// The number of brands that this item can be categorized into. Up to 5 brands may be categorized, in addition
		/// to a low price and a high price group.
		/// </summary>
		public int BrandCount { get { return _brands.Length; } }

		/// <summary>
		/// The number of vendors that this item can be categorized into. Up to 5 vendors may be categorized, in addition
		/// to a low price and a high price group.
		/// </summary>
		public int VendorCount { get { return _vendors.Length; } }

		public static void GetRefinedSearchOptionsAsync([NotNull] List<ISearchResultItem> itemList, [CanBeNull] Action<RefinedSearchOptions> onComplete)
		{
			// Runs on a thread-pool thread, and the callback runs there too, so a caller touching
			// the UI must switch back itself.
			System.Threading.Tasks.Task.Factory.StartNew(() =>
			{
				var _ = GetRefinedSearchOptions(itemList);
				if (onComplete != null)
					onComplete(_);
			});
		}

		/// <summary>
		/// Creates a RefinedSearchOptions instance based on a list of search result items.
		/// </summary>
		[NotNull]
		public static RefinedSearchOptions GetRefinedSearchOptions([NotNull] List<ISearchResultItem> itemList)
		{
			// Extract prices to cluster
			var itemPrices = ExtractPriceClusterData(itemList);
			// Calculate means using "nice" values like 20 instead of 18.
			var priceGroups = ConvertClustersToPriceGroups(KMeans.ClusterDataSet(itemPrices.Length >= ItemClusterGroupCount ? ItemClusterGroupCount : itemPrices.Length, itemPrices));
			// Extract attributes (brands, vendors)
			var itemBrands = ExtractBrands(itemList);
			var itemVendors = ExtractVendors(itemList);
			return new RefinedSearchOptions(priceGroups, itemBrands, itemVendors);
		}

		[NotNull]
		private static double[][] ExtractPriceClusterData([NotNull] List<ISearchResultItem> itemList)
		{
			// Remove duplicate prices, troublesome for KMeansClustering
			var filteredItemPrices = new Dictionary<double, double>();
			// The dictionary keeps each distinct price once; the order of the resulting points
			// follows dictionary enumeration.
			for (var i=0; i<itemList.Count; i++)
				filteredItemPrices[itemList[i].Price] = itemList[i].Price;
			var dataPointCount = filteredItemPrices.Count;
			var itemPrices = new double[dataPointCount][];
			var l=0;
			foreach (var dataPoint in filteredItemPrices.Keys)
				itemPrices[l++] = new[] {dataPoint};
			return itemPrices;
		}
		
		/// <summary>
		/// Extract and standardize price grouping.
		/// </summary>
		/// <remarks>
		/// Turns a cluster of four means with the values 49.27, 103.77, 196.05, and 335.25
		/// into 80, 160, and 260 (getting groups by averaging adjacent means).
		/// </remarks>
		[NotNull]
		private static int[] ConvertClustersToPriceGroups([NotNull] List<Cluster> clusters)
		{
			var means = new List<double>();
			for (var i = 0; i < clusters.Count; ++i)
				means.Add(clusters[i].GetClusterMean()[0]);
			means.Sort();
			var priceGroups = new List<int>();
			for (var i = 0; i < means.Count-1; ++i)
			{
				// Round to the nearest 20, e.g. 46.3 --> 40, 3002.3 --> 3000
				var a = means[i]; var b = means[i+1];
				// Rounds the midpoint of two adjacent means to a multiple of 20, e.g. means 49.27
				// and 103.77 give 76.52, 76.52/20 = 3.83, rounded to 4, so 80.
				var adjustedCluster = (int) RoundDoubleAwayFromZero((a + b)/2/20) * 20;
				// Midpoints under 10 round to zero and would make a useless band.
				if (adjustedCluster <= 0) // Ignore zeroes
					continue;
				// Two neighbouring midpoints can round to the same multiple of 20; only
				// consecutive duplicates are dropped, which is enough because the means are
				// sorted.
				if (priceGroups.Count > 0 && priceGroups[priceGroups.Count - 1] == adjustedCluster)
					continue;
				priceGroups.Add(adjustedCluster);
			}
			return priceGroups.ToArray();
		}

		/// <summary>
		/// Extracts the vendors from the search results.
		/// </summary>
		[NotNull]
		private static string[] ExtractVendors([NotNull] List<ISearchResultItem> itemList)
		{
			var filteredVendors = new List<string>();
			for (var i = 0; i < itemList.Count; ++i)
			{
				// Vendor entries marked as a last known price are skipped, matched without regard
				// to case.
				if (!itemList[i].Vendor.IsNullOrEmpty() && !itemList[i].Vendor.ToLower().Contains(" - last known price"))
					filteredVendors.Add(itemList[i].Vendor.Trim());
			}
			// Include the top vendors in the refined options.
			return GetMostCommonNValues(filteredVendors, NumFilteredBrands);
		}

		/// <summary>
		/// Extracts the brands from the search results.
		/// </summary>
		[NotNull]
		private static string[] ExtractBrands([NotNull] List<ISearchResultItem> itemList)
		{
			var filteredBrands = new List<string>();
			for (var i = 0; i < itemList.Count; ++i)
			{
				if (!itemList[i].Manufacturer.IsNullOrEmpty())
					filteredBrands.Add(itemList[i].Manufacturer.Trim());
			}
			// Include the top brands in the refined options.
			return GetMostCommonNValues(filteredBrands, NumFilteredBrands);
		}


		/// <summary>
		/// Get the n-most common strings.
		/// </summary>
		/// <remarks>
		/// Returns the original case, not the lower case version used to hash the values.
		/// </remarks>
		[NotNull]
		private static string[] GetMostCommonNValues([NotNull] IList<string> values, int n)
		{
			var hashValues = new Dictionary<string, KeyValuePair<string, int>>();
			for (var i=0; i<values.Count; i++)
			{
				// Counting is case-insensitive, but the spelling of the first occurrence is what
				// is returned.
				var value = values[i].ToLower();
				if (hashValues.ContainsKey(value))
				{
					var kv = hashValues[value];
					hashValues[value] = new KeyValuePair<string, int>(kv.Key, kv.Value + 1);
				}
				else
					hashValues[value] = new KeyValuePair<string, int>(values[i], 1);
			}
			var valuePairs = new List<KeyValuePair<string, int>>();
			var enumerator = hashValues.GetEnumerator();
			while (enumerator.MoveNext())
				valuePairs.Add(enumerator.Current.Value);
			// Sorted ascending by count and then reversed, so the most frequent come first; how
			// ties are ordered is not defined by this sort.
			valuePairs.Sort((x, y) => x.Value.CompareTo(y.Value));
			valuePairs.Reverse();
			var topValues = new List<string>();
			var j = 0;
			foreach (var valuePair in valuePairs)
			{
				topValues.Add(valuePair.Key);
				// Stops after n values; with fewer distinct values all of them are returned.
				if (++j >= n)
					break;
			}
			return topValues.ToArray();
		}

		private static double RoundDoubleAwayFromZero(double d)
		{
			return Math.Round(d, MidpointRounding.AwayFromZero); 
		}
	}
}
