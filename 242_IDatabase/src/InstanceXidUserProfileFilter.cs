using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// An instance, xid, userCode and profile filter object. May have a null userCode and/or profile,
/// meaning no userCode or profile filtering is to be applied. This is for specialized filtering with
/// tables that have the xid concept and are for users only (not string (without isntance field), instance,
/// or profile tables), and each row has a userCode and profile field.
/// </summary>
[Serializable]
[DataContract]
// Cannot be a struct
public class
    InstanceXidUserProfileFilter
      : InstanceXidUserFilter
{
 /// <summary>
 /// The name of a profile
 /// </summary>
 [DataMember]
 public string
      Profile
   {get; set;}

/// <summary>
/// The default constructor for the filter (for general use)
/// </summary>
public
   InstanceXidUserProfileFilter
      (
      )
   {
   }

/// <summary>
/// A constructor with given instance, xid, userCode, and profile values
/// </summary>
/// <param name="instance">The instance value or null to ignore instances</param>
/// <param name="xid">The xid value or null to ignore xids</param>
/// <param name="userCode">The userCode value or null to ignore users</param>
/// <param name="profile">The profile value or null to ignore profiles</param>
public
   InstanceXidUserProfileFilter
      (
      int? instance,
      long? xid,
      string userCode,
      string profile
      ) : base
      (
      instance,
      xid,
      userCode
      )
   {
   // Both the user code and the profile may be null, and each then independently stops that column
   // from being filtered.
   Profile = profile;
   }

/// <summary>
/// Get unique filters from the current one, which is this filter only.
/// </summary>
/// <returns>The list of filters</returns>
 public override List<ITableFilter>
       GetUniqueFilters
       (
       )
     {
    // A new one-item list is returned on each call.
    List <ITableFilter> rets = new List<ITableFilter>();
    rets.Add(this);
    return
       rets;
     }
} // InstanceXidUserProfileFilter
}
