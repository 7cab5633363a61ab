/*
 * Converts environment names to and from ApplicationEnvironmentEnum and determines the running
 * environment. An explicit override comes first, then a value cached from the first successful
 * FirstTime.ini read, and then Prod when the file cannot be loaded or gives no value.
 */
using System;

namespace Core.Data
{
  public class ApplicationEnvironment
  {
    public const string APPLICATION_ENVIRONMENT_PROD = "Prod";
    public const string APPLICATION_ENVIRONMENT_STAGE = "Stage";
    public const string APPLICATION_ENVIRONMENT_BETA = "Beta";
    public const string APPLICATION_ENVIRONMENT_TEST = "Test";
    public const string APPLICATION_ENVIRONMENT_DEV = "Dev";

    public static ApplicationEnvironmentEnum StringToApplicationEnvironment(string text)
    {
      // Matching is exact and case-sensitive: "Stage" gives Stage, while "stage" or any other text
      // gives Unknown.
      switch (text)
      {
        case APPLICATION_ENVIRONMENT_PROD: return ApplicationEnvironmentEnum.Prod;
        case APPLICATION_ENVIRONMENT_STAGE: return ApplicationEnvironmentEnum.Stage;
        case APPLICATION_ENVIRONMENT_BETA: return ApplicationEnvironmentEnum.Beta;
        case APPLICATION_ENVIRONMENT_TEST: return ApplicationEnvironmentEnum.Test;
        case APPLICATION_ENVIRONMENT_DEV: return ApplicationEnvironmentEnum.Dev;
        default: return ApplicationEnvironmentEnum.Unknown;
      }
    }

    public static string ApplicationEnvironmentToString(ApplicationEnvironmentEnum applicationEnvironment)
    {
      switch (applicationEnvironment)
      {
        case ApplicationEnvironmentEnum.Prod: return APPLICATION_ENVIRONMENT_PROD;
        case ApplicationEnvironmentEnum.Stage: return APPLICATION_ENVIRONMENT_STAGE;
        case ApplicationEnvironmentEnum.Beta: return APPLICATION_ENVIRONMENT_BETA;
        case ApplicationEnvironmentEnum.Test: return APPLICATION_ENVIRONMENT_TEST;
        case ApplicationEnvironmentEnum.Dev: return APPLICATION_ENVIRONMENT_DEV;
        // Unknown and any undefined value map to an empty string.
        default: return String.Empty;
      }
    }

    private static ApplicationEnvironmentEnum _applicationEnvironment = ApplicationEnvironmentEnum.Unknown;
    private static ApplicationEnvironmentEnum _applicationEnvironmentOverride = ApplicationEnvironmentEnum.Unknown;

    public static ApplicationEnvironmentEnum GetApplicationEnvironment()
    {
      // Any override other than Unknown wins without touching the cache. Calling
      // OverrideApplicationEnvironment with Unknown therefore falls back to the cached or file
      // value.
      if (_applicationEnvironmentOverride != ApplicationEnvironmentEnum.Unknown)
        return _applicationEnvironmentOverride;

      // Unknown doubles as the "not read yet" marker. If the ini holds an unrecognized name, the
      // result stays Unknown and the file is read again on every call.
      if (_applicationEnvironment == ApplicationEnvironmentEnum.Unknown)
      {
        // if the value has already been retrieved, then the value that was initially returned
        // is cached and returned
        _applicationEnvironment = GetUncachedApplicationEnvironment();
      }
      return _applicationEnvironment;
    }

    public static ApplicationEnvironmentEnum GetUncachedApplicationEnvironment()
    {
      var firstTimeIni = new FirstTimeIni();

      string error;
      // A failed load or an empty setting falls through to Prod, and the error text is discarded.
      if (firstTimeIni.Load(out error))
      {
        if (!String.IsNullOrEmpty(firstTimeIni.ApplicationEnvironment))
          return StringToApplicationEnvironment(firstTimeIni.ApplicationEnvironment);
      }
      return ApplicationEnvironmentEnum.Prod;
    }

    /// <summary>
    /// As GetUncachedApplicationEnvironment, but reads FirstTime.ini from the given folder (a null
    /// or empty path uses the software core path).
    /// </summary>
    public static ApplicationEnvironmentEnum GetUncachedApplicationEnvironmentFromFirstTimeIniPath(string path)
    {
      var firstTimeIni = new FirstTimeIni();
      string error;
      // Uses the same fallbacks as the parameterless version: Prod unless the load succeeds and
      // yields a non-empty value.
      if (firstTimeIni.Load(string.IsNullOrEmpty(path) ? Paths.SoftwareCorePath : path, out error) && !String.IsNullOrEmpty(firstTimeIni.ApplicationEnvironment))
        return StringToApplicationEnvironment(firstTimeIni.ApplicationEnvironment);
      return ApplicationEnvironmentEnum.Prod;
    }

    public static void OverrideApplicationEnvironment(ApplicationEnvironmentEnum applicationEnvironment)
    {
      _applicationEnvironmentOverride = applicationEnvironment;
    }
  }
}
