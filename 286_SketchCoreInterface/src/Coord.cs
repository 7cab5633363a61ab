/*
 * Holds a coordinate as a whole number: ints and doubles convert into it implicitly, while reading
 * the number back out takes an explicit cast to int or double.
 */
using System;
using System.Linq;

namespace Sketch.CoreInterface
{
    /// <summary>
    /// This gets its implicit conversions from ints and doubles.
    /// Doubles are truncated to an int.
    /// </summary>
    public struct Coord
    {
        private int _value;
        public Coord(int value)
        {
            _value = value;
        }
        public Coord(double value)
        {
            // The cast truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
            _value = (int)value;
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

        /// <summary>
        /// Formats the stored integer, so a Coord built from 3.7 prints as 3.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            return _value.ToString(format, formatProvider);
        }
    }
}
