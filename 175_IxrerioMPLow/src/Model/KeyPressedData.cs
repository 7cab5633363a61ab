/*
 * Immutable record of a key press: the key, the Ctrl, Shift and Alt flags, and the original
 * KeyEventArgs when it was built from one.
 */
using System.Windows.Input;

namespace Ixrerio.MP.Low.Model
{
	public struct KeyPressedData
	{
		public KeyEventArgs Args { get; }

		public Key Key { get; }
		public bool Ctrl { get; }
		public bool Shift { get; }
		public bool Alt { get; }

		#region  Constructors

		public KeyPressedData(Key key, bool ctrl, bool shift, bool alt)
		{
			Args = null;
			Key = key;
			Ctrl = ctrl;
			Shift = shift;
			Alt = alt;
		}
		public KeyPressedData(KeyEventArgs e, bool ctrl, bool shift, bool alt)
			: this(e.Key, ctrl, shift, alt)
		{
			Args = e;
		}
		#endregion  Constructors

		/// <summary>
		/// Modifiers come in a fixed ctrl, shift, alt order; for example, Ctrl+Shift with Key.S
		/// gives "ctrl-shift-S".
		/// </summary>
		public override string ToString()
		{
			string ctrl = Ctrl ? "ctrl-" : "";
			string shift = Shift ? "shift-" : "";
			string alt = Alt ? "alt-" : "";
			return $"{ctrl}{shift}{alt}{Key}";
		}

		/// <summary>
		/// Compares the key and the modifiers only; Args is ignored.
		/// </summary>
		public bool HasSameKeyDataAs(KeyPressedData key)
		{
			return key.Alt == Alt && key.Ctrl == Ctrl && key.Shift == Shift && key.Key == Key;
		}
	}
}
