/*
 * Declares a void delegate taking a single object argument and no EventArgs.
 */
namespace XV.UI.Residential
{
	public delegate void FireplaceScrollIntoViewEventHandler(object sendere);
}
