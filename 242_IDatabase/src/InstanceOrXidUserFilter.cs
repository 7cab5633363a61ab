using System;
using System.Runtime.Serialization;
using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// An instance, xid and userCode filter object. May have a null userCode, meaning no
/// userCode filtering is to be applied. This is for specialized filtering with
/// tables that have the xid concept and are for users only (not string, instance/xid
/// or profile tables), and each row has a userCode field. This is for tables where the
/// RULE is that instance XOR xid must be unique.
/// </summary>
[Serializable]
[DataContract]
// Cannot be a struct
public class
    InstanceOrXidUserFilter
      : InstanceOrXidFilter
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
   InstanceOrXidUserFilter
      (
      )
   {
   }

/// <summary>
/// A constructor with given instance, xid, instanceOrXid and userCode values
/// </summary>
/// <param name="instance">The instance value or null to ignore instances</param>
/// <param name="xid">The xid value or null to ignore xids</param>
/// <param name="instanceOrXid">True to use the instanceOrXid field or false to use the instance/xid</param>
/// <param name="userCode">The userCode value or null to ignore users</param>
public
   InstanceOrXidUserFilter
      (
      int? instance,
      long? xid,
      bool instanceOrXid = false,
      string userCode = null
      ) : base
      (
      instance,
      xid,
      instanceOrXid
      )
   {
   // A null userCode means users are not filtered. The instanceOrXid flag defaults to false, which
   // selects instance/xid matching.
   UserCode = userCode;
   }
} // InstanceOrXidUserFilter
}
