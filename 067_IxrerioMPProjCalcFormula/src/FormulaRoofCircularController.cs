/*
 * Lets a circular roof formula be edited. The diameter is loaded scaled by 1524 and bounded, while
 * bundles per square and waste percentage are bounded but stay in their stored units. Setters
 * report each change through OnChange, and focus changes select the matching status text and
 * picture. Saving divides the diameter by 1524 and writes the other two values as they are.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula;

public class FormulaRoofCircularController : FormulaBusinessController<FormulaRCIR>
{
   private const string ROOF_CIRCULAR          = "RoofCircular.png";
   private const string ROOF_CIRCULAR_DIAMETER = "RoofCircularDiameter.png";

   private double _diameter;
   private double _bundlesPerSquare;
   private double _wastePercentage;

   public FormulaRoofCircularController([NotNull] FormulaRCIR formula)
      : base(formula)
   {
      LoadValues();
   }

   /// <summary>
   /// Only Diameter has its own picture; Name, BundlesPerSquare and WastePercentage show the
   /// general roof picture, and unknown names change nothing.
   /// </summary>
   public override void OnFocusChanged([NotNull] string focusedControl)
   {
      switch (focusedControl)
      {
         default:
            return;

         case "Name":
            Status = RS.PROJCALCFORMULA_UI_NAME;
            Image = GetImageString(ROOF_CIRCULAR);
            return;

         case "Diameter":
            Status = RS.PROJCALCFORMULA_UI_RCIR_DIAMETER;
            Image = GetImageString(ROOF_CIRCULAR_DIAMETER);
            return;

         case "BundlesPerSquare":
            Status = RS.PROJCALCFORMULA_UI_RCIR_BUNDLE;
            Image = GetImageString(ROOF_CIRCULAR);
            return;

         case "WastePercentage":
            Status = RS.PROJCALCFORMULA_UI_RCIR_WASTE;
            Image = GetImageString(ROOF_CIRCULAR);
            return;
      }
   }

   [NotNull]
   public override string Title
   {
      get { return RS.FRMLA_RCIR_DESC; }
   }

   public double Diameter
   {
      get { return _diameter; }
      set
      {
         _diameter = value;
         OnChange(() => Diameter);
      }
   }

   public double BundlesPerSquare
   {
      get { return _bundlesPerSquare; }
      set
      {
         _bundlesPerSquare = value;
         OnChange(() => BundlesPerSquare);
      }
   }

   public double WastePercentage
   {
      get { return _wastePercentage; }
      set
      {
         _wastePercentage = value;
         OnChange(() => WastePercentage);
      }
   }

   private void LoadValues()
   {
      // Example: a stored diameter of 1.5 becomes 2286 before bounding, and saving turns 2286 back
      // into 1.5.
      Diameter = SysMath.KeepInRange(_formula.Diameter * 1524d, FormulaRCIRProperties.MinDiameterProperty, FormulaRCIRProperties.MaxDiameterProperty);
      // Bundles and waste are bounded but not scaled, so they are saved back without division.
      BundlesPerSquare = SysMath.KeepInRange(_formula.Bundle, FormulaRCIRProperties.MinBundlesProperty, FormulaRCIRProperties.MaxBundlesProperty);
      WastePercentage = SysMath.KeepInRange(_formula.Waste, FormulaRCIRProperties.MinWasteProperty, FormulaRCIRProperties.MaxWasteProperty);
      Image = GetImageString(ROOF_CIRCULAR);
   }

   protected override void SaveFormulaValues()
   {
      _formula.Diameter = Diameter / 1524d;
      _formula.Bundle = BundlesPerSquare;
      _formula.Waste = WastePercentage;
   }

   [NotNull]
   protected override IEnumerable<string> ValidateFormula()
   {
      // Yields exactly one item, an empty string, rather than an empty sequence.
      yield return string.Empty;
   }
}
