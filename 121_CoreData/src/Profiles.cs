using System;
using System.IO;

namespace Core.Data
{
	/// <summary>
	/// Summary description for Profiles.
	/// </summary>
	public class Profiles
	{
		const char DELIM_LEFT = '[';
		const char DELIM_RIGHT = ']';
		/// <summary>
		/// Builds the folder name prefix, so code "8T" gives "[8T] " with a trailing space before
		/// the profile name.
		/// </summary>
		private static string GetProfileFolderPrefix(string profileCode)
		{
			return DELIM_LEFT.ToString() + profileCode + DELIM_RIGHT.ToString() + " ";
		}
		/// <summary>
		/// Given a profile code, return what  path probably includes the "path" parent path
		/// (where the profile happens to be stored)
		/// </summary>
		/// <param name="path">Full path to where the folder is stored</param>
		/// <param name="profileCode">Profile code</param>
		/// <param name="profileName">Name of the profile</param>
		/// <param name="profilePath">Returned full path and directory to the profile</param>
		/// <returns>True if profile exists</returns>
		public static bool FindProfileFolder(string path, string profileCode, string profileName, out string profilePath)
		{
			// An exact "[code] name" folder is tried first. If it is absent, profilePath is
			// overwritten only when a prefix match is found.
			profilePath = GetProfilePath(path, profileCode, profileName);
			if (Directory.Exists(profilePath))
				return true;
			// else try by code alone
			string[] paths = Directory.GetDirectories(path, GetProfileFolderPrefix(profileCode) + "*");
			// When the name has changed, any folder starting with "[code] " is accepted. With
			// several matches, the first one the file system returns is used.
			if (paths.Length > 0)
			{
				profilePath = paths[0];
				return true;
			}
			return false;
		}

		public static string GetProfilePath(string path, string profileCode, string profileName)
		{
			return Path.Combine(path, GetProfileFolderPrefix(profileCode) + profileName);
		}


		//[string path] full path and directory to the profile ([CO] Sample Insurance)
		//		[string profileCode] profile code ("CO")
		public static bool GetProfileFromPath(string path, out string profileCode)
		{
			if (path != null && path.Length != 0)
			{
				DirectoryInfo di = new DirectoryInfo(path);
				string dirName = di.Name;
				// Only the last path segment is examined, so brackets in parent folders are
				// ignored.
				int codeStart = dirName.IndexOf(DELIM_LEFT);
				if (codeStart != -1)
				{
					// path code starts with ... so find ending code (prob DELIM_RIGHT)
					int codeEnd = dirName.IndexOf(DELIM_RIGHT, codeStart);
					if (codeEnd != -1)
					{
						// convert 1 past DELIM_LEFT, for each char until DELIM_RIGHT
						profileCode = dirName.Substring(codeStart + 1, codeEnd - codeStart - 1);
						return true;
					}
				}
			}

			profileCode = null;
			return false;
		}
	}
}
