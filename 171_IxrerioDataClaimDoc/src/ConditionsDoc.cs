using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
  public abstract partial class ConditionsDoc : XactDoc
  {
    static ConditionsDoc()
    {
      // Shared by every derived conditions document; derived types supply their own element tag
      // through the constructor.
      ATTR_CONDITION = XMLTagStrings.GetTag("condition");
    }
    protected ConditionsDoc(XactDoc parent, XMLTag tag) : base(parent, tag) { }

    /// <summary>
    /// PRovides a means of determining whether the damaged area has been disturbed in any manner
    /// </summary>
    public Jalterel.Core.Project.PriorConditionEnum PriorCondition
    {
      // The stored string is mapped through a new PriorConditionList on each read, so the
      // attribute holds the list's text form, not the enum number.
      get { return (new PriorConditionList()).GetEnumValue(ReadString(ATTR_CONDITION)); }
    }

  }
}
