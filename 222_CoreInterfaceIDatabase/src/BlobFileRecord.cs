/*
 * Describes one stored blob file by setup flag, file name, priority, directory, current flag and
 * modification time, and builds dotted file names from ordered key values.
 */
using System.Collections.Generic;
using System.Text;

using Core.Sys;

//----------------------------------------------------------------------------------------------------------------------------

namespace Core.Interface.IDatabase
{
	public class BlobFileRecord
	{
		public const char DELIMITER = '.';

		public bool IsSetup;
		[NotNull] public string File;
		public int Priority;
		[NotNull] public string Directory;
		public bool IsCurrent;
		public XWDateTime LastModified;

		//------------------------------------------------------------------------------------------------------------------------

		[NotNull] public string FullName { get { return System.IO.Path.Combine(Directory, File); } }

		//------------------------------------------------------------------------------------------------------------------------

		[NotNull]
		public static string	KeyValuesToFile	([NotNull] IEnumerable<string> keyValues)
		{
			// Joins the keys with DELIMITER, e.g. ["a","b","c"] gives "a.b.c"; an empty sequence
			// gives an empty string.
			StringBuilder file = new StringBuilder();
			foreach (string col in keyValues)
			{
				if (file.Length > 0) file.Append(DELIMITER);
				file.Append(col);
			}
			return file.ToString();
		}

		/// <summary>
		/// Adds every dotted prefix of the keys rather than just the whole name, e.g. ["a","b","c"]
		/// adds "a", "a.b" and "a.b.c"; entries already in files are kept.
		/// </summary>
		public static void		AddKeyValuesToFileList	([NotNull] IEnumerable<string> keyValues, [NotNull] ICollection<string> files)
		{
			StringBuilder file = new StringBuilder();

			foreach (string col in keyValues)
			{
				if (file.Length > 0) file.Append(DELIMITER);
				file.Append(col);
				files.Add(file.ToString());
			}
		}
	}
}
