/*
 * Extends the quick-entry row with presenter lookups, plus tag value lookups by tag name or by
 * display name.
 */
#region USINGS
using Ixrerio.Data;
using Ixrerio.Data.ProjPLShared;
using Core.Sys;
#endregion

namespace Ixrerio.Busi.EDPL {
  public interface IQuickEntryModifyRow : IQuickEntryRow {

    object GetPresenter(LinPresenters presenter);
    object GetPopupCalculatorPresenter();
    string GetTagValue(string tagName);
    string GetTagValueByDisplayName(string tagDisplayName);

  }
}
