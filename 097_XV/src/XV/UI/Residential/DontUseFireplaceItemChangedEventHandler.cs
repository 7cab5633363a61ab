/*
 * Declares a void delegate with the usual sender and EventArgs signature.
 */
using System;

namespace XV.UI.Residential
{
	public delegate void FireplaceItemChangedEventHandler(object sender, EventArgs e);
}
