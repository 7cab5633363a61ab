using System.Collections.Generic;
using System.Linq;
using Core.Sys;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// A database layer for caching blob file data on the database server.
/// </summary>
public interface
    IBlobFilesBase
{
/// <summary>
/// Test for existence of a file in the cache
/// </summary>
/// <param name="isSetup">This is a setup file</param> 
/// <param name="file">The file to look for</param>
/// <returns>true if found, false if not found</returns>
bool
   Exists
      (
      bool isSetup,
      [CanBeNull] string file
      );

/// <summary>
/// Test for the existence of a file in the list of defined files for the blob
/// file cache. This is used to look for standard files that will always exist
/// once the blob file caching layer is set up initially -- any attempt to
/// access these file directly are illegal since if they are not found that would
/// indicate some kind of error in the system startup.
/// </summary>
/// <param name="isSetup">This is a request to check an installation file</param> 
/// <param name="file">The file name</param>
/// <param name="rec">The record (only path tells much)</param>
/// <returns>true if the file exists, false otherwise</returns>
bool
   Get
      (
      bool isSetup,
      [NotNull] string file,
      [CanBeNull] out BlobFileRecord rec
      );

/// <summary>
/// Get the cache records for a set of files and directory names.
/// </summary>
/// <param name="isSetup">This is a setup (installation) file</param>
/// <param name="files">The set of files and directory names to look for</param>
/// <param name="useLike">True if LIKE operator should be used</param>
/// <returns>The records found, or null</returns>
[CanBeNull]
List<BlobFileRecord>
   GetRecs
      (
      bool isSetup,
      [CanBeNull] List<string> files,
      bool useLike
      );

/// <summary>
/// Add new blob files or directory listings to the cache. If no more files
/// can be added (no more room), then fail. This will fail for System files even
/// if they fail if they are not yet opened -- presumably the installer (setup) that
/// is adding new System files is going to also handle the opening of the System
/// Blob Files so they are already appropriately opened.
/// </summary>
/// <param name="rec">The record to add</param>
/// <returns>T if successful, false otherwise</returns>
bool
   Add
      (
      [NotNull] BlobFileRecord rec
      );

/// <summary>
/// Update an existing blob file cache record. This will fail if you are
/// trying to update a list of system blob files without first opening them
/// which will succeed for what is otherwise a failure.
/// </summary>
/// <param name="isSetup">This is a setup (installation) file</param>
/// <param name="file">The file to audit</param>
/// <param name="rec">The record to update</param>
/// <returns>true if succeeds, false otherwise</returns> 
bool
   Update
      (
      bool isSetup,
      [NotNull] string file,
      [NotNull] BlobFileRecord rec
      );

/// <summary>
/// Remove a cached file by name from the database cache. This is used for
/// cleaning cached files when setting up a new database.
/// It will fail if you are trying to delete a list of System Blob files without first
/// opening them which will succeed for what is otherwise a failure.
/// </summary>
 /// <param name="isSetup">This is a setup (installation) file</param> 
/// <param name="file">The file name</param>
/// <returns>true if found and deleted, false non-existent, if error</returns>
bool
   Delete
      (
      bool isSetup,
      [NotNull] string file
      );

 /// <summary>
 /// Remove a set of cached files from the database cache keyed by a wildcard that
 /// could be used with the directory listing of a particular directory. Will fail
 /// if an attempt is made to delete System Blobs without first opening, which will
 /// succeed for what is otherwise a failure.
 /// </summary>
  /// <param name="isSetup">This is a setup (installation) file</param>
/// <param name="files">The set of files and directory names to remove</param>
 /// <param name="useLike">True if LIKE operator should be used</param>
 /// <returns>true if successful, false if error occurred</returns>
bool
   Delete
      (
      bool isSetup,
      [CanBeNull] List<string> files,
      bool useLike
      );

 /// <summary>
 /// Get the current BLOB cache location 
 /// </summary>
 /// <param name="path">The BLOB cache locations, or null on fail</param>
 /// <returns>True if success, false if cancelled</returns>
 bool
    GetCurrentBlobPath
       (
       out string path
       );
} // IBlobFilesBase
}
