using Ixrerio.Data;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// Joined to Ixrerio.Data's IEstimateKeyPlus, which the mobile parts (Shared) key an estimate by
    /// (Ixrerio.Interface.ITables' EstimateKeyExtensions.ToKey/ToKeyPlus on an EstData): the project code,
    /// profile and project GUID of its info, and the instance of the state it was made with, as Shared's
    /// DuplicateProjectOperations builds the same key.
    /// </summary>
    public partial class EstData : IEstimateKeyPlus
    {
        public int Instance => Xm8State.Instance;
        public string ProfileCode => Info.ProfileCode;
        public string ProjectName => Info.ProjCode;
        public string ProjectID => Info.ProjectGUID;
    }
}
