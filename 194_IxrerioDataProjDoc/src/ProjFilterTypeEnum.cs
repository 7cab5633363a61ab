using System.Runtime.Serialization;
namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// A DataContract enum: only members marked EnumMember serialize, so a new member needs
    /// EnumMember too.
    /// </summary>
    [DataContract]
	public enum ProjFilterTypeEnum
	{
        [EnumMember]
		AllProjects		= 0,
        [EnumMember]
        ProjectName = 1,
        [EnumMember]
        ClaimNumber = 2,
        [EnumMember]
        InsuredName = 3,
        [EnumMember]
        HomePhone = 4,
        // Named by 194_IxrerioDataProjDoc, which no version of the enum held; added at the end, no number moved.
        [EnumMember]
        None = 5,
        [EnumMember]
        FileNumber = 6,
        // Named by 036 (FilterSearch's homeowner search), which no version of the enum held; added at the end, no number moved.
        [EnumMember]
        PlannerJob = 7
    }
}
