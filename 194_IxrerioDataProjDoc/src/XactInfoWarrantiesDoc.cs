/*
 * Container of XactInfoWarrantyDoc entries under the MHSWARRANTIES tag, reached through
 * XactInfoDoc.Warranties.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  [ClassCertified(NoMonetaryCalculations = true)]
  public partial class XactInfoWarrantiesDoc : XactDocContainer<XactInfoWarrantyDoc>
  {
    #region Constructors
    public XactInfoWarrantiesDoc() : base(TAG_NAME)
    {
    }

    public XactInfoWarrantiesDoc(XactInfoWarrantiesDoc peer) : base(peer)
    {
    }

    public XactInfoWarrantiesDoc(XactDoc parent) : base(parent, TAG_NAME)
    {
    }

    /// <summary>
    /// Hides the base Assign with an overload typed to this container and forwards to the base
    /// version; XactInfoDoc's Warranties setter calls this overload.
    /// </summary>
    public new void Assign(XactInfoWarrantiesDoc peer)
    {
      base.Assign(peer);
    }

    #endregion

    #region Attributes

    /// <summary>
    /// The root tag of the xml doc.
    /// </summary>
    static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("MHSWARRANTIES");
    protected override XMLTag EleTag
    {
      get
      {
        return TAG_NAME;
      }
    }
    #endregion


  }
}
