/*
 * Defines a four-value enum, Materials through Features numbered zero to three, plus three void
 * delegates sharing the sender-and-EventArgs signature.
 */
using System;

namespace XV.UI.Residential
{
	public enum WindowQuestionType
	{
		Materials,
		Type,
		Size,
		Features
	}

	public delegate void WindowControlAddRemoveItemEventHandler(object sender, EventArgs e);
	public delegate void WindowControlChangedEventHandler(object sender, EventArgs e);
	public delegate void WindowItemChangedEventHandler(object sender, EventArgs e);
}
