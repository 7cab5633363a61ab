using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using JetBrains.Annotations;

namespace Core.Sys
{
	public static class SysFile
	{
		/// <summary>
		/// Constant for the HTML file extension.
		/// </summary>
		public const string HTML_EXT = ".html";
		public const string DOC_EXT = ".doc";
		public const string DOCX_EXT = ".docx";
		public const string DOCM_EXT = ".docm";
		public const string DOTX_EXT = ".dotx";
		public const string XLS_EXT = ".xls";
		public const string XLSX_EXT = ".xlsx";
		public const string XLSM_EXT = ".xlsm";
		public const string XLTX_EXT = ".xltx";
		public const string PDF_EXT = ".pdf";
		public const string PNG_EXT = ".png";
		public const string JPG_EXT = ".jpg";
		public const string JPEG_EXT = ".jpeg";
		public const string RTF_EXT = ".rtf";
		public const string TIF_EXT = ".tif";
		public const string ZIP_EXT = ".zip";
		public const string XML_EXT = ".xml";
		public const string TXT_EXT = ".txt";


		public const string XML_EXT_NO_PERIOD = "XML";
		public const string ZIP_EXT_NO_PERIOD = "ZIP";
		public const string WAV_EXT_NO_PERIOD = "WAV";

		private const string FILE_INCREMENT_PATTERN = "({0})";

		/// <summary>
		/// Paths created here with addToList set are remembered so later calls skip the disk check.
		/// </summary>
		static readonly SysDictionary<string> _createdPaths = new SysDictionary<string>();

		/// <summary>
		/// Generate a temporary filename, ensuring the generated name has not already been deployed to the specified path
		/// </summary>
		/// <param name="path">Path that we are checking</param>
		/// <param name="prePend">Prepended text to the unique string</param>
		/// <param name="postPend">Post end string to add to end of the filename</param>
		/// <param name="addGuid">Set to true to add a unique guid to the filename</param>
		[NotNull]
		public static string GetTempFilename([NotNull] string path, [CanBeNull] string prePend, [CanBeNull] string postPend,
													 bool addGuid)
		{
			int tries = 0;
			string result;
			// With addGuid false and prePend null, the name is just the tries suffix plus
			// postPend, e.g. "dir\\.tmp", then "dir\\1.tmp".
			string addedText = string.Format("{0}{1}",
				(prePend ?? string.Empty),
				addGuid ? Guid.NewGuid().ToString("N") : string.Empty);

			do
			{
				result = Path.Combine(path, addedText);

				// The first try has no number; later tries append 1, 2, 3 before postPend.
				if (tries > 0)
				{
					result += tries.ToString();
				}

				result += postPend;

				tries++;
			
			} while (File.Exists(result));

			return result ?? string.Empty;
		}

        /// <summary>
        /// Generate a temporary directory name, ensuring the generated name has not already been deployed to the specified path
        /// </summary>
        /// <param name="parent">Parent directory to create the name in</param>
        public static string GetTempDirectoryName([NotNull] string parent)
        {
            if (parent == null)
            {
                return null;
            }

            string result = null;
            // The "{0}" placeholder receives a counter, e.g. a GUID followed by 0, then by 1,
            // until no directory of that name exists.
            var s = Guid.NewGuid().ToString("N")+"{0}";
			if (s != null)
			{
				int n = 0;
				do
				{
					result = Path.Combine(parent, string.Format(s, n++));

				} while (Directory.Exists(result));
            }
            return result;
        }

		public static void StripInvalidFileName([NotNull] ref string desc)
		{
			for (int i = 0; i < desc.Length; i++)
			{
				// Checks against the invalid file name characters, so ':' or '*' are removed
				// too.
				if (IsInvalidFilenameChar(desc[i]))
				{
					desc = desc.Remove(i, 1);
					// Steps back so the character shifted into position i is checked too.
					i--;
				}
			}
		}

		public static bool IsValidZipFileName([NotNull] string str, out string invalidChars)
		{
			invalidChars = "";
			int totalLen = str.Length;
			bool retBool = true;

			for (int index = 0; index < totalLen; index++)
			{
				char myChar = str[index];
				// Any character above 255 is rejected and gathered into invalidChars in the order
				// found.
				if (myChar > 255)
				{
					retBool = false;
					invalidChars += myChar;
				}
			}
			return retBool;
		}


		public static bool IsInvalidFilenameChar(char c)
		{
			foreach (char invalidChar in Path.GetInvalidFileNameChars())
			{
				if (c == invalidChar)
				{
					return true;
				}
			}

			return false;
		}

		[NotNull]
		public static string BuildPath([NotNull] params string[] pathPieces)
		{
			int l = pathPieces.Length;
			// With one piece it is returned unchanged; an empty array throws on the index.
			if (l == 1)
			{
				return pathPieces[0];
			}

			var path = Path.Combine(pathPieces[0], pathPieces[1]);
			for (int i = 2; i < l; i++)
			{
				path = Path.Combine(path, pathPieces[i]);
			}

			return path;
		}

		/// <summary>
		/// Make sure filename is a legal filename for NTFS by modifying any illegal characters
		/// </summary>
		/// <param name="fileName">FileName only (no path) to modify</param>
		[NotNull]
		public static string MakeFileNameLegal([NotNull]  string fileName)
		{
			//\ / : * ? " < > |

			// replace illegal characters with underscore.
			fileName = fileName.Replace('\\', '_');
			fileName = fileName.Replace('/', '_');
			fileName = fileName.Replace(':', '_');
			fileName = fileName.Replace('*', '_');
			fileName = fileName.Replace('?', '_');
			fileName = fileName.Replace('"', '_');
			fileName = fileName.Replace('>', '_');
			fileName = fileName.Replace('<', '_');
			fileName = fileName.Replace('|', '_');

			return fileName;
		}

		/// <summary>
		/// Construct multiple file dialog filter property
		/// </summary>
		/// <param name="filters">List of filters that are in one of three forms: "Files (see properties) *.cpp", "*.cpp" or "*.*"</param>
		/// <returns>Resulting filter suitable for file dialog</returns>
		public static string ConstructMultFilter([NotNull]  string[] filters)
		{
			if (filters.Length == 0)
				return "";

			// Trailing '|' is trimmed so the join does not produce an empty "||" segment; the
			// caller's array is modified in place.
			for (int i = 0; i < filters.Length; i++)
			{
				if (filters[i].EndsWith("|"))
				{
					filters[i] = filters[i].Substring(0, filters[i].Length - 1);
				}
			}

			return string.Join("|", filters);
		}

		/// <summary>
		/// A list of file extensions that are defined by Microsoft as Word extensions.
		/// </summary>
		public static readonly List<string> WordExtensions = new List<string>() { "doc", "dot", "docm", "docx", "dotx", "dotm" };
		
		/// <summary>
		/// A list of file extensions that are defined by Microsoft as Excel extensions.
		/// </summary>
		public static readonly List<string> ExcelExtensions = new List<string>() { "xls", "xlt", "xlsx", "xltx", "xlsb", "xlsm", "xltm" };

		/// <summary>
		/// Given a file extension, determines if that extension is one of the set of word file extensions
		/// </summary>
		/// <param name="ext">Extension with or without the period ('.')</param>
		public static bool IsWordFileExt([NotNull] string ext)
		{
			// remove period if present
			if (!string.IsNullOrEmpty(ext))
			{
				if (ext[0] == '.')
				{
					ext = ext.Substring(1);
				}

				foreach (string wordEx in WordExtensions)
				{
					if (string.Compare(wordEx, ext, StringComparison.OrdinalIgnoreCase) == 0)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Given a file extension, determines if that extension is one of the set of excel file extensions
		/// </summary>
		/// <param name="ext">Extension with or without the period ('.')</param>
		public static bool IsExcelFileExt([NotNull] string ext)
		{
			// remove period if present
			if (!string.IsNullOrEmpty(ext))
			{
				if (ext[0] == '.')
				{
					ext = ext.Substring(1);
				}

				foreach (string wordEx in ExcelExtensions)
				{
					if (string.Compare(wordEx, ext, StringComparison.OrdinalIgnoreCase) == 0)
					{
						return true;
					}
				}
			}
			return false;
		}

        public static bool IsPDFFileExt([NotNull] string ext)
		{
			if (!string.IsNullOrEmpty(ext))
			{
				if (ext[0] != '.')
				{
					ext = ext.Insert(0, ".");
				}
				// Compares lower-cased with ".pdf", so "PDF" and ".Pdf" both match.
				return (ext.ToLower() == PDF_EXT) ? true : false;
			}
			return false;

		}

		/// <summary>
		/// Get the file extension from the path and filename.
		/// This method means you want a leading dot ('.') with a dot separator.  It is ok to call it
		/// with NULL filename or filename w/o an extension.  
		/// </summary>
		/// <param name="fileName">Name of the file WITH any extension</param>
		/// <returns>File extension or empty string ("") if no extension or when filename was NULL</returns>
		public static string GetFileExtWithLeadingPeriod(string fileName)
		{
			return GetFileExtension(fileName, 0);
		}

		/// <summary>
		/// Get the file extension from the path and filename.
		/// This method means you do NOT want a leading dot ('.') with a dot separator.  It is ok to call it
		/// with NULL filename or filename w/o an extension.  
		/// </summary>
		/// <param name="fileName">Name of the file WITH any extension</param>
		/// <returns>File extension or empty string ("") if no extension or when filename was NULL</returns>
		public static string GetFileExtWithOutLeadingPeriod(string fileName)
		{
			return GetFileExtension(fileName, 1);
		}

		public static string GetNextAvailableFileName(string path)
		{
			if (!File.Exists(path))
			{
				return path;
			}

			string name = Path.GetFileName(path);
			string escaped = path.Replace("{", "{{").Replace("}", "}}");

			if (Path.HasExtension(path))
			{
				// Places "({0})" just before the last occurrence of the extension, e.g. "a.txt"
				// becomes "a({0}).txt".
				return GetNextFilename(escaped.Insert(escaped.LastIndexOf(Path.GetExtension(escaped), StringComparison.Ordinal), FILE_INCREMENT_PATTERN), name);
			}
			return GetNextFilename(escaped + FILE_INCREMENT_PATTERN, name);
		}

		private static string GetNextFilename(string pattern, string originalFileName)
		{
			// A pattern without "{0}" formats to itself, which is how a missing placeholder is
			// found.
			string tmp = string.Format(pattern, 1);
			if (tmp == pattern)
			{
				throw new ArgumentException("The pattern must include an index place-holder", "pattern");
			}

			if (!File.Exists(tmp))
			{
				return tmp; // short-circuit if no matches
			}

			// Exponential probing then binary search finds a free index with few disk checks,
			// assuming the numbered files have no gaps; with 1 to 5 taken, probes 2 and 4 exist, 8
			// does not, and the search ends at 6.
			int min = 1, max = 2; // min is inclusive, max is exclusive/untested

			while (File.Exists(string.Format(pattern, max)))
			{
				min = max;
				max *= 2;
			}

			while (max != min + 1)
			{
				int pivot = (max + min) / 2;
				if (File.Exists(string.Format(pattern, pivot)))
				{
					min = pivot;
				}
				else
				{
					max = pivot;
				}
			}

			return string.Format(pattern, max);
		}

		private static string GetFileExtension(string fileName, int index)
		{
			string result = string.Empty;
			if (string.IsNullOrEmpty(fileName) == false)
			{
				int pos = fileName.LastIndexOf('.');
				// A dot as the final character counts as no extension; index 0 keeps the dot, and
				// index 1 drops it.
				if (pos != -1 && pos + 1 < fileName.Length)
				{
					result = fileName.Substring(pos + index);
				}
			}
			return result;
		}

		/// <summary>
		/// Create a directory if it does not exist
		/// </summary>
		/// <param name="addToList">
		/// Must remove path if deleted in the future, otherwise will make it so we can't create the folder
		/// </param>
		public static void CreateDirectoryIfNotExist([NotNull] string dir, bool addToList)
		{
			// A remembered path is not checked again, so one deleted outside this class is not
			// recreated while still listed.
			if (addToList && _createdPaths.Contains(dir))
			{
				return;
			}
			if (!Directory.Exists(dir))
			{
				try
				{
					Directory.CreateDirectory(dir);
					// The existence check after creating makes any silent failure throw.
					if (!Directory.Exists(dir))
					{
						throw new Exception(string.Format("Unable to create directory '{0}'", dir));
					}
				}
				catch (DirectoryNotFoundException ex)
				{
					// Only a missing parent path gets the extra localized message; other
					// exceptions pass through unchanged.
					throw new DirectoryNotFoundException(string.Format("{0}\n{1}", ex.Message, SysRS.DIRECTORY_NOT_CREATED_ERROR));
				}

				if (addToList)
				{
					_createdPaths.Add(dir);
				}
			}
		}

		public enum SafeDeleteFileStatus
		{
			Successs,
			FileNotFound,
			Failed,
		}

		public static SafeDeleteFileStatus SafeDeleteFile([NotNull] string fileName)
		{
			SafeDeleteFileStatus result;
			// A file not found is reported without trying to delete; every exception thrown by
			// Delete becomes Failed.
			if (File.Exists(fileName))
			{
				try
				{
					File.Delete(fileName);
					result = SafeDeleteFileStatus.Successs;
				}
				catch
				{
					result = SafeDeleteFileStatus.Failed;
				}
			}
			else
			{
				return SafeDeleteFileStatus.FileNotFound;
			}
			return result;
		}

		public static bool SafeDeleteDirectory([NotNull] string path, bool recurse)
		{
			try
			{
				Directory.Delete(path, recurse);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public static bool SafeMoveFile([NotNull] string sourceFileName, [NotNull] string destFileName)
		{
			try
			{
				string backup = null;
				if (File.Exists(destFileName))
				{
					// The target is set aside before the move and put back if the move fails.
					backup = GetTempFilename(Path.GetDirectoryName(Path.GetFullPath(destFileName)), Path.GetFileName(destFileName), null, true);
					File.Move(destFileName, backup);
				}
				try
				{
					File.Move(sourceFileName, destFileName);
				}
				catch
				{
					if (backup != null)
					{
						File.Move(backup, destFileName);
					}
					throw;
				}
				if (backup != null)
				{
					SafeDeleteFile(backup);
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

		public static void WriteAllBytes(string filename, [NotNull] byte[] bytes)
		{
			File.WriteAllBytes(filename, bytes);
		}

		public static byte[] ReadAllBytes(string filename)
		{
			return File.ReadAllBytes(filename);
		}

		public static byte[] ReadAllBytes([NotNull] FileInfo file)
		{
			var data = new byte[file.Length];

			using (var f = file.OpenRead())
			{
				var r = f.Read(data, 0, data.Length);
				// The length check runs only in debug builds; in release a short read leaves zero
				// bytes at the end.
				System.Diagnostics.Debug.Assert(r == data.Length, "Unexpected number of bytes read from a file.");
			}
			return data;
		}

		public static Result<byte[]> SafeReadAllBytes([NotNull] FileInfo file)
		{
			byte[] data;
			try
			{
				data = ReadAllBytes(file);
			}
			catch (Exception x)
			{
				return Result<byte[]>.Fail(x.Message);
			}
			return Result<byte[]>.OK(data);
		}

		public static void SetLastWriteTime([NotNull] string filename, DateTime lastWriteTime)
		{
			File.SetLastWriteTime(filename, lastWriteTime);
		}

		/// <summary>
		/// Returns an IEnumerable that is the results of Directory.GetFiles.
		/// </summary>
		[NotNull]
		public static IEnumerable<string> EnumerateFiles([NotNull] string path)
		{
			return Directory.GetFiles(path);
		}

        /// <summary>
        /// Returns an IEnumerable that is the results of Directory.GetFiles.
        /// </summary>
		public static IEnumerable<string> EnumerateFiles([NotNull] string path, [NotNull] string pattern)
		{
			return Directory.GetFiles(path, pattern);
		}

        /// <summary>
        /// Returns an IEnumerable that is the results of Directory.GetFiles.
        /// </summary>
		public static IEnumerable<string> EnumerateFiles([NotNull] string path, [NotNull] string pattern, SearchOption searchOption)
		{
			return Directory.GetFiles(path, pattern, searchOption);
		}

		public static IEnumerable<string> EnumerateDirectories([NotNull] string path)
		{
			return Directory.GetDirectories(path);
		}

		public static IEnumerable<string> EnumerateDirectories([NotNull] string path, [NotNull] string pattern)
		{
			return Directory.GetDirectories(path, pattern);
		}

	    public static bool MoveDirectory([NotNull] string path, [NotNull] string newPath, [CanBeNull] out string reason)
	    {
	        try
	        {
	            if (Directory.Exists(newPath))
	            {
	                reason = string.Format("Move directory failed.  Target directory '{0}' already exists.", newPath);
	                return false;
	            }

	            // Files are moved one by one; a failure partway leaves content split between both
	            // trees.
	            Directory.CreateDirectory(newPath);

	            foreach (var file in EnumerateFiles(path))
	            {
	                var fileName = Path.GetFileName(file);
	                File.Move(Path.Combine(path, fileName), Path.Combine(newPath, fileName));
	            }
	            foreach (var dir in EnumerateDirectories(path))
	            {
	                var dirName = Path.GetFileName(dir);
	                if (!MoveDirectory(Path.Combine(path, dirName), Path.Combine(newPath, dirName), out reason))
	                {
	                    return false;
	                }
	            }

	            // Deletes without recursion, so it only succeeds once all contents have been moved
	            // out.
	            Directory.Delete(path);
	            reason = null;
	            return true;
	        }
	        catch (Exception ex)
	        {
	            reason = ex.Message;
	            return false;
	        }
	    }

	    public static IEnumerable<string> ReadLines(string path)
		{
			return File.ReadAllLines(path);
		}

	    public static FileInfo GetAssemblyFile([NotNull]  Assembly assembly)
	    {
            // Assembly.Location will always reference the shadow copy location and not the original loaded assembly
            return new FileInfo(assembly.CodeBase.Replace("file:///", string.Empty).Replace("file://", "//").Replace('/', '\\'));
	    }

	    [NotNull]
	    public static byte[] ReadToEnd([NotNull] Stream stream)
	    {
			// Reading starts at the stream's current position.
			var ms = new MemoryStream();
			CopyStream(stream, ms);
			return ms.ToArray();
	    }

		public static void CopyStream([NotNull] Stream input, [NotNull] Stream output)
		{
			var buffer = new byte[32 * 1024];
			int read;
			while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
			{
				output.Write(buffer, 0, read);
			}
		}
	}
}
