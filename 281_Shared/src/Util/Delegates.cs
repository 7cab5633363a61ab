/*
 * Delegate types for callbacks on company header updates, progress reporting, project audit trail
 * entries, project download, upload and status results, and web service responses. The project
 * callbacks identify a project by its project code and profile code.
 */
using Shared.Abstracts;
using Jalterel.Core.Project;

namespace Shared.Util
{
    public delegate void AddUpdateCompanyHeaderCompleteDelegate(bool success);

    public delegate void LoadPropertiesDelegate();

    public delegate void ProgressBeginDelegate(string msg);

    public delegate void ProgressChangeDelegate(int percent, string msg);

    public delegate void ProgressFinishDelegate(bool success, string msg);

    /// <summary>
    /// The extra audit fields default to empty strings, so a call through this delegate may leave
    /// them out.
    /// </summary>
    public delegate void ProjectAuditTrailDelegate(AuditType auditType, string note, string extra1 = "", string extra2 = "", string extra3 = "");

    public delegate void ProjectDownloadCompleteDelegate(string projectCode, string profileCode, byte[] data);

    public delegate void ProjectDownloadErrorDelegate(string projectCode, string profileCode);

    public delegate void ProjectStatusUpdateCompleteDelegate(string projectCode, string profileCode);

    public delegate void ProjectUploadCompleteDelegate(string projectCode, string profileCode);

    public delegate void ProjectUploadErrorDelegate(string projectCode, string profileCode, string message, NetworkConnectionStateBase.ConnectionFailure connectionStateFailure);

    public delegate void WebServiceResponseDelegate(bool success, string msg);
}
