using System;
using System.Diagnostics.CodeAnalysis;

namespace Core.Sys
{
	/// <summary>
	/// Conversion and parsing between sketch units and other units of measure
	/// </summary>
	public class UnitConvert
	{
		/// <summary>
		/// Maximum number of tokens expected
		/// A maximum of 9 chars allowed per int token and the maximum length allowed for string to be parsed in msg is 63
		/// 63 / 9 = 7
		/// </summary>
		const int MAX_TOKENS = 7;

		/// <summary>
		/// Inches in one meter
		/// </summary>
		const double INCHES_PER_METER = 39.37;

		/// <summary>
		/// Inches in one foot
		/// </summary>
		const int INCHES_PER_FOOT = 12;

		/// <summary>
		/// Meters in one foot
		/// </summary>
		const double METERS_PER_FOOT = 0.3048;

		/// <summary>
		/// Meters in one centimeter
		/// </summary>
		const double METERS_PER_CM = 0.01;

		/// <summary>
		/// Meters in one sketch unit
		/// </summary>
		const double METERS_PER_SKU = 0.0002;

		/// <summary>
		/// Meters in one inch
		/// </summary>
		const double METERS_PER_INCH = 0.0254;

		/// <summary>
		/// Decimal table for whole inches
		/// </summary>
		private static CONVERSION_TABLE[] wholeTable =
		{
			new CONVERSION_TABLE( 0.0, "", ""),
			new CONVERSION_TABLE( 1.0, null, null )
		};

		/// <summary>
		/// Decimal table for half inches
		/// </summary>
		private static CONVERSION_TABLE[] halfTable =
		{
			new CONVERSION_TABLE( 0.0, "", "" ),
			new CONVERSION_TABLE( 1.0 / 2.0, "1/2", ".5" ),
			new CONVERSION_TABLE( 1.0, null, null )
		};

		/// <summary>
		/// Decimal table for quarter inches
		/// </summary>
		private static CONVERSION_TABLE[] quarterTable =
		{
			new CONVERSION_TABLE( 0.0, "", "" ),
			new CONVERSION_TABLE( 1.0 / 4.0, "1/4", ".25" ),
			new CONVERSION_TABLE( 1.0 / 2.0, "1/2", ".5" ),
			new CONVERSION_TABLE( 3.0 / 4.0, "3/4", ".75" ),
			new CONVERSION_TABLE( 1.0, null, null )
		};

		/// <summary>
		/// Decimal table for eighth inches
		/// </summary>
		private static CONVERSION_TABLE[] eighthTable =
		{
			new CONVERSION_TABLE( 0.0, "", "" ),
			new CONVERSION_TABLE( 1.0 / 8.0, "1/8", ".125" ),
			new CONVERSION_TABLE( 1.0 / 4.0, "1/4", ".25" ),
			new CONVERSION_TABLE( 3.0 / 8.0, "3/8", ".375" ),
			new CONVERSION_TABLE( 1.0 / 2.0, "1/2", ".5" ),
			new CONVERSION_TABLE( 5.0 / 8.0, "5/8", ".625" ),
			new CONVERSION_TABLE( 3.0 / 4.0, "3/4", ".75" ),
			new CONVERSION_TABLE( 7.0 / 8.0, "7/8", ".875" ),
			new CONVERSION_TABLE( 1.0, null, null )
		};

		/// <summary>
		/// Decimal table for sixteenth inches
		/// </summary>
		private static CONVERSION_TABLE[] sixteenthTable =
		{
			new CONVERSION_TABLE( 0.0, "", "" ),
			new CONVERSION_TABLE( 1.0 / 16.0, "1/16", ".0625" ),
			new CONVERSION_TABLE( 1.0 / 8.0, "1/8", ".125" ),
			new CONVERSION_TABLE( 3.0 / 16.0, "3/16", ".1875" ),
			new CONVERSION_TABLE( 1.0 / 4.0, "1/4", ".25" ),
			new CONVERSION_TABLE( 5.0 / 16.0, "5/16", ".3125" ),
			new CONVERSION_TABLE( 3.0 / 8.0, "3/8", ".375" ),
			new CONVERSION_TABLE( 7.0 / 16.0, "7/16", ".4375" ),
			new CONVERSION_TABLE( 1.0 / 2.0, "1/2", ".5" ),
			new CONVERSION_TABLE( 9.0 / 16.0, "9/16", ".5625" ),
			new CONVERSION_TABLE( 5.0 / 8.0, "5/8", ".625" ),
			new CONVERSION_TABLE( 11.0 / 16.0, "11/16", ".6875" ),
			new CONVERSION_TABLE( 3.0 / 4.0, "3/4", ".75" ),
			new CONVERSION_TABLE( 13.0 / 16.0, "13/16", ".8125" ),
			new CONVERSION_TABLE( 7.0 / 8.0, "7/8", ".875" ),
			new CONVERSION_TABLE( 15.0 / 16.0, "15/16", ".9375" ),
			new CONVERSION_TABLE( 1.0, null, null )
		};

		/// <summary>
		/// Used only for Foot rounding; Round handles Foot before touching the table, and in output
		/// the 12.0 entry acts as the end marker.
		/// </summary>
		private static CONVERSION_TABLE[] footTable =
		{
			new CONVERSION_TABLE( 0.0, "", "" ),
			new CONVERSION_TABLE( 12.0, null, null)
		};
		
		#region local methods

		/// <summary>
		/// Determines if token is an integer token
		/// </summary>
		/// <param name="t">token to examine</param>
		/// <returns>true if integer</returns>
		private static bool IsIntToken(int t)
		{
			// Operator tokens are negative (see Tokens), so any value of zero or more is a parsed
			// integer.
			return(0 <= t);
		}

		/// <summary>
		/// Returns the decimal table for a specified rounding enum
		/// </summary>
		private static CONVERSION_TABLE[] SelectTable(InchRoundingEnum rounding)
		{
			switch (rounding)
			{
				case InchRoundingEnum.Whole:
					return (wholeTable);
				case InchRoundingEnum.Half:
					return (halfTable);
				case InchRoundingEnum.Quarter:
					return (quarterTable);
				case InchRoundingEnum.Eighth:
					return (eighthTable);
				case InchRoundingEnum.Sixteenth:
					return (sixteenthTable);
				case InchRoundingEnum.Foot:
					return (footTable);
				default:
					return (null);
			}
		}

		#endregion

		#region public statics

		/// <summary>
		/// Given the increment sku, returns closest matching inch rounding
		/// </summary>
		public static UnitConvert.InchRoundingEnum GetRoundingFromSKU(double incrementSKU)
		{
			// The thresholds assume 127 sketch units per inch: 1524 = 12 * 127, 63.5 = 127 / 2,
			// and so on. An increment is mapped to the largest rounding not coarser than it.
			if (incrementSKU >= 1524) //1ft
			{
				return InchRoundingEnum.Foot;
			}
			else if (incrementSKU >= 127) //1" with sketchunits/inch = 127
			{
				return (InchRoundingEnum.Whole);
			}
			else if (incrementSKU >= 63.5) // 1/2"
			{
				return (InchRoundingEnum.Half);
			}
			else if (incrementSKU >= 31.75) //1/4"
			{
				return (InchRoundingEnum.Quarter);
			}
			else if (incrementSKU >= 15.875) //1/8"
			{
				return (InchRoundingEnum.Eighth);
			}
			else
			{
				return (InchRoundingEnum.Sixteenth);
			}
		}

		/// <summary>
		/// Given enum, returns SKU
		/// </summary>
		public static double GetSKUFromRounding(UnitConvert.InchRoundingEnum rnd)
		{
			switch (rnd)
			{
				case InchRoundingEnum.Whole:
					return (double)127;
				case InchRoundingEnum.Half:
					return 63.5;
				case InchRoundingEnum.Quarter:
					return 31.75;
				case InchRoundingEnum.Eighth:
					return 15.875;
				case InchRoundingEnum.Sixteenth:
					return 7.9375;
				case InchRoundingEnum.Foot:
					return (double)1524;
				default:
					//ERROR
					return (0);
			}
		}

		/// <summary>
		/// Given the increment sku, returns closest matching metric rounding
		/// </summary>
		public static UnitConvert.MetricRoundingEnum GetMetricRoundingFromSKU(double incrementSKU)
		{
			// Metric thresholds follow METERS_PER_SKU = 0.0002: 5000 units = 1 m, 500 = 0.1 m, 50
			// = 0.01 m, 5 = 0.001 m, 0.5 = 0.0001 m.
			if (incrementSKU >= 5000)
			{
				return (MetricRoundingEnum.Whole);
			}
			else if (incrementSKU >= 500)
			{
				return (MetricRoundingEnum.Tenths);
			}
			else if (incrementSKU >= 50)
			{
				return (MetricRoundingEnum.Hundredths);
			}
			else if (incrementSKU >= 5.0)
			{
				return (MetricRoundingEnum.Thousandths);
			}
			else
			{
				return (MetricRoundingEnum.TenThousandths);
			}
		}

		/// <summary>
		/// Given enum, returns SKU value
		/// </summary>
		public static double GetSKUFromMetricRounding(UnitConvert.MetricRoundingEnum rnd)
		{
			switch (rnd)
			{
				case MetricRoundingEnum.Whole:
					return (double)5000;
				case MetricRoundingEnum.Tenths:
					return (double) 500;
				case MetricRoundingEnum.Hundredths:
					return (double)50;
				case MetricRoundingEnum.Thousandths:
					return (double)5;
				case MetricRoundingEnum.TenThousandths:
					return 0.5;
				default:
					//ERROR
					return (0);
			}
		}
		#endregion

		/// <summary>
		/// default units for output string is inches
		/// </summary>
		private SketchDimensionUnit _convertunits = SketchDimensionUnit.Inch;

		/// <summary>
		/// inch rounding factor
		/// </summary>
		private InchRoundingEnum _rounding;

		/// <summary>
		/// metric rounding factor
		/// </summary>
		private MetricRoundingEnum _mRounding;

		/// <summary>
		/// convert format
		/// </summary>
		private ConvertFormat _format;

		public UnitConvert()
		{
		}

		/// <summary>
		/// Creates a convert object with the appropriate defaults, e.g. metric
		/// </summary>
		public UnitConvert(bool isMetric)
		{
			SetDefaults(isMetric);
		}

		#region public properties

		/// <summary>
		/// Set the convert units i.e. internal units
		/// </summary>
		public SketchDimensionUnit ConvertUnits
		{
			get { return _convertunits; }
			set { _convertunits = value; }
		}

		/// <summary>
		/// Set the inch rounding factor
		/// </summary>
		public InchRoundingEnum Rounding
		{
			get { return _rounding; }
			set { _rounding = value; }
		}

		/// <summary>
		/// Set the metric rounding factor
		/// </summary>
		public MetricRoundingEnum MetricRounding
		{
			get { return _mRounding; }
			set { _mRounding = value; }
		}

		/// <summary>
		/// Set the convert format
		/// </summary>
		public ConvertFormat Format
		{
			get { return _format; }
			set { _format = value; }
		}
		#endregion
   
		#region public methods

		/// <summary>
		/// Sets the default rounding, convert format, and convert units.
		/// </summary>
		public void SetDefaults(bool isMetric)
		{
			if (isMetric)
			{
				// Both branches set Coordinate units; only the rounding and format differ. The
				// rounding for the other system is left as it was.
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

		/// <summary>
		/// Converts a value into a string (metric or english).
		/// </summary>
		/// <param name="inValue">input value</param>
		/// <param name="format">format to use (english or metric)</param>
		/// <returns>converted string</returns>
		public string MakeString(double inValue, ConvertFormat format)
		{
			if ((format == ConvertFormat.Meters) || (format == ConvertFormat.Centimeters))
			{
				//metric string
				return (MakeMetricString(inValue, format, false));
			}
			//english
			return (MakeEnglishString(inValue, format));
		}

		/// <summary>
		/// Converts a value into a string (metric or english).
		/// Allows suppressing unit display as appropriate.
		/// </summary>
		/// <param name="inValue">input value</param>
		/// <param name="format">format to use (english or metric)</param>
		/// <param name="hideUnits">true to suppress display of units</param>
		/// <returns>converted string</returns>
		public string MakeString (double inValue, ConvertFormat format, bool hideUnits)
		{
			if ( (format == ConvertFormat.Meters) || (format == ConvertFormat.Centimeters) )
			{
				//metric string
				return (MakeMetricString(inValue, format,hideUnits));
			}
			//english
			return (MakeEnglishString(inValue, format));
		}

		/// <summary>
		/// Convert a value into a string (uses local ConvertFormat value).
		/// </summary>
		/// <param name="inValue">input value</param>
		public string MakeEnglishString (double inValue)
		{
			return (MakeEnglishString(inValue, ConvertFormat.Default));
		}

		/// <summary>
		/// Converts a value into an English string
		/// </summary>
		/// <param name="inValue">input value</param>
		/// <param name="format">format to use (e.g., foot-inch or just inches)</param>
		/// <returns>converted string</returns>
		public string MakeEnglishString (double inValue, ConvertFormat format)
		{
			if (format == ConvertFormat.Default)
			{
				// The assignment falls back to the instance format; Default there too becomes
				// FtInch.
				if ((format = this._format) == ConvertFormat.Default)
				{
					format = ConvertFormat.FtInch; //just in case
				}
			}
			return (UnitConvert.MakeEnglishString (inValue, format, this.ConvertUnits, this.Rounding));
		}

		/// <summary>
		/// Normalize a value into an English string
		/// </summary>
		/// <param name="inValue">input value</param>
		/// <param name="format">format to use (e.g., foot-inch or just inches)</param>
		/// <param name="convertUnits">the units in which the value is expressed (e.g., coordinate)</param>
		/// <param name="rounding">desired rounding (e.g., to the nearest Whole inch)</param>
		/// <returns>converted string</returns>
		public static string MakeEnglishString (double inValue, ConvertFormat format, SketchDimensionUnit convertUnits, InchRoundingEnum rounding)
		{
			if (double.IsNaN (inValue) || double.IsInfinity (inValue) || double.IsNegativeInfinity (inValue))
			{
				// Non-finite input is shown as zero rather than reaching the long conversion
				// below.
				return ("0\"");
			}
			inValue = UnitConvert.UnitsToInches (inValue, convertUnits);
			// Rounding happens before splitting into feet and inches, so the fraction left over is
			// exactly a table value.
			inValue = Round (inValue, rounding);
			if (inValue == 0)
			{
				return ("0\"");
			}
			string engStr = "";
			if (SysMath.IsNegative (inValue))
			{
				engStr += "-";
				inValue = -inValue;
			}
			double inchFloat = Math.Floor (inValue);
			// Clamp so huge values do not overflow the cast to long.
			long inchWhole = inchFloat > Int64.MaxValue ? Int64.MaxValue :
				inchFloat < Int64.MinValue ? Int64.MinValue :
				(long)inchFloat;
			long footWhole = 0;
			long inchFootless;
			if (format == ConvertFormat.FtInch)
			{
				// Example at Sixteenth: 1651 units / 127 = 13 in, so the output is 1' 1".
				footWhole = inchWhole / 12;

				if (footWhole > 0)
				{
					engStr += footWhole.ToString ();
					engStr += "'";
				}
				inchFootless = inchWhole % 12;
			}
			else
			{
				inchFootless = inchWhole;
			}

			if (inchFootless > 0)
			{
				if (footWhole > 0)
				{
					engStr += " ";
				}
				engStr += inchFootless.ToString ();
			}
			// Because of the earlier rounding, remDec equals a table entry exactly; the search
			// below compares with == for that reason.
			double remDec = inValue - inchFloat;
			if (remDec > 0)
			{
				engStr += " ";
				//search for matching string
				CONVERSION_TABLE[] tab = SelectTable (rounding);
				if (tab != null)
				{
					int i = 1;
					// The 1.0 entry ends the search; if it is reached, no fraction text is added.
					while ((remDec != tab[i].decValue) && (1 != tab[i].decValue) )
					{
						i++;
					}
					if (1 != tab[i].decValue)
					{
						engStr += tab[i].fracStr;
					}
					//else - didn't find an entry
				}
			} //remDec > 0

			//format output string
			if ((inchFootless > 0) || (remDec > 0))
			{
				//not a zero value
				if (format != ConvertFormat.None)
				{
					// ConvertFormat.None omits the inch mark; a value of whole feet only also gets
					// no mark, e.g. "2'".
					engStr += "\"";
				}
			}

			return (engStr);
		}

		/// <summary>
		/// Converts a value in meters to a displayable string
		/// </summary>
		/// <param name="inValue">value in meters</param>
		/// <returns>display string</returns>
		public string MakeMetricString (double inValue)
		{
			return (MakeMetricString (inValue, ConvertFormat.Meters));
		}

		/// <summary>
		/// Converts a value to a displayable string in the form specified
		/// </summary>
		/// <param name="inValue">value to format</param>
		/// <param name="format">output format to employ</param>
		/// <returns>displayable string</returns>
		public string MakeMetricString (double inValue, ConvertFormat format)
		{
			return (MakeMetricString (inValue, format, false));
		}

		/// <summary>
		/// Converts a value to a displayable string in the form specified
		/// </summary>
		/// <param name="inValue">value to format</param>
		/// <param name="format">output format to employ</param>
		/// <param name="hideUnits">true to suppress showing units</param>
		/// <returns>displayable string</returns>
		public string MakeMetricString(double inValue, ConvertFormat format, bool hideUnits)
		{
			if (format == ConvertFormat.None)
			{
				// None returns the raw value with no unit conversion or rounding.
				return (inValue.ToString());
			}

			//convert to meters
			inValue = UnitConvert.UnitsToMeters (inValue, ConvertUnits);

			//convert meters to centimeters
			if (format == ConvertFormat.Centimeters)
			{
				// Example: 0.0254 m / 0.01 gives 2.54 cm.
				inValue /= METERS_PER_CM;
			}

			if (format != ConvertFormat.Centimeters)
			{
				return (UnitConvert.MakeMetersString (inValue, this.MetricRounding, hideUnits));
			}
			else
			{
				return (UnitConvert.MakeCentiMetersString (inValue, this.MetricRounding, hideUnits));
			}
		}

		/// <summary>
		/// Convenience function to convert a normalized meter value to unit string
		/// with specified rounding.
		/// </summary>
		/// <param name="meters">value in meters</param>
		/// <param name="metricRnding">desired rounding</param>
		/// <returns>converted string</returns>
		public static string MakeMetersString (double meters, MetricRoundingEnum metricRnding)
		{
			return (MakeMetersString (meters, metricRnding, false));
		}

		/// <summary>
		/// Convenience function to convert a normalized meter value to unit string
		/// with specified rounding.
		/// Allows suppressing unit display with "m"
		/// </summary>
		/// <param name="meters">value in meters</param>
		/// <param name="metricRnding">desired rounding</param>
		/// <param name="hideUnits">true to suppress display of units (i.e. "m")</param>
		/// <returns>converted string</returns>
		public static string MakeMetersString (double meters, MetricRoundingEnum metricRnding, bool hideUnits)
		{
			string retStr = UnitConvert.RndDoubleToString (meters, metricRnding);

			if (!hideUnits)
			{
				retStr += " m";
			}
			return (retStr);
		}

		/// <summary>
		/// Convenience function to convert a normalized centimeter value to unit string
		/// with specified rounding.
		/// </summary>
		/// <param name="centimeters">value in centimeters</param>
		/// <param name="metricRnding">desired rounding</param>
		/// <returns>converted string</returns>
		public static string MakeCentiMetersString (double centimeters, MetricRoundingEnum metricRnding)
		{
			return (MakeCentiMetersString (centimeters, metricRnding, false));
		}

		/// <summary>
		/// Convenience function to convert a normalized centimeter value to unit string
		/// with specified rounding.
		/// Allows suppressing unit display with "cm"
		/// </summary>
		/// <param name="centimeters">value in centimeters</param>
		/// <param name="metricRnding">desired rounding</param>
		/// <param name="hideUnits">true to suppress display of units (i.e. "cm")</param>
		/// <returns>converted string</returns>
		public static string MakeCentiMetersString (double centimeters, MetricRoundingEnum metricRnding, bool hideUnits)
		{
			string retStr = UnitConvert.RndDoubleToString (centimeters, metricRnding);
			if (!hideUnits)
			{
				retStr += " cm";
			}
			return (retStr);
		}

		/// <summary>
		/// Converts a string with English or metric measurements into a value.
		/// Function will generically detect which type of string it is by the presence
		///		of certain characters.
		/// </summary>
		/// <param name="inStr"> string in English or metric form</param>
		/// <param name="outValue">value of the inStr expressed in sketcher internal units</param>
		/// <returns>true if successful</returns>
		public bool MakeUnit ([NotNull]string inStr, ref int outValue)
		{
			bool neg = false;
			if (inStr.StartsWith ("-"))
			{
				neg = true;
				inStr = inStr.Substring (1);
			}
			double forType = 0.0;
			if (!this.MakeUnit (inStr, ref forType))
			{
				return (false);
			}
			// Clamps only the positive size; the sign is applied after, so the negative clamp
			// mirrors it.
			if (forType > Core.Sys.Constants.LONGEST_VALUE)
			{
				forType = Core.Sys.Constants.LONGEST_VALUE;
			}
			outValue = neg ? (int)-forType : (int)forType;
			return (true);
		}

		/// <summary>
		/// Converts a string with English or metric measurements into a value.
		/// Function will generically detect which type of string it is by the presence
		///		of certain characters.
		/// </summary>
		/// <param name="inStr"> string in English or metric form</param>
		/// <param name="outValue">value of the inStr expressed in sketcher internal units</param>
		/// <returns>true if successful</returns>
		public bool MakeUnit ([NotNull]string inStr, ref double outValue)
		{
			bool neg = false;
			// Sign is removed here as well as in the int overload, so "--5" is accepted there as
			// positive.
			if (inStr.StartsWith ("-"))
			{
				neg = true;
				inStr = inStr.Substring (1);
			}
			//try parsing as a inch-based string
			double inchVal = double.MinValue;
			if (UnitConvert.StringToInches (inStr, ref inchVal))
			{
				// Input is rounded in inches to the current rounding before converting to units,
				// so parsed values line up with displayed ones.
				inchVal = UnitConvert.Round (inchVal, this._rounding);
				inchVal = UnitConvert.InchesToUnits (inchVal, this._convertunits);
				outValue = neg ? -inchVal : inchVal;
				return (true);
			}
			else
			{
				// This branch runs only when parsing failed and StringToInches changed inchVal, in
				// which case the partial value is passed out.
				if (SysMath.CompareDoubles (inchVal, double.MinValue) != 0)
				{
					outValue = inchVal;
				}
			}
			return (false);
		}

		/// <summary>
		/// Converts a string with English or metric measurements into a value.
		/// Function will generically detect which type of string it is by the presence
		///		of certain characters.
		/// </summary>
		/// <param name="inStr"> string in English or metric form</param>
		/// <param name="outValue">value of the inStr expressed in sktech internal units</param>
		/// <returns>true if successful</returns>
		public bool MakeMetricUnit([NotNull]string inStr, ref double outValue)
		{
			if (inStr.Length == 0)
			{
				//invalid input string
				return false;
			}

			if (ParseMetricString(inStr, ref outValue))
			{
				// ParseMetricString drops the unit letters, so the number is read as the
				// convertunits quantity; here centimeters are turned into meters before metric
				// rounding.
				if (_convertunits == SketchDimensionUnit.Centimeters)
				{
					//convert into meters
					outValue *= UnitConvert.METERS_PER_CM;
				}

				outValue = RoundMetric(outValue, _mRounding);
				outValue = MetersToUnits(outValue, _convertunits);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Converts the meter value to a number string rounded as desired.
		/// </summary>
		/// <param name="val">value in meters</param>
		/// <param name="precision">number of digits to convert val to</param>
		/// <returns>converted string</returns>
		public static string RndDoubleToString (double val, MetricRoundingEnum precision)
		{
			string doubleFormatString;

			switch (precision)
			{
				case MetricRoundingEnum.Whole:
					doubleFormatString = "0";
					break;
				case MetricRoundingEnum.Tenths:
					doubleFormatString = "0.0";
					break;
				case MetricRoundingEnum.Hundredths:
					doubleFormatString = "0.00";
					break;
				case MetricRoundingEnum.Thousandths:
					doubleFormatString = "0.000";
					break;
				case MetricRoundingEnum.TenThousandths:
					doubleFormatString = "0.0000";
					break;
				default:
					doubleFormatString = "n";
					break;
			}

			// Custom format strings round half away from zero and use the current culture's
			// decimal separator.
			return val.ToString(doubleFormatString);
		}

		/// <summary>
		/// Rounds the inch  value to the nearest unit chosen.
		/// </summary>
		/// <param name="inchVal">value in inches</param>
		/// <param name="rounding">unit to round to</param>
		/// <returns>rounded inch value</returns>
		public static double Round (double inchVal, InchRoundingEnum rounding)
		{
			CONVERSION_TABLE[] tab = SelectTable (rounding);
			double whole = Math.Floor (inchVal);
			if (tab == null)
			{
				return (whole);
			}

			if (rounding == InchRoundingEnum.Foot)
			{
				// Foot rounding uses Math.Round, which rounds halves to even: 18 in becomes 24, 30
				// in becomes 24.
				return (System.Math.Round (inchVal / 12.0) * 12.0);
			}

			// Floor is used even for negatives, so -1.3 becomes -2 plus a positive fraction of
			// 0.7.
			double fractional = whole;
			double partial = inchVal - whole;
			//make sure greater than or equal to half of decimal increment
			partial += (tab[1].decValue - tab[0].decValue) / 2.0;
			//truncate to only one table entry
			int i = 1;
			// Adding half a step then taking the last entry not above it rounds to nearest.
			// Example at Quarter: 0.4 + 0.125 = 0.525, which stops at the 0.5 entry.
			while (partial >= tab[i].decValue)
			{
				i++;
				// Once the 1.0 entry has been passed, stop so i does not run past the table; the
				// result can then be whole + 1.
				if (tab[i-1].decValue == 1)
				{
					//reached the end
					break;
				}
			}
			return (fractional + tab[i-1].decValue);
		}

		/// <summary>
		/// Round an inch integer to the nearest unit chosen.
		/// This is here to support backwards compatibility.
		/// The UI strings are in inches, and legacy answer data
		/// stores the unit converted value of the answer.
		/// Therefore, we need to convert back to inches, then convert back to units
		/// to label the legacy data values in "nice" inch amounts
		/// that are close to the answer-saved values.
		/// The alternative is to convert back to inches, round those properly
		/// and present the rounded value.  This leads to obviously inconsistent answer values
		/// between the notes and the sketches.
		/// </summary>
		/// <param name="sktVal">value in internal sketch units</param>
		/// <param name="rounding">unit to round to</param>
		/// <returns>rounded inch value</returns>
		public static int Round (int sktVal, InchRoundingEnum rounding)
		{
			// The int cast truncates toward zero. A value of 1 unit at Whole rounds to 0 inches.
			return ((int)(UnitConvert.Round ((double)sktVal / (double)Core.Sys.Constants.SKU_PER_INCH, rounding) *
				Core.Sys.Constants.SKU_PER_INCH));
		}

		/// <summary>
		/// Rounds meters to the specified metric rounding.
		/// </summary>
		/// <param name="meters">value in meters</param>
		/// <param name="rounding">unit to round to</param>
		/// <returns>rounded value</returns>
		public static double RoundMetric(double meters, MetricRoundingEnum rounding)
		{
			if (((int)rounding > 4) || ((int)rounding < 0))
			{
				//unknown rounding value - use default rounding number decimal digits
				SysMath.Round (meters, System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalDigits);
			}
			// Enum ordinal equals decimal places: Whole = 0 up to TenThousandths = 4.
			return SysMath.Round (meters, (int)rounding);
		}

		/// <summary>
		/// Round a metric integer to the nearest unit chosen.
		/// This is here to support backwards compatibility.
		/// The UI strings are in meters/centimeters.
		/// Legacy answer data is stored in sketch units, but XactTrim
		/// would utilize a fixed-length StringBuilder thus
		/// these integer values actually represent text from the original value (flawed architecture) -
		/// so we need
		/// to convert back to meters/centimeters, then convert back to sktUnits
		/// to label the legacy data values in "nice" sktUnit amounts
		/// that are close to the answer-saved values.
		/// </summary>
		/// <param name="sktVal">value in internal sketch units</param>
		/// <param name="rounding">unit to round to</param>
		/// <returns>rounded meter value</returns>
		public static int RoundMetric(int sktVal, MetricRoundingEnum rounding)
		{
			// Example at Hundredths: 12345 units = 2.469 m, which rounds to 2.47 and gives 12350
			// units after the truncating cast.
			return ((int)(UnitConvert.RoundMetric (
				sktVal * UnitConvert.METERS_PER_SKU, rounding)
				/ UnitConvert.METERS_PER_SKU));
		}
		#endregion

		#region private methods
		/// <summary>
		/// Converts a unit value into a value in SketchDimensionUnit.Inches
		/// </summary>
		/// <param name="valToConvert">the value to convert</param>
		/// <param name="convertUnits">the units of the valToConvert input</param>
		/// <returns>converted value</returns>
		private static double UnitsToInches (double valToConvert, SketchDimensionUnit convertUnits)
		{
			double newVal = valToConvert;
			switch (convertUnits)
			{
				case SketchDimensionUnit.Coordinate:
					newVal /= Core.Sys.Constants.SKU_PER_INCH;
					break;
				case SketchDimensionUnit.Foot:
					newVal *= 12;
					break;
				case SketchDimensionUnit.Meter:
					newVal *= UnitConvert.INCHES_PER_METER;
					break;
				case SketchDimensionUnit.Inch:
					break;
			}
			return(newVal);
		}

		/// <summary>
		/// Converts a value in SketchDimensionUnit.Inches into a specified units.
		/// </summary>
		/// <param name="valToConvert">the value to convert</param>
		/// <param name="convertUnits">the units to which to convert</param>
		/// <returns>converted value</returns>
		private static double InchesToUnits (double valToConvert, SketchDimensionUnit convertUnits)
		{
			double newVal = valToConvert;

			switch (convertUnits)
			{
				case SketchDimensionUnit.Coordinate:
					newVal *= Core.Sys.Constants.SKU_PER_INCH;
					break;
				case SketchDimensionUnit.Foot:
					newVal /= 12;
					break;
				case SketchDimensionUnit.Meter:
					newVal /= UnitConvert.INCHES_PER_METER;
					break;
				case SketchDimensionUnit.Inch:
					break;
			}
			return(newVal);
		}

		/// <summary>
		/// Converts a distance value in the specified units into meters.
		/// </summary>
		/// <param name="valToConvert">distance to convert</param>
		/// <param name="convertUnits">units from which to convert</param>
		/// <returns>converted meter value</returns>
		private static double UnitsToMeters(double valToConvert, SketchDimensionUnit convertUnits)
		{
			double newVal = valToConvert;

			switch (convertUnits)
			{
				case SketchDimensionUnit.Coordinate:
					newVal *= UnitConvert.METERS_PER_SKU;
					break;
				case SketchDimensionUnit.Foot:
					newVal *= UnitConvert.METERS_PER_FOOT;
					break;
				case SketchDimensionUnit.Inch:
					newVal *= UnitConvert.METERS_PER_INCH;
					break;
				case SketchDimensionUnit.Centimeters:
					newVal *= UnitConvert.METERS_PER_CM;
					break;
				default:
					break;
			}

			return (newVal);
		}

		/// <summary>
		/// Converts a value in meters into sketch units
		/// </summary>
		/// <param name="valToConvert">distance to convert</param>
		/// <param name="convertUnits">the units into which to convert</param>
		/// <returns>converted distance</returns>
		private static double MetersToUnits(double valToConvert, SketchDimensionUnit convertUnits)
		{
			double newVal = valToConvert;

			switch (convertUnits)
			{
				case SketchDimensionUnit.Coordinate:
					newVal /= UnitConvert.METERS_PER_SKU;
					break;
				case SketchDimensionUnit.Foot:
					newVal /= UnitConvert.METERS_PER_FOOT;
					break;
				case SketchDimensionUnit.Inch:
					newVal /= UnitConvert.METERS_PER_INCH;
					break;
				case SketchDimensionUnit.Centimeters:
					newVal /= UnitConvert.METERS_PER_CM;
					break;
				default:
					break;
			}

			return (newVal);
		}

		/// <summary>
		/// Converts a string with English measurements into inches.
		/// </summary>
		/// <param name="str">EN string</param>
		/// <param name="inches">inches</param>
		/// <returns>true if successful</returns>
		private static bool StringToInches ([NotNull]string str, ref double inches)
		{
			// The extra slot holds the End token; Tokenize fails once MAX_TOKENS are used, so End
			// always fits.
			int[] tokens = new int[MAX_TOKENS + 1]; //max number of tokens for user to create, plus the end token
			if (!UnitConvert.Tokenize (str, ref tokens))
			{
				return (false);
			}
			//parse the tokens
			return (UnitConvert.Evaluate (tokens, ref inches));
		}

		/// <summary>
		/// Parses a string representing a metric value with a unit of measurement
		/// and returns the value in meters
		/// </summary>
		/// <param name="str">string to parse</param>
		/// <param name="meters">value of str in meters</param>
		/// <returns>true if parsing was successful</returns>
		private static bool ParseMetricString([NotNull]string str, ref double meters)
		{
			bool haveDecimal = false;
			string newStr = "";

			for (int i = 0; i < str.Length; i++)
			{
				switch (str[i])
				{
					case ' ':
						break;

					// Every "m" is skipped, so "m", "mm" and "cm" units are all dropped and the
					// number is not rescaled.
					case 'm':
						//this could be the second "m" in "mm"
						break;

					case '.':
						if (haveDecimal)
						{
							//invalid string has more than one decimal point
							return false;
						}
						haveDecimal = true;
						newStr += ".";
						break;

					// The comma is kept for double.TryParse, which reads it as a thousands or
					// decimal separator depending on the current culture.
					case ',':
						//handle the stupid Euro comma-thousandths sep char
						newStr += ",";
						break;

					case 'c':
						// A "c" must be followed by "m"; the "m" is consumed here.
						if ((str.Length < i + 2) || (str[i + 1] != 'm'))
						{
							//invalid string has "c" that is not "cm"
							return false;
						}
						i++;
						break;

					default:
						if (char.IsDigit(str[i]))
						{
							newStr += str[i];
						}
						else
						{
							//invalid string has char other than 0-9
							return false;
						}
						break;
				}//end switch
			}

			//try to parse with the current culture
			double val;
			if (double.TryParse(newStr, out val))
			{
				meters = val;
				return true;
			}
			else
			{
				//invalid string value
				return false;
			}
		}

		/// <summary>
		/// Parses an English string into tokens.
		/// </summary>
		/// <param name="str">string to parse</param>
		/// <param name="tokens">return the tokens</param>
		/// <returns>true if successful</returns>
		private static bool Tokenize ([NotNull]string str, [NotNull]ref int[] tokens)
		{
			string tmp = str;
			int i = 0, j = 0;
			//filter off leading spaces
			while ((i != tmp.Length) && (tmp[i] == ' '))
			{
				i++;
			}

			while (i < tmp.Length)
			{
				if (j >= MAX_TOKENS)
				{
					return(false);
				}
				switch (tmp[i])
				{
					case '\'':
					case ',':
						// A comma counts as a foot mark here, unlike in the metric parser.
						tokens[j++] = (int) Tokens.Footmark;
						break;
					case '"':
						tokens[j++] = (int) Tokens.Inchmark;
						break;
					case '.':
						int numZeros = 0;
						tokens[j++] = (int) Tokens.Decimal;
						// Fails when the next character is not a digit, unless the dot is last in
						// the string.
						if ( (tmp.Length > (i+1)) && ('0' != tmp[i+1]) && (!Char.IsDigit(tmp[i+1])) )
						{//decimal must be followed by digits for the parse to continue
						 // accept "0" for legacy functionality
							return(false);
						}
						// Leading zeros after the dot are counted into a separate token because
						// parsing the digits as an int would drop them. Example: ".05" gives
						// Decimal, 1, 5.
						while ((tmp.Length > (i+1)) && (tmp[++i] == '0'))
						{
							numZeros++;
						}
						tokens[j++] = numZeros;
						// Backs up one character because the do-while below advances past the
						// current character.
						i--;
						break;
					case '/':
						tokens[j++] = (int) Tokens.Slash;
						break;
					default:
						int k = i;
						while (k != tmp.Length && char.IsDigit(tmp[k]))
						{
							k++;
						}
						if (k == i)
						{
							return (false);
						}
                        int value;
                        // At most nine digits are parsed so the value fits an int; longer digit
                        // runs lose their trailing digits.
                        if (int.TryParse(tmp.Substring(i, ((k - i) > 9) ? 9 : (k - i)), out value))
                        {
                            tokens[j++] = value;
                        }
						i = k - 1;
						break;
				}
				//filter off any space between tokens
				do
				{
					i++;
				}
				while ((i != tmp.Length) && (tmp[i] == ' '));
			}
			tokens[j] = (int) Tokens.End;
			return (true);
		}



		/// <summary>
		/// Evaluates a tokenized string of English measurements into inches
		/// </summary>
		/// <returns>true if successful</returns>
		private static bool Evaluate ([NotNull]int[] tokens, ref double inches)
		{
			int i = 0;
			inches = 0.0;
			// Every valid English string starts with an integer.
			if (!UnitConvert.IsIntToken(tokens[i]))
			{
				return (false);
			}
			switch ((Tokens)tokens[i+1])
			{
				case Tokens.Footmark:
					inches = tokens[i] * 12.0;
					i += 2;
					// Feet alone, e.g. "5'" = 60 inches; otherwise the inch part follows.
					if ((Tokens)tokens[i] == Tokens.End)
					{
						return (true);
					}
					break;
				case Tokens.Decimal:
					UnitConvert.EvalDecimal (tokens,  ref i, ref inches);
					// A decimal without an inch mark is taken as feet: "2.5" is 30 inches, "2.5\""
					// is 2.5 inches.
					if ((Tokens)tokens[i] != Tokens.Inchmark)
					{
						//we assume feet, so eval into inches
						inches *= 12.0;
					}
					if ((Tokens)tokens[i] == Tokens.Footmark || (Tokens)tokens[i] == Tokens.Inchmark)
					{
						i++;
					}
					return ((Tokens)tokens[i] == Tokens.End);
				case Tokens.End:
					// A bare integer is feet: "10" is 120 inches.
					inches = tokens[i] * 12.0;
					return (true);
			}
			//if we're here, then we should have inches
			return (UnitConvert.EvalInches (tokens, ref i, ref inches,true));
		}

		private static bool EvalInches([NotNull]int[] tokens,
			ref int indexIntoTokens,
			ref double inches,
			bool allowFootFraction)
		{
			double inchesTmp = 0.0;
			if (!UnitConvert.IsIntToken (tokens[indexIntoTokens]))
			{
				return (false);
			}
			switch ((Tokens)tokens[indexIntoTokens+1])
			{
				case Tokens.Inchmark:
					inchesTmp = tokens[indexIntoTokens++];
					break;
				case Tokens.Decimal:
				EvalDecimal (tokens, ref indexIntoTokens, ref inchesTmp);
					break;
				// A plain fraction such as "1/2"; the numerator is at the current index.
				case Tokens.Slash:
					if (!EvalFraction (tokens, ref indexIntoTokens,  ref inchesTmp))
					{
						return (false);
					}
					break;
				case Tokens.End:
					inches += tokens[indexIntoTokens];
					return (true);
				default:
					// A simple fraction
					inchesTmp = tokens[indexIntoTokens++];
					if (!EvalFraction (tokens, ref indexIntoTokens, ref inchesTmp))
					{
						return (false);
					}
					break;
			}
			if (tokens[indexIntoTokens] == (int)Tokens.Inchmark)
			{
				indexIntoTokens++;
			}
			else if (allowFootFraction && tokens[indexIntoTokens] == (int)Tokens.Footmark)
			{
				indexIntoTokens++;
				// A trailing foot mark scales the inch value to feet, so "1/2'" is 6 inches.
				inchesTmp = inchesTmp * 12.0;
			}

			inches += inchesTmp;
			return (tokens[indexIntoTokens] == (int)Tokens.End);
		}

		/// <summary>
		/// Parse a fractional value (i.e. 1/2).
		/// </summary>
		/// <param name="tokens">set of tokens to eval</param>
		/// <param name="indexIntoTokens">current index in the tokens stream</param>
		/// <param name="inches">valu</param>
		private static bool EvalFraction ([NotNull]int[] tokens, ref int indexIntoTokens, ref double inches)
		{

			if (!UnitConvert.IsIntToken (tokens[indexIntoTokens]))
			{
				return (false);
			}
			if (!UnitConvert.IsIntToken (tokens[indexIntoTokens+2]))
			{
				return (false);
			}
			int numerator = tokens[indexIntoTokens];
			int divisor = tokens[indexIntoTokens+2];
			indexIntoTokens += 3;
			// Only proper fractions with divisor 2 or more are accepted; this also rules out
			// division by zero.
			if (numerator >= divisor)
			{
				return (false);
			}
			if (divisor < 2)
			{
				return (false);
			}
			inches += ( (double)numerator / (double)divisor );
			return (true);
		}

		/// <summary>
		/// Evaluates a decimal inch
		/// </summary>
		/// <param name="tokens">set of tokens to parse</param>
		/// <param name="indexIntoTokens">index into the tokens</param>
		/// <param name="inches">result</param>
		private static void EvalDecimal ([NotNull]int[] tokens, ref int indexIntoTokens, ref double inches)
		{
			inches += tokens[indexIntoTokens];
			indexIntoTokens += 2;
			// Starts at 10 raised to the count of leading zeros.
			double decimalPart = Math.Pow (10.0, (double) tokens[indexIntoTokens]);
			indexIntoTokens ++;
			if (UnitConvert.IsIntToken (tokens[indexIntoTokens]))
			{
				int c = tokens[indexIntoTokens];
				// Multiplies by 10 for each further digit, e.g. ".05": zeros = 1, digit 5 → 5 /
				// 100 = 0.05.
				while ((c = c / 10) != 0)
				{
					decimalPart *= 10.0;
				}
				decimalPart *= 10.0;
				inches += (tokens[indexIntoTokens] / decimalPart);
				indexIntoTokens++;
			}
		}

		#endregion
		
		//historical convert, keep for compatibility with XactNote
		/// <summary>
		/// Converts a FeetInch number into SketchUnits, used for backwards compatibility
		/// with legacy note room heights.
		/// </summary>
		/// <param name="feetInchVal">a number including an integer for feet and
		/// a one-time decimal point with fractional part as in: 9.10 for 9' 1" </param>
		public static double FeetInchToSketchUnits(double feetInchVal)
		{
			int feet = (int) Math.Floor(feetInchVal);
			// Reads the fraction as a fraction of a foot, so 9.5 is 9' 6" and a value like 9.10 is
			// read as 9' 1".
			int inches = (int) SysMath.Round((feetInchVal - feet) * 12.0, 0);
			double foot = feet * Constants.SKU_PER_FOOT;
			double inch = inches * Constants.SKU_PER_INCH;
			return foot + inch;
		}

		/// <summary>
		/// Decimal table definition structure
		/// </summary>
		public struct CONVERSION_TABLE
		{
			public double decValue;		//decimal increment
			public string fracStr;		//fraction string
			public string decStr;		//decimal string
			//c'tor
			public CONVERSION_TABLE (double dec, string frac, string decS)
			{
				this.decValue = dec;
				this.fracStr = frac;
				this.decStr = decS;
			}
		}	//end decimal table definition structure

		/// <summary>
		/// Conversion format enumeration
		/// </summary>
		public enum ConvertFormat
		{
			Default,
			FtInch,
			Inches,
			None,
			Meters,
			Centimeters,
			// Named by 194_IxrerioDataProjDoc, which no version of the enum held; added at the end, no number moved.
			OptomizeForEstimate,
			// Named by 041, which no version of the enum held; added at the end, no number moved.
			DecFt
		}

		/// <summary>
		/// Inch rounding enumeration
		/// </summary>
		public enum InchRoundingEnum
		{
			/// <summary>
			/// Round values to the nearest whole number.
			/// </summary>
			Whole,
			/// <summary>
			/// Round values to the nearest 0.5 increment.
			/// </summary>
			Half,
			/// <summary>
			/// Round values to the nearest 0.25 increment.
			/// </summary>
			Quarter,
			/// <summary>
			/// Round values to the nearest 0.125 increment.
			/// </summary>
			Eighth,
			/// <summary>
			/// Round values to the nearest 0.0625 increment.
			/// </summary>
			Sixteenth,
			/// <summary>
			/// round values to the nearest foot increment.
			/// </summary>
			Foot,
			// Named by 194_IxrerioDataProjDoc, which no version of the enum held; added at the end, no number moved.
			Rounding1To100
		}

		/// <summary>
		/// Metric rounding enumeration
		/// </summary>
		public enum MetricRoundingEnum
		{
			/// <summary>
			/// Round values to the nearest whole number.
			/// </summary>
			Whole,
			/// <summary>
			/// Round values to the nearest 0.1 increment.
			/// </summary>
			Tenths,
			/// <summary>
			/// Round values to the nearest 0.01 increment.
			/// </summary>
			Hundredths,
			/// <summary>
			/// Round values to the nearest 0.001 increment.
			/// </summary>
			Thousandths,
			/// <summary>
			/// round values to the nearest 0.0001 increment.
			/// </summary>
			TenThousandths
		}

		/// <summary>
		/// Keys for tokens in the tokens array
		/// </summary>
		public enum Tokens
		{
			/// <summary>
			/// Any value of zero or more is an integer token; only the negatives are operators.
			/// </summary>
			Integer = 0,		//set to this for clarity even though it equals 0
			Footmark = -1,		// matches a foot symbol '
			Inchmark = -2,		// matches an inch symbol "
			Decimal = -3,		// matches a decimal .
			Slash = -4,			// matches a slash /
			End = -5			// special token 
		}
	}
}
