namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// Constants representing the screen mode for the Replace/Delete multi-function
	/// item screen.
	/// </summary>
	public enum ItmScr
	{
		Main,
		Replace,
		Remove,
		Reset
	}
}
