/*
 * Wraps one XML element whose eleven numeric coverage values are stored as double attributes, read
 * through the base class's ReadDouble and written through Write. The caller supplies the element's
 * tag, which is kept in _tag and returned by EleTag, so one class serves several differently named
 * elements; FinalRptDoc uses it for BLDG_MAIN, BLDG_UNIT, CNTS_MAIN and CNTS_UNIT. No property
 * derives its value from another: each getter and setter reads or writes only its own attribute.
 */
using System;

using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
  [ClassCertified(NoMonetaryCalculations=true)]
  public class CovValueDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.ICovValueDoc
  {
    /// <summary>
    /// These attribute names are shared by every instance whatever its element tag, so a BLDG_MAIN
    /// element and a CNTS_UNIT element carry the same set of attribute names and only the element
    /// name tells them apart.
    /// </summary>
    internal static readonly XMLTag ATTR_RCV      = XMLTagStrings.GetTag("rcv");
    internal static readonly XMLTag ATTR_ACV      = XMLTagStrings.GetTag("acv");
    internal static readonly XMLTag ATTR_GROSS    = XMLTagStrings.GetTag("grossLoss");
    internal static readonly XMLTag ATTR_DAMAGE   = XMLTagStrings.GetTag("damage");
    internal static readonly XMLTag ATTR_REMOVAL  = XMLTagStrings.GetTag("removal");
    internal static readonly XMLTag ATTR_LOSS     = XMLTagStrings.GetTag("totalLoss");
    internal static readonly XMLTag ATTR_SALVAGE  = XMLTagStrings.GetTag("salvage");
    internal static readonly XMLTag ATTR_DEDUCT   = XMLTagStrings.GetTag("deductible");
    internal static readonly XMLTag ATTR_EXCESS   = XMLTagStrings.GetTag("excess");
    internal static readonly XMLTag ATTR_CLAIM    = XMLTagStrings.GetTag("claimPayable");
    internal static readonly XMLTag ATTR_OTHER    = XMLTagStrings.GetTag("otherCause");

    /// <summary>
    /// Element name for this instance, returned by EleTag, so every constructor must set it or the
    /// instance would report a null tag.
    /// </summary>
    private readonly XMLTag _tag;
    //====================================================
    public CovValueDoc(XMLTag tag)
      : base(tag)
    {
      _tag = tag;
    }
    //----------------------------------------------------
    public CovValueDoc([NotNull] CovValueDoc peer)
      : base(peer)
    {
      // A copy takes the peer's element tag, so copying a CNTS_UNIT element yields another
      // CNTS_UNIT element rather than one with some fixed name.
      _tag = peer.EleTag;
    }
    //----------------------------------------------------
    public CovValueDoc([NotNull] XactDoc parent, XMLTag tag)
      : base(parent, tag)
    {
      // FinalRptDoc's lazy child getters use this constructor, passing themselves as parent and
      // one of their four TAG_* constants.
      _tag = tag;
    }
    //====================================================
    public double RCV
    {
      // As on every attribute property in this class, the schema metadata (required, typed double)
      // sits on the getter only; the setter writes the same attribute name.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_RCV); }
      set { Write(ATTR_RCV, value); }
    }
    //----------------------------------------------------
    public double ACV
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_ACV); }
      set { Write(ATTR_ACV, value); }
    }
    //----------------------------------------------------
    public double GrossLoss
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_GROSS); }
      set { Write(ATTR_GROSS, value); }
    }
    //----------------------------------------------------
    public double Damage
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_DAMAGE); }
      set { Write(ATTR_DAMAGE, value); }
    }
    //----------------------------------------------------
    public double Removal
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_REMOVAL); }
      set { Write(ATTR_REMOVAL, value); }
    }
    //----------------------------------------------------
    public double TotalLoss
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_LOSS); }
      set { Write(ATTR_LOSS, value); }
    }
    //----------------------------------------------------
    public double Salvage
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_SALVAGE); }
      set { Write(ATTR_SALVAGE, value); }
    }
    //----------------------------------------------------
    public double Deductible
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_DEDUCT); }
      set { Write(ATTR_DEDUCT, value); }
    }
    //----------------------------------------------------
    public double Excess
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_EXCESS); }
      set { Write(ATTR_EXCESS, value); }
    }
    //----------------------------------------------------
    public double ClaimPayable
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_CLAIM); }
      set { Write(ATTR_CLAIM, value); }
    }
    //----------------------------------------------------
    public double FromOtherCause
    {
      // The stored attribute name is otherCause, not the property name, so renaming the property
      // leaves existing data readable, while changing ATTR_OTHER would not.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_OTHER); }
      set { Write(ATTR_OTHER, value); }
    }
    //====================================================
    protected override XMLTag EleTag
    {
      // Returns the per-instance tag, not a static constant as FinalRptDoc and GLAdminDoc do; this
      // is what lets one class be written under four different element names.
      get { return _tag; }
    }
  }
}
