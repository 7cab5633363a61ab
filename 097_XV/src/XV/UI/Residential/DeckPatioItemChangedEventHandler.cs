/*
 * Declares a void delegate with the usual sender and EventArgs signature.
 */
using System;

namespace XV.UI.Residential
{
	public delegate void DeckPatioItemChangedEventHandler(object sender, EventArgs e);
}
