/*
 * Window for a CompMaxViewModel that sizes itself to its content; the wrapper fixes the generic
 * base's type arguments.
 */
namespace Ixrerio.UI.EWD
{
  using Core.UI;
  using Ixrerio.MP.EWD.ViewModel;

  public class CompMaxViewWrapper : WindowBaseVM<Core.Sys.MVVM.ViewModelBaseEventArgs, CompMaxViewModel>
  {
  }

  public partial class CompMaxView
  {
    public CompMaxView()
    {
      InitializeComponent();
      SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
    }
  }
}
