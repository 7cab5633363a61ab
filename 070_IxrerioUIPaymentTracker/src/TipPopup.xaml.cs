/*
 * A Telerik RadWindow with no behaviour beyond loading its XAML.
 */
using Telerik.Windows.Controls;

namespace Ixrerio.UI.PaymentTracker
{
  public partial class TipPopupDialog : RadWindow
  {
    public TipPopupDialog()
    {
      InitializeComponent();
    }
  }
}
