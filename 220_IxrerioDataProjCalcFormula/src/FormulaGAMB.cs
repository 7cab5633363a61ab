/*
 * Estimates roofing for a gambrel roof from a roof length and a lower and an upper width.
 * Calculate doubles each slope area, sums the two and rounds the square feet up. It then adds the
 * waste percentage, converts to hundreds of square feet and rounds up to a whole multiple of one
 * over the bundles value. The constructor loads every field from storage when an alias is stored,
 * and otherwise uses the minimum limits. SetFormulaVars writes the fields back under the same
 * tags.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjCalcFormula {
   /// <summary>
   /// Gambrel roof estimation formula class
   /// </summary>
   public class FormulaGAMB : BaseFormula {
      private const String FORMULA_NAME = "GAMB";
      private const String TAG_ROOF_LENGTH = "RoofLEN";
      private const String TAG_ROOF_LENGTH_CALC = "RoofLENCalc";
      private const String TAG_LOWER_ROOF_WIDTH = "LRoofWID";
      private const String TAG_UPPER_ROOF_WIDTH = "URoofWID";
      private const String TAG_WASTE = "Waste";
      private const String TAG_BUNDLE = "cBundles";

      public static Double MIN_ROOF_LEN = BaseFormula.ConvertToFeet(4, 0);
      public static Double MAX_ROOF_LEN = BaseFormula.ConvertToFeet(9999, 0);
      public static Double MIN_LROOF_WID = BaseFormula.ConvertToFeet(5, 0);
      public static Double MAX_LROOF_WID = BaseFormula.ConvertToFeet(60, 0);
      public static Double MIN_UROOF_WID = BaseFormula.ConvertToFeet(5, 0);
      public static Double MAX_UROOF_WID = BaseFormula.ConvertToFeet(60, 0);
      public static Double MIN_WST = 0.0;
      public static Double MAX_WST = 30.0;
      public static Double MIN_BUN = 2.0;
      public static Double MAX_BUN = 5.0;

      private Double _roofLength;
      private Double _lowerRoofWidth;
      private Double _upperRoofWidth;
      private Double _waste;
      private Double _bundle;
      /// <summary>
      /// Starts empty and is replaced only when a stored alias is found, so a new roof keeps an
      /// empty length expression.
      /// </summary>
      private String _roofLengthCalc = "";

      public Double RoofLength {
         get { return _roofLength; }
         set { _roofLength = value; }
      }

      public String RoofLengthCalc {
         get { return _roofLengthCalc; }
         set { _roofLengthCalc = value; }
      }

      public Double LowerRoofWidth {
         get { return _lowerRoofWidth; }
         set { _lowerRoofWidth = value; }
      }

      public Double UpperRoofWidth {
         get { return _upperRoofWidth; }
         set { _upperRoofWidth = value; }
      }

      public Double Waste {
         get { return _waste; }
         set { _waste = value; }
      }

      public Double Bundle {
         get { return _bundle; }
         set { _bundle = value; }
      }


      public FormulaGAMB(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME) {
         Object oAlias = GetVar(TAG_ALIAS);
         
         DfltName = Alias = Res.RS.PCF_GAM_ROOF;
         
         if (oAlias != null) {
            Alias = (String)GetVar(TAG_ALIAS);
            _roofLength = (Double)GetMeasurementVar(TAG_ROOF_LENGTH);
            _roofLengthCalc = (String)GetVar(TAG_ROOF_LENGTH_CALC);
            _lowerRoofWidth = (Double)GetMeasurementVar(TAG_LOWER_ROOF_WIDTH);
            _upperRoofWidth = (Double)GetMeasurementVar(TAG_UPPER_ROOF_WIDTH);
            // Waste and bundles are read with plain GetVar, not GetMeasurementVar.
            _waste = (Double)GetVar(TAG_WASTE);
            _bundle = (Double)GetVar(TAG_BUNDLE);

         } else {
            _lowerRoofWidth = FormulaGAMB.MIN_LROOF_WID;
            _upperRoofWidth = FormulaGAMB.MIN_UROOF_WID;
            _roofLength = FormulaGAMB.MIN_ROOF_LEN;
            // A new roof starts at 2 bundles, so the zero check in Calculate matters only for
            // stored or assigned values.
            _bundle = FormulaGAMB.MIN_BUN;
            _waste = FormulaGAMB.MIN_WST;
         }
      }

      protected override void SetFormulaVars() {
         SetVar(TAG_ROOF_LENGTH, _roofLength);
         SetVar(TAG_ROOF_LENGTH_CALC, _roofLengthCalc ?? "");
         SetVar(TAG_LOWER_ROOF_WIDTH, _lowerRoofWidth);
         SetVar(TAG_UPPER_ROOF_WIDTH, _upperRoofWidth);
         SetVar(TAG_WASTE, _waste);
         SetVar(TAG_BUNDLE, _bundle);
      }

      public override Double Calculate() {
         // A zero bundles value returns 0 before any division by it. A negative value reaches the
         // else branch below and also gives 0.
         if(_bundle == 0)
            return 0;

         //Lower & Upper Roof: Length(Ft)*Roof Width(Ft)*2 = Sq.Ft
         var q1 = 2.00 * this._roofLength * this._lowerRoofWidth;
         // Each slope is counted twice. Example: length 30 with widths 10 and 8 gives 600 + 480 =
         // 1080 after Ceiling.
         var q2 = 2.00 * this._roofLength * this._upperRoofWidth;
         var q3 = Math.Ceiling(q1 + q2);

         // Waste Percentage
         var iWaste = _waste / 100.0;
         //Squares to Bundles: Sq.Ft / 100 * Bundles/Square = # of Bundles
         if (_bundle > 0)
            this.Answer = Math.Ceiling((q3 * (1.00 + iWaste) / 100.0) * _bundle) / _bundle;
         else
            this.Answer = 0;

         // Continuing the example with 10 waste and 3 bundles: 1080 * 1.1 / 100 = 11.88. Times 3
         // that is 35.64, Ceiling makes 36, and 36 / 3 gives an Answer of 12.
         return Answer;
      }

      public override FormulaType FormulaType {
         get {
            return FormulaType.Gambrel;
         }
      }
   }
}
