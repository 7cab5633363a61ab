/*
 * Wraps the DIM_VARS_BEFORE_MW element, a flat set of numeric attributes that each have a Get, a
 * Put and an Undefine method. Get methods return ReadDouble's success flag with the value in val.
 * Put methods store through WriteEmptyIsSig, and Undefine methods write 0 through plain Write.
 * GetHH is the only getter that substitutes a default, and only when its attribute is absent.
 * DimSubroomDoc creates this document on demand through the parent constructor and sends most of
 * its queries here, while the private properties carry the schema attributes that describe each
 * value as a required double.
 */
#region

using System;
using Core.Sys;

#endregion

namespace Ixrerio.Data.ProjDoc
{
   #region DimSubroomVarsIXVIVANDoc

   [ClassCertified(NoMonetaryCalculations = true)]
   public class DimSubroomVarsIXVIVANDoc : XactDoc
   {
      /// <summary>
      /// The element name; each ATTR_ tag below names one double attribute on this element.
      /// </summary>
      static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DIM_VARS_BEFORE_MW");
      static readonly XMLTag ATTR_C = XMLTagStrings.GetTag("C");
      static readonly XMLTag ATTR_F = XMLTagStrings.GetTag("F");
      static readonly XMLTag ATTR_HH = XMLTagStrings.GetTag("HH");
      static readonly XMLTag ATTR_SH = XMLTagStrings.GetTag("SH");
      static readonly XMLTag ATTR_R = XMLTagStrings.GetTag("R");
      static readonly XMLTag ATTR_SQ = XMLTagStrings.GetTag("SQ");
      static readonly XMLTag ATTR_LL = XMLTagStrings.GetTag("LL");
      static readonly XMLTag ATTR_LW = XMLTagStrings.GetTag("LW");
      static readonly XMLTag ATTR_PC = XMLTagStrings.GetTag("PC");
      static readonly XMLTag ATTR_PF = XMLTagStrings.GetTag("PF");
      static readonly XMLTag ATTR_SW = XMLTagStrings.GetTag("SW");
      static readonly XMLTag ATTR_W = XMLTagStrings.GetTag("W");
      static readonly XMLTag ATTR_WW = XMLTagStrings.GetTag("WW");
      static readonly XMLTag ATTR_V = XMLTagStrings.GetTag("V");
      #region constructors

      /// <summary>
      /// The value GetHH returns, together with true, when no HH attribute is present.
      /// </summary>
      const double DEFAULT_HEIGHT = 8;

      public DimSubroomVarsIXVIVANDoc()
         : base(TAG_NAME)
      {
      }

      /// <summary>
      /// Builds from peer through the base constructor that takes another document.
      /// </summary>
      public DimSubroomVarsIXVIVANDoc(DimSubroomVarsIXVIVANDoc peer)
         : base(peer)
      {
      }

      /// <summary>
      /// Creates this element named TAG_NAME under parent; DimSubroomDoc uses this constructor for
      /// its DimVarsIXVIVAN child.
      /// </summary>
      public DimSubroomVarsIXVIVANDoc(XactDoc parent)
         : base(parent, TAG_NAME)
      {
      }
      #endregion constructors

      #region accessors

      /// <summary>
      /// Private read-only properties that carry SchemaMethod attributes marking each value as a
      /// required double. They use the ReadDouble overload that returns the value itself rather
      /// than a success flag.
      /// </summary>
      double HH
      {
         [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
         get { return ReadDouble(ATTR_HH); }
      }

      double LL
      {
         [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
         get { return ReadDouble(ATTR_LL); }
      }

      double SH
      {
         [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
         get { return ReadDouble(ATTR_SH); }
      }

      double WW
      {
         [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
         get { return ReadDouble(ATTR_WW); }
      }
      #endregion accessors
      #region xpertdoc overrides

      /// <summary>
      /// Reports TAG_NAME as this document's element tag to the base class.
      /// </summary>
      protected override XMLTag EleTag { get { return TAG_NAME; } }

      #endregion xpertdoc overrides

      #region queries/explicit accessors

      /// <summary>
      /// The cast selects the base XactDoc overload; without it this call would resolve back to
      /// this method and recurse.
      /// </summary>
      public void Assign(DimSubroomVarsIXVIVANDoc peer)
      {
         Assign((XactDoc)peer);
      }

      /// <summary>
      /// Callers check the returned flag before using val. For example, DimSubroomDoc.GetWC and
      /// GetSY return false as soon as a read they depend on fails.
      /// </summary>
      public bool GetC(out double val)
      {
         return ReadDouble(ATTR_C, out val);
      }

      public bool GetF(out double val)
      {
         return ReadDouble(ATTR_F, out val);
      }

      /// <summary>
      /// Checks AttributeExists first. An absent HH yields 8 and true; a present one, including a
      /// stored 0, is read and its ReadDouble flag is returned. So unlike every other getter in
      /// this class, GetHH never reports false because the attribute is absent.
      /// </summary>
      public bool GetHH(out double val)
      {
         if (AttributeExists(ATTR_HH))
         {
            return ReadDouble(ATTR_HH, out val);
         }
         else
         {
            val = DEFAULT_HEIGHT;
            return true;
         }
      }

      public bool GetLL(out double val)
      {
         return ReadDouble(ATTR_LL, out val);
      }

      public bool GetLW(out double val)
      {
         return ReadDouble(ATTR_LW, out val);
      }

      public bool GetPC(out double val)
      {
         return ReadDouble(ATTR_PC, out val);
      }

      public bool GetPF(out double val)
      {
         return ReadDouble(ATTR_PF, out val);
      }

      public bool GetR(out double val)
      {
         return ReadDouble(ATTR_R, out val);
      }

      public bool GetSQ(out double val)
      {
         return ReadDouble(ATTR_SQ, out val);
      }

      public bool GetSH(out double val)
      {
         return ReadDouble(ATTR_SH, out val);
      }

      public bool GetSW(out double val)
      {
         return ReadDouble(ATTR_SW, out val);
      }

      public bool GetW(out double val)
      {
         return ReadDouble(ATTR_W, out val);
      }

      public bool GetWW(out double val)
      {
         return ReadDouble(ATTR_WW, out val);
      }

      public bool GetV(out double val)
      {
         return ReadDouble(ATTR_V, out val);
      }

      /// <summary>
      /// Put methods write through WriteEmptyIsSig, unlike the Undefine methods below, which use
      /// plain Write.
      /// </summary>
      public void PutC(double val)
      {
         WriteEmptyIsSig(ATTR_C, val);
      }

      public void PutF(double val)
      {
         WriteEmptyIsSig(ATTR_F, val);
      }

      public void PutHH(double val)
      {
         WriteEmptyIsSig(ATTR_HH, val);
      }

      public void PutR(double val)
      {
         WriteEmptyIsSig(ATTR_R, val);
      }

      public void PutSQ(double val)
      {
         WriteEmptyIsSig(ATTR_SQ, val);
      }

      public void PutLL(double val)
      {
         WriteEmptyIsSig(ATTR_LL, val);
      }

      public void PutLW(double val)
      {
         WriteEmptyIsSig(ATTR_LW, val);
      }

      public void PutPC(double val)
      {
         WriteEmptyIsSig(ATTR_PC, val);
      }

      public void PutPF(double val)
      {
         WriteEmptyIsSig(ATTR_PF, val);
      }

      public void PutSH(double val)
      {
         WriteEmptyIsSig(ATTR_SH, val);
      }

      public void PutSW(double val)
      {
         WriteEmptyIsSig(ATTR_SW, val);
      }

      public void PutW(double val)
      {
         WriteEmptyIsSig(ATTR_W, val);
      }

      public void PutWW(double val)
      {
         WriteEmptyIsSig(ATTR_WW, val);
      }

      public void PutV(double val)
      {
         WriteEmptyIsSig(ATTR_V, val);
      }

      /// <summary>
      /// Undefine methods write 0d through Write. After UndefineHH, GetHH returns its default of 8
      /// only if that write leaves AttributeExists false.
      /// </summary>
      public void UndefineC()
      {
         Write(ATTR_C, 0d);
      }

      public void UndefineF()
      {
         Write(ATTR_F, 0d);
      }

      public void UndefineHH()
      {
         Write(ATTR_HH, 0d);
      }

      public void UndefineR()
      {
         Write(ATTR_R, 0d);
      }

      public void UndefineSQ()
      {
         Write(ATTR_SQ, 0d);
      }

      public void UndefineLL()
      {
         Write(ATTR_LL, 0d);
      }

      public void UndefineLW()
      {
         Write(ATTR_LW, 0d);
      }

      public void UndefinePC()
      {
         Write(ATTR_PC, 0d);
      }

      public void UndefinePF()
      {
         Write(ATTR_PF, 0d);
      }

      public void UndefineSH()
      {
         Write(ATTR_SH, 0d);
      }

      public void UndefineSW()
      {
         Write(ATTR_SW, 0d);
      }

      public void UndefineW()
      {
         Write(ATTR_W, 0d);
      }

      public void UndefineWW()
      {
         Write(ATTR_WW, 0d);
      }

      public void UndefineV()
      {
         Write(ATTR_V, 0d);
      }
      #endregion


      #region accessors

      /// <summary>
      /// Schema accessors for the remaining attributes, in the same form as the group above.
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
   #endregion DimSubroomVarsIXVIVANDoc
}
