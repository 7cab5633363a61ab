/*
 * Wraps an int as a serializable coordinate, converting implicitly from int and double and
 * explicitly back.
 */
using System;

namespace Core.Data
{
	[Serializable]
	public struct Coord
	{
		private int _value;

		public Coord(int value)
		{
			_value = value;
		}

		public Coord(double value)
		{
			// The checked cast truncates toward zero, so 2.7 gives 2 and -2.7 gives -2, and throws
			// OverflowException for NaN or values outside the int range.
			_value = checked((int)value);
		}

		public static implicit operator Coord(int value)
		{
			return new Coord(value);
		}

		public static implicit operator Coord(double value)
		{
			return new Coord(value);
		}

		public static explicit operator int(Coord coord)
		{
			return coord._value;
		}

		public static explicit operator double(Coord coord)
		{
			return coord._value;
		}

		public string ToString(string format, IFormatProvider formatProvider)
		{
			return _value.ToString(format, formatProvider);
		}
	}
}
