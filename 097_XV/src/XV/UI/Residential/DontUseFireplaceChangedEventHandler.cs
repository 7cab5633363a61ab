/*
 * Declares a void delegate taking a sender object and an EventArgs argument.
 */
using System;

namespace XV.UI.Residential
{
	public delegate void FireplaceChangedEventHandler(object sender, EventArgs e);
}
