/*
 * Wraps the ADMIN element, exposing report administration flags, a report number and an attention
 * line as attributes read and written through the base class's typed helpers. Its tag is the
 * constant TAG_NAME whichever constructor is used.
 */
using System;

using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
  [ClassCertified(NoMonetaryCalculations = true)]
  public class GLAdminDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IGLAdminDoc
  {
    internal static readonly XMLTag TAG_NAME        = XMLTagStrings.GetTag("ADMIN");
    /// <summary>
    /// Attribute names on the ADMIN element; the three boolean flags are independent attributes,
    /// and nothing here keeps them mutually exclusive.
    /// </summary>
    internal static readonly XMLTag ATTR_FINAL      = XMLTagStrings.GetTag("isFinal");
    internal static readonly XMLTag ATTR_NUM        = XMLTagStrings.GetTag("reportNum");
    internal static readonly XMLTag ATTR_SUPP       = XMLTagStrings.GetTag("isSupp");
    internal static readonly XMLTag ATTR_REINSPECTION = XMLTagStrings.GetTag("isReinspect");
    internal static readonly XMLTag ATTR_ATTN       = XMLTagStrings.GetTag("attn");
    //====================================================
    public GLAdminDoc()
      : base(TAG_NAME)
    {
    }
    //----------------------------------------------------
    public GLAdminDoc([NotNull] GLAdminDoc peer)
      : base(peer)
    {
    }
    //----------------------------------------------------
    public GLAdminDoc([NotNull] XactDoc parent)
      : base(parent, TAG_NAME)
    {
    }
    //====================================================
    public bool IsFinal
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadBool(ATTR_FINAL); }
      set { Write(ATTR_FINAL, value); }
    }
    //----------------------------------------------------
    public bool IsSupplement
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadBool(ATTR_SUPP); }
      set { Write(ATTR_SUPP, value); }
    }
    //----------------------------------------------------
    public int ReportNumber
    {
      // The value is read with ReadInt and written as an int, so this property only yields whole
      // numbers.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadInt(ATTR_NUM); }
      set { Write(ATTR_NUM, value); }
    }
    //----------------------------------------------------
    public string Attention
    {
      // Plain string attribute with no lookup or conversion, unlike the enum-backed attributes in
      // FinalRptDoc.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(ATTR_ATTN); }
      set { Write(ATTR_ATTN, value); }
    }
    //----------------------------------------------------
    public bool IsReinspection
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadBool(ATTR_REINSPECTION); }
      set { Write(ATTR_REINSPECTION, value); }
    }
    //====================================================
    protected override XMLTag EleTag
    {
      // Because this returns the constant, a copy made through the peer constructor is also
      // written under ADMIN.
      get { return TAG_NAME; }
    }
  }
}
