using System;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using System.Diagnostics.CodeAnalysis;
using Core.Data;

namespace Ixrerio.Busi
{
  public class ProjectNameValidation
  {
    /// <summary>
    /// In a formatted name such as "12-3456-7890", the dashes sit at indexes 2 and 7. This trimmed
    /// text must have its first dash at 2 and its last dash at 7.
    /// </summary>
    public const int FORMATTED_PROJECT_FIRST_DASH_INDEX = 2 ;  //will be using the presence of dashes to determine 
    public const int FORMATTED_PROJECT_LAST_DASH_INDEX = 7;    //if we are working with formatted characters, should 
    //always be two dashes in two specific places
    //if not, we assumne unformatted characters
    public static void ValidateProjectNameAsync(bool isValuation, [NotNull]string projectText, [NotNull]string profile, [NotNull]IXm8State xm8State, [NotNull]Action<ProjectNameStatusEnum, string, string> onComplete)
    {
      //we need to do this for valuation projects
      if (xm8State.ProfileCode != profile)
      {
        // The profile change is made as a copy and validation runs on the copied state it passes
        // back. Any error text from the change is passed along as reason.
        xm8State.ChangeProfileAsCopyAsync(profile, (state, s) =>
        {
          ValidateProjectNameHelperAsync(isValuation, projectText, (IXm8State)state, s, onComplete);
        });
        return;
      }

      ValidateProjectNameHelperAsync(isValuation, projectText, xm8State, null, onComplete);
    }

    private static void ValidateProjectNameHelperAsync(bool isValuation, [NotNull] string projectText, [NotNull] IXm8State xm8State, string reason, [NotNull] Action<ProjectNameStatusEnum, string, string> onComplete)
    {
      var handler = onComplete;
      if (handler == null)
      {
        return;
      }

      ProjectNameStatusEnum projectNameStatusEnum;
      string projCode;
      string error;
      if (!ValidateProjectName(isValuation, projectText, xm8State, reason, out projectNameStatusEnum, out projCode, out error))
      {
        handler(projectNameStatusEnum, projCode, error);
        return;
      }

      string currentProjectCode = projCode;

      xm8State.Xm8Tables.Estimate.ExistsAsync(currentProjectCode, false, xm8State.ProfileCode, exists =>
      {
        if (exists)
        {
          handler(ProjectNameStatusEnum.Duplicate, currentProjectCode, RS.IDS_ERR_PROJ_CODE_EXISTS(currentProjectCode));
        }
        else
        {
          handler(ProjectNameStatusEnum.Ok, currentProjectCode, null);
        }
      });
    }

    //this static method determines if the project name text
    //provided if formatted or not
    private static bool FormattedProjectNameHasCorrectDashes(string formattedProjectText)
    {
      string trimText = formattedProjectText.Trim();

      return (trimText.IndexOf('-') == FORMATTED_PROJECT_FIRST_DASH_INDEX &&
        trimText.LastIndexOf('-') == FORMATTED_PROJECT_LAST_DASH_INDEX);
    }
    /// <summary>
    /// Only valuations with formatted names qualify. An 11-character code whose first 9 characters
    /// contain no space is allowed, so a space may only appear in the last two characters.
    /// </summary>
    private static bool ValidSpaceForSolveLio(bool isValuation, string projCode, bool formattedProjectNames)
    {
      if (isValuation) // Special handling for valuations
      {
        if (formattedProjectNames)
        {
          if (projCode.Length == 11)
          {
            projCode = projCode.Substring(0, projCode.Length - 2);
            if (projCode.IndexOf(' ') == -1) // No space and the correct length
              return true;
          }
        }
      }

      return false;
    }

    //used for non-async purposes
    public static bool ValidateProjectName(bool isValuation, [NotNull] string projectText, [NotNull] string profile, [NotNull] IXm8State xm8State, out ProjectNameStatusEnum projectNameStatusEnum, out string projCode, out string error)
    {
      var oldProfile = xm8State.ProfileCode;

      string reason = string.Empty;
      try
      {
        if (xm8State.ProfileCode != profile)
        {
          xm8State.ChangeProfile(profile, out reason);
        }

        return ValidateProjectNameHelper(isValuation, projectText, xm8State, reason, out projectNameStatusEnum,
          out projCode, out error);
      }
      finally
      {
        // The original profile is always restored, even when validation throws or the profile was
        // never changed.
        xm8State.ChangeProfile(oldProfile, out reason);
      }
    }

    private static bool ValidateProjectNameHelper(bool isValuation, [NotNull] string projectText, [NotNull] IXm8State xm8State, string reason, out ProjectNameStatusEnum projectNameStatusEnum, out string projCode, out string error)
    {
      var success = ValidateProjectName(isValuation, projectText, xm8State, reason, out projectNameStatusEnum,
          out projCode, out error);

      // Runs even after validation failed, and turns that failure into Duplicate if the code
      // exists.
      if (xm8State.Xm8Tables.Estimate.Exists(projCode, xm8State.ProfileCode))
      {
        projectNameStatusEnum = ProjectNameStatusEnum.Duplicate;
        error = RS.IDS_ERR_PROJ_CODE_EXISTS(projCode);
        success = false;
      }
      return success;
    }

    private static bool ValidateProjectName(bool isValuation, [NotNull] string projectText, [NotNull] IXm8State xm8State, string reason, out ProjectNameStatusEnum projectNameStatusEnum, out string projCode, out string error)
    {
      error = string.Empty;
      projectNameStatusEnum = ProjectNameStatusEnum.Ok;
      bool formattedProjectNames = xm8State.IsAvailable(AvailableEnum.FormattedProjectNames);

      // Dashes are removed only for the length and space checks. projCode is rebuilt from the
      // trimmed text further down.
      projCode = projectText.Replace("-", "").Trim();

      if (projCode.Length == 0)
      {
        projectNameStatusEnum = ProjectNameStatusEnum.Empty;
        error = RS.ESTINFO_PROJ_EMPTY_ERR;
        return false;
      }

      // Emptiness is reported before a failed profile change.
      if (!String.IsNullOrEmpty(reason))
      {
        projectNameStatusEnum = ProjectNameStatusEnum.CouldNotChangeProfile;
        error = RS.CHANGE_PROFILE_ERR;
        return false;
      }

      var formattedText = projectText.Trim();

      // Check for spaces
      if (projCode.IndexOf(' ') != -1 ||
        (formattedProjectNames && !FormattedProjectNameHasCorrectDashes(formattedText)))

      {
        //what we are doing here is seeing if we are dealing with a Value project
        //if Formatted_Project_Names is turned ON, there is special treatment
        //needed because the adjuster might not know that they need a dash so we need
        //to set it for them
        if (!ValidSpaceForSolveLio(isValuation, projCode, formattedProjectNames))
        {
          //if we made it here, the project name has spaces in it
          projectNameStatusEnum = ProjectNameStatusEnum.ContainsSpaces;
          error = RS.PROJ_CODE_CONTAINS_SPACE_ERR;
          return false;
        }
      }

      if (formattedProjectNames)
      {
        int minProjCodeLengthWithDashes = 11; //if there are dashes, the number size should be 11, default case
        int dashOffSet = 2; //default case
        //we need to check this because valuations do not have the same length as projects
        if (isValuation)
        {
          dashOffSet = 1;
          minProjCodeLengthWithDashes = 9;
        }
        // The minimum length is measured without dashes. Projects need 11 − 2 = 9 characters and
        // valuations need 9 − 1 = 8.
        if (projCode.Length < (minProjCodeLengthWithDashes - dashOffSet))
        {
          projectNameStatusEnum = ProjectNameStatusEnum.Incomplete;
          error = RS.GLOBAL_PROJ_NAME_INCOMPLETE;
          return false;
        }

        projCode = projectText.Trim(); //safe to trim here because we know that the formatted project name
        //must start with something other than a space

        var finalDashIndex = projCode.LastIndexOf('-');
        // After the last dash there must be 3 to 5 characters, since the difference includes the
        // dash itself. With no dash, the index is −1, so the difference is the length plus 1.
        if (projCode.Length - finalDashIndex < 4 || projCode.Length - finalDashIndex > 6)
        {
          projectNameStatusEnum = ProjectNameStatusEnum.Incomplete;
          error = RS.PROJ_CODE_INVALID_CHARS_AFTER_FINAL_DASH;
          return false;
        }
      }
      else
      {
        //we do not know if the adjuster will use spaces in the middle of a 
        //project name, so the safest thing to do here is only trim the leading and trailing spaces
        projCode = projectText.Trim();
      }

      // The last character is moved up against the text before it, with any spaces in between
      // dropped. For example, "AB123 V" becomes "AB123V".
      if (isValuation)
      {
        // Valuations switch the letter and the remaining 3 numbers
        string lastString = projCode.Substring(projCode.Length - 1, 1);
        projCode = projCode.Remove(projCode.Length - 1);
        projCode = projCode.TrimEnd();
        projCode = projCode + lastString;
      }
        
      // SetProjNameCurrentFormat runs only when IsValidProjName succeeds, and it may rewrite
      // projCode.
      if (!(ValidProjData.IsValidProjName(projCode, xm8State) && ValidProjData.SetProjNameCurrentFormat(ref projCode, xm8State)))
      {
        projectNameStatusEnum = ProjectNameStatusEnum.Invalid;
        error = RS.IDS_ERR_PROJ_CODE_INVALID(projCode);
        return false;
      }

      return true;
    }

  }
}
