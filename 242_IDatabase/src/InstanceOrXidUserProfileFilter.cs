using System;
using System.Runtime.Serialization;
using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// An instance, xid, userCode and profile filter object. May have a null userCode and/or profile
/// meaning no userCode or profile filtering is to be applied. This is for specialized filtering with
/// tables that have the xid concept and are for users only (not string, instance/xid or profile tables), 
/// and each row has a userCode and profile field.
/// </summary>
[Serializable]
[DataContract]
// Cannot be a struct
public class
    InstanceOrXidUserProfileFilter
      : InstanceOrXidUserFilter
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
   InstanceOrXidUserProfileFilter
      (
      )
   {
   }

/// <summary>
/// A constructor with given instance, xid, instanceOrXid, userCode and profile values
/// </summary>
/// <param name="instance">The instance value or null to ignore instances</param>
/// <param name="xid">The xid value or null to ignore xids</param>
/// <param name="instanceOrXid">True to use the instanceOrXid field or false to use the instance/xid</param>
/// <param name="userCode">The userCode value or null to ignore users</param>
/// <param name="profile">The profile value or null to ignore profiles</param>
public
   InstanceOrXidUserProfileFilter
      (
      int? instance,
      long? xid,
      bool instanceOrXid = false,
      string userCode = null,
      string profile = null
      ) : base
      (
      instance,
      xid,
      instanceOrXid,
      userCode
      )
   {
   // A null profile turns off profile filtering for this filter. The user code and the earlier
   // values are set by the base constructors, in order.
   Profile = profile;
   }
} // InstanceOrXidUserProfileFilter
}
