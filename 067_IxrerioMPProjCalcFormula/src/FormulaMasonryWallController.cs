/*
 * Lets a masonry wall formula be edited. The constructor copies the formula's length, height,
 * thickness and segment count into fields; the three dimensions are scaled by 1524, and length,
 * height and count are bounded. Each setter stores its value and reports it through the base
 * OnChange, naming the property with a lambda expression. SaveFormulaValues writes the values back
 * with the scaling undone.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula;

public class FormulaMasonryWallController : FormulaBusinessController<FormulaMASWALL>
{
   private const string MASONRY_WALL           = "MasonryWall_Default.png";
   private const string MASONRY_WALL_HEIGHT    = "MasonryWall_Height.png";
   private const string MASONRY_WALL_LENGTH    = "MasonryWall_Length.png";
   private const string MASONRY_WALL_THICKNESS = "MasonryWall_Thickness.png";

   private double _length;
   private double _height;
   private double _thickness;
   private double _segmentCount;

   public FormulaMasonryWallController([NotNull] FormulaMASWALL formula)
      : base(formula)
   {
      // Loading runs in the constructor body, which C# runs after the base constructor, so every
      // property holds its scaled value before any caller reads it.
      LoadFormulaValues();
   }

   [NotNull]
   public override string Title
   {
      get { return RS.FRMLA_MASWALL_DESC; }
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

   public double Height
   {
      get { return _height; }
      set
      {
         _height = value;
         OnChange(() => Height);
      }
   }

   [NotNull]
   public IEnumerable<KeyValuePair<string, double>> ThicknessSelectionItems
   {
      get { return FormulaStaticSizeCollections.StandardThicknesses; }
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

   public double SegmentCount
   {
      get { return _segmentCount; }
      set
      {
         _segmentCount = value;
         OnChange(() => SegmentCount);
      }
   }

   /// <summary>
   /// Unknown control names fall to the default branch and leave Status and Image as they were.
   /// Name and SegmentCount both show the default wall picture.
   /// </summary>
   public override void OnFocusChanged([NotNull] string focusedControl)
   {
      switch (focusedControl)
      {
         default:
            return;

         case "Name":
            Status = RS.PROJCALCFORMULA_UI_NAME;
            Image  = GetImageString(MASONRY_WALL);
            return;

         case "Length":
            Status = RS.PROJCALCFORMULA_UI_MASWALL_LENGTH;
            Image  = GetImageString(MASONRY_WALL_LENGTH);
            return;

         case "Height":
            Status = RS.PROJCALCFORMULA_UI_MASWALL_HEIGHT;
            Image  = GetImageString(MASONRY_WALL_HEIGHT);
            return;

         case "Thickness":
            Status = RS.PROJCALCFORMULA_UI_MASWALL_THICK;
            Image  = GetImageString(MASONRY_WALL_THICKNESS);
            return;

         case "SegmentCount":
            Status = RS.PROJCALCFORMULA_UI_MASWALL_COUNT;
            Image  = GetImageString(MASONRY_WALL);
            return;
      }
   }

   [NotNull]
   protected override IEnumerable<string> ValidateFormula()
   {
      // Returns an empty sequence, so this formula produces no validation messages.
      return new string[] { };
   }


   private void LoadFormulaValues()
   {
      // Each stored value is multiplied by 1524 and then bounded by its Min and Max property pair.
      // For example, a stored length of 2.0 becomes 3048 before bounding.
      Length       = SysMath.KeepInRange(_formula.Length * 1524d, FormulaMASWALLProperties.MinLengthProperty,       FormulaMASWALLProperties.MaxLengthProperty);
      Height       = SysMath.KeepInRange(_formula.Height * 1524d, FormulaMASWALLProperties.MinHeightProperty,       FormulaMASWALLProperties.MaxHeightProperty);
      // Thickness is scaled, but unlike length and height it is not passed through KeepInRange.
      Thickness    = _formula.Thick * 1524d;
      // The count is bounded but not scaled, and it is saved back unchanged.
      SegmentCount = SysMath.KeepInRange(_formula.Count, FormulaMASWALLProperties.MinSegmentCountProperty, FormulaMASWALLProperties.MaxSegmentCountProperty);
      Image        = GetImageString(MASONRY_WALL);
   }

   protected override void SaveFormulaValues()
   {
      // Dividing by 1524 reverses the load scaling, so 3048 is written back as 2.0.
      _formula.Length = Length / 1524d;
      _formula.Height = Height / 1524d;
      _formula.Thick  = Thickness / 1524d;
      _formula.Count  = SegmentCount;
   }
}
