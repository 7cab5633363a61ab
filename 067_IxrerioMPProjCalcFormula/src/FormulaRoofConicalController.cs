/*
 * Lets a conical roof formula be edited. Length and diameter are loaded scaled by 1524 and
 * bounded, while bundles per square and waste percentage are bounded but stay in their stored
 * units. Each setter stores its value and reports it through OnChange. Focus changes pick the
 * status text and picture for the field being edited. Saving divides length and diameter by 1524
 * and writes the other two values as they are.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula;

public class FormulaRoofConicalController : FormulaBusinessController<FormulaRCON>
{
   private const string ROOF_CONICAL          = "RoofConical.png";
   private const string ROOF_CONICAL_DIAMETER = "RoofConicalDiameter.png";
   private const string ROOF_CONICAL_LENGTH   = "RoofConicalLength.png";

   private double _diameter;
   private double _bundlesPerSquare;
   private double _wastePercentage;
   private double _length;

   public FormulaRoofConicalController([NotNull] FormulaRCON formula)
      : base(formula)
   {
      LoadValues();
   }

   /// <summary>
   /// Length and Diameter have their own pictures; Name, BundlesPerSquare and WastePercentage show
   /// the general roof picture, and unknown names leave Status and Image unchanged.
   /// </summary>
   public override void OnFocusChanged([NotNull] string focusedControl)
   {
      switch (focusedControl)
      {
         default:
            return;

         case "Name":
            Status = RS.PROJCALCFORMULA_UI_NAME;
            Image = GetImageString(ROOF_CONICAL);
            return;

         case "Length":
            Status = RS.PROJCALCFORMULA_UI_RCON_LENGTH;
            Image = GetImageString(ROOF_CONICAL_LENGTH);
            return;

         case "Diameter":
            Status = RS.PROJCALCFORMULA_UI_RCON_DIAMETER;
            Image = GetImageString(ROOF_CONICAL_DIAMETER);
            return;

         case "BundlesPerSquare":
            Status = RS.PROJCALCFORMULA_UI_RCON_BUNDLE;
            Image = GetImageString(ROOF_CONICAL);
            return;

         case "WastePercentage":
            Status = RS.PROJCALCFORMULA_UI_RCON_WASTE;
            Image = GetImageString(ROOF_CONICAL);
            return;
      }
   }

   [NotNull]
   public override string Title
   {
      get { return RS.FRMLA_RCON_DESC; }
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

   public double Length
   {
      get { return _length; }
      set
      {
         _length = value;
         OnChange(() => Length);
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

   public double Diameter
   {
      get { return _diameter; }
      set
      {
         _diameter = value;
         OnChange(() => Diameter);
      }
   }

   private void LoadValues()
   {
      // Example: a stored length of 0.5 becomes 762 before it is bounded by the Min and Max length
      // properties.
      Length = SysMath.KeepInRange(_formula.Length * 1524d, FormulaRCONProperties.MinLengthProperty, FormulaRCONProperties.MaxLengthProperty);
      Diameter = SysMath.KeepInRange(_formula.Diameter * 1524d, FormulaRCONProperties.MinDiameterProperty, FormulaRCONProperties.MaxDiameterProperty);
      // Bundles and waste are bounded but not scaled, so they are saved back without division.
      BundlesPerSquare = SysMath.KeepInRange(_formula.Bundle, FormulaRCONProperties.MinBundlesProperty, FormulaRCONProperties.MaxBundlesProperty);
      WastePercentage = SysMath.KeepInRange(_formula.Waste, FormulaRCONProperties.MinWasteProperty, FormulaRCONProperties.MaxWasteProperty);
      Image = GetImageString(ROOF_CONICAL);
   }

   protected override void SaveFormulaValues()
   {
      // Dividing by 1524 reverses the load scaling, so 762 is written back as 0.5.
      _formula.Length = Length / 1524d;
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
