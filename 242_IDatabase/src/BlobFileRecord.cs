using System.Collections.Generic;
using System.Linq;
using System.Text;
using Core.Sys;
using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// Supporting data for as a BLOB File cache record
/// </summary>
public class
   BlobFileRecord
{

/// <summary>
/// This blob file is or is not a setup file
/// </summary>
public bool
   IsSetup
;

/// <summary>
/// The file that the blob was stored in. This is normally a file extracted from the blob
/// if it is another type of blob.
/// </summary>
[NotNull]
public string
  File
;

/// <summary>
/// The directory that blob was stored in. If the blob is a file this is the directory the
/// file was in, if it is a string, this is where the "file" would have gone.
/// </summary>
[NotNull]
public string
   Directory
;

/// <summary>
/// Concatenate a set of key values into a string that is usefuals a file name supporting
/// keys in this blob file cache. The file name does not include an extender representing the
/// type of the data that is to be stored in the file because that is not relevant to blob file
/// cache processing.
/// </summary>
/// <param name="keyValues">The key values to concatenate for the file name</param>
/// <returns>A string that has the key values listed with period separators</returns>
[NotNull]
public static string
   KeyValuesToFile
      (
      [NotNull] IEnumerable<string> keyValues
      )
   {
      // Key values are joined in order with a period between them, and each value is first made
      // legal as a file name. For example, "A/B" and "7" give "A_B.7" if the slash is replaced by
      // an underscore. An empty sequence gives an empty string.
      StringBuilder sb = new StringBuilder();
      foreach (string s in keyValues)
      {
         // A separator is added only once the builder holds text, so there is never a leading
         // period. An empty first value does not start the builder, so the second value is then
         // added with no separator before it.
         if (sb.Length != 0) sb.Append('.');
         sb.Append(SysFile.MakeFileNameLegal(s));
      }
      return sb.ToString();
   }

/// <summary>
/// Concatenate a set of key values into a set of strings that are useful as base file
/// names, adding to a list of file names supplied as an argument (presumably where the order
/// of the list is important).
/// </summary>
/// <param name="keyValues">The key values to concatenate for the file name</param>
/// <param name="files">The base list of files to add the key value name sequences to</param>
public static void
   AddKeyValuesToFileList
      (
      [NotNull] IEnumerable<string> keyValues,
      [NotNull] ICollection<string> files
      )
   {
      // Unlike KeyValuesToFile, the values are joined as they stand and not made legal as file
      // names, so the names made here may not match the names that method produces.
      StringBuilder sb = new StringBuilder();
      foreach (string s in keyValues)
      {
         if (sb.Length != 0) sb.Append('.');
         sb.Append(s);
         // Every prefix of the key sequence is added, shortest first. For example, "a", "b", "c"
         // add "a", "a.b" and "a.b.c". Duplicates are added again if the collection allows them.
         files.Add(sb.ToString());
      }
   }
}
}
