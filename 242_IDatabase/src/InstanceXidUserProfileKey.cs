using System;
using System.Runtime.Serialization;
using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// A structure that can be used as a key for instance/xid/user/profile tables (rare).
/// </summary>
[Serializable]
[DataContract]
// Cannot be a struct
public class
   InstanceXidUserProfileKey
      : InstanceXidUserKey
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
   InstanceXidUserProfileKey
      (
      )
   {
   }

/// <summary>
/// Constructor when we know the instance, xid, userCode, and profile.
/// </summary>
/// <param name="instance">The instance</param>
/// <param name="xid">The xid</param>
/// <param name="userCode">The userCode</param>
/// <param name="profile">The profile</param>
public
   InstanceXidUserProfileKey
      (
      int instance,
      long xid,
      string userCode,
      string profile
      ) : base(instance, xid, userCode)
   {
   // The profile is the last and lowest-priority part of the key order.
   Profile = profile;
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
   // The output looks like "instance|xid|user|profile". This text is not parsed back by any
   // FromString shown.
   return
      string.Format
         (
         "{0}|{1}",
         base.ToString(),
         Profile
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
   // The order is instance, then xid, then user, then profile. Each later field only breaks ties
   // in the earlier ones.
   int cmp = base.Compare(other, fields, comparisonType);
   if (cmp != 0)
      return cmp;
   InstanceXidUserProfileKey ik = other as InstanceXidUserProfileKey;
   if (ik == null)
      return 1;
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
   // The earlier fields are loaded first, and Profile is kept if the source is only an
   // InstanceXidUserKey.
   base.LoadFrom(key);   
   InstanceXidUserProfileKey ik = key as InstanceXidUserProfileKey;
   if (ik == null)
      return;
   Profile = ik.Profile;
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
   // Every key part goes into the filter, so this filter selects at most the rows that match this
   // exact key.
   return
      new InstanceXidUserProfileFilter
         (
         Instance,
         Xid,
         UserCode,
         Profile
         );
    }
} // InstanceXidUserProfileKey
}
