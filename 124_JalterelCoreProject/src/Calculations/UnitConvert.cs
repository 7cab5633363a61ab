using System;
using System.Globalization;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project;

namespace	Jalterel.Core.Project.Calculations
{
	/// <summary>
	/// Converts lengths between sketch coordinates (127 per inch, 5000 per metre), inches, feet,
	/// metres and centimetres, and formats or parses them as feet-inch-fraction or metric strings.
	/// </summary>
	public class	UnitConvert
	{
		/// <summary>
		/// Number of supported tokens to evaluate in a converted string
		/// </summary>
		const int MAX_TOKENS = 7;

		#region Conversion Constants
		const double INCHES_PER_METER = 39.37;
		const int INCHES_PER_FOOT = 12;
		const double METERS_PER_FOOT = 0.3048;
		const double METERS_PER_CM = 0.01;
		/// <summary>
		/// One coordinate is 1/5000 m, so 5000 coordinates make one metre and
		/// MetricRoundingEnum.Whole maps to 5000.
		/// </summary>
		const double METERS_PER_SKU = 0.0002;
		const double METERS_PER_INCH = 0.0254;
		#endregion

		InchRoundingEnum	_rounding;
		MetricRoundingEnum	_mRounding;
		ConvertFormat		_format;

		#region local enums
		public struct	CONVERSION_TABLE
		{
			public CONVERSION_TABLE(double dec, string frac, string decS)
			{
				decValue = dec;
				fracStr = frac;
				decStr = decS;
			}
			public double	decValue;
			public string	fracStr;
			public string	decStr;
		};

		/// <summary>
		/// Each table runs upward from 0 and ends with a row whose decValue is 1 (or 12 for feet);
		/// Round and MakeEnglishString stop scanning at that row.
		/// </summary>
		private static CONVERSION_TABLE[] wholeTable = // NULL terminates the end of the table
			{
				new CONVERSION_TABLE(0, "", ""),
				new CONVERSION_TABLE(1, null, null),
			};

		private static CONVERSION_TABLE[] halfTable = // NULL terminates the end of the table
			{
				new CONVERSION_TABLE(0, "", ""),
				new CONVERSION_TABLE(.5, "1/2", ".5"),
				new CONVERSION_TABLE(1, null, null),
			};

		private static CONVERSION_TABLE[] quarterTable = // NULL terminates the end of the table
			{
				new CONVERSION_TABLE(0, "", ""),
				new CONVERSION_TABLE(.25, "1/4", ".25"),
				new CONVERSION_TABLE(.5, "1/2", ".5"),
				new CONVERSION_TABLE(.75, "3/4", ".75"),
				new CONVERSION_TABLE(1, null, null),
			};

		private static CONVERSION_TABLE[] eighthTable = // NULL terminates the end of the table
			{
				new CONVERSION_TABLE(0, "", ""),
				new CONVERSION_TABLE(.125, "1/8", ".125"),
				new CONVERSION_TABLE(.25, "1/4", ".25"),
				new CONVERSION_TABLE(.375, "3/8", ".375"),
				new CONVERSION_TABLE(.5, "1/2", ".5"),
				new CONVERSION_TABLE(.625, "5/8", ".625"),
				new CONVERSION_TABLE(.75, "3/4", ".75"),
				new CONVERSION_TABLE(.875, "7/8", ".875"),
				new CONVERSION_TABLE(1, null, null),
			};

		private static CONVERSION_TABLE[] sixteenthTable = // NULL terminates the end of the table
			{
				new CONVERSION_TABLE(0, "", ""),
				new CONVERSION_TABLE(.0625, "1/16", ".0625"),
				new CONVERSION_TABLE(.125, "1/8", ".125"),
				new CONVERSION_TABLE(.1875, "3/16", ".1875"),
				new CONVERSION_TABLE(.25, "1/4", ".25"),
				new CONVERSION_TABLE(.3125, "5/16", ".3125"),
				new CONVERSION_TABLE(.375, "3/8", ".25"),
				new CONVERSION_TABLE(.4375, "7/16", ".4375"),
				new CONVERSION_TABLE(.5, "1/2", ".5"),
				new CONVERSION_TABLE(.5625, "9/16", ".5625"),
				new CONVERSION_TABLE(.625, "5/8", ".625"),
				new CONVERSION_TABLE(.6875, "11/16", ".6875"),
				new CONVERSION_TABLE(.75, "3/4", ".75"),
				new CONVERSION_TABLE(.8125, "13/16", ".8125"),
				new CONVERSION_TABLE(.875, "7/8", ".875"),
				new CONVERSION_TABLE(.9375, "15/16", ".9375"),
				new CONVERSION_TABLE(1, null, null),
			};

		private static CONVERSION_TABLE[] footTable = // NULL terminates the end of the table
			{
				new CONVERSION_TABLE(0, "", ""),
				new CONVERSION_TABLE(12, null, null)
			};

		/// <summary>
		/// returns true if this token value is zero or greater, meaning this token
		/// is constant.  If it's negative, the token is considered a unique identifier.
		/// </summary>
		/// <param name="t">token to evaluate, -1 to -5 is unique to the system</param>
		/// <returns>true if the token is a constant value</returns>
		private static bool	IsIntToken(int t)
		{
			// Parsed numbers are stored as non-negative ints, so any negative value in the token
			// array is a UnitTypeEnum marker.
			return (t >= 0);
		}

		// Returns the fraction table used for the given rounding
		private static CONVERSION_TABLE[]	SelectTable(InchRoundingEnum rounding)
		{
			switch(rounding)
			{
			case InchRoundingEnum.Whole:
				return	wholeTable;
			case InchRoundingEnum.Half:
				return	halfTable;
			case InchRoundingEnum.Quarter:
				return	quarterTable;
			case InchRoundingEnum.Eighth:
				return	eighthTable;
			case InchRoundingEnum.Sixteenth:
				return	sixteenthTable;
			case InchRoundingEnum.Foot:
				return	footTable;
			default:
				// A null table makes Round return the floored inch value and MakeEnglishString
				// print no fraction.
				return	null;					// should never happen
			}
		}

		// The following returns the InchRoundingEnum that matches the provided
		// double SKU.  If no larger rounding matches, Sixteenth is returned
		public static InchRoundingEnum	GetRoundingFromSKU(double incrementSKU)
		{
			// the >= instead of > is critical.  If this logic is deviated from, any
			// device that does hard sku calculations will cause incorrect values
			// when rounding.
			if (incrementSKU >= 1524.0) // 1 foot
				return InchRoundingEnum.Foot;
			else if (incrementSKU >= 127.0) // 1 inch
				return	InchRoundingEnum.Whole;
			else if (incrementSKU >= 63.500) // .5 inch
				return	InchRoundingEnum.Half;
			else if (incrementSKU >= 31.75) // .25 inch
				return	InchRoundingEnum.Quarter;
			else if (incrementSKU >= 15.875) // .125 inch
				return	InchRoundingEnum.Eighth;
			else
				return	InchRoundingEnum.Sixteenth;
		}

		// Returns the double value of the SKU associated with the InchRoundingEnum provided
		public static double	GetSKUFromRounding(InchRoundingEnum rnd)
		{
			switch (rnd)
			{
			case InchRoundingEnum.Whole:
				return	127.0;
			case InchRoundingEnum.Half:
				return	63.50;
			case InchRoundingEnum.Quarter:
				return	31.75;
			case InchRoundingEnum.Eighth:
				return	15.875;
			case InchRoundingEnum.Sixteenth:
				return	7.9375;
			case InchRoundingEnum.Foot:
				return	1524.0;
			}

			return	0.0;
		}

		/// <summary>
		/// Thresholds are in coordinates: 5000 is 1 m, 500 is 0.1 m, 50 is 1 cm, 5 is 1 mm.
		/// Anything below 5 falls to TenThousandths.
		/// </summary>
		public static MetricRoundingEnum	GetMetricRoundingFromSKU(double incrementSKU)
		{
			if (incrementSKU >= 5000)
				return	MetricRoundingEnum.Whole;
			else if (incrementSKU >= 500)
				return	MetricRoundingEnum.Tenths;
			else if (incrementSKU >= (500.0 / 10.0))
				return	MetricRoundingEnum.Hundredths;
			else if (incrementSKU >= (500.0 / 100.0))
				return	MetricRoundingEnum.Thousandths;

			return	MetricRoundingEnum.TenThousandths;
		}

		public static double	GetSKUFromMetricRounding(MetricRoundingEnum rnd)
		{
			switch (rnd)
			{
			case MetricRoundingEnum.Whole:
				return	5000.0;
			case MetricRoundingEnum.Tenths:
				return	500.0;
			case MetricRoundingEnum.Hundredths:
				return	50.0;
			case MetricRoundingEnum.Thousandths:
				return	5.0;
			case MetricRoundingEnum.TenThousandths:
				// 0.5 coordinates is 0.0001 m, one step of the fourth decimal place.
				return	(500.0 / 1000.0);
			default:
				return	0.0;
			}
		}
		#endregion

		#region public interface
		public					UnitConvert()
		{
		}

		public					UnitConvert(bool isMetric)
		{
			SetDefaults(isMetric);
		}

		//==========
		// UnitConvert::ConvertUnits property
		//
		// The data type for the measurements are stored in.  If you want all measurements
		// to be in inches, feet, centimeters, coordinates, etc...
		//
		SketchDimensionUnit	_convertunits = SketchDimensionUnit.Inch;
		public SketchDimensionUnit	ConvertUnits
		{
			get {return _convertunits;}
			set	{_convertunits = value;}
		}

		//==========
		// UnitConvert::Rounding property
		//
		// The rounding (to the nearest Inch) factor that changes things like values
		// and what is returned in the functions below.
		public InchRoundingEnum	Rounding
		{
			get {return _rounding;}
			set {_rounding = value;}
		}
		//==========
		// UnitConvert::MetricRounding property
		//
		// The rounding (to the nearest Meter) factor that changes things like values
		// and what is returned in the functions below.
		public MetricRoundingEnum	MetricRounding
		{
			get {return _mRounding;}
			set {_mRounding = value;}
		}

		//==========
		// UnitConvert::Format property
		//
		// The format the string will be encoded in.
		// It is used in MakeString
		//
		public ConvertFormat	Format
		{
			get {return _format;}
			set {_format = value;}
		}

		public void	SetDefaults(bool isMetric)
		{
			if (isMetric)
			{
				ConvertUnits = SketchDimensionUnit.Coordinate;
				MetricRounding = MetricRoundingEnum.Hundredths;
				Format = ConvertFormat.Meters;
			}
			else
			{
				ConvertUnits = SketchDimensionUnit.Coordinate;
				Rounding = InchRoundingEnum.Sixteenth;
				Format = ConvertFormat.FtInch;
			}
		}

		public string	MakeString(double inValue, ConvertFormat format)
		{
			if ((format == ConvertFormat.Meters) || (format == ConvertFormat.Centimeters))
				return MakeMetricString(inValue, format, false);
			else
				return this.MakeEnglishString(inValue, format);
		}

		public string	MakeString(double inValue, ConvertFormat format, bool hideUnits)
		{
			if ((format == ConvertFormat.Meters) || (format == ConvertFormat.Centimeters))
				return MakeMetricString(inValue, format, hideUnits);
			else
				return this.MakeEnglishString(inValue, format);
		}

		public string	MakeEnglishString(double inValue)
		{
			return this.MakeEnglishString(inValue, ConvertFormat.Default);
		}

		public string	MakeEnglishString(double inValue, ConvertFormat format)
		{
			if (format == ConvertFormat.Default)
			{
				format = _format;

				if (format == ConvertFormat.Default)
					format = ConvertFormat.FtInch;
			}

			// Uses the instance's units and inch rounding; only the format can be overridden per
			// call.
			return MakeEnglishString(inValue, format, ConvertUnits, Rounding);
		}

		public static string	MakeEnglishString(double inValue, ConvertFormat format, SketchDimensionUnit convertUnits, InchRoundingEnum rounding)
		{
			// Non-finite input is printed as zero inches instead of reaching the long conversion
			// below.
			if (double.IsNaN(inValue) || double.IsInfinity(inValue) || double.IsNegativeInfinity(inValue))
				return "0\"";

			inValue = UnitsToInches(inValue, convertUnits);
			// Rounding happens before the zero test so that values which round to zero, including
			// negative ones, print as 0" without a sign.
			inValue = Round(inValue, rounding);

			// negative 0 is an invalid number
			if (inValue == 0.0)
			{
				return "0\"";
			}

			string		outString = "";

			// handle negative numbers - mirror this!
			if (SysMath.IsNegative(inValue))
			{
				outString += "-";
				inValue = -inValue;
			}

			// There are three components, feet | inch | fraction
			double	iVal = Math.Floor(inValue);
			// Clamps to the long range so that huge values do not overflow the cast.
			long	iIntVal = iVal > long.MaxValue ? long.MaxValue : iVal < long.MinValue ? long.MinValue : (long)iVal;

			long	feet = 0;
			long	inches;

			if (format == ConvertFormat.FtInch)
			{
				// Example: 41.5 inches gives 41 / 12 = 3 feet, 41 % 12 = 5 inches, and a 1/2
				// fraction, which prints 3' 5 1/2".
				feet = (long)iIntVal / INCHES_PER_FOOT;
				if (feet > 0)
				{
					outString += feet.ToString();
					outString += "'";
				}
				inches = (long)iIntVal % INCHES_PER_FOOT;
			}
			else
			{
				inches = (long)iIntVal;
			}

			if (inches > 0)
			{
				if (feet > 0)
				{
					outString += " ";
				}

				outString += inches.ToString();
			}

			// calculate fractional difference
			double	remainder = inValue - iVal;

			// test to see if there is a remainder of that inch
			if (remainder > 0)
			{
				outString += " ";

				// Handle fractional rounding parameters
				CONVERSION_TABLE[] table = SelectTable(rounding);
				if (table != null)
				{
					int	i = 1;
					// Exact equality works because Round has already snapped the remainder to a
					// table entry. A remainder that is not found stops at the terminating row, and
					// no fraction is printed.
					while ((remainder != table[i].decValue) && (table[i].decValue != 1))
						i++;
					if (table[i].decValue != 1)
						outString += table[i].fracStr;
				}
			}

			// If there is an inch or a fractional remainder, an inch output is necessary
			if ((inches > 0) || (remainder > 0))
			{
				// The inch designator is used unless the format is none
				if (format != ConvertFormat.None)
				{
					outString += "\"";
				}
			}

			return	outString;
		}

		public string		MakeMetricString(double inValue)
		{
			return	MakeMetricString(inValue, ConvertFormat.Meters);
		}

		public string		MakeMetricString(double inValue, ConvertFormat format)
		{
			return	MakeMetricString(inValue, format, false);
		}

		public string		MakeMetricString(double inValue, ConvertFormat format, bool hideUnits)
		{
			if (format == ConvertFormat.None)
			{
				// Format None prints the raw stored value with no unit conversion or rounding.
				return	(inValue).ToString();
			}

			inValue = UnitsToMeters(inValue, ConvertUnits);
			if (format == ConvertFormat.Centimeters)
			{
				// Dividing metres by 0.01 gives centimetres, so 1.25 m becomes 125 cm.
				inValue /= METERS_PER_CM;
			}

			if (format == ConvertFormat.Centimeters)
			{
				return	MakeCentiMetersString(inValue, MetricRounding, hideUnits);
			}
			else
				return	MakeMetersString(inValue, MetricRounding, hideUnits);

		}

		public static string	MakeMetersString(double meters, MetricRoundingEnum metricRnding)
		{
			return	MakeMetersString(meters, metricRnding, false);
		}

		public static string	MakeMetersString(double meters, MetricRoundingEnum metricRnding, bool hideUnits)
		{
			string	outString = RndDoubleToString(meters, metricRnding);

			if (!hideUnits)
			{
				outString += " m";
			}

			return	outString;
		}

		public static string	MakeCentiMetersString(double centimeters, MetricRoundingEnum metricRnding)
		{
			return	MakeCentiMetersString(centimeters, metricRnding, false);
		}

		public static string	MakeCentiMetersString(double centimeters, MetricRoundingEnum metricRnding, bool hideUnits)
		{
			string	outString = RndDoubleToString(centimeters, metricRnding);

			if (!hideUnits)
			{
				outString += " cm";
			}

			return	outString;
		}

		public bool MakeUnit( string inStr, ref int outValue )
		{
			bool isNegative = false;

			if( inStr.StartsWith( "-" ) )
			{
				isNegative = true;
				inStr = inStr.Substring( 1 );
			}

			double d = (double)0;

			if( !MakeUnit( inStr, ref d ) )
				return false;

			// Only the upper bound is clamped; the sign was stripped before parsing, so d is not
			// negative here.
			if( d > (double)int.MaxValue )
				d = (double)int.MaxValue;

			outValue = (int)d;
			outValue = isNegative ? -outValue : outValue;

			return	true;
		}

		public bool	MakeUnit(string inStr, ref double outValue)
		{
			bool	isNegative = false;
			if (inStr.StartsWith("-"))
			{
				isNegative = true;
				inStr = inStr.Substring(1);
			}

			// double.MinValue marks that the parse produced nothing. If parsing fails after a
			// partial value was written, that value is still passed to the caller along with
			// false.
			double	val = double.MinValue;
			if (!StringToInches(inStr, ref val))
			{
				if (SysMath.CompareDoubles(val, double.MinValue) != 0)
				{
					outValue = val;
				}
				return	false;
			}

			// Rounding is done in inches, before converting to the stored units, so the snap
			// matches the fraction tables.
			val = Round(val, _rounding);
			val = InchesToUnits(val, _convertunits);

			outValue = (isNegative ? (-val) : val);
			return	true;
		}

		public bool	MakeMetricUnit(string inStr, ref double outValue)
		{
			if (inStr.Length == 0)
				return	false;

			double	val = 0.0;
			if (ParseMetricString(inStr, ref val))
			{
				// Parsed metric text is read as centimetres when the format is centimetres, and
				// as metres otherwise.
				if (_format == ConvertFormat.Centimeters)
				{
					val = val * METERS_PER_CM;
				}

				// Meters is the default
				val = RoundMetric(val, _mRounding);
				val = MetersToUnits(val, _convertunits);

				outValue = val;
				return	true;
			}

			return	false;
		}

		public static string RndDoubleToString( double val, MetricRoundingEnum precision )
		{
			/* if our precision is greater than 4, use the default
			 * precision, which is what will most likely be used
			 * anyway.
			 */
			string format = null;
			switch( precision )
			{
				case MetricRoundingEnum.Whole:
					format = "0";
					break;
				case MetricRoundingEnum.Tenths:
					format = "0.0";
					break;
				case MetricRoundingEnum.Hundredths:
					format = "0.00";
					break;
				case MetricRoundingEnum.Thousandths:
					format = "0.000";
					break;
				case MetricRoundingEnum.TenThousandths:
					format = "0.0000";
					break;
				default:
					format = "n";
					break;
			}

			// The format uses the current culture's decimal separator.
			return( val.ToString( format ) );
		}
		#endregion

		#region static functions
		public static double	Round(double inchVal, InchRoundingEnum rounding)
		{
			CONVERSION_TABLE[] table = SelectTable(rounding);

			double	iVal = Math.Floor(inchVal);

			if (rounding == InchRoundingEnum.Ceiling)
				return Math.Ceiling(inchVal);

			// If the raw value was passed in, no rounding is necessary
			if (table == null)
				return	iVal;

			if (rounding == InchRoundingEnum.Foot)
				return Math.Round(inchVal/12) * 12;

			double	rndVal = iVal;

			// add the fractional remainder of the whole number value
			double	fraction = inchVal - iVal;
			// Adding half a table step and then taking the largest entry not above the result
			// rounds to the nearest step. With eighths, 0.07 + 0.0625 = 0.1325 picks 1/8, and 0.95
			// + 0.0625 reaches 1, which moves up to the next whole inch.
			fraction += ((table[1].decValue - table[0].decValue) / 2);
			int index = 1;
			while(fraction >= table[index].decValue)
			{
				index++;
				if (table[index-1].decValue == 1)
					break;
			}

			return rndVal + table[index-1].decValue;
		}

		public static int	Round(int sktVal, InchRoundingEnum rounding)
		{
			// 127 coordinates make one inch, so the value is rounded in inches and then scaled
			// back.
			double	roundedVal = Round(sktVal / 127.0, rounding) * 127.0;
			return	(int)roundedVal;
		}

		public static double	RoundMetric(double meters, MetricRoundingEnum rounding)
		{
			// The enum's integer value is used as the number of decimal digits; out-of-range
			// values use the culture's default digits.
			int digits = ((int)rounding > 4 || (int)rounding < 0) ?
						 CultureInfo.CurrentCulture.NumberFormat.NumberDecimalDigits :
						 (int)rounding;

			meters = SysMath.Round(meters, digits);
			return	meters;
		}

		// Rounds sktVal given precision
		//  Sktvals are in 1/5000th of a meter
		public static int	RoundMetric(int sktVal, MetricRoundingEnum rounding)
		{
			// Converts coordinates to metres (times 0.0002), rounds, and converts back.
			double	roundedVal = RoundMetric(sktVal * METERS_PER_SKU, rounding) / METERS_PER_SKU;
			return	(int)roundedVal;
		}

		private static double	UnitsToInches(double valToConvert, SketchDimensionUnit convertUnits)
		{
			double newMeasure = valToConvert;
			switch(convertUnits)
			{
			case SketchDimensionUnit.Coordinate:
				newMeasure = valToConvert / 127.0;
				break;
			case SketchDimensionUnit.Foot:
				newMeasure = valToConvert * 12.0;
				break;
			case SketchDimensionUnit.Meter:
				// Uses 39.37 inches per metre, while UnitsToMeters uses 0.0254 m per inch, so a
				// round trip through both paths is not exact.
				newMeasure = valToConvert * INCHES_PER_METER;
				break;
			case SketchDimensionUnit.Inch:
				break;
			}

			return	newMeasure;
		}

		private static double	InchesToUnits(double valToConvert, SketchDimensionUnit convertUnits)
		{
			double newMeasure = valToConvert;
			switch(convertUnits)
			{
			case SketchDimensionUnit.Coordinate:
				newMeasure = valToConvert * 127.0;
				break;
			case SketchDimensionUnit.Foot:
				newMeasure = valToConvert / 12.0;
				break;
			case SketchDimensionUnit.Meter:
				newMeasure = valToConvert / INCHES_PER_METER;
				break;
			case SketchDimensionUnit.Inch:
				break;
			}

			return	newMeasure;
		}

		private static double	UnitsToMeters(double valToConvert, SketchDimensionUnit convertUnits)
		{
			double newMeasure = valToConvert;
			switch(convertUnits)
			{
				case SketchDimensionUnit.Coordinate:
					newMeasure = valToConvert * METERS_PER_SKU;
					break;
				case SketchDimensionUnit.Foot:
					newMeasure = valToConvert * METERS_PER_FOOT;
					break;

				case SketchDimensionUnit.Inch:
					newMeasure = valToConvert * METERS_PER_INCH;
					break;

				case SketchDimensionUnit.Centimeters:
					newMeasure = valToConvert * METERS_PER_CM;
					break;
			}

			return	newMeasure;
		}

		private static double	MetersToUnits(double valToConvert, SketchDimensionUnit convertUnits)
		{
			double newMeasure = valToConvert;
			switch(convertUnits)
			{
			case SketchDimensionUnit.Coordinate:
				newMeasure = valToConvert / METERS_PER_SKU;
				break;
			case SketchDimensionUnit.Foot:
				newMeasure = valToConvert / METERS_PER_FOOT;
				break;
			case SketchDimensionUnit.Inch:
				newMeasure = valToConvert / METERS_PER_INCH;
				break;

			case SketchDimensionUnit.Centimeters:
				newMeasure = valToConvert / METERS_PER_CM;
				break;
			}

			return	newMeasure;
		}

		private static bool	StringToInches(string str, ref double inches)
		{
			// The extra slot holds the TermChar marker after up to seven tokens.
			int[]	tokens = new int[MAX_TOKENS + 1];

			if (!Tokenize(str, ref tokens))
				return	false;

			return	Evaluate(tokens, ref inches);
		}

		private static bool	ParseMetricString(string str, ref double meters)
		{
			bool	bdot = false;
			string	numStr = "";
			for (int i = 0; i < str.Length; i++)
			{
				switch(str[i])
				{
				case '.':
					// A second '.' is rejected, but ',' is passed through to double.TryParse,
					// which reads it according to the current culture.
					if (bdot)
						return	false;
					numStr += ".";
					bdot = true;
					break;
				case ',':
					numStr += ",";
					break;
				case ' ':
				case 'm':
					break;
				case 'c':
					// A 'c' must be followed by 'm'; 'm' alone and spaces are ignored anywhere in
					// the text.
					if (str.Length < i + 2 || str[i+1] != 'm')
						return	false;
					i++;
					break;
				default:
					if (char.IsDigit(str[i]))
						numStr += str[i].ToString();
					else
						return	false;
					break;
				}
			}

			double	d;
			if (double.TryParse(numStr, out d))
			{
				meters = d;
				return	true;
			}

			return	false;
		}

		private static bool	Tokenize(string str, ref int[] tokens)
		{
			int	i = 0;
			int	count = 0;

			// Skip leading spaces
			while(i != str.Length && str[i] == ' ')
				i++;

			while(i < str.Length)
			{
				if (count >= 7)
					return	false;

				switch (str[i])
				{
				case '\'':
				case ',':
					// A comma is taken as a feet marker, the same as an apostrophe.
					tokens[count++] = (int)UnitTypeEnum.Foot;
					break;

				case '"':
					tokens[count++] = (int)UnitTypeEnum.Inch;
					break;

				case '.':
					{
						// process decimal (special)
						tokens[count++] = (int)UnitTypeEnum.Decimal;

						// Counts leading zeros after the point because the following number token
						// loses them. For ".05", decPlace is 1 and the next token is 5.
						int decPlace = 0;
						while (str.Length > i + 1 && !char.IsDigit(str[i+1]))
						{
							return	false;
						}
						while (str.Length > i + 1 && str[++i] == '0')
						{
							decPlace++;
						}
						tokens[count++] = decPlace;
						// Steps back so the shared i++ below lands on the first non-zero digit,
						// which is then read as its own number token.
						i--;
					}
					break;

				case '/':
					tokens[count++] = (int)UnitTypeEnum.Fraction;
					break;

					// Numbers
				default:
					{
						int		j = i;
						while (j != str.Length && char.IsDigit(str[j]))
						{
							j++;
						}
						if (j == i)		// no digits found
							return false;
						string digitText;
						int		tokVal;
						// Only the first nine digits are parsed so that int.TryParse cannot
						// overflow. The rest of the digits are skipped.
						if (j - i <= 9)
							digitText = str.Substring(i, j - i);
						else
							digitText = str.Substring(i, 9);

						if (int.TryParse(digitText, out tokVal))
						{
							tokens[count++] = tokVal;
						}

						i = j - 1;
					}
					break;
				}

				// Skip spaces
				for (int j = i + 1; j != str.Length && str[j] == ' '; j++)
					i = j;
				i++;
			}
			tokens[count] = (int)UnitTypeEnum.TermChar;
			return	true;
		}

		private static bool	Evaluate(int[] tokens, ref double inches)
		{
			int	idx = 0;
			inches = 0.0;

			// Evaluate reads ahead (idx + 1) without checking bounds. This relies on TermChar
			// ending the array so the look-ahead stays in range.
			if (!IsIntToken(tokens[idx]))
				return	false;

			// This is a foot differential query
			if (tokens[idx + 1] == (int)UnitTypeEnum.Foot)
			{
				inches = tokens[idx] * 12.0;
				idx += 2;
				if (tokens[idx] == (int)UnitTypeEnum.TermChar)
					return	true;
			}
			// Decimal detection
			else if (tokens[idx + 1] == (int)UnitTypeEnum.Decimal)
			{
				EvalDecimal(tokens, ref idx, ref inches);
				if (tokens[idx] != (int)UnitTypeEnum.Inch)
					inches = inches * 12;

				// Keep the foot or inch indiactors
				if (tokens[idx] == (int)UnitTypeEnum.Foot ||
					tokens[idx] == (int)UnitTypeEnum.Inch)
				{
					idx++;
				}

				return	(tokens[idx] == (int)UnitTypeEnum.TermChar);
			}
			// Short-Hand Bump
			else if (tokens[idx + 1] == (int)UnitTypeEnum.TermChar)
			{
				// A bare number is read as feet, so "5" means 60 inches.
				inches = tokens[idx] * 12.0;
				return true;
			}

			return	EvalInches(tokens, ref idx, ref inches, true);
		}

		private static bool	EvalInches(int[] tokens, ref int indexIntoTokens, ref double inches, bool allowFootFraction)
		{
			double	fraction = 0.0;

			if (!IsIntToken(tokens[indexIntoTokens]))
				return	false;

			// Test for decimal / fractional queries
			// This mods the indexIntoTokens
			switch(tokens[indexIntoTokens + 1])
			{
			// If this is only a number and an inch indicator (without a fraction)
			case (int)UnitTypeEnum.Inch:
				fraction = tokens[indexIntoTokens];
				indexIntoTokens++;
				break;
			case (int)UnitTypeEnum.Decimal:
				EvalDecimal(tokens, ref indexIntoTokens, ref fraction);
				break;
			case (int)UnitTypeEnum.Fraction:
				if (!EvalFraction(tokens, ref indexIntoTokens, ref fraction))
					return false;
				break;
			case (int)UnitTypeEnum.TermChar:
				inches = inches + tokens[indexIntoTokens];
				return true;

			default:
				// "5 1/2" puts the whole part first and then adds the fraction tokens that follow
				// it.
				fraction = tokens[indexIntoTokens];
				indexIntoTokens++;
				if (!EvalFraction(tokens, ref indexIntoTokens, ref fraction))
					return false;
				break;
			}

			// An inch indicator is skipped; a foot indicator turns the value into feet
			if (tokens[indexIntoTokens] == (int)UnitTypeEnum.Inch)
				indexIntoTokens++;
			else if (allowFootFraction && tokens[indexIntoTokens] == (int)UnitTypeEnum.Foot)
			{
				indexIntoTokens++;
				// A value followed by a foot marker is in feet, for example 6 1/2' becomes 78
				// inches.
				fraction *= 12;
			}

			inches = inches + fraction;

			return	(tokens[indexIntoTokens] == (int)UnitTypeEnum.TermChar);
		}

		private static bool	EvalFraction(int[] tokens, ref int indexIntoTokens, ref double inches)
		{
			if (!IsIntToken(tokens[indexIntoTokens]))
				return	false;
			if (!IsIntToken(tokens[indexIntoTokens + 2]))
				return	false;

			int		num = tokens[indexIntoTokens];
			int		denom = tokens[indexIntoTokens + 2];
			indexIntoTokens += 3;

			// The numerator must be less than the denominator
			if (num >= denom || denom < 2)
				return	false;

			inches = inches + (double)num / (double)denom;
			return	true;
		}

		private static void	EvalDecimal(int[] tokens, ref int indexIntoTokens, ref double inches)
		{
			inches = inches + tokens[indexIntoTokens];
			indexIntoTokens += 2;
			// There is a decimal, tokens[indexIntoTokens] will determine how many
			// decimal places to go out to
			double	multiplier = Math.Pow(10, tokens[indexIntoTokens]);
			indexIntoTokens++;
			// Decimal numbers calculation
			if (IsIntToken(tokens[indexIntoTokens]))
			{
				int		v = tokens[indexIntoTokens];
				// Scales by the digit count of the fractional number. For ".05", 10^1 is
				// multiplied by 10 for one digit, giving 100, and 5 / 100 = 0.05.
				while ((v = v / 10) != 0)
				{
					multiplier *= 10;
				}
				multiplier *= 10;

				inches = inches + tokens[indexIntoTokens] / multiplier;
				indexIntoTokens++;
			}
		}

		// Converts a decimal feet value to sketch units (127 per inch).
		// The inch part is rounded to whole inches.
		public static double FeetInchToSketchUnits(double feetInchVal)
		{
			int feetVal = (int)Math.Floor(feetInchVal);
			// 5.5 feet gives 5 feet and 6 inches, which is 5 × 1524 + 6 × 127 = 8382 coordinates.
			int inchVal = (int)SysMath.Round((feetInchVal - feetVal) * INCHES_PER_FOOT, 0);

			double result = (double)feetVal * 1524.0;
			result += (double)inchVal * 127.0;

			return result;
		}

		#endregion

	}
}
