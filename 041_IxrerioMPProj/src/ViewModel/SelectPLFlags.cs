using System;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Proj.ViewModel
{
	/// <summary>
	/// Select PL flags.
	/// </summary>
	[Flags]
	public enum SelectPLFlags
	{
		/// <summary>
		/// None.
		/// </summary>
		NONE = 0,
		/// <summary>
		/// Show the select the 'NONE' link option.
		/// </summary>
		SHOW_NONE_LINK = 1,
		/// <summary>
		/// Read-only mode (no editing allowed).
		/// </summary>
		READ_ONLY = 2,
		/// <summary>
		/// Not selectable (entire row selection not allowed, but just descriptions can be edited).
		/// </summary>
		NOT_SELECTABLE = 4
	}
}
