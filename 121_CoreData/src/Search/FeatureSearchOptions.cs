/*
 * Holds search options for a feature-filtered product search, adding to the base options a list of
 * description/value filter pairs. The pairs can be flattened into one string and rebuilt from it.
 * They take part in equality but not in the hash or in the binary form. Whether a cached result
 * may be used depends on the hierarchy level, the price range and the filters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Core.Sys;

namespace Core.Data.Search
{
	[DataContract]
	[Serializable]
	public class FeatureSearchOptions : SearchOptionsBase, IEquatable<FeatureSearchOptions>
	{
		private const string SEPARATOR = "|||";

		[CanBeNull]
		public List<FeatureFilterTuple> FeatureFilters { get; set; }
		public decimal CurrentHierarchyLevel { get; set; }
		public bool ShowOnlyActive { get; set; }

		/// <summary>
		/// Matching by brand, restricts results to match a brand or not.
		/// </summary>
		public bool? MatchByBrand { get; set; } //used if true

		public bool MatchByBrandFamily { get; set; } //used if true
		
		/// <summary>
		/// SearchDepartments starts as "*" here, where the base would otherwise return an empty
		/// string.
		/// </summary>
		public FeatureSearchOptions()
		{
			SearchString = "";
			SearchDepartments = "*";
		}

		protected override bool ShouldCheckCache()
		{
			// The cache is checked only for a top-level search: hierarchy level 0 or the contents
			// group id for CountryType, both price bounds 0, and no filters. Any other case falls
			// through to false below.
			if (CurrentHierarchyLevel == 0.0M || CurrentHierarchyLevel == SearchResultItem.GetContentsGroupId(CountryType))
				if (BeginPriceRange == 0.0M && EndPriceRange == 0.0M)
					return (FeatureFilters == null || FeatureFilters.Count == 0);

			return false;
		}

		[NotNull]
		public string UrlEncodeFeatureFilter()
		{
			if (FeatureFilters == null)
				return "";

			var tuples = new List<string>();
			foreach (var tuple in FeatureFilters)
			{
				tuples.Add(tuple.Description);
				tuples.Add(tuple.Value);
			}

			// Descriptions and values alternate in one flat list. For example, filters (Color,
			// Red) and (Size, L) give Color|||Red|||Size|||L.
			return String.Join(SEPARATOR, tuples.ToArray());
		}

		public void UrlDecodeFeatureFilter([CanBeNull] string encoded)
		{
			if (string.IsNullOrEmpty(encoded))
			{
				FeatureFilters = null;
				return;
			}

			var tuples = encoded.Split(new string[] { SEPARATOR }, StringSplitOptions.None);
			if (tuples.Length == 0)
			{
				FeatureFilters = null;
				return;
			}

			var parsed = new List<FeatureFilterTuple>();
			// Pairs are read two at a time, and a trailing lone element is dropped, so A|||B|||C
			// yields only the pair (A, B).
			for (int i = 0; i + 1 < tuples.Length; i += 2)
			{
				parsed.Add(new FeatureFilterTuple(tuples[i], tuples[i + 1]));

			}
			FeatureFilters = parsed;
			return;
		}

		public override string ToString()
		{
			StringBuilder b = new StringBuilder("");
			b.AppendFormat("({0})", SearchString);
			b.AppendFormat(", category={0}", SearchCategory);
			b.AppendFormat(", selector={0}", SearchSelector);

			if (FeatureFilters != null && FeatureFilters.Count > 0)
			{
				var tuples = new List<string>(FeatureFilters.Count);
				foreach (var ftuple in FeatureFilters)
				{
					tuples.Add(string.Format("{0}:{1}", ftuple.Description, ftuple.Value));
				}
				b.AppendFormat(", filtered on features = {0}", String.Join(" and ", tuples.ToArray()));
			}


			if (!string.IsNullOrEmpty(ProfileCode)) b.AppendFormat(", profile={0}", ProfileCode);

			return b.ToString();
		}

		public override bool Equals(object obj)
		{
			var other = obj as FeatureSearchOptions;
			return (other != null) && Equals(other);
		}

		/// <summary>
		/// Filters are compared in order by Description and Value, and a null list equals an empty
		/// one. Price range, hierarchy level and the brand flags are not compared.
		/// </summary>
		public bool Equals([NotNull] FeatureSearchOptions other)
		{
			bool eq = (SearchString == other.SearchString) && (SearchCategory == other.SearchCategory);
			if (eq)
			{
				if (FeatureFilters == null)
					eq = (other.FeatureFilters == null || other.FeatureFilters.Count == 0);
				else if (other.FeatureFilters == null)
					eq = (FeatureFilters.Count == 0);
				else if (FeatureFilters.Count != other.FeatureFilters.Count)
					eq = false;
				else
				{
					var thisIt = FeatureFilters.GetEnumerator();
					var otherIt = other.FeatureFilters.GetEnumerator();

					while (thisIt.MoveNext() && otherIt.MoveNext())
					{
						// Two null entries count as equal; a single null entry makes the lists
						// unequal.
						if (thisIt.Current != null || otherIt.Current != null)
						{
							if (thisIt.Current == null || otherIt.Current == null) { eq = false; break; }
							eq = eq && (thisIt.Current.Description == otherIt.Current.Description)
								&& (thisIt.Current.Value == otherIt.Current.Value);
						}
					}
				}
			}
			eq = eq && (ProfileCode == other.ProfileCode);

			return eq;
		}

		public class FeatureFilterTuple
		{
			public string Description;
			public string Value;
			public FeatureFilterTuple(string desc, string val) { Description = desc; Value = val; }
		}

		public override int GetHashCode()
		{
			// Hashes only fields that Equals compares.
			int hashCode = (SearchString != null ? SearchString.GetHashCode() : 0);
			// Each step multiplies by 397 before the XOR, so swapping the category and profile
			// strings changes the hash.
			hashCode = (hashCode * 397) ^ (SearchCategory != null ? SearchCategory.GetHashCode() : 0);
			hashCode = (hashCode * 397) ^ (ProfileCode != null ? ProfileCode.GetHashCode() : 0);
			return hashCode;
		}

		/// <summary>
		/// Deserialize must read these four values in this same order; the filters and the profile
		/// code are not written.
		/// </summary>
		public override void Serialize([NotNull] BinaryWriter writer)
		{
			writer.Write(SearchString);
			writer.Write(SearchCategory, canBeNull: true);
			writer.Write(BeginPriceRange);
			writer.Write(EndPriceRange);
		}

		public override void Deserialize([NotNull] BinaryReader reader)
		{
			SearchString = reader.ReadString();
			SearchCategory = reader.ReadString(canBeNull: true);
			BeginPriceRange = reader.ReadDecimal();
			EndPriceRange = reader.ReadDecimal();
		}
	}
}
