/*
 * Chooses a worksheet cell template from a PTRow's state. Excess amounts get a green-text
 * template, and anything that is not a PTRow gets its own template.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrerio.Busi.PaymentTracker;

namespace Ixrerio.UI.PaymentTracker
{
  public class WorksheetCellTemplateSelector : DataTemplateSelector
  {
    #region Methods

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      if (item is PTRow)
      {
        var ptr = item as PTRow;
        if (ptr.CanChangeARC)
        {
          // An editable row shows green text only for an excess payment on a row that is neither
          // deleted nor a direct replacement.
          if (ptr.ExcessPayment && !ptr.Deleted && !ptr.IsDirectReplacement)
            return WorksheetCellGreenText;

          return WorksheetCellNormal;
        }
        else
        {
          // A read-only row also needs its ARC unlocked and some receipt amount above the total
          // allowed.
          if (!ptr.Deleted && !ptr.IsDirectReplacement && !ptr.ARCLocked && ptr.AnyReceiptAmountExceedsTotalAllowed())
            return WorksheetCellGreenText;

          return WorksheetCellNormalReadOnly;
        }
      }
      else
      {
        return WorksheetCellNone;
      }
    }

    #endregion Methods

    #region Data Members

    [Core.Sys.NotNull]
    public DataTemplate WorksheetCellNone { get; set; }

    [Core.Sys.NotNull]
    public DataTemplate WorksheetCellGreenText { get; set; }

    [Core.Sys.NotNull]
    public DataTemplate WorksheetCellNormal { get; set; }

    [Core.Sys.NotNull]
    public DataTemplate WorksheetCellNormalReadOnly { get; set; }

    #endregion Data Members
  }
}
