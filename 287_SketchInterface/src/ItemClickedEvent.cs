/*
 * Defines the handler signature for item-click events: a sender and an ItemClickedEventArgs.
 */
namespace Sketch.Interface
{
	public delegate void ItemClickedEventHandler(object sender, ItemClickedEventArgs e);
}
