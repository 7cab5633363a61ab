/*
 * Declares change kinds, a before/after position and a selected-icon change handler signature.
 */
namespace Ixrerio.UI.Global
{
	public enum ChangeType
	{
		Delete,
		Rotate,
		Rename,
		New,
		None,
	}

	public enum Position
	{
		Before,
		After
	}

	public delegate void SelectedIconChagedEventHandler(object sender, SelectedIconChangedEventArgs args); 
}
