/*
 * Keeps the start and target versions of a running service pack as registry values and ties them
 * to the lock file. SetTargetVersion records the current version as the start, then the target,
 * then sets the lock. Clear removes both values and the lock. A service pack counts as running
 * while the target value exists. Registry errors are swallowed.
 */
namespace Core.Data
{
  using Sys;

  public class ServicePackData
  {
    #region Constants

    private const string REG_SP_START = "ServicePackStart";
    private const string REG_SP_TARGET = "ServicePackTarget";

    #endregion

    #region Properties

    public static bool IsServicePacking
    {
      get { return Core.Sys.Registry.GetRegistryValue(null, REG_SP_TARGET) != null; }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// A failed write is ignored and leaves any earlier value in place.
    /// </summary>
    private static void TrySet(string key, string value)
    {
      try
      {
        Core.Sys.Registry.SetRegistryValue(null, key, value);
      }
      catch
      {
      }
    }

    /// <summary>
    /// An error gives null, the same as a missing value.
    /// </summary>
    private static string TryGet(string key)
    {
      try
      {
        return Core.Sys.Registry.GetRegistryValue(null, key);
      }
      catch
      {
      }
      return null;
    }

    private static void TryDelete(string key)
    {
      try
      {
        Core.Sys.Registry.DeleteRegistryValue(null, key);
      }
      catch
      {
      }
    }

    #endregion

    #region Public Methods

    public static void SetTargetVersion(string targetVersion)
    {
      TrySet(REG_SP_START, VersionData.CurrentVersionActualValue);
      TrySet(REG_SP_TARGET, targetVersion);

      ServicePackLock.Set();
    }

    public static string GetTargetVersion()
    {
      return TryGet(REG_SP_TARGET);
    }

    public static string GetStartVersion()
    {
      return TryGet(REG_SP_START);
    }

    /// <summary>
    /// Compares the current version with the stored target, which is null after Clear.
    /// </summary>
    public static int CompareCurrentToTarget()
    {
      var target = GetTargetVersion();
      return VersionData.CompareVersions(VersionData.CurrentVersionActualValue, target);
    }

    public static int CompareCurrentToStart()
    {
      var start = GetStartVersion();
      return VersionData.CompareVersions(VersionData.CurrentVersionActualValue, start);
    }

    public static void Clear()
    {
      TryDelete(REG_SP_START);
      TryDelete(REG_SP_TARGET);

      ServicePackLock.Clear();
    }

    #endregion
  }
}
