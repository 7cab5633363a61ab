using Core.Sys.NoRes;
using System;
using System.IO;

namespace Core.Sys {
  public class SysFile {

    public enum SafeDeleteFileStatus {
      Successs,
      FileNotFound,
      Failed
    }

    /// <summary>
    /// Gets a unique temporary filename which starts with <paramref name="prePend"/>, optionally made unique
    /// with an embedded GUID.  Always end with <paramref name="postPend"/>.
    /// </summary>
    /// <param name="path">The path where the file is to be.</param>
    /// <param name="prePend">An optional first part of the filename.</param>
    /// <param name="postPend">Appended to the end of the filename (after the GUID).</param>
    /// <param name="addGuid">When true, always contains a GUID in the existing part of the filename,
    /// for full uniqueness.  If false, return a non-existent filename containing nothing but
    /// <paramref name="prePend"/> and <paramref name="postPend"/>.</param>
    [NotNull]
    public static string GetTempFilename([NotNull] string path, [CanBeNull] string prePend, [CanBeNull] string postPend, bool addGuid) {
      string result;
      int num = 0;
      string filepart = string.Format("{0}{1}", (prePend ?? string.Empty), (addGuid ? Guid.NewGuid().ToString("N") : string.Empty));
      do {
        result = Path.Combine(path, filepart);
        if (num > 0) {
          result += num.ToString();
        }

        result += postPend;
        ++num;
      } while (File.Exists(result));
      return result ?? string.Empty;
    }

    /// <summary>
    /// Helper function to test for valid file name when creating .xp backup
    /// ZipFile can only use chars <= 255
    /// </summary>
    /// <param name="str">must not be empty</param>
    /// <param name="invalidChars">string containing invalid chars</param>
    public static bool IsValidZipFileName([NotNull] string str, out string invalidChars) {
      invalidChars = "";
      int len = str.Length;
      bool valid = true;
      for (int i = 0; i < len; i++) {
        char c = str[i];
        if (c > 0xff) {
          valid = false;
          invalidChars += c;
        }
      }
      return valid;
    }

    /// <summary>
    /// Concatenate a string of varying number of paths string with the separator.
    /// </summary>
    /// <param name="pathPieces">Piece of path</param>
    /// <returns>Conjoined string</returns>
    [NotNull]
    public static string BuildPath([NotNull] params string[] pathPieces) {
      var num = pathPieces.Length;
      if (num == 1) {
        return pathPieces[0];
      }
      var with1 = Path.Combine(pathPieces[0], pathPieces[1]);
      for (var index = 2; index < num; ++index) {
        with1 = Path.Combine(with1, pathPieces[index]);
      }
      return with1;
    }

    /// <summary>
    /// Function strips out any illegal characters from a file name. Illegal
    /// characters may exist if a web page contains HTML characters.
    /// </summary>
    /// <param name="fileName">The file name of the file.</param>
    /// <returns>Cleansed file name.</returns>
    [NotNull]
    public static string MakeFileNameLegal([NotNull] string fileName) {
      return
          new System.Text.RegularExpressions.
              Regex(string.Format("[{0}]", System.Text.RegularExpressions.Regex.Escape(new string(Path.GetInvalidFileNameChars()))))
          .Replace(fileName, "_");
    }

    public static string GetFileExtWithOutLeadingPeriod(string fileName) {
      return GetFileExtension(fileName, 1);
    }


    /// <summary>
    /// Retrieves the file extension, with or without the leading period
    /// </summary>
    /// <param name="fileName">The file name.</param>
    /// <param name="index">1 is for file ext ex: "pdf", 0 is ".pdf"</param>
    /// <returns>The requested file extension.</returns>
    private static string GetFileExtension(string fileName, int index) {
      var ext = string.Empty;
      if (!string.IsNullOrEmpty(fileName)) {
        var dotIndex = fileName.LastIndexOf('.');
        if (dotIndex != -1 && dotIndex + 1 < fileName.Length) {
          ext = fileName.Substring(dotIndex + index);
        }
      }
      return ext;
    }


    /// <summary>
    /// Deletes the specified file without causing the system to be unresponsive.
    /// </summary>
    /// <param name="fileName">Full path of the file to be deleted.</param>
    public static SafeDeleteFileStatus SafeDeleteFile([NotNull] string fileName) {
      SafeDeleteFileStatus theStatus;
      if (File.Exists(fileName)) {
        try {
          File.Delete(fileName);
          theStatus = SafeDeleteFileStatus.Successs;
        } catch {
          theStatus = SafeDeleteFileStatus.Failed;
        }
      } else {
        return SafeDeleteFileStatus.FileNotFound;
      }
      return theStatus;
    }


    /// <summary>
    /// Delegates to File.WriteAllBytes.
    /// </summary>
    public static void WriteAllBytes(string filename, [NotNull] byte[] bytes) {
      File.WriteAllBytes(filename, bytes);
    }


    /// <summary>
    /// Delegates to File.ReadAllBytes.
    /// </summary>
    public static byte[] ReadAllBytes(string filename) {
      return File.ReadAllBytes(filename);
    }


    /// <summary>
    /// Delegates to File.SetLastWriteTime.
    /// </summary>
    public static void SetLastWriteTime([NotNull] string filename, DateTime lastWriteTime) {
      File.SetLastWriteTime(filename, lastWriteTime);
    }
  }
}
