using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Core.Sys.Windows
{
	/// <summary>
	/// Checks picked files against the types a file dialog's Filter string offers
	/// ("Description|*.docx;*.pdf|All Files|*.*"). Written from its callers (Ixrerio.MP.Print's attached documents,
	/// Ixrerio.UI.Print's and Ixrerio.UI.ControlCenter's file pickers), which no version of the part held.
	/// </summary>
	public static class FileFilterUtils
	{
		/// <summary>
		/// The patterns of every filter entry (the parts after each '|'), as extensions with their dot
		/// (".pdf"), lower case; "*.*" or "*" gives "*", which allows any file.
		/// </summary>
		public static List<string> ParseFileTypesFromFileDialogFilter(string filter)
		{
			var types = new List<string>();
			if (string.IsNullOrEmpty(filter))
				return types;

			var parts = filter.Split('|');
			// Odd parts are the patterns; even parts are the descriptions shown to the user.
			for (int i = 1; i < parts.Length; i += 2)
			{
				foreach (var pattern in parts[i].Split(';').Select(p => p.Trim()).Where(p => p.Length > 0))
				{
					var type = pattern == "*" || pattern == "*.*" ? "*" : Path.GetExtension(pattern).ToLowerInvariant();
					if (type.Length > 0 && !types.Contains(type))
						types.Add(type);
				}
			}
			return types;
		}

		/// <summary>True when the file's extension is one of fileTypes, or fileTypes allows any file.</summary>
		public static bool ValidateFileType(FileInfo file, ICollection<string> fileTypes)
		{
			return fileTypes.Contains("*") || fileTypes.Contains(file.Extension.ToLowerInvariant());
		}

		/// <summary>True when every file passes <see cref="ValidateFileType(FileInfo, ICollection{string})"/>.</summary>
		public static bool ValidateFileType(IEnumerable<FileInfo> files, ICollection<string> fileTypes)
		{
			return files.All(file => ValidateFileType(file, fileTypes));
		}
	}
}
