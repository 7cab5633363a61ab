namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// Constants representing the state of the Find dialog.
	/// </summary>
	public enum FindState
	{
		Stopped,
		Searching,
		Paused
	}
}
