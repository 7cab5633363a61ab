namespace
   Core.Interface.IDatabase
{
/// <summary>
/// A structure with options to use when importing one database into another (or from an XML file)... 
/// </summary>
public class
   ImportOptions
{
/// <summary>
/// Clear the database before writing any new data
/// </summary>
public readonly bool
   WantClear
;
/// <summary>
/// Caller will claim they have already cleared, though
/// import may have to clear itself in some cases
/// </summary>
public bool
  AlreadyCleared
;
/// <summary>
/// Lock before doing the import and unlock after using a
/// native database method.
/// </summary>
public readonly bool
  LockTable
;
/// <summary>
/// Update last updated table after import or not
/// </summary>
public readonly bool
  UpdateLastUpdated
;
/// <summary>
/// Use database start-end transactions to speed up import
/// </summary>
public readonly bool
   UseTransactions
;
/// <summary>
/// Keep the same value for the identity field? Usually true for initial database update
/// from the origin (including overwrite), usually false for transport databases, and usually
/// true for other import operations.
/// </summary>
public readonly bool
   KeepIdentity
;

 /// <summary>
 /// Constructor that saves the values
 /// </summary>
 /// <param name="wantClear">This import is for an overwrite</param>
 /// <param name="alreadyCleared">Caller warrants table cleared before import</param>
 /// <param name="lockTable">Lock table externally (additional to import)</param>
 /// <param name="updateLastUpdated">Update the last updated table (do not use for overwrite)</param>
 /// <param name="useTransactions">Use database transactions to speed up import</param>
 /// <param name="keepIdentity">True to keep the same values on import</param>
public
   ImportOptions
      (
      bool wantClear,
      bool alreadyCleared,
      bool lockTable,
      bool updateLastUpdated = true,
      bool useTransactions = false,
      bool keepIdentity = true
      )
   {
   // Only AlreadyCleared can be changed after construction, so the import can record that it did
   // the clearing itself.
   WantClear = wantClear;
   AlreadyCleared = alreadyCleared;
   LockTable = lockTable;
   // This defaults to true. Overwrite imports are expected to pass false.
   UpdateLastUpdated = updateLastUpdated;       
   UseTransactions = useTransactions;           
   // This defaults to true, so identity values are kept unless the caller asks otherwise.
   // Transport-database imports are expected to pass false.
   KeepIdentity = keepIdentity;
   }
} // ImportOptions
} // Core.Interface.IDatabase
