using System;
using System.Runtime.Serialization;
using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// A structure that can be used as a key for instance/xid/user tables.
/// </summary>
[Serializable]
[DataContract]
// Cannot be a struct
public class
   InstanceXidUserKey
      : InstanceXidKey
{
/// <summary>
/// The user
/// </summary>
[DataMember]
 public virtual string
      UserCode
   {get; set;}

/// <summary>
/// Default constructor for general use
/// </summary>
public
   InstanceXidUserKey
      (
      )
   {
   }

/// <summary>
/// Constructor when we know the instance, xid and userCode.
/// </summary>
/// <param name="instance">The instance</param>
/// <param name="xid">The xid</param>
/// <param name="userCode">The userCode</param>
public
   InstanceXidUserKey
      (
      int instance,
      long xid,
      string userCode
      ) : base(instance, xid)
   {
   // The user code may be null. It then sorts first and prints as an empty part.
   UserCode = userCode;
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
   // The output looks like "instance|xid|user". FromString is not overridden, so this text cannot
   // be parsed back.
   return
      string.Format
         (
         "{0}|{1}",
         base.ToString(),
         UserCode
         );
    }

/// <summary>
/// Compares this to another key and returns a -1 if this key is
/// less that the compared key, 1 if it is greater, and 0 if it
/// is equal.
/// </summary>
/// <param name="other">The other key to compare (must be exact same type of key)</param>
/// <param name="fields">The fields to compare (Not used)</param>
/// <param name="comparisonType">The comparison type to use</param>
/// <returns>-1 if less, 0 if equal, 1 if greater</returns>
 public override int
    Compare
      (
       ITableKey other,
       FieldsToCompareEnum fields,
       StringComparison comparisonType = StringComparison.Ordinal 
      )
    {
   // Instance and xid decide the order first. The user code only breaks ties, using the given
   // string comparison.
   int cmp = base.Compare(other, fields, comparisonType);
   if (cmp != 0)
      return cmp;
   InstanceXidUserKey ik = other as InstanceXidUserKey;
   if (ik == null)
      return 1;
   return string.Compare(UserCode, ik.UserCode, comparisonType);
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
   // The instance and xid are copied before the type check, so copying from a plain InstanceXidKey
   // keeps the current UserCode.
   base.LoadFrom(key);   
   InstanceXidUserKey ik = key as InstanceXidUserKey;
   if (ik == null)
      return;
   UserCode = ik.UserCode;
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
   // The filter takes the key's exact values, so a null UserCode here means the filter ignores
   // users.
   return
      new InstanceXidUserFilter
         (
         Instance,
         Xid,
         UserCode
         );
    }
} // InstanceXidUserKey
}
