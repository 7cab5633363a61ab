/*
 * Backs a user-licenses dialog, keeping the core state, flags for saved changes and programmatic
 * updates, and the allowed license count. GetUsersWithLicenses reads the config document, then the
 * license document for the current application, and returns the user IDs from its license
 * assignments. TotalLicenses is only filled by that call, so it must run before the count is read.
 */
namespace Core.MP.XactNet.Model
{
  using Core.Data;
  using Core.Interface.ITables;
  using Core.Sys;

  public class UserLicensesDialogModel : IModel
  {
    #region -- Properties --
    public bool ChangesSaved { get; set; }

    [ NotNull ]
    internal ICoreState CoreState { get; private set; }

    [ NotNull ]
    public LicenseCount TotalLicenses { get; private set; }

    public bool ProgramaticUpdate { get; set; }
    #endregion -- Properties --

    #region -- Constructor --
    public UserLicensesDialogModel( [ NotNull ] ICoreState coreState )
    {
      this.ProgramaticUpdate = false;
      this.ChangesSaved = false;
      this.CoreState = coreState;
    } 
    #endregion -- Constructor --

    #region -- Methods --
    [ NotNull ]
    public SysDictionary<string> GetUsersWithLicenses()
    {
      return this.GetUsersWithLicenses(this.CoreState);
    }

    [ NotNull ]
    private SysDictionary<string> GetUsersWithLicenses( [ NotNull ] ICoreState coreState )
    {
      // Reset first, so a failed lookup leaves a zero count rather than one from an earlier call;
      // either early return below gives an empty dictionary.
      this.TotalLicenses = LicenseCount.Zero;
      SysDictionary<string> list = new SysDictionary<string>();

      ConfigDoc config;

      if (!coreState.CoreTables.Config.Get(out config))
      {
        return list;
      }

      LicenseDoc licenseDoc;

      if (!config.Licenses.Get(coreState.Application, out licenseDoc))
      {
        return list;
      }

      this.TotalLicenses = licenseDoc.Allowed;
      AddLicenseAssignmentsToList(licenseDoc, list);

      return list;
    }

    /// <summary>
    /// Walks the assignment collection with GetFirst, then GetNext until GetNext returns false,
    /// passing each assignment's user ID to AddIfNotExists on the given list. An empty collection
    /// leaves the list unchanged. Static, so other code can fill a dictionary from any license
    /// document.
    /// </summary>
    public static void AddLicenseAssignmentsToList( [ NotNull ] LicenseDoc licenseDoc, [ NotNull ] SysDictionary<string> list )
    {
      LicenseAssignmentDoc licenseAssignment;
      if (licenseDoc.LicenseAssignments.GetFirst(out licenseAssignment))
      {
        do
        {
          list.AddIfNotExists(licenseAssignment.UserID);
        }
        while (licenseDoc.LicenseAssignments.GetNext(ref licenseAssignment));
      }
    } 
    #endregion -- Methods --
  }
}
