/*
 * Locates the base_reg.ini file and reads the base registry and base install settings from it.
 * GetBaseRegistry and GetBaseInstall pass a section and key to GetValue, which first resolves the
 * directory with FindPath. FindPath uses the caller's directory if the file is there, and
 * otherwise the directory of this assembly. The file is then read through the IniFile base, which
 * is constructed on the combined file path.
 */
using System.IO;
using System.Reflection;

namespace Core.Sys
{
  public class BaseRegIni : IniFile
  {
    internal const string BASE_REG_FILENAME = "base_reg.ini";
    internal const string SECTION_BASE_REGISTRY = "BASE_REGISTRY_SEC";
    internal const string SECTION_BASE_INSTALL = "BASE_INSTALL_SEC";

    internal const string KEY_BASE_REGISTRY = "BASE_REGISTRY_KEY";
    internal const string KEY_BASE_INSTALL = "BASE_INSTALL_KEY";

    public BaseRegIni(string path) : base(GetFilename(path))
    {
    }

    public static string GetFilename(string path)
    {
      return Path.Combine(path, BASE_REG_FILENAME);
    }

    /// <summary>
    /// Any exception from the checks, such as one caused by an invalid path, is reported as false
    /// rather than thrown.
    /// </summary>
    internal static bool FileExistsInPath(string path)
    {
      try
      {
        if(string.IsNullOrWhiteSpace(path) || !Directory.Exists(path))
          return false;
        return File.Exists(Path.Combine(path, BASE_REG_FILENAME));
      }
      catch
      {
        return false;
      }
    }

    internal static bool GetCurrentPath(out string path)
    {
      try
      {
        var assInfo = SysFile.GetAssemblyFile(typeof(BaseRegIni).Assembly);
        path = assInfo.DirectoryName;
        return true;
      }
      catch
      {
        path = null;
        return false;
      }
    }

    /// <summary>
    /// On the fallback path the caller's path is overwritten with the assembly directory, or with
    /// null if that lookup throws, even when the file is not found there.
    /// </summary>
    internal static bool FindPath(ref string path, out string reason)
    {
      if(FileExistsInPath(path))
      {
        reason = null;
        return true;
      }

      // Try from assembly
      if(GetCurrentPath(out path) && FileExistsInPath(path))
      {
        reason = null;
        return true;
      }

      reason = string.Format("Could not locate file '{0}'", BASE_REG_FILENAME);
      return false;
    }

    private static bool GetValue(string path, string section, string key, out string value, out string reason)
    {
      if(!FindPath(ref path, out reason))
      {
        value = null;
        return false;
      }

      // value starts as an empty string because the reader takes it by ref.
      value = string.Empty;
      var reader = new BaseRegIni(path);
      if(!reader.GetValue(section, key, ref value, out reason))
        return false;

      reason = null;
      return true;
    }

    public static bool GetBaseRegistry(string path, out string value, out string reason)
    {
      return GetValue(path, SECTION_BASE_REGISTRY, KEY_BASE_REGISTRY, out value, out reason);
    }

    public static bool GetBaseInstall(string path, out string value, out string reason)
    {
      return GetValue(path, SECTION_BASE_INSTALL, KEY_BASE_INSTALL, out value, out reason);
    }
  }
}
