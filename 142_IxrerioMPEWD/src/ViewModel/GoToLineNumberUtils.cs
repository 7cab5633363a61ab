/*
 * Decides whether a line number points to a visible estimate line: the number must resolve to a
 * line ID, pass the inclusion filter, have a display item and pass the label view filter.
 */
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.EWD.ViewModel
{
  public static class GoToLineNumberUtils
  {
    public static bool IsValidLineNumber(int lineNumber, EDPL edpl)
    {
      var estData = edpl.ED;
      var linID = estData.GetLinIDFromLineNumber(lineNumber);
      if (linID < 0) return false;

      ItemDoc item;
      estData.Get(linID, out item);
      // Without UI state, any line that resolves counts as valid.
      if (estData.UI == null) return true;

      var shouldShow = estData.IsLinInFilter(item, estData.Xm8State.IsXactContentsOnline || estData.UI.ShowExcluded);
      if (!shouldShow) return false;

      var transferItemDoc = estData.GetDisplayLinItemCheckForError(item);
      if (transferItemDoc == null) return false;

      return edpl.IsItemInViewFilter(item, transferItemDoc, estData.UI.LINLabelFilter);
    }
  }
}
