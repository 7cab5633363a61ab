using System;
using System.Diagnostics.CodeAnalysis;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Calculations
{
	/**
	 * Class for converting inch measurments to our format.  All measurments are stored
	 * in this units.  This class also allows setting the resolution.
	 */
	public class UnitConvert
	{
		/// <summary>
		/// Inch rounding; selects the fraction table used both to round and to format English
		/// lengths.
		/// </summary>
		private InchRoundingEnum _rounding;                // current inch rounding
		private MetricRoundingEnum _mRounding;         // current metric rounding
		private ConvertFormat _format;             // last conversion format

		/// <summary>
		/// Unit the stored values are in; SetDefaults sets it to Coordinate for both metric and
		/// English.
		/// </summary>
		private SketchDimensionUnit _convertunits = SketchDimensionUnit.Inch;                // current conversion units


		public UnitConvert()
		{
		}

		// constructor with isMetric bool
		public UnitConvert(bool isMetric)
		{
			SetDefaults(isMetric);
		}

		// Units that this class converts/builds/returns
		public SketchDimensionUnit ConvertUnits
		{
			get { return _convertunits; }
			set { _convertunits = value; }
		}

		// English rounding of the units, getter and setter
		public InchRoundingEnum Rounding
		{
			get { return _rounding; }
			set { _rounding = value; }
		}

		// Metric precision for rounding
		public MetricRoundingEnum MetricRounding
		{
			get { return _mRounding; }
			set { _mRounding = value; }
		}

		// Format the class is to use to build the units from
		public ConvertFormat Format
		{
			get { return _format; }
			set { _format = value; }
		}

		/**
		 * Set the defaults for this class reference the isMetric bool
		 */
		public void SetDefaults(bool isMetric)
		{
			// Both branches store in Coordinate units; only the rounding and the output format
			// differ.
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

		/**
		 * Main entry to convert to a string.  Format is passed in until we get things working and
		 * will eventually drop and we'll just use Rounding.
		 */
		public string MakeString(double inValue, ConvertFormat format)
		{
			if (format == ConvertFormat.Meters ||
				format == ConvertFormat.Centimeters)
			{
				return MakeMetricString(inValue, format, false);
			}
			else
			{
				return MakeEnglishString(inValue, format);
			}
		}

		/**
		 * Main entry to convert to an English string.  Format is passed in until we get things working and
		 * will eventually drop and we'll just use Rounding.
		 */
		public string MakeEnglishString(double inValue, ConvertFormat format)
		{
			// An Unknown format falls back to the instance format, then to FtInch when that is
			// Unknown too.
			if (format == ConvertFormat.Unknown)
			{
				format = _format;
				if (format == ConvertFormat.Unknown)
					format = ConvertFormat.FtInch;
			}

			return MakeEnglishString(inValue, format, ConvertUnits, Rounding);
		}

		/**
		 * Main entry to convert to an English string.  Format is passed in until we get things working and
		 * will eventually drop and we'll just use Rounding.
		 */
		public static string MakeEnglishString(double inValue, ConvertFormat format, SketchDimensionUnit convertUnits, InchRoundingEnum rounding)
		{
			// NaN and infinities are shown as zero inches rather than passed on to the conversion
			// below.
			if (Double.IsNaN(inValue) ||
				Double.IsInfinity(inValue) ||
				Double.IsNegativeInfinity(inValue))
			{
				// Need to find out why this happens.  Rare
				return "0\"";
			}

			// Rounding happens in inches, before the value is split, so the fraction left over is
			// exactly one of the table values. For example, 1270 coordinates / 127 = 10 inches.
			inValue = UnitsToInches(inValue, convertUnits);
			inValue = Round(inValue, rounding);

			// Values that round to zero, including small negative ones, print as 0" with no sign.
			if (inValue == 0)
			{
				return "0\"";
			}

			string buf;

			bool isNeg;
			if (SysMath.IsNegative(inValue))
			{
				isNeg = true;
				inValue = -inValue;
			}
			else
				isNeg = false;

			// Whole inches, clamped so the cast to long cannot overflow on huge values.
			double lvalue = Math.Floor(inValue);
			long wholeUnits = (lvalue > Int64.MaxValue) ? Int64.MaxValue :
				(lvalue < Int64.MinValue) ? Int64.MinValue : (long)lvalue;

			buf = isNeg ? "-" : "";

			long temp = 0;
			if (format == ConvertFormat.FtInch)
			{
				// Feet are split off only in FtInch format. For example, 30.5 inches gives 2' 6
				// 1/2".
				temp = wholeUnits / 12;
				if (temp > 0)
				{
					buf += temp.ToString();
					buf += "\'";
				}
				wholeUnits = wholeUnits % 12;
			}

			// add inches if any
			if (wholeUnits > 0)
			{
				// The space only separates inches from a preceding feet part.
				if (temp > 0)
					buf += " ";
				buf += wholeUnits.ToString();
			}

			// Set the rounding table according to user selection
			double dec = inValue - lvalue;
			if (dec > 0)
			{
				buf += " ";
				CONVERSION_TABLE[] conversionTable = SelectTable(rounding);
				if (conversionTable != null)
				{
					int i = 1;
					// The search relies on the exact match that Round produced; the 1.0 entry at
					// the end of the table stops it, and then no fraction is written.
					while (dec != conversionTable[i].decValue && conversionTable[i].decValue != 1)
					{
						i++;
					}
					if (conversionTable[i].decValue != 1)
						buf += conversionTable[i].fracStr;
				}
			}

			// The inch mark is added only when inches or a fraction were written. A whole number
			// of feet such as 24 inches gives 2' alone.
			if (wholeUnits > 0 || dec > 0)
			{
				if (format != ConvertFormat.None)
					buf += "\"";
			}
			return buf;
		}

		/**
		 * Main entry to convert to a metric string in meters.
		 */
		public string MakeMetricString(double inValue)
		{
			return MakeMetricString(inValue, ConvertFormat.Meters);
		}

		/// <summary>
		/// Main entry to convert to a metric string.  Format will eventually drop when xml translations have been implemented
		/// </summary>
		/// <param name="inValue">The in value.</param>
		/// <param name="format">The format.</param>
		/// <returns></returns>
		public string MakeMetricString(double inValue, ConvertFormat format)
		{
			return MakeMetricString(inValue, format, false);
		}

		/// <summary>
		/// Main entry to convert to a metric string.  Format will eventually drop when xml translations have been implemented
		/// </summary>
		/// <param name="inValue">The in value.</param>
		/// <param name="format">The format.</param>
		/// <param name="hideUnits">True if we should leave the units out of the string</param>
		/// <returns></returns>
		public string MakeMetricString(double inValue, ConvertFormat format, bool hideUnits)
		{
			// None returns the raw stored value, with no unit conversion and no rounding.
			if (format == ConvertFormat.None)
				return inValue.ToString();

			inValue = UnitsToMeters(inValue, ConvertUnits);
			// Meters to centimeters. For example, 1.5 m / 0.01 = 150 cm.
			if (format == ConvertFormat.Centimeters)
				inValue /= 0.01;

			if (format == ConvertFormat.Centimeters)
				return MakeCentiMetersString(inValue, MetricRounding, hideUnits);
			else
				return MakeMetersString(inValue, MetricRounding, hideUnits);
		}

		/// <summary>
		/// Formats a string in meters
		/// </summary>
		/// <param name="meters">The meters.</param>
		/// <param name="metricRnding">The precision.</param>
		/// <param name="hideUnits">if true hide the units, otherwise, units will be appended at the end.</param>
		/// <returns>The string containg the value</returns>
		public static string MakeMetersString(double meters, MetricRoundingEnum metricRnding, bool hideUnits)
		{
			// The value is only formatted here; RndDoubleToString does the rounding through its
			// format string.
			string formattedVal = RndDoubleToString(meters, metricRnding);

			if (!hideUnits)
				formattedVal += " m";

			return formattedVal;
		}

		/// <summary>
		/// Formats a string in centimeters
		/// </summary>
		/// <param name="centimeters">The centimeters.</param>
		/// <param name="metricRnding">The precision.</param>
		/// <param name="hideUnits">if true hide the units, otherwise, units will be appended at the end.</param>
		/// <returns>The string containg the value</returns>
		public static string MakeCentiMetersString(double centimeters, MetricRoundingEnum metricRnding, bool hideUnits)
		{
			string formattedVal = RndDoubleToString(centimeters, metricRnding);

			if (!hideUnits)
				formattedVal += " cm";

			return formattedVal;
		}


		/**
		 * Main entry to convert a string back into units.  Either format or rounding
		 * could change but they shouldn't be required as this method will try and figure
		 * out what the strings means.
		 * Takes the string that represetns an English inch string - typical formats that we take
		 * are:
		 * 		Format							As wSketch::UnitConvert rounding
		 * --------                        --------
		 * 		14'4 1/2"					UC_ENG_16_ROUNDING
		 * 		14'4 .5"					UC_ENG_DECIMAL_ROUNDING
		 * 		14'4 1/2					UC_ENG_16_ROUNDING
		 * 		14'4.5						UC_ENG_DECIMAL_ROUNDING
		 * 		14'4						UC_ENG_WHOLE_ROUNDING
		 * 		4"							UC_ENG_WHOLE_ROUNDING
		 * 		72.3125"					UC_ENG_DECIMAL_ROUNDING
		 * 		72.4"						UC_ENG_DECIMAL_ROUNDING
		 */
		public bool MakeUnit(string inStr, ref double outValue)
		{
			bool isNeg = false;
			if (inStr.StartsWith("-"))
			{
				isNeg = true;
				inStr = inStr.Substring(1);
			}
			// Double.MinValue marks "not written". A value parsed only in part is still passed
			// back on failure; a failed tokenize is not.
			double inches = Double.MinValue;

			// The sign is stripped above because the tokenizer treats a minus sign as invalid
			// input. It is put back after the conversion.
			if (!StringToInches(inStr, ref inches))
			{
				if (SysMath.CompareDoubles(inches, Double.MinValue) != 0)
				{
					outValue = inches;
				}
				return false;
			}
			// Round in inches first, then convert, so the stored value matches a displayable
			// fraction.
			inches = Round(inches, _rounding);
			inches = InchesToUnits(inches, _convertunits);
			outValue = isNeg ? -inches : inches;
			return true;
		}

		/// <summary>
		/// Converts a metric string to the SketchDimensionUnits specified by ConvertUnits property
		/// </summary>
		/// <param name="inStr">The in STR.</param>
		/// <param name="outValue">The out value.</param>
		/// <returns></returns>
		public bool MakeMetricUnit(string inStr, ref double outValue)
		{
			// An empty string is rejected here rather than parsed as zero.
			if (inStr.Length == 0)
				return false;

			if (ParseMetricString(inStr, ref outValue))
			{
				// Centimeter input is converted to meters first
				if (_format == ConvertFormat.Centimeters)
					outValue = outValue * 0.01;

				// Now we're ready to round -- have to round metric before
				// converting from native format or will be rounded in native
				// format.  This is all about bug #21352
				outValue = RoundMetric(outValue, _mRounding);
				// Rounding happens in meters before the conversion. For example, 1.234 m at
				// Hundredths becomes 1.23 m, which is then stored as 6150 coordinates (1.23 /
				// 0.0002).
				outValue = MetersToUnits(outValue, _convertunits);

				return true;
			}

			return false;
		}

		/**
		 * Convert val to a string with "Hundredths" and such.
		 */
		public static string RndDoubleToString(double val, MetricRoundingEnum precision)
		{
			string formattedVal;
			switch (precision)
			{
				case MetricRoundingEnum.Whole:
					formattedVal = "0";
					break;
				case MetricRoundingEnum.Tenths:
					formattedVal = "0.0";
					break;
				case MetricRoundingEnum.Hundredths:
					formattedVal = "0.00";
					break;
				case MetricRoundingEnum.Thousandths:
					formattedVal = "0.000";
					break;
				case MetricRoundingEnum.TenThousandths:
					formattedVal = "0.0000";
					break;
				default:
					// "n" is the standard number format, which uses the current culture's decimal
					// digits and group separators.
					formattedVal = "n";
					break;
			}

			// The format string rounds as it formats. For example, 2.345 at Tenths gives "2.3".
			return val.ToString(formattedVal);
		}

		/**
		 * Takes an inch value and rounds it for display
		 *
		 * inchVal = double inch value to round
		 */
		public static double Round(double inchVal, InchRoundingEnum rounding)
		{
			double decInchVal;
			double roundVal;
			// With no table (an unrecognised rounding), the result below is simply the floor.
			CONVERSION_TABLE[] conversionTable = SelectTable(rounding);

			roundVal = Math.Floor(inchVal);

			if (conversionTable != null)
			{
				// Foot rounding goes to the nearest multiple of 12. For example, 17 inches becomes
				// 12 and 18 becomes 24.
				if (rounding == InchRoundingEnum.Foot)
				{
					return Math.Round(inchVal / 12.0) * 12.0;
				}

				decInchVal = roundVal;
				double dec = inchVal - roundVal;

				// Adding half a step turns the truncating search below into round-to-nearest. With
				// sixteenths, 4.03 plus 0.03125 is below 0.0625 and gives 4.0, while 4.04 gives
				// 4.0625.
				dec += (conversionTable[1].decValue - conversionTable[0].decValue) / 2.0;
				int i = 1;
				// Stops on the 1.0 entry, so a fraction close to 1 carries to the next whole inch.
				// For example, 4.98 gives 5.0.
				while (dec >= conversionTable[i].decValue)
				{
					i++;
					if (conversionTable[i - 1].decValue == 1)
						break;
				}

				return (decInchVal + conversionTable[i - 1].decValue);
			}
			return roundVal;
		}

		public static double RoundMetric(double meters, MetricRoundingEnum rounding)
		{
			//Note: original code didn't have error checking on rounding.  Check it so we
			// can assert once things are stable.
			switch (rounding)
			{
				case MetricRoundingEnum.Whole:
				case MetricRoundingEnum.Tenths:
				case MetricRoundingEnum.Hundredths:
				case MetricRoundingEnum.Thousandths:
				case MetricRoundingEnum.TenThousandths:
					break;
				default:
					SysMath.Round(meters,
						System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalDigits);
					break;
			}

			// The enum value is used directly as the number of decimal places.
			return SysMath.Round(meters, (int)rounding);
		}

		private static double UnitsToInches(double valToConvert, SketchDimensionUnit convertUnits)
		{
			double converted = valToConvert;

			switch (convertUnits)
			{
				case SketchDimensionUnit.Coordinate:
					// 127 coordinates per inch. This matches the 0.0002 m per coordinate used in
					// UnitsToMeters, since 0.0254 / 127 = 0.0002.
					converted /= 127;
					break;
				case SketchDimensionUnit.Foot:
					converted *= 12;
					break;
				// Meters convert at 39.37 inches per meter here, while the meter helpers use
				// 0.0254.
				case SketchDimensionUnit.Meter:
					converted *= 39.37;
					break;
				case SketchDimensionUnit.Inch:
				default:
					break;
			}

			return converted;
		}

		private static double InchesToUnits(double valToConvert, SketchDimensionUnit convertUnits)
		{
			double converted = valToConvert;

			switch (convertUnits)
			{
				case SketchDimensionUnit.Coordinate:
					converted *= 127;
					break;
				case SketchDimensionUnit.Foot:
					converted /= 12;
					break;
				case SketchDimensionUnit.Meter:
					converted /= 39.37;
					break;
				case SketchDimensionUnit.Inch:
				default:
					break;
			}

			return converted;
		}

		private static double UnitsToMeters(double valToConvert, SketchDimensionUnit convertUnits)
		{
			double converted = valToConvert;

			switch (convertUnits)
			{
				case SketchDimensionUnit.Coordinate:
					converted *= 0.0002;
					break;
				case SketchDimensionUnit.Foot:
					converted *= 0.3048;
					break;
				case SketchDimensionUnit.Inch:
					converted *= 0.0254;
					break;
				case SketchDimensionUnit.Centimeters:
					converted *= 0.01;
					break;
				// Meter and any other unit listed here pass through unchanged.
				default:
					break;
			}

			return converted;
		}

		private static double MetersToUnits(double valToConvert, SketchDimensionUnit convertUnits)
		{
			double converted = valToConvert;

			switch (convertUnits)
			{
				case SketchDimensionUnit.Coordinate:
					converted /= 0.0002;
					break;
				case SketchDimensionUnit.Foot:
					converted /= 0.3048;
					break;
				case SketchDimensionUnit.Inch:
					converted /= 0.0254;
					break;
				case SketchDimensionUnit.Centimeters:
					converted /= 0.01;
					break;
				default:
					break;
			}

			return converted;
		}

		// Public conversion table for display
		public struct CONVERSION_TABLE
		{
			public double decValue;
			public string fracStr;
			public string decStr;

			public CONVERSION_TABLE(double dec, string frac, string decS)
			{
				decValue = dec;
				fracStr = frac;
				decStr = decS;
			}
		};

		/// <summary>
		/// Each table starts with 0.0 and ends with a 1.0 row whose strings are null. Round and
		/// MakeEnglishString both depend on that last row to stop their searches.
		/// </summary>
		static CONVERSION_TABLE[] wholeTable = { new CONVERSION_TABLE(0.0, "", ""), new CONVERSION_TABLE(1.0, null, null) };
		static CONVERSION_TABLE[] halfTable = { new CONVERSION_TABLE(0.0, "", ""),
								  new CONVERSION_TABLE(0.5, "1/2", ".5"), new CONVERSION_TABLE(1.0, null, null) };
		static CONVERSION_TABLE[] quarterTable = { new CONVERSION_TABLE(0.0, "", ""),
								 new CONVERSION_TABLE(0.25, "1/4", ".25"), new CONVERSION_TABLE(0.5, "1/2", ".5"),
								 new CONVERSION_TABLE(0.75, "3/4", ".75"), new CONVERSION_TABLE(1.0, null, null) };
		static CONVERSION_TABLE[] eighthTable = { new CONVERSION_TABLE(0.0, "", ""),
					new CONVERSION_TABLE(0.125, "1/8", ".125"), new CONVERSION_TABLE(0.25, "1/4", ".25"),
					new CONVERSION_TABLE(0.375, "3/8", ".375"), new CONVERSION_TABLE(0.5, "1/2", ".5"),
					new CONVERSION_TABLE(0.625, "5/8", ".625"), new CONVERSION_TABLE(0.75, "3/4", ".75"),
					new CONVERSION_TABLE(0.875, "7/8", ".875"), new CONVERSION_TABLE(1.0, null, null) };

		static CONVERSION_TABLE[] sixteenthTable = { new CONVERSION_TABLE(0.0, "", ""),
				new CONVERSION_TABLE(0.0625, "1/16", ".0625"), new CONVERSION_TABLE(0.125, "1/8", ".125"),
				new CONVERSION_TABLE(0.1875, "3/16", ".1875"), new CONVERSION_TABLE(0.25, "1/4", ".25"),
				new CONVERSION_TABLE(0.3125, "5/16", ".3125"), new CONVERSION_TABLE(0.375, "3/8", ".25"),
				new CONVERSION_TABLE(0.4375, "7/16", ".4375"), new CONVERSION_TABLE(0.5, "1/2", ".5"),
				new CONVERSION_TABLE(0.5625, "9/16", ".5625"), new CONVERSION_TABLE(0.625, "5/8", ".625"),
				new CONVERSION_TABLE(0.6875, "11/16", ".6875"), new CONVERSION_TABLE(0.75, "3/4", ".75"),
				new CONVERSION_TABLE(0.8125, "13/16", ".8125"), new CONVERSION_TABLE(0.875, "7/8", ".875"),
				new CONVERSION_TABLE(0.9375, "15/16", ".9375"), new CONVERSION_TABLE(1.0, null, null) };

		/// <summary>
		/// The foot table ends at 12 instead of 1, but Round handles Foot before it reads the
		/// table.
		/// </summary>
		static CONVERSION_TABLE[] footTable = { new CONVERSION_TABLE(0.0, "", ""), new CONVERSION_TABLE(12.0, null, null) };

		// Selects the Enum table references to private inner class
		private static CONVERSION_TABLE[] SelectTable(InchRoundingEnum rounding)
		{
			switch (rounding)
			{
				case InchRoundingEnum.Whole:
					return wholeTable;
				case InchRoundingEnum.Half:
					return halfTable;
				case InchRoundingEnum.Quarter:
					return quarterTable;
				case InchRoundingEnum.Eighth:
					return eighthTable;
				case InchRoundingEnum.Sixteenth:
					return sixteenthTable;
				case InchRoundingEnum.Foot:
					return footTable;
				default:
					return null;

			}
		}

		private static bool StringToInches(string str, ref double inches)
		{
			// Eight slots: at most seven value tokens plus the -5 terminator.
			int[] tokens = new int[8];

			if (!Tokenize(str, ref tokens))
			{
				return false;
			}
			return Evaluate(tokens, ref inches);
		}

		static bool ParseMetricString(string str, ref double meters)
		{
			bool decimalFound = false;
			string clean = "";

			for (int i = 0; i < str.Length; i++)
			{
				switch (str[i])
				{
					case ' ':
					case 'm':
						break;
					case '.':
						if (decimalFound) return false;
						clean += ".";
						decimalFound = true;
						break;
					case ',':
						clean += ",";
						break;
					case 'c':
						if (str.Length >= i + 2 && str[i + 1] == 'm')
						{
							i++;
							break;
						}
						return false;
					default:
						if (Char.IsDigit(str[i]))
							clean += str[i];
						else
							return false;
						break;
				}
			}

			double parsed;
			if (Double.TryParse(clean, out parsed))
			{
				meters = parsed;
				return true;
			}

			return false;
		}

		// Splits an English length string into tokens: numbers are stored as is,
		// -1 is a foot mark, -2 an inch mark, -3 a decimal point (followed by the count
		// of leading zeros), -4 a fraction bar and -5 the end of the string.
		static bool Tokenize(string str, ref int[] tokens)
		{
			int pos = 0;
			int count = 0;

			// skip leading blanks
			while (pos != str.Length && str[pos] == ' ')
				pos++;

			while (pos < str.Length)
			{
				// Input that needs more than seven tokens is rejected, so the terminator always
				// fits.
				if (count >= 7)
					return false;

				switch (str[pos])
				{
					case '\'':
					// A comma counts as a foot mark, the same as an apostrophe.
					case ',':
						tokens[count++] = -1;
						break;
					case '"':
						tokens[count++] = -2;
						break;
					case '.':
						tokens[count++] = -3;
						// A decimal point must be followed by a digit or come at the end of the
						// string.
						if (str.Length > pos + 1 && !Char.IsDigit(str[pos + 1]))
							return false;

						// Leading zeros after the point are counted separately, because parsing
						// the digits as an integer would drop them. For example, ".05" gives the
						// tokens -3, 1, 5.
						int zeros = 0;
						while (str.Length > pos + 1 && str[++pos] == '0')
							zeros++;
						tokens[count++] = zeros;
						// Steps back one character, because the step at the bottom of the loop
						// moves forward again.
						pos--;
						break;
					case '/':
						tokens[count++] = -4;
						break;
					default:
						int end = pos;
						while (end != str.Length && Char.IsDigit(str[end]))
							end++;
						if (end == pos)
							return false;

						int number;
						// Only the first nine digits are parsed, so the number fits in an Int32;
						// extra digits are skipped.
						if (Int32.TryParse(str.Substring(pos, (end - pos > 9) ? 9 : end - pos), out number))
							tokens[count++] = number;
						pos = end - 1;
						break;
				}

				// step past the character and any blanks after it
				pos++;
				while (pos != str.Length && str[pos] == ' ')
					pos++;
			}

			// Terminator consumed by Evaluate and its helpers.
			tokens[count] = -5;
			return true;
		}

		/// <summary>
		/// Reads the tokens number, -3, zero-count and an optional digit group as one decimal. For
		/// example, for "4.05": den = 10^1, then × 10 for the single digit of 5, giving 100, and 4
		/// + 5/100 = 4.05.
		/// </summary>
		static void EvalDecimal(int[] tokens, ref int indexIntoTokens, ref double inches)
		{
			double num = tokens[indexIntoTokens++];
			indexIntoTokens++;	// throw away decimal
			double den = Math.Pow(10, tokens[indexIntoTokens++]);
			if (IsIntToken(tokens[indexIntoTokens]))
			{
				int count = tokens[indexIntoTokens];
				// Multiplies den by 10 for each digit after the first in the fraction group.
				while ((count = count / 10) != 0)
					den = den * 10;
				den = den * 10;					// add one to the number of decimal digits

				num = num + (tokens[indexIntoTokens] / den);
				indexIntoTokens++;
			}
			inches += num;
		}

		static bool Evaluate(int[] tokens, ref double inches)
		{
			int i = 0;

			inches = 0;
			if (!IsIntToken(tokens[i]))
			{
				// first token must always be a number
				return false;
			}
			// The token after the first number decides the form: feet mark, decimal, or a bare
			// number.
			switch (tokens[i + 1])
			{
				// After a feet mark, the rest is parsed as inches by EvalInches below.
				case -1:           // 4'4 1/16
								   // if -1 We know we have feet format
					inches = tokens[i] * 12.0;
					i += 2;
					if (tokens[i] == -5)
					{
						return true;
					}

					// Expecting inches next
					break;
				case -3:              // Decimal 4.4
									  // case -3 means we have a decimal
					EvalDecimal(tokens, ref i, ref inches);
					// A decimal is read as feet unless an inch mark follows. For example, "4.5" =
					// 54 inches, while 4.5" = 4.5 inches.
					if (tokens[i] != -2)
						inches = inches * 12.0;

					// Throw away " and '
					if (tokens[i] == -1 || tokens[i] == -2)
						i++;

					return tokens[i] == -5;
				// A bare number means feet. For example, "14" = 168 inches.
				case -5:
					// we have a single foot value
					inches = tokens[i];
					inches = inches * 12.0;
					return true;
			}
			return EvalInches(tokens, ref i, ref inches, true);
		}

		// If allowFootFraction is true, evaluate the input and flag the number as a foot fraction if it contains the foot symbol
		static bool EvalInches(int[] tokens, ref int indexIntoTokens, ref double inches, bool allowFootFraction)
		{
			double wholeInches = 0;

			if (!IsIntToken(tokens[indexIntoTokens]))
			{
				// first token must always be a number
				return false;
			}
			// The token after the number picks the form: inch mark, decimal, fraction, end of
			// string, or a whole number followed by a fraction.
			switch (tokens[indexIntoTokens + 1])
			{
				case -2:           // Inch token mark - 4" 
					wholeInches = tokens[indexIntoTokens];
					indexIntoTokens++;
					break;
				case -3:              // decimal token mark - 4.4
					EvalDecimal(tokens, ref indexIntoTokens, ref wholeInches);
					break;
				case -4:              // fraction case 4 3/8
					if (!EvalFraction(tokens, ref indexIntoTokens, ref wholeInches))
					{
						return false;
					}
					break;
				case -5:		// end of string token
					inches += tokens[indexIntoTokens];
					return true;
				default:               // 4 3/8
					wholeInches = tokens[indexIntoTokens];
					indexIntoTokens++;
					if (!EvalFraction(tokens, ref indexIntoTokens, ref wholeInches))
					{
						return false;
					}
					break;
			}

			// Throw away " and '
			if (tokens[indexIntoTokens] == -2)
				indexIntoTokens++;
			else if (allowFootFraction && tokens[indexIntoTokens] == -1)
			{
				indexIntoTokens++;
				wholeInches *= 12;
			}

			inches += wholeInches;

			return tokens[indexIntoTokens] == -5;
		}

		/// <summary>
		/// Accepts only a proper fraction with a denominator of at least 2. For example, 3/8 is
		/// accepted, while 8/8 and 1/1 fail.
		/// </summary>
		static bool EvalFraction(int[] tokens, ref int indexIntoTokens, ref double inches)
		{
			int num;
			int den;

			if (!IsIntToken(tokens[indexIntoTokens]))
			{
				// supposed to be a number
				return false;
			}
			if (!IsIntToken(tokens[indexIntoTokens + 2]))
			{
				return false;
			}
			num = tokens[indexIntoTokens];
			den = tokens[indexIntoTokens + 2];
			indexIntoTokens += 3;
			// num >= den rejects improper fractions such as 8/8.
			if (num >= den)
			{
				return false;
			}
			if (den < 2)
			{
				return false;
			}
			inches += (double)num / (double)den;
			return true;
		}

		static bool IsIntToken(int t)
		{
			return (t >= 0);
		}
	}

	/// <summary>
	/// Utility for formatting zip & postal codes.
	/// </summary>
	public static class ZipCodeFormatting
	{
		/// <summary>
		/// Validates the postal.
		/// </summary>
		/// <param name="format">The format.</param>
		/// <param name="country">The country.</param>
		/// <param name="code">The code.</param>
		///	<param name="skippedInput">The skipped input flag.</param>
		/// <returns></returns>
		public static bool ValidatePostal(AddressFormats format, CountryType country, string code, bool skippedInput)
		{
			// our validation is permissive - if the string is empty, we just return true.
			if (code.Length == 0)
				return true;

			// We usually want to trim the string before running into regex
			code = code.Trim().TrimEnd(new char[] { '-' });

			// Countries not listed fail validation; Ireland accepts any code.
			switch (country)
			{
				case CountryType.Australia:
					//ref: http://en.wikipedia.org/wiki/Australian_postcode
					return System.Text.RegularExpressions.Regex.IsMatch(code, "^\\d{4}$");

				case CountryType.Belgium:
					//ref: http://en.wikipedia.org/wiki/Postal_codes_in_Belgium
					return System.Text.RegularExpressions.Regex.IsMatch(code, @"(?i)^(?:(?:BE|B)[- ]?)?\d{4}$");

				case CountryType.Brazil:
					//ref: http://en.wikipedia.org/wiki/List_of_postal_codes_in_Brazil
					return System.Text.RegularExpressions.Regex.IsMatch(code, @"^\d{5}[- ]?\d{3}$");

				case CountryType.France:
					//ref: http://en.wikipedia.org/wiki/Postal_codes_in_France
					return System.Text.RegularExpressions.Regex.IsMatch(code, @"(?i)^(?:(?:FR|F)[- ]?)?\d{5}$");

				case CountryType.Germany:
					//ref: http://en.wikipedia.org/wiki/Postal_codes_in_Germany
					return System.Text.RegularExpressions.Regex.IsMatch(code, @"(?i)^(?:(?:DE|D)[- ]?)?\d{5}$");

				case CountryType.Spain:
					//ref: http://en.wikipedia.org/wiki/Postal_codes_in_Spain
					return System.Text.RegularExpressions.Regex.IsMatch(code, @"(?i)^(?:(?:ES|E)[- ]?)?\d{5}$");

				case CountryType.Netherlands:
					//ref: http://en.wikipedia.org/wiki/Postal_codes_in_the_Netherlands
					return System.Text.RegularExpressions.Regex.IsMatch(code, @"(?i)^(?:NL[- ]?)?\d{4}[- ]?[A-Z]{2}$");

				case CountryType.NewZealand:
					//ref: http://en.wikipedia.org/wiki/Postal_codes_in_New_Zealand
					return System.Text.RegularExpressions.Regex.IsMatch(code, "^\\d{4}$");

				case CountryType.Ireland:
					return true;

				case CountryType.UnitedKingdom:
					//ref: http://en.wikipedia.org/wiki/Postal_codes_in_the_United_Kingdom
					return System.Text.RegularExpressions.Regex.IsMatch(code, @"(?i)^[a-z][a-z]?\d[a-z\d]?[- ]?\d[a-z]{2}$");

				case CountryType.USA:
					//ref: http://en.wikipedia.org/wiki/Postal_codes_in_the_United_States
					return System.Text.RegularExpressions.Regex.IsMatch(code, @"^\d{5}(?:[- ]?\d{4})?$");

				case CountryType.Canada:
					//ref: http://en.wikipedia.org/wiki/Postal_codes_in_Canada
					return System.Text.RegularExpressions.Regex.IsMatch(code, @"(?i)^[a-z]\d[a-z][- ]?\d[a-z]\d$");

				default:
					break;
			}

			return false;
		}


		/// <summary>
		/// Removes the formatting from a postal code string.
		/// </summary>
		/// <param name="postal">The postal code string.</param>
		/// <returns>A string representing the postalCode without formatting.</returns>
		public static string Unformatted(string postal)
		{
			// Strips only hyphens and spaces; letters and case are kept.
			return postal.Replace("-", "").Replace(" ", "");
		}

		/// <summary>
		/// Formats any postal code
		/// </summary>
		/// <param name="format">The format.</param>
		/// <param name="code">The postal or zip code you want to format.</param>
		/// <returns>A string representing the formatted postal code.</returns>
		/// <remarks>Formats a code into the appropriate format.</remarks>
		public static string FormatPostal(AddressFormats format, string code)
		{
			string clean = Unformatted(code);
			if (clean.Length == 0)
				return clean;
			else
			{
				switch (format)
				{
					// The American format covers both the US and Canada, told apart by whether the
					// first character is a digit.
					case AddressFormats.American:
						if (clean[0] >= '0' && clean[0] <= '9')
							return FormatUSZipCode(clean);
						else
							return FormatCanPostalCode(clean);
					default:
						return FormatGlobalPostalCode(clean);
				}
			}
		}

		/// <summary>
		/// Formats a zip code (omits the 'Z')
		/// </summary>
		/// <param name="code">The Zip Code to format</param>
		/// <returns></returns>
		public static string FormatUSZipCode(string code)
		{
			code = code.Trim();

			string cleaned = Unformatted(code);

			// NOTE: at this point we don't verify that the entry is a valid Zip+4 address
			if (cleaned.Length > 5)
				cleaned = cleaned.Insert(5, "-");

			return cleaned;
		}

		/// <summary>
		/// Main routine for formatting general postal codes
		/// </summary>
		/// <param name="code"></param>
		/// <returns>A string representing the formatted postal code.</returns>
		public static string FormatGlobalPostalCode(string code)
		{
			if (string.IsNullOrEmpty(code))
				return string.Empty;

			string clean = Unformatted(code);
			clean = clean.ToUpper();

			// United Kingdom
			if (System.Text.RegularExpressions.Regex.IsMatch(clean, @"(?i)^[a-z][a-z]?\d[a-z\d]?[- ]?\d[a-z]{2}$"))
			{
				// Space before the last three characters. For example, "SW1A1AA" becomes "SW1A
				// 1AA".
				int pos = clean.Length - 3;
				return clean.Insert(pos, " ");
			}
			// Netherlands
			if (System.Text.RegularExpressions.Regex.IsMatch(clean, @"(?i)^(?:NL[- ]?)?\d{4}[- ]?[A-Z]{2}$"))
			{
				// For example, "NL1234AB" becomes "NL-1234AB" and then "NL-1234 AB"; "1234AB"
				// becomes "1234 AB".
				if (clean.Length > 6)
				{
					clean = clean.Insert(2, "-");
				}
				if (clean.Length > 4)
				{
					clean = clean.Insert(clean.Length - 2, " ");
				}
				return clean;
			}

			// Format a single alpha 4 digit string with a hypen: X-9999 (where X is any alpha char) - Swiss,
			// Liechtenstein, Luxembourg
			if (System.Text.RegularExpressions.Regex.IsMatch(clean, @"(?i)^(?:[a-z][- ]?)\d{4}\d?$"))
				return clean.Insert(1, "-");

			// Format a two alpha 4 digit string with a hypen: XX-9999" (where X is any alpha char) - Poland
			if (System.Text.RegularExpressions.Regex.IsMatch(clean, @"(?i)^(?:[a-z]{2}[- ]?)\d{4}\d?$"))
				return clean.Insert(2, "-");

			// Brazil
			if (System.Text.RegularExpressions.Regex.IsMatch(clean, @"^\d{5}[- ]?\d{3}$"))
				return clean.Insert(5, "-");

			return clean;
		}

		/// <summary>
		/// Formats a Canadian postal code.
		/// </summary>
		/// <param name="code">The postal code to format</param>
		/// <returns>A string representing the formatted postal code.</returns>
		public static string FormatCanPostalCode(string code)
		{
			string clean = Unformatted(code);

			clean = clean.ToUpper();
			// For example, "k1a0b1" becomes "K1A 0B1".
			if (clean.Length > 3)
				return clean.Insert(3, " ");
			else return clean;
		}
	}
}
