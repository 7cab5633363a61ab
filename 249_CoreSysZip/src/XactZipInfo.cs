using System.IO;
using Core.Sys;
using Core.Sys.NoRes;

namespace Core.Sys.Zip
{
	/// <summary>
	/// Information about a zip file
	/// </summary>
	public class XactZipInfo
	{
		/// <summary>
		/// The zip file container
		/// </summary>
		public readonly XactZip Zip;

		/// <summary>
		/// A tree of items that can be searched for easily
		/// </summary>
		public readonly SysTree<string> Items;

		/// <summary>
		/// Loads a zip file and organizes it into searchable parts
		/// </summary>
		/// <param name="zip"></param>
		public XactZipInfo([NotNull] XactZip zip)
		{
			Zip = zip;
			Items = new SysTree<string>();

			//Build a full list of file names
			SysDictionary<string> dictionary;
			SysDictionary<string> files;
			// Files and directory names come back in separate sets, and both are merged into one
			// sorted tree of paths.
			Zip.GetAllItems(out dictionary, out files);
			// Null names are skipped, and AddIfNotExists keeps a path that occurs in both sets
			// from being stored twice.
			foreach (string name in files)
				if (name != null)
					Items.AddIfNotExists(name);

			foreach (string name in dictionary)
				if (name != null)
					Items.AddIfNotExists(name);
		}

		/// <summary>
		/// Gets a parent directory's information
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		[CanBeNull]
		public static string GetParent([NotNull] string path)
		{
			// Null or empty input returns null; callers such as XactZipFile.Directory map that to
			// the root.
			if (string.IsNullOrEmpty(path))
				return null;

			//Otherwise, get the text before the last slash or return empty
			int index = path.LastIndexOf(Path.DirectorySeparatorChar);
			// A path with no separator lives in the root, so the empty string is returned, e.g.
			// "a\b.txt" gives "a" and "b.txt" gives "".
			return index == -1 ? string.Empty : path.Substring(0, index);
		}

		/// <summary>
		/// Gets an item's name
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		[NotNull]
		public static string GetName([NotNull] string path)
		{
			// The text after the last separator is the name; a path with a trailing separator
			// yields an empty name.
			int index = path.LastIndexOf(Path.DirectorySeparatorChar);
			if (index == -1)
				return path;
			return path.Substring(index + 1);
		}
	}
}
