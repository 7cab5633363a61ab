/*
 * Stores named sales tax item lists as XML elements, each with a name attribute that doubles as
 * its key and a contents attribute, held in an ST_ITEM_LISTS container. Renaming a list writes the
 * new name and then re-sorts the element's place in its container by that attribute.
 */
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.ProjPLShared {
  [ClassCertified(NoMonetaryCalculations = true)]
  public partial class SalesTaxItemListDoc : XactDocContained {
    // Construction -----------------------------------------------

    public SalesTaxItemListDoc() : base(TAG_NAME) {}

    public SalesTaxItemListDoc(SalesTaxItemListDoc peer) : base(peer) {}

    // Implementation of base -------------------------------------

    protected override XMLTag EleTag => TAG_NAME;

    // Destructive assignment -------------------------------------
    
    public void Assign(SalesTaxItemListDoc peer) {
      base.Assign(peer);
    }

    // Other methods -------------------------------------------------------

    public override string GetKey() {
      // The name is the container key, so renaming a list changes its key.
      return Name;
    }

    // Public properties ---------------------------------------------------

    public string Name {
      get {
        return ReadString(ATTR_NAME);
      }
      set {
        // An unchanged name returns early, skipping both the write and the re-sort.
        if (Name == value) {
          return;
        }
        
        Write(ATTR_NAME, value);
        // Runs after the write so the new name decides where this element moves, keeping container
        // order in step with names after each rename.
        ResortPositionFromStringAttribute(ATTR_NAME);
      }
    }

    public string Contents {
      get {
        return ReadString(ATTR_CONTENTS);
      }
      set {
        Write(ATTR_CONTENTS, value);
      }
    }

    // Data ---------------------------------------------------

    private static readonly XMLTag 
        TAG_NAME = XMLTagStrings.GetTag("ST_ITEM_LIST"),
        ATTR_NAME = XMLTagStrings.GetTag("name"),
        ATTR_CONTENTS = XMLTagStrings.GetTag("contents");
  }

  [ClassCertified(NoMonetaryCalculations = true)]
  public partial class SalesTaxItemListsDocShared
      : XactDocContainer<SalesTaxItemListDoc> {
    // Construction -----------------------------------------------

    public SalesTaxItemListsDocShared() : base(TAG_NAME) {}

    public SalesTaxItemListsDocShared(SalesTaxItemListsDocShared peer) : 
        base(peer) {}

    public SalesTaxItemListsDocShared(XactDoc parent) :base(parent, TAG_NAME) {}

    // Implementation of base -------------------------------------

    protected override XMLTag EleTag => TAG_NAME;

    // Destructive assignment -------------------------------------
    
    public void Assign(SalesTaxItemListsDocShared peer) {
      base.Assign(peer);
    }

    // Data ---------------------------------------------------

    private static readonly XMLTag
        TAG_NAME = XMLTagStrings.GetTag("ST_ITEM_LISTS");
  }
}
