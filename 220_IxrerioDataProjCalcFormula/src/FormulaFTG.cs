/*
 * Estimates the concrete for a footing. Calculate multiplies width, thickness and length, divides
 * by 27 and rounds up to the next quarter. The constructor loads the three sizes from storage when
 * an alias is stored there, and otherwise starts each size at its minimum limit. SetFormulaVars
 * writes the sizes back under the same tags. FormulaFTGProperties rescales the limits by 12 * 127
 * for the caller.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjCalcFormula {
   /// <summary>
   /// Foundation footing formula class
   /// </summary>
   public class FormulaFTG : BaseFormula {
      private const String FORMULA_NAME = "FTG";
      private const String TAG_LENGTH = "LEN";
      private const String TAG_LENGTH_CALC = "LENCalc";
      private const String TAG_WIDTH = "WID";
      private const String TAG_THICK = "THK";

      public static Double MIN_LEN = BaseFormula.ConvertToFeet(1, 0);
      public static Double MAX_LEN = BaseFormula.ConvertToFeet(10000, 0);
      public static Double MIN_WID = BaseFormula.ConvertToFeet(1, 0);
      public static Double MAX_WID = BaseFormula.ConvertToFeet(4, 0);
      public static Double MIN_THK = BaseFormula.ConvertToFeet(0, 6);
      public static Double MAX_THK = BaseFormula.ConvertToFeet(2, 0);

      private Double _length;
      private Double _width;
      private Double _thick;

      public Double Length {
         get {
            return _length;
         }
         set {
            _length = value;
         }
      }
      public Double Width {
         get {
            return _width;
         }
         set {
            _width = value;
         }
      }
      public Double Thick {
         get {
            return _thick;
         }
         set {
            _thick = value;
         }
      }

      public FormulaFTG(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME) {
         // Read before Alias is assigned below. A stored alias is taken as the sign that the size
         // tags were saved as well.
         var oAlias = GetVar(TAG_ALIAS);

         // DfltName keeps this resource string even when a stored alias then replaces Alias.
         DfltName = Alias = Res.RS.PCF_FTNG;

         if (oAlias != null) {
            Alias = (String) GetVar(TAG_ALIAS);
            _length = (Double) GetMeasurementVar(FormulaFTG.TAG_LENGTH);
            _lengthCalc = (String) GetVar(FormulaFTG.TAG_LENGTH_CALC);
            _width = (Double) GetMeasurementVar(FormulaFTG.TAG_WIDTH);
            _thick = (Double) GetMeasurementVar(FormulaFTG.TAG_THICK);
         } else {
            _lengthCalc = "";
            _thick = MIN_THK;
            _width = MIN_WID;
            _length = MIN_LEN;
         }
      }

      protected override void SetFormulaVars() {
         SetVar(TAG_LENGTH, _length);
         // A null length expression is saved as an empty string, the same default the constructor
         // uses.
         SetVar(TAG_LENGTH_CALC, _lengthCalc ?? "");
         SetVar(TAG_WIDTH, _width);
         SetVar(TAG_THICK, _thick);
      }

      /// <summary>
      /// Example: width 2, thickness 1 and length 30 give 60 / 27 = 2.22. Times 4 that is 8.89,
      /// Ceiling makes 9, and 9 / 4 = 2.25. The result is also kept in Answer.
      /// </summary>
      public override Double Calculate() {
         // Formula: Width(Ft) * Depth(Ft) * Length(Ft) /27 = cu.yd 
         var yrds = this._width * this._thick * this._length / 27.0;
         // round up to .25 yards
         this.Answer = (Math.Ceiling(yrds * 4.0)) / 4.0;

         return Answer;
      }

      public override FormulaType FormulaType {
         get {
            return FormulaType.Footing;
         }
      }

   }
   /// <summary>
   /// Each Min/Max getter multiplies the matching FormulaFTG limit by 12 * 127 = 1524 on every
   /// read, so changing a static limit changes what is reported here. Every increment is 127, one
   /// twelfth of that factor.
   /// </summary>
   public class FormulaFTGProperties {
      public static Double MaxLengthProperty {
         get {
            return FormulaFTG.MAX_LEN * 12 * 127;
         }
      }

      public static Double MinLengthProperty {
         get {
            return FormulaFTG.MIN_LEN * 12 * 127;
         }
      }

      public static Double MaxThicknessProperty {
         get {
            return FormulaFTG.MAX_THK * 12 * 127;
         }
      }

      public static Double MinThicknessProperty {
         get {
            return FormulaFTG.MIN_THK * 12 * 127;
         }
      }

      public static Double MaxWidthProperty {
         get {
            return FormulaFTG.MAX_WID * 12 * 127;
         }
      }

      public static Double MinWidthProperty {
         get {
            return FormulaFTG.MIN_WID * 12 * 127;
         }
      }

      public static Double LengthIncrementProperty {
         get {
            return 127;
         }
      }

      public static Double ThicknessIncrementProperty {
         get {
            return 127;
         }
      }

      public static Double WidthIncrementProperty {
         get {
            return 127;
         }
      }
   }
}
