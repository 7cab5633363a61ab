/*
 * Estimates the concrete for foundation walls. Calculate multiplies length, height, thickness and
 * the wall count, divides by 27 and rounds up to the next quarter. The constructor loads every
 * field from storage when an alias is stored. Otherwise it uses the minimum limits and leaves the
 * count at 0. SetFormulaVars writes the same fields back under the same tags. FormulaFWProperties
 * rescales the size limits by 12 * 127 but passes the count limits through unscaled.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjCalcFormula{
   /// <summary>
   /// Foundation wall formula class
   /// </summary>
   public class FormulaFW : BaseFormula {
      private const String FORMULA_NAME = "FW";
      private const String TAG_LENGTH = "LEN";
      private const String TAG_LENGTH_CALC = "LENCalc";
      private const String TAG_HEIGHT = "HI";
      private const String TAG_HEIGHT_CALC = "HICalc";
      private const String TAG_THICK = "THK";
      /// <summary>
      /// The count is read and written as a plain Double through GetVar, unlike the three sizes,
      /// which are read through GetMeasurementVar.
      /// </summary>
      private const String TAG_COUNT = "cWall";

      public static Double MIN_LEN = BaseFormula.ConvertToFeet(2, 0);
      public static Double MAX_LEN = BaseFormula.ConvertToFeet(300, 0);
      public static Double MIN_THK = BaseFormula.ConvertToFeet(0, 6);
      public static Double MAX_THK = BaseFormula.ConvertToFeet(2, 0);
      public static Double MIN_HGT = BaseFormula.ConvertToFeet(2, 0);
      public static Double MAX_HGT = BaseFormula.ConvertToFeet(50, 0);

      public static Double MIN_CNT = 0.0;
      public static Double MAX_CNT = 50.0;

      private Double _length;
      private Double _thick;
      private Double _height;
      /// <summary>
      /// Starts as an empty string. The constructor then replaces it with the stored expression or
      /// sets it to empty again.
      /// </summary>
      private String _heightCalc = "";
      private Double _count;

      /// <summary>
      /// Wall length (TAG_LENGTH) property accessor
      /// </summary>
      public Double Length {
         get { return _length;}
         set { _length = value;}
      }

      /// <summary>
      /// Wall thickness (TAG_THICK) property accessor
      /// </summary>
      public Double Thick {
         get { return _thick; }
         set { _thick = value; }
      }

      /// <summary>
      /// Wall height (TAG_HEIGHT) property accessor
      /// </summary>
      public Double Height {
         get { return _height; }
         set { _height = value; }
      }

      public String HeightCalc {
         get {
            return _heightCalc;
         }
         set {
            _heightCalc = value;
         }
      }

      public Double Count {
         get {
            return _count;
         }
         set {
            _count = value;
         }
      }

      public FormulaFW(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME) {
         // A stored alias decides whether every other tag is loaded from storage or given
         // defaults.
         Object oAlias = GetVar(TAG_ALIAS);

         DfltName = Alias = Res.RS.PCF_WALL;

         if(oAlias != null) {
            Alias       = (String)GetVar(TAG_ALIAS);
            _length     = (Double)GetMeasurementVar(TAG_LENGTH);
            _lengthCalc = (String)GetVar(TAG_LENGTH_CALC);
            _thick      = (Double)GetMeasurementVar(TAG_THICK);
            _height     = (Double)GetMeasurementVar(TAG_HEIGHT);
            _heightCalc = (String)GetVar(TAG_HEIGHT_CALC);
            _count      = (Double)GetVar(TAG_COUNT);
         }
         else {
            // _count is not set here, so a new wall keeps 0 and Calculate returns 0 until Count is
            // assigned.
            _lengthCalc = "";
            _heightCalc = "";
            _length = FormulaFW.MIN_LEN;
            _height = FormulaFW.MIN_HGT;
            _thick = FormulaFW.MIN_THK;
         }
      }

      protected override void SetFormulaVars() {
         SetVar(TAG_LENGTH, _length);
         SetVar(TAG_LENGTH_CALC, _lengthCalc ?? "");
         SetVar(TAG_THICK, _thick);
         SetVar(TAG_HEIGHT, _height);
         // Null expressions are saved as empty strings, matching the constructor's defaults.
         SetVar(TAG_HEIGHT_CALC, _heightCalc ?? "");
         SetVar(TAG_COUNT, _count);
      }

      public override Double Calculate() {
         // Multiplying by 4 before Ceiling and dividing by 4 after rounds the cubic yards up to a
         // quarter. Example: length 20, height 8, thickness 1 and count 1 give 640 / 27 = 23.7.
         // Ceiling makes 24, and 24 / 4 = 6.0.
         Answer = Math.Ceiling((Length * Height * Thick * Count * 4.0) / 27.0) / 4.0;
         return Answer;
      }

      public override FormulaType FormulaType {
         get {
            return FormulaType.FoundationWall;
         }
      }

   }
   public class FormulaFWProperties {
      public static Double MaxLengthProperty {
         get {
            return FormulaFW.MAX_LEN * 12 * 127;
         }
      }

      public static Double MinLengthProperty {
         get {
            return FormulaFW.MIN_LEN * 12 * 127;
         }
      }

      public static Double MaxHeightProperty {
         get {
            return FormulaFW.MAX_HGT * 12 * 127;
         }
      }

      public static Double MinHeightProperty {
         get {
            return FormulaFW.MIN_HGT * 12 * 127;
         }
      }

      public static Double MaxThicknessProperty {
         get {
            return FormulaFW.MAX_THK * 12 * 127;
         }
      }

      public static Double MinThicknessProperty {
         get {
            return FormulaFW.MIN_THK * 12 * 127;
         }
      }

      /// <summary>
      /// The segment count limits are returned as stored, with no 12 * 127 scaling, and they step
      /// by 1.
      /// </summary>
      public static Double MaxSegmentCountProperty {
         get {
            return FormulaFW.MAX_CNT;
         }
      }

      public static Double MinSegmentCountProperty {
         get {
            return FormulaFW.MIN_CNT;
         }
      }

      public static Double LengthIncrementProperty {
         get {
            return 127;
         }
      }

      public static Double HeightIncrementProperty {
         get {
            return 127;
         }
      }

      /// <summary>
      /// Thickness steps by 254, twice the 127 used for length and height.
      /// </summary>
      public static Double ThicknessIncrementProperty {
         get {
            return 127 * 2;
         }
}

      public static Double SegmentCountIncrementProperty {
         get {
            return 1;
         }
      }
   }
}
