using System;
using System.Collections.Generic;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// An interface for a primitive table not distinguished by instance, but
/// typed generically. This table is normally type-aware and has a number of common
/// properties which are handled by this interface.
/// </summary>
public interface
   ITypeTable
        : ITable
{
/// <summary>
/// Set the workbook types of this workbook. This is a method because the
/// workbook has a concept of its completeness -- without types and files it is
/// incomplete. Once you have fully loaded types and files the workbook is
/// complete. This is the 'official' version because it will validate the data
/// and perform any other important function typing. It ultimately returns true if
/// successful, false if it fails for some reason. The reason is logged to the
/// internal log.
/// </summary>
/// <param name="types">List of types to assign the workbook to, normally there is only one per workbook</param>
bool
   SetTypes
      (
      IEnumerable <string> types
      );

 /// <summary>
 /// Get the workbook types of this workbook
 /// </summary>
 /// <returns>Types, normally there is only one per workbook</returns>
List <string>
   GetTypes
	  (
	  );

/// <summary>
/// Boolean that determines if we should filter to the workbook types we set,
/// or we should ignore the type column when importing in replace mode. This
/// allows read-only databases to have types tables written to them without
/// bothering to check the type (the 'unofficial' version of filtering
/// to a workbook type, just updates a type in the workbook filter, nothing else).
// Within a workbook this should be false. You must have all the data from a workbook at
// the same instance for it to make sense for the filter (disk data) to be anything other
// than true. 
/// </summary>
bool
   FilterToTypeDuringImport
{get; set;}
} // ITypeTable
}
