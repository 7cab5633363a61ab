using System;
using System.IO;

namespace Core.Sys
{
	public static class DirectoryUtilities
	{
		public static bool IsSafeDirectory(this string path, string basePath)
		{
			if (!Path.GetFullPath(path).StartsWith(Path.GetFullPath(basePath)))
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
