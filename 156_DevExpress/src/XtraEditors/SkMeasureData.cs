/*
 * Holds one measurement setting: an index into a shared, replaceable table of unit names, plus
 * default, minimum, maximum, increment and decrement values. The constructor and the Unit property
 * turn any index at or past the table's length into 0. ToString writes the six values separated by
 * commas, and FromString reads that form back. Equals compares all six fields. Of the IConvertible
 * members, only string conversion and conversion to this type carry data.
 */
namespace DevExpress.XtraEditors {
	using System;
	using DevExpress.XtraEditors;

	public class SkMeasureData : IConvertible {
		/// <summary>
		/// Shared by every instance and replaceable through Units; Unit checks against the current
		/// length of this array.
		/// </summary>
		static string[] _units = {"Count", "Inches", "Feet", "Yards", "Squares", "Meters", "Centimeters", "Coordinate"};
		static public string[] Units { get {return _units;} set {_units = value;} }
		public const string COUNT = "Count";
		public const string INCHES = "Inches";
		public const string FEET = "Feet";
		public const string YARDS = "Yards";
		public const string SQUARES = "Squares";
		public const string METERS = "Meters";
		public const string CENTIMETERS = "Centimeters";
		public const string COORDINATE = "Coordinate";

		/// <summary>
		/// Index into _units; with the default table, 1 selects "Inches".
		/// </summary>
		int			_unit;
		double		_def;
		double		_min;
		double		_max;
		double		_inc;
		double		_dec;

		public double Default { get {return _def;} set {_def = value;} }
		public double Minimum { get {return _min;} set {_min = value;} }
		public double Maximum { get {return _max;} set {_max = value;} }
		public double Increment { get {return _inc;} set {_inc = value;} }
		public double Decrement { get {return _dec;} set {_dec = value;} }

		public int Unit {
			get	{
				// Checked again on read because Units may be replaced by a shorter array, or
				// FromString may have stored any int. With the eight-name table, a stored 9 reads
				// as 0 and 0 is written back.
				if (_unit >= _units.Length)
					_unit = 0;
				return _unit;
			}
			set {
				if (value < _units.Length)
					_unit = value;  
				else
					_unit = 0;
			}
		}

		public override bool Equals(object obj) {
			SkMeasureData i = obj as SkMeasureData;
			if (i != null && i._unit == _unit &&
				i._def == _def && i._min == _min && i._max == _max && i._inc == _inc && i._dec == _dec)
				return true;
			return false;
		}
		public override int GetHashCode() {
			return base.GetHashCode ();
		}
		public override string ToString() {
			// For a default instance this gives "1,12,0,144,1,1", which FromString accepts.
			return _unit.ToString() + "," + _def.ToString() + "," + _min.ToString() + "," + _max.ToString() + "," + _inc.ToString() + "," + _dec.ToString();
		}

		/// <summary>
		/// Returns false without changing any field if there are not exactly six fields, the unit
		/// fails to parse as an int or any other field fails to parse as a double. Fields are
		/// assigned only after all six have parsed.
		/// </summary>
		public bool FromString(string val) {
			// A null string throws here, because Split is called outside the try block.
			string[] store = val.Split(new char[]{','});
			if (store.Length != 6) return false;
			int unit_;
			double def_;
			double min_;
			double max_;
			double inc_;
			double dec_;
			try {
				// The unit is not checked against the table here; the Unit getter maps an index at
				// or past the table's length to 0 later.
				unit_ = int.Parse(store[0]);
				def_ = double.Parse(store[1]);
				min_ = double.Parse(store[2]);
				max_ = double.Parse(store[3]);
				inc_ = double.Parse(store[4]);
				dec_ = double.Parse(store[5]);
			} catch {
				return false;
			}
			_unit = unit_;
			_def = def_;
			_min = min_;
			_max = max_;
			_inc = inc_;
			_dec = dec_;
			return true;
		}
		public SkMeasureData(int unit, double def, double min, double max, double inc, double dec) {
			// Same rule as the Unit setter: an index at or past the table length becomes 0.
			if (unit < _units.Length) {
				_unit = unit;
			} else {
				_unit = 0;
			}
			_def = def;
			_min = min;
			_max = max;
			_inc = inc;
			_dec = dec;
		}
		public SkMeasureData() {
			// Defaults are unit 1 ("Inches" in the default table), a value of 12 within 0 to 144,
			// and steps of 1 up and down.
			_unit = 1;
			_def = 12;
			_min = 0;
			_max = 144;
			_inc = 1;
			_dec = 1;
		}	
        #region IConvertible Members

        /// <summary>
        /// The numeric, boolean, char and date conversions return fixed zero or default values and
        /// do not read any field.
        /// </summary>
        public UInt64 ToUInt64(IFormatProvider provider) {
            return 0;
        }

        public sbyte ToSByte(IFormatProvider provider) {
            return 0;
        }

        public double ToDouble(IFormatProvider provider) {
            return 0;
        }

        public DateTime ToDateTime(IFormatProvider provider) {
            return new DateTime();
        }

        public float ToSingle(IFormatProvider provider) {
            return 0;
        }

        public bool ToBoolean(IFormatProvider provider) {
            return false;
        }

        public int ToInt32(IFormatProvider provider) {
            return 0;
        }

        public UInt16 ToUInt16(IFormatProvider provider) {
            return 0;
        }

        public short ToInt16(IFormatProvider provider) {
            return 0;
        }

        string IConvertible.ToString(IFormatProvider provider) {
            return this.ToString();
        }

        public byte ToByte(IFormatProvider provider) {
            return 0;
        }

        public char ToChar(IFormatProvider provider) {
            return '\0';
        }

        public Int64 ToInt64(IFormatProvider provider) {
            return 0;
        }

        /// <summary>
        /// Reports TypeCode.Object, so Convert treats this as a non-primitive type.
        /// </summary>
        public TypeCode GetTypeCode() {
            return TypeCode.Object;
        }

        public decimal ToDecimal(IFormatProvider provider) {
            return 0;
        }

        /// <summary>
        /// Only string, which gives the ToString form, and SkMeasureData itself, which gives this
        /// instance, are supported; any other type gives null.
        /// </summary>
        public object ToType(Type conversionType, IFormatProvider provider) {
            if(conversionType == typeof(string))
                return this.ToString();
            if(conversionType == typeof(SkMeasureData))
                return this;
            return null;
        }

        public UInt32 ToUInt32(IFormatProvider provider) {
            return 0;
        }

        #endregion
    }
}
