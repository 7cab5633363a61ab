using System;
using System.Collections.Generic;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// An interface for a primitive table not distinguished by type. The table is
/// normally xid-aware and has a number of common properties
/// which are handled by this interface.
/// </summary>
public interface
   IXidTable
        : ITable
{
/// <summary>
/// A method that sets a filter to the xid types, and sets the supplied type for
/// appending new data to this table. This is the 'official' version because
/// it will validate the data and perform any other important function xid
/// typing. It ultimately returns true if successful, false if it fails for some
/// reason. The reason is logged to the internal log.
/// </summary>
/// <param name="xids">List of xids to assign the table to, normally there is only one per table</param>
void
   SetXids
      (
      List <long> xids
      );

 /// <summary>
 /// Get the xid types of the table
 /// </summary>
 /// <returns>Types, normally there is only one per xid table</returns>
List <long>
   GetXids
	  (
	  );

/// <summary>
/// The table is an instanceOrXid type, and uses the instance versus the xid means that we use xid data. (True)
/// The table is an instance and xid type, and should either use only the instance versus the Xid
/// and use zero when needed for transport to older databases (true), or should it use the instance/xid's
/// in a filter (filter level is instance and xid) (false).
/// </summary>
bool
   XidXorInstance
   {
   // This is read-only, since the xid/instance mode is fixed by the table type.
   get;
   }

/// <summary>
/// Boolean that determines if we should filter to the xid types we set,
/// or we should ignore the type column when importing in replace mode. This
/// allows read-only databases to have xid tables written to them without
/// bothering to check the type (the 'unofficial' version of filtering
/// to a type, just updates a type in the filter, nothing else).
/// </summary>
bool
   FilterToXidDuringImport
{get; set;}
} // IXidTable
}
