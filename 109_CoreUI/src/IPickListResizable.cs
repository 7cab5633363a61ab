namespace Core.UI
{
	/// <summary>
	/// A control that holds picklists and tells its container before a picklist changes its height
	/// and after it has been laid out again (Picklist and the XV sections).
	/// </summary>
	public interface IPickListResizable
	{
		event PicklistStartResizeEventHandler PicklistStartResize;
		event PicklistFinishResizeEventHandler PicklistFinishResize;
	}
}
