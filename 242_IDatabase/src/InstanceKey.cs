using System;
using System.Runtime.Serialization;
using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// A structure that can be used as a key for instance only tables.
/// </summary>
[Serializable]
[DataContract]
// Cannot be a struct
public class
   InstanceKey
      : IInstanceKey, ITableKey
{
/// <summary>
/// The instance
/// </summary>
[DataMember]
public int
   Instance
{ get; set; }

/// <summary>
/// Default constructor for general use
/// </summary>
public
   InstanceKey
      (
      )
   {
   }

/// <summary>
/// Constructor when we know the instance.
/// </summary>
/// <param name="instance">The instance</param>
public
   InstanceKey
      (
      int instance
      )
   {
   Instance = instance;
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
 public virtual int
    Compare
      (
       ITableKey other,
       FieldsToCompareEnum fields,
       StringComparison comparisonType = StringComparison.Ordinal
      )
    {
   // A key of any other type, or null, always compares as greater. This makes the ordering
   // one-sided when key types are mixed.
   InstanceKey ik = other as InstanceKey;
   if (ik == null)
      return 1;
   // Only the instance is compared. The fields and comparison-type arguments are ignored at this
   // level.
   return Instance.CompareTo(ik.Instance);
    }

/// <summary>
/// Test for equality with another key. 
/// </summary>
/// <param name="other">The other key to test</param>
/// <returns>True if equal, false otherwise</returns>
 public virtual bool
    Equals
      (
       ITableKey other
      )
    {
   return
      Compare(other, FieldsToCompareEnum.All)
         == 0;
    }

/// <summary>
/// Store a copy of another key into this key.
/// </summary>
/// <param name="key">The key to take the info from</param>
 public virtual void
    LoadFrom
      (
      ITableKey key
      )
    {
   // Loading from a key of a different type leaves this key unchanged and gives no error.
   InstanceKey ik = key as InstanceKey;
   if (ik == null)
      return;
   Instance = ik.Instance;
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
   // This text is the form that FromString parses. Subclasses append "|"-separated parts to it.
   return
      string.Format
         (
         "{0}",
         Instance
         );
    }

/// <summary>
/// Given a string, convert the string to a key. This is used to convert keys from logs
/// (debug logs, error logs, etc. back to a key video the ToString function.
/// </summary>
/// <param name="text">The string to convert</param>
/// <returns>True if the conversion happened, false otherwise (this key is not modified)</returns>
public virtual bool
   FromString
      (
      string text
      )
   {
   if (text == null) return false;
   int instance;
   // Parsing follows the current culture's integer rules. On failure the existing Instance is
   // kept.
   if (!int.TryParse(text, out instance)) return false;
   Instance = instance;
   return true;
   }

/// <summary>
/// Return a filter version of the key
/// </summary>
/// <returns>A filter with the qualifying information</returns>
 public virtual ITableFilter
    ToFilter
      (
      )
    {
   return
      new InstanceFilter
         (
         Instance
         );
    }

/// <summary>
/// The last (leaf) part of the key, such as a code. This key has none; keys with a leaf
/// override it.
/// </summary>
 public virtual object
    LeafValue
      {
      get { return null; }
      set { }
      }

/// <summary>
/// Compare two byte arrays (like PostKey and PreKey) to see which comes first. The rule is that
/// either may be null or any byte is less than a null. If both are null then returns zero. If
/// not using nulls the longer one always wins if the bytes match up to the smallest length. If
/// both bytes are equal up to the smallest length then the smallest length one comes first. This
/// is a utility function useful for Compare() functions on streams.
/// </summary>
/// <param name="a">The first byte array</param>
/// <param name="b">The second byte array</param>
/// <returns>-1 if a is first, 0 if same, +1 if b is firtst</returns>
public static int
   CompareByteArrays
      (
      byte[] a,
      byte[] b
      )
   {
   // A null array sorts before any non-null array, including an empty one.
   if (a == null)
      {
      if (b != null)
         return -1;
      return 0;
      }
   if (b == null)
      return 1;
   int l = Math.Min(a.Length, b.Length);
   for (int i = 0; i < l; ++i)
      {
      // Bytes are compared as unsigned values. The result is the byte difference, not only -1 or
      // 1. For example, 0x05 against 0x02 returns 3.
      int dif = a[i].CompareTo(b[i]);
      if (dif != 0)
         return dif;
      }
   // When one array is a prefix of the other, the longer one sorts later. For example, {1,2} comes
   // before {1,2,0}.
   if (a.Length > l) return 1;
   if (b.Length > l) return -1;
   return 0;
   }

/// <summary>
/// Compare two XactDocs to see which one is less, equal, or greater. An XactDoc of
/// null is always the first.
/// </summary>
/// <param name="a">The first XactDoc</param>
/// <param name="b">The second XactDoc</param>
/// <returns>-1 if a is first, 0 if equal, +1 if b is first</returns>
 public static int
    CompareXactDocs
       (
       Core.Sys.XactDocs.XactDoc a,
       Core.Sys.XactDocs.XactDoc b
       )
    {
   if (a == null)
      {
      if (b != null)
         return -1;
      return 0;
      }
   if (b == null)
      return 1;
   // The two documents are compared by their serialised bytes, so any difference in output order
   // or formatting changes the result even when the content is equal.
   Core.Sys.ScaledXML.Document adoc = a.GetDOM(), bdoc = b.GetDOM();
   byte[] abuf, bbuf;
   adoc.Write(out abuf, false, false);
   bdoc.Write(out bbuf, false, false);
   return CompareByteArrays(abuf, bbuf);
   }

/// <summary>
/// The same comparison for documents of Core.Sys's XactDoc family (the documents of Core.Data
/// that the instance and user data tables hold).
/// </summary>
 public static int
    CompareXactDocs
       (
       Core.Sys.XactDoc a,
       Core.Sys.XactDoc b
       )
    {
   if (a == null)
      {
      if (b != null)
         return -1;
      return 0;
      }
   if (b == null)
      return 1;
   Core.Sys.ScaledXML.Document adoc = a.GetDOM(), bdoc = b.GetDOM();
   byte[] abuf, bbuf;
   adoc.Write(out abuf, false, false);
   bdoc.Write(out bbuf, false, false);
   return CompareByteArrays(abuf, bbuf);
   }
} // InstanceKey
} // Core.Interface.IDatabase
