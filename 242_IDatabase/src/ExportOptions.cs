namespace
   Core.Interface.IDatabase
{
/// <summary>
/// A structure with options to use when exporting one database to another (or to an XML file)... 
/// </summary>
public class
   ExportOptions
{
/// <summary>
/// Write empty tables or not
/// </summary>
public readonly bool
   ExportEmpty
;
/// <summary>
/// Was export for overwrite, or for making changes to another database. If this is true,
/// ExcludeLastUpdated will ordinarily also be true so that the original last updated values are
/// preserved on import.
/// </summary>
public readonly bool
   ForOverwrite
;
/// <summary>
/// Write the last updated field (not for overwrite but usually for update).
/// </summary>
public readonly bool
   ExcludeLastUpdated
;
/// <summary>
/// Exclude the identity fields on export. This should only be false for datbases
/// that are complements to the export database, not clients that will add new data
/// later.
/// </summary>
public readonly bool
   ExcludeIdentity
;
/// <summary>
/// An optional collection of columns to include as their lexicographical position
/// within the column list as defined (0..N-1). Non-null indicates that this listing
/// is to be used, and the remainder used only when this list is null.
/// </summary>
public readonly int[]
   ColumnsToInclude
;

/// <summary>
/// Constructor storing the values
/// </summary>
/// <param name="exportEmpty">Export empty tables</param>
/// <param name="forOverwrite">Export for overwriting</param>
/// <param name="excludeLastUpdated">Exclude the last updated column</param>
/// <param name="columnsToInclude">Optional sequence of limited inclusion columns</param>
/// <param name="excludeIdentity">Identity column is not exported (transport databases only)</param>
public
   ExportOptions
      (
      bool exportEmpty,
      bool forOverwrite,
      bool excludeLastUpdated = false,
      int[] columnsToInclude = null,
      bool excludeIdentity = false
      )
   {
   // Every option is stored once and is fixed for the life of this object. ColumnsToInclude keeps
   // the caller's array without copying it, so later changes to that array are seen here.
   ExportEmpty = exportEmpty;
   ForOverwrite = forOverwrite;
   ExcludeLastUpdated = excludeLastUpdated;
   ExcludeIdentity = excludeIdentity;
   ColumnsToInclude = columnsToInclude;
   }
} //ExportOptions
} // Core.Interface.IDatabase
