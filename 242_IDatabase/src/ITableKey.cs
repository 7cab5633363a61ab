using System;
using System.Linq;
using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// The basic interface for a key. The key must be IEquatable against this same
/// interface. By implementing IEquatable it means that typical operations like
/// keys.Contains() on a list won't compile warnings -- the methods will work
/// conditionally on whether or not the implementation is legal (equality by reference
/// for some types). We need the keys to work in containers that require IEquatable and
/// the keys are intended to always be reference types (since they are abstract classes).
/// </summary>
public interface
   ITableKey
            : IEquatable <ITableKey>
{
/// <summary>
/// Get a filter version of the key
/// </summary>
/// <returns>A filter version containing the values of the important parts of this key</returns>
  ITableFilter
     ToFilter
		  (
		  );

/// <summary>
/// Compares this key to this key and returns a -1 if this key is less that the to compare
/// key, a +1 if it is greater and 0 if it is equal. This calls compares only with the
/// matching key type so must check the result against the natural comparison for this key
/// type or it will fail (returns 1) without exception on comparing two different key types.
/// </summary>
/// <param name="other">The other key type (must be the same exact derived type)</param>
/// <param name="fields">What fields are to be compared - depends on key type</param>
/// <param name="comparisonType">What type of string comparison to do</param>
/// <returns>-1 if less, 0 if equal, 1 if greater</returns>
 int
     Compare
		  (
		  ITableKey other,
        FieldsToCompareEnum fields = FieldsToCompareEnum.All,
        StringComparison comparisonType = StringComparison.Ordinal
		  );
} // ITableKey
}
