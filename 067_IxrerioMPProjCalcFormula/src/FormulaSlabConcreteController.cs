/*
 * Lets a concrete slab formula be edited. Length, width and thickness are loaded scaled by 1524,
 * with no bounds applied, and saved back divided by 1524. Each setter stores its value and reports
 * it through OnChange. Validation swaps length and width when width is larger, and returns one
 * message when it does.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula;

public class FormulaSlabConcreteController : FormulaBusinessController<FormulaSL>
{
   private const string CONCRETE_SLAB           = "ConcreteSlab.png";
   private const string CONCRETE_SLAB_LENGTH    = "ConcreteSlabLength.png";
   private const string CONCRETE_SLAB_THICKNESS = "ConcreteSlabThickness.png";
   private const string CONCRETE_SLAB_WIDTH     = "ConcreteSlabWidth.png";

   private double _length;
   private double _width;
   private double _thickness;

   public FormulaSlabConcreteController([NotNull] FormulaSL formula)
      : base(formula)
   {
      LoadValues();
   }

   [NotNull]
   public override string Title
   {
      get { return RS.FRMLA_SL_DESC; }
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

   public double Width
   {
      get { return _width; }
      set
      {
         _width = value;
         OnChange(() => Width);
      }
   }

   public double Thickness
   {
      get { return _thickness; }
      set
      {
         _thickness = value;
         OnChange(() => Thickness);
      }
   }

   /// <summary>
   /// Each listed field shows its own picture and status text; Name shows the general slab picture,
   /// and unknown names change nothing.
   /// </summary>
   public override void OnFocusChanged([NotNull] string focusedControl)
   {
      switch (focusedControl)
      {
         default:
            return;

         case "Name":
            Status = RS.PROJCALCFORMULA_UI_NAME;
            Image  = GetImageString(CONCRETE_SLAB);
            return;

         case "Length":
            Status = RS.PROJCALCFORMULA_UI_SL_LENGTH;
            Image  = GetImageString(CONCRETE_SLAB_LENGTH);
            return;

         case "Width":
            Status = RS.PROJCALCFORMULA_UI_SL_WIDTH;
            Image  = GetImageString(CONCRETE_SLAB_WIDTH);
            return;

         case "Thickness":
            Status = RS.PROJCALCFORMULA_UI_SL_THICK;
            Image  = GetImageString(CONCRETE_SLAB_THICKNESS);
            return;
      }
   }

   [NotNull]
   protected override IEnumerable<string> ValidateFormula()
   {
      // Because this method is an iterator, the swap runs only when the result is enumerated.
      // Example: with width 5000 and length 4000, it leaves length 5000 and width 4000 and yields
      // one message; equal sides yield nothing.
      if (SysMath.CompareDoubles(Width, Length) > 0)
      {
         var temp = Width;
         Width = Length;
         Length = temp;

         yield return RS.PROJCALCFORMULA_UI_SL_DIM_ERROR;
      }
   }


   private void LoadValues()
   {
      // Values are scaled by 1524 without KeepInRange, so stored values are not bounded on load.
      Length = _formula.Length * 1524d;
      Width = _formula.Width * 1524d;
      Thickness = _formula.Thick * 1524d;
      Image = GetImageString(CONCRETE_SLAB);
   }

   protected override void SaveFormulaValues()
   {
      // Dividing by 1524 reverses the load scaling, so a length of 3048 is written back as 2.0.
      _formula.Length = Length / 1524d;
      _formula.Width = Width / 1524d;
      _formula.Thick = Thickness / 1524d;
   }
}
