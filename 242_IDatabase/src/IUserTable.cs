using System;
using System.Collections.Generic;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// An interface for a user-aware table.
/// </summary>
public interface
   IUserTable
        : ITable
{
/// <summary>
/// A method that sets a filter to the user types. This is the 'official'
/// version because it will validate the data and perform any other important
/// function user typing. It ultimately returns true if successful, false
/// if it fails for some reason. The reason is logged to the internal log.
/// </summary>
/// <param name="users">List of users to assign the table to, normally there is only one per table</param>
void
   SetUsers
      (
      List <string> users
      );

 /// <summary>
 /// Get the user types of the table
 /// </summary>
 /// <returns>Types, normally there is only one per user table</returns>
List <string>
   GetUsers
	  (
	  );

/// <summary>
/// Boolean that determines if we should filter to the user types we set,
/// or we should ignore the type column when importing in replace mode. This
/// allows read-only databases to have user tables written to them without
/// bothering to check the user type (the 'unofficial' version of filtering
/// to a user type, just updates a user type in the filter, nothing else).
/// </summary>
bool
   FilterToUserDuringImport
{get; set;}
} // IUserTable
}
