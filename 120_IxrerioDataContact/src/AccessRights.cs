using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.Contact
{
	/// <summary>
	///		parent: SimpleDoc
	///		children: (none)
	/// </summary>
	public enum AccessRights : int
	{
	    /// <summary>
	    /// Zero is the default, so an unset value reads as ReadWrite.
	    /// </summary>
	    ReadWrite = 0,
		ReadOnly = 1,
		Completed = 2,
	}
} //namespace Ixrerio.Data.Contact
