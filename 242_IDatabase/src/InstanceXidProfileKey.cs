using System;
using System.Runtime.Serialization;
using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// A structure that can be used as a key for instance/xid/profile tables (rare).
/// </summary>
[Serializable]
[DataContract]
// Cannot be a struct
public class
   InstanceXidProfileKey
      : InstanceXidKey
{
/// <summary>
/// The profile
/// </summary>
[DataMember]
 public virtual string
      Profile
   {get; set;}

/// <summary>
/// Default constructor for general use
/// </summary>
public
   InstanceXidProfileKey
      (
      )
   {
   }

/// <summary>
/// Constructor when we know the instance, xid, and profile.
/// </summary>
/// <param name="instance">The instance</param>
/// <param name="xid">The xid</param>
/// <param name="profile">The profile</param>
public
   InstanceXidProfileKey
      (
      int instance,
      long xid,
      string profile
      ) : base(instance, xid)
   {
   // The profile may be null. string.Compare sorts a null profile before any non-null profile.
   Profile = profile;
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
   // The base comparison runs first, and it returns 1 when other is not an InstanceXidKey. The
   // profile type check below therefore only catches other InstanceXidKey subclasses.
   int cmp = base.Compare(other, fields, comparisonType);
   if (cmp != 0)
      return cmp;
   InstanceXidProfileKey ik = other as InstanceXidProfileKey;
   if (ik == null)
      return 1;
   // The caller's StringComparison applies only to the profile part of the key.
   return string.Compare(Profile, ik.Profile, comparisonType);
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
   // The base values are copied before the type is checked, so a plain InstanceXidKey source still
   // updates the instance and xid and leaves Profile unchanged.
   base.LoadFrom(key);   
   InstanceXidProfileKey ik = key as InstanceXidProfileKey;
   if (ik == null)
      return;
   Profile = ik.Profile;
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
   // A null Profile is written as an empty last part ("1|2|"). This type has no FromString of its
   // own, and the inherited one rejects three parts.
   return
      string.Format
         (
         "{0}|{1}",
         base.ToString(),
         Profile
         );
    }
} // InstanceXidProfileKey
}
