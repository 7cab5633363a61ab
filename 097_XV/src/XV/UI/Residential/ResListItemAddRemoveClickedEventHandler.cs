/*
 * Declares a void delegate with the standard sender and EventArgs parameters.
 */
using System;

namespace XV.UI.Residential
{
	public delegate void ResListItemAddRemoveClickedEventHandler(object sender, EventArgs e);
}
