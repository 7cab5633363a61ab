/*
 * Checks paths before they are opened. IsSafeDirectory confirms that a path resolves inside a base
 * folder, and the other two reject strings that contain characters the platform disallows. Each
 * method either throws ArgumentException or returns true, so callers never see false.
 */
using System;
using System.IO;

namespace Core.Sys
{
	public static class DirectoryUtilities
	{
		public static bool IsSafeDirectory(this string path, string basePath)
		{
			var fullPath = Path.GetFullPath(path);
			var fullBase = Path.GetFullPath(basePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			// Adding the separator stops a sibling folder from matching by prefix, so base
			// /srv/app rejects /srv/apple. Any ../ segments are already resolved by GetFullPath.
			if (fullPath != fullBase && !fullPath.StartsWith(fullBase + Path.DirectorySeparatorChar))
			{
				throw new ArgumentException("Filename included backtracking directory traversal.");
			}
			return true;
		}

		public static bool IsSafePathToOpen(this string path)
		{
			var invalidChars = Path.GetInvalidPathChars();
			foreach (var badChar in invalidChars)
			{
				if (path.Contains(badChar.ToString()))
				{
					throw new ArgumentException($"Error opening file: Unsafe filename. Filename includes invalid character: {badChar}");
				}
			}
			return true;
		}

		public static bool IsSafeFileToOpen(this string path)
		{
			// The invalid file-name set includes the directory separator, so a string containing
			// folders fails here.
			var invalidChars = Path.GetInvalidFileNameChars();
			foreach (var badChar in invalidChars)
			{
				if (path.Contains(badChar.ToString()))
				{
					throw new ArgumentException($"Error opening file: Unsafe filename. Filename includes invalid character: {badChar}");
				}
			}
			return true;
		}
	}
}
