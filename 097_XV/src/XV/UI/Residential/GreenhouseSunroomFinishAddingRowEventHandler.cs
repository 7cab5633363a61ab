/*
 * Declares a void delegate receiving the raising object and an EventArgs value.
 */
using System;

namespace XV.UI.Residential
{
	public delegate void GreenhouseSunroomFinishAddingRowEventHandler(object sender, EventArgs e);
}
