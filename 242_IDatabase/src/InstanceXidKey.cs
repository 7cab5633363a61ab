using System;
using System.Runtime.Serialization;
using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// A structure that can be used as a key for instance/xid tables.
/// </summary>
[Serializable]
[DataContract]
// Cannot be a struct
public class
   InstanceXidKey
      : InstanceKey, IInstanceXidKey
{
/// <summary>
/// The xid
/// </summary>
[DataMember]
public long
   Xid
{ get; set; }

/// <summary>
/// Default constructor for general use
/// </summary>
public
   InstanceXidKey
      (
      )
   {
   }

/// <summary>
/// Constructor when we know the instance and xid.
/// </summary>
/// <param name="instance">The instance</param>
/// <param name="xid">The xid</param>
public
   InstanceXidKey
      (
      int instance,
      long xid
      ) : base(instance)
   {
   // Unlike the filter, the key holds a plain long, so "no xid" must be shown by a value chosen by
   // the table, not by null.
   Xid = xid;
   }

/// <summary>
/// Compares this to another key and returns a -1 if this key is
/// less that the compared key, 1 if it is greater, and 0 if it
/// is equal.
/// </summary>
/// <param name="other">The other key to compare (must be exact same type of key)</param>
/// <param name="fields">The fields to compare (Not used)</param>
/// <param name="comparisonType">The comparison type to use (Not used)</param>
/// <returns>-1 if less, 0 if equal, 1 if greater</returns>
 public override int
    Compare
      (
       ITableKey other,
       FieldsToCompareEnum fields,
       StringComparison comparisonType = StringComparison.Ordinal
     )
    {
   // The type is checked before calling the base, because the base would also accept a plain
   // InstanceKey and compare only the instance.
   InstanceXidKey xk = other as InstanceXidKey;
   if (xk == null)
      return 1;
   int cmp = base.Compare(other, fields, comparisonType);
   if (cmp != 0)
      return cmp;
   // The order is by instance first and then by xid. For example, (1,9) comes before (2,0).
   return Xid.CompareTo(xk.Xid);
    }

/// <summary>
/// Store a copy of another key into this key.
/// </summary>
/// <param name="key">The key to take the info from</param>
 public override void
    LoadFrom
      (
      ITableKey key
      )
    {
   // Nothing is copied unless the source is at least an InstanceXidKey, so the instance is never
   // taken without its xid.
   InstanceXidKey xk = key as InstanceXidKey;
   if (xk == null)
      return;
   base.LoadFrom(key);
   Xid = xk.Xid;
    }

/// <summary>
/// A debug version to string
/// </summary>
/// <returns>The constructed string</returns>
 public override string
    ToString
      (
      )
    {
   return
      string.Format
         (
         "{0}|{1}",
         base.ToString(),
         Xid
         );
    }

/// <summary>
/// Given a string, convert the string to a key. This is used to convert keys from logs
/// (debug logs, error logs, etc. back to a key using the ToString function.
/// </summary>
/// <param name="text">The string to convert</param>
/// <returns>True if the conversion happened, false otherwise (this key is not modified)</returns>
public override bool
   FromString
      (
      string text
      )
   {
   if (text == null) return false;
   // The text must have exactly two "|" parts. A derived key's longer text, such as "1|2|x", is
   // rejected here.
   string[] comp = text.Split(new char[] {'|'});
   if (comp.Length != 2) return false;
   long xid;
   if (!long.TryParse(comp[1], out xid)) return false;
   if (!base.FromString(comp[0])) return false;
   Xid = xid;
   return true;
   }

/// <summary>
/// Return a filter version of the key
/// </summary>
/// <returns>A filter with the qualifying information</returns>
 public override ITableFilter
    ToFilter
      (
      )
    {
   return
      new InstanceXidFilter
         (
         Instance,
         Xid
         );
    }
} // InstanceXidKey
}
