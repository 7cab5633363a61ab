using System;

namespace Core.Busi.SmartObjects
{
	/// <summary>
    /// Specifies how to handle duplicate files when a download contains extra embedded SOs that already have a directory structure matching the 'DIR_NAME' 
    /// Note: Some bit operations should be avoided to ensure expansion to more fields
	/// </summary>
	[Flags]
	public enum DuplicateOption
	{
		/// <summary>
		/// SO or files with the same name as one in the download 'DIR_NAME' directory will generate an error.
		/// </summary>
		Ask = 0x0,
		/// <summary>
		/// Replaces any existing files with the same filename and renames the xcmil.
		/// </summary>
		Overwrite = 0x100,
		/// <summary>
		/// Renames the xcmil so accomodate files with the same filename.
		/// </summary>
		Rename = 0x200,
		/// <summary>
		/// Items with the same filename will be excluded from the download.
		/// </summary>
		Bypass = 0x300,
		/// <summary>
		/// The mask.
		/// </summary>
		Mask = 0x300,
		// Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
		None = 0x1
	}
}
