/*
 * Loads its XAML layout and takes a user options presenter as its data context, so the view's
 * bindings read from that presenter.
 */
using Telerik.Windows.Controls;
using System.Windows.Controls;
using Core.Sys.Windows;
using Telerik.Windows.Data;
using Core.UI;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Proj.Presenter.Preferences;

namespace Ixrerio.UI.Setup
{
  /// <summary>
  /// Interaction logic for UserOptionsView.xaml
  /// </summary>
  public partial class UserOptionsView : ControlBase, IViewControl<UserOptionsPresenter, UserOptionsModel>{
    public UserOptionsView(){
      InitializeComponent();
    }

    public void Initialize(UserOptionsPresenter presenter) {
      // Until Initialize runs, the data context is unset or inherited from a parent element.
      this.DataContext = presenter;
    }
  }
}
