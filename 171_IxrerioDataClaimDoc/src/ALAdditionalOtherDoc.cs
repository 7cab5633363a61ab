/*
 * Holds a list of OTHER entries under an ADDL_OTHERS element and exposes them as IALOtherDoc
 * through Items. The list is built lazily over this container and dropped by DestroySubElements,
 * so the next read of Items rebuilds it.
 */
using System.Collections.Generic;
using Core.Sys;
using Jalterel.Core.Project.ClaimDoc;
using XMLTag = Core.Sys.XMLTag;
using XMLTagStrings = Core.Sys.XMLTagStrings;
using SM = Core.Sys.SchemaMethodAttribute;
using SchemaType = Core.Sys.SchemaType;
using TOD = Core.Sys.TypeOfData;

namespace Ixrerio.Data.ClaimDoc
{
  public class ALAdditionalOtherDoc
    : XactDocContainer<ALOtherDoc>, IALAdditionalOtherDoc {

    internal static readonly XMLTag TAG_NAME
      = XMLTagStrings.GetTag("ADDL_OTHERS");

    private XactDoc.XactDocList<IALOtherDoc, ALOtherDoc>
      _alAdditionalOtherDoc;

    public ALAdditionalOtherDoc() : base(TAG_NAME) {}
    public ALAdditionalOtherDoc(ALAdditionalOtherDoc peer) : base(peer) {}
    public ALAdditionalOtherDoc(XactDoc parent) : base(parent, TAG_NAME) {}

    /// <summary>
    /// Returns a new ALOtherDoc with no parent; this method does not put it into Items.
    /// </summary>
    public IALOtherDoc CreateItem() {
      return new ALOtherDoc();
    }


    public IList<IALOtherDoc> Items {
      get {
        return _alAdditionalOtherDoc ?? (_alAdditionalOtherDoc
          = new XactDoc.XactDocList<IALOtherDoc, ALOtherDoc>(this));
      }
    }


    /// <summary>
    /// Clearing the cached list makes Items build a new XactDocList on its next read.
    /// </summary>
    protected override void DestroySubElements() {
      _alAdditionalOtherDoc = null;
    }
  }
}
