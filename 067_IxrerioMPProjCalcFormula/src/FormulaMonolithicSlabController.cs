/*
 * Lets a monolithic slab formula be edited, with optional perimeter and interior footing sections.
 * The constructor loads nine dimensions from the formula, scaling each by 1524 and bounding it. It
 * then sets UsePerimeter and UseInterior according to whether the loaded perimeter and interior
 * lengths are positive. Setters store each value and report it through OnChange; slab length and
 * width also report PerimeterMax, which is derived from them. Validation swaps width and length
 * when width is larger. Saving divides by 1524 again and writes zeros for any section whose flag
 * is off.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula;

public class FormulaMonolithicSlabController : FormulaBusinessController<FormulaMONO>
{
   private const string MONOLITHIC_SLAB                 = "MonolithicSlab_Default.png";
   private const string MONOLITHIC_SLAB_INTERIOR_DEPTH  = "MonolithicSlab_InteriorDepth.png";
   private const string MONOLITHIC_SLAB_INTERIOR_WIDTH  = "MonolithicSlab_InteriorWidth.png";
   private const string MONOLITHIC_SLAB_PERIMETER_DEPTH = "MonolithicSlab_PerimeterDepth.png";
   private const string MONOLITHIC_SLAB_PERIMETER_WIDTH = "MonolithicSlab_PerimeterWidth.png";
   private const string MONOLITHIC_SLAB_SLAB_LENGTH     = "MonolithicSlab_SlabLength.png";
   private const string MONOLITHIC_SLAB_SLAB_THICKNESS  = "MonolithicSlab_SlabThickness.png";
   private const string MONOLITHIC_SLAB_SLAB_WIDTH      = "MonolithicSlab_SlabWidth.png";

   private double _slabLength;
   private double _slabWidth;
   private double _slabThickness;
   private double _perimeterLength;
   private double _perimeterWidth;
   private double _perimeterDepth;
   private double _interiorLength;
   private double _interiorWidth;
   private double _interiorDepth;
   private bool   _usePerimeter;
   private bool   _useInterior;

   public FormulaMonolithicSlabController([NotNull] FormulaMONO formula)
      : base(formula)
   {
      LoadFormulaValues();
   }

   [NotNull]
   public override IImageData[] ImageData
   {
      get
      {
         // A new array is built on every read, holding three text labels and two line segments at
         // fixed coordinates, so callers never share instances.
         return new IImageData[]
         {
            new StringData
            {
               Text  = RS.PROJ_AS_CROSS_SECTION_SHOWN,
               X     = 150,
               Y     = 20,
               Width = 160,
            },
            new StringData
            {
               Text  = RS.PROJ_AS_INTERIOR_FOOTING,
               X     = 180,
               Y     = 130,
               Width = 110,
            },
            new StringData
            {
               Text  = RS.PROJ_AS_EXTERIOR_FOOTING,
               X     = 110,
               Y     = 220,
               Width = 150,
            },
            new LineData
            {
               X1 = 215,
               Y1 = 145,
               X2 = 195,
               Y2 = 170,
            },
            new LineData
            {
               X1 = 215,
               Y1 = 220,
               X2 = 270,
               Y2 = 200
            },
         };
      }
   }

   [NotNull]
   public override string Title
   {
      get { return RS.FRMLA_MONO_DESC; }
   }


   public double SlabLength
   {
      get { return _slabLength; }
      set
      {
         _slabLength = value;

         OnChange(() => SlabLength);
         // PerimeterMax is computed from both slab sides, so a change to either side must also be
         // announced for it.
         OnChange(() => PerimeterMax);
      }
   }

   public double SlabWidth
   {
      get { return _slabWidth; }
      set
      {
         _slabWidth = value;

         OnChange(() => SlabWidth);
         OnChange(() => PerimeterMax);
      }
   }

   public double SlabThickness
   {
      get { return _slabThickness; }
      set
      {
         _slabThickness = value;
         OnChange(() => SlabThickness);
      }
   }

   public double PerimeterLength
   {
      get { return _perimeterLength; }
      set
      {
         _perimeterLength = value;
         OnChange(() => PerimeterLength);
      }
   }

   public double PerimeterMax
   {
      // Twice the sum of the slab sides: a length of 3048 and a width of 1524 give 9144. The value
      // is not stored, so it always reflects the current sides.
      get { return (_slabLength + _slabWidth) * 2.0; }
   }

   public double PerimeterWidth
   {
      get { return _perimeterWidth; }
      set
      {
         _perimeterWidth = value;
         OnChange(() => PerimeterWidth);
      }
   }

   public double PerimeterDepth
   {
      get { return _perimeterDepth; }
      set
      {
         _perimeterDepth = value;
         OnChange(() => PerimeterDepth);
      }
   }

   public double InteriorLength
   {
      get { return _interiorLength; }
      set
      {
         _interiorLength = value;
         OnChange(() => InteriorLength);
      }
   }

   public double InteriorWidth
   {
      get { return _interiorWidth; }
      set
      {
         _interiorWidth = value;
         OnChange(() => InteriorWidth);
      }
   }

   public double InteriorDepth
   {
      get { return _interiorDepth; }
      set
      {
         _interiorDepth = value;
         OnChange(() => InteriorDepth);
      }
   }

   /// <summary>
   /// Toggling a flag leaves the section's values in place on the controller. They are replaced by
   /// zeros in the formula only when saving with the flag off.
   /// </summary>
   public bool UsePerimeter
   {
      get { return _usePerimeter; }
      set
      {
         _usePerimeter = value;
         OnChange(() => UsePerimeter);
      }
   }

   public bool UseInterior
   {
      get { return _useInterior; }
      set
      {
         _useInterior = value;
         OnChange(() => UseInterior);
      }
   }

   /// <summary>
   /// PerimeterLength and InteriorLength show the default slab picture. Every other listed field
   /// has its own picture, and unknown names change nothing.
   /// </summary>
   public override void OnFocusChanged([NotNull] string focusedControl)
   {
      switch (focusedControl)
      {
         default:
            return;

         case "Name":
            Status = RS.PROJCALCFORMULA_UI_NAME;
            Image  = GetImageString(MONOLITHIC_SLAB);
            return;

         case "SlabLength":
            Status = RS.PROJCALCFORMULA_UI_MONO_LENGTH;
            Image  = GetImageString(MONOLITHIC_SLAB_SLAB_LENGTH);
            return;

         case "SlabWidth":
            Status = RS.PROJCALCFORMULA_UI_MONO_WIDTH;
            Image  = GetImageString(MONOLITHIC_SLAB_SLAB_WIDTH);
            return;

         case "SlabThickness":
            Status = RS.PROJCALCFORMULA_UI_MONO_THICK;
            Image  = GetImageString(MONOLITHIC_SLAB_SLAB_THICKNESS);
            return;

         case "PerimeterLength":
            Status = RS.PROJCALCFORMULA_UI_MONO_PERIMETER;
            Image  = GetImageString(MONOLITHIC_SLAB);
            return;

         case "PerimeterWidth":
            Status = RS.PROJCALCFORMULA_UI_MONO_PER_WIDTTH;
            Image  = GetImageString(MONOLITHIC_SLAB_PERIMETER_WIDTH);
            return;

         case "PerimeterDepth":
            Status = RS.PROJCALCFORMULA_UI_MONO_PER_DEPTH;
            Image  = GetImageString(MONOLITHIC_SLAB_PERIMETER_DEPTH);
            return;

         case "InteriorLength":
            Status = RS.PROJCALCFORMULA_UI_MONO_INT_LENGTH;
            Image  = GetImageString(MONOLITHIC_SLAB);
            return;

         case "InteriorWidth":
            Status = RS.PROJCALCFORMULA_UI_MONO_INT_WIDTH;
            Image  = GetImageString(MONOLITHIC_SLAB_INTERIOR_WIDTH);
            return;

         case "InteriorDepth":
            Status = RS.PROJCALCFORMULA_UI_MONO_INT_DEPTH;
            Image  = GetImageString(MONOLITHIC_SLAB_INTERIOR_DEPTH);
            return;
      }
   }

   [NotNull]
   protected override IEnumerable<string> ValidateFormula()
   {
      // Because this method is an iterator, the swap runs only when the caller enumerates the
      // result; calling it without enumerating changes nothing.
      if (SysMath.CompareDoubles(SlabWidth, SlabLength) > 0)
      {
         // Example: with width 4000 and length 3000, the swap leaves length 4000 and width 3000,
         // and one message is yielded. Each assignment raises its own change notices, including
         // PerimeterMax, though the sum is unchanged. Equal sides are not greater, so they yield
         // nothing.
         var temp = SlabWidth;
         SlabWidth = SlabLength;
         SlabLength = temp;

         yield return RS.PROJCALCFORMULA_UI_MONO_DIM_ERROR;
      }
   }


   private void LoadFormulaValues()
   {
      // Each stored dimension is multiplied by 1524 and then bounded by its Min and Max property
      // pair.
      SlabLength      = SysMath.KeepInRange(_formula.SlabLength * 1524d, FormulaMONOProperties.MinSlabLengthProperty,      FormulaMONOProperties.MaxSlabLengthProperty);
      SlabWidth       = SysMath.KeepInRange(_formula.SlabWidth * 1524d,  FormulaMONOProperties.MinSlabWidthProperty,       FormulaMONOProperties.MaxSlabWidthProperty);
      SlabThickness   = SysMath.KeepInRange(_formula.SlabThick * 1524d,  FormulaMONOProperties.MinSlabThicknessProperty,   FormulaMONOProperties.MaxSlabThicknessProperty);
      PerimeterLength = SysMath.KeepInRange(_formula.PerLength * 1524d,  FormulaMONOProperties.MinPerimeterLengthProperty, FormulaMONOProperties.MaxPerimeterLengthProperty);
      PerimeterWidth  = SysMath.KeepInRange(_formula.PerWidth * 1524d,   FormulaMONOProperties.MinPerimeterWidthProperty,  FormulaMONOProperties.MaxPerimeterWidthProperty);
      PerimeterDepth  = SysMath.KeepInRange(_formula.PerDepth * 1524d,   FormulaMONOProperties.MinPerimeterDepthProperty,  FormulaMONOProperties.MaxPerimeterDepthProperty);
      InteriorLength  = SysMath.KeepInRange(_formula.IntLength * 1524d,  FormulaMONOProperties.MinInteriorLengthProperty,  FormulaMONOProperties.MaxInteriorLengthProperty);
      InteriorWidth   = SysMath.KeepInRange(_formula.IntWidth * 1524d,   FormulaMONOProperties.MinInteriorWidthProperty,   FormulaMONOProperties.MaxInteriorWidthProperty);
      InteriorDepth   = SysMath.KeepInRange(_formula.IntDepth * 1524d,   FormulaMONOProperties.MinInteriorDepthProperty,   FormulaMONOProperties.MaxInteriorDepthProperty);
      // Both flags are computed from the bounded lengths, so a section counts as used only when
      // its length is above zero after loading.
      UsePerimeter   = PerimeterLength > 0.0;
      UseInterior    = InteriorLength > 0.0;
      Image          = GetImageString(MONOLITHIC_SLAB);
   }

   protected override void SaveFormulaValues()
   {
      // The slab dimensions are always written, divided by 1524 to reverse the load scaling.
      _formula.SlabLength = SlabLength / 1524d;
      _formula.SlabWidth  = SlabWidth / 1524d;
      _formula.SlabThick  = SlabThickness / 1524d;

      // A disabled section writes zeros for all three of its values. Since loading sets each flag
      // from length > 0, the section then reads back as unused, as long as its lower bound keeps
      // the length at zero.
      if (UsePerimeter)
      {
         _formula.PerLength = PerimeterLength / 1524d;
         _formula.PerWidth  = PerimeterWidth / 1524d;
         _formula.PerDepth  = PerimeterDepth / 1524d;
      }
      else
      {
         _formula.PerLength = 0.0;
         _formula.PerWidth  = 0.0;
         _formula.PerDepth  = 0.0;
      }

      // The interior section follows the same rule: its values are written only when its flag is
      // on, and zeros otherwise.
      if (UseInterior)
      {
         _formula.IntLength = InteriorLength / 1524d;
         _formula.IntWidth  = InteriorWidth / 1524d;
         _formula.IntDepth  = InteriorDepth / 1524d;
      }
      else
      {
         _formula.IntLength = 0.0;
         _formula.IntWidth  = 0.0;
         _formula.IntDepth  = 0.0;
      }
   }
}
