/*
 * Contract for editing a project's administrative details: its estimate data, formatted name and
 * contact model, the editable name and project code, and flags for scope editing, renaming, email
 * display and claim read-only. It also covers project-code work: detecting a change, checking
 * whether a code exists (for an explicit profile and code, or without arguments), validating the
 * name with an error out-parameter, renaming the code and getting the code mask.
 */
using Shared.Logging;
using Shared.Project.Locations;
using Shared.Project.Personnel;
using Jalterel.Core.Project;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.NetworkingModels.ErrorMessages;
using Ixrerio.Data.Profiles;
using Ixrerio.Data.ProjDoc;
using float4 = System.Single;

using XAct;
using Ixrerio.Interface.ITables;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Shared.Res;
using Shared.Networking.Bridge;
using Shared.Networking.Api;
using Shared.Networking;

namespace Shared.Project
{
    public interface IAdminInfoModel
    {
        EstData EstimateData { get; }
        string FormattedProjectName { get; }
        ContactModel ContactModel { get; }
        string Name { get; set; }
        string ProjectCode { get; set; }
        string CurrentProjectCode { get; set; }
        bool CanEditScope { get; }
        bool CanBeRenamed { get; }
        bool IsEmailShown { get; }
        bool IsAdminInfoProjectCodeChanged();
        void ClearProjectNameIfSolveLioProfile();
        bool DoesProjectCodeExist(string profileCode, string projectCode);
        bool DoesProjectCodeExist();
        bool IsAdminInfoProjectNameValid(out string error);
        void RenameProjectCode();
        string GetProjectMask();
        bool IsClaimReadOnly { get; }
    }
}
