/*
 * Immutable bundle of an address, a completion callback and an owning UI element, all fixed by the
 * constructor.
 */
using System;
using Ixrerio.Data.Contact;
using System.Windows;

namespace Ixrerio.UI.Global
{
	public class RequestPLMessage
	{
		public AddressDoc Address { get; private set; }
		public Action Callback { get; private set; }
		public UIElement Owner { get; private set; }

		public RequestPLMessage(AddressDoc address, Action callback, UIElement owner)
		{
			Address = address;
			Callback = callback;
			Owner = owner;
		}
	}
}
