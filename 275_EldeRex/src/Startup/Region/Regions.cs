/*
 * Builds the fixed table of selectable regions and converts between display names, culture codes
 * and application regions.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Shared.Res;
using Shared.Util;
using Jalterel.Core.Project;
using ApplicationRegionEnum = Core.Data.ApplicationRegionEnum;

namespace EldeRex.Startup.Region
{
	public class Regions
	{
		private enum RegionId
		{
			NorthAmerica,
			Europe,
			Australia,
			NewZealand
		}

		/// <summary>
		/// Builds a fresh list on each read, so callers can change it without touching the table.
		/// </summary>
		public List<string> DisplayNames => new List<string>(_regions.Select(arg => arg.Value.DisplayName));

		/// <summary>
		/// Keyed by the private id, so two entries can share an application region.
		/// </summary>
		private readonly Dictionary<RegionId, Region> _regions = new Dictionary<RegionId, Region>();

		public Regions()
		{
			AddRegion(RegionId.NorthAmerica, RS.NORTH_AMERICA, ApplicationRegionEnum.NorthAmerica);
			AddRegion(RegionId.Europe, RS.EUROPE, ApplicationRegionEnum.Europe);
			// Australia and New Zealand both map to ApplicationRegionEnum.Australia, so they differ
			// only in display name.
			AddRegion(RegionId.Australia, RS.COUNTRY_AUSTRALIA, ApplicationRegionEnum.Australia);
			AddRegion(RegionId.NewZealand, RS.COUNTRY_NEWZEALAND, ApplicationRegionEnum.Australia);
		}

		/// <summary>
		/// Australia maps to New Zealand only for "en-NZ"; any other code gives Australia.
		/// </summary>
		RegionId GetRegionIdFromApplicationRegionAndCountryCode(ApplicationRegionEnum applicationRegion, string countryCode) =>
			applicationRegion == ApplicationRegionEnum.NorthAmerica ? RegionId.NorthAmerica :
			applicationRegion == ApplicationRegionEnum.Australia ? (countryCode == "en-NZ" ? RegionId.NewZealand : RegionId.Australia) : RegionId.Europe;

		public string GetRegionDisplayName(string countryCode)
		{
			// A code longer than three characters is cut after its first three, so "en-NZ" gives
			// "NZ". An empty or short code falls back to "UK" when RegionUtil.IsGlobal and to "US"
			// otherwise. The full code is still passed on below, and that is what tells New
			// Zealand apart.
			var appRegion = Core.Data.Language.GetAppRegionFromCultureCountry(!string.IsNullOrWhiteSpace(countryCode) && countryCode.Length > 3 ? countryCode.Substring(3) : RegionUtil.IsGlobal ? "UK" : "US");
			return _regions[GetRegionIdFromApplicationRegionAndCountryCode(appRegion, countryCode)].DisplayName;
		}

		public ApplicationRegionEnum DisplayNameToApplicationRegion(string displayName)
		{
			// Returns the region of the first entry whose display name matches exactly.
			return _regions.Select(arg => arg.Value).FirstOrDefault(arg => arg.DisplayName == displayName).ApplicationRegion;
		}

		private void AddRegion(RegionId id, string displayName, ApplicationRegionEnum applicationRegion, params string[] countryCodes)
		{
			var region = new Region(displayName, applicationRegion);
			_regions.Add(id, region);
		}
	}
}
