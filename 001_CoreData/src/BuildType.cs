using System;
using System.Collections.Generic;
using Core.Sys;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;

namespace Core.Data {
  public class BuildType {
    /// <summary>
    /// Maps licensed product ids to build products; only these two ids are known here.
    /// </summary>
    public static readonly Dictionary<int, BuildProductEnum> LicensedProductIDs = new Dictionary<int, BuildProductEnum>
    {{(int)MacvTable.ProductIds.XiRemodeler, BuildProductEnum.Remodeler}, 
     {(int)MacvTable.ProductIds.Jalterel,   BuildProductEnum.JalterelTPL}
    };

    static bool _isPortalMode = false;
    public static bool IsPortalMode {
      get {
        return _isPortalMode;
      }
    }

    static BuildProductEnum _product = BuildProductEnum.Unknown;
    public static BuildProductEnum Product {
      get {
        // In portal mode the product is always JalterelTPL, and both the cache and any override
        // are bypassed.
        if (IsPortalMode)
          return BuildProductEnum.JalterelTPL;

        if (_product == BuildProductEnum.Unknown)
          _product = GetUncachedProduct(null);

        // Throws only if the lookup could not decide a product, but GetUncachedProduct never
        // returns Unknown.
        if (_product == BuildProductEnum.Unknown)
          throw new Exception("Product must be set at the beginning of the life of the program");

        return _product;
      }
    }

    /// <summary>
    /// The path argument is not used; the result depends only on the region, with North America
    /// mapped to JalterelTPL and every other region to International.
    /// </summary>
    public static BuildProductEnum GetUncachedProduct(string baseRegIniPath) {
      var product = BuildProductEnum.Unknown;

      if (ApplicationRegion.GetUncachedApplicationRegionFromFirstTimeIniPath(null) == ApplicationRegionEnum.NorthAmerica)
        product = BuildProductEnum.JalterelTPL;
      else
        product = BuildProductEnum.International;

      return product;
    }

    static BuildOnlineEnum _online = BuildOnlineEnum.Unknown;
    public static BuildOnlineEnum Online {
        get { return _online; }
    }

    /// <summary>
    /// Writes the cache directly, so later reads of Product return this value unless portal mode is
    /// on.
    /// </summary>
    public static void UtilityApplicationOverrideProduct(BuildProductEnum product) {
      _product = product;
    }

    static bool _isEldaVio;

    public static bool IsEldaVio {
      get { return _isEldaVio; }
    }

    static InstanceType _instanceType = InstanceType.Unknown;
    public static bool IsRemodeler(BuildProductEnum buildProduct) {
      return (buildProduct == BuildProductEnum.Remodeler);
    }
  }
}
