/*
 * Contract for an estimate's admin info: its name and project codes, whether the code changed or
 * already exists, name validation with an error text, renaming the code, a project mask, and flags
 * for read-only state and editing permissions.
 */
using Shared.Project.Personnel;
using Ixrerio.Busi.EstimateData;

namespace Shared.Project {
  public interface IAdminInfoModel {

    EstData EstimateData { get; }
    string Name { get; set; }
    string ProjectCode { get; set; }
    string CurrentProjectCode { get; set; }
    string FormattedProjectName { get; }
    ContactModel ContactModel { get; }
    bool IsAdminInfoProjectCodeChanged();

    void ClearProjectNameIfSolveLioProfile();
    bool DoesProjectCodeExist(string profileCode, string projectCode);
    bool DoesProjectCodeExist();
    bool IsAdminInfoProjectNameValid(out string error);
    void RenameProjectCode();
    string GetProjectMask();
    bool IsClaimReadOnly { get; }
    bool CanEditScope { get; }
    bool CanBeRenamed { get; }
    bool IsEmailShown { get; }
  }
}
