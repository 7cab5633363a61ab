using System.Runtime.Serialization;

namespace Ixrerio.Interface.ITables
{
  /// <summary>This enum indicates how Estimate query results are sorted. Basically it sets the order by clause in
  /// the T-SQL. NOTE: Entries should only be added to the end of the enum and names should never change since that
  /// level of compatability is needed by both the IXRERIO Order and Mobile product</summary>
	[DataContract]
	public enum EstimateOrderByEnum : int
	{
    /// <summary>The default sort order.</summary>
    [EnumMember] Default = 0,
    /// <summary>User explicitly asked for the Created sort.</summary>
    [EnumMember] Created,
    /// <summary>User explicitly asked for the Description sort.</summary>
    [EnumMember] Description,
    /// <summary>User explicitly asked for the Extra sort.</summary>
    [EnumMember] Extra,
    /// <summary>User explicitly asked for the Extra2 sort.</summary>
    [EnumMember] Extra2,
    /// <summary>User explicitly asked for the GrandTotal sort.</summary>
    [EnumMember] GrandTotal,
    /// <summary>User explicitly asked for the Modified sort.</summary>
    [EnumMember] Modified,
    /// <summary>User explicitly asked for the Name sort.</summary>
    [EnumMember] Name,
    /// <summary>User explicitly asked for the Profile sort.</summary>
    [EnumMember] Profile,
    /// <summary>User explicitly asked for the ProfileCompany sort.</summary>
    [EnumMember] ProfileCompany,
    /// <summary>User explicitly asked for the ProjectType sort.</summary>
    [EnumMember] ProjectType,
    /// <summary>User explicitly asked for the StatusCode sort.</summary>
    [EnumMember] Status,
    /// <summary>User explicitly asked for the TotalLineItems sort.</summary>
    [EnumMember] TotalLineItems,
    /// <summary>User explicitly asked for the User sort.</summary>
    [EnumMember] User,
    // Named by 115, which no version of the enum held; added at the end, no number moved.
    [EnumMember] Insured,
    // Named by 281 (Shared's cloud project sort), which no version of the enum held; added at the end, no number moved.
    [EnumMember] Address,
    [EnumMember] ClaimNumber,
    [EnumMember] AppointmentDate,
    // Named by 281 (Shared's cloud project sort) for members this enum holds under another name; added at the end as the same numbers, no number moved.
    Unknown = Default,
    ProjectName = Name,
    CreationDate = Created,
    ProjectLastModified = Modified,
    InsuredName = Insured,
	}
}
