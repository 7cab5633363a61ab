// --------------------------------------------------------------
namespace Ixrerio.Data.ProjPLShared {
	using Core.Sys;
	// --------------------------------------------------------------
  /// <summary>
  /// PL_FEES
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class PLFeesDoc : XactDocContainer<PLFeeDoc> {
    public PLFeesDoc() : base(TAG_NAME) { }
    public PLFeesDoc([NotNull] PLFeesDoc peer) : base(peer) { }
    public PLFeesDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

    /// <summary>
    /// NextAvailableID walks every child fee with GetFirst/GetNext, keeps the largest ID and
    /// returns one more. With no children it returns 1, and with IDs 2 and 7 it returns 8. Gaps
    /// below the maximum are never reused.
    /// </summary>
    public int NextAvailableID {
      [SchemaMethod(ExcludeFromSchema = true)]
      get {
        int nextID = 0;
        PLFeeDoc doc;
        if (GetFirst(out doc))
        do {
          int currentID = doc.ID;
          if(currentID > nextID) nextID = currentID;
        } while (GetNext(ref doc));
        return ++nextID;
      }
    }
    /// <summary>
    /// Children are searched in order, and the method returns true at the first one whose ID equals
    /// feeID. It returns false when nothing matches.
    /// </summary>
    public bool GetByID(int feeID, out PLFeeDoc doc) {
      if (GetFirst(out doc))
        do {
          if (doc.ID == feeID) return true;
        } while (GetNext(ref doc));
      return false;
    }
    /// <summary>
    /// If no child has this ID, nothing is removed. Otherwise only the first match goes, through
    /// the base Remove(doc) overload.
    /// </summary>
    public void Remove(int feeID) {
      PLFeeDoc doc;
      if(GetByID(feeID, out doc)) Remove(doc);
    }
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PL_FEES");
  }
}
