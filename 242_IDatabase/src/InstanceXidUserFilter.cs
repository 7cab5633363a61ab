using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// An instance, xid and userCode filter object. May have a null userCode,
/// meaning no userCode filtering is to be applied. This is for specialized filtering with
/// tables that are for users only (not string (without instance field), instance, or profile tables),
/// and each row has a userCode field.
/// </summary>
[Serializable]
[DataContract]
// Cannot be a struct
public class
    InstanceXidUserFilter
      : InstanceXidFilter
{
 /// <summary>
 /// The name of a user
 /// </summary>
 [DataMember]
 public string
      UserCode
   {get; set;}
   
/// <summary>
/// The default constructor for the filter (for general use)
/// </summary>
public
   InstanceXidUserFilter
      (
      )
   {
   }

/// <summary>
/// A constructor with given instance, xid and userCode
/// </summary>
/// <param name="instance">The instance value of null to ignore instances</param>
/// <param name="xid">The xid value or null to ignore xids</param>
/// <param name="userCode">The userCode value or null to ignore user code</param>
public
   InstanceXidUserFilter
      (
      int? instance,
      long? xid,
      string userCode
      ) : base
      (
      instance,
      xid
      )
   {
   // A null userCode means users are not filtered. The constructor has no default values, unlike
   // the InstanceOrXid filter family.
   UserCode = userCode;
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
    // A new single-entry list is returned, so the caller owns the list.
    List <ITableFilter> rets = new List<ITableFilter>();
    rets.Add(this);
    return
       rets;
     }
} // InstanceXidUserFilter
}
