using System;

namespace Core.Interface.ITables
{
	/// <summary>
	/// [Flags] allows values to be combined with bitwise OR. Bit 0 (value 1) is not used.
	/// </summary>
	[Flags]
	public enum DeserializeFlags
	{
		None,
		/// <summary>
		/// Equals ResetOriginals, which is 2. Because it refers to a member declared below, it must
		/// stay a constant expression.
		/// </summary>
		ClientFromServer = ResetOriginals,
		/// <summary>
		/// Equals None, which is 0. Any HasFlag test on it is always true and cannot tell it apart
		/// from None.
		/// </summary>
		ServerFromClient = None,
		/// <summary>
		/// Resolves to 2, since 1 shifted left by 1 is 2.
		/// </summary>
		ResetOriginals = 0x1 << 1,
		/// <summary>
		/// The state comes from the ERP link (the counterpart of SerializeFlags.ForERP).
		/// </summary>
		ForERP = 0x1 << 2,
	}
}
