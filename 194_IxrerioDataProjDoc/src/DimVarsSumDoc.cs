/*
 * Wraps the DIM_VARS_SUM element, which holds eight numeric attributes: C, F, LW, PC, PF, SW, W
 * and V. Each has a Get, a Put and an Undefine method, following the pattern of
 * DimSubroomVarsIXVIVANDoc. Get methods return ReadDouble's flag with the value in val, Put
 * methods use WriteEmptyIsSig, and Undefine methods write 0 with Write. GetWC and GetSY work only
 * from this element's own attributes, unlike the DimSubroomDoc versions, which read across child
 * documents. No getter here falls back to a default value.
 */
#region

using System;
using Core.Sys;

#endregion

namespace Ixrerio.Data.ProjDoc
{
   #region DimVarsSumDoc

   [ClassCertified(NoMonetaryCalculations = true)]
   public class DimVarsSumDoc : XactDoc
   {
      /// <summary>
      /// Element name; the attribute tags use the same strings as their counterparts in
      /// DimSubroomVarsIXVIVANDoc but cover only a subset of them.
      /// </summary>
      static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DIM_VARS_SUM");
      static readonly XMLTag ATTR_C = XMLTagStrings.GetTag("C");
      static readonly XMLTag ATTR_F = XMLTagStrings.GetTag("F");
      static readonly XMLTag ATTR_LW = XMLTagStrings.GetTag("LW");
      static readonly XMLTag ATTR_PC = XMLTagStrings.GetTag("PC");
      static readonly XMLTag ATTR_PF = XMLTagStrings.GetTag("PF");
      static readonly XMLTag ATTR_SW = XMLTagStrings.GetTag("SW");
      static readonly XMLTag ATTR_W = XMLTagStrings.GetTag("W");
      static readonly XMLTag ATTR_V = XMLTagStrings.GetTag("V");

      #region constructors

      public DimVarsSumDoc()
         : base(TAG_NAME)
      {
      }

      public DimVarsSumDoc(DimVarsSumDoc peer)
         : base(peer)
      {
      }

      /// <summary>
      /// Creates a DIM_VARS_SUM element under parent.
      /// </summary>
      public DimVarsSumDoc(XactDoc parent)
         : base(parent, TAG_NAME)
      {
      }
      #endregion constructors

      
      #region xpertdoc overrides

      protected override XMLTag EleTag { get { return TAG_NAME; } }

      #endregion xpertdoc overrides
      #region queries/explicit accessors

      /// <summary>
      /// The cast selects the base overload, so the call does not recurse into this method.
      /// </summary>
      public void Assign(DimVarsSumDoc peer)
      {
         Assign((XactDoc)peer);
      }

      /// <summary>
      /// Returns ReadDouble's flag; val holds whatever ReadDouble wrote to it.
      /// </summary>
      public bool GetC(out double val)
      {
         return ReadDouble(ATTR_C, out val);
      }

      public bool GetF(out double val)
      {
         return ReadDouble(ATTR_F, out val);
      }

      public bool GetPC(out double val)
      {
         return ReadDouble(ATTR_PC, out val);
      }

      public bool GetPF(out double val)
      {
         return ReadDouble(ATTR_PF, out val);
      }

      public bool GetW(out double val)
      {
         return ReadDouble(ATTR_W, out val);
      }

      public bool GetLW(out double val)
      {
         return ReadDouble(ATTR_LW, out val);
      }

      public bool GetSW(out double val)
      {
         return ReadDouble(ATTR_SW, out val);
      }

      public bool GetV(out double val)
      {
         return ReadDouble(ATTR_V, out val);
      }

      /// <summary>
      /// Stores through WriteEmptyIsSig, as every Put in this class does.
      /// </summary>
      public void PutC(double val)
      {
         WriteEmptyIsSig(ATTR_C, val);
      }

      public void PutF(double val)
      {
         WriteEmptyIsSig(ATTR_F, val);
      }

      public void PutPC(double val)
      {
         WriteEmptyIsSig(ATTR_PC, val);
      }

      public void PutPF(double val)
      {
         WriteEmptyIsSig(ATTR_PF, val);
      }

      public void PutW(double val)
      {
         WriteEmptyIsSig(ATTR_W, val);
      }

      public void PutLW(double val)
      {
         WriteEmptyIsSig(ATTR_LW, val);
      }

      public void PutSW(double val)
      {
         WriteEmptyIsSig(ATTR_SW, val);
      }

      public void PutV(double val)
      {
         WriteEmptyIsSig(ATTR_V, val);
      }

      /// <summary>
      /// Each Undefine writes 0d with plain Write rather than with WriteEmptyIsSig.
      /// </summary>
      public void UndefineC()
      {
         Write(ATTR_C, 0d);
      }

      public void UndefineF()
      {
         Write(ATTR_F, 0d);
      }

      public void UndefinePC()
      {
         Write(ATTR_PC, 0d);
      }

      public void UndefinePF()
      {
         Write(ATTR_PF, 0d);
      }

      public void UndefineW()
      {
         Write(ATTR_W, 0d);
      }

      public void UndefineLW()
      {
         Write(ATTR_LW, 0d);
      }

      public void UndefineSW()
      {
         Write(ATTR_SW, 0d);
      }

      public void UndefineV()
      {
         Write(ATTR_V, 0d);
      }

      /// <summary>
      /// Calls both getters before testing either result, then adds. Example: W 30 and C 10 give 40
      /// and true. If either read fails, the method returns false and val stays 0.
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
         val = w + c;
         return true;
      }

      /// <summary>
      /// Divides this element's own F by 9, so F 90 gives 10. If F cannot be read, val stays 0 and
      /// the method returns false.
      /// </summary>
      public bool GetSY(out double val)
      {
         val = 0;
         double f;
         if (!GetF(out f))
         {
            return false;
         }
         val = f / 9;
         return true;
      }

      #endregion

      #region accessors

      /// <summary>
      /// Private accessors that carry SchemaMethod attributes marking each attribute as a required
      /// double; they read with the single-argument ReadDouble.
      /// </summary>
      double PF
      {
         [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
         get { return ReadDouble(ATTR_PF); }
      }

      double C
      {
         [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
         get { return ReadDouble(ATTR_C); }
      }

      double F
      {
         [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
         get { return ReadDouble(ATTR_F); }
      }

      double PC
      {
         [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
         get { return ReadDouble(ATTR_PC); }
      }

      double W
      {
         [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
         get { return ReadDouble(ATTR_W); }
      }

      double LW
      {
         [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
         get { return ReadDouble(ATTR_LW); }
      }

      double SW
      {
         [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
         get { return ReadDouble(ATTR_SW); }
      }

      double V
      {
         [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
         get { return ReadDouble(ATTR_V); }
      }
      #endregion accessors
   } 
   #endregion DimVarsSumDoc
}
