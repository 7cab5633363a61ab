/*
 * Exposes version numbers from two build-info objects: one for the current product, and one fixed
 * to the online product that supplies the database versions.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;

namespace Core.Data {
  public class BuildNo {
    /// <summary>
    /// The online product is used whenever BuildType.Online is not Unknown; otherwise the product
    /// from BuildType is used.
    /// </summary>
    public static readonly ResourceBuildInfo ResourceBuildInfo = new ResourceBuildInfo(BuildType.Online != BuildOnlineEnum.Unknown ? BuildProductEnum.Online : BuildType.Product);
    public static readonly ResourceBuildInfo OnlineResourceBuildInfo = new ResourceBuildInfo(BuildProductEnum.Online);
    static int? _minorVersionOverride = null;

    public static string EXE_VERSION {
      get {
        InitializeValues();
        return ResourceBuildInfo.ExeVersion;
      }
    }

    public static int MAJOR_VERSION {
      get {
        InitializeValues();
        return ResourceBuildInfo.MajorVersion;
      }
    }

    public static int DB_MAJOR_VERSION {
      get { return OnlineResourceBuildInfo.MajorVersion; }
    }

    public static int DB_MINOR_VERSION {
      get { return OnlineResourceBuildInfo.MinorVersion; }
    }

    public static string DB_BASE_MINOR_VERSION {
      get { return OnlineResourceBuildInfo.BaseMinorVersion; }
    }

    private static void InitializeValues() {
      // Applies DebugMode.CodeVersion as the minor version only once; after that
      // _minorVersionOverride has a value and later calls do nothing. The DB versions come from
      // OnlineResourceBuildInfo and never see this override.
      if (!_minorVersionOverride.HasValue && DebugMode.CodeVersion.HasValue) {
        _minorVersionOverride = DebugMode.CodeVersion;
        ResourceBuildInfo.SetMinor(_minorVersionOverride.Value);
      }
    }
  }
}
