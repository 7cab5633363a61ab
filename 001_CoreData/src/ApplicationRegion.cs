/*
 * Works out which region the application belongs to, going from the most explicit source to the
 * least. GetApplicationRegion returns an override if one is set, otherwise a cached value,
 * otherwise a fresh lookup. That lookup tries the first-time ini file, then the registry Region
 * key, then the machine's geographic location. Each fallback also catches exceptions from the step
 * before it, so a failing ini load or registry read still produces a region.
 */
using System;
using Core.Sys;
using Core.Sys.NoRes;
using Jalterel.Core.Project;

namespace Core.Data {
  public class ApplicationRegion {
    private static ApplicationRegionEnum _applicationRegion = ApplicationRegionEnum.Unknown;
    private static ApplicationRegionEnum _applicationRegionOverride = ApplicationRegionEnum.Unknown;

    public static ApplicationRegionEnum StringToApplicationRegion(string text) {
      switch (text) {
        case "NorthAmerica": return ApplicationRegionEnum.NorthAmerica;
        case "Europe": return ApplicationRegionEnum.Europe;
        case "Australia": return ApplicationRegionEnum.Australia;
        default: return ApplicationRegionEnum.Unknown;
      }
    }

    /// <summary>
    /// Registry keys use short codes: G0 is North America, G1 Europe and G2 Australia;
    /// ApplicationRegionToKey is the exact inverse and gives an empty string for Unknown.
    /// </summary>
    public static ApplicationRegionEnum KeyToApplicationRegion(string text) {
      switch (text) {
        case "G0": return ApplicationRegionEnum.NorthAmerica;
        case "G1": return ApplicationRegionEnum.Europe;
        case "G2": return ApplicationRegionEnum.Australia;
        default: return ApplicationRegionEnum.Unknown;
      }
    }

    public static string ApplicationRegionToKey(ApplicationRegionEnum applicationRegion) {
      switch (applicationRegion) {
        case ApplicationRegionEnum.NorthAmerica: return "G0";
        case ApplicationRegionEnum.Europe: return "G1";
        case ApplicationRegionEnum.Australia: return "G2";
        default: return string.Empty;
      }
    }

    public static ApplicationRegionEnum GetApplicationRegion() {
      if (_applicationRegionOverride != ApplicationRegionEnum.Unknown)
        return _applicationRegionOverride;

      // Only a known region is cached; if the lookup returns Unknown, as with an unrecognized ini
      // value, the next call repeats it.
      if (_applicationRegion == ApplicationRegionEnum.Unknown)
        _applicationRegion = ApplicationRegion.GetUncachedApplicationRegion();

      return _applicationRegion;
    }

    public static ApplicationRegionEnum GetUncachedApplicationRegion() {
      return GetUncachedApplicationRegionFromFirstTimeIniPath(null);
    }

    public static ApplicationRegionEnum TryGetApplicationRegionFromRegistry() {
      try {
        string key = Registry.GetRegistryValue("", "Region");
        if (!String.IsNullOrEmpty(key))
          return ApplicationRegion.KeyToApplicationRegion(key);
        return GetApplicationRegionFromLocation();
      } catch {
        return GetApplicationRegionFromLocation();
      }
    }

    public static ApplicationRegionEnum GetUncachedApplicationRegionFromFirstTimeIniPath([CanBeNull] string path = null) {
      try {
        FirstTimeIni ini = new FirstTimeIni();
        string error;
        // An ini value that is present but is not one of the three names returns Unknown directly
        // instead of falling through to the registry.
        if ((String.IsNullOrEmpty(path) ? ini.Load(Paths.SoftwareCorePath, out error) : ini.Load(path, out error)) && !string.IsNullOrEmpty(ini.ApplicationRegion))
          return ApplicationRegion.StringToApplicationRegion(ini.ApplicationRegion);
        return TryGetApplicationRegionFromRegistry();
      } catch {
        return TryGetApplicationRegionFromRegistry();
      }
    }

    public static void OverrideApplicationRegion(ApplicationRegionEnum applicationRegion) {
      _applicationRegionOverride = applicationRegion;
    }

    public static ApplicationRegionEnum GetApplicationRegionFromLocation() {
      // Any location not listed, including one that cannot be resolved, maps to Europe.
      switch (SysRegion.GetGeoID()) {
        case GeoID.CA: // Canada
        case GeoID.MX: // Mexico
        case GeoID.US: // United States
          return ApplicationRegionEnum.NorthAmerica;
        case GeoID.AU: // Australia
        case GeoID.NZ: // New Zealand
          return ApplicationRegionEnum.Australia;
      }
      return ApplicationRegionEnum.Europe;
    }
  }
}
