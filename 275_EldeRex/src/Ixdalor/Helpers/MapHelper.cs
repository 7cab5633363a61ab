/*
 * Prepares project data for a map and translates map settings. MapPinDataFromEstimateSelectionItem
 * turns an estimate list item into a pin whose color comes from a status-to-color delegate. The
 * layer methods convert between the numeric map type constants 1 to 4 and the localized layer
 * names. The lat/lon helpers treat a zero coordinate as missing. SaveLatLonToTable writes
 * looked-up coordinates back to the estimate record as culture-formatted strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Shared.Data;
using Shared.Models;
using Shared.Res;
using Jalterel.Core.Project;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using ProjectStatus = Ixrerio.Data.ProjDoc.ProjectStatus;

namespace Ixdalor.Helpers
{
	/// <summary>
	/// Plain pin data; the helper treats a Latitude or Longitude of exactly 0 as missing.
	/// </summary>
	public class MapPinData
	{
		public string DisplayName { get; set; }
		public EstimateKeyPlus EstKey { get; set; }
		public string Address { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public float MarkerColor { get; set; }
	}

	public interface IMapHelper
	{
		MapPinData MapPinDataFromEstimateSelectionItem(EstimateSelectionItem estimate);
		string[] GetMapLayerStrings();
		int GetMapLayerStringsIndexFromMapTypeConstant(int mapTypeConstant);
		int GetMapTypeConstantFromMapLayerString(string mapLayerString);
		bool HasLatLon(MapPinData mapPinData);
		bool ShouldLookupLatLon(MapPinData mapPinData);
		bool ShouldShowProjectOnMap(EstimatePrimaryKey estKey);
		void SaveLatLonToTable(double lat, double lon, EstimatePrimaryKey estKey, IEstimate estimateTable, CultureInfo culture);
	}

	public class MapHelper : IMapHelper
	{
		/// <summary>
		/// Pin color used when no status-to-color delegate was given.
		/// </summary>
		private const float DefaultPinColor = 2;

		/// <summary>
		/// The layer list order differs from these values: Hybrid (4) is at index 2 and Terrain (3)
		/// is at index 3.
		/// </summary>
		private const int MapTypeNormal = 1;
		private const int MapTypeSatellite = 2;
		private const int MapTypeTerrain = 3;
		private const int MapTypeHybrid = 4;

		private readonly Func<ProjectStatus, float> _statusToColorDelegate;

		/// <summary>
		/// Builds a new list on each access from the current resource strings.
		/// </summary>
		private List<string> MapLayerStrings => new List<string> { RS.NORMAL, RS.SATELLITE, RS.SATELLITE_WITH_STREETS, RS.TERRAIN };

		public MapHelper(Func<ProjectStatus, float> statusToColorDelegate)
		{
			_statusToColorDelegate = statusToColorDelegate;
		}

		/// <summary>
		/// MarkerColor falls back to DefaultPinColor when the delegate is null.
		/// </summary>
		public MapPinData MapPinDataFromEstimateSelectionItem(EstimateSelectionItem estimate)
		{
			var estimateProject = new EstimateProjectListDisplayItem(new ProjectListItem(estimate));
			return new MapPinData
			{
				DisplayName = estimateProject.ProjectName,
				EstKey = estimateProject.ToKeyPlus(),
				Address = estimateProject.PrimaryAddress,
				Latitude = estimateProject.PrimaryAddressLatitude,
				Longitude = estimateProject.PrimaryAddressLongitude,
				MarkerColor = _statusToColorDelegate?.Invoke(estimateProject.ProjectStatus) ?? DefaultPinColor
			};
		}

		public string[] GetMapLayerStrings() => MapLayerStrings.ToArray();

		/// <summary>
		/// For example, 4 maps to the index of SATELLITE_WITH_STREETS, which is 2; any value
		/// outside 1 to 4 gives -1.
		/// </summary>
		public int GetMapLayerStringsIndexFromMapTypeConstant(int mapTypeConstant)
		{
			switch (mapTypeConstant)
			{
				case MapTypeNormal:
					return MapLayerStrings.IndexOf(RS.NORMAL);
				case MapTypeSatellite:
					return MapLayerStrings.IndexOf(RS.SATELLITE);
				case MapTypeTerrain:
					return MapLayerStrings.IndexOf(RS.TERRAIN);
				case MapTypeHybrid:
					return MapLayerStrings.IndexOf(RS.SATELLITE_WITH_STREETS);
				default:
					return -1;
			}
		}

		/// <summary>
		/// Any string that matches none of the three checks, including null and RS.NORMAL, maps to
		/// Normal (1).
		/// </summary>
		public int GetMapTypeConstantFromMapLayerString(string mapLayerString)
		{
			if (mapLayerString == RS.SATELLITE) return MapTypeSatellite;
			if (mapLayerString == RS.SATELLITE_WITH_STREETS) return MapTypeHybrid;
			if (mapLayerString == RS.TERRAIN) return MapTypeTerrain;
			return MapTypeNormal;
		}

		/// <summary>
		/// Both coordinates must be non-zero; a point exactly on the equator or prime meridian
		/// counts as having no location.
		/// </summary>
		public bool HasLatLon(MapPinData mapPinData) => mapPinData.Latitude != 0 && mapPinData.Longitude != 0;

		/// <summary>
		/// A lookup is needed only when an address exists and at least one coordinate is zero.
		/// </summary>
		public bool ShouldLookupLatLon(MapPinData mapPinData) =>
			!string.IsNullOrEmpty(mapPinData.Address) && (mapPinData.Latitude == 0 || mapPinData.Longitude == 0);

		public bool ShouldShowProjectOnMap(EstimatePrimaryKey estKey) => ProjectProperties.GetIsShowingOnMap(estKey);

		/// <summary>
		/// Returns without writing when no record exists for the key. Coordinates are stored as
		/// text in the given culture, so 45.5 under a comma-decimal culture becomes "45,5".
		/// </summary>
		public void SaveLatLonToTable(double lat, double lon, EstimatePrimaryKey estKey, IEstimate estimateTable, CultureInfo culture)
		{
			estimateTable.Get(estKey, out var estimateRecord);
			if (estimateRecord == null)
			{
				return;
			}

			estimateRecord.PrimaryAddress.Latitude = lat.ToString(culture);
			estimateRecord.PrimaryAddress.Longitude = lon.ToString(culture);
			estimateTable.UpdateRec(estKey, estimateRecord);
		}
	}
}
