using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// The standard filter for any kind of table no matter what its keys and/or filter.
/// This is normally merely a placeholder for tables like reference data tables
/// with no instance or xid.
/// </summary>
[Serializable]
[DataContract]
// Cannot be a struct
public class
    TableFilter
        : ITableFilter
{
/// <summary>
/// The constructor for this object. This has no data
/// to be passed in.
/// </summary>
public
   TableFilter
      (
      )
   {
   }

/// <summary>
/// Get unique filters from the current one, in this case, there are none
/// so this returns the current one only.
/// </summary>
/// <returns>The list of filters</returns>
 public virtual List <ITableFilter>
    GetUniqueFilters
      (
      )
    {
   // The base filter has no fields, so it returns only itself, in a new list each time.
   List <ITableFilter> rets = new List<ITableFilter>();
   rets.Add(this);
   return
      rets;
    }

/// <summary>
/// A copy of this filter; filters with fields override it.
/// </summary>
 public virtual ITableFilter
    ConstructICopy
      (
      )
    {
   return
      new TableFilter();
    }

/// <summary>
/// The leaf field of the filter (such as its list of codes). This filter has none; filters with
/// a leaf override it, mostly through GetLeafValue and SetLeafValue.
/// </summary>
 public virtual object
    LeafValue
      {
      get { return null; }
      set { }
      }

/// <summary>
/// The leaf value of a list field: its one value, or null when it holds none or several.
/// </summary>
 public static string
    GetLeafValue
      (
      List <string> values
      )
    {
   return
      values != null && values.Count == 1 ? values[0] : null;
    }

/// <summary>
/// Sets a list field to the one leaf value; null clears the list to null (no restriction).
/// </summary>
 public static void
    SetLeafValue
      (
      ref List <string> values,
      string value
      )
    {
   values = value == null ? null : new List<string> { value };
    }
} // TableFilter
}
