/*
 * Computes a material total for a framed wall from its length, corner count, stud size and
 * spacing, top plate count and optional headers. When an alias is stored, the constructor reloads
 * ten numeric values, one flag and a Calc string from the storage document; otherwise it starts
 * the numbers at their minimums. SetFormulaVars writes all of them back under the same tags.
 * Calculate derives stud and plate counts, multiplies them by sizes, adds header material when
 * UseHeaders is set, and rounds the total up to a whole number. FormulaSTBProperties exposes
 * scaled length limits, unscaled count limits and fixed step sizes.
 */
using System;
using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.Data.ProjCalcFormula
{
	public class FormulaSTB : BaseFormula
	{
		private const string FORMULA_NAME  = "STB";

		private const string TAG_WALL_LENGTH = "LEN";
		private const string TAG_WALL_LENGTH_CALC = "LENCalc";
		private const string TAG_CORNER_COUNT = "cCorner";
		private const string TAG_STUD_WIDTH = "StudWID";
		private const string TAG_STUD_LENGTH = "StudLEN";
		private const string TAG_STUD_CENTER = "StudCTR";
		private const string TAG_TOP_PLATE_COUNT = "cTopPlate";
		private const string TAG_HEADER_LENGTH = "HdrLEN";
		private const string TAG_HEADER_COUNT = "cHdr";
		private const string TAG_HEADER_THICK = "HdrTHK";
		private const string TAG_HEADER_WIDTH = "HdrWID";
		private const string TAG_USE_HEADERS = "UseHdrs";

		public static double MIN_WALL_LEN = ConvertToFeet (1,0);
		public static double MAX_WALL_LEN = ConvertToFeet (10000,0);

		/// <summary>
		/// Counts are plain numbers that do not pass through ConvertToFeet. They are stored as
		/// doubles, like the measurements.
		/// </summary>
		public static double MAX_CORNER_CNT = 30;
		public static double MIN_CORNER_CNT = 0;

		public static double MIN_STUD_LEN = ConvertToFeet (2,0);
		public static double MAX_STUD_LEN = ConvertToFeet (26,0);

		public static double MIN_TOP_PLATE_CNT = 1;
		public static double MAX_TOP_PLATE_CNT = 5;

		public static double MIN_HEADER_LEN = ConvertToFeet (0,1);
		public static double MAX_HEADER_LEN = ConvertToFeet (99,0);

		public static double MIN_HEADER_CNT = 1;
		public static double MAX_HEADER_CNT = 4;

		/// <summary>
		/// These four are used only as defaults. FormulaSTBProperties exposes no min or max for
		/// stud width, stud spacing, header thickness or header width.
		/// </summary>
		public static double MIN_STUD_CENTER		= ConvertToFeet (0,12);
		public static double MIN_STUD_WIDTH			= ConvertToFeet (0,2);
		public static double MIN_HEADER_THICKNESS	= ConvertToFeet (0,2);
		public static double MIN_HEADER_WIDTH		= ConvertToFeet (0,4);

		private double _wallLength;
		private double _cornerCount;
		private double _studWidth;
		private double _studLength;
		private double _studCenter;
		private double _topPlateCount;
		private double _headerLength;
		private double _headerCount;
		private double _headerThick;
		private double _headerWidth;
		private bool _useHeaders;

		public double WallLength
		{
			get{return _wallLength;}
			set{_wallLength = value;}
		}

		public string WallLengthCalc
		{
			get { return _wallLengthCalc; }
			set { _wallLengthCalc = value; }
		}

		private string _wallLengthCalc = "";

		public double CornerCount
		{
			get{return _cornerCount;}
			set{_cornerCount= value;}
		}
		public double StudWidth
		{
			get{return _studWidth;}
			set{_studWidth = value;}
		}
		public double StudLength
		{
			get{return _studLength;}
			set{_studLength = value;}
		}
		public double StudCenter
		{
			get{return _studCenter;}
			set{_studCenter = value;}
		}
		public double TopPlateCount
		{
			get{return _topPlateCount;}
			set{_topPlateCount = value;}
		}
		public double HeaderLength
		{
			get{return _headerLength;}
			set{_headerLength = value;}
		}
		public double HeaderCount
		{
			get{return _headerCount;}
			set{_headerCount = value;}
		}
		public double HeaderThick
		{
			get{return _headerThick;}
			set{_headerThick = value;}
		}
		public double HeaderWidth
		{
			get{return _headerWidth;}
			set{_headerWidth = value;}
		}
		public bool UseHeaders
		{
			get{return _useHeaders;}
			set{_useHeaders = value;}
		}
		/// <summary>
		/// Counts and the header flag are read with GetVar rather than GetMeasurementVar. Each
		/// value is cast to the type SetFormulaVars wrote, double or bool, so a stored value of
		/// another type would fail the cast.
		/// </summary>
		public FormulaSTB (ABSymbolTree3Doc storage)
			: base (storage, FORMULA_NAME)
		{
			object v = GetVar (TAG_ALIAS);
			DfltName = Alias = RS.PCF_WALL;
			if (v != null)
			{
				Alias = (string) GetVar (TAG_ALIAS);
				_wallLength = (double)GetMeasurementVar (TAG_WALL_LENGTH);
				_wallLengthCalc = (string) GetVar (TAG_WALL_LENGTH_CALC);
				_cornerCount = (double) GetVar (TAG_CORNER_COUNT);
				_studWidth = (double)GetMeasurementVar (TAG_STUD_WIDTH);
				_studLength = (double)GetMeasurementVar (TAG_STUD_LENGTH);
				_studCenter = (double)GetMeasurementVar (TAG_STUD_CENTER);
				_topPlateCount = (double) GetVar (TAG_TOP_PLATE_COUNT);
				_headerLength = (double)GetMeasurementVar (TAG_HEADER_LENGTH);
				_headerCount = (double) GetVar (TAG_HEADER_COUNT);
				_headerThick = (double)GetMeasurementVar (TAG_HEADER_THICK);
				_headerWidth = (double)GetMeasurementVar (TAG_HEADER_WIDTH);
				_useHeaders = (bool) GetVar (TAG_USE_HEADERS);
			}
			else
			{
				// _useHeaders is not set here, so a new formula starts with headers off (the bool
				// default), and _wallLengthCalc stays empty.
				_wallLength = MIN_WALL_LEN;
				_cornerCount = MIN_CORNER_CNT;
				_studWidth = MIN_STUD_WIDTH;
				_studLength = MIN_STUD_LEN;
				_studCenter = MIN_STUD_CENTER;
				_topPlateCount = MIN_TOP_PLATE_CNT;
				_headerLength = MIN_HEADER_LEN;
				_headerCount = MIN_HEADER_CNT;
				_headerThick = MIN_HEADER_THICKNESS;
				_headerWidth = MIN_HEADER_WIDTH;
			}
		}
		protected override void SetFormulaVars()
		{
			SetVar (TAG_WALL_LENGTH, _wallLength);
			SetVar (TAG_WALL_LENGTH_CALC, _wallLengthCalc ?? "");
			SetVar (TAG_CORNER_COUNT, _cornerCount);
			SetVar (TAG_STUD_WIDTH, _studWidth);
			SetVar (TAG_STUD_LENGTH, _studLength);
			SetVar (TAG_STUD_CENTER, _studCenter);
			SetVar (TAG_TOP_PLATE_COUNT, _topPlateCount);
			SetVar (TAG_HEADER_LENGTH, _headerLength);
			SetVar (TAG_HEADER_COUNT, _headerCount);
			SetVar (TAG_HEADER_THICK, _headerThick);
			SetVar (TAG_HEADER_WIDTH, _headerWidth);
			SetVar (TAG_USE_HEADERS, _useHeaders);
		}
		/// <summary>
		/// Example: wall 40, spacing 2, 1 corner gives studs = ceil(20 + 1 + 2.5) = 24, and 2 top
		/// plates give plates = ceil(40/16 × 3) = ceil(7.5) = 8. With stud width 0.5 and stud
		/// length 8, studSum = 2×0.5×8×24 = 192 and plateSum = 2×0.5×16×8 = 128, so the answer is
		/// 320 without headers.
		/// </summary>
		public override double Calculate ()
		{
			// Guards the division by _studCenter on the next line. A zero spacing would otherwise
			// make the stud count infinite.
			if (_studCenter == 0)
				return 0;

			double studs = Math.Ceiling (_wallLength / _studCenter + 1 + _cornerCount * 2.5);
			// The +1 adds one plate run beyond the top plate count. Rounding is applied once to
			// the product, not to each run.
			double plates = Math.Ceiling ((_wallLength / 16.0) * (_topPlateCount + 1));

			double studSum = 2 * _studWidth * _studLength * studs;
			double plateSum = 2 * _studWidth * 16 * plates;
			double headerSum = 0;
			// Header material is added only when the flag is set, and the five header fields are
			// ignored otherwise. The factor 1.10 raises the header amount by a tenth.
			if (UseHeaders)
				headerSum = _headerLength * 12 * _headerThick * _headerWidth * _headerCount * 1.10;
			Answer = Math.Ceiling (studSum + plateSum + headerSum);
			return Answer;
		}
		public override FormulaType FormulaType
		{
			get{return FormulaType.StudLoadBearing;}
		}
	}
	/// <summary>
	/// Length limits are the FormulaSTB statics times 1524.0, read at call time, while count limits
	/// are returned unscaled. Step sizes are fixed numbers, with 1.0 for each count.
	/// </summary>
	public class FormulaSTBProperties
	{
		public static double MaxWallLengthProperty	{get { return (FormulaSTB.MAX_WALL_LEN * 1524.0);}}
		public static double MinWallLengthProperty	{get { return (FormulaSTB.MIN_WALL_LEN * 1524.0);}}
		public static double MaxStudLengthProperty	{get { return (FormulaSTB.MAX_STUD_LEN * 1524.0);}}
		public static double MinStudLengthProperty	{get { return (FormulaSTB.MIN_STUD_LEN * 1524.0);}}
		public static double MaxHeaderLengthProperty{get { return (FormulaSTB.MAX_HEADER_LEN * 1524.0);}}
		public static double MinHeaderLengthProperty{get { return (FormulaSTB.MIN_HEADER_LEN * 1524.0);}}
		public static double MaxCornerCountProperty	{get{ return FormulaSTB.MAX_CORNER_CNT;}}
		public static double MinCornerCountProperty	{get{ return FormulaSTB.MIN_CORNER_CNT;}}
		public static double MaxTopPlateCountProperty{get{ return FormulaSTB.MAX_TOP_PLATE_CNT;}}
		public static double MinTopPlateCountProperty{get{ return FormulaSTB.MIN_TOP_PLATE_CNT;}}
		public static double MaxHeaderCountProperty	{get{ return FormulaSTB.MAX_HEADER_CNT;}}
		public static double MinHeaderCountProperty	{get{ return FormulaSTB.MIN_HEADER_CNT;}}

		public static double WallLengthIncrementProperty	{get { return 127.0;}}
		public static double StudLengthIncrementProperty	{get { return 3048.0;}}
		public static double TopPlateCountIncrementProperty	{get { return 1.0;}}
		public static double CornerCountIncrementProperty	{get { return 1.0;}}
		public static double HeaderLengthIncrementProperty	{get { return 762.0;}}
		public static double HeaderCountIncrementProperty	{get { return 1.0;}}
	}
}
