using System;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// A helper interface for the recycle bin so that the recycle bin can dynamically
/// invoke different styles of system interactivity as needed to run on different
/// platforms without rewiring the recycle bin code. Defines the necessary
/// helper functions for recycling to workj.
/// </summary>
 public interface
    IRecycleBinHelper
{
 /// <summary>
 /// Move a file from one location to another. Do not overwrite without warning! This function will
 /// cause errors if it fails. This is the old interface where exceptions were not used when errors
 /// occurred.
 /// </summary>
 /// <param name="sourceFile">The source file to move</param>
 /// <param name="destinationFile">The destination location for the file</param>
 void
    MoveFile
       (
       string sourceFile,
       string destinationFile
       );

 /// <summary>
 /// Copy a file from one location to another. Do not overwrite without warning! This function will
 /// cause errors if it fails. This is the old interface where exceptions were not used when errors
 /// occurred.
 /// </summary>
 /// <param name="sourceFile">The source file to move</param>
 /// <param name="destinationFile">The destination location for the file</param>
 void
    CopyFile
       (
       string sourceFile,
       string destinationFile
       );

 /// <summary>
 /// Get a date/timestamp
 /// </summary>
 /// <returns>The current date/time</returns>
 DateTime
    GetDateTime
       (
       );

 /// <summary>
 /// Create a directory if it doesn't exist
 /// </summary>
 /// <param name="directory">The directory to create if needed</param>
 void
    CreateDirectoryIfNotExists
       (
       string directory
       );

 /// <summary>
 /// Delete a file from the file system
 /// </summary>
 /// <param name="filePath">The file to delete</param>
 void
    DeleteFile
       (
       string filePath
       );

/// <summary>
/// Save an XactDoc as a local file
/// </summary>
/// <param name="filename">The filename to save</param>
/// <param name="metaDataDoc">The XactDoc (cast to an object since there is no default interface)</param>
/// Return true if success, false otherwise
bool
   SaveMetaDataDoc
      (
      string filename,
      object metaDataDoc
      );
} // IRecyleBinHelper
}
