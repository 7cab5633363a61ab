/*
 * Declares a void delegate whose only parameter is the sender, with no EventArgs.
 */
namespace XV.UI.Residential
{
	public delegate void FireplaceItemScrollIntoViewEventHandler(object sender);
}
