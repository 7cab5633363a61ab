/*
 * TinyMessenger message that carries only its sender and no other data.
 */
namespace Shared
{
	public class ItemsListSketchSelectionReloadFinished : TinyMessenger.TinyMessageBase
	{
		public ItemsListSketchSelectionReloadFinished (object sender) : base(sender)
		{
		}  
	}
}
