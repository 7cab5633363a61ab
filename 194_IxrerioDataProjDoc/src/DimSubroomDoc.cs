/*
 * Wraps a SUBROOM XML element, exposing its name, type and printable dimensions as attributes and
 * four child elements as sub-documents that are created on first use. The child wrappers are
 * cached in fields that DestroySubElements clears, so the next property read builds a new wrapper
 * under this element. Numeric queries forward to a child: PC, PF and W read DimVars, and the rest
 * read DimVarsIXVIVAN. GetWC and GetSY combine or scale those results. SubroomNum and
 * TotalMissingWallQty are worked out on each read, from the parent and from the missing-wall
 * children.
 */
#region

using System;
using Core.Sys;
using Ixrerio.Data.Res;

#endregion

namespace Ixrerio.Data.ProjDoc
{
   #region DimSubroomDoc

   [ClassCertified(NoMonetaryCalculations = true)]
   public class DimSubroomDoc : XactDocContained
   {
      /// <summary>
      /// Element tag, visible to the rest of the assembly; the other tags are private to this
      /// class.
      /// </summary>
      internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SUBROOM");
      static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
      static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
      static readonly XMLTag ATTR_PRINTABLE_DIMS = XMLTagStrings.GetTag("printableDims");
      /// <summary>
      /// Used as the element tag of the XpertVars child tree, not as an attribute on this element.
      /// </summary>
      static readonly XMLTag ATTR_XPERT_VARS = XMLTagStrings.GetTag("XPERT_VARS");

      /// <summary>
      /// Built on the first read of SubroomTypeList and reused by this instance after that.
      /// </summary>
      EnumDbUIList<SubroomTypeEnum> _subroomTypeList;

      #region basic

      /// <summary>
      /// Maps each SubroomTypeEnum value to the string stored in the type attribute and to a
      /// resource entry; Type converts in both directions through it. SubroomTypeEnum.Unknown is
      /// passed to the list apart from the mapped entries and has no display text of its own.
      /// </summary>
      public EnumDbUIList<SubroomTypeEnum> SubroomTypeList
      {
         [SchemaMethod(ExcludeFromSchema = true)]
         get
         {
            if (_subroomTypeList == null)
            {
               _subroomTypeList = new EnumDbUIList<SubroomTypeEnum>(SubroomTypeEnum.Unknown, new[]
               {
                  new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.BayWindow, "Bay Window", RS.DIM_BAY),
                  new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Box, "Box", RS.DIM_BOX),
                  new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Circle, "Circle", RS.DIM_CIRCLE),
                  new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Clerestory, "Clerestory", RS.DIM_CLER),
                  new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Dormer, "Dormer", RS.DIM_DORMER),
                  new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Elevation, "Elevation", RS.DIM_ELEVATION),
                  new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.GableRoofBox, "Gable Roof & Box", RS.DIM_G_ROOF),
                  new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.HipRoofBox, "Hip Roof & Box", RS.DIM_H_ROOF),
                  new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.IntersectingCubes, "Intersecting Cubes", RS.DIM_INT_CUBE),
                  new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Peaked, "Peaked", RS.DIM_PEAK),
                  new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.SlopedCeiling, "Sloped Ceiling", RS.DIM_SLOPE),
                  new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Stairway, "Stairway", RS.DIM_STAIR),
                  new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Trapezoid, "Trapezoid", RS.DIM_TRAP),
                  new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Tray, "Tray", RS.DIM_TRAY),
                  new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Triangle, "Triangle", RS.DIM_TRI),
                  new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.LShaped, "L-Shaped", RS.DIM_L_SHAPED)
               });
            }
            return _subroomTypeList;
         }
      }
      #endregion basic

      public DimSubroomDoc()
         : base(TAG_NAME)
      { }

      public DimSubroomDoc(DimSubroomDoc peer)
         : base(peer)
      { }

      protected override XMLTag EleTag { get { return TAG_NAME; } }

      /// <summary>
      /// The cast selects the base XactDoc overload; without it, overload resolution would pick
      /// this method again and it would recurse.
      /// </summary>
      public void Assign(DimSubroomDoc peer)
      {
         Assign((XactDoc)peer);
      }

      #region xpertdoc overrides

      /// <summary>
      /// Nulls the four cached child wrappers so that each getter below creates a new one on its
      /// next read instead of returning one built before the reset.
      /// </summary>
      protected override void DestroySubElements()
      {
         _dimVarsIXVIVAN = null;
         _dimVars = null;
         _missingWalls = null;
         _xpertVars = null;
      }
      #endregion xpertdoc overrides

      #region sub doc

      DimSubroomVarsIXVIVANDoc _dimVarsIXVIVAN;

      /// <summary>
      /// Created on first read, with this document as parent. The setter never replaces the field:
      /// it gets the current child, creating it if needed, and calls Assign on it with value.
      /// </summary>
      public DimSubroomVarsIXVIVANDoc DimVarsIXVIVAN
      {
         [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
         get
         {
            if (_dimVarsIXVIVAN == null)
            {
               _dimVarsIXVIVAN = new DimSubroomVarsIXVIVANDoc(this);
            }
            return _dimVarsIXVIVAN;
         }
         set { DimVarsIXVIVAN.Assign(value); }
      }

      DimSubroomVarsDoc _dimVars;

      /// <summary>
      /// Same lazy pattern as DimVarsIXVIVAN; this child answers GetPC, GetPF and GetW for the
      /// subroom.
      /// </summary>
      public DimSubroomVarsDoc DimVars
      {
         [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
         get
         {
            if (_dimVars == null)
            {
               _dimVars = new DimSubroomVarsDoc(this);
            }
            return _dimVars;
         }
         set { DimVars.Assign(value); }
      }

      DimMissingWallsDoc _missingWalls;

      /// <summary>
      /// Lazy child that holds the missing-wall entries summed by TotalMissingWallQty.
      /// </summary>
      public DimMissingWallsDoc MissingWalls
      {
         [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
         get
         {
            if (_missingWalls == null)
            {
               _missingWalls = new DimMissingWallsDoc(this);
            }
            return _missingWalls;
         }
         set { MissingWalls.Assign(value); }
      }

      ABSymbolTree3Doc _xpertVars;

      public ABSymbolTree3Doc XpertVars
      {
         [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
         get
         {
            if (_xpertVars == null)
            {
               _xpertVars = new ABSymbolTree3Doc(this, ATTR_XPERT_VARS);
            }
            return _xpertVars;
         }
         set { XpertVars.Assign(value); }
      }

      #endregion sub doc

      #region queries

      /// <summary>
      /// Each query returns the child's success flag with the value in val. Reading any query
      /// creates its child wrapper if it does not exist yet.
      /// </summary>
      public bool GetC(out double val)
      {
         return DimVarsIXVIVAN.GetC(out val);
      }

      public bool GetF(out double val)
      {
         return DimVarsIXVIVAN.GetF(out val);
      }

      /// <summary>
      /// Through the child, a missing HH attribute yields 8 and true instead of false.
      /// </summary>
      public bool GetHH(out double val)
      {
         return DimVarsIXVIVAN.GetHH(out val);
      }

      public bool GetLL(out double val)
      {
         return DimVarsIXVIVAN.GetLL(out val);
      }

      public bool GetLW(out double val)
      {
         return DimVarsIXVIVAN.GetLW(out val);
      }

      /// <summary>
      /// PC, PF and W come from DimVars, even though DimVarsIXVIVAN also has getters for them.
      /// </summary>
      public bool GetPC(out double val)
      {
         return DimVars.GetPC(out val);
      }

      public bool GetPF(out double val)
      {
         return DimVars.GetPF(out val);
      }

      public bool GetR(out double val)
      {
         return DimVarsIXVIVAN.GetR(out val);
      }

      public bool GetSQ(out double val)
      {
         return DimVarsIXVIVAN.GetSQ(out val);
      }

      public bool GetSH(out double val)
      {
         return DimVarsIXVIVAN.GetSH(out val);
      }

      public bool GetSW(out double val)
      {
         return DimVarsIXVIVAN.GetSW(out val);
      }

      public bool GetW(out double val)
      {
         return DimVars.GetW(out val);
      }

      public bool GetWW(out double val)
      {
         return DimVarsIXVIVAN.GetWW(out val);
      }

      public bool GetV(out double val)
      {
         return DimVarsIXVIVAN.GetV(out val);
      }

      /// <summary>
      /// Both reads run before the check, so if either fails the result is false and val stays 0.
      /// Example: W 40 and C 12 give 52 and true.
      /// </summary>
      public bool GetWC(out double val)
      {
         val = 0;
         double w, c;
         bool x = GetW(out w);
         bool y = GetC(out c);
         if (!x || !y)
         {
            return false;
         }
         // W and C come from different child documents: W from DimVars and C from DimVarsIXVIVAN.
         val = w + c;
         return true;
      }

      /// <summary>
      /// Reads F straight from DimVarsIXVIVAN and divides it by 9, so F 144 gives 16. If F cannot
      /// be read, val stays 0 and the method returns false.
      /// </summary>
      public bool GetSY(out double val)
      {
         val = 0;
         double f;
         if (!DimVarsIXVIVAN.GetF(out f))
         {
            return false;
         }
         val = f / 9;
         return true;
      }

      #endregion

      #region accessors

      [NotNull]
      public string Name
      {
         [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
         get { return ReadString(ATTR_NAME); }
         set { Write(ATTR_NAME, value); }
      }

      /// <summary>
      /// Stored as the list's database string. Reading converts that string back through
      /// SubroomTypeList.GetEnumValue, so that list decides what an unmatched string becomes.
      /// </summary>
      public SubroomTypeEnum Type
      {
         [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true)]
         get { return SubroomTypeList.GetEnumValue(ReadString(ATTR_TYPE)); }
         set { Write(ATTR_TYPE, SubroomTypeList.GetDbValue(value)); }
      }

      public string PrintableDimensions
      {
         [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
         get { return ReadString(ATTR_PRINTABLE_DIMS); }
         set { Write(ATTR_PRINTABLE_DIMS, value); }
      }
      #endregion accessors

      #region functions

      /// <summary>
      /// Fills a new DimDoc with this element's parent. Returns -1 when there is no parent,
      /// otherwise this element's position among the parent's children as given by GetChildPos.
      /// </summary>
      public int SubroomNum
      {
         [SchemaMethod(ExcludeFromSchema = true)]
         get
         {
            var dim = new DimDoc();
            if (!GetParent(dim))
            {
               return -1;
            }
            return dim.GetChildPos(this);
         }
      }

      /// <summary>
      /// Walks the missing-wall children from GetFirst through GetNext, adding each Qty, and
      /// returns 0 when there are none. Example: quantities 2 and 3 give 5. Reading it creates the
      /// MissingWalls wrapper if it is absent.
      /// </summary>
      public int TotalMissingWallQty
      {
         [SchemaMethod(ExcludeFromSchema = true)]
         get
         {
            int qty = 0;
            DimMissingWallsDoc dims = MissingWalls;
            DimMissingWallDoc dim;
            if (dims.GetFirst(out dim))
            {
               do
               {
                  qty += dim.Qty;
               } while (dims.GetNext(ref dim));
            }
            return qty;
         }
      }

      #endregion functions
   }

   #endregion DimSubroomDoc
}
