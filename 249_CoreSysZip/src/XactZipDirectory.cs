using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Core.Sys;
using Core.Sys.NoRes;

namespace Core.Sys.Zip
{
	/// <summary>
	/// Treatment of a folder within a zip as an IVirtualDirectory
	/// </summary>
	public class XactZipDirectory : IVirtualDirectory
	{
		/// <summary>
		/// The full path and name of the directory.  Paths are finished with \
		/// </summary>
		[NotNull]
		public string FullName { get; private set; }

		/// <summary>
		/// The underlying zip file
		/// </summary>
		[NotNull]
		public readonly XactZipInfo ZipInfo;

		/// <summary>
		/// Creates the root directory of the specified zip file
		/// </summary>
		/// <param name="zip">The folder's zip file</param>
		public XactZipDirectory([NotNull] XactZip zip)
			: this(string.Empty, new XactZipInfo(zip))
		{
		}

		/// <summary>
		/// Creates a directory represented by the specified full name
		/// </summary>
		/// <param name="fullName">The folder's full path and name</param>
		/// <param name="zipInfo">Info about the zipfile</param>
		public XactZipDirectory([NotNull] string fullName, [NotNull] XactZipInfo zipInfo)
		{
			// Trailing separators are trimmed so FullName never ends with one; Key adds a single
			// separator back for prefix searches, and the root stays empty.
			FullName = fullName.TrimEnd(Path.DirectorySeparatorChar);
			ZipInfo = zipInfo;
		}

		/// <summary>
		/// Returns a displayable version of the item
		/// </summary>
		/// <returns></returns>
		public override string ToString() { return FullName; }

		/// <summary>
		/// Gets the key used to search for this directory name
		/// </summary>
		[NotNull]
		private string Key { get { return FullName.Length == 0 ? FullName : FullName + Path.DirectorySeparatorChar; } }

		/// <summary>
		/// Identifies whether the directory exists
		/// </summary>
		/// <returns></returns>
		public bool Exists()
		{
			// An empty key is the zip's root, which always exists.
			string key = Key;
			if (key.Length == 0)
				return true;

			SysTree<string> items = ZipInfo.Items;
			int index;
			// FindSpot returning false is treated as the key itself being stored as an entry, so
			// the directory exists.
			if (!items.FindSpot(key, out index))
				return true;  //Equal to name means the zip's root folder

			// When the spot is past the end, no entry sorts at or after the key, so nothing can
			// lie inside this directory.
			if (index >= items.Count)
				return false;

			// The entry at the spot is the first one sorting after the key; the directory exists
			// only if that entry carries the key as a prefix.
			return items[index].StartsWith(key);
		}

		/// <summary>
		/// Gets a subdirectory by name (existance not validated)
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public IVirtualDirectory SubDirectory([NotNull] string name) { return new XactZipDirectory(Path.Combine(FullName, name), ZipInfo); }

		/// <summary>
		/// Gets a file by name (existance not validated)
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public IVirtualFile SubFile([NotNull] string name) { return new XactZipFile(Path.Combine(FullName, name), ZipInfo); }

		/// <summary>
		/// Gets all immediate subdirectories within this directory for file searching
		/// </summary>
		/// <returns></returns>
		public List<IVirtualDirectory> GetDirectories()
		{
			List<IVirtualDirectory> items = new List<IVirtualDirectory>();
			SysDictionary<string> found = new SysDictionary<string>();
			string key = Key;
			SysTree<string> zipItems = ZipInfo.Items;
			int i;
			// Entries are kept sorted, so every name under this directory follows the key's spot
			// in one contiguous run.
			if (!zipItems.FindSpot(key, out i))
				i = zipItems.IndexOf(key);
			int count = 0;
			for (; i < zipItems.Count; i++)
			{
				string name = zipItems[i];
				// The first entry without the prefix ends the sorted run of this
				// directory's children.
				if (!name.StartsWith(key))
					break;  //All the sub elements are done

				count++;
				// Only names ending in a separator are directory entries; file entries inside the
				// run are skipped without ending the scan.
				if (name[name.Length - 1] != Path.DirectorySeparatorChar)
					continue;   //Not a directory entry
				// Everything up to the first separator after the key is the immediate child's
				// path, so deeper entries such as "a\b\c\" fold into "a\b".
				int nameEnd = name.IndexOf(Path.DirectorySeparatorChar, key.Length);
				if (nameEnd == -1)
					continue;   //The directory's own entry
				string fullPath = name.Substring(0, nameEnd);
				// Several deeper entries can share one immediate child, so each child path is
				// added only once.
				if (found.Contains(fullPath))
					continue;   //Already added

				found.Add(fullPath);
				items.Add(new XactZipDirectory(fullPath, ZipInfo));
			}

			// A directory with no entries under its key is reported as missing instead of
			// returning an empty list.
			if (count == 0)
				throw new DirectoryNotFoundException(Jalterel.Core.ResourceStrings.General.RS.COULD_NOT_FIND_PART_OF_RELATIVE_PATH_IN_ZIP(key));

			return items;
		}

		/// <summary>
		/// Gets all immediate subfiles within this directory
		/// </summary>
		/// <returns></returns>
		public List<IVirtualFile> GetFiles()
		{
			List<IVirtualFile> items = new List<IVirtualFile>();
			string key = Key;
			SysTree<string> zipItems = ZipInfo.Items;
			int i;
			if (!zipItems.FindSpot(key, out i))
				i = zipItems.IndexOf(key);
			int count = 0;
			for (; i < zipItems.Count; i++)
			{
				string name = zipItems[i];
				// Here both files and directories count toward the run, so the first name of
				// either kind without the prefix ends the scan.
				if (!name.StartsWith(key))
					break;

				count++;
				// A name with no separator after the key is an immediate child; a trailing
				// separator also excludes this directory's own entry and subfolders.
				if (name.Length > key.Length && name.IndexOf(Path.DirectorySeparatorChar, key.Length) == -1)
					items.Add(new XactZipFile(name, ZipInfo));
			}

			// As with GetDirectories, an empty run means the directory is missing.
			if (count == 0)
				throw new DirectoryNotFoundException(Jalterel.Core.ResourceStrings.General.RS.COULD_NOT_FIND_PART_OF_RELATIVE_PATH_IN_ZIP(key));

			return items;
		}

		/// <summary>
		/// Converts the user search pattern expression to .NET search pattern
		/// </summary>
		/// <param name="userPattern"></param>
		/// <returns></returns>
		[NotNull]
		private static string GetRegexPattern([NotNull] string userPattern)
		{
			//The order of the replacements is important! Do not change them!
			string pattern = Regex.Escape(userPattern);  //Get all the escape / chars translated and replace standard wildcards

			//Now replace ? with . for regular expression syntax
			pattern = "^" + pattern.Replace("\\?", ".").Replace('_', '.').Replace("\\*", ".*") + "$";
			// After the replacements, any run of two or more unescaped dots becomes an exact
			// count, e.g. "??" gives "..", then ".{2}".
			pattern = Regex.Replace(pattern, @"(?<!\\)(\.(?!\*)){2,}", m => ".{" + m.Length + "}");  //Replace the matched . in the pattern with upto .{n} where n is length of match
			return pattern;
		}

		/// <summary>
		/// Gets all subfiles within this directory
		/// </summary>
		/// <param name="pattern"></param>
		/// <param name="searchOption"></param>
		/// <returns></returns>
		public List<IVirtualFile> GetFiles([NotNull] string pattern, SearchOption searchOption)
		{
			List<IVirtualFile> found = new List<IVirtualFile>();
			// The user wildcard is turned into an anchored regex once, before the scan.
			pattern = GetRegexPattern(pattern);
			string key = Key;
			SysTree<string> zipItems = ZipInfo.Items;
			int i;
			if (!zipItems.FindSpot(key, out i))
				i = zipItems.IndexOf(key);
			for (; i < zipItems.Count; i++)
			{
				string current = zipItems[i];
				// Entries ending in a separator are directories and are skipped without ending the
				// scan.
				if (current[current.Length - 1] == Path.DirectorySeparatorChar)
					continue;   //Not a file

				// The first file name outside the key's prefix ends the sorted run.
				if (!current.StartsWith(key))
					break;  //All the sub elements are done

				if (searchOption == SearchOption.TopDirectoryOnly)
				{
					// For TopDirectoryOnly, a separator after the key means the file is in a
					// subfolder.
					if (current.IndexOf(Path.DirectorySeparatorChar, key.Length) != -1)
						continue;   //Not immediate child
				}

				//Test the name against the pattern
				string fullName = XactZipInfo.GetName(current);
				// Only the last path segment is matched, so the pattern never sees folder names.
				if (Regex.IsMatch(fullName, pattern))
					found.Add(new XactZipFile(current, ZipInfo));
			}

			return found;
		}
	}
}
