#region Namespaces

using System;
using System.Globalization;
using System.Text;
using Sketch.CoreEnumerations;
using SktCodesEnum = Sketch.Interface.Extras.SktUnitConvert.SktCodesEnum;

#endregion

namespace Sketch.Interface.Extras {

    /// <summary>
    /// This class is used to convert string entry formatted values into Sketch Units
    /// and vise versa.
    /// </summary>
    public class SktUnitConvert {

        /// <summary>
        /// Tokenize's markers for foot, inch, decimal point, slash and end of string; negative, so
        /// that they never equal a parsed number (see IsIntToken).
        /// </summary>
        internal enum SktCodesEnum {
            Eos = -1,
            Ft = -2,
            In = -3,
            Dp = -4,
            Sl = -5
        }

        // Maximum number of tokens deep to parse input strings.
        private const int MAX_TOKENS = 7;

        /// <summary>
        /// Used only by InchesToUnits; UnitsToInches writes 39.37 directly, so both must change
        /// together.
        /// </summary>
        private const double INCHES_PER_METER = 39.37;
        private const int INCHES_PER_FOOT = 12;
        private const double METERS_PER_FOOT = 0.3048;
        private const double METERS_PER_CM = 0.01;
        /// <summary>
        /// 1 / 5000 units per meter in SktUnits; the literals 0.0002 elsewhere in this class must
        /// match.
        /// </summary>
        private const double METERS_PER_SKU = 0.0002;
        private const double METERS_PER_INCH = 0.0254;

        #region Rounding tables

        /// <summary>
        /// Conversion table for whole inches.
        /// </summary>
        private static readonly CONVERSION_TABLE[] wholeTable = {
			new CONVERSION_TABLE( 0.0, "", "" ),
			new CONVERSION_TABLE( 1.0, null, null ) };

        /// <summary>
        /// Conversion table for half round conversion.
        /// </summary>
        private static readonly CONVERSION_TABLE[] halfTable = {
			new CONVERSION_TABLE( 0.0, "", "" ),
			new CONVERSION_TABLE( 0.5, "1/2", ".5" ),
			new CONVERSION_TABLE( 1.0, null, null ) };

        /// <summary>
        /// Conversion table for quarter round conversion.
        /// </summary>
        private static readonly CONVERSION_TABLE[] quarterTable = {
			new CONVERSION_TABLE( 0.0, "", "" ),
			new CONVERSION_TABLE( 0.25, "1/4", ".25" ),
			new CONVERSION_TABLE( 0.5, "1/2", ".5" ),
			new CONVERSION_TABLE( 0.75, "3/4", ".75" ),
			new CONVERSION_TABLE( 1.0, null, null ) };

        /// <summary>
        /// Conversion table for eighth round conversion.
        /// </summary>
        private static readonly CONVERSION_TABLE[] eighthTable = {
			new CONVERSION_TABLE( 0.0, "", "" ),
			new CONVERSION_TABLE( 0.125, "1/8", ".125" ),
			new CONVERSION_TABLE( 0.25, "1/4", ".25" ),
			new CONVERSION_TABLE( 0.375, "3/8", ".375" ),
			new CONVERSION_TABLE( 0.5, "1/2", ".5" ),
			new CONVERSION_TABLE( 0.625, "5/8", ".625" ),
			new CONVERSION_TABLE( 0.75, "3/4", ".75" ),
			new CONVERSION_TABLE( 0.875, "7/8", ".875" ),
			new CONVERSION_TABLE( 1.0, null, null ) };

        /// <summary>
        /// Conversion table for sixteenth round conversion
        /// </summary>
        private static readonly CONVERSION_TABLE[] sixteenthTable = {
			new CONVERSION_TABLE( 0.0, "", "" ),
			new CONVERSION_TABLE( 0.0625, "1/16", ".0625" ),
			new CONVERSION_TABLE( 0.125, "1/8", ".125" ),
			new CONVERSION_TABLE( 0.1875, "3/16", ".1875" ),
			new CONVERSION_TABLE( 0.25, "1/4", ".25" ),
			new CONVERSION_TABLE( 0.3125, "5/16", ".3125" ),
			new CONVERSION_TABLE( 0.375, "3/8", ".25" ),
			new CONVERSION_TABLE( 0.4375, "7/16", ".4375" ),
			new CONVERSION_TABLE( 0.5, "1/2", ".5" ),
			new CONVERSION_TABLE( 0.5625, "9/16", ".5625" ),
			new CONVERSION_TABLE( 0.625, "5/8", ".625" ),
			new CONVERSION_TABLE( 0.6875, "11/16", ".6875" ),
			new CONVERSION_TABLE( 0.75, "3/4", ".75" ),
			new CONVERSION_TABLE( 0.8125, "13/16", ".8125" ),
			new CONVERSION_TABLE( 0.875, "7/8", ".875" ),
			new CONVERSION_TABLE( 0.9375, "15/16", ".9375" ),
			new CONVERSION_TABLE( 1.0, null, null ) };

        /// <summary>
        /// Conversion table for foot round conversion.
        /// </summary>
        private static readonly CONVERSION_TABLE[] footTable = {
			new CONVERSION_TABLE( 0.0, "", "" ),
			new CONVERSION_TABLE( 12.0, null, null ) };

        #endregion

        /// <summary>
        /// Codes in SktCodesEnum are expected to be negative, so a non-negative token is a parsed
        /// number.
        /// </summary>
        private static bool IsIntToken(int t) {
            return t >= 0;
        }

        /// <summary>
        /// Choose a rounding table based upon the rounding value given
        /// </summary>
        /// <param name="rounding"></param>
        /// <returns></returns>
        private static CONVERSION_TABLE[] SelectTable(
            SktInchRoundingEnum rounding) {
            switch (rounding) {
                case SktInchRoundingEnum.Whole:
                    return wholeTable;
                case SktInchRoundingEnum.Half:
                    return halfTable;
                case SktInchRoundingEnum.Quarter:
                    return quarterTable;
                case SktInchRoundingEnum.Eighth:
                    return eighthTable;
                case SktInchRoundingEnum.Sixteenth:
                    return sixteenthTable;
                case SktInchRoundingEnum.Foot:
                    return footTable;
            }

            // Unknown rounding gives null; Round then floors to whole inches and MakeEnglishString
            // writes no fraction.
            return null;
        }

        /// <summary>
        /// Given the increment SKU, get the best rounding value to represent that
        /// rounding state.
        /// </summary>
        /// <param name="incrementSKU"></param>
        /// <returns></returns>
        public static SktInchRoundingEnum GetRoundingFromSKU(
            double incrementSKU) {

            // Thresholds are checked largest first, so an increment falls to the coarsest step it
            // reaches; e.g. 100 units (about 0.79") gives Half.
            if (incrementSKU >= 12.0 * SktUnits.SketchUnitsPerInch)
                return SktInchRoundingEnum.Foot;

            if (incrementSKU >= 1.0 * SktUnits.SketchUnitsPerInch)
                return SktInchRoundingEnum.Whole;

            if (incrementSKU >= 0.5 * SktUnits.SketchUnitsPerInch)
                return SktInchRoundingEnum.Half;

            if (incrementSKU >= 0.25 * SktUnits.SketchUnitsPerInch)
                return SktInchRoundingEnum.Quarter;

            if (incrementSKU >= .125 * SktUnits.SketchUnitsPerInch)
                return SktInchRoundingEnum.Eighth;

            return SktInchRoundingEnum.Sixteenth;
        }

        /// <summary>
        /// Given an inch rounding value return the corresponding Sketch unit SKU
        /// representation.
        /// </summary>
        /// <param name="rnd"></param>
        /// <returns></returns>
        public static double GetSKUFromRounding(SktInchRoundingEnum rnd) {
            switch (rnd) {
                case SktInchRoundingEnum.Whole:
                    return SktUnits.SketchUnitsPerInch;
                case SktInchRoundingEnum.Half:
                    return SktUnits.SketchUnitsPerHalfInch;
                case SktInchRoundingEnum.Quarter:
                    return SktUnits.SketchUnitsPerQuarterInch;
                case SktInchRoundingEnum.Eighth:
                    return SktUnits.SketchUnitsPer8thInch;
                case SktInchRoundingEnum.Sixteenth:
                    return SktUnits.SketchUnitsPer16thInch;
                case SktInchRoundingEnum.Foot:
                    return SktUnits.SketchUnitsPerFoot;
            }
            // Unknown rounding returns 0.
            return 0;
        }


        public static SktMetricRounding GetMetricRoundingFromSKU(
            double incrementSKU) {
            // Same largest-first order; e.g. 60 units is 0.012 m and gives Hundredths.
            if (incrementSKU >= 1.0 * SktUnits.SketchUnitsPerMeter)
                return SktMetricRounding.Whole;

            if (incrementSKU >= 0.1 * SktUnits.SketchUnitsPerMeter)
                return SktMetricRounding.Tenths;

            if (incrementSKU >= 0.01 * SktUnits.SketchUnitsPerMeter)
                return SktMetricRounding.Hundredths;

            if (incrementSKU >= 0.001 * SktUnits.SketchUnitsPerMeter)
                return SktMetricRounding.Thousandths;

            return SktMetricRounding.TenThousandths;
        }

        public static double GetSKUFromMetricRounding(SktMetricRounding rnd) {
            switch (rnd) {
                case SktMetricRounding.Whole:
                    return SktUnits.SketchUnitsPerMeter;

                case SktMetricRounding.Tenths:
                    return 0.1 * SktUnits.SketchUnitsPerMeter;

                case SktMetricRounding.Hundredths:
                    return 0.01 * SktUnits.SketchUnitsPerMeter;

                case SktMetricRounding.Thousandths:
                    return 0.001 * SktUnits.SketchUnitsPerMeter;

                case SktMetricRounding.TenThousandths:
                    return 0.0001 * SktUnits.SketchUnitsPerMeter;
            }
            return 0;
        }

        private SktDimensionUnit _convertunits = SktDimensionUnit.Inch;
        private SktInchRoundingEnum _rounding;
        private SktMetricRounding _mRounding;
        private SktConvertFormat _format;

        #region Constructors

        public SktUnitConvert() {
        }

        public SktUnitConvert(bool isMetric) {
            SetDefaults(isMetric);
        }

        #endregion

        #region Public properties

        public SktDimensionUnit ConvertUnits {
            get { return _convertunits; }
            set { _convertunits = value; }
        }

        public SktInchRoundingEnum Rounding {
            get { return _rounding; }
            set { _rounding = value; }
        }
        public SktMetricRounding MetricRounding {
            get { return _mRounding; }
            set { _mRounding = value; }
        }
        public SktConvertFormat Format {
            get { return _format; }
            set { _format = value; }
        }

        #endregion

        public void SetDefaults(bool isMetric) {
            if (isMetric) {
                ConvertUnits = SktDimensionUnit.Coordinate;
                MetricRounding = SktMetricRounding.Hundredths;
                Format = SktConvertFormat.Meters;
            } else {
                // Both branches set Coordinate, so input values are always read as sketch units by
                // default.
                ConvertUnits = SktDimensionUnit.Coordinate;
                Rounding = SktInchRoundingEnum.Sixteenth;
                Format = SktConvertFormat.FtInch;
            }
        }

        public String MakeString(double inValue, SktConvertFormat format) {
            if ((format == SktConvertFormat.Meters) || (format == SktConvertFormat.Centimeters))
                return MakeMetricString(inValue, format);

            return MakeEnglishString(inValue, format);
        }

        public String MakeString(double inValue, SktConvertFormat format, bool hideUnits) {
            if ((format == SktConvertFormat.Meters) || (format == SktConvertFormat.Centimeters))
                return MakeMetricString(inValue, format, hideUnits);

            // hideUnits is honoured only for metric formats; English output always keeps its
            // marks.
            return MakeEnglishString(inValue, format);
        }

        /// <summary>
        /// Make a string representation of a value represented in skethc units.
        /// Assume that the current format state for this object is to be used.
        /// </summary>
        /// <param name="inValue"></param>
        /// <returns></returns>
        public String MakeEnglishString(double inValue) {
            return MakeEnglishString(inValue, SktConvertFormat.Default);
        }


        public String MakeEnglishString(double inValue, SktConvertFormat format) {

            if (format == SktConvertFormat.Default)
                format = (_format == SktConvertFormat.Default ? SktConvertFormat.FtInch : _format);

            return MakeEnglishString(inValue, format, ConvertUnits, Rounding);
        }

        /// <summary>
        /// Make a string representation of a value represented in skethc units.
        /// Use the given format state for this operation.
        /// </summary>
        /// <param name="inValue"></param>
        /// <param name="format"></param>
        /// <param name="convertUnits"></param>
        /// <param name="rounding"></param>
        /// <returns></returns>
        public static String MakeEnglishString(
            double inValue,
            SktConvertFormat format, SktDimensionUnit convertUnits, SktInchRoundingEnum rounding) {

            // NaN and infinity have no length text, so "0\"" is returned instead.
            if (Double.IsNaN(inValue) ||
                Double.IsInfinity(inValue) ||
                Double.IsNegativeInfinity(inValue)) {
                // Just return some default value if the double is invalid.
                return "0\"";
            }

            // Convert incoming units to inches
            inValue = UnitsToInches(inValue, convertUnits);

            // Round the value to the desired rounding
            inValue = Round(inValue, rounding);

            // Always make a string. The test case coded for this API assumes a value
            // is returned.
            if(inValue == 0)
                return "0\"";

            StringBuilder sb = new StringBuilder("");

            if (inValue < 0) {
                sb.Append( "-" );
                inValue = -inValue;
            }

            double dVal = Math.Floor(inValue);
            // Clamps before casting, since casting a double beyond Int64's range to Int64 gives an
            // unspecified value.
            Int64 iVal = dVal > Int64.MaxValue ? Int64.MaxValue : (dVal < Int64.MinValue ? Int64.MinValue : (Int64)dVal);

            Int64 feet = 0;
            Int64 rem;

            // First append the value to the string
            if (format == SktConvertFormat.FtInch) {
                // Split into feet and remaining inches
                feet = iVal / 12;

                if (feet > 0) {
                    sb.Append( feet.ToString() );
                    sb.Append( "\'" );
                }

                rem = iVal % 12;
            } else {
                rem = iVal;
            }

            // Write out the inches - Recall, we have converted everything to inches
            if (rem > 0) {
                if (feet > 0) {
                    sb.Append(" ");
                }
                sb.Append( rem.ToString() );
            }

            double fVal = inValue - dVal;
            // Fraction Stuff
            if (fVal > 0) {
                // Space is written even with no whole inches, so 0.5" comes out as " 1/2\"".
                sb.Append( " " );

                // Find the right value and stop
                CONVERSION_TABLE[] t = SelectTable(rounding);
                if (t != null) {
                    int index = 1;
                    // Exact double compare works because Round returned a table value; if none
                    // matches, the 1.0 sentinel stops the search and no fraction is written.
                    while (fVal != t[index].decValue) {
                        if (t[index].decValue == 1.0)
                            break;

                        index++;
                    }
                    if (t[index].decValue != 1.0)
                        sb.Append(t[index].fracStr);
                }
            }

            if (rem > 0 || fVal > 0) {
                // Format None drops the inch mark but keeps the feet mark.
                if (format != SktConvertFormat.None) {
                    sb.Append("\"");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Make a metric string for the given sketch unit value. Use the current format
        /// and meter or cm state the object is set to.
        /// </summary>
        /// <param name="inValue"></param>
        /// <returns></returns>
        public String MakeMetricString(double inValue) {
            return MakeMetricString(inValue, SktConvertFormat.Meters, false);
        }

        public String MakeMetricString(double inValue, SktConvertFormat format) {
            return MakeMetricString(inValue, format, false);
        }

        public String MakeMetricString(double inValue, SktConvertFormat format, bool hideUnits) {
            // None returns the raw input without unit conversion or rounding.
            if (format == SktConvertFormat.None)
                return inValue.ToString();

            // Convert incoming sketch units into meters
            inValue = UnitsToMeters(inValue, ConvertUnits);

            // Convert into cm if needed
            if(format == SktConvertFormat.Centimeters)
                inValue /= 0.01;

            return format == SktConvertFormat.Centimeters ?
                    MakeCentiMetersString(inValue, MetricRounding, hideUnits) :
                    MakeMetersString(inValue, MetricRounding, hideUnits);
                
        }

        /// <summary>
        /// Make a string for a value in meters to be represented to the specified
        /// rounding.
        /// </summary>
        /// <param name="meters"></param>
        /// <param name="metricRnding"></param>
        /// <returns></returns>
        public static String MakeMetersString(
            double meters, SktMetricRounding metricRnding) {
            return MakeMetersString(meters, metricRnding, false);
        }

        public static String MakeMetersString(
            double meters, SktMetricRounding metricRnding, bool hideUnits) {
            String valStr = RndDoubleToString(meters, metricRnding);

            if (!hideUnits)
                valStr += " m";

            return valStr;
        }

        /// <summary>
        /// Make a centimeter string for a value in cm to be represented to the
        /// specified rounding.
        /// </summary>
        /// <param name="centimeters"></param>
        /// <param name="metricRnding"></param>
        /// <returns></returns>
        public static String MakeCentiMetersString(
            double centimeters, SktMetricRounding metricRnding) {
            return MakeCentiMetersString(centimeters, metricRnding, false);
        }

        public static String MakeCentiMetersString(double centimeters, SktMetricRounding metricRnding, bool hideUnits) {
            String valStr = RndDoubleToString(centimeters, metricRnding);

            if (!hideUnits)
                valStr += " cm";

            return valStr;
        }

        // Parse a string into ticks using the current state of rounding and units
        public bool MakeUnit(string inStr, out int outValue) {
            bool negate = false;

            if (inStr.StartsWith("-")) {
                negate = true;
                inStr = inStr.Substring(1);
            }

            double value = 0;
            if (!MakeUnit(inStr, ref value)) {
                outValue = 0;
                return false;
            }

            // Clamped only above; large negative input is limited to -Int32.MaxValue by negating
            // after the clamp.
            if (value > Int32.MaxValue)
                value = Int32.MaxValue;

            outValue = (int)(negate ? -value : value);
            return true;
        }

        // Parse a string into ticks using the current state of rounding and units
        public bool MakeUnit(string inStr, ref double outValue) {
            bool negate = false;

            // Sign is removed before tokenizing because the tokenizer rejects '-'.
            if (inStr.StartsWith("-")) {
                negate = true;
                inStr = inStr.Substring(1);
            }

            double inches;
            bool tokenizeSuccess;
            if (!StringToInches(inStr, out tokenizeSuccess, out inches)) {
                // Tokenizing succeeded but evaluation failed; outValue then holds unrounded,
                // unconverted inches.
                if (tokenizeSuccess) // parsed sucessfully, but too big
                    outValue = inches;

                return false;
            }

            // Rounding is done in inches before the unit conversion, so the table steps line up
            // with inch fractions.
            inches = Round(inches, _rounding);
            inches = InchesToUnits(inches, _convertunits);

            outValue = negate ? -inches : inches;

            return true;
        }

        public bool MakeMetricUnit(string inStr, out double outValue) {
            if (inStr.Length == 0) {
                outValue = 0;
                return false;
            }

            if (ParseMetricString(inStr, out outValue)) {
                // Convert to meters
                if (_convertunits == SktDimensionUnit.Centimeters)
                    outValue *= 0.01;

                outValue = RoundMetric(outValue, _mRounding);
                outValue = MetersToUnits(outValue, _convertunits);
                return true;
            }

            return false;
        }

        public static String RndDoubleToString(double val, SktMetricRounding precision) {
            string conv = "";

            switch (precision) {
                case SktMetricRounding.Whole:
                    conv = "0";
                    break;
                case SktMetricRounding.Tenths:
                    conv = "0.0";
                    break;
                case SktMetricRounding.Hundredths:
                    conv = "0.00";
                    break;
                case SktMetricRounding.Thousandths:
                    conv = "0.000";
                    break;
                case SktMetricRounding.TenThousandths:
                    conv = "0.0000";
                    break;
                default:
                    // "n" is standard number format using the culture's default decimal places and
                    // group separators.
                    conv = "n";
                    break;
            }
            // Custom formats round with the current culture's decimal separator.
            return val.ToString(conv);
        }

        public static double Round(double inchVal, SktInchRoundingEnum rounding) {

            CONVERSION_TABLE[] t = SelectTable(rounding);

            double ret = Math.Floor(inchVal);

            if (t == null)
                return ret;

            // Foot rounding rounds to the nearest foot with banker's rounding on exact halves;
            // e.g. 18" gives 24", 30" gives 24".
            if (rounding == SktInchRoundingEnum.Foot)
                return Math.Round(inchVal / 12.0) * 12.0;

            // Handle 16 (etc) rounding by rounding to the nearest. If value is half way
            // between, round down. 
            inchVal -= ret;
            // Add half of the change in rounded values. This will round off to the lesser
            inchVal += ((t[1].decValue - t[0].decValue) / 2);

            int i = 1;
            // Stops at the first entry above the shifted value; the last entry below is the
            // rounded fraction, and 1.0 rolls over to the next inch.
            while (inchVal >= t[i].decValue) {
                i++;
                if (t[i - 1].decValue == 1.0)
                    break;
            }

            return ret + t[i - 1].decValue;
        }


        public static int Round(int sktVal, SktInchRoundingEnum rounding) {
            return (int)(Round((double)sktVal / SktUnits.SketchUnitsPerInch, rounding) * SktUnits.SketchUnitsPerInch);
        }

        public static double RoundMetric(double meters, SktMetricRounding rounding) {
            // Values outside 0..4 use the culture's default decimal digits; the enum value is
            // otherwise taken as the digit count.
            if ((int)rounding > 4 || (int)rounding < 0) {
                return SktMath.Round(meters, NumberFormatInfo.CurrentInfo.NumberDecimalDigits);
            }

            return SktMath.Round(meters, (int)rounding);
        }

        public static int RoundMetric(int sktVal, SktMetricRounding rounding) {
            // Goes through meters at 0.0002 m per unit; the result is truncated toward zero by the
            // cast.
            return (int)(RoundMetric(((double)sktVal * 0.0002), rounding) / 0.0002);
       }


        #region Private members

        /// <summary>
        /// Convert the valToConvert to inches from the convertUnits units.
        /// (Warning, this is a tiny duplicate based on a very large set of code)
        /// </summary>
        /// <param name="valToConvert"></param>
        /// <param name="convertUnits"></param>
        /// <returns></returns>
        private static double UnitsToInches(
            double valToConvert, SktDimensionUnit convertUnits) {
            double dIn = valToConvert;

            switch (convertUnits) {
                // Coordinate = Sketch Unit or ticks
                case SktDimensionUnit.Coordinate:
                    dIn = dIn / SktUnits.SketchUnitsPerInch;
                    break;
                case SktDimensionUnit.Foot:
                    dIn = dIn * 12;
                    break;
                case SktDimensionUnit.Meter:
                    // Meters are taken as 39.37 inches, so the metric and 0.0254 paths differ
                    // slightly.
                    dIn = dIn * 39.37;
                    break;
            }

            return dIn;
        }

        /// <summary>
        /// Convert the given value from inches to sketch units.
        /// </summary>
        /// <param name="valToConvert"></param>
        /// <param name="convertUnits"></param>
        /// <returns></returns>
        private static double InchesToUnits(
            double valToConvert, SktDimensionUnit convertUnits) {
            double dIn = valToConvert;

            switch (convertUnits) {
                // Coordinate = Sketch Unit or ticks
                case SktDimensionUnit.Coordinate:
                    dIn = dIn * SktUnits.SketchUnitsPerInch;
                    break;
                case SktDimensionUnit.Foot:
                    dIn = dIn / 12.0;
                    break;
                case SktDimensionUnit.Meter:
                    dIn = dIn / INCHES_PER_METER;
                    break;
            }
            return dIn;
        }

        /// <summary>
        /// Converts the given value from the given source convertUnits
        /// to meters.
        /// </summary>
        /// <param name="valToConvert"></param>
        /// <param name="convertUnits"></param>
        /// <returns></returns>
        private static double UnitsToMeters(double valToConvert, SktDimensionUnit convertUnits) {
            double dIn = valToConvert;

            switch (convertUnits) {
                // Coordinate = Sketch Unit or ticks
                case SktDimensionUnit.Coordinate:
                    dIn = dIn * 0.0002; // meters per skethc unit
                    break;
                case SktDimensionUnit.Foot:
                    dIn = dIn * 0.3048;
                    break;
                case SktDimensionUnit.Inch:
                    dIn = dIn * 0.0254;
                    break;
                case SktDimensionUnit.Centimeters:
                    dIn = dIn * 0.01;
                    break;
            }
            return dIn;            
        }

        private static double MetersToUnits(double valToConvert, SktDimensionUnit convertUnits) {
            double dIn = valToConvert;

            switch (convertUnits) {
                // Coordinate = Sketch Unit or ticks
                case SktDimensionUnit.Coordinate:
                    dIn = dIn / 0.0002;
                    break;
                case SktDimensionUnit.Foot:
                    dIn = dIn / 0.3048;
                    break;
                case SktDimensionUnit.Inch:
                    dIn = dIn / 0.0254;
                    break;
                case SktDimensionUnit.Centimeters:
                    dIn = dIn / 0.01;
                    break;

            }
            return dIn;
        }

        /// <summary>
        /// Converts a string value of the format N'NN"NN/NN into a value in inches.
        /// </summary>
        /// <param name="str"></param>
        /// <param name="tokenizeSuccess">true if the string was tokenized at all</param>
        /// <param name="inches"></param>
        /// <returns></returns>
        private static bool StringToInches(string str, out bool tokenizeSuccess, out double inches) {

            // One slot beyond MAX_TOKENS holds the end marker after a full buffer.
            int[] tokens = new int[MAX_TOKENS + 1];

            if (!Tokenize(str, tokens)) {
                tokenizeSuccess = false;
                inches = 0.0;
                return false;
            }

            tokenizeSuccess = true;
            return Evaluate(tokens, out inches);
        }

        // Simple hacky way of converting a metric string into a double
        private static bool ParseMetricString(string str, out double meters) {

            meters = 0.0;
            bool decimalSeen = false;
            string metricString = "";

            for (int i = 0; i < str.Length; i++) {

                switch (str[i]) {
                    case ' ':
                        break;// skip it
                    case 'm':
                        break;
                    case '.':
                        if (decimalSeen)
                            return false;	// we already had one
                        metricString += ".";
                        decimalSeen = true;
                        break;
                    case ',':
                        // Comma is kept for Double.TryParse; under the current culture it may be
                        // read as a group or decimal separator.
                        metricString += ",";
                        break;
                    case 'c':
                        // "c" must be followed by "m"; the "m" is then skipped.
                        if (str.Length < (i + 2) || str[i + 1] != 'm')
                            return false;

                        // The check allows a lone trailing "c" and then reads one past the end,
                        // throwing IndexOutOfRangeException.
                        i++;
                        break;
                    default:
                        if (Char.IsDigit(str[i]))
                            metricString += str[i];
                        else
                            return false;
                        break;
                }

            }
            if (Double.TryParse(metricString, out double baseMeters)) {
                meters = baseMeters;
                return true;
            }
            return false;
        }

        // convert a string into tokens
        private static bool Tokenize(string str, int[] tokens) {
            string s = str;
            int cIndex = 0;
            int tIndex = 0;

            // Skip spaces in the beginning
            while (cIndex != s.Length && s[cIndex] == ' ')
                cIndex++;

            while (cIndex < s.Length) {
                // More than seven tokens is rejected.
                if (tIndex >= MAX_TOKENS)
                    return false;	// not enough buffer space

                switch (s[cIndex]) {
                    case '\'':
                    case ',':	// treat comma same as foot
                        tokens[tIndex++] = (int)SktCodesEnum.Ft;
                        break;

                    case '\"':
                        tokens[tIndex++] = (int)SktCodesEnum.In;
                        break;

                    case '.':
                        tokens[tIndex++] = (int)SktCodesEnum.Dp;
                        int fpBits = 0;

                        // A dot must be followed by a digit, or by nothing at the end.
                        if (s.Length > (cIndex + 1) && !Char.IsDigit(s[cIndex + 1]))
                            return false;

                        // Counts leading zeros after the dot; e.g. ".05" gives Dp, 1, then 5 as
                        // the next number.
                        while (s.Length > (cIndex + 1) && s[++cIndex] == '0')
                            fpBits++;

                        tokens[tIndex++] = fpBits;
                        // Backs up so the shared step after the switch lands on the first non-zero
                        // digit.
                        cIndex--;
                        break;

                    case '/':
                        tokens[tIndex++] = (int)SktCodesEnum.Sl;
                        break;

                    default:
                        int end = cIndex;
                        while (end != s.Length && Char.IsDigit(s[end])) {
                            end++;
                        }

                        if (end == cIndex)
                            return false;

                        // Only the first nine digits are parsed, which always fits in an int;
                        // extra digits are skipped.
                        if (int.TryParse(s.Substring(cIndex, (end - cIndex) > 9 ? 9 : (end - cIndex)), out int result))
                            tokens[tIndex++] = result;

                        cIndex = end - 1;
                        break;
                }

                // Skip spaces every time
                cIndex++;
                while (cIndex != s.Length && s[cIndex] == ' ')
                    cIndex++;
            }

            // End marker lets the evaluators test the next slot without index checks.
            tokens[tIndex] = (int)SktCodesEnum.Eos;

            return true;
        }

        /// <summary>
        /// Given the tokens from a string, calculate the total length in inches.
        /// </summary>
        /// <param name="tokens"></param>
        /// <param name="inches"></param>
        /// <returns></returns>
        private static bool Evaluate(int[] tokens, out double inches) {
            int tokenIndex = 0;

            inches = 0;

            if (!IsIntToken(tokens[tokenIndex]))
                return false;

            // Reads the slot after the first number, which always exists because the end marker
            // follows it.
            switch (tokens[tokenIndex + 1]) {
                case (int)SktCodesEnum.Ft:	// Figure out if this might be a foot-inch string

                    // e.g. 5'6" becomes 60 inches, then the remaining 6" tokens go to EvalInches.
                    inches = tokens[tokenIndex] * 12.0;

                    tokenIndex += 2;
                    if (tokens[tokenIndex] == (int)SktCodesEnum.Eos)
                        return true;

                    break;
                case (int)SktCodesEnum.Dp:
                    EvalDecimal(tokens, ref tokenIndex, ref inches);

                    // decimals without an inch mark are taken as feet
                    if (tokens[tokenIndex] != (int)SktCodesEnum.In)
                        inches *= 12;

                    // A trailing foot mark on a decimal only confirms feet; the value is already
                    // scaled.
                    if (tokens[tokenIndex] == (int)SktCodesEnum.Ft || tokens[tokenIndex] == (int)SktCodesEnum.In)
                        tokenIndex++;

                    return tokens[tokenIndex] == (int)SktCodesEnum.Eos;

                case (int)SktCodesEnum.Eos:	// a lone number is taken as feet
                    // A lone number is taken as feet, e.g. "7" gives 84 inches.
                    inches = tokens[tokenIndex] * 12.0;
                    return true;
            }

            return EvalInches(tokens, ref tokenIndex, ref inches, true);
        }

        // inches evaluated
        private static bool EvalInches(int[] tokens, ref int indexIntoTokens, ref double inches, bool allowFootFraction) {
            double newInches = 0;

            if (!IsIntToken(tokens[indexIntoTokens]))
                return false;

            switch (tokens[indexIntoTokens + 1]) {
                // inches
                case (int)SktCodesEnum.In:
                    newInches = tokens[indexIntoTokens];
                    indexIntoTokens = indexIntoTokens + 1;
                    break;

                // decimal
                case (int)SktCodesEnum.Dp:
                    EvalDecimal(tokens, ref indexIntoTokens, ref newInches);
                    break;

                // mixed fraction
                case (int)SktCodesEnum.Sl:
                    if (!EvalFraction(tokens, ref indexIntoTokens, ref newInches))
                        return false;
                    break;

                // whole foot
                case (int)SktCodesEnum.Eos:
                    // Number with no mark after feet counts as inches, e.g. 5'6 gives 66 inches.
                    inches = inches + tokens[indexIntoTokens];
                    return true;

                    // mixed fraction
                default: // int_token
                    newInches = tokens[indexIntoTokens];
                    indexIntoTokens = indexIntoTokens + 1;
                    // "6 1/2" has three number tokens in a row and comes here.
                    if (!EvalFraction(tokens, ref indexIntoTokens, ref newInches))
                        return false;
                    break;
            }

            if (tokens[indexIntoTokens] == (int)SktCodesEnum.In)
                indexIntoTokens = indexIntoTokens + 1;
            else if (allowFootFraction && tokens[indexIntoTokens] == (int)SktCodesEnum.Ft) {
                indexIntoTokens = indexIntoTokens + 1;
                // A trailing foot mark makes the value feet; e.g. "1/2'" gives 6 inches.
                newInches *= 12.0;
            }

            inches = inches + newInches;

            // Require an End or string
            return (tokens[indexIntoTokens] == (int)SktCodesEnum.Eos);
        }

        private static bool EvalFraction(int[] tokens, ref int indexIntoTokens, ref double inches) {
            if (!IsIntToken(tokens[indexIntoTokens]))
                return false;

            // Slot +1 is assumed to be the slash; only the two number slots are checked.
            if (!IsIntToken(tokens[indexIntoTokens + 2]))
                return false;

            // numerator
            int n = tokens[indexIntoTokens];
            // denominator
            int d = tokens[indexIntoTokens + 2];

            indexIntoTokens = indexIntoTokens + 3;

            // fraction must be less than 1
            if (n >= d)
                return false; // not a proper fraction

            // no zero denominators
            if (d < 2)
                return false;

            inches = inches + ((double)n / (double)d);

            return true;
        }

        private static void EvalDecimal(int[] tokens, ref int indexIntoTokens, ref double inches) {
            // Adds the whole part, then skips the Dp token to reach the zero count.
            inches = inches + tokens[indexIntoTokens];

            // skip to fp
            indexIntoTokens = indexIntoTokens + 2;

            // indexIntoTokens now points to the number of fp bits
            double fpDivisor = Math.Pow(10.0, tokens[indexIntoTokens]);

            indexIntoTokens = indexIntoTokens + 1;

            if (IsIntToken(tokens[indexIntoTokens])) {
                int i = tokens[indexIntoTokens];
                // Scales by the digit count; e.g. ".25" gives 0 zeros and 25, so the divisor is
                // 100 and 0.25 is added.
                while ((i /= 10) != 0)
                    fpDivisor *= 10;

                fpDivisor *= 10; // overcompensate for last digit

                inches = inches + (tokens[indexIntoTokens] / fpDivisor);

                indexIntoTokens = indexIntoTokens + 1;
            }
        }

        #endregion

        public struct CONVERSION_TABLE {

            // Init
            public CONVERSION_TABLE(double dec, string frac, string decS) {
                decValue = dec;
                fracStr = frac;
                decStr = decS;
            }

            public readonly double decValue;
            public readonly string fracStr;
            public readonly string decStr;
        }

        public static double FeetInchToSketchUnits(double feetInchVal) {
            int feet = (int)Math.Floor(feetInchVal);
            // The fraction of a foot becomes the nearest whole inch; e.g. 2.5 gives 2 feet 6
            // inches, 3048 + 762 units.
            int inch = (int)SktMath.Round((feetInchVal - feet) * 12.0, 0);

            double feetStk = feet * SktUnits.SketchUnitsPerFoot;
            double inchStk = inch * SktUnits.SketchUnitsPerInch;

            return feetStk + inchStk;
        }
    }
}
