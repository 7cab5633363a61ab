/*
 * Event argument classes for property events: one carries a Busi.Property and a lock-only flag,
 * one adds a settable Cancel, and one carries a single bool.
 */
using System;

namespace Sketch.UI.Controls
{
	public class PropertyEventArgs : EventArgs
	{
		public PropertyEventArgs(Busi.Property prop)
		{
			Property = prop;
			// The one-argument form reports a full change, not only a lock change.
			OnlyLockChange = false;
		}

		public PropertyEventArgs(Busi.Property prop, bool onlyLockChange)
		{
			Property = prop;
			OnlyLockChange = onlyLockChange;
		}

		public Busi.Property Property { get; private set; }
		public bool OnlyLockChange { get; private set; }
	}

	public class PropertyEventWCancelArgs : PropertyEventArgs
	{
		private bool _cancel;

		public PropertyEventWCancelArgs(Busi.Property prop, bool cancel)
            : base(prop)
		{
			_cancel = cancel;
		}

		public bool Cancel
		{
			get { return _cancel; }
			set { _cancel = value; }
		}
	}

	public class BoolEventArgs : EventArgs
	{
		public BoolEventArgs(bool arg)
		{
			Arg = arg;
		}

		public bool Arg { get; private set; }
	}
}
