using System;
using System.Collections.Generic;
using Core.Sys;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// filter levels are a série of sequential boolean conditions useful for
/// determining what function to do based on a set of valid criteria
///</summary>
[Flags]
public enum
   FilterLevelEnum
{
/// <summary>
/// These are bit flags that can be combined. For example, Instance | Profile = 5.
/// </summary>
None = 0 /* no filter anything */,
Instance = 1 /* using an instance filter */,
User = 2 /* using a user filter */,
Profile = 4 /* using a profile filter */,
Type = 8 /* using a type filter */,
/// <summary>
/// All is 255, not just the sum of the defined flags (15), so it also covers bits not defined here.
/// </summary>
All = 255 /* all filters there */,
// Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
External = 0x100
}


/// <summary>
/// A common interface for dealing with IDatabase workbooks. These
/// are normally containers for tables here in the database. The workbook
/// has identity, filter information, type information, etc. IWorkbook
/// relies on ITable interfaces, which are the actual tables holding the
/// data.
/// </summary>
public interface
   ITable
{
/// <summary>
/// Get the objects hidden identity which was set at construction. This
/// could be null. The identity is normally never exposed to the end user
/// in anything but some native form. Workbooks with identical identity
/// contain identical data (or nearly so). This identity will be consistent
/// between devices, cloud and end user as long as they share the same
/// identifiation mechanism (xid or instance).
/// </summary>
string
   Identity
{get ;}

// Named by 078 (Ixrerio.Busi.DataTransfer: XfrUtils compares two estimate tables' FullIdentity), as the other
// version of this interface (222) has it; Core.Db.Database's Table has it (database identity and table name).
string
   FullIdentity
{get ;}

// Named by 112 (Ixrerio.MP.XactNet: an upload to a server points the remote estimate table's blob storage at the
// server's data folder), as the other version of this interface (222) has it; Core.Db.Database's Table holds it.
string
   BlobStoragePath
{get ; set ;}

/// <summary>
/// Get or set the recycle bin
/// </summary>
IRecycleBin
   RecycleBin
{get; set;}

/// <summary>
/// Get/set the filter level
/// </summary>
FilterLevelEnum
   FilterLevel
{get; set;}

/// <summary>
/// Construct a copy of this workbook without actual copy data. This is
/// enough for dialogs where we could later import data into this copy
/// or export data from this copy.
/// </summary>
/// <returns>An copy of this workbook not containing any actual data</returns>
ITable
   ConstructCopy
      (
      );

/// <summary>
/// Get the name of the workbook in some style
/// </summary>
/// <param name="style">The style of name to get</param>
/// <returns>The name of the workbook</returns>
/// <exception cref="SystemException">Name contains some illegal character (Internal error)</exception> 
string
   GetName
      (
      NameStyleEnum style
      );

/// <summary>
   /// Import workbook data from an XML directory source to this database. This is the standard
/// method of clearing any existing data that must be removed first, as well as providing a
/// facility for progress and for detecting stop import requests from the user. The import function
/// should properly detect the workbook exclave directory and remove that as well as imported. Any
/// warnings or errors detected that require user instructions are recorded in the errors log and must be
/// retrieved by the caller for display to the end user since we have no user interface in this
/// layer of code.
/// </summary>
/// <param name="path">The exclave path to find the xml directory and import from</param>
/// <param name="options">The import options</param>
/// <param name="preWrite">The function to call before each row is processed; may be null</param>
/// <param name="preWriteResults">The array of pre-write result user prompts to hook up to errors log</param>
/// <param name="prog">The dynamic progress object for updating progress reporting</param>
/// <param name="reason">Reason on fail</param>
/// <returns>true if successful, false otherwise</returns>
bool
   Import
      (
      [NotNull] IVirtualDirectory path,
      ImportOptions options,
      PreWriteDataRow preWrite,
      out PreWriteResultEnum[] preWriteResults,
      IDynamicProgress prog,
      out string reason
      );

// Named by 078 (Ixrerio.Busi.DataTransfer: system-table transfer, profile publishing and backup), as the other
// version of this interface (222) has it: writes the table's rows (filtered or all) as XML files into path and
// adds the files written to files.
bool
   Export
      (
      [NotNull] string path,
      bool filtered,
      ExportStyleEnum style,
      bool exportEmpty,
      bool forOverwrite,
      ref List<string> files,
      out string reason
      );

/// <summary>
/// Get a step for the update process. No further changes are needed.
/// </summary>
/// <returns>The function to call before starting to write data on an update</returns>
PreWriteDataRow
   GetPreWriteFunctionForUpdate
      (
      );

/// <summary>
/// Get the number of records in the workbook. This uses the current filter
/// to determine which records are of interest
/// </summary>
/// <param name="atMost">The maximum number of records to count</param>
/// <returns>The count of records, may be less than or equal to atMost, but no more</returns>
int
   Count
      (
      int atMost
      );

/// <summary>
/// Delete all of the records of this type. This does not remove the type itself.
/// </summary>
/// <param name="unfiltered">DAngerous -- don't use this anywhere except modifying stock data</param>
/// <returns>The number of records deleted</returns>
int
   DeleteAll
      (
      bool unfiltered = false
      );

/// <summary>
/// Reset cached data -- this is mainly needed by the reference data for now
/// </summary>
void
   ResetCache
      (
      );

/// <summary>
/// Update the descriptions table to the current layout so that another import
/// of data will succeed. This will be used only with the transport databases
/// (units, pricing, and maybe xf) but code is here because we are unable to
/// update the layout except in the PCWorkbooks (via the LayoutUpdaters) but
/// we need them to work in transport databases.
/// </summary>
/// <param name="layoutVersion">What version to set it to</param>
/// <param name="updateLayout">Update the layout before trying to get an update done</param>
/// <param name="descriptionsOnly">List of table names to limit updates for or null to update everything</param>
/// <param name="reason">The reason for the failure</param>
/// <returns>True if succesful false otherwise</returns>
bool
   UpdateLayout
      (
      int layoutVersion,
      bool updateLayout,
      List <string> descriptionsOnly,
      out string reason
      );
} // ITable
}
