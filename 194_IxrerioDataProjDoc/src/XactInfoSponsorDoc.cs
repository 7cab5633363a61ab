/*
 * Wraps the SPONSOR element with two string attributes, a sponsor code and a use-sponsor value,
 * both read and written directly through the base helpers.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  [ClassCertified(NoMonetaryCalculations = true)]
  public class XactInfoSponsorDoc : XactDoc
  {
    #region Constructors
    public XactInfoSponsorDoc() : base(TAG_NAME)
    {
    }

    public XactInfoSponsorDoc(XactInfoSponsorDoc peer) : base(peer)
    {
    }

    public XactInfoSponsorDoc(XactDoc parent) : base(parent, TAG_NAME)
    {
    }
    #endregion

    #region Attributes

    static internal readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SPONSOR");

    static internal readonly XMLTag ATTR_SPONSOR_CODE = XMLTagStrings.GetTag("sponsorCode");
    /// <summary>
    /// UseSponsor uses ATTR_USE_SPONSOR, declared further down, while the ATTR_SPONSOR_CODE field
    /// just above belongs to SponsorCode; each tag field sits beside the other property. The
    /// useSponsor value is kept as a string, not a bool.
    /// </summary>
    public string UseSponsor
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_USE_SPONSOR);
      }
      set
      {
        Write(ATTR_USE_SPONSOR, value);
      }
    }

    static internal readonly XMLTag ATTR_USE_SPONSOR = XMLTagStrings.GetTag("useSponsor");
    /// <summary>
    /// Reads and writes the sponsorCode tag declared above UseSponsor.
    /// </summary>
    public string SponsorCode
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        return ReadString(ATTR_SPONSOR_CODE);
      }
      set
      {
        Write(ATTR_SPONSOR_CODE, value);
      }
    }
    #endregion

    #region Overrides
    protected override XMLTag EleTag
    {
      get { return TAG_NAME; }
    }

    #endregion
  }
}
