/*
 * Declares a void delegate whose parameters are a sender and EventArgs.
 */
using System;

namespace XV.UI.Residential
{
	public delegate void FireplaceStartAddingRowEventHandler(object sender, EventArgs e);
}
