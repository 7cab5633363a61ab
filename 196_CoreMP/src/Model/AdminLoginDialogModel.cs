/*
 * Checks an entered password against the user records and remembers the code of the first system
 * user whose password matches, so the login dialog's presenter can read it.
 */
namespace Core.MP.Model
{
  using System.Collections.Generic;
  using Core.Interface.ITables;
  using Core.Sys;

  public class AdminLoginDialogModel : IModel
  {
    #region Properties

    [NotNull]
    internal ICoreState CoreState { get; private set; }

    [CanBeNull]
    public string UserCode { get; private set; }

    #endregion Properties

    public AdminLoginDialogModel([NotNull] ICoreState coreState)
    {
      CoreState = coreState;
    }

    /// <summary>
    /// Validates the administrator passoword.
    /// </summary>
    /// <param name="password">The entered password to check.</param>
    internal bool ValidatePassword(string password)
    {
      List<UserRecord> users;
      // If the records cannot be read, the login fails.
      if (CoreState.CoreTables.User.GetRecs(out users) == false)
        return false;

      foreach (UserRecord userRecord in users)
      {
        if (userRecord.UserDoc.IsSystem == false)
          continue;

        // A null password is checked as an empty string, and non-system users were already
        // skipped, so only system accounts can pass.
        if (userRecord.UserDoc.CheckPassword(password ?? string.Empty) == false)
          continue;

        UserCode = userRecord.Code;
        return true;
      }

      return false;
    }
  }
}
