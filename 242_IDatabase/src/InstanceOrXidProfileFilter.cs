using System;
using System.Runtime.Serialization;
using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// An instance, xid and profile filter object. May have a null profile meaning no
/// profile filtering is to be applied. This is for specialized filtering with
/// tables that have the instance or xid concepts (not string tables), and
/// each row has a profile field. This is for tables where the RULE is that
/// instance XOR xid must be unique.
/// </summary>
[Serializable]
[DataContract]
// Cannot be a struct
public class
    InstanceOrXidProfileFilter
      : InstanceOrXidFilter
{
 /// <summary>
 /// The name of a profile, or null
 /// </summary>
 [DataMember]
 public string
      Profile
   {get; set;}

/// <summary>
/// The default constructor for the filter (for general use)
/// </summary>
public
   InstanceOrXidProfileFilter
      (
      )
   {
   }

/// <summary>
/// A constructor with given instance, xid, instanceOrXid and profile values
/// </summary>
/// <param name="instance">The instance value or null to ignore instances</param>
/// <param name="xid">The xid value or null to ignore xids</param>
/// <param name="instanceOrXid">True to use the instanceOrXid field or false to use the instance/xid</param>
/// <param name="profile">The profile value or null to ignore profiles</param>
public
   InstanceOrXidProfileFilter
      (
      int? instance,
      long? xid,
      bool instanceOrXid = false,
      string profile = null
      ) : base
      (
      instance,
      xid,
      instanceOrXid
      )
   {
   // A null profile means profiles are not filtered. The instance, xid and InstanceOrXid values
   // are set by the base constructor.
   Profile = profile;
   }
} // InstanceOrXidProfileFilter
}
