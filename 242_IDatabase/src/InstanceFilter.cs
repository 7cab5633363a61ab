using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// An instance filter object. Can have a null iunstance, meaning no instance filtering
/// is to be applied.
/// </summary>
[Serializable]
[DataContract]
// Cannot be a struct
public class
    InstanceFilter
        : TableFilter, IInstanceFilter
{
/// <summary>
/// The instance is a null or specific value.
/// </summary>
[DataMember]
public int?
   Instance
{get; set;}

/// <summary>
/// Constructor for general use
/// </summary>
public
   InstanceFilter
      (
      )
   {
   }

/// <summary>
/// Constructor taking a value for the instance.
/// </summary>
/// <param name="instance">The instance value or null to ignore instances</param>
public
   InstanceFilter
      (
      int? instance
      )
   {
   // A null instance means the instance column is not filtered at all. This is not the same as
   // filtering on instance zero.
   Instance = instance;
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
    // A new list is built on each call, holding only this filter, so callers may change the list
    // without affecting the filter.
    List <ITableFilter> rets = new List<ITableFilter>();
    rets.Add(this);
    return
       rets;
     }
} // InstanceFilter
}
