using System;
using System.Runtime.Serialization;
using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
 /// <summary>
/// An instance and xid filter object. May have a null instance and/or null xid,
/// meaning no instance and/or xid filtering is to be applied.
/// </summary>
[Serializable]
[DataContract]
// Cannot be a struct
public class
    InstanceXidFilter
        : InstanceFilter, IInstanceXidFilter
{
 /// <summary>
 /// The xid is a null or specific value.
 /// </summary>
 [DataMember]
public long?
   Xid
{get; set;}

/// <summary>
/// Constructor for general use
/// </summary>
public
   InstanceXidFilter
      (
      )
   {
   }

/// <summary>
/// Constructor taking values for the instance and xid
/// </summary>
/// <param name="instance">The instance value or null to ignore instances</param>
/// <param name="xid">The xid value or null to ignore xids</param>
public
   InstanceXidFilter
      (
      int? instance,
      long? xid
      ) : base
      (
      instance
      )
   {
   // A null xid leaves the xid column unfiltered, separately from the instance.
   Xid = xid;
   }
} // InstanceXidFilter
}
