/*
 * Identifies an estimate by project name, profile code and project ID only.
 */
namespace Ixrerio.Data
{
    public interface IEstimateKeyPlusNoInstance
    {
        string ProjectName { get; }
        string ProfileCode { get; }
        string ProjectID { get; }
    }
}
