using System;

namespace Xceed.FileSystem
{
	/// <summary>
	/// A flags value specifying the scope of the filter.
	/// </summary>
	[Flags]
	public enum FilterScope
	{
		/// <summary>
		/// The filter will apply to files only.
		/// </summary>
		File = 1, //0001

		/// <summary>
		/// The filter will apply to folders only.
		/// </summary>
		Folder = 2, //0010

		/// <summary>
		/// The filter will apply to both files and folders.
		/// </summary>
		All = 3 //0011
	}
}
