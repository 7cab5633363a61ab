/*
 * Describes a transfer target as a general part and an optional specific part. It is either a
 * directory split into its parent and folder name, or a database with an optional profile. Key
 * joins the two parts for conflict-action lookups.
 */
using Core.Sys;
using System.IO;
using Core.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.DataTransfer
{
public class TargetString
    {
    /// <summary>
    /// A folder, the "root" of everything, or a ClaimDoc database.
    /// </summary>
    [NotNull]
    public string General { get; private set; }
    /// <summary>
    /// A ProjDoc folder or a specific ClaimDoc profile. null for the "root" folder, or an empty ClaimDoc profile.
    /// </summary>
    [CanBeNull]
    public string Specific { get; private set; }

    [CanBeNull]
    public string GeneralType { get; private set; }
    [CanBeNull]
    public string SpecificType { get; private set; }
    [CanBeNull]
    public string GeneralTypeAll { get; private set; }
    [CanBeNull]
    public string SpecificTypeAll { get; private set; }

    /// <summary>
    /// Leaves every property null; ConflictActions uses such an instance as the all-targets
    /// wildcard.
    /// </summary>
    public TargetString()
      {
      }

    public TargetString([NotNull] string path)
      {
      var dir = new DirectoryInfo(path);

      GeneralType = RS.DIRECTORY;
      GeneralTypeAll = RS.ALL_DIRECTORIES;

      // A root such as C:\ has no parent, so it becomes General alone, while C:\Data\Proj gives
      // General C:\Data and Specific Proj.
      if (dir.Parent == null)
        {
        General = dir.FullName;
        return;
        }

      General = dir.Parent.FullName;
      SpecificType = RS.FOLDER;
      SpecificTypeAll = RS.ALL_FOLDERS;
      Specific = dir.Name;
      }

    public TargetString(string database, [CanBeNull] string profileName)
      {
      GeneralType = RS.DATABASE;
      GeneralTypeAll = RS.ALL_DATABASES;
      General = database;

      // A null or empty profile leaves Specific and its type labels null.
      if (!string.IsNullOrEmpty(profileName))
        {
        SpecificType = RS.GLOBAL_PROFILE;
        SpecificTypeAll = RS.ALL_PROFILES;
        Specific = Language.GetTranslatedProfileName(profileName);
        }
      }

    public string Key
      {
      // Missing parts become "<null>" so that the key is never null.
      get { return (General ?? "<null>") + "|" + (Specific ?? "<null>"); }
      }

    }
}
