/*
 * Decides which deployment environment the application runs in. GetApplicationEnvironment checks
 * an override first, then the registry Environment value, then the first-time ini file, with Prod
 * as the last default. The string mapping is exact and case-sensitive.
 */
using System;
using Core.Sys;
using Core.Sys.NoRes;
using Jalterel.Core.Project;

namespace Core.Data {
  public class ApplicationEnvironment {
    private static ApplicationEnvironmentEnum _applicationEnvironment = ApplicationEnvironmentEnum.Unknown;
    private static ApplicationEnvironmentEnum _applicationEnvironmentOverride = ApplicationEnvironmentEnum.Unknown;

    public static ApplicationEnvironmentEnum StringToApplicationEnvironment(string text) {
      switch (text) {
        case "Prod": return ApplicationEnvironmentEnum.Prod;
        case "Stage": return ApplicationEnvironmentEnum.Stage;
        case "Beta": return ApplicationEnvironmentEnum.Beta;
        case "Test": return ApplicationEnvironmentEnum.Test;
        case "Dev": return ApplicationEnvironmentEnum.Dev;
        default: return ApplicationEnvironmentEnum.Unknown;
      }
    }

    public static string ApplicationEnvironmentToString(ApplicationEnvironmentEnum applicationEnvironment) {
      switch (applicationEnvironment) {
        case ApplicationEnvironmentEnum.Prod: return "Prod";
        case ApplicationEnvironmentEnum.Stage: return "Stage";
        case ApplicationEnvironmentEnum.Beta: return "Beta";
        case ApplicationEnvironmentEnum.Test: return "Test";
        case ApplicationEnvironmentEnum.Dev: return "Dev";
        default: return string.Empty;
      }
    }

    /// <summary>
    /// Without an override, the registry is read on every call and a nonblank value replaces the
    /// cached result. The ini file is consulted only while the result is still Unknown, for example
    /// when the registry holds "beta" in lower case.
    /// </summary>
    public static ApplicationEnvironmentEnum GetApplicationEnvironment() {
      if (_applicationEnvironmentOverride != ApplicationEnvironmentEnum.Unknown)
        return _applicationEnvironmentOverride;

      string env = Registry.GetRegistryValue("", "Environment") ?? string.Empty;
      if (!string.IsNullOrWhiteSpace(env)) 
        _applicationEnvironment = ApplicationEnvironment.StringToApplicationEnvironment(env);
      if (_applicationEnvironment == ApplicationEnvironmentEnum.Unknown)
        _applicationEnvironment = GetUncachedApplicationEnvironmentFromFirstTimeIniPath(null);
      return _applicationEnvironment;
    }

    public static ApplicationEnvironmentEnum GetUncachedApplicationEnvironmentFromFirstTimeIniPath([CanBeNull] string path) {
      FirstTimeIni ini = new FirstTimeIni();
      string error;
      // A null or empty path falls back to Paths.SoftwareCorePath; a failed load or an empty value
      // yields Prod, but an unrecognized value such as "QA" yields Unknown.
      if ((string.IsNullOrEmpty(path) ? ini.Load(Paths.SoftwareCorePath, out error) : ini.Load(path, out error)) && !string.IsNullOrEmpty(ini.ApplicationEnvironment))
        return ApplicationEnvironment.StringToApplicationEnvironment(ini.ApplicationEnvironment);
      return ApplicationEnvironmentEnum.Prod;
    }

    /// <summary>
    /// Passing Unknown clears the override, because GetApplicationEnvironment ignores an Unknown
    /// override.
    /// </summary>
    public static void OverrideApplicationEnvironment(ApplicationEnvironmentEnum applicationEnvironment) {
      _applicationEnvironmentOverride = applicationEnvironment;
    }
  }
}
