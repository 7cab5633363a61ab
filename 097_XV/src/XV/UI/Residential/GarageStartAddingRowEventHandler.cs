/*
 * Declares a void delegate taking the sender plus an EventArgs instance.
 */
using System;

namespace XV.UI.Residential
{
	public delegate void GarageStartAddingRowEventHandler(object sender, EventArgs e);
}
