using Core.Sys;
using System;

namespace Core.Data
{
    /// <summary>
    /// A class for storing and returning unit specific measurement data.
    /// </summary>
    public class SketchMeasureData : IConvertible, IEquatable<SketchMeasureData>
    {
        #region const members

        /// <summary>The count unit.</summary>
        public const string COUNT = "Count";
        /// <summary>The inches unit.</summary>
        public const string INCHES = "Inches";
        /// <summary>The feet unit.</summary>
        public const string FEET = "Feet";
        /// <summary>The yards unit.</summary>
        public const string YARDS = "Yards";
        /// <summary>The squares unit.</summary>
        public const string SQUARES = "Squares";



        /// <summary>The meters unit.</summary>
        public const string METERS = "Meters";

        /// <summary>The centimeters unit.</summary>
        public const string CENTIMETERS = "Centimeters";

        /// <summary>The coordinate unit.</summary>
        public const string COORDINATE = "Coordinate";
        #endregion
        private int _unit;
        private double _def;
        private double _min;
        private double _max;
        private double _inc;
        private double _dec;
        /// <summary>
        /// Unit is an index into this array, so the order of these names must not change; Units is
        /// settable, and shrinking it makes stored indexes fall back to 0.
        /// </summary>
        private static string[] _units = new string[] { COUNT,INCHES,FEET,YARDS,SQUARES,METERS,CENTIMETERS,COORDINATE};

        #region units

        /// <summary>
        /// Gets or sets the default.
        /// </summary>
        /// <value>the default.</value>
        public double Default
        {
            get { return _def; }
            set { _def = value; }
        }
        /// <summary>
        /// Gets or sets the minimum.
        /// </summary>
        /// <value>the minimum.</value>
        public double Minimum
        {
            get { return _min; }
            set { _min = value; }
        }

        /// <summary>
        /// Gets or sets the maximum.
        /// </summary>
        /// <value>the maximum.</value>
        public double Maximum
        {
            get { return _max; }
            set { _max = value; }
        }

        /// <summary>
        /// Gets or sets the increment.
        /// </summary>
        /// <value>the increment.</value>
        public double Increment
        {
            get { return _inc; }
            set { _inc = value; }
        }

        /// <summary>
        /// Gets or sets the decrement.
        /// </summary>
        /// <value>the decrement.</value>
        public double Decrement
        {
            get { return _dec; }
            set { _dec = value; }
        }

        /// <summary>
        /// Gets or sets the units available for the measure
        /// </summary>
        public static string[] Units { get { return _units; } set { _units = value;  } }

        /// <summary>
        /// Gets or sets the unit index.
        /// </summary>
        /// <value>the unit index.</value>
        public int Unit
        {
            // The unit list can be replaced after this instance was made, so the index is checked
            // again on read and reset to 0 (Count) when it is now out of range.
            get { if (_unit >= _units.Length) { _unit = 0; } return _unit; }

            // Indexes past the end of the list become 0 instead of throwing; negative values are
            // not caught here.
            set { if (value < _units.Length)  {  _unit = value; } else { _unit = 0; } }
        }
        #endregion
        public override bool Equals(object obj)
        {
            return Equals(obj as SketchMeasureData);
        }
        public bool Equals(SketchMeasureData other)
        {
            // Every field is compared, including the raw unit index, so two instances that differ
            // only in a stale unit index are unequal.
            return (other != null && other._unit == _unit && other._def == _def && other._min == _min && other._max == _max && other._inc == _inc && other._dec == _dec);
        }
        public override int GetHashCode()
        {
            // The hash is built from the same fields that Equals compares, so equal instances
            // hash alike in a dictionary or hash set.
            unchecked
            {
                int hash = _unit;
                hash = hash * 31 + _def.GetHashCode();
                hash = hash * 31 + _min.GetHashCode();
                hash = hash * 31 + _max.GetHashCode();
                hash = hash * 31 + _inc.GetHashCode();
                hash = hash * 31 + _dec.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// Returns the <see cref="string" /> representing the class.
        /// </summary>
        /// <returns>A string that represents the class.</returns>
        public override string ToString()
        {
            // The field order here must match the order FromString reads back: unit, default,
            // minimum, maximum, increment, decrement, for example "1,12,0,144,1,1".
            return _unit + "," + _def + "," + _min + "," + _max + "," + _inc + "," + _dec;
        }

        /// <summary>
        /// Creates the object from a string in the expected format with "," after each push.
        /// </summary>
        /// <param name="val">the quote string.</param>
        /// <returns>if the object was updated.</returns>
        public bool FromString(string val)
        {
            // Returns false and leaves every field untouched on null, empty, wrong field count or
            // any unparsable part.
            if (string.IsNullOrEmpty(val)) { return false; }
            string[] split = val.Split(',');
            // Exactly six comma-separated fields are needed; a culture whose decimal separator is
            // a comma adds extra fields, so the text is rejected.
            if (split.Length != 6) { return false; }
            // The unit is parsed as an int and the other parts as doubles, so text such as
            // "1,12.5,0,144,1,1" keeps its fractional values through a ToString round trip.
            double def, min, max, inc, dec;
            int unit;
            // Each TryParse runs before the && check, so a failure early on does not skip the
            // later parses, and result stays false once any part fails.
            bool result =      int.TryParse(split[0], out unit);
            result =    double.TryParse(split[1], out def) && result;
            result =    double.TryParse(split[2], out min) && result;
            result =    double.TryParse(split[3], out max) && result;
            result =    double.TryParse(split[4], out inc) && result;
            result =    double.TryParse(split[5], out dec) && result;
            if (!result) { return false; }
            // Fields are assigned only after all six parts parse, so the object is never half
            // updated. The unit is stored unchecked here; the Unit getter corrects it later.
            _unit = unit;
            _def = def;
            _min = min;
            _max = max;
            _inc = inc;
            _dec = dec;
            return true;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SketchMeasureData"/> class.
        /// </summary>
        /// <param name="unit">the unit</param>
        /// <param name="def">The default.</param>
        /// <param name="min">The minimum.</param>
        /// <param name="max">The maximum.</param>
        /// <param name="inc">The increment.</param>
        /// <param name="dec">The decrement.</param>
        public SketchMeasureData(int unit, double def, double min, double max, double inc, double dec)
        {
            // This matches the Unit setter: an out-of-range index falls back to 0, which is Count.
            if (unit < _units.Length) { _unit = unit; } else { _unit = 0; }
            _def = def;
            _min = min;
            _max = max;
            _inc = inc;
            _dec = dec;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SketchMeasureData"/> class.
        /// </summary>
        public SketchMeasureData()
        {
            // Defaults use unit index 1, which is Inches, with default 12, range 0 to 144 (12 *
            // 12), and steps of 1.
            _unit = 1;
            _def = 12;
            _min = 0;
            _max = 12 * 12;
            _inc = 1;
            _dec = 1;
        }

        #region IConvertible Members

        /// <summary>
        /// Returns a 64-bit unsigned integer equivalent to the value of this instance.
        /// </summary>
        /// <param name="provider">An <see cref="T:System.IFormatProvider" /> interface implementation that supplies culture-specific information about the format of <paramref name="value" />.</param>
        /// <returns>
        /// A 64-bit unsigned integer equivalent to the value of this instance.
        /// </returns>
        public UInt64 ToUInt64(IFormatProvider provider)
        {
            // The numeric IConvertible conversions all return a fixed zero or empty value and
            // carry none of the measurement data.
            return 0;
        }

        /// <summary>
        /// Returns the sbyte.
        /// </summary>
        /// <param name="provider">The provider.</param>
        public sbyte ToSByte(IFormatProvider provider)
        {
            return 0;
        }

        /// <summary>
        /// Returns a double precision floating point number equivalent to the value of this instance.
        /// </summary>
        /// <param name="provider">An <see cref="T:System.IFormatProvider" /> interface implementation that supplies culture-specific information about the format of <paramref name="value" />.</param>
        /// <returns>
        /// A double precision floating point number equivalent to the value of this instance.
        /// </returns>
        public Double ToDouble(IFormatProvider provider)
        {
            return 0;
        }

        /// <summary>
        /// Returns a <see cref="T:System.DateTime" /> instance equivalent to the value of this instance.
        /// </summary>
        /// <param name="provider">An <see cref="T:System.IFormatProvider" /> interface implementation that supplies culture-specific information about the format of <paramref name="value" />.</param>
        /// <returns>
        /// A <see cref="T:System.DateTime" /> instance equivalent to the value of this instance.
        /// </returns>
        public DateTime ToDateTime(IFormatProvider provider)
        {
            return new DateTime();
        }

        /// <summary>
        /// Returns a single precision floating point number equivalent to the value of this instance.
        /// </summary>
        /// <param name="provider">An <see cref="T:System.IFormatProvider" /> interface implementation that supplies culture-specific information about the format of <paramref name="value" />.</param>
        /// <returns>
        /// A single precision floating point number equivalent to the value of this instance.
        /// </returns>
        public Single ToSingle(IFormatProvider provider)
        {
            return 0;
        }

        /// <summary>
        /// Returns the boolean.
        /// </summary>
        /// <param name="provider">The provider.</param>
        public Boolean ToBoolean(IFormatProvider provider)
        {
            return false;
        }

        /// <summary>
        /// Returns a 32-bit signed integer equivalent to the value of this instance.
        /// </summary>
        /// <param name="provider">An <see cref="T:System.IFormatProvider" /> interface implementation that supplies culture-specific information about the format of <paramref name="value" />.</param>
        /// <returns>
        /// A 32-bit signed integer equivalent to the value of this instance.
        /// </returns>
        public Int32 ToInt32(IFormatProvider provider)
        {
            return 0;
        }

        /// <summary>
        /// Returns a 16-bit unsigned integer equivalent to the value of this instance.
        /// </summary>
        /// <param name="provider">An <see cref="T:System.IFormatProvider" /> interface implementation that supplies culture-specific information about the format of <paramref name="value" />.</param>
        /// <returns>
        /// A 16-bit unsigned integer equivalent to the value of this instance.
        /// </returns>
        public UInt16 ToUInt16(IFormatProvider provider)
        {
            return 0;
        }

        /// <summary>
        /// Returns a 16-bit signed integer equivalent to the value of this instance.
        /// </summary>
        /// <param name="provider">An <see cref="T:System.IFormatProvider" /> interface implementation that supplies culture-specific information about the format of <paramref name="value" />.</param>
        /// <returns>
        /// A 16-bit signed integer equivalent to the value of this instance.
        /// </returns>
        public Int16 ToInt16(IFormatProvider provider)
        {
            return 0;
        }

        /// <summary>
        /// Converts the value of the current <see cref="T:System.IConvertible" /> object to its equivalent string representation using the specified culture-specific formatting information.
        /// </summary>
        /// <param name="provider">An <see cref="T:System.IFormatProvider" /> interface implementation that supplies culture-specific formatting information about this instance.</param>
        /// <returns>
        /// A string instance that is equivalent to the value of the current <see cref="T:System.IConvertible" /> object.
        /// </returns>
        String IConvertible.ToString(IFormatProvider provider)
        {
            // This gives the same comma-separated text that FromString accepts.
            return ToString();
        }

        /// <summary>
        /// Returns the byte.
        /// </summary>
        /// <param name="provider">The provider.</param>
        public Byte ToByte(IFormatProvider provider)
        {
            return 0;
        }

        /// <summary>
        /// Returns the char.
        /// </summary>
        /// <param name="provider">The provider.</param>
        public Char ToChar(IFormatProvider provider)
        {
            return '\0';
        }

        /// <summary>
        /// Returns a 64-bit signed integer equivalent to the value of this instance.
        /// </summary>
        /// <param name="provider">An <see cref="T:System.IFormatProvider" /> interface implementation that supplies culture-specific information about the format of <paramref name="value" />.</param>
        /// <returns>
        /// A 64-bit signed integer equivalent to the value of this instance.
        /// </returns>
        public Int64 ToInt64(IFormatProvider provider)
        {
            return 0;
        }

        /// <summary>
        /// Returns the type code.
        /// </summary>
        public TypeCode GetTypeCode()
        {
            return TypeCode.Object;
        }

        /// <summary>
        /// Returns the decimal.
        /// </summary>
        /// <param name="provider">The provider.</param>
        public Decimal ToDecimal(IFormatProvider provider)
        {
            return 0;
        }

        /// <summary>
        /// Returns a <see cref="T:System.Type" /> instance that represents the type of the value instance of <paramref name="conversionType" />, using the specified culture-specific formatting information.
        /// </summary>
        /// <param name="conversionType">The <see cref="T:System.Type" /> in which the value of the current instance object is to be converted.</param>
        /// <param name="provider">An <see cref="T:System.IFormatProvider" /> interface implementation that supplies culture-specific information about the format of the returned value.</param>
        /// <returns>
        /// A <see cref="T:System.Type" /> instance of type <paramref name="conversionType" />, whose value is equivalent to the value of this instance.
        /// </returns>
        public Object ToType(Type conversionType, IFormatProvider provider)
        {
            // Only string and this type are handled; every other target type returns null instead
            // of throwing.
            if (conversionType == typeof(string))
            {
                return ToString();
            }
            else if (conversionType == typeof(SketchMeasureData))
            {
                return this;
            }
            return null;
        }

        /// <summary>
        /// Returns a 32-bit unsigned integer equivalent to the value of this instance.
        /// </summary>
        /// <param name="provider">An <see cref="T:System.IFormatProvider" /> interface implementation that supplies culture-specific information about the format of <paramref name="value" />.</param>
        /// <returns>
        /// A 32-bit unsigned integer equivalent to the value of this instance.
        /// </returns>
        public UInt32 ToUInt32(IFormatProvider provider)
        {
            return 0;
        }

        #endregion
    }
}
