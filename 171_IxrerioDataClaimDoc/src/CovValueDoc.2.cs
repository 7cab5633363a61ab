/*
 * Wraps one coverage-value element whose tag the caller chooses, so one class can stand for
 * several differently named elements; the removal amount is read and written as a double
 * attribute.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.ClaimDoc;

namespace Ixrerio.Data.ClaimDoc
{
  /// <summary>
  /// Logic to support storing coverage values
  /// </summary>
  public partial class CovValueDoc : XactDoc
  {
    static CovValueDoc()
    {
      ATTR_RCV = XMLTagStrings.GetTag("rcv");
      ATTR_ACV = XMLTagStrings.GetTag("acv");
      ATTR_GROSS = XMLTagStrings.GetTag("grossLoss");
      ATTR_DAMAGE = XMLTagStrings.GetTag("damage");
      ATTR_REMOVAL = XMLTagStrings.GetTag("removal");
      ATTR_LOSS = XMLTagStrings.GetTag("totalLoss");
      ATTR_SALVAGE = XMLTagStrings.GetTag("salvage");
      ATTR_DEDUCT = XMLTagStrings.GetTag("deductible");
      ATTR_EXCESS = XMLTagStrings.GetTag("excess");
      ATTR_CLAIM = XMLTagStrings.GetTag("claimPayable");
      ATTR_OTHER = XMLTagStrings.GetTag("otherCause");
    }

    /// <summary>
    /// The tag is stored in _tag because EleTag must return the tag this instance was built with;
    /// the static constructor sets only attribute tags, not an element tag.
    /// </summary>
    public CovValueDoc(XactDoc parent, XMLTag tag)
      : base(parent, tag)
    {
      _tag = tag;
    }
    /// <summary>
    /// Get and set the removal amount
    /// </summary>
    public double Removal
    {
      get { return ReadDouble(ATTR_REMOVAL); }
      set { Write(ATTR_REMOVAL, value); }
    }
    /// <summary>
    /// Provide abstraction of element tag
    /// </summary>
    protected override XMLTag EleTag { get { return _tag; } }
  }
}
