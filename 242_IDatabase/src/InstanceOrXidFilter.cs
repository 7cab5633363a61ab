using System;
using System.Runtime.Serialization;
using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// An instance and xid filter object. May have a null instance and/or null xid, meaning no
/// instance and/or xid filtering is to be applied. This is for tables where the
/// RULE is that instance XOR xid must be unique.
/// </summary>
[Serializable]
[DataContract]
// Cannot be a struct
public class
    InstanceOrXidFilter
      : InstanceXidFilter, IInstanceOrXidFilter
{
 /// <summary>
 /// True if the instanceOrXid value is to be used, false if the instance/xid
 /// value is to be used.
 /// </summary>
 [DataMember]
public bool
   InstanceOrXid
   {get; set;}

/// <summary>
/// The default constructor for the filter (for general use)
/// </summary>
public
   InstanceOrXidFilter
      (
      )
   {
   }

/// <summary>
/// A constructor with given instance and xid values
/// </summary>
/// <param name="instance">The instance value or null to ignore instances</param>
/// <param name="xid">The xid value or null to ignore xids</param>
/// <param name="instanceOrXid">True to use the instanceOrXid field or false to use the instance/xid</param>
public
   InstanceOrXidFilter
      (
      int? instance,
      long? xid,
      bool instanceOrXid = false
      ) : base
      (
      instance,
      xid
      )
   {
   // This flag only records which kind of match the caller wants. The base instance and xid values
   // are stored whatever its setting.
   InstanceOrXid = instanceOrXid;
   }
} // InstanceOrXidFilter
}
