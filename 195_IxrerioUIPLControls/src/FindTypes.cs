namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// Constants representing the type of item being searched at the point when the
	/// find operation was paused.
	/// </summary>
	public enum FindTypes
	{
		/// <summary>
		/// The search order is not stated here; keep values stable if they are stored while a
		/// search is paused.
		/// </summary>
		Category,

		Item,
		
		Activity,

		CmpMat,
		
		CmpLab,
		
		CmpEqu,
		
		SptMat,
		
		SptLab,
		
		SptEqu
	}
}
